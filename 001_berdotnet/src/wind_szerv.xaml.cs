/*
 * Shows a sortable, searchable grid of EditableSzervRecord items loaded through berdataprovider,
 * with add, edit, delete and reload. LoadDataToGrid fills m_Szervs from GetAllSzerv and publishes
 * its default collection view as SzRecords, the source bound through DataContext. The view's
 * current item is the selection read by editing, deleting, searching, reloading and Torolheto.
 * Inserts and edits go through a modal SzervPopup whose Closed handler updates the list. A delete
 * is checked against the provider and confirmed by the user before SzervMuv is called. Computed
 * properties are announced through PropertyChanged by hand after each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace berdotnet
{
    public partial class wind_szerv : UserControl, INotifyPropertyChanged
    {
        #region Members
        // The observable collection used to store szervs.
        private ObservableCollection<EditableSzervRecord> m_Szervs;

        // This ICollectionView is necessary so we can use SortDescriptions on the data.
        private ICollectionView m_SzervsView = null;
        /// <summary>
        /// Provider passed in by the constructor; every load, usage check and delete goes through
        /// it.
        /// </summary>
        private berdataprovider dbclient = null;
        #endregion
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Sort and search key: 0 works on SzervMegnev and 1 on SzervAzon. The list starts sorted
        /// by SzervMegnev.
        /// </summary>
        private short m_Sorrend=0;
        /// <summary>
        /// Shared by all instances. The Kod values match the cases in SetOrder, KeresSzoveg and
        /// KeresTextBox_TextChanged.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>
        {
            new KodTablaClass { Kod = 0, Nev = "Megnevezés" },
            new KodTablaClass { Kod = 1, Nev = "Külső azonosító" }
        };
        private string m_Keresett = string.Empty;
        public short Sorrend 
        {
            get { return m_Sorrend; }
            set
            {
                // The setter does not re-sort; sorrendCombo_SelectionChanged calls SetOrder for
                // that. It announces KeresSzoveg because the prompt follows the key.
                m_Sorrend = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                }
            }
        }
        public ObservableCollection<KodTablaClass> Sorrendek { get { return m_Sorrendek; } }
        public string Keresett { get { return m_Keresett; } set { m_Keresett = value; if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs("Keresett")); } } }

        public string KeresSzoveg
        {
            get
            {
                // Any value other than 0 or 1 yields an empty prompt.
                switch (m_Sorrend)
                {
                    case 0: return "Keresés a szervezeti egység megnevezésére";
                    case 1: return "Keresés a külső azonosítóra";
                    default:return "";
                }
            }
        }

        // Constructor for the class.
        public wind_szerv(berdataprovider DBClient)
        {
            InitializeComponent();
            // Bindings in the XAML resolve against this control's own properties.
            this.DataContext = this;
            dbclient = DBClient;
            // The collection must exist before LoadDataToGrid, which starts by clearing it.
            m_Szervs = new ObservableCollection<EditableSzervRecord>();
            LoadDataToGrid(null);
        }

        #region Public Methods and Properties
       
        // The collection of szerv records for use with binding to the DataGrid.
        public ICollectionView SzRecords {
            get { return m_SzervsView; }
            set {
                // Replacing the view also announces VanSzerv and Torolheto, since both depend on
                // the collection behind it.
                m_SzervsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanSzerv"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                }
            }
        }
        /// <summary>
        /// True only when the collection exists and is non-empty.
        /// </summary>
        public bool VanSzerv { get { if (m_Szervs == null) return false; else return (m_Szervs.Count > 0); } }
        /// <summary>
        /// Gives false for an empty list, for no current item, or for a current item whose
        /// SzervHasznalt is 1. A null or any other value allows delete.
        /// </summary>
        public bool Torolheto {
            get
            {
                if (m_Szervs == null) return false;
                else {
                    if (m_Szervs.Count > 0)
                    {
                        if (m_SzervsView.CurrentItem != null)
                        {
                            if (((EditableSzervRecord)m_SzervsView.CurrentItem).SzervHasznalt == (short?)1)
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
                    {
                        return false;
                    }
                }
            }
        }

        #endregion

        #region Control Events
        private void SzervListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The current item changed, so the bound delete state is re-read.
            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
        }
        // Opens a popup window for edting a szerv.
        private void UjSzervButton_Click(object sender, RoutedEventArgs e)
        {
            SzervPopup bpw = new SzervPopup(dbclient, new EditableSzervRecord())
            {
                Owner = Window.GetWindow(this),
                WindowTitle = "Új szervezeti egység"
            };
            // UjSzerv travels with the record so SzervPopup_Closed can tell an insert from an
            // edit.
            bpw.SzervRecord.UjSzerv = true;
            bpw.Closed += new EventHandler(SzervPopup_Closed);
            bpw.ShowDialog();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Passes the view's current item itself, not a copy made here.
            SzervPopup bpw = new SzervPopup(dbclient, (EditableSzervRecord)m_SzervsView.CurrentItem)
            {
                Owner = Window.GetWindow(this),
                WindowTitle = "Szervezeti egység mód módosítás"
            };
            bpw.SzervRecord.UjSzerv = false;
            bpw.Closed += new EventHandler(SzervPopup_Closed);
            bpw.ShowDialog();
        }

        private void SzervPopup_Closed(object sender, EventArgs e)
        {
            SzervPopup bpw = sender as SzervPopup;
            if (bpw != null)
            {
                // Detaches the handler so the closed popup no longer holds a reference to this
                // control.
                bpw.Closed -= new EventHandler(SzervPopup_Closed);
                // Only an explicit true DialogResult counts; a cancelled or plainly closed popup
                // changes nothing.
                if (bpw.DialogResult.HasValue && bpw.DialogResult.Value)
                {
                    if (bpw.SzervRecord.UjSzerv)
                    {
                        // The popup's Record is wrapped in a fresh EditableSzervRecord, added to
                        // the list and made current.
                        EditableSzervRecord ujrec = new EditableSzervRecord(bpw.SzervRecord.Record);
                        m_Szervs.Add(ujrec);
                        SzRecords.MoveCurrentTo(ujrec);

                        // Adding to the collection does not notify the computed VanSzerv and
                        // Torolheto, so they are raised here.
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("SzRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanSzerv"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                        }
                    }
                    else
                    {
                        // For an edit no item is added; refreshing the view reapplies the sort to
                        // the changed values.
                        SzRecords.Refresh();
                    }
                }
            }
        }
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            EditableSzervRecord record = (EditableSzervRecord)m_SzervsView.CurrentItem;
            // Asks the provider by SzervKod before confirming. A record reported as used is
            // refused with a message, whatever Torolheto showed.
            if (dbclient.SzervHasznalt(record.SzervKod))
            {
                MessageBox.Show("A szervezeti egység nem törölhető, mert már van/volt dolgozó hozzárendelve!", "Információ", MessageBoxButton.OK,MessageBoxImage.Information);
                return;
            }
            // Nothing is deleted unless the user answers OK.
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                string errstr = string.Empty;
                // Operation code 2 is passed with errstr by reference. Any non-zero result is
                // treated as failure, and errstr is shown with the record kept.
                if (dbclient.SzervMuv(record.Record, 2, ref errstr) != 0)
                {
                    MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + errstr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                // The record is removed locally only after the provider returns 0.
                m_Szervs.Remove(record);
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanSzerv"));
                }
            }
        }

        #endregion

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Jumps to the first record, in sorted view order, whose key starts with the typed
            // text, ignoring case. An empty box does nothing, and no record is hidden.
            string mit = (sender as TextBox).Text;
            if (mit != "")
            {
                switch (m_Sorrend)
                {
                    case 0:
                        foreach (EditableSzervRecord rec in SzRecords)
                        {
                            // Math.Min keeps Substring inside the name. Typing "ab" against "ABC"
                            // compares "AB" with "AB" and matches; against "A" it compares "A"
                            // with "AB" and fails.
                            if (rec.SzervMegnev.Substring(0, Math.Min(mit.Length, rec.SzervMegnev.Length)).ToUpper() == mit.ToUpper())
                            {
                                SzRecords.MoveCurrentTo(rec);
                                SzervListDataGrid.ScrollIntoView(SzervListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 1:
                        foreach (EditableSzervRecord rec in SzRecords)
                        {
                            // Same prefix match, on SzervAzon, for key 1.
                            if (rec.SzervAzon.Substring(0, Math.Min(mit.Length, rec.SzervAzon.Length)).ToUpper() == mit.ToUpper())
                            {
                                SzRecords.MoveCurrentTo(rec);
                                SzervListDataGrid.ScrollIntoView(SzervListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                }
            }
        }
        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.SetOrder();
        }

        // Loads data into the grid.
        private void LoadDataToGrid(EditableSzervRecord aktrec)
        {
            // A reload replaces every record object, so the previous selection is found again
            // below by SzervKod, not by reference.
            m_Szervs.Clear();
            List<Szerv> kodok = dbclient.GetAllSzerv();

            foreach (Szerv kod in kodok)
            {
                EditableSzervRecord szakmak = new EditableSzervRecord(kod);
                m_Szervs.Add(szakmak);
            }

            // GetDefaultView returns the view WPF keeps for this collection instance. Assigning it
            // through the property raises the change notifications.
            this.SzRecords = CollectionViewSource.GetDefaultView(m_Szervs);

            // The sort is set before Refresh and the first-row selection, so "first" means first
            // in sorted order.
            this.SetOrder();

            this.SzRecords.Refresh();

            if (aktrec == null)
                this.SzRecords.MoveCurrentToFirst();
            else
            {
                bool van = false;
                foreach (EditableSzervRecord actrec in this.SzRecords)
                {
                    // Restores the previous selection by SzervKod; if that code is gone, the first
                    // row is selected instead.
                    if (actrec.SzervKod == aktrec.SzervKod)
                    {
                        SzRecords.MoveCurrentTo(actrec);
                        van = true;
                        break;
                    }
                }
                if (!van)
                    this.SzRecords.MoveCurrentToFirst();
            }
        }

        private void SetOrder()
        {
            // Replaces any existing sort with one ascending key; values other than 0 and 1 leave
            // the current sort untouched.
            switch (m_Sorrend)
            {
                case 0: this.SzRecords.SortDescriptions.Clear(); this.SzRecords.SortDescriptions.Add(new SortDescription("SzervMegnev", ListSortDirection.Ascending)); break;
                case 1: this.SzRecords.SortDescriptions.Clear(); this.SzRecords.SortDescriptions.Add(new SortDescription("SzervAzon", ListSortDirection.Ascending)); break;
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // The current item may be null, and the reload then selects the first row.
            EditableSzervRecord record = (EditableSzervRecord)m_SzervsView.CurrentItem;
            LoadDataToGrid(record);
        }
    }
}
