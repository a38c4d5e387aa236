using System;

namespace berdotnet
{
    public class MegjegyzesModositoAdat
    {
        public int ModositoAzon;
        public string GepNev;
        public string ModositoNev;
    }
    /// <summary>
    /// Number of notes on a wage item and the date of the latest one.
    /// </summary>
    public class JogcimMegjegyzesDb
    {
        public string Jogcimkod;
        public int MegjegyzesDb;
        public DateTime UtolsoMegjegyzesDatum;
    }
}
