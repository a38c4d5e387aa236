/*
 * Shows, edits and stores the qualification records of one employee, identified by the key given
 * to the constructor, in a grid bound to this control as its own DataContext. LoadDataToGrid
 * fetches the rows from the data provider, wraps each in an editable record, and exposes them
 * through the default collection view. It then picks the current row, which DolgSzakkRecord
 * mirrors as the record being shown or edited. The New and Modify buttons call BeginEdit, Store
 * writes through DolgSzakkMuv and reloads, and Cancel calls CancelEdit. A second control supplies
 * the list of qualifications for a popup whose pick sets SzakkAzon on the edited record, and a
 * validation error count decides whether storing is allowed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity.Validation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;

namespace berdotnet
{
    public partial class wind_dolgszakk : System.Windows.Controls.UserControl, INotifyPropertyChanged, IDisposable
    {

        /// <summary>
        /// Raised by hand for each bound property; Dispose sets it to null, which drops every
        /// subscriber at once.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        System.ComponentModel.ICollectionView m_DolgSzakksView = null;
        /// <summary>
        /// Created once in the constructor and only cleared and refilled afterwards, so the
        /// collection view built over it keeps tracking the same instance.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<EditableDolgozoSzakkepzettsegRecord> m_DolgSzakks;
        /// <summary>
        /// Employee key from the constructor; used for every reload and for each new blank record.
        /// </summary>
        Int32 m_Dolgkod = 0;
        berdataprovider dbclient = null;
        /// <summary>
        /// Count of validation errors currently reported by bindings; Tarolhat is true only while
        /// it is zero.
        /// </summary>
        Int32 m_ErrorCount = 0;
        Boolean m_SzakkPopupVisible = false;
        wind_szakk szakkwind = null;
        /// <summary>
        /// Either a row of the list or a new record that is not in m_DolgSzakks until it is stored
        /// and reloaded.
        /// </summary>
        EditableDolgozoSzakkepzettsegRecord m_DolgSzakkRecord = null;
        System.Windows.Window wsz;
        Boolean disposed = false;

        /// <summary>
        /// Order matters: dbclient must be set before szakkwind is created and before
        /// LoadDataToGrid, and m_DolgSzakks must exist before LoadDataToGrid clears it.
        /// </summary>
        public wind_dolgszakk(berdataprovider DBClient, Int32 Dolgkod)
        {
            InitializeComponent();
            this.DataContext = this;

            dbclient = DBClient;
            szakkwind = new wind_szakk(dbclient);

            m_DolgSzakks = new System.Collections.ObjectModel.ObservableCollection<EditableDolgozoSzakkepzettsegRecord>();
            m_Dolgkod = Dolgkod;
            LoadDataToGrid(Dolgkod, null);

            szakkwind.SzakkListDataGrid.MouseDoubleClick += new MouseButtonEventHandler(SzakkListDataGrid_MouseDoubleClick);

            this.Loaded += new RoutedEventHandler(wind_dolgszakk_Loaded);
            // An application-wide subscription that closes the popup when the app loses focus;
            // Dispose removes it, otherwise the application keeps this control alive.
            Application.Current.Deactivated += new EventHandler(Current_Deactivated);
        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void wind_dolgszakk_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= new RoutedEventHandler(wind_dolgszakk_Loaded);
        }

        /// <summary>
        /// The setter also notifies VanDolgSzakk and DolgSzakkRecord, because both can change with
        /// a reload and have no notification of their own there.
        /// </summary>
        public ICollectionView DolgSzakkRecords
        {
            get { return m_DolgSzakksView; }
            set
            {
                m_DolgSzakksView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgSzakkRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanDolgSzakk"));
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgSzakkRecord"));
                }
            }
        }

        public EditableDolgozoSzakkepzettsegRecord DolgSzakkRecord
        {
            get
            {
                return m_DolgSzakkRecord;
            }
            set
            {
                if (m_DolgSzakkRecord == value) return;
                m_DolgSzakkRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgSzakkRecord"));
                }
            }
        }

        /// <summary>
        /// Computed from the collection count, so bindings see a new value only when the
        /// DolgSzakkRecords setter raises its name.
        /// </summary>
        public bool VanDolgSzakk
        {
            get
            {
                if (m_DolgSzakks == null) return false;
                return m_DolgSzakks.Count > 0;
            }
        }

        public Boolean Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }

        void DolgSzakkListDataGrid_SelectionChanged(Object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Takes the view's CurrentItem rather than the event arguments; when the list is empty
            // this sets DolgSzakkRecord to null.
            DolgSzakkRecord = (EditableDolgozoSzakkepzettsegRecord)DolgSzakkRecords.CurrentItem;
        }

        private void UjDolgSzakkButton_Click(object sender, RoutedEventArgs e)
        {
            // The new record is not added to the list; UjDolgSzak = true makes TarolButton_Click
            // insert rather than update.
            DolgSzakkRecord = new EditableDolgozoSzakkepzettsegRecord(dbclient, m_Dolgkod);
            DolgSzakkRecord.UjDolgSzak = true;
            DolgSzakkRecord.InEditMode = true;
            DolgSzakkRecord.BeginEdit();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (DolgSzakkRecords.CurrentItem != null)
            {
                // Edits the list row in place; BeginEdit lets MegsemButton_Click restore its
                // values through CancelEdit.
                DolgSzakkRecord = (EditableDolgozoSzakkepzettsegRecord)DolgSzakkRecords.CurrentItem;
                DolgSzakkRecord.UjDolgSzak = false;
                DolgSzakkRecord.InEditMode = true;
                DolgSzakkRecord.BeginEdit();
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (DolgSzakkRecords.CurrentItem != null)
            {
                if (System.Windows.MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableDolgozoSzakkepzettsegRecord ROSTERmodRecord = (EditableDolgozoSzakkepzettsegRecord)m_DolgSzakksView.CurrentItem;
                    string Uzenet = string.Empty;
                    // On success the reload passes null, so the first remaining row becomes
                    // current; on failure Uzenet carries the provider's message.
                    if (!dbclient.DolgSzakkMuv(ROSTERmodRecord.Record, 2, ref Uzenet))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + Uzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        LoadDataToGrid(m_Dolgkod, null);
                    }
                }
            }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string Uzenet = string.Empty;

            // The operation is chosen from UjDolgSzak: Rogzites for a new record, Modositas for an
            // existing one; Uzenet is filled by reference on failure.
            if (dbclient.DolgSzakkMuv(m_DolgSzakkRecord.Record, m_DolgSzakkRecord.UjDolgSzak ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref Uzenet))
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                m_DolgSzakkRecord.InEditMode = false;
                m_DolgSzakkRecord.EndEdit();

                // The record is passed so the reload can reselect it by value; on failure the
                // record stays in edit mode for correction.
                LoadDataToGrid(m_Dolgkod, m_DolgSzakkRecord);
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + Uzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            m_DolgSzakkRecord.InEditMode = false;
            m_DolgSzakkRecord.CancelEdit();
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // Remembers the current row so that the same row is current again after the reload; if
            // nothing is current it is null and the first row is chosen.
            EditableDolgozoSzakkepzettsegRecord KivalasztottRecord = (EditableDolgozoSzakkepzettsegRecord)m_DolgSzakksView.CurrentItem;
            LoadDataToGrid(m_Dolgkod, KivalasztottRecord);
        }

        private void LoadDataToGrid(Int32 Dolgkod, EditableDolgozoSzakkepzettsegRecord aktrec)
        {
            m_DolgSzakks.Clear();

            List<BDolgszak> qry = dbclient.GetDolgSzakkForDolg(Dolgkod);

            foreach (BDolgszak adatrekord in qry)
            {
                // Each reload builds new wrapper objects, so earlier instances are no longer in
                // the list; that is why reselection compares key values, not references.
                EditableDolgozoSzakkepzettsegRecord Dolgkepzrec = new EditableDolgozoSzakkepzettsegRecord(dbclient, adatrekord);
                m_DolgSzakks.Add(Dolgkepzrec);
            }

            // Assigning through the property raises the notifications even when the same default
            // view instance comes back.
            DolgSzakkRecords = System.Windows.Data.CollectionViewSource.GetDefaultView(m_DolgSzakks);
            DolgSzakkRecords.Refresh();

            if (aktrec == null) DolgSzakkRecords.MoveCurrentToFirst();
            else
            {
                Boolean HaTalalt = false;
                foreach (EditableDolgozoSzakkepzettsegRecord Rec in DolgSzakkRecords)
                {
                    // Example: aktrec has szakk_azon 5 and a given dolgszak_datum; the first row
                    // with both equal becomes current, and if no row matches, for instance because
                    // it was deleted elsewhere, the first row is used.
                    if ((Rec.Record.szakk_azon == aktrec.Record.szakk_azon) && (Rec.Record.dolgszak_datum == aktrec.Record.dolgszak_datum))
                    {
                        DolgSzakkRecords.MoveCurrentTo(Rec);
                        HaTalalt = true;
                        break;
                    }
                }
                if (!HaTalalt) DolgSzakkRecords.MoveCurrentToFirst();
            }

            //Ha esetleg üres lenne a gridünk, akkor a CurrentItem null-lá válik, innentől a hibaüzenetek elkerülése végett pótolnunk kell!
            if ((EditableDolgozoSzakkepzettsegRecord)DolgSzakkRecords.CurrentItem != null)
            {
                DolgSzakkRecord = (EditableDolgozoSzakkepzettsegRecord)DolgSzakkRecords.CurrentItem;
            }
            else
            {
                // This placeholder is not added to m_DolgSzakks, so VanDolgSzakk still reports
                // false.
                DolgSzakkRecord = new EditableDolgozoSzakkepzettsegRecord(dbclient, m_Dolgkod);
            }
        }

        /// <summary>
        /// Set true when the qualification text box gets focus; set false on a pick, on Cancel, on
        /// Escape, when another field gets focus, and when the app is deactivated.
        /// </summary>
        public Boolean SzakkPopupVisible
        {
            get
            {
                return m_SzakkPopupVisible;
            }
            set
            {
                if (m_SzakkPopupVisible == value) return;
                m_SzakkPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("SzakkPopupVisible"));
            }
        }

        private void SzakkListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SzakkVisszaAd();
        }

        private void SzakkVisszaAd()
        {
            // If no qualification is current, nothing changes and the popup stays open.
            if (szakkwind.SzakkRecords.CurrentItem != null)
            {
                // Only the key is copied onto the edited record.
                DolgSzakkRecord.SzakkAzon = ((EditableSzakkepzettsegRecord)szakkwind.SzakkRecords.CurrentItem).SzakkAzon;
                SzakkPopupVisible = false;
            }
        }

        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            SzakkVisszaAd();
        }

        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            SzakkPopupVisible = false;
        }

        private void tbSzakk_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Guards against the null left by an empty list's selection change.
            if (DolgSzakkRecord != null)
            {
                szakkwind.Keresett = DolgSzakkRecord.SzakkNev;
            }
        }

        private void tbSzakk_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((Key.Return == e.Key) || (Key.Tab == e.Key))
            {
                // Enter or Tab accepts the highlighted qualification only when a name has been
                // typed; the key is not marked handled, so Tab still moves focus.
                if (!string.IsNullOrWhiteSpace(DolgSzakkRecord.SzakkNev)) SzakkVisszaAd();

            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    SzakkPopupVisible = false;
                }
            }
        }

        private void tbSzakk_GotFocus(object sender, RoutedEventArgs e)
        {
            // Closes every popup first, so only this one is open afterwards.
            OsszesPopupLetilt();
            SzakkPopupVisible = true;
        }

        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void DatePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void OsszesPopupLetilt()
        {
            SzakkPopupVisible = false;
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Requires Alt with no other modifier, so Alt+Shift+T does nothing; with Alt held, WPF
            // reports the letter in SystemKey, not in Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // The Tárol shortcut checks Tarolhat, which means no validation errors,
                        // and the button's IsEnabled, so outside edit mode it does not store.
                        if (Tarolhat && TarolButton.IsEnabled) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        if (MegsemButton.IsEnabled)
                        {
                            // Raising ClickEvent runs the same handler as a mouse click, and the
                            // IsEnabled check keeps the enabled state set in XAML.
                            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        }
                        break;
                    case Key.J:
                        if (UjDolgSzakkButton.IsEnabled) UjDolgSzakkButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjDolgSzakkButton));
                        break;
                    case Key.M:
                        if (ModositButton.IsEnabled) ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModositButton));
                        break;
                    case Key.R:
                        if (TorolButton.IsEnabled) TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
                        break;
                }
            }
        }

        private void Validation_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            // Any action other than Added counts as a removal. Example: two invalid fields give 2,
            // fixing one gives 1, and Tarolhat stays false until 0.
            if (e.Action == ValidationErrorEventAction.Added)
                this.m_ErrorCount++;
            else
                this.m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        public void Dispose()
        {
            // A repeated call returns at the disposed guard, so the detach steps below run once.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
            }
            // Detaching from szakkwind's grid and from the application event removes references
            // that longer-lived objects hold to this control.
            szakkwind.SzakkListDataGrid.MouseDoubleClick -= new MouseButtonEventHandler(SzakkListDataGrid_MouseDoubleClick);
            szakkwind = null;

            PropertyChanged = null;
            this.PreviewKeyDown -= new KeyEventHandler(UserControl_PreviewKeyDown);

            Application.Current.Deactivated -= new EventHandler(Current_Deactivated);
            disposed = true;
        }
    }
}
