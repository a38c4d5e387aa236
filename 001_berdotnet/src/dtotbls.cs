using System;
using System.Data.SqlClient;

namespace berdotnet
{
    /// <summary>
    /// Query projection rows. Their property names must match the result columns for mapping to
    /// work.
    /// </summary>
    public class DevizaArfolyam
    {
        public string DevrovNev { get; set; }
        public decimal devertk { get; set; }
    }
    public class EUTorzsRecord
    {
        public string eu_azon { get; set; }
        public string eu_nev { get; set; }
        public int ujeu_azon { get; set; }
    }
    public class EUOraberRecord
    {
        public string eu_azon { get; set; }
        public int ujeu_azon { get; set; }
        public DateTime eu_tol { get; set; }
        public decimal? eu_oraber { get; set; }
        public string devrovnev { get; set; }
    }
    public class EUORARecord
    {
        public int dolg_alk_id { get; set; }
        public string eu_azon { get; set; }
        public int ujeu_azon { get; set; }
        public DateTime eu_datum { get; set; }
        public int ujeurora_azon { get; set; }
        public int eurora_azon { get; set; }
        public DateTime? fej_datum { get; set; }
        public Int16? oratol { get; set; }
        public Int16? perctol { get; set; }
        public Int16? oraig { get; set; }
        public Int16? percig { get; set; }
        public Decimal? ledolgora { get; set; }
        public String megjegyzes { get; set; }
    }
}
