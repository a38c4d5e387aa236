using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace berdotnet
{
    /// <summary>
    /// The payroll data behind the formula engine (BerKifejezesParameter):
    /// the rows of one payroll (szamsor) read, written back and saved, the sums of pay items over
    /// the stored payrolls, the preparation (előkészítés), supplement and time data of an
    /// employment and the tax tables.
    /// </summary>
    public partial class berdataprovider
    {
        #region Egy számfejtés sorai

        /// <summary>The rows of one payroll (employment, payroll date): pay item code and value.</summary>
        public Dictionary<string, decimal> GetSzamsorErtekek(int dolgalkid, DateTime fejdat)
        {
            Dictionary<string, decimal> eredm = new Dictionary<string, decimal>();
            foreach (Szamsor s in Ceg.Szamsors.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdat).ToList())
            {
                if (s.EntityState != EntityState.Deleted)
                    eredm[s.jogcimkod] = s.ertek ?? 0m;
            }
            return eredm;
        }

        /// <summary>
        /// Writes the helper values of one payroll into its rows (not saved): existing rows get the
        /// new value, missing ones are added (a zero value is not added as a new row), rows whose
        /// pay item is not among the values are deleted.
        /// </summary>
        public void SzamsorSegedVisszaIr(int dolgalkid, DateTime fejdat, Dictionary<string, decimal> ertekek)
        {
            List<Szamsor> regi = Ceg.Szamsors.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdat).ToList();
            foreach (Szamsor s in regi)
            {
                if (s.EntityState == EntityState.Deleted) continue;
                decimal e;
                if (ertekek.TryGetValue(s.jogcimkod, out e))
                {
                    if (s.ertek != e) s.ertek = e;
                }
                else
                    Ceg.Szamsors.DeleteObject(s);
            }
            foreach (KeyValuePair<string, decimal> kv in ertekek)
            {
                if (kv.Value == 0m || regi.Any(s => s.jogcimkod == kv.Key && s.EntityState != EntityState.Deleted)) continue;
                Szamsor uj = Szamsor.CreateSzamsor(dolgalkid, fejdat, kv.Key);
                uj.ertek = kv.Value;
                Ceg.Szamsors.AddObject(uj);
            }
        }

        /// <summary>Deletes the rows of one payroll (not saved).</summary>
        public void SzamsorTorolForSzamfejt(int dolgalkid, DateTime fejdat)
        {
            foreach (Szamsor s in Ceg.Szamsors.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdat).ToList())
                Ceg.Szamsors.DeleteObject(s);
        }

        /// <summary>
        /// The payroll header of the employment on the date, added (not saved) when it does not
        /// exist yet.
        /// </summary>
        public Szfej SzfejKeresVagyUj(int dolgalkid, DateTime fejdat, string alkazon, DateTime szdatum)
        {
            Szfej fej = Ceg.Szfejs.FirstOrDefault(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdat);
            if (fej == null)
            {
                fej = Szfej.CreateSzfej(dolgalkid, fejdat, alkazon ?? "", 0, szdatum, DateTime.Today, 0);
                Ceg.Szfejs.AddObject(fej);
            }
            return fej;
        }

        /// <summary>Saves the pending changes of the company data; false with the reason in hiba.</summary>
        public bool CegValtozasokMentese(out string hiba)
        {
            hiba = string.Empty;
            try
            {
                Ceg.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                hiba = ex.InnerException != null ? (ex.InnerException.InnerException != null ? ex.InnerException.InnerException.Message : ex.InnerException.Message) : ex.Message;
                return false;
            }
        }

        #endregion

        #region Jogcímek összegei a tárolt számfejtésekből

        /// <summary>
        /// The weighted sum of the pay items over the stored payrolls dated tol..ig: each item's
        /// value times its weight (1, or -1 for an item that decreases a group). dolgalkidk null:
        /// every employment; alkmodok non-empty: only payrolls whose employment mode (szfej
        /// alk_azon) is in the text; szervek non-null: only payrolls of those units; kihagyott: the
        /// payroll (employment, date) left out (its value is taken from elsewhere); vonatkozas: the
        /// payrolls are chosen by the end of their accounting period (elsz_veg) instead of their date;
        /// munkaszam non-empty: each payroll's share of that work number (Mfelb felbont_szaz %).
        /// </summary>
        public decimal SzamsorOsszeg(List<int> dolgalkidk, Dictionary<string, short> jogcimek, DateTime tol, DateTime ig,
            string alkmodok, List<int> szervek, int kihagyottDolgalk, DateTime? kihagyottDatum, bool vonatkozas = false,
            Dictionary<string, Dictionary<string, short>> alkkarSulyok = null, string munkaszam = "")
        {
            Dictionary<Tuple<int, DateTime>, decimal> felbontas = string.IsNullOrEmpty(munkaszam) ? null
                : Ceg.Mfelbs.Where(m => m.m_kod == munkaszam).ToList().ToDictionary(m => Tuple.Create(m.dolg_alk_id, m.fej_datum), m => m.felbont_szaz ?? 0m);
            List<string> kodok = alkkarSulyok != null ? alkkarSulyok.Values.SelectMany(s => s.Keys).Distinct().ToList()
                : (jogcimek == null ? new List<string>() : jogcimek.Keys.ToList());
            if (kodok.Count == 0) return 0m;
            var sorok = from s in Ceg.Szamsors
                        join f in Ceg.Szfejs on new { s.dolg_alk_id, s.fej_datum } equals new { f.dolg_alk_id, f.fej_datum }
                        where kodok.Contains(s.jogcimkod)
                            && (vonatkozas ? ((f.elsz_veg ?? f.fej_datum) >= tol && (f.elsz_veg ?? f.fej_datum) <= ig) : (s.fej_datum >= tol && s.fej_datum <= ig))
                        select new { s.dolg_alk_id, s.fej_datum, s.jogcimkod, s.ertek, f.alk_azon, f.szerv_kod };
            if (dolgalkidk != null)
                sorok = sorok.Where(s => dolgalkidk.Contains(s.dolg_alk_id));
            if (szervek != null)
                sorok = sorok.Where(s => s.szerv_kod != null && szervek.Contains(s.szerv_kod.Value));
            decimal osszeg = 0m;
            foreach (var s in sorok.ToList())
            {
                if (kihagyottDatum != null && s.dolg_alk_id == kihagyottDolgalk && s.fej_datum == kihagyottDatum.Value) continue;
                if (!string.IsNullOrWhiteSpace(alkmodok) && (string.IsNullOrEmpty(s.alk_azon) || !alkmodok.Contains(s.alk_azon.Trim()))) continue;
                short suly = 0;
                Dictionary<string, short> sulyok;
                if (alkkarSulyok == null)
                    suly = jogcimek[s.jogcimkod];
                else if (alkkarSulyok.TryGetValue((s.alk_azon ?? "").Trim(), out sulyok))
                    sulyok.TryGetValue(s.jogcimkod, out suly);
                decimal szaz = 100m;
                if (felbontas != null && !felbontas.TryGetValue(Tuple.Create(s.dolg_alk_id, s.fej_datum), out szaz)) continue;
                osszeg += (s.ertek ?? 0m) * suly * szaz / 100m;
            }
            return osszeg;
        }

        /// <summary>The pay items of a group for the employment mode: +1 the increasing, -1 the decreasing ones (cskent_ncs; other rows take no part).</summary>
        public Dictionary<string, short> GetCsoportJogcimSulyok(short ev, string alkkar, string csopkod)
        {
            Dictionary<string, short> eredm = new Dictionary<string, short>();
            foreach (CsoportJogcim c in Kozos.CsoportJogcim.Where(c => c.ev == ev && c.alk_kar == alkkar && c.csop_kod == csopkod && (c.cskent_ncs == 1 || c.cskent_ncs == -1)).ToList())
                eredm[c.jogcimkod] = (short)c.cskent_ncs;
            return eredm;
        }

        /// <summary>The pay items of a group for every employment mode (alk_kar): +1 the increasing, -1 the decreasing ones.</summary>
        public Dictionary<string, Dictionary<string, short>> GetCsoportJogcimSulyokMind(short ev, string csopkod)
        {
            return Kozos.CsoportJogcim.Where(c => c.ev == ev && c.csop_kod == csopkod && (c.cskent_ncs == 1 || c.cskent_ncs == -1)).ToList()
                .GroupBy(c => (c.alk_kar ?? "").Trim())
                .ToDictionary(g => g.Key, g => g.GroupBy(c => c.jogcimkod).ToDictionary(c => c.Key, c => (short)c.First().cskent_ncs));
        }

        /// <summary>Whether the group exists in the year.</summary>
        public bool CsoportExists(short ev, string csopkod)
        {
            return Kozos.Csoport.Any(c => c.ev == ev && c.csop_kod == csopkod);
        }

        /// <summary>Whether the pay item exists in the year.</summary>
        public bool JogcimExists(short ev, string jogcimkod)
        {
            return Kozos.Jogcim.Any(j => j.ev == ev && j.jogcimkod == jogcimkod);
        }

        /// <summary>The employments linked (alk_kapcs) with the given one, itself included.</summary>
        public List<int> GetKapcsoltDolgAlkIdk(int dolgalkid)
        {
            int kapcs = Ceg.Dolgalks.Where(r => r.dolg_alk_id == dolgalkid).Select(r => r.alk_kapcs).FirstOrDefault();
            if (kapcs == 0) return new List<int> { dolgalkid };
            List<int> idk = Ceg.Dolgalks.Where(r => r.alk_kapcs == kapcs).Select(r => r.dolg_alk_id).ToList();
            if (!idk.Contains(dolgalkid)) idk.Add(dolgalkid);
            return idk;
        }

        /// <summary>The employments of the employee.</summary>
        public List<Dolgalk> GetDolgAlkokForDolg(int dolgkod)
        {
            return Ceg.Dolgalks.Where(r => r.dolg_kod == dolgkod).OrderBy(r => r.dolg_alk_id).ToList();
        }

        /// <summary>The payroll dates of the employment from tol to ig, in order.</summary>
        public List<DateTime> GetSzfejDatumok(int dolgalkid, DateTime tol, DateTime ig)
        {
            return Ceg.Szfejs.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum >= tol && r.fej_datum <= ig)
                .Select(r => r.fej_datum).OrderBy(d => d).ToList();
        }

        /// <summary>The regular (not mid-month, fej_szamfejt 0) payroll dates of the employment before the date, latest first.</summary>
        public DateTime? GetElozoRendszeresSzfejDatum(int dolgalkid, DateTime datum)
        {
            return Ceg.Szfejs.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum < datum && r.fej_szamfejt == 0)
                .OrderByDescending(r => r.fej_datum).Select(r => (DateTime?)r.fej_datum).FirstOrDefault();
        }

        #endregion

        #region Letiltások levonása

        /// <summary>The garnishment parameters (formulas, limits) of the year; null when not set.</summary>
        public LetiltParameter GetLetiltParameter(short ev)
        {
            LetiltParam p = Kozos.LetiltParam.FirstOrDefault(r => r.ev == ev);
            return p == null || string.IsNullOrWhiteSpace(p.parameter) ? null : LetiltParameterXmlbol(p.parameter);
        }

        /// <summary>Whether the employee's garnishment is suspended (dolgletiltszunet) on the day.</summary>
        public bool DolgLetiltSzunetel(int dolgkod, int dletiltazon, DateTime nap)
        {
            return Ceg.DolgLetiltSzunets.Any(r => r.dolg_kod == dolgkod && r.dletilt_azon == dletiltazon && r.lszunet_kezd <= nap && (r.lszunet_veg == null || r.lszunet_veg >= nap));
        }

        /// <summary>What was deducted for the garnishment split in the payrolls other than the given one.</summary>
        public decimal GetLevontOsszegForFelbont(int dolgkod, int dletiltazon, int dlfelbontazon, int dolgalkid, DateTime fejdat)
        {
            return Ceg.DolgLevontLetilts.Where(r => r.dolg_kod == dolgkod && r.dletilt_azon == dletiltazon && r.dlfelbont_azon == dlfelbontazon
                    && !(r.dolg_alk_id == dolgalkid && r.fej_datum == fejdat)).Sum(r => r.levont_letilt) ?? 0m;
        }

        /// <summary>Deletes the payroll's deduction rows of the given kinds (levont_fajta; null counts as 0), not saved.</summary>
        public void LevontLetiltTorolForSzamfejt(int dolgalkid, DateTime fejdat, params short[] fajtak)
        {
            foreach (DolgLevontLetilt r in Ceg.DolgLevontLetilts.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdat).ToList())
            {
                if (r.EntityState != EntityState.Deleted && fajtak.Contains(r.levont_fajta ?? (short)0))
                    Ceg.DolgLevontLetilts.DeleteObject(r);
            }
        }

        /// <summary>Sets the kind (levont_fajta) of the payroll's program-calculated deduction rows, not saved.</summary>
        public void LevontLetiltFajtaAllit(int dolgalkid, DateTime fejdat, short regifajta, short ujfajta)
        {
            foreach (DolgLevontLetilt r in Ceg.DolgLevontLetilts.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdat).ToList())
            {
                if ((r.levont_fajta ?? (short)0) == regifajta)
                    r.levont_fajta = ujfajta;
            }
        }

        /// <summary>Adds a deduction row (not saved) with the next free levont_azon of its garnishment split.</summary>
        public void LevontLetiltHozzaad(DolgLevontLetilt rec)
        {
            int max = Ceg.DolgLevontLetilts.Where(r => r.dolg_kod == rec.dolg_kod && r.dletilt_azon == rec.dletilt_azon && r.dlfelbont_azon == rec.dlfelbont_azon)
                .Select(r => (int?)r.levont_azon).Max() ?? 0;
            int helyi = Ceg.ObjectStateManager.GetObjectStateEntries(EntityState.Added).Select(e => e.Entity).OfType<DolgLevontLetilt>()
                .Where(r => r.dolg_kod == rec.dolg_kod && r.dletilt_azon == rec.dletilt_azon && r.dlfelbont_azon == rec.dlfelbont_azon)
                .Select(r => r.levont_azon).DefaultIfEmpty(0).Max();
            rec.levont_azon = Math.Max(max, helyi) + 1;
            Ceg.DolgLevontLetilts.AddObject(rec);
        }

        #endregion

        #region Előkészítés, pótlék, időadat, hozott, adótábla

        /// <summary>The employment's standing preparation values of the year (szelokeszit).</summary>
        public List<Szelokeszit> GetSzelokeszitForDolgAlk(short ev, int dolgalkid)
        {
            return Ceg.Szelokeszits.Where(r => r.ev == ev && r.dolg_alk_id == dolgalkid).ToList();
        }

        /// <summary>The employment's preparation values for one payroll date (szelokeszit_datumra).</summary>
        public List<SzelokeszitDatumra> GetSzelokeszitDatumraForSzamfejt(int dolgalkid, DateTime fejdat)
        {
            return Ceg.SzelokeszitDatumras.Where(r => r.dolg_alk_id == dolgalkid && r.fej_datum == fejdat).ToList();
        }

        /// <summary>The supplement hours (idopotlek) of the employment from tol to ig, summed by pay item.</summary>
        public Dictionary<string, decimal> GetIdopotlekOrak(int dolgalkid, DateTime tol, DateTime ig)
        {
            return Ceg.Idopotleks.Where(r => r.dolg_alk_id == dolgalkid && r.datum >= tol && r.datum <= ig).ToList()
                .GroupBy(r => r.jogcimkod).ToDictionary(g => g.Key, g => g.Sum(r => r.potlek_ora));
        }

        /// <summary>
        /// The hours recorded in the time data for the pay item (idopotlek) from tol to ig; dolgalkidk null: every employment;
        /// alkmodok non-empty: only employments whose mode (alk_azon) is in the text.
        /// </summary>
        public decimal GetIdopotlekOraJogcimre(List<int> dolgalkidk, string jogcimkod, DateTime tol, DateTime ig, string alkmodok = "")
        {
            IQueryable<Idopotlek> q = Ceg.Idopotleks.Where(r => r.jogcimkod == jogcimkod && r.datum >= tol && r.datum <= ig);
            if (dolgalkidk != null) q = q.Where(r => dolgalkidk.Contains(r.dolg_alk_id));
            if (!string.IsNullOrWhiteSpace(alkmodok))
            {
                List<int> modban = Ceg.Dolgalks.ToList().Where(d => !string.IsNullOrEmpty(d.alk_azon) && alkmodok.Contains(d.alk_azon.Trim())).Select(d => d.dolg_alk_id).ToList();
                q = q.Where(r => modban.Contains(r.dolg_alk_id));
            }
            return q.Select(r => (decimal?)r.potlek_ora).Sum() ?? 0m;
        }

        /// <summary>The time data days of the employment from tol to ig (every idotipus), by date.</summary>
        public List<Idoadat> GetIdoadatForIdoszak(int dolgalkid, DateTime tol, DateTime ig)
        {
            return Ceg.Idoadats.Where(r => r.dolg_alk_id == dolgalkid && r.datum >= tol && r.datum <= ig).OrderBy(r => r.datum).ToList();
        }

        /// <summary>The carried-over (hozott) record of the employment for the item, or null.</summary>
        public Hozott GetHozott(int dolgalkid, string hozjogkod)
        {
            return Ceg.Hozotts.FirstOrDefault(r => r.dolg_alk_id == dolgalkid && r.hozjog_kod == hozjogkod);
        }

        /// <summary>The base wage record (besber) of the employment in force on the date, or null.</summary>
        public Besber GetErvenyesBesber(int dolgalkid, DateTime datum)
        {
            return Ceg.Besbers.Where(r => r.dolg_alk_id == dolgalkid && r.kezd_dat <= datum).OrderByDescending(r => r.kezd_dat).FirstOrDefault();
        }

        /// <summary>
        /// The day types of the social security calendar from kezd to veg (0 workday, 1 rest day,
        /// 2 public holiday), the company's own entries first.
        /// </summary>
        public Dictionary<DateTime, short> NaptarNapTipusok(DateTime kezd, DateTime veg)
        {
            return TbNaptar(kezd, veg);
        }

        /// <summary>The lost-time codes (idokod) that suspend the insurance (biztszun 1).</summary>
        public List<string> GetBiztSzunIdokodok()
        {
            return Kozos.Idokod.Where(r => r.biztszun == 1).Select(r => r.ido_kod).ToList();
        }

        #endregion
    }
}
