/*
 * Holds four plain records. TavolletiListaAdat is one employment with names, organisation, lists
 * of TavolletiErtekek rows, and several counts, hours and flags. TavolletiListaSeged carries the
 * same ids and scalar fields without names or lists. TavolletiErtekek holds a code, a name, two
 * short fields and six doubles. TavolletiHonapok holds six year, month and month-name triples.
 */
using System;
using System.Collections.Generic;

namespace berdotnet
{
    public class TavolletiListaAdat
    {
        public int Dolgkod;
        public int AlkKapcs;
        public int DolgalkId;
        public string DolgNev;
        public string DolgNevTitulusNelkul;
        public string DolgAdoszam;
        public int SzervKod;
        public string SzervNev;
        public string AlkKar;
        public string AlkMegnev;
        public DateTime BelepDat;
        public string Torzsszam;
        /// <summary>
        /// Potlekok, NoveloNapok and CsokkentoNapok are null until assigned, as are the single
        /// ElozoPotlekok and ElozoNapok objects.
        /// </summary>
        public List<TavolletiErtekek> Potlekok;
        public TavolletiErtekek ElozoPotlekok;
        public List<TavolletiErtekek> NoveloNapok;
        public List<TavolletiErtekek> CsokkentoNapok;
        public TavolletiErtekek ElozoNapok;
        public bool VanTorvenySzerintMeghatarozott;
        public int Vasarnapokszama;
        public int PotlekosVasarnapok;
        public bool VasarnapipotlekKell;
        /// <summary>
        /// BeosztasSzerintiOra is decimal while MuszakPotlekosOra and KeszenletiPotlekOrak are
        /// double, so arithmetic that mixes them needs an explicit conversion.
        /// </summary>
        public decimal BeosztasSzerintiOra;
        public double MuszakPotlekosOra;
        public bool MuszakpotlekKell;
        public double KeszenletiPotlekOrak;
        public int HonapokSzama;
        public bool KeszenletipotlekKell;
    }

    /// <summary>
    /// Matches TavolletiListaAdat field for field, by name and type, on ids, BelepDat and the
    /// counts, hours and flags, so those values can be copied across directly.
    /// </summary>
    public class TavolletiListaSeged
    {
        public int Dolgkod;
        public int AlkKapcs;
        public int DolgalkId;
        public DateTime BelepDat;
        public bool VanTorvenySzerintMeghatarozott;
        public int Vasarnapokszama;
        public int PotlekosVasarnapok;
        public bool VasarnapipotlekKell;
        public decimal BeosztasSzerintiOra;
        public double MuszakPotlekosOra;
        public bool MuszakpotlekKell;
        public double KeszenletiPotlekOrak;
        public int HonapokSzama;
        public bool KeszenletipotlekKell;
    }


    public class TavolletiErtekek
    {
        public string Jogcimkod;
        public string Megnevezes;
        public short Tavolleti;
        public short Figyelem;
        /// <summary>
        /// Six numbered values, the same count as the six Ev/Ho/HoNev slots in TavolletiHonapok; no
        /// code here ties one to the other.
        /// </summary>
        public double Ertek1;
        public double Ertek2;
        public double Ertek3;
        public double Ertek4;
        public double Ertek5;
        public double Ertek6;
    }

    /// <summary>
    /// Six fixed slots instead of an array, so code reaches each one by its number suffix.
    /// </summary>
    public class TavolletiHonapok
    {
        public int Ev1;
        public int Ho1;
        public string HoNev1;

        public int Ev2;
        public int Ho2;
        public string HoNev2;

        public int Ev3;
        public int Ho3;
        public string HoNev3;

        public int Ev4;
        public int Ho4;
        public string HoNev4;

        public int Ev5;
        public int Ho5;
        public string HoNev5;

        public int Ev6;
        public int Ho6;
        public string HoNev6;
    }
}
