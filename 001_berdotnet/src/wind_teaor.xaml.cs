/*
 * A WPF user control that lists TEÁOR records in a data grid, backed by an observable collection
 * of editable records with a sortable default collection view that the XAML binds to through
 * DataContext. The constructor's type value picks which data-provider calls load and delete the
 * records. Loading fills the collection, applies the chosen sort and selects a row. Adding and
 * editing open a modal popup whose Closed handler merges the result back into the list. Typing in
 * the search box moves the current item to the first record, in sort order, whose name or code
 * starts with the text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace berdotnet
{
    public partial class wind_teaor : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the wrapper records that the grid shows; it must exist before LoadDataToGrid runs,
        /// because that method clears it first.
        /// </summary>
        private ObservableCollection<EditableTeaorRecord> m_Teaors;
        
        /// <summary>
        /// Stays null until the first LoadDataToGrid call, so SetOrder and the properties that read
        /// it must not run before that.
        /// </summary>
        private ICollectionView m_TeaorsView = null;

        private berdataprovider dbclient = null;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The tipus value picks the data source: 0 uses the plain TEÁOR calls, and any other value
        /// uses the Teaor25 calls.
        /// </summary>
        public wind_teaor(berdataprovider DBClient, short tipus = 0)
        {
            InitializeComponent();

            DataContext = this;

            dbclient = DBClient;
            // Must be set before LoadDataToGrid, which reads m_tipus to choose the loading call.
            m_tipus = tipus;

            m_Teaors = new ObservableCollection<EditableTeaorRecord>();
            LoadDataToGrid(null);
        }

        public ICollectionView TeaorRecords
        {
            get
            {
                return m_TeaorsView;
            }
            set
            {
                m_TeaorsView = value;

                // VanTeaor and Torolheto are derived from the collection and its current item, so
                // they are announced together with the new view.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("TeaorRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanTeaor"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                }
            }
        }

        public bool VanTeaor
        {
            get
            {
                if (m_Teaors == null)
                    return false;
                else
                    return m_Teaors.Count > 0;
            }
        }

        /// <summary>
        /// True only when the list is not empty, a row is current, and that record's TeaorHasznalt
        /// is not 1, so a record flagged as used cannot be deleted.
        /// </summary>
        public bool Torolheto
        {
            get
            {
                if (m_Teaors == null)
                    return false;
                else
                {
                    if (m_Teaors.Count > 0)
                    {
                        if (m_TeaorsView.CurrentItem != null)
                        {
                            if (((EditableTeaorRecord)m_TeaorsView.CurrentItem).TeaorHasznalt == 1)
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
        /// Reads a global flag each time it is evaluated and raises no change notification, so the
        /// binding sees a change only if the property is read again.
        /// </summary>
        public Visibility Minovels
        {
            get
            {
                if (prgvar.IsMinovels)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }

		/// <summary>
		/// Defaults to sorting by code, which SetOrder applies on the first load.
		/// </summary>
		private short m_Sorrend = (short)Teaor_Sorrend.Kod;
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
                    // KeresSzoveg is computed from m_Sorrend, so its label is announced again
                    // whenever the sort mode changes.
                    PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                }
            }
        }

        /// <summary>
        /// Static, so every instance shares the same two sort options shown in the combo box.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>() { new KodTablaClass() { Kod = (short)Teaor_Sorrend.Megnev, Nev = "Megnevezés" }, new KodTablaClass() { Kod = (short)Teaor_Sorrend.Kod, Nev = "TEÁOR kód" } };
        public ObservableCollection<KodTablaClass> Sorrendek
        {
            get
            {
                return m_Sorrendek;
            }
        }

        private string m_Keresett = string.Empty;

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
                // Returns an empty string for any sort value other than the two known ones.
                switch (m_Sorrend)
                {
                    case (short)Teaor_Sorrend.Megnev:
                        return "Keresés a megnevezésére";

                    case (short)Teaor_Sorrend.Kod:
                        return "Keresés a TEÁOR kódra";
                }

                return "";
            }
        }

        private void UjTeaorButton_Click(object sender, RoutedEventArgs e)
        {
            // The new record gets the same tipus, so a save from the popup goes to the same data
            // source this list shows.
            TeaorPopup frmx = new TeaorPopup(dbclient, new EditableTeaorRecord(dbclient, m_tipus),m_tipus);
            frmx.Owner = Window.GetWindow(this);

            frmx.WindowTitle = "Új TEÁOR kód";
            frmx.TeaorRecord.UjTeaor = true;

            frmx.Closed += new EventHandler(TeaorPopup_Closed);
            frmx.ShowDialog();
        }
        
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Hands the view's current item itself to the popup, so edits go into the object
            // already in the list.
            TeaorPopup frmx = new TeaorPopup(dbclient, (EditableTeaorRecord)m_TeaorsView.CurrentItem,m_tipus);
            frmx.Owner = Window.GetWindow(this);

            frmx.WindowTitle = "TEÁOR kód módosítás";
            frmx.TeaorRecord.UjTeaor = false;

            frmx.Closed += new EventHandler(TeaorPopup_Closed);
            frmx.ShowDialog();
        }

        private void TeaorPopup_Closed(object sender, EventArgs e)
        {
            TeaorPopup frmx = sender as TeaorPopup;

            if (frmx != null)
            {
                // Detaches the handler so the closed popup is no longer referenced by this
                // control.
                frmx.Closed -= new EventHandler(TeaorPopup_Closed);

                // Nothing changes unless the dialog closed with a true result, so a cancelled or
                // closed popup leaves the list as it was.
                if (frmx.DialogResult.HasValue && frmx.DialogResult.Value)
                {
                    if (frmx.TeaorRecord.UjTeaor)
                    {
                        // Wraps the popup's underlying Record in a fresh editable record rather
                        // than adding the popup's own wrapper object.
                        EditableTeaorRecord new_record = new EditableTeaorRecord(dbclient, frmx.TeaorRecord.Record,m_tipus);

                        m_Teaors.Add(new_record);
                        TeaorRecords.MoveCurrentTo(new_record);

                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("TeaorRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanTeaor"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                        }
                    }
                    else
                    {
                        // An edit changes no membership, so a Refresh is enough for the view to
                        // re-sort by the possibly changed name or code.
                        TeaorRecords.Refresh();
                    }
                }
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                EditableTeaorRecord torlessrec = (EditableTeaorRecord)m_TeaorsView.CurrentItem;
                string hstr = string.Empty;
                bool ret;
                // The delete call depends on tipus; for the non-zero type the record's code, name
                // and usage fields are copied into a Teaor25 object first.
                if (m_tipus == 0)
                {
                    ret = dbclient.TeaorMuv(torlessrec.Record, 2, ref hstr);
                }
                else
                {
                    Teaor25 tm25 = new Teaor25()
                    {
                        teaor_kod = torlessrec.Record.teaor_kod,
                        teaor_megnev = torlessrec.Record.teaor_megnev,
                        teaor_haszn = torlessrec.Record.teaor_haszn
                    };
                    ret = dbclient.Teaor25Muv(tm25, 2, ref hstr);
                }

                // On failure hstr carries the provider's message and the row stays in the list; on
                // success only the local collection is updated.
                if (!ret)
                {
                    MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hstr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    m_Teaors.Remove(torlessrec);
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("TeaorRecords"));
                        PropertyChanged(this, new PropertyChangedEventArgs("VanTeaor"));
                    }
                }
            }
        }

        private void TeaorListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The search matches prefixes without regard to case. For example, typing "01" selects
            // a code "0111", because Substring(0, Math.Min(2, 4)) gives "01". A field shorter than
            // the typed text cannot match: "AB" against "ABC" compares "AB" with "ABC".
            string ujszov = (sender as TextBox).Text;

            // An empty box leaves the current selection unchanged.
            if (ujszov != "")
            {
                switch (m_Sorrend)
                {
                    case (short)Teaor_Sorrend.Megnev:

                        // The loop runs over the sorted view, so the first match in the order
                        // shown wins, and break stops at it.
                        foreach (EditableTeaorRecord t in TeaorRecords)
                        {
                            if (t.TeaorMegnev.Substring(0, Math.Min(ujszov.Length, t.TeaorMegnev.Length)).ToUpper() == ujszov.ToUpper())
                            {
                                TeaorRecords.MoveCurrentTo(t);
                                TeaorListDataGrid.ScrollIntoView(TeaorListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;

                    case (short)Teaor_Sorrend.Kod:

                        foreach (EditableTeaorRecord t in TeaorRecords)
                        {
                            if (t.TeaorKod.Substring(0, Math.Min(ujszov.Length, t.TeaorKod.Length)).ToUpper() == ujszov.ToUpper())
                            {
                                TeaorRecords.MoveCurrentTo(t);
                                TeaorListDataGrid.ScrollIntoView(TeaorListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                }
            }
        }

        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reapplies the sort from m_Sorrend; the view sorts itself again after its sort
            // descriptions change.
            SetOrder();
        }

        /// <summary>
        /// aktrec is the record to select again after reloading, or null to select the first row.
        /// </summary>
        private void LoadDataToGrid(EditableTeaorRecord aktrec)
        {
            m_Teaors.Clear();
			List<Teaor08> treklist;
			if (m_tipus == 0)
			{
				treklist = dbclient.GetAllTeaor();
			}
			else
			{
				treklist = dbclient.GetAllTeaor25asTeaor08();
			}

			foreach (Teaor08 rec in treklist)
            {
                EditableTeaorRecord new_row = new EditableTeaorRecord(dbclient, rec,m_tipus);
                m_Teaors.Add(new_row);
            }

            // For the same collection instance WPF returns the same default view on every reload,
            // so later calls keep the existing view object.
            TeaorRecords = CollectionViewSource.GetDefaultView(m_Teaors);
            // Sorting has to come after the view is assigned, because SetOrder works on
            // TeaorRecords.
            SetOrder();

            TeaorRecords.Refresh();

            if (aktrec == null)
                TeaorRecords.MoveCurrentToFirst();
            else
            {
                // Records are matched by TeaorKod, because the reload creates new wrapper objects
                // and the old instance is not in the list any more.
                bool megvanaz = false;
                foreach (EditableTeaorRecord traw in TeaorRecords)
                {
                    if (traw.TeaorKod == aktrec.TeaorKod)
                    {
                        TeaorRecords.MoveCurrentTo(traw);
                        megvanaz = true;
                        break;
                    }
                }

                // If the earlier record no longer exists, the selection falls back to the first
                // row.
                if (!megvanaz)
                    TeaorRecords.MoveCurrentToFirst();
            }

        }

        private void SetOrder()
        {
            // Each case clears the old sort before adding one ascending key; an unknown value
            // leaves the current sort in place.
            switch (m_Sorrend)
            {
                case (short)Teaor_Sorrend.Megnev:
                    TeaorRecords.SortDescriptions.Clear();
                    TeaorRecords.SortDescriptions.Add(new SortDescription("TeaorMegnev", ListSortDirection.Ascending));
                    break;

                case (short)Teaor_Sorrend.Kod:
                    TeaorRecords.SortDescriptions.Clear();
                    TeaorRecords.SortDescriptions.Add(new SortDescription("TeaorKod", ListSortDirection.Ascending));
                    break;

                default:
                    break;
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // The current item is taken before reloading, because LoadDataToGrid clears the
            // collection.
            EditableTeaorRecord aktrecord = (EditableTeaorRecord)m_TeaorsView.CurrentItem;

            LoadDataToGrid(aktrecord);
        }

        /// <summary>
        /// This initial 0 is replaced by the constructor's tipus argument.
        /// </summary>
        short m_tipus = 0;
    }
}
