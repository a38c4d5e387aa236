/*
 * Plain row holding an employee and employment with one day's Tenyfajta code and Tenyora hours,
 * plus organisation and employment codes.
 */
using System;

namespace berdotnet
{
    public class JelenletiEgyeztetoListaAdat
    {
        public int DolgKod;
        public int DolgAlkId;
        public string DolgNev;
        public string DolgNevTitulusNelkul;
        public DateTime Datum;
        public short Tenyfajta;
        public decimal Tenyora;
        public string SzabtipAzon;
        public int SzervKod;
        public string SzervNev;
        public string AlkAzon;
    }

}
