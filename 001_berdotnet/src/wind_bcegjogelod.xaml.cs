/*
 * Edits a single company record loaded from the data provider, with two address fields that can be
 * filled by picking from searchable lists shown in popups. The constructor loads the existing
 * record or starts an empty one, builds the two list controls and hosts them in the popups'
 * panels. Typing into either text box pushes the current text into that list's search, and Return,
 * Tab, double-click or the OK button copies the selected list row back into the record. Only one
 * popup is open at a time, and the save command is enabled only while editing with no validation
 * errors. Dispose detaches every handler attached to the window, the application and the list
 * grids.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet
{
    public partial class wind_bcegjogelod : UserControl, INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Number of validation errors currently reported by bound controls; Validation_Error
        /// raises and lowers it, and Tarolhat needs it at zero.
        /// </summary>
        int m_ErrorCount = 0;
        berdataprovider dbclient = null;
        private bool disposed = false;
        /// <summary>
        /// DataContext is set to this control, so the bindings read BcegRecord and the popup flags
        /// from here. Both list controls share the same data provider as the record.
        /// </summary>
        public wind_bcegjogelod(berdataprovider DBClient)
        {
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;
            jogelodcimkozterjwind = new wind_kozterj(dbclient);
            jogelodcimorszwind = new wind_allamp(dbclient);
            Bceg o = dbclient.GetBcegAdat();
            // With no stored record an empty EditableBcegRecord is created and m_ujadat stays 0.
            // Otherwise the loaded record is wrapped and m_ujadat becomes 1, and this flag is
            // later passed to BcegMuv.
            if (o == null)
            {
                m_BcegRecord = new EditableBcegRecord(dbclient);
                m_ujadat = (short)0;
            }
            else
            {
                m_BcegRecord = new EditableBcegRecord(dbclient, o);
                m_ujadat = (short)1;
            }
            stk.Children.Add(jogelodcimkozterjwind);
            jogelodcimkozterjwind.KozterjListDataGrid.MouseDoubleClick += this.JogelodCimKozterjListDataGrid_MouseDoubleClick;
            stJO.Children.Add(jogelodcimorszwind);
            jogelodcimorszwind.AllampListDataGrid.MouseDoubleClick += this.JogelodCimOrzsagListDataGrid_MouseDoubleClick;
            jogelodcimorszwind.Sorrend = 3;
            // The hosting Window is not known until the control is loaded, so window-level hooks
            // are attached in the Loaded handler.
            this.Loaded += new RoutedEventHandler(BcegJogelodAdatok_Loaded);
            // Closes both popups when the application loses activation, so they do not stay on top
            // of other applications.
            Application.Current.Deactivated += this.Current_Deactivated;
        }

		private void Current_Deactivated(object sender, EventArgs e){OsszesPopupLetilt();}

        /// <summary>
        /// Windows that host the two popup text boxes. They are kept so that Dispose can detach the
        /// same handlers.
        /// </summary>
        Window wi;
        Window wlo;

        private void BcegJogelodAdatok_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaches itself so that the window handlers are attached only once, even if the
            // control is loaded again.
            this.Loaded -= new RoutedEventHandler(BcegJogelodAdatok_Loaded);

            wi = Window.GetWindow(tbJogelodCimKozteruletJelleg);
            if (wi != null)
            {
                wi.LocationChanged += new EventHandler(wi_LocationChanged);
                wi.SizeChanged += new SizeChangedEventHandler(wi_SizeChanged);
            }
            wlo = Window.GetWindow(tbJogelodCimOrszag);
            if (wlo != null)
            {
                wlo.LocationChanged += new EventHandler(wlo_LocationChanged);
                wlo.SizeChanged += new SizeChangedEventHandler(wlo_SizeChanged);
            }
        }
        /// <summary>
        /// Popups do not follow their window on their own. Changing HorizontalOffset by 0.01 and
        /// then restoring it makes the popup recompute its position, with no net offset change. The
        /// other three window handlers repeat the same step.
        /// </summary>
        void wlo_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double d = popupJogelodCimOrszag.HorizontalOffset;
            popupJogelodCimOrszag.HorizontalOffset = d + 0.01;
            popupJogelodCimOrszag.HorizontalOffset = d;
        }

        void wlo_LocationChanged(object sender, EventArgs e)
        {
            double d = popupJogelodCimOrszag.HorizontalOffset;
            popupJogelodCimOrszag.HorizontalOffset = d + 0.01;
            popupJogelodCimOrszag.HorizontalOffset = d;
        }
        void wi_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double d = popupJogelodCimKozteruletJelleg.HorizontalOffset;
            popupJogelodCimKozteruletJelleg.HorizontalOffset = d + 0.01;
            popupJogelodCimKozteruletJelleg.HorizontalOffset = d;
        }

        void wi_LocationChanged(object sender, EventArgs e)
        {
            double d = popupJogelodCimKozteruletJelleg.HorizontalOffset;
            popupJogelodCimKozteruletJelleg.HorizontalOffset = d + 0.01;
            popupJogelodCimKozteruletJelleg.HorizontalOffset = d;
        }

        EditableBcegRecord m_BcegRecord;
        public EditableBcegRecord BcegRecord
        {
            get
            {
                return m_BcegRecord;
            }
            set
            {
                m_BcegRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("BcegRecord"));
            }
        }

        private bool m_IsJogelodNevFocused = false;
        public bool IsJogelodNevFocused
        {
            get
            {
                return m_IsJogelodNevFocused;
            }
            // If the same value is assigned again, the flag is first set to false and announced,
            // so bindings see a change each time. For example, assigning true while it is already
            // true sends false, then true. This is what lets ButtonModosit_Click move focus again
            // on every click.
            set
            {
                if (m_IsJogelodNevFocused == value)
                {
                    m_IsJogelodNevFocused = false;
                    if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("IsJogelodNevFocused"));
                }
                m_IsJogelodNevFocused = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("IsJogelodNevFocused"));
            }
        }

        /// <summary>
        /// True only while the record is in edit mode and m_ErrorCount is 0. Callers raise
        /// PropertyChanged for this name by hand whenever either input changes.
        /// </summary>
        public bool Tarolhat
        {
            get
            {
                return (m_ErrorCount == 0 && m_BcegRecord.InEditMode);
            }
        }

        #region JOGELOD CIM KOZTERULETNEV KEZELESE

        private bool m_JogelodCimKozteruletJellegPopupVisible = false;
        public bool JogelodCimKozteruletJellegPopupVisible
        {
            get
            {
                return m_JogelodCimKozteruletJellegPopupVisible;
            }
            set
            {
                // Returns early on an unchanged value, so OsszesPopupLetilt does not raise
                // notifications for popups that are already closed.
                if (m_JogelodCimKozteruletJellegPopupVisible == value) return;
                m_JogelodCimKozteruletJellegPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("JogelodCimKozteruletJellegPopupVisible"));
            }
        }
        wind_kozterj jogelodcimkozterjwind = null;
        private void JogelodCimKozterjListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            JogelodCimKozterJellegVisszaAd();
        }
        private void tbJogelodCimKozteruletJelleg_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            JogelodCimKozteruletJellegPopupVisible = true;
        }
        /// <summary>
        /// Reads the text from the record, not from the text box. This relies on the binding having
        /// already updated JogelodCimKozteruletJelleg when TextChanged fires.
        /// </summary>
        private void tbJogelodCimKozteruletJelleg_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (jogelodcimkozterjwind != null)
            {
                jogelodcimkozterjwind.Keresett = m_BcegRecord.JogelodCimKozteruletJelleg;
            }
        }
        /// <summary>
        /// Return or Tab accepts the selected row only when the field is not blank. Escape only
        /// closes the popup. The event is never marked handled, so Tab still moves focus on.
        /// </summary>
        private void tbJogelodCimKozteruletJelleg_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((Key.Return == e.Key) || ((Key.Tab == e.Key)))
            {
                if (!string.IsNullOrWhiteSpace(BcegRecord.JogelodCimKozteruletJelleg)) JogelodCimKozterJellegVisszaAd();
            }//if ret || tab
            else
            {
                if (Key.Escape == e.Key)
                {
                    JogelodCimKozteruletJellegPopupVisible = false;
                }
            }//endelse
        }
        private void btnPopupKK_Click(object sender, RoutedEventArgs e)
        {
            JogelodCimKozterJellegVisszaAd();
        }
        private void btnPopupKC_Click(object sender, RoutedEventArgs e)
        {
            JogelodCimKozteruletJellegPopupVisible = false;
        }
        /// <summary>
        /// Does nothing when the list has no current item, and the popup then stays open. The
        /// selection must come from KozterjRecords.CurrentItem, which is cast to
        /// EditableKozterjRecord.
        /// </summary>
        private void JogelodCimKozterJellegVisszaAd()
        {
            if (jogelodcimkozterjwind.KozterjRecords.CurrentItem != null)
            {
                m_BcegRecord.JogelodCimKozteruletJelleg = ((EditableKozterjRecord)jogelodcimkozterjwind.KozterjRecords.CurrentItem).KozterMegnev;
                JogelodCimKozteruletJellegPopupVisible = false;
            }
        }
        #endregion

        #region JOGELODCIMORSZAG KEZEL
        private bool m_JogelodCimOrszagPopupVisible = false;
        public bool JogelodCimOrszagPopupVisible
        {
            get
            {
                return m_JogelodCimOrszagPopupVisible;
            }
            set
            {
                if (m_JogelodCimOrszagPopupVisible == value) return;
                m_JogelodCimOrszagPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("JogelodCimOrszagPopupVisible"));
            }
        }
        wind_allamp jogelodcimorszwind = null;
        private void JogelodCimOrzsagListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            JogelodCimOrszagVisszaAd();
        }
        private void tbJogelodCimOrszag_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            JogelodCimOrszagPopupVisible = true;
        }
        private void tbJogelodCimOrszag_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (jogelodcimorszwind != null)
            {
                jogelodcimorszwind.Keresett = m_BcegRecord.JogelodCimOrszag;
            }
        }
        /// <summary>
        /// Unlike the other field, Return and Tab accept the current list row even when the field
        /// is empty.
        /// </summary>
        private void JogelodCimOrszag_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((Key.Return == e.Key) || ((Key.Tab == e.Key)))
            {
                JogelodCimOrszagVisszaAd();
            }//if ret || tab
            else
            {
                if (Key.Escape == e.Key)
                {
                    JogelodCimOrszagPopupVisible = false;
                }
            }//endelse
        }
        private void btnPopupJOK_Click(object sender, RoutedEventArgs e)
        {
            JogelodCimOrszagVisszaAd();
        }
        private void btnPopupJOC_Click(object sender, RoutedEventArgs e)
        {
            JogelodCimOrszagPopupVisible = false;
        }
        /// <summary>
        /// Copies Allamnev from the list's current item into the record and closes the popup. With
        /// no current item, nothing changes.
        /// </summary>
        private void JogelodCimOrszagVisszaAd()
        {
            if (jogelodcimorszwind.AllampRecords.CurrentItem != null)
            {
                m_BcegRecord.JogelodCimOrszag = ((EditableAllampRecord)jogelodcimorszwind.AllampRecords.CurrentItem).Allamnev;
                JogelodCimOrszagPopupVisible = false;
            }
        }
        #endregion
        /// <summary>
        /// While Alt is held, WPF reports the letter in SystemKey rather than Key. Alt+T raises the
        /// save button's Click only when saving is allowed, so the shortcut cannot bypass Tarolhat.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case (Key.T):
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                }
            }
        }
        /// <summary>
        /// InEditMode is set before BeginEdit, and Tarolhat is announced again so the save button
        /// re-evaluates its enabled state.
        /// </summary>
        private void ButtonModosit_Click(object sender, RoutedEventArgs e)
        {
            BcegRecord.InEditMode = true;
            BcegRecord.BeginEdit();
            IsJogelodNevFocused = true;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string hibastring = string.Empty;
            // The address is converted through CimXmlbe into the record's jogelod_cim field before
            // saving, so the stored record carries the address as it was edited.
            m_BcegRecord.Record.jogelod_cim = dbclient.CimXmlbe(m_BcegRecord.JogelodCim);
            // BcegMuv reports failure through its return value and fills hibastring with the
            // message shown to the user. On failure, edit mode and the pending changes are kept,
            // so the user can correct them and save again.
            if (dbclient.BcegMuv(m_BcegRecord.Record, m_ujadat, ref hibastring))
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                m_BcegRecord.EndEdit();
                // After the first successful save the flag is 1, so later saves pass the same
                // value as for a record that was loaded at start.
                m_ujadat = (short)1;
                BcegRecord.InEditMode = false;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibastring, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// CancelEdit restores the values saved by BeginEdit, and then edit mode is left, which
        /// disables saving.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            m_BcegRecord.CancelEdit();
            BcegRecord.InEditMode = false;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// Every Added action increments the counter and every other action decrements it. The
        /// count therefore stays correct only if each reported error is later reported as removed.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
            else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// Value passed to BcegMuv: 0 when no stored record existed at construction, 1 after
        /// loading one or after a successful save.
        /// </summary>
        short m_ujadat = 0;

        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        /// <summary>
        /// Called whenever a field without a popup gets focus and before a popup opens, so at most
        /// one popup is visible at a time.
        /// </summary>
        private void OsszesPopupLetilt()
        {
            JogelodCimKozteruletJellegPopupVisible = false;
            JogelodCimOrszagPopupVisible = false;
        }
		
		public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes a second call return at once. Without it, the list fields, which
        /// are set to null below, would be dereferenced again.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {

            }
            
            // Removing a newly created delegate works because delegates compare equal by target
            // and method. The window was captured in the Loaded handler and stays null if the
            // control never loaded.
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
            // Application.Current may already be null during shutdown, so it is checked before
            // unsubscribing.
            if (Application.Current != null) Application.Current.Deactivated -= this.Current_Deactivated;
            jogelodcimkozterjwind.KozterjListDataGrid.MouseDoubleClick -= this.JogelodCimKozterjListDataGrid_MouseDoubleClick;
            jogelodcimorszwind.AllampListDataGrid.MouseDoubleClick -= this.JogelodCimOrzsagListDataGrid_MouseDoubleClick;
            jogelodcimkozterjwind = null;
            jogelodcimorszwind = null;
            // Removes the list controls from their panels after their grid handlers are detached,
            // so nothing in this control still references them.
            stk.Children.Clear();
            stJO.Children.Clear();
			PropertyChanged = null;
			this.PreviewKeyDown -= new KeyEventHandler(UserControl_PreviewKeyDown);
            disposed = true;
        }

        /// <summary>
        /// The date picker has no popup of its own here, so taking focus only closes the other two
        /// popups.
        /// </summary>
        private void DatePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OsszesPopupLetilt();
        }

    }

    
}
