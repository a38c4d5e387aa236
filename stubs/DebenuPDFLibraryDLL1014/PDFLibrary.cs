// Stand-in for the Debenu Quick PDF Library 10.14 (DebenuPDFLibraryDLL1014.PDFLibrary; not served by NuGet).
// Only the members that 001_berdotnet calls, with the library's conventions: the origin is the bottom left
// corner of the page, y grows upwards, the unit is the point until SetMeasurementUnits(1) sets millimetres;
// most calls answer 1 for success and 0 for failure. The drawing is done with PdfSharpCore.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.AcroForms;
using PdfSharpCore.Pdf.IO;
using PdfSharpCore.Pdf.Security;
using StandIn.Fonts;

namespace DebenuPDFLibraryDLL1014
{
    public class PDFLibrary : IDisposable
    {
        class FontDef { public string Family; public XFontStyle Style; }
        class FormField { public string Title; public int Page; public double L, T, W, H; public int Font = -1; public double Size; public int Align; public string Value; }

        readonly string m_DllFileName;
        PdfDocument m_Doc;
        int m_Page;                      // 1-based selected page
        XGraphics m_Gfx;
        int m_GfxPage;
        double m_Unit = 1.0;             // points per unit
        int m_Units = 0;
        double m_PageW = 595.276, m_PageH = 841.89;   // A4 in points
        readonly List<FontDef> m_Fonts = new List<FontDef>();
        int m_Font = -1;
        double m_TextSize = 12;
        int m_Align;
        bool m_Underline;
        double m_LineWidth = 0.5;
        readonly List<FormField> m_Fields = new List<FormField>();
        readonly List<int> m_FormFonts = new List<int>();
        readonly Dictionary<string, List<string>> m_FileLists = new Dictionary<string, List<string>>();

        /// <summary>The library is loaded from the given DLL path in the original; here the path is only kept.</summary>
        public PDFLibrary(string dllFileName)
        {
            m_DllFileName = dllFileName;
            FontFinder.Install();
            NewDocument();
        }

        public string DllFileName { get { return m_DllFileName; } }

        // ---- document and pages ----

        /// <summary>A new document with one empty page, selected.</summary>
        public int NewDocument()
        {
            CloseGfx();
            m_Doc = new PdfDocument();
            m_Fields.Clear();
            AddPage();
            return 1;
        }

        void AddPage()
        {
            CloseGfx();
            var p = m_Doc.AddPage();
            p.Width = m_PageW;
            p.Height = m_PageH;
            m_Page = m_Doc.PageCount;
        }

        /// <summary>Adds a page of the current dimensions after the last page and selects it; answers the new page count.</summary>
        public int NewPage()
        {
            AddPage();
            return m_Doc.PageCount;
        }

        public int PageCount() { return m_Doc.PageCount; }

        public int SelectPage(int pageNumber)
        {
            if (pageNumber < 1 || pageNumber > m_Doc.PageCount) return 0;
            m_Page = pageNumber;
            return 1;
        }

        /// <summary>Width and height of the selected page (and of the pages added later), in the current unit.</summary>
        public int SetPageDimensions(double width, double height)
        {
            m_PageW = width * m_Unit;
            m_PageH = height * m_Unit;
            var p = m_Doc.Pages[m_Page - 1];
            CloseGfx();
            p.Width = m_PageW;
            p.Height = m_PageH;
            return 1;
        }

        public double PageWidth() { return m_Doc.Pages[m_Page - 1].Width.Point / m_Unit; }
        public double PageHeight() { return m_Doc.Pages[m_Page - 1].Height.Point / m_Unit; }

        /// <summary>0: points, 1: millimetres, 2: inches.</summary>
        public int SetMeasurementUnits(int units)
        {
            m_Units = units == 1 || units == 2 ? units : 0;
            m_Unit = m_Units == 1 ? 72.0 / 25.4 : m_Units == 2 ? 72.0 : 1.0;
            return 1;
        }

        public int GetMeasurementUnits() { return m_Units; }

        XGraphics Gfx
        {
            get
            {
                if (m_Gfx != null && m_GfxPage == m_Page) return m_Gfx;
                CloseGfx();
                m_Gfx = XGraphics.FromPdfPage(m_Doc.Pages[m_Page - 1], XGraphicsPdfPageOptions.Append);
                m_GfxPage = m_Page;
                return m_Gfx;
            }
        }

        void CloseGfx()
        {
            if (m_Gfx != null) m_Gfx.Dispose();
            m_Gfx = null;
        }

        double X(double x) { return x * m_Unit; }
        double Y(double y) { return m_Doc.Pages[m_Page - 1].Height.Point - y * m_Unit; }

        // ---- fonts and text ----

        static readonly string[] s_StdFamily = { "Courier New", "Courier New", "Courier New", "Courier New", "Arial", "Arial", "Arial", "Arial", "Times New Roman", "Times New Roman", "Times New Roman", "Times New Roman", "Arial", "Arial" };
        static readonly XFontStyle[] s_StdStyle = { XFontStyle.Regular, XFontStyle.Bold, XFontStyle.BoldItalic, XFontStyle.Italic, XFontStyle.Regular, XFontStyle.Bold, XFontStyle.BoldItalic, XFontStyle.Italic, XFontStyle.Regular, XFontStyle.Bold, XFontStyle.Italic, XFontStyle.BoldItalic, XFontStyle.Regular, XFontStyle.Regular };

        /// <summary>One of the 14 standard fonts (0-3 Courier, 4-7 Helvetica, 8 Times-Roman, 9 Times-Bold,
        /// 10 Times-Italic, 11 Times-BoldItalic, 12 Symbol, 13 ZapfDingbats); selects it and answers its id.</summary>
        public int AddStandardFont(int standardFontID)
        {
            if (standardFontID < 0 || standardFontID > 13) return 0;
            return AddFont(s_StdFamily[standardFontID], s_StdStyle[standardFontID]);
        }

        /// <summary>A TrueType font by name, optionally with " [Bold]", " [Italic]" or " [BoldItalic]"; selects it and answers its id.</summary>
        public int AddTrueTypeFont(string fontName, int embed)
        {
            var st = XFontStyle.Regular;
            string name = fontName ?? "Arial";
            int b = name.IndexOf('[');
            if (b >= 0)
            {
                string s = name.Substring(b).ToLowerInvariant();
                if (s.Contains("bold")) st |= XFontStyle.Bold;
                if (s.Contains("italic")) st |= XFontStyle.Italic;
                name = name.Substring(0, b).Trim();
            }
            return AddFont(name, st);
        }

        int AddFont(string family, XFontStyle style)
        {
            int i = m_Fonts.FindIndex(f => f.Family == family && f.Style == style);
            if (i < 0) { m_Fonts.Add(new FontDef { Family = family, Style = style }); i = m_Fonts.Count - 1; }
            m_Font = i;
            return i + 1;
        }

        public int SelectFont(int fontID)
        {
            if (fontID < 1 || fontID > m_Fonts.Count) return 0;
            m_Font = fontID - 1;
            return 1;
        }

        /// <summary>Text size in points.</summary>
        public int SetTextSize(double textSize) { m_TextSize = textSize; return 1; }
        public double GetTextSize() { return m_TextSize; }

        /// <summary>0 left, 1 centre, 2 right, relative to the x given to DrawText.</summary>
        public int SetTextAlign(int textAlign) { m_Align = textAlign; return 1; }
        public int SetTextUnderline(int underline) { m_Underline = underline != 0; return 1; }

        XFont Font(double size)
        {
            if (m_Font < 0) AddStandardFont(4);
            var f = m_Fonts[m_Font];
            return new XFont(f.Family, size, f.Style, new XPdfFontOptions(PdfFontEncoding.Unicode));
        }

        XFont CurFont { get { return Font(m_TextSize); } }

        /// <summary>Height of a line of the selected font at the current size, in the current unit.</summary>
        public double GetTextHeight() { return CurFont.GetHeight() / m_Unit; }

        public double GetTextWidth(string text) { return Gfx.MeasureString(text ?? "", CurFont).Width / m_Unit; }

        /// <summary>Draws text with its baseline at y.</summary>
        public int DrawText(double x, double y, string text)
        {
            if (string.IsNullOrEmpty(text)) return 1;
            var g = Gfx;
            var f = CurFont;
            double w = g.MeasureString(text, f).Width;
            double px = X(x) - (m_Align == 1 ? w / 2 : m_Align == 2 ? w : 0);
            double py = Y(y);
            g.DrawString(text, f, XBrushes.Black, px, py, XStringFormats.BaseLineLeft);
            if (m_Underline) g.DrawLine(new XPen(XColors.Black, Math.Max(0.3, m_TextSize / 20)), px, py + m_TextSize / 8, px + w, py + m_TextSize / 8);
            return 1;
        }

        List<string> Wrap(double width, string text)
        {
            var lines = new List<string>();
            double w = width * m_Unit;
            var f = CurFont;
            foreach (var para in (text ?? "").Replace("\r", "").Split('\n'))
            {
                string cur = "";
                foreach (var word in para.Split(' '))
                {
                    string t = cur.Length == 0 ? word : cur + " " + word;
                    if (cur.Length > 0 && Gfx.MeasureString(t, f).Width > w) { lines.Add(cur); cur = word; }
                    else cur = t;
                }
                lines.Add(cur);
            }
            return lines;
        }

        /// <summary>Height of text wrapped to width, in the current unit.</summary>
        public double GetWrappedTextHeight(double width, string text)
        {
            return Wrap(width, text).Count * GetTextHeight();
        }

        /// <summary>Draws text wrapped to width; the first line's baseline is at y, the next ones below it.</summary>
        public int DrawWrappedText(double x, double y, double width, string text)
        {
            double h = GetTextHeight();
            foreach (var l in Wrap(width, text))
            {
                DrawText(x, y, l);
                y -= h;
            }
            return 1;
        }

        // ---- lines and boxes ----

        public int SetLineWidth(double lineWidth) { m_LineWidth = lineWidth; return 1; }

        public int DrawLine(double startX, double startY, double endX, double endY)
        {
            Gfx.DrawLine(new XPen(XColors.Black, m_LineWidth * m_Unit), X(startX), Y(startY), X(endX), Y(endY));
            return 1;
        }

        /// <summary>A rectangle outline whose top left corner is (left, top).</summary>
        public int DrawBox(double left, double top, double width, double height, int drawOptions)
        {
            Gfx.DrawRectangle(new XPen(XColors.Black, m_LineWidth * m_Unit), X(left), Y(top), width * m_Unit, height * m_Unit);
            return 1;
        }

        // ---- form fields: kept as fields of the page and drawn as a box with their value on save ----

        /// <summary>A form font made from a font added before; answers its index.</summary>
        public int AddFormFont(int fontID)
        {
            m_FormFonts.Add(fontID);
            return m_FormFonts.Count;
        }

        /// <summary>A new field on the selected page; answers its 1-based index.</summary>
        public int NewFormField(string title, int fieldType)
        {
            m_Fields.Add(new FormField { Title = title, Page = m_Page, Size = m_TextSize });
            return m_Fields.Count;
        }

        FormField Field(int index) { return index >= 1 && index <= m_Fields.Count ? m_Fields[index - 1] : null; }

        public int SetFormFieldBounds(int index, double left, double top, double width, double height)
        {
            var f = Field(index); if (f == null) return 0;
            f.L = left * m_Unit; f.T = top * m_Unit; f.W = width * m_Unit; f.H = height * m_Unit;
            return 1;
        }

        public int SetFormFieldFont(int index, int fontIndex) { var f = Field(index); if (f == null) return 0; f.Font = fontIndex; return 1; }
        public int SetFormFieldTextSize(int index, double size) { var f = Field(index); if (f == null) return 0; f.Size = size; return 1; }
        public int SetFormFieldAlignment(int index, int alignment) { var f = Field(index); if (f == null) return 0; f.Align = alignment; return 1; }
        public int SetFormFieldTextFlags(int index, int multiline, int password, int fileSelect, int doNotSpellCheck, int doNotScroll) { return Field(index) == null ? 0 : 1; }
        public int SetFormFieldValue(int index, string newValue) { var f = Field(index); if (f == null) return 0; f.Value = newValue; return 1; }
        public int FormFieldCount() { return m_Fields.Count; }
        public string GetFormFieldTitle(int index) { var f = Field(index); return f == null ? "" : f.Title; }
        public string GetFormFieldValue(int index) { var f = Field(index); return f == null ? "" : f.Value ?? ""; }

        void DrawFields()
        {
            foreach (var f in m_Fields)
            {
                if (f.Page < 1 || f.Page > m_Doc.PageCount) continue;
                CloseGfx();
                using (var g = XGraphics.FromPdfPage(m_Doc.Pages[f.Page - 1], XGraphicsPdfPageOptions.Append))
                {
                    double ph = m_Doc.Pages[f.Page - 1].Height.Point;
                    // bounds are given with the top edge measured from the bottom of the page
                    var r = new XRect(f.L, ph - f.T, f.W, f.H);
                    g.DrawRectangle(new XPen(XColors.Gray, 0.3), r);
                    if (!string.IsNullOrEmpty(f.Value))
                    {
                        int fid = f.Font >= 1 && f.Font <= m_FormFonts.Count ? m_FormFonts[f.Font - 1] : m_Font + 1;
                        var fd = fid >= 1 && fid <= m_Fonts.Count ? m_Fonts[fid - 1] : new FontDef { Family = "Arial" };
                        var font = new XFont(fd.Family, f.Size > 0 ? f.Size : 10, fd.Style, new XPdfFontOptions(PdfFontEncoding.Unicode));
                        var fmt = f.Align == 1 ? XStringFormats.Center : f.Align == 2 ? XStringFormats.CenterRight : XStringFormats.CenterLeft;
                        g.DrawString(f.Value, font, XBrushes.Black, r, fmt);
                    }
                }
            }
            m_Fields.Clear();
        }

        // ---- saving and loading ----

        /// <summary>Saves the document; answers 1 on success.</summary>
        public int SaveToFile(string fileName)
        {
            try
            {
                DrawFields();
                CloseGfx();
                m_Doc.Save(fileName);
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>The document as PDF bytes.</summary>
        public byte[] SaveToBytes()
        {
            DrawFields();
            CloseGfx();
            using (var ms = new MemoryStream())
            {
                m_Doc.Save(ms, false);
                return ms.ToArray();
            }
        }

        /// <summary>Opens a PDF for changes (stamping text, reading its form fields); answers 1 on success.</summary>
        public int LoadFromFile(string fileName, string password)
        {
            try
            {
                CloseGfx();
                // read into memory, so that the file can be saved over
                var ms = new MemoryStream(File.ReadAllBytes(fileName));
                var doc = string.IsNullOrEmpty(password) ? PdfReader.Open(ms, PdfDocumentOpenMode.Modify) : PdfReader.Open(ms, password, PdfDocumentOpenMode.Modify);
                m_Doc = doc;
                m_Fields.Clear();
                m_Page = 1;
                foreach (var t in ReadFieldNames(doc)) m_Fields.Add(new FormField { Title = t.Key, Value = t.Value, Page = 0 });
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        static IEnumerable<KeyValuePair<string, string>> ReadFieldNames(PdfDocument doc)
        {
            var form = doc.AcroForm;
            if (form == null) yield break;
            foreach (var name in form.Fields.Names)
            {
                var fl = form.Fields[name];
                string v = fl.Value == null ? "" : fl.Value.ToString();
                yield return new KeyValuePair<string, string>(fl.Name, v);
            }
        }

        public int AddToFileList(string listName, string fileName)
        {
            List<string> l;
            if (!m_FileLists.TryGetValue(listName, out l)) m_FileLists[listName] = l = new List<string>();
            l.Add(fileName);
            return l.Count;
        }

        public int ClearFileList(string listName) { m_FileLists.Remove(listName); return 1; }

        /// <summary>Merges the PDFs of the list, in order, into one file; answers 1 on success.</summary>
        public int MergeFileList(string listName, string outputFileName)
        {
            List<string> l;
            if (!m_FileLists.TryGetValue(listName, out l) || l.Count == 0) return 0;
            try
            {
                using (var outDoc = new PdfDocument())
                {
                    foreach (var f in l)
                    {
                        using (var src = PdfReader.Open(f, PdfDocumentOpenMode.Import))
                        {
                            for (int i = 0; i < src.PageCount; i++) outDoc.AddPage(src.Pages[i]);
                        }
                    }
                    outDoc.Save(outputFileName);
                }
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>Writes an encrypted copy: userPassword opens it, ownerPassword gives full rights; strength 0 is 40 bit, else 128 bit.</summary>
        public int EncryptFile(string inputFileName, string outputFileName, string owner, string user, int strength, int permissions)
        {
            try
            {
                using (var doc = PdfReader.Open(new MemoryStream(File.ReadAllBytes(inputFileName)), PdfDocumentOpenMode.Modify))
                {
                    var sec = doc.SecuritySettings;
                    sec.DocumentSecurityLevel = strength == 0 ? PdfDocumentSecurityLevel.Encrypted40Bit : PdfDocumentSecurityLevel.Encrypted128Bit;
                    sec.UserPassword = user;
                    sec.OwnerPassword = string.IsNullOrEmpty(owner) ? user : owner;
                    doc.Save(outputFileName);
                }
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public void Dispose()
        {
            CloseGfx();
            if (m_Doc != null) m_Doc.Dispose();
        }
    }
}
