/*
 * Hosts a WPF user control that lists Cegonkent records from berdataprovider in a sorted grid and
 * lets the user add, edit, delete and refresh them. LoadDataToGrid refills the
 * ObservableCollection from the provider, wraps it in the default ICollectionView, sorts it and
 * restores the current item. CegOnkentesRecord holds the record bound to the detail fields, and
 * the buttons drive its BeginEdit, EndEdit and CancelEdit calls around saving through
 * CegOnkentesMuv. An embedded wind_onkentes list sits in a popup so the user can copy an
 * OnkentesAzon into the edited record. Validation errors are counted to gate saving, and Dispose
 * detaches the window, application and child-grid handlers attached in the constructor and on
 * Loaded.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Windows.Markup;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_cegonkent.xaml
    /// </summary>
    public partial class wind_cegonkent : UserControl, INotifyPropertyChanged, IDisposable, IComponentConnector
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Backing list for every row in the grid; LoadDataToGrid clears and refills this same
        /// instance, and VanCegOnkentes reads its count.
        /// </summary>
        private ObservableCollection<EditableCegOnkentRecord> m_CegOnkentesek;
        /// <summary>
        /// Default view over m_CegOnkentesek; it carries the sort order and the current item that
        /// the Modosit, Torol and Frissit handlers read.
        /// </summary>
        private System.ComponentModel.ICollectionView m_CegOnkentesView = null;

        private berdataprovider dbclient = null;
        /// <summary>
        /// Number of live binding validation errors, kept by Validation_Error; Tarolhat is true
        /// only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private string m_Keresett = string.Empty;
        private bool m_OnkentPopupVisible = false;
        /// <summary>
        /// Child list control placed into stOnkent; its current item supplies the OnkentesAzon
        /// copied into the edited record.
        /// </summary>
        private wind_onkentes onkwind = null;
        /// <summary>
        /// Record bound to the detail fields: either the view's current row or a fresh one made for
        /// a new entry or an empty list.
        /// </summary>
        private EditableCegOnkentRecord m_CegOnkentesRecord = null;

        private bool disposed = false;

        /// <summary>
        /// Hosting window, found on the first Loaded and kept so Dispose can detach the position
        /// and size handlers.
        /// </summary>
        Window wo;

        public wind_cegonkent(berdataprovider DBClient)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;

            // The child list gets the same provider and has its type combo filled before it is
            // placed into stOnkent.
            onkwind = new wind_onkentes(dbclient);
            onkwind.OnkentesTipusComboTolt();

            m_CegOnkentesek = new ObservableCollection<EditableCegOnkentRecord>();

            // The grid is filled before the child is attached, so CegOnkentesRecords and
            // CegOnkentesRecord are set from construction on.
            LoadDataToGrid(null);
            stOnkent.Children.Add(onkwind);
            onkwind.OnkentesListDataGrid.MouseDoubleClick += OnkentesListDataGrid_MouseDoubleClick;

            this.Loaded += wind_onkentes_Loaded;
            // Closes the popup whenever the application loses activation; Dispose removes this
            // handler because Application.Current outlives the control.
            Application.Current.Deactivated += Current_Deactivated;
        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }

        void wind_onkentes_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes at once so the window handlers are attached only on the first load.
            this.Loaded -= wind_onkentes_Loaded;

            // Window.GetWindow returns null when the control is not hosted in a window, and then
            // no handlers are attached.
            wo = Window.GetWindow(tbOnkentesNev);

            if (wo != null)
            {
                wo.LocationChanged += wo_LocationChanged;
                wo.SizeChanged += wo_SizeChanged;
            }
        }

        private void wo_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A Popup does not follow its target when the window resizes; changing
            // HorizontalOffset and setting it back makes it recompute its position without a
            // visible shift.
            double horizOffset = this.popupOnkent.HorizontalOffset;
            this.popupOnkent.HorizontalOffset = horizOffset + .01;
            this.popupOnkent.HorizontalOffset = horizOffset;
        }

        private void wo_LocationChanged(object sender, EventArgs e)
        {
            // Same nudge as wo_SizeChanged, run when the window is moved.
            double horizOffset = this.popupOnkent.HorizontalOffset;
            this.popupOnkent.HorizontalOffset = horizOffset + .01;
            this.popupOnkent.HorizontalOffset = horizOffset;
        }

        public System.ComponentModel.ICollectionView CegOnkentesRecords
        {
            get
            {
                return m_CegOnkentesView;
            }
            set
            {
                m_CegOnkentesView = value;
                // Replacing the view also raises VanCegOnkentes and CegOnkentesRecord, so bindings
                // on the list's count and on the selected record refresh together.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("CegOnkentesRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanCegOnkentes"));
                    PropertyChanged(this, new PropertyChangedEventArgs("CegOnkentesRecord"));
                }
            }
        }

        public string Keresett
        {
            get
            {
                return m_Keresett;
            }
            set
            {
                m_Keresett = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
                }
            }
        }

        public string KeresSzoveg
        {
            get
            {
                return "Keresés a pénztár nevére";
            }
        }

        private void SetOrder()
        {
            // Clearing first keeps repeated calls from stacking duplicate sort keys; rows order by
            // OnkentesTipus, then OnkentesNev.
            CegOnkentesRecords.SortDescriptions.Clear();
            CegOnkentesRecords.SortDescriptions.Add(new System.ComponentModel.SortDescription("OnkentesTipus", System.ComponentModel.ListSortDirection.Ascending));
            CegOnkentesRecords.SortDescriptions.Add(new System.ComponentModel.SortDescription("OnkentesNev", System.ComponentModel.ListSortDirection.Ascending));
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string szoveg = (sender as TextBox).Text;
            // Empty text leaves the current row as it is.
            if (szoveg != "")
            {
                foreach (EditableCegOnkentRecord record in CegOnkentesRecords)
                {
                    // Case-insensitive prefix match on the first min(text, name) characters, taken
                    // in the view's sort order; typing "ab" matches "ABC", but a name "A" shorter
                    // than the text is compared whole and fails.
                    if (record.OnkentesNev.Substring(0, Math.Min(szoveg.Length, record.OnkentesNev.Length)).ToUpper() == szoveg.ToUpper())
                    {
                        CegOnkentesRecords.MoveCurrentTo(record);
                        CegOnkentesDataGrid.ScrollIntoView(CegOnkentesDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }

        public EditableCegOnkentRecord CegOnkentesRecord
        {
            get
            {
                return m_CegOnkentesRecord;
            }
            set
            {
                // Assigning the same instance raises nothing, so an unchanged selection causes no
                // extra notifications.
                if (m_CegOnkentesRecord == value) return;
                m_CegOnkentesRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("CegOnkentesRecord"));
                }
            }
        }

        public bool VanCegOnkentes
        {
            get
            {
                // Also false while the list is null, as it is after Dispose.
                if (m_CegOnkentesek == null) return false;
                else return m_CegOnkentesek.Count > 0;
            }
        }
        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }


        private void UjCegOnkentesButton_Click(object sender, RoutedEventArgs e)
        {
            // A new record starts with UjCegOnkent set, which makes TarolButton_Click send
            // MuvType.Rogzites instead of MuvType.Modositas.
            CegOnkentesRecord = new EditableCegOnkentRecord(dbclient);
            CegOnkentesRecord.UjCegOnkent = true;
            CegOnkentesRecord.InEditMode = true;
            CegOnkentesRecord.BeginEdit();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // With no current row, as when the list is empty, the button does nothing.
            if (CegOnkentesRecords.CurrentItem != null)
            {
                // Edits the list's own row object, not a new one, with UjCegOnkent cleared so
                // saving sends MuvType.Modositas.
                CegOnkentesRecord = (EditableCegOnkentRecord)CegOnkentesRecords.CurrentItem;
                CegOnkentesRecord.UjCegOnkent = false;
                CegOnkentesRecord.InEditMode = true;
                CegOnkentesRecord.BeginEdit();
            }

        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (CegOnkentesRecords.CurrentItem != null)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    // The record is read from the view after the dialog closes; the provider gets
                    // operation code 2, and on failure its hibauzenet text is shown.
                    EditableCegOnkentRecord rekord = (EditableCegOnkentRecord)this.m_CegOnkentesView.CurrentItem;
                    string hibauzenet = string.Empty;
                    if (!dbclient.CegOnkentesMuv(rekord.Record, 2, ref hibauzenet))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hibauzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else
                    {
                        // Reloads with no record to keep, so the first row in sort order becomes
                        // current.
                        LoadDataToGrid(null);
                    }
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // Passes the current row so the reload reselects the row with the same onkent_azon; a
            // null current item makes it select the first row.
            EditableCegOnkentRecord rekord = (EditableCegOnkentRecord)this.m_CegOnkentesView.CurrentItem;
            LoadDataToGrid(rekord);
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string hibauzenet = string.Empty;
            // When IsValid fails, only the error box is shown and nothing is sent to the provider.
            if (m_CegOnkentesRecord.IsValid())
            {
                // UjCegOnkent picks the operation: Rogzites for a record from
                // UjCegOnkentesButton_Click, Modositas for one taken from the grid.
                if (dbclient.CegOnkentesMuv(m_CegOnkentesRecord.Record, m_CegOnkentesRecord.UjCegOnkent ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref hibauzenet))
                {
                    MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    // Edit mode ends only after the provider reports success; on failure the
                    // record stays in edit mode so the user can change it and try again.
                    m_CegOnkentesRecord.InEditMode = false;
                    m_CegOnkentesRecord.EndEdit();
                    // Reloads while keeping selection on the row whose onkent_azon equals the
                    // saved record's.
                    LoadDataToGrid(m_CegOnkentesRecord);
                }
                else
                {
                    MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            else
            {
                MessageBox.Show("Ezt az önkéntes pénztárt már hozzárendelte a céghez!" + Environment.NewLine + hibauzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void LoadDataToGrid(EditableCegOnkentRecord aktrec)
        {
            // Refills the same collection rather than making a new one; its default view is then
            // fetched again.
            m_CegOnkentesek.Clear();
            List<Cegonkent> recordok = dbclient.GetCegOnkentes();
            foreach (Cegonkent record in recordok)
            {
                EditableCegOnkentRecord editrecord = new EditableCegOnkentRecord(dbclient, record);
                m_CegOnkentesek.Add(editrecord);
            }
            // Assigning through the property rather than the field raises the change notifications
            // the bindings need.
            CegOnkentesRecords = System.Windows.Data.CollectionViewSource.GetDefaultView(m_CegOnkentesek);
            CegOnkentesRecords.Refresh();
            // Sorting is reapplied on every load before the current item is chosen, so "first"
            // means first in sort order.
            SetOrder();
            if (aktrec == null) CegOnkentesRecords.MoveCurrentToFirst();
            else
            {
                // Walks the sorted view for the row whose onkent_azon matches aktrec; after saving
                // a record with onkent_azon 7, the row with 7 becomes current, and if no row has 7
                // the first row is used.
                bool nincs = true;
                foreach (EditableCegOnkentRecord rec in CegOnkentesRecords)
                {
                    if (rec.Record.onkent_azon == aktrec.Record.onkent_azon)
                    {
                        CegOnkentesRecords.MoveCurrentTo(rec);
                        nincs = false;
                        break;
                    }
                }
                if (nincs) CegOnkentesRecords.MoveCurrentToFirst();
            }

            // With an empty list the current item is null, so a blank record is bound instead and
            // CegOnkentesRecord stays non-null for the detail fields and popup handlers.
            if ((EditableCegOnkentRecord)CegOnkentesRecords.CurrentItem != null)
            {
                CegOnkentesRecord = (EditableCegOnkentRecord)CegOnkentesRecords.CurrentItem;
            }
            else
            {
                CegOnkentesRecord = new EditableCegOnkentRecord(dbclient);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Cancels whichever record is bound, new or existing; a new record was never added to
            // the list.
            m_CegOnkentesRecord.InEditMode = false;
            m_CegOnkentesRecord.CancelEdit();
        }

        private void CegOnkentesDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Follows the view's current item, which can be null when the grid has no rows.
            CegOnkentesRecord = (EditableCegOnkentRecord)this.CegOnkentesRecords.CurrentItem;
        }

        public bool OnkentPopupVisible
        {
            get { return m_OnkentPopupVisible; }
            set
            {
                if (m_OnkentPopupVisible == value) return;
                m_OnkentPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("OnkentPopupVisible"));
            }
        }

        private void OnkentesListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            OnkentesVisszaAd();
        }

        private void OnkentesVisszaAd()
        {
            // Nothing is copied while the child list has no current row, and the popup then stays
            // open.
            if (onkwind.OnkentesRecords.CurrentItem != null)
            {
                // Only the id is copied into the edited record, and the popup closes afterwards.
                CegOnkentesRecord.OnkentAzon = ((EditableOnkentesRecord)onkwind.OnkentesRecords.CurrentItem).OnkentesAzon;
                OnkentPopupVisible = false;
            }
        }

        private void tbOnkentesNev_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            OnkentPopupVisible = true;
        }

        private void tbOnkentesNev_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Pushes the edited record's name into the child list's Keresett whenever this field
            // changes, provided both objects exist.
            if (CegOnkentesRecord != null && onkwind != null) onkwind.Keresett = CegOnkentesRecord.OnkentesNev;

        }

        private void tbOnkentesNev_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter or Tab accepts the child list's current row, but only when the name field
            // holds text; Escape just closes the popup.
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(CegOnkentesRecord.OnkentesNev)) OnkentesVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    OnkentPopupVisible = false;
                }
            }
        }

        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            OnkentesVisszaAd();
        }

        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            OnkentPopupVisible = false;
        }

        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        /// <summary>
        /// The one place that closes the popup, called on focus moving to other fields or date
        /// pickers and on application deactivation.
        /// </summary>
        private void OsszesPopupLetilt()
        {
            OnkentPopupVisible = false;
        }

        private void DatePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With Alt held, WPF reports the letter in SystemKey rather than Key; each shortcut
            // raises the button's Click only while that button is enabled, just as a click would.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (TarolButton.IsEnabled)
                        {
                            // The save shortcut also needs Tarolhat, so a live validation error
                            // blocks it.
                            if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        }
                        break;
                    case Key.S:
                        if (MegsemButton.IsEnabled)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        }
                        break;
                    case Key.J:
                        if (UjCegOnkentesButton.IsEnabled) UjCegOnkentesButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjCegOnkentesButton));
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

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each Added raises the count and each Removed lowers it; two errors with one then
            // cleared leaves 1, so Tarolhat stays false.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
            else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        // Dispose() calls Dispose(true)
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // The bulk of the clean-up code is implemented in Dispose(bool)
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls return here, so handlers are detached only once.
            if (disposed)
                return;

            if (disposing)
            {
            }

            // wo is null when Loaded never ran or found no window.
            if (wo != null)
            {
                wo.LocationChanged -= wo_LocationChanged;
                wo.SizeChanged -= wo_SizeChanged;
            }
            // Detaches from the child grid before dropping the child and removing it from
            // stOnkent.
            onkwind.OnkentesListDataGrid.MouseDoubleClick -= OnkentesListDataGrid_MouseDoubleClick;
            onkwind = null;
            stOnkent.Children.Clear();

            // Clearing the event drops every subscriber, such as the bindings listening to this
            // control.
            PropertyChanged = null;

            this.PreviewKeyDown -= UserControl_PreviewKeyDown;
            // After this the list is null, so VanCegOnkentes returns false.
            m_CegOnkentesek.Clear();
            m_CegOnkentesek = null;

            Application.Current.Deactivated -= Current_Deactivated;
            disposed = true;
        }
    }
}
