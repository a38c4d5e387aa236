/*
 * Loads the DolgLevontLetilt rows for one dolgalkid and date from the data provider and shows them
 * read-only in a grid bound to this control. The constructor sets the control as its own
 * DataContext, keeps the provider and creates the backing collection, and only then calls
 * LoadDataToGrid. LoadDataToGrid wraps each row in an EditableDolgLevontLetiltRecord and publishes
 * the collection's default view through DolgLevontLetiltRecords, whose setter raises the change
 * notifications the XAML bindings need. The view is sorted ascending by Jogcimkod.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;
using System.Collections.ObjectModel;

namespace berdotnet
{
    public partial class wind_szamfejtlevontletilt : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Set only in LoadDataToGrid, from the default view of m_DolgLevontLetilts.
        /// </summary>
        private ICollectionView m_DolgLevontLetiltsView = null;
        private ObservableCollection<EditableDolgLevontLetiltRecord> m_DolgLevontLetilts;
        private berdataprovider dbclient = null;

        public wind_szamfejtlevontletilt(berdataprovider DBClient,int dolgalkid, DateTime szamfejtdat)
        {
            InitializeComponent();
            // Binding to itself lets the XAML bind directly to DolgLevontLetiltRecords and rely on
            // this class's PropertyChanged.
            this.DataContext = this;

            dbclient = DBClient;
         m_DolgLevontLetilts = new ObservableCollection<EditableDolgLevontLetiltRecord>();
            LoadDataToGrid(dolgalkid,szamfejtdat);
        }
        //*****************************************************************************
        //DolgLevontLetiltRecords-nak a modelja
        public ICollectionView DolgLevontLetiltRecords
        {
            get
            {
                return m_DolgLevontLetiltsView;
            }
            set
            {
                // Setting the view also raises VanDolgLevontLetilt, so anything bound to that name
                // is re-read whenever the list is replaced.
                m_DolgLevontLetiltsView = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgLevontLetiltRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanDolgLevontLetilt"));
                }
            }
        }
        //*****************************************************************************
        private void LoadDataToGrid(int dolgalkid, DateTime fejdatum)
        {
// Clearing first means that calling this again replaces the rows instead of appending a second
// copy.
m_DolgLevontLetilts.Clear();
            List<DolgLevontLetilt> res = dbclient.GetDolgLevontLetiltForSzamfejt(dolgalkid,fejdatum);
            foreach (DolgLevontLetilt sur in res)
            {
                EditableDolgLevontLetiltRecord rec = new EditableDolgLevontLetiltRecord(dbclient,sur);
                m_DolgLevontLetilts.Add(rec);

            }
   // GetDefaultView returns the same view for the same collection instance, so a later reload
   // reuses one view; the setter still raises the notifications.
   DolgLevontLetiltRecords = CollectionViewSource.GetDefaultView(m_DolgLevontLetilts);
            DolgLevontLetiltRecords.Refresh();
            SetOrder();
        }
        //*****************************************************************************
        private void SetOrder()
        {
   // The sort list is cleared before the key is added, so repeated calls leave exactly one
   // Jogcimkod sort instead of stacking duplicates.
   DolgLevontLetiltRecords.SortDescriptions.Clear();
            DolgLevontLetiltRecords.SortDescriptions.Add(new SortDescription("Jogcimkod", ListSortDirection.Ascending));
        }
   }
}
