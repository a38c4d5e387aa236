/*
 * One address stored as eleven strings, from Orszag through Ajto plus OrszagKod; each starts
 * empty, so none is null on a new instance.
 */
namespace berdotnet
{
    public class cimtipus
    {
        public string Orszag = string.Empty;
        public string Irszam = string.Empty;
        public string Telepules = string.Empty;
        public string Kozterulet = string.Empty;
        public string KozteruletJelleg = string.Empty;
        public string Hazszam = string.Empty;
        public string Epulet = string.Empty;
        public string Lepcsohaz = string.Empty;
        public string Emelet = string.Empty;
        public string Ajto = string.Empty;
        public string OrszagKod = string.Empty;
    }
}
