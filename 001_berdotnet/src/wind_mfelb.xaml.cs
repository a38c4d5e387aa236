/*
 * A WPF user control that loads the Mfelb rows for one DolgAlkId and header date from
 * berdataprovider, shows them in a grid, and lets the user create, modify, delete, refresh and
 * store them. The embedded wind_munksz list sits in a popup and supplies the Munkaszam value for
 * the record being edited. LoadDataToGrid is the hub: it fills m_Mfelbs, exposes its default view
 * through MfelbRecords and puts the current row into MfelbRecord, which every button and popup
 * handler then works on. The stored, deleted and refreshed paths all end by calling it again.
 * Validation errors counted in m_ErrorCount gate storing through Tarolhat. Host-window handlers
 * are attached on Loaded, and the Application.Deactivated handler in the constructor, and Dispose
 * detaches both.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_mfelb.xaml
    /// </summary>
    public partial class wind_mfelb : System.Windows.Controls.UserControl, INotifyPropertyChanged, IDisposable
    {
        #region Member variables
        /// <summary>
        /// Bound list behind the grid. It is the same instance for the control's lifetime, and
        /// every LoadDataToGrid clears and refills it with new wrapper objects.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<EditableMfelbRecord> m_Mfelbs;
        /// <summary>
        /// Default view over m_Mfelbs. Its CurrentItem is what the modify, delete and refresh
        /// handlers act on.
        /// </summary>
        private System.ComponentModel.ICollectionView m_MfelbsView = null;
        /// <summary>
        /// Key for every reload and for each new record, together with m_FejDatum. Fixed at
        /// construction.
        /// </summary>
        private int m_DolgAlkId = 0;
        private berdataprovider dbclient = null;
        private System.DateTime m_FejDatum;
        /// <summary>
        /// Number of currently active binding validation errors reported to Validation_Error.
        /// Tarolhat is true only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private bool m_MunkaszamPopupVisible = false;
        /// <summary>
        /// Child list hosted in stMunksz. Its current item is what MunkaszamVisszaAd copies into
        /// the edited record.
        /// </summary>
        private wind_munksz munkszwind = null;
        /// <summary>
        /// Record shown for editing. It is either the grid's current row or a fresh
        /// EditableMfelbRecord that is not in m_Mfelbs until it is stored and reloaded.
        /// </summary>
        private EditableMfelbRecord m_MfelbRecord = null;
        /// <summary>
        /// Passed into every EditableMfelbRecord built here, and recomputed from the loaded values
        /// on each reload.
        /// </summary>
        private bool m_SzazalekotRogzit = true;
        /// <summary>
        /// Host window found on Loaded. It is kept so Dispose can remove the handlers attached to
        /// it.
        /// </summary>
        private System.Windows.Window iw;
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Loads data before the control is in a window, so the host-window lookup is deferred to
        /// the Loaded handler.
        /// </summary>
        public wind_mfelb(berdataprovider DBClient, int DolgAlkId, DateTime FejDat)
        {
            this.InitializeComponent();
            // The control is its own binding source, so the PropertyChanged notifications raised
            // below drive the XAML.
            this.DataContext = this;

            dbclient = DBClient;
            munkszwind = new wind_munksz(dbclient);

            m_Mfelbs = new System.Collections.ObjectModel.ObservableCollection<EditableMfelbRecord>();

            m_DolgAlkId = DolgAlkId;
            m_FejDatum = FejDat;

            // m_Mfelbs has to exist before this call, because LoadDataToGrid clears it first.
            LoadDataToGrid(DolgAlkId, FejDat, null);

            this.stMunksz.Children.Add(munkszwind);

            munkszwind.MunkszListDataGrid.MouseDoubleClick += MunkaszamListDataGrid_MouseDoubleClick;
            this.Loaded += wind_munksz_Loaded;

            // Application-wide event. It keeps this control referenced from the Application until
            // Dispose removes the handler.
            Application.Current.Deactivated += Current_Deactivated;
        }

        /// <summary>
        /// Hides the popup whenever the application loses activation.
        /// </summary>
        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }

        /// <summary>
        /// All cleanup runs whatever the disposing flag is. A repeated call returns at the disposed
        /// check, which matters because munkszwind and m_Mfelbs are null afterwards. The property
        /// getters that read m_Mfelbs return false, true or 0 on null for that state.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
            }

            // iw stays null if Loaded never ran or Window.GetWindow found no window.
            if (iw != null)
            {
                iw.LocationChanged -= iw_LocationChanged;
                iw.SizeChanged -= iw_SizeChanged;
            }

            // The handler has to come off before munkszwind is nulled, since the reference is
            // needed to reach its grid.
            munkszwind.MunkszListDataGrid.MouseDoubleClick -= MunkaszamListDataGrid_MouseDoubleClick;
            munkszwind = null;
            stMunksz.Children.Clear();

            // Drops every subscriber, bindings included, so later setter calls notify nobody.
            PropertyChanged = null;
            this.PreviewKeyDown -= UserControl_PreviewKeyDown;

            m_Mfelbs.Clear();
            m_Mfelbs = null;

            Application.Current.Deactivated -= Current_Deactivated;
            disposed = true;
        }

        /// <summary>
        /// Unsubscribes itself first, so a later Loaded (for example after the control is re-added
        /// to the tree) does not attach the window handlers a second time.
        /// </summary>
        private void wind_munksz_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= wind_munksz_Loaded;

            iw = Window.GetWindow(this.tbMunkaszam);
            if (iw != null)
            {
                iw.LocationChanged += iw_LocationChanged;
                iw.SizeChanged += iw_SizeChanged;
            }
        }

        //a tab ablak size changed és location changed event-je nem hívódik meg, ha maximalizálodik,
        //és a popup nem mozog magától maximalizáláson. Az ideiglenes megoldás az, hogy az ablakon lévő
        //event-ekben itt minimális változtatásokat végzünk el a popup-on (kódból, hogy csak itt)
        private void iw_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Writing a slightly different offset and then the old one changes HorizontalOffset
            // twice. That makes the popup recompute its placement while leaving the net offset
            // unchanged.
            double oldHOffset = this.popupMunkaszam.HorizontalOffset;
            this.popupMunkaszam.HorizontalOffset = oldHOffset + 0.01;
            this.popupMunkaszam.HorizontalOffset = oldHOffset;
        }

        private void iw_LocationChanged(object sender, EventArgs e)
        {
            // Same nudge as in iw_SizeChanged, triggered by the host window moving.
            double oldHOffset = this.popupMunkaszam.HorizontalOffset;
            this.popupMunkaszam.HorizontalOffset = oldHOffset + 0.01;
            this.popupMunkaszam.HorizontalOffset = oldHOffset;
        }

        #region public properties
        /// <summary>
        /// A dolgozóhoz tartozó megbízások.
        /// </summary>
        public System.ComponentModel.ICollectionView MfelbRecords
        {
            get { return m_MfelbsView; }
            // There is no equality check, so this notifies even when a reload assigns the same
            // default view again. That is what refreshes the derived properties listed below after
            // each load.
            set
            {
                m_MfelbsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("MfelbRecords"));
                    // VanMfelb, KevesebbMint100 and the two totals are computed from m_Mfelbs on
                    // each read, so they only update through these notifications.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VanMfelb"));
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("MfelbRecord"));
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("KevesebbMint100"));
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("OsszSzazalek"));
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("OsszErtek"));
                }
            }
        }

        /// <summary>
        /// Az aktuális megbízás.
        /// </summary>
        public EditableMfelbRecord MfelbRecord
        {
            get { return m_MfelbRecord; }
            set
            {
                // Reference comparison, so reselecting the same record raises nothing.
                if (m_MfelbRecord == value) return;
                m_MfelbRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("MfelbRecord"));
                    // The totals are recomputed from m_Mfelbs, so this also refreshes them
                    // whenever the selected or edited record changes.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("KevesebbMint100"));
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("OsszSzazalek"));
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("OsszErtek"));
                }
            }
        }

        /// <summary>
        /// Százalékokat rögzítünk, vagy csak értéket.
        /// </summary>
        public bool SzazalekotRogzit
        {
            get { return m_SzazalekotRogzit; }
            set
            {
                if (m_SzazalekotRogzit == value) return;
                m_SzazalekotRogzit = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SzazalekotRogzit"));
                }
            }
        }

        /// <summary>
        /// Van a gridben megbízás vagy nincs?
        /// </summary>
        public bool VanMfelb
        {
            get
            {
                // Also false after Dispose, when m_Mfelbs is null.
                if (m_Mfelbs == null) return false;
                return m_Mfelbs.Count > 0;
            }
        }

        /// <summary>
        /// Kevesebb-e mint 100%-nyi megbízás van felbontva?
        /// </summary>
        public bool KevesebbMint100
        {
            get
            {
                int f = 100;

                if (m_Mfelbs == null) return true;
                // Summing nullable values skips nulls and gives 0 for an empty list, so an empty
                // grid yields true. For example, 40 and 60 sum to 100, which gives false, while 40
                // and null sum to 40, which gives true.
                return m_Mfelbs.Cast<EditableMfelbRecord>().Select(mf => mf.FelbontSzaz).Sum() < f;
            }
        }

        /// <summary>
        /// A felbontott megbízások összege százalékban.
        /// </summary>
        public decimal OsszSzazalek
        {
            get
            {
                if (m_Mfelbs == null) return 0;
                // Null FelbontSzaz values are skipped and an empty list sums to 0, so .Value has a
                // value. For example, 25, null and 50 give 75.
                return m_Mfelbs.Cast<EditableMfelbRecord>().Select(mf => mf.FelbontSzaz).DefaultIfEmpty(0).Sum().Value;
            }
        }

        /// <summary>
        /// A felbontott megbízások összege értékben.
        /// </summary>
        public decimal OsszErtek
        {
            get
            {
                if (m_Mfelbs == null) return 0;
                // Same summing as OsszSzazalek, over FelbontErtek.
                return m_Mfelbs.Cast<EditableMfelbRecord>().Select(mf => mf.FelbontErtek).DefaultIfEmpty(0).Sum().Value;
            }
        }


        #region Tarolhato
        /// <summary>
        /// A tárolás gombot engedélyezzük vagy letiltjuk?
        /// </summary>
        public bool Tarolhat
        {
            get
            {
                // Reflects only the binding errors counted by Validation_Error. It does not check
                // whether a record is being edited.
                return (m_ErrorCount == 0);
            }
        }
        #endregion Tarolhato
        #endregion public properties

        #region Functions
        private void UjMfelbButton_Click(object sender, RoutedEventArgs e)
        {
            // The new record is not added to m_Mfelbs. It lives only in MfelbRecord until
            // TarolButton_Click stores it and the reload brings it back as a row.
            MfelbRecord = new EditableMfelbRecord(dbclient, m_DolgAlkId, m_FejDatum, m_SzazalekotRogzit);
            MfelbRecord.UjMfelb = true;
            MfelbRecord.InEditMode = true;
            MfelbRecord.BeginEdit();

            // The return value is not used.
            MfelbRecord.IsValid();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing when the grid has no current row. Otherwise the row object in m_Mfelbs
            // itself is put into edit mode.
            if (MfelbRecords.CurrentItem != null)
            {
                MfelbRecord = (EditableMfelbRecord)MfelbRecords.CurrentItem;
                MfelbRecord.UjMfelb = false;
                MfelbRecord.InEditMode = true;
                MfelbRecord.BeginEdit();
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (MfelbRecords.CurrentItem != null)
            {
                // Deletes only after OK in the confirmation dialog. MfelbMuv is called with
                // operation code 2 and reports its error text through errstr.
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                {
                    string errstr = string.Empty;
                    EditableMfelbRecord mfelb = (EditableMfelbRecord)m_MfelbsView.CurrentItem;
                    if (!dbclient.MfelbMuv(mfelb.Record, 2, ref errstr))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + System.Environment.NewLine + errstr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        // On failure the grid is left as it was.
                        return;
                    }

                    // Passing null makes the reload select the first row.
                    LoadDataToGrid(m_DolgAlkId, m_FejDatum, null);
                    MessageBox.Show("A törlés sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // CurrentItem may be null, in which case the reload also selects the first row.
            EditableMfelbRecord mfelb = (EditableMfelbRecord)m_MfelbsView.CurrentItem;
            LoadDataToGrid(m_DolgAlkId, m_FejDatum, mfelb);
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string errstr = string.Empty;
            // UjMfelb chooses between MuvType.Rogzites for a record created by the new-record
            // button and MuvType.Modositas for an existing row.
            if (dbclient.MfelbMuv(m_MfelbRecord.Record, m_MfelbRecord.UjMfelb ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref errstr))
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                m_MfelbRecord.InEditMode = false;
                m_MfelbRecord.EndEdit();

                // The reload reselects the stored record only if a row with the same m_kod comes
                // back; otherwise it selects the first row.
                LoadDataToGrid(m_DolgAlkId, m_FejDatum, m_MfelbRecord);
            }
            else
            {
                // On failure the record stays in edit mode with its values, so the user can
                // correct them and store again.
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + System.Environment.NewLine + errstr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // The record stays in MfelbRecord, so a cancelled new record remains in the edit area
            // until another row is selected or the grid reloads.
            m_MfelbRecord.InEditMode = false;
            m_MfelbRecord.CancelEdit();
        }

        private void LoadDataToGrid(int DolgAlkId, DateTime FejDat, EditableMfelbRecord aktrec)
        {
            m_Mfelbs.Clear();
            // A null result is treated like an empty list, except that SzazalekotRogzit is then
            // forced to true.
            System.Collections.Generic.List<Mfelb> mfelbl = dbclient.GetMfelbForSzamfejt(DolgAlkId, FejDat);

            // SzazalekotRogzit is decided before the wrappers are built because each
            // EditableMfelbRecord takes its value. It is true when the Felbont_ertek values sum to
            // zero. For example, null and 0 give true, while 0 and 1200 give false.
            if (mfelbl == null)
                SzazalekotRogzit = true;
            else
                SzazalekotRogzit = mfelbl.Select(mf => mf.Felbont_ertek).DefaultIfEmpty(0).Sum().Value == 0;

            if (mfelbl != null)
            {
                foreach (Mfelb mfelb in mfelbl)
                {
                    EditableMfelbRecord editrec = new EditableMfelbRecord(dbclient, mfelb, m_SzazalekotRogzit);
                    m_Mfelbs.Add(editrec);
                }
            }

            // GetDefaultView returns the same view for the same collection, so this reassignment
            // mostly serves to raise the setter's notifications.
            MfelbRecords = System.Windows.Data.CollectionViewSource.GetDefaultView(m_Mfelbs);
            MfelbRecords.Refresh();

            //kijelöljük, ami kell, ha van.
            if (aktrec == null)
                MfelbRecords.MoveCurrentToFirst();
            else
            {
                bool fv = false;
                // Matching is by Record.m_kod, not by reference, because every reload builds new
                // wrapper objects and aktrec always comes from before the reload.
                foreach (EditableMfelbRecord edr in MfelbRecords)
                {
                    if (edr.Record.m_kod == aktrec.Record.m_kod)
                    {
                        MfelbRecords.MoveCurrentTo(edr);
                        fv = true;
                        break;
                    }
                }
                if (!fv)
                    MfelbRecords.MoveCurrentToFirst();
            }

            // The view has no current item only when the list is empty. In that case a fresh
            // unsaved record is shown, so MfelbRecord is never left null by a reload.
            if ((EditableMfelbRecord)MfelbRecords.CurrentItem != null)
            {
                MfelbRecord = (EditableMfelbRecord)MfelbRecords.CurrentItem;
            }
            else
            {
                MfelbRecord = new EditableMfelbRecord(dbclient, m_DolgAlkId, m_FejDatum, m_SzazalekotRogzit);
            }
        }

        /// <summary>
        /// A munkaszám popup látható-e.
        /// </summary>
        public bool MunkaszamPopupVisible
        {
            get { return m_MunkaszamPopupVisible; }
            // Notifies only on a real change, so repeated open or close requests from the focus
            // handlers raise nothing.
            set {
                if (m_MunkaszamPopupVisible == value) return;
                m_MunkaszamPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("MunkaszamPopupVisible"));
            }
        }

        private void MunkaszamVisszaAd()
        {
            // With no current item in the list the popup stays open and the record is unchanged.
            if (munkszwind.MunkszRecords.CurrentItem != null)
            {
                m_MfelbRecord.Munkaszam = ((EditableMunkszRecord)munkszwind.MunkszRecords.CurrentItem).Munkaszam;
                MunkaszamPopupVisible = false;
            }
        }

        private void MunkaszamListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            MunkaszamVisszaAd();
        }

        private void tbMunkaszam_GotFocus(object sender, RoutedEventArgs e)
        {
            // The two lookup text boxes set Sorrend to 1 and 0 respectively before opening the
            // same popup.
            munkszwind.Sorrend = 1;
            MunkaszamPopupVisible = true;
        }

        private void tbMunkaszam_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Forwards the record's Munkaszam, not the TextBox text, and only while the popup is
            // open.
            if (m_MfelbRecord != null && MunkaszamPopupVisible)
                munkszwind.Keresett = m_MfelbRecord.Munkaszam;
        }

        private void tbMunkaszam_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return and Tab accept the list's current item only when MunkaszamNev is not blank.
            // The key is not marked handled, so Tab still moves focus afterwards.
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(MfelbRecord.MunkaszamNev))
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

        private void tbMunkaszamNev_GotFocus(object sender, RoutedEventArgs e)
        {
            munkszwind.Sorrend = 0;
            MunkaszamPopupVisible = true;
        }

        private void tbMunkaszamNev_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (m_MfelbRecord != null && MunkaszamPopupVisible)
                munkszwind.Keresett = m_MfelbRecord.MunkaszamNev;
        }

        private void tbMunkaszamNev_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Same key handling as tbMunkaszam_PreviewKeyDown, also conditioned on MunkaszamNev.
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(MfelbRecord.MunkaszamNev))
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

        /// <summary>
        /// Focus on any field wired here closes the lookup popup.
        /// </summary>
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
            // Modifiers must be exactly Alt, so Alt+Shift does not match. While Alt is held, WPF
            // reports the letter in SystemKey rather than Key.
            if (System.Windows.Input.ModifierKeys.Alt == e.KeyboardDevice.Modifiers)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Storing also requires Tarolhat, not just an enabled button.
                        if (this.TarolButton.IsEnabled)
                        {
                            // Raising ClickEvent directly runs the button's Click handlers only if
                            // the button is enabled, mirroring a mouse click.
                            if (Tarolhat)
                                this.TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, this.TarolButton));
                        }
                        break;
                    case Key.S:
                        if (this.MegsemButton.IsEnabled)
                        {
                            this.MegsemButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, this.MegsemButton));
                        }
                        break;
                    case Key.J:
                        if (this.UjMfelbButton.IsEnabled)
                            this.UjMfelbButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, this.UjMfelbButton));
                        break;
                    case Key.M:
                        if (this.ModositButton.IsEnabled)
                            this.ModositButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, this.ModositButton));
                        break;
                    case Key.R:
                        if (this.TorolButton.IsEnabled)
                            this.TorolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, this.TorolButton));
                        break;
                }
            }
        }

        private void MfelbDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // CurrentItem can be null, for example when the grid is empty.
            MfelbRecord = (EditableMfelbRecord)MfelbRecords.CurrentItem;
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each Added is expected to be paired with a later Removed. For example, two invalid
            // fields make the count 2, and fixing one leaves 1, so Tarolhat stays false.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            // Re-evaluates Tarolhat after every change in the count.
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
        }
        #endregion Functions

        #region IDisposable Members
        bool disposed = false;
        /// <summary>
        /// The owner must call this, because the Application.Deactivated subscription otherwise
        /// keeps the control alive.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
    } //class wind_mfelb
} //namespace berdotnet
