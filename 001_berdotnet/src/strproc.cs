/*
 * Static helpers used across the program. They cover Hungarian-aware text conversion, several
 * numeric rounding modes, quoting and escaping strings for SQL text, reading parameters from small
 * params XML documents, Base64 and MD5 conversions, and CSV loading with byte-order and UTF-8
 * detection. Most members stand alone. Kontirfbparam2xmlparam builds the params XML that
 * FindStringParam and FindIntegerParam query, mker builds on mker_expround, and parseEFOCSV relies
 * on GetEncoding and IsUTF8Bytes. Several file and XML helpers catch every exception and report
 * failure by returning null, false, the default value or an error message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Reflection;
using System.Text;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Xml;
using System.IO;

using System.Data.SqlClient;
using System.Data;

using System.Windows;
using System.Data.Common;
using System.Reflection.Emit;
using System.Drawing;
using System.Windows.Media;

namespace berdotnet
{
    public class strproc
    {
        /// <summary>
        /// Fourteen entries: index 1 to 12 match month numbers, and index 0 and 13 hold the extra
        /// labels before and after them.
        /// </summary>
        public static string[] honapok = { "Nyitó", "Január", "Február", "Március", "Április", "Május", "Június", "Július", "Augusztus", "Szeptember", "Október", "November", "December", "Záró" };
        public const string T = "\t";
        public const string NSP = "inft:"; //{nem siman print}

        /// <summary>
        /// Maps accented Hungarian vowels in either case to plain lowercase ASCII, drops spaces and
        /// the listed punctuation, lowercases everything else and adds a fixed prefix. For example,
        /// "Kő Bt." gives "kobt" after the prefix.
        /// </summary>
        public static string CegNevToDatabaseName(string s)
        {

            string cs = "";
            int i;

            for (i = 0; i < s.Length; i++)
            {
                switch (s[i])
                {
                    case 'É': case 'é': cs += "e"; break;
                    case 'Á': case 'á': cs += "a"; break;
                    case 'Ű': case 'ű': cs += "u"; break;
                    case 'Ő': case 'ő': cs += "o"; break;
                    case 'Ú': case 'ú': cs += "u"; break;
                    case 'Ö': case 'ö': cs += "o"; break;
                    case 'Ü': case 'ü': cs += "u"; break;
                    case 'Ó': case 'ó': cs += "o"; break;
                    case 'Í': case 'í': cs += "i"; break;
                    case ' ': case '"': case '\'': case ',': case '.': case '/':
                    case ':': case ';': case '<': case '>': case '\\': break;
                    default:
                        cs += s.Substring(i, 1).ToLower();
                        break;
                }
            }

            cs = "CalvoVo_" + cs;

            return cs;
        }

        /// <summary>
        /// Works like CegNevToDatabaseName, except that it also drops underscores and adds no
        /// prefix.
        /// </summary>
        public static string CegNevToXmlNev(string s)
        {

            string cs = "";
            int i;

            for (i = 0; i < s.Length; i++)
            {
                switch (s[i])
                {
                    case 'É': case 'é': cs += "e"; break;
                    case 'Á': case 'á': cs += "a"; break;
                    case 'Ű': case 'ű': cs += "u"; break;
                    case 'Ő': case 'ő': cs += "o"; break;
                    case 'Ú': case 'ú': cs += "u"; break;
                    case 'Ö': case 'ö': cs += "o"; break;
                    case 'Ü': case 'ü': cs += "u"; break;
                    case 'Ó': case 'ó': cs += "o"; break;
                    case 'Í': case 'í': cs += "i"; break;
                    case ' ': case '"': case '\'': case ',': case '.': case '/':
                    case ':': case ';': case '<': case '>': case '\\': case '_': break;
                    default:
                        cs += s.Substring(i, 1).ToLower();
                        break;
                }
            }

            return cs;
        }


        public static string ConvertIntArrayToString(int[] intArray)
        {
            // Joins the numbers with commas and no spaces, for example {1,2,3} gives "1,2,3"; an
            // empty array gives an empty string.
            return String.Join(",", new List<int>(intArray).ConvertAll(i => i.ToString()).ToArray());
        }

        /// <summary>
        /// The string is encoded with code page 1250 and those same bytes are then read as code
        /// page 852, so any character whose byte means something else in 852 comes back as a
        /// different character.
        /// </summary>
        public static string convertStringTo852(string inputString)
        {
            Encoding cp852 = Encoding.GetEncoding(852);
            Encoding cp1250 = Encoding.GetEncoding(1250);

            byte[] cp1250Bytes = cp1250.GetBytes(inputString);
            return cp852.GetString(cp1250Bytes);
        }

        /// <summary>
        /// Moves the value 0.001 away from zero before Math.Round. Math.Round defaults to rounding
        /// halves to even, and this nudge turns an exact or slightly-below half into a round-up
        /// away from zero.
        /// </summary>
        public static double mker_expround(double y)
        {
            if (y >= 0)
                y += 0.001;
            else
                y -= 0.001;
            return Math.Round(y);
        }

        public static double mker(double szam, ushort k) //2008-04-30
        /*  0	egészre kerekít
            1	1 tizedesre kerekít
            2	2 tizedesre kerekít
            3	3 tizedesre kerekít
            4	4 tizedesre kerekít
            5	0 vagy 5 re kerekít
            10  tízesre kerekít
            100 százasra kerekít
            1000 ezresre kerekít

        */

        {
            // Scales, rounds with mker_expround and scales back. For example, mker(2.345, 2) gives
            // 234.5 + 0.001 → 235 → 2.35, and mker(12.6, 5) gives 2.52 → 3 → 15. Any other k
            // returns the value unrounded.
            switch (k)
            {
                case 5: return ((mker_expround(szam / 5)) * 5);
                case 4: return (mker_expround(szam * 10000) / 10000);
                case 3: return (mker_expround(szam * 1000) / 1000);
                case 2: return (mker_expround(szam * 100) / 100);
                case 1: return (mker_expround(szam * 10) / 10);
                case 0: return (mker_expround(szam));
                case 10: return (mker_expround(szam / 10) * 10);
                case 100: return (mker_expround(szam / 100) * 100);
                case 1000: return (mker_expround(szam / 1000) * 1000);
                default: return (szam);
            }
        }

        /// <summary>
        /// Szam - előfordulás vizsgálat-A , a vizsgalt-ban személő jelet tartalmazó string
        /// Ha a vizsgalt tartalmazza a szam-ot -True
        /// </summary>
        public static bool SzamMeglel(string vizsgalt, string szam)
        {
            // Splits vizsgalt on commas and compares each trimmed piece with the trimmed szam. For
            // example, "1, 12,3" with "12" is true. An empty vizsgalt is false.
            bool bRetVal = false;

            if (vizsgalt.Length > 0)
            {
                string sv = "";
                string c;

                for (int i = 0; i < vizsgalt.Length; i++)
                {

                    c = vizsgalt.Substring(i, 1);

                    if (!(c == ","))
                    {
                        sv += c;
                    }

                    // The last character closes the final piece even when it has no trailing
                    // comma.
                    if (c == "," || i == vizsgalt.Length - 1)
                    {
                        if (sv.Trim() == szam.Trim())
                        {
                            bRetVal = true;
                            break;
                        }
                        else
                        {
                            sv = "";
                        }
                    }
                }

            }

            return bRetVal;
        }

        /// <summary>
        /// The accented lowercase vowels are mapped by hand, and every other character goes through
        /// ToUpper with the current culture.
        /// </summary>
        public static string HunUpperCase(string s)
        {

            string cs = "";
            int i;

            for (i = 0; i < s.Length; i++)
            {
                switch (s[i])
                {
                    case 'é': cs += "É"; break;
                    case 'á': cs += "Á"; break;
                    case 'ű': cs += "Ű"; break;
                    case 'ő': cs += "Ő"; break;
                    case 'ú': cs += "Ú"; break;
                    case 'ö': cs += "Ö"; break;
                    case 'ü': cs += "Ü"; break;
                    case 'ó': cs += "Ó"; break;
                    case 'í': cs += "Í"; break;
                    default:
                        cs += s.Substring(i, 1).ToUpper();
                        break;
                }
            }

            return cs;
        }

        /// <summary>
        /// Drops every semicolon, doubles single quotes and wraps the result in quotes. For
        /// example, "O'Neil;" gives "'O''Neil'". FibStr does the same without the surrounding
        /// quotes.
        /// </summary>
        public static string FibQuotedStr(string s)
        {
            int i;

            string cs = "";
            cs += "'";

            for (i = 0; i < s.Length; i++)
            {
                if (!(s[i] == ';'))
                {
                    if (s[i] == '\'')
                    {
                        cs += "''";
                    }
                    else
                    {
                        cs += s[i].ToString();
                    }
                }
            }
            cs += "'";
            return cs;
        }

        public static string FibStr(string s)
        {
            int i;

            string cs = "";

            for (i = 0; i < s.Length; i++)
            {
                if (!(s[i] == ';'))
                {
                    if (s[i] == '\'')
                    {
                        cs += "''";
                    }
                    else
                    {
                        cs += s[i].ToString();
                    }
                }
            }

            return cs;
        }

        public static string FibFormatFloat(string Format, double Value)
        {
            System.Globalization.NumberFormatInfo ni = new System.Globalization.NumberFormatInfo();

            // The decimal separator is fixed to "." whatever the current culture, so "{0:0.00}"
            // with 3.5 gives "3.50".
            ni.NumberDecimalSeparator = ".";
            return String.Format(ni, Format, Value);
        }


        /// <summary>
        /// Az utvonal aljára \ teszi be ha nincs ott
        /// </summary>
        public static void Teljesutvonal(ref string dir)
        {
            // Reads the last character directly, so dir must hold at least one character.
            if (dir.Substring(dir.Length - 1, 1) != "\\")
            {
                dir = dir + "\\";
            }
        }

        /// <summary>
        /// Null, empty or whitespace input is returned unchanged; otherwise a trailing backslash is
        /// added when it is missing.
        /// </summary>
        public static string Teljesutvonal(string dir)
        {
            if (!string.IsNullOrWhiteSpace(dir))
            {
                if (dir.Substring(dir.Length - 1, 1) != "\\")
                {
                    return dir + "\\";
                }
                else
                {
                    return dir;
                }
            }
            return dir;
        }

        public static bool IsEmailValid(string mailstr)
        {
            try
            {
                // The MailAddress constructor is used only as a parser; a FormatException or
                // ArgumentException from it means the text is not accepted.
                MailAddress m = new MailAddress(mailstr);
            }
            catch (FormatException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }

            return true;
        }

        public static string CegnevbolKonyvtarnev(string cegnev)
        {
            // Trims both ends, then applies MindStringCsere to turn slash, backslash and double
            // quote into underscores and to remove colons.
            string s = cegnev.TrimEnd().TrimStart();
            s = s.MindStringCsere("/", "_");
            s = s.MindStringCsere("\\", "_");
            s = s.MindStringCsere("\"", "_");
            s = s.MindStringCsere(":", "");

            return s;
        }

        public static string FindStringParam(string profilelist, string pname, string def) //paramXML, profilparam_str, paramXMLdefault
        {
            XmlDocument xmldoc = new XmlDocument();
            // With the resolvers set to null, the parser does not fetch any external resource the
            // text refers to.
            xmldoc.XmlResolver = null;

            System.IO.StringReader sr = new System.IO.StringReader(profilelist); //text
            System.IO.TextReader tr = sr;
            XmlTextReader reader = new XmlTextReader(tr);
            reader.XmlResolver = null;

            try
            {
                xmldoc.Load(reader);

                // Only a direct child of the root params element matches, so
                // "<params><a>5</a></params>" with pname "a" gives "5". A missing node or any
                // parse failure gives def.
                XmlNode node = xmldoc.SelectSingleNode("/params/" + pname);

                if (node != null)
                    return node.InnerText;
                else
                    return def;
            }
            catch
            {
                return def;
            }
        }

        public static int FindIntegerParam(string profilelist, string pname, int def) //2008-05-20
        {
            // def is also the string fallback here, so a missing parameter reaches StrToIntDef as
            // def's own text.
            string ss = FindStringParam(profilelist, pname, def.ToString());
            return ss.StrToIntDef(def);
        }

        public static string FibDateToStr(DateTime d)
        {
            // Year, month and day go through strzero with widths 4, 2 and 2 and are joined with
            // dots.
            return d.Year.ToString().strzero(4) + "." + d.Month.ToString().strzero(2) + "." + d.Day.ToString().strzero(2);
        }

        public static string TT(short szor)
        {
            string Result = "";
            // Returns szor tab characters; zero or a negative count gives an empty string.
            for (short i = 0; i < szor; i++)
            {
                Result = Result + T;
            }
            return Result;
        }

        /// <summary>
        /// Increments the run of digits at the end of the string and keeps the prefix. For example,
        /// "ABC0099" takes the digits "0099", and 99 + 1 = 100 is shorter than the run, so
        /// replicate fills the width difference before "100" is appended after "ABC". "999" gives
        /// "1000", and a string with no trailing digits comes back unchanged.
        /// </summary>
        public static string IncrementBizAzon(string aSorSzam)
        {
            string szamjegyek, tmps;
            int hol;
            string[] nums = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };

            szamjegyek = "";

            bool befejez = false;

            hol = aSorSzam.Length;

            while (hol > 0 && !befejez)
            {
                // hol starts at Length, so the character read is the one just before hol.
                if ((new ArrayList(nums).Contains(aSorSzam[hol - 1].ToString())))
                    szamjegyek = aSorSzam[hol - 1] + szamjegyek;
                else
                {
                    befejez = true;
                }
                hol--;
            }

            if (szamjegyek != "")
            {
                tmps = (Convert.ToDecimal(szamjegyek) + 1).ToString();
                // The result keeps its width through replicate only while it is shorter than the
                // original run; a carry that lengthens it, as 99 to 100, uses tmps as it is.
                if (szamjegyek.Length > tmps.Length)
                {
                    szamjegyek = szamjegyek.replicate("0", szamjegyek.Length - tmps.Length);
                    szamjegyek = szamjegyek + tmps;
                }
                else
                    szamjegyek = tmps;
            }

            // The loop also stepped hol past the first non-digit, so hol++ puts that character
            // back into the kept prefix. When every character was a digit, hol stays 0.
            if (befejez)
                hol++;

            return aSorSzam.Substring(0, hol) + szamjegyek;
        }

        /// <summary>
        /// Keeps only the ASCII digits 0 to 9, in order; any other character, including other
        /// Unicode digits, is dropped.
        /// </summary>
        public static string Csakszamok(string src)
        {
            string tmps = "";
            string[] nums = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };

            for (int i = 0; i < src.Length; i++)
            {
                if (new ArrayList(nums).Contains(src[i].ToString()))
                    tmps += src[i];
            }

            return tmps;
        }

        /// <summary>
        /// The input is encoded with Encoding.Default, so the hash depends on the system code page.
        /// Md5AddSecret uses UTF-8 instead. setMd5Hash below computes exactly the same value.
        /// </summary>
        public static string getMd5Hash(string input)
        {
            // Create a new instance of the MD5CryptoServiceProvider object.
            MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();

            // Convert the input string to a byte array and compute the hash.
            byte[] data = md5Hasher.ComputeHash(Encoding.Default.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }

        public static string setMd5Hash(string input)
        {
            // Create a new instance of the MD5CryptoServiceProvider object.
            MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();

            // Convert the input string to a byte array and compute the hash.
            byte[] data = md5Hasher.ComputeHash(Encoding.Default.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }

        /// <summary>
        /// Parses with external resolution turned off, as FindStringParam does, and returns null
        /// instead of throwing on any error.
        /// </summary>
        public static XmlDocument StrToXmlDocument(string resp)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                System.IO.StringReader sr = new System.IO.StringReader(resp);
                System.IO.TextReader tr = sr;
                XmlTextReader reader = new XmlTextReader(tr);
                reader.XmlResolver = null;
                doc.Load(reader);
                return doc;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// True when mi equals any of the listed values; an empty list gives false.
        /// </summary>
        public static bool Eleme_e(int mi, params int[] minek)
        {
            bool itt = false;
            foreach (int i in minek)
                if (mi == i) itt = true;

            return itt;
        }

        public static string PdfDllPath()
        {
            // Joins the program's base path from prgvar.AbsPath with a fixed library file name.
            return prgvar.AbsPath() + "DebenuPDFLibraryDLL1014.dll";
        }

        public static string File2Base64String(string fname, bool Base64decode)
        {
            try
            {
                // The file is read as text in Encoding.Default. With Base64decode set, that text
                // is then treated as Base64 of UTF-16 data through Base64Decode; otherwise it is
                // returned as read. Any failure gives null.
                System.IO.TextReader tr = new System.IO.StreamReader(fname, Encoding.Default);
                string cont = tr.ReadToEnd();
                tr.Close();

                if (Base64decode)
                {
                    cont = strproc.Base64Decode(cont);
                }

                return cont;
            }
            catch (Exception)
            {
                return null;
            }
        }


        public static string Jpg2Base64String(string fname)
        {
            try
            {                
                // Returns the raw file bytes as Base64, or null on any failure.
                return Convert.ToBase64String(System.IO.File.ReadAllBytes(fname));
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static bool Base64String2File(string fname, string content, bool Base64encode)
        {
            try
            {
                // FileMode.Create overwrites an existing file, and the text is written in code
                // page 1250. With Base64encode set, the content is first turned into Base64 of its
                // UTF-16 bytes. Any exception gives false.
                System.IO.FileStream fs = System.IO.File.Open(fname, System.IO.FileMode.Create, System.IO.FileAccess.Write);

                System.IO.TextWriter wr = new System.IO.StreamWriter(fs, Encoding.GetEncoding(1250));

                string ls = content;

                if (Base64encode)
                {
                    ls = strproc.Base64Encode(ls);
                }

                wr.Write(ls);

                //after all the stuffs done, please close the streamwriter
                wr.Close();

                return true;
            }
            catch
            {
                return false;
            }

        }

        public static string Base64Decode(string cont)
        {
            byte[] todecode_byte;

            System.Text.UnicodeEncoding encoder = new System.Text.UnicodeEncoding();
            // Base64Decode and Base64Encode both use UTF-16 little endian, so they reverse each
            // other. For example, "A" becomes bytes 41 00 and then "QQA=".
            todecode_byte = System.Convert.FromBase64String(cont);
            return encoder.GetString(todecode_byte, 0, todecode_byte.Length);
        }

        public static string Base64Encode(string cont)

        {
            byte[] encoded_byte;

            System.Text.UnicodeEncoding encoder = new System.Text.UnicodeEncoding();
            encoded_byte = encoder.GetBytes(cont);
            return System.Convert.ToBase64String(encoded_byte);
        }


        /// <summary>
        /// Md5 hash UTF8 kódolású szövegből, hexa alakban
        /// </summary>
        public static string Md5AddSecret(string strChange)
        {
            // Hashes the UTF-8 bytes of the input and returns 32 lowercase hex digits.
            var bytes = Encoding.UTF8.GetBytes(strChange);
            var md5 = new MD5CryptoServiceProvider();
            var newChange = md5.ComputeHash(bytes);
            var sb = new StringBuilder();
            foreach (var by in newChange)
            {
                sb.Append(by.ToString("x2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Minden karaktert két betűre cserél 26-os alapon: kód / 26 és kód % 26, 'a'-tól számolva
        /// Visszafelé: (első betű - 'a') * 26 + (második betű - 'a') adja az eredeti karakter kódját
        /// </summary>
        public static string ConvertStringCharTo26(string src)
        {
            string Result = string.Empty;
            string s = src;
            for (int i = 0; i < s.Length; i++)
            {
                char ch = s[i];
                Result += CharTo26(ch);
            }
            return Result;
        }

        /// <summary>
        /// Betűpáronként visszaállítja a 26-os alapon kódolt eredeti karaktereket
        /// </summary>
        public static string ConvertStringHuszonhatToChar(string src)
        {
            string Result = string.Empty;
            // The length is divided as an integer, so an odd-length input ignores its last
            // character.
            for (int i = 0; i < Convert.ToInt32(src.Length / 2); i++)
            {
                Result += HuszonhatToChar(src[i * 2].ToString() + src[1 + i * 2].ToString());
            }
            return Result;
        }

        /// <summary>
        /// Writes the character code as two letters counted from 'a': the quotient and the
        /// remainder by 26. For example, 'A' (65) gives 2 → 'c' and 13 → 'n', so "cn". Codes of 676
        /// and above put the first character past 'z'.
        /// </summary>
        public static string CharTo26(char ch)
        {
            int ai = Convert.ToInt32(ch);
            int i1 = Convert.ToInt32(ai / 26);
            i1 += 97;
            int i2 = Convert.ToInt32(ai % 26);
            i2 += 97;
            return Convert.ToChar(i1).ToString() + Convert.ToChar(i2).ToString();
        }

        public static string HuszonhatToChar(string s0)
        {
            string rs = "";

            // Only an exact pair decodes: (99 − 97) × 26 + (110 − 97) = 65 turns "cn" back into
            // 'A'. Any other length gives an empty string.
            if (s0.Length == 2)
            {
                int i4 = (((Convert.ToInt32(s0[0])) - 97) * 26) + ((Convert.ToInt32(s0[1])) - 97);
                rs = Convert.ToChar(i4).ToString();
            }
            return rs;
        }

        public static System.Windows.Visibility ConverToVisibility(bool b)
        {
            // False maps to Collapsed rather than Hidden, so the element also gives up its layout
            // space.
            if (b)
                return System.Windows.Visibility.Visible;
            else
                return System.Windows.Visibility.Collapsed;
        }

        public static System.Drawing.Color GetColor(System.Windows.Media.SolidColorBrush oBrush)
        {
            return System.Drawing.Color.FromArgb(oBrush.Color.A,
                                                  oBrush.Color.R,
                                                  oBrush.Color.G,
                                                  oBrush.Color.B);
        }

        /// <summary>
        /// bináris kiolvasása fájlból
        /// </summary>
        public static byte[] ReadByteArrayFromFile(string fileName)
        {
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);
            // The length comes from FileInfo and is cast to int before all bytes are read in one
            // call.
            long numBytes = new FileInfo(fileName).Length;
            return br.ReadBytes((int)numBytes);
        }

        /// <summary>
        /// Sérülékenység miatt vizsgálati műveletcsere adminisztrációval és kereséssel kapcsolatos
        /// </summary>        
        public static string SafeSqlLiteral(string inputSQL, bool like = false)
        {
            string s = inputSQL.Replace("'", "''");
            s = s.Replace(";", string.Empty);
            s = s.Replace("--", string.Empty);
            s = s.Replace("/*", string.Empty);
            s = s.Replace("*/", string.Empty);
            s = s.Replace("xp_", string.Empty);
            if (like)
            {
                // "[" is escaped first, so the brackets added next for % and _ are not escaped
                // again. For example, "50%_" gives "50[%][_]".
                s = s.Replace("[", "[[]");
                s = s.Replace("%", "[%]");
                s = s.Replace("_", "[_]");
            }
            return s;
        }

        /// <summary>
        /// konteir paraméterkeverékének completxml formátumhoz igazítása
        /// </summary>
        public static string Kontirfbparam2xmlparam(string kontirfbparam)
        {
            // Splits on '|', skips "BR" entries and turns each "key=value" into an element with
            // the key lowercased. For example, "A=1|BR|B=x" gives
            // "<params><a>1</a><b>x</b></params>", which FindStringParam can query. Entries
            // without '=' are dropped, and only the text between the first and second '=' is kept
            // as the value.
            string s = "<params>";
            string[] a = kontirfbparam.Split('|');
            foreach (string s1 in a)
            {
                if (s1 != "BR")
                {
                    string[] s1dbr = s1.Split('=');
                    if (s1dbr.Length > 1)
                    {
                        s = s + "<" + s1dbr[0].ToLower() + ">";
                        s = s + s1dbr[1];
                        s = s + "</" + s1dbr[0].ToLower() + ">";
                    }
                }
            }
            s += "</params>";
            return s;
        }

        /// <summary>
        /// konteir paraméterkeverékének completxml formátumhoz igazítása
        /// </summary>
        public static string Kontirfbparam2xmlparam_tablabol(string kontirfbparam)
        {
            string s = "<params>";
            // Entries are separated by line breaks, and empty lines are removed. Unlike the '|'
            // variant, no "BR" entry is skipped here.
            string[] a = kontirfbparam.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string s1 in a)
            {
                string[] s1dbr = s1.Split('=');
                if (s1dbr.Length > 1)
                {
                    s = s + "<" + s1dbr[0].ToLower() + ">";
                    s = s + s1dbr[1];
                    s = s + "</" + s1dbr[0].ToLower() + ">";
                }
            }
            s += "</params>";
            return s;
        }

        /// <summary>
        /// xmltagok kisbetűsítése
        /// </summary>
        public static string LowerCaseTags(string xml)
        {
            // Everything between the angle brackets is lowercased, including attribute values, so
            // "<A x='Y'>Z</A>" gives "<a x='y'>Z</a>". Text between tags keeps its case.
            return System.Text.RegularExpressions.Regex.Replace(xml, "<[^<>]+>", m => m.Value.ToLower(), System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Singleline);
        }

        /// <summary>
        /// Az üzenet paramétereit bevitelt követően \' vhagy \u vhagy raw szöveg-re konveráltatja, amik a .rtf-tipusu szallagon megjelennek
        /// </summary>
        public static string EncodeHungarianCharactersRtf(string text)
        {
            if (string.IsNullOrEmpty(text))
                return "";
            else
                return text.Replace("É", "\\'c9")
                .Replace("Ö", "\\'d6")
                .Replace("Ü", "\\'dc")
                .Replace("Ó", "\\'d3")
                .Replace("Ő", "\\u336?")
                .Replace("Ú", "\\'da")
                .Replace("Á", "\\'c1")
                .Replace("Ű", "\\u368?")
                .Replace("Í", "\\'cd")
                .Replace("é", "\\'e9")
                .Replace("ö", "\\'f6")
                .Replace("ü", "\\'fc")
                .Replace("ó", "\\'f3")
                .Replace("ő", "\\u337?")
                .Replace("ú", "\\'fa")
                .Replace("á", "\\'e1")
                .Replace("ű", "\\u369?")
                .Replace("í", "\\'ed");
        }

        /// <summary>
        /// fájlból lsit-et csinál
        /// </summary>
        public static List<string[]> parseCSV(string path, char delimiter, ref string errormess)
        {
            errormess = string.Empty;
            List<string[]> parsedData = new List<string[]>();
            try
            {
                using (System.IO.StreamReader readFile = new System.IO.StreamReader(path))
                {
                    string line;
                    string[] row;

                    while ((line = readFile.ReadLine()) != null)
                    {
                        // A plain Split on the delimiter, so quoted fields containing the
                        // delimiter are split as well. When an error occurs, errormess receives
                        // its message and the rows read so far are still returned.
                        row = line.Split(delimiter);
                        parsedData.Add(row);
                    }
                }

            }
            catch (Exception e)
            {
                errormess = e.Message;
            }

            return parsedData;
        }

        public static Encoding GetEncoding(string file)
        {
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                byte[] BOM = { 0xFF, 0xFE, 0x41 }; //little endian UTF-16
                byte[] BOM_be = { 0xFE, 0xFF, 0x00 }; //big endian UTF-16
                byte[] BOM_constbersys = { 0xEF, 0xBB, 0xBF }; //UTF-8

                Encoding _RetVal = Encoding.Default;

                using (BinaryReader br = new BinaryReader(fs, Encoding.Default))
                {
                    int fsLen;
                    // The whole file is read into memory to detect its encoding.
                    int.TryParse(fs.Length.ToString(), out fsLen);
                    byte[] bin = br.ReadBytes(fsLen);

                    // Check for all three BOMs: UTF-16LE (Unicode), UTF-16BE, and UTF-8 with BOM
                    if (IsUTF8Bytes(bin) || (bin[0] == 0xEF && bin[1] == 0xBB && bin[2] == 0xBF)) // UTF-8 with BOM
                    {
                        _RetVal = Encoding.UTF8;
                    }
                    else if (bin[0] == 0xFE && bin[1] == 0xFF && bin[2] == 0x00) // UTF-16BE (BigEndianUnicode)
                    {
                        _RetVal = Encoding.BigEndianUnicode;
                    }
                    else if (bin[0] == 0xFF && bin[1] == 0xFE && bin[2] == 0x41) // UTF-16LE (Unicode)
                    {
                        _RetVal = Encoding.Unicode;
                    }

                    br.Close();
                }

                fs.Close();
                fs.Dispose();

                return _RetVal;
            }
        }

        private static bool IsUTF8Bytes(byte[] data)
        {
            // Holds how many bytes of the current character remain, counting the lead byte. A
            // value of 1 means the next byte must start a new character.
            int charByteCounter = 1; //計算這個byte屬於哪個字節的編碼。
            byte curByte; //當前分析的字節。
            for (int i = 0; i < data.Length; i++)
            {
                curByte = data[i];
                if (charByteCounter == 1)
                {
                    if (curByte >= 0x80)
                    {
                        //判斷當前
                        while (((curByte <<= 1) & 0x80) != 0)
                        {
                            charByteCounter++;
                        }
                        //標記位首位若為非0 則至少以2個1開始 如:110XXXXX...........1111110X  
                        if (charByteCounter == 1 || charByteCounter > 6)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    //若是UTF-8 此時第一位必須為1
                    if ((curByte & 0xC0) != 0x80)
                    {
                        return false;
                    }
                    charByteCounter--;
                }
            }
            // A multi-byte sequence still open at the end of the data means the data is not valid
            // UTF-8.
            if (charByteCounter > 1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// fájlból lsit-et csinál
        /// </summary>
        public static List<string[]> parseEFOCSV(string path, char delimiter, ref string errormess)
        {
            errormess = string.Empty;
            List<string[]> parsedData = new List<string[]>();
            try
            {
                // Same as parseCSV, but the reader uses the encoding GetEncoding detects, and
                // errors from that detection also end up in errormess.
                System.Text.Encoding enc = GetEncoding(path); //Szótár, szöveg fájlenkóderek vizsgálata

                using (System.IO.StreamReader readFile = new System.IO.StreamReader(path, enc))
                {
                    string line;
                    string[] row;

                    while ((line = readFile.ReadLine()) != null)
                    {
                        row = line.Split(delimiter);
                        parsedData.Add(row);
                    }
                }

            }
            catch (Exception e)
            {
                errormess = e.Message;
            }

            return parsedData;
        }

        public static string kikap(int j, string s0)
        {
            string Result = string.Empty;
            int i = 0, k = 0;

            // Scanning starts at index 10, so the first ten characters are skipped. j selects a
            // '|'-separated segment after that point: with "0123456789a|b|c", j = 0 gives "a" and
            // j = 1 gives "b". Shorter input gives an empty string.
            i = 10;
            while (i < s0.Length)
            {

                if (s0[i] == '|')
                {
                    k++;
                }
                if ((k == j) && (!(s0[i] == '|')))
                {
                    Result += s0[i];
                }
                i++;
            }
            return Result;
        }

        public static void SetProperty(object obj, string property, string value)
        {
            // Only a public instance property matches; a missing or read-only property leaves the
            // object unchanged.
            PropertyInfo propInfo = obj.GetType().GetProperty(property, BindingFlags.Public | BindingFlags.Instance);
            if (propInfo != null && propInfo.CanWrite)
            {
                // Handle nullable type
                if (propInfo.PropertyType.IsGenericType &&
                  propInfo.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    // For a nullable property, an empty or null value sets null; any other value
                    // is converted to the underlying type. Convert.ChangeType uses the current
                    // culture and throws when the text does not parse.
                    if (string.IsNullOrEmpty(value))
                        propInfo.SetValue(obj, null, null);
                    else
                        propInfo.SetValue(obj, Convert.ChangeType(value,
                          propInfo.PropertyType.GetGenericArguments()[0]), null);
                }
                else
                {
                    propInfo.SetValue(obj, Convert.ChangeType(value,
                      propInfo.PropertyType), null);
                }
            }
        }
    }
}
