/*
 * Plain row of a denomination list: CimletErtek and CimletMegnev, a decimal Darab count, and a
 * decimal Ertek.
 */
namespace berdotnet
{
    public class CimletListaAdat
    {
        public decimal CimletErtek;
        public string CimletMegnev;
        public decimal Darab;
        public decimal Ertek;
    }
}
