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

    /// <summary>The day types of the statutory calendar (Naptar.naptipus): 0 workday, 1 rest day, 2 holiday.</summary>
    public enum NaptipusClass : short
    {
        Munkanap = 0,
        Pihenonap = 1,
        Unnep = 2
    }

    /// <summary>Whether an employment works in a working-time frame (SzamfejtSegedAdat.Keretes, idotipus): 0 no, 1 yes.</summary>
    public enum keretestipus
    {
        nincs = 0,
        keretes = 1
    }
}
