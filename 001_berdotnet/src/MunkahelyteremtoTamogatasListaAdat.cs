/*
 * Two plain records. MunkahelyteremtoTamogatasListaAdat is one employment with identity data, a
 * list of MteremtTavollet periods, decimal Munkanap, Brutto, Szocho and Tamogatas totals, an
 * optional KikerulOk and KikerulDat, three period dates and a nullable HaviIgeny. MteremtTavollet
 * is a Tol–Ig range with a short Ok code.
 */
using System;
using System.Collections.Generic;

namespace berdotnet
{
    public class MunkahelyteremtoTamogatasListaAdat
    {
        public string Jaras;
        public int DolgKod;
        public int DolgAlkId;
        public string DolgNev;
        public string DolgNevTitulusNelkul;
        public DateTime DolgSzuldat;
        public string Szulhely;
        public string SzerzodesSzam;
        public string Tajszam;
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<MteremtTavollet> Tavolletek;
        public decimal Munkanap;
        public decimal Brutto;
        public decimal Szocho;
        public decimal Tamogatas;
        public short? KikerulOk;
        public DateTime? KikerulDat;
        public DateTime Naptol;
        public DateTime Ig6;
        public DateTime Ig9;
        public double? HaviIgeny;
    }

    public class MteremtTavollet
    {
        public DateTime Tol;
        public DateTime Ig;
        public short Ok;
    }
}
