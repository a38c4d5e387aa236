using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Xml.Linq;

namespace berdotnet
{
    /// <summary>
    /// The data provider members of the formula variables: the variable
    /// and additional-data descriptors (BValt, BPValt) and the employee records that BerValtErtek
    /// fills its placeholders from.
    /// </summary>
    public partial class berdataprovider
    {
        #region Változók (BValt) és további adatok (BPValt)

        /// <summary>The variables of one group (BValt.valt_csoport), by name.</summary>
        public List<BValt> GetAllBvalt(int vcsoport)
        {
            return Kozos.BValt.Where(v => v.valt_csoport == vcsoport).OrderBy(v => v.valt_nev).ToList();
        }

        /// <summary>The variable descriptor of this name (case-insensitive), or null.</summary>
        public BValt GetBValt(string valtnev)
        {
            string nev = (valtnev ?? "").Trim().ToUpper();
            return Kozos.BValt.FirstOrDefault(v => v.valt_nev.ToUpper() == nev);
        }

        /// <summary>All variable names, upper-cased.</summary>
        public List<string> GetAllBvaltNevToUpper()
        {
            return Kozos.BValt.Select(v => v.valt_nev).ToList().Select(n => (n ?? "").Trim().ToUpper()).ToList();
        }

        /// <summary>All additional-data names, upper-cased.</summary>
        public List<string> GetAllBpvaltNevToUpper()
        {
            return Kozos.BPValt.Select(v => v.valt_nev).ToList().Select(n => (n ?? "").Trim().ToUpper()).ToList();
        }

        /// <summary>The additional-data descriptor of this name (case-insensitive), or null.</summary>
        public BPValt GetBPValt(string valtnev)
        {
            string nev = (valtnev ?? "").Trim().ToUpper();
            return Kozos.BPValt.FirstOrDefault(v => v.valt_nev.ToUpper() == nev);
        }

        /// <summary>
        /// The stored value of an additional data item: from the XML of the owner valt_dolgalk names
        /// (EditableTovabbiAdatLeiroRecord VonatkTipusok, wind_tovabbiadat): 0 the employee's
        /// dolg_tovabbi, 1 the employment's dolg_alk_tovabbi, 2 the company's ceg_tovabbi, 3 the
        /// general alt_tovabbi (a "ta" element whose "nev" attribute is the name). Empty when the
        /// record or the item is missing.
        /// </summary>
        public string GetBPValtErtek(string valtnev, short valtdolgalk, int dolgkod, int dolgalkid)
        {
            string xml = null;
            if (valtdolgalk == 0)
            {
                Dolgozo d = Ceg.Dolgozoes.FirstOrDefault(x => x.dolg_kod == dolgkod);
                if (d != null) xml = d.dolg_tovabbi;
            }
            else if (valtdolgalk == 1)
            {
                Dolgalk da = Ceg.Dolgalks.FirstOrDefault(x => x.dolg_alk_id == dolgalkid);
                if (da != null) xml = da.dolg_alk_tovabbi;
            }
            else if (valtdolgalk == 2)
                xml = Ceg.Bcegs.Select(c => c.ceg_tovabbi).FirstOrDefault();
            else if (valtdolgalk == 3)
                xml = Kozos.Altalanos.Select(a => a.alt_tovabbi).FirstOrDefault();
            if (string.IsNullOrWhiteSpace(xml)) return string.Empty;
            string nev = (valtnev ?? "").Trim().ToUpper();
            XElement ta = XDocument.Parse(xml).Descendants("ta")
                .FirstOrDefault(x => x.Attribute("nev") != null && x.Attribute("nev").Value.Trim().ToUpper() == nev);
            return ta == null ? string.Empty : ta.Value;
        }

        /// <summary>
        /// Writes one additional-data descriptor: Muvelet 0 adds it, 1 saves its changes, 2 deletes
        /// it. False with the reason in Hiba when the save fails.
        /// </summary>
        public bool BPValtMuv(BPValt Record, short Muvelet, ref string Hiba)
        {
            try
            {
                if (Muvelet == 0)
                    Kozos.BPValt.AddObject(Record);
                else
                {
                    if (Record.EntityState == EntityState.Detached)
                        Kozos.BPValt.Attach(Record);
                    if (Muvelet == 2)
                        Kozos.BPValt.DeleteObject(Record);
                    else
                        Kozos.ObjectStateManager.ChangeObjectState(Record, EntityState.Modified);
                }
                Kozos.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                Hiba = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The other variables (UjEValt) with the value valid on the day (the latest UjEValtErv
        /// started by then); a variable without such a value is left out.
        /// </summary>
        public Dictionary<string, double> GetUjEgyebValtozokErteke(DateTime datum)
        {
            Dictionary<string, double> eredm = new Dictionary<string, double>();
            var ervenyes = Kozos.UjEValtErv.Where(r => r.erv_tol <= datum)
                .GroupBy(r => r.vnev)
                .Select(g => g.OrderByDescending(r => r.erv_tol).FirstOrDefault())
                .ToList();
            foreach (UjEValtErv r in ervenyes)
            {
                if (r != null && r.ertek.HasValue && !string.IsNullOrWhiteSpace(r.vnev))
                    eredm[r.vnev] = (double)r.ertek.Value;
            }
            return eredm;
        }

        #endregion

        #region A dolgozó időszakos adatai

        /// <summary>The employee's pension fund membership overlapping the period, the latest start first.</summary>
        public Nyptag GetAktNypTagForDolg(int dolgkod, DateTime datumtol, DateTime datumig)
        {
            return Ceg.Nyptags
                .Where(n => n.dolg_kod == dolgkod && n.ptag_tol <= datumig && (n.ptag_ig == null || n.ptag_ig >= datumtol))
                .OrderByDescending(n => n.ptag_tol)
                .FirstOrDefault();
        }

        /// <summary>The pension fund of this code.</summary>
        public Nyug GetNyugByHivkod(int hivkod)
        {
            return Kozos.Nyug.FirstOrDefault(n => n.nyug_hivkod == hivkod);
        }

        /// <summary>The employee's severe disability record overlapping the period, the latest start first.</summary>
        public SulyosFogy GetAktSulyosForDolg(int dolgkod, DateTime datumtol, DateTime datumig)
        {
            return Ceg.SulyosFogies
                .Where(s => s.dolg_kod == dolgkod && s.sfogy_tol <= datumig && (s.sfogy_ig == null || s.sfogy_ig >= datumtol))
                .OrderByDescending(s => s.sfogy_tol)
                .FirstOrDefault();
        }

        /// <summary>The employee's declaration in effect on the day (the latest one started by then).</summary>
        public bnyilatk GetAktBnyilatkForDolg(int dolgkod, DateTime datum)
        {
            return Ceg.bnyilatks
                .Where(b => b.dolg_kod == dolgkod && b.nyilatk_kezddat <= datum)
                .OrderByDescending(b => b.nyilatk_kezddat)
                .FirstOrDefault();
        }

        /// <summary>The employee's preferential employments of these types overlapping the period.</summary>
        public List<Kedvez> DolgozoKedvezmenyesFoglalkoztatasIdoszakban(int dolgkod, DateTime datumtol, DateTime datumig, List<short> kedveztipusok)
        {
            return Ceg.Kedvezs
                .Where(k => k.dolg_kod == dolgkod && kedveztipusok.Contains(k.kedvez_tipus)
                            && k.kedvez_kezddat <= datumig && (k.kedvez_vegdat == null || k.kedvez_vegdat >= datumtol))
                .OrderBy(k => k.kedvez_kezddat)
                .ToList();
        }

        /// <summary>The employee's last preferential employment overlapping the period.</summary>
        public Kedvez DolgozoUtolsoKedvezmenyesFoglalkoztatasIdoszakban(int dolgkod, DateTime datumtol, DateTime datumig)
        {
            return Ceg.Kedvezs
                .Where(k => k.dolg_kod == dolgkod && k.kedvez_kezddat <= datumig && (k.kedvez_vegdat == null || k.kedvez_vegdat >= datumtol))
                .OrderByDescending(k => k.kedvez_kezddat)
                .FirstOrDefault();
        }

        /// <summary>The employee's last childcare (GYED) period overlapping the period.</summary>
        public GyedIdo DolgozoUtolsoGyedIdoIdoszakban(int dolgkod, DateTime datumtol, DateTime datumig)
        {
            return Ceg.GyedIdoes
                .Where(g => g.dolg_kod == dolgkod && g.gyed_tol <= datumig && (g.gyed_ig == null || g.gyed_ig >= datumtol))
                .OrderByDescending(g => g.gyed_tol)
                .FirstOrDefault();
        }

        /// <summary>
        /// Whether the employee has an employment in the period whose employment code is one of
        /// those listed in alkmodok (the code is looked for in the text, as the callers do).
        /// </summary>
        public bool DolgozonakIdoszakbanVanFelsoroltAlkmodja(int dolgkod, DateTime datumtol, DateTime datumig, string alkmodok)
        {
            List<string> kodok = ErvenyesAlkalmazasok(datumtol, datumig).Where(a => a.dolg_kod == dolgkod).Select(a => a.alk_azon).ToList();
            return kodok.Any(k => !string.IsNullOrEmpty(k) && alkmodok.Contains(k));
        }

        /// <summary>The contractor employee's employment in the period, the latest entry first.</summary>
        public Dolgalk GetVallalkozoDolgAlkAdat(DateTime datumtol, DateTime datumig, int dolgkod)
        {
            return ErvenyesAlkalmazasok(datumtol, datumig).Where(a => a.dolg_kod == dolgkod)
                .OrderByDescending(a => a.dolg_alk_belep)
                .FirstOrDefault();
        }

        #endregion
    }
}
