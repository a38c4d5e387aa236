/*
 * A WPF control for viewing and editing one company record's site address and mailing address. It
 * offers four lookup popups, each backed by its own embedded list: public-space type and country,
 * once for the site and once for the mailing address. The constructor loads the record from the
 * data provider, hosts each list in a panel and wires double-click selection. The Loaded handler
 * then hooks the host windows so open popups follow moves and resizes. Typing feeds the record's
 * value to a list as its search term, and accepting copies the list's current item back into the
 * record. Editing runs Modosit, then Tarol or Megsem, with Tarolhat gating the save, and Dispose
 * undoes every subscription.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace berdotnet
{
    public partial class wind_bcegcimadat : UserControl, INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged = null;
        /// <summary>
        /// The record every binding edits, reached through BcegRecord because the control is its
        /// own DataContext.
        /// </summary>
        private EditableBcegRecord m_BcegRecord = null;

        /// <summary>
        /// Net count of validation errors reported to Validation_Error; Tarolhat allows saving only
        /// while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;

        private berdataprovider dbclient = null;

        /// <summary>
        /// Each popup pairs a visibility flag, exposed through a notifying property, with its own
        /// lookup list instance, so the four popups never share a search term or a current item.
        /// </summary>
        private bool m_LevelCimKozteruletJellegPopupVisible = false;
        private wind_kozterj levelcimkozterjwind = null;

        private bool m_TelepKozteruletJellegPopupVisible = false;
        private wind_kozterj telepkozterjwind = null;

        private bool m_TelephelyOrszagPopupVisible = false;
        private wind_allamp teleporszwind = null;

        private bool m_LevelCimOrszagPopupVisible = false;
        private wind_allamp levelorszwind = null;

        /// <summary>
        /// Host windows found through the four popup text boxes, kept so Dispose can detach exactly
        /// the handlers attached in BcegCimAdatok_Loaded.
        /// </summary>
        private Window w = null;
        private Window wi = null;
        private Window wt = null;
        private Window wlo = null;

        /// <summary>
        /// Backing field for IsTelepIrszamFocused; ButtonModosit_Click sets it to true.
        /// </summary>
        private bool m_IsTelepIrszamFocused = false;

        /// <summary>
        /// Tells BcegMuv whether a company record already existed when the form opened. It is 0
        /// when GetBcegAdat returned null and 1 otherwise. TarolButton_Click sets it to 1 after a
        /// successful save, so a later save updates the stored record instead of inserting it again.
        /// </summary>
        private short m_ujadat = 0;

        // Flag: Has Dispose already been called?
        private bool disposed = false;

        public wind_bcegcimadat(berdataprovider DBClient)
        {
            InitializeComponent();

            // Binding to this control makes the XAML paths resolve against BcegRecord, Tarolhat
            // and the popup visibility properties.
            this.DataContext = this;

            dbclient = DBClient;

            levelcimkozterjwind = new wind_kozterj(dbclient);
            telepkozterjwind = new wind_kozterj(dbclient);

            teleporszwind = new wind_allamp(dbclient);
            levelorszwind = new wind_allamp(dbclient);

            // A null result means no stored record yet, so an empty editable record is built.
            // Otherwise the loaded record is wrapped, and m_ujadat records which case happened.
            Bceg b = dbclient.GetBcegAdat();
            if (b == null)
            {
                m_BcegRecord = new EditableBcegRecord(dbclient);
                m_ujadat = 0;
            }
            else
            {
                m_BcegRecord = new EditableBcegRecord(dbclient, b);
                m_ujadat = 1;
            }

            // Each lookup list is placed into its popup's panel, and its grid's double-click
            // accepts the highlighted row. Dispose unhooks the same grids.
            stt.Children.Add(telepkozterjwind);
            telepkozterjwind.KozterjListDataGrid.MouseDoubleClick += TelepKozterjListDataGrid_MouseDoubleClick;

            stl.Children.Add(levelcimkozterjwind);
            levelcimkozterjwind.KozterjListDataGrid.MouseDoubleClick += LevelCimKozterjListDataGrid_MouseDoubleClick;

            stTO.Children.Add(teleporszwind);
            teleporszwind.AllampListDataGrid.MouseDoubleClick += TelephelyOrzsagListDataGrid_MouseDoubleClick;
            teleporszwind.Sorrend = 3;

            stLO.Children.Add(levelorszwind);
            levelorszwind.AllampListDataGrid.MouseDoubleClick += LevelCimOrzsagListDataGrid_MouseDoubleClick;
            levelorszwind.Sorrend = 3;

            // Window.GetWindow can return null before the control is in a window's visual tree, so
            // the window hooks wait for Loaded.
            Loaded += BcegCimAdatok_Loaded;

            // Closes every popup when the application loses activation. Dispose removes this
            // handler, because otherwise Application would keep referencing the control.
            Application.Current.Deactivated += Current_Deactivated;
        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void BcegCimAdatok_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaching first means the window handlers are attached only once, even if Loaded is
            // raised again.
            Loaded -= BcegCimAdatok_Loaded;

            w = Window.GetWindow(tbTelepKozteruletJelleg);
            if (w != null)
            {
                w.LocationChanged += w_LocationChanged;
                w.SizeChanged += w_SizeChanged;
            }

            wi = Window.GetWindow(tbLevelCimKozteruletJelleg);
            if (wi != null)
            {
                wi.LocationChanged += wi_LocationChanged;
                wi.SizeChanged += wi_SizeChanged;
            }

            wt = Window.GetWindow(tbTelephelyOrszag);
            if (wt != null)
            {
                wt.LocationChanged += wt_LocationChanged;
                wt.SizeChanged += wt_SizeChanged;
            }

            wlo = Window.GetWindow(tbLevelCimOrszag);
            if (wlo != null)
            {
                wlo.LocationChanged += wlo_LocationChanged;
                wlo.SizeChanged += wlo_SizeChanged;
            }
        }

        /// <summary>
        /// Changing HorizontalOffset by 0.01 and restoring it makes the Popup recompute its
        /// placement, so an open popup stays beside its text box after the window moves or resizes.
        /// The net offset is unchanged.
        /// </summary>
        private void wlo_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double kul = popupLevelCimOrszag.HorizontalOffset;
            popupLevelCimOrszag.HorizontalOffset = kul + 0.01;
            popupLevelCimOrszag.HorizontalOffset = kul;
        }

        private void wlo_LocationChanged(object sender, EventArgs e)
        {
            double kul = popupLevelCimOrszag.HorizontalOffset;
            popupLevelCimOrszag.HorizontalOffset = kul + 0.01;
            popupLevelCimOrszag.HorizontalOffset = kul;
        }

        private void wt_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double kul = popupTelephelyOrszag.HorizontalOffset;
            popupTelephelyOrszag.HorizontalOffset = kul + 0.01;
            popupTelephelyOrszag.HorizontalOffset = kul;
        }

        private void wt_LocationChanged(object sender, EventArgs e)
        {
            double kul = popupTelephelyOrszag.HorizontalOffset;
            popupTelephelyOrszag.HorizontalOffset = kul + 0.01;
            popupTelephelyOrszag.HorizontalOffset = kul;
        }

        private void wi_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double kul = popupLevelCimKozteruletJelleg.HorizontalOffset;
            popupLevelCimKozteruletJelleg.HorizontalOffset = kul + 0.01;
            popupLevelCimKozteruletJelleg.HorizontalOffset = kul;
        }

        private void w_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double kul = popupTelepKozteruletJelleg.HorizontalOffset;
            popupTelepKozteruletJelleg.HorizontalOffset = kul + 0.01;
            popupTelepKozteruletJelleg.HorizontalOffset = kul;
        }

        /// <summary>
        /// Same nudge for the site public-space popup when its window moves.
        /// </summary>
        private void w_LocationChanged(object sender, EventArgs e)
        {
            double kul = popupTelepKozteruletJelleg.HorizontalOffset;
            popupTelepKozteruletJelleg.HorizontalOffset = kul + 0.01;
            popupTelepKozteruletJelleg.HorizontalOffset = kul;
        }

        private void wi_LocationChanged(object sender, EventArgs e)
        {
            double kul = popupLevelCimKozteruletJelleg.HorizontalOffset;
            popupLevelCimKozteruletJelleg.HorizontalOffset = kul + 0.01;
            popupLevelCimKozteruletJelleg.HorizontalOffset = kul;
        }

        /// <summary>
        /// Raises a change notification so bindings rooted at BcegRecord pick up a replaced record.
        /// </summary>
        public EditableBcegRecord BcegRecord
        {
            get { return m_BcegRecord; }
            set
            {
                m_BcegRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("BcegRecord"));
            }
        }

        /// <summary>
        /// True only when no validation error is outstanding and the record is in edit mode. It
        /// raises no notification of its own, so code that changes either input raises "Tarolhat"
        /// afterwards.
        /// </summary>
        public bool Tarolhat
        {
            get { return m_ErrorCount == 0 && this.m_BcegRecord.InEditMode; }
        }

        /// <summary>
        /// Setting the current value again first sets false and notifies, then sets the value and
        /// notifies a second time. Example: a second true after an earlier true yields a false then
        /// true pair of notifications instead of none.
        /// </summary>
        public bool IsTelepIrszamFocused
        {
            get { return m_IsTelepIrszamFocused; }
            set
            {
                if (m_IsTelepIrszamFocused == value)
                {
                    m_IsTelepIrszamFocused = false;
                    if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("IsTelepIrszamFocused"));
                }

                m_IsTelepIrszamFocused = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("IsTelepIrszamFocused"));
            }
        }
        #region <Telephelyfájl kiegészítő adatai kozterjleg
        /// <summary>
        /// The setter returns early on an unchanged value, so opening an already open popup raises
        /// no notification.
        /// </summary>
        public bool TelepKozteruletJellegPopupVisible
        {
            get
            {
                return m_TelepKozteruletJellegPopupVisible;
            }
            set
            {
                if (m_TelepKozteruletJellegPopupVisible == value) return;
                m_TelepKozteruletJellegPopupVisible = value;
                if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs("TelepKozteruletJellegPopupVisible")); }
            }
        }

        private void TelepKozterjListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TelepKozterJellegVisszaAd();
        }

        /// <summary>
        /// Focusing a lookup field closes all popups first and then opens its own, so focus changes
        /// leave at most this popup open.
        /// </summary>
        private void tbTelepKozteruletJelleg_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            TelepKozteruletJellegPopupVisible = true;
        }

        /// <summary>
        /// The search term is read from the record property rather than from the text box.
        /// </summary>
        private void tbTelepKozteruletJelleg_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (telepkozterjwind != null)
            {
                telepkozterjwind.Keresett = m_BcegRecord.TelephelyKozteruletJelleg;
            }
        }

        /// <summary>
        /// Enter or Tab accepts the highlighted row only when the field has non-whitespace text. An
        /// empty field leaves the popup as it is, and Escape closes it without changing the record.
        /// The event is not marked handled, so Tab still moves focus.
        /// </summary>
        private void tbTelepKozteruletJelleg_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!String.IsNullOrWhiteSpace(BcegRecord.TelephelyKozteruletJelleg)) TelepKozterJellegVisszaAd();
            }
            else
                if (Key.Escape == e.Key)
            {
                TelepKozteruletJellegPopupVisible = false;
            }
        }

        /// <summary>
        /// OK button of the site public-space popup; accepts like Enter.
        /// </summary>
        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            TelepKozterJellegVisszaAd();
        }

        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            TelepKozteruletJellegPopupVisible = false;
        }

        /// <summary>
        /// Copies KozterMegnev of the list's current item into the record and closes the popup.
        /// With no current item, nothing changes and the popup stays open. The cast expects the
        /// list's items to be EditableKozterjRecord.
        /// </summary>
        private void TelepKozterJellegVisszaAd()
        {
            if (telepkozterjwind.KozterjRecords.CurrentItem != null)
            {
                m_BcegRecord.TelephelyKozteruletJelleg = ((EditableKozterjRecord)telepkozterjwind.KozterjRecords.CurrentItem).KozterMegnev;
                TelepKozteruletJellegPopupVisible = false;
            }
        }
        #endregion
        #region Levelezesi cim kozteruletjleg
        public bool LevelCimKozteruletJellegPopupVisible
        {
            get
            {
                return m_LevelCimKozteruletJellegPopupVisible;
            }
            set
            {
                if (m_LevelCimKozteruletJellegPopupVisible == value) return;
                m_LevelCimKozteruletJellegPopupVisible = value;
                if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs("LevelCimKozteruletJellegPopupVisible")); }
            }
        }

        private void LevelCimKozterjListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            LevelCimKozterJellegVisszaAd();
        }

        /// <summary>
        /// The same focus, search and accept flow as the site public-space fields, applied to the
        /// mailing-address public-space value.
        /// </summary>
        private void tbLevelCimKozteruletJelleg_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            LevelCimKozteruletJellegPopupVisible = true;
        }

        private void tbLevelCimKozteruletJelleg_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (levelcimkozterjwind != null)
            {
                levelcimkozterjwind.Keresett = m_BcegRecord.LevelezesiCimKozteruletJelleg;
            }
        }

        /// <summary>
        /// Enter or Tab accepts only when the mailing public-space field holds non-whitespace text,
        /// and Escape closes without a change.
        /// </summary>
        private void tbLevelCimKozteruletJelleg_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!String.IsNullOrWhiteSpace(BcegRecord.LevelezesiCimKozteruletJelleg)) LevelCimKozterJellegVisszaAd();
            }
            else
                if (Key.Escape == e.Key)
            {
                LevelCimKozteruletJellegPopupVisible = false;
            }
        }

        private void btnPopupKi_Click(object sender, RoutedEventArgs e)
        {
            LevelCimKozterJellegVisszaAd();
        }

        private void btnPopupCi_Click(object sender, RoutedEventArgs e)
        {
            LevelCimKozteruletJellegPopupVisible = false;
        }

        /// <summary>
        /// Writes the current item's KozterMegnev into LevelezesiCimKozteruletJelleg. It does
        /// nothing and leaves the popup open while no row is current.
        /// </summary>
        private void LevelCimKozterJellegVisszaAd()
        {
            if (levelcimkozterjwind.KozterjRecords.CurrentItem != null)
            {
                m_BcegRecord.LevelezesiCimKozteruletJelleg = ((EditableKozterjRecord)levelcimkozterjwind.KozterjRecords.CurrentItem).KozterMegnev;
                LevelCimKozteruletJellegPopupVisible = false;
            }
        }
        #endregion


        #region Telephelyfájl kiegészítő adatai Orszag
        public bool TelephelyOrszagPopupVisible
        {
            get
            {
                return m_TelephelyOrszagPopupVisible;
            }
            set
            {
                if (m_TelephelyOrszagPopupVisible == value) return;
                m_TelephelyOrszagPopupVisible = value;
                if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs("TelephelyOrszagPopupVisible")); }
            }
        }

        private void TelephelyOrzsagListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TelephelyOrszagVisszaAd();
        }

        /// <summary>
        /// Opens the site country popup after closing all others.
        /// </summary>
        private void tbTelephelyOrszag_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            TelephelyOrszagPopupVisible = true;
        }

        private void tbTelephelyOrszag_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (teleporszwind != null)
            {
                teleporszwind.Keresett = m_BcegRecord.TelephelyOrszag;
            }
        }

        /// <summary>
        /// Unlike the public-space handlers, Enter or Tab accepts the current row even when the
        /// field is empty or blank.
        /// </summary>
        private void TelephelyOrszag_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                TelephelyOrszagVisszaAd();
            }
            else
                if (Key.Escape == e.Key)
            {
                TelephelyOrszagPopupVisible = false;
            }
        }

        private void btnPopupTOK_Click(object sender, RoutedEventArgs e)
        {
            TelephelyOrszagVisszaAd();
        }

        private void btnPopupTOC_Click(object sender, RoutedEventArgs e)
        {
            TelephelyOrszagPopupVisible = false;
        }

        /// <summary>
        /// Copies Allamnev of the current country item into TelephelyOrszag and closes the popup.
        /// With no current item, the popup stays open and the record is untouched.
        /// </summary>
        private void TelephelyOrszagVisszaAd()
        {
            if (teleporszwind.AllampRecords.CurrentItem != null)
            {
                m_BcegRecord.TelephelyOrszag = ((EditableAllampRecord)teleporszwind.AllampRecords.CurrentItem).Allamnev;
                TelephelyOrszagPopupVisible = false;
            }
        }
        #endregion

        #region Levelezesi cim Orszag
        public bool LevelCimOrszagPopupVisible
        {
            get
            {
                return m_LevelCimOrszagPopupVisible;
            }
            set
            {
                if (m_LevelCimOrszagPopupVisible == value) return;
                m_LevelCimOrszagPopupVisible = value;
                if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs("LevelCimOrszagPopupVisible")); }
            }
        }

        private void LevelCimOrzsagListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            LevelCimOrszagVisszaAd();
        }

        /// <summary>
        /// Opens the mailing country popup after closing all others.
        /// </summary>
        private void tbLevelCimOrszag_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            LevelCimOrszagPopupVisible = true;
        }

        private void tbLevelCimOrszag_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (levelorszwind != null)
            {
                levelorszwind.Keresett = m_BcegRecord.LevelezesiCimOrszag;
            }
        }

        /// <summary>
        /// Enter or Tab always tries to accept, and Escape closes without changing the record.
        /// </summary>
        private void LevelCimOrszag_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                LevelCimOrszagVisszaAd();
            }
            else
                if (Key.Escape == e.Key)
            {
                LevelCimOrszagPopupVisible = false;
            }
        }

        private void btnPopupLOK_Click(object sender, RoutedEventArgs e)
        {
            LevelCimOrszagVisszaAd();
        }

        private void btnPopupLOC_Click(object sender, RoutedEventArgs e)
        {
            LevelCimOrszagPopupVisible = false;
        }

        /// <summary>
        /// Writes the current item's Allamnev into LevelezesiCimOrszag and closes the popup. With
        /// no current item, nothing happens.
        /// </summary>
        private void LevelCimOrszagVisszaAd()
        {
            if (levelorszwind.AllampRecords.CurrentItem != null)
            {
                m_BcegRecord.LevelezesiCimOrszag = ((EditableAllampRecord)levelorszwind.AllampRecords.CurrentItem).Allamnev;
                LevelCimOrszagPopupVisible = false;
            }
        }
        #endregion

        /// <summary>
        /// With Alt held, WPF reports the letter through SystemKey rather than Key. The test
        /// requires Alt alone, so Ctrl+Alt+T does not match.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
                switch (e.SystemKey)
                {
                    case Key.T:
                        {
                            // Raising ClickEvent on the button runs TarolButton_Click through
                            // normal routing. The shortcut saves only while Tarolhat is true.
                            if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, TarolButton));
                            break;
                        }
                    default:
                        break;
                }
        }

        /// <summary>
        /// The two address objects are serialized with CimXmlbe into the raw record's fields before
        /// saving, since BcegMuv receives only the raw record.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            m_BcegRecord.Record.ceg_telephely = dbclient.CimXmlbe(m_BcegRecord.Telephely);
            m_BcegRecord.Record.ceg_levelezesicim = dbclient.CimXmlbe(m_BcegRecord.LevelezesiCim);

            string hiba = string.Empty;
            // On success the edit is committed, edit mode ends and Tarolhat is re-announced. On
            // failure the provider's hiba text is shown and the record stays in edit mode, so the
            // user can correct and save again.
            if (dbclient.BcegMuv(m_BcegRecord.Record, m_ujadat, ref hiba))
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                this.m_BcegRecord.EndEdit();
                m_ujadat = 1;
                BcegRecord.InEditMode = false;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
            }
            else
            {
                MessageBox.Show(String.Format("Hiba történt az adatok tárolása közben!{0}{1}", Environment.NewLine, hiba), "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Discards the edits through the record's CancelEdit, leaves edit mode and re-announces
        /// Tarolhat so the save button disables.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            m_BcegRecord.CancelEdit();
            BcegRecord.InEditMode = false;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// Enters edit mode, starts the record's edit and requests focus on the site postal-code
        /// field through IsTelepIrszamFocused. Raising "Tarolhat" refreshes the save button, which
        /// depends on the edit mode.
        /// </summary>
        private void ButtonModosit_Click(object sender, RoutedEventArgs e)
        {
            BcegRecord.InEditMode = true;
            m_BcegRecord.BeginEdit();
            IsTelepIrszamFocused = true;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }


        /// <summary>
        /// Added increments the count and any other action decrements it, so the count stays
        /// correct only while each Added is later paired with a removal. Example: two invalid
        /// fields give 2, fixing one gives 1, and Tarolhat stays false until 0.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// Fields without a lookup close any open popup when they take focus.
        /// </summary>
        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        /// <summary>
        /// Clears all four visibility flags. Unchanged flags raise no notification because each
        /// setter returns early.
        /// </summary>
        private void OsszesPopupLetilt()
        {
            LevelCimKozteruletJellegPopupVisible = false;
            TelepKozteruletJellegPopupVisible = false;
            LevelCimOrszagPopupVisible = false;
            TelephelyOrszagPopupVisible = false;
        }

        // Public implementation of Dispose pattern callable by consumers.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Protected implementation of Dispose pattern.
        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag makes repeated calls do nothing. The cleanup below runs whatever
            // the value of disposing.
            if (disposed)
                return;

            // Detaching the window events removes the windows' references to this control's
            // handlers.
            if (w != null)
            {
                w.LocationChanged -= w_LocationChanged;
                w.SizeChanged -= w_SizeChanged;
            }

            if (wi != null)
            {
                wi.LocationChanged -= wi_LocationChanged;
                wi.SizeChanged -= wi_SizeChanged;
            }

            if (wt != null)
            {
                wt.LocationChanged -= wt_LocationChanged;
                wt.SizeChanged -= wt_SizeChanged;
            }

            if (wlo != null)
            {
                wlo.LocationChanged -= wlo_LocationChanged;
                wlo.SizeChanged -= wlo_SizeChanged;
            }

            // Grid handlers are removed before the list references are dropped, while the grids
            // can still be reached.
            telepkozterjwind.KozterjListDataGrid.MouseDoubleClick -= TelepKozterjListDataGrid_MouseDoubleClick;
            levelcimkozterjwind.KozterjListDataGrid.MouseDoubleClick -= LevelCimKozterjListDataGrid_MouseDoubleClick;
            teleporszwind.AllampListDataGrid.MouseDoubleClick -= TelephelyOrzsagListDataGrid_MouseDoubleClick;
            levelorszwind.AllampListDataGrid.MouseDoubleClick -= LevelCimOrzsagListDataGrid_MouseDoubleClick;

            telepkozterjwind = null;
            levelcimkozterjwind = null;

            teleporszwind = null;
            levelorszwind = null;

            // Removes the lookup lists from their panels, so they are no longer part of this
            // control's visual tree.
            stt.Children.Clear();
            stl.Children.Clear();
            stTO.Children.Clear();
            stLO.Children.Clear();
            // Dropping every PropertyChanged subscriber stops any further notifications from
            // reaching bound targets.
            PropertyChanged = null;

            // Removes UserControl_PreviewKeyDown from this control's PreviewKeyDown event.
            PreviewKeyDown -= UserControl_PreviewKeyDown;

            // Application outlives the control, so this handler is removed and the flag is set
            // only after all cleanup has run.
            Application.Current.Deactivated -= Current_Deactivated;
            disposed = true;
        }
    }
}
