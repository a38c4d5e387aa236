using System;
using System.Collections.Generic;
using System.Linq;
using berdotnet;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// Az anyák és a 25 év alattiak adómentességei, a GYED/GYES melletti munka, a START-kártya,
    /// az egyszerűsített foglalkoztatás, a normatíva, a költséghányad és a cég adatai (változók).
    /// </summary>
    public partial class BerKifejezesParameter
    {
        /// <summary>The start-card allowance types (EditableKedvezRecord.m_startosok).</summary>
        private static readonly short[] s_StartKedvezTipusok = new short[] { 04, 100, 101, 102, 103, 104, 105, 106, 107 };

        /// <summary>GyedIdo.gyed_tipus: 0 work beside GYED (díj), 1 beside GYES (segély) (EditableGyedIdoRecord).</summary>
        private const short GYEDIDO_GYED = 0;
        private const short GYEDIDO_GYES = 1;

        /// <summary>The cap of the declared exemption amounts (EditableNyilatk25Record, EditableSzulo30KedvRecord).</summary>
        private const string EGYEBVALT_AKER = "ÁKER";

        /// <summary>Egyszerűsített foglalkoztatás jellege: filmipari statiszta (EgyszeruFoglKozosPopup, BerPdf.EfoglalkListaIr).</summary>
        private const string EF_JELLEG_STATISZTA = "07";

        private static bool HonapotFed(DateTime Tol, DateTime? Ig, DateTime HoKezd)
        {
            return Tol.Date <= HoKezd.AddMonths(1).AddDays(-1) && (Ig == null || Ig.Value.Date >= HoKezd);
        }

        #region Négy gyermekes anyák (AnyaKedv)

        private List<KedvezmenyIdoszak> AnyaKedvezmenyek()
        {
            return dbclient.GetAnyakedvForDolg(AktDolgKod()).Select(a => new KedvezmenyIdoszak() { Tol = a.akedv_tol, Ig = a.akedv_ig }).ToList();
        }

        /// <summary>NKEDV: 1 when the four-children mothers' exemption is in force in the period (NKEDV1-3: in the quarter's month).</summary>
        public double GetNegygyerekesAdoKedvezmeny() { return KedvezmenyIdoszakban(AnyaKedvezmenyek(), -1).Count > 0 ? 1 : 0; }
        public double GetNegygyerekesAdoKedvezmeny1() { return KedvezmenyIdoszakban(AnyaKedvezmenyek(), 0).Count > 0 ? 1 : 0; }
        public double GetNegygyerekesAdoKedvezmeny2() { return KedvezmenyIdoszakban(AnyaKedvezmenyek(), 1).Count > 0 ? 1 : 0; }
        public double GetNegygyerekesAdoKedvezmeny3() { return KedvezmenyIdoszakban(AnyaKedvezmenyek(), 2).Count > 0 ? 1 : 0; }

        #endregion

        #region A 30 év alatti anyák és a 25 év alattiak mentessége, érvényesíthető összeg

        /// <summary>The 30-year-old mother's exemption period (Szulo30Kedv) covering the month; null when none.</summary>
        private Szulo30Kedv Szulo30Honap(int Ev, int Honap)
        {
            DateTime hokezd = new DateTime(Ev, Honap, 1);
            return dbclient.GetSzulo30KedvForDolg(AktDolgKod()).LastOrDefault(s => HonapotFed(s.szkedv_tol, s.szkedv_ig, hokezd));
        }

        private int SzjaMentes30(int Index) { return Szulo30Honap(Vonatkozasi.Year, NegyedevHonap(Index)) != null ? 1 : 0; }

        private int JogosultsagHonapok30(int Index)
        {
            int db = 0;
            for (int ho = 1; ho <= NegyedevHonap(Index); ho++)
                if (Szulo30Honap(Vonatkozasi.Year, ho) != null) db++;
            return db;
        }

        /// <summary>SZJAMENT30: 1 when a 30-year-old mother's exemption period covers the month (SZJAMENT301-3: the quarter's months).</summary>
        public int GetSzja30Mentes() { return SzjaMentes30(-1); }
        public int GetSzja30Mentes1() { return SzjaMentes30(0); }
        public int GetSzja30Mentes2() { return SzjaMentes30(1); }
        public int GetSzja30Mentes3() { return SzjaMentes30(2); }

        /// <summary>MJOGHO30: the months of the year up to the payroll month covered by such a period (MJOGHO301-3: to the quarter's months).</summary>
        public int GetJogosultsag30Honap() { return JogosultsagHonapok30(-1); }
        public int GetJogosultsag30Honap1() { return JogosultsagHonapok30(0); }
        public int GetJogosultsag30Honap2() { return JogosultsagHonapok30(1); }
        public int GetJogosultsag30Honap3() { return JogosultsagHonapok30(2); }

        /// <summary>
        /// The amount of the under-25 exemption claimable in the month: 0 outside the entitlement;
        /// the value of the declaration (Nyilatk25, not withdrawn) covering the month; else the
        /// cap ÁKER, which the declared value may not exceed.
        /// </summary>
        private double Ervenyesitheto25(int Ev, int Honap)
        {
            if (!Jogosultsagi25Honap(Ev, Honap)) return 0;
            DateTime hokezd = new DateTime(Ev, Honap, 1);
            Nyilatk25 ny = dbclient.GetNyilatk25ForDolg(AktDolgKod()).LastOrDefault(n => n.nyilatk_torolt == null && HonapotFed(n.nyilatk_tol, n.nyilatk_ig, hokezd));
            return ny != null ? (double)(ny.nyilatk_ertek ?? 0m) : dbclient.GetUjEgyebvaltErtek(hokezd, EGYEBVALT_AKER);
        }

        /// <summary>
        /// The amount of the 30-year-old mother's exemption claimable in the month: the full amount
        /// (szkedv_teljes 1: the cap ÁKER) or the declared value of the period covering the month.
        /// </summary>
        private double Ervenyesitheto30(int Ev, int Honap)
        {
            Szulo30Kedv sz = Szulo30Honap(Ev, Honap);
            if (sz == null) return 0;
            return sz.szkedv_teljes == 1 ? dbclient.GetUjEgyebvaltErtek(new DateTime(Ev, Honap, 1), EGYEBVALT_AKER) : (double)(sz.szkedv_nyilatk_ertek ?? 0m);
        }

        private int ErvenyesithetoHavi(Func<int, int, double> Havi, int Index) { return (int)Math.Round(Havi(Vonatkozasi.Year, NegyedevHonap(Index))); }

        /// <summary>The claimable amounts of the year's months up to the month (göngyölt).</summary>
        private int ErvenyesithetoGongyolt(Func<int, int, double> Havi, int Index)
        {
            double osszeg = 0;
            for (int ho = 1; ho <= NegyedevHonap(Index); ho++) osszeg += Havi(Vonatkozasi.Year, ho);
            return (int)Math.Round(osszeg);
        }

        /// <summary>ERV25H: the under-25 exemption claimable in the month (ERV25H1-3: the quarter's months).</summary>
        public int GetSZJA25ErvenyesithetoHavi() { return ErvenyesithetoHavi(Ervenyesitheto25, -1); }
        public int GetSZJA25ErvenyesithetoHavi1() { return ErvenyesithetoHavi(Ervenyesitheto25, 0); }
        public int GetSZJA25ErvenyesithetoHavi2() { return ErvenyesithetoHavi(Ervenyesitheto25, 1); }
        public int GetSZJA25ErvenyesithetoHavi3() { return ErvenyesithetoHavi(Ervenyesitheto25, 2); }
        /// <summary>ERV25G: the same from January to the month (ERV25G1-3: to the quarter's months).</summary>
        public int GetSZJA25ErvenyesithetoGongyolt() { return ErvenyesithetoGongyolt(Ervenyesitheto25, -1); }
        public int GetSZJA25ErvenyesithetoGongyolt1() { return ErvenyesithetoGongyolt(Ervenyesitheto25, 0); }
        public int GetSZJA25ErvenyesithetoGongyolt2() { return ErvenyesithetoGongyolt(Ervenyesitheto25, 1); }
        public int GetSZJA25ErvenyesithetoGongyolt3() { return ErvenyesithetoGongyolt(Ervenyesitheto25, 2); }

        /// <summary>ERV30H: the 30-year-old mother's exemption claimable in the month (ERV30H1-3: the quarter's months).</summary>
        public int GetSZJA30ErvenyesithetoHavi() { return ErvenyesithetoHavi(Ervenyesitheto30, -1); }
        public int GetSZJA30ErvenyesithetoHavi1() { return ErvenyesithetoHavi(Ervenyesitheto30, 0); }
        public int GetSZJA30ErvenyesithetoHavi2() { return ErvenyesithetoHavi(Ervenyesitheto30, 1); }
        public int GetSZJA30ErvenyesithetoHavi3() { return ErvenyesithetoHavi(Ervenyesitheto30, 2); }
        /// <summary>ERV30G: the same from January to the month (ERV30G1-3: to the quarter's months).</summary>
        public int GetSZJA30ErvenyesithetoGongyolt() { return ErvenyesithetoGongyolt(Ervenyesitheto30, -1); }
        public int GetSZJA30ErvenyesithetoGongyolt1() { return ErvenyesithetoGongyolt(Ervenyesitheto30, 0); }
        public int GetSZJA30ErvenyesithetoGongyolt2() { return ErvenyesithetoGongyolt(Ervenyesitheto30, 1); }
        public int GetSZJA30ErvenyesithetoGongyolt3() { return ErvenyesithetoGongyolt(Ervenyesitheto30, 2); }

        #endregion

        #region GYED/GYES melletti munka, START-kártya

        private int VanGyedIdo(short Tipus)
        {
            return dbclient.GetGyedidoForDolg(AktDolgKod()).Any(g => g.gyed_tipus == Tipus && g.gyed_tol.Date <= Datumig.Date && (g.gyed_ig == null || g.gyed_ig.Value.Date >= Datumtol.Date)) ? 1 : 0;
        }

        /// <summary>VANGYEDM: work beside GYED (gyed_tipus 0) in the period.</summary>
        public int GetVanGyed() { return VanGyedIdo(GYEDIDO_GYED); }
        /// <summary>VANGYESM: work beside GYES (gyed_tipus 1) in the period.</summary>
        public int GetVanGyes() { return VanGyedIdo(GYEDIDO_GYES); }

        private List<Kedvez> StartKedvezmenyek()
        {
            return dbclient.DolgozoKedvezmenyesFoglalkoztatasIdoszakban(AktDolgKod(), Datumtol, Datumig, s_StartKedvezTipusok.ToList());
        }

        /// <summary>Any start-card allowance in the period.</summary>
        public int GetBarmelyStart() { return StartKedvezmenyek().Count > 0 ? 1 : 0; }

        /// <summary>SD: a start-card allowance of the period is marked graduate (kedvez_egyeb StartKartyaAdat.Diplomas).</summary>
        public int GetStartKartyasDiplomas()
        {
            return StartKedvezmenyek().Any(k => (dbclient.KedvezmenyEgyebAdatXmlbol(k.kedvez_egyeb) ?? new kedvezmenyegyebtipus()).StartKartyaAdat.Diplomas == 1) ? 1 : 0;
        }

        #endregion

        #region Kedvezményes foglalkoztatás (a felvételi adatlap kódjai)

        /// <summary>
        /// Kedvez.kedvez_tipus codes as the new-employee sheet (FelveteliAdatlapPopup) records them:
        /// 8 "szakképzettség nem feltétel", 25 "3 vagy több gyermekes, munkaerőpiacra lépő"
        /// (one of the types needing the maternity request, EditableKedvezRecord.KellKerelemBeker and
        /// the 1908M check in wind_anykfelad), 27 "megváltozott munkaképességű".
        /// </summary>
        private const short KEDVEZ_SZAKKEPZETTSEG_NEM = 8;
        private const short KEDVEZ_HAROMGYEREKES_MPL = 25;
        private const short KEDVEZ_MEGVALTOZOTT = 27;

        private List<Kedvez> KedvezmenyekIdoszakban(short Tipus)
        {
            return dbclient.DolgozoKedvezmenyesFoglalkoztatasIdoszakban(AktDolgKod(), Datumtol, Datumig, new List<short>() { Tipus });
        }

        /// <summary>
        /// 1 when an allowance of the type lasts in the period within its years EvTol..EvIg
        /// (counted from kedvez_kezddat: years 1-3 are 0..3, years 4-5 are 3..5).
        /// </summary>
        private int KedvezmenyEveiben(short Tipus, int EvTol, int EvIg)
        {
            return KedvezmenyekIdoszakban(Tipus).Any(k =>
            {
                DateTime tol = k.kedvez_kezddat.Date.AddYears(EvTol), ig = k.kedvez_kezddat.Date.AddYears(EvIg).AddDays(-1);
                if (k.kedvez_vegdat != null && k.kedvez_vegdat.Value.Date < ig) ig = k.kedvez_vegdat.Value.Date;
                return tol <= Datumig.Date && ig >= Datumtol.Date;
            }) ? 1 : 0;
        }

        /// <summary>F9: employed in a job needing no qualification (kedvez_tipus 8) in the period.</summary>
        public int GetSzakkepzettsegetNemIgenylo() { return KedvezmenyekIdoszakban(KEDVEZ_SZAKKEPZETTSEG_NEM).Count > 0 ? 1 : 0; }

        /// <summary>GYMPL3: a labour market entrant raising three or more children (kedvez_tipus 25), the first three years of the allowance.</summary>
        public int GetGyerekesMunkaeropiacraLepoElsoHaromEv() { return KedvezmenyEveiben(KEDVEZ_HAROMGYEREKES_MPL, 0, 3); }

        /// <summary>GYMPL4: the same, the last two (4th and 5th) years.</summary>
        public int GetGyerekesMunkaeropiacraLepoNegyOtEv() { return KedvezmenyEveiben(KEDVEZ_HAROMGYEREKES_MPL, 3, 5); }

        /// <summary>MMSZ: the allowance after a person with changed working capacity (kedvez_tipus 27) in the period.</summary>
        public int GetMegvaltozottMunkakepesseguSzemely() { return KedvezmenyekIdoszakban(KEDVEZ_MEGVALTOZOTT).Count > 0 ? 1 : 0; }

        /// <summary>
        /// RM: the employment is part-time: dolg_alk_tr 1 "Részmunkaidő" (the Teljes / részmunkaidő combo of
        /// AlkalmazasmodAlapAdatok, MuveletekEgyeniEditableMezok, BerPdf.KeresetIgazolasIr's part-time column).
        /// </summary>
        public int GetReszmunkaidos() { return AktDolgalk().dolg_alk_tr == 1 ? 1 : 0; }

        #endregion

        #region Egyszerűsített foglalkoztatás

        /// <summary>The days of the rows within the period.</summary>
        private double EfoglalkNapok(IEnumerable<Efoglalk> Sorok)
        {
            return Sorok.Sum(e =>
            {
                DateTime tol = e.ef_tol.Date > Datumtol.Date ? e.ef_tol.Date : Datumtol.Date;
                DateTime ig = (e.ef_ig ?? e.ef_tol).Date < Datumig.Date ? (e.ef_ig ?? e.ef_tol).Date : Datumig.Date;
                return ig < tol ? 0 : (ig - tol).Days + 1;
            });
        }

        /// <summary>EFKFNAP: the simplified employment days needing secondary qualification (ef_kozepfoku) in the period, all employees.</summary>
        public double GetKozepfokuEgyszerusitettNap()
        {
            return EfoglalkNapok(dbclient.GetEfoglalkIdoszakban(null, Datumtol, Datumig).Select(p => p.Key).Where(e => e.ef_kozepfoku == 1));
        }

        /// <summary>DEFKFNAP: the same for the employee.</summary>
        public double GetDolgozoKozepfokuEgyszerusitettNap()
        {
            return EfoglalkNapok(dbclient.GetEfoglalkIdoszakban(AktDolgKod(), Datumtol, Datumig).Select(p => p.Key).Where(e => e.ef_kozepfoku == 1));
        }

        /// <summary>DEFFSKIF: the net paid to the employee as a film extra (employment kind "07") in the period.</summary>
        public double GetDolgozoFilmipariStatisztaEgyszerusitettOsszeg()
        {
            return (double)dbclient.GetEfoglalkIdoszakban(AktDolgKod(), Datumtol, Datumig).Where(p => p.Value == EF_JELLEG_STATISZTA).Sum(p => p.Key.ef_netto ?? 0m);
        }

        /// <summary>
        /// The employee's simplified employment rows of the period summed by Tipus (wind_fuggvenyvalaszt
        /// EF: N net, K public charge, D days, O hours; P the supplement (ef_potlek); M the foreign
        /// minimum wage (ef_nber, "Külf. bér" of the simplified employment list, NemetBer of the record)).
        /// </summary>
        private bool EgyszeruFoglOsszeg(IEnumerable<Efoglalk> Sorok, string Tipus, ref double Ertek, ref string Hiba)
        {
            switch (Tipus)
            {
                case "N": Ertek = (double)Sorok.Sum(e => e.ef_netto ?? 0m); return true;
                case "K": Ertek = (double)Sorok.Sum(e => e.ef_kozteher ?? 0m); return true;
                case "D": Ertek = EfoglalkNapok(Sorok); return true;
                case "O": Ertek = (double)Sorok.Sum(e => e.ef_ora ?? 0m); return true;
                case "P": Ertek = (double)Sorok.Sum(e => e.ef_potlek ?? 0m); return true;
                case "M": Ertek = (double)Sorok.Sum(e => e.ef_nber ?? 0m); return true;
                default: Hiba = "Hibás típus: " + Tipus; return false;
            }
        }

        /// <summary>EF(tipus): the employee's simplified employment in the period.</summary>
        public bool DolgozoAlkalmazasEgyszeruFoglSzamol(string Tipus, ref double Ertek, ref string Hiba)
        {
            return EgyszeruFoglOsszeg(dbclient.GetEfoglalkIdoszakban(AktDolgKod(), Datumtol, Datumig).Select(p => p.Key).ToList(), Tipus, ref Ertek, ref Hiba);
        }

        /// <summary>EFB(jelleg; tipus): the same for the employments of that kind (dolgalk.egyszeru_jelleg, e.g. '07').</summary>
        public bool DolgozoAlkalmazasEgyszeruFoglBontvaSzamol(string Jelleg, string Tipus, ref double Ertek, ref string Hiba)
        {
            return EgyszeruFoglOsszeg(dbclient.GetEfoglalkIdoszakban(AktDolgKod(), Datumtol, Datumig).Where(p => p.Value == Jelleg).Select(p => p.Key).ToList(), Tipus, ref Ertek, ref Hiba);
        }

        #endregion

        /// <summary>
        /// NKUTO: the pay item over the payrolls of the period of the employments in scope that are
        /// not marked for the fuel station allowance (KKUTAS, dolg_alk_egyeb KedvezmenyesBenzinkutas).
        /// </summary>
        public bool NemKutasErtek(string Jogcim, DateTime Datumtol, DateTime Datumig, ref double Ertek, ref string Hiba)
        {
            Dictionary<string, short> j = JogcimSuly(Jogcim, ref Hiba);
            return j != null && Osszegez(j, Datumtol, Datumig, dbclient.GetNemKutasDolgAlkIdk(Hatokor(false)), SzervSzures(false), false, false, false, ref Ertek, ref Hiba);
        }

        #region Átalányadózó (alkalmazásmód "P", EditableDolgAlkRecord.Atalanyadozo)

        /// <summary>The employee has a flat-rate taxpayer employment (mode "P") lasting in Tol..Ig.</summary>
        private bool VanAtalanyadozoAlkalmazas(DateTime Tol, DateTime Ig)
        {
            return dbclient.GetDolgAlkokForDolg(AktDolgKod()).Any(d => d.alk_azon == "P" && (d.dolg_alk_belep == null || d.dolg_alk_belep.Value.Date <= Ig.Date)
                && (d.dolg_alk_kilep == null || d.dolg_alk_kilep.Value.Date >= Tol.Date));
        }

        /// <summary>ATA: the employee is a flat-rate taxpayer sole trader (a "P" employment) in the period.</summary>
        public int GetATA() { return VanAtalanyadozoAlkalmazas(Datumtol, Datumig) ? 1 : 0; }

        /// <summary>ATHONAP: the months of the reference quarter with a "P" employment.</summary>
        public int GetAtalanyHoNegyedevben()
        {
            int db = 0;
            for (int i = 0; i < 3; i++)
            {
                DateTime hokezd = new DateTime(Vonatkozasi.Year, NegyedevHonap(i), 1);
                if (VanAtalanyadozoAlkalmazas(hokezd, hokezd.AddMonths(1).AddDays(-1))) db++;
            }
            return db;
        }

        #endregion

        #region Normatíva, költséghányad

        /// <summary>
        /// The daily grant (Normativa) in force at the start of the period for an "X" employment of
        /// the given qualification (46 apprenticeship contract, 120 vocational training contract); 0 otherwise.
        /// </summary>
        private double NapiNormativa(string AlkminKod)
        {
            Dolgalk a = AktDolgalk();
            if (a.alk_azon != "X" || a.alkmin_kod != AlkminKod) return 0;
            Normativa n = dbclient.GetAllNormativaForDolgAlk(DolgAlkId).LastOrDefault(r => r.kezd_dat.Date <= Datumtol.Date);
            return n == null ? 0 : (double)(n.normativa ?? 0m);
        }

        /// <summary>NAPINORMT: the daily grant of an apprenticeship contract (alkmin 46).</summary>
        public double GetNapiNormativaTanulo() { return NapiNormativa("46"); }
        /// <summary>NAPINORMSZ: the daily grant of a vocational training contract (alkmin 120).</summary>
        public double GetNapiNormativaSzakkepzesi() { return NapiNormativa("120"); }

        /// <summary>The wage support (Bertam) of the employment in force in the period (the latest one); null when none.</summary>
        private Bertam AktBertam()
        {
            return dbclient.GetBertamForDolgAlk(DolgAlkId).LastOrDefault(b => b.btam_naptol.Date <= Datumig.Date && (b.btam_napig == null || b.btam_napig.Value.Date >= Datumtol.Date));
        }

        /// <summary>KEPZESBER: the monthly gross of the individual development time (Bertam fejl_brutto).</summary>
        public double GetKepzesBer()
        {
            Bertam b = AktBertam();
            return b == null ? 0 : (double)(b.fejl_brutto ?? 0m);
        }

        /// <summary>KEPZESORA: the hours of the individual development time (the mandatory training hours, EditableBertamRecord.KotelezoKepzesOra).</summary>
        public double GetKepzesOra()
        {
            Bertam b = AktBertam();
            return b == null ? 0 : (double)new EditableBertamRecord(dbclient, b).KotelezoKepzesOra;
        }

        /// <summary>AKTSGSZAZ: the cost percentage (KoltsegHanyad) of the employment in force at the reference date.</summary>
        public double GetAtalanyKoltsegSzaz()
        {
            KoltsegHanyad k = dbclient.GetAllKoltsegHanyadForDolgalk(DolgAlkId).LastOrDefault(r => r.erv_kezd.Date <= Vonatkozasi.Date);
            return k == null ? 0 : (double)(k.koltseg_szaz ?? 0m);
        }

        #endregion

        #region A cég adatai

        /// <summary>TEVSZUNNAP: the days of the company's suspension of activity (BcegTevSzunet) in the period.</summary>
        public int GetTevSzunNap()
        {
            int napok = 0;
            foreach (BcegTevSzunet sz in dbclient.GetAllBcegTevSzunet())
            {
                DateTime tol = sz.szunet_tol.Date > Datumtol.Date ? sz.szunet_tol.Date : Datumtol.Date;
                DateTime ig = sz.szunet_ig == null || sz.szunet_ig.Value.Date > Datumig.Date ? Datumig.Date : sz.szunet_ig.Value.Date;
                if (ig >= tol) napok += (ig - tol).Days + 1;
            }
            return napok;
        }

        /// <summary>BEVETEL1-3: the flat-rate taxpayer's income (AtalanyBevetel) of the quarter's months.</summary>
        private double AtalanyBevetelHonap(int Index)
        {
            int ho = NegyedevHonap(Index);
            return (double)dbclient.GetAllAtalanyBevetelForEv((short)Vonatkozasi.Year).Where(b => b.honap == ho).Sum(b => b.bevetel);
        }

        public double GetBevetel1() { return AtalanyBevetelHonap(0); }
        public double GetBevetel2() { return AtalanyBevetelHonap(1); }
        public double GetBevetel3() { return AtalanyBevetelHonap(2); }

        /// <summary>NYTVJARKOT: the declaration in force (bnyilatk) says the minimum wage contributions are paid as a partner of a company (nyilatk_tv_jarkot).</summary>
        public int GetMinberJarkotTarsasvall()
        {
            bnyilatk ny = dbclient.GetAktBnyilatkForDolg(AktDolgKod(), Vonatkozasi);
            return ny != null && ny.nyilatk_tv_jarkot == 1 ? 1 : 0;
        }

        /// <summary>
        /// UGY(utalás sor azonosító): the frequency code (utalando_gyakor) of the transfer row of the
        /// year (Utalando ev, utalando_azon); the caller passes the row's id in DolgAlkId.
        /// </summary>
        public bool UGYszamol(int DolgAlkId, int Ev, ref double Ertek, ref string Hiba)
        {
            Utalando u = dbclient.GetAllUtalando((short)Ev).FirstOrDefault(r => r.utalando_azon == DolgAlkId);
            if (u == null)
            {
                Hiba = "Nincs " + DolgAlkId + " azonosítójú utalandó sor " + Ev + "-ben";
                return false;
            }
            Ertek = u.utalando_gyakor ?? 0;
            return true;
        }

        /// <summary>KELLSZAKK: 1 unless the reference date falls in an interval of "Nem kell szakképzési hozzájárulást fizetni" (cegaltpar NemkellSzakkepzesi).</summary>
        public int GetKellSzakkepzesitFizetni()
        {
            DateTime d = Vonatkozasi.Date;
            List<NemKellSzakkepzesiAdat> nemkell = CegAltPar.NemkellSzakkepzesi ?? new List<NemKellSzakkepzesiAdat>();
            return nemkell.Any(n => n.NemSzakkepz_Tol != null && n.NemSzakkepz_Tol.Value.Date <= d && (n.NemSzakkepz_Ig == null || n.NemSzakkepz_Ig.Value.Date >= d)) ? 0 : 1;
        }

        /// <summary>
        /// KORONAAG21 / KORONAAG22: the company's second crown sector (cegaltpar AgazatTipus2, 0 while
        /// KoronaAgazat2 is off, EditableBcegRecord) is one of 1-25 / 26 and above, as the variables'
        /// descriptions number them.
        /// </summary>
        public int GetKoronaAgazat21() { return CegAltPar.AgazatTipus2 >= 1 && CegAltPar.AgazatTipus2 <= 25 ? 1 : 0; }
        public int GetKoronaAgazat22() { return CegAltPar.AgazatTipus2 >= 26 ? 1 : 0; }

        /// <summary>
        /// The company's KATA tax on the payments to small taxpayers for Tol..Ig: the sum of the
        /// taxpayers' rows that the declaration writer (wind_anykfelad) fills from GetKATAAdatok.
        /// </summary>
        private double KATAAdo(DateTime Tol, DateTime Ig)
        {
            return Tol > Ig ? 0 : (double)dbclient.GetKATAAdatok(Tol, Ig).Sum(k => k.KATAAdo);
        }

        /// <summary>KATADO: the KATA tax of the interval.</summary>
        public double GetKATAAdo() { return KATAAdo(Datumtol.Date, Datumig.Date); }
        /// <summary>KATADOK: the KATA tax from the start of the year to the start of the interval (the day before).</summary>
        public double GetKATAAdoK() { return KATAAdo(new DateTime(Datumtol.Year, 1, 1), Datumtol.Date.AddDays(-1)); }
        /// <summary>KATADOV: the KATA tax from the start of the year to the end of the interval.</summary>
        public double GetKATAAdoV() { return KATAAdo(new DateTime(Datumig.Year, 1, 1), Datumig.Date); }

        #endregion

        /// <summary>
        /// GYNAP76: the practice days between 2023.07.01 and 2023.07.06 in the period: the days worked
        /// (a student's day is school 8, school day without teaching 9, holiday on a practice day 10,
        /// else a work day).
        /// </summary>
        public double GetGyakorlatNap76()
        {
            DateTime tol = new DateTime(2023, 7, 1), ig = new DateTime(2023, 7, 6);
            return Darab(n => Dolgozott(n) && n.datum.Date >= tol && n.datum.Date <= ig);
        }
    }
}
