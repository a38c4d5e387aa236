using System;
using System.Collections.Generic;

namespace KifejezesKiertekeloLib
{
    /// <summary>
    /// A token típusok (Token.TokenTipusa) számai.
    /// </summary>
    public static class TokenTipus
    {
        /// <summary>Kétoperandusú vagy előjel művelet.</summary>
        public const int Muvelet = 1;
        /// <summary>Zárójelezett részkifejezés.</summary>
        public const int Zarojel = 2;
        /// <summary>Szám-, szöveg-konstans, vagy névvel megadott változó.</summary>
        public const int Konstans = 3;
        /// <summary>Függvény (paraméterei zárójelben).</summary>
        public const int Fuggveny = 4;
        /// <summary>Jogcím, csoport, feltétel: az értelmezők saját, speciális tokenjei.</summary>
        public const int Advanced = 7;
    }

    /// <summary>
    /// A kifejezésfa egy csomópontja. Az értéke (Erteke) minden olvasáskor újra számolódik.
    /// </summary>
    public abstract class Token
    {
        /// <summary>
        /// A TokenTipusa értékei (ugyanazok, mint a TokenTipus osztályban).
        /// </summary>
        public static class Tipus
        {
            public const int Muvelet = TokenTipus.Muvelet;
            public const int Zarojel = TokenTipus.Zarojel;
            public const int Konstans = TokenTipus.Konstans;
            public const int Fuggveny = TokenTipus.Fuggveny;
            /// <summary>Jogcím/csoport token (az értelmezők Advanced tokenjei).</summary>
            public const int Valtozo = TokenTipus.Advanced;
        }

        protected int m_TokenTipusa;
        protected string m_Szoveg = "";
        protected int m_KezdoPozicio;

        private Ertek m_UtolsoErtek;
        private string m_Forras = "";
        private int m_ReszfaKezdet = -1;
        private int m_ReszfaVeg = -1;
        private static readonly List<Token> s_NincsGyermek = new List<Token>();

        public int TokenTipusa { get { return m_TokenTipusa; } }

        /// <summary>A token szövege, ahogy a kifejezésben áll.</summary>
        public string Szoveg { get { return m_Szoveg; } }

        /// <summary>A token kezdőpozíciója (0-tól) a kifejezés szövegében.</summary>
        public int KezdoPozicio { get { return m_KezdoPozicio; } }

        /// <summary>
        /// Operandusoknál 1; a műveleteknél a kötés erőssége (nagyobb erősebb).
        /// </summary>
        public virtual int Prioritas { get { return 1; } }

        /// <summary>A token (részfa) értéke; hiba esetén KifejezesException.</summary>
        public abstract Ertek Erteke { get; }

        /// <summary>A csomópont szövege a kifejezésfában.</summary>
        public virtual string ReszfaSzoveg { get { return m_Szoveg; } }

        /// <summary>A csomópont gyermekei a kifejezésfában (operandusok, paraméterek).</summary>
        public virtual IList<Token> Gyermekek { get { return s_NincsGyermek; } }

        /// <summary>A token fajtájának magyarázó neve; Kettosponttal esetén ": " zárja.</summary>
        public virtual string MagyarazoNev(bool Kettosponttal)
        {
            string nev;
            switch (m_TokenTipusa)
            {
                case TokenTipus.Muvelet: nev = "Művelet"; break;
                case TokenTipus.Zarojel: nev = "Zárójel"; break;
                case TokenTipus.Fuggveny: nev = "Függvény"; break;
                case TokenTipus.Advanced: nev = "Hivatkozás"; break;
                default: nev = "Érték"; break;
            }
            return Kettosponttal ? nev + ": " : nev;
        }

        /// <summary>A token részfájához tartozó teljes részkifejezés szövege.</summary>
        public string KomplettKifejezes
        {
            get
            {
                if (m_ReszfaKezdet < 0 || m_ReszfaVeg < m_ReszfaKezdet || m_ReszfaVeg > m_Forras.Length)
                    return m_Szoveg;
                return m_Forras.Substring(m_ReszfaKezdet, m_ReszfaVeg - m_ReszfaKezdet);
            }
        }

        /// <summary>A legutóbb kiszámolt érték (null, ha még nem számolódott).</summary>
        public Ertek UtolsoErtek { get { return m_UtolsoErtek; } }

        /// <summary>
        /// Megjegyzi a kiszámolt értéket a csomópont feliratához, és visszaadja.
        /// </summary>
        protected Ertek NodeFeliratCsere(Ertek ertek)
        {
            m_UtolsoErtek = ertek;
            return ertek;
        }

        /// <summary>Az elemző állítja be: a részfa a Forras [kezdet, veg) szakasza.</summary>
        internal void ReszfaBeallit(string Forras, int Kezdet, int Veg)
        {
            m_Forras = Forras ?? "";
            m_ReszfaKezdet = Kezdet;
            m_ReszfaVeg = Veg;
        }

        internal int ReszfaKezdet { get { return m_ReszfaKezdet < 0 ? m_KezdoPozicio : m_ReszfaKezdet; } }
        internal int ReszfaVeg { get { return m_ReszfaVeg < 0 ? m_KezdoPozicio + m_Szoveg.Length : m_ReszfaVeg; } }

        public override string ToString()
        {
            return m_Szoveg;
        }
    }

    /// <summary>
    /// Kifejezés elemzési vagy kiértékelési hibája. Uzenet a hiba szövege, Token a hibás token
    /// (null, ha a hiba nem köthető tokenhez).
    /// </summary>
    public class KifejezesException : Exception
    {
        private readonly Token m_Token;
        private readonly string m_Uzenet;

        public KifejezesException(Token HibasToken, string Uzenet)
            : base(HelyLeiras(HibasToken))
        {
            m_Token = HibasToken;
            m_Uzenet = Uzenet ?? "";
        }

        public Token Token { get { return m_Token; } }
        public string Uzenet { get { return m_Uzenet; } }

        /// <summary>A hiba helye és szövege egy sorban.</summary>
        public string TeljesUzenet
        {
            get { return m_Token == null ? m_Uzenet : Message + " " + m_Uzenet; }
        }

        private static string HelyLeiras(Token t)
        {
            if (t == null) return "Hiba:";
            return String.Format("Hiba a(z) {0}. pozíción ({1}):", t.KezdoPozicio + 1, t.Szoveg);
        }
    }

    /// <summary>
    /// Egy függvény zárójelben, pontosvesszővel elválasztva megadott paraméterei
    /// (mindegyik egy részfa gyökere).
    /// </summary>
    public class ZarojelezettErtekLista
    {
        private readonly List<Token> m_Ertekek = new List<Token>();

        public int ErtekekSzama { get { return m_Ertekek.Count; } }

        public Token GetErtek(int Index)
        {
            return m_Ertekek[Index];
        }

        internal void Hozzaad(Token t)
        {
            m_Ertekek.Add(t);
        }

        internal List<Token> Lista { get { return m_Ertekek; } }
    }

    /// <summary>
    /// Függvény token: a név után zárójelben álló paraméterek a m_ZarojelezettErtekek-ben.
    /// A leszármazott az Erteke-ben számolja az eredményt.
    /// </summary>
    public abstract class FunkcioToken : Token
    {
        protected ZarojelezettErtekLista m_ZarojelezettErtekek = new ZarojelezettErtekLista();

        protected FunkcioToken(string Nev, int TokenKezdoPozicio)
        {
            m_TokenTipusa = TokenTipus.Fuggveny;
            m_Szoveg = Nev;
            m_KezdoPozicio = TokenKezdoPozicio;
        }

        public virtual int MinimumParameterSzam { get { return 0; } }
        public virtual int MaximumParameterSzam { get { return int.MaxValue; } }

        public override IList<Token> Gyermekek { get { return m_ZarojelezettErtekek.Lista; } }

        /// <summary>Az elemző adja hozzá a paramétereket.</summary>
        internal void ParameterHozzaad(Token t)
        {
            m_ZarojelezettErtekek.Hozzaad(t);
        }

        internal int ParameterekSzama { get { return m_ZarojelezettErtekek.ErtekekSzama; } }

        public override string MagyarazoNev(bool Kettosponttal)
        {
            return Kettosponttal ? "Függvény: " : "Függvény";
        }
    }

    /// <summary>Pontosan egy paraméteres függvény.</summary>
    public abstract class EgyParameteresFunkcioToken : FunkcioToken
    {
        protected EgyParameteresFunkcioToken(string Nev, int TokenKezdoPozicio) : base(Nev, TokenKezdoPozicio) { }
        public override int MinimumParameterSzam { get { return 1; } }
        public override int MaximumParameterSzam { get { return 1; } }
    }

    /// <summary>Tetszőleges számú (akár nulla) paraméteres függvény.</summary>
    public abstract class SokParameteresFunkcioToken : FunkcioToken
    {
        protected SokParameteresFunkcioToken(string Nev, int TokenKezdoPozicio) : base(Nev, TokenKezdoPozicio) { }
    }
}
