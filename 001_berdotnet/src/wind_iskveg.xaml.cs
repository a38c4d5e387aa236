/*
 * A WPF user control that shows records from a berdataprovider in a sortable, searchable grid and
 * lets the user add, edit and delete them. The KSH flag, fixed at construction, decides whether
 * the Iskveg or the Iskveg_KSH calls are used. LoadDataToGrid fills m_Iskvegs and exposes its
 * default collection view as IskvegRecords, and SetOrder sorts that view by Sorrend. The view's
 * current item is the row that editing, deleting and Torolheto act on. Popups opened by the
 * buttons report back through IskvegPopup_Closed, and PropertyChanged events keep the bindings in
 * step.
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

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_iskveg.xaml
    /// </summary>
    public partial class wind_iskveg : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Created once in the constructor and afterwards only cleared and refilled, so the
        /// collection view keeps wrapping this same instance.
        /// </summary>
        ObservableCollection<EditableIskvegRecord> m_Iskvegs;
        /// <summary>
        /// Set by the constructor's first load, so the properties and handlers that read
        /// CurrentItem assume it is non-null.
        /// </summary>
        ICollectionView m_IskvegsView = null;
        berdataprovider dbclient = null;
        /// <summary>
        /// Sort and search key, matching the Kod values in m_Sorrendek: 0 uses IskMegnev, 1 uses
        /// IskAzon, and any other value leaves the sort unchanged and disables search.
        /// </summary>
        private short m_Sorrend = 0;
        private string m_Keresett = string.Empty;
        /// <summary>
        /// Chooses the data source for loading, new records and deletion: false uses Iskveg, true
        /// uses Iskveg_KSH.
        /// </summary>
        private bool m_KSH = false;

        public wind_iskveg(berdataprovider DBClient, bool KSH = false)
        {
            InitializeComponent();
            // XAML bindings resolve against this control's own properties.
            this.DataContext = this;

            dbclient = DBClient;
            m_KSH = KSH;

            m_Iskvegs = new ObservableCollection<EditableIskvegRecord>();
            // Has to run after dbclient, m_KSH and m_Iskvegs are set, because LoadDataToGrid uses
            // all three; passing null selects the first row.
            LoadDataToGrid(null);
        }

        public ICollectionView IskvegRecords
        {
            get { return m_IskvegsView; }
            set
            {
                // The new view changes what VanIskveg and Torolheto return, so both are
                // re-announced along with the view itself.
                m_IskvegsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IskvegRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanIskveg"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                }
            }
        }

        public bool VanIskveg
        {
            get
            {
                if (m_Iskvegs == null)
                    return false;
                else
                    return (m_Iskvegs.Count > 0);
            }
        }

        public bool Torolheto
        {
            // Deletion is allowed only when a current row exists and its IskHasznalt is not 1; for
            // example IskHasznalt 0 gives true and 1 gives false.
            get
            {
                if (m_Iskvegs == null)
                    return false;
                else
                {
                    if (m_Iskvegs.Count > 0)
                    {
                        if (m_IskvegsView.CurrentItem != null)
                        {
                            if (((EditableIskvegRecord)m_IskvegsView.CurrentItem).IskHasznalt == 1)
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

        public event PropertyChangedEventHandler PropertyChanged;

        public short Sorrend
        {
            get { return m_Sorrend; }
            set
            {
                // KeresSzoveg depends on this index, so it is re-announced here; the grid is not
                // re-sorted, which sorrendCombo_SelectionChanged does through SetOrder.
                m_Sorrend = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                }
            }
        }

        /// <summary>
        /// Shared by all instances; its Kod values are the only Sorrend values that SetOrder,
        /// KeresSzoveg and the search handle.
        /// </summary>
        static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>()
            {
                new KodTablaClass() { Kod = 0, Nev = "Megnevezés"},
                new KodTablaClass() { Kod = 1, Nev = "Azonosító" }
            };
        public ObservableCollection<KodTablaClass> Sorrendek
        {
            get { return m_Sorrendek; }
        }
        public Visibility Minovels
        {
            get
            {
                // Read from the global prgvar on every get, with no change notification.
                if (prgvar.IsMinovels)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }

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

        public string KeresSzoveg
        {
            get
            {
                switch (m_Sorrend)
                {
                    case 0: return "Keresés a megnevezésére";
                    case 1: return "Keresés az azonosítóra";
                }
                // Any Sorrend value other than 0 or 1 gives an empty hint.
                return "";
            }
        }

        /// <summary>
        /// Reloads every record from the provider, rebuilds and sorts the view, then restores the
        /// current row by IskAzon, falling back to the first row when aktrec is null or its id is
        /// gone.
        /// </summary>
        private void LoadDataToGrid(EditableIskvegRecord aktrec)
        {
            m_Iskvegs.Clear();

            if (!m_KSH)
            {
                List<Iskveg> recs = dbclient.GetAllIskveg();
                foreach (Iskveg rec in recs)
                {
                    EditableIskvegRecord record = new EditableIskvegRecord(dbclient, rec);
                    m_Iskvegs.Add(record);
                }
            }
            else
            {
                List<Iskveg_KSH> recs = dbclient.GetAllIskveg_KSH();
                foreach (Iskveg_KSH rec in recs)
                {
                    EditableIskvegRecord record = new EditableIskvegRecord(dbclient, rec);
                    m_Iskvegs.Add(record);
                }
            }

            // Going through the property setter raises the notifications for IskvegRecords,
            // VanIskveg and Torolheto.
            IskvegRecords = CollectionViewSource.GetDefaultView(m_Iskvegs);
            SetOrder();

            // The refresh lets the view reflect the reloaded items before the current position is
            // set below.
            IskvegRecords.Refresh();
            if (aktrec != null)
            {
                bool nincs = true;
                foreach (EditableIskvegRecord rec in IskvegRecords)
                {
                    // Matched by IskAzon rather than by reference, because the reload created new
                    // record objects and aktrec belongs to the previous load.
                    if (rec.IskAzon == aktrec.IskAzon)
                    {
                       IskvegRecords.MoveCurrentTo(rec);
                       nincs = false;
                       break;
                    }
                }

                if (nincs)
                    IskvegRecords.MoveCurrentToFirst();
            }
            else
                IskvegRecords.MoveCurrentToFirst();

        }

        /// <summary>
        /// Replaces any sort with a single ascending sort on the property named by m_Sorrend; the
        /// names are strings, resolved on EditableIskvegRecord when the view sorts.
        /// </summary>
        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case 0:
                    IskvegRecords.SortDescriptions.Clear();
                    IskvegRecords.SortDescriptions.Add(new SortDescription("IskMegnev", ListSortDirection.Ascending));
                    break;
                case 1:
                    IskvegRecords.SortDescriptions.Clear();
                    IskvegRecords.SortDescriptions.Add(new SortDescription("IskAzon", ListSortDirection.Ascending));
                    break;
            }
        }

        private void IskvegListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A new current row can change whether it may be deleted.
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Torolheto"));

        }

        private void UjIskvegButton_Click(object sender, RoutedEventArgs e)
        {
            // A blank record built for the current source; setting UjIskveg to true tells the
            // Closed handler to add it to the list.
            IskvegPopup popup = new IskvegPopup(dbclient, new EditableIskvegRecord(dbclient, m_KSH));
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "Új iskolai végzettség";
            popup.IskvegRecord.UjIskveg = true;
            // Subscribed before ShowDialog, which blocks, so the handler runs before this method
            // returns.
            popup.Closed += new EventHandler(IskvegPopup_Closed);
            popup.ShowDialog();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // The current record object itself goes to the popup, so an edit only needs a Refresh
            // afterwards rather than a reload.
            IskvegPopup popup = new IskvegPopup(dbclient, (EditableIskvegRecord)m_IskvegsView.CurrentItem);
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "Iskolai végtettség módosítás";
            popup.IskvegRecord.UjIskveg = false;
            popup.Closed += new EventHandler(IskvegPopup_Closed);
            popup.ShowDialog();
        }

        private void IskvegPopup_Closed(object sender, EventArgs e)
        {
            IskvegPopup popup = sender as IskvegPopup;
            if (popup != null)
            {
                // Unsubscribing drops the control's hold on the closed popup.
                popup.Closed -= new EventHandler(IskvegPopup_Closed);
                // Only a DialogResult of true changes the list; cancelling or closing the window
                // leaves it as it is.
                if (popup.DialogResult.HasValue && popup.DialogResult.Value)
                {
                    if (popup.IskvegRecord.UjIskveg)
                    {
                        //Újat vettünk fel
                        EditableIskvegRecord rec = new EditableIskvegRecord(dbclient, popup.IskvegRecord.Record);
                        m_Iskvegs.Add(rec);
                        m_IskvegsView.MoveCurrentTo(rec);

                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("IskvegRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanIskveg"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                        }
                    }
                    else
                    {
                        // The refresh re-sorts, so an edited name or id moves to its sorted place.
                        IskvegRecords.Refresh();
                    }

                }
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult ans = MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel);
            // Any answer other than OK does nothing.
            if (ans == MessageBoxResult.OK)
            {
                EditableIskvegRecord rec = (EditableIskvegRecord) m_IskvegsView.CurrentItem;
                string errstr = string.Empty;
                // For KSH, three fields of rec.Record are copied into a new Iskveg_KSH; both
                // branches pass 2 and get an error text back through errstr.
                bool ok = m_KSH ?
                    dbclient.Iskveg_KSHMuv(new Iskveg_KSH() { isk_azon = rec.Record.isk_azon, isk_megnev = rec.Record.isk_megnev, isk_haszn = rec.Record.isk_haszn }, 
                                                    2, ref errstr) :
                    dbclient.IskvegMuv(rec.Record, 2, ref errstr);

                if (!ok)
                {
                    MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + errstr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    // The row is removed locally only after the provider reports success; on
                    // failure errstr is shown and the row stays.
                    m_Iskvegs.Remove(rec);
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("IskvegRecords"));
                        PropertyChanged(this, new PropertyChangedEventArgs("VanIskveg"));
                    }
                }
            }

        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Incremental search that makes current the first row, in sorted order, whose key
            // starts with the typed text, ignoring case through ToUpper; empty text does nothing.
            string keres = (sender as TextBox).Text;
            if (keres != "")
            {
                switch (m_Sorrend)
                {
                    case 0:
                        foreach (EditableIskvegRecord rec in IskvegRecords)
                        {
                            // The prefix is cut to the shorter length: "ab" matches "Abc", but "A"
                            // is compared with "AB" and fails.
                            if (rec.IskMegnev.Substring(0, Math.Min(keres.Length, rec.IskMegnev.Length)).ToUpper() == keres.ToUpper())
                            {
                                IskvegRecords.MoveCurrentTo(rec);
                                // Scrolls to the grid's SelectedItem, so it relies on the grid's
                                // selection following the view's current item.
                                IskvegListDataGrid.ScrollIntoView(IskvegListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 1:
                        foreach (EditableIskvegRecord rec in IskvegRecords)
                        {
                            // The id is compared as text, so "1" matches 1, 10 and 12, and the
                            // first of them in sorted order wins.
                            if (rec.IskAzon.ToString().Substring(0, Math.Min(keres.Length, rec.IskAzon.ToString().Length)).ToUpper() == keres.ToUpper())
                            {
                                IskvegRecords.MoveCurrentTo(rec);
                                IskvegListDataGrid.ScrollIntoView(IskvegListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                }
            }
        }

        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Uses m_Sorrend as it stands when this event runs.
            SetOrder();
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // The current record is passed so the reload keeps the same IskAzon selected.
            EditableIskvegRecord rec = (EditableIskvegRecord)m_IskvegsView.CurrentItem;
            LoadDataToGrid(rec);
        }
    }
}
