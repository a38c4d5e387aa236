/*
 * Sums values for code tokens over the interval Datumtol to Datumig with JogcimErtekOVOKSzakkH,
 * and throws unless Datumtol is in 2021. Arguments are positional. Index 0 must be an integer
 * constant, kept as szorzo and passed to each lookup. Index 1 may be a mode text stored in
 * AlkalmazasmodString on the shared parameter, and every later argument must be a JogcimToken
 * variable with a text value. Results are added and returned as a floating-point value.
 */
using KifejezesKiertekeloLib;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// BerOSZAKKHFunkcioToken
    /// </summary>
    class BerOSZAKKHFunkcioToken : SokParameteresFunkcioToken
    {
        /// <summary>
        /// a BerOSZAKKH os tokenhez tartozó kifejezesparameter referencia.
        /// Ehhez jut hozzá indirekt módon.
        /// </summary>
        private BerKifejezesParameter m_BerPar;

        /// <summary>
        /// BerOSZAKKHFunkcioToken
        /// </summary>
        public BerOSZAKKHFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            this.m_BerPar = BerPar;
        }

        /// <summary>
        /// Az (intervallum kezdetétől-végéig) tipusú token kiértékelését ez a függevény végzi.
        /// </summary>
        public override Ertek Erteke
        {
            get
            {
                double ossz = 0.0;
                // Both shared fields are cleared before the year check, so even a rejected call
                // leaves them empty.
                m_BerPar.AlkalmazasmodString = "";
                m_BerPar.SzamsorFeltetel = "";
                int szorzo = 0;

                // Only Datumtol's year is tested; Datumig is not checked here.
                if (m_BerPar.Datumtol.Year != 2021)
                {
                    throw new KifejezesKiertekeloLib.KifejezesException(this, "A függvény csak 2021-ben használható");
                }

                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    KifejezesKiertekeloLib.Token aktualis = m_ZarojelezettErtekek.GetErtek(i);
                    // The first argument must be an integer constant and anything else raises the
                    // type error, so a mode text can never come first.
                    if (i == 0)
                    {
                        if (aktualis.TokenTipusa == Token.Tipus.Konstans &&
                            aktualis.Erteke.ErtekTipus == Ertek.Tipus.EgeszErtek)
                        {
                            szorzo = aktualis.Erteke.EgeszErtek;
                        }
                        else
                        {
                            throw new KifejezesKiertekeloLib.KifejezesException(this, "Hibás a paraméter típusa");
                        }
                    }
                    else if
                       (i == 1 &&
                        aktualis.TokenTipusa == Token.Tipus.Konstans &&
                        aktualis.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek &&
                        m_BerPar.KepletTipus == 1)
                    {
                        // Mode text is recognised at index 1 only with KepletTipus 1. Otherwise a
                        // text constant there fails the variable check below.
                        m_BerPar.AlkalmazasmodString = aktualis.Erteke.SzovegErtek;
                    }
                    else
                    {
                        if (aktualis.TokenTipusa != Token.Tipus.Valtozo)
                            throw new KifejezesKiertekeloLib.KifejezesException(this, "Hibás a paraméter típusa");
                        if (!(aktualis is JogcimToken))
                            throw new KifejezesKiertekeloLib.KifejezesException(this, "Hibás a paraméter típusa");
                        Ertek ErtekAng = aktualis.Erteke;
                        if (ErtekAng.ErtekTipus != Ertek.Tipus.SzovegErtek)
                            throw new KifejezesKiertekeloLib.KifejezesException(this, "Hibás a paraméter típusa");
                        double ErtekBer = 0.0;
                        string Hiba = "";
                        if (aktualis is JogcimToken)
                        {
                            // Uses the interval bounds directly and passes true as the flag. For
                            // Datumtol 2021-03-01 and Datumig 2021-03-31, the lookup receives
                            // exactly those two dates as its range.
                            if (m_BerPar.JogcimErtekOVOKSzakkH(aktualis.Erteke.SzovegErtek, szorzo, m_BerPar.Datumtol, m_BerPar.Datumig, true, ref ErtekBer, ref Hiba))
                                ossz += ErtekBer;
                            else
                                throw new KifejezesKiertekeloLib.KifejezesException(this, Hiba);
                        }
                    }

                }

                // With only the integer argument, or the integer and a mode text, the sum is 0.0.
                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(ossz));
            }

        }

        /// <summary>
        /// A token csomopontja egy szöveggel sülyesztve jelenik meg a vizualizációs fában
        /// </summary>
        public override string ReszfaSzoveg
        {
            get
            {
                return base.ReszfaSzoveg + " - Szakképzési összesen függvény hívása";
            }

        }

    }
}
