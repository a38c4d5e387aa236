/*
 * Shows every citizenship record from the data provider in a grid that can be sorted and searched
 * by one of five columns. The constructor and the refresh button both go through LoadDataToGrid,
 * which rebuilds the shared ObservableCollection, replaces the bound collection view, applies the
 * active sort and picks a current row. The five-entry sort list, SetOrder, KeresSzoveg and the
 * search handler all use the same codes 0–4 held in m_Sorrend. New and edited records go through a
 * modal AllampPopup, and its Closed handler adds the new record to the list or refreshes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace berdotnet
{
    public partial class wind_allamp : UserControl, INotifyPropertyChanged
    {
        #region Osztályváltozók
        /// <summary>
        /// Backing list for the grid; the grid binds to m_AllampsView, the default view over this
        /// list, so sorting and the current row live on the view.
        /// </summary>
        private ObservableCollection<EditableAllampRecord> m_Allamps;
        ICollectionView m_AllampsView = null;
        berdataprovider dbclient = null;
        /// <summary>
        /// Static and shared by every instance; each Kod must match a case in SetOrder, KeresSzoveg
        /// and the search handler, since those switch on the same value.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>
        {
            new KodTablaClass { Kod = 0, Nev = "Állampolgárság kód"},
            new KodTablaClass { Kod = 1, Nev = "Állampolgárság kód (abev)"},
            new KodTablaClass { Kod = 2, Nev = "Állampolgárság kód (OEP)"},
            new KodTablaClass { Kod = 3, Nev = "Állam név"},
            new KodTablaClass { Kod = 4, Nev = "Állampolgárság név"}
        };
        /// <summary>
        /// Index of the active sort and search column (0–4), starting on the plain citizenship
        /// code.
        /// </summary>
        private short m_Sorrend = 0;
        private string m_Keresett = string.Empty;
        #endregion
        #region Konstruktor

        public wind_allamp(berdataprovider DBClient)
        {
            InitializeComponent();
            // The control is its own binding source, so the PropertyChanged events raised below
            // are what refresh the XAML bindings.
            this.DataContext = this;
            dbclient = DBClient;
            
            m_Allamps = new ObservableCollection<EditableAllampRecord>();
            // The collection must exist before this call, because LoadDataToGrid clears it first.
            LoadDataToGrid(null);

        }
    #endregion
        #region Property
        public ICollectionView AllampRecords
        {
            get
            {
                return m_AllampsView;
            }
            set
            {
                m_AllampsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("AllampRecords"));
                    // VanAllamp depends on the list count, so it is re-announced whenever the view
                    // is replaced.
                    PropertyChanged(this, new PropertyChangedEventArgs("VanAllamp"));
                }
            }
        }
        public bool VanAllamp
        {
            get
            {
                if (m_Allamps == null) return false;
                return m_Allamps.Count > 0;
            }
        }

        /// <summary>
        /// Read from prgvar.IsMinovels with no change notification, so a binding picks it up only
        /// when it is first evaluated.
        /// </summary>
        public Visibility Minovels
        {
            get
            {
                if (prgvar.IsMinovels) return Visibility.Visible; else return Visibility.Collapsed;
            }
        }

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
                    // The search hint text comes from m_Sorrend, so it has to be re-announced when
                    // the column changes. This setter does not re-sort; that happens in
                    // sorrendCombo_SelectionChanged.
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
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
                switch (m_Sorrend)
                {
                    case 0:
                        return "Keresés az állampolgárság kódra";
                    case 1:
                        return "Keresés az állampolgárság kódra (abev)";
                    case 2:
                        return "Keresés az állampolgárság kódra (OEP)";
                    case 3:
                        return "Keresés az állam nevére";
                    case 4:
                        return "Keresés az állampolgárság nevére";
                    default:
                        // Any code outside 0–4 gives an empty hint.
                        return "";
                }
            }
        }
        #endregion

        #region Eseménykezelők
        private void UjAllampButton_Click(object sender, RoutedEventArgs e)
        {
            // A blank record is passed in and UjAllamp is set to true, so that AllampPopup_Closed
            // adds the saved result instead of just refreshing.
            AllampPopup fnw = new AllampPopup(dbclient, new EditableAllampRecord(dbclient));
            fnw.Owner = Window.GetWindow(this);
            fnw.WindowTitle = "Új állampolgárság";
            fnw.AllampRecord.UjAllamp = true;
            fnw.Closed += AllampPopup_Closed;
            // ShowDialog is modal, so this method returns only after AllampPopup_Closed has run.
            fnw.ShowDialog();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Edits the view's current item in place, so a confirmed edit only needs the view
            // refreshed later.
            AllampPopup fnw = new AllampPopup(dbclient, (EditableAllampRecord)m_AllampsView.CurrentItem);
            fnw.Owner = Window.GetWindow(this);
            fnw.WindowTitle = "Állampolgárság módosítás";
            fnw.AllampRecord.UjAllamp = false;
            fnw.Closed += new EventHandler(AllampPopup_Closed);
            fnw.ShowDialog();
        }

        private void AllampPopup_Closed(object sender, EventArgs e)
        {
            AllampPopup tnw = sender as AllampPopup;
            if (tnw != null)
            {
                // Unsubscribing releases the handler, since a new popup is created for each open.
                tnw.Closed -= AllampPopup_Closed;
                // A null or false DialogResult (the dialog was cancelled) leaves the list
                // unchanged.
                if (tnw.DialogResult.HasValue && tnw.DialogResult.Value)
                {
                    if (tnw.AllampRecord.UjAllamp)
                    {
                        //Ha új rekord
                        EditableAllampRecord nr = new EditableAllampRecord(dbclient, tnw.AllampRecord.Record);
                        // The popup's record is wrapped in a new EditableAllampRecord before it is
                        // added and made current.
                        m_Allamps.Add(nr);
                        AllampRecords.MoveCurrentTo(nr);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("AllampRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanAllamp"));
                        }                        
                    }
                    else
                    {
                        // An edited record is already in the list, so Refresh only re-sorts and
                        // redraws it under the active sort.
                        AllampRecords.Refresh();
                    }
                }
            }
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string s = (sender as TextBox).Text;
            // Empty text leaves the current row where it is.
            if (s != "")
            {
                switch (m_Sorrend)
                {
                    case 0:
                        // Finds the first row in the view's sorted order whose field starts with
                        // the typed text, ignoring case. For s = "hu" and Allamkod = "HUN",
                        // Substring(0, min(2, 3)) gives "HU", which matches "HU". A code shorter
                        // than the text, such as "H", is cut to "H" and does not match.
                        foreach (EditableAllampRecord cw in AllampRecords)
                        {
                            if (cw.Allamkod.Substring(0, Math.Min(s.Length, cw.Allamkod.Length)).ToUpper() == s.ToUpper())
                            {
                                AllampRecords.MoveCurrentTo(cw);
                                // Scrolls to the grid's selected item, assuming the grid's
                                // selection follows the view's current item.
                                AllampListDataGrid.ScrollIntoView(AllampListDataGrid.SelectedItem);
                                // This break leaves only the foreach, so the search stops at the
                                // first match.
                                break;
                            }
                        }
                        break;
                    case 1:
                        foreach (EditableAllampRecord cw in AllampRecords)
                        {
                            // Rows with a null value in this column are skipped so that Substring
                            // is never called on null.
                            if (cw.Allamkod2 != null)
                            {
                                if (cw.Allamkod2.Substring(0, Math.Min(s.Length, cw.Allamkod2.Length)).ToUpper() == s.ToUpper())
                                {
                                    AllampRecords.MoveCurrentTo(cw);
                                    AllampListDataGrid.ScrollIntoView(AllampListDataGrid.SelectedItem);
                                    break;
                                }
                            }
                        }
                        break;

                    case 2:
                        foreach (EditableAllampRecord cw in AllampRecords)
                        {
                            if (cw.AllamkodOep.Substring(0, Math.Min(s.Length, cw.AllamkodOep.Length)).ToUpper() == s.ToUpper())
                            {
                                AllampRecords.MoveCurrentTo(cw);
                                AllampListDataGrid.ScrollIntoView(AllampListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;

                    case 3:
                        foreach (EditableAllampRecord cw in AllampRecords)
                        {
                            if (cw.Allamnev != null)
                            {
                                if (cw.Allamnev.Substring(0, Math.Min(s.Length, cw.Allamnev.Length)).ToUpper() == s.ToUpper())
                                {
                                    AllampRecords.MoveCurrentTo(cw);
                                    AllampListDataGrid.ScrollIntoView(AllampListDataGrid.SelectedItem);
                                    break;
                                }
                            }
                        }
                        break;

                    case 4:
                        foreach (EditableAllampRecord cw in AllampRecords)
                        {
                            if (cw.AllamnevSzov != null)
                            {
                                if (cw.AllamnevSzov.Substring(0, Math.Min(s.Length, cw.AllamnevSzov.Length)).ToUpper() == s.ToUpper())
                                {
                                    AllampRecords.MoveCurrentTo(cw);
                                    AllampListDataGrid.ScrollIntoView(AllampListDataGrid.SelectedItem);
                                    break;
                                }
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
        /// aktrec is the row to reselect after reloading. It is matched by Allamkod because the old
        /// wrapper objects are thrown away. Null, or a code no longer present, selects the first
        /// row.
        /// </summary>
        private void LoadDataToGrid(EditableAllampRecord aktrec)
        {
            m_Allamps.Clear();
            List<Allamp> lt = dbclient.GetAllAllamp();
            foreach (Allamp t in lt)
            {
                EditableAllampRecord m = new EditableAllampRecord(dbclient, t);
                m_Allamps.Add(m);
            }

            // Setting the view through the property raises AllampRecords and VanAllamp. It must
            // come before SetOrder, which changes the sort on AllampRecords.
            AllampRecords = CollectionViewSource.GetDefaultView(m_Allamps);
            SetOrder();
            AllampRecords.Refresh();

            if (aktrec == null)
                AllampRecords.MoveCurrentToFirst();
            else
            {
                bool found = false;
                // Runs over the view, not the raw list, so the match is found in sorted order.
                foreach (EditableAllampRecord t in AllampRecords)
                {
                    if (t.Allamkod == aktrec.Allamkod)
                    {
                        AllampRecords.MoveCurrentTo(t);
                        found = true;
                        break;
                    }
                }
                if (!found) AllampRecords.MoveCurrentToFirst();
            }
        }

        /// <summary>
        /// Replaces the view's sort with a single ascending sort on the property for m_Sorrend. A
        /// value outside 0–4 leaves the existing sort unchanged.
        /// </summary>
        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case 0:
                    AllampRecords.SortDescriptions.Clear();
                    AllampRecords.SortDescriptions.Add(new SortDescription("Allamkod", ListSortDirection.Ascending));
                    break;
                case 1:
                    AllampRecords.SortDescriptions.Clear();
                    AllampRecords.SortDescriptions.Add(new SortDescription("Allamkod2", ListSortDirection.Ascending));
                    break;
                case 2:
                    AllampRecords.SortDescriptions.Clear();
                    AllampRecords.SortDescriptions.Add(new SortDescription("AllamkodOep", ListSortDirection.Ascending));
                    break;
                case 3:
                    AllampRecords.SortDescriptions.Clear();
                    AllampRecords.SortDescriptions.Add(new SortDescription("Allamnev", ListSortDirection.Ascending));
                    break;
                case 4:
                    AllampRecords.SortDescriptions.Clear();
                    AllampRecords.SortDescriptions.Add(new SortDescription("AllamnevSzov", ListSortDirection.Ascending));
                    break;
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // Saves the current row before the reload throws the old wrapper objects away.
            EditableAllampRecord kt = (EditableAllampRecord)m_AllampsView.CurrentItem;
            LoadDataToGrid(kt);
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
    }


}
