/*
 * Shows, in a grid, the EditableDolgOnkentRecord items that berdataprovider returns for one
 * Dolgkod, and edits the selected one in a panel bound to DolgOnkentesRecord. The control is its
 * own DataContext, so its properties raise PropertyChanged to refresh those bindings. Buttons and
 * Alt shortcuts start new, edit, cancel, save and delete; save and delete go through
 * DolgOnkentesMuv and then rebuild the list with LoadDataToGrid, which restores the current row.
 * An embedded wind_onkentes control does the lookup: text typed in tbOnkentesNev becomes its
 * Keresett, and picking a row copies that row's OnkentesAzon into the edited record. Dispose
 * removes the handlers attached to the application, the host window and the embedded grid.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_dolgonkentes.xaml
    /// </summary>
    public partial class wind_dolgonkentes : System.Windows.Controls.UserControl, INotifyPropertyChanged, IDisposable
    {
        #region Constructor

        /// <summary>
        /// Order matters here: InitializeComponent must create stOnkent and tbOnkentesNev before
        /// they are used, and m_DolgOnkentesek must exist before LoadDataToGrid, which clears it
        /// first.
        /// </summary>
        public wind_dolgonkentes(berdataprovider DBClient, int Dolgkod)
        {
            InitializeComponent();
            // Bindings in the XAML resolve against this control's own properties, which is why
            // every property setter raises PropertyChanged.
            this.DataContext = this;

            dbclient = DBClient;

            // The embedded lookup control uses the same data provider instance and fills its type
            // combo before it is shown.
            onkwind = new wind_onkentes(dbclient);
            onkwind.OnkentesTipusComboTolt();

            m_DolgOnkentesek = new ObservableCollection<EditableDolgOnkentRecord>();

            m_Dolgkod = Dolgkod;
            LoadDataToGrid(Dolgkod, null);

            stOnkent.Children.Add(onkwind);

            // Double-clicking a row of the embedded list accepts that row, just like the OK
            // button.
            onkwind.OnkentesListDataGrid.MouseDoubleClick += OnkentesListDataGrid_MouseDoubleClick;

            Loaded += wind_onkentes_Loaded;
            // This handler stays attached to the application until Dispose removes it.
            System.Windows.Application.Current.Deactivated += Current_Deactivated;
        }

        /// <summary>
        /// Amikor az aktuális alkalmazás inaktivvá válik,
        /// akkor az online kereső popupokat is eltüntetjük.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Current_Deactivated(object sender, EventArgs e)
        {
            // Hides the lookup popup when the application loses activation.
            OsszesPopupLetilt();
        }

        /// <summary>
        /// Betöltéskor feliratkozunk a szülő ablak mozgatására és átméretezésére,
        /// hogy a popup együtt mozogjon az ablakkal.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void wind_onkentes_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control is re-added to the tree, so it is detached to
            // attach the host window handlers only once.
            Loaded -= wind_onkentes_Loaded;

            // GetWindow returns null when the control is not hosted in a window; then the popup is
            // not moved with the window.
            wo = System.Windows.Window.GetWindow(tbOnkentesNev);
            if (wo != null)
            {
                wo.LocationChanged += wo_LocationChanged;
                wo.SizeChanged += wo_SizeChanged;
            }
        }

        private void wo_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A WPF Popup does not move with its owner window; changing HorizontalOffset slightly
            // and back forces it to recompute its position.
            double offset = popupOnkent.HorizontalOffset;
            popupOnkent.HorizontalOffset = offset + 0.01;
            popupOnkent.HorizontalOffset = offset;
        }

        /// <summary>
        /// Same offset nudge as in wo_SizeChanged, done whenever the host window moves.
        /// </summary>
        private void wo_LocationChanged(object sender, EventArgs e)
        {
            double offset = popupOnkent.HorizontalOffset;
            popupOnkent.HorizontalOffset = offset + 0.01;
            popupOnkent.HorizontalOffset = offset;
        }
        #endregion


        #region private fields

        /// <summary>
        /// Default view over m_DolgOnkentesek; its CurrentItem is the selected row that Modosit,
        /// Torol and Frissit act on.
        /// </summary>
        System.ComponentModel.ICollectionView m_DolgOnkentesView = null;
        private int m_Dolgkod = 0;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Number of controls now in validation error, kept by Validation_Error; Tarolhat is true
        /// only at zero.
        /// </summary>
        private int m_ErrorCount = 0;
        bool m_OnkentPopupVisible = false;
        #endregion


        #region private members

        private ObservableCollection<EditableDolgOnkentRecord> m_DolgOnkentesek;

        private System.Windows.Window wo;
        wind_onkentes onkwind = null;
        /// <summary>
        /// Record shown in the edit panel: either an item of the list or a new record not yet in
        /// the list.
        /// </summary>
        EditableDolgOnkentRecord m_DolgOnkentesRecord = null;

        private bool disposed = false;

        #endregion

        #region events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Proporties

        /// <summary>
        /// After a reload the setter also announces VanDolgOnkentes, which depends on the list
        /// count and raises nothing itself, and DolgOnkentesRecord, so panels bound to them re-read
        /// their values.
        /// </summary>
        public System.ComponentModel.ICollectionView DolgOnkentesRecords
        { 
            set
            {
                m_DolgOnkentesView = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgOnkentesRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanDolgOnkentes"));
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgOnkentesRecord"));
                }
            }
            get
            {
                return m_DolgOnkentesView; 
            }
        }

        public EditableDolgOnkentRecord DolgOnkentesRecord
        {
            set 
            {
                // Same instance means no notification, so reselecting the same row does not
                // refresh the panel.
                if (m_DolgOnkentesRecord == value)
                    return;

                m_DolgOnkentesRecord = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgOnkentesRecord"));
                }
            }

            get
            {
                return m_DolgOnkentesRecord;
            }
        }

        public bool VanDolgOnkentes
        {
            get
            {
                // False both for an empty list and after Dispose has set the list to null.
                if (m_DolgOnkentesek == null)
                    return false;
                else
                    return m_DolgOnkentesek.Count > 0;
            }
        }


        /// <summary>
        /// Jelzi, hogy a validációinak nincs-e hibája: ez alapján lehet tárolni,
        /// illetve nem lehet tárolni.
        /// </summary>
        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }
        #endregion


        #region Button eventhandlers

        private void UjDolgOnkentesButton_Click(object sender, RoutedEventArgs e)
        {
           // The new record belongs to m_Dolgkod but is not added to the list; it shows up in the
           // grid only after a save reloads it.
           DolgOnkentesRecord = new EditableDolgOnkentRecord(dbclient, m_Dolgkod);
            // UjDolgOnkent decides in TarolButton_Click whether the record is inserted or updated.
            DolgOnkentesRecord.UjDolgOnkent = true;

            DolgOnkentesRecord.InEditMode = true;
            // BeginEdit pairs with EndEdit after a successful save and with CancelEdit in
            // MegsemButton_Click.
            DolgOnkentesRecord.BeginEdit();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens when the grid has no current row.
            if (DolgOnkentesRecords.CurrentItem != null)
            {
                // The list item itself is edited, not a copy, so the grid row reflects changes as
                // they are made.
                DolgOnkentesRecord = (EditableDolgOnkentRecord)DolgOnkentesRecords.CurrentItem;
                DolgOnkentesRecord.UjDolgOnkent = false;

                DolgOnkentesRecord.InEditMode = true;
                DolgOnkentesRecord.BeginEdit();
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (DolgOnkentesRecords.CurrentItem != null)
            {
                if (System.Windows.MessageBox.Show("Biztos törölni szeretné?", "Kérdés", System.Windows.MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableDolgOnkentRecord actrec = (EditableDolgOnkentRecord)m_DolgOnkentesView.CurrentItem;

                    string hibauzi = string.Empty;
                    // On failure the call returns false and hibauzi receives the error text
                    // through the ref parameter.
                    if (!dbclient.DolgOnkentesMuv(actrec.Record, 2, ref hibauzi))
                    {
                        System.Windows.MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hibauzi, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else
                    {
                        // Passing null selects the first row, because the deleted row no longer
                        // exists.
                        LoadDataToGrid(m_Dolgkod, null);
                    }
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // CurrentItem may be null here; LoadDataToGrid then simply selects the first row.
            EditableDolgOnkentRecord actrec = (EditableDolgOnkentRecord)m_DolgOnkentesView.CurrentItem;

            LoadDataToGrid(m_Dolgkod, actrec);
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string hiba = string.Empty;
            // Records with UjDolgOnkent set are saved as MuvType.Rogzites, the others as
            // MuvType.Modositas; hiba receives the error text if the call returns false.
            if (dbclient.DolgOnkentesMuv(m_DolgOnkentesRecord.Record, m_DolgOnkentesRecord.UjDolgOnkent ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref hiba))
            {
                System.Windows.MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                // Edit mode is left only on success, so a failed save keeps the user's input in
                // the panel.
                m_DolgOnkentesRecord.InEditMode = false;
                m_DolgOnkentesRecord.EndEdit();

                // The saved record is passed so the row with the same donkent_azon becomes current
                // again after the reload.
                LoadDataToGrid(m_Dolgkod, m_DolgOnkentesRecord);
            }
            else
                System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hiba, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
        }


        #endregion

        #region Grid utilities

        /// <summary>
        /// Betölti az adatokat a formra
        /// </summary>
        /// <param name="Dolgkod"></param>
        /// <param name="aktrec"></param>
        private void LoadDataToGrid(int Dolgkod, EditableDolgOnkentRecord aktrec)
        {
            // Every reload drops the old wrappers and wraps each Dolgonkent in a new
            // EditableDolgOnkentRecord, so old instances no longer belong to the list.
            m_DolgOnkentesek.Clear();

            List<Dolgonkent> lse = dbclient.GetOnkentesForDolg((Dolgkod));
            foreach (Dolgonkent dof in lse)
            {
                EditableDolgOnkentRecord edor = new EditableDolgOnkentRecord(dbclient, dof);
                m_DolgOnkentesek.Add(edor);
            }
            // Setting the property raises the change notifications that bindings need after the
            // rebuild.
            DolgOnkentesRecords = CollectionViewSource.GetDefaultView(m_DolgOnkentesek);
            DolgOnkentesRecords.Refresh();

            if (aktrec==null)
                DolgOnkentesRecords.MoveCurrentToFirst();
            else
            {
                bool vane = false;
                // Because the instances are new, the row is matched by donkent_azon: if aktrec has
                // 5 and the reloaded rows have 3, 5 and 8, the second row becomes current; if 5 is
                // missing, the first row is.
                foreach (var dofr in DolgOnkentesRecords)
                {
                    if (((EditableDolgOnkentRecord)dofr).Record.donkent_azon == aktrec.Record.donkent_azon)
                    {
                        DolgOnkentesRecords.MoveCurrentTo(dofr);
                        vane = true;
                        break;
                    }
                }
                if (!vane)
                    DolgOnkentesRecords.MoveCurrentToFirst();
            }

            // CurrentItem is null when the list is empty; then a blank record for m_Dolgkod gives
            // the panel an object to bind to.
            if (((EditableDolgOnkentRecord)DolgOnkentesRecords.CurrentItem) != null)
            {
                DolgOnkentesRecord = ((EditableDolgOnkentRecord)DolgOnkentesRecords.CurrentItem);
            }
            else
            {
                DolgOnkentesRecord = new EditableDolgOnkentRecord(dbclient, m_Dolgkod);
            }

        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // CancelEdit on the record reverts the edit; no reload is done.
            m_DolgOnkentesRecord.InEditMode = false;
            m_DolgOnkentesRecord.CancelEdit();
        }

        private void DolgOnkentesDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reads the view's CurrentItem rather than the grid's SelectedItem to choose the
            // record shown in the panel.
            DolgOnkentesRecord = (EditableDolgOnkentRecord)DolgOnkentesRecords.CurrentItem;
        }
        #endregion

        #region Online keresés

        public bool OnkentPopupVisible
        {
            get
            {
                return m_OnkentPopupVisible;
            }
            set
            {
                // The event is raised only on a real change, so repeated hide calls cost nothing.
                if (m_OnkentPopupVisible == value)
                    return;

                m_OnkentPopupVisible = value;

                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("OnkentPopupVisible"));
            }
        }

        private void OnkentesListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            OnkentesVisszaAd();
        }

        // Visszaadás popupból onkentesAzon-nal
        private void OnkentesVisszaAd()
        {
            // With no current row in the embedded list, nothing is returned and the popup stays
            // open.
            if (onkwind.OnkentesRecords.CurrentItem != null)
            {
                // Only the id is written to the edited record; the popup then closes.
                DolgOnkentesRecord.OnkentAzon = ((EditableOnkentesRecord)onkwind.OnkentesRecords.CurrentItem).OnkentesAzon;
                OnkentPopupVisible = false;
            }
        }

        /// <summary>
        /// Online keresések megmutatásáért felelős popup megmutatása, ha a keresés 
        /// vezérléseben belépünk.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbOnkentesNev_GotFocus(object sender, RoutedEventArgs e)
        {
            // Other popups are hidden before this one opens, so only one lookup is visible at a
            // time.
            OsszesPopupLetilt();
            OnkentPopupVisible = true;
        }

        private void tbOnkentesNev_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Skips the update whenever either the record or the embedded control is null.
            if (DolgOnkentesRecord != null && onkwind != null)
            {
                // The record's OnkentesNev, not the TextBox text, becomes the search term of the
                // embedded list.
                onkwind.Keresett = DolgOnkentesRecord.OnkentesNev;
            }
        }

        private void tbOnkentesNev_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter or Tab accepts the current lookup row only when the name is not blank; the key
            // is not marked handled, so Tab still moves focus.
            if (System.Windows.Input.Key.Return == e.Key || System.Windows.Input.Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgOnkentesRecord.OnkentesNev))
                    OnkentesVisszaAd();
            }
            else
            {
                if (System.Windows.Input.Key.Escape == e.Key)
                {
                    // Escape closes the popup without changing the record.
                    OnkentPopupVisible = false;
                }

            }

        }

        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            OnkentesVisszaAd();
        }

        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            OnkentPopupVisible = false;
        }

        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        /// <summary>
        /// Single place to hide popups; today it hides only the lookup popup.
        /// </summary>
        private void OsszesPopupLetilt()
        {
            OnkentPopupVisible = false;
        }

        /// <summary>
        /// Amikor dátumot írunk be, akkor a többi popup menüt le rakja
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DatePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        /// <summary>
        /// Alt+betű gyorsbillentyűk kezelése: tárol, mégsem, új, módosít, töröl.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Alt with no other modifier counts; while Alt is held, WPF reports the letter in
            // SystemKey rather than Key.
            if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Tárolás
                        if (TarolButton.IsEnabled)
                        {
                            // Saving also requires zero validation errors, on top of the button
                            // being enabled.
                            if (Tarolhat)
                                TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, TarolButton));
                        }
                        break;

                    case Key.S:
                        // Mégsem:
                        if (MegsemButton.IsEnabled)
                        {
                            // Raising ClickEvent on the button runs the same handler as a mouse
                            // click.
                            MegsemButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, MegsemButton));
                        }
                        break;

                    case Key.J:
                        // Új:
                        if (UjDolgOnkentesButton.IsEnabled)
                            UjDolgOnkentesButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, UjDolgOnkentesButton));
                        break;

                    case Key.M:
                        // Módosit:
                        if (ModositButton.IsEnabled)
                            ModositButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, ModositButton));
                        break;

                    case Key.R:
                        // Töröl
                        if (TorolButton.IsEnabled)
                            TorolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, TorolButton));
                        break;
                }
            }



        }

        /// <summary>
        /// Összeszámoljuk, hány vezérlő van validációs hiba állapotban.
        /// A Tarolhat property ez alapján jelzi, hogy lehet-e tárolni.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each Added raises the count and each Removed lowers it: two invalid fields give 2,
            // fixing one leaves 1, so Tarolhat stays false until both are fixed.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            // Bindings to Tarolhat are refreshed after every change of the count.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Standard dispose pattern; the finalizer is suppressed after a full cleanup.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A second call does nothing.
            if (disposed)
                return;

            if (disposing)
            {
                // Free the managed objects.
            }

            // wo stays null when Loaded found no host window, so there is nothing to detach then.
            if (wo != null)
            {
                wo.LocationChanged -= wo_LocationChanged;
                wo.SizeChanged -= wo_SizeChanged;
            }
            // The handler is detached before the embedded control is dropped and removed from the
            // panel.
            onkwind.OnkentesListDataGrid.MouseDoubleClick -= OnkentesListDataGrid_MouseDoubleClick;
            onkwind = null;

            stOnkent.Children.Clear();
            // Setting the event to null drops every subscriber, including the bindings.
            PropertyChanged = null;


            this.PreviewKeyDown -= UserControl_PreviewKeyDown;

            // After this, VanDolgOnkentes returns false through its null check.
            m_DolgOnkentesek.Clear();
            m_DolgOnkentesek = null;
            // Removes the application handler added in the constructor, so the application no
            // longer keeps this control reachable.
            System.Windows.Application.Current.Deactivated -= Current_Deactivated;
            disposed = true;
        }
        #endregion
    }
}
