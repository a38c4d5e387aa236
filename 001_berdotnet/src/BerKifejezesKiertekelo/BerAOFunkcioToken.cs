/*
 * Sums the JogcimAlapErtek amounts of one or more jogcím variables over the shared parameter's
 * Datumtol–Datumig period and returns the total as a floating-point value. It refuses to run when
 * KepletTipus is 0, or when the period starts on or after the year cutoff in the code. In modes 1
 * and 2, a leading text constant is stored in AlkalmazasmodString before the variables are
 * processed. Group variables are rejected.
 */
using System;
using KifejezesKiertekeloLib;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// A BerAO függvény osztálya.
    /// </summary>
    internal class BerAOFunkcioToken : SokParameteresFunkcioToken
    {
        /// <summary>
        /// Shared evaluation context; this token overwrites its AlkalmazasmodString and calls its
        /// JogcimAlapErtek.
        /// </summary>
        private BerKifejezesParameter m_BerPar;

        public BerAOFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
            : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        /// <summary>
        /// Visszaadja a BerAO (Alap összesen) függvény értékét
        /// </summary>
        public override Ertek Erteke
        {
            get
            {
                double dErtek = 0;

                // Cleared before the mode and date checks, so even a call that throws leaves it
                // empty rather than holding a previous value.
                m_BerPar.AlkalmazasmodString = "";
                if (m_BerPar.KepletTipus == 0)
                {
                    throw new KifejezesException(this, "Ez a függvény a számfejtésből nem hívható!");
                }
                DateTime dBerAlapDatumKezd = m_BerPar.Datumtol;
                DateTime dBerAlapDatumVeg = m_BerPar.Datumig;
                // Only the start date is checked; the end date is passed to JogcimAlapErtek
                // unchanged.
                if (dBerAlapDatumKezd >= new DateTime(2020, 1, 1))
                {
                    throw new KifejezesException(this, "A függvény csak 2019-ben használható");
                }

                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    Token Param = m_ZarojelezettErtekek.GetErtek(i);
                    // In any nonzero mode other than 1 or 2, a leading text constant is not taken
                    // here; it then fails the variable type check below and throws.
                    if (i == 0 && Param.TokenTipusa == Token.Tipus.Konstans && Param.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek && (m_BerPar.KepletTipus == 1 || m_BerPar.KepletTipus == 2))
                    {
                        m_BerPar.AlkalmazasmodString = Param.Erteke.SzovegErtek;
                    }
                    else
                    {
                        if (Param.TokenTipusa != Token.Tipus.Valtozo) throw new KifejezesException(this, "Hibás a paraméter típusa");
                        // CsoportToken passes this check and is rejected further down with its own
                        // message.
                        if ((!(Param is JogcimToken)) && (!(Param is CsoportToken))) throw new KifejezesException(this, "Hibás a paraméter típusa");
                        Ertek jogcim = Param.Erteke;
                        if (jogcim.ErtekTipus != Ertek.Tipus.SzovegErtek) throw new KifejezesException(this, "Hibás a paraméter típusa");

                        double dOsszeg = 0;
                        string szParhiba = "";
                        if (Param is JogcimToken)
                        {
                            // The three flags are passed as given. Each successful call adds its
                            // amount, so two jogcím variables give the sum of their two amounts
                            // for the same period.
                            if (m_BerPar.JogcimAlapErtek(Param.Erteke.SzovegErtek, dBerAlapDatumKezd, dBerAlapDatumVeg, false, true, false, ref dOsszeg, ref szParhiba))
                                dErtek += dOsszeg;
                            else
                                throw new KifejezesException(this, szParhiba);
                        }
                        else if (Param is CsoportToken)
                        {
                            throw new KifejezesException(this, "A függvény csak jogcímekre van értelmezve");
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
                return base.ReszfaSzoveg + " - Alap összesen függvény hívása";
            }
        }
    }
}
