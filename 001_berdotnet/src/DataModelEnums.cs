namespace berdotnet
{
    /// <summary>
    /// Day types of a work schedule (Beosztas) calendar, as stored in naptipus: the same codes as
    /// the day colours (IdoadatNaptipToColorConverter) and the schedule popup's hour count (0, 11, 12).
    /// </summary>
    public enum NapTipusok : short
    {
        Munkanap = 0,
        Pihenonap = 1,
        Szabadnap = 2,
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

    /// <summary>The kind of support a jogcím (pay item) belongs to; 3 is an allowance (pótlék).</summary>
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
