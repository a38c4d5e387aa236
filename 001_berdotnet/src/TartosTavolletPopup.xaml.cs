/*
 * A WPF dialog that edits one EditableTartostavRecord built from the given data provider, with an
 * embedded wind_idokod list shown in a popup for picking an Idokod. Focusing either Idokod text
 * box opens the popup with a sort order, typing forwards the record's Idokod as the list's search
 * text, and Enter, Tab, a double-click or the popup button copies the list's current item back
 * into the record. The popup's visibility is a bound property, and moving or resizing the host
 * window re-positions it. Validation errors are counted to drive Tarolhat, and the caller reads
 * DialogResult, set by the two buttons or Alt+T and Alt+S.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for TartosTavolletPopup.xaml
    /// </summary>
    public partial class TartosTavolletPopup : Window, INotifyPropertyChanged, IDisposable
    {
        private string m_WindowTitle = "";
        private EditableTartostavRecord m_TartostavRecord;
        /// <summary>
        /// Net number of validation errors in the bound fields: +1 per Added and -1 per Removed.
        /// </summary>
        private int m_ErrorCount = 0;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The window holding tbIdokod, whose move and resize events are hooked in Loaded and
        /// unhooked in Dispose.
        /// </summary>
        private Window iw;

        public TartosTavolletPopup(berdataprovider DBClient)
        {
            InitializeComponent();
            // Bindings in the XAML resolve against this window's own properties.
            this.DataContext = this;

            dbclient = DBClient;
            TartostavRecord = new EditableTartostavRecord(dbclient);
            TartostavRecord.InEditMode = true;

            

            idokodwind = new wind_idokod(dbclient);

            stIdokod.Children.Add(idokodwind);

            idokodwind.IdokodListDataGrid.MouseDoubleClick += IdokodListDataGrid_MouseDoubleClick;

            this.Loaded += TartostavolletPopup_Loaded;

            // Application outlives this window, so the Closed handler removes the Deactivated
            // subscription to keep the application from holding the closed window.
            Application.Current.Deactivated += Current_Deactivated;
            this.Closed += (s, e) => Application.Current.Deactivated -= Current_Deactivated;
        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            IdokodPopupVisible = false;
        }

        private void TartostavolletPopup_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes at once so the host-window handlers are attached only on the first
            // Loaded.
            this.Loaded -= TartostavolletPopup_Loaded;
            iw = Window.GetWindow(tbIdokod);
            if (iw != null)
            {
                iw.LocationChanged += iw_LocationChanged;
                iw.SizeChanged += iw_SizeChanged;
            }
        }

        private void iw_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Changing the offset and immediately restoring it makes the popup recompute its
            // position against the moved or resized window, with no net change of offset.
            double offset = popupIdokod.HorizontalOffset;
            popupIdokod.HorizontalOffset = offset + 0.01;
            popupIdokod.HorizontalOffset = offset;
        }

        private void iw_LocationChanged(object sender, EventArgs e)
        {
            double offset = popupIdokod.HorizontalOffset;
            popupIdokod.HorizontalOffset = offset + 0.01;
            popupIdokod.HorizontalOffset = offset;
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(@"WindowTitle"));
            }
        }

        public EditableTartostavRecord TartostavRecord
        {
            get { return m_TartostavRecord; }
            set
            {
                m_TartostavRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(@"TartostavRecord"));
            }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window shown with ShowDialog; true means store, false
            // means cancel.
            this.DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Alt alone counts; with Alt held, WPF reports the letter in SystemKey rather
            // than Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // explicit button click, but respect IsEnabled flag
                        if (this.TarolButton.IsEnabled)
                        {
                            this.TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this.TarolButton));
                        }
                        break;
                    case Key.S:
                        // explicit button click, but respect IsEnabled flag
                        if (this.MegsemButton.IsEnabled)
                        {
                            this.MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this.MegsemButton));
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // After loading, a left-button press anywhere in the window drags the window.
            this.MouseLeftButtonDown += new MouseButtonEventHandler((a, b) => this.DragMove());
        }

        private bool m_IdokodPopupVisible = false;
        private wind_idokod idokodwind = null;

        public bool IdokodPopupVisible
        {
            get { return m_IdokodPopupVisible; }
            set
            {
                // Skips assignments that don't change the value, so no redundant notification
                // reaches the bound popup.
                if (m_IdokodPopupVisible == value) return;
                m_IdokodPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(@"IdokodPopupVisible"));
            }
        }

        /// <summary>
        /// Copies the IdoKod of the list's current item into the record and closes the popup. With
        /// no records or no current item nothing changes and the popup stays open. The cast
        /// requires the current item to be an EditableIdokodRecord.
        /// </summary>
        private void IdokodVisszaAd()
        {
            if (idokodwind.IdokodRecords != null)
            {
                if (idokodwind.IdokodRecords.CurrentItem != null)
                {

                    m_TartostavRecord.Idokod = ((EditableIdokodRecord)idokodwind.IdokodRecords.CurrentItem).IdoKod;

                    IdokodPopupVisible = false;
                }
            }
        }

        private void IdokodListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            IdokodVisszaAd();
        }

        private void tbIdokod_GotFocus(object sender, RoutedEventArgs e)
        {
            // The code box sets Sorrend to 1 and the name box sets it to 0 before opening the
            // popup.
            idokodwind.Sorrend = 1;
            IdokodPopupVisible = true;
        }

        private void tbIdokod_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Forwards text only while the popup is open, so edits with the popup closed don't
            // change the list's search.
            if (m_TartostavRecord != null && IdokodPopupVisible)
                idokodwind.Keresett = m_TartostavRecord.Idokod;
        }

        private void tbIdokod_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((Key.Return == e.Key) || (Key.Tab == e.Key))
            {
                // A blank code makes Enter or Tab do nothing here, and the key is not marked
                // handled, so Tab still moves focus.
                if (!String.IsNullOrWhiteSpace(TartostavRecord.Idokod))
                    IdokodVisszaAd();
            }
            else if (Key.Escape == e.Key)
            {
                IdokodPopupVisible = false;
            }
        }

        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            IdokodVisszaAd();
        }

        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            IdokodPopupVisible = false;
        }

        #region IDisposable 


        private bool disposed = false;

        private berdataprovider dbclient = null;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Detaches the host-window and grid handlers, drops the list control, empties its panel
        /// and clears all PropertyChanged subscribers. The disposed flag makes later calls return
        /// at once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed) return;
            if (disposing)
            {

            }
            if (iw != null)
            {
                iw.LocationChanged -= iw_LocationChanged;
                iw.SizeChanged -= iw_SizeChanged;
            }
            idokodwind.IdokodListDataGrid.MouseDoubleClick -= IdokodListDataGrid_MouseDoubleClick;
            idokodwind = null;
            stIdokod.Children.Clear();
            PropertyChanged = null;
            this.PreviewKeyDown -= Window_PreviewKeyDown;
            disposed = true;
        }


        #endregion IDisposable 


        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Example: two errors added and then one removed leave m_ErrorCount at 1, so Tarolhat
            // stays false until the last one is removed.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            // Tarolhat has no setter, so every change of the count is announced here.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(@"Tarolhat"));
        }
        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        private void tbIdokodNev_GotFocus(object sender, RoutedEventArgs e)
        {
            idokodwind.Sorrend = 0;
            IdokodPopupVisible = true;
        }

        /// <summary>
        /// Uses the same forwarding rule as the code box, sending the record's Idokod to the list.
        /// </summary>
        private void tbIdokodNev_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (m_TartostavRecord != null && IdokodPopupVisible)
                idokodwind.Keresett = m_TartostavRecord.Idokod;
        }

        private void tbIdokodNev_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((Key.Return == e.Key) || (Key.Tab == e.Key))
            {
                // Here the guard checks IdokodNev instead of Idokod before the pick is taken.
                if (!String.IsNullOrWhiteSpace(TartostavRecord.IdokodNev))
                    IdokodVisszaAd();
            }
            else if (Key.Escape == e.Key)
            {
                IdokodPopupVisible = false;
            }
        }

        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            // Fields that have no popup close it when they get focus, so it doesn't stay open over
            // them.
            OsszesPopupLetilt();
        }

        /// <summary>
        /// Hides the Idokod popup, which is the only popup flag this window keeps.
        /// </summary>
        private void OsszesPopupLetilt()
        {
            IdokodPopupVisible = false;
        }

        /// <summary>
        /// A date picker getting keyboard focus closes the popup, the same way the fields without a
        /// popup do.
        /// </summary>
        private void DatePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OsszesPopupLetilt();
        }
    }
}
