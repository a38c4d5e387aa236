/*
 * Runs a modal dialog for editing one day's EditableIdoadatRecord, with three searchable pick
 * lists (wind_idokod, wind_szabtip, wind_fiztav) placed in panels and shown in popups next to
 * their textboxes. Focus on a code or name textbox opens that list's popup and sets its Sorrend.
 * Typing passes search text to the list's Keresett. A double-click, Return/Tab or the popup's OK
 * button copies the list's current row back into the record and closes the popup. Saving depends
 * on a validation error counter (Tarolhat) and on the record's IsValidSzabadsag check.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace berdotnet
{
    public partial class PopupIdoadatNaptipus : Window, System.ComponentModel.INotifyPropertyChanged, IDisposable
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Builds the three list controls from DBClient and wires their double-clicks. NapRecord
        /// must be assigned before anything reads m_NapRecord. The szabtip list is built from the
        /// record's date, dolg_alk_id and Hetiora.
        /// </summary>
        public PopupIdoadatNaptipus(berdataprovider DBClient, EditableIdoadatRecord naptarrec)
        {
            InitializeComponent();

            // Bindings resolve against the dialog itself, so NapRecord, the popup flags and
            // Tarolhat are reached by name.
            DataContext = this;
            dbclient = DBClient;
            NapRecord = naptarrec;
            // m_AlkKar is static, so the value from the most recently constructed dialog decides
            // what NapTipusok returns for every instance.
            m_AlkKar = naptarrec.AlkKar;
            idokodwind = new wind_idokod(dbclient);
            stIdokod.Children.Add(idokodwind);
            idokodwind.IdokodListDataGrid.MouseDoubleClick += IdokodListDataGrid_MouseDoubleClick;

            // alkid is looked up by the provider for the record's dolg_alk_id and passed on to the
            // szabtip list together with the year and month of Datum.
            int alkid = dbclient.GetAlkKapcsForDolgAlk(NapRecord.Record.dolg_alk_id);
            szabtipwind = new wind_szabtip(dbclient, true, false, NapRecord.Datum.Year, NapRecord.Datum.Month, NapRecord.Record.dolg_alk_id, alkid, NapRecord.Hetiora);
            stSzabtip.Children.Add(szabtipwind);
            szabtipwind.SzabtipListDataGrid.MouseDoubleClick += SzabtipListDataGrid_MouseDoubleClick;

            // A record that already has a szabtip code gets its remaining days up front from the
            // matching row. For example, KivehetoNap 25 and KivettNap 10 give KivehetoSzabNap 15.
            // With no matching row, or no list, the value is left as it was.
            if (!string.IsNullOrWhiteSpace(m_NapRecord.TenySzabtipKod))
            {
                if (szabtipwind.SzabtipRecords != null)
                {
                    foreach (EditableSzabtipRecord rec in szabtipwind.SzabtipRecords)
                    {
                        if (rec.SzabtipAzon == m_NapRecord.TenySzabtipKod)
                        {
                            m_NapRecord.KivehetoSzabNap = rec.KivehetoNap - rec.KivettNap;
                            break;
                        }
                    }
                }
            }

            fiztavwind = new wind_fiztav(dbclient);
            stFiztav.Children.Add(fiztavwind);
            fiztavwind.FiztavTipListDataGrid.MouseDoubleClick += FiztavListDataGrid_MouseDoubleClick;

            // The popup-tracking handlers need the containing windows, which GetWindow can only
            // find once the element is in a loaded visual tree.
            Loaded += popupNaptipus_Loaded;

            // Losing application activation closes all three popups, so none stays open while the
            // user works in another application.
            Application.Current.Deactivated += Current_Deactivated;
        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            IdokodPopupVisible = false;
            SzabtipPopupVisible = false;
            FiztavPopupVisible = false;
        }

        /// <summary>
        /// Windows that host each popup's textbox, kept so that Dispose can detach the move and
        /// resize handlers from them.
        /// </summary>
        Window iw, // idokod ablak
        szw, // szabtip ablak
        fw; // fiztav ablak
        private void popupNaptipus_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaching first makes the hookup run once even if Loaded fires again.
            Loaded -= popupNaptipus_Loaded;

            iw = Window.GetWindow(tbIdokod);
            // When GetWindow returns null, the popup simply does not follow moves or resizes of
            // that window.
            if (iw != null)
            {
                iw.LocationChanged += iw_LocationChanged;
                iw.SizeChanged += iw_SizeChanged;
            }

            szw = Window.GetWindow(tbSzabtipKod);
            if (szw != null)
            {
                szw.LocationChanged += szw_LocationChanged;
                szw.SizeChanged += szw_SizeChanged;
            }

            fw = Window.GetWindow(tbFiztav);
            if (fw != null)
            {
                fw.LocationChanged += fw_LocationChanged;
                fw.SizeChanged += fw_SizeChanged;
            }
        }

        /// <summary>
        /// A WPF Popup does not move with its window. Shifting HorizontalOffset by 0.01 and back
        /// forces it to recompute its placement, so it stays beside its textbox after a resize or
        /// move. The six handlers below all use this same nudge.
        /// </summary>
        private void iw_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double offset = popupIdokod.HorizontalOffset;
            popupIdokod.HorizontalOffset = offset + 0.01d;
            popupIdokod.HorizontalOffset = offset;
        }

        private void iw_LocationChanged(object sender, EventArgs e)
        {
            double offset = popupIdokod.HorizontalOffset;
            popupIdokod.HorizontalOffset = offset + 0.01d;
            popupIdokod.HorizontalOffset = offset;
        }

        private void szw_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double offset = popupSzabtipKod.HorizontalOffset;
            popupSzabtipKod.HorizontalOffset = offset + 0.01d;
            popupSzabtipKod.HorizontalOffset = offset;
        }

        private void szw_LocationChanged(object sender, EventArgs e)
        {
            double offset = popupSzabtipKod.HorizontalOffset;
            popupSzabtipKod.HorizontalOffset = offset + 0.01d;
            popupSzabtipKod.HorizontalOffset = offset;
        }

        private void fw_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double offset = popupFiztav.HorizontalOffset;
            popupFiztav.HorizontalOffset = offset + 0.01d;
            popupFiztav.HorizontalOffset = offset;
        }

        private void fw_LocationChanged(object sender, EventArgs e)
        {
            double offset = popupFiztav.HorizontalOffset;
            popupFiztav.HorizontalOffset = offset + 0.01d;
            popupFiztav.HorizontalOffset = offset;
        }

        private string m_WindowTitle = "";
        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged.
        /// </summary>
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

        /// <summary>
        /// Computed from the record on each read. It has no change notification of its own, so
        /// bindings keep the value they last read.
        /// </summary>
        public string BeosztasSzerint { get { return "Beosztás szerint: " + m_NapRecord.TervFajtaNev + " " + m_NapRecord.TervOraSzovegRovid; } }

        private EditableIdoadatRecord m_NapRecord;
        public EditableIdoadatRecord NapRecord
        {
            get { return m_NapRecord; }
            set
            {
                m_NapRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("NapRecord"));
            }
        }

        private static string m_AlkKar = string.Empty;
        /// <summary>
        /// Picks the day-type list by m_AlkKar: "X" selects IdoadatNapTipusokX, and any other
        /// value, empty included, selects IdoadatNapTipusok.
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<KodTablaClass> NapTipusok
        {
            get
            {
                if (m_AlkKar == "X")
                {
                    return prgvar.IdoadatNapTipusokX;
                }
                else
                {
                    return prgvar.IdoadatNapTipusok;
                }
            }
        }

        #region Window handling
        /// <summary>
        /// With TenyFajta 4, the remaining days are recomputed from the szabtip list before
        /// validation. The loop has no break, so if several rows share the code the last one wins.
        /// The dialog closes with true only when IsValidSzabadsag passes; otherwise it stays open.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (NapRecord.TenyFajta == 4)
            {
                foreach (EditableSzabtipRecord rec in szabtipwind.SzabtipRecords)
                {
                    if (rec.SzabtipAzon == NapRecord.TenySzabtipKod)
                    {
                        NapRecord.KivehetoSzabNap = rec.KivehetoNap - rec.KivettNap;
                    }
                }
            }

            if (NapRecord.IsValidSzabadsag())
            {
                // Setting DialogResult closes a window opened with ShowDialog and makes ShowDialog
                // return this value.
                this.DialogResult = true;
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// With Alt held, WPF reports Key.System in e.Key and the real key in e.SystemKey. The
        /// Modifiers test requires Alt alone, so Ctrl+Alt or Shift+Alt combinations do nothing
        /// here.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Alt+T clicks Tárol only while that button is enabled, so it goes through
                        // TarolButton_Click and its validation.
                        if (TarolButton.IsEnabled)
                        {
                            TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, TarolButton));
                        }
                        break;
                    // Alt+S goes through the Mégsem button's click the same way, closing the
                    // dialog with false.
                    case Key.S:
                        if (MegsemButton.IsEnabled)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, MegsemButton));
                        }
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Lets the user drag the dialog by pressing the left button on any part of it that
            // doesn't handle the press itself.
            MouseLeftButtonDown += delegate { DragMove(); };
        }

        #endregion Window handling

        private bool m_IdokodPopupVisible = false;
        /// <summary>
        /// The setter skips equal values, so bindings see a notification only on a real open or
        /// close. The szabtip and fiztav flags work the same way.
        /// </summary>
        public bool IdokodPopupVisible
        {
            get
            {
                return m_IdokodPopupVisible;
            }
            set
            {
                if (m_IdokodPopupVisible == value) return;
                m_IdokodPopupVisible = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IdokodPopupVisible"));
            }
        }

        private wind_idokod idokodwind = null;

        /// <summary>
        /// Copies the IdoKod of the list's current row into TenyTbKod and closes the popup. With no
        /// records or no current row, nothing changes and the popup stays open.
        /// </summary>
        private void IdokodVisszaAd()
        {
            if (idokodwind.IdokodRecords != null)
            {
                if (idokodwind.IdokodRecords.CurrentItem != null)
                {
                    m_NapRecord.TenyTbKod = ((EditableIdokodRecord)idokodwind.IdokodRecords.CurrentItem).IdoKod;
                    IdokodPopupVisible = false;
                }
            }
        }

        private void IdokodListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            IdokodVisszaAd();
        }
        /// <summary>
        /// Focus on the code box sets Sorrend 1 and opens the list; the name box below uses Sorrend
        /// 0.
        /// </summary>
        private void tbIdokod_GotFocus(object sender, RoutedEventArgs e)
        {
            idokodwind.Sorrend = 1;
            IdokodPopupVisible = true;
        }

        /// <summary>
        /// Search text is passed on only while the popup is open, so edits made while it is closed
        /// do not reach Keresett.
        /// </summary>
        private void tbIdokod_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (m_NapRecord != null)
                { if (IdokodPopupVisible) idokodwind.Keresett = m_NapRecord.TenyTbKod; }
        }

        /// <summary>
        /// Return or Tab takes the current list row only when the code is not blank. e.Handled is
        /// never set, so Tab still moves focus afterwards. Escape only closes the popup.
        /// </summary>
        private void tbIdokod_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(NapRecord.TenyTbKod))
                    IdokodVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    IdokodPopupVisible = false;
                }
            }
        }

        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            IdokodVisszaAd();
        }

        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            IdokodPopupVisible = false;
        }


        private void tbIdokodNev_GotFocus(object sender, RoutedEventArgs e)
        {
            idokodwind.Sorrend = 0;
            IdokodPopupVisible = true;
        }

        /// <summary>
        /// The name box feeds TenyTbNev into the same Keresett that the code box uses.
        /// </summary>
        private void tbIdokodNev_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (m_NapRecord != null)
                { if (IdokodPopupVisible) idokodwind.Keresett = m_NapRecord.TenyTbNev; }
        }

        private void tbIdokodNev_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(NapRecord.TenyTbNev))
                    IdokodVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    IdokodPopupVisible = false;
                }
            }
        }

        /// <summary>
        /// Errors from the listed numeric boxes are ignored and never block saving. For any other
        /// control, each Added raises the counter and each removal lowers it. For example, two
        /// errors added and one cleared leave 1, so Tarolhat stays false until the second clears.
        /// </summary>
        private void Validation_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            if (
                (sender as Control).Name == "ntbTulmunka" ||
                (sender as Control).Name == "ntbTulora100" ||
                (sender as Control).Name == "ntbTulora50" ||
                (sender as Control).Name == "ntbAllasido" ||
                (sender as Control).Name == "ntbHianyzas" ||
                (sender as Control).Name == "ntbAllasido0" ||
                (sender as Control).Name == "ntbAllasidoEgy"
                )
                return;

            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else m_ErrorCount--;

            // Tarolhat is computed, so it is announced here whenever the count changes.
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// Number of active validation errors from controls outside the ignored list; Tarolhat
        /// reads it.
        /// </summary>
        private int m_ErrorCount = 0;

        /// <summary>
        /// True only while no counted validation error is active.
        /// </summary>
        public bool Tarolhat { get { return m_ErrorCount == 0; } }

        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Data provider handed to each list control and to IdoPotlekPopup.
        /// </summary>
        private berdataprovider dbclient = null;

        bool disposed = false;
        /// <summary>
        /// The disposed flag makes repeat calls return at once. The cleanup below runs whether
        /// disposing is true or false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
            }

            if (iw != null)
            {
                iw.LocationChanged -= iw_LocationChanged;
                iw.SizeChanged -= iw_SizeChanged;
            }
            idokodwind.IdokodListDataGrid.MouseDoubleClick -= IdokodListDataGrid_MouseDoubleClick;
            idokodwind = null;
            // Clearing the panel removes the list control from this window's visual tree.
            stIdokod.Children.Clear();

            if (fw != null)
            {
                fw.LocationChanged -= fw_LocationChanged;
                fw.SizeChanged -= fw_SizeChanged;
            }
            fiztavwind.FiztavTipListDataGrid.MouseDoubleClick -= FiztavListDataGrid_MouseDoubleClick;
            fiztavwind = null;
            stFiztav.Children.Clear();

            // Setting the event to null drops every subscriber bound to the dialog's
            // notifications.
            PropertyChanged = null;

            this.PreviewKeyDown -= Window_PreviewKeyDown;
            // Application.Current can be null, for example when no Application object exists,
            // hence the check.
            if (Application.Current != null)
                Application.Current.Deactivated -= Current_Deactivated;
            disposed = true;
        }
        #endregion

        /// <summary>
        /// Re-announces Tarolhat so bindings re-read it after a type change, even though the error
        /// count is not touched here.
        /// </summary>
        private void TipusCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
        }

        #region szabtip

        private bool m_SzabtipPopupVisible = false;
        public bool SzabtipPopupVisible
        {
            get
            {
                return m_SzabtipPopupVisible;
            }
            set
            {
                if (m_SzabtipPopupVisible == value) return;
                m_SzabtipPopupVisible = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SzabtipPopupVisible"));
            }
        }

        private wind_szabtip szabtipwind = null;

        private void SzabtipListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SzabtipKodVisszaAd();
        }

        /// <summary>
        /// Sets KivehetoSzabNap to KivehetoNap minus KivettNap of the current row, for example 20 −
        /// 5 = 15. It then writes that row's SzabtipAzon into TenySzabtipKod and closes the popup.
        /// With no current row nothing happens.
        /// </summary>
        private void SzabtipKodVisszaAd()
        {
            if (szabtipwind.SzabtipRecords != null)
            {
                if (szabtipwind.SzabtipRecords.CurrentItem != null)
                {
                    m_NapRecord.KivehetoSzabNap = ((EditableSzabtipRecord)szabtipwind.SzabtipRecords.CurrentItem).KivehetoNap - ((EditableSzabtipRecord)szabtipwind.SzabtipRecords.CurrentItem).KivettNap;
                    m_NapRecord.TenySzabtipKod = (szabtipwind.SzabtipRecords.CurrentItem as EditableSzabtipRecord).SzabtipAzon;
                    SzabtipPopupVisible = false;
                }
            }
        }

        private void tbSzabtipKod_GotFocus(object sender, RoutedEventArgs e)
        {
            szabtipwind.Sorrend = 1;
            SzabtipPopupVisible = true;
        }

        /// <summary>
        /// Like the idokod box, this passes the code to Keresett only while the popup is open.
        /// </summary>
        private void tbSzabtipKod_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (m_NapRecord != null)
            {
                if (SzabtipPopupVisible)
                {
                    szabtipwind.Keresett = m_NapRecord.TenySzabtipKod;
                }
            }
        }

        /// <summary>
        /// Return or Tab picks the current row only for a non-blank code. Escape just closes the
        /// popup.
        /// </summary>
        private void tbSzabtipKod_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(NapRecord.TenySzabtipKod))
                    SzabtipKodVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    SzabtipPopupVisible = false;
                }
            }
        }

        private void btnPopupKSz_Click(object sender, RoutedEventArgs e)
        {
            SzabtipKodVisszaAd();
        }

        private void btnPopupCSz_Click(object sender, RoutedEventArgs e)
        {
            SzabtipPopupVisible = false;
        }


        private void tbSzabtipNev_GotFocus(object sender, RoutedEventArgs e)
        {
            szabtipwind.Sorrend = 0;
            SzabtipPopupVisible = true;
        }

        /// <summary>
        /// The name box feeds TenySzabtipNev into the same Keresett that the code box uses.
        /// </summary>
        private void tbSzabtipNev_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (m_NapRecord != null)
            {
                if (SzabtipPopupVisible)
                    szabtipwind.Keresett = m_NapRecord.TenySzabtipNev;
            }
        }

        private void tbSzabtipNev_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(NapRecord.TenySzabtipNev))
                    SzabtipKodVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    SzabtipPopupVisible = false;
                }
            }
        }

        #endregion

        #region NoPopup
        /// <summary>
        /// Controls that have no pick list close all three popups when they take focus.
        /// </summary>
        private void NoPopupGotFocus(object sender, RoutedEventArgs e)
        {
            IdokodPopupVisible = false;
            SzabtipPopupVisible = false;
            FiztavPopupVisible = false;
        }

        private void NoPopup_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            IdokodPopupVisible = false;
            SzabtipPopupVisible = false;
            FiztavPopupVisible = false;
        }
        #endregion NoPopup
        #region PotlekOra

        /// <summary>
        /// Opens the pótlék editor modally, with this dialog as owner, on the record's Potlekok
        /// list. Its results come back through IdoPotlekPopup_Closed.
        /// </summary>
        private void PotlekButton_Click(object sender, RoutedEventArgs e)
        {
            IdoPotlekPopup ew = new IdoPotlekPopup(dbclient, m_NapRecord.Record.dolg_alk_id, m_NapRecord.Datum, m_NapRecord.Potlekok);
            ew.WindowTitle = "Pótlék órák  ";
            ew.Owner = this;
            ew.Closed += IdoPotlekPopup_Closed;
            ew.ShowDialog();
        }
        /// <summary>
        /// Runs on every close, whatever the dialog result. The record's Potlekok are cleared and
        /// refilled from the Record of each editor row, the editor is disposed, and PotlekoraSzamol
        /// then recomputes from the new list. Closed is detached first so this dialog no longer
        /// refers to the editor.
        /// </summary>
        private void IdoPotlekPopup_Closed(object sender, EventArgs e)
        {
            IdoPotlekPopup epw = sender as IdoPotlekPopup;
            if (epw != null)
            {
                epw.Closed -= IdoPotlekPopup_Closed;
                m_NapRecord.Potlekok.Clear();
                foreach (EditableIdoadatPotlekRecord rec in epw.IdoPotlekRecords)
                {
                    m_NapRecord.Potlekok.Add(rec.Record);
                }
                ((IDisposable)epw)?.Dispose();
                m_NapRecord.PotlekoraSzamol();
            }
        }
        #endregion PotlekOra

        #region Fiztav
        private bool m_FiztavPopupVisible = false;
        public bool FiztavPopupVisible
        {
            get
            {
                return m_FiztavPopupVisible;
            }
            set
            {
                if (m_FiztavPopupVisible == value) return;
                m_FiztavPopupVisible = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("FiztavPopupVisible"));
            }
        }
        private wind_fiztav fiztavwind = null;

        /// <summary>
        /// Writes the current row's FiztavAzon into TenyFiztav and closes the popup. With no
        /// records or no current row, nothing changes.
        /// </summary>
        private void FiztavVisszaAd()
        {
            if (fiztavwind.FiztavRecords != null)
            {
                if (fiztavwind.FiztavRecords.CurrentItem != null)
                {
                    m_NapRecord.TenyFiztav = ((EditableFiztavTipRecord)fiztavwind.FiztavRecords.CurrentItem).FiztavAzon;
                    FiztavPopupVisible = false;
                }
            }
        }

        private void FiztavListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            FiztavVisszaAd();
        }
        /// <summary>
        /// Sorrend 1 for the code box and 0 in tbFiztavNev_GotFocus, as with the other two lists.
        /// </summary>
        private void tbFiztav_GotFocus(object sender, RoutedEventArgs e)
        {
            fiztavwind.Sorrend = 1;
            FiztavPopupVisible = true;
        }

        private void tbFiztav_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (m_NapRecord != null)
                { if (FiztavPopupVisible) fiztavwind.Keresett = m_NapRecord.TenyFiztav; }
        }

        /// <summary>
        /// Return or Tab picks the current row only when TenyFiztav is not blank. Escape closes the
        /// popup without picking.
        /// </summary>
        private void tbFiztav_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(NapRecord.TenyFiztav))
                    FiztavVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    FiztavPopupVisible = false;
                }
            }
        }

        private void btnPopupFK_Click(object sender, RoutedEventArgs e)
        {
            FiztavVisszaAd();
        }

        private void btnPopupFC_Click(object sender, RoutedEventArgs e)
        {
            FiztavPopupVisible = false;
        }


        private void tbFiztavNev_GotFocus(object sender, RoutedEventArgs e)
        {
            fiztavwind.Sorrend = 0;
            FiztavPopupVisible = true;
        }

        private void tbFiztavNev_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (m_NapRecord != null)
                { if (FiztavPopupVisible) fiztavwind.Keresett = m_NapRecord.TenyFiztavNev; }
        }

        /// <summary>
        /// Same key handling as tbFiztav, except that the blank check looks at TenyFiztavNev.
        /// </summary>
        private void tbFiztavNev_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(NapRecord.TenyFiztavNev))
                    FiztavVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    FiztavPopupVisible = false;
                }
            }
        }
        #endregion Fiztav
    }
}
