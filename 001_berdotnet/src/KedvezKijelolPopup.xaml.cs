/*
 * Lets the user review a shared collection of discount-code records and set or clear their
 * Kijelolt flag in bulk. The constructor binds the window to itself and puts a filter on the
 * collection's default view. While CsakAktiv is true, the view lists only records valid for
 * prgvar.Aktidoszak_id. The search box, the two bulk buttons and the grid all work on that
 * filtered view, so what is hidden is never searched or changed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.ComponentModel;


namespace berdotnet
{
    public partial class KedvezKijelolPopup : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        private ObservableCollection<KedvezKodTablaClass> m_Kedvezs;
        /// <summary>
        /// Default view of m_Kedvezs. CollectionViewSource.GetDefaultView returns the same instance
        /// for the same collection, so its filter and current item are shared with every other
        /// binding to that collection.
        /// </summary>
        private ICollectionView m_KedvezsView = null;
        private bool m_CsakAktiv = true;
        private string m_Keresett = string.Empty;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public KedvezKijelolPopup(ObservableCollection<KedvezKodTablaClass> Kedvezek)
        {
            InitializeComponent();

            InitializeComponent();
            this.DataContext = this;
            m_Kedvezs = Kedvezek;
            KedvezKijelRecords = CollectionViewSource.GetDefaultView(m_Kedvezs);
            KedvezKijelRecords.Filter = SzurtKedvezRecords;
        }
        public bool CsakAktiv
        {
            get { return m_CsakAktiv; }
            set
            {
                if (m_CsakAktiv == value) return;

                m_CsakAktiv = value;

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("CsakAktiv"));

                // Clearing first and reapplying only when true leaves the view unfiltered after
                // unticking. After ticking, each record is checked again against the current
                // period.
                KedvezKijelRecords.Filter = null;
                if (m_CsakAktiv)
                {
                    KedvezKijelRecords.Filter = SzurtKedvezRecords;
                }

            }
        }

        private bool SzurtKedvezRecords(object obj)
        {
            KedvezKodTablaClass m = obj as KedvezKodTablaClass;
            // Keeps a record when the period lies in its Evtol..Evig range with both ends
            // included. With a period of 5, Evtol 3 with Evig 5 passes and Evig 4 fails. Items
            // that are not KedvezKodTablaClass are dropped.
            return (m != null
                && m.Evtol <= (int)prgvar.Aktidoszak_id
                && !(m.Evig < (int)prgvar.Aktidoszak_id));
        }

        public ICollectionView KedvezKijelRecords
        {
            get { return m_KedvezsView; }
            set
            {
                m_KedvezsView = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KedvezKijelRecords"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("VanKedvez"));
            }

        }

        public string WindowTitle { get { return m_WindowTitle; } set { m_WindowTitle = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("WindowTitle")); } }

        /// <summary>
        /// Counts the whole collection, not the filtered view, so it stays true even when the
        /// filter hides every record.
        /// </summary>
        public bool VanIdokod { get { if (m_Kedvezs is null) return false; else return m_Kedvezs.Count > 0; } }

        public string Keresett { get { return m_Keresett; } set { m_Keresett = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Keresett")); } }

        public string KeresSzoveg
        { get { return "Keresés a kedvezmény megnevezésére"; } }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string Kereset = (sender as TextBox).Text;
            if (Kereset != "")
            {
                foreach (KedvezKodTablaClass elem in KedvezKijelRecords)
                {
                    // Case-insensitive prefix match, taken in view order, so the first hit wins:
                    // typing "ab" finds "Abc". A name shorter than the text, such as "A", is
                    // compared whole and fails. Empty text moves nothing.
                    if (elem.Nev.Substring(0, Math.Min(Kereset.Length, elem.Nev.Length)).ToUpper() == Kereset.ToUpper())
                    {
                        KedvezKijelRecords.MoveCurrentTo(elem);
                        // Scrolls to the grid's SelectedItem, so the scroll follows the search
                        // only while the grid's selection tracks the view's current item.
                        KedvezKijelListDataGrid.ScrollIntoView(KedvezKijelListDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }

        private void KijelolButton_Click(object sender, RoutedEventArgs e)
        {
            // Only records passing the current filter are marked; hidden records keep their flag,
            // and the same holds for clearing below.
            foreach (KedvezKodTablaClass elem in KedvezKijelRecords)
            {
                elem.Kijelolt = true;
            }

        }
        

        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (KedvezKodTablaClass elem in KedvezKijelRecords)
            {
                elem.Kijelolt = false;
            }

        }

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // A left press that reaches the window starts a drag, so the window can be moved by
            // its body.
            MouseLeftButtonDown += new MouseButtonEventHandler((a, b) =>
            {
                DragMove();
            });
        }
    }
 
    
}
