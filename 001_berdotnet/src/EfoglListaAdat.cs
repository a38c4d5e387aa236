/*
 * Plain list row for one employment: employee identity, an EfoglTol–EfoglIg period with its jelleg
 * and hours, several double amounts, a KfVegz code, a note, a header date, a Cim string and two
 * day counts.
 */
using System;

namespace berdotnet
{
    public class EfoglListaAdat
    {
        public int DolgKod;
        public int DolgAlkId;
        public string DolgNev;
        public string DolgAdoszam;
        public string DolgTorzsszam;
        public DateTime EfoglTol;
        public DateTime EfoglIg;
        public string EfoglJelleg;
        public double EfoglOra;
        public double KifizNetto;
        public double Kozteher;
        public double Potlek;
        public double Nber;
        public short KfVegz;
        public string Megj;
        public DateTime FejDatum;
        public string Cim;
        public int Napokszama;
        public int KozepfokuNapok;
    }
}
