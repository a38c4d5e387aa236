/*
 * Lets the user edit an EditableNyugdijPenztarRecord in a dialog that can roll back, with a
 * wind_kozterj list in a popup for filling CimKozteruletJelleg. The constructor starts the edit
 * and embeds the list. Text typed into tbCimKozteruletJelleg becomes the list's search text. A
 * double-click, Enter or Tab, or btnPopupCimK copies the list's current item into the record and
 * hides the popup. Saving writes the address as XML, stores the record through NyugMuv, and sets
 * DialogResult to true only on success. Closing any other way cancels the edit, and the count of
 * validation errors decides whether saving is allowed.
 */
using berdotnet.torzsek;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for NyugPopup.xaml
    /// </summary>
    public partial class NyugPopup : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Bindings read this window, since DataContext is set to it, so every bindable property
        /// raises this event when it changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private EditableNyugdijPenztarRecord m_NyugRecord;
        private string m_WindowTitle = "";
        /// <summary>
        /// Kept by Validation_Error: it goes up on each reported error and down on each removed
        /// one, so Tarolhat is true only when it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;

        private bool m_CimKozteruletJellegPopupVisible = false;
        /// <summary>
        /// The list control this dialog creates; its CurrentItem is the value picked for
        /// CimKozteruletJelleg.
        /// </summary>
        private wind_kozterj cimkozterjwind = null;

        public NyugPopup(berdataprovider DBClient, EditableNyugdijPenztarRecord nyugrec)
        {
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;

            NyugRecord = nyugrec;
            // BeginEdit runs before the window is shown, so every change made through the bindings
            // can still be undone by CancelEdit.
            NyugRecord.BeginEdit();
            // Closing from the title bar leaves DialogResult null, so the edit is rolled back; the
            // save and cancel buttons set DialogResult themselves and are not affected.
            this.Closing += (s, e) => { if (this.DialogResult == null) NyugRecord.CancelEdit(); };

            // beillesztjük a csak ebben használt kozter lISTAABLAKot
            cimkozterjwind = new wind_kozterj(dbclient);
            stCim.Children.Add(cimkozterjwind);
            cimkozterjwind.KozterjListDataGrid.MouseDoubleClick += new MouseButtonEventHandler(KozterjListDataGrid_MouseDoubleClick);
            Loaded += NyugPopup_Loaded;
            // When the application loses activation the popup is hidden; the handler is removed on
            // Closed so Application.Current does not keep a reference to a closed window.
            Application.Current.Deactivated += Current_Deactivated;
            this.Closed += (s, e) => Application.Current.Deactivated -= Current_Deactivated;
        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void NyugPopup_Loaded(object sender, RoutedEventArgs e)
        {
            // az ablak mozgatásakor és átméretezésekor a popup pozícióját frissítjük
            this.Loaded -= NyugPopup_Loaded;
            Window w = Window.GetWindow(tbCimKozteruletJelleg);
            if (w != null)
            {
                w.LocationChanged += delegate (object sender2, EventArgs args)
                {
                    // A WPF Popup does not move with its owner window, so moving the offset by
                    // 0.01 and back makes it recompute its place without a visible shift.
                    double hoff = popupCimKozteruletJelleg.HorizontalOffset;
                    popupCimKozteruletJelleg.HorizontalOffset = hoff + 0.01;
                    popupCimKozteruletJelleg.HorizontalOffset = hoff;
                };
                w.SizeChanged+= delegate (object sender3, SizeChangedEventArgs e2)
                {
                    double hoff = popupCimKozteruletJelleg.HorizontalOffset;
                    popupCimKozteruletJelleg.HorizontalOffset = hoff + 0.01;
                    popupCimKozteruletJelleg.HorizontalOffset = hoff;
                };
            }
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set {
                m_WindowTitle = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        public EditableNyugdijPenztarRecord NyugRecord
        {
            get { return m_NyugRecord; }
            set {
                m_NyugRecord = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("NyugRecord"));
            }
        }


        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With Alt held, WPF reports the key in SystemKey, not Key. Alt+T clicks TarolButton
            // only while there are no validation errors.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {

                    case Key.T:
                    {
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, TarolButton));
                        break;
                    }
                }
            }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // If the record is not valid, nothing is sent to the data provider.
            if (NyugRecord.IsValid())
            {
                // beállítjuk a rekord címét
                m_NyugRecord.Record.nyug_cim = dbclient.CimXmlbe(m_NyugRecord.NyugCim);
                // a tárolás hibaüzenetét visszakapjuk
                string voltazhiba = string.Empty;
                // Mode 0 is sent for a new record and 1 for an existing one; on failure voltazhiba
                // receives the error text that is shown below.
                if (dbclient.NyugMuv(NyugRecord.Record, NyugRecord.UjNyug ? 0 : (short)1, ref voltazhiba)) {
                    // EndEdit runs only after a successful store, so after a failure the edit
                    // stays open and the user can correct the data and retry.
                    NyugRecord.EndEdit();
                    // Setting DialogResult closes the modal dialog; because it is no longer null,
                    // the Closing handler does not cancel the edit.
                    DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + voltazhiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            NyugRecord.CancelEdit();
            DialogResult = false;
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            // Tarolhat has no setter, so it must be announced here each time the error count
            // changes.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        /// <summary>
        /// Every path that must hide popups comes here, for example focus moving to a tbNoPopup
        /// field or the application being deactivated.
        /// </summary>
        private void OsszesPopupLetilt()
        {
            // lista popup
            CimKozteruletJellegPopupVisible = false;
        }

        public bool CimKozteruletJellegPopupVisible
        {
            get { return m_CimKozteruletJellegPopupVisible; }
            set
            {
                // Raises no event when the value does not change.
                if (m_CimKozteruletJellegPopupVisible == value)
                    return;
                m_CimKozteruletJellegPopupVisible = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("CimKozteruletJellegPopupVisible"));
            }
        }

        private void KozterjListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            CimKozterJellegVisszaAd();
        }

        private void tbCimKozteruletJelleg_GotFocus(object sender, RoutedEventArgs e)
        {
            // mielőtt ezt bekapcsolnánk, minden mást kikapcsolunk
            OsszesPopupLetilt();

            // Focusing the field always opens the list.
            CimKozteruletJellegPopupVisible = true;
        }

        // a beírt szöveg alapján keresünk a listában
        private void tbCimKozteruletJelleg_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (NyugRecord != null && cimkozterjwind != null)
            {
                // The search text comes from the record property, not from the TextBox.
                cimkozterjwind.Keresett = NyugRecord.CimKozteruletJelleg;
            }
        }

        private void tbCimKozteruletJelleg_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The key is not marked as handled, so Tab still moves focus after the value is taken.
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                // ha nem üres valami, csak akkor, mert ha üres akkor azt akarja hogy ott maradjon!
                if (!string.IsNullOrWhiteSpace(NyugRecord.CimKozteruletJelleg))
                    CimKozterJellegVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    // Escape only hides the popup; the typed text stays in the record.
                    CimKozteruletJellegPopupVisible = false;
                }
            }
        }

        private void btnPopupCimK_Click(object sender, RoutedEventArgs e)
        {
            CimKozterJellegVisszaAd();
        }

        private void btnPopupCimC_Click(object sender, RoutedEventArgs e)
        {
            CimKozteruletJellegPopupVisible = false;
        }


        private void CimKozterJellegVisszaAd()
        {
            // elkapjuk és visszaadjuk
            if (cimkozterjwind.KozterjRecords.CurrentItem != null)
            {
                m_NyugRecord.CimKozteruletJelleg = ((EditableKozterjRecord)cimkozterjwind.KozterjRecords.CurrentItem).KozterMegnev;
                CimKozteruletJellegPopupVisible = false;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // az ablak egérrel húzható
            MouseLeftButtonDown += (a, b) => DragMove();
        }
    }
}
