using System;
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
        /// <summary>FMNAP: the workdays of the period (Datumtol..Datumig) by the company's social security calendar, whatever the employee's schedule.</summary>
        public int GetMunkanapokSzama_Fuggetlen()
        {
            return dbclient.NaptarGetMunkanapokSzama(Datumtol, Datumig);
        }

        /// <summary>FUNNEP: "Ünnepnapok száma (H-P) egész hónapban" - the public holidays on weekdays in the whole month(s) of the period by the company's calendar.</summary>
        public int GetUnnepnapokSzama_Fuggetlen()
        {
            return dbclient.NaptarGetHetkoznapiUnnepSzama(new DateTime(Datumtol.Year, Datumtol.Month, 1), new DateTime(Datumig.Year, Datumig.Month, 1).AddMonths(1).AddDays(-1));
        }

        /// <summary>HONAP: "Számfejtés hónap/időszak kezdő hónap" - the payroll month, else the period's first month (wind_anykfelad: HonapDat = Kezddat).</summary>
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

        public double GetHKepzesOra()
        {
            throw NincsMegirva("GetHKepzesOra");
        }

        public int GetNyugdijSzunetel()
        {
            throw NincsMegirva("GetNyugdijSzunetel");
        }

        public int GetStartKartyas()
        {
            throw NincsMegirva("GetStartKartyas");
        }

        public int GetStartKartyasElsoEvNemDiplomas()
        {
            throw NincsMegirva("GetStartKartyasElsoEvNemDiplomas");
        }

        public int GetStartKartyasElsoEvDiplomas()
        {
            throw NincsMegirva("GetStartKartyasElsoEvDiplomas");
        }

        public int GetStartKartyasMasodikEvNemDiplomas()
        {
            throw NincsMegirva("GetStartKartyasMasodikEvNemDiplomas");
        }

        public int GetStartKartyasMasodikEvDiplomas()
        {
            throw NincsMegirva("GetStartKartyasMasodikEvDiplomas");
        }

        public int GetTartosanAllasKereso()
        {
            throw NincsMegirva("GetTartosanAllasKereso");
        }

        public int GetStartPlusz()
        {
            throw NincsMegirva("GetStartPlusz");
        }

        public int GetStartPluszElsoEv()
        {
            throw NincsMegirva("GetStartPluszElsoEv");
        }

        public int GetStartPluszMasodikEv()
        {
            throw NincsMegirva("GetStartPluszMasodikEv");
        }

        public int GetStartExtra()
        {
            throw NincsMegirva("GetStartExtra");
        }

        public int GetStartExtraElsoEv()
        {
            throw NincsMegirva("GetStartExtraElsoEv");
        }

        public int GetStartExtraMasodikEv()
        {
            throw NincsMegirva("GetStartExtraMasodikEv");
        }

        public int GetStart2010()
        {
            throw NincsMegirva("GetStart2010");
        }

        public int GetStart2010ElsoEv()
        {
            throw NincsMegirva("GetStart2010ElsoEv");
        }

        public int GetStart2010MasodikEv()
        {
            throw NincsMegirva("GetStart2010MasodikEv");
        }

        public int GetStartBonusz()
        {
            throw NincsMegirva("GetStartBonusz");
        }

        public int GetRehabilitáciosKartya()
        {
            throw NincsMegirva("GetRehabilitáciosKartya");
        }

        public int GetKarrierHidProgram()
        {
            throw NincsMegirva("GetKarrierHidProgram");
        }

        public int GetJarulekKedvezmeny()
        {
            throw NincsMegirva("GetJarulekKedvezmeny");
        }

        public int GetJarulekKedvezmenyIdoszakbanMegszunt()
        {
            throw NincsMegirva("GetJarulekKedvezmenyIdoszakbanMegszunt");
        }

        public int GetKozceluAlkalmazott()
        {
            throw NincsMegirva("GetKozceluAlkalmazott");
        }

        public int GetNettoMegorzestCelzoAdokedvezmeny()
        {
            throw NincsMegirva("GetNettoMegorzestCelzoAdokedvezmeny");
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

        public int Get55EvFeletti()
        {
            throw NincsMegirva("Get55EvFeletti");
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

        public int GetJogosultsag35Honap()
        {
            throw NincsMegirva("GetJogosultsag35Honap");
        }

        public int GetJogosultsag35()
        {
            throw NincsMegirva("GetJogosultsag35");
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

        public int GetAdokedvezmenyJogcim()
        {
            throw NincsMegirva("GetAdokedvezmenyJogcim");
        }

        public int GetHokoziSzamfejtes()
        {
            return HokoziSzamfejtes;
        }

        public int GetEVA()
        {
            throw NincsMegirva("GetEVA");
        }

        public int GetKATAVallAdo()
        {
            throw NincsMegirva("GetKATAVallAdo");
        }

        public int GetJogutodlas()
        {
            throw NincsMegirva("GetJogutodlas");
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

        public int GetAtalanyFoallNap1()
        {
            throw NincsMegirva("GetAtalanyFoallNap1");
        }

        public int GetAtalanyFoallNap2()
        {
            throw NincsMegirva("GetAtalanyFoallNap2");
        }

        public int GetAtalanyFoallNap3()
        {
            throw NincsMegirva("GetAtalanyFoallNap3");
        }

        public int GetAtalanyFoallSzunet1()
        {
            throw NincsMegirva("GetAtalanyFoallSzunet1");
        }

        public int GetAtalanyFoallSzunet2()
        {
            throw NincsMegirva("GetAtalanyFoallSzunet2");
        }

        public int GetAtalanyFoallSzunet3()
        {
            throw NincsMegirva("GetAtalanyFoallSzunet3");
        }

        public int GetAtalanyMellekallNap1()
        {
            throw NincsMegirva("GetAtalanyMellekallNap1");
        }

        public int GetAtalanyMellekallNap2()
        {
            throw NincsMegirva("GetAtalanyMellekallNap2");
        }

        public int GetAtalanyMellekallNap3()
        {
            throw NincsMegirva("GetAtalanyMellekallNap3");
        }

        public int GetAtalanyTanuloNap1()
        {
            throw NincsMegirva("GetAtalanyTanuloNap1");
        }

        public int GetAtalanyTanuloNap2()
        {
            throw NincsMegirva("GetAtalanyTanuloNap2");
        }

        public int GetAtalanyTanuloNap3()
        {
            throw NincsMegirva("GetAtalanyTanuloNap3");
        }

        public int GetAtalanyTarsasNap1()
        {
            throw NincsMegirva("GetAtalanyTarsasNap1");
        }

        public int GetAtalanyTarsasNap2()
        {
            throw NincsMegirva("GetAtalanyTarsasNap2");
        }

        public int GetAtalanyTarsasNap3()
        {
            throw NincsMegirva("GetAtalanyTarsasNap3");
        }

        public int GetAtalanyJogviszonyNap()
        {
            return AtalanyJogviszonyNap;
        }

        public int GetAtalanyKiesNap()
        {
            return AtalanyKiesNap;
        }

        public int GetAtalanyNyugdijasNap1()
        {
            throw NincsMegirva("GetAtalanyNyugdijasNap1");
        }

        public int GetAtalanyNyugdijasNap2()
        {
            throw NincsMegirva("GetAtalanyNyugdijasNap2");
        }

        public int GetAtalanyNyugdijasNap3()
        {
            throw NincsMegirva("GetAtalanyNyugdijasNap3");
        }

        public double GetNormativaSzakkepzesi()
        {
            throw NincsMegirva("GetNormativaSzakkepzesi");
        }

        public double GetNormativaTanulo()
        {
            throw NincsMegirva("GetNormativaTanulo");
        }

        public double GetArfolyam()
        {
            DevizaArfolyam a = DevizaArfolyamok == null ? null : DevizaArfolyamok.FirstOrDefault(d => d.DevrovNev == DevrovNev);
            if (a == null) throw new KifejezesException(null, "Nincs árfolyam: " + DevrovNev);
            return (double)a.devertk;
        }

    }
}
