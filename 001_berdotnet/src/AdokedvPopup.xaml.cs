/*
 * Hosts an edit dialog for an EditableAdokedvRecord and embeds a wind_titulus list from which a
 * title is picked through a popup. The constructor opens an edit transaction on the record, and
 * every exit path ends it: the save path commits, the cancel button cancels, and closing without a
 * DialogResult also cancels. The title text box feeds its text to the list as a search value. A
 * double-click, the popup's button, or Return or Tab copies the list's current title back into the
 * record. The popup is hidden on focus changes and on application deactivation, and is re-anchored
 * when the host window moves or resizes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Xceed.Wpf.Toolkit;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for AdokedvPopup.xaml
    /// </summary>
    public partial class AdokedvPopup : Window, INotifyPropertyChanged, IDisposable
    {
        public AdokedvPopup(berdataprovider DBClient, EditableAdokedvRecord akedvrec)
        {
            InitializeComponent();

            this.DataContext = this;

            dbclient = DBClient;

            AdokedvRecord = akedvrec;
            AdokedvRecord.BeginEdit();
            // DialogResult is still null only when the window is closed by other means than the
            // two buttons, so the edit is rolled back in that case too.
            this.Closing += (s, e) => { if (this.DialogResult == null) AdokedvRecord.CancelEdit(); };

            // The embedded list shares the same data provider and is placed in the st panel; its
            // grid's double-click is a way to choose a title.
            tituluswind = new wind_titulus(dbclient);
            st.Children.Add(tituluswind);

            tituluswind.TitulusListDataGrid.MouseDoubleClick += TitulusListDataGrid_MouseDoubleClick;

            // Needed to position the popup on window resize and window move
            this.Loaded += Adokedv_Loaded;

            // Application.Current lives longer than this window, so this subscription keeps the
            // window reachable until Dispose removes it.
            System.Windows.Application.Current.Deactivated += Current_Deactivated; ;
        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            // A WPF Popup is its own top-level window, so it would otherwise stay visible over
            // other applications.
            OsszesPopupLetilt();
        }

        private void Adokedv_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaching itself makes the subscriptions below happen only once, even if Loaded
            // fires again.
            this.Loaded -= Adokedv_Loaded;
            w = Window.GetWindow(tbTitulus);
            if (w != null)
            {
                w.LocationChanged += w_LocationChanged;
                w.SizeChanged += w_SizeChanged;
            }
        }

        void w_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A Popup does not follow its target when the window moves, so changing
            // HorizontalOffset and setting it back forces it to recompute its position without a
            // visible shift.
            var offset = popupTitulus.HorizontalOffset;
            popupTitulus.HorizontalOffset = offset + 0.01;
            popupTitulus.HorizontalOffset = offset;
        }

        void w_LocationChanged(object sender, EventArgs e)
        {
            var offset = popupTitulus.HorizontalOffset;
            popupTitulus.HorizontalOffset = offset + 0.01;
            popupTitulus.HorizontalOffset = offset;
        }

        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }
        private void DatePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        public Boolean TitulusPopupVisible
        {
            get { return m_TitulusPopupVisible; }
            set
            {
                // Setting the same value returns early, so no PropertyChanged is raised for it.
                if (m_TitulusPopupVisible == value) return;
                m_TitulusPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("TitulusPopupVisible"));
            }
        }
        private void TitulusListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TitulusVisszaAd();
        }
        private void tbTitulus_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            TitulusPopupVisible = true;
        }
        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            TitulusVisszaAd();
        }
        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            TitulusPopupVisible = false;
        }
        private void tbTitulus_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The checks let this handler run before the constructor has assigned tituluswind or
            // the record.
            if (tituluswind != null)
            {
                if (m_AdokedvRecord != null) tituluswind.Keresett = m_AdokedvRecord.AdosTarsTitulus;
            }
        }
        private void tbTitulus_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                // Return or Tab accepts only when the title text is not blank. e.Handled is not
                // set, so Tab still moves focus on.
                if (!String.IsNullOrWhiteSpace(AdokedvRecord.AdosTarsTitulus)) TitulusVisszaAd();
                return;
            }
            if (Key.Escape == e.Key)
            {
                TitulusPopupVisible = false;
                return;
            }
        }
        private void TitulusVisszaAd()
        {
            // Nothing happens, and the popup stays open, when the list has no records or no
            // current item.
            if (tituluswind.TitulusRecords != null)
            {
                if (tituluswind.TitulusRecords.CurrentItem != null)
                {
                    m_AdokedvRecord.AdosTarsTitulus = ((EditableTitulusRecord)tituluswind.TitulusRecords.CurrentItem).TitulusNev;
                    TitulusPopupVisible = false;
                }
            }
        }
        private void OsszesPopupLetilt()
        {
            TitulusPopupVisible = false;
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public Boolean Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }
        public EditableAdokedvRecord AdokedvRecord
        {
            get
            {
                return m_AdokedvRecord;
            }
            set
            {
                m_AdokedvRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("AdokedvRecord"));
            }
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each Added raises the count and each removal lowers it, so two errors added and one
            // removed leave 1 and Tarolhat false until the second is cleared.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
            else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (AdokedvRecord.IsValid())
            {
                String err = String.Empty;
                // UjAdokedv chooses the operation code: an insert for a new record, otherwise an
                // update. err receives the provider's message on failure.
                if (dbclient.AdokedvMuv(AdokedvRecord.Record, AdokedvRecord.UjAdokedv ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref err))
                {
                    AdokedvRecord.EndEdit();
                    // Setting DialogResult closes the window, and the Closing handler then skips
                    // the cancel because the result is no longer null.
                    this.DialogResult = true;
                }
                else
                {
                    // On a failed store the edit stays open, so the user can correct and retry.
                    System.Windows.MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + err, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                System.Windows.MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            AdokedvRecord.CancelEdit();
            this.DialogResult = false;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only a bare Alt matches, and while Alt is held WPF reports the letter in SystemKey
            // rather than Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Alt+T clicks TarolButton only while there are no validation errors.
                        // Alt+S always clicks MegsemButton.
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        break;
                    default:
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += (a, b) => DragMove();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag makes a second call return without doing anything.
            if (disposed) return;

            if (disposing)
            {
            }

            if (w != null)
            {
                w.LocationChanged -= w_LocationChanged;
                w.SizeChanged -= w_SizeChanged;
            }

            // After this, tituluswind is null, so the title handlers that use it must not run
            // after Dispose.
            tituluswind.TitulusListDataGrid.MouseDoubleClick -= TitulusListDataGrid_MouseDoubleClick;
            tituluswind = null;

            PropertyChanged = null;
            st.Children.Clear();
            this.PreviewKeyDown -= Window_PreviewKeyDown;

            System.Windows.Application.Current.Deactivated -= Current_Deactivated;
            disposed = true;
        }

        private EditableAdokedvRecord m_AdokedvRecord;
        private String m_WindowTitle = "";
        /// <summary>
        /// Kept in step by Validation_Error. Tarolhat is true only when this is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        public event PropertyChangedEventHandler PropertyChanged;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Set in Adokedv_Loaded to the window that contains tbTitulus, and used to detach the move
        /// and resize handlers in Dispose.
        /// </summary>
        private Window w;
        private Boolean m_TitulusPopupVisible = false;
        private wind_titulus tituluswind = null;
        private bool disposed = false;
    }
}
