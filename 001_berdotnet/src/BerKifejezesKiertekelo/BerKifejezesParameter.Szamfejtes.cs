using System;
using System.Collections.Generic;
using System.Linq;
using berdotnet;
using KifejezesKiertekeloLib;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// A számfejtés adatai: az aktuális számfejtés sorai (szamsor) a kiértékelés alatt egy
    /// segédtárban (jogcímkód - érték) élnek; a képletek innen olvassák a folyó számfejtés
    /// értékeit, a korábbi számfejtésekét az adatbázisból. A segédtár a VisszaIr hívásokkal kerül
    /// az adatkapcsolat objektumaiba, a SaveChanges menti.
    /// </summary>
    public partial class BerKifejezesParameter
    {
        #region A számfejtés segédtára

        private Dictionary<string, decimal> m_SzsorSeged = new Dictionary<string, decimal>();
        private int m_SegedDolgAlkId = 0;
        private DateTime? m_SegedDatum = null;

        /// <summary>Whether the helper store holds the rows of the payroll being evaluated (DolgAlkId, Szamfejtdat).</summary>
        private bool SegedAktualis
        {
            get { return m_SegedDatum != null && m_SegedDatum.Value == Szamfejtdat && m_SegedDolgAlkId == DolgAlkId; }
        }

        /// <summary>
        /// Loads the rows of the payroll (DolgAlkId, Szamfejtdat) into the helper store. Ujraolvas
        /// false keeps the store when it already belongs to this payroll (e.g. right after
        /// DolgAlkSzamsorTorol); true always reads the stored rows again.
        /// </summary>
        public void DolgSzamsorlevalogat(bool Ujraolvas)
        {
            if (!Ujraolvas && SegedAktualis)
                return;
            m_SzsorSeged = dbclient.GetSzamsorErtekek(DolgAlkId, Szamfejtdat);
            m_SegedDolgAlkId = DolgAlkId;
            m_SegedDatum = Szamfejtdat;
        }

        /// <summary>
        /// Copies the preparation values into the helper store: the employment's standing values of
        /// the year, then those prepared for this payroll date (these win).
        /// </summary>
        public void SzelokeszAttolt()
        {
            DolgSzamsorlevalogat(false);
            foreach (Szelokeszit sz in dbclient.GetSzelokeszitForDolgAlk(Ev, DolgAlkId))
            {
                if (sz.elokesz_ertek != null)
                    m_SzsorSeged[sz.jogcimkod] = sz.elokesz_ertek.Value;
            }
            foreach (SzelokeszitDatumra sz in dbclient.GetSzelokeszitDatumraForSzamfejt(DolgAlkId, Szamfejtdat))
            {
                if (sz.elokesz_ertek != null)
                    m_SzsorSeged[sz.jogcimkod] = sz.elokesz_ertek.Value;
            }
        }

        /// <summary>
        /// Copies the supplement hours of the time data (idopotlek) of the accounting period into
        /// the helper store, summed by pay item.
        /// </summary>
        public void IdoadatPotlekAttolt()
        {
            DolgSzamsorlevalogat(false);
            foreach (KeyValuePair<string, decimal> kv in dbclient.GetIdopotlekOrak(DolgAlkId, Datumtol, Datumig))
                m_SzsorSeged[kv.Key] = kv.Value;
        }

        /// <summary>Stores one computed value of the payroll being evaluated in the helper store.</summary>
        public void InsertOrUpdateSzsorSeged(SzamsorAdat Sor)
        {
            if (Sor == null || string.IsNullOrEmpty(Sor.Jogcim))
                return;
            DolgSzamsorlevalogat(false);
            m_SzsorSeged[Sor.Jogcim] = Sor.Ertek;
        }

        /// <summary>Writes the helper store into the payroll's rows (saved by SaveChanges).</summary>
        public void DolgAlkSzamsorSegedVisszaIr()
        {
            DolgSzamsorlevalogat(false);
            dbclient.SzamsorSegedVisszaIr(DolgAlkId, Szamfejtdat, m_SzsorSeged);
        }

        /// <summary>Deletes the rows of the payroll being evaluated and empties the helper store.</summary>
        public void DolgAlkSzamsorTorol()
        {
            dbclient.SzamsorTorolForSzamfejt(DolgAlkId, Szamfejtdat);
            m_SzsorSeged = new Dictionary<string, decimal>();
            m_SegedDolgAlkId = DolgAlkId;
            m_SegedDatum = Szamfejtdat;
        }

        /// <summary>
        /// Creates or updates the payroll header (saved by SaveChanges): codes, mode, the
        /// processing date, the accounting period; the error flag is cleared.
        /// </summary>
        public void InsertOrUpdateSzfej(SzfejAdat Fej)
        {
            Szfej fej = dbclient.SzfejKeresVagyUj(Fej.DolgAlkId, Fej.Fejdatum, Fej.Alk, Fej.Szdat);
            fej.feor_kod = Fej.Feor;
            fej.szerv_kod = Fej.Szkod;
            fej.berez_kod = Fej.Bkod;
            fej.alk_azon = Fej.Alk;
            fej.fej_szamfejt = Fej.Szmod != 0 ? Fej.Szmod : HokoziSzamfejtes;
            fej.fej_szdatum = Fej.Szdat;
            fej.fej_kezi = Fej.Kezi;
            fej.fej_lastupdate = DateTime.Today;
            fej.fej_hibasszamfejt = 0;
            fej.elsz_kezd = Fej.ElszKezd;
            fej.elsz_veg = Fej.ElszVeg;
        }

        /// <summary>Saves every change written back; false with the reason in Hiba.</summary>
        public bool SaveChanges(out string Hiba)
        {
            return dbclient.CegValtozasokMentese(out Hiba);
        }

        /// <summary>
        /// The formula rows of the payroll: the pay items of the year whose kind (jogszamrog) the
        /// call asks for and that have a formula for the employment's mode (its own individual
        /// parameter first), in the items' order, with their limits. JogszamrogTipus 2: the
        /// calculated but editable items (filled once when the payroll is created); 1: the
        /// calculated ones (1, 3, 4); 0: both. Kezinel: the call comes from a recalculation that
        /// must run for manual payrolls too (the rows are the same).
        /// </summary>
        public List<ParameterKiertekelovel> GetSzamfejtesSorok(bool Kezinel, int JogszamrogTipus)
        {
            List<ParameterKiertekelovel> sorok = new List<ParameterKiertekelovel>();
            Dolgalk da = dbclient.GetDolgAlk(DolgAlkId);
            if (da == null)
                return sorok;
            short[] fajtak = JogszamrogTipus == 2 ? new short[] { 2 } : JogszamrogTipus == 1 ? new short[] { 1, 3, 4 } : new short[] { 1, 2, 3, 4 };
            foreach (Jogcim j in dbclient.GetAllJogcim(Ev))
            {
                if (!fajtak.Contains(j.jogszamrog))
                    continue;
                bool vanEgyedi = false;
                Parameter par = dbclient.GetEgyediParameter(DolgAlkId, Szamfejtdat, j.jogcimkod, da.alk_azon, ref vanEgyedi);
                if (par == null || string.IsNullOrWhiteSpace(par.par_keplet))
                    continue;
                sorok.Add(new ParameterKiertekelovel()
                {
                    jogcimkod = j.jogcimkod,
                    keplet = par.par_keplet,
                    JogcimTizedes = j.jogcim_tizedes,
                    VanHaviMinimum = par.par_hmin == 1,
                    HaviMinimumOsszeg = par.par_hminosszeg ?? 0m,
                    VanHaviMaximum = par.par_hmax == 1,
                    HaviMaximumOsszeg = par.par_hmaxosszeg ?? 0m,
                    VanEvesMaximum = par.par_emax == 1,
                    EvesMaximumOsszeg = par.par_emaxosszeg ?? 0m
                });
            }
            return sorok;
        }

        #endregion

        #region Listák

        private bool m_ListaKapcsolt = false;
        private bool m_VonatkozasSzerint = false;

        /// <summary>
        /// Prepares the evaluation for the next employee (employment) of a list: the values come
        /// from the stored payrolls dated in the list period, no payroll helper store, the time
        /// data read again.
        /// </summary>
        public void DolgSzamsorListakhoz()
        {
            m_ListaKapcsolt = false;
            m_VonatkozasSzerint = false;
            m_SegedDatum = null;
            m_SzsorSeged = new Dictionary<string, decimal>();
            m_IdoNapok = null;
        }

        /// <summary>
        /// As DolgSzamsorListakhoz, for a list that then evaluates the months of Tol..Ig one by one;
        /// the values are read per evaluated period, so the span needs no preloading.
        /// </summary>
        public void DolgSzamsorListakhoz(DateTime Tol, DateTime Ig)
        {
            DolgSzamsorListakhoz();
        }

        /// <summary>As DolgSzamsorListakhoz, the payrolls chosen by their accounting period (elsz_veg) instead of their date.</summary>
        public void DolgSzamsorListakhozVonatkozIdoszakAlapjan()
        {
            DolgSzamsorListakhoz();
            m_VonatkozasSzerint = true;
        }

        /// <summary>
        /// For a list over linked employments (alk_kapcs): the employment set (the latest of the
        /// chain) stands for the chain, its values summed over every linked employment.
        /// </summary>
        public void KapcsoltDolgAlkLevalogat()
        {
            m_ListaKapcsolt = true;
        }

        #endregion

        #region Lakhatási támogatás

        private int m_LakhatasDolgKod = 0;
        private List<Lakhata> m_Lakhatasok = new List<Lakhata>();
        private List<LakhatasBonta> m_LakhatasBontasok = new List<LakhatasBonta>();

        /// <summary>Reads the employee's housing allowances (lakhatas) and their monthly splits for the payroll.</summary>
        public void DolgozoKellLakhatasiTamogatas(int DolgKod)
        {
            m_LakhatasDolgKod = DolgKod;
            m_Lakhatasok = dbclient.GetAllLakhatasForDolg(DolgKod);
            m_LakhatasBontasok = m_Lakhatasok.SelectMany(l => dbclient.GetAllLakhatasBontasForLakhatasAzon(l.lakhatas_azon)).ToList();
        }

        private static decimal LakhatasHavi(LakhatasBonta b, int Ho)
        {
            switch (Ho)
            {
                case 1: return b.ertek1 ?? 0m;
                case 2: return b.ertek2 ?? 0m;
                case 3: return b.ertek3 ?? 0m;
                case 4: return b.ertek4 ?? 0m;
                case 5: return b.ertek5 ?? 0m;
                case 6: return b.ertek6 ?? 0m;
                case 7: return b.ertek7 ?? 0m;
                case 8: return b.ertek8 ?? 0m;
                case 9: return b.ertek9 ?? 0m;
                case 10: return b.ertek10 ?? 0m;
                case 11: return b.ertek11 ?? 0m;
                default: return b.ertek12 ?? 0m;
            }
        }

        /// <summary>
        /// The housing allowance of the payroll month split to the employment (regular or mid-month
        /// as the payroll), of the allowances the filter lets through.
        /// </summary>
        private double LakhatasOsszeg(Func<Lakhata, bool> Szuro)
        {
            int dolgkod = DolgKod != 0 ? DolgKod : (dbclient.GetDolgAlk(DolgAlkId) ?? new Dolgalk()).dolg_kod;
            if (dolgkod != m_LakhatasDolgKod)
                DolgozoKellLakhatasiTamogatas(dolgkod);
            HashSet<int> azonok = new HashSet<int>(m_Lakhatasok.Where(Szuro).Select(l => l.lakhatas_azon));
            return (double)m_LakhatasBontasok.Where(b => azonok.Contains(b.lakhatas_azon) && b.dolg_alk_id == DolgAlkId && b.ev == Ev && b.hokozi == HokoziSzamfejtes)
                .Sum(b => LakhatasHavi(b, Szamfejtdat.Month));
        }

        public double GetLakhatasiTamogatas() { return LakhatasOsszeg(l => true); }
        /// <summary>Paid to the employee in cash.</summary>
        public double GetLakhatasiTamogatasKp() { return LakhatasOsszeg(l => l.lakhatas_dolgozonak == 1 && l.lakhatas_keszpenz == 1); }
        /// <summary>Transferred to the employee's account.</summary>
        public double GetLakhatasiTamogatasUt() { return LakhatasOsszeg(l => l.lakhatas_dolgozonak == 1 && l.lakhatas_keszpenz != 1); }
        /// <summary>Paid separately, not to the employee (to the landlord or the lender).</summary>
        public double GetLakhatasiTamogatasKulon() { return LakhatasOsszeg(l => l.lakhatas_dolgozonak != 1); }

        #endregion

        #region Jogcím és csoport értékek

        /// <summary>The employment mode of the evaluated employment (Parameter/CsoportJogcim alk_kar).</summary>
        private int m_AlkKarDolgAlkId = -1;
        private string m_AlkKar = "";

        private string AktAlkKar()
        {
            if (m_AlkKarDolgAlkId != DolgAlkId)
            {
                Dolgalk da = DolgAlkId == 0 ? null : dbclient.GetDolgAlk(DolgAlkId);
                m_AlkKar = da == null ? "" : da.alk_azon;
                m_AlkKarDolgAlkId = DolgAlkId;
            }
            return m_AlkKar;
        }

        /// <summary>
        /// The employments whose payrolls a value is summed from: in a payroll the evaluated one
        /// (with Kapcsolt the ones linked to it, alk_kapcs); in lists the employment, else the
        /// employee's employments (of the chain AlkKapcs when set; only the marked ones when
        /// KijeloltDolgozoAlkalmazasModok), else the marked employments, else those of the marked
        /// employees (KijeloltDolgozok); null: every employment.
        /// </summary>
        private List<int> Hatokor(bool Kapcsolt)
        {
            if (DolgAlkId != 0)
                return Kapcsolt || (m_ListaKapcsolt && KepletTipus != (short)KifejParTipus.Szamfejtes) ? dbclient.GetKapcsoltDolgAlkIdk(DolgAlkId) : new List<int> { DolgAlkId };
            if (DolgKod != 0)
            {
                List<int> idk = dbclient.GetDolgAlkokForDolg(DolgKod).Where(d => AlkKapcs == 0 || d.alk_kapcs == AlkKapcs).Select(d => d.dolg_alk_id).ToList();
                if (KijeloltDolgozoAlkalmazasModok)
                    idk = idk.Where(i => KijeloltDolgozoAlkalmazasmodKodok.Contains(i)).ToList();
                return idk;
            }
            if (KijeloltDolgozoAlkalmazasModok)
                return new List<int>(KijeloltDolgozoAlkalmazasmodKodok);
            if (KijeloltDolgozok)
                return KijeloltDolgozoKodok.SelectMany(k => dbclient.GetDolgAlkokForDolg(k)).Select(d => d.dolg_alk_id).ToList();
            return null;
        }

        /// <summary>
        /// The weighted sum of the pay items (weight 1 or -1) over the payrolls dated
        /// Datumtol..Datumig of the employments in scope. In a payroll formula the payroll being
        /// evaluated comes from the helper store (Szamfejtett), else it is left out ("eddigi",
        /// "számfejtést megelőzően": DED, DEV, KO), never its stale stored rows; Eves widens
        /// the range to the start of Datumig's year.
        /// </summary>
        private bool Osszegez(Dictionary<string, short> Jogcimek, DateTime Datumtol, DateTime Datumig, List<int> Dolgalkok, List<int> Szervek,
            bool Szamfejtett, bool Eves, bool Elozo, ref double Ertek, ref string Hiba, Dictionary<string, Dictionary<string, short>> AlkkarSulyok = null)
        {
            try
            {
                if (Eves)
                    Datumtol = new DateTime(Datumig.Year, 1, 1);
                bool aktualisKihagy = KepletTipus == (short)KifejParTipus.Szamfejtes && DolgAlkId != 0 && (Elozo || !Szamfejtett || SegedAktualis);
                bool csakAktualis = aktualisKihagy && Datumtol.Date == Szamfejtdat.Date && Datumig.Date == Szamfejtdat.Date
                    && Dolgalkok != null && Dolgalkok.Count == 1 && Dolgalkok[0] == DolgAlkId;
                decimal osszeg = csakAktualis ? 0m : dbclient.SzamsorOsszeg(Dolgalkok, Jogcimek, Datumtol, Datumig, KepletTipus == (short)KifejParTipus.Szamfejtes ? "" : AlkalmazasmodString,
                    Szervek, DolgAlkId, aktualisKihagy ? (DateTime?)Szamfejtdat : null, m_VonatkozasSzerint && KepletTipus != (short)KifejParTipus.Szamfejtes, AlkkarSulyok, Munkaszam);
                if (aktualisKihagy && Szamfejtett && !Elozo && Szamfejtdat >= Datumtol && Szamfejtdat <= Datumig && (Dolgalkok == null || Dolgalkok.Contains(DolgAlkId)))
                {
                    foreach (KeyValuePair<string, short> kv in Jogcimek)
                    {
                        decimal e;
                        if (m_SzsorSeged.TryGetValue(kv.Key, out e))
                            osszeg += e * kv.Value;
                    }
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

        private short m_JogcimekEve = 0;
        private HashSet<string> m_JogcimKodok = null;
        private Dictionary<string, Dictionary<string, short>> m_CsoportSulyok = new Dictionary<string, Dictionary<string, short>>();

        private Dictionary<string, short> JogcimSuly(string Jogcim, ref string Hiba)
        {
            string kod = (Jogcim ?? "").Trim();
            if (m_JogcimKodok == null || m_JogcimekEve != Ev)
            {
                m_JogcimKodok = new HashSet<string>(dbclient.GetAllJogcim(Ev).Select(j => j.jogcimkod));
                m_JogcimekEve = Ev;
                m_CsoportSulyok.Clear();
            }
            if (!m_JogcimKodok.Contains(kod))
            {
                Hiba = "Nem létező jogcím: " + kod;
                return null;
            }
            return new Dictionary<string, short> { { kod, 1 } };
        }

        private Dictionary<string, short> CsoportSuly(string Csoport, ref string Hiba)
        {
            string kod = (Csoport ?? "").Trim();
            string alkkar = AktAlkKar();
            string kulcs = Ev + "|" + alkkar + "|" + kod;
            Dictionary<string, short> sulyok;
            if (!m_CsoportSulyok.TryGetValue(kulcs, out sulyok))
            {
                if (!dbclient.CsoportExists(Ev, kod))
                {
                    Hiba = "Nem létező csoport: " + kod;
                    return null;
                }
                sulyok = dbclient.GetCsoportJogcimSulyok(Ev, alkkar, kod);
                m_CsoportSulyok[kulcs] = sulyok;
            }
            return sulyok;
        }

        /// <summary>The group's pay items for every employment mode, so each stored payroll is weighted by its own mode.</summary>
        private Dictionary<string, Dictionary<string, short>> CsoportSulyMind(string Csoport)
        {
            string kod = (Csoport ?? "").Trim();
            string kulcs = Ev + "|" + kod;
            Dictionary<string, Dictionary<string, short>> sulyok;
            if (!m_CsoportSulyokMind.TryGetValue(kulcs, out sulyok))
            {
                sulyok = dbclient.GetCsoportJogcimSulyokMind(Ev, kod);
                m_CsoportSulyokMind[kulcs] = sulyok;
            }
            return sulyok;
        }

        private Dictionary<string, Dictionary<string, Dictionary<string, short>>> m_CsoportSulyokMind = new Dictionary<string, Dictionary<string, Dictionary<string, short>>>();

        /// <summary>
        /// The selected units of the OV/OK functions (KijeloltSzervezetiEgysegekOVOK), in lists the
        /// selected units of the list (KijeloltSzervezetiEgysegek); null: no unit filter.
        /// </summary>
        private List<int> SzervSzures(bool OVOK)
        {
            if (OVOK)
                return KijeloltSzervezetiEgysegekOVOK == 1 ? KijeloltSzervezetiEgysegKodokOVOK : null;
            if (KepletTipus != (short)KifejParTipus.Szamfejtes && KijeloltSzervezetiEgysegek == 1)
                return KijeloltSzervezetiEgysegKodok;
            return null;
        }

        /// <summary>The employments of the OV/OK functions: the marked ones, else every employment.</summary>
        private List<int> OVOKHatokor()
        {
            return KijeloltDolgozoAlkalmazasModok ? new List<int>(KijeloltDolgozoAlkalmazasmodKodok) : null;
        }

        public bool JogcimErtek(string Jogcim, DateTime Datumtol, DateTime Datumig, bool Kapcsolt, bool Szamfejtett, bool Eves, ref double Ertek, ref string Hiba, bool Elozo)
        {
            Dictionary<string, short> j = JogcimSuly(Jogcim, ref Hiba);
            return j != null && Osszegez(j, Datumtol, Datumig, Hatokor(Kapcsolt), SzervSzures(false), Szamfejtett, Eves, Elozo, ref Ertek, ref Hiba);
        }

        public bool CsoportErtek(string Csoport, DateTime Datumtol, DateTime Datumig, bool Kapcsolt, bool Szamfejtett, bool Eves, ref double Ertek, ref string Hiba, bool Elozo)
        {
            Dictionary<string, short> j = CsoportSuly(Csoport, ref Hiba);
            return j != null && Osszegez(j, Datumtol, Datumig, Hatokor(Kapcsolt), SzervSzures(false), Szamfejtett, Eves, Elozo, ref Ertek, ref Hiba, CsoportSulyMind(Csoport));
        }

        /// <summary>
        /// The "so far" value of the pay item (ED, EED, E): over the employment's payrolls without
        /// the payroll being evaluated; Kapcsolt: over the linked employments (alk_kapcs) too.
        /// The trailing flag (true only in NO, "2021.01.01.-től a vizsgát megelőző hónapig") does
        /// not move the range start the caller gives.
        /// </summary>
        public bool JogcimKapcsErtek(string Jogcim, DateTime Datumtol, DateTime Datumig, bool Kapcsolt, ref double Ertek, ref string Hiba, bool Eves)
        {
            Dictionary<string, short> j = JogcimSuly(Jogcim, ref Hiba);
            return j != null && Osszegez(j, Datumtol, Datumig, Hatokor(Kapcsolt), SzervSzures(false), false, false, true, ref Ertek, ref Hiba);
        }

        public bool CsoportKapcsErtek(string Csoport, DateTime Datumtol, DateTime Datumig, bool Kapcsolt, ref double Ertek, ref string Hiba, bool Eves)
        {
            Dictionary<string, short> j = CsoportSuly(Csoport, ref Hiba);
            return j != null && Osszegez(j, Datumtol, Datumig, Hatokor(Kapcsolt), SzervSzures(false), false, false, true, ref Ertek, ref Hiba, CsoportSulyMind(Csoport));
        }

        /// <summary>OV/OK: the pay item over the marked employments (else all) and the marked units (a payroll being evaluated from the store).</summary>
        public bool JogcimErtekOVOK(string Jogcim, DateTime Datumtol, DateTime Datumig, ref double Ertek, ref string Hiba)
        {
            Dictionary<string, short> j = JogcimSuly(Jogcim, ref Hiba);
            return j != null && Osszegez(j, Datumtol, Datumig, OVOKHatokor(), SzervSzures(true), true, false, false, ref Ertek, ref Hiba);
        }

        public bool CsoportErtekOVOK(string Csoport, DateTime Datumtol, DateTime Datumig, ref double Ertek, ref string Hiba)
        {
            Dictionary<string, short> j = CsoportSuly(Csoport, ref Hiba);
            return j != null && Osszegez(j, Datumtol, Datumig, OVOKHatokor(), SzervSzures(true), true, false, false, ref Ertek, ref Hiba, CsoportSulyMind(Csoport));
        }

        /// <summary>
        /// The value prepared for the pay item in the year (szelokeszit) for the employment (with
        /// Kapcsolt for the linked ones too).
        /// </summary>
        public bool SzamfejtesElokeszitesErtek(string Jogcim, int Ev, bool Kapcsolt, ref double Ertek, ref string Hiba)
        {
            string kod = (Jogcim ?? "").Trim();
            decimal osszeg = 0m;
            foreach (int id in Hatokor(Kapcsolt) ?? new List<int>())
                osszeg += dbclient.GetSzelokeszitForDolgAlk((short)Ev, id).Where(s => s.jogcimkod == kod).Sum(s => s.elokesz_ertek ?? 0m);
            Ertek = (double)osszeg;
            return true;
        }

        /// <summary>
        /// The carried-over (hozott) value of the item for the employment (Kapcsolt: and the linked
        /// ones): the whole value, or with Tortho the partial-month one, when the carry-over date
        /// (dolg_alk_hozdat, else the entry date) falls in Datumtol..Datumig.
        /// </summary>
        public bool HozottErtek(string Jogcim, DateTime Datumtol, DateTime Datumig, bool Kapcsolt, bool Tortho, ref double Ertek, ref string Hiba)
        {
            string kod = (Jogcim ?? "").Trim();
            decimal osszeg = 0m;
            foreach (int id in Hatokor(Kapcsolt) ?? new List<int>())
            {
                Dolgalk da = dbclient.GetDolgAlk(id);
                DateTime? hozdat = da == null ? null : (da.dolg_alk_hozdat ?? da.dolg_alk_belep);
                if (hozdat == null || hozdat.Value.Date < Datumtol.Date || hozdat.Value.Date > Datumig.Date)
                    continue;
                Hozott h = dbclient.GetHozott(id, kod);
                if (h != null)
                    osszeg += (Tortho ? h.hozott_torthavi_ertek : h.hozott_ertek) ?? 0m;
            }
            Ertek = (double)osszeg;
            return true;
        }

        /// <summary>
        /// LORA: the hours recorded in the time data for the pay item (idopotlek) in the period, over the employments in scope
        /// of the modes the first argument filters ("LORA(alkmod(szures);[jogc1])", AlkalmazasmodString).
        /// </summary>
        public bool LedolgozottOraErtek(string Jogcim, DateTime Datumtol, DateTime Datumig, ref double Ertek, ref string Hiba)
        {
            Dictionary<string, short> j = JogcimSuly(Jogcim, ref Hiba);
            if (j == null)
                return false;
            Ertek = (double)dbclient.GetIdopotlekOraJogcimre(Hatokor(false), j.Keys.First(), Datumtol, Datumig, AlkalmazasmodString);
            return true;
        }

        /// <summary>The date of the employment's previous regular (not mid-month) payroll; null when none.</summary>
        public DateTime? GetElozoRendszeresSzamfejtdat()
        {
            return dbclient.GetElozoRendszeresSzfejDatum(DolgAlkId, Szamfejtdat);
        }

        #endregion

        #region Adó

        /// <summary>The tax by the year's tax table 1.</summary>
        public bool Ado1szamol(double AdoAlap, int Ev, ref double Ado, ref string Hiba)
        {
            return Adoszamol(AdoAlap, Ev, 1, ref Ado, ref Hiba);
        }

        /// <summary>
        /// The tax of the base by the year's tax table (Adotabla of the type): the band holding the
        /// base gives its cumulated tax of the lower bands (at_hozossz) plus its rate (at_szazalek)
        /// on the part above its lower bound.
        /// </summary>
        public bool Adoszamol(double AdoAlap, int Ev, int Adotabla, ref double Ado, ref string Hiba)
        {
            List<Adotabla> savok = dbclient.GetAdotablaForEvTipus(Ev, Adotabla);
            if (savok.Count == 0)
            {
                Hiba = "Nincs " + Adotabla + ". adótábla a(z) " + Ev + ". évre";
                return false;
            }
            decimal alap = (decimal)AdoAlap;
            Adotabla sav = savok.LastOrDefault(s => s.at_also <= alap && (s.at_felso >= alap || s.at_felso == 0m)) ?? (alap < savok[0].at_also ? null : savok.Last());
            if (sav == null)
            {
                Ado = 0;
                return true;
            }
            Ado = (double)((sav.at_hozossz ?? 0m) + (alap - sav.at_also) * (sav.at_szazalek ?? 0m) / 100m);
            return true;
        }

        #endregion

        #region Dátumok

        /// <summary>The first entry date of the employment chain (alk_kapcs) the evaluated employment belongs to.</summary>
        public DateTime GetElsoBelepDat()
        {
            Dolgalk da = dbclient.GetDolgAlk(DolgAlkId);
            if (da == null)
                throw new KifejezesException(null, "Nincs ilyen alkalmazás: " + DolgAlkId);
            if (da.alk_kapcs != 0)
                return dbclient.GetElsoBelepForAlkKapcs(da.alk_kapcs);
            return (da.dolg_alk_belep ?? da.dolg_alk_kezddat ?? Datumtol).Date;
        }

        /// <summary>
        /// The start of the working time frame holding the payroll date: the employment's own frame
        /// (DaIdokeret), else the company's (Idokeret), else the start of the payroll month.
        /// </summary>
        public DateTime GetKeretkezd()
        {
            DateTime nap = Szamfejtdat.Date;
            DaIdokeret sajat = dbclient.GetDaIdokeretForDolgAlk(DolgAlkId).LastOrDefault(k => k.keretkezd <= nap && (k.keretveg == null || k.keretveg >= nap));
            if (sajat != null)
                return sajat.keretkezd;
            Idokeret ceges = dbclient.GetAllIdokeret().LastOrDefault(k => k.keretkezd <= nap && k.keretveg >= nap);
            if (ceges != null)
                return ceges.keretkezd;
            return new DateTime(nap.Year, nap.Month, 1);
        }

        #endregion
    }
}
