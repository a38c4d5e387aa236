/*
 * Defines the functions of a payroll expression evaluator. When a token's Erteke is read, it first
 * works out a date window, or a year, from the shared BerKifejezesParameter. It then walks its
 * bracketed arguments, asks that object for the amount of each named item or group over the
 * window, and adds the amounts into one floating-point result. In every summing function, a
 * leading string constant in an Alkalmazasmod-type formula is stored in AlkalmazasmodString
 * instead of being summed. Every other argument must be a variable item or group token that holds
 * a name, and any wrong argument or failed lookup throws KifejezesException. BerSzovegFunkcioToken
 * instead turns a single number into text through SzamToSzoveg.
 */
using System;
using KifejezesKiertekeloLib;

namespace BerKifejezesKiertekelo
{
    //Adott hónap teljes jövedelem
    #region 'OH' függvény - Adott hónap teljes jövedelem
    internal class BerOHFunkcioToken : SokParameteresFunkcioToken
    {
        /// <summary>
        /// The parameter object passed in at construction. It supplies the dates and formula type
        /// and performs the lookups. This token writes AlkalmazasmodString on it, so evaluating the
        /// token changes state that any other holder of the same object also sees.
        /// </summary>
        private BerKifejezesParameter m_BerPar;
        public BerOHFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
            : base(Nev, TokenKezdoPozicio) { m_BerPar = BerPar; }
        /// <summary>
        /// Each read re-evaluates the whole function: it picks the month window, then sums the
        /// lookup result of every name argument over it.
        /// </summary>
        public override Ertek Erteke
        {
            get
            {

                double lErt = 0;
                // Cleared before the arguments are read, so a value left by an earlier evaluation
                // does not carry over when this call has no leading string constant.
                m_BerPar.AlkalmazasmodString = "";
                DateTime ldatTol;
                DateTime ldatIg;
                // In a payroll-calculation formula the window is the whole calendar month of
                // Szamfejtdat. For example, a Szamfejtdat on day 17 of a 30-day month gives day 1
                // to day 30. Other formula types use Datumtol to Datumig as given.
                if (m_BerPar.KepletTipus == (short)KifejParTipus.Szamfejtes)
                {
                    ldatTol = new DateTime(m_BerPar.Szamfejtdat.Year, m_BerPar.Szamfejtdat.Month, 1);
                    // DaysInMonth accounts for month length and leap years, so month 2 ends on day
                    // 29 in a leap year and on day 28 otherwise.
                    ldatIg = new DateTime(m_BerPar.Szamfejtdat.Year, m_BerPar.Szamfejtdat.Month, DateTime.DaysInMonth(m_BerPar.Szamfejtdat.Year, m_BerPar.Szamfejtdat.Month));
                }
                else
                {
                    ldatTol = m_BerPar.Datumtol;
                    ldatIg = m_BerPar.Datumig;
                }
                // Arguments are handled left to right. With no arguments the total stays 0 and 0
                // is returned.
                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    Token t = m_ZarojelezettErtekek.GetErtek(i);
                    // The stored-string case needs all three conditions: position 0, a string
                    // constant and an Alkalmazasmod formula. A constant in any other situation
                    // falls through to the checks below and is rejected.
                    if (i == 0 && t.TokenTipusa == Token.Tipus.Konstans && t.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek && m_BerPar.KepletTipus == (short)KifejParTipus.Alkalmazasmod)
                        m_BerPar.AlkalmazasmodString = t.Erteke.SzovegErtek;
                    else
                    {
                        // The three checks require a variable token of the item or group kind
                        // whose value is a string name. Any other argument aborts the whole
                        // evaluation with the same message, discarding the partial sum.
                        if (t.TokenTipusa != Token.Tipus.Valtozo) throw new KifejezesException(this, "Hibás a paraméter típusa");
                        if (!(t is JogcimToken) && !(t is CsoportToken)) throw new KifejezesException(this, "Hibás a paraméter típusa");
                        Ertek ert = t.Erteke;
                        if (ert.ErtekTipus != Ertek.Tipus.SzovegErtek) throw new KifejezesException(this, "Hibás a paraméter típusa");
                        double adat = 0;
                        string mesd = "";
                        if (t is JogcimToken)
                        {
                            // The lookup returns false on failure and fills mesd with the reason,
                            // which becomes the exception text. On success, adat holds the amount
                            // for the window and is added to the total. The flag combination
                            // (false, true, false) differs from the one DED and DEV pass.
                            if (m_BerPar.JogcimErtek(t.Erteke.SzovegErtek, ldatTol, ldatIg, false, true, false, ref adat, ref mesd, false))
                            lErt += adat;
                            else throw new KifejezesException(this, mesd);
                        }
                        else if (t is CsoportToken)
                        {
                            // Groups go through CsoportErtek with the same window and flags as
                            // items, so a mix of items and groups adds up into one total.
                            if (m_BerPar.CsoportErtek(t.Erteke.SzovegErtek, ldatTol, ldatIg, false, true, false, ref adat, ref mesd, false))
                                lErt += adat;
                            else throw new KifejezesException(this, mesd);
                        }
                    }
                }
                // The total is returned as a floating-point value even when every amount is whole.
                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(lErt));
            }
        }
        /// <summary>
        /// Appends a fixed description of this function to the base subtree text.
        /// </summary>
        public override string ReszfaSzoveg
        {
            get
            {
                return base.ReszfaSzoveg + " - Adott hónap teljes jövedelem függvény hívása ";
            }
        }
    }
    #endregion

    #region 'ONN' függvény - Előző négy negyedév összesen
    /// <summary>
    /// Sums item and group amounts over an interval computed by ElozoNegyNegyedEvIntervall on the
    /// parameter object, instead of a month window. It uses the linked-value lookups
    /// JogcimKapcsErtek and CsoportKapcsErtek.
    /// </summary>
    internal class BerONNFunkcioToken : SokParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;
        public BerONNFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
            : base(Nev, TokenKezdoPozicio) { m_BerPar = BerPar; }
        public override Ertek Erteke
        {
            get
            {

                double lErt = 0;
                m_BerPar.AlkalmazasmodString = "";
                string mesdd = "";
                // ev, ix and it are passed by reference to ElozoNegyNegyedEvIntervall, which may
                // replace them. They start as MinValue, Datumig and Datumtol, so that call
                // receives the current end and start of the period.
                DateTime ev = DateTime.MinValue;
                DateTime ix = m_BerPar.Datumig;
                DateTime it = m_BerPar.Datumtol;
                // If the interval call returns false, the loop is skipped and 0 is returned
                // without throwing. The message written into mesdd is then not used.
                if (m_BerPar.ElozoNegyNegyedEvIntervall(ref ev, ref ix, ref it, ref mesdd))
                    for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                    {
                        Token t = m_ZarojelezettErtekek.GetErtek(i);
                        if (i == 0 && t.TokenTipusa == Token.Tipus.Konstans && t.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek && m_BerPar.KepletTipus == (short)KifejParTipus.Alkalmazasmod)
                            m_BerPar.AlkalmazasmodString = t.Erteke.SzovegErtek;
                        else
                        {
                            if (t.TokenTipusa != Token.Tipus.Valtozo) throw new KifejezesException(this, "Hibás a paraméter típusa");
                            if (!(t is JogcimToken) && !(t is CsoportToken)) throw new KifejezesException(this, "Hibás a paraméter típusa");
                            Ertek ert = t.Erteke;
                            if (ert.ErtekTipus != Ertek.Tipus.SzovegErtek) throw new KifejezesException(this, "Hibás a paraméter típusa");
                            double adat = 0;
                            if (t is JogcimToken)
                            {
                                // it is passed as the start and ix as the end, in that order. The
                                // fourth flag is true here, and the last argument is false.
                                if (m_BerPar.JogcimKapcsErtek(t.Erteke.SzovegErtek, it, ix, true, ref adat, ref mesdd, false))
                                    lErt += adat;
                                else throw new KifejezesException(this, mesdd);

                            }
                            else if (t is CsoportToken)
                            {
                                // Groups use CsoportKapcsErtek with the same interval and flags,
                                // and failures throw with mesdd.
                                if (m_BerPar.CsoportKapcsErtek(t.Erteke.SzovegErtek, it, ix, true, ref adat, ref mesdd, false))
                                    lErt += adat;
                                else throw new KifejezesException(this, mesdd);
                            }
                        }
                    }
                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(lErt));
            }
        }
        public override string ReszfaSzoveg
        {
            get
            {
                return base.ReszfaSzoveg + " - Előző négy negyedév összesen ";
            }
        }
    }
    #endregion
    #region 'NO' függvény - Normativa Összesen Vizsga Hónapjáig
    /// <summary>
    /// Produces a value only in an exam month. The window runs from a fixed start date to the last
    /// day of the month before the exam date. Outside an exam month the function returns 0 without
    /// examining its arguments.
    /// </summary>
    internal class BerNOFunkcioToken : SokParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;
        public BerNOFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
            : base(Nev, TokenKezdoPozicio) { m_BerPar = BerPar; }
        public override Ertek Erteke
        {
            get
            {

                double lErt = 0;
                m_BerPar.AlkalmazasmodString = "";
                string mesdd = "";
                // The fixed start of the window, used whatever the formula type or calculation
                // date.
                DateTime ttol = new DateTime(2021, 1, 1);
                // Only a return value of 1 counts as an exam month. Any other value skips the loop
                // and yields 0, so argument type errors are not reported in that case.
                if (m_BerPar.GetIsVizsgaHonap() == 1)
                {
                    // Value on the nullable exam date throws InvalidOperationException when it is
                    // empty, so GetVizsgaDatum must return a date whenever GetIsVizsgaHonap
                    // returns 1.
                    DateTime igd = m_BerPar.GetVizsgaDatum().Value;
                    // The first day of the exam month minus one day gives the previous month's
                    // last day. An exam on day 12 of month 5 ends the window on the last day of
                    // month 4. An exam in month 1 rolls back to the last day of month 12 of the
                    // year before.
                    DateTime ttoig = new DateTime(igd.Year, igd.Month, 1).AddDays(-1);
                    for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                    {
                        Token t = m_ZarojelezettErtekek.GetErtek(i);
                        if (i == 0 && t.TokenTipusa == Token.Tipus.Konstans && t.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek && m_BerPar.KepletTipus == (short)KifejParTipus.Alkalmazasmod)
                            m_BerPar.AlkalmazasmodString = t.Erteke.SzovegErtek;
                        else
                        {
                            if (t.TokenTipusa != Token.Tipus.Valtozo) throw new KifejezesException(this, "Hibás a paraméter típusa");
                            if (!(t is JogcimToken) && !(t is CsoportToken)) throw new KifejezesException(this, "Hibás a paraméter típusa");
                            Ertek ert = t.Erteke;
                            if (ert.ErtekTipus != Ertek.Tipus.SzovegErtek) throw new KifejezesException(this, "Hibás a paraméter típusa");
                            double adat = 0;
                            if (t is JogcimToken)
                            {
                                // Unlike ONN, the fourth flag is false and the last argument is
                                // true.
                                if (m_BerPar.JogcimKapcsErtek(t.Erteke.SzovegErtek, ttol, ttoig, false, ref adat, ref mesdd, true))
                                    lErt += adat;
                                else throw new KifejezesException(this, mesdd);

                            }
                            else if (t is CsoportToken)
                            {
                                // Groups are looked up over the same fixed window with the same
                                // flags.
                                if (m_BerPar.CsoportKapcsErtek(t.Erteke.SzovegErtek, ttol, ttoig, false, ref adat, ref mesdd, true))
                                    lErt += adat;
                                else throw new KifejezesException(this, mesdd);
                            }
                        }
                    }
                }
                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(lErt));
            }
        }
        public override string ReszfaSzoveg
        {
            get
            {
                return base.ReszfaSzoveg + " - Normativa összesen vizsga hónapjáig ";
            }
        }
    }
    #endregion
    #region 'Szoveg' függvény - Szám szövegként, rendelet alapján
    /// <summary>
    /// Takes one numeric argument and returns the text produced by SzamToSzoveg. It never touches
    /// AlkalmazasmodString.
    /// </summary>
    internal class BerSzovegFunkcioToken : EgyParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;
        public BerSzovegFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
            : base(Nev, TokenKezdoPozicio) { m_BerPar = BerPar; }
        public override Ertek Erteke
        {
            get
            {
                string osszegtext = String.Empty;
                // Only the first bracketed value is read.
                Token tt = m_ZarojelezettErtekek.GetErtek(0);
                int szam = 0;
                Ertek ert = tt.Erteke;
                // Integer and floating-point inputs are both converted to int, and any other type
                // is rejected. Convert.ToInt32 rounds a double to the nearest integer with ties to
                // even: 2.5 gives 2, 3.5 gives 4 and 1234.6 gives 1235. Values outside the int
                // range throw OverflowException.
                if (ert.ErtekTipus == Ertek.Tipus.EgeszErtek)
                    szam = Convert.ToInt32(ert.EgeszErtek);
                else if (ert.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                    szam = Convert.ToInt32(ert.LebegopontosErtek);
                else throw new KifejezesException(this, "Hibás a paraméter típusa");
                osszegtext = m_BerPar.SzamToSzoveg(szam);
                // The result is a string value, unlike every other function in this file, which
                // returns a floating-point value.
                return NodeFeliratCsere(Ertek.UjSzovegErtek(osszegtext));
            }
        }
        public override string ReszfaSzoveg
        {
            get
            {
                return base.ReszfaSzoveg + " - Szám szöveggé alakítása";
            }

        }
    }
    #endregion
    #region 'DED' függvény - Adott hónapban dolgozó eddigi jövedelme (bérkeret időszak, számfejtési hónap)
    /// <summary>
    /// Uses the same window as OH: the full month of Szamfejtdat for payroll formulas, otherwise
    /// Datumtol to Datumig. It calls the lookups with a different flag combination.
    /// </summary>
    internal class BerDEDFunkcioToken : SokParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;
        public BerDEDFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
            : base(Nev, TokenKezdoPozicio) { m_BerPar = BerPar; }
        public override Ertek Erteke
        {
            get
            {

                double lErt = 0;
                m_BerPar.AlkalmazasmodString = "";
                DateTime ldatTol;
                DateTime ldatIg;
                if (m_BerPar.KepletTipus == (short)KifejParTipus.Szamfejtes)
                {
                    ldatTol = new DateTime(m_BerPar.Szamfejtdat.Year, m_BerPar.Szamfejtdat.Month, 1);
                    ldatIg = new DateTime(m_BerPar.Szamfejtdat.Year, m_BerPar.Szamfejtdat.Month, DateTime.DaysInMonth(m_BerPar.Szamfejtdat.Year, m_BerPar.Szamfejtdat.Month));
                }
                else
                {
                    ldatTol = m_BerPar.Datumtol;
                    ldatIg = m_BerPar.Datumig;
                }

                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    Token t = m_ZarojelezettErtekek.GetErtek(i);
                    if (i == 0 && t.TokenTipusa == Token.Tipus.Konstans && t.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek && m_BerPar.KepletTipus == (short)KifejParTipus.Alkalmazasmod)
                        m_BerPar.AlkalmazasmodString = t.Erteke.SzovegErtek;
                    else
                    {
                        if (t.TokenTipusa != Token.Tipus.Valtozo) throw new KifejezesException(this, "Hibás a paraméter típusa");
                        if (!(t is JogcimToken) && !(t is CsoportToken)) throw new KifejezesException(this, "Hibás a paraméter típusa");
                        Ertek ert = t.Erteke;
                        if (ert.ErtekTipus != Ertek.Tipus.SzovegErtek) throw new KifejezesException(this, "Hibás a paraméter típusa");
                        double adat = 0;
                        string mesd = "";
                        if (t is JogcimToken)
                        {
                            // The flags are (true, false, false): the first flag is set where OH
                            // sets the second. DEV passes the same combination over a year-to-date
                            // window.
                            if (m_BerPar.JogcimErtek(t.Erteke.SzovegErtek, ldatTol, ldatIg, true, false, false, ref adat, ref mesd, false))
                            lErt += adat;
                            else throw new KifejezesException(this, mesd);
                        }
                        else if (t is CsoportToken)
                        {
                            // Groups use CsoportErtek with the same window and flags.
                            if (m_BerPar.CsoportErtek(t.Erteke.SzovegErtek, ldatTol, ldatIg, true, false, false, ref adat, ref mesd, false))
                                lErt += adat;
                            else throw new KifejezesException(this, mesd);
                        }
                    }
                }

                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(lErt));
            }
        }
        public override string ReszfaSzoveg
        {
            get
            {
                return base.ReszfaSzoveg + " - Adott hónapban dolgozó eddigi jövedelme  függvény hívása ";
            }
        }
    }
    #endregion
    #region 'DEV' függvény - Adott Évben Dolgozó Eddigi Jövedelme (bérkeret időszak, számfejtési hónap)
    /// <summary>
    /// Sums over a year-to-date window that starts on day 1 of month 1 of Szamfejtdat's year.
    /// </summary>
    internal class BerDEVFunkcioToken : SokParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;
        public BerDEVFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
            : base(Nev, TokenKezdoPozicio) { m_BerPar = BerPar; }
        public override Ertek Erteke
        {
            get
            {
                double lErt = 0;
                m_BerPar.AlkalmazasmodString = "";
                DateTime ldatTol;
                DateTime ldatIg;
                // Both branches start on day 1 of month 1 of Szamfejtdat's year, even for
                // non-payroll formulas; only the end differs. For a payroll formula with
                // Szamfejtdat in month 4, the window runs from month 1 day 1 to the last day of
                // month 4. Otherwise it ends at Datumig.
                if (m_BerPar.KepletTipus == (short)KifejParTipus.Szamfejtes)
                {
                    ldatTol = new DateTime(m_BerPar.Szamfejtdat.Year, 1, 1);
                    ldatIg = new DateTime(m_BerPar.Szamfejtdat.Year, m_BerPar.Szamfejtdat.Month, DateTime.DaysInMonth(m_BerPar.Szamfejtdat.Year, m_BerPar.Szamfejtdat.Month));
                }
                else
                {
                    ldatTol = new DateTime(m_BerPar.Szamfejtdat.Year, 1, 1);
                    ldatIg = m_BerPar.Datumig;
                }

                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {

                    Token t = m_ZarojelezettErtekek.GetErtek(i);
                    if (i == 0 && t.TokenTipusa == Token.Tipus.Konstans && t.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek && m_BerPar.KepletTipus == (short)KifejParTipus.Alkalmazasmod)
                        m_BerPar.AlkalmazasmodString = t.Erteke.SzovegErtek;
                    else
                    {
                        if (t.TokenTipusa != Token.Tipus.Valtozo) throw new KifejezesException(this, "Hibás a paraméter típusa");
                        if (!(t is JogcimToken) && !(t is CsoportToken)) throw new KifejezesException(this, "Hibás a paraméter típusa");
                        Ertek ert = t.Erteke;
                        if (ert.ErtekTipus != Ertek.Tipus.SzovegErtek) throw new KifejezesException(this, "Hibás a paraméter típusa");
                        double adat = 0;
                        string mesd = "";
                        if (t is JogcimToken)
                        {
                            // Same flags as DED, so DEV and DED differ only in the window start.
                            if (m_BerPar.JogcimErtek(t.Erteke.SzovegErtek, ldatTol, ldatIg, true, false, false, ref adat, ref mesd, false))
                                lErt += adat;
                            else throw new KifejezesException(this, mesd);
                        }
                        else if (t is CsoportToken)
                        {
                            if (m_BerPar.CsoportErtek(t.Erteke.SzovegErtek, ldatTol, ldatIg, true, false, false, ref adat, ref mesd, false))
                                lErt += adat;
                                else throw new KifejezesException(this, mesd);
                        }

                    }
                }

                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(lErt));
            }
        }
        public override string ReszfaSzoveg
        {
            get
            {
                return base.ReszfaSzoveg + " - Adott évben dolgozó eddigi jövedelme  függvény hívása ";
            }
        }
    }
    #endregion
    #region 'SzË' függvény - Számfejtés előkészítés
    /// <summary>
    /// Sums preparation amounts that SzamfejtesElokeszitesErtek looks up by a year number rather
    /// than a date range. Only item tokens are accepted.
    /// </summary>
    internal class BerSzeFunkcioToken : SokParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;
        public BerSzeFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
            : base(Nev, TokenKezdoPozicio) { m_BerPar = BerPar; }
        public override Ertek Erteke
        {
            get
            {

                double lErt = 0;
                m_BerPar.AlkalmazasmodString = "";
                int ev;

                // The year comes from Szamfejtdat for payroll formulas and from Datumig otherwise.
                // Datumtol plays no part.
                if (m_BerPar.KepletTipus == (short)KifejParTipus.Szamfejtes)
                {
                    ev = m_BerPar.Szamfejtdat.Year;
                }
                else
                {
                    ev = m_BerPar.Datumig.Year;
                }

                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    Token t = m_ZarojelezettErtekek.GetErtek(i);
                    if (i == 0 && t.TokenTipusa == Token.Tipus.Konstans && t.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek && m_BerPar.KepletTipus == (short)KifejParTipus.Alkalmazasmod)
                        m_BerPar.AlkalmazasmodString = t.Erteke.SzovegErtek;
                    else
                    {
                        if (t.TokenTipusa != Token.Tipus.Valtozo) throw new KifejezesException(this, "Hibás a paraméter típusa");
                        // Unlike most functions here, a CsoportToken argument throws as well.
                        if (!(t is JogcimToken)) throw new KifejezesException(this, "Hibás a paraméter típusa");
                        Ertek ert = t.Erteke;
                        if (ert.ErtekTipus != Ertek.Tipus.SzovegErtek) throw new KifejezesException(this, "Hibás a paraméter típusa");
                        double adat = 0;
                        string mesd = "";
                        if (t is JogcimToken)
                        {
                            // The single false flag and the year are passed for every item. A
                            // false return throws with the message left in mesd.
                            if (m_BerPar.SzamfejtesElokeszitesErtek(t.Erteke.SzovegErtek, ev, false, ref adat, ref mesd))
                                lErt += adat;
                            else throw new KifejezesException(this, mesd);

                        }
                    }
                }

                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(lErt));
            }
        }
        public override string ReszfaSzoveg
        {
            get
            {
                return base.ReszfaSzoveg + " - Számfejtés előkészítés adat függvény hívása ";
            }
        }
    }
    #endregion
    #region 'KE' függvény - Időkeretes Érték az aktuális időszakot megelőzően
    /// <summary>
    /// The window runs from GetKeretkezd() to Szamfejtdat for every formula type, so Datumtol and
    /// Datumig are ignored.
    /// </summary>
    internal class BerKoFunkcioToken : SokParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;
        public BerKoFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
            : base(Nev, TokenKezdoPozicio) { m_BerPar = BerPar; }
        public override Ertek Erteke
        {
            get
            {

                double lErt = 0;
                m_BerPar.AlkalmazasmodString = "";

                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    Token t = m_ZarojelezettErtekek.GetErtek(i);
                    if (i == 0 && t.TokenTipusa == Token.Tipus.Konstans && t.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek && m_BerPar.KepletTipus == (short)KifejParTipus.Alkalmazasmod)
                        m_BerPar.AlkalmazasmodString = t.Erteke.SzovegErtek;
                    else
                    {
                        if (t.TokenTipusa != Token.Tipus.Valtozo) throw new KifejezesException(this, "Hibás a paraméter típusa");
                        if (!(t is JogcimToken) && !(t is CsoportToken)) throw new KifejezesException(this, "Hibás a paraméter típusa");
                        Ertek ert = t.Erteke;
                        if (ert.ErtekTipus != Ertek.Tipus.SzovegErtek) throw new KifejezesException(this, "Hibás a paraméter típusa");
                        double adat = 0;
                        string mesd = "";
                        if (t is JogcimToken)
                        {
                            // GetKeretkezd() is called again for every argument. All three flags
                            // are false, unlike OH, DED and DEV.
                            if (m_BerPar.JogcimErtek(t.Erteke.SzovegErtek, m_BerPar.GetKeretkezd(), m_BerPar.Szamfejtdat, false, false, false, ref adat, ref mesd, false))
                                lErt += adat;
                            else throw new KifejezesException(this, mesd);
                        }
                        else if (t is CsoportToken)
                        {
                            // Groups use the same window and flags as items.
                            if (m_BerPar.CsoportErtek(t.Erteke.SzovegErtek, m_BerPar.GetKeretkezd(), m_BerPar.Szamfejtdat, false, false, false, ref adat, ref mesd, false))
                                lErt += adat;
                            else throw new KifejezesException(this, mesd);
                        }

                    }
                }

                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(lErt));
            }
        }
        public override string ReszfaSzoveg
        {
            get
            {
                return base.ReszfaSzoveg + " - Időkeretes érték az aktuális időszakot megelőzően ";
            }
        }
    }
    #endregion
    #region 'Hozott' függvény - Hozott Érték
    /// <summary>
    /// Sums brought-forward amounts from HozottErtek. Only item tokens are accepted as name
    /// arguments.
    /// </summary>
    internal class BerHFunkcioToken : SokParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;
        public BerHFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
            : base(Nev, TokenKezdoPozicio) { m_BerPar = BerPar; }
        public override Ertek Erteke
        {
            get
            {

                double lErt = 0;
                m_BerPar.AlkalmazasmodString = "";
                DateTime ldatTol;
                DateTime ldatIg;
                // For payroll formulas the window ends on Szamfejtdat itself, not at the month
                // end. A Szamfejtdat on day 17 gives day 1 to day 17. Other formula types use
                // Datumtol to Datumig.
                if (m_BerPar.KepletTipus == (short)KifejParTipus.Szamfejtes)
                {
                    ldatTol = new DateTime(m_BerPar.Szamfejtdat.Year, m_BerPar.Szamfejtdat.Month, 1);
                    ldatIg = m_BerPar.Szamfejtdat;
                }
                else
                {
                    ldatTol = m_BerPar.Datumtol;
                    ldatIg = m_BerPar.Datumig;
                }
                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    Token t = m_ZarojelezettErtekek.GetErtek(i);
                    if (i == 0 && t.TokenTipusa == Token.Tipus.Konstans && t.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek && m_BerPar.KepletTipus == (short)KifejParTipus.Alkalmazasmod)
                        m_BerPar.AlkalmazasmodString = t.Erteke.SzovegErtek;
                    else
                    {
                        if (t.TokenTipusa != Token.Tipus.Valtozo) throw new KifejezesException(this, "Hibás a paraméter típusa");
                        // Group tokens are rejected here, as in SzË.
                        if (!(t is JogcimToken)) throw new KifejezesException(this, "Hibás a paraméter típusa");
                        Ertek ert = t.Erteke;
                        if (ert.ErtekTipus != Ertek.Tipus.SzovegErtek) throw new KifejezesException(this, "Hibás a paraméter típusa");
                        double adat = 0;
                        string mesd = "";
                        if (t is JogcimToken)
                        {
                            // HozottErtek takes two flags, both false here, and no trailing flag.
                            if (m_BerPar.HozottErtek(t.Erteke.SzovegErtek, ldatTol, ldatIg, false, false, ref adat, ref mesd))
                            lErt += adat;
                            else throw new KifejezesException(this, mesd);
                        }
                    }
                }
                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(lErt));
            }
        }
        public override string ReszfaSzoveg
        {
            get
            {
                return base.ReszfaSzoveg + " - Hozott adat függvény hívása";
            }
        }
    }
    #endregion
    #region 'OT' függvény - Törthavi összesen
    /// <summary>
    /// Computes a partial-month total from the month in which the employee assignment's exit date
    /// falls. The function throws when no specific assignment is set.
    /// </summary>
    internal class BerOTFunkcioToken : SokParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;
        public BerOTFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar)
            : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }
        public override Ertek Erteke
        {
            get
            {
                double lErt = 0;
                // A DolgAlkId of 0 means no specific assignment, and the else branch throws.
                if (m_BerPar.DolgAlkId != 0)
                {
                    DateTime? ltolIg = m_BerPar.GetKilepDat();
                    // With no exit date, 0 is returned. This happens before AlkalmazasmodString is
                    // reset, so its earlier value remains.
                    if (!ltolIg.HasValue) return NodeFeliratCsere(Ertek.UjLebegopontosErtek(lErt));
                    // An exit on the last day of its month counts as a full month and returns 0,
                    // likewise without resetting AlkalmazasmodString.
                    if (ltolIg == new DateTime(ltolIg.Value.Year, ltolIg.Value.Month, DateTime.DaysInMonth(ltolIg.Value.Year, ltolIg.Value.Month))) return NodeFeliratCsere(Ertek.UjLebegopontosErtek(lErt));
                    m_BerPar.AlkalmazasmodString = "";
                    // The window starts on the first of the exit month and ends the day before
                    // that month's last day, not on the exit date. For an exit on day 10 of a
                    // 31-day month, it covers day 1 to day 30.
                    DateTime ttol = new DateTime(ltolIg.Value.Year, ltolIg.Value.Month, 1);
                    DateTime ttoig = new DateTime(ltolIg.Value.Year, ltolIg.Value.Month, DateTime.DaysInMonth(ltolIg.Value.Year, ltolIg.Value.Month)).AddDays(-1);
                    for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                    {
                        Token t = m_ZarojelezettErtekek.GetErtek(i);
                        if (i == 0 && t.TokenTipusa == Token.Tipus.Konstans && t.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek && m_BerPar.KepletTipus == (short)KifejParTipus.Alkalmazasmod)
                            m_BerPar.AlkalmazasmodString = t.Erteke.SzovegErtek;
                        else
                        {
                            if (t.TokenTipusa != Token.Tipus.Valtozo) throw new KifejezesException(this, "Hibás a paraméter típusa");
                            if (!(t is JogcimToken) && !(t is CsoportToken)) throw new KifejezesException(this, "Hibás a paraméter típusa");
                            Ertek ert = t.Erteke;
                            if (ert.ErtekTipus != Ertek.Tipus.SzovegErtek) throw new KifejezesException(this, "Hibás a paraméter típusa");
                            double adat = 0;
                            string mesd = "";
                            if (t is JogcimToken)
                            {
                                // Uses the same flag combination as OH over this window.
                                if (m_BerPar.JogcimErtek(t.Erteke.SzovegErtek, ttol, ttoig, false, true, false, ref adat, ref mesd, false))
                                lErt += adat;
                                else throw new KifejezesException(this, mesd);
                            }
                            else if (t is CsoportToken)
                            {
                                if (m_BerPar.CsoportErtek(t.Erteke.SzovegErtek, ttol, ttoig, false, true, false, ref adat, ref mesd, false))
                                    lErt += adat;
                                else throw new KifejezesException(this, mesd);
                            }


                        }
                    }
                    // The loop's total is returned here; the else branch below runs only when
                    // DolgAlkId is 0.
                    return NodeFeliratCsere(Ertek.UjLebegopontosErtek(lErt));

                }
                else throw new KifejezesException(this, "Az OT függvény csak konkrét dolgozó alkalmazás módra használható");
            }
        }
        /// <summary>
        /// Appends the partial-month description to the base subtree text.
        /// </summary>
        public override string ReszfaSzoveg
        {
            get
            {
                return base.ReszfaSzoveg + " - Törthavi összesen függvény hívása ";
            }
        }
    }
    #endregion
}
