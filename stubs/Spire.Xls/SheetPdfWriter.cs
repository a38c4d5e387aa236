// Stand-in for Spire.XLS's sheet-to-PDF conversion: each worksheet's used range is drawn as a grid
// (column widths, hidden rows and columns, bold, alignment, fill) onto A4 pages with PdfSharpCore.
using System;
using System.Linq;
using ClosedXML.Excel;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using StandIn.Fonts;

namespace Spire.Xls
{
    internal static class SheetPdfWriter
    {
        public static void Write(Workbook book, string fileName)
        {
            FontFinder.Install();
            using (var doc = new PdfDocument())
            {
                foreach (var ws in book.Book.Worksheets)
                {
                    var used = ws.RangeUsed(XLCellsUsedOptions.Contents);
                    if (used == null) continue;
                    DrawSheet(doc, ws, used, book.ConverterSetting.SheetFitToPage);
                }
                if (doc.PageCount == 0) doc.AddPage();
                doc.Save(fileName);
            }
        }

        static void DrawSheet(PdfDocument doc, IXLWorksheet ws, IXLRange used, bool fit)
        {
            int r1 = used.RangeAddress.FirstAddress.RowNumber, r2 = used.RangeAddress.LastAddress.RowNumber;
            int c1 = 1, c2 = used.RangeAddress.LastAddress.ColumnNumber;
            var cols = Enumerable.Range(c1, c2 - c1 + 1).Where(c => !ws.Column(c).IsHidden).ToList();
            var rows = Enumerable.Range(r1, r2 - r1 + 1).Where(r => !ws.Row(r).IsHidden).ToList();
            // Column width in characters -> points (about 5.25 pt a character); row height is in points.
            var widths = cols.Select(c => ws.Column(c).Width * 5.25).ToList();
            double margin = 30, pageW = XUnit.FromMillimeter(210).Point, pageH = XUnit.FromMillimeter(297).Point;
            double total = widths.Sum();
            double scale = Math.Min(1.0, (pageW - 2 * margin) / Math.Max(1, total));
            if (fit)
            {
                double h = rows.Sum(r => ws.Row(r).Height);
                scale = Math.Min(scale, (pageH - 2 * margin) / Math.Max(1, h));
            }
            PdfPage page = null; XGraphics g = null; double y = 0;
            foreach (var r in rows)
            {
                double rh = ws.Row(r).Height * scale;
                if (g == null || y + rh > pageH - margin)
                {
                    if (g != null) g.Dispose();
                    page = doc.AddPage();
                    page.Width = pageW; page.Height = pageH;
                    g = XGraphics.FromPdfPage(page);
                    y = margin;
                }
                double x = margin;
                for (int i = 0; i < cols.Count; i++)
                {
                    var cell = ws.Cell(r, cols[i]);
                    double w = widths[i] * scale;
                    var st = cell.Style;
                    if (st.Fill.BackgroundColor != null && st.Fill.BackgroundColor.ColorType == XLColorType.Color && st.Fill.PatternType != XLFillPatternValues.None)
                        g.DrawRectangle(new XSolidBrush(XColor.FromArgb(st.Fill.BackgroundColor.Color.ToArgb())), x, y, w, rh);
                    if (st.Border.BottomBorder != XLBorderStyleValues.None) g.DrawLine(XPens.Black, x, y + rh, x + w, y + rh);
                    if (st.Border.TopBorder != XLBorderStyleValues.None) g.DrawLine(XPens.Black, x, y, x + w, y);
                    if (st.Border.LeftBorder != XLBorderStyleValues.None) g.DrawLine(XPens.Black, x, y, x, y + rh);
                    if (st.Border.RightBorder != XLBorderStyleValues.None) g.DrawLine(XPens.Black, x + w, y, x + w, y + rh);
                    string text = cell.GetFormattedString();
                    if (!string.IsNullOrEmpty(text))
                    {
                        var fs = XFontStyle.Regular;
                        if (st.Font.Bold) fs |= XFontStyle.Bold;
                        if (st.Font.Italic) fs |= XFontStyle.Italic;
                        var font = new XFont(st.Font.FontName, Math.Max(4, st.Font.FontSize * scale), fs, new XPdfFontOptions(PdfFontEncoding.Unicode));
                        var fmt = XStringFormats.CenterLeft;
                        if (st.Alignment.Horizontal == XLAlignmentHorizontalValues.Center) fmt = XStringFormats.Center;
                        else if (st.Alignment.Horizontal == XLAlignmentHorizontalValues.Right || (st.Alignment.Horizontal == XLAlignmentHorizontalValues.General && cell.Value.IsNumber)) fmt = XStringFormats.CenterRight;
                        // A merged cell's text spans the merged columns.
                        double tw = w;
                        if (cell.IsMerged())
                        {
                            var m = cell.MergedRange();
                            if (m.FirstCell().Address.ColumnNumber != cell.Address.ColumnNumber || m.FirstCell().Address.RowNumber != cell.Address.RowNumber) { x += w; continue; }
                            tw = 0;
                            for (int j = i; j < cols.Count && cols[j] <= m.RangeAddress.LastAddress.ColumnNumber; j++) tw += widths[j] * scale;
                        }
                        g.DrawString(text, font, XBrushes.Black, new XRect(x + 1, y, tw - 2, rh), fmt);
                    }
                    x += w;
                }
                y += rh;
            }
            if (g != null) g.Dispose();
        }
    }
}
