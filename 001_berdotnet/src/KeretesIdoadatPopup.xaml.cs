/*
 * Runs a modal dialog that edits one EditableKeretesIdoadatRecord inside a BeginEdit / EndEdit /
 * CancelEdit session. The record has paired Terv and Teny fields. Three lookup controls
 * (wind_idokod, wind_fiztav, wind_szabtip) are built once and shown in popups. Focusing a Terv or
 * Teny text box sets the shared m_TervetRogzit flag and anchors the matching popup to that box. A
 * double-click, a Return or Tab key, or the popup's accept button then writes the lookup's current
 * row into the field chosen by that flag. Binding validation errors are counted to enable saving.
 * A separate IdoPotlekPopup dialog edits the record's Potlekok list, which is copied back when
 * that dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
namespace berdotnet
{
    public partial class KeretesIdoadatPopup : Window, System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Number of binding validation errors currently reported through Validation_Error.
        /// Tarolhat is true only while this is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;
        /// <summary>
        /// The three lookup controls are created once in the constructor. Each is reused for both
        /// its Terv and its Teny field; m_TervetRogzit decides which field receives the result.
        /// </summary>
        private wind_idokod idokodwind = null;
        private wind_szabtip szabtipwind = null;
        private wind_fiztav fiztavwind = null;
        private EditableKeretesIdoadatRecord m_KeretesIdoadatRecord;
        private string m_WindowTitle = String.Empty;

        /// <summary>
        /// Backing fields for the three popup visibility properties. Their setters raise
        /// PropertyChanged only when the value actually changes.
        /// </summary>
        bool m_IdokodPopupVisible = false;
        bool m_SzabtipPopupVisible = false;
        bool m_FiztavPopupVisible = false;
        /// <summary>
        /// Shared by all three lookups. Each GotFocus handler sets it, and the VisszaAd methods and
        /// TextChanged handlers read it to pick the Terv or the Teny field. The most recently
        /// focused box decides.
        /// </summary>
        private bool m_TervetRogzit = true; // Ha hamis, a ténylegeseket rögzítjük
        private bool m_TervFajtaIsFocused = true;

        /// <summary>    
        /// Adatfelviteli ablak    
        /// </summary>
        public KeretesIdoadatPopup(berdataprovider DBClient, EditableKeretesIdoadatRecord idorec,
                                    List<SzabadsagAdatKivalasztashoz> honapbankivettek)
        {
            InitializeComponent();
            // Bindings resolve against this window's own properties, such as KeretesIdoadatRecord
            // and the popup visibility flags, rather than against a separate view model.
            this.DataContext = this;
            dbclient = DBClient;
            // Assigning through the property raises PropertyChanged, so bindings set up by
            // InitializeComponent pick up the record.
            KeretesIdoadatRecord = idorec;
            // Starts the edit session. TarolButton_Click commits it with EndEdit;
            // MegsemButton_Click or the Closing handler below rolls it back.
            KeretesIdoadatRecord.BeginEdit();
            // DialogResult is still null only when the window is closed some other way than the
            // Tarol or Megsem buttons, since both of those set it. In that case the pending edits
            // are rolled back.
            this.Closing += (s, e) => { if (this.DialogResult == null) KeretesIdoadatRecord.CancelEdit(); };
            m_TervFajtaIsFocused = true;
            // Idokód kereső ablak létrehozása
            idokodwind = new wind_idokod(dbclient);
            this.stIdokod.Children.Add(idokodwind);
            // Double-clicking a row in the lookup grid accepts that row, just as the accept button
            // does.
            idokodwind.IdokodListDataGrid.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(IdokodListDataGrid_MouseDoubleClick);

            // Fizetési tavalz kereső ablak létrehozása
            fiztavwind = new wind_fiztav(dbclient);
            this.stFiztav.Children.Add(fiztavwind);
            fiztavwind.FiztavTipListDataGrid.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(FiztavListDataGrid_MouseDoubleClick);

            // Szabadságtípus kereső ablak létrehozása
            int alkap = dbclient.GetAlkKapcsForDolgAlk(KeretesIdoadatRecord.DolgAlkId);
            szabtipwind = new wind_szabtip(dbclient, true, true, KeretesIdoadatRecord.Datum.Year, KeretesIdoadatRecord.Datum.Month, 
                                            KeretesIdoadatRecord.DolgAlkId, alkap, KeretesIdoadatRecord.Hetiora);
            // The list passed in as honapbankivettek is handed straight to the lookup's
            // AktualisHavi.
            szabtipwind.AktualisHavi = honapbankivettek;
            this.stSzabtip.Children.Add(szabtipwind);
            szabtipwind.SzabtipListDataGrid.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(SzabtipListDataGrid_MouseDoubleClick);

            // When the whole application loses activation, all three popups are closed. The Closed
            // handler removes the subscription so the application-level event stops referencing
            // this window. A new delegate with the same target and method compares equal, so
            // removing it works.
            Application.Current.Deactivated += new EventHandler(Current_Deactivated);
            this.Closed += (s, e) => Application.Current.Deactivated -= new EventHandler(Current_Deactivated);

            // Hátra kell kérdezni a szabadság típusb nap várható keretét, ha kitöltötték
            if (!String.IsNullOrWhiteSpace(KeretesIdoadatRecord.TenySzabtipKod))
            {
                if (szabtipwind.SzabtipRecords != null)
                {
                    foreach (EditableSzabtipRecord r in szabtipwind.SzabtipRecords)
                    {
                        if (r.SzabtipAzon == KeretesIdoadatRecord.TenySzabtipKod)
                        {
                            KeretesIdoadatRecord.KivehetoSzabNapTeny = r.KivehetoNap - r.KivettNap;
                            break;
                        }
                    }
                }
            }
            // Same recomputation for the Terv code, written into KivehetoSzabNapTerv.
            if (!String.IsNullOrWhiteSpace(KeretesIdoadatRecord.TervSzabtipKod))
            {
                if (szabtipwind.SzabtipRecords != null)
                {
                    foreach (EditableSzabtipRecord r in szabtipwind.SzabtipRecords)
                    {
                        if (r.SzabtipAzon == KeretesIdoadatRecord.TervSzabtipKod)
                        {
                            KeretesIdoadatRecord.KivehetoSzabNapTerv = r.KivehetoNap - r.KivettNap;
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Handler for Application.Current.Deactivated. It hides every popup so none stays floating
        /// over other applications.
        /// </summary>
        private void Current_Deactivated(object sender, EventArgs e)
        {
            IdokodPopupVisible = false;
            SzabtipPopupVisible = false;
            FiztavPopupVisible = false;
        }

        #region Adatkötések

        /// <summary>
        /// Unlike the popup flags, this setter raises PropertyChanged on every assignment, even
        /// when the value is unchanged.
        /// </summary>
        public bool TervFajtaIsFocused
        {
            get { return m_TervFajtaIsFocused; }
            set { m_TervFajtaIsFocused = value;
                if (this.PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("TervFajtaIsFocused"));
            }
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set { m_WindowTitle = value;
                if (this.PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("WindowTitle"));
            }
        }

        /// <summary>
        /// Has no setter. Validation_Error raises the change notification for it whenever the error
        /// count moves.
        /// </summary>
        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        public EditableKeretesIdoadatRecord KeretesIdoadatRecord
        {
            get { return m_KeretesIdoadatRecord; }
            set { m_KeretesIdoadatRecord = value;
                if (this.PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("KeretesIdoadatRecord"));
            }
        }

        /// <summary>
        /// Keeps m_ErrorCount in step with the bindings: Added increments it and any other action
        /// (Removed) decrements it. For example, two invalid fields give 2; fixing one gives 1;
        /// Tarolhat stays false until the count returns to 0.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (this.PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
        }
        #endregion

        #region Gombok
        /// <summary>
        /// Commits only when the record's own IsValid check passes. EndEdit runs first; then
        /// setting DialogResult to true closes the modal window. Because DialogResult is no longer
        /// null, the Closing handler does not cancel the edit. On failure a message box is shown
        /// and the window stays open with the edit still pending.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (KeretesIdoadatRecord.IsValid())
            {
                String errorString = String.Empty;
                KeretesIdoadatRecord.EndEdit();

                this.DialogResult = true;
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        /// <summary>
        /// Rolls back first, then setting DialogResult to false closes the window. The Closing
        /// handler sees a non-null result and does not cancel a second time.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            KeretesIdoadatRecord.CancelEdit();
            this.DialogResult = false;
        }

        /// <summary>
        /// Keyboard shortcuts Alt+T (save) and Alt+S (cancel). While Alt is held, WPF reports the
        /// letter in SystemKey, not Key, so the switch reads SystemKey. The exact comparison with
        /// Alt means combinations such as Ctrl+Alt do not match.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case System.Windows.Input.Key.T:
                        // Tárolás
                        if (Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    case System.Windows.Input.Key.S:
                        MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        break;
                }
            }
        }

        // A felugró ablakok mozgatása a windows template által nem támogatott, ezért
        // valahogy így kell megoldani.
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // DragMove needs the left button to be down, so it is called from MouseLeftButtonDown.
            // Any left press that reaches the window starts dragging it.
            this.MouseLeftButtonDown += delegate { DragMove(); };
        }

        #endregion

        #region Fiztav

        #region A kereső ablak megjelenítése és eljática

        public bool FiztavPopupVisible
        {
            get { return m_FiztavPopupVisible; }
            set
            {
                // The early return avoids redundant change notifications when a close is requested
                // for a popup that is already closed.
                if (m_FiztavPopupVisible == value) return;

                m_FiztavPopupVisible = value;
                if (this.PropertyChanged != null) this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("FiztavPopupVisible"));
            }
        }

        /// <summary>
        /// Writes the FiztavAzon of the lookup's current row into TervFiztav or TenyFiztav,
        /// according to m_TervetRogzit, and then closes the popup. With no records or no current
        /// row it does nothing, and the popup stays open.
        /// </summary>
        private void FiztavVisszaAd()
        {
            if (fiztavwind.FiztavRecords != null)
            {
                if (fiztavwind.FiztavRecords.CurrentItem != null)
                {
                    if (m_TervetRogzit)
                        KeretesIdoadatRecord.TervFiztav = (fiztavwind.FiztavRecords.CurrentItem as EditableFiztavTipRecord).FiztavAzon;
                    else
                        KeretesIdoadatRecord.TenyFiztav = (fiztavwind.FiztavRecords.CurrentItem as EditableFiztavTipRecord).FiztavAzon;
                    FiztavPopupVisible = false;
                }
            }
        }

        private void FiztavListDataGrid_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            FiztavVisszaAd();
        }

        #endregion A kereső ablak megjelenítése és eljática

        #region A módosítandó szövegdoboz eseményei

        /// <summary>
        /// Sets the target to Terv before anything else, so a later accept writes into TervFiztav.
        /// Resets Sorrend to 1, seeds the search with the field's current value, and anchors the
        /// popup just below this text box.
        /// </summary>
        private void tbTervFiztav_GotFocus(object sender, RoutedEventArgs e)
        {
            m_TervetRogzit = true;
            fiztavwind.Sorrend = 1;
            fiztavwind.Keresett = KeretesIdoadatRecord.TervFiztav;
            popupFiztav.PlacementTarget = sender as TextBox;
            popupFiztav.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            FiztavPopupVisible = true;
        }

        /// <summary>
        /// Teny counterpart: the same steps, except a later accept writes into TenyFiztav.
        /// </summary>
        private void tbTenyFiztav_GotFocus(object sender, RoutedEventArgs e)
        {
            m_TervetRogzit = false;
            fiztavwind.Sorrend = 1;
            fiztavwind.Keresett = KeretesIdoadatRecord.TenyFiztav;
            popupFiztav.PlacementTarget = sender as TextBox;
            popupFiztav.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            FiztavPopupVisible = true;
        }

        /// <summary>
        /// Shared by both Fiztav boxes. While the popup is open, the search follows the field being
        /// edited. The value is read from the record, not from the sender text box.
        /// </summary>
        private void tbFiztav_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (KeretesIdoadatRecord != null && FiztavPopupVisible)
            {
                if (m_TervetRogzit)
                    fiztavwind.Keresett = KeretesIdoadatRecord.TervFiztav;
                else
                    fiztavwind.Keresett = KeretesIdoadatRecord.TenyFiztav;
            }
        }

        /// <summary>
        /// Return or Tab accepts the current lookup row, but only when the edited field is not
        /// blank. The event is never marked handled, so Tab still moves focus onward.
        /// </summary>
        private void tbFiztav_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (System.Windows.Input.Key.Return == e.Key || System.Windows.Input.Key.Tab == e.Key)
            {
                if (m_TervetRogzit)
                {
                    if (!String.IsNullOrWhiteSpace(KeretesIdoadatRecord.TervFiztav))
                        FiztavVisszaAd();
                }
                else
                {
                    if (!String.IsNullOrWhiteSpace(KeretesIdoadatRecord.TenyFiztav))
                        FiztavVisszaAd();
                }
            }
        }
        #endregion A módosítandó szövegdoboz eseményei

        /// <summary>
        /// Popup accept button: same result as a double-click on the grid.
        /// </summary>
        private void btnPopupFK_Click(object sender, RoutedEventArgs e)
        {
            FiztavVisszaAd();
        }

        /// <summary>
        /// Popup cancel button: hides the popup and leaves the field unchanged.
        /// </summary>
        private void btnPopupFC_Click(object sender, RoutedEventArgs e)
        {
            FiztavPopupVisible = false;
        }

        #endregion Fiztav

        #region Idokod

        #region A kereső ablak megjelenítése és eljática

        public bool IdokodPopupVisible
        {
            get { return m_IdokodPopupVisible; }
            set
            {
                if (m_IdokodPopupVisible == value) return;

                m_IdokodPopupVisible = value;
                if (this.PropertyChanged != null) this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IdokodPopupVisible"));
            }
        }

        /// <summary>
        /// Same pattern as FiztavVisszaAd, but writes the row's IdoKod into TervTbKod or TenyTbKod.
        /// Nothing happens when there is no current row.
        /// </summary>
        private void IdokodVisszaAd()
        {
            if (idokodwind.IdokodRecords != null)
            {
                if (idokodwind.IdokodRecords.CurrentItem != null)
                {
                    if (m_TervetRogzit)
                        KeretesIdoadatRecord.TervTbKod = (idokodwind.IdokodRecords.CurrentItem as EditableIdokodRecord).IdoKod;
                    else
                        KeretesIdoadatRecord.TenyTbKod = (idokodwind.IdokodRecords.CurrentItem as EditableIdokodRecord).IdoKod;
                    IdokodPopupVisible = false;
                }
            }
        }

        private void IdokodListDataGrid_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            IdokodVisszaAd();
        }

        #endregion A kereső ablak megjelenítése és eljática

        #region A módosítandó szövegdoboz eseményei

        /// <summary>
        /// Targets TervTbKod, seeds the search with it, and opens the Idokod popup below this box.
        /// </summary>
        private void tbTervIdokod_GotFocus(object sender, RoutedEventArgs e)
        {
            m_TervetRogzit = true;
            idokodwind.Sorrend = 1;
            idokodwind.Keresett = KeretesIdoadatRecord.TervTbKod;
            popupIdokod.PlacementTarget = sender as TextBox;
            popupIdokod.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            IdokodPopupVisible = true;
        }

        /// <summary>
        /// Targets TenyTbKod, seeds the search with it, and opens the Idokod popup below this box.
        /// </summary>
        private void tbTenyIdokod_GotFocus(object sender, RoutedEventArgs e)
        {
            m_TervetRogzit = false;
            idokodwind.Sorrend = 1;
            idokodwind.Keresett = KeretesIdoadatRecord.TenyTbKod;
            popupIdokod.PlacementTarget = sender as TextBox;
            popupIdokod.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            IdokodPopupVisible = true;
        }

        /// <summary>
        /// While the Idokod popup is open, the search tracks whichever TbKod field is being edited.
        /// </summary>
        private void tbIdokod_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (KeretesIdoadatRecord != null && IdokodPopupVisible)
            {
                if (m_TervetRogzit)
                    idokodwind.Keresett = KeretesIdoadatRecord.TervTbKod;
                else
                    idokodwind.Keresett = KeretesIdoadatRecord.TenyTbKod;
            }
        }

        /// <summary>
        /// Accepts the current row on Return or Tab only when the edited TbKod field is not blank.
        /// The key is not consumed.
        /// </summary>
        private void tbIdokod_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (System.Windows.Input.Key.Return == e.Key || System.Windows.Input.Key.Tab == e.Key)
            {
                if (m_TervetRogzit)
                {
                    if (!String.IsNullOrWhiteSpace(KeretesIdoadatRecord.TervTbKod))
                        IdokodVisszaAd();
                }
                else
                {
                    if (!String.IsNullOrWhiteSpace(KeretesIdoadatRecord.TenyTbKod))
                        IdokodVisszaAd();
                }
            }
        }
        #endregion A módosítandó szövegdoboz eseményei

        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            IdokodVisszaAd();
        }

        /// <summary>
        /// Closes the Idokod popup without writing anything.
        /// </summary>
        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            IdokodPopupVisible = false;
        }

        #endregion Idokod

        #region Szabtip

        #region A kereső ablak megjelenítése és eljática

        public bool SzabtipPopupVisible
        {
            get { return m_SzabtipPopupVisible; }
            set
            {
                if (m_SzabtipPopupVisible == value) return;

                m_SzabtipPopupVisible = value;
                if (this.PropertyChanged != null) this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SzabtipPopupVisible"));
            }
        }

        private void SzabtipListDataGrid_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SzabtipKodVisszaAd();
        }

        /// <summary>
        /// Besides the code, this also stores the remaining days (KivehetoNap minus KivettNap) of
        /// the chosen row. For example, 25 and 10 store 15. The remaining days are assigned before
        /// the code.
        /// </summary>
        private void SzabtipKodVisszaAd()
        {
            if (szabtipwind.SzabtipRecords != null)
            {
                if (szabtipwind.SzabtipRecords.CurrentItem != null)
                {
                    if (m_TervetRogzit)
                    {
                        KeretesIdoadatRecord.KivehetoSzabNapTerv = (szabtipwind.SzabtipRecords.CurrentItem as EditableSzabtipRecord).KivehetoNap -
                                                                   (szabtipwind.SzabtipRecords.CurrentItem as EditableSzabtipRecord).KivettNap;
                        KeretesIdoadatRecord.TervSzabtipKod = (szabtipwind.SzabtipRecords.CurrentItem as EditableSzabtipRecord).SzabtipAzon;
                    }
                    else
                    {
                        KeretesIdoadatRecord.KivehetoSzabNapTeny = (szabtipwind.SzabtipRecords.CurrentItem as EditableSzabtipRecord).KivehetoNap -
                                                                   (szabtipwind.SzabtipRecords.CurrentItem as EditableSzabtipRecord).KivettNap;
                        KeretesIdoadatRecord.TenySzabtipKod = (szabtipwind.SzabtipRecords.CurrentItem as EditableSzabtipRecord).SzabtipAzon;
                    }
                    SzabtipPopupVisible = false;
                }
            }
        }
        #endregion A kereső ablak megjelenítése és eljática

        #region A módosítandó szövegdoboz eseményei
        /// <summary>
        /// Unlike the other lookups, focusing this box does not seed Keresett. The search only
        /// follows the field once its text changes while the popup is open.
        /// </summary>
        private void tbTervSzabtipKod_GotFocus(object sender, RoutedEventArgs e)
        {
            m_TervetRogzit = true;
            szabtipwind.Sorrend = 1;
            popupSzabtipKod.PlacementTarget = sender as TextBox;
            popupSzabtipKod.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            SzabtipPopupVisible = true;
        }

        private void tbTenySzabtipKod_GotFocus(object sender, RoutedEventArgs e)
        {
            m_TervetRogzit = false;
            szabtipwind.Sorrend = 1;
            popupSzabtipKod.PlacementTarget = sender as TextBox;
            popupSzabtipKod.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            SzabtipPopupVisible = true;
        }

        /// <summary>
        /// Runs only while the Szabtip popup is open. It feeds the Terv or Teny code into the
        /// lookup's search, depending on m_TervetRogzit.
        /// </summary>
        private void tbSzabtipKod_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (SzabtipPopupVisible)
            {
                if (KeretesIdoadatRecord != null && m_TervetRogzit)
                    szabtipwind.Keresett = KeretesIdoadatRecord.TervSzabtipKod;
                else
                    szabtipwind.Keresett = KeretesIdoadatRecord.TenySzabtipKod;
            }
        }

        /// <summary>
        /// Return or Tab accepts the current Szabtip row when the edited code field is not blank.
        /// The key is not consumed, so focus handling continues.
        /// </summary>
        private void tbSzabtipKod_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (System.Windows.Input.Key.Return == e.Key || System.Windows.Input.Key.Tab == e.Key)
            {
                if (m_TervetRogzit)
                {
                    if (!String.IsNullOrWhiteSpace(KeretesIdoadatRecord.TervSzabtipKod))
                        SzabtipKodVisszaAd();
                }
                else
                {
                    if (!String.IsNullOrWhiteSpace(KeretesIdoadatRecord.TenySzabtipKod))
                        SzabtipKodVisszaAd();
                }
            }
        }
        #endregion A módosítandó szövegdoboz eseményei

        private void btnPopupKSz_Click(object sender, RoutedEventArgs e)
        {
            SzabtipKodVisszaAd();
        }

        /// <summary>
        /// Closes the Szabtip popup; neither the code nor the remaining days change.
        /// </summary>
        private void btnPopupCSz_Click(object sender, RoutedEventArgs e)
        {
            SzabtipPopupVisible = false;
        }
        #endregion Szabtip

        /// <summary>
        /// Hides all three popups when a control wired to this handler gains focus, so a lookup
        /// does not stay open over a field it does not serve.
        /// </summary>
        private void NoPopupGotFocus(object sender, RoutedEventArgs e)
        {
            IdokodPopupVisible = false;
            SzabtipPopupVisible = false;
            FiztavPopupVisible = false;
        }

        /// <summary>
        /// Keyboard-focus variant of NoPopupGotFocus with the same effect.
        /// </summary>
        private void NoPopup_GotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            IdokodPopupVisible = false;
            SzabtipPopupVisible = false;
            FiztavPopupVisible = false;
        }

        #region Pótlék

        /// <summary>
        /// Opens IdoPotlekPopup modally, owned by this window, with the record's DolgAlkId, Datum
        /// and Potlekok list. ShowDialog blocks until that dialog closes; IdoPotlekPopup_Closed
        /// then copies its rows back.
        /// </summary>
        private void PotlekButton_Click(object sender, RoutedEventArgs e)
        {
            // Pótlék felvitelének, módosításának ablaka
            IdoPotlekPopup ippwind = new IdoPotlekPopup(dbclient, m_KeretesIdoadatRecord.DolgAlkId, 
                                                        m_KeretesIdoadatRecord.Datum, m_KeretesIdoadatRecord.Potlekok);
            ippwind.WindowTitle = "Pótlék órák  ";
            ippwind.Owner = this;
            ippwind.Closed += new EventHandler(IdoPotlekPopup_Closed);
            ippwind.ShowDialog();
        }

        /// <summary>
        /// Unsubscribes itself, then replaces Potlekok with the Record of every row in the dialog's
        /// IdoPotlekRecords. There is no check of how the dialog was closed. The rows are read
        /// before Dispose, and PotlekoraSzamol runs last so it sees the rebuilt list.
        /// </summary>
        private void IdoPotlekPopup_Closed(object sender, EventArgs e)
        {
            IdoPotlekPopup ippwind = sender as IdoPotlekPopup;
            if (ippwind != null)
            {
                ippwind.Closed -= new EventHandler(IdoPotlekPopup_Closed);
                // Clearing first means the rebuilt list holds exactly the dialog's rows, without
                // duplicating earlier entries.
                m_KeretesIdoadatRecord.Potlekok.Clear();
                foreach (EditableIdoadatPotlekRecord r in ippwind.IdoPotlekRecords)
                {
                    m_KeretesIdoadatRecord.Potlekok.Add(r.Record);
                }
                ((IDisposable)ippwind).Dispose();
                m_KeretesIdoadatRecord.PotlekoraSzamol();
            }
        }

        #endregion Pótlék

        /// <summary>
        /// Copies the five Terv values (Fajta, TbKod, SzabtipKod, Fiztav, ora) over their Teny
        /// counterparts. The record stays in its edit session, so Megsem still undoes the copy.
        /// </summary>
        private void TervTenyButton_Click(object sender, RoutedEventArgs e)
        {
            KeretesIdoadatRecord.TenyFajta = KeretesIdoadatRecord.TervFajta;
            KeretesIdoadatRecord.TenyTbKod = KeretesIdoadatRecord.TervTbKod;
            KeretesIdoadatRecord.TenySzabtipKod = KeretesIdoadatRecord.TervSzabtipKod;
            KeretesIdoadatRecord.TenyFiztav = KeretesIdoadatRecord.TervFiztav;
            KeretesIdoadatRecord.Tenyora = KeretesIdoadatRecord.Tervora;
        }
    }
}
