// Stand-in for Spire.XLS (not served by NuGet): Workbook over a ClosedXML XLWorkbook.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;
using Spire.Xls.Core;
using Spire.Xls.Collections;

namespace Spire.Xls
{
    public class ConverterSetting
    {
        /// <summary>When set, a sheet saved as PDF is scaled to fit one page.</summary>
        public bool SheetFitToPage { get; set; }
    }

    public class Workbook : IDisposable
    {
        internal XLWorkbook Book;
        readonly WorksheetsCollection m_Worksheets;

        /// <summary>A new workbook holds three empty sheets, as Spire's does.</summary>
        public Workbook()
        {
            Book = new XLWorkbook();
            for (int i = 1; i <= 3; i++) Book.AddWorksheet("Sheet" + i);
            m_Worksheets = new WorksheetsCollection(this);
        }

        public string OpenPassword { get; set; }
        public ExcelVersion Version { get; set; } = ExcelVersion.Version2010;
        public ConverterSetting ConverterSetting { get; } = new ConverterSetting();
        public WorksheetsCollection Worksheets { get { return m_Worksheets; } }
        public INameRanges NameRanges { get { return new NameRangesCollection(this); } }

        public void LoadFromFile(string fileName)
        {
            var b = new XLWorkbook(fileName);
            Book.Dispose();
            Book = b;
            FileName = fileName;
            m_Worksheets.Reset();
        }

        public void SaveToFile(string fileName, ExcelVersion version)
        {
            Book.SaveAs(fileName);
            FileName = fileName;
        }

        public void SaveToFile(string fileName, FileFormat format)
        {
            if (format == FileFormat.PDF)
                SheetPdfWriter.Write(this, fileName);
            else
                Book.SaveAs(fileName);
            FileName = fileName;
        }

        /// <summary>The file last loaded or saved.</summary>
        public string FileName { get; private set; }

        public string DefaultFontName { get { return Book.Style.Font.FontName; } set { Book.Style.Font.FontName = value; foreach (var w in Book.Worksheets) w.Style.Font.FontName = value; } }
        public double DefaultFontSize { get { return Book.Style.Font.FontSize; } set { Book.Style.Font.FontSize = value; foreach (var w in Book.Worksheets) w.Style.Font.FontSize = value; } }

        public Worksheet ActiveSheet
        {
            get { var a = Book.Worksheets.FirstOrDefault(w => w.TabActive) ?? Book.Worksheet(1); return m_Worksheets.Find(a); }
        }

        /// <summary>Replaces the sheets with count empty ones.</summary>
        public void CreateEmptySheets(int count)
        {
            foreach (var w in Book.Worksheets.ToList()) w.Delete();
            for (int i = 1; i <= count; i++) Book.AddWorksheet("Sheet" + i);
            m_Worksheets.Reset();
        }

        public void Protect(string password)
        {
            if (Book.IsProtected) Book.Unprotect();
            Book.Protect(password);
        }

        public void UnProtect()
        {
            if (Book.IsProtected) Book.Unprotect();
        }

        public void CalculateAllValue()
        {
            Book.RecalculateAllFormulas();
        }

        public void Dispose()
        {
            Book.Dispose();
        }
    }
}

namespace Spire.Xls.Collections
{
    public class WorksheetsCollection : IWorksheets
    {
        readonly Workbook m_Book;
        List<Worksheet> m_Sheets;

        internal WorksheetsCollection(Workbook book)
        {
            m_Book = book;
            Reset();
        }

        internal void Reset()
        {
            m_Sheets = m_Book.Book.Worksheets.Select(w => new Worksheet(m_Book, w)).ToList();
        }

        internal Worksheet Find(IXLWorksheet ws)
        {
            return m_Sheets.FirstOrDefault(s => s.XL == ws);
        }

        public int Count { get { return m_Sheets.Count; } }
        public Worksheet this[int index] { get { return m_Sheets[index]; } }
        public Worksheet this[string name]
        {
            get { return m_Sheets.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }

        public Worksheet Add(string name)
        {
            var s = new Worksheet(m_Book, m_Book.Book.AddWorksheet(name));
            m_Sheets.Add(s);
            return s;
        }

        public IEnumerator<IWorksheet> GetEnumerator()
        {
            return m_Sheets.Cast<IWorksheet>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
