using System;
using System.Collections.Generic;
using System.Linq;
using berdotnet;
using KifejezesKiertekeloLib;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// A bérfüggvények (Ber*FunkcioToken) adatlekérdezései és a számfejtés adatainak kezelése.
    /// </summary>
    public partial class BerKifejezesParameter
    {
        /// <summary>
        /// Loads the global variables of the payroll year (EgyebValt) and the other variables
        /// (UjEValt) with their values valid on Szamfejtdat; names are kept upper-cased.
        /// </summary>
        public void GlobalisValtozoTolt()
        {
            m_GlobalisValtozok.Clear();
            EgyebValt ev = dbclient.GetEgyebParForEv(Szamfejtdat.Year);
            if (ev != null && !string.IsNullOrWhiteSpace(ev.valtozok))
            {
                foreach (EgyebValtAdat a in dbclient.EgyebValtParameterXmlbol(ev.valtozok) ?? new List<EgyebValtAdat>())
                {
                    if (!string.IsNullOrWhiteSpace(a.ValtNev))
                        m_GlobalisValtozok[a.ValtNev.Trim().ToUpper()] = a.ValtErtek;
                }
            }
            m_UjEgyebValtozok.Clear();
            foreach (KeyValuePair<string, double> kv in dbclient.GetUjEgyebValtozokErteke(Szamfejtdat))
                m_UjEgyebValtozok[kv.Key.Trim().ToUpper()] = kv.Value;
            m_TovabbiAdatNevek = null;
            m_CegAltPar = null;
            m_JogcimKodok = null;
            m_CsoportSulyok.Clear();
            m_CsoportSulyokMind.Clear();
            m_AlkKarDolgAlkId = -1;
        }

        /// <summary>Clears the card (karton) selection: employee, employment, years and months.</summary>
        public void KartonUrit()
        {
            KartonDolgKod = 0;
            KartonDolgAlkId = 0;
            KartonEvtol = 0;
            KartonEvig = 0;
            KartonHotol = 0;
            KartonHoig = 0;
        }

        /// <summary>
        /// Drops the cached taxation mode values so the next read queries them again. The getters
        /// of this class keep no such cache (each read queries), so there is nothing to drop.
        /// </summary>
        public void AdozasmodValtozoUrit()
        {
        }

        /// <summary>
        /// Drops the cached time data (idoadat) days so the next read queries them again.
        /// </summary>
        public void IdoAdatValtozoUrit()
        {
            m_IdoNapok = null;
        }

        /// <summary>The workdays between the two days (both included) by the company's calendar.</summary>
        public int GetMunkanapokSzama_Intervall(DateTime Datumtol, DateTime Datumig)
        {
            return dbclient.NaptarGetMunkanapokSzama(Datumtol, Datumig);
        }

        /// <summary>The leaving date of the employment (DolgAlkId); null when it has none.</summary>
        public DateTime? GetKilepDat()
        {
            Dolgalk da = dbclient.GetDolgAlk(DolgAlkId);
            return da == null ? null : da.dolg_alk_kilep;
        }

        /// <summary>
        /// ALK: 1 when the employment's mode (alk_azon) is among the listed modes (found in the
        /// text), else 0; false when the employment does not exist.
        /// </summary>
        public bool DolgozoAlkalmazasAzonositoSzerepelAFelsoroltakKozott(string Alkmodok, ref int Szerepel, ref string Hiba)
        {
            Dolgalk da = dbclient.GetDolgAlk(DolgAlkId);
            if (da == null)
            {
                Hiba = "Nincs ilyen alkalmazás: " + DolgAlkId;
                return false;
            }
            Szerepel = !string.IsNullOrEmpty(da.alk_azon) && (Alkmodok ?? "").Contains(da.alk_azon) ? 1 : 0;
            return true;
        }

        /// <summary>
        /// AO: the original value of the pay item over the payrolls of the period: the current
        /// value (as O) less the changes the self-revision made to corrected payrolls (ELTER).
        /// </summary>
        public bool JogcimAlapErtek(string Jogcim, DateTime Datumtol, DateTime Datumig, bool Kapcsolt, bool Szamfejtett, bool Eves, ref double Ertek, ref string Hiba)
        {
            double elteres = 0;
            if (!JogcimErtek(Jogcim, Datumtol, Datumig, Kapcsolt, Szamfejtett, Eves, ref Ertek, ref Hiba, false)
                || !JogcimElteresErtek(Jogcim, Datumtol, Datumig, Kapcsolt, Szamfejtett, Eves, ref elteres, ref Hiba))
                return false;
            Ertek -= elteres;
            return true;
        }

        /// <summary>
        /// NF(tipus; ország): the hours worked abroad in international haulage (EUOra) in the country
        /// (e.g. 'DE') in the period by the employments in scope: O the hours, B the hours each at
        /// the country's hourly minimum wage (EUOraber) in force on the day.
        /// </summary>
        public bool DolgozoAlkalmazasNfuvarSzamol(string Tipus, string Orszag, ref double Ertek, ref string Hiba)
        {
            string orszag = (Orszag ?? "").Trim();
            if (!dbclient.EUAzonExists(orszag))
            {
                Hiba = "Nem létező ország: " + orszag;
                return false;
            }
            List<EUOra> sorok = dbclient.GetEUOraOrszagra(Hatokor(false), orszag, Datumtol, Datumig);
            Ertek = Tipus == "B" ? (double)sorok.Sum(s => (s.ledolgora ?? 0m) * dbclient.GetEUOraberNapra(orszag, s.eu_datum))
                : (double)sorok.Sum(s => s.ledolgora ?? 0m);
            return true;
        }

        /// <summary>
        /// OVSZAKK, OKSZAKK (and the 50% variants from July): the pay item as OV/OK, over the months
        /// of the interval for which the company is entitled to the vocational training allowance
        /// (szakképzési paraméterek: a non-zero entitlement of the month).
        /// </summary>
        public bool JogcimErtekOVOKSzakk(string Jogcim, DateTime Datumtol, DateTime Datumig, ref double Ertek, ref string Hiba)
        {
            return HonaponkentOsszegez(Datumtol, Datumig, h => SzakkJogosultsag(h) != 0,
                (DateTime tol, DateTime ig, ref double e, ref string hiba) => JogcimErtekOVOK(Jogcim, tol, ig, ref e, ref hiba), ref Ertek, ref Hiba);
        }

        public bool IsGlobalisValtozo(string Nev)
        {
            return m_GlobalisValtozok.ContainsKey(Nev.ToUpper());
        }

        public bool IsTovabbiAdat(string Nev)
        {
            if (m_TovabbiAdatNevek == null)
                m_TovabbiAdatNevek = new HashSet<string>(dbclient.GetAllBpvaltNevToUpper());
            return m_TovabbiAdatNevek.Contains(Nev.ToUpper());
        }

        public bool IsUjEgyebValtozo(string Nev)
        {
            return m_UjEgyebValtozok.ContainsKey(Nev.ToUpper());
        }

        /// <summary>
        /// OVSZAKKH, OKSZAKKH, OSZAKKH(szakkjogos; ...): the pay item as OV/OK, over the months of the
        /// interval whose entitlement (szakképzési paraméterek, month by month) is the given one.
        /// Havonta (OSZAKKH, the interval itself) and the year-to-date variants are both taken month
        /// by month.
        /// </summary>
        public bool JogcimErtekOVOKSzakkH(string Jogcim, int Szakkjogos, DateTime Datumtol, DateTime Datumig, bool Havonta, ref double Ertek, ref string Hiba)
        {
            return HonaponkentOsszegez(Datumtol, Datumig, h => SzakkJogosultsag(h) == Szakkjogos,
                (DateTime tol, DateTime ig, ref double e, ref string hiba) => JogcimErtekOVOK(Jogcim, tol, ig, ref e, ref hiba), ref Ertek, ref Hiba);
        }

        /// <summary>
        /// OINTK: the pay item (as O) over the months of the interval at whose end the company was
        /// taxed by KIVA (KIVAHO), when the company is not in the sector of the second emergency
        /// relief (cégparaméter KoronaAgazat2); otherwise 0.
        /// </summary>
        public bool JogcimErtekKIVANemKorona(string Jogcim, DateTime Datumtol, DateTime Datumig, bool Kapcsolt, bool Szamfejtett, bool Eves, ref double Ertek, ref string Hiba)
        {
            if (JogcimSuly(Jogcim, ref Hiba) == null)
                return false;
            Ertek = 0;
            if (CegAltPar.KoronaAgazat2 == 1)
                return true;
            return JogcimKIVAErtek(Jogcim, Datumtol, Datumig, Kapcsolt, Szamfejtett, Eves, ref Ertek, ref Hiba);
        }

        /// <summary>
        /// ANY(nyomtazon; kód...): the value the ANYK form passes for the code: the code's formula
        /// (ApehNyomtKeplet of the form, NyomtipAzon, else the form being made) evaluated for the
        /// same employee and period, rounded as the form writes it.
        /// </summary>
        public bool ANYErtek(int Kod, ref double Ertek, ref string Hiba)
        {
            Ertek e = NyomtatvanyMezoErtek(Kod, ref Hiba);
            if (e == null)
                return false;
            Ertek = e.ErtekTipus == KifejezesKiertekeloLib.Ertek.Tipus.EgeszErtek ? e.EgeszErtek
                : e.ErtekTipus == KifejezesKiertekeloLib.Ertek.Tipus.LebegopontosErtek ? Math.Round(e.LebegopontosErtek, 0, MidpointRounding.AwayFromZero) : 0;
            return true;
        }

        /// <summary>AOV, AOK: the original value (as AO) over the marked employments and units (as OV/OK).</summary>
        public bool JogcimAlapErtekOVOK(string Jogcim, DateTime Datumtol, DateTime Datumig, ref double Ertek, ref string Hiba)
        {
            Dictionary<string, short> j = JogcimSuly(Jogcim, ref Hiba);
            double elteres = 0;
            if (j == null || !JogcimErtekOVOK(Jogcim, Datumtol, Datumig, ref Ertek, ref Hiba)
                || !OsszegezElteres(j, null, Datumtol, Datumig, OVOKHatokor(), SzervSzures(true), false, ref elteres, ref Hiba))
                return false;
            Ertek -= elteres;
            return true;
        }

        /// <summary>
        /// ELTER: how much the pay item changed against its original value: over the payrolls of the
        /// period corrected by self-revision, the current value less that of the first kept version
        /// (Szamsor_elozo); in a payroll the payroll being evaluated counts with its computed value.
        /// </summary>
        public bool JogcimElteresErtek(string Jogcim, DateTime Datumtol, DateTime Datumig, bool Kapcsolt, bool Szamfejtett, bool Eves, ref double Ertek, ref string Hiba)
        {
            Dictionary<string, short> j = JogcimSuly(Jogcim, ref Hiba);
            return j != null && OsszegezElteres(j, null, Datumtol, Datumig, Hatokor(Kapcsolt), SzervSzures(false), Eves, ref Ertek, ref Hiba);
        }

        /// <summary>ELTER for a group: its items weighted as in the group (by the payroll's employment mode).</summary>
        public bool CsoportElteresErtek(string Csoport, DateTime Datumtol, DateTime Datumig, bool Kapcsolt, bool Szamfejtett, bool Eves, ref double Ertek, ref string Hiba)
        {
            Dictionary<string, short> j = CsoportSuly(Csoport, ref Hiba);
            return j != null && OsszegezElteres(j, CsoportSulyMind(Csoport), Datumtol, Datumig, Hatokor(Kapcsolt), SzervSzures(false), Eves, ref Ertek, ref Hiba);
        }

        /// <summary>
        /// IOQ(n): the hours worked (time data, actual hours of the worked days) in the n months
        /// before the payroll month by the linked employments, as IO sums (from the first entry at
        /// the earliest, to the end of the previous month).
        /// </summary>
        public bool TavolletiDijOrakQ(int ElozoHo, ref double Ertek, ref string Hiba)
        {
            DateTime ig = new DateTime(Szamfejtdat.Year, Szamfejtdat.Month, 1).AddDays(-1);
            DateTime tol = new DateTime(Szamfejtdat.Year, Szamfejtdat.Month, 1).AddMonths(-ElozoHo);
            DateTime elso = GetElsoBelepDat();
            if (tol < elso)
                tol = elso;
            Ertek = (double)dbclient.GetKapcsoltDolgAlkIdk(DolgAlkId).Sum(id => dbclient.GetIdoadatForIdoszak(id, tol, ig).Where(Dolgozott).Sum(n => n.tenyora ?? 0m));
            return true;
        }

        /// <summary>SO: the pay item (as O) over the months of the interval at whose end the company was not taxed by KIVA (the social contribution tax base).</summary>
        public bool JogcimSzochoErtek(string Jogcim, DateTime Datumtol, DateTime Datumig, bool Kapcsolt, bool Szamfejtett, bool Eves, ref double Ertek, ref string Hiba)
        {
            if (Eves)
                Datumtol = new DateTime(Datumig.Year, 1, 1);
            return HonaponkentOsszegez(Datumtol, Datumig, h => !KivasHonapVegen(h),
                (DateTime tol, DateTime ig, ref double e, ref string hiba) => JogcimErtek(Jogcim, tol, ig, Kapcsolt, Szamfejtett, false, ref e, ref hiba, false), ref Ertek, ref Hiba);
        }

        /// <summary>W: the pay item (as O) over the months of the interval at whose end the company was taxed by KIVA (the KIVA base).</summary>
        public bool JogcimKIVAErtek(string Jogcim, DateTime Datumtol, DateTime Datumig, bool Kapcsolt, bool Szamfejtett, bool Eves, ref double Ertek, ref string Hiba)
        {
            if (Eves)
                Datumtol = new DateTime(Datumig.Year, 1, 1);
            return HonaponkentOsszegez(Datumtol, Datumig, KivasHonapVegen,
                (DateTime tol, DateTime ig, ref double e, ref string hiba) => JogcimErtek(Jogcim, tol, ig, Kapcsolt, Szamfejtett, false, ref e, ref hiba, false), ref Ertek, ref Hiba);
        }

        /// <summary>WV, WK: the KIVA base (as W) over the marked employments and units (as OV/OK).</summary>
        public bool JogcimKIVAErtekOVOK(string Jogcim, DateTime Datumtol, DateTime Datumig, ref double Ertek, ref string Hiba)
        {
            return HonaponkentOsszegez(Datumtol, Datumig, KivasHonapVegen,
                (DateTime tol, DateTime ig, ref double e, ref string hiba) => JogcimErtekOVOK(Jogcim, tol, ig, ref e, ref hiba), ref Ertek, ref Hiba);
        }

        public bool IngErtek(DateTime Datumtol, DateTime Datumig, ref double Ertek, ref string Hiba)
        {
            return NincsMegirva("IngErtek", ref Hiba);
        }

        /// <summary>
        /// KBER: the item's value prepared for this payroll in a foreign currency (előkészítés for the
        /// payroll date, else the standing one of the year, with its devrovnev) in forints at the
        /// payroll date's exchange rate; a value in forints (no currency) is taken as it is.
        /// </summary>
        public bool KberSzamol(string Jogcim, ref double Ertek, ref string Hiba)
        {
            Dictionary<string, short> j = JogcimSuly(Jogcim, ref Hiba);
            if (j == null)
                return false;
            string kod = j.Keys.First();
            SzelokeszitDatumra d = dbclient.GetSzelokeszitDatumraForSzamfejt(DolgAlkId, Szamfejtdat).FirstOrDefault(s => s.jogcimkod == kod);
            Szelokeszit sz = d != null ? null : dbclient.GetSzelokeszitForDolgAlk(Ev, DolgAlkId).FirstOrDefault(s => s.jogcimkod == kod);
            decimal ertek = d != null ? (d.elokesz_ertek ?? 0m) : sz != null ? (sz.elokesz_ertek ?? 0m) : 0m;
            string deviza = ((d != null ? d.devrovnev : sz != null ? sz.devrovnev : null) ?? "").Trim();
            if (deviza == "" || deviza == "HUF")
            {
                Ertek = (double)ertek;
                return true;
            }
            DevizaArfolyam a = DevizaArfolyamok == null ? null : DevizaArfolyamok.FirstOrDefault(r => r.DevrovNev == deviza);
            if (a == null)
            {
                Hiba = "Nincs " + deviza + " árfolyam a számfejtés dátumára (" + Szamfejtdat.ToString("yyyy.MM.dd") + ")";
                return false;
            }
            Ertek = (double)(ertek * a.devertk);
            return true;
        }

        /// <summary>
        /// SZOCNEMKER: the pay item over the payrolls of the period of the employments in scope
        /// whose employee has, on the payroll date, a social contribution allowance that needs a
        /// request (kedvez_tipus 23-26, EditableKedvezRecord.KellKerelemBeker) not requested here
        /// (kerelem not set).
        /// </summary>
        public bool SzochoNemKerErtek(string Jogcim, DateTime Datumtol, DateTime Datumig, bool Kapcsolt, bool Szamfejtett, bool Eves, ref double Ertek, ref string Hiba)
        {
            Dictionary<string, short> j = JogcimSuly(Jogcim, ref Hiba);
            if (j == null)
                return false;
            if (Eves)
                Datumtol = new DateTime(Datumig.Year, 1, 1);
            double osszeg = 0;
            foreach (int id in Hatokor(Kapcsolt) ?? dbclient.GetDolgAlkokIdoszakban(Datumtol, Datumig).Select(a => a.dolg_alk_id).ToList())
            {
                Dolgalk da = dbclient.GetDolgAlk(id);
                if (da == null)
                    continue;
                List<Kedvez> nemkert = dbclient.GetKedvezForDolg(da.dolg_kod).Where(k => new EditableKedvezRecord(dbclient, k).KellKerelemBeker && k.kerelem != 1).ToList();
                List<DateTime> napok = dbclient.GetSzfejDatumok(id, Datumtol, Datumig);
                // The payroll being calculated is stored only after its evaluation (SzamfejtClass), as Osszegez reads it.
                if (KepletTipus == (short)KifejParTipus.Szamfejtes && id == DolgAlkId && Szamfejtdat >= Datumtol && Szamfejtdat <= Datumig && !napok.Contains(Szamfejtdat))
                    napok.Add(Szamfejtdat);
                foreach (DateTime nap in napok)
                {
                    if (!nemkert.Any(k => k.kedvez_kezddat.Date <= nap.Date && (k.kedvez_vegdat == null || k.kedvez_vegdat.Value.Date >= nap.Date)))
                        continue;
                    double e = 0;
                    if (!Osszegez(j, nap, nap, new List<int> { id }, SzervSzures(false), Szamfejtett, false, false, ref e, ref Hiba))
                        return false;
                    osszeg += e;
                }
            }
            Ertek = osszeg;
            return true;
        }

        /// <summary>
        /// ANYH(hasonlított érték; nyomtazon; kód): 1 when the value the ANYK form passes for the code
        /// (as ANY; a text field by its text) equals the compared value, else 0.
        /// </summary>
        public bool ANYHasonlitErtek(int Kod, string Hasonlitott, ref int Egyezik, ref string Hiba)
        {
            Ertek e = NyomtatvanyMezoErtek(Kod, ref Hiba);
            if (e == null)
                return false;
            string h = (Hasonlitott ?? "").Trim();
            decimal szam;
            if (e.ErtekTipus == KifejezesKiertekeloLib.Ertek.Tipus.SzovegErtek)
                Egyezik = (e.SzovegErtek ?? "").Trim() == h ? 1 : 0;
            else
            {
                decimal ertek = e.ErtekTipus == KifejezesKiertekeloLib.Ertek.Tipus.EgeszErtek ? e.EgeszErtek : Math.Round((decimal)e.LebegopontosErtek, 0, MidpointRounding.AwayFromZero);
                Egyezik = decimal.TryParse(h.Replace(',', '.'), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out szam) && szam == ertek ? 1 : 0;
            }
            return true;
        }

        /// <summary>
        /// AM: 1 when the employment's quality code (alkmin_kod) equals the given one, else 0;
        /// false when the employment does not exist.
        /// </summary>
        public bool DolgozoAlkalmazasminosegEgyezik(string Alkminoseg, ref int Egyezik, ref string Hiba)
        {
            Dolgalk da = dbclient.GetDolgAlk(DolgAlkId);
            if (da == null)
            {
                Hiba = "Nincs ilyen alkalmazás: " + DolgAlkId;
                return false;
            }
            Egyezik = (da.alkmin_kod ?? "").Trim() == (Alkminoseg ?? "").Trim() ? 1 : 0;
            return true;
        }

        public bool AtalanyadozoFoglMinEgyezik(string FoglMin, ref int Egyezik, ref string Hiba)
        {
            Egyezik = (AtalanyFoglMin ?? "").Trim() == (FoglMin ?? "").Trim() ? 1 : 0;
            return true;
        }

        /// <summary>
        /// LETSZAM...: the average headcount of the period: the days each employment of the listed
        /// modes (AlkalmazasmodString, all when empty; of the selected units in lists) lasts in
        /// Datumtol..Datumig, summed and divided by the days of the period.
        /// </summary>
        public bool LetszamSzamol(ref double Letszam, DateTime Datumtol, DateTime Datumig, ref string Hiba)
        {
            if (Datumig < Datumtol)
            {
                Letszam = 0;
                return true;
            }
            string alkmodok = (AlkalmazasmodString ?? "").Trim();
            List<int> szervek = SzervSzures(false);
            double napok = 0;
            foreach (Dolgalk da in dbclient.GetDolgAlkokIdoszakban(Datumtol.Date, Datumig.Date))
            {
                if (alkmodok != "" && (string.IsNullOrWhiteSpace(da.alk_azon) || !alkmodok.Contains(da.alk_azon.Trim())))
                    continue;
                if (szervek != null && (da.szerv_kod == null || !szervek.Contains(da.szerv_kod.Value)))
                    continue;
                DateTime tol = (da.dolg_alk_belep ?? da.dolg_alk_kezddat ?? Datumtol).Date, ig = (da.dolg_alk_kilep ?? Datumig).Date;
                if (tol < Datumtol.Date) tol = Datumtol.Date;
                if (ig > Datumig.Date) ig = Datumig.Date;
                if (ig >= tol)
                    napok += (ig - tol).Days + 1;
            }
            Letszam = napok / ((Datumig.Date - Datumtol.Date).Days + 1);
            return true;
        }

        /// <summary>KIVAHO(év; hó): 1 when the company was taxed by KIVA at the end of the month, else 0.</summary>
        public bool KIVAHO(DateTime Datum, ref double KIVA, ref string Hiba)
        {
            KIVA = KivasHonapVegen(Datum) ? 1 : 0;
            return true;
        }

        #region Segédfüggvények a lekérdezésekhez

        private delegate bool IdoszakOsszegzo(DateTime Tol, DateTime Ig, ref double Ertek, ref string Hiba);

        /// <summary>
        /// The sum of Osszegzo over the months of Tol..Ig (each cut to the interval) whose last day
        /// the condition lets through.
        /// </summary>
        private bool HonaponkentOsszegez(DateTime Tol, DateTime Ig, Func<DateTime, bool> Feltetel, IdoszakOsszegzo Osszegzo, ref double Ertek, ref string Hiba)
        {
            double osszeg = 0;
            for (DateTime ho = new DateTime(Tol.Year, Tol.Month, 1); ho <= Ig; ho = ho.AddMonths(1))
            {
                DateTime tol = ho < Tol ? Tol : ho, ig = ho.AddMonths(1).AddDays(-1);
                if (ig > Ig) ig = Ig;
                if (ig < tol || !Feltetel(ho.AddMonths(1).AddDays(-1)))
                    continue;
                double e = 0;
                if (!Osszegzo(tol, ig, ref e, ref Hiba))
                    return false;
                osszeg += e;
            }
            Ertek = osszeg;
            return true;
        }

        /// <summary>Whether the company is taxed by KIVA (its kiva flag) on the day, within its activity (ceg_tevkezd..ceg_tevveg).</summary>
        private bool KivasHonapVegen(DateTime Nap)
        {
            Bceg ceg = dbclient.GetBcegAdat();
            return ceg != null && ceg.kiva == 1 && (ceg.ceg_tevkezd == null || ceg.ceg_tevkezd.Value.Date <= Nap.Date)
                && (ceg.ceg_tevveg == null || ceg.ceg_tevveg.Value.Date >= Nap.Date);
        }

        private short m_SzakkEv = 0;
        private SzakkJogosAdat m_SzakkJogos = null;

        /// <summary>The company's vocational training entitlement of the day's month (CegIdoszak param, szakképzési paraméterek); 0 when not set.</summary>
        private short SzakkJogosultsag(DateTime Nap)
        {
            if (m_SzakkJogos == null || m_SzakkEv != Nap.Year)
            {
                CegIdoszak ci = dbclient.GetCegIdoszak((short)Nap.Year);
                m_SzakkJogos = (ci == null || string.IsNullOrWhiteSpace(ci.param) ? null : dbclient.CegIdoszakParameterXmlbol(ci.param)) ?? new SzakkJogosAdat();
                m_SzakkEv = (short)Nap.Year;
            }
            switch (Nap.Month)
            {
                case 1: return m_SzakkJogos.Szakkj_01;
                case 2: return m_SzakkJogos.Szakkj_02;
                case 3: return m_SzakkJogos.Szakkj_03;
                case 4: return m_SzakkJogos.Szakkj_04;
                case 5: return m_SzakkJogos.Szakkj_05;
                case 6: return m_SzakkJogos.Szakkj_06;
                case 7: return m_SzakkJogos.Szakkj_07;
                case 8: return m_SzakkJogos.Szakkj_08;
                case 9: return m_SzakkJogos.Szakkj_09;
                case 10: return m_SzakkJogos.Szakkj_10;
                case 11: return m_SzakkJogos.Szakkj_11;
                default: return m_SzakkJogos.Szakkj_12;
            }
        }

        /// <summary>
        /// The weighted change of the items against their original values over the corrected
        /// payrolls of Tol..Ig (GetSzamsorElteresek); AlkkarSulyok: a group's items by employment
        /// mode. The payroll being evaluated counts with the helper store's values; in lists the
        /// employment mode filter (AlkalmazasmodString) applies as in the sums.
        /// </summary>
        private bool OsszegezElteres(Dictionary<string, short> Jogcimek, Dictionary<string, Dictionary<string, short>> AlkkarSulyok, DateTime Tol, DateTime Ig,
            List<int> Dolgalkok, List<int> Szervek, bool Eves, ref double Ertek, ref string Hiba)
        {
            try
            {
                if (Eves)
                    Tol = new DateTime(Ig.Year, 1, 1);
                List<string> kodok = AlkkarSulyok != null ? AlkkarSulyok.Values.SelectMany(s => s.Keys).Distinct().ToList() : Jogcimek.Keys.ToList();
                string alkmodok = KepletTipus == (short)KifejParTipus.Szamfejtes ? "" : (AlkalmazasmodString ?? "");
                bool aktualis = KepletTipus == (short)KifejParTipus.Szamfejtes && SegedAktualis;
                decimal osszeg = 0m;
                foreach (SzamsorElteresAdat s in dbclient.GetSzamsorElteresek(Dolgalkok, kodok, Tol, Ig, Szervek))
                {
                    if (!string.IsNullOrWhiteSpace(alkmodok) && (string.IsNullOrEmpty(s.AlkAzon) || !alkmodok.Contains(s.AlkAzon.Trim())))
                        continue;
                    short suly = 0;
                    Dictionary<string, short> sulyok;
                    if (AlkkarSulyok == null)
                        Jogcimek.TryGetValue(s.Jogcimkod, out suly);
                    else if (AlkkarSulyok.TryGetValue((s.AlkAzon ?? "").Trim(), out sulyok))
                        sulyok.TryGetValue(s.Jogcimkod, out suly);
                    decimal jelenlegi = s.Jelenlegi;
                    if (aktualis && s.DolgAlkId == DolgAlkId && s.FejDatum == Szamfejtdat)
                        m_SzsorSeged.TryGetValue(s.Jogcimkod, out jelenlegi);
                    osszeg += (jelenlegi - s.Eredeti) * suly;
                }
                Ertek = (double)osszeg;
                return true;
            }
            catch (Exception ex)
            {
                Hiba = ex.Message;
                return false;
            }
        }

        private HashSet<string> m_NyomtatvanyKodKiertekeles = new HashSet<string>();

        /// <summary>
        /// The value of an ANYK form code for the current employee and period: the formula of the
        /// code (ApehNyomtKeplet of NyomtipAzon, else of NyomtatvanyAzonosito, in the year of the
        /// reference day; the code as written or with leading zeros) as the form reads it (EditableApehnyomtKepletRecord.KiszamolandoKeplet),
        /// evaluated here over the row's own months (IntervallEv/IntervallKezd/IntervallVeg, as the
        /// form sets them); null with the reason in Hiba. The settings the evaluation changes are
        /// restored.
        /// </summary>
        private Ertek NyomtatvanyMezoErtek(int Kod, ref string Hiba)
        {
            string azon = !string.IsNullOrWhiteSpace(NyomtipAzon) ? NyomtipAzon.Trim() : (NyomtatvanyAzonosito ?? "").Trim();
            string kulcs = azon + "|" + Kod;
            int k;
            ApehNyomtKeplet keplet = dbclient.GetAllApehNyomtKeplet((short)Vonatkozasi.Year, azon)
                .FirstOrDefault(r => r.kod != null && (r.kod.Trim() == Kod.ToString() || (int.TryParse(r.kod.Trim(), out k) && k == Kod)));
            if (keplet == null)
            {
                Hiba = "Nem létező nyomtatvány kód: " + azon + " / " + Kod;
                return null;
            }
            if (m_NyomtatvanyKodKiertekeles.Contains(kulcs))
            {
                Hiba = "A nyomtatvány kód képlete önmagára hivatkozik: " + azon + " / " + Kod;
                return null;
            }
            KifejezesKiertekelo kiert = new KifejezesKiertekelo(true);
            kiert.ErtelmezoRegisztralas(new BerFunkcioErtelmezo(this));
            kiert.ErtelmezoRegisztralas(new BerNevErtelmezo(this));
            kiert.ErtelmezoRegisztralas(new BerOtherTokenErtelmezo(this));
            EditableApehnyomtKepletRecord rec = new EditableApehnyomtKepletRecord(dbclient, keplet, kiert);
            rec.KepletErtelmez();
            if (string.IsNullOrWhiteSpace(rec.KiszamolandoKeplet))
                return KifejezesKiertekeloLib.Ertek.UjEgeszErtek(0);
            string nyomtip = NyomtipAzon, alkmod = AlkalmazasmodString, feltetel = SzamsorFeltetel;
            DateTime tol = Datumtol, ig = Datumig;
            m_NyomtatvanyKodKiertekeles.Add(kulcs);
            try
            {
                int ev = rec.IntervallEv != 0 ? rec.IntervallEv : Datumtol.Year;
                int ho = NyomtatvanyIntervallumHo(kiert, rec.IntervallKezd);
                if (ho > 0)
                    Datumtol = new DateTime(ev, ho, 1);
                ho = NyomtatvanyIntervallumHo(kiert, rec.IntervallVeg);
                if (ho > 0)
                    Datumig = new DateTime(ev, ho, DateTime.DaysInMonth(ev, ho));
                kiert.Kifejezes = rec.KiszamolandoKeplet;
                Ertek e = kiert.Kiertekeles();
                if (e == null)
                    Hiba = azon + " / " + Kod + ": " + kiert.Hibauzenet;
                return e;
            }
            finally
            {
                m_NyomtatvanyKodKiertekeles.Remove(kulcs);
                NyomtipAzon = nyomtip;
                AlkalmazasmodString = alkmod;
                SzamsorFeltetel = feltetel;
                Datumtol = tol;
                Datumig = ig;
            }
        }

        /// <summary>
        /// The month (1-12) of a form row's interval bound (IntervallKezd/IntervallVeg: a formula
        /// after its first character, as the form reads it); 0 when not given or out of range.
        /// </summary>
        private static int NyomtatvanyIntervallumHo(KifejezesKiertekelo Kiert, string Intervallum)
        {
            if (string.IsNullOrEmpty(Intervallum) || Intervallum.Length < 2)
                return 0;
            Kiert.Kifejezes = Intervallum.Substring(1);
            Ertek e = Kiert.Kiertekeles();
            int ho = e == null ? 0 : e.ErtekTipus == KifejezesKiertekeloLib.Ertek.Tipus.EgeszErtek ? e.EgeszErtek
                : e.ErtekTipus == KifejezesKiertekeloLib.Ertek.Tipus.LebegopontosErtek ? Convert.ToInt32(e.LebegopontosErtek) : 0;
            return ho > 0 && ho < 13 ? ho : 0;
        }

        #endregion
    }
}
