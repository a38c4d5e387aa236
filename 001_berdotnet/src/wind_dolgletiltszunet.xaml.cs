/*
 * Shows a grid of DolgLetiltSzunet rows for one DolgKod and DLetiltAzon and lets the user add,
 * edit and delete them. LoadDataToGrid fetches the rows through berdataprovider into an observable
 * list, exposes its default view sorted by LetiltSzunetKezd newest first, and restores the current
 * row after a reload. Add and edit open a DolgLetiltSzunetPopup; its Closed handler appends a
 * newly saved record or refreshes the view after an edit. Delete calls the provider with operation
 * code 2 and removes the row locally only when that succeeds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.ComponentModel;

namespace berdotnet
{
    public partial class wind_dolgletiltszunet : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing list for the grid; the view field holds the default view over this same
        /// instance.
        /// </summary>
        ObservableCollection<EditableDolgLetiltSzunetRecord> m_DolgLetiltSzunets = null;
        ICollectionView m_DolgLetiltSzunetsView = null;
        /// <summary>
        /// Keys from the constructor, reused by reloads and by each new record.
        /// </summary>
        private int m_Dolgkod = 0;
        private int m_DLetiltAzon = 0;

        private berdataprovider dbclient = null;

        public event PropertyChangedEventHandler PropertyChanged;

        public wind_dolgletiltszunet(berdataprovider DBClient, int Dolgkod, int DletiltAzon)
        {
            InitializeComponent();
            // Bindings in the XAML resolve against this control's own properties.
            this.DataContext = this;

            dbclient = DBClient;

            m_DolgLetiltSzunets = new ObservableCollection<EditableDolgLetiltSzunetRecord>();
            m_Dolgkod = Dolgkod;
            m_DLetiltAzon = DletiltAzon;
            LoadDataToGrid(Dolgkod, DletiltAzon, null);
        }


        #region BINDABLE FOR GRID
        /// <summary>
        /// The setter also raises VanDolgLetiltSzunet so the empty-grid flag re-evaluates when the
        /// view is replaced.
        /// </summary>
        public System.ComponentModel.ICollectionView DolgLetiltSzunetRecords
        {
            get
            {
                return m_DolgLetiltSzunetsView;
            }
            set
            {
                m_DolgLetiltSzunetsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgLetiltSzunetRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanDolgLetiltSzunet"));
                }
            }
        }

        /// <summary>
        /// False both before the list exists and when it has no rows.
        /// </summary>
        public bool VanDolgLetiltSzunet
        {
            get
            {
                if (m_DolgLetiltSzunets == null)
                    return false;
                else
                    return (m_DolgLetiltSzunets.Count > 0);
            }
        }
        #endregion

        #region GRID METHODS
        /// <summary>
        /// Rebuilds all rows from the provider, then reselects aktrec by lszunet_azon because
        /// reloaded rows are new objects; falls back to the first row when aktrec is null or
        /// missing.
        /// </summary>
        private void LoadDataToGrid(int Dolgkod, int DletiltAzon, EditableDolgLetiltSzunetRecord aktrec)
        {
            m_DolgLetiltSzunets.Clear();
            List<DolgLetiltSzunet> tablearecords = dbclient.GetDolgLetiltSzunetForDolgLetilt(Dolgkod, DletiltAzon);
            foreach (DolgLetiltSzunet tablearec in tablearecords)
            {
                EditableDolgLetiltSzunetRecord drec = new EditableDolgLetiltSzunetRecord(dbclient, tablearec);
                m_DolgLetiltSzunets.Add(drec);
            }
            // GetDefaultView hands back the same view for the same list instance, so each reload
            // reuses it.
            DolgLetiltSzunetRecords = CollectionViewSource.GetDefaultView(m_DolgLetiltSzunets);
            DolgLetiltSzunetRecords.Refresh();
            // Sorting precedes selection, so MoveCurrentToFirst picks the latest LetiltSzunetKezd.
            SetOrder();
            if (aktrec == null)
                DolgLetiltSzunetRecords.MoveCurrentToFirst();
            else
            {
                bool ismegvan = false;
                // Iterating the view visits rows in sorted order.
                foreach (EditableDolgLetiltSzunetRecord szRec in DolgLetiltSzunetRecords)
                {
                    if (szRec.Record.lszunet_azon == aktrec.Record.lszunet_azon)
                    {
                        DolgLetiltSzunetRecords.MoveCurrentTo(szRec);
                        ismegvan = true;
                        break;
                    }
                }
                if (!ismegvan)
                    DolgLetiltSzunetRecords.MoveCurrentToFirst();
            }
        }

        private void SetOrder()
        {
            // Cleared first so repeated reloads do not stack sort keys.
            DolgLetiltSzunetRecords.SortDescriptions.Clear();
            DolgLetiltSzunetRecords.SortDescriptions.Add(new SortDescription("LetiltSzunetKezd", ListSortDirection.Descending));
        }
        #endregion

        #region BUTTON METHODS
        private void UjDolgLetiltSzunetButton_Click(object sender, RoutedEventArgs e)
        {
            // The new record carries the two stored keys; the popup supplies the rest.
            DolgLetiltSzunetPopup pure = new DolgLetiltSzunetPopup(dbclient, new EditableDolgLetiltSzunetRecord(dbclient,m_Dolgkod,m_DLetiltAzon));
            pure.Owner = Window.GetWindow(this);
            pure.WindowTitle = "Új letiltás szüneteltetés";
            pure.DolgLetiltSzunetRecord.UjDolgLetiltSzunet = true;
            // One Closed handler serves add and edit and tells them apart by UjDolgLetiltSzunet.
            pure.Closed += DolgLetiltSzunetPopup_Closed;
            pure.ShowDialog();
        }

        private void DolgLetiltSzunetPopup_Closed(object sender, EventArgs e)
        {
            DolgLetiltSzunetPopup pure = sender as DolgLetiltSzunetPopup;
            if (pure != null)
            {
                // Unsubscribed so the closed popup is not kept referenced by this control.
                pure.Closed -= DolgLetiltSzunetPopup_Closed;
                // Only an explicit true DialogResult counts as a save; false or null leaves the
                // grid unchanged.
                if (pure.DialogResult.HasValue && pure.DialogResult.Value)
                {
                    if (pure.DolgLetiltSzunetRecord.UjDolgLetiltSzunet)
                    {
                        // The saved Record is wrapped in a fresh editable record, the same way
                        // LoadDataToGrid builds rows.
                        EditableDolgLetiltSzunetRecord add = new EditableDolgLetiltSzunetRecord(dbclient, pure.DolgLetiltSzunetRecord.Record);
                        m_DolgLetiltSzunets.Add(add);
                        DolgLetiltSzunetRecords.MoveCurrentTo(add);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("DolgLetiltSzunetRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanDolgLetiltSzunet"));
                        }
                    }
                    else
                    {
                        // The popup edited the grid's own record object, so a refresh re-sorts and
                        // redraws it.
                        DolgLetiltSzunetRecords.Refresh();
                    }
                }
            }
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Edit and delete both do nothing when no row is current.
            if (m_DolgLetiltSzunetsView.CurrentItem == null)
                return;
            DolgLetiltSzunetPopup pure = new DolgLetiltSzunetPopup(dbclient, (EditableDolgLetiltSzunetRecord)m_DolgLetiltSzunetsView.CurrentItem);
            pure.Owner = Window.GetWindow(this);
            pure.WindowTitle = "Letiltás szüneteltetés időszak módosítása";
            pure.DolgLetiltSzunetRecord.UjDolgLetiltSzunet = false;
            pure.Closed += DolgLetiltSzunetPopup_Closed;
            pure.ShowDialog();
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_DolgLetiltSzunetsView.CurrentItem == null)
                return;
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                EditableDolgLetiltSzunetRecord rec = (EditableDolgLetiltSzunetRecord)m_DolgLetiltSzunetsView.CurrentItem;
                string szoveg = string.Empty;
                // Operation code 2 is used for deletion; szoveg receives the provider's message
                // for the error box.
                if (!dbclient.DolgLetiltSzunetMuv(rec.Record, 2, ref szoveg))
                {
                    MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + szoveg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    // The row leaves the local list only after the provider call succeeds.
                    m_DolgLetiltSzunets.Remove(rec);
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("DolgLetiltSzunetRecords"));
                        PropertyChanged(this, new PropertyChangedEventArgs("VanDolgLetiltSzunet"));
                    }
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // A null CurrentItem makes the reload select the first row.
            EditableDolgLetiltSzunetRecord aktrec = (EditableDolgLetiltSzunetRecord)m_DolgLetiltSzunetsView.CurrentItem;
            LoadDataToGrid(m_Dolgkod,m_DLetiltAzon, aktrec);
        }
        #endregion
    }
}
