/*
 * A window for bulk-editing the salary records (Besber) of many employees as of one change date,
 * ValtDat. LoadDataToGrid asks dbclient for the rows valid at m_ValtDat and wraps each in an
 * EditableCsoportosBesberAdat. It exposes them through one collection view, sorted by Nev, whose
 * current item drives grid selection, the name search and all keyboard navigation.
 * MinberButton_Click fills new values from the MB/GMB reference values, and LetarolButton_Click
 * checks and stores the selected, changed rows one by one. Window_Closing and FrissitButton_Click
 * confirm before unstored edits are lost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows.Data;
using System.Windows.Input;
using NumericTextBox;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for BesorolasiBerPopup.xaml
    /// </summary>
    public partial class BesorolasiBerPopup : Window, INotifyPropertyChanged
    {
        String m_WindowTitle = "";
        
        /// <summary>
        /// Data provider passed to the constructor; every load, lookup and save in this window goes
        /// through it, so it must be set before LoadDataToGrid runs.
        /// </summary>
        berdataprovider dbclient = null;

        /// <summary>
        /// Backing rows for the grid; the list object itself is kept and only cleared and refilled,
        /// so the default view obtained from it stays tied to it across reloads.
        /// </summary>
        ObservableCollection<EditableCsoportosBesberAdat> m_Besberek;
        ICollectionView m_BesberekView = null;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// True only when the company parameter VanDevizasDolgozo equals 1; it controls whether the
        /// two currency columns are shown and the currency list is loaded.
        /// </summary>
        public bool VanDevizas
        {
            get
            {
                return (prgvar.CegAltPar.VanDevizasDolgozo == 1);
            }
        }

        /// <summary>
        /// Change date used both to select rows in LoadDataToGrid and as the start date of every
        /// record stored; changing it alone does not reload the grid.
        /// </summary>
        DateTime m_ValtDat = DateTime.Today;
        public DateTime ValtDat
        {
            get  {  return m_ValtDat;  }
            set  {  m_ValtDat = value;   if (PropertyChanged != null)  PropertyChanged(this, new PropertyChangedEventArgs("ValtDat"));  }
        }

        string m_KeresettDolgozo = String.Empty;

        /// <summary>
        /// Page size for PageUp/PageDown, taken from the grid's ScrollViewer.ViewportHeight; it
        /// stays 0 until SetSorokSzama finds the ScrollViewer, and then those keys do not move.
        /// </summary>
        double m_SorokSzamaGridben = 0;

        /// <summary>
        /// Currency choices shared with all rows through the static
        /// EditableCsoportosBesberAdat.Devizak; the list object is reused and only refilled by
        /// DevizaComboTolt.
        /// </summary>
        List<KodTablaStringClass> m_Devizak = new List<KodTablaStringClass>();

        public BesorolasiBerPopup(berdataprovider DBClient)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;

            m_Besberek = new ObservableCollection<EditableCsoportosBesberAdat>();
            // Data is loaded before the currency list is built, so rows exist before Devizak is
            // assigned below.
            LoadDataToGrid(null);


            if (VanDevizas)
            {
                DevizaColumnUj.Visibility = Visibility.Visible;
                DevizaColumnRegi.Visibility = Visibility.Visible;
                DevizaComboTolt();
                EditableCsoportosBesberAdat.Devizak = m_Devizak;
            }
            else
            {
                DevizaColumnRegi.Visibility = Visibility.Collapsed;
                DevizaColumnUj.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Replaces any existing sort with a single ascending sort on Nev; the name search relies
        /// on this order to land on the alphabetically first match.
        /// </summary>
        void SetOrder()
        {
            m_BesberekView.SortDescriptions.Clear();
            m_BesberekView.SortDescriptions.Add(new SortDescription("Nev", ListSortDirection.Ascending));
        }

        /// <summary>
        /// Reloads all rows for m_ValtDat and restores the current row by DolgAlkId. For example,
        /// if aktrec has DolgAlkId 17 and the new data still has that id, that row becomes current;
        /// if not, or if aktrec is null, the first row does.
        /// </summary>
        private void LoadDataToGrid(EditableCsoportosBesberAdat aktrec)
        {
            m_Besberek.Clear();
            List<CsoportosBesberAdat> srcData = dbclient.CsoportosBesberhezDolgozoLevalogat(m_ValtDat);
            foreach (CsoportosBesberAdat a in srcData)
            {
                EditableCsoportosBesberAdat actrec = new EditableCsoportosBesberAdat(dbclient, a);
                m_Besberek.Add(actrec);
            }
            // For the same collection GetDefaultView returns the same view each time, so sort
            // settings and the currency handlers attached in BesberDataGrid_SizeChanged carry
            // over.
            BesberRecords = CollectionViewSource.GetDefaultView(m_Besberek);
            SetOrder();
            m_BesberekView.Refresh();
            if (aktrec == null)
                m_BesberekView.MoveCurrentToFirst();
            else
            {
                bool megtalalta = false;
                foreach (EditableCsoportosBesberAdat csbtad in m_BesberekView)
                {
                    if (csbtad.DolgAlkId == aktrec.DolgAlkId)
                    {
                        m_BesberekView.MoveCurrentTo(csbtad);
                        megtalalta = true;
                        break;
                    }
                }
                if (!megtalalta)
                    m_BesberekView.MoveCurrentToFirst();
            }
        }

        public String WindowTitle
        {
            get { return m_WindowTitle; }
            set { m_WindowTitle = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle")); }
        }

        public System.ComponentModel.ICollectionView BesberRecords
        {
            get { return m_BesberekView; }
            set { m_BesberekView = value; if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs("BesberRecords")); } }
        }

        /// <summary>
        /// Rebuilds m_Devizak: first an entry with an empty code shown as HUF, then one entry per
        /// currency type with devrovnev as both code and name. A null or empty provider result
        /// leaves only the first entry.
        /// </summary>
        public void DevizaComboTolt()
        {
            List<BDevizaTip> szlist = dbclient.GetAllDevizaTip();
            m_Devizak.Clear();
            m_Devizak.Add(new KodTablaStringClass() { Kod = String.Empty, Nev = "HUF" });
            if (szlist != null && szlist.Count > 0)
            {
                foreach (BDevizaTip dt in szlist)
                {
                    m_Devizak.Add(new KodTablaStringClass() { Kod = dt.devrovnev, Nev = dt.devrovnev });
                }
            }
        }

        /// <summary>
        /// Stores new records for rows that are selected and whose amount or currency differs from
        /// the old one. Each row is checked and saved in view order, and the first failing check or
        /// save shows a message and stops. Rows stored before that point stay stored and have
        /// Valtozott cleared.
        /// </summary>
        private void LetarolButton_Click(object sender, RoutedEventArgs e)
        {
            // With no row selected the method stops before the confirmation question is asked.
            if (m_Besberek.Where(b => b.Kijelolt).Count() == 0)
            {
                MessageBox.Show("Nincs egyetlen sor sem kijelölve ", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            if (MessageBox.Show("Biztosan szeretné tárolni a módosított besorolási béreket? ", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                foreach (EditableCsoportosBesberAdat t in m_BesberekView)
                {
                    if (t.Kijelolt)
                    {
                        // Selected rows with the same amount and currency are skipped without any
                        // database call.
                        if (t.BesberRegi != t.BesberUj || t.DevrovNevRegi!=t.DevrovNevUj)
                        {
                            if (dbclient.BesberExists(t.DolgAlkId, m_ValtDat))
                            {
                                MessageBox.Show(t.Nev + " dolgozónak már van ilyen dátummal besorolási bére rögzítve.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                return;
                            }

                            // With a nullable BesberKezd, a null value makes this comparison
                            // false, so rows without a start date pass this check.
                            if (t.BesberKezd > m_ValtDat)
                            {
                                MessageBox.Show(t.Nev + " dolgozónak már van a megadott változás dátum után besorolási bére rögzítve.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                return;
                            }

                            // Rejects the row when the last payroll date is on or after the change
                            // date, e.g. UtolsoSzdat equal to ValtDat also blocks storing.
                            if (t.UtolsoSzdat >= m_ValtDat)
                            {
                                MessageBox.Show(t.Nev + " dolgozónak már van a megadott változás dátum után számfejtése, a besorolási bér nem tárolható.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                return;
                            }
                            // The new record starts on m_ValtDat and keeps the row's BesberTipus;
                            // only the amount and currency come from the edited values.
                            Besber b = new Besber() { dolg_alk_id = t.DolgAlkId, kezd_dat = m_ValtDat, tipus = t.BesberTipus, ber = (decimal?)t.BesberUj, devrovnev = t.DevrovNevUj };
                            String hiba = String.Empty;
                            // BesberMuv is called with 0 as its second argument and fills hiba
                            // with the error text shown on failure.
                            if (!dbclient.BesberMuv(b, 0, ref hiba))
                            {
                                MessageBox.Show("Hiba történt a besorolási bérek tárolása közben: " + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                return;
                            }
                            // Clearing Valtozott only after a successful save means Window_Closing
                            // still warns about every row that did not get stored.
                            t.Valtozott = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks before closing only when at least one row has Valtozott set; choosing Cancel keeps
        /// the window open.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (m_Besberek.Where(b => b.Valtozott).Count() != 0)
            {
                if (MessageBox.Show("Biztos, hogy tárolás nélkül szeretné bezárni az ablakot? ", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Selection and deselection go through the view, so they cover the rows the view contains.
        /// </summary>
        private void KijelolButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (EditableCsoportosBesberAdat t in m_BesberekView)
            {
                t.Kijelolt = true;
            }
        }

        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (EditableCsoportosBesberAdat t in m_BesberekView)
            {
                t.Kijelolt = false;
            }
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        public string KeresettDolgozo
        {
            get { return m_KeresettDolgozo; }
            set { m_KeresettDolgozo = value; if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs("KeresettDolgozo")); } }
        }

        /// <summary>
        /// Moves the current row to the first name, in sorted order, that starts with the typed
        /// text, ignoring case; empty text moves nothing.
        /// </summary>
        private void DolgozoKeresesTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            String S = (sender as TextBox).Text;
            if (S != "")
            {
                //  a kurzort a szűrőnek megfelelő sorra helyezi
                foreach (EditableCsoportosBesberAdat TD in m_BesberekView)
                {
                    // Comparing a prefix cut to the shorter length means, e.g., "ko" matches
                    // "Kovács" ("KO" == "KO"), while a name shorter than the text can never match.
                    if (TD.Nev.Substring(0, Math.Min(S.Length, TD.Nev.Length)).ToUpper() == S.ToUpper())
                    {
                        m_BesberekView.MoveCurrentTo(TD);
                        BesberDataGrid.ScrollIntoView(BesberDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Keyboard navigation while editing a value: Up/Down/Return, Home/End, Tab/LeftShift+Tab
        /// and PageUp/PageDown move the view's current row and mark the key handled. Left and Right
        /// are left unhandled, so the text box still gets them.
        /// </summary>
        private void NumericTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Up:
                    // The guard stops one step beyond the start: Up on the first row moves current
                    // before the first row (no selected item, hence the null check), and further
                    // Up presses then do nothing.
                    if (!m_BesberekView.IsCurrentBeforeFirst)
                    {
                        m_BesberekView.MoveCurrentToPrevious();
                        if (BesberDataGrid.SelectedItem != null)
                            BesberDataGrid.ScrollIntoView(BesberDataGrid.SelectedItem);
                    }
                    e.Handled = true;
                    break;

                case Key.Down:
                case Key.Return:
                    if (!m_BesberekView.IsCurrentAfterLast)
                    {
                        m_BesberekView.MoveCurrentToNext();
                        if (BesberDataGrid.SelectedItem != null)
                            BesberDataGrid.ScrollIntoView(BesberDataGrid.SelectedItem);
                    }
                    e.Handled = true;
                    break;

                case Key.Home:
                    m_BesberekView.MoveCurrentToFirst();
                    if (BesberDataGrid.SelectedItem != null)
                        BesberDataGrid.ScrollIntoView(BesberDataGrid.SelectedItem);
                    e.Handled = true;
                    break;

                case Key.End:
                    m_BesberekView.MoveCurrentToLast();
                    if (BesberDataGrid.SelectedItem != null)
                        BesberDataGrid.ScrollIntoView(BesberDataGrid.SelectedItem);
                    e.Handled = true;
                    break;

                case Key.Tab:
                    if (Keyboard.IsKeyDown(Key.LeftShift))
                    {
                        if (!m_BesberekView.IsCurrentBeforeFirst)
                        {
                            m_BesberekView.MoveCurrentToPrevious();
                            if (BesberDataGrid.SelectedItem != null)
                                BesberDataGrid.ScrollIntoView(BesberDataGrid.SelectedItem);
                        }
                    }
                    else
                    {
                        if (!m_BesberekView.IsCurrentAfterLast)
                        {
                            m_BesberekView.MoveCurrentToNext();
                            if (BesberDataGrid.SelectedItem != null)
                                BesberDataGrid.ScrollIntoView(BesberDataGrid.SelectedItem);
                        }
                    }
                    e.Handled = true;
                    break;

                case Key.PageUp:
                    // Jumps back one page, clamped at 0, e.g. position 30 with 12 rows gives 18,
                    // position 5 gives 0; Convert.ToInt32 rounds a fractional viewport height to
                    // the nearest whole number.
                    int kodprev = Math.Max(0, Convert.ToInt32(m_BesberekView.CurrentPosition - m_SorokSzamaGridben));
                    m_BesberekView.MoveCurrentToPosition(kodprev);
                    if (BesberDataGrid.SelectedItem != null)
                        BesberDataGrid.ScrollIntoView(BesberDataGrid.SelectedItem);
                    e.Handled = true;
                    break;

                case Key.PageDown:
                    // Counts the rows by walking the view, since the view does not expose a count
                    // here.
                    int osszreckod = 0;
                    foreach (EditableCsoportosBesberAdat tr in m_BesberekView)
                    {
                        osszreckod++;
                    }
                    // Clamped to the last row, e.g. 50 rows, position 45 and page 12 give Min(49,
                    // 57) = 49; with no rows the result is -1, the position before the first row.
                    int kodnext = Math.Min(osszreckod - 1, Convert.ToInt32(m_BesberekView.CurrentPosition + m_SorokSzamaGridben));
                    m_BesberekView.MoveCurrentToPosition(kodnext);
                    if (BesberDataGrid.SelectedItem != null)
                        BesberDataGrid.ScrollIntoView(BesberDataGrid.SelectedItem);
                    e.Handled = true;
                    break;
                case Key.Left:
                    break;
                case Key.Right:
                    break;
            }
        }

        /// <summary>
        /// Reads the grid's viewport height into m_SorokSzamaGridben; called on load and on every
        /// grid resize so the page size follows the window size.
        /// </summary>
        private void SetSorokSzama()
        {
            ScrollViewer scrollViewer = VisualTreeHelpers.FindChild<ScrollViewer>(BesberDataGrid);
            if (scrollViewer != null)
            {
                m_SorokSzamaGridben = scrollViewer.ViewportHeight;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SetSorokSzama();
        }

        /// <summary>
        /// Removing and then adding the handlers leaves exactly one subscription for each event,
        /// however often SizeChanged fires.
        /// </summary>
        private void BesberDataGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            m_BesberekView.CurrentChanging -= new CurrentChangingEventHandler(m_BesberekView_CurrentChanging);
            m_BesberekView.CurrentChanged -= new EventHandler(m_BesberekView_CurrentChanged);
            m_BesberekView.CurrentChanging += new CurrentChangingEventHandler(m_BesberekView_CurrentChanging);
            m_BesberekView.CurrentChanged += new EventHandler(m_BesberekView_CurrentChanged);

            SetSorokSzama();
        }

        /// <summary>
        /// Before the current row changes, the row being left is marked as not holding the focused
        /// value.
        /// </summary>
        void m_BesberekView_CurrentChanging(object sender, CurrentChangingEventArgs e)
        {
            if (m_BesberekView.CurrentItem != null)
            {
                EditableCsoportosBesberAdat rowView = (EditableCsoportosBesberAdat)m_BesberekView.CurrentItem;
                rowView.NumerikusErtekIsFocused = false;
            }
        }

        /// <summary>
        /// After the change the new current row is marked as focused and the view is refreshed,
        /// which also reapplies the Nev sort.
        /// </summary>
        void m_BesberekView_CurrentChanged(object sender, EventArgs e)
        {
            if (m_BesberekView.CurrentItem != null)
            {
                EditableCsoportosBesberAdat rowView = (EditableCsoportosBesberAdat)m_BesberekView.CurrentItem;
                rowView.NumerikusErtekIsFocused = true;
                m_BesberekView.Refresh();
            }
        }

        //minimum bert az előző évi vagy aktuális MBaz utolsó nap szerinti vagy aktuális értékkel egyenlő
        // alapbér esetén a heti munkaidő szerint átszámolva
        private void MinberButton_Click(object sender, RoutedEventArgs e)
        {
            double regiMB = 0;
            double ujMB = 0;
            double regiGMB = 0;
            double ujGMB = 0;
                       
            // Before 2021 the old and new values come by year (previous year and ValtDat's year);
            // from 2021 on they come by date: the value valid the day before ValtDat and the value
            // valid on ValtDat.
            if (m_ValtDat.Year < 2021)
            {
                regiMB = dbclient.GetEgyebvaltErtek(m_ValtDat.Year - 1, "MB");
                ujMB = dbclient.GetEgyebvaltErtek(m_ValtDat.Year, "MB");
                regiGMB = dbclient.GetEgyebvaltErtek(m_ValtDat.Year-1, "GMB");
                ujGMB = dbclient.GetEgyebvaltErtek(m_ValtDat.Year, "GMB");
            }
            else
            {
                regiMB = dbclient.GetUjEgyebvaltErtek(m_ValtDat.AddDays(-1), "MB");  //az előző nap érvényes volt
                ujMB = dbclient.GetUjEgyebvaltErtek(m_ValtDat, "MB");
                regiGMB = dbclient.GetUjEgyebvaltErtek(m_ValtDat.AddDays(-1), "GMB");
                ujGMB = dbclient.GetUjEgyebvaltErtek(m_ValtDat, "GMB");
            }

            // Hourly bounds: e.g. regiMB 200000 / 174 = 1149.43 gives a range of 1149 to 1150, and
            // ujMB 210000 / 174 = 1206.9 gives a new hourly value of 1207.
            double oldregimb_also = Math.Floor(regiMB / 174); //óradíjas esetében éves bérből és óraszámból ki kell számolni
            double oldregimb_felso = Math.Ceiling(regiMB / 174);
            double oldujmb_also = Math.Ceiling(ujMB / 174);  //Math.Ceiling-től felfelé minimum 174 óradíj is megengedett
            double oldregigmb_also = Math.Floor(regiGMB / 174);
            double oldregigmb_felso = Math.Ceiling(regiGMB / 174);
            double oldujgmb_also = Math.Ceiling(ujGMB / 174);  //Math.Ceiling-től felfelé minimum 174 óradíj is megengedett
       

            // Walks all rows, selected or not, and only overwrites BesberUj where the old value
            // matches the old reference value; other rows keep their entered new value.
            foreach (EditableCsoportosBesberAdat TD in m_Besberek)
            {
                if (TD.BesberKezd != null )  //Ha nincs bekezdés, akkor a beosztáskód változás miatt nem kell besorolást módosítani
                {
                    if (TD.BesberTipus == 0) //alapbért kell a bevitt munkaidő szerint átszámolni
                    {
                        // Type 0 matches the old value scaled by Hetiora/40, e.g. regiMB 200000
                        // and Hetiora 20 give 100000; then ujMB 210000 gives BesberUj 105000.
                        // Rounding is to whole units with halves away from zero.
                        if (TD.BesberRegi == Math.Round(regiMB * TD.Hetiora / 40, 0, MidpointRounding.AwayFromZero))
                        {
                            TD.BesberUj = Math.Round(ujMB * TD.Hetiora / 40, 0, MidpointRounding.AwayFromZero);
                        }
                        else if (regiGMB != 0 && ujGMB != 0)
                        {
                            // The GMB comparison is reached only when the MB one fails and both
                            // GMB values are non-zero.
                            if (TD.BesberRegi == Math.Round(regiGMB * TD.Hetiora / 40, 0, MidpointRounding.AwayFromZero))
                            {
                                TD.BesberUj = Math.Round(ujGMB * TD.Hetiora / 40, 0, MidpointRounding.AwayFromZero);
                            }
                        } 
                    }
                    else if (TD.BesberTipus == 1)  //óradíj esetén csak ellenőrizni kell, hogy minimum besorolása volt-e
                    {
                        // Type 1 rows match when the old value lies in the floor-to-ceiling range
                        // of the old value per 174; the MB range is tested before the GMB range.
                        if (TD.BesberRegi >= oldregimb_also && TD.BesberRegi <= oldregimb_felso)
                        {
                            TD.BesberUj = oldujmb_also;  //Math.Ceiling-től felfelé 174 óradíj is megengedett
                        }
                        else if (TD.BesberRegi >= oldregigmb_also && TD.BesberRegi <= oldregigmb_felso)
                        {
                            TD.BesberUj = oldujgmb_also; //Math.Ceiling-től felfelé 174 óradíj is megengedett
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After confirmation, reloads from the database while keeping the same employee as current
        /// where possible; unstored edits are discarded.
        /// </summary>
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Ha frissiti az adatokat az adatbázisból, a még le nem tárolt adatok elvesznek. Biztos frissíteni szeretné?  ", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                // CurrentItem can be null when the view is positioned outside its rows, and
                // LoadDataToGrid then falls back to the first row.
                EditableCsoportosBesberAdat aktre = (EditableCsoportosBesberAdat)m_BesberekView.CurrentItem;
                LoadDataToGrid(aktre);
            }
        }

    }
}
