/*
 * Shows and edits the records that dbclient returns for one Dolgkod in a WPF user control that is
 * also its own binding source. The constructor loads the records into an observable collection,
 * and bindings reach that collection through its default collection view. The buttons start a new
 * or modified record, store it, delete it or reload the list, and each successful store or delete
 * reloads everything. An embedded wind_nyug list sits in a popup and supplies NyugHivkod for the
 * record being edited. Validation errors are counted to gate storing, and Dispose detaches the
 * handlers that were attached to longer-lived objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Collections.ObjectModel;


namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_nyptag.xaml
    /// </summary>
    public partial class wind_nyptag : UserControl, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// The same collection instance is cleared and refilled on every load, so its default view
        /// stays the same object for the life of the control.
        /// </summary>
        private ObservableCollection<EditableNyugdíjPenztarTagsagRecord> m_Nyptags;
        private ICollectionView m_NyptagsView = null;
        /// <summary>
        /// The key passed to every reload and to each newly created record.
        /// </summary>
        private int m_Dolgkod = 0;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Net count of validation errors reported through Validation_Error; Tarolhat is true only
        /// while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private bool m_NyugPopupVisible = false;
        private wind_nyug nyugwind = null;
        /// <summary>
        /// The hosting window, found once on Loaded and kept so that Dispose can unhook its events.
        /// </summary>
        private Window wny;

        /// <summary>
        /// DataContext is set to the control itself, so the XAML bindings resolve against the
        /// properties declared below.
        /// </summary>
        public wind_nyptag(berdataprovider DBClient, int Dolgkod)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            nyugwind = new wind_nyug(dbclient);
            m_Nyptags = new ObservableCollection<EditableNyugdíjPenztarTagsagRecord>();
            m_Dolgkod = Dolgkod;
            LoadDataToGrid(Dolgkod, null);

            stNyug.Children.Add(nyugwind);
            nyugwind.NyugListDataGrid.MouseDoubleClick += NyugListDataGrid_MouseDoubleClick;
            Loaded += wind_nyptag_Loaded;

            // Application.Current lives as long as the program, so this subscription keeps the
            // control reachable until Dispose removes it.
            Application.Current.Deactivated += Current_Deactivated;
        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void wind_nyptag_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first makes the window hookup run only once, even if Loaded fires
            // again.
            Loaded -= wind_nyptag_Loaded;
            // GetWindow returns null when the control is not hosted in a window; in that case the
            // popup does not track window moves.
            wny = Window.GetWindow(tbNypenztarNev);
            if (wny != null)
            {
                wny.LocationChanged += wny_LocationChanged;
                wny.SizeChanged += wny_SizeChanged;
            }
        }

        private void wny_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Setting a slightly different offset and then restoring it makes WPF re-place the
            // popup, so it follows the window as it is resized.
            double xs = popupNyug.HorizontalOffset;
            popupNyug.HorizontalOffset = xs + .01;
            popupNyug.HorizontalOffset = xs;
        }

        private void wny_LocationChanged(object sender, EventArgs e)
        {
            // Same nudge as in wny_SizeChanged, applied when the window is moved.
            double xs = popupNyug.HorizontalOffset;
            popupNyug.HorizontalOffset = xs + .01;
            popupNyug.HorizontalOffset = xs;
        }

        public ICollectionView NyptagRecords
        {
            get
            {
                return m_NyptagsView;
            }
            set
            {
                // VanNyptag is computed from m_Nyptags, so it is notified here together with the
                // view after each reload.
                m_NyptagsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("NyptagRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanNyptag"));
                    PropertyChanged(this, new PropertyChangedEventArgs("NyptagRecord"));
                }
            }
        }

        private EditableNyugdíjPenztarTagsagRecord m_NyptagRecord = null;

        public EditableNyugdíjPenztarTagsagRecord NyptagRecord
        {
            get
            {
                return m_NyptagRecord;
            }
            set
            {
                // The reference check skips notification when the same record is selected again.
                if (m_NyptagRecord == value) return;
                m_NyptagRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("NyptagRecord"));
                }
            }


        }

        public bool VanNyptag
        {
            get
            {
                // m_Nyptags is null after Dispose, and this check makes the property report false
                // then.
                if (m_Nyptags == null) return false;
                return (m_Nyptags.Count > 0);
            }
        }

        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }

        private void UjNyptagButton_Click(object sender, RoutedEventArgs e)
        {
            // The new record is not in m_Nyptags; it enters the list only through the reload after
            // a successful store. UjNyptag makes TarolButton_Click use MuvType.Rogzites.
            NyptagRecord = new EditableNyugdíjPenztarTagsagRecord(dbclient, m_Dolgkod);
            NyptagRecord.UjNyptag = true;
            NyptagRecord.InEditMode = true;
            NyptagRecord.BeginEdit();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (NyptagRecords.CurrentItem != null)
            {
                // The current row is edited in place; UjNyptag false selects MuvType.Modositas
                // when storing.
                NyptagRecord = (EditableNyugdíjPenztarTagsagRecord)NyptagRecords.CurrentItem;
                NyptagRecord.UjNyptag = false;
                NyptagRecord.InEditMode = true;
                NyptagRecord.BeginEdit();
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (NyptagRecords.CurrentItem != null)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableNyugdíjPenztarTagsagRecord ertodel = (EditableNyugdíjPenztarTagsagRecord)m_NyptagsView.CurrentItem;
                    string error = string.Empty;
                    // The operation code here is the literal 2, passed straight to NyptagMuv;
                    // after success the reload gets null, so the first row becomes current.
                    if (!dbclient.NyptagMuv(ertodel.Record, 2, ref error))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + error, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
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
            // CurrentItem may be null, and LoadDataToGrid then falls back to the first row.
            EditableNyugdíjPenztarTagsagRecord lastrec = (EditableNyugdíjPenztarTagsagRecord)m_NyptagsView.CurrentItem;
            LoadDataToGrid(m_Dolgkod, lastrec);
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string error = string.Empty;
            // On failure the record stays in edit mode, so the user can correct it and store
            // again.
            if (dbclient.NyptagMuv(m_NyptagRecord.Record, m_NyptagRecord.UjNyptag ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref error))
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                m_NyptagRecord.InEditMode = false;
                m_NyptagRecord.EndEdit();
                // The reload gets the saved record so that the same row is selected again
                // afterwards.
                LoadDataToGrid(m_Dolgkod, m_NyptagRecord);
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + error, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Rebuilds every wrapper from fresh data and restores the selection by nyug_hivkod, since
        /// the old instances are gone. For example, with rows 5 and 9 and an aktrec of 9, row 9
        /// becomes current; an aktrec of 7 matches nothing, so row 5 becomes current.
        /// </summary>
        private void LoadDataToGrid(int Dolgkod, EditableNyugdíjPenztarTagsagRecord aktrec)
        {
            m_Nyptags.Clear();
            List<Nyptag> nyp = dbclient.GetNyNyptagForDolg(Dolgkod);
            foreach (Nyptag np in nyp)
            {
                EditableNyugdíjPenztarTagsagRecord eref = new EditableNyugdíjPenztarTagsagRecord(dbclient, np);
                m_Nyptags.Add(eref);
            }

            // GetDefaultView returns the same view for the same collection, and assigning it
            // through the setter is what raises the notifications.
            NyptagRecords = CollectionViewSource.GetDefaultView(m_Nyptags);
            NyptagRecords.Refresh();
            if (aktrec == null)
                NyptagRecords.MoveCurrentToFirst();
            else
            {
                bool mehetFirst = false;
                // Walking the view rather than the list keeps the match in the order the grid
                // shows.
                foreach (EditableNyugdíjPenztarTagsagRecord r in NyptagRecords)
                {
                    if (r.Record.nyug_hivkod == aktrec.Record.nyug_hivkod)
                    {
                        NyptagRecords.MoveCurrentTo(r);
                        mehetFirst = true;
                        break;
                    }
                }
                if (!mehetFirst)  
                    NyptagRecords.MoveCurrentToFirst();
            }
            if (NyptagRecords.CurrentItem != null)
            {
                NyptagRecord = (EditableNyugdíjPenztarTagsagRecord)NyptagRecords.CurrentItem;
            }
            else
            {
                // With an empty list, a blank record for m_Dolgkod gives the bound fields an
                // object to show.
                NyptagRecord = new EditableNyugdíjPenztarTagsagRecord(dbclient, m_Dolgkod);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // No reload happens here, so a cancelled new record remains NyptagRecord until another
            // selection or load.
            m_NyptagRecord.InEditMode = false;
            m_NyptagRecord.CancelEdit();
        }

        private void NyptagDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // When nothing is current, NyptagRecord becomes null.
            NyptagRecord = (EditableNyugdíjPenztarTagsagRecord)NyptagRecords.CurrentItem;
        }



        /// <summary>
        /// Bindings observe this through PropertyChanged; the handlers below only set it, and the
        /// equality check suppresses repeated notifications.
        /// </summary>
        public bool NyugPopupVisible
        {
            get
            {
                return m_NyugPopupVisible;
            }
            set
            {
                if (m_NyugPopupVisible == value) return;
                m_NyugPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("NyugPopupVisible"));
            }
        }

        private void NyugListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            NyugVisszaAd();
        }

        /// <summary>
        /// Copies NyugHivkod from the row selected in nyugwind into the record being edited. When
        /// no row is selected, the popup stays open and nothing changes.
        /// </summary>
        private void NyugVisszaAd()
        {
            if (nyugwind.NyugRecords.CurrentItem != null)
            {
                NyptagRecord.NyugHivkod = ((EditableNyugdijPenztarRecord)nyugwind.NyugRecords.CurrentItem).NyugHivkod;
                NyugPopupVisible = false;
            }
        }

        private void tbNypenztarNev_GotFocus(object sender, RoutedEventArgs e)
        {
            // All popups are closed first, so opening this one never leaves another open.
            OsszesPopupLetilt();
            NyugPopupVisible = true;
        }

        private void tbNypenztarNev_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (NyptagRecord != null && nyugwind != null)
            {
                // The typed name becomes nyugwind's search term as the user types.
                nyugwind.Keresett = NyptagRecord.NypenztarNev;
            }
        }

        private void tbNypenztarNev_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return and Tab accept the selection only when a name has been typed. e.Handled is
            // not set, so Tab still moves focus.
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(NyptagRecord.NypenztarNev)) NyugVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    NyugPopupVisible = false;
                }
            }
        }

        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            NyugVisszaAd();
        }

        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            NyugPopupVisible = false;
        }

        /// <summary>
        /// Focus landing on a field without a popup closes any open popup.
        /// </summary>
        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void OsszesPopupLetilt()
        {
            NyugPopupVisible = false;
        }


        private void DatePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With Alt held, WPF reports the letter in SystemKey, not Key. Because Modifiers must
            // equal Alt exactly, combinations such as Ctrl+Alt are ignored.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Each shortcut fires only while its button is enabled. Alt+T also
                        // requires Tarolhat, and raising ClickEvent runs the same handler as a
                        // mouse click.
                        if (TarolButton.IsEnabled)
                        {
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
                        if (UjNyptagButton.IsEnabled)
                            UjNyptagButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjNyptagButton));
                        break;
                    case Key.M:
                        if (ModositButton.IsEnabled)
                            ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModositButton));
                        break;
                    case Key.R:
                        if (TorolButton.IsEnabled)
                            TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
                        break;

                }
            }
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each Added event is matched by a later Removed event, so the counter returns to zero
            // once every error is cleared.
            if (e.Action == ValidationErrorEventAction.Added)
                ++m_ErrorCount;
            else
                --m_ErrorCount;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        #region IDisposable


        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this); // Suppress finalization.
        }


        protected virtual void Dispose(bool disposing)
        {
            // The flag makes a second Dispose call a no-op.
            if (disposed) return;
            if (disposing)
            {
            }

            // Handlers on the window, the application and nyugwind's grid are removed, because
            // those objects would otherwise keep references to this control.
            if (wny != null)
            {
                wny.LocationChanged -= wny_LocationChanged;
                wny.SizeChanged -= wny_SizeChanged;
            }
            if (Application.Current != null)
                Application.Current.Deactivated -= Current_Deactivated;
            nyugwind.NyugListDataGrid.MouseDoubleClick -= NyugListDataGrid_MouseDoubleClick;
            nyugwind = null;
            stNyug.Children.Clear();
            // Setting the event to null drops every subscriber, including the bindings.
            PropertyChanged = null;
            PreviewKeyDown -= UserControl_PreviewKeyDown;
            m_Nyptags.Clear();
            // After this, VanNyptag reports false, and any later reload would fail on the null
            // collection.
            m_Nyptags = null;
            disposed = true;
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

    }
}
