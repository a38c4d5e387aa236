/*
 * Sums payroll values from 1 January of Datumtol's year to the day before Datumtol. Each bracketed
 * argument is taken from m_ZarojelezettErtekek in order. An optional leading text constant is
 * stored on the shared BerKifejezesParameter. Every other argument must be a JogcimToken or
 * CsoportToken whose text is looked up with JogcimErtekOVOK or CsoportErtekOVOK, and the results
 * are added. A failed check, or a lookup that returns false, aborts with a KifejezesException.
 */
using KifejezesKiertekeloLib;
using System;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// BerOKFunkcioToken
    /// </summary>
    class BerOKFunkcioToken : SokParameteresFunkcioToken
    {
        /// <summary>
        /// a BerOK os tokenhez tartozó kifejezesparameter referencia.
        /// Ehhez jut hozzá indirekt módon.
        /// </summary>
        private BerKifejezesParameter m_BerPar;

        /// <summary>
        /// BerOKFunkcioToken
        /// </summary>
        public BerOKFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            // Held by reference: Erteke reads Datumtol and KepletTipus from it and writes
            // AlkalmazasmodString back into it.
            this.m_BerPar = BerPar;
        }

        /// <summary>
        /// Az (év eleji- előtti tipusú token kiértékelését ez a függevény végzi.
        /// </summary>
        public override Ertek Erteke
        {
            get
            {
                // With no arguments the loop never runs and the result is 0.0.
                double ossz = 0.0;
                // Reset on each evaluation, because it is set only when a leading mode text is
                // present and would otherwise keep the value from a previous call.
                m_BerPar.AlkalmazasmodString = "";
                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    KifejezesKiertekeloLib.Token aktualis = m_ZarojelezettErtekek.GetErtek(i);
                    // A text constant counts as mode text only at index 0 and only when
                    // KepletTipus is 1. Otherwise it falls to the else branch and is rejected for
                    // not being a variable.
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
                        if (!(aktualis is JogcimToken) && !(aktualis is CsoportToken))
                            throw new KifejezesKiertekeloLib.KifejezesException(this, "Hibás a paraméter típusa");
                        Ertek ErtekAng = aktualis.Erteke;
                        if (ErtekAng.ErtekTipus != Ertek.Tipus.SzovegErtek)
                            throw new KifejezesKiertekeloLib.KifejezesException(this, "Hibás a paraméter típusa");
                        double ErtekBer = 0.0;
                        string Hiba = "";
                        if (aktualis is JogcimToken)
                        {
                            // For Datumtol 2021-03-15 the range is 2021-01-01 to 2021-03-14. For a
                            // Datumtol on 1 January the end is 31 December of the previous year,
                            // which is before the start.
                            if (m_BerPar.JogcimErtekOVOK(aktualis.Erteke.SzovegErtek, new DateTime(m_BerPar.Datumtol.Year, 1, 1), m_BerPar.Datumtol.AddDays(-1), ref ErtekBer, ref Hiba))
                                ossz += ErtekBer;
                            else
                                throw new KifejezesKiertekeloLib.KifejezesException(this, Hiba);
                        }
                        else if (aktualis is CsoportToken)
                        {
                            if (m_BerPar.CsoportErtekOVOK(aktualis.Erteke.SzovegErtek, new DateTime(m_BerPar.Datumtol.Year, 1, 1), m_BerPar.Datumtol.AddDays(-1), ref ErtekBer, ref Hiba))
                                ossz += ErtekBer;
                            else
                                throw new KifejezesKiertekeloLib.KifejezesException(this, Hiba);
                        }
                    }

                }

                // The total is wrapped as a floating-point Ertek and passed through the inherited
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
                return base.ReszfaSzoveg + " - Összesen függvény év elejétől intervallum kezdetéig hívása ";
            }

        }

    }
}
