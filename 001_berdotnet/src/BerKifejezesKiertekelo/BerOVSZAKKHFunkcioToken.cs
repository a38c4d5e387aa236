/*
 * Sums values for code tokens from 1 January of Datumtol's year through Datumig with
 * JogcimErtekOVOKSzakkH, and throws unless Datumtol is in 2021. Arguments are positional. Index 0
 * must be an integer constant, kept as szorzo and passed to every lookup. Index 1 may be a mode
 * text stored in AlkalmazasmodString when KepletTipus is 1, and every later argument must be a
 * JogcimToken variable with a text value. Results are added and returned as a floating-point
 * Ertek.
 */
using KifejezesKiertekeloLib;
using System;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// BerOVSZAKKHFunkcioToken
    /// </summary>
    class BerOVSZAKKHFunkcioToken : SokParameteresFunkcioToken
    {
        /// <summary>
        /// a BerOVSZAKKH os tokenhez tartozó kifejezesparameter referencia.
        /// Ehhez jut hozzá indirekt módon.
        /// </summary>
        private BerKifejezesParameter m_BerPar;

        /// <summary>
        /// BerOVSZAKKHFunkcioToken
        /// </summary>
        public BerOVSZAKKHFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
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
                // Both shared fields are emptied before the year check, so a rejected call still
                // leaves them cleared.
                m_BerPar.AlkalmazasmodString = "";
                m_BerPar.SzamsorFeltetel = "";

                // Assigned from index 0, which the loop always handles before any lookup.
                int szorzo = 0;

                if (m_BerPar.Datumtol.Year != 2021)
                {
                    throw new KifejezesKiertekeloLib.KifejezesException(this, "A függvény csak 2021-ben használható");
                }

                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    KifejezesKiertekeloLib.Token aktualis = m_ZarojelezettErtekek.GetErtek(i);

                    // A non-integer first argument raises the type error, so a mode text cannot
                    // take its place.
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
                        // Only index 1 can be mode text. With another KepletTipus, a text constant
                        // there fails the variable check.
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
                            // Passes false as the flag, like BerOKSZAKKHFunkcioToken. Datumtol
                            // 2021-04-01 with Datumig 2021-04-30 gives the range 2021-01-01 to
                            // 2021-04-30.
                            if (m_BerPar.JogcimErtekOVOKSzakkH(aktualis.Erteke.SzovegErtek, szorzo, new DateTime(m_BerPar.Datumtol.Year, 1, 1), m_BerPar.Datumig, false, ref ErtekBer, ref Hiba))
                                ossz += ErtekBer;
                            else
                                throw new KifejezesKiertekeloLib.KifejezesException(this, Hiba);
                        }
                    }

                }

                // With only the integer, or the integer and a mode text, no lookup runs and 0.0 is
                // returned.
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
                // Same suffix as BerOVSZAKKFunkcioToken.
                return base.ReszfaSzoveg + " - Összesen függvény év elejétől intervallum végéig szakképzési hívása";
            }

        }

    }
}
