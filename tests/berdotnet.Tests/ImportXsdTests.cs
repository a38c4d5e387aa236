using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace berdotnet.Tests
{
    /// <summary>
    /// The import schemas shipped under data\ beside berdotnet.exe, through the import's own check
    /// (XmlImport.ValidateXmlWithXsd, as wind_cegynyit calls it before each import): a file holding what the import
    /// reads passes, a file of another export version gets the import's message, and a part that lacks what the import
    /// reads from it is stopped by the schema.
    /// </summary>
    public class ImportXsdTests
    {
        private const string Ceg = "<cegImport xmlns=\"ValidCegImp\" verzio=\"{0}\"><cegadat><cegnev>Teszt Kft.</cegnev></cegadat>" +
            "<szervek><sz><kod>1</kod><azon>K</azon><megnev>Központ</megnev></sz></szervek>" +
            "<dolg {1}><dadat><adoszam>8123456789</adoszam></dadat><dolgalk daid=\"7\"><alk_azon>P</alk_azon></dolgalk></dolg></cegImport>";
        private const string Kozos = "<kozosImport xmlns=\"ValidCegImp\" verzio=\"{0}\"><evespar ev=\"2025\"><naptar><nap d=\"2025-01-01\">2</nap></naptar></evespar>" +
            "<nyelv><ny azon=\"1\">angol</ny></nyelv></kozosImport>";

        private static bool Ellenoriz(string xml, string xsd, string csomopont, out string hiba)
        {
            string fajl = Path.GetTempFileName();
            File.WriteAllText(fajl, xml);
            try
            {
                Type t = typeof(berdataprovider).Assembly.GetType("berdotnet.XmlImport", true);
                object[] args = { fajl, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", xsd), csomopont, string.Empty };
                bool ok = (bool)t.GetMethod("ValidateXmlWithXsd").Invoke(Activator.CreateInstance(t, true), args);
                hiba = (string)args[3];
                return ok;
            }
            finally { File.Delete(fajl); }
        }

        [Theory]
        [InlineData(Ceg, "berimport.xsd", "cegImport")]
        [InlineData(Kozos, "berkozos.xsd", "kozosImport")]
        public void A_file_holding_what_the_import_reads_validates(string minta, string xsd, string csomopont)
        {
            string hiba;
            Assert.True(Ellenoriz(string.Format(minta, "2", "dkod=\"12\""), xsd, csomopont, out hiba), hiba);
        }

        [Fact]
        public void A_file_of_another_export_version_gets_the_version_message()
        {
            string hiba;
            Assert.False(Ellenoriz(string.Format(Ceg, "1", "dkod=\"12\""), "berimport.xsd", "cegImport", out hiba));
            Assert.StartsWith("Az adatok nem a megfelelő Ber32 program verzióval", hiba);
        }

        [Fact]
        public void An_employee_without_its_code_is_stopped_by_the_schema()
        {
            string hiba;
            Assert.False(Ellenoriz(string.Format(Ceg, "2", ""), "berimport.xsd", "cegImport", out hiba));
            Assert.Contains("dkod", hiba);
        }
    }
}
