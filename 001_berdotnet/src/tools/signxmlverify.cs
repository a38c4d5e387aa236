/*
 * Checks a signed XML registration file on disk and copies licence data from it into prgvar. teszt
 * derives the file name from a secret-salted MD5 of the registration code and loads the file into
 * the shared FXMLDocument through LoadXML. It then compares the signer's RSA modulus with a fixed
 * value, has Verify check the XML signature, and reads nodes d0 to d6. Every step runs only while
 * jo is still 0, so the first failure sets hibakod and mess and skips the rest. xmlletoltes uses
 * the same file name to fetch the file through berdataprovider when it is missing or its update
 * date is near.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using SBUtils;
using SBXMLCore;
using SBXMLSec;
using SBXMLUtils;
using SBXMLSig;
using SBXMLAdESIntf;

namespace berdotnet.tools
{
    /// <summary>
    /// FXMLDocument is the one document shared by teszt, Verify and xmlletoltes, so LoadXML must
    /// succeed before Verify or any node lookup.
    /// </summary>
    class signxmlverify
    {
        /// <summary>
        /// Compared with the Modulus text after all whitespace is removed, so the constant must be
        /// the same whitespace-free base64 text.
        /// </summary>
        private const string KEYVALUE = "pp4IVNouw/V2Ohm1z6epqrCnf7cwKb5D7MzdX6qlMFt6qwaNaiWWY2p2MHN+9Tx9CazlNkUu6KLPUlRW/QAN5hArp8u5NJzQ7UevfwPU0PV1+avOCW0HO+VBf07cMCd49I9K7fQsiP5oF8pZ42tGDnopVaJ0mrkCsR9yuF7oQyM=";
        TElXMLDOMDocument FXMLDocument = null;


        /// <summary>
        /// Registers the library licence key before the first library object, the DOM document, is
        /// created.
        /// </summary>
        public signxmlverify()
        {
            SBUtils.__Global.SetLicenseKey("YOUR_SECUREBLACKBOX_LICENSE_KEY");
            FXMLDocument = new TElXMLDOMDocument();
        }

        /// <summary>
        /// Returns 0 when every check passes and 1 otherwise. hibakod is 0 on success; on failure
        /// it is 1 for a missing file, 2 for a wrong key, 3 for a load, structure or signature
        /// failure, 4 for a d0 mismatch, or 5 for an expired date. mess is assigned only on
        /// failure.
        /// </summary>
        public short teszt(ref string mess , ref int hibakod)
        {
            // muggs is used with codes 1 and 3, muggs1 with 2 and 4, muggs2 with 5 from the update
            // date, and muggs3 with 5 from the expiry date; the numeric code is appended at the
            // end.
            string muggs = "Ehhez a regisztrációhoz nem található az a kódfájl, amelyik a használat jogosultságát tartalmazza!" + Environment.NewLine +
                           "Kérjük látogasson el honlapunkra, ahol a bejelentkezését követően kérheti ennek e-mailben való elküldését!" + Environment.NewLine +
                           "Bővebb információt a http://www.szoftverhaz.example oldalon talál az aktuális hírek között. Hibakód: ";

            string muggs1 = "Ehhez a regisztrációhoz tartozó kódfájl nem megfelelő!" + Environment.NewLine +
                            "Kérjük látogasson el honlapunkra, ahol a bejelentkezését követően kérheti ennek e-mailben való elküldését!"+ Environment.NewLine +
                            "Bővebb információt a http://www.szoftverhaz.example oldalon talál az aktuális hírek között. Hibakód: ";

            string muggs2 = "Ehhez a regisztrációhoz nincs érvényes szoftverkövetés vagy nem töltötte le a legfrissebb kódfájlt!" + Environment.NewLine +
                            "Kérjük látogasson el honlapunkra, ahol a bejelentkezését követően kérheti ennek e-mailben való elküldését vagy töltse le azt a korábbi verziót," + Environment.NewLine +
                            "amit még jogosult használni! Bővebb információt a http://www.szoftverhaz.example oldalon talál az aktuális hírek között. Hibakód:";

            string muggs3 = "A szoftver érvényességi ideje lejárt! Hibakód: ";

            short jo = 0;
            hibakod = 0;
            // md serves both as the file name stem and as the expected d0 value; xmlletoltes
            // builds the identical name, so both methods look at the same file.
            string md = strproc.Md5AddSecret("INF" +  prgvar.Cegnyitasbolcegadat.Reg);
            string NEV = prgvar.AbsPath() + md + ".xml";

            if (! File.Exists(NEV))
            {
                hibakod = 1;
                jo = 1;
                mess = muggs + hibakod.ToString();
            }

            if (jo == 0)
            {
                if (!LoadXML(NEV))
                {
                    hibakod = 3;
                    jo = 1;
                    mess = muggs + hibakod.ToString();
                }
            }

            if (jo == 0)
            {
                // Takes the text child of Modulus inside the signature's KeyInfo; whitespace is
                // stripped below so line breaks inside the base64 text do not affect the
                // comparison.
                TElXMLDOMNode xml = FXMLDocument.FirstChild.FindNode("KeyInfo").FindNode("KeyValue").FindNode("RSAKeyValue").FindNode("Modulus").FirstChild;

                // is object is true for any non-null node; a missing text child is reported as
                // code 3.
                if (xml is object)
                {
                    string tts = xml.OuterXML;
                    tts = Regex.Replace(tts, @"\s", "");

                    if (tts != KEYVALUE)
                    {
                        hibakod = 2;
                        jo = 1;
                        mess = muggs1 + hibakod.ToString();
                    }
                }
                else
                {
                    hibakod = 3;
                    jo = 1;
                    mess = muggs + hibakod.ToString();
                }
            }

            if (jo == 0)
            {
                // Runs only after the modulus matched, so a file signed with a different key fails
                // with code 2 and never reaches signature validation.
                if (!Verify())
                {
                    hibakod = 3;
                    jo = 1;
                    mess = muggs + hibakod.ToString();
                }
            }

            if (jo == 0)
            {
                // d0 must equal md, which ties the signed file to the current registration code; a
                // mismatch gives code 4.
                TElXMLDOMNode xml = FXMLDocument.FirstChild.FindNode("Object").FindNode("a1").FindNode("a2").FindNode("d0").FirstChild;

                if (xml is object)
                {
                    string tts = xml.OuterXML;
                    tts = Regex.Replace(tts, @"\s", "");

                    if (tts != md)
                    {
                        //A licenszszám az XML fájlban lévő számmal nem egyezik meg!
                        hibakod = 4;
                        jo = 1;
                        mess = muggs1 + hibakod.ToString();
                    }
                }
                else
                {
                    hibakod = 3;
                    jo = 1;
                    mess = muggs + hibakod.ToString();
                }
            }


            if (jo == 0)
            {
                TElXMLDOMNode xml = FXMLDocument.FirstChild.FindNode("Object").FindNode("a1").FindNode("a2").FindNode("d1").FirstChild;

                if (xml is object)
                {
                    string tts = xml.OuterXML;
                    tts = Regex.Replace(tts, @"\s", "");

                    // d1 is stored as the product identifier without any check.
                    prgvar.Termekazonosito = tts;                    
                }
                else
                {
                    hibakod = 3;
                    jo = 1;
                    mess = muggs + hibakod.ToString();
                }
            }

            if (jo == 0)
            {
                TElXMLDOMNode xml = FXMLDocument.FirstChild.FindNode("Object").FindNode("a1").FindNode("a2").FindNode("d2").FirstChild;

                if (xml is object)
                {
                    string tts = xml.OuterXML;
                    tts = Regex.Replace(tts, @"\s", "");

                    // Convert.ToDateTime parses with the current culture. If the parsed update
                    // date is earlier than prgvar.verdate, the check fails with code 5 and the
                    // muggs2 text; for example, an update date one day before verdate fails.
                    prgvar.Updatedate = Convert.ToDateTime(tts);

                    // lejárt update
                    if (prgvar.Updatedate < prgvar.verdate)
                    {
                        //A szoftver értékesítésének lejárt az érvényességi ideje!
                        hibakod = 5;
                        jo = 1;
                        mess = muggs2 + hibakod.ToString();
                    }
                }
                else
                {
                    hibakod = 3;
                    jo = 1;
                    mess = muggs + hibakod.ToString();
                }
            }


            if (jo == 0)
            {
                TElXMLDOMNode xml = FXMLDocument.FirstChild.FindNode("Object").FindNode("a1").FindNode("a2").FindNode("d3").FirstChild;

                if (xml is object)
                {
                    string tts = xml.OuterXML;
                    tts = Regex.Replace(tts, @"\s", "");

                    // Supportdate is only stored; no comparison is made here.
                    prgvar.Supportdate = Convert.ToDateTime(tts);
                }
                else
                {
                    hibakod = 3;
                    jo = 1;
                    mess = muggs + hibakod.ToString();
                }
            }


            if (jo == 0)
            {
                TElXMLDOMNode xml = FXMLDocument.FirstChild.FindNode("Object").FindNode("a1").FindNode("a2").FindNode("d4").FirstChild;

                if (xml is object)
                {
                    string tts = xml.OuterXML;
                    tts = Regex.Replace(tts, @"\s", "");

                    prgvar.Lejaratdate = Convert.ToDateTime(tts);

                    // The comparison uses DateTime.Now, time of day included, so a file expiring
                    // today at midnight fails for the whole of that day.
                    if (prgvar.Lejaratdate < DateTime.Now)
                    {
                        hibakod = 5;
                        jo = 1;
                        mess = muggs3 + hibakod.ToString();
                    }
                }
                else
                {
                    hibakod = 3;
                    jo = 1;
                    mess = muggs + hibakod.ToString();
                }
            }

            if (jo == 0)
            {
                // d6 is optional: any exception while looking it up sets Guidk to empty without
                // failing teszt, and a missing text child leaves Guidk unchanged.
                try
                {
                    TElXMLDOMNode xml = FXMLDocument.FirstChild.FindNode("Object").FindNode("a1").FindNode("a2").FindNode("d6").FirstChild;

                    if (xml is object)
                    {
                        string tts = xml.OuterXML;
                        tts = Regex.Replace(tts, @"\s", "");

                        prgvar.Guidk = tts;
                    }
                }
                catch
                {
                    prgvar.Guidk = string.Empty;
                }
            }


            // Reaching this point with jo at 0 means all mandatory nodes were present and all
            // checks passed.
            return jo;
        }

        /// <summary>
        /// Loads the file into FXMLDocument as ISO-8859-2 text. Any exception, whether from opening
        /// or from parsing, becomes false. The finally block closes the stream on both paths.
        /// </summary>
        private bool LoadXML(string edXMLFile)
        {
            FileStream stm = null;
            try
            {
                stm = new FileStream(edXMLFile, FileMode.Open, FileAccess.Read);
                FXMLDocument.LoadFromStream(stm, "ISO-8859-2", true);
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (stm != null)
                    stm.Close();
            }
        }

        /// <summary>
        /// Finds the Signature element, loads it into a TElXMLVerifier with a XAdES processor
        /// attached, resolves unresolved references against FXMLDocument, then requires both the
        /// signature value and the reference digests to validate. Any failure returns false, and
        /// the verifier objects are disposed in every case.
        /// </summary>
        private bool Verify()
        {
            TElXMLVerifier v;
            TElXAdESVerifier p;
            TElXMLKeyInfoX509Data keyInfoData = null;
            TElXMLKeyInfoPGPData pgpKeyInfoData = null;
            TElXMLDOMNode Node, ParentNode;

            DateTime ValidateTime = DateTime.Now;

            Node = FXMLDocument;
            ParentNode = Node;
            // Determine the document node
            while (((( Node is TElXMLDOMElement) && (Node != null)) && (((TElXMLDOMElement) (TElXMLDOMNode)Node).LocalName != "Signature")) && (ParentNode.ParentNode != null))
                ParentNode = ParentNode.ParentNode;

            if (!(ParentNode is TElXMLDOMDocument))
                Node = ParentNode;

            // For a document node, the search below starts from its root element; otherwise it
            // starts from the node itself.
            if (Node is TElXMLDOMDocument)
                ParentNode = ((TElXMLDOMDocument) Node).DocumentElement;
            else
                ParentNode = Node;

            // Try finding a signature either in the document node or in the document element
            if (!(((ParentNode is TElXMLDOMElement) && (Node != null)) && ((((TElXMLDOMElement)ParentNode).LocalName == "Signature" || 
                                                                     (SBXMLUtils.__Global.FindElementByName((TElXMLDOMElement)ParentNode, "Signature", "http://www.w3.org/2000/09/xmldsig#") != null)))))
            {
                return false;
            }


            v = new TElXMLVerifier();
            p = new TElXAdESVerifier();

            v.XAdESProcessor = p;

            try
            {
                try
                {
                    // A malformed signature that cannot be loaded returns false; the finally block
                    // below still disposes both verifiers.
                    v.Load((TElXMLDOMElement)ParentNode);
                }
                catch
                {
                    return false;
                }

                // References that the loader left without a target are resolved by hand. An empty
                // URI points at the whole document element, and a local URI is looked up by its
                // Id. A failed lookup is swallowed and leaves URINode null.
                for (int i = 0; i < v.References.Count; i++)
                {
                    TElXMLReference rf = v.References.get_Reference(i);
                    if (rf.URINode == null)
                    {
                        if (rf.URI == "")
                            rf.URINode = FXMLDocument.DocumentElement;
                        else
                        {
                            try
                            {
                                string Id = SBXMLUtils.__Global.ExtractIdFromLocalURI(rf.URI);
                                if (Id != "")
                                    rf.URINode = SBXMLUtils.__Global.FindElementById(FXMLDocument.DocumentElement, Id);
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                // ValidateSignature checks the signature value over SignedInfo, and
                // ValidateReference then checks the digests of the referenced nodes; both must
                // pass.
                if (!v.ValidateSignature())
                {
                    return false;
                }

                if (!v.ValidateReference(null))
                    return false;
            }
            finally
            {
                v.Dispose();
                p.Dispose();

                if (keyInfoData != null)
                    keyInfoData.Dispose();

                if (pgpKeyInfoData != null)
                    ((TElXMLKeyInfoData)pgpKeyInfoData).Dispose();
            }

            return true;
        }


        /// <summary>
        /// Fetches the registration file, without checking it, in two cases. If the file is
        /// missing, it downloads with a null date. Otherwise it loads the file and downloads again,
        /// passing the stored update date, when that date is 15 days or fewer away or already past.
        /// Nothing happens if loading fails or d2 has no text.
        /// </summary>
        public void xmlletoltes()
        {
            berdataprovider be = new berdataprovider();
            
            short fut = 0 ;
            TElXMLDOMNode xml;

            string md = strproc.Md5AddSecret("INF" +  prgvar.Cegnyitasbolcegadat.Reg);
            string NEV = prgvar.AbsPath() + md + ".xml"; 

            //Ha nem létezik az xml akkor letöltjük
            if (!File.Exists(NEV))
            {
                //Letöltés
                string param = prgvar.AbsPath();
                // param carries the target folder and is passed by ref, so the service may change
                // it; the null date marks that no local file exists.
                be.FileDownLoadService(0, 0, ref param, null);
                fut = 1;
            }

            //Meglévő xml
            if (fut == 0)
            {
                if (LoadXML(NEV))
                {
                    xml = FXMLDocument.FirstChild.FindNode("Object").FindNode("a1").FindNode("a2").FindNode("d2").FirstChild;

                    if (xml is object)
                    {
                        string tts = xml.OuterXML;
                        tts = Regex.Replace(tts, @"\s", "");

                        prgvar.Updatedate = Convert.ToDateTime(tts);

                        // TimeSpan.Days truncates toward zero. Example: 15 days and 23 hours ahead
                        // gives 15, so a download runs; 16 days ahead gives 16 and it is skipped;
                        // a past date gives a negative number and always downloads.
                        if ((prgvar.Updatedate - DateTime.Today).Days <= 15)
                        {
                            string param = prgvar.AbsPath();
                            be.FileDownLoadService(0, 0, ref param, prgvar.Updatedate);
                        }
                    }
                }
            }
        }

    }

}
