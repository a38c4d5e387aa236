/*
 * Takes one argument, which must be a text constant naming one of the letters N, K, D, O, P or M
 * in either case. The argument is passed uppercased to DolgozoAlkalmazasEgyszeruFoglSzamol on the
 * shared BerKifejezesParameter, which supplies the floating-point result. A wrong type, any other
 * letter, or a false return from that method raises a KifejezesException.
 */
using System;
using KifejezesKiertekeloLib;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// A BerEF függvény osztálya.
    /// </summary>
	internal class BerEFFunkcioToken : EgyParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;

        public BerEFFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
            : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        /// <summary>
        /// Visszaadja a BerEFFunkcioToken (BerEF funkcio) függvény értékét
        /// </summary>
        public override Ertek Erteke
        {
            get
            {
                double dErtek = 0;

                Token Param = m_ZarojelezettErtekek.GetErtek(0);
                string ParamErtek = string.Empty;
                // Only a literal is accepted; a variable or expression argument is rejected with a
                // type error even if its value would be valid text.
                if (Param.TokenTipusa == Token.Tipus.Konstans)
                {
                    Ertek ParamErt = Param.Erteke;
                    if (ParamErt.ErtekTipus == Ertek.Tipus.SzovegErtek)
                    {
                        ParamErtek = ParamErt.SzovegErtek.ToUpper();
                        // Uppercasing first makes "d" valid; a multi-letter text such as "NK"
                        // still fails because it matches none of the six single letters.
                        if (ParamErtek != "N" && ParamErtek != "K" && ParamErtek != "D" && ParamErtek != "O" && ParamErtek != "P" && ParamErtek != "M")
                        {
                            throw new KifejezesException(this, "Az EF függvény paramétere csak N,K,D,O,P vagy M lehet");
                        }
                    }
                    else throw new KifejezesException(this, "Hibás a paraméter típusa");
                    string szParhiba = string.Empty;
                    // dErtek is passed in at 0 and filled by the method; on a false return its
                    // szParhiba message is thrown.
                    if (!m_BerPar.DolgozoAlkalmazasEgyszeruFoglSzamol(ParamErtek, ref dErtek, ref szParhiba)) throw new KifejezesException(this, szParhiba);

                }
                else
                {
                    throw new KifejezesException(this, "Hibás a paraméter típusa");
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
                return base.ReszfaSzoveg + " - Egyszerűsített foglalkoztatás adatok";
            }
        }
    }
}
