using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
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

        /// <summary>The favourite lists of a user and the "favourites only" flag, and an unreadable row.</summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Favourite_lists_go_to_xml_and_back(bool csakkedvenc)
        {
            using (berdataprovider db = Provider())
            {
                bool olvasott = !csakkedvenc;
                List<string> vissza = db.BerListaParamKedvencXmlbol(db.BerListaParamKedvencXmlbe(csakkedvenc, new List<string> { "12", "7" }), ref olvasott);
                Assert.Equal(csakkedvenc, olvasott);
                Assert.Equal(new[] { "12", "7" }, vissza);

                bool marad = true;
                Assert.Empty(db.BerListaParamKedvencXmlbol("<Kedvencek", ref marad));
                Assert.True(marad);
            }
        }

        /// <summary>SMTP settings not stored yet start on port 25 as the kind asked for; stored ones are read back.</summary>
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void Smtp_settings_not_stored_start_on_port_25(int egyedi)
        {
            using (berdataprovider db = Provider())
            {
                SmptBeallitas uj = db.SmtpParameterXmlbol("", egyedi);
                Assert.Equal(25, uj.Port);
                Assert.Equal((short)egyedi, uj.Egyedi);

                SmptBeallitas tarolt = db.SmtpParameterXmlbol(db.SmtpParameterXmlbe(new SmptBeallitas { Kiszolgalo = "smtp.example.org", Port = 587, Egyedi = 1 }), egyedi);
                Assert.Equal(587, tarolt.Port);
                Assert.Equal("smtp.example.org", tarolt.Kiszolgalo);
            }
        }

        /// <summary>
        /// The further data in the "ta" form, read back the way wind_tovabbiattolt reads it: the text
        /// value first, else the date as yyyy.MM.dd, else the number with a point whatever the culture;
        /// rows without a name are left out.
        /// </summary>
        [Fact]
        public void Further_data_go_to_the_ta_form_the_transfer_reads()
        {
            CultureInfo regi = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("hu-HU");
            try
            {
                using (berdataprovider db = Provider())
                {
                    string xml = db.TovabbiAdatXmlbe(new List<TovabbiAdat>
                    {
                        new TovabbiAdat { ValtNev = "i_szakkepz", Certek = "I" },
                        new TovabbiAdat { ValtNev = "KEZDES", Dertek = new DateTime(2024, 2, 5) },
                        new TovabbiAdat { ValtNev = "EKHO", Nertek = 1.5 },
                        new TovabbiAdat { ValtNev = " ", Certek = "névtelen" }
                    });
                    var elemek = XDocument.Parse(xml).Descendants("ta").Select(xe => new { nev = xe.Attribute("nev").Value.ToUpper(), ertek = xe.Value }).ToList();
                    Assert.Equal(new[] { "I_SZAKKEPZ", "KEZDES", "EKHO" }, elemek.Select(e => e.nev));
                    Assert.Equal(new[] { "I", "2024.02.05", "1.5" }, elemek.Select(e => e.ertek));
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = regi;
            }
        }

        /// <summary>An address on one line, with the country, and without the postcode (parts left out when empty).</summary>
        [Theory]
        [InlineData("1011", "Budapest", "Fő", "utca", "1.", "2", "5", "1011 Budapest, Fő utca 1. 2/5", "Budapest, Fő utca 1. 2/5")]
        [InlineData("", "Szeged", "", "", "", "", "", "Szeged", "Szeged")]
        [InlineData("6720", "", "Kárász", "utca", "3", "", "", "6720, Kárász utca 3", "Kárász utca 3")]
        public void Address_reads_as_one_line(string irszam, string telepules, string kozterulet, string jelleg, string hazszam, string emelet, string ajto, string egysor, string irszamnelkul)
        {
            using (berdataprovider db = Provider())
            {
                cimtipus cim = new cimtipus { Irszam = irszam, Telepules = telepules, Kozterulet = kozterulet, KozteruletJelleg = jelleg, Hazszam = hazszam, Emelet = emelet, Ajto = ajto };
                Assert.Equal(egysor, db.CimtipusToString(cim));
                Assert.Equal(irszamnelkul, db.CimtipusToStringIrszamNelkul(cim));
                Assert.Equal(egysor, db.CimtipusToStringOrszaggal(cim));
                cim.Orszag = "Ausztria";
                Assert.Equal("Ausztria, " + egysor, db.CimtipusToStringOrszaggal(cim));
            }
        }

        /// <summary>
        /// The public charge of simplified employment before 2017: fixed amounts by kind (from 2017 a share of the
        /// minimum wage stored as the parameter value MB, which needs the database).
        /// </summary>
        [Theory]
        [InlineData("05", "2016-12-31", 500)]
        [InlineData("07", "2010-01-01", 1000)]
        [InlineData("01", "2024-06-01", 0)]
        public void Simplified_employment_charge_follows_kind_and_date(string jelleg, string datum, int kozteher)
        {
            using (berdataprovider db = Provider())
            {
                Assert.Equal((decimal)kozteher, db.EgyszerusitettFoglalkoztatásKozteherSzamol(jelleg, DateTime.Parse(datum, CultureInfo.InvariantCulture)));
            }
        }

        /// <summary>
        /// The headcount drops the days of a run of sick days longer than the limit, also when the run
        /// starts in the previous year; a shorter run leaves the headcount as it is.
        /// </summary>
        [Fact]
        public void Long_sick_runs_come_off_the_headcount()
        {
            using (berdataprovider db = Provider())
            {
                LetszamDolgozo dolgozo = new LetszamDolgozo();
                for (int i = 0; i < 365; i++) dolgozo.Napok[i] = 1;
                for (int i = 360; i < 365; i++) dolgozo.KiesElozo[i] = 1;   // 27-31 December of the year before
                for (int i = 0; i < 10; i++) dolgozo.KiesNapok[i] = 1;      // 1-10 January: a run of 15 days
                for (int i = 100; i < 105; i++) dolgozo.KiesNapok[i] = 1;   // a run of 5 days
                db.TappenzEllenoriz(ref dolgozo, 2023, 10, new short[366]);
                Assert.All(dolgozo.Napok.Take(10), n => Assert.Equal(0, n));
                Assert.Equal(1, dolgozo.Napok[10]);
                Assert.All(dolgozo.Napok.Skip(100).Take(5), n => Assert.Equal(1, n));
            }
        }
    }
}
