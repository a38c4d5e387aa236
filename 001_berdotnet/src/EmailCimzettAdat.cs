/*
 * One recipient row with type, id, name, e-mail, code and note, plus KellEmail, which starts true,
 * and Kijelolt, which starts false.
 */
using System;

namespace berdotnet
{
    public class EmailCimzettAdat
    {
        public Int16 CimzettTipus   = 0;
        public int CimzettId        = 0;
        public string CimzettNev    = string.Empty;
        public string CimzettEmail  = string.Empty;
        public string CimzettKod    = string.Empty;
        public bool KellEmail       = true;
        public string CimzettMegjegyzes = string.Empty;
        public bool Kijelolt        = false;
        public string DolgEgyeb     = string.Empty;
        public string Adoazon       = string.Empty;
    }
}
