using System;
using System.Collections.Generic;

namespace berdotnet
{
    /// <summary>
    /// One wage item's code and name together with its parameters for each employment mode.
    /// </summary>
    public class ParameterListaAdat
    {
        public string Jogcimkod;
        public string Jogcimnev;
        public Int16 Jogszamrog;
        public List<ParameterAdat> Parameterek; 
    }
    /// <summary>
    /// Limits per employment mode: monthly minimum and maximum, and a yearly maximum, each as a
    /// count and an amount.
    /// </summary>
    public class ParameterAdat
    {
        public string AlkAzon;
        public string Keplet;
        public Int16 HaviMin;
        public decimal HaviMinOsszeg;
        public Int16 HaviMax;
        public decimal HaviMaxOsszeg;
        public Int16 EvesMax;
        public decimal EvesMaxOsszeg;
        public DateTime? Modosult;
        public string Modosito;
        public Int16 Moditipus;

    }
    public class CsoportListaAdat
    {
        public string Csoportkod;
        public string Csoportnev;
        public List<AlkmodCsoportAdat> Parameterek;
    }
    /// <summary>
    /// The wage items that increase or decrease the group for one employment mode.
    /// </summary>
    public class AlkmodCsoportAdat
    {
        public string AlkAzon;
        public List<string> NoveloJogcimek;
        public List<string> CsokkentoJogcimek;
    }
    /// <summary>
    /// Rows used when checking wage item definitions against the items that contain them.
    /// </summary>
    public class EllenorzoAdat1
    {
        public string CsoportKod;
        public string Megnevezes;
        public string TartalmazoJogcim;
        public string TartalmazoMegnevezes;
        public string TartalmazoKeplet;
    }
    public class EllenorzoAdat2
    {
        public string Jogcim;
        public string Megnevezes;
        public string Tipus;
        public string TartalmazoJogcim;
        public string TartalmazoMegnevezes;
        public string TartalmazoKeplet;
    }
    public class EllenorzoAdat3
    {
        public string Jogcim;
        public string Megnevezes;
        public string AlkKar;
        public string Keplet;
        public string RangeParam;
        public string FeltetelKeplet;
        public string KerekKeplet;
        public string ListaNev;
        public string RangeNev;
        public string Oszlop;
        public string Sor;
        public string NyomtipAzon;
        public string Kod;
        public string Lap;
        public string OldalatadasFeltetel;
        public string Csopkod;
        public string Csopnev;
        public string NoCsokk;
        public string FeladParamnev;
        public string Tartozik;
        public string Kovetel;
        public LetiltParameter LetiltKepletek;
        public List<string> Jogcimek;
        public List<string> HozottJogcimek;
        public List<string> Csoportok;
        public int RangeId;
        public string Lathato;
    }
}
