/*
 * A WPF user control that lists the DaIdokeret rows dbclient returns for one DolgAlkId and lets
 * the user add, edit, delete and reload them. LoadDataToGrid refills m_DaIdokerets, rebinds its
 * default collection view and picks a current row. The grid selection and the button handlers then
 * expose that row, or a fresh record, as DaIdokeretRecord for the detail bindings. Edits are
 * bracketed by BeginEdit and EndEdit or CancelEdit, and storing or deleting goes through dbclient
 * before a reload. Validation_Error counts binding errors so Tarolhat can gate the Alt+T shortcut,
 * and Dispose drops subscribers and the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_daidokeret.xaml
    /// </summary>
    public partial class wind_daidokeret : UserControl, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Raised by the property setters and by Validation_Error; Dispose sets it to null so no
        /// later change reaches bound views.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// LoadDataToGrid clears and refills this same instance rather than replacing it, so the
        /// default view obtained for it stays tied to it. Dispose clears and nulls it, after which
        /// VanDaIdokeret reports false.
        /// </summary>
        private ObservableCollection<EditableDolgozoIdokeretRecord> m_DaIdokerets = new ObservableCollection<EditableDolgozoIdokeretRecord>();
        private ICollectionView m_DaIdokeretsView = null;
        private int m_DolgAlkId = 0;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Net count of validation errors reported by bound controls; it returns to zero only when
        /// every added error has been removed again.
        /// </summary>
        private int m_ErrorCount = 0;
        /// <summary>
        /// Either the grid's current row or a new record made for m_DolgAlkId; the detail area and
        /// the store, cancel and edit handlers all work on this one.
        /// </summary>
        private EditableDolgozoIdokeretRecord m_DaIdokeretRecord = null;
        /// <summary>
        /// Set by Dispose(bool) so a second call returns at once.
        /// </summary>
        private bool disposed = false;

        public wind_daidokeret(berdataprovider DBClient, int DolgAlkId)
        {
            InitializeComponent();
            // Makes this control's public properties the source for the XAML bindings.
            this.DataContext = this;

            dbclient = DBClient;
            m_DaIdokerets = new ObservableCollection<EditableDolgozoIdokeretRecord>();

            m_DolgAlkId = DolgAlkId;
            // With no record to reselect, the first row, if any, becomes current.
            LoadDataToGrid(DolgAlkId, null);
        }

        public ICollectionView DaIdokeretRecords
        {
            get { return m_DaIdokeretsView; }
            // VanDaIdokeret and DaIdokeretRecord are announced too, because the view is set right
            // after a refill in LoadDataToGrid. This is how a changed row count reaches the UI.
            set
            {
                m_DaIdokeretsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DaIdokeretRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanDaIdokeret"));
                    PropertyChanged(this, new PropertyChangedEventArgs("DaIdokeretRecord"));
                }
            }
        }

        public EditableDolgozoIdokeretRecord DaIdokeretRecord
        {
            get
            {
                return m_DaIdokeretRecord;
            }
            set
            {
                // Reference comparison, so assigning the record already shown raises no
                // notification.
                if (m_DaIdokeretRecord == value) return;
                m_DaIdokeretRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DaIdokeretRecord"));
                }
            }
        }

        public bool VanDaIdokeret
        {
            get {
                if (m_DaIdokerets == null)
                    return false;
                else
                    return m_DaIdokerets.Count > 0; 
            }
        }


        /// <summary>
        /// Gates the Alt+T shortcut; it is false whenever Validation_Error has counted more added
        /// than removed errors.
        /// </summary>
        public Boolean Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        private void UjDaIdokeretButton_Click(object sender, RoutedEventArgs e)
        {

            // The new record is not in the grid list; it appears there only after a successful
            // store reloads the grid.
            DaIdokeretRecord = new EditableDolgozoIdokeretRecord(dbclient,m_DolgAlkId);
            // TarolButton_Click reads this flag to choose between MuvType.Rogzites and
            // MuvType.Modositas.
            DaIdokeretRecord.UjDaIdokeret = true;
            DaIdokeretRecord.InEditMode = true;
            // BeginEdit is paired with EndEdit in TarolButton_Click or CancelEdit in
            // MegsemButton_Click.
            DaIdokeretRecord.BeginEdit();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (DaIdokeretRecords.CurrentItem != null)
            {
                // The grid's own row object becomes the detail record, so the edit is made on the
                // list item itself.
                DaIdokeretRecord = (EditableDolgozoIdokeretRecord)DaIdokeretRecords.CurrentItem;
                DaIdokeretRecord.UjDaIdokeret = false;
                DaIdokeretRecord.InEditMode = true;
                DaIdokeretRecord.BeginEdit();
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (DaIdokeretRecords.CurrentItem != null)
            {

                // Nothing is checked or deleted unless the user answers OK.
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                {
                    Boolean hiba = false;
                    // Read from the view's current item, the same one tested above;
                    // DaIdokeretRecord is left unchanged.
                    EditableDolgozoIdokeretRecord akt = (EditableDolgozoIdokeretRecord)m_DaIdokeretsView.CurrentItem;
                    string hibastr = string.Empty;

                    // Deletion is refused while dbclient reports time data for this DolgAlkId
                    // between KeretKezd and KeretVeg. This check passes 1 as its last argument,
                    // where storing passes 0.
                    if (dbclient.IdoadatExist(akt.DolgAlkId, akt.KeretKezd, akt.KeretVeg, (Int16)1))
                    {
                        hibastr = "A munkaidőkeret időszakként meghatározott időszakra már rögzített a dolgozóhoz időadatokat. Ha törölni szeretné a munkaidőidőkeret időszakot, előbb törölje a munkaidőkeretes időadatokat.";
                        hiba = true;
                    }
                    else
                    {
                        // Uses the same DaIdokeretMuv call as storing, with operation code 2. On
                        // failure hibastr carries the provider's message and the grid is not
                        // reloaded.
                        if (!dbclient.DaIdokeretMuv(akt.Record, (short)2, ref hibastr))
                        {
                            hiba = true;
                        }
                        else
                        {
                            // A deleted row cannot be reselected, so the first remaining row
                            // becomes current.
                            LoadDataToGrid(m_DolgAlkId, null);
                        }
                    }
                    // The refusal above and a provider failure both end in the same error box,
                    // with hibastr appended on a new line.
                    if (hiba)
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + System.Environment.NewLine + hibastr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        MessageBox.Show("A törlés sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            }
        }

        /// <summary>
        /// The check and the write both use the detail record m_DaIdokeretRecord, not the grid's
        /// current item.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string hibastr = string.Empty;
            Boolean hiba = false;

            // When dbclient reports time data for the record's interval with argument 0, hibastr
            // is set and no write is made.
            if (dbclient.IdoadatExist(m_DaIdokeretRecord.DolgAlkId, m_DaIdokeretRecord.KeretKezd, m_DaIdokeretRecord.KeretVeg, (Int16)0))
            {
                hibastr = "A munkaidőkeret időszakként meghatározott időszakra már rögzített a dolgozóhoz időadatokat. Ha munkaidőidőkeretessé szeretné tenni a dolgozót, előbb törölje a nem munkaidőkeretes időadatokat.";
                hiba = true;
            }

            if (!hiba)
            {
                // UjDaIdokeret selects MuvType.Rogzites for a record started by
                // UjDaIdokeretButton_Click and MuvType.Modositas for one opened by
                // ModositButton_Click.
                if (dbclient.DaIdokeretMuv(m_DaIdokeretRecord.Record, m_DaIdokeretRecord.UjDaIdokeret ? (Int16)MuvType.Rogzites : (Int16)MuvType.Modositas, ref hibastr))
                {
                    m_DaIdokeretRecord.InEditMode = false;
                    // Edit mode is closed only on success; after a failure the record stays in
                    // edit mode with the entered values so the store can be retried.
                    m_DaIdokeretRecord.EndEdit();

                    // Passing the stored record makes LoadDataToGrid reselect the row with the
                    // same daidokeretid; if no row matches, the first row becomes current.
                    LoadDataToGrid(m_DolgAlkId, m_DaIdokeretRecord);
                }
                else
                {
                    hiba = true;
                }
            }

            if (!hiba)
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + System.Environment.NewLine + hibastr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Only leaves edit mode and reverts through CancelEdit; the grid is not reloaded.
            m_DaIdokeretRecord.InEditMode = false;
            m_DaIdokeretRecord.CancelEdit();

        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // CurrentItem is null on an empty list, and LoadDataToGrid then falls back to the
            // first row.
            EditableDolgozoIdokeretRecord aktrec = (EditableDolgozoIdokeretRecord)m_DaIdokeretsView.CurrentItem;
            LoadDataToGrid(m_DolgAlkId, aktrec);
        }

        /// <summary>
        /// With aktrec null, the first row becomes current; otherwise the row with the same
        /// daidokeretid does, falling back to the first. Example: for rows with ids 5, 8 and 9,
        /// aktrec id 8 makes row 8 current and aktrec id 7 makes row 5 current.
        /// </summary>
        private void LoadDataToGrid(int DolgAlkId, EditableDolgozoIdokeretRecord aktrec)
        {
            m_DaIdokerets.Clear();
            List<DaIdokeret> l = dbclient.GetDaIdokeretForDolgAlk(DolgAlkId);
            foreach (DaIdokeret item in l)
            {
                EditableDolgozoIdokeretRecord dael = new EditableDolgozoIdokeretRecord(dbclient, item);
                m_DaIdokerets.Add(dael);
            }
            // GetDefaultView returns the same view for the same collection, so this assignment
            // mostly serves to raise the setter's notifications.
            DaIdokeretRecords = CollectionViewSource.GetDefaultView(m_DaIdokerets);
            DaIdokeretRecords.Refresh();
            if (aktrec == null)
                DaIdokeretRecords.MoveCurrentToFirst();
            else
            {
                Boolean isfind = false;
                foreach (EditableDolgozoIdokeretRecord item in DaIdokeretRecords)
                {
                    if (item.Record.daidokeretid == aktrec.Record.daidokeretid)
                    {
                        DaIdokeretRecords.MoveCurrentTo(item);
                        isfind = true;
                        break;
                    }
                }
                if (!isfind) DaIdokeretRecords.MoveCurrentToFirst();
            }


            // On an empty list CurrentItem is null, and a blank record for m_DolgAlkId takes its
            // place so the detail bindings still have a source.
            if ((EditableDolgozoIdokeretRecord)DaIdokeretRecords.CurrentItem  != null)
            {
                DaIdokeretRecord = (EditableDolgozoIdokeretRecord)DaIdokeretRecords.CurrentItem;
            }
            else
            {
                DaIdokeretRecord = new EditableDolgozoIdokeretRecord(dbclient, m_DolgAlkId);
            }
        }

        /// <summary>
        /// Modifiers must equal Alt exactly, so Ctrl+Alt combinations are ignored. With Alt held,
        /// WPF reports the letter in SystemKey rather than Key.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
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
                            if (UjDaIdokeretButton.IsEnabled)
                                UjDaIdokeretButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjDaIdokeretButton));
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
        /// Example: two errors added and one removed leave the count at 1, so Tarolhat stays false
        /// until the last one is removed.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            // Tarolhat is computed on each read, so it has to be announced here for bindings on it
            // to update.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        public void Dispose()
        {
            Dispose(true);
            // All cleanup is done by Dispose(true), so finalization is suppressed.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {

            }
            // From here on m_DaIdokerets is null and VanDaIdokeret returns false, so the control
            // is not to be loaded again after disposal.
            PropertyChanged = null;
            this.PreviewKeyDown -= UserControl_PreviewKeyDown;
            m_DaIdokerets.Clear();
            m_DaIdokerets = null;
            disposed = true;
        }

        private void DaIdokeretDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps the detail record in step with the grid's current row; on an empty list this
            // sets it to null.
            DaIdokeretRecord = (EditableDolgozoIdokeretRecord)DaIdokeretRecords.CurrentItem;
        }
    }
}
