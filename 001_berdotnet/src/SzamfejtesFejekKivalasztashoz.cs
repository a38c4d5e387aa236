/*
 * Holds one SzamfejtDat with an optional ElszKezd–ElszVeg period.
 */
using System;

namespace berdotnet
{
    public class SzamfejtesFejekKivalasztashoz
    {
        public DateTime SzamfejtDat;
        public DateTime? ElszKezd;
        public DateTime? ElszVeg;

        /// <summary>
        /// Formats each date as yyyy.MM.dd and turns a null bound into an empty string; with both
        /// bounds null, the text ends in a lone hyphen.
        /// </summary>
        public string DisplayString
        {
            get { return SzamfejtDat.ToString("yyyy.MM.dd") + " Elszámolási időszak:" + (ElszKezd == null ? "" : ((DateTime)ElszKezd).ToString("yyyy.MM.dd")) + "-" + (ElszVeg == null ? "" : ((DateTime)ElszVeg).ToString("yyyy.MM.dd")); }
        }    
    }
}
