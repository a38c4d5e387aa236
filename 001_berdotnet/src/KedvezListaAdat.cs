/*
 * Plain row for one employee with DolgSzuldat, an Adhato code, a KedvezAzon, and a KedvTol–KedvIg
 * period whose bounds may be null.
 */
using System;

namespace berdotnet
{
    public class KedvezListaAdat
    {
        public int DolgKod;
        public string DolgNev;
        public string DolgNevTitulusNelkul;
        public string DolgAdoszam;
        public DateTime DolgSzuldat;
        public short Adhato;
        public DateTime? KedvTol;
        public DateTime? KedvIg;
        public int KedvezAzon;
    }
}
