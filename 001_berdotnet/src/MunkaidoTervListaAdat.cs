/*
 * Plain row for one employment and day: Datum, a Tervfajta code and Tervora hours, with the
 * organisation code and name.
 */
using System;

namespace berdotnet
{
    public class MunkaidoTervListaAdat
    {
        public int DolgKod;
        public int DolgAlkId;
        public string DolgNev;
        public string DolgNevTitulusNelkul;
        public DateTime Datum;
        public short Tervfajta;
        public decimal Tervora;
        public int SzervKod;
        public string SzervNev;
    }
}
