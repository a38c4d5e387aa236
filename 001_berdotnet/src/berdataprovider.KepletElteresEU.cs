using System;
using System.Collections.Generic;
using System.Linq;

namespace berdotnet
{
    /// <summary>
    /// One pay item of a corrected payroll (one whose earlier versions the self-revision kept in
    /// Szfej_elozo / Szamsor_elozo): its value in the first (original) version and now.
    /// </summary>
    public class SzamsorElteresAdat
    {
        public int DolgAlkId;
        public DateTime FejDatum;
        public string AlkAzon;
        public string Jogcimkod;
        public decimal Eredeti;
        public decimal Jelenlegi;
    }

    /// <summary>
    /// Data of the formula functions (BerKifejezesParameter.Adatok): the
    /// original values of corrected payrolls, the hours worked abroad in international haulage
    /// (EUOra) and their hourly wages, the employments counted in the headcount.
    /// </summary>
    public partial class berdataprovider
    {
        /// <summary>
        /// The items (kodok) of the payrolls dated tol..ig that have earlier versions: the value of
        /// the first version (the lowest verzio) and the current one (a missing row counts 0), every item a row, so
        /// that an item the payroll being calculated adds counts too.
        /// dolgalkidk null: every employment; szervek non-null: only payrolls of those units.
        /// </summary>
        public List<SzamsorElteresAdat> GetSzamsorElteresek(List<int> dolgalkidk, List<string> kodok, DateTime tol, DateTime ig, List<int> szervek)
        {
            List<SzamsorElteresAdat> eredm = new List<SzamsorElteresAdat>();
            if (kodok == null || kodok.Count == 0) return eredm;
            var verziok = Ceg.Szfej_elozo.Where(v => v.fej_datum >= tol && v.fej_datum <= ig)
                .GroupBy(v => new { v.dolg_alk_id, v.fej_datum }).Select(g => new { g.Key.dolg_alk_id, g.Key.fej_datum, verzio = g.Min(v => v.verzio) }).ToList();
            if (dolgalkidk != null)
                verziok = verziok.Where(v => dolgalkidk.Contains(v.dolg_alk_id)).ToList();
            foreach (var v in verziok)
            {
                Szfej fej = Ceg.Szfejs.FirstOrDefault(f => f.dolg_alk_id == v.dolg_alk_id && f.fej_datum == v.fej_datum);
                if (fej == null || (szervek != null && (fej.szerv_kod == null || !szervek.Contains(fej.szerv_kod.Value)))) continue;
                Dictionary<string, decimal> eredeti = Ceg.Szamsor_elozo.Where(s => s.dolg_alk_id == v.dolg_alk_id && s.fej_datum == v.fej_datum && s.verzio == v.verzio && kodok.Contains(s.jogcimkod))
                    .ToList().GroupBy(s => s.jogcimkod).ToDictionary(g => g.Key, g => g.Sum(s => s.ertek ?? 0m));
                Dictionary<string, decimal> jelenlegi = Ceg.Szamsors.Where(s => s.dolg_alk_id == v.dolg_alk_id && s.fej_datum == v.fej_datum && kodok.Contains(s.jogcimkod))
                    .ToList().GroupBy(s => s.jogcimkod).ToDictionary(g => g.Key, g => g.Sum(s => s.ertek ?? 0m));
                foreach (string kod in kodok)
                {
                    decimal e, j;
                    eredeti.TryGetValue(kod, out e);
                    jelenlegi.TryGetValue(kod, out j);
                    eredm.Add(new SzamsorElteresAdat() { DolgAlkId = v.dolg_alk_id, FejDatum = v.fej_datum, AlkAzon = fej.alk_azon, Jogcimkod = kod, Eredeti = e, Jelenlegi = j });
                }
            }
            return eredm;
        }

        /// <summary>
        /// The hours worked abroad in international haulage (EUOra, the import's "nfuv" rows) in the
        /// country (eu_azon, e.g. "DE") on the days tol..ig; dolgalkidk null: every employment.
        /// </summary>
        public List<EUOra> GetEUOraOrszagra(List<int> dolgalkidk, string euazon, DateTime tol, DateTime ig)
        {
            List<EUOra> sorok = Ceg.EUOras.Where(r => r.eu_azon == euazon && r.eu_datum >= tol && r.eu_datum <= ig).ToList();
            return dolgalkidk == null ? sorok : sorok.Where(r => dolgalkidk.Contains(r.dolg_alk_id)).ToList();
        }

        /// <summary>The country's hourly minimum wage (EUOraber) in force on the day; 0 when none is given.</summary>
        public decimal GetEUOraberNapra(string euazon, DateTime nap)
        {
            return Kozos.EUOraber.Where(r => r.eu_azon == euazon && r.eu_tol <= nap).OrderByDescending(r => r.eu_tol).Select(r => r.eu_oraber).FirstOrDefault() ?? 0m;
        }

        /// <summary>The employments whose span (entry..leaving) touches tol..ig.</summary>
        public List<Dolgalk> GetDolgAlkokIdoszakban(DateTime tol, DateTime ig)
        {
            return ErvenyesAlkalmazasok(tol, ig).ToList();
        }
    }
}
