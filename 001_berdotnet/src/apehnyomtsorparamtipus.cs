/*
 * Print-row settings: a Keplet text, a Feltetel text, IntervallEv with start and end texts, and
 * Int16 switches that start at 0 except Hasznalt, which starts at 1.
 */
using System;

namespace berdotnet
{
    public class apehnyomtsorparamtipus
    {
        public string Keplet = string.Empty;
        public Int16 DinamikusIsm = 0;
        public Int16 Ezerre = 0;
        public string Feltetel = string.Empty;
        public Int16 IntervallEv = 0;
        public string IntervallKezd = string.Empty;
        public string IntervallVeg = string.Empty;
        public Int16 KellNulla = 0;
        public Int16 Hasznalt = 1;
        public Int16 DinamikusOldal = 0;
    }
}
