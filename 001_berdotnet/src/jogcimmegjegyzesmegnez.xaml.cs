/*
 * Lists in a separate window the JogcimMegjegyze records that the data provider returns for one
 * year and the Datumtol–Datumig interval, and can export them to an xlsx file. LoadDataToGrid
 * refills an ObservableCollection and exposes its default view, and SetOrder applies the sort
 * chosen by Sorrend to that view. Sorrend also drives KeresSzoveg and JogcimSorrend, and it
 * decides whether typing in the search box jumps to a matching row. The two dates are read only on
 * a reload or an export, so a changed date takes effect only after FrissitButton_Click. The Excel
 * export walks the sorted view, so the file keeps the order shown on screen.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows;
using System;
using System.Drawing;
using System.Diagnostics;
using alteto;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for JogcimMegjegyzesMegnez.xaml
    /// </summary>
    public partial class JogcimMegjegyzesMegnez : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// The interval starts as seven days before today through today.
        /// </summary>
        private DateTime m_Datumig= DateTime.Today;
        private DateTime m_Datumtol= DateTime.Today.AddDays(-7);
        private string m_WindowTitle = "";
        private berdataprovider dbclient = null;
        private ICollectionView m_JogcimMegjegyzesekView = null;
        private ObservableCollection<EditableJogcimMegjegyzesRecord> m_JogcimMegjegyzesek;
        private int m_Ev;
        /// <summary>
        /// A value of 0 sorts by MegjAzon, and 1 sorts by Jogcimkod and then MegjAzon. Only 1
        /// enables the jump-to-row search.
        /// </summary>
        private short m_Sorrend=0;
        /// <summary>
        /// This list is static and shared by every window instance. Its Kod values are the cases
        /// handled in SetOrder, KeresSzoveg and KeresTextBox_TextChanged.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>() { new KodTablaClass{ Kod = 0,Nev = "Rögzítési sorrend"},
            new KodTablaClass { Kod = 1, Nev = "Jogcímkód" } };

        private string m_Keresett = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;


        public JogcimMegjegyzesMegnez(berdataprovider DBClient, int ev)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_Ev = ev;
            m_JogcimMegjegyzesek = new ObservableCollection<EditableJogcimMegjegyzesRecord>();
            // The first load runs at once with the default seven-day interval.
            LoadDataToGrid(null);
        }
        public DateTime Datumtol
        {
            get
            {
                return m_Datumtol;
            }
            // The setter only notifies the bindings; the list is not reloaded until
            // FrissitButton_Click runs.
            set
            {
                m_Datumtol = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Datumtol"));
            }
        }
        public DateTime Datumig
        {
            get
            {
                return m_Datumig;
            }
            set
            {
                m_Datumig = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Datumig"));
            }
        }
        /// <summary>
        /// Refills the list, sorts it, and restores the current row by MegjAzon. SetOrder runs
        /// before Refresh, so the first visible order already follows Sorrend. If aktrec is null or
        /// has no match, the first row becomes current.
        /// </summary>
        private void LoadDataToGrid(EditableJogcimMegjegyzesRecord aktrec)
        {
            m_JogcimMegjegyzesek.Clear();
            List<JogcimMegjegyze> megjs = dbclient.GetAllMegjegyzesForIntervallum(m_Ev, m_Datumtol, m_Datumig);
            foreach (JogcimMegjegyze rec in megjs)
            {
                EditableJogcimMegjegyzesRecord r1 = new EditableJogcimMegjegyzesRecord(dbclient, rec);
                m_JogcimMegjegyzesek.Add(r1);
            }
            JogcimMegjegyzesRecords = CollectionViewSource.GetDefaultView(m_JogcimMegjegyzesek);
            SetOrder();
            JogcimMegjegyzesRecords.Refresh();
            if (aktrec == null)
                JogcimMegjegyzesRecords.MoveCurrentToFirst();
            else
            {
                bool found = false;
                foreach (EditableJogcimMegjegyzesRecord r in JogcimMegjegyzesRecords)
                {
                    // The match is made by id, because every reload creates new wrapper objects.
                    if (r.MegjAzon == aktrec.MegjAzon)
                    {
                        JogcimMegjegyzesRecords.MoveCurrentTo(r);
                        found = true;
                        break;
                    }
                }
                if (!found)
                    JogcimMegjegyzesRecords.MoveCurrentToFirst();
            }
        }
        public string WindowTitle
        {
            get
            {
                return m_WindowTitle;
            }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public ICollectionView JogcimMegjegyzesRecords
        {
            get
            {
                return m_JogcimMegjegyzesekView;
            }
            set
            {
                m_JogcimMegjegyzesekView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("JogcimMegjegyzesRecords"));
                }
            }
        }
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // A null CurrentItem is passed on unchanged, and LoadDataToGrid then selects the first
            // row.
            LoadDataToGrid((EditableJogcimMegjegyzesRecord)JogcimMegjegyzesRecords.CurrentItem);
        }
        public short Sorrend
        {
            get
            {
                return m_Sorrend;
            }
            // The setter does not reapply the sort; sorrendCombo_SelectionChanged does that. It
            // raises KeresSzoveg and JogcimSorrend too, because both are derived from m_Sorrend.
            set
            {
                m_Sorrend = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                    PropertyChanged(this, new PropertyChangedEventArgs("JogcimSorrend"));
                }
            }
        }
        public ObservableCollection<KodTablaClass> Sorrendek
        {
            get
            {
                return m_Sorrendek;
            }
        }
        public string Keresett
        {
            get
            {
                return m_Keresett;
            }
            set
            {
                m_Keresett = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
                }
            }
        }
        public string KeresSzoveg
        {
            get
            {
                // The search-box prompt is empty for order 0 and for any unknown value, so it has
                // text only in the code order.
                switch (m_Sorrend)
                {
                    case 0: return "";
                    case 1: return "Keresés a jogcímkódra";
                }
                return "";
            }
        }
        public bool JogcimSorrend
        {
            get
            {
                return m_Sorrend == 1;
            }
        }
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string kereses = (sender as TextBox).Text;
            // Empty search text, and any order other than 1, leave the current row unchanged.
            if (kereses != "")
                switch (m_Sorrend)
                {
                    case 1:
                        {
                            // The loop walks the sorted view, so in order 1 the first hit is the
                            // lowest matching code.
                            foreach (EditableJogcimMegjegyzesRecord recs in JogcimMegjegyzesRecords)
                            {
                                // This is a case-insensitive prefix test, where the code is cut to
                                // the length of the search text or kept whole if it is shorter.
                                // With search "ab" and code "AB12", Substring(0,2) gives "AB",
                                // which matches. With code "A", the cut is "A" against "AB", so
                                // there is no match.
                                if (recs.Jogcimkod.Substring(0, Math.Min(kereses.Length, recs.Jogcimkod.Length)).ToUpper() == kereses.ToUpper())
                                {
                                    JogcimMegjegyzesRecords.MoveCurrentTo(recs);
                                    // The grid scrolls to its own SelectedItem, so the new current
                                    // row comes into view only when the grid's selection follows
                                    // the view's current item.
                                    JogcimMegjegyzesDataGrid.ScrollIntoView(JogcimMegjegyzesDataGrid.SelectedItem);
                                    break;
                                }
                            }
                            break;
                        }
                }
        }

        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrder();
        }
        /// <summary>
        /// Each case clears any earlier sort before adding its own. A value other than 0 or 1
        /// leaves the current sort untouched. In order 1, MegjAzon breaks ties, so rows with the
        /// same code stay in ascending id order.
        /// </summary>
        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case 0:
                    JogcimMegjegyzesRecords.SortDescriptions.Clear();
                    JogcimMegjegyzesRecords.SortDescriptions.Add(new SortDescription("MegjAzon", ListSortDirection.Ascending));
                    break;
                case 1:
                    JogcimMegjegyzesRecords.SortDescriptions.Clear();
                    JogcimMegjegyzesRecords.SortDescriptions.Add(new SortDescription("Jogcimkod", ListSortDirection.Ascending));
                    JogcimMegjegyzesRecords.SortDescriptions.Add(new SortDescription("MegjAzon", ListSortDirection.Ascending));
                    break;
            }
        }
        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ExcelButton_Click(object sender, RoutedEventArgs e)
        {
            string sHova = string.Empty;
            bool ok = true;
            // The check uses the underlying collection; an empty list shows an information message
            // and skips the dialog.
            if (m_JogcimMegjegyzesek.Count < 1)
            {
                MessageBox.Show("Nincs megjelenítendő adat", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                ok = false;
            }
            // The suggested path is prgvar.ListaDirCeg, then a fixed name, then both dates as
            // yyyyMMdd joined by a hyphen. ListaDirCeg is joined without a separator, so it needs
            // a trailing one for the file to land inside that folder.
            sHova = prgvar.ListaDirCeg + "Jogcím megjegyzések_" + m_Datumtol.ToString("yyyyMMdd") + "-" + m_Datumig.ToString("yyyyMMdd") + ".xlsx";
            if (ok)
            {
                ExcelNevBeker excelnevbeker = new ExcelNevBeker(sHova);
                excelnevbeker.WindowTitle = "Listázás";
                excelnevbeker.Owner = this;
                var eredm = excelnevbeker.ShowDialog();
                // ShowDialog returns a nullable bool, and only an explicit true continues. The
                // dialog supplies the final file name and whether the file should be opened.
                if (eredm == true)
                {
                    bool megjelenit = excelnevbeker.Megjelenit;
                    sHova = excelnevbeker.FileNev;
                    string errormess = string.Empty;
                    if (!ExcelListaIr(sHova, ref errormess))
                    {
                        MessageBox.Show("Hiba történt az export fájl létrehozása közben:" + Environment.NewLine + errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        if (megjelenit)
                        {
                            // The file path is passed to Process.Start, which leaves the opening
                            // to the program the system associates with the file.
                            Process.Start(sHova);
                        }
                        else
                        {
                            MessageBox.Show("A lista létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the sheet cell by cell and returns true on success. Any exception turns the
        /// result into false.
        /// </summary>
        private bool ExcelListaIr(string FileNev, ref string errormess)
        {
            bool ok = true;
            try
            {
                MyExcelCella cella = new MyExcelCella();
                BerCsvcreate tx = new BerCsvcreate("", prgvar.XlsPass);
                tx.FileName = FileNev;
                // Row 1 holds a title merged across columns A to E that shows the interval as
                // yyyy.MM.dd dates.
                tx.CellaOsszevon(1, 1, "A", "E");
                tx.CellaIr(1, 1, "Jogcím megjegyzések " + m_Datumtol.ToString("yyyy.MM.dd") + "-" + m_Datumig.ToString("yyyy.MM.dd"));
                tx.CellaIgazit(1, 1, 2);
                cella.FontBold = true;
                tx.CellaFont(1, 1, cella);
                tx.CellaFont(1, 1, cella);
                // Row 2 is the header row.
                int row = 1; row++;
                tx.CellaIr(row, 1, "Módosítás dátuma");
                tx.CellaIr(row, 2, "Jogcímkód");
                tx.CellaIr(row, 3, "Módosító");
                tx.CellaIr(row, 4, "Típus");
                tx.CellaIr(row, 5, "Megjegyzés");
                // Columns 1 to 5 match the five headers, and each gets a light gray background
                // plus the bold font set on cella above.
                for (int i = 1; i < 6; i++)
                {
                    tx.CellaHatter(row, i, Color.LightGray);
                    tx.CellaFont(row, i, cella);
                }
                row++;
                // Data rows start at row 3 and follow the view's current sort.
                foreach (EditableJogcimMegjegyzesRecord r in JogcimMegjegyzesRecords)
                {
                    tx.CellaIr(row, 1, r.ModiDat.ToString("yyyy.MM.dd"));
                    tx.CellaIr(row, 2, r.Jogcimkod);
                    tx.CellaIr(row, 3, r.ModositoNev);
                    tx.CellaIr(row, 4, r.StatuszNev);
                    tx.CellaIr(row, 5, r.Megjegyzes);
                    // Only the remark column is set to wrap.
                    tx.CellaWrap1(row, 5);
                    row++;
                }
                // The columns are auto-fitted after all rows are written, so the widths account
                // for the data as well as the headers.
                for (int i = 1; i < 6; i++)
                    tx.AutoFitColum(i);
                tx.SaveasXlsx();
            }
            catch (Exception ex)
            {
                // The full ex.ToString text, stack trace included, goes back to the caller, which
                // shows it in an error message box.
                errormess = ex.ToString();
                ok = false;
            }
            return ok;
        }
    }

}
