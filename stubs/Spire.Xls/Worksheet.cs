// Stand-in for Spire.XLS (not served by NuGet): Worksheet over a ClosedXML IXLWorksheet.
using System;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;
using Spire.Xls.Core;
using Spire.Xls.Core.Spreadsheet.Collections;
using Spire.Xls.Core.Spreadsheet.PivotTables;

namespace Spire.Xls
{
    public class Worksheet : IWorksheet
    {
        internal readonly Workbook Book;
        internal readonly IXLWorksheet XL;

        internal Worksheet(Workbook book, IXLWorksheet ws)
        {
            Book = book;
            XL = ws;
        }

        public string Name { get { return XL.Name; } set { XL.Name = value; } }
        /// <summary>0-based position of the sheet in the workbook.</summary>
        public int Index { get { return XL.Position - 1; } }
        public Workbook Workbook { get { return Book; } }

        /// <summary>Last used row (1-based); 0 on an empty sheet.</summary>
        public int LastRow
        {
            get { var r = XL.LastRowUsed(XLCellsUsedOptions.All); return r == null ? 0 : r.RowNumber(); }
        }

        public int LastColumn
        {
            get { var c = XL.LastColumnUsed(XLCellsUsedOptions.All); return c == null ? 0 : c.ColumnNumber(); }
        }

        /// <summary>The sheet's used range (A1 on an empty sheet); its indexers reach any cell of the sheet.</summary>
        public CellRange Range
        {
            get { return new CellRange(this, XL.Range(1, 1, Math.Max(1, LastRow), Math.Max(1, LastColumn))); }
        }

        public CellRange this[int row, int column] { get { return Range[row, column]; } }
        public CellRange this[int row, int column, int lastRow, int lastColumn] { get { return Range[row, column, lastRow, lastColumn]; } }
        public CellRange this[string name] { get { return Range[name]; } }

        public HPageBreaksCollection HPageBreaks { get { return new HPageBreaksCollection(this); } }

        public CellRange[] Rows
        {
            get { return Enumerable.Range(1, LastRow).Select(r => Range[r, 1, r, Math.Max(1, LastColumn)]).ToArray(); }
        }

        public CellRange[] Columns
        {
            get { return Enumerable.Range(1, LastColumn).Select(c => Range[1, c, Math.Max(1, LastRow), c]).ToArray(); }
        }

        public int RowCount { get { return LastRow; } }
        public int ColumnCount { get { return LastColumn; } }

        public bool GridLinesVisible { get { return XL.ShowGridLines; } set { XL.ShowGridLines = value; } }

        public string DefaultFontName { get { return XL.Style.Font.FontName; } set { XL.Style.Font.FontName = value; } }
        public double DefaultFontSize { get { return XL.Style.Font.FontSize; } set { XL.Style.Font.FontSize = value; } }

        public void HideColumn(int column) { XL.Column(column).Hide(); }
        public void HideRow(int row) { XL.Row(row).Hide(); }
        public void ShowRow(int row) { XL.Row(row).Unhide(); }
        public void SetColumnWidth(int column, double width) { XL.Column(column).Width = width; }
        public void SetRowHeight(int row, double height) { XL.Row(row).Height = height; }
        public void AutoFitColumn(int column) { XL.Column(column).AdjustToContents(); }
        public void AutoFitRow(int row) { XL.Row(row).AdjustToContents(); }
        public void AutofitRow(int row) { AutoFitRow(row); }
        /// <summary>Fits the row's height to the contents of columns firstColumn..lastColumn.</summary>
        public void AutofitRow(int row, int firstColumn, int lastColumn, bool raiseEvents) { XL.Row(row).AdjustToContents(firstColumn, lastColumn); }
        public void InsertRow(int row) { XL.Row(row).InsertRowsAbove(1); }
        public void InsertRow(int row, int count) { XL.Row(row).InsertRowsAbove(count); }
        public void InsertRow(int row, int count, InsertOptionsType options) { InsertRow(row, count); }
        public void FreezePanes(int row, int column) { XL.SheetView.Freeze(row - 1, column - 1); }
        public void Activate() { XL.SetTabActive(); XL.Select(); }

        public void Protect(string password) { Protect(password, SheetProtectionType.All); }
        public void Protect(string password, SheetProtectionType type)
        {
            if (XL.IsProtected) XL.Unprotect();
            XL.Protect(password);
        }

        public void Unprotect() { if (XL.IsProtected) XL.Unprotect(); }
        public void Unprotect(string password)
        {
            if (XL.IsProtected)
            {
                try { XL.Unprotect(password); } catch (ArgumentException) { }
            }
        }

        /// <summary>Text boxes are not read from a template here (ClosedXML has no shapes): always empty.</summary>
        public TextBoxCollection TypedTextBoxes { get { return new TextBoxCollection(); } }

        /// <summary>Pivot tables of the sheet; each can be refreshed.</summary>
        public IEnumerable<XlsPivotTable> PivotTables
        {
            get { return XL.PivotTables.Select(p => new XlsPivotTable(p)).ToList(); }
        }

        public void Copy(CellRange source, CellRange destination) { source.Copy(destination); }
        public void Copy(CellRange source, CellRange destination, bool copyStyle) { source.Copy(destination); }
    }

    public class HPageBreaksCollection
    {
        readonly Worksheet m_Sheet;
        internal HPageBreaksCollection(Worksheet sheet) { m_Sheet = sheet; }
        /// <summary>A page break above the range's first row.</summary>
        public void Add(CellRange range) { m_Sheet.XL.PageSetup.AddHorizontalPageBreak(range.Row - 1); }
    }
}
