/*
 * Shows and edits the day-by-day time records of one employment for one month inside a work-time
 * frame period, and lets the user save, regenerate, delete or bulk-create them. The constructor
 * fills shared state (data provider, employment, year, month, the caller's frame periods), then
 * KeretErtekBeallit finds the frame overlapping the month and LoadDataToIdoadatGrid and
 * LoadDataToSzabtipGrid fill the day grid and the remaining-leave list. Three embedded pickers
 * shown in popups write a chosen code into the current day row, and m_TervetRogzit decides whether
 * it lands in the Terv or the Teny fields. Changing KivalasztottHonap reloads everything in the
 * same order, and saving reconciles each day's supplement hours against the database.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace berdotnet
{
    public partial class KeretesIdoadatokWindow : Window, INotifyPropertyChanged
    {
        #region Adattagok
        /// <summary>
        /// Every database read and write in this window goes through this provider, and it is also
        /// handed to each picker and dialog the window opens.
        /// </summary>
        private berdataprovider dbclient = null;
        private EditableDolgozoRecord m_DolgozoRecord;
        private EditableDolgAlkRecord m_DolgAlkRecord;
        private int m_KivalasztottEv;
        private short m_KivalasztottHonap;
        private CultureInfo _cultureInfo = new CultureInfo(CultureInfo.CurrentUICulture.LCID);
        private System.Globalization.Calendar sysCal;
        /// <summary>
        /// KeretKezd and KeretVeg are set only when a frame period overlaps the month; when none
        /// does they keep their previous values.
        /// </summary>
        private DateTime m_KeretKezd;
        private DateTime m_KeretVeg;
        /// <summary>
        /// True only when KeretErtekBeallit found a frame period in m_KeretekEvben overlapping the
        /// selected month; creating records for a single employment is refused while it is false.
        /// </summary>
        private bool m_VanIdokeretIdoszakban = false;
        /// <summary>
        /// First and last day of the selected month, recomputed by KeretErtekBeallit and used for
        /// the overlap test.
        /// </summary>
        private DateTime m_Hokezd;
        private DateTime m_Hoveg;
        private EditableIdokeretOsszRecord m_IdokeretOssz;
        private EditableIdokeretHonapRecord m_IdokeretHonap;
        /// <summary>
        /// Collection owned by the caller; its default view is filtered here to the matched period
        /// and unfiltered again in Window_Closed.
        /// </summary>
        private ObservableCollection<EditableIdokeretOsszRecord> m_KeretekEvben;
        /// <summary>
        /// Day rows of the month; besides backing the grid it feeds the leave counts in
        /// HonapbanKivettSzamol, HonapbanTervezettSzamol, LoadDataToSzabtipGrid and
        /// HonapNemLetezik.
        /// </summary>
        private ObservableCollection<EditableKeretesIdoadatRecord> m_Idoadats;
        private ICollectionView m_IdoadatsView = null;
        private ICollectionView m_KeretekEvbenView = null;
        /// <summary>
        /// Net number of binding validation errors reported through Validation_Error; Tarolhat is
        /// true only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private bool m_IdokodPopupVisible = false;
        private bool m_SzabtipPopupVisible = false;
        private bool m_FiztavPopupVisible= false;
        /// <summary>
        /// Picker controls created once in the constructor and hosted inside the three popups;
        /// their CurrentItem is what the ...VisszaAd methods copy back.
        /// </summary>
        private wind_idokod idokodwind = null;
        private wind_szabtip szabtipwind = null;
        private wind_fiztav fiztavwind = null;
        /// <summary>
        /// Set by each GotFocus handler of a Terv or Teny text box; IdokodVisszaAd, FiztavVisszaAd
        /// and SzabtipKodVisszaAd read it to decide which property of the current row receives the
        /// picked value, and the TextChanged handlers read it to pick the search text.
        /// </summary>
        private bool m_TervetRogzit = true;
        /// <summary>
        /// Per leave type totals of this month's Teny rows whose kind is 4, rebuilt by
        /// HonapbanKivettSzamol before it is handed to the leave picker or the bulk edit dialog.
        /// </summary>
        List<SzabadsagAdatKivalasztashoz> m_honapbankivettszabadsagok = new List<SzabadsagAdatKivalasztashoz>();
        /// <summary>
        /// Same totals built from the Terv fields; only TervTenyButton_Click uses it.
        /// </summary>
        List<SzabadsagAdatKivalasztashoz> m_honapbantervezettszabadsagok = new List<SzabadsagAdatKivalasztashoz>();
        /// <summary>
        /// Leave types that still show a non-zero remaining balance, rebuilt from scratch by every
        /// LoadDataToSzabtipGrid call.
        /// </summary>
        private ObservableCollection<EditableSzabtipRecord> m_Szabtips;
        private ICollectionView m_SzabtipsView = null;
        private bool m_InEditMode;
        /// <summary>
        /// Leave data of the year without the selected month, fetched only in the KivalasztottHonap
        /// setter; LoadDataToSzabtipGrid builds the side list from it.
        /// </summary>
        List<SzabadsagAdatKivalasztashoz> m_nemahonapbankivettszabadsagok = new List<SzabadsagAdatKivalasztashoz>();
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        #region Konstruktorok-Destruktorok
        /// <summary>
        /// Receives the data provider, the employee, the employment, the year, the month and the
        /// frame periods of the year; the order of the body matters because the month setter and
        /// the load methods depend on fields that are filled step by step.
        /// </summary>
        public KeretesIdoadatokWindow(berdataprovider DBClient, EditableDolgozoRecord DolgRec,EditableDolgAlkRecord DolgAlkRec, int KivalEv,int KivalHonap,ObservableCollection<EditableIdokeretOsszRecord> keretekevben)
        {
            InitializeComponent();
            // Bindings in the XAML resolve against this window's own properties, which is why the
            // class raises PropertyChanged.
            DataContext = this;
            dbclient = DBClient;
            _cultureInfo = new CultureInfo(CultureInfo.CurrentUICulture.LCID);
            m_Szabtips = new ObservableCollection<EditableSzabtipRecord>();
            sysCal = _cultureInfo.Calendar;
            m_DolgozoRecord = DolgRec;
            m_DolgAlkRecord = DolgAlkRec;
            // Setting KivalasztottHonap runs its full setter when the month differs from the
            // initial zero: it fetches the other-month leave data, but KeretErtekBeallit and
            // LoadDataToIdoadatGrid return early because m_KeretekEvben and m_Idoadats are still
            // null, so both are run again at the end.
            KivalasztottEv = KivalEv;
            KivalasztottHonap = (short)KivalHonap;
            m_KeretekEvben = keretekevben;
            // GetDefaultView returns the one default view WPF keeps per collection, so the filter
            // set on it later is seen by every other control bound to the same collection;
            // Window_Closed removes it.
            KeretekEvbenRecords = CollectionViewSource.GetDefaultView(m_KeretekEvben);
            prgvar.NapszinAllit();
            m_Idoadats = new ObservableCollection<EditableKeretesIdoadatRecord>();
            idokodwind = new wind_idokod(dbclient);
            stIdokod.Children.Add(idokodwind);
            // A double click in any of the three picker grids copies the picked row back into the
            // current day row, the same as the popup's OK button.
            idokodwind.IdokodListDataGrid.MouseDoubleClick += IdokodListDataGrid_MouseDoubleClick;
            fiztavwind = new wind_fiztav(dbclient);
            stFiztav.Children.Add(fiztavwind);
            fiztavwind.FiztavTipListDataGrid.MouseDoubleClick += FiztavListDataGrid_MouseDoubleClick;
            // The leave picker is built once with the constructor's year, month, employment and
            // weekly hours, using 0 hours when Hetiora is null.
            szabtipwind = new wind_szabtip(dbclient,true, true,KivalasztottEv,KivalasztottHonap,DolgAlkRec.DolgAlkId,DolgAlkRec.AlkKapcs,DolgAlkRec.Hetiora == null ? (short)0 : DolgAlkRec.Hetiora.Value);
            stSzabtip.Children.Add(szabtipwind);
            szabtipwind.SzabtipListDataGrid.MouseDoubleClick += SzabtipListDataGrid_MouseDoubleClick;
            // Losing application focus closes all popups; the handler is detached on Closed so the
            // application-wide event no longer holds this window.
            App.Current.Deactivated += Current_Deactivated;
            this.Closed += (s, e) => App.Current.Deactivated -= Current_Deactivated;
            // Rerun here, now that the frame collection, the day collection and the leave
            // collection all exist.
            KeretErtekBeallit();
            LoadDataToIdoadatGrid();
            LoadDataToSzabtipGrid();
        }
        #endregion
        #region EsemenyKezelok
        /// <summary>
        /// Closes all three picker popups when the application is deactivated.
        /// </summary>
        private void Current_Deactivated(object sender, EventArgs e)
        {
            IdokodPopupVisible = false;
            SzabtipPopupVisible = false;
            FiztavPopupVisible = false;
        }
        #endregion
        #region Időkód kiválasztás
        /// <summary>
        /// Bound to the time-code popup's open state; it raises PropertyChanged only on a real
        /// change.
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
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IdokodPopupVisible"));
            }
        }
        /// <summary>
        /// Copies the IdoKod of the picker's current row into TervTbKod or TenyTbKod of the current
        /// day row, as m_TervetRogzit says, and closes the popup; with no picker selection nothing
        /// is written and the popup stays open.
        /// </summary>
        private void IdokodVisszaAd()
        {
            if (this.idokodwind.IdokodRecords != null)
            {
                if (this.idokodwind.IdokodRecords.CurrentItem != null)
                {
                    // Kontextusbol visszavesszuk az adatokat
                    if (m_TervetRogzit) ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem).TervTbKod = ((EditableIdokodRecord)this.idokodwind.IdokodRecords.CurrentItem).IdoKod;
                    else ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem).TenyTbKod = ((EditableIdokodRecord)this.idokodwind.IdokodRecords.CurrentItem).IdoKod;
                    IdokodPopupVisible = false;
                }

            }
        }
        private void IdokodListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            IdokodVisszaAd();
        }
        /// <summary>
        /// Focus on a Terv time-code box marks Terv as the target, seeds the picker search with the
        /// row's current code and opens the popup under that box.
        /// </summary>
        private void tbTervIdokod_GotFocus(object sender, RoutedEventArgs e)
        {
            m_TervetRogzit = true;
            idokodwind.Sorrend = 1;
            idokodwind.Keresett = ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem).TervTbKod;
            popupIdokod.PlacementTarget = sender as TextBox;
            popupIdokod.Placement = PlacementMode.Bottom;
            IdokodPopupVisible = true;
        }
        /// <summary>
        /// Same as the Terv handler but targets the Teny time code.
        /// </summary>
        private void tbTenyIdokod_GotFocus(object sender, RoutedEventArgs e)
        {
            m_TervetRogzit = false;
            idokodwind.Sorrend = 1;
            idokodwind.Keresett = ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem).TenyTbKod;
            popupIdokod.PlacementTarget = sender as TextBox;
            popupIdokod.Placement = PlacementMode.Bottom;
            IdokodPopupVisible = true;
        }
        /// <summary>
        /// While the popup is open, each text change copies the row's current Terv or Teny code
        /// into the picker's search, so the list follows what is typed.
        /// </summary>
        private void tbIdokod_TextChanged(object sender, TextChangedEventArgs e)
        {
            if ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem != null && IdokodPopupVisible)
            {
                if (m_TervetRogzit) idokodwind.Keresett = ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem).TervTbKod;
                else idokodwind.Keresett = ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem).TenyTbKod;
            }
        }
        /// <summary>
        /// OK button of the time-code popup, same effect as a double click in the list.
        /// </summary>
        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            IdokodVisszaAd();
        }
        /// <summary>
        /// Cancel button closes the popup without writing anything to the row.
        /// </summary>
        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            IdokodPopupVisible = false;
        }
        #endregion
        #region Finszirozási típus kiválasztás
        /// <summary>
        /// Bound to the fiztav popup's open state; it raises PropertyChanged only on a real change.
        /// </summary>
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
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("FiztavPopupVisible"));
            }
        }
        /// <summary>
        /// Copies the FiztavAzon of the picker's current row into TervFiztav or TenyFiztav of the
        /// current day row according to m_TervetRogzit, then closes the popup; nothing happens
        /// without a picker selection.
        /// </summary>
        private void FiztavVisszaAd()
        {
            if (this.fiztavwind.FiztavRecords != null)
            {
                if (this.fiztavwind.FiztavRecords.CurrentItem != null)
                {
                    if (m_TervetRogzit) ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem).TervFiztav = ((EditableFiztavTipRecord)this.fiztavwind.FiztavRecords.CurrentItem).FiztavAzon;
                    else ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem).TenyFiztav = ((EditableFiztavTipRecord)this.fiztavwind.FiztavRecords.CurrentItem).FiztavAzon;
                    FiztavPopupVisible = false;
                }

            }
        }
        private void FiztavListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            FiztavVisszaAd();
        }
        /// <summary>
        /// Marks Terv as the target, seeds the search with the row's TervFiztav and opens the popup
        /// below the focused box.
        /// </summary>
        private void tbTervFiztav_GotFocus(object sender, RoutedEventArgs e)
        {
            m_TervetRogzit = true;
            fiztavwind.Sorrend = 1;
            fiztavwind.Keresett = ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem).TervFiztav;
            popupFiztav.PlacementTarget = sender as TextBox;
            popupFiztav.Placement = PlacementMode.Bottom;
            FiztavPopupVisible = true;
        }
        /// <summary>
        /// Same as the Terv handler but for TenyFiztav.
        /// </summary>
        private void tbTenyFiztav_GotFocus(object sender, RoutedEventArgs e)
        {
            m_TervetRogzit = false;
            fiztavwind.Sorrend = 1;
            fiztavwind.Keresett = ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem).TenyFiztav;
            popupFiztav.PlacementTarget = sender as TextBox;
            popupFiztav.Placement = PlacementMode.Bottom;
            FiztavPopupVisible = true;
        }
        /// <summary>
        /// Keeps the fiztav picker search in step with the row's current Terv or Teny value while
        /// the popup is open.
        /// </summary>
        private void tbFiztav_TextChanged(object sender, TextChangedEventArgs e)
        {
            if ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem != null && FiztavPopupVisible)
            {
                if (m_TervetRogzit) fiztavwind.Keresett = ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem).TervFiztav;
                else fiztavwind.Keresett = ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem).TenyFiztav;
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
        #endregion
        #region Szabtip kod kiválasztás
        /// <summary>
        /// Groups this month's rows with TenyFajta 4 by TenySzabtipKod; the row count gives
        /// KivettNap and the summed Tenyora gives KivettOra, null hours being skipped by Sum.
        /// Example: three rows of one type with 8, 8 and 4 hours give KivettNap 3 and KivettOra 20.
        /// The remaining fields are set to empty or zero.
        /// </summary>
        private void HonapbanKivettSzamol()
        {
            m_honapbankivettszabadsagok = m_Idoadats.Where(n => n.TenyFajta == 4).GroupBy(n => n.TenySzabtipKod).Select((sz) =>
            {
                var ret = new SzabadsagAdatKivalasztashoz()
                {
                    SzabtipAzon = sz.Key,
                    KivettNap = sz.Count()
                };
                ret.KivettOra = sz.Sum(z => z.Tenyora).Value;
                ret.SzabtipNev = string.Empty;
                ret.ArFix = 0;
                ret.KivehetoNap = 0;
                ret.KivehetoOra = 0;
                return ret;
            }).ToList();

        }
        /// <summary>
        /// Same grouping over the Terv side: rows with TervFajta 4 grouped by TervSzabtipKod,
        /// counting days and summing Tervora.
        /// </summary>
        private void HonapbanTervezettSzamol()
        {
            m_honapbantervezettszabadsagok = m_Idoadats.Where(n => n.TervFajta == 4).GroupBy(n => n.TervSzabtipKod).Select((sz) =>
            {
                var ret = new SzabadsagAdatKivalasztashoz()
                {
                    SzabtipAzon = sz.Key,
                    KivettNap = sz.Count()
                };
                ret.KivettOra = sz.Sum(z => z.Tervora).Value;
                ret.SzabtipNev = string.Empty;
                ret.ArFix = 0;
                ret.KivehetoNap = 0;
                ret.KivehetoOra = 0;
                return ret;
            }).ToList();
        }
        /// <summary>
        /// Opening the leave popup first recounts this month's Teny leave and hands it to the
        /// picker's AktualisHavi; closing does no recount.
        /// </summary>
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
                if (value)
                {
                    HonapbanKivettSzamol();
                    szabtipwind.AktualisHavi = m_honapbankivettszabadsagok;
                }
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SzabtipPopupVisible"));
            }
        }
        private void SzabtipListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SzabtipKodVisszaAd();
        }
        /// <summary>
        /// Writes the remaining days of the picked leave type (its KivehetoNap minus KivettNap,
        /// e.g. 20 minus 12 gives 8) and its SzabtipAzon into the Terv or Teny pair of the current
        /// row, then closes the popup.
        /// </summary>
        private void SzabtipKodVisszaAd()
        {
            if (this.szabtipwind.SzabtipRecords.CurrentItem != null)
            {
                if (m_TervetRogzit)
                {
                    ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem).KivehetoSzabNapTerv = ((EditableSzabtipRecord)this.szabtipwind.SzabtipRecords.CurrentItem).KivehetoNap - ((EditableSzabtipRecord)this.szabtipwind.SzabtipRecords.CurrentItem).KivettNap;
                    ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem).TervSzabtipKod = ((EditableSzabtipRecord)this.szabtipwind.SzabtipRecords.CurrentItem).SzabtipAzon;
                }
                else
                {
                    ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem).KivehetoSzabNapTeny = ((EditableSzabtipRecord)this.szabtipwind.SzabtipRecords.CurrentItem).KivehetoNap - ((EditableSzabtipRecord)this.szabtipwind.SzabtipRecords.CurrentItem).KivettNap;
                    ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem).TenySzabtipKod = ((EditableSzabtipRecord)this.szabtipwind.SzabtipRecords.CurrentItem).SzabtipAzon;
                }
                SzabtipPopupVisible = false;
            }
        }
        /// <summary>
        /// Marks Terv as the target and opens the leave popup below the box; unlike the other
        /// pickers the search text is not seeded here but only on a text change.
        /// </summary>
        private void tbTervSzabtipKod_GotFocus(object sender, RoutedEventArgs e)
        {
            m_TervetRogzit = true;
            szabtipwind.Sorrend = 1;
            popupSzabtipKod.PlacementTarget = sender as TextBox;
            popupSzabtipKod.Placement = PlacementMode.Bottom;
            SzabtipPopupVisible = true;
        }
        /// <summary>
        /// Same as the Terv handler but for the Teny leave code.
        /// </summary>
        private void tbTenySzabtipKod_GotFocus(object sender, RoutedEventArgs e)
        {
            m_TervetRogzit = false;
            szabtipwind.Sorrend = 1;
            popupSzabtipKod.PlacementTarget = sender as TextBox;
            popupSzabtipKod.Placement = PlacementMode.Bottom;
            SzabtipPopupVisible = true;
        }
        /// <summary>
        /// Keeps the picker search in step while the popup is open, and in every case rebuilds the
        /// side leave list so its counts follow the edited codes.
        /// </summary>
        private void tbSzabtipKod_TextChanged(object sender, TextChangedEventArgs e)
        {
            if ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem != null)
            {
                if (SzabtipPopupVisible)
                {
                    if (m_TervetRogzit) szabtipwind.Keresett = ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem).TervSzabtipKod;
                    else szabtipwind.Keresett = ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem).TenySzabtipKod;
                }
                LoadDataToSzabtipGrid();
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
        #endregion

        /// <summary>
        /// Focus moving to a control that has no picker closes all three popups.
        /// </summary>
        private void NoPopupGotFocus(object sender, RoutedEventArgs e)
        {
            IdokodPopupVisible=false;
            SzabtipPopupVisible=false;
            FiztavPopupVisible=false;
        }
        #region Private property metódusok
        /// <summary>
        /// Picks the first frame period overlapping the selected month: it overlaps when the
        /// month's last day is not before its start and the month's first day is not after its end.
        /// Example: a period from the 15th of the previous month to the 14th of this month matches.
        /// It then marks the matching month row, filters the view to that period and sets
        /// VanIdokeretIdoszakban.
        /// </summary>
        private void KeretErtekBeallit()
        {
            if (m_KeretekEvben != null)
            {
                bool megvan = false;
                // Throws if the month is outside 1 to 12; the navigation buttons keep it in range.
                m_Hokezd = new DateTime(m_KivalasztottEv, m_KivalasztottHonap, 1);
                m_Hoveg = new DateTime(m_KivalasztottEv, m_KivalasztottHonap, DateTime.DaysInMonth(m_KivalasztottEv, m_KivalasztottHonap));
                // The filter left from an earlier month is removed first, because MoveCurrentTo
                // can only select an item that the view currently shows.
                KeretekEvbenRecords.Filter=null;
                foreach (EditableIdokeretOsszRecord kerrec in m_KeretekEvben)
                {
                    if (m_Hoveg >= kerrec.Kezddat && m_Hokezd <= kerrec.Vegdat)
                    {
                        KeretKezd = kerrec.Kezddat;
                        KeretVeg = kerrec.Vegdat;
                        megvan =true;
                        KeretekEvbenRecords.MoveCurrentTo(kerrec);
                        break;
                    }
                }
                if (megvan)
                {
                    // Read back from the view, whose current item MoveCurrentTo has just set.
                    IdokeretOssz = (EditableIdokeretOsszRecord)KeretekEvbenRecords.CurrentItem;
                    // Flags exactly the month row with the selected year and month as chosen and
                    // clears the flag on all others.
                    foreach (EditableIdokeretHonapRecord honap in IdokeretOssz.HonapokAdatai)
                    {
                        if (honap.Ev == m_KivalasztottEv && honap.Honap == m_KivalasztottHonap)
                        {
                            honap.KivalasztottHonap = true;
                            IdokeretHonap = honap;
                        }
                        else
                        {
                            honap.KivalasztottHonap = false;
                        }
                    }
                    // From now on the view shows only the records with the matched period's start
                    // and end dates.
                    KeretekEvbenRecords.Filter = new Predicate<object>(FilterRecords);
                }
                else
                {
                    // No overlapping period: both frame records are cleared and the view shows all
                    // periods again.
                    IdokeretOssz = null;
                    IdokeretHonap = null;
                    KeretekEvbenRecords.Filter = null;
                }
                VanIdokeretIdoszakban = megvan;
            }
        }
        /// <summary>
        /// Compares start and end dates, not references, so any record with the same range passes;
        /// it is installed only after IdokeretOssz has been set to a matched record.
        /// </summary>
        private bool FilterRecords(object obj)
        {
            if (obj is EditableIdokeretOsszRecord)
            {
                return ((EditableIdokeretOsszRecord)obj).Kezddat == IdokeretOssz.Kezddat && ((EditableIdokeretOsszRecord)obj).Vegdat == IdokeretOssz.Vegdat;
            }
            else
                return false;
        }
        #endregion
        #region Public propertyk
        public EditableDolgozoRecord DolgozoRecord
        {
            get
            {
                return m_DolgozoRecord;
            }
            set
            {
                m_DolgozoRecord = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("DolgozoRecord"));
            }
        }
        public EditableDolgAlkRecord DolgAlkRecord
        {
            get
            {
                return m_DolgAlkRecord;
            }
            set
            {
                m_DolgAlkRecord = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("DolgAlkRecord"));
            }
        }
        /// <summary>
        /// Replaced on every LoadDataToSzabtipGrid call with the default view of m_Szabtips.
        /// </summary>
        public ICollectionView SzabtipRecords
        {
            get
            {
                return m_SzabtipsView;
            }
            set
            {
                m_SzabtipsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzabtipRecords"));
                }
            }
        }
        public EditableIdokeretOsszRecord IdokeretOssz
        {
            get
            {
                return m_IdokeretOssz;
            }
            set
            {
                m_IdokeretOssz = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IdokeretOssz"));
            }
        }
        public EditableIdokeretHonapRecord IdokeretHonap
        {
            get
            {
                return m_IdokeretHonap;
            }
            set
            {
                m_IdokeretHonap = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IdokeretHonap"));
            }
        }
        public int KivalasztottEv
        {
            get { return m_KivalasztottEv; }
            set
            {
                if (m_KivalasztottEv == value) return;
                m_KivalasztottEv = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KivalasztottEv"));
                }
            }
        }
        /// <summary>
        /// Reads a global setting; only the value 1 enables it.
        /// </summary>
        public bool RogzitEUOrat
        {
            get
            {
                return prgvar.CegAltPar.RogzitEUOrat == 1;
            }
        }
        public static ObservableCollection<KodTablaClass> Honapok
        {
            get { return prgvar.Honapok; }
        }
        /// <summary>
        /// Changing the month reloads in a fixed order: the frame first, then the leave data of the
        /// other months, then the day rows, and last the leave list, which needs both of the
        /// latter. It then refreshes the navigation labels and arrow visibility.
        /// </summary>
        public Int16 KivalasztottHonap // A novekvo szam alapjan tarolom a honapot
        {
            get { return m_KivalasztottHonap; }
            set
            {
                if (m_KivalasztottHonap == value) return;                
                m_KivalasztottHonap = value;
                KeretErtekBeallit();
                m_nemahonapbankivettszabadsagok =dbclient.GetAllSzabForAlkKapcsAdottHonapNelkul((short)m_KivalasztottEv, m_DolgAlkRecord.AlkKapcs, m_KivalasztottHonap, m_DolgAlkRecord.DolgAlkId);
                LoadDataToIdoadatGrid();
                LoadDataToSzabtipGrid();
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KivalasztottHonap"));
                    PropertyChanged(this, new PropertyChangedEventArgs("ElozoHonapNev"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KovetkezoHonapNev"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KovetkezoLatszik"));
                    PropertyChanged(this, new PropertyChangedEventArgs("ElozoLatszik"));
                }
            }
        }

        /// <summary>
        /// True while no day rows are loaded; LoadDataToIdoadatGrid raises its change after each
        /// load.
        /// </summary>
        public bool HonapNemLetezik
        {
            get { return m_Idoadats.Count <= 0; }
        }
        /// <summary>
        /// Label of the previous-month button: the month number minus one, held at 1 in January
        /// when the button is hidden, looked up by Kod in prgvar.Honapok; e.g. month 5 shows the
        /// name with Kod 4. An unknown code leaves only the arrow.
        /// </summary>
        public string ElozoHonapNev
        {
            get
            {
                string ret = "";
                Int32 honapindex = 0;
                if (m_KivalasztottHonap == 1) honapindex = 1; else honapindex = m_KivalasztottHonap -1;
                foreach (KodTablaClass kodrec in prgvar.Honapok)
                {
                    if (kodrec.Kod == honapindex)
                    {
                        ret = kodrec.Nev;
                        break;
                    }
                }
                return "◄   "+ret;
            }
        }
        /// <summary>
        /// Label of the next-month button: the month plus one, held at 12 in December, looked up
        /// the same way.
        /// </summary>
        public string KovetkezoHonapNev
        {
            get
            {
                string ret = "";
                Int32 honapindex = 0;
                if (m_KivalasztottHonap == 12) honapindex = 12; else honapindex = m_KivalasztottHonap + 1;
                foreach (KodTablaClass kodrec in prgvar.Honapok)
                {
                    if (kodrec.Kod == honapindex)
                    {
                        ret = kodrec.Nev;
                        break;
                    }
                }
                return ret + "   ►" ;
            }
        }
        /// <summary>
        /// Hidden in December; Hidden, unlike Collapsed, keeps the button's layout space.
        /// </summary>
        public Visibility KovetkezoLatszik
        {
            get
            {
                return m_KivalasztottHonap == 12 ? Visibility.Hidden : Visibility.Visible;
            }
        }
        /// <summary>
        /// Hidden in January, so the user cannot step before the first month.
        /// </summary>
        public Visibility ElozoLatszik
        {
            get
            {
                return m_KivalasztottHonap == 1 ? Visibility.Hidden : Visibility.Visible;
            }
        }
        public bool VanIdokeretIdoszakban
        {
            get { return m_VanIdokeretIdoszakban; }
            set
            {
                if (m_VanIdokeretIdoszakban == value) return;
                m_VanIdokeretIdoszakban = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("VanIdokeretIdoszakban"));
                }
            }
        }
        /// <summary>
        /// Opens the creation dialog modally; its outcome is handled in
        /// IdoAdatLetrehozPopup_Closed.
        /// </summary>
        private void LetrehozButton_Click(object sender, RoutedEventArgs e)
        {
            IdoAdatLetrehozPopup popup = new IdoAdatLetrehozPopup();
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "";
            popup.Closed += IdoAdatLetrehozPopup_Closed;
            popup.ShowDialog();
        }
        /// <summary>
        /// Acts only when the dialog closed with a true DialogResult. LetrehozFajta 0 creates
        /// records for this employment only; any other value creates them for every employment the
        /// provider returns for the month.
        /// </summary>
        private void IdoAdatLetrehozPopup_Closed(object sender, EventArgs e)
        {
            bool modokmehet = true;
            string _errormess = string.Empty;
            IdoAdatLetrehozPopup popup = sender as IdoAdatLetrehozPopup;
            if (popup != null)
            {
                popup.Closed -= IdoAdatLetrehozPopup_Closed;
                if (popup.DialogResult.HasValue && popup.DialogResult.Value)
                {
                    if (popup.LetrehozFajta == 0)
                    {
                        // Egy dolgozóhoz hoz létre
                        if (m_DolgAlkRecord.DolgAlkBelep > new DateTime(m_KivalasztottEv, m_KivalasztottHonap, DateTime.DaysInMonth(m_KivalasztottEv,m_KivalasztottHonap)))
                        {
                            MessageBox.Show("A dolgozó belépését megelőző időszakra nem lehet időadatokat rögzíteni!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                            modokmehet = false;
                        }
                        if (m_DolgAlkRecord.DolgAlkKilep < new DateTime(m_KivalasztottEv, m_KivalasztottHonap, 1))
                        {
                            MessageBox.Show("A dolgozó kilépését követő időszakra nem lehet időadatokat rögzíteni!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                            modokmehet = false;
                        }
                        if (!m_VanIdokeretIdoszakban)
                        {
                            MessageBox.Show("Ebben az időszakban a dolgozó nem munkaidőkeretben van foglalkoztatva, az időadatait a normál időadatoknál kell rögzíteni!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                            modokmehet = false;
                        }

                        if (modokmehet)
                        {
                            _errormess = string.Empty;
                            // Weekly hours are passed as 0 when the employment has none.
                            if (dbclient.IdoadatHonapLetrehoz(m_DolgAlkRecord.DolgAlkId, m_KivalasztottEv, m_KivalasztottHonap, 1, m_DolgAlkRecord.Hetiora == null ? (short)0 : m_DolgAlkRecord.Hetiora.Value, ref _errormess))
                            {
                                LoadDataToIdoadatGrid();
                                LoadDataToSzabtipGrid();
                                // The period and month totals are recalculated from the newly
                                // created rows.
                                IdokeretOssz.IdoadatOsszegez();
                                IdokeretHonap.IdoadatOsszegez();
                            }
                            else
                            {
                                MessageBox.Show("Hiba történt az időadatok létrehozása közben!" + Environment.NewLine + _errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                        }
                    }
                    else
                    {
                        // Aktív dolgozókhoz hozza létre
                        List<SzamfejtSegedAdat> feldolgozando = dbclient.DolgAlkLevalogatIdoadatLetrehozashoz(m_KivalasztottEv, m_KivalasztottHonap, 1);
                        int ii = 1;
                        bool volthiba = false;
                        List<string> m_Uzenetek = new List<string>();
                        ProgressDialog.ProgressDialogResult result = ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Időadatok létrehozása...", (bw) =>
                        {
                            foreach (SzamfejtSegedAdat item in feldolgozando)
                            {
                                // Shows a running counter and the name, e.g. "3/10  name".
                                ProgressDialog.ProgressDialog.Report(bw, ii.ToString() + "/" + feldolgozando.Count().ToString() + "  " + item.DolgNev);
                                if (!dbclient.IdoadatExist(item.DolgAlkID, m_KivalasztottEv, m_KivalasztottHonap, 0))
                                {
                                    if (!dbclient.IdoadatHonapLetrehoz(item.DolgAlkID, m_KivalasztottEv, m_KivalasztottHonap, item.Keretes, item.Hetiora, ref _errormess))
                                    {
                                        // Failures are collected with the employee name and shown
                                        // together afterwards instead of stopping the loop.
                                        m_Uzenetek.Add(item.DolgNev + ":" + _errormess);
                                        volthiba = true;
                                    }
                                }
                                ii++;
                            }
                        }, ProgressDialog.ProgressDialogSettings.WithSubLabel);
                        // On any failure the messages open in a non-modal window owned by this
                        // one; only the error-free path shows a success message and reloads this
                        // window's grid and totals.
                        if (volthiba)
                        {
                            HibauzWindow win = new HibauzWindow();
                            win.Height = 600;
                            win.Width = 1000;
                            win.WindowTitle = "Hibák az időadatok létrehozásában";
                            win.Hibauzenetek = m_Uzenetek;
                            win.Owner = this;
                            win.Show();
                        }
                        else
                        {
                            MessageBox.Show("Az időadatok létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                            LoadDataToIdoadatGrid();
                            LoadDataToSzabtipGrid();
                            IdokeretOssz.IdoadatOsszegez();
                            IdokeretHonap.IdoadatOsszegez();
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Deletion is refused when the month already has a payroll run or supplement hours,
        /// checked in that order; otherwise it asks for confirmation, deletes, reloads and
        /// recalculates the frame totals.
        /// </summary>
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (dbclient.SzfejHonapbanExists(m_DolgAlkRecord.DolgAlkId, m_KivalasztottEv, m_KivalasztottHonap))
            {
                MessageBox.Show("Erre a dolgozó alkalmazás módra ebben a hónapban már történt számfejtés, az időadatok nem törölhetők!" + Environment.NewLine + "Amennyiben mégis törölni szeretné az időadatokat, előbb törölje a számfejtést.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else if (dbclient.IdopotlekHonapbanExists(m_DolgAlkRecord.DolgAlkId, m_KivalasztottEv, m_KivalasztottHonap))
            {
                MessageBox.Show("Ehhez a dolgozóhoz ebben a hónapban vannak pótlék órák rögzítve, az időadatok nem törölhetők!" + Environment.NewLine + "Amennyiben mégis törölni szeretné az időadatokat, előbb törölje a pótlékórákat.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
            {
                if (MessageBox.Show("Biztosan törölni szeretné az időadatokat?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    string _errormess = string.Empty;
                    if (dbclient.IdoadatHonapTorol(m_DolgAlkRecord.DolgAlkId, m_KivalasztottEv, m_KivalasztottHonap, ref _errormess))
                    {
                        LoadDataToIdoadatGrid();
                        LoadDataToSzabtipGrid();
                        PropertyChanged(this, new PropertyChangedEventArgs("HonapNemLetezik"));
                        IdokeretOssz.IdoadatOsszegez();
                        IdokeretHonap.IdoadatOsszegez();
                    }
                    else
                    {
                        MessageBox.Show("Hiba történt az időadatok törlése közben!" + Environment.NewLine + _errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }                }
            }
        }
        /// <summary>
        /// After confirmation it deletes the month's records, creates them again and calls
        /// SzfejSetHibas for the month; a SzfejSetHibas failure is reported but the grid is still
        /// reloaded.
        /// </summary>
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            string _errormess = string.Empty;
            if (MessageBox.Show("Ha frissíti az időadatokat a program újra genarálja azokat a törvényes munkaidő naptár és a tartós távollét adatok alapján, így az Ön által rögzített időadatokelvesznek." + Environment.NewLine + "Biztosan szeretné újra generálni az időadatokat?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                // Törlöm az időadatokat, de csak ha nincs számfejtés és pótlék
                if (dbclient.IdoadatHonapTorol(m_DolgAlkRecord.DolgAlkId, m_KivalasztottEv, m_KivalasztottHonap,ref _errormess))
                {
                    if (dbclient.IdoadatHonapLetrehoz(m_DolgAlkRecord.DolgAlkId, m_KivalasztottEv, m_KivalasztottHonap, 1, m_DolgAlkRecord.Hetiora == null ? (short)0 : m_DolgAlkRecord.Hetiora.Value, ref _errormess))
                    {
                        if (!dbclient.SzfejSetHibas(m_DolgAlkRecord.DolgAlkId, m_KivalasztottEv, m_KivalasztottHonap, 1, ref _errormess))
                        {
                            MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + _errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                        LoadDataToIdoadatGrid();
                        LoadDataToSzabtipGrid();
                        IdokeretOssz.IdoadatOsszegez();
                        IdokeretHonap.IdoadatOsszegez();
                    }
                    else
                    {
                        MessageBox.Show("Hiba történt az időadatok létrehozása közben!" + Environment.NewLine + _errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
                else
                {
                    MessageBox.Show("Hiba történt az időadatok törlése közben!" + Environment.NewLine + _errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }
        /// <summary>
        /// Steps back through the KivalasztottHonap setter, so the full reload runs; January is
        /// left unchanged.
        /// </summary>
        private void ElozoHonapButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_KivalasztottHonap != 1)
            {
                KivalasztottHonap -= 1;
            }
        }
        /// <summary>
        /// Steps forward through the setter; December is left unchanged.
        /// </summary>
        private void KovetkezoHonapButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_KivalasztottHonap != 12)
            {
                KivalasztottHonap += 1;
            }
        }

        public DateTime KeretKezd
        {
            get
            {
                return m_KeretKezd;
            }
            set
            {
                if (m_KeretKezd == value) return;
                m_KeretKezd = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KeretKezd"));
                }
            }
        }
        public DateTime KeretVeg
        {
            get
            {
                return m_KeretVeg;
            }
            set
            {
                if (m_KeretVeg == value) return;
                m_KeretVeg = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KeretVeg"));
                }
            }
        }
        /// <summary>
        /// Bound to switch the UI between viewing and editing; it raises PropertyChanged only on a
        /// real change.
        /// </summary>
        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            set
            {
                if (m_InEditMode == value) return;
                m_InEditMode = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("InEditMode"));
                }
            }
        }
        private void HonapCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        #endregion
        #region Public query metodusok
        /// <summary>
        /// Always the default view of m_Idoadats, so each reload gets the same view instance back.
        /// </summary>
        public ICollectionView IdoadatRecords
        {
            get { return m_IdoadatsView; }
            set
            {
                m_IdoadatsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IdoadatRecords"));
                }
            }
        }
        /// <summary>
        /// Default view of the caller's frame collection; its filter is set by KeretErtekBeallit
        /// and cleared in Window_Closed.
        /// </summary>
        public ICollectionView KeretekEvbenRecords
        {
            get { return m_KeretekEvbenView; }
            set
            {
                m_KeretekEvbenView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KeretekEvbenRecords"));
                }
            }
        }
        /// <summary>
        /// Builds the side list from the other months' leave data, skipping types whose KivehetoNap
        /// minus KivettNap is exactly zero. For each kept type the month's Teny rows of kind 4 with
        /// that code are added to KivettNap. A type whose stored figures already go negative, e.g.
        /// KivehetoNap 20 and KivettNap 22, gets the "!" mark and a message with both numbers.
        /// </summary>
        private void LoadDataToSzabtipGrid()
        {
            m_Szabtips.Clear();
            foreach (var sz in m_nemahonapbankivettszabadsagok)
            {
                if (sz.KivehetoNap - sz.KivettNap != 0)
                {
                    EditableSzabtipRecord m_temprecord = new EditableSzabtipRecord(dbclient, new Szabtip() { szabtip_azon = sz.SzabtipAzon, szabtip_megnev = sz.SzabtipNev, szabtip_arfix = sz.ArFix });
                    m_temprecord.KivehetoNap = sz.KivehetoNap;
                    m_temprecord.KivettNap = sz.KivettNap;
                    int idvKivett = 0;
                    // During construction this runs before m_Idoadats exists, so no days of the
                    // current month are added then.
                    if (m_Idoadats != null)
                    {
                        idvKivett = m_Idoadats.Where(h => h.TenyFajta == 4 && h.TenySzabtipKod == sz.SzabtipAzon).Count();
                    }
                    m_temprecord.KivettNap += idvKivett;
                    if (sz.KivehetoNap - sz.KivettNap < 0)
                    {
                        m_temprecord.Hibajel = "!";
                        m_temprecord.Hibauz = "Kivehető napok száma: " + sz.KivehetoNap.ToString() + " Kivett napok száma:" + sz.KivettNap.ToString();
                    }
                    m_Szabtips.Add(m_temprecord);
                }
            }
            SzabtipRecords = CollectionViewSource.GetDefaultView(m_Szabtips);
            // Sorted by name, and the current item moved to the first row.
            SzabtipRecords.SortDescriptions.Add(new SortDescription("SzabtipMegnev", ListSortDirection.Ascending));
            SzabtipRecords.Refresh();
            SzabtipRecords.MoveCurrentToFirst();
        }
        /// <summary>
        /// Replaces the rows with the provider's records for the employment and month, wrapping
        /// each with the weekly hours (0 when null). It returns early while the collection does not
        /// exist yet, which happens during construction.
        /// </summary>
        private void LoadDataToIdoadatGrid()
        {
            if (m_Idoadats == null) return;
            // The wait cursor covers the database call and is reset once the view is refreshed.
            Mouse.OverrideCursor = Cursors.Wait;
            m_Idoadats.Clear();
            List<Idoadat> _temp = dbclient.GetAllIdoadat(DolgAlkRecord.DolgAlkId, m_KivalasztottEv, m_KivalasztottHonap, 1);
            foreach (Idoadat idorec in _temp)
            {
                EditableKeretesIdoadatRecord neweleadat = new EditableKeretesIdoadatRecord(dbclient,idorec,DolgAlkRecord.Hetiora == null ? (short)0 : DolgAlkRecord.Hetiora.Value);
                m_Idoadats.Add(neweleadat);
            }
            IdoadatRecords = CollectionViewSource.GetDefaultView(m_Idoadats);
            IdoadatRecords.Refresh();
            Mouse.OverrideCursor = null;
            if (PropertyChanged != null)
            {
                // The row count may have changed, so bindings on HonapNemLetezik are told to
                // re-read it.
                PropertyChanged(this, new PropertyChangedEventArgs("HonapNemLetezik"));
            }
        }
        /// <summary>
        /// Leaves edit mode and rolls every row back to the state saved by BeginEdit in
        /// ModositButton_Click, then rebuilds the leave list because reverted codes change its
        /// counts.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            InEditMode = false;
            foreach (EditableKeretesIdoadatRecord item in IdoadatRecords)
            {
                item.CancelEdit();
            }
            LoadDataToSzabtipGrid();
        }
        /// <summary>
        /// Saves each row, then syncs that day's supplement hours with the database by jogcimkod:
        /// entries whose hours changed are written with 1, entries missing from the row are sent
        /// with 2, and row entries new to the database with 0. Example: database A 2h and B 1h, row
        /// A 3h and C 1h, so A is updated, B removed and C added.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            InEditMode = false;
            String _errormess = String.Empty;
            bool valhiba = false;
            bool kellhelyiertek = false;
            foreach (EditableKeretesIdoadatRecord item in IdoadatRecords)
            {
                // Set for every row, so SzfejSetHibas is called whenever the grid has at least one
                // row.
                kellhelyiertek = true;
                if (!dbclient.IdoadatMuv(item.Record, 1, ref _errormess))
                {
                    valhiba = true;
                }
                //Módosítom a pótlélórákat. Ehhez arra van szükség, hogy előbb letöltsem az adatbázisból a jelenléf állapotot.
                List<Idopotlek> dbpotlek = dbclient.GetIdopotlekForDolgAlkDatum(item.DolgAlkId, item.Datum);
                List<string> letezoJogcim = dbpotlek.Select(p => p.jogcimkod).ToList();
                foreach (Idopotlek dp in dbpotlek)
                {
                    bool voltabenne = false;

                    foreach (Idopotlek potitem in item.Potlekok)
                    {
                        if (potitem.jogcimkod == dp.jogcimkod)
                        {
                            voltabenne = true;
                            if (dp.potlek_ora != potitem.potlek_ora)
                            {
                                dp.potlek_ora = potitem.potlek_ora;
                                kellhelyiertek = true;
                                if (!dbclient.IdopotlekMuv(dp, 1, ref _errormess))
                                {
                                    valhiba = true;
                                }
                            }

                        }
                    }
                    if (!voltabenne)
                    {
                        //Ezt töröltnem kell, mert nem maradt a panelon
                        //így ez most törlődik-
                        kellhelyiertek = true;
                        if (!dbclient.IdopotlekMuv(dp, 2,ref _errormess))
                        {
                            valhiba = true;
                        }

                    }

                }
                foreach (Idopotlek potitem in item.Potlekok)
                {
                    if (!letezoJogcim.Contains(potitem.jogcimkod))
                    {
                        kellhelyiertek = true;
                        //Ez új pótlék óra, hozzáadom
                        if (!dbclient.IdopotlekMuv(potitem, 0, ref _errormess))
                        {
                            valhiba = true;
                        }
                    }

                }
                // Commits the row's edit so a later CancelEdit does not roll back to the old
                // values.
                item.EndEdit();
            }
            // One message for all failures, showing the text the provider last left in _errormess.
            if (valhiba)
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + _errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            if (kellhelyiertek)
            {
                if (!dbclient.SzfejSetHibas(m_DolgAlkRecord.DolgAlkId, m_KivalasztottEv, m_KivalasztottHonap, 1, ref _errormess))
                {
                    MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + _errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            // Leave list and the frame's period and month totals are recalculated after saving.
            LoadDataToSzabtipGrid();
            IdokeretOssz.IdoadatOsszegez();
            IdokeretHonap.IdoadatOsszegez();
        }

        /// <summary>
        /// Setting DialogResult closes the window; this works only when it was opened with
        /// ShowDialog.
        /// </summary>
        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
        /// <summary>
        /// Puts every row into edit mode and calls BeginEdit so Megsem can restore the values; then
        /// it moves keyboard focus into the current row, when its container has been generated.
        /// </summary>
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            InEditMode = true;
            foreach (EditableKeretesIdoadatRecord item in IdoadatRecords)
            {
                item.InEditMode = m_InEditMode;
                item.BeginEdit();
            }
            if (IdoadatRecords.CurrentItem != null)
            {
                DataGridRow row = (DataGridRow)NapokDataGrid.ItemContainerGenerator.ContainerFromItem(IdoadatRecords.CurrentItem);
                if (row != null) row.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            }
        }

        /// <summary>
        /// Before overwriting the Teny fields with the Terv fields, each leave type of the picker
        /// is checked as KivehetoNap minus KivettNap plus k minus t, where k is this month's Teny
        /// days and t its Terv days of that type. Example: 10, 8, k 2, t 5 give minus 1, so the
        /// user is asked. Cancelling on any such type stops the whole copy.
        /// </summary>
        private void TervTenyButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Ha elindítja ezt a műveletet, az eddig rögzített tény adatok elvesznek. Folytatja?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                bool szhiba = false;
                HonapbanKivettSzamol();
                HonapbanTervezettSzamol();
                foreach (EditableSzabtipRecord szt in szabtipwind.SzabtipRecords)
                {
                    int k = m_honapbankivettszabadsagok.Where(sz => sz.SzabtipAzon == szt.SzabtipAzon).Select(sz => sz.KivettNap).FirstOrDefault();
                    int t = m_honapbantervezettszabadsagok.Where(sz => sz.SzabtipAzon == szt.SzabtipAzon).Select(sz => sz.KivettNap).FirstOrDefault();
                    if (szt.KivehetoNap-szt.KivettNap+k-t<0)
                    {
                        if (MessageBox.Show("A(z) " + szt.SzabtipMegnev + " az eddig kivett és a tervezett szabadság napok száma meghaladja az összesen kivehetőt. Folytatja a tervadatok áttöltését a ténybe?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                        {
                            szhiba = true;
                        }
                    }
                }
                if (!szhiba)
                {
                    // The copy takes kind, time code, leave code, fiztav and hours; nothing is
                    // saved until TarolButton_Click.
                    foreach (EditableKeretesIdoadatRecord idv in IdoadatRecords)
                    {
                        idv.TenyFajta = idv.TervFajta;
                        idv.TenyTbKod = idv.TervTbKod;
                        idv.TenySzabtipKod = idv.TervSzabtipKod;
                        idv.TenyFiztav = idv.TervFiztav;
                        idv.Tenyora = idv.Tervora;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the fields of the first selected row into a new template record and marks every
        /// selected row with Selected. The template goes to the bulk edit dialog, whose result is
        /// later applied to all marked rows.
        /// </summary>
        private void KijelModositButton_Click(object sender, RoutedEventArgs e)
        {
            Idoadat kivalasztott = null;
            foreach (EditableKeretesIdoadatRecord item in NapokDataGrid.SelectedItems)
            {
                if (kivalasztott == null) kivalasztott = new Idoadat()
                {
                    allasidonormal = item.Record.allasidonormal,
                    allasido0 = item.Record.allasido0,
                    allasidoegy = item.Record.allasidoegy,
                    datum = item.Record.datum,
                    dolg_alk_id = item.Record.dolg_alk_id,
                    hianyzas = item.Record.hianyzas,
                    idotipus = item.Record.idotipus,
                    potlek100 = item.Record.potlek100,
                    potlek50 = item.Record.potlek50,
                    tenyfajta = item.Record.tenyfajta,
                    tenyfiztav = item.Record.tenyfiztav,
                    tenyora = item.Record.tenyora,
                    tenyszabtipkod = item.Record.tenyszabtipkod,
                    tenytbkod = item.Record.tenytbkod,
                    tervfajta = item.Record.tervfajta,
                    tervfiztav = item.Record.tervfiztav,
                    tervora = item.Record.tervora,
                    tervszabtipkod = item.Record.tervszabtipkod,
                    tervtbkod = item.Record.tervtbkod,
                    tulmunka = item.Record.tulmunka,
                    tulora100 = item.Record.tulora100,
                    tulora50 = item.Record.tulora50,
                    vasarnapipotlek = item.Record.vasarnapipotlek
                };
                item.Selected = true;
            }
            if (kivalasztott != null)
            {
                BekerPopupMegjel(kivalasztott);
            }
            else
            {
                MessageBox.Show("Nincs kijelölt nap!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        /// <summary>
        /// Recounts this month's Teny leave for the dialog and tells it how many days are marked.
        /// </summary>
        private void BekerPopupMegjel(Idoadat idorec)
        {
            HonapbanKivettSzamol();
            EditableKeretesIdoadatRecord keretesbe = new EditableKeretesIdoadatRecord(dbclient, idorec, DolgAlkRecord.Hetiora == null ? (short)0 : DolgAlkRecord.Hetiora.Value);
            keretesbe.KijeloltNap = m_Idoadats.Where(k => k.Selected).Count();
            KeretesIdoadatPopup _popup = new KeretesIdoadatPopup(dbclient, keretesbe, m_honapbankivettszabadsagok);
            _popup.Owner = this;
            _popup.WindowTitle = "Munkaidőkeretes időaadatok karbantartása";
            _popup.Closed += KeretesIdoadatPopup_Closed;
            _popup.ShowDialog();
        }
        /// <summary>
        /// On OK, each marked row is unmarked and receives the dialog's field values. Its
        /// supplements are rebuilt as new objects carrying that row's employment and date, so days
        /// never share supplement instances. On cancel the marks are only cleared. In both cases
        /// the grid regains focus and the leave list is rebuilt.
        /// </summary>
        private void KeretesIdoadatPopup_Closed(object sender, EventArgs e)
        {
            KeretesIdoadatPopup _popup = sender as KeretesIdoadatPopup;
            if (_popup != null)
            {
                _popup.Closed -= KeretesIdoadatPopup_Closed;
                if (_popup.DialogResult.HasValue && _popup.DialogResult.Value)
                {
                    Idoadat kivalir = _popup.KeretesIdoadatRecord.Record;
                    foreach (EditableKeretesIdoadatRecord idorec in IdoadatRecords)
                    {
                        if (idorec.Selected)
                        {
                            // kijeloitések kapcsolást megszüntetjük
                            idorec.Selected = false;
                            // Átadom a kiválasztott adatoknak
                            idorec.TervFajta = kivalir.tervfajta;
                            idorec.Tervora = kivalir.tervora;
                            idorec.TervTbKod = kivalir.tervtbkod;
                            idorec.TervSzabtipKod = kivalir.tervszabtipkod;
                            idorec.TenyFajta = (Int16)kivalir.tenyfajta;
                            idorec.Tenyora = kivalir.tenyora;
                            idorec.TenyTbKod = kivalir.tenytbkod;
                            idorec.TenySzabtipKod = kivalir.tenyszabtipkod;
                            idorec.Tulmunka = kivalir.tulmunka;
                            idorec.Tulora100 = kivalir.tulora100;
                            idorec.Tulora50 = kivalir.tulora50;
                            idorec.Allasido = kivalir.allasidonormal;
                            idorec.Allasido0 = kivalir.allasido0;
                            idorec.AllasidoEgy = kivalir.allasidoegy;
                            idorec.TervFiztav = kivalir.tervfiztav;
                            idorec.TenyFiztav = kivalir.tenyfiztav;
                            idorec.Hianyzas = kivalir.hianyzas;
                            idorec.Potlekok.Clear();
                            foreach (Idopotlek potitem in _popup.KeretesIdoadatRecord.Potlekok)
                            {
                                Idopotlek ujpotlek = new Idopotlek();
                                ujpotlek.dolg_alk_id = idorec.DolgAlkId;
                                ujpotlek.datum = idorec.Datum;
                                ujpotlek.jogcimkod = potitem.jogcimkod;
                                ujpotlek.potlek_ora = potitem.potlek_ora;
                                idorec.Potlekok.Add(ujpotlek);
                            }
                        }
                    }
                    // Refresh makes the grid show the values that were just written to all marked
                    // rows.
                    IdoadatRecords.Refresh();
                }
                else
                {
                    foreach (EditableKeretesIdoadatRecord idorec in m_Idoadats) idorec.Selected = false;
                }
            }
            NapokDataGrid.Focus();
            LoadDataToSzabtipGrid();
        }
        #endregion
        private void NoPopup_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            IdokodPopupVisible = false;
            SzabtipPopupVisible = false;
            FiztavPopupVisible = false;
        }
        /// <summary>
        /// Drives whether saving is allowed; false while any validation error is pending.
        /// </summary>
        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }
        /// <summary>
        /// Adds one for each Added error and subtracts one for each removal; e.g. two added and one
        /// removed leaves 1, so Tarolhat stays false.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
        }
        /// <summary>
        /// Opens the supplement editor modally for the current row, passing its date and supplement
        /// list.
        /// </summary>
        private void PotlekButton_Click(object sender, RoutedEventArgs e)
        {
            IdoPotlekPopup _popup = new IdoPotlekPopup(dbclient, m_DolgAlkRecord.DolgAlkId, ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem).Datum, ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem).Potlekok);
            _popup.WindowTitle = "Pótlék órák - " + ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem).Datum.ToString("yyyy.MM.dd");
            _popup.Owner = this;
            _popup.Closed += IdoPotlekPopup_Closed;
            _popup.ShowDialog();
        }
        /// <summary>
        /// Replaces the current row's supplement list with the popup's records, disposes the popup
        /// and recalculates the row's supplement hours.
        /// </summary>
        private void IdoPotlekPopup_Closed(object sender, EventArgs e)
        {
            IdoPotlekPopup _popup = sender as IdoPotlekPopup;
            if (_popup != null)
            {
                _popup.Closed -= IdoPotlekPopup_Closed;
                // Itt történik a visszamásolás
                ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem).Potlekok.Clear();
                foreach (EditableIdoadatPotlekRecord potrec in _popup.IdoPotlekRecords)
                {
                    ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem).Potlekok.Add(potrec.Record);
                }
                // Le kell zárni a popupot
                if (_popup != null)
                {
                    ((IDisposable)_popup).Dispose();
                }
                ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem).PotlekoraSzamol();
            }
        }
        /// <summary>
        /// Removes the period filter from the shared default view so other views of the caller's
        /// collection show all periods again.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            KeretekEvbenRecords.Filter = null;
        }
        /// <summary>
        /// Opens the hour-entry dialog for the current row's date; the effect is read back in
        /// euorawin_Closed.
        /// </summary>
        private void EUOraButton_Click(object sender, RoutedEventArgs e)
        {
            EUOraBekerPopup _popup = new EUOraBekerPopup(dbclient, m_DolgAlkRecord.DolgAlkId, ((EditableKeretesIdoadatRecord)IdoadatRecords.CurrentItem).Datum, false);
            _popup.WindowTitle = "Külföldi minimál béres órák rögzítése ";
            _popup.Owner = this;
            _popup.Closed += euorawin_Closed;
            _popup.ShowDialog();
        }
        /// <summary>
        /// Re-queries the database for every day of the month, one call per row, and resets each
        /// row's VanEUOra flag.
        /// </summary>
        private void euorawin_Closed(object sender, EventArgs e)
        {
            foreach (var item in m_Idoadats)
            {
                item.VanEUOra = dbclient.EUOraLetezik(m_DolgAlkRecord.DolgAlkId, item.Datum);
            }
        }

        /// <summary>
        /// Alt shortcuts for the buttons; while Alt is held, WPF reports the pressed key in
        /// SystemKey rather than Key. Each shortcut fires only when its button is enabled, and
        /// Alt+T also requires Tarolhat. The N, O, P, Q and U cases do nothing.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (TarolButton.IsEnabled)
                        {
                            if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, TarolButton));
                        }
                        break;
                    case Key.S:
                        if (MegsemButton.IsEnabled)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, MegsemButton));
                        }
                        break;
                    case Key.B:
                        if (BezarButton.IsEnabled) BezarButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, BezarButton));
                        break;
                    case Key.L:
                        if (LetrehozButton.IsEnabled) LetrehozButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, LetrehozButton));
                        break;
                    case Key.R:
                        if (TorolButton.IsEnabled) TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, TorolButton));
                        break;
                    case Key.F:
                        if (FrissitButton.IsEnabled) FrissitButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, FrissitButton));
                        break;
                    case Key.M:
                        if (ModositButton.IsEnabled) ModositButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, ModositButton));
                        break;
                    case Key.V:
                        if (TervTenyButton.IsEnabled) TervTenyButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, TervTenyButton));
                        break;
                    case Key.K:
                        if (KijelModositButton.IsEnabled) KijelModositButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, KijelModositButton));
                        break;
                    case Key.N:
                        break;
                    case Key.O:
                        break;
                    case Key.P:
                        break;
                    case Key.Q:
                        break;
                    case Key.U:
                        break;
                }
            }
        }

        /// <summary>
        /// The Teny kind decides whether a day counts as leave, so the side list is rebuilt when
        /// the combo loses focus.
        /// </summary>
        private void TenyFajtaCombo_LostFocus(object sender, RoutedEventArgs e)
        {
            LoadDataToSzabtipGrid();
        }
    }
}
