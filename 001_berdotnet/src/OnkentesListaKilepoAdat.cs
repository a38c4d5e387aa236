/*
 * Plain row linking an OnkentesKod to an employee's names, Adoazon and a nullable KilepDat.
 */
using System;

namespace berdotnet
{
    public class OnkentesListaKilepoAdat
    {
        public int OnkentesKod;
        public int DolgKod;
        public string DolgNev;
        public string DolgNevTitulusNelkul;
        public string Adoazon;
        public DateTime? KilepDat;
    }
}
