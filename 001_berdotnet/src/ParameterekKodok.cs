namespace berdotnet
{
    // The codes that the parameter windows and lists name; only the members the code uses.

    /// <summary>The operation of a *Muv call from a popup: 0 records a new row, 1 stores a change.</summary>
    public enum MuvType : short
    {
        Rogzites = 0,
        Modositas = 1
    }

    /// <summary>The same codes under the names of the absence pay title page.</summary>
    public enum iMuvelet : short
    {
        iInsert = 0,
        iUpdate = 1
    }

    /// <summary>The view modes of the schedule page, as operation codes of BeosztasMuv.</summary>
    public static class berdbviewmode
    {
        public const short viewmode_delete = 2;
    }

    /// <summary>The tipus key of EvdeVioParam: 1 year-end settlement, 2 SZÉP card, 3 wage subsidy parameters.</summary>
    public enum Evdeviotipus : short
    {
        Szepkartya = 2
    }

    /// <summary>The jogszamrog kind of the pay titles picked for a schedule day's allowances (the same 3 as IdoPotlekPopup's).</summary>
    public enum daybeotipus
    {
        munkaidő = 3
    }

    /// <summary>The column alignment of the PDF tables: 0 left, 1 centre, 2 right (end).</summary>
    public enum azonositasitipus
    {
        vege = 2
    }

    /// <summary>The value types of a formula's result (KifejezesKiertekeloLib.Ertek.ErtekTipus).</summary>
    public enum valtozotipus
    {
        egesz = KifejezesKiertekeloLib.Ertek.Tipus.EgeszErtek,
        tort = KifejezesKiertekeloLib.Ertek.Tipus.LebegopontosErtek
    }

    /// <summary>
    /// The wage subsidy kinds (ListaParameter.MteremtTipus), in the order of their formulas in
    /// BerTamogatasParameter; 12-15 are the IFI+ kinds, which EditableMteremtRecord tests by
    /// number.
    /// </summary>
    public enum MunkahelyMegtartasTipus
    {
        eTeljesido = 0,
        eFelido50 = 1,
        eFelido31 = 2,
        eKilenc84 = 3,
        eTizenhat33 = 4,
        eDiak10_200Munkanap = 5,
        e6Havi50 = 6,
        eIfjusagi = 7,
        eUt3mfAMunkaeropiacra = 8,
        e6habelulFogl50 = 9,
        eUtMasKistersegenAMunkaeropiacra = 10,
        e6haviCsakMinimisFoglk50 = 11,
        eIfiPlusBert = 12,
        eIfiPlusLakas = 13,
        eIftPlusUt = 14,
        eIftPlusKepz = 15,
        e6haviCsakMinimis60 = 16
    }
    /// <summary>The page orientation of TPDFReport.Oldaltipus: 0 portrait, 1 landscape.</summary>
    public enum orientaciokonstans
    {
        fekvo = 1
    }

    /// <summary>
    /// The kind of formula in BerKifejezesParameter.KepletTipus as the lists use it: the regular
    /// (list) formulas evaluated over Datumtol-Datumig (BerKifejezesKiertekelo.KifejParTipus.Alkalmazasmod).
    /// </summary>
    public enum KepletTipus
    {
        eRendszeres = (int)BerKifejezesKiertekelo.KifejParTipus.Alkalmazasmod
    }
}
