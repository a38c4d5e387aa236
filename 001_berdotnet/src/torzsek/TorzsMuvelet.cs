namespace berdotnet
{
    /// <summary>
    /// A törzsadat műveletek kódjai, ahogy a berdataprovider ...Muv tagjai várják
    /// (0 = új rekord, 1 = meglévő rekord módosítása).
    /// </summary>
    public class BaseTorzsMuvelet
    {
        public enum TorzsElofordulas : short
        {
            torzsUj = 0,
            torzsMeglevo = 1
        }
    }

    /// <summary>A TEÁOR lista rendezései (a Sorrendek kombó kódjai).</summary>
    public enum Teaor_Sorrend : short
    {
        Megnev = 0,
        Kod = 1
    }

    /// <summary>A ...Muv tagok műveletkódjai közül a törlés (2).</summary>
    public enum dbMuveletek
    {
        torles = 2
    }

    /// <summary>A ..._haszn mezők értéke: 1 = használatban lévő (nem törölhető) rekord.</summary>
    public enum dbEngedelyezett
    {
        hasznalt = 1
    }
}
