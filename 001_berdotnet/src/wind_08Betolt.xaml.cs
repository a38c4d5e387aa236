/*
 * Imports employee and company data from a form XML file. The user picks a file, and the start
 * button parses it, then shows a popup with the employees found and a window listing errors per
 * employee. XmlBeolvas walks every nyomtatvany element and derives the form kind and year code
 * from the form identifier. It hands each mezok subtree to CegadatAdd for 08A forms and to
 * EgyDolgozoAdd for 08M forms. Both helpers write into the shared beolvasott field, which
 * ButtonIndit_Click replaces before each run and reads afterwards. The Indithat property combines
 * the chosen file name with a count of binding validation errors so the view can tell whether a
 * run may start.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml;
using System.IO;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_08Betolt.xaml
    /// </summary>
    public partial class wind_08Betolt : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Data provider received in the constructor. It supplies the current company, tax number
        /// existence checks, citizenship code lookup, parameter values for the family allowance,
        /// and the conversion of address and extra data objects.
        /// </summary>
        berdataprovider dbclient = null;
        /// <summary>
        /// Backing field of XmlName. It stays empty until the user confirms a file in the dialog,
        /// and while it is blank Indithat is false.
        /// </summary>
        private string m_XmlName = string.Empty;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Number of validation errors currently active in the view, kept up to date by
        /// Validation_Error. Indithat requires it to be zero.
        /// </summary>
        private int m_ErrorCount = 0;
        
        /// <summary>
        /// Holds the company data, the declaration period dates and the list of accepted employees
        /// of the latest run. ButtonIndit_Click replaces it with a new instance before every
        /// import, so values from an earlier file cannot mix into a new one.
        /// </summary>
        private BeolvasottAdatok beolvasott = new BeolvasottAdatok();

        /// <summary>
        /// Setting DataContext to the control itself lets the view bind straight to XmlName and
        /// Indithat.
        /// </summary>
        public wind_08Betolt(berdataprovider DBClient)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
        }

        public string XmlName
        {
            get { return m_XmlName; }

            // The setter returns early on an unchanged value, so no change events are raised for
            // it.
            set
            {
                if (m_XmlName == value)
                    return;

                m_XmlName = value;

                // The null check covers the case where nothing has subscribed to PropertyChanged
                // yet.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("XmlName"));
                    // Indithat has no setter and is computed from m_XmlName, so a change of the
                    // file name must also announce Indithat for bindings on it to refresh.
                    PropertyChanged(this, new PropertyChangedEventArgs("Indithat"));
                }
            }
        }

        /// <summary>
        /// True only when a non-blank file name is set and no validation error is active. For
        /// example, with a file chosen but one active error it stays false until that error is
        /// removed and the count returns to zero.
        /// </summary>
        public bool Indithat
        {
            get
            {
                return !String.IsNullOrWhiteSpace(m_XmlName) && m_ErrorCount == 0;
            }
        }

        /// <summary>
        /// Counts the validation errors reported by bindings. An Added action increments the count
        /// and any other action (the removal of an error) decrements it, so the count follows the
        /// errors as they appear and clear. Each change re-announces Indithat so the start control
        /// can enable or disable itself.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Indithat"));
        }
        private void ButtonXmlName_Click(object sender, RoutedEventArgs e)
        {
            // The file dialog starts in the program directory and shows only .xml files.
            Microsoft.Win32.OpenFileDialog op = new Microsoft.Win32.OpenFileDialog();
            op.InitialDirectory = mproc.ExePath();
            op.Filter = "XML Files (*.xml)|*.xml;";
            bool? rVal = op.ShowDialog();
            // ShowDialog returns a nullable bool, so only an explicit true (a confirmed choice)
            // changes XmlName. Cancel gives false and leaves the earlier name in place. The
            // assignment goes through the property setter, so Indithat is refreshed as well.
            if (rVal == true)
            {
                XmlName = op.FileName;
            }
        }
        /// <summary>
        /// Runs one import. It parses the chosen file, asks for confirmation when the file belongs
        /// to a different company than the current one, then opens the popup with the new
        /// employees. Any collected import errors are shown at the end, whether or not the popup
        /// was opened.
        /// </summary>
        private void ButtonIndit_Click(object sender, RoutedEventArgs e)
        {
            List<string> hibalista = new List<string>();
            // A new container for every run, because XmlBeolvas and its helpers only add to or
            // overwrite it, and a leftover employee list would otherwise reappear in the popup.
            beolvasott = new BeolvasottAdatok();
            // XmlBeolvas fills beolvasott and hands back its error list through the ref parameter.
            // It returns false when the file cannot be opened or read, or when it contains no
            // nyomtatvany element.
            bool modpossible = XmlBeolvas(XmlName, ref hibalista);

           
            if (modpossible)
            {
                bool lehetCegOpen = true;
                // If the provider returns no current company, the comparison is skipped and the
                // import proceeds as if the file matched.
                Bceg bceg = dbclient.GetBcegAdat();
                if (bceg != null)
                {
                    // A difference in either the tax number or the tax code field triggers the
                    // question. Answering No suppresses the popup, but the error window below is
                    // still shown when errors exist.
                    if ((bceg.ceg_adoszam != beolvasott.cegadat.ceg_adoszam) || (bceg.ceg_adojel != beolvasott.cegadat.ceg_adojel))
                    {
                        if (System.Windows.MessageBox.Show("A kiválasztott xml nem az aktuális cég adatait tartalmazza. Ennek ellenére szeretné beolvasni az adatokat?",
                                "Kérdés", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                        {
                            lehetCegOpen = false;
                        }

                    }
                }
                if (lehetCegOpen)
                {
                    // EgyDolgozoAdd only adds employees whose tax number is not already stored, so
                    // an empty list means every employee in the file is already known, or the file
                    // had no readable employee forms. An information message is shown instead of
                    // the popup.
                    if (beolvasott.dolgozok.Count == 0)
                    {
                        System.Windows.MessageBox.Show("A kiválasztott xml nem tartalmaz olyan dolgozót, aki még nincs rögzítve a cégben.",
                                               "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        // The popup is modal and owned by the main window. It receives the
                        // provider and the whole read data, including the company part.
                        BeolvasottDolgozokPopup popup = new BeolvasottDolgozokPopup(dbclient, beolvasott);
                        popup.Owner = Application.Current.MainWindow;
                        popup.WindowTitle = "Beolvasott adatok";
                        popup.ShowDialog();
                    }
                }
            }


            // Shown even when the import was cancelled by the company check or ended with no
            // employees. Show is non-modal, so the user can keep working while the list stays
            // open.
            if (hibalista.Count > 0)
            {
                HibauzWindow hib = new HibauzWindow();
                hib.Owner = System.Windows.Window.GetWindow(this);
                hib.WindowTitle = "Importálási hibák";
                hib.Hibauzenetek = hibalista;

                hib.Show();
            }
        }


        /// <summary>
        /// Parses the file and dispatches form contents to the two reader helpers. It returns true
        /// unless opening or reading throws or no nyomtatvany element is found. Per-employee
        /// failures do not change the result; they only add messages to the list returned through
        /// _hibalista.
        /// </summary>
        private bool XmlBeolvas(string xmlfilename, ref List<string> _hibalista)
        {
            string errormess = string.Empty;
            // A local list gathers the messages and is copied to the ref parameter only after
            // reading completes. When an exception is thrown earlier, the caller's list stays as
            // it was passed in.
            List<string> hibalista = new List<string>();
            // The file is opened inside the try block, so an unreadable or missing path returns
            // false.
            XmlReader reader = null;
            bool retVal = true;
            bool talalt = false;
            // Declared outside the loops, so the form kind and year code keep their values from
            // one nyomtatvany element to the next. A form without an identifier is therefore
            // handled as if it were the previous form's kind.
            string nyomtfajta = string.Empty; // 08A
            string nyev = string.Empty; // 21/22/31

            try
            {
                // XmlReader.Create throws for a missing or unreadable path. The catch below turns
                // that into a false result without a message box.
                reader = XmlReader.Create(xmlfilename);
                // The whole read runs inside the delegate passed to ProgressDialog.Execute. The
                // variables talalt, nyomtfajta, nyev and hibalista are captured by the lambda and
                // read again after Execute returns. bw is used only to send progress labels.
                var result = ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Adatok importálása...", (bw) =>
                {
                    while (reader.Read())
                    {
                        // At this level only nyomtatvany elements are examined and every other
                        // node is skipped. talalt records that at least one such element exists,
                        // which is the sole format check performed.
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "nyomtatvany") // A legkisebb node-keresési egység a nyomtatványnode-ok
                        {
                            talalt = true;
                            // ReadSubtree limits reader1 to the current form, so the inner loop
                            // ends at that form's end tag and the outer reader continues with the
                            // next form.
                            XmlReader reader1 = reader.ReadSubtree(); // végigiterálunk a nyomtatványnode-okon belül. a reader1 az első nyomtatványnode
                            while (reader1.Read())
                            {
                                if (reader1.NodeType == XmlNodeType.Element && reader1.Name == "nyomtatvanyinformacio")
                                {
                                    // reader2 covers only the information block, so the identifier
                                    // search cannot run into the fields of the form.
                                    XmlReader reader2 = reader1.ReadSubtree();
                                    while (reader2.Read())
                                    {
                                        if (reader2.NodeType == XmlNodeType.Element && reader2.Name == "nyomtatvanyazonosito")
                                        {
                                            string ny = reader2.ReadElementContentAsString();
                                            // The identifier is split by position. For example,
                                            // "2108A" gives nyev "21" from characters 0–1 and
                                            // nyomtfajta "08A" from characters 2–4. An identifier
                                            // shorter than five characters, or an empty one,
                                            // clears both values, so the fields of that form are
                                            // ignored.
                                            if (!String.IsNullOrEmpty(ny) && ny.Length > 4)
                                            {
                                                nyomtfajta = ny.Substring(2, 3);
                                                nyev = ny.Substring(0, 2);
                                            }
                                            else
                                            {
                                                nyomtfajta = string.Empty;
                                                nyev = string.Empty;
                                            }
                                        }
                                    }
                                }

                                // mezok is only acted on once nyomtfajta is known, so within a
                                // form the information block must come before its fields. For 08A
                                // forms the fields go to CegadatAdd; its result and message are
                                // not added to the error list here.
                                if (nyomtfajta == "08A")
                                {
                                    if (reader1.NodeType == XmlNodeType.Element && reader1.Name == "mezok")
                                    {
                                        XmlReader reader_2 = reader1.ReadSubtree();
                                        CegadatAdd(reader_2, nyev, ref hibalista, ref errormess);
                                    }
                                }
                                // For 08M forms each mezok element is one employee. A message is
                                // added only when EgyDolgozoAdd returns false with text. Employees
                                // that already exist return true with an empty message and leave
                                // no entry.
                                if (nyomtfajta == "08M")
                                {
                                    if (reader1.NodeType == XmlNodeType.Element && reader1.Name == "mezok")
                                    {
                                        XmlReader reader_2 = reader1.ReadSubtree();
                                        string dolgneve = string.Empty;
                                        if (!EgyDolgozoAdd(reader_2, nyev, ref dolgneve, ref hibalista, ref errormess) && !String.IsNullOrEmpty(errormess))
                                            hibalista.Add(errormess);
                                        // The progress label is built from the employee's name.
                                        // For a skipped existing employee the name is empty, so
                                        // only the suffix is shown.
                                        ProgressDialog.ProgressDialog.Report(bw, dolgneve + " adatai");
                                    }
                                }

                            }
                        }
                    }
                }, ProgressDialog.ProgressDialogSettings.WithSubLabel);

                // The reader is closed only after the delegate has finished. It is not reached
                // when an exception is thrown earlier.
                reader.Close();
                _hibalista = hibalista;

                // With no nyomtatvany element at all, the file is treated as the wrong format: the
                // result becomes false and a warning text is prepared.
                if (!talalt)
                {
                    retVal = false;
                    errormess = "Nem megfelelő xml formátum";
                }

                   

                // The warning is shown only when the result is false and a text exists. At this
                // point that happens only in the missing-form case above.
                if (!retVal && !String.IsNullOrEmpty(errormess))
                {
                    System.Windows.MessageBox.Show(errormess, "Figyelmeztetés", MessageBoxButton.OK, MessageBoxImage.Warning);
                }


                    
            }
            catch
            {
                // Any exception from opening, reading or the progress dialog gives false with no
                // message box and no transfer of the error list.
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Reads one employee's mezo elements into a new BeolvasottDolgozoAdat and, when the
        /// employee is not yet known, adds it to beolvasott.dolgozok. Fields are matched by their
        /// eazon attribute: first against fixed identifiers, then against page-numbered identifiers
        /// for three child pages and five employment pages. Derived values such as discount type,
        /// employment code and family allowance amount are computed after all fields are read.
        /// Returns false with the exception text in errormess when a conversion fails outside the
        /// local try blocks; the employee is then not added.
        /// </summary>
        private bool EgyDolgozoAdd(XmlReader ddr, string nyev, ref string dolgneve, ref List<string> hibalist, ref string errormess)
        {
            bool retVal = true;
            errormess = string.Empty;
            dolgneve = string.Empty;
            BeolvasottDolgozoAdat ddat = new BeolvasottDolgozoAdat();
            // Set when the employee's tax number already exists in the database. The read loop
            // stops right after that field and nothing is added.
            bool DolgVagyOHRontott = false;

            // Collects extra fields that are later turned into dolg_egyeb through
            // DolgEgyebAdatXmlbe.
            dolgegyebtipus dolgozoegyebtipus = new dolgegyebtipus();

            // safety-kr mankózunk tizedes ertek olvasasnal
            string kedvTipus2 = string.Empty;
            // A single value serves all five pages, so a later page overwrites what an earlier
            // page set. The amounts are only compared against zero when the discount type is
            // chosen.
            decimal d0692A = new decimal();
            decimal d0693A = new decimal();

            // Twelve slots hold three pages of four rows, indexed as (page − 1) * 4 + row.
            // Pre-filling them gives the later field assignments an object to write into, and
            // gives the string checks empty text instead of null.
            for (int i = 0; i < 12; i++)
            {
                ddat.kedveztipus[i] = string.Empty;
                ddat.gyerekek[i] = new Hozzat();
                ddat.csaladikedv[i] = new Bakhmin();
            }
            // Five slots, one per employment page, indexed as page − 1.
            for (int i = 0; i < 5; i++)
            {
                ddat.dolgalkok[i] = new Dolgalk();
                ddat.i_ujkod[i] = string.Empty;
                ddat.i_tbjment[i] = string.Empty;
            }

            #region --- XmlReaderrel bejarjuk az egész node-ot ---
            // Errors that are not caught locally, such as a non-numeric gender, a badly formed
            // date, or a mezo without an eazon attribute, end the whole employee in the catch
            // below.
            try
            {
                bool tovabblepett = false;
                // ReadElementContentAsString leaves the reader on the node after the element it
                // consumed. When tovabblepett is true the reader already sits on an unprocessed
                // node, so Read is skipped; otherwise a mezo directly following a consumed one
                // would be passed over.
                while (tovabblepett || ddr.Read()) // mindent beolvasunk
                {
                    tovabblepett = false;
                    if (ddr.NodeType == XmlNodeType.Element && ddr.Name == "mezo")
                    {
                        // GetAttribute returns null when the attribute is absent. The switch then
                        // matches nothing, but the Replace call in the page loops throws, so the
                        // employee ends in the catch.
                        string eazon = ddr.GetAttribute("eazon");
                        switch (eazon)
                        {
                            case "0A0001C018A": ddat.dolgadat.vezeteknev = ddr.ReadElementContentAsString(); break; // Neve
                            case "0A0001C019A":
                                string ugyfevisznev = ddr.ReadElementContentAsString();
                                // Empty entries are removed, so repeated spaces do not produce
                                // blank names. Only the first two words are kept, each cut to 20
                                // characters. For example, "a bb ccc" gives utonev1 "a" and
                                // utonev2 "bb", and the third word is dropped.
                                var words = !string.IsNullOrWhiteSpace(ugyfevisznev) ? ugyfevisznev.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries) : null;
                                if ((words != null) && (words.Length > 0))
                                {
                                    ddat.dolgadat.utonev1 = words[0].Length > 20 ? words[0].Substring(0, 20) : words[0];
                                    if (words.Length > 1) ddat.dolgadat.utonev2 = words[1].Length > 20 ? words[1].Substring(0, 20) : words[1];
                                }
                                break; // keresztnev
                            case "0A0001C007A":
                                ddat.dolgadat.adoszam = ddr.ReadElementContentAsString();
                                // An already stored tax number marks the employee as one to skip.
                                // The check at the end of the loop body stops reading right after
                                // this field.
                                if (dbclient.AdoazonExists(ddat.dolgadat.adoszam))
                                {
                                    DolgVagyOHRontott = true;
                                }
                                break;
                            case "0A0001C008A":
                                string neme = ddr.ReadElementContentAsString();
                                if (!String.IsNullOrEmpty(neme))
                                {
                                    // The stored value is one less than the file value, so "1"
                                    // becomes 0 and "2" becomes 1. Non-numeric text throws and
                                    // ends the employee in the outer catch.
                                    ddat.dolgadat.neme = (short?)(Convert.ToInt32(neme) - 1);
                                }
                                break;
                            case "0A0001C009A":
                                string allampolg = ddr.ReadElementContentAsString();
                                if (!String.IsNullOrEmpty(allampolg))
                                {
                                    // The file's citizenship value is translated through AllamKod3
                                    // of the provider.
                                    ddat.dolgadat.allampolg = dbclient.AllamKod3(allampolg);
                                }
                                break;
                            // OH-hoz
                            case "0A0001C010A": dolgozoegyebtipus.TermAdoszam = ddr.ReadElementContentAsString(); break;
                            case "0A0001C013A": dolgozoegyebtipus.OstermeloAdat.OstermeloIgazolvanySzam = ddr.ReadElementContentAsString(); break;
                            case "0A0001C015A": dolgozoegyebtipus.OstermeloAdat.CsaladiGazdNyilvSzam = ddr.ReadElementContentAsString(); break;
                            case "0A0001C016A": dolgozoegyebtipus.OstermeloAdat.FELIRAzonosito = ddr.ReadElementContentAsString(); break;

                            // Születési adatok
                            case "0A0001C027A": ddat.dolgadat.szulhely = ddr.ReadElementContentAsString(); break; // SzulHely
                            case "0A0001C028A":
                                string dolsztulidat = ddr.ReadElementContentAsString();
                                // Dates use the exact pattern yyyyMMdd; for example "19850314"
                                // becomes 14 March 1985. Any other shape throws a FormatException,
                                // which ends the employee.
                                if (!String.IsNullOrWhiteSpace(dolsztulidat)) ddat.dolgadat.szuldat = System.Xml.XmlConvert.ToDateTime(dolsztulidat, "yyyyMMdd"); // Szuldat
                                break;
                            case "0A0001D001A": ddat.dolgadat.tajszam = ddr.ReadElementContentAsString(); break; //TAJ szám

                            // Születési név
                            case "0A0001C023A":
                                string szvezeteknev = ddr.ReadElementContentAsString();
                                // The birth surname is cut to its first 40 characters.
                                ddat.dolgadat.szvezeteknev = szvezeteknev.Length > 40 ? szvezeteknev.Substring(0, 40) : szvezeteknev; // SzVezeteknev
                                break;
                            case "0A0001C024A":
                                string szkeresztnev = ddr.ReadElementContentAsString();
                                // Same rule as the current given names: at most two words, each
                                // cut to 20 characters.
                                var szstrings = !string.IsNullOrWhiteSpace(szkeresztnev) ? szkeresztnev.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries) : null;
                                if ((szstrings != null) && (szstrings.Length > 0))
                                {
                                    ddat.dolgadat.szutonev1 = szstrings[0].Length > 20 ? szstrings[0].Substring(0, 20) : szstrings[0];
                                    if (szstrings.Length > 1) ddat.dolgadat.szutonev2 = szstrings[1].Length > 20 ? szstrings[1].Substring(0, 20) : szstrings[1];
                                }
                                break;
                            //Anyja neve
                            case "0A0001C025A":
                                string avezeteknev = ddr.ReadElementContentAsString();
                                // The surname is cut to 40 characters, matching the birth surname
                                // rule.
                                ddat.dolgadat.avezeteknev = avezeteknev.Length > 40 ? avezeteknev.Substring(0, 40) : avezeteknev; // AVezeteknev
                                break;
                            case "0A0001C026A":
                                string akeresztnev = ddr.ReadElementContentAsString();
                                // Same two-word, 20-character rule as the other given names.
                                var anstrings = !string.IsNullOrWhiteSpace(akeresztnev) ? akeresztnev.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries) : null;
                                if ((anstrings != null) && (anstrings.Length > 0))
                                {
                                    ddat.dolgadat.autonev1 = anstrings[0].Length > 20 ? anstrings[0].Substring(0, 20) : anstrings[0];
                                    if (anstrings.Length > 1) ddat.dolgadat.autonev2 = anstrings[1].Length > 20 ? anstrings[1].Substring(0, 20) : anstrings[1];
                                }
                                break;

                            case "0A0001C017A": ddat.dolgadat.titulus = ddr.ReadElementContentAsString(); break; // Titulus

                            // Hazastárs
                            case "0C0001E0338AA": // Hazastárs adószáma
                                string hozzatadosz = ddr.ReadElementContentAsString();
                                // A blank spouse tax number leaves the field unset, and that field
                                // later decides VanElsohazas.
                                if (!String.IsNullOrWhiteSpace(hozzatadosz)) ddat.hazastars.hozzat_adosz = hozzatadosz;
                                break;
                            case "0C0001E0338BA":
                                string fullnev = ddr.ReadElementContentAsString();
                                if (!String.IsNullOrWhiteSpace(fullnev))
                                {
                                    // This split uses single spaces and keeps empty entries. The
                                    // first part is the surname and the next two are given names,
                                    // so "A B C D" stores A, B and C and drops D. A double space
                                    // produces an empty part at that position.
                                    string[] spstring = fullnev.Split(' ');
                                    if (spstring.Length > 0)
                                    {
                                        ddat.hazastars.hozzat_vezeteknev = spstring[0];
                                        if (spstring.Length > 1)
                                        {
                                            ddat.hazastars.hozzat_utonev1 = spstring[1];
                                            if (spstring.Length > 2) ddat.hazastars.hozzat_utonev2 = spstring[2];
                                        }
                                    }
                                }
                                break;

                            // Kedvezmények                            
                            case "0C0001C0319AA": // 215-ös jogcím. ha 21-es a lap
                                // The year code decides the destination. 0319AA is read only for
                                // "21". 0320AA goes to adokev for "21" and to hazkedv otherwise.
                                // 0321AA is read only for "22". A value that cannot be read as a
                                // decimal is swallowed and leaves the field as it was.
                                if (nyev == "21")
                                {
                                    try { ddat.hazkedv.hkedv_igenybevett = ddr.ReadElementContentAsDecimal(); }
                                    catch { }
                                }
                                break;
                            case "0C0001C0320AA": // 215-ös jogcím si nem 21-es 
                                if (nyev == "21")
                                {
                                    try { ddat.adokev.akedv_igenybevett = ddr.ReadElementContentAsDecimal(); }
                                    catch { }
                                }
                                else
                                {
                                    try { ddat.hazkedv.hkedv_igenybevett = ddr.ReadElementContentAsDecimal(); }
                                    catch { }
                                }
                                break;
                            case "0C0001C0321AA": // SZJA
                                if (nyev == "22")
                                {
                                    try { ddat.adokev.akedv_igenybevett = ddr.ReadElementContentAsDecimal(); }
                                    catch { }
                                }
                                break;
                            case "0D0001C0345AA":
                                try
                                {
                                    // Only 1 and 2 are mapped, to 0 and 2. Any other number, or
                                    // non-integer text, leaves akedv_igenybevevo unchanged.
                                    int adokedv023 = ddr.ReadElementContentAsInt();
                                    if (adokedv023 == 1) ddat.adokev.akedv_igenybevevo = 0;
                                    if (adokedv023 == 2) ddat.adokev.akedv_igenybevevo = 2;
                                }
                                catch { }
                                break;
                            case "0D0001C0346AA": ddat.adokev.akedv_adojel = ddr.ReadElementContentAsString(); break;
                            case "0D0001C0346BA":
                                string familynev = ddr.ReadElementContentAsString();
                                if (!String.IsNullOrWhiteSpace(familynev))
                                {
                                    // Same single-space split as the spouse name: surname, then up
                                    // to two given names.
                                    string[] spstring = familynev.Split(' ');
                                    if (spstring.Length > 0)
                                    {
                                        ddat.adokev.akedv_veznev = spstring[0];
                                        if (spstring.Length > 1)
                                        {
                                            ddat.adokev.akedv_unev1 = spstring[1];
                                            if (spstring.Length > 2) ddat.adokev.akedv_unev2 = spstring[2];
                                        }
                                    }
                                }
                                break;

                             // Többlapos
                            case "0K0001C007A":
                            case "0K0002C007A":
                            case "0K0003C007A":
                            case "0K0004C007A":
                            case "0K0005C007A":
                                // Any of the five pages can set the discount code, and the one
                                // read last wins.
                                kedvTipus2 = ddr.ReadElementContentAsString();
                                break;
                            case "0K0001D0674AA":
                            case "0K0002D0674AA":
                            case "0K0003D0674AA":
                            case "0K0004D0674AA":
                            case "0K0005D0674AA":
                            case "0K0001E0692AA":
                            case "0K0002E0692AA":
                            case "0K0003E0692AA":
                            case "0K0004E0692AA":
                            case "0K0005E0692AA":
                                // Both the D0674AA and the E0692AA identifiers feed d0692A, so
                                // whichever appears last in the file wins. A value that cannot be
                                // read leaves the previous amount.
                                try { d0692A = ddr.ReadElementContentAsDecimal(); }
                                catch { }
                                break;
                            case "0K0001D0675AA":
                            case "0K0002D0675AA":
                            case "0K0003D0675AA":
                            case "0K0004D0675AA":
                            case "0K0005D0675AA":
                            case "0K0001E0693AA":
                            case "0K0002E0693AA":
                            case "0K0003E0693AA":
                            case "0K0004E0693AA":
                            case "0K0005E0693AA":
                                // Both the D0675AA and the E0693AA identifiers feed d0693A, with
                                // the same last-wins rule.
                                try { d0693A = ddr.ReadElementContentAsDecimal(); }
                                catch { }
                                break;
                        }

                        // ciklusos dolgozok 01-04
                        for (int dszaml2 = 1; dszaml2 < 4; dszaml2++)
                        {
                            // Replaces the page number with XXXX so one case serves every page.
                            // For example, with dszaml2 = 2 and strzero giving "0002",
                            // "0D0002D0351BA" becomes "0DXXXXD0351BA" and writes gyerekek[5]. This
                            // runs after the fixed switch on the same eazon text, and only pages 1
                            // to 3 are tried.
                            string astr = eazon.Replace(StringExtensions.strzero(dszaml2.ToString(), 4), "XXXX");
                            switch (astr)
                            {
                                // The field number sets the row within the page: 0350 is row +0,
                                // 0351 is +1, 0352 is +2 and 0353 is +3.
                                case "0DXXXXD0350AA": ddat.kedveztipus[(dszaml2 - 1) * 4] = ddr.ReadElementContentAsString(); break;
                                case "0DXXXXD0351AA": ddat.kedveztipus[(dszaml2 - 1) * 4 + 1] = ddr.ReadElementContentAsString(); break;
                                case "0DXXXXD0352AA": ddat.kedveztipus[(dszaml2 - 1) * 4 + 2] = ddr.ReadElementContentAsString(); break;
                                case "0DXXXXD0353AA": ddat.kedveztipus[(dszaml2 - 1) * 4 + 3] = ddr.ReadElementContentAsString(); break;

                                case "0DXXXXD0350BA": ddat.gyerekek[(dszaml2 - 1) * 4].hozzat_adosz = ddr.ReadElementContentAsString(); break;
                                case "0DXXXXD0351BA": ddat.gyerekek[(dszaml2 - 1) * 4 + 1].hozzat_adosz = ddr.ReadElementContentAsString(); break;
                                case "0DXXXXD0352BA": ddat.gyerekek[(dszaml2 - 1) * 4 + 2].hozzat_adosz = ddr.ReadElementContentAsString(); break;
                                case "0DXXXXD0353BA": ddat.gyerekek[(dszaml2 - 1) * 4 + 3].hozzat_adosz = ddr.ReadElementContentAsString(); break;

                                case "0DXXXXD0350CA":
                                    string gyermekfullnev = ddr.ReadElementContentAsString();
                                    if (!String.IsNullOrWhiteSpace(gyermekfullnev))
                                    {
                                        // Child names use the same single-space split as the
                                        // spouse: surname, then up to two given names.
                                        string[] spstring = gyermekfullnev.Split(' ');
                                        if (spstring.Length > 0)
                                        {
                                            ddat.gyerekek[(dszaml2 - 1) * 4].hozzat_vezeteknev = spstring[0];
                                            if (spstring.Length > 1)
                                            {
                                                ddat.gyerekek[(dszaml2 - 1) * 4].hozzat_utonev1 = spstring[1];
                                                if (spstring.Length > 2) ddat.gyerekek[(dszaml2 - 1) * 4].hozzat_utonev2 = spstring[2];
                                            }
                                        }
                                    }
                                    break;
                                case "0DXXXXD0351CA":
                                    string gyermek2fullnev = ddr.ReadElementContentAsString();
                                    if (!String.IsNullOrWhiteSpace(gyermek2fullnev))
                                    {
                                        string[] spstring = gyermek2fullnev.Split(' ');
                                        if (spstring.Length > 0)
                                        {
                                            ddat.gyerekek[(dszaml2 - 1) * 4 + 1].hozzat_vezeteknev = spstring[0];
                                            if (spstring.Length > 1)
                                            {
                                                ddat.gyerekek[(dszaml2 - 1) * 4 + 1].hozzat_utonev1 = spstring[1];
                                                if (spstring.Length > 2) ddat.gyerekek[(dszaml2 - 1) * 4 + 1].hozzat_utonev2 = spstring[2];
                                            }
                                        }
                                    }
                                    break;
                                case "0DXXXXD0352CA":
                                    string gyermek3fullnev = ddr.ReadElementContentAsString();
                                    if (!String.IsNullOrWhiteSpace(gyermek3fullnev))
                                    {
                                        string[] spstring = gyermek3fullnev.Split(' ');
                                        if (spstring.Length > 0)
                                        {
                                            ddat.gyerekek[(dszaml2 - 1) * 4 + 2].hozzat_vezeteknev = spstring[0];
                                            if (spstring.Length > 1)
                                            {
                                                ddat.gyerekek[(dszaml2 - 1) * 4 + 2].hozzat_utonev1 = spstring[1];
                                                if (spstring.Length > 2) ddat.gyerekek[(dszaml2 - 1) * 4 + 2].hozzat_utonev2 = spstring[2];
                                            }
                                        }
                                    }
                                    break;
                                case "0DXXXXD0353CA":
                                    string gyermek4fullnev = ddr.ReadElementContentAsString();
                                    if (!String.IsNullOrWhiteSpace(gyermek4fullnev))
                                    {
                                        string[] spstring = gyermek4fullnev.Split(' ');
                                        if (spstring.Length > 0)
                                        {
                                            ddat.gyerekek[(dszaml2 - 1) * 4 + 3].hozzat_vezeteknev = spstring[0];
                                            if (spstring.Length > 1)
                                            {
                                                ddat.gyerekek[(dszaml2 - 1) * 4 + 3].hozzat_utonev1 = spstring[1];
                                                if (spstring.Length > 2) ddat.gyerekek[(dszaml2 - 1) * 4 + 3].hozzat_utonev2 = spstring[2];
                                            }
                                        }
                                    }
                                    break;

                                case "0DXXXXD0350DA":
                                    string hmin0350DA = ddr.ReadElementContentAsString();
                                    if (!String.IsNullOrEmpty(hmin0350DA))
                                    {
                                        // An empty value is skipped. Text that is not a number, or
                                        // is out of the short range, is swallowed and leaves
                                        // hmin_min unset.
                                        try { ddat.csaladikedv[(dszaml2 - 1) * 4].hmin_min = (short?)Convert.ToInt16(hmin0350DA); }
                                        catch { }
                                    }
                                    break;
                                case "0DXXXXD0351DA":
                                    string hmin0351DA = ddr.ReadElementContentAsString();
                                    if (!String.IsNullOrEmpty(hmin0351DA))
                                    {
                                        try { ddat.csaladikedv[(dszaml2 - 1) * 4 + 1].hmin_min = (short?)Convert.ToInt16(hmin0351DA); }
                                        catch { }
                                    }
                                    break;
                                case "0DXXXXD0352DA":
                                    string hmin0352DA = ddr.ReadElementContentAsString();
                                    if (!String.IsNullOrEmpty(hmin0352DA))
                                    {
                                        try { ddat.csaladikedv[(dszaml2 - 1) * 4 + 2].hmin_min = (short?)Convert.ToInt16(hmin0352DA); }
                                        catch { }
                                    }
                                    break;
                                case "0DXXXXD0353DA":
                                    string hmin0353DA = ddr.ReadElementContentAsString();
                                    if (!String.IsNullOrEmpty(hmin0353DA))
                                    {
                                        try { ddat.csaladikedv[(dszaml2 - 1) * 4 + 3].hmin_min = (short?)Convert.ToInt16(hmin0353DA); }
                                        catch { }
                                    }
                                    break;

                                case "0DXXXXD0350FA": ddat.gyerekek[(dszaml2 - 1) * 4].hozzat_szulhely = ddr.ReadElementContentAsString(); break;
                                case "0DXXXXD0351FA": ddat.gyerekek[(dszaml2 - 1) * 4 + 1].hozzat_szulhely = ddr.ReadElementContentAsString(); break;
                                case "0DXXXXD0352FA": ddat.gyerekek[(dszaml2 - 1) * 4 + 2].hozzat_szulhely = ddr.ReadElementContentAsString(); break;
                                case "0DXXXXD0353FA": ddat.gyerekek[(dszaml2 - 1) * 4 + 3].hozzat_szulhely = ddr.ReadElementContentAsString(); break;
                                case "0DXXXXD0350EA":
                                    string hmin0350EA = ddr.ReadElementContentAsString();
                                    // There is no empty check here. Convert.ToInt16 throws on
                                    // empty text, the exception is swallowed, and hmin_jogcim
                                    // keeps its previous value.
                                    try { ddat.csaladikedv[(dszaml2 - 1) * 4].hmin_jogcim = (short?)Convert.ToInt16(hmin0350EA); }
                                    catch { }
                                    break;
                                case "0DXXXXD0351EA":
                                    string hmin0351EA = ddr.ReadElementContentAsString();
                                    try { ddat.csaladikedv[(dszaml2 - 1) * 4 + 1].hmin_jogcim = (short?)Convert.ToInt16(hmin0351EA); }
                                    catch { }
                                    break;
                                case "0DXXXXD0352EA":
                                    string hmin0352EA = ddr.ReadElementContentAsString();
                                    try { ddat.csaladikedv[(dszaml2 - 1) * 4 + 2].hmin_jogcim = (short?)Convert.ToInt16(hmin0352EA); }
                                    catch { }
                                    break;
                                case "0DXXXXD0353EA":
                                    string hmin0353EA = ddr.ReadElementContentAsString();
                                    try { ddat.csaladikedv[(dszaml2 - 1) * 4 + 3].hmin_jogcim = (short?)Convert.ToInt16(hmin0353EA); }
                                    catch { }
                                    break;
                                case "0DXXXXD0350GA":
                                    string gyerekszuldt = ddr.ReadElementContentAsString();
                                    // Unlike the numeric fields, a badly formed child birth date
                                    // is not swallowed and ends the whole employee.
                                    if (!String.IsNullOrWhiteSpace(gyerekszuldt)) ddat.gyerekek[(dszaml2 - 1) * 4].hozzat_szuldat = XmlConvert.ToDateTime(gyerekszuldt, "yyyyMMdd"); // Szuldat
                                    break;
                                case "0DXXXXD0351GA":
                                    string gyerekszuldt2 = ddr.ReadElementContentAsString();
                                    if (!String.IsNullOrWhiteSpace(gyerekszuldt2)) ddat.gyerekek[(dszaml2 - 1) * 4 + 1].hozzat_szuldat = XmlConvert.ToDateTime(gyerekszuldt2, "yyyyMMdd"); // Szuldat
                                    break;
                                case "0DXXXXD0352GA":
                                    string gyerekszuldt3 = ddr.ReadElementContentAsString();
                                    if (!String.IsNullOrWhiteSpace(gyerekszuldt3)) ddat.gyerekek[(dszaml2 - 1) * 4 + 2].hozzat_szuldat = XmlConvert.ToDateTime(gyerekszuldt3, "yyyyMMdd"); // Szuldat
                                    break;
                                case "0DXXXXD0353GA":
                                    string gyerekszuldt4 = ddr.ReadElementContentAsString();
                                    if (!String.IsNullOrWhiteSpace(gyerekszuldt4)) ddat.gyerekek[(dszaml2 - 1) * 4 + 3].hozzat_szuldat = XmlConvert.ToDateTime(gyerekszuldt4, "yyyyMMdd"); // Szuldat
                                    break;
                                case "0DXXXXD0350HA":
                                    string kedvmtol1 = ddr.ReadElementContentAsString();
                                    // The starting date of the entitlement uses the same yyyyMMdd
                                    // pattern, and a bad date ends the employee.
                                    if (!String.IsNullOrWhiteSpace(kedvmtol1)) ddat.csaladikedv[(dszaml2 - 1) * 4].hmin_valt = XmlConvert.ToDateTime(kedvmtol1, "yyyyMMdd"); // kedvmtol
                                    break;
                                case "0DXXXXD0351HA":
                                    string kedvmtol2 = ddr.ReadElementContentAsString();
                                    if (!String.IsNullOrWhiteSpace(kedvmtol2)) ddat.csaladikedv[(dszaml2 - 1) * 4 + 1].hmin_valt = XmlConvert.ToDateTime(kedvmtol2, "yyyyMMdd"); // kedvmtol
                                    break;
                                case "0DXXXXD0352HA":
                                    string kedvmtol3 = ddr.ReadElementContentAsString();
                                    if (!String.IsNullOrWhiteSpace(kedvmtol3)) ddat.csaladikedv[(dszaml2 - 1) * 4 + 2].hmin_valt = XmlConvert.ToDateTime(kedvmtol3, "yyyyMMdd"); // kedvmtol
                                    break;
                                case "0DXXXXD0353HA":
                                    string kedvmtol4 = ddr.ReadElementContentAsString();
                                    if (!String.IsNullOrWhiteSpace(kedvmtol4)) ddat.csaladikedv[(dszaml2 - 1) * 4 + 3].hmin_valt = XmlConvert.ToDateTime(kedvmtol4, "yyyyMMdd"); // kedvmtol
                                    break;
                            }
                        }
                        // foalkalmazott ciklus
                        for (int fszaml = 1; fszaml < 6; fszaml++)
                        {
                            // Pages 1 to 5 of the employment data use the same XXXX replacement.
                            // The C003A–C006A fields are accepted under each of the prefixes 0F to
                            // 0K; C008A and the D05xx fields are accepted only under 0F.
                            string fstr = eazon.Replace(StringExtensions.strzero(fszaml.ToString(), 4), "XXXX");
                            switch (fstr)
                            {
                                case "0FXXXXC003A":
                                case "0GXXXXC003A":
                                case "0HXXXXC003A":
                                case "0IXXXXC003A":
                                case "0JXXXXC003A":
                                case "0KXXXXC003A":
                                    string ujkod3A = ddr.ReadElementContentAsString();
                                    if (!String.IsNullOrWhiteSpace(ujkod3A))
                                    {
                                        // Blank values do not overwrite a value already read for
                                        // the same page.
                                        ddat.i_ujkod[fszaml - 1] = ujkod3A;
                                    }
                                    break;
                                case "0FXXXXC004A":
                                case "0GXXXXC004A":
                                case "0HXXXXC004A":
                                case "0IXXXXC004A":
                                case "0JXXXXC004A":
                                case "0KXXXXC004A":
                                    string anifurtipus4A = ddr.ReadElementContentAsString();
                                    if (!String.IsNullOrWhiteSpace(anifurtipus4A))
                                    {
                                        ddat.dolgalkok[fszaml - 1].alkmin_kod = anifurtipus4A;
                                    }
                                    break;
                                case "0FXXXXC005A":
                                case "0GXXXXC005A":
                                case "0HXXXXC005A":
                                case "0IXXXXC005A":
                                case "0JXXXXC005A":
                                case "0KXXXXC005A":
                                    string belido5A = ddr.ReadElementContentAsString();
                                    if (!String.IsNullOrWhiteSpace(belido5A))
                                    {
                                        // The entry date uses a two-digit year (yyMMdd), unlike
                                        // the other dates, which use yyyyMMdd.
                                        ddat.dolgalkok[fszaml - 1].dolg_alk_belep = XmlConvert.ToDateTime(belido5A, "yyMMdd");
                                    }
                                    break;
                                case "0FXXXXC006A":
                                case "0GXXXXC006A":
                                case "0HXXXXC006A":
                                case "0IXXXXC006A":
                                case "0JXXXXC006A":
                                case "0KXXXXC006A":
                                    string alksorsz6A = ddr.ReadElementContentAsString();
                                    if (!String.IsNullOrWhiteSpace(alksorsz6A))
                                    {
                                        // An unreadable sequence number is swallowed and leaves
                                        // alk_sorszam unset.
                                        try { ddat.dolgalkok[fszaml - 1].alk_sorszam = (int?)Convert.ToInt32(alksorsz6A); }
                                        catch { }
                                    }
                                    break;
                                case "0FXXXXC008A": ddat.i_tbjment[fszaml - 1] = ddr.ReadElementContentAsString(); break;
                                case "0FXXXXD0520AA": ddat.dolgalkok[fszaml - 1].feor08_kod = ddr.ReadElementContentAsString(); break;
                                case "0FXXXXD0523AA":
                                    string dolgoraero523 = ddr.ReadElementContentAsString();
                                    if (!String.IsNullOrWhiteSpace(dolgoraero523))
                                    {
                                        // 0523AA sets dolg_alk_tr to 1 and 0524AA sets it to 0. If
                                        // both appear, the one read later decides both the hours
                                        // and the flag. The Int16 conversion is outside a local
                                        // try, so bad text ends the employee.
                                        ddat.dolgalkok[fszaml - 1].dolg_alk_ora = (short?)Convert.ToInt16(dolgoraero523);
                                        ddat.dolgalkok[fszaml - 1].dolg_alk_tr = 1;
                                    }
                                    break;
                                case "0FXXXXD0524AA":
                                    string dolgoraero524 = ddr.ReadElementContentAsString();
                                    if (!String.IsNullOrWhiteSpace(dolgoraero524))
                                    {
                                        ddat.dolgalkok[fszaml - 1].dolg_alk_ora = (short?)Convert.ToInt16(dolgoraero524);
                                        ddat.dolgalkok[fszaml - 1].dolg_alk_tr = 0;
                                    }
                                    break;
                            }
                        }
                        // alkalmazás azonosító a minősítési kódból
                        for (int aszaml = 1; aszaml < 6; aszaml++)
                        {
                            // Recomputed after every mezo from whatever has been read so far. A
                            // slot gets an alk_azon only when both its alkmin_kod and its ujkod
                            // are present.
                            string alkminkod = ddat.dolgalkok[aszaml - 1].alkmin_kod;
                            string ujkod = ddat.i_ujkod[aszaml - 1];
                            if (!String.IsNullOrWhiteSpace(alkminkod) && !String.IsNullOrWhiteSpace(ujkod))
                            {
                                // For example, alkmin_kod "20" with ujkod "7" or "8" gives "C",
                                // while "20" with any other ujkod gives "A". A code not listed
                                // also falls to "A".
                                switch (alkminkod)
                                {
                                    case "76": ddat.dolgalkok[aszaml - 1].alk_azon = "F"; break;
                                    case "120":
                                    case "46": ddat.dolgalkok[aszaml - 1].alk_azon = "X"; break;
                                    case "21": ddat.dolgalkok[aszaml - 1].alk_azon = "D"; break;
                                    case "26":
                                    case "36":
                                    case "38": ddat.dolgalkok[aszaml - 1].alk_azon = "V"; break;
                                    case "30": ddat.dolgalkok[aszaml - 1].alk_azon = "G"; break;
                                    case "34":
                                    case "35":
                                    case "37": ddat.dolgalkok[aszaml - 1].alk_azon = "H"; break;
                                    case "53": ddat.dolgalkok[aszaml - 1].alk_azon = "I"; break;
                                    case "41": ddat.dolgalkok[aszaml - 1].alk_azon = "K"; break;
                                    case "60": ddat.dolgalkok[aszaml - 1].alk_azon = "Z"; break;
                                    case "20":
                                        if (ujkod == "7" || ujkod == "8") ddat.dolgalkok[aszaml - 1].alk_azon = "C";
                                        else ddat.dolgalkok[aszaml - 1].alk_azon = "A";
                                        break;
                                    default: ddat.dolgalkok[aszaml - 1].alk_azon = "A"; break;
                                }
                            }
                            // Cleared for all five slots on every pass, so dolg_alk_egyeb never
                            // carries a value out of this method.
                            ddat.dolgalkok[aszaml - 1].dolg_alk_egyeb = null;
                        }
                        // After a read, the reader normally sits on the next node, so tovabblepett
                        // becomes true and that node is handled without another Read. If no case
                        // consumed the element, the reader is still on the same mezo with the same
                        // eazon, so Read must advance.
                        tovabblepett = !(ddr.NodeType == XmlNodeType.Element && ddr.Name == "mezo" && ddr.GetAttribute("eazon") == eazon);

                    }
                    
                    // Stops reading at the field that revealed an existing tax number. The block
                    // below is skipped, and the method returns true with no message.
                    if (DolgVagyOHRontott) break;
                }

                if (!DolgVagyOHRontott)
                {
                    // többlapos-os kedvezménytipus
                    if (kedvTipus2 != String.Empty)
                    {
                        switch (kedvTipus2)
                        {
                            case "06": ddat.kedvezmeny.kedvez_tipus = 9; break;
                            case "09":
                                if (d0692A != new decimal()) ddat.kedvezmeny.kedvez_tipus = 12; // at.13.000.000,
                                else if (d0693A != new decimal()) ddat.kedvezmeny.kedvez_tipus = 13; // at.0,
                                break;
                            case "10":
                                if (d0692A != new decimal()) ddat.kedvezmeny.kedvez_tipus = 19; // fv at.26.000.000,
                                else if (d0693A != new decimal()) ddat.kedvezmeny.kedvez_tipus = 20; // fv at.0,
                                break;
                            case "11":
                                if (d0692A != new decimal()) ddat.kedvezmeny.kedvez_tipus = 16; // fv at.65.000.000,
                                else if (d0693A != new decimal()) ddat.kedvezmeny.kedvez_tipus = 17; // fv at.0,
                                break;
                            case "17": ddat.kedvezmeny.kedvez_tipus = 29; break; // Tartósan beteg, Mozgáskorlátozott
                            case "18": ddat.kedvezmeny.kedvez_tipus = 8; break; // Tartósan beteg
                            case "19": ddat.kedvezmeny.kedvez_tipus = 22; break; // Egyedülálló szülő
                            case "20":
                                if (d0692A != new decimal()) ddat.kedvezmeny.kedvez_tipus = 23; // szolóvállalkozó at 13.000.000,
                                else if (d0693A != new decimal()) ddat.kedvezmeny.kedvez_tipus = 24; // szolóvállalkozó at. 0.,
                                break;
                            case "21": // Nyugdíjas
                                if (d0692A != new decimal()) ddat.kedvezmeny.kedvez_tipus = 25; // nyugdijas at 13.000.000,
                                else if (d0693A != new decimal()) ddat.kedvezmeny.kedvez_tipus = 26; // nyugdijas at. 0.,                            
                                break;
                            case "22": ddat.kedvezmeny.kedvez_tipus = 27; break; // Fiatal munkavállaló
                            case "23": ddat.kedvezmeny.kedvez_tipus = 2; break; // Rokkant
                            case "24": ddat.kedvezmeny.kedvez_tipus = 18; break; // Saját jogú penzionista
                            case "25": ddat.kedvezmeny.kedvez_tipus = 21; break; // Szüleik eltartására képtelen felnőtt gyermek
                        }
                    }
                    // The extra data collected during the read is converted by the provider into
                    // the stored form.
                    ddat.dolgadat.dolg_egyeb = dbclient.DolgEgyebAdatXmlbe(dolgozoegyebtipus);
                    //dolgozo adatok
                    dolgneve = ddat.dolgadat.vezeteknev + " " + ddat.dolgadat.utonev1;
                    //kedvezmeny
                    if (ddat.kedvezmeny.kedvez_tipus != 0)
                    {
                        ddat.VanKedvFogl = true;
                    }

                    //Elsohazas
                    if (!string.IsNullOrWhiteSpace(ddat.hazastars.hozzat_adosz))
                    {
                        ddat.VanElsohazas = true;
                    }

                    // Row codes set the flags: "1" sets the family flag, "2" the four-child flag,
                    // and "3" both. Empty or other codes set neither.
                    for (int i = 0; i < 12; i++)
                    {
                        if (ddat.kedveztipus[i] == "1")
                        {
                            ddat.VanCsaladiKedv = true;
                        }
                        else if (ddat.kedveztipus[i] == "2")
                        {
                            ddat.VanNegyGyerek = true;
                        }
                        else if (ddat.kedveztipus[i] == "3")
                        {
                            ddat.VanNegyGyerek = true;
                            ddat.VanCsaladiKedv = true;
                        }
                    }

                    // The family allowance amount is computed only when at least one row carries
                    // code 1 or 3.
                    if (ddat.VanCsaladiKedv)
                    {
                        // a %-ot a bevallás végétől számított érték alapján kell kiszámolni
                        DateTime af_datum = beolvasott.BevallIg == null ? DateTime.Today : (DateTime)beolvasott.BevallIg;
                        double CSK1_VAL = dbclient.GetUjEgyebvaltErtek(af_datum, "CSK1");
                        double CSK2_VAL = dbclient.GetUjEgyebvaltErtek(af_datum, "CSK2");
                        double CSK3_VAL = dbclient.GetUjEgyebvaltErtek(af_datum, "CSK3");

                        int csalAGI = 0;
                        int csjcimcnt = 0;
                        decimal csjat, csjar;
                        for (int csjcnt = 0; csjcnt < 12; csjcnt++)
                        {
                            // A row counts only when the child has a tax number and hmin_min is
                            // not 0. A null hmin_min also counts, because a lifted != comparison
                            // of null with 0 is true. The same applies to a null hmin_jogcim in
                            // the test below.
                            if (!String.IsNullOrEmpty(ddat.gyerekek[csjcnt].hozzat_adosz))
                            {
                                if (ddat.csaladikedv[csjcnt].hmin_min != 0)
                                {
                                    csjcimcnt++;

                                    if ((ddat.csaladikedv[csjcnt].hmin_min == 1) ||
                                        ((ddat.csaladikedv[csjcnt].hmin_min == 3) && (ddat.csaladikedv[csjcnt].hmin_jogcim != 0)))
                                    {
                                        // csalAGI counts the rows with hmin_min 1, plus the rows
                                        // with hmin_min 3 that also have a nonzero jogcim.
                                        csalAGI++;
                                    }
                                }
                            }
                        }
                        csjat = new decimal();

                        // The parameter is chosen by the number of counted rows: 1 uses CSK1, 2
                        // uses CSK2, 3 or more uses CSK3, and 0 leaves the rate at zero.
                        if (csjcimcnt == 1) csjat = (decimal)CSK1_VAL;
                        else if (csjcimcnt == 2) csjat = (decimal)CSK2_VAL;
                        else if (csjcimcnt >= 3) csjat = (decimal)CSK3_VAL;

                        // For example, three counted rows, two of them with hmin_min 1, give
                        // csjcimcnt 3 and csalAGI 2, so akedv_jar = 2 × CSK3.
                        csjar = (decimal)csalAGI * csjat;

                        ddat.adokev.akedv_jar = csjar;
                    }

                    if (retVal)
                    {
                        // Only employees that passed every read step and are not already stored
                        // reach the shared list shown in the popup.
                        beolvasott.dolgozok.Add(ddat);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception text becomes the employee's error message, and the caller adds it
                // to the error list.
                errormess = ex.Message.ToString();
                retVal = false;
            }

            #endregion

            return retVal;
        }

        /// <summary>
        /// Reads the company's fields from one 08A mezok subtree into beolvasott.cegadat, together
        /// with the declaration period start and end dates. The same eazon means different fields
        /// depending on the year code nyev. Addresses are built up from separate fields and
        /// converted by the provider only after the whole subtree has been read. An exception stops
        /// reading and returns false with the message.
        /// </summary>
        private bool CegadatAdd(XmlReader ddr, string nyev, ref List<string> hibalist, ref string errormess)
        {
            bool retVal = true;
            errormess = string.Empty;
            // celtipus gathers the seat address fields and levtiprtelep the site address fields.
            // Both are converted through CimXmlbe at the end.
            cimtipus celtipus = new cimtipus();
            cimtipus levtiprtelep = new cimtipus();
            #region --- XmlReaderrel bejarjuk az egész node-ot ---
            try
            {
                bool tovabblepett = false;
                // Same reading pattern as in EgyDolgozoAdd: after a content read the reader is
                // already on the next node, so Read is skipped for it.
                while (tovabblepett || ddr.Read())
                {                   
                    tovabblepett = false;
                    if (ddr.NodeType == XmlNodeType.Element && ddr.Name == "mezo")
                    {
                        string eazon = ddr.GetAttribute("eazon");

                        // The year code "21" uses a different field layout. For example,
                        // 0A0001C028A is the site postal code under "21" but the period start date
                        // under the other layout. The other layout fills no site address and reads
                        // the tax code field from C040A.
                        if (nyev == "21")
                        {
                            switch (eazon)
                            {
                                case "0A0001C009A":  beolvasott.cegadat.vezeteknev = ddr.ReadElementContentAsString(); break; // CegKepvNeve
                                case "0A0001C010A": beolvasott.cegadat.utonev1 = ddr.ReadElementContentAsString(); break; // CegKepvKeresztneve
                                case "0A0001C008A": beolvasott.cegadat.titulus = ddr.ReadElementContentAsString(); break; // CegKepvTitulus
                                case "0A0001C002A": beolvasott.cegadat.ceg_adoszam = ddr.ReadElementContentAsString(); break; // CegAzon
                                case "0A0001C014A": beolvasott.cegadat.ceg_nev = ddr.ReadElementContentAsString(); break; // Cegnev
                                case "0A0001C017A": celtipus.Irszam = ddr.ReadElementContentAsString(); break; // SzekhelyIrszam
                                case "0A0001C018A": celtipus.Telepules = ddr.ReadElementContentAsString(); break; // SzekhelyTelepules
                                case "0A0001C019A": celtipus.Kozterulet = ddr.ReadElementContentAsString(); break; // SzekhelyKozterulet
                                case "0A0001C020A": celtipus.KozteruletJelleg = ddr.ReadElementContentAsString(); break; // SzekhelyKozteruletJelleg
                                case "0A0001C021A": celtipus.Hazszam = ddr.ReadElementContentAsString(); break; // SzekhelyHazszam
                                case "0A0001C038A": beolvasott.cegadat.kapcstart_telefon = ddr.ReadElementContentAsString(); break; // ElerhetosegTelefon
                                case "0A0001C037A": beolvasott.cegadat.kapcstart_vezeteknev = ddr.ReadElementContentAsString(); break; // ElerhetosegSzemelyNev
                                case "0A0001C028A": levtiprtelep.Irszam = ddr.ReadElementContentAsString(); break; // TelephelyIrszam
                                case "0A0001C029A": levtiprtelep.Telepules = ddr.ReadElementContentAsString(); break; // TelephelyTelepules
                                case "0A0001C030A": levtiprtelep.Kozterulet = ddr.ReadElementContentAsString(); break; // TelephelyKozterulet
                                case "0A0001C031A": levtiprtelep.KozteruletJelleg = ddr.ReadElementContentAsString(); break; // TelephelyKozteruletJelleg
                                case "0A0001C032A": levtiprtelep.Hazszam = ddr.ReadElementContentAsString(); break; // TelephelyHazszam

                                case "0A0001C039A":
                                    string mtol = ddr.ReadElementContentAsString();
                                    // The period dates use yyyyMMdd. EgyDolgozoAdd later reads
                                    // BevallIg when it selects the family allowance parameters.
                                    if (!String.IsNullOrWhiteSpace(mtol)) beolvasott.BevallTol = XmlConvert.ToDateTime(mtol, "yyyyMMdd");
                                    break;
                                case "0A0001C040A":
                                    string mig = ddr.ReadElementContentAsString();
                                    if (!String.IsNullOrWhiteSpace(mig)) beolvasott.BevallIg = XmlConvert.ToDateTime(mig, "yyyyMMdd");
                                    break;
                            }
                        }
                        else
                        {
                            switch (eazon)
                            {
                                case "0A0001C009A": beolvasott.cegadat.vezeteknev = ddr.ReadElementContentAsString(); break; // CegKepvNeve
                                case "0A0001C010A": beolvasott.cegadat.utonev1 = ddr.ReadElementContentAsString(); break; // CegKepvKeresztneve
                                case "0A0001C008A": beolvasott.cegadat.titulus = ddr.ReadElementContentAsString(); break; // CegKepvTitulus
                                case "0A0001C002A": beolvasott.cegadat.ceg_adoszam = ddr.ReadElementContentAsString(); break; // CegAzon
                                case "0A0001C014A": beolvasott.cegadat.ceg_nev = ddr.ReadElementContentAsString(); break; // Cegnev
                                case "0A0001C040A": beolvasott.cegadat.ceg_adojel = ddr.ReadElementContentAsString(); break; // CegAzon
                                case "0A0001C017A": celtipus.Irszam = ddr.ReadElementContentAsString(); break; // SzekhelyIrszam
                                case "0A0001C018A": celtipus.Telepules = ddr.ReadElementContentAsString(); break; // SzekhelyTelepules
                                case "0A0001C019A": celtipus.Kozterulet = ddr.ReadElementContentAsString(); break; // SzekhelyKozterulet
                                case "0A0001C020A": celtipus.KozteruletJelleg = ddr.ReadElementContentAsString(); break; // SzekhelyKozteruletJelleg
                                case "0A0001C021A": celtipus.Hazszam = ddr.ReadElementContentAsString(); break; // SzekhelyHazszam
                                case "0A0001C022A": celtipus.Epulet = ddr.ReadElementContentAsString(); break; // SzekhelyEpulet
                                case "0A0001C023A": celtipus.Lepcsohaz = ddr.ReadElementContentAsString(); break; // SzekhelyLepcsohaz
                                case "0A0001C024A": celtipus.Emelet = ddr.ReadElementContentAsString(); break; // SzekhelyEmelet
                                case "0A0001C025A": celtipus.Ajto = ddr.ReadElementContentAsString(); break; // SzekhelyAjto
                                case "0A0001C027A": beolvasott.cegadat.kapcstart_telefon = ddr.ReadElementContentAsString(); break; // ElerhetosegTelefon
                                case "0A0001C026A": beolvasott.cegadat.kapcstart_vezeteknev = ddr.ReadElementContentAsString(); break; // ElerhetosegSzemelyNev
                                
                                case "0A0001C028A":
                                    string mtolC = ddr.ReadElementContentAsString();
                                    // The same period dates as in the "21" layout, read from
                                    // different identifiers.
                                    if (!String.IsNullOrWhiteSpace(mtolC)) beolvasott.BevallTol = XmlConvert.ToDateTime(mtolC, "yyyyMMdd");
                                    break;
                                case "0A0001C029A":
                                    string migC = ddr.ReadElementContentAsString();
                                    if (!String.IsNullOrWhiteSpace(migC)) beolvasott.BevallIg = XmlConvert.ToDateTime(migC, "yyyyMMdd");
                                    break;
                            }
                        }
                        // Decides whether the next loop pass must call Read, exactly as in the
                        // employee reader.
                        tovabblepett = !(ddr.NodeType == XmlNodeType.Element && ddr.Name == "mezo" && ddr.GetAttribute("eazon") == eazon);
                    }
                }

                // The address conversion runs only when the whole subtree was read without an
                // exception. Otherwise the company's address fields keep their earlier values.
                beolvasott.cegadat.ceg_telephely = dbclient.CimXmlbe(celtipus);
                beolvasott.cegadat.ceg_levelezesicim = dbclient.CimXmlbe(levtiprtelep);
            }
            catch (Exception ex)
            {
                // The exception text and a false result are returned to the caller.
                errormess = ex.Message.ToString();
                retVal = false;
            }

            #endregion
            return retVal;
        }
    }
}
