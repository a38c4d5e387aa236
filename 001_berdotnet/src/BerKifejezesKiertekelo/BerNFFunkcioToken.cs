/*
 * Checks two text constants and passes them uppercased to DolgozoAlkalmazasNfuvarSzamol on the
 * shared BerKifejezesParameter, which fills in the floating-point result. There must be exactly
 * two arguments, both must be literal text, and the first may only be O or B in either case. The
 * second is checked here only for its type. Any failed check, or a false return from the
 * calculation, raises a KifejezesException.
 */
using System;
using KifejezesKiertekeloLib;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// A BerNF függvény osztálya.
    /// </summary>
    internal class BerNFFunkcioToken : SokParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;

        public BerNFFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
            : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        /// <summary>
        /// Visszaadja a BerNFFunkcioToken (BerNF funkcio) függvény értékét
        /// </summary>
        public override Ertek Erteke
        {
            get
            {
                double dErtek = 0;

                // Enforced before any GetErtek call, so indexes 0 and 1 below are within the
                // argument count.
                if (m_ZarojelezettErtekek.ErtekekSzama != 2)
                {
                    throw new KifejezesException(this, "Az NF függvénynek pontosan két paraméterének kell lennie");
                }

                Token OBParam = m_ZarojelezettErtekek.GetErtek(0);
                string OBParamErtek = string.Empty;
                if (OBParam.TokenTipusa == Token.Tipus.Konstans)
                {
                    Ertek ParamErt = OBParam.Erteke;
                    if (ParamErt.ErtekTipus == Ertek.Tipus.SzovegErtek)
                    {
                        OBParamErtek = ParamErt.SzovegErtek.ToUpper();
                        // After ToUpper, "o" and "b" are accepted; any other text, including an
                        // empty string, is rejected.
                        if (OBParamErtek != "O" && OBParamErtek != "B")
                        {
                            throw new KifejezesException(this, "Az NF függvény első paramétere csak O vagy B");
                        }
                    }
                    else throw new KifejezesException(this, "Hibás a paraméter típusa");
                    Token KapcsParam = m_ZarojelezettErtekek.GetErtek(1);
                    string KapcsParamErtek = string.Empty;
                    if (KapcsParam.TokenTipusa == Token.Tipus.Konstans)
                    {
                        Ertek KapcsParamErt = KapcsParam.Erteke;
                        if (KapcsParamErt.ErtekTipus == Ertek.Tipus.SzovegErtek)
                        {
                            // The second argument's text is forwarded uppercased, without a value
                            // check here.
                            KapcsParamErtek = KapcsParamErt.SzovegErtek.ToUpper();
                        }
                        else throw new KifejezesException(this, "Hibás a paraméter típusa");

                        string szParhiba = string.Empty;
                        // On a false return the exception carries szParhiba as set by the method;
                        // on success, dErtek holds the value the method wrote.
                        if (!m_BerPar.DolgozoAlkalmazasNfuvarSzamol(OBParamErtek, KapcsParamErtek, ref dErtek, ref szParhiba))
                            throw new KifejezesException(this, szParhiba);
                    }
                    else throw new KifejezesException(this, "Hibás a paraméter típusa");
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
