/*
 * Handles the group-operation buttons of the employee tree window and supplies its lookup lists.
 * Each button opens a modal popup that shares the window's dbclient. After most of these popups
 * close, a handler detaches itself and reloads the employee grid and the employment grid for
 * m_AktDolg and m_AktDolgAlk, then clears Edit_TreeItem and calls EditAblakHozzaAd(false). The
 * static lookup properties pass shared lists from prgvar through to the combo boxes. The instance
 * lists are refilled from dbclient when their checkbox is checked.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet
{
    public partial class treedolgozok : Window, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Fixed employee filter options with codes 1 to 4: active in the current year, active, all
        /// employees, and active in a given period. Being static, one instance is shared by every
        /// window of this class.
        /// </summary>
        static ObservableCollection<KodTablaClass> m_DolgozoSzuresek = new ObservableCollection<KodTablaClass>()
        {
            { new KodTablaClass() { Kod =  1, Nev = "Az aktuális évben aktív dolgozók" } },
            { new KodTablaClass() { Kod =  2, Nev = "Aktív dolgozók" } },
            { new KodTablaClass() { Kod =  3, Nev = "Összes dolgozó" } },
            { new KodTablaClass() { Kod =  4, Nev = "Adott időszakban aktív dolgozók" } }
        };

        /// <summary>
        /// Opens group time-data entry with the window's current year and month. ShowDialog blocks,
        /// so KozosIdoadat_Closed runs before this method returns.
        /// </summary>
        private void IdoadatKozosButton_Click(object sender, RoutedEventArgs e)
        {
            IdoadatKozosRogzitPopup windw = new IdoadatKozosRogzitPopup(dbclient, m_KivalasztottEv, m_KivalasztottHonap);
            windw.Owner = Application.Current.MainWindow;
            windw.WindowTitle = "Időadatok csoportos rögzítése";
            windw.Closed += KozosIdoadat_Closed;
            windw.ShowDialog();
        }

        /// <summary>
        /// Unlike the other close handlers, this one reloads no grids. It only carries the period
        /// chosen in the popup back into the window.
        /// </summary>
        private void KozosIdoadat_Closed(object sender, EventArgs e)
        {
            IdoadatKozosRogzitPopup windw = sender as IdoadatKozosRogzitPopup;
            if (windw != null)
            {
                // Detaches the handler so the closed popup holds no reference back to this window.
                windw.Closed -= KozosIdoadat_Closed;

                // Copies the year and month only when the dialog returned true. After a cancel or
                // a plain close, the previous period stays, so the next opening starts from the
                // last confirmed choice.
                if (windw.DialogResult.HasValue && windw.DialogResult.Value)
                {
                    m_KivalasztottEv = windw.KivalasztottEv;
                    m_KivalasztottHonap = windw.KivalasztottHonap;
                }
            } 
        }

        #region ComboboxItem Source/Diszlista
        #region Dolgozó adatok
        /// <summary>
        /// Static pass-through to the shared prgvar list. Bindings and other windows read the same
        /// collection instance.
        /// </summary>
        public static ObservableCollection<KodTablaClass> FizikaiSzellemi
        {
            get
            {
                return prgvar.FizikaiSzellemi;
            }
        }

        public static ObservableCollection<KodTablaClass> NemTipusok
        {
            get
            {
                return prgvar.NemTipus;
            }
        }

        #endregion

        #region Dolgozó alapadatok

        public static ObservableCollection<KodTablaClass> MunkaszerzodesTipusok
        {
            get
            {
                return prgvar.MunkaszerzodesTipusa;
            }
        }

        public static ObservableCollection<KodTablaClass> FoglalkoztatasFormaja
        {
            get
            {
                return prgvar.FoglalkoztatasFormaja;
            }
        }

        public static ObservableCollection<KodTablaClass> BesorolasiberTipusok
        {
            get
            {
                return prgvar.BesorolasiberTipusok;
            }
        }

        #endregion

        #region Dolgozó alapadatok csoportos rögzítése
        /// <summary>
        /// Bindable list of job records. Only assigning a new list raises PropertyChanged. The fill
        /// method below adds to the existing list in place instead.
        /// </summary>
        public List<EditableMunkakorRecord> Munkakorok
        {
            get
            {
                return m_Munkakorok;
            }
            set
            {
                m_Munkakorok = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Munkakorok"));
                }
            }
        }

        public List<EditableAllampRecord> Allampolgarsagok
        {
            get
            {
                return m_Allampolgarsagok;
            }
            set
            {
                m_Allampolgarsagok = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Allampolgarsagok"));
                }
            }
        }

        public List<EditableUtalasCsoportRecord> UtalasCsoportok
        {
            get
            {
                return m_UtalasCsoportok;
            }
            set
            {
                m_UtalasCsoportok = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("UtalasCsoportok"));
                }
            }
        }

        public List<EditableIskvegRecord> Iskvegek
        {
            get
            {
                return m_Iskvegek;
            }
            set
            {
                m_Iskvegek = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Iskvegek"));
                }
            }
        }

        public List<EditableSzervRecord> Szervek
        {
            get
            {
                return m_Szervek;
            }
            set
            {
                m_Szervek = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Szervek"));
                }
            }
        }

        /// <summary>
        /// Rebuilds Munkakorok from dbclient.GetAllMunkakor. The list is cleared first, so if the
        /// call returns null or an empty list, the method returns false and leaves the list empty
        /// rather than stale. With three rows returned, it holds three EditableMunkakorRecord items
        /// and returns true.
        /// </summary>
        public bool MunkakorComboTolt()
        {
            Munkakorok.Clear();
            bool lsikeres = false;

            List<Munkakor> lMunkakorList = dbclient.GetAllMunkakor();
            if (lMunkakorList != null && lMunkakorList.Count > 0)
            {
                foreach (Munkakor lMunkakor in lMunkakorList)
                {
                    Munkakorok.Add(new EditableMunkakorRecord(dbclient, lMunkakor));
                }
                lsikeres = true;
            }
            return lsikeres;
        }
        /// <summary>
        /// Same clear-then-fill pattern for citizenships, read from GetAllAllamp. Returns true only
        /// when at least one row arrived.
        /// </summary>
        public bool AllampolgarComboTolt()
        {
            Allampolgarsagok.Clear();
            bool lsikeres = false;

            List<Allamp> lAllampList = dbclient.GetAllAllamp();
            if (lAllampList != null && lAllampList.Count > 0)
            {
                foreach (Allamp lAllamp in lAllampList)
                {
                    Allampolgarsagok.Add(new EditableAllampRecord(dbclient, lAllamp));
                }
                lsikeres = true;
            }
            return lsikeres;
        }

        /// <summary>
        /// Same pattern for transfer groups, read from GetAllUcsop. An empty or null result leaves
        /// UtalasCsoportok empty and returns false.
        /// </summary>
        public bool UtalasCsopComboTolt()
        {
            UtalasCsoportok.Clear();
            bool lsikeres = false;

            List<Utalascsop> lUtalasCsop = dbclient.GetAllUcsop();
            if (lUtalasCsop != null && lUtalasCsop.Count > 0)
            {
                foreach(Utalascsop lUtalasCsoport in lUtalasCsop)
                {
                    UtalasCsoportok.Add(new EditableUtalasCsoportRecord(dbclient, lUtalasCsoport));
                }
                lsikeres = true;
            }
            return lsikeres;
        }

        /// <summary>
        /// Same pattern for the Iskveg records, read from GetAllIskveg.
        /// </summary>
        public bool IskVegComboTolt()
        {
            Iskvegek.Clear();
            bool lsikeres = false;

            List<Iskveg> lIskveg = dbclient.GetAllIskveg();
            if (lIskveg != null && lIskveg.Count > 0)
            {
                foreach (Iskveg lIskvegzett in lIskveg)
                {
                    Iskvegek.Add(new EditableIskvegRecord(dbclient, lIskvegzett));
                }
                lsikeres = true;
            }
            return lsikeres;
        }

        /// <summary>
        /// Same pattern for the Szerv records. Unlike the other record types, EditableSzervRecord
        /// is built without dbclient.
        /// </summary>
        public bool SzervComboTolt()
        {
            Szervek.Clear();
            bool lsikeres = false;

            List<Szerv> lSzerv = dbclient.GetAllSzerv();
            if (lSzerv != null && lSzerv.Count > 0)
            {
                foreach (Szerv lIszerv in lSzerv)
                {
                    Szervek.Add(new EditableSzervRecord(lIszerv));
                }
                lsikeres = true;
            }
            return lsikeres;
        }

        #endregion
        #endregion

        #region Combobox 
        /// <summary>
        /// Each Checked handler reloads its list from the database every time the box is checked,
        /// and ignores the result. Unchecking triggers nothing here.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            SzervComboTolt();
        }

        private void CheckBox_Checked_1(object sender, RoutedEventArgs e)
        {
            AllampolgarComboTolt();
        }

        private void CheckBox_Checked_2(object sender, RoutedEventArgs e)
        {
            IskVegComboTolt();
        }

        private void CheckBox_Checked_3(object sender, RoutedEventArgs e)
        {
            MunkakorComboTolt();
        }

        private void CheckBox_Checked_4(object sender, RoutedEventArgs e)
        {
            UtalasCsopComboTolt();
        }
        #endregion

        /// <summary>
        /// Opens group entry for simplified employment. The close handler refreshes the grids
        /// whatever the dialog result was.
        /// </summary>
        private void EFoglKozosButton_Click(object sender, RoutedEventArgs e)
        {
            EgyszeruFoglKozosPopup windw = new EgyszeruFoglKozosPopup(dbclient);
            windw.Owner = Application.Current.MainWindow;
            windw.WindowTitle = "Egyszerűsített foglalkoztatás közös rögzítése";
            windw.Closed += EfoglWimdow_Closed;
            windw.ShowDialog();
        }

        /// <summary>
        /// Refreshes unconditionally because the popup may have saved changes before closing. The
        /// reload reads the current employee and employment again, and clearing Edit_TreeItem
        /// before EditAblakHozzaAd(false) drops the tree item that was being edited.
        /// </summary>
        private void EfoglWimdow_Closed(object sender, EventArgs e)
        {
            EgyszeruFoglKozosPopup windw = sender as EgyszeruFoglKozosPopup;
            if (windw != null)
            {
                windw.Closed -= EfoglWimdow_Closed;
            }

            LoadDataToDolgGrid(m_AktDolg);
            LoadDataToDolgAlkGrid(m_AktDolg.DolgKod, m_AktDolgAlk);
            Edit_TreeItem = string.Empty;
            EditAblakHozzaAd(false);
        }

        /// <summary>
        /// Opens the group change of classification wage. BesberWindow_Closed then reloads the
        /// current employee as in the other group handlers.
        /// </summary>
        private void CsoportBesberButton_Click(object sender, RoutedEventArgs e)
        {
            BesorolasiBerPopup windw = new BesorolasiBerPopup(dbclient);
            windw.Owner = Application.Current.MainWindow;
            windw.WindowTitle = "Besorolási bér csoportos módosítása";
            windw.Closed += BesberWindow_Closed;
            windw.ShowDialog();
        }

        /// <summary>
        /// Same refresh sequence as the simplified-employment handler, run on every close.
        /// </summary>
        private void BesberWindow_Closed(object sender, EventArgs e)
        {
            BesorolasiBerPopup windw = sender as BesorolasiBerPopup;
            if (windw != null)
            {
                windw.Closed -= BesberWindow_Closed;
            }

            LoadDataToDolgGrid(m_AktDolg);
            LoadDataToDolgAlkGrid(m_AktDolg.DolgKod, m_AktDolgAlk);
            Edit_TreeItem = string.Empty;
            EditAblakHozzaAd(false);
        }

        /// <summary>
        /// Opens time-data import and export owned by this window rather than the main window. No
        /// Closed handler is attached, so the grids are not reloaded afterwards.
        /// </summary>
        private void IdoadatIdoExportButton_Click(object sender, RoutedEventArgs e)
        {
            IdoAdatImportKiir windw = new IdoAdatImportKiir(dbclient);
            windw.Owner = GetWindow(this);
            windw.ShowDialog();
        }

        /// <summary>
        /// Opens group entry of long-term absence and idle time. TartosWindow_Closed refreshes the
        /// current employee afterwards.
        /// </summary>
        private void CsoportTavolletButton_Click(object sender, RoutedEventArgs e)
        {
            CsoportosTavolletPopup windw = new CsoportosTavolletPopup(dbclient);
            windw.Owner = Application.Current.MainWindow;
            windw.WindowTitle = "Tartós távollét, állásidő csoportos rögzítése";
            windw.Closed += TartosWindow_Closed;
            windw.ShowDialog();
        }

        /// <summary>
        /// Reloads the grids on every close, confirmed or not, using the same sequence as the other
        /// group handlers.
        /// </summary>
        private void TartosWindow_Closed(object sender, EventArgs e)
        {
            CsoportosTavolletPopup windw = sender as CsoportosTavolletPopup;
            if (windw != null)
            {
                windw.Closed -= TartosWindow_Closed;
            }

            LoadDataToDolgGrid(m_AktDolg);
            LoadDataToDolgAlkGrid(m_AktDolg.DolgKod, m_AktDolgAlk);
            Edit_TreeItem = string.Empty;
            EditAblakHozzaAd(false);
        }

        /// <summary>
        /// Starts a new hire from a PDF entry form. The file picker only lists .pdf files, and
        /// nothing happens if the user cancels it.
        /// </summary>
        private void Felveteli_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openWindow = new OpenFileDialog();

            //Set the filter
            openWindow.Filter = "Pdf Files (*.pdf)|*.pdf;";

            //GET TRUE OR FALSE ON WHETHER USER CLICKED OPEN ON THE FILE WINDOW
            if (openWindow.ShowDialog() == true)
            {
                // Receives the reason text from DolgozoBeolvasPdfBol when reading fails. It is
                // shown to the user as an information message.
                string msg = string.Empty;

                UjDolgozoAdat lUjDolgozoAdat = new UjDolgozoAdat();
                // When the PDF parses, its data is wrapped in a new EditableUjDolgozoRecord and
                // shown in the entry-form popup for checking. When it fails, only the returned
                // message is shown and no popup opens.
                if (dbclient.DolgozoBeolvasPdfBol(openWindow.FileName, out lUjDolgozoAdat, out msg))
                {
                    //uj dolgozó és dolgozó alk rekordot legyárt az új adatok alapján
                    FelveteliAdatlapPopup windw = new FelveteliAdatlapPopup(dbclient, new EditableUjDolgozoRecord(dbclient, lUjDolgozoAdat));
                    windw.Owner = GetWindow(this);
                    windw.WindowTitle = "Felvételi adatlap";
                    windw.Closed += felveteli_wind_closed;
                    windw.ShowDialog();
                } 
                else
                {
                    MessageBox.Show(msg, "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                }                
            }
        }

        /// <summary>
        /// Runs when the entry-form popup closes.
        /// </summary>
        private void felveteli_wind_closed(object sender, EventArgs e)
        {
            FelveteliAdatlapPopup windw = sender as FelveteliAdatlapPopup;
            if (windw != null)
            {
                windw.Closed -= felveteli_wind_closed;
            }

            // Only a confirmed entry form replaces the current employee. m_AktDolg and
            // m_AktDolgAlk are rebuilt from the popup's DolgRecord before the grids reload, so the
            // new hire becomes the one on display.
            if (windw.DialogResult == true)
            {
                m_AktDolg = new EditableDolgozoRecord(dbclient, windw.DolgRecord.DolgozoAdat);
                m_AktDolgAlk = new EditableDolgAlkRecord(dbclient, windw.DolgRecord.DolgalkAdat);
                LoadDataToDolgGrid(m_AktDolg);
                LoadDataToDolgAlkGrid(m_AktDolg.DolgKod, m_AktDolgAlk);
                Edit_TreeItem = string.Empty;
                EditAblakHozzaAd(false);
            }
        }

        /// <summary>
        /// Opens the group change of payroll preparation. SzamfejtesElokeszitesWindow_Closed then
        /// refreshes the current employee.
        /// </summary>
        private void SzelokeszitButton_Click(object sender, RoutedEventArgs e)
        {
            SzamfejtesElokeszitesPopup windw = new SzamfejtesElokeszitesPopup(dbclient);
            windw.Owner = Application.Current.MainWindow;
            windw.WindowTitle = "Számfejtés előkészítés csoportos módosítása";
            windw.Closed += SzamfejtesElokeszitesWindow_Closed;
            windw.ShowDialog();
        }

        /// <summary>
        /// Same unconditional refresh as the other group handlers: it detaches itself, reloads both
        /// grids, clears the edited tree item, and calls EditAblakHozzaAd(false).
        /// </summary>
        private void SzamfejtesElokeszitesWindow_Closed(object sender, EventArgs e)
        {
            SzamfejtesElokeszitesPopup windw = sender as SzamfejtesElokeszitesPopup;
            if (windw != null)
            {
                windw.Closed -= SzamfejtesElokeszitesWindow_Closed;
            }

            LoadDataToDolgGrid(m_AktDolg);
            LoadDataToDolgAlkGrid(m_AktDolg.DolgKod, m_AktDolgAlk);
            Edit_TreeItem = string.Empty;
            EditAblakHozzaAd(false);
        }
    }
}
