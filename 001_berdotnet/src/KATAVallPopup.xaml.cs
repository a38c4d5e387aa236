/*
 * Shows a modal WPF dialog that edits one EditableKATAVallRecord inside a
 * BeginEdit/EndEdit/CancelEdit transaction and stores it through berdataprovider. The constructor
 * begins the edit. A successful save commits it, while the cancel button or closing without a
 * DialogResult rolls it back. Two lookup panels, wind_kozterj and wind_allamp, sit in popups.
 * Focusing a text box opens its popup, typing filters the panel through Keresett, and Enter/Tab, a
 * double-click or the popup OK button copies the panel's current item into the record. A
 * validation-error counter drives Tarolhat, which gates Alt+T saving, and Dispose detaches the
 * handlers.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet
{
    public partial class KATAVallPopup : Window, INotifyPropertyChanged
    {
        private EditableKATAVallRecord m_KATAVallRecord;
        private String m_WindowTitle = "";
        /// <summary>
        /// Number of validation errors currently active. It goes up on Added and down otherwise, so
        /// Tarolhat is true only when it is back at zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;

        public event PropertyChangedEventHandler PropertyChanged;

        public String WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        /// <summary>
        /// Has no setter, so Validation_Error raises its change notification by hand each time the
        /// counter moves.
        /// </summary>
        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        public EditableKATAVallRecord KATAVallRecord
        {
            get { return m_KATAVallRecord; }
            set
            {
                m_KATAVallRecord = value;
                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs("KATAVallRecord"));
            }
        }

        /// <summary>
        /// The record is checked with IsValid first. The seat address is then turned into
        /// vall_szekhely with CimXmlbe before KATAVallMuv runs, so the stored row carries the
        /// current address. On failure the dialog stays open and the edit stays pending.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.KATAVallRecord.IsValid())
            {
                String mehetErr = String.Empty;

                KATAVallRecord.Record.vall_szekhely = dbclient.CimXmlbe(KATAVallRecord.Szekhely);

                // UjVall picks the operation code: Rogzites for a new record, Modositas otherwise.
                // The ref argument receives the error text shown in the message box if the call
                // returns false.
                if (dbclient.KATAVallMuv(this.KATAVallRecord.Record, this.KATAVallRecord.UjVall ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref mehetErr))
                {
                    KATAVallRecord.EndEdit();
                    // Setting DialogResult closes a dialog shown with ShowDialog. Because it is no
                    // longer null, the Closing handler does not call CancelEdit after EndEdit has
                    // committed.
                    DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + mehetErr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Rolls the record back before closing. The Closing handler then sees DialogResult
            // false and does not cancel a second time.
            KATAVallRecord.CancelEdit();

            DialogResult = false;
        }

        /// <summary>
        /// The event's Action is either Added or Removed, and anything other than Added counts as a
        /// removal. Example: two fields become invalid, giving a count of 2. Fixing one leaves 1,
        /// so Tarolhat stays false until the second is fixed.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// The modifier test is an exact match, so Ctrl+Alt+T does not trigger. While Alt is held,
        /// WPF reports the letter in SystemKey rather than Key, which is why SystemKey is tested.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (this.Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                }
            }
        }

        /// <summary>
        /// These are the windows that host the two lookup text boxes, captured in the Loaded
        /// handler. Their move and resize events are watched so the popups stay attached, and
        /// Dispose unhooks them.
        /// </summary>
        Window wj;
        Window wo;

        public KATAVallPopup(berdataprovider DBClient, EditableKATAVallRecord trec)
        {
            this.InitializeComponent();

            DataContext = this;

            dbclient = DBClient;

            KATAVallRecord = trec;
            // The edit starts only after the record is assigned, so every later CancelEdit or
            // EndEdit applies to this same record.
            KATAVallRecord.BeginEdit();
            // Closing from the title bar or by any path that leaves DialogResult null still rolls
            // the edit back.
            this.Closing += (s, e) => { if (this.DialogResult == null) KATAVallRecord.CancelEdit(); };

            // Both lookup panels share the dialog's data provider and are placed into the stt and
            // stTO panels. Their grids' double-clicks accept the selected row.
            szekhelykozterjwind = new wind_kozterj(dbclient);
            szekhelyorszwind = new wind_allamp(dbclient);

            this.stt.Children.Add(szekhelykozterjwind);
            szekhelykozterjwind.KozterjListDataGrid.MouseDoubleClick += SzekhelyKozterjListDataGrid_MouseDoubleClick;

            this.stTO.Children.Add(szekhelyorszwind);
            szekhelyorszwind.AllampListDataGrid.MouseDoubleClick += SzekhelyOrszagListDataGrid_MouseDoubleClick;

            szekhelyorszwind.Sorrend = 3;

            this.Loaded += KataVallAdatok_Loaded;
            // Application.Deactivated fires when the whole application loses activation, which
            // hides both popups. The handler is removed on Closed so a closed dialog no longer
            // reacts to the application-wide event.
            Application.Current.Deactivated += Current_Deactivated;
            this.Closed += (s, e) => Application.Current.Deactivated -= Current_Deactivated;


        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void KataVallAdatok_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes first, so the window handlers are attached only once even if Loaded is
            // raised again.
            this.Loaded -= KataVallAdatok_Loaded;

            wj = Window.GetWindow(tbSzekhelyKozteruletJelleg);

            if (wj != null)
            {
                wj.LocationChanged += wj_LocationChanged;
                wj.SizeChanged += wj_SizeChanged;
            }

            wo = Window.GetWindow(tbSzekhelyOrszag);

            if (wo != null)
            {
                wo.LocationChanged += wo_LocationChanged;
                wo.SizeChanged += wo_SizeChanged;
            }
        }

        /// <summary>
        /// A WPF Popup does not follow its target when the owner window moves or resizes. Changing
        /// HorizontalOffset by a tiny amount and then restoring it makes the popup recompute its
        /// position, and the net offset is unchanged. The other three handlers below use the same
        /// trick.
        /// </summary>
        private void wo_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double r = this.popupSzekhelyOrszag.HorizontalOffset;
            popupSzekhelyOrszag.HorizontalOffset = r + .01;
            popupSzekhelyOrszag.HorizontalOffset = r;
        }

        private void wo_LocationChanged(object sender, EventArgs e)
        {
            double r = this.popupSzekhelyOrszag.HorizontalOffset;
            popupSzekhelyOrszag.HorizontalOffset = r + .01;
            popupSzekhelyOrszag.HorizontalOffset = r;
        }

        private void wj_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double r = this.popupSzekhelyKozteruletJelleg.HorizontalOffset;
            popupSzekhelyKozteruletJelleg.HorizontalOffset = r + .01;
            popupSzekhelyKozteruletJelleg.HorizontalOffset = r;

        }

        private void wj_LocationChanged(object sender, EventArgs e)
        {
            double r = this.popupSzekhelyKozteruletJelleg.HorizontalOffset;
            popupSzekhelyKozteruletJelleg.HorizontalOffset = r + .01;
            popupSzekhelyKozteruletJelleg.HorizontalOffset = r;

        }
        

        #region Window

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // DragMove only works while the left button is down, which this event guarantees, so
            // the window can be dragged by any area that does not handle the press itself.
            MouseLeftButtonDown += (a, b) => { DragMove(); };
        }

        /// <summary>
        /// Called before a popup is opened, so at most one lookup popup is visible at a time.
        /// </summary>
        private void OsszesPopupLetilt()
        {
            SzekhelyKozteruletJellegPopupVisible = false;
            SzekhelyOrszagPopupVisible = false;
        }

        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }
        #endregion

        #region Típusok

        bool m_SzekhelyKozteruletJellegPopupVisible = false;
        wind_kozterj szekhelykozterjwind = null;

        public bool SzekhelyKozteruletJellegPopupVisible
        {
            get { return m_SzekhelyKozteruletJellegPopupVisible; }
            set
            {
                // Returning early on an unchanged value avoids redundant PropertyChanged
                // notifications to the popup binding.
                if (m_SzekhelyKozteruletJellegPopupVisible == value)
                    return;

                m_SzekhelyKozteruletJellegPopupVisible = value;

                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs("SzekhelyKozteruletJellegPopupVisible"));
            }
        }

        private void SzekhelyKozterjListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SzekhelyKozterJellegVisszaAd();
        }

        private void tbSzekhelyKozteruletJelleg_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            SzekhelyKozteruletJellegPopupVisible = true;
        }

        private void tbSzekhelyKozteruletJelleg_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The null check covers the time before the constructor creates the panel and after
            // Dispose clears it. The filter takes the record's property rather than the text box
            // text.
            if (szekhelykozterjwind != null)
            {
                szekhelykozterjwind.Keresett = this.m_KATAVallRecord.CimKozteruletJelleg;
            }
        }


        private void tbSzekhelyKozteruletJelleg_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter or Tab accepts the panel's current item only when the typed text is not blank.
            // The event is not marked handled, so Tab still moves focus.
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!String.IsNullOrWhiteSpace(this.KATAVallRecord.CimKozteruletJelleg))
                    this.SzekhelyKozterJellegVisszaAd();
            }
            else if (Key.Escape == e.Key)
            {
                SzekhelyKozteruletJellegPopupVisible = false;
            }
        }

        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            SzekhelyKozterJellegVisszaAd();
        }

        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            SzekhelyKozteruletJellegPopupVisible = false;
        }

        private void SzekhelyKozterJellegVisszaAd()
        {
            // If the list has no current item, the record is left unchanged and the popup stays
            // open. The cast expects the view's items to be EditableKozterjRecord.
            if (szekhelykozterjwind.KozterjRecords.CurrentItem != null)
            {
                this.m_KATAVallRecord.CimKozteruletJelleg = ((EditableKozterjRecord)szekhelykozterjwind.KozterjRecords.CurrentItem).KozterMegnev;
                SzekhelyKozteruletJellegPopupVisible = false;
            }
        }

        bool m_SzekhelyOrszagPopupVisible = false;
        wind_allamp szekhelyorszwind = null;

        public bool SzekhelyOrszagPopupVisible
        {
            get { return m_SzekhelyOrszagPopupVisible; }
            set
            {
                if (m_SzekhelyOrszagPopupVisible == value)
                    return;

                m_SzekhelyOrszagPopupVisible = value;

                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs("SzekhelyOrszagPopupVisible"));
            }
        }

        private void SzekhelyOrszagListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SzekhelyOrszagVisszaAd();
        }

        private void tbSzekhelyOrszag_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            SzekhelyOrszagPopupVisible = true;
        }

        private void tbSzekhelyOrszag_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (szekhelyorszwind != null)
            {
                szekhelyorszwind.Keresett = this.m_KATAVallRecord.CimOrszag;
            }
        }

        private void SzekhelyOrszag_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Unlike the street-type box, Enter or Tab accepts here even when the country text is
            // blank, as long as the list has a current item.
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                SzekhelyOrszagVisszaAd();
            }
            else if (Key.Escape == e.Key)
            {
                SzekhelyOrszagPopupVisible = false;
            }
        }

        private void btnPopupTOK_Click(object sender, RoutedEventArgs e)
        {
            SzekhelyOrszagVisszaAd();
        }

        private void btnPopupTOC_Click(object sender, RoutedEventArgs e)
        {
            SzekhelyOrszagPopupVisible = false;
        }

        private void SzekhelyOrszagVisszaAd()
        {
            // Copies Allamnev from the current country row into CimOrszag, then closes the popup.
            // Nothing changes when there is no current item.
            if (szekhelyorszwind.AllampRecords.CurrentItem != null)
            {
                this.m_KATAVallRecord.CimOrszag = ((EditableAllampRecord)szekhelyorszwind.AllampRecords.CurrentItem).Allamnev;
                SzekhelyOrszagPopupVisible = false;
            }
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Does all cleanup in Dispose(true), then tells the garbage collector that no
            // finalizer run is needed for this object.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        #endregion

        bool disposed = false;

        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag turns repeated calls into no-ops, so handlers are never removed
            // twice.
            if (disposed)
                return;

            if (wj != null)
            {
                wj.LocationChanged -= wj_LocationChanged;
                wj.SizeChanged -= wj_SizeChanged;
            }

            if (wo != null)
            {
                wo.LocationChanged -= wo_LocationChanged;
                wo.SizeChanged -= wo_SizeChanged;
            }

            szekhelykozterjwind.KozterjListDataGrid.MouseDoubleClick -= SzekhelyKozterjListDataGrid_MouseDoubleClick;
            szekhelyorszwind.AllampListDataGrid.MouseDoubleClick -= SzekhelyOrszagListDataGrid_MouseDoubleClick;

            // After the panels are cleared, the TextChanged handlers hit their null checks and
            // stop updating the filter.
            szekhelykozterjwind = null;
            szekhelyorszwind = null;

            stt.Children.Clear();
            stTO.Children.Clear();

            // Drops every PropertyChanged subscriber, including bindings, so no later notification
            // reaches them.
            PropertyChanged = null;

            this.PreviewKeyDown -= Window_PreviewKeyDown;

            disposed = true;
        }
    }
}
