/*
 * Plain import record for one person, holding identity and name parts, nullable dates, employment
 * fields and ids.
 */
using System;

namespace berdotnet
{
    public class T1042ImportAdat
    {
        public string Adoazonosito = string.Empty;
        public string Nev = string.Empty;
        public string AnyjaNeve = string.Empty;
        public DateTime? Szuldat = null;
        public DateTime? Kezddat = null;
        public DateTime? Vegdat = null;
        /// <summary>
        /// FoglForma and Efogl start null, unlike most strings here, which start as string.Empty.
        /// </summary>
        public string FoglForma = null;
        public Int32 Fizetes;
        public int DolgKod;
        public int DolgAlkId;
        public DateTime? Belepdat;
        public DateTime? KilepDat;
        public string Efogl;
        public string Titulus = string.Empty;
        public string VezetekNev = string.Empty;
        public string Utonev1 = string.Empty;
        public string Utonev2 = string.Empty;
        public string TAJSzam = string.Empty;
        public string Allampolg = string.Empty;
        public string AllampolgNev = string.Empty;
        /// <summary>
        /// Nullable but starts at 1, so a record that never sets it reads 1, not null.
        /// </summary>
        public short? Neme = 1;
        public string AVezetekNev = string.Empty;
        public string AUtonev1 = string.Empty;
        public string AUtonev2 = string.Empty;
        public string Szulhely = string.Empty;
        public string DolgozoSzuletesiNev = string.Empty;
        public string SzVezetekNev = string.Empty;
        public string SzUtonev1 = string.Empty;
        public string SzUtonev2 = string.Empty;

    }
}
