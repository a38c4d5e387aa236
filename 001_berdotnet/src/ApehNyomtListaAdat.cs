
/*
 * Holds three plain data shapes with public fields and no behaviour. ApehNyomtListaAdat is one
 * value row, keyed by NyomtipAzon, Kod and employee code, with several decimal values.
 * ApehNyomtListaLeiro describes a list line through code strings and a formula string.
 * ApehNyomtListaDolgozo carries just an employee's code, name and Adoazon.
 */
namespace berdotnet
{
    public class ApehNyomtListaAdat
    {
        public string NyomtipAzon;
        public string Kod;
        public int DolgKod;
        public decimal Ertek;
        public decimal CsErtek;
        public decimal KoronaErtek;
        public decimal KoronaCsErtek;
        public string SErtek;
        public string DolgNev;
        public string DolgNevTitulusNelkul;
        public string Adoazon;
        public string KedvezKod;
        /// <summary>
        /// Starts at 0, so a row that never gets a page number reads as page zero.
        /// </summary>
        public int Lapsorszam = 0;
    }

    public class ApehNyomtListaLeiro
    {
        public short Tipus;
        /// <summary>
        /// Every string in the descriptor starts as string.Empty rather than null, so reads need no
        /// null check unless something stores null later.
        /// </summary>
        public string Szoveg = string.Empty;
        public string NyomtipAzon = string.Empty;
        public string Kodok = string.Empty;
        public string CsKodok = string.Empty;
        public string KoronaKodok = string.Empty;
        public string KoronaCsKodok = string.Empty;
        public string Kedvezkodok = string.Empty;
        public string KiszamolandoKeplet = string.Empty;
    }

    public class ApehNyomtListaDolgozo
    {
        public int DolgKod;
        public string DolgNev;
        public string Adoazon;
    }

}
