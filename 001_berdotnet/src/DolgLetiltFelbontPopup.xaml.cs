/*
 * Runs a dialog that edits one breakdown record in place, with the same pattern as the other
 * dialog: BeginEdit at construction, EndEdit on a successful save, and CancelEdit on cancel or on
 * closing without a result. On save, a new record first gets a sort order from the provider. The
 * address is then converted with CimXmlbe before the insert or update call. Two helpers assist
 * typing. A caller-supplied list fills name, address, account and note from a typed prefix. An
 * embedded lookup control, shown in a popup beside one text box, supplies that box's value.
 * Dispose detaches the application, owner-window and grid handlers attached here.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for DolgLetiltFelbontPopup.xaml
    /// </summary>
    public partial class DolgLetiltFelbontPopup : Window, System.ComponentModel.INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;
        private EditableDolgLetiltFelbontRecord m_LetiltFelbontRecord;
        /// <summary>
        /// List supplied by the caller. It may be null, in which case both autofill handlers do
        /// nothing.
        /// </summary>
        private ObservableCollection<LetiltJogosultAdat> m_Jogosultak;
        /// <summary>
        /// Window containing the lookup text box, captured on load so that its move and resize
        /// events can be detached in Dispose.
        /// </summary>
        private Window wkj;

        public DolgLetiltFelbontPopup(berdataprovider DBClient, EditableDolgLetiltFelbontRecord felbontrec, ObservableCollection<LetiltJogosultAdat> joglist)
        {
            InitializeComponent();
            DataContext = this;
            
            dbclient = DBClient;
            LetiltFelbontRecord = felbontrec;
            m_Jogosultak = joglist;
            LetiltFelbontRecord.BeginEdit();
            this.Closing += (s, e) => { if (this.DialogResult == null) LetiltFelbontRecord.CancelEdit(); };
            
            // The lookup control is created after InitializeComponent and hosted in stKozter.
            // Double-clicking its grid takes the grid's current item.
            kozterjwind = new wind_kozterj(dbclient);
            stKozter.Children.Add(kozterjwind);
            kozterjwind.KozterjListDataGrid.MouseDoubleClick += KozterjListDataGrid_MouseDoubleClick;
            Loaded += DolgLetiltFelbontPopup_Loaded;
            // This is an application-wide event. It keeps a reference to this window until Dispose
            // removes it, and meanwhile closes the popup whenever the application loses
            // activation.
            System.Windows.Application.Current.Deactivated += Current_Deactivated;
        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void DolgLetiltFelbontPopup_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler removes itself, so the owner-window hookup runs only once even if Loaded
            // is raised again.
            Loaded -= DolgLetiltFelbontPopup_Loaded;
            // GetWindow returns null if the text box is not inside a window; in that case no
            // reposition handlers are attached.
            wkj = System.Windows.Window.GetWindow(tbJogosultKozteruletJelleg);
            if (wkj != null)
            {
                wkj.LocationChanged += wkj_LocationChanged;
                wkj.SizeChanged += wkj_SizeChanged;
            }
        }

        private void wkj_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double horOffSet = popupJogosultKozteruletJelleg.HorizontalOffset;
            // A Popup does not follow its placement target when the owner window moves or resizes.
            // Changing the offset by a tiny amount and restoring it makes WPF recompute the
            // popup's position.
            popupJogosultKozteruletJelleg.HorizontalOffset = horOffSet + 0.01;
            popupJogosultKozteruletJelleg.HorizontalOffset = horOffSet;
        }

        private void wkj_LocationChanged(object sender, EventArgs e)
        {
            double horOffSet = popupJogosultKozteruletJelleg.HorizontalOffset;
            popupJogosultKozteruletJelleg.HorizontalOffset = horOffSet + 0.01;
            popupJogosultKozteruletJelleg.HorizontalOffset = horOffSet;
        }
        #region Public Properties

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("WindowTitle"));
            }
        }

        /// <summary>
        /// Read-only: it exposes the caller's own list to the bindings.
        /// </summary>
        public ObservableCollection<LetiltJogosultAdat> Jogosultak
        {
            get { return m_Jogosultak; }
        }
        
        public EditableDolgLetiltFelbontRecord LetiltFelbontRecord
        {
            get { return m_LetiltFelbontRecord; }
            set
            {
                m_LetiltFelbontRecord = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("LetiltFelbontRecord"));
            }
        }

        #endregion Public Properties

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #region Event Handlers

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_LetiltFelbontRecord.IsValid())
            {
                if (m_LetiltFelbontRecord.UjDolgLetiltFelbont)
                {
                    // Only new records get a sort order, fetched from the provider for the parent
                    // DolgLetiltAzon; an existing record keeps its current order.
                    m_LetiltFelbontRecord.FelbontSorrend = dbclient.DolgLetiltFelbontUjSorrendErtek(m_LetiltFelbontRecord.DolgLetiltAzon);
                }
                string result = string.Empty;

                // The address is converted into the record's field on every save, insert or
                // update, so the stored form always reflects the current JogosultCim.
                m_LetiltFelbontRecord.Record.dlfelbont_cim = dbclient.CimXmlbe(m_LetiltFelbontRecord.JogosultCim);
                // New records are sent with the Rogzites operation code and existing ones with
                // Modositas. result receives the provider's message, which is shown if the call
                // fails.
                if (!dbclient.DolgLetiltFelbontMuv(m_LetiltFelbontRecord.Record, m_LetiltFelbontRecord.UjDolgLetiltFelbont ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref result))
                {
                    MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + result,
                        "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    // The success message is modal and comes first. EndEdit and setting
                    // DialogResult, which closes the dialog, run after the user dismisses it.
                    MessageBox.Show("A tárolás sikeresen megtörtént.",
                        "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    LetiltFelbontRecord.EndEdit();
                    DialogResult = true;
                }
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            LetiltFelbontRecord.CancelEdit();
            DialogResult = false;
        }
        
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Raising Click directly bypasses IsEnabled, so Tarolhat is checked here
                        // before TarolButton_Click runs.
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, MegsemButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MouseLeftButtonDown += (a, b) => { DragMove(); };
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
        }

        #endregion Event Handlers

        public bool Tarolhat
        {
            // Tarolhat is true only while no binding validation error is present, as counted by
            // Validation_Error.
            get { return m_ErrorCount == 0; }
        }

        private void NoPopupGotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void OsszesPopupLetilt()
        {
            JogosultKozteruletJellegPopupVisible = false;
        }

        private void KozterJellegVisszaAd()
        {
            // If the lookup has no collection or no current item, nothing is copied and the popup
            // stays open.
            if (kozterjwind.KozterjRecords != null)
            {
                if (kozterjwind.KozterjRecords.CurrentItem != null)
                {
                    // Copies the selected entry's KozterMegnev into the record, then closes the
                    // popup.
                    m_LetiltFelbontRecord.JogosultKozteruletJelleg = ((EditableKozterjRecord)kozterjwind.KozterjRecords.CurrentItem).KozterMegnev;
                    JogosultKozteruletJellegPopupVisible = false;
                }
            }
        }

        private void KozterjListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            KozterJellegVisszaAd();
        }

        private void tbJogosultKozteruletJelleg_TextChanged(object sender, TextChangedEventArgs e)
        {
            // TextChanged can fire during InitializeComponent, before kozterjwind is created in
            // the constructor, and again after Dispose has cleared it. The null check covers both
            // cases.
            if (kozterjwind != null)
            {
                kozterjwind.Keresett = m_LetiltFelbontRecord.JogosultKozteruletJelleg;
            }
        }

        private void tbJogosultKozteruletJelleg_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return or Tab takes the lookup's current item, but only if the field is not blank.
            // The event is not marked handled, so Tab still moves focus.
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if(!string.IsNullOrWhiteSpace(LetiltFelbontRecord.JogosultKozteruletJelleg)) KozterJellegVisszaAd();
            }
            else
            {
                if( Key.Escape == e.Key)
                {
                    JogosultKozteruletJellegPopupVisible = false;
                }
            }
        }

        private void btnPopupKK_Click(object sender, RoutedEventArgs e)
        {
            KozterJellegVisszaAd();
        }

        private void btnPopupKC_Click(object sender, RoutedEventArgs e)
        {
            JogosultKozteruletJellegPopupVisible = false;
        }

        bool m_JogosultKozteruletJellegPopupVisible = false;
        public bool JogosultKozteruletJellegPopupVisible
        {
            get { return m_JogosultKozteruletJellegPopupVisible; }
            set
            {
                // Assigning the current value again returns early, so no redundant change
                // notification is raised.
                if (m_JogosultKozteruletJellegPopupVisible == value) return;
                m_JogosultKozteruletJellegPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("JogosultKozteruletJellegPopupVisible"));
            }
        }

        private void tbJogosultKozteruletJelleg_GotFocus(object sender, RoutedEventArgs e)
        {
            // All popups are closed first, and then this box's popup is opened.
            OsszesPopupLetilt();
            JogosultKozteruletJellegPopupVisible = true;
        }

        private wind_kozterj kozterjwind = null;
        /// <summary>
        /// Detaches the application Deactivated handler, the owner-window handlers and the grid
        /// double-click. It also drops the lookup control and clears the PropertyChanged
        /// subscribers. The disposed flag makes any later call return at once.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool disposed = false;
        protected virtual void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
            }
            System.Windows.Application.Current.Deactivated -= Current_Deactivated;
            if (wkj != null)
            {
                wkj.LocationChanged -= wkj_LocationChanged;
                wkj.SizeChanged -= wkj_SizeChanged;
            }

            // kozterjwind is non-null here on the first call, because the constructor created it.
            // Later calls never reach this line.
            kozterjwind.KozterjListDataGrid.MouseDoubleClick -= KozterjListDataGrid_MouseDoubleClick;
            kozterjwind = null;
            stKozter.Children.Clear();

            // Removes every subscriber, including WPF bindings, from this window's change
            // notifications.
            PropertyChanged = null;
            disposed = true;
        }

        private void JogosultTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (m_Jogosultak != null)
            {
                string textBoxEnnivaloSzoveg = (sender as TextBox).Text;
                if (!string.IsNullOrWhiteSpace(textBoxEnnivaloSzoveg))
                {
                    foreach (LetiltJogosultAdat jog in m_Jogosultak)
                    {
                        // Case-insensitive prefix match: the typed text is compared with the first
                        // min(typed length, entry length) characters of JogosultNevKozlemeny.
                        // Typing "ab" against an entry "ABCD" compares "AB" with "AB" and matches.
                        // Typing "ABCDE" compares the whole entry "ABCD" with "ABCDE" and does not
                        // match. The loop does not stop at a match, so the last matching entry in
                        // the list is the one whose values remain.
                        if (jog.JogosultNevKozlemeny.Substring(0, Math.Min(textBoxEnnivaloSzoveg.Length, jog.JogosultNevKozlemeny.Length)).ToUpper() == textBoxEnnivaloSzoveg.ToUpper())
                        {
                            m_LetiltFelbontRecord.Jogosult = jog.JogosultNev;
                            m_LetiltFelbontRecord.JogosultCim = jog.JogosultCim;
                            m_LetiltFelbontRecord.JogosultSzamlaszama = jog.JogosultSzamla;
                            m_LetiltFelbontRecord.Kozlemeny = jog.JogosultKozlemeny;
                        }
                    }
                }
            }
        }

        private void JogosultCombo_LostFocus(object sender, RoutedEventArgs e)
        {
            if (m_Jogosultak != null)
            {
                // Applies the same prefix match as JogosultTextBox_TextChanged, using the combo
                // box's text when it loses focus. The last matching entry wins here as well.
                string textBoxEnnivaloSzoveg = (sender as ComboBox).Text;
                if (!string.IsNullOrWhiteSpace(textBoxEnnivaloSzoveg))
                {
                    foreach (LetiltJogosultAdat jog in m_Jogosultak)
                    {
                        if (jog.JogosultNevKozlemeny.Substring(0, Math.Min(textBoxEnnivaloSzoveg.Length, jog.JogosultNevKozlemeny.Length)).ToUpper() == textBoxEnnivaloSzoveg.ToUpper())
                        {
                            m_LetiltFelbontRecord.Jogosult = jog.JogosultNev;
                            m_LetiltFelbontRecord.JogosultCim = jog.JogosultCim;
                            m_LetiltFelbontRecord.JogosultSzamlaszama = jog.JogosultSzamla;
                            m_LetiltFelbontRecord.Kozlemeny = jog.JogosultKozlemeny;
                        }
                    }
                }
            }
        }
    }
}
