/*
 * Copies flags kept in each record's free-form "ta" XML list into two structured XML blobs per
 * record, after the user confirms. The click handler fetches all records through the data provider
 * passed to the constructor. For each record it parses both existing blobs and reads the
 * name/value pairs. A switch maps known names onto fields of the two objects, and only the blobs
 * that changed are serialized and written back. The first failed write shows an error, sets a flag
 * and stops the loop, so the success message appears only when no write failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Serialization;
using System.Xml.Linq;

namespace berdotnet
{
    public partial class wind_tovabbiattolt : UserControl
    {
        /// <summary>
        /// Set once by the constructor; the click handler uses it for every read, parse, serialize
        /// and save.
        /// </summary>
        private berdataprovider dbclient = null;

        /// <summary>
        /// The provider passed in supplies both data access and the XML conversion of the two blob
        /// types.
        /// </summary>
        public wind_tovabbiattolt(berdataprovider DBClient)
        {
            InitializeComponent();
            // Bindings in the markup resolve against this control instance itself.
            this.DataContext = this;

            dbclient = DBClient;
        }

        private void TovabbiAttolt_Click(object sender, RoutedEventArgs e)
        {
            // Passed by ref to both save calls; on failure it carries the error text shown to the
            // user.
            string hiba = string.Empty;
            bool isHiba = false;
            // Any answer other than OK leaves the data untouched and shows nothing further.
            if (MessageBox.Show("Ez a menüpont arra szolgál, hogy a korábban a továbbiadatoknál nyilvántartott adatokat, mint pl. vállalkozás főtevékenysége középfokú végzettséget " +
                " kíván, bevallást egyéni vállalkozóként / mezőgazdasági őstermelőként / mezőgazdasági őstermelőlént 8 millió alatti árbevétellel adja be, ekho értékhatára áttöltse a dolgozó alkalmazáshoz illetve az őstermelői adatokhoz." +
                "Kizárólag akkor indítsa el, ha ezeket az adatokat még nem töltötte ki a folgozó alkalmazás illetve az őstermelői adatoknál. Indulhat az áttöltés?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                // The wait cursor stays only for the using block, so it is restored before the
                // final message box.
                using (new StackedCursorOverride(Cursors.Wait))
                {
                    List<DolgozoAdatTovabbiAttolteshez> dolgozok = dbclient.GetAllDolgozoForTovabbiAdatAttolteshez();
                    foreach (DolgozoAdatTovabbiAttolteshez dolgozo in dolgozok)
                    {
                        // Both blobs are parsed for every record, but each is written back only if
                        // one of the cases below changed it.
                        dolgegyebtipus dolgEgyeb = dbclient.DolgEgyedAdatXmlbol(dolgozo.dolg_egyeb);
                        dolgalkegyebtipus dolgAlkEgyeb = dbclient.DolgalkEgyedAdatXmlbol(dolgozo.dolg_alk_egyeb);
                        // Records with a null or empty list are skipped entirely and count as
                        // success.
                        if (!string.IsNullOrEmpty(dolgozo.dolg_tovabbi))
                        {
                            XDocument xmlDoc = XDocument.Parse(dolgozo.dolg_tovabbi);
                            // Every "ta" descendant becomes a pair of its upper-cased "nev"
                            // attribute and its text. Names therefore match regardless of case,
                            // but values are compared case-sensitively. A "ta" element lacking
                            // "nev" throws here. For duplicate names the later pair is applied
                            // last.
                            var elements = xmlDoc.Descendants("ta").Select(xe => new fj<string, string>(xe.Attribute("nev").Value.ToUpper(), xe.Value)).ToList();
                            // Separate flags let each blob be saved independently, so an unchanged
                            // blob is not rewritten.
                            bool modDolgEgyeb = false;
                            bool modDolgAlkEgyeb = false;
                            foreach (fj<string, string> element in elements)
                            {
                                // Names not listed here are ignored.
                                switch (element.valtnev)
                                {
                                    case "I_SZAKKEPZ":
                                        // Applies only to alk_azon D, P, V or G, and only when the
                                        // value is "I"; other values leave the field as parsed.
                                        if (dolgozo.alk_azon == "D" || dolgozo.alk_azon == "P" || dolgozo.alk_azon == "V" || dolgozo.alk_azon == "G")
                                        {
                                            if (element.ertekstr == "I")
                                            {
                                                dolgAlkEgyeb.FotevekenysegKozepfoku = 1;
                                                modDolgAlkEgyeb = true;
                                            }
                                        }
                                        break;
                                    case "I_EVNEMKI":
                                        if (dolgozo.alk_azon == "D" || dolgozo.alk_azon == "P" || dolgozo.alk_azon == "V")
                                        {
                                            if (element.ertekstr == "X")
                                            {
                                                dolgAlkEgyeb.BevallastEgyeniVallalkozokentAdjabe = 1;
                                                modDolgAlkEgyeb = true;
                                            }
                                        }
                                        break;
                                    case "I_OSTERMEL":
                                        if (element.ertekstr == "X")
                                        {
                                            // This and the next case set different fields of the
                                            // same OstermeloAdat sub-object and need no alk_azon
                                            // match.
                                            dolgEgyeb.OstermeloAdat.BevallasOstermelokent8MillioAlatt = 1;
                                            modDolgEgyeb = true;
                                        }
                                        break;
                                    case "I_OSTERNEL":
                                        if (element.ertekstr == "X")
                                        {
                                            dolgEgyeb.OstermeloAdat.BevallasOstermelokent = 1;
                                            modDolgEgyeb = true;
                                        }
                                        break;
                                    case "I_EKHOER17":
                                        // Only alk_azon 1, 2 or 4 qualify. A value of "2", for
                                        // example, is converted and stored as 2.
                                        if (dolgozo.alk_azon == "1" || dolgozo.alk_azon == "2" || dolgozo.alk_azon == "4")
                                        {
                                            if (element.ertekstr == "1" || element.ertekstr == "2" || element.ertekstr == "3")
                                            {
                                                dolgAlkEgyeb.EkhoAlaEsoBevetelErtekHatara = Convert.ToInt16(element.ertekstr);
                                                modDolgAlkEgyeb = true;
                                            }
                                        }
                                        break;
                                    case "I_KULFBIZT":
                                        if (dolgozo.alk_azon == "Z")
                                        {
                                            if (element.ertekstr == "X")
                                            {
                                                dolgAlkEgyeb.EfoglKulfBizt = 1;
                                                modDolgAlkEgyeb = true;
                                            }
                                        }
                                        break;
                                    case "I_KTG2MOD":
                                        // Because the value must be one of these literal digits,
                                        // the conversion cannot fail. "3" stores 3, while "4" or
                                        // an empty value is ignored.
                                        if (element.ertekstr == "0" || element.ertekstr == "1" || element.ertekstr == "2" || element.ertekstr == "3")
                                        {
                                            dolgEgyeb.KoltsOnallo = Convert.ToInt16(element.ertekstr);
                                            modDolgEgyeb = true;
                                        }
                                        break;
                                    case "I_KTGMOD2":
                                        // Unlike I_KTG2MOD, the value "1" is not accepted here.
                                        if (element.ertekstr == "0" || element.ertekstr == "2" || element.ertekstr == "3")
                                        {
                                            dolgEgyeb.KoltsNemOnallo = Convert.ToInt16(element.ertekstr);
                                            modDolgEgyeb = true;
                                        }
                                        break;
                                    case "I_KULKTGM":
                                        // Zero is not accepted for this field.
                                        if (element.ertekstr == "1" || element.ertekstr == "2" || element.ertekstr == "3")
                                        {
                                            dolgEgyeb.KoltsKulfoldi = Convert.ToInt16(element.ertekstr);
                                            modDolgEgyeb = true;
                                        }
                                        break;
                                }
                            }
                            if (modDolgEgyeb)
                            {
                                // The whole modified object is reserialized and replaces the
                                // stored blob keyed by dolg_kod.
                                string xmltartalom = dbclient.DolgEgyebAdatXmlbe(dolgEgyeb);
                                if (!dbclient.DolgEgyebAdatCserel(dolgozo.dolg_kod, xmltartalom, ref hiba))
                                {
                                    MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                    isHiba = true;
                                    // This break leaves the record loop, so remaining records are
                                    // not processed. Records already saved stay saved, and this
                                    // record's second blob is not attempted.
                                    break;
                                }
                            }
                            if (modDolgAlkEgyeb)
                            {
                                // The second blob is keyed by dolg_alk_id rather than dolg_kod.
                                string xmltartalom = dbclient.DolgalkEgyebAdatXmlbe(dolgAlkEgyeb);
                                if (!dbclient.DolgAlkEgyebAdatCserel(dolgozo.dolg_alk_id,xmltartalom, ref hiba))
                                {
                                    MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                    isHiba = true;
                                    // Same stop as above: the record loop ends after the first
                                    // failed write.
                                    break;
                                }
                            }
                        }
                    }
                }
                // Shown when every attempted write succeeded, including the case where no record
                // needed any change.
                if (!isHiba)
                {
                    MessageBox.Show("Az adatok áttöltése sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
        }
    }
}
