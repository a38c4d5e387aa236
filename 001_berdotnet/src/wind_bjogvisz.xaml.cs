/*
 * Shows a grid of Bjogvisz records with a user-selectable sort order, plus create, edit, delete
 * and prefix search. LoadDataToGrid wraps every provider record in an EditableBjogviszRecord and
 * exposes the collection's default view as BjogviszRecords. m_Sorrend is the shared switch value
 * read by SetOrder, KeresSzoveg and the search handler: 0 works on BjogviszMegnev and 1 works on
 * BjogviszKod. Popup dialogs for new and edited records report back through BjogviszPopup_Closed.
 * Deletes reach the grid only after the provider confirms them, and changes to the collection or
 * current item re-raise VanBjogvisz and Torolheto.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Collections.ObjectModel;

namespace berdotnet
{
    public partial class wind_bjogvisz : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Static, so every instance shares one list of sort choices. The Kod values 0 and 1 must
        /// stay in step with the cases in SetOrder, KeresSzoveg and KeresTextBox_TextChanged.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>
        {
            new KodTablaClass
            {
                Kod = 0,
                Nev="Megnevezés"
            },new KodTablaClass
            {
                Kod = 1,
                Nev = "Biztosítás jogviszony kód"
            }
        };

        /// <summary>
        /// Source collection behind the grid. It is cleared and refilled on reload, never replaced,
        /// so its default view stays attached.
        /// </summary>
        private ObservableCollection<EditableBjogviszRecord> m_Bjogviszs;
        /// <summary>
        /// Sorted view over m_Bjogviszs that holds the current item. It is null until the first
        /// LoadDataToGrid.
        /// </summary>
        private ICollectionView m_BjogviszsView = null;

        private berdataprovider dbclient = null;

        /// <summary>
        /// Starts at 0, so the first load sorts by BjogviszMegnev and the search compares against
        /// BjogviszMegnev.
        /// </summary>
        private Int16 m_Sorrend = 0;


        public wind_bjogvisz(berdataprovider DBClient)
        {
            InitializeComponent();

            // Setting the control as its own DataContext lets the XAML bind to BjogviszRecords,
            // Sorrend, Sorrendek, KeresSzoveg and the other properties.
            this.DataContext = this;

            this.dbclient = DBClient;

            // The collection must exist before LoadDataToGrid, which clears it first.
            m_Bjogviszs = new ObservableCollection<EditableBjogviszRecord>();

            LoadDataToGrid(null);

        }

        public ICollectionView BjogviszRecords
        {
            get { return m_BjogviszsView; }
            // A new view also changes VanBjogvisz and Torolheto, because both are computed from
            // the collection and its current item.
            set 
            {
                m_BjogviszsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BjogviszRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanBjogvisz"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                }
            }
        }

        public bool VanBjogvisz
        { 
            get 
            {
                if (m_Bjogviszs == null) return false;
                else return m_Bjogviszs.Count > 0;
            }
        }

        /// <summary>
        /// True only when records exist, one is current, and its BjogviszHasznalt is not 1. For
        /// example, BjogviszHasznalt 0 gives true, while 1, an empty list or no current item gives
        /// false.
        /// </summary>
        public bool Torolheto
        {
	        get 
	        { 
                if (m_Bjogviszs==null) return false;
                else
                {
                    if (m_Bjogviszs.Count>0)
                    {
                        if (m_BjogviszsView.CurrentItem!=null)
                        {
                            if (((EditableBjogviszRecord)m_BjogviszsView.CurrentItem).BjogviszHasznalt==1) return false;
                            return true;                                                        
                        }
                        else
                        {
                            return false;
                        }                        
                    }             
                    else
                    {
                        return false;
                    }
                } 
	        }
        }
        public Visibility Minovels
        {
            get
            {
                if (prgvar.IsMinovels) return Visibility.Visible;
                else return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Changing the sort choice also raises KeresSzoveg, because that text is computed from
        /// m_Sorrend. Re-sorting is done separately by SetOrder.
        /// </summary>
        public Int16 Sorrend
        {
            get { return m_Sorrend; }
            set 
            {
                m_Sorrend = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                }
            }
        }

        public ObservableCollection<KodTablaClass> Sorrendek
        {
            get { return m_Sorrendek; }
        }

        private string m_Keresett = string.Empty;
        public string Keresett 
        {
            get { return m_Keresett; }
            set
            {
                m_Keresett = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
                }
            }
        }
        /// <summary>
        /// Label text for the search box that follows the sort choice. Any m_Sorrend other than 0
        /// or 1 yields an empty string.
        /// </summary>
        public string KeresSzoveg
        {
            get
            {
                switch (m_Sorrend)
                {
                    case 0:
                        return "Keresés a biztosítási jogviszony megnevezésére";
                    case 1:
                        return "Keresés a biztosítási jogviszony kódra";

                }
                return "";
            }
        }

        private void UjBjogviszButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens with a blank record. UjBjogvisz makes BjogviszPopup_Closed add the result as a
            // new row.
            BjogviszPopup BBlakk = new BjogviszPopup(dbclient, new EditableBjogviszRecord(dbclient));
            BBlakk.Owner = Window.GetWindow(this);
            BBlakk.WindowTitle = "Új biztosítási jogviszony";
            BBlakk.BjogviszRecord.UjBjogvisz = true;
            BBlakk.Closed += new EventHandler(BjogviszPopup_Closed);
            BBlakk.ShowDialog();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Passes the current item itself, so the popup edits the object the grid already
            // shows.
            BjogviszPopup BBlakk = new BjogviszPopup(dbclient, (EditableBjogviszRecord)m_BjogviszsView.CurrentItem);
            BBlakk.Owner = Window.GetWindow(this);
            BBlakk.WindowTitle = "Biztosítási jogviszony módosítás";
            BBlakk.BjogviszRecord.UjBjogvisz = false;
            BBlakk.Closed += new EventHandler(BjogviszPopup_Closed);
            BBlakk.ShowDialog();                                    
        }

        /// <summary>
        /// Handles both dialogs. A true DialogResult either adds the new record and selects it, or
        /// refreshes the view after an edit; any other result changes nothing.
        /// </summary>
        private void BjogviszPopup_Closed(object sender, EventArgs e)
        {
            BjogviszPopup BBlakk = sender as BjogviszPopup;
            if (BBlakk!=null)
            {
                // Each dialog is used once, so its handler is detached here.
                BBlakk.Closed -= BjogviszPopup_Closed;
                if (BBlakk.DialogResult.HasValue && BBlakk.DialogResult.Value)
                {
                    if (BBlakk.BjogviszRecord.UjBjogvisz)
                    {
                        // The popup's Record is rewrapped in a new EditableBjogviszRecord and
                        // added to the source collection, which the view follows.
                        EditableBjogviszRecord rec = new EditableBjogviszRecord(dbclient, BBlakk.BjogviszRecord.Record);
                        m_Bjogviszs.Add(rec);
                        BjogviszRecords.MoveCurrentTo(rec);

                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("BjogviszRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanBjogvisz"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                        }
                    }
                    else
                    {
                        // Refreshing reapplies the active sort, so an edited name or code moves
                        // the row to its correct position.
                        BjogviszRecords.Refresh();
                    }                    
                }
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                EditableBjogviszRecord torlendo = (EditableBjogviszRecord)m_BjogviszsView.CurrentItem;
                string l_Hiba = string.Empty;
                // The provider returns success and writes error text into l_Hiba through ref. The
                // local row is removed only after success, so a failed delete leaves the list
                // intact.
                bool l_result = dbclient.BjogviszMuv(torlendo.Record, 2, ref l_Hiba);
                if (!l_result)
                {
                    MessageBox.Show("Hiba történt törlés közben!"+Environment.NewLine+l_Hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    m_Bjogviszs.Remove(torlendo);

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("BjogviszRecords"));
                        PropertyChanged(this, new PropertyChangedEventArgs("VanBjogvisz"));
                    }

                }
            }
        }

        private void BjogviszListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The current item may have changed, so the delete button's enabled state is
            // recomputed.
            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Empty text does nothing. Otherwise the field compared depends on m_Sorrend, and the
            // first record in the view's sorted order whose field starts with the text becomes
            // current.
            string ujsz = (sender as TextBox).Text;
            if (ujsz != "")
            {
                switch (m_Sorrend)
                {
                    case 0:
                        {
                            foreach (EditableBjogviszRecord rec in BjogviszRecords)
                            {
                                // The comparison is a case-insensitive prefix match on
                                // BjogviszMegnev. Typing "ma" matches "Main" because its first two
                                // characters "Ma" uppercase to "MA". A shorter name such as "M" is
                                // cut to "M" and cannot match.
                                if (rec.BjogviszMegnev.Substring(0, Math.Min(ujsz.Length, rec.BjogviszMegnev.Length)).ToUpper() == ujsz.ToUpper())
                                {
                                    BjogviszRecords.MoveCurrentTo(rec);
                                    BjogviszListDataGrid.ScrollIntoView(BjogviszListDataGrid.SelectedItem);
                                    // This break leaves only the foreach after the first match;
                                    // the break that follows leaves the switch case.
                                    break;
                                } 
                            }
                            break;
                        }
                    case 1:
                        {
                            foreach (EditableBjogviszRecord rec in BjogviszRecords)
                            {
                                // The same prefix test on BjogviszKod as text. Typing "12" matches
                                // "123" but not "1".
                                if (rec.BjogviszKod.Substring(0, Math.Min(ujsz.Length, rec.BjogviszKod.Length)).ToUpper() == ujsz.ToUpper())
                                {
                                    BjogviszRecords.MoveCurrentTo(rec);
                                    BjogviszListDataGrid.ScrollIntoView(BjogviszListDataGrid.SelectedItem);
                                    break;
                                }
                            }
                            break;
                        }
                }
            }
        }

        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The sort is rebuilt from m_Sorrend, so the grid is reordered as soon as the sort
            // choice changes.
            SetOrder();
        }

        /// <summary>
        /// Reloads every record from the provider, reapplies the current sort, and reselects aktrec
        /// when possible. A null aktrec means the first row is selected.
        /// </summary>
        private void LoadDataToGrid(EditableBjogviszRecord aktrec)
        {
            m_Bjogviszs.Clear();

            // The local list shares its name with nothing it could shadow here; the view property
            // is BjogviszRecords.
            List<Bjogvisz> Records = dbclient.GetAllBjogvisz();

            foreach (Bjogvisz rekord in Records)
            {
                EditableBjogviszRecord rec = new EditableBjogviszRecord(dbclient,rekord);
                m_Bjogviszs.Add(rec);
            }

            // WPF keeps one default view per collection instance, so this returns the same view on
            // every reload. The setter still raises the change notifications.
            BjogviszRecords = CollectionViewSource.GetDefaultView(m_Bjogviszs) as System.ComponentModel.ICollectionView;
            SetOrder();
            BjogviszRecords.Refresh();

            if (aktrec == null) BjogviszRecords.MoveCurrentToFirst();
            else
            {
                bool l_Megtalalt = false;
                foreach (EditableBjogviszRecord rec in BjogviszRecords)
                {
                    // The match is by BjogviszKod value, because the reload created new wrapper
                    // objects and a reference comparison would never succeed.
                    if (rec.BjogviszKod == aktrec.BjogviszKod)
                    {
                        BjogviszRecords.MoveCurrentTo(rec);
                        l_Megtalalt = true;
                        break;
                    }
                }
                // If the previously selected code is gone after the reload, selection falls back
                // to the first row.
                if (!l_Megtalalt) BjogviszRecords.MoveCurrentToFirst();
            }
        }

        /// <summary>
        /// Replaces all sort keys with the one field chosen by m_Sorrend. Any other value leaves
        /// the existing sort untouched.
        /// </summary>
        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case 0:
                    {
                        BjogviszRecords.SortDescriptions.Clear();
                        BjogviszRecords.SortDescriptions.Add(new SortDescription("BjogviszMegnev", ListSortDirection.Ascending));

                        break;
                    }
                case 1:
                    {
                        BjogviszRecords.SortDescriptions.Clear();
                        BjogviszRecords.SortDescriptions.Add(new SortDescription("BjogviszKod", ListSortDirection.Ascending));

                        break;
                    }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // The current item is taken before the reload, which empties the collection, so the
            // same record can be found again by code.
            EditableBjogviszRecord aktrec= (EditableBjogviszRecord)m_BjogviszsView.CurrentItem;
            LoadDataToGrid(aktrec);
        }
    }
}
