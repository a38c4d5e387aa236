/*
 * Reads a single integer constant as a month count, hands it to TavolletiPotlekErtek on the shared
 * BerKifejezesParameter, and returns the floating-point value that method writes. A non-literal or
 * non-integer argument, or a false return, ends evaluation with a KifejezesException.
 */
using KifejezesKiertekeloLib;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// A BerPO függvény osztálya.
    /// </summary>
	internal class BerPOFunkcioToken : EgyParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;

        public BerPOFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
            : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        /// <summary>
        /// Visszaadja a BerPO (Előző rendszerből pótlék összesen távolléti díj) függvény értékét
        /// </summary> 
        public override Ertek Erteke
        {
            get
            {
                double dErtek = 0;

                Token ParamErtek= m_ZarojelezettErtekek.GetErtek(0);
                // Only a literal is allowed, so an expression such as a variable plus one is
                // refused even when its value is an integer.
                if (ParamErtek.TokenTipusa != Token.Tipus.Konstans)
                    throw new KifejezesException(this, "Hibás a paraméter típusa");

                if (ParamErtek.Erteke.ErtekTipus != Ertek.Tipus.EgeszErtek)
                    throw new KifejezesException(this, "Hibás a paraméter típusa");
                int nElozoHo = ParamErtek.Erteke.EgeszErtek;

                string szParhiba = "";
                // szParhiba starts empty and carries the method's message into the exception when
                // the method returns false.
                if (!m_BerPar.TavolletiPotlekErtek(nElozoHo, ref dErtek, ref szParhiba))
                    throw new KifejezesException(this, szParhiba);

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
                return base.ReszfaSzoveg + " - Pótlék összesen távolléti díj számoláshoz ";
            }
        }
    }
}
