/*
 * Six strings in Banksz and Kedvez pairs for Szallas, Vendeglatas and Szabadido, each starting
 * empty rather than null.
 */
namespace berdotnet
{
    public class szepkartyatipus
    {
        public string SzallasBanksz     = string.Empty;
        public string SzallasKedvez     = string.Empty;
        public string VendeglatasBanksz = string.Empty;
        public string VendeglatasKedvez = string.Empty;
        public string SzabadidoBanksz   = string.Empty;
        public string SzabadidoKedvez   = string.Empty;
    }
}
