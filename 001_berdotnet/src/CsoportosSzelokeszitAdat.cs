/*
 * Two plain records. CsoportosSzelokeszitAdat holds one employment with nullable Hmin and Hmax
 * limits and their amounts, an ElokeszErtek value, and nullable LogikaiIgen and LogikaiNem codes.
 * CsoportosSzelokeszitSeged holds one employment's Jogcimkod with an optional value.
 */
using System;

namespace berdotnet
{
    public class CsoportosSzelokeszitAdat
    {
        public string Adoazonosito = string.Empty;
        public string Nev = string.Empty;
        public int DolgKod;
        public int DolgAlkId;
        public int Hetiora;
        public string Alkazon;
        public short? ParHmin;
        public double? ParHminOsszeg;
        public short? ParHmax;
        public double? ParHmaxOsszeg;
        public double ElokeszErtek;
        public Int16 JogcimLogikai;
        public short? LogikaiIgen;
        public short? LogikaiNem;
        public string DevrovNev;
    }

    public class CsoportosSzelokeszitSeged
    {
        public int DolgAlkId;
        public string Jogcimkod;
        /// <summary>
        /// Unlike ElokeszErtek on the main record, this one is nullable, so a missing value stays
        /// distinct from zero.
        /// </summary>
        public double? ElokeszErtek;
        public string DevrovNev;
    }

}
