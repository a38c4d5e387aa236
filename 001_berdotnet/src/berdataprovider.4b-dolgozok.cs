using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Core.Objects;
using System.Data.SqlClient;
using System.Linq;

namespace berdotnet
{
    /// <summary>
    /// A dolgozók ablak (treedolgozok) második felének és a belőle nyíló lapok, popupok adatbázis-
    /// műveletei. A ...Muv tagok művelete: 0 = új rekord, 1 = módosítás, 2 = törlés; a hiba
    /// szövege a ref/out paraméterbe kerül (a rekordműveletet a törzsek TorzsMuv segédje végzi).
    /// </summary>
    public partial class berdataprovider
    {
        #region Rekordműveletek (…Muv)

        // A kimenő (out) hibaszöveges változatok short műveletkódot várnak: a C# nem enged két
        // csak ref/out-ban eltérő túlterhelést, a hívók pedig mindkét formát használják.

        public bool HazkedvMuv(Hazkedv rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Hazkedvs, rec, muv, ref hiba); }
        public bool HozottMuv(Hozott rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Hozotts, rec, muv, ref hiba); }
        public bool HozzatartozoMuv(Hozzat rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Hozzats, rec, muv, ref hiba); }
        public bool IdoadatMuv(Idoadat rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Idoadats, rec, muv, ref hiba); }
        public bool IdoadatMuv(Idoadat rec, short muv, out string hiba) { hiba = string.Empty; return TorzsMuv(Ceg.Idoadats, rec, muv, ref hiba); }
        public bool IdopotlekMuv(Idopotlek rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Idopotleks, rec, muv, ref hiba); }
        public bool IdopotlekMuv(Idopotlek rec, short muv, out string hiba) { hiba = string.Empty; return TorzsMuv(Ceg.Idopotleks, rec, muv, ref hiba); }
        public bool JogviszminMuv(JogviszMin rec, int muv, ref string hiba) { return TorzsMuv(Ceg.JogviszMins, rec, muv, ref hiba); }
        public bool KedvezMuv(Kedvez rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Kedvezs, rec, muv, ref hiba); }
        public bool KoltsegHanyadMuv(KoltsegHanyad rec, int muv, ref string hiba) { return TorzsMuv(Ceg.KoltsegHanyads, rec, muv, ref hiba); }
        public bool KoltsteritMuv(Koltsterit rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Koltsterits, rec, muv, ref hiba); }
        public bool LakhatasBontasMuv(LakhatasBonta rec, int muv, ref string hiba) { return TorzsMuv(Ceg.LakhatasBontas, rec, muv, ref hiba); }
        public bool MfelbElokeszMuv(MfelbElokesz rec, int muv, ref string hiba) { return TorzsMuv(Ceg.MfelbElokeszs, rec, muv, ref hiba); }
        public bool MfelbMuv(Mfelb rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Mfelbs, rec, muv, ref hiba); }
        public bool MteremtMuv(Mteremt rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Mteremts, rec, muv, ref hiba); }
        public bool MunkVegHelyMuv(MunkVegHely rec, int muv, ref string hiba) { return TorzsMuv(Ceg.MunkVegHelies, rec, muv, ref hiba); }
        public bool NormativaMuv(Normativa rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Normativas, rec, muv, ref hiba); }
        public bool Nyilatk25Muv(Nyilatk25 rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Nyilatk25, rec, muv, ref hiba); }
        public bool NyptagMuv(Nyptag rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Nyptags, rec, muv, ref hiba); }
        public bool SulyosFogyMuv(SulyosFogy rec, int muv, ref string hiba) { return TorzsMuv(Ceg.SulyosFogies, rec, muv, ref hiba); }
        public bool SzabMuv(Szab rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Szabs, rec, muv, ref hiba); }
        public bool SzakkMuv(Szakk rec, int muv, ref string hiba) { return TorzsMuv(Kozos.Szakk, rec, muv, ref hiba); }
        public bool SzamsorMuv(Szamsor rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Szamsors, rec, muv, ref hiba); }
        public bool SzelokeszitDatumraMuv(SzelokeszitDatumra rec, int muv, ref string hiba) { return TorzsMuv(Ceg.SzelokeszitDatumras, rec, muv, ref hiba); }
        public bool SzelokeszitMuv(Szelokeszit rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Szelokeszits, rec, muv, ref hiba); }
        public bool SzerzMuv(Szerz rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Szerzs, rec, muv, ref hiba); }
        public bool SzfejMuv(Szfej rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Szfejs, rec, muv, ref hiba); }
        public bool SzfejMuv(Szfej rec, short muv, out string hiba) { hiba = string.Empty; return TorzsMuv(Ceg.Szfejs, rec, muv, ref hiba); }
        public bool Szulo30GyerekMuv(Szulo30Gyerek rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Szulo30Gyerek, rec, muv, ref hiba); }
        public bool Szulo30KedvMuv(Szulo30Kedv rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Szulo30Kedv, rec, muv, ref hiba); }
        public bool TamtanfMuv(Tamtanf rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Tamtanfs, rec, muv, ref hiba); }
        public bool TartosallasMuv(Tartosalla rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Tartosallas, rec, muv, ref hiba); }
        public bool TartostavMuv(Tartostav rec, int muv, ref string hiba) { return TorzsMuv(Ceg.Tartostavs, rec, muv, ref hiba); }
        public bool UJEUOraMuv(UJEUOra rec, int muv, ref string hiba) { return TorzsMuv(Ceg.UJEUOras, rec, muv, ref hiba); }
        public bool gyedIdoMuv(GyedIdo rec, int muv, ref string hiba) { return TorzsMuv(Ceg.GyedIdoes, rec, muv, ref hiba); }

        #endregion

        #region Létezik-e …

        public bool HozottExists(Hozott rec) { return Ceg.Hozotts.Any(r => r.dolg_alk_id == rec.dolg_alk_id && r.hozjog_kod == rec.hozjog_kod); }
        public bool SzamsorExists(Szamsor rec) { return Ceg.Szamsors.Any(r => r.dolg_alk_id == rec.dolg_alk_id && r.fej_datum == rec.fej_datum && r.jogcimkod == rec.jogcimkod); }
        public bool SzelokeszitExists(Szelokeszit rec) { return Ceg.Szelokeszits.Any(r => r.ev == rec.ev && r.dolg_alk_id == rec.dolg_alk_id && r.jogcimkod == rec.jogcimkod); }
        public bool SzelokeszitDatumraExists(SzelokeszitDatumra rec) { return Ceg.SzelokeszitDatumras.Any(r => r.dolg_alk_id == rec.dolg_alk_id && r.fej_datum == rec.fej_datum && r.jogcimkod == rec.jogcimkod); }
        public bool SzelokeszitDatumraDatumExists(int dolgalkid, DateTime fejdatum) { return Ceg.SzelokeszitDatumras.Any(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdatum); }
        public bool SzfejHonapbanExists(int dolgalkid, int ev, int honap) { return Ceg.Szfejs.Any(r => r.dolg_alk_id == dolgalkid && r.fej_datum.Year == ev && r.fej_datum.Month == honap); }
        public bool IdopotlekHonapbanExists(int dolgalkid, int ev, int honap) { return Ceg.Idopotleks.Any(r => r.dolg_alk_id == dolgalkid && r.datum.Year == ev && r.datum.Month == honap); }
        public bool VanDatumnalKesobbiSzamfejtesDolgalkhoz(int dolgalkid, DateTime fejdatum) { return Ceg.Szfejs.Any(r => r.dolg_alk_id == dolgalkid && r.fej_datum > fejdatum); }
        public bool VanDolgLetiltDolgozohoz(int dolgkod) { return Ceg.DolgLetilts.Any(r => r.dolg_kod == dolgkod); }
        /// <summary>Van-e gyerek (hozzat_tipus 0) a dolgozó hozzátartozói között.</summary>
        public bool VanGyereke(int dolgkod) { return Ceg.Hozzats.Any(r => r.dolg_kod == dolgkod && r.hozzat_tipus == 0); }
        public bool VanLakhatasiDolgalkhozEvben(int dolgalkid, DateTime fejdatum) { short ev = (short)fejdatum.Year; return Ceg.LakhatasBontas.Any(r => r.dolg_alk_id == dolgalkid && r.ev == ev); }

        /// <summary>Van-e az alkalmazási módnak a hónapban (idotipus: 0 normál, 1 keretes) időadata.</summary>
        public bool IdoadatExist(int dolgalkid, int ev, int honap, int keretes)
        {
            return Ceg.Idoadats.Any(r => r.dolg_alk_id == dolgalkid && r.datum.Year == ev && r.datum.Month == honap && r.idotipus == keretes);
        }

        /// <summary>Van-e az alkalmazási módnak a két dátum közé eső (idotipus szerinti) időadata.</summary>
        public bool IdoadatExist(int dolgalkid, DateTime kezd, DateTime? veg, int keretes)
        {
            return Ceg.Idoadats.Any(r => r.dolg_alk_id == dolgalkid && r.datum >= kezd && (veg == null || r.datum <= veg) && r.idotipus == keretes);
        }

        /// <summary>Van-e a hónapban bárkinek (idotipus szerinti) időadata.</summary>
        public bool IdoadatExist(int ev, int honap, int keretes)
        {
            return Ceg.Idoadats.Any(r => r.datum.Year == ev && r.datum.Month == honap && r.idotipus == keretes);
        }

        /// <summary>
        /// Van-e a hónapban időadat, de nem minden napjára: a hónap részben rögzített.
        /// </summary>
        public bool IdoadatExistNemTeljes(int dolgalkid, int ev, int honap, int keretes)
        {
            int napok = Ceg.Idoadats.Count(r => r.dolg_alk_id == dolgalkid && r.datum.Year == ev && r.datum.Month == honap && r.idotipus == keretes);
            return napok > 0 && napok < DateTime.DaysInMonth(ev, honap);
        }

        /// <summary>Azok a megadott alkalmazási módok, amelyeknek a hónapban már van időadata.</summary>
        public List<int> VanIdoadatDolgAlkokEvHonap(List<int> dolgalkidk, int ev, int honap)
        {
            return Ceg.Idoadats.Where(r => dolgalkidk.Contains(r.dolg_alk_id) && r.datum.Year == ev && r.datum.Month == honap).Select(r => r.dolg_alk_id).Distinct().ToList();
        }

        #endregion

        #region Időadatok

        /// <summary>
        /// Létrehozza az alkalmazási mód hónapjának napi időadatait a törvényes naptár szerint: a
        /// munkanapokon (naptipus 0) a heti óraszám ötöde a terv és a tény, a többi napon nulla.
        /// </summary>
        public bool IdoadatHonapLetrehoz(int dolgalkid, int ev, int honap, int keretes, int hetiora, ref string hiba)
        {
            DateTime kezd = new DateTime(ev, honap, 1), veg = kezd.AddMonths(1).AddDays(-1);
            try
            {
                List<Naptar> naptar = Kozos.Naptar.Where(n => n.datum >= kezd && n.datum <= veg).OrderBy(n => n.datum).ToList();
                if (naptar.Count == 0)
                {
                    hiba = "Nincs törvényes naptár " + ev.ToString() + "." + honap.ToString("00") + " hónapra!";
                    return false;
                }
                decimal napiora = Math.Round(hetiora / 5m, 2);
                foreach (Naptar n in naptar)
                {
                    decimal ora = n.naptipus == 0 ? napiora : 0m;
                    Ceg.Idoadats.AddObject(new Idoadat() { dolg_alk_id = dolgalkid, datum = n.datum, idotipus = (short)keretes, tervfajta = n.naptipus, tervora = ora, tenyfajta = n.naptipus, tenyora = ora });
                }
                Ceg.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                hiba = TorzsHibaSzoveg(ex);
                TorzsVisszavon(Ceg);
                return false;
            }
        }

        public bool IdoadatHonapLetrehoz(int dolgalkid, int ev, int honap, short keretes, int hetiora, out string hiba)
        {
            hiba = string.Empty;
            return IdoadatHonapLetrehoz(dolgalkid, ev, honap, (int)keretes, hetiora, ref hiba);
        }

        /// <summary>Törli az alkalmazási mód hónapjának időadatait és időpótlékait.</summary>
        public bool IdoadatHonapTorol(int dolgalkid, int ev, int honap, ref string hiba)
        {
            try
            {
                foreach (Idoadat r in Ceg.Idoadats.Where(r => r.dolg_alk_id == dolgalkid && r.datum.Year == ev && r.datum.Month == honap).ToList()) Ceg.Idoadats.DeleteObject(r);
                foreach (Idopotlek r in Ceg.Idopotleks.Where(r => r.dolg_alk_id == dolgalkid && r.datum.Year == ev && r.datum.Month == honap).ToList()) Ceg.Idopotleks.DeleteObject(r);
                Ceg.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                hiba = TorzsHibaSzoveg(ex);
                TorzsVisszavon(Ceg);
                return false;
            }
        }

        /// <summary>
        /// Az alkalmazási mód hónapjának időadatait és pótlékait átmásolja a megadott alkalmazási
        /// módokra; a célok meglévő havi adatai előbb törlődnek.
        /// </summary>
        public bool IdoadatMasol(int dolgalkid, int ev, int honap, List<int> celdolgalkok, ref string hiba)
        {
            try
            {
                List<Idoadat> napok = Ceg.Idoadats.Where(r => r.dolg_alk_id == dolgalkid && r.datum.Year == ev && r.datum.Month == honap).ToList();
                List<Idopotlek> potlekok = Ceg.Idopotleks.Where(r => r.dolg_alk_id == dolgalkid && r.datum.Year == ev && r.datum.Month == honap).ToList();
                foreach (int cel in celdolgalkok.Where(c => c != dolgalkid))
                {
                    foreach (Idoadat r in Ceg.Idoadats.Where(r => r.dolg_alk_id == cel && r.datum.Year == ev && r.datum.Month == honap).ToList()) Ceg.Idoadats.DeleteObject(r);
                    foreach (Idopotlek r in Ceg.Idopotleks.Where(r => r.dolg_alk_id == cel && r.datum.Year == ev && r.datum.Month == honap).ToList()) Ceg.Idopotleks.DeleteObject(r);
                    foreach (Idoadat n in napok)
                    {
                        Ceg.Idoadats.AddObject(new Idoadat()
                        {
                            dolg_alk_id = cel, datum = n.datum, idotipus = n.idotipus, tervfajta = n.tervfajta, tervora = n.tervora, tervszabtipkod = n.tervszabtipkod,
                            tervtbkod = n.tervtbkod, tenyfajta = n.tenyfajta, tenyora = n.tenyora, tenyszabtipkod = n.tenyszabtipkod, tenytbkod = n.tenytbkod,
                            tulora100 = n.tulora100, tulora50 = n.tulora50, tulmunka = n.tulmunka, allasidonormal = n.allasidonormal, vasarnapipotlek = n.vasarnapipotlek,
                            potlek100 = n.potlek100, potlek50 = n.potlek50, tervfiztav = n.tervfiztav, tenyfiztav = n.tenyfiztav, hianyzas = n.hianyzas,
                            allasido0 = n.allasido0, allasidoegy = n.allasidoegy
                        });
                    }
                    foreach (Idopotlek p in potlekok)
                    {
                        Ceg.Idopotleks.AddObject(new Idopotlek() { dolg_alk_id = cel, datum = p.datum, jogcimkod = p.jogcimkod, potlek_ora = p.potlek_ora });
                    }
                }
                Ceg.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                hiba = TorzsHibaSzoveg(ex);
                TorzsVisszavon(Ceg);
                return false;
            }
        }

        /// <summary>
        /// Az időszakban van-e munkaidőkeret (DaIdokeret) az alkalmazási módnak (vanIdokeret), és
        /// van-e olyan napja, amelyet nem fed keret (vanNemIdokeret). Igazat ad, ha a lekérdezés
        /// sikerült.
        /// </summary>
        public bool IdokeretIdoszakban(int dolgalkid, DateTime kezd, DateTime veg, ref bool vanIdokeret, ref bool vanNemIdokeret)
        {
            List<DaIdokeret> keretek = Ceg.DaIdokerets.Where(d => d.dolg_alk_id == dolgalkid && d.keretkezd <= veg && (d.keretveg == null || d.keretveg >= kezd)).ToList();
            vanIdokeret = keretek.Count > 0;
            vanNemIdokeret = false;
            for (DateTime nap = kezd.Date; nap <= veg.Date; nap = nap.AddDays(1))
            {
                if (!keretek.Any(d => d.keretkezd <= nap && (d.keretveg == null || d.keretveg >= nap)))
                {
                    vanNemIdokeret = true;
                    break;
                }
            }
            return true;
        }

        /// <summary>Az egyszerűsített foglalkoztatás legutóbbi (a dátum előtti) napjának középfokú jelzője.</summary>
        public short? UtolsoEgyszeruFoglKozepfoku(int dolgalkid, DateTime datum)
        {
            return Ceg.Efoglalks.Where(r => r.dolg_alk_id == dolgalkid && r.ef_tol < datum).OrderByDescending(r => r.ef_tol).Select(r => r.ef_kozepfoku).FirstOrDefault();
        }

        #endregion

        #region Számfejtések

        public Szfej GetSzfej(int dolgalkid, DateTime fejdatum) { return Ceg.Szfejs.FirstOrDefault(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdatum); }
        public DateTime? GetLastSzfejDatForDolgAlk(int dolgalkid) { return Ceg.Szfejs.Where(r => r.dolg_alk_id == dolgalkid).Select(r => (DateTime?)r.fej_datum).Max(); }

        /// <summary>A változás dátumát tartalmazó és az azutáni számfejtések (elszámolási időszak szerint).</summary>
        public List<Szfej> ValtozasAltalBefolyasoltSzamfejtek(int dolgalkid, DateTime? valtdat)
        {
            if (valtdat == null) return new List<Szfej>();
            DateTime d = valtdat.Value;
            return Ceg.Szfejs.Where(r => r.dolg_alk_id == dolgalkid && ((r.elsz_veg != null && r.elsz_veg >= d) || (r.elsz_veg == null && r.fej_datum >= d))).OrderBy(r => r.fej_datum).ToList();
        }

        /// <summary>
        /// A hónap számfejtéseit újraszámolandónak (fej_hibasszamfejt = kod) jelöli.
        /// </summary>
        public bool SzfejSetHibas(int dolgalkid, int ev, int honap, int kod, ref string hiba)
        {
            try
            {
                foreach (Szfej f in Ceg.Szfejs.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum.Year == ev && r.fej_datum.Month == honap).ToList()) f.fej_hibasszamfejt = (short)kod;
                Ceg.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                hiba = TorzsHibaSzoveg(ex);
                TorzsVisszavon(Ceg);
                return false;
            }
        }

        /// <summary>
        /// A dátumot tartalmazó és a későbbi számfejtéseket újraszámolandónak (fej_hibasszamfejt =
        /// kod) jelöli; uzenet a megjelölt számfejtések dátumait sorolja.
        /// </summary>
        public bool SzfejSetHibas(int dolgalkid, DateTime datum, int kod, ref string hiba, ref string uzenet)
        {
            try
            {
                List<Szfej> fejek = ValtozasAltalBefolyasoltSzamfejtek(dolgalkid, datum);
                foreach (Szfej f in fejek) f.fej_hibasszamfejt = (short)kod;
                Ceg.SaveChanges();
                uzenet = string.Join(", ", fejek.Select(f => f.fej_datum.ToString("yyyy.MM.dd")));
                return true;
            }
            catch (Exception ex)
            {
                hiba = TorzsHibaSzoveg(ex);
                TorzsVisszavon(Ceg);
                return false;
            }
        }

        /// <summary>A következő korrekciós verzió száma: 1, ha a számfejtésnek még nincs előzménye.</summary>
        public int UjSzamfejtesKorrekcioVerzio(int dolgalkid, DateTime fejdatum)
        {
            int? max = Ceg.Szfej_elozo.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdatum).Select(r => (int?)r.verzio).Max();
            return (max ?? 0) + 1;
        }

        /// <summary>
        /// Eltárolja a számfejtés fejét és sorait az előzmény táblákba a megadott verzióval, az
        /// önellenőrzés dátumával és indoklásával; a korrekció ezután az élő számfejtésen folyik.
        /// </summary>
        public bool SzamfejtKorrekcio(int dolgalkid, DateTime fejdatum, int verzio, DateTime onelldat, string onellmegj)
        {
            try
            {
                Szfej f = Ceg.Szfejs.FirstOrDefault(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdatum);
                if (f == null) return false;
                Ceg.Szfej_elozo.AddObject(new Szfej_elozo()
                {
                    dolg_alk_id = f.dolg_alk_id, fej_datum = f.fej_datum, verzio = verzio, feor_kod = f.feor_kod, szerv_kod = f.szerv_kod, berez_kod = f.berez_kod,
                    alk_azon = f.alk_azon, fej_szamfejt = f.fej_szamfejt, fej_szdatum = f.fej_szdatum, fej_kezi = f.fej_kezi, fej_lastupdate = f.fej_lastupdate,
                    fej_hibasszamfejt = f.fej_hibasszamfejt, elsz_kezd = f.elsz_kezd, elsz_veg = f.elsz_veg, attoltott = f.attoltott, onelldat = onelldat, onellmegj = onellmegj
                });
                foreach (Szamsor s in Ceg.Szamsors.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdatum).ToList())
                {
                    Ceg.Szamsor_elozo.AddObject(new Szamsor_elozo() { dolg_alk_id = s.dolg_alk_id, fej_datum = s.fej_datum, verzio = verzio, jogcimkod = s.jogcimkod, ertek = s.ertek });
                }
                Ceg.SaveChanges();
                return true;
            }
            catch (Exception)
            {
                TorzsVisszavon(Ceg);
                return false;
            }
        }

        /// <summary>Van-e a számfejtés dátumára törvényes naptár a közös adatbázisban.</summary>
        public bool TorvenyesNaptarLetezik(int ev, int honap) { return Kozos.Naptar.Any(n => n.datum.Year == ev && n.datum.Month == honap); }

        /// <summary>A számfejtés dátumán érvényes devizaárfolyamok.</summary>
        public List<DevizaArfolyam> Getarfolyamok(DateTime fejdatum)
        {
            return Ceg.BSzfejArfolyams.Where(r => r.fej_datum == fejdatum).ToList().Select(r => new DevizaArfolyam() { DevrovNev = r.devrovnev, devertk = r.devertk }).ToList();
        }

        #endregion

        #region Szabadság, lakhatás

        public Szab GetSzabadsagRecord(int dolgalkid, int ev, string szabtipazon) { return Ceg.Szabs.FirstOrDefault(r => r.dolg_alk_id == dolgalkid && r.ev == ev && r.szabtip_azon == szabtipazon); }

        /// <summary>A tárolt szabadság napjainak száma (0, ha nincs ilyen rekord).</summary>
        public short SzabadsagNapSzamol(int dolgalkid, int ev, string szabtipazon)
        {
            Szab sz = GetSzabadsagRecord(dolgalkid, ev, szabtipazon);
            return (sz == null || sz.szab_nap == null) ? (short)0 : sz.szab_nap.Value;
        }

        /// <summary>Törölhető-e a lakhatási támogatás: nem hivatkozik rá számfejtés.</summary>
        public bool LakhatasTorolheto(int lakhatasazon) { return !Ceg.SzfejLakhatas.Any(r => r.lakhatas_azon == lakhatasazon); }

        /// <summary>Törölhető-e a lakhatási támogatás egy évi bontása: az évben nem hivatkozik rá számfejtés.</summary>
        public bool LakhatasBontasTorolheto(int lakhatasazon, int ev) { return !Ceg.SzfejLakhatas.Any(r => r.lakhatas_azon == lakhatasazon && r.fej_datum != null && r.fej_datum.Value.Year == ev); }

        /// <summary>Törli a lakhatási támogatást az évi bontásaival együtt.</summary>
        public bool LakhatasTorol(int lakhatasazon, ref string uzenet)
        {
            try
            {
                foreach (LakhatasBonta b in Ceg.LakhatasBontas.Where(r => r.lakhatas_azon == lakhatasazon).ToList()) Ceg.LakhatasBontas.DeleteObject(b);
                foreach (Lakhata l in Ceg.Lakhatas.Where(r => r.lakhatas_azon == lakhatasazon).ToList()) Ceg.Lakhatas.DeleteObject(l);
                Ceg.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                uzenet = TorzsHibaSzoveg(ex);
                TorzsVisszavon(Ceg);
                return false;
            }
        }

        #endregion

        #region Listák egy dolgozóhoz / alkalmazási módhoz

        public List<Hozzat> GetHozzatartozoForDolg(int dolgkod) { return Ceg.Hozzats.Where(r => r.dolg_kod == dolgkod).OrderBy(r => r.hozzat_azon).ToList(); }
        public List<Hozzat> GetHozzatartozoForDolg(int dolgkod, short tipus) { return Ceg.Hozzats.Where(r => r.dolg_kod == dolgkod && r.hozzat_tipus == tipus).OrderBy(r => r.hozzat_azon).ToList(); }
        public List<DolgIskVeg> GetIkskvegForDolg(int dolgkod) { return Ceg.DolgIskVeg.Where(r => r.dolg_kod == dolgkod).OrderBy(r => r.erv_kezd).ToList(); }
        public List<DolgLetilt> GetLetiltForDolg(int dolgkod) { return Ceg.DolgLetilts.Where(r => r.dolg_kod == dolgkod).OrderBy(r => r.dletilt_prior).ThenBy(r => r.dletilt_azon).ToList(); }
        public List<DolgLetiltFelbont> GetLetiltFelbontForDolgLetilt(int dolgkod, int dletiltazon) { return Ceg.DolgLetiltFelbonts.Where(r => r.dolg_kod == dolgkod && r.dletilt_azon == dletiltazon).OrderBy(r => r.dlfelbont_sorrend).ToList(); }
        public List<Nyilatk25> GetNyilatk25ForDolg(int dolgkod) { return Ceg.Nyilatk25.Where(r => r.dolg_kod == dolgkod).OrderBy(r => r.nyilatk_tol).ToList(); }
        public List<Dolgonkent> GetOnkentesForDolg(int dolgkod) { return Ceg.Dolgonkents.Where(r => r.dolg_kod == dolgkod).OrderBy(r => r.donkont_tol).ToList(); }
        public List<Szulo30Kedv> GetSzulo30KedvForDolg(int dolgkod) { return Ceg.Szulo30Kedv.Where(r => r.dolg_kod == dolgkod).OrderBy(r => r.szkedv_tol).ToList(); }
        public List<Szab> GetEvesSzabadsagForDolgAlk(int dolgalkid, int ev) { return Ceg.Szabs.Where(r => r.dolg_alk_id == dolgalkid && r.ev == ev).OrderBy(r => r.szabtip_azon).ToList(); }
        public List<Koltsterit> GetKoltsteritForDolgAlk(int dolgalkid) { return Ceg.Koltsterits.Where(r => r.dolg_alk_id == dolgalkid).OrderBy(r => r.kezd_dat).ToList(); }
        public List<DolgAlkMegj> GetMegjegyzesForDolgAlk(int dolgalkid) { return Ceg.DolgAlkMegjs.Where(r => r.dolg_alk_id == dolgalkid).OrderBy(r => r.megj_datum).ToList(); }
        public List<Bmegj> GetMegjegyzesForJogcim(int dolgalkid, string jogcimkod) { return Ceg.Bmegjs.Where(r => r.dolg_alk_id == dolgalkid && r.jogcimkod == jogcimkod).OrderBy(r => r.fej_datum).ToList(); }
        public List<MfelbElokesz> GetMfelbElokeszForDolgAlk(int dolgalkid) { return Ceg.MfelbElokeszs.Where(r => r.dolg_alk_id == dolgalkid).OrderBy(r => r.m_kod).ToList(); }
        public List<Mfelb> GetMfelbForSzamfejt(int dolgalkid, DateTime fejdat) { return Ceg.Mfelbs.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdat).OrderBy(r => r.m_kod).ToList(); }
        public List<Mteremt> GetMteremtForDolgAlk(int dolgalkid) { return Ceg.Mteremts.Where(r => r.dolg_alk_id == dolgalkid).OrderBy(r => r.mt_naptol).ToList(); }
        public List<MunkVegHely> GetMunkVegHelyForDolgAlk(int dolgalkid) { return Ceg.MunkVegHelies.Where(r => r.dolg_alk_id == dolgalkid).OrderBy(r => r.erv_kezd).ToList(); }
        public List<DolgAlkMunkakor> GetMunkakorForDolgAlk(int dolgalkid) { return Ceg.DolgAlkMunkakor.Where(r => r.dolg_alk_id == dolgalkid).OrderBy(r => r.kezd_dat).ToList(); }
        public List<Tartosalla> GetTartosallForDolgAlk(int dolgalkid) { return Ceg.Tartosallas.Where(r => r.dolg_alk_id == dolgalkid).OrderBy(r => r.tall_naptol).ToList(); }
        public List<Tartostav> GetTartostavForDolgAlk(int dolgalkid) { return Ceg.Tartostavs.Where(r => r.dolg_alk_id == dolgalkid).OrderBy(r => r.ttav_naptol).ToList(); }
        public List<Tamtanf> GetTamTanfForBertam(int bertamid) { return Ceg.Tamtanfs.Where(r => r.btam_id == bertamid).OrderBy(r => r.tanf_naptol).ToList(); }
        public List<Szfej> GetSzfejForDolgAlk(int dolgalkid, int ev) { return Ceg.Szfejs.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum.Year == ev).OrderBy(r => r.fej_datum).ToList(); }
        public List<SzfejLakhata> GetSzfejLakhatasForSzamfejt(int dolgalkid, DateTime fejdatum) { return Ceg.SzfejLakhatas.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdatum).ToList(); }
        public List<Szfej_elozo> GetElozmenyForSzamfejt(int dolgalkid, DateTime fejdat) { return Ceg.Szfej_elozo.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdat).OrderBy(r => r.verzio).ToList(); }
        public List<Szamsor> GetSzamsorAktualis(int dolgalkid, DateTime fejdat) { return Ceg.Szamsors.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdat).OrderBy(r => r.jogcimkod).ToList(); }
        public List<Szamsor_elozo> GetSzamsorElozo(int dolgalkid, DateTime fejdat, int verzio) { return Ceg.Szamsor_elozo.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdat && r.verzio == verzio).OrderBy(r => r.jogcimkod).ToList(); }
        public List<EUOra> GetEUOraForDolgAlk(int dolgalkid, DateTime kezd, DateTime vege) { return Ceg.EUOras.Where(r => r.dolg_alk_id == dolgalkid && r.eu_datum >= kezd && r.eu_datum <= vege).OrderBy(r => r.eu_datum).ToList(); }
        public List<UJEUOra> GetUJEUOraForDolgAlk(int dolgalkid, DateTime kezd, DateTime vege) { return Ceg.UJEUOras.Where(r => r.dolg_alk_id == dolgalkid && r.eu_datum >= kezd && r.eu_datum <= vege).OrderBy(r => r.eu_datum).ToList(); }

        /// <summary>
        /// Azok a munkaidőkeret-időszakok, amelyek az adott évbe esnek és amelyekben az alkalmazási
        /// módnak munkaidőkerete (DaIdokeret) van.
        /// </summary>
        public List<Idokeret> GetIdokeretIdoszakokEvbenForDolgAlk(int dolgalkid, int ev)
        {
            DateTime evkezd = new DateTime(ev, 1, 1), evveg = new DateTime(ev, 12, 31);
            List<DaIdokeret> dakeretek = Ceg.DaIdokerets.Where(d => d.dolg_alk_id == dolgalkid && d.keretkezd <= evveg && (d.keretveg == null || d.keretveg >= evkezd)).ToList();
            return Ceg.Idokerets.Where(k => k.keretkezd <= evveg && k.keretveg >= evkezd).OrderBy(k => k.keretkezd).ToList()
                .Where(k => dakeretek.Any(d => d.keretkezd <= k.keretveg && (d.keretveg == null || d.keretveg >= k.keretkezd))).ToList();
        }

        #endregion
    }
}
