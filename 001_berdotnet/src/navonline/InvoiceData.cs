using System;
using System.Xml.Serialization;

namespace navonline
{
    // The invoice as written in the 2.0 data schema (http://schemas.nav.gov.hu/OSA/2.0/data),
    // with the elements that the program reads; the others are skipped when read.

    [XmlRoot("InvoiceData", Namespace = onlineinvoice.Data20Ns)]
    [XmlType(Namespace = onlineinvoice.Data20Ns)]
    public class InvoiceData
    {
        public string invoiceNumber;
        [XmlElement(DataType = "date")]
        public DateTime invoiceIssueDate;
        public InvoiceMainType invoiceMain;
    }

    [XmlType(Namespace = onlineinvoice.Data20Ns)]
    public class InvoiceMainType
    {
        [XmlElement("invoice", typeof(InvoiceType))]
        public object[] Items;
    }

    [XmlType(Namespace = onlineinvoice.Data20Ns)]
    public class InvoiceType
    {
        public InvoiceHeadType invoiceHead;
        public SummaryType invoiceSummary;
    }

    [XmlType(Namespace = onlineinvoice.Data20Ns)]
    public class InvoiceHeadType
    {
        public SupplierInfoType supplierInfo;
        public InvoiceDetailType invoiceDetail;
    }

    [XmlType(Namespace = onlineinvoice.Data20Ns)]
    public class SupplierInfoType
    {
        public TaxNumberType supplierTaxNumber;
        public string supplierName;
        public AddressType supplierAddress;
    }

    [XmlType(Namespace = onlineinvoice.Data20Ns)]
    public class TaxNumberType
    {
        public string taxpayerId;
        public string vatCode;
        public string countyCode;
    }

    [XmlType(Namespace = onlineinvoice.Data20Ns)]
    public class AddressType
    {
        [XmlElement("simpleAddress", typeof(SimpleAddressType))]
        [XmlElement("detailedAddress", typeof(DetailedAddressType))]
        public object Item;
    }

    [XmlType(Namespace = onlineinvoice.Data20Ns)]
    public class SimpleAddressType
    {
        public string countryCode;
        public string region;
        public string postalCode;
        public string city;
        public string additionalAddressDetail;
    }

    [XmlType(Namespace = onlineinvoice.Data20Ns)]
    public class DetailedAddressType
    {
        public string countryCode;
        public string region;
        public string postalCode;
        public string city;
        public string streetName;
        public string publicPlaceCategory;
        public string number;
        public string building;
        public string staircase;
        public string floor;
        public string door;
    }

    [XmlType(Namespace = onlineinvoice.Data20Ns)]
    public class InvoiceDetailType
    {
        public InvoiceCategoryType invoiceCategory;
        public bool smallBusinessIndicator;
        public PaymentMethodType paymentMethod;
        public string paymentDate;
    }

    [XmlType(Namespace = onlineinvoice.Data20Ns)]
    public enum InvoiceCategoryType { NORMAL, SIMPLIFIED, AGGREGATE }

    [XmlType(Namespace = onlineinvoice.Data20Ns)]
    public enum PaymentMethodType { TRANSFER, CASH, CARD, VOUCHER, OTHER }

    [XmlType(Namespace = onlineinvoice.Data20Ns)]
    public class SummaryType
    {
        [XmlElement("summaryNormal", typeof(SummaryNormalType))]
        [XmlElement("summarySimplified", typeof(SummarySimplifiedType))]
        public object[] Items;
        public SummaryGrossDataType summaryGrossData;
    }

    [XmlType(Namespace = onlineinvoice.Data20Ns)]
    public class SummaryNormalType
    {
        public decimal invoiceNetAmount;
        public decimal invoiceNetAmountHUF;
    }

    [XmlType(Namespace = onlineinvoice.Data20Ns)]
    public class SummarySimplifiedType
    {
        public decimal vatContentGrossAmount;
        public decimal vatContentGrossAmountHUF;
    }

    [XmlType(Namespace = onlineinvoice.Data20Ns)]
    public class SummaryGrossDataType
    {
        public decimal invoiceGrossAmount;
        public decimal invoiceGrossAmountHUF;
    }
}
