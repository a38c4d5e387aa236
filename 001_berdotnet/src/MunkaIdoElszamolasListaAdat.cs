/*
 * Holds the data shapes for a working-time list. MunkaIdoElszamolasListaAdat is one employment
 * with its dates, weekly hours, a Keretes flag with its frame dates, and a list of ListaIdoadat
 * days. Each day carries Terv and Teny codes, hours and names, several further hour amounts, and a
 * list of PotlekAdat. DolgDolgalk links an employee code, an employment id and an AlkKapcs.
 */
using System;
using System.Collections.Generic;

namespace berdotnet
{
    public class MunkaIdoElszamolasListaAdat
    {
        public int DolgKod;
        public int DolgAlkId;
        public string DolgNev;
        public string DolgNevTitulusNelkul;
        public int? SzervKod;
        public string SzervNev;
        public string DolgAdoszam;
        public DateTime? DolgAlkBelep;
        public DateTime? DolgAlkKilep;
        public string AlkAzon;
        public string AlkMegnev;
        public DateTime? Szuldat;
        public DateTime? KeretKezd;
        public DateTime? KeretVeg;
        public decimal Hetiora;
        public bool Keretes;
        /// <summary>
        /// Null until assigned; no constructor in this class creates the list.
        /// </summary>
        public List<ListaIdoadat> Idoadatok;
    }

    public class ListaIdoadat
    {
        /// <summary>
        /// Sets every numeric field to 0 and every string to string.Empty. So although most fields
        /// are nullable, a new instance reads 0 or empty rather than null. Datum stays
        /// default(DateTime) and Potlekok stays null.
        /// </summary>
        public ListaIdoadat()
        {
            this.Tervfajta = 0;
            // The local is reassigned 0 before each use and never holds anything else, so each
            // assignment stores 0m into a nullable field.
            decimal TERVORA = 0;
            this.Tervora = TERVORA;
            this.TervSzabtipKod = string.Empty;
            this.TervSzabtipNev = string.Empty;
            this.TervKiesKod = string.Empty;
            this.TervKiesNev = string.Empty;
            this.TorvenyesFajta = 0;
            this.Tenyfajta = 0;
            TERVORA = 0;
            this.Tenyora = TERVORA;
            this.TenySzabtipKod = string.Empty;
            this.TenySzabtipNev = string.Empty;
            this.TenyKiesKod = string.Empty;
            this.TenyKiesNev = string.Empty;

            TERVORA = 0;
            this.Tulora50 = TERVORA;
            TERVORA = 0;
            this.Tulora100 = TERVORA;
            TERVORA = 0;
            this.TulMunka = TERVORA;
            TERVORA = 0;
            this.AllasIdo = TERVORA;
            TERVORA = 0;
            this.Hianyzas = TERVORA;
            TERVORA = 0;
            this.AllasIdo0 = TERVORA;
            TERVORA = 0;
            this.AllasIdoEgy = TERVORA;
            
        }
        public DateTime Datum;
        public short? Tervfajta;
        /// <summary>
        /// Nullable, but the constructor sets it to 0, so code that needs to tell missing from zero
        /// must assign null explicitly.
        /// </summary>
        public decimal? Tervora;
        public string TervSzabtipKod;
        public string TervSzabtipNev;
        public string TervKiesKod;
        public string TervKiesNev;
        public short TorvenyesFajta;
        public short? Tenyfajta;
        public decimal? Tenyora;
        public string TenySzabtipKod;
        public string TenySzabtipNev;
        public string TenyKiesKod;
        public string TenyKiesNev;
        public decimal? Tulora50;
        public decimal? Tulora100;
        public decimal? TulMunka;
        public decimal? AllasIdo;
        public decimal? Hianyzas;
        /// <summary>
        /// Not touched by the constructor, so it is null until assigned.
        /// </summary>
        public List<PotlekAdat> Potlekok;
        public decimal? AllasIdo0;
        public decimal? AllasIdoEgy;
    }

    public class PotlekAdat
    {
        public string Jogcimkod;
        public string Jogmegnev;
        public decimal? Potlekora;
    }

    public class DolgDolgalk
    {
        public int DolgKod;
        public int DolgAlkId;
        public int AlkKapcs;
    }
}
