/*
 * Lists the KATAErtek rows that the data provider returns for one Vallid and one period, and
 * reloads them when the period selection changes. The rows live in one ObservableCollection kept
 * for the life of the window, and KATAAdoRecords exposes its default collection view for binding.
 * Vallid is fixed at construction, and the period starts from prgvar.Aktidoszak_id.
 */
using System.Windows;
using System.ComponentModel;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.Collections.Generic;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for KATAFizetendoReszletezPopup.xaml
    /// </summary>
    public partial class KATAFizetendoReszletezPopup : Window, INotifyPropertyChanged
    {
        private ObservableCollection<KATAErtek> m_KATAAdok;

        private string m_WindowTitle = "";
        private berdataprovider dbclient = null;
        private short m_Ev;
        private ICollectionView m_KATAAdoView = null;

        private int m_Vallid;

        private string m_Cegnev;

        public event PropertyChangedEventHandler PropertyChanged;

        public KATAFizetendoReszletezPopup(berdataprovider DBClient, int Vallid)
        {
            InitializeComponent();
            dbclient = DBClient;
            // The starting period is written to the field, so no PropertyChanged is raised for Ev.
            m_Ev = prgvar.Aktidoszak_id;
            m_Vallid = Vallid;
            m_KATAAdok = new ObservableCollection<KATAErtek>();
            // The first load runs before DataContext is set, so the bindings find a filled view
            // when they attach.
            LoadDataToGrid(m_Vallid, m_Ev);
            DataContext = this;
        }

        public string WindowTitle
        {
            get
            {
                return m_WindowTitle;
            }
            set
            {
                m_WindowTitle = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public string Cegnev
        {
            get
            {
                return m_Cegnev;
            }
            set
            {
                m_Cegnev = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Cegnev"));
            }
        }

        public ICollectionView KATAAdoRecords
        {
            get
            {
                return m_KATAAdoView;
            }
            set
            {
                m_KATAAdoView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KATAAdoRecords"));
                }
            }
        }

        public short Ev
        {
            get
            {
                return m_Ev;
            }
            set
            {
                m_Ev = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Ev"));
                }
            }
        }

        public List<idoszakwidthparams> Idoszakok
        {
            get
            {
                return prgvar.idoszakok;
            }
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void comboBoxidoszak_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The reload reads m_Ev, not the event arguments, so it shows the new period only if
            // Ev was updated before this event fired.
            LoadDataToGrid(m_Vallid, m_Ev);
        }

        private void LoadDataToGrid(int vallid, short ev)
        {
            // The same collection is cleared and refilled rather than replaced, so the view built
            // on it stays valid.
            m_KATAAdok.Clear();
            List<KATAErtek> adalist = dbclient.KataAdoList(vallid, ev); 
            foreach (KATAErtek item in adalist) {
                m_KATAAdok.Add(item);
            }
            // WPF returns the same default view for the same collection, but assigning it still
            // raises PropertyChanged. Refresh reapplies any sort or filter, and MoveCurrentToFirst
            // selects the first row or leaves no current item when the list is empty.
            KATAAdoRecords = CollectionViewSource.GetDefaultView(m_KATAAdok);
            KATAAdoRecords.Refresh();
            KATAAdoRecords.MoveCurrentToFirst();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MouseLeftButtonDown += (a, b) => DragMove();
        }
    }
}
