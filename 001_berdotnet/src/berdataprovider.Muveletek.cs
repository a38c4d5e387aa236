using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace berdotnet
{
    /// <summary>
    /// A műveletek ablak (muveletek/treemuveletek) és a belőle nyíló ablakok adatbázis-műveletei:
    /// csoportos számfejtés és utalás, paraméter mentés / ellenőrzés, áttöltések, importok,
    /// feladatok. A ...Muv tagok művelete: 0 = új rekord, 1 = módosítás, 2 = törlés.
    /// </summary>
    public partial class berdataprovider
    {
        #region Kapcsolat

        /// <summary>
        /// A cég objektum-kontextusa a hívók saját tranzakciójához (a4cimport, BeolvasottDolgozokPopup, xmlimport):
        /// a megnyitott Connection-ön indított tranzakcióban futnak az ugyanezen kontextuson végzett tárolások.
        /// </summary>
        public BerCegEntities wkdc
        {
            get { return Ceg; }
        }

        #endregion

        #region Dolgozók, alkalmazások

        public bool AdoazonExists(string adoazon)
        {
            return Ceg.Dolgozoes.Any(d => d.adoszam == adoazon);
        }

        public int UjDolgozoKod()
        {
            return Ceg.Dolgozoes.Select(d => d.dolg_kod).DefaultIfEmpty(0).Max() + 1;
        }

        /// <summary>Az abev (kétbetűs) állampolgárság-kódhoz tartozó állam kódja; ismeretlen kód változatlanul jön vissza.</summary>
        public string AllamKod3(string kod)
        {
            string k = (kod ?? string.Empty).Trim().ToUpper();
            Allamp a = Kozos.Allamp.FirstOrDefault(x => x.allamkod2 == k) ?? Kozos.Allamp.FirstOrDefault(x => x.allamkod == k);
            return a == null ? k : a.allamkod;
        }

        public Dolgalk GetDolgAlkForDolgAlkazonBelepdat(int dolgkod, string alkmod, DateTime belepdat)
        {
            return Ceg.Dolgalks.FirstOrDefault(a => a.dolg_kod == dolgkod && a.alk_azon == alkmod && a.dolg_alk_belep == belepdat);
        }

        public List<DolgKep> GetKepForDolg(int dolgkod)
        {
            return Ceg.DolgKeps.Where(k => k.dolg_kod == dolgkod).ToList();
        }

        /// <summary>A dolgozó datum napján (vagy azután) még élő letiltásai, prioritás szerint.</summary>
        public List<DolgLetilt> GetAktivDolgLetiltok(int dolgkod, DateTime datum)
        {
            return Ceg.DolgLetilts.Where(l => l.dolg_kod == dolgkod && (l.dletilt_megszun == null || l.dletilt_megszun >= datum))
                .OrderBy(l => l.dletilt_prior).ToList();
        }

        public bool DolgEgyebAdatCserel(int dolgkod, string xml, ref string hiba)
        {
            Dolgozo d = Ceg.Dolgozoes.FirstOrDefault(x => x.dolg_kod == dolgkod);
            if (d == null)
            {
                hiba = "A dolgozó nem található: " + dolgkod.ToString();
                return false;
            }
            d.dolg_egyeb = xml;
            return TorzsMuv(Ceg.Dolgozoes, d, 1, ref hiba);
        }

        public bool DolgAlkEgyebAdatCserel(int dolgalkid, string xml, ref string hiba)
        {
            Dolgalk a = Ceg.Dolgalks.FirstOrDefault(x => x.dolg_alk_id == dolgalkid);
            if (a == null)
            {
                hiba = "Az alkalmazás nem található: " + dolgalkid.ToString();
                return false;
            }
            a.dolg_alk_egyeb = xml;
            return TorzsMuv(Ceg.Dolgalks, a, 1, ref hiba);
        }

        public List<DolgozoAdatTovabbiAttolteshez> GetAllDolgozoForTovabbiAdatAttolteshez()
        {
            return (from d in Ceg.Dolgozoes
                    join a in Ceg.Dolgalks on d.dolg_kod equals a.dolg_kod
                    select new { d.dolg_kod, d.dolg_egyeb, d.dolg_tovabbi, a.dolg_alk_id, a.alk_azon, a.dolg_alk_egyeb }).ToList()
                .Select(x => new DolgozoAdatTovabbiAttolteshez()
                {
                    dolg_kod = x.dolg_kod, dolg_egyeb = x.dolg_egyeb, dolg_tovabbi = x.dolg_tovabbi,
                    dolg_alk_id = x.dolg_alk_id, alk_azon = x.alk_azon, dolg_alk_egyeb = x.dolg_alk_egyeb
                }).ToList();
        }

        /// <summary>
        /// A további adatok XML-je: &lt;tovabbi&gt;&lt;ta nev="NÉV"&gt;érték&lt;/ta&gt;...&lt;/tovabbi&gt;, ahogy
        /// wind_tovabbiattolt és a képletek (GetBPValtErtek) olvassák. Az érték a típus (ValtTipus)
        /// szerinti mező: D a dátum (éééé.hh.nn), N a szám, C a szöveg; típus nélkül (import) a
        /// szöveg, különben a dátum, különben a szám.
        /// </summary>
        public string TovabbiAdatXmlbe(List<TovabbiAdat> adatok)
        {
            if (adatok == null) return null;
            XElement root = new XElement("tovabbi",
                adatok.Where(t => !string.IsNullOrWhiteSpace(t.ValtNev)).Select(t => new XElement("ta", new XAttribute("nev", t.ValtNev),
                    t.ValtTipus == "D" ? (t.Dertek.HasValue ? t.Dertek.Value.ToString("yyyy.MM.dd") : string.Empty)
                    : t.ValtTipus == "N" ? (t.Nertek.HasValue ? t.Nertek.Value.ToString(CultureInfo.InvariantCulture) : string.Empty)
                    : t.ValtTipus == "C" ? (t.Certek ?? string.Empty)
                    : t.Certek ?? (t.Dertek.HasValue ? t.Dertek.Value.ToString("yyyy.MM.dd") : (t.Nertek.HasValue ? t.Nertek.Value.ToString(CultureInfo.InvariantCulture) : string.Empty)))));
            return root.ToString(SaveOptions.DisableFormatting);
        }

        public List<DolgozoKijelolAdat> GetAllDolgozoForKijel(short szures, DateTime kezd, DateTime veg)
        {
            return GetAllDolgozo(szures, kezd, veg).Select(KijelolAdat).ToList();
        }

        /// <summary>A megadott dolgozók közül azok, akiknek van a feltételeknek megfelelő alkalmazása.</summary>
        public List<int> FelteteleknekMegfeleloDolgozok(DolgozoSzuresFeltetel f, List<int> dolgkodok, short szures, DateTime kezd, DateTime veg)
        {
            List<int> alkok = Ceg.Dolgalks.Where(a => dolgkodok.Contains(a.dolg_kod)).Select(a => a.dolg_alk_id).ToList();
            List<int> jok = FelteteleknekMegfeleloDolgAlkok(f, alkok, szures, kezd, veg);
            return Ceg.Dolgalks.Where(a => jok.Contains(a.dolg_alk_id)).Select(a => a.dolg_kod).Distinct().ToList();
        }

        /// <summary>Az "X" alkalmazásmódú, 120-as minősítésű (szakképzési munkaszerződéses) alkalmazások az aktuális évben.</summary>
        public List<SzakkepzesiMunkaszerzodesAdat> SzakkepzesiMunkaszerzodesAdatLevalogat()
        {
            short ev = prgvar.Aktidoszak_id;
            return (from a in ErvenyesAlkalmazasok(new DateTime(ev, 1, 1), new DateTime(ev, 12, 31))
                    where a.alk_azon == "X" && a.alkmin_kod == "120"
                    join d in Ceg.Dolgozoes on a.dolg_kod equals d.dolg_kod
                    select new { d.dolg_kod, a.dolg_alk_id, d.adoszam, d.vezeteknev, d.utonev1, d.utonev2, a.dolg_alk_belep, a.dolg_alk_egyeb }).ToList()
                .Select(x => new SzakkepzesiMunkaszerzodesAdat()
                {
                    DolgKod = x.dolg_kod, DolgAlkId = x.dolg_alk_id, Adoazonosito = x.adoszam,
                    Nev = (x.vezeteknev + " " + x.utonev1 + " " + x.utonev2).Trim(), BelepDat = x.dolg_alk_belep, EgyebAdat = x.dolg_alk_egyeb
                }).ToList();
        }

        /// <summary>A kijelölt alkalmazások szakképzési munkaszerződés típusa (1 tanuló, 2 felnőtt) az egyéb adataikban.</summary>
        public bool DolgAlkSzakkepzesiMunkaszerzodesCserel(List<int> dolgalkidk, short tipus, ref string hiba)
        {
            try
            {
                foreach (Dolgalk a in Ceg.Dolgalks.Where(x => dolgalkidk.Contains(x.dolg_alk_id)).ToList())
                {
                    dolgalkegyebtipus egyeb = DolgalkEgyedAdatXmlbol(a.dolg_alk_egyeb);
                    egyeb.SzakkepzesiMunkaszerzodesTipus = tipus;
                    a.dolg_alk_egyeb = DolgalkEgyebAdatXmlbe(egyeb);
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
        /// Az ev évben élő alkalmazások a számolt szabadságaikkal (DolgalkSzabadsagSzamol). Az
        /// elozoeves jelző a hívótól jön; a számolásban nincs szerepe.
        /// </summary>
        public List<DolgAlkSzabadsag> GetAllDolgAlkWithSzabadsag(short ev, bool elozoeves)
        {
            List<Dolgalk> alkok = ErvenyesAlkalmazasok(new DateTime(ev, 1, 1), new DateTime(ev, 12, 31)).ToList();
            List<int> dk = alkok.Select(a => a.dolg_kod).Distinct().ToList();
            Dictionary<int, Dolgozo> dolgozok = Ceg.Dolgozoes.Where(d => dk.Contains(d.dolg_kod)).ToDictionary(d => d.dolg_kod);
            List<DolgAlkSzabadsag> lista = new List<DolgAlkSzabadsag>();
            foreach (Dolgalk a in alkok)
            {
                if (!dolgozok.ContainsKey(a.dolg_kod)) continue;
                Dolgozo d = dolgozok[a.dolg_kod];
                int figyelembevett = 0, fizetesnelkuli = 0;
                List<SzabadsagSeged> szab = DolgalkSzabadsagSzamol(a.dolg_alk_id, ev, ref figyelembevett, ref fizetesnelkuli, false);
                lista.Add(new DolgAlkSzabadsag()
                {
                    DolgKod = a.dolg_kod, DolgAlkId = a.dolg_alk_id, AlkKapcs = a.alk_kapcs,
                    DolgNev = (d.vezeteknev + " " + d.utonev1 + " " + d.utonev2).Trim(), AlkAzon = a.alk_azon,
                    DolgAlkBelep = a.dolg_alk_belep, DolgAlkKilep = a.dolg_alk_kilep, Szabadsagok = szab,
                    FigyelembevettNapok = (short)figyelembevett, FizetesNelkuliNapok = (short)fizetesnelkuli
                });
            }
            return lista;
        }

        #endregion

        #region Nyugdíjas időszakok ellenőrzése

        /// <summary>
        /// Az aktuális évben alkalmazásban álló dolgozók, akiknek nyugdíjas alkalmazása ("C"),
        /// nyugdíjas időszaka vagy nyugdíjas törzsszáma van, a legutóbbi nyugdíjas időszakkal.
        /// </summary>
        public List<NyugdijasEllenorzoAdat> GetDolgNyugdijasEllenorzo()
        {
            short ev = prgvar.Aktidoszak_id;
            List<Dolgalk> alkok = ErvenyesAlkalmazasok(new DateTime(ev, 1, 1), new DateTime(ev, 12, 31)).ToList();
            List<int> dk = alkok.Select(a => a.dolg_kod).Distinct().ToList();
            List<Dolgozo> dolgozok = Ceg.Dolgozoes.Where(d => dk.Contains(d.dolg_kod)).ToList();
            List<Dolgnyug> idoszakok = Ceg.Dolgnyugs.Where(n => dk.Contains(n.dolg_kod)).ToList();
            List<NyugdijasEllenorzoAdat> lista = new List<NyugdijasEllenorzoAdat>();
            foreach (Dolgozo d in dolgozok)
            {
                bool nyugalk = alkok.Any(a => a.dolg_kod == d.dolg_kod && a.alk_azon == "C");
                Dolgnyug ny = idoszakok.Where(n => n.dolg_kod == d.dolg_kod).OrderByDescending(n => n.dny_naptol).FirstOrDefault();
                if (!nyugalk && ny == null && string.IsNullOrWhiteSpace(d.nytorzsszam)) continue;
                NyugdijasEllenorzoAdat rec = new NyugdijasEllenorzoAdat()
                {
                    DolgKod = d.dolg_kod,
                    DolgozoNev = (d.vezeteknev + " " + d.utonev1 + " " + d.utonev2).Trim(),
                    NyugAlkmod = nyugalk,
                    NyugId = ny == null ? (int?)null : ny.dny_id,
                    DnyNaptol = ny == null ? (DateTime?)null : ny.dny_naptol,
                    DnyNapig = ny == null ? null : ny.dny_napig,
                    NyugdijasStatusz = ny == null ? (short?)0 : ny.dny_statusz,
                    NyugTorzsSzam = d.nytorzsszam
                };
                rec.Uzenet = NyugdijasIdoszakUzenet(rec);
                lista.Add(rec);
            }
            return lista;
        }

        /// <summary>Az ellentmondás a nyugdíjas alkalmazás, a nyugdíjas időszak és a törzsszám között; üres, ha nincs.</summary>
        public string NyugdijasIdoszakUzenet(NyugdijasEllenorzoAdat rec)
        {
            bool vanidoszak = rec.NyugId != null && rec.NyugId != 0;
            if (rec.NyugAlkmod && !vanidoszak)
                return "Nyugdíjas alkalmazásban áll, de nincs rögzített nyugdíjas időszaka!";
            if (vanidoszak && string.IsNullOrWhiteSpace(rec.NyugTorzsSzam))
                return "Nyugdíjas időszaka van, de nincs nyugdíjas törzsszáma!";
            if (!vanidoszak && !string.IsNullOrWhiteSpace(rec.NyugTorzsSzam))
                return "Nyugdíjas törzsszáma van, de nincs rögzített nyugdíjas időszaka!";
            if (vanidoszak && !rec.NyugAlkmod && (rec.DnyNapig == null || rec.DnyNapig >= new DateTime(prgvar.Aktidoszak_id, 1, 1)))
                return "Nyugdíjas időszaka van, de nem nyugdíjas alkalmazásban áll!";
            return string.Empty;
        }

        #endregion

        #region Számfejtés, előkészítés

        /// <summary>Az ev év számfejtései (dátum és elszámolási időszak szerint egyszer), a legutóbbi elöl.</summary>
        public List<SzamfejtesFejekKivalasztashoz> GetAllSzamfejForKivalaszt(short ev)
        {
            DateTime tol = new DateTime(ev, 1, 1), ig = new DateTime(ev + 1, 1, 1);
            return Ceg.Szfejs.Where(s => s.fej_datum >= tol && s.fej_datum < ig)
                .Select(s => new { s.fej_datum, s.elsz_kezd, s.elsz_veg }).Distinct().ToList()
                .OrderByDescending(x => x.fej_datum).ThenBy(x => x.elsz_kezd)
                .Select(x => new SzamfejtesFejekKivalasztashoz() { SzamfejtDat = x.fej_datum, ElszKezd = x.elsz_kezd, ElszVeg = x.elsz_veg })
                .ToList();
        }

        /// <summary>
        /// Az ev év alkmod alkalmazásmódú alkalmazásainak számfejtés-előkészítései törlődnek. A cég
        /// kontextusán fut, így a hívó wkdc-n nyitott tranzakciójában.
        /// </summary>
        public bool ElokeszitNullaz(int ev, string alkmod, ref string hiba)
        {
            try
            {
                short sev = (short)ev;
                foreach (Szelokeszit s in Ceg.Szelokeszits.Where(s => s.ev == sev && Ceg.Dolgalks.Any(a => a.dolg_alk_id == s.dolg_alk_id && a.alk_azon == alkmod)).ToList())
                {
                    Ceg.Szelokeszits.DeleteObject(s);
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

        #endregion

        #region Csoportos utalás

        public Utalascsop GetUcsop(int ucsopkod)
        {
            return Ceg.Utalascsops.FirstOrDefault(u => u.ucsopkod == ucsopkod) ?? new Utalascsop() { ucsopkod = ucsopkod, ucsopnev = "" };
        }

        /// <summary>Az ev év utalandóinak gyakoriságai, mindegyik egyszer.</summary>
        public List<short> GetAllUtalandoGyakorisag(short ev)
        {
            return Kozos.Utalando.Where(u => u.ev == ev && u.utalando_gyakor != null).Select(u => u.utalando_gyakor.Value).Distinct().OrderBy(g => g).ToList();
        }

        /// <summary>
        /// Az utalásba vont alkalmazások és dolgozóik. kijelolt: 0 mind (ucsopkod nem 0 esetén a
        /// csoport dolgozói), 1 a kodok dolgozói, 2 a kodok szervezeti egységeinek alkalmazásai.
        /// csoportosak: a csoportos utalásból kivett (nem_csoportos = 1) alkalmazások nélkül.
        /// </summary>
        private void UtalasAlkalmazasok(int ucsopkod, short kijelolt, List<int> kodok, bool csoportosak, out Dictionary<int, Dolgalk> alkok, out Dictionary<int, Dolgozo> dolgozok)
        {
            List<int> k = kodok ?? new List<int>();
            IQueryable<Dolgalk> q = Ceg.Dolgalks;
            if (kijelolt == 1) q = q.Where(a => k.Contains(a.dolg_kod));
            else if (kijelolt == 2) q = q.Where(a => a.szerv_kod != null && k.Contains(a.szerv_kod.Value));
            if (csoportosak) q = q.Where(a => a.nem_csoportos == null || a.nem_csoportos != 1);
            List<Dolgalk> alklista = q.ToList();
            List<int> dk = alklista.Select(a => a.dolg_kod).Distinct().ToList();
            IQueryable<Dolgozo> dq = Ceg.Dolgozoes.Where(d => dk.Contains(d.dolg_kod));
            if (kijelolt == 0 && ucsopkod != 0) dq = dq.Where(d => d.dolg_ucsop == ucsopkod);
            dolgozok = dq.ToList().ToDictionary(d => d.dolg_kod);
            Dictionary<int, Dolgozo> dl = dolgozok;
            alkok = alklista.Where(a => dl.ContainsKey(a.dolg_kod)).ToDictionary(a => a.dolg_alk_id);
        }

        /// <summary>
        /// A tol..ig közötti számfejtések utalandó sorai alkalmazásonként és számfejtésenként.
        /// osszesjogcim: a számfejtések minden (nem nulla) sora, különben csak a jogcim jogcímé;
        /// csoportosak: csak a csoportos utalásba tartozó alkalmazások; alkmod: ha nem üres, csak ez
        /// az alkalmazásmód. Nincs adat: null (hibánál a hiba szövegével).
        /// </summary>
        public List<CsoportosUtalasAdat> GetCsoportosUtalasAdat(int ucsopkod, short kijelolt, List<int> kodok, DateTime tol, DateTime ig,
            bool osszesjogcim, string jogcim, bool csoportosak, string alkmod, ref string hiba)
        {
            try
            {
                Dictionary<int, Dolgalk> alkok;
                Dictionary<int, Dolgozo> dolgozok;
                UtalasAlkalmazasok(ucsopkod, kijelolt, kodok, csoportosak, out alkok, out dolgozok);
                List<int> ids = alkok.Values.Where(a => string.IsNullOrEmpty(alkmod) || a.alk_azon == alkmod).Select(a => a.dolg_alk_id).ToList();
                DateTime ig1 = ig.Date.AddDays(1);
                IQueryable<Szamsor> sorok = Ceg.Szamsors.Where(s => s.fej_datum >= tol && s.fej_datum < ig1 && ids.Contains(s.dolg_alk_id) && s.ertek != null && s.ertek != 0);
                if (!osszesjogcim) sorok = sorok.Where(s => s.jogcimkod == jogcim);
                List<CsoportosUtalasAdat> lista = sorok.ToList().Select(s =>
                {
                    Dolgalk a = alkok[s.dolg_alk_id];
                    Dolgozo d = dolgozok[a.dolg_kod];
                    return new CsoportosUtalasAdat()
                    {
                        DolgKod = d.dolg_kod, DTitulus = d.titulus, Vezeteknev = d.vezeteknev, Utonev1 = d.utonev1, Utonev2 = d.utonev2,
                        DolgCim = d.lakcim, Adoszam = d.adoszam, FejDatum = s.fej_datum, Jogcimkod = s.jogcimkod, AlkAzon = a.alk_azon,
                        Ertek = s.ertek.Value, DolgBankszam = d.bankszam,
                        Kedvezmenyezett = string.IsNullOrWhiteSpace(d.kedvezmenyezett) ? DolgNev(d, false) : d.kedvezmenyezett,
                        Megjegyzes = string.Empty, DolgEgyeb = d.dolg_egyeb
                    };
                }).OrderBy(u => u.Vezeteknev).ThenBy(u => u.Utonev1).ThenBy(u => u.Utonev2).ThenBy(u => u.Adoszam)
                  .ThenBy(u => u.FejDatum).ThenBy(u => u.Jogcimkod).ToList();
                return lista.Count == 0 ? null : lista;
            }
            catch (Exception ex)
            {
                hiba = TorzsHibaSzoveg(ex);
                return null;
            }
        }

        /// <summary>
        /// A tol..ig közötti számfejtésekben levont, utalandó (dlfelbont_utalando = 1) letiltások
        /// felbontásonként összegezve, a behajtási jutalékkal (dlfelbont_bejut = 1 esetén a levont
        /// összeg bj_szaz százaléka).
        /// </summary>
        public List<CsoportosLetiltasUtalasAdat> GetCsoportosLetiltasUtalasAdat(int ucsopkod, short kijelolt, List<int> kodok, DateTime tol, DateTime ig, ref string hiba)
        {
            try
            {
                Dictionary<int, Dolgalk> alkok;
                Dictionary<int, Dolgozo> dolgozok;
                UtalasAlkalmazasok(ucsopkod, kijelolt, kodok, true, out alkok, out dolgozok);
                List<int> dk = dolgozok.Keys.ToList();
                DateTime ig1 = ig.Date.AddDays(1);
                List<DolgLevontLetilt> levontak = Ceg.DolgLevontLetilts.Where(l => l.fej_datum >= tol && l.fej_datum < ig1 && dk.Contains(l.dolg_kod)).ToList()
                    .Where(l => l.dolg_alk_id == null || alkok.ContainsKey(l.dolg_alk_id.Value)).ToList();
                List<DolgLetilt> letiltok = Ceg.DolgLetilts.Where(l => dk.Contains(l.dolg_kod)).ToList();
                List<DolgLetiltFelbont> felbontasok = Ceg.DolgLetiltFelbonts.Where(f => dk.Contains(f.dolg_kod) && f.dlfelbont_utalando == 1).ToList();
                List<CsoportosLetiltasUtalasAdat> lista = new List<CsoportosLetiltasUtalasAdat>();
                foreach (var g in levontak.GroupBy(l => new { l.dolg_kod, l.dletilt_azon, l.dlfelbont_azon }))
                {
                    DolgLetiltFelbont f = felbontasok.FirstOrDefault(x => x.dolg_kod == g.Key.dolg_kod && x.dletilt_azon == g.Key.dletilt_azon && x.dlfelbont_azon == g.Key.dlfelbont_azon);
                    DolgLetilt l = letiltok.FirstOrDefault(x => x.dolg_kod == g.Key.dolg_kod && x.dletilt_azon == g.Key.dletilt_azon);
                    if (f == null || l == null) continue;
                    decimal osszeg = g.Sum(x => x.levont_letilt ?? 0m);
                    if (osszeg == 0) continue;
                    Dolgozo d = dolgozok[g.Key.dolg_kod];
                    short bejut = f.dlfelbont_bejut ?? 0;
                    lista.Add(new CsoportosLetiltasUtalasAdat()
                    {
                        DolgKod = d.dolg_kod, DTitulus = d.titulus, Vezeteknev = d.vezeteknev, Utonev1 = d.utonev1, Utonev2 = d.utonev2,
                        LetiltasNev = l.dletilt_megnev, Felbontasnev = f.dlfelbont_nev, JogosultNev = f.dlfelbont_jogosult,
                        JogosultSzamla = f.dlfelbont_jogszamla, JogosultCim = f.dlfelbont_cim, UtalandoOsszeg = osszeg, Kozlemeny = f.dlfelbont_kozl,
                        KellbehajtasiJutalek = bejut, BehajtasiJogosultNev = l.bj_jogosult, BehajtasiJogosultSzamla = l.bj_szamla,
                        BehajtasiJogosultCim = l.bj_cim, BehajtasiSzazalek = l.bj_szaz ?? 0m,
                        UtalandoBehajtasiJutalek = bejut == 1 ? Math.Round(osszeg * (l.bj_szaz ?? 0m) / 100m, 2) : 0m,
                        BehajtasiKozlemeny = l.bj_kozl
                    });
                }
                lista = lista.OrderBy(u => u.Vezeteknev).ThenBy(u => u.Utonev1).ThenBy(u => u.Utonev2).ThenBy(u => u.JogosultSzamla).ToList();
                return lista.Count == 0 ? null : lista;
            }
            catch (Exception ex)
            {
                hiba = TorzsHibaSzoveg(ex);
                return null;
            }
        }

        /// <summary>
        /// A tol..ig közötti számfejtések SZÉP-kártya juttatásai dolgozónként és alszámlánként
        /// (1 szállás, 2 szabadidő, 3 vendéglátás), a három jogcímkód-lista szerint.
        /// </summary>
        public List<CsoportosSzepKartyaUtalasAdat> GetCsoportosSzepKartyaUtalasAdat(int ucsopkod, short kijelolt, List<int> kodok, DateTime tol, DateTime ig,
            List<string> szallas, List<string> szabadido, List<string> vendeglatas, ref string hiba)
        {
            try
            {
                Dictionary<int, Dolgalk> alkok;
                Dictionary<int, Dolgozo> dolgozok;
                UtalasAlkalmazasok(ucsopkod, kijelolt, kodok, true, out alkok, out dolgozok);
                List<int> ids = alkok.Keys.ToList();
                List<string>[] tipusok = new List<string>[]
                {
                    (szallas ?? new List<string>()).Select(j => j.Trim()).ToList(),
                    (szabadido ?? new List<string>()).Select(j => j.Trim()).ToList(),
                    (vendeglatas ?? new List<string>()).Select(j => j.Trim()).ToList()
                };
                List<string> mind = tipusok.SelectMany(t => t).Where(j => j != "").Distinct().ToList();
                DateTime ig1 = ig.Date.AddDays(1);
                List<Szamsor> sorok = Ceg.Szamsors.Where(s => s.fej_datum >= tol && s.fej_datum < ig1 && ids.Contains(s.dolg_alk_id) && mind.Contains(s.jogcimkod)).ToList();
                List<CsoportosSzepKartyaUtalasAdat> lista = new List<CsoportosSzepKartyaUtalasAdat>();
                foreach (var g in sorok.GroupBy(s => alkok[s.dolg_alk_id].dolg_kod))
                {
                    Dolgozo d = dolgozok[g.Key];
                    for (short t = 1; t <= 3; t++)
                    {
                        List<string> jogcimek = tipusok[t - 1];
                        decimal ertek = g.Where(s => jogcimek.Contains(s.jogcimkod)).Sum(s => s.ertek ?? 0m);
                        if (ertek == 0) continue;
                        lista.Add(new CsoportosSzepKartyaUtalasAdat()
                        {
                            DolgKod = d.dolg_kod, DTitulus = d.titulus, Vezeteknev = d.vezeteknev, Utonev1 = d.utonev1, Utonev2 = d.utonev2,
                            SzepkartyaTipus = t, DolgEgyeb = d.dolg_egyeb, Ertek = ertek
                        });
                    }
                }
                lista = lista.OrderBy(u => u.Vezeteknev).ThenBy(u => u.Utonev1).ThenBy(u => u.Utonev2).ThenBy(u => u.SzepkartyaTipus).ToList();
                return lista.Count == 0 ? null : lista;
            }
            catch (Exception ex)
            {
                hiba = TorzsHibaSzoveg(ex);
                return null;
            }
        }

        /// <summary>
        /// A tol..ig közötti számfejtések nem készpénzes lakhatási támogatásai dolgozónként és
        /// lakhatásonként; a dolgozónak járó támogatás a dolgozó bankszámlájára megy.
        /// </summary>
        public List<CsoportosLakhatasiUtalasAdat> GetCsoportosLakhatasiUtalasAdat(int ucsopkod, short kijelolt, List<int> kodok, DateTime tol, DateTime ig, ref string hiba)
        {
            try
            {
                Dictionary<int, Dolgalk> alkok;
                Dictionary<int, Dolgozo> dolgozok;
                UtalasAlkalmazasok(ucsopkod, kijelolt, kodok, true, out alkok, out dolgozok);
                List<int> dk = dolgozok.Keys.ToList();
                DateTime ig1 = ig.Date.AddDays(1);
                List<SzfejLakhata> sorok = Ceg.SzfejLakhatas.Where(s => s.fej_datum >= tol && s.fej_datum < ig1 && dk.Contains(s.dolg_kod) && s.lakhatas_keszpenz != 1).ToList()
                    .Where(s => s.dolg_alk_id == null || alkok.ContainsKey(s.dolg_alk_id.Value)).ToList();
                List<Lakhata> lakhatasok = Ceg.Lakhatas.Where(l => dk.Contains(l.dolg_kod)).ToList();
                List<CsoportosLakhatasiUtalasAdat> lista = new List<CsoportosLakhatasiUtalasAdat>();
                foreach (var g in sorok.GroupBy(s => new { s.dolg_kod, s.lakhatas_azon }))
                {
                    decimal ertek = g.Sum(s => s.lakhatas_ertek ?? 0m);
                    Lakhata l = lakhatasok.FirstOrDefault(x => x.dolg_kod == g.Key.dolg_kod && x.lakhatas_azon == g.Key.lakhatas_azon);
                    if (ertek == 0 || l == null) continue;
                    Dolgozo d = dolgozok[g.Key.dolg_kod];
                    bool dolgozonak = l.lakhatas_dolgozonak == 1;
                    lista.Add(new CsoportosLakhatasiUtalasAdat()
                    {
                        DolgKod = d.dolg_kod, DTitulus = d.titulus, Vezeteknev = d.vezeteknev, Utonev1 = d.utonev1, Utonev2 = d.utonev2,
                        LakhatasTipus = l.lakhatas_tipus, LakhatasAzon = l.lakhatas_azon, LakhatasNev = l.lakhatas_megnev, Ertek = ertek,
                        Szamlaszam = dolgozonak ? d.bankszam : l.lakhatas_szamlaszam,
                        Kedvezmenyezett = dolgozonak ? DolgNev(d, false) : l.lakhatas_kedvezmenyezett
                    });
                }
                lista = lista.OrderBy(u => u.Vezeteknev).ThenBy(u => u.Utonev1).ThenBy(u => u.Utonev2).ThenBy(u => u.LakhatasAzon).ToList();
                return lista.Count == 0 ? null : lista;
            }
            catch (Exception ex)
            {
                hiba = TorzsHibaSzoveg(ex);
                return null;
            }
        }

        #endregion

        #region Paraméterek mentése, ellenőrzése

        /// <summary>Az időszak (év) paraméterei: az Idoszak_ber.hpparam XML-je (XmlSerializer, ahogy IdoszakJogcimAdatVisszaIr írja).</summary>
        public IdoszakParameter GetFrissitDatFromIdoszak(short ev)
        {
            Idoszak_ber idoszak = Kozos.Idoszak_ber.FirstOrDefault(i => i.idoszak_azonosito == ev);
            return XmlbolOlvas<IdoszakParameter>(idoszak == null ? null : idoszak.hpparam);
        }

        /// <summary>Az alapparaméter táblák minden sora a paraméterállományba (AlapParamBeolvas olvassa).</summary>
        public bool AlapParam2Xml(string[] tablak, string filenev, string megnevezes, DateTime verzio, ref string hiba)
        {
            return Param2Xml(tablak, filenev, megnevezes, null, verzio, ref hiba);
        }

        /// <summary>Az időszakos paraméter táblák ev évi sorai a paraméterállományba (BerParamBeolvas olvassa).</summary>
        public bool IdoszakParam2Xml(string[] tablak, string filenev, string megnevezes, short ev, DateTime verzio, ref string hiba)
        {
            return Param2Xml(tablak, filenev, megnevezes, ev, verzio, ref hiba);
        }

        /// <summary>
        /// A paraméterállomány a közös adatbázis tábláinak DataSet XML-je sémával: a DataSet neve a
        /// megnevezés, ExtendedProperties "verzio" a verzió dátuma, "ev" az év. ev megadásakor az ev
        /// oszlopos táblák ev évi sorai, a datum oszlopos táblák az év napjai, a többi tábla minden sora.
        /// </summary>
        private bool Param2Xml(string[] tablak, string filenev, string megnevezes, short? ev, DateTime verzio, ref string hiba)
        {
            try
            {
                DataSet ds = new DataSet(megnevezes);
                ds.ExtendedProperties["verzio"] = verzio.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
                if (ev.HasValue) ds.ExtendedProperties["ev"] = ev.Value.ToString(CultureInfo.InvariantCulture);
                using (SqlConnection con = KozosSqlConnection())
                {
                    con.Open();
                    foreach (string t in tablak)
                    {
                        DataTable dt = new DataTable(t);
                        using (SqlDataAdapter da = new SqlDataAdapter("SELECT * FROM [" + t + "]", con))
                        {
                            da.FillSchema(dt, SchemaType.Source);
                            if (ev.HasValue && dt.Columns.Contains("ev")) da.SelectCommand.CommandText += " WHERE ev = @ev";
                            else if (ev.HasValue && dt.Columns.Contains("datum")) da.SelectCommand.CommandText += " WHERE YEAR(datum) = @ev";
                            da.SelectCommand.Parameters.Add(new SqlParameter("@ev", (object)ev ?? DBNull.Value));
                            da.Fill(dt);
                        }
                        ds.Tables.Add(dt);
                    }
                }
                ds.WriteXml(filenev, XmlWriteMode.WriteSchema);
                return true;
            }
            catch (Exception ex)
            {
                hiba = ex.Message;
                return false;
            }
        }

        public List<Alkmod> GetAllAlkmod()
        {
            return Kozos.Alkmod.OrderBy(a => a.alk_kar).ToList();
        }

        public List<Parameter> GetAllParameter(short ev)
        {
            return Kozos.Parameter.Where(p => p.ev == ev).ToList();
        }

        public List<ParamEllenor> GetAllParamEllenor(short ev)
        {
            return Kozos.ParamEllenors.Where(p => p.ev == ev).ToList();
        }

        /// <summary>A tárolt (figyelmen kívül hagyott) paraméterhiba az ev évben, minden adata egyezésével.</summary>
        private ParamEllenor ParamEllenorKeres(ParamEllenor p, int ev)
        {
            short tipus = p.hibatipus;
            string alk = p.alk_kar ?? "", jog = p.jogcimkod ?? "", csop = p.csop_kod ?? "", nyazon = p.nyomtip_azon ?? "", nykod = p.nyomtip_kod ?? "", uz = p.hibauz ?? "";
            int? fptip = p.fp_tip, fpkod = p.fp_kod;
            short? nemkell = p.nemkellfigyelni;
            return Kozos.ParamEllenors.FirstOrDefault(r => r.ev == ev && r.hibatipus == tipus && (r.alk_kar ?? "") == alk && (r.jogcimkod ?? "") == jog
                && (r.csop_kod ?? "") == csop && (r.nyomtip_azon ?? "") == nyazon && (r.nyomtip_kod ?? "") == nykod && (r.hibauz ?? "") == uz
                && r.fp_tip == fptip && r.fp_kod == fpkod && r.nemkellfigyelni == nemkell);
        }

        public bool ParamEllenorLetezik(ParamEllenor p)
        {
            return ParamEllenorKeres(p, p.ev) != null;
        }

        public bool ParamEllenorLetezik(ParamEllenor p, int ev)
        {
            return ParamEllenorKeres(p, ev) != null;
        }

        /// <summary>
        /// 0: a hiba felvétele a figyelmen kívül hagyottak közé (új hibaazon az év és hibatípus
        /// szerint; már tárolt hiba nem kerül be újra), 2: törlése onnan, 1: módosítás.
        /// </summary>
        public bool ParamEllenorMuv(ParamEllenor rec, short muvelet, ref string hiba)
        {
            if (muvelet == 0)
            {
                if (ParamEllenorKeres(rec, rec.ev) != null) return true;
                int ev = rec.ev;
                short tipus = rec.hibatipus;
                rec.hibaazon = Kozos.ParamEllenors.Where(r => r.ev == ev && r.hibatipus == tipus).Select(r => r.hibaazon).DefaultIfEmpty(0).Max() + 1;
            }
            else if (muvelet == 2 && rec.EntityState == System.Data.Entity.EntityState.Detached)
            {
                ParamEllenor tarolt = ParamEllenorKeres(rec, rec.ev);
                if (tarolt == null) return true;
                rec = tarolt;
            }
            return TorzsMuv(Kozos.ParamEllenors, rec, muvelet, ref hiba);
        }

        #endregion

        #region ANYK nyomtatványok, képletek

        public List<ApehNyomt> GetAllApehNyomtForEvExport(int ev)
        {
            short sev = (short)ev;
            return Kozos.ApehNyomts.Where(n => n.ev == sev).OrderBy(n => n.nyomtip_azon).ToList();
        }

        public List<ApehNyomtKeplet> GetAllApehNyomtKeplet(short ev, string nyomtipazon)
        {
            return Kozos.ApehNyomtKeplets.Where(k => k.ev == ev && k.nyomtip_azon == nyomtipazon).OrderBy(k => k.kod).ToList();
        }

        public bool ApehNyomtKepletMuv(ApehNyomtKeplet rec, int muvelet, ref string hiba)
        {
            return TorzsMuv(Kozos.ApehNyomtKeplets, rec, muvelet, ref hiba);
        }

        public string ApehnyomtparXmlbe(apehnyomtsorparamtipus par)
        {
            return ParamXmlbe(par);
        }

        public apehnyomtsorparamtipus ApehnyomtparXmlbol(string xml)
        {
            return XmlbolOlvas<apehnyomtsorparamtipus>(xml);
        }

        #endregion

        #region Listák áttöltése

        public bool VanBexfejEvhez(short ev)
        {
            return Kozos.Bexfejs.Any(b => b.exc_ev == ev);
        }

        #endregion

        #region Feladatok

        public List<Feladat> GetAllFeladat(int ev)
        {
            return Ceg.Feladats.Where(f => f.ev == ev).OrderBy(f => f.honap).ThenBy(f => f.feladat1).ToList();
        }

        public bool FeladatMuv(Feladat rec, int muvelet, ref string hiba)
        {
            return TorzsMuv(Ceg.Feladats, rec, muvelet, ref hiba);
        }

        /// <summary>
        /// Új feladat a gyakoriság szerinti hónapokra: 1 egyszer (a rekord hónapjában), 2 havonta,
        /// 3 negyedévente (március, június, szeptember, december). A már meglévő (év, hónap,
        /// feladat) nem kerül be újra.
        /// </summary>
        public bool FeladatLetrehoz(Feladat rec, short gyakorisag, ref string hiba)
        {
            IEnumerable<short> honapok = gyakorisag == 2 ? Enumerable.Range(1, 12).Select(h => (short)h)
                : gyakorisag == 3 ? new short[] { 3, 6, 9, 12 } : new short[] { rec.honap };
            int ev = rec.ev;
            short feladat = rec.feladat1;
            List<short> meglevo = Ceg.Feladats.Where(f => f.ev == ev && f.feladat1 == feladat).Select(f => f.honap).ToList();
            try
            {
                foreach (short h in honapok.Where(h => !meglevo.Contains(h)))
                {
                    Ceg.Feladats.AddObject(new Feladat() { ev = ev, honap = h, feladat1 = feladat, megjegyzes = rec.megjegyzes, elvegezve = rec.elvegezve });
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

        public List<Utemezheto> GetAllUtemezheto()
        {
            return Ceg.Utemezhetoes.OrderBy(u => u.kod).ToList();
        }

        public Utemezheto GetUtemezheto(short kod)
        {
            return Ceg.Utemezhetoes.FirstOrDefault(u => u.kod == kod);
        }

        /// <summary>Új ütemezhető feladattípus kódja 100-tól (a 100 alatti kódok a program saját feladatai).</summary>
        public bool UtemezhetoMuv(Utemezheto rec, short muvelet, ref string hiba)
        {
            if (muvelet == 0 && rec.kod == 0)
            {
                rec.kod = Math.Max(Ceg.Utemezhetoes.Select(u => u.kod).DefaultIfEmpty(99).Max(), 99) + 1;
            }
            return TorzsMuv(Ceg.Utemezhetoes, rec, muvelet, ref hiba);
        }

        /// <summary>
        /// A cég feladatai és saját feladattípusai a cégválasztó feladat-állományába
        /// (prgvar.feladatcegekxmlfile), a cég korábbi bejegyzése helyére; wind_cegynyit olvassa.
        /// </summary>
        public bool FeladatCegXmlbe(ref string hiba)
        {
            try
            {
                string fajl = prgvar.AbsPath() + prgvar.feladatcegekxmlfile;
                XElement root = File.Exists(fajl) ? XElement.Load(fajl) : new XElement("feladatok");
                if (root.Element("utoljaranezett") == null)
                {
                    root.AddFirst(new XElement("utoljaranezett", new XElement("kivalev", DateTime.Today.Year), new XElement("kivalho", DateTime.Today.Month)));
                }
                string id = prgvar.Cegnyitasbolcegadat.Id.ToString();
                root.Elements("ceg").Where(c => (string)c.Attribute("id") == id).Remove();
                XElement ceg = new XElement("ceg", new XAttribute("id", id),
                    new XElement("sajat", Ceg.Utemezhetoes.OrderBy(u => u.kod).ToList().Select(u => new XElement("s", new XAttribute("id", u.kod), u.megnevezes))));
                foreach (var ev in Ceg.Feladats.ToList().GroupBy(f => f.ev).OrderBy(g => g.Key))
                {
                    ceg.Add(new XElement("ev", new XAttribute("evszam", ev.Key),
                        ev.GroupBy(f => f.honap).OrderBy(h => h.Key).Select(h => new XElement("honap", new XAttribute("ho", h.Key),
                            h.OrderBy(f => f.feladat1).Select(f => new XElement("f", new XAttribute("id", f.feladat1), f.elvegezve))))));
                }
                root.Add(ceg);
                root.Save(fajl);
                return true;
            }
            catch (Exception ex)
            {
                hiba = ex.Message;
                return false;
            }
        }

        #endregion
    }
}
