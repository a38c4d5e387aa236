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
        /// <summary>Új hozzátartozónál, ha a hívó nem adott azonosítót (az import a fájlbelit adja), a legnagyobb utánit kapja.</summary>
        public bool HozzatartozoMuv(Hozzat rec, int muv, ref string hiba)
        {
            if (muv == 0 && rec.hozzat_azon == 0) rec.hozzat_azon = Ceg.Hozzats.Select(r => r.hozzat_azon).DefaultIfEmpty(0).Max() + 1;
            return TorzsMuv(Ceg.Hozzats, rec, muv, ref hiba);
        }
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

        /// <summary>Van-e az alkalmazási módnak a hónapban (keretes: 0 kereten kívüli, 1 munkaidőkeretes) időadata.</summary>
        public bool IdoadatExist(int dolgalkid, int ev, int honap, int keretes)
        {
            return IdoadatKeretSzerint(Ceg.Idoadats.Where(r => r.dolg_alk_id == dolgalkid && r.datum.Year == ev && r.datum.Month == honap), keretes).Any();
        }

        /// <summary>Van-e az alkalmazási módnak a két dátum közé eső (keretes szerinti) időadata.</summary>
        public bool IdoadatExist(int dolgalkid, DateTime kezd, DateTime? veg, int keretes)
        {
            return IdoadatKeretSzerint(Ceg.Idoadats.Where(r => r.dolg_alk_id == dolgalkid && r.datum >= kezd && (veg == null || r.datum <= veg)), keretes).Any();
        }

        /// <summary>Van-e a hónapban bárkinek (keretes szerinti) időadata.</summary>
        public bool IdoadatExist(int ev, int honap, int keretes)
        {
            return IdoadatKeretSzerint(Ceg.Idoadats.Where(r => r.datum.Year == ev && r.datum.Month == honap), keretes).Any();
        }

        /// <summary>
        /// Van-e a hónapban időadat, de nem minden napjára: a hónap részben rögzített.
        /// </summary>
        public bool IdoadatExistNemTeljes(int dolgalkid, int ev, int honap, int keretes)
        {
            int napok = IdoadatKeretSzerint(Ceg.Idoadats.Where(r => r.dolg_alk_id == dolgalkid && r.datum.Year == ev && r.datum.Month == honap), keretes).Count();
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
        /// Létrehozza az alkalmazási mód hónapjának még hiányzó napi időadatait a törvényes naptár
        /// szerint: a munkanapokon (naptipus 0) a heti óraszám ötöde a terv és a tény, a többi napon
        /// nulla. A már rögzített napok (kulcs: dolg_alk_id, datum) maradnak.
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
                List<DateTime> meglevok = Ceg.Idoadats.Where(r => r.dolg_alk_id == dolgalkid && r.datum >= kezd && r.datum <= veg).Select(r => r.datum).ToList();
                foreach (Naptar n in naptar)
                {
                    if (meglevok.Contains(n.datum)) continue;
                    decimal ora = n.naptipus == 0 ? napiora : 0m;
                    Ceg.Idoadats.AddObject(new Idoadat() { dolg_alk_id = dolgalkid, datum = n.datum, idotipus = (short)keretes, tervfajta = n.naptipus, tervora = ora, tenyfajta = n.naptipus, tenyora = ora });
                }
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
                UndoPending(Ceg);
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
                UndoPending(Ceg);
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
                UndoPending(Ceg);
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
                UndoPending(Ceg);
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
                UndoPending(Ceg);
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
                UndoPending(Ceg);
                return false;
            }
        }

        #endregion

        #region Változás által érintett számfejtések és időadatok

        /// <summary>Az alkalmazási mód azon számfejtései, amelyek elszámolási időszaka érinti a [kezd, veg] időszakot (veg null: nyitott).</summary>
        private List<Szfej> SzfejekIdoszakban(int dolgalkid, DateTime kezd, DateTime? veg)
        {
            return Ceg.Szfejs.Where(r => r.dolg_alk_id == dolgalkid
                && (veg == null || (r.elsz_kezd ?? r.fej_datum) <= veg)
                && (r.elsz_veg ?? r.fej_datum) >= kezd).OrderBy(r => r.fej_datum).ToList();
        }

        /// <summary>Az alkalmazási mód első, a [kezd, veg] időszakba eső időadatának dátuma.</summary>
        private DateTime? ElsoIdoadatIdoszakban(int dolgalkid, DateTime kezd, DateTime? veg)
        {
            return Ceg.Idoadats.Where(r => r.dolg_alk_id == dolgalkid && r.datum >= kezd && (veg == null || r.datum <= veg)).Select(r => (DateTime?)r.datum).Min();
        }

        private static DateTime? Korabbi(DateTime? a, DateTime? b) { return a == null ? b : (b == null || a <= b ? a : b); }

        private List<Szfej> SzfejekKetIdoszakban(int dolgalkid, DateTime kezd1, DateTime? veg1, DateTime kezd2, DateTime? veg2)
        {
            return SzfejekIdoszakban(dolgalkid, kezd1, veg1).Union(SzfejekIdoszakban(dolgalkid, kezd2, veg2)).OrderBy(r => r.fej_datum).ToList();
        }

        public List<Szfej> VanSzfejTartosTavhoz(Tartostav rec) { return SzfejekIdoszakban(rec.dolg_alk_id, rec.ttav_naptol, rec.ttav_napig); }
        public List<Szfej> VanSzfejTartosTavhoz(Tartostav regi, Tartostav rec) { return SzfejekKetIdoszakban(rec.dolg_alk_id, regi.ttav_naptol, regi.ttav_napig, rec.ttav_naptol, rec.ttav_napig); }
        public DateTime? VanIdoadatTartosTavhoz(Tartostav rec) { return ElsoIdoadatIdoszakban(rec.dolg_alk_id, rec.ttav_naptol, rec.ttav_napig); }
        public DateTime? VanIdoadatTartosTavhoz(Tartostav regi, Tartostav rec) { return Korabbi(ElsoIdoadatIdoszakban(rec.dolg_alk_id, regi.ttav_naptol, regi.ttav_napig), ElsoIdoadatIdoszakban(rec.dolg_alk_id, rec.ttav_naptol, rec.ttav_napig)); }
        public List<Szfej> VanSzfejTartosAllashoz(Tartosalla rec) { return SzfejekIdoszakban(rec.dolg_alk_id, rec.tall_naptol, rec.tall_napig); }
        public List<Szfej> VanSzfejTartosAllashoz(Tartosalla regi, Tartosalla rec) { return SzfejekKetIdoszakban(rec.dolg_alk_id, regi.tall_naptol, regi.tall_napig, rec.tall_naptol, rec.tall_napig); }
        public DateTime? VanIdoadatTartosallashoz(Tartosalla rec) { return ElsoIdoadatIdoszakban(rec.dolg_alk_id, rec.tall_naptol, rec.tall_napig); }
        public DateTime? VanIdoadatTartosAllashoz(Tartosalla regi, Tartosalla rec) { return Korabbi(ElsoIdoadatIdoszakban(rec.dolg_alk_id, regi.tall_naptol, regi.tall_napig), ElsoIdoadatIdoszakban(rec.dolg_alk_id, rec.tall_naptol, rec.tall_napig)); }

        /// <summary>A lakhatási támogatás régi és új évi bontásának évébe eső számfejtések.</summary>
        public List<Szfej> VanSzfejLakhatasihoz(LakhatasBonta regi, LakhatasBonta rec)
        {
            List<Szfej> l = SzfejekIdoszakban(rec.dolg_alk_id, new DateTime(rec.ev, 1, 1), new DateTime(rec.ev, 12, 31));
            if (regi != null && (regi.ev != rec.ev || regi.dolg_alk_id != rec.dolg_alk_id))
                l = l.Union(SzfejekIdoszakban(regi.dolg_alk_id, new DateTime(regi.ev, 1, 1), new DateTime(regi.ev, 12, 31))).OrderBy(r => r.fej_datum).ToList();
            return l;
        }

        /// <summary>A dolgozó alkalmazási módjainak a korlátozás időszakát érintő számfejtései.</summary>
        public List<Szfej> VanSzfejLetiltKorlathoz(DolgLetiltKorlat rec)
        {
            List<int> dolgalkok = Ceg.Dolgalks.Where(d => d.dolg_kod == rec.dolg_kod).Select(d => d.dolg_alk_id).ToList();
            return dolgalkok.SelectMany(id => SzfejekIdoszakban(id, rec.dlkorlat_kezd, rec.dlkorlat_veg)).OrderBy(r => r.fej_datum).ToList();
        }

        #endregion

        #region Bérek, normatíva, letiltás típusok, lakhatás, előkészítés

        /// <summary>A dátumkor érvényes (legutóbb kezdődött) besorolási bér, ha a típusa (0 havi alapbér, 1 óradíj) a kért; 0, ha nincs.</summary>
        private decimal ErvenyesBesber(int dolgalkid, DateTime datum, short tipus)
        {
            Besber b = Ceg.Besbers.Where(r => r.dolg_alk_id == dolgalkid && r.kezd_dat <= datum).OrderByDescending(r => r.kezd_dat).FirstOrDefault();
            return (b == null || b.ber == null || b.tipus != tipus) ? 0m : b.ber.Value;
        }

        /// <summary>A havibéres (A, Q) alkalmazás dátumkor érvényes besorolási bére (tipus 0); 0, ha nincs.</summary>
        public decimal GetHaviber(int dolgalkid, DateTime datum) { return ErvenyesBesber(dolgalkid, datum, 0); }

        /// <summary>Az órabéres (B) alkalmazás dátumkor érvényes óradíja (tipus 1); 0, ha nincs.</summary>
        public decimal GetOraber(int dolgalkid, DateTime datum) { return ErvenyesBesber(dolgalkid, datum, 1); }

        /// <summary>Van-e az elszámolási időszak kezdetekor érvényes napi normatíva.</summary>
        public bool NormativaRendben(int dolgalkid, DateTime elszkezd) { return Ceg.Normativas.Any(r => r.dolg_alk_id == dolgalkid && r.kezd_dat <= elszkezd && r.normativa != null); }

        public LetiltTipus GetLetiltTipus(int kod) { return Kozos.LetiltTipus.FirstOrDefault(r => r.letilt_kod == kod); }
        public int LetiltTipusKod(string nev) { return Kozos.LetiltTipus.Where(r => r.letilt_nev == nev).Select(r => r.letilt_kod).FirstOrDefault(); }

        /// <summary>A letiltás felbontásainak jogosultjai (név, cím, számla, közlemény).</summary>
        public List<LetiltJogosultAdat> GetLetiltFelbontJogosulForDolgLetilt(int dolgkod, int dletiltazon)
        {
            return GetLetiltFelbontForDolgLetilt(dolgkod, dletiltazon).Where(f => !string.IsNullOrWhiteSpace(f.dlfelbont_jogosult)).Select(f => new LetiltJogosultAdat()
            {
                JogosultNev = f.dlfelbont_jogosult,
                JogosultCim = string.IsNullOrWhiteSpace(f.dlfelbont_cim) ? null : CimXmlbol(f.dlfelbont_cim),
                JogosultSzamla = f.dlfelbont_jogszamla,
                JogosultKozlemeny = f.dlfelbont_kozl,
                JogosultNevKozlemeny = f.dlfelbont_jogosult + " - " + f.dlfelbont_kozl
            }).ToList();
        }

        /// <summary>Beleesik-e a dátum a dolgozó egy másik (más azonosítójú) 30 év alatti anyák kedvezménye időszakába.</summary>
        public bool Szulo30KedvIntben(int dolgkod, int szkedvazon, DateTime datum)
        {
            return Ceg.Szulo30Kedv.Any(r => r.dolg_kod == dolgkod && r.szkedv_azon != szkedvazon && r.szkedv_tol <= datum && (r.szkedv_ig == null || r.szkedv_ig >= datum));
        }

        public string LakhatasAdatXmlbe(lakhatasadat adat) { return ParamXmlbe(adat); }

        /// <summary>A lakhatási támogatás tárolása; új rekordnál a következő lakhatas_azon-t kapja, amit lakhatasazon visszaad.</summary>
        public bool LakhatasMuv(Lakhata rec, int muv, ref int lakhatasazon, ref string hiba)
        {
            if (muv == 0 && rec.lakhatas_azon == 0)
                rec.lakhatas_azon = Ceg.Lakhatas.Select(r => (int?)r.lakhatas_azon).Max().GetValueOrDefault() + 1;
            bool ok = TorzsMuv(Ceg.Lakhatas, rec, muv, ref hiba);
            if (ok) lakhatasazon = rec.lakhatas_azon;
            return ok;
        }

        /// <summary>Az év számfejtés-előkészítési dátumai (dátumra szóló előkészítések).</summary>
        public List<DateTime> GetallElokeszitDat(int ev) { return Ceg.SzelokeszitDatumras.Where(r => r.fej_datum.Year == ev).Select(r => r.fej_datum).Distinct().OrderBy(d => d).ToList(); }
        public List<DateTime> GetallElokeszitDatForDolgalk(int ev, int dolgalkid) { return Ceg.SzelokeszitDatumras.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum.Year == ev).Select(r => r.fej_datum).Distinct().OrderBy(d => d).ToList(); }

        #endregion

        #region Nyugdíj, szüneteltetés, pótlék jogcímek, egyéb változók, munkaszámos felbontás

        /// <summary>A dolgozó nyugdíjas törzsszámának tárolása (üres szöveg törli).</summary>
        public bool NyugTorzsSzamTarol(int dolgkod, string nytorzsszam, ref string hiba)
        {
            try
            {
                Dolgozo d = Ceg.Dolgozoes.FirstOrDefault(r => r.dolg_kod == dolgkod);
                if (d == null)
                {
                    hiba = "A dolgozó nem található!";
                    return false;
                }
                d.nytorzsszam = nytorzsszam;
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

        /// <summary>
        /// A cég tevékenységének szüneteltetése (BcegTevSzunet) összhangban van-e az időadatokkal az
        /// időszakban: a szüneteltetés napjain a tényleges kiesőidő kódja "51", más napokon nem.
        /// </summary>
        public bool SzuneteltetesRendben(int dolgalkid, DateTime kezd, DateTime veg)
        {
            List<BcegTevSzunet> szunetek = Ceg.BcegTevSzunets.Where(r => r.szunet_tol <= veg && (r.szunet_ig == null || r.szunet_ig >= kezd)).ToList();
            List<Idoadat> napok = Ceg.Idoadats.Where(r => r.dolg_alk_id == dolgalkid && r.datum >= kezd && r.datum <= veg).ToList();
            foreach (Idoadat n in napok)
            {
                bool szunetel = szunetek.Any(r => r.szunet_tol <= n.datum && (r.szunet_ig == null || r.szunet_ig >= n.datum));
                if (szunetel != (n.tenytbkod == "51")) return false;
            }
            return true;
        }

        /// <summary>Az év kijelölt (kodok) pótlék jogcímei.</summary>
        public List<Jogcim> GetKivalPotlekJogcims(int ev, List<string> kodok)
        {
            return Kozos.Jogcim.Where(j => j.ev == ev && kodok.Contains(j.jogcimkod)).OrderBy(j => j.jogsorrend).ToList();
        }

        /// <summary>Az év többi (nem kijelölt) jogcíme, amelyből pótlék választható.</summary>
        public List<Jogcim> GetNemKivalPotlekJogcims(int ev, List<string> kodok)
        {
            return Kozos.Jogcim.Where(j => j.ev == ev && !kodok.Contains(j.jogcimkod)).OrderBy(j => j.jogsorrend).ToList();
        }

        /// <summary>Az év egyéb változói (EgyebValt XML) közül a megnevezett értéke; 0, ha nincs.</summary>
        public double GetEgyebvaltErtek(int ev, string nev)
        {
            EgyebValt ev_valt = Kozos.EgyebValt.FirstOrDefault(r => r.ev == ev);
            if (ev_valt == null || string.IsNullOrWhiteSpace(ev_valt.valtozok)) return 0;
            List<EgyebValtAdat> lista = EgyebValtParameterXmlbol(ev_valt.valtozok);
            EgyebValtAdat adat = lista == null ? null : lista.FirstOrDefault(a => a.ValtNev == nev);
            return adat == null ? 0 : adat.ValtErtek;
        }

        /// <summary>Az egyéb változó dátumkor érvényes értéke (UjEValtErv); 0, ha nincs.</summary>
        public double GetUjEgyebvaltErtek(DateTime datum, string vnev)
        {
            decimal? ertek = Kozos.UjEValtErv.Where(r => r.vnev == vnev && r.erv_tol <= datum).OrderByDescending(r => r.erv_tol).Select(r => r.ertek).FirstOrDefault();
            return ertek.HasValue ? (double)ertek.Value : 0;
        }

        /// <summary>A minimálbér (MB) a dátumkor: 2021 előtt az év értéke, ahogy a BesorolasiBerPopup olvassa; 0, ha nincs.</summary>
        public double Minimalber(DateTime datum)
        {
            return datum.Year < 2021 ? GetEgyebvaltErtek(datum.Year, "MB") : GetUjEgyebvaltErtek(datum, "MB");
        }

        /// <summary>
        /// Az alkalmazási mód munkaszámos felbontás-előkészítését (MfelbElokesz) a számfejtés
        /// dátumára áttölti (Mfelb); a dátum korábbi felbontása helyére kerül.
        /// </summary>
        public bool MfelbElokeszForDolgAlkToMfelb(int dolgalkid, DateTime fejdatum, out string hiba)
        {
            hiba = string.Empty;
            try
            {
                List<MfelbElokesz> elokesz = Ceg.MfelbElokeszs.Where(r => r.dolg_alk_id == dolgalkid).ToList();
                if (elokesz.Count == 0) return true;
                foreach (Mfelb m in Ceg.Mfelbs.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdatum).ToList()) Ceg.Mfelbs.DeleteObject(m);
                foreach (MfelbElokesz e in elokesz)
                    Ceg.Mfelbs.AddObject(new Mfelb() { dolg_alk_id = dolgalkid, fej_datum = fejdatum, m_kod = e.m_kod, Felbont_ertek = e.felbont_ertek, felbont_szaz = e.felbont_szaz });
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

        /// <summary>
        /// Összeg szerint rögzített munkaszámos felbontásnál a százalékokat az összegekből
        /// újraszámolja, hogy a számfejtés felbontása összegben és arányban is egyezzen.
        /// </summary>
        public bool MfelbontAtszamol(int dolgalkid, DateTime fejdatum, out string hiba)
        {
            hiba = string.Empty;
            try
            {
                List<Mfelb> sorok = Ceg.Mfelbs.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdatum).ToList();
                decimal osszes = sorok.Sum(r => r.Felbont_ertek ?? 0m);
                if (osszes == 0m) return true;
                foreach (Mfelb m in sorok) m.felbont_szaz = Math.Round((m.Felbont_ertek ?? 0m) / osszes * 100m, 2);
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

        #endregion

        #region Csoportos műveletek, importok, e-mail címzettek, számfejtő lap fülei

        /// <summary>
        /// A számfejtés dátumán már meglévő számfejtések alkalmazásai csoportos újraszámoláshoz;
        /// dolgalkszures: 0 és 4 mind, 1 a kijelölt alkalmazások, 2 és 3 a kijelölt szervezeti egységek.
        /// </summary>
        public List<SzamfejtSegedAdat> SzamfejtesFejekCsoportosUjraSzamolashoz(DateTime szamfejtdat, DateTime elszkezd, DateTime elszveg, short dolgalkszures, List<int> kijeloltdolgalkidk, List<int> kijeloltszervek)
        {
            HashSet<int> szamfejtett = new HashSet<int>(Ceg.Szfejs.Where(f => f.fej_datum == szamfejtdat).Select(f => f.dolg_alk_id).ToList());
            List<SzamfejtSegedAdat> lista = SegedAdatok(elszkezd, elszveg).Where(s => szamfejtett.Contains(s.DolgAlkID)
                && (dolgalkszures != 1 || (kijeloltdolgalkidk != null && kijeloltdolgalkidk.Contains(s.DolgAlkID)))
                && ((dolgalkszures != 2 && dolgalkszures != 3) || (kijeloltszervek != null && s.SzervKod.HasValue && kijeloltszervek.Contains(s.SzervKod.Value)))).ToList();
            foreach (SzamfejtSegedAdat s in lista)
            {
                Szfej f = GetSzfej(s.DolgAlkID, szamfejtdat);
                s.Szamfejtdat = szamfejtdat;
                s.ElszKezd = f != null && f.elsz_kezd.HasValue ? f.elsz_kezd : elszkezd;
                s.ElszVeg = f != null && f.elsz_veg.HasValue ? f.elsz_veg : elszveg;
            }
            return lista;
        }

        /// <summary>A hónapban érvényes alkalmazások az egyedi (táblázatos) időadat-importhoz.</summary>
        public List<EgyediIdoadatImportSeged> GetDolgalksForEgyediImport(int ev, int honap)
        {
            DateTime tol = new DateTime(ev, honap, 1);
            return SegedAdatok(tol, tol.AddMonths(1).AddDays(-1)).Select(s => new EgyediIdoadatImportSeged()
            {
                DolgKod = s.DolgKod, DolgAlkId = s.DolgAlkID, DolgNev = s.DolgNev, Adoazon = s.Adoszam, AlkKapcs = s.AlkKapcs, AlkAzon = s.AlkAzon,
                Hetiora = s.Hetiora, Keretes = s.Keretes, BelepDat = s.BelepDat, KilepDat = s.KilepDat
            }).ToList();
        }

        /// <summary>Az alkalmazás hónapra érvényes beosztásainak (DolgAlkBeoszta) naptári napjai.</summary>
        public List<BeosztasNaptar> GetDolgalkBeosztasNaptarForMonth(int dolgalkid, int ev, int honap)
        {
            DateTime tol = new DateTime(ev, honap, 1), ig = tol.AddMonths(1).AddDays(-1);
            List<DolgAlkBeoszta> beosztasok = Ceg.DolgAlkBeosztas.Where(b => b.dolg_alk_id == dolgalkid && b.datumtol <= ig && (b.datumig == null || b.datumig >= tol)).ToList();
            List<int> azonok = beosztasok.Select(b => b.beosztas_azon).Distinct().ToList();
            return Ceg.BeosztasNaptars.Where(n => azonok.Contains(n.beosztas_azon) && n.datum >= tol && n.datum <= ig).ToList()
                .Where(n => beosztasok.Any(b => b.beosztas_azon == n.beosztas_azon && b.datumtol <= n.datum && (b.datumig == null || b.datumig >= n.datum)))
                .OrderBy(n => n.datum).ToList();
        }

        /// <summary>Az időadat import akkor használható, ha a cégnek van munkaidő-beosztása.</summary>
        public bool IdoImportEnable() { return Ceg.Beosztas.Any(); }

        /// <summary>Az egyedi időadat import akkor használható, ha van beosztáshoz rendelt alkalmazás.</summary>
        public bool IdoEgyediImportEnable() { return Ceg.DolgAlkBeosztas.Any(); }

        /// <summary>A kijelölt dolgozók e-mail címzettként (CimzettTipus 0); a küldés engedélye és a jelszó a dolgozó egyéb adataiból.</summary>
        public List<EmailCimzettAdat> GetKijeloltDolgozokForEmail(List<int> dolgkodok)
        {
            List<EmailCimzettAdat> lista = new List<EmailCimzettAdat>();
            foreach (Dolgozo d in Ceg.Dolgozoes.Where(r => dolgkodok.Contains(r.dolg_kod)).ToList())
            {
                dolgegyebtipus egyeb = DolgEgyedAdatXmlbol(d.dolg_egyeb);
                lista.Add(new EmailCimzettAdat()
                {
                    CimzettTipus = 0,
                    CimzettId = d.dolg_kod,
                    CimzettNev = DolgNev(d),
                    CimzettEmail = d.email ?? string.Empty,
                    CimzettKod = egyeb != null ? egyeb.MailKod : string.Empty,
                    KellEmail = egyeb != null && egyeb.ListakMailben == 1,
                    DolgEgyeb = d.dolg_egyeb ?? string.Empty,
                    Adoazon = d.adoszam ?? string.Empty
                });
            }
            return lista.OrderBy(c => c.CimzettNev).ToList();
        }

        /// <summary>
        /// A számfejtő lap látható fülei: az alkalmazási mód évi paraméterezett jogcímeinek
        /// számfejtő fül (szamfejtful) kódjai.
        /// </summary>
        public List<short> GetSzamfejtFulek(int ev, string alkazon)
        {
            List<string> kodok = Kozos.Parameter.Where(p => p.ev == ev && p.alk_kar == alkazon).Select(p => p.jogcimkod).Distinct().ToList();
            return Kozos.Jogcim.Where(j => j.ev == ev && kodok.Contains(j.jogcimkod) && j.szamfejtful != null).Select(j => j.szamfejtful.Value).Distinct().OrderBy(f => f).ToList();
        }

        #endregion

        #region Egyedi paraméterek

        // A jogcím paramétere három szinten állhat: az általános (közös Parameter tábla), az
        // alkalmazási módra szóló egyedi (EgyediParameter, amelyet alkalmazás nem hivatkoz) és a
        // dolgozó alkalmazására szóló egyedi (EgyediParameter, DolgalkParam kapcsolattal).

        private static Parameter ParameterEgyedibol(EgyediParameter e)
        {
            return new Parameter()
            {
                ev = e.ev, alk_kar = e.alk_kar, jogcimkod = e.jogcimkod, par_keplet = e.par_keplet, par_hmin = e.par_hmin, par_hminosszeg = e.par_hminosszeg,
                par_hmax = e.par_hmax, par_hmaxosszeg = e.par_hmaxosszeg, par_emax = e.par_emax, par_emaxosszeg = e.par_emaxosszeg
            };
        }

        private EgyediParameter DolgalkEgyediParametere(int dolgalkid, short ev, string alkkar, string jogcimkod)
        {
            List<int> azonok = Ceg.DolgalkParams.Where(p => p.dolg_alk_id == dolgalkid).Select(p => p.egyedipar_azon).ToList();
            return Ceg.EgyediParameter.FirstOrDefault(e => azonok.Contains(e.egyedipar_azon) && e.ev == ev && e.alk_kar == alkkar && e.jogcimkod == jogcimkod);
        }

        private EgyediParameter AlkalmazasEgyediParametere(short ev, string alkkar, string jogcimkod)
        {
            List<int> hivatkozott = Ceg.DolgalkParams.Select(p => p.egyedipar_azon).Distinct().ToList();
            return Ceg.EgyediParameter.FirstOrDefault(e => e.ev == ev && e.alk_kar == alkkar && e.jogcimkod == jogcimkod && !hivatkozott.Contains(e.egyedipar_azon));
        }

        /// <summary>
        /// A dolgozó alkalmazásának egyedi paramétere a jogcímhez (vanEgyedi = true), ha van;
        /// különben az általános paraméter (vanEgyedi = false).
        /// </summary>
        public Parameter GetEgyediParameter(int dolgalkid, DateTime fejdatum, string jogcimkod, string alkkar, ref bool vanEgyedi)
        {
            short ev = (short)fejdatum.Year;
            EgyediParameter e = dolgalkid == 0 ? null : DolgalkEgyediParametere(dolgalkid, ev, alkkar, jogcimkod);
            vanEgyedi = e != null;
            if (e != null) return ParameterEgyedibol(e);
            return Kozos.Parameter.FirstOrDefault(p => p.ev == ev && p.alk_kar == alkkar && p.jogcimkod == jogcimkod);
        }

        /// <summary>Az alkalmazási módra szóló egyedi paraméter azonosítója; 0, ha nincs.</summary>
        public int GetEgyediParAzonforAlk(DateTime fejdatum, string jogcimkod, string alkkar)
        {
            EgyediParameter e = AlkalmazasEgyediParametere((short)fejdatum.Year, alkkar, jogcimkod);
            return e == null ? 0 : e.egyedipar_azon;
        }

        /// <summary>
        /// A jogcím érvényes paramétere a kifejezés kibontásához: a dolgozói egyedi (par_valtoz 2),
        /// az alkalmazási módra szóló egyedi (1) vagy az általános (0); par_relid az egyedi
        /// paraméter azonosítója (0 az általánosnál).
        /// </summary>
        public Parameter GetEgyediParameterKibont(int dolgalkid, DateTime fejdatum, string jogcimkod, string alkkar, out short par_valtoz, out int par_relid)
        {
            short ev = (short)fejdatum.Year;
            string kod = jogcimkod == null ? null : jogcimkod.Trim();
            EgyediParameter e = DolgalkEgyediParametere(dolgalkid, ev, alkkar, kod);
            par_valtoz = 2;
            if (e == null)
            {
                e = AlkalmazasEgyediParametere(ev, alkkar, kod);
                par_valtoz = 1;
            }
            if (e != null)
            {
                par_relid = e.egyedipar_azon;
                return ParameterEgyedibol(e);
            }
            par_valtoz = 0;
            par_relid = 0;
            return Kozos.Parameter.FirstOrDefault(p => p.ev == ev && p.alk_kar == alkkar && p.jogcimkod == kod);
        }

        /// <summary>A rövid (4 karakternél rövidebb) kódcsoport tag jogcímei az alkalmazási mód évi paraméterei közül.</summary>
        public List<string> ParameterJogcimKibont(int ev, string alkkar, string csoport)
        {
            return Kozos.Parameter.Where(p => p.ev == ev && p.alk_kar == alkkar && p.jogcimkod.StartsWith(csoport) && p.jogcimkod.Length == 4)
                .Select(p => p.jogcimkod).Distinct().OrderBy(k => k).ToList();
        }

        #endregion

        #region Számfejtés sorai megjelenítéshez

        /// <summary>Az aktuális számfejtés sorai megjelenítéshez.</summary>
        public List<SzamsorMegjelAdat> GetSzamsorAktualis(int dolgalkid, DateTime fejdat)
        {
            Szfej fej = GetSzfej(dolgalkid, fejdat);
            var sorok = Ceg.Szamsors.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdat).ToList().Select(r => new KeyValuePair<string, decimal?>(r.jogcimkod, r.ertek));
            return SzamsorMegjelSorok(dolgalkid, fejdat, fej == null ? null : fej.alk_azon, sorok);
        }

        /// <summary>A számfejtés egy korábbi (korrekció előtti) verziójának sorai megjelenítéshez.</summary>
        public List<SzamsorMegjelAdat> GetSzamsorElozo(int dolgalkid, DateTime fejdat, int verzio)
        {
            Szfej_elozo fej = Ceg.Szfej_elozo.FirstOrDefault(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdat && r.verzio == verzio);
            var sorok = Ceg.Szamsor_elozo.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdat && r.verzio == verzio).ToList().Select(r => new KeyValuePair<string, decimal?>(r.jogcimkod, r.ertek));
            return SzamsorMegjelSorok(dolgalkid, fejdat, fej == null ? null : fej.alk_azon, sorok);
        }

        /// <summary>
        /// Számfejtési sorok (jogcímkód, érték) megjelenítési adatai: a jogcím évi adatai, a
        /// paraméter (egyedi, ha van), az éves és havi halmozott érték és a megjegyzés jelzője.
        /// </summary>
        private List<SzamsorMegjelAdat> SzamsorMegjelSorok(int dolgalkid, DateTime fejdat, string alkkar, IEnumerable<KeyValuePair<string, decimal?>> sorok)
        {
            short ev = (short)fejdat.Year;
            Dictionary<string, Jogcim> jogcimek = Kozos.Jogcim.Where(j => j.ev == ev).ToList().GroupBy(j => j.jogcimkod).ToDictionary(g => g.Key, g => g.First());
            DateTime evkezd = new DateTime(fejdat.Year, 1, 1), hokezd = new DateTime(fejdat.Year, fejdat.Month, 1);
            List<Szamsor> evben = Ceg.Szamsors.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum >= evkezd && r.fej_datum <= fejdat).ToList();
            HashSet<string> megjegyzett = new HashSet<string>(Ceg.Bmegjs.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdat).Select(r => r.jogcimkod).ToList());
            List<SzamsorMegjelAdat> lista = new List<SzamsorMegjelAdat>();
            foreach (KeyValuePair<string, decimal?> sor in sorok)
            {
                Jogcim j;
                jogcimek.TryGetValue(sor.Key, out j);
                bool vanEgyedi = false;
                Parameter par = alkkar == null ? null : GetEgyediParameter(dolgalkid, fejdat, sor.Key, alkkar, ref vanEgyedi);
                EgyediParameter egyedi = vanEgyedi ? DolgalkEgyediParametere(dolgalkid, ev, alkkar, sor.Key) : null;
                lista.Add(new SzamsorMegjelAdat()
                {
                    Jogcimkod = sor.Key, JogcimMegnev = j != null ? j.jogmegnev : string.Empty, JogSorrend = j != null ? j.jogsorrend : 0m,
                    FejDatum = fejdat, DolgAlkId = dolgalkid, AlkKar = alkkar, Ertek = (double)(sor.Value ?? 0m),
                    ParHmin = par != null ? par.par_hmin : null, ParHminOsszeg = par != null ? (double?)par.par_hminosszeg : null,
                    ParHmax = par != null ? par.par_hmax : null, ParHmaxOsszeg = par != null ? (double?)par.par_hmaxosszeg : null,
                    ParEmax = par != null ? par.par_emax : null, ParEmaxOsszeg = par != null ? (double?)par.par_emaxosszeg : null,
                    Keplet = par != null ? par.par_keplet : string.Empty,
                    JogtipKod = j != null ? j.jogtip_kod : null,
                    Eves = (double)evben.Where(r => r.jogcimkod == sor.Key).Sum(r => r.ertek ?? 0m),
                    Havi = (double)evben.Where(r => r.jogcimkod == sor.Key && r.fej_datum >= hokezd).Sum(r => r.ertek ?? 0m),
                    Megjegyzes = (short)(megjegyzett.Contains(sor.Key) ? 1 : 0),
                    Jogszamrog = j != null ? j.jogszamrog : (short)0, JogOsszesitendo = j != null ? (j.jogosszesitendo ?? 0) : (short)0,
                    Szamfejtful = j != null ? (j.szamfejtful ?? 0) : (short)0, JogcimBekero = j != null ? (j.jogcim_bekero ?? 0) : (short)0,
                    Lathato = j != null ? j.lathato : null, MegjelFelhaszn = j != null ? (j.megjel_felhaszn ?? 0) : (short)0,
                    EgyediParAzon = egyedi != null ? egyedi.egyedipar_azon : 0, Nullazott = egyedi != null ? egyedi.nullazott : (short)0,
                    AlkalmazasEgyediParAzon = alkkar == null ? 0 : GetEgyediParAzonforAlk(fejdat, sor.Key, alkkar),
                    JogcimTizedes = j != null ? j.jogcim_tizedes : (short)0, JogcimLogikai = j != null ? j.jogcim_logikai : (short)0,
                    LogikaiIgen = j != null ? j.logikai_igen : null, LogikaiNem = j != null ? j.logikai_nem : null,
                    JogcimParam = j != null ? j.jogcimpar : null
                });
            }
            return lista.OrderBy(m => m.JogSorrend).ThenBy(m => m.Jogcimkod).ToList();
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
