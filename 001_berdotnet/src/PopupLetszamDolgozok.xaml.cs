/*
 * Lists the workers belonging to one EditableLetszamNaptarRecord in a movable window. The
 * constructor stores the data provider and the calendar record, then LoadDataToGrid asks the
 * provider for the workers named by the record's Dolgozok. Each result is wrapped in a
 * MarkableDolgozoRecord built with the same provider and published through DolgozoRecords as the
 * collection's default view. Closing sets DialogResult to true.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
namespace berdotnet
{
    /// <summary>
    /// Interaction logic for PopupLetszamDolgozok.xaml
    /// </summary>
    public partial class PopupLetszamDolgozok : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        private EditableLetszamNaptarRecord m_NapRecord = null;
        private berdataprovider dbclient = null;
        private ObservableCollection<MarkableDolgozoRecord> m_Dolgozos;
        private ICollectionView m_DolgozosView = null;
        public event PropertyChangedEventHandler PropertyChanged;

        public PopupLetszamDolgozok(berdataprovider DBClient, EditableLetszamNaptarRecord naptarrec)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_NapRecord = naptarrec;
            m_Dolgozos = new ObservableCollection<MarkableDolgozoRecord>();

            // Both constructor arguments must be set before this call, because loading
            // dereferences the provider and the record's Dolgozok.
            LoadDataToGrid();
        }


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += delegate { DragMove(); };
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

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog and reports true to the
            // caller.
            DialogResult = true;
        }
        public ICollectionView DolgozoRecords
        {
            get
            {
                return (m_DolgozosView);
            }

            set
            {
                m_DolgozosView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgozoRecords"));
                }
            }
        }

        private void LoadDataToGrid()
        {
            // Clearing first means a repeated load replaces the list instead of appending to it.
            m_Dolgozos.Clear();

            List<DolgozoKijelolAdat> dollist = dbclient.GetAllDolgozoForDolgList(m_NapRecord.Dolgozok);
            foreach (DolgozoKijelolAdat dolgrek in dollist)
            {
                MarkableDolgozoRecord record = new MarkableDolgozoRecord(dbclient, dolgrek);
                m_Dolgozos.Add(record);
            };
            // Assigning through the property raises the DolgozoRecords change, so the grid picks
            // up the view.
            DolgozoRecords = CollectionViewSource.GetDefaultView(m_Dolgozos);
        }

    }
}
