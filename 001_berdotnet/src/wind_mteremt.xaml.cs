/*
 * Shows the records that the data provider returns for one id (m_DolgAlkId) in a grid, and lets
 * the user add, edit, delete and save them. LoadDataToGrid rebuilds the shared collection, rebinds
 * the view and picks the current record. The button handlers put MteremtRecord into edit mode or
 * send it to MteremtMuv with an operation code, then reload. Binding validation errors are counted
 * to decide whether saving is allowed, and Alt key shortcuts raise the same clicks as the buttons.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace berdotnet
{
    public partial class wind_mteremt : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Backing list for the grid. It is cleared and refilled in place, so the view always wraps
        /// this same instance.
        /// </summary>
        private ObservableCollection<EditableMteremtRecord> m_Mteremts;
        /// <summary>
        /// View over m_Mteremts whose current item drives the selection and the edit panel. It is
        /// reassigned on every load.
        /// </summary>
        private ICollectionView m_MteremtsView = null;
        private int m_DolgAlkId = 0;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Number of binding validation errors currently reported. Tarolhat is true only while this
        /// is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private List<string> m_Jarasok=new List<string>();
        /// <summary>
        /// Record shown in the editor. It is either the grid's current item or a blank record that
        /// is not in the list.
        /// </summary>
        private EditableMteremtRecord m_MteremtRecord = null;
        
        public wind_mteremt(berdataprovider DBClient,int DolgAlkId)
        {
            InitializeComponent();
            // Binding to itself lets the XAML bind directly to the properties of this control.
            this.DataContext = this;
            dbclient = DBClient;
            m_Mteremts = new ObservableCollection<EditableMteremtRecord>();
            // This must be set before the load, because an empty result makes LoadDataToGrid build
            // a blank record from m_DolgAlkId.
            m_DolgAlkId = DolgAlkId;
            LoadDataToGrid(DolgAlkId,null);
            JarasComboTolt();
        }
        
        public ICollectionView MteremtRecords
        {
            get { return m_MteremtsView; }
            // VanMteremt and RogzitoLatszik are computed values that raise no notification of
            // their own, so replacing the view re-announces them here together with the selected
            // record.
            set
            {
                m_MteremtsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("MteremtRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanMteremt"));
                    PropertyChanged(this, new PropertyChangedEventArgs("MteremtRecord"));
                    PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
                }
            }
        }
        public bool RogzitoLatszik
        {
            get
            {
                // The editor is visible when there are records or the current record is being
                // edited. This lets a new record on an empty list still show the editor.
                return (VanMteremt == true || (m_MteremtRecord != null && m_MteremtRecord.InEditMode == true));
            }
        }
        public EditableMteremtRecord MteremtRecord
        {
            get
            {
                return m_MteremtRecord;
            }
            set
            {
                // Assigning the same value raises no notification. This setter never announces
                // RogzitoLatszik, so handlers that change InEditMode raise it themselves.
                if (m_MteremtRecord == value)
                    return;
                m_MteremtRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("MteremtRecord"));
                }
            }
        }
        public bool VanMteremt
        {
            get
            {
                if (m_Mteremts == null)
                    return false;
                return (m_Mteremts.Count > 0);
            }
        }
        public bool Tarolhat
        {
            get
            {
                return (m_ErrorCount == 0);
            }
        }
         
        private void MteremtDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Takes the view's current item instead of the event's added items. The cast yields
            // null when nothing is current.
            MteremtRecord = (EditableMteremtRecord)MteremtRecords.CurrentItem;
        }

        private void UjMteremtButton_Click(object sender, RoutedEventArgs e)
        {
            // The new record only knows the id. It is not added to m_Mteremts and appears in the
            // grid only after a save reloads the list.
            MteremtRecord = new EditableMteremtRecord(dbclient, m_DolgAlkId);
            JarasComboTolt();
            MteremtRecord.UjMteremt = true;
            MteremtRecord.InEditMode = true;
            // BeginEdit is called before the user changes anything, so that MegsemButton_Click can
            // undo the edit with CancelEdit.
            MteremtRecord.BeginEdit();
            // The result is discarded; the call is made only for whatever it does on the record.
            MteremtRecord.IsValid();
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
            }

        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Without a current item the button does nothing.
            if (MteremtRecords.CurrentItem != null)
            {
                MteremtRecord = (EditableMteremtRecord)MteremtRecords.CurrentItem;
                JarasComboTolt();
                MteremtRecord.UjMteremt = false;
                MteremtRecord.InEditMode = true;
                MteremtRecord.BeginEdit();
                MteremtRecord.IsValid();
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
                }
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (MteremtRecords.CurrentItem != null)
            {
                MteremtRecord = (EditableMteremtRecord)MteremtRecords.CurrentItem;
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                {
                    bool hiba = false;
                    string message = string.Empty;
                    // Operation code 2 is passed for deletion. On failure the provider's text
                    // arrives in message and is shown to the user.
                    if (!dbclient.MteremtMuv(MteremtRecord.Record, (short)2, ref message))
                    {
                        hiba = true;
                    }
                    else
                    {
                        // Passing null reloads with the first remaining record selected.
                        LoadDataToGrid(m_DolgAlkId, null);
                    }
                    if (hiba)
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + message, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        MessageBox.Show("A törlés sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
                // Raised whether or not the user confirmed the deletion.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // The current record is kept so the reload can reselect it by mt_id.
            EditableMteremtRecord rec_akt = (EditableMteremtRecord)m_MteremtsView.CurrentItem;
            LoadDataToGrid(m_DolgAlkId, rec_akt);
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string message = string.Empty;
            // Code 0 is sent for a record created with the new button and 1 for an edited existing
            // one. The edit is closed and the grid reloaded only after a successful save.
            if (dbclient.MteremtMuv(m_MteremtRecord.Record, m_MteremtRecord.UjMteremt ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref message))
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!"+Environment.NewLine+message, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // Reached only after a successful save. The reload reselects the saved record by
            // mt_id, or the first record if none matches, and setting the view re-announces
            // RogzitoLatszik.
            m_MteremtRecord.InEditMode = false;
            m_MteremtRecord.EndEdit();
            LoadDataToGrid(m_DolgAlkId, m_MteremtRecord);
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // CancelEdit restores the state saved by BeginEdit. A cancelled new record stays as
            // MteremtRecord but is never added to the list.
            m_MteremtRecord.InEditMode = false;
            m_MteremtRecord.CancelEdit();
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
            }
        }

        private void LoadDataToGrid(int DolgAlkId,EditableMteremtRecord aktrec)
        {
            // The same collection is refilled, so GetDefaultView below returns the view bound to
            // it, and assigning MteremtRecords re-raises the dependent notifications.
            m_Mteremts.Clear();
            List<Mteremt> mteremtek = dbclient.GetMteremtForDolgAlk(DolgAlkId);
            foreach (Mteremt rec in mteremtek)
            {
                EditableMteremtRecord e = new EditableMteremtRecord(dbclient, rec);
                m_Mteremts.Add(e);
            }
            MteremtRecords = CollectionViewSource.GetDefaultView(m_Mteremts);
            MteremtRecords.Refresh();
            // Example: with aktrec holding mt_id 7 and loaded ids 5, 7 and 9, record 7 becomes
            // current. If 7 is gone, 5 is chosen. With no rows, nothing becomes current.
            if (aktrec == null)
                MteremtRecords.MoveCurrentToFirst();
            else
            {
                bool van = false;
                // Walks the items in the view's order and stops at the first one with a matching
                // mt_id.
                foreach (EditableMteremtRecord rec in MteremtRecords)
                {
                    if (rec.Record.mt_id == aktrec.Record.mt_id)
                    {
                        MteremtRecords.MoveCurrentTo(rec);
                        van = true;
                        break;
                    }
                }
                if (!van)
                    MteremtRecords.MoveCurrentToFirst();
            }
            if ((EditableMteremtRecord)MteremtRecords.CurrentItem != null)
            {
                MteremtRecord = (EditableMteremtRecord)MteremtRecords.CurrentItem;
            }
            else
            {
                // An empty list still leaves a non-null record, built for m_DolgAlkId, for the
                // editor to bind to.
                MteremtRecord = new EditableMteremtRecord(dbclient, m_DolgAlkId); 
            }
        }
        private void UserControl_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Modifiers must equal Alt exactly, so Alt combined with Shift or Ctrl is ignored.
            // With Alt held, WPF reports the letter in SystemKey rather than Key.
            if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {                    
                    case System.Windows.Input.Key.T:
                        // Alt+T saves only when the button is enabled and there are no validation
                        // errors. The other shortcuts check only IsEnabled.
                        if (TarolButton.IsEnabled)
                        {
                            if (Tarolhat)
                                TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent,TarolButton));
                        }
                        break;
                    case System.Windows.Input.Key.S:
                        if (MegsemButton.IsEnabled)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        }
                        break;
                    case System.Windows.Input.Key.J:
                        if (UjMteremtButton.IsEnabled)
                            UjMteremtButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjMteremtButton));
                        break;
                    case System.Windows.Input.Key.M:
                        if (ModositButton.IsEnabled)
                            ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModositButton));
                        break;
                    case System.Windows.Input.Key.R:
                        if (TorolButton.IsEnabled)
                            TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
                        break;
                }
            }
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Added errors increment the count and any other action decrements it, so the count
            // stays right only if each added error is later reported as removed.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// Values offered in the combo. JarasComboTolt refills this same list instance rather than
        /// assigning a new one.
        /// </summary>
        public List<string> Jarasok
        {
            get { return m_Jarasok; }
            set
            {
                m_Jarasok = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Jarasok"));
            }
        }

        public bool JarasComboTolt()
        {
            // The list is emptied first, so when the provider returns null or no items, the combo
            // ends up empty and false is returned.
            Jarasok.Clear();
            bool ok = false;
            List<string> vallalatok = dbclient.GetAllJaras();
            if (vallalatok != null)
            {
                if (vallalatok.Count > 0)
                {
                    foreach (string s in vallalatok)
                    {
                        Jarasok.Add(s);
                    }
                    ok = true;
                }
                
            }
            // True only if at least one value was loaded. The calls in this control ignore it.
            return ok;
        }


    }
}
