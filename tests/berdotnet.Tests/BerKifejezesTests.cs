using System;
using System.Collections.Generic;
using BerKifejezesKiertekelo;
using KifejezesKiertekeloLib;
using Xunit;

namespace berdotnet.Tests
{
    /// <summary>
    /// Payroll formulas as the program evaluates them: a KifejezesKiertekelo with the Ber
    /// resolvers registered over one BerKifejezesParameter, in SzamfejtClass's order. Only the
    /// names and functions that work on the parameter's own data: any name the Ber resolvers do
    /// not know (HA, KEREK, MIN..., global variables, unknown names) goes on to IsTovabbiAdat,
    /// which reads the BPValt table, and every [jogcím]/&lt;csoport&gt; value and the tax tables
    /// are read from the database, so those paths are left out.
    /// </summary>
    public class BerKifejezesTests
    {
        private static readonly DateTime Majus = new DateTime(2024, 5, 15);

        /// <summary>The resolvers are internal: built by name, registered as SzamfejtClass does.</summary>
        private static ITokenErtelmezo Ertelmezo(string Nev, BerKifejezesParameter BerPar)
        {
            Type t = typeof(BerKifejezesParameter).Assembly.GetType("BerKifejezesKiertekelo." + Nev, true);
            return (ITokenErtelmezo)Activator.CreateInstance(t, BerPar);
        }

        private static BerKifejezesParameter Parameter(int KepletTipus = 0)
        {
            BerKifejezesParameter p = new BerKifejezesParameter(new berdataprovider(DataModelTests.CegConn, DataModelTests.KozosConn));
            p.KepletTipus = KepletTipus;
            p.Szamfejtdat = Majus;
            p.Datumtol = new DateTime(2023, 11, 1);
            p.Datumig = new DateTime(2023, 11, 30);
            p.ZaroHonapDat = new DateTime(2024, 12, 31);
            p.DolgKod = 7;
            p.DolgAlkId = 11;
            return p;
        }

        private static Ertek Kiertekel(BerKifejezesParameter p, string Kifejezes, out string Hiba)
        {
            KifejezesKiertekelo k = new KifejezesKiertekelo(true);
            k.ErtelmezoRegisztralas(Ertelmezo("BerFunkcioErtelmezo", p));
            k.ErtelmezoRegisztralas(Ertelmezo("BerNevErtelmezo", p));
            k.ErtelmezoRegisztralas(Ertelmezo("BerOtherTokenErtelmezo", p));
            k.Kifejezes = Kifejezes;
            Ertek e = k.Kiertekeles();
            Hiba = k.Hibauzenet;
            return e;
        }

        private static Ertek Ertek(BerKifejezesParameter p, string Kifejezes)
        {
            string hiba;
            Ertek e = Kiertekel(p, Kifejezes, out hiba);
            Assert.True(e != null, Kifejezes + ": " + hiba);
            return e;
        }

        private static string Hiba(BerKifejezesParameter p, string Kifejezes)
        {
            string hiba;
            Assert.Null(Kiertekel(p, Kifejezes, out hiba));
            return hiba;
        }

        // --- the jobs ---

        [Fact]
        public void Payroll_names_and_operators_combine_in_a_formula()
        {
            // May: HONAP 5, NEGYEDEV 2, NNAP 31.
            Ertek e = Ertek(Parameter(), "HONAP*2+NEGYEDEV*3=16 & NNAP>30");
            Assert.Equal(KifejezesKiertekeloLib.Ertek.Tipus.LogikaiErtek, e.ErtekTipus);
            Assert.True(e.LogikaiErtek);
        }

        [Fact]
        public void ARF_reads_the_rate_of_the_currency_handed_in()
        {
            BerKifejezesParameter p = Parameter();
            p.DevizaArfolyamok = new List<DevizaArfolyam>
            {
                new DevizaArfolyam { DevrovNev = "EUR", devertk = 395.5m },
                new DevizaArfolyam { DevrovNev = "USD", devertk = 360.25m }
            };
            p.DevrovNev = "USD";
            Assert.Equal(720.5, Ertek(p, "ARF*2").SzamErtek);
        }

        [Fact]
        public void SZOVEG_writes_the_amount_in_words()
        {
            Assert.Equal("ezerkétszázharmincnégy", Ertek(Parameter(), "SZOVEG(1234)").SzovegErtek);
        }

        [Fact]
        public void FELKEREK_rounds_up_to_the_given_places()
        {
            Assert.Equal(1000, Ertek(Parameter(), "FELKEREK(312;-3)").SzamErtek);
        }

        [Fact]
        public void Item_and_group_references_give_their_code()
        {
            BerKifejezesParameter p = Parameter();
            Assert.Equal("A100", Ertek(p, "[ A1 00 ]").SzovegErtek);
            Assert.Equal("BRUTTO", Ertek(p, "<BRUTTO>").SzovegErtek);
        }

        [Fact]
        public void ATFM_compares_the_flat_rate_employment_quality()
        {
            BerKifejezesParameter p = Parameter(1);
            p.AtalanyFoglMin = "21 ";
            Assert.Equal(1, Ertek(p, "ATFM('21')").EgeszErtek);
        }

        [Fact]
        public void A_mode_text_first_in_O_sets_the_filter_of_a_list_formula()
        {
            BerKifejezesParameter p = Parameter(1);
            Assert.Equal(0, Ertek(p, "O('M')").SzamErtek);
            Assert.Equal("M", p.AlkalmazasmodString);
        }

        [Fact]
        public void Malformed_formula_reports_the_function_left_open()
        {
            Assert.Equal("Hiba a(z) 1. pozíción (SZOVEG): Hiányzik a függvény paramétereinek záró zárójele",
                Hiba(Parameter(), "SZOVEG(HONAP"));
        }

        // --- the rules under them ---

        /// <summary>
        /// The calendar names read the payroll date in a payroll formula (0) and the end of the
        /// period otherwise (HONAP its start); ZHONAP the closing month, HK the mid-month flag; any letter case.
        /// </summary>
        [Theory]
        [InlineData(0, "HONAP", 5)]
        [InlineData(1, "HONAP", 11)]
        [InlineData(2, "honap", 11)]
        [InlineData(0, "NEGYEDEV", 2)]
        [InlineData(1, "NEGYEDEV", 4)]
        [InlineData(0, "NNAP", 31)]
        [InlineData(1, "NNAP", 30)]
        [InlineData(0, "EVNAP", 366)]
        [InlineData(1, "EVNAP", 365)]
        [InlineData(0, "NNAP1*10000+NNAP2*100+NNAP3", 303130)]
        [InlineData(1, "NNAP1*10000+NNAP2*100+NNAP3", 313031)]
        [InlineData(0, "ZHONAP", 12)]
        [InlineData(0, "HK", 1)]
        public void Calendar_names(int KepletTipus, string Kifejezes, int Vart)
        {
            BerKifejezesParameter p = Parameter(KepletTipus);
            p.HokoziSzamfejtes = 1;
            Ertek e = Ertek(p, Kifejezes);
            Assert.Equal(KifejezesKiertekeloLib.Ertek.Tipus.EgeszErtek, e.ErtekTipus);
            Assert.Equal(Vart, e.EgeszErtek);
        }

        /// <summary>Outside a payroll HONAP is the period's first month; on a card column (Karton) NEGYEDEV is the quarter of the column's months.</summary>
        [Fact]
        public void Quarter_period_and_card_columns()
        {
            BerKifejezesParameter p = Parameter(1);
            p.Datumtol = new DateTime(2023, 10, 1);
            p.Datumig = new DateTime(2023, 12, 31);
            Assert.Equal(10, Ertek(p, "HONAP").EgeszErtek);
            p.Karton = 1;
            p.KartonHotol = 7;
            p.KartonHoig = 9;
            Assert.Equal(3, Ertek(p, "NEGYEDEV").EgeszErtek);
        }

        /// <summary>Hungarian number words: hyphens between the thousands only above 2000; a fraction rounds to even first.</summary>
        [Theory]
        [InlineData("0", "nulla")]
        [InlineData("22", "huszonkettő")]
        [InlineData("1000", "ezer")]
        [InlineData("2000", "kétezer")]
        [InlineData("2001", "kétezer-egy")]
        [InlineData("22000", "huszonkétezer")]
        [InlineData("25300", "huszonötezer-háromszáz")]
        [InlineData("1001000", "egymillió-egyezer")]
        [InlineData("-15", "mínusz tizenöt")]
        [InlineData("12.5", "tizenkettő")]
        public void SZOVEG_words(string Szam, string Vart)
        {
            Assert.Equal(Vart, Ertek(Parameter(), "SZOVEG(" + Szam + ")").SzovegErtek);
        }

        /// <summary>FELKEREK rounds up: 0..10 places after the point, negative ones to tens, hundreds...</summary>
        [Theory]
        [InlineData("FELKEREK(1234;0)", 1234)]
        [InlineData("FELKEREK(1234.4;0)", 1235)]
        [InlineData("FELKEREK(1234.5678;2)", 1234.57)]
        [InlineData("FELKEREK(1.1;1)", 1.1)]
        [InlineData("FELKEREK(1301;-2)", 1400)]
        [InlineData("FELKEREK(1300;-2)", 1300)]
        [InlineData("FELKEREK(-1351;-2)", -1300)]
        public void FELKEREK_places(string Kifejezes, double Vart)
        {
            Ertek e = Ertek(Parameter(), Kifejezes);
            Assert.Equal(KifejezesKiertekeloLib.Ertek.Tipus.LebegopontosErtek, e.ErtekTipus);
            Assert.Equal(Vart, e.SzamErtek);
        }

        /// <summary>ATFM matches the trimmed quality code: 1 when equal, else 0.</summary>
        [Theory]
        [InlineData("21 ", "ATFM(' 21')", 1)]
        [InlineData("21", "ATFM('22')", 0)]
        [InlineData("", "ATFM('')", 1)]
        public void ATFM_match(string FoglMin, string Kifejezes, int Vart)
        {
            BerKifejezesParameter p = Parameter();
            p.AtalanyFoglMin = FoglMin;
            Assert.Equal(Vart, Ertek(p, Kifejezes).EgeszErtek);
        }

        /// <summary>
        /// The error each path reports: bracket rules of item and group codes, function
        /// argument types and counts, the payroll-only functions, division by zero, a missing
        /// exchange rate.
        /// </summary>
        [Theory]
        [InlineData(0, "[A100", "Hiányzik a jogcím záró ]-le")]
        [InlineData(0, "<BRUTTO", "Hiányzik a csoport záró >-le")]
        [InlineData(0, "[A1[00]", "Duplán szerepel a [ a(z) 4  pozíción")]
        [InlineData(0, "<BR<UTTO>", "Duplán szerepel a < a(z) 4  pozíción")]
        [InlineData(0, "[ ]", "Üres a jogcím neve")]
        [InlineData(0, "<>", "Üres a csoport neve")]
        [InlineData(0, "SZOVEG('x')", "Hiba a(z) 1. pozíción (SZOVEG): Hibás a paraméter típusa")]
        [InlineData(0, "SZOVEG()", "Hiba a(z) 1. pozíción (SZOVEG): Kevés a függvény paramétere")]
        [InlineData(0, "SZOVEG(1;2)", "Hiba a(z) 1. pozíción (SZOVEG): Túl sok a függvény paramétere")]
        [InlineData(0, "SZOVEG 5", "Hiba a(z) 1. pozíción (SZOVEG): Hiányzik a függvény paramétereinek nyitó zárójele")]
        [InlineData(0, "FELKEREK(1)", "Hiba a(z) 1. pozíción (FELKEREK): Kevés a függvény paramétere")]
        [InlineData(0, "FELKEREK(1;2;3)", "Hiba a(z) 1. pozíción (FELKEREK): Túl sok a függvény paramétere")]
        [InlineData(0, "FELKEREK(1;11)", "Hiba a(z) 1. pozíción (FELKEREK): Hibás a tizedesjegyek száma")]
        [InlineData(0, "FELKEREK(1;0-11)", "Hiba a(z) 1. pozíción (FELKEREK): Hibás a tizedesjegyek száma")]
        [InlineData(0, "FELKEREK(1;1.5)", "Hiba a(z) 1. pozíción (FELKEREK): Hibás a tizedesjegyek száma")]
        [InlineData(0, "FELKEREK('a';1)", "Hiba a(z) 1. pozíción (FELKEREK): Csak számot lehet kerekíteni")]
        [InlineData(0, "ATFM(21)", "Hiba a(z) 1. pozíción (ATFM): Hibás a paraméter típusa")]
        [InlineData(0, "O('M')", "Hiba a(z) 1. pozíción (O): Hibás a paraméter típusa")]
        [InlineData(0, "O(5)", "Hiba a(z) 1. pozíción (O): Hibás a paraméter típusa")]
        [InlineData(0, "ED(HONAP)", "Hiba a(z) 1. pozíción (ED): Hibás a paraméter típusa")]
        [InlineData(1, "ED([A100])", "Hiba a(z) 1. pozíción (ED): Az ED függvény csak a számfejtés paraméterezésben hasznáható!")]
        [InlineData(2, "EED([A100])", "Hiba a(z) 1. pozíción (EED): Az EED függvény csak a számfejtés paraméterezésben hasznáható!")]
        [InlineData(0, "HONAP/(NEGYEDEV-2)", "Hiba a(z) 6. pozíción (/): Nullával való osztás")]
        [InlineData(0, "HONAP NEGYEDEV", "Hiányzó művelet a(z) 7. pozíción")]
        [InlineData(0, "1+ARF", "Hiba a(z) 3. pozíción (ARF): Hiba: Nincs árfolyam: CHF")]
        public void Errors(int KepletTipus, string Kifejezes, string Vart)
        {
            BerKifejezesParameter p = Parameter(KepletTipus);
            p.DevrovNev = "CHF";
            Assert.Equal(Vart, Hiba(p, Kifejezes));
        }
    }
}
