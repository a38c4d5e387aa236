/*
 * Edits an EditableEBEllatasRecord through data binding and writes it out as an XML form file at a
 * path picked in a save dialog. The control is its own DataContext, exposes the record as EBEllat,
 * and counts binding validation errors to expose Tarolhat. kijelolButton_Click and
 * dolgalkkijel_Closed copy the DolgKod and DolgAlkId keys of a picked entry into the record, and
 * the generators later use those keys for their lookups. FeladButton_Click first writes the
 * record's details into the Dolgozo extra-data XML through berdataprovider. It then calls Felad or
 * FeladFoly, each of which reads Dolgozo, Dolgalk, Bceg and address data from the same provider
 * and builds the whole document in memory before saving it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Controls;
using System.Xml;
using System.Windows;
using System.Windows.Documents;
using Microsoft.Win32;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_ebigenyel_uj.xaml
    /// </summary>
    public partial class wind_ebigenyel_uj : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised with the names "EBEllat" and "Tarolhat" so bindings on this control re-read those
        /// properties. It is checked for null before each raise because a field-like event with no
        /// handlers is null.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The constructor supplies this data access object. Every database read and the extra-data
        /// write in this class go through it, and the same instance is handed to the record and to
        /// the selection popup.
        /// </summary>
        private berdataprovider dbclient = null;
        /// <summary>
        /// Net number of binding validation errors currently present in the control: each Added
        /// action increments it and every other action decrements it. Tarolhat is true only while
        /// it is zero.
        /// </summary>
        int m_ErrorCount = 0;
        /// <summary>
        /// Backing field for EBEllat. FeladButton_Click, Felad and FeladFoly read it directly,
        /// while some field cases read the EBEllat property instead; both refer to the same object.
        /// </summary>
        EditableEBEllatasRecord m_EBEllat;

        /// <summary>
        /// Stores the provider before creating the record, because the new EditableEBEllatasRecord
        /// is constructed with that same instance; swapping these two steps would hand it null.
        /// </summary>
        public wind_ebigenyel_uj(berdataprovider DBClient)
        {
            InitializeComponent();

            // Binding against the control itself lets XAML paths such as EBEllat.* and Tarolhat
            // resolve to the properties of this class.
            this.DataContext = this;
            dbclient = DBClient;
            m_EBEllat = new EditableEBEllatasRecord(dbclient);
        }

        /// <summary>
        /// Replacing the record raises PropertyChanged so every binding re-reads the new object.
        /// </summary>
        public EditableEBEllatasRecord EBEllat
        {
            get { return this.m_EBEllat; }
            set
            {
                // Assigning the same reference is ignored and raises nothing. Assigning a
                // different record, null included, stores it and raises the notification once.
                if (m_EBEllat == value) return;
                m_EBEllat = value;
                if(PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("EBEllat"));
            }
        }


        /// <summary>
        /// Handler for the validation error event of bound controls. Example: two fields become
        /// invalid, so the count is 2; one is corrected, so the count is 1, and Tarolhat stays
        /// false until the second is corrected as well. Tarolhat is announced after every event,
        /// even when its value does not flip.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
            else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// Computed from m_ErrorCount and has no field of its own, so its bindings refresh only
        /// when Validation_Error raises the notification for it.
        /// </summary>
        public bool Tarolhat
        {
            get { return m_ErrorCount == 0;  }
        }

        /// <summary>
        /// Builds a proposed file name, asks where to save, stores the record's details in the
        /// Dolgozo extra data, and then writes the XML with the generator that matches
        /// Igenybejelentes. If the dialog is not confirmed, nothing is stored or written.
        /// </summary>
        private void FeladButton_Click(object sender, RoutedEventArgs e)
        {

            string elsofile = string.Empty;
            // The same Igenybejelentes flag later selects Felad or FeladFoly, so the file name
            // prefix always matches the kind of form that is written.
            if(m_EBEllat.Igenybejelentes)
            {
                elsofile = "data_igeny_";
            }
            else
            {
                elsofile = "data_foly_";
            }
            // The proposed path is EBDir plus the prefix, the Bceg name and DolgNev (each passed
            // through strproc.CegNevToXmlNev and joined by underscores), and each non-null
            // KeresokeptelensegTol/Ig date as yyyyMMdd. Example: prefix data_igeny_, converted
            // names A and B, and dates 2024-03-01 and 2024-03-31 give EBDir +
            // "data_igeny_A_B_20240301_20240331.xml". With both dates null the result is EBDir +
            // "data_igeny_A_B.xml". EBDir is concatenated directly, so any trailing separator must
            // already be part of it.
            string XmlFileName = prgvar.EBDir + elsofile + strproc.CegNevToXmlNev(prgvar.Cegnyitasbolcegadat.Nev) + "_" + strproc.CegNevToXmlNev(EBEllat.DolgNev) +
                                ((EBEllat.KeresokeptelensegTol == null) ? "" : "_" + EBEllat.KeresokeptelensegTol.Value.ToString("yyyyMMdd")) +
                                ((EBEllat.KeresokeptelensegIg == null) ? "" : "_" + EBEllat.KeresokeptelensegIg.Value.ToString("yyyyMMdd")) +
                                ".xml";

            // The dialog starts in EBDir, is given the full proposed path as its file name, and
            // lists only .xml files.
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.InitialDirectory = prgvar.EBDir;
            dlg.FileName = XmlFileName;
            dlg.Filter = "XML Files (*.xml)|*.xml;";

            bool? dialogres = dlg.ShowDialog();

            // ShowDialog returns a nullable bool. Only an explicit true continues, so both false
            // and null leave the database and the disk untouched.
            if (dialogres == true)
            {
                // The path the user finally chose replaces the proposed one, and it is the path
                // both generators save to.
                XmlFileName = dlg.FileName;

                string errmess = string.Empty;
                bool succ = false;

                // The Dolgozo record is loaded by DolgKod and its dolg_egyeb XML is parsed into
                // dolgegyebtipus, so that only the EBIgenyles part is set here.
                Dolgozo dolg = dbclient.GetDolgozo(m_EBEllat.DolgKod);
                dolgegyebtipus elreg = dbclient.DolgEgyedAdatXmlbol(dolg.dolg_egyeb);
                // A new EBIgenyles object is built from the record's IgenyeltEllatas,
                // UgyAzonosito, KeresokeptelensegKezd, KormanyHivatal, the Tol/Ig dates and
                // KeresoKeptelensegKod.
                elreg.EBIgenyles = new ebigenylestipus { IgenyeltEllatas = m_EBEllat.IgenyeltEllatas, UgyiratSzam = m_EBEllat.UgyAzonosito, KezdoDatum = m_EBEllat.KeresokeptelensegKezd,
                                                         KormanyHivatal = m_EBEllat.KormanyHivatal,                                          
                                                         KerkeptelenTol = m_EBEllat.KeresokeptelensegTol,
                                                         KerkeptelenIg = m_EBEllat.KeresokeptelensegIg,
                                                         KerkeptelenKod = m_EBEllat.KeresoKeptelensegKod
                };
                // The updated extra data is serialized and written to the database before the XML
                // is generated. The record's details are therefore stored even when generation
                // later fails.
                dolg.dolg_egyeb = dbclient.DolgEgyebAdatXmlbe(elreg);
                dbclient.DolgEgyebAdatCserel(dolg.dolg_kod, dolg.dolg_egyeb, ref errmess);

                // Felad writes the EB_IGBEJ_01 form and FeladFoly the EB_FOLYKK_01 form. Both
                // report failure through their return value and message instead of throwing.
                if (m_EBEllat.Igenybejelentes)
                {
                    succ = Felad(XmlFileName, out errmess);
                }
                else
                {
                    succ = FeladFoly(XmlFileName, out errmess);
                }
                      

                // Shows the generator's message on failure or a confirmation on success. In either
                // case the control stays open and the record is unchanged.
                if (!succ)
                {
                    MessageBox.Show("Hiba történt az xml létrehozása közben!" + Environment.NewLine + errmess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    MessageBox.Show("Az xml létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                }
           

            }
        }

        /// <summary>
        /// Writes the EB_IGBEJ_01 form to XmlName and returns true; if any exception is caught it
        /// returns false and puts the message in _errormess. The document has two fixed header
        /// blocks, a chapter ELOLAP_2 with Bceg, _EV_ and _Ker_ fields, and a chapter KERELEM_1
        /// whose content depends on JogviszonyTipus, IgenyeltEllatas, BankiUtalas and the record's
        /// dates. Each field is a data element holding an identifier and a value. Depending on the
        /// case, a field is written with a value, written with an empty value, or left out
        /// entirely.
        /// </summary>
        private bool Felad(string XmlName, out string _errormess)
        {
            bool retval = true;
            _errormess = string.Empty;

            try
            {
                // The whole document is built in memory and saved only at the end, so an exception
                // anywhere before doc.Save leaves no file written by this method.
                XmlDocument doc = new XmlDocument();

                // Create the XML Declaration, and append it to XML document
                XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                doc.AppendChild(dec);


                // Root element of the form, carrying the XML Schema instance, XML Schema and
                // default namespace declarations as plain attributes.
                XmlElement form = doc.CreateElement("form");
                form.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                form.SetAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
                form.SetAttribute("xmlns", "http://iform-html.kdiv.hu/schemas/form");


                // A single keys/element entry with a fixed name and value. FeladFoly repeats the
                // same block unchanged.
                XmlElement keys = doc.CreateElement("keys");
                XmlElement keyelement = doc.CreateElement("element");
                XmlElement keyname = doc.CreateElement("name");
                keyname.InnerText = "iformVersion";
                XmlElement keyvalue = doc.CreateElement("value");
                keyvalue.InnerText = "1.19.1";

                keyelement.AppendChild(keyname);
                keyelement.AppendChild(keyvalue);

                keys.AppendChild(keyelement);
                form.AppendChild(keys);


                // The templateKeys ID is the one header value that differs between the two
                // generators: EB_IGBEJ_01 here and EB_FOLYKK_01 in FeladFoly.
                XmlElement templateKeys = doc.CreateElement("templateKeys");
                XmlElement tkeyelement = doc.CreateElement("element");
                XmlElement tkeyname = doc.CreateElement("name");
                tkeyname.InnerText = "ID";
                XmlElement tkeyvalue = doc.CreateElement("value");
                tkeyvalue.InnerText = "EB_IGBEJ_01";

                tkeyelement.AppendChild(tkeyname);
                tkeyelement.AppendChild(tkeyvalue);

                templateKeys.AppendChild(tkeyelement);
                form.AppendChild(templateKeys);


                // First chapter. Its identifier and order are appended before any data, so they
                // stay at the top of the chapter.
                XmlElement chapter1 = doc.CreateElement("chapter");
                XmlElement id1 = doc.CreateElement("identifier");
                id1.InnerText = "ELOLAP_2";

                XmlElement chapter1order = doc.CreateElement("order");
                chapter1order.InnerText = "1";

                chapter1.AppendChild(id1);
                chapter1.AppendChild(chapter1order);

                // Elolap
                string[] elolap1 = new string[54] { "Xml_Feltolt","SingleT_Folg_Nev_K1", "SingleT_Folg_Adoszam_K1", "Smart_Fogl_cim_orszag",
                                        "Smart_Fogl_cim_IR_szam", "Smart_Fogl_cim_Telepules", "SingleT_Fogl_cim_KozT_Neve",
                                        "Smart_Fogl_cim_KozT_Jellege", "SingleT_Fogl_cim_Hazszam", "SingleT_Fogl_cim_Epulet",
                                        "SingleT_Fogl_cim_Lepcsohaz", "SingleT_Folg_cim_Emelet", "SingleT_Folg_cim_Ajto", "DropDown_Kerelem_Benyujt",
                                        "SingleT_EV_TAJ", "SingleT_EV_Vis_Titulus", "SingleT_EV_Vis_CsaladiNev", "SingleT_EV_Vis_UtoNev", "SingleT_EV_Vis_UtoNev2",
                                        "SingleT_EV_Szul_CsaladiNev", "SingleT_EV_Szul_UtoNev","SingleT_EV_Szul_UtoNev2","SingleT_EV_Anyja_Csaladinev",
                                        "SingleT_EV_Anyja_UtoNev", "SingleT_EV_Anyja_UtoNev2","SingleT_EV_Szulhely_Telepules", "Date_EV_Szul_Ido",
                                        "SingleT_KER_TAJ", "SingleT_Ker_Vis_Titulus", "SingleT_Ker_Vis_CsaladiNev", "SingleT_Ker_Vis_UtoNev", "SingleT_Ker_Vis_UtoNev2",
                                      "SingleT_Ker_Szul_CsaladiNev", "SingleT_Ker_Szul_UtoNev","SingleT_Ker_Szul_UtoNev2","SingleT_Ker_Anyja_Csaladinev",
                                      "SingleT_Ker_Anyja_UtoNev", "SingleT_Ker_Anyja_UtoNev2","SingleT_Ker_Szulhely_Telepules", "Date_Ker_Szul_Ido","SingleT_Bekuldo_AdoazonositoJel",
                                      "Smart_Ker_Allando_Lakcim_orszag", "Smart_Ker_Allando_Lakcim_IR_szam", "Smart_Ker_Allando_Lakcim_Telepules", "SingleT_Ker_Allando_Lakcim_KozT_Neve",
                                        "Smart_Ker_Allando_Lakcim_KozT_Jellege", "SingleT_Ker_Allando_Lakcim_Hazszam", "SingleT_Ker_Allando_Lakcim_Epulet",
                                        "SingleT_Ker_Allando_Lakcim_Lepcsohaz", "SingleT_Ker_Allando_Lakcim_Emelet", "SingleT_Ker_Allando_Lakcim_Ajto",
                                        "SingleT_Ker_Telefon", "SingleT_Ker_Email_Cim","DropDown_Kapcstart_Mod"
                                    };


                // The Dolgozo record is loaded by DolgKod, with its lakcim XML parsed into cim,
                // and the Dolgalk record is loaded by DolgAlkId. Both chapters reuse these
                // objects.
                Dolgozo dolg = dbclient.GetDolgozo(m_EBEllat.DolgKod);
                cimtipus cim = dbclient.CimXmlbol(dolg.lakcim);

                Dolgalk dolgalk = dbclient.GetDolgAlk(m_EBEllat.DolgAlkId);

                // The Bceg data and its ceg_telephely address are read once. vezvallako is looked
                // up for today's date only when ceg_adojel is non-blank; otherwise it stays null,
                // and the _EV_ cases below write empty values or drop the field.
                Bceg fogialk = dbclient.GetBcegAdatForList();
                Dolgozo vezvallako = null;
                if(!string.IsNullOrWhiteSpace(fogialk.ceg_adojel))
                {
                    vezvallako = dbclient.GetVallakozoDolgAdat(DateTime.Today, DateTime.Today, fogialk.ceg_adojel);
                }               
                cimtipus fogialkcim = dbclient.CimXmlbol(fogialk.ceg_telephely);

                // The Hozzat record is loaded only when GyerekAzon is set. Only the Gyermek blocks
                // of chapter two use it, and they are skipped while it is null.
                Hozzat hozzat = null;
                if (m_EBEllat.GyerekAzon != null)
                {
                    hozzat = dbclient.GetHozzatbyAzon(m_EBEllat.GyerekAzon);
                }




                // Fields are emitted in array order, so the array fixes the order of data elements
                // in the chapter.
                foreach (string elem in elolap1)
                {
                    // When KerelmezoTipus is Dolgozo, every identifier containing _EV_ is skipped
                    // entirely, which removes the whole SingleT_EV_* and Date_EV_* group. The
                    // Dolgozo data still goes out through the _Ker_ fields.
                    if (m_EBEllat.KerelmezoTipus == (short)egyebtipus.EBKerelmezo.Dolgozo && elem.Contains("_EV_"))
                    {
                        continue;
                    }

                    // Elements are created for every name, but they are attached to the chapter
                    // only if writedata is still true after the switch.
                    XmlElement data = doc.CreateElement("data");
                    XmlElement identifier = doc.CreateElement("identifier");
                    identifier.InnerText = elem;
                    XmlElement value = doc.CreateElement("value");

                    string valuetext = string.Empty;
                    // There are two outcomes. writedata false drops the field altogether, while a
                    // case that leaves valuetext unchanged still writes the field with an empty
                    // value.
                    bool writedata = true;

                    switch (elem)
                    {
                        case "Xml_Feltolt":
                            valuetext = "1";
                            break;
                        case "SingleT_Folg_Nev_K1":
                            valuetext = fogialk.ceg_nev;
                            break;
                        // An 11-character ceg_adoszam is split 8-1-2 with hyphens, so 12345678123
                        // becomes 12345678-1-23. An empty value, or one of any other length (a
                        // hyphenated 13-character value included), drops the field.
                        case "SingleT_Folg_Adoszam_K1":
                            if (!String.IsNullOrEmpty(fogialk.ceg_adoszam))
                            {
                                if (fogialk.ceg_adoszam.Length == 11)
                                {
                                    valuetext = fogialk.ceg_adoszam.Substring(0, 8) + "-" + fogialk.ceg_adoszam.Substring(8, 1) + "-" + fogialk.ceg_adoszam.Substring(9, 2);
                                }
                                else writedata = false;
                            }
                            else writedata = false;
                            break;
                        // The country is always the fixed text Magyarország rather than a value
                        // read from the address. The remaining Fogl/Folg address parts come from
                        // the parsed ceg_telephely address.
                        case "Smart_Fogl_cim_orszag":
                            valuetext = "Magyarország";
                            break;
                        case "Smart_Fogl_cim_IR_szam":
                            valuetext = fogialkcim.Irszam;
                            break;

                        case "Smart_Fogl_cim_Telepules":
                            valuetext = fogialkcim.Telepules;
                            break;

                        case "SingleT_Fogl_cim_KozT_Neve":
                            valuetext = fogialkcim.Kozterulet;
                            break;

                        case "Smart_Fogl_cim_KozT_Jellege":
                            valuetext = fogialkcim.KozteruletJelleg;
                            break;

                        case "SingleT_Fogl_cim_Hazszam":
                            valuetext = fogialkcim.Hazszam;
                            break;

                        case "SingleT_Fogl_cim_Epulet":
                            valuetext = fogialkcim.Epulet;
                            break;

                        case "SingleT_Fogl_cim_Lepcsohaz":
                            valuetext = fogialkcim.Lepcsohaz;
                            break;

                        case "SingleT_Folg_cim_Emelet":
                            valuetext = fogialkcim.Emelet;
                            break;

                        case "SingleT_Folg_cim_Ajto":
                            valuetext = fogialkcim.Ajto;
                            break;
                        // KerelmezoTipus is written as its number; it is the same value that
                        // decides the _EV_ skip above.
                        case "DropDown_Kerelem_Benyujt":
                            valuetext = EBEllat.KerelmezoTipus.ToString();
                            break;
                        // Same 3-3-3 grouping as SingleT_KER_TAJ, so 123456789 becomes
                        // 123-456-789. The field is dropped when vezvallako is null, when tajszam
                        // is empty, or when its length is not 9.
                        case "SingleT_EV_TAJ":
                            if (vezvallako != null)
                            {
                                if (!String.IsNullOrEmpty(vezvallako.tajszam))
                                {
                                    if (vezvallako.tajszam.Length == 9)
                                    {
                                        valuetext = vezvallako.tajszam.Substring(0, 3) + "-" + vezvallako.tajszam.Substring(3, 3) + "-" + vezvallako.tajszam.Substring(6, 3);
                                    }
                                    else writedata = false;
                                }
                                else writedata = false;
                            }
                            else writedata = false;
                            break;
                        // These _EV_ name fields assign a value only when vezvallako exists. When
                        // it is null, valuetext stays empty and the field is still written with an
                        // empty value, unlike SingleT_EV_TAJ above, which is dropped.
                        case "SingleT_EV_Vis_Titulus":
                            if (vezvallako != null)
                            {
                                valuetext = vezvallako.titulus;
                            }                            
                            break;
                        case "SingleT_EV_Vis_CsaladiNev":
                            if (vezvallako != null)
                            {
                                valuetext = vezvallako.vezeteknev;
                            }
                            break;
                        case "SingleT_EV_Vis_UtoNev":
                            if (vezvallako != null)
                            {
                                valuetext = vezvallako.utonev1;
                            }
                            break;
                        case "SingleT_EV_Vis_UtoNev2":
                            if (vezvallako != null)
                            {
                                valuetext = vezvallako.utonev2;
                            }
                            break;
                        case "SingleT_EV_Szul_CsaladiNev":
                            if (vezvallako != null)
                            {
                                valuetext = vezvallako.szvezeteknev;
                            }
                            break;
                        case "SingleT_EV_Szul_UtoNev":
                            if (vezvallako != null)
                            {
                                valuetext = vezvallako.szutonev1;
                            }
                            break;
                        case "SingleT_EV_Szul_UtoNev2":
                            if (vezvallako != null)
                            {
                                valuetext = vezvallako.szutonev2;
                            }
                            break;
                        case "SingleT_EV_Anyja_Csaladinev":
                            if (vezvallako != null)
                            {
                                valuetext = vezvallako.avezeteknev;
                            }
                            break;
                        case "SingleT_EV_Anyja_UtoNev":
                            if (vezvallako != null)
                            {
                                valuetext = vezvallako.autonev1;
                            }
                            break;
                        case "SingleT_EV_Anyja_UtoNev2":
                            if (vezvallako != null)
                            {
                                valuetext = vezvallako.autonev2;
                            }
                            break;
                        case "SingleT_EV_Szulhely_Telepules":
                            if (vezvallako != null)
                            {
                                valuetext = vezvallako.szulhely;
                            }
                            break;
                        // Dates use the yyyy-MM-dd pattern throughout the document. A null szuldat
                        // writes an empty value rather than dropping the field.
                        case "Date_EV_Szul_Ido":
                            if (vezvallako != null)
                            {
                                if (vezvallako.szuldat != null)
                                {
                                    valuetext = vezvallako.szuldat.Value.ToString("yyyy-MM-dd");
                                }
                            }
                            break;
                        // The Dolgozo tajszam is grouped 3-3-3 when it is exactly 9 characters
                        // long; otherwise the field is dropped.
                        case "SingleT_KER_TAJ":
                            if (!String.IsNullOrEmpty(dolg.tajszam))
                            {
                                if (dolg.tajszam.Length == 9)
                                {
                                    valuetext = dolg.tajszam.Substring(0, 3) + "-" + dolg.tajszam.Substring(3, 3) + "-" + dolg.tajszam.Substring(6, 3);
                                }
                                else writedata = false;
                            }
                            else writedata = false;
                            break;
                        case "SingleT_Ker_Vis_Titulus":
                            valuetext = dolg.titulus;
                            break;
                        case "SingleT_Ker_Vis_CsaladiNev":
                            valuetext = dolg.vezeteknev;
                            break;
                        case "SingleT_Ker_Vis_UtoNev":
                            valuetext = dolg.utonev1;
                            break;
                        case "SingleT_Ker_Vis_UtoNev2":
                            valuetext = dolg.utonev2;
                            break;
                        case "SingleT_Ker_Szul_CsaladiNev":
                            valuetext = dolg.szvezeteknev;
                            break;
                        case "SingleT_Ker_Szul_UtoNev":
                            valuetext = dolg.szutonev1;
                            break;
                        case "SingleT_Ker_Szul_UtoNev2":
                            valuetext = dolg.szutonev2;
                            break;
                        case "SingleT_Ker_Anyja_Csaladinev":
                            valuetext = dolg.avezeteknev;
                            break;
                        case "SingleT_Ker_Anyja_UtoNev":
                            valuetext = dolg.autonev1;
                            break;
                        case "SingleT_Ker_Anyja_UtoNev2":
                            valuetext = dolg.autonev2;
                            break;
                        case "SingleT_Ker_Szulhely_Telepules":
                            valuetext = dolg.szulhely;
                            break;
                        case "Date_Ker_Szul_Ido":
                            if (dolg.szuldat != null)
                            {
                                valuetext = dolg.szuldat.Value.ToString("yyyy-MM-dd");
                            }
                            break;
                        // The Dolgozo adoszam is written as stored, without the hyphen formatting
                        // applied to ceg_adoszam.
                        case "SingleT_Bekuldo_AdoazonositoJel":
                            valuetext = dolg.adoszam;
                            break;
                        case "Smart_Ker_Allando_Lakcim_orszag":
                            valuetext = "Magyarország";
                            break;
                        // The Allando_Lakcim fields come from the Dolgozo lakcim XML parsed above.
                        // The same cim object also fills the Foly_Cim fields in chapter two.
                        case "Smart_Ker_Allando_Lakcim_IR_szam":
                            valuetext = cim.Irszam;
                            break;

                        case "Smart_Ker_Allando_Lakcim_Telepules":
                            valuetext = cim.Telepules;
                            break;

                        case "SingleT_Ker_Allando_Lakcim_KozT_Neve":
                            valuetext = cim.Kozterulet;
                            break;

                        case "Smart_Ker_Allando_Lakcim_KozT_Jellege":
                            valuetext = cim.KozteruletJelleg;
                            break;

                        case "SingleT_Ker_Allando_Lakcim_Hazszam":
                            valuetext = cim.Hazszam;
                            break;

                        case "SingleT_Ker_Allando_Lakcim_Epulet":
                            valuetext = cim.Epulet;
                            break;

                        case "SingleT_Ker_Allando_Lakcim_Lepcsohaz":
                            valuetext = cim.Lepcsohaz;
                            break;

                        case "SingleT_Ker_Allando_Lakcim_Emelet":
                            valuetext = cim.Emelet;
                            break;

                        case "SingleT_Ker_Allando_Lakcim_Ajto":
                            valuetext = cim.Ajto;
                            break;

                        // Telefon and email are copied from the Dolgozo record as stored, with no
                        // check or formatting.
                        case "SingleT_Ker_Telefon":
                            valuetext = dolg.telefon;
                            break;

                        case "SingleT_Ker_Email_Cim":
                            valuetext = dolg.email;
                            break;
                        case "DropDown_Kapcstart_Mod":
                            valuetext = "1";
                            break;
                    }

                    // Identifier precedes value inside each data element; every field in both
                    // generators uses this pair layout.
                    if (writedata)
                    {
                        value.InnerText = valuetext;

                        data.AppendChild(identifier);
                        data.AppendChild(value);

                        chapter1.AppendChild(data);
                    }
                }
                // The chapter is attached only after it is filled. Appending to form in this order
                // yields keys, templateKeys, then the chapters.
                form.AppendChild(chapter1);

                // Second chapter KERELEM_1. It first receives the fixed list below, then optional
                // parts in this order: the b95Gyes/c10kGyet block, the block for IgenyeltEllatas
                // 11 or 12, the bBaleset block, Nume_Havi_Jov, and the Radio_Jov_Elnem group with
                // its table.
                XmlElement chapter2 = doc.CreateElement("chapter");
                XmlElement id2 = doc.CreateElement("identifier");
                id2.InnerText = "KERELEM_1";

                XmlElement chapter2order = doc.CreateElement("order");
                chapter2order.InnerText = "1";

                chapter2.AppendChild(id2);
                chapter2.AppendChild(chapter2order);

                string[] kerelem1 = new string[21] { "DropDown_Jogv_Tipus","Altalany_Ado_Igen","Altalany_Ado_Nem","Altalany_Ado_TECH",
                                                "DropDown_Igenyelt_Eljaras", "Radio_Ell_Foly_Banksz_Igen", "Radio_Ell_Foly_Banksz_Nem", "Radio_Ell_Foly_Banksz_TECH",
                                                "FizetesiSzamlaszam_maszk",
                                                "Smart_Foly_Cim_Orszag","Smart_Foly_Cim_IR_szam","Smart_Foly_Cim_Telepules","SingleT_Foly_Cim_KozT_Neve",
                                                "Smart_Foly_Cim_KozT_Jellege","SingleT_Foly_Cim_Hazszam","SingleT_Foly_Cim_Epulet",
                                                "SingleT_Foly_Cim_Lepcsohaz","SingleT_Foly_Cim_Emelet","SingleT_Foly_Cim_Ajto",
                                                 "Date_Bizt_Kezd_Idopont","Date_Bizt_Megsz_Idopont"
                    };

                // Same emit-or-drop pattern as the first chapter, except that no identifiers are
                // filtered out by KerelmezoTipus here.
                foreach (string elem in kerelem1)
                {

                    XmlElement data = doc.CreateElement("data");
                    XmlElement identifier = doc.CreateElement("identifier");
                    identifier.InnerText = elem;
                    XmlElement value = doc.CreateElement("value");

                    string valuetext = string.Empty;
                    bool writedata = true;

                    switch (elem)
                    {
                        case "DropDown_Jogv_Tipus":
                            valuetext = m_EBEllat.JogviszonyTipus.ToString(); // megegyezzenek a kódok
                            break;

                        // The three Altalany_Ado_* fields form a group in which exactly one is 1.
                        // For JogviszonyTipus KozossegiAdoszamos or Vallalkozo, _Igen is 1 when
                        // the Dolgalk alk_azon equals "P" and _Nem is 1 otherwise. For any other
                        // JogviszonyTipus only _TECH is 1.
                        case "Altalany_Ado_Igen":
                            if (m_EBEllat.JogviszonyTipus == (short)egyebtipus.EBJogviszonyTipus.KozossegiAdoszamos || 
                                m_EBEllat.JogviszonyTipus == (short)egyebtipus.EBJogviszonyTipus.Vallalkozo)
                            {
                                if (dolgalk.alk_azon == "P")
                                {
                                    valuetext = "1";
                                }
                                else valuetext = "0";
                            }                            
                            else valuetext = "0";
                            break;

                        case "Altalany_Ado_Nem":
                            if (m_EBEllat.JogviszonyTipus == (short)egyebtipus.EBJogviszonyTipus.KozossegiAdoszamos ||
                               m_EBEllat.JogviszonyTipus == (short)egyebtipus.EBJogviszonyTipus.Vallalkozo)
                            {
                                if (dolgalk.alk_azon == "P")
                                {
                                    valuetext = "0";
                                }
                                else valuetext = "1";
                            }
                            else valuetext = "0";
                            break;

                        case "Altalany_Ado_TECH":
                            if (m_EBEllat.JogviszonyTipus == (short)egyebtipus.EBJogviszonyTipus.KozossegiAdoszamos ||
                               m_EBEllat.JogviszonyTipus == (short)egyebtipus.EBJogviszonyTipus.Vallalkozo)
                            {
                                valuetext = "0";
                            }
                            else valuetext = "1";
                            break;

                        // IgenyeltEllatas is written as its number; the same value selects the
                        // optional blocks further down.
                        case "DropDown_Igenyelt_Eljaras":
                            valuetext = m_EBEllat.IgenyeltEllatas.ToString();
                            break;
                        // The Banksz pair follows BankiUtalas, and _TECH is always 0, so exactly
                        // one of the three fields is 1.
                        case "Radio_Ell_Foly_Banksz_Igen":
                            if (m_EBEllat.BankiUtalas)
                            {
                                valuetext = "1";
                            }
                            else valuetext = "0";
                            break;
                        case "Radio_Ell_Foly_Banksz_Nem":
                            if (m_EBEllat.BankiUtalas)
                            {
                                valuetext = "0";
                            }
                            else valuetext = "1";
                            break;
                        case "Radio_Ell_Foly_Banksz_TECH":
                            valuetext = "0";
                            break;

                        // bankszam is written only when BankiUtalas is set and the Dolgozo
                        // bankszam is non-blank. The Foly_Cim fields below are written only when
                        // BankiUtalas is clear, so the chapter never carries both.
                        case "FizetesiSzamlaszam_maszk":                            
                            if (m_EBEllat.BankiUtalas)
                            {
                                if (!string.IsNullOrWhiteSpace(dolg.bankszam))
                                {
                                    // Padding with 24 spaces keeps the three Substring calls in
                                    // range for any length. Characters 0-7, 9-16 and 18-25 are
                                    // taken and those at indexes 8 and 17 are skipped. So
                                    // 12345678-12345678-12345678 comes back unchanged, and
                                    // 12345678-12345678 becomes 12345678-12345678- followed by
                                    // eight spaces.
                                    string bankszam = dolg.bankszam + new string(' ', 24);
                                    valuetext = bankszam.Substring(0, 8) + "-" + bankszam.Substring(9, 8) + "-" + bankszam.Substring(18, 8);
                                }
                                else writedata = false;
                            }
                            else writedata = false;
                            break;

                        // The Foly_Cim fields repeat the Allando_Lakcim values from cim with the
                        // fixed country text, and every one of them is dropped whenever
                        // BankiUtalas is set.
                        case "Smart_Foly_Cim_Orszag":
                            if(EBEllat.BankiUtalas)
                            {
                                writedata = false;
                            }
                            else valuetext = "Magyarország";
                            break;
                        case "Smart_Foly_Cim_IR_szam":
                            if (EBEllat.BankiUtalas)
                            {
                                writedata = false;
                            }
                            else valuetext = cim.Irszam;
                            break;

                        case "Smart_Foly_Cim_Telepules":
                            if (EBEllat.BankiUtalas)
                            {
                                writedata = false;
                            }
                            else valuetext = cim.Telepules;
                            break;

                        case "SingleT_Foly_Cim_KozT_Neve":
                            if (EBEllat.BankiUtalas)
                            {
                                writedata = false;
                            }
                            else valuetext = cim.Kozterulet;
                            break;

                        case "Smart_Foly_Cim_KozT_Jellege":
                            if (EBEllat.BankiUtalas)
                            {
                                writedata = false;
                            }
                            else valuetext = cim.KozteruletJelleg;
                            break;

                        case "SingleT_Foly_Cim_Hazszam":
                            if (EBEllat.BankiUtalas)
                            {
                                writedata = false;
                            }
                            else valuetext = cim.Hazszam;
                            break;

                        case "SingleT_Foly_Cim_Epulet":
                            if (EBEllat.BankiUtalas)
                            {
                                writedata = false;
                            }
                            else valuetext = cim.Epulet;
                            break;

                        case "SingleT_Foly_Cim_Lepcsohaz":
                            if (EBEllat.BankiUtalas)
                            {
                                writedata = false;
                            }
                            else valuetext = cim.Lepcsohaz;
                            break;

                        case "SingleT_Foly_Cim_Emelet":
                            if (EBEllat.BankiUtalas)
                            {
                                writedata = false;
                            }
                            else valuetext = cim.Emelet;
                            break;

                        case "SingleT_Foly_Cim_Ajto":
                            if (EBEllat.BankiUtalas)
                            {
                                writedata = false;
                            }
                            else valuetext = cim.Ajto;
                            break;
                        // The provider is asked by the Dolgalk alk_kapcs value, and the field is
                        // always written with that result formatted as yyyy-MM-dd.
                        case "Date_Bizt_Kezd_Idopont":
                            valuetext = dbclient.GetElsoBelepForAlkKapcs(dolgalk.alk_kapcs).ToString("yyyy-MM-dd") ;
                            break;
                        // dolg_alk_kilep is optional: a null value drops the field instead of
                        // writing it empty.
                        case "Date_Bizt_Megsz_Idopont":
                            if (dolgalk.dolg_alk_kilep == null)
                            {
                                writedata = false;
                            }
                            else valuetext = dolgalk.dolg_alk_kilep.Value.ToString("yyyy-MM-dd");
                            break;
                    }

                    if (writedata)
                    {
                        value.InnerText = valuetext;

                        data.AppendChild(identifier);
                        data.AppendChild(value);

                        chapter2.AppendChild(data);
                    }
                }

                // Block for b95Gyes or c10kGyet. The Elso_Nap field, the one-row table
                // PPanel_KerKep_Ism and the Radio_Tovabbra_KerKeptelen group are always written
                // here, followed by the optional Gyermek and Betegszab fields.
                if ((m_EBEllat.IgenyeltEllatas == (short)egyebtipus.EllatasTipus.b95Gyes) || (m_EBEllat.IgenyeltEllatas == (short)egyebtipus.EllatasTipus.c10kGyet))
                {
                    XmlElement data1 = doc.CreateElement("data");
                    XmlElement identifier1 = doc.CreateElement("identifier");
                    identifier1.InnerText = "Date_KerKeptelen_Elso_Nap";
                    XmlElement value1 = doc.CreateElement("value");
                    // A null KeresokeptelensegKezd does not drop Date_KerKeptelen_Elso_Nap; the
                    // field is written with an empty value.
                    if (m_EBEllat.KeresokeptelensegKezd != null)
                    {
                        value1.InnerText = m_EBEllat.KeresokeptelensegKezd.Value.ToString("yyyy-MM-dd");

                    }
                    data1.AppendChild(identifier1);
                    data1.AppendChild(value1);
                    chapter2.AppendChild(data1);


                    // A table holds its identifier followed by a single row. The row's data
                    // elements are always written, even when a date inside them is null.
                    XmlElement table1 = doc.CreateElement("table");
                    XmlElement tid1 = doc.CreateElement("identifier");
                    tid1.InnerText = "PPanel_KerKep_Ism";
                    table1.AppendChild(tid1);

                    XmlElement row1 = doc.CreateElement("row");
                    // The row fields are KeresokeptelensegTol and KeresokeptelensegIg as
                    // yyyy-MM-dd (empty when null), KeresoKeptelensegKod as its number, and
                    // Checkbox_Korhazi fixed at 0.
                    string[] kerelem2 = new string[4] {  "Date_KerKeptelen_Tol" ,"Date_KerKeptelen_Ig","DropDown_Kerkeptelen_Kod","Checkbox_Korhazi" };

                    foreach (string t in kerelem2)
                    {
                        XmlElement data = doc.CreateElement("data");
                        XmlElement identifier = doc.CreateElement("identifier");
                        identifier.InnerText = t;
                        XmlElement value = doc.CreateElement("value");

                        string forvalue = string.Empty;
                        switch (t)
                        {
                            case "Date_KerKeptelen_Tol":
                                if (m_EBEllat.KeresokeptelensegTol != null)
                                {
                                    forvalue = m_EBEllat.KeresokeptelensegTol.Value.ToString("yyyy-MM-dd");
                                }
                                break;
                            case "Date_KerKeptelen_Ig":
                                if (m_EBEllat.KeresokeptelensegIg != null)
                                {
                                    forvalue = m_EBEllat.KeresokeptelensegIg.Value.ToString("yyyy-MM-dd");
                                }
                                break;
                            case "DropDown_Kerkeptelen_Kod":
                                forvalue = m_EBEllat.KeresoKeptelensegKod.ToString();
                                break;
                            case "Checkbox_Korhazi":
                                forvalue = "0";
                                break;
                        }
                        value.InnerText = forvalue;

                        data.AppendChild(identifier);
                        data.AppendChild(value);

                        row1.AppendChild(data);
                    }

                    table1.AppendChild(row1);
                    chapter2.AppendChild(table1);

                    // Group driven by TovabbraIsKeresoKeptelen: _Igen is 1 when it is true, _Nem
                    // is 1 when it is false, and _TECH is always 0.
                    string[] kerelem3 = new string[3] { "Radio_Tovabbra_KerKeptelen_Igen", "Radio_Tovabbra_KerKeptelen_Nem", "Radio_Tovabbra_KerKeptelen_TECH" };

                    foreach (string t in kerelem3)
                    {
                        XmlElement data = doc.CreateElement("data");
                        XmlElement identifier = doc.CreateElement("identifier");
                        identifier.InnerText = t;
                        XmlElement value = doc.CreateElement("value");

                        string forvalue = string.Empty;
                        switch (t)
                        {
                            case "Radio_Tovabbra_KerKeptelen_Igen":
                                if (EBEllat.TovabbraIsKeresoKeptelen)
                                {
                                    forvalue = "1";
                                }
                                else forvalue = "0";
                                break;
                            case "Radio_Tovabbra_KerKeptelen_Nem":
                                if (EBEllat.TovabbraIsKeresoKeptelen)
                                {
                                    forvalue = "0";
                                }
                                else forvalue = "1";
                                break;
                            case "Radio_Tovabbra_KerKeptelen_TECH":
                                forvalue = "0";
                                break;
                        }
                        value.InnerText = forvalue;

                        data.AppendChild(identifier);
                        data.AppendChild(value);

                        chapter2.AppendChild(data);
                    }

                    // Gyermek fields are added only for c10kGyet, and only when a Hozzat record
                    // was found for GyerekAzon; otherwise nothing about the Hozzat is written.
                    if (m_EBEllat.IgenyeltEllatas == (short)egyebtipus.EllatasTipus.c10kGyet)
                    {
                        if (hozzat != null)
                        {
                            string[] kerelem4 = new string[13] {"SingleT_Gyermek_Vis_Titulus","SingleT_Gyermek_Vis_CsaladiNev","SingleT_Gyermek_Vis_UtoNev","SingleT_Gyermek_Vis_UtoNev2",
                                                            "SingleT_Gyermek_Szul_CsaladiNev","SingleT_Gyermek_Szul_UtoNev","SingleT_Gyermek_Szul_UtoNev2",
                                                            "SingleT_Gyermek_Anyja_Csaladinev","SingleT_Gyermek_Anyja_UtoNev","SingleT_Gyermek_Anyja_UtoNev2","SingleT_Gyermek_Szulhely_Telepules",
                                                            "Date_Gyermek_Szul_Ido", "SingleT_Gyermek_TAJ"
                            };

                            foreach (string t in kerelem4)
                            {
                                XmlElement data = doc.CreateElement("data");
                                XmlElement identifier = doc.CreateElement("identifier");
                                identifier.InnerText = t;
                                XmlElement value = doc.CreateElement("value");

                                string forvalue = string.Empty;
                                bool writedata1 = true;

                                switch (t)
                                {
                                    case "SingleT_Gyermek_Vis_Titulus":
                                        forvalue = hozzat.hozzat_titulus;
                                        break;
                                    case "SingleT_Gyermek_Vis_CsaladiNev":
                                        forvalue = hozzat.hozzat_vezeteknev;
                                        break;
                                    case "SingleT_Gyermek_Vis_UtoNev":
                                        forvalue = hozzat.hozzat_utonev1;
                                        break;
                                    case "SingleT_Gyermek_Vis_UtoNev2":
                                        forvalue = hozzat.hozzat_utonev2;
                                        break;
                                    // The Szul_ name fields read hozzat_vezeteknev, hozzat_utonev1
                                    // and hozzat_utonev2, the same properties that fill the Vis_
                                    // fields above.
                                    case "SingleT_Gyermek_Szul_CsaladiNev":
                                        forvalue = hozzat.hozzat_vezeteknev;
                                        break;
                                    case "SingleT_Gyermek_Szul_UtoNev":
                                        forvalue = hozzat.hozzat_utonev1;
                                        break;
                                    case "SingleT_Gyermek_Szul_UtoNev2":
                                        forvalue = hozzat.hozzat_utonev2;
                                        break;
                                    case "SingleT_Gyermek_Anyja_Csaladinev":
                                        forvalue = hozzat.hozzat_avezeteknev;
                                        break;
                                    case "SingleT_Gyermek_Anyja_UtoNev":
                                        forvalue = hozzat.hozzat_autonev1;
                                        break;
                                    case "SingleT_Gyermek_Anyja_UtoNev2":
                                        forvalue = hozzat.hozzat_autonev2;
                                        break;
                                    case "SingleT_Gyermek_Szulhely_Telepules":
                                        forvalue = hozzat.hozzat_szulhely;
                                        break;
                                    // A null hozzat_szuldat drops this field, and so does a
                                    // hozzat_taj that is empty or not 9 characters long. A
                                    // 9-character hozzat_taj is grouped 3-3-3.
                                    case "Date_Gyermek_Szul_Ido":
                                        if (hozzat.hozzat_szuldat != null)
                                        {
                                            forvalue = hozzat.hozzat_szuldat.Value.ToString("yyyy-MM-dd");
                                        }
                                        else writedata1 = false;
                                        break;
                                    case "SingleT_Gyermek_TAJ":
                                        if(!string.IsNullOrEmpty(hozzat.hozzat_taj))
                                        {
                                            if(hozzat.hozzat_taj.Length==9)
                                            {
                                                forvalue = hozzat.hozzat_taj.Substring(0, 3) + "-" + hozzat.hozzat_taj.Substring(3, 3) + "-" + hozzat.hozzat_taj.Substring(6, 3);
                                            }
                                            else writedata1 = false;
                                        }
                                        else writedata1 = false;
                                        break;
                                }

                                if (writedata1)
                                {
                                    value.InnerText = forvalue;

                                    data.AppendChild(identifier);
                                    data.AppendChild(value);

                                    chapter2.AppendChild(data);
                                }
                            }
                        }
                    }

                    // Date_Betegszab_Utolso_Nap is written only when all of these hold:
                    // IgenyeltEllatas is b95Gyes, JogviszonyTipus is 1, KeresoKeptelensegKod is 3,
                    // 4 or 8, KeresokeptelensegKezd is set, and the provider returns a date.
                    if ((m_EBEllat.IgenyeltEllatas == (short)egyebtipus.EllatasTipus.b95Gyes) && (m_EBEllat.JogviszonyTipus == 1))
                    {
                            if (m_EBEllat.KeresoKeptelensegKod == 3 ||
                                m_EBEllat.KeresoKeptelensegKod == 4 || m_EBEllat.KeresoKeptelensegKod == 8)

                            {
                            if (m_EBEllat.KeresokeptelensegKezd != null)
                            {
                                // The provider is asked for the DolgAlkId and the calendar year of
                                // KeresokeptelensegKezd; a start of 2024-05-10 asks for 2024. A
                                // null answer leaves the field out.
                                DateTime? hol = dbclient.GetUtolsoBetegszabDatum(m_EBEllat.DolgAlkId, m_EBEllat.KeresokeptelensegKezd.Value.Year);
                                if (hol != null)
                                {
                                    XmlElement data = doc.CreateElement("data");
                                    XmlElement identifier = doc.CreateElement("identifier");
                                    identifier.InnerText = "Date_Betegszab_Utolso_Nap";
                                    XmlElement value = doc.CreateElement("value");

                                    value.InnerText = hol.Value.ToString("yyyy-MM-dd");
                                    
                                    data.AppendChild(identifier);
                                    data.AppendChild(value);
                                    chapter2.AppendChild(data);
                                }
                            }                                
                        }
                    }
                }

                // Block keyed by the raw IgenyeltEllatas values 11 and 12. It has the same shape
                // as the b95Gyes/c10kGyet block, but every identifier carries an M_ segment, 12
                // takes the part c10kGyet plays there, and there is no Betegszab field.
                if ((m_EBEllat.IgenyeltEllatas == 11) || (m_EBEllat.IgenyeltEllatas == 12))
                {
                    XmlElement data1 = doc.CreateElement("data");
                    XmlElement identifier1 = doc.CreateElement("identifier");
                    identifier1.InnerText = "Date_M_KerKeptelen_Elso_Nap";
                    XmlElement value1 = doc.CreateElement("value");
                    if (m_EBEllat.KeresokeptelensegKezd != null)
                    {
                        value1.InnerText = m_EBEllat.KeresokeptelensegKezd.Value.ToString("yyyy-MM-dd");

                    }
                    data1.AppendChild(identifier1);
                    data1.AppendChild(value1);
                    chapter2.AppendChild(data1);


                    XmlElement table1 = doc.CreateElement("table");
                    XmlElement tid1 = doc.CreateElement("identifier");
                    tid1.InnerText = "PPanel_M_KerKep_Ism";
                    table1.AppendChild(tid1);

                    XmlElement row1 = doc.CreateElement("row");
                    // The M_ row fields read the same record properties, with the same null
                    // handling, as the unprefixed row.
                    string[] kerelem2 = new string[4] { "Date_M_KerKeptelen_Tol", "Date_M_KerKeptelen_Ig", "DropDown_M_Kerkeptelen_Kod", "Checkbox_M_Korhazi" };

                    foreach (string t in kerelem2)
                    {
                        XmlElement data = doc.CreateElement("data");
                        XmlElement identifier = doc.CreateElement("identifier");
                        identifier.InnerText = t;
                        XmlElement value = doc.CreateElement("value");

                        string forvalue = string.Empty;
                        switch (t)
                        {
                            case "Date_M_KerKeptelen_Tol":
                                if (m_EBEllat.KeresokeptelensegTol != null)
                                {
                                    forvalue = m_EBEllat.KeresokeptelensegTol.Value.ToString("yyyy-MM-dd");
                                }
                                break;
                            case "Date_M_KerKeptelen_Ig":
                                if (m_EBEllat.KeresokeptelensegIg != null)
                                {
                                    forvalue = m_EBEllat.KeresokeptelensegIg.Value.ToString("yyyy-MM-dd");
                                }
                                break;
                            case "DropDown_M_Kerkeptelen_Kod":
                                forvalue = m_EBEllat.KeresoKeptelensegKod.ToString();
                                break;
                            case "Checkbox_M_Korhazi":
                                forvalue = "0";
                                break;
                        }
                        value.InnerText = forvalue;

                        data.AppendChild(identifier);
                        data.AppendChild(value);

                        row1.AppendChild(data);
                    }

                    table1.AppendChild(row1);
                    chapter2.AppendChild(table1);

                    string[] kerelem3 = new string[3] { "Radio_M_Tovabbra_KerKeptelen_Igen", "Radio_M_Tovabbra_KerKeptelen_Nem", "Radio_M_Tovabbra_KerKeptelen_TECH" };

                    foreach (string t in kerelem3)
                    {
                        XmlElement data = doc.CreateElement("data");
                        XmlElement identifier = doc.CreateElement("identifier");
                        identifier.InnerText = t;
                        XmlElement value = doc.CreateElement("value");

                        string forvalue = string.Empty;
                        switch (t)
                        {
                            case "Radio_M_Tovabbra_KerKeptelen_Igen":
                                if (EBEllat.TovabbraIsKeresoKeptelen)
                                {
                                    forvalue = "1";
                                }
                                else forvalue = "0";
                                break;
                            case "Radio_M_Tovabbra_KerKeptelen_Nem":
                                if (EBEllat.TovabbraIsKeresoKeptelen)
                                {
                                    forvalue = "0";
                                }
                                else forvalue = "1";
                                break;
                            case "Radio_M_Tovabbra_KerKeptelen_TECH":
                                forvalue = "0";
                                break;
                        }
                        value.InnerText = forvalue;

                        data.AppendChild(identifier);
                        data.AppendChild(value);

                        chapter2.AppendChild(data);
                    }

                    // For 12, the M_ Gyermek fields follow the same rules as the unprefixed ones:
                    // they need a Hozzat record, and a null hozzat_szuldat or a bad hozzat_taj
                    // drops that field.
                    if (m_EBEllat.IgenyeltEllatas == 12)
                    {
                        if (hozzat != null)
                        {
                            string[] kerelem4 = new string[13] {"SingleT_M_Gyermek_Vis_Titulus","SingleT_M_Gyermek_Vis_CsaladiNev","SingleT_M_Gyermek_Vis_UtoNev","SingleT_M_Gyermek_Vis_UtoNev2",
                                                            "SingleT_M_Gyermek_Szul_CsaladiNev","SingleT_M_Gyermek_Szul_UtoNev","SingleT_M_Gyermek_Szul_UtoNev2",
                                                            "SingleT_M_Gyermek_Anyja_Csaladinev","SingleT_M_Gyermek_Anyja_UtoNev","SingleT_M_Gyermek_Anyja_UtoNev2","SingleT_M_Gyermek_Szulhely_Telepules",
                                                            "Date_M_Gyermek_Szul_Ido","SingleT_M_Gyermek_TAJ"
                            };

                            foreach (string t in kerelem4)
                            {
                                XmlElement data = doc.CreateElement("data");
                                XmlElement identifier = doc.CreateElement("identifier");
                                identifier.InnerText = t;
                                XmlElement value = doc.CreateElement("value");

                                string forvalue = string.Empty;
                                bool writedata1 = true;

                                switch (t)
                                {
                                    case "SingleT_M_Gyermek_Vis_Titulus":
                                        forvalue = hozzat.hozzat_titulus;
                                        break;
                                    case "SingleT_M_Gyermek_Vis_CsaladiNev":
                                        forvalue = hozzat.hozzat_vezeteknev;
                                        break;
                                    case "SingleT_M_Gyermek_Vis_UtoNev":
                                        forvalue = hozzat.hozzat_utonev1;
                                        break;
                                    case "SingleT_M_Gyermek_Vis_UtoNev2":
                                        forvalue = hozzat.hozzat_utonev2;
                                        break;
                                    case "SingleT_M_Gyermek_Szul_CsaladiNev":
                                        forvalue = hozzat.hozzat_vezeteknev;
                                        break;
                                    case "SingleT_M_Gyermek_Szul_UtoNev":
                                        forvalue = hozzat.hozzat_utonev1;
                                        break;
                                    case "SingleT_M_Gyermek_Szul_UtoNev2":
                                        forvalue = hozzat.hozzat_utonev2;
                                        break;
                                    case "SingleT_M_Gyermek_Anyja_Csaladinev":
                                        forvalue = hozzat.hozzat_avezeteknev;
                                        break;
                                    case "SingleT_M_Gyermek_Anyja_UtoNev":
                                        forvalue = hozzat.hozzat_autonev1;
                                        break;
                                    case "SingleT_M_Gyermek_Anyja_UtoNev2":
                                        forvalue = hozzat.hozzat_autonev2;
                                        break;
                                    case "SingleT_M_Gyermek_Szulhely_Telepules":
                                        forvalue = hozzat.hozzat_szulhely;
                                        break;
                                    case "Date_M_Gyermek_Szul_Ido":
                                        if (hozzat.hozzat_szuldat != null)
                                        {
                                            forvalue = hozzat.hozzat_szuldat.Value.ToString("yyyy-MM-dd");
                                        }
                                        else writedata1 = false;
                                        break;
                                    case "SingleT_M_Gyermek_TAJ":
                                        if (!string.IsNullOrEmpty(hozzat.hozzat_taj))
                                        {
                                            if (hozzat.hozzat_taj.Length == 9)
                                            {
                                                forvalue = hozzat.hozzat_taj.Substring(0, 3) + "-" + hozzat.hozzat_taj.Substring(3, 3) + "-" + hozzat.hozzat_taj.Substring(6, 3);
                                            }
                                            else writedata1 = false;
                                        }
                                        else writedata1 = false;
                                        break;
                                }

                                if (writedata1)
                                {
                                    value.InnerText = forvalue;

                                    data.AppendChild(identifier);
                                    data.AppendChild(value);

                                    chapter2.AppendChild(data);
                                }
                            }
                        }
                    }

                }


                // Block for bBaleset. It writes BalesetTipus as a number, then the
                // BalesetIdopontja and KeresokeptelensegKezd dates, then the same table and radio
                // layout with B_ identifiers.
                if (m_EBEllat.IgenyeltEllatas == (short)egyebtipus.EllatasTipus.bBaleset)
                {

                    XmlElement data1 = doc.CreateElement("data");
                    XmlElement identifier1 = doc.CreateElement("identifier");
                    identifier1.InnerText = "DropDown_Baleset_Tipus";
                    XmlElement value1 = doc.CreateElement("value");
                    value1.InnerText = m_EBEllat.BalesetTipus.ToString();
                    data1.AppendChild(identifier1);

                    data1.AppendChild(value1);
                    chapter2.AppendChild(data1);


                    XmlElement data2 = doc.CreateElement("data");
                    XmlElement identifier2 = doc.CreateElement("identifier");
                    identifier2.InnerText = "Date_Baleset_Idopont";
                    XmlElement value2 = doc.CreateElement("value");
                    // A null BalesetIdopontja still writes Date_Baleset_Idopont with an empty
                    // value; Date_KerKeptelen_KezdoNap below behaves the same way.
                    if (m_EBEllat.BalesetIdopontja != null)
                    {
                        value2.InnerText = m_EBEllat.BalesetIdopontja.Value.ToString("yyyy-MM-dd");
                    }
                    data2.AppendChild(identifier2);
                    data2.AppendChild(value2);
                    chapter2.AppendChild(data2);

                    XmlElement data3 = doc.CreateElement("data");
                    XmlElement identifier3 = doc.CreateElement("identifier");
                    identifier3.InnerText = "Date_KerKeptelen_KezdoNap";
                    XmlElement value3 = doc.CreateElement("value");
                    if (m_EBEllat.KeresokeptelensegKezd != null)
                    {
                        value3.InnerText = m_EBEllat.KeresokeptelensegKezd.Value.ToString("yyyy-MM-dd");
                    }
                    data3.AppendChild(identifier3);
                    data3.AppendChild(value3);
                    chapter2.AppendChild(data3);


                    XmlElement table1 = doc.CreateElement("table");
                    XmlElement tid1 = doc.CreateElement("identifier");
                    tid1.InnerText = "PPanel_B_KerKep_Ism";
                    table1.AppendChild(tid1);

                    XmlElement row1 = doc.CreateElement("row");
                    // The B_ row repeats the four-field pattern: both dates are empty when null,
                    // the code is written as a number, and the checkbox is fixed at 0.
                    string[] kerelem2 = new string[4] { "Date_B_KerKeptelen_Tol", "Date_B_KerKeptelen_Ig", "DropDown_B_Kerkeptelen_Kod", "Checkbox_B_Korhazi" };

                    foreach (string t in kerelem2)
                    {
                        XmlElement data = doc.CreateElement("data");
                        XmlElement identifier = doc.CreateElement("identifier");
                        identifier.InnerText = t;
                        XmlElement value = doc.CreateElement("value");

                        string forvalue = string.Empty;
                        switch (t)
                        {
                            case "Date_B_KerKeptelen_Tol":
                                if (m_EBEllat.KeresokeptelensegTol != null)
                                {
                                    forvalue = m_EBEllat.KeresokeptelensegTol.Value.ToString("yyyy-MM-dd");
                                }
                                break;
                            case "Date_B_KerKeptelen_Ig":
                                if (m_EBEllat.KeresokeptelensegIg != null)
                                {
                                    forvalue = m_EBEllat.KeresokeptelensegIg.Value.ToString("yyyy-MM-dd");
                                }
                                break;
                            case "DropDown_B_Kerkeptelen_Kod":
                                forvalue = m_EBEllat.KeresoKeptelensegKod.ToString();
                                break;
                            case "Checkbox_B_Korhazi":
                                forvalue = "0";
                                break;
                        }
                        value.InnerText = forvalue;

                        data.AppendChild(identifier);
                        data.AppendChild(value);

                        row1.AppendChild(data);
                    }

                    table1.AppendChild(row1);
                    chapter2.AppendChild(table1);

                    string[] kerelem3 = new string[3] { "Radio_B_Tovabbra_KerKeptelen_Igen", "Radio_B_Tovabbra_KerKeptelen_Nem", "Radio_B_Tovabbra_KerKeptelen_TECH" };

                    foreach (string t in kerelem3)
                    {
                        XmlElement data = doc.CreateElement("data");
                        XmlElement identifier = doc.CreateElement("identifier");
                        identifier.InnerText = t;
                        XmlElement value = doc.CreateElement("value");

                        string forvalue = string.Empty;
                        switch (t)
                        {
                            case "Radio_B_Tovabbra_KerKeptelen_Igen":
                                if (EBEllat.TovabbraIsKeresoKeptelen)
                                {
                                    forvalue = "1";
                                }
                                else forvalue = "0";
                                break;
                            case "Radio_B_Tovabbra_KerKeptelen_Nem":
                                if (EBEllat.TovabbraIsKeresoKeptelen)
                                {
                                    forvalue = "0";
                                }
                                else forvalue = "1";
                                break;
                            case "Radio_B_Tovabbra_KerKeptelen_TECH":
                                forvalue = "0";
                                break;
                        }
                        value.InnerText = forvalue;

                        data.AppendChild(identifier);
                        data.AppendChild(value);

                        chapter2.AppendChild(data);
                    }
                }

                // Nume_Havi_Jov is written only when JogviszonyTipus is 1, 9, 10, 13 or 14,
                // KeresokeptelensegKezd is set, and the provider returns a value. Contains on the
                // int array accepts the short JogviszonyTipus through implicit widening.
                int[] ajanlottek = new int[5] { 1, 9, 10, 13, 14 };
                if (ajanlottek.Contains(m_EBEllat.JogviszonyTipus))
                {
                    if (m_EBEllat.KeresokeptelensegKezd != null)
                    {
                        // The provider is asked with DolgAlkId and the KeresokeptelensegKezd date;
                        // a null answer drops the field.
                        decimal? nem = dbclient.GetAktHaviberForDolgAlk(m_EBEllat.DolgAlkId, m_EBEllat.KeresokeptelensegKezd.Value);
                        if(nem != null)
                        {
                            XmlElement data = doc.CreateElement("data");
                            XmlElement identifier = doc.CreateElement("identifier");
                            identifier.InnerText = "Nume_Havi_Jov";
                            XmlElement value = doc.CreateElement("value");

                            // F0 formats with no decimal places, so 250000.40 becomes 250000.
                            value.InnerText = nem.Value.ToString("F0");

                            data.AppendChild(identifier);
                            data.AppendChild(value);
                            chapter2.AppendChild(data);
                        }
                    }
                }

                // The Radio_Jov_Elnem group and its table are produced only when
                // KeresokeptelensegKezd is set; otherwise none of these fields appear.
                string[] radiokerdes = new string[3] { "Radio_Jov_Elnem_Igen", "Radio_Jov_Elnem_Nem", "Radio_Jov_Elnem_TECH" };
                if (m_EBEllat.KeresokeptelensegKezd != null)
                {
                    // The search window runs from 1 January of the year before
                    // KeresokeptelensegKezd up to KeresokeptelensegKezd itself. A start of
                    // 2024-03-15 therefore searches from 2023-01-01 to 2024-03-15.
                    DateTime onjantol = new DateTime(m_EBEllat.KeresokeptelensegKezd.Value.Year - 1, 1, 1);
                    // The provider is asked with DolgKod, the window bounds and two zero
                    // arguments. Each returned KiesoIdoAdat supplies IdoKod, KiesTol and KiesIg.
                    List<KiesoIdoAdat> kieso = dbclient.IdoadatToKiesoIdoList(m_EBEllat.DolgKod, 0, onjantol, m_EBEllat.KeresokeptelensegKezd.Value, 0);
                    // van is true when the provider returns any entries, even entries that
                    // GetSecondCode cannot map. It sets the group (_Igen 1 when true, _Nem 1 when
                    // false, _TECH always 0) and decides whether the table is built.
                    bool van = (kieso.Count > 0);

                    foreach (string t in radiokerdes)
                    {
                        XmlElement data = doc.CreateElement("data");
                        XmlElement identifier = doc.CreateElement("identifier");
                        identifier.InnerText = t;
                        XmlElement value = doc.CreateElement("value");

                        string forvalue = string.Empty;
                        switch (t)
                        {
                            case "Radio_Jov_Elnem_Igen":
                                if(van)
                                {
                                    forvalue = "1";
                                }
                                else forvalue = "0";
                                break;
                            case "Radio_Jov_Elnem_Nem":
                                if (van)
                                {
                                    forvalue = "0";
                                }
                                else forvalue = "1";
                                break;
                            case "Radio_Jov_Elnem_TECH":
                                forvalue = "0";
                                break;
                        }
                        value.InnerText = forvalue;

                        data.AppendChild(identifier);
                        data.AppendChild(value);

                        chapter2.AppendChild(data);
                    }
                    // The table gets one row per entry whose IdoKod has a mapping. Unmapped
                    // entries are skipped, so the table may hold only its identifier.
                    if (van)
                    {
                        string[] idoelem = new string[3] { "Date_Jov_Nem_Tol", "Date_Jov_Nem_Ig", "DropDown_Jov_Nem_Jogcim" };
                        XmlElement table10 = doc.CreateElement("table");
                        XmlElement identifiert = doc.CreateElement("identifier");
                        identifiert.InnerText = "PPanel_Nem_Ellat_Ism";
                        table10.AppendChild(identifiert);

                        foreach (KiesoIdoAdat id in kieso)
                        {
                            // GetSecondCode translates IdoKod into the value written as
                            // DropDown_Jov_Nem_Jogcim; a null result means this entry gets no row.
                            string jogcim = GetSecondCode(id.IdoKod);
                            if (jogcim != null)
                            {
                                XmlElement row10 = doc.CreateElement("row");

                                foreach (string t in idoelem)
                                {
                                    XmlElement data = doc.CreateElement("data");
                                    XmlElement identifier = doc.CreateElement("identifier");
                                    identifier.InnerText = t;
                                    XmlElement value = doc.CreateElement("value");
                                    string forvalue = string.Empty;
                                    switch (t)
                                    {
                                        case "Date_Jov_Nem_Tol":
                                            // KiesTol and KiesIg are formatted directly, so every
                                            // row that is written has all three fields filled.
                                            forvalue = id.KiesTol.ToString("yyyy-MM-dd");
                                            break;
                                        case "Date_Jov_Nem_Ig":
                                            forvalue = id.KiesIg.ToString("yyyy-MM-dd");
                                            break;
                                        case "DropDown_Jov_Nem_Jogcim":
                                            forvalue = jogcim;
                                            break;                                       
                                    }
                                    value.InnerText = forvalue;

                                    data.AppendChild(identifier);
                                    data.AppendChild(value);

                                    row10.AppendChild(data);
                                }

                                table10.AppendChild(row10);
                            }                            
                        }
                        // The table is appended whenever van is true, even when no entry produced
                        // a row.
                        chapter2.AppendChild(table10);
                    }
                }




                // Chapter two goes onto form, and form onto the document, only after both are
                // complete; form becomes the root element after the declaration.
                form.AppendChild(chapter2);


                doc.AppendChild(form);

                // XmlDocument.Save writes to the path chosen in the dialog, replacing any existing
                // file there.
                doc.Save(XmlName);

            }
            catch (Exception kiv)
            {
                // Any exception, including those from lookups, Substring or the save, becomes a
                // false result, and only its Message is kept for the caller's message box.
                _errormess = kiv.Message;
                retval = false;
            }

            return retval;
        }

        /// <summary>
        /// Linear search of the two-column table prgvar.idokodmegfelel. The first row whose column
        /// 0 equals firstCode (ordinal string equality) returns its column 1, so later duplicates
        /// are never reached. A code absent from the table, null included, returns null.
        /// </summary>
        public static string GetSecondCode(string firstCode)
        {
            for (int i = 0; i < prgvar.idokodmegfelel.GetLength(0); i++)
            {
                if (prgvar.idokodmegfelel[i, 0] == firstCode)
                {
                    return prgvar.idokodmegfelel[i, 1];
                }
            }
            return null;
        }

        /// <summary>
        /// Writes the EB_FOLYKK_01 form to XmlName, with the same header and the same return and
        /// _errormess behaviour as Felad. Everything goes into the single chapter ELOLAP_2: the
        /// Bceg fields, IgenyeltEllatas, KormanyHivatal under one of two identifiers, UgyAzonosito,
        /// the _Ker_ fields, the KeresokeptelensegTol/Ig table and the Tovabbra group. There is no
        /// KERELEM_1 chapter, so none of the bankszam, Foly_Cim or Gyermek fields appear.
        /// </summary>
        private bool FeladFoly(string XmlName, out string _errormess)
        {
            bool retval = true;
            _errormess = string.Empty;
            
            try
            {
                XmlDocument doc = new XmlDocument();

                // Create the XML Declaration, and append it to XML document
                XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                doc.AppendChild(dec);


                // Root element identical to Felad's, with the same namespace attributes.
                XmlElement form = doc.CreateElement("form");
                form.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                form.SetAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
                form.SetAttribute("xmlns", "http://iform-html.kdiv.hu/schemas/form");


                // The header blocks match Felad's except for the templateKeys ID set below.
                XmlElement keys = doc.CreateElement("keys");
                XmlElement keyelement = doc.CreateElement("element");
                XmlElement keyname = doc.CreateElement("name");
                keyname.InnerText = "iformVersion";
                XmlElement keyvalue = doc.CreateElement("value");
                keyvalue.InnerText = "1.19.1";

                keyelement.AppendChild(keyname);
                keyelement.AppendChild(keyvalue);

                keys.AppendChild(keyelement);
                form.AppendChild(keys);


                XmlElement templateKeys = doc.CreateElement("templateKeys");
                XmlElement tkeyelement = doc.CreateElement("element");
                XmlElement tkeyname = doc.CreateElement("name");
                tkeyname.InnerText = "ID";
                XmlElement tkeyvalue = doc.CreateElement("value");
                tkeyvalue.InnerText = "EB_FOLYKK_01";

                tkeyelement.AppendChild(tkeyname);
                tkeyelement.AppendChild(tkeyvalue);

                templateKeys.AppendChild(tkeyelement);
                form.AppendChild(templateKeys);


                // Single chapter ELOLAP_2 with order 1; it holds every field of this form.
                XmlElement chapter1 = doc.CreateElement("chapter");
                XmlElement id1 = doc.CreateElement("identifier");
                id1.InnerText = "ELOLAP_2";

                XmlElement chapter1order = doc.CreateElement("order");
                chapter1order.InnerText = "1";

                chapter1.AppendChild(id1);
                chapter1.AppendChild(chapter1order);

                // Elolap
                string[] elolap1 = new string[30] { "Xml_Feltolt","SingleT_Folg_Nev_K1", "SingleT_Folg_Adoszam_K1", "Smart_Fogl_cim_orszag",
                                        "Smart_Fogl_cim_IR_szam", "Smart_Fogl_cim_Telepules", "SingleT_Fogl_cim_KozT_Neve",
                                        "Smart_Fogl_cim_KozT_Jellege", "SingleT_Fogl_cim_Hazszam", "SingleT_Fogl_cim_Epulet",
                                        "SingleT_Fogl_cim_Lepcsohaz", "SingleT_Folg_cim_Emelet", "SingleT_Folg_cim_Ajto",
                                        "DropDownMenu_Ellat", "DropDownMenu_KH", "DropDownMenu_KH_2","SingleT_Ugyazonosito",
                                        "SingleT_KER_TAJ", "SingleT_Ker_Vis_Titulus", "SingleT_Ker_Vis_CsaladiNev", "SingleT_Ker_Vis_UtoNev", "SingleT_Ker_Vis_UtoNev2",
                                      "SingleT_Ker_Szul_CsaladiNev", "SingleT_Ker_Szul_UtoNev","SingleT_Ker_Szul_UtoNev2","SingleT_Ker_Anyja_Csaladinev",
                                      "SingleT_Ker_Anyja_UtoNev", "SingleT_Ker_Anyja_UtoNev2","SingleT_Ker_Szulhely_Telepules", "Date_Ker_Szul_Ido"
                                    };


                // Lookups mirror Felad's, so the shared Bceg and _Ker_ fields are filled the same
                // way in both forms.
                Dolgozo dolg = dbclient.GetDolgozo(m_EBEllat.DolgKod);
                cimtipus cim = dbclient.CimXmlbol(dolg.lakcim);

                Dolgalk dolgalk = dbclient.GetDolgAlk(m_EBEllat.DolgAlkId);

                Bceg fogialk = dbclient.GetBcegAdatForList();
                Dolgozo vezvallako = null;
                if (!string.IsNullOrWhiteSpace(fogialk.ceg_adojel))
                {
                    vezvallako = dbclient.GetVallakozoDolgAdat(DateTime.Today, DateTime.Today, fogialk.ceg_adojel);
                }
                cimtipus fogialkcim = dbclient.CimXmlbol(fogialk.ceg_telephely);


                // Same emit-or-drop loop as Felad's first chapter, with the same ceg_adoszam and
                // tajszam formatting rules.
                foreach (string elem in elolap1)
                {
                    if (m_EBEllat.KerelmezoTipus == (short)egyebtipus.EBKerelmezo.Dolgozo && elem.Contains("_EV_"))
                    {
                        continue;
                    }

                    XmlElement data = doc.CreateElement("data");
                    XmlElement identifier = doc.CreateElement("identifier");
                    identifier.InnerText = elem;
                    XmlElement value = doc.CreateElement("value");

                    string valuetext = string.Empty;
                    bool writedata = true;

                    switch (elem)
                    {
                        case "Xml_Feltolt":
                            valuetext = "1";
                            break;
                        case "SingleT_Folg_Nev_K1":
                            valuetext = fogialk.ceg_nev;
                            break;
                        case "SingleT_Folg_Adoszam_K1":
                            if (!String.IsNullOrEmpty(fogialk.ceg_adoszam))
                            {
                                if (fogialk.ceg_adoszam.Length == 11)
                                {
                                    valuetext = fogialk.ceg_adoszam.Substring(0, 8) + "-" + fogialk.ceg_adoszam.Substring(8, 1) + "-" + fogialk.ceg_adoszam.Substring(9, 2);
                                }
                                else writedata = false;
                            }
                            else writedata = false;
                            break;
                        case "Smart_Fogl_cim_orszag":
                            valuetext = "Magyarország";
                            break;
                        case "Smart_Fogl_cim_IR_szam":
                            valuetext = fogialkcim.Irszam;
                            break;

                        case "Smart_Fogl_cim_Telepules":
                            valuetext = fogialkcim.Telepules;
                            break;

                        case "SingleT_Fogl_cim_KozT_Neve":
                            valuetext = fogialkcim.Kozterulet;
                            break;

                        case "Smart_Fogl_cim_KozT_Jellege":
                            valuetext = fogialkcim.KozteruletJelleg;
                            break;

                        case "SingleT_Fogl_cim_Hazszam":
                            valuetext = fogialkcim.Hazszam;
                            break;

                        case "SingleT_Fogl_cim_Epulet":
                            valuetext = fogialkcim.Epulet;
                            break;

                        case "SingleT_Fogl_cim_Lepcsohaz":
                            valuetext = fogialkcim.Lepcsohaz;
                            break;

                        case "SingleT_Folg_cim_Emelet":
                            valuetext = fogialkcim.Emelet;
                            break;

                        case "SingleT_Folg_cim_Ajto":
                            valuetext = fogialkcim.Ajto;
                            break;
                        // IgenyeltEllatas is written as its number here, under DropDownMenu_Ellat
                        // rather than Felad's DropDown_Igenyelt_Eljaras.
                        case "DropDownMenu_Ellat":
                            valuetext = m_EBEllat.IgenyeltEllatas.ToString();
                            break;
                        // KormanyHivatal goes out as DropDownMenu_KH for b95Gyes, c10kGyet or
                        // bBaleset, and as DropDownMenu_KH_2 for bGyedKorhaz or cGyedK10kKorhaz.
                        // For any other IgenyeltEllatas both fields are dropped.
                        case "DropDownMenu_KH":
                            if ((m_EBEllat.IgenyeltEllatas == (short)egyebtipus.EllatasTipus.b95Gyes) ||
                                (m_EBEllat.IgenyeltEllatas == (short)egyebtipus.EllatasTipus.c10kGyet) ||
                                (m_EBEllat.IgenyeltEllatas == (short)egyebtipus.EllatasTipus.bBaleset))
                            {
                                valuetext = m_EBEllat.KormanyHivatal;
                            }
                            else writedata = false;
                            break;
                        case "DropDownMenu_KH_2":
                            if (m_EBEllat.IgenyeltEllatas == (short)egyebtipus.EllatasTipus.bGyedKorhaz || m_EBEllat.IgenyeltEllatas == (short)egyebtipus.EllatasTipus.cGyedK10kKorhaz)
                            {
                                valuetext = m_EBEllat.KormanyHivatal;
                            }
                            else writedata = false;
                            break;
                        // This field is always appended, whatever UgyAzonosito holds.
                        case "SingleT_Ugyazonosito":                                                       
                               valuetext = m_EBEllat.UgyAzonosito;
                            break;

                        case "SingleT_KER_TAJ":
                            if (!String.IsNullOrEmpty(dolg.tajszam))
                            {
                                if (dolg.tajszam.Length == 9)
                                {
                                    valuetext = dolg.tajszam.Substring(0, 3) + "-" + dolg.tajszam.Substring(3, 3) + "-" + dolg.tajszam.Substring(6, 3);
                                }
                                else writedata = false;
                            }
                            else writedata = false;
                            break;
                        case "SingleT_Ker_Vis_Titulus":
                            valuetext = dolg.titulus;
                            break;
                        case "SingleT_Ker_Vis_CsaladiNev":
                            valuetext = dolg.vezeteknev;
                            break;
                        case "SingleT_Ker_Vis_UtoNev":
                            valuetext = dolg.utonev1;
                            break;
                        case "SingleT_Ker_Vis_UtoNev2":
                            valuetext = dolg.utonev2;
                            break;
                        case "SingleT_Ker_Szul_CsaladiNev":
                            valuetext = dolg.szvezeteknev;
                            break;
                        case "SingleT_Ker_Szul_UtoNev":
                            valuetext = dolg.szutonev1;
                            break;
                        case "SingleT_Ker_Szul_UtoNev2":
                            valuetext = dolg.szutonev2;
                            break;
                        case "SingleT_Ker_Anyja_Csaladinev":
                            valuetext = dolg.avezeteknev;
                            break;
                        case "SingleT_Ker_Anyja_UtoNev":
                            valuetext = dolg.autonev1;
                            break;
                        case "SingleT_Ker_Anyja_UtoNev2":
                            valuetext = dolg.autonev2;
                            break;
                        case "SingleT_Ker_Szulhely_Telepules":
                            valuetext = dolg.szulhely;
                            break;
                        case "Date_Ker_Szul_Ido":
                            if (dolg.szuldat != null)
                            {
                                valuetext = dolg.szuldat.Value.ToString("yyyy-MM-dd");
                            }
                            break;
                    }

                    if (writedata)
                    {
                        value.InnerText = valuetext;

                        data.AppendChild(identifier);
                        data.AppendChild(value);

                        chapter1.AppendChild(data);
                    }
                }
                
                // Here the table and the Tovabbra group go into chapter1, because this form has no
                // second chapter. Their identifiers match Felad's b95Gyes/c10kGyet block, but they
                // are written whatever IgenyeltEllatas is.
                XmlElement table1 = doc.CreateElement("table");
                XmlElement tid1 = doc.CreateElement("identifier");
                tid1.InnerText = "PPanel_KerKep_Ism";
                table1.AppendChild(tid1);

                XmlElement row1 = doc.CreateElement("row");
                string[] kerelem2 = new string[4] { "Date_KerKeptelen_Tol", "Date_KerKeptelen_Ig", "DropDown_Kerkeptelen_Kod", "Checkbox_Korhazi" };

                foreach (string t in kerelem2)
                {
                    XmlElement data = doc.CreateElement("data");
                    XmlElement identifier = doc.CreateElement("identifier");
                    identifier.InnerText = t;
                    XmlElement value = doc.CreateElement("value");

                    string forvalue = string.Empty;
                    switch (t)
                    {
                        case "Date_KerKeptelen_Tol":
                            if (m_EBEllat.KeresokeptelensegTol != null)
                            {
                                forvalue = m_EBEllat.KeresokeptelensegTol.Value.ToString("yyyy-MM-dd");
                            }
                            break;
                        case "Date_KerKeptelen_Ig":
                            if (m_EBEllat.KeresokeptelensegIg != null)
                            {
                                forvalue = m_EBEllat.KeresokeptelensegIg.Value.ToString("yyyy-MM-dd");
                            }
                            break;
                        case "DropDown_Kerkeptelen_Kod":
                            forvalue = m_EBEllat.KeresoKeptelensegKod.ToString();
                            break;
                        case "Checkbox_Korhazi":
                            forvalue = "0";
                            break;
                    }
                    value.InnerText = forvalue;

                    data.AppendChild(identifier);
                    data.AppendChild(value);

                    row1.AppendChild(data);
                }

                table1.AppendChild(row1);
                chapter1.AppendChild(table1);

                string[] kerelem3 = new string[3] { "Radio_Tovabbra_KerKeptelen_Igen", "Radio_Tovabbra_KerKeptelen_Nem", "Radio_Tovabbra_KerKeptelen_TECH" };

                foreach (string t in kerelem3)
                {
                    XmlElement data = doc.CreateElement("data");
                    XmlElement identifier = doc.CreateElement("identifier");
                    identifier.InnerText = t;
                    XmlElement value = doc.CreateElement("value");

                    string forvalue = string.Empty;
                    switch (t)
                    {
                        case "Radio_Tovabbra_KerKeptelen_Igen":
                            if (EBEllat.TovabbraIsKeresoKeptelen)
                            {
                                forvalue = "1";
                            }
                            else forvalue = "0";
                            break;
                        case "Radio_Tovabbra_KerKeptelen_Nem":
                            if (EBEllat.TovabbraIsKeresoKeptelen)
                            {
                                forvalue = "0";
                            }
                            else forvalue = "1";
                            break;
                        case "Radio_Tovabbra_KerKeptelen_TECH":
                            forvalue = "0";
                            break;
                    }
                    value.InnerText = forvalue;

                    data.AppendChild(identifier);
                    data.AppendChild(value);

                    chapter1.AppendChild(data);
                }
             
                // The chapter and form are attached only once they are complete, and saving is the
                // last step inside the try.
                form.AppendChild(chapter1);
                doc.AppendChild(form);

                doc.Save(XmlName);

            }
            catch (Exception kiv)
            {
                _errormess = kiv.Message;
                retval = false;
            }

            return retval;
        }

        /// <summary>
        /// Opens a modal DolgAlkKijelolPopup with an empty preselection list, KellOsszesKijelol
        /// false and CsakEgyetValassz true. Owner ties the popup to the window that hosts this
        /// control. The Closed handler is attached before ShowDialog, so it runs when the popup
        /// closes.
        /// </summary>
        private void kijelolButton_Click(object sender, RoutedEventArgs e)
        {
            DolgAlkKijelolPopup popup = new DolgAlkKijelolPopup(dbclient, new List<int>());
            popup.Owner = Window.GetWindow(this);
            popup.KellOsszesKijelol = false;
            popup.CsakEgyetValassz = true;
            popup.WindowTitle = "Dolgozó kijelölése";
            popup.Closed += dolgalkkijel_Closed;
            popup.ShowDialog();
        }

        /// <summary>
        /// Copies DolgKod, DolgAlkId, DolgozoNev and AlkKar from the marked entry into EBEllat. If
        /// nothing is marked, the record keeps its previous values. If several are marked, the last
        /// one in DolgAlkRecords wins, because the loop does not stop early. Felad and FeladFoly
        /// later load the Dolgozo and Dolgalk records by exactly these two keys.
        /// </summary>
        private void dolgalkkijel_Closed(object sender, EventArgs e)
        {
            DolgAlkKijelolPopup popup = sender as DolgAlkKijelolPopup;
            if (popup != null)
            {
                foreach (MarkableDolgAlkRecord rec in popup.DolgAlkRecords)
                {
                    if (rec.Kijelolt)
                    {
                        EBEllat.DolgKod = rec.DolgKod;
                        EBEllat.DolgAlkId = rec.DolgAlkId;
                        EBEllat.DolgNev = rec.DolgozoNev;
                        EBEllat.AlkAzon = rec.AlkKar;
                    }
                }
            }
        }

    }
}
