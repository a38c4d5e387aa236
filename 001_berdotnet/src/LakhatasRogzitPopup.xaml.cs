/*
 * A WPF dialog for editing a housing record, with a search popup for the public-space type field.
 * The constructor starts an edit on the passed record and embeds a `wind_kozterj` list whose
 * selection can be copied back into the record. Saving serializes the record's data through
 * `berdataprovider`, then inserts or updates it. On success the edit is committed and the dialog
 * closes with true; cancelling or closing without a result rolls the edit back. A validation error
 * counter drives `Tarolhat`, and several focus, key and application events hide or show the popup.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ComponentModel.Design;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Markup;
using System.Windows.Interop;
using System.Drawing.Printing;

using System.Windows.Media.Effects;




using Microsoft.Win32;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Contexts;
using System.ComponentModel.DataAnnotations;

namespace berdotnet
{
    public partial class LakhatasRogzitPopup : Window, INotifyPropertyChanged
    {

        /// <summary>
        /// The record under edit. `BeginEdit` is called in the constructor, and the edit ends with
        /// `EndEdit` after a successful save or with `CancelEdit` on cancel or close.
        /// </summary>
        private EditableLakhatasRecord m_LakhatasRecord = null;

        private string m_WindowTitle = "";
        /// <summary>
        /// Count of binding validation errors currently active. It goes up for each Added action
        /// and down for any other action.
        /// </summary>
        private int m_ErrorCount = 0;

        /// <summary>
        /// Window containing `tbKozteruletJelleg`, captured on Loaded so its move and resize events
        /// can nudge the popup; these handlers are detached in Dispose.
        /// </summary>
        private Window wkj;

        private berdataprovider dbclient = null;

        private bool m_KozteruletJellegPopupVisible = false;

        /// <summary>
        /// Embedded list control; it shares this dialog's data provider.
        /// </summary>
        private wind_kozterj kozterjwind = null;

        private bool disposed = false;

        public event PropertyChangedEventHandler PropertyChanged;


        public LakhatasRogzitPopup(berdataprovider DBClient, EditableLakhatasRecord lakhatasrecord)
        {
            InitializeComponent();
            this.DataContext = this;

            dbclient = DBClient;

            LakhatasRecord = lakhatasrecord;

            // The edit is opened before the Closing handler is attached, so any change made
            // through bindings can be rolled back.
            LakhatasRecord.BeginEdit();
            // `DialogResult` is still null only when the window closes without either button
            // setting it, for example through the title bar. Only then is the edit cancelled here.
            this.Closing += (s, e) => { if (this.DialogResult == null) LakhatasRecord.CancelEdit(); };

            kozterjwind = new wind_kozterj(dbclient);
            stKozter.Children.Add(kozterjwind);
            kozterjwind.KozterjListDataGrid.MouseDoubleClick += KozterjListDataGrid_MouseDoubleClick;

            this.Loaded += LakhatasRogzitPopup_Loaded;

            // This is an application-wide subscription and it holds a reference to this window
            // until Dispose removes it.
            Application.Current.Deactivated += Current_Deactivated;
        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }


        private void LakhatasRogzitPopup_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaching itself makes this setup run only on the first Loaded.
            this.Loaded -= LakhatasRogzitPopup_Loaded;

            wkj = Window.GetWindow(tbKozteruletJelleg);
            if (null != wkj)
            {
                wkj.LocationChanged += wkj_LocationChanged;
                wkj.SizeChanged += wkj_SizeChanged;
            }

        }



        private void wkj_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Kicsit mozdítani kell a popup-on, máskülönben Ő marad ott, ahol volt.
            double kulonbseg = popupKozteruletJelleg.HorizontalOffset;
            // The offset is shifted and then restored, for example 0 to 0.01 and back to 0. The
            // net offset is unchanged, but the change makes the popup recompute its screen
            // position.
            popupKozteruletJelleg.HorizontalOffset = kulonbseg + 0.01;
            popupKozteruletJelleg.HorizontalOffset = kulonbseg;
        }

        private void wkj_LocationChanged(object sender, EventArgs e)
        {
            // Kicsit mozdítani kell a popup-on, máskülönben Ő marad ott, ahol volt.
            double kulonbseg = popupKozteruletJelleg.HorizontalOffset;
            // This is the same nudge as on resize, applied when the window moves.
            popupKozteruletJelleg.HorizontalOffset = kulonbseg + 0.01;
            popupKozteruletJelleg.HorizontalOffset = kulonbseg;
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

        public EditableLakhatasRecord LakhatasRecord
        {
            get { return m_LakhatasRecord; }
            set
            {
                m_LakhatasRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("LakhatasRecord"));
            }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // When `IsValid` fails, nothing happens: no message is shown and the dialog stays
            // open.
            if (m_LakhatasRecord.IsValid())
            {
                string errmsg = string.Empty;
                // The structured housing data is converted to XML by the data provider and stored
                // on `Record` before the save call.
                m_LakhatasRecord.Record.lakhatas_adatok = dbclient.LakhatasAdatXmlbe(m_LakhatasRecord.LakhatasAdat);
                int id_lakhatasok = 0;
                // The operation code is `Rogzites` for a new record and `Modositas` otherwise.
                // `id_lakhatasok` and `errmsg` are filled by ref; only `errmsg` is read
                // afterwards.
                if (!dbclient.LakhatasMuv(m_LakhatasRecord.Record, m_LakhatasRecord.UjLakhatas ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref id_lakhatasok, ref errmsg))
                {
                    // After a failure the dialog stays open and the edit remains active, so the
                    // user can correct the data and retry.
                    MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + errmsg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    // `EndEdit` runs before `DialogResult` is set, and because the result is true
                    // the Closing handler does not cancel the edit.
                    LakhatasRecord.EndEdit();
                    this.DialogResult = true;
                }
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            LakhatasRecord.CancelEdit();
            // Setting false closes the dialog, and since the result is no longer null, the Closing
            // handler does not cancel a second time.
            this.DialogResult = false;
        }


        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Alt gombbal kapcsolt funkciók
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                // While Alt is held, WPF reports the letter in `SystemKey` rather than `Key`.
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Alt+T respects the button's enabled state, so the shortcut cannot store
                        // when the button is disabled.
                        if (TarolButton.IsEnabled)
                        {
                            TarolButton.RaiseEvent(
                                new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        }
                        break;
                    case Key.S:
                        MegsemButton.RaiseEvent(
                            new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        break;
                    default:
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // A left-button press that reaches the window starts dragging it.
            this.MouseLeftButtonDown += (a, b) => DragMove();
        }


        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // For example, two errors added and then one removed leaves 1, so `Tarolhat` stays
            // false.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
            else m_ErrorCount--;

            // `Tarolhat` is computed, so its change has to be announced explicitly whenever the
            // count moves.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        private void NoPopupGotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void OsszesPopupLetilt()
        {
            KozteruletJellegPopupVisible = false;
        }


        private void KozterJellegVisszaAd()
        {
            // If there is no list or no current item, nothing is copied and the popup stays open.
            if (null != kozterjwind.KozterjRecords)
            {
                if (null != kozterjwind.KozterjRecords.CurrentItem)
                {
                    // The `KozterMegnev` of the selected row overwrites the record's public-space
                    // type.
                    m_LakhatasRecord.KozteruletJelleg = ((EditableKozterjRecord)kozterjwind.KozterjRecords.CurrentItem).KozterMegnev;
                    KozteruletJellegPopupVisible = false;
                }
            }
        }

        private void KozterjListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            KozterJellegVisszaAd();
        }


        private void tbKozteruletJelleg_TextChanged(object sender, TextChangedEventArgs e)
        {
            // `kozterjwind` is assigned after `InitializeComponent`, so a text change raised
            // earlier would find it null.
            if (null != kozterjwind)
            {
                // The search text is taken from the record property, not directly from the text
                // box.
                kozterjwind.Keresett = m_LakhatasRecord.KozteruletJelleg;
            }
        }

        private void tbKozteruletJelleg_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                // Enter or Tab accepts the current list item only when the text is not blank. The
                // key is not marked handled, so Tab still moves focus.
                if (!string.IsNullOrWhiteSpace(LakhatasRecord.KozteruletJelleg))  KozterJellegVisszaAd();
            }
            else if (Key.Escape == e.Key)
            {
                KozteruletJellegPopupVisible = false;
            }
        }
        private void btnPopupKK_Click(object sender, RoutedEventArgs e)
        {
            KozterJellegVisszaAd();
        }

        private void btnPopupKC_Click(object sender, RoutedEventArgs e)
        {
            KozteruletJellegPopupVisible = false;
        }

        public bool KozteruletJellegPopupVisible
        {
            get { return m_KozteruletJellegPopupVisible; }
            set
            {
                // The early return suppresses redundant notifications. For example, in GotFocus,
                // setting false while already false raises nothing, and only the following true
                // notifies.
                if (m_KozteruletJellegPopupVisible == value) return;
                m_KozteruletJellegPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("KozteruletJellegPopupVisible"));
            }
        }

        private void tbKozteruletJelleg_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            // All popups are closed first, then this one is opened, so at most one is visible.
            KozteruletJellegPopupVisible = true;
        }




        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A second call returns immediately. The event detaching below runs whether `disposing` is
        /// true or false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // Free any other managed objects here.
            }

            if (wkj != null)
            {
                wkj.LocationChanged -= wkj_LocationChanged;
                wkj.SizeChanged -= wkj_SizeChanged;
            }

            // The double-click handler is detached before the list is dropped and the host panel
            // is emptied.
            kozterjwind.KozterjListDataGrid.MouseDoubleClick -= KozterjListDataGrid_MouseDoubleClick;
            kozterjwind = null;

            stKozter.Children.Clear();

            // Clearing the event drops every subscriber, including any bindings listening to this
            // window.
            PropertyChanged = null;

            // Indicate that the instance has been disposed.
            Application.Current.Deactivated -= Current_Deactivated;
            disposed = true;
        }

        #endregion
    }
}
