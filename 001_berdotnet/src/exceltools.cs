/*
 * Static helpers around Spire.Xls workbooks: making a protected copy of a workbook, listing the
 * named ranges of one worksheet, listing worksheets, and turning a 1-based column number into
 * letters. Each workbook method runs under the invariant culture and restores the thread's
 * previous culture in a finally block, even when loading throws. Failure handling differs per
 * method and is noted at each one.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows;
using System.Linq;
using Spire.Xls;
using System.Data.OleDb;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using Microsoft.Win32;
using System.IO;
using System.Globalization;
using System.Threading;

namespace berdotnet
{
    public class exceltools
    {
        /// <summary>
        /// Returns false when the source file is missing or any step throws; it returns true only
        /// after the copy has been saved.
        /// </summary>
        public static bool xltsaveas(string xltname, string xltpname)
        {
            CultureInfo c = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                if (File.Exists(xltname))
                {
                    Workbook workbook = new Workbook();

                    workbook.LoadFromFile(xltname);
                    workbook.UnProtect();
                    // The workbook is unprotected first and then protected with prgvar.XlsPass; of
                    // the worksheets, only the first one is protected here.
                    workbook.Protect(prgvar.XlsPass);
                    Spire.Xls.Worksheet sheet = workbook.Worksheets[0];
                    sheet.Protect(prgvar.XlsPass);
                    // The result is written to the path in xltpname in the 2013 file format.
                    workbook.SaveToFile(xltpname, Spire.Xls.ExcelVersion.Version2013);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch(Exception)
            {
                return false;
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = c;
            }
        }

        /// <summary>
        /// Returns the names of ranges whose worksheet index equals wsindex; ranges whose Worksheet
        /// is null are skipped. Load errors are not caught and reach the caller.
        /// </summary>
        public static List<string> GetDefinedNames(string fileName, int wsindex)
        {
            CultureInfo c = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            List<string> m_DefinedNames = new List<string>();
            try
            {
                Workbook WB = new Workbook();

                WB.LoadFromFile(fileName);
                Spire.Xls.Core.INameRanges xlsNamesColl = WB.NameRanges;
                if (xlsNamesColl != null)
                {
                    foreach (Spire.Xls.Core.INamedRange r in xlsNamesColl)
                    {
                        if (r.Worksheet != null)
                        {
                            if (r.Worksheet.Index == wsindex)
                            {
                                m_DefinedNames.Add(r.Name);
                            }
                        }
                    }
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = c;
            }
            return m_DefinedNames;
        }

        /// <summary>
        /// A missing file yields an empty list. Any exception during loading is caught, and the
        /// list is returned with the entries gathered so far.
        /// </summary>
        public static List<KodTablaClass> GetDefinedWorksheetNames(string fileName)
        {
            List<KodTablaClass> worksheetNames = new List<KodTablaClass>();
            if (File.Exists(fileName))
            {
                CultureInfo c = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                try
                {
                    Workbook WB = new Workbook();
                    WB.LoadFromFile(fileName);
                    Spire.Xls.Core.IWorksheets worksheets = WB.Worksheets;
                    if (worksheets != null)
                    {
                        foreach (Spire.Xls.Core.IWorksheet ws in worksheets)
                        {
                            KodTablaClass ktc = new KodTablaClass() { Nev = ws.Name, Kod = Convert.ToInt16(ws.Index) };
                            worksheetNames.Add(ktc);
                        }
                    }
                }
                catch (Exception e)
                {
                    string s = e.Message;
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = c;
                }
            }
            return worksheetNames;
        }


        /// <summary>
        /// Returns the index of every worksheet. Unlike GetDefinedWorksheetNames, it does not check
        /// that the file exists and does not catch load errors.
        /// </summary>
        public static List<int> GetDefinedWorksheetIds(string fileName)
        {
            CultureInfo c = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            List<int> worksheetIds = new List<int>();
            try
            {
                Workbook WB = new Workbook();

                WB.LoadFromFile(fileName);
                Spire.Xls.Core.IWorksheets worksheets = WB.Worksheets;
                if (worksheets != null)
                {
                    foreach (Spire.Xls.Core.IWorksheet ws in worksheets)
                    {
                        worksheetIds.Add(ws.Index);
                    }
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = c;
            }
            return worksheetIds;
        }

        /// <summary>
        /// Converts a 1-based column number to letters in base 26 with no zero digit: 1 gives A, 26
        /// gives Z and 28 gives AB. For 28, mod is 1, giving B, and div becomes 1; then mod is 0,
        /// giving A, and div becomes 0. Zero or negative input returns an empty string.
        /// </summary>
        public static string ColumnIndexToColumnLetter(int colIndex)
        {
            int div = colIndex;
            string colLetter = string.Empty;
            int mod = 0;

            while (div > 0)
            {
                // Subtracting 1 before the modulo maps 26 to Z instead of a zero digit: for 26,
                // mod is 25 and div becomes 0.
                mod = (div - 1) % 26;
                colLetter = ((char)(65 + mod)).ToString() + colLetter;
                div = (div - mod) / 26;
            }
            return colLetter;
        }

    }
}
