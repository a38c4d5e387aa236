/*
 * Sums values for code tokens from 1 January of Datumtol's year to the day before Datumtol, and
 * throws unless Datumtol is in 2021. An optional leading text constant, accepted when KepletTipus
 * is 1, is written to AlkalmazasmodString on the shared parameter. Each remaining argument must be
 * a JogcimToken variable whose text is passed to JogcimErtekOVOKSzakk, and the returned values are
 * added.
 */
using KifejezesKiertekeloLib;
using System;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// BerOKSZAKKFunkcioToken
    /// </summary>
    class BerOKSZAKKFunkcioToken : SokParameteresFunkcioToken
    {
        /// <summary>
        /// a BerOKSZAKKFunkcioToken tokenhez tartozó kifejezesparameter referencia.
        /// Ehhez jut hozzá indirekt módon.
        /// </summary>
        private BerKifejezesParameter m_BerPar;

        /// <summary>
        /// BerOKSZAKKFunkcioToken
        /// </summary>
        public BerOKSZAKKFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            this.m_BerPar = BerPar;
        }

        /// <summary>
        /// Az (év eleji- előtti tipusú token kiértékelését ez a függevény végzi.
        /// </summary>
        public override Ertek Erteke
        {
            get
            {
                double ossz = 0.0;
                // Cleared on every call, because only a mode text argument sets it.
                m_BerPar.AlkalmazasmodString = "";
                // Checked before the arguments, so a call in another year fails with this message
                // whatever its arguments are.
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
                        // CsoportToken arguments are rejected; only code tokens can be summed.
                        if (!(aktualis is JogcimToken))
                            throw new KifejezesKiertekeloLib.KifejezesException(this, "Hibás a paraméter típusa");
                        Ertek ErtekAng = aktualis.Erteke;
                        if (ErtekAng.ErtekTipus != Ertek.Tipus.SzovegErtek)
                            throw new KifejezesKiertekeloLib.KifejezesException(this, "Hibás a paraméter típusa");
                        // ErtekBer and Hiba are filled by the lookup. Hiba becomes the exception
                        // message when the lookup returns false.
                        double ErtekBer = 0.0;
                        string Hiba = "";
                        if (aktualis is JogcimToken)
                        {
                            // Datumtol 2021-06-01 gives the range 2021-01-01 to 2021-05-31.
                            // Datumtol 2021-01-01 gives an end of 2020-12-31, which is before the
                            // start.
                            if (m_BerPar.JogcimErtekOVOKSzakk(aktualis.Erteke.SzovegErtek, new DateTime(m_BerPar.Datumtol.Year, 1, 1), m_BerPar.Datumtol.AddDays(-1), ref ErtekBer, ref Hiba))
                                ossz += ErtekBer;
                            else
                                throw new KifejezesKiertekeloLib.KifejezesException(this, Hiba);
                        }
                    }

                }

                // The total is wrapped as a floating-point Ertek and passed through
                // NodeFeliratCsere.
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
                return base.ReszfaSzoveg + " - Összesen függvény év elejétől intervallum kezdetéig szakképzési hívása ";
            }

        }

    }
}
