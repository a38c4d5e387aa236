/*
 * Sums values for code tokens from 1 July of Datumtol's year through Datumig with
 * JogcimErtekOVOKSzakk, and throws unless Datumtol is in 2021. An optional leading text constant,
 * taken when KepletTipus is 1, is written to AlkalmazasmodString. Every other argument must be a
 * JogcimToken variable with a text value. Results are added and returned as a floating-point
 * Ertek.
 */
using KifejezesKiertekeloLib;
using System;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// BerOVSZAKK50FunkcioToken
    /// </summary>
    class BerOVSZAKK50FunkcioToken : SokParameteresFunkcioToken
    {
        /// <summary>
        /// a BerOVSZAKK50FunkcioToken os tokenhez tartozó kifejezesparameter referencia.
        /// Ehhez jut hozzá indirekt módon.
        /// </summary>
        private BerKifejezesParameter m_BerPar;

        /// <summary>
        /// BerOVSZAKK50FunkcioToken
        /// </summary>
        public BerOVSZAKK50FunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            this.m_BerPar = BerPar;
        }

        /// <summary>
        /// Az (július elsejétől-ig) tipusú token kiértékelését ez a függevény végzi.
        /// </summary>
        public override Ertek Erteke
        {
            get
            {
                double ossz = 0.0;
                // Shared fields are reset before the year check, so they are empty even when the
                // call is rejected.
                m_BerPar.AlkalmazasmodString = "";
                m_BerPar.SzamsorFeltetel = "";
                // Only Datumtol's year is checked; a Datumig in a later year is passed on
                // unchanged.
                if (m_BerPar.Datumtol.Year != 2021)
                {
                    throw new KifejezesKiertekeloLib.KifejezesException(this, "A függvény csak 2021-ben használható");
                }

                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    KifejezesKiertekeloLib.Token aktualis = m_ZarojelezettErtekek.GetErtek(i);
                    // A text constant at index 0 is mode text only when KepletTipus is 1;
                    // otherwise it fails the variable check.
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
                        // Group tokens are rejected; only code tokens are summed.
                        if (!(aktualis is JogcimToken))
                            throw new KifejezesKiertekeloLib.KifejezesException(this, "Hibás a paraméter típusa");
                        Ertek ErtekAng = aktualis.Erteke;
                        if (ErtekAng.ErtekTipus != Ertek.Tipus.SzovegErtek)
                            throw new KifejezesKiertekeloLib.KifejezesException(this, "Hibás a paraméter típusa");
                        double ErtekBer = 0.0;
                        string Hiba = "";
                        if (aktualis is JogcimToken)
                        {
                            // Datumtol 2021-09-01 with Datumig 2021-09-30 gives the range
                            // 2021-07-01 to 2021-09-30. When Datumig is before 1 July, the end
                            // precedes the start.
                            if (m_BerPar.JogcimErtekOVOKSzakk(aktualis.Erteke.SzovegErtek, new DateTime(m_BerPar.Datumtol.Year, 7, 1), m_BerPar.Datumig, ref ErtekBer, ref Hiba))
                                ossz += ErtekBer;
                            else
                                throw new KifejezesKiertekeloLib.KifejezesException(this, Hiba);
                        }
                    }

                }

                // With no arguments, or only a mode text, the sum is 0.0.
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
                return base.ReszfaSzoveg + " - Összesen függvény év elejétől intervallum végéig szakképzési 50% hívása";
            }

        }

    }
}
