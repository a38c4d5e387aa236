/*
 * Plain row for one period of an employee: KiesTol and KiesIg as required dates, KiesNap as a
 * double count, and the IdoKod code with its name.
 */
using System;

namespace berdotnet
{
    public class KiesListaAdat
    {
        public int DolgKod;
        public int AlkKapcs;
        public string DolgNev;
        public string DolgAdoszam;
        public string DolgTorzsszam;
        public string AlkmodNev;
        public DateTime KiesTol;
        public DateTime KiesIg;
        public double KiesNap;
        public string IdoKod;
        public string IdoMegnev;
    }
}
