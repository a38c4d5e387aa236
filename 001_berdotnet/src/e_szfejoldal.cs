namespace berdotnet
{
    /// <summary>
    /// The page (source of change) that SzfejSetHibas records when it marks a payroll run for
    /// recalculation. Simplified employment days are code 5, as EfoglNapControl passes it.
    /// </summary>
    public enum e_szfejoldal : short
    {
        EfoglFoglalkoztatas = 5
    }
}
