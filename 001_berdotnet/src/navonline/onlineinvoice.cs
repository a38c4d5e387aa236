using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using Org.BouncyCastle.Crypto.Digests;

namespace navonline
{
    /// <summary>
    /// Client of the tax authority's online invoice service (Online Számla, interface 3.0): the
    /// invoice digest query and the invoice data query. Requests are signed as the interface asks
    /// (password SHA-512, request signature SHA3-512 of requestId + timestamp + signing key).
    /// baseurl is the service root, e.g. ".../invoiceService/v3"; the operation name is appended.
    /// </summary>
    public class onlineinvoice
    {
        public const string ApiNs = "http://schemas.nav.gov.hu/OSA/3.0/api";
        public const string CommonNs = "http://schemas.nav.gov.hu/NTCA/1.0/common";
        public const string Data20Ns = "http://schemas.nav.gov.hu/OSA/2.0/data";
        public const string Data30Ns = "http://schemas.nav.gov.hu/OSA/3.0/data";

        public string baseurl;
        public string username;
        public string password;
        /// <summary>XML signing key (aláírókulcs).</summary>
        public string key;
        /// <summary>Exchange key (cserekulcs); only the token exchange needs it, which is not queried here.</summary>
        public string keyexch;
        /// <summary>The first 8 digits of the tax number of the technical user's company.</summary>
        public string taxnumber;
        public string softwareId;
        public string softwareName;
        public string softwareOperation;
        public string softwareMainVersion;
        public string softwareDevName;
        public string softwareDevContact;

        /// <summary>The page fetched last by GetDigest.</summary>
        public QueryInvoiceDigestResponse digest;
        /// <summary>The invoice fetched last, when it was written in the 2.0 data schema.</summary>
        public InvoiceData InvoiceData;
        /// <summary>The invoice fetched last, when it was written in the 3.0 data schema.</summary>
        public navonline30.InvoiceData InvoiceData30;
        /// <summary>The decoded XML of the invoice fetched last.</summary>
        public string Invoicexml = string.Empty;

        /// <summary>
        /// Fetches one page of the digest of the invoices issued between kezddat and vegdat;
        /// direction is "INBOUND" (received) or "OUTBOUND" (issued).
        /// </summary>
        public bool GetDigest(int page, DateTime kezddat, DateTime vegdat, string direction)
        {
            XNamespace a = ApiNs;
            XElement req = Request("QueryInvoiceDigestRequest",
                new XElement(a + "page", page),
                new XElement(a + "invoiceDirection", direction),
                new XElement(a + "invoiceQueryParams",
                    new XElement(a + "mandatoryQueryParams",
                        new XElement(a + "invoiceIssueDate",
                            new XElement(a + "dateFrom", kezddat.ToString("yyyy-MM-dd")),
                            new XElement(a + "dateTo", vegdat.ToString("yyyy-MM-dd"))))));
            XElement resp = Post("queryInvoiceDigest", req);
            if (resp == null) return false;
            digest = (QueryInvoiceDigestResponse)new XmlSerializer(typeof(QueryInvoiceDigestResponse)).Deserialize(resp.CreateReader());
            // A period without invoices answers no invoiceDigest element: that is an empty list.
            if (digest.invoiceDigestResult != null && digest.invoiceDigestResult.invoiceDigest == null)
                digest.invoiceDigestResult.invoiceDigest = new QueryInvoiceDigestResponseInvoiceDigestResultInvoiceDigest[0];
            return digest.invoiceDigestResult != null;
        }

        /// <summary>Fetches a received invoice by its number and the supplier's tax number.</summary>
        public bool GetInv(string invoiceNumber, string supplierTaxNumber)
        {
            return GetInvoiceData(invoiceNumber, "INBOUND", supplierTaxNumber);
        }

        /// <summary>Fetches an invoice issued by the company by its number.</summary>
        public bool GetInvOutbund(string invoiceNumber)
        {
            return GetInvoiceData(invoiceNumber, "OUTBOUND", null);
        }

        private bool GetInvoiceData(string invoiceNumber, string direction, string supplierTaxNumber)
        {
            // The invoice of the previous call must not be read for this one.
            InvoiceData = null;
            InvoiceData30 = null;
            Invoicexml = string.Empty;
            XNamespace a = ApiNs;
            XElement query = new XElement(a + "invoiceNumberQuery",
                new XElement(a + "invoiceNumber", invoiceNumber),
                new XElement(a + "invoiceDirection", direction));
            if (!string.IsNullOrEmpty(supplierTaxNumber)) query.Add(new XElement(a + "supplierTaxNumber", supplierTaxNumber));
            XElement resp = Post("queryInvoiceData", Request("QueryInvoiceDataRequest", query));
            if (resp == null) return false;
            XElement result = resp.Element(a + "invoiceDataResult");
            if (result == null || result.Element(a + "invoiceData") == null) return false;

            byte[] data = Convert.FromBase64String(result.Element(a + "invoiceData").Value);
            if ((string)result.Element(a + "compressedContentIndicator") == "true")
            {
                using (var gz = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
                using (var ms = new MemoryStream())
                {
                    gz.CopyTo(ms);
                    data = ms.ToArray();
                }
            }
            Invoicexml = Encoding.UTF8.GetString(data);
            XElement invoice = XElement.Parse(Invoicexml);
            if (invoice.Name.NamespaceName == Data30Ns)
                InvoiceData30 = (navonline30.InvoiceData)new XmlSerializer(typeof(navonline30.InvoiceData)).Deserialize(invoice.CreateReader());
            else if (invoice.Name.NamespaceName == Data20Ns)
                InvoiceData = (InvoiceData)new XmlSerializer(typeof(InvoiceData)).Deserialize(invoice.CreateReader());
            else
                return false;
            return true;
        }

        /// <summary>A request with the header, the signed user block and the software block.</summary>
        private XElement Request(string name, params object[] body)
        {
            XNamespace a = ApiNs;
            XNamespace c = CommonNs;
            string requestId = "RID" + Guid.NewGuid().ToString("N").Substring(0, 27).ToUpperInvariant();
            DateTime now = DateTime.UtcNow;
            XElement req = new XElement(a + name,
                new XAttribute(XNamespace.Xmlns + "common", CommonNs),
                new XElement(c + "header",
                    new XElement(c + "requestId", requestId),
                    new XElement(c + "timestamp", now.ToString("yyyy-MM-ddTHH:mm:ss.fffZ")),
                    new XElement(c + "requestVersion", "3.0"),
                    new XElement(c + "headerVersion", "1.0")),
                new XElement(c + "user",
                    new XElement(c + "login", username),
                    new XElement(c + "passwordHash", new XAttribute("cryptoType", "SHA-512"), Sha512(password)),
                    new XElement(c + "taxNumber", taxnumber),
                    new XElement(c + "requestSignature", new XAttribute("cryptoType", "SHA3-512"), RequestSignature(requestId, now, key))),
                new XElement(a + "software",
                    new XElement(a + "softwareId", softwareId),
                    new XElement(a + "softwareName", softwareName),
                    new XElement(a + "softwareOperation", softwareOperation),
                    new XElement(a + "softwareMainVersion", softwareMainVersion),
                    new XElement(a + "softwareDevName", softwareDevName),
                    new XElement(a + "softwareDevContact", softwareDevContact)));
            req.Add(body);
            return req;
        }

        /// <summary>
        /// Posts the request to baseurl/operation; the answer when its result is OK, else null.
        /// </summary>
        private XElement Post(string operation, XElement request)
        {
            HttpWebRequest http = (HttpWebRequest)WebRequest.Create(baseurl.TrimEnd('/') + "/" + operation);
            http.Method = "POST";
            http.ContentType = "application/xml";
            http.Accept = "application/xml";
            byte[] body = Encoding.UTF8.GetBytes(new XDocument(new XDeclaration("1.0", "UTF-8", null), request).ToString());
            using (Stream s = http.GetRequestStream()) s.Write(body, 0, body.Length);
            try
            {
                using (WebResponse resp = http.GetResponse())
                using (Stream s = resp.GetResponseStream())
                {
                    XElement answer = XElement.Load(s);
                    XElement funcCode = answer.Descendants(XName.Get("funcCode", CommonNs)).FirstOrDefault();
                    return funcCode != null && funcCode.Value == "OK" ? answer : null;
                }
            }
            catch (WebException)
            {
                // The service answers an error (GeneralErrorResponse) with an HTTP error status.
                return null;
            }
        }

        public static string Sha512(string text)
        {
            using (SHA512 sha = SHA512.Create())
                return Hex(sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty)));
        }

        /// <summary>SHA3-512 of requestId + the UTC timestamp as yyyyMMddHHmmss + the signing key.</summary>
        public static string RequestSignature(string requestId, DateTime utc, string signkey)
        {
            byte[] input = Encoding.UTF8.GetBytes(requestId + utc.ToString("yyyyMMddHHmmss") + signkey);
            Sha3Digest d = new Sha3Digest(512);
            d.BlockUpdate(input, 0, input.Length);
            byte[] hash = new byte[d.GetDigestSize()];
            d.DoFinal(hash, 0);
            return Hex(hash);
        }

        private static string Hex(byte[] bytes)
        {
            return string.Concat(bytes.Select(b => b.ToString("X2")));
        }
    }
}
