/*
 * Evaluates the function to an integer obtained from ANYHasonlitErtek on the shared
 * BerKifejezesParameter, using up to three arguments. The first is a mandatory text code, the
 * second may be a text constant stored in NyomtipAzon, and integer arguments are passed to
 * ANYHasonlitErtek along with that code. The argument count is checked in every mode, but the
 * arguments are only read when KepletTipus is 1; otherwise the result is 0. Errors from the type
 * checks or from ANYHasonlitErtek are raised as KifejezesException.
 */
using KifejezesKiertekeloLib;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// A BerANYHFunkcioToken (Apehnyomtatványba adás függvény) függvény osztálya.
    /// </summary>
    internal class BerANYHFunkcioToken : SokParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;

        public BerANYHFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
            : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        /// <summary>
        /// Visszaadja a BerANYHFunkcioToken (Apehnyomtatványba adás függvény) függvény értékét
        /// </summary>
        public override Ertek Erteke
        {
            get
            {
                int nErtek = 0;

                // This runs before the mode check, so a fourth argument is an error even in a mode
                // where the arguments would not be read.
                if (m_ZarojelezettErtekek.ErtekekSzama > 3)
                {
                    throw new KifejezesException(this, "Az ANYH függvénynek túl sok paramétere van");
                }

                string szJogcimKod;
                if (m_BerPar.KepletTipus == 1) // Apehnyomtatványba átadott képlet kiértékelési módban
                {
                    // Both values are reset so that text from a previous evaluation is not reused.
                    m_BerPar.NyomtipAzon = string.Empty;
                    szJogcimKod = string.Empty;

                    for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                    {
                        Token Param = m_ZarojelezettErtekek.GetErtek(i);
                        // The first argument must be a text constant; anything else stops
                        // evaluation, since the code passed to ANYHasonlitErtek comes from it.
                        if (i == 0)
                        {
                            if (Param.TokenTipusa == Token.Tipus.Konstans && Param.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek)
                            {
                                szJogcimKod = Param.Erteke.SzovegErtek;
                            }
                            else
                            {
                                throw new KifejezesException(this, "Hibás a paraméter típusa");
                            }
                        }
                        else if (i == 1 && Param.TokenTipusa == Token.Tipus.Konstans && Param.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek)
                        {
                            m_BerPar.NyomtipAzon = Param.Erteke.SzovegErtek;
                        }
                        else
                        {
                            // Reached for position 1 when it is not a text constant, and always
                            // for position 2; the value must be an integer.
                            Ertek lapszam = Param.Erteke;
                            if (lapszam.ErtekTipus != Ertek.Tipus.EgeszErtek) throw new KifejezesException(this, "Hibás a paraméter típusa");
                            int nOsszegHonap = 0;
                            string szParhiba = "";
                            // The result replaces nErtek rather than adding to it, so with (code,
                            // 4, 7) both calls run and only the result for 7 is returned.
                            if (m_BerPar.ANYHasonlitErtek(Param.Erteke.EgeszErtek, szJogcimKod, ref nOsszegHonap, ref szParhiba))
                                nErtek = nOsszegHonap;
                            else
                                throw new KifejezesException(this, szParhiba);
                        }
                    }
                }

                return NodeFeliratCsere(Ertek.UjEgeszErtek(nErtek));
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
