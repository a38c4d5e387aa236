/*
 * Two WPF dialog windows that each edit one record inside an edit transaction: the constructor
 * calls BeginEdit, a successful save calls EndEdit and closes with DialogResult true, and cancel
 * calls CancelEdit and closes with false. Both count binding validation errors to drive Tarolhat,
 * offer Alt+T as a keyboard save, and can be dragged by the mouse. TelephelyPopup also hosts two
 * lookup lists in popups attached to text boxes. Typing filters the list, and a pick copies the
 * list's current item into the record. At most one popup is open, all close when the application
 * loses activation, and they are repositioned when the host window moves or resizes. A settlement
 * code can also be picked in a separate modal dialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet
{
    #region TelephelyPopup
    public partial class TelephelyPopup : Window, System.ComponentModel.INotifyPropertyChanged
    {
        #region KisPopup mezők és tulajdonságok

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Record being edited; the constructor opens its edit transaction, and the lookup handlers
        /// write picked values straight into it.
        /// </summary>
        private EditableTelephelyRecord m_TelephelyRecord;
        /// <summary>
        /// Window hosting the street-type text box; its move and resize events reposition that
        /// field's popup.
        /// </summary>
        private System.Windows.Window w;
        /// <summary>
        /// Window hosting the country text box; its move and resize events reposition the country
        /// popup.
        /// </summary>
        private System.Windows.Window wt;

        private string m_WindowTitle = "";
        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("WindowTitle"));
            }
        }
        private int m_ErrorCount = 0;
        /// <summary>
        /// True only while no binding reports a validation error; Alt+T consults it before saving.
        /// </summary>
        public bool Tarolhat { get { return m_ErrorCount == 0; } }

        private berdataprovider dbclient = null;
        public EditableTelephelyRecord TelephelyRecord
        {
            get { return m_TelephelyRecord; }
            set
            {
                m_TelephelyRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("TelephelyRecord"));
            }
        }

        #endregion

        #region KisPopup Metódusai
        public TelephelyPopup(berdataprovider DBClient, EditableTelephelyRecord thelyrec)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            // The property setter raises TelephelyRecord, so bindings see the new record before
            // BeginEdit starts the edit transaction.
            TelephelyRecord = thelyrec;
            TelephelyRecord.BeginEdit();
            // The lookup windows are created after InitializeComponent, so the TextChanged
            // handlers guard against them still being null.
            telepkozterjwind = new wind_kozterj(dbclient);
            teleporszwind = new wind_allamp(dbclient);
            stt.Children.Add(telepkozterjwind);
            telepkozterjwind.KozterjListDataGrid.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(TelepKozterjListDataGrid_MouseDoubleClick);

            stTO.Children.Add(teleporszwind);
            teleporszwind.AllampListDataGrid.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(TelephelyOrzsagListDataGrid_MouseDoubleClick);
            // teleporszwind.Sorrend is set once here, after the grid's double-click handler is
            // attached.
            teleporszwind.Sorrend = 3;

            this.Loaded += new RoutedEventHandler(Telephely_Loaded);
            // The popups use StaysOpen="True", so they would float above other applications after
            // switching away; closing them on deactivation prevents that. This handler is attached
            // to the application and removed when the window closes.
            Application.Current.Deactivated += new System.EventHandler(Current_Deactivated);
            this.Closed += (s, e) => Application.Current.Deactivated -= new System.EventHandler(Current_Deactivated);
        }

        void Current_Deactivated(object sender, System.EventArgs e)
        {
            OsszesPopupLetilt();
        }

        void Telephely_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaching itself keeps the move and resize handlers from being attached again if
            // Loaded is raised a second time.
            this.Loaded -= Telephely_Loaded;

            w = Window.GetWindow(tbTelepKozteruletJelleg);
            if (w != null)
            {
                w.LocationChanged += w_LocationChanged;
                w.SizeChanged += w_SizeChanged;
            }
            wt = Window.GetWindow(tbTelephelyOrszag);
            if (wt != null)
            {
                wt.LocationChanged += wt_LocationChanged;
                wt.SizeChanged += wt_SizeChanged;
            }
        }

        /// <summary>
        /// Setting HorizontalOffset to a different value and back makes the Popup recalculate its
        /// placement. This keeps the country popup next to its text box after a resize without
        /// leaving the offset changed.
        /// </summary>
        void wt_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            double horizontal = popupTelephelyOrszag.HorizontalOffset;
            popupTelephelyOrszag.HorizontalOffset = horizontal + 0.01;
            popupTelephelyOrszag.HorizontalOffset = horizontal;
        }

        /// <summary>
        /// Same nudge as on resize, so the country popup follows the window when it is dragged.
        /// </summary>
        void wt_LocationChanged(object sender, System.EventArgs e)
        {
            double horizontal = popupTelephelyOrszag.HorizontalOffset;
            popupTelephelyOrszag.HorizontalOffset = horizontal + 0.01;
            popupTelephelyOrszag.HorizontalOffset = horizontal;
        }
        
        /// <summary>
        /// Nudges the street-type popup offset by 0.01 and back so the popup recalculates its
        /// position after the window moves.
        /// </summary>
        void w_LocationChanged(object sender, System.EventArgs e)
        {
            double horizontal = popupTelepKozteruletJelleg.HorizontalOffset;
            popupTelepKozteruletJelleg.HorizontalOffset = horizontal + 0.01;
            popupTelepKozteruletJelleg.HorizontalOffset = horizontal;
        }

        /// <summary>
        /// Same offset nudge for the street-type popup after a resize.
        /// </summary>
        void w_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            double horizontal = popupTelepKozteruletJelleg.HorizontalOffset;
            popupTelepKozteruletJelleg.HorizontalOffset = horizontal + 0.01;
            popupTelepKozteruletJelleg.HorizontalOffset = horizontal;
        }

        /// <summary>
        /// Save path: IsValid must pass before anything is stored. The structured address is first
        /// converted by CimXmlbe into the record's telephely_cim. TelephelyMuv is then called with
        /// Rogzites for a new site and Modositas otherwise, and a result above 0 counts as success.
        /// On failure the text returned through ret is appended to the error message, and the
        /// dialog stays open with the edit still pending.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (TelephelyRecord.IsValid())
            {
                TelephelyRecord.Record.telephely_cim = dbclient.CimXmlbe(TelephelyRecord.TelephelyCim);
                string ret = string.Empty;
                if (dbclient.TelephelyMuv(TelephelyRecord.Record, TelephelyRecord.UjTelephely ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref ret) > 0)
                {
                    // EndEdit comes before DialogResult because setting DialogResult closes the
                    // dialog.
                    TelephelyRecord.EndEdit();
                    DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + System.Environment.NewLine + ret, "Hiba",
                                           MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba",
                                      MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // CancelEdit discards the changes made since BeginEdit in the constructor before the
            // dialog closes with false.
            TelephelyRecord.CancelEdit();
            DialogResult = false;
        }

        /// <summary>
        /// Each Added event increments the counter and every other action decrements it. For
        /// example, two failing fields give 2, and fixing one gives 1, so Tarolhat stays false
        /// until both are fixed.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// With Alt held, WPF reports the key in SystemKey rather than Key. The check requires Alt
        /// alone, so Ctrl+Alt+T does nothing. The Click is raised on TarolButton so the shortcut
        /// runs exactly the same save path as a mouse click.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case System.Windows.Input.Key.T:
                        if (Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, TarolButton));
                        break;

                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Pressing the left button anywhere the event reaches the window starts dragging the
            // borderless dialog.
            this.MouseLeftButtonDown += ((a, b) => { this.DragMove(); });
        }

        #endregion

        #region TelephelyPopup
        #region KisPopup mezők és tulajdonságok

        private bool m_TelepKozteruletJellegPopupVisible = false;
        private wind_kozterj telepkozterjwind = null;
        public bool TelepKozteruletJellegPopupVisible
        {
            get { return m_TelepKozteruletJellegPopupVisible; }
            set
            {
                // Returning early on an unchanged value avoids raising PropertyChanged when
                // nothing changed.
                if (m_TelepKozteruletJellegPopupVisible == value) return;
                m_TelepKozteruletJellegPopupVisible = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("TelepKozteruletJellegPopupVisible"));
            }
        }

        #endregion

        #region KisPopup Metódusai
        private void TelepKozterjListDataGrid_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            TelepKozterJellegVisszaAd();
        }

        private void tbTelepKozteruletJelleg_GotFocus(object sender, RoutedEventArgs e)
        {
            // Closing every popup first keeps only the popup of the focused field open.
            OsszesPopupLetilt();
            TelepKozteruletJellegPopupVisible = true;
        }

        private void tbTelepKozteruletJelleg_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (telepkozterjwind != null)
            {
                // Passes the record's value rather than the text box text, so the list filter
                // follows whatever the binding has written into the record.
                telepkozterjwind.Keresett = m_TelephelyRecord.TelephelyKozteruletJelleg;
            }
        }

        private void tbTelepKozteruletJelleg_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Return or Tab accepts the list's current item only when the field is not blank. With
            // an empty field the key just passes on, and Tab still moves focus because the event
            // is not marked handled.
            if (System.Windows.Input.Key.Return == e.Key || System.Windows.Input.Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(TelephelyRecord.TelephelyKozteruletJelleg))
                    TelepKozterJellegVisszaAd();
            }
            else
            {
                if (System.Windows.Input.Key.Escape == e.Key)
                {
                    // Escape hides the list without changing the typed value.
                    TelepKozteruletJellegPopupVisible = false;
                }
            }
        }

        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            TelepKozterJellegVisszaAd();
        }

        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            TelepKozteruletJellegPopupVisible = false;
        }

        private void TelepKozterJellegVisszaAd()
        {
            // CurrentItem is the list's current row; when it is null nothing is copied and the
            // popup stays open.
            if (telepkozterjwind.KozterjRecords.CurrentItem != null )
            {
                // Only the name (KozterMegnev) of the chosen street-type entry is stored in the
                // record.
                m_TelephelyRecord.TelephelyKozteruletJelleg
                    = ((EditableKozterjRecord)telepkozterjwind.KozterjRecords.CurrentItem).KozterMegnev;
                TelepKozteruletJellegPopupVisible = false;
            }
        }

        //Ország
        private bool m_TelephelyOrszagPopupVisible = false;
        private wind_allamp teleporszwind = null;
        public bool TelephelyOrszagPopupVisible
        {
            get { return m_TelephelyOrszagPopupVisible; }
            set
            {
                // Same early return as the street-type flag, so an unchanged value raises no
                // notification.
                if (m_TelephelyOrszagPopupVisible == value) return;
                m_TelephelyOrszagPopupVisible = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("TelephelyOrszagPopupVisible"));
            }
        }

        private void TelephelyOrzsagListDataGrid_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            TelephelyOrszagVisszaAd();
        }

        private void tbTelephelyOrszag_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            TelephelyOrszagPopupVisible = true;
        }

        private void tbTelephelyOrszag_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (teleporszwind != null)
            {
                teleporszwind.Keresett = m_TelephelyRecord.TelephelyOrszag;
            }
        }

        private void TelephelyOrszag_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Unlike the street-type field, Return or Tab here always tries to accept the current
            // country, even when the field is blank.
            if (System.Windows.Input.Key.Return == e.Key || System.Windows.Input.Key.Tab == e.Key)
            {
                TelephelyOrszagVisszaAd();
            }
            else
            {
                if (System.Windows.Input.Key.Escape == e.Key)
                {
                    TelephelyOrszagPopupVisible = false;
                }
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

        private void TelephelyOrszagVisszaAd()
        {
            // A null current item leaves the country unchanged and keeps the popup open.
            if (teleporszwind.AllampRecords.CurrentItem != null)
            {
                m_TelephelyRecord.TelephelyOrszag
                    = ((EditableAllampRecord)teleporszwind.AllampRecords.CurrentItem).Allamnev;
                TelephelyOrszagPopupVisible = false;
            }
        }

        /// <summary>
        /// Fields without a lookup list close any open popup when they gain focus.
        /// </summary>
        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        /// <summary>
        /// Shared by focus changes and application deactivation; both flags are bound properties,
        /// so hiding is done through their setters.
        /// </summary>
        private void OsszesPopupLetilt()
        {
            TelepKozteruletJellegPopupVisible = false;
            TelephelyOrszagPopupVisible = false;
        }

        /// <summary>
        /// Chooses the search mode for the settlement dialog. With an empty KSHKod it searches by
        /// settlement name (keres 0); otherwise it searches by the existing code (keres 1). For
        /// example, KSHKod blank and TelephelyTelepules set to a name opens the dialog filtered by
        /// that name.
        /// </summary>
        private void TelepulesKivalButton_Click(object sender, RoutedEventArgs e)
        {
            Int16 keres = 0;
            string keresstring = string.Empty;
            if (string.IsNullOrWhiteSpace(TelephelyRecord.KSHKod))
            {
                keres = 0;
                keresstring = TelephelyRecord.TelephelyTelepules;
            }
            else
            {
                keres = 1;
                keresstring = TelephelyRecord.KSHKod;
            }

            KSHTelepulesValasztPopup valtwind = new KSHTelepulesValasztPopup(keres, keresstring);
            // Making this window the owner keeps the modal dialog tied to it.
            valtwind.Owner = GetWindow(this);
            valtwind.WindowTitle = "Település KSH kódjának kiválasztása";
            // The Closed handler is attached before ShowDialog, because ShowDialog returns only
            // after the dialog has closed.
            valtwind.Closed += new System.EventHandler(valtwind_Closed);
            valtwind.ShowDialog();
        }

        void valtwind_Closed(object sender, System.EventArgs e)
        {
            KSHTelepulesValasztPopup fw = sender as KSHTelepulesValasztPopup;
            if (fw != null)
            {
                // Detaches itself so the handler does not stay attached to the finished dialog.
                fw.Closed -= new System.EventHandler(valtwind_Closed);
                // Only a confirmed choice (DialogResult true) overwrites KSHKod; a cancelled or
                // closed dialog leaves the record as it was.
                if (fw.DialogResult.HasValue && fw.DialogResult.Value)
                {
                    TelephelyRecord.KSHKod = fw.Kivalstring;
                    // Focus returns to telepbox after a successful pick.
                    telepbox.Focus();
                }
            }
        }
        #endregion 
        #endregion

    }

    #endregion

    #region TovabbiAdatLeiroBekerPopup
    public partial class TovabbiAdatLeiroBekerPopup : Window, System.ComponentModel.INotifyPropertyChanged
    {
        #region KisPopup mezők és tulajdonságok

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Record edited by this dialog; BeginEdit is called on it in the constructor and it is
        /// committed or cancelled by the buttons.
        /// </summary>
        private EditableTovabbiAdatLeiroRecord m_BPValtRecord;

        private string m_WindowTitle = "";
        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("WindowTitle"));
            }
        }
        private int m_ErrorCount = 0;
        /// <summary>
        /// True only while the validation counter is zero; Alt+T checks it before saving.
        /// </summary>
        public bool Tarolhat { get { return m_ErrorCount == 0; } }

        private berdataprovider dbclient = null;
        public EditableTovabbiAdatLeiroRecord BPValtRecord
        {
            get { return m_BPValtRecord; }
            set
            {
                m_BPValtRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("BPValtRecord"));
            }
        }

        #endregion

        #region KisPopup Metódusai
        public TovabbiAdatLeiroBekerPopup(berdataprovider DBClient, EditableTovabbiAdatLeiroRecord bpvaltrec)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            BPValtRecord = bpvaltrec;
            BPValtRecord.BeginEdit();
        }

        /// <summary>
        /// Save path: IsValid must pass first. For a new record, ValtSorrend is filled from
        /// BPValtUjSorrendErtek for the record's ValtDolgAlk before storing. BPValtMuv then runs
        /// with Rogzites for new records and Modositas otherwise, and returns true on success. On
        /// failure the text in ret is shown and the edit stays open.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (BPValtRecord.IsValid())
            {
                string ret = string.Empty;
                if(BPValtRecord.UjBPValt)
                    BPValtRecord.ValtSorrend = dbclient.BPValtUjSorrendErtek((int)BPValtRecord.ValtDolgAlk);

                if (dbclient.BPValtMuv(BPValtRecord.Record, BPValtRecord.UjBPValt ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref ret))
                {
                    // EndEdit runs before DialogResult because setting DialogResult closes the
                    // window.
                    BPValtRecord.EndEdit();
                    DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + System.Environment.NewLine + ret, "Hiba",
                                           MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba",
                                      MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Discards changes made since BeginEdit, then closes the dialog with false.
            BPValtRecord.CancelEdit();
            DialogResult = false;
        }

        /// <summary>
        /// Added increments the error counter and any other action decrements it. Tarolhat is
        /// re-announced each time so bindings refresh.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
        }

        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Alt+T saves only when Alt is the sole modifier and Tarolhat is true. It raises Click
            // so the normal save handler runs.
            if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case System.Windows.Input.Key.T:
                        if (Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, TarolButton));
                        break;

                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Lets the user drag the window by pressing the left mouse button on it.
            this.MouseLeftButtonDown += ((a, b) => { this.DragMove(); });
        }

        #endregion
    }
    #endregion
}
