using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Linq;

namespace berdotnet
{
    /// <summary>
    /// A dolgozók ablak (treedolgozok) első felének és a belőle nyíló popupok, rekordok adatbázis-
    /// műveletei. A ...Muv tagok művelete: 0 = új rekord, 1 = módosítás, 2 = törlés; a hiba szövege a
    /// ref paraméterbe kerül (a rekordműveletet a törzsek TorzsMuv segédje végzi).
    /// </summary>
    public partial class berdataprovider
    {
        #region Rekordműveletek (…Muv)

        public bool AdoBevMuv(Adobev rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Adobevs, rec, muv, ref hiba); }
        public bool AdokedvMuv(Adokedv rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Adokedvs, rec, muv, ref hiba); }
        public bool AnyaGyerekMuv(AnyaGyerek rec, int muv, ref string hiba) { return TorzsMuv(Ceg.AnyaGyereks, rec, muv, ref hiba); }
        public bool AnyakedvMuv(AnyaKedv rec, int muv, ref string hiba) { return TorzsMuv(Ceg.AnyaKedvs, rec, muv, ref hiba); }
        public bool ApehDolgNyomtMuv(ApehDolgNyomt rec, int muv, ref string hiba) { return TorzsMuv(Ceg.ApehDolgNyomts, rec, muv, ref hiba); }
        public bool BMegjMuv(Bmegj rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Bmegjs, rec, muv, ref hiba); }
        public bool BakhminMuv(Bakhmin rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Bakhmins, rec, muv, ref hiba); }
        public bool BertamMuv(Bertam rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Bertams, rec, muv, ref hiba); }
        public bool BesberMuv(Besber rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Besbers, rec, muv, ref hiba); }
        public bool BnyilatkMuv(bnyilatk rec, int muv, ref string hiba) { return TorzsMuv(Ceg.bnyilatks, rec, muv, ref hiba); }
        public bool DaIdokeretMuv(DaIdokeret rec, int muv, ref string hiba) { return TorzsMuv(Ceg.DaIdokerets, rec, muv, ref hiba); }
        public bool DolgALkMunkakorMuv(DolgAlkMunkakor rec, int muv, ref string hiba) { return TorzsMuv(Ceg.DolgAlkMunkakor, rec, muv, ref hiba); }
        public bool DolgAlkBeosztasMuv(DolgAlkBeoszta rec, int muv, ref string hiba) { return TorzsMuv(Ceg.DolgAlkBeosztas, rec, muv, ref hiba); }
        public bool DolgAlkMegjMuv(DolgAlkMegj rec, int muv, ref string hiba) { return TorzsMuv(Ceg.DolgAlkMegjs, rec, muv, ref hiba); }
        /// <summary>Új alkalmazásnál, ha a hívó nem adott azonosítót (az import a fájlbelit adja), a legnagyobb utánit kapja.</summary>
        public bool DolgAlkMuv(Dolgalk rec, int muv, ref string hiba)
        {
            if (muv == 0 && rec.dolg_alk_id == 0) rec.dolg_alk_id = Ceg.Dolgalks.Select(r => r.dolg_alk_id).DefaultIfEmpty(0).Max() + 1;
            return TorzsMuv(Ceg.Dolgalks, rec, muv, ref hiba);
        }
        public bool DolgBesznyelvkMuv(Besznyelv rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Besznyelvs, rec, muv, ref hiba); }
        public bool DolgIskVegMuv(DolgIskVeg rec, int muv, ref string hiba) { return TorzsMuv(Ceg.DolgIskVeg, rec, muv, ref hiba); }
        public bool DolgKepMuv(DolgKep rec, int muv, ref string hiba) { return TorzsMuv(Ceg.DolgKeps, rec, muv, ref hiba); }
        public bool DolgLetiltFelbontMuv(DolgLetiltFelbont rec, int muv, ref string hiba) { return TorzsMuv(Ceg.DolgLetiltFelbonts, rec, muv, ref hiba); }
        public bool DolgLetiltKorlatMuv(DolgLetiltKorlat rec, int muv, ref string hiba) { return TorzsMuv(Ceg.DolgLetiltKorlats, rec, muv, ref hiba); }
        public bool DolgLetiltMasuttMuv(DolgLetiltMasutt rec, int muv, ref string hiba) { return TorzsMuv(Ceg.DolgLetiltMasutts, rec, muv, ref hiba); }
        public bool DolgLetiltSzunetMuv(DolgLetiltSzunet rec, int muv, ref string hiba) { return TorzsMuv(Ceg.DolgLetiltSzunets, rec, muv, ref hiba); }
        public bool DolgLevontLetiltMuv(DolgLevontLetilt rec, int muv, ref string hiba) { return TorzsMuv(Ceg.DolgLevontLetilts, rec, muv, ref hiba); }
        public bool DolgMegjMuv(DolgMegj rec, int muv, ref string hiba) { return TorzsMuv(Ceg.DolgMegjs, rec, muv, ref hiba); }
        /// <summary>Az új nyugdíjas időszak a dolgozó időszakainak sorszámát kapja (1-től, a legnagyobb utáni).</summary>
        public bool DolgNyugMuv(Dolgnyug rec, int muv, ref string hiba)
        {
            if (muv == 0 && rec.dny_id == 0) rec.dny_id = Ceg.Dolgnyugs.Where(r => r.dolg_kod == rec.dolg_kod).Select(r => r.dny_id).DefaultIfEmpty(0).Max() + 1;
            return TorzsMuv(Ceg.Dolgnyugs, rec, muv, ref hiba);
        }
        public bool DolgOnkentesMuv(Dolgonkent rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Dolgonkents, rec, muv, ref hiba); }
        public bool DolgSzakkMuv(BDolgszak rec, int muv, ref string hiba) { return TorzsMuv(Ceg.BDolgszaks, rec, muv, ref hiba); }
        public bool DolgalkParamMuv(DolgalkParam rec, int muv, ref string hiba) { return TorzsMuv(Ceg.DolgalkParams, rec, muv, ref hiba); }
        /// <summary>Új dolgozónál, ha a hívó nem adott kódot (az import és az áttöltés adja), az UjDolgozoKod szerintit kapja.</summary>
        public bool DolgozoMuv(Dolgozo rec, int muv, ref string hiba)
        {
            if (muv == 0 && rec.dolg_kod == 0) rec.dolg_kod = UjDolgozoKod();
            return TorzsMuv(Ceg.Dolgozoes, rec, muv, ref hiba);
        }
        public bool EUOraMuv(EUOra rec, int muv, ref string hiba) { return TorzsMuv(Ceg.EUOras, rec, muv, ref hiba); }
        public bool EfoglMuv(Efoglalk rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Efoglalks, rec, muv, ref hiba); }
        public bool EgyediParameterMuv(EgyediParameter rec, int muv, ref string hiba) { return TorzsMuv(Ceg.EgyediParameter, rec, muv, ref hiba); }

        // A kimenő (out) hibaszöveges változatok short műveletkódot várnak: a C# nem enged két csak
        // ref/out-ban eltérő túlterhelést, a hívók pedig mindkét formát használják.
        public bool DolgAlkMuv(Dolgalk rec, short muv, out string hiba) { hiba = string.Empty; return DolgAlkMuv(rec, (int)muv, ref hiba); }
        public bool DolgozoMuv(Dolgozo rec, short muv, out string hiba) { hiba = string.Empty; return DolgozoMuv(rec, (int)muv, ref hiba); }
        public bool EfoglMuv(Efoglalk rec, short muv, out string hiba) { hiba = string.Empty; return TorzsMuv(Ceg.Efoglalks, rec, muv, ref hiba); }
        public bool DolgLevontLetiltMuv(DolgLevontLetilt rec, short muv, out string hiba) { hiba = string.Empty; return TorzsMuv(Ceg.DolgLevontLetilts, rec, muv, ref hiba); }

        /// <summary>Új letiltásnál a tárolás után az adatbázis adta azonosító kerül a dletiltazon-ba.</summary>
        public bool DolgLetiltMuv(DolgLetilt rec, int muv, ref int dletiltazon, ref string hiba)
        {
            if (!TorzsMuv(Ceg.DolgLetilts, rec, muv, ref hiba)) return false;
            dletiltazon = rec.dletilt_azon;
            return true;
        }

        #endregion

        #region Létezik / törölhető

        public bool AdobevDolgEvExists(int dolgkod, int ev) { return Ceg.Adobevs.Any(r => r.dolg_kod == dolgkod && r.bevall_ev == ev); }

        public bool ApehDolgNyomtExists(ApehDolgNyomt rec)
        {
            return Ceg.ApehDolgNyomts.Any(r => r.dolg_kod == rec.dolg_kod && r.ev == rec.ev && r.nyomtip_azon == rec.nyomtip_azon);
        }

        public bool BMegjLetezik(int dolgalkid, DateTime fejdatum, string jogcimkod)
        {
            return Ceg.Bmegjs.Any(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdatum && r.jogcimkod == jogcimkod);
        }

        public bool BSzfejArfolyamDatumExists(string devrovnev, DateTime fejdatum)
        {
            return Ceg.BSzfejArfolyams.Any(r => r.devrovnev == devrovnev && r.fej_datum == fejdatum);
        }

        public bool DolgSzabExists(int dolgalkid, short ev, string szabtipazon)
        {
            return Ceg.Szabs.Any(r => r.dolg_alk_id == dolgalkid && r.ev == ev && r.szabtip_azon == szabtipazon);
        }

        public bool DolgLevontLetiltExists(int dolgalkid, DateTime fejdatum)
        {
            return Ceg.DolgLevontLetilts.Any(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdatum);
        }

        /// <summary>Van-e az alkalmazásnak egyszerűsített foglalkoztatási rekordja az adott napra.</summary>
        public bool EfoglNapLetezik(int dolgalkid, DateTime nap)
        {
            DateTime d = nap.Date;
            return Ceg.Efoglalks.Any(r => r.dolg_alk_id == dolgalkid && r.ef_tol == d);
        }

        /// <summary>Egy dolgozó törölhető, ha nem tartozik hozzá alkalmazás mód (azokat előbb kell törölni).</summary>
        public bool DolgozoTorolheto(int dolgkod)
        {
            return !Ceg.Dolgalks.Any(r => r.dolg_kod == dolgkod);
        }

        /// <summary>Egy alkalmazás törölhető, ha nincs rá számfejtés.</summary>
        public bool DolgozoAlkalmazasTorolheto(int dolgalkid) { return !Ceg.Szfejs.Any(r => r.dolg_alk_id == dolgalkid); }

        /// <summary>Egy letiltás törölhető, ha még semmit sem vontak le rá.</summary>
        public bool DolgLetiltTorolheto(int dletiltazon) { return !Ceg.DolgLevontLetilts.Any(r => r.dletilt_azon == dletiltazon); }

        /// <summary>Egy letiltás-felbontás törölhető, ha még semmit sem vontak le rá.</summary>
        public bool DolgLetiltFelbontTorolheto(int dlfelbontazon) { return !Ceg.DolgLevontLetilts.Any(r => r.dlfelbont_azon == dlfelbontazon); }

        #endregion

        #region Listák

        public List<Adobev> GetAdobevForDolg(int dolgkod) { return Ceg.Adobevs.Where(r => r.dolg_kod == dolgkod).OrderBy(r => r.bevall_ev).ToList(); }
        public List<Allamp> GetAllAllamp() { return Kozos.Allamp.OrderBy(r => r.allamnev).ToList(); }
        public List<AnyaGyerek> GetAllAnyaGyerekForAnyakedv(int anyakedvazon) { return Ceg.AnyaGyereks.Where(r => r.anyakedv_azon == anyakedvazon).ToList(); }
        public List<Bakhmin> GetAllBakhminForAdokedv(int adokedvazon) { return Ceg.Bakhmins.Where(r => r.akedv_azon == adokedvazon).OrderBy(r => r.hmin_azon).ToList(); }
        public List<BDevizaTip> GetAllDevizaTip() { return Ceg.BDevizaTips.OrderBy(r => r.devrovnev).ToList(); }
        public List<Iskveg> GetAllIskveg() { return Kozos.Iskveg.OrderBy(r => r.isk_azon).ToList(); }
        public List<Munkakor> GetAllMunkakor() { return Kozos.Munkakor.OrderBy(r => r.munkak_megnev).ToList(); }
        public List<Utalascsop> GetAllUcsop() { return Ceg.Utalascsops.OrderBy(r => r.ucsopkod).ToList(); }
        public List<Szakk> GetAllSzakk() { return Kozos.Szakk.OrderBy(r => r.szakk_megnev).ToList(); }
        public List<JogviszMin> GetAllJogviszMinForDolgalk(int dolgalkid) { return Ceg.JogviszMins.Where(r => r.dolg_alk_id == dolgalkid).OrderBy(r => r.erv_kezd).ToList(); }
        public List<KoltsegHanyad> GetAllKoltsegHanyadForDolgalk(int dolgalkid) { return Ceg.KoltsegHanyads.Where(r => r.dolg_alk_id == dolgalkid).OrderBy(r => r.erv_kezd).ToList(); }
        public List<LakhatasBonta> GetAllLakhatasBontasForLakhatasAzon(int lakhatasazon) { return Ceg.LakhatasBontas.Where(r => r.lakhatas_azon == lakhatasazon).OrderBy(r => r.ev).ThenBy(r => r.dolg_alk_id).ToList(); }
        public List<Lakhata> GetAllLakhatasForDolg(int dolgkod) { return Ceg.Lakhatas.Where(r => r.dolg_kod == dolgkod).OrderBy(r => r.lakhatas_azon).ToList(); }
        public List<Normativa> GetAllNormativaForDolgAlk(int dolgalkid) { return Ceg.Normativas.Where(r => r.dolg_alk_id == dolgalkid).OrderBy(r => r.kezd_dat).ToList(); }
        public List<Szulo30Gyerek> GetAllSzulo30GyerekForSzulo30Kedv(int szkedvazon) { return Ceg.Szulo30Gyerek.Where(r => r.szkedv_azon == szkedvazon).ToList(); }
        public List<AnyaKedv> GetAnyakedvForDolg(int dolgkod) { return Ceg.AnyaKedvs.Where(r => r.dolg_kod == dolgkod).OrderBy(r => r.akedv_tol).ToList(); }
        public List<DolgAlkBeoszta> GetBeosztasForDolgAlk(int dolgalkid) { return Ceg.DolgAlkBeosztas.Where(r => r.dolg_alk_id == dolgalkid).OrderBy(r => r.datumtol).ToList(); }
        public List<Bertam> GetBertamForDolgAlk(int dolgalkid) { return Ceg.Bertams.Where(r => r.dolg_alk_id == dolgalkid).OrderBy(r => r.btam_naptol).ToList(); }
        public List<bnyilatk> GetBnyiltkForDolg(int dolgkod) { return Ceg.bnyilatks.Where(r => r.dolg_kod == dolgkod).OrderBy(r => r.nyilatk_kezddat).ToList(); }
        public List<DaIdokeret> GetDaIdokeretForDolgAlk(int dolgalkid) { return Ceg.DaIdokerets.Where(r => r.dolg_alk_id == dolgalkid).OrderBy(r => r.keretkezd).ToList(); }
        public DolgKep GetDolgKep(int dolgkod) { return Ceg.DolgKeps.Where(r => r.dolg_kod == dolgkod).OrderByDescending(r => r.kep_azon).FirstOrDefault(); }

        public List<DolgLetiltKorlat> GetDolgLetiltKorlatForDolgLetilt(int dolgkod, int dletiltazon)
        {
            return Ceg.DolgLetiltKorlats.Where(r => r.dolg_kod == dolgkod && r.dletilt_azon == dletiltazon).OrderBy(r => r.dlkorlat_kezd).ToList();
        }

        public List<DolgLetiltMasutt> GetDolgLetiltMasuttForDolgLetiltFelbont(int dolgkod, int dletiltazon, int dlfelbontazon)
        {
            return Ceg.DolgLetiltMasutts.Where(r => r.dolg_kod == dolgkod && r.dletilt_azon == dletiltazon && r.dlfelbont_azon == dlfelbontazon).OrderBy(r => r.megfiz_datum).ToList();
        }

        public decimal GetDolgLetiltMasuttOsszesenForDolgLetiltFelbont(int dolgkod, int dletiltazon, int dlfelbontazon)
        {
            return Ceg.DolgLetiltMasutts.Where(r => r.dolg_kod == dolgkod && r.dletilt_azon == dletiltazon && r.dlfelbont_azon == dlfelbontazon).Sum(r => r.megfiz_osszeg) ?? 0m;
        }

        public List<DolgLetiltSzunet> GetDolgLetiltSzunetForDolgLetilt(int dolgkod, int dletiltazon)
        {
            return Ceg.DolgLetiltSzunets.Where(r => r.dolg_kod == dolgkod && r.dletilt_azon == dletiltazon).OrderBy(r => r.lszunet_kezd).ToList();
        }

        public List<DolgLevontLetilt> GetDolgLevontLetiltForDolgLetiltFelbont(int dolgkod, int dletiltazon, int dlfelbontazon)
        {
            return Ceg.DolgLevontLetilts.Where(r => r.dolg_kod == dolgkod && r.dletilt_azon == dletiltazon && r.dlfelbont_azon == dlfelbontazon).OrderBy(r => r.fej_datum).ToList();
        }

        public List<DolgLevontLetilt> GetDolgLevontLetiltForSzamfejt(int dolgalkid, DateTime fejdatum)
        {
            return Ceg.DolgLevontLetilts.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdatum).OrderBy(r => r.dletilt_azon).ThenBy(r => r.dlfelbont_azon).ToList();
        }

        public List<EgyediParameter> GetAllEgyediParForAlkJogcim(short ev, string alkkar, string jogcimkod)
        {
            return Ceg.EgyediParameter.Where(r => r.ev == ev && r.alk_kar == alkkar && r.jogcimkod == jogcimkod).OrderBy(r => r.egyedipar_azon).ToList();
        }

        /// <summary>Az év/hónap naptári napjai (a közös naptárból).</summary>
        public List<Naptar> GetAllNaptar(int ev, int honap)
        {
            DateTime tol = new DateTime(ev, honap, 1);
            DateTime ig = tol.AddMonths(1);
            return Kozos.Naptar.Where(r => r.datum >= tol && r.datum < ig).OrderBy(r => r.datum).ToList();
        }

        /// <summary>A két dátum közé eső naptári napok (mindkét végét beleértve).</summary>
        public List<Naptar> GetAllNaptar(DateTime tol, DateTime ig)
        {
            return Kozos.Naptar.Where(r => r.datum >= tol && r.datum <= ig).OrderBy(r => r.datum).ToList();
        }

        /// <summary>Az alkalmazás hónapi időadatai; idotipus (a hívók keretes jelzője) 0 = a munkaidőkereten kívüli, 1 = a munkaidőkeretbe eső napok (IdoadatKeretSzerint).</summary>
        public List<Idoadat> GetAllIdoadat(int dolgalkid, int ev, int honap, int idotipus)
        {
            DateTime tol = new DateTime(ev, honap, 1);
            DateTime ig = tol.AddMonths(1);
            return IdoadatKeretSzerint(Ceg.Idoadats.Where(r => r.dolg_alk_id == dolgalkid && r.datum >= tol && r.datum < ig), idotipus).OrderBy(r => r.datum).ToList();
        }

        /// <summary>
        /// A napok közül a keretes (1) vagy a nem keretes (0) napok: egy nap keretes, ha az alkalmazás
        /// valamely munkaidőkeret-időszakába (DaIdokeret) esik, ahogy IdokeretIdoszakban is számol. Az
        /// idotipus mező ezt nem jelzi: az időadat import 1-et ír a fájlban megadott tervű napokra is.
        /// </summary>
        private IQueryable<Idoadat> IdoadatKeretSzerint(IQueryable<Idoadat> napok, int keretes)
        {
            bool keretben = keretes == 1;
            return napok.Where(r => Ceg.DaIdokerets.Any(d => d.dolg_alk_id == r.dolg_alk_id && d.keretkezd <= r.datum && (d.keretveg == null || d.keretveg >= r.datum)) == keretben);
        }

        /// <summary>Az alkalmazás hónapra eső egyszerűsített foglalkoztatási napjai.</summary>
        public List<Efoglalk> GetAllEfoglalk(int dolgalkid, int ev, int honap)
        {
            DateTime tol = new DateTime(ev, honap, 1);
            DateTime ig = tol.AddMonths(1);
            return Ceg.Efoglalks.Where(r => r.dolg_alk_id == dolgalkid && r.ef_tol >= tol && r.ef_tol < ig).OrderBy(r => r.ef_tol).ToList();
        }

        #endregion

        #region Dolgozó, alkalmazás

        /// <summary>A dolgozó neve a titulussal ("Dr. Kiss Anna"), illetve nélküle.</summary>
        private static string DolgNev(Dolgozo d, bool titulussal = true)
        {
            if (d == null) return string.Empty;
            return string.Join(" ", new[] { titulussal ? d.titulus : null, d.vezeteknev, d.utonev1, d.utonev2 }.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()));
        }

        /// <summary>Az időszakban (tol..ig) érvényes alkalmazások: belépett ig-ig és nem lépett ki tol előtt.</summary>
        private IQueryable<Dolgalk> ErvenyesAlkalmazasok(DateTime tol, DateTime ig)
        {
            return Ceg.Dolgalks.Where(a => (a.dolg_alk_belep == null || a.dolg_alk_belep <= ig) && (a.dolg_alk_kilep == null || a.dolg_alk_kilep >= tol));
        }

        private Dictionary<string, string> AlkmodNevek()
        {
            return Kozos.Alkmod.ToList().GroupBy(r => r.alk_kar).ToDictionary(g => g.Key, g => g.First().alk_megnev);
        }

        /// <summary>Az EBEV-ből letöltött XLSX import akkor választható, ha a cégnek van egyszerűsített foglalkoztatású alkalmazása.</summary>
        public bool EbevImportEnable() { return Ceg.Dolgalks.Any(a => a.egyszeru_jelleg != null && a.egyszeru_jelleg != ""); }

        /// <summary>
        /// Új dolgozó adatai egy kitöltött PDF űrlapból: az űrlapmezők közül azok kerülnek a
        /// dolgozó, illetve az alkalmazás rekordba, amelyeknek a neve a rekord egy oszlopának
        /// neve (pl. vezeteknev, adoszam, dolg_alk_belep). Hamis, ha nincs ilyen mező.
        /// </summary>
        public bool DolgozoBeolvasPdfBol(string fajl, out UjDolgozoAdat adat, out string uzenet)
        {
            adat = new UjDolgozoAdat();
            uzenet = string.Empty;
            List<KodTablaStringClass> mezok = new TPDFReport(strproc.PdfDllPath(), false).GetFormFields(fajl);
            int beirt = 0;
            foreach (KodTablaStringClass mezo in mezok.Where(m => !string.IsNullOrWhiteSpace(m.Kod) && !string.IsNullOrWhiteSpace(m.Nev)))
            {
                if (UrlapMezoBeir(adat.DolgozoAdat, mezo.Kod, mezo.Nev) || UrlapMezoBeir(adat.DolgAlkAdat, mezo.Kod, mezo.Nev)) beirt++;
            }
            if (beirt == 0)
            {
                uzenet = mezok.Count == 0 ? "A kiválasztott PDF fájlban nincs kitölthető űrlapmező." : "A kiválasztott PDF űrlap mezői között nincs dolgozó adat.";
                return false;
            }
            return true;
        }

        /// <summary>Az űrlapmező értéke a rekord azonos nevű oszlopába, a típusára alakítva.</summary>
        private static bool UrlapMezoBeir(object rekord, string mezonev, string ertek)
        {
            System.Reflection.PropertyInfo pi = rekord.GetType().GetProperty(mezonev.Trim());
            if (pi == null || !pi.CanWrite || pi.GetCustomAttributes(typeof(System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute), true).Length == 0) return false;
            Type tipus = Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType;
            try
            {
                object v = tipus == typeof(DateTime) ? DateTime.Parse(ertek.Trim(), System.Globalization.CultureInfo.GetCultureInfo("hu-HU"))
                                                     : Convert.ChangeType(ertek.Trim(), tipus, System.Globalization.CultureInfo.GetCultureInfo("hu-HU"));
                pi.SetValue(rekord, v, null);
                return true;
            }
            catch (FormatException) { return false; }
            catch (InvalidCastException) { return false; }
            catch (OverflowException) { return false; }
        }

        public string GetDolgNevForDolgAlk(int dolgalkid)
        {
            int dolgkod = Ceg.Dolgalks.Where(r => r.dolg_alk_id == dolgalkid).Select(r => r.dolg_kod).FirstOrDefault();
            return DolgNev(Ceg.Dolgozoes.FirstOrDefault(r => r.dolg_kod == dolgkod));
        }

        /// <summary>Az egyedi paraméterhez rendelt alkalmazások dolgozóinak nevei, a dolgalkid-é nélkül (0: mind).</summary>
        public List<string> GetDolgNevekForEgyedipar(int dolgalkid, int egyediparazon)
        {
            List<int> alkok = Ceg.DolgalkParams.Where(r => r.egyedipar_azon == egyediparazon && r.dolg_alk_id != dolgalkid).Select(r => r.dolg_alk_id).ToList();
            List<int> dolgkodok = Ceg.Dolgalks.Where(r => alkok.Contains(r.dolg_alk_id)).Select(r => r.dolg_kod).Distinct().ToList();
            return Ceg.Dolgozoes.Where(r => dolgkodok.Contains(r.dolg_kod)).ToList().Select(d => DolgNev(d)).OrderBy(s => s).ToList();
        }

        public int? DolgKodToAdoazon(string adoazon)
        {
            Dolgozo d = Ceg.Dolgozoes.FirstOrDefault(r => r.adoszam == adoazon);
            return d == null ? (int?)null : d.dolg_kod;
        }

        /// <summary>A dolgozó alkalmazásai; csakervenyes esetén a megszűntek nélkül.</summary>
        public List<Dolgalk> GetDolgAlkForDolg(int dolgkod, bool csakervenyes)
        {
            DateTime ma = DateTime.Today;
            return Ceg.Dolgalks.Where(r => r.dolg_kod == dolgkod && (!csakervenyes || r.dolg_alk_kilep == null || r.dolg_alk_kilep >= ma))
                               .OrderBy(r => r.dolg_alk_belep).ToList();
        }

        /// <summary>A dolgozó alkalmazásai választó listához (megnevezés, belépés, kilépés).</summary>
        public List<DolgalkValasztashoz> GetDolgAlkForDolg(int dolgkod)
        {
            Dictionary<string, string> nevek = AlkmodNevek();
            return GetDolgAlkForDolg(dolgkod, false).Select(a => new DolgalkValasztashoz()
            {
                DolgAlkId = a.dolg_alk_id,
                AlkAzon = a.alk_azon,
                AlkMegnev = a.alk_azon != null && nevek.ContainsKey(a.alk_azon) ? nevek[a.alk_azon] : a.alk_azon,
                BelepDat = a.dolg_alk_belep,
                KilepDat = a.dolg_alk_kilep
            }).ToList();
        }

        /// <summary>A dolgozó egyszerűsített foglalkoztatásra szóló alkalmazása, amely a kezd..veg időszakot lefedi.</summary>
        public Dolgalk GetDolgAlkForEfo(int dolgkod, DateTime? kezd, DateTime? veg)
        {
            return Ceg.Dolgalks.Where(a => a.dolg_kod == dolgkod && a.egyszeru_jelleg != null && a.egyszeru_jelleg != ""
                                        && (kezd == null || a.dolg_alk_belep == null || a.dolg_alk_belep <= kezd)
                                        && (veg == null || a.dolg_alk_kilep == null || a.dolg_alk_kilep >= veg))
                               .OrderByDescending(a => a.dolg_alk_belep).FirstOrDefault();
        }

        /// <summary>A dolgozó megszűnt és még nem folytatott alkalmazásai, amelyek az új belépés előtt értek véget.</summary>
        public List<Dolgalk> FolytathatoDolgalkList(int dolgkod, DateTime? belep)
        {
            return Ceg.Dolgalks.Where(a => a.dolg_kod == dolgkod && a.alk_nem_szuntmeg == 0 && a.dolg_alk_kilep != null
                                        && (belep == null || a.dolg_alk_kilep < belep))
                               .OrderBy(a => a.dolg_alk_kilep).ToList();
        }

        /// <summary>A folytatott (előző) alkalmazás az új alkalmazás azonosítójával jelölve nem szűnt meg.</summary>
        public bool DolgAlkModiAlkNemSzuntmeg(int elozodolgalkid, int dolgalkid)
        {
            Dolgalk elozo = Ceg.Dolgalks.FirstOrDefault(a => a.dolg_alk_id == elozodolgalkid);
            if (elozo == null) return false;
            elozo.alk_nem_szuntmeg = dolgalkid;
            string hiba = string.Empty;
            return TorzsMuv(Ceg.Dolgalks, elozo, 1, ref hiba);
        }

        /// <summary>A törölt alkalmazásra mutató folytatás-jelölés levétele az előző alkalmazásról.</summary>
        public bool DolgAlkFolytTorol(int dolgalkid)
        {
            string hiba = string.Empty;
            foreach (Dolgalk elozo in Ceg.Dolgalks.Where(a => a.alk_nem_szuntmeg == dolgalkid).ToList())
            {
                elozo.alk_nem_szuntmeg = 0;
                if (!TorzsMuv(Ceg.Dolgalks, elozo, 1, ref hiba)) return false;
            }
            return true;
        }

        /// <summary>Az év/hónapban érvényes alkalmazások azonosítója (GUID) az időadat-importhoz.</summary>
        public List<DolgAlkGuid> GetAllGuidForDolgalks(int ev, int honap)
        {
            DateTime tol = new DateTime(ev, honap, 1);
            DateTime ig = tol.AddMonths(1).AddDays(-1);
            List<Dolgalk> alkok = ErvenyesAlkalmazasok(tol, ig).ToList();
            List<int> dolgkodok = alkok.Select(a => a.dolg_kod).Distinct().ToList();
            Dictionary<int, Dolgozo> dolgozok = Ceg.Dolgozoes.Where(d => dolgkodok.Contains(d.dolg_kod)).ToDictionary(d => d.dolg_kod);
            return alkok.Select(a => new DolgAlkGuid()
            {
                DolgAlkId = a.dolg_alk_id,
                DaGuid = a.daGuid,
                Hetiora = a.dolg_alk_ora,
                DolgNev = dolgozok.ContainsKey(a.dolg_kod) ? DolgNev(dolgozok[a.dolg_kod]) : string.Empty,
                AlkKapcs = a.alk_kapcs,
                AlkKar = a.alk_azon,
                BelepDat = a.dolg_alk_belep,
                KilepDat = a.dolg_alk_kilep
            }).ToList();
        }

        /// <summary>A dolgozó év közben érvényes alkalmazásai a gyermek utáni szabadsághoz.</summary>
        public List<DolgAlkGyerekSzabhoz> DolgalkokSzabadsaghoz(short ev, int dolgkod)
        {
            Dictionary<string, string> nevek = AlkmodNevek();
            return ErvenyesAlkalmazasok(new DateTime(ev, 1, 1), new DateTime(ev, 12, 31)).Where(a => a.dolg_kod == dolgkod).ToList()
                .Select(a => new DolgAlkGyerekSzabhoz()
                {
                    DolgAlkId = a.dolg_alk_id,
                    Alkkar = a.alk_azon,
                    AlkMegnev = a.alk_azon != null && nevek.ContainsKey(a.alk_azon) ? nevek[a.alk_azon] : a.alk_azon,
                    BelepDat = a.dolg_alk_belep,
                    KilepDat = a.dolg_alk_kilep
                }).ToList();
        }

        public List<string> GetAllJaras()
        {
            return Ceg.Mteremts.Where(r => r.mt_jaras != null && r.mt_jaras != "").Select(r => r.mt_jaras).Distinct().OrderBy(s => s).ToList();
        }

        public List<string> CsoportNoveloJogcimek(int ev, string alkkar, string csopkod)
        {
            return Kozos.CsoportJogcim.Where(r => r.ev == ev && r.alk_kar == alkkar && r.csop_kod == csopkod && r.cskent_ncs == 1).Select(r => r.jogcimkod).ToList();
        }

        public List<string> CsoportCsokkentoJogcimek(int ev, string alkkar, string csopkod)
        {
            return Kozos.CsoportJogcim.Where(r => r.ev == ev && r.alk_kar == alkkar && r.csop_kod == csopkod && r.cskent_ncs == -1).Select(r => r.jogcimkod).ToList();
        }

        /// <summary>A hónap beosztásaiban előforduló pótlék-jogcímek.</summary>
        public List<string> BeosztasbanEloforduloPotlekok(int ev, int honap)
        {
            DateTime tol = new DateTime(ev, honap, 1);
            DateTime ig = tol.AddMonths(1);
            return Ceg.BeosztasPotleks.Where(r => r.datum >= tol && r.datum < ig).Select(r => r.jogcimkod).Distinct().OrderBy(s => s).ToList();
        }

        /// <summary>Az alkalmazási mód év számfejtés-előkészítős jogcímei (a mód bér paraméterei között szereplők).</summary>
        public List<Jogcim> GetAllElokeszJogcimInAlk(short ev, string alkmod)
        {
            List<string> kodok = Kozos.Parameter.Where(p => p.ev == ev && p.alk_kar == alkmod).Select(p => p.jogcimkod).ToList();
            return Kozos.Jogcim.Where(r => r.ev == ev && r.jogelokesz == 1 && kodok.Contains(r.jogcimkod)).OrderBy(r => r.jogsorrend).ToList();
        }

        /// <summary>Az évben érvényes alkalmazási módok, amelyekkel a cégben van alkalmazás.</summary>
        public List<Alkmod> GetAllErvenyesAlkmodCegben(short ev)
        {
            List<string> hasznalt = ErvenyesAlkalmazasok(new DateTime(ev, 1, 1), new DateTime(ev, 12, 31)).Select(a => a.alk_azon).Distinct().ToList();
            return Kozos.Alkmod.Where(r => hasznalt.Contains(r.alk_kar) && (r.alk_evtol == null || r.alk_evtol <= ev) && (r.alk_evig == null || r.alk_evig >= ev))
                               .OrderBy(r => r.alk_kar).ToList();
        }

        #endregion

        #region Leválogatások (csoportos műveletekhez)

        /// <summary>
        /// Az időszakban (tol..ig) érvényes alkalmazások a dolgozó adataival; Keretes = 1, ha az
        /// alkalmazásnak az időszakkal átfedő munkaidőkerete van.
        /// </summary>
        private List<SzamfejtSegedAdat> SegedAdatok(DateTime tol, DateTime ig)
        {
            List<Dolgalk> alkok = ErvenyesAlkalmazasok(tol, ig).ToList();
            List<int> dolgkodok = alkok.Select(a => a.dolg_kod).Distinct().ToList();
            Dictionary<int, Dolgozo> dolgozok = Ceg.Dolgozoes.Where(d => dolgkodok.Contains(d.dolg_kod)).ToDictionary(d => d.dolg_kod);
            HashSet<int> keretesek = new HashSet<int>(Ceg.DaIdokerets.Where(k => k.keretkezd <= ig && (k.keretveg == null || k.keretveg >= tol)).Select(k => k.dolg_alk_id).ToList());
            Dictionary<string, string> nevek = AlkmodNevek();
            List<SzamfejtSegedAdat> lista = new List<SzamfejtSegedAdat>();
            foreach (Dolgalk a in alkok)
            {
                Dolgozo d = dolgozok.ContainsKey(a.dolg_kod) ? dolgozok[a.dolg_kod] : null;
                lista.Add(new SzamfejtSegedAdat()
                {
                    DolgKod = a.dolg_kod,
                    DolgAlkID = a.dolg_alk_id,
                    AlkKapcs = a.alk_kapcs,
                    DolgNev = DolgNev(d),
                    DolgNevTitulusNelkul = DolgNev(d, false),
                    Adoszam = d != null ? d.adoszam : null,
                    AlkAzon = a.alk_azon,
                    AlkMegnev = a.alk_azon != null && nevek.ContainsKey(a.alk_azon) ? nevek[a.alk_azon] : a.alk_azon,
                    Hetiora = a.dolg_alk_ora ?? 0,
                    Keretes = (short)(keretesek.Contains(a.dolg_alk_id) ? 1 : 0),
                    SzervKod = a.szerv_kod,
                    Berezkod = a.berez_kod,
                    Feor = a.feor08_kod,
                    EgyszeruJelleg = a.egyszeru_jelleg,
                    BelepDat = a.dolg_alk_belep,
                    KilepDat = a.dolg_alk_kilep
                });
            }
            return lista.OrderBy(s => s.DolgNevTitulusNelkul).ThenBy(s => s.BelepDat).ToList();
        }

        /// <summary>A hónapban érvényes alkalmazások időadat-létrehozáshoz; keretes: 0 normál, 1 keretes, null mind.</summary>
        public List<SzamfejtSegedAdat> DolgAlkLevalogatIdoadatLetrehozashoz(int ev, int honap, int? keretes)
        {
            DateTime tol = new DateTime(ev, honap, 1);
            return SegedAdatok(tol, tol.AddMonths(1).AddDays(-1)).Where(s => keretes == null || s.Keretes == keretes.Value).ToList();
        }

        /// <summary>
        /// Az elszámolási időszakban aktív alkalmazások, amelyeknek nincs számfejtésük a
        /// számfejtés dátumára (nincsszamfejteshonapban: a hónapban sem); vanelokeszit: csak az
        /// előkészített jogcímű alkalmazások; egyszerusitettnelkul: az egyszerűsített foglalkoztatás nélkül.
        /// </summary>
        public List<SzamfejtSegedAdat> DolgAlkLevalogatCsoportosSzamfejteshez(DateTime szamfejtdat, DateTime elszkezd, DateTime elszveg,
                                                                           bool vanelokeszit, bool nincsszamfejteshonapban, bool egyszerusitettnelkul)
        {
            DateTime hotol = new DateTime(szamfejtdat.Year, szamfejtdat.Month, 1);
            DateTime hoig = hotol.AddMonths(1);
            HashSet<int> szamfejtett = new HashSet<int>((nincsszamfejteshonapban ? Ceg.Szfejs.Where(s => s.fej_datum >= hotol && s.fej_datum < hoig) : Ceg.Szfejs.Where(s => s.fej_datum == szamfejtdat))
                                                        .Select(s => s.dolg_alk_id).ToList());
            short ev = (short)szamfejtdat.Year;
            HashSet<int> elokeszitett = new HashSet<int>();
            if (vanelokeszit)
            {
                elokeszitett.UnionWith(Ceg.Szelokeszits.Where(s => s.ev == ev).Select(s => s.dolg_alk_id).ToList());
                elokeszitett.UnionWith(Ceg.SzelokeszitDatumras.Where(s => s.fej_datum == szamfejtdat).Select(s => s.dolg_alk_id).ToList());
            }
            List<SzamfejtSegedAdat> lista = SegedAdatok(elszkezd, elszveg)
                .Where(s => !szamfejtett.Contains(s.DolgAlkID) && (!vanelokeszit || elokeszitett.Contains(s.DolgAlkID))
                         && (!egyszerusitettnelkul || string.IsNullOrEmpty(s.EgyszeruJelleg))).ToList();
            foreach (SzamfejtSegedAdat s in lista)
            {
                s.Szamfejtdat = szamfejtdat;
                s.ElszKezd = s.BelepDat.HasValue && s.BelepDat.Value > elszkezd ? s.BelepDat.Value : elszkezd;
                s.ElszVeg = s.KilepDat.HasValue && s.KilepDat.Value < elszveg ? s.KilepDat.Value : elszveg;
            }
            return lista;
        }

        /// <summary>
        /// Az egyszerűsített foglalkoztatású alkalmazások, amelyeknek az elszámolási időszakban még
        /// nem számfejtett foglalkoztatási időszakuk (ef_tol..ef_ig) van; idoszakonkentkulon: időszakonként külön tétel.
        /// </summary>
        public List<SzamfejtSegedAdat> DolgAlkLevalogatEgyszerusitettCsoportosSzamfejteshez(DateTime szamfejtdat, DateTime elszkezd, DateTime elszveg, bool idoszakonkentkulon)
        {
            List<Efoglalk> napok = Ceg.Efoglalks.Where(e => e.ef_tol >= elszkezd && e.ef_tol <= elszveg && e.fej_datum == null && e.ef_torolt == 0).ToList();
            List<SzamfejtSegedAdat> lista = new List<SzamfejtSegedAdat>();
            foreach (SzamfejtSegedAdat s in SegedAdatok(elszkezd, elszveg).Where(s => !string.IsNullOrEmpty(s.EgyszeruJelleg)))
            {
                List<Efoglalk> alknapok = napok.Where(e => e.dolg_alk_id == s.DolgAlkID).OrderBy(e => e.ef_tol).ToList();
                if (alknapok.Count == 0) continue;
                if (idoszakonkentkulon)
                {
                    foreach (Efoglalk nap in alknapok)
                    {
                        lista.Add(new SzamfejtSegedAdat()
                        {
                            DolgKod = s.DolgKod, DolgAlkID = s.DolgAlkID, AlkKapcs = s.AlkKapcs, DolgNev = s.DolgNev, DolgNevTitulusNelkul = s.DolgNevTitulusNelkul,
                            Adoszam = s.Adoszam, AlkAzon = s.AlkAzon, AlkMegnev = s.AlkMegnev, Hetiora = s.Hetiora, Keretes = s.Keretes, SzervKod = s.SzervKod,
                            Berezkod = s.Berezkod, Feor = s.Feor, EgyszeruJelleg = s.EgyszeruJelleg, BelepDat = s.BelepDat, KilepDat = s.KilepDat,
                            Szamfejtdat = szamfejtdat, ElszKezd = nap.ef_tol, ElszVeg = nap.ef_ig ?? nap.ef_tol
                        });
                    }
                }
                else
                {
                    s.Szamfejtdat = szamfejtdat;
                    s.ElszKezd = alknapok.First().ef_tol;
                    s.ElszVeg = alknapok.Max(e => e.ef_ig ?? e.ef_tol);
                    lista.Add(s);
                }
            }
            return lista;
        }

        /// <summary>
        /// Az időadat-import (kiírás) alkalmazásai a lista-paraméter hónapjában: DolgAlkSzures 1
        /// a kijelölt alkalmazások, 2 a kijelölt szervezeti egységek; a hónap időadataival, a
        /// kivehető szabadságokkal és a beosztásból adódó pótlékokkal.
        /// </summary>
        public List<IdoadatImportSeged> DolgAlkLevalogatIdoadatimporthoz(ListaParameter par, List<int> kijeloltdolgalkidk, List<int> szervids)
        {
            DateTime tol = new DateTime(par.Ev, par.Honap, 1);
            DateTime ig = tol.AddMonths(1);
            short szures = par.DolgAlkSzures ?? 0;
            List<SzamfejtSegedAdat> alkok = SegedAdatok(tol, ig.AddDays(-1))
                .Where(s => (szures != 1 || (kijeloltdolgalkidk != null && kijeloltdolgalkidk.Contains(s.DolgAlkID)))
                         && (szures != 2 || (s.SzervKod.HasValue && szervids != null && szervids.Contains(s.SzervKod.Value)))).ToList();
            List<int> ids = alkok.Select(s => s.DolgAlkID).ToList();
            Dictionary<int, string> guidok = Ceg.Dolgalks.Where(a => ids.Contains(a.dolg_alk_id)).ToDictionary(a => a.dolg_alk_id, a => a.daGuid);
            List<Idoadat> idoadatok = Ceg.Idoadats.Where(r => ids.Contains(r.dolg_alk_id) && r.datum >= tol && r.datum < ig).OrderBy(r => r.datum).ToList();
            List<DolgAlkBeoszta> beosztasok = Ceg.DolgAlkBeosztas.Where(b => ids.Contains(b.dolg_alk_id) && b.datumtol < ig && (b.datumig == null || b.datumig >= tol)).ToList();
            List<int> beoszazonok = beosztasok.Select(b => b.beosztas_azon).Distinct().ToList();
            List<BeosztasPotlek> potlekok = Ceg.BeosztasPotleks.Where(p => beoszazonok.Contains(p.beosztas_azon) && p.datum >= tol && p.datum < ig).ToList();
            List<IdoadatImportSeged> lista = new List<IdoadatImportSeged>();
            foreach (SzamfejtSegedAdat s in alkok)
            {
                List<DolgAlkBeoszta> sajat = beosztasok.Where(b => b.dolg_alk_id == s.DolgAlkID).ToList();
                lista.Add(new IdoadatImportSeged()
                {
                    DolgKod = s.DolgKod,
                    DolgAlkId = s.DolgAlkID,
                    DaGuid = guidok.ContainsKey(s.DolgAlkID) ? guidok[s.DolgAlkID] : null,
                    DolgNev = s.DolgNev,
                    DolgNevTitulusNelkul = s.DolgNevTitulusNelkul,
                    Adoazon = s.Adoszam,
                    AlkKapcs = s.AlkKapcs,
                    AlkAzon = s.AlkAzon,
                    AlkMegnev = s.AlkMegnev,
                    Hetiora = s.Hetiora,
                    Keretes = s.Keretes,
                    BelepDat = s.BelepDat,
                    KilepDat = s.KilepDat,
                    SzervKod = s.SzervKod,
                    Berezkod = s.Berezkod,
                    Idoadatok = idoadatok.Where(r => r.dolg_alk_id == s.DolgAlkID).ToList(),
                    KivehetosSzabadsagok = SzabadsagLista(par.Ev, s.AlkKapcs, s.DolgAlkID, par.Honap, false),
                    // A nap pótlékai abból a beosztásból, amely az adott napon érvényes.
                    PotlekokBeosztasbol = potlekok.Where(p => sajat.Any(b => b.beosztas_azon == p.beosztas_azon && b.datumtol <= p.datum && (b.datumig == null || b.datumig >= p.datum)))
                                                  .Select(p => new Idopotlek() { dolg_alk_id = s.DolgAlkID, datum = p.datum, jogcimkod = p.jogcimkod, potlek_ora = p.potlek_ora }).ToList()
                });
            }
            return lista;
        }

        /// <summary>A változás dátumán aktív alkalmazások a legutolsó, addig érvényes besorolási bérükkel.</summary>
        public List<CsoportosBesberAdat> CsoportosBesberhezDolgozoLevalogat(DateTime valtdat)
        {
            List<SzamfejtSegedAdat> alkok = SegedAdatok(valtdat, valtdat);
            List<int> ids = alkok.Select(s => s.DolgAlkID).ToList();
            List<Besber> berek = Ceg.Besbers.Where(b => ids.Contains(b.dolg_alk_id) && b.kezd_dat <= valtdat).ToList();
            Dictionary<int, DateTime> utolso = Ceg.Szfejs.Where(s => ids.Contains(s.dolg_alk_id)).GroupBy(s => s.dolg_alk_id)
                                                         .Select(g => new { Id = g.Key, Dat = g.Max(s => s.fej_datum) }).ToDictionary(x => x.Id, x => x.Dat);
            List<CsoportosBesberAdat> lista = new List<CsoportosBesberAdat>();
            foreach (SzamfejtSegedAdat s in alkok)
            {
                Besber b = berek.Where(r => r.dolg_alk_id == s.DolgAlkID).OrderByDescending(r => r.kezd_dat).FirstOrDefault();
                lista.Add(new CsoportosBesberAdat()
                {
                    Adoazonosito = s.Adoszam,
                    Nev = s.DolgNev,
                    DolgKod = s.DolgKod,
                    DolgAlkId = s.DolgAlkID,
                    Hetiora = s.Hetiora,
                    Alkazon = s.AlkAzon,
                    BesberKezd = b != null ? b.kezd_dat : (DateTime?)null,
                    BesberRegi = b != null ? (double)(b.ber ?? 0m) : 0d,
                    BesberUj = b != null ? (double)(b.ber ?? 0m) : 0d,
                    BesberTipus = b != null ? b.tipus : (short)0,
                    UtolsoSzdat = utolso.ContainsKey(s.DolgAlkID) ? utolso[s.DolgAlkID] : (DateTime?)null,
                    DevrovNevRegi = b != null ? b.devrovnev : null,
                    DevrovNevUj = b != null ? b.devrovnev : null
                });
            }
            return lista;
        }

        /// <summary>
        /// Az alkalmazási mód évben (fajta 1: a dátumon) aktív alkalmazásai a jogcím előkészített
        /// értékével (fajta 0: éves előkészítés, 1: dátumra szóló előkészítés).
        /// </summary>
        public List<CsoportosSzelokeszitAdat> CsoportosSzamfejtesElokeszitesLevalogat(short ev, short fajta, DateTime? datum, string alkmod, string jogcimkod, ref string hiba)
        {
            if (fajta == 1 && !datum.HasValue)
            {
                hiba = "A dátumra szóló előkészítéshez meg kell adni a dátumot.";
                return new List<CsoportosSzelokeszitAdat>();
            }
            DateTime tol = fajta == 1 ? datum.Value : new DateTime(ev, 1, 1);
            DateTime ig = fajta == 1 ? datum.Value : new DateTime(ev, 12, 31);
            Jogcim jog = Kozos.Jogcim.FirstOrDefault(j => j.ev == ev && j.jogcimkod == jogcimkod);
            List<SzamfejtSegedAdat> alkok = SegedAdatok(tol, ig).Where(s => s.AlkAzon == alkmod).ToList();
            List<int> ids = alkok.Select(s => s.DolgAlkID).ToList();
            List<Szelokeszit> evesek = fajta == 1 ? new List<Szelokeszit>() : Ceg.Szelokeszits.Where(s => s.ev == ev && s.jogcimkod == jogcimkod && ids.Contains(s.dolg_alk_id)).ToList();
            DateTime fejdat = datum ?? tol;
            List<SzelokeszitDatumra> datumosak = fajta == 1 ? Ceg.SzelokeszitDatumras.Where(s => s.fej_datum == fejdat && s.jogcimkod == jogcimkod && ids.Contains(s.dolg_alk_id)).ToList() : new List<SzelokeszitDatumra>();
            List<CsoportosSzelokeszitAdat> lista = new List<CsoportosSzelokeszitAdat>();
            foreach (SzamfejtSegedAdat s in alkok)
            {
                decimal? ertek;
                string deviza;
                if (fajta == 1)
                {
                    SzelokeszitDatumra d = datumosak.FirstOrDefault(r => r.dolg_alk_id == s.DolgAlkID);
                    ertek = d != null ? d.elokesz_ertek : null;
                    deviza = d != null ? d.devrovnev : null;
                }
                else
                {
                    Szelokeszit e = evesek.FirstOrDefault(r => r.dolg_alk_id == s.DolgAlkID);
                    ertek = e != null ? e.elokesz_ertek : null;
                    deviza = e != null ? e.devrovnev : null;
                }
                lista.Add(new CsoportosSzelokeszitAdat()
                {
                    Adoazonosito = s.Adoszam,
                    Nev = s.DolgNev,
                    DolgKod = s.DolgKod,
                    DolgAlkId = s.DolgAlkID,
                    Hetiora = s.Hetiora,
                    Alkazon = s.AlkAzon,
                    ElokeszErtek = (double)(ertek ?? 0m),
                    JogcimLogikai = jog != null ? jog.jogcim_logikai : (short)0,
                    LogikaiIgen = jog != null ? jog.logikai_igen : null,
                    LogikaiNem = jog != null ? jog.logikai_nem : null,
                    DevrovNev = deviza
                });
            }
            return lista;
        }

        /// <summary>A ma aktív alkalmazások tartós távolléteikkel, állásidejükkel és bértámogatásaikkal.</summary>
        public List<CsoportosTavolletAdat> CsoportosTartosTavollethezDolgozoLevalogat()
        {
            DateTime ma = DateTime.Today;
            List<SzamfejtSegedAdat> alkok = SegedAdatok(ma, ma);
            List<int> ids = alkok.Select(s => s.DolgAlkID).ToList();
            List<Tartostav> tavollet = Ceg.Tartostavs.Where(r => ids.Contains(r.dolg_alk_id)).ToList();
            List<Tartosalla> allas = Ceg.Tartosallas.Where(r => ids.Contains(r.dolg_alk_id)).ToList();
            List<Bertam> bertam = Ceg.Bertams.Where(r => ids.Contains(r.dolg_alk_id)).ToList();
            Dictionary<int, DateTime> utolso = Ceg.Szfejs.Where(s => ids.Contains(s.dolg_alk_id)).GroupBy(s => s.dolg_alk_id)
                                                         .Select(g => new { Id = g.Key, Dat = g.Max(s => s.fej_datum) }).ToDictionary(x => x.Id, x => x.Dat);
            return alkok.Select(s => new CsoportosTavolletAdat()
            {
                DolgKod = s.DolgKod,
                DolgAlkId = s.DolgAlkID,
                Adoazonosito = s.Adoszam,
                Nev = s.DolgNev,
                BelepDat = s.BelepDat,
                Hetiora = s.Hetiora,
                Alkazon = s.AlkAzon,
                Tavolletek = tavollet.Where(r => r.dolg_alk_id == s.DolgAlkID).OrderBy(r => r.ttav_naptol).ToList(),
                Allasidok = allas.Where(r => r.dolg_alk_id == s.DolgAlkID).OrderBy(r => r.tall_naptol).ToList(),
                Bertamok = bertam.Where(r => r.dolg_alk_id == s.DolgAlkID).OrderBy(r => r.btam_naptol).ToList(),
                UtolsoSzdat = utolso.ContainsKey(s.DolgAlkID) ? utolso[s.DolgAlkID] : (DateTime?)null
            }).ToList();
        }

        #endregion

        #region Szabadság

        /// <summary>
        /// A kapcsolt alkalmazások (alk_kapcs) évi szabadságai szabadságtípusonként: a kivehető
        /// napok a rögzített szabadságokból, a kivett napok/órák az időadatokból. kihagyhonap
        /// megadásakor a hónap időadatai, aktualisnelkul esetén a dolgalkid időadatai nem számítanak.
        /// </summary>
        private List<SzabadsagAdatKivalasztashoz> SzabadsagLista(short ev, int alkkapcs, int dolgalkid, int kihagyhonap, bool aktualisnelkul)
        {
            List<int> alkok = Ceg.Dolgalks.Where(a => a.alk_kapcs == alkkapcs || a.dolg_alk_id == dolgalkid).Select(a => a.dolg_alk_id).ToList();
            DateTime tol = new DateTime(ev, 1, 1);
            DateTime ig = tol.AddYears(1);
            var kivehetok = Ceg.Szabs.Where(r => r.ev == ev && alkok.Contains(r.dolg_alk_id)).ToList()
                                     .GroupBy(r => r.szabtip_azon).ToDictionary(g => g.Key, g => g.Sum(r => (int)(r.szab_nap ?? 0)));
            var kivettek = Ceg.Idoadats.Where(r => alkok.Contains(r.dolg_alk_id) && r.datum >= tol && r.datum < ig && r.tenyszabtipkod != null && r.tenyszabtipkod != "").ToList()
                                       .Where(r => r.datum.Month != kihagyhonap && !(aktualisnelkul && r.dolg_alk_id == dolgalkid)).ToList();
            Dictionary<string, Szabtip> tipusok = Kozos.Szabtip.ToList().GroupBy(t => t.szabtip_azon).ToDictionary(g => g.Key, g => g.First());
            List<SzabadsagAdatKivalasztashoz> lista = new List<SzabadsagAdatKivalasztashoz>();
            foreach (string azon in kivehetok.Keys.Union(kivettek.Select(r => r.tenyszabtipkod)).Distinct().OrderBy(s => s))
            {
                List<Idoadat> napok = kivettek.Where(r => r.tenyszabtipkod == azon).ToList();
                Szabtip tip = tipusok.ContainsKey(azon) ? tipusok[azon] : null;
                lista.Add(new SzabadsagAdatKivalasztashoz()
                {
                    SzabtipAzon = azon,
                    SzabtipNev = tip != null ? tip.szabtip_megnev : azon,
                    ArFix = tip != null ? tip.szabtip_arfix : null,
                    KivehetoNap = kivehetok.ContainsKey(azon) ? kivehetok[azon] : 0,
                    KivettNap = napok.Count,
                    KivettOra = napok.Sum(r => r.tenyora ?? 0m),
                    MasuttKivettNap = napok.Count(r => r.dolg_alk_id != dolgalkid),
                    MasuttKivettOra = napok.Where(r => r.dolg_alk_id != dolgalkid).Sum(r => r.tenyora ?? 0m)
                });
            }
            return lista;
        }

        public List<SzabadsagAdatKivalasztashoz> GetAllSzabForAlkKapcs(short ev, int alkkapcs, int dolgalkid) { return SzabadsagLista(ev, alkkapcs, dolgalkid, 0, false); }
        public List<SzabadsagAdatKivalasztashoz> GetAllSzabForAlkKapcsAdottHonapNelkul(short ev, int alkkapcs, int honap, int dolgalkid) { return SzabadsagLista(ev, alkkapcs, dolgalkid, honap, false); }
        public List<SzabadsagAdatKivalasztashoz> GetAllSzabForAlkKapcsAktualisNelkul(short ev, int alkkapcs, int dolgalkid) { return SzabadsagLista(ev, alkkapcs, dolgalkid, 0, true); }

        /// <summary>
        /// Az alkalmazás évi szabadságai típusonként: a rögzített napok, a kapcsolt alkalmazásokban
        /// rögzítettek, az éves és az arányos napok. Az arányosítás alapja a figyelembe vett napok
        /// száma (az évben alkalmazásban töltött napok a fizetés nélküli tartós távollét nélkül); a
        /// fél napot elérő töredék egész nap. A szabadságtípus szabtip_arfix kódja: 0 arányos,
        /// 1 fix, 2 csak belépéskor arányos. kapcsoltakkal: a kapcsolt alkalmazások időszaka is számít.
        /// </summary>
        public List<SzabadsagSeged> DolgalkSzabadsagSzamol(int dolgalkid, short ev, ref int figyelembevett, ref int fizetesnelkuli, bool kapcsoltakkal)
        {
            List<SzabadsagSeged> lista = new List<SzabadsagSeged>();
            Dolgalk alk = Ceg.Dolgalks.FirstOrDefault(a => a.dolg_alk_id == dolgalkid);
            if (alk == null) return lista;
            DateTime evtol = new DateTime(ev, 1, 1), evig = new DateTime(ev, 12, 31);
            int evnapok = (evig - evtol).Days + 1;
            List<Dolgalk> alkok = kapcsoltakkal ? Ceg.Dolgalks.Where(a => a.alk_kapcs == alk.alk_kapcs).ToList() : new List<Dolgalk>() { alk };
            List<int> ids = alkok.Select(a => a.dolg_alk_id).ToList();
            HashSet<DateTime> alkalmazasban = new HashSet<DateTime>();
            foreach (Dolgalk a in alkok)
            {
                DateTime tol = a.dolg_alk_belep.HasValue && a.dolg_alk_belep.Value > evtol ? a.dolg_alk_belep.Value.Date : evtol;
                DateTime ig = a.dolg_alk_kilep.HasValue && a.dolg_alk_kilep.Value < evig ? a.dolg_alk_kilep.Value.Date : evig;
                for (DateTime d = tol; d <= ig; d = d.AddDays(1)) alkalmazasban.Add(d);
            }
            HashSet<DateTime> fiznelkul = new HashSet<DateTime>();
            foreach (Tartostav t in Ceg.Tartostavs.Where(t => ids.Contains(t.dolg_alk_id) && t.ttav_naptol <= evig && (t.ttav_napig == null || t.ttav_napig >= evtol) && (t.ttav_torolt == null || t.ttav_torolt == 0)).ToList())
            {
                DateTime tol = t.ttav_naptol > evtol ? t.ttav_naptol.Date : evtol;
                DateTime ig = t.ttav_napig.HasValue && t.ttav_napig.Value < evig ? t.ttav_napig.Value.Date : evig;
                for (DateTime d = tol; d <= ig; d = d.AddDays(1)) if (alkalmazasban.Contains(d)) fiznelkul.Add(d);
            }
            fizetesnelkuli = fiznelkul.Count;
            figyelembevett = alkalmazasban.Count - fizetesnelkuli;
            bool evkozbenlepettbe = alkok.Any(a => a.dolg_alk_belep.HasValue && a.dolg_alk_belep.Value > evtol);

            List<int> kapcsoltak = Ceg.Dolgalks.Where(a => a.alk_kapcs == alk.alk_kapcs && a.dolg_alk_id != dolgalkid).Select(a => a.dolg_alk_id).ToList();
            List<Szab> sajat = Ceg.Szabs.Where(s => s.ev == ev && s.dolg_alk_id == dolgalkid).ToList();
            List<Szab> kapcsolt = Ceg.Szabs.Where(s => s.ev == ev && kapcsoltak.Contains(s.dolg_alk_id)).ToList();
            Dictionary<string, Szabtip> tipusok = Kozos.Szabtip.ToList().GroupBy(t => t.szabtip_azon).ToDictionary(g => g.Key, g => g.First());
            foreach (string azon in sajat.Select(s => s.szabtip_azon).Distinct().OrderBy(s => s))
            {
                Szabtip tip = tipusok.ContainsKey(azon) ? tipusok[azon] : null;
                int eves = sajat.Where(s => s.szabtip_azon == azon).Sum(s => (int)(s.szab_nap ?? 0));
                short arfix = tip != null && tip.szabtip_arfix.HasValue ? tip.szabtip_arfix.Value : (short)0;
                bool aranyositando = arfix == 0 || (arfix == 2 && evkozbenlepettbe);
                lista.Add(new SzabadsagSeged()
                {
                    SzabtipKod = azon,
                    SzabtipNev = tip != null ? tip.szabtip_megnev : azon,
                    Rogzitett = eves,
                    KapcsolodoAlkokban = kapcsolt.Where(s => s.szabtip_azon == azon).Sum(s => (int)(s.szab_nap ?? 0)),
                    Eves = eves,
                    Aranyos = aranyositando ? (int)Math.Floor((double)eves * figyelembevett / evnapok + 0.5) : eves
                });
            }
            return lista;
        }

        /// <summary>Az alkalmazás (ev) utáni évek szabadság-rekordjainak törlése kilépéskor.</summary>
        public bool DeleteDolgozoAlkalmazasSzabadsagKilepUtanAdat(int dolgalkid, short ev, ref string hiba)
        {
            foreach (Szab sz in Ceg.Szabs.Where(r => r.dolg_alk_id == dolgalkid && r.ev > ev).ToList())
            {
                if (!TorzsMuv(Ceg.Szabs, sz, 2, ref hiba)) return false;
            }
            return true;
        }

        #endregion

        #region Letiltás

        /// <summary>A dolgozó adott típusú következő letiltásának sorrendi (prioritás) értéke: a típus eddigi legnagyobbja + 1.</summary>
        public decimal DolgLetilUjPriorErtek(int dolgkod, int letilttipus)
        {
            decimal? max = Ceg.DolgLetilts.Where(r => r.dolg_kod == dolgkod && r.letilt_tipus == letilttipus).Max(r => (decimal?)r.dletilt_prior);
            return (max ?? 0m) + 1m;
        }

        /// <summary>A letiltás következő felbontásának sorrendi értéke: az eddigi legnagyobb + 1.</summary>
        public decimal DolgLetiltFelbontUjSorrendErtek(int dletiltazon)
        {
            decimal? max = Ceg.DolgLetiltFelbonts.Where(r => r.dletilt_azon == dletiltazon).Max(r => (decimal?)r.dlfelbont_sorrend);
            return (max ?? 0m) + 1m;
        }

        /// <summary>A letiltás törlése a felbontásaival, korlátaival, szüneteltetéseivel és máshol fizetett részleteivel.</summary>
        public bool DolgLetiltTorol(int dletiltazon, ref string hiba)
        {
            foreach (DolgLetiltMasutt r in Ceg.DolgLetiltMasutts.Where(r => r.dletilt_azon == dletiltazon).ToList()) if (!TorzsMuv(Ceg.DolgLetiltMasutts, r, 2, ref hiba)) return false;
            foreach (DolgLetiltKorlat r in Ceg.DolgLetiltKorlats.Where(r => r.dletilt_azon == dletiltazon).ToList()) if (!TorzsMuv(Ceg.DolgLetiltKorlats, r, 2, ref hiba)) return false;
            foreach (DolgLetiltSzunet r in Ceg.DolgLetiltSzunets.Where(r => r.dletilt_azon == dletiltazon).ToList()) if (!TorzsMuv(Ceg.DolgLetiltSzunets, r, 2, ref hiba)) return false;
            foreach (DolgLetiltFelbont r in Ceg.DolgLetiltFelbonts.Where(r => r.dletilt_azon == dletiltazon).ToList()) if (!TorzsMuv(Ceg.DolgLetiltFelbonts, r, 2, ref hiba)) return false;
            foreach (DolgLetilt r in Ceg.DolgLetilts.Where(r => r.dletilt_azon == dletiltazon).ToList()) if (!TorzsMuv(Ceg.DolgLetilts, r, 2, ref hiba)) return false;
            return true;
        }

        /// <summary>A dolgozó letiltásain megadott behajtási jutalék jogosultjai.</summary>
        public List<LetiltJogosultAdat> GetBehajtasoJutalekJogosultForDolgLetilt(int dolgkod)
        {
            return Ceg.DolgLetilts.Where(r => r.dolg_kod == dolgkod && r.bj_jogosult != null && r.bj_jogosult != "").ToList()
                .Select(r => new LetiltJogosultAdat()
                {
                    JogosultNev = r.bj_jogosult,
                    JogosultCim = XmlbolOlvas<cimtipus>(r.bj_cim),
                    JogosultSzamla = r.bj_szamla,
                    JogosultKozlemeny = r.bj_kozl,
                    JogosultNevKozlemeny = r.bj_jogosult + " - " + r.bj_kozl
                }).ToList();
        }

        #endregion

        #region Kijelölő listák, szűrés

        /// <summary>
        /// Az alkalmazások a dolgozó-szűrés szerint: 1 az aktuális évben aktív, 2 ma aktív,
        /// 3 mind, 4 a kezd..veg időszakban aktív.
        /// </summary>
        private IQueryable<Dolgalk> SzurtAlkalmazasok(short szures, DateTime kezd, DateTime veg)
        {
            DateTime ma = DateTime.Today;
            switch (szures)
            {
                case (short)DolgozoSzures.AktualisEvbenAktiv:
                    return ErvenyesAlkalmazasok(new DateTime(prgvar.Aktidoszak_id, 1, 1), new DateTime(prgvar.Aktidoszak_id, 12, 31));
                case (short)DolgozoSzures.Aktiv:
                    return ErvenyesAlkalmazasok(ma, ma);
                case (short)DolgozoSzures.Felvtol:
                    return ErvenyesAlkalmazasok(kezd, veg);
                default:
                    return Ceg.Dolgalks;
            }
        }

        /// <summary>A dolgozók a dolgozó-szűrés szerint (3: minden dolgozó, alkalmazás nélkül is).</summary>
        public List<Dolgozo> GetAllDolgozo(short szures, DateTime kezd, DateTime veg)
        {
            if (szures == (short)DolgozoSzures.Osszes)
                return Ceg.Dolgozoes.OrderBy(d => d.vezeteknev).ThenBy(d => d.utonev1).ToList();
            List<int> kodok = SzurtAlkalmazasok(szures, kezd, veg).Select(a => a.dolg_kod).Distinct().ToList();
            return Ceg.Dolgozoes.Where(d => kodok.Contains(d.dolg_kod)).OrderBy(d => d.vezeteknev).ThenBy(d => d.utonev1).ToList();
        }

        private static DolgozoKijelolAdat KijelolAdat(Dolgozo d)
        {
            return new DolgozoKijelolAdat()
            {
                DolgKod = d.dolg_kod,
                Torzsszam = d.torzsszam,
                Adoszam = d.adoszam,
                Titulus = d.titulus,
                Vezeteknev = d.vezeteknev,
                Utonev1 = d.utonev1,
                Utonev2 = d.utonev2,
                Szuldat = d.szuldat,
                DolgEgyeb = d.dolg_egyeb,
                DolgTipus = d.dolg_tipus
            };
        }

        /// <summary>Minden dolgozó az egyszerűsített foglalkoztatás dolgozó-választójához.</summary>
        public List<DolgozoKijelolAdat> GetAllDolgozoForEfogl()
        {
            return Ceg.Dolgozoes.OrderBy(d => d.vezeteknev).ThenBy(d => d.utonev1).ToList().Select(KijelolAdat).ToList();
        }

        /// <summary>
        /// Az alkalmazások kijelöléshez a szűrés szerint, a dolgozó adataival, az első belépéssel
        /// (a kapcsolt alkalmazások közül) és a folytatott előző alkalmazás adataival.
        /// </summary>
        public List<DolgAlkKijelolAdat> GetAllDolgAlkForKijel(short szures, DateTime kezd, DateTime veg)
        {
            List<Dolgalk> alkok = SzurtAlkalmazasok(szures, kezd, veg).ToList();
            List<int> dolgkodok = alkok.Select(a => a.dolg_kod).Distinct().ToList();
            Dictionary<int, Dolgozo> dolgozok = Ceg.Dolgozoes.Where(d => dolgkodok.Contains(d.dolg_kod)).ToDictionary(d => d.dolg_kod);
            List<Dolgalk> mind = Ceg.Dolgalks.Where(a => dolgkodok.Contains(a.dolg_kod)).ToList();
            Dictionary<string, string> nevek = AlkmodNevek();
            List<DolgAlkKijelolAdat> lista = new List<DolgAlkKijelolAdat>();
            foreach (Dolgalk a in alkok)
            {
                if (!dolgozok.ContainsKey(a.dolg_kod)) continue;
                Dolgozo d = dolgozok[a.dolg_kod];
                Dolgalk elozo = mind.FirstOrDefault(e => e.alk_nem_szuntmeg == a.dolg_alk_id);
                lista.Add(new DolgAlkKijelolAdat()
                {
                    DolgKod = d.dolg_kod,
                    DolgAlkId = a.dolg_alk_id,
                    Torzsszam = d.torzsszam,
                    Adoszam = d.adoszam,
                    Titulus = d.titulus,
                    Vezeteknev = d.vezeteknev,
                    Utonev1 = d.utonev1,
                    Utonev2 = d.utonev2,
                    Szuldat = d.szuldat,
                    BelepDat = a.dolg_alk_belep,
                    KilepDat = a.dolg_alk_kilep,
                    AlkKar = a.alk_azon,
                    AlkMegnev = a.alk_azon != null && nevek.ContainsKey(a.alk_azon) ? nevek[a.alk_azon] : a.alk_azon,
                    DolgEgyeb = d.dolg_egyeb,
                    ElsoBelepes = mind.Where(e => e.alk_kapcs == a.alk_kapcs).Min(e => e.dolg_alk_belep),
                    ElozoAlkKar = elozo != null ? elozo.alk_azon : null,
                    ElozoAlkMegnev = elozo != null && elozo.alk_azon != null && nevek.ContainsKey(elozo.alk_azon) ? nevek[elozo.alk_azon] : null,
                    ElozoBelep = elozo != null ? elozo.dolg_alk_belep : null,
                    ElozoKilep = elozo != null ? elozo.dolg_alk_kilep : null,
                    AlkKapcs = a.alk_kapcs
                });
            }
            return lista.OrderBy(k => k.Vezeteknev).ThenBy(k => k.Utonev1).ThenBy(k => k.BelepDat).ToList();
        }

        /// <summary>
        /// A megadott alkalmazások közül azok, amelyek a szűrés (szures, kezd..veg) és a
        /// feltételek mindegyikének megfelelnek. Üres szöveges / null dátumú feltétel nem szűr.
        /// </summary>
        public List<int> FelteteleknekMegfeleloDolgAlkok(DolgozoSzuresFeltetel f, List<int> dolgalkkodok, short szures, DateTime kezd, DateTime veg)
        {
            List<Dolgalk> alkok = SzurtAlkalmazasok(szures, kezd, veg).Where(a => dolgalkkodok.Contains(a.dolg_alk_id)).ToList();
            if (f == null) return alkok.Select(a => a.dolg_alk_id).ToList();
            List<int> ids = alkok.Select(a => a.dolg_alk_id).ToList();
            List<int> dolgkodok = alkok.Select(a => a.dolg_kod).Distinct().ToList();
            Dictionary<int, Dolgozo> dolgozok = Ceg.Dolgozoes.Where(d => dolgkodok.Contains(d.dolg_kod)).ToDictionary(d => d.dolg_kod);
            List<DolgIskVeg> iskvegek = f.KellKeresIskveg ? Ceg.DolgIskVeg.Where(r => dolgkodok.Contains(r.dolg_kod)).ToList() : new List<DolgIskVeg>();
            List<DolgAlkMunkakor> munkakorok = f.KellKeresMunkakor ? Ceg.DolgAlkMunkakor.Where(r => ids.Contains(r.dolg_alk_id)).ToList() : new List<DolgAlkMunkakor>();
            List<Besber> berek = Ceg.Besbers.Where(r => ids.Contains(r.dolg_alk_id)).ToList();
            List<Szfej> fejek = (f.KeresSzamfejtesTol.HasValue || f.KeresSzamfejtestIg.HasValue) ? Ceg.Szfejs.Where(r => ids.Contains(r.dolg_alk_id)).ToList() : new List<Szfej>();
            Func<string, string, bool> egyezik = (ertek, keres) => string.IsNullOrWhiteSpace(keres) || (ertek ?? "").IndexOf(keres.Trim(), StringComparison.CurrentCultureIgnoreCase) >= 0;
            Func<DateTime?, DateTime?, DateTime?, bool> kozott = (d, tol, ig) => (!tol.HasValue || (d.HasValue && d.Value >= tol.Value)) && (!ig.HasValue || (d.HasValue && d.Value <= ig.Value));
            List<int> eredmeny = new List<int>();
            foreach (Dolgalk a in alkok)
            {
                if (!dolgozok.ContainsKey(a.dolg_kod)) continue;
                Dolgozo d = dolgozok[a.dolg_kod];
                if (!egyezik(d.torzsszam, f.KeresTorzsszam) || !egyezik(d.adoszam, f.KeresAdoazon) || !egyezik(d.tajszam, f.KeresTaj) || !egyezik(d.szulhely, f.KeresSzulhely)) continue;
                if (f.KellKeresAllamp && d.allampolg != f.KeresAllamp) continue;
                if (f.KellKeresNem && d.neme != f.KeresNem) continue;
                if (f.KellKeresUtalCsop && d.dolg_ucsop != f.KeresUtalCsop) continue;
                if (!kozott(d.szuldat, f.KeresSzuldatTol, f.KeresSzuldatIg)) continue;
                if (!string.IsNullOrWhiteSpace(f.KeresAlkmod) && a.alk_azon != f.KeresAlkmod) continue;
                if (!string.IsNullOrWhiteSpace(f.KeresFeor) && !egyezik(a.feor08_kod, f.KeresFeor)) continue;
                if (!string.IsNullOrWhiteSpace(f.KeresAlkmin) && a.alkmin_kod != f.KeresAlkmin) continue;
                if (!string.IsNullOrWhiteSpace(f.KeresBiztJogvisz) && a.bjogvisz_kod != f.KeresBiztJogvisz) continue;
                if (f.KellKeresFoglForma && a.foglforma != f.KeresFoglForma) continue;
                if (f.KellKeresMunkszerzTipus && a.mszerztip != f.KeresMunkSzerzTipus) continue;
                if (f.KellKeresSzervKod && a.szerv_kod != f.KeresSzervKod) continue;
                if (!kozott(a.dolg_alk_belep, f.KeresBelepdatTol, f.KeresBelepdatIg)) continue;
                if (!kozott(a.dolg_alk_kilep, f.KeresKilepdatTol, f.KeresKilepdatIg)) continue;
                if (!kozott(a.hatar_datum, f.KeresMszerzLejarTol, f.KeresMszerzLejarIg)) continue;
                if (f.KellKeresIskveg)
                {
                    DolgIskVeg isk = iskvegek.Where(r => r.dolg_kod == a.dolg_kod).OrderByDescending(r => r.erv_kezd).FirstOrDefault();
                    if (isk == null || isk.isk_veg != f.KeresIskVeg) continue;
                }
                if (f.KellKeresMunkakor)
                {
                    DolgAlkMunkakor mk = munkakorok.Where(r => r.dolg_alk_id == a.dolg_alk_id).OrderByDescending(r => r.kezd_dat).FirstOrDefault();
                    if (mk == null || mk.munkak_kod != f.KeresMunkakor) continue;
                }
                Besber ber = berek.Where(r => r.dolg_alk_id == a.dolg_alk_id).OrderByDescending(r => r.kezd_dat).FirstOrDefault();
                if (f.KellKeresBesberFajta && (ber == null || ber.tipus != f.KeresBesberFajta)) continue;
                if ((f.KeresBesberTol.HasValue && (ber == null || (ber.ber ?? 0m) < f.KeresBesberTol.Value))
                    || (f.KeresBesberIg.HasValue && (ber == null || (ber.ber ?? 0m) > f.KeresBesberIg.Value))) continue;
                if ((f.KeresBesberValtTol.HasValue || f.KeresBesberValtIg.HasValue)
                    && !berek.Any(r => r.dolg_alk_id == a.dolg_alk_id && kozott(r.kezd_dat, f.KeresBesberValtTol, f.KeresBesberValtIg))) continue;
                if ((f.KeresSzamfejtesTol.HasValue || f.KeresSzamfejtestIg.HasValue)
                    && !fejek.Any(r => r.dolg_alk_id == a.dolg_alk_id && kozott(r.fej_datum, f.KeresSzamfejtesTol, f.KeresSzamfejtestIg))) continue;
                eredmeny.Add(a.dolg_alk_id);
            }
            return eredmeny;
        }

        #endregion

        #region Törlés a kapcsolódó adatokkal

        private static void TorlesJelol<T>(ObjectSet<T> halmaz, System.Linq.Expressions.Expression<Func<T, bool>> feltetel) where T : class
        {
            foreach (T r in halmaz.Where(feltetel).ToList()) halmaz.DeleteObject(r);
        }

        /// <summary>A cég kontextus függő változásainak tárolása; hiba esetén a változások visszavonása.</summary>
        private bool CegTarol(ref string hiba)
        {
            try
            {
                Ceg.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                hiba = TorzsHibaSzoveg(ex);
                UndoPending(Ceg);
                return false;
            }
        }

        private void AlkalmazasAdataiJelol(int id)
        {
            List<int> bertamok = Ceg.Bertams.Where(r => r.dolg_alk_id == id).Select(r => r.btam_id).ToList();
            TorlesJelol(Ceg.Tamtanfs, r => bertamok.Contains(r.btam_id));
            TorlesJelol(Ceg.Bertams, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.Bmegjs, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.DaIdokerets, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.Szabs, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.Hozotts, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.Szelokeszits, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.SzelokeszitDatumras, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.Tartostavs, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.Tartosallas, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.Idopotleks, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.Idopotlekns, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.Idoadats, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.Idoadatns, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.Epotleks, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.MfelbElokeszs, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.Szerzs, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.DolgAlkMegjs, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.Efoglalks, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.EUOras, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.UJEUOras, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.DolgalkParams, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.DolgalkParamns, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.Besbers, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.DolgAlkMunkakor, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.DolgAlkBeosztas, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.MunkVegHelies, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.Mteremts, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.Koltsterits, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.KoltsegHanyads, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.Normativas, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.JogviszMins, r => r.dolg_alk_id == id);
            TorlesJelol(Ceg.DolgalkElozms, r => r.dolg_alk_id == id);
        }

        /// <summary>Az alkalmazás minden (számfejtésen kívüli) adatának törlése; magát az alkalmazást a hívó törli.</summary>
        public bool DeleteDolgozoAlkalmazasOsszesAdat(int dolgalkid, ref string hiba)
        {
            AlkalmazasAdataiJelol(dolgalkid);
            return CegTarol(ref hiba);
        }

        /// <summary>A dolgozó minden saját adatának törlése (alkalmazás módja már nincs, lásd DolgozoTorolheto); magát a dolgozót a hívó törli.</summary>
        public bool DeleteDolgozoOsszesAdat(int dolgkod, ref string hiba)
        {
            TorlesJelol(Ceg.DolgLevontLetilts, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.DolgLetiltMasutts, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.DolgLetiltKorlats, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.DolgLetiltSzunets, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.DolgLetiltFelbonts, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.DolgLetilts, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.LakhatasBontas, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.Lakhatas, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.Bakhmins, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.Adokedvs, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.AnyaGyereks, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.AnyaKedvs, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.Szulo30Gyerek, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.Szulo30Kedv, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.Hazkedvs, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.Kedvezs, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.Hozzats, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.Adobevs, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.ApehDolgNyomts, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.BDolgszaks, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.Besznyelvs, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.DolgIskVeg, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.DolgKeps, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.DolgMegjs, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.Dolgnyugs, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.Dolgonkents, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.Nyptags, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.GyedIdoes, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.SulyosFogies, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.bnyilatks, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.Nyilatk25, r => r.dolg_kod == dolgkod);
            TorlesJelol(Ceg.DolgElozs, r => r.dolg_kod == dolgkod);
            return CegTarol(ref hiba);
        }

        #endregion

        #region Számfejtés

        /// <summary>Az általános paraméterek újraolvasása a prgvar.AltPar-ba.</summary>
        public void AltparKiolvas()
        {
            Altalano alt = Kozos.Altalanos.OrderBy(r => r.alt_azon).FirstOrDefault();
            prgvar.AltPar = XmlbolOlvas<AltalanosParameter>(alt != null ? alt.alt_egyeb : null);
        }

        /// <summary>
        /// Az elszámolási időszak (kezd..veg) az alkalmazás belépése és kilépése közé szűkítve
        /// kerül az ujkezd/ujveg-be.
        /// </summary>
        public void ElszidoszakAllit(int dolgalkid, DateTime fejdatum, DateTime kezd, DateTime veg, ref DateTime ujkezd, ref DateTime ujveg)
        {
            Dolgalk a = Ceg.Dolgalks.FirstOrDefault(r => r.dolg_alk_id == dolgalkid);
            ujkezd = kezd;
            ujveg = veg;
            if (a == null) return;
            if (a.dolg_alk_belep.HasValue && a.dolg_alk_belep.Value > ujkezd) ujkezd = a.dolg_alk_belep.Value;
            if (a.dolg_alk_kilep.HasValue && a.dolg_alk_kilep.Value < ujveg) ujveg = a.dolg_alk_kilep.Value;
        }

        /// <summary>A dolgozó tol-tól kezdődő számfejtéseinek megjelölése újraszámolásra a hibakóddal.</summary>
        public bool DolgSzfejSetHibas(int dolgkod, DateTime tol, int hibakod, ref string hiba)
        {
            List<int> alkok = Ceg.Dolgalks.Where(a => a.dolg_kod == dolgkod).Select(a => a.dolg_alk_id).ToList();
            foreach (Szfej sz in Ceg.Szfejs.Where(s => alkok.Contains(s.dolg_alk_id) && s.fej_datum >= tol).ToList())
            {
                sz.fej_hibasszamfejt = (short)hibakod;
            }
            return CegTarol(ref hiba);
        }

        /// <summary>
        /// A számfejtések, amelyeket az alkalmazás belépésének/kilépésének módosítása érint: a régi
        /// és az új érvényességi időszak közé eső dátumú számfejtések.
        /// </summary>
        public List<Szfej> DolgalkValtozasAltalBefolyasoltSzamfejtek(Dolgalk regi, Dolgalk uj)
        {
            if (regi == null || uj == null) return new List<Szfej>();
            DateTime min = DateTime.MinValue, max = DateTime.MaxValue;
            DateTime regitol = regi.dolg_alk_belep ?? min, ujtol = uj.dolg_alk_belep ?? min;
            DateTime regiig = regi.dolg_alk_kilep ?? max, ujig = uj.dolg_alk_kilep ?? max;
            return Ceg.Szfejs.Where(s => s.dolg_alk_id == uj.dolg_alk_id).ToList()
                      .Where(s => (regitol <= s.fej_datum && s.fej_datum <= regiig) != (ujtol <= s.fej_datum && s.fej_datum <= ujig)).ToList();
        }

        /// <summary>
        /// A számfejtés dátumán az alkalmazásnál használt, forinttól eltérő devizák: a besorolási
        /// bér, az éves és a dátumra szóló számfejtés-előkészítés és a költségtérítés devizái.
        /// A b (1 a B alkalmazási módnál) a devizák körét nem változtatja.
        /// </summary>
        public List<string> DolgalknalHasznaltDevizak(int dolgalkid, DateTime fejdatum, short b)
        {
            List<string> devizak = new List<string>();
            Besber ber = Ceg.Besbers.Where(r => r.dolg_alk_id == dolgalkid && r.kezd_dat <= fejdatum).OrderByDescending(r => r.kezd_dat).FirstOrDefault();
            if (ber != null) devizak.Add(ber.devrovnev);
            short ev = (short)fejdatum.Year;
            devizak.AddRange(Ceg.Szelokeszits.Where(r => r.dolg_alk_id == dolgalkid && r.ev == ev).Select(r => r.devrovnev).ToList());
            devizak.AddRange(Ceg.SzelokeszitDatumras.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdatum).Select(r => r.devrovnev).ToList());
            devizak.AddRange(Ceg.Koltsterits.Where(r => r.dolg_alk_id == dolgalkid && r.kezd_dat <= fejdatum && (r.veg_dat == null || r.veg_dat >= fejdatum)).Select(r => r.devrovnev).ToList());
            return devizak.Where(d => !string.IsNullOrWhiteSpace(d) && d != "HUF").Distinct().ToList();
        }

        /// <summary>Az elszámolási időszakban rögzített külföldi (EU) órák órabéreinek forinttól eltérő devizái.</summary>
        public List<string> DevUJEUOraForDolgAlk(int dolgalkid, DateTime fejdatum, DateTime elszkezd, DateTime elszveg)
        {
            List<int> azonok = Ceg.UJEUOras.Where(r => r.dolg_alk_id == dolgalkid && r.eu_datum >= elszkezd && r.eu_datum <= elszveg).Select(r => r.ujeu_azon).Distinct().ToList();
            List<string> devizak = new List<string>();
            foreach (int azon in azonok)
            {
                UJEUOraber ber = Ceg.UJEUOrabers.Where(r => r.ujeu_azon == azon && r.eu_tol <= fejdatum).OrderByDescending(r => r.eu_tol).FirstOrDefault();
                if (ber != null) devizak.Add(ber.devrovnev);
            }
            return devizak.Where(d => !string.IsNullOrWhiteSpace(d) && d != "HUF").Distinct().ToList();
        }

        /// <summary>Az év hozott jogcímei az alkalmazás hozott értékeivel (a nem rögzítettek nullával).</summary>
        public List<HozottMegjelAdat> GetAllHozottMegjelAdatForDolgAlk(int ev, int dolgalkid)
        {
            Dictionary<string, Hozott> hozottak = Ceg.Hozotts.Where(r => r.dolg_alk_id == dolgalkid).ToList().GroupBy(r => r.hozjog_kod).ToDictionary(g => g.Key, g => g.First());
            return Kozos.Hozjog.Where(r => r.ev == ev && (r.hozjog_haszn == null || r.hozjog_haszn != 0)).OrderBy(r => r.hozjog_sorr).ToList()
                .Select(r => new HozottMegjelAdat()
                {
                    HozjogKod = r.hozjog_kod,
                    HozjogNev = r.hozjog_megnev,
                    HozjogMegj = r.hozjog_megj,
                    HozjogSorrend = r.hozjog_sorr,
                    DolgAlkId = dolgalkid,
                    HozottErtek = hozottak.ContainsKey(r.hozjog_kod) ? (double)(hozottak[r.hozjog_kod].hozott_ertek ?? 0m) : 0d,
                    TorthaviErtek = hozottak.ContainsKey(r.hozjog_kod) ? (double)(hozottak[r.hozjog_kod].hozott_torthavi_ertek ?? 0m) : 0d
                }).ToList();
        }

        /// <summary>
        /// A számfejtés sorai megjelenítéshez: az alkalmazási mód év jogcímei (a bér paraméterekből)
        /// és a számfejtésben szereplő további jogcímek, a számfejtett, a havi és az éves (a
        /// számfejtés dátumáig összesített) értékkel, az egyedi paraméterrel és a megjegyzés
        /// jelzésével. szures: a jogcím számfejtési füle (szamfejtful, a számfejtés ablak "N. csoport" lapja), -1 mind.
        /// </summary>
        public List<SzamsorMegjelAdat> GetAllSzamsorMegjelAdatForSzamfejt(int dolgalkid, DateTime fejdatum, string alkazon, short szures)
        {
            short ev = (short)fejdatum.Year;
            DateTime evtol = new DateTime(ev, 1, 1), hotol = new DateTime(ev, fejdatum.Month, 1);
            List<Szamsor> evisorok = Ceg.Szamsors.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum >= evtol && r.fej_datum <= fejdatum).ToList();
            List<Szamsor> sorok = evisorok.Where(r => r.fej_datum == fejdatum).ToList();
            Dictionary<string, Parameter> parameterek = Kozos.Parameter.Where(p => p.ev == ev && p.alk_kar == alkazon).ToList().GroupBy(p => p.jogcimkod).ToDictionary(g => g.Key, g => g.First());
            List<string> kodok = parameterek.Keys.Union(sorok.Select(r => r.jogcimkod)).Distinct().ToList();
            List<Jogcim> jogcimek = Kozos.Jogcim.Where(j => j.ev == ev && kodok.Contains(j.jogcimkod)).ToList();
            List<int> egyediazonok = Ceg.DolgalkParams.Where(p => p.dolg_alk_id == dolgalkid).Select(p => p.egyedipar_azon).ToList();
            Dictionary<string, EgyediParameter> egyediek = Ceg.EgyediParameter.Where(e => egyediazonok.Contains(e.egyedipar_azon) && e.ev == ev && e.alk_kar == alkazon).ToList()
                                                                              .GroupBy(e => e.jogcimkod).ToDictionary(g => g.Key, g => g.First());
            HashSet<string> megjegyzettek = new HashSet<string>(Ceg.Bmegjs.Where(m => m.dolg_alk_id == dolgalkid && m.fej_datum == fejdatum).Select(m => m.jogcimkod).ToList());
            List<SzamsorMegjelAdat> lista = new List<SzamsorMegjelAdat>();
            foreach (Jogcim j in jogcimek.Where(j => szures < 0 || j.szamfejtful == szures).OrderBy(j => j.jogsorrend))
            {
                Parameter p = parameterek.ContainsKey(j.jogcimkod) ? parameterek[j.jogcimkod] : null;
                EgyediParameter e = egyediek.ContainsKey(j.jogcimkod) ? egyediek[j.jogcimkod] : null;
                Szamsor sor = sorok.FirstOrDefault(r => r.jogcimkod == j.jogcimkod);
                lista.Add(new SzamsorMegjelAdat()
                {
                    Jogcimkod = j.jogcimkod,
                    JogcimMegnev = j.jogmegnev,
                    JogSorrend = j.jogsorrend,
                    FejDatum = fejdatum,
                    DolgAlkId = dolgalkid,
                    AlkKar = alkazon,
                    Ertek = (double)(sor != null ? sor.ertek ?? 0m : 0m),
                    ParHmin = e != null ? e.par_hmin : p != null ? p.par_hmin : null,
                    ParHminOsszeg = (double?)(e != null ? e.par_hminosszeg : p != null ? p.par_hminosszeg : null),
                    ParHmax = e != null ? e.par_hmax : p != null ? p.par_hmax : null,
                    ParHmaxOsszeg = (double?)(e != null ? e.par_hmaxosszeg : p != null ? p.par_hmaxosszeg : null),
                    ParEmax = e != null ? e.par_emax : p != null ? p.par_emax : null,
                    ParEmaxOsszeg = (double?)(e != null ? e.par_emaxosszeg : p != null ? p.par_emaxosszeg : null),
                    JogtipKod = j.jogtip_kod,
                    Eves = (double)evisorok.Where(r => r.jogcimkod == j.jogcimkod).Sum(r => r.ertek ?? 0m),
                    Havi = (double)evisorok.Where(r => r.jogcimkod == j.jogcimkod && r.fej_datum >= hotol).Sum(r => r.ertek ?? 0m),
                    Megjegyzes = (short)(megjegyzettek.Contains(j.jogcimkod) ? 1 : 0),
                    Keplet = e != null ? e.par_keplet : p != null ? p.par_keplet : null,
                    Jogszamrog = j.jogszamrog,
                    JogOsszesitendo = j.jogosszesitendo ?? 0,
                    Szamfejtful = j.szamfejtful ?? 0,
                    JogcimBekero = j.jogcim_bekero ?? 0,
                    Lathato = j.lathato,
                    MegjelFelhaszn = j.megjel_felhaszn ?? 0,
                    EgyediParAzon = e != null ? e.egyedipar_azon : 0,
                    JogcimTizedes = j.jogcim_tizedes,
                    JogcimLogikai = j.jogcim_logikai,
                    LogikaiIgen = j.logikai_igen,
                    LogikaiNem = j.logikai_nem,
                    Nullazott = e != null ? e.nullazott : (short)0,
                    JogcimParam = j.jogcimpar
                });
            }
            return lista;
        }

        /// <summary>
        /// Az alkalmazási mód év előkészíthető jogcímei az alkalmazás előkészített értékeivel
        /// (fajta 0: éves előkészítés, 1: a datum számfejtésre szóló előkészítés).
        /// </summary>
        public List<SzelokeszitMegjelAdat> GetAllSzelokeszitMegjelAdatForDolgAlk(int ev, int dolgalkid, string alkkar, short fajta, DateTime? datum)
        {
            List<string> kodok = Kozos.Parameter.Where(p => p.ev == ev && p.alk_kar == alkkar).Select(p => p.jogcimkod).ToList();
            Dictionary<string, Parameter> parameterek = Kozos.Parameter.Where(p => p.ev == ev && p.alk_kar == alkkar).ToList().GroupBy(p => p.jogcimkod).ToDictionary(g => g.Key, g => g.First());
            List<Jogcim> jogcimek = Kozos.Jogcim.Where(j => j.ev == ev && j.jogelokesz == 1 && kodok.Contains(j.jogcimkod)).OrderBy(j => j.jogsorrend).ToList();
            List<Szelokeszit> evesek = Ceg.Szelokeszits.Where(s => s.ev == ev && s.dolg_alk_id == dolgalkid).ToList();
            DateTime fejdat = datum ?? DateTime.MinValue;
            List<SzelokeszitDatumra> datumosak = fajta == 1 && datum.HasValue ? Ceg.SzelokeszitDatumras.Where(s => s.dolg_alk_id == dolgalkid && s.fej_datum == fejdat).ToList() : new List<SzelokeszitDatumra>();
            List<SzelokeszitMegjelAdat> lista = new List<SzelokeszitMegjelAdat>();
            foreach (Jogcim j in jogcimek)
            {
                Parameter p = parameterek.ContainsKey(j.jogcimkod) ? parameterek[j.jogcimkod] : null;
                decimal? ertek = null;
                string deviza = null;
                if (fajta == 1)
                {
                    SzelokeszitDatumra d = datumosak.FirstOrDefault(s => s.jogcimkod == j.jogcimkod);
                    if (d != null) { ertek = d.elokesz_ertek; deviza = d.devrovnev; }
                }
                else
                {
                    Szelokeszit s = evesek.FirstOrDefault(r => r.jogcimkod == j.jogcimkod);
                    if (s != null) { ertek = s.elokesz_ertek; deviza = s.devrovnev; }
                }
                lista.Add(new SzelokeszitMegjelAdat()
                {
                    Jogcimkod = j.jogcimkod,
                    JogcimMegnev = j.jogmegnev,
                    JogSorrend = j.jogsorrend,
                    Ev = (short)ev,
                    DolgAlkId = dolgalkid,
                    ElokeszErtek = (double)(ertek ?? 0m),
                    ParHmin = p != null ? p.par_hmin : null,
                    ParHminOsszeg = (double?)(p != null ? p.par_hminosszeg : null),
                    ParHmax = p != null ? p.par_hmax : null,
                    ParHmaxOsszeg = (double?)(p != null ? p.par_hmaxosszeg : null),
                    JogtipKod = j.jogtip_kod,
                    JogcimLogikai = j.jogcim_logikai,
                    LogikaiIgen = j.logikai_igen,
                    LogikaiNem = j.logikai_nem,
                    FejDatum = fajta == 1 ? datum : null,
                    DevrovNev = deviza,
                    JogcimParam = j.jogcimpar
                });
            }
            return lista;
        }

        /// <summary>
        /// A számfejtésre levont letiltások visszaírása a számfejtés soraiba: letiltás-típusonként
        /// a típus jogcímére a levont összegek összege kerül (a sort létrehozza vagy módosítja).
        /// </summary>
        public bool DolgLevontLetiltsToSzamsor(int dolgkod, int dolgalkid, DateTime fejdatum, out string uzenet)
        {
            uzenet = string.Empty;
            List<DolgLevontLetilt> levontak = Ceg.DolgLevontLetilts.Where(r => r.dolg_kod == dolgkod && r.dolg_alk_id == dolgalkid && r.fej_datum == fejdatum).ToList();
            List<int> azonok = levontak.Select(r => r.dletilt_azon).Distinct().ToList();
            Dictionary<int, int> tipusok = Ceg.DolgLetilts.Where(r => azonok.Contains(r.dletilt_azon)).ToDictionary(r => r.dletilt_azon, r => r.letilt_tipus);
            Dictionary<int, string> jogcimek = Kozos.LetiltTipus.ToList().GroupBy(t => t.letilt_kod).ToDictionary(g => g.Key, g => g.First().letilt_jogcim);
            var osszegek = levontak.Where(r => tipusok.ContainsKey(r.dletilt_azon) && jogcimek.ContainsKey(tipusok[r.dletilt_azon]) && !string.IsNullOrEmpty(jogcimek[tipusok[r.dletilt_azon]]))
                                   .GroupBy(r => jogcimek[tipusok[r.dletilt_azon]])
                                   .Select(g => new { Jogcim = g.Key, Osszeg = g.Sum(r => r.levont_letilt ?? 0m) });
            foreach (var o in osszegek)
            {
                Szamsor sor = Ceg.Szamsors.FirstOrDefault(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdatum && r.jogcimkod == o.Jogcim);
                if (sor == null) Ceg.Szamsors.AddObject(new Szamsor() { dolg_alk_id = dolgalkid, fej_datum = fejdatum, jogcimkod = o.Jogcim, ertek = o.Osszeg });
                else sor.ertek = o.Osszeg;
            }
            return CegTarol(ref uzenet);
        }

        #endregion

        #region Egyszerűsített foglalkoztatás

        /// <summary>A forrás alkalmazás hónapi egyszerűsített foglalkoztatási napjainak másolása a cél alkalmazásokhoz (a meglévő napok kimaradnak).</summary>
        public bool EfoglMasol(int forrasdolgalkid, int ev, int honap, List<int> celdolgalkok, ref string hiba)
        {
            DateTime tol = new DateTime(ev, honap, 1);
            DateTime ig = tol.AddMonths(1);
            List<Efoglalk> forras = Ceg.Efoglalks.Where(r => r.dolg_alk_id == forrasdolgalkid && r.ef_tol >= tol && r.ef_tol < ig && r.ef_torolt == 0).ToList();
            foreach (int cel in celdolgalkok.Where(c => c != forrasdolgalkid))
            {
                HashSet<DateTime> meglevo = new HashSet<DateTime>(Ceg.Efoglalks.Where(r => r.dolg_alk_id == cel && r.ef_tol >= tol && r.ef_tol < ig).Select(r => r.ef_tol).ToList());
                foreach (Efoglalk f in forras.Where(f => !meglevo.Contains(f.ef_tol)))
                {
                    Ceg.Efoglalks.AddObject(new Efoglalk()
                    {
                        dolg_alk_id = cel,
                        ef_tol = f.ef_tol,
                        ef_ig = f.ef_ig,
                        ef_megj = f.ef_megj,
                        ef_netto = f.ef_netto,
                        ef_kozteher = f.ef_kozteher,
                        ef_ora = f.ef_ora,
                        ef_kozepfoku = f.ef_kozepfoku,
                        ef_potlek = f.ef_potlek,
                        ef_nber = f.ef_nber,
                        ef_bejelent = 0,
                        ef_torolt = 0
                    });
                }
            }
            return CegTarol(ref hiba);
        }

        #endregion

        #region Egyéb adatok XML-be

        public string DolgEgyebAdatXmlbe(dolgegyebtipus adat) { return ParamXmlbe(adat); }
        public string DolgalkEgyebAdatXmlbe(dolgalkegyebtipus adat) { return ParamXmlbe(adat); }

        #endregion
    }
}
