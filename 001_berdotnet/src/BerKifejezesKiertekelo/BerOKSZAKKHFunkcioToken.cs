/*
 * Sums values for code tokens from 1 January of Datumtol's year to the day before Datumtol using
 * JogcimErtekOVOKSzakkH, and throws unless Datumtol is in 2021. The argument list is positional.
 * Index 0 must be an integer constant, kept as szorzo and passed to every lookup. Index 1 may be a
 * mode text stored in AlkalmazasmodString. All later arguments must be JogcimToken variables with
 * text values, and a failed check or lookup raises a KifejezesException.
 */
using KifejezesKiertekeloLib;
using System;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// BerOKSZAKKHFunkcioToken
    /// </summary>
    class BerOKSZAKKHFunkcioToken : SokParameteresFunkcioToken
    {
        /// <summary>
        /// a BerOKSZAKKHFunkcioToken tokenhez tartozó kifejezesparameter referencia.
        /// Ehhez jut hozzá indirekt módon.
        /// </summary>
        private BerKifejezesParameter m_BerPar;

        /// <summary>
        /// BerOKSZAKKHFunkcioToken
        /// </summary>
        public BerOKSZAKKHFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            this.m_BerPar = BerPar;
        }

        /// <summary>
        /// Az (év eleji- intervallum kezdete tipusú token kiértékelését ez a függevény végzi.
        /// </summary>
        public override Ertek Erteke
        {
            get
            {
                double ossz = 0.0;
                m_BerPar.AlkalmazasmodString = "";
                if (m_BerPar.Datumtol.Year != 2021)
                {
                    throw new KifejezesKiertekeloLib.KifejezesException(this, "A függvény csak 2021-ben használható");
                }
                
                // Set from index 0 before any lookup runs, since the loop always handles index 0
                // first.
                int szorzo = 0;

                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    KifejezesKiertekeloLib.Token aktualis = m_ZarojelezettErtekek.GetErtek(i);

                    // The integer constant is mandatory: any other first argument, including a
                    // code token, raises the type error.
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
                        // Mode text is looked for at index 1 here, because index 0 holds the
                        // integer. With a KepletTipus other than 1, a text constant there is
                        // rejected in the else branch.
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
                            // Passes false as the flag, where BerOSZAKKHFunkcioToken passes true.
                            // The range runs from 1 January to the day before Datumtol; for
                            // example, 2021-04-20 gives 2021-01-01 to 2021-04-19.
                            if (m_BerPar.JogcimErtekOVOKSzakkH(aktualis.Erteke.SzovegErtek, szorzo, new DateTime(m_BerPar.Datumtol.Year, 1, 1), m_BerPar.Datumtol.AddDays(-1), false, ref ErtekBer, ref Hiba))
                                ossz += ErtekBer;
                            else
                                throw new KifejezesKiertekeloLib.KifejezesException(this, Hiba);
                        }
                    }

                }

                // With only the integer argument, or the integer and a mode text, no lookup runs
                // and 0.0 is returned.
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
                // This suffix is the same text that BerOKSZAKKFunkcioToken uses.
                return base.ReszfaSzoveg + " - Összesen függvény év elejétől intervallum kezdetéig szakképzési hívása ";
            }

        }

    }
}
