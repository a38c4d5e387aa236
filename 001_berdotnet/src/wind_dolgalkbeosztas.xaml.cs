/*
 * A WPF user control that lists the DolgAlkBeoszta rows dbclient returns for one DolgAlkId and
 * lets the user add, edit, delete and reload them. The list from GetAllBeosztas is loaded once
 * into Beosztasok for binding. LoadDataToGrid refills m_Beosztass, rebinds its default view and
 * makes a row current, which BeosztasRecord then exposes to the detail area. The button handlers
 * toggle edit mode, call DolgAlkBeosztasMuv and reload, re-announcing RogzitoLatszik, which
 * depends on both the row count and InEditMode. Validation_Error counts binding errors that gate
 * the Alt+T shortcut through Tarolhat.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_dolgalkbeosztas.xaml
    /// </summary>
    public partial class wind_dolgalkbeosztas : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised by the property setters, by the button handlers for RogzitoLatszik and by
        /// Validation_Error.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// LoadDataToGrid clears and refills this same instance, so the default view obtained for
        /// it stays attached to it.
        /// </summary>
        private ObservableCollection<EditableDolgAlkBeosztasRecord> m_Beosztass = new ObservableCollection<EditableDolgAlkBeosztasRecord>();
        private ICollectionView m_BeosztasView = null;
        private int m_DolgAlkId = 0;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Net count of validation errors from bound controls; it returns to zero only when every
        /// added error has been removed again.
        /// </summary>
        private int m_ErrorCount = 0;
        private EditableDolgAlkBeosztasRecord m_BeosztasRecord = null;
        /// <summary>
        /// Filled once in the constructor and not reloaded by FrissitButton_Click.
        /// </summary>
        private List<EditableBeosztasRecord> m_Beosztasok = null;

        public wind_dolgalkbeosztas(berdataprovider DBClient, int DolgAlkId)
        {
            InitializeComponent();
            this.DataContext = this;

            dbclient = DBClient;
            m_Beosztass = new ObservableCollection<EditableDolgAlkBeosztasRecord>();

            m_DolgAlkId = DolgAlkId;
            // Beosztasok is filled before the first rows are loaded and announced.
            BeosztasokBetolt();
            LoadDataToGrid(DolgAlkId, null);
        }

        /// <summary>
        /// Has no setter and raises no notification, so bindings see whatever BeosztasokBetolt put
        /// here in the constructor.
        /// </summary>
        public List<EditableBeosztasRecord> Beosztasok
        {
            get

            { return m_Beosztasok; }
        }

        private void BeosztasokBetolt()
        {
            m_Beosztasok = new List<EditableBeosztasRecord>();
            // Each Beoszta from the provider is wrapped in an EditableBeosztasRecord in the order
            // returned.
            List<Beoszta> l = dbclient.GetAllBeosztas();
            foreach (Beoszta item in l)
            {
                m_Beosztasok.Add(new EditableBeosztasRecord(dbclient, item));
            }
        }

        public ICollectionView BeosztasRecords
        {
            get { return m_BeosztasView; }
            set
            {
                // RogzitoLatszik is announced as well, since it depends on VanBeosztas and the
                // view is set right after each refill.
                m_BeosztasView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BeosztasRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanBeosztas"));
                    PropertyChanged(this, new PropertyChangedEventArgs("BeosztasRecord"));
                    PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
                }
            }
        }

        /// <summary>
        /// The entry panel is shown when the list has rows or a record is being edited, so a new
        /// entry can be typed into an empty list. m_BeosztasRecord is null while the grid is
        /// rebuilt.
        /// </summary>
        public Boolean RogzitoLatszik
        {
            get { return VanBeosztas || (m_BeosztasRecord != null && m_BeosztasRecord.InEditMode); }
        }

        public EditableDolgAlkBeosztasRecord BeosztasRecord
        {
            get
            {
                return m_BeosztasRecord;
            }
            set
            {
                // Reference comparison; assigning the record already shown raises no notification.
                if (m_BeosztasRecord == value) return;
                m_BeosztasRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BeosztasRecord"));
                }
            }
        }

        public bool VanBeosztas
        {
            get
            {
                if (m_Beosztass == null)
                    return false;
                else
                    return m_Beosztass.Count > 0;
            }
        }

        public Boolean Tarolhat
        {
            // Gates the Alt+T shortcut; it is false whenever more errors have been added than
            // removed.
            get { return m_ErrorCount == 0; }
        }

        private void BeoasztasDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // On an empty list CurrentItem is null, so the detail record becomes null.
            BeosztasRecord = (EditableDolgAlkBeosztasRecord)BeosztasRecords.CurrentItem;
        }

        private void UjBeosztasButton_Click(object sender, RoutedEventArgs e)
        {

            // The new record is not in the grid list until a successful store reloads it.
            BeosztasRecord = new EditableDolgAlkBeosztasRecord(dbclient, m_DolgAlkId);
            BeosztasRecord.UjBesosztas = true;
            BeosztasRecord.InEditMode = true;
            BeosztasRecord.BeginEdit();
            // IsValid is called on entering edit mode; its return value is not used.
            BeosztasRecord.IsValid();
            if (PropertyChanged != null)
            {
                // The BeosztasRecord setter announces only BeosztasRecord, so RogzitoLatszik,
                // which depends on InEditMode, is announced here. Example: with an empty list
                // VanBeosztas is false, and this makes RogzitoLatszik true.
                PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
            }
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (BeosztasRecords.CurrentItem != null)
            {
                // The grid's own row object becomes the detail record and is edited in place.
                BeosztasRecord = (EditableDolgAlkBeosztasRecord)BeosztasRecords.CurrentItem;
                BeosztasRecord.UjBesosztas = false;
                BeosztasRecord.InEditMode = true;
                BeosztasRecord.BeginEdit();
                BeosztasRecord.IsValid();
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
                }
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (BeosztasRecords.CurrentItem != null)
            {
                // The row to delete also becomes the detail record before the confirmation is
                // shown.
                BeosztasRecord = (EditableDolgAlkBeosztasRecord)BeosztasRecords.CurrentItem;
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                {
                    Boolean hiba = false;
                    string hibastr = string.Empty;
                    // Operation code 2 on the same DolgAlkBeosztasMuv call used for storing; on
                    // failure hibastr holds the provider's message and the grid is kept.
                    if (!dbclient.DolgAlkBeosztasMuv(BeosztasRecord.Record, (short)2, ref hibastr))
                    {
                        hiba = true;
                    }
                    else
                    {
                        // The deleted row cannot be reselected, so the first remaining row becomes
                        // current.
                        LoadDataToGrid(m_DolgAlkId, null);
                    }
                    if (hiba)
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + System.Environment.NewLine + hibastr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        MessageBox.Show("A törlés sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    }

                }
                // Announced whether or not the user confirmed; a delete that empties the list
                // turns VanBeosztas and so RogzitoLatszik false.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // CurrentItem is null on an empty list, and LoadDataToGrid then falls back to the
            // first row.
            EditableDolgAlkBeosztasRecord aktrec = (EditableDolgAlkBeosztasRecord)m_BeosztasView.CurrentItem;
            LoadDataToGrid(m_DolgAlkId, aktrec);
        }

        /// <summary>
        /// Edit mode ends and the grid reloads only after a successful write, so after a failed
        /// store the entered values stay on screen.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string hibastr = string.Empty;

            // UjBesosztas selects MuvType.Rogzites for a record started by UjBeosztasButton_Click
            // and MuvType.Modositas for one opened by ModositButton_Click.
            if (dbclient.DolgAlkBeosztasMuv(m_BeosztasRecord.Record, m_BeosztasRecord.UjBesosztas ? (Int16)MuvType.Rogzites : (Int16)MuvType.Modositas, ref hibastr))
            {
                
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!"+ System.Environment.NewLine + hibastr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            BeosztasRecord.InEditMode = false;
            BeosztasRecord.EndEdit();
            // The reload reselects the row with the same da_beoszt_azon, else the first row.
            // RogzitoLatszik is refreshed through the BeosztasRecords setter it triggers.
            LoadDataToGrid(m_DolgAlkId, m_BeosztasRecord);

        }

        /// <summary>
        /// CancelEdit brings back the values the record had before the edit.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            BeosztasRecord.InEditMode = false;
            BeosztasRecord.CancelEdit();
            if (PropertyChanged != null)
            {
                // With an empty list, cancelling a new entry turns RogzitoLatszik false, since
                // InEditMode was cleared just before.
                PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
            }
        }

        /// <summary>
        /// With aktrec null, the first row becomes current; otherwise the row with the same
        /// da_beoszt_azon does, falling back to the first. Example: for rows with ids 3, 4 and 10,
        /// aktrec id 10 selects row 10 and aktrec id 6 selects row 3.
        /// </summary>
        private void LoadDataToGrid(int DolgAlkId, EditableDolgAlkBeosztasRecord aktrec)
        {
            m_Beosztass.Clear();
            List<DolgAlkBeoszta> l = dbclient.GetBeosztasForDolgAlk(DolgAlkId);
            foreach (DolgAlkBeoszta item in l)
            {
                EditableDolgAlkBeosztasRecord el = new EditableDolgAlkBeosztasRecord(dbclient, item);
                m_Beosztass.Add(el);
            }
            // GetDefaultView returns the same view for the same collection; the assignment raises
            // the setter's four notifications.
            BeosztasRecords = CollectionViewSource.GetDefaultView(m_Beosztass);
            BeosztasRecords.Refresh();
            if (aktrec == null)
                BeosztasRecords.MoveCurrentToFirst();
            else
            {
                Boolean isfind = false;
                foreach (EditableDolgAlkBeosztasRecord item in BeosztasRecords)
                {
                    if (item.Record.da_beoszt_azon == aktrec.Record.da_beoszt_azon)
                    {
                        BeosztasRecords.MoveCurrentTo(item);
                        isfind = true;
                        break;
                    }
                }
                if (!isfind) BeosztasRecords.MoveCurrentToFirst();
            }


            // On an empty list a blank record for m_DolgAlkId is used; it is not in edit mode, so
            // RogzitoLatszik stays false.
            if ((EditableDolgAlkBeosztasRecord)BeosztasRecords.CurrentItem != null)
            {
                BeosztasRecord = (EditableDolgAlkBeosztasRecord)BeosztasRecords.CurrentItem;
            }
            else
            {
                BeosztasRecord = new EditableDolgAlkBeosztasRecord(dbclient, m_DolgAlkId);
            }
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers must equal Alt exactly, so Ctrl+Alt combinations are ignored. With Alt
            // held, WPF reports the letter in SystemKey rather than Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        {
                            if (TarolButton.IsEnabled)
                            {
                                // Alt+T also requires Tarolhat. RaiseEvent with Button.ClickEvent
                                // runs the same Click handler a mouse click would.
                                if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                            }
                        }
                        break;
                    case Key.S:
                        {
                            if (MegsemButton.IsEnabled)
                            {
                                MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                            }
                        }
                        break;
                    case Key.J:
                        {
                            if (UjBeosztasButton.IsEnabled)
                                UjBeosztasButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjBeosztasButton));
                        }
                        break;
                    case Key.M:
                        {
                            if (ModositButton.IsEnabled)
                                ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModositButton));
                        }
                        break;
                    case Key.R:
                        {
                            if (TorolButton.IsEnabled)
                                TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
                        }
                        break;
                }
            }

        }

        /// <summary>
        /// Example: two errors added and one removed leave the count at 1, so Tarolhat stays false.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            // Tarolhat is computed on each read, so it has to be announced here for its bindings
            // to update.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }
    }
}
