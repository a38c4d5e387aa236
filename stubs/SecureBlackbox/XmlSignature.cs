// Stand-in for SecureBlackbox's XML DOM and XML signature verifier (not served by NuGet):
// the members that 001_berdotnet's tools/signxmlverify calls, written from that caller. The DOM
// wraps System.Xml; the signature and its references are checked by System.Security.Cryptography.Xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;

namespace SBUtils
{
    public static class __Global
    {
        /// <summary>The stand-in needs no licence key; the value is only kept.</summary>
        public static string LicenseKey { get; private set; }

        public static void SetLicenseKey(string key) { LicenseKey = key; }
    }
}

namespace SBXMLCore
{
    public class TElXMLDOMNode
    {
        internal readonly XmlNode Node;

        internal TElXMLDOMNode(XmlNode node) { Node = node; }

        internal static TElXMLDOMNode Wrap(XmlNode node)
        {
            if (node == null) return null;
            if (node is XmlElement) return new TElXMLDOMElement((XmlElement)node);
            return new TElXMLDOMNode(node);
        }

        public TElXMLDOMNode FirstChild { get { return Wrap(Node.FirstChild); } }

        public TElXMLDOMNode ParentNode { get { return Node.ParentNode is XmlDocument ? null : Wrap(Node.ParentNode); } }

        /// <summary>The markup of an element, the text of a text node.</summary>
        public string OuterXML { get { return Node is XmlElement ? Node.OuterXml : Node.Value; } }

        /// <summary>The first element below this node (depth first) with the given local name, or null.</summary>
        public TElXMLDOMNode FindNode(string name)
        {
            foreach (XmlNode child in Node.ChildNodes)
            {
                if (child is XmlElement && child.LocalName == name) return Wrap(child);
            }
            foreach (XmlNode child in Node.ChildNodes)
            {
                TElXMLDOMNode found = child is XmlElement ? Wrap(child).FindNode(name) : null;
                if (found != null) return found;
            }
            return null;
        }
    }

    public class TElXMLDOMElement : TElXMLDOMNode
    {
        internal TElXMLDOMElement(XmlElement element) : base(element) { }

        public string LocalName { get { return Node.LocalName; } }
    }

    public class TElXMLDOMDocument : TElXMLDOMNode
    {
        public TElXMLDOMDocument() : base(new XmlDocument { PreserveWhitespace = true }) { }

        internal XmlDocument Document { get { return (XmlDocument)Node; } }

        public new TElXMLDOMNode FirstChild { get { return Wrap(Document.DocumentElement); } }

        public TElXMLDOMElement DocumentElement { get { return (TElXMLDOMElement)Wrap(Document.DocumentElement); } }

        public void LoadFromStream(Stream stream, string encoding, bool preserveWhitespace)
        {
            Document.PreserveWhitespace = preserveWhitespace;
            using (StreamReader reader = new StreamReader(stream, Encoding.GetEncoding(encoding)))
            {
                Document.Load(reader);
            }
        }
    }
}

namespace SBXMLUtils
{
    using SBXMLCore;

    public static class __Global
    {
        public static TElXMLDOMElement FindElementByName(TElXMLDOMElement parent, string localName, string namespaceUri)
        {
            XmlNodeList list = ((XmlElement)parent.Node).GetElementsByTagName(localName, namespaceUri);
            return list.Count > 0 ? (TElXMLDOMElement)TElXMLDOMNode.Wrap(list[0]) : null;
        }

        /// <summary>"#id" gives "id"; any other URI gives "".</summary>
        public static string ExtractIdFromLocalURI(string uri)
        {
            return uri != null && uri.StartsWith("#") ? uri.Substring(1) : "";
        }

        public static TElXMLDOMElement FindElementById(TElXMLDOMElement root, string id)
        {
            foreach (XmlNode n in ((XmlElement)root.Node).SelectNodes("descendant-or-self::*[@Id='" + id.Replace("'", "") + "' or @ID='" + id.Replace("'", "") + "' or @id='" + id.Replace("'", "") + "']"))
                return (TElXMLDOMElement)TElXMLDOMNode.Wrap(n);
            return null;
        }
    }
}

namespace SBXMLSec
{
    public class TElXMLKeyInfoData : IDisposable
    {
        public void Dispose() { }
    }

    public class TElXMLKeyInfoX509Data : TElXMLKeyInfoData { }

    public class TElXMLKeyInfoPGPData : TElXMLKeyInfoData { }
}

namespace SBXMLAdESIntf
{
    /// <summary>XAdES processing: the stand-in checks the plain XML signature only.</summary>
    public class TElXAdESVerifier : IDisposable
    {
        public void Dispose() { }
    }
}

namespace SBXMLSig
{
    using SBXMLAdESIntf;
    using SBXMLCore;

    public class TElXMLReference
    {
        public string URI { get; set; }
        public TElXMLDOMNode URINode { get; set; }
    }

    public class TElXMLReferenceList
    {
        internal readonly List<TElXMLReference> Items = new List<TElXMLReference>();

        public int Count { get { return Items.Count; } }

        public TElXMLReference get_Reference(int index) { return Items[index]; }
    }

    /// <summary>Verifies an XML signature (enveloped or enveloping) with the key that its KeyInfo carries.</summary>
    public class TElXMLVerifier : IDisposable
    {
        private SignedXml m_Signed;

        public TElXAdESVerifier XAdESProcessor { get; set; }

        public TElXMLReferenceList References { get; } = new TElXMLReferenceList();

        /// <summary>Reads the Signature element: the node itself or the first one below it.</summary>
        public void Load(TElXMLDOMElement node)
        {
            XmlElement element = (XmlElement)node.Node;
            if (element.LocalName != "Signature" || element.NamespaceURI != SignedXml.XmlDsigNamespaceUrl)
                element = (XmlElement)element.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0];
            if (element == null) throw new CryptographicXmlException("No Signature element.");
            m_Signed = new SignedXml(element.OwnerDocument);
            m_Signed.LoadXml(element);
            References.Items.Clear();
            foreach (Reference r in m_Signed.SignedInfo.References)
                References.Items.Add(new TElXMLReference { URI = r.Uri });
        }

        /// <summary>The signature value checks out against SignedInfo with the KeyInfo's key.</summary>
        public bool ValidateSignature()
        {
            return m_Signed != null && m_Signed.CheckSignature();
        }

        /// <summary>Every reference's digest matches what it points at (checked together with the signature).</summary>
        public bool ValidateReference(object reference)
        {
            return m_Signed != null && m_Signed.SignedInfo.References.Count > 0 && m_Signed.CheckSignature();
        }

        public void Dispose() { m_Signed = null; }
    }

    public class CryptographicXmlException : Exception
    {
        public CryptographicXmlException(string message) : base(message) { }
    }
}
