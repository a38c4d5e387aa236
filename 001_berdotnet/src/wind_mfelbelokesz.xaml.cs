/*
 * Shows and edits the list of MfelbElokesz entries that belong to one DolgAlkId, and writes each
 * insert, update or delete through the given berdataprovider by calling MfelbElokeszMuv with
 * operation code 0, 1 or 2. After every successful write, LoadDataToGrid rebuilds the observable
 * collection from the database and restores the grid selection. The selected or newly created
 * record sits in MfelbElokeszRecord, which the form's bindings edit between BeginEdit and EndEdit
 * or CancelEdit. A hosted wind_munksz list appears in a popup, and it fills in the record's
 * Munkaszam from the Munkaszam text boxes. A validation error counter decides whether storing is
 * allowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Collections.ObjectModel;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_mfelbelokesz.xaml
    /// </summary>
    public partial class wind_mfelbelokesz : UserControl, System.ComponentModel.INotifyPropertyChanged, IDisposable
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Default collection view over m_MfelbElokeszs; the grid's current item is read through
        /// it.
        /// </summary>
        private System.ComponentModel.ICollectionView m_MfelbElokeszsView = null;
        private ObservableCollection<EditableMfelbElokeszRecord> m_MfelbElokeszs;
        /// <summary>
        /// The owning id, passed to every load and used for every newly created record.
        /// </summary>
        private int m_DolgAlkId = 0;
        private berdataprovider dbclient = null;
        /// <summary>
        /// The window that hosts this control, found on Loaded and kept so Dispose can detach its
        /// handlers.
        /// </summary>
        private Window iw;
        /// <summary>
        /// Number of validation errors currently active on the form; Tarolhat is true only while it
        /// is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private bool m_MunkaszamPopupVisible = false;
        /// <summary>
        /// The hosted list whose current row supplies the Munkaszam value for the record being
        /// edited.
        /// </summary>
        private wind_munksz munkszwind = null;
        /// <summary>
        /// The record the edit fields are bound to: either an item of m_MfelbElokeszs or a new
        /// unsaved record.
        /// </summary>
        private EditableMfelbElokeszRecord m_MfelbElokeszRecord = null;

        public wind_mfelbelokesz(berdataprovider DBClient, int DolgAlkId)
        {
            InitializeComponent();
            // Setting DataContext to the control itself lets the XAML bind straight to the
            // properties below.
            DataContext = this;
            dbclient = DBClient;

            munkszwind = new wind_munksz(dbclient);

            // The collection must exist before LoadDataToGrid runs, because that method clears and
            // refills it.
            m_MfelbElokeszs = new ObservableCollection<EditableMfelbElokeszRecord>();
            m_DolgAlkId = DolgAlkId;
            LoadDataToGrid(DolgAlkId, null);

            stMunksz.Children.Add(munkszwind);
            munkszwind.MunkszListDataGrid.MouseDoubleClick += MunkaszamListDataGrid_MouseDoubleClick;


            // Window.GetWindow only gives a result once the control is in a window, so the window
            // hookup waits for Loaded.
            this.Loaded += new RoutedEventHandler(wind_munksz_Loaded);
            // When the application loses activation the popup is closed, so it is not left showing
            // over other applications.
            Application.Current.Deactivated += new EventHandler(Current_Deactivated);
        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void wind_munksz_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing here means the window handlers are attached once, even if Loaded fires
            // again.
            this.Loaded -= new RoutedEventHandler(wind_munksz_Loaded);
            iw = Window.GetWindow(tbMunkaszam);
            if (iw != null)
            {
                iw.LocationChanged += new EventHandler(iw_LocationChanged);
                iw.SizeChanged += new SizeChangedEventHandler(iw_SizeChanged);
            }
        }

        private void iw_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A popup does not move with its window by itself. Changing the offset by 0.01 and
            // setting it back makes WPF place the popup again, so it follows the resize.
            double orig = popupMunkaszam.HorizontalOffset;
            popupMunkaszam.HorizontalOffset = orig + 0.01;
            popupMunkaszam.HorizontalOffset = orig;
        }
        private void iw_LocationChanged(object sender, EventArgs e)
        {
            // The same offset nudge as on resize keeps the popup attached to the text box while
            // the window is dragged.
            double orig = popupMunkaszam.HorizontalOffset;
            popupMunkaszam.HorizontalOffset = orig + 0.01;
            popupMunkaszam.HorizontalOffset = orig;
        }


        public System.ComponentModel.ICollectionView MfelbElokeszRecords
        {
            get
            {
                return m_MfelbElokeszsView;
            }
            set
            {
                // The properties VanMfelbElokesz, KevesebbMint100, OsszSzazalek and
                // MfelbElokeszRecord all depend on the collection, so they are notified together
                // with the view. LoadDataToGrid gets the same default view back for the same
                // collection, so these notifications are what make the bindings reread after a
                // reload.
                m_MfelbElokeszsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("MfelbElokeszRecords"));
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VanMfelbElokesz"));
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("MfelbElokeszRecord"));
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("KevesebbMint100"));
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("OsszSzazalek"));

                }
            }
        }

        public EditableMfelbElokeszRecord MfelbElokeszRecord
        {
            get
            {
                return m_MfelbElokeszRecord;
            }
            set
            {
                // Comparing by reference avoids needless notifications when the grid reselects the
                // same record.
                if (m_MfelbElokeszRecord == value)
                    return;

                m_MfelbElokeszRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("MfelbElokeszRecord"));
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("KevesebbMint100"));
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("OsszSzazalek"));
                }
            }
        }

        //! \brief Jelzo tulajdonság, hogy van-e felbontási bejegyzés

        public bool VanMfelbElokesz
        {
            get
            {
                // True once the loaded collection has at least one entry.
                if (m_MfelbElokeszs == null) return false;
                return (m_MfelbElokeszs.Count > 0);
            }
        }

        public bool KevesebbMint100
        {
            get
            {
                int Szazalek = 100;

                if (m_MfelbElokeszs == null) return true;

                // Sum over decimal? skips null percentages and gives 0 for an empty list. For
                // example, 30, null and 50 give 80, which is below 100, so the result is true.
                // Values of 40 and 60 give exactly 100, so it is false.
                decimal? val = m_MfelbElokeszs.Cast<EditableMfelbElokeszRecord>().Select(mf => mf.FelbontSzaz).Sum();

                return (val < (decimal)Szazalek);
            }
        }

        public decimal OsszSzazalek
        {
            get
            {
                if (m_MfelbElokeszs == null) return 0;

                IEnumerable<decimal?> w = m_MfelbElokeszs.Cast<EditableMfelbElokeszRecord>().Select(mf => mf.FelbontSzaz);
                // DefaultIfEmpty(0) adds a single 0 when the list is empty, and Sum ignores nulls.
                // The nullable result therefore always has a value for .Value. For example,
                // entries 25 and 50 return 75.
                return w.DefaultIfEmpty(0).Sum().Value;
            }
        }

        //! \brief A bejegyzés tárolása lehetséges-e?
        public bool Tarolhat
        {
            get
            {
                return (m_ErrorCount == 0);
            }
        }

        //! \brief Új bejegyzés felvitele
        private void UjMfelbElokeszButton_Click(object sender, RoutedEventArgs e)
        {
            // The new record is bound to the current DolgAlkId. Because UjMfelb is true,
            // TarolButton_Click will send operation code 0 for it. The record is not added to the
            // grid collection until a reload after a successful store.
            MfelbElokeszRecord = new EditableMfelbElokeszRecord(dbclient, m_DolgAlkId);
            MfelbElokeszRecord.UjMfelb = true;
            MfelbElokeszRecord.InEditMode = true;
            MfelbElokeszRecord.BeginEdit();
            // Validation is run right after the edit starts; the return value is not used here.
            MfelbElokeszRecord.IsValid();
        }

        //! \brief Bejegyzés módosítása
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (MfelbElokeszRecords.CurrentItem != null)
            {
                // The record being edited is the same object shown in the grid, so changes appear
                // in the row at once. They can be undone through CancelEdit in MegsemButton_Click.
                MfelbElokeszRecord = (EditableMfelbElokeszRecord)MfelbElokeszRecords.CurrentItem;
                MfelbElokeszRecord.UjMfelb = false;
                MfelbElokeszRecord.InEditMode = true;
                MfelbElokeszRecord.BeginEdit();
            }
        }

        //! \brief Bejegyzés törlése
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (MfelbElokeszRecords.CurrentItem != null)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés",
                    MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                {
                    string hibaString = string.Empty;

                    // The record is read from the view's current item again after the confirmation
                    // dialog. It is then sent with operation code 2.
                    EditableMfelbElokeszRecord m = (EditableMfelbElokeszRecord)m_MfelbElokeszsView.CurrentItem;
                    if (!dbclient.MfelbElokeszMuv(m.Record, 2, ref hibaString))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + System.Environment.NewLine + hibaString,
                            "Hiba",
                            MessageBoxButton.OK,
                            MessageBoxImage.Error);
                    }
                    else
                    {
                        // After a delete, the list is reloaded with no record to restore, so the
                        // first remaining row becomes current.
                        LoadDataToGrid(m_DolgAlkId, null);
                        MessageBox.Show("A törlés sikeresen megtörtént.",
                            "Információ",
                            MessageBoxButton.OK,
                            MessageBoxImage.Information);
                    }
                }
            }
        }


        //! \brief adatok visszatöltése

        //! A grid-en lévő adatok újracsatolása a forráshoz
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // The current row is passed on so that LoadDataToGrid can select the same entry again
            // by its m_kod after reloading.
            EditableMfelbElokeszRecord aktrec = (EditableMfelbElokeszRecord)m_MfelbElokeszsView.CurrentItem;
            LoadDataToGrid(m_DolgAlkId, aktrec);
        }

        //! \brief Az aktuális adatok tárolása adatbázisba

        //! Új bejegyzés esetén felvitel, egyébként módosítás, majd az adatok újratöltése
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string hibaString = string.Empty;
            // Operation code 0 is used for a record created with the new button and 1 for an
            // existing one. On failure the provider fills hibaString, which is appended to the
            // error message.
            if (dbclient.MfelbElokeszMuv(m_MfelbElokeszRecord.Record,
                (m_MfelbElokeszRecord.UjMfelb ? (short)0 : (short)1), ref hibaString))
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.",
                    "Információ",
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);
                // Edit mode ends only after the database write succeeds; on failure the record
                // stays in edit mode with its values. The saved record is then passed to the
                // reload so the selection can return to it.
                m_MfelbElokeszRecord.InEditMode = false;
                m_MfelbElokeszRecord.EndEdit();
                LoadDataToGrid(m_DolgAlkId, m_MfelbElokeszRecord);
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + System.Environment.NewLine + hibaString,
                    "Hiba",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
        }

        //! \brief Vissza az előző állapotra

        //! A szerkesztés megszakítása
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // The pending edits are discarded through CancelEdit and edit mode is left, without
            // any database call.
            m_MfelbElokeszRecord.InEditMode = false;
            m_MfelbElokeszRecord.CancelEdit();
        }

        //! \brief Az adatok betöltése szerkesztéshez
        private void LoadDataToGrid(int DolgAlkId, EditableMfelbElokeszRecord aktrec)
        {
            // The whole collection is rebuilt from the provider on every call, so any unsaved
            // changes to listed records are replaced by database values.
            m_MfelbElokeszs.Clear();

            List<MfelbElokesz> mfelbelokeszs = dbclient.GetMfelbElokeszForDolgAlk(DolgAlkId);

            foreach (MfelbElokesz r in mfelbelokeszs)
            {
                EditableMfelbElokeszRecord inrec = new EditableMfelbElokeszRecord(dbclient, r);
                m_MfelbElokeszs.Add(inrec);
            }

            // Assigning the view through the property setter raises the change notifications for
            // all dependent properties.
            MfelbElokeszRecords = System.Windows.Data.CollectionViewSource.GetDefaultView(m_MfelbElokeszs);
            MfelbElokeszRecords.Refresh();
            if (aktrec == null)
                MfelbElokeszRecords.MoveCurrentToFirst();
            else
            {
                bool voltrec = false;
                // Rows are matched by Record.m_kod rather than by reference, because the reload
                // created new record objects. If aktrec has m_kod 5 and a reloaded row also has 5,
                // that row becomes current; if none matches, the first row is used.
                foreach (EditableMfelbElokeszRecord r in MfelbElokeszRecords)
                {
                    if (r.Record.m_kod == aktrec.Record.m_kod)
                    {
                        MfelbElokeszRecords.MoveCurrentTo(r);
                        voltrec = true;
                        break;
                    }
                }
                if (!voltrec)
                    MfelbElokeszRecords.MoveCurrentToFirst();
            }
            // An empty result leaves no current item. In that case a blank record for the same
            // DolgAlkId is bound, so the edit fields still have a target.
            if ((EditableMfelbElokeszRecord)MfelbElokeszRecords.CurrentItem != null)
            {
                MfelbElokeszRecord = (EditableMfelbElokeszRecord)MfelbElokeszRecords.CurrentItem;
            }
            else
            {
                MfelbElokeszRecord = new EditableMfelbElokeszRecord(dbclient, m_DolgAlkId);
            }
        }

        public bool MunkaszamPopupVisible
        {
            get
            {
                return m_MunkaszamPopupVisible;
            }
            set
            {
                if (m_MunkaszamPopupVisible == value)
                    return;
                m_MunkaszamPopupVisible = value;

                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("MunkaszamPopupVisible"));
            }
        }

        private void MunkaszamVisszaAd()
        {
            // Copies the Munkaszam of the popup list's current row into the edited record and
            // closes the popup. With no current row, nothing changes and the popup stays open.
            if (munkszwind.MunkszRecords.CurrentItem != null)
            {
                m_MfelbElokeszRecord.Munkaszam = ((EditableMunkszRecord)munkszwind.MunkszRecords.CurrentItem).Munkaszam;
                MunkaszamPopupVisible = false;
            }
        }

        private void MunkaszamListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            MunkaszamVisszaAd();
        }

        //! \brief A munkaszám mező fókuszba kerülésekor szükséges tennivalók

        //! Beállítja a szűrési módot és megjeleníti a popup-ot
        private void tbMunkaszam_GotFocus(object sender, RoutedEventArgs e)
        {
            // The Munkaszam field sets Sorrend to 1 and the name field sets it to 0 before the
            // popup is shown.
            munkszwind.Sorrend = 1;
            MunkaszamPopupVisible = true;
        }

        private void tbMunkaszam_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Typed text is forwarded as the search text only while the popup is open and a record
            // is bound.
            if (m_MfelbElokeszRecord != null && MunkaszamPopupVisible)
                munkszwind.Keresett = m_MfelbElokeszRecord.Munkaszam;
        }

        private void tbMunkaszam_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return or Tab accepts the current list row only when the record's MunkaszamNev is
            // not blank. The key is not marked handled, so Tab still moves focus afterwards.
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(MfelbElokeszRecord.MunkaszamNev))
                    MunkaszamVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    MunkaszamPopupVisible = false;
                }
            }
        }

        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            MunkaszamVisszaAd();
        }

        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            MunkaszamPopupVisible = false;
        }

        //! \brief A munkaszám megnevezés  mező fókuszba kerülésekor szükséges tennivalók

        //! Beállítja a szűrési módot és megjeleníti a popup-ot
        private void tbMunkaszamNev_GotFocus(object sender, RoutedEventArgs e)
        {
            // Entering the name field sets Sorrend to 0 before the popup is shown.
            munkszwind.Sorrend = 0;
            MunkaszamPopupVisible = true;
        }

        private void tbMunkaszamNev_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Passes the name typed into the record to the list as the search text, but only while
            // the popup is open.
            if (m_MfelbElokeszRecord != null && MunkaszamPopupVisible)
                munkszwind.Keresett = m_MfelbElokeszRecord.MunkaszamNev;

        }

        private void tbMunkaszamNev_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The same key handling as on the Munkaszam field: Return or Tab accepts the row when
            // MunkaszamNev is not blank, and Escape closes the popup.
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(MfelbElokeszRecord.MunkaszamNev))
                    MunkaszamVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    MunkaszamPopupVisible = false;
                }
            }
        }

        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void OsszesPopupLetilt()
        {
            MunkaszamPopupVisible = false;
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Alt on its own matches, not Alt together with Ctrl or Shift. While Alt is held
            // WPF reports the key as Key.System, so the real letter is read from SystemKey.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Raising the Click event runs the same handler as a mouse click, and a
                        // disabled button is skipped. Storing also requires that no validation
                        // error is active.
                        if (TarolButton.IsEnabled)
                            if (Tarolhat)
                                TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        if (MegsemButton.IsEnabled)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, MegsemButton));
                        }
                        break;
                    case Key.J:
                        if (UjMfelbElokeszButton.IsEnabled)
                            UjMfelbElokeszButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, UjMfelbElokeszButton));
                        break;
                    case Key.M:
                        if (ModositButton.IsEnabled)
                            ModositButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, ModositButton));
                        break;
                    case Key.R:
                        if (TorolButton.IsEnabled)
                            TorolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, TorolButton));
                        break;
                }
            }
        }

        private void MfelbElokeszDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The edit fields follow the grid selection. When the grid has no current item, this
            // sets the record to null.
            MfelbElokeszRecord = (EditableMfelbElokeszRecord)MfelbElokeszRecords.CurrentItem; 
        }

        //! \brief Az esetleges hibák figyelése

        //! Ha az adatbeviteli mezőkben hiba történik, akkor növelni és csökkenteni kell a hibák számát
        //! és ellenőrizni, hogy van-e hiba, s ha igen, akkor le kell tiltani a tárolás lehetőségét
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each error that is added raises the count and each error that is removed lowers it.
            // For example, two invalid fields give a count of 2. Fixing one leaves 1, and Tarolhat
            // stays false until both are fixed.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// Standard dispose pattern: does the cleanup once, then tells the garbage collector that
        /// no finalizer call is needed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag makes a second call do nothing.
            if (disposed) return;

            if (disposing)
            {
            }

            // These handlers hold references to this control from longer-lived objects (the
            // window, the hosted list and the application), so they are removed here. The hosted
            // list is also detached from its panel.
            if (iw != null)
            {
                iw.LocationChanged -= new EventHandler(iw_LocationChanged);
                iw.SizeChanged -= new SizeChangedEventHandler(iw_SizeChanged);
            }
            munkszwind.MunkszListDataGrid.MouseDoubleClick -= MunkaszamListDataGrid_MouseDoubleClick;
            munkszwind = null;
            stMunksz.Children.Clear();
            // Dropping every PropertyChanged subscriber stops the bindings from reading the
            // control after disposal.
            PropertyChanged = null;
            this.PreviewKeyDown -= new System.Windows.Input.KeyEventHandler(UserControl_PreviewKeyDown);
            this.m_MfelbElokeszs.Clear();
            this.m_MfelbElokeszs = null;


            Application.Current.Deactivated -= new EventHandler(Current_Deactivated);
            disposed = true;
        }

        /// <summary>
        /// Set at the end of Dispose(bool) and checked at its start.
        /// </summary>
        private bool disposed = false;
    }
}
