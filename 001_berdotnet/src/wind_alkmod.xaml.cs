/*
 * Shows a sortable grid of Alkmod records and lets the user create, edit, delete and search them.
 * LoadDataToGrid pulls every record from the berdataprovider, wraps each in an
 * EditableAlkmodRecord and exposes the collection's default view through Records, sorted by
 * AlkMegnev. The new and edit buttons open a modal AlkmodPopup, and AlkmodPopup_Closed then either
 * adds the returned record or refreshes the view. Deletion goes to the provider first, and the row
 * leaves the grid only if that call succeeds. VanAlkmod and Torolheto are derived from the
 * collection and its current item, so every change to either one re-raises their notifications.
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
    public partial class wind_alkmod : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Source collection behind the grid. It is cleared and refilled on reload rather than
        /// replaced, so the default view obtained for it stays bound to the same instance.
        /// </summary>
        private ObservableCollection<EditableAlkmodRecord> m_Alkmods;
        /// <summary>
        /// Supplies sorting and the current item. It is null until LoadDataToGrid runs, and every
        /// handler that reads CurrentItem goes through it.
        /// </summary>
        private ICollectionView m_AlkmodsView = null;

        private berdataprovider dbclient = null;

        public wind_alkmod(berdataprovider DBClient)
        {
            InitializeComponent();

            // Binding to itself lets the XAML bind directly to Records, VanAlkmod, Torolheto,
            // Keresett and Minovels.
            this.DataContext = this;

            this.dbclient = DBClient;

            // The collection must exist before LoadDataToGrid runs, because that method starts by
            // clearing it.
            m_Alkmods = new ObservableCollection<EditableAlkmodRecord>();

            LoadDataToGrid(null);
        }

        public ICollectionView Records
        {
            get { return m_AlkmodsView; }
            // Reassigning the view also re-raises VanAlkmod and Torolheto, because both read the
            // collection and its current item.
            set 
            {
                m_AlkmodsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Records"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanAlkmod"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                }
            }
        }

        public bool VanAlkmod
        { 
            get 
            {
                if (m_Alkmods == null) return false;
                else return m_Alkmods.Count > 0;
            }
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
        /// Visible when prgvar.IsMinovels is true; otherwise Collapsed, which also removes the
        /// element from layout.
        /// </summary>
        public Visibility Minovels
        {
            get {
                if (prgvar.IsMinovels) return Visibility.Visible;
                else return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// True only when records exist, a current item is selected, and that item's AlkHasznalt is
        /// not 1. For example, a current item with AlkHasznalt 0 gives true and one with 1 gives
        /// false; an empty list or no selection gives false.
        /// </summary>
        public bool Torolheto
        {
	        get 
	        { 
                if (m_Alkmods==null) return false;
                else
                {
                    if (m_Alkmods.Count>0)
                    {
                        if (m_AlkmodsView.CurrentItem!=null)
                        {
                            if (((EditableAlkmodRecord)m_AlkmodsView.CurrentItem).AlkHasznalt==1) return false;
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

        /// <summary>
        /// Rebuilds the list from the provider, reapplies the sort, and then tries to reselect
        /// aktrec. Pass null to select the first row, which becomes no row when the list is empty.
        /// </summary>
        private void LoadDataToGrid(EditableAlkmodRecord aktrec)
        {
            m_Alkmods.Clear();

            List<Alkmod> Rekordok = dbclient.GetAllAlkmod();

            foreach (Alkmod rekord in Rekordok)
            {
                EditableAlkmodRecord rec = new EditableAlkmodRecord(dbclient,rekord);
                m_Alkmods.Add(rec);
            }

            // WPF caches one default view per source collection, so each reload yields the same
            // view object. The setter still fires the change notifications.
            Records = CollectionViewSource.GetDefaultView(m_Alkmods) as System.ComponentModel.ICollectionView;
            SetOrder();
            Records.Refresh();

            if (aktrec==null) Records.MoveCurrentToFirst();
            else
            {
                bool l_Megtalalt = false;
                foreach (EditableAlkmodRecord rec in Records)
                {
                    // Matching is by AlkKar value, not by reference, because the reload created
                    // fresh wrapper objects. Iteration follows the view's sorted order.
                    if (rec.AlkKar == aktrec.AlkKar)
                    {
                        Records.MoveCurrentTo(rec);
                        l_Megtalalt = true;
                        break;
                    }
                }
                // If the previously selected record no longer exists after the reload, selection
                // falls back to the first row.
                if (!l_Megtalalt) Records.MoveCurrentToFirst();
            }
        }

        private void SetOrder()
        {
            Records.SortDescriptions.Clear();
            Records.SortDescriptions.Add(new SortDescription("AlkMegnev", ListSortDirection.Ascending));
        }

        private void UjAlkmodButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens with a blank record. UjAlkmod tells AlkmodPopup_Closed to add the result to
            // the list instead of only refreshing.
            AlkmodPopup ABlakk = new AlkmodPopup(dbclient, new EditableAlkmodRecord(dbclient));
            ABlakk.Owner = Window.GetWindow(this);
            ABlakk.WindowTitle = "Új alkalmazás mód";
            ABlakk.AlkmodRecord.UjAlkmod = true;
            ABlakk.Closed += new EventHandler(AlkmodPopup_Closed);
            ABlakk.ShowDialog();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Passes the current item itself, so edits made in the popup change the same object
            // the grid shows.
            AlkmodPopup ABlakk = new AlkmodPopup(dbclient, (EditableAlkmodRecord)m_AlkmodsView.CurrentItem);
            ABlakk.Owner = Window.GetWindow(this);
            ABlakk.WindowTitle = "Alkalmazás mód módosítás";
            ABlakk.AlkmodRecord.UjAlkmod = false;
            ABlakk.Closed += new EventHandler(AlkmodPopup_Closed);
            ABlakk.ShowDialog();                                    
        }

        private void AlkmodPopup_Closed(object sender, EventArgs e)
        {
            AlkmodPopup ABlakk = sender as AlkmodPopup;
            if (ABlakk!=null)
            {
                // Unsubscribing drops the handler reference, because each dialog instance is used
                // only once.
                ABlakk.Closed -= AlkmodPopup_Closed;
                if (ABlakk.DialogResult.HasValue && ABlakk.DialogResult.Value)
                {
                    // Only runs when the dialog returned true; a cancelled or closed dialog
                    // changes nothing.
                    if (ABlakk.AlkmodRecord.UjAlkmod)
                    {
                        // The popup's record is wrapped in a new EditableAlkmodRecord before it is
                        // added. It is then made current so the new row is selected.
                        EditableAlkmodRecord rec = new EditableAlkmodRecord(dbclient, ABlakk.AlkmodRecord.Record);
                        m_Alkmods.Add(rec);
                        Records.MoveCurrentTo(rec);

                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("Records"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanAlkmod"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                        }
                    }
                    else
                    {
                        // Refresh re-sorts the view, so an edited AlkMegnev moves the row to its
                        // new place.
                        Records.Refresh();
                    }                    
                }
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                EditableAlkmodRecord torlendo = (EditableAlkmodRecord)m_AlkmodsView.CurrentItem;
                string l_Hiba = string.Empty;
                // The provider reports success through the return value and fills l_Hiba with
                // error text on failure. The row is removed locally only after success, so a
                // failed delete leaves the grid unchanged.
                bool l_result = dbclient.AlkmodMuv(torlendo.Record, 2, ref l_Hiba);
                if (!l_result)
                {
                    MessageBox.Show("Hiba történt törlés közben!"+Environment.NewLine+l_Hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    m_Alkmods.Remove(torlendo);

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("Records"));
                        PropertyChanged(this, new PropertyChangedEventArgs("VanAlkmod"));
                    }

                }
            }
        }

        private void AlkmodListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A new selection changes the current item, and Torolheto depends on it, so the delete
            // button's state is re-evaluated here.
            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // An empty box leaves the selection where it is. Otherwise the first record in sorted
            // order whose name starts with the typed text becomes current.
            string ujsz = (sender as TextBox).Text;
            if (ujsz != "")
            {
                foreach (EditableAlkmodRecord rec in Records)
                {
                    // The comparison is a case-insensitive prefix match. With "ab" typed, "Abc" is
                    // cut to "Ab" and matches "AB". "A" is cut to "A", does not equal "AB", and is
                    // skipped.
                    if (rec.AlkMegnev.Substring(0, Math.Min(ujsz.Length, rec.AlkMegnev.Length)).ToUpper() == ujsz.ToUpper())
                    {
                        Records.MoveCurrentTo(rec);
                        // After the current item moves, the grid is scrolled so its selected row
                        // is visible.
                        AlkmodListDataGrid.ScrollIntoView(AlkmodListDataGrid.SelectedItem);
                        break;
                    }
                }

            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // The current item is captured before the reload, because LoadDataToGrid clears the
            // collection and needs it to restore the selection by AlkKar.
            EditableAlkmodRecord aktrec= (EditableAlkmodRecord)m_AlkmodsView.CurrentItem;
            LoadDataToGrid(aktrec);
        }
    }
}
