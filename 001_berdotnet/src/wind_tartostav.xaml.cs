/*
 * Shows and edits the records that GetTartostavForDolgAlk returns for one DolgAlkId. A grid is
 * bound to the default collection view over an ObservableCollection, and an input panel is bound
 * to the single TartostavRecord. The new, modify, delete and store buttons, also reachable by Alt
 * shortcuts, drive an EditableTartostavRecord through BeginEdit, EndEdit or CancelEdit and write
 * it with TartostavMuv; before a write, the affected Szfej rows are listed for confirmation and
 * afterwards each is flagged and saved through SzfejMuv. After each successful write,
 * LoadDataToGrid rebuilds the list and reselects a row. A wind_idokod lookup control in a popup
 * supplies the IdoKod value, and a validation error counter decides whether storing is allowed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_tartostav.xaml
    /// </summary>
    public partial class wind_tartostav : UserControl, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Backing list for the grid; LoadDataToGrid clears and refills this same instance rather
        /// than replacing it, so the default view obtained for it stays tied to it. Dispose sets it
        /// to null.
        /// </summary>
        private ObservableCollection<EditableTartostavRecord> m_Tartostavs;
        /// <summary>
        /// Default view over m_Tartostavs; its CurrentItem is the row that modify, delete and
        /// refresh act on.
        /// </summary>
        private ICollectionView m_TartostavsView = null;
        private int m_DolgAlkId = 0;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Number of binding validation errors currently shown, kept by Validation_Error; Tarolhat
        /// is true only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        /// <summary>
        /// Host window found on first load; kept so Dispose can remove the move and resize
        /// handlers.
        /// </summary>
        private Window iw;
        private bool m_IdokodPopupVisible = false;
        private wind_idokod idokodwind = null;
        /// <summary>
        /// The record the input panel is bound to: the grid's current row, a new unsaved record, or
        /// a blank placeholder when the list is empty.
        /// </summary>
        private EditableTartostavRecord m_TartostavRecord = null;
        /// <summary>
        /// Date of the first Szfej flagged, or the value from VanIdoadatTartosTavhoz, set by the
        /// last store or delete; no PropertyChanged is raised for it, so readers must read it after
        /// the action.
        /// </summary>
        private DateTime? m_ElsoModositandoIdoadatDatum = null;
        public wind_tartostav(berdataprovider DBClient, int DolgAlkId)
        {
            // DataContext is set to the control itself so the XAML bindings resolve against the
            // properties declared here.
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            idokodwind = new wind_idokod(dbclient);
            // The collection must exist before LoadDataToGrid runs below, because that method
            // clears and fills it.
            m_Tartostavs = new ObservableCollection<EditableTartostavRecord>();
            m_DolgAlkId = DolgAlkId;
            LoadDataToGrid(DolgAlkId, null);

            // The lookup control is placed inside the popup's panel; its grid double-click is
            // handled here to pick a code.
            stIdokod.Children.Add(idokodwind);
            idokodwind.IdokodListDataGrid.MouseDoubleClick += IdokodListDataGrid_MouseDoubleClick;
            // The host window is not reachable in the constructor, so its lookup is deferred to
            // the first Loaded event.
            this.Loaded += wind_idokod_Loaded;
            // A Popup stays on top even when the application loses focus, so the lookup popup is
            // closed on Deactivated; Dispose removes this handler.
            Application.Current.Deactivated += Current_Deactivated;
        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void wind_idokod_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded fires again each time the control re-enters the visual tree, so the handler
            // removes itself to avoid subscribing to the window twice.
            this.Loaded -= wind_idokod_Loaded;
            iw = Window.GetWindow(tbIdokod);
            // GetWindow returns null when the control is not hosted in a Window, in which case the
            // popup does not follow window moves.
            if (iw != null)
            {
                iw.LocationChanged += iw_LocationChanged;
                iw.SizeChanged += iw_SizeChanged;
            }
        }

        private void iw_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Update position of Popup using dummy value
            double offset = popupIdokod.HorizontalOffset;
            // A WPF Popup does not reposition itself when its host window moves or resizes;
            // nudging the offset and restoring it forces a re-layout with the net offset
            // unchanged.
            popupIdokod.HorizontalOffset = offset + 0.01;
            popupIdokod.HorizontalOffset = offset;
        }

        private void iw_LocationChanged(object sender, EventArgs e)
        {
            // Update position of Popup using dummy value
            double offset = popupIdokod.HorizontalOffset;
            // Same nudge as for a resize, applied when the window is moved.
            popupIdokod.HorizontalOffset = offset + 0.01;
            popupIdokod.HorizontalOffset = offset;
        }

        public ICollectionView TartostavRecords
        {
            get
            {
                return m_TartostavsView;
            }
            set
            {
                m_TartostavsView = value;
                // Setting the view also raises notifications for the properties derived from it or
                // from the list, so the bindings re-read the record count, the selected record and
                // the panel visibility.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("TartostavRecords"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("VanTartostav"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("TartostavRecord"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("RogzitoLatszik"));
            }
        }
        public bool RogzitoLatszik
        {
            get
            {
                // The input panel shows whenever any record exists, or while a new record is being
                // entered on an empty list. m_TartostavRecord is null while the grid is rebuilt.
                return VanTartostav || (m_TartostavRecord != null && m_TartostavRecord.InEditMode);
            }
        }
        public DateTime? ElsoModositandoIdoadatDatum
        {
            get
            {
                return m_ElsoModositandoIdoadatDatum;
            }
        }
        public EditableTartostavRecord TartostavRecord
        {
            get { return m_TartostavRecord; }
            set
            {
                // Reference comparison only; assigning the same object raises no notification.
                if (m_TartostavRecord == value) return;
                m_TartostavRecord = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("TartostavRecord"));
            }
        }
        public bool VanTartostav
        {
            get
            {
                // After Dispose the collection is null, so this reports no records instead of
                // throwing.
                if (m_Tartostavs == null) return false;
                else return m_Tartostavs.Count > 0;
            }
        }

        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void UjTartostavButton_Click(object sender, RoutedEventArgs e)
        {
            // A fresh record is tied to the current DolgAlkId and is not added to the list until
            // it is stored and the grid is reloaded.
            TartostavRecord = new EditableTartostavRecord(dbclient, m_DolgAlkId);
            TartostavRecord.UjTartostav = true;
            TartostavRecord.InEditMode = true;
            TartostavRecord.BeginEdit();
            TartostavRecord.IsValid();
            // RogzitoLatszik depends on InEditMode, which this control cannot observe, so it is
            // re-raised by hand after entering edit mode.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("RogzitoLatszik"));
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens when the grid has no current row, for example on an empty list.
            if (TartostavRecords.CurrentItem != null)
            {
                // The grid row object itself is edited in place; CancelEdit is what restores its
                // values if the edit is abandoned.
                TartostavRecord = (EditableTartostavRecord)TartostavRecords.CurrentItem;
                TartostavRecord.UjTartostav = false;
                TartostavRecord.InEditMode = true;
                TartostavRecord.BeginEdit();
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("RogzitoLatszik"));
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            // Cleared first so that a cancelled or failed delete leaves no date from an earlier
            // action.
            m_ElsoModositandoIdoadatDatum = null;
            // The Szfej rows returned here are the ones the delete affects; a null or empty list
            // skips the first confirmation.
            List<Szfej> SzfejNemTartosEsTartos = dbclient.VanSzfejTartosTavhoz(((EditableTartostavRecord)m_TartostavsView.CurrentItem).Record);
            bool KellAkkor = true;

            if (SzfejNemTartosEsTartos != null && SzfejNemTartosEsTartos.Count != 0)
            {
                string DatumokStr = string.Empty;
                // Builds a comma-separated list of yyyy.MM.dd values, with no spaces, for the
                // message; for example, two rows give two dates joined by one comma.
                foreach (Szfej SzTart in SzfejNemTartosEsTartos)
                {
                    if (DatumokStr != string.Empty)
                        DatumokStr += ",";
                    DatumokStr += SzTart.fej_datum.ToString("yyyy.MM.dd");
                }

                // KellAkkor becomes false if the user cancels this first dialog, which ends the
                // action without touching the database.
                KellAkkor = MessageBox.Show("A tartós távollét adatok törlése befolyásolja a következő dátummal készült számfejtéseket:" + Environment.NewLine +
                    DatumokStr + Environment.NewLine + "Amennyiben törli a tartós távollét adatokat kérem frissítse az időadatokat, majd számoltassa át a fenti számfejtéseket." + Environment.NewLine + "Biztos tárolja a módosítást?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK;

            }

            if (KellAkkor)
            {
                // A second, generic confirmation is asked in every case, including when no Szfej
                // rows were found.
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés",
                    MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                {
                    bool Hiba = false;
                    // The record deleted is the view's current item, the same row the affected
                    // payrolls above were looked up from.
                    EditableTartostavRecord rec = (EditableTartostavRecord)m_TartostavsView.CurrentItem;
                    string hiba_uzenet = string.Empty;
                    // Operation code 2 is passed to TartostavMuv for this action; on failure
                    // hiba_uzenet carries the message shown below and the grid is not reloaded.
                    if (!dbclient.TartostavMuv(rec.Record, 2, ref hiba_uzenet))
                    {
                        Hiba = true;
                    }
                    else
                    {
                        // The Szfej rows are changed only after the record itself was written
                        // successfully.
                        if (SzfejNemTartosEsTartos != null && SzfejNemTartosEsTartos.Count != 0)
                        {
                            foreach (Szfej SzTart in SzfejNemTartosEsTartos)
                            {
                                // Only the first row in list order sets the date, which is not
                                // necessarily the earliest date.
                                if (!m_ElsoModositandoIdoadatDatum.HasValue)
                                {
                                    m_ElsoModositandoIdoadatDatum = SzTart.fej_datum;
                                }

                                // Each affected row gets fej_hibasszamfejt set to 2 and is written
                                // with operation code 1.
                                SzTart.fej_hibasszamfejt = 2;
                                if (!dbclient.SzfejMuv(SzTart, 1, ref hiba_uzenet))
                                {
                                    Hiba = true;
                                    // The first failed write stops the loop, so later rows stay
                                    // unchanged while earlier ones are already saved.
                                    break;
                                }
                            }
                        }

                        // Reloads even when a Szfej write failed, because the record is already
                        // gone; the first remaining row becomes current.
                        LoadDataToGrid(m_DolgAlkId, null);
                    }

                    if (Hiba)
                    {
                        MessageBox.Show(
                                           "Hiba történt törlés közben!" +
                                           Environment.NewLine +
                                           hiba_uzenet, "Hiba",
                                           MessageBoxButton.OK,
                                           MessageBoxImage.Hand);
                    }
                    else
                    {
                        MessageBox.Show(
                                           "A törlés sikeresen megtörtént.",
                                           "Információ",
                                           MessageBoxButton.OK,
                                           MessageBoxImage.Asterisk);
                    }
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // The current row is passed so that the reload can reselect the row with the same
            // ttav_id.
            EditableTartostavRecord emp = (EditableTartostavRecord)m_TartostavsView.CurrentItem;
            LoadDataToGrid(m_DolgAlkId, emp);
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // Reset so that a cancelled store leaves no stale date from an earlier action.
            m_ElsoModositandoIdoadatDatum = null;
            string hiba_uzenet = string.Empty;
            bool Hiba = false;
            List<Szfej> SzfejNemTartosEsTartos = null;

            // A new record is checked on its own; an existing one is checked with Cache passed
            // alongside Record, so the lookup sees both values.
            if (m_TartostavRecord.UjTartostav)
            {
                SzfejNemTartosEsTartos = dbclient.VanSzfejTartosTavhoz(m_TartostavRecord.Record);
            }
            else
            {
                SzfejNemTartosEsTartos = dbclient.VanSzfejTartosTavhoz(m_TartostavRecord.Cache, m_TartostavRecord.Record);
            }

            bool KellAkkor = true;

            // When affected Szfej rows exist, the user must confirm; otherwise the time data check
            // runs instead and only warns, without a way to cancel.
            if (SzfejNemTartosEsTartos != null && SzfejNemTartosEsTartos.Count != 0)
            {
                string DatumokStr = string.Empty;
                foreach (Szfej SzTart in SzfejNemTartosEsTartos)
                {
                    if (DatumokStr != string.Empty)
                        DatumokStr += ",";
                    DatumokStr += SzTart.fej_datum.ToString("yyyy.MM.dd");
                }

                KellAkkor = MessageBox.Show("A tartós távollét adatok Ön által végre hajtott módosítása befolyásolja a következő dátummal készült számfejtéseket:" + Environment.NewLine +
                    DatumokStr + Environment.NewLine + "Amennyiben letárolja a módosításokat kérem frissítse az időadatokat, majd számoltassa át a fenti számfejtéseket." + Environment.NewLine + "Biztos tárolja a módosítást?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK;

            }
            else
            {
                if (m_TartostavRecord.UjTartostav)
                {
                    // Stores the date returned for a new record; a non-null value triggers the
                    // warning below and is kept as ElsoModositandoIdoadatDatum.
                    m_ElsoModositandoIdoadatDatum = dbclient.VanIdoadatTartosTavhoz(m_TartostavRecord.Record);
                }
                else
                {
                    m_ElsoModositandoIdoadatDatum = dbclient.VanIdoadatTartosTavhoz(m_TartostavRecord.Cache, m_TartostavRecord.Record);
                }

                if (m_ElsoModositandoIdoadatDatum.HasValue)
                {
                    MessageBox.Show("A tartós távollét adatok Ön által végre hajtott módosítása befolyásolja az időadatokat, miután letárolta a tartós távollét adatokat, kérem korrigálja az időadatokat is.", "Figyelmeztetés", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }

            if (KellAkkor)
            {
                // Chooses Rogzites for a new record and Modositas for an existing one; on failure
                // the record stays in edit mode so the user can correct it.
                if (dbclient.TartostavMuv(m_TartostavRecord.Record, m_TartostavRecord.UjTartostav ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref hiba_uzenet))
                {
                    if (SzfejNemTartosEsTartos != null && SzfejNemTartosEsTartos.Count != 0)
                    {
                        foreach (Szfej SzTart in SzfejNemTartosEsTartos)
                        {
                            // In this branch the date was reset at the start and the time data
                            // check did not run, so the first listed Szfej date is the one kept.
                            if (!m_ElsoModositandoIdoadatDatum.HasValue)
                            {
                                m_ElsoModositandoIdoadatDatum = SzTart.fej_datum;
                            }

                            SzTart.fej_hibasszamfejt = 2;
                            if (!dbclient.SzfejMuv(SzTart, 1, ref hiba_uzenet))
                            {
                                Hiba = true;
                                // Stops at the first failed Szfej write; the record itself is
                                // already stored, so the grid is still reloaded and the error is
                                // shown.
                                break;
                            }
                        }
                    }

                    // The edit is ended on this object before the reload, because LoadDataToGrid
                    // replaces m_TartostavRecord with a freshly loaded instance.
                    m_TartostavRecord.InEditMode = false;
                    m_TartostavRecord.EndEdit();
                    // Passing the saved record reselects the row whose ttav_id matches; if none
                    // matches, the first row is selected.
                    LoadDataToGrid(m_DolgAlkId, m_TartostavRecord);
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("RogzitoLatszik"));
                }
                else
                {
                    Hiba = true;
                }

                if (!Hiba)
                {
                    MessageBox.Show(
                                       "A tárolás sikeresen megtörtént.",
                                       "Információ",
                                       MessageBoxButton.OK,
                                       MessageBoxImage.Asterisk);
                }
                else
                {
                    MessageBox.Show(
                                       "Hiba történt az adatok tárolása közben!" +
                                       Environment.NewLine +
                                        hiba_uzenet, "Hiba",
                                       MessageBoxButton.OK,
                                       MessageBoxImage.Hand);
                }
            }
            else
            {
                // Declining the confirmation discards the edit, and the record returns to its
                // values from before BeginEdit.
                m_TartostavRecord.InEditMode = false;
                m_TartostavRecord.CancelEdit();
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("RogzitoLatszik"));
            }
        }

        /// <summary>
        /// Reloads all records for DolgAlkId into the existing collection and selects aktrec's row
        /// by ttav_id, or the first row when aktrec is null or not found. When the list is empty, a
        /// new non-editing record becomes the bound record, so RogzitoLatszik is false.
        /// </summary>
        private void LoadDataToGrid(int DolgAlkId, EditableTartostavRecord aktrec)
        {
            // Clearing can make the grid raise SelectionChanged with no current item, which
            // briefly sets TartostavRecord to null.
            m_Tartostavs.Clear();
            List<Tartostav> EmpRecs = dbclient.GetTartostavForDolgAlk(DolgAlkId);
            foreach (Tartostav rec in EmpRecs)
            {
                EditableTartostavRecord editrec = new EditableTartostavRecord(dbclient, rec);
                m_Tartostavs.Add(editrec);
            }

            // WPF returns the same cached default view for the same collection, so this mainly
            // re-raises the dependent property notifications through the setter.
            TartostavRecords = CollectionViewSource.GetDefaultView(m_Tartostavs);
            TartostavRecords.Refresh();
            if (aktrec == null)
                TartostavRecords.MoveCurrentToFirst();
            else
            {
                bool Megvan = false;
                // Enumerating the view walks rows in view order; the first ttav_id match wins.
                foreach (EditableTartostavRecord erec in TartostavRecords)
                {
                    if (erec.Record.ttav_id == aktrec.Record.ttav_id)
                    {
                        TartostavRecords.MoveCurrentTo(erec);
                        Megvan = true;
                        break;
                    }
                }
                if (!Megvan) TartostavRecords.MoveCurrentToFirst();
            }
            // On an empty list MoveCurrentToFirst leaves CurrentItem null, and that case falls to
            // the placeholder branch.
            if ((EditableTartostavRecord)TartostavRecords.CurrentItem != null)
            {
                TartostavRecord = (EditableTartostavRecord)TartostavRecords.CurrentItem;
            }
            else
            {
                TartostavRecord = new EditableTartostavRecord(dbclient, m_DolgAlkId);
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("RogzitoLatszik"));
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // InEditMode is cleared before CancelEdit so that RogzitoLatszik, raised next, hides
            // the panel again for a new record on an empty list.
            m_TartostavRecord.InEditMode = false;
            m_TartostavRecord.CancelEdit();
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("RogzitoLatszik"));
        }
        public bool IdokodPopupVisible
        {
            get
            {
                return m_IdokodPopupVisible;
            }
            set
            {
                // Redundant sets are ignored so the popup binding is not notified without a
                // change.
                if (m_IdokodPopupVisible == value)
                    return;
                m_IdokodPopupVisible = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IdokodPopupVisible"));
            }
        }

        private void IdokodVisszaAd()
        {
            // If the lookup has no current row, nothing is copied and the popup stays open.
            if (idokodwind.IdokodRecords.CurrentItem != null)
            {
                // The chosen code is written into the bound record's Idokod; the popup is closed
                // only afterwards.
                m_TartostavRecord.Idokod = ((EditableIdokodRecord)idokodwind.IdokodRecords.CurrentItem).IdoKod;
                IdokodPopupVisible = false;
            }
        }

        private void IdokodListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            IdokodVisszaAd();
        }

        private void tbIdokod_GotFocus(object sender, RoutedEventArgs e)
        {
            // The code field sets Sorrend to 1 before opening the lookup, while the name field
            // uses 0.
            idokodwind.Sorrend = 1;
            IdokodPopupVisible = true;
        }

        private void tbIdokod_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Typed text is forwarded as the lookup's search value only while the popup is open,
            // and it is ignored during a grid rebuild when no record is bound.
            if (m_TartostavRecord != null && IdokodPopupVisible)
                idokodwind.Keresett = m_TartostavRecord.Idokod;
        }

        private void tbIdokod_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter or Tab picks the lookup's current row, but only if the field is not blank; the
            // key is not marked handled, so Tab still moves focus.
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (TartostavRecord != null && !string.IsNullOrWhiteSpace(TartostavRecord.Idokod))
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

        private void tbIdokodNev_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same as the code field, but the name text is used as the search value.
            if (m_TartostavRecord != null && IdokodPopupVisible)
                idokodwind.Keresett = m_TartostavRecord.IdokodNev;
        }

        private void tbIdokodNev_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                // Same key handling as the code field, checked against the name text.
                if (TartostavRecord != null && !string.IsNullOrWhiteSpace(TartostavRecord.IdokodNev))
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

        private void TartostavDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps the input panel bound to the row the grid points at; this can assign null
            // while the list is being rebuilt.
            TartostavRecord = (EditableTartostavRecord)TartostavRecords.CurrentItem;
        }

        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        /// <summary>
        /// Called from several focus and deactivation handlers so that only one place decides which
        /// popups close.
        /// </summary>
        private void OsszesPopupLetilt()
        {
            IdokodPopupVisible = false;
        }

        private void DatePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OsszesPopupLetilt();
        }
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The modifiers must be exactly Alt, so Ctrl+Alt combinations are ignored; with Alt
            // held, WPF reports the letter in SystemKey, not Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Raising ClickEvent runs the button's Click handlers directly, so the
                        // IsEnabled check is repeated here; store also requires no validation
                        // errors.
                        if (TarolButton.IsEnabled)
                        {
                            if (Tarolhat)
                                TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, TarolButton));
                        }
                        break;
                    case Key.S:
                        if (MegsemButton.IsEnabled)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, MegsemButton));
                        }
                        break;
                    case Key.J:
                        if (UjTartostavButton.IsEnabled)
                            UjTartostavButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, UjTartostavButton));
                        break;
                    case Key.M:
                        if (ModositButton.IsEnabled)
                            ModositButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, ModositButton));
                        break;
                    case Key.R:
                        if (TorolButton.IsEnabled)
                            TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, TorolButton));
                        break;
                }
            }
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each Added event increases the count and each removal decreases it, so Tarolhat
            // depends on WPF reporting every error's add and remove in pairs.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            // Notifies the binding that enables storing whenever the error count changes.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The cleanup runs whether or not disposing is true. It unhooks from the host window and
        /// the lookup grid so they stop holding this control alive; the Application.Deactivated
        /// subscription is removed too.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Guards repeated calls, because idokodwind is set to null below and would otherwise
            // be dereferenced a second time.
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
            // Removes the double-click handler before dropping the lookup reference, then takes
            // the lookup control out of the popup panel.
            idokodwind.IdokodListDataGrid.MouseDoubleClick -= IdokodListDataGrid_MouseDoubleClick;
            idokodwind = null;
            stIdokod.Children.Clear();
            // Clears every PropertyChanged subscriber at once, so bindings stop receiving updates
            // from this control.
            PropertyChanged = null;
            this.PreviewKeyDown -= UserControl_PreviewKeyDown;
            // After this the list is null, and VanTartostav reports false rather than throwing.
            m_Tartostavs.Clear();
            m_Tartostavs = null;
            Application.Current.Deactivated -= Current_Deactivated;
            disposed = true;
        }
    }
}
