using System;
using System.Xml.Serialization;

namespace navonline30
{
    // The invoice as written in the 3.0 data schema (http://schemas.nav.gov.hu/OSA/3.0/data; addresses
    // and tax numbers in http://schemas.nav.gov.hu/OSA/3.0/base),
    // with the elements that the program reads; the others are skipped when read.

    static class Ns
    {
        public const string Base = "http://schemas.nav.gov.hu/OSA/3.0/base";
    }

    [XmlRoot("InvoiceData", Namespace = navonline.onlineinvoice.Data30Ns)]
    [XmlType(Namespace = navonline.onlineinvoice.Data30Ns)]
    public class InvoiceData
    {
        public string invoiceNumber;
        [XmlElement(DataType = "date")]
        public DateTime invoiceIssueDate;
        public InvoiceMainType invoiceMain;
    }

    [XmlType(Namespace = navonline.onlineinvoice.Data30Ns)]
    public class InvoiceMainType
    {
        [XmlElement("invoice", typeof(InvoiceType))]
        public object[] Items;
    }

    [XmlType(Namespace = navonline.onlineinvoice.Data30Ns)]
    public class InvoiceType
    {
        public InvoiceHeadType invoiceHead;
        public SummaryType invoiceSummary;
    }

    [XmlType(Namespace = navonline.onlineinvoice.Data30Ns)]
    public class InvoiceHeadType
    {
        public SupplierInfoType supplierInfo;
        public InvoiceDetailType invoiceDetail;
    }

    [XmlType(Namespace = navonline.onlineinvoice.Data30Ns)]
    public class SupplierInfoType
    {
        public TaxNumberType supplierTaxNumber;
        public string supplierName;
        public AddressType supplierAddress;
    }

    [XmlType(Namespace = Ns.Base)]
    public class TaxNumberType
    {
        public string taxpayerId;
        public string vatCode;
        public string countyCode;
    }

    [XmlType(Namespace = navonline.onlineinvoice.Data30Ns)]
    public class AddressType
    {
        [XmlElement("simpleAddress", typeof(SimpleAddressType), Namespace = Ns.Base)]
        [XmlElement("detailedAddress", typeof(DetailedAddressType), Namespace = Ns.Base)]
        public object Item;
    }

    [XmlType(Namespace = Ns.Base)]
    public class SimpleAddressType
    {
        public string countryCode;
        public string region;
        public string postalCode;
        public string city;
        public string additionalAddressDetail;
    }

    [XmlType(Namespace = Ns.Base)]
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

    [XmlType(Namespace = navonline.onlineinvoice.Data30Ns)]
    public class InvoiceDetailType
    {
        public InvoiceCategoryType invoiceCategory;
        public bool smallBusinessIndicator;
        public PaymentMethodType paymentMethod;
        public string paymentDate;
    }

    [XmlType(Namespace = navonline.onlineinvoice.Data30Ns)]
    public enum InvoiceCategoryType { NORMAL, SIMPLIFIED, AGGREGATE }

    [XmlType(Namespace = navonline.onlineinvoice.Data30Ns)]
    public enum PaymentMethodType { TRANSFER, CASH, CARD, VOUCHER, OTHER }

    [XmlType(Namespace = navonline.onlineinvoice.Data30Ns)]
    public class SummaryType
    {
        [XmlElement("summaryNormal", typeof(SummaryNormalType))]
        [XmlElement("summarySimplified", typeof(SummarySimplifiedType))]
        public object[] Items;
        public SummaryGrossDataType summaryGrossData;
    }

    [XmlType(Namespace = navonline.onlineinvoice.Data30Ns)]
    public class SummaryNormalType
    {
        public decimal invoiceNetAmount;
        public decimal invoiceNetAmountHUF;
    }

    [XmlType(Namespace = navonline.onlineinvoice.Data30Ns)]
    public class SummarySimplifiedType
    {
        public VatRateType vatRate;
        public decimal vatContentGrossAmount;
        public decimal vatContentGrossAmountHUF;
    }

    [XmlType(Namespace = navonline.onlineinvoice.Data30Ns)]
    public class VatRateType
    {
        [XmlElement("vatPercentage", typeof(decimal))]
        [XmlElement("vatContent", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public object Item;
        [XmlIgnore]
        public ItemChoiceType2 ItemElementName;
    }

    [XmlType(Namespace = navonline.onlineinvoice.Data30Ns, IncludeInSchema = false)]
    public enum ItemChoiceType2 { vatPercentage, vatContent }

    [XmlType(Namespace = navonline.onlineinvoice.Data30Ns)]
    public class SummaryGrossDataType
    {
        public decimal invoiceGrossAmount;
        public decimal invoiceGrossAmountHUF;
    }
}
