/*
 * Validates two text constants and hands them, uppercased, to
 * DolgozoAlkalmazasEgyszeruFoglBontvaSzamol on the shared BerKifejezesParameter, which fills in
 * the result. There must be exactly two arguments, both must be constant text, and the second must
 * be one of the letters N, K, D, O, P or M in either case. Any failed check, or a false return
 * from the calculation, raises a KifejezesException.
 */
using System;
using KifejezesKiertekeloLib;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// A BerEFB függvény osztálya.
    /// </summary>
	internal class BerEFBFunkcioToken : SokParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;

        public BerEFBFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
            : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        /// <summary>
        /// Visszaadja a BerEFBFunkcioToken (BerEFB funkcio) függvény értékét
        /// </summary>
        public override Ertek Erteke
        {
            get
            {
                double dErtek = 0;

                // Checked first, so the fixed GetErtek(0) and GetErtek(1) calls below stay within
                // the argument count.
                if (m_ZarojelezettErtekek.ErtekekSzama != 2)
                {
                    throw new KifejezesException(this, "Az EFB függvénynek pontosan két paraméterének kell lennie");
                }

                Token ELParam = m_ZarojelezettErtekek.GetErtek(0);
                string ELParamErtek = string.Empty;
                // Variables and expressions are rejected; only literal text is accepted, and the
                // nested else branches check this at each level.
                if (ELParam.TokenTipusa == Token.Tipus.Konstans)
                {
                    Ertek ParamErt = ELParam.Erteke;
                    if (ParamErt.ErtekTipus == Ertek.Tipus.SzovegErtek)
                    {
                        // The first argument is uppercased but not checked against any list of
                        // values here.
                        ELParamErtek = ParamErt.SzovegErtek.ToUpper();
                    }
                    else
                    {
                        throw new KifejezesException(this, "Hibás a paraméter típusa");
                    }
                    Token NLParam = m_ZarojelezettErtekek.GetErtek(1);
                    string NLParamErtek = string.Empty;
                    if (NLParam.TokenTipusa == Token.Tipus.Konstans)
                    {
                        Ertek NLParamErt = NLParam.Erteke;
                        if (NLParamErt.ErtekTipus == Ertek.Tipus.SzovegErtek)
                        {
                            NLParamErtek = NLParamErt.SzovegErtek.ToUpper();
                            // The comparison runs after ToUpper, so "k" is accepted as K, while
                            // "X" or an empty string is rejected.
                            if (NLParamErtek != "N" && NLParamErtek != "K" && NLParamErtek != "D" && NLParamErtek != "O" && NLParamErtek != "P" && NLParamErtek != "M")
                            {
                                throw new KifejezesException(this, "Az EFB függvény második paramétere csak N,K,D,O,P vagy M lehet");
                            }
                        }
                        else
                        {
                            throw new KifejezesException(this, "Hibás a paraméter típusa");
                        }
                        string szParhiba = string.Empty;
                        // dErtek starts at 0 and is passed by reference to the method; if the
                        // method returns false, its szParhiba text becomes the exception message.
                        if (!m_BerPar.DolgozoAlkalmazasEgyszeruFoglBontvaSzamol(ELParamErtek, NLParamErtek, ref dErtek, ref szParhiba))
                            throw new KifejezesException(this, szParhiba);
                    }
                    else
                    {
                        throw new KifejezesException(this, "Hibás a paraméter típusa");
                    }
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
