/*
 * Plain row linking an OnkentesKod, with its type, name and bank string, to an employee's names,
 * Adoazon and two decimal amounts.
 */
namespace berdotnet
{
    public class OnkentesListaAdat
    {
        public int OnkentesKod;
        public short OnkentesTipus;
        public string OnkentesNev;
        public string OnkentesBankszam;
        public int DolgKod;
        public string DolgNev;
        public string DolgNevTitulusNelkul;
        public string Adoazon;
        public decimal MunkaltatoiTagdij;
        public decimal EgyeniTagdij;
    }
}
