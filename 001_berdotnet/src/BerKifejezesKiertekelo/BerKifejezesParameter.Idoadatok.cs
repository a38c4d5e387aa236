using System;
using System.Collections.Generic;
using System.Linq;
using berdotnet;
using KifejezesKiertekeloLib;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// A dolgozó, az alkalmazás és az időadatok (idoadat) változói. Az időadat napjai
    /// (tenyfajta/tervfajta): 0 munkanap, 1 pihenőnap, 2 szabadnap, 3 munkaszüneti nap,
    /// 4 szabadság (tenyszabtipkod "04" betegszabadság, "06" a gyermek születésével kapcsolatos
    /// (apa)szabadság), 5 fizetett távollét, 6 kieső idő, 7 még/már nem dolgozik, 8 iskola,
    /// 9 tanítás nélküli iskolanap, 10 gyakorlati napra eső ünnep, 11 kiküldetés, 12 home office;
    /// a 0, 11 és 12 a ledolgozott nap.
    /// </summary>
    public partial class BerKifejezesParameter
    {
        private const string SZABTIP_BETEG = "04";
        private const string SZABTIP_APA = "06";

        #region Időadatok

        private List<Idoadat> m_IdoNapok = null;
        private int m_IdoDolgAlkId = 0;
        private DateTime m_IdoTol, m_IdoIg;
        private Dictionary<DateTime, short> m_Naptar = null;
        private DateTime m_NaptarTol, m_NaptarIg;
        private HashSet<string> m_SzuloSzabtipek = null;

        /// <summary>The time data days of the employment in the period (Datumtol..Datumig), read once per period.</summary>
        private List<Idoadat> IdoNapok
        {
            get
            {
                if (m_IdoNapok == null || m_IdoDolgAlkId != DolgAlkId || m_IdoTol != Datumtol || m_IdoIg != Datumig)
                {
                    m_IdoNapok = dbclient.GetIdoadatForIdoszak(DolgAlkId, Datumtol, Datumig);
                    m_IdoDolgAlkId = DolgAlkId;
                    m_IdoTol = Datumtol;
                    m_IdoIg = Datumig;
                }
                return m_IdoNapok;
            }
        }

        /// <summary>The day type (0 workday, 1 rest day, 2 public holiday) of the social security calendar.</summary>
        private short NapTipus(DateTime Nap)
        {
            if (m_Naptar == null || Nap < m_NaptarTol || Nap > m_NaptarIg)
            {
                m_NaptarTol = new DateTime(Nap.Year, 1, 1);
                m_NaptarIg = new DateTime(Nap.Year, 12, 31);
                m_Naptar = dbclient.NaptarNapTipusok(m_NaptarTol, m_NaptarIg);
            }
            return m_Naptar[Nap.Date];
        }

        private static bool Hetvege(DateTime Nap)
        {
            return Nap.DayOfWeek == DayOfWeek.Saturday || Nap.DayOfWeek == DayOfWeek.Sunday;
        }

        private static bool Dolgozott(Idoadat Nap)
        {
            return Nap.tenyfajta == 0 || Nap.tenyfajta == 11 || Nap.tenyfajta == 12;
        }

        /// <summary>The hours of an absence day: the actual hours, else the planned ones.</summary>
        private static double TavolletOra(Idoadat Nap)
        {
            decimal ora = Nap.tenyora ?? 0m;
            return (double)(ora != 0m ? ora : (Nap.tervora ?? 0m));
        }

        private bool SzuloSzabadsag(string Kod)
        {
            if (m_SzuloSzabtipek == null)
                m_SzuloSzabtipek = new HashSet<string>(dbclient.GetAllSzabtip()
                    .Where(s => (s.szabtip_megnev ?? "").ToLower().Contains("szülői")).Select(s => s.szabtip_azon));
            return Kod != null && m_SzuloSzabtipek.Contains(Kod);
        }

        private bool Szabadsag(Idoadat Nap)
        {
            return Nap.tenyfajta == 4 && Nap.tenyszabtipkod != SZABTIP_BETEG && Nap.tenyszabtipkod != SZABTIP_APA && !SzuloSzabadsag(Nap.tenyszabtipkod);
        }

        private bool BetegSzabadsag(Idoadat Nap)
        {
            return Nap.tenyfajta == 4 && Nap.tenyszabtipkod == SZABTIP_BETEG;
        }

        /// <summary>
        /// The days of the (father's) leave related to the birth of a child in the period, split
        /// into the first 5 days of the year's such leave (Elso) and the rest.
        /// </summary>
        private List<Idoadat> ApaNapok(bool Elso)
        {
            List<Idoadat> evben = dbclient.GetIdoadatForIdoszak(DolgAlkId, new DateTime(Datumig.Year, 1, 1), Datumig)
                .Where(n => n.tenyfajta == 4 && n.tenyszabtipkod == SZABTIP_APA).OrderBy(n => n.datum).ToList();
            List<Idoadat> resz = Elso ? evben.Take(5).ToList() : evben.Skip(5).ToList();
            return resz.Where(n => n.datum >= Datumtol && n.datum <= Datumig).ToList();
        }

        private double Osszeg(Func<Idoadat, bool> Feltetel, Func<Idoadat, decimal?> Mezo)
        {
            return (double)IdoNapok.Where(Feltetel).Sum(n => Mezo(n) ?? 0m);
        }

        private double Darab(Func<Idoadat, bool> Feltetel)
        {
            return IdoNapok.Count(Feltetel);
        }

        public double GetTervorak() { return Osszeg(n => true, n => n.tervora); }
        public double GetPihenonapTerv() { return Darab(n => n.tervfajta == 1); }
        public double GetPihenonapTeny() { return Darab(n => n.tenyfajta == 1); }
        public double GetLedolgozottMunkanapok() { return Darab(Dolgozott); }
        public double GetLedolgozottNormalOrak() { return Osszeg(Dolgozott, n => n.tenyora); }

        /// <summary>DORA: the hours actually worked, overtime included.</summary>
        public double GetTenyorakRogzitett()
        {
            return Osszeg(Dolgozott, n => n.tenyora) + Osszeg(n => true, n => (n.tulora100 ?? 0m) + (n.tulora50 ?? 0m));
        }

        public double GetPotlek100() { return Osszeg(n => true, n => n.potlek100); }
        public double GetPotlek50() { return Osszeg(n => true, n => n.potlek50); }
        public double GetTulora100() { return Osszeg(n => true, n => n.tulora100); }
        public double GetTulora50() { return Osszeg(n => true, n => n.tulora50); }
        public double GetTulmunka() { return Osszeg(n => true, n => n.tulmunka); }
        public double GetAllasidoNormal() { return Osszeg(n => true, n => n.allasidonormal); }
        public double GetAllasido0() { return Osszeg(n => true, n => n.allasido0); }
        public double GetAllasidoEgy() { return Osszeg(n => true, n => n.allasidoegy); }
        public double GetHianyzasNormal() { return Osszeg(n => true, n => n.hianyzas); }

        /// <summary>The supplement hours (idopotlek) of the period, every pay item.</summary>
        public double GetPotlekOra()
        {
            return (double)dbclient.GetIdopotlekOrak(DolgAlkId, Datumtol, Datumig).Values.Sum();
        }

        public double GetKivettSzabadsagNapok() { return Darab(Szabadsag); }
        public double GetKivettSzabadsagOra() { return IdoNapok.Where(Szabadsag).Sum(n => TavolletOra(n)); }
        public double GetKivettApa1SzabadsagNapok() { return ApaNapok(true).Count; }
        public double GetKivettApa2SzabadsagNapok() { return ApaNapok(false).Count; }
        public double GetKivettApa1SzabadsagOra() { return ApaNapok(true).Sum(n => TavolletOra(n)); }
        public double GetKivettApa2SzabadsagOra() { return ApaNapok(false).Sum(n => TavolletOra(n)); }
        public double GetKivettSzuloSzabadsagNapok() { return Darab(n => n.tenyfajta == 4 && SzuloSzabadsag(n.tenyszabtipkod)); }
        public double GetKivettSzuloSzabadsagOra() { return IdoNapok.Where(n => n.tenyfajta == 4 && SzuloSzabadsag(n.tenyszabtipkod)).Sum(n => TavolletOra(n)); }
        public double GetBetegSzabadsagNapok() { return Darab(BetegSzabadsag); }
        public double GetKivettBetegSzabadsagOra() { return IdoNapok.Where(BetegSzabadsag).Sum(n => TavolletOra(n)); }
        public double GetBetegSzabadsagNapokHetkoznapiUnnepen() { return Darab(n => BetegSzabadsag(n) && !Hetvege(n.datum) && NapTipus(n.datum) == 2); }

        /// <summary>UNAP: public holidays on weekdays on which the employee was not scheduled.</summary>
        public double GetMunkanapraesoUnnepNemBeosztott() { return Darab(n => !Hetvege(n.datum) && NapTipus(n.datum) == 2 && (n.tervora ?? 0m) == 0m); }
        public double GetHetvegereesoUnnepNemBeosztott() { return Darab(n => Hetvege(n.datum) && NapTipus(n.datum) == 2 && (n.tervora ?? 0m) == 0m); }
        public double GetSzombatVasarnapDolgozottNapok() { return Darab(n => Dolgozott(n) && Hetvege(n.datum)); }
        public double GetSzombatVasarnapDolgozottOrak() { return Osszeg(n => Dolgozott(n) && Hetvege(n.datum), n => n.tenyora); }
        public double GetSzombatDolgozottOrak() { return Osszeg(n => Dolgozott(n) && n.datum.DayOfWeek == DayOfWeek.Saturday, n => n.tenyora); }
        public double GetVasarnapDolgozottOrak() { return Osszeg(n => Dolgozott(n) && n.datum.DayOfWeek == DayOfWeek.Sunday, n => n.tenyora); }
        public double GetSzombatVasarnapNemDolgozottNapok() { return Darab(n => !Dolgozott(n) && Hetvege(n.datum)); }
        public double GetUnnepNapDolgozottNapok() { return Darab(n => Dolgozott(n) && NapTipus(n.datum) == 2); }
        public double GetUnnepNapDolgozottOrak() { return Osszeg(n => Dolgozott(n) && NapTipus(n.datum) == 2, n => n.tenyora); }

        /// <summary>BUNNEPORA: the scheduled (planned) hours on public holidays.</summary>
        public double GetBeosztasSzerintiUnnepOra() { return Osszeg(n => NapTipus(n.datum) == 2, n => n.tervora); }

        public double GetFizetettTavolletNapok() { return Darab(n => n.tenyfajta == 5); }
        public double GetFizetettTavolletOrak() { return IdoNapok.Where(n => n.tenyfajta == 5).Sum(n => TavolletOra(n)); }
        public double GetMegMarNemDolgozottNapok() { return Darab(n => n.tenyfajta == 7); }

        /// <summary>MNEMDOLGHO: the "not yet / no longer working" days of the whole month of the period end.</summary>
        public double GetMegMarNemDolgozottNapokHoban()
        {
            DateTime kezd = new DateTime(Datumig.Year, Datumig.Month, 1);
            return dbclient.GetIdoadatForIdoszak(DolgAlkId, kezd, kezd.AddMonths(1).AddDays(-1)).Count(n => n.tenyfajta == 7);
        }

        public double GetHetkoznapiPihenonap() { return Darab(n => n.tenyfajta == 1 && !Hetvege(n.datum)); }
        public double GetSzombatVasarnapiMunkanaponPihenonap() { return Darab(n => n.tenyfajta == 1 && Hetvege(n.datum) && NapTipus(n.datum) == 0); }
        public double GetSzabadnap() { return Darab(n => n.tenyfajta == 2); }
        public double GetIskolanap() { return Darab(n => n.tenyfajta == 8); }
        public double GetIskolaSzunet() { return Darab(n => n.tenyfajta == 9); }
        public double GetGyakorlatraEsoUnnep() { return Darab(n => n.tenyfajta == 10); }
        public double GetKiesoidoNap() { return Darab(n => n.tenyfajta == 6); }
        public double GetKiesoidoNapMunkanapon() { return Darab(n => n.tenyfajta == 6 && NapTipus(n.datum) == 0); }
        public double GetKiesoidoOra() { return IdoNapok.Where(n => n.tenyfajta == 6).Sum(n => TavolletOra(n)); }
        public double GetKikuldetesNap() { return Darab(n => n.tenyfajta == 11); }
        public double GetKikuldetesOra() { return Osszeg(n => n.tenyfajta == 11, n => n.tenyora); }
        public double GetHomeOfficeNap() { return Darab(n => n.tenyfajta == 12); }
        public double GetHomeOfficeOra() { return Osszeg(n => n.tenyfajta == 12, n => n.tenyora); }

        /// <summary>KULFORA: the hours recorded as worked abroad at a foreign minimum wage in the period (ujeuora ledolgora).</summary>
        public double GetKulfoldiOra()
        {
            return (double)dbclient.GetUJEUOraForDolgAlk(DolgAlkId, Datumtol, Datumig).Sum(r => r.ledolgora ?? 0m);
        }

        /// <summary>VANKIES: 1 when the period has a day of lost time (kieső idő).</summary>
        public int GetVanKiesoido() { return IdoNapok.Any(n => n.tenyfajta == 6) ? 1 : 0; }

        /// <summary>BEOSZTORA: the hours scheduled (planned) in the month of the period.</summary>
        public double GetBeosztasSzerintiOrakHonapban() { return GetTervorak(); }

        /// <summary>MIK: 1 when the employment works in a working time frame (DaIdokeret) in the period.</summary>
        public int GetMunkaidokeretesDolgozo()
        {
            bool vanIdokeret = false, vanNemIdokeret = false;
            dbclient.IdokeretIdoszakban(DolgAlkId, Datumtol, Datumig, ref vanIdokeret, ref vanNemIdokeret);
            return vanIdokeret ? 1 : 0;
        }

        /// <summary>
        /// MNAP: the employee's workdays of the period by the schedule of the time data (planned
        /// workdays); without time data the workdays of the calendar.
        /// </summary>
        public int GetMunkanapokSzama()
        {
            if (IdoNapok.Count == 0)
                return dbclient.NaptarGetMunkanapokSzama(Datumtol, Datumig);
            return IdoNapok.Count(n => n.tervfajta == 0 || n.tervfajta == 11 || n.tervfajta == 12);
        }

        #endregion

        #region Naptár a jogviszony idejére

        /// <summary>The part of the period the employment lasts (entry..leaving); false when none.</summary>
        private bool JogviszonyIdoszak(out DateTime Tol, out DateTime Ig)
        {
            Tol = Datumtol.Date;
            Ig = Datumig.Date;
            Dolgalk da = DolgAlkId == 0 ? null : dbclient.GetDolgAlk(DolgAlkId);
            if (da != null)
            {
                if (da.dolg_alk_belep != null && da.dolg_alk_belep.Value.Date > Tol) Tol = da.dolg_alk_belep.Value.Date;
                if (da.dolg_alk_kilep != null && da.dolg_alk_kilep.Value.Date < Ig) Ig = da.dolg_alk_kilep.Value.Date;
            }
            return Tol <= Ig;
        }

        private int NaptarNapok(Func<DateTime, short, bool> Feltetel)
        {
            DateTime tol, ig;
            if (!JogviszonyIdoszak(out tol, out ig))
                return 0;
            int db = 0;
            for (DateTime nap = tol; nap <= ig; nap = nap.AddDays(1))
                if (Feltetel(nap, NapTipus(nap)))
                    db++;
            return db;
        }

        /// <summary>DMNAP: the calendar workdays of the period while the employment lasts.</summary>
        public int GetLedolgozhatoMunkanapokSzama() { return NaptarNapok((n, t) => t == 0); }
        public int GetSzombatVasarnapokSzama() { return NaptarNapok((n, t) => Hetvege(n)); }
        public int GetUnnepnapokSzama() { return NaptarNapok((n, t) => t == 2 && !Hetvege(n)); }
        public int GetSzombvasUnnepnapokSzama() { return NaptarNapok((n, t) => t == 2 && Hetvege(n)); }

        #endregion

        #region Kieső idő, fizetett távollét, szabadság függvények

        /// <summary>The codes listed in a function's text argument (separated by comma, semicolon or space); empty: every code.</summary>
        private static HashSet<string> Kodlista(string Szoveg)
        {
            return new HashSet<string>((Szoveg ?? "").Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(k => k.Trim()));
        }

        private static bool KodListaban(HashSet<string> Kodok, string Kod)
        {
            return Kodok.Count == 0 || (Kod != null && Kodok.Contains(Kod.Trim()));
        }

        /// <summary>KIES: the days of lost time (tenyfajta 6) of the listed lost-time codes (tenytbkod) from Datumtol to Datumig.</summary>
        public bool DolgozoAlkalmazasKiesoIdoNapszamol(string KiesoTipus, DateTime Datumtol, DateTime Datumig, ref double Napok, ref string Hiba)
        {
            HashSet<string> kodok = Kodlista(KiesoTipus);
            Napok = dbclient.GetIdoadatForIdoszak(DolgAlkId, Datumtol, Datumig).Count(n => n.tenyfajta == 6 && KodListaban(kodok, n.tenytbkod));
            return true;
        }

        /// <summary>The same count for the quarter's month the caller passes as the interval.</summary>
        public bool DolgozoAlkalmazasKiesoIdoNegyedevesNapszamol(string KiesoTipus, DateTime Datumtol, DateTime Datumig, ref double Napok, ref string Hiba)
        {
            return DolgozoAlkalmazasKiesoIdoNapszamol(KiesoTipus, Datumtol, Datumig, ref Napok, ref Hiba);
        }

        /// <summary>The lost-time days that fall in a long absence marked as emergency (tartós távollét, ttav_korona 1).</summary>
        public bool DolgozoAlkalmazasKoronasKiesoIdoNapszamol(string KiesoTipus, DateTime Datumtol, DateTime Datumig, ref double Napok, ref string Hiba)
        {
            HashSet<string> kodok = Kodlista(KiesoTipus);
            List<Tartostav> koronas = dbclient.GetTartostavForDolgAlk(DolgAlkId).Where(t => t.ttav_korona == 1 && t.ttav_torolt != 1).ToList();
            Napok = dbclient.GetIdoadatForIdoszak(DolgAlkId, Datumtol, Datumig).Count(n => n.tenyfajta == 6 && KodListaban(kodok, n.tenytbkod)
                && koronas.Any(t => t.ttav_naptol.Date <= n.datum.Date && (t.ttav_napig == null || t.ttav_napig.Value.Date >= n.datum.Date)));
            return true;
        }

        /// <summary>The paid absence days (tenyfajta 5) of the listed kinds (tenyfiztav) from Datumtol to Datumig.</summary>
        public bool DolgozoAlkalmazasFiztavNapszamol(string FiztavTipus, DateTime Datumtol, DateTime Datumig, ref double Napok, ref string Hiba)
        {
            HashSet<string> kodok = Kodlista(FiztavTipus);
            Napok = dbclient.GetIdoadatForIdoszak(DolgAlkId, Datumtol, Datumig).Count(n => n.tenyfajta == 5 && KodListaban(kodok, n.tenyfiztav));
            return true;
        }

        /// <summary>The year's leave entitlement (szab) of the employment, of the listed leave types.</summary>
        public bool EvesSzabadsagSzamol(string SzabTipus, int Ev, ref double Napok, ref string Hiba)
        {
            HashSet<string> kodok = Kodlista(SzabTipus);
            Napok = dbclient.GetEvesSzabadsagForDolgAlk(DolgAlkId, Ev).Where(s => KodListaban(kodok, s.szabtip_azon)).Sum(s => (double)(s.szab_nap ?? 0));
            return true;
        }

        /// <summary>The year's leave entitlement in hours: the days times the daily hours of the weekly working time (heti/5).</summary>
        public bool EvesSzabadsagOraSzamol(string SzabTipus, int Ev, ref double Orak, ref string Hiba)
        {
            double napok = 0;
            if (!EvesSzabadsagSzamol(SzabTipus, Ev, ref napok, ref Hiba))
                return false;
            Dolgalk da = dbclient.GetDolgAlk(DolgAlkId);
            Orak = napok * (da == null ? 0 : (da.dolg_alk_ora ?? 0)) / 5.0;
            return true;
        }

        /// <summary>The weekly working hours of the employee's employments of the listed modes lasting on the day.</summary>
        public bool DolgozoHetiMunkaido(string Alkmodok, DateTime Datum, ref double Ora, ref string Hiba)
        {
            int kod = DolgKod != 0 ? DolgKod : (dbclient.GetDolgAlk(DolgAlkId) ?? new Dolgalk()).dolg_kod;
            Ora = dbclient.GetDolgAlkokForDolg(kod).Where(d => !string.IsNullOrEmpty(d.alk_azon) && (string.IsNullOrWhiteSpace(Alkmodok) || Alkmodok.Contains(d.alk_azon.Trim()))
                    && (d.dolg_alk_belep == null || d.dolg_alk_belep.Value.Date <= Datum.Date) && (d.dolg_alk_kilep == null || d.dolg_alk_kilep.Value.Date >= Datum.Date))
                .Sum(d => (double)(d.dolg_alk_ora ?? 0));
            return true;
        }

        /// <summary>
        /// The start of the sums from the last carried-over (M30) data: the latest carry-over date
        /// (dolg_alk_hozdat) of the employee's employments in scope in the year of the period end,
        /// else the start of that year.
        /// </summary>
        public DateTime GetM30Kezddat()
        {
            DateTime evkezd = new DateTime(Datumig.Year, 1, 1);
            List<int> idk = Hatokor(true) ?? new List<int>();
            DateTime? hozdat = idk.Select(i => dbclient.GetDolgAlk(i)).Where(d => d != null && d.dolg_alk_hozdat != null && d.dolg_alk_hozdat.Value.Year == Datumig.Year && d.dolg_alk_hozdat.Value <= Datumig)
                .Select(d => d.dolg_alk_hozdat).Max();
            return hozdat == null ? evkezd : hozdat.Value.Date;
        }

        #endregion

        #region A dolgozó és az alkalmazás adatai

        private Dolgalk AktDolgalk()
        {
            Dolgalk da = DolgAlkId == 0 ? null : dbclient.GetDolgAlk(DolgAlkId);
            if (da == null)
                throw new KifejezesException(null, "Nincs ilyen alkalmazás: " + DolgAlkId);
            return da;
        }

        private Dolgozo AktDolgozo()
        {
            int kod = DolgKod != 0 ? DolgKod : AktDolgalk().dolg_kod;
            Dolgozo d = dbclient.GetDolgozo(kod);
            if (d == null)
                throw new KifejezesException(null, "Nincs ilyen dolgozó: " + kod);
            return d;
        }

        /// <summary>The base wage of the kind (0 monthly, 1 hourly) in force on the reference day; 0 when the wage in force is of the other kind.</summary>
        private double Besorolasiber(short Tipus)
        {
            Besber b = dbclient.GetErvenyesBesber(DolgAlkId, Vonatkozasi);
            return b != null && b.tipus == Tipus ? (double)(b.ber ?? 0m) : 0;
        }

        public double GetHaviber() { return Besorolasiber(0); }
        public double GetOraber() { return Besorolasiber(1); }
        public int GetHetiMunkaIdoOra() { return AktDolgalk().dolg_alk_ora ?? 0; }
        public int GetHatarozottIdeju() { return AktDolgalk().hatar_datum != null ? 1 : 0; }
        public int GetDolgozoNeme() { return AktDolgozo().neme ?? 0; }
        public double GetNyugdij() { return (double)(AktDolgozo().evesnyug ?? 0m); }
        public int GetVanBankSzamlaszam() { return string.IsNullOrWhiteSpace(AktDolgozo().bankszam) ? 0 : 1; }

        /// <summary>KILEPETT: 1 when the employment has ended by the end of the period.</summary>
        public int GetKilepett()
        {
            DateTime? kilep = AktDolgalk().dolg_alk_kilep;
            return kilep != null && kilep.Value.Date <= Datumig.Date ? 1 : 0;
        }

        /// <summary>ADB: the employee's employments lasting in the period.</summary>
        public int GetDolgozohozTartozoAlkalmazasModokSzama()
        {
            int kod = DolgKod != 0 ? DolgKod : AktDolgalk().dolg_kod;
            return dbclient.GetDolgAlkokForDolg(kod).Count(d => (d.dolg_alk_belep == null || d.dolg_alk_belep.Value.Date <= Datumig.Date)
                && (d.dolg_alk_kilep == null || d.dolg_alk_kilep.Value.Date >= Datumtol.Date));
        }

        public int GetDolgozoAlkalmazasmodIdoszakbanMegszunt()
        {
            DateTime? kilep = AktDolgalk().dolg_alk_kilep;
            return kilep != null && kilep.Value.Date >= Datumtol.Date && kilep.Value.Date <= Datumig.Date ? 1 : 0;
        }

        /// <summary>UJBELEPO: 1 when the employment started in the period.</summary>
        public int GetUjBelepo()
        {
            DateTime? belep = AktDolgalk().dolg_alk_belep;
            return belep != null && belep.Value.Date >= Datumtol.Date && belep.Value.Date <= Datumig.Date ? 1 : 0;
        }

        /// <summary>NTH: 1 when the employment did not last the whole period (entry or leaving inside it).</summary>
        public int GetNemTeljesHonapotDolgozott()
        {
            Dolgalk da = AktDolgalk();
            return (da.dolg_alk_belep != null && da.dolg_alk_belep.Value.Date > Datumtol.Date)
                || (da.dolg_alk_kilep != null && da.dolg_alk_kilep.Value.Date < Datumig.Date) ? 1 : 0;
        }

        /// <summary>NITT: the days from entry to the payroll date.</summary>
        public int GetNapokSzamaBelepestolSzamfejtesig()
        {
            DateTime? belep = AktDolgalk().dolg_alk_belep;
            return belep == null ? 0 : Math.Max(0, (Szamfejtdat.Date - belep.Value.Date).Days);
        }

        /// <summary>NBIG: the days from the start of the year to entry (0 when entered in an earlier year).</summary>
        public int GetNapokSzamaEvelejetolBelepesig()
        {
            DateTime? belep = AktDolgalk().dolg_alk_belep;
            DateTime evkezd = new DateTime(Vonatkozasi.Year, 1, 1);
            return belep == null || belep.Value.Date < evkezd ? 0 : (belep.Value.Date - evkezd).Days;
        }

        /// <summary>NKTOL: the days from leaving to the end of the year (0 when not leaving in this year).</summary>
        public int GetNapokSzamaKilepestolEvvegeig()
        {
            DateTime? kilep = AktDolgalk().dolg_alk_kilep;
            DateTime evvege = new DateTime(Vonatkozasi.Year, 12, 31);
            return kilep == null || kilep.Value.Year != Vonatkozasi.Year ? 0 : (evvege - kilep.Value.Date).Days;
        }

        /// <summary>LETILTDB: the employee's garnishments in force in the period.</summary>
        public int GetLetiltDb()
        {
            int kod = DolgKod != 0 ? DolgKod : AktDolgalk().dolg_kod;
            return dbclient.GetLetiltForDolg(kod).Count(l => l.dletilt_megszun == null || l.dletilt_megszun.Value.Date >= Datumtol.Date);
        }

        /// <summary>RESZV: 1 when the employee holds shares of the employer (dolg_alk reszvenyes).</summary>
        public int GetReszvenyTulajdonos() { return AktDolgalk().reszvenyes == 1 ? 1 : 0; }

        private int AktDolgKod() { return DolgKod != 0 ? DolgKod : AktDolgalk().dolg_kod; }

        private List<Dolgnyug> NyugdijasIdoszakok()
        {
            return dbclient.GetNyugdijasIdoszakokForDolg(AktDolgKod())
                .Where(n => n.dny_naptol.Date <= Datumig.Date && (n.dny_napig == null || n.dny_napig.Value.Date >= Datumtol.Date)).OrderBy(n => n.dny_naptol).ToList();
        }

        /// <summary>NYUGDIJAS: 1 when the employee is a pensioner (dolgnyug) in the period.</summary>
        public int GetNyugdijas() { return NyugdijasIdoszakok().Count > 0 ? 1 : 0; }

        /// <summary>NYSTATUSZ: the pensioner status of the latest pensioner period overlapping the period; 0 when none.</summary>
        public int GetNyStatusz() { Dolgnyug n = NyugdijasIdoszakok().LastOrDefault(); return n == null ? 0 : (n.dny_statusz ?? 0); }

        /// <summary>MT: 1 when the employee is a member of a pension fund (nyptag) in the period.</summary>
        public int GetMaganNyugdíjPenztarTag() { return dbclient.GetAktNypTagForDolg(AktDolgKod(), Datumtol, Datumig) != null ? 1 : 0; }

        /// <summary>MTAGDIJSZ: the employee's member fee supplement percentage of the fund membership.</summary>
        public double GetMaganNyugdijMunkaVallaloiKiegSzazalek()
        {
            Nyptag n = dbclient.GetAktNypTagForDolg(AktDolgKod(), Datumtol, Datumig);
            return n == null ? 0 : (double)(n.ptag_kieg ?? 0m);
        }

        private int SulyosFogyatekos(DateTime Tol, DateTime Ig) { return dbclient.GetAktSulyosForDolg(AktDolgKod(), Tol, Ig) != null ? 1 : 0; }

        private int SulyosFogyatekosHonap(int Index)
        {
            DateTime kezd = new DateTime(Vonatkozasi.Year, ((Vonatkozasi.Month - 1) / 3) * 3 + 1 + Index, 1);
            return SulyosFogyatekos(kezd, kezd.AddMonths(1).AddDays(-1));
        }

        /// <summary>SFOGY: 1 when the employee is severely disabled in the period; SFOGY1-3 in the quarter's months.</summary>
        public int GetSulyosFogyatekos() { return SulyosFogyatekos(Datumtol, Datumig); }
        public int GetSulyosFogyatekos1() { return SulyosFogyatekosHonap(0); }
        public int GetSulyosFogyatekos2() { return SulyosFogyatekosHonap(1); }
        public int GetSulyosFogyatekos3() { return SulyosFogyatekosHonap(2); }

        /// <summary>Whether every one (at least one) of the employments lasting in the period is of the mode.</summary>
        private static bool MindAlkmod(IEnumerable<Dolgalk> Alkalmazasok, string Alkmod, DateTime Tol, DateTime Ig)
        {
            List<Dolgalk> lista = Alkalmazasok.Where(d => d != null && (d.dolg_alk_belep == null || d.dolg_alk_belep.Value.Date <= Ig.Date)
                && (d.dolg_alk_kilep == null || d.dolg_alk_kilep.Value.Date >= Tol.Date)).ToList();
            return lista.Count > 0 && lista.All(d => (d.alk_azon ?? "").Trim() == Alkmod);
        }

        /// <summary>DCSAKEF: 1 when the employee has only simplified employments (mode Z) in the period.</summary>
        public int GetDolgozoCsakEgyszerusitettFoglalkoztatott() { return MindAlkmod(dbclient.GetDolgAlkokForDolg(AktDolgKod()), "Z", Datumtol, Datumig) ? 1 : 0; }

        /// <summary>DCSAKJ: 1 when the employee has only mode J employments (rent, company car tax, phone, condominium) in the period.</summary>
        public int GetDolgozoCsakBerletiDijas() { return MindAlkmod(dbclient.GetDolgAlkokForDolg(AktDolgKod()), "J", Datumtol, Datumig) ? 1 : 0; }

        /// <summary>CSAKEF: 1 when the marked employments of the return are all simplified employments (mode Z).</summary>
        public int GetCsakEgyszerusitettFoglalkoztatott()
        {
            return MindAlkmod(KijeloltDolgozoAlkalmazasmodKodok.Select(i => dbclient.GetDolgAlk(i)), "Z", Datumtol, Datumig) ? 1 : 0;
        }

        /// <summary>KIVA: 1 when the company is taxed by KIVA (the company's kiva flag).</summary>
        public int GetKIVA()
        {
            Bceg ceg = dbclient.GetBcegAdat();
            return ceg != null && ceg.kiva == 1 ? 1 : 0;
        }

        /// <summary>KATA: 1 when the company is taxed by KATA on the reference day.</summary>
        public int GetKATA() { return dbclient.KatasCeg(Vonatkozasi) ? 1 : 0; }

        /// <summary>MTEREMTIG: the monthly claimed job creation subsidy of the supports lasting in the period.</summary>
        public double GetMteremtIgenyelt()
        {
            return (double)dbclient.GetMteremtForDolgAlk(DolgAlkId).Where(m => m.mt_naptol.Date <= Datumig.Date
                    && (m.mt_megszdat == null || m.mt_megszdat.Value.Date >= Datumtol.Date)
                    && ((m.mt_ig9 ?? m.mt_ig6) == null || (m.mt_ig9 ?? m.mt_ig6).Value.Date >= Datumtol.Date))
                .Sum(m => m.mt_igenyelt ?? 0m);
        }

        /// <summary>HOKTER: the monthly cost reimbursement (koltsterit) in force on the reference day.</summary>
        public double GetHomeOfficeKter()
        {
            DateTime nap = Vonatkozasi.Date;
            return (double)dbclient.GetKoltsteritForDolgAlk(DolgAlkId).Where(k => k.kezd_dat.Date <= nap && (k.veg_dat == null || k.veg_dat.Value.Date >= nap))
                .Sum(k => k.osszeg ?? 0m);
        }

        /// <summary>KIFIZKOD: the company's social security payer (kifizetőhely) code.</summary>
        public int GetKifizkod()
        {
            Bceg ceg = dbclient.GetBcegAdat();
            return ceg == null ? 0 : (ceg.Ceg_tbkifhely ?? 0);
        }

        /// <summary>VANBSZUN: 1 when the period has lost time of a code that suspends the insurance.</summary>
        public int GetVanBiztositasSzuneteltetes()
        {
            HashSet<string> kodok = new HashSet<string>(dbclient.GetBiztSzunIdokodok());
            return IdoNapok.Any(n => n.tenyfajta == 6 && n.tenytbkod != null && kodok.Contains(n.tenytbkod)) ? 1 : 0;
        }

        #endregion

        #region Munkaidőkeret

        /// <summary>
        /// The working time frame holding the end of the period: the company's frame (Idokeret),
        /// cut to the employment's frame-based span (DaIdokeret, which starts at entry or at a
        /// company frame start and ends at leaving, at a company frame end or never); without a
        /// company frame the employment's span, else the period itself.
        /// </summary>
        private void AktIdokeret(out DateTime Kezd, out DateTime Veg)
        {
            DateTime nap = Datumig.Date;
            DaIdokeret sajat = dbclient.GetDaIdokeretForDolgAlk(DolgAlkId).LastOrDefault(k => k.keretkezd <= nap && (k.keretveg == null || k.keretveg >= nap));
            Idokeret ceges = dbclient.GetAllIdokeret().LastOrDefault(k => k.keretkezd <= nap && k.keretveg >= nap);
            Kezd = ceges != null ? ceges.keretkezd.Date : sajat != null ? sajat.keretkezd.Date : Datumtol.Date;
            Veg = ceges != null ? ceges.keretveg.Date : (sajat != null && sajat.keretveg != null ? sajat.keretveg.Value : Datumig).Date;
            if (sajat != null && sajat.keretkezd.Date > Kezd) Kezd = sajat.keretkezd.Date;
            if (sajat != null && sajat.keretveg != null && sajat.keretveg.Value.Date < Veg) Veg = sajat.keretveg.Value.Date;
        }

        /// <summary>The legal working hours from Tol to Ig: the calendar workdays while the employment lasts times the daily hours (weekly / 5).</summary>
        private double TorvenyesOrak(DateTime Tol, DateTime Ig)
        {
            Dolgalk da = dbclient.GetDolgAlk(DolgAlkId);
            if (da == null) return 0;
            if (da.dolg_alk_belep != null && da.dolg_alk_belep.Value.Date > Tol) Tol = da.dolg_alk_belep.Value.Date;
            if (da.dolg_alk_kilep != null && da.dolg_alk_kilep.Value.Date < Ig) Ig = da.dolg_alk_kilep.Value.Date;
            int napok = 0;
            for (DateTime nap = Tol.Date; nap <= Ig.Date; nap = nap.AddDays(1))
                if (NapTipus(nap) == 0) napok++;
            return napok * (da.dolg_alk_ora ?? 0) / 5.0;
        }

        private List<Idoadat> KeretNapok()
        {
            DateTime kezd, veg;
            AktIdokeret(out kezd, out veg);
            return dbclient.GetIdoadatForIdoszak(DolgAlkId, kezd, veg);
        }

        /// <summary>The absence hours (leave, sick leave, paid absence, lost time) that count as worked in the frame.</summary>
        private double TavolletOrak(IEnumerable<Idoadat> Napok)
        {
            return Napok.Where(n => n.tenyfajta == 4 || n.tenyfajta == 5 || n.tenyfajta == 6).Sum(n => TavolletOra(n));
        }

        /// <summary>KORA: the legal working hours of the period (the month).</summary>
        public double GetLedolgozhatoMunkaidoKeretesOrakHonapban() { return TorvenyesOrak(Datumtol, Datumig); }

        /// <summary>KERETORA: the legal working hours of the whole frame.</summary>
        public double GetLedolgozhatoMunkaidoKetretesOrakIdokeretben()
        {
            DateTime kezd, veg;
            AktIdokeret(out kezd, out veg);
            return TorvenyesOrak(kezd, veg);
        }

        /// <summary>KTENYORA: the normal hours worked in the frame.</summary>
        public double GetTenyorakIdokeretben() { return (double)KeretNapok().Where(Dolgozott).Sum(n => n.tenyora ?? 0m); }

        /// <summary>ORAELTER: the scheduled hours of the period less its legal working hours.</summary>
        public double GetElteresTorvenyesMunkaidoKerettol() { return GetTervorak() - TorvenyesOrak(Datumtol, Datumig); }

        /// <summary>KORAELTER: the scheduled hours of the frame less its legal working hours.</summary>
        public double GetElteresTorvenyesMunkaidoKerettolIdokeretben()
        {
            DateTime kezd, veg;
            AktIdokeret(out kezd, out veg);
            return (double)dbclient.GetIdoadatForIdoszak(DolgAlkId, kezd, veg).Sum(n => n.tervora ?? 0m) - TorvenyesOrak(kezd, veg);
        }

        /// <summary>The hours worked above the legal hours of the period (absences counted as worked).</summary>
        public double GetKeretenFeluliOrak()
        {
            return Math.Max(0, GetLedolgozottNormalOrak() + TavolletOrak(IdoNapok) - TorvenyesOrak(Datumtol, Datumig));
        }

        public double GetAllasidoNormal_Idokeretben() { return (double)KeretNapok().Sum(n => n.allasidonormal ?? 0m); }
        public double GetAllasido0_Idokeretben() { return (double)KeretNapok().Sum(n => n.allasido0 ?? 0m); }
        public double GetAllasidoEgy_Idokeretben() { return (double)KeretNapok().Sum(n => n.allasidoegy ?? 0m); }

        /// <summary>1 when the working time frame ends in the period.</summary>
        public int GetKeretVegeSzamfejtesIdoszakban()
        {
            DateTime kezd, veg;
            AktIdokeret(out kezd, out veg);
            return veg >= Datumtol.Date && veg <= Datumig.Date ? 1 : 0;
        }

        #endregion

        #region A cég kiegészítő paraméterei

        private CegAltParameter m_CegAltPar = null;

        /// <summary>The company's additional parameters (Bceg cegaltpar), read once.</summary>
        private CegAltParameter CegAltPar
        {
            get
            {
                if (m_CegAltPar == null)
                {
                    Bceg ceg = dbclient.GetBcegAdat();
                    m_CegAltPar = (ceg == null || string.IsNullOrWhiteSpace(ceg.cegaltpar) ? null : dbclient.CegAltParameterXmlbol(ceg.cegaltpar)) ?? new CegAltParameter();
                }
                return m_CegAltPar;
            }
        }

        public int GetCafeteria() { return CegAltPar.Cafeteria; }
        /// <summary>BSZAZ: the sick leave pay percentage.</summary>
        public double GetBetegSzazalek() { return (double)CegAltPar.BetegSzazalek; }
        /// <summary>APASZAZ: the pay percentage of the second 5 days of the father's leave.</summary>
        public double GetApaSzazalek() { return (double)CegAltPar.ApaSzazalek; }
        public int GetKoronaAgazat() { return CegAltPar.KoronaAgazat; }
        public int GetKoronaAgazat2() { return CegAltPar.KoronaAgazat2; }
        /// <summary>ALLASSZAZ: the standby pay percentage under the emergency decree.</summary>
        public double GetAllasSzazalek() { return (double)CegAltPar.AllasSzazalek; }
        public int SzochoLevonSzakk50() { return CegAltPar.SzochoLevon; }
        public int SzakkepzesiJogosult() { return CegAltPar.SzakkepzesiJogosult; }
        public int GetSZJA25Gongyolt() { return CegAltPar.SZJA25G; }
        public int GetCegKedvezmenyesUzemanyagTolto() { return CegAltPar.UzemanyagtoltoKedvezmeny; }

        #endregion

        #region A 25 év alattiak szja-mentessége

        /// <summary>
        /// Whether the month is an entitlement month of the under-25 income tax exemption: the
        /// employee has not turned 25 before the month (the month of the 25th birthday still counts).
        /// </summary>
        private bool Jogosultsagi25Honap(int Ev, int Honap)
        {
            DateTime? szuldat = AktDolgozo().szuldat;
            return szuldat != null && szuldat.Value.Date.AddYears(25) >= new DateTime(Ev, Honap, 1);
        }

        /// <summary>The Index-th (0-2) month of the reference quarter; -1: the reference month.</summary>
        private int NegyedevHonap(int Index)
        {
            return Index < 0 ? Vonatkozasi.Month : ((Vonatkozasi.Month - 1) / 3) * 3 + 1 + Index;
        }

        private int SzjaMentes25(int Index) { return Jogosultsagi25Honap(Vonatkozasi.Year, NegyedevHonap(Index)) ? 1 : 0; }

        /// <summary>The entitlement months of the year up to the end of the month.</summary>
        private int JogosultsagHonapok25(int Index)
        {
            int db = 0;
            for (int ho = 1; ho <= NegyedevHonap(Index); ho++)
                if (Jogosultsagi25Honap(Vonatkozasi.Year, ho)) db++;
            return db;
        }

        /// <summary>SZJAMENTES: 1 when the month is an under-25 exemption month (SZJAMENTES1-3: the quarter's months).</summary>
        public int GetSzjaMentes() { return SzjaMentes25(-1); }
        public int GetSzjaMentes1() { return SzjaMentes25(0); }
        public int GetSzjaMentes2() { return SzjaMentes25(1); }
        public int GetSzjaMentes3() { return SzjaMentes25(2); }

        /// <summary>MJOGHO: the under-25 entitlement months of the year up to the payroll month (MJOGHO1-3: to the end of the quarter's months).</summary>
        public int GetJogosultsagHonap() { return JogosultsagHonapok25(-1); }
        public int GetJogosultsagHonap1() { return JogosultsagHonapok25(0); }
        public int GetJogosultsagHonap2() { return JogosultsagHonapok25(1); }
        public int GetJogosultsagHonap3() { return JogosultsagHonapok25(2); }

        #endregion

        #region Előző rendszerből hozott pótlékok (távolléti díj)

        /// <summary>The previous system's supplement rows (epotlek) of the ElozoHo months before the payroll month.</summary>
        private List<Epotlek> ElozoPotlekok(int ElozoHo)
        {
            DateTime ho = new DateTime(Szamfejtdat.Year, Szamfejtdat.Month, 1);
            DateTime tol = ho.AddMonths(-Math.Max(0, ElozoHo));
            List<Epotlek> sorok = new List<Epotlek>();
            for (int ev = tol.Year; ev <= ho.Year; ev++)
                sorok.AddRange(dbclient.GetAllEpotlekForEv(DolgAlkId, (short)ev));
            return sorok.Where(e =>
            {
                DateTime d = new DateTime(e.epotlek_ev, e.epotlek_honap, 1);
                return d >= tol && d < ho;
            }).ToList();
        }

        /// <summary>PO: the previous system's supplements of the ElozoHo months before the payroll month.</summary>
        public bool TavolletiPotlekErtek(int ElozoHo, ref double Ertek, ref string Hiba)
        {
            Ertek = (double)ElozoPotlekok(ElozoHo).Sum(e => e.epotlek_potlek ?? 0m);
            return true;
        }

        /// <summary>PN: the previous system's supplement days of the ElozoHo months before the payroll month.</summary>
        public bool TavolletiPotlekNapErtek(int ElozoHo, ref double Ertek, ref string Hiba)
        {
            Ertek = (double)ElozoPotlekok(ElozoHo).Sum(e => e.epotlek_nap ?? 0m);
            return true;
        }

        #endregion

        #region Az alkalmazás és a dolgozó egyéb adatai (dolg_alk_egyeb, dolg_egyeb)

        private dolgalkegyebtipus AlkEgyeb() { return dbclient.DolgalkEgyedAdatXmlbol(AktDolgalk().dolg_alk_egyeb) ?? new dolgalkegyebtipus(); }

        private dolgegyebtipus DolgEgyeb() { return dbclient.DolgEgyedAdatXmlbol(AktDolgozo().dolg_egyeb) ?? new dolgegyebtipus(); }

        /// <summary>VANKORKEDV: 1 when the employment is marked early-retirement (korkedvezményes) and its dates overlap the period.</summary>
        public int GetVanKorkedv()
        {
            dolgalkegyebtipus e = AlkEgyeb();
            korkedvezmenytipus k = e.KorkedvAdat ?? new korkedvezmenytipus();
            return e.Korkedv && (k.KorkedvDatum == null || k.KorkedvDatum.Value.Date <= Datumig.Date) && (k.KorkedvVege == null || k.KorkedvVege.Value.Date >= Datumtol.Date) ? 1 : 0;
        }

        /// <summary>The date of the apprentice's successful exam (dolg_alk_egyeb SikeresVizsga); null when none.</summary>
        public DateTime? GetVizsgaDatum() { return AlkEgyeb().SikeresVizsga; }

        /// <summary>VIZSGAHO: 1 when the successful exam falls in the payroll month.</summary>
        public int GetIsVizsgaHonap()
        {
            DateTime? d = GetVizsgaDatum();
            return d != null && d.Value.Year == Vonatkozasi.Year && d.Value.Month == Vonatkozasi.Month ? 1 : 0;
        }

        /// <summary>KKUTAS: the employment meets the conditions of the fuel station employee allowance.</summary>
        public int GetDolgozoKedvezmenyesBenzinkutas() { return AlkEgyeb().KedvezmenyesBenzinkutas; }

        /// <summary>The employment's main activity needs secondary qualification (FotevekenysegKozepfoku).</summary>
        public int GetDolgAlkKozepfoku() { return AlkEgyeb().FotevekenysegKozepfoku ?? 0; }

        /// <summary>OSTERMELO: 1 when the employee is a primary producer (dolg_egyeb Ostermelo).</summary>
        public int GetOstermelo() { return DolgEgyeb().Ostermelo ? 1 : 0; }

        /// <summary>EMAILENG: sending the lists by e-mail is allowed for the employee (dolg_egyeb ListakMailben).</summary>
        public int GetEmailEng() { return DolgEgyeb().ListakMailben; }

        #endregion

        #region Adókedvezmények (családi, első házasok)

        /// <summary>The start, end, amount and claimant of an allowance record, to treat the two kinds alike.</summary>
        private class KedvezmenyIdoszak
        {
            public DateTime Tol;
            public DateTime? Ig;
            public decimal Osszeg;
            public int Igenybevevo;
        }

        private List<KedvezmenyIdoszak> CsaladiKedvezmenyek()
        {
            return dbclient.GetAdokedvForDolg(AktDolgKod()).Select(a => new KedvezmenyIdoszak()
            { Tol = a.akedv_tol, Ig = a.akedv_ig, Osszeg = a.akedv_igenybevett ?? a.akedv_jar ?? 0m, Igenybevevo = a.akedv_igenybevevo }).ToList();
        }

        private List<KedvezmenyIdoszak> HazasKedvezmenyek()
        {
            return dbclient.GetHazaskedvForDolg(AktDolgKod()).Select(a => new KedvezmenyIdoszak()
            { Tol = a.hkedv_tol, Ig = a.hkedv_ig, Osszeg = a.hkedv_igenybevett ?? a.hkedv_jar ?? 0m, Igenybevevo = a.hkedv_igenybevevo }).ToList();
        }

        /// <summary>The records overlapping the period (Index -1) or the Index-th (0-2) month of the reference quarter.</summary>
        private List<KedvezmenyIdoszak> KedvezmenyIdoszakban(List<KedvezmenyIdoszak> Lista, int Index)
        {
            DateTime tol = Datumtol.Date, ig = Datumig.Date;
            if (Index >= 0)
            {
                tol = new DateTime(Vonatkozasi.Year, ((Vonatkozasi.Month - 1) / 3) * 3 + 1 + Index, 1);
                ig = tol.AddMonths(1).AddDays(-1);
            }
            return Lista.Where(k => k.Tol.Date <= ig && (k.Ig == null || k.Ig.Value.Date >= tol)).OrderBy(k => k.Tol).ToList();
        }

        /// <summary>The claimant in the variables' code (0 another, 1 the employee, 2 shared); the records store 0 the employee, 1 another, 2 shared.</summary>
        private int KedvezmenyIgenybevevo(List<KedvezmenyIdoszak> Lista, int Index)
        {
            KedvezmenyIdoszak k = KedvezmenyIdoszakban(Lista, Index).LastOrDefault();
            return k == null ? 0 : k.Igenybevevo == 0 ? 1 : k.Igenybevevo == 1 ? 0 : k.Igenybevevo;
        }

        /// <summary>AKEDV: the family tax allowance claimed (or due) by the records of the period; AKEDV1-3: 1 when there is one in the quarter's month.</summary>
        public double GetCsaladiAdoKedvezmeny() { return (double)KedvezmenyIdoszakban(CsaladiKedvezmenyek(), -1).Sum(k => k.Osszeg); }
        public double GetCsaladiAdoKedvezmeny1() { return KedvezmenyIdoszakban(CsaladiKedvezmenyek(), 0).Count > 0 ? 1 : 0; }
        public double GetCsaladiAdoKedvezmeny2() { return KedvezmenyIdoszakban(CsaladiKedvezmenyek(), 1).Count > 0 ? 1 : 0; }
        public double GetCsaladiAdoKedvezmeny3() { return KedvezmenyIdoszakban(CsaladiKedvezmenyek(), 2).Count > 0 ? 1 : 0; }

        /// <summary>AIGENYBE: who claims the family allowance (0 another, 1 the employee, 2 shared).</summary>
        public int GetCsaladiAdoKedvezmenyIgenybevevo() { return KedvezmenyIgenybevevo(CsaladiKedvezmenyek(), -1); }
        public int GetCsaladiAdoKedvezmenyIgenybevevo1() { return KedvezmenyIgenybevevo(CsaladiKedvezmenyek(), 0); }
        public int GetCsaladiAdoKedvezmenyIgenybevevo2() { return KedvezmenyIgenybevevo(CsaladiKedvezmenyek(), 1); }
        public int GetCsaladiAdoKedvezmenyIgenybevevo3() { return KedvezmenyIgenybevevo(CsaladiKedvezmenyek(), 2); }

        /// <summary>HKEDV: 1 when the first marriage allowance is in force in the period (HKEDV1-3: in the quarter's month).</summary>
        public double GetIfjuHazasAdoKedvezmeny() { return KedvezmenyIdoszakban(HazasKedvezmenyek(), -1).Count > 0 ? 1 : 0; }
        public double GetIfjuHazasAdoKedvezmeny1() { return KedvezmenyIdoszakban(HazasKedvezmenyek(), 0).Count > 0 ? 1 : 0; }
        public double GetIfjuHazasAdoKedvezmeny2() { return KedvezmenyIdoszakban(HazasKedvezmenyek(), 1).Count > 0 ? 1 : 0; }
        public double GetIfjuHazasAdoKedvezmeny3() { return KedvezmenyIdoszakban(HazasKedvezmenyek(), 2).Count > 0 ? 1 : 0; }

        /// <summary>HIGENYBE: who claims the first marriage allowance (0 another, 1 the employee, 2 shared).</summary>
        public int GetIfjuHazasAdoKedvezmenyIgenybevevo() { return KedvezmenyIgenybevevo(HazasKedvezmenyek(), -1); }
        public int GetIfjuHazasAdoKedvezmenyIgenybevevo1() { return KedvezmenyIgenybevevo(HazasKedvezmenyek(), 0); }
        public int GetIfjuHazasAdoKedvezmenyIgenybevevo2() { return KedvezmenyIgenybevevo(HazasKedvezmenyek(), 1); }
        public int GetIfjuHazasAdoKedvezmenyIgenybevevo3() { return KedvezmenyIgenybevevo(HazasKedvezmenyek(), 2); }

        /// <summary>AESZ: the tax advance percentage set for the employment (dolg_alk_adoe).</summary>
        public double GetAdoElolegSzazalek() { return (double)(AktDolgalk().dolg_alk_adoe ?? 0m); }

        #endregion
    }
}
