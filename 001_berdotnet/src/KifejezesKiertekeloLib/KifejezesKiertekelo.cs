using System;
using System.Collections.Generic;
using System.Globalization;

namespace KifejezesKiertekeloLib
{
    /// <summary>
    /// Kifejezés elemző és kiértékelő.
    /// Használat: Kifejezes = "..."; SzintaktikaEllenorzes() (csak elemzés) vagy Kiertekeles()
    /// (elemzés és kiértékelés, hiba esetén null). Hiba esetén a Hibauzenet mondja meg az okát;
    /// a felépített fa gyökere a KifejezesfaGyokere.
    ///
    /// A kifejezés nyelve:
    /// - számok: 12, 12.5 (tizedespont; a vessző paraméter-elválasztó);
    ///   szövegek: 'szöveg' vagy "szöveg";
    /// - műveletek, gyengébbtől az erősebb felé: |  &amp;  (= &lt;&gt; &lt; &gt; &lt;= &gt;=)  (+ -)  (* /);
    ///   előjel: - +, tagadás: !; zárójelezés: ( );
    /// - függvényhívás: NEV(param1;param2;...) - a paraméterek elválasztója a ';' (vagy ',');
    /// - minden más (nevek, [jogcím], &lt;csoport&gt;, {feltétel}...) a regisztrált
    ///   értelmezőkön (ITokenErtelmezo) múlik.
    /// </summary>
    public class KifejezesKiertekelo
    {
        private readonly List<ITokenErtelmezo> m_Ertelmezok = new List<ITokenErtelmezo>();
        private string m_Kifejezes = "";
        private string m_Hibauzenet = "";
        private Token m_Gyoker = null;
        private bool m_Elemezve = false;

        // az elemzés állapota
        private int m_Pozicio;

        /// <summary>
        /// AlapFuggvenyekkel: a HA, MIN, MAX, SUM, ABS, KEREK alapfüggvények értelmezőjét is
        /// regisztrálja.
        /// </summary>
        public KifejezesKiertekelo(bool AlapFuggvenyekkel)
        {
            if (AlapFuggvenyekkel)
                m_Ertelmezok.Add(new AlapFuggvenyErtelmezo());
        }

        /// <summary>
        /// Új token értelmező felvétele. A nagyobb Prioritas-ú értelmező próbálkozik előbb,
        /// egyenlőknél a korábban regisztrált.
        /// </summary>
        public void ErtelmezoRegisztralas(ITokenErtelmezo Ertelmezo)
        {
            int i = 0;
            while (i < m_Ertelmezok.Count && m_Ertelmezok[i].Prioritas >= Ertelmezo.Prioritas)
                i++;
            m_Ertelmezok.Insert(i, Ertelmezo);
            m_Elemezve = false;
        }

        /// <summary>
        /// A kiértékelendő kifejezés szövege; beállítása a korábbi elemzést érvényteleníti.
        /// </summary>
        public string Kifejezes
        {
            get { return m_Kifejezes; }
            set
            {
                m_Kifejezes = value ?? "";
                m_Elemezve = false;
                m_Gyoker = null;
            }
        }

        /// <summary>
        /// Az utolsó elemzés vagy kiértékelés hibája (üres, ha nem volt hiba).
        /// </summary>
        public string Hibauzenet { get { return m_Hibauzenet; } }

        /// <summary>
        /// Az utolsó sikeres elemzés kifejezésfájának gyökere.
        /// </summary>
        public Token KifejezesfaGyokere { get { return m_Gyoker; } }

        /// <summary>
        /// Elemzi a kifejezést; true, ha szintaktikailag helyes (ekkor a fa a
        /// KifejezesfaGyokere-ben), különben false és a Hibauzenet mondja meg a hibát.
        /// </summary>
        public bool SzintaktikaEllenorzes()
        {
            m_Hibauzenet = "";
            if (m_Elemezve && m_Gyoker != null)
                return true;
            try
            {
                m_Gyoker = Elemez(m_Kifejezes);
                m_Elemezve = true;
                return true;
            }
            catch (KifejezesException ex)
            {
                m_Gyoker = null;
                m_Elemezve = false;
                m_Hibauzenet = ex.TeljesUzenet;
                return false;
            }
        }

        /// <summary>
        /// Elemzi és kiértékeli a kifejezést; hiba esetén null, és a Hibauzenet mondja meg a hibát.
        /// </summary>
        public Ertek Kiertekeles()
        {
            if (!SzintaktikaEllenorzes())
                return null;
            try
            {
                return m_Gyoker.Erteke;
            }
            catch (KifejezesException ex)
            {
                m_Hibauzenet = ex.TeljesUzenet;
                return null;
            }
        }

        #region Elemzés

        private Token Elemez(string kif)
        {
            m_Pozicio = 0;
            SzokozAtlep(kif);
            if (m_Pozicio >= kif.Length)
                throw new KifejezesException(null, "Üres a kifejezés");
            Token gyoker = KifejezesElemez(kif, 1);
            SzokozAtlep(kif);
            if (m_Pozicio < kif.Length)
            {
                if (kif[m_Pozicio] == ')')
                    throw new KifejezesException(null, HelyUzenet("Nyitó zárójel nélküli záró zárójel", m_Pozicio));
                throw new KifejezesException(null, HelyUzenet("Hiányzó művelet", m_Pozicio));
            }
            return gyoker;
        }

        /// <summary>
        /// Precedencia szerinti elemzés: legalább MinPrioritas erősségű műveletekig olvas.
        /// </summary>
        private Token KifejezesElemez(string kif, int MinPrioritas)
        {
            Token bal = UnarisElemez(kif);
            for (;;)
            {
                SzokozAtlep(kif);
                if (m_Pozicio >= kif.Length)
                    break;
                char c = kif[m_Pozicio];
                if (c == ')' || c == ';' || c == ',')
                    break;
                int kezd = m_Pozicio;
                string muvelet = MuveletOlvas(kif);
                if (muvelet == null)
                    throw new KifejezesException(null, HelyUzenet("Hiányzó művelet", m_Pozicio));
                int prior = MuveletToken.MuveletPrioritas(muvelet);
                if (prior < MinPrioritas)
                {
                    m_Pozicio = kezd;
                    break;
                }
                MuveletToken mt = new MuveletToken(muvelet, kezd);
                Token jobb = KifejezesElemez(kif, prior + 1);
                mt.OperandusokBeallit(bal, jobb);
                mt.ReszfaBeallit(kif, bal.ReszfaKezdet, jobb.ReszfaVeg);
                bal = mt;
            }
            return bal;
        }

        private string MuveletOlvas(string kif)
        {
            char c = kif[m_Pozicio];
            char k = m_Pozicio + 1 < kif.Length ? kif[m_Pozicio + 1] : '\0';
            if ((c == '<' && (k == '>' || k == '=')) || (c == '>' && k == '='))
            {
                m_Pozicio += 2;
                return new string(new char[] { c, k });
            }
            if ("+-*/=<>&|".IndexOf(c) >= 0)
            {
                m_Pozicio++;
                return c.ToString();
            }
            return null;
        }

        private Token UnarisElemez(string kif)
        {
            SzokozAtlep(kif);
            if (m_Pozicio >= kif.Length)
                throw new KifejezesException(null, "Hiányzó operandus a kifejezés végén");
            char c = kif[m_Pozicio];
            int kezd = m_Pozicio;
            if (c == '-' || c == '+' || c == '!')
            {
                m_Pozicio++;
                ElojelToken et = new ElojelToken(c.ToString(), kezd);
                Token op = UnarisElemez(kif);
                et.OperandusBeallit(op);
                et.ReszfaBeallit(kif, kezd, op.ReszfaVeg);
                return et;
            }
            if (c == '(')
            {
                m_Pozicio++;
                ZarojelToken zt = new ZarojelToken(kezd);
                Token belso = KifejezesElemez(kif, 1);
                SzokozAtlep(kif);
                if (m_Pozicio >= kif.Length || kif[m_Pozicio] != ')')
                    throw new KifejezesException(null, HelyUzenet("Hiányzik a záró zárójel", m_Pozicio));
                m_Pozicio++;
                zt.BelsoBeallit(belso);
                zt.ReszfaBeallit(kif, kezd, m_Pozicio);
                return zt;
            }
            return OperandusElemez(kif);
        }

        private Token OperandusElemez(string kif)
        {
            int kezd = m_Pozicio;
            char c = kif[m_Pozicio];
            Token t = null;

            if (Char.IsDigit(c) || (c == '.' && m_Pozicio + 1 < kif.Length && Char.IsDigit(kif[m_Pozicio + 1])))
                t = SzamOlvas(kif);
            else if (c == '\'' || c == '"')
                t = SzovegOlvas(kif);
            else
            {
                foreach (ITokenErtelmezo e in m_Ertelmezok)
                {
                    int poz = m_Pozicio;
                    t = e.Ertelmezes(kif, ref poz, true);
                    if (t != null)
                    {
                        m_Pozicio = poz;
                        break;
                    }
                }
                if (t == null)
                {
                    if (NevAlapuTokenErtelmezo.NevKezdet(c))
                    {
                        string nev = kif.Substring(kezd, NevAlapuTokenErtelmezo.NevVege(kif, kezd) - kezd);
                        throw new KifejezesException(null, HelyUzenet("Ismeretlen név: " + nev, kezd));
                    }
                    if (c == ')' || c == ';' || c == ',')
                        throw new KifejezesException(null, HelyUzenet("Hiányzó operandus", kezd));
                    throw new KifejezesException(null, HelyUzenet("Értelmezhetetlen karakter: " + c, kezd));
                }
            }

            FunkcioToken ft = t as FunkcioToken;
            if (ft != null)
            {
                SzokozAtlep(kif);
                if (m_Pozicio >= kif.Length || kif[m_Pozicio] != '(')
                    throw new KifejezesException(ft, "Hiányzik a függvény paramétereinek nyitó zárójele");
                m_Pozicio++;
                SzokozAtlep(kif);
                if (m_Pozicio < kif.Length && kif[m_Pozicio] == ')')
                    m_Pozicio++;
                else
                {
                    for (;;)
                    {
                        Token p = KifejezesElemez(kif, 1);
                        ft.ParameterHozzaad(p);
                        SzokozAtlep(kif);
                        if (m_Pozicio >= kif.Length)
                            throw new KifejezesException(ft, "Hiányzik a függvény paramétereinek záró zárójele");
                        char z = kif[m_Pozicio];
                        m_Pozicio++;
                        if (z == ')')
                            break;
                        if (z != ';' && z != ',')
                            throw new KifejezesException(null, HelyUzenet("Hibás paraméter elválasztó", m_Pozicio - 1));
                    }
                }
                if (ft.ParameterekSzama < ft.MinimumParameterSzam)
                    throw new KifejezesException(ft, "Kevés a függvény paramétere");
                if (ft.ParameterekSzama > ft.MaximumParameterSzam)
                    throw new KifejezesException(ft, "Túl sok a függvény paramétere");
            }
            t.ReszfaBeallit(kif, kezd, m_Pozicio);
            return t;
        }

        private Token SzamOlvas(string kif)
        {
            int kezd = m_Pozicio;
            int i = m_Pozicio;
            bool tort = false;
            while (i < kif.Length)
            {
                char c = kif[i];
                if (Char.IsDigit(c))
                    i++;
                else if (!tort && c == '.' && i + 1 < kif.Length && Char.IsDigit(kif[i + 1]))
                {
                    tort = true;
                    i++;
                }
                else
                    break;
            }
            string szoveg = kif.Substring(kezd, i - kezd);
            m_Pozicio = i;
            Ertek e;
            int egesz;
            if (!tort && Int32.TryParse(szoveg, NumberStyles.None, CultureInfo.InvariantCulture, out egesz))
                e = Ertek.UjEgeszErtek(egesz);
            else
                e = Ertek.UjLebegopontosErtek(Double.Parse(szoveg, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture));
            return new ErtekToken(szoveg, kezd, e);
        }

        private Token SzovegOlvas(string kif)
        {
            int kezd = m_Pozicio;
            char jel = kif[kezd];
            int vege = kif.IndexOf(jel, kezd + 1);
            if (vege < 0)
                throw new KifejezesException(null, HelyUzenet("Hiányzik a szöveg záró " + jel + " jele", kezd));
            m_Pozicio = vege + 1;
            return new StringToken(kif.Substring(kezd, vege - kezd + 1), kezd, kif.Substring(kezd + 1, vege - kezd - 1));
        }

        private void SzokozAtlep(string kif)
        {
            while (m_Pozicio < kif.Length && Char.IsWhiteSpace(kif[m_Pozicio]))
                m_Pozicio++;
        }

        private static string HelyUzenet(string Uzenet, int Pozicio)
        {
            return String.Format("{0} a(z) {1}. pozíción", Uzenet, Pozicio + 1);
        }

        #endregion
    }
}
