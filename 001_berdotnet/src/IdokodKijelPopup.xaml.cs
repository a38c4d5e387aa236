/*
 * Shows a dialog that lists time-code records from a caller-supplied collection through that
 * collection's default view, with the window as its own data context. The chosen order in
 * m_Sorrend drives three things: SetOrder sorts the view by code or by name, KeresSzoveg gives the
 * search label, and the text-changed handler picks which field is prefix-matched. Typing moves the
 * view's current item to the first match and scrolls the grid to it. Buttons set or clear the mark
 * flag on every record.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for IdokodKijelPopup.xaml
    /// </summary>
    public partial class IdokodKijelPopup : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the same collection the caller passed in, so marking changes made here land on the
        /// caller's record objects.
        /// </summary>
        private ObservableCollection<MarkableKiesRecord> m_Idokods;

        #region Mezők
		string m_WindowTitle = "";
        ICollectionView m_IdokodsView = null;
        /// <summary>
        /// Shared by every instance; each Kod matches a case handled in SetOrder, KeresSzoveg and
        /// the search handler.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod = 0, Nev = "Időkód" },
            new KodTablaClass() { Kod = 1, Nev = "Időkód megnevezése" }
        };
        /// <summary>
        /// 0 means order by code and 1 by name. Any other value leaves the sort untouched, makes
        /// the search do nothing and leaves the label empty.
        /// </summary>
        short m_Sorrend = 0;
        string m_Keresett = string.Empty;

        /// <summary>
        /// PropertyChanged event implementálása, hogy megvalósuljon az Observer minta
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Konstruktor

        public IdokodKijelPopup(ObservableCollection<MarkableKiesRecord> Idokodok)
        {
            InitializeComponent();
			this.DataContext = this;
            m_Idokods = Idokodok;
            // The view must be assigned before SetOrder runs, because SetOrder dereferences it to
            // replace its sort descriptions.
            IdokodKijelRecords = CollectionViewSource.GetDefaultView(m_Idokods);
            SetOrder();
        }
        #endregion

        #region Public tulajdonságok

		public ICollectionView IdokodKijelRecords
		{
			get { return m_IdokodsView; }
			set
			{
				m_IdokodsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IdokodKijelRecords"));
                    // VanIdokod is refreshed along with it, so anything bound to it updates
                    // whenever the view is replaced.
                    PropertyChanged(this, new PropertyChangedEventArgs("VanIdokod"));
                }
			}
        }

        public String WindowTitle
		{
			get { return m_WindowTitle; }
			set
			{
				m_WindowTitle = value;
				if (PropertyChanged != null)	// Van feliratkozó?
					PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
			}
        }

        public bool VanIdokod
        {
            get { if (m_Idokods == null) return false; else return m_Idokods.Count > 0; }
        }

        public short Sorrend
        {
            get { return m_Sorrend; }
            set
            {
                // The setter only stores the value and refreshes the label; the re-sort itself
                // happens in sorrendCombo_SelectionChanged.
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
                    case 0: return "Keresés az időkódra";
                    case 1: return "Keresés az időkód megnevezésére";
                }

                return "";
            }

        }
        #endregion

        #region Private tagfüggvények

        #region Event handlerek

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = (sender as TextBox).Text;
            // An empty box leaves the current item where it is.
            if (txt != "")
            {
                switch (m_Sorrend)
                {
                    case 0:
                        foreach (var elem in IdokodKijelRecords)
                        {
                            // This is a case-insensitive prefix match: both sides are upper-cased
                            // and the record is cut to the typed length. For example, typing "ab"
                            // matches "ABC12", since "ABC12" cut to 2 gives "AB"; a record shorter
                            // than the text, such as "A", never matches "AB".
                            if (((MarkableKiesRecord)elem).IdoKod.Substring(0, Math.Min(txt.Length, ((MarkableKiesRecord)elem).IdoKod.Length)).ToUpper() == txt.ToUpper())
                            {
                                // Records are visited in the view's sorted order, so the first
                                // match in the current ordering wins, and the inner break stops
                                // the scan there.
                                IdokodKijelRecords.MoveCurrentTo(elem);
                                // Scrolls to the grid's selected item rather than elem, relying on
                                // the selection following the view's current item.
                                IdokodKijelListDataGrid.ScrollIntoView(IdokodKijelListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 1:
                        foreach (var elem in IdokodKijelRecords)
                        {
                            if (((MarkableKiesRecord)elem).IdokodMegnev.Substring(0, Math.Min(txt.Length, ((MarkableKiesRecord)elem).IdokodMegnev.Length)).ToUpper() == txt.ToUpper())
                            {
                                IdokodKijelRecords.MoveCurrentTo(elem);
                                IdokodKijelListDataGrid.ScrollIntoView(IdokodKijelListDataGrid.SelectedItem);
                                break;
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

        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case 0:
                    // Clearing first keeps a single sort key, so switching order replaces the sort
                    // rather than stacking a second key.
                    IdokodKijelRecords.SortDescriptions.Clear();
                    IdokodKijelRecords.SortDescriptions.Add(new SortDescription("IdoKod", ListSortDirection.Ascending));
                    break;
                case 1:
                    IdokodKijelRecords.SortDescriptions.Clear();
                    IdokodKijelRecords.SortDescriptions.Add(new SortDescription("IdokodMegnev", ListSortDirection.Ascending));
                    break;
            }
        }

        private void KijelolButton_Click(object sender, RoutedEventArgs e)
        {
            // Marks every record the view exposes.
            foreach (MarkableKiesRecord elem in IdokodKijelRecords)
            {
                elem.IdokodKijelolt = true;
            }
        }

        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (MarkableKiesRecord elem in IdokodKijelRecords)
            {
                elem.IdokodKijelolt = false;
            }
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribed on load so that a left-button press on the window starts dragging it.
            this.MouseLeftButtonDown += (a, b) => { DragMove(); };
        }
        #endregion
    }

}
