/*
 * Sums values for code tokens from 1 July of Datumtol's year to the day before Datumtol, and
 * refuses to run unless Datumtol falls in 2021. An optional leading text constant becomes
 * AlkalmazasmodString on the shared parameter. Every other argument must be a JogcimToken variable
 * with a text value, which is looked up with JogcimErtekOVOKSzakk and added to the total. Group
 * tokens are not accepted.
 */
using KifejezesKiertekeloLib;
using System;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// BerOKSZAKK50FunkcioToken
    /// </summary>
    class BerOKSZAKK50FunkcioToken : SokParameteresFunkcioToken
    {
        /// <summary>
        /// a BerOKSZAKK50FunkcioToken tokenhez tartozó kifejezesparameter referencia.
        /// Ehhez jut hozzá indirekt módon.
        /// </summary>
        private BerKifejezesParameter m_BerPar;

        /// <summary>
        /// BerOKSZAKK50FunkcioToken
        /// </summary>
        public BerOKSZAKK50FunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            this.m_BerPar = BerPar;
        }

        /// <summary>
        /// Az (július elsejétől- előtti tipusú token kiértékelését ez a függevény végzi.
        /// </summary>
        public override Ertek Erteke
        {
            get
            {
                double ossz = 0.0;
                // Reset before the year check, so even a rejected call leaves it empty.
                m_BerPar.AlkalmazasmodString = "";
                // The year test runs before any argument is examined, so in other years argument
                // errors are never reported.
                if (m_BerPar.Datumtol.Year != 2021)
                {
                    throw new KifejezesKiertekeloLib.KifejezesException(this, "A függvény csak 2021-ben használható");
                }

                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    KifejezesKiertekeloLib.Token aktualis = m_ZarojelezettErtekek.GetErtek(i);
                    // Mode text is recognised only at index 0, and only with KepletTipus 1.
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
                        // Only JogcimToken arguments pass; a CsoportToken is rejected with the
                        // type error.
                        if (!(aktualis is JogcimToken))
                            throw new KifejezesKiertekeloLib.KifejezesException(this, "Hibás a paraméter típusa");
                        Ertek ErtekAng = aktualis.Erteke;
                        if (ErtekAng.ErtekTipus != Ertek.Tipus.SzovegErtek)
                            throw new KifejezesKiertekeloLib.KifejezesException(this, "Hibás a paraméter típusa");
                        double ErtekBer = 0.0;
                        string Hiba = "";
                        if (aktualis is JogcimToken)
                        {
                            // For Datumtol 2021-09-10 the range is 2021-07-01 to 2021-09-09. For a
                            // Datumtol on or before 1 July, the end date precedes the start.
                            if (m_BerPar.JogcimErtekOVOKSzakk(aktualis.Erteke.SzovegErtek, new DateTime(m_BerPar.Datumtol.Year, 7, 1), m_BerPar.Datumtol.AddDays(-1), ref ErtekBer, ref Hiba))
                                ossz += ErtekBer;
                            else
                                throw new KifejezesKiertekeloLib.KifejezesException(this, Hiba);
                        }
                    }

                }

                // No arguments, or only a mode text, give 0.0.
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
                return base.ReszfaSzoveg + " - Összesen függvény év elejétől intervallum kezdetéig szakképzési 50% hívása ";
            }

        }

    }
}
