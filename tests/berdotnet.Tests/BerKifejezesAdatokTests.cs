using System;
using BerKifejezesKiertekelo;
using KifejezesKiertekeloLib;
using Xunit;

namespace berdotnet.Tests
{
    /// <summary>
    /// The formula functions whose data BerKifejezesParameter.Adatok reads, joined to the engine as
    /// BerKifejezesTests joins it. Every one of them reads the company's tables (payroll rows and
    /// their earlier versions, the employments, time data, the company's KIVA flag and monthly
    /// training entitlement, the form formulas, haulage hours), which cannot be reached here; what
    /// they decide from the parameter's own period alone is checked.
    /// </summary>
    public class BerKifejezesAdatokTests
    {
        private static ITokenErtelmezo Ertelmezo(string Nev, BerKifejezesParameter BerPar)
        {
            Type t = typeof(BerKifejezesParameter).Assembly.GetType("BerKifejezesKiertekelo." + Nev, true);
            return (ITokenErtelmezo)Activator.CreateInstance(t, BerPar);
        }

        private static double Ertek(int KepletTipus, DateTime Tol, DateTime Ig, string Kifejezes)
        {
            BerKifejezesParameter p = new BerKifejezesParameter(new berdataprovider(DataModelTests.CegConn, DataModelTests.KozosConn));
            p.KepletTipus = KepletTipus;
            p.Szamfejtdat = Ig;
            p.Datumtol = Tol;
            p.Datumig = Ig;
            KifejezesKiertekelo k = new KifejezesKiertekelo(true);
            k.ErtelmezoRegisztralas(Ertelmezo("BerFunkcioErtelmezo", p));
            k.ErtelmezoRegisztralas(Ertelmezo("BerNevErtelmezo", p));
            k.ErtelmezoRegisztralas(Ertelmezo("BerOtherTokenErtelmezo", p));
            k.Kifejezes = Kifejezes;
            Ertek e = k.Kiertekeles();
            Assert.True(e != null, Kifejezes + ": " + k.Hibauzenet);
            return e.LebegopontosErtek;
        }

        [Fact]
        public void Headcount_of_an_interval_ending_before_it_starts_is_zero()
        {
            // LETSZAMINT May..April: no day to count, so no employment is read.
            Assert.Equal(0.0, Ertek(1, new DateTime(2024, 5, 1), new DateTime(2024, 5, 31), "LETSZAMINT(2024;5;2024;4;'M')"));
        }
    }
}
