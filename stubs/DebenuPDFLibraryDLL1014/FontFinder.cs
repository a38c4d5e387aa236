// Shared by the stand-ins that draw PDF with PdfSharpCore (DebenuPDFLibraryDLL1014, Spire.Xls): a font
// resolver that serves any family from a TrueType font found on this machine (the Windows fonts folder,
// /usr/share/fonts), by kind: serif (Times...), mono (Courier...) or sans (everything else).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharpCore.Fonts;

namespace StandIn.Fonts
{
    internal class FontFinder : IFontResolver
    {
        static readonly object s_Lock = new object();
        static bool s_Installed;
        readonly Dictionary<string, string> m_Files = new Dictionary<string, string>();

        /// <summary>Sets this resolver once, unless the other stand-in already set its twin.</summary>
        public static void Install()
        {
            lock (s_Lock)
            {
                if (s_Installed) return;
                var cur = GlobalFontSettings.FontResolver;
                if (cur == null || cur.GetType().FullName != typeof(FontFinder).FullName)
                    GlobalFontSettings.FontResolver = new FontFinder();
                s_Installed = true;
            }
        }

        static readonly string[][] s_Names =
        {
            // kind, regular, bold, italic, bold italic; the first file found wins
            new[] { "serif", "times.ttf|LiberationSerif-Regular.ttf|DejaVuSerif.ttf", "timesbd.ttf|LiberationSerif-Bold.ttf|DejaVuSerif-Bold.ttf", "timesi.ttf|LiberationSerif-Italic.ttf|DejaVuSerif-Italic.ttf", "timesbi.ttf|LiberationSerif-BoldItalic.ttf|DejaVuSerif-BoldItalic.ttf" },
            new[] { "sans", "arial.ttf|LiberationSans-Regular.ttf|DejaVuSans.ttf", "arialbd.ttf|LiberationSans-Bold.ttf|DejaVuSans-Bold.ttf", "ariali.ttf|LiberationSans-Italic.ttf|DejaVuSans-Oblique.ttf", "arialbi.ttf|LiberationSans-BoldItalic.ttf|DejaVuSans-BoldOblique.ttf" },
            new[] { "mono", "cour.ttf|LiberationMono-Regular.ttf|DejaVuSansMono.ttf", "courbd.ttf|LiberationMono-Bold.ttf|DejaVuSansMono-Bold.ttf", "couri.ttf|LiberationMono-Italic.ttf|DejaVuSansMono-Oblique.ttf", "courbi.ttf|LiberationMono-BoldItalic.ttf|DejaVuSansMono-BoldOblique.ttf" },
        };
        static readonly string[] s_Styles = { "R", "B", "I", "BI" };

        FontFinder()
        {
            var dirs = new[] { Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "/usr/share/fonts", "/usr/local/share/fonts", "/Library/Fonts" };
            var files = dirs.Where(d => !string.IsNullOrEmpty(d) && Directory.Exists(d))
                .SelectMany(d => Directory.GetFiles(d, "*.ttf", SearchOption.AllDirectories)).ToList();
            string any = files.FirstOrDefault();
            foreach (var k in s_Names)
            {
                for (int s = 0; s < 4; s++)
                {
                    string f = null;
                    foreach (var n in k[s + 1].Split('|'))
                    {
                        f = files.FirstOrDefault(x => string.Equals(Path.GetFileName(x), n, StringComparison.OrdinalIgnoreCase));
                        if (f != null) break;
                    }
                    m_Files[k[0] + "|" + s_Styles[s]] = f;
                }
            }
            // A missing style falls back to the kind's regular face, a missing kind to sans, then to any font.
            foreach (var key in m_Files.Keys.ToList())
            {
                if (m_Files[key] == null) m_Files[key] = m_Files[key.Split('|')[0] + "|R"];
                if (m_Files[key] == null) m_Files[key] = m_Files["sans|" + key.Split('|')[1]] ?? m_Files["sans|R"] ?? any;
            }
        }

        public string DefaultFontName { get { return "Arial"; } }

        static string Kind(string family)
        {
            var f = (family ?? "").ToLowerInvariant();
            if (f.Contains("times") || f.Contains("serif") && !f.Contains("sans")) return "serif";
            if (f.Contains("courier") || f.Contains("mono")) return "mono";
            return "sans";
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            string st = isBold && isItalic ? "BI" : isBold ? "B" : isItalic ? "I" : "R";
            return new FontResolverInfo(Kind(familyName) + "|" + st);
        }

        public byte[] GetFont(string faceName)
        {
            string f;
            if (!m_Files.TryGetValue(faceName, out f) || f == null) throw new FileNotFoundException("No TrueType font found on this machine for " + faceName);
            return File.ReadAllBytes(f);
        }
    }
}
