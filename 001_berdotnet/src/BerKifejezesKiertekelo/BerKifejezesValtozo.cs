/*
 * Function tokens for the payroll expression evaluator. Each class overrides Erteke to compute a
 * floating-point value from its bracketed parameters and from the shared BerKifejezesParameter it
 * receives at construction, and overrides ReszfaSzoveg to append a description to the base subtree
 * text. Most multi-parameter tokens follow one pattern. They clear AlkalmazasmodString, optionally
 * copy a leading string constant into it, then require every other parameter to be a JogcimToken
 * with a text value and add up what a BerKifejezesParameter query returns for it. Any validation
 * failure, or a false return from a query, is raised as a KifejezesException carrying this token
 * and a message. Several tokens also restrict themselves by KepletTipus and by a fixed cutoff on a
 * start date.
 */
using System;
using KifejezesKiertekeloLib;

namespace BerKifejezesKiertekelo
{
    
    /// <summary>
    /// Sums, for each jogcím parameter, the value JogcimAlapErtekOVOK returns for the span from the
    /// first day of Datumtol's year to the day before Datumtol. Groups and non-variable parameters
    /// are rejected.
    /// </summary>
    internal class BerAOKFunkcioToken : SokParameteresFunkcioToken
    {
        /// <summary>
        /// Shared evaluation context; evaluation writes AlkalmazasmodString into it, so reading
        /// Erteke has side effects on this object.
        /// </summary>
        BerKifejezesParameter      m_BerPar;
        public BerAOKFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }
        /// <summary>
        /// Nothing is cached, so every read of Erteke recomputes the sum and rewrites
        /// AlkalmazasmodString.
        /// </summary>
        public override Ertek Erteke
        {
            get
            {
                double eredmeny = 0;

                // Cleared on every evaluation so that a string set by an earlier call on the
                // shared context does not carry over when this call has no leading string
                // constant.
                m_BerPar.AlkalmazasmodString = "";

                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    Token      aktPar = m_ZarojelezettErtekek.GetErtek(i);

                    // Only position 0 may be a string constant, and only when KepletTipus is 1;
                    // otherwise such a constant falls to the else branch and fails the Valtozo
                    // check. Because i runs upward, the string is set before any jogcím is summed.
                    if (i == 0 && aktPar.TokenTipusa == Token.Tipus.Konstans && aktPar.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek && m_BerPar.KepletTipus == 1)
                    {
                        // Ez az 1. paraméter
                        m_BerPar.AlkalmazasmodString = aktPar.Erteke.SzovegErtek;
                    }
                    else
                    {
                        // Every remaining parameter must be a variable token; constants and nested
                        // expressions stop evaluation here.
                        if (aktPar.TokenTipusa != Token.Tipus.Valtozo) throw new KifejezesException(this, "Hibás a paraméter típusa");

                        // Both JogcimToken and CsoportToken pass this test, so a group reaches the
                        // branch below and gets its own, more specific message.
                        if (!(aktPar is JogcimToken) && !(aktPar is CsoportToken)) throw new KifejezesException(this, "Hibás a paraméter típusa");

                        Ertek      JcErtek = aktPar.Erteke;
                        // The variable's value must be text, because that text is what is passed
                        // to the query.
                        if (JcErtek.ErtekTipus != Ertek.Tipus.SzovegErtek) throw new KifejezesException(this, "Hibás a paraméter típusa");

                        if (aktPar is JogcimToken)
                        {
                            // Range example: if Datumtol is the 60th day of its year, the query
                            // covers days 1 to 59 of that year. If Datumtol is the first day of a
                            // year, the end date is the last day of the previous year, earlier
                            // than the start.
                            double        ret = 0;
                            // ret receives the amount and hiba the error text through ref. A false
                            // return turns hiba into the exception message, so a single failing
                            // jogcím aborts the whole evaluation and no partial sum is returned.
                            string        hiba = "";

                            // Az alap összesen változata
                            if (m_BerPar.JogcimAlapErtekOVOK(aktPar.Erteke.SzovegErtek, new DateTime(m_BerPar.Datumtol.Year, 1, 1), m_BerPar.Datumtol.AddDays(-1), ref ret, ref hiba))
                                eredmeny += ret;
                            else
                                throw new KifejezesException(this, hiba);
                        }
                        else if (aktPar is CsoportToken)
                        {
                            // A group passed the type checks above but is refused here, because
                            // this function sums jogcím values only.
                            throw new KifejezesException(this, "A függvény csak jogcímekre van értelmezve");
                        }

                    }
                }

                // With no parameters, or only the leading string, the loop adds nothing and the
                // result is 0.0.
                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(eredmeny));
            }
        }
        /// <summary>
        /// Appends this function's description to the base subtree text.
        /// </summary>
        public override string ReszfaSzoveg
        {
            get { return base.ReszfaSzoveg + " - Alap összesen függvény év elejétől intervallum kezdetéig hívása "; }
        }
    }

    /// <summary>
    /// Sums, for each jogcím parameter, what JogcimSzochoErtek returns over Datumtol to Datumig.
    /// Unlike BerAOKFunkcioToken, it refuses KepletTipus 0 and start dates past the fixed cutoff,
    /// and it accepts the leading string constant when KepletTipus is 1 or 2.
    /// </summary>
    internal class BerSOFunkcioToken : SokParameteresFunkcioToken
    {
        BerKifejezesParameter      m_BerPar;
        public BerSOFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }
        public override Ertek Erteke
        {
            get
            {
                double eredmeny = 0;

                m_BerPar.AlkalmazasmodString = "";

                // Checked before any parameter is read, so with KepletTipus 0 even malformed
                // parameters produce this message.
                if (m_BerPar.KepletTipus == 0)
                {
                    throw new KifejezesException(this, "Ez a függvény a számfejtésből nem hívható!");
                }

                // Read once, so every jogcím in the loop uses the same interval.
                DateTime      dt = m_BerPar.Datumtol;
                DateTime      df = m_BerPar.Datumig;

                // The cutoff compares Datumtol only; a Datumig beyond it is not checked here.
                if (dt >= new DateTime(2020, 1, 1)) // Csak a 2019. évi BÉR-re értelmezett
                {
                    throw new KifejezesException(this, "A függvény csak 2019-ben használható");
                }
                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    Token      aktPar = m_ZarojelezettErtekek.GetErtek(i);

                    // KepletTipus 1 and 2 both allow the leading string; with any other value, a
                    // leading string constant fails the Valtozo check.
                    if (i == 0 && aktPar.TokenTipusa == Token.Tipus.Konstans && aktPar.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek && (m_BerPar.KepletTipus == 1 || m_BerPar.KepletTipus == 2))
                    {
                        // Ez az 1. paraméter
                        m_BerPar.AlkalmazasmodString = aktPar.Erteke.SzovegErtek;
                    }
                    else
                    {
                        if (aktPar.TokenTipusa != Token.Tipus.Valtozo) throw new KifejezesException(this, "Hibás a paraméter típusa");

                        if (!(aktPar is JogcimToken) && !(aktPar is CsoportToken)) throw new KifejezesException(this, "Hibás a paraméter típusa");

                        Ertek      JcErtek = aktPar.Erteke;
                        if (JcErtek.ErtekTipus != Ertek.Tipus.SzovegErtek) throw new KifejezesException(this, "Hibás a paraméter típusa");

                        if (aktPar is JogcimToken)
                        {
                            // The flags false, true, false and the same dt and df are passed on
                            // every call, so the result is a plain sum over the jogcím parameters.
                            double        ret = 0;
                            string        hiba = "";

                            // A szochoalap összesen változata
                            if (m_BerPar.JogcimSzochoErtek(aktPar.Erteke.SzovegErtek, dt, df, false, true, false, ref ret, ref hiba))
                                eredmeny += ret;
                            else
                                throw new KifejezesException(this, hiba);
                        }
                        else if (aktPar is CsoportToken)
                        {
                            throw new KifejezesException(this, "A függvény csak jogcímekre van értelmezve");
                        }
                    }
                }

                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(eredmeny));
            }
        }
        public override string ReszfaSzoveg
        {
            get { return base.ReszfaSzoveg + " - szocho összesen függvény hívása"; }
        }
    }

    /// <summary>
    /// Same structure as BerSOFunkcioToken, including its KepletTipus and cutoff checks, but each
    /// jogcím is summed through JogcimKIVAErtek over Datumtol to Datumig.
    /// </summary>
    internal class BerWFunkcioToken : SokParameteresFunkcioToken
    {
        BerKifejezesParameter      m_BerPar;
        public BerWFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }
        public override Ertek Erteke
        {
            get
            {
                double eredmeny = 0;

                m_BerPar.AlkalmazasmodString = "";

                if (m_BerPar.KepletTipus == 0)
                {
                    throw new KifejezesException(this, "Ez a függvény a számfejtésből nem hívható!");
                }

                DateTime      dt = m_BerPar.Datumtol;
                DateTime      df = m_BerPar.Datumig;

                // Runs after the KepletTipus check, so KepletTipus 0 reports its own message even
                // for an out-of-range Datumtol.
                if (dt >= new DateTime(2020, 1, 1)) // Csak a 2019. évi BÉR-re értelmezett
                {
                    throw new KifejezesException(this, "A függvény csak 2019-ben használható");
                }

                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    Token      aktPar = m_ZarojelezettErtekek.GetErtek(i);

                    if (i == 0 && aktPar.TokenTipusa == Token.Tipus.Konstans && aktPar.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek && (m_BerPar.KepletTipus == 1 || m_BerPar.KepletTipus == 2))
                    {
                        // Ez az 1. paraméter
                        m_BerPar.AlkalmazasmodString = aktPar.Erteke.SzovegErtek;
                    }
                    else
                    {
                        if (aktPar.TokenTipusa != Token.Tipus.Valtozo) throw new KifejezesException(this, "Hibás a paraméter típusa");

                        if (!(aktPar is JogcimToken) && !(aktPar is CsoportToken)) throw new KifejezesException(this, "Hibás a paraméter típusa");

                        Ertek      JcErtek = aktPar.Erteke;
                        if (JcErtek.ErtekTipus != Ertek.Tipus.SzovegErtek) throw new KifejezesException(this, "Hibás a paraméter típusa");

                        if (aktPar is JogcimToken)
                        {
                            // Same flag triple as the szocho variant; the two differ only in which
                            // query they call.
                            double        ret = 0;
                            string        hiba = "";

                            // A kivaalap összesen változata
                            if (m_BerPar.JogcimKIVAErtek(aktPar.Erteke.SzovegErtek, dt, df, false, true, false, ref ret, ref hiba))
                                eredmeny += ret;
                            else
                                throw new KifejezesException(this, hiba);
                        }
                        else if (aktPar is CsoportToken)
                        {
                            throw new KifejezesException(this, "A függvény csak jogcímekre van értelmezve");
                        }
                    }
                }

                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(eredmeny));
            }
        }
        public override string ReszfaSzoveg
        {
            get { return base.ReszfaSzoveg + " - Kiva alap összesen függvény hívása"; }
        }
    }

    /// <summary>
    /// Sums JogcimKIVAErtekOVOK for each jogcím from the first day of Datumtol's year through
    /// Datumig. It has no KepletTipus 0 check and no cutoff check, and it accepts the leading
    /// string only for KepletTipus 1.
    /// </summary>
    internal class BerWVFunkcioToken : SokParameteresFunkcioToken
    {
        BerKifejezesParameter m_BerPar;
        public BerWVFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }
        public override Ertek Erteke
        {
            get
            {
                double eredmeny = 0;

                m_BerPar.AlkalmazasmodString = "";
                // SzamsorFeltetel is also cleared, unlike in the other tokens here, so no
                // condition from an earlier evaluation on the shared context remains.
                m_BerPar.SzamsorFeltetel = "";

                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    Token            aktPar = m_ZarojelezettErtekek.GetErtek(i);

                    if (i == 0 && aktPar.TokenTipusa == Token.Tipus.Konstans && aktPar.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek && m_BerPar.KepletTipus == 1)
                    {
                        // Ez az 1. paraméter
                        m_BerPar.AlkalmazasmodString = aktPar.Erteke.SzovegErtek;
                    }
                    else
                    {
                        if (aktPar.TokenTipusa != Token.Tipus.Valtozo) throw new KifejezesException(this, "Hibás a paraméter típusa");

                        if (!(aktPar is JogcimToken) && !(aktPar is CsoportToken)) throw new KifejezesException(this, "Hibás a paraméter típusa");

                        Ertek        JcErtek = aktPar.Erteke;
                        if (JcErtek.ErtekTipus != Ertek.Tipus.SzovegErtek) throw new KifejezesException(this, "Hibás a paraméter típusa");

                        if (aktPar is JogcimToken)
                        {
                            // Example: with Datumtol on day 60 and Datumig on day 90 of one year,
                            // the query covers days 1 to 90. If Datumig falls in the next year,
                            // the span runs past the year end, because only Datumtol sets the
                            // year.
                            double        ret = 0;
                            string        hiba = "";

                            // A kivaalap összesen változata
                            if (m_BerPar.JogcimKIVAErtekOVOK(aktPar.Erteke.SzovegErtek, new DateTime(m_BerPar.Datumtol.Year, 1, 1), m_BerPar.Datumig, ref ret, ref hiba))
                                eredmeny += ret;
                            else
                                throw new KifejezesException(this, hiba);
                        }
                        else if (aktPar is CsoportToken)
                        {
                            throw new KifejezesException(this, "A függvény csak jogcímekre van értelmezve");
                        }
                    }
                }

                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(eredmeny));
            }
        }
        public override string ReszfaSzoveg
        {
            get { return base.ReszfaSzoveg + " -Kiva alap Összesen függvény év elejétől intervallum végéig hívása"; }
        }
    }

    /// <summary>
    /// Like BerWVFunkcioToken, but the range ends the day before Datumtol instead of at Datumig,
    /// giving the year-to-date amount before the interval. SzamsorFeltetel is not cleared here.
    /// </summary>
    internal class BerWKFunkcioToken : SokParameteresFunkcioToken
    {
        BerKifejezesParameter m_BerPar;
        public BerWKFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }
        public override Ertek Erteke
        {
            get
            {
                double eredmeny = 0;

                m_BerPar.AlkalmazasmodString = "";

                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    Token            aktPar = m_ZarojelezettErtekek.GetErtek(i);

                    if (i == 0 && aktPar.TokenTipusa == Token.Tipus.Konstans && aktPar.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek && m_BerPar.KepletTipus == 1)
                    {
                        // Ez az 1. paraméter
                        m_BerPar.AlkalmazasmodString = aktPar.Erteke.SzovegErtek;
                    }
                    else
                    {
                        if (aktPar.TokenTipusa != Token.Tipus.Valtozo) throw new KifejezesException(this, "Hibás a paraméter típusa");

                        if (!(aktPar is JogcimToken) && !(aktPar is CsoportToken)) throw new KifejezesException(this, "Hibás a paraméter típusa");

                        Ertek        JcErtek = aktPar.Erteke;
                        if (JcErtek.ErtekTipus != Ertek.Tipus.SzovegErtek) throw new KifejezesException(this, "Hibás a paraméter típusa");

                        if (aktPar is JogcimToken)
                        {
                            // As in BerAOKFunkcioToken, a Datumtol on the first day of the year
                            // yields an end date in the previous year.
                            double        ret = 0;
                            string        hiba = "";

                            // A kivaalap összesen változata
                            if (m_BerPar.JogcimKIVAErtekOVOK(aktPar.Erteke.SzovegErtek, new DateTime(m_BerPar.Datumtol.Year, 1, 1), m_BerPar.Datumtol.AddDays(-1), ref ret, ref hiba))
                                eredmeny += ret;
                            else
                                throw new KifejezesException(this, hiba);
                        }
                        else if (aktPar is CsoportToken)
                        {
                            throw new KifejezesException(this, "A függvény csak jogcímekre van értelmezve");
                        }
                    }
                }

                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(eredmeny));
            }
        }
        public override string ReszfaSzoveg
        {
            get { return base.ReszfaSzoveg + " - Kiva alap összesen függvény év elejétől intervallum kezdetéig hívása "; }
        }
    }

    /// <summary>
    /// Returns what IngErtek computes from the date GetM30Kezddat gives up to Datumig. It refuses
    /// KepletTipus 0 and requires a specific dolgozó or alkalmazás mód.
    /// </summary>
    public class BerINGFunkcioToken : EgyParameteresFunkcioToken
    {
        BerKifejezesParameter      m_BerPar;
        public BerINGFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }
        public override Ertek Erteke
        {
            get
            {
                double eredmeny = 0;

                if (m_BerPar.KepletTipus == 0)
                {
                    throw new KifejezesException(this, "Ez a függvény a számfejtésben nem használható!");
                }

                // Fails only when both DolgAlkId and DolgKod are 0; either one being set is enough
                // to proceed.
                if (m_BerPar.DolgAlkId == 0 && m_BerPar.DolgKod == 0)
                {
                    throw new KifejezesException(this, "A függvény csak konkrét dolgozó vagy dolgozó alkalmazás mód adatainak kiszámolásakor használható!");
                }

                DateTime      dt;
                DateTime      df = m_BerPar.Datumig;

                // The cutoff below is applied to this computed start date, not to Datumtol.
                dt = m_BerPar.GetM30Kezddat();
                if (dt >= new DateTime(2020, 1, 1)) // Csak a 2019. évi BÉR-re értelmezett
                {
                    throw new KifejezesException(this, "A függvény csak 2019-ben használható");
                }

                double ret = 0;
                string hiba = "";

                // eredmeny starts at 0, so on success the result is exactly ret.
                if (m_BerPar.IngErtek(dt, df, ref ret, ref hiba))
                    eredmeny += ret;
                else
                    throw new KifejezesException(this, hiba);

                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(eredmeny));
            }
        }
        public override string ReszfaSzoveg
        {
            get { return base.ReszfaSzoveg + " - Ingetlan bérbeadás költséghányad "; }
        }
    }

    /// <summary>
    /// Returns UGYszamol's result for an integer given as the parameter, together with the year of
    /// Szamfejtdat. No KepletTipus check is made.
    /// </summary>
    internal class BerUGYFunkcioToken : EgyParameteresFunkcioToken
    {
        BerKifejezesParameter      m_BerPar;
        public BerUGYFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }
        public override Ertek Erteke
        {
            get
            {
                double eredmeny = 0;

                // Only position 0 is read.
                Token            aktPar = m_ZarojelezettErtekek.GetErtek(0);

                int dolgid;

                // The token type is not checked, only the type of its value. Any expression that
                // evaluates to an integer is accepted, and any other value type throws.
                Ertek JcErtek = aktPar.Erteke;
                if (JcErtek.ErtekTipus == Ertek.Tipus.EgeszErtek) dolgid = JcErtek.EgeszErtek;
                else throw new KifejezesException(this, "Hibás a paraméter típusa");

                string hiba = "";

                double ret = 0;
                // Only the year of Szamfejtdat is passed, so any Szamfejtdat within the same year
                // gives the same result for the same integer.
                if (m_BerPar.UGYszamol(dolgid, m_BerPar.Szamfejtdat.Year, ref ret, ref hiba))
                    eredmeny = ret;
                else
                    throw new KifejezesException(this, hiba);

                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(eredmeny));
            }
        }
        public override string ReszfaSzoveg
        {
            get { return base.ReszfaSzoveg + " - Utalás gyakoriság függvény hívása "; }
        }
    }

    /// <summary>
    /// Sums NemKutasErtek for each jogcím over Datumtol to Datumig. Unlike the earlier
    /// multi-parameter tokens, it rejects a CsoportToken with the generic type message, because
    /// only JogcimToken passes the check below. It has no cutoff check.
    /// </summary>
    internal class BerNKUTOFunkcioToken : SokParameteresFunkcioToken
    {
        BerKifejezesParameter      m_BerPar;
        public BerNKUTOFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }
        public override Ertek Erteke
        {
            get
            {
                double eredmeny = 0;

                m_BerPar.AlkalmazasmodString = "";

                if (m_BerPar.KepletTipus == 0)
                {
                    throw new KifejezesException(this, "Ez a függvény a számfejtésben nem használható!");
                }

                DateTime      dt = m_BerPar.Datumtol;
                DateTime      df = m_BerPar.Datumig;

                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    Token            aktPar = m_ZarojelezettErtekek.GetErtek(i);

                    if (i == 0 && aktPar.TokenTipusa == Token.Tipus.Konstans && aktPar.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek && (m_BerPar.KepletTipus == 1 || m_BerPar.KepletTipus == 2))
                    {
                        // Ez az 1. paraméter
                        m_BerPar.AlkalmazasmodString = aktPar.Erteke.SzovegErtek;
                    }
                    else
                    {
                        if (aktPar.TokenTipusa != Token.Tipus.Valtozo) throw new KifejezesException(this, "Hibás a paraméter típusa");

                        if (!(aktPar is JogcimToken)) throw new KifejezesException(this, "Hibás a paraméter típusa");

                        Ertek        JcErtek = aktPar.Erteke;
                        if (JcErtek.ErtekTipus != Ertek.Tipus.SzovegErtek) throw new KifejezesException(this, "Hibás a paraméter típusa");

                        if (aktPar is JogcimToken)
                        {
                            double        ret = 0;
                            string        hiba = "";

                            // Every jogcím uses the same dt and df, so two jogcím parameters
                            // returning 100 and 250 give a result of 350.0.
                            if (m_BerPar.NemKutasErtek(aktPar.Erteke.SzovegErtek, dt, df, ref ret, ref hiba))
                                eredmeny += ret;
                            else
                                throw new KifejezesException(this, hiba);
                        }
                    }
                }

                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(eredmeny));
            }
        }
        public override string ReszfaSzoveg
        {
            get { return base.ReszfaSzoveg + " - Nem benzinkutas összesen függvény hívása"; }
        }
    }



    /// <summary>
    /// Takes a single jogcím parameter. It is the only token here that requires KepletTipus 0 and
    /// rejects every other value, the opposite of the tokens that refuse 0.
    /// </summary>
    internal class BerKBerFunkcioToken : EgyParameteresFunkcioToken
    {
        BerKifejezesParameter      m_BerPar;
        public BerKBerFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }
        public override Ertek Erteke
        {
            get
            {
                double        eredmeny = 0;

                // Only the first bracketed value is read. There is no Valtozo token-type check,
                // only the JogcimToken test.
                Token         aktPar = m_ZarojelezettErtekek.GetErtek(0);

                if (!(aktPar is JogcimToken)) throw new KifejezesException(this, "Hibás a paraméter típusa");

                Ertek        JcErtek = aktPar.Erteke;
                if (JcErtek.ErtekTipus != Ertek.Tipus.SzovegErtek) throw new KifejezesException(this, "Hibás a paraméter típusa");

                // Checked after the parameter checks, so a wrong parameter type is reported before
                // a wrong KepletTipus.
                if (m_BerPar.KepletTipus != 0) throw new KifejezesException(this, "Ez a függvény csak a számfejtésben használható");

                string hiba = String.Empty;
                double ret = 0;

                // The jogcím text is the only input passed, and on success ret replaces the 0
                // rather than being added to it.
                if (m_BerPar.KberSzamol(JcErtek.SzovegErtek, ref ret, ref hiba))
                    eredmeny = ret;
                else
                    throw new KifejezesException(this, hiba);

                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(eredmeny));
            }
        }
        public override string ReszfaSzoveg
        {
            get { return base.ReszfaSzoveg + " - Külföldi bér hívása "; }
        }
    }



    /// <summary>
    /// Same shape as BerNKUTOFunkcioToken, but each jogcím goes to SzochoNemKerErtek over Datumtol
    /// to Datumig, with the flags false, true, false that the szocho and kiva sums also pass. No
    /// cutoff check applies.
    /// </summary>
    internal class BerSZOCNEMKERFunkcioToken : SokParameteresFunkcioToken
    {
        BerKifejezesParameter m_BerPar;
        public BerSZOCNEMKERFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }
        public override Ertek Erteke
        {
            get
            {
                double eredmeny = 0;

                // Cleared before the KepletTipus check, so even a refused call leaves
                // AlkalmazasmodString empty on the shared context.
                m_BerPar.AlkalmazasmodString = "";

                if (m_BerPar.KepletTipus == 0)
                {
                    throw new KifejezesException(this, "Ez a függvény a számfejtésben nem használható!");
                }

                DateTime      dt = m_BerPar.Datumtol;
                DateTime      df = m_BerPar.Datumig;

                for (int i = 0; i < m_ZarojelezettErtekek.ErtekekSzama; i++)
                {
                    Token            aktPar = m_ZarojelezettErtekek.GetErtek(i);

                    if (i == 0 && aktPar.TokenTipusa == Token.Tipus.Konstans && aktPar.Erteke.ErtekTipus == Ertek.Tipus.SzovegErtek && (m_BerPar.KepletTipus == 1 || m_BerPar.KepletTipus == 2))
                    {
                        // Ez az 1. paraméter
                        m_BerPar.AlkalmazasmodString = aktPar.Erteke.SzovegErtek;
                    }
                    else
                    {
                        if (aktPar.TokenTipusa != Token.Tipus.Valtozo) throw new KifejezesException(this, "Hibás a paraméter típusa");

                        if (!(aktPar is JogcimToken)) throw new KifejezesException(this, "Hibás a paraméter típusa");

                        Ertek        JcErtek = aktPar.Erteke;
                        if (JcErtek.ErtekTipus != Ertek.Tipus.SzovegErtek) throw new KifejezesException(this, "Hibás a paraméter típusa");

                        if (aktPar is JogcimToken)
                        {
                            double            ret = 0;
                            string            hiba = "";

                            // A false return aborts the loop with hiba as the message, so jogcím
                            // values already added are discarded.
                            if (m_BerPar.SzochoNemKerErtek(aktPar.Erteke.SzovegErtek, dt, df, false, true, false, ref ret, ref hiba))
                                eredmeny += ret;
                            else
                                throw new KifejezesException(this, hiba);
                        }
                    }
                }

                return NodeFeliratCsere(Ertek.UjLebegopontosErtek(eredmeny));
            }
        }
        public override string ReszfaSzoveg
        {
            get { return base.ReszfaSzoveg + " - Nem kéri a szocho támogatást függvény hívása"; }
        }
    }




}
