/*
 * Pop-up window that shows a caller-supplied list of MarkableSzervRecord items and lets the user
 * mark or unmark all of them, choose a sort key, and jump to a record by prefix. The list is kept
 * by reference, so changes to SzervKijelolt land on the caller's own objects and remain visible
 * after the window closes. Sorrend selects both the sort key and the searched field, and code 0 or
 * 1 in m_Sorrendek matches the cases in SetOrder, KeresSzoveg and KeresTextBox_TextChanged. The
 * window can be dragged from any point where it receives a left mouse press.
 */
namespace berdotnet
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    /// <summary>
    /// Interaction logic for SzervKijelPopup.xaml
    /// </summary>
    public partial class SzervKijelPopup : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// The caller's collection itself, not a copy.
        /// </summary>
        ObservableCollection<MarkableSzervRecord> m_Szervs;
        private string m_WindowTitle="";
		public event PropertyChangedEventHandler PropertyChanged;
        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set { m_WindowTitle = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle")); }
        }
		
        private System.ComponentModel.ICollectionView m_SzervsView=null;
        /// <summary>
        /// The setter also raises VanSzerv, because that value is computed from m_Szervs and has no
        /// notification of its own.
        /// </summary>
        public System.ComponentModel.ICollectionView SzervKijelRecords
        {
            get { return m_SzervsView; }
            set
            {
                m_SzervsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzervKijelRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanSzerv"));
                }
            }

        }
        /// <summary>
        /// Evaluated only when a change for it is raised. It is raised when the view is assigned,
        /// and items added later do not update it.
        /// </summary>
        public bool VanSzerv
        {
            get
            {
                if (m_Szervs == null)
                    return false;
                else
                    return m_Szervs.Count > 0;
            }
        }
        private short m_Sorrend = 0;
        /// <summary>
        /// The setter also raises KeresSzoveg, so the search hint follows the chosen sort key.
        /// </summary>
        public short Sorrend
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
        /// <summary>
        /// Static, so every instance shares the same two sort choices. Their Kod values must stay 0
        /// and 1 to match the switch statements in this class.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod=(short)0, Nev="Megnevezés" },
            new KodTablaClass() { Kod=(short)1, Nev="Külső azonosító" }
        };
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
        /// Returns an empty string for any Sorrend other than 0 or 1.
        /// </summary>
        public string KeresSzoveg
        {
            get
            {
                switch (m_Sorrend)
                {
                    case ((short)0): return "Keresés a szervezeti egység megnevezésére";
                    case ((short)1): return "Keresés a külső azonosítóra";
                    default: return "";
                }
            }
        }

        public SzervKijelPopup(ObservableCollection<MarkableSzervRecord> Szervek)
        {
            InitializeComponent();
            this.DataContext = this;
            // The view must be built after m_Szervs is set, because VanSzerv reads m_Szervs when
            // the setter raises its change.
            m_Szervs = Szervek;
            SzervKijelRecords = System.Windows.Data.CollectionViewSource.GetDefaultView(m_Szervs);
            // Applies the initial order for Sorrend 0, which sorts by SzervMegnev.
            SetOrder();
        }
        /// <summary>
        /// Searches the field the list is currently sorted by, so the first prefix match found
        /// while walking the view is also the first one in displayed order. The match ignores case,
        /// compares only the first kif.Length characters, and does nothing on empty text or on a
        /// Sorrend outside 0 and 1.
        /// </summary>
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            string kif = textBox.Text;
            if (kif != "")
            {
                switch (m_Sorrend)
                {
                    case ((short)0):
                        {
                            foreach (MarkableSzervRecord rec in SzervKijelRecords)
                            {
                                if (rec.SzervMegnev.Substring(0, Math.Min(kif.Length, rec.SzervMegnev.Length)).ToUpper() == kif.ToUpper())
                                {
                                    SzervKijelRecords.MoveCurrentTo(rec);
                                    SzervKijelListDataGrid.ScrollIntoView(SzervKijelListDataGrid.SelectedItem);
                                    break;
                                }
                            }
                        }
                        break;
                    case ((short)1):
                        {
                            foreach (MarkableSzervRecord rec in SzervKijelRecords)
                            {
                                if (rec.SzervAzon.Substring(0, Math.Min(kif.Length, rec.SzervAzon.Length)).ToUpper() == kif.ToUpper())
                                {
                                    SzervKijelRecords.MoveCurrentTo(rec);
                                    SzervKijelListDataGrid.ScrollIntoView(SzervKijelListDataGrid.SelectedItem);
                                    break;
                                }
                            }
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// SetOrder reads m_Sorrend, so the new sort takes effect only once the combo's selection
        /// has been written to Sorrend.
        /// </summary>
        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrder();
        }
        /// <summary>
        /// Any other Sorrend leaves the existing sort descriptions in place.
        /// </summary>
        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case ((short)0):
                    SzervKijelRecords.SortDescriptions.Clear();
                    SzervKijelRecords.SortDescriptions.Add(new System.ComponentModel.SortDescription("SzervMegnev", System.ComponentModel.ListSortDirection.Ascending));
                    break;
                case ((short)1):
                    SzervKijelRecords.SortDescriptions.Clear();
                    SzervKijelRecords.SortDescriptions.Add(new System.ComponentModel.SortDescription("SzervAzon", System.ComponentModel.ListSortDirection.Ascending));
                    break;
            }
        }
        /// <summary>
        /// Sets SzervKijelolt on every item, which changes the caller's objects directly.
        /// </summary>
        private void KijelolButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (MarkableSzervRecord SZrecord in SzervKijelRecords)
            {
                SZrecord.SzervKijelolt = true;
            }
        }
        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (MarkableSzervRecord SZrecord in SzervKijelRecords)
            {
                SZrecord.SzervKijelolt = false;
            }
        }
        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Left mouse presses on the window move it with DragMove, because the handler is
            // attached to the window itself.
            this.MouseLeftButtonDown += delegate { DragMove(); };
        }
    }
}
