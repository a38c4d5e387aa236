/*
 * Turns bracketed parts of an expression string into tokens for the KifejezesKiertekeloLib
 * evaluator: [name] becomes a JogcimToken, <name> a CsoportToken and {text} a FeltetelToken. Each
 * ITokenErtelmezo class gets the expression and a start index passed by ref. If an operand is
 * expected and the character at that index opens one of its forms, it scans to the matching
 * closer, builds the token and moves the index past it. Each token keeps the raw matched text, its
 * start position and the inner text. It also keeps the BerKifejezesParameter given to its
 * interpreter, whose DBClient and Ev are used for display lookups.
 */
using System;
using System.Windows;

using KifejezesKiertekeloLib;


namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// Token for a [name] operand: its value is built from the inner name through NodeFeliratCsere,
    /// and its subtree text adds the name looked up for the year.
    /// </summary>
    class JogcimToken : KifejezesKiertekeloLib.Token
    {
        string m_JogcimName;
        BerKifejezesParameter m_BerPar;

        /// <summary>
        /// Nev is the full matched text including the brackets. JogcimName is the inner text, with
        /// whitespace already removed by the interpreter.
        /// </summary>
        public JogcimToken(String Nev, int TokenKezdoPozicio, string JogcimName,BerKifejezesParameter BerPar)
        {
            m_BerPar = BerPar;
            m_TokenTipusa = KifejezesKiertekeloLib.TokenTipus.Advanced;
            m_Szoveg = Nev;
            m_KezdoPozicio = TokenKezdoPozicio;
            m_JogcimName = JogcimName;
        }

        public override int Prioritas
        {
            get
            {
                return 1;
            }
        }

        public override KifejezesKiertekeloLib.Ertek Erteke
        {
            get
            {
                return NodeFeliratCsere(KifejezesKiertekeloLib.Ertek.UjSzovegErtek(m_JogcimName));
            }
        }
        public override string ReszfaSzoveg
        {
            get
            {
                // m_BerPar and its DBClient are first used here, not in the constructor, so they
                // must be usable when this text is requested.
                return base.ReszfaSzoveg + " - " + m_BerPar.DBClient.JogcimNev(m_BerPar.Ev,m_JogcimName);
            }
        }


    }
    /// <summary>
    /// Token for a &lt;name&gt; operand, built the same way as JogcimToken.
    /// </summary>
    class CsoportToken : KifejezesKiertekeloLib.Token
    {
        string m_CsoportName;
        BerKifejezesParameter m_BerPar;

        public CsoportToken(String Nev, int TokenKezdoPozicio, string CsoportName, BerKifejezesParameter BerPar)
        {
            m_BerPar = BerPar;
            m_TokenTipusa = KifejezesKiertekeloLib.TokenTipus.Advanced;
            m_Szoveg = Nev;
            m_KezdoPozicio = TokenKezdoPozicio;
            m_CsoportName = CsoportName;
        }

        public override int Prioritas
        {
            get
            {
                return 1;
            }
        }

        public override KifejezesKiertekeloLib.Ertek Erteke
        {
            get
            {
                return NodeFeliratCsere(KifejezesKiertekeloLib.Ertek.UjSzovegErtek(m_CsoportName));
            }
        }
        public override string ReszfaSzoveg
        {
            get
            {
                // Group names are looked up with the same JogcimNev call that jogcím names use.
                return base.ReszfaSzoveg + " - " + m_BerPar.DBClient.JogcimNev(m_BerPar.Ev, m_CsoportName);
            }
        }

    }

    /// <summary>
    /// Token for a {text} operand; unlike the other two, its display text needs no database lookup.
    /// </summary>
    class FeltetelToken : KifejezesKiertekeloLib.Token
    {
        string m_Feltetel;
        BerKifejezesParameter m_BerPar;

        public FeltetelToken(string Nev, int TokenKezdoPozicio, string Feltetel, BerKifejezesParameter BerPar)
        {
            m_BerPar = BerPar;
            m_TokenTipusa = TokenTipus.Advanced;
            m_Szoveg = Nev;
            m_KezdoPozicio = TokenKezdoPozicio;
            m_Feltetel = Feltetel;
        }

        public override int Prioritas
        {
            get
            {
                return 1;
            }
        }

        public override KifejezesKiertekeloLib.Ertek Erteke
        {
            get
            {
                // m_Feltetel keeps any whitespace it had, because BerFeltetelTokenErtelmezo does
                // not strip it.
                return NodeFeliratCsere(Ertek.UjSzovegErtek(m_Feltetel));
            }
        }

        public override string ReszfaSzoveg
        {
            get
            {
                return base.ReszfaSzoveg + " - " + m_Feltetel;
            }
        }
    }







    class BerOtherTokenErtelmezo : KifejezesKiertekeloLib.ITokenErtelmezo
    {
        BerKifejezesParameter m_BerPar;
        public BerOtherTokenErtelmezo(BerKifejezesParameter BerPar)
        {
            m_BerPar = BerPar;
        }

        public int Prioritas
        {
            get { return 1; }
        }
        /// <summary>
        /// Returns null and leaves Kezdopozicio unchanged when no operand is expected or the
        /// current character is neither [ nor &lt;. Otherwise it either returns a token with
        /// Kezdopozicio set past the closer or throws KifejezesException.
        /// </summary>
        public Token Ertelmezes(string Kifejezes, ref int Kezdopozicio, bool OperandusKell)
        {
            Token visszaadottToken;
            bool tipusjo = false;
            int i;
            // Keeps the original start index for the token's position, because Kezdopozicio is
            // overwritten on success.
            int ujkezdopozicio = Kezdopozicio;
            string Tokenszoveg = "";
            string Tokenteljes;

            if (!OperandusKell)
                return null;

            if (Kifejezes[Kezdopozicio] != '[' && Kifejezes[Kezdopozicio] != '<')
                return null;

            // True means a [ ] jogcím and false a < > group; it decides which closer ends the scan
            // and which nested opener is an error.
            tipusjo = Kifejezes[Kezdopozicio] == '[';

            for (i = Kezdopozicio; ;)
            {
                i++;
                // Reaching the end of the string without the closer is an error, not a null
                // return.
                if (i > Kifejezes.Length - 1)
                {
                    if (tipusjo)
                        throw new KifejezesException(null, "Hiányzik a jogcím záró ]-le");
                    else
                        throw new KifejezesException(null, "Hiányzik a csoport záró >-le");

                }

                // Only an opener of the same kind is rejected, so a < inside [...] or a [ inside
                // <...> becomes part of the name. Positions in the message are 1-based.
                if (Kifejezes[i] == '[' && tipusjo)
                    throw new KifejezesException(null, String.Format("Duplán szerepel a [ a(z) {0}  pozíción", i + 1));

                if (Kifejezes[i] == '<' && !tipusjo)
                    throw new KifejezesException(null, String.Format("Duplán szerepel a < a(z) {0}  pozíción", i + 1));

                // Whitespace is skipped and not copied, so "[A 1]" yields the name "A1".
                if (Kifejezes[i] == ' ' || Kifejezes[i] == '\n' || Kifejezes[i] == '\r' || Kifejezes[i] == '\t')
                    continue;

                if ((tipusjo && Kifejezes[i] == ']') || (!tipusjo && Kifejezes[i] == '>'))
                {
                    // A name made only of whitespace, such as "[ ]", also ends up empty here and
                    // is rejected.
                    if (Tokenszoveg == "")
                    {
                        if (tipusjo)
                            throw new KifejezesException(null, "Üres a jogcím neve");
                        else
                            throw new KifejezesException(null, "Üres a csoport neve");
                    }
                    // Worked example: for "x+[A 1]" with Kezdopozicio 2, the closer is at i = 6,
                    // so Tokenteljes is Substring(2, 5) = "[A 1]" and Kezdopozicio becomes 7.
                    Tokenteljes = Kifejezes.Substring(Kezdopozicio, i - Kezdopozicio + 1);
                    if (tipusjo)
                    {
                        Kezdopozicio = i + 1;
                        visszaadottToken = new BerKifejezesKiertekelo.JogcimToken(Tokenteljes, ujkezdopozicio, Tokenszoveg, m_BerPar);
                    }
                    else
                    {
                        Kezdopozicio = i + 1;
                        visszaadottToken = new BerKifejezesKiertekelo.CsoportToken(Tokenteljes, ujkezdopozicio, Tokenszoveg, m_BerPar);
                    }
                    return visszaadottToken;


                }
                Tokenszoveg = Tokenszoveg + Kifejezes[i];


            }



        }
    }

    /// <summary>
    /// Recognises {text} operands with the same scan as BerOtherTokenErtelmezo, but with one
    /// bracket kind and without dropping whitespace.
    /// </summary>
    class BerFeltetelTokenErtelmezo : KifejezesKiertekeloLib.ITokenErtelmezo
    {
        BerKifejezesParameter m_BerPar;
        public BerFeltetelTokenErtelmezo(BerKifejezesParameter BerPar)
        {
            m_BerPar = BerPar;
        }

        public int Prioritas
        {
            get { return 1; }
        }
        public Token Ertelmezes(string Kifejezes, ref int Kezdopozicio, bool OperandusKell)
        {
            Token visszaadottToken;
            bool tipusjo = false;
            int i;
            int ujkezdopozicio = Kezdopozicio;
            string Tokenszoveg = "";
            string Tokenteljes;

            if (!OperandusKell)
                return null;

            // Only { starts this form; any other character yields null with Kezdopozicio
            // unchanged.
            if (Kifejezes[Kezdopozicio] != '{')
                return null;

            tipusjo = Kifejezes[Kezdopozicio] == '{';

            for (i = Kezdopozicio; ;)
            {
                i++;
                if (i > Kifejezes.Length - 1)
                {
                    if (tipusjo)
                        throw new KifejezesException(null, "Hiányzik a feltétel záró }-le");

                }

                // The doubled {{ in the format string is String.Format's escape for a literal {,
                // so the message shows a single brace. A nested { is rejected.
                if (Kifejezes[i] == '{' && tipusjo)
                    throw new KifejezesException(null, String.Format("Duplán szerepel a {{ a(z) {0}  pozíción", i + 1));



                if ((tipusjo && Kifejezes[i] == '}'))
                {
                    // Only "{}" is empty here; "{ }" passes, because spaces are kept in
                    // Tokenszoveg.
                    if (Tokenszoveg == "")
                    {
                        if (tipusjo)
                            throw new KifejezesException(null, "Üres a feltétel");
                    }
                    // For "{a > b}" at index 0 the closer is at 6, giving Tokenteljes "{a > b}",
                    // Tokenszoveg "a > b" and a new Kezdopozicio of 7.
                    Tokenteljes = Kifejezes.Substring(Kezdopozicio, i - Kezdopozicio + 1);
                    if (tipusjo)
                    {
                        Kezdopozicio = i + 1;
                        visszaadottToken = new BerKifejezesKiertekelo.FeltetelToken(Tokenteljes, ujkezdopozicio, Tokenszoveg, m_BerPar);
                        return visszaadottToken;
                    }


                }
                // Every character between the braces, including spaces and line breaks, is kept in
                // the condition text.
                Tokenszoveg = Tokenszoveg + Kifejezes[i];


            }



        }
    }

}
