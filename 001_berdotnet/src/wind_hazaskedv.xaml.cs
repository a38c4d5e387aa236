/*
 * Loads the Hazaskedv records for one Dolgkod from a berdataprovider into a grid, and lets the
 * user create, modify, delete and reload them. The constructor reads the related Hozzat records
 * into Hazastarsak and then calls LoadDataToGrid. LoadDataToGrid refills m_Hazaskedvs, exposes its
 * default collection view as HazaskedvRecords and picks a current item, which becomes
 * HazaskedvRecord, the single record that the edit, store and cancel handlers act on. Successful
 * writes through HazkedvMuv trigger a reload. Validation_Error keeps a running count of binding
 * errors behind Tarolhat, and Alt shortcuts replay the clicks of enabled buttons.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections.ObjectModel;
using NumericTextBox;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_hazaskedv.xaml
    /// </summary>
    public partial class wind_hazaskedv : UserControl,INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// Backing list for the grid. LoadDataToGrid clears and refills this same instance, so the
        /// default view obtained from it stays tied to it across reloads.
        /// </summary>
        private ObservableCollection<EditableHazaskedvezRecord> m_Hazaskedvs;
        private ICollectionView m_HazaskedvsView = null;
        public ICollectionView HazaskedvRecords 
        {
            get { return m_HazaskedvsView; }
            set 
            {
                // The setter is only called from LoadDataToGrid, right after the list is refilled,
                // so it also announces VanHazaskedv (whose count just changed) and
                // HazaskedvRecord.
                m_HazaskedvsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("HazaskedvRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanHazaskedv"));
                    PropertyChanged(this, new PropertyChangedEventArgs("HazaskedvRecord"));
                };
            }
        }
        private EditableHazaskedvezRecord m_HazaskedvRecord = null;
        public EditableHazaskedvezRecord HazaskedvRecord
        {
            get { return m_HazaskedvRecord; }
            set 
            {
                // The equality check skips the notification when the grid reselects the record
                // that is already current.
                if (m_HazaskedvRecord == value) return;
                m_HazaskedvRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("HazaskedvRecord"));
                }
            }
        }

        public bool VanHazaskedv
        {
            // A null list counts as having no records, so bindings read false instead of failing.
            get { if (m_Hazaskedvs == null) return false; else return m_Hazaskedvs.Count > 0; }
        }

        private berdataprovider dbclient = null;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The key passed to every provider query and to each blank record created here.
        /// </summary>
        private int m_Dolgkod = 0;

        /// <summary>
        /// The count rises on each Added validation event and falls on each removal. Storing is
        /// allowed only while it is back at zero.
        /// </summary>
        private int m_ErrorCount = 0;
        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        private List<EditableHozzatartozoRecord> m_Hazastarsak = null;

        public List<EditableHozzatartozoRecord> Hazastarsak
        {
            get { return m_Hazastarsak; }
        }

        public bool VanHazastars
        {
            get
            {
                if (m_Hazastarsak != null)
                    return m_Hazastarsak.Count > 0;
                else
                    return false;
            }
        }
        #endregion


        public wind_hazaskedv(berdataprovider DBClient,int Dolgkod)
        {
            InitializeComponent();

            // Bindings in the XAML resolve against this control's own properties, such as
            // HazaskedvRecords and HazaskedvRecord.
            this.DataContext = this;

            dbclient = DBClient;
            m_Hazaskedvs = new ObservableCollection<EditableHazaskedvezRecord>();

            m_Dolgkod = Dolgkod;

            
            m_Hazastarsak = new List<EditableHozzatartozoRecord>();
            // The Hozzat list is filled once, here, and is not refreshed by LoadDataToGrid.
            List<Hozzat> rek2 = dbclient.GetHozzatartozoForDolg(m_Dolgkod, 3);
            foreach (Hozzat rec in rek2)
            {
                m_Hazastarsak.Add(new EditableHozzatartozoRecord(dbclient, rec));
            }
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("VanHazastars"));             
            
            // A null selection hint makes the first loaded record current.
            LoadDataToGrid(Dolgkod,null);
        }

        private void UjHazaskedvButton_Click(object sender, RoutedEventArgs e)
        {
            // The new record is assigned before the flags are set, so the change notification
            // points bindings at it before it enters edit mode.
            HazaskedvRecord = new EditableHazaskedvezRecord(dbclient,m_Dolgkod);
            HazaskedvRecord.UjHazaskedv = true;
            HazaskedvRecord.InEditMode = true;
            HazaskedvRecord.BeginEdit();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (HazaskedvRecords.CurrentItem != null)
            {
                // Edits the grid's current item in place. Nothing happens when the grid has no
                // current item.
                HazaskedvRecord = (EditableHazaskedvezRecord)HazaskedvRecords.CurrentItem;
                HazaskedvRecord.UjHazaskedv = false;
                HazaskedvRecord.InEditMode = true;
                HazaskedvRecord.BeginEdit();
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (HazaskedvRecords.CurrentItem != null)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableHazaskedvezRecord rec = (EditableHazaskedvezRecord)m_HazaskedvsView.CurrentItem;
                    string onlyinfo = string.Empty;
                    // If the provider reports failure, the grid is left untouched and the
                    // provider's onlyinfo text is appended to the error message.
                    if (!dbclient.HazkedvMuv(rec.Record, 2, ref onlyinfo))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + onlyinfo, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else
                    {
                        LoadDataToGrid(m_Dolgkod, null);
                    }
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // CurrentItem may be null here. LoadDataToGrid then falls back to the first record.
            EditableHazaskedvezRecord rec = (EditableHazaskedvezRecord)m_HazaskedvsView.CurrentItem;
            LoadDataToGrid(m_Dolgkod, rec); 
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string onlyinfo = string.Empty;
            // UjHazaskedv chooses the operation: Rogzites for a record created by the new button,
            // Modositas for one taken from the grid.
            if (dbclient.HazkedvMuv(m_HazaskedvRecord.Record, m_HazaskedvRecord.UjHazaskedv ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref onlyinfo))
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                // Edit mode ends only after a successful write. On failure the record stays
                // editable so the user can correct it and store again.
                m_HazaskedvRecord.InEditMode = false;
                m_HazaskedvRecord.EndEdit();
                // After the reload, the saved record is located again by its hkedv_azon.
                LoadDataToGrid(m_Dolgkod, m_HazaskedvRecord);
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + onlyinfo, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
    
        #region HazaskedvvData Loader
        private void LoadDataToGrid(int Dolgkod, EditableHazaskedvezRecord aktrec)
        {
            // Every reload rebuilds the wrappers from fresh provider data, so record objects from
            // earlier loads are no longer in the list.
            m_Hazaskedvs.Clear();
            List<Hazkedv> rek = dbclient.GetHazaskedvForDolg(Dolgkod);
            foreach (Hazkedv rec in rek)
            {
                EditableHazaskedvezRecord record = new EditableHazaskedvezRecord(dbclient, rec);
                m_Hazaskedvs.Add(record);
            }
            HazaskedvRecords = CollectionViewSource.GetDefaultView(m_Hazaskedvs);
            HazaskedvRecords.Refresh();
            if (aktrec == null)
                HazaskedvRecords.MoveCurrentToFirst();
            else
            {
                // Matching is done on hkedv_azon rather than by reference because aktrec comes
                // from an earlier load. For example, with a previously selected hkedv_azon of 7
                // still present after a reload, the new wrapper with id 7 becomes current. If that
                // id is gone, the first record becomes current instead.
                bool megvan = false;
                foreach (EditableHazaskedvezRecord r in HazaskedvRecords)
                {
                    if (r.Record.hkedv_azon == aktrec.Record.hkedv_azon)
                    {
                        HazaskedvRecords.MoveCurrentTo(r);
                        megvan = true;
                        break;
                    }
                }
                if (!megvan)
                    HazaskedvRecords.MoveCurrentToFirst();
            }
            // An empty list leaves CurrentItem null. In that case a blank record for m_Dolgkod is
            // assigned so HazaskedvRecord is never null after a load.
            if ((EditableHazaskedvezRecord)HazaskedvRecords.CurrentItem != null)
            {
                HazaskedvRecord = (EditableHazaskedvezRecord)HazaskedvRecords.CurrentItem;
            }
            else
            {
                HazaskedvRecord = new EditableHazaskedvezRecord(dbclient,m_Dolgkod);
            }                        
        }
        #endregion

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Edit mode is cleared first. Undoing the changes is left to the record's CancelEdit.
            m_HazaskedvRecord.InEditMode = false;
            m_HazaskedvRecord.CancelEdit();
        }

        private void HazaskedvDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {            
            // Keeps HazaskedvRecord in step with the grid's current item, and assigns null when
            // the view has none.
            HazaskedvRecord = (EditableHazaskedvezRecord)HazaskedvRecords.CurrentItem;            
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The exact equality means Alt combined with Shift or Ctrl does not trigger a
            // shortcut. While Alt is held, WPF reports the letter in SystemKey, not in Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // The store shortcut follows the button, enabled in edit mode when
                        // Tarolhat allows it.
                        if (TarolButton.IsEnabled)
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        // Each shortcut checks IsEnabled first, so the keyboard cannot start an
                        // action the disabled button would refuse. RaiseEvent runs the same Click
                        // handler the button uses.
                        if (MegsemButton.IsEnabled)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        }
                        break;
                    case Key.J:
                        if (UjHazaskedvButton.IsEnabled)
                            UjHazaskedvButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjHazaskedvButton));
                        break;
                    case Key.M:
                        if (ModositButton.IsEnabled)
                            ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModositButton));
                        break;
                    case Key.R:
                        if (TorolButton.IsEnabled)
                            TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
                        break;
                    default:
                        break;
                }
            }
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Any action other than Added lowers the count. Two errors added and one removed leave
            // 1, so Tarolhat stays false until the second error clears.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }
    }
}
