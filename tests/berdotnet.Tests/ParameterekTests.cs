using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace berdotnet.Tests
{
    /// <summary>The further data (további adatok) as wind_tovabbiadat stores and reads them, by their type.</summary>
    public class ParameterekTests
    {
        private static berdataprovider Provider() { return new berdataprovider(DataModelTests.CegConn, DataModelTests.KozosConn); }

        /// <summary>
        /// Rows read back carry the stored text beside a changed number or date; the XML takes the
        /// field that ValtTipus names, and reading it back fills only that field.
        /// </summary>
        [Fact]
        public void Further_data_go_to_xml_and_back_by_their_type()
        {
            using (berdataprovider db = Provider())
            {
                List<TovabbiAdat> adatok = new List<TovabbiAdat>
                {
                    new TovabbiAdat { ValtNev = "SZAM", ValtTipus = "N", Certek = "12", Nertek = 15.5 },
                    new TovabbiAdat { ValtNev = "DATUM", ValtTipus = "D", Certek = "2020.01.01", Dertek = new DateTime(2021, 3, 5) },
                    new TovabbiAdat { ValtNev = "SZOVEG", ValtTipus = "C", Certek = "2021.03.05", Nertek = 7 },
                };
                Dictionary<string, string> ta = XDocument.Parse(db.TovabbiAdatXmlbe(adatok)).Descendants("ta")
                    .ToDictionary(x => (string)x.Attribute("nev"), x => x.Value);
                Assert.Equal("15.5", ta["SZAM"]);
                Assert.Equal("2021.03.05", ta["DATUM"]);
                Assert.Equal("2021.03.05", ta["SZOVEG"]);

                TovabbiAdat szam = new TovabbiAdat { ValtTipus = "N" }, datum = new TovabbiAdat { ValtTipus = "D" }, szoveg = new TovabbiAdat { ValtTipus = "C" };
                berdataprovider.TovabbiAdatErtekbe(szam, ta["SZAM"]);
                berdataprovider.TovabbiAdatErtekbe(datum, ta["DATUM"]);
                berdataprovider.TovabbiAdatErtekbe(szoveg, ta["SZOVEG"]);
                Assert.Equal(15.5, szam.Nertek);
                Assert.Null(szam.Certek);
                Assert.Equal(new DateTime(2021, 3, 5), datum.Dertek);
                Assert.Null(datum.Certek);
                Assert.Equal("2021.03.05", szoveg.Certek);
                Assert.Null(szoveg.Dertek);
            }
        }

        /// <summary>An imported row has no type: its text is kept as text.</summary>
        [Fact]
        public void Further_data_without_a_type_keep_their_text()
        {
            using (berdataprovider db = Provider())
            {
                string xml = db.TovabbiAdatXmlbe(new List<TovabbiAdat> { new TovabbiAdat { ValtNev = "IMP", Certek = "123" } });
                Assert.Equal("123", XDocument.Parse(xml).Descendants("ta").Single().Value);
            }
        }
    }
}
