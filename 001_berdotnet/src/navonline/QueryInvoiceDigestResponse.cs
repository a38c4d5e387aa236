using System;
using System.Xml.Serialization;

namespace navonline
{
    /// <summary>Answer of queryInvoiceDigest (interface 3.0): one page of the invoice digest.</summary>
    [XmlRoot("QueryInvoiceDigestResponse", Namespace = onlineinvoice.ApiNs)]
    [XmlType(Namespace = onlineinvoice.ApiNs)]
    public class QueryInvoiceDigestResponse
    {
        public QueryInvoiceDigestResponseInvoiceDigestResult invoiceDigestResult;
    }

    [XmlType(Namespace = onlineinvoice.ApiNs)]
    public class QueryInvoiceDigestResponseInvoiceDigestResult
    {
        public int currentPage;
        public int availablePage;
        [XmlElement("invoiceDigest")]
        public QueryInvoiceDigestResponseInvoiceDigestResultInvoiceDigest[] invoiceDigest;
    }

    [XmlType(Namespace = onlineinvoice.ApiNs)]
    public class QueryInvoiceDigestResponseInvoiceDigestResultInvoiceDigest
    {
        public string invoiceNumber;
        public string invoiceOperation;
        public string invoiceCategory;
        [XmlElement(DataType = "date")]
        public DateTime invoiceIssueDate;
        public string supplierTaxNumber;
        public string supplierName;
        public string customerTaxNumber;
        public string customerName;
        public string paymentMethod;
        /// <summary>DateTime.MinValue when the digest holds no payment date.</summary>
        [XmlElement(DataType = "date")]
        public DateTime paymentDate;
        public decimal invoiceNetAmountHUF;
        public decimal invoiceVatAmountHUF;
        public string transactionId;
    }
}
