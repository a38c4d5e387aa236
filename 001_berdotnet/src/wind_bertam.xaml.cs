/*
 * Shows the Bertam records of one DolgAlk id in one grid and the Tamtanf records of the selected
 * Bertam in a second grid, backed by ObservableCollections that are exposed to XAML as
 * ICollectionViews. LoadDataToGrid fills the upper list and picks a current item,
 * BertamDataGrid_SelectionChanged reloads the lower list for that item, and the button handlers
 * open modal popups or delete through the berdataprovider. The popup Closed handlers add new
 * records to the local lists instead of reloading them. Whenever either list or the selection
 * changes, PropertyChanged is raised by hand for the derived totals OsszesTeljesitett and
 * FennMarado, since no code recomputes them otherwise.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_bertam.xaml
    /// </summary>
    public partial class wind_bertam : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Default view over m_Bertams, replaced on every LoadDataToGrid call through the
        /// BertamRecords setter.
        /// </summary>
        ICollectionView m_BertamsView = null;

        ICollectionView m_TanfsView = null;

        /// <summary>
        /// Kept so that refreshes, reloads after delete and new records all use the id given to the
        /// constructor.
        /// </summary>
        int m_DolgAlkId = 0;
        /// <summary>
        /// Stored from the constructor, but no member of this class reads it.
        /// </summary>
        int m_AlkKapcs = 0;

        public event PropertyChangedEventHandler PropertyChanged;

        berdataprovider dbclient = null;

        int m_ErrorCount = 0;

        ObservableCollection<EditableBertamRecord> m_Bertams;

        ObservableCollection<EditableTamogatottTanfolyamRecord> m_Tanfs;

        EditableBertamRecord m_BertamRecord = null;

        /// <summary>
        /// DBClient must be usable before the constructor ends, because the first load runs from
        /// here.
        /// </summary>
        public wind_bertam(berdataprovider DBClient, int DolgAlkId, int AlkKapcs)
        {
            InitializeComponent();

            // Bindings in the XAML resolve against this control's own properties.
            this.DataContext = this;
            this.dbclient = DBClient;

            // Both collections must exist before LoadDataToGrid, which clears and refills them
            // instead of creating them.
            m_Bertams = new ObservableCollection<EditableBertamRecord>();
            m_Tanfs = new ObservableCollection<EditableTamogatottTanfolyamRecord>();

            m_DolgAlkId = DolgAlkId;
            m_AlkKapcs = AlkKapcs;
            LoadDataToGrid(DolgAlkId, null);
        }

        public ICollectionView BertamRecords
        {
            get { return m_BertamsView; }
            // There is no equality check, so each load raises the notifications again, and
            // VanBertam is refreshed together with the list.
            set
            {
                m_BertamsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BertamRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanBertam"));
                }
            }
        }

        public ICollectionView TanfRecords
        {
            get { return m_TanfsView; }
            // Besides the list, this raises VanTanf and both totals, because each of them is
            // computed from m_Tanfs.
            set
            {
                m_TanfsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("TanfRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanTanf"));
                    PropertyChanged(this, new PropertyChangedEventArgs("OsszesTeljesitett"));
                    PropertyChanged(this, new PropertyChangedEventArgs("FennMarado"));
                }
            }
        }

        public EditableBertamRecord BertamRecord
        {
            get { return m_BertamRecord; }
            set
            {
                // Returns early on the same instance, so reselecting the current record raises
                // nothing.
                if (m_BertamRecord == value) return;
                m_BertamRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BertamRecord"));
                    PropertyChanged(this, new PropertyChangedEventArgs("OsszesTeljesitett"));
                    PropertyChanged(this, new PropertyChangedEventArgs("FennMarado"));
                }
            }
        }

        public bool VanBertam
        {
            get 
            {
                if (m_Bertams == null) return false;
                return (m_Bertams.Count > 0);
            }
        }

        public bool VanTanf
        {
            get
            {
                if (m_Tanfs == null) return false;
                return (m_Tanfs.Count > 0);
            }
        }

        public bool Tarolhat
        {
            get { return (m_ErrorCount == 0); }
        }

        /// <summary>
        /// Rebuilds m_Bertams from the provider, then tries to reselect aktrec by btam_id and falls
        /// back to the first row. If the list comes back empty, it installs a blank record and
        /// empties the Tamtanf list. When a record is found, the Tamtanf list is not reloaded here;
        /// only BertamDataGrid_SelectionChanged calls LoadDataToTanfGrid.
        /// </summary>
        private void LoadDataToGrid(int DolgAlkId, EditableBertamRecord aktrec)
        {
            m_Bertams.Clear();

            List<Bertam> bertriek = dbclient.GetBertamForDolgAlk(DolgAlkId);

            foreach (Bertam bertamRec in bertriek)
            {
                EditableBertamRecord editrec = new EditableBertamRecord(dbclient, bertamRec);
                m_Bertams.Add(editrec);
            }

            BertamRecords = System.Windows.Data.CollectionViewSource.GetDefaultView(m_Bertams);

            BertamRecords.Refresh();
            
            // A null aktrec, as after a delete or a refresh with no selection, selects the first
            // row, or nothing when the list is empty.
            if (aktrec == null) BertamRecords.MoveCurrentToFirst();
            else
            {
                bool megtal = false;
                // Matching is by btam_id rather than by reference, because the reload created new
                // wrapper objects.
                foreach (EditableBertamRecord rec in BertamRecords)
                {
                    if (rec.Record.btam_id == aktrec.Record.btam_id)
                    {
                        BertamRecords.MoveCurrentTo(rec);
                        megtal = true;
                        break;
                    }
                }
                if (!megtal) BertamRecords.MoveCurrentToFirst();
            }

            if (BertamRecords.CurrentItem != null)
            {
                BertamRecord = (EditableBertamRecord)BertamRecords.CurrentItem;
            }
            else
            {
                // With no rows, FennMarado still needs a non-null BertamRecord, so a fresh record
                // bound to m_DolgAlkId is used.
                BertamRecord = new EditableBertamRecord(dbclient, m_DolgAlkId);
                m_Tanfs.Clear();
                TanfRecords = System.Windows.Data.CollectionViewSource.GetDefaultView(m_Tanfs);
            }
        }

        private void BertamDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores selection changes that leave no current item, so the previous BertamRecord
            // and Tamtanf list stay in place.
            if (m_BertamsView.CurrentItem != null)
            {
                BertamRecord = (EditableBertamRecord)BertamRecords.CurrentItem;
                LoadDataToTanfGrid(BertamRecord);
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("OsszesTeljesitett"));
                    PropertyChanged(this, new PropertyChangedEventArgs("FennMarado"));
                }
            }
        }

        /// <summary>
        /// Replaces m_Tanfs with the Tamtanf rows of aktrec.BertamId and shows them sorted by
        /// TanfNaptol in ascending order.
        /// </summary>
        private void LoadDataToTanfGrid(EditableBertamRecord aktrec)
        {
            m_Tanfs.Clear();

            List<Tamtanf> tanfriek = dbclient.GetTamTanfForBertam(aktrec.BertamId);

            foreach (Tamtanf tanfRec in tanfriek)
            {
                EditableTamogatottTanfolyamRecord editrec = new EditableTamogatottTanfolyamRecord(dbclient, tanfRec);
                m_Tanfs.Add(editrec);
            }

            TanfRecords = System.Windows.Data.CollectionViewSource.GetDefaultView(m_Tanfs);

            // Clearing first keeps repeated loads from stacking duplicate sort descriptions on the
            // same view.
            TanfRecords.SortDescriptions.Clear();
            TanfRecords.SortDescriptions.Add(new SortDescription("TanfNaptol", ListSortDirection.Ascending));
            TanfRecords.Refresh();

            TanfRecords.MoveCurrentToFirst();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (BertamRecords.CurrentItem != null)
            {
                // The popup receives the selected wrapper itself, and the Closed handler later
                // moves the selection to popup.BertamRecord.
                BertamPopup popup = new BertamPopup(dbclient, (EditableBertamRecord)BertamRecords.CurrentItem);
                popup.Owner = Window.GetWindow(this);
                popup.WindowTitle = "Bértámogatás adatainak módosítása";
                // Must be false so that BertamPopup_Closed does not add the edited record to
                // m_Bertams a second time.
                popup.BertamRecord.UjBertam = false;
                popup.Closed += new EventHandler(BertamPopup_Closed);
                popup.ShowDialog();
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (BertamRecords.CurrentItem != null)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableBertamRecord dbrec = (EditableBertamRecord)m_BertamsView.CurrentItem;

                    String msg = String.Empty;

                    // Sends the record to BertamMuv with code 2. On failure, msg, filled by
                    // reference, is appended to the error box.
                    if (!dbclient.BertamMuv(dbrec.Record, 2, ref msg))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + msg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        // After a successful call, the whole list is reloaded and the selection
                        // returns to the first row.
                        LoadDataToGrid(m_DolgAlkId, null);
                    }
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // A null current item is allowed here, and LoadDataToGrid then selects the first row.
            EditableBertamRecord editrec = (EditableBertamRecord)m_BertamsView.CurrentItem;
            LoadDataToGrid(m_DolgAlkId, editrec);
        }

        private void UjBertamButton_Click(object sender, RoutedEventArgs e)
        {
            // The new record carries m_DolgAlkId, and UjBertam = true tells the Closed handler to
            // add it to the list.
            EditableBertamRecord dbrec = new EditableBertamRecord(dbclient, m_DolgAlkId);

            dbrec.UjBertam = true;

            BertamPopup popup = new BertamPopup(dbclient, dbrec);
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "Új bértámogatás";
            popup.Closed += new EventHandler(BertamPopup_Closed);
            popup.ShowDialog();
        }

        /// <summary>
        /// Runs only after a positive DialogResult. New records are appended locally without a
        /// reload, and every accepted record becomes the current item.
        /// </summary>
        private void BertamPopup_Closed(object sender, EventArgs e)
        {
            BertamPopup popup = sender as BertamPopup;
            if (popup != null)
            {
                if (popup.DialogResult.HasValue && popup.DialogResult.Value)
                {
                    if (popup.BertamRecord.UjBertam)
                    {
                        m_Bertams.Add(popup.BertamRecord);
                        
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("BertamRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanBertam"));
                            PropertyChanged(this, new PropertyChangedEventArgs("OsszesTeljesitett"));
                            PropertyChanged(this, new PropertyChangedEventArgs("FennMarado"));
                        }
                    }

                    BertamRecords.MoveCurrentTo(popup.BertamRecord);
                }
            }
        }


        /// <summary>
        /// Sums TeljesitettOra over the loaded Tamtanf rows. DefaultIfEmpty yields a single 0 for
        /// an empty list, so the total is 0 rather than an empty sequence; rows of 8 and 12.5 give
        /// 20.5.
        /// </summary>
        public decimal OsszesTeljesitett
        {
            get
            {
                return (from t in m_Tanfs
                        select t.TeljesitettOra.Value).DefaultIfEmpty().Sum();
            }
        }


        /// <summary>
        /// KotelezoKepzesOra minus OsszesTeljesitett, for example 40 - 20.5 = 19.5. The value goes
        /// negative once the completed hours exceed the required ones.
        /// </summary>
        public decimal FennMarado
        {
            get
            {
                return (this.BertamRecord.KotelezoKepzesOra - this.OsszesTeljesitett);
            }
        }

        private void UjTanfolyamButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_BertamsView.CurrentItem != null)
            {
                // Re-reads the current Bertam so that the new Tamtanf record gets the BertamId of
                // the row actually selected.
                this.BertamRecord = (EditableBertamRecord)this.BertamRecords.CurrentItem;

                EditableTamogatottTanfolyamRecord dbrec = new EditableTamogatottTanfolyamRecord(dbclient, this.BertamRecord.BertamId);

                dbrec.UjTamtanf = true;

                TamogatottTanfolyamPopup popup = new TamogatottTanfolyamPopup(dbclient, dbrec);
                popup.Owner = Window.GetWindow(this);
                popup.WindowTitle = "Támogatott tanfolyam adatainak rögzítése";
                popup.Closed += new EventHandler(TanfPopup_Closed);
                popup.ShowDialog();
            }
        }


        /// <summary>
        /// New records are added to m_Tanfs, and the totals are raised for edits as well, because
        /// the popup may have changed TeljesitettOra.
        /// </summary>
        private void TanfPopup_Closed(object sender, EventArgs e)
        {
            TamogatottTanfolyamPopup popup = sender as TamogatottTanfolyamPopup;
            if (popup != null)          
            {
                if (popup.DialogResult.HasValue && popup.DialogResult.Value)
                {
                    if (popup.TanfRecord.UjTamtanf)
                    {
                        m_Tanfs.Add(popup.TanfRecord);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("TanfRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanTanf"));
                        }
                    }
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("OsszesTeljesitett"));
                        PropertyChanged(this, new PropertyChangedEventArgs("FennMarado"));
                    }
                }
            }
        }

        private void TamtanfModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_TanfsView.CurrentItem != null)
            {
                EditableTamogatottTanfolyamRecord dbrec = (EditableTamogatottTanfolyamRecord)this.TanfRecords.CurrentItem;

                // Cleared so that TanfPopup_Closed treats the edited record as existing and does
                // not add it again.
                dbrec.UjTamtanf = false;

                TamogatottTanfolyamPopup popup = new TamogatottTanfolyamPopup(dbclient, dbrec);
                popup.Owner = Window.GetWindow(this);
                popup.WindowTitle = "Támogatott tanfolyam adatainak módosítása";
                popup.Closed += new EventHandler(TanfPopup_Closed);
                popup.ShowDialog();
            }
        }

        private void TamtanfTorolButton_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the other handlers, this one also guards against a view that no Bertam
            // selection has created yet.
            if (m_TanfsView == null || m_TanfsView.CurrentItem == null) return;

            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                EditableTamogatottTanfolyamRecord dbrec = (EditableTamogatottTanfolyamRecord)m_TanfsView.CurrentItem;

                String msg = String.Empty;

                // Uses the same code 2 as the Bertam delete. On success, only the local row is
                // removed, without a reload from the provider.
                if (!dbclient.TamtanfMuv(dbrec.Record, 2, ref msg))
                {
                    MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + msg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    m_Tanfs.Remove(dbrec);
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("TanfRecords"));
                        PropertyChanged(this, new PropertyChangedEventArgs("VanTanf"));
                        PropertyChanged(this, new PropertyChangedEventArgs("OsszesTeljesitett"));
                        PropertyChanged(this, new PropertyChangedEventArgs("FennMarado"));
                    }
                }
            }
        }
    }
}
