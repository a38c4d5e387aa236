/*
 * Shows a dialog for reviewing pending transfers grouped into five categories: wages,
 * garnishments, contributions/taxes, SZÉP card and housing support. The caller passes the data
 * lists, the flags that enable each category and the period and debit dates, and the constructor
 * stores them. The key in akttreeitem ties the parts together. It picks the tree node, the grid
 * built into the st panel, the tooltip text, the default PDF file name and which BerPdf writer
 * runs. Selecting a tree node rebuilds the grid, and the list button asks for a file name before
 * writing the PDF.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet
{
    public partial class UtalandoMegnez : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Key of the active category ("T0100" to "T0500"), matching the Name of a tree item; it
        /// stays null if the constructor finds no enabled category.
        /// </summary>
        public string akttreeitem;

        private bool m_BertUtal = true;
        private bool m_LetiltastUtal = true;
        private bool m_JarulekotUtal = true;
        private bool m_SzepKartyaUtal = true;
        private bool m_UtalasFajlLetrehoz = true;
        private bool m_LakhatasiUtal = true;

        /// <summary>
        /// The period start, period end and debit date are only passed on to the BerPdf writers.
        /// </summary>
        DateTime m_IntervallumKezd;
        DateTime m_InterVallumVeg;
        DateTime m_TerhelesDatum;

        /// <summary>
        /// Handed unchanged to every grid control and to BerPdf.
        /// </summary>
        private berdataprovider dbclient = null;
        private List<CsoportosUtalasAdat> m_UtalandoBerek = null;
        private List<CsoportosLetiltasUtalasAdat> m_LetiltasUtalasok = null;
        private List<EditableUtalandoRecord> m_UtalandoJarulekok = null;
        private List<CsoportosSzepKartyaUtalasAdat> m_UtalandoSzepKartyak = null;
        private List<CsoportosLakhatasiUtalasAdat> m_UtalandoLakhatasi = null;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The lists are kept by reference, not copied, so the later regrouping in PdfListaIr
        /// replaces only this window's field and leaves the caller's list untouched.
        /// </summary>
        public UtalandoMegnez(berdataprovider DBClient, bool Bereket, bool Letiltasokat, bool Jarulekokat, bool SzepKartyakat, bool Lakhatasi, List<CsoportosUtalasAdat> UtalandoBerek, List<CsoportosLetiltasUtalasAdat> UtalandoLetiltasok, List<EditableUtalandoRecord> UtalandoJarulekok, List<CsoportosSzepKartyaUtalasAdat> UtalandoSzepKartyak, List<CsoportosLakhatasiUtalasAdat> UtalandoLakhatasik, bool Utalasfile, DateTime Interv1, DateTime Interv2, DateTime TerhDat)
        {
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;
            m_BertUtal = Bereket;
            m_LetiltastUtal = Letiltasokat;
            m_JarulekotUtal = Jarulekokat;
            m_SzepKartyaUtal = SzepKartyakat;
            m_LakhatasiUtal = Lakhatasi;
            m_UtalandoBerek = UtalandoBerek;
            m_UtalandoJarulekok = UtalandoJarulekok;
            m_LetiltasUtalasok = UtalandoLetiltasok;
            m_UtalandoSzepKartyak = UtalandoSzepKartyak;
            m_UtalandoLakhatasi = UtalandoLakhatasik;
            m_UtalasFajlLetrehoz = Utalasfile;
            m_IntervallumKezd = Interv1;
            m_InterVallumVeg = Interv2;
            m_TerhelesDatum = TerhDat;

            // Picks the first enabled category in the fixed order wages, garnishments,
            // contributions, SZÉP card, housing; for example with Bereket false and Letiltasokat
            // true, the key becomes "T0200".
            if (m_BertUtal) akttreeitem = "T0100";
            else if (m_LetiltastUtal) akttreeitem = "T0200";
            else if (m_JarulekotUtal) akttreeitem = "T0300";
            else if (m_SzepKartyaUtal) akttreeitem = "T0400";
            else if (m_LakhatasiUtal) akttreeitem = "T0500";
            // ListaToolTipSzoveg is computed from akttreeitem and has no setter of its own, so
            // every change to the key has to raise this notification by hand.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ListaToolTipSzoveg"));
        }

        public bool UtalasFajlLetrehoz
        {
            get
            {
                return m_UtalasFajlLetrehoz;
            }
            set
            {
                // Raises the notification only on a real change, so writing the same value back
                // does not fire bindings again.
                if (m_UtalasFajlLetrehoz != value)
                {
                    m_UtalasFajlLetrehoz = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("UtalasFajlLetrehoz"));
                    }
                }
            }
        }

        public bool BertUtal
        {
            get
            {
                return m_BertUtal;
            }
        }

        public bool LetiltastUtal
        {
            get
            {
                return m_LetiltastUtal;
            }
        }
        public bool JarulekotUtal
        {
            get
            {
                return m_JarulekotUtal;
            }
        }
        public bool SzepKartyaUtal
        {
            get
            {
                return m_SzepKartyaUtal;
            }
        }

        public bool LakhatasiUtal
        {
            get
            {
                return m_LakhatasiUtal;
            }
        }


        /// <summary>
        /// Falls back to an empty string for a null or unknown key, which leaves the tooltip blank.
        /// </summary>
        public string ListaToolTipSzoveg
        {
            get
            {
                switch (akttreeitem)
                {
                    case "T0100":
                        return "Utalandó bérek listázása";
                    case "T0200":
                        return "Utalandó letiltások listázása";
                    case "T0300":
                        return "Utalandó adók listázása";
                    case "T0400":
                        return "Utalandó Szépkártya adatok listázása";
                    case "T0500":
                        return "Utalandó Lakhatási adatok listázása";
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// The tree item's Name serves as the category key, so each TreeViewItem in the XAML has to
        /// be named with one of the "Txxxx" codes used in the switch statements. The wait cursor
        /// stays in place until the new grid has been built.
        /// </summary>
        private void treeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            using (new StackedCursorOverride(System.Windows.Input.Cursors.Wait))
            {
                st.Children.Clear();

                akttreeitem = ((sender as TreeView).SelectedItem as TreeViewItem).Name;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ListaToolTipSzoveg"));
                EditAblakHozzaAd();
            }
        }

        /// <summary>
        /// Rebuilds the content of the st panel for the current key; the panel only ever holds the
        /// one grid of the selected category.
        /// </summary>
        private void EditAblakHozzaAd()
        {
            // Disposes any child that implements IDisposable before it is removed, so the old grid
            // can release what it holds.
            if (st.Children != null && st.Children.Count > 0) foreach (var c in st.Children) { if (c is IDisposable) (c as IDisposable).Dispose(); }

            st.Children.Clear();
            switch (akttreeitem)
            {
                case "T0100":


                    // Wraps the stored wage rows in an ObservableCollection for the grid; the
                    // collection is new but the row objects are shared with m_UtalandoBerek.
                    var L1 = new System.Collections.ObjectModel.ObservableCollection<CsoportosUtalasAdat>();
                    foreach (CsoportosUtalasAdat cs in m_UtalandoBerek)
                    {
                        L1.Add(cs);
                    }

                    wind_utalandober defbergridpage = new wind_utalandober(dbclient, L1);
                    // The same grid type is used for wages and garnishments, and this flag tells
                    // it which of the two it shows.
                    defbergridpage.Letiltas = false;

                    st.Children.Add(defbergridpage);


                    break;

                case "T0200":


                    var L2 = new System.Collections.ObjectModel.ObservableCollection<CsoportosUtalasAdat>();
                    // Flattens each garnishment into wage-style transfer rows: one row pays the
                    // beneficiary, and when KellbehajtasiJutalek is 1 a second row pays the
                    // collection fee to its own account. For example, three garnishments with one
                    // fee give four rows.
                    foreach (CsoportosLetiltasUtalasAdat d in m_LetiltasUtalasok)
                    {
                        L2.Add(new CsoportosUtalasAdat
                        {
                            DolgKod = d.DolgKod,
                            DTitulus = d.DTitulus,
                            Vezeteknev = d.Vezeteknev,
                            Utonev1 = d.Utonev1,
                            Utonev2 = d.Utonev2,
                            Ertek = d.UtalandoOsszeg,
                            DolgBankszam = d.JogosultSzamla,
                            Kedvezmenyezett = d.JogosultNev,
                            Kozlemeny = d.Kozlemeny,
                            Megjegyzes = d.LetiltasNev
                        });
                        if (d.KellbehajtasiJutalek == 1)
                        {
                            L2.Add(new CsoportosUtalasAdat
                            {
                                DolgKod = d.DolgKod,
                                DTitulus = d.DTitulus,
                                Vezeteknev = d.Vezeteknev,
                                Utonev1 = d.Utonev1,
                                Utonev2 = d.Utonev2,
                                Ertek = d.UtalandoBehajtasiJutalek,
                                DolgBankszam = d.BehajtasiJogosultSzamla,
                                Kedvezmenyezett = d.BehajtasiJogosultNev,
                                Kozlemeny = d.BehajtasiKozlemeny,
                                Megjegyzes = d.LetiltasNev + " behajtási jutalék"
                            }
                            );
                        }

                    }

                    wind_utalandober defbergridpage1 = new wind_utalandober(dbclient, L2);
                    defbergridpage1.Letiltas = true;
                    st.Children.Add(defbergridpage1);


                    break;

                case "T0300":

                    // Contributions, SZÉP card and housing rows go to their grids as the stored
                    // lists themselves, with no conversion.
                    wind_utalandojarulek defjarulekgridpage = new wind_utalandojarulek(dbclient, m_UtalandoJarulekok);

                    st.Children.Add(defjarulekgridpage);


                    break;

                case "T0400":

                    wind_utalandoszepkartya defszepkartyagridpage = new wind_utalandoszepkartya(dbclient, m_UtalandoSzepKartyak);

                    st.Children.Add(defszepkartyagridpage);


                    break;

                case "T0500":

                    wind_utalandolakhatasi defslakghatasigridpage = new wind_utalandolakhatasi(dbclient, m_UtalandoLakhatasi);

                    st.Children.Add(defslakghatasigridpage);

                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Setting DialogResult closes the window and hands the value back to the caller's
        /// ShowDialog; saving returns true, while cancel and close both return false.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {

            DialogResult = false;
        }

        /// <summary>
        /// Selects the tree item whose Name matches akttreeitem, searching the first two levels,
        /// and expands the top-level node so a second-level match is visible. Selecting it raises
        /// SelectedItemChanged, which builds the first grid. With no match nothing is selected and
        /// the panel stays empty.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            foreach (TreeViewItem lvl1 in treeView.Items)
            {
                if (lvl1.Name == akttreeitem)
                {
                    lvl1.IsSelected = true;
                    lvl1.IsExpanded = true;
                }
                else
                {
                    foreach (TreeViewItem lvl2 in lvl1.Items)
                    {
                        if (lvl2.Name == akttreeitem)
                        {
                            lvl2.IsSelected = true;
                            lvl1.IsExpanded = true;
                        }
                    }
                }
            }
            treeView.Focus();
        }

        /// <summary>
        /// Checks that the active category has rows, proposes a default file name and lets
        /// ListaNevBeker confirm it before writing. An empty list shows a notice and stops there.
        /// </summary>
        private void ListaButton_Click(object sender, RoutedEventArgs e)
        {
            string file = string.Empty;
            bool ok = true;
            switch (akttreeitem)
            {
                case "T0100":
                    if (m_UtalandoBerek.Count < 1) 
                    { 
                        System.Windows.MessageBox.Show("Nincs megjelenítendő adat", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                        ok = false;
                    }
                    // The default name is the company list folder, a category label, today's date
                    // as yyyyMMdd and ".pdf". The file is still built when the list is empty, but
                    // it is not used.
                    file = prgvar.ListaDirCeg + "Utalandó bérek_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
                    break;
                case "T0200":
                    if (m_LetiltasUtalasok.Count < 1) 
                    { 
                        System.Windows.MessageBox.Show("Nincs megjelenítendő adat", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                        ok = false;                    
                    }
                    file = prgvar.ListaDirCeg + "Utalandó letiltások_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
                    break;
                case "T0300":
                    if (m_UtalandoJarulekok.Count < 1) 
                    { 
                        System.Windows.MessageBox.Show("Nincs megjelenítendő adat", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                        ok = false;                    
                    }
                    file = prgvar.ListaDirCeg + "Utalandó adók_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
                    break;
                case "T0400":
                    if (m_UtalandoSzepKartyak.Count < 1) 
                    { 
                        System.Windows.MessageBox.Show("Nincs megjelenítendő adat", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                        ok = false;                    
                    }
                    file = prgvar.ListaDirCeg + "Utalandó szépkártya_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
                    break;
                case "T0500":
                    if (m_UtalandoLakhatasi.Count < 1)
                    {
                        System.Windows.MessageBox.Show("Nincs megjelenítendő adat", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                        ok = false;                    
                    }
                    file = prgvar.ListaDirCeg + "Utalandó lakhatási támogatás_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
                    break;
            }

            #region KIIRAS a PDF-be
            if (ok)
            {
                // The name dialog returns the final file name and whether the PDF should be opened
                // afterwards; nothing is written unless it closes with true.
                ListaNevBeker d = new ListaNevBeker(file);

                d.Owner = this;
                d.WindowTitle = "Listázás";
                bool? dialogresult = d.ShowDialog();
                if (dialogresult == true)
                {
                    bool Megjelenit = d.Megjelenit;
                    file = d.FileNev;
                    PdfListaIr(file, Megjelenit);
                }
            }
                    #endregion
        }

        /// <summary>
        /// Runs the BerPdf writer that matches the active category. Each writer reports success as
        /// a bool and fills Hiba with the error text on failure. On success the file is either
        /// opened or confirmed in a message.
        /// </summary>
        private void PdfListaIr(string FileNev, bool Megjelenit)
        {
            BerPdf bp = new berdotnet.BerPdf(FileNev, dbclient);
            String Hiba = String.Empty;
            // Starts as true, so an unmatched key writes nothing and still shows the success
            // message.
            bool result = true;

            switch (akttreeitem)
            {
                case "T0100":

                    
                    // Merges the wage rows of the same person, account, beneficiary, address and
                    // tax number into a single transfer. Each amount is rounded to two decimals
                    // before summing, so 1000.126 and 500.5 become 1000.13 + 500.50 = 1500.63.
                    // FejDatum, AlkAzon and Jogcimkod are cleared because they can differ within a
                    // group. The result replaces the field, so later grids and lists show the
                    // merged rows, and running it again leaves the amounts unchanged.
                    m_UtalandoBerek = (from s in m_UtalandoBerek
                                       group s by new
                                       {
                                           s.DolgKod,
                                           s.DTitulus,
                                           s.Vezeteknev,
                                           s.Utonev1,
                                           s.Utonev2,
                                           s.DolgBankszam,
                                           s.Kedvezmenyezett,
                                           s.DolgCim,
                                           s.Adoszam
                                       } into d
                                       select new CsoportosUtalasAdat
                                       {
                                           DolgKod = d.Key.DolgKod,
                                           DTitulus = d.Key.DTitulus,
                                           Vezeteknev = d.Key.Vezeteknev,
                                           Utonev1 = d.Key.Utonev1,
                                           Utonev2 = d.Key.Utonev2,
                                           Ertek = d.Sum(x => Math.Round(Convert.ToDecimal(x.Ertek), 2)),
                                           DolgBankszam = d.Key.DolgBankszam,
                                           Kedvezmenyezett = d.Key.Kedvezmenyezett,
                                           DolgCim = d.Key.DolgCim,
                                           Adoszam = d.Key.Adoszam,
                                           FejDatum = default(DateTime?),
                                           AlkAzon = string.Empty,
                                           Jogcimkod = string.Empty
                                       }).ToList();
                    result = bp.UtalandoBerekIr(m_UtalandoBerek, m_IntervallumKezd, m_InterVallumVeg, m_TerhelesDatum, ref Hiba);
                    break;

                case "T0200":

                    result = bp.UtalandoLetiltasIr(m_LetiltasUtalasok, m_IntervallumKezd, m_InterVallumVeg, m_TerhelesDatum, ref Hiba);
                    break;

                case "T0300":
                    result = bp.UtalandoAdoIr(m_UtalandoJarulekok, m_IntervallumKezd, m_InterVallumVeg, m_TerhelesDatum, ref Hiba);
                    break;

                case "T0400":
                    result = bp.UtalandoSzepKartyaIr(m_UtalandoSzepKartyak, m_IntervallumKezd, m_InterVallumVeg, m_TerhelesDatum, ref Hiba);
                    break;
                case "T0500":
                    result = bp.UtalandoLakhatasiIr(m_UtalandoLakhatasi, m_IntervallumKezd, m_InterVallumVeg, m_TerhelesDatum, ref Hiba);
                    break;
                default:
                    break;
            }

            if (result)
            {
                if (Megjelenit)
                {
                    // Opens the PDF that was just written instead of showing the confirmation
                    // message.
                    prgvar.PdfView(FileNev, false);
                }
                else
                {
                    System.Windows.MessageBox.Show("A lista létrehozása sikeresen megtörtént.", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                }
            }
            else
            {
                // Shows the writer's own error text on a new line after the general failure
                // message.
                System.Windows.MessageBox.Show("Hiba történt lista létrehozása közben!" + Environment.NewLine + Hiba, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Works the same as the cancel button and returns false to the caller.
        /// </summary>
        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
