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
        /// Egyéni vállalkozó cégnél (adójel) a vállalkozó maga: az a dolgozó, akinek az időszakban
        /// élő alkalmazása vállalkozói (dolg_alk_vall = 1); ha nincs ilyen, null.
        /// </summary>
        public Dolgozo GetVallakozoDolgAdat(DateTime tol, DateTime ig, string adojel)
        {
            var kod = Ceg.Dolgalks.Where(a => a.dolg_alk_vall == 1 && (a.dolg_alk_belep == null || a.dolg_alk_belep <= ig) && (a.dolg_alk_kilep == null || a.dolg_alk_kilep >= tol))
                .OrderBy(a => a.dolg_alk_belep).Select(a => (int?)a.dolg_kod).FirstOrDefault();
            return kod == null ? null : GetDolgozo(kod.Value);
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
                TorzsVisszavon(Kozos);
                return false;
            }
        }

        /// <summary>
        /// A dolgozók és az év nyomtatványainak hozzárendelései. csaknyomtatvany: nyomtatványonként
        /// egy sor azokra, amelyekhez van hozzárendelt dolgozó; egyébként dolgozónként és
        /// nyomtatványonként egy sor.
        /// </summary>
        public List<ApehDolgNyomtAdat> GetAllApehDolgNyomt(short ev, short fajta, bool csaknyomtatvany)
        {
            List<ApehNyomt> nyomtok = GetAllApehNyomt(ev, fajta, false);
            List<ApehDolgNyomt> hozzarendelesek = Ceg.ApehDolgNyomts.Where(d => d.ev == ev).ToList();
            List<ApehDolgNyomtAdat> lista = new List<ApehDolgNyomtAdat>();
            foreach (ApehNyomt ny in nyomtok)
            {
                var dolgozok = hozzarendelesek.Where(h => h.nyomtip_azon == ny.nyomtip_azon).Select(h => h.dolg_kod).ToList();
                if (csaknyomtatvany)
                {
                    if (dolgozok.Count > 0) lista.Add(ApehDolgNyomtAdatbol(ny, 0, true));
                }
                else
                {
                    foreach (int dk in dolgozok) lista.Add(ApehDolgNyomtAdatbol(ny, dk, true));
                }
            }
            return lista;
        }

        /// <summary>Az év adott fajtájú nyomtatványai a dolgozóhoz: Hozzarendelt, ha a dolgozó hozzá van rendelve.</summary>
        public List<ApehDolgNyomtAdat> GetAllApehDolgNyomt(short ev, short fajta, int dolgkod)
        {
            List<string> azonok = Ceg.ApehDolgNyomts.Where(d => d.ev == ev && d.dolg_kod == dolgkod).Select(d => d.nyomtip_azon).ToList();
            return GetAllApehNyomt(ev, fajta, true).Select(ny => ApehDolgNyomtAdatbol(ny, dolgkod, azonok.Contains(ny.nyomtip_azon))).ToList();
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
        /// A dolgozók a nyomtatványhoz (és a kapcsolt nyomtatványhoz) való hozzárendeléssel.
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
            List<int> hozzarendelt = Ceg.ApehDolgNyomts.Where(h => h.ev == ev && h.nyomtip_azon == azon).Select(h => h.dolg_kod).ToList();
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
                .Select(d => new ApehNyomtListaDolgozo() { DolgKod = d.dolg_kod, DolgNev = DolgozoNev(d), Adoazon = d.adoszam }).ToList();
        }

        private static string DolgozoNev(Dolgozo d)
        {
            return string.Join(" ", new[] { d.titulus, d.vezeteknev, d.utonev1, d.utonev2 }.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()));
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
                    idoszak.hpparam = TorzsXmlbe(ipar);
                    Kozos.SaveChanges();
                }
                return true;
            }
            catch (Exception ex)
            {
                hiba = TorzsHibaSzoveg(ex);
                TorzsVisszavon(Kozos);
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
                sorparam = TorzsXmlbe(par), eazon = strproc.kikap(20, sor)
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
                TorzsVisszavon(Kozos);
                return false;
            }
        }

        /// <summary>Az időszak számfejtéseiben előforduló munkaszámok.</summary>
        public List<string> IdoszakbanHasznaltMunkaszamok(DateTime tol, DateTime ig)
        {
            List<int> alkok = Ceg.Szfejs.Where(s => s.fej_datum >= tol && s.fej_datum <= ig).Select(s => s.dolg_alk_id).Distinct().ToList();
            return Ceg.Dolgalks.Where(a => alkok.Contains(a.dolg_alk_id) && a.dolg_alk_musz != null && a.dolg_alk_musz != "")
                .Select(a => a.dolg_alk_musz).Distinct().OrderBy(m => m).ToList();
        }

        #endregion
    }
}
