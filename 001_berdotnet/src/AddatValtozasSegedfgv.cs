using System;
using berdotnet;

namespace berdotnet
{
    /// <summary>
    /// Carries the extra employee and employment text fields keyed by dolg_kod and dolg_alk_id
    /// during data transfer.
    /// </summary>
    public class DolgozoAdatTovabbiAttolteshez
    {
        public int dolg_kod;
        public string dolg_egyeb;
        public string dolg_tovabbi;
        public int dolg_alk_id;
        public string alk_azon;
        public string dolg_alk_egyeb;
    }

    public class AtalanyadozoIdoszakAdat
    {
        public int DolgAlkId;
        public DateTime KezdoDatum;
        public DateTime BefejezoDatum;
        public Int16 Jelleg;
        public string NyugStatusz;
        public string JogviszMin;
        public string JogviszSorsz;
        public int NapokSzama;
        public Int16 Kozepfoku;
        public DateTime? MegvaltMunkKezd;
        public DateTime? MegvaltMunkVeg;
        /// <summary>
        /// Starts at zero, so a period with no recorded lost days adds nothing to totals.
        /// </summary>
        public int KiesNapokSzama = 0;
    }

    public class JogviszminSorszamhoz
    {
        public int DolgAlkId;
        public DateTime ErvKezd;
        public Int16 Jelleg;
        public int Sorszam;
        public string BjogviszKod;
    }
}
