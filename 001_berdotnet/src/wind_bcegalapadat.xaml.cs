/*
 * A WPF user control for viewing and editing one record that it loads from berdataprovider. The
 * record is wrapped in an EditableBcegRecord that the XAML binds to. A wind_titulus list is hosted
 * inside st and opened as a popup beside tbTitulus, and the chosen entry's TitulusNev is copied
 * into the record. Editing starts with ButtonModosit_Click. TarolButton_Click then saves through
 * BcegMuv, and MegsemButton_Click cancels. Tarolhat, which enables saving, combines the edit mode
 * with a running count of validation errors. Dispose detaches the window and application event
 * handlers attached during construction and loading.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace berdotnet
{
    public partial class wind_bcegalapadat : UserControl, INotifyPropertyChanged, IDisposable
    {
        public wind_bcegalapadat(berdataprovider DBClient)
        {
            InitializeComponent();
            // Bindings in the XAML to BcegRecord, Tarolhat, TitulusPopupVisible and
            // IsCegnevFocused resolve against this control.
            this.DataContext = this;
            dbclient = DBClient;

            // A null result means there is no stored record yet, so m_ujadat starts at 0. It is
            // passed to BcegMuv on the first save.
            Bceg bceg = dbclient.GetBcegAdat();
            if (bceg == null)
            {
                m_BcegRecord = new EditableBcegRecord(dbclient);
                m_ujadat = 0;
            }
            else
            {
                m_BcegRecord = new EditableBcegRecord(dbclient, bceg);
                m_ujadat = 1;
            }

            tituluswind = new wind_titulus(dbclient);
            st.Children.Add(tituluswind);
            tituluswind.TitulusListDataGrid.MouseDoubleClick += TitulusListDataGrid_MouseDoubleClick;

            Loaded += BcegAlapAdatok_Loaded;
            // Application.Deactivated is a static event, so it keeps a reference to this control
            // until Dispose removes the handler.
            Application.Current.Deactivated += Current_Deactivated;
        }

        private void Current_Deactivated(object sender, EventArgs e) => OsszesPopupLetilt();

        private void BcegAlapAdatok_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler removes itself so the window handlers are attached only once, even if
            // Loaded is raised again. If the control is not hosted in a window, no handlers are
            // attached.
            Loaded -= BcegAlapAdatok_Loaded;
            w = Window.GetWindow(tbTitulus);
            if (w != null)
            {
                w.LocationChanged += w_LocationChanged;
                w.SizeChanged += w_SizeChanged;
            }
        }

        private void w_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A Popup does not follow its target when the owning window moves or resizes. Setting
            // a different offset and then restoring the old one makes WPF recompute the popup's
            // position.
            double h = popupTitulus.HorizontalOffset;
            popupTitulus.HorizontalOffset = h + .01;
            popupTitulus.HorizontalOffset = h;
        }
        private void w_LocationChanged(object sender, EventArgs e)
        {
            double h = popupTitulus.HorizontalOffset;
            popupTitulus.HorizontalOffset = h + .01;
            popupTitulus.HorizontalOffset = h;
        }

        public EditableBcegRecord BcegRecord
        {
            get => m_BcegRecord;
            set
            {
                m_BcegRecord = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("BcegRecord"));
            }
        }

        public bool IsCegnevFocused
        {
            get => m_IsCegnevFocused;
            set
            {
                // When the value is unchanged, it is first reset to false with a notification.
                // Setting true while already true therefore still gives bound targets a
                // false-to-true change to react to.
                if (m_IsCegnevFocused == value)
                {
                    m_IsCegnevFocused = false;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsCegnevFocused"));
                }
                m_IsCegnevFocused = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsCegnevFocused"));
            }
        }

        /// <summary>
        /// This property has no setter that could notify. Every method that changes m_ErrorCount or
        /// InEditMode raises PropertyChanged for it by hand.
        /// </summary>
        public bool Tarolhat => m_ErrorCount == 0 && m_BcegRecord.InEditMode;

        public bool TitulusPopupVisible
        {
            get => m_TitulusPopupVisible;
            set
            {
                if (m_TitulusPopupVisible == value) return;
                m_TitulusPopupVisible = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("TitulusPopupVisible"));
            }
        }

        private void TitulusListDataGrid_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e) => TitulusVisszaAd();
        private void tbTitulus_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            TitulusPopupVisible = true;
        }

        private void btnPopupK_Click(object sender, RoutedEventArgs e) => TitulusVisszaAd();
        private void btnPopupC_Click(object sender, RoutedEventArgs e) => TitulusPopupVisible = false;

        private void tbTitulus_TextChanged(object sender, TextChangedEventArgs e)
        {
            // TextChanged can fire during InitializeComponent, before tituluswind is created. The
            // filter is taken from the record's value, not from the box's text.
            if (tituluswind != null) 
            {
                tituluswind.Keresett = m_BcegRecord.Titulus;
            }
        }

        private void tbTitulus_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // e.Handled is not set, so Tab still moves focus after the popup's current entry has
            // been taken.
            if (System.Windows.Input.Key.Return == e.Key || System.Windows.Input.Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(BcegRecord.Titulus)) TitulusVisszaAd();
            }
            else
            {
                if (System.Windows.Input.Key.Escape == e.Key)
                {
                    TitulusPopupVisible = false;
                }
            }
        }

        private void TitulusVisszaAd()
        {
            // If the list has no current item, nothing is copied and the popup stays open.
            if (tituluswind.TitulusRecords.CurrentItem != null)
            {
                m_BcegRecord.Titulus = ((EditableTitulusRecord)tituluswind.TitulusRecords.CurrentItem).TitulusNev;
                TitulusPopupVisible = false;
            }
        }

        private void UserControl_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // While Alt is held, WPF reports the pressed key in SystemKey rather than Key.
            if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case System.Windows.Input.Key.T:
                        {
                            // Raising Click sends Alt+T through the same TarolButton_Click handler
                            // as a mouse click, but only while saving is allowed.
                            if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, TarolButton));
                            break;
                        }

                }
            }
        }

        private void ButtonModosit_Click(object sender, RoutedEventArgs e)
        {
            // IsCegnevFocused moves focus into the bound field. Tarolhat is announced because it
            // depends on InEditMode.
            BcegRecord.InEditMode = true;
            BcegRecord.BeginEdit();
            IsCegnevFocused = true;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
        }
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string strError = string.Empty;
            // On failure, BcegMuv can fill strError, and the text is appended to the error
            // message. Edit mode stays on, so the user can retry.
            if (dbclient.BcegMuv(m_BcegRecord.Record, m_ujadat, ref strError))
            {

                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);

                m_BcegRecord.EndEdit();
                // After a first successful save, later saves pass 1, the same as for a record that
                // existed at construction.
                m_ujadat = 1;
                BcegRecord.InEditMode = false;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + strError, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            m_BcegRecord.CancelEdit();
            BcegRecord.InEditMode = false;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// Example: two invalid fields give a count of 2. Fixing one leaves 1, so Tarolhat stays
        /// false until both are fixed.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e) => OsszesPopupLetilt();
        private void OsszesPopupLetilt()
        {
            TitulusPopupVisible = false;
        }

        private void DatePicker_GotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e) => OsszesPopupLetilt();

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposing branch is empty, so all cleanup runs on every first call. The disposed
        /// flag turns later calls into no-ops.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
            }
            if (w != null)
            {
                w.LocationChanged -= w_LocationChanged;
                w.SizeChanged -= w_SizeChanged;
            }
            tituluswind.TitulusListDataGrid.MouseDoubleClick -= TitulusListDataGrid_MouseDoubleClick;
            tituluswind = null;

            st.Children.Clear();
            // Clearing the event drops every listener, including the XAML bindings.
            PropertyChanged = null;
            PreviewKeyDown -= UserControl_PreviewKeyDown;
            Application.Current.Deactivated -= Current_Deactivated;
            disposed = true;
        }

        private EditableBcegRecord m_BcegRecord;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Holds the number of validation errors currently shown by bound fields. It is adjusted
        /// only by Validation_Error.
        /// </summary>
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;
        private bool m_IsCegnevFocused = false;
        private bool m_TitulusPopupVisible = false;
        /// <summary>
        /// The host window is captured on Loaded and kept so Dispose can detach the LocationChanged
        /// and SizeChanged handlers.
        /// </summary>
        private Window w;
        private wind_titulus tituluswind = null;
        /// <summary>
        /// Holds 0 while no stored record exists and 1 once one does. The value is sent to BcegMuv
        /// with each save.
        /// </summary>
        short m_ujadat = 0;
        bool disposed = false;

    }
}
