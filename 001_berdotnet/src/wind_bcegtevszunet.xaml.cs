/*
 * Lists every BcegTevSzunet record from the data provider in a grid and lets the user create,
 * edit, store and delete them. Each load wraps the records in editable objects inside an
 * observable collection and exposes its default collection view, and BcegTevSzunetRecord holds the
 * one record the edit controls work on. Before a store or delete, the provider is asked which
 * Szfej runs the change affects. The user must confirm, and after the write every affected run
 * gets fej_hibasszamfejt 10 and is saved. The grid then reloads and the selection is restored by
 * szunet_azon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using System.Windows.Controls.Primitives;
 
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_bcegtevszunet.xaml
    /// </summary>
    public partial class wind_bcegtevszunet : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Holds the editable wrappers; it is cleared and refilled on each load, so wrappers never
        /// outlive a reload.
        /// </summary>
        ObservableCollection<EditableBcegTevSzunetRecord> m_BcegTevSzunets;
        /// <summary>
        /// Default view over m_BcegTevSzunets; its CurrentItem is the row that the modify, delete
        /// and refresh buttons act on.
        /// </summary>
        private ICollectionView m_BcegTevSzunetsView = null;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Net count of validation errors reported through Validation_Error; storing is allowed
        /// only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;

        /// <summary>
        /// First date to correct, taken from the first affected run or from VanIdoadatTevSzunethez;
        /// reset to null at the start of each store and delete.
        /// </summary>
        private DateTime? m_ElsoModositandoIdoadatDatum = null;

        /// <summary>
        /// The record the edit controls work on; it can be a grid row being edited in place or a
        /// new record that is not in the collection.
        /// </summary>
        private EditableBcegTevSzunetRecord m_BcegTevSzunetRecord = null;

        public wind_bcegtevszunet(berdataprovider DBClient)
        {
            this.InitializeComponent();
            // Bindings resolve against this control's own properties, so the collection must exist
            // before LoadDataToGrid, which clears it.
            this.DataContext = this;
            dbclient = DBClient;
            m_BcegTevSzunets = new ObservableCollection<EditableBcegTevSzunetRecord>();
            LoadDataToGrid(null);
        }

        public ICollectionView BcegTevSzunetRecords
        {
            get { return m_BcegTevSzunetsView; }
            // Reassigned on every load, so VanBcegTevSzunet and BcegTevSzunetRecord are also
            // re-announced here; the row count and current item can only change through a load.
            set
            {
                m_BcegTevSzunetsView = value;
 
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BcegTevSzunetRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanBcegTevSzunet"));
                    PropertyChanged(this, new PropertyChangedEventArgs("BcegTevSzunetRecord"));
                }
            }
        }


        public EditableBcegTevSzunetRecord BcegTevSzunetRecord
        {
            get
            {
                return (m_BcegTevSzunetRecord);
            }
            set
            {
                // Setting the same instance again raises no notification.
                if (m_BcegTevSzunetRecord == value) return;

                m_BcegTevSzunetRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BcegTevSzunetRecord"));
                }
            }
        }
  

        public bool VanBcegTevSzunet
        {
            get
            {
                // Reports whether the last load returned at least one row; it is refreshed only
                // when BcegTevSzunetRecords is set.
                if (m_BcegTevSzunets == null) return false;
                else return m_BcegTevSzunets.Count > 0;
            }
        }

        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }

        private void UjBCegTevSzunetButton_Click(object sender, RoutedEventArgs e)
        {
   
            // The new record is not added to the grid; it only appears there after a successful
            // store reloads the list. Its start date defaults to today, and BeginEdit runs after
            // the defaults so that those values are included in the edit.
            BcegTevSzunetRecord = new EditableBcegTevSzunetRecord(dbclient);
            BcegTevSzunetRecord.UjSzunet = true;
            BcegTevSzunetRecord.InEditMode = true;
            BcegTevSzunetRecord.SzunetTol = DateTime.Today;
            BcegTevSzunetRecord.BeginEdit();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Edits the grid's current wrapper in place; UjSzunet false later makes the store a
            // modification and the affected-run query also passes Cache.
            if (BcegTevSzunetRecords.CurrentItem != null)
            {
                BcegTevSzunetRecord = (EditableBcegTevSzunetRecord)BcegTevSzunetRecords.CurrentItem;
                BcegTevSzunetRecord.UjSzunet = false;
                BcegTevSzunetRecord.InEditMode = true;
                BcegTevSzunetRecord.BeginEdit();

            }

        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (BcegTevSzunetRecords.CurrentItem != null)
            {
                m_ElsoModositandoIdoadatDatum = null;
                // The affected runs are looked up before any confirmation, so the first dialog can
                // list their dates.
                List<Szfej> szfejek = dbclient.VanSzfejTevSzunethez(((EditableBcegTevSzunetRecord)BcegTevSzunetRecords.CurrentItem).Record);
                bool lehext = true;
                if (szfejek != null && szfejek.Count > 0)
                {
                    string Dbhalm = string.Empty;
                    // Only one run per fej_datum is kept for the message. Three runs on two
                    // distinct dates give two dates in yyyy.MM.dd form, joined by a comma.
                    foreach (Szfej szf in szfejek.GroupBy(f => f.fej_datum).Select(g => g.First()))
                    {
                        if (Dbhalm != string.Empty) Dbhalm += ",";
                        Dbhalm += szf.fej_datum.ToString("yyyy.MM.dd");
                    }
                        lehext =  MessageBox.Show("A tevékenység szüneteltetése adatok törlése befolyásolja a következő dátummal készült számfejtéseket:" + Environment.NewLine +
                                                Dbhalm + Environment.NewLine + "Amennyiben törli a tevékenység szüneteltetése adatokat kérem frissítse az időadatokat, majd számoltassa át a fenti számfejtéseket." + Environment.NewLine +
                                                "Biztos tárolja a módosítást?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK;
                }
                // The user confirms twice when runs are affected: once about the runs, then the
                // general delete question.
                if (lehext)
                {
                    if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                    {
                        bool hiba = false;
                        // The record is the view's current item, the same row the affected runs
                        // above were looked up from.
                        EditableBcegTevSzunetRecord tevszunet = (EditableBcegTevSzunetRecord)m_BcegTevSzunetsView.CurrentItem;
                        string szHiba = string.Empty;
                        // Operation code 2 is passed for the delete. The affected runs are marked
                        // only if this write succeeds.
                        if (!dbclient.BcegTevSzunetMuv(tevszunet.Record, 2,ref szHiba))
                        {
                            hiba = true;
                        }
                        else
                        {
                            if (szfejek != null && szfejek.Count > 0)
                            {
                                // Every affected run, not just one per date, is marked with 10 and
                                // saved. The loop stops at the first failed save, so runs after it
                                // stay unmarked while earlier ones keep the mark.
                                foreach (Szfej fej in szfejek)
                                {
                                    if (!m_ElsoModositandoIdoadatDatum.HasValue)
                                    {
                                        m_ElsoModositandoIdoadatDatum = fej.fej_datum;
                                    }
                                    fej.fej_hibasszamfejt = 10;
                                    if (!dbclient.SzfejMuv(fej, 1, ref szHiba))
                                    {
                                        hiba = true;
                                        break;
                                    }
                                }
                            }
                            // Reloads with no record to restore, so the first remaining row
                            // becomes current.
                            LoadDataToGrid(null);
      
                        }
                        if (hiba)
                        {
                            // szHiba collects the text from whichever provider call failed last.
                            MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + szHiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            MessageBox.Show("A törlés sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                    }
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // Passes the current row so that the reload can select the same record again, matched
            // by szunet_azon.
            EditableBcegTevSzunetRecord aktrec = (EditableBcegTevSzunetRecord)m_BcegTevSzunetsView.CurrentItem;
            LoadDataToGrid(aktrec);
        }

        private void LoadDataToGrid(EditableBcegTevSzunetRecord aktrec)
        {
            // The wrappers are rebuilt from fresh provider data, so any edits that were not stored
            // are dropped here.
            m_BcegTevSzunets.Clear();
            List<BcegTevSzunet> lst = dbclient.GetAllBcegTevSzunet();
            foreach (BcegTevSzunet record in lst)
            {
                EditableBcegTevSzunetRecord datum = new EditableBcegTevSzunetRecord(dbclient, record);
                m_BcegTevSzunets.Add(datum);
            }

            // GetDefaultView returns the same view for the same collection, but assigning it still
            // raises the change notifications in the setter.
            BcegTevSzunetRecords = CollectionViewSource.GetDefaultView(m_BcegTevSzunets);

            BcegTevSzunetRecords.Refresh();
            if (aktrec == null) BcegTevSzunetRecords.MoveCurrentToFirst();
            else
            {
                bool vanilyen = false;
                // The wrappers are new instances after the reload, so the old row is found by
                // comparing szunet_azon, not by reference. If no row matches, the first row is
                // selected.
                foreach (EditableBcegTevSzunetRecord rec in BcegTevSzunetRecords)
                {
                    if (rec.Record.szunet_azon == aktrec.Record.szunet_azon)
                    {
                        BcegTevSzunetRecords.MoveCurrentTo(rec); vanilyen = true;
                        break;
                    }
                }
                if (!vanilyen) BcegTevSzunetRecords.MoveCurrentToFirst();
            }
 
            // An empty list leaves CurrentItem null. A blank record is used then, so the edit
            // controls always have an object to bind to.
            if ((EditableBcegTevSzunetRecord)BcegTevSzunetRecords.CurrentItem != null) {
                BcegTevSzunetRecord = (EditableBcegTevSzunetRecord)BcegTevSzunetRecords.CurrentItem;
            }
            else
            {
                BcegTevSzunetRecord = new EditableBcegTevSzunetRecord(dbclient);
            }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            m_ElsoModositandoIdoadatDatum = null;
            string hiba = string.Empty;
            bool voltHiba = false;
            List<Szfej> szfejek = null;
            // A new record is checked on its own. An existing one is checked with its Cache and
            // its Record, so that both can be taken into account.
            if (m_BcegTevSzunetRecord.UjSzunet)
            {
                szfejek = dbclient.VanSzfejTevSzunethez(m_BcegTevSzunetRecord.Record);
            }
            else
            {
                szfejek = dbclient.VanSzfejTevSzunethez(m_BcegTevSzunetRecord.Cache, m_BcegTevSzunetRecord.Record);
            }
            bool lehext = true;
            if (szfejek != null && szfejek.Count > 0)
            {
                string Dbhalm = string.Empty;
                foreach (Szfej szf in szfejek.GroupBy(f => f.fej_datum).Select(g => g.First()))
                {
                    if (Dbhalm != string.Empty) Dbhalm += ",";
                    Dbhalm += szf.fej_datum.ToString("yyyy.MM.dd");
                }
                lehext = MessageBox.Show("A tevékenység szüneteltetés adatok Ön által végre hajtott módosítása befolyásolja a következő dátummal készült számfejtéseket:" + Environment.NewLine +
                    Dbhalm + Environment.NewLine + "Amennyiben letárolja a módosításokat kérem frissítse az időadatokat, majd számoltassa át a fenti számfejtéseket." + Environment.NewLine +
                    "Biztos tárolja a módosítást?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK;
            }
            else
            {
                // When no run is affected, VanIdoadatTevSzunethez can still return a date. That
                // only shows a warning and never cancels the store.
                if (m_BcegTevSzunetRecord.UjSzunet)
                {
                    m_ElsoModositandoIdoadatDatum = dbclient.VanIdoadatTevSzunethez(m_BcegTevSzunetRecord.Record);
                }
                else
                {
                    m_ElsoModositandoIdoadatDatum = dbclient.VanIdoadatTevSzunethez(m_BcegTevSzunetRecord.Cache, m_BcegTevSzunetRecord.Record);
                }
                if (m_ElsoModositandoIdoadatDatum != null)
                {
                    MessageBox.Show("A tevékenység szüneteltetés adatok Ön által végre hajtott módosítása befolyásolja az időadatokat, miután letárolta a tevékenység szüneteltetés adatokat, kérem korrigálja az időadatokat is.", "Figyelmeztetés",
                        MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            if (lehext)
            {
                string szHiba = string.Empty;
                // The MuvType value picks insert or update from UjSzunet. Only if this write
                // succeeds are the runs marked, edit mode ended and the grid reloaded.
                if (dbclient.BcegTevSzunetMuv(m_BcegTevSzunetRecord.Record, m_BcegTevSzunetRecord.UjSzunet ? (short)MuvType.Rogzites : (short)MuvType.Modositas,ref szHiba))
                {
                    if (szfejek != null && szfejek.Count > 0)
                    {
                        foreach (Szfej fej in szfejek)
                        {
                            if (!m_ElsoModositandoIdoadatDatum.HasValue)
                            {
                                m_ElsoModositandoIdoadatDatum = fej.fej_datum;
                            }
                            fej.fej_hibasszamfejt = 10;
                            if (!dbclient.SzfejMuv(fej, 1, ref hiba))
                            {
                                voltHiba = true;
                                break;
                            }
                        }
                    }
                    m_BcegTevSzunetRecord.InEditMode = false;
                    m_BcegTevSzunetRecord.EndEdit();
                    // Reloading with the stored record reselects its row by szunet_azon. If no row
                    // matches, the first row is selected.
                    LoadDataToGrid(m_BcegTevSzunetRecord);
                }
                else 
                {
                    // A failed write leaves the record in edit mode with its changes, so the user
                    // can correct them and try again.
                    voltHiba = true;
                }
                if (!voltHiba)
                {
                    MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                else
                {
                    // szHiba holds the text from the record write, and hiba holds the text from
                    // the run saves. Both are shown together because either one may be filled.
                    MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + szHiba + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // The flag is cleared before CancelEdit, which is the same order the store uses with
            // EndEdit.
            m_BcegTevSzunetRecord.InEditMode = false;
            m_BcegTevSzunetRecord.CancelEdit();
        }




        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each Added increments and each Removed decrements. For example, two errors raised
            // and one cleared leave 1, so Tarolhat stays false until the second one clears.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
            else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // While Alt is held, WPF reports the key in SystemKey instead of Key. The exact
            // comparison means Ctrl+Alt+T does not match.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Raising Click on the button runs TarolButton_Click the same way as a
                        // mouse click, but only while there are no validation errors.
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, TarolButton));
                        break;
                }
            }
        }

        private void BcegTevSzunetDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps the edit controls on the grid's current row. If no row is current, this sets
            // the record to null.
            BcegTevSzunetRecord = (EditableBcegTevSzunetRecord)BcegTevSzunetRecords.CurrentItem;
        }


    }
}
