namespace ExcelClassLib
{
    /// <summary>
    /// A rekord művelet fajtája, ahogy a *Muv adatelérő eljárások várják (short-ra alakítva):
    /// 0 felvétel, 1 módosítás, 2 törlés.
    /// </summary>
    public enum ERowAction : short
    {
        raInsert = 0,
        raModify = 1,
        raDelete = 2
    }
}
