namespace BerDataTypes
{
    /// <summary>
    /// The operation codes that the *Muv methods of berdataprovider take: 0 stores a new record,
    /// 1 modifies the record, 2 deletes it.
    /// </summary>
    public enum BerConstans : short
    {
        INSERT = 0,
        MODOSIT = 1,
        TOROL = 2
    }
}
