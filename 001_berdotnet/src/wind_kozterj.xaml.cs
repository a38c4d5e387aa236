/*
 * Lists the Kozterj records in a grid sorted by KozterMegnev, lets the user jump to a record by
 * typing the start of its name, and adds, edits or deletes records through a modal KozterjPopup.
 * LoadDataToGrid reads all records from the data provider into the observable list m_Kozterjs and
 * exposes its default collection view as KozterjRecords. The handlers work on that view's current
 * item. The control is its own DataContext, and VanKozterj and Torolheto are recomputed on each
 * read, so they are announced by hand after list or selection changes. Popup results return
 * through the Closed event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_kozterj.xaml
    /// Kozterulet jelleg editor
    /// </summary>
    public partial class wind_kozterj : UserControl, INotifyPropertyChanged
    {
        // DB access
        private berdataprovider dbclient = null;
        /// <summary>
        /// Backing list for the grid's view, refilled by LoadDataToGrid and changed by the popup
        /// and delete handlers.
        /// </summary>
        private ObservableCollection<EditableKozterjRecord> m_Kozterjs;
        private ICollectionView m_KozterjsView = null;
        public ICollectionView KozterjRecords
        {
            get { return m_KozterjsView; }
            // A new view also changes both derived flags, so all three names are announced.
            set
            {
                m_KozterjsView = value;
                if (null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KozterjRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanKozterj"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                }
            }
        }
        public bool VanKozterj
        {
            get
            {

                // False until the constructor has created the list.
                if (m_Kozterjs == null) return false;
                else return m_Kozterjs.Count > 0;
            }
        }
        public Visibility Minovels
        {
            get
            {
                // Collapsed unless prgvar.IsMinovels is true. No change notice is raised for it in
                // this class.
                if (prgvar.IsMinovels) return Visibility.Visible; else return Visibility.Collapsed;
            }
        }
        /// <summary>
        /// True only when a record is current and its KozterHasznalt is not 1. For example, 0
        /// allows deletion, while 1, an empty list or no current item does not.
        /// </summary>
        public bool Torolheto
        {
            get
            {
                if (m_Kozterjs == null)
                    return false;
                else
                {
                    if (m_Kozterjs.Count > 0)
                    {
                        if (m_KozterjsView.CurrentItem != null)
                        {
                            if (((EditableKozterjRecord)m_KozterjsView.CurrentItem).KozterHasznalt == (Int16)1)
                                return false;
                            else
                                return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                        return false;
                }
            }
        }

        private string m_Keresett = String.Empty;
        /// <summary>
        /// The search handler reads the TextBox passed to it, not this property.
        /// </summary>
        public string Keresett
        {
            get
            {
                return m_Keresett;
            }
            set
            {
                m_Keresett = value;
                if (null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
                }
            }
        }
        public string KeresSzoveg
        {
            get
            {
                return "Keresés a  közterület jellegre";
            }
        }

        public wind_kozterj(berdataprovider DBClient)
        {
            InitializeComponent();
            // Bindings in the XAML resolve against this control's own properties.
            this.DataContext = this;
            dbclient = DBClient;

            // The list has to exist before LoadDataToGrid clears and fills it.
            m_Kozterjs = new ObservableCollection<EditableKozterjRecord>();
            LoadDataToGrid(null);
        }

        private void UjKozterjButton_Click(object sender, RoutedEventArgs e)
        {
            // A fresh record with UjKozter set to true tells the Closed handler to append it after
            // a confirmed save.
            KozterjPopup p = new KozterjPopup(dbclient, new EditableKozterjRecord(dbclient));
            p.Owner = Window.GetWindow(this);
            p.WindowTitle = "Új közterület jelleg";
            p.KozterjRecord.UjKozter = true;
            p.Closed += new EventHandler(KozterjPopup_Closed);
            p.ShowDialog();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // The popup edits the current list item itself, so after saving only a view refresh is
            // needed.
            KozterjPopup p = new KozterjPopup(dbclient, (EditableKozterjRecord)m_KozterjsView.CurrentItem);
            p.Owner = Window.GetWindow(this);
            p.WindowTitle = "Közterület jelleg módosítás";
            p.KozterjRecord.UjKozter = false;
            p.Closed += new EventHandler(KozterjPopup_Closed);
            p.ShowDialog();
        }

        private void KozterjPopup_Closed(object sender, EventArgs e)
        {
            KozterjPopup p = sender as KozterjPopup;

            if (p != null)
            {
                // Detaching here means a closed popup keeps no handler on this control.
                p.Closed -= new EventHandler(KozterjPopup_Closed);
                if (p.DialogResult.HasValue && p.DialogResult.Value)
                {
                    if (p.KozterjRecord.UjKozter)
                    {
                        // The saved data becomes a new editable record, which is appended and made
                        // current so the grid moves to it.
                        EditableKozterjRecord r = new EditableKozterjRecord(dbclient, p.KozterjRecord.Record);
                        m_Kozterjs.Add(r);
                        KozterjRecords.MoveCurrentTo(r);
                        if (null != PropertyChanged)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("KozterjRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanKozterj"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                        }
                    }
                    else
                    {
                        // Re-sorts the view so an edited name moves to its new position.
                        KozterjRecords.Refresh();
                    }
                }
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                EditableKozterjRecord r = (EditableKozterjRecord)m_KozterjsView.CurrentItem;

                string hiba = string.Empty;
                // KozterjMuv is called with 2. Only a true result removes the row; otherwise the
                // text it put into hiba is shown.
                if (!dbclient.KozterjMuv(r.Record, 2, ref hiba))
                {
                    MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    m_Kozterjs.Remove(r);
                    if (null != PropertyChanged)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("KozterjRecords"));
                        PropertyChanged(this, new PropertyChangedEventArgs("VanKozterj"));
                    }
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void KozterjListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A new selection changes the current item, so deletability is announced again.
            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string keresett = (sender as TextBox).Text;
            if (keresett != "")
            {
                foreach (EditableKozterjRecord k in KozterjRecords)
                {
                    // Compares only as many leading characters as were typed, ignoring case. For
                    // example, "fo" matches "Fő…"? no; "ut" matches "Utca" because "UT" equals
                    // "UT". Only the first match in sorted order is taken.
                    if (k.KozterMegnev.Substring(0, Math.Min(keresett.Length, k.KozterMegnev.Length)).ToUpper() == keresett.ToUpper())
                    {
                        KozterjRecords.MoveCurrentTo(k);
                        KozterjListDataGrid.ScrollIntoView(KozterjListDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Reloads every record, re-sorts and restores the current item. The match is made by
        /// Record.kozter_azon rather than by name, so a renamed record is still found; otherwise
        /// the first record becomes current.
        /// </summary>
        private void LoadDataToGrid(EditableKozterjRecord aktrec)
        {
            m_Kozterjs.Clear();
            List<Kozterj> records = dbclient.GetAllKozterj();
            foreach (Kozterj item in records)
            {
                EditableKozterjRecord ek = new EditableKozterjRecord(dbclient, item);
                m_Kozterjs.Add(ek);
            }
            // Assigning through the property announces the view and both flags.
            KozterjRecords = CollectionViewSource.GetDefaultView(m_Kozterjs);
            // The sort is set before the current item is chosen, so the fallback lands on the
            // alphabetically first name.
            SetOrder();
            KozterjRecords.Refresh();

            // Az aktualis helyre visszatenni a mutatot
            if (aktrec == null)
                KozterjRecords.MoveCurrentToFirst();
            else
            {
                bool volt = false;
                foreach (EditableKozterjRecord r in KozterjRecords)
                {
                    if (r.Record.kozter_azon == aktrec.Record.kozter_azon)
                    {
                        KozterjRecords.MoveCurrentTo(r);
                        volt = true;
                        break;
                    }
                }
                if (!volt) KozterjRecords.MoveCurrentToFirst();
            }
        }

        private void SetOrder()
        {
            // The sort order is fixed to KozterMegnev ascending, and any earlier sort is cleared
            // first.
            KozterjRecords.SortDescriptions.Clear();
            KozterjRecords.SortDescriptions.Add(new SortDescription("KozterMegnev", ListSortDirection.Ascending));
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // The current record is passed on so that the reload keeps the user's position.
            EditableKozterjRecord r = (EditableKozterjRecord)m_KozterjsView.CurrentItem;
            LoadDataToGrid(r);
        }
    }
}
