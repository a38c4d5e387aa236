/*
 * Lists Cimlet records from the berdataprovider in a grid sorted by CimletErtek in descending
 * order, and handles adding, modifying and deleting them. The constructor wraps every record in an
 * EditableCimletRecord inside an ObservableCollection. CimletRecords exposes that collection's
 * default view, and the modify and delete buttons act on the view's current item. New and modified
 * records go through a CimletPopup dialog, whose Closed handler updates the collection or view;
 * deletions call the provider directly. Wherever the record count may change, CimletRecords and
 * VanCimlet are raised together so bindings on both update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Collections.ObjectModel;

namespace berdotnet
{
    public partial class wind_CimletParam : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing store for the grid; adding or removing items here is what the view and VanCimlet
        /// reflect.
        /// </summary>
        private ObservableCollection<EditableCimletRecord> m_Cimlets;
        public event PropertyChangedEventHandler PropertyChanged;

        private ICollectionView m_CimletsView = null;
       
        private berdataprovider dbclient = null;

        public wind_CimletParam(berdataprovider DBClient)
        {            
            this.InitializeComponent();            
            // Bindings in the XAML resolve against this control's own properties, such as
            // CimletRecords and VanCimlet.
            this.DataContext = this;
            dbclient = DBClient;
            m_Cimlets = new ObservableCollection<EditableCimletRecord>();
            LoadDataToGrid(null);
        }


        public ICollectionView CimletRecords
        {
            get
            {
                return m_CimletsView;
            }
            set
            {
                m_CimletsView = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("CimletRecords"));

                    // VanCimlet is computed from the collection count and has no notification of
                    // its own, so it is raised together with the view.
                    this.PropertyChanged(this, new PropertyChangedEventArgs("VanCimlet"));
                }
            }
        }

        public bool VanCimlet
        {
            get
            {
                if (m_Cimlets == null) return false;

                return m_Cimlets.Count > 0;
            }
        }

        /// <summary>
        /// Rebuilds the list from the provider and makes current the record whose CimletErtek
        /// equals aktrec's; with null or no match the first row becomes current. Matching is by
        /// value because every record object is newly created.
        /// </summary>
        private void LoadDataToGrid(EditableCimletRecord aktrec)
        {
            m_Cimlets.Clear();
            List<Cimlet> cimletek = dbclient.GetAllCimlet();
            foreach (Cimlet c in cimletek)
            {
                EditableCimletRecord ecr = new EditableCimletRecord(dbclient, c);
                m_Cimlets.Add(ecr);
            }
            // GetDefaultView returns the same view for the same collection, so this assignment
            // mainly raises notifications. The sort is cleared before being added so repeated
            // loads do not stack duplicate sort descriptions.
            CimletRecords = CollectionViewSource.GetDefaultView(m_Cimlets);
            CimletRecords.SortDescriptions.Clear();
            // Example: values 5000, 20000 and 10000 show as 20000, 10000, 5000.
            CimletRecords.SortDescriptions.Add(new SortDescription("CimletErtek", ListSortDirection.Descending));
            CimletRecords.Refresh();
            if (aktrec == null)
                CimletRecords.MoveCurrentToFirst();
            else
            {
                bool talalt = false;
                foreach (EditableCimletRecord ecr in CimletRecords)
                {
                    if (ecr.CimletErtek == aktrec.CimletErtek)
                    {
                        CimletRecords.MoveCurrentTo(ecr);
                        talalt = true;
                        break;
                    }
                }
                if (!talalt)
                    CimletRecords.MoveCurrentToFirst();
            }
                

        }       

        private void UjCimletButton_Click(object sender, RoutedEventArgs e)
        {
            
            // The popup gets a fresh record, and UjCimlet tells the close handler to add it rather
            // than only refresh.
            CimletPopup cp = new CimletPopup(dbclient, new EditableCimletRecord(dbclient));
            cp.Owner = Window.GetWindow(this);
            cp.WindowTitle = "Új címlet";
            cp.CimletRecord.UjCimlet = true;
            cp.Closed += cimletPopup_Closed;
            cp.ShowDialog();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_CimletsView.CurrentItem != null)
            {
                CimletPopup cp = new CimletPopup(dbclient,(EditableCimletRecord)m_CimletsView.CurrentItem);
                cp.Owner = Window.GetWindow(this);
                cp.WindowTitle = "Címlet módosítás";
                cp.CimletRecord.UjCimlet = false;
                cp.Closed += cimletPopup_Closed;
                cp.ShowDialog();
            }
        }

        /// <summary>
        /// Only a dialog closed with DialogResult true changes the list; false or null leaves it as
        /// it was. The handler detaches itself so the closed popup holds no reference back to this
        /// control.
        /// </summary>
        private void cimletPopup_Closed(object sender, EventArgs e)
        {
            CimletPopup cimprop = sender as CimletPopup;
            if (cimprop != null)
            {
                cimprop.Closed -= cimletPopup_Closed;

                if (cimprop.DialogResult.HasValue && cimprop.DialogResult.Value)
                {
                    if (cimprop.CimletRecord.UjCimlet)
                    {
                        // A new wrapper is built from the popup's Record and added; the sorted
                        // view places it by CimletErtek, and MoveCurrentTo selects it.
                        EditableCimletRecord ecr = new EditableCimletRecord(dbclient, cimprop.CimletRecord.Record);
                        this.m_Cimlets.Add(ecr);
                        this.CimletRecords.MoveCurrentTo(ecr);
                        if (this.PropertyChanged != null)
                        {
                            this.PropertyChanged(this, new PropertyChangedEventArgs("CimletRecords"));
                            this.PropertyChanged(this, new PropertyChangedEventArgs("VanCimlet"));
                        }
                    }
                    else
                    {
                        // After an edit, Refresh re-applies the descending sort so a changed value
                        // moves to its new place.
                        this.CimletRecords.Refresh();
                    }
                }
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {         
            if (m_CimletsView.CurrentItem != null)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableCimletRecord ecr = (EditableCimletRecord)m_CimletsView.CurrentItem;
                    string hiba = string.Empty;
                    // On failure the provider returns false and leaves its message in hiba, which
                    // is shown to the user; the record is removed from the collection only on
                    // success.
                    if (!dbclient.CimletMuv(ecr.Record,2,ref hiba))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" +Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else
                    {
                        m_Cimlets.Remove(ecr);
                        if (this.PropertyChanged != null)
                        {
                            this.PropertyChanged(this, new PropertyChangedEventArgs("CimletRecords"));
                            this.PropertyChanged(this, new PropertyChangedEventArgs("VanCimlet"));
                        }
                    }
                }
            }
        }

    }
}
