using System;
using System.Collections.Generic;

namespace KifejezesKiertekeloLib
{
    /// <summary>
    /// Számkonstans (egész vagy lebegőpontos).
    /// </summary>
    public class ErtekToken : Token
    {
        private readonly Ertek m_Ertek;

        public ErtekToken(string Szoveg, int TokenKezdoPozicio, Ertek Ertek)
        {
            m_TokenTipusa = TokenTipus.Konstans;
            m_Szoveg = Szoveg;
            m_KezdoPozicio = TokenKezdoPozicio;
            m_Ertek = Ertek;
        }

        public override Ertek Erteke { get { return NodeFeliratCsere(m_Ertek); } }

        public override string MagyarazoNev(bool Kettosponttal)
        {
            return Kettosponttal ? "Konstans: " : "Konstans";
        }
    }

    /// <summary>
    /// Szövegkonstans: aposztrófok (vagy idézőjelek) között; az értéke a jelek közötti szöveg.
    /// </summary>
    public class StringToken : Token
    {
        private readonly string m_Ertek;

        public StringToken(string Szoveg, int TokenKezdoPozicio, string Ertek)
        {
            m_TokenTipusa = TokenTipus.Konstans;
            m_Szoveg = Szoveg;
            m_KezdoPozicio = TokenKezdoPozicio;
            m_Ertek = Ertek;
        }

        public override Ertek Erteke { get { return NodeFeliratCsere(Ertek.UjSzovegErtek(m_Ertek)); } }

        public override string MagyarazoNev(bool Kettosponttal)
        {
            return Kettosponttal ? "Szöveg: " : "Szöveg";
        }
    }

    /// <summary>
    /// Kétoperandusú művelet: + - * / = &lt;&gt; &lt; &gt; &lt;= &gt;= &amp; |
    /// </summary>
    public class MuveletToken : Token
    {
        private Token m_Bal;
        private Token m_Jobb;
        private readonly List<Token> m_Gyermekek = new List<Token>();

        public MuveletToken(string Muvelet, int TokenKezdoPozicio)
        {
            m_TokenTipusa = TokenTipus.Muvelet;
            m_Szoveg = Muvelet;
            m_KezdoPozicio = TokenKezdoPozicio;
        }

        internal void OperandusokBeallit(Token Bal, Token Jobb)
        {
            m_Bal = Bal;
            m_Jobb = Jobb;
            m_Gyermekek.Clear();
            m_Gyermekek.Add(Bal);
            m_Gyermekek.Add(Jobb);
        }

        /// <summary>
        /// A kötés erőssége: | 1, &amp; 2, összehasonlítás 3, + - 4, * / 5.
        /// </summary>
        public override int Prioritas
        {
            get { return MuveletPrioritas(m_Szoveg); }
        }

        internal static int MuveletPrioritas(string m)
        {
            switch (m)
            {
                case "|": return 1;
                case "&": return 2;
                case "=": case "<>": case "<": case ">": case "<=": case ">=": return 3;
                case "+": case "-": return 4;
                case "*": case "/": return 5;
            }
            return 0;
        }

        public override IList<Token> Gyermekek { get { return m_Gyermekek; } }

        public override string MagyarazoNev(bool Kettosponttal)
        {
            string nev;
            switch (m_Szoveg)
            {
                case "+": nev = "Összeadás"; break;
                case "-": nev = "Kivonás"; break;
                case "*": nev = "Szorzás"; break;
                case "/": nev = "Osztás"; break;
                case "&": nev = "És"; break;
                case "|": nev = "Vagy"; break;
                default: nev = "Összehasonlítás"; break;
            }
            return Kettosponttal ? nev + ": " : nev;
        }

        public override Ertek Erteke
        {
            get
            {
                Ertek a = m_Bal.Erteke;
                // & and | do not evaluate the right side when the left decides the result.
                if (m_Szoveg == "&" || m_Szoveg == "|")
                {
                    bool la = Logikai(this, a);
                    if (m_Szoveg == "&" && !la) return NodeFeliratCsere(Ertek.UjLogikaiErtek(false));
                    if (m_Szoveg == "|" && la) return NodeFeliratCsere(Ertek.UjLogikaiErtek(true));
                    return NodeFeliratCsere(Ertek.UjLogikaiErtek(Logikai(this, m_Jobb.Erteke)));
                }
                Ertek b = m_Jobb.Erteke;
                switch (m_Szoveg)
                {
                    case "+":
                        if (a.ErtekTipus == Ertek.Tipus.SzovegErtek && b.ErtekTipus == Ertek.Tipus.SzovegErtek)
                            return NodeFeliratCsere(Ertek.UjSzovegErtek(a.SzovegErtek + b.SzovegErtek));
                        return NodeFeliratCsere(Szamol(a, b));
                    case "-":
                    case "*":
                        return NodeFeliratCsere(Szamol(a, b));
                    case "/":
                        SzamEllenor(a);
                        SzamEllenor(b);
                        if (b.SzamErtek == 0)
                            throw new KifejezesException(this, "Nullával való osztás");
                        return NodeFeliratCsere(Ertek.UjLebegopontosErtek(a.SzamErtek / b.SzamErtek));
                    default:
                        return NodeFeliratCsere(Ertek.UjLogikaiErtek(Hasonlit(a, b)));
                }
            }
        }

        private Ertek Szamol(Ertek a, Ertek b)
        {
            SzamEllenor(a);
            SzamEllenor(b);
            if (a.ErtekTipus == Ertek.Tipus.EgeszErtek && b.ErtekTipus == Ertek.Tipus.EgeszErtek)
            {
                long e;
                if (m_Szoveg == "+") e = (long)a.EgeszErtek + b.EgeszErtek;
                else if (m_Szoveg == "-") e = (long)a.EgeszErtek - b.EgeszErtek;
                else e = (long)a.EgeszErtek * b.EgeszErtek;
                if (e >= int.MinValue && e <= int.MaxValue)
                    return Ertek.UjEgeszErtek((int)e);
                return Ertek.UjLebegopontosErtek(e);
            }
            double x = a.SzamErtek, y = b.SzamErtek;
            if (m_Szoveg == "+") return Ertek.UjLebegopontosErtek(x + y);
            if (m_Szoveg == "-") return Ertek.UjLebegopontosErtek(x - y);
            return Ertek.UjLebegopontosErtek(x * y);
        }

        private bool Hasonlit(Ertek a, Ertek b)
        {
            int c;
            if (a.Szam && b.Szam)
                c = a.SzamErtek.CompareTo(b.SzamErtek);
            else if (a.ErtekTipus == Ertek.Tipus.SzovegErtek && b.ErtekTipus == Ertek.Tipus.SzovegErtek)
                c = String.CompareOrdinal(a.SzovegErtek, b.SzovegErtek);
            else if (a.ErtekTipus == Ertek.Tipus.LogikaiErtek && b.ErtekTipus == Ertek.Tipus.LogikaiErtek
                     && (m_Szoveg == "=" || m_Szoveg == "<>"))
                c = a.LogikaiErtek == b.LogikaiErtek ? 0 : 1;
            else
                throw new KifejezesException(this, "Nem összehasonlítható értékek");
            switch (m_Szoveg)
            {
                case "=": return c == 0;
                case "<>": return c != 0;
                case "<": return c < 0;
                case ">": return c > 0;
                case "<=": return c <= 0;
                default: return c >= 0;
            }
        }

        private void SzamEllenor(Ertek e)
        {
            if (!e.Szam)
                throw new KifejezesException(this, "A művelet csak számokra értelmezett");
        }

        /// <summary>
        /// Logikai érték, vagy szám (nem nulla = igaz); más típus hiba.
        /// </summary>
        internal static bool Logikai(Token t, Ertek e)
        {
            if (e.ErtekTipus == Ertek.Tipus.LogikaiErtek) return e.LogikaiErtek;
            if (e.Szam) return e.SzamErtek != 0;
            throw new KifejezesException(t, "Logikai értéket vár");
        }
    }

    /// <summary>
    /// Egyoperandusú művelet: előjel (+, -) vagy tagadás (!).
    /// </summary>
    public class ElojelToken : Token
    {
        private Token m_Operandus;
        private readonly List<Token> m_Gyermekek = new List<Token>();

        public ElojelToken(string Muvelet, int TokenKezdoPozicio)
        {
            m_TokenTipusa = TokenTipus.Muvelet;
            m_Szoveg = Muvelet;
            m_KezdoPozicio = TokenKezdoPozicio;
        }

        internal void OperandusBeallit(Token Operandus)
        {
            m_Operandus = Operandus;
            m_Gyermekek.Clear();
            m_Gyermekek.Add(Operandus);
        }

        public override int Prioritas { get { return 6; } }

        public override IList<Token> Gyermekek { get { return m_Gyermekek; } }

        public override string MagyarazoNev(bool Kettosponttal)
        {
            string nev = m_Szoveg == "!" ? "Tagadás" : "Előjel";
            return Kettosponttal ? nev + ": " : nev;
        }

        public override Ertek Erteke
        {
            get
            {
                Ertek e = m_Operandus.Erteke;
                if (m_Szoveg == "!")
                    return NodeFeliratCsere(Ertek.UjLogikaiErtek(!MuveletToken.Logikai(this, e)));
                if (!e.Szam)
                    throw new KifejezesException(this, "Az előjel csak számokra értelmezett");
                if (m_Szoveg == "+") return NodeFeliratCsere(e);
                if (e.ErtekTipus == Ertek.Tipus.EgeszErtek && e.EgeszErtek != int.MinValue)
                    return NodeFeliratCsere(Ertek.UjEgeszErtek(-e.EgeszErtek));
                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(-e.SzamErtek));
            }
        }
    }

    /// <summary>
    /// Zárójeles részkifejezés; az értéke a belső kifejezés értéke.
    /// </summary>
    public class ZarojelToken : Token
    {
        private Token m_Belso;
        private readonly List<Token> m_Gyermekek = new List<Token>();

        public ZarojelToken(int TokenKezdoPozicio)
        {
            m_TokenTipusa = TokenTipus.Zarojel;
            m_Szoveg = "( )";
            m_KezdoPozicio = TokenKezdoPozicio;
        }

        internal void BelsoBeallit(Token Belso)
        {
            m_Belso = Belso;
            m_Gyermekek.Clear();
            m_Gyermekek.Add(Belso);
        }

        public override IList<Token> Gyermekek { get { return m_Gyermekek; } }

        public override Ertek Erteke { get { return NodeFeliratCsere(m_Belso.Erteke); } }
    }

    #region Alapfüggvények: HA, MIN, MAX, ABS, KEREK, SUM

    /// <summary>
    /// HA(feltétel;érték ha igaz;érték ha hamis) - csak a választott ág értékelődik ki.
    /// </summary>
    public class HaFunkcioToken : FunkcioToken
    {
        public HaFunkcioToken(string Nev, int TokenKezdoPozicio) : base(Nev, TokenKezdoPozicio) { }
        public override int MinimumParameterSzam { get { return 3; } }
        public override int MaximumParameterSzam { get { return 3; } }

        public override Ertek Erteke
        {
            get
            {
                Token felt = m_ZarojelezettErtekek.GetErtek(0);
                bool igaz = MuveletToken.Logikai(felt, felt.Erteke);
                return NodeFeliratCsere(m_ZarojelezettErtekek.GetErtek(igaz ? 1 : 2).Erteke);
            }
        }

        public override string ReszfaSzoveg { get { return base.ReszfaSzoveg + " - Feltételes kifejezés"; } }
    }

    /// <summary>
    /// MIN, MAX, SUM: a paraméterek (számok) minimuma, maximuma, összege. Csupa egész
    /// paraméterből egész, egyébként lebegőpontos az eredmény.
    /// </summary>
    public class OsszesitoFunkcioToken : SokParameteresFunkcioToken
    {
        public OsszesitoFunkcioToken(string Nev, int TokenKezdoPozicio) : base(Nev, TokenKezdoPozicio) { }
        public override int MinimumParameterSzam { get { return 1; } }

        public override Ertek Erteke
        {
            get
            {
                string nev = m_Szoveg.ToUpperInvariant();
                bool egesz = true;
                double eredm = 0;
                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    Ertek e = m_ZarojelezettErtekek.GetErtek(i).Erteke;
                    if (!e.Szam)
                        throw new KifejezesException(this, "Hibás a paraméter típusa");
                    if (e.ErtekTipus != Ertek.Tipus.EgeszErtek) egesz = false;
                    double x = e.SzamErtek;
                    if (nev == "SUM") eredm += x;
                    else if (i == 0) eredm = x;
                    else if (nev == "MIN") eredm = Math.Min(eredm, x);
                    else eredm = Math.Max(eredm, x);
                }
                if (egesz && eredm >= int.MinValue && eredm <= int.MaxValue)
                    return NodeFeliratCsere(Ertek.UjEgeszErtek((int)eredm));
                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(eredm));
            }
        }

        public override string ReszfaSzoveg
        {
            get
            {
                string nev = m_Szoveg.ToUpperInvariant();
                return base.ReszfaSzoveg + (nev == "SUM" ? " - Összesítés" : nev == "MIN" ? " - Minimum" : " - Maximum");
            }
        }
    }

    /// <summary>
    /// ABS(kifejezés): abszolút érték.
    /// </summary>
    public class AbsFunkcioToken : EgyParameteresFunkcioToken
    {
        public AbsFunkcioToken(string Nev, int TokenKezdoPozicio) : base(Nev, TokenKezdoPozicio) { }

        public override Ertek Erteke
        {
            get
            {
                Ertek e = m_ZarojelezettErtekek.GetErtek(0).Erteke;
                if (e.ErtekTipus == Ertek.Tipus.EgeszErtek && e.EgeszErtek != int.MinValue)
                    return NodeFeliratCsere(Ertek.UjEgeszErtek(Math.Abs(e.EgeszErtek)));
                if (!e.Szam)
                    throw new KifejezesException(this, "Hibás a paraméter típusa");
                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Math.Abs(e.SzamErtek)));
            }
        }

        public override string ReszfaSzoveg { get { return base.ReszfaSzoveg + " - Abszolút érték"; } }
    }

    /// <summary>
    /// KEREK(kifejezés;tizedesjegyek): kerekítés a megadott tizedesjegyre (negatív: tízesekre,
    /// százasokra...; pl. ezerre -3), a felétől felfelé (nullától el).
    /// </summary>
    public class KerekFunkcioToken : FunkcioToken
    {
        public KerekFunkcioToken(string Nev, int TokenKezdoPozicio) : base(Nev, TokenKezdoPozicio) { }
        public override int MinimumParameterSzam { get { return 2; } }
        public override int MaximumParameterSzam { get { return 2; } }

        public override Ertek Erteke
        {
            get
            {
                Ertek Kerekitendo = m_ZarojelezettErtekek.GetErtek(0).Erteke;
                Ertek Tizedesjegy = m_ZarojelezettErtekek.GetErtek(1).Erteke;
                if (Tizedesjegy.ErtekTipus != Ertek.Tipus.EgeszErtek || Tizedesjegy.EgeszErtek < -10 || Tizedesjegy.EgeszErtek > 10)
                    throw new KifejezesException(this, "Hibás a tizedesjegyek száma");
                if (!Kerekitendo.Szam)
                    throw new KifejezesException(this, "Csak számot lehet kerekíteni");
                int n = Tizedesjegy.EgeszErtek;
                if (n >= 0)
                    return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Math.Round(Kerekitendo.SzamErtek, n, MidpointRounding.AwayFromZero)));
                double Kerek = Math.Pow(10, -n);
                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Math.Round(Kerekitendo.SzamErtek / Kerek, 0, MidpointRounding.AwayFromZero) * Kerek));
            }
        }

        public override string ReszfaSzoveg { get { return base.ReszfaSzoveg + " - Kerekítés"; } }
    }

    /// <summary>
    /// Az alapfüggvények (HA, MIN, MAX, SUM, ABS, KEREK) neveinek értelmezője.
    /// A legkisebb prioritású, így a regisztrált értelmezők felülírhatják a neveket.
    /// </summary>
    public class AlapFuggvenyErtelmezo : NevAlapuTokenErtelmezo
    {
        public override int Prioritas { get { return 0; } }

        public override Token NevErtekeles(string Nev, int Kezdopozicio)
        {
            switch (Nev.ToUpperInvariant())
            {
                case "HA": return new HaFunkcioToken(Nev, Kezdopozicio);
                case "MIN":
                case "MAX":
                case "SUM": return new OsszesitoFunkcioToken(Nev, Kezdopozicio);
                case "ABS": return new AbsFunkcioToken(Nev, Kezdopozicio);
                case "KEREK": return new KerekFunkcioToken(Nev, Kezdopozicio);
            }
            return null;
        }
    }

    #endregion
}
