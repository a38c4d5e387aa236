/*
 * Modal picker that lets the user tick employees in a collection the caller supplies. The rows are
 * sorted by DolgozoNev, and the user can tick all or none or jump to a row by name prefix. The
 * ticks are written straight into the caller's objects, so the caller reads Kijelolt after the
 * dialog returns. Mégsem only sets DialogResult to false and does not undo ticks that were already
 * changed.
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
    public partial class DolgalkKijelIdoadatMasolashoz : Window, INotifyPropertyChanged
    {
        // A szerkeszthető dolgozói kijelölt idadatrekordok listájának tárolására való:
        private ObservableCollection<DolgalkKijelAdatIdoadatMasolashoz> m_DolgAlks = null;

        public event PropertyChangedEventHandler PropertyChanged;

        // Az ablak címének tárolására használt privát mező:
        private string m_WindowTitle = "";

        /// <summary>
        /// The collection is stored by reference, not copied, which is why changes to Kijelolt are
        /// visible to the caller.
        /// </summary>
        public DolgalkKijelIdoadatMasolashoz(ObservableCollection<DolgalkKijelAdatIdoadatMasolashoz> dolgalkok)
        {
            InitializeComponent();
            DataContext = this;

            // A beéptett dolgálkok listája:
            this.m_DolgAlks = dolgalkok;

            // The default view belongs to the collection itself, so the sort added below also
            // applies wherever else that collection's default view is bound.
            DolgAlkRecords = CollectionViewSource.GetDefaultView(m_DolgAlks);

            DolgAlkRecords.SortDescriptions.Clear();
            DolgAlkRecords.SortDescriptions.Add(new SortDescription("DolgozoNev", ListSortDirection.Ascending));

            DolgAlkRecords.Refresh();
            // Without this call, no row may be current when the window first opens.
            DolgAlkRecords.MoveCurrentToFirst();
        }

        // Az ablak nevének lekérdezésére és beállítására szolgáló tulajdonság:
        public string WindowTitle
        {
            get
            {
                return m_WindowTitle;
            }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        // A dolgozói rekordok nézetének tárolási mezője:
        private ICollectionView m_DolgAlksView = null;

        // Ehhez kötődik a gridben a dolgozói rekordok megjelenítése:
        public ICollectionView DolgAlkRecords
        {
            get
            {
                return m_DolgAlksView;
            }

            set
            {
                m_DolgAlksView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgAlkRecords"));
                }
            }
        }

        private string m_KeresettDolgozo = string.Empty;
        public string KeresettDolgozo
        {
            get
            {
                return m_KeresettDolgozo;
            }
            set
            {
                m_KeresettDolgozo = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresettDolgozo"));
                }
            }
        }

        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (DolgalkKijelAdatIdoadatMasolashoz d in DolgAlkRecords)
            {
                d.Kijelolt = false;
            }
        }

        private void KijelolButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (DolgalkKijelAdatIdoadatMasolashoz d in DolgAlkRecords)
            {
                d.Kijelolt = true;
            }
        }
       

        // Szűrés dolgozó név alapján:
        private void DolgozoKeresesTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Megnézzük, hogy mit kerestek:
            string keresettdolg = (sender as TextBox).Text;
            if (keresettdolg != "")
            {
                foreach (DolgalkKijelAdatIdoadatMasolashoz d in DolgAlkRecords)
                {
                    // Case-insensitive prefix match, as in the other employee pickers: "sza"
                    // matches "Szabó Éva" because both sides become "SZA". The first match in
                    // DolgozoNev order becomes current, and the scroll relies on the grid's
                    // SelectedItem following it.
                    if (d.DolgozoNev.Substring(0, Math.Min(keresettdolg.Length, d.DolgozoNev.Length)).ToUpper() == keresettdolg.ToUpper())
                    {
                        DolgAlkRecords.MoveCurrentTo(d);
                        DolgAlkListDataGrid.ScrollIntoView(DolgAlkListDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Attaches dragging once the window has loaded, so a left-button press anywhere the
            // event reaches the window moves it.
            this.MouseLeftButtonDown += (a, b) => this.DragMove();
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // When the window was opened with ShowDialog, setting DialogResult closes it and
            // returns true to the caller, who then reads the ticks.
            this.DialogResult = true;
        }

        private void MégsemButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
