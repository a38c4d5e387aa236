/*
 * A WPF user control that edits one Bceg record loaded from a berdataprovider and wrapped in an
 * EditableBcegRecord, with two title-lookup popups whose content are separate wind_titulus
 * controls hosted in the stM and stK panels. The flow is: ButtonModosit starts editing,
 * TarolButton stores the record through BcegMuv, and MegsemButton cancels the edit. Validation
 * errors and the edit mode together decide Tarolhat, which every changing method re-announces by
 * hand. Gaining focus on another field, or the application being deactivated, closes both popups.
 * Moving or resizing the window makes the open popup recompute its position, and Dispose detaches
 * everything the constructor and the Loaded handler attached.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet
{
    public partial class wind_bcegkapcstart : UserControl, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Counts the validation errors currently reported through Validation_Error. Tarolhat
        /// allows storing only while this count is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;
        private EditableBcegRecord m_BcegRecord;

        private bool m_IsMeghatVezeteknevFocused = false;

        /// <summary>
        /// These are the windows hosting the two title textboxes, found once at load time. They are
        /// kept so that Dispose can remove the handlers attached to them.
        /// </summary>
        private Window w; 
        private Window wk; 

        public wind_bcegkapcstart(berdataprovider DBClient)
        {
            // Setting DataContext to this control makes the XAML bindings resolve against its own
            // properties, such as BcegRecord, the popup visibility flags and Tarolhat.
            this.InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            Bceg bceg_rekord = dbclient.GetBcegAdat();
            // A null result starts a new empty record with m_ujadat 0. Otherwise the loaded record
            // is wrapped and m_ujadat is 1, and TarolButton_Click passes this value to BcegMuv.
            if (bceg_rekord == null)
            {
                m_BcegRecord = new EditableBcegRecord(dbclient);
                m_ujadat = 0;
            }
            else
            {
                m_BcegRecord = new EditableBcegRecord(dbclient,bceg_rekord);
                m_ujadat = 1;
            }
            // These are created after InitializeComponent, so a TextChanged that fires during XAML
            // loading finds them still null. That is why the TextChanged handlers check for null.
            meghattituluswind = new wind_titulus(dbclient);
            kapcstarttituluswind = new wind_titulus(dbclient);

            // Meghatalmazott Popup wind  Be
            stM.Children.Add(meghattituluswind);
            // A double-click in the hosted list takes its current item as the chosen title, the
            // same as the OK button does.
            meghattituluswind.TitulusListDataGrid.MouseDoubleClick += MeghatTitulusListDataGrid_MouseDoubleClick;

            // KapcsolattartóPopup wind Be
            stK.Children.Add(kapcstarttituluswind);
            kapcstarttituluswind.TitulusListDataGrid.MouseDoubleClick += KapcstartTitulusListDataGrid_MouseDoubleClick;

            Loaded += BcegKapcstart_Loaded;
            // The handler sits on the application-wide Deactivated event, which outlives this
            // control, so Dispose removes it.
            System.Windows.Application.Current.Deactivated += Current_Deactivated;
        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void BcegKapcstart_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaching here runs the window subscriptions below only once, even if the control is
            // loaded again later.
            this.Loaded -= BcegKapcstart_Loaded;
            // Ha a windown van mozdítás, akkor a popupot frissíteni kell 
            w = Window.GetWindow(tbMeghatTitulus);
            if (w != null)
            {
                w.LocationChanged += w_LocationChanged;
                w.SizeChanged += w_SizeChanged;
            }

            wk = Window.GetWindow(tbKapcstartTitulus);
            if (wk != null)
            {
                wk.LocationChanged += wk_LocationChanged;
                wk.SizeChanged += wk_SizeChanged;
            }
        }

        private void wk_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A popup does not follow its target when the window moves. Changing HorizontalOffset
            // makes it recompute its position, and the value is then restored: for example 0
            // becomes 0.01 and then 0 again.
            var d = popupKapcstartTitulus.HorizontalOffset;
            popupKapcstartTitulus.HorizontalOffset = d + .01;
            popupKapcstartTitulus.HorizontalOffset = d;
        }

        private void wk_LocationChanged(object sender, EventArgs e)
        {
            var d = popupKapcstartTitulus.HorizontalOffset;
            popupKapcstartTitulus.HorizontalOffset = d + .01;
            popupKapcstartTitulus.HorizontalOffset = d;
        }

        void w_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Does the same nudge for the popup of the other title field, driven by the window w.
            var d = popupMeghatTitulus.HorizontalOffset;
            popupMeghatTitulus.HorizontalOffset = d + .01;
            popupMeghatTitulus.HorizontalOffset = d;
        }

        void w_LocationChanged(object sender, EventArgs e)
        {
            var d = popupMeghatTitulus.HorizontalOffset;
            popupMeghatTitulus.HorizontalOffset = d + .01;
            popupMeghatTitulus.HorizontalOffset = d;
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
                // This setter does not compare the old and new value, so every assignment raises
                // the notification.
                if (null != PropertyChanged) PropertyChanged(this, new PropertyChangedEventArgs("BcegRecord"));
            }
        }

        public bool IsMeghatVezeteknevFocused
        {
            get
            {
                return m_IsMeghatVezeteknevFocused;
            }
            set
            {
                // When the new value equals the current one, the flag is first reset to false and
                // announced, so listeners always see a change. For example, setting true while
                // already true sends false and then true.
                if (m_IsMeghatVezeteknevFocused == value)
                {
                    m_IsMeghatVezeteknevFocused = false;
                    if (null != PropertyChanged) PropertyChanged(this, new PropertyChangedEventArgs("IsMeghatVezeteknevFocused"));
                }
                m_IsMeghatVezeteknevFocused = value;
                if (null != PropertyChanged) PropertyChanged(this, new PropertyChangedEventArgs("IsMeghatVezeteknevFocused"));
            }
        }

        public bool Tarolhat
        {
            get
            {
                // Storing is allowed only when no validation error is pending and the record is in
                // edit mode. Neither input raises this property automatically, so each method that
                // changes one of them raises "Tarolhat" itself.
                return (m_ErrorCount == 0 && m_BcegRecord.InEditMode);
            }
        }

        // Meghatalmazott Popup ---------------------------
        private bool m_MeghatTitulusPopupVisible = false; 
        public bool MeghatTitulusPopupVisible 
        {
            get 
            { 
                return m_MeghatTitulusPopupVisible; 
            } 
            set 
            {
                // This guard skips notifications when nothing changes, which lets
                // OsszesPopupLetilt reset both flags freely.
                if (m_MeghatTitulusPopupVisible == value) return; 
                m_MeghatTitulusPopupVisible = value;
                if (null != PropertyChanged) PropertyChanged(this, new PropertyChangedEventArgs("MeghatTitulusPopupVisible"));
            } 
        }

        void MeghatTitulusListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Ha dupla kattintás, akkor visszaadás
            MeghatTitulusVisszaAd();
        }

        private wind_titulus meghattituluswind = null;
        private void tbMeghatTitulus_GotFocus(object sender, RoutedEventArgs e)
        {
            // Closing both popups first means at most one title popup is open at a time.
            OsszesPopupLetilt();
            MeghatTitulusPopupVisible = true;
        }

        private void btnPopupMK_Click(object sender, RoutedEventArgs e)
        {
            MeghatTitulusVisszaAd();
        }

        private void btnPopupMC_Click(object sender, RoutedEventArgs e)
        {
            MeghatTitulusPopupVisible = false;
        }

        private void tbMeghatTitulus_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (meghattituluswind != null)
            {
                // The bound title text becomes the search term of the hosted lookup list.
                meghattituluswind.Keresett = m_BcegRecord.MeghatTitulus;
            }
        }

        private void tbMeghatTitulus_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                // Return or Tab picks a title only when the text is not blank. The key is not
                // marked handled, so Tab still moves the focus.
                if(!string.IsNullOrWhiteSpace(BcegRecord.MeghatTitulus)) MeghatTitulusVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    MeghatTitulusPopupVisible = false;
                }
            }
        }

        private void MeghatTitulusVisszaAd()
        {
            // When the list has no current item, nothing is copied and the popup stays open.
            if (meghattituluswind.TitulusRecords.CurrentItem != null)
            {
                // The current item is cast to EditableTitulusRecord, and only its TitulusNev is
                // copied into the record.
                m_BcegRecord.MeghatTitulus = ((EditableTitulusRecord)meghattituluswind.TitulusRecords.CurrentItem).TitulusNev;
                MeghatTitulusPopupVisible = false;
            }
        }


        // Kapcsolattarto Popup ---------------------------
        private short m_ujadat = 0;
        private bool m_KapcstartTitulusPopupVisible = false;
        public bool KapcstartTitulusPopupVisible
        {
            get
            {
                return m_KapcstartTitulusPopupVisible;
            }
            set
            {
                if (m_KapcstartTitulusPopupVisible == value) return;
                m_KapcstartTitulusPopupVisible = value;
                if (null != PropertyChanged) PropertyChanged(this, new PropertyChangedEventArgs("KapcstartTitulusPopupVisible"));
            }
        }

        void KapcstartTitulusListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            KapcstartTitulusVisszaAd();
        }

        private wind_titulus kapcstarttituluswind = null;
        private void tbKapcstartTitulus_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            KapcstartTitulusPopupVisible = true;
        }

        private void btnPopupKK_Click(object sender, RoutedEventArgs e)
        {
            KapcstartTitulusVisszaAd();
        }

        private void btnPopupKC_Click(object sender, RoutedEventArgs e)
        {
            KapcstartTitulusPopupVisible = false;
        }

        private void tbKapcstartTitulus_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (kapcstarttituluswind != null)
            {
                // Mirrors the other title field: the bound contact-person title becomes the search
                // term of its own lookup list.
                kapcstarttituluswind.Keresett = m_BcegRecord.KapcstartTitulus;
            }
        }

        private void tbKapcstartTitulus_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                // Mirrors the other field: Return or Tab with a non-blank text picks a title, and
                // Escape only hides the popup.
                if (!string.IsNullOrWhiteSpace(BcegRecord.KapcstartTitulus)) KapcstartTitulusVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    KapcstartTitulusPopupVisible = false;
                }
            }
        }

        private void KapcstartTitulusVisszaAd()
        {
            if (kapcstarttituluswind.TitulusRecords.CurrentItem != null)
            {
                // The chosen TitulusNev goes into KapcstartTitulus, and the popup closes only
                // after a successful pick.
                m_BcegRecord.KapcstartTitulus = ((EditableTitulusRecord)kapcstarttituluswind.TitulusRecords.CurrentItem).TitulusNev;
                KapcstartTitulusPopupVisible = false;
            }
        }

        #region rendezvények

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // While Alt is held, WPF reports the pressed key in SystemKey rather than in Key, so
            // Alt+T is matched there.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:

                        // Raising Click sends the shortcut through the same TarolButton_Click path
                        // as a mouse click, and only while Tarolhat is true.
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    default:
                        break;
                }
            }
        }

        private void ButtonModosit_Click(object sender, RoutedEventArgs e)
        {
            // itt módosítható a doboz
            BcegRecord.InEditMode = true;
            BcegRecord.BeginEdit();
            // This goes through the toggling setter, so it raises a change even if the flag was
            // already true.
            IsMeghatVezeteknevFocused = true;

            // InEditMode has changed, and Tarolhat depends on it.
            if (null != PropertyChanged) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // itt lezáródik a doboz
            String hiba = String.Empty;
            // m_ujadat is 0 while no record has been stored yet and 1 once one exists;
            // BcegMuv receives it along with the record. On failure hiba carries the message shown
            // to the user.
            if (dbclient.BcegMuv(m_BcegRecord.Record, m_ujadat, ref hiba))
            {
                // Once a store has succeeded the record exists, so every later store passes 1.
                m_ujadat = 1;
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                // EndEdit runs only after a successful store. On failure the control stays in edit
                // mode, so the user can correct the data and try again.
                m_BcegRecord.EndEdit();
                BcegRecord.InEditMode = false;
                if (null != PropertyChanged) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
            }
            else
            {
                // The message from BcegMuv is shown on its own line under the general error text.
                System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // itt lezáródik a doboz
            m_BcegRecord.CancelEdit();
            // The edit is discarded through the record's CancelEdit, and edit mode ends without
            // calling the provider.
            BcegRecord.InEditMode = false;
            if (null != PropertyChanged) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Added raises the count and any other action lowers it. For example, two invalid
            // fields give 2, fixing one gives 1, and Tarolhat stays false until the count reaches
            // 0.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
            else m_ErrorCount--;
            if (null != PropertyChanged) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            // Fields that have no popup close both popups when they gain focus.
            OsszesPopupLetilt();
        }

        private void OsszesPopupLetilt()
        {
            KapcstartTitulusPopupVisible = false;
            MeghatTitulusPopupVisible = false;
        }

        private void DatePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        #endregion rendezvények

        public event PropertyChangedEventHandler PropertyChanged;

        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Because of this guard, later calls to Dispose do nothing.
            if (disposed)
                return;

            if (disposing)
            {
            }

            // The windows keep handler references to this control, so these are removed before it
            // is released.
            if (w != null)
            {
                w.LocationChanged -= w_LocationChanged;
                w.SizeChanged -= w_SizeChanged;
            }

            if (wk != null)
            {
                wk.LocationChanged -= wk_LocationChanged;
                wk.SizeChanged -= wk_SizeChanged;
            }

            // Unsubscribe from events
            meghattituluswind.TitulusListDataGrid.MouseDoubleClick -= MeghatTitulusListDataGrid_MouseDoubleClick;
            kapcstarttituluswind.TitulusListDataGrid.MouseDoubleClick -= KapcstartTitulusListDataGrid_MouseDoubleClick;

            // Nullify references
            meghattituluswind = null;
            // After this, the TextChanged handlers skip updating the search term because of their
            // null checks.
            kapcstarttituluswind = null;

            // Clear collections
            stM.Children.Clear();
            // Clearing the panels removes the hosted wind_titulus controls from the visual tree.
            stK.Children.Clear();

            // Nullify event
            PropertyChanged = null;

            // Unsubscribe from the events
            this.PreviewKeyDown -= UserControl_PreviewKeyDown;

            // The application object lives longer than this control, so its subscription must be
            // removed, or the control stays reachable.
            System.Windows.Application.Current.Deactivated -= Current_Deactivated;
            disposed = true;
        }

    }
}
