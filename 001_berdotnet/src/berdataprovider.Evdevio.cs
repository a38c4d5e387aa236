using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace berdotnet
{
    /// <summary>
    /// Az evdevioáltatás fa (evdevioaltatas/treeevdevio) és a belőle nyíló ablakok adatai: ANYK
    /// nyomtatványok és paramétereik, feladási paraméterek, átalányadózó számlái és bevételei,
    /// egyéni bérek evdevioáltatás, EB igénylés, ANYK feladás adatai.
    /// A ...Muv tagok művelete: 0 = új rekord, 1 = módosítás, 2 = törlés (TorzsMuv).
    /// </summary>
    public partial class berdataprovider
    {
        #region Cég, dolgozó, alkalmazás

        /// <summary>A cég adatai (listákhoz, nyomtatványokhoz).</summary>
        public Bceg GetBcegAdatForList()
        {
            return Ceg.Bcegs.FirstOrDefault();
        }

        public Dolgozo GetDolgozo(int dolgkod)
        {
            return Ceg.Dolgozoes.FirstOrDefault(d => d.dolg_kod == dolgkod);
        }

        /// <summary>A dolgozó az adóazonosító jele alapján.</summary>
        public Dolgozo GetDolgozo(string adoazonosito)
        {
            return Ceg.Dolgozoes.FirstOrDefault(d => d.adoszam == adoazonosito);
        }

        public Dolgalk GetDolgAlk(int dolgalkid)
        {
            return Ceg.Dolgalks.FirstOrDefault(a => a.dolg_alk_id == dolgalkid);
        }

        public Hozzat GetHozzatbyAzon(int hozzatazon)
        {
            return Ceg.Hozzats.FirstOrDefault(h => h.hozzat_azon == hozzatazon);
        }

        /// <summary>
        /// Magánszemély (egyéni vállalkozó) foglalkoztatónál a vállalkozó maga: az a dolgozó,
        /// akinek az adóazonosító jele a cég adóazonosító jele (Bceg.ceg_adojel); ha több ilyen
        /// van, az, akinek a tol..ig időszakban él alkalmazása. Nincs ilyen: null.
        /// </summary>
        public Dolgozo GetVallakozoDolgAdat(DateTime tol, DateTime ig, string adojel)
        {
            return Ceg.Dolgozoes.Where(d => d.adoszam == adojel)
                .OrderByDescending(d => Ceg.Dolgalks.Any(a => a.dolg_kod == d.dolg_kod && (a.dolg_alk_belep == null || a.dolg_alk_belep <= ig) && (a.dolg_alk_kilep == null || a.dolg_alk_kilep >= tol)))
                .ThenBy(d => d.dolg_kod).FirstOrDefault();
        }

        /// <summary>Az alkalmazás datum napján érvényes havi alapbére (Besber, utolsó kezd_dat &lt;= datum).</summary>
        public decimal? GetAktHaviberForDolgAlk(int dolgalkid, DateTime datum)
        {
            return Ceg.Besbers.Where(b => b.dolg_alk_id == dolgalkid && b.kezd_dat <= datum)
                .OrderByDescending(b => b.kezd_dat).Select(b => b.ber).FirstOrDefault();
        }

        /// <summary>Az alkalmazás ev évi utolsó betegszabadság (szabadság típus "04") napja; null, ha nincs.</summary>
        public DateTime? GetUtolsoBetegszabDatum(int dolgalkid, int ev)
        {
            return Ceg.Idoadats.Where(i => i.dolg_alk_id == dolgalkid && i.datum.Year == ev && i.tenyszabtipkod == BetegszabKod)
                .OrderByDescending(i => i.datum).Select(i => (DateTime?)i.datum).FirstOrDefault();
        }

        /// <summary>A cím irányítószám nélkül: "Település, közterület jelleg házszám ...".</summary>
        public string CimtipusToStringIrszamNelkul(cimtipus cim)
        {
            if (cim == null) return string.Empty;
            string utca = string.Join(" ", new[] { cim.Kozterulet, cim.KozteruletJelleg, cim.Hazszam, cim.Epulet, cim.Lepcsohaz }.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()));
            string ajto = string.Join("/", new[] { cim.Emelet, cim.Ajto }.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()));
            string hely = string.IsNullOrWhiteSpace(cim.Telepules) ? "" : cim.Telepules.Trim();
            return string.Join(", ", new[] { hely, string.Join(" ", new[] { utca, ajto }.Where(x => x != "")) }.Where(x => x != ""));
        }

        /// <summary>A cég kiegészítő paraméterei (Bceg.cegaltpar), ahogy a CegAltParameterXmlbe tárolja.</summary>
        public CegAltParameter CegAltParameterXmlbol(string xml)
        {
            return XmlbolOlvas<CegAltParameter>(xml);
        }

        public EvdeVioParameter EvdeVioParameterXmlbol(string xml)
        {
            return XmlbolOlvas<EvdeVioParameter>(xml);
        }

        /// <summary>Az ANYK nyomtatvány egyéb paramétere: a nyomtatványhoz tartozó ellenőrző lista leírói.</summary>
        public List<ApehNyomtListaLeiro> AphNyomtListaParXmlbol(string xml)
        {
            return XmlbolOlvas<List<ApehNyomtListaLeiro>>(xml);
        }

        #endregion

        #region ANYK nyomtatványok

        /// <summary>
        /// Az év adott fajtájú nyomtatványai. csakparameterezett: csak azok, amelyeknek van képlete
        /// (a feladásnál és a dolgozók hozzárendelésénél csak ezek használhatók).
        /// </summary>
        public List<ApehNyomt> GetAllApehNyomt(short ev, short fajta, bool csakparameterezett)
        {
            var q = Kozos.ApehNyomts.Where(n => n.ev == ev && n.nyomt_fajta == fajta);
            if (csakparameterezett) q = q.Where(n => Kozos.ApehNyomtKeplets.Any(k => k.ev == n.ev && k.nyomtip_azon == n.nyomtip_azon));
            return q.OrderBy(n => n.nyomtip_azon).ToList();
        }

        public ApehNyomt GetApehNyomt(int ev, string azon)
        {
            return Kozos.ApehNyomts.FirstOrDefault(n => n.ev == ev && n.nyomtip_azon == azon);
        }

        public bool ApehNyomtExist(int ev, string azon, ref string hiba)
        {
            return Kozos.ApehNyomts.Any(n => n.ev == ev && n.nyomtip_azon == azon);
        }

        /// <summary>Az év azonos fajtájú többi nyomtatványának azonosítói (a kapcsolódó nyomtatvány választásához).</summary>
        public List<string> GetAllApehNyomtAzon(short ev, short? fajta, string azon)
        {
            return Kozos.ApehNyomts.Where(n => n.ev == ev && n.nyomt_fajta == fajta && n.nyomtip_azon != azon)
                .OrderBy(n => n.nyomtip_azon).Select(n => n.nyomtip_azon).ToList();
        }

        public bool ApehNyomtMuv(ApehNyomt rec, int muvelet, ref string hiba)
        {
            if (muvelet == 2 && !ApehNyomDeleteAllKeplet(rec.ev, rec.nyomtip_azon, ref hiba)) return false;
            return TorzsMuv(Kozos.ApehNyomts, rec, muvelet, ref hiba);
        }

        public ApehNyomtKeplet GetApehNyomtKeplet(int ev, string azon, string kod)
        {
            return Kozos.ApehNyomtKeplets.FirstOrDefault(k => k.ev == ev && k.nyomtip_azon == azon && k.kod == kod);
        }

        public bool ApehNyomtKepletExists(int ev, string azon, string kod)
        {
            return Kozos.ApehNyomtKeplets.Any(k => k.ev == ev && k.nyomtip_azon == azon && k.kod == kod);
        }

        /// <summary>A nyomtatvány összes képletének törlése.</summary>
        public bool ApehNyomDeleteAllKeplet(int ev, string azon, ref string hiba)
        {
            try
            {
                foreach (ApehNyomtKeplet k in Kozos.ApehNyomtKeplets.Where(k => k.ev == ev && k.nyomtip_azon == azon).ToList()) Kozos.DeleteObject(k);
                Kozos.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                hiba = TorzsHibaSzoveg(ex);
                UndoPending(Kozos);
                return false;
            }
        }

        /// <summary>
        /// A dolgozók és az év adott fajtájú nyomtatványai. mindenparositas: minden dolgozó minden
        /// (paraméterezett) nyomtatvánnyal, Hozzarendelt jelzi a hozzárendelést; egyébként csak a
        /// meglévő hozzárendelések.
        /// </summary>
        public List<ApehDolgNyomtAdat> GetAllApehDolgNyomt(short ev, short fajta, bool mindenparositas)
        {
            List<ApehNyomt> nyomtok = GetAllApehNyomt(ev, fajta, mindenparositas);
            var hozzarendelesek = new HashSet<Tuple<int, string>>(Ceg.ApehDolgNyomts.Where(d => d.ev == ev).ToList().Select(d => Tuple.Create(d.dolg_kod, d.nyomtip_azon)));
            List<int> dolgozok = mindenparositas ? Ceg.Dolgozoes.Select(d => d.dolg_kod).ToList() : hozzarendelesek.Select(h => h.Item1).Distinct().ToList();
            List<ApehDolgNyomtAdat> lista = new List<ApehDolgNyomtAdat>();
            foreach (int dk in dolgozok.OrderBy(d => d))
            {
                foreach (ApehNyomt ny in nyomtok)
                {
                    bool van = hozzarendelesek.Contains(Tuple.Create(dk, ny.nyomtip_azon));
                    if (mindenparositas || van) lista.Add(ApehDolgNyomtAdatbol(ny, dk, van));
                }
            }
            return lista;
        }

        /// <summary>Az év adott fajtájú nyomtatványai a dolgozóhoz: Hozzarendelt, ha a dolgozó hozzá van rendelve (kapcsolt nyomtatványnál a kapcsolt azonosítón, ahogy a wind_apehdolgnyomt tárolja).</summary>
        public List<ApehDolgNyomtAdat> GetAllApehDolgNyomt(short ev, short fajta, int dolgkod)
        {
            List<string> azonok = Ceg.ApehDolgNyomts.Where(d => d.ev == ev && d.dolg_kod == dolgkod).Select(d => d.nyomtip_azon).ToList();
            return GetAllApehNyomt(ev, fajta, true).Select(ny => ApehDolgNyomtAdatbol(ny, dolgkod, azonok.Contains(string.IsNullOrWhiteSpace(ny.kapcs_azon) ? ny.nyomtip_azon : ny.kapcs_azon))).ToList();
        }

        private static ApehDolgNyomtAdat ApehDolgNyomtAdatbol(ApehNyomt ny, int dolgkod, bool hozzarendelt)
        {
            return new ApehDolgNyomtAdat()
            {
                Ev = ny.ev, NyomtipAzon = ny.nyomtip_azon, DolgKod = dolgkod, NyomtMegnev = ny.megnev, NyomtAnykNev = ny.nyomt_anyknev,
                Szulo = ny.szulo, KapcsAzon = ny.kapcs_azon, Hozzarendelt = hozzarendelt
            };
        }

        /// <summary>
        /// A dolgozók a nyomtatványhoz való hozzárendeléssel; kapcsolt nyomtatványnál a hozzárendelés
        /// a kapcsolt azonosítón (kapcsazon) áll, ahogy a wind_anykdolgozo tárolja.
        /// szures: 1 = az év során aktívak, 2 = ma aktívak, 3 = mindenki, 4 = a kezd..veg időszakban aktívak.
        /// </summary>
        public List<DolgozoKijelolAdat> GetAllDolgozoForNyomt(short ev, string azon, string kapcsazon, short szures, DateTime kezd, DateTime veg)
        {
            DateTime tol = kezd, ig = veg;
            if (szures == 1) { tol = new DateTime(ev, 1, 1); ig = new DateTime(ev, 12, 31); }
            else if (szures == 2) { tol = DateTime.Today; ig = DateTime.Today; }
            var dolgozok = Ceg.Dolgozoes.AsQueryable();
            if (szures != 3)
                dolgozok = dolgozok.Where(d => Ceg.Dolgalks.Any(a => a.dolg_kod == d.dolg_kod && (a.dolg_alk_belep == null || a.dolg_alk_belep <= ig) && (a.dolg_alk_kilep == null || a.dolg_alk_kilep >= tol)));
            string hazon = string.IsNullOrWhiteSpace(kapcsazon) ? azon : kapcsazon;
            List<int> hozzarendelt = Ceg.ApehDolgNyomts.Where(h => h.ev == ev && h.nyomtip_azon == hazon).Select(h => h.dolg_kod).ToList();
            return dolgozok.OrderBy(d => d.vezeteknev).ThenBy(d => d.utonev1).ToList().Select(d => new DolgozoKijelolAdat()
            {
                DolgKod = d.dolg_kod, Torzsszam = d.torzsszam, Adoszam = d.adoszam, Titulus = d.titulus, Vezeteknev = d.vezeteknev,
                Utonev1 = d.utonev1, Utonev2 = d.utonev2, Szuldat = d.szuldat, Hozzarendelt = hozzarendelt.Contains(d.dolg_kod),
                DolgEgyeb = d.dolg_egyeb, DolgTipus = d.dolg_tipus
            }).ToList();
        }

        /// <summary>
        /// A nyomtatványhoz hozzárendelt dolgozók kódjai. berszamfejtett: csak akiknek van számfejtése
        /// az időszakban; idoszakbanaktiv: csak akiknek van az időszakban élő alkalmazása.
        /// </summary>
        public List<int> GetAllDolgKodForNyomt(short ev, string azon, DateTime kezd, DateTime veg, bool berszamfejtett, bool idoszakbanaktiv)
        {
            var q = Ceg.ApehDolgNyomts.Where(h => h.ev == ev && h.nyomtip_azon == azon).Select(h => h.dolg_kod);
            if (berszamfejtett)
                q = q.Where(dk => Ceg.Szfejs.Any(s => s.fej_datum >= kezd && s.fej_datum <= veg && Ceg.Dolgalks.Any(a => a.dolg_alk_id == s.dolg_alk_id && a.dolg_kod == dk)));
            if (idoszakbanaktiv)
                q = q.Where(dk => Ceg.Dolgalks.Any(a => a.dolg_kod == dk && (a.dolg_alk_belep == null || a.dolg_alk_belep <= veg) && (a.dolg_alk_kilep == null || a.dolg_alk_kilep >= kezd)));
            return q.Distinct().ToList();
        }

        /// <summary>A nyomtatvány cég szerinti bevallási gyakorisága (ApehNyomtGyak.nyomtip_nb); 0, ha nincs megadva.</summary>
        public short GetNyomtatvanyGyakorisagANYK(short ev, string azon)
        {
            return Ceg.ApehNyomtGyaks.Where(g => g.ev == ev && g.nyomtip_azon == azon).Select(g => g.nyomtip_nb).FirstOrDefault();
        }

        /// <summary>Az év adott fajtájú nyomtatványai a cég bevallási gyakoriságával (0, ha nincs megadva).</summary>
        public List<ApehNyomtGyakAdat> GetAllApehNyomtGyak(short ev, short fajta)
        {
            Dictionary<string, short> gyak = Ceg.ApehNyomtGyaks.Where(g => g.ev == ev).ToList().GroupBy(g => g.nyomtip_azon).ToDictionary(g => g.Key, g => g.First().nyomtip_nb);
            return GetAllApehNyomt(ev, fajta, false).Select(ny => new ApehNyomtGyakAdat()
            {
                Ev = ny.ev, NyomtipAzon = ny.nyomtip_azon, NyomtMegnev = ny.megnev, NyomtAnykNev = ny.nyomt_anyknev,
                NyomtipNb = gyak.ContainsKey(ny.nyomtip_azon) ? gyak[ny.nyomtip_azon] : (short)0
            }).ToList();
        }

        public bool ApehNyomtGyakExists(short ev, string azon)
        {
            return Ceg.ApehNyomtGyaks.Any(g => g.ev == ev && g.nyomtip_azon == azon);
        }

        public bool ApehNyomtGyakMuv(ApehNyomtGyak rec, int muvelet, ref string hiba)
        {
            return TorzsMuv(Ceg.ApehNyomtGyaks, rec, muvelet, ref hiba);
        }

        /// <summary>A dolgozók neve és adóazonosítója a kódjaik sorrendjében.</summary>
        public List<ApehNyomtListaDolgozo> GetApehDolgozoAdatToList(List<int> dolgkodok)
        {
            if (dolgkodok == null) return new List<ApehNyomtListaDolgozo>();
            var dolgozok = Ceg.Dolgozoes.Where(d => dolgkodok.Contains(d.dolg_kod)).ToList();
            return dolgozok.OrderBy(d => d.vezeteknev).ThenBy(d => d.utonev1)
                .Select(d => new ApehNyomtListaDolgozo() { DolgKod = d.dolg_kod, DolgNev = DolgNev(d), Adoazon = d.adoszam }).ToList();
        }

        #endregion

        #region ANYK paraméter állomány

        // Az ANYK paraméter állomány a wind_apehnyomt exportjának szöveges formája (1250-es kódlap):
        // fejsorok "^name     APEH nyomtatványok", "^ev       ÉÉÉÉ", "^program  BER.NET",
        // "^ver      ÉÉÉÉ.HH.NN", majd "^tablenameNYT" (nyomtatványok) és "^tablenameNYO" (képletek)
        // alatt "^fields   " sorok, |-lal elválasztott mezőkkel (strproc.kikap).

        /// <summary>Az ANYK állomány fájltípusa a FileDownLoadService-ben.</summary>
        private const int AnykParFajlTipus = 5;

        private static string AnykParFajl(short ev)
        {
            return mproc.TemplatePath() + prgvar.BerANYKParamNev.Replace("9999", ev.ToString());
        }

        private static string AnykFejMezo(string[] sorok, string kulcs)
        {
            string sor = sorok.FirstOrDefault(s => s.Length > 10 && s.Substring(0, 10).Trim().ToLower() == kulcs);
            return sor == null ? null : sor.Substring(10).Trim();
        }

        /// <summary>
        /// Az év ANYK paraméter állománya a template könyvtárban; nyomtatvanyok: az állomány
        /// nyomtatványainak azonosítói. Nincs állomány, vagy nem az évé: null.
        /// </summary>
        public sablon GetANYKParSablon(short ev, ref string[] nyomtatvanyok)
        {
            string fajl = AnykParFajl(ev);
            if (!File.Exists(fajl)) return null;
            string[] sorok = File.ReadAllLines(fajl, Encoding.GetEncoding(1250));
            if (AnykFejMezo(sorok, "^ev") != ev.ToString()) return null;
            string ver = AnykFejMezo(sorok, "^ver");
            List<string> azonok = new List<string>();
            string tabla = string.Empty;
            foreach (string sor in sorok.Where(s => s.Length >= 10))
            {
                string kulcs = sor.Substring(0, 10).Trim();
                if (kulcs == "^tablename") tabla = sor.Substring(10, 3).ToUpper();
                else if (kulcs == "^fields" && tabla == "NYT") azonok.Add(strproc.kikap(0, sor));
            }
            nyomtatvanyok = azonok.ToArray();
            return new sablon()
            {
                displnev = AnykFejMezo(sorok, "^name"),
                filenev = fajl,
                verzio = string.IsNullOrWhiteSpace(ver) ? File.GetLastWriteTime(fajl) : DateTime.ParseExact(ver, "yyyy.MM.dd", System.Globalization.CultureInfo.InvariantCulture)
            };
        }

        /// <summary>
        /// A nyomtatvanyok nyomtatványait és képleteiket az állományból tölti a közös adatbázisba (a
        /// nyomtatvány régi képletei törlődnek), majd az év időszakában az ANYK paraméterek verziója
        /// a sablon verziója lesz.
        /// </summary>
        public bool AnykParamBeolvas(sablon sab, short ev, string[] nyomtatvanyok, ref string hiba)
        {
            try
            {
                string[] sorok = File.ReadAllLines(sab.filenev, Encoding.GetEncoding(1250));
                bool netes = (AnykFejMezo(sorok, "^program") ?? "").ToUpper().StartsWith("BER.NET");
                HashSet<string> azonok = new HashSet<string>(nyomtatvanyok ?? new string[0]);
                foreach (string azon in azonok)
                {
                    foreach (ApehNyomtKeplet k in Kozos.ApehNyomtKeplets.Where(k => k.ev == ev && k.nyomtip_azon == azon).ToList()) Kozos.DeleteObject(k);
                }
                string tabla = string.Empty;
                foreach (string sor in sorok.Where(s => s.Length >= 10))
                {
                    string kulcs = sor.Substring(0, 10).Trim();
                    if (kulcs == "^tablename") { tabla = sor.Substring(10, 3).ToUpper(); continue; }
                    if (kulcs != "^fields" || !azonok.Contains(strproc.kikap(0, sor))) continue;
                    if (tabla == "NYT") AnykNyomtatvanySor(ev, sor, netes);
                    else if (tabla == "NYO") AnykKepletSor(ev, sor);
                }
                Kozos.SaveChanges();
                Idoszak_ber idoszak = Kozos.Idoszak_ber.FirstOrDefault(i => i.idoszak_azonosito == ev);
                if (idoszak != null)
                {
                    IdoszakParameter ipar = XmlbolOlvas<IdoszakParameter>(idoszak.hpparam);
                    ipar.ANYKParVerzio = sab.verzio;
                    idoszak.hpparam = ParamXmlbe(ipar);
                    Kozos.SaveChanges();
                }
                return true;
            }
            catch (Exception ex)
            {
                hiba = TorzsHibaSzoveg(ex);
                UndoPending(Kozos);
                return false;
            }
        }

        private void AnykNyomtatvanySor(short ev, string sor, bool netes)
        {
            string azon = strproc.kikap(0, sor);
            ApehNyomt ny = Kozos.ApehNyomts.FirstOrDefault(n => n.ev == ev && n.nyomtip_azon == azon);
            if (ny == null)
            {
                ny = new ApehNyomt() { ev = ev, nyomtip_azon = azon };
                Kozos.ApehNyomts.AddObject(ny);
            }
            ny.megnev = strproc.kikap(1, sor);
            ny.tablazat = short.Parse(strproc.kikap(3, sor));
            string mezo = strproc.kikap(4, sor);
            ny.nyomtip_friss = string.IsNullOrWhiteSpace(mezo) ? (DateTime?)null : Convert.ToDateTime(mezo);
            ny.kapcs_azon = strproc.kikap(5, sor);
            mezo = strproc.kikap(6, sor);
            ny.szulo = string.IsNullOrWhiteSpace(mezo) ? (short?)null : short.Parse(mezo);
            mezo = strproc.kikap(7, sor);
            ny.nyomt_fajta = string.IsNullOrWhiteSpace(mezo) ? (short?)null : short.Parse(mezo);
            ny.nyomt_anyknev = strproc.kikap(8, sor);
            if (netes)
            {
                ny.nyomtip_inf = strproc.kikap(9, sor);
                ny.egyebpar = strproc.kikap(10, sor);
            }
        }

        private void AnykKepletSor(short ev, string sor)
        {
            Func<int, short> szam = i => { string m = strproc.kikap(i, sor); return string.IsNullOrWhiteSpace(m) ? (short)0 : short.Parse(m); };
            apehnyomtsorparamtipus par = new apehnyomtsorparamtipus()
            {
                DinamikusOldal = szam(8), Keplet = strproc.kikap(9, sor), Hasznalt = szam(10), Ezerre = szam(11),
                IntervallKezd = strproc.kikap(12, sor), IntervallVeg = strproc.kikap(13, sor), KellNulla = szam(14),
                DinamikusIsm = szam(15), IntervallEv = szam(16), Feltetel = strproc.kikap(19, sor)
            };
            Kozos.ApehNyomtKeplets.AddObject(new ApehNyomtKeplet()
            {
                ev = ev, nyomtip_azon = strproc.kikap(0, sor), kod = strproc.kikap(1, sor), adoazon = strproc.kikap(2, sor),
                adattip = strproc.kikap(3, sor), maxhossz = szam(4), lap = strproc.kikap(5, sor), sor = szam(6), oszlop = szam(7),
                sorparam = ParamXmlbe(par), eazon = strproc.kikap(20, sor)
            });
        }

        /// <summary>
        /// Letölti az év ANYK paraméter állományát a szerverről a template könyvtárba, és ha újabb
        /// az évben betöltöttnél, be is tölti az összes nyomtatványát.
        /// </summary>
        public bool DownloadANYKParFromServer(short ev, ref string hiba)
        {
            string letoltott = string.Empty;
            int status = FileDownLoadService(AnykParFajlTipus, ev, ref letoltott, null);
            if (status != 0)
            {
                hiba = prgvar.DownloadHibak.Where(h => h.Kod == status).Select(h => h.Nev).FirstOrDefault() ?? ("Sikertelen letöltés: " + status.ToString());
                return false;
            }
            // A szerver az exporthoz hasonlóan a program zip jelszavával tömörítve küldi.
            using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(letoltott))
            {
                zip.Password = prgvar.ZipPass;
                using (FileStream fs = File.Create(AnykParFajl(ev))) zip.Entries.First().Extract(fs);
            }
            string[] nyomtatvanyok = new string[0];
            sablon sab = GetANYKParSablon(ev, ref nyomtatvanyok);
            if (sab == null)
            {
                hiba = "A letöltött ANYK paraméter állomány nem a " + ev.ToString() + ". évhez tartozik.";
                return false;
            }
            Idoszak_ber idoszak = Kozos.Idoszak_ber.FirstOrDefault(i => i.idoszak_azonosito == ev);
            IdoszakParameter ipar = idoszak == null ? new IdoszakParameter() : XmlbolOlvas<IdoszakParameter>(idoszak.hpparam);
            if (ipar.ANYKParVerzio.HasValue && ipar.ANYKParVerzio.Value >= sab.verzio) return true;
            return AnykParamBeolvas(sab, ev, nyomtatvanyok, ref hiba);
        }

        #endregion

        #region Feladási paraméterek

        public List<FeladParamTipus> GetAllFeladParamTipus(short ev)
        {
            return Kozos.FeladParamTipus.Where(t => t.ev == ev).OrderBy(t => t.fpt_tip).ToList();
        }

        public List<FeladParam> GetAllFeladParam(short ev, int tipus)
        {
            return Kozos.FeladParam.Where(p => p.ev == ev && p.fpt_tip == tipus).OrderBy(p => p.fp_sorrend).ThenBy(p => p.fp_kod).ToList();
        }

        public bool FeladParamMuv(FeladParam rec, int muvelet, ref string hiba)
        {
            return TorzsMuv(Kozos.FeladParam, rec, muvelet, ref hiba);
        }

        /// <summary>Törléskor a típus paraméterei is törlődnek.</summary>
        public bool FeladParamTipusMuv(FeladParamTipus rec, int muvelet, ref string hiba)
        {
            if (muvelet == 2)
            {
                foreach (FeladParam p in Kozos.FeladParam.Where(p => p.ev == rec.ev && p.fpt_tip == rec.fpt_tip).ToList()) Kozos.DeleteObject(p);
            }
            return TorzsMuv(Kozos.FeladParamTipus, rec, muvelet, ref hiba);
        }

        /// <summary>Új paraméterkód a típuson belül: gyártói módban a rendszer-, egyébként a felhasználói tartományban.</summary>
        public int UjFeladParamKod(short ev, int tipus, bool rendszer)
        {
            return UjKodTartomanyban(Kozos.FeladParam.Where(p => p.ev == ev && p.fpt_tip == tipus).Select(p => p.fp_kod).ToList(), rendszer);
        }

        /// <summary>A forrásév/-típus paramétereinek átmásolása a célév/-típusba (a cél meglévő paraméterei helyett).</summary>
        public bool FeladParamAttolt(short forrasev, int forrastipus, short celev, int celtipus, ref string hiba)
        {
            try
            {
                foreach (FeladParam p in Kozos.FeladParam.Where(p => p.ev == celev && p.fpt_tip == celtipus).ToList()) Kozos.DeleteObject(p);
                foreach (FeladParam p in Kozos.FeladParam.Where(p => p.ev == forrasev && p.fpt_tip == forrastipus).ToList())
                {
                    Kozos.FeladParam.AddObject(new FeladParam()
                    {
                        ev = celev, fpt_tip = celtipus, fp_kod = p.fp_kod, fp_megnev = p.fp_megnev, fp_T = p.fp_T, fp_K = p.fp_K,
                        fp_keplet = p.fp_keplet, fp_sorrend = p.fp_sorrend
                    });
                }
                Kozos.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                hiba = TorzsHibaSzoveg(ex);
                UndoPending(Kozos);
                return false;
            }
        }

        /// <summary>Az időszak számfejtéseinek munkaszámos felbontásaiban (Mfelb) előforduló munkaszámok.</summary>
        public List<string> IdoszakbanHasznaltMunkaszamok(DateTime tol, DateTime ig)
        {
            return Ceg.Mfelbs.Where(m => m.fej_datum >= tol && m.fej_datum <= ig && m.m_kod != null && m.m_kod != "")
                .Select(m => m.m_kod).Distinct().OrderBy(m => m).ToList();
        }

        #endregion

        #region Átalányadózó számlái, kiegyenlítései, bevételei

        /// <summary>Az átalányadózó számlái; csakaktualis: csak az időszak (év) során kiállítottak.</summary>
        public List<AtalanySzamla> GetAllAtalanySzamla(short idoszak, bool csakaktualis)
        {
            var q = Ceg.AtalanySzamlas.AsQueryable();
            if (csakaktualis) q = q.Where(s => s.szamla_kiall_dat.Year == idoszak);
            return q.OrderBy(s => s.szamla_kiall_dat).ThenBy(s => s.szamla_szam).ToList();
        }

        public AtalanySzamla GetAtalanySzamla(string szamlaszam)
        {
            return Ceg.AtalanySzamlas.FirstOrDefault(s => s.szamla_szam == szamlaszam);
        }

        public bool AtalanySzamlaszamExists(string szamlaszam)
        {
            return Ceg.AtalanySzamlas.Any(s => s.szamla_szam == szamlaszam);
        }

        /// <summary>A számlaszámú számla azonosítója; 0, ha nincs ilyen.</summary>
        public int GetSzamlaidToAtalanySzamlaszam(string szamlaszam)
        {
            return Ceg.AtalanySzamlas.Where(s => s.szamla_szam == szamlaszam).Select(s => s.szamla_id).FirstOrDefault();
        }

        /// <summary>Új számlánál a számla kap azonosítót (eddigi legnagyobb + 1); törléskor a kiegyenlítései is törlődnek.</summary>
        public bool AtalanySzamlaMuv(AtalanySzamla rec, int muvelet, ref string hiba)
        {
            if (muvelet == 0 && rec.szamla_id == 0) rec.szamla_id = (Ceg.AtalanySzamlas.Max(s => (int?)s.szamla_id) ?? 0) + 1;
            if (muvelet == 2)
            {
                int id = rec.szamla_id;
                foreach (AtalanyKiegy k in Ceg.AtalanyKiegies.Where(k => k.szamla_id == id).ToList()) Ceg.DeleteObject(k);
            }
            return TorzsMuv(Ceg.AtalanySzamlas, rec, muvelet, ref hiba);
        }

        public List<AtalanyKiegy> GetAllAtalanyKiegy()
        {
            return Ceg.AtalanyKiegies.OrderBy(k => k.kiegy_dat).ToList();
        }

        public List<AtalanyKiegy> GetAllKiegyForAtalanySzamla(int szamlaid)
        {
            return Ceg.AtalanyKiegies.Where(k => k.szamla_id == szamlaid).OrderBy(k => k.kiegy_dat).ToList();
        }

        public List<AtalanyKiegy> GetAllAtalanyKiegyForEv(short ev)
        {
            return Ceg.AtalanyKiegies.Where(k => k.kiegy_dat.Year == ev).OrderBy(k => k.kiegy_dat).ToList();
        }

        public bool VanKiegyAtalanySzamlahoz(int szamlaid)
        {
            return Ceg.AtalanyKiegies.Any(k => k.szamla_id == szamlaid);
        }

        /// <summary>Új kiegyenlítés azonosítója a számlán belül az eddigi legnagyobb + 1.</summary>
        public bool AtalanyKiegyMuv(AtalanyKiegy rec, int muvelet, ref string hiba)
        {
            if (muvelet == 0 && rec.kiegy_id == 0)
            {
                int szid = rec.szamla_id;
                rec.kiegy_id = (Ceg.AtalanyKiegies.Where(k => k.szamla_id == szid).Max(k => (int?)k.kiegy_id) ?? 0) + 1;
            }
            return TorzsMuv(Ceg.AtalanyKiegies, rec, muvelet, ref hiba);
        }

        /// <summary>
        /// A listához az év (eves) vagy a negyedév kiegyenlítései a számláik adataival, a
        /// negyedév és a negyedéven belüli hónap sorszámával.
        /// </summary>
        public List<AtalanyListaAdat> AtalanyListaAdatLevalogat(bool eves, short ev, short negyedev)
        {
            DateTime tol = eves ? new DateTime(ev, 1, 1) : new DateTime(ev, (negyedev - 1) * 3 + 1, 1);
            DateTime ig = eves ? new DateTime(ev, 12, 31) : tol.AddMonths(3).AddDays(-1);
            var sorok = (from k in Ceg.AtalanyKiegies
                         join s in Ceg.AtalanySzamlas on k.szamla_id equals s.szamla_id
                         where k.kiegy_dat >= tol && k.kiegy_dat <= ig
                         orderby k.kiegy_dat, s.szamla_szam
                         select new { k, s }).ToList();
            return sorok.Select(x => new AtalanyListaAdat()
            {
                NegyedevSorszam = (short)((x.k.kiegy_dat.Month - 1) / 3 + 1),
                NegyedevhonapSorszam = (short)((x.k.kiegy_dat.Month - 1) % 3 + 1),
                Szamlaszam = x.s.szamla_szam, SzamlaKiallDat = x.s.szamla_kiall_dat, KiegyDat = x.k.kiegy_dat,
                FizHatarido = x.s.szamla_fiz_hatarido, Brutto = x.s.szamla_brutto, Netto = x.s.szamla_netto,
                VevoNev = x.s.szamla_vevonev, VevoAdoszam = x.s.szamla_vevoadoszam, KiegyBrutto = x.k.kiegy_brutto, KiegyNetto = x.k.kiegy_netto
            }).ToList();
        }

        public List<AtalanyBevetel> GetAllAtalanyBevetelForEv(short ev)
        {
            return Ceg.AtalanyBevetels.Where(b => b.ev == ev).OrderBy(b => b.honap).ToList();
        }

        public bool AtalanyBevetelExists(AtalanyBevetel rec)
        {
            return Ceg.AtalanyBevetels.Any(b => b.ev == rec.ev && b.honap == rec.honap);
        }

        public bool AtalanyBevetelMuv(AtalanyBevetel rec, int muvelet, ref string hiba)
        {
            return TorzsMuv(Ceg.AtalanyBevetels, rec, muvelet, ref hiba);
        }

        public List<AtalanyBevetelBonta> GetAtalanyadozoBevetelBontasok(int ev, int honap)
        {
            return Ceg.AtalanyBevetelBontas.Where(b => b.ev == ev && b.honap == honap).OrderBy(b => b.datumtol).ToList();
        }

        public bool AtalanyadozoBevetelBontasokTorol(int ev, int honap, ref string hiba)
        {
            try
            {
                foreach (AtalanyBevetelBonta b in Ceg.AtalanyBevetelBontas.Where(b => b.ev == ev && b.honap == honap).ToList()) Ceg.DeleteObject(b);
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

        public bool AtalanyBevetelBontasMuv(AtalanyBevetelBonta rec, int muvelet, ref string hiba)
        {
            return TorzsMuv(Ceg.AtalanyBevetelBontas, rec, muvelet, ref hiba);
        }

        /// <summary>A hónapban kezdődő jogviszony-minősítés és nyugdíjas státusz változások napjai, időrendben.</summary>
        public List<DateTime> JogviszMinValtasokHonapban(int ev, int honap)
        {
            List<DateTime> napok = Ceg.JogviszMins.Where(j => j.erv_kezd.Year == ev && j.erv_kezd.Month == honap).Select(j => j.erv_kezd).ToList();
            napok.AddRange(Ceg.Dolgnyugs.Where(n => n.dny_naptol.Year == ev && n.dny_naptol.Month == honap).Select(n => n.dny_naptol).ToList());
            return napok.Distinct().OrderBy(d => d).ToList();
        }

        /// <summary>Az év során kezdődő nyugdíjas státuszok (Dolgnyug) első napjai, időrendben.</summary>
        public List<DateTime> JogviszMinValtasokNyugdijasra(short ev)
        {
            return Ceg.Dolgnyugs.Where(n => n.dny_naptol.Year == ev).Select(n => n.dny_naptol).Distinct().OrderBy(d => d).ToList();
        }

        /// <summary>Az év honap havi összes számfejtését hibásnak (újraszámolandónak) jelöli kod kóddal.</summary>
        public bool PSzfejSetHibas(short ev, int honap, int kod, ref string hiba)
        {
            try
            {
                foreach (Szfej f in Ceg.Szfejs.Where(s => s.fej_datum.Year == ev && s.fej_datum.Month == honap).ToList()) f.fej_hibasszamfejt = (short)kod;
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

        #region ANYK feladás adatai

        /// <summary>A betegszabadság szabadság típusának kódja.</summary>
        private const string BetegszabKod = "04";

        private List<HibasSzamfejtes> HibasSzamfejtesek(IEnumerable<Dolgalk> alkok, Func<Dolgalk, DateTime?> datum, Func<Dolgalk, int> hibakod)
        {
            List<HibasSzamfejtes> lista = new List<HibasSzamfejtes>();
            foreach (Dolgalk a in alkok)
            {
                Dolgozo d = GetDolgozo(a.dolg_kod);
                lista.Add(new HibasSzamfejtes()
                {
                    DolgKod = a.dolg_kod, DolgTipus = d == null ? (short)0 : d.dolg_tipus, DolgNev = d == null ? string.Empty : DolgNev(d),
                    Alkkar = a.alk_azon, Szamfejtdat = datum(a), HibaKod = hibakod(a)
                });
            }
            return lista;
        }

        /// <summary>
        /// Azok az alkalmazások, amelyeknek van számfejtése az időszakban, de dolgozójuk nincs a
        /// dolgkodok között. nemegyszerusitett: az egyszerűsített foglalkoztatásúak kimaradnak.
        /// </summary>
        public List<HibasSzamfejtes> GetVanSzamfejtesIdoszakbanNincsHozzarendeles(List<int> dolgkodok, DateTime kezd, DateTime veg, bool nemegyszerusitett)
        {
            dolgkodok = dolgkodok ?? new List<int>();
            var fejek = Ceg.Szfejs.Where(s => s.fej_datum >= kezd && s.fej_datum <= veg).ToList();
            List<int> alkidk = fejek.Select(s => s.dolg_alk_id).Distinct().ToList();
            var alkok = Ceg.Dolgalks.Where(a => alkidk.Contains(a.dolg_alk_id) && !dolgkodok.Contains(a.dolg_kod)).ToList();
            if (nemegyszerusitett) alkok = alkok.Where(a => string.IsNullOrWhiteSpace(a.egyszeru_jelleg)).ToList();
            return HibasSzamfejtesek(alkok, a => fejek.Where(s => s.dolg_alk_id == a.dolg_alk_id).Max(s => (DateTime?)s.fej_datum), a => 0);
        }

        /// <summary>A dolgozók időszakban élő (nem egyszerűsített) alkalmazásai, amelyeknek nincs számfejtése az időszakban.</summary>
        public List<HibasSzamfejtes> GetNincsSzamfejtesIdoszakban(List<int> dolgkodok, DateTime kezd, DateTime veg)
        {
            dolgkodok = dolgkodok ?? new List<int>();
            var alkok = ErvenyesAlkalmazasok(kezd, veg).Where(a => dolgkodok.Contains(a.dolg_kod)
                    && !Ceg.Szfejs.Any(s => s.dolg_alk_id == a.dolg_alk_id && s.fej_datum >= kezd && s.fej_datum <= veg)).ToList()
                .Where(a => string.IsNullOrWhiteSpace(a.egyszeru_jelleg));
            return HibasSzamfejtesek(alkok, a => null, a => 0);
        }

        /// <summary>A dolgozók alkalmazásai, amelyeknek van egyszerűsített foglalkoztatás napja az időszakban, de nincs számfejtése.</summary>
        public List<HibasSzamfejtes> GetNincsSzamfejtesIdoszakbanZ(List<int> dolgkodok, DateTime kezd, DateTime veg)
        {
            dolgkodok = dolgkodok ?? new List<int>();
            var alkok = Ceg.Dolgalks.Where(a => dolgkodok.Contains(a.dolg_kod)
                && Ceg.Efoglalks.Any(e => e.dolg_alk_id == a.dolg_alk_id && e.ef_torolt == 0 && e.ef_tol >= kezd && e.ef_tol <= veg)
                && !Ceg.Szfejs.Any(s => s.dolg_alk_id == a.dolg_alk_id && s.fej_datum >= kezd && s.fej_datum <= veg)).ToList();
            return HibasSzamfejtesek(alkok, a => null, a => 0);
        }

        /// <summary>A dolgozók időszakbeli hibásnak jelölt számfejtései, a hiba kódjával.</summary>
        public List<HibasSzamfejtes> GetSzamfejtesHibaListIdoszakban(List<int> dolgkodok, DateTime kezd, DateTime veg)
        {
            dolgkodok = dolgkodok ?? new List<int>();
            var sorok = (from s in Ceg.Szfejs
                         join a in Ceg.Dolgalks on s.dolg_alk_id equals a.dolg_alk_id
                         where dolgkodok.Contains(a.dolg_kod) && s.fej_datum >= kezd && s.fej_datum <= veg && s.fej_hibasszamfejt != 0
                         orderby s.fej_datum
                         select new { s, a }).ToList();
            List<HibasSzamfejtes> lista = new List<HibasSzamfejtes>();
            foreach (var x in sorok)
            {
                lista.AddRange(HibasSzamfejtesek(new[] { x.a }, a => x.s.fej_datum, a => x.s.fej_hibasszamfejt));
            }
            return lista;
        }

        /// <summary>
        /// A dolgozók alkalmazásainak az időszakban lezárt korábbi állapotai (DolgalkElozm) a
        /// mostani adatokkal: a változás napja a régi állapot utolsó napja utáni nap.
        /// </summary>
        public List<DolgAlkValtozasAdat> GetAllDolgAlkValtozasInIdoszak(List<int> dolgkodok, DateTime kezd, DateTime veg)
        {
            dolgkodok = dolgkodok ?? new List<int>();
            var elozok = Ceg.DolgalkElozms.Where(e => dolgkodok.Contains(e.dolg_kod) && e.dolg_alk_vegdat >= kezd && e.dolg_alk_vegdat <= veg)
                .OrderBy(e => e.dolg_kod).ThenBy(e => e.dolg_alk_vegdat).ToList();
            List<DolgAlkValtozasAdat> lista = new List<DolgAlkValtozasAdat>();
            foreach (DolgalkElozm e in elozok)
            {
                Dolgalk u = GetDolgAlk(e.dolg_alk_id);
                if (u == null) continue;
                lista.Add(new DolgAlkValtozasAdat()
                {
                    DolgKod = e.dolg_kod, KapcsAzon = e.alk_kapcs, AbeJelleg = u.alkmin_kod, ValtozasDatuma = e.dolg_alk_vegdat.Value.AddDays(1),
                    KajKezd = e.dolg_alk_belep, KajVeg = e.dolg_alk_kilep, KajViszkod = e.bjogvisz_kod, KaFeor = e.feor08_kod, KaFeor93 = e.feor_kod, KaOra = e.dolg_alk_ora,
                    UjKezd = u.dolg_alk_belep, UjVeg = u.dolg_alk_kilep, UjViszkod = u.bjogvisz_kod, UjFeor = u.feor08_kod, UjOra = u.dolg_alk_ora,
                    AbeRegi = false
                });
            }
            return lista;
        }

        /// <summary>
        /// A dolgozó időszakban élő alkalmazásai, az időszakra szűkített kezdő és záró nappal.
        /// alkmodszures: csak az alkmodok (vesszővel vagy pontosvesszővel elválasztott alkalmazás
        /// módok) közé tartozók.
        /// </summary>
        public List<DolgAlkIdoszak> GetDolgAlkIdoszakForDolg(int dolgkod, DateTime kezd, DateTime veg, bool alkmodszures, string alkmodok)
        {
            IEnumerable<Dolgalk> alkok = ErvenyesAlkalmazasok(kezd, veg).Where(a => a.dolg_kod == dolgkod).ToList();
            if (alkmodszures)
            {
                List<string> modok = (alkmodok ?? "").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(m => m.Trim()).ToList();
                alkok = alkok.Where(a => modok.Contains((a.alk_azon ?? "").Trim()));
            }
            return alkok.OrderBy(a => a.dolg_alk_belep).Select(a =>
            {
                DateTime tol = a.dolg_alk_belep.HasValue && a.dolg_alk_belep.Value > kezd ? a.dolg_alk_belep.Value : kezd;
                DateTime ig = a.dolg_alk_kilep.HasValue && a.dolg_alk_kilep.Value < veg ? a.dolg_alk_kilep.Value : veg;
                return new DolgAlkIdoszak()
                {
                    DolgAlkId = a.dolg_alk_id, ElszKezd = tol, ElszVeg = ig, ElteroIdoszak = (short)(tol != kezd || ig != veg ? 1 : 0),
                    Feor08Kod = a.feor08_kod, PIdoszak = 0, DolgAlkTR = a.dolg_alk_tr, HetiOra = a.dolg_alk_ora, DolgKod = a.dolg_kod,
                    AlkKapcs = a.alk_kapcs, AlkminKod = a.alkmin_kod, NyugStatusz = NyugStatuszNapon(a.dolg_kod, ig),
                    JogviszSorsz = JogviszMinNapon(a.dolg_alk_id, ig)
                };
            }).ToList();
        }

        private string NyugStatuszNapon(int dolgkod, DateTime datum)
        {
            short? st = Ceg.Dolgnyugs.Where(n => n.dolg_kod == dolgkod && n.dny_naptol <= datum && (n.dny_napig == null || n.dny_napig >= datum))
                .OrderByDescending(n => n.dny_naptol).Select(n => n.dny_statusz).FirstOrDefault();
            return st.HasValue ? st.Value.ToString() : string.Empty;
        }

        private string JogviszMinNapon(int dolgalkid, DateTime datum)
        {
            return Ceg.JogviszMins.Where(j => j.dolg_alk_id == dolgalkid && j.erv_kezd <= datum).OrderByDescending(j => j.erv_kezd)
                .Select(j => j.jogvisz_bjogvisz_kod).FirstOrDefault() ?? string.Empty;
        }

        /// <summary>
        /// A dolgozó jogviszony-minősítés (JogviszMin) szerinti időszakai a kezd..veg negyedév
        /// honap-adik (1..3) hónapjában: egy minősítés a kezdőnapjától a következő minősítés előtti
        /// napig, illetve az alkalmazás végéig tart; Jelleg a minősítés típusa.
        /// </summary>
        public List<AtalanyadozoIdoszakAdat> GetAtalanyadozoIdoszak(int dolgkod, DateTime kezd, DateTime veg, int honap)
        {
            List<AtalanyadozoIdoszakAdat> lista = new List<AtalanyadozoIdoszakAdat>();
            DateTime hoKezd = new DateTime(kezd.Year, kezd.Month, 1).AddMonths(honap - 1);
            if (hoKezd > kezd) kezd = hoKezd;
            if (hoKezd.AddMonths(1).AddDays(-1) < veg) veg = hoKezd.AddMonths(1).AddDays(-1);
            foreach (Dolgalk a in ErvenyesAlkalmazasok(kezd, veg).Where(a => a.dolg_kod == dolgkod).ToList())
            {
                int id = a.dolg_alk_id;
                List<JogviszMin> minok = Ceg.JogviszMins.Where(j => j.dolg_alk_id == id).OrderBy(j => j.erv_kezd).ToList();
                for (int i = 0; i < minok.Count; i++)
                {
                    DateTime tol = minok[i].erv_kezd;
                    DateTime ig = i + 1 < minok.Count ? minok[i + 1].erv_kezd.AddDays(-1) : (a.dolg_alk_kilep ?? veg);
                    if (tol < kezd) tol = kezd;
                    if (ig > veg) ig = veg;
                    if (tol > ig) continue;
                    lista.Add(new AtalanyadozoIdoszakAdat()
                    {
                        DolgAlkId = id, KezdoDatum = tol, BefejezoDatum = ig, Jelleg = minok[i].tipus, NyugStatusz = NyugStatuszNapon(dolgkod, ig),
                        JogviszMin = minok[i].jogvisz_bjogvisz_kod, JogviszSorsz = (i + 1).ToString(), NapokSzama = (ig - tol).Days + 1,
                        KiesNapokSzama = IdoadatToKiesoIdoListForDolgalk(id, tol, ig).Sum(k => (int)k.KiesNap)
                    });
                }
            }
            return lista;
        }

        /// <summary>A dolgozó egyszerűsített foglalkoztatás napjai az időszakban.</summary>
        public List<Efoglalk> GetAllEfoglalkforDolg(int dolgkod, DateTime kezd, DateTime veg)
        {
            List<int> alkok = Ceg.Dolgalks.Where(a => a.dolg_kod == dolgkod).Select(a => a.dolg_alk_id).ToList();
            return Ceg.Efoglalks.Where(e => alkok.Contains(e.dolg_alk_id) && e.ef_torolt == 0 && e.ef_tol >= kezd && e.ef_tol <= veg).OrderBy(e => e.ef_tol).ToList();
        }

        public List<Efoglalk> GetAllEfoglalkforDolgAlk(int dolgalkid, DateTime kezd, DateTime veg)
        {
            return Ceg.Efoglalks.Where(e => e.dolg_alk_id == dolgalkid && e.ef_torolt == 0 && e.ef_tol >= kezd && e.ef_tol <= veg).OrderBy(e => e.ef_tol).ToList();
        }

        /// <summary>A dolgozók egyszerűsített foglalkoztatású alkalmazásai, amelyeknek van napja az időszakban.</summary>
        public List<Zalkdat> GetAllEgyszeruDolgDolgAlkForDolgalkok(List<int> dolgkodok, DateTime kezd, DateTime veg)
        {
            dolgkodok = dolgkodok ?? new List<int>();
            var alkok = Ceg.Dolgalks.Where(a => dolgkodok.Contains(a.dolg_kod) && a.egyszeru_jelleg != null && a.egyszeru_jelleg != ""
                && Ceg.Efoglalks.Any(e => e.dolg_alk_id == a.dolg_alk_id && e.ef_torolt == 0 && e.ef_tol >= kezd && e.ef_tol <= veg)).ToList();
            List<Zalkdat> lista = new List<Zalkdat>();
            foreach (Dolgalk a in alkok)
            {
                Dolgozo d = GetDolgozo(a.dolg_kod);
                lista.Add(new Zalkdat()
                {
                    DolgKod = a.dolg_kod, DolgAlkId = a.dolg_alk_id, DolgNev = d == null ? "" : DolgNev(d), Adoszam = d == null ? "" : d.adoszam,
                    Tajszam = d == null ? "" : d.tajszam, EfJelleg = a.egyszeru_jelleg, Belep = a.dolg_alk_belep, Kilep = a.dolg_alk_kilep, Bjelleg = a.bjogvisz_kod
                });
            }
            return lista;
        }

        /// <summary>Az alkalmazás betegszabadság napjai egybefüggő szakaszonként.</summary>
        public List<KiesoIdoAdat> IdoadatToBetegszabListForDolgAlk(int dolgalkid, DateTime kezd, DateTime veg)
        {
            var napok = Ceg.Idoadats.Where(i => i.dolg_alk_id == dolgalkid && i.datum >= kezd && i.datum <= veg && i.tenyszabtipkod == BetegszabKod)
                .OrderBy(i => i.datum).Select(i => i.datum).ToList();
            List<KiesoIdoAdat> lista = new List<KiesoIdoAdat>();
            KiesoIdoAdat akt = null;
            foreach (DateTime nap in napok)
            {
                if (akt != null && akt.KiesIg.AddDays(1) == nap) { akt.KiesIg = nap; akt.KiesNap += 1; continue; }
                akt = new KiesoIdoAdat() { KiesTol = nap, KiesIg = nap, KiesNap = 1, IdoKod = BetegszabKod, IdoMegnev = "Betegszabadság" };
                lista.Add(akt);
            }
            return lista;
        }

        public List<KiesoIdoAdat> IdoadatToBetegszabListForDolg(int dolgkod, DateTime kezd, DateTime veg)
        {
            List<KiesoIdoAdat> lista = new List<KiesoIdoAdat>();
            foreach (int id in Ceg.Dolgalks.Where(a => a.dolg_kod == dolgkod).Select(a => a.dolg_alk_id).ToList())
                lista.AddRange(IdoadatToBetegszabListForDolgAlk(id, kezd, veg));
            return lista.OrderBy(k => k.KiesTol).ToList();
        }

        /// <summary>
        /// A kieső idők (távollétek) az alkalmazásra, vagy dolgalk = 0 esetén a dolgozó összes
        /// alkalmazására; biztszun 1: csak a biztosítást szüneteltető, 2: csak a nem szüneteltető távollétek.
        /// </summary>
        public List<KiesoIdoAdat> IdoadatToKiesoIdoList(int dolgkod, int dolgalk, DateTime kezd, DateTime veg, int biztszun)
        {
            List<int> alkok = dolgalk != 0 ? new List<int> { dolgalk } : Ceg.Dolgalks.Where(a => a.dolg_kod == dolgkod).Select(a => a.dolg_alk_id).ToList();
            List<KiesoIdoAdat> lista = new List<KiesoIdoAdat>();
            foreach (int id in alkok) lista.AddRange(IdoadatToKiesoIdoListForDolgalk(id, kezd, veg));
            if (biztszun != 0)
            {
                List<string> szuneteltet = Kozos.Idokod.Where(k => k.biztszun == 1).Select(k => k.ido_kod).ToList();
                lista = lista.Where(k => szuneteltet.Contains(k.IdoKod) == (biztszun == 1)).ToList();
            }
            return lista.OrderBy(k => k.KiesTol).ToList();
        }

        /// <summary>A dolgozó nem rendszeres kifizetései: a nem rendszeres (nemrendsz_oep) jogcímek számfejtett sorai.</summary>
        public List<NemRendszeresAdat> GetNemRendszeresForDolg(int dolgkod, DateTime kezd, DateTime veg)
        {
            List<int> alkok = Ceg.Dolgalks.Where(a => a.dolg_kod == dolgkod).Select(a => a.dolg_alk_id).ToList();
            var sorok = Ceg.Szamsors.Where(s => alkok.Contains(s.dolg_alk_id) && s.fej_datum >= kezd && s.fej_datum <= veg && s.ertek != null && s.ertek != 0).ToList();
            List<NemRendszeresAdat> lista = new List<NemRendszeresAdat>();
            foreach (var s in sorok.OrderBy(s => s.fej_datum))
            {
                short ev = (short)s.fej_datum.Year;
                short? nr = Kozos.Jogcim.Where(j => j.ev == ev && j.jogcimkod == s.jogcimkod).Select(j => j.nemrendsz_oep).FirstOrDefault();
                if (nr.HasValue && nr.Value > 0) lista.Add(new NemRendszeresAdat() { NrKifdat = s.fej_datum, NrKifOssz = s.ertek.Value, NrKifJogc = nr.Value });
            }
            return lista;
        }

        /// <summary>A dolgozó datum napján érvényes családi kedvezmény minősítései (Bakhmin) az eltartottak adataival.</summary>
        public List<CsaladikedvEltartottak> GetEltartottak(int dolgkod, DateTime datum)
        {
            var minositesek = Ceg.Bakhmins.Where(b => b.dolg_kod == dolgkod && (b.hmin_valt == null || b.hmin_valt <= datum)).ToList()
                .GroupBy(b => b.hozzat_azon).Select(g => g.OrderByDescending(b => b.hmin_valt).First());
            return Eltartottak(dolgkod, minositesek);
        }

        /// <summary>A dolgozó kezd..veg közötti családi kedvezmény minősítései (a kezd napján érvényesekkel együtt).</summary>
        public List<CsaladikedvEltartottak> GetEltartottak(int dolgkod, DateTime kezd, DateTime veg)
        {
            var osszes = Ceg.Bakhmins.Where(b => b.dolg_kod == dolgkod && (b.hmin_valt == null || b.hmin_valt <= veg)).ToList();
            var kezdetiek = osszes.Where(b => b.hmin_valt == null || b.hmin_valt <= kezd).GroupBy(b => b.hozzat_azon).Select(g => g.OrderByDescending(b => b.hmin_valt).First());
            return Eltartottak(dolgkod, kezdetiek.Concat(osszes.Where(b => b.hmin_valt > kezd)).OrderBy(b => b.hmin_valt));
        }

        private List<CsaladikedvEltartottak> Eltartottak(int dolgkod, IEnumerable<Bakhmin> minositesek)
        {
            Dictionary<int, Hozzat> hozzatok = Ceg.Hozzats.Where(h => h.dolg_kod == dolgkod).ToList().ToDictionary(h => h.hozzat_azon);
            List<int> szulo30 = Ceg.Szulo30Gyerek.Where(s => s.dolg_kod == dolgkod).Select(s => s.hozzat_azon).ToList();
            List<CsaladikedvEltartottak> lista = new List<CsaladikedvEltartottak>();
            foreach (Bakhmin b in minositesek)
            {
                Hozzat h;
                if (!hozzatok.TryGetValue(b.hozzat_azon, out h)) continue;
                lista.Add(new CsaladikedvEltartottak()
                {
                    HozzatAzon = h.hozzat_azon, HminValt = b.hmin_valt, HminTudomas = b.hmin_tud, HminMin = b.hmin_min, HminJogos = b.hmin_jogcim,
                    HozzatTitulus = h.hozzat_titulus, HozzatVezeteknev = h.hozzat_vezeteknev, HozzatUtonev1 = h.hozzat_utonev1, HozzatUtonev2 = h.hozzat_utonev2,
                    HozzatATitulus = h.hozzat_atitulus, HozzatAVezeteknev = h.hozzat_avezeteknev, HozzatAUtonev1 = h.hozzat_autonev1, HozzatAUtonev2 = h.hozzat_autonev2,
                    HozzatSzulhely = h.hozzat_szulhely, HozzatSzuldat = h.hozzat_szuldat, HozzatCim = h.hozzat_cim, HozzatAdoazon = h.hozzat_adosz,
                    Szulo30Jogos = szulo30.Contains(h.hozzat_azon) ? (short?)1 : null, Kedvezmenytipus = h.hozzat_tipus ?? 0
                });
            }
            return lista;
        }

        /// <summary>
        /// A kedvezmények (Kedvez), amelyek a kezd..veg időszakban kezdődnek, és a Kérelem
        /// jelölésük (kerelem) a megadott: 1 = jelölt, 0 = nem jelölt.
        /// </summary>
        public List<KerelemAdatok> GetKerelemAdatok(DateTime kezd, DateTime veg, int kerelem)
        {
            var kedvezmenyek = Ceg.Kedvezs.Where(k => k.kerelem == kerelem && k.kedvez_kezddat >= kezd && k.kedvez_kezddat <= veg)
                .OrderBy(k => k.dolg_kod).ThenBy(k => k.kedvez_kezddat).ToList();
            List<KerelemAdatok> lista = new List<KerelemAdatok>();
            foreach (Kedvez k in kedvezmenyek)
            {
                Dolgozo d = GetDolgozo(k.dolg_kod);
                if (d == null) continue;
                string alkmin = Ceg.Dolgalks.Where(a => a.dolg_kod == k.dolg_kod && (a.dolg_alk_belep == null || a.dolg_alk_belep <= k.kedvez_kezddat))
                    .OrderByDescending(a => a.dolg_alk_belep).Select(a => a.alkmin_kod).FirstOrDefault();
                lista.Add(new KerelemAdatok()
                {
                    DolgKod = d.dolg_kod, Adoazonosito = d.adoszam, TAJszam = d.tajszam, Titulus = d.titulus, Vezeteknev = d.vezeteknev, Utonev = ((d.utonev1 ?? "") + " " + (d.utonev2 ?? "")).Trim(),
                    SzulVezeteknev = d.szvezeteknev, SzulUtonev = ((d.szutonev1 ?? "") + " " + (d.szutonev2 ?? "")).Trim(), AnyjaVezeteknev = d.avezeteknev,
                    AnyjaUtonev = ((d.autonev1 ?? "") + " " + (d.autonev2 ?? "")).Trim(), SzulHely = d.szulhely, SzulDatum = d.szuldat, KedvezKezd = k.kedvez_kezddat,
                    AlkminKod = alkmin, Igazolas = k.cspotlek_igaz
                });
            }
            return lista;
        }

        /// <summary>
        /// A kisadózó vállalkozások, amelyeknek a kezd..veg időszak hónapjaiban adóalapjuk van, ahogy
        /// a KATA ablak részletezése (KataAdoList) számolja: a kifizetett számlák (KATAKiegy) nettó
        /// összege a kifizetés napja szerint, a kapcsolt vállalkozásé egészében, a többié az évi
        /// értékhatár feletti része, és annak adója, a vállalkozás adataival.
        /// </summary>
        public List<KATAAdatok> GetKATAAdatok(DateTime kezd, DateTime veg)
        {
            DateTime kezdho = new DateTime(kezd.Year, kezd.Month, 1);
            List<KATAAdatok> lista = new List<KATAAdatok>();
            foreach (KATAVall v in Ceg.KATAValls.OrderBy(v => v.vall_nev).ToList())
            {
                int id = v.vall_id;
                List<KATAErtek> honapok = new List<KATAErtek>();
                for (int ev = kezd.Year; ev <= veg.Year; ev++)
                    honapok.AddRange(KataAdoList(id, (short)ev).Where(e => new DateTime(ev, e.Honap, 1) >= kezdho && new DateTime(ev, e.Honap, 1) <= veg));
                decimal alap = honapok.Sum(e => e.AdoAlap);
                if (alap <= 0) continue;
                cimtipus cim = CimXmlbol(v.vall_szekhely) ?? new cimtipus();
                lista.Add(new KATAAdatok()
                {
                    Vallid = id, KATAAdosz = v.vall_adoszam, KATANev = v.vall_nev, KATAOrszag = cim.Orszag, KATAIrsz = cim.Irszam, KATATelep = cim.Telepules,
                    KATAKozter = cim.Kozterulet, KATAJell = cim.KozteruletJelleg, KATAHazsz = cim.Hazszam, KATAEp = cim.Epulet, KATAEm = cim.Emelet,
                    KATALp = cim.Lepcsohaz, KATAAjto = cim.Ajto, KATAAlap = alap, KATAAdo = honapok.Sum(e => e.Ado)
                });
            }
            return lista;
        }

        #endregion

        #region Egyéni bérek és keresetek evdevioáltatás

        /// <summary>
        /// Az 50 fő feletti leválogatásnál (levalogfajta = 1) a minta: a dolgozók, akik a hónap ezen
        /// napjain születtek; a részmunkaidősök közül 10 fő alatt mindenki.
        /// </summary>
        private static readonly int[] EgyeniBerekMintaNapok = { 5, 15 };

        /// <summary>
        /// A tol..ig (a tárgyhónap) során élő, nem egyszerűsített alkalmazások az egyéni bérek
        /// adatlapjaihoz, a dolgozó és az alkalmazás adataival (a FEOR és a munkakör kódja: V14, V15).
        /// levalogfajta: 0 = minden teljes és
        /// részmunkaidős, 1 = az 50 fő felett figyelembe veendők (EgyeniBerekMintaNapok);
        /// reszmindenki: a részmunkaidősök mind bekerülnek; kapcsoltakkal: a belépés és kilépés
        /// (EBeDat, UKiDat) a kapcsolt (alk_kapcs) alkalmazások láncának első belépése és utolsó
        /// kilépése, egyébként az alkalmazásé.
        /// </summary>
        public List<EditableEgyeniBerekAdatlapRecord> GetAllDolgAlkForEgyeni(DateTime tol, DateTime ig, short levalogfajta, bool reszmindenki, bool kapcsoltakkal)
        {
            var alkok = Ceg.Dolgalks.Where(a => (a.egyszeru_jelleg == null || a.egyszeru_jelleg == "")
                && (a.dolg_alk_belep == null || a.dolg_alk_belep <= ig) && (a.dolg_alk_kilep == null || a.dolg_alk_kilep >= tol)).ToList();
            Dictionary<string, string> alkmodnevek = Kozos.Alkmod.ToList().GroupBy(m => m.alk_kar).ToDictionary(g => g.Key, g => g.First().alk_megnev);
            List<EditableEgyeniBerekAdatlapRecord> lista = new List<EditableEgyeniBerekAdatlapRecord>();
            foreach (Dolgalk a in alkok)
            {
                Dolgozo d = GetDolgozo(a.dolg_kod);
                if (d == null) continue;
                bool resz = a.dolg_alk_tr == 1;
                if (levalogfajta == 1 && !(resz && reszmindenki) && !(d.szuldat.HasValue && EgyeniBerekMintaNapok.Contains(d.szuldat.Value.Day))) continue;
                List<Dolgalk> lanc = kapcsoltakkal && a.alk_kapcs != 0 ? Ceg.Dolgalks.Where(k => k.dolg_kod == a.dolg_kod && (k.alk_kapcs == a.alk_kapcs || k.dolg_alk_id == a.alk_kapcs)).ToList() : new List<Dolgalk>();
                if (!lanc.Contains(a)) lanc.Add(a);
                DolgIskVeg isk = Ceg.DolgIskVeg.Where(v => v.dolg_kod == a.dolg_kod && v.erv_kezd <= ig).OrderByDescending(v => v.erv_kezd).FirstOrDefault();
                EditableEgyeniBerekAdatlapRecord r = new EditableEgyeniBerekAdatlapRecord();
                r.Kijelol = true;
                r.DolgKod = a.dolg_kod;
                r.DolgAlkId = a.dolg_alk_id;
                r.AlkKapcs = a.alk_kapcs;
                r.AlkNemSzuntMeg = a.alk_nem_szuntmeg;
                r.DolgNev = DolgNev(d);
                r.DolgNevTitulusNelkul = string.Join(" ", new[] { d.vezeteknev, d.utonev1, d.utonev2 }.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()));
                r.AlkAzon = a.alk_azon;
                r.AlkNev = a.alk_azon != null && alkmodnevek.ContainsKey(a.alk_azon) ? alkmodnevek[a.alk_azon] : string.Empty;
                r.Szuldat = d.szuldat;
                r.BelepDat = a.dolg_alk_belep;
                r.KilepDat = a.dolg_alk_kilep;
                r.EBeDat = lanc.Min(k => k.dolg_alk_belep);
                r.UKiDat = lanc.Any(k => k.dolg_alk_kilep == null) ? null : lanc.Max(k => k.dolg_alk_kilep);
                r.IskVeg = isk == null ? (int?)null : isk.isk_veg;
                r.SzakkSzint = isk == null ? (int?)null : isk.szakk_szint;
                r.IskVegKSH = isk == null ? null : isk.isk_veg_KSH;
                r.TeljesResz = a.dolg_alk_tr;
                r.FoglForma = a.foglforma;
                r.Neme = d.neme;
                r.MSzerztip = a.mszerztip;
                r.Hetiora = a.dolg_alk_ora;
                r.V14 = a.feor08_kod;
                r.V15 = a.dolg_alk_munk;
                lista.Add(r);
            }
            return lista.OrderBy(r => r.DolgNevTitulusNelkul).ToList();
        }

        /// <summary>Az egyéni bérek XML állománya (a 2019 előtti adatlap).</summary>
        public bool EgyeniBerekXml(EditableEgyeniBerekBoritoRecord borito, string filenev, ref string hiba)
        {
            return EgyeniBerekXmlIr(borito, filenev, "1405", null, ref hiba);
        }

        /// <summary>Az egyéni bérek XML állománya a 2019-es adatlappal.</summary>
        public bool EgyeniBerekXml2019(EditableEgyeniBerekBoritoRecord borito, string filenev, ref string hiba)
        {
            return EgyeniBerekXmlIr(borito, filenev, "1405", null, ref hiba);
        }

        /// <summary>
        /// Az egyéni bérek XML állománya 2020-tól: nyomtatvanyfajta 0 = 1405, 1 = 8073 (1-4 fős
        /// vállalkozások); a leválogatás módja is bekerül.
        /// </summary>
        public bool EgyeniBerekXml2020(EditableEgyeniBerekBoritoRecord borito, string filenev, ref string hiba, short levalogfajta, short nyomtatvanyfajta)
        {
            return EgyeniBerekXmlIr(borito, filenev, nyomtatvanyfajta == 1 ? "8073" : "1405", levalogfajta, ref hiba);
        }

        /// <summary>
        /// A borító, a telephelyek és a kijelölt adatlapok XML-be írása: minden egyszerű
        /// (szöveg, szám, dátum) tulajdonság egy azonos nevű elem.
        /// </summary>
        private bool EgyeniBerekXmlIr(EditableEgyeniBerekBoritoRecord borito, string filenev, string nyomtatvany, short? levalogfajta, ref string hiba)
        {
            try
            {
                XmlWriterSettings beall = new XmlWriterSettings() { Indent = true, Encoding = new UTF8Encoding(false) };
                using (XmlWriter w = XmlWriter.Create(filenev, beall))
                {
                    w.WriteStartDocument();
                    w.WriteStartElement("EgyeniBerek");
                    w.WriteAttributeString("nyomtatvany", nyomtatvany);
                    w.WriteAttributeString("ev", borito.Ev.ToString());
                    if (levalogfajta.HasValue) w.WriteAttributeString("levalogatas", levalogfajta.Value.ToString());
                    w.WriteStartElement("Borito");
                    EgyeniBerekMezokIr(w, borito);
                    w.WriteEndElement();
                    foreach (EditableEgyeniBerekTelephelyRecord t in borito.TelepHelyek ?? new List<EditableEgyeniBerekTelephelyRecord>())
                    {
                        w.WriteStartElement("Telephely");
                        EgyeniBerekMezokIr(w, t);
                        foreach (EditableEgyeniBerekAdatlapRecord a in (t.Adatlapok ?? new System.Collections.ObjectModel.ObservableCollection<EditableEgyeniBerekAdatlapRecord>()).Where(a => a.Kijelol))
                        {
                            w.WriteStartElement("Adatlap");
                            EgyeniBerekMezokIr(w, a);
                            w.WriteEndElement();
                        }
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                    w.WriteEndDocument();
                }
                return true;
            }
            catch (Exception ex)
            {
                hiba = ex.Message;
                return false;
            }
        }

        private static void EgyeniBerekMezokIr(XmlWriter w, object rec)
        {
            foreach (System.Reflection.PropertyInfo p in rec.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                Type t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                if (t != typeof(string) && t != typeof(decimal) && t != typeof(int) && t != typeof(short) && t != typeof(DateTime)) continue;
                object v = p.GetValue(rec, null);
                string szoveg = v == null ? string.Empty : v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd")
                    : v is decimal ? ((decimal)v).ToString(System.Globalization.CultureInfo.InvariantCulture) : v.ToString();
                w.WriteElementString(p.Name, szoveg);
            }
        }

        #endregion
    }
}
