namespace berdotnet
{
    /// <summary>
    /// Day types of a work schedule (Beosztas) calendar, as stored in naptipus. 0, 11 and 12 are the
    /// types whose hours count (BeosztasNaptarPopup, the NapTipus setter); 3 is the day that
    /// BeosztasNaptarPopup's "Munkaszüneti napok is" lets through. 13 is not shown by any caller.
    /// </summary>
    public enum NapTipusok : short
    {
        Munkanap = 0,
        Munkaszuneti = 3,
        NormaFelettiTulora = 11,
        NormaFelettiPihenoidore = 12,
        SzabadnapPenzbeValthato = 13
    }

    /// <summary>Header/cell colour codes beside the day types: 100 is the selected cell.</summary>
    public enum FejlecFajtak : short
    {
        Kijelolt = 100
    }

    /// <summary>The kind (jogtip_kod) a jogcím (pay item) belongs to; 3 is an allowance (pótlék), as EditableIdoadatPotlekRecord checks.</summary>
    public enum JogcimTamogatasTipus : short
    {
        Potlek = 3
    }

    /// <summary>Collection fee mode of a garnishment breakdown (dlfelbont_bejut): 0 none, 1 charged.</summary>
    public enum BehajtasiJutalek : short
    {
        None = 0,
        Van = 1
    }
}
