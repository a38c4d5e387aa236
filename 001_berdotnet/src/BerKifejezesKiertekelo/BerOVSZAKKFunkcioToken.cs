/*
 * Sums values for code tokens from 1 January of Datumtol's year through Datumig with
 * JogcimErtekOVOKSzakk, and throws unless Datumtol is in 2021. An optional leading text constant,
 * taken when KepletTipus is 1, becomes AlkalmazasmodString on the shared parameter. Every other
 * argument must be a JogcimToken variable whose text value is looked up and added. Any invalid
 * argument or failed lookup raises a KifejezesException.
 */
using KifejezesKiertekeloLib;
using System;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// BerOVSZAKKFunkcioToken
    /// </summary>
    class BerOVSZAKKFunkcioToken : SokParameteresFunkcioToken
    {
        /// <summary>
        /// a BerOVSZAKK os tokenhez tartozó kifejezesparameter referencia.
        /// Ehhez jut hozzá indirekt módon.
        /// </summary>
        private BerKifejezesParameter m_BerPar;

        /// <summary>
        /// BerOVSZAKKFunkcioToken
        /// </summary>
        public BerOVSZAKKFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            this.m_BerPar = BerPar;
        }

        /// <summary>
        /// Az (év eleji-ig) tipusú token kiértékelését ez a függevény végzi.
        /// </summary>
        public override Ertek Erteke
        {
            get
            {
                double ossz = 0.0;
                // Emptied on every call, before the year check, so no value from an earlier
                // evaluation remains.
                m_BerPar.AlkalmazasmodString = "";
                m_BerPar.SzamsorFeltetel = "";
                // The year is tested before the arguments, so in any other year argument errors
                // are not reported.
                if (m_BerPar.Datumtol.Year != 2021)
                {
                    throw new KifejezesKiertekeloLib.KifejezesException(this, "A függvény csak 2021-ben használható");
                }

                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    KifejezesKiertekeloLib.Token aktualis = m_ZarojelezettErtekek.GetErtek(i);
                    if (i == 0 &&
                        aktualis.TokenTipusa == Token.Tipus.Konstans &&
                        aktualis.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek &&
                        m_BerPar.KepletTipus == 1)
                    {
                        m_BerPar.AlkalmazasmodString = aktualis.Erteke.SzovegErtek;
                    }
                    else
                    {
                        if (aktualis.TokenTipusa != Token.Tipus.Valtozo)
                            throw new KifejezesKiertekeloLib.KifejezesException(this, "Hibás a paraméter típusa");
                        // CsoportToken arguments fail here; only code tokens can be summed.
                        if (!(aktualis is JogcimToken))
                            throw new KifejezesKiertekeloLib.KifejezesException(this, "Hibás a paraméter típusa");
                        Ertek ErtekAng = aktualis.Erteke;
                        if (ErtekAng.ErtekTipus != Ertek.Tipus.SzovegErtek)
                            throw new KifejezesKiertekeloLib.KifejezesException(this, "Hibás a paraméter típusa");
                        // Filled by the lookup; Hiba is the exception message when the lookup
                        // returns false.
                        double ErtekBer = 0.0;
                        string Hiba = "";
                        if (aktualis is JogcimToken)
                        {
                            // Datumtol 2021-05-01 with Datumig 2021-05-31 gives the range
                            // 2021-01-01 to 2021-05-31.
                            if (m_BerPar.JogcimErtekOVOKSzakk(aktualis.Erteke.SzovegErtek, new DateTime(m_BerPar.Datumtol.Year, 1, 1), m_BerPar.Datumig, ref ErtekBer, ref Hiba))
                                ossz += ErtekBer;
                            else
                                throw new KifejezesKiertekeloLib.KifejezesException(this, Hiba);
                        }
                    }

                }

                // The total, 0.0 when no code token is given, is wrapped as a floating-point Ertek
                // and passed through NodeFeliratCsere.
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
                // The same suffix is used by BerOVSZAKKHFunkcioToken.
                return base.ReszfaSzoveg + " - Összesen függvény év elejétől intervallum végéig szakképzési hívása";
            }

        }

    }
}
