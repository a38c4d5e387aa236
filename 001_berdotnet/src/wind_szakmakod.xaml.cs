/*
 * Shows a sortable, searchable grid of EditableSzakmakodRecord items and lets the user add, edit,
 * delete and reload them. The constructor stores the berdataprovider and the m_tipus mode.
 * LoadDataToGrid then fills m_Szakmakods from the provider and publishes its default collection
 * view as SzakmakodRecords, which the XAML reaches through DataContext. The view's current item is
 * the shared selection that editing, deleting, searching, reloading and Torolheto all read.
 * m_tipus picks both the data source and the delete call: 0 uses the Szakmakod provider methods
 * and any other value the Szakmakod25 ones.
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
    public partial class wind_szakmakod : UserControl, INotifyPropertyChanged
    {
        #region Members
        // The observable collection used to store szakmakodok.
        private ObservableCollection<EditableSzakmakodRecord> m_Szakmakods;

        // This ICollectionView is necessary so we can use SortDescriptions on the data.
        private ICollectionView m_SzakmakodsView = null;
        /// <summary>
        /// Provider passed in by the constructor; every load and delete goes through it, and it is
        /// handed on to each record and popup.
        /// </summary>
        private berdataprovider dbclient = null;
        #endregion

        /// <summary>
        /// Raised by hand from setters and handlers, because computed properties such as
        /// VanSzakmakod and Torolheto have no setter that could notify.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        // Constructor for the class.
        public wind_szakmakod(berdataprovider DBClient, short tipus = 0)
        {
            InitializeComponent();
            // Bindings in the XAML resolve against this control's own properties.
            this.DataContext = this;
            dbclient = DBClient;
            // m_tipus and the collection must both exist before LoadDataToGrid runs: the mode
            // decides which provider method fills the list, and the load begins by clearing the
            // collection.
            m_tipus = tipus;
            m_Szakmakods = new ObservableCollection<EditableSzakmakodRecord>();
            // Null makes the load select the first row.
            LoadDataToGrid(null);
        }

        #region Public Methods and Properties
       
        // The collection of szakmakod records for use with binding to the DataGrid.
        public ICollectionView SzakmakodRecords {
            get { return m_SzakmakodsView; }
            // Replacing the view also announces VanSzakmakod and Torolheto, because both depend on
            // the collection behind it.
            set {
                m_SzakmakodsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzakmakodRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanSzakmakod"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                }
            }
        }
        /// <summary>
        /// True only when the collection exists and holds at least one record.
        /// </summary>
        public bool VanSzakmakod { get { if (m_Szakmakods == null) return false; else return (m_Szakmakods.Count > 0); } }
        /// <summary>
        /// Gives false for an empty list, for no current item, or for a current item whose
        /// SzakmaHasznalt is 1. A null or any other value gives true, so SzakmaHasznalt 0 or null
        /// allows delete and 1 blocks it.
        /// </summary>
        public bool Torolheto {
            get
            {
                if (m_Szakmakods == null) return false;
                else {
                    if (m_Szakmakods.Count > 0)
                    {
                        if (m_SzakmakodsView.CurrentItem != null)
                        {
                            if (((EditableSzakmakodRecord)m_SzakmakodsView.CurrentItem).SzakmaHasznalt == (short?)1)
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

        /// <summary>
        /// Visible only when prgvar.IsMinovels is true; otherwise Collapsed, so the bound element
        /// takes no space.
        /// </summary>
        public Visibility Minovels { get { if (prgvar.IsMinovels) return Visibility.Visible; else return Visibility.Collapsed; } }

        /// <summary>
        /// Sort and search key: 0 works on SzakmaMegnev and 1 on SzakmaKod. The list starts sorted
        /// by SzakmaKod.
        /// </summary>
        private short m_Sorrend = 1;
        /// <summary>
        /// Shared by all instances. The Kod values match the cases handled by SetOrder, KeresSzoveg
        /// and KeresTextBox_TextChanged.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>
        {
            new KodTablaClass { Kod = 0, Nev = "Megnevezés" },
            new KodTablaClass { Kod = 1, Nev = "Szakmakód" }
        };

        public short Sorrend
        {
            get { return m_Sorrend; }
            set
            {
                // The setter does not re-sort; sorrendCombo_SelectionChanged calls SetOrder for
                // that. It does announce KeresSzoveg, whose text follows the key.
                m_Sorrend = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                }
            }
        }
        public ObservableCollection<KodTablaClass> Sorrendek { get { return m_Sorrendek; } }

        private string m_Keresett = string.Empty;
        public string Keresett { get { return m_Keresett; } set { m_Keresett = value; if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs("Keresett")); } } }

        public string KeresSzoveg {
            get
            {
                // Any value other than 0 or 1 yields an empty prompt.
                switch (m_Sorrend)
                {
                    case 0: return "Keresés a megnevezésére";
                    case 1: return "Keresés a szakmakódra";
                    default:return "";
                }
            }
        }

        #endregion

        #region Control Events

        // Opens a popup window for edting a szakmakod.
        private void UjSzakmakodButton_Click(object sender, RoutedEventArgs e)
        {
            // The new record gets the same mode as this control.
            EditableSzakmakodRecord ujrec = new EditableSzakmakodRecord(dbclient, m_tipus);
            SzakmakodPopup spw = new SzakmakodPopup(dbclient, ujrec, m_tipus)
            {
                Owner = Window.GetWindow(this),
                WindowTitle = "Új szakmakód"
            };
            // UjSzakmakod travels with the record so SzakmakodPopup_Closed can tell an insert from
            // an edit.
            spw.SzakmakodRecord.UjSzakmakod = true;
            spw.Closed += new EventHandler(SzakmakodPopup_Closed);
            // Modal, so the Closed handler runs before ShowDialog returns.
            spw.ShowDialog();
        }
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Passes the view's current item itself, not a copy made here.
            SzakmakodPopup spw = new SzakmakodPopup(dbclient, (EditableSzakmakodRecord)m_SzakmakodsView.CurrentItem, m_tipus)
            {
                Owner = Window.GetWindow(this),
                WindowTitle = "Szakmakód módosítás"
            };
            spw.SzakmakodRecord.UjSzakmakod = false;
            spw.Closed += new EventHandler(SzakmakodPopup_Closed);
            spw.ShowDialog();
        }
        private void SzakmakodPopup_Closed(object sender, EventArgs e)
        {
            SzakmakodPopup spw = sender as SzakmakodPopup;
            if (spw != null)
            {
                // Detaches the handler so the closed popup no longer holds a reference to this
                // control.
                spw.Closed -= new EventHandler(SzakmakodPopup_Closed);
                // DialogResult is a nullable bool. Only an explicit true counts, so a cancelled or
                // plainly closed popup changes nothing.
                if (spw.DialogResult.HasValue && spw.DialogResult.Value)
                {
                    if (spw.SzakmakodRecord.UjSzakmakod)
                    {
                        // The popup's Record is wrapped in a fresh EditableSzakmakodRecord before
                        // it joins the list, then made current.
                        EditableSzakmakodRecord ujrec = new EditableSzakmakodRecord(dbclient, spw.SzakmakodRecord.Record, m_tipus);
                        m_Szakmakods.Add(ujrec);
                        SzakmakodRecords.MoveCurrentTo(ujrec);

                        // Adding to the collection does not notify the computed VanSzakmakod and
                        // Torolheto, so they are raised here.
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("SzakmakodRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanSzakmakod"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                        }
                    }
                    else
                    {
                        // For an edit no item is added; refreshing the view reapplies the sort to
                        // the changed values.
                        SzakmakodRecords.Refresh();
                    }
                }
            }
        }
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is deleted unless the user answers OK.
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                EditableSzakmakodRecord record = (EditableSzakmakodRecord)m_SzakmakodsView.CurrentItem;
                string errstr = string.Empty;
                bool torlesok;
                if (m_tipus == 0)
                {
                    // Operation code 2 is passed with errstr by reference. A false result means
                    // failure, and errstr then holds the text shown to the user.
                    torlesok = dbclient.SzakmakodMuv(record.Record, 2, ref errstr);
                }
                else
                {
                    // The other mode's provider call takes a Szakkj25, so three fields are copied
                    // out of the record's data.
                    Szakkj25 szakkj = new Szakkj25
                    {
                        szakkj_kod = record.Record.szakkj_kod,
                        szakkj_megnev = record.Record.szakkj_megnev,
                        szakkj_haszn = record.Record.szakkj_haszn,
                    };
                    torlesok = dbclient.Szakmakod25Muv(szakkj, 2, ref errstr);
                }
                // On failure the record stays in the list.
                if (!torlesok)
                {
                    MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + errstr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                // The record is removed locally only after the provider reports success.
                m_Szakmakods.Remove(record);
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzakmakodRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanSzakmakod"));
                }
            }
        }
        private void SzakmakodListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The current item changed, so the bound delete state is re-read.
            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Jumps to the first record, in the view's sorted order, whose key starts with the
            // typed text, ignoring case. An empty box does nothing, and no record is hidden.
            string mit = (sender as TextBox).Text;
            if (mit != "")
            {
                switch (m_Sorrend)
                {
                    case 0:
                        foreach (EditableSzakmakodRecord rec in SzakmakodRecords)
                        {
                            // Math.Min keeps Substring inside the name. Typing "ab" against "ABC"
                            // compares "AB" with "AB" and matches; against "A" it compares "A"
                            // with "AB" and fails.
                            if (rec.SzakmaMegnev.Substring(0, Math.Min(mit.Length, rec.SzakmaMegnev.Length)).ToUpper() == mit.ToUpper())
                            {
                                SzakmakodRecords.MoveCurrentTo(rec);
                                SzakmakodListDataGrid.ScrollIntoView(SzakmakodListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 1:
                        foreach (EditableSzakmakodRecord rec in SzakmakodRecords)
                        {
                            // Same prefix match, on SzakmaKod, for key 1.
                            if (rec.SzakmaKod.Substring(0, Math.Min(mit.Length, rec.SzakmaKod.Length)).ToUpper() == mit.ToUpper())
                            {
                                SzakmakodRecords.MoveCurrentTo(rec);
                                SzakmakodListDataGrid.ScrollIntoView(SzakmakodListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                }
            }
        }


        #endregion

        #region Other
        // Loads data into the grid.
        private void LoadDataToGrid(EditableSzakmakodRecord aktrec)
        {
            // A reload replaces every record object, so the previous selection is found again
            // below by code, not by reference.
            m_Szakmakods.Clear();
            List<Szakkj08> kodok;
            if (m_tipus == 0)
            {
                kodok = dbclient.GetAllSzakmakod();
            }
            else
            {
                kodok = dbclient.GetAllSzakmakod25asSzakmakod();
            }

            foreach (Szakkj08 kod in kodok)
            {
                EditableSzakmakodRecord szakmak = new EditableSzakmakodRecord(dbclient, kod, m_tipus);
                m_Szakmakods.Add(szakmak);
            }

            // GetDefaultView returns the view WPF keeps for this collection instance. Assigning it
            // through the property raises the change notifications.
            this.SzakmakodRecords = CollectionViewSource.GetDefaultView(m_Szakmakods);
            // The sort is set before Refresh and the first-row selection, so "first" means first
            // in sorted order.
            this.SetOrder();
            this.SzakmakodRecords.Refresh();

            if (aktrec == null)
                this.SzakmakodRecords.MoveCurrentToFirst();
            else
            {
                bool van = false;
                foreach (EditableSzakmakodRecord actrec in this.SzakmakodRecords)
                {
                    // Matching on SzakmaKod restores the selection after a reload; if that code no
                    // longer exists, the first row is selected instead.
                    if (actrec.SzakmaKod == aktrec.SzakmaKod)
                    {
                        SzakmakodRecords.MoveCurrentTo(actrec);
                        van = true;
                        break;
                    }
                }
                if (!van)
                    this.SzakmakodRecords.MoveCurrentToFirst();
            }
        }

        private void SetOrder()
        {
            // Replaces any existing sort with one ascending key; values other than 0 and 1 leave
            // the current sort untouched.
            switch (m_Sorrend)
            {
                case 0: this.SzakmakodRecords.SortDescriptions.Clear(); this.SzakmakodRecords.SortDescriptions.Add(new SortDescription("SzakmaMegnev", ListSortDirection.Ascending)); break;
                case 1: this.SzakmakodRecords.SortDescriptions.Clear(); this.SzakmakodRecords.SortDescriptions.Add(new SortDescription("SzakmaKod", ListSortDirection.Ascending)); break;
            }
        }


        #endregion
        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.SetOrder();
        }
        /// <summary>
        /// Mode 0 is the default; the constructor overwrites it.
        /// </summary>
        private short m_tipus = 0;
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // The current item may be null, and the reload then selects the first row.
            EditableSzakmakodRecord record = (EditableSzakmakodRecord)m_SzakmakodsView.CurrentItem;
            LoadDataToGrid(record);
        }
    }
}
