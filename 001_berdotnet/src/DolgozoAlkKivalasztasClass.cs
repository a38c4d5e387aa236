namespace berdotnet
{
    /// <summary>
    /// The values of ListaParameter.DolgAlkSzures (the employee choice of the list parameters:
    /// 0 every employee, 1 the chosen employments, 2 the chosen organisational units).
    /// Only the codes that the code names are listed.
    /// </summary>
    public enum DolgozoAlkKivalasztasClass : short
    {
        DolgozoAlkalmazasmod = 1,
        Szervezet = 2
    }

    /// <summary>
    /// The employment filter that DolgAlkKijelolPopup.KivalDolgAlkSzures opens with: 1, the
    /// employments active in the current year (the popup's own default).
    /// </summary>
    public enum DolgAlkTipus : short
    {
        Alkalmazasmod = 1
    }
}
