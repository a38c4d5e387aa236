/*
 * Shows the caller's EditableOnkentesRecord collection in a movable window where the user can mark
 * or unmark records in bulk, filter them by an OnkentesTipus picked from a type list, and jump to
 * the first record whose OnkentesNev starts with typed text. The constructor binds the window to
 * itself and takes the collection's default view, sorted by OnkentesTipusNev then OnkentesNev.
 * Searching, bulk marking and filtering all go through that view, so they follow its order and
 * current filter. Marks are written straight into the caller's records, and OnkentesTipusComboTolt
 * fills the type list with code 0 standing for all types.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for OnkentesKijelPopup.xaml
    /// </summary>
    public partial class OnkentesKijelPopup : Window,INotifyPropertyChanged
    {
        /// <summary>
        /// The caller's collection, held by reference, so Kijelolt changes made here show up in the
        /// caller's own records.
        /// </summary>
        private ObservableCollection<EditableOnkentesRecord> m_Onkentesek;
        private string m_WindowTitle = "";
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Default view of m_Onkentesek; GetDefaultView returns the same view for the same
        /// collection, so its sort and filter are shared with other bindings to that collection.
        /// </summary>
        private ICollectionView m_OnkentesekView = null;
        /// <summary>
        /// Selected type code; 0 means no type filter.
        /// </summary>
        private short m_OnkentTip = 0;


        public OnkentesKijelPopup(ObservableCollection<EditableOnkentesRecord> Onkentek)
        {
            InitializeComponent();
            this.DataContext = this;
            m_Onkentesek = Onkentek;
            // The view must exist before SetOrder runs, because SetOrder adds its sort
            // descriptions to it.
            OnkentesKijelRecords = CollectionViewSource.GetDefaultView(m_Onkentesek);

            SetOrder();
        }

        public ICollectionView OnkentesKijelRecords
        {
            get
            {
                return (m_OnkentesekView);
            }

            set
            {
                m_OnkentesekView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("OnkentesKijelRecords"));
                    // VanOnkentes is re-read by bindings on this notification, which is raised
                    // only when the view is replaced.
                    PropertyChanged(this, new PropertyChangedEventArgs("VanOnkentes"));
                }
            }
        }

        public string WindowTitle
        {
            get
            {
                return (m_WindowTitle);
            }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }


        public bool VanOnkentes
        {
            get
            {
                // False for a null collection, otherwise true only when it holds at least one
                // record.
                if (m_Onkentesek == null) return false;
                else
                    return m_Onkentesek.Count > 0;
            }
        }

        private string m_Keresett = String.Empty;

        public string Keresett
        {
            get
            {
                return (m_Keresett);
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

        public String KeresSzoveg
        {
            get
            {
                return "Keresés az önkénzes pénztár nevére";
            }
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            String Keres = (sender as TextBox).Text;

            // Empty text leaves the current record where it is.
            if (Keres != "")
            { // találat keresése
                foreach (EditableOnkentesRecord record in OnkentesKijelRecords)
                {
                    // Case-insensitive prefix test: the name is cut to the search length, so for
                    // "ab" the name "Abc" gives "Ab", and "AB" equals "AB". A name shorter than
                    // the text, such as "A", cannot match. The loop follows the view's sort and
                    // filter, so the first match in display order wins.
                    if (record.OnkentesNev.Substring(0, Math.Min(Keres.Length, record.OnkentesNev.Length)).ToUpper() == Keres.ToUpper())
                    {
                        OnkentesKijelRecords.MoveCurrentTo(record);
                        // Scrolls the grid to its selected item once the view's current record has
                        // moved.
                        this.OnkentesKijelListDataGrid.ScrollIntoView(this.OnkentesKijelListDataGrid.SelectedItem);
                        break;
                    }
                }

            }
        }

        private void SetOrder()
        {
            // Clearing first keeps repeated calls from stacking duplicate sort keys.
            OnkentesKijelRecords.SortDescriptions.Clear();
            OnkentesKijelRecords.SortDescriptions.Add(new SortDescription("OnkentesTipusNev", ListSortDirection.Ascending));
            OnkentesKijelRecords.SortDescriptions.Add(new SortDescription("OnkentesNev", ListSortDirection.Ascending));
        }

        private void KijelolButton_Click(object sender, RoutedEventArgs e)
        {
            // Walks the view rather than the raw collection, so only records passing the current
            // type filter are marked.
            foreach (EditableOnkentesRecord record in OnkentesKijelRecords)
            {
                record.Kijelolt = true;
            }
        }

        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (EditableOnkentesRecord record in OnkentesKijelRecords)
            {
                record.Kijelolt = false;
            }
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            // Removing the filter before closing keeps the shared default view from staying
            // filtered for other users of the same collection; the sort order is left in place.
            OnkentesKijelRecords.Filter = null;
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += delegate { DragMove(); };
        }

        public bool OnkentesTipusComboTolt()
        {
            // Code 0 is the all-types entry, which the selection handler treats as no filter.
            KodTablaClass o1 = new KodTablaClass() { Kod = 0, Nev= "Összes önkéntes pénztár típus" }; 

            // Clearing first lets the list be rebuilt on repeated calls without duplicates.
            m_OnkentesTipusok.Clear();
            m_OnkentesTipusok.Add(o1);
            foreach (KodTablaClass k in prgvar.OnkentesTipusok)
            {
                m_OnkentesTipusok.Add(k);
            }

            // Resets the choice to the all-types entry; the method always returns true.
            OnkentTip = 0;

            return true;
        }

        private List<KodTablaClass> m_OnkentesTipusok = new List<KodTablaClass>();
        public List<KodTablaClass> OnkentesTipusok
        {
            get { return (m_OnkentesTipusok); }
        }
        public short OnkentTip
        {
            get
            {
                return m_OnkentTip;
            }
            set
            {
                m_OnkentTip = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("OnkentTip"));
                }
            }
        }

        private void OnkentesTipusCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reads the backing field, so the bound OnkentTip must already hold the new code when
            // this runs.
            if (m_OnkentTip == 0) // Mindent mutatunk !!!
            {
                this.OnkentesKijelRecords.Filter = null;

            }
            else
            {
                this.OnkentesKijelRecords.Filter = null;
                // Assigning the predicate makes the view re-evaluate every record; with OnkentTip
                // 3 only records whose OnkentesTipus is 3 stay visible.
                this.OnkentesKijelRecords.Filter = new Predicate<object>(SzurtOnkentesKijelRecords);
            }
        }

        private bool SzurtOnkentesKijelRecords(object obj)
        {
            EditableOnkentesRecord Dto = obj as EditableOnkentesRecord;

            // Objects that are not EditableOnkentesRecord are filtered out.
            return ((Dto != null) && (Dto.OnkentesTipus == m_OnkentTip));
        }
    }
}
