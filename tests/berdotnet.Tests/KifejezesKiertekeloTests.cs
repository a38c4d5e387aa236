using KifejezesKiertekeloLib;
using Xunit;

// The test classes run one after another: Mono's test host was seen to hang and crash while parallel classes loaded assemblies at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace berdotnet.Tests
{
    /// <summary>The formula engine: parsing, precedence, conditions, functions and errors.</summary>
    public class KifejezesKiertekeloTests
    {
        private static Ertek Kiertekel(string kifejezes, out string hiba)
        {
            KifejezesKiertekelo k = new KifejezesKiertekelo(true);
            k.Kifejezes = kifejezes;
            Ertek e = k.Kiertekeles();
            hiba = k.Hibauzenet;
            return e;
        }

        private static double Szam(string kifejezes)
        {
            string hiba;
            Ertek e = Kiertekel(kifejezes, out hiba);
            Assert.True(e != null, kifejezes + ": " + hiba);
            return e.SzamErtek;
        }

        [Fact]
        public void Operators_follow_precedence_and_parentheses()
        {
            Assert.Equal(14, Szam("2+3*4"));
            Assert.Equal(20, Szam("(2+3)*4"));
            Assert.Equal(10, Szam("2*3+4"));
            Assert.Equal(3, Szam("10-4-3"));
            Assert.Equal(2.5, Szam("5/2"));
            Assert.Equal(-6, Szam("-2*3"));
            Assert.Equal(4.5, Szam("1.5*3"));
        }

        [Fact]
        public void Integer_arithmetic_stays_integer_and_division_gives_floating()
        {
            string hiba;
            Assert.Equal(Ertek.Tipus.EgeszErtek, Kiertekel("7*6", out hiba).ErtekTipus);
            Assert.Equal(Ertek.Tipus.LebegopontosErtek, Kiertekel("6/3", out hiba).ErtekTipus);
        }

        [Fact]
        public void Comparisons_and_logic_give_logical_values()
        {
            string hiba;
            Assert.True(Kiertekel("3>2 & 1<=1", out hiba).LogikaiErtek);
            Assert.False(Kiertekel("3<2 | 2<>2", out hiba).LogikaiErtek);
            Assert.True(Kiertekel("!(1=2)", out hiba).LogikaiErtek);
        }

        [Fact]
        public void Functions_choose_and_round()
        {
            Assert.Equal(10, Szam("HA(5>2;10;20)"));
            Assert.Equal(20, Szam("HA(5<2;10;20)"));
            Assert.Equal(1, Szam("MIN(3;1;2)"));
            Assert.Equal(3, Szam("MAX(3;1;2)"));
            Assert.Equal(6, Szam("SUM(1;2;3)"));
            Assert.Equal(4, Szam("ABS(-4)"));
            Assert.Equal(1300, Szam("KEREK(1250;-2)"));
        }

        [Fact]
        public void Strings_compare()
        {
            string hiba;
            Assert.True(Kiertekel("'a'='a'", out hiba).LogikaiErtek);
        }

        [Theory]
        [InlineData("2+")]
        [InlineData("(2+3")]
        [InlineData("2+3)")]
        [InlineData("1/0")]
        [InlineData("NEMLETEZO(1)")]
        [InlineData("")]
        public void Malformed_formula_gives_no_value_and_an_error(string kifejezes)
        {
            string hiba;
            Assert.Null(Kiertekel(kifejezes, out hiba));
            Assert.False(string.IsNullOrEmpty(hiba));
        }
    }
}
