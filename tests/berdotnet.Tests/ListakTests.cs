using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using alteto;
using ClosedXML.Excel;
using PdfSharpCore.Pdf.Content;
using PdfSharpCore.Pdf.Content.Objects;
using PdfSharpCore.Pdf.IO;
using Xunit;

namespace berdotnet.Tests
{
    /// <summary>
    /// The list writers without WPF, each read back from the file it wrote: the parameterised lists
    /// (BerCsvcreate filling a template as ParameterezettListaClass.EgyNyomtKitolt drives it, the
    /// PDFs then merged, numbered and encrypted by TPDFReport as wind_parameterezettlista does), the
    /// Excel exports without a template (as wind_efoglalklista and wind_onkentesfelosztas write
    /// them), the template's sheets and names as wind_listapar lists them (exceltools), and the PDF
    /// lists of TPDFReport (as BerPdf.UtalandoBerekIr draws them). Workbooks are read back with
    /// ClosedXML, PDFs with PdfSharpCore. (No program code writes CSV: BerCsvcreate writes xlsx/pdf.)
    /// </summary>
    public class ListakTests
    {
        // prgvar.XlsPass can't be read under Mono (prgvar holds WPF fields): a template password of our own
        const string Jelszo = "sablonjelszo";

        static string Mappa()
        {
            string dir = Path.Combine(Path.GetTempPath(), "listak-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// A list template. Sheet "Lista": the company name in the named cell "cegnev", a header row,
        /// the repeated block "ism" (A3:E4) holding the named cells "nev", "adoazon" and "osszeg"
        /// (format "# ##0"), D3 = C3*2, the row condition E3 = C3&gt;0 and a note row, then a closing
        /// row. Sheet "Összesítő": a total written by address.
        /// </summary>
        static string Sablon(string dir)
        {
            string fajl = Path.Combine(dir, "sablon.xlsx");
            using (var wb = new XLWorkbook())
            {
                var ws = wb.AddWorksheet("Lista");
                wb.DefinedNames.Add("cegnev", ws.Range("A1"));
                ws.Cell("A2").Value = "Név"; ws.Cell("B2").Value = "Adóazonosító"; ws.Cell("C2").Value = "Összeg"; ws.Cell("D2").Value = "Dupla";
                ws.Cell("C3").Style.NumberFormat.Format = "# ##0";
                ws.Cell("D3").FormulaA1 = "C3*2";
                ws.Cell("E3").FormulaA1 = "C3>0";
                ws.Cell("A4").Value = "Megjegyzés:";
                ws.Row(3).Height = 30;
                wb.DefinedNames.Add("nev", ws.Range("A3"));
                wb.DefinedNames.Add("adoazon", ws.Range("B3"));
                wb.DefinedNames.Add("osszeg", ws.Range("C3"));
                wb.DefinedNames.Add("ism", ws.Range("A3:E4"));
                ws.Cell("A5").Value = "Vége";
                var ossz = wb.AddWorksheet("Összesítő");
                ossz.Cell("A2").Value = "Összesen:";
                wb.SaveAs(fajl);
            }
            return fajl;
        }

        /// <summary>
        /// EgyNyomtKitolt's steps for one list: a cell by name and one by address on another sheet
        /// (range type 0), the repeated block (range type 3) once per record, IsmetlesVege, the rows
        /// with a FALSE condition hidden, then saved as xlsx or pdf.
        /// </summary>
        static BerCsvcreate Kitolt(string sablon, string cel, IList<Tuple<string, string, decimal>> sorok, bool pdf, bool egyoldalas = false)
        {
            BerCsvcreate exc = new BerCsvcreate(sablon, Jelszo);
            exc.FileName = cel;
            exc.Sheetcsere(0);
            exc.CellaIr("cegnev", null, null, "Próba Kft.");
            exc.IsmetlendoRangeBeallit("ism");
            foreach (var s in sorok)
            {
                exc.UjIsmetles();
                exc.CopyIsmToSeged();
                exc.SegedCellaIr("nev", null, null, s.Item1);
                exc.SegedCellaIr("adoazon", null, null, s.Item2);
                exc.SegedCellaIr("osszeg", null, null, s.Item3);
                exc.IsmetlendoVege();
            }
            exc.Sheetcsere(1);
            exc.CellaIr("", 2, "B", sorok.Sum(s => s.Item3));
            exc.IsmetlesVege();
            exc.HideNullRows("E");
            if (pdf) exc.SaveasPdf(egyoldalas); else exc.SaveasXlsx();
            return exc;
        }

        static readonly Tuple<string, string, decimal>[] Dolgozok =
        {
            Tuple.Create("Kiss Anna", "0812345678", 1234567m),
            Tuple.Create("Nagy Béla", "8123456789", 0m),
            Tuple.Create("Tóth Cecília", "8234567890", 250000m),
        };

        [Fact]
        public void Parameterezett_lista_xlsx_sablonbol()
        {
            string dir = Mappa();
            string cel = Path.Combine(dir, "lista.xlsx");
            BerCsvcreate exc = Kitolt(Sablon(dir), cel, Dolgozok, false);
            Assert.Equal(string.Empty, exc.ErrorMess);

            using (var wb = new XLWorkbook(cel))
            {
                var ws = wb.Worksheet(1);
                Assert.Equal("Próba Kft.", ws.Cell("A1").GetString());
                // one two-row block a record, in order, each the template's block filled anew
                for (int i = 0; i < Dolgozok.Length; i++)
                {
                    int sor = 3 + 2 * i;
                    Assert.Equal(Dolgozok[i].Item1, ws.Cell(sor, 1).GetString());
                    // text stays text, with its leading zero
                    Assert.Equal(XLDataType.Text, ws.Cell(sor, 2).DataType);
                    Assert.Equal(Dolgozok[i].Item2, ws.Cell(sor, 2).GetString());
                    Assert.True(ws.Cell(sor, 2).Style.IncludeQuotePrefix);
                    // the amount is a number in the template's format
                    Assert.Equal((double)Dolgozok[i].Item3, ws.Cell(sor, 3).GetDouble());
                    Assert.Equal("# ##0", ws.Cell(sor, 3).Style.NumberFormat.Format);
                    // the block's formula is frozen to the value of its own record
                    Assert.False(ws.Cell(sor, 4).HasFormula);
                    Assert.Equal(2 * (double)Dolgozok[i].Item3, ws.Cell(sor, 4).GetDouble());
                    Assert.Equal("Megjegyzés:", ws.Cell(sor + 1, 1).GetString());
                    Assert.Equal(30, ws.Row(sor).Height);
                    // a record whose condition is FALSE is hidden
                    Assert.Equal(Dolgozok[i].Item3 == 0, ws.Row(sor).IsHidden);
                }
                // the rows below the block moved down, and the block's name covers every repetition
                Assert.Equal("Vége", ws.Cell(9, 1).GetString());
                Assert.Equal("A3:E8", wb.DefinedNames.Single(d => d.Name == "ism").Ranges.Single().RangeAddress.ToStringRelative());
                // the cell given by address went to the sheet chosen
                Assert.Equal(1484567.0, wb.Worksheet(2).Cell("B2").GetDouble());
                Assert.Equal("Adóazonosító", ws.Cell("B2").GetString());
            }
        }

        /// <summary>The number of texts drawn on each page of the PDF.</summary>
        static int[] Szovegek(string fajl)
        {
            using (var doc = PdfReader.Open(fajl, PdfDocumentOpenMode.ReadOnly))
            {
                return doc.Pages.Cast<PdfSharpCore.Pdf.PdfPage>().Select(p => Szovegek(ContentReader.ReadContent(p))).ToArray();
            }
        }

        static int Szovegek(CObject o)
        {
            COperator op = o as COperator;
            if (op != null) return op.OpCode.Name == "Tj" || op.OpCode.Name == "TJ" ? 1 : 0;
            CSequence sq = o as CSequence;
            int db = 0;
            for (int i = 0; sq != null && i < sq.Count; i++) db += Szovegek(sq[i]);
            return db;
        }

        [Fact]
        public void Parameterezett_pdf_listak_osszefuzve_sorszamozva_titkositva()
        {
            string dir = Mappa();
            string sablon = Sablon(dir);
            var reszek = new List<string>();
            // one PDF an employee (EgyNyomtKitolt called per employee), then merged for the recipient
            foreach (var d in Dolgozok)
            {
                string cel = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".pdf");
                Assert.Equal(string.Empty, Kitolt(sablon, cel, new[] { d }, true).ErrorMess);
                reszek.Add(cel);
            }
            int lapok = reszek.Sum(f => { using (var doc = PdfReader.Open(f, PdfDocumentOpenMode.Import)) return doc.PageCount; });
            Assert.True(lapok >= Dolgozok.Length);

            string osszes = Path.Combine(dir, "lista.pdf"), kuldott = Path.Combine(dir, "kuldott.pdf");
            string hiba = string.Empty;
            TPDFReport r = new TPDFReport("DebenuPDFLibraryDLL1014.dll", false);
            Assert.True(r.PdfOsszefuz(reszek, osszes, ref hiba), hiba);
            int[] elotte = Szovegek(osszes);
            Assert.Equal(lapok, elotte.Length);
            Assert.True(r.PdfSorszamoz(osszes));
            // one more text on every page: its number
            Assert.Equal(elotte.Select(n => n + 1).ToArray(), Szovegek(osszes));
            Assert.True(r.PdfElkodol(osszes, kuldott, "titok", ref hiba), hiba);
            Assert.ThrowsAny<Exception>(() => PdfReader.Open(kuldott, PdfDocumentOpenMode.Import).Dispose());
            using (var doc = PdfReader.Open(kuldott, "titok", PdfDocumentOpenMode.Import))
            {
                Assert.Equal(lapok, doc.PageCount);
            }
        }

        /// <summary>A long list fills several pages, unless the list is to be printed on one page (EgyoldalasLista).</summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Hosszu_pdf_lista_egyoldalasan_egy_lapra_fer(bool egyoldalas)
        {
            string dir = Mappa();
            string cel = Path.Combine(dir, "lista.pdf");
            var sorok = Enumerable.Range(1, 60).Select(i => Tuple.Create("Dolgozó " + i, i.ToString("0000000000"), 1000m * i)).ToList();
            Assert.Equal(string.Empty, Kitolt(Sablon(dir), cel, sorok, true, egyoldalas).ErrorMess);
            using (var doc = PdfReader.Open(cel, PdfDocumentOpenMode.Import))
            {
                // sheet 1 and sheet 2 are drawn on their own pages
                if (egyoldalas) Assert.Equal(2, doc.PageCount);
                else Assert.True(doc.PageCount > 2, doc.PageCount + " pages");
            }
        }

        /// <summary>
        /// An Excel export without a template, as wind_efoglalklista and wind_onkentesfelosztas write
        /// it: a merged, centred title, a bold header, text, numbers in "# ##0", a page break before
        /// the next block.
        /// </summary>
        [Fact]
        public void Excel_export_sablon_nelkul()
        {
            string dir = Mappa();
            string cel = Path.Combine(dir, "export.xlsx");
            BerCsvcreate csv = new BerCsvcreate("", Jelszo);
            csv.FileName = cel;
            MyExcelCella cella = new MyExcelCella();
            cella.FontBold = true;
            csv.CellaOsszevon(1, 1, "A", "D");
            csv.CellaIr(1, 1, "Felosztási lista");
            csv.CellaIgazit(1, 1, 2);
            csv.CellaFont(1, 1, cella);
            csv.CellaIr(2, 1, "Dolgozó neve");
            csv.CellaFont(2, 1, cella);
            csv.CellaIr(2, 2, "Adóazonosító");
            csv.CellaFont(2, 2, cella);
            cella.FontBold = false;
            csv.CellaIr(3, 1, "Kiss Anna");
            csv.CellaFont(3, 1, cella);
            csv.CellaIr(3, 2, "0812345678");
            csv.CellaIr(3, 3, (decimal)7.5);
            csv.CellaIr(3, 4, (decimal)125000);
            csv.CellaFormatum(3, 4, "# ##0");
            csv.CellaIgazit(3, 4, 3);
            csv.CellaIr1(4, 1, "Vevő Kft.");
            csv.HorizontalBreak(5, "A");
            csv.CellaIr(5, 1, "Következő pénztár");
            csv.AutoFitColum(1);
            csv.SaveasXlsx();
            Assert.Equal(string.Empty, csv.ErrorMess);

            using (var wb = new XLWorkbook(cel))
            {
                var ws = wb.Worksheet(1);
                Assert.Contains(ws.MergedRanges, m => m.RangeAddress.ToStringRelative() == "A1:D1");
                Assert.Equal(XLAlignmentHorizontalValues.Center, ws.Cell(1, 1).Style.Alignment.Horizontal);
                Assert.True(ws.Cell(2, 2).Style.Font.Bold);
                Assert.False(ws.Cell(3, 1).Style.Font.Bold);
                Assert.Equal("Kiss Anna", ws.Cell(3, 1).GetString());
                Assert.Equal(XLDataType.Text, ws.Cell(3, 2).DataType);
                Assert.Equal("0812345678", ws.Cell(3, 2).GetString());
                Assert.Equal(7.5, ws.Cell(3, 3).GetDouble());
                Assert.Equal(125000.0, ws.Cell(3, 4).GetDouble());
                Assert.Equal("# ##0", ws.Cell(3, 4).Style.NumberFormat.Format);
                Assert.Equal("125 000", ws.Cell(3, 4).GetFormattedString());
                Assert.Equal(XLAlignmentHorizontalValues.Right, ws.Cell(3, 4).Style.Alignment.Horizontal);
                // CellaIr1 writes the text as it is, not marked as text
                Assert.Equal("Vevő Kft.", ws.Cell(4, 1).GetString());
                Assert.False(ws.Cell(4, 1).Style.IncludeQuotePrefix);
                Assert.True(ws.Cell(3, 1).Style.IncludeQuotePrefix);
                // the next block starts on a new page
                Assert.Equal(new[] { 4 }, ws.PageSetup.RowBreaks.ToArray());
            }
        }

        /// <summary>A page break goes onto the sheet chosen by Sheetcsere, not onto the active one.</summary>
        [Fact]
        public void Oldaltores_a_valasztott_munkalapra()
        {
            string dir = Mappa();
            string cel = Path.Combine(dir, "lista.xlsx");
            BerCsvcreate exc = new BerCsvcreate(Sablon(dir), Jelszo);
            exc.FileName = cel;
            exc.Sheetcsere(1);
            exc.HorizontalBreak(3, "A");
            exc.SaveasXlsx();
            Assert.Equal(string.Empty, exc.ErrorMess);
            using (var wb = new XLWorkbook(cel))
            {
                Assert.Empty(wb.Worksheet(1).PageSetup.RowBreaks);
                Assert.Equal(new[] { 2 }, wb.Worksheet(2).PageSetup.RowBreaks.ToArray());
            }
        }

        /// <summary>
        /// A failing step throws nothing: it leaves its message in ErrorMess, which the later steps do
        /// not clear, so the caller that reads ErrorMess after saving (EgyNyomtKitolt) reports the list
        /// as failed.
        /// </summary>
        [Theory]
        [InlineData("sablon")]
        [InlineData("munkalap")]
        [InlineData("sor")]
        [InlineData("nev")]
        [InlineData("blokk")]
        [InlineData("mentes")]
        public void Hibas_lepes_ErrorMess_ben_marad(string lepes)
        {
            string dir = Mappa();
            string sablon = Sablon(dir);
            if (lepes == "sablon") File.WriteAllText(sablon, "nem munkafüzet");
            BerCsvcreate exc = new BerCsvcreate(sablon, Jelszo);
            // "mentes": the file name is a folder
            exc.FileName = lepes == "mentes" ? dir : Path.Combine(dir, "lista.xlsx");
            switch (lepes)
            {
                case "munkalap": exc.Sheetcsere(9); break;
                case "sor": exc.CellaIr(null, 1, 5m); break;
                case "nev": exc.CellaIr("nincsilyen", null, null, "x"); break;
                case "blokk": exc.IsmetlendoRangeBeallit("nincsilyen"); break;
            }
            if (lepes != "sablon") exc.CellaIr("cegnev", null, null, "Próba Kft.");
            exc.SaveasXlsx();
            Assert.NotEqual(string.Empty, exc.ErrorMess);
        }

        /// <summary>HideNullRows hides a row whose condition cell is FALSE, as a formula's result or a value; nothing else.</summary>
        [Theory]
        [InlineData("=1>2", true)]
        [InlineData("=1<2", false)]
        [InlineData("hamis", true)]
        [InlineData("igaz", false)]
        [InlineData("FALSE", false)]
        [InlineData("0", false)]
        [InlineData("", false)]
        public void Sor_rejtese_feltetel_szerint(string feltetel, bool rejtett)
        {
            string dir = Mappa();
            string sablon = Path.Combine(dir, "sablon.xlsx"), cel = Path.Combine(dir, "lista.xlsx");
            using (var wb = new XLWorkbook())
            {
                var ws = wb.AddWorksheet("Lista");
                ws.Cell("A1").Value = "Név";
                ws.Cell("A2").Value = "Kiss Anna";
                var c = ws.Cell("C2");
                if (feltetel.StartsWith("=")) c.FormulaA1 = feltetel.Substring(1);
                else if (feltetel == "hamis") c.Value = false;
                else if (feltetel == "igaz") c.Value = true;
                else if (feltetel == "0") c.Value = 0;
                else if (feltetel != "") c.Value = feltetel;
                ws.Cell("A3").Value = "Vége";
                wb.SaveAs(sablon);
            }
            BerCsvcreate exc = new BerCsvcreate(sablon, Jelszo);
            exc.FileName = cel;
            exc.HideNullRows("C");
            exc.SaveasXlsx();
            Assert.Equal(string.Empty, exc.ErrorMess);
            using (var wb = new XLWorkbook(cel))
            {
                Assert.Equal(rejtett, wb.Worksheet(1).Row(2).IsHidden);
                Assert.False(wb.Worksheet(1).Row(1).IsHidden);
            }
        }

        /// <summary>The condition cell in the sheet's last used row is checked too.</summary>
        [Fact]
        public void Sor_rejtese_az_utolso_soron()
        {
            string dir = Mappa();
            string sablon = Path.Combine(dir, "sablon.xlsx"), cel = Path.Combine(dir, "lista.xlsx");
            using (var wb = new XLWorkbook())
            {
                var ws = wb.AddWorksheet("Lista");
                ws.Cell("A1").Value = "Név";
                ws.Cell("A2").Value = "Kiss Anna";
                ws.Cell("C2").Value = false;
                wb.SaveAs(sablon);
            }
            BerCsvcreate exc = new BerCsvcreate(sablon, Jelszo);
            exc.FileName = cel;
            exc.HideNullRows("C");
            exc.SaveasXlsx();
            Assert.Equal(string.Empty, exc.ErrorMess);
            using (var wb = new XLWorkbook(cel))
            {
                Assert.True(wb.Worksheet(1).Row(2).IsHidden);
            }
        }

        /// <summary>
        /// A named range of several columns with a vertically merged cell: the merge is listed and
        /// counted once, as its top cell, and every other cell of the range once, row by row.
        /// </summary>
        [Fact]
        public void Nevesitett_tartomany_cellai_fuggoleges_osszevonassal()
        {
            string dir = Mappa();
            string sablon = Path.Combine(dir, "sablon.xlsx");
            using (var wb = new XLWorkbook())
            {
                var ws = wb.AddWorksheet("Lista");
                ws.Range("A1:A2").Merge();
                wb.DefinedNames.Add("tabla", ws.Range("A1:C2"));
                wb.SaveAs(sablon);
            }
            BerCsvcreate exc = new BerCsvcreate(sablon, Jelszo);
            var cellak = exc.GetCellsInNamedRange("tabla").Select(c => Tuple.Create(c.Row, c.Column)).ToArray();
            Assert.Equal(new[] { Tuple.Create(1, 1), Tuple.Create(1, 2), Tuple.Create(1, 3), Tuple.Create(2, 2), Tuple.Create(2, 3) }, cellak);
            Assert.Equal(5, exc.GetCellCountInNamedRange("tabla"));
            Assert.Equal(string.Empty, exc.ErrorMess);
        }

        /// <summary>The sheets of a template and the names on the chosen one, as wind_listapar and ListaParameterWindow offer them.</summary>
        [Fact]
        public void Sablon_munkalapjai_es_nevei()
        {
            string dir = Mappa();
            string sablon = Sablon(dir);
            using (var wb = new XLWorkbook(sablon))
            {
                wb.DefinedNames.Add("osszesen", wb.Worksheet(2).Range("B2"));
                wb.Save();
            }
            var lapok = exceltools.GetDefinedWorksheetNames(sablon);
            Assert.Equal(new[] { "Lista", "Összesítő" }, lapok.Select(l => l.Nev).ToArray());
            Assert.Equal(new short?[] { 0, 1 }, lapok.Select(l => l.Kod).ToArray());
            Assert.Equal(new[] { "osszesen" }, exceltools.GetDefinedNames(sablon, 1).ToArray());
            Assert.Equal(new[] { "adoazon", "cegnev", "ism", "nev", "osszeg" }, exceltools.GetDefinedNames(sablon, 0).OrderBy(n => n).ToArray());
            Assert.Empty(exceltools.GetDefinedWorksheetNames(Path.Combine(dir, "nincs.xlsx")));
        }

        [Theory]
        [InlineData(1, "A")]
        [InlineData(26, "Z")]
        [InlineData(27, "AA")]
        [InlineData(52, "AZ")]
        [InlineData(703, "AAA")]
        [InlineData(0, "")]
        public void Oszlopszambol_oszlopbetu(int oszlop, string betu)
        {
            Assert.Equal(betu, exceltools.ColumnIndexToColumnLetter(oszlop));
        }

        /// <summary>
        /// A PDF list drawn as BerPdf.UtalandoBerekIr draws it (main header, row definition 1 with its
        /// header on the first row, a line, a total row), a name of szavak words a row; a row that no
        /// longer fits, by count or by wrapped height, starts a new page.
        /// </summary>
        [Theory]
        [InlineData(40, 2, 1, 1)]
        [InlineData(150, 2, 2, 99)]
        [InlineData(40, 40, 2, 99)]
        public void Pdf_lista_oldaltorese(int sorok, int szavak, int minlap, int maxlap)
        {
            string dir = Mappa();
            string fajl = Path.Combine(dir, "lista.pdf");
            TPDFReport r = new TPDFReport("DebenuPDFLibraryDLL1014.dll", false);
            r.fname = fajl;
            r.cegnev = "Próba Kft.";
            r.Oldaltipus = 0;
            r.Oldalszamkell = true;
            r.Oldalszampos = 1;
            r.FoFejlec.listanev = "Csoportos munkabér utalás";
            r.FoFejlec.SzuroAdd("Számfejtés időszaka:2024.01.01-2024.01.31");
            r.FoFejlecPrint(true);
            r.r[1].tablaszelesseg = 100;
            r.r[1].oszlopokszama = 3;
            r.r[1].fontsize = 10;
            r.r[1].fejfontstyle = 2;
            r.r[1].fejfontsize = 10;
            r.r[1].fejlecadat[0] = "Név"; r.r[1].fejlecadat[1] = "Bankszámlaszám"; r.r[1].fejlecadat[2] = "Utalt összeg";
            r.r[1].igazitas[2] = 2;
            r.r[1].szelesseg[0] = 40; r.r[1].szelesseg[1] = 30; r.r[1].szelesseg[2] = 30;
            for (int i = 0; i < sorok; i++)
            {
                r.r[1].adat[0] = string.Join(" ", Enumerable.Repeat("Tükörfúrógép", szavak - 1)) + " " + i;
                r.r[1].adat[1] = "11773016-11111111";
                r.r[1].adat[2] = (1000 * i).ToString("#,##0");
                r.TablazatSorRajzol(1, i == 0);
            }
            r.Vonalrajzol(0, 100);
            r.r[1].fontstyle = 2;
            r.r[1].adat[0] = "Összesen:"; r.r[1].adat[1] = ""; r.r[1].adat[2] = "1";
            r.TablazatSorRajzol(1, false);
            r.kellsave = true;
            byte[] adat = new byte[1];
            Assert.True(r.pdfSave(ref adat));
            Assert.Equal(File.ReadAllBytes(fajl), adat);
            using (var doc = PdfReader.Open(fajl, PdfDocumentOpenMode.Import))
            {
                Assert.InRange(doc.PageCount, minlap, maxlap);
            }
        }

        /// <summary>
        /// A BerPdf writing to fajl, as the list windows make it, without its constructor's company
        /// lookup (no database here): its PDF report and the data provider, nothing else.
        /// </summary>
        static BerPdf Iro(string fajl)
        {
            BerPdf bpdf = (BerPdf)FormatterServices.GetUninitializedObject(typeof(BerPdf));
            TPDFReport r = new TPDFReport("DebenuPDFLibraryDLL1014.dll", false);
            r.fname = fajl;
            r.cegnev = "Próba Kft.";
            typeof(BerPdf).GetField("m_PdfReport", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(bpdf, r);
            typeof(BerPdf).GetField("dbclient", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(bpdf, new berdataprovider(DataModelTests.CegConn, DataModelTests.KozosConn));
            return bpdf;
        }

        /// <summary>The texts drawn in the PDF, one a line, read back through the fonts' ToUnicode maps.</summary>
        static string PdfSzoveg(string fajl)
        {
            StringBuilder sb = new StringBuilder();
            using (var doc = PdfReader.Open(fajl, PdfDocumentOpenMode.ReadOnly))
            {
                foreach (PdfSharpCore.Pdf.PdfPage lap in doc.Pages)
                {
                    var fontok = lap.Resources.Elements.GetDictionary("/Font");
                    var mapok = new Dictionary<string, Dictionary<int, string>>();
                    foreach (string nev in fontok.Elements.Keys)
                    {
                        var tu = fontok.Elements.GetDictionary(nev).Elements.GetDictionary("/ToUnicode");
                        mapok[nev] = tu == null ? new Dictionary<int, string>() : CMap(Encoding.ASCII.GetString(tu.Stream.UnfilteredValue));
                    }
                    string font = null;
                    Szovegbe(ContentReader.ReadContent(lap), mapok, ref font, sb);
                }
            }
            return sb.ToString();
        }

        static Dictionary<int, string> CMap(string cmap)
        {
            var res = new Dictionary<int, string>();
            Func<string, string> utf16 = h => Encoding.BigEndianUnicode.GetString(Enumerable.Range(0, h.Length / 2).Select(i => Convert.ToByte(h.Substring(2 * i, 2), 16)).ToArray());
            foreach (Match m in Regex.Matches(cmap, @"beginbfchar(.*?)endbfchar", RegexOptions.Singleline))
                foreach (Match c in Regex.Matches(m.Groups[1].Value, @"<([0-9A-Fa-f]+)>\s*<([0-9A-Fa-f]+)>"))
                    res[Convert.ToInt32(c.Groups[1].Value, 16)] = utf16(c.Groups[2].Value);
            foreach (Match m in Regex.Matches(cmap, @"beginbfrange(.*?)endbfrange", RegexOptions.Singleline))
                foreach (Match c in Regex.Matches(m.Groups[1].Value, @"<([0-9A-Fa-f]+)>\s*<([0-9A-Fa-f]+)>\s*<([0-9A-Fa-f]+)>"))
                {
                    int tol = Convert.ToInt32(c.Groups[1].Value, 16), ig = Convert.ToInt32(c.Groups[2].Value, 16), cel = Convert.ToInt32(c.Groups[3].Value, 16);
                    for (int g = tol; g <= ig; g++) res[g] = char.ConvertFromUtf32(cel + g - tol);
                }
            return res;
        }

        static void Szovegbe(CObject o, Dictionary<string, Dictionary<int, string>> mapok, ref string font, StringBuilder sb)
        {
            COperator op = o as COperator;
            if (op != null)
            {
                if (op.OpCode.Name == "Tf") font = ((CName)op.Operands[0]).Name;
                if (op.OpCode.Name == "Tj" || op.OpCode.Name == "TJ")
                {
                    IEnumerable<CString> reszek = op.Operands[0] is CArray ? ((CArray)op.Operands[0]).OfType<CString>() : new[] { (CString)op.Operands[0] };
                    Dictionary<int, string> map = font != null && mapok.ContainsKey(font) ? mapok[font] : new Dictionary<int, string>();
                    foreach (CString cs in reszek)
                        for (int i = 0; i + 1 < cs.Value.Length; i += 2)
                        {
                            string ch;
                            sb.Append(map.TryGetValue((cs.Value[i] << 8) | cs.Value[i + 1], out ch) ? ch : "?");
                        }
                    sb.Append('\n');
                }
                return;
            }
            CSequence sq = o as CSequence;
            for (int i = 0; sq != null && i < sq.Count; i++) Szovegbe(sq[i], mapok, ref font, sb);
        }

        /// <summary>The pay slip list's parameters (its constructor reads prgvar, which holds WPF types: not under Mono).</summary>
        static ListaParameter Parameter(short fajta)
        {
            ListaParameter par = (ListaParameter)FormatterServices.GetUninitializedObject(typeof(ListaParameter));
            par.FizBizDatum = new DateTime(2024, 3, 10);
            par.FizbizListaFajta = fajta;
            par.FizbizSzoveg = "Átvettem";
            return par;
        }

        static Jogcim Jogcim(string kod, string nev, decimal sorrend, short? nyomt, short? oszlop, short logikai = 0)
        {
            return new Jogcim { ev = 2024, jogcimkod = kod, jogmegnev = nev, jogsorrend = sorrend, jognyomt = nyomt, jogoszlop = oszlop, jogcim_logikai = logikai,
                logikai_igen = logikai == 0 ? (short?)null : 1, logikai_nem = logikai == 0 ? (short?)null : 0 };
        }

        static Szamsor Sor(string kod, decimal ertek)
        {
            return new Szamsor { dolg_alk_id = 7, fej_datum = new DateTime(2024, 3, 10), jogcimkod = kod, ertek = ertek };
        }

        static readonly List<Jogcim> Jogcimek = new List<Jogcim>
        {
            Jogcim("1000", "Alapbér", 10, 1, 1), Jogcim("1400", "Munkába járás", 20, 1, 1, 1), Jogcim("5000", "Személyi jövedelemadó", 50, 2, 2),
            Jogcim("9000", "Kifizetett nettó", 90, 1, 3), Jogcim("9900", "Belső segédjogcím", 99, 0, 1)
        };

        /// <summary>
        /// The pay slip (FizbizIr, the "three columns" layout 0) of an employment as GetFizbizListAdat shapes it with no
        /// columns stored for the year: the employee's address from its lakcim, every item the items' own print
        /// settings place in a column (tax and net too), a yes/no item as "Igen"; an item not to be printed stays off.
        /// </summary>
        [Fact]
        public void Fizetesi_bizonylat_cimmel_minden_oszlop_jogcimevel()
        {
            string fajl = Path.Combine(Mappa(), "fizbiz.pdf");
            berdataprovider db = new berdataprovider(DataModelTests.CegConn, DataModelTests.KozosConn);
            Dolgozo d = new Dolgozo { dolg_kod = 3, vezeteknev = "Kiss", utonev1 = "Anna", adoszam = "8123456789",
                lakcim = db.CimXmlbe(new cimtipus { Irszam = "7621", Telepules = "Pécs", Kozterulet = "Király", KozteruletJelleg = "utca", Hazszam = "5." }) };
            Dolgalk a = new Dolgalk { dolg_kod = 3, dolg_alk_id = 7, alk_azon = "01" };
            FizbizListaAdat adat = berdataprovider.FizbizDolgozo(d, a, new DateTime(2024, 2, 1), new DateTime(2024, 2, 29));
            adat.KiesoIdok = new List<KiesoIdoAdat>(); adat.Szabadsagok = new List<SzabadsagAdat>(); adat.EgyszerusitettFoglNapok = new List<Efoglalk>();
            adat.GyedMelletiMunkaVegzes = new List<GyedIdo>(); adat.EUOraberek = new List<EuoraBerAdat>();
            berdataprovider.FizbizJogcimekBeallit(adat, 0, false, new FizbizJogcimParam { Ev = 2024, Oszlop1 = new List<string>(), Oszlop2 = new List<string>(), Oszlop3 = new List<string>() },
                Jogcimek, new[] { Sor("1000", 400000), Sor("1400", 1), Sor("5000", 60000), Sor("9000", 266000), Sor("9900", 5) }, new Szamsor_elozo[0], new int[0]);
            ListaParameter par = Parameter(0);
            string hiba = null;
            Assert.True(Iro(fajl).FizbizIr(new List<FizbizListaAdat> { adat }, par, ref hiba), hiba);

            string szoveg = PdfSzoveg(fajl);
            Assert.Contains("Kiss Anna", szoveg);
            Assert.Contains("7621 Pécs", szoveg);
            Assert.Contains("Király utca 5.", szoveg);
            foreach (string nev in new[] { "Alapbér", "Munkába járás", "Személyi jövedelemadó", "Kifizetett nettó" }) Assert.Contains(nev, szoveg);
            Assert.DoesNotContain("Belső segédjogcím", szoveg);
            Assert.Contains("\nIgen\n", szoveg);
        }

        /// <summary>
        /// The self-revision pay slip (FizbizOnrevizioIr) of a pay slip corrected twice, as GetFizbizListAdat shapes
        /// it: each item's earlier values newest version first, an item missing from a version as 0 there; a
        /// version that changed the item prints its number and earlier value, one that did not prints nothing.
        /// </summary>
        [Fact]
        public void Onrevizios_fizetesi_bizonylat_verziokkal()
        {
            string fajl = Path.Combine(Mappa(), "onreviz.pdf");
            FizbizListaAdat adat = new FizbizListaAdat { DolgNev = "Kiss Anna", ElszKezd = new DateTime(2024, 2, 1), ElszVeg = new DateTime(2024, 2, 29),
                KiesoIdok = new List<KiesoIdoAdat>(), Szabadsagok = new List<SzabadsagAdat>(), EgyszerusitettFoglNapok = new List<Efoglalk>() };
            Func<int, string, decimal, Szamsor_elozo> elozo = (v, k, e) => new Szamsor_elozo { dolg_alk_id = 7, fej_datum = new DateTime(2024, 3, 10), verzio = v, jogcimkod = k, ertek = e };
            berdataprovider.FizbizJogcimekBeallit(adat, 2, false, null, Jogcimek, new[] { Sor("1000", 400000), Sor("9000", 266000) },
                new[] { elozo(1, "1000", 350000), elozo(2, "1000", 350000), elozo(2, "9000", 232750) }, new[] { 1, 2 });
            Assert.Equal(new[] { "Alapbér", "Kifizetett nettó" }, adat.Oszlop1.Select(s => s.JogMegnev).ToArray());
            ListaParameter par = Parameter(2);
            string hiba = null;
            Assert.True(Iro(fajl).FizbizOnrevizioIr(new List<FizbizListaAdat> { adat }, par, ref hiba), hiba);

            // Alapbér: version 2 at 350 000 is printed, version 1 (the same value) is not; Kifizetett nettó: version 2
            // at 232 750 and version 1, where it was missing, at 0
            string[] sorok = PdfSzoveg(fajl).Split('\n');
            Assert.Equal(new[] { "2.", "2.", "1." }, sorok.Where(s => Regex.IsMatch(s, @"^\d+\.$")).ToArray());
            Assert.Contains("0", sorok);
        }

        /// <summary>
        /// The divisor of the absence fee (TavolletiListaIr adds the raising rows and takes off the reducing ones)
        /// from the day data of the six months, as GetTavolletiListaAdat fills it: from 2020 hours worked, overtime
        /// and paid leave raise it, absence within a day reduces it, each in its month's column; before 2020 days.
        /// </summary>
        [Fact]
        public void Tavolleti_dij_oszto_a_napi_adatokbol()
        {
            DateTime[] hok = Enumerable.Range(0, 6).Select(i => new DateTime(2024, 1, 1).AddMonths(i)).ToArray();
            var napok = new List<Idoadat>
            {
                new Idoadat { datum = new DateTime(2024, 1, 2), tenyora = 8, tervora = 8, tulora50 = 2 },
                new Idoadat { datum = new DateTime(2024, 1, 3), tenyora = 6, tervora = 8, hianyzas = 1 },
                new Idoadat { datum = new DateTime(2024, 3, 4), tenyora = 0, tervora = 8, tenyszabtipkod = "01" },
                new Idoadat { datum = new DateTime(2024, 6, 5), tenyora = 0, tervora = 8, tenytbkod = "24" },
            };
            TavolletiListaAdat adat = new TavolletiListaAdat();
            berdataprovider.TavolletiNapokBeallit(adat, napok, hok, true);
            Func<Func<TavolletiErtekek, double>, double> oszto = e => adat.NoveloNapok.Sum(e) - adat.CsokkentoNapok.Sum(e);
            Assert.Equal(new double[] { 15, 0, 8, 0, 0, 0 }, new[] { oszto(r => r.Ertek1), oszto(r => r.Ertek2), oszto(r => r.Ertek3), oszto(r => r.Ertek4), oszto(r => r.Ertek5), oszto(r => r.Ertek6) });
            Assert.Equal(1, adat.CsokkentoNapok.Single().Ertek1);

            berdataprovider.TavolletiNapokBeallit(adat, napok, hok, false);
            Assert.Equal(new double[] { 2, 1 }, new[] { adat.NoveloNapok.Sum(r => r.Ertek1), adat.NoveloNapok.Sum(r => r.Ertek3) });
            Assert.Empty(adat.CsokkentoNapok);
        }
    }
}
