/*
 * A modal WPF picker that returns one variable reference as text. Tab 0 lists main variables
 * (BValt), which come back with a "$" prefix, and tab 1 lists additional data descriptors
 * (BPValt), which come back with an "@" prefix. The selected tree item's name and the selected tab
 * together choose a group number. Each load pulls that group from the berdataprovider into an
 * ObservableCollection, and the grids bind to its sorted default view. Records in the second list
 * can also be created, edited, deleted and reordered here, with each change written back through
 * the provider; after a true DialogResult the caller reads Kivalstring.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using berdotnet;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for ValtozoValasztPopup.xaml
    /// </summary>
    public partial class ValtozoValasztPopup : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing list for the tab 0 grid, cleared and refilled on every LoadDataToGrid call;
        /// BValtRecords is its default collection view.
        /// </summary>
        private ObservableCollection<EditableBvaltRecord> m_Bvalts;
        /// <summary>
        /// Backing list for the tab 1 grid, refilled by LoadTovabbiDataToGrid and also changed in
        /// place by the add and delete handlers.
        /// </summary>
        private ObservableCollection<EditableTovabbiAdatLeiroRecord> m_BPValts;
        public event PropertyChangedEventHandler PropertyChanged;
        private string m_WindowTitle = "";
        /// <summary>
        /// Stays null until the main-variable list is first loaded, which does not happen at
        /// construction when the window opens on tab 1.
        /// </summary>
        private ICollectionView m_BvaltsView = null;
        /// <summary>
        /// Stays null until the additional-data list is first loaded; Torolheto and the edit
        /// buttons read it directly.
        /// </summary>
        private ICollectionView m_BPValtsView = null;
        /// <summary>
        /// Sort options for tab 0, shared by all instances. Each Kod matches a case in SetOrder and
        /// KeresTextBox_TextChanged: 0 sorts and searches by ValtLabel, 1 by ValtNev.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>() {
            new KodTablaClass() { Kod = 0, Nev = "Megnevezés szerinti sorrend" },
            new KodTablaClass() { Kod = 1, Nev = "Változó név szerinti sorrend" }
        };
        /// <summary>
        /// Holds a Kod from m_Sorrendek; any other value leaves the sort unchanged and turns off
        /// incremental search.
        /// </summary>
        private short m_Sorrend = 0;

        /// <summary>
        /// Sort options for tab 1: Kod 0 sorts by ValtMegnev, 1 by ValtNev, 2 by ValtSorrend (the
        /// order used by the Előre/Vissza buttons).
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_SorrendekTovabbi = new ObservableCollection<KodTablaClass>() {
            new KodTablaClass() { Kod = 0, Nev = "Megnevezés szerinti sorrend" },
            new KodTablaClass() { Kod = 1, Nev = "Azonosító szerinti sorrend" },
            new KodTablaClass() { Kod = 2, Nev = "Bekérési sorrend" }
        };
        private short m_SorrendTovabbi = 0;

        private string m_Keresett = string.Empty;
        private string m_KeresettTovabbi = string.Empty;
        /// <summary>
        /// Name of the selected TreeViewItem; EditAblakHozzaAd maps the names T001 to T004 to a
        /// group number, and any other name loads nothing.
        /// </summary>
        private string akttreeitem = "T001";
        private short m_SelectedTab = 0;
        private berdataprovider dbclient = null;

        /// <summary>
        /// Result handed back to the caller: "$" or "@" followed by the trimmed variable name.
        /// </summary>
        private string m_Kivalstring = string.Empty;

        /// <summary>
        /// A null sort, tab or tree-item argument keeps the default (0, 0 and "T001"). Only the
        /// starting tab's list is loaded here, and always as group 0; Window_Loaded then selects
        /// the stored tree item, which reloads the grid with that item's group.
        /// </summary>
        public ValtozoValasztPopup(berdataprovider DBClient, short? sorrend, short? sorrendtovabbi, short? kivaltab, string kivaltreeitem)
        {
            InitializeComponent();
            this.DataContext = this;
            this.dbclient = DBClient;

            m_Sorrend = sorrend == null ? (short)0 : (short)sorrend;
            m_SorrendTovabbi = sorrendtovabbi == null ? (short)0 : (short)sorrendtovabbi;
            if (!string.IsNullOrEmpty(kivaltreeitem))
            {
                akttreeitem = kivaltreeitem;
            }
            m_SelectedTab = kivaltab == null ? (short)0 : (short)kivaltab;

            m_Bvalts = new ObservableCollection<EditableBvaltRecord>();
            m_BPValts = new ObservableCollection<EditableTovabbiAdatLeiroRecord>();
            if(m_SelectedTab == 0)
                LoadDataToGrid(null, 0);
            else
                LoadTovabbiDataToGrid(null, 0);

        }
        public string AkttreeItem
        {
            get
            {
                return akttreeitem;
            }
        }
        public short SelectedTab
        {
            get
            {
                return m_SelectedTab;
            }
            set
            {
                // Returning early on an unchanged tab avoids a needless database reload.
                if (m_SelectedTab == value) return;
                m_SelectedTab = value;
                // Reloads the grid for the current tree item under the new tab before the bound
                // visibility flags are raised.
                EditAblakHozzaAd();
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectedTab"));
                    PropertyChanged(this, new PropertyChangedEventArgs("ValtozoTabIsSelected"));
                    PropertyChanged(this, new PropertyChangedEventArgs("TovabbiTabIsSelected"));
                }
            }
        }
        public bool ValtozoTabIsSelected
        {
            get { return (m_SelectedTab == 0); }
        }
        public bool TovabbiTabIsSelected
        {
            get { return (m_SelectedTab == 1); }
        }

        public ICollectionView BValtRecords
        {
            get { return m_BvaltsView; }
            set
            {
                m_BvaltsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BValtRecords"));
                }
            }
        }
        public ICollectionView BPValtRecords
        {
            get { return m_BPValtsView; }
            set
            {
                m_BPValtsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BPValtRecords"));
                }
            }
        }
        /// <summary>
        /// Decides whether the delete button may act on the current additional-data row. It is
        /// false when the list is empty or has no current row. A name shorter than 3 characters is
        /// always deletable. Otherwise a name starting with "i_" in any case, such as "I_ADAT", is
        /// deletable only when prgvar.IsMinovels is true, and every other name is deletable.
        /// </summary>
        public bool Torolheto
        {
            get
            {
                if(m_BPValts == null)
                    return false;
                else
                {
                    if (m_BPValts.Count > 0)
                    {
                        if (m_BPValtsView.CurrentItem != null)
                        {
                            // The length check comes first so Substring(0, 2) below only ever runs
                            // on names with at least 3 characters.
                            if (((EditableTovabbiAdatLeiroRecord)m_BPValtsView.CurrentItem).ValtNev.Length < 3)
                                return true;
                            else if(((EditableTovabbiAdatLeiroRecord)m_BPValtsView.CurrentItem).ValtNev.ToLower().Substring(0, 2) == "i_" && !prgvar.IsMinovels)
                                return false;
                            else
                                return true;
                        }
                        else
                            return false;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }
        public string Kivalstring
        {
            get { return m_Kivalstring; }
            set
            {
                m_Kivalstring = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Kivalstring"));
            }
        }

        /// <summary>
        /// Runs once the XAML tree exists, so this is the earliest point at which the stored tree
        /// item can be selected by name.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Lets the user drag the window by holding the left mouse button anywhere that does
            // not handle the click itself.
            this.MouseLeftButtonDown += (a, b) => { this.DragMove(); };
            // Searches only the top level and one level of children; a matching child also expands
            // its parent so it is visible.
            foreach (TreeViewItem item in treeView.Items)
            {
                if (item.Name == akttreeitem)
                {
                    // Setting IsSelected raises SelectedItemChanged, which runs
                    // TreeView_SelectedItemChanged and reloads the grid for this item.
                    item.IsSelected = true;
                    item.IsExpanded = true;
                }
                else
                {
                    foreach (TreeViewItem subitem in item.Items)
                    {
                        if (subitem.Name == akttreeitem)
                        {
                            subitem.IsSelected = true;
                            item.IsExpanded = true;
                        }
                    }
                }
            }
            treeView.Focus();
        }
        /// <summary>
        /// The setter also raises KeresSzoveg and BekeresiSorrend, so labels bound to them refresh
        /// when the sort changes.
        /// </summary>
        public short Sorrend
        {
            get
            {
                return m_Sorrend;
            }
            set
            {
                m_Sorrend = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                    PropertyChanged(this, new PropertyChangedEventArgs("BekeresiSorrend"));
                }
            }
        }
        public short SorrendTovabbi
        {
            get
            {
                return m_SorrendTovabbi;
            }
            set
            {
                m_SorrendTovabbi = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SorrendTovabbi"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                    PropertyChanged(this, new PropertyChangedEventArgs("BekeresiSorrend"));
                }
            }
        }
        /// <summary>
        /// True only when tab 1 is sorted by ValtSorrend, the one order in which grid neighbours
        /// are neighbours by ValtSorrend, as EloreButton_Click and VisszaButton_Click need.
        /// </summary>
        public bool BekeresiSorrend
        {
            get
            {
                return m_SorrendTovabbi == 2;
            }
        }
        public ObservableCollection<KodTablaClass> Sorrendek
        {
            get { return m_Sorrendek; }
        }
        public ObservableCollection<KodTablaClass> SorrendekTovabbi
        {
            get { return m_SorrendekTovabbi; }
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
        public string KeresettTovabbi
        {
            get
            {
                return m_KeresettTovabbi;
            }
            set
            {
                m_KeresettTovabbi = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresettTovabbi"));
                }
            }
        }
        /// <summary>
        /// Picks the search label for tab 0 from m_Sorrend; values other than 0 and 1 give an empty
        /// string.
        /// </summary>
        public string KeresSzoveg
        {
            get
            {
                switch (m_Sorrend)
                {
                    case 0:
                        return "Keresés a további adat megnevezésére";
                    case 1:
                        return "Keresés a további adat nevére";
                }
                return "";
            }
        }
        public string KeresSzovegTovabbi
        {
            get
            {
                switch (m_SorrendTovabbi)
                {
                    case 0:
                        return "Keresés a változó megnevezésére";
                    case 1:
                        return "Keresés a változó nevére";
                    case 2:
                        return "Keresés a változó nevére";
                }
                return "";
            }
        }

        /// <summary>
        /// Incremental search for tab 0: on each text change it moves the view's current item to
        /// the first row whose field starts with the typed text, ignoring case. The field matches
        /// the current sort key, so the first hit in view order is also the first one
        /// alphabetically. An empty box leaves the position as it is.
        /// </summary>
        private void KeresTextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            string Szuro = (sender as System.Windows.Controls.TextBox).Text;
            if (Szuro != "")
            {
                switch (m_Sorrend)
                {
                    case 0:
                        foreach (var rec in BValtRecords)
                        {
                            // Math.Min keeps Substring inside short labels. Example: with "AB"
                            // typed, the label "A" yields "A" and fails, while "Abc" yields "Ab"
                            // and matches.
                            if (((EditableBvaltRecord)rec).ValtLabel.Substring(0, Math.Min(Szuro.Length, ((EditableBvaltRecord)rec).ValtLabel.Length)).ToUpper() == Szuro.ToUpper())
                            {
                                BValtRecords.MoveCurrentTo(rec);
                                // Scrolls to the grid's SelectedItem, so this relies on the grid
                                // selection following the view's current item.
                                BvaltListDataGrid.ScrollIntoView(BvaltListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 1:
                        foreach (var rec in BValtRecords)
                        {
                            if (((EditableBvaltRecord)rec).ValtNev.Substring(0, Math.Min(Szuro.Length, ((EditableBvaltRecord)rec).ValtNev.Length)).ToUpper() == Szuro.ToUpper())
                            {
                                BValtRecords.MoveCurrentTo(rec);
                                BvaltListDataGrid.ScrollIntoView(BvaltListDataGrid.SelectedItem);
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
        /// Replaces the whole sort with one ascending key, Clear first so earlier keys don't stay
        /// as secondary sorts. The null check covers the case where tab 0 was never loaded.
        /// </summary>
        private void SetOrder()
        {
            if (BValtRecords != null)
            {
                switch (m_Sorrend)
                {
                    case 0:
                        BValtRecords.SortDescriptions.Clear();
                        BValtRecords.SortDescriptions.Add(new SortDescription("ValtLabel", ListSortDirection.Ascending));
                        break;
                    case 1:
                        BValtRecords.SortDescriptions.Clear();
                        BValtRecords.SortDescriptions.Add(new SortDescription("ValtNev", ListSortDirection.Ascending));
                        break;
                }
            }
        }

        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The tree item's XAML Name, not its header, is what EditAblakHozzaAd matches on.
            akttreeitem = ((TreeViewItem)((TreeView)sender).SelectedItem).Name;
            EditAblakHozzaAd();
        }
        /// <summary>
        /// Turns the tree item and tab into a group number and reloads that tab's grid. The two
        /// tabs number their groups differently: T001 loads group 0 on tab 0 but group 3 on tab 1.
        /// A tab other than 0 or 1 loads nothing.
        /// </summary>
        private void EditAblakHozzaAd()
        {
            if (m_SelectedTab == 0)
            {
                switch (akttreeitem)
                {
                    case "T001":
                        LoadDataToGrid(null, 0);
                        break;
                    case "T002":
                        LoadDataToGrid(null, 1);
                        break;
                    case "T003":
                        LoadDataToGrid(null, 2);
                        break;
                    case "T004":
                        LoadDataToGrid(null, 3);
                        break;
                }
            }
            else if (m_SelectedTab == 1)
            {
                switch (akttreeitem)
                {
                    case "T001":
                        LoadTovabbiDataToGrid(null, 3);
                        break;
                    case "T002":
                        LoadTovabbiDataToGrid(null, 2);
                        break;
                    case "T003":
                        LoadTovabbiDataToGrid(null, 0);
                        break;
                    case "T004":
                        LoadTovabbiDataToGrid(null, 1);
                        break;
                }
            }
        }

        private void btnPaste_Click(object sender, RoutedEventArgs e)
        {
            ValtozoVisszaad();
        }
        /// <summary>
        /// Returns the current row of the active tab. With no current row nothing happens and the
        /// window stays open.
        /// </summary>
        private void ValtozoVisszaad()
        {
            if (m_SelectedTab == 0)
            {
                if (BValtRecords.CurrentItem != null)
                {
                    Kivalstring = "$" + ((EditableBvaltRecord)BValtRecords.CurrentItem).ValtNev.AllTrim();
                    // Setting DialogResult on a window opened with ShowDialog closes it, and
                    // ShowDialog then returns true to the caller.
                    this.DialogResult = true;
                }
            }
            else if (m_SelectedTab == 1)
            {
                if (BPValtRecords.CurrentItem != null)
                {
                    Kivalstring = "@" + ((EditableTovabbiAdatLeiroRecord)BPValtRecords.CurrentItem).ValtNev.AllTrim();
                    this.DialogResult = true;
                }
            }
        }
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
        /// <summary>
        /// Reloads tab 0 from the provider for group vcsoport. Each BValt is wrapped in an
        /// EditableBvaltRecord sharing the same dbclient. Then the view is sorted, refreshed and
        /// positioned on a current row. Every caller shown passes a null aktrec, which always
        /// selects the first row.
        /// </summary>
        private void LoadDataToGrid(EditableBvaltRecord aktrec, int vcsoport)
        {
            List<BValt> BValtLst;

            m_Bvalts.Clear();
            BValtLst = dbclient.GetAllBvalt(vcsoport);

            foreach (BValt rec in BValtLst)
            {
                EditableBvaltRecord s = new EditableBvaltRecord(dbclient, rec);
                m_Bvalts.Add(s);
            }
            // For the same collection GetDefaultView returns the same view each time, but
            // assigning it still raises BValtRecords so bindings pick up the reload.
            BValtRecords = CollectionViewSource.GetDefaultView(m_Bvalts);
            // The sort has to be reapplied after every reload because SetOrder is otherwise called
            // only from the combo's handler.
            SetOrder();
            BValtRecords.Refresh();
            if (aktrec == null)
                BValtRecords.MoveCurrentToFirst();
            else
            {
                // Matching is by ValtNev, because aktrec may be an object from an earlier load and
                // not one in the new list; with no match the first row is used.
                bool talalt = false;
                foreach (var b in BValtRecords)
                {
                    if (((EditableBvaltRecord)b).ValtNev == aktrec.ValtNev)
                    {
                        BValtRecords.MoveCurrentTo(b);
                        talalt = true;
                        break;
                    }
                }
                if (!talalt) BValtRecords.MoveCurrentToFirst();
            }
        }
        private void BvaltListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ValtozoVisszaad();                                        
        }

        /// <summary>
        /// Return or Tab in the search box picks the current row at once, the same as a double
        /// click or the paste button.
        /// </summary>
        private void KeresTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                ValtozoVisszaad();
            }
        }

        /// <summary>
        /// Tab 1 version of LoadDataToGrid: the same clear, fetch, wrap, sort, refresh and position
        /// steps using BPValt records and SetOrderTovabbi.
        /// </summary>
        private void LoadTovabbiDataToGrid(EditableTovabbiAdatLeiroRecord aktrec, int vcsoport)
        {
            List<BPValt> BPValtLst;

            m_BPValts.Clear();
            BPValtLst = dbclient.GetAllBPValt(vcsoport);

            foreach (BPValt rec in BPValtLst)
            {
                EditableTovabbiAdatLeiroRecord s = new EditableTovabbiAdatLeiroRecord(dbclient, rec);
                m_BPValts.Add(s);
            }
            BPValtRecords = CollectionViewSource.GetDefaultView(m_BPValts);
            SetOrderTovabbi();
            BPValtRecords.Refresh();
            if (aktrec == null)
                BPValtRecords.MoveCurrentToFirst();
            else
            {
                bool talalt = false;
                foreach (var b in BPValtRecords)
                {
                    if (((EditableTovabbiAdatLeiroRecord)b).ValtNev == aktrec.ValtNev)
                    {
                        BPValtRecords.MoveCurrentTo(b);
                        talalt = true;
                        break;
                    }
                }
                if (!talalt) BPValtRecords.MoveCurrentToFirst();
            }
        }
        private void BPValtListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ValtozoVisszaad();
        }

        /// <summary>
        /// Incremental search for tab 1. It runs on PreviewKeyDown, which fires before the TextBox
        /// applies the key, so Text does not yet include the character being typed. It uses the
        /// same case-insensitive prefix test as the tab 0 search.
        /// </summary>
        private void KeresTextBoxTovabbi_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            string Szuro = (sender as System.Windows.Controls.TextBox).Text;
            if (Szuro != "")
            {
                switch (m_SorrendTovabbi)
                {
                    case 0:
                        foreach (var rec in BPValtRecords)
                        {
                            if (((EditableTovabbiAdatLeiroRecord)rec).ValtMegnev.Substring(0, Math.Min(Szuro.Length, ((EditableTovabbiAdatLeiroRecord)rec).ValtMegnev.Length)).ToUpper() == Szuro.ToUpper())
                            {
                                BPValtRecords.MoveCurrentTo(rec);
                                BPValtListDataGrid.ScrollIntoView(BPValtListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 1:
                        foreach (var rec in BPValtRecords)
                        {
                            if (((EditableTovabbiAdatLeiroRecord)rec).ValtNev.Substring(0, Math.Min(Szuro.Length, ((EditableTovabbiAdatLeiroRecord)rec).ValtNev.Length)).ToUpper() == Szuro.ToUpper())
                            {
                                BPValtRecords.MoveCurrentTo(rec);
                                BPValtListDataGrid.ScrollIntoView(BPValtListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    // Order 2 sorts by ValtSorrend but searches by ValtNev, so the first hit is
                    // the earliest matching name in ValtSorrend order, not alphabetically.
                    case 2:
                        foreach (var rec in BPValtRecords)
                        {
                            if (((EditableTovabbiAdatLeiroRecord)rec).ValtNev.Substring(0, Math.Min(Szuro.Length, ((EditableTovabbiAdatLeiroRecord)rec).ValtNev.Length)).ToUpper() == Szuro.ToUpper())
                            {
                                BPValtRecords.MoveCurrentTo(rec);
                                BPValtListDataGrid.ScrollIntoView(BPValtListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                }
            }
        }
        private void sorrendComboTovabbi_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrderTovabbi();
        }
        /// <summary>
        /// Replaces the tab 1 sort with a single ascending key chosen by m_SorrendTovabbi; it does
        /// nothing before the first tab 1 load.
        /// </summary>
        private void SetOrderTovabbi()
        {
            if (BPValtRecords != null)
            {
                switch (m_SorrendTovabbi)
                {
                    case 0:
                        BPValtRecords.SortDescriptions.Clear();
                        BPValtRecords.SortDescriptions.Add(new SortDescription("ValtMegnev", ListSortDirection.Ascending));
                        break;
                    case 1:
                        BPValtRecords.SortDescriptions.Clear();
                        BPValtRecords.SortDescriptions.Add(new SortDescription("ValtNev", ListSortDirection.Ascending));
                        break;
                    case 2:
                        BPValtRecords.SortDescriptions.Clear();
                        BPValtRecords.SortDescriptions.Add(new SortDescription("ValtSorrend", ListSortDirection.Ascending));
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the editor on a new, empty record with UjBPValt set, so that
        /// TovabbiAdatLeiroPopup_Closed adds it as a new row instead of only refreshing.
        /// </summary>
        private void UjBPVAltButton_Click(object sender, RoutedEventArgs e)
        {
            TovabbiAdatLeiroBekerPopup win = new TovabbiAdatLeiroBekerPopup(dbclient, new EditableTovabbiAdatLeiroRecord(dbclient));
            win.Owner = this;
            win.WindowTitle = "Új további adat";
            win.BPValtRecord.UjBPValt = true;
            win.Closed += TovabbiAdatLeiroPopup_Closed;
            win.ShowDialog();
        }
        /// <summary>
        /// Shared by the new and edit dialogs. Only a true DialogResult changes the list, and the
        /// UjBPValt flag on the edited record decides how.
        /// </summary>
        private void TovabbiAdatLeiroPopup_Closed(object sender, EventArgs e)
        {
            TovabbiAdatLeiroBekerPopup win = sender as TovabbiAdatLeiroBekerPopup;
            if (win != null)
            {
                // Detaching the handler lets the closed dialog be released, and this window holds
                // no further link to it.
                win.Closed -= TovabbiAdatLeiroPopup_Closed;
                if (win.DialogResult.HasValue && win.DialogResult.Value)
                {
                    // In the edit case the dialog worked on the grid's own row object, so a
                    // Refresh is enough to re-sort it.
                    if (!win.BPValtRecord.UjBPValt)
                    {
                        BPValtRecords.Refresh();
                    }
                    else
                    {
                        // A new row wraps the dialog's Record in a fresh editable record and
                        // becomes the current item, and the delete button's state is raised again.
                        EditableTovabbiAdatLeiroRecord s = new EditableTovabbiAdatLeiroRecord(dbclient, win.BPValtRecord.Record);
                        m_BPValts.Add(s);
                        BPValtRecords.MoveCurrentTo(s);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("BPValtRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Passes the current row object itself to the dialog, so its edits show up in the grid
        /// without reloading.
        /// </summary>
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_BPValtsView.CurrentItem != null)
            {
                TovabbiAdatLeiroBekerPopup win = new TovabbiAdatLeiroBekerPopup(dbclient, (EditableTovabbiAdatLeiroRecord)m_BPValtsView.CurrentItem);
                win.Owner = this;
                win.WindowTitle = "További adat módosítás";
                win.BPValtRecord.UjBPValt = false;
                win.Closed += TovabbiAdatLeiroPopup_Closed;
                win.ShowDialog();
            }
        }
        /// <summary>
        /// Asks for confirmation, then calls BPValtMuv with operation 2 for deletion. The row
        /// leaves the collection only when the provider reports success; otherwise its error text
        /// hibastr is shown and the grid stays as it was.
        /// </summary>
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_BPValtsView.CurrentItem != null)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableTovabbiAdatLeiroRecord aktrow = (EditableTovabbiAdatLeiroRecord)m_BPValtsView.CurrentItem;
                    string hibastr = string.Empty;
                    if(!dbclient.BPValtMuv(aktrow.Record, 2, ref hibastr))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hibastr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        m_BPValts.Remove(aktrow);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("BPValtRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A new selection can change whether the current row may be deleted, so Torolheto is
        /// raised again.
        /// </summary>
        private void BPValtListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
        }

        /// <summary>
        /// Moves the current row one place earlier in ValtSorrend order by giving it the midpoint
        /// of the two rows above it. This is only meaningful when the view is sorted by
        /// ValtSorrend.
        /// </summary>
        private void EloreButton_Click(object sender, RoutedEventArgs e)
        {
            decimal ValtozoSorrend1 = 0;
            decimal ValtozoSorrend2 = 0;
            if (m_BPValtsView.CurrentItem != null)
            {
                EditableTovabbiAdatLeiroRecord aktrow = (EditableTovabbiAdatLeiroRecord)m_BPValtsView.CurrentItem;
                // On the first row, the step back moves the current position before the first
                // item, so nothing changes and the row is only re-selected.
                if (!m_BPValtsView.IsCurrentBeforeFirst)
                {
                    m_BPValtsView.MoveCurrentToPrevious();
                    if (!m_BPValtsView.IsCurrentBeforeFirst)
                    {
                        ValtozoSorrend1 = ((EditableTovabbiAdatLeiroRecord)m_BPValtsView.CurrentItem).ValtSorrend;
                        m_BPValtsView.MoveCurrentToPrevious();
                        if (!m_BPValtsView.IsCurrentBeforeFirst)
                        {
                            ValtozoSorrend2 = ((EditableTovabbiAdatLeiroRecord)m_BPValtsView.CurrentItem).ValtSorrend;
                        }
                        // Example: with rows at 10, 20 and 30 and 30 current, it gets (20 + 10) /
                        // 2 = 15 and lands between 10 and 20. If only one row at 10 is above,
                        // ValtozoSorrend2 stays 0 and the row gets 5.
                        aktrow.ValtSorrend = (ValtozoSorrend1 + ValtozoSorrend2) / 2;
                        string hibastr = string.Empty;
                        // Operation 1 writes the changed ValtSorrend back through the provider.
                        dbclient.BPValtMuv(aktrow.Record, 1, ref hibastr);
                    }
                }
                // The MoveCurrentToPrevious calls above moved the current item, so it is set back
                // to the moved row before Refresh re-sorts the view.
                m_BPValtsView.MoveCurrentTo(aktrow);
                m_BPValtsView.Refresh();
            }
        }

        /// <summary>
        /// Moves the current row one place later by giving it a ValtSorrend past the next row. The
        /// current row is restored afterwards as in EloreButton_Click.
        /// </summary>
        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            decimal ValtozoSorrend1 = 0;
            decimal ValtozoSorrend2 = 0;
            if (m_BPValtsView.CurrentItem != null)
            {
                EditableTovabbiAdatLeiroRecord aktrow = (EditableTovabbiAdatLeiroRecord)m_BPValtsView.CurrentItem;
                // On the last row, the step forward goes past the end and the value is left
                // unchanged.
                if (!m_BPValtsView.IsCurrentAfterLast)
                {
                    m_BPValtsView.MoveCurrentToNext();
                    if (!m_BPValtsView.IsCurrentAfterLast)
                    {
                        ValtozoSorrend1 = ((EditableTovabbiAdatLeiroRecord)m_BPValtsView.CurrentItem).ValtSorrend;
                        m_BPValtsView.MoveCurrentToNext();
                        if (!m_BPValtsView.IsCurrentAfterLast)
                        {
                            ValtozoSorrend2 = ((EditableTovabbiAdatLeiroRecord)m_BPValtsView.CurrentItem).ValtSorrend;
                        }
                        else
                        {
                            ValtozoSorrend2 = ValtozoSorrend1 + (ValtozoSorrend1 - aktrow.ValtSorrend);
                        }
                        // This mirrors the Előre case: the row goes halfway between the next two
                        // rows. Example: with 30 and 40 below, it gets 35. With only one row below
                        // at 30, the second bound lies as far past 30 as the row sat before it, so
                        // a row at 20 gets 35.
                        aktrow.ValtSorrend = (ValtozoSorrend1 + ValtozoSorrend2) / 2;
                        string hibastr = string.Empty;
                        dbclient.BPValtMuv(aktrow.Record, 1, ref hibastr);
                    }
                }
                m_BPValtsView.MoveCurrentTo(aktrow);
                m_BPValtsView.Refresh();
            }
        }
    }
}
