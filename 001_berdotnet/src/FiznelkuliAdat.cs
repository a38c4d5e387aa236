/*
 * Plain record of one employment with a required KiesTol, a KiesIg that may be null, nullable
 * weekly hours, and FEOR codes.
 */
using System;

namespace berdotnet
{
    public class FiznelkuliAdat
    {
        public int DolgKod;
        public int DolgAlkId;
        public int AlkKapcs;
        public DateTime ElsoBelep;
        public int? Hetiora;
        public string JogviszonyKod;
        public string FEOR08;
        public string FEOR;
        public DateTime KiesTol;
        public DateTime? KiesIg;
        public short Koronas;
    }
}
