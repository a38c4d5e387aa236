/*
 * Implements the payroll formula functions of the expression evaluator. Each class is a function
 * token whose Erteke reads its bracketed arguments from m_ZarojelezettErtekek and checks that each
 * is a constant of the expected type. It then passes the argument, together with a date, year or
 * interval taken from the shared BerKifejezesParameter, to one of that object's calculation
 * methods. Those methods report through a ref result and a ref error text; a false return becomes
 * a KifejezesException with that text, and a wrong argument type raises one with "Hibás a
 * paraméter típusa". Erteke is expression-bodied, so every read recomputes the value and reads the
 * parameter object's dates, ids and flags at that moment, not at construction. The number is
 * wrapped as an integer or floating-point Ertek and passed through NodeFeliratCsere.
 */
using KifejezesKiertekeloLib;
using System;

namespace BerKifejezesKiertekelo
{
    /// <summary>
    /// Integer-valued function with one text constant. When DolgAlkId is non-zero, it asks
    /// DolgozoAlkalmazasminosegEgyezik about that code and returns the integer the callee writes
    /// into Mutato.
    /// </summary>
    class BerAlkminFunkcioToken : EgyParameteresFunkcioToken
    {
        /// <summary>
        /// Shared evaluation context handed in by the constructor; this token reads DolgAlkId from
        /// it and calls its match method.
        /// </summary>
        private BerKifejezesParameter m_BerPar;

        public BerAlkminFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        public override Ertek Erteke => GetErteke();

        Ertek GetErteke()
        {
            int Mutato = 0;

            // With DolgAlkId equal to 0 the whole block is skipped, including the argument type
            // checks, and the result is 0.
            if (m_BerPar.DolgAlkId != 0)
            {
                Token DolgozoAlkalmazasminosegEgyezikParameterek = m_ZarojelezettErtekek.GetErtek(0);
                if (DolgozoAlkalmazasminosegEgyezikParameterek.TokenTipusa == Token.Tipus.Konstans)
                {
                    Ertek AlkminosegKodertek = DolgozoAlkalmazasminosegEgyezikParameterek.Erteke;
                    if (AlkminosegKodertek.ErtekTipus == Ertek.Tipus.SzovegErtek)
                    {
                        String HibaUzenet = "";

                        // Mutato starts at 0 and changes only if the callee writes it. On a false
                        // return, the callee's HibaUzenet becomes the exception message.
                        if (!m_BerPar.DolgozoAlkalmazasminosegEgyezik(AlkminosegKodertek.SzovegErtek, ref Mutato, ref HibaUzenet))
                            throw new KifejezesException(this, HibaUzenet); //Hiba esetén a függvény false

                    }
                    else
                        throw new KifejezesException(this, "Hibás a paraméter típusa");
                }
                else throw new KifejezesException(this, "Hibás a paraméter típusa");
            }
            // The result is an integer Ertek, unlike the floating-point results of most tokens
            // here.
            return NodeFeliratCsere(Ertek.UjEgeszErtek(Mutato));
        }

        /// <summary>
        /// Appends a fixed description to the base subtree text; every token class in this file
        /// does the same with its own wording.
        /// </summary>
        public override string ReszfaSzoveg { get { return base.ReszfaSzoveg + " - Dolgozó alkalmazás minőség egyezik "; } }
    }

    /// <summary>
    /// Same one-text-constant match as BerAlkminFunkcioToken, but through
    /// AtalanyadozoFoglMinEgyezik and with no DolgAlkId guard, so the argument is always validated
    /// and the callee always invoked.
    /// </summary>
    class BerAtalanyadozoFoglMinFunkcioToken : EgyParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;

        public BerAtalanyadozoFoglMinFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        public override Ertek Erteke => GetErteke();

        Ertek GetErteke()
        {
            int Valasz = 0;

            Token NyugdMinEgyezikParameterek = m_ZarojelezettErtekek.GetErtek(0);
            if (NyugdMinEgyezikParameterek.TokenTipusa == Token.Tipus.Konstans)
            {
                Ertek Dolgtipuskod = NyugdMinEgyezikParameterek.Erteke;
                if (Dolgtipuskod.ErtekTipus == Ertek.Tipus.SzovegErtek)
                {
                    String HibaUzenet = "";

                    if (!m_BerPar.AtalanyadozoFoglMinEgyezik(Dolgtipuskod.SzovegErtek, ref Valasz, ref HibaUzenet))
                        throw new KifejezesException(this, HibaUzenet); //Hiba esetén a függvény false
                }
                else
                    throw new KifejezesException(this, "Hibás a paraméter típusa");
            }
            else throw new KifejezesException(this, "Hibás a paraméter típusa");


            // Valasz is 0 unless AtalanyadozoFoglMinEgyezik wrote another value before returning
            // true.
            return NodeFeliratCsere(Ertek.UjEgeszErtek(Valasz));
        }

        public override string ReszfaSzoveg { get { return base.ReszfaSzoveg + " - Átalanyadozó foglalkoztatás minőség egyezik "; } }
    }

    /// <summary>
    /// Floating-point count for the text code argument over the Datumtol–Datumig period, computed
    /// by DolgozoAlkalmazasKiesoIdoNapszamol. When DolgAlkId is 0, the argument is not examined and
    /// the result is 0.
    /// </summary>
    class BerKiesFunkcioToken : EgyParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;

        public BerKiesFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        public override Ertek Erteke => GetErteke();

        Ertek GetErteke()
        {
            double Megjelenes = 0;

            if (m_BerPar.DolgAlkId != 0)
            {
                DateTime Idotol;
                DateTime Idoig;
                // Both KepletTipus cases take Datumtol and Datumig as the period passed on.
                if (m_BerPar.KepletTipus == (short)KifejParTipus.Szamfejtes)
                {
                    Idotol = m_BerPar.Datumtol;
                    Idoig = m_BerPar.Datumig;
                }
                else
                {
                    Idotol = m_BerPar.Datumtol;
                    Idoig = m_BerPar.Datumig;
                }

                Token DolgozoAlkalmazasKiesoIdoNapszamolParameterek = m_ZarojelezettErtekek.GetErtek(0);
                if (DolgozoAlkalmazasKiesoIdoNapszamolParameterek.TokenTipusa == Token.Tipus.Konstans)
                {
                    Ertek Jogv_Kieso_Tip = DolgozoAlkalmazasKiesoIdoNapszamolParameterek.Erteke;
                    if (Jogv_Kieso_Tip.ErtekTipus == Ertek.Tipus.SzovegErtek)
                    {
                        String HibaUzenet = "";


                        if (!m_BerPar.DolgozoAlkalmazasKiesoIdoNapszamol(Jogv_Kieso_Tip.SzovegErtek, Idotol, Idoig, ref Megjelenes, ref HibaUzenet))
                            throw new KifejezesException(this, HibaUzenet); //Hiba esetén a függvény false

                    }
                    else
                        throw new KifejezesException(this, "Hibás a paraméter típusa");
                }
                else throw new KifejezesException(this, "Hibás a paraméter típusa");
            }
            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Megjelenes));
        }

        public override string ReszfaSzoveg { get { return base.ReszfaSzoveg + " -Kieső idő napok száma"; } }
    }
    /// <summary>
    /// Two-argument variant: an integer month within the quarter, then a text code. The period is
    /// one calendar month of the quarter from GetAtalanyNegyedev, in Datumtol's year, and the count
    /// comes from DolgozoAlkalmazasKiesoIdoNegyedevesNapszamol.
    /// </summary>
    class BerKiesNFunkcioToken : SokParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;

        public BerKiesNFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        public override Ertek Erteke => GetErteke();

        Ertek GetErteke()
        {
            double Megjelenes = 0;

            if (m_BerPar.DolgAlkId != 0)
            {
                DateTime Idotol;
                DateTime Idoig;
                int Honap = 0;

                // Arguments are handled by position. Index 0 must be an integer constant, index 1
                // starts the calculation, and a third argument throws. With fewer than two
                // arguments no calculation runs and the result is 0.
                for (int Mutato = 0; Mutato < m_ZarojelezettErtekek.ErtekekSzama; Mutato++)
                {
                    Token Parameter = m_ZarojelezettErtekek.GetErtek(Mutato);

                    if (Mutato == 0)
                    {
                        // Honap must be read before index 1 is reached, because the date built
                        // there depends on it.
                        if (Parameter.TokenTipusa == Token.Tipus.Konstans && Parameter.Erteke.ErtekTipus == Ertek.Tipus.EgeszErtek) Honap = Parameter.Erteke.EgeszErtek;
                        else
                            throw new KifejezesException(this, "Hibás a paraméter típusa");
                    }
                    else if (Mutato == 1)
                    {
                        // The quarter is only requested once the second argument is reached. A
                        // value of 0 is reported as "Nem negyedéves számfejtés!".
                        int NegyedEv = m_BerPar.GetAtalanyNegyedev();
                        if (NegyedEv == 0)
                        {
                           throw new KifejezesException(this, "Nem negyedéves számfejtés!");
                        }
               
                            // Month = (NegyedEv - 1) * 3 + Honap. For example, quarter 2 and Honap
                            // 3 give month 6, so Idotol is 1 June of Datumtol's year. A Honap from
                            // 1 to 3 keeps the month inside the quarter.
                            Idotol = new DateTime(m_BerPar.Datumtol.Year, ((NegyedEv - 1) * 3) + Honap, 1);
                            // One month forward and one day back gives the last day of that month:
                            // 1 June becomes 1 July, then 30 June. In a leap year, 1 February ends
                            // on 29 February.
                            Idoig = Idotol.AddMonths(1).AddDays(-1);
                
                        if (Parameter.TokenTipusa == Token.Tipus.Konstans)
                        {
                            Ertek Jogv_Kieso_Tip = Parameter.Erteke;
                            if (Jogv_Kieso_Tip.ErtekTipus == Ertek.Tipus.SzovegErtek)
                            {
                                String HibaUzenet = "";

                                // The callee receives the single-month period just built, not
                                // Datumtol–Datumig.
                                if (!m_BerPar.DolgozoAlkalmazasKiesoIdoNegyedevesNapszamol(Jogv_Kieso_Tip.SzovegErtek, Idotol, Idoig, ref Megjelenes, ref HibaUzenet))
                                    throw new KifejezesException(this, HibaUzenet); //Hiba esetén a függvény false
                            }
                            else
                                throw new KifejezesException(this, "Hibás a paraméter típusa");
                        }
                    }
                    else
                    {
                        // Any argument beyond the second is rejected with the type error.
                        throw new KifejezesException(this, "Hibás a paraméter típusa");
                    }
                }
            }

            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Megjelenes));
        }
        public override string ReszfaSzoveg { get { return base.ReszfaSzoveg + " -Kieső idő napok száma negyedev hónapjában"; } }
    }
    /// <summary>
    /// Same shape as BerKiesFunkcioToken over Datumtol–Datumig with the same DolgAlkId guard, but
    /// the count comes from DolgozoAlkalmazasKoronasKiesoIdoNapszamol.
    /// </summary>
    class BerKiesKFunkcioToken : EgyParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;

        public BerKiesKFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        public override Ertek Erteke => GetErteke();

        Ertek GetErteke()
        {
            double Megjelenes = 0;

            if (m_BerPar.DolgAlkId != 0)
            {
                DateTime Idotol;
                DateTime Idoig;
                if (m_BerPar.KepletTipus == (short)KifejParTipus.Szamfejtes)
                {
                    Idotol = m_BerPar.Datumtol;
                    Idoig = m_BerPar.Datumig;
                }
                else
                {
                    Idotol = m_BerPar.Datumtol;
                    Idoig = m_BerPar.Datumig;
                }

                Token DolgozoAlkalmazasKiesoIdoNapszamolParameterek = m_ZarojelezettErtekek.GetErtek(0);
                if (DolgozoAlkalmazasKiesoIdoNapszamolParameterek.TokenTipusa == Token.Tipus.Konstans)
                {
                    Ertek Jogv_Kieso_Tip = DolgozoAlkalmazasKiesoIdoNapszamolParameterek.Erteke;
                    if (Jogv_Kieso_Tip.ErtekTipus == Ertek.Tipus.SzovegErtek)
                    {
                        String HibaUzenet = "";


                        // The callee fills Megjelenes for the code and period; a false return
                        // carries its message into the exception.
                        if (!m_BerPar.DolgozoAlkalmazasKoronasKiesoIdoNapszamol(Jogv_Kieso_Tip.SzovegErtek, Idotol, Idoig, ref Megjelenes, ref HibaUzenet))
                            throw new KifejezesException(this, HibaUzenet); //Hiba esetén a függvény false

                    }
                    else
                        throw new KifejezesException(this, "Hibás a paraméter típusa");
                }
                else throw new KifejezesException(this, "Hibás a paraméter típusa");
            }
            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Megjelenes));
        }
        public override string ReszfaSzoveg { get { return base.ReszfaSzoveg + " -Kieső idő napok száma vészhelyzetben"; } }
    }
    /// <summary>
    /// Same shape again over Datumtol–Datumig, with DolgozoAlkalmazasFiztavNapszamol as the callee.
    /// The local names shared with the other tokens do not change what is passed.
    /// </summary>
    class BerFiztavFunkcioToken : EgyParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;

        public BerFiztavFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        public override Ertek Erteke => GetErteke();

        Ertek GetErteke()
        {
            double Megjelenes = 0;

            if (m_BerPar.DolgAlkId != 0)
            {
                DateTime Idotol;
                DateTime Idoig;
                if (m_BerPar.KepletTipus == (short)KifejParTipus.Szamfejtes)
                {
                    Idotol = m_BerPar.Datumtol;
                    Idoig = m_BerPar.Datumig;
                }
                else
                {
                    Idotol = m_BerPar.Datumtol;
                    Idoig = m_BerPar.Datumig;
                }

                Token DolgozoAlkalmazasFiztavNapszamolParameterek = m_ZarojelezettErtekek.GetErtek(0);
                if (DolgozoAlkalmazasFiztavNapszamolParameterek.TokenTipusa == Token.Tipus.Konstans)
                {
                    Ertek Jogv_Kieso_Tip = DolgozoAlkalmazasFiztavNapszamolParameterek.Erteke;
                    if (Jogv_Kieso_Tip.ErtekTipus == Ertek.Tipus.SzovegErtek)
                    {
                        String HibaUzenet = "";


                        if (!m_BerPar.DolgozoAlkalmazasFiztavNapszamol(Jogv_Kieso_Tip.SzovegErtek, Idotol, Idoig, ref Megjelenes, ref HibaUzenet))
                            throw new KifejezesException(this, HibaUzenet); //Hiba esetén a függvény false

                    }
                    else
                        throw new KifejezesException(this, "Hibás a paraméter típusa");
                }
                else throw new KifejezesException(this, "Hibás a paraméter típusa");
            }
            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Megjelenes));
        }
        public override string ReszfaSzoveg { get { return base.ReszfaSzoveg + " -Fizetett távollét napok száma"; } }
    }

    /// <summary>
    /// Floating-point value from DolgozoHetiMunkaido for a text code at one reference date. It is
    /// guarded by DolgKod rather than DolgAlkId, so it returns 0 when DolgKod is 0.
    /// </summary>
    class BerDhidoFunkcioToken : EgyParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;

        public BerDhidoFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        public override Ertek Erteke => GetErteke();

        Ertek GetErteke()
        {
            double Megjelenes = 0;

            if (m_BerPar.DolgKod != 0)
            {
                DateTime DolgDat;
                // The reference date depends on the formula type: Szamfejtdat when KepletTipus is
                // Szamfejtes, otherwise the interval end Datumig.
                if (m_BerPar.KepletTipus == (short)KifejParTipus.Szamfejtes)
                {
                    DolgDat = m_BerPar.Szamfejtdat;
                }
                else
                {
                    DolgDat = m_BerPar.Datumig;
                }

                Token DolgozoAlkalmazasHetiMunkaidoParameterek = m_ZarojelezettErtekek.GetErtek(0);
                if (DolgozoAlkalmazasHetiMunkaidoParameterek.TokenTipusa == Token.Tipus.Konstans)
                {
                    Ertek Dolgkod = DolgozoAlkalmazasHetiMunkaidoParameterek.Erteke;
                    if (Dolgkod.ErtekTipus == Ertek.Tipus.SzovegErtek)
                    {
                        String HibaUzenet = "";


                        // Only the single DolgDat is passed; no interval is involved.
                        if (!m_BerPar.DolgozoHetiMunkaido(Dolgkod.SzovegErtek, DolgDat, ref Megjelenes, ref HibaUzenet))
                            throw new KifejezesException(this, HibaUzenet); //Hiba esetén a függvény false

                    }
                    else
                        throw new KifejezesException(this, "Hibás a paraméter típusa");
                }
                else throw new KifejezesException(this, "Hibás a paraméter típusa");
            }
            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Megjelenes));
        }
        public override string ReszfaSzoveg { get { return base.ReszfaSzoveg + " - Dolgozó heti munkaideje "; } }
    }

    /// <summary>
    /// Floating-point value from EvesSzabadsagSzamol for a text code and a whole year. Only the
    /// year of the chosen date reaches the callee.
    /// </summary>
    class BerSzabFunkcioToken : EgyParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;

        public BerSzabFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        public override Ertek Erteke => GetErteke();

        Ertek GetErteke()
        {
            double Megjelenes = 0;

            if (m_BerPar.DolgAlkId != 0)
            {
                int Ev;
                // Szamfejtes formulas use Szamfejtdat's year; any other type uses Datumig's year.
                // For example, an interval from 2023-12-01 to 2024-01-31 of another type passes
                // 2024.
                if (m_BerPar.KepletTipus == (short)KifejParTipus.Szamfejtes)
                {
                    Ev = m_BerPar.Szamfejtdat.Year;
                }
                else
                {
                    Ev = m_BerPar.Datumig.Year;
                }

                Token DolgozoAlkalmazasNormaorarendParameterek = m_ZarojelezettErtekek.GetErtek(0);
                if (DolgozoAlkalmazasNormaorarendParameterek.TokenTipusa == Token.Tipus.Konstans)
                {
                    Ertek Jogv_Kieso_Tip = DolgozoAlkalmazasNormaorarendParameterek.Erteke;
                    if (Jogv_Kieso_Tip.ErtekTipus == Ertek.Tipus.SzovegErtek)
                    {
                        String HibaUzenet = "";


                        if (!m_BerPar.EvesSzabadsagSzamol(Jogv_Kieso_Tip.SzovegErtek, Ev, ref Megjelenes, ref HibaUzenet))
                            throw new KifejezesException(this, HibaUzenet); //Hiba esetén a függvény false

                    }
                    else
                        throw new KifejezesException(this, "Hibás a paraméter típusa");
                }
                else throw new KifejezesException(this, "Hibás a paraméter típusa");
            }
            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Megjelenes));


        }
        public override string ReszfaSzoveg { get { return base.ReszfaSzoveg + " - Szabadság napok száma "; } }
    }

    /// <summary>
    /// Same DolgAlkId guard, year selection and argument checks as BerSzabFunkcioToken, calling
    /// EvesSzabadsagOraSzamol instead.
    /// </summary>
    class BerSzaboFunkcioToken : EgyParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;

        public BerSzaboFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        public override Ertek Erteke => GetErteke();

        Ertek GetErteke()
        {
            double Megjelenes = 0;

            if (m_BerPar.DolgAlkId != 0)
            {
                int Ev;
                if (m_BerPar.KepletTipus == (short)KifejParTipus.Szamfejtes)
                {
                    Ev = m_BerPar.Szamfejtdat.Year;
                }
                else
                {
                    Ev = m_BerPar.Datumig.Year;
                }

                Token DolgozoAlkalmazasNormaorarendParameterek = m_ZarojelezettErtekek.GetErtek(0);
                if (DolgozoAlkalmazasNormaorarendParameterek.TokenTipusa == Token.Tipus.Konstans)
                {
                    Ertek Jogv_Kieso_Tip = DolgozoAlkalmazasNormaorarendParameterek.Erteke;
                    if (Jogv_Kieso_Tip.ErtekTipus == Ertek.Tipus.SzovegErtek)
                    {
                        String HibaUzenet = "";


                        // Megjelenes stays 0 unless the callee writes it and returns true.
                        if (!m_BerPar.EvesSzabadsagOraSzamol(Jogv_Kieso_Tip.SzovegErtek, Ev, ref Megjelenes, ref HibaUzenet))
                            throw new KifejezesException(this, HibaUzenet); //Hiba esetén a függvény false

                    }
                    else
                        throw new KifejezesException(this, "Hibás a paraméter típusa");
                }
                else throw new KifejezesException(this, "Hibás a paraméter típusa");
            }
            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Megjelenes));
        }
        public override string ReszfaSzoveg { get { return base.ReszfaSzoveg + " - Szabadság órák száma "; } }
    }
    /// <summary>
    /// Floating-point value from LetszamSzamol for a text code over an interval. There is no
    /// DolgAlkId guard, so it runs whether or not an employee id is set.
    /// </summary>
    class BerLetszamFunkcioToken : EgyParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;

        public BerLetszamFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        public override Ertek Erteke => GetErteke();

        Ertek GetErteke()
        {
            double Megjelenes = 0;


            Token DolgozoAlkalmazasLetszamParameterek = m_ZarojelezettErtekek.GetErtek(0);

            if (DolgozoAlkalmazasLetszamParameterek.TokenTipusa == Token.Tipus.Konstans)
            {
                Ertek AllomanyiLetszamJelentesKod = DolgozoAlkalmazasLetszamParameterek.Erteke;
                if (AllomanyiLetszamJelentesKod.ErtekTipus == Ertek.Tipus.SzovegErtek)
                {
                    String HibaUzenet = "";
                    // LetszamSzamol takes no code argument, so the code is put on the shared
                    // BerKifejezesParameter before the call. Each of the four Letszam tokens
                    // overwrites this property before its own call.
                    m_BerPar.AlkalmazasmodString = AllomanyiLetszamJelentesKod.SzovegErtek;
                    // When Karton is 1, the interval comes from the Karton year and month fields
                    // instead of Datumtol–Datumig.
                    if (m_BerPar.Karton == 1)
                    {
                        // Whole months are used. KartonEvtol 2023, KartonHotol 3, KartonEvig 2023
                        // and KartonHoig 6 give 1 March 2023 to 30 June 2023.
                        DateTime kezdete = new DateTime((int)m_BerPar.KartonEvtol, (int)m_BerPar.KartonHotol, 1);
                        // DaysInMonth supplies the end day, so a February end month closes on 28
                        // or 29 depending on the year.
                        DateTime vege = new DateTime((int)m_BerPar.KartonEvig, (int)m_BerPar.KartonHoig, DateTime.DaysInMonth((int)m_BerPar.KartonEvig, (int)m_BerPar.KartonHoig));
                        if (!m_BerPar.LetszamSzamol(ref Megjelenes, kezdete, vege, ref HibaUzenet))
                            throw new KifejezesException(this, HibaUzenet); //Hiba esetén a függvény false
                    }
                    else
                    {
                        // Otherwise the formula's own interval is passed unchanged.
                        if (!m_BerPar.LetszamSzamol(ref Megjelenes, m_BerPar.Datumtol, m_BerPar.Datumig, ref HibaUzenet))
                            throw new KifejezesException(this, HibaUzenet); //Hiba esetén a függvény false
                    }

                }
                else
                    throw new KifejezesException(this, "Hibás a paraméter típusa");
            }
            else throw new KifejezesException(this, "Hibás a paraméter típusa");


            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Megjelenes));
            
        }
        public override string ReszfaSzoveg { get { return base.ReszfaSzoveg + " - Átlagos állományi létszám"; } }
    }

    /// <summary>
    /// Year-to-date variant: the interval runs from 1 January of Datumtol's year to Datumig, and
    /// Karton is not consulted.
    /// </summary>
    class BerLetszamVFunkcioToken : EgyParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;

        public BerLetszamVFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        public override Ertek Erteke => GetErteke();

        Ertek GetErteke()
        {
            double Megjelenes = 0;


            Token DolgozoAlkalmazasLetszamParameterek = m_ZarojelezettErtekek.GetErtek(0);

            if (DolgozoAlkalmazasLetszamParameterek.TokenTipusa == Token.Tipus.Konstans)
            {
                Ertek AllomanyiLetszamJelentesKod = DolgozoAlkalmazasLetszamParameterek.Erteke;
                if (AllomanyiLetszamJelentesKod.ErtekTipus == Ertek.Tipus.SzovegErtek)
                {
                    String HibaUzenet = "";
                    m_BerPar.AlkalmazasmodString = AllomanyiLetszamJelentesKod.SzovegErtek;


                    // For example, Datumtol 2024-05-01 and Datumig 2024-05-31 give 2024-01-01 to
                    // 2024-05-31.
                    if (!m_BerPar.LetszamSzamol(ref Megjelenes, new DateTime(m_BerPar.Datumtol.Year, 1, 1), m_BerPar.Datumig, ref HibaUzenet))
                        throw new KifejezesException(this, HibaUzenet); //Hiba esetén a függvény false


                }
                else
                    throw new KifejezesException(this, "Hibás a paraméter típusa");
            }
            else throw new KifejezesException(this, "Hibás a paraméter típusa");


            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Megjelenes));

        }
        public override string ReszfaSzoveg { get { return base.ReszfaSzoveg + " - Átlagos állományi létszám év elejétől az intervallum végéig"; } }
    }

    /// <summary>
    /// Variant from 1 January of Datumtol's year to Datumtol itself, with Karton not consulted.
    /// </summary>
    class BerLetszamKFunkcioToken : EgyParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;

        public BerLetszamKFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        public override Ertek Erteke => GetErteke();

        Ertek GetErteke()
        {
            double Megjelenes = 0;


            Token DolgozoAlkalmazasLetszamParameterek = m_ZarojelezettErtekek.GetErtek(0);

            if (DolgozoAlkalmazasLetszamParameterek.TokenTipusa == Token.Tipus.Konstans)
            {
                Ertek AllomanyiLetszamJelentesKod = DolgozoAlkalmazasLetszamParameterek.Erteke;
                if (AllomanyiLetszamJelentesKod.ErtekTipus == Ertek.Tipus.SzovegErtek)
                {
                    String HibaUzenet = "";
                    m_BerPar.AlkalmazasmodString = AllomanyiLetszamJelentesKod.SzovegErtek;


                    // With Datumtol 2024-05-01 the interval is 2024-01-01 to 2024-05-01. When
                    // Datumtol is 1 January, both ends are the same day.
                    if (!m_BerPar.LetszamSzamol(ref Megjelenes, new DateTime(m_BerPar.Datumtol.Year, 1, 1), m_BerPar.Datumtol, ref HibaUzenet))
                        throw new KifejezesException(this, HibaUzenet); //Hiba esetén a függvény false


                }
                else
                    throw new KifejezesException(this, "Hibás a paraméter típusa");
            }
            else throw new KifejezesException(this, "Hibás a paraméter típusa");


            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Megjelenes));

        }
        public override string ReszfaSzoveg { get { return base.ReszfaSzoveg + " - Átlagos állományi létszám év elejétől az intervallum kezdetéig"; } }
    }
    /// <summary>
    /// Explicit-interval variant. The first four arguments are integer constants for start year,
    /// start month, end year and end month; the text code follows.
    /// </summary>
    class BerLetszamINTFunkcioToken : SokParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;

        public BerLetszamINTFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        public override Ertek Erteke => GetErteke();

        Ertek GetErteke()
        {
            double Megjelenes = 0;

            DateTime kezdete;
            DateTime vege;
            int evTol = 0;
            int evIg = 0;
            int honapTol = 0;
            int honapIg = 0;
            
            // Arguments are matched by position, and the first four must be integer constants.
            // Every argument from index 4 on must be a text constant, and each one builds the
            // interval and calls LetszamSzamol. With only four arguments nothing is computed and
            // the result is 0.
            for (int Mutato = 0; Mutato < m_ZarojelezettErtekek.ErtekekSzama; Mutato++)
            {
                Token Parameter = m_ZarojelezettErtekek.GetErtek(Mutato);

                if (Mutato == 0)
                {
                    if (Parameter.TokenTipusa == Token.Tipus.Konstans && Parameter.Erteke.ErtekTipus == Ertek.Tipus.EgeszErtek) evTol = Parameter.Erteke.EgeszErtek;
                    else
                        throw new KifejezesException(this, "Hibás a paraméter típusa");
                }
                else if (Mutato == 1)
                {
                    if (Parameter.TokenTipusa == Token.Tipus.Konstans && Parameter.Erteke.ErtekTipus == Ertek.Tipus.EgeszErtek) honapTol = Parameter.Erteke.EgeszErtek;
                    else
                        throw new KifejezesException(this, "Hibás a paraméter típusa");
                }
                else if (Mutato == 2)
                {
                    if (Parameter.TokenTipusa == Token.Tipus.Konstans && Parameter.Erteke.ErtekTipus == Ertek.Tipus.EgeszErtek) evIg = Parameter.Erteke.EgeszErtek;
                    else
                        throw new KifejezesException(this, "Hibás a paraméter típusa");
                }
                else if (Mutato == 3)
                {
                    if (Parameter.TokenTipusa == Token.Tipus.Konstans && Parameter.Erteke.ErtekTipus == Ertek.Tipus.EgeszErtek) honapIg = Parameter.Erteke.EgeszErtek;
                    else
                        throw new KifejezesException(this, "Hibás a paraméter típusa");
                }
                else if (Parameter.TokenTipusa == Token.Tipus.Konstans)
                {
                    // The dates can only be built here, once all four integers have been read.
                    // Month 0 or 13, or a year outside DateTime's range, makes the constructor or
                    // DaysInMonth throw, and the bare catch turns any such failure into "Hibás év
                    // vagy hónap".
                    try
                    {
                        kezdete = new DateTime(evTol, honapTol, 1);
                        // For example, 2023, 1, 2023, 3 give 2023-01-01 to 2023-03-31.
                        vege = new DateTime(evIg, honapIg, DateTime.DaysInMonth(evIg, honapIg));
                    }
                    catch
                    {
                        throw new KifejezesException(this, "Hibás év vagy hónap");
                    }
                    Ertek AllomanyiLetszamJelentesKod = Parameter.Erteke;
                    if (AllomanyiLetszamJelentesKod.ErtekTipus == Ertek.Tipus.SzovegErtek)
                    {
                        String HibaUzenet = "";
                        // The assignment comes right before each call, so with several codes each
                        // LetszamSzamol call is preceded by its own code.
                        m_BerPar.AlkalmazasmodString = AllomanyiLetszamJelentesKod.SzovegErtek;
                        // The same Megjelenes is passed by ref to every call, so with several
                        // codes the result is whatever the last call leaves in it.
                        if (!m_BerPar.LetszamSzamol(ref Megjelenes, kezdete, vege, ref HibaUzenet))
                            throw new KifejezesException(this, HibaUzenet); //Hiba esetén a függvény false
                    }
                    else
                        throw new KifejezesException(this, "Hibás a paraméter típusa");
                }
                else
                {
                    throw new KifejezesException(this, "Hibás a paraméter típusa");
                }
            }
            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Megjelenes));

        }
        public override string ReszfaSzoveg { get { return base.ReszfaSzoveg + " - Átlagos állományi létszám intervallumban"; } }
    }
    /// <summary>
    /// Floating-point value from KIVAHO for the last day of a given month, with year and month as
    /// the first two integer arguments. There is no DolgAlkId guard.
    /// </summary>
    class BerKIVAHOFunkcioToken : SokParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;

        public BerKIVAHOFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        public override Ertek Erteke => GetErteke();

        Ertek GetErteke()
        {
            double Megjelenes = 0;
            DateTime honaponUtolsoNapja;
            int ev = 0;
            int honap = 0;
            double KIVA_honap_vege;
            string HibaUzenet;

            // Only indexes 0 and 1 are examined; further arguments are neither checked nor used. A
            // missing argument leaves ev or honap at 0.
            for (int Mutato = 0; Mutato < m_ZarojelezettErtekek.ErtekekSzama; Mutato++)
            {
                Token Parameter = m_ZarojelezettErtekek.GetErtek(Mutato);

                if (Mutato == 0)
                {
                    if (Parameter.TokenTipusa == Token.Tipus.Konstans && Parameter.Erteke.ErtekTipus == Ertek.Tipus.EgeszErtek) ev = Parameter.Erteke.EgeszErtek;
                    else
                        throw new KifejezesException(this, "Hibás a paraméter típusa");
                }
                else if (Mutato == 1)
                {
                    if (Parameter.TokenTipusa == Token.Tipus.Konstans && Parameter.Erteke.ErtekTipus == Ertek.Tipus.EgeszErtek) honap = Parameter.Erteke.EgeszErtek;
                    else
                        throw new KifejezesException(this, "Hibás a paraméter típusa");
                }

            }

            // ev and honap are validated only here. A month outside 1–12, or a value of 0 from a
            // missing argument, makes DateTime or DaysInMonth throw, and this becomes "Hibás év
            // vagy hónap".
            try
            {
                // For example, 2024 and 2 give 2024-02-29, and 2023 and 2 give 2023-02-28.
                honaponUtolsoNapja = new DateTime(ev, honap, DateTime.DaysInMonth(ev, honap));
            }
            catch
            {
                throw new KifejezesException(this, "Hibás év vagy hónap");
            }

            KIVA_honap_vege = 0;
            HibaUzenet = String.Empty;
            // On success the ref output becomes the result. On false the callee's message is
            // thrown, so a failed call never yields 0.
            if (m_BerPar.KIVAHO(honaponUtolsoNapja, ref KIVA_honap_vege, ref HibaUzenet))
                Megjelenes = KIVA_honap_vege;
            else
                throw new KifejezesException(this, HibaUzenet);



            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Megjelenes));

        }
        public override string ReszfaSzoveg { get { return base.ReszfaSzoveg + " - Kiva-s az adott hónap végén"; } }
    }

    /// <summary>
    /// Function token whose value is the floating-point constant 0.
    /// </summary>
    class BerAdojovhoFunkcioToken : EgyParameteresFunkcioToken
    {
        private BerKifejezesParameter m_BerPar;

        public BerAdojovhoFunkcioToken(string Nev, int TokenKezdoPozicio, BerKifejezesParameter BerPar) : base(Nev, TokenKezdoPozicio)
        {
            m_BerPar = BerPar;
        }

        public override Ertek Erteke => GetErteke();

        Ertek GetErteke()
        {
            // GetErteke neither reads nor checks the bracketed argument before returning 0.
            double Megjelenes = 0;
            return NodeFeliratCsere(Ertek.UjLebegopontosErtek(Megjelenes));
        }
        public override string ReszfaSzoveg { get { return base.ReszfaSzoveg + " -Adójóváírás hónapok száma "; } }
    }


}
