// Stands in for the tax authority's online invoice service (Online Számla, interface 3.0), which
// cannot be had here: a small HTTP server on 127.0.0.1 that answers queryInvoiceDigest and
// queryInvoiceData the way the service does, over the invoices kept as files in a folder.
//
//   NavOnlineStandIn.exe FOLDER [PORT]      (default port 8765)
//
// FOLDER/users.txt holds the technical users, one a line: login;password;signingkey;taxnumber(8 digits).
// FOLDER/*.xml are invoices as written to the service (InvoiceData, 2.0 or 3.0 data schema);
// a file's name without .xml is its transaction id. The program's App.config key navonlineszamlaurl
// points at http://127.0.0.1:PORT/invoiceService/v3.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Org.BouncyCastle.Crypto.Digests;

namespace NavOnlineStandIn
{
    public class Program
    {
        static readonly XNamespace Api = "http://schemas.nav.gov.hu/OSA/3.0/api";
        static readonly XNamespace Common = "http://schemas.nav.gov.hu/NTCA/1.0/common";
        public const int PageSize = 100;

        public static void Main(string[] args)
        {
            if (args.Length < 1) { Console.WriteLine("NavOnlineStandIn.exe FOLDER [PORT]"); return; }
            string prefix = "http://127.0.0.1:" + (args.Length > 1 ? args[1] : "8765") + "/invoiceService/v3/";
            var server = new Program(args[0]);
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Listening on " + prefix);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                int status;
                XElement answer;
                try
                {
                    XElement request = XElement.Load(ctx.Request.InputStream);
                    answer = server.Answer(ctx.Request.Url.Segments.Last().Trim('/'), request, out status);
                }
                catch (Exception ex)
                {
                    answer = Error("INVALID_REQUEST", ex.Message);
                    status = 400;
                }
                byte[] body = Encoding.UTF8.GetBytes(new XDocument(new XDeclaration("1.0", "UTF-8", null), answer).ToString());
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "application/xml; charset=UTF-8";
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        }

        readonly string m_Folder;

        public Program(string folder)
        {
            m_Folder = folder;
        }

        /// <summary>The answer to one operation; status is the HTTP status to send.</summary>
        public XElement Answer(string operation, XElement request, out string[] user, out int status)
        {
            user = null;
            status = 200;
            XElement u = request.Element(Common + "user");
            XElement header = request.Element(Common + "header");
            if (u == null || header == null) { status = 400; return Error("INVALID_REQUEST", "header or user missing"); }
            string login = (string)u.Element(Common + "login");
            user = File.ReadAllLines(Path.Combine(m_Folder, "users.txt"))
                .Select(l => l.Split(';')).FirstOrDefault(p => p.Length >= 4 && p[0] == login);
            if (user == null || !string.Equals((string)u.Element(Common + "passwordHash"), Hash(SHA512.Create(), user[1]), StringComparison.OrdinalIgnoreCase))
            { status = 401; return Error("INVALID_SECURITY_USER", "Helytelen authentikációs adatok!"); }
            DateTime ts = DateTime.Parse((string)header.Element(Common + "timestamp"), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
            string signature = Sha3((string)header.Element(Common + "requestId") + ts.ToString("yyyyMMddHHmmss") + user[2]);
            if (!string.Equals((string)u.Element(Common + "requestSignature"), signature, StringComparison.OrdinalIgnoreCase))
            { status = 401; return Error("INVALID_REQUEST_SIGNATURE", "Helytelen kérés aláírás!"); }
            if ((string)u.Element(Common + "taxNumber") != user[3])
            { status = 401; return Error("INVALID_SECURITY_USER", "A technikai felhasználó nem jogosult az adószámra!"); }

            switch (operation)
            {
                case "queryInvoiceDigest": return Digest(request, user[3]);
                case "queryInvoiceData": return Data(request, user[3]);
                default: status = 404; return Error("OPERATION_FAILED", "Ismeretlen művelet: " + operation);
            }
        }

        public XElement Answer(string operation, XElement request, out int status)
        {
            string[] user;
            return Answer(operation, request, out user, out status);
        }

        /// <summary>One invoice file, with the fields that the digest and the query look at.</summary>
        public class Invoice
        {
            public string File, TransactionId, Number, Category, Supplier, SupplierName, Customer, CustomerName, PaymentMethod;
            public DateTime IssueDate;
            public DateTime? PaymentDate;
            public decimal NetHUF, VatHUF;

            public static Invoice Read(string file)
            {
                XElement x = XElement.Load(file);
                Func<XElement, string, XElement> first = (e, n) => e == null ? null : e.Descendants().FirstOrDefault(d => d.Name.LocalName == n);
                Func<XElement, string, string> val = (e, n) => { XElement f = first(e, n); return f == null ? null : f.Value; };
                XElement supplier = first(x, "supplierInfo"), customer = first(x, "customerInfo"), normal = first(x, "summaryNormal");
                return new Invoice
                {
                    File = file,
                    TransactionId = Path.GetFileNameWithoutExtension(file),
                    Number = val(x, "invoiceNumber"),
                    IssueDate = DateTime.Parse(val(x, "invoiceIssueDate"), CultureInfo.InvariantCulture),
                    Category = val(x, "invoiceCategory"),
                    Supplier = val(first(supplier, "supplierTaxNumber"), "taxpayerId"),
                    SupplierName = val(supplier, "supplierName"),
                    Customer = val(customer, "taxpayerId"),
                    CustomerName = val(customer, "customerName"),
                    PaymentMethod = val(x, "paymentMethod"),
                    PaymentDate = val(x, "paymentDate") == null ? (DateTime?)null : DateTime.Parse(val(x, "paymentDate"), CultureInfo.InvariantCulture),
                    NetHUF = normal == null ? 0 : decimal.Parse(val(normal, "invoiceNetAmountHUF") ?? "0", CultureInfo.InvariantCulture),
                    VatHUF = normal == null ? 0 : decimal.Parse(val(normal, "invoiceVatAmountHUF") ?? "0", CultureInfo.InvariantCulture),
                };
            }

            /// <summary>OUTBOUND: issued by the user's company; INBOUND: issued to it.</summary>
            public bool Direction(string direction, string taxnumber)
            {
                return direction == "OUTBOUND" ? Supplier == taxnumber : Customer == taxnumber;
            }
        }

        List<Invoice> Invoices()
        {
            return Directory.GetFiles(m_Folder, "*.xml").OrderBy(f => f).Select(Invoice.Read).ToList();
        }

        XElement Digest(XElement request, string taxnumber)
        {
            int page = (int)request.Element(Api + "page");
            string direction = (string)request.Element(Api + "invoiceDirection");
            XElement dates = request.Descendants(Api + "invoiceIssueDate").First();
            DateTime from = (DateTime)dates.Element(Api + "dateFrom"), to = (DateTime)dates.Element(Api + "dateTo");
            List<Invoice> found = Invoices().Where(i => i.Direction(direction, taxnumber) && i.IssueDate >= from && i.IssueDate <= to).ToList();
            int pages = Math.Max(1, (found.Count + PageSize - 1) / PageSize);
            var result = new XElement(Api + "invoiceDigestResult",
                new XElement(Api + "currentPage", page),
                new XElement(Api + "availablePage", pages));
            foreach (Invoice i in found.Skip((page - 1) * PageSize).Take(PageSize))
            {
                result.Add(new XElement(Api + "invoiceDigest",
                    new XElement(Api + "invoiceNumber", i.Number),
                    new XElement(Api + "invoiceOperation", "CREATE"),
                    new XElement(Api + "invoiceCategory", i.Category),
                    new XElement(Api + "invoiceIssueDate", i.IssueDate.ToString("yyyy-MM-dd")),
                    new XElement(Api + "supplierTaxNumber", i.Supplier),
                    new XElement(Api + "supplierName", i.SupplierName),
                    i.Customer == null ? null : new XElement(Api + "customerTaxNumber", i.Customer),
                    i.CustomerName == null ? null : new XElement(Api + "customerName", i.CustomerName),
                    i.PaymentMethod == null ? null : new XElement(Api + "paymentMethod", i.PaymentMethod),
                    i.PaymentDate == null ? null : new XElement(Api + "paymentDate", i.PaymentDate.Value.ToString("yyyy-MM-dd")),
                    new XElement(Api + "invoiceNetAmountHUF", i.NetHUF.ToString(CultureInfo.InvariantCulture)),
                    new XElement(Api + "invoiceVatAmountHUF", i.VatHUF.ToString(CultureInfo.InvariantCulture)),
                    new XElement(Api + "transactionId", i.TransactionId)));
            }
            return Ok("QueryInvoiceDigestResponse", result);
        }

        XElement Data(XElement request, string taxnumber)
        {
            XElement q = request.Element(Api + "invoiceNumberQuery");
            string number = (string)q.Element(Api + "invoiceNumber"), direction = (string)q.Element(Api + "invoiceDirection");
            string supplier = (string)q.Element(Api + "supplierTaxNumber");
            Invoice inv = Invoices().FirstOrDefault(i => i.Number == number && i.Direction(direction, taxnumber) && (supplier == null || i.Supplier == supplier));
            // The service answers OK with no invoiceDataResult when it finds no such invoice.
            if (inv == null) return Ok("QueryInvoiceDataResponse");
            return Ok("QueryInvoiceDataResponse", new XElement(Api + "invoiceDataResult",
                new XElement(Api + "invoiceData", Convert.ToBase64String(File.ReadAllBytes(inv.File))),
                new XElement(Api + "compressedContentIndicator", "false")));
        }

        static XElement Ok(string name, params object[] content)
        {
            return new XElement(Api + name, new XAttribute(XNamespace.Xmlns + "common", Common.NamespaceName),
                new XElement(Common + "header",
                    new XElement(Common + "requestId", "SRV" + Guid.NewGuid().ToString("N").Substring(0, 20)),
                    new XElement(Common + "timestamp", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ")),
                    new XElement(Common + "requestVersion", "3.0"),
                    new XElement(Common + "headerVersion", "1.0")),
                new XElement(Common + "result", new XElement(Common + "funcCode", "OK")),
                content);
        }

        static XElement Error(string code, string message)
        {
            return new XElement(Api + "GeneralErrorResponse", new XAttribute(XNamespace.Xmlns + "common", Common.NamespaceName),
                new XElement(Common + "result",
                    new XElement(Common + "funcCode", "ERROR"),
                    new XElement(Common + "errorCode", code),
                    new XElement(Common + "message", message)));
        }

        static string Hash(HashAlgorithm h, string text)
        {
            return string.Concat(h.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("X2")));
        }

        static string Sha3(string text)
        {
            byte[] input = Encoding.UTF8.GetBytes(text);
            var d = new Sha3Digest(512);
            d.BlockUpdate(input, 0, input.Length);
            byte[] hash = new byte[d.GetDigestSize()];
            d.DoFinal(hash, 0);
            return string.Concat(hash.Select(b => b.ToString("X2")));
        }
    }
}
