/*
 * Sums the JogcimAlapErtekOVOK amounts of jogcím variables from the first day of Datumtol's year
 * up to Datumig and returns the total as a floating-point value. It has no mode restriction, and
 * it clears both AlkalmazasmodString and SzamsorFeltetel on every evaluation. A leading text
 * constant sets AlkalmazasmodString only when KepletTipus is 1. Group variables raise an error.
 */
using System;
using KifejezesKiertekeloLib;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// A BerAOV függvény osztálya.
    /// </summary>
	internal class BerAOVFunkcioToken : SokParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;

        public BerAOVFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
            : base(Nev, TokenKezdoPozicio)
        {
			m_BerPar = BerPar;
        }

        /// <summary>
        /// Visszaadja a BerAOV (Alap összesen) függvény értékét
        /// </summary>
        public override Ertek Erteke
        {
            get
            {
                double dErtek = 0;

                m_BerPar.AlkalmazasmodString = "";
				// Also reset on each evaluation; this token never assigns it another value.
				m_BerPar.SzamsorFeltetel = "";

                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    Token Param = m_ZarojelezettErtekek.GetErtek(i);
                    // Only mode 1 accepts the leading text constant; in other modes it fails the
                    // variable check below and throws.
                    if (i == 0 && Param.TokenTipusa == Token.Tipus.Konstans && Param.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek && m_BerPar.KepletTipus == 1)
                    {
                        m_BerPar.AlkalmazasmodString = Param.Erteke.SzovegErtek;
                    }
                    else
                    {
                        if (Param.TokenTipusa != Token.Tipus.Valtozo) throw new KifejezesException(this, "Hibás a paraméter típusa");
                        if ((!(Param is JogcimToken)) && (!(Param is CsoportToken))) throw new KifejezesException(this, "Hibás a paraméter típusa");
                        Ertek jogcim = Param.Erteke;
                        if (jogcim.ErtekTipus != Ertek.Tipus.SzovegErtek) throw new KifejezesException(this, "Hibás a paraméter típusa");

                        double dOsszeg = 0;
						string szParhiba = "";
						if (Param is JogcimToken)
						{
                            // The start is rebuilt as January 1 of Datumtol's year. A period from
                            // mid-May to the end of May is therefore summed from the start of that
                            // year to the end of May; the day and month of Datumtol are ignored.
                            if (m_BerPar.JogcimAlapErtekOVOK(Param.Erteke.SzovegErtek, new DateTime(m_BerPar.Datumtol.Year,1,1), m_BerPar.Datumig, ref dOsszeg, ref szParhiba))
								dErtek += dOsszeg;
							else
								throw new KifejezesException(this, szParhiba);
						}
						else if (Param is CsoportToken)
						{
                            // Group variables pass the earlier type checks but are always refused
                            // here.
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
                return base.ReszfaSzoveg + " -Alap Összesen függvény év elejétől intervallum végéig hívása";
            }
        }
    }
}
