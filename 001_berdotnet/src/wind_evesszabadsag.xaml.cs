/*
 * A WPF UserControl that lists, for one employment and one year, the leave records returned by
 * dbclient and lets the user create, modify, delete, store and check them. The constructor loads
 * two lists: the records from GetEvesSzabadsagForDolgAlk into the main grid, and the leave types
 * that still have days left (from GetAllSzabForAlkKapcsAktualisNelkul) into a second list. Editing
 * always goes through m_SzabadsagRecord: the new and modify buttons call BeginEdit on it, store
 * writes it with SzabMuv and reloads the grid, and cancel calls CancelEdit. The leave type is
 * picked from an embedded wind_szabtip inside a popup that opens when a type field gets focus.
 * Validation errors are counted to enable storing, and Dispose detaches the window and child
 * handlers.
 */
#pragma warning disable CS1999

using NumericTextBox;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using static NumericTextBox.NumericTextBox;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_evesszabadsag.xaml
    /// </summary>
    public partial class wind_evesszabadsag : UserControl,INotifyPropertyChanged,IDisposable
    {
        #region Rekordkezelés
        /// <summary>
        /// Backing list of the main grid; LoadDataToGrid clears and refills this same instance
        /// instead of replacing it.
        /// </summary>
        private ObservableCollection<EditableDolgozoSzabadsagRecord> m_Szabadsags;
        /// <summary>
        /// Leave types whose available and taken day counts differ; filled once from the
        /// constructor.
        /// </summary>
        private ObservableCollection<EditableSzabtipRecord> m_KapcsSzabs;
        /// <summary>
        /// Default views from CollectionViewSource; the same source collection yields the same
        /// view, so the current item and sort settings belong to that view.
        /// </summary>
        private ICollectionView m_SzabadsagsView = null;
        private ICollectionView m_KapcsSzabsView = null;
        /// <summary>
        /// These ids and m_Ev are the query keys passed to dbclient; m_DolgAlkAzon is checked
        /// against prgvar.NemkellSzabadsagotLetrehozni when a new record is created.
        /// </summary>
        private int m_DolgAlkId = 0;
        private int m_DolgKod = 0;
        private int m_AlkKapcs = 0;
        private string m_DolgAlkAzon = string.Empty;
        #endregion
        private short m_Ev;
        /// <summary>
        /// Host window, found on Loaded and kept so Dispose can unhook its events.
        /// </summary>
        private Window iw;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Number of validation errors currently reported; Tarolhat is true only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private bool m_SzabtipPopupVisible = false;
        /// <summary>
        /// Child list hosted in stSzabtip; its current item supplies the type code written into the
        /// edited record.
        /// </summary>
        private wind_szabtip szabtipwind = null;
        public wind_evesszabadsag(berdataprovider DBClient, int DolgKod, int DolgAlkId, int AlkKapcs, short Ev,DateTime? DolgalkBelep,DateTime? DolgalkKilep,string Dolgalkazon)
        {
            // DataContext is the control itself, so the XAML bindings read this class's
            // properties.
            InitializeComponent();
            DataContext = this;

            dbclient = DBClient;
            szabtipwind = new wind_szabtip(dbclient);

            // Both collections must exist before the two load calls below, because those begin
            // with Clear.
            m_Szabadsags = new ObservableCollection<EditableDolgozoSzabadsagRecord>();
            m_KapcsSzabs = new ObservableCollection<EditableSzabtipRecord>();

            m_DolgAlkId = DolgAlkId;
            m_DolgKod = DolgKod;
            m_Ev = Ev;
            m_AlkKapcs= AlkKapcs;
            m_DolgAlkBelep = DolgalkBelep;
            m_DolgAlkKilep = DolgalkKilep;
            m_DolgAlkAzon = Dolgalkazon;

            // Uses m_Ev, m_AlkKapcs and m_DolgAlkId, so it must run after they are assigned.
            LoadDataToKapcsGrid();

            // A null selection makes the first row current.
            LoadDataToGrid(DolgAlkId, null);

            stSzabtip.Children.Add(szabtipwind);

            // A double-click in the child list accepts the highlighted type.
            szabtipwind.SzabtipListDataGrid.MouseDoubleClick += SzabtipListDataGrid_MouseDoubleClick;

            // The window lookup is deferred to Loaded because Window.GetWindow finds no window
            // before the control is part of a window's tree.
            Loaded += wind_szabtip_Loaded;
            // Application-wide event: the popup closes whenever the application loses activation.
            Application.Current.Deactivated+=Current_Deactivated;


        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }


        private void wind_szabtip_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler runs once; removing it first keeps a later Loaded from attaching the
            // window handlers a second time.
            Loaded -= wind_szabtip_Loaded;
            // Any element in the control's tree would do; tbSzabtipAzon is only used to reach the
            // host window.
            iw = Window.GetWindow(tbSzabtipAzon);
            if (iw != null)
            {
                iw.LocationChanged += iw_LocationChanged;
                iw.SizeChanged += iw_SizeChanged;
            }

        }

        // A kisablakot is be kell rántani az ablakkerettel, méretezkor is
        private void iw_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Writing a slightly different offset and then the old one makes two real property
            // changes, which makes the Popup recompute its position; assigning the unchanged value
            // alone would not count as a change.
            double dh = popupSzabtip.HorizontalOffset;
            popupSzabtip.HorizontalOffset = dh + 0.01;
            popupSzabtip.HorizontalOffset = dh;
        }

        private void iw_LocationChanged(object sender, EventArgs e)
        {
            // Same offset nudge as on resize, so the popup follows the window when it is moved.
            double dh = popupSzabtip.HorizontalOffset;
            popupSzabtip.HorizontalOffset = dh + 0.01;
            popupSzabtip.HorizontalOffset = dh;
        }


        /// <summary>
        /// Reassigned on every grid reload, and the setter also raises VanSzabadsag and
        /// SzabadsagRecord, because those have no notifications of their own tied to the
        /// collection.
        /// </summary>
        public ICollectionView SzabadsagRecords
        {
            get { return m_SzabadsagsView; }
            set
            {

                m_SzabadsagsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzabadsagRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanSzabadsag"));
                    PropertyChanged(this, new PropertyChangedEventArgs("SzabadsagRecord"));
                }
            }
        }


        public ICollectionView KapcsSzabRecords
        {
            get { return m_KapcsSzabsView; }
            set
            {
                m_KapcsSzabsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KapcsSzabRecords"));
                }
            }
        }

        private EditableDolgozoSzabadsagRecord m_SzabadsagRecord = null;
        /// <summary>
        /// The equality check means assigning the same instance raises nothing; the new button
        /// always assigns a fresh instance, so it always notifies.
        /// </summary>
        public EditableDolgozoSzabadsagRecord SzabadsagRecord
        {
            get { return m_SzabadsagRecord; }
            set
            {
                if (m_SzabadsagRecord == value) return;
                m_SzabadsagRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzabadsagRecord"));
                }


            }
        }

        /// <summary>
        /// Computed from the collection count; after Dispose nulls the collection it returns false.
        /// </summary>
        public bool VanSzabadsag
        {
            get
            {
                if (m_Szabadsags == null) return false;
                else return m_Szabadsags.Count > 0;
            }
        }

        /// <summary>
        /// Notified from Validation_Error each time the error count changes.
        /// </summary>
        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        public bool VanKapcsolodo
        {
            get
            {
                if (m_KapcsSzabs == null)
                    return false;
                else
                    return (m_KapcsSzabs.Count > 0);
            }
        }

        /// <summary>
        /// For an employment whose id is in prgvar.NemkellSzabadsagotLetrehozni the user must
        /// confirm with OK. The new record is only assigned to SzabadsagRecord, not added to the
        /// grid; it appears there after a successful store reloads the grid. IsValid runs right
        /// after BeginEdit so the blank record's errors show at once.
        /// </summary>
        private void UjSzabadsagButton_Click(object sender, RoutedEventArgs e)
        {
            bool maradok = true;

            if (prgvar.NemkellSzabadsagotLetrehozni.Contains(m_DolgAlkAzon))
            {
                maradok = MessageBox.Show("Az ebben az alkalmazás módban lévő dolgozó nem jogosult szabadságra. Biztos hogy szabadságot szeretne rögzíteni?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK;
            }

            if (maradok)
            {
                SzabadsagRecord = new EditableDolgozoSzabadsagRecord(dbclient, m_DolgAlkId, m_Ev);
                SzabadsagRecord.UjSzabadsag = true;
                SzabadsagRecord.InEditMode = true;
                SzabadsagRecord.BeginEdit();
                SzabadsagRecord.IsValid();
            }

        }

        /// <summary>
        /// Edits the grid's current row in place; UjSzabadsag false makes the store button send
        /// Modositas instead of Rogzites. With no current row nothing happens.
        /// </summary>
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (SzabadsagRecords.CurrentItem != null)
            {
                SzabadsagRecord = (EditableDolgozoSzabadsagRecord)SzabadsagRecords.CurrentItem;
                SzabadsagRecord.UjSzabadsag = false;
                SzabadsagRecord.InEditMode = true;
                SzabadsagRecord.BeginEdit();

            }
        }

        /// <summary>
        /// After OK, SzabMuv is called with operation code 2 and fills errmess on failure; on
        /// success the grid is reloaded with no selection to restore, so the first row becomes
        /// current.
        /// </summary>
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (SzabadsagRecords.CurrentItem != null)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                {
                    string errmess = string.Empty;

                    EditableDolgozoSzabadsagRecord recToDelete = (EditableDolgozoSzabadsagRecord)m_SzabadsagsView.CurrentItem;

                    if (!dbclient.SzabMuv(recToDelete.Record,2,ref errmess))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + errmess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                    }
                    else
                    {
                        LoadDataToGrid(m_DolgAlkId,null);
                        MessageBox.Show("A törlés sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }

            }
        }

        /// <summary>
        /// Reloads from the database and keeps the selection on the row with the same type code as
        /// the current one; with no current row the first row is selected.
        /// </summary>
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            EditableDolgozoSzabadsagRecord aktrec = (EditableDolgozoSzabadsagRecord)m_SzabadsagsView.CurrentItem;
            LoadDataToGrid(m_DolgAlkId, aktrec);
        }

        /// <summary>
        /// When the type code is "06" and dbclient.VanGyereke returns false for m_DolgKod, the user
        /// must confirm with OK. The operation sent to SzabMuv is Rogzites for a new record and
        /// Modositas for an existing one. On success edit mode ends before the reload, and the
        /// stored record is passed so the same type is reselected. On failure the record stays in
        /// edit mode for correction.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            bool maradok = true;
            if (m_SzabadsagRecord.SzabtipAzon == "06") { 
                if (!dbclient.VanGyereke(m_DolgKod)) {
                    maradok = MessageBox.Show("Ehhez a dolgozóhoz nincsenek gyerekek rögzítve. Biztos, hogy gyerekszabadságot szeretne megadni?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK;
                }
            }

            if (maradok)
            {
                string errmess = string.Empty;
                if (dbclient.SzabMuv(m_SzabadsagRecord.Record, m_SzabadsagRecord.UjSzabadsag ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref errmess))
                {
                    MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    m_SzabadsagRecord.InEditMode = false;
                    m_SzabadsagRecord.EndEdit();
                    LoadDataToGrid(m_DolgAlkId, m_SzabadsagRecord);
                }
                else
                {
                    MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + errmess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                }
            }


        }

        /// <summary>
        /// Reverts the edit; a new unsaved record stays assigned to SzabadsagRecord but was never
        /// in the grid.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            m_SzabadsagRecord.InEditMode = false;
            m_SzabadsagRecord.CancelEdit();
        }

        /// <summary>
        /// Rebuilds the list of types with days left. Rows whose available minus taken days is zero
        /// are dropped: 20 and 20 gives 0 and is skipped, 20 and 5 gives 15 and is kept. A negative
        /// result such as 3 and 5 giving -2 is kept too.
        /// </summary>
        private void LoadDataToKapcsGrid()
        {
            m_KapcsSzabs.Clear();

            List<SzabadsagAdatKivalasztashoz> szablista =
                                                dbclient.GetAllSzabForAlkKapcsAktualisNelkul(m_Ev, m_AlkKapcs, m_DolgAlkId);

            foreach (SzabadsagAdatKivalasztashoz akt in szablista)
            {
                if (akt.KivehetoNap - akt.KivettNap != 0)
                {
                    EditableSzabtipRecord szrec =
                        new EditableSzabtipRecord(dbclient,
                                                    new Szabtip()
                                                    {
                                                        szabtip_azon = akt.SzabtipAzon,
                                                        szabtip_megnev = akt.SzabtipNev,
                                                        szabtip_arfix = akt.ArFix
                                                    });

                    szrec.KivehetoNap = akt.KivehetoNap;
                    szrec.KivettNap = akt.KivettNap;

                    m_KapcsSzabs.Add(szrec);

                }
            }

            // The view is sorted by SzabtipMegnev ascending, so the first type in alphabetical
            // order becomes current.
            KapcsSzabRecords = CollectionViewSource.GetDefaultView(m_KapcsSzabs);
            KapcsSzabRecords.SortDescriptions.Add(new SortDescription("SzabtipMegnev", ListSortDirection.Ascending)); // rakjuk rendezésnek is
            KapcsSzabRecords.Refresh();
            KapcsSzabRecords.MoveCurrentToFirst();


        }

        /// <summary>
        /// Clears and refills the collection, then reassigns the view to raise the notifications.
        /// If aktrec is given, the first row in view order with the same szabtip_azon becomes
        /// current: after storing a "06" record the "06" row is selected, and if no such row
        /// remains the first row is used. An empty result leaves no current item, so a blank record
        /// is created to keep m_SzabadsagRecord non-null for the store, cancel and popup handlers.
        /// </summary>
        private void LoadDataToGrid(int DolgAlkId, EditableDolgozoSzabadsagRecord aktrec)
        {
            m_Szabadsags.Clear();

            List<Szab> szablista = dbclient.GetEvesSzabadsagForDolgAlk(DolgAlkId, m_Ev);

            foreach (Szab akt in szablista)
            {
                EditableDolgozoSzabadsagRecord szrec = new EditableDolgozoSzabadsagRecord(dbclient, akt);
                m_Szabadsags.Add(szrec);
            }

            SzabadsagRecords = CollectionViewSource.GetDefaultView(m_Szabadsags);
            SzabadsagRecords.Refresh();

            if (aktrec == null)
                SzabadsagRecords.MoveCurrentToFirst();
            else
            {
                bool talalt = false;
                foreach (EditableDolgozoSzabadsagRecord akt in SzabadsagRecords)
                {
                    if (akt.Record.szabtip_azon == aktrec.Record.szabtip_azon)
                    {
                        SzabadsagRecords.MoveCurrentTo(akt);
                        talalt = true;
                        break;
                    }

                }
                if (!talalt) SzabadsagRecords.MoveCurrentToFirst();
            }

            if ((EditableDolgozoSzabadsagRecord)SzabadsagRecords.CurrentItem != null)
            {
                SzabadsagRecord = (EditableDolgozoSzabadsagRecord)SzabadsagRecords.CurrentItem;
            }
            else
            {
                SzabadsagRecord = new EditableDolgozoSzabadsagRecord(dbclient, m_DolgAlkId, m_Ev);
            }
        }


        /// <summary>
        /// Raises PropertyChanged only on an actual change.
        /// </summary>
        public bool SzabtipPopupVisible
        {
            get { return m_SzabtipPopupVisible; }
            set
            {
                if (m_SzabtipPopupVisible == value) return;
                m_SzabtipPopupVisible = value;

                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("SzabtipPopupVisible"));
            }
        }

        /// <summary>
        /// Copies the type code of the child list's current item into the edited record and closes
        /// the popup; with no current item the popup stays open.
        /// </summary>
        private void SzabtipVisszaAd()
        {
            if (szabtipwind.SzabtipRecords.CurrentItem != null)
            {
                m_SzabadsagRecord.SzabtipAzon = ((EditableSzabtipRecord)szabtipwind.SzabtipRecords.CurrentItem).SzabtipAzon;

                SzabtipPopupVisible = false;
            }
        }


        private void SzabtipListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SzabtipVisszaAd();
        }



        /// <summary>
        /// The code field sets szabtipwind.Sorrend to 1, the name field sets 0, before opening the
        /// popup.
        /// </summary>
        private void tbSzabtipAzon_GotFocus(object sender, RoutedEventArgs e)
        {
            szabtipwind.Sorrend = 1;
            SzabtipPopupVisible = true;
        }

        /// <summary>
        /// Passes the record's current SzabtipAzon to the child list as its search text, but only
        /// while the popup is open.
        /// </summary>
        private void tbSzabtipAzon_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (m_SzabadsagRecord != null && SzabtipPopupVisible)
                szabtipwind.Keresett = m_SzabadsagRecord.SzabtipAzon;
        }

        /// <summary>
        /// Return or Tab accepts a type only when the record already has a non-blank SzabtipNev.
        /// The key is not marked handled, so Tab still moves focus; Escape closes the popup without
        /// changing the record.
        /// </summary>
        private void tbSzabtipAzon_PreviewKeyDown(object sender, KeyEventArgs e)
        {

            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(SzabadsagRecord.SzabtipNev))
                    SzabtipVisszaAd();
            }
            else
            {

                if (Key.Escape == e.Key)
                {
                    SzabtipPopupVisible = false;
                }

            }

        }

        /// <summary>
        /// Accepts the highlighted type, like a double-click.
        /// </summary>
        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            SzabtipVisszaAd();
        }

        /// <summary>
        /// Closes the popup and leaves the record unchanged.
        /// </summary>
        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            SzabtipPopupVisible = false;
        }

        /// <summary>
        /// Opens the popup with Sorrend 0; otherwise it works like the code field.
        /// </summary>
        private void tbSzabtipNev_GotFocus(object sender, RoutedEventArgs e)
        {
            szabtipwind.Sorrend = 0;
            SzabtipPopupVisible = true;
        }

        /// <summary>
        /// Forwards the name instead of the code as the search text.
        /// </summary>
        private void tbSzabtipNev_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (m_SzabadsagRecord != null && SzabtipPopupVisible)
                szabtipwind.Keresett = m_SzabadsagRecord.SzabtipNev;
        }

        private void tbSzabtipNev_PreviewKeyDown(object sender, KeyEventArgs e)
        {

            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(SzabadsagRecord.SzabtipNev))
                    SzabtipVisszaAd();
            }
            else 
            {
                if (Key.Escape == e.Key)
                {
                    SzabtipPopupVisible = false;
                }

            }

        }

        /// <summary>
        /// Fields that do not use the type list close the popup when they get focus.
        /// </summary>
        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void OsszesPopupLetilt()
        {
            SzabtipPopupVisible = false;
        }



        /// <summary>
        /// While Alt is held WPF reports the pressed key in SystemKey, hence the switch on
        /// SystemKey. The modifiers must be exactly Alt, so Ctrl+Alt combinations do not match.
        /// Each case raises the button's Click only if the button is enabled, and Alt+T also
        /// requires Tarolhat. The event is not marked handled.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {

                switch (e.SystemKey)
                {
                    case Key.T: // tárolás
                        if (TarolButton.IsEnabled)
                        {
                            if (Tarolhat)
                                TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        }
                        break;
                    case Key.S: // megsem    
                        if (MegsemButton.IsEnabled)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        }
                        break;
                    case Key.J: // Új
                        if (UjSzabadsagButton.IsEnabled)
                            UjSzabadsagButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjSzabadsagButton));
                        break;
                    case Key.M: // Modosít
                        if (ModositButton.IsEnabled)
                            ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModositButton));
                        break;
                    case Key.R: // Törlés
                        if (TorolButton.IsEnabled)
                            TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
                        break;

                    case Key.E: // Ellenőrzés
                        if (EllenorButton.IsEnabled)
                            EllenorButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
                        break;

                }
            }

        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Keeps SzabadsagRecord in step with the view's current item; with no current item it
        /// becomes null.
        /// </summary>
        private void SzabadsagDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SzabadsagRecord = ((EditableDolgozoSzabadsagRecord)SzabadsagRecords.CurrentItem);
        }

        /// <summary>
        /// Added raises the count and a removal lowers it. For example, two invalid fields give 2
        /// and fixing one gives 1; Tarolhat stays false until the count reaches 0.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private bool disposed = false;

        /// <summary>
        /// The usual dispose pattern: the real work is in Dispose(bool), and finalization is
        /// suppressed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // A kis ablakok csak az ablakkal együtt mozgathatóak, ehhez kell az ablakkereten belülre is eseményfigyelni a távolodást;
        // LocationChanged esetén vissza kell tenni az ablakot.
        // Maga a popup windows area mérete attól is függ, hogy hol van egyéb felület az ablakon belül;
        // ezért méretváltozáskor is meg kell oldani a kikéredzkedést.
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing once the first has finished.
            if (disposed) return;

            if (disposing)
            {
                // örökölt esetén ha itt vannak managed objektumok, akkor eltüntetésük
            }


            // Handlers on the host window keep a reference to this control, so they are removed to
            // let it be released while the window stays open.
            if (iw != null)
            {
                iw.LocationChanged -= iw_LocationChanged;
                iw.SizeChanged -= iw_SizeChanged;
            }
            szabtipwind.SzabtipListDataGrid.MouseDoubleClick -= SzabtipListDataGrid_MouseDoubleClick;

            szabtipwind = null; // így a midvégén rendesen kitörlődik ő is
            // Removes the child list from the visual tree.
            stSzabtip.Children.Clear();

            // Drops every subscriber of PropertyChanged.
            PropertyChanged = null;

            PreviewKeyDown -= UserControl_PreviewKeyDown;
            // After this VanSzabadsag returns false.
            m_Szabadsags.Clear();
            m_Szabadsags = null;

            disposed = true;
        }

        /// <summary>
        /// Entry and exit dates of the employment, passed only to the check dialog.
        /// </summary>
        private DateTime? m_DolgAlkBelep = null;
        private DateTime? m_DolgAlkKilep = null;

        /// <summary>
        /// DolgalkSzabadsagSzamol returns the leave list and fills the two day counts through ref,
        /// which are narrowed to short. ShowDialog blocks until the dialog closes, and its Closed
        /// handler reloads the grid.
        /// </summary>
        private void EllenorButton_Click(object sender, RoutedEventArgs e)
        {
            DolgAlkSzabadsag alks = new DolgAlkSzabadsag() { DolgAlkId = m_DolgAlkId, DolgAlkBelep = m_DolgAlkBelep, DolgAlkKilep = m_DolgAlkKilep };

            int figy = 0;
            int fiznelk = 0;

            alks.Szabadsagok = dbclient.DolgalkSzabadsagSzamol(m_DolgAlkId, m_Ev, ref figy, ref fiznelk, false);
            alks.FigyelembevettNapok = (short)figy;
            alks.FizetesNelkuliNapok = (short)fiznelk;

            SzabadsagMutatPopup szwind = new SzabadsagMutatPopup(dbclient, m_Ev, alks) { Owner = Application.Current.MainWindow, WindowTitle = "Szabadság adatok ellenőrzése, arányosítása", Szoveg = string.Empty, KellMegsem = true };
            szwind.Closed += Szabwind_Closed;
            szwind.ShowDialog();


        }

        /// <summary>
        /// Unsubscribes from the dialog, then reloads the grid so any changes are shown, selecting
        /// the first row.
        /// </summary>
        private void Szabwind_Closed(object sender, EventArgs e)
        {
            SzabadsagMutatPopup szabok = sender as SzabadsagMutatPopup;
            if (szabok != null)
            {
                szabok.Closed -= Szabwind_Closed;
                LoadDataToGrid(m_DolgAlkId, null);
            }
        }
    }
}
