/*
 * Edits the personal data of one EditableDolgozoRecord in a WPF user control that is its own
 * DataContext, so the XAML binds to the record, to five popup visibility flags and to Tarolhat.
 * Each of five lookup fields hosts a list control inside its own popup: focusing the text box
 * closes every popup and opens its own, and typing pushes a record value into that list's Keresett
 * property. Enter, Tab, a double-click or the popup's OK button then copies the list's current
 * item into the record and closes the popup. Validation errors are counted to decide whether
 * saving is allowed, and saving sends the record to the berdataprovider as either an insert or a
 * modify. Window move and resize handlers are attached only once the control has loaded. Dispose
 * detaches those handlers together with the list and application handlers.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;

namespace berdotnet.dolgozok
{
    /// <summary>
    /// Interaction logic for DolgozoSzemelyesAdatok.xaml
    /// </summary>
    public partial class DolgozoSzemelyesAdatok : UserControl, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Number of validation errors currently active on bound controls, kept by
        /// Validation_Error: plus one for each added error and minus one for each removed error.
        /// Tarolhat allows saving only while this is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private EditableDolgozoRecord m_DolgozoRecord;
        /// <summary>
        /// Shared by every lookup control created in the constructor and by TarolButton_Click for
        /// serializing and saving the record.
        /// </summary>
        private berdataprovider dbclient = null;
        /// <summary>
        /// w, wsz, wa, wa2 and wu are the windows that host each lookup text box, captured in the
        /// Loaded handler. They are kept so that Dispose can detach the same handlers that Loaded
        /// attached. Each stays null if its text box had no window.
        /// </summary>
        private Window w;
        private Window wsz;
        private Window wa;
        private Window wa2;
        private Window wu;
        /// <summary>
        /// Set at the end of Dispose(bool) so that a second Dispose call returns at once instead of
        /// detaching handlers and clearing panels again.
        /// </summary>
        private bool disposed = false;

        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Creates the five lookup controls with the same data provider and sets the record. It
        /// then places each lookup control in its panel and wires its grid double-click to the
        /// matching selection method. The three wind_allamp instances differ only in the Sorrend
        /// value each one receives, which is 3, 4 or 1.
        /// </summary>
        public DolgozoSzemelyesAdatok(berdataprovider DBClient, EditableDolgozoRecord dolgrec)
        {
            InitializeComponent();

            // Bindings in the XAML resolve against this control, so they reach the record through
            // DolgozoRecord and the popups through the *PopupVisible properties.
            DataContext = this;
            dbclient = DBClient;
            tituluswind = new wind_titulus(dbclient);
            allampwind = new wind_allamp(dbclient);
            allamwind = new wind_allamp(dbclient);
            szulorszwind = new wind_allamp(dbclient);
            ucsopwind = new wind_ucsop(dbclient);

            DolgozoRecord = dolgrec;
            // An editing session starts here only when the record is already flagged InEditMode.
            // MegsemButton_Click's CancelEdit and TarolButton_Click's EndEdit close that session.
            if (DolgozoRecord.InEditMode)
            {
                DolgozoRecord.BeginEdit();
            }

            st.Children.Add(tituluswind);
            tituluswind.TitulusListDataGrid.MouseDoubleClick += TitulusListDataGrid_MouseDoubleClick;

            stSzulorsz.Children.Add(szulorszwind);
            szulorszwind.AllampListDataGrid.MouseDoubleClick += SzulorzsagListDataGrid_MouseDoubleClick;
            szulorszwind.Sorrend = 3;

            stAllamp.Children.Add(allampwind);
            allampwind.AllampListDataGrid.MouseDoubleClick += AllampolgListDataGrid_MouseDoubleClick;
            allampwind.Sorrend = 4;

            stAllam.Children.Add(allamwind);
            allamwind.AllampListDataGrid.MouseDoubleClick += AllamListDataGrid_MouseDoubleClick;
            allamwind.Sorrend = 1;


            stUcsop.Children.Add(ucsopwind);
            ucsopwind.UtalasCsoportListDataGrid.MouseDoubleClick += UcsopListDataGrid_MouseDoubleClick;

            // Window.GetWindow can only find the host window once the control is in a visual tree,
            // so window lookup waits for Loaded.
            Loaded += DolgozoSzemelyesAdatok_Loaded;
            // Closes every lookup popup when the application loses activation, so none is left
            // open while the user is in another application. Dispose removes this handler, because
            // Application.Current would otherwise keep a reference to the control.
            Application.Current.Deactivated += Current_Deactivated;
        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void DolgozoSzemelyesAdatok_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes at once so that a later Loaded event, for example after the control is
            // re-parented, does not attach the window handlers a second time.
            Loaded -= DolgozoSzemelyesAdatok_Loaded;
            // Each text box's window is looked up separately. When a lookup returns null, that
            // popup gets no move or resize handling.
            w = Window.GetWindow(tbTitulus);
            if (w != null)
            {
                w.LocationChanged += w_LocationChanged;
                w.SizeChanged += w_SizeChanged;
            }
            wsz = Window.GetWindow(tbSzulorszag);
            if (wsz != null)
            {
                wsz.LocationChanged += wsz_LocationChanged;
                wsz.SizeChanged += wsz_SizeChanged;
            }
            wa = Window.GetWindow(tbAllamp);
            if (wa != null)
            {
                wa.LocationChanged += wa_LocationChanged;
                wa.SizeChanged += wa_SizeChanged;
            }
            wa2 = Window.GetWindow(tbAllam);
            if (wa2 != null)
            {
                wa2.LocationChanged += wa2_LocationChanged;
                wa2.SizeChanged += wa2_SizeChanged;
            }
            wu = Window.GetWindow(tbUcsop);
            if (wu != null)
            {
                wu.LocationChanged += wu_LocationChanged;
                wu.SizeChanged += wu_SizeChanged;
            }
            // In edit mode the focus flag is set to true. The setter notifies even when the value
            // does not change, so the focus binding reacts again on each load.
            if (DolgozoRecord.InEditMode) IsVezeteknevFocused = true; else IsVezeteknevFocused = false;
        }

        /// <summary>
        /// A Popup does not move with its placement target when the host window moves or resizes.
        /// Changing HorizontalOffset makes it recompute its position. The offset is moved by 0.01
        /// and then restored, so the final offset is unchanged, for example 0 → 0.01 → 0. The other
        /// nine window handlers do the same for their own popup.
        /// </summary>
        private void wu_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double p = popupUcsop.HorizontalOffset;
            popupUcsop.HorizontalOffset = p + 0.01;
            popupUcsop.HorizontalOffset = p;
        }

        private void wu_LocationChanged(object sender, EventArgs e)
        {
            double p = popupUcsop.HorizontalOffset;
            popupUcsop.HorizontalOffset = p + 0.01;
            popupUcsop.HorizontalOffset = p;
        }

        private void wa_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double p = popupAllamp.HorizontalOffset;
            popupAllamp.HorizontalOffset = p + 0.01;
            popupAllamp.HorizontalOffset = p;
        }

        private void wa_LocationChanged(object sender, EventArgs e)
        {
            double p = popupAllamp.HorizontalOffset;
            popupAllamp.HorizontalOffset = p + 0.01;
            popupAllamp.HorizontalOffset = p;
        }

        private void wa2_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double p = popupAllam.HorizontalOffset;
            popupAllam.HorizontalOffset = p + 0.01;
            popupAllam.HorizontalOffset = p;
        }

        private void wa2_LocationChanged(object sender, EventArgs e)
        {
            double p = popupAllam.HorizontalOffset;
            popupAllam.HorizontalOffset = p + 0.01;
            popupAllam.HorizontalOffset = p;
        }

        private void wsz_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double p = popupSzulorszag.HorizontalOffset;
            popupSzulorszag.HorizontalOffset = p + 0.01;
            popupSzulorszag.HorizontalOffset = p;
        }

        private void wsz_LocationChanged(object sender, EventArgs e)
        {
            double p = popupSzulorszag.HorizontalOffset;
            popupSzulorszag.HorizontalOffset = p + 0.01;
            popupSzulorszag.HorizontalOffset = p;
        }

        private void w_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double p = popupTitulus.HorizontalOffset;
            popupTitulus.HorizontalOffset = p + 0.01;
            popupTitulus.HorizontalOffset = p;
        }

        private void w_LocationChanged(object sender, EventArgs e)
        {
            double p = popupTitulus.HorizontalOffset;
            popupTitulus.HorizontalOffset = p + 0.01;
            popupTitulus.HorizontalOffset = p;
        }

        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the same record is assigned again.
        /// </summary>
        public EditableDolgozoRecord DolgozoRecord
        {
            get
            {
                return m_DolgozoRecord;
            }
            set
            {
                m_DolgozoRecord = value;

                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("DolgozoRecord"));
            }
        }

        /// <summary>
        /// Computed on each read. It is true only when a record exists, no validation errors are
        /// active and the record is in edit mode. Example: two errors added and one removed leave
        /// m_ErrorCount at 1, so the result is false. Only Validation_Error raises a change
        /// notification for it.
        /// </summary>
        public bool Tarolhat
        {
            get
            {
                if (m_DolgozoRecord != null) return m_ErrorCount == 0 && m_DolgozoRecord.InEditMode;
                else return false;
            }
        }

        #region Titulus popup
        private bool m_TitulusPopupVisible = false;
        public bool TitulusPopupVisible
        {
            get
            {
                return m_TitulusPopupVisible;
            }
            set
            {
                // Assigning the current value does nothing and raises no notification.
                // OsszesPopupLetilt relies on this so that it notifies only for popups that were
                // actually open.
                if (m_TitulusPopupVisible == value) return;

                m_TitulusPopupVisible = value;

                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("TitulusPopupVisible"));
            }
        }
        private wind_titulus tituluswind = null;

        private void TitulusListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TitulusVisszaAd();
        }

        /// <summary>
        /// Closing all popups before opening this one keeps at most one lookup popup open at a
        /// time. The other four GotFocus handlers follow the same pattern.
        /// </summary>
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

        /// <summary>
        /// The filter value is read from the record's Titulus and not from the text box. The null
        /// check covers TextChanged events that arrive before the constructor creates tituluswind
        /// or after Dispose clears it.
        /// </summary>
        private void tbTitulus_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (tituluswind != null)
            {
                tituluswind.Keresett = m_DolgozoRecord.Titulus;
            }
        }

        /// <summary>
        /// Enter or Tab accepts the current list item only when Titulus is not blank. The other
        /// four fields accept on Enter or Tab without this check. The key event is not marked
        /// handled, so Tab still moves focus afterwards.
        /// </summary>
        private void tbTitulus_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgozoRecord.Titulus)) TitulusVisszaAd();
            }
            else if (Key.Escape == e.Key)
            {
                TitulusPopupVisible = false;
            }
        }

        /// <summary>
        /// Copies the TitulusNev of the list's current item into the record and closes the popup.
        /// If the list has no records collection or no current item, nothing changes and the popup
        /// stays open. The current item is cast directly to EditableTitulusRecord.
        /// </summary>
        private void TitulusVisszaAd()
        {
            if (tituluswind.TitulusRecords != null)
            {
                if (tituluswind.TitulusRecords.CurrentItem != null)
                {
                    m_DolgozoRecord.Titulus = ((EditableTitulusRecord)tituluswind.TitulusRecords.CurrentItem).TitulusNev;
                    TitulusPopupVisible = false;
                }
            }
        }

        #endregion //Titulus popup

        #region Születés helye
        private bool m_SzulorszagPopupVisible = false;
        public bool SzulorszagPopupVisible
        {
            get
            {
                return m_SzulorszagPopupVisible;
            }
            set
            {
                if (m_SzulorszagPopupVisible == value) return;

                m_SzulorszagPopupVisible = value;

                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("SzulorszagPopupVisible"));
            }
        }
        private wind_allamp szulorszwind = null;

        private void SzulorzsagListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SzulorszagVisszaAd();
        }

        private void tbSzulorszag_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            SzulorszagPopupVisible = true;
        }

        /// <summary>
        /// The search text comes from SzulorszagNev, while SzulorszagVisszaAd writes into
        /// Szulorszag. These are two different record properties.
        /// </summary>
        private void tbSzulorszag_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (szulorszwind != null)
            {
                szulorszwind.Keresett = m_DolgozoRecord.SzulorszagNev;
            }
        }

        private void tbSzulorszag_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                SzulorszagVisszaAd();
            }
            else if (Key.Escape == e.Key)
            {
                SzulorszagPopupVisible = false;
            }
        }

        private void btnPopupSzoK_Click(object sender, RoutedEventArgs e)
        {
            SzulorszagVisszaAd();
        }

        private void btnPopupSzoC_Click(object sender, RoutedEventArgs e)
        {
            SzulorszagPopupVisible = false;
        }

        /// <summary>
        /// Writes the Allamkod of the selected EditableAllampRecord into Szulorszag. When there is
        /// no current item, the popup stays open and the record is unchanged.
        /// </summary>
        private void SzulorszagVisszaAd()
        {
            if (szulorszwind.AllampRecords != null)
            {
                if (szulorszwind.AllampRecords.CurrentItem != null)
                {
                    m_DolgozoRecord.Szulorszag = ((EditableAllampRecord)szulorszwind.AllampRecords.CurrentItem).Allamkod;
                    SzulorszagPopupVisible = false;
                }
            }
        }
        #endregion

        #region Állampolgárság
        private bool m_AllampPopupVisible = false;
        public bool AllampPopupVisible
        {
            get
            {
                return m_AllampPopupVisible;
            }
            set
            {
                if (m_AllampPopupVisible == value) return;

                m_AllampPopupVisible = value;

                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("AllampPopupVisible"));
            }
        }
        private wind_allamp allampwind = null;

        private void AllampolgListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            AllampVisszaAd();
        }

        /// <summary>
        /// Same selection flow as the Szulorszag field, but the Allamkod goes into Allampolg.
        /// </summary>
        private void AllampVisszaAd()
        {
            if (allampwind.AllampRecords != null)
            {
                if (allampwind.AllampRecords.CurrentItem != null)
                {
                    m_DolgozoRecord.Allampolg = ((EditableAllampRecord)allampwind.AllampRecords.CurrentItem).Allamkod;
                    AllampPopupVisible = false;
                }
            }

        }

        private void tbAllamp_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            AllampPopupVisible = true;
        }

        private void tbAllamp_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (allampwind != null)
            {
                // Filters by AllampolgNev, while AllampVisszaAd writes into Allampolg.
                allampwind.Keresett = m_DolgozoRecord.AllampolgNev;
            }
        }

        private void tbAllamp_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                AllampVisszaAd();
            }
            else if (Key.Escape == e.Key)
            {
                AllampPopupVisible = false;
            }
        }

        private void btnPopupAllampK_Click(object sender, RoutedEventArgs e)
        {
            AllampVisszaAd();
        }

        private void btnPopupAllampC_Click(object sender, RoutedEventArgs e)
        {
            AllampPopupVisible = false;
        }
        #endregion

        #region Külföldi állampolgárság
        private bool m_AllamPopupVisible = false;
        public bool AllamPopupVisible
        {
            get
            {
                return m_AllamPopupVisible;
            }
            set
            {
                if (m_AllamPopupVisible == value) return;

                m_AllamPopupVisible = value;

                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("AllamPopupVisible"));
            }
        }
        private wind_allamp allamwind = null;

        private void AllamListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            AllamVisszaAd();
        }

        /// <summary>
        /// Unlike the two other wind_allamp fields, this one copies Allamkod2 rather than Allamkod,
        /// and it writes into KulfoldiAllam.
        /// </summary>
        private void AllamVisszaAd()
        {
            if (allamwind.AllampRecords != null)
            {
                if (allamwind.AllampRecords.CurrentItem != null)
                {
                    m_DolgozoRecord.KulfoldiAllam = ((EditableAllampRecord)allamwind.AllampRecords.CurrentItem).Allamkod2;
                    AllamPopupVisible = false;
                }
            }
        }

        private void tbAllam_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            AllamPopupVisible = true;
        }

        private void tbAllam_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (allamwind != null)
            {
                // Here the search text is read from KulfoldiAllam, the same property that
                // AllamVisszaAd writes.
                allamwind.Keresett = m_DolgozoRecord.KulfoldiAllam;
            }
        }

        private void tbAllam_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                AllamVisszaAd();
            }
            else if (Key.Escape == e.Key)
            {
                AllamPopupVisible = false;
            }
        }

        private void btnPopupAllamK_Click(object sender, RoutedEventArgs e)
        {
            AllamVisszaAd();
        }

        private void btnPopupAllamC_Click(object sender, RoutedEventArgs e)
        {
            AllamPopupVisible = false;
        }
        #endregion

        #region Utalás csoport
        private bool m_UcsopPopupVisible = false;
        public bool UcsopPopupVisible
        {
            get
            {
                return m_UcsopPopupVisible;
            }
            set
            {
                if (m_UcsopPopupVisible == value) return;

                m_UcsopPopupVisible = value;

                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("UcsopPopupVisible"));
            }
        }
        private wind_ucsop ucsopwind = null;

        private void UcsopListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            UcsopVisszaAd();
        }

        /// <summary>
        /// Writes the UcsopKod of the selected EditableUtalasCsoportRecord into DolgUcsop and
        /// closes the popup. Nothing happens when the list has no current item.
        /// </summary>
        private void UcsopVisszaAd()
        {
            if (ucsopwind.UcsopRecords != null)
            {
                if (ucsopwind.UcsopRecords.CurrentItem != null)
                {
                    m_DolgozoRecord.DolgUcsop = ((EditableUtalasCsoportRecord)ucsopwind.UcsopRecords.CurrentItem).UcsopKod;
                    UcsopPopupVisible = false;
                }
            }
        }

        private void tbUcsop_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            UcsopPopupVisible = true;
        }

        private void tbUcsop_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (ucsopwind != null)
            {
                // Filters by UcsopNev, while selection writes into DolgUcsop.
                ucsopwind.Keresett = m_DolgozoRecord.UcsopNev;
            }
        }

        private void tbUcsop_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                UcsopVisszaAd();
            }
            else if (Key.Escape == e.Key)
            {
                UcsopPopupVisible = false;
            }
        }

        private void btnPopupUcsopK_Click(object sender, RoutedEventArgs e)
        {
            UcsopVisszaAd();
        }

        private void btnPopupUcsopC_Click(object sender, RoutedEventArgs e)
        {
            UcsopPopupVisible = false;
        }
        #endregion

        /// <summary>
        /// Fields that have no lookup close any open popup when they get focus, so a popup does not
        /// stay open beside an unrelated field. DatePicker_GotKeyboardFocus does the same for date
        /// pickers.
        /// </summary>
        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void DatePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        /// <summary>
        /// Errors from tbAdoszam are ignored, so they never change m_ErrorCount and never block
        /// saving. Every other Added action increments the count and every other action decrements
        /// it. Listeners are then told that Tarolhat may have changed.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if ((sender as Control).Name == "tbAdoszam") return;

            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
            else m_ErrorCount--;

            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// The DolgEgyeb data is first serialized by the provider into Record.dolg_egyeb, so the
        /// saved row carries it. The operation is Rogzites for a record with UjDolgozo set and
        /// Modositas otherwise. On success the edit is committed with EndEdit. On failure the
        /// provider's error text is appended to the message and the record stays in edit mode.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            m_DolgozoRecord.Record.dolg_egyeb = dbclient.DolgEgyebAdatXmlbe(m_DolgozoRecord.DolgEgyeb);

            string errorstr = string.Empty;
            if (dbclient.DolgozoMuv(m_DolgozoRecord.Record, m_DolgozoRecord.UjDolgozo ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref errorstr) == true)
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                m_DolgozoRecord.EndEdit();
                if (m_DolgozoRecord.AdoazonValtozott)
                {
                }
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + errorstr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Discards the changes made since BeginEdit. It does not close any popup and does not
        /// reset m_ErrorCount.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            m_DolgozoRecord.CancelEdit();
        }

        /// <summary>
        /// Handles the Alt+T and Alt+S shortcuts. While Alt is held, WPF reports the letter in
        /// SystemKey rather than Key. The modifier test is an exact match, so Ctrl+Alt+T does
        /// nothing. Raising the button's ClickEvent runs the same handler as a mouse click. Alt+T
        /// also requires Tarolhat, so saving cannot bypass the validation state even if the button
        /// is enabled.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (TarolButton.IsEnabled)
                        {
                            if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        }
                        break;
                    case Key.S:
                        if (MegsemButton.IsEnabled)
                            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Hides all five popups. Because each setter returns early on an unchanged value, only
        /// popups that were open raise notifications.
        /// </summary>
        private void OsszesPopupLetilt()
        {
            TitulusPopupVisible = false;
            SzulorszagPopupVisible = false;
            AllampPopupVisible = false;
            AllamPopupVisible = false;
            UcsopPopupVisible = false;
        }

        private bool m_IsVezeteknevFocused = false;
        /// <summary>
        /// Assigning the current value still produces a visible change for the binding. Example:
        /// setting true while it is already true notifies false and then true, so a focus binding
        /// fires again. Assigning a different value gives a single notification.
        /// </summary>
        public bool IsVezeteknevFocused
        {
            get
            {
                return m_IsVezeteknevFocused;
            }
            set
            {
                if (m_IsVezeteknevFocused == value)
                {
                    m_IsVezeteknevFocused = false;
                    //most kell beallitani, hogy utana ertekadas tortenjen es PropertyChanged hivodjon meg
                    if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("IsVezeteknevFocused"));
                }

                m_IsVezeteknevFocused = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("IsVezeteknevFocused"));
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Standard dispose pattern. Because the class has no finalizer, SuppressFinalize has no
        /// further effect here.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
            }

            // Detaches the move and resize handlers so that the host windows no longer reference
            // this control. A window that was null at load time is skipped.
            if (w != null)
            {
                w.LocationChanged -= w_LocationChanged;
                w.SizeChanged -= w_SizeChanged;
            }
            if (wa != null)
            {
                wa.LocationChanged-= wa_LocationChanged;
                wa.SizeChanged -= wa_SizeChanged;
            }
            if (wa2 != null)
            {
                wa2.LocationChanged -= wa2_LocationChanged;
                wa2.SizeChanged -= wa2_SizeChanged;
            }
            if (wsz != null)
            {
                wsz.LocationChanged -= wsz_LocationChanged;
                wsz.SizeChanged -= wsz_SizeChanged;
            }
            if (wu != null)
            {
                wu.LocationChanged -= wu_LocationChanged;
                wu.SizeChanged -= wu_SizeChanged;
            }

            // These lines assume the constructor completed, because each lookup control is
            // dereferenced without a null check. The fields are nulled afterwards, which turns
            // later TextChanged handlers into no-ops through their null checks.
            tituluswind.TitulusListDataGrid.MouseDoubleClick -= TitulusListDataGrid_MouseDoubleClick;
            szulorszwind.AllampListDataGrid.MouseDoubleClick -= SzulorzsagListDataGrid_MouseDoubleClick;
            allampwind.AllampListDataGrid.MouseDoubleClick -= AllampolgListDataGrid_MouseDoubleClick;
            ucsopwind.UtalasCsoportListDataGrid.MouseDoubleClick -= UcsopListDataGrid_MouseDoubleClick;
            allamwind.AllampListDataGrid.MouseDoubleClick -= AllamListDataGrid_MouseDoubleClick;

            tituluswind = null;
            szulorszwind = null;
            allampwind = null;
            allamwind = null;
            ucsopwind = null;

            // Drops all PropertyChanged subscribers, including the XAML bindings, and releases the
            // record reference.
            PropertyChanged = null;
            m_DolgozoRecord = null;

            // Removes the lookup controls from their panels so that they are detached from this
            // control's visual tree.
            st.Children.Clear();
            stSzulorsz.Children.Clear();
            stAllamp.Children.Clear();
            stAllam.Children.Clear();
            stUcsop.Children.Clear();

            // Detaches the UserControl_PreviewKeyDown handler, so the Alt shortcuts no longer
            // reach this control after disposal.
            this.PreviewKeyDown -= UserControl_PreviewKeyDown;

            Application.Current.Deactivated -= Current_Deactivated;
            disposed = true;
        }

        #endregion
    }
}
