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
}
