/*
 * Sums the deviation amounts of jogcím and group variables over a period and returns the total as
 * a floating-point value. The period is the single day Szamfejtdat when KepletTipus is 0, and the
 * Datumtol–Datumig range in every other mode. In modes 1 and 2, a leading text constant is stored
 * in AlkalmazasmodString. Each following variable goes to JogcimElteresErtek or
 * CsoportElteresErtek depending on its token class, and the amounts are added up.
 */
using System;
using KifejezesKiertekeloLib;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// A BerELTER függvény osztálya.
    /// </summary>
	internal class BerELTERFunkcioToken : SokParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;

        public BerELTERFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
            : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        /// <summary>
        /// Visszaadja a BerELTERFunkcioToken (BerELTER funkcio) függvény értékét
        /// </summary>
        public override Ertek Erteke
        {
            get
            {
                double dErtek = 0;

                // Cleared on every evaluation, so a leading text constant from a previous call
                // does not remain.
                m_BerPar.AlkalmazasmodString = "";
                DateTime dBerEltKezdo;
                DateTime dBerEltVeg;
                // In mode 0 the start and end are the same date, so amounts are requested for that
                // one day only.
                if (m_BerPar.KepletTipus == 0)
                {
                    dBerEltKezdo = m_BerPar.Szamfejtdat;
                    dBerEltVeg = m_BerPar.Szamfejtdat;
                }
                else
                {
                    dBerEltKezdo = m_BerPar.Datumtol;
                    dBerEltVeg = m_BerPar.Datumig;
                }

                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    Token Param = m_ZarojelezettErtekek.GetErtek(i);
                    // In mode 0 the leading text constant is not taken here, so it fails the
                    // variable check below and throws.
                    if (i == 0 && Param.TokenTipusa == Token.Tipus.Konstans && Param.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek && (m_BerPar.KepletTipus == 1 || m_BerPar.KepletTipus == 2))
                    {
                        m_BerPar.AlkalmazasmodString = Param.Erteke.SzovegErtek;
                    }
                    else
                    {
                        if (Param.TokenTipusa != Token.Tipus.Valtozo) throw new KifejezesException(this, "Hibás a paraméter típusa"); 
                        // Only jogcím and group variable tokens get past this point, so the two
                        // branches below cover every remaining case.
                        if ((!(Param is JogcimToken)) && (!(Param is CsoportToken))) throw new KifejezesException(this, "Hibás a paraméter típusa"); 
                        Ertek jogcim = Param.Erteke;
                        if (jogcim.ErtekTipus != Ertek.Tipus.SzovegErtek) throw new KifejezesException(this, "Hibás a paraméter típusa"); 

                        double dOsszeg= 0;
                        string szParhiba = "";
                        if (Param is JogcimToken)
                        {
                            if (m_BerPar.JogcimElteresErtek(Param.Erteke.SzovegErtek, dBerEltKezdo, dBerEltVeg, false, true, false, ref dOsszeg, ref szParhiba))
                                dErtek += dOsszeg;
                            else
                                throw new KifejezesException(this, szParhiba);
                        }
                        else if (Param is CsoportToken)
                        {
                            // Groups use the same dates and flags as jogcím variables, so mixing
                            // both kinds in one call adds their amounts into one total.
                            if (m_BerPar.CsoportElteresErtek(Param.Erteke.SzovegErtek, dBerEltKezdo, dBerEltVeg, false, true, false, ref dOsszeg, ref szParhiba))
                                dErtek += dOsszeg;
                            else
                                throw new KifejezesException(this, szParhiba);
                        }
                    }
                }

                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(dErtek));
            }
        }

        /// <summary>
        /// A függvény értéknek szöveggé alakított reprezentációja.
        /// </summary>
        public override string ReszfaSzoveg
        {
            get
            {
                return base.ReszfaSzoveg + " - Eltérés összesen függvény hívása";
            }
        }
    }
}
