// Stand-in for Spire.XLS (not served by NuGet): the Core interfaces and collections that 001_berdotnet names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace Spire.Xls.Core
{
    public interface IWorksheet
    {
        string Name { get; }
        int Index { get; }
        CellRange Range { get; }
    }

    public interface IWorksheets : IEnumerable<IWorksheet>
    {
        int Count { get; }
    }

    public interface IXLSRange
    {
        int Row { get; }
        int Column { get; }
        int LastRow { get; }
        int LastColumn { get; }
        IWorksheet Worksheet { get; }
        string RangeAddressLocal { get; }
    }

    public interface INamedRange
    {
        string Name { get; }
        IWorksheet Worksheet { get; }
        /// <summary>The range the name stands for; null when the name refers to nothing valid.</summary>
        IXLSRange RefersToRange { get; set; }
    }

    public interface INameRanges : IEnumerable<INamedRange>
    {
        int Count { get; }
        INamedRange this[int index] { get; }
        INamedRange GetByName(string name);
        INamedRange Add(string name);
    }

    public interface ITextBoxShape
    {
        string Name { get; }
        string Text { get; set; }
    }

    internal class NamedRange : INamedRange
    {
        readonly Workbook m_Book;
        readonly string m_Name;
        internal NamedRange(Workbook book, string name) { m_Book = book; m_Name = name; }

        IXLDefinedName DN
        {
            get { IXLDefinedName d; return m_Book.Book.DefinedNames.TryGetValue(m_Name, out d) ? d : null; }
        }

        public string Name { get { return m_Name; } }

        public IWorksheet Worksheet
        {
            get
            {
                var r = RefersToRange;
                return r == null ? null : r.Worksheet;
            }
        }

        public IXLSRange RefersToRange
        {
            get
            {
                var d = DN;
                if (d == null || !d.IsValid) return null;
                var r = d.Ranges.FirstOrDefault();
                if (r == null) return null;
                var ws = m_Book.Worksheets.Find(r.Worksheet);
                return ws == null ? null : new CellRange(ws, r);
            }
            set
            {
                var cr = (CellRange)value;
                var d = DN;
                if (d != null) d.Delete();
                m_Book.Book.DefinedNames.Add(m_Name, cr.XL);
            }
        }
    }

    internal class NameRangesCollection : INameRanges
    {
        readonly Workbook m_Book;
        internal NameRangesCollection(Workbook book) { m_Book = book; }

        List<INamedRange> All()
        {
            return m_Book.Book.DefinedNames.Select(d => (INamedRange)new NamedRange(m_Book, d.Name)).ToList();
        }

        public int Count { get { return m_Book.Book.DefinedNames.Count(); } }
        public INamedRange this[int index] { get { return All()[index]; } }

        public INamedRange GetByName(string name)
        {
            IXLDefinedName d;
            return m_Book.Book.DefinedNames.TryGetValue(name, out d) ? new NamedRange(m_Book, d.Name) : null;
        }

        /// <summary>A new name; it is stored once RefersToRange is given.</summary>
        public INamedRange Add(string name) { return new NamedRange(m_Book, name); }

        public IEnumerator<INamedRange> GetEnumerator() { return All().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

namespace Spire.Xls.Core.Spreadsheet
{
}

namespace Spire.Xls.Core.Spreadsheet.Collections
{
    public class TextBoxCollection : List<Spire.Xls.Core.ITextBoxShape>
    {
    }
}

namespace Spire.Xls.Core.Spreadsheet.PivotTables
{
    public class XlsPivotTable
    {
        readonly IXLPivotTable m_Pivot;
        internal XlsPivotTable(IXLPivotTable p) { m_Pivot = p; }
        public string Name { get { return m_Pivot.Name; } }
        public PivotCache Cache { get { return new PivotCache(m_Pivot.PivotCache); } }
    }

    public class PivotCache
    {
        readonly IXLPivotCache m_Cache;
        internal PivotCache(IXLPivotCache c) { m_Cache = c; }
        /// <summary>Excel refreshes the pivot table's data when the file is opened.</summary>
        public bool IsRefreshOnLoad { get { return m_Cache.RefreshDataOnOpen; } set { m_Cache.RefreshDataOnOpen = value; } }
    }
}
