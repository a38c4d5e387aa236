/*
 * Sums payroll values from 1 January of Datumtol's year to the last day before the calendar
 * quarter that contains Datumtol. An optional leading text constant goes to AlkalmazasmodString on
 * the shared parameter. Each JogcimToken or CsoportToken argument has its text looked up with
 * JogcimErtekOVOK or CsoportErtekOVOK, and the result is added to the total. Any invalid argument
 * or failed lookup raises a KifejezesException.
 */
using KifejezesKiertekeloLib;
using System;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// BerOKNFunkcioToken
    /// </summary>
    class BerOKNFunkcioToken : SokParameteresFunkcioToken
    {
        /// <summary>
        /// Shared parameter: it supplies Datumtol and KepletTipus and receives AlkalmazasmodString
        /// during evaluation.
        /// </summary>
        private BerKifejezesParameter m_BerPar;

        /// <summary>
        /// BerOKNFunkcioToken
        /// </summary>
        public BerOKNFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            this.m_BerPar = BerPar;
        }

        /// <summary>
        /// Az (év eleji- negyedév kezdetéig tipusú token kiértékelését ez a függevény végzi.
        /// </summary>
        public override Ertek Erteke
        {
            get
            {
                double ossz = 0.0;
                // Cleared first, because it is set only when a mode text argument is present.
                m_BerPar.AlkalmazasmodString = "";
                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    KifejezesKiertekeloLib.Token aktualis = m_ZarojelezettErtekek.GetErtek(i);
                    // Index 0 is treated as mode text only if it is a text constant and
                    // KepletTipus is 1. Otherwise it must be a code or group variable, like every
                    // later argument.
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
                        // The quarter number, 1 to 4, comes from the month by integer division.
                        // May gives (5-1)/3+1 = 2, so the quarter starts on 1 April and the range
                        // ends on 31 March.
                        int negyedev = (m_BerPar.Datumtol.Month - 1) / 3 + 1;
                        DateTime negyedevkezdete = new DateTime(m_BerPar.Datumtol.Year, (negyedev - 1) * 3 + 1, 1);
                        // When Datumtol falls in January to March, the quarter starts on 1
                        // January. The end date then becomes 31 December of the previous year,
                        // before the range start.
                        DateTime negyedevelotti = negyedevkezdete.AddDays(-1);
                        if (aktualis is JogcimToken)
                        {
                            if (m_BerPar.JogcimErtekOVOK(aktualis.Erteke.SzovegErtek, new DateTime(m_BerPar.Datumtol.Year, 1, 1), negyedevelotti, ref ErtekBer, ref Hiba))
                                ossz += ErtekBer;
                            else
                                throw new KifejezesKiertekeloLib.KifejezesException(this, Hiba);
                        }
                        else if (aktualis is CsoportToken)
                        {
                            if (m_BerPar.CsoportErtekOVOK(aktualis.Erteke.SzovegErtek, new DateTime(m_BerPar.Datumtol.Year, 1, 1), negyedevelotti, ref ErtekBer, ref Hiba))
                                ossz += ErtekBer;
                            else
                                throw new KifejezesKiertekeloLib.KifejezesException(this, Hiba);
                        }
                    }

                }

                // An empty argument list yields 0.0. The sum is returned as a floating-point Ertek
                // through NodeFeliratCsere.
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
                return base.ReszfaSzoveg + " - Összesen függvény év elejétől a negyedév kezdetéig hívása ";
            }

        }

    }
}
