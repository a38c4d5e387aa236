using System;

namespace berdotnet
{
    /// <summary>
    /// Housing address and landlord data. Every field starts as an empty string, so none of them is
    /// null until a caller sets it.
    /// </summary>
    public class lakhatasadat
    {
        public string Irszam = String.Empty;
        public string Telepules = String.Empty;
        public string Kozterulet = String.Empty;
        public string KozteruletJelleg = String.Empty;
        public string Hazszam = String.Empty;
        public string Epulet = String.Empty;
        public string Lepcsohaz = String.Empty;
        public string Emelet = String.Empty;
        public string Ajto = String.Empty;
        public string BerbeadoNev = String.Empty;
        public string Adoazonosito = String.Empty;
        public string Adoszam = String.Empty;
        public string BankNev = String.Empty;
        public string SzerzodesSzam = String.Empty;
    }
}
