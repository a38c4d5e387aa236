// Stand-in for Spire.XLS (not served by NuGet): CellRange over a ClosedXML IXLRange. Rows and columns are 1-based.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ClosedXML.Excel;
using Spire.Xls.Core;

namespace Spire.Xls
{
    public class CellRange : IXLSRange, IEnumerable<CellRange>
    {
        internal readonly Worksheet Sheet;
        internal readonly IXLRange XL;

        internal CellRange(Worksheet sheet, IXLRange range)
        {
            Sheet = sheet;
            XL = range;
        }

        IXLCell First { get { return XL.FirstCell(); } }

        public CellRange this[int row, int column]
        {
            get { return new CellRange(Sheet, Sheet.XL.Cell(row, column).AsRange()); }
        }

        public CellRange this[int row, int column, int lastRow, int lastColumn]
        {
            get { return new CellRange(Sheet, Sheet.XL.Range(row, column, lastRow, lastColumn)); }
        }

        /// <summary>An address ("A1", "D2:F2") or a defined name of the sheet or the workbook.</summary>
        public CellRange this[string name]
        {
            get
            {
                IXLRange r = null;
                IXLDefinedName dn;
                if (Sheet.XL.DefinedNames.TryGetValue(name, out dn) || Sheet.Book.Book.DefinedNames.TryGetValue(name, out dn))
                {
                    var rr = dn.Ranges.FirstOrDefault();
                    if (rr != null) return new CellRange(Sheet.Book.Worksheets.Find(rr.Worksheet) ?? Sheet, rr);
                }
                r = Sheet.XL.Range(name);
                return new CellRange(Sheet, r);
            }
        }

        public Worksheet Worksheet { get { return Sheet; } }
        IWorksheet IXLSRange.Worksheet { get { return Sheet; } }

        public int Row { get { return XL.RangeAddress.FirstAddress.RowNumber; } }
        public int Column { get { return XL.RangeAddress.FirstAddress.ColumnNumber; } }
        public int LastRow { get { return XL.RangeAddress.LastAddress.RowNumber; } }
        public int LastColumn { get { return XL.RangeAddress.LastAddress.ColumnNumber; } }
        public int RowCount { get { return XL.RowCount(); } }
        public int ColumnCount { get { return XL.ColumnCount(); } }
        public string RangeAddressLocal { get { return XL.RangeAddress.ToString(); } }

        /// <summary>The cells row by row.</summary>
        public CellRange[] Cells
        {
            get { return XL.Cells(false).Select(c => new CellRange(Sheet, c.AsRange())).ToArray(); }
        }

        public int CellsCount { get { return XL.RowCount() * XL.ColumnCount(); } }

        public bool HasMerged { get { return First.IsMerged(); } }

        public CellRange MergeArea
        {
            get { var m = First.MergedRange(); return m == null ? null : new CellRange(Sheet, m); }
        }

        public void Merge() { XL.Merge(); }
        public void UnMerge() { XL.Unmerge(); }

        /// <summary>The first cell's value: string, double, bool, DateTime or null; setting stores it by its type.</summary>
        public object Value2
        {
            get
            {
                var v = First.Value;
                switch (v.Type)
                {
                    case XLDataType.Blank: return null;
                    case XLDataType.Boolean: return v.GetBoolean();
                    case XLDataType.Number: return v.GetNumber();
                    case XLDataType.Text: return v.GetText();
                    case XLDataType.DateTime: return v.GetDateTime();
                    case XLDataType.TimeSpan: return v.GetTimeSpan();
                    default: return v.ToString();
                }
            }
            set { SetValue(value); }
        }

        void SetValue(object value)
        {
            var s = value as string;
            if (s != null && s.StartsWith("'"))
            {
                foreach (var c in XL.Cells()) { c.SetValue(s.Substring(1)); c.Style.IncludeQuotePrefix = true; }
                return;
            }
            var v = XLCellValue.FromObject(value);
            foreach (var c in XL.Cells()) c.Value = v;
        }

        /// <summary>Value as text (a string stored as given).</summary>
        public string Value
        {
            get { return First.GetFormattedString(); }
            set { foreach (var c in XL.Cells()) c.SetValue(value); }
        }

        public string Text
        {
            get { return First.GetFormattedString(); }
            set { foreach (var c in XL.Cells()) c.SetValue(value); }
        }

        public string Formula
        {
            get { return First.HasFormula ? "=" + First.FormulaA1 : null; }
            set { First.FormulaA1 = value; }
        }

        public double NumberValue
        {
            get { return First.Value.IsNumber ? First.Value.GetNumber() : double.NaN; }
            set { foreach (var c in XL.Cells()) c.Value = value; }
        }

        public DateTime DateTimeValue
        {
            get { var v = First.Value; return v.IsDateTime ? v.GetDateTime() : v.IsNumber ? DateTime.FromOADate(v.GetNumber()) : DateTime.MinValue; }
            set { foreach (var c in XL.Cells()) c.Value = value; }
        }

        public bool BooleanValue
        {
            get { return First.Value.IsBoolean && First.Value.GetBoolean(); }
            set { foreach (var c in XL.Cells()) c.Value = value; }
        }

        public object FormulaValue { get { return Value2; } }
        public bool FormulaBoolValue { get { return First.Value.IsBoolean && First.Value.GetBoolean(); } }
        public double FormulaNumberValue { get { return First.Value.IsNumber ? First.Value.GetNumber() : double.NaN; } }

        public bool HasFormula { get { return First.HasFormula; } }
        public bool HasString { get { return !First.HasFormula && First.Value.IsText && First.Value.GetText().Length > 0; } }
        public bool HasNumber { get { return !First.HasFormula && First.Value.IsNumber; } }
        public bool HasDateTime { get { return !First.HasFormula && First.Value.IsDateTime; } }
        public bool HasBoolean { get { return !First.HasFormula && First.Value.IsBoolean; } }
        public bool IsBlank { get { return First.Value.IsBlank; } }

        public CellStyle Style { get { return new CellStyle(XL.Style, First.Style); } set { XL.Style = value.XL; } }

        public HorizontalAlignType HorizontalAlignment
        {
            get { return Style.HorizontalAlignment; }
            set { Style.HorizontalAlignment = value; }
        }

        public VerticalAlignType VerticalAlignment
        {
            get { return Style.VerticalAlignment; }
            set { Style.VerticalAlignment = value; }
        }

        public string NumberFormat { get { return Style.NumberFormat; } set { Style.NumberFormat = value; } }

        public double RowHeight
        {
            get { return Sheet.XL.Row(Row).Height; }
            set { for (int r = Row; r <= LastRow; r++) Sheet.XL.Row(r).Height = value; }
        }

        public double ColumnWidth
        {
            get { return Sheet.XL.Column(Column).Width; }
            set { for (int c = Column; c <= LastColumn; c++) Sheet.XL.Column(c).Width = value; }
        }

        public BordersCollection Borders { get { return new BordersCollection(XL.Style.Border, First.Style.Border); } }

        public Validation DataValidation { get { return new Validation(this); } }
        public ConditionalFormats ConditionalFormats { get { return new ConditionalFormats(this); } }
        /// <summary>The note of the range's first cell (made when first written).</summary>
        public ExcelComment Comment { get { return new ExcelComment(First); } }

        /// <summary>The rows (or columns) of the range, each as a range.</summary>
        public CellRange[] Rows
        {
            get { return Enumerable.Range(Row, LastRow - Row + 1).Select(r => this[r, Column, r, LastColumn]).ToArray(); }
        }

        public CellRange[] Columns
        {
            get { return Enumerable.Range(Column, LastColumn - Column + 1).Select(c => this[Row, c, LastRow, c]).ToArray(); }
        }

        public void Activate() { First.Select(); }

        public IEnumerator<CellRange> GetEnumerator() { return ((IEnumerable<CellRange>)Cells).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>NumberStoredAsText: the text is kept as text (quote prefix), so Excel shows no warning.</summary>
        public IgnoreErrorType IgnoreErrorOptions
        {
            get { return First.Style.IncludeQuotePrefix ? IgnoreErrorType.NumberStoredAsText : IgnoreErrorType.None; }
            set { if (value == IgnoreErrorType.NumberStoredAsText) XL.Style.IncludeQuotePrefix = true; }
        }

        public bool IsWrapText { get { return Style.WrapText; } set { Style.WrapText = value; } }

        public void AutoFitColumns() { XL.Worksheet.Columns(Column, LastColumn).AdjustToContents(); }
        public void AutoFitRows() { XL.Worksheet.Rows(Row, LastRow).AdjustToContents(); }

        /// <summary>Copies values, formulas and styles to the destination's top left cell.</summary>
        public void Copy(CellRange destination)
        {
            destination.First.CopyFrom(XL);
        }

        public void Copy(CellRange destination, bool updateReference, bool copyStyle)
        {
            Copy(destination);
        }

        public void Clear() { XL.Clear(); }
        public void ClearContents() { XL.Clear(XLClearOptions.Contents); }

        public override string ToString() { return RangeAddressLocal; }
    }

    public class CellStyle
    {
        internal readonly IXLStyle XL;      // written: the whole range
        readonly IXLStyle RD;               // read: the range's first cell
        internal CellStyle(IXLStyle style, IXLStyle read) { XL = style; RD = read; }

        public FontStyle Font { get { return new FontStyle(RD.Font, RD.Font); } }
        public BordersCollection Borders { get { return new BordersCollection(RD.Border, RD.Border); } }

        public HorizontalAlignType HorizontalAlignment
        {
            get
            {
                switch (RD.Alignment.Horizontal)
                {
                    case XLAlignmentHorizontalValues.Left: return HorizontalAlignType.Left;
                    case XLAlignmentHorizontalValues.Center: return HorizontalAlignType.Center;
                    case XLAlignmentHorizontalValues.Right: return HorizontalAlignType.Right;
                    case XLAlignmentHorizontalValues.Fill: return HorizontalAlignType.Fill;
                    case XLAlignmentHorizontalValues.Justify: return HorizontalAlignType.Justify;
                }
                return HorizontalAlignType.General;
            }
            set
            {
                var h = XLAlignmentHorizontalValues.General;
                switch (value)
                {
                    case HorizontalAlignType.Left: h = XLAlignmentHorizontalValues.Left; break;
                    case HorizontalAlignType.Center: h = XLAlignmentHorizontalValues.Center; break;
                    case HorizontalAlignType.Right: h = XLAlignmentHorizontalValues.Right; break;
                    case HorizontalAlignType.Fill: h = XLAlignmentHorizontalValues.Fill; break;
                    case HorizontalAlignType.Justify: h = XLAlignmentHorizontalValues.Justify; break;
                }
                XL.Alignment.Horizontal = h;
            }
        }

        public VerticalAlignType VerticalAlignment
        {
            get
            {
                switch (RD.Alignment.Vertical)
                {
                    case XLAlignmentVerticalValues.Top: return VerticalAlignType.Top;
                    case XLAlignmentVerticalValues.Center: return VerticalAlignType.Center;
                    case XLAlignmentVerticalValues.Justify: return VerticalAlignType.Justify;
                }
                return VerticalAlignType.Bottom;
            }
            set
            {
                var v = XLAlignmentVerticalValues.Bottom;
                if (value == VerticalAlignType.Top) v = XLAlignmentVerticalValues.Top;
                else if (value == VerticalAlignType.Center) v = XLAlignmentVerticalValues.Center;
                else if (value == VerticalAlignType.Justify) v = XLAlignmentVerticalValues.Justify;
                XL.Alignment.Vertical = v;
            }
        }

        public bool WrapText { get { return RD.Alignment.WrapText; } set { XL.Alignment.WrapText = value; } }
        public bool Locked { get { return RD.Protection.Locked; } set { XL.Protection.Locked = value; } }
        public bool FormulaHidden { get { return RD.Protection.Hidden; } set { XL.Protection.Hidden = value; } }
        public string NumberFormat { get { return RD.NumberFormat.Format; } set { XL.NumberFormat.Format = value; } }

        /// <summary>Fill colour of the cells.</summary>
        public Color Color
        {
            get
            {
                var c = RD.Fill.BackgroundColor;
                return c != null && c.ColorType == XLColorType.Color ? c.Color : Color.White;
            }
            set { XL.Fill.BackgroundColor = XLColor.FromColor(value); }
        }

        public ExcelColors KnownColor
        {
            set { Color = ExcelColorMap.ToColor(value); }
        }
    }

    public class FontStyle
    {
        readonly IXLFont XL, RD;
        internal FontStyle(IXLFont font, IXLFont read) { XL = font; RD = read; }

        public string FontName { get { return RD.FontName; } set { XL.FontName = value; } }
        public double Size { get { return RD.FontSize; } set { XL.FontSize = value; } }
        public bool IsBold { get { return RD.Bold; } set { XL.Bold = value; } }
        public bool IsItalic { get { return RD.Italic; } set { XL.Italic = value; } }

        public Color Color
        {
            get { var c = RD.FontColor; return c != null && c.ColorType == XLColorType.Color ? c.Color : Color.Black; }
            set { XL.FontColor = XLColor.FromColor(value); }
        }
    }

    public class BordersCollection
    {
        readonly IXLBorder XL, RD;
        internal BordersCollection(IXLBorder border, IXLBorder read) { XL = border; RD = read; }

        public Border this[BordersLineType edge] { get { return new Border(XL, RD, edge); } }

        /// <summary>Colour of all four edges (read: the bottom edge's).</summary>
        public Color Color
        {
            get { var c = RD.BottomBorderColor; return c != null && c.ColorType == XLColorType.Color ? c.Color : Color.Black; }
            set { var c = XLColor.FromColor(value); XL.LeftBorderColor = c; XL.RightBorderColor = c; XL.TopBorderColor = c; XL.BottomBorderColor = c; }
        }

        /// <summary>Line style of all four edges (read: the bottom edge's).</summary>
        public LineStyleType LineStyle
        {
            get { return this[BordersLineType.EdgeBottom].LineStyle; }
            set { foreach (BordersLineType e in Enum.GetValues(typeof(BordersLineType))) this[e].LineStyle = value; }
        }
    }

    public class Border
    {
        readonly IXLBorder XL, RD;
        readonly BordersLineType Edge;
        internal Border(IXLBorder border, IXLBorder read, BordersLineType edge) { XL = border; RD = read; Edge = edge; }

        XLBorderStyleValues Get()
        {
            switch (Edge)
            {
                case BordersLineType.EdgeLeft: return RD.LeftBorder;
                case BordersLineType.EdgeTop: return RD.TopBorder;
                case BordersLineType.EdgeRight: return RD.RightBorder;
                default: return RD.BottomBorder;
            }
        }

        void Set(XLBorderStyleValues v)
        {
            switch (Edge)
            {
                case BordersLineType.EdgeLeft: XL.LeftBorder = v; break;
                case BordersLineType.EdgeTop: XL.TopBorder = v; break;
                case BordersLineType.EdgeRight: XL.RightBorder = v; break;
                default: XL.BottomBorder = v; break;
            }
        }

        public LineStyleType LineStyle
        {
            get
            {
                switch (Get())
                {
                    case XLBorderStyleValues.Thin: return LineStyleType.Thin;
                    case XLBorderStyleValues.Medium: return LineStyleType.Medium;
                    case XLBorderStyleValues.Dashed: return LineStyleType.Dashed;
                    case XLBorderStyleValues.Dotted: return LineStyleType.Dotted;
                    case XLBorderStyleValues.Thick: return LineStyleType.Thick;
                    case XLBorderStyleValues.Double: return LineStyleType.Double;
                    case XLBorderStyleValues.Hair: return LineStyleType.Hair;
                }
                return LineStyleType.None;
            }
            set
            {
                var v = XLBorderStyleValues.None;
                switch (value)
                {
                    case LineStyleType.Thin: v = XLBorderStyleValues.Thin; break;
                    case LineStyleType.Medium: v = XLBorderStyleValues.Medium; break;
                    case LineStyleType.Dashed: v = XLBorderStyleValues.Dashed; break;
                    case LineStyleType.Dotted: v = XLBorderStyleValues.Dotted; break;
                    case LineStyleType.Thick: v = XLBorderStyleValues.Thick; break;
                    case LineStyleType.Double: v = XLBorderStyleValues.Double; break;
                    case LineStyleType.Hair: v = XLBorderStyleValues.Hair; break;
                }
                Set(v);
            }
        }
    }

    /// <summary>Data validation of a range: a list from a range, or a decimal between two bounds.</summary>
    public class Validation
    {
        readonly IXLDataValidation DV;
        internal Validation(CellRange range) { DV = range.XL.GetDataValidation() ?? range.XL.CreateDataValidation(); }

        public CellDataType AllowType
        {
            get { return DV.AllowedValues == XLAllowedValues.Decimal ? CellDataType.Decimal : DV.AllowedValues == XLAllowedValues.List ? CellDataType.List : CellDataType.Any; }
            set
            {
                if (value == CellDataType.Decimal) DV.AllowedValues = XLAllowedValues.Decimal;
                else if (value == CellDataType.List || value == CellDataType.ListValidation) { DV.AllowedValues = XLAllowedValues.List; DV.InCellDropdown = true; }
                else DV.AllowedValues = XLAllowedValues.AnyValue;
            }
        }

        public CellRange DataRange
        {
            set { DV.Value = value.XL.RangeAddress.ToStringFixed(XLReferenceStyle.A1, false); }
        }

        public ValidationComparisonOperator CompareOperator
        {
            get { return DV.Operator == XLOperator.Between ? ValidationComparisonOperator.Between : ValidationComparisonOperator.Equal; }
            set { DV.Operator = value == ValidationComparisonOperator.Between ? XLOperator.Between : XLOperator.EqualTo; }
        }

        public string Formula1 { get { return DV.MinValue; } set { DV.MinValue = value; } }
        public string Formula2 { get { return DV.MaxValue; } set { DV.MaxValue = value; } }
        public bool IgnoreBlank { get { return DV.IgnoreBlanks; } set { DV.IgnoreBlanks = value; } }
        public bool ShowError { get { return DV.ShowErrorMessage; } set { DV.ShowErrorMessage = value; } }
        public string ErrorMessage { get { return DV.ErrorMessage; } set { DV.ErrorMessage = value; } }
    }

    public class ExcelComment
    {
        readonly IXLCell m_Cell;
        internal ExcelComment(IXLCell cell) { m_Cell = cell; }

        public string Text
        {
            get { return m_Cell.HasComment ? m_Cell.GetComment().Text : string.Empty; }
            set
            {
                if (m_Cell.HasComment) m_Cell.Clear(XLClearOptions.Comments);
                m_Cell.CreateComment().AddText(value ?? string.Empty);
            }
        }

        public bool AutoSize
        {
            get { return m_Cell.HasComment && m_Cell.GetComment().Style.Alignment.AutomaticSize; }
            set { (m_Cell.HasComment ? m_Cell.GetComment() : m_Cell.CreateComment()).Style.Alignment.AutomaticSize = value; }
        }
    }

    public enum ValidationComparisonOperator { Equal, Between }
    public enum ComparisonOperatorType { Equal, Greater }
    public enum ConditionalFormatType { CellValue }

    public class ConditionalFormats
    {
        readonly CellRange m_Range;
        internal ConditionalFormats(CellRange range) { m_Range = range; }
        public ConditionalFormatWrapper AddCondition() { return new ConditionalFormatWrapper(m_Range); }
    }

    /// <summary>One rule: when the cell value compares to FirstFormula, the fill turns to the given colour.
    /// The rule is written to the sheet again each time a property is set.</summary>
    public class ConditionalFormatWrapper
    {
        readonly CellRange m_Range;
        IXLConditionalFormat m_Made;
        ConditionalFormatType m_Type;
        string m_First = "0";
        ComparisonOperatorType m_Op;
        Color? m_Back;
        internal ConditionalFormatWrapper(CellRange range) { m_Range = range; }

        public ConditionalFormatType FormatType { get { return m_Type; } set { m_Type = value; Apply(); } }
        public string FirstFormula { get { return m_First; } set { m_First = value; Apply(); } }
        public ComparisonOperatorType Operator { get { return m_Op; } set { m_Op = value; Apply(); } }
        public Color BackColor { get { return m_Back ?? Color.White; } set { m_Back = value; Apply(); } }
        public ExcelColors BackKnownColor { set { BackColor = ExcelColorMap.ToColor(value); } }

        void Apply()
        {
            if (m_Made != null)
            {
                var made = m_Made;
                m_Range.Sheet.XL.ConditionalFormats.Remove(c => c == made);
            }
            var cf = m_Range.XL.AddConditionalFormat();
            m_Made = cf;
            var style = m_Op == ComparisonOperatorType.Greater ? cf.WhenGreaterThan(m_First) : cf.WhenEquals(m_First);
            if (m_Back.HasValue) style.Fill.SetBackgroundColor(XLColor.FromColor(m_Back.Value));
        }
    }
}
