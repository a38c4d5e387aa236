namespace berdotnet
{
    /// <summary>The operation codes of the *Muv methods of berdataprovider (0 insert, 1 update, 2 delete).</summary>
    public enum DbAction
    {
        Insert = 0,
        Update = 1,
        Delete = 2
    }

    /// <summary>The same codes under the names the payroll-run windows use.</summary>
    public enum CRUD
    {
        Create = 0,
        Update = 1,
        Delete = 2
    }

    /// <summary>The same codes under the names the employee editors use.</summary>
    public enum DolgozoMuvelet
    {
        Tarolas = 0,
        Modositas = 1,
        Torles = 2
    }

    /// <summary>
    /// The employee list filters of treedolgozok (treedolgozok.DolgozoSzuresek): 4 asks for a
    /// date interval.
    /// </summary>
    public enum DolgozoSzures : short
    {
        AktualisEvbenAktiv = 1,
        Aktiv = 2,
        Osszes = 3,
        Felvtol = 4
    }

    /// <summary>
    /// The fej_hibasszamfejt codes that mark a payroll run for recalculation, by the change that
    /// caused it. Only the codes that the code names are listed.
    /// </summary>
    public enum SzamfejtHibalist
    {
        _30Kedv = 16
    }
}
