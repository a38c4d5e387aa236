/*
 * Reads and writes key/value settings stored as add elements with key and value attributes. The
 * parameterless constructor works on a workstation file in the local application data folder,
 * creating it with default entries and folders when it is missing. The Munkaallomas_ methods
 * reload that file on every call. The string constructor instead parses settings XML into param,
 * which ParamModi, Paramread and GetParamString change and return in memory without touching disk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace berdotnet.tools
{

    class xml_parameterek
    {
        private string mxml = "berdotnetpar.xml";
        /// <summary>
        /// Ends in a backslash because file paths are built by plain concatenation with mxml.
        /// </summary>
        private string mxml_path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\dalleren\\berdotnet\\";

        private string lista_path = prgvar.AbsPath() + "LISTAK\\";
        private string save_path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\dalleren\\berdotnet\\mentesek\\";

        private string anyk_path = prgvar.AbsPath() + "XML\\";
		private	short acrobat_kulso = 0;	//Ha van acrobat akkor "1" ha nincs akkor "0"

        XElement param = null;
        public xml_parameterek()
        {
            // An existing file is left as it is, even if it lacks some default keys; those keys
            // are added later by the read or modify methods.
            if (!File.Exists(mxml_path + mxml))
            {
                // XML file létrehozása, ha nem létezik
                XDocument dkm = new XDocument(
                new XDeclaration("1.0", "utf-8", "yes"),
                  new XElement("appsettings",
                    new XElement("add", new XAttribute("key", "TextBoxColor"), new XAttribute("value", "#FFB6E2FA")),
                    new XElement("add", new XAttribute("key", "TextFontColor"), new XAttribute("value", "#ff000000")),
                    new XElement("add", new XAttribute("key", "ListaDir"), new XAttribute("value", this.lista_path)),
                    new XElement("add", new XAttribute("key", "SaveDir"), new XAttribute("value", this.save_path)),
                    new XElement("add", new XAttribute("key", "LastLoginName"), new XAttribute("value", "Tulajdonos")),
                    new XElement("add", new XAttribute("key", "ANYKDir"), new XAttribute("value", this.anyk_path)),
                    new XElement("add", new XAttribute("key", "Acrobat"), new XAttribute("value", this.acrobat_kulso.ToString()))
                    )
                    );
                // The folder must exist before Save, which fails on a missing directory.
                if (!Directory.Exists(mxml_path)) Directory.CreateDirectory(mxml_path);
                if (!Directory.Exists(this.lista_path)) Directory.CreateDirectory(this.lista_path);
                if (!Directory.Exists(this.save_path)) Directory.CreateDirectory(this.save_path);
                if (!Directory.Exists(this.anyk_path)) Directory.CreateDirectory(this.anyk_path);
                dkm.Save(mxml_path + this.mxml);
            }
        }
        public string Munkaallomas_Paramread(string key)
        {
            string retval = string.Empty;
            // The file is reloaded on every call, so outside edits are seen. A missing or
            // malformed file throws here, because this method has no try/catch.
            XElement projects = XElement.Load(mxml_path + mxml);
            // Matching requires every add element to have a key attribute; one without it makes
            // the query throw a NullReferenceException.
            IEnumerable<XElement> x = from cs in projects.Elements("add")
                                      where cs.Attribute("key").Value == key
                                      select cs;
            if (x.Count() > 0)
            {
                // With duplicate keys the loop keeps overwriting retval, so the value of the last
                // matching element is returned.
                foreach (XElement tr in x)
                {
                    retval = tr.Attribute("value").Value;
                }
            }
            else
            {
                XElement kk = new XElement("add",
                    new XAttribute("key", key),
                    new XAttribute("value", "")
                    );
                projects.Add(kk);
            }


            // An unknown key returns String.Empty, so callers cannot tell a missing key from one
            // stored with an empty value.
            return retval;
        }
        public string Munkaallomas_Paramread(string key, string DefValue)
        {
            string retval = string.Empty;
            XElement projects = XElement.Load(mxml_path + mxml);
            IEnumerable<XElement> x = from cs in projects.Elements("add")
                                      where cs.Attribute("key").Value == key
                                      select cs;
            if (x.Count() > 0)
            {
                foreach (XElement tr in x)
                {
                    retval = tr.Attribute("value").Value;
                }
            }
            else
            {
                // A missing key is stored with DefValue and saved at once. Example: key Zoom is
                // absent and the default is 1, so 1 is saved and returned; a later call with
                // default 2 still returns 1.
                XElement kk = new XElement("add",
                    new XAttribute("key", key),
                    new XAttribute("value", DefValue)
                    );
                projects.Add(kk);
                retval = DefValue;
                projects.Save(mxml_path + mxml);
            }

            return retval;
        }

        public bool Munkaallomas_ParamModi(string key, string value)
        {
            bool _ret_Value = false;
            // Any failure while loading, querying or saving is caught and reported only as a false
            // return.
            try
            {
                XElement projects = XElement.Load(mxml_path + mxml);
                IEnumerable<XElement> x = from cs in projects.Elements("add")
                                          where cs.Attribute("key").Value == key
                                          select cs;
                if (x.Count() > 0)
                {
                    foreach (XElement tr in x)
                    {
                        // Every element with this key is updated, so duplicates stay in step.
                        tr.Attribute("value").Value = value;
                    }
                }
                else
                {
                    XElement kk = new XElement("add",
                        new XAttribute("key", key),
                        new XAttribute("value", value)
                        );
                    // Unknown keys are appended, so this call also works as an insert.
                    projects.Add(kk);
                }
                projects.Save(mxml_path + mxml);
                _ret_Value = true;
            }
            catch
            {
                _ret_Value = false;
            }

            return _ret_Value;
        }
        public bool Munkaallomas_ParamModi(Hashtable sets)
        {
            bool _ret_Value = false;
            try
            {
                XElement projects = XElement.Load(mxml_path + mxml);
                // All entries are applied to one loaded copy, which is saved once at the end. If
                // any entry throws, nothing is saved and false is returned.
                foreach (DictionaryEntry item in sets)
                {
                    IEnumerable<XElement> x = from cs in projects.Elements("add")
                                              where cs.Attribute("key").Value == item.Key.ToString()
                                              select cs;
                    if (x.Count() > 0)
                    {
                        foreach (XElement tr in x)
                        {
                            tr.Attribute("value").Value = item.Value.ToString();
                        }
                    }
                    else
                    {
                        XElement kk = new XElement("add",
                            new XAttribute("key", item.Key.ToString()),
                            new XAttribute("value", item.Value.ToString())
                            );
                        projects.Add(kk);
                    }
                }
                projects.Save(mxml_path + mxml);
                _ret_Value = true;
            }
            catch
            {
                _ret_Value = false;
            }
            return _ret_Value;
        }

        public xml_parameterek(string parxml)
        {
            StringReader strm = new StringReader(parxml);
            XmlTextReader reader = new XmlTextReader(strm);
            // With no resolver, external resources referenced by the XML are not fetched.
            // Malformed input makes the constructor throw.
            reader.XmlResolver = null;
            this.param = XElement.Load(reader);
        }


        public bool ParamModi(Hashtable sets)
        {
            bool _ret_Value = false;
            try
            {
				// Uses the same matching and insert rules as Munkaallomas_ParamModi(Hashtable),
				// but on param in memory. Entries applied before a failing one stay changed. After
				// the parameterless constructor param is null, so this returns false.
				foreach (DictionaryEntry item in sets)
                {
                    IEnumerable<XElement> x = from cs in param.Elements("add")
                                              where cs.Attribute("key").Value == item.Key.ToString()
                                              select cs;
                    if (x.Count() > 0)
                    {
                        foreach (XElement tr in x)
                        {
                            tr.Attribute("value").Value = item.Value.ToString();
                        }
                    }
                    else
                    {
                        XElement kk = new XElement("add",
                            new XAttribute("key", item.Key.ToString()),
                            new XAttribute("value", item.Value.ToString())
                            );
                        param.Add(kk);
                    }
                }
                _ret_Value = true;
            }
            catch
            {
                _ret_Value = false;
            }
            return _ret_Value;
        }
        public string Paramread(string key, string DefValue)
        {
            string retval = string.Empty;
            IEnumerable<XElement> x = from cs in param.Elements("add")
                                      where cs.Attribute("key").Value == key
                                      select cs;
            if (x.Count() > 0)
            {
                foreach (XElement tr in x)
                {
                    retval = tr.Attribute("value").Value;
                }
            }
            else
            {
                // The added element stays in param, so a later GetParamString includes this
                // default.
                XElement kk = new XElement("add",
                    new XAttribute("key", key),
                    new XAttribute("value", DefValue)
                    );
                param.Add(kk);
                retval = DefValue;
            }

            return retval;
        }
        /// <summary>
        /// Returns the in-memory settings as XML text, including changes from ParamModi and
        /// defaults added by Paramread; nothing is written to disk.
        /// </summary>
        public string GetParamString()
        {
            // XElement.ToString returns the markup, attribute values included.
            return param.ToString();

        }

    }
}
