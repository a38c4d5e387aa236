/*
 * A WPF user control that lists the EditableDolgAlkMunkakorRecord rows for one DolgAlkId and lets
 * the user add, modify, delete, refresh and save them, with the control itself as DataContext for
 * the XAML bindings. LoadDataToGrid refills the shared m_Munkakors collection from
 * berdataprovider, rebuilds the MunkakorRecords view and sets MunkakorRecord, the record the edit
 * fields work on. A hosted wind_munkakor list appears in a popup while either code field has
 * focus, and picking from it copies a MunkakorKod into the edited record. A counter of validation
 * errors gates saving, and Alt key shortcuts raise the button clicks. Dispose removes the handlers
 * that the constructor and the Loaded handler attach to the host window, the hosted list and the
 * Application.
 */
using Pelretix.Lib.WpfControls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_dolgmunkakor.xaml
    /// </summary>
    public partial class wind_dolgmunkakor : UserControl, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Backing list for MunkakorRecords; LoadDataToGrid clears and refills this same instance,
        /// so the default view obtained for it stays tied to it.
        /// </summary>
        ObservableCollection<EditableDolgAlkMunkakorRecord> m_Munkakors;
        ICollectionView m_MunkakorsView = null;
        private int m_DolgAlkId = 0;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Host window, found once the control is loaded, so that its move and resize events can be
        /// unhooked in Dispose.
        /// </summary>
        private Window iw;
        /// <summary>
        /// Net number of validation errors reported through Validation_Error; Tarolhat is true only
        /// while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private bool m_MunkakorPopupVisible = false;
        private wind_munkakor munkakorwind = null;
        /// <summary>
        /// The record shown in the edit fields: the current grid row, a fresh unsaved record after
        /// UjMunkakorButton_Click, or a blank record when the list is empty.
        /// </summary>
        EditableDolgAlkMunkakorRecord m_MunkakorRecord = null;
        private bool m_DatumFocused;
        private bool disposed = false;

        #region Konstruktor
        public wind_dolgmunkakor(berdataprovider DBClient, int DolgAlkId)
        {
            // dbclient must be set before wind_munkakor is built and before LoadDataToGrid runs,
            // and m_Munkakors must exist before LoadDataToGrid clears it.
            this.InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;

            munkakorwind = new wind_munkakor(dbclient) ;
            m_Munkakors = new ObservableCollection<EditableDolgAlkMunkakorRecord>();
            m_DolgAlkId = DolgAlkId;
            LoadDataToGrid(DolgAlkId, null);

            // The popup list is placed in stMunkakor, and a double click in its grid picks the
            // highlighted entry.
            stMunkakor.Children.Add(munkakorwind);

            munkakorwind.MunkakorListDataGrid.MouseDoubleClick += MunkakorListDataGrid_MouseDoubleClick;

            this.Loaded += wind_munkakor_Loaded;
            // Hiding the popup when the application loses activation keeps it from floating over
            // other windows.
            Application.Current.Deactivated += Current_Deactivated;
        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void wind_munkakor_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaches itself so the window hooks are attached only once; Window.GetWindow only
            // finds the host after the control is in the visual tree, which is why this waits for
            // Loaded.
            this.Loaded -= wind_munkakor_Loaded;
            iw = Window.GetWindow(tbMunkakorKod);
            if (iw != null)
            {
                iw.LocationChanged += iw_LocationChanged;
                iw.SizeChanged += iw_SizeChanged;
            }
        }

        private void iw_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A popup does not follow its owner window on its own; nudging HorizontalOffset by
            // 0.01 and restoring it forces WPF to recompute the popup position after a resize.
            double d = popupMunkakor.HorizontalOffset;
            popupMunkakor.HorizontalOffset = d + .01;
            popupMunkakor.HorizontalOffset = d;
        }

        private void iw_LocationChanged(object sender, EventArgs e)
        {
            // Same nudge as the resize handler, so the open popup follows the window when it is
            // moved.
            double d = popupMunkakor.HorizontalOffset;
            popupMunkakor.HorizontalOffset = d + .01;
            popupMunkakor.HorizontalOffset = d;

        }
        #endregion Konstruktor

        #region Publikus adattagok
        public ICollectionView MunkakorRecords
        {
            get { return m_MunkakorsView; }
            set
            {
                m_MunkakorsView = value;
                // A new view also changes VanMunkakor, which depends on the collection count, and
                // the bound current record, so all three bindings are refreshed.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("MunkakorRecords"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("VanMunkakor"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("MunkakorRecord"));
            }
        }

        public EditableDolgAlkMunkakorRecord MunkakorRecord
        {
            get
            {
                return m_MunkakorRecord;
            }

            set
            {
                // Skips the notification when the same record is assigned again, for example when
                // a reload reselects the record already shown.
                if (m_MunkakorRecord == value) return;
                m_MunkakorRecord = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("MunkakorRecord"));
            }
        }
        public bool DatumFocused
        {
            get => m_DatumFocused;
            set
            {
                m_DatumFocused = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("DatumFocused"));
            }
        }

        public bool VanMunkakor
        {
            get
            {
                if (m_Munkakors == null) return false;
                else return m_Munkakors.Count > 0;
            }
        }

        /// <summary>
        /// Read by the Alt+T shortcut, so a save is not triggered while any binding still reports a
        /// validation error.
        /// </summary>
        public bool Tarolhat => m_ErrorCount == 0;
        #endregion Publikus adattagok


        #region Gombokra kattintas esemenyek
        private void UjMunkakorButton_Click(object sender, RoutedEventArgs e)
        {
            // The new record is not added to m_Munkakors; it only appears in the grid after a
            // successful save reloads the list.
            MunkakorRecord = new EditableDolgAlkMunkakorRecord(dbclient, m_DolgAlkId);
            MunkakorRecord.UjMunkakor = true;
            MunkakorRecord.InEditMode = true;
            MunkakorRecord.BeginEdit();
            // Called on the fresh record before the user types anything; DatumFocused true then
            // asks the bound view to focus the date field.
            MunkakorRecord.IsValid();
            DatumFocused = true;
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (MunkakorRecords.CurrentItem != null)
            {
                // Edits the grid row in place; the BeginEdit here is paired with EndEdit in
                // TarolButton_Click or CancelEdit in MegsemButton_Click.
                MunkakorRecord = (EditableDolgAlkMunkakorRecord)MunkakorRecords.CurrentItem;
                MunkakorRecord.UjMunkakor = false;
                MunkakorRecord.InEditMode = true;
                MunkakorRecord.BeginEdit();
                DatumFocused = false;
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
            {
                EditableDolgAlkMunkakorRecord m = (EditableDolgAlkMunkakorRecord)m_MunkakorsView.CurrentItem;
                string hiba = string.Empty;
                // Operation code 2 is passed for deletion; on failure the provider fills hiba with
                // the message shown to the user.
                if (!dbclient.DolgALkMunkakorMuv(m.Record, 2, ref hiba))
                {
                    MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    // After a delete the reload gets no record to reselect, so the first row
                    // becomes current.
                    LoadDataToGrid(m_DolgAlkId, null);
                    MessageBox.Show("A törlés sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // Passing the current row lets the reload reselect the same entry by its kezd_dat;
            // when nothing is current, null makes the first row current.
            EditableDolgAlkMunkakorRecord m = (EditableDolgAlkMunkakorRecord)m_MunkakorsView.CurrentItem;
            LoadDataToGrid(m_DolgAlkId, m);
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string hiba = string.Empty;
            // UjMunkakor decides between the Rogzites and Modositas operations, so the same button
            // saves both new and edited records.
            if (dbclient.DolgALkMunkakorMuv(m_MunkakorRecord.Record, m_MunkakorRecord.UjMunkakor ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref hiba))
            {
                m_MunkakorRecord.InEditMode = false;
                m_MunkakorRecord.EndEdit();
                // The saved record is reselected after the reload by matching kezd_dat. On failure
                // the else branch leaves the record in edit mode so the user can correct and
                // retry.
                LoadDataToGrid(m_DolgAlkId, m_MunkakorRecord);
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Leaves edit mode and calls CancelEdit on the record that BeginEdit started.
            m_MunkakorRecord.InEditMode = false;
            m_MunkakorRecord.CancelEdit();
        }
        #endregion Gombokra kattintas esemenyek


        #region Adatok feltoltese
        /// <summary>
        /// Rebuilds the list for DolgAlkId and makes aktrec current again if a reloaded row has the
        /// same kezd_dat. Example: aktrec.Record.kezd_dat = D and the reloaded rows carry B, D and
        /// F, so the row with D becomes current; with only B and F, B, the first, does.
        /// </summary>
        private void LoadDataToGrid(int DolgAlkId, EditableDolgAlkMunkakorRecord aktrec)
        {
            m_Munkakors.Clear();
            List<DolgAlkMunkakor> l = dbclient.GetMunkakorForDolgAlk(DolgAlkId);
            foreach (DolgAlkMunkakor rec in l)
            {
                EditableDolgAlkMunkakorRecord r = new EditableDolgAlkMunkakorRecord(dbclient, rec);
                m_Munkakors.Add(r);
            }
            MunkakorRecords = CollectionViewSource.GetDefaultView(m_Munkakors);
            MunkakorRecords.Refresh();
            // Without a record to keep, the first row becomes current; on an empty list there is
            // no current item and the blank record below is used.
            if (aktrec == null) MunkakorRecords.MoveCurrentToFirst();
            else
            {
                bool t = false;
                foreach(EditableDolgAlkMunkakorRecord r in MunkakorRecords)
                {
                    // Matching compares kezd_dat only, so when two rows share a start date the
                    // first one in view order is selected.
                    if (r.Record.kezd_dat==aktrec.Record.kezd_dat)
                    {
                        MunkakorRecords.MoveCurrentTo(r);
                        t = true;
                        break;
                    }
                }

                if (!t) MunkakorRecords.MoveCurrentToFirst();
            }
            if ((EditableDolgAlkMunkakorRecord)MunkakorRecords.CurrentItem != null)
            {
                MunkakorRecord = (EditableDolgAlkMunkakorRecord)MunkakorRecords.CurrentItem;
            }
            else
            {
                // An empty list still gives the edit fields a record tied to m_DolgAlkId, so the
                // bindings never see null.
                MunkakorRecord = new EditableDolgAlkMunkakorRecord(dbclient, m_DolgAlkId);
            }
        }
        #endregion Adatok feltoltese


        #region Popup
        public bool MunkakorPopupVisible
        {
            get { return m_MunkakorPopupVisible; }
            set
            {
                if (m_MunkakorPopupVisible == value) return;
                m_MunkakorPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("MunkakorPopupVisible"));
            }
        }

        private void MunkakorVisszaAd()
        {
            // With nothing highlighted in the popup list the call does nothing and the popup stays
            // open.
            if (munkakorwind.MunkakorRecords.CurrentItem != null)
            {
                // Only MunkakorKod is copied from the chosen entry; the popup then closes.
                m_MunkakorRecord.MunkakorKod = ((EditableMunkakorRecord)munkakorwind.MunkakorRecords.CurrentItem).MunkakorKod;
                MunkakorPopupVisible = false;
            }
        }

        private void MunkakorListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            MunkakorVisszaAd();
        }

        private void tbMunkakorKod_GotFocus(object sender, RoutedEventArgs e)
        {
            // The code field sets Sorrend to 1 on the hosted list, while the name field sets 0,
            // before the popup is shown.
            munkakorwind.Sorrend = 1;
            MunkakorPopupVisible = true;
        }

        private void tbMunkakorKod_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The search text comes from the record's property, not directly from the TextBox, and
            // both fields write into the same Keresett.
            if (m_MunkakorRecord != null && munkakorwind != null) munkakorwind.Keresett = m_MunkakorRecord.MunkakorKod;
        }


        private void tbMunkakorKod_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                // Return or Tab picks the highlighted entry only when the field is not blank;
                // e.Handled is not set, so Tab still moves focus.
                if (!string.IsNullOrWhiteSpace(MunkakorRecord.MunkakorKod)) MunkakorVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    MunkakorPopupVisible = false;
                }
            }

        }

        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            MunkakorVisszaAd();
        }

        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            MunkakorPopupVisible = false;
        }

        private void tbMunkakorNev_GotFocus(object sender, RoutedEventArgs e)
        {
            munkakorwind.Sorrend = 0;
            MunkakorPopupVisible = true;
        }

        private void tbMunkakorNev_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (m_MunkakorRecord != null && munkakorwind != null) munkakorwind.Keresett = m_MunkakorRecord.MunkakorNev;
        }


        private void tbMunkakorNev_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                // Same handling as the code field, tested against MunkakorNev instead.
                if (!string.IsNullOrWhiteSpace(MunkakorRecord.MunkakorNev)) MunkakorVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    MunkakorPopupVisible = false;
                }
            }

        }

        private void MunkakorDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps the edit fields on the grid's current row; when the view has no current item
            // this sets MunkakorRecord to null.
            MunkakorRecord = (EditableDolgAlkMunkakorRecord)MunkakorRecords.CurrentItem;
        }
        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            // Fields with no popup close it when they get focus, so it does not stay open over
            // unrelated input.
            OsszesPopupLetilt();
        }

        private void OsszesPopupLetilt()
        {
            MunkakorPopupVisible = false;
        }
        private void DatePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OsszesPopupLetilt();
        }
        #endregion Popup


        #region Billentyuzet
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Alt pressed alone matches; with Alt held WPF reports the letter in SystemKey
            // rather than Key, which is why the switch reads SystemKey.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (TarolButton.IsEnabled)
                        {
                            // Alt+T needs both an enabled button and Tarolhat, so a shortcut
                            // cannot save while validation errors are pending.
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
                        if (UjMunkakorButton.IsEnabled) UjMunkakorButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjMunkakorButton));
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
        #endregion Billentyuzet


        #region Eventek
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Added raises the count and any other action lowers it, so each error is counted once
            // between its add and its removal; Tarolhat is then re-evaluated by its bindings.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }
        #endregion Eventek


        #region Esemenyek es erofrasok
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion Esemenyek es erofrasok
        #region Destruktor
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag makes any later call a no-op.
            if (disposed)
                return;

            if (iw != null)
            {
                iw.LocationChanged -= iw_LocationChanged;
                iw.SizeChanged -= iw_SizeChanged;
            }
            // The hosted list and the window hold references to this control through their events,
            // so these handlers are removed before the references are dropped.
            munkakorwind.MunkakorListDataGrid.MouseDoubleClick -= MunkakorListDataGrid_MouseDoubleClick;
            munkakorwind = null;
            // Removes the hosted wind_munkakor from the popup panel, after its event has been
            // unhooked above.
            stMunkakor.Children.Clear();
            PropertyChanged = null;
            this.PreviewKeyDown -= UserControl_PreviewKeyDown;

            m_Munkakors.Clear();
            m_Munkakors = null;

            // Application.Current lives for the whole program, so leaving this handler attached
            // would keep the disposed control reachable and still reacting to deactivation.
            Application.Current.Deactivated -= Current_Deactivated;
            disposed = true;
        }
        #endregion Destruktor
    }
}
