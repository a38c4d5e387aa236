using System;
using System.Collections.Generic;
using System.Linq;
using berdotnet;
using KifejezesKiertekeloLib;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// A képletekben névvel hivatkozott változók (BerNevToken) értékei.
    /// </summary>
    public partial class BerKifejezesParameter
    {
        /// <summary>
        /// FMNAP: the workdays of the period (Datumtol..Datumig) by the company's social security calendar, whatever
        /// the employee's schedule.
        /// </summary>
        public int GetMunkanapokSzama_Fuggetlen()
        {
            return dbclient.NaptarGetMunkanapokSzama(Datumtol, Datumig);
        }

        /// <summary>
        /// FUNNEP: "Ünnepnapok száma (H-P) egész hónapban" - the public holidays on weekdays in the whole month(s) of
        /// the period by the company's calendar.
        /// </summary>
        public int GetUnnepnapokSzama_Fuggetlen()
        {
            return dbclient.NaptarGetHetkoznapiUnnepSzama(new DateTime(Datumtol.Year, Datumtol.Month, 1), new DateTime(Datumig.Year, Datumig.Month, 1).AddMonths(1).AddDays(-1));
        }

        /// <summary>
        /// HONAP: "Számfejtés hónap/időszak kezdő hónap" - the payroll month, else the period's first month
        /// (wind_anykfelad: HonapDat = Kezddat).
        /// </summary>
        public int GetHonap()
        {
            return KepletTipus == (short)KifejParTipus.Szamfejtes ? Szamfejtdat.Month : Datumtol.Month;
        }

        public int GetZaroHonap()
        {
            return ZaroHonapDat.Month;
        }

        public int GetNegyedev()
        {
            return ((Karton == 1 ? KartonHotol : Vonatkozasi.Month) - 1) / 3 + 1;
        }

        public int GetHonapNaptariNapSzam()
        {
            return DateTime.DaysInMonth(Vonatkozasi.Year, Vonatkozasi.Month);
        }

        public int GetEvNaptariNapSzam()
        {
            return DateTime.IsLeapYear(Vonatkozasi.Year) ? 366 : 365;
        }

        public int GetHonap1NaptariNapSzam()
        {
            return NegyedevHonapNapjai(0);
        }

        public int GetHonap2NaptariNapSzam()
        {
            return NegyedevHonapNapjai(1);
        }

        public int GetHonap3NaptariNapSzam()
        {
            return NegyedevHonapNapjai(2);
        }

        /// <summary>
        /// HKEPZESORA: the hours of the individual development time in the period: KEPZESORA's mandatory training
        /// hours (EditableBertamRecord.KotelezoKepzesOra) of the wage supports counted over their days within the
        /// period.
        /// </summary>
        public double GetHKepzesOra()
        {
            double ora = 0;
            foreach (Bertam b in dbclient.GetBertamForDolgAlk(DolgAlkId).Where(r => r.btam_naptol.Date <= Datumig.Date && (r.btam_napig == null || r.btam_napig.Value.Date >= Datumtol.Date)))
            {
                Bertam idoszakban = new Bertam()
                {
                    dolg_alk_id = b.dolg_alk_id, btam_id = b.btam_id, kepzes_kot = b.kepzes_kot, kieso_ora = b.kieso_ora, fejl_brutto = b.fejl_brutto,
                    btam_naptol = b.btam_naptol.Date > Datumtol.Date ? b.btam_naptol.Date : Datumtol.Date,
                    btam_napig = b.btam_napig == null || b.btam_napig.Value.Date > Datumig.Date ? Datumig.Date : b.btam_napig.Value.Date
                };
                ora += (double)new EditableBertamRecord(dbclient, idoszakban).KotelezoKepzesOra;
            }
            return ora;
        }

        public int GetNyugdijSzunetel()
        {
            throw NincsMegirva("GetNyugdijSzunetel");
        }

        /// <summary>
        /// STO: a START card (import "start" tipus 0: kedvez_tipus 100 first, 104 second period) lasts in the period.
        /// </summary>
        public int GetStartKartyas()
        {
            return StartKartyaIdoszakban(START_ALAP, 0, -1);
        }

        /// <summary>STN1: the first period of a START card, not graduate.</summary>
        public int GetStartKartyasElsoEvNemDiplomas()
        {
            return StartKartyaIdoszakban(START_ALAP, 1, 0);
        }

        /// <summary>STD1: the first period of a START card, graduate (kedvez_egyeb StartKartyaAdat.Diplomas).</summary>
        public int GetStartKartyasElsoEvDiplomas()
        {
            return StartKartyaIdoszakban(START_ALAP, 1, 1);
        }

        /// <summary>STN2: the second period of a START card, not graduate.</summary>
        public int GetStartKartyasMasodikEvNemDiplomas()
        {
            return StartKartyaIdoszakban(START_ALAP, 2, 0);
        }

        /// <summary>STD2: the second period of a START card, graduate.</summary>
        public int GetStartKartyasMasodikEvDiplomas()
        {
            return StartKartyaIdoszakban(START_ALAP, 2, 1);
        }

        public int GetTartosanAllasKereso()
        {
            throw NincsMegirva("GetTartosanAllasKereso");
        }

        /// <summary>
        /// STP: a START PLUSZ card (tipus 1: 101 / 105) lasts in the period; STP1, STP2 its first and second period.
        /// </summary>
        public int GetStartPlusz()
        {
            return StartKartyaIdoszakban(START_PLUSZ, 0, -1);
        }

        public int GetStartPluszElsoEv()
        {
            return StartKartyaIdoszakban(START_PLUSZ, 1, -1);
        }

        public int GetStartPluszMasodikEv()
        {
            return StartKartyaIdoszakban(START_PLUSZ, 2, -1);
        }

        /// <summary>
        /// STE: a START EXTRA card (tipus 2: 102 / 106) lasts in the period; STE1, STE2 its first and second period.
        /// </summary>
        public int GetStartExtra()
        {
            return StartKartyaIdoszakban(START_EXTRA, 0, -1);
        }

        public int GetStartExtraElsoEv()
        {
            return StartKartyaIdoszakban(START_EXTRA, 1, -1);
        }

        public int GetStartExtraMasodikEv()
        {
            return StartKartyaIdoszakban(START_EXTRA, 2, -1);
        }

        /// <summary>
        /// STF: a START 2010 card (tipus 3: 103 / 107) lasts in the period; STF1, STF2 its first and second period.
        /// </summary>
        public int GetStart2010()
        {
            return StartKartyaIdoszakban(START_2010, 0, -1);
        }

        public int GetStart2010ElsoEv()
        {
            return StartKartyaIdoszakban(START_2010, 1, -1);
        }

        public int GetStart2010MasodikEv()
        {
            return StartKartyaIdoszakban(START_2010, 2, -1);
        }

        /// <summary>
        /// SB: a START Bónusz card lasts in the period: the start-card type 04 (EditableKedvezRecord.m_startosok),
        /// the one start card without a first and second period.
        /// </summary>
        public int GetStartBonusz()
        {
            return dbclient.DolgozoKedvezmenyesFoglalkoztatasIdoszakban(AktDolgKod(), Datumtol, Datumig, new List<short>() { KEDVEZ_START_BONUSZ }).Count > 0 ? 1 : 0;
        }

        public int GetRehabilitáciosKartya()
        {
            throw NincsMegirva("GetRehabilitáciosKartya");
        }

        public int GetKarrierHidProgram()
        {
            throw NincsMegirva("GetKarrierHidProgram");
        }

        /// <summary>SO: the employee has a preferential employment (Kedvez, any type) lasting in the period.</summary>
        public int GetJarulekKedvezmeny()
        {
            return dbclient.DolgozoUtolsoKedvezmenyesFoglalkoztatasIdoszakban(AktDolgKod(), Datumtol, Datumig) != null ? 1 : 0;
        }

        /// <summary>SM: a preferential employment of the employee ends (kedvez_vegdat) in the period.</summary>
        public int GetJarulekKedvezmenyIdoszakbanMegszunt()
        {
            return dbclient.GetKedvezForDolg(AktDolgKod()).Any(k => k.kedvez_vegdat != null && k.kedvez_vegdat.Value.Date >= Datumtol.Date && k.kedvez_vegdat.Value.Date <= Datumig.Date) ? 1 : 0;
        }

        public int GetKozceluAlkalmazott()
        {
            throw NincsMegirva("GetKozceluAlkalmazott");
        }

        /// <summary>
        /// NMA: the employment claims the tax allowance keeping the net wage (dolg_alk netto_adokedv).
        /// </summary>
        public int GetNettoMegorzestCelzoAdokedvezmeny()
        {
            return AktDolgalk().netto_adokedv == 1 ? 1 : 0;
        }

        public int GetMegvaltozottMunkakepesseguVallalkozo()
        {
            throw NincsMegirva("GetMegvaltozottMunkakepesseguVallalkozo");
        }

        public int Get25EvAlattiMax180Nap()
        {
            throw NincsMegirva("Get25EvAlattiMax180Nap");
        }

        public int Get25EvAlattiMin180Nap()
        {
            throw NincsMegirva("Get25EvAlattiMin180Nap");
        }

        /// <summary>K55: the employee has turned 55 by the end of the period.</summary>
        public int Get55EvFeletti()
        {
            DateTime? szuldat = AktDolgozo().szuldat;
            return szuldat != null && szuldat.Value.Date.AddYears(55) <= Datumig.Date ? 1 : 0;
        }

        public int GetTartosanAllaskeresoElso2Ev()
        {
            throw NincsMegirva("GetTartosanAllaskeresoElso2Ev");
        }

        public int GetTartosanAllaskeresoElso2EvNap()
        {
            throw NincsMegirva("GetTartosanAllaskeresoElso2EvNap");
        }

        public int GetTartosanAllasKeresoHarmadikEv()
        {
            throw NincsMegirva("GetTartosanAllasKeresoHarmadikEv");
        }

        public int GetTartosanAllasKeresoHarmadikEvNap()
        {
            throw NincsMegirva("GetTartosanAllasKeresoHarmadikEvNap");
        }

        public int GetKisgyermekesElso2Ev()
        {
            throw NincsMegirva("GetKisgyermekesElso2Ev");
        }

        public int GetKisgyermekesElso2EvNap()
        {
            throw NincsMegirva("GetKisgyermekesElso2EvNap");
        }

        public int GetKisgyermekesHarmadikEv()
        {
            throw NincsMegirva("GetKisgyermekesHarmadikEv");
        }

        public int GetKisgyermekesHarmadikEvNap()
        {
            throw NincsMegirva("GetKisgyermekesHarmadikEvNap");
        }

        public int GetSzabadZonaElso2Ev()
        {
            throw NincsMegirva("GetSzabadZonaElso2Ev");
        }

        public int GetSzabadZonaElso2EvNap()
        {
            throw NincsMegirva("GetSzabadZonaElso2EvNap");
        }

        public int GetSzabadZonaHarmadikEv()
        {
            throw NincsMegirva("GetSzabadZonaHarmadikEv");
        }

        public int GetSzabadZonaHarmadikEvNap()
        {
            throw NincsMegirva("GetSzabadZonaHarmadikEvNap");
        }

        public int GetKutatok()
        {
            throw NincsMegirva("GetKutatok");
        }

        public int GetHaromGyerekElsoHaromEv()
        {
            throw NincsMegirva("GetHaromGyerekElsoHaromEv");
        }

        public int GetHaromGyerekElsoHaromEvNap()
        {
            throw NincsMegirva("GetHaromGyerekElsoHaromEvNap");
        }

        public int GetHaromGyerekNegyOtEv()
        {
            throw NincsMegirva("GetHaromGyerekNegyOtEv");
        }

        public int GetHaromGyerekNegyOtEvNap()
        {
            throw NincsMegirva("GetHaromGyerekNegyOtEvNap");
        }

        public int GetDoktoriKepzes()
        {
            throw NincsMegirva("GetDoktoriKepzes");
        }

        public int GetMezogazdasagiMunkakorbenFoglalkoztatott()
        {
            throw NincsMegirva("GetMezogazdasagiMunkakorbenFoglalkoztatott");
        }

        public int GetMunkaeropiacraLepoElsoKetEv()
        {
            throw NincsMegirva("GetMunkaeropiacraLepoElsoKetEv");
        }

        public int GetMunkaeropiacraLepoHarmadikEv()
        {
            throw NincsMegirva("GetMunkaeropiacraLepoHarmadikEv");
        }

        public int GetVedettKorbanElbocsatottKoztisztviselo()
        {
            throw NincsMegirva("GetVedettKorbanElbocsatottKoztisztviselo");
        }

        public int GetKutatasFejlesztes()
        {
            throw NincsMegirva("GetKutatasFejlesztes");
        }

        /// <summary>
        /// JOGHO35: the months of the year in which the employee, not yet 35 (the month of the 35th birthday still
        /// counts), has a housing allowance (LakhatasBonta of the year, the month's amount not 0).
        /// </summary>
        public int GetJogosultsag35Honap()
        {
            return Jogosultsag35Honapok(false);
        }

        /// <summary>JOGOS35: the employment has such a month in the year (its own housing allowance split).</summary>
        public int GetJogosultsag35()
        {
            return Jogosultsag35Honapok(true) > 0 ? 1 : 0;
        }

        public int Get14SzazalekosKedvezmeny()
        {
            throw NincsMegirva("Get14SzazalekosKedvezmeny");
        }

        public int Get27SzazalekosKedvezmeny()
        {
            throw NincsMegirva("Get27SzazalekosKedvezmeny");
        }

        public int Get22SzazalekosKedvezmeny()
        {
            throw NincsMegirva("Get22SzazalekosKedvezmeny");
        }

        public int Get11SzazalekosKedvezmeny()
        {
            throw NincsMegirva("Get11SzazalekosKedvezmeny");
        }

        /// <summary>
        /// AKJOGC: the type (kedvez_tipus) of the latest preferential employment lasting in the period; 0 when none.
        /// </summary>
        public int GetAdokedvezmenyJogcim()
        {
            Kedvez k = dbclient.DolgozoUtolsoKedvezmenyesFoglalkoztatasIdoszakban(AktDolgKod(), Datumtol, Datumig);
            return k == null ? 0 : k.kedvez_tipus;
        }

        public int GetHokoziSzamfejtes()
        {
            return HokoziSzamfejtes;
        }

        public int GetEVA()
        {
            throw NincsMegirva("GetEVA");
        }

        /// <summary>
        /// KADO: the KATA taxpayer owes the tax on the reference day: the company's taxation mode in force (Bcegadoz,
        /// as KATA reads it) is KATA (type 1) and is not marked as the taxpayer's sick time (adoz_betegKATA, kept for
        /// type 1 only).
        /// </summary>
        public int GetKATAVallAdo()
        {
            Bcegadoz adoz = dbclient.GetAllBcegAdoz().Where(r => r.adoz_tol == null || r.adoz_tol.Value.Date <= Vonatkozasi.Date).OrderByDescending(r => r.adoz_tol).FirstOrDefault();
            return adoz != null && adoz.adoz_tipus == 1 && adoz.adoz_betegKATA != 1 ? 1 : 0;
        }

        /// <summary>
        /// JOGUTOD: the employment started on the company's date of succession (Bceg jogutod_utodlas,
        /// wind_bcegjogelod "Jogutódlás dátuma"), so its new relationship is declared because of the succession.
        /// </summary>
        public int GetJogutodlas()
        {
            Bceg ceg = dbclient.GetBcegAdat();
            DateTime? belep = AktDolgalk().dolg_alk_belep;
            return ceg != null && ceg.jogutod_utodlas != null && belep != null && belep.Value.Date == ceg.jogutod_utodlas.Value.Date ? 1 : 0;
        }

        public double GetGlobalisValtozo(string Nev)
        {
            return NevesErtek(m_GlobalisValtozok, Nev, "globális változó");
        }

        public double GetUjEgyebValtozo(string Nev)
        {
            return NevesErtek(m_UjEgyebValtozok, Nev, "egyéb változó");
        }

        public double GetTovabbiAdat(string Nev)
        {
            BPValt valt = dbclient.GetBPValt(Nev);
            if (valt == null)
                throw new KifejezesException(null, "Ismeretlen további adat: " + Nev);
            string szoveg = dbclient.GetBPValtErtek(valt.valt_nev, valt.valt_dolgalk, DolgKod, DolgAlkId);
            if (string.IsNullOrWhiteSpace(szoveg))
            {
                if (valt.valt_nulla == 1) return 0;
                throw new KifejezesException(null, "Nincs megadva a(z) " + Nev + " további adat");
            }
            double ertek;
            if (double.TryParse(szoveg.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out ertek)
                || double.TryParse(szoveg.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out ertek))
                return ertek;
            throw new KifejezesException(null, "A(z) " + Nev + " további adat nem szám: " + szoveg);
        }

        /// <summary>
        /// AFNAP1-3: the flat-rate taxpayer's days in the quarter's month as a full-time sole trader.
        /// </summary>
        public int GetAtalanyFoallNap1()
        {
            return AtalanyNapok(1, ATALANY_FOALL, false);
        }

        public int GetAtalanyFoallNap2()
        {
            return AtalanyNapok(2, ATALANY_FOALL, false);
        }

        public int GetAtalanyFoallNap3()
        {
            return AtalanyNapok(3, ATALANY_FOALL, false);
        }

        /// <summary>
        /// AFTEVSZUN1-3: of those days the ones a suspension of activity (BcegTevSzunet, as TEVSZUNNAP) covers.
        /// </summary>
        public int GetAtalanyFoallSzunet1()
        {
            return AtalanyNapok(1, ATALANY_FOALL, true);
        }

        public int GetAtalanyFoallSzunet2()
        {
            return AtalanyNapok(2, ATALANY_FOALL, true);
        }

        public int GetAtalanyFoallSzunet3()
        {
            return AtalanyNapok(3, ATALANY_FOALL, true);
        }

        /// <summary>AMNAP1-3: the days beside an employment of 36 hours a week.</summary>
        public int GetAtalanyMellekallNap1()
        {
            return AtalanyNapok(1, ATALANY_MUNKAVISZONY, false);
        }

        public int GetAtalanyMellekallNap2()
        {
            return AtalanyNapok(2, ATALANY_MUNKAVISZONY, false);
        }

        public int GetAtalanyMellekallNap3()
        {
            return AtalanyNapok(3, ATALANY_MUNKAVISZONY, false);
        }

        /// <summary>ATNAP1-3: the days beside full-time studies.</summary>
        public int GetAtalanyTanuloNap1()
        {
            return AtalanyNapok(1, ATALANY_TANULO, false);
        }

        public int GetAtalanyTanuloNap2()
        {
            return AtalanyNapok(2, ATALANY_TANULO, false);
        }

        public int GetAtalanyTanuloNap3()
        {
            return AtalanyNapok(3, ATALANY_TANULO, false);
        }

        /// <summary>ATARSNAP1-3: the days beside a membership of a company.</summary>
        public int GetAtalanyTarsasNap1()
        {
            return AtalanyNapok(1, ATALANY_TARSAS, false);
        }

        public int GetAtalanyTarsasNap2()
        {
            return AtalanyNapok(2, ATALANY_TARSAS, false);
        }

        public int GetAtalanyTarsasNap3()
        {
            return AtalanyNapok(3, ATALANY_TARSAS, false);
        }

        public int GetAtalanyJogviszonyNap()
        {
            return AtalanyJogviszonyNap;
        }

        public int GetAtalanyKiesNap()
        {
            return AtalanyKiesNap;
        }

        /// <summary>ANYUGNAP1-3: the days beside a pension (a pensioner period holds the day).</summary>
        public int GetAtalanyNyugdijasNap1()
        {
            return AtalanyNapok(1, ATALANY_NYUGDIJAS, false);
        }

        public int GetAtalanyNyugdijasNap2()
        {
            return AtalanyNapok(2, ATALANY_NYUGDIJAS, false);
        }

        public int GetAtalanyNyugdijasNap3()
        {
            return AtalanyNapok(3, ATALANY_NYUGDIJAS, false);
        }

        /// <summary>NORMSZAKK: the grant of a vocational training contract (alkmin 120) for the period.</summary>
        public double GetNormativaSzakkepzesi()
        {
            return HaviNormativa("120");
        }

        /// <summary>NORMTAN: the grant of an apprenticeship contract (alkmin 46) for the period.</summary>
        public double GetNormativaTanulo()
        {
            return HaviNormativa("46");
        }

        #region Lakhatási támogatás 35 év alatt, normatíva

        /// <summary>
        /// The months of the reference year in which the employee has not turned 35 before the month
        /// and the housing allowance split of the year (of the employment when CsakAlkalmazas) has an
        /// amount for the month.
        /// </summary>
        private int Jogosultsag35Honapok(bool CsakAlkalmazas)
        {
            DateTime? szuldat = AktDolgozo().szuldat;
            if (szuldat == null) return 0;
            int dolgkod = AktDolgKod();
            if (dolgkod != m_LakhatasDolgKod)
                DolgozoKellLakhatasiTamogatas(dolgkod);
            List<LakhatasBonta> bontasok = m_LakhatasBontasok.Where(b => b.ev == Vonatkozasi.Year && (!CsakAlkalmazas || b.dolg_alk_id == DolgAlkId)).ToList();
            int db = 0;
            for (int ho = 1; ho <= 12; ho++)
                if (szuldat.Value.Date.AddYears(35) >= new DateTime(Vonatkozasi.Year, ho, 1) && bontasok.Any(b => LakhatasHavi(b, ho) != 0)) db++;
            return db;
        }

        /// <summary>
        /// The grant of the period for an "X" employment of the given qualification: on each day of
        /// the time data the daily grant (Normativa) in force that day, proportioned to the hours worked
        /// against the daily hours (weekly / 5, 40 when not given) as the grant list (BerPdf.NormativaListaIr) counts it.
        /// </summary>
        private double HaviNormativa(string AlkminKod)
        {
            Dolgalk a = AktDolgalk();
            if (a.alk_azon != "X" || a.alkmin_kod != AlkminKod) return 0;
            List<Normativa> normak = dbclient.GetAllNormativaForDolgAlk(DolgAlkId);
            double napiora = (a.dolg_alk_ora ?? 40) / 5.0;
            double osszeg = 0;
            foreach (Idoadat nap in IdoNapok)
            {
                Normativa n = normak.Where(r => r.kezd_dat.Date <= nap.datum.Date).OrderByDescending(r => r.kezd_dat).FirstOrDefault();
                if (n == null || n.normativa == null || nap.tenyora == null || napiora <= 0) continue;
                osszeg += Math.Min(1.0, (double)nap.tenyora.Value / napiora) * (double)n.normativa.Value;
            }
            return osszeg;
        }

        #endregion

        #region Átalányadózó napjai (GetAtalanyadozoIdoszak)

        /// <summary>
        /// The kinds of the flat-rate taxpayer's days: the relationship type of the period (JogviszMin
        /// tipus, AtalanyadozoIdoszakAdat.Jelleg) in the order the variables name them (AFNAP, AMNAP,
        /// ATNAP, ATARSNAP); type 4 goes with code 1341 as type 0 does (EditableJogviszMinRecord.Tipus).
        /// A pensioner's day counts as a pensioner's only.
        /// </summary>
        private const short ATALANY_FOALL = 0;
        private const short ATALANY_MUNKAVISZONY = 1;
        private const short ATALANY_TANULO = 2;
        private const short ATALANY_TARSAS = 3;
        private const short ATALANY_FOALL_1341 = 4;
        private const short ATALANY_NYUGDIJAS = -1;

        /// <summary>
        /// The kind of a period: the type the record pairs with its relationship code
        /// (EditableJogviszMinRecord.Tipus: 1341 type 0 or 4, 1342 type 1, 1344 type 3; the window
        /// stores the code only), else the stored type.
        /// </summary>
        private static short AtalanyJelleg(AtalanyadozoIdoszakAdat Idoszak)
        {
            switch ((Idoszak.JogviszMin ?? "").Trim())
            {
                case "1341": return ATALANY_FOALL;
                case "1342": return ATALANY_MUNKAVISZONY;
                case "1344": return ATALANY_TARSAS;
            }
            return Idoszak.Jelleg == ATALANY_FOALL_1341 ? ATALANY_FOALL : Idoszak.Jelleg;
        }

        /// <summary>
        /// The flat-rate taxpayer's days of the kind in the Honap-th (1-3) month of the reference
        /// quarter (the periods of GetAtalanyadozoIdoszak); a day is a pensioner's when a pensioner
        /// period (Dolgnyug, as NYUGDIJAS and the periods' NyugStatusz read it) holds it.
        /// CsakSzunet: only the days a suspension of activity (BcegTevSzunet, as TEVSZUNNAP) covers.
        /// </summary>
        private int AtalanyNapok(int Honap, short Jelleg, bool CsakSzunet)
        {
            DateTime kezd = new DateTime(Vonatkozasi.Year, NegyedevHonap(0), 1);
            int dolgkod = AktDolgKod();
            List<Dolgnyug> nyugdijas = dbclient.GetNyugdijasIdoszakokForDolg(dolgkod);
            List<BcegTevSzunet> szunetek = CsakSzunet ? dbclient.GetAllBcegTevSzunet() : new List<BcegTevSzunet>();
            int napok = 0;
            foreach (AtalanyadozoIdoszakAdat i in dbclient.GetAtalanyadozoIdoszak(dolgkod, kezd, kezd.AddMonths(3).AddDays(-1), Honap))
            {
                short jelleg = AtalanyJelleg(i);
                for (DateTime nap = i.KezdoDatum.Date; nap <= i.BefejezoDatum.Date; nap = nap.AddDays(1))
                {
                    bool nyugdijasnap = nyugdijas.Any(n => n.dny_naptol.Date <= nap && (n.dny_napig == null || n.dny_napig.Value.Date >= nap));
                    if ((nyugdijasnap ? ATALANY_NYUGDIJAS : jelleg) != Jelleg) continue;
                    if (CsakSzunet && !szunetek.Any(sz => sz.szunet_tol.Date <= nap && (sz.szunet_ig == null || sz.szunet_ig.Value.Date >= nap))) continue;
                    napok++;
                }
            }
            return napok;
        }

        #endregion

        #region START kártyák (Kedvez)

        /// <summary>
        /// The start cards as the import writes them (xmlimport "start"): the card's tipus 0-3 gives
        /// kedvez_tipus 100 + tipus for its first period and 104 + tipus for its second; the kinds in
        /// the order the variables name them (STO, STP, STE, STF).
        /// </summary>
        private const short START_ALAP = 0;
        private const short START_PLUSZ = 1;
        private const short START_EXTRA = 2;
        private const short START_2010 = 3;
        private const short KEDVEZ_START_ELSO = 100;
        private const short KEDVEZ_START_MASODIK = 104;
        private const short KEDVEZ_START_BONUSZ = 4;

        /// <summary>
        /// 1 when a start card of the kind lasts in the period: Idoszak 1 / 2 its first / second
        /// period, 0 either; Diplomas 1 / 0 graduate or not (kedvez_egyeb StartKartyaAdat.Diplomas), -1 either.
        /// </summary>
        private int StartKartyaIdoszakban(short Fajta, int Idoszak, int Diplomas)
        {
            List<short> tipusok = new List<short>();
            if (Idoszak != 2) tipusok.Add((short)(KEDVEZ_START_ELSO + Fajta));
            if (Idoszak != 1) tipusok.Add((short)(KEDVEZ_START_MASODIK + Fajta));
            return dbclient.DolgozoKedvezmenyesFoglalkoztatasIdoszakban(AktDolgKod(), Datumtol, Datumig, tipusok)
                .Any(k => Diplomas < 0 || (dbclient.KedvezmenyEgyebAdatXmlbol(k.kedvez_egyeb) ?? new kedvezmenyegyebtipus()).StartKartyaAdat.Diplomas == Diplomas) ? 1 : 0;
        }

        #endregion

        public double GetArfolyam()
        {
            DevizaArfolyam a = DevizaArfolyamok == null ? null : DevizaArfolyamok.FirstOrDefault(d => d.DevrovNev == DevrovNev);
            if (a == null) throw new KifejezesException(null, "Nincs árfolyam: " + DevrovNev);
            return (double)a.devertk;
        }

    }
}
