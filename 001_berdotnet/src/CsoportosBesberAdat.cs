/*
 * Plain record for one employment in a group edit: identity fields, weekly hours, old and new
 * values in BesberRegi and BesberUj, a short type code, an optional start date and last date, and
 * old and new DevrovNev.
 */
using System;

namespace berdotnet
{
    public class CsoportosBesberAdat
    {
        public string Adoazonosito = string.Empty;
        public string Nev = string.Empty; 
        public int DolgKod;
        public int DolgAlkId;
        public int Hetiora;
        public string Alkazon;
        public DateTime? BesberKezd;
        public double BesberRegi;
        public double BesberUj;
        public Int16 BesberTipus;
        public DateTime? UtolsoSzdat;
        public string DevrovNevRegi;
        public string DevrovNevUj;
    }
}
