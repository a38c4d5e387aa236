/*
 * One selectable row with DolgKod, name parts, an optional birth date, a Hozzarendelt flag that
 * starts false, the DolgEgyeb text and a DolgTipus that starts at 0.
 */
using System;

namespace berdotnet
{
    public class DolgozoKijelolAdat
    {
        public int DolgKod              = 0;
        public string Torzsszam         = string.Empty;
        public string Adoszam           = string.Empty;
        public string Titulus           = string.Empty;
        public string Vezeteknev        = string.Empty;
        public string Utonev1           = string.Empty;
        public string Utonev2           = string.Empty;
        public DateTime? Szuldat        = null;
        public bool Hozzarendelt        = false;
        public string DolgEgyeb         = string.Empty;
        public Int16 DolgTipus          = 0;
    }
}
