/*
 * Lets the user view and edit one record fetched from berdataprovider, with two lookup popups that
 * fill the KulfoldiCimKozteruletJelleg and KulfoldiCimOrszag fields from embedded wind_kozterj and
 * wind_allamp list controls. The constructor loads the record, places the list controls into the
 * stk and stKO panels and hooks their double clicks. Typing in either field copies the record
 * value into the list's Keresett. Return, Tab, a double click or the OK button copies the list's
 * current row into the record and hides the popup. The Modify button starts editing, the Store
 * button saves through BcegMuv and the Cancel button reverts. Tarolhat combines the validation
 * error count with edit mode, and the code raises PropertyChanged for it whenever either changes.
 * Dispose detaches every handler this class attached.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace berdotnet
{
    public partial class wind_bcegkulfoldi : UserControl, INotifyPropertyChanged, IDisposable
    {
        // Editable record
        private EditableBcegRecord m_BcegRecord;

        // Ablak változás
        private Window wi;
        /// <summary>
        /// Windows that host the two lookup text boxes, kept so that Dispose can detach the move
        /// and resize handlers attached in the Loaded handler.
        /// </summary>
        private Window wlo;

        // Validációs hibák száma
        private int m_ErrorCount = 0;

        // DB osztály
        private berdataprovider dbclient = null;

        // Eseménykezelő a fókusznak
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Backing value for IsCegKulfoldiNevFocused, set to true when editing starts.
        /// </summary>
        private bool m_IsCegKulfoldiNevFocused = false;

        private bool m_KulfoldiCimKozteruletJellegPopupVisible = false;

        // Ügyfél, ország userContol-ok
        private wind_kozterj kulfoldicimkozterjwind = null;
        private bool m_KulfoldiCimOrszagPopupVisible = false;
        private wind_allamp kulfoldicimorszwind = null;

        /// <summary>
        /// 0 when GetBcegAdat found no stored record at construction, otherwise 1, and set to 1
        /// after a successful save; it is passed to BcegMuv as is.
        /// </summary>
        private short m_ujadat = 0;

        public wind_bcegkulfoldi(berdataprovider DBClient)
        {   
            InitializeComponent();
            // Bindings resolve against this control's own properties, such as BcegRecord and the
            // two popup visibility flags.
            DataContext = this;
            dbclient = DBClient;

            Bceg megj = dbclient.GetBcegAdat();
            // A null result means no stored record, so an empty editable record is built instead
            // of wrapping the fetched one.
            if(megj == null)
            {
                m_BcegRecord = new EditableBcegRecord(dbclient);
                m_ujadat = 0;
            }   
            else
            {
                m_BcegRecord = new EditableBcegRecord(dbclient, megj);
                m_ujadat = 1;
            }
            kulfoldicimorszwind = new wind_allamp(dbclient);
            kulfoldicimkozterjwind = new wind_kozterj(dbclient);

            // The lookup controls are created once and stay embedded in their panels until Dispose
            // clears them.
            stk.Children.Add(kulfoldicimkozterjwind);
            kulfoldicimkozterjwind.KozterjListDataGrid.MouseDoubleClick += new MouseButtonEventHandler(KulfoldiCimKozterjListDataGrid_MouseDoubleClick);

            stKO.Children.Add(kulfoldicimorszwind);
            kulfoldicimorszwind.AllampListDataGrid.MouseDoubleClick += new MouseButtonEventHandler(KulfoldiCimOrzsagListDataGrid_MouseDoubleClick);
            kulfoldicimorszwind.Sorrend = 3;

            this.Loaded += new RoutedEventHandler(BcegKulfoldiAdatok_Loaded);
            // Closes both popups whenever the application loses activation, so no popup stays open
            // while the application is inactive.
            Application.Current.Deactivated += new EventHandler(Current_Deactivated);

        }

        void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
           
        }

        private void BcegKulfoldiAdatok_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaches itself so the window hookup below runs only once, even if the control is
            // loaded again.
            this.Loaded -= new System.Windows.RoutedEventHandler(BcegKulfoldiAdatok_Loaded);
            // Window.GetWindow only finds a host once the control is in a window, which is why
            // this runs on Loaded rather than in the constructor; a null result is skipped.
            wi = Window.GetWindow(tbKulfoldiCimKozteruletJelleg);
            if (wi != null)
            {
                wi.LocationChanged += new EventHandler(wi_LocationChanged);
                wi.SizeChanged += new SizeChangedEventHandler(wi_SizeChanged);
            }
            wlo = Window.GetWindow(tbKulfoldiCimOrszag);
            if (wlo != null)
            {
                wlo.LocationChanged += new EventHandler(wlo_LocationChanged);
                wlo.SizeChanged += new SizeChangedEventHandler(wlo_SizeChanged);
            }
        }

        private void wlo_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A popup does not move with its window by itself; changing HorizontalOffset and
            // restoring it makes it recompute its placement, for example 0 becomes 0.01 and then 0
            // again.
            double offset = popupKulfoldiCimOrszag.HorizontalOffset;
            popupKulfoldiCimOrszag.HorizontalOffset = offset + 0.01;
            popupKulfoldiCimOrszag.HorizontalOffset = offset;
        }

        private void wlo_LocationChanged(object sender, EventArgs e)
        {
            double offset = popupKulfoldiCimOrszag.HorizontalOffset;
            popupKulfoldiCimOrszag.HorizontalOffset = offset + 0.01;
            popupKulfoldiCimOrszag.HorizontalOffset = offset;
        }

        private void wi_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Same reposition nudge as above, for the other popup when its window is resized.
            double offset = popupKulfoldiCimKozteruletJelleg.HorizontalOffset;
            popupKulfoldiCimKozteruletJelleg.HorizontalOffset = offset + 0.01;
            popupKulfoldiCimKozteruletJelleg.HorizontalOffset = offset;
        }

        private void wi_LocationChanged(object sender, EventArgs e)
        {
            double offset = popupKulfoldiCimKozteruletJelleg.HorizontalOffset;
            popupKulfoldiCimKozteruletJelleg.HorizontalOffset = offset + 0.01;
            popupKulfoldiCimKozteruletJelleg.HorizontalOffset = offset;
        }

        public EditableBcegRecord BcegRecord
        {
            get
            {
                return m_BcegRecord;
            }
            set
            {
                m_BcegRecord = value;

                // Raises a notification so bindings pick up a record that has been replaced.
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("BcegRecord"));
            }
        }

        public bool IsCegKulfoldiNevFocused
        {
            get { return m_IsCegKulfoldiNevFocused; }
            set
            {
                // When the new value equals the current one, the flag is first cleared and
                // announced, so the later set still appears as a change and listeners react again
                // to a repeated true.
                if (m_IsCegKulfoldiNevFocused == value)
                {
                    m_IsCegKulfoldiNevFocused = false;
                    if (PropertyChanged != null)
                        PropertyChanged(this, new PropertyChangedEventArgs("IsCegKulfoldiNevFocused"));
                }
                m_IsCegKulfoldiNevFocused = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("IsCegKulfoldiNevFocused"));
            }
        }

        // Tárolás lehetséges
        public bool Tarolhat
        {
            get
            {
                // Storing is allowed only while editing and with no outstanding validation errors.
                return m_ErrorCount == 0 && m_BcegRecord.InEditMode;
            }
        }

        public bool KulfoldiCimKozteruletJellegPopupVisible
        {
            get { return m_KulfoldiCimKozteruletJellegPopupVisible; }
            set
            {
                // Skips unchanged values, so repeated calls to OsszesPopupLetilt raise no extra
                // notifications.
                if (m_KulfoldiCimKozteruletJellegPopupVisible == value)
                    return;
                m_KulfoldiCimKozteruletJellegPopupVisible = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("KulfoldiCimKozteruletJellegPopupVisible"));
            }
        }

        private void KulfoldiCimKozterjListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            KulfoldiCimKozterJellegVisszaAd();
        }

        private void tbKulfoldiCimKozteruletJelleg_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            // All popups are closed first, so only this field's popup is open after it gains
            // focus.
            KulfoldiCimKozteruletJellegPopupVisible = true;
        }

        private void tbKulfoldiCimKozteruletJelleg_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (kulfoldicimkozterjwind != null)
            {
                // Passes the record's current value to the list as its search text, keeping the
                // list in step with what the user types.
                kulfoldicimkozterjwind.Keresett = m_BcegRecord.KulfoldiCimKozteruletJelleg;
            }
        }

        private void tbKulfoldiCimKozteruletJelleg_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return or Tab accepts the current list row only when the field holds non-blank text,
            // and Escape only hides the popup.
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!String.IsNullOrWhiteSpace(BcegRecord.KulfoldiCimKozteruletJelleg)) KulfoldiCimKozterJellegVisszaAd();
            }
            else
                if (Key.Escape == e.Key)
                {
                    KulfoldiCimKozteruletJellegPopupVisible = false;
                }
        }

        private void btnPopupKK_Click(object sender, RoutedEventArgs e)
        {
            KulfoldiCimKozterJellegVisszaAd();
        }

        private void btnPopupKC_Click(object sender, RoutedEventArgs e)
        {
            KulfoldiCimKozteruletJellegPopupVisible = false;
        }

        // Adatok visszaadása
        private void KulfoldiCimKozterJellegVisszaAd()
        {
            // With no current row nothing is copied and the popup stays open.
            if (kulfoldicimkozterjwind.KozterjRecords.CurrentItem != null)
            {
                m_BcegRecord.KulfoldiCimKozteruletJelleg = ((EditableKozterjRecord)kulfoldicimkozterjwind.KozterjRecords.CurrentItem).KozterMegnev;
                KulfoldiCimKozteruletJellegPopupVisible = false;
            }
        }

        public bool KulfoldiCimOrszagPopupVisible
        {
            get { return m_KulfoldiCimOrszagPopupVisible; }
            set
            {
                if (m_KulfoldiCimOrszagPopupVisible == value)
                    return;
                m_KulfoldiCimOrszagPopupVisible = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("KulfoldiCimOrszagPopupVisible"));
            }
        }

        private void KulfoldiCimOrzsagListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            KulfoldiCimOrszagVisszaAd();
        }

        private void tbKulfoldiCimOrszag_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            KulfoldiCimOrszagPopupVisible = true;
        }

        private void tbKulfoldiCimOrszag_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (kulfoldicimorszwind != null)
            {
                kulfoldicimorszwind.Keresett = m_BcegRecord.KulfoldiCimOrszag;
            }
        }

        private void KulfoldiCimOrszag_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Unlike the handler for the other field, Return or Tab accepts the current row here
            // whatever the field holds.
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                KulfoldiCimOrszagVisszaAd();
            }
            else
                if (Key.Escape == e.Key)
                {
                    KulfoldiCimOrszagPopupVisible = false;
                }
        }

        // Adatok visszaadása
        private void KulfoldiCimOrszagVisszaAd()
        {
            if (kulfoldicimorszwind.AllampRecords.CurrentItem != null)
            {
                // Copies the state name of the selected row into the record, then hides the popup.
                m_BcegRecord.KulfoldiCimOrszag = ((EditableAllampRecord)kulfoldicimorszwind.AllampRecords.CurrentItem).Allamnev;
                KulfoldiCimOrszagPopupVisible = false;
            }
        }

        #region Buttons

        private void btnPopupKOK_Click(object sender, RoutedEventArgs e)
        {
            KulfoldiCimOrszagVisszaAd();
        }

        private void btnPopupKOC_Click(object sender, RoutedEventArgs e)
        {
            KulfoldiCimOrszagPopupVisible = false;
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Megvizsgáljuk a normál billentyűket is
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                }
            }
        }

        private void ButtonModosit_Click(object sender, RoutedEventArgs e)
        {
            // Edit mode is set before BeginEdit, and Tarolhat is announced afterwards so the store
            // button is enabled or disabled again according to the error count.
            BcegRecord.InEditMode = true;
            BcegRecord.BeginEdit();
            // Requests focus on the foreign name field as editing begins.
            IsCegKulfoldiNevFocused = true;

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string err = string.Empty;
            // Converts the current address with CimXmlbe into Record.ceg_kulcim before saving, so
            // the saved data carries the edited address.
            m_BcegRecord.Record.ceg_kulcim = dbclient.CimXmlbe(m_BcegRecord.KulfoldiCim);
            // m_ujadat is passed through as chosen in the constructor, and is 1 after a successful
            // save. If the save fails, neither EndEdit nor leaving edit mode runs, so the user keeps
            // the edited values and can retry or cancel.
            if (dbclient.BcegMuv(m_BcegRecord.Record,m_ujadat,ref err))
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ",
                    MessageBoxButton.OK, MessageBoxImage.Asterisk);
                m_ujadat = 1;
                // EndEdit keeps the edited values, and leaving edit mode then makes Tarolhat
                // false, which the notification below passes to the bindings.
                m_BcegRecord.EndEdit();
                BcegRecord.InEditMode = false;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + System.Environment.NewLine + err, "Hiba",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // CancelEdit reverts the fields changed since BeginEdit before edit mode is left.
            m_BcegRecord.CancelEdit();
            BcegRecord.InEditMode = false;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        #endregion Buttons

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each added validation error raises the count and each removed one lowers it, for
            // example two added and one removed leave 1, so Tarolhat stays false.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        /// <summary>
        /// Shared by every focus handler and by the Deactivated handler, so at most one lookup
        /// popup can be open at a time.
        /// </summary>
        private void OsszesPopupLetilt()
        {
            KulfoldiCimKozteruletJellegPopupVisible = false;
            KulfoldiCimOrszagPopupVisible = false;
        }

        #region IDisposable Members
        /// <summary>
        /// Dispose an object.
        /// </summary>
        public void Dispose()
        {
            // Runs the cleanup once, with disposing set to true.
            Dispose(true);

            // We do not need the finalizer thread to call the cleanup code on this object when the GC runs.
            // When set to true tells the Garbage Collector not to call the objects Finalize() method.
            GC.SuppressFinalize(this);
        }

        private bool disposed = false;

        /// <summary>
        /// Dispose the object.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // This method doesn't do anything if already disposed
            if (disposed)
                return;

            if (disposing)
            {
            }

            // Detaches the window handlers so the host windows no longer reference this control.
            if (wi != null)
            {
                wi.LocationChanged -= new EventHandler(wi_LocationChanged);
                wi.SizeChanged -= new SizeChangedEventHandler(wi_SizeChanged);
            }

            if (wlo != null)
            {
                wlo.LocationChanged -= new EventHandler(wlo_LocationChanged);
                wlo.SizeChanged -= new SizeChangedEventHandler(wlo_SizeChanged);
            }

            // Detaches the double-click handlers from the embedded lists before the references to
            // them are dropped.
            kulfoldicimkozterjwind.KozterjListDataGrid.MouseDoubleClick -=
                new MouseButtonEventHandler(KulfoldiCimKozterjListDataGrid_MouseDoubleClick);
            kulfoldicimorszwind.AllampListDataGrid.MouseDoubleClick -=
                new MouseButtonEventHandler(KulfoldiCimOrzsagListDataGrid_MouseDoubleClick);

            kulfoldicimorszwind = null;
            kulfoldicimkozterjwind = null;

            // Removes the embedded lookup controls from their panels.
            stk.Children.Clear();
            stKO.Children.Clear();

            // Clearing the event drops every PropertyChanged subscriber at once.
            PropertyChanged = null;
            this.PreviewKeyDown -= new KeyEventHandler(UserControl_PreviewKeyDown);

            // Indicate that the instance has been disposed.
            Application.Current.Deactivated -= new EventHandler(Current_Deactivated);
            // Set last, so later calls to Dispose return at the guard at the top.
            disposed = true;
        }
        #endregion
    }
}
