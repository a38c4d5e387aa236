namespace berdotnet
{
    // A műveletek ablakaiban nevükön hívott kódok; csak a használt tagok.

    /// <summary>A nyugdíjas időszak törlése DolgNyugMuv-val (0 új, 1 módosítás, 2 törlés).</summary>
    public enum DolgNyugMuvelet : short
    {
        Torol = 2
    }

    /// <summary>
    /// A paraméterhiba-lista művelete (parameterhibapopup): a Torol a hibát kiveszi a listából,
    /// vagyis figyelmen kívül hagyottként felveszi a ParamEllenor táblába (0 = új rekord); a
    /// Felsorol ismét felsorolja, vagyis törli onnan (2 = törlés).
    /// </summary>
    public enum ParameterHibaMuvelet : short
    {
        Torol = 0,
        Felsorol = 2
    }

    /// <summary>Egy "ta" elem neve és értéke (wind_tovabbiattolt).</summary>
    public class fj<TNev, TErtek>
    {
        public TNev valtnev;
        public TErtek ertekstr;

        public fj(TNev nev, TErtek ertek)
        {
            valtnev = nev;
            ertekstr = ertek;
        }
    }
}
