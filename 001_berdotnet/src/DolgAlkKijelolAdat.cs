/*
 * One selectable row with DolgKod and DolgAlkId, name parts, birth, belep and kilep dates, and a
 * Kijelolt flag that starts false, plus ElsoBelepes and the Elozo fields. Strings start empty
 * except AlkKar, AlkMegnev and their Elozo pairs, which start null like every date.
 */
using System;

namespace berdotnet
{
    public class DolgAlkKijelolAdat
    {
        public int DolgKod              = 0;
        public int DolgAlkId            = 0;
        public string Torzsszam         = string.Empty;
        public string Adoszam           = string.Empty;
        public string Titulus           = string.Empty;
        public string Vezeteknev        = string.Empty;
        public string Utonev1           = string.Empty;
        public string Utonev2           = string.Empty;
        public DateTime? Szuldat        = null;
        public bool Kijelolt            = false;
        public DateTime? BelepDat       = null;
        public DateTime? KilepDat       = null;
        public string AlkKar            = null;
        public string AlkMegnev         = null;
        public string DolgEgyeb         = string.Empty;

        /// <summary>
        /// ElsoBelepes and the Elozo fields stay null until filled, so readers must handle their
        /// absence.
        /// </summary>
        public DateTime? ElsoBelepes   = null;
        public string ElozoAlkKar      = null;
        public string ElozoAlkMegnev   = null;
        public DateTime? ElozoBelep    = null;
        public DateTime? ElozoKilep    = null;
        public int AlkKapcs            = 0;
    }
}
