namespace berdotnet
{
    /// <summary>
    /// A listák dolgozó szűrése (ListaParameter.DolgozoSzures, prgvar.DolgozoSzuresek sorrendje):
    /// 0 mindenki, 1 kijelölt dolgozók, 2 kijelölt szervezeti egységek.
    /// </summary>
    public enum DolgozoSzuresTipus : short
    {
        osszes = 0,
        dolgozo = 1,
        szervezet = 2
    }

    /// <summary>A lista formátuma (ListaParameter.Formatum, prgvar.ListaFormatumok sorrendje): 0 pdf, 1 Excel, 2 email.</summary>
    public enum ListaFormatumTipus : short
    {
        Pdf = 0,
        Excel = 1,
        Email = 2
    }
}
