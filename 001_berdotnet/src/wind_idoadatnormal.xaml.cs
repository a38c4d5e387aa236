/*
 * Shows one employment record's time data for a chosen month as a calendar laid out week by week,
 * lets the user edit days, create, delete or regenerate the month, and shows totals per day
 * category. The constructor stores the data provider and the employment record, then sets the
 * month and the year; the year setter reloads the leave-type list. HonapBetolt rebuilds the day
 * controls from the provider's Idoadat rows and fills m_Naptars, which every summary getter
 * recounts on each read. Mouse handlers mark days Selected and open PopupIdoadatNaptipus on a copy
 * of one day's record. PopupNapTipus_Closed then writes the result to every selected day, syncs
 * its supplement rows and raises PropertyChanged by name so the totals refresh.
 */
using berdotnet.ProgressDialog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_idoadatNormal.xaml
    /// </summary>
    public partial class wind_idoadatNormal : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised by hand with literal property names. A name must match its property exactly, or
        /// bound totals stay stale after the day list changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Built from the current UI culture's LCID. The constructor builds it again and takes its
        /// Calendar into sysCal, which HonapBetolt uses to count the days of the selected month.
        /// </summary>
        private CultureInfo _cultureInfo = new CultureInfo(CultureInfo.CurrentUICulture.LCID);
        /// <summary>
        /// Data provider passed to the constructor. Nearly every getter and handler queries it, so
        /// it must be set before any property that reads it is evaluated.
        /// </summary>
        private berdataprovider dbclient = null;
        /// <summary>
        /// Backing field for the selected month, 1 to 12. Most handlers read the field directly
        /// instead of the property.
        /// </summary>
        private short m_KivalasztottHonap;
        private int m_KivalasztottEv;
        /// <summary>
        /// Editable record created in the constructor with the weekly hours and exposed read-only
        /// through NapRecord. It is separate from the per-day records in m_Naptars.
        /// </summary>
        private EditableIdoadatRecord m_NapRecord = null;
        /// <summary>
        /// Anchor day for a mouse selection. Set on left button down, used on release as the
        /// reference for planned hours and as the record copied into the popup. Reset to null when
        /// the popup closes or when a group edit is refused.
        /// </summary>
        private EditableIdoadatRecord m_ElsoKijelolt = null;
        /// <summary>
        /// Calendar of _cultureInfo, used only for GetDaysInMonth of the selected year and month.
        /// </summary>
        private System.Globalization.Calendar sysCal;
        /// <summary>
        /// Employment record whose time data is shown. Its DolgAlkId keys every provider call, and
        /// its nullable Hetiora is turned into the weekly hours passed to new records.
        /// </summary>
        private EditableDolgAlkRecord m_Dolgalk = null;
        private bool m_SzamfejtesbolHivtak = false;


        /// <summary>
        /// Day records for the selected month, one per Idoadat row returned by GetAllIdoadat.
        /// HonapBetolt clears and refills it, and every count and hour total below is a fresh LINQ
        /// query over it.
        /// </summary>
        private ObservableCollection<EditableIdoadatRecord> m_Naptars = null;


        /// <summary>
        /// Leave types with a nonzero remaining balance, rebuilt by LoadDataToGrid and shown
        /// through SzabtipRecords.
        /// </summary>
        private ObservableCollection<EditableSzabtipRecord> m_Szabtips = null;

        private ICollectionView m_SzabtipsView = null;
        /// <summary>
        /// Sorted default view over m_Szabtips. LoadDataToGrid replaces it on each reload, and the
        /// setter raises a notification so bindings pick up the new view.
        /// </summary>
        public ICollectionView SzabtipRecords
        {
            get { return m_SzabtipsView; }
            set
            {
                m_SzabtipsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzabtipRecords"));
                }
            }
        }


        /// <summary>
        /// Flag that notifies only on an actual change. Nothing in this control reads it apart from
        /// its own getter.
        /// </summary>
        public bool SzamfejtesbolHivtak
        {
            get { return m_SzamfejtesbolHivtak; }
            set
            {
                if (m_SzamfejtesbolHivtak == value) return;
                m_SzamfejtesbolHivtak = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzamfejtesbolHivtak"));
                }
            }
        }

        /// <summary>
        /// Month code table shared through prgvar. ElozoHonapNev and KovetkezoHonapNev look month
        /// names up in it by Kod.
        /// </summary>
        public static ObservableCollection<KodTablaClass> Honapok
        {
            get { return prgvar.Honapok; }
        }

        /// <summary>
        /// Changing the month raises notifications for the neighbour month names, every day count
        /// and hour total, and HonapNemLetezik, because all of them depend on the selected month.
        /// Unlike the year setter, it does not reload data itself.
        /// </summary>
        public short KivalasztottHonap
        {
            get { return m_KivalasztottHonap; }
            set
            {
                if (m_KivalasztottHonap == value) return;
                m_KivalasztottHonap = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KivalasztottHonap"));
                    PropertyChanged(this, new PropertyChangedEventArgs("ElozoHonapNev"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KovetkezoHonapNev"));
                    PropertyChanged(this, new PropertyChangedEventArgs("LedolgOra"));
                    PropertyChanged(this, new PropertyChangedEventArgs("MunkaNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("PihenoNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("MunkaszunetiNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("SzabadNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("SzabadsagNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KiesoNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("FizetettTavolletNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("NemDolgozikNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("IskolaNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("IskolaSzunetNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("GyakorlatUnnepNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("HonapNemLetezik"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KikuldetesNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KikuldetesOra"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanKikuldetes"));
                    PropertyChanged(this, new PropertyChangedEventArgs("HomeOfficeNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("HomeOfficeOra"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanHomeOffice"));
                }
            }
        }

        /// <summary>
        /// True only when the employment record's AlkAzon equals "X". m_Dolgalk must be non-null
        /// when this is read.
        /// </summary>
        public bool KellIskola
        {
            get { return m_Dolgalk.AlkAzon == "X"; }
        }

        /// <summary>
        /// Each of the brush properties below passes through a prgvar brush so the XAML can bind
        /// day colours through this control's DataContext. The constructor calls
        /// prgvar.NapszinAllit after the month and year are set.
        /// </summary>
        public SolidColorBrush MunkanapSzin
        {
            get
            {
                return prgvar.MunkanapSzin;
            }
        }

        public SolidColorBrush KikuldetesSzin
        {
            get
            {
                return prgvar.KikuldetesSzin;
            }
        }

        public SolidColorBrush HomeOfficeSzin
        {
            get
            {
                return prgvar.HomeOfficeSzin;
            }
        }

        public SolidColorBrush PihenonapSzin
        {
            get
            {
                return prgvar.PihenonapSzin;
            }
        }

        public SolidColorBrush MunkaszunetinapSzin
        {
            get
            {
                return prgvar.MunkaszunetinapSzin;
            }
        }

        public SolidColorBrush SzabadnapSzin
        {
            get
            {
                return prgvar.SzabadnapSzin;
            }
        }

        public SolidColorBrush SzabadsagSzin
        {
            get
            {
                return prgvar.SzabadsagSzin;
            }
        }

        public SolidColorBrush KiesoidoSzin
        {
            get
            {
                return prgvar.KiesoidoSzin;
            }
        }

        public SolidColorBrush FizetettTavolletSzin
        {
            get
            {
                return prgvar.FizetettTavolletSzin;
            }
        }

        public SolidColorBrush NemDolgozikSzin
        {
            get
            {
                return prgvar.NemdolgozikSzin;
            }
        }

        public SolidColorBrush IskolaSzin
        {
            get
            {
                return prgvar.IskolaSzin;
            }
        }

        public SolidColorBrush IskolaSzunetSzin
        {
            get
            {
                return prgvar.IskolaSzunetSzin;
            }
        }

        public SolidColorBrush GyakorlatUnnepSzin
        {
            get
            {
                return prgvar.GyakorlatUnnepSzin;
            }
        }

        /// <summary>
        /// Queries the provider on every read: true when IdoadatExist reports no time data for this
        /// employment record in the selected year and month, with 0 as the last argument, as in the
        /// other month calls in this control.
        /// </summary>
        public bool HonapNemLetezik
        {
            get
            {
                return (!dbclient.IdoadatExist(m_Dolgalk.DolgAlkId, m_KivalasztottEv, m_KivalasztottHonap, 0));
            }
        }

        public EditableIdoadatRecord NapRecord
        {
            get { return m_NapRecord; }
        }

        /// <summary>
        /// Changing the year raises notifications for the totals and HonapNemLetezik, then calls
        /// LoadDataToGrid, because leave balances are fetched per year. An equal value returns
        /// early and reloads nothing.
        /// </summary>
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
                    PropertyChanged(this, new PropertyChangedEventArgs("LedolgOra"));
                    PropertyChanged(this, new PropertyChangedEventArgs("MunkaNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("PihenoNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("MunkaszunetiNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("SzabadNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("SzabadsagNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KiesoNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("FizetettTavolletNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("IskolaNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("IskolaSzunetNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("GyakorlatUnnepNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KikuldetesNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KikuldetesOra"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanKikuldetes"));
                    PropertyChanged(this, new PropertyChangedEventArgs("HomeOfficeNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("HomeOfficeOra"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanHomeOffice"));
                    PropertyChanged(this, new PropertyChangedEventArgs("HonapNemLetezik"));
                }
                LoadDataToGrid();
            }
        }

        /// <summary>
        /// Previous month's name for the back button. January wraps to code 12. Example: month 1
        /// looks up Kod 12 and returns the arrow followed by that name. If no Kod matches, only the
        /// arrow and spaces are returned.
        /// </summary>
        public string ElozoHonapNev
        {
            get
            {
                string _honapnev = "";
                int _honapszam = 0;
                if (m_KivalasztottHonap == 1) _honapszam = 12; else _honapszam = m_KivalasztottHonap - 1;
                foreach (var _h in prgvar.Honapok)
                {
                    if (_h.Kod == _honapszam)
                    {
                        _honapnev = _h.Nev;
                        break;
                    }
                }
                return "◄   " + _honapnev;
            }
        }

        /// <summary>
        /// Next month's name for the forward button. December wraps to code 1, and an unmatched
        /// code leaves only the spaces and arrow.
        /// </summary>
        public string KovetkezoHonapNev
        {
            get
            {
                string _honapnev = "";
                int _honapszam = 0;
                if (m_KivalasztottHonap == 12) _honapszam = 1; else _honapszam = m_KivalasztottHonap + 1;
                foreach (var _h in prgvar.Honapok)
                {
                    if (_h.Kod == _honapszam)
                    {
                        _honapnev = _h.Nev;
                        break;
                    }
                }
                return _honapnev + "   ►";
            }
        }

        /// <summary>
        /// Sums Tenyora over days whose TenyFajta is 0, 11 or 12, so days counted separately as 11
        /// or 12 are also part of this total. Example: 20 days of type 0 and 2 of type 12, each
        /// with 8 hours, give 176 here, 22 in MunkaNapok and 16 in HomeOfficeOra. Returns 0 before
        /// m_Naptars exists.
        /// </summary>
        public Decimal LedolgOra
        {
            get
            {
                if (m_Naptars == null) return 0;
                return m_Naptars.Cast<EditableIdoadatRecord>().Where(n => n.TenyFajta == 0 || n.TenyFajta == 11 || n.TenyFajta == 12).Select(n => n.Tenyora).Sum();
            }
        }

        /// <summary>
        /// Counts the same three TenyFajta values that LedolgOra sums, so both totals change
        /// together if that set is edited.
        /// </summary>
        public int MunkaNapok
        {
            get
            {
                if (m_Naptars == null) return 0;
                return m_Naptars.Cast<EditableIdoadatRecord>().Where(n => n.TenyFajta == 0 || n.TenyFajta == 11 || n.TenyFajta == 12).Count();
            }
        }

        /// <summary>
        /// True when at least one day has TenyFajta 11. KikuldetesNapok and KikuldetesOra count and
        /// sum the same days.
        /// </summary>
        public bool VanKikuldetes
        {
            get
            {
                if (m_Naptars == null) return false;
                return (m_Naptars.Cast<EditableIdoadatRecord>().Where(n => n.TenyFajta == 11).Count() > 0);
            }
        }

        public int KikuldetesNapok
        {
            get
            {
                if (m_Naptars == null) return 0;
                return m_Naptars.Cast<EditableIdoadatRecord>().Where(n => n.TenyFajta == 11).Count();
            }
        }

        public Decimal KikuldetesOra
        {
            get
            {
                if (m_Naptars == null) return 0;
                return m_Naptars.Cast<EditableIdoadatRecord>().Where(n => n.TenyFajta == 11).Select(n => n.Tenyora).Sum();
            }
        }


        /// <summary>
        /// True when at least one day has TenyFajta 12. HomeOfficeNapok and HomeOfficeOra count and
        /// sum the same days.
        /// </summary>
        public bool VanHomeOffice
        {
            get
            {
                if (m_Naptars == null) return false;
                return (m_Naptars.Cast<EditableIdoadatRecord>().Where(n => n.TenyFajta == 12).Count() > 0);
            }
        }

        public int HomeOfficeNapok
        {
            get
            {
                if (m_Naptars == null) return 0;
                return m_Naptars.Cast<EditableIdoadatRecord>().Where(n => n.TenyFajta == 12).Count();
            }
        }

        public Decimal HomeOfficeOra
        {
            get
            {
                if (m_Naptars == null) return 0;
                return m_Naptars.Cast<EditableIdoadatRecord>().Where(n => n.TenyFajta == 12).Select(n => n.Tenyora).Sum();
            }
        }

        /// <summary>
        /// Each single-category count from here down filters m_Naptars on one TenyFajta value (1 to
        /// 10), returns 0 when the list is null, and is rerun on every read.
        /// </summary>
        public int PihenoNapok
        {
            get
            {
                if (m_Naptars == null) return 0;
                return m_Naptars.Cast<EditableIdoadatRecord>().Where(n => n.TenyFajta == 1).Count();
            }
        }

        public int MunkaszunetiNapok
        {
            get
            {
                if (m_Naptars == null) return 0;
                return m_Naptars.Cast<EditableIdoadatRecord>().Where(n => n.TenyFajta == 3).Count();
            }
        }

        public int SzabadNapok
        {
            get
            {
                if (m_Naptars == null) return 0;
                return m_Naptars.Cast<EditableIdoadatRecord>().Where(n => n.TenyFajta == 2).Count();
            }
        }

        public int SzabadsagNapok
        {
            get
            {
                if (m_Naptars == null) return 0;
                return m_Naptars.Cast<EditableIdoadatRecord>().Where(n => n.TenyFajta == 4).Count();
            }
        }

        public int FizetettTavolletNapok
        {
            get
            {
                if (m_Naptars == null) return 0;
                return m_Naptars.Cast<EditableIdoadatRecord>().Where(n => n.TenyFajta == 5).Count();
            }
        }

        public int KiesoNapok
        {
            get
            {
                if (m_Naptars == null) return 0;
                return m_Naptars.Cast<EditableIdoadatRecord>().Where(n => n.TenyFajta == 6).Count();
            }
        }


        /// <summary>
        /// Type 7 is the value HonapBetolt leaves without mouse handlers, so these days are counted
        /// but cannot be selected or edited.
        /// </summary>
        public int NemDolgozikNapok
        {
            get
            {
                if (m_Naptars == null) return 0;
                return m_Naptars.Cast<EditableIdoadatRecord>().Where(n => n.TenyFajta == 7).Count();
            }
        }

        public int IskolaNapok
        {
            get
            {
                if (m_Naptars == null) return 0;
                return m_Naptars.Cast<EditableIdoadatRecord>().Where(n => n.TenyFajta == 8).Count();
            }
        }

        public int IskolaSzunetNapok
        {
            get
            {
                if (m_Naptars == null) return 0;
                return m_Naptars.Cast<EditableIdoadatRecord>().Where(n => n.TenyFajta == 9).Count();
            }
        }

        public int GyakorlatUnnepNapok
        {
            get
            {
                if (m_Naptars == null) return 0;
                return m_Naptars.Cast<EditableIdoadatRecord>().Where(n => n.TenyFajta == 10).Count();
            }
        }

        /// <summary>
        /// Dependencies are assigned before the month and year setters run, because those setters
        /// raise notifications whose getters, such as HonapNemLetezik, query dbclient and
        /// m_Dolgalk. The month is set before the year so the year setter's LoadDataToGrid and
        /// notifications see the final month.
        /// </summary>
        public wind_idoadatNormal(berdataprovider DBClient, EditableDolgAlkRecord DolgAlk, int KivalEv, int KivalHonap)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_Dolgalk = DolgAlk;
            // A null Hetiora becomes 0. Otherwise the nullable value is narrowed to short.
            short _hetiora = m_Dolgalk.Hetiora == null ? (short)0 : (short)m_Dolgalk.Hetiora;
            m_NapRecord = new EditableIdoadatRecord(dbclient, _hetiora);
            this._cultureInfo = new CultureInfo(CultureInfo.CurrentUICulture.LCID);
            this.sysCal = this._cultureInfo.Calendar;
            m_Naptars = new ObservableCollection<EditableIdoadatRecord>();
            m_Szabtips = new ObservableCollection<EditableSzabtipRecord>();
            // The setters return early when the value already equals the backing field, so a year
            // equal to the field's default of 0 would skip LoadDataToGrid.
            KivalasztottHonap = (short)KivalHonap;
            KivalasztottEv = KivalEv;
            prgvar.NapszinAllit();
        }

        /// <summary>
        /// When IdoadatExistNemTeljes reports the selected month for this record,
        /// IdoadatHonapLetrehoz runs with keretes argument 0 and the weekly hours before the day
        /// grid is rebuilt. The error text filled into s is not shown.
        /// </summary>
        private void HonapCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string s = string.Empty;
            if (dbclient.IdoadatExistNemTeljes(m_Dolgalk.DolgAlkId, m_KivalasztottEv, m_KivalasztottHonap, 0))
                dbclient.IdoadatHonapLetrehoz(m_Dolgalk.DolgAlkId, m_KivalasztottEv, m_KivalasztottHonap, 0, m_Dolgalk.Hetiora == null ? (short)0 : (short)m_Dolgalk.Hetiora, ref s);
            HonapBetolt(m_KivalasztottEv, m_KivalasztottHonap);
        }

        /// <summary>
        /// Going back from January first moves the year down, which reloads that year's leave data,
        /// then sets month 12. Other months just decrement.
        /// </summary>
        private void ElozoHonapButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_KivalasztottHonap == 1)
            {
                KivalasztottEv = m_KivalasztottEv - 1;
                KivalasztottHonap = 12;
            }
            else
            {
                KivalasztottHonap -= 1;
            }
        }

        /// <summary>
        /// Mirror of the back button: December moves to January of the next year, with the year set
        /// first.
        /// </summary>
        private void KovetkezoHonapButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_KivalasztottHonap == 12)
            {
                KivalasztottEv = m_KivalasztottEv + 1;
                KivalasztottHonap = 1;
            }
            else
            {
                KivalasztottHonap += 1;
            }
        }

        /// <summary>
        /// Rebuilds the month calendar. It tears down the old week rows, reads the month's Idoadat
        /// rows from the provider, wraps each in an EditableIdoadatRecord added to m_Naptars, and
        /// places a day control in a HetControl row per week. It then raises the total
        /// notifications and reloads the leave list. It works from the fields m_KivalasztottEv and
        /// m_KivalasztottHonap.
        /// </summary>
        private void HonapBetolt(int Ev, int Honap)
        {
            if (NapokGrid.Children != null)
            {

                // Before the children are cleared, the three mouse handlers are detached from
                // every day control, so discarded controls no longer call into this control.
                foreach (var item in NapokGrid.Children)
                {
                    if (item is HetControl)
                    {
                        foreach (var ic in ((HetControl)item).HetRowGrid.Children)
                        {
                            if (ic is IdoadatNapControl)
                            {
                                IdoadatNapControl inc = (ic as IdoadatNapControl);
                                inc.MouseDoubleClick -= new MouseButtonEventHandler(napBox_MouseDoubleClick);
                                inc.MouseLeftButtonDown -= new MouseButtonEventHandler(napBox_MouseLeftButtonDown);
                                inc.MouseLeftButtonUp -= new MouseButtonEventHandler(napBox_MouseLeftButtonUp);
                            }
                        }
                        ((HetControl)item).HetRowGrid.Children.Clear();
                    }
                }
                NapokGrid.Children.Clear();
            }
            // Days in the selected month per the culture calendar, for example 31 for a 31-day
            // month. It is passed to HetekToHonapGrid to size the rows.
            int _honapnapjai = sysCal.GetDaysInMonth(m_KivalasztottEv, m_KivalasztottHonap);
            m_Naptars.Clear();
            List<Idoadat> _list = dbclient.GetAllIdoadat(m_Dolgalk.DolgAlkId, m_KivalasztottEv, m_KivalasztottHonap, 0);
            // DayOfWeek of the 1st as an integer, with Sunday as 0 and Saturday as 6.
            int _honapHanyadikNapjaKezdetHetnek = Convert.ToInt32(Enum.ToObject(typeof(System.DayOfWeek), new DateTime(m_KivalasztottEv, m_KivalasztottHonap, 1).DayOfWeek));
            // Converts to a Monday-based offset: Monday 0 through Sunday 6. Example: a month
            // starting on Wednesday (3) gets offset 2.
            if (_honapHanyadikNapjaKezdetHetnek == 0) _honapHanyadikNapjaKezdetHetnek = 6; else _honapHanyadikNapjaKezdetHetnek--;
            int _aktivHetIndex = 0;
            HetControl _akthet = new HetControl();
            // Row definitions must exist before week rows are given a row index below.
            HetekToHonapGrid(_honapnapjai, _honapHanyadikNapjaKezdetHetnek);
            short _hetiora = m_Dolgalk.Hetiora == null ? (short)0 : (short)m_Dolgalk.Hetiora;
            foreach (Idoadat item in _list)
            {
                EditableIdoadatRecord eh = new EditableIdoadatRecord(dbclient, item, _hetiora);
                m_Naptars.Add(eh);
                int _aktnap = eh.NapSorsz;
                // A new week row starts before each day that falls on a Monday, except day 1. The
                // test checks that day plus offset minus 1 is a multiple of 7. With offset 2, day
                // 6 gives 7, so days 1 to 5 fill row 0 and day 6 opens row 1. Days are placed in
                // the order _list returns them, so the layout relies on rows ordered by NapSorsz.
                if (_aktnap != 1 && Math.IEEERemainder((double)(_aktnap + _honapHanyadikNapjaKezdetHetnek - 1), (double)7) == 0)
                {
                    Grid.SetRow(_akthet, _aktivHetIndex);
                    NapokGrid.Children.Add(_akthet);
                    _akthet = new HetControl();
                    _aktivHetIndex += 1;
                }
                IdoadatNapControl inc = new IdoadatNapControl(dbclient);
                inc.NapRecord = eh;
                inc.Tag = _aktnap;
                // Only days whose tenyfajta is not 7 get the selection, double-click, hover and
                // EU-hour button handlers. Type 7 days just get a fixed tooltip.
                if (item.tenyfajta != 7)
                {
                    inc.MouseDoubleClick += new MouseButtonEventHandler(napBox_MouseDoubleClick);
                    inc.MouseLeftButtonDown += new MouseButtonEventHandler(napBox_MouseLeftButtonDown);
                    inc.MouseLeftButtonUp += new MouseButtonEventHandler(napBox_MouseLeftButtonUp);
                    inc.MouseEnter += new MouseEventHandler(napBox_MouseEnter);
                    inc.EUOraButton.Click += new RoutedEventHandler(EUOraButton_Click);
                }
                else
                {
                    inc.ToolTip = "Az időadatok nem módosíthatók, mert nem ezen a napon nem aktív a dolgozó alkalmazás mód!";
                }
                // Column is the day number minus seven per completed week plus the offset, so
                // Monday lands in column 1 and Sunday in column 7. Example with offset 2: day 1
                // goes to column 3, and day 6 in row 1 goes to column 6 - 7 + 2 = 1.
                Grid.SetColumn(inc, _aktnap - _aktivHetIndex * 7 + _honapHanyadikNapjaKezdetHetnek);
                _akthet.HetRowGrid.Children.Add(inc);
            }
            // The last, partly filled week is added after the loop, because the loop adds a row
            // only when the next Monday starts.
            Grid.SetRow(_akthet, _aktivHetIndex);
            NapokGrid.Children.Add(_akthet);

            PropertyChanged(this, new PropertyChangedEventArgs("MunkaNapok"));
            PropertyChanged(this, new PropertyChangedEventArgs("PihenoNapok"));
            PropertyChanged(this, new PropertyChangedEventArgs("MunkaszunetiNapok"));
            PropertyChanged(this, new PropertyChangedEventArgs("SzabadNapok"));
            PropertyChanged(this, new PropertyChangedEventArgs("SzabadsagNapok"));
            PropertyChanged(this, new PropertyChangedEventArgs("KiesoNapok"));
            PropertyChanged(this, new PropertyChangedEventArgs("FizetettTavolletNapok"));
            PropertyChanged(this, new PropertyChangedEventArgs("NemDolgozikNapok"));
            PropertyChanged(this, new PropertyChangedEventArgs("IskolaNapok"));
            PropertyChanged(this, new PropertyChangedEventArgs("IskolaSzunetNapok"));
            PropertyChanged(this, new PropertyChangedEventArgs("GyakorlatUnnepNapok"));
            PropertyChanged(this, new PropertyChangedEventArgs("KikuldetesNapok"));
            PropertyChanged(this, new PropertyChangedEventArgs("KikuldetesOra"));
            PropertyChanged(this, new PropertyChangedEventArgs("VanKikuldetes"));
            PropertyChanged(this, new PropertyChangedEventArgs("LedolgOra"));
            PropertyChanged(this, new PropertyChangedEventArgs("HomeOfficeNapok"));
            PropertyChanged(this, new PropertyChangedEventArgs("HomeOfficeOra"));
            PropertyChanged(this, new PropertyChangedEventArgs("VanHomeOffice"));

            // Leave balances are reloaded along with the days so the leave list matches the month
            // just loaded.
            LoadDataToGrid();
        }

        /// <summary>
        /// Any day's EU-hour button refreshes VanEUOra on every day in m_Naptars, with one
        /// EUOraLetezik query per date for this employment record.
        /// </summary>
        private void EUOraButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (EditableIdoadatRecord eidoadat in m_Naptars)
            {
                eidoadat.VanEUOra = dbclient.EUOraLetezik(m_Dolgalk.DolgAlkId, eidoadat.Datum);
            }
        }

        /// <summary>
        /// Hovering with Ctrl held adds the day to the selection, but only after a mouse-down has
        /// set the anchor day. This lets a Ctrl-drag select a run of days.
        /// </summary>
        private void napBox_MouseEnter(object sender, MouseEventArgs e)
        {
            if (m_ElsoKijelolt != null && (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))) ((IdoadatNapControl)e.Source).NapRecord.Selected = true;
        }

        /// <summary>
        /// On release with Ctrl held, the day is only added to the selection and no dialog opens,
        /// so the user can keep picking days. Without Ctrl, the current selection is checked and
        /// either refused or opened for editing in PopupIdoadatNaptipus.
        /// </summary>
        private void napBox_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (e.Source is IdoadatNapControl)
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    ((IdoadatNapControl)e.Source).NapRecord.Selected = true;
                }
                else
                {
                    ((IdoadatNapControl)e.Source).NapRecord.Selected = true;
                    // Dates of selected days that already have supplements, used to build the
                    // refusal message.
                    List<DateTime> _pots = new List<DateTime>();
                    // Hours planned for the first selected day serve as the reference value.
                    // If the mouse-down handler did not set m_ElsoKijelolt, the released day is used.
                    if (m_ElsoKijelolt == null) m_ElsoKijelolt = ((IdoadatNapControl)e.Source).NapRecord;
                    decimal _ora = m_ElsoKijelolt.Tervora;
                    bool _mashoraval = false;
                    int _kijelolt = 0;
                    foreach (EditableIdoadatRecord n in m_Naptars)
                    {
                        if (n.Selected)
                        {
                            _kijelolt++;
                            if (n.VanPotlek)
                            {
                                _pots.Add(n.Datum);
                            }
                            // If any selected day's planned hours differ from the first day's, the
                            // dialog is told so. The loop goes on, so every selected day is
                            // checked for existing supplements.
                            if (n.Tervora != _ora)
                            {
                                _mashoraval = true;
                            }
                        }
                    }
                    // A group edit is refused when more than one day is selected and any of them
                    // has supplements. A single selected day with supplements still opens the
                    // dialog. On refusal every selection and the anchor are cleared, so nothing
                    // stays half-selected.
                    if (_pots.Count > 0 && _kijelolt > 1)
                    {
                        string _szov = "A következő napokhoz már vannak pótlék órák rögzítve : ";
                        foreach (DateTime _d in _pots)
                        {
                            // Dates are listed in m_Naptars order, each followed by a comma and
                            // space, including the last.
                            _szov += _d.ToString("yyyy.MM.dd") + ", ";
                        }
                        _szov += Environment.NewLine + "ezért csoportos módosításra már nincs lehetőség";
                        MessageBox.Show(_szov, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                        foreach (EditableIdoadatRecord _eir in m_Naptars)
                        {
                            if (_eir.Selected)
                            {
                                _eir.Selected = false;
                            }
                        }
                        m_ElsoKijelolt = null;
                    }
                    else
                    {
                        // BeginEdit runs on each selected day that has a Record before the dialog
                        // opens. This lets the cancel path in PopupNapTipus_Closed roll them back
                        // with CancelEdit.
                        foreach (EditableIdoadatRecord n in m_Naptars)
                        {
                            if (n.Selected)
                            {
                                if (n.Record != null)
                                {
                                    n.BeginEdit();
                                }
                            }
                        }
                        // The dialog edits a field-by-field copy of the anchor day's Idoadat
                        // rather than the live record. Each selected day changes only when
                        // PopupNapTipus_Closed copies the confirmed values onto it.
                        Idoadat _kijeloltrec = m_ElsoKijelolt.Record;
                        Idoadat _temprec = new Idoadat()
                        {
                            dolg_alk_id = _kijeloltrec.dolg_alk_id,
                            datum = _kijeloltrec.datum,
                            idotipus = _kijeloltrec.idotipus,
                            tervfajta = _kijeloltrec.tervfajta,
                            tervora = _kijeloltrec.tervora,
                            tervszabtipkod = _kijeloltrec.tervszabtipkod,
                            tervtbkod = _kijeloltrec.tervtbkod,
                            tenyfajta = _kijeloltrec.tenyfajta,
                            tenyora = _kijeloltrec.tenyora,
                            tenyszabtipkod = _kijeloltrec.tenyszabtipkod,
                            tenytbkod = _kijeloltrec.tenytbkod,
                            tulora100 = _kijeloltrec.tulora100,
                            tulora50 = _kijeloltrec.tulora50,
                            tulmunka = _kijeloltrec.tulmunka,
                            allasidonormal = _kijeloltrec.allasidonormal,
                            vasarnapipotlek = _kijeloltrec.vasarnapipotlek,
                            potlek100 = _kijeloltrec.potlek100,
                            potlek50 = _kijeloltrec.potlek50,
                            tenyfiztav = _kijeloltrec.tenyfiztav,
                            tervfiztav = _kijeloltrec.tervfiztav,
                            hianyzas = _kijeloltrec.hianyzas,
                            allasido0 = _kijeloltrec.allasido0,
                            allasidoegy = _kijeloltrec.allasidoegy
                        };
                        short _hetiora = m_Dolgalk.Hetiora == null ? (short)0 : (short)m_Dolgalk.Hetiora;
                        EditableIdoadatRecord _eir = new EditableIdoadatRecord(dbclient, _temprec, _hetiora);
                        // Tells the dialog whether the selected days had different planned hours
                        // from the anchor day, and how many days are selected.
                        _eir.TobbKulonbozoBeosztasutRogzitEgyszerre = _mashoraval;
                        _eir.KijeloltNap = m_Naptars.Where(n => n.Selected).Count();
                        PopupIdoadatNaptipus _pidn = new PopupIdoadatNaptipus(dbclient, _eir);
                        _pidn.Owner = Window.GetWindow(this);
                        _pidn.WindowTitle = "Időadat naptípus beállítás";
                        _pidn.Closed += new EventHandler(PopupNapTipus_Closed);
                        // Modal. The Closed handler does the saving, so the selection must stay
                        // intact until the dialog closes.
                        _pidn.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Records the pressed day as the anchor and selects it. The mouse-up and hover handlers
        /// build on this state.
        /// </summary>
        private void napBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.Source is IdoadatNapControl)
            {
                m_ElsoKijelolt = ((IdoadatNapControl)e.Source).NapRecord;
                ((IdoadatNapControl)e.Source).NapRecord.Selected = true;
            }
        }

        /// <summary>
        /// Double-click opens the dialog for the clicked day without the supplement check or the
        /// planned-hours comparison of the mouse-up path. It still reports the count of all
        /// selected days, and PopupNapTipus_Closed applies the result to every selected day.
        /// </summary>
        private void napBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.Source is IdoadatNapControl)
            {
                ((IdoadatNapControl)e.Source).NapRecord.Selected = true;
                ((IdoadatNapControl)e.Source).NapRecord.BeginEdit();
                Idoadat _kijeloltrec = ((IdoadatNapControl)e.Source).NapRecord.Record;
                Idoadat _temprec = new Idoadat()
                {
                    dolg_alk_id = _kijeloltrec.dolg_alk_id,
                    datum = _kijeloltrec.datum,
                    idotipus = _kijeloltrec.idotipus,
                    tervfajta = _kijeloltrec.tervfajta,
                    tervora = _kijeloltrec.tervora,
                    tervszabtipkod = _kijeloltrec.tervszabtipkod,
                    tervtbkod = _kijeloltrec.tervtbkod,
                    tenyfajta = _kijeloltrec.tenyfajta,
                    tenyora = _kijeloltrec.tenyora,
                    tenyszabtipkod = _kijeloltrec.tenyszabtipkod,
                    tenytbkod = _kijeloltrec.tenytbkod,
                    tulora100 = _kijeloltrec.tulora100,
                    tulora50 = _kijeloltrec.tulora50,
                    tulmunka = _kijeloltrec.tulmunka,
                    allasidonormal = _kijeloltrec.allasidonormal,
                    allasido0 = _kijeloltrec.allasido0,
                    allasidoegy = _kijeloltrec.allasidoegy,
                    vasarnapipotlek = _kijeloltrec.vasarnapipotlek,
                    potlek100 = _kijeloltrec.potlek100,
                    potlek50 = _kijeloltrec.potlek50,
                    tenyfiztav = _kijeloltrec.tenyfiztav,
                    tervfiztav = _kijeloltrec.tervfiztav,
                    hianyzas = _kijeloltrec.hianyzas
                };
                short _hetiora = m_Dolgalk.Hetiora == null ? (short)0 : (short)m_Dolgalk.Hetiora;
                EditableIdoadatRecord _eir = new EditableIdoadatRecord(dbclient, _temprec, _hetiora);
                _eir.KijeloltNap = m_Naptars.Where(n => n.Selected).Count();
                PopupIdoadatNaptipus _pidn = new PopupIdoadatNaptipus(dbclient, _eir);
                _pidn.Owner = Window.GetWindow(this);
                _pidn.WindowTitle = "Időadat naptípus beállítás";
                _pidn.Closed += new EventHandler(PopupNapTipus_Closed);
                _pidn.ShowDialog();
            }
        }

        /// <summary>
        /// Applies a confirmed dialog result to every selected day. For each day it copies the
        /// actual-data fields, saves the record, replaces its supplement list, and syncs supplement
        /// rows with the provider. It then calls SzfejSetHibas when anything changed and refreshes
        /// the totals. A cancelled dialog rolls back the selected days instead. The handler
        /// detaches itself first so a dialog instance fires it only once.
        /// </summary>
        private void PopupNapTipus_Closed(object sender, EventArgs e)
        {
            PopupIdoadatNaptipus _ponTipus = sender as PopupIdoadatNaptipus;
            if (_ponTipus != null)
            {
                _ponTipus.Closed -= new EventHandler(PopupNapTipus_Closed);
                if (_ponTipus.DialogResult.HasValue && _ponTipus.DialogResult.Value)
                {
                    // Snapshot of the dialog's edited record. Only its tény, overtime, standby and
                    // absence fields are copied onto each selected day below; planned fields stay
                    // as each day had them.
                    Idoadat _rec = new Idoadat();
                    _rec.dolg_alk_id = _ponTipus.NapRecord.Record.dolg_alk_id;
                    _rec.datum = _ponTipus.NapRecord.Datum;
                    _rec.idotipus = _ponTipus.NapRecord.Record.idotipus;
                    _rec.tervfajta = _ponTipus.NapRecord.Record.tervfajta;
                    _rec.tervora = _ponTipus.NapRecord.Record.tervora;
                    _rec.tervszabtipkod = _ponTipus.NapRecord.Record.tervszabtipkod;
                    _rec.tervtbkod = _ponTipus.NapRecord.Record.tervtbkod;
                    _rec.tenyfajta = _ponTipus.NapRecord.Record.tenyfajta;
                    _rec.tenyora = _ponTipus.NapRecord.Record.tenyora;
                    _rec.tenyszabtipkod = _ponTipus.NapRecord.Record.tenyszabtipkod;
                    _rec.tenytbkod = _ponTipus.NapRecord.Record.tenytbkod;
                    _rec.tulora100 = _ponTipus.NapRecord.Record.tulora100;
                    _rec.tulora50 = _ponTipus.NapRecord.Record.tulora50;
                    _rec.tulmunka = _ponTipus.NapRecord.Record.tulmunka;
                    _rec.allasidonormal = _ponTipus.NapRecord.Record.allasidonormal;
                    _rec.allasido0 = _ponTipus.NapRecord.Record.allasido0;
                    _rec.allasidoegy = _ponTipus.NapRecord.Record.allasidoegy;
                    _rec.vasarnapipotlek = _ponTipus.NapRecord.Record.vasarnapipotlek;
                    _rec.potlek100 = _ponTipus.NapRecord.Record.potlek100;
                    _rec.potlek50 = _ponTipus.NapRecord.Record.potlek50;
                    _rec.tervfiztav = _ponTipus.NapRecord.Record.tervfiztav;
                    _rec.tenyfiztav = _ponTipus.NapRecord.Record.tenyfiztav;
                    _rec.hianyzas = _ponTipus.NapRecord.Record.hianyzas;
                    bool _valtozott = false;
                    string _dberror = string.Empty;
                    foreach (EditableIdoadatRecord n in m_Naptars)
                    {
                        if (n.Selected)
                        {
                            // Any difference between this day and the dialog values marks a
                            // change. The comparison runs before the assignment, because after it
                            // every field matches.
                            if (n.TenyFajta != _rec.tenyfajta || n.TenyTbKod != _rec.tenytbkod || n.TenySzabtipKod != _rec.tenyszabtipkod || n.TenyFiztav != _rec.tenyfiztav || n.Tenyora != _rec.tenyora || n.Tulmunka != _rec.tulmunka || n.Tulora50 != _rec.tulora50 || n.Tulora100 != _rec.tulora100 || n.Allasido != _rec.allasidonormal || n.Allasido0 != _rec.allasido0 || n.AllasidoEgy != _rec.allasidoegy || n.Hianyzas != _rec.hianyzas)
                            {
                                _valtozott = true;
                            }
                            n.TenyFajta = (short)_rec.tenyfajta;
                            n.TenyTbKod = _rec.tenytbkod;
                            n.TenySzabtipKod = _rec.tenyszabtipkod;
                            n.TenyFiztav = _rec.tenyfiztav;
                            n.Tenyora = (decimal)_rec.tenyora;
                            n.Tulmunka = _rec.tulmunka;
                            n.Tulora50 = _rec.tulora50;
                            n.Tulora100 = _rec.tulora100;
                            n.Allasido = _rec.allasidonormal;
                            n.Allasido0 = _rec.allasido0;
                            n.AllasidoEgy = _rec.allasidoegy;
                            n.Hianyzas = _rec.hianyzas;
                            // Saves the day with operation code 1. If it fails the error is shown
                            // and the loop stops, so later selected days are neither written nor
                            // deselected, and their edit is not ended.
                            if (!dbclient.IdoadatMuv(n.Record, 1, ref _dberror))
                            {
                                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + _dberror, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                break;
                            }
                            // The day's supplement list is replaced by copies of the dialog's
                            // supplements, re-keyed to this day's dolg_alk_id and date, so one
                            // dialog result fans out to every selected day.
                            n.Potlekok.Clear();
                            foreach (Idopotlek _ido in _ponTipus.NapRecord.Potlekok)
                            {
                                Idopotlek _ipotlek = new Idopotlek();
                                _ipotlek.dolg_alk_id = n.Record.dolg_alk_id;
                                _ipotlek.datum = n.Datum;
                                _ipotlek.jogcimkod = _ido.jogcimkod;
                                _ipotlek.potlek_ora = _ido.potlek_ora;
                                n.Potlekok.Add(_ipotlek);
                            }
                            n.PotlekoraSzamol();
                            bool _potlekvolthiba = false;
                            // Sync with stored supplements, matched by jogcimkod. A stored one
                            // also in the new list is saved with code 1 when its hours differ. A
                            // stored one missing from the new list is passed with code 2. A new
                            // one with no stored jogcimkod is passed with code 0. Example: stored
                            // {A:2, B:1}, new {A:3, C:1} gives A with code 1, B with code 2 and C
                            // with code 0.
                            List<Idopotlek> _idopotleks = dbclient.GetIdopotlekForDolgAlkDatum(n.Record.dolg_alk_id, n.Datum);
                            List<string> _jogcimkodok = _idopotleks.Select(p => p.jogcimkod).ToList();
                            foreach (Idopotlek _ip in _idopotleks)
                            {
                                bool _volt = false;
                                foreach (Idopotlek _ipl in n.Potlekok)
                                {
                                    if (_ipl.jogcimkod == _ip.jogcimkod)
                                    {
                                        _volt = true;
                                        if (_ip.potlek_ora != _ipl.potlek_ora)
                                        {
                                            _ip.potlek_ora = _ipl.potlek_ora;
                                            _valtozott = true;
                                            if (!dbclient.IdopotlekMuv(_ip, 1, ref _dberror))
                                            {
                                                _potlekvolthiba = true;
                                            }
                                        }
                                    }
                                }
                                if (!_volt)
                                {
                                    _valtozott = true;
                                    if (!dbclient.IdopotlekMuv(_ip, 2, ref _dberror))
                                    {
                                        _potlekvolthiba = true;
                                    }
                                }
                            }
                            foreach (Idopotlek _ipl in n.Potlekok)
                            {
                                if (!_jogcimkodok.Contains(_ipl.jogcimkod))
                                {
                                    _valtozott = true;
                                    if (!dbclient.IdopotlekMuv(_ipl, 0, ref _dberror))
                                    {
                                        _potlekvolthiba = true;
                                    }
                                }
                            }
                            // Supplement failures are collected over the whole sync and reported
                            // once. Only the last error text survives in _dberror, and the loop
                            // then stops as for a failed day save.
                            if (_potlekvolthiba)
                            {
                                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + _dberror, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                break;
                            }

                            // Only days that were saved and synced get deselected and have their
                            // edit ended.
                            n.Selected = false;
                            n.EndEdit();

                        }
                    }
                    // SzfejSetHibas is called with 1 only when a field or supplement actually
                    // changed, so confirming a dialog without edits leaves it uncalled.
                    if (_valtozott)
                    {
                        if (!dbclient.SzfejSetHibas(m_Dolgalk.DolgAlkId, m_KivalasztottEv, m_KivalasztottHonap, 1, ref _dberror))
                        {
                            MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + _dberror, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                    }

                    PropertyChanged(this, new PropertyChangedEventArgs("LedolgOra"));
                    PropertyChanged(this, new PropertyChangedEventArgs("MunkaNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("PihenoNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("MunkaszunetiNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("SzabadNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("SzabadsagNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KiesoNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("FizetettTavolletNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("NemDolgozikNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("IskolaNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("IskolaSzunetNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("GyakorlatUnnepNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KikuldetesNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KikuldetesOra"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanKikuldetes"));
                    PropertyChanged(this, new PropertyChangedEventArgs("HomeOfficeNapok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("HomeOfficeOra"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanHomeOffice"));
                    LoadDataToGrid();
                }
                else
                {
                    // Cancel path: every selected day is deselected, and days with a Cache get
                    // CancelEdit, which undoes the BeginEdit done before the dialog opened.
                    foreach (EditableIdoadatRecord n in m_Naptars)
                    {
                        if (n.Selected)
                        {
                            n.Selected = false;
                            if (n.Cache != null)
                            {
                                n.CancelEdit();
                            }
                        }
                    }
                }
                if (_ponTipus != null) _ponTipus.Dispose();
            }
            // Cleared whether the dialog was confirmed or not, so the next selection starts fresh.
            m_ElsoKijelolt = null;
        }

        /// <summary>
        /// Adds one star-height row per calendar week of the month. Eltol is the Monday-based
        /// offset of the 1st, and _honapvegere is 7 minus the Sunday-based DayOfWeek of the last
        /// day. Example: 31 days starting Wednesday gives offset 2; the 31st is a Friday (5), so 7
        /// - 5 = 2, and (31 + 2 + 2) / 7 = 5 rows.
        /// </summary>
        private void HetekToHonapGrid(int HonapNapjai, int Eltol)
        {
            NapokGrid.RowDefinitions.Clear();
            GridLength _sorsz = new GridLength(60, GridUnitType.Star);
            int _hanyshora = 7;
            Type _t = typeof(DayOfWeek);
            int _honapvegere;
            DateTime _honapvege = new DateTime(m_KivalasztottEv, m_KivalasztottHonap, 1);
            _honapvege = _honapvege.AddDays(HonapNapjai - 1);
            _honapvegere = _hanyshora - Convert.ToInt32(Enum.ToObject(_t, _honapvege.DayOfWeek));
            // Integer division happens before Convert.ToInt32, so a sum that is not a multiple of
            // 7 is truncated.
            for (int i = 1; i <= Convert.ToInt32((HonapNapjai + Eltol + _honapvegere) / 7); i++)
            {
                var _e = new RowDefinition() { Height = _sorsz };
                NapokGrid.RowDefinitions.Add(_e);
            }
        }

        /// <summary>
        /// Opens the creation dialog modally. The choice is acted on in
        /// IdoAdatLetrehozPopup_Closed, which unhooks itself.
        /// </summary>
        private void LetrehozButton_Click(object sender, RoutedEventArgs e)
        {
            IdoAdatLetrehozPopup _ilp = new IdoAdatLetrehozPopup();
            _ilp.Owner = Window.GetWindow(this);
            _ilp.WindowTitle = "";
            _ilp.Closed += new EventHandler(IdoAdatLetrehozPopup_Closed);
            _ilp.ShowDialog();
        }

        private void IdoAdatLetrehozPopup_Closed(object sender, EventArgs e)
        {
            bool _VanMindenEv = true;
            string _errormess = string.Empty;
            IdoAdatLetrehozPopup _ilp = sender as IdoAdatLetrehozPopup;
            if (_ilp != null)
            {
                _ilp.Closed -= new EventHandler(IdoAdatLetrehozPopup_Closed);
                if (_ilp.DialogResult.HasValue && _ilp.DialogResult.Value)
                {
                    // LetrehozFajta 0 creates the month for this employment record only. Every
                    // check runs even after an earlier one fails, so the user may see several
                    // error boxes, and creation proceeds only if all pass.
                    if (_ilp.LetrehozFajta == 0)
                    {
                        // Refuses when DolgAlkBelep is after the last day of the selected month.
                        // Example: a DolgAlkBelep of the 5th of the next month blocks this month
                        // but not the next one.
                        if (m_Dolgalk.DolgAlkBelep != null && m_Dolgalk.DolgAlkBelep > new DateTime(m_KivalasztottEv, m_KivalasztottHonap, DateTime.DaysInMonth(m_KivalasztottEv, m_KivalasztottHonap)))
                        {
                            MessageBox.Show("A dolgozó belépését megelőző időszakra nem lehet időadatokat rögzíteni!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                            _VanMindenEv = false;
                        }

                        // Refuses when DolgAlkKilep is before the 1st of the selected month. Any
                        // DolgAlkKilep date within the month is allowed.
                        if (m_Dolgalk.DolgAlkKilep != null && m_Dolgalk.DolgAlkKilep < new DateTime(m_KivalasztottEv, m_KivalasztottHonap, 1))
                        {
                            MessageBox.Show("A dolgozó kilépését követő időszakra nem lehet időadatokat rögzíteni!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                            _VanMindenEv = false;
                        }

                        bool _vanmelletteido = false;
                        bool _idokfoglalkozt = false;
                        // Creation is blocked only when IdokeretIdoszakban returns true for the
                        // whole month and its second out flag comes back false. The first out flag
                        // is not used here.
                        if (dbclient.IdokeretIdoszakban(m_Dolgalk.DolgAlkId, new DateTime(m_KivalasztottEv, m_KivalasztottHonap, 1),
                            new DateTime(m_KivalasztottEv, m_KivalasztottHonap, DateTime.DaysInMonth(m_KivalasztottEv, m_KivalasztottHonap)), ref _vanmelletteido, ref _idokfoglalkozt))
                        {
                            if (!_idokfoglalkozt)
                            {
                                MessageBox.Show("Ebben az időszakban a dolgozó munkaidőkeretben van foglalkoztatva, az időadatait a munkaidőkeretes időadatoknál kell rögzíteni!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                _VanMindenEv = false;
                            }
                        }

                        if (_VanMindenEv)
                        {
                            // On success the grid is rebuilt and HonapNemLetezik is re-raised,
                            // since the month now exists.
                            if (dbclient.IdoadatHonapLetrehoz(m_Dolgalk.DolgAlkId, m_KivalasztottEv, m_KivalasztottHonap, 0, m_Dolgalk.Hetiora == null ? (short)0 : (short)m_Dolgalk.Hetiora, ref _errormess))
                            {
                                HonapBetolt(m_KivalasztottEv, m_KivalasztottHonap);
                                PropertyChanged(this, new PropertyChangedEventArgs("HonapNemLetezik"));
                            }
                            else
                            {
                                MessageBox.Show("Hiba történt az időadatok létrehozása közben!" + Environment.NewLine + _errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                        }
                    }
                    else
                    {
                        // Any other LetrehozFajta creates data for every record
                        // DolgAlkLevalogatIdoadatLetrehozashoz returns for the selected month. The
                        // loop runs inside ProgressDialog.Execute with a counter label such as
                        // "3/40  name". Records that already have data are skipped, and each
                        // record uses its own Keretes and Hetiora.
                        List<SzamfejtSegedAdat> feldolgozando = dbclient.DolgAlkLevalogatIdoadatLetrehozashoz(m_KivalasztottEv, m_KivalasztottHonap, 0);
                        int _akt = 1;
                        bool _volthiba = false;
                        List<string> m_Uzenetek = new List<string>();
                        ProgressDialogResult _result = ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow,
                            "Időadatok létrehozása...",
                            (bw) =>
                            {
                                foreach (SzamfejtSegedAdat item in feldolgozando)
                                {
                                    ProgressDialog.ProgressDialog.Report(bw, _akt + "/" + feldolgozando.Count() + "  " + item.DolgNev);
                                    if (!dbclient.IdoadatExist(item.DolgAlkID, m_KivalasztottEv, m_KivalasztottHonap, 0))
                                    {
                                        if (!dbclient.IdoadatHonapLetrehoz(item.DolgAlkID, m_KivalasztottEv, m_KivalasztottHonap, item.Keretes, item.Hetiora, ref _errormess))
                                        {
                                            // Failures are collected per record name and do not
                                            // stop the loop. _errormess is shared across records,
                                            // so each message takes whatever text the failing call
                                            // left in it.
                                            m_Uzenetek.Add(item.DolgNev + ":" + _errormess);
                                            _volthiba = true;
                                        }
                                    }
                                    _akt++;
                                }
                            }, ProgressDialogSettings.WithSubLabel);

                        // With errors, the collected messages open in a non-modal HibauzWindow and
                        // the month view is not reloaded. Without errors, a confirmation is shown
                        // and the month is reloaded.
                        if (_volthiba)
                        {
                            HibauzWindow _hw = new HibauzWindow();
                            _hw.Height = 600;
                            _hw.Width = 1000;
                            _hw.Owner = Window.GetWindow(this);
                            _hw.WindowTitle = "Hibák az időadatok létrehozásában";
                            _hw.Hibauzenetek = m_Uzenetek;
                            _hw.Show();
                        }
                        else
                        {
                            MessageBox.Show("Az időadatok létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            HonapBetolt(m_KivalasztottEv, m_KivalasztottHonap);
                            PropertyChanged(this, new PropertyChangedEventArgs("HonapNemLetezik"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletion is refused when SzfejHonapbanExists or IdopotlekHonapbanExists reports data for
        /// this record and month, checked in that order. Only then is the user asked to confirm,
        /// and the grid is rebuilt only after IdoadatHonapTorol succeeds.
        /// </summary>
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (dbclient.SzfejHonapbanExists(m_Dolgalk.DolgAlkId, m_KivalasztottEv, m_KivalasztottHonap))
            {
                MessageBox.Show("Erre a dolgozó alkalmazás módra ebben a hónapban már történt számfejtés, az időadatok nem törölhetők!" + Environment.NewLine + "Amennyiben mégis törölni szeretné az időadatokat, előbb törölje a számfejtést.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            else if (dbclient.IdopotlekHonapbanExists(m_Dolgalk.DolgAlkId, m_KivalasztottEv, m_KivalasztottHonap))
            {
                MessageBox.Show("Ehhez a dolgozóhoz ebben a hónapban vannak pótlék órák rögzítve, az időadatok nem törölhetők!" + Environment.NewLine + "Amennyiben mégis törölni szeretné az időadatokat, előbb törölje a pótlékórákat.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            if (MessageBox.Show("Biztosan törölni szeretné az időadatokat?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                string _errormess = string.Empty;
                if (dbclient.IdoadatHonapTorol(m_Dolgalk.DolgAlkId, m_KivalasztottEv, m_KivalasztottHonap, ref _errormess))
                {
                    HonapBetolt(m_KivalasztottEv, m_KivalasztottHonap);
                    PropertyChanged(this, new PropertyChangedEventArgs("HonapNemLetezik"));
                }
                else
                {
                    MessageBox.Show("Hiba történt az időadatok törlése közben!" + Environment.NewLine + _errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        /// <summary>
        /// After confirmation the month is deleted and recreated with keretes 0 and the weekly
        /// hours, then SzfejSetHibas is called with 1 and the grid is rebuilt. A failed delete
        /// stops before recreation, and a failed recreation leaves the month deleted and the grid
        /// unchanged.
        /// </summary>
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            string _dberror = string.Empty;
            if (MessageBox.Show("Ha frissíti az időadatokat a program újra genarálja azokat a törvényes munkaidő naptár és a tartós távollét adatok alapján, így az Ön által rögzített időadatok és pótlék órák elvesznek." +
                Environment.NewLine + "Biztosan szeretné újra generálni az időadatokat?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                if (dbclient.IdoadatHonapTorol(m_Dolgalk.DolgAlkId, m_KivalasztottEv, m_KivalasztottHonap, ref _dberror))
                {
                    if (dbclient.IdoadatHonapLetrehoz(m_Dolgalk.DolgAlkId, m_KivalasztottEv, m_KivalasztottHonap, 0, m_Dolgalk.Hetiora == null ? (short)0 : (short)m_Dolgalk.Hetiora, ref _dberror))
                    {
                        // A SzfejSetHibas failure only shows a message. The grid is still reloaded
                        // because the regenerated data is already stored.
                        if (!dbclient.SzfejSetHibas(m_Dolgalk.DolgAlkId, m_KivalasztottEv, m_KivalasztottHonap, 1, ref _dberror))
                        {
                            MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + _dberror, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                        HonapBetolt(m_KivalasztottEv, m_KivalasztottHonap);
                    }
                    else
                    {
                        MessageBox.Show("Hiba történt az időadatok létrehozása közben!" + Environment.NewLine + _dberror, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
                else
                {
                    MessageBox.Show("Hiba történt az időadatok törlése közben!" + Environment.NewLine + _dberror, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        /// <summary>
        /// Alt shortcuts for the delete (R), create (L) and refresh (F) buttons. Alt+letter arrives
        /// as a system key, so the switch reads SystemKey. Modifiers must be exactly Alt, so
        /// Ctrl+Alt does not match. The Click event is raised only on an enabled button, which
        /// keeps the button's own disabling rules.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.R:
                        if (TorolButton.IsEnabled) TorolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, TorolButton));
                        break;
                    case Key.L:
                        if (LetrehozButton.IsEnabled) LetrehozButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, LetrehozButton));
                        break;
                    case Key.F:
                        if (FrissitButton.IsEnabled) FrissitButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, FrissitButton));
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the leave-type list for the selected year from GetAllSzabForAlkKapcs, passing
        /// the employment record's AlkKapcs as both of its last two arguments. Types whose
        /// available days minus taken days is zero are left out.
        /// </summary>
        private void LoadDataToGrid()
        {
            m_Szabtips.Clear();
            List<SzabadsagAdatKivalasztashoz> _alkszab = dbclient.GetAllSzabForAlkKapcs((short)m_KivalasztottEv, m_Dolgalk.AlkKapcs, m_Dolgalk.AlkKapcs);
            foreach (SzabadsagAdatKivalasztashoz item in _alkszab)
            {
                if (item.KivehetoNap - item.KivettNap != 0)
                {
                    EditableSzabtipRecord _esz = new EditableSzabtipRecord(dbclient, new Szabtip()
                    {
                        szabtip_azon = item.SzabtipAzon,
                        szabtip_megnev = item.SzabtipNev,
                        szabtip_arfix = item.ArFix
                    });
                    _esz.KivehetoNap = item.KivehetoNap;
                    _esz.KivettNap = item.KivettNap;
                    // A negative balance is kept and flagged. Example: 20 available and 22 taken
                    // gives -2, so Hibajel is "!" and Hibauz states both counts. A positive
                    // balance gets no flag.
                    if (item.KivehetoNap - item.KivettNap < 0)
                    {
                        _esz.Hibajel = "!";
                        _esz.Hibauz = "Kivehető napok száma: " + item.KivehetoNap.ToString() + " Kivett napok száma:" + item.KivettNap.ToString();
                    }
                    m_Szabtips.Add(_esz);
                }
            }
            // The collection's default view is assigned through the property to notify bindings,
            // sorted by SzabtipMegnev ascending, refreshed, and positioned on its first item.
            SzabtipRecords = CollectionViewSource.GetDefaultView(m_Szabtips);
            SzabtipRecords.SortDescriptions.Add(new SortDescription("SzabtipMegnev", ListSortDirection.Ascending));
            SzabtipRecords.Refresh();
            SzabtipRecords.MoveCurrentToFirst();
        }
    }
}
