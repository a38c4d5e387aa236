/*
 * A WPF control that lists the rows the data provider returns for one felbont of a letilt record,
 * sorted by FejDatum, and exposes their totals and a remaining amount for binding. The constructor
 * reads MasuttLevontOsszesen once, then LoadDataToGrid rebuilds the collection and replaces the
 * view, which raises change notification for the list and every derived total. It then applies the
 * sort and picks the current row. The refresh button reruns the load with the current row, so the
 * selection survives if that row's levont_azon still comes back.
 */
using Microsoft.Identity.Client;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media.Media3D;

namespace berdotnet
{
    public partial class wind_dolglevontletilt : UserControl, INotifyPropertyChanged
    {
        private ObservableCollection<EditableDolgLevontLetiltRecord> m_DolgLevontLetilts = null;
        private EditableDolgLetiltFelbontRecord m_LetiltFelbontRecord = null;
        private EditableDolgLetiltRecord m_LetiltRecord = null;

        public event PropertyChangedEventHandler PropertyChanged;

        #region Dependency Properties

        /// <summary>
        /// The setter raises notification for the computed properties too, because their getters
        /// raise none themselves. Without it, bindings to the totals would keep showing the values
        /// from before a reload.
        /// </summary>
        public ICollectionView DolgLevontLetiltRecords
        {
            get { return m_DolgLevontLetiltsView; }
            set
            {
                m_DolgLevontLetiltsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgLevontLetiltRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanDolgLevontLetilt"));
                    PropertyChanged(this, new PropertyChangedEventArgs("OsszesLevont"));
                    PropertyChanged(this, new PropertyChangedEventArgs("OsszesBehajtJutalek"));
                    PropertyChanged(this, new PropertyChangedEventArgs("FenmaradoOsszeg"));
                }
            }
        }

        /// <summary>
        /// Notified through the DolgLevontLetiltRecords setter, so it updates after each load.
        /// </summary>
        public bool VanDolgLevontLetilt
        {
            get
            {
                if (m_DolgLevontLetilts == null) return false;
                return m_DolgLevontLetilts.Count > 0;
            }
        }

        ICollectionView m_DolgLevontLetiltsView = null;

        #endregion

        berdataprovider dbclient = null;
        public wind_dolglevontletilt(berdataprovider DBClient, EditableDolgLetiltRecord LetiltRecord, EditableDolgLetiltFelbontRecord LetiltFelbontRecord)
        {
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;
            m_DolgLevontLetilts = new ObservableCollection<EditableDolgLevontLetiltRecord>();
            m_LetiltFelbontRecord = LetiltFelbontRecord;
            m_LetiltRecord = LetiltRecord;
            // Read only here, so a refresh does not re-read it. It is set before the first load
            // because that load notifies FenmaradoOsszeg, which reads it.
            m_MasuttLevontOsszesen = dbclient.GetDolgLetiltMasuttOsszesenForDolgLetiltFelbont(m_LetiltFelbontRecord.DolgKod, m_LetiltFelbontRecord.DolgLetiltAzon, m_LetiltFelbontRecord.FelbontAzon);

            LoadDataToGrid(m_LetiltRecord, m_LetiltFelbontRecord, null);
        }

        /// <summary>
        /// Rows are matched to aktrec by levont_azon, not by reference, because every load creates
        /// new wrapper objects. A null aktrec, or one no longer returned, selects the first row.
        /// </summary>
        void LoadDataToGrid(EditableDolgLetiltRecord letiltrec, EditableDolgLetiltFelbontRecord letiltfelbrec, EditableDolgLevontLetiltRecord aktrec)
        {
            m_DolgLevontLetilts.Clear();
            List<DolgLevontLetilt> lret = dbclient.GetDolgLevontLetiltForDolgLetiltFelbont(letiltrec.DolgKod, letiltrec.DLetiltAzon, letiltfelbrec.FelbontAzon);
            foreach (DolgLevontLetilt levlrec in lret)
            {
                EditableDolgLevontLetiltRecord x = new EditableDolgLevontLetiltRecord(dbclient, levlrec, letiltrec.Record, letiltfelbrec.Record);
                m_DolgLevontLetilts.Add(x);
            }
            // Assigning the view is what raises the notifications for the list and the totals.
            DolgLevontLetiltRecords = CollectionViewSource.GetDefaultView(m_DolgLevontLetilts);
            DolgLevontLetiltRecords.Refresh();

            // SetOrder clears the sort descriptions before adding its own, so repeated loads do
            // not stack duplicate sorts.
            SetOrder();

            if (aktrec == null)
                DolgLevontLetiltRecords.MoveCurrentToFirst();
            else
            {
                bool v = false;
                // The view is enumerated in its sorted order.
                foreach (EditableDolgLevontLetiltRecord dllrec in DolgLevontLetiltRecords)
                {
                    if (dllrec.Record.levont_azon == aktrec.Record.levont_azon)
                    {
                        DolgLevontLetiltRecords.MoveCurrentTo(dllrec);
                        v = true;
                        break;
                    }
                }
                if (!v) DolgLevontLetiltRecords.MoveCurrentToFirst();
            }
        }

        void SetOrder()
        {
            DolgLevontLetiltRecords.SortDescriptions.Clear();
            DolgLevontLetiltRecords.SortDescriptions.Add(new SortDescription("FejDatum", ListSortDirection.Ascending));          //lista növekvő sorrendbe rendezése

        }

        public EditableDolgLetiltFelbontRecord LetiltFelbontRecord
        {
            get { return m_LetiltFelbontRecord; }
        }

        /// <summary>
        /// Recomputed on every read; change notification for this and the other totals is raised
        /// whenever the rows are reloaded.
        /// </summary>
        public decimal OsszesLevont
        {
            get { return m_DolgLevontLetilts.Cast<EditableDolgLevontLetiltRecord>().Select(l => l.LevontLetilt.Value).Sum(); }
        }

        public decimal OsszesBehajtJutalek
        {
            get { return m_DolgLevontLetilts.Cast<EditableDolgLevontLetiltRecord>().Select(l => l.BehajtasiJutalek).Sum(); }
        }

        public decimal FenmaradoOsszeg
        {
            get
            {
                // A percentage-based felbont has no fixed remaining amount, so zero is returned.
                if (m_LetiltFelbontRecord.Szazalekos) return decimal.Zero;
                decimal osszeshej = 0;
                decimal osszposjutalek = 0;
                if (m_LetiltFelbontRecord.KellBehajtasiJutalek)
                {
                    // amount * p / (100 + p) is the part of a sum that is p percent on top of its
                    // base. For example, with bj_szaz 10 and 1100 deducted elsewhere, 1100 * 10 /
                    // 110 = 100 is added back.
                    osszeshej = m_MasuttLevontOsszesen * m_LetiltRecord.Record.bj_szaz.Value / (100 + m_LetiltRecord.Record.bj_szaz.Value);
                    osszposjutalek = OsszesLevont * m_LetiltRecord.Record.bj_szaz.Value / (100 + m_LetiltRecord.Record.bj_szaz.Value);
                }
                // For example, Osszeg 5000, OsszesLevont 2200, elsewhere 1100 and bj_szaz 10 give
                // 5000 - 2200 - 1100 + 200 + 100 = 2000. The result is rounded to a whole number,
                // with halves rounded away from zero, so 2000.5 becomes 2001.
                return Math.Round(m_LetiltFelbontRecord.Osszeg.Value - OsszesLevont - m_MasuttLevontOsszesen + osszposjutalek + osszeshej, 0, MidpointRounding.AwayFromZero);
            }
        }

        public decimal MasuttLevontOsszesen
        {
            get { return m_MasuttLevontOsszesen; }
        }

        decimal m_MasuttLevontOsszesen = 0;
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // On an empty list CurrentItem is null, and LoadDataToGrid then falls back to
            // selecting the first row.
            EditableDolgLevontLetiltRecord edlrec = (EditableDolgLevontLetiltRecord)m_DolgLevontLetiltsView.CurrentItem;
            LoadDataToGrid(m_LetiltRecord, m_LetiltFelbontRecord, edlrec);
        }
    }
}
