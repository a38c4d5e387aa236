using System;
using System.Collections.Generic;
using System.Linq;

namespace berdotnet
{
    /// <summary>
    /// Further data behind the formula engine (BerKifejezesParameter):
    /// the simplified employment (egyszerűsített foglalkoztatás) days and payments of a period,
    /// the employments outside the fuel station allowance.
    /// </summary>
    public partial class berdataprovider
    {
        /// <summary>
        /// The simplified employment rows (not deleted) overlapping the period, of the employee's
        /// employments (dolgkod null: of every employment), each with its employment's kind
        /// (dolgalk.egyszeru_jelleg). A row without an end date is the single day of its start
        /// (BerPdf.FizbizOnrevizioIr, BerPdf.FizbizIr print it so).
        /// </summary>
        public List<KeyValuePair<Efoglalk, string>> GetEfoglalkIdoszakban(int? dolgkod, DateTime tol, DateTime ig)
        {
            return (from e in Ceg.Efoglalks
                    join a in Ceg.Dolgalks on e.dolg_alk_id equals a.dolg_alk_id
                    where (dolgkod == null || a.dolg_kod == dolgkod) && e.ef_torolt == 0 && e.ef_tol <= ig && (e.ef_ig ?? e.ef_tol) >= tol
                    select new { e, a.egyszeru_jelleg }).ToList()
                    .Select(x => new KeyValuePair<Efoglalk, string>(x.e, x.egyszeru_jelleg)).ToList();
        }

        /// <summary>
        /// The employments (of the given ones; null: of every employment) not marked as meeting the
        /// conditions of the fuel station allowance (dolg_alk_egyeb KedvezmenyesBenzinkutas).
        /// </summary>
        public List<int> GetNemKutasDolgAlkIdk(List<int> dolgalkidk)
        {
            var alkok = Ceg.Dolgalks.Where(a => dolgalkidk == null || dolgalkidk.Contains(a.dolg_alk_id)).Select(a => new { a.dolg_alk_id, a.dolg_alk_egyeb }).ToList();
            return alkok.Where(a => (DolgalkEgyedAdatXmlbol(a.dolg_alk_egyeb) ?? new dolgalkegyebtipus()).KedvezmenyesBenzinkutas != 1).Select(a => a.dolg_alk_id).ToList();
        }
    }
}
