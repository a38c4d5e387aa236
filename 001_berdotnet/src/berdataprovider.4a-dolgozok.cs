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

        public bool AdoBevMuv(Adobev rec, short muv, ref string hiba) { return TorzsMuv(Ceg.Adobevs, rec, muv, ref hiba); }
        public bool AdokedvMuv(Adokedv rec, short muv, ref string hiba) { return TorzsMuv(Ceg.Adokedvs, rec, muv, ref hiba); }
        public bool AnyaGyerekMuv(AnyaGyerek rec, short muv, ref string hiba) { return TorzsMuv(Ceg.AnyaGyereks, rec, muv, ref hiba); }
        public bool AnyakedvMuv(AnyaKedv rec, short muv, ref string hiba) { return TorzsMuv(Ceg.AnyaKedvs, rec, muv, ref hiba); }
        public bool ApehDolgNyomtMuv(ApehDolgNyomt rec, short muv, ref string hiba) { return TorzsMuv(Ceg.ApehDolgNyomts, rec, muv, ref hiba); }
        public bool BMegjMuv(Bmegj rec, short muv, ref string hiba) { return TorzsMuv(Ceg.Bmegjs, rec, muv, ref hiba); }
        public bool BakhminMuv(Bakhmin rec, short muv, ref string hiba) { return TorzsMuv(Ceg.Bakhmins, rec, muv, ref hiba); }
        public bool BertamMuv(Bertam rec, short muv, ref string hiba) { return TorzsMuv(Ceg.Bertams, rec, muv, ref hiba); }
        public bool BesberMuv(Besber rec, short muv, ref string hiba) { return TorzsMuv(Ceg.Besbers, rec, muv, ref hiba); }
        public bool BnyilatkMuv(bnyilatk rec, short muv, ref string hiba) { return TorzsMuv(Ceg.bnyilatks, rec, muv, ref hiba); }
        public bool DaIdokeretMuv(DaIdokeret rec, short muv, ref string hiba) { return TorzsMuv(Ceg.DaIdokerets, rec, muv, ref hiba); }
        public bool DolgALkMunkakorMuv(DolgAlkMunkakor rec, short muv, ref string hiba) { return TorzsMuv(Ceg.DolgAlkMunkakor, rec, muv, ref hiba); }
        public bool DolgAlkBeosztasMuv(DolgAlkBeoszta rec, short muv, ref string hiba) { return TorzsMuv(Ceg.DolgAlkBeosztas, rec, muv, ref hiba); }
        public bool DolgAlkMegjMuv(DolgAlkMegj rec, short muv, ref string hiba) { return TorzsMuv(Ceg.DolgAlkMegjs, rec, muv, ref hiba); }
        public bool DolgAlkMuv(Dolgalk rec, short muv, ref string hiba) { return TorzsMuv(Ceg.Dolgalks, rec, muv, ref hiba); }
        public bool DolgBesznyelvkMuv(Besznyelv rec, short muv, ref string hiba) { return TorzsMuv(Ceg.Besznyelvs, rec, muv, ref hiba); }
        public bool DolgIskVegMuv(DolgIskVeg rec, short muv, ref string hiba) { return TorzsMuv(Ceg.DolgIskVeg, rec, muv, ref hiba); }
        public bool DolgKepMuv(DolgKep rec, short muv, ref string hiba) { return TorzsMuv(Ceg.DolgKeps, rec, muv, ref hiba); }
        public bool DolgLetiltFelbontMuv(DolgLetiltFelbont rec, short muv, ref string hiba) { return TorzsMuv(Ceg.DolgLetiltFelbonts, rec, muv, ref hiba); }
        public bool DolgLetiltKorlatMuv(DolgLetiltKorlat rec, short muv, ref string hiba) { return TorzsMuv(Ceg.DolgLetiltKorlats, rec, muv, ref hiba); }
        public bool DolgLetiltMasuttMuv(DolgLetiltMasutt rec, short muv, ref string hiba) { return TorzsMuv(Ceg.DolgLetiltMasutts, rec, muv, ref hiba); }
        public bool DolgLetiltSzunetMuv(DolgLetiltSzunet rec, short muv, ref string hiba) { return TorzsMuv(Ceg.DolgLetiltSzunets, rec, muv, ref hiba); }
        public bool DolgLevontLetiltMuv(DolgLevontLetilt rec, short muv, ref string hiba) { return TorzsMuv(Ceg.DolgLevontLetilts, rec, muv, ref hiba); }
        public bool DolgMegjMuv(DolgMegj rec, short muv, ref string hiba) { return TorzsMuv(Ceg.DolgMegjs, rec, muv, ref hiba); }
        public bool DolgNyugMuv(Dolgnyug rec, short muv, ref string hiba) { return TorzsMuv(Ceg.Dolgnyugs, rec, muv, ref hiba); }
        public bool DolgOnkentesMuv(Dolgonkent rec, short muv, ref string hiba) { return TorzsMuv(Ceg.Dolgonkents, rec, muv, ref hiba); }
        public bool DolgSzakkMuv(BDolgszak rec, short muv, ref string hiba) { return TorzsMuv(Ceg.BDolgszaks, rec, muv, ref hiba); }
        public bool DolgalkParamMuv(DolgalkParam rec, short muv, ref string hiba) { return TorzsMuv(Ceg.DolgalkParams, rec, muv, ref hiba); }
        public bool DolgozoMuv(Dolgozo rec, short muv, ref string hiba) { return TorzsMuv(Ceg.Dolgozoes, rec, muv, ref hiba); }
        public bool EUOraMuv(EUOra rec, short muv, ref string hiba) { return TorzsMuv(Ceg.EUOras, rec, muv, ref hiba); }
        public bool EfoglMuv(Efoglalk rec, short muv, ref string hiba) { return TorzsMuv(Ceg.Efoglalks, rec, muv, ref hiba); }
        public bool EgyediParameterMuv(EgyediParameter rec, short muv, ref string hiba) { return TorzsMuv(Ceg.EgyediParameter, rec, muv, ref hiba); }

        /// <summary>Új letiltásnál a tárolás után az adatbázis adta azonosító kerül a dletiltazon-ba.</summary>
        public bool DolgLetiltMuv(DolgLetilt rec, short muv, ref int dletiltazon, ref string hiba)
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

        /// <summary>Egy dolgozó törölhető, ha egyik alkalmazására sincs számfejtés.</summary>
        public bool DolgozoTorolheto(int dolgkod)
        {
            List<int> alkok = Ceg.Dolgalks.Where(r => r.dolg_kod == dolgkod).Select(r => r.dolg_alk_id).ToList();
            return !Ceg.Szfejs.Any(r => alkok.Contains(r.dolg_alk_id));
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

        /// <summary>Az alkalmazás hónapi időadatai; idotipus 0 = normál, 1 = munkaidőkeretes.</summary>
        public List<Idoadat> GetAllIdoadat(int dolgalkid, int ev, int honap, int idotipus)
        {
            DateTime tol = new DateTime(ev, honap, 1);
            DateTime ig = tol.AddMonths(1);
            return Ceg.Idoadats.Where(r => r.dolg_alk_id == dolgalkid && r.idotipus == idotipus && r.datum >= tol && r.datum < ig).OrderBy(r => r.datum).ToList();
        }

        /// <summary>Az alkalmazás hónapra eső egyszerűsített foglalkoztatási napjai.</summary>
        public List<Efoglalk> GetAllEfoglalk(int dolgalkid, int ev, int honap)
        {
            DateTime tol = new DateTime(ev, honap, 1);
            DateTime ig = tol.AddMonths(1);
            return Ceg.Efoglalks.Where(r => r.dolg_alk_id == dolgalkid && r.ef_tol >= tol && r.ef_tol < ig).OrderBy(r => r.ef_tol).ToList();
        }

        #endregion

        #region Egyéb adatok XML-be

        public string DolgEgyebAdatXmlbe(dolgegyebtipus adat) { return ParamXmlbe(adat); }
        public string DolgalkEgyebAdatXmlbe(dolgalkegyebtipus adat) { return ParamXmlbe(adat); }

        #endregion
    }
}
