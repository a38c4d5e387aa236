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

        #endregion
    }
}
