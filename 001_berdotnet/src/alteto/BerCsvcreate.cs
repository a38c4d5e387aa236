/*
 * Fills an Excel template through Spire.Xls and saves it as xlsx or PDF. Single cells, text boxes
 * and named ranges on the current sheet are written directly, and a SqlDataReader can grow a named
 * row block into one copy per record. A repeated block is built in stages. IsmetlendoRangeBeallit
 * copies a named range into a separate pattern workbook. Then, for each repetition, UjIsmetles
 * reserves target rows, CopyIsmToSeged takes a fresh scratch copy, the Seged* writers fill it, and
 * IsmetlendoVege freezes formulas to values and copies the block into the template. The fields
 * row, col, dstRange, kellbeszurni and ismXmlRowCount carry the position between these calls, so
 * the calls must come in that order. Most methods catch exceptions and keep the text in ErrorMess
 * instead of throwing.
 */
using Spire.Xls;
using System;
using berdotnet;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;

namespace alteto
{
    /// <summary>
    /// One instance works on one template workbook, loaded in the constructor. Every Cella* and
    /// direct range method targets TemplateSheet, which Sheetcsere can switch. The Seged* methods
    /// target the scratch sheet created by CopyIsmToSeged and do nothing before it exists.
    /// </summary>
    public class BerCsvcreate
    {
        /// <summary>A CellaIgazit igazítás kódjai: 1 balra, 2 középre, 3 jobbra.</summary>
        public enum HorizontalAlignment { xlHAlignLeft = 1, xlHAlignCenter = 2, xlHAlignRight = 3 }

        /// <summary>
        /// Target path for both save methods. An existing file at this path is deleted before
        /// saving, so set FileName before calling SaveasXlsx or SaveasPdf.
        /// </summary>
        string m_FileName = string.Empty;
        /// <summary>
        /// Loaded once in the constructor. TemplateSheet starts as its first worksheet and is the
        /// sheet every direct write, merge, format and page-break call uses.
        /// </summary>
        Workbook TemplateWorkbook;
        Worksheet TemplateSheet;

        /// <summary>
        /// Block of the template that the current repetition fills. IsmetlendoRangeBeallit sets it
        /// to the pattern's own rows, UjIsmetles moves it below the previous block, and
        /// SegedRangewrite lengthens it by the inserted record rows.
        /// </summary>
        Spire.Xls.CellRange dstRange;

        string m_Pass;

        //Közvetítő tartomány
        Spire.Xls.CellRange segedrange;
        /// <summary>
        /// Scratch workbook, recreated by each CopyIsmToSeged call. segedrange sits at the same
        /// cell coordinates as the pattern in the template, so template names and addresses point
        /// at the matching cells here.
        /// </summary>
        Workbook segedwb;
        Worksheet segedsheet;

        //Ismétlendő tartomány
        Workbook IsmWb;
        /// <summary>
        /// Pattern workbook built by IsmetlendoRangeBeallit. It keeps the repeated block at its
        /// original coordinates and is only read afterwards, so every repetition starts from the
        /// same content.
        /// </summary>
        Worksheet IsmSheet;
        /// <summary>
        /// Null until IsmetlendoRangeBeallit succeeds. UjIsmetles, CopyIsmToSeged and the Seged*
        /// lookups all read it.
        /// </summary>
        Spire.Xls.CellRange IsmetlendoRange = null;
        /// <summary>
        /// The template's defined name for the repeated block and the range it refers to.
        /// IsmetlendoVege stretches this name to cover all blocks written so far.
        /// </summary>
        Spire.Xls.Core.INamedRange IsmetlendoNamed = null;
        Spire.Xls.Core.IXLSRange IsmetlendoRefers = null;

        /// <summary>
        /// Height and width of the pattern in rows and columns. Both are fixed once
        /// IsmetlendoRangeBeallit has run.
        /// </summary>
        int ismRangeRowCount = 0;
        int ismRangeColCount = 0;
        /// <summary>
        /// Rows inserted by SegedRangewrite during the current repetition. UjIsmetles resets it,
        /// and dstRange, segedrange and the final name size all add it to the pattern height.
        /// </summary>
        int ismXmlRowCount = 0;

        //Új ismétlendő tartomány beszúrási pontja
        int row = 1;
        /// <summary>
        /// row and col are the top-left corner of dstRange. col is set only by
        /// IsmetlendoRangeBeallit, while row moves down with each new block.
        /// </summary>
        int col = 1;
        /// <summary>
        /// True when the next UjIsmetles must insert fresh rows below dstRange.
        /// IsmetlendoRangeBeallit clears it so the first repetition reuses the pattern's own rows,
        /// and IsmetlendoVege sets it again.
        /// </summary>
        bool kellbeszurni = true;
        /// <summary>
        /// Text of the last caught exception. Each later failure overwrites it and nothing clears
        /// it, so an empty value means no failure has been caught since construction.
        /// </summary>
        string m_errormess = string.Empty;

        /// <summary>
        /// pass serves both as the open password and as the password for unprotecting the first
        /// sheet. If semanev does not exist, loading is skipped and the remaining steps run on a
        /// new workbook.
        /// </summary>
        public BerCsvcreate(string semanev, string pass)
        {
            // Loading runs under the invariant culture. The caller's culture is saved first and
            // restored in finally, even when loading throws.
            var CurrentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            m_Pass = pass;
            try
            {
                TemplateWorkbook = new Workbook();
                TemplateWorkbook.OpenPassword = pass;
                if (File.Exists(semanev))
                {
                    TemplateWorkbook.LoadFromFile(semanev);
                }
                TemplateWorkbook.UnProtect();
                TemplateSheet = TemplateWorkbook.Worksheets[0];
                TemplateSheet.Unprotect(pass);
            }
            catch (Exception ex)
            {
                // A failure before the sheet is chosen leaves TemplateSheet null. The Cella*
                // methods test for that and then write nothing.
                m_errormess = ex.ToString();
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = CurrentCulture;
            }
        }

        public string ErrorMess
        {
            get { return m_errormess; }
        }

        //Ismétlendő tartomány kihagyás esetén a számítások végrehajtása
        public void IsmetlesVege()
        {
            try
            {
                // Recomputes every formula in the template so stored results match the written
                // data. IsmetlendoVege recalculates only the scratch workbook, not the template.
                TemplateWorkbook.CalculateAllValue();
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        //Munkalap csere
        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        /// <summary>
        /// Worksheets is zero-based, as the constructor's Worksheets[0] for the first sheet shows.
        /// On a bad index the exception is recorded and TemplateSheet keeps its previous sheet.
        /// </summary>
        public void Sheetcsere(int id)
        {
            try
            {
                TemplateSheet = TemplateWorkbook.Worksheets[id];
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        /// <summary>
        /// TemplateSheet is replaced only when the name lookup returns without throwing. Later
        /// direct writes then go to that sheet.
        /// </summary>
        public void Sheetcsere(string nev)
        {
            try
            {
                TemplateSheet = TemplateWorkbook.Worksheets[nev];
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        //Minden munkalapon minden aktív cella hátterét fehérre állítja
        public void BackroundToWhite()
        {
            // Walks rows 1..LastRow and columns 1..LastColumn of every worksheet, not only
            // TemplateSheet. It paints any cell whose fill differs from opaque white and leaves
            // the rest unchanged. There is no try block, so failures reach the caller.
            foreach (Spire.Xls.Core.IWorksheet ws in TemplateWorkbook.Worksheets)
            {
                Spire.Xls.Worksheet tempws = (Spire.Xls.Worksheet)ws;
                for (int row = 1; row <= tempws.LastRow; row++)
                {
                    for (int col = 1; col <= tempws.LastColumn; col++)
                    {
                        Spire.Xls.CellRange tempr = tempws.Range[row, col];
                        if (tempr.Style.Color != Color.FromArgb(255, 255, 255, 255))
                        {
                            tempr.Style.Color = Color.FromArgb(255, 255, 255, 255);
                        }
                    }
                }
            }
        }

        //Excelként mentés
        public void SaveasXlsx()
        {
            try
            {
                // An existing file is deleted first, then the workbook is written in the
                // Version2010 xlsx format. A delete or save failure is recorded in ErrorMess.
                if (File.Exists(m_FileName))
                {
                    File.Delete(FileName);
                }
                TemplateWorkbook.SaveToFile(m_FileName, Spire.Xls.FileFormat.Version2010);
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        //pdf-ként mentés
        public void SaveasPdf(bool egyoldalas = false)
        {
            // The PDF conversion runs under the hu-HU culture. The caller's culture is saved
            // before and restored in finally.
            var CurrentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("hu-HU");
                if (File.Exists(m_FileName))
                {
                    File.Delete(m_FileName);
                }
                // SheetFitToPage is only ever switched on here. Once a call passes true, later PDF
                // saves of this workbook keep the setting.
                if(egyoldalas)
                {
                    TemplateWorkbook.ConverterSetting.SheetFitToPage = true;
                }
                TemplateWorkbook.SaveToFile(m_FileName, Spire.Xls.FileFormat.PDF);
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = CurrentCulture;
            }
        }

        /// <summary>
        /// felteteloszlop is a column letter joined with each row number, so "F" and row 12 give
        /// F12. Every worksheet is scanned from row 1 to its LastRow. A formula cell hides its row
        /// whenever FormulaBoolValue reads false. A cell without a formula hides it only when it
        /// holds the boolean false, and text or numbers never do. Rows are never unhidden.
        /// </summary>
        public void HideNullRows(string felteteloszlop)
        {
            foreach(Spire.Xls.Core.IWorksheet ws in TemplateWorkbook.Worksheets)
            {
                Spire.Xls.Worksheet tempws = (Spire.Xls.Worksheet)ws;
                for (int row = 1; row<=tempws.LastRow;row++)
                {
                    Spire.Xls.CellRange tempr = tempws.Range[felteteloszlop + row.ToString()];
                    if (tempr.HasFormula)
                    {
                        if(tempr.FormulaBoolValue == false)
                        {
                            tempws.HideRow(row);
                        }
                    }
                    else if(tempr.HasBoolean)
                    {
                        if (tempr.BooleanValue == false)
                        {
                            tempws.HideRow(row);
                        }
                    }
                }
            }
        }

        public void Close()
        {
        }

        //Cellák styles
        public void CellaFontColor(string rangename, int? row, string col, Color ccolor)
        {
            // A non-blank rangename wins and row and col are ignored. Otherwise the address is col
            // followed by row, so "C" and 7 give C7, and a null row adds nothing to the address.
            // The other name-or-address methods use the same rule.
            try
            {
                if (TemplateSheet != null)
                {
                    Spire.Xls.CellRange sourceRange;
                    if (!String.IsNullOrWhiteSpace(rangename))
                    {
                        sourceRange = TemplateSheet.Range[rangename];
                    }
                    else
                    {
                        sourceRange = TemplateSheet.Range[col + row.ToString()];
                    }
                    if (sourceRange != null)
                    {
                        sourceRange.Style.Font.Color = ccolor;
                    }
                }
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        public void SegedCellaFontColor(string rangename, int? row, string col, Color ccolor)
        {
            try
            {
                // Acts only after CopyIsmToSeged has created the scratch workbook. The colour is
                // set on the scratch sheet and reaches the template when IsmetlendoVege copies the
                // block.
                if (segedwb != null)
                {
                    Spire.Xls.CellRange sourceRange;
                    Spire.Xls.CellRange sourceNameRange;
                    if (!String.IsNullOrWhiteSpace(rangename))
                    {
                        sourceRange = segedsheet.Range[rangename];
                        sourceNameRange = IsmetlendoRange[rangename];
                    }
                    else
                    {
                        sourceRange = segedsheet.Range[col + row.ToString()];
                        sourceNameRange = IsmetlendoRange[col + row.ToString()];
                    }
                    if (sourceRange != null)
                    {
                        sourceRange.Style.Font.Color = ccolor;
                    }
                }
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        public void TextboxIr(string boxname, string adat)
        {
            try
            {
                if (TemplateSheet != null)
                {
                    // Names are matched with string.Equals, which is exact and case-sensitive.
                    // Every text box on TemplateSheet with that name gets the text, and no match
                    // changes nothing.
                    Spire.Xls.Core.Spreadsheet.Collections.TextBoxCollection temptextboxall = TemplateSheet.TypedTextBoxes;
                    foreach (Spire.Xls.Core.ITextBoxShape mytextbox in temptextboxall)
                    {
                        if (mytextbox.Name.Equals(boxname))
                        {
                            mytextbox.Text = adat;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        //Cella tartalom írás adatokkal
        public void CellaIr(string rangename, int? row, string col, string adat)
        {
            try
            {
                if (TemplateSheet != null)
                {
                    Spire.Xls.CellRange sourceRange;
                    if (!String.IsNullOrWhiteSpace(rangename))
                    {
                        sourceRange = TemplateSheet.Range[rangename];
                    }
                    else
                    {
                        sourceRange = TemplateSheet.Range[col + row.ToString()];
                    }
                    if (sourceRange != null)
                    {
                        // String overloads put an apostrophe in front of the value. The decimal
                        // and DateTime overloads, and CellaIr1, write the value exactly as given.
                        sourceRange.Value2 = "'" + adat;
                    }
                }
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        public void CellaIr(string rangename, int? row, string col, decimal adat)
        {
            try
            {
                if (TemplateSheet != null)
                {
                    Spire.Xls.CellRange sourceRange;
                    if (!String.IsNullOrWhiteSpace(rangename))
                    {
                        sourceRange = TemplateSheet.Range[rangename];
                    }
                    else
                    {
                        sourceRange = TemplateSheet.Range[col + row.ToString()];
                    }
                    if (sourceRange != null)
                    {
                        sourceRange.Value2 = adat;
                    }
                }
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        public void CellaIr(int? row, int? col, decimal adat)
        {
            try
            {
                if (TemplateSheet != null)
                {
                    // row and col are 1-based coordinates. A null in either throws on .Value,
                    // which is caught and recorded, so nothing is written.
                    Spire.Xls.CellRange sourceRange = TemplateSheet.Range[row.Value, col.Value];
                    if (sourceRange != null)
                    {
                        sourceRange.Value2 = adat;
                    }
                }
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        public void CellaIr(int? row, int? col, string adat)
        {
            try
            {
                if (TemplateSheet != null)
                {
                    Spire.Xls.CellRange sourceRange = TemplateSheet.Range[row.Value, col.Value];
                    if (sourceRange != null)
                    {
                        sourceRange.Value2 = "'" + adat;
                    }
                }
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        public void CellaIr1(int? row, int? col, string adat)
        {
            try
            {
                if (TemplateSheet != null)
                {
                    Spire.Xls.CellRange sourceRange = TemplateSheet.Range[row.Value, col.Value];
                    if (sourceRange != null)
                    {
                        sourceRange.Value2 = adat;
                    }
                }
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        public void CellaIr(int? row, int? col, DateTime adat)
        {
            try
            {
                if (TemplateSheet != null)
                {
                    Spire.Xls.CellRange sourceRange = TemplateSheet.Range[row.Value, col.Value];
                    if (sourceRange != null)
                    {
                        // The DateTime goes in as a typed value, unlike Rangewrite, which turns
                        // dates into yyyy.MM.dd. text.
                        sourceRange.Value2 = adat;
                    }
                }
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        /// <summary>
        /// Returns one entry per visible cell. A merged area appears once, as its first cell, and
        /// the other cells of the merge area are skipped.
        /// </summary>
        public List<Spire.Xls.CellRange> GetCellsInNamedRange(string rangename)
        {
            List<Spire.Xls.CellRange> rlist = new List<CellRange>();
            try
            {
                // rangename goes straight to Range[], as a defined name or an address. If anything
                // throws, the cells gathered so far are returned and the error is recorded.
                Spire.Xls.CellRange myrange = TemplateSheet.Range[rangename];
                //Végigmegy cellákon
                for (int i = 0; i < myrange.CellsCount;)
                {
                    Spire.Xls.CellRange mycella = myrange.Cells[i];
                    //Ha Merged akkor a teljes mergelt, és kihagyni a mergelt cellákat utána
                    if (mycella.HasMerged)
                    {
                        Spire.Xls.CellRange mycellam = mycella.MergeArea;
                        // A merged cell counts only at its merge area's top-left corner, clipped
                        // to the range. For example, with range B2:D4 and A2:C2 merged, the column
                        // check is max(1,2)=2, so B2 is kept and C2 is skipped.
                        if (mycella.Row == Math.Max(mycellam.Row, myrange.Row) && mycella.Column == Math.Max(mycellam.Column, myrange.Column))
                        {
                            rlist.Add(mycella);
                        }
                        i++;
                    }
                    else
                    {
                        rlist.Add(mycella);
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
            return rlist;
        }

        public int GetCellCountInNamedRange(string rangename)
        {
            int hossz = 0;
            try
            {
                // Counts with the same merge rule as GetCellsInNamedRange, so both give the same
                // size for the same range. A blank name returns 0 without touching the sheet.
                if (!String.IsNullOrWhiteSpace(rangename))
                {
                    Spire.Xls.CellRange myrange = TemplateSheet.Range[rangename];
                    for (int i = 0; i < myrange.CellsCount;)
                    {
                        Spire.Xls.CellRange mycella = myrange.Cells[i];
                        //Ha Merged akkor annyiszor adja hozzá a kukuricát amennyi mergelt területen belül van, és kihagyni a mergelt cellákat utána
                        if (mycella.HasMerged)
                        {
                            Spire.Xls.CellRange mycellam = mycella.MergeArea;
                            //A mergelt területről csak 1x adja hozzá
                            if (mycella.Row == Math.Max(mycellam.Row, myrange.Row) && mycella.Column == Math.Max(mycellam.Column, myrange.Column))
                            {
                                hossz += 1;
                            }
                            i++;
                        }
                        else
                        {
                            hossz += 1;
                            i++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
            return hossz;
        }

        //Ismétlendő rész kijelölése
        public void IsmetlendoRangeBeallit(string rangename)
        {
            try
            {
                // The pattern is built in a new workbook at the same row and column coordinates as
                // the template range. This lets later code address it with template coordinates
                // and template names.
                IsmWb = new Workbook();
                IsmSheet = IsmWb.Worksheets[0];
                Spire.Xls.CellRange maxrange1 = TemplateSheet.Range[rangename];
                IsmetlendoRange = IsmSheet[maxrange1.Row, maxrange1.Column, maxrange1.LastRow, maxrange1.LastColumn];
                maxrange1.Copy(IsmetlendoRange, true, false);

                // After the block copy, the listed alignment, fill, number format, font and border
                // settings are copied one cell at a time from the template into the pattern.
                for (int r = maxrange1.Row; r < maxrange1.Row + maxrange1.RowCount; r++)
                {
                    for (int c = maxrange1.Column; c < maxrange1.Column + maxrange1.ColumnCount; c++)
                    {
                        Spire.Xls.CellRange realcella1 = TemplateSheet.Range[r, c];
                        Spire.Xls.CellRange myRange = IsmSheet.Range[r, c];
                        myRange.Style.HorizontalAlignment = realcella1.Style.HorizontalAlignment;
                        myRange.Style.VerticalAlignment = realcella1.Style.VerticalAlignment;
                        myRange.Style.WrapText = realcella1.Style.WrapText;
                        myRange.Style.Color = realcella1.Style.Color;
                        myRange.Style.FormulaHidden = realcella1.Style.FormulaHidden;
                        myRange.Style.NumberFormat = realcella1.Style.NumberFormat;

                        myRange.Style.Font.FontName = realcella1.Style.Font.FontName;
                        myRange.Style.Font.Size = realcella1.Style.Font.Size;
                        myRange.Style.Font.IsItalic = realcella1.Style.Font.IsItalic;
                        myRange.Style.Font.IsBold = realcella1.Style.Font.IsBold;
                        myRange.Style.Font.Color = realcella1.Style.Font.Color;

                        myRange.Borders.Color = realcella1.Borders.Color;
                        myRange.Borders.LineStyle = realcella1.Borders.LineStyle;
                        myRange.Borders[Spire.Xls.BordersLineType.EdgeBottom].LineStyle = realcella1.Borders[Spire.Xls.BordersLineType.EdgeBottom].LineStyle;
                        myRange.Borders[Spire.Xls.BordersLineType.EdgeTop].LineStyle = realcella1.Borders[Spire.Xls.BordersLineType.EdgeTop].LineStyle;
                        myRange.Borders[Spire.Xls.BordersLineType.EdgeLeft].LineStyle = realcella1.Borders[Spire.Xls.BordersLineType.EdgeLeft].LineStyle;
                        myRange.Borders[Spire.Xls.BordersLineType.EdgeRight].LineStyle = realcella1.Borders[Spire.Xls.BordersLineType.EdgeRight].LineStyle;
                    }
                }

                // Template names whose target lies wholly inside the pattern rectangle are
                // recreated in the pattern workbook at the same coordinates. Only row and column
                // bounds are compared, not the sheet.
                foreach (Spire.Xls.Core.INamedRange elem in TemplateWorkbook.NameRanges) //ha rangenamere rákeres akkor is
                {
                    Spire.Xls.Core.IXLSRange realRange11 = elem.RefersToRange; //ha hibás a név, ez lehet null, és nem adja vissza a COM error
                    if (realRange11 != null)
                    {
                        if (realRange11.Row >= IsmetlendoRange.Row && realRange11.Column >= IsmetlendoRange.Column && realRange11.LastRow <= IsmetlendoRange.LastRow && realRange11.LastColumn <= IsmetlendoRange.LastColumn)
                        {
                            Spire.Xls.Core.INamedRange ujnamedrange = IsmWb.NameRanges.Add(elem.Name);
                            ujnamedrange.RefersToRange = IsmSheet[realRange11.Row, realRange11.Column, realRange11.LastRow, realRange11.LastColumn];
                        }
                    }
                }

                // row and col start at the pattern's own top-left, so the first repetition writes
                // over the original block instead of below it.
                ismRangeRowCount = IsmetlendoRange.Rows.Count();
                ismRangeColCount = IsmetlendoRange.Columns.Count();
                row = IsmetlendoRange.Row;
                col = IsmetlendoRange.Column;

                // Row heights are set on IsmSheet separately. UjIsmetles and CopyIsmToSeged copy
                // heights from the pattern rows later.
                for (int i = 0; i < ismRangeRowCount; i++)
                {
                    double ismrowheightx = maxrange1.Rows[i].RowHeight;
                    IsmSheet.SetRowHeight(row + i, ismrowheightx);
                }

                //célterület
                IsmetlendoNamed = TemplateWorkbook.NameRanges.GetByName(rangename);
                IsmetlendoRefers = IsmetlendoNamed.RefersToRange;
                //Summadst kiindulási érték
                dstRange = TemplateSheet.Range[row, col, (row + ismRangeRowCount - 1), (col + ismRangeColCount - 1)];

                kellbeszurni = false;
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        //Új ismétlendő rész, végén ismétlendő rész duplikálása és kijelölés restore
        public void UjIsmetles()
        {
            try
            {
                if (kellbeszurni)
                {
                    // Continuing A5:D7: after the first block is finished kellbeszurni is true, so
                    // row becomes 8 and rows are inserted at 8, 9 and 10 one at a time. That makes
                    // dstRange A8:D10.
                    row = dstRange.LastRow + 1;
                    for (int i = 0; i < ismRangeRowCount; i++)
                    {
                        TemplateSheet.InsertRow(row + i);
                    }
                }

                dstRange = TemplateSheet.Range[row, col, (row + ismRangeRowCount - 1), (col + ismRangeColCount - 1)];

                // Target rows take the pattern's heights, whether they were just inserted or are
                // the original rows.
                for (int i = 0; i < ismRangeRowCount; i++)
                {
                    double ismrowheightx = IsmetlendoRange.Rows[i].RowHeight;
                    TemplateSheet.SetRowHeight(row + i, ismrowheightx);
                }

                // A new repetition starts with no inserted record rows, so dstRange and segedrange
                // begin at exactly the pattern height.
                ismXmlRowCount = 0;

                kellbeszurni = false;

            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        public void CopyIsmToSeged()
        {
            try
            {
                // Call this once per repetition after UjIsmetles. Each call drops the previous
                // scratch workbook and copies the pattern again, so values written to the last
                // scratch copy are not carried over.
                segedwb = new Workbook();
                segedsheet = segedwb.Worksheets[0];
                segedrange = segedsheet[IsmetlendoRange.Row, IsmetlendoRange.Column, IsmetlendoRange.LastRow, IsmetlendoRange.LastColumn];
                IsmetlendoRange.Copy(segedrange, true, true);

                //Rögtön a sorméretek
                for (int i = 0; i < ismRangeRowCount; i++)
                {
                    double ismrowheightx = IsmetlendoRange.Rows[i].RowHeight;
                    segedsheet.SetRowHeight(IsmetlendoRange.Row + i, ismrowheightx);
                }

                // Names come from the template workbook, not the pattern, and are matched against
                // the scratch range's coordinates. This gives the scratch workbook the names that
                // SegedCellaIr and SegedRangewrite look up through segedsheet.Range.
                foreach (Spire.Xls.Core.INamedRange elem in TemplateWorkbook.NameRanges) //ha rangenamere rákeres akkor is
                {
                    Spire.Xls.Core.IXLSRange realRange11 = elem.RefersToRange; //ha hibás a név, ez lehet null, és nem adja vissza a COM error
                    if (realRange11 != null)
                    {
                        if (realRange11.Row >= segedrange.Row && realRange11.Column >= segedrange.Column && realRange11.LastRow <= segedrange.LastRow && realRange11.LastColumn <= segedrange.LastColumn)
                        {
                            Spire.Xls.Core.INamedRange ujnamedrange = segedwb.NameRanges.Add(elem.Name);
                            ujnamedrange.RefersToRange = segedsheet[realRange11.Row, realRange11.Column, realRange11.LastRow, realRange11.LastColumn];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        public void IsmetlendoVege()
        {
            try
            {
                //Számolás a all formula
                try
                {
                    // A calculation failure is swallowed here without going to ErrorMess. The loop
                    // below then writes whatever FormulaValue returns.
                    segedwb.CalculateAllValue();
                }
                catch
                {
                }

                // Every formula in the scratch block is replaced by its computed value, so the
                // copy into the template carries fixed results instead of formulas.
                for (int r = segedrange.Row; r < segedrange.Row + segedrange.RowCount; r++)
                {
                    for (int c = segedrange.Column; c < segedrange.Column + segedrange.ColumnCount; c++)
                    {
                        Spire.Xls.CellRange realcella1 = segedsheet.Range[r, c];
                        if (realcella1.HasFormula)
                        {
                            object myvalue1 = realcella1.FormulaValue;
                            realcella1.Value2 = myvalue1;
                        }
                    }
                }

                //Lemásolás célterületre
                segedrange.Copy(dstRange, true, true);

                //Sormagasság beállítása
                //Ötlet: AutoFitRows az excelben nem végez el minden ellenőrzést, és eredőleg tisztán magasságot változtat, hátteret nem változtatja meg,
                //így ugyan a sor magassága pontosan illeszkedni fog a cellák magasságához, de a tesztelt cellák wraptext tulajdonsága nem feltétlenül változott meg,
                //hátérszín azért sem mert ha nem változott a magasság akkor azonos maradt, és akkor sincs neki köze az AUtoFitRowhoz, szóval soronként végigmegyünk és ha kell AutoFitRow
                for (int r = dstRange.Row; r < dstRange.Row + dstRange.RowCount; r++)
                {
                    // Only rows of dstRange are checked. The autofit range for a row runs from
                    // column 1, not from dstRange.Column, to dstRange.LastColumn.
                    bool vanTordeltCella = false;
                    //megnézi, hogy a sor bármely celájában van e wraptext true érték, ha van akkor valamilyen okból AutoFitRows false-ot ad vissza, ha nincs akkor meghívja, és z jóként fog működni
                    for (int c = dstRange.Column; c < dstRange.Column + dstRange.ColumnCount; c++)
                    {
                        Spire.Xls.CellRange realcella1 = TemplateSheet.Range[r, c];
                        if (realcella1.Style.WrapText)
                        {
                            vanTordeltCella = true;
                        }
                    }
                    if (vanTordeltCella)
                    {
                        Spire.Xls.CellRange realrow1 = TemplateSheet.Range[r, 1, r, dstRange.LastColumn];
                        realrow1.AutoFitRows();
                    }
                }

                //Célterület rangename
                IsmetlendoRefers = IsmetlendoRefers.Worksheet.Range[IsmetlendoRange.Row, IsmetlendoRange.Column, row + ismRangeRowCount + ismXmlRowCount - 1, col + ismRangeColCount - 1];
                // The name now runs from the pattern's first row to the end of this block. For
                // example, with A5:D7, a second block at row 8 and no inserted record rows, the
                // end row is 8+3+0-1=10, so the name covers A5:D10.
                IsmetlendoNamed.RefersToRange = IsmetlendoRefers;
                // Makes the next UjIsmetles insert new rows after this block instead of reusing
                // it.
                kellbeszurni = true;
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        public void SegedCellaIr(string rangename, int? row, string col, string adat)
        {
            try
            {
                if (segedwb != null)
                {
                    Spire.Xls.CellRange sourceRange;
                    Spire.Xls.CellRange sourceNameRange;
                    if (!String.IsNullOrWhiteSpace(rangename))
                    {
                        sourceRange = segedsheet.Range[rangename];
                        sourceNameRange = IsmetlendoRange[rangename];
                    }
                    else
                    {
                        sourceRange = segedsheet.Range[col + row.ToString()];
                        sourceNameRange = IsmetlendoRange[col + row.ToString()];
                    }
                    if (sourceRange != null)
                    {
                        // After the write, the number format is copied from IsmetlendoRange
                        // indexed with the same name or address. This keeps the pattern's format
                        // on the scratch cell.
                        sourceRange.Value2 = "'" + adat;
                        if (sourceNameRange != null)
                        {
                            sourceRange.NumberFormat = sourceNameRange.NumberFormat;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        public void SegedCellaIr(string rangename, int? row, string col, decimal adat)
        {
            try
            {
                if (segedwb != null)
                {
                    Spire.Xls.CellRange sourceRange;
                    Spire.Xls.CellRange sourceNameRange;
                    if (!String.IsNullOrWhiteSpace(rangename))
                    {
                        sourceRange = segedsheet.Range[rangename];
                        sourceNameRange = IsmetlendoRange[rangename];
                    }
                    else
                    {
                        sourceRange = segedsheet.Range[col + row.ToString()];
                        sourceNameRange = IsmetlendoRange[col + row.ToString()];
                    }
                    if (sourceRange != null)
                    {
                        sourceRange.Value2 = adat;
                        if(sourceNameRange != null)
                        {
                            sourceRange.NumberFormat = sourceNameRange.NumberFormat;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        /// <summary>
        /// Coordinate overloads write to the scratch sheet without touching number formats. As in
        /// CellaIr, a null row or col is caught and recorded.
        /// </summary>
        public void SegedCellaIr(int? row, int? col, decimal adat)
        {
            try
            {
                if (segedwb != null)
                {
                    Spire.Xls.CellRange sourceRange = segedsheet.Range[row.Value, col.Value];
                    if (sourceRange != null)
                    {
                        sourceRange.Value2 = adat;
                    }
                }
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        public void SegedCellaIr(int? row, int? col, string adat)
        {
            try
            {
                if (segedwb != null)
                {
                    Spire.Xls.CellRange sourceRange = segedsheet.Range[row.Value, col.Value];
                    if (sourceRange != null)
                    {
                        sourceRange.Value2 = "'" + adat;
                    }
                }
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        /// <summary>
        /// Grows a named block on TemplateSheet into one copy per record from reader. The block's
        /// height is the rows per record, and each record after the first gets that many rows
        /// inserted below the previous copy, filled with a copy of the original block. There is no
        /// try, so errors reach the caller.
        /// </summary>
        public void Rangewrite(SqlDataReader reader, Bexsor adat, List<excelxmlcol> cols)
        {
            Spire.Xls.CellRange oldrange = TemplateSheet.Range[adat.range_name];

            if (oldrange != null)
            {
                int reccount1 = oldrange.RowCount;
                int row1 = oldrange.Row;

                int startrow = row1;
                int maxcol = oldrange.LastColumn;
                // beginrow holds the block's first column. Each column in cols is placed rowswift
                // rows and swift columns from the top-left of its record's copy.
                int beginrow = oldrange.Column;

                int ismRangeRowCount1 = 0;

                using (DataTable dt = new DataTable())
                {
                    // The whole reader is loaded into a DataTable first, so every record is read
                    // before the sheet changes.
                    dt.Load(reader);
                    ismRangeRowCount1 = dt.Rows.Count;
                    int skiprow = 0;
                    foreach (DataRow row in dt.Rows)
                    {

                        if (skiprow != 0)
                        {
                            // row1 first moves to the row after the previous copy, then reccount1
                            // rows are inserted there. For example, with a block at rows 10–11
                            // (reccount1 2), record 1 uses 10–11, record 2 inserts and fills
                            // 12–13, and record 3 fills 14–15.
                            TemplateSheet.InsertRow(row1 = row1 + 1, reccount1, InsertOptionsType.FormatDefault);
                            Spire.Xls.CellRange realrange1 = TemplateSheet.Range[row1, beginrow, row1 + reccount1 - 1, maxcol];
                            TemplateSheet.Copy(oldrange, realrange1, true);
                        }

                        //oszlopszerű adatok
                        foreach (excelxmlcol elem in cols)
                        {
                            Spire.Xls.CellRange excelcella = TemplateSheet.Range[row1 + elem.rowswift, beginrow + elem.swift];
                            // In the type codes, "s" writes text with an apostrophe in front, and
                            // "d" writes the date as yyyy.MM.dd. text, or an empty string for
                            // DBNull. "n" and "i" parse the value's ToString under the current
                            // culture and write nothing on DBNull or a failed parse. Any other
                            // code leaves the cell as copied.
                            if (elem.type == "s") excelcella.Value2 = "'" + row[elem.name].ToString();
                            if (elem.type == "d") excelcella.Value2 = (row[elem.name] != null && row[elem.name] != DBNull.Value) ? Convert.ToDateTime(row[elem.name]).ToString("yyyy.MM.dd.") : String.Empty;
                            if (elem.type == "n")
                            {
                                if (row[elem.name] != null)
                                {
                                    if (row[elem.name] != DBNull.Value)
                                    {
                                        double num;
                                        if (double.TryParse(row[elem.name].ToString(), out num)) excelcella.Value2 = num;
                                    }
                                }
                            }
                            if (elem.type == "i")
                            {
                                if (row[elem.name] != null)
                                {
                                    if (row[elem.name] != DBNull.Value)
                                    {
                                        int innum;
                                        if (int.TryParse(row[elem.name].ToString(), out innum)) excelcella.Value2 = innum;
                                    }
                                }
                            }
                        }
                        skiprow++;
                        // row1 now points at the last row of the record just written.
                        row1 = row1 + reccount1 - 1;
                    }

                    //RangeName újraérvényresítése
                    Spire.Xls.Core.INamedRange myNamedRange = TemplateWorkbook.NameRanges.GetByName(adat.range_name);
                    Spire.Xls.Core.IXLSRange myRange = myNamedRange.RefersToRange;
                    myRange = myRange.Worksheet.Range[startrow, beginrow, row1, maxcol];
                    myNamedRange.RefersToRange = myRange;
                }
            }
        }

        /// <summary>
        /// Scratch-sheet counterpart of Rangewrite, used inside a repetition. It inserts rows for
        /// each extra record but does not copy the original block into them, and it adds those rows
        /// to ismXmlRowCount. There is no try, so errors reach the caller.
        /// </summary>
        public void SegedRangewrite(SqlDataReader reader, Bexsor adat, List<excelxmlcol> cols)
        {
            Spire.Xls.CellRange oldrange = segedsheet.Range[adat.range_name];

            if (oldrange != null)
            {
                int reccount1 = oldrange.RowCount;
                int row1 = oldrange.Row;

                int startrow = row1;
                int maxcol = oldrange.LastColumn;
                int beginrow = oldrange.Column;

                using (DataTable dt = new DataTable())
                {
                    dt.Load(reader);

                    int ismRangeRowCount1 = 0;
                    ismRangeRowCount1 = dt.Rows.Count;
                    int skiprow = 0;
                    foreach (DataRow row in dt.Rows)
                    {
                        if (skiprow != 0)
                        {
                            segedsheet.InsertRow(row1 = row1 + 1, reccount1, InsertOptionsType.FormatDefault);
                            ismXmlRowCount += reccount1;
                        }
                        foreach (excelxmlcol elem in cols)
                        {
                            Spire.Xls.CellRange excelcella = segedsheet.Range[row1 + elem.rowswift, beginrow + elem.swift];
                            if (elem.type == "s") excelcella.Value2 = "'" + row[elem.name].ToString();
                            if (elem.type == "d") excelcella.Value2 = (row[elem.name] != null && row[elem.name] != DBNull.Value) ? Convert.ToDateTime(row[elem.name]).ToString("yyyy.MM.dd.") : String.Empty;
                            if (elem.type == "n")
                            {
                                if (row[elem.name] != null)
                                {
                                    if (row[elem.name] != DBNull.Value)
                                    {
                                        double num;
                                        if (double.TryParse(row[elem.name].ToString(), out num)) excelcella.Value2 = num;
                                    }
                                }
                            }
                            if (elem.type == "i") if (elem.type == "i")
                                {
                                    if (row[elem.name] != null)
                                    {
                                        if (row[elem.name] != DBNull.Value)
                                        {
                                            int innum;
                                            if (int.TryParse(row[elem.name].ToString(), out innum)) excelcella.Value2 = innum;
                                        }
                                    }
                                }
                        }
                        skiprow++;
                        row1 = row1 + reccount1 - 1;
                    }

                    // The template gets the same number of extra rows below dstRange, and both
                    // ranges grow by the running ismXmlRowCount, so IsmetlendoVege copies equal
                    // sizes. For example, 3 one-row records give beszurt 2, and a 3-row block at
                    // row 8 grows from rows 8–10 to 8–12. Two calls in one repetition also stay
                    // matched.
                    int beszurt = skiprow > 1 ? (skiprow - 1) * reccount1 : 0;
                    if (beszurt > 0)
                    {
                        TemplateSheet.InsertRow(dstRange.LastRow + 1, beszurt, InsertOptionsType.FormatDefault);
                    }
                    int r1 = dstRange.Row;
                    int c1 = dstRange.Column;
                    dstRange = TemplateSheet.Range[r1, c1, r1 + ismRangeRowCount + ismXmlRowCount - 1, c1 + ismRangeColCount - 1];

                    r1 = segedrange.Row;
                    c1 = segedrange.Column;
                    segedrange = segedsheet.Range[r1, c1, r1 + ismRangeRowCount + ismXmlRowCount - 1, c1 + ismRangeColCount - 1];
                }
            }
        }

        public void CellaOsszevon(int sortol, int sorig, string oszloptol, string oszlopig)
        {
            try
            {
                if (TemplateSheet != null)
                {
                    // Builds an A1-style area from the letters and numbers, so rows 2 to 4 and
                    // columns "B" to "D" give B2:D4, and merges it on TemplateSheet.
                    string range1 = oszloptol + (sortol.ToString().Trim()) + ":" + oszlopig + (sorig.ToString().Trim());
                    TemplateSheet[range1].Merge();
                }
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        //Cellák formázásai
        public void CellaOsszevon(int sortol, int sorig, int oszloptol, int oszlopig)
        {
            try
            {
                if (TemplateSheet != null)
                {
                    // Arguments go in the order first row, first column, last row, last column,
                    // all 1-based.
                    Spire.Xls.CellRange sourceRange = TemplateSheet.Range[sortol, oszloptol, sorig, oszlopig];
                    if (sourceRange != null)
                    {
                        sourceRange.Merge();
                    }
                }
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        /// <summary>
        /// Codes follow the HorizontalAlignment enum values 1, 2 and 3. Any other number leaves the
        /// cell's alignment as it was.
        /// </summary>
        public void CellaIgazit(int row, int col, int alignment)
        {
            try
            {
                if (TemplateSheet != null)
                {
                    Spire.Xls.CellRange maintoCell = TemplateSheet.Range[row, col];
                    //Szövegigazítás
                    switch (alignment) { case 1: maintoCell.HorizontalAlignment = HorizontalAlignType.Left; break; case 2: maintoCell.HorizontalAlignment = HorizontalAlignType.Center; break; case 3: maintoCell.HorizontalAlignment = HorizontalAlignType.Right; break; }
                }
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        public void CellaWrap(int row, int col)
        {
            try
            {
                if (TemplateSheet != null)
                {
                    Spire.Xls.CellRange maintoCell = TemplateSheet.Range[row, col];
                    maintoCell.Style.WrapText = true;
                }
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        /// <summary>
        /// Like CellaWrap, but it also autofits the height of the cell's row after wrapping is
        /// turned on.
        /// </summary>
        public void CellaWrap1(int row, int col)
        {
            try
            {
                if (TemplateSheet != null)
                {
                    Spire.Xls.CellRange maintoCell = TemplateSheet.Range[row, col];
                    maintoCell.Style.WrapText = true;
                    maintoCell.AutoFitRows();
                }
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        /// <summary>
        /// formatstring is an Excel number format applied to one cell. The stored value is not
        /// changed.
        /// </summary>
        public void CellaFormatum(int row, int col, string formatstring)
        {
            try
            {
                if (TemplateSheet != null)
                {
                    Spire.Xls.CellRange maintoCell = TemplateSheet.Range[row, col];
                    maintoCell.NumberFormat = formatstring;
                }
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        /// <summary>
        /// Copies the font name, bold, italic and size from cstyle. The font colour is left alone,
        /// and CellaFontColor sets it.
        /// </summary>
        public void CellaFont(int row, int col, MyExcelCella cstyle)
        {
            try
            {
                if (TemplateSheet != null)
                {
                    Spire.Xls.CellRange maintoCell = TemplateSheet.Range[row, col];
                    maintoCell.Style.Font.FontName = cstyle.FontName;
                    maintoCell.Style.Font.IsBold = cstyle.FontBold;
                    maintoCell.Style.Font.IsItalic = cstyle.FontItalic;
                    maintoCell.Style.Font.Size = cstyle.FontSize;
                }
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        /// <summary>
        /// Sets one cell's fill colour. A later BackroundToWhite call overwrites any fill on every
        /// sheet.
        /// </summary>
        public void CellaHatter(int row, int col, Color ccolor)
        {
            try
            {
                if (TemplateSheet != null)
                {
                    Spire.Xls.CellRange maintoCell = TemplateSheet.Range[row, col];
                    maintoCell.Style.Color = ccolor;
                }
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        /// <summary>
        /// No try here, unlike the Cella* methods, so library errors reach the caller instead of
        /// ErrorMess. AutoFitRow below works the same way.
        /// </summary>
        public void AutoFitColum(int col)
        {
            if (TemplateSheet != null)
            {
                TemplateSheet.AutoFitColumn(col);
            }
        }

        public void AutoFitRow(int row)
        {
            if (TemplateSheet != null)
            {
                TemplateSheet.AutoFitRow(row);
            }
        }

        public void HorizontalBreak(int? row, string col)
        {
            try
            {
                if (TemplateSheet != null)
                {
                    // The address is built as in CellaIr, with col followed by row.
                    Spire.Xls.CellRange sourceRange = TemplateSheet.Range[col + row.ToString()];
                    if (sourceRange != null)
                    {
                        // The break is added to TemplateSheet, the sheet chosen by Sheetcsere, at
                        // the given cell.
                        TemplateSheet.HPageBreaks.Add(TemplateSheet.Range[col + row.ToString()]);
                    }
                }
            }
            catch (Exception ex)
            {
                m_errormess = ex.ToString();
            }
        }

        //Valamilyen okból nekem bent levő pivot esetén az összes selectnek is refresh_on loadosnak kelle lennie, és 
        public void RefreshPivot()
        {
            // Only marks each pivot cache on every worksheet to refresh when the saved file is
            // next opened. No pivot data is recalculated here, and there is no try, so errors
            // reach the caller.
            foreach (Spire.Xls.Core.IWorksheet ws in TemplateWorkbook.Worksheets)
            {
                Spire.Xls.Worksheet tempws = (Spire.Xls.Worksheet)ws;
                foreach (Spire.Xls.Core.Spreadsheet.PivotTables.XlsPivotTable item in tempws.PivotTables)
                {
                    if (item != null)
                    {
                        item.Cache.IsRefreshOnLoad = true; //Fooooontooos ez...
                    }
                }
            }
        }
    }
}
