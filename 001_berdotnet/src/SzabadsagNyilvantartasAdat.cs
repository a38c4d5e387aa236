/*
 * Holds four plain records. SzabadsagNyilvantartasAdat keeps one employee's KivehetoNap/Ora and
 * KivettNap/Ora for a Szabtip, with entry dates and a list of SzabadsagAdat periods.
 * SzabadsagAdatKivalasztashoz keeps per-Szabtip figures for a selection, with Masutt values
 * alongside. SzabadsagSegedImporthoz pairs a SzabtipAzon with an integer Maradeknap.
 */
using System;
using System.Collections.Generic;

namespace berdotnet
{
    public class SzabadsagNyilvantartasAdat
    {
        public int DolgKod;
        public int AlkKapcs;
        public string DolgNev;
        public string DolgNevTitulusNelkul;
        public string DolgAdoszam;
        public string AlkmodNev;
        public string SzabtipAzon;
        public string SzabtipMegnev;
        public double KivehetoNap;
        public double KivehetoOra;
        public double KivettNap;
        public double KivettOra;
        public double UtolsoHetiora;
        public DateTime? ElsoBelep;
        public DateTime? UtolsoKilep;
        public DateTime? UtolsoBelep;
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<SzabadsagAdat> KivettSzabadsagok;
    }

    public class SzabadsagAdat
    {
        public DateTime? SzabTol;
        public DateTime? SzabIg;
        public double SzabNap;
        public double SzabOra;
        public string SzabtipAzon;
        public string SzabtipNev;
        public double Hetiora;
    }

    public class SzabadsagAdatKivalasztashoz
    {
        public string SzabtipAzon;
        public string SzabtipNev;
        /// <summary>
        /// Days are int and hours decimal here, but both are double in SzabadsagNyilvantartasAdat,
        /// so moving values between the two needs explicit conversion.
        /// </summary>
        public int KivehetoNap;
        public decimal KivehetoOra;
        public int KivettNap;
        public decimal KivettOra;
        /// <summary>
        /// Nullable short, so null stays a separate state from 0.
        /// </summary>
        public short? ArFix;
        public int MasuttKivettNap;
        public decimal MasuttKivettOra;
    }

    public class SzabadsagSegedImporthoz
    {
        public string SzabtipAzon;
        public int Maradeknap;
    }
}
