using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace berdotnet.Tests
{
    /// <summary>
    /// The online invoice client (src/navonline) against stubs/NavOnlineStandIn
    /// over HTTP on 127.0.0.1, with the invoices in NavOnline/.
    /// </summary>
    public class NavOnlineTests
    {
        static readonly string Url = StartServer();

        static string StartServer()
        {
            string dir = Path.Combine(Path.GetTempPath(), "navonline-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (string f in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NavOnline"), "*.xml"))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            File.WriteAllText(Path.Combine(dir, "users.txt"), "tech1;Titok123;ALAIROKULCS;12345678\n");
            string port = new Random().Next(20000, 40000).ToString();
            new Thread(() => NavOnlineStandIn.Program.Main(new[] { dir, port })) { IsBackground = true }.Start();
            Thread.Sleep(1000);
            return "http://127.0.0.1:" + port + "/invoiceService/v3";
        }

        static navonline.onlineinvoice Client(string password = "Titok123", string key = "ALAIROKULCS")
        {
            return new navonline.onlineinvoice
            {
                baseurl = Url, username = "tech1", password = password, key = key, keyexch = "x", taxnumber = "12345678",
                softwareId = "HU12345678-0000001", softwareName = "ber", softwareOperation = "LOCAL_SOFTWARE",
                softwareMainVersion = "1", softwareDevName = "dev", softwareDevContact = "dev@example.com"
            };
        }

        [Fact]
        public void InboundDigestAndInvoicesOfBothSchemas()
        {
            var oi = Client();
            Assert.True(oi.GetDigest(1, new DateTime(2021, 1, 1), new DateTime(2021, 12, 31), "INBOUND"));
            Assert.Equal(1, oi.digest.invoiceDigestResult.availablePage);
            var digest = oi.digest.invoiceDigestResult.invoiceDigest;
            Assert.Equal(new[] { "KATA-2021/001", "V2-77" }, digest.Select(d => d.invoiceNumber).ToArray());
            Assert.Equal("TR001", digest[0].transactionId);
            Assert.Equal(100000m, digest[0].invoiceNetAmountHUF);

            Assert.True(oi.GetInv("KATA-2021/001", "87654321"));
            Assert.Null(oi.InvoiceData);
            var v3 = (navonline30.InvoiceType)oi.InvoiceData30.invoiceMain.Items[0];
            Assert.True(v3.invoiceHead.invoiceDetail.smallBusinessIndicator);
            Assert.Equal(navonline30.PaymentMethodType.TRANSFER, v3.invoiceHead.invoiceDetail.paymentMethod);
            Assert.Equal("Budapest", ((navonline30.SimpleAddressType)v3.invoiceHead.supplierInfo.supplierAddress.Item).city);
            Assert.Equal("1", v3.invoiceHead.supplierInfo.supplierTaxNumber.vatCode);
            Assert.Equal(100000m, ((navonline30.SummaryNormalType)v3.invoiceSummary.Items[0]).invoiceNetAmountHUF);
            Assert.Equal(new DateTime(2021, 3, 5), oi.InvoiceData30.invoiceIssueDate);
            Assert.Contains("paymentMethod", oi.Invoicexml);

            Assert.True(oi.GetInv("V2-77", "11112222"));
            var v2 = (navonline.InvoiceType)oi.InvoiceData.invoiceMain.Items[0];
            Assert.False(v2.invoiceHead.invoiceDetail.smallBusinessIndicator);
            Assert.Equal(navonline.PaymentMethodType.CASH, v2.invoiceHead.invoiceDetail.paymentMethod);
            Assert.Equal("Kárász", ((navonline.DetailedAddressType)v2.invoiceHead.supplierInfo.supplierAddress.Item).streetName);
            Assert.Equal(6350m, v2.invoiceSummary.summaryGrossData.invoiceGrossAmountHUF);
        }

        [Fact]
        public void PeriodWithoutInvoicesGivesAnEmptyDigest()
        {
            var oi = Client();
            Assert.True(oi.GetDigest(1, new DateTime(2030, 1, 1), new DateTime(2030, 12, 31), "INBOUND"));
            Assert.Empty(oi.digest.invoiceDigestResult.invoiceDigest);
        }

        [Fact]
        public void EachInvoiceQueryForgetsThePreviousInvoice()
        {
            var oi = Client();
            Assert.True(oi.GetInv("V2-77", "11112222"));
            Assert.NotNull(oi.InvoiceData);
            Assert.True(oi.GetInv("KATA-2021/001", "87654321"));
            Assert.Null(oi.InvoiceData);
            Assert.NotNull(oi.InvoiceData30);
            Assert.False(oi.GetInv("NINCS-ILYEN", "87654321"));
            Assert.Null(oi.InvoiceData30);
            Assert.Equal(string.Empty, oi.Invoicexml);
        }

        [Fact]
        public void OutboundSimplifiedInvoice()
        {
            var oi = Client();
            Assert.True(oi.GetDigest(1, new DateTime(2021, 1, 1), new DateTime(2021, 12, 31), "OUTBOUND"));
            var d = oi.digest.invoiceDigestResult.invoiceDigest.Single();
            Assert.Equal("SIMPLIFIED", d.invoiceCategory);
            Assert.Equal(DateTime.MinValue, d.paymentDate);
            Assert.True(oi.GetInvOutbund(d.invoiceNumber));
            var s = ((navonline30.InvoiceType)oi.InvoiceData30.invoiceMain.Items[0]).invoiceSummary.Items.OfType<navonline30.SummarySimplifiedType>().Single();
            Assert.Equal(navonline30.ItemChoiceType2.vatContent, s.vatRate.ItemElementName);
            Assert.Equal(0.2126m, (decimal)s.vatRate.Item);
            Assert.Equal(12700m, s.vatContentGrossAmountHUF);
        }

        [Fact]
        public void WrongPasswordOrSigningKeyIsRefused()
        {
            Assert.False(Client(password: "rossz").GetDigest(1, new DateTime(2021, 1, 1), new DateTime(2021, 12, 31), "INBOUND"));
            Assert.False(Client(key: "rossz").GetDigest(1, new DateTime(2021, 1, 1), new DateTime(2021, 12, 31), "INBOUND"));
        }
    }
}
