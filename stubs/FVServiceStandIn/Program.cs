// Stand-in for the maker's update and news service (FVService, contract IFVService of
// 001_berdotnet/src/FVService), which can't be had. It answers the SOAP 1.1 calls of the
// generated WCF client (basicHttpBinding, text encoding) on 127.0.0.1 and serves real files
// from a data folder:
//   <data>/<Tipus>/[<Ev>/]<file>   the newest file is the one FrissitInfo reports and DownloadFile
//                                  sends (Tipus 1 program update zip, 2 base parameters, 3 list
//                                  parameters, 4 payroll parameters, 5 ANYK, 100 payment request);
//                                  <file>.html beside it holds the change notes.
//   <data>/hirlevel/<azon>.html    the news letters; the file date is the letter's date.
//   <data>/hirlevel/olvasott/<RegkodMd5>.txt   the letters a registration has read.
// It holds no licences: licence and rental questions (Tipus 100 of FrissitInfo, SzolgBerlesInfo)
// are answered with status 9, no licence.
// Usage: FVServiceStandIn [data folder] [port]   (defaults: FVServiceData beside the exe, 8733)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace FVServiceStandIn
{
    class Program
    {
        const string Tns = "http://tempuri.org/";
        const string DcNs = "http://schemas.datacontract.org/2004/07/FrissitVedService";
        static readonly XNamespace S = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace T = Tns;
        static readonly XNamespace Dc = DcNs;
        static string adatDir;

        static int Main(string[] args)
        {
            adatDir = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FVServiceData");
            int port = args.Length > 1 ? int.Parse(args[1]) : 8733;
            Directory.CreateDirectory(adatDir);
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("FVService stand-in: http://127.0.0.1:{0}/FVService/ data: {1}", port, adatDir);
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    try { Kiszolgal(client.GetStream()); }
                    catch (Exception ex) { Console.WriteLine("Hiba: " + ex.Message); }
                }
            }
        }

        /// <summary>Reads one HTTP request, answers it and lets the connection close.</summary>
        static void Kiszolgal(NetworkStream ns)
        {
            string keres = SorOlvas(ns);
            if (string.IsNullOrEmpty(keres)) return;
            Dictionary<string, string> fejlecek = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (string sor = SorOlvas(ns); !string.IsNullOrEmpty(sor); sor = SorOlvas(ns))
            {
                int i = sor.IndexOf(':');
                if (i > 0) fejlecek[sor.Substring(0, i).Trim()] = sor.Substring(i + 1).Trim();
            }
            string ertek;
            if (fejlecek.TryGetValue("Expect", out ertek) && ertek.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                Kuld(ns, Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
            byte[] torzs;
            if (fejlecek.TryGetValue("Transfer-Encoding", out ertek) && ertek.Equals("chunked", StringComparison.OrdinalIgnoreCase))
            {
                MemoryStream ms = new MemoryStream();
                for (int hossz = Convert.ToInt32(SorOlvas(ns).Split(';')[0], 16); hossz > 0; hossz = Convert.ToInt32(SorOlvas(ns).Split(';')[0], 16))
                {
                    ms.Write(Olvas(ns, hossz), 0, hossz);
                    SorOlvas(ns);
                }
                SorOlvas(ns);
                torzs = ms.ToArray();
            }
            else
            {
                torzs = Olvas(ns, fejlecek.TryGetValue("Content-Length", out ertek) ? int.Parse(ertek) : 0);
            }

            string action = fejlecek.TryGetValue("SOAPAction", out ertek) ? ertek.Trim('"') : string.Empty;
            string muvelet = action.Substring(action.LastIndexOf('/') + 1);
            XElement keresTorzs = XDocument.Load(new MemoryStream(torzs)).Root.Element(S + "Body").Elements().First();
            Console.WriteLine("{0} {1}", DateTime.Now.ToString("HH:mm:ss"), muvelet);
            XElement valasz;
            int httpStatus = 200;
            switch (muvelet)
            {
                case "FrissitInfo": valasz = FrissitInfo(keresTorzs); break;
                case "DownloadFile": valasz = DownloadFile(keresTorzs); break;
                case "SzolgBerlesInfo": valasz = SzolgBerlesInfo(); break;
                case "DownloadNews": valasz = DownloadNews(keresTorzs); break;
                case "ReadedNews": valasz = ReadedNews(keresTorzs); break;
                case "DownloadAviableNews": valasz = DownloadAviableNews(keresTorzs); break;
                default:
                    httpStatus = 500;
                    valasz = new XElement(S + "Envelope", new XAttribute(XNamespace.Xmlns + "s", S.NamespaceName),
                        new XElement(S + "Body", new XElement(S + "Fault",
                            new XElement("faultcode", "s:Client"), new XElement("faultstring", "Ismeretlen művelet: " + action))));
                    break;
            }
            byte[] kimenet = Encoding.UTF8.GetBytes(valasz.ToString(SaveOptions.DisableFormatting));
            string fej = "HTTP/1.1 " + httpStatus + (httpStatus == 200 ? " OK" : " Internal Server Error") + "\r\n" +
                "Content-Type: text/xml; charset=utf-8\r\nContent-Length: " + kimenet.Length + "\r\nConnection: close\r\n\r\n";
            Kuld(ns, Encoding.ASCII.GetBytes(fej));
            Kuld(ns, kimenet);
        }

        #region Műveletek
        /// <summary>The newest file of the kind: its date, length and change notes.</summary>
        static XElement FrissitInfo(XElement k)
        {
            short tipus = (short)Szam(k, "Tipus");
            if (tipus == 100)
                return Boritek(new[] { Fej("Length", 0), Fej("Status", 9), Fej("UtolsoFrissitDat", DateTime.MinValue) },
                    new XElement(T + "FrissitInfoResponse", new XElement(T + "FrissitesSzoveg", string.Empty)));
            FileInfo f = LegujabbFajl(tipus, Szam(k, "Ev"));
            string szoveg = f != null && File.Exists(f.FullName + ".html") ? File.ReadAllText(f.FullName + ".html") : string.Empty;
            return Boritek(new[] { Fej("Length", f == null ? 0 : f.Length), Fej("Status", f == null ? 1 : 0), Fej("UtolsoFrissitDat", f == null ? DateTime.MinValue : f.LastWriteTime) },
                new XElement(T + "FrissitInfoResponse", new XElement(T + "FrissitesSzoveg", szoveg)));
        }

        /// <summary>The newest file of the kind, streamed in the body.</summary>
        static XElement DownloadFile(XElement k)
        {
            FileInfo f = LegujabbFajl((short)Szam(k, "Tipus"), Szam(k, "Ev"));
            return Boritek(new[] { Fej("FileName", f == null ? string.Empty : f.Name), Fej("Length", f == null ? 0 : f.Length), Fej("Status", f == null ? 1 : 0) },
                new XElement(T + "RemoteFileInfo", new XElement(T + "FileByteStream", f == null ? string.Empty : Convert.ToBase64String(File.ReadAllBytes(f.FullName)))));
        }

        /// <summary>No rented licence is known here.</summary>
        static XElement SzolgBerlesInfo()
        {
            return Boritek(new[] { Fej("LejaratiDatum", DateTime.MinValue), Fej("OsszDB", 0), Fej("Status", 9) },
                new XElement(T + "SzolgBerlesInfoResponse", new XElement(T + "MaradekDB", 0)));
        }

        /// <summary>
        /// The first letter after HirlevelAzon that the registration has not read, with the
        /// number of unread letters from it on; status 1 when there is none.
        /// </summary>
        static XElement DownloadNews(XElement k)
        {
            int utolso = Szam(k, "HirlevelAzon");
            List<FileInfo> olvasatlan = Olvasatlanok((string)k.Element(T + "RegkodMd5")).Where(f => Azon(f) > utolso).ToList();
            FileInfo h = olvasatlan.FirstOrDefault();
            return Boritek(new[] { Fej("HirlevelDat", h == null ? DateTime.MinValue : h.LastWriteTime), Fej("Status", h == null ? 1 : 0) },
                new XElement(T + "NewsInfoResponse",
                    new XElement(T + "HirlevelAzon", h == null ? utolso : Azon(h)),
                    new XElement(T + "HirlevelDb", olvasatlan.Count),
                    new XElement(T + "HirlevelSzoveg", h == null ? string.Empty : File.ReadAllText(h.FullName))));
        }

        /// <summary>Marks the letter read for the registration.</summary>
        static XElement ReadedNews(XElement k)
        {
            int azon = Szam(k, "HirlevelAzon");
            bool van = File.Exists(Path.Combine(HirlevelDir(), azon + ".html"));
            if (van)
            {
                string olvasottDir = Path.Combine(HirlevelDir(), "olvasott");
                Directory.CreateDirectory(olvasottDir);
                File.AppendAllText(Path.Combine(olvasottDir, RegFajlnev((string)k.Element(T + "RegkodMd5"))), azon + Environment.NewLine);
            }
            return Boritek(new[] { Fej("Status", van ? 0 : 1) }, new XElement(T + "ReadedResponse"));
        }

        /// <summary>All the letters the registration has not read.</summary>
        static XElement DownloadAviableNews(XElement k)
        {
            XElement r = k.Element(T + "request");
            List<FileInfo> olvasatlan = Olvasatlanok(r == null ? null : (string)r.Element(Dc + "RegkodMd5"));
            return Boritek(new XElement[0], new XElement(T + "DownloadAviableNewsResponse",
                new XElement(T + "DownloadAviableNewsResult", new XAttribute(XNamespace.Xmlns + "a", DcNs),
                    new XElement(Dc + "OlvasatlanDb", olvasatlan.Count), new XElement(Dc + "Status", 0)),
                new XElement(T + "olvasatlanok", new XAttribute(XNamespace.Xmlns + "a", DcNs),
                    olvasatlan.Select(h => new XElement(Dc + "AviableNewsInfoResponse",
                        new XElement(Dc + "HirlevelAzon", Azon(h)),
                        new XElement(Dc + "HirlevelDat", XmlConvert.ToString(h.LastWriteTime, XmlDateTimeSerializationMode.RoundtripKind)),
                        new XElement(Dc + "HirlevelSubject", Path.GetFileNameWithoutExtension(h.Name)),
                        new XElement(Dc + "HirlevelSzoveg", File.ReadAllText(h.FullName)))))));
        }
        #endregion

        #region Segédek
        static FileInfo LegujabbFajl(short tipus, int ev)
        {
            string dir = Path.Combine(adatDir, tipus.ToString());
            if (ev != 0) dir = Path.Combine(dir, ev.ToString());
            if (!Directory.Exists(dir)) return null;
            return new DirectoryInfo(dir).GetFiles().Where(f => !f.Name.EndsWith(".html", StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(f => f.LastWriteTime).FirstOrDefault();
        }

        static string HirlevelDir()
        {
            return Path.Combine(adatDir, "hirlevel");
        }

        static List<FileInfo> Olvasatlanok(string regkodmd5)
        {
            if (!Directory.Exists(HirlevelDir())) return new List<FileInfo>();
            string olvasottFajl = Path.Combine(HirlevelDir(), "olvasott", RegFajlnev(regkodmd5));
            HashSet<string> olvasott = new HashSet<string>(File.Exists(olvasottFajl) ? File.ReadAllLines(olvasottFajl) : new string[0]);
            return new DirectoryInfo(HirlevelDir()).GetFiles("*.html").Where(f => Azon(f) > 0 && !olvasott.Contains(Azon(f).ToString()))
                .OrderBy(Azon).ToList();
        }

        static int Azon(FileInfo f)
        {
            int azon;
            return int.TryParse(Path.GetFileNameWithoutExtension(f.Name), out azon) ? azon : 0;
        }

        /// <summary>The registration's md5 as a file name (anything else but hex digits is left out).</summary>
        static string RegFajlnev(string regkodmd5)
        {
            return new string((regkodmd5 ?? string.Empty).Where(Uri.IsHexDigit).ToArray()) + ".txt";
        }

        static int Szam(XElement k, string nev)
        {
            XElement e = k.Element(T + nev);
            return e == null || string.IsNullOrEmpty(e.Value) ? 0 : int.Parse(e.Value);
        }

        static XElement Fej(string nev, object ertek)
        {
            string s = ertek is DateTime ? XmlConvert.ToString((DateTime)ertek, XmlDateTimeSerializationMode.RoundtripKind)
                : ertek is double || ertek is long ? Convert.ToString(ertek, System.Globalization.CultureInfo.InvariantCulture) : Convert.ToString(ertek);
            return new XElement(T + nev, new XAttribute(XNamespace.Xmlns + "h", Tns), s);
        }

        static XElement Boritek(IEnumerable<XElement> fejek, XElement torzs)
        {
            return new XElement(S + "Envelope", new XAttribute(XNamespace.Xmlns + "s", S.NamespaceName),
                new XElement(S + "Header", fejek), new XElement(S + "Body", torzs));
        }

        static string SorOlvas(NetworkStream ns)
        {
            StringBuilder sb = new StringBuilder();
            for (int b = ns.ReadByte(); b >= 0 && b != '\n'; b = ns.ReadByte())
                if (b != '\r') sb.Append((char)b);
            return sb.ToString();
        }

        static byte[] Olvas(NetworkStream ns, int hossz)
        {
            byte[] buf = new byte[hossz];
            for (int n = 0; n < hossz;)
            {
                int r = ns.Read(buf, n, hossz - n);
                if (r <= 0) break;
                n += r;
            }
            return buf;
        }

        static void Kuld(NetworkStream ns, byte[] adat)
        {
            ns.Write(adat, 0, adat.Length);
        }
        #endregion
    }
}
