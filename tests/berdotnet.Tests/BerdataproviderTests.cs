using Xunit;

namespace berdotnet.Tests
{
    /// <summary>The berdataprovider members that work without a database.</summary>
    public class BerdataproviderTests
    {
        private static berdataprovider Provider() { return new berdataprovider(DataModelTests.CegConn, DataModelTests.KozosConn); }

        [Fact]
        public void Address_goes_to_xml_and_back()
        {
            using (berdataprovider db = Provider())
            {
                cimtipus cim = new cimtipus { Orszag = "Magyarország", Irszam = "1011", Telepules = "Budapest", Kozterulet = "Fő", KozteruletJelleg = "utca", Hazszam = "1." };
                cimtipus vissza = db.CimXmlbol(db.CimXmlbe(cim));
                Assert.Equal("1011", vissza.Irszam);
                Assert.Equal("Budapest", vissza.Telepules);
                Assert.Equal("Fő", vissza.Kozterulet);
                Assert.Equal("1.", vissza.Hazszam);
            }
        }

        [Fact]
        public void Unreadable_address_xml_gives_an_empty_address()
        {
            using (berdataprovider db = Provider())
            {
                Assert.Equal("", db.CimXmlbol(null).Telepules);
                Assert.Equal("", db.CimXmlbol("<nem cím").Telepules);
            }
        }
    }
}
