/*
 * Lists the housing-support items tied to one employee entry in a payroll run, for display only.
 * The constructor takes the entry id and payroll date, loads the matching rows from the provider,
 * and exposes them through a bound collection view.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Data;
using System.ComponentModel;
using System.Collections.ObjectModel;


namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_lakhatasszamfejteshez.xaml
    /// </summary>
    public partial class wind_lakhatasszamfejteshez : UserControl, INotifyPropertyChanged
    {
        ICollectionView m_SzfejLakhatasView = null;
        ObservableCollection<EditableSzfejLakhatasRecord> m_SzfejLakhatas;
        /// <summary>
        /// Provider used only to read the payroll housing rows.
        /// </summary>
        berdataprovider dbclient = null;
        /// <summary>
        /// Initializes a new instance of the wind_lakhatasszamfejteshez class.
        /// </summary>
        public wind_lakhatasszamfejteshez(berdataprovider DBClient, int dolgalkid, DateTime szamfejtdat)
        {
            InitializeComponent();
            // Binding to the control itself makes SzfejLakhatasRecords available to the XAML.
            this.DataContext = this;
            dbclient = DBClient;
            // The list is created before loading because LoadDataToGrid clears it first.
            m_SzfejLakhatas = new ObservableCollection<EditableSzfejLakhatasRecord>();
            LoadDataToGrid(dolgalkid, szamfejtdat);
        }

        #region Facebinding fuggveny
        public ICollectionView SzfejLakhatasRecords
        {
            get { return m_SzfejLakhatasView; }
            set
            {
                m_SzfejLakhatasView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzfejLakhatasRecords"));
                }
            }
        }

        #endregion

        /// <summary>
        /// Az adatbazisbol betolti az adatokat az adott dolgozo szamfejtesben levo aktualis sorahoz
        /// </summary>
        private void LoadDataToGrid(int dolgalkid, DateTime fejdatum)
        {
            m_SzfejLakhatas.Clear();

            // Rows come from the provider for the given entry id and payroll date.
            List<SzfejLakhata> list = dbclient.GetSzfejLakhatasForSzamfejt(dolgalkid, fejdatum);
            
            foreach (SzfejLakhata l in list)
            {
                EditableSzfejLakhatasRecord newrec = new EditableSzfejLakhatasRecord(dbclient, l);
                m_SzfejLakhatas.Add(newrec);
            }
            // No sort is set, so rows appear in the order the provider returned them.
            SzfejLakhatasRecords = CollectionViewSource.GetDefaultView(m_SzfejLakhatas);
            SzfejLakhatasRecords.Refresh();
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
