/*
 * Computes a summed floating-point value by passing the function's integer arguments one by one to
 * ANYErtek on the shared BerKifejezesParameter, but only when KepletTipus is 1. In any other mode
 * it returns 0 without reading its arguments. An optional leading text constant is stored in
 * NyomtipAzon before the integer arguments are processed. Any failure reported by ANYErtek is
 * raised as a KifejezesException carrying its message.
 */
using KifejezesKiertekeloLib;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// A BerANYFunkcioToken (Apehnyomtatványba adás függvény) függvény osztálya.
    /// </summary>
	internal class BerANYFunkcioToken : SokParameteresFunkcioToken
    {
        /// <summary>
        /// Shared evaluation context; this token writes NyomtipAzon on it and calls ANYErtek on it.
        /// </summary>
        private BerKifejezesParameter m_BerPar;

        public BerANYFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
            : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        /// <summary>
        /// Visszaadja a BerANYFunkcioToken (Apehnyomtatványba adás függvény) függvény értékét
        /// </summary>
        public override Ertek Erteke
        {
            get
            {
                double dErtek = 0;

                if (m_BerPar.KepletTipus == 1) // Apehnyomtatványba átadott képlet kiértékelési módban
                {
                    // Cleared first, so a text value left by an earlier evaluation does not remain
                    // when no text argument is given.
                    m_BerPar.NyomtipAzon = string.Empty;

                    for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                    {
                        Token Param = m_ZarojelezettErtekek.GetErtek(i);
                        // Only position 0 may be the text constant; a text constant anywhere else
                        // falls to the else branch and fails the integer type check.
                        if (i == 0 && Param.TokenTipusa == Token.Tipus.Konstans && Param.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek && m_BerPar.KepletTipus == 1)
                        {
                            m_BerPar.NyomtipAzon = Param.Erteke.SzovegErtek;
                        }
                        else
                        {
                            Ertek jogcim = Param.Erteke;
                            if (jogcim.ErtekTipus != Ertek.Tipus.EgeszErtek) throw new KifejezesException(this, "Hibás a paraméter típusa");
                            double dOsszeg = 0;
                            string szParhiba = "";
                            // Each result is added, so arguments (text, 3, 5) give ANYErtek(3)
                            // plus ANYErtek(5); a false return stops the whole evaluation with
                            // szParhiba as the message.
                            if (m_BerPar.ANYErtek(Param.Erteke.EgeszErtek, ref dOsszeg, ref szParhiba))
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
                return base.ReszfaSzoveg + " - Apehnyomtatványnak átadott függvény hívása";
            }
        }
    }
}
