/*
 * Sums payroll values from 1 January of Datumtol's year through Datumig. An optional leading text
 * constant, taken only when KepletTipus is 1, is written to AlkalmazasmodString on the shared
 * parameter. Every other argument must be a JogcimToken or CsoportToken variable whose text is
 * looked up with JogcimErtekOVOK or CsoportErtekOVOK, and the results are added. Invalid arguments
 * and lookups returning false raise a KifejezesException.
 */
using KifejezesKiertekeloLib;
using System;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// BerOVFunkcioToken
    /// </summary>
    class BerOVFunkcioToken : SokParameteresFunkcioToken
    {
        /// <summary>
        /// a BerOV os tokenhez tartozó kifejezesparameter referencia.
        /// Ehhez jut hozzá indirekt módon.
        /// </summary>
        private BerKifejezesParameter m_BerPar;

        /// <summary>
        /// BerOVFunkcioToken
        /// </summary>
        public BerOVFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            // The parameter supplies Datumtol, Datumig and KepletTipus, and receives
            // AlkalmazasmodString during evaluation.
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
                // AlkalmazasmodString and SzamsorFeltetel are emptied at the start of each
                // evaluation, so no value from an earlier call stays on the shared parameter.
                m_BerPar.AlkalmazasmodString = "";
                m_BerPar.SzamsorFeltetel = "";
                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    KifejezesKiertekeloLib.Token aktualis = m_ZarojelezettErtekek.GetErtek(i);
                    // Only the first argument can be mode text.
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
                        // Both code and group tokens are accepted; any other variable type raises
                        // the type error.
                        if (!(aktualis is JogcimToken) && !(aktualis is CsoportToken))
                            throw new KifejezesKiertekeloLib.KifejezesException(this, "Hibás a paraméter típusa");
                        Ertek ErtekAng = aktualis.Erteke;
                        if (ErtekAng.ErtekTipus != Ertek.Tipus.SzovegErtek)
                            throw new KifejezesKiertekeloLib.KifejezesException(this, "Hibás a paraméter típusa");
                        double ErtekBer = 0.0;
                        string Hiba = "";
                        if (aktualis is JogcimToken)
                        {
                            // The end is Datumig itself rather than the day before Datumtol.
                            // Datumtol 2021-03-15 with Datumig 2021-03-31 gives the range
                            // 2021-01-01 to 2021-03-31.
                            if (m_BerPar.JogcimErtekOVOK(aktualis.Erteke.SzovegErtek, new DateTime(m_BerPar.Datumtol.Year, 1, 1), m_BerPar.Datumig, ref ErtekBer, ref Hiba))
                                ossz += ErtekBer;
                            else
                                throw new KifejezesKiertekeloLib.KifejezesException(this, Hiba);
                        }
                        else if (aktualis is CsoportToken)
                        {
                            // Group lookups use the same range.
                            if (m_BerPar.CsoportErtekOVOK(aktualis.Erteke.SzovegErtek, new DateTime(m_BerPar.Datumtol.Year, 1, 1), m_BerPar.Datumig, ref ErtekBer, ref Hiba))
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
                return base.ReszfaSzoveg + " - Összesen függvény év elejétől intervallum végéig hívása";
            }

        }

    }
}
