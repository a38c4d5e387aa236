/*
 * Runs a modal picker in which the user marks records loaded through berdataprovider and then
 * confirms the marked set. The caller's id list is held by reference, not copied. It pre-marks
 * rows on the first load, and each later reload overwrites it with the rows marked at that moment;
 * closing the dialog does not write to it. Changing the period mode reloads the list, except that
 * mode 4 first opens IntervallumBekerPopup and its Closed handler does the reload. Condition
 * buttons send the loaded ids and a DolgozoSzuresFeltetel to the provider and mark or unmark the
 * ids it returns, and checkbox handlers fill the lookup lists those conditions use.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;


namespace berdotnet
{
    /// <summary>
    /// Interaction logic for DolgAlkKijelolPopup.xaml
    /// </summary>
    public partial class DolgAlkKijelolPopup : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Used for every list and condition query, and also handed to each wrapped record and
        /// lookup row.
        /// </summary>
        private berdataprovider dbclient = null;
        /// <summary>
        /// Backing store of the grid. LoadDataToDolgAlkGrid clears and refills it in place instead
        /// of replacing it, so its default collection view stays the same object across reloads.
        /// </summary>
        private ObservableCollection<MarkableDolgAlkRecord> m_DolgAlks;

        private string m_WindowTitle = "";
        /// <summary>
        /// The default view over m_DolgAlks. Its sort order and current item set the grid order,
        /// where the name search lands, and which row stays current across reloads.
        /// </summary>
        private ICollectionView m_DolgAlksView = null;
        private string m_KeresettDolgozo = String.Empty;
        /// <summary>
        /// Both bounds start as today and change only when the interval dialog returns OK. They are
        /// passed with every load and condition query, whatever the mode.
        /// </summary>
        private DateTime m_SzuresKezd = DateTime.Today;
        private DateTime m_SzuresVeg = DateTime.Today;
        private bool m_KellOsszesKijelol = true;
        private bool m_CsakEgyetValassz = false;

        /// <summary>
        /// The caller's own list object. It is mutated in place by LoadDataToDolgAlkGrid, so the
        /// caller sees the marks captured at each reload.
        /// </summary>
        private List<int> m_MarKivalasztottDolgAlkIdk = new List<int>();
        private List<EditableSzervRecord> m_Szervek = new List<EditableSzervRecord>();
        private List<EditableIskvegRecord> m_Iskvegek = new List<EditableIskvegRecord>();
        private List<EditableMunkakorRecord> m_Munkakorok = new List<EditableMunkakorRecord>();
        private List<EditableAllampRecord> m_Allampolgarsagok = new List<EditableAllampRecord>();
        private List<EditableUtalasCsoportRecord> m_UtalasCsoportok = new List<EditableUtalasCsoportRecord>();
        private DolgozoSzuresFeltetel m_SzuresAdatok = new DolgozoSzuresFeltetel();
        /// <summary>
        /// Ids returned by the most recent condition query, from either the mark or the unmark
        /// button.
        /// </summary>
        private List<int> SzurtDolgAlkkodok = new List<int>();
        /// <summary>
        /// Current period mode, one of the Kod values 1 to 4 in m_DolgAlkSzuresek. It starts at 1,
        /// and only 4 brings up the date interval dialog.
        /// </summary>
        private short m_KivalDolgAlkSzures = 1;
        /// <summary>
        /// Fixed mode table shared by all instances and exposed through DolgAlkSzuresek for
        /// binding.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_DolgAlkSzuresek = new ObservableCollection<KodTablaClass>()
        { new KodTablaClass(){ Kod = 1, Nev = "Az aktuális évben aktív dolgozó - alkalmazás módok" },
          new KodTablaClass(){ Kod = 2, Nev = "Aktív dolgozó - alkalmazás módok" },
          new KodTablaClass(){ Kod = 3, Nev = "Összes dolgozó - alkalmazás mód" },
          new KodTablaClass(){ Kod = 4, Nev = "Adott időszakban aktív dolgozó - alkalmazás módok" }
        };

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// DataContext is set to the window itself so the XAML bindings resolve to these
        /// properties. At the first load DolgAlkRecords is still null, so kivalasztottak is only
        /// read to pre-mark rows, not cleared. Passing 0 makes the first sorted row current.
        /// </summary>
        public DolgAlkKijelolPopup(berdataprovider DBClient, List<int> kivalasztottak)
        {
            this.InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_DolgAlks = new ObservableCollection<MarkableDolgAlkRecord>();
            m_MarKivalasztottDolgAlkIdk = kivalasztottak;
            LoadDataToDolgAlkGrid(0);
        }

        public String WindowTitle
        {
            get { return m_WindowTitle; }
            set { m_WindowTitle = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle")); }
        }

        public ICollectionView DolgAlkRecords
        {
            get
            {
                return this.m_DolgAlksView;
            }

            set
            {
                this.m_DolgAlksView = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("DolgAlkRecords"));
                }
            }
        }

        /// <summary>
        /// True only when at least one record is loaded. The reload paths check it before reading
        /// the view's current item.
        /// </summary>
        public bool VanDolgAlk
        {

            get
            {
                if (this.m_DolgAlks == null) return false;
                else return this.m_DolgAlks.Count > 0;
            }
        }

        public String KeresettDolgozo
        {
            get { return m_KeresettDolgozo; }
            set
            {
                m_KeresettDolgozo = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("KeresettDolgozo"));
                }
            }
        }

        /// <summary>
        /// In mode 4 this reopens the interval dialog with the current bounds, and the reload then
        /// happens in its Closed handler. In other modes a double-click does nothing.
        /// </summary>
        private void SzuresCombo_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this.m_KivalDolgAlkSzures == 4)
            {
                IntervallumBekerPopup kijPopup = new IntervallumBekerPopup(this.m_SzuresKezd, this.m_SzuresVeg);
                kijPopup.Owner = this;
                kijPopup.WindowTitle = "Időintervallum bekérése";
                kijPopup.Closed += this.SzuresInterVallumBekerwind_Closed;
                kijPopup.ShowDialog();
            }
        }

        /// <summary>
        /// In single-choice mode, two or more marks show a message and keep the window open.
        /// Otherwise DialogResult is set to true, which closes a window shown with ShowDialog,
        /// whether zero, one or many rows are marked.
        /// </summary>
        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            if (CsakEgyetValassz)
            {
                if (m_DolgAlks.Where(d => d.Kijelolt == true).Count() > 1)
                {
                    MessageBox.Show("Egyszerre csak egy dolgozó jelölhető ki", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            this.DialogResult = true;
        }

        /// <summary>
        /// Clears every mark in the view. The change reaches m_MarKivalasztottDolgAlkIdk only at
        /// the next reload.
        /// </summary>
        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (MarkableDolgAlkRecord kr in this.DolgAlkRecords)
            {
                kr.Kijelolt = false;
            }
        }

        private void KijelolButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (MarkableDolgAlkRecord kr in this.DolgAlkRecords)
            {
                kr.Kijelolt = true;
            }
        }

        public bool KellOsszesKijelol
        {
            get
            {
                return m_KellOsszesKijelol;
            }
            set
            {
                m_KellOsszesKijelol = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("KellOsszesKijelol"));
                }
            }
        }


        public bool CsakEgyetValassz
        {
            get
            {
                return m_CsakEgyetValassz;
            }
            set
            {
                m_CsakEgyetValassz = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("CsakEgyetValassz"));
                }
            }
        }

        /// <summary>
        /// Walks the view in its sorted order and makes current the first record whose DolgozoNev
        /// starts with the typed text, ignoring case. For text "ab" and name "ABCD", Substring(0,
        /// 2) gives "AB", which matches. For text "ABC" and name "AB", the comparison is "AB"
        /// against "ABC", so there is no match. Empty text leaves the position unchanged.
        /// </summary>
        private void DolgozoKeresesTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string szoveg = (sender as TextBox).Text;
            if (szoveg != "")
            {
                foreach (MarkableDolgAlkRecord m in this.DolgAlkRecords)
                {
                    if (m.DolgozoNev.Substring(0, Math.Min(szoveg.Length, m.DolgozoNev.Length)).ToUpper() == szoveg.ToUpper())
                    {
                        this.DolgAlkRecords.MoveCurrentTo(m);
                        // Scrolls to the grid's SelectedItem rather than to m, so the scroll
                        // reaches m only when the grid selection follows the view's current item.
                        DolgAlkListDataGrid.ScrollIntoView(DolgAlkListDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }



        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Allow the user to drag the window
            this.MouseLeftButtonDown += (a, b) => this.DragMove();

        }

        public static ObservableCollection<KodTablaClass> DolgAlkSzuresek { get { return m_DolgAlkSzuresek; } }

        /// <summary>
        /// True only in mode 4. It is raised together with KivalDolgAlkSzures so that bindings on
        /// it refresh.
        /// </summary>
        public Boolean IntervallumraSzur
        {
            get
            {
                return (this.m_KivalDolgAlkSzures == 4);
            }
        }

        /// <summary>
        /// The setter has no equality check, so assigning any value, even the current one, triggers
        /// either a reload or the interval dialog.
        /// </summary>
        public short KivalDolgAlkSzures
        {
            get
            {
                return this.m_KivalDolgAlkSzures;
            }
            set
            {
                this.m_KivalDolgAlkSzures = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("KivalDolgAlkSzures"));
                    this.PropertyChanged(this, new PropertyChangedEventArgs("IntervallumraSzur"));
                }
                // The dialog is modal, and the reload for mode 4 is done by
                // SzuresInterVallumBekerwind_Closed, not here.
                if (this.m_KivalDolgAlkSzures == 4)
                {
                    IntervallumBekerPopup kijPopup = new IntervallumBekerPopup(this.m_SzuresKezd, this.m_SzuresVeg);
                    kijPopup.Owner = this;
                    kijPopup.WindowTitle = "Időintervallum bekérése";
                    kijPopup.Closed += this.SzuresInterVallumBekerwind_Closed;
                    kijPopup.ShowDialog();
                }
                else
                {
                    // The current record's id is passed so the same record becomes current again
                    // after the reload. An id of 0 means there is no preference and selects the
                    // first row.
                    int kivKod = 0;
                    if (VanDolgAlk)
                    {
                        if (this.m_DolgAlksView.CurrentItem != null)
                            kivKod = ((MarkableDolgAlkRecord)this.m_DolgAlksView.CurrentItem).DolgAlkId;
                    }
                    LoadDataToDolgAlkGrid(kivKod);
                }
            }
        }

        /// <summary>
        /// Detaches itself from the closed popup. It copies the bounds only when DialogResult is
        /// true, but it reloads either way, so a cancelled dialog still reloads in mode 4 with the
        /// previous bounds.
        /// </summary>
        private void SzuresInterVallumBekerwind_Closed(object sender, EventArgs e)
        {
            var c = sender as IntervallumBekerPopup;
            if (c != null)
            {
                c.Closed -= this.SzuresInterVallumBekerwind_Closed;
                if (c.DialogResult.HasValue && c.DialogResult.Value)
                {
                    this.SzuresKezd = c.SzuresKezd;
                    this.SzuresVeg = c.SzuresVeg;
                }

                int kivKod = 0;
                if (VanDolgAlk)
                {
                    if (this.m_DolgAlksView.CurrentItem != null)
                        kivKod = ((MarkableDolgAlkRecord)this.m_DolgAlksView.CurrentItem).DolgAlkId;
                }
                LoadDataToDolgAlkGrid(kivKod);
            }
        }

        /// <summary>
        /// Returns early on an equal value, so no change notification is raised for it.
        /// </summary>
        public DateTime SzuresKezd
        {
            get
            {
                return this.m_SzuresKezd;
            }
            set
            {
                if (this.m_SzuresKezd == value) return;
                this.m_SzuresKezd = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("SzuresKezd"));
                }
            }
        }


        public DateTime SzuresVeg
        {
            get
            {
                return this.m_SzuresVeg;
            }
            set
            {
                if (this.m_SzuresVeg == value) return;
                this.m_SzuresVeg = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("SzuresVeg"));
                }
            }
        }

        /// <summary>
        /// First captures the current marks into m_MarKivalasztottDolgAlkIdk, then refetches for
        /// the mode and interval, re-marks rows by id, sorts, and restores the current row. For
        /// example, if rows 5 and 9 are marked and the mode changes, the list becomes [5, 9] and
        /// returned rows with those ids come back marked. A marked id that the new result lacks
        /// remains in the list only until the next capture.
        /// </summary>
        private void LoadDataToDolgAlkGrid(int dolgalkid)
        {
            // Skipped on the first load, when no view exists yet, so the caller's ids survive to
            // pre-mark rows.
            if (this.DolgAlkRecords != null)
            {
                this.m_MarKivalasztottDolgAlkIdk.Clear();
                foreach (MarkableDolgAlkRecord rec in this.DolgAlkRecords)
                {
                    if (rec.Kijelolt) this.m_MarKivalasztottDolgAlkIdk.Add(rec.DolgAlkId);
                }
            }
            
            this.m_DolgAlks.Clear();

            List<DolgAlkKijelolAdat> alkAdatok = dbclient.GetAllDolgAlkForKijel(this.m_KivalDolgAlkSzures, m_SzuresKezd, this.m_SzuresVeg);
            foreach (DolgAlkKijelolAdat da in alkAdatok)
            {
                MarkableDolgAlkRecord rec = new MarkableDolgAlkRecord(dbclient, da);
                if (this.m_MarKivalasztottDolgAlkIdk.Contains(da.DolgAlkId)) rec.Kijelolt = true;
                this.m_DolgAlks.Add(rec);
            }
            // GetDefaultView returns the same view for the same collection, so after the first
            // load this is the existing view. Its sort descriptions are cleared first so repeated
            // loads don't stack duplicate sort keys.
            this.DolgAlkRecords = CollectionViewSource.GetDefaultView(this.m_DolgAlks);
            this.DolgAlkRecords.SortDescriptions.Clear();
            // Sorting uses DolgozoNevTitulusNelkul while the name search compares DolgozoNev, so
            // the search returns the first prefix match in this sort order.
            this.DolgAlkRecords.SortDescriptions.Add(new SortDescription("DolgozoNevTitulusNelkul", ListSortDirection.Ascending));
            this.DolgAlkRecords.Refresh();
            // An id of 0 cannot be targeted, because 0 means no preference and goes to the first
            // row.
            if (dolgalkid == 0)
                this.DolgAlkRecords.MoveCurrentToFirst();
            else
            {
                Boolean megtal = false;
                foreach (MarkableDolgAlkRecord rec in this.DolgAlkRecords)
                {
                    if (rec.DolgAlkId == dolgalkid)
                    {
                        this.DolgAlkRecords.MoveCurrentTo(rec);
                        megtal = true;
                        break;
                    }
                }
                // Falls back to the first row when the id is gone. With an empty list,
                // MoveCurrentToFirst leaves no current item.
                if (!megtal) this.DolgAlkRecords.MoveCurrentToFirst();
            }
        }

        /// <summary>
        /// The condition set sent to the provider by the mark and unmark buttons. The clear button
        /// replaces it with a new object, and the setter raises SzuresAdatok so bindings move to
        /// that object.
        /// </summary>
        public DolgozoSzuresFeltetel SzuresAdatok
        {
            get { return m_SzuresAdatok; }
            set { this.m_SzuresAdatok = value; this.PropertyChanged(this, new PropertyChangedEventArgs("SzuresAdatok")); }
        }


        /// <summary>
        /// Only the ids currently loaded are sent, together with the conditions, mode and interval.
        /// Returned ids are marked and other marks are left as they are, so repeated runs with
        /// different conditions add to the selection.
        /// </summary>
        private void SzuresButton_Click(object sender, RoutedEventArgs e)
        {
            var dolgAlkKodok = m_DolgAlks.Select(d => d.DolgAlkId).ToList();
            SzurtDolgAlkkodok = dbclient.FelteteleknekMegfeleloDolgAlkok(m_SzuresAdatok, dolgAlkKodok, this.m_KivalDolgAlkSzures, this.m_SzuresKezd, this.m_SzuresVeg);

            foreach (MarkableDolgAlkRecord d in DolgAlkRecords)
            {
                if (SzurtDolgAlkkodok.Contains(d.DolgAlkId))
                {
                    d.Kijelolt = true;
                }
            }
        }

        /// <summary>
        /// Empties the five lookup lists in place, deselects their combos and resets the
        /// conditions. Marks on the records are not touched.
        /// </summary>
        private void SzuresFeltTorolButton_Click(object sender, RoutedEventArgs e)
        {
            this.Szervek.Clear();
            this.Allampolgarsagok.Clear();
            this.Iskvegek.Clear();
            this.Munkakorok.Clear();
            this.UtalasCsoportok.Clear();
            this.SzervCombo.SelectedIndex = -1;
            this.AllampCombo.SelectedIndex = -1;
            this.IskvegCombo.SelectedIndex = -1;
            this.MunkakorCombo.SelectedIndex = -1;
            this.UcsopCombo.SelectedIndex = -1;

            this.SzuresAdatok = new DolgozoSzuresFeltetel();            
        }

        /// <summary>
        /// Runs the same query as SzuresButton_Click but unmarks the returned ids, leaving every
        /// other mark unchanged.
        /// </summary>
        private void SzuresKikapcsButton_Click(object sender, RoutedEventArgs e)
        {
            var dolgAlkKodok = m_DolgAlks.Select(d => d.DolgAlkId).ToList();
            SzurtDolgAlkkodok = dbclient.FelteteleknekMegfeleloDolgAlkok(m_SzuresAdatok, dolgAlkKodok, this.m_KivalDolgAlkSzures, this.m_SzuresKezd, this.m_SzuresVeg);

            foreach (MarkableDolgAlkRecord d in DolgAlkRecords)
            {
                if (SzurtDolgAlkkodok.Contains(d.DolgAlkId))
                {
                    d.Kijelolt = false;
                }
            }
        }

        /// <summary>
        /// These static properties pass the shared code tables in prgvar through so the XAML can
        /// bind to them.
        /// </summary>
        public static ObservableCollection<KodTablaClass> FizikaiSzellemi { get { return prgvar.FizikaiSzellemi; } }

        public static ObservableCollection<KodTablaClass> NemTipusok { get { return prgvar.NemTipus; } }

        public static ObservableCollection<KodTablaClass> MunkaszerzodesTipusok { get { return prgvar.MunkaszerzodesTipusa; } }

        public static ObservableCollection<KodTablaClass> FoglalkoztatasFormaja { get { return prgvar.FoglalkoztatasFormaja; } }

        public static ObservableCollection<KodTablaClass> BesorolasiberTipusok { get { return prgvar.BesorolasiberTipusok; } }

        public List<EditableMunkakorRecord> Munkakorok
        {
            get { return m_Munkakorok; }
            set
            {
                m_Munkakorok = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Munkakorok"));
                }
            }
        }


        public List<EditableAllampRecord> Allampolgarsagok
        {
            get { return m_Allampolgarsagok; }
            set
            {
                m_Allampolgarsagok = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Allampolgarsagok"));
                }
            }
        }

        public List<EditableUtalasCsoportRecord> UtalasCsoportok
        {
            get { return m_UtalasCsoportok; }
            set
            {
                m_UtalasCsoportok = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("UtalasCsoportok"));
                }
            }
        }

        public List<EditableIskvegRecord> Iskvegek
        {
            get { return m_Iskvegek; }
            set
            {
                m_Iskvegek = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Iskvegek"));
                }
            }
        }

        public List<EditableSzervRecord> Szervek
        {
            get { return m_Szervek; }
            set
            {
                m_Szervek = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Szervek"));
                }
            }
        }

        /// <summary>
        /// Refills Munkakorok in place, keeping the same list object. It returns true only when the
        /// provider returned at least one row; a null or empty result leaves the list empty and
        /// returns false. The next four fill methods follow the same pattern.
        /// </summary>
        public Boolean MunkakorComboTolt()
        {
            this.Munkakorok.Clear();
            Boolean megt = false;
            List<Munkakor> GetMunkakor = dbclient.GetAllMunkakor();
            if (GetMunkakor != null && GetMunkakor.Count > 0)
            {
                foreach (Munkakor rec in GetMunkakor)
                {
                    this.Munkakorok.Add(new EditableMunkakorRecord(dbclient, rec));
                }
                megt = true;
            }
            return megt;
        }

        public Boolean AllampolgarComboTolt()
        {
            this.Allampolgarsagok.Clear();
            Boolean megt = false;
            List<Allamp> GetAllamp = dbclient.GetAllAllamp();
            if (GetAllamp != null && GetAllamp.Count > 0)
            {
                foreach (Allamp rec in GetAllamp)
                {
                    this.Allampolgarsagok.Add(new EditableAllampRecord(dbclient, rec));
                }
                megt = true;
            }
            return megt;
        }

        public Boolean UtalasCsopComboTolt()
        {
            this.UtalasCsoportok.Clear();
            Boolean megt = false;
            List<Utalascsop> GetUcsop = dbclient.GetAllUcsop();
            if (GetUcsop != null && GetUcsop.Count > 0)
            {
                foreach (Utalascsop rec in GetUcsop)
                {
                    this.UtalasCsoportok.Add(new EditableUtalasCsoportRecord(dbclient, rec));
                }
                megt = true;
            }
            return megt;
        }

        public Boolean IskVegComboTolt()
        {
            this.Iskvegek.Clear();
            Boolean megt = false;
            List<Iskveg> GetIskveg = dbclient.GetAllIskveg();
            if (GetIskveg != null && GetIskveg.Count > 0)
            {
                foreach (Iskveg rec in GetIskveg)
                {
                    this.Iskvegek.Add(new EditableIskvegRecord(dbclient, rec));
                }
                megt = true;
            }
            return megt;
        }

        /// <summary>
        /// Same pattern as the other fill methods, except that each EditableSzervRecord is built
        /// without the data provider.
        /// </summary>
        public Boolean SzervComboTolt()
        {
            this.Szervek.Clear();
            Boolean megt = false;
            List<Szerv> GetSzerv = dbclient.GetAllSzerv();
            if (GetSzerv != null && GetSzerv.Count > 0)
            {
                foreach (Szerv rec in GetSzerv)
                {
                    this.Szervek.Add(new EditableSzervRecord(rec));
                }
                megt = true;
            }
            return megt;
        }

        /// <summary>
        /// Each check refetches Szervek from scratch, because SzervComboTolt clears the list first.
        /// The next four handlers do the same for their own lists.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            this.SzervComboTolt();
        }

        private void CheckBox_Checked_1(object sender, RoutedEventArgs e)
        {
            this.AllampolgarComboTolt();
        }

        private void CheckBox_Checked_2(object sender, RoutedEventArgs e)
        {
            this.IskVegComboTolt();
        }

        private void CheckBox_Checked_3(object sender, RoutedEventArgs e)
        {
            this.MunkakorComboTolt();
        }

        private void CheckBox_Checked_4(object sender, RoutedEventArgs e)
        {
            this.UtalasCsopComboTolt();
        }
    }

}
