using System;
using System.Collections.Generic;
using System.IO;
using PdfSharpCore.Pdf.IO;
using Xunit;

namespace berdotnet.Tests
{
    /// <summary>
    /// The list writers without WPF: a PDF list written by TPDFReport (over the DebenuPDFLibraryDLL1014
    /// stand-in) and an Excel workbook written by the Spire.Xls stand-in, each read back from the file.
    /// </summary>
    public class ListakTests
    {
        static string Mappa()
        {
            string dir = Path.Combine(Path.GetTempPath(), "listak-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        static TPDFReport Lista(string fajl, int sorok)
        {
            TPDFReport r = new TPDFReport("DebenuPDFLibraryDLL1014.dll", false);
            r.fname = fajl;
            r.cegnev = "Próba Kft.";
            r.Oldalszamkell = true;
            r.Oldalszampos = 1;
            r.FoFejlec.listanev = "Csoportos munkabér utalás";
            r.FoFejlec.SzuroAdd("Számfejtés időszaka: 2024.01.01-2024.01.31");
            r.FoFejlecPrint(true);
            r.r[1].oszlopokszama = 3;
            r.r[1].fontsize = 10;
            r.r[1].fejfontstyle = 2;
            r.r[1].fejlecadat[0] = "Név"; r.r[1].fejlecadat[1] = "Bankszámlaszám"; r.r[1].fejlecadat[2] = "Utalt összeg";
            r.r[1].szelesseg[0] = 40; r.r[1].szelesseg[1] = 30; r.r[1].szelesseg[2] = 30;
            r.r[1].igazitas[2] = 2;
            for (int i = 0; i < sorok; i++)
            {
                r.r[1].adat[0] = "Árvíztűrő Tükörfúrógép " + i;
                r.r[1].adat[1] = "11773016-11111111";
                r.r[1].adat[2] = (1000 * i).ToString("#,##0");
                r.TablazatSorRajzol(1, i == 0);
            }
            r.Vonalrajzol(0, 100);
            r.Veglegesit();
            r.kellsave = true;
            return r;
        }

        [Fact]
        public void PdfListaIrEsVisszaolvas()
        {
            string dir = Mappa();
            string fajl = Path.Combine(dir, "lista.pdf");
            TPDFReport r = Lista(fajl, 150);
            byte[] adat = new byte[1];
            Assert.True(r.pdfSave(ref adat));
            Assert.True(File.Exists(fajl));
            Assert.Equal(File.ReadAllBytes(fajl), adat);
            using (var doc = PdfReader.Open(fajl, PdfDocumentOpenMode.Import))
            {
                Assert.True(doc.PageCount >= 2, "150 rows do not fit on one page");
            }
        }

        [Fact]
        public void PdfOsszefuzSorszamozElkodol()
        {
            string dir = Mappa();
            string a = Path.Combine(dir, "a.pdf"), b = Path.Combine(dir, "b.pdf"), osszes = Path.Combine(dir, "ossz.pdf"), kodolt = Path.Combine(dir, "kodolt.pdf");
            byte[] adat = new byte[1];
            Assert.True(Lista(a, 10).pdfSave(ref adat));
            Assert.True(Lista(b, 10).pdfSave(ref adat));
            string hiba = string.Empty;
            TPDFReport r = new TPDFReport("DebenuPDFLibraryDLL1014.dll", false);
            Assert.True(r.PdfOsszefuz(new List<string> { a, b }, osszes, ref hiba), hiba);
            Assert.True(r.PdfSorszamoz(osszes));
            Assert.True(r.PdfElkodol(osszes, kodolt, "titok", ref hiba), hiba);
            Assert.ThrowsAny<Exception>(() => PdfReader.Open(kodolt, PdfDocumentOpenMode.Import).Dispose());
            using (var doc = PdfReader.Open(kodolt, "titok", PdfDocumentOpenMode.Import))
            {
                Assert.Equal(2, doc.PageCount);
            }
        }

        [Fact]
        public void ExcelIrEsVisszaolvas()
        {
            string dir = Mappa();
            string fajl = Path.Combine(dir, "lista.xlsx");
            Spire.Xls.Workbook wb = new Spire.Xls.Workbook();
            Spire.Xls.Worksheet ws = wb.Worksheets[0];
            ws.Range["A1"].Value2 = "Név";
            ws.Range["B1"].Value2 = 12.5;
            ws.Range[2, 1].Text = "Árvíztűrő";
            ws.Range["A1"].Style.Font.IsBold = true;
            ws.Range["D2:F2"].Merge();
            ws.Range["E3"].Value2 = "'0012";
            wb.SaveToFile(fajl, Spire.Xls.FileFormat.Version2010);

            Spire.Xls.Workbook be = new Spire.Xls.Workbook();
            be.LoadFromFile(fajl);
            Spire.Xls.Worksheet s = be.Worksheets[0];
            Assert.Equal("Név", s.Range["A1"].Value2);
            Assert.Equal(12.5, s.Range["B1"].Value2);
            Assert.Equal("Árvíztűrő", s.Range[2, 1].Text);
            Assert.True(s.Range["A1"].Style.Font.IsBold);
            Assert.True(s.Range["E2"].HasMerged);
            Assert.Equal("0012", s.Range["E3"].Value2);
            Assert.True(s.Range["A1"].HasString);
            Assert.True(s.Range["B1"].HasNumber);

            string pdf = Path.Combine(dir, "lista.pdf");
            be.SaveToFile(pdf, Spire.Xls.FileFormat.PDF);
            using (var doc = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
            {
                Assert.Equal(1, doc.PageCount);
            }
        }
    }
}
