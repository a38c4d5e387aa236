/*
 * Shows the earlier payroll entries for one employee and date so the user can pick one. The picked
 * row is available to the caller through SzfejElozoRecord after the dialog closes. The constructor
 * loads the rows through GetElozmenyForSzamfejt, wraps each in MarkableSzamfejtElozmenyRecord,
 * selects the first and copies it into SzfejElozoRecord. Grid selection changes keep that property
 * in step with the view's current item. The choose and cancel buttons close the dialog with
 * DialogResult true or false.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;

namespace berdotnet
{
    public partial class SzamfejtElozmenyValaszt : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        public event PropertyChangedEventHandler PropertyChanged;

        berdataprovider dbclient = null;

        private ObservableCollection<MarkableSzamfejtElozmenyRecord> m_Elozmenys;
        private ICollectionView m_ElozmenysView = null;

        private int m_DolgAlkId = 0;
        private DateTime m_FejDatum;

        /// <summary>
        /// Stays null when the list is empty; otherwise it holds the last non-null current row.
        /// </summary>
        private MarkableSzamfejtElozmenyRecord m_SzfejElozoRecord = null;
        
        public SzamfejtElozmenyValaszt(berdataprovider DBClient, int dolgalkid, DateTime fejdat)
        {
            InitializeComponent();
            DataContext = this;

            dbclient = DBClient;

            m_Elozmenys = new ObservableCollection<MarkableSzamfejtElozmenyRecord>();
            m_DolgAlkId = dolgalkid;
            m_FejDatum = fejdat;

            LoadDataToGrid(dolgalkid, fejdat);
        }

        public System.ComponentModel.ICollectionView ElozmenyRecords
        {
            get { return m_ElozmenysView; }
            set
            {
                m_ElozmenysView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ElozmenyRecords"));
                }
            }
        }

        public MarkableSzamfejtElozmenyRecord SzfejElozoRecord
        {
            get { return m_SzfejElozoRecord; }
            set
            {
                // Compares references and skips the notification when the same record is assigned
                // again.
                if (m_SzfejElozoRecord == value) return;

                m_SzfejElozoRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzfejElozoRecord"));
                }
            }
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        private void KivalButton_Click(object sender, RoutedEventArgs e)
        {
            // A true result tells the caller to read SzfejElozoRecord.
            DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // A false result closes the dialog as cancelled, and SzfejElozoRecord keeps its last
            // value.
            DialogResult = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Left-clicking on any part of the window that does not handle the event itself starts
            // a window drag.
            MouseLeftButtonDown += (a, b) => this.DragMove();
        }

        private void LoadDataToGrid(int DolgAlkId, DateTime FejDat)
        {
            // Clearing first keeps a repeated load from appending duplicates.
            m_Elozmenys.Clear();

            List<Szfej_elozo> elozmenys = dbclient.GetElozmenyForSzamfejt(DolgAlkId, FejDat);

            foreach (Szfej_elozo curRow in elozmenys)
            {
                MarkableSzamfejtElozmenyRecord sz = new MarkableSzamfejtElozmenyRecord(curRow);
                m_Elozmenys.Add(sz);
            }

            ElozmenyRecords = CollectionViewSource.GetDefaultView(m_Elozmenys);
            ElozmenyRecords.Refresh();
            ElozmenyRecords.MoveCurrentToFirst();

            // With no rows, CurrentItem is null and SzfejElozoRecord stays null.
            if ((MarkableSzamfejtElozmenyRecord)ElozmenyRecords.CurrentItem != null)
            {
                SzfejElozoRecord = (MarkableSzamfejtElozmenyRecord)ElozmenyRecords.CurrentItem;
            }
        }

        private void SzamfejtElozmenyDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reads the view's current item rather than the event arguments; when it is null, the
            // previous choice is kept instead of cleared.
            if ((MarkableSzamfejtElozmenyRecord)ElozmenyRecords.CurrentItem != null)
            {
                SzfejElozoRecord = (MarkableSzamfejtElozmenyRecord)ElozmenyRecords.CurrentItem;
            }
        }
    }
}
