/*
 * Imports employee payroll data from a user-chosen XML file into the payroll database. The user
 * picks the file through XmlName, and the start button runs XmlBeolvas. XmlBeolvas opens the
 * connection and a transaction, checks the berImport attributes and asks for confirmation. It then
 * lets the user tick the forms to attach, calls ElokeszitNullaz for the year and mode, and passes
 * each dolg element to EgyDolgozoAdd under a progress dialog. EgyDolgozoAdd parses one employee,
 * checks identifiers, writes the employee, employment, form links and payroll values, and adds
 * non-fatal problems to a shared message list. XmlBeolvas fills lp and alkmodhozrendeltjogcimek
 * before any employee is processed, and EgyDolgozoAdd reads both.
 */
namespace berdotnet
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.ComponentModel.DataAnnotations;
    using Microsoft.Win32;
    using System.IO;
    using System.IO.Compression;
    using System.Data;
    using System.Xml;
    using System.Data.Common;
    using berdotnet.ProgressDialog;

    /// <summary>
    /// Lohnkonto xml import
    /// </summary>
    public partial class A4CImport : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Full path of the XML file to import; it starts empty and is changed only through the
        /// XmlName setter, so bound controls are notified.
        /// </summary>
        private string m_XmlName = string.Empty;
        /// <summary>
        /// Count of binding validation errors currently active on the control: each Added event
        /// raises it by one and each removal lowers it by one, so it returns to zero once every
        /// error is cleared.
        /// </summary>
        private int m_ErrorCount = 0;

        /// <summary>
        /// Data access object given to the constructor; XmlBeolvas opens its wkdc.Connection at the
        /// start of each import and closes it at the end.
        /// </summary>
        private berdataprovider dbclient = null;

        /// <summary>
        /// List settings for list code 1002; its KivalAnyk holds the form type identifiers linked
        /// to every imported employee, and ListaParamVisszair saves it back after the user's
        /// selection.
        /// </summary>
        private ListaParameter lp = new ListaParameter();

        /// <summary>
        /// Payroll item codes assigned to the import's employment mode for the data year;
        /// XmlBeolvas refills it before employees are read, and EgyDolgozoAdd refuses values whose
        /// code is not in it.
        /// </summary>
        List<string> alkmodhozrendeltjogcimek = new List<string>();

        public A4CImport(berdataprovider DBClient)
        {
            InitializeComponent();

            // Binding the control to itself lets the XAML bind directly to XmlName and to other
            // names raised through PropertyChanged.
            this.DataContext = this;
            dbclient = DBClient;
        }

        /// <summary>
        /// beolvasandó xml fájl
        /// </summary>
        public string XmlName
        {
            get
            {
                return m_XmlName;
            }
            set
            {
                // Assigning the same path again raises no change notification.
                if (m_XmlName == value) return;

                m_XmlName = value;

                // Bound controls are told of the new path only when a handler is attached.
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("XmlName"));
                }
            }
        }

        ///<summary>
        ///felekelt hiba keresése
        ///</summary>
        private void Validation_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            // Each added validation error raises the count and each removal lowers it; for
            // example, two failing fields give 2, and correcting one of them gives 1.
            if (e.Action == System.Windows.Controls.ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            // The notification names Indithat, so anything bound to that name is re-read every
            // time the error count changes.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs("Indithat"));
        }


        public event PropertyChangedEventHandler PropertyChanged;

        private void ButtonXmlName_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openFileDlg = new Microsoft.Win32.OpenFileDialog();
            // The dialog opens in the directory returned by mproc.ExePath() and lists only .xml
            // files.
            openFileDlg.InitialDirectory = mproc.ExePath();
            openFileDlg.Filter = "XML Files (*.xml)|*.xml;";
            Nullable<bool> result = openFileDlg.ShowDialog();
            // ShowDialog returns a nullable bool; only an explicit true changes XmlName, so
            // cancelling the dialog keeps the previous path.
            if (result == true)
            {
                XmlName = openFileDlg.FileName;
            }
        }

        private void InditButton_Click(object sender, RoutedEventArgs e)
        {
            // Receives the per-employee messages from the import; it can hold entries even when
            // the import as a whole succeeds.
            List<string> hibalista = new List<string>();
            // A true result means the transaction was committed; false covers a cancelled
            // selection, a format error, a failed write or an exception, and XmlBeolvas has
            // already shown the message where one was set.
            if (XmlBeolvas(XmlName, ref hibalista))
            {
                MessageBox.Show("Az adatok beolvasása sikeresen megtörtént.", "Informció", MessageBoxButton.OK, MessageBoxImage.Information);
            }

            // The message list is shown whenever it has entries, also after a successful import,
            // because these entries report skipped or invalid-looking data rather than a failed
            // import.
            if (hibalista.Count > 0)
            {
                HibauzWindow hw = new HibauzWindow();
                hw.Owner = Window.GetWindow(this);
                hw.WindowTitle = "Importálási hibák";
                hw.Hibauzenetek = hibalista;
                // Show rather than ShowDialog leaves the message window open beside the control,
                // owned by the enclosing window.
                hw.Show();
            }
        }

        /// <summary>
        /// xml fájl beolvasása.
        /// </summary>
        /// <param name="xmlfilename"></param>
        /// <param name="_hibalista"></param>
        /// <returns></returns>
        private bool XmlBeolvas(string xmlfilename, ref List<string> _hibalista)
        {
            // A forward-only reader walks the file once; sub-readers from ReadSubtree confine each
            // section to its own element.
            XmlReader rdr = XmlReader.Create(xmlfilename);
            // Overall result: it starts true, every failure path sets it false, and its final
            // value chooses between rollback and commit.
            bool ered = true;
            int adatev;
            // The connection is opened here and closed in the finally block; the transaction below
            // is begun on this same connection.
            dbclient.wkdc.Connection.Open();
            string errormess = string.Empty;
            // Records whether any berImport element was met; a file without one is rejected after
            // the loop.
            bool tipusElso = false;
            DbTransaction mytranzakcio = dbclient.wkdc.Connection.BeginTransaction();
            // Messages from EgyDolgozoAdd accumulate here and are copied to the caller's list
            // either after the loop or in the catch block.
            List<string> hibalist = new List<string>();

            try
            {
                while (rdr.Read())
                {
                    // Only berImport elements start an import; all other nodes at this level are
                    // simply read past.
                    if (rdr.NodeType == XmlNodeType.Element && rdr.Name == "berImport")
                    {
                        tipusElso = true;
                        string cegneve = rdr.GetAttribute("cegnev");
                        string datumstr = rdr.GetAttribute("dat");
                        string alkmod = rdr.GetAttribute("alkmod");
                        // cegnev, dat and alkmod are all required; a missing or empty one stops
                        // the whole import with a format message and a rollback.
                        if (string.IsNullOrEmpty(cegneve) || string.IsNullOrEmpty(datumstr) || string.IsNullOrEmpty(alkmod))
                        {
                            errormess = "Nem megfelelő xml formátum: Hiányzó attributumok";
                            ered = false;
                            break;
                        }

                        // The employment mode named in the file must already exist in the
                        // database; otherwise the import stops so the user can create it first.
                        if (!dbclient.AlkmodExists(alkmod))
                        {
                            errormess = "Az xml-ben megadott alkalmazás mód nem létezik a bérben." +
                                System.Environment.NewLine + "Kérem vegye fel az új alkalmazás módot és utána próbálja ismét betölteni az adatokat.";
                            ered = false;
                            break;
                        }

                        // The confirmation shows company, date and mode. It warns that the mode's
                        // existing payroll preparation data will be removed and the file's
                        // employees stored with this mode.
                        string figyelmeztetes = "A kiválasztott xml fájl a " + cegneve + " cég " +
                            System.Environment.NewLine + datumstr + " keltezésű adatait tartalmazza" +
                            System.Environment.NewLine + "A fájlban a(z) " + alkmod + " alkalmazás mód van megadva.";
                        figyelmeztetes += System.Environment.NewLine + "Amennyiben elindítja az importálást, az összes " + alkmod + " alkalmazás módú számfejtés előkészítés törlésre kerül" +
                                System.Environment.NewLine + " és az xml-ben található dolgozók " + alkmod + " alkalmazás móddal kerülnek rögzítésre" +
                                System.Environment.NewLine;
                        figyelmeztetes += "Indulhat a betöltés?";
                        // On Cancel, nothing is done for this element and reading continues with
                        // the following nodes.
                        if (MessageBox.Show(figyelmeztetes, "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                        {
                            // The year is the first four characters of dat as a number; a value
                            // shorter than four characters, or not numeric there, throws and is
                            // handled by the catch block.
                            adatev = System.Convert.ToInt32(datumstr.Substring(0, 4));
                            // Stored settings for list code 1002 and the current user are loaded
                            // into lp; when none are found, lp keeps its existing content.
                            Berlistapar parameterek = dbclient.GetBerListaParam(1002, null, prgvar.Aktuseradat.accnev);
                            if (parameterek != null)
                            {
                                lp = dbclient.BerListaParamXmlbol(parameterek.param);
                            }


                            // Each form type of the data year is wrapped as an editable record and
                            // pre-ticked when its identifier is in the saved KivalAnyk, so the
                            // user starts from the previous choice.
                            ObservableCollection<EditableApehNyomtRecord> t1 = new ObservableCollection<EditableApehNyomtRecord>();
                            List<ApehNyomt> a = dbclient.GetAllApehNyomtForEvExport(adatev);

                            // Loaded once per berImport so that each employee's payroll codes can
                            // be checked against this mode's codes without another query.
                            alkmodhozrendeltjogcimek = dbclient.AkmodhozRendeltJogcimek(adatev, alkmod);

                            foreach (var item in a)
                            {
                                EditableApehNyomtRecord sor = new EditableApehNyomtRecord(dbclient, item);
                                if (lp.KivalAnyk.Contains(sor.NyomtipAzon))
                                {
                                    sor.NyomtKijelolt = true;
                                }
                                else
                                {
                                    sor.NyomtKijelolt = false;
                                }
                                t1.Add(sor);
                            }

                            // The selection popup appears only when the year has form types; with
                            // none, lp keeps its saved selection and the import goes on.
                            if (t1.Count > 0)
                            {
                                ApehImportSelectPopup cw = new ApehImportSelectPopup(t1);
                                cw.WindowTitle = "Nyomtatványok kijelölése";
                                cw.Szoveg1 = "A következő nyomtatványokat rendelem hozzá a beolvasott dolgozókhoz";
                                cw.Szoveg2 = string.Empty;
                                cw.GombSzoveg = "Tovább";
                                Nullable<bool> ki = cw.ShowDialog();
                                if (ki == true)
                                {
                                    // After confirmation, KivalAnyk becomes the identifiers of the
                                    // ticked records and is saved at once, so these forms are
                                    // pre-ticked next time and linked to each employee now.
                                    lp.KivalAnyk = t1.Cast<EditableApehNyomtRecord>().Where(any => any.NyomtKijelolt).Select(any => any.NyomtipAzon).ToList();

                                    ListaParamVisszair();
                                }
                                else
                                {
                                    // Closing the popup without confirming ends the import with no
                                    // message shown, and the transaction is rolled back.
                                    ered = false;
                                    break;
                                }
                            }

                            // Runs after the user's choices and before any employee is read; a
                            // false result stops the import and shows the message it returned.
                            ered = dbclient.ElokeszitNullaz(adatev, alkmod, ref errormess);
                            if (!ered)
                            {
                                break;
                            }

                            // The subtree is limited to the current berImport element, so only its
                            // own dolgozok sections are processed.
                            XmlReader valtoztatottak = rdr.ReadSubtree();
                            while (valtoztatottak.Read())
                            {
                                if (valtoztatottak.NodeType == XmlNodeType.Element && valtoztatottak.Name == "dolgozok")
                                {
                                    XmlReader drdolgok = valtoztatottak.ReadSubtree();
                                    // Each dolgozok section runs inside a progress dialog over the
                                    // main window; the delegate receives a BackgroundWorker, which
                                    // EgyDolgozoAdd uses to report the current employee's name.
                                    var result = ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Adatok importálása...", bw =>
                                    {
                                        while (drdolgok.Read())
                                        {
                                            if (drdolgok.NodeType == XmlNodeType.Element && drdolgok.Name == "dolg")
                                            {
                                                // The tax identifier is read from the dolg element
                                                // before its subtree is taken; it decides whether an
                                                // existing employee is updated or a new one created.
                                                string adoaz = drdolgok.GetAttribute("adoaz");
                                                XmlReader ddr = drdolgok.ReadSubtree();
                                                // The first employee that fails ends the delegate,
                                                // leaving the rest of the section unread; ered false
                                                // then causes a rollback, and errormess names the
                                                // cause.
                                                if (!EgyDolgozoAdd(adatev, adoaz, alkmod, ddr, bw, ref hibalist, ref errormess))
                                                {
                                                    ered = false;
                                                    return;
                                                }
                                            }
                                        }
                                    }, ProgressDialogSettings.WithSubLabel);

                                }
                            }

                        }
                    }
                }


                // The reader is closed and the message list handed back before the result is
                // judged, so the caller gets the messages whatever the outcome.
                rdr.Close();
                _hibalista = hibalist;

                // A file that never contained berImport fails here, even though no exception
                // occurred.
                if (!tipusElso)
                {
                    ered = false;
                    errormess = "Nem megfelelő xml formátum, nem tartalmazza a berImport-ot";
                }

                // Only failures that carry a message are shown; a cancelled selection popup fails
                // silently.
                if (!ered && !string.IsNullOrEmpty(errormess))
                {
                    MessageBox.Show(errormess, "Figyelmeztetés", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }

                //Tranzakciokezeles
                if (mytranzakcio != null)
                    if (!ered)
                    {
                        // Any failure undoes the transaction; otherwise the whole import is
                        // committed in one step.
                        mytranzakcio.Rollback();
                        ered = false;

                    }
                    else
                    {
                        mytranzakcio.Commit();
                    }
            }
            catch (Exception ex)
            {
                // Any exception, including malformed XML or a bad date, rolls back everything and
                // returns false with the exception text shown. Validation messages collected so far
                // are still handed back.
                if (mytranzakcio != null) mytranzakcio.Rollback();
                ered = false;
                _hibalista = hibalist;
                MessageBox.Show(ex.Message, "Figyelmeztetés", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            finally
            {
                // The connection is closed on every path, including after an exception, but only
                // if it is still open.
                if (dbclient.wkdc.Connection.State == ConnectionState.Open)
                    dbclient.wkdc.Connection.Close();
            }
            return ered;
        }

        private void ListaParamVisszair()
        {
            // Builds the settings row for list code 1002, an empty list identifier and the current
            // user, with lp serialized as its parameter text.
            Berlistapar lekerdez = new Berlistapar();
            lekerdez.listakod = 1002;
            lekerdez.listaazon = string.Empty;
            lekerdez.accnev = prgvar.Aktuseradat.accnev;
            lekerdez.param = dbclient.BerListaParamXmlbe(lp, lekerdez.listakod);
            // Passes 1 when a row with this key already exists and 0 when it does not, the same
            // pairing DolgAlkMuv uses below for an existing and a new record.
            if (dbclient.BerListaParamExists(lekerdez.listakod, lekerdez.listaazon, lekerdez.accnev)) dbclient.BerListaParamMuv(lekerdez, 1);
            else dbclient.BerListaParamMuv(lekerdez, 0);
        }

        /// <summary>
        /// Parses one dolg subtree, then writes its employee, employment, form links and payroll
        /// values; it returns false on a failed write or an exception, with errormess set, while
        /// suspect data only adds lines to hibalist.
        /// </summary>
        private bool EgyDolgozoAdd(int adatev, string adoaz, string alkmod, XmlReader ddr, BackgroundWorker bw, ref List<string> hibalist, ref string errormess)
        {
            bool ered = true;
            // Cleared so that a false result carries only this employee's error text.
            errormess = string.Empty;
            try
            {
                short muvtip = 1; //1=új dolgozó
                Dolgozo d;
                Dolgozo doetta;
                cimtipus otl = new cimtipus();
                cimtipus ohtl = new cimtipus();
                string rogzitesinev = string.Empty;

                //ha megvan az adóazonosító jelvele keresünk, ha nem akkor azt mondjuk
                //új dologozó:
                if (dbclient.AdoazonExists(adoaz))
                {
                    // A known tax identifier switches to update mode and loads the stored
                    // employee, so fields the XML does not mention keep their stored values unless
                    // the checks below set them.
                    muvtip = 0;
                    d = dbclient.GetDolgozo(adoaz);
                    doetta = dbclient.GetDolgozo(adoaz);
                }
                else
                {
                    // A new employee starts empty apart from the tax identifier taken from the
                    // dolg attribute.
                    d = new Dolgozo();
                    d.adoszam = adoaz;
                    doetta = new Dolgozo();
                }

                // Employment values that stay at these defaults when the XML omits them; they are
                // used after parsing to find or create the employment record.
                DateTime belepdat = DateTime.MinValue;
                string alkmin = string.Empty;
                string feor = string.Empty;
                int heti_idotart = 0;
                int idotart_tipus = 0;
                // Set when an employment record with the same mode and entry date already exists,
                // which prevents inserting a second one.
                bool van_bj = false;

                //végigmegyünk az xml-en:
                List<OsszErtek> lista = new List<OsszErtek>();
                // ReadElementContentAs... leaves the reader on the node after the element, which
                // may already be the next element; the flag makes the loop examine that node
                // instead of calling Read and skipping it. Every nested loop below uses the same
                // pattern.
                bool ddrTovabblepett = false;
                while (ddrTovabblepett || ddr.Read())
                {
                    ddrTovabblepett = false;
                    if (ddr.NodeType == XmlNodeType.Element)
                    {
                        // Element names not listed here match no case, so the loop simply reads
                        // on.
                        switch (ddr.Name)
                        {
                            case "nev":
                                {
                                    // Compound elements are read through a disposable subtree
                                    // reader; disposing it leaves ddr on the element's end tag,
                                    // and the next Read moves past it.
                                    using (XmlReader nv = ddr.ReadSubtree())
                                    {
                                        bool nvTovabblepett = false;
                                        while (nvTovabblepett || nv.Read())
                                        {
                                            nvTovabblepett = false;
                                            if (nv.NodeType == XmlNodeType.Element)
                                            {
                                                switch (nv.Name)
                                                {
                                                    case "tit":
                                                        d.titulus = nv.ReadElementContentAsString();
                                                        break;
                                                    case "vnev":
                                                        d.vezeteknev = nv.ReadElementContentAsString();
                                                        break;
                                                    case "unev1":
                                                        d.utonev1 = nv.ReadElementContentAsString();
                                                        break;
                                                    case "unev2":
                                                        d.utonev2 = nv.ReadElementContentAsString();
                                                        break;
                                                    default:
                                                        // Unknown children, and the nev start tag itself,
                                                        // leave the flag unset, so the next Read advances
                                                        // normally.
                                                        continue;
                                                }
                                                nvTovabblepett = true;
                                            }
                                        }
                                    }

                                    // Joins the name parts that are present with spaces: no title,
                                    // surname A and given name B give " A B", trimmed to "A B". It
                                    // is used in messages and as the default beneficiary.
                                    rogzitesinev = string.IsNullOrEmpty(d.titulus) ? "" : d.titulus;
                                    rogzitesinev += string.IsNullOrEmpty(d.vezeteknev) ? "" : " " + d.vezeteknev;
                                    rogzitesinev += string.IsNullOrEmpty(d.utonev1) ? "" : " " + d.utonev1;
                                    rogzitesinev += string.IsNullOrEmpty(d.utonev2) ? "" : " " + d.utonev2;
                                    rogzitesinev = rogzitesinev.Trim();
                                    // Shows the assembled name in the progress dialog's sub-label.
                                    ProgressDialog.ProgressDialog.Report(bw, rogzitesinev + " adatai");
                                }
                                break;
                            case "sznev":
                                {
                                    using (XmlReader nv = ddr.ReadSubtree())
                                    {
                                        bool nvTovabblepett = false;
                                        while (nvTovabblepett || nv.Read())
                                        {
                                            nvTovabblepett = false;
                                            if (nv.NodeType == XmlNodeType.Element)
                                            {
                                                switch (nv.Name)
                                                {
                                                    case "vnev":
                                                        d.szvezeteknev = nv.ReadElementContentAsString();
                                                        break;
                                                    case "unev1":
                                                        d.szutonev1 = nv.ReadElementContentAsString();
                                                        break;
                                                    case "unev2":
                                                        d.szutonev2 = nv.ReadElementContentAsString();
                                                        break;
                                                    default:
                                                        continue;
                                                }
                                                nvTovabblepett = true;
                                            }
                                        }
                                    }
                                }
                                break;
                            case "neme":
                                // The file's gender code is lowered by one before storing, so 1
                                // becomes 0 and 2 becomes 1.
                                d.neme = (short?)(ddr.ReadElementContentAsInt() - 1);
                                ddrTovabblepett = true;
                                break;
                            case "allamp":
                                // The nationality text from the XML is converted by AllamKod3
                                // before it is stored.
                                d.allampolg = dbclient.AllamKod3(ddr.ReadElementContentAsString());
                                ddrTovabblepett = true;
                                break;
                            case "anev":
                                {
                                    using (XmlReader nv = ddr.ReadSubtree())
                                    {
                                        bool nvTovabblepett = false;
                                        while (nvTovabblepett || nv.Read())
                                        {
                                            nvTovabblepett = false;
                                            if (nv.NodeType == XmlNodeType.Element)
                                            {
                                                switch (nv.Name)
                                                {
                                                    case "vnev":
                                                        d.avezeteknev = nv.ReadElementContentAsString();
                                                        break;
                                                    case "unev1":
                                                        d.autonev1 = nv.ReadElementContentAsString();
                                                        break;
                                                    case "unev2":
                                                        d.autonev2 = nv.ReadElementContentAsString();
                                                        break;
                                                    default:
                                                        continue;
                                                }
                                                nvTovabblepett = true;
                                            }
                                        }
                                    }
                                }
                                break;
                            case "szhely":
                                d.szulhely = ddr.ReadElementContentAsString();
                                ddrTovabblepett = true;
                                break;
                            case "szdat":
                                // The birth date must be in a format ReadElementContentAsDateTime
                                // accepts; otherwise the exception marks this employee as failed.
                                d.szuldat = ddr.ReadElementContentAsDateTime();
                                ddrTovabblepett = true;
                                break;
                            case "taj":
                                d.tajszam = ddr.ReadElementContentAsString();
                                ddrTovabblepett = true;
                                break;
                            case "cim":
                                {
                                    // Address parts are gathered in otl and converted by CimXmlbe
                                    // once the subtree ends; parts that do not appear keep the
                                    // values cimtipus was created with.
                                    using (XmlReader cim = ddr.ReadSubtree())
                                    {
                                        bool cimTovabblepett = false;
                                        while (cimTovabblepett || cim.Read())
                                        {
                                            cimTovabblepett = false;
                                            if (cim.NodeType == XmlNodeType.Element)
                                            {
                                                switch (cim.Name)
                                                {
                                                    case "irsz":
                                                        otl.Irszam = cim.ReadElementContentAsString();
                                                        break;
                                                    case "telep":
                                                        otl.Telepules = cim.ReadElementContentAsString();
                                                        break;
                                                    case "kter":
                                                        otl.Kozterulet = cim.ReadElementContentAsString();
                                                        break;
                                                    case "kjel":
                                                        otl.KozteruletJelleg = cim.ReadElementContentAsString();
                                                        break;
                                                    case "hsz":
                                                        otl.Hazszam = cim.ReadElementContentAsString();
                                                        break;
                                                    case "ep":
                                                        otl.Epulet = cim.ReadElementContentAsString();
                                                        break;
                                                    case "lh":
                                                        otl.Lepcsohaz = cim.ReadElementContentAsString();
                                                        break;
                                                    case "em":
                                                        otl.Emelet = cim.ReadElementContentAsString();
                                                        break;
                                                    case "aj":
                                                        otl.Ajto = cim.ReadElementContentAsString();
                                                        break;

                                                    default:
                                                        continue;
                                                }
                                                cimTovabblepett = true;
                                            }
                                        }
                                        d.lakcim = dbclient.CimXmlbe(otl);
                                    }
                                }
                                break;
                            case "icim":
                                {
                                    // The temporary address is read the same way into its own
                                    // object, ohtl, and stored separately.
                                    using (XmlReader cim = ddr.ReadSubtree())
                                    {
                                        bool cimTovabblepett = false;
                                        while (cimTovabblepett || cim.Read())
                                        {
                                            cimTovabblepett = false;
                                            if (cim.NodeType == XmlNodeType.Element)
                                            {
                                                switch (cim.Name)
                                                {
                                                    case "irsz":
                                                        ohtl.Irszam = cim.ReadElementContentAsString();
                                                        break;
                                                    case "telep":
                                                        ohtl.Telepules = cim.ReadElementContentAsString();
                                                        break;
                                                    case "kter":
                                                        ohtl.Kozterulet = cim.ReadElementContentAsString();
                                                        break;
                                                    case "kjel":
                                                        ohtl.KozteruletJelleg = cim.ReadElementContentAsString();
                                                        break;
                                                    case "hsz":
                                                        ohtl.Hazszam = cim.ReadElementContentAsString();
                                                        break;
                                                    case "ep":
                                                        ohtl.Epulet = cim.ReadElementContentAsString();
                                                        break;
                                                    case "lh":
                                                        ohtl.Lepcsohaz = cim.ReadElementContentAsString();
                                                        break;
                                                    case "em":
                                                        ohtl.Emelet = cim.ReadElementContentAsString();
                                                        break;
                                                    case "aj":
                                                        ohtl.Ajto = cim.ReadElementContentAsString();
                                                        break;

                                                    default:
                                                        continue;
                                                }
                                                cimTovabblepett = true;
                                            }
                                        }
                                        d.ideigleneslakcim = dbclient.CimXmlbe(ohtl);
                                    }
                                }
                                break;
                            case "banksz":
                                d.bankszam = ddr.ReadElementContentAsString();
                                ddrTovabblepett = true;
                                break;
                            case "kedv":
                                d.kedvezmenyezett = ddr.ReadElementContentAsString();
                                ddrTovabblepett = true;
                                break;
                            case "bedat":
                                // Entry date used to find or create the employment record; it
                                // stays DateTime.MinValue if the element is missing.
                                belepdat = ddr.ReadElementContentAsDateTime();
                                ddrTovabblepett = true;
                                break;
                            case "alkmin":
                                alkmin = ddr.ReadElementContentAsString();
                                ddrTovabblepett = true;
                                break;
                            case "feor":
                                feor = ddr.ReadElementContentAsString();
                                ddrTovabblepett = true;
                                break;
                            case "mido":
                                // Weekly hours and working-time type are read as integers and
                                // later cast to short for the employment record.
                                using (XmlReader perc = ddr.ReadSubtree())
                                {
                                    bool percTovabblepett = false;
                                    while (percTovabblepett || perc.Read())
                                    {
                                        percTovabblepett = false;
                                        if (perc.NodeType == XmlNodeType.Element)
                                        {
                                            switch (perc.Name)
                                            {
                                                case "heti_ora":
                                                    heti_idotart = perc.ReadElementContentAsInt();
                                                    break;
                                                case "tipus":
                                                    idotart_tipus = perc.ReadElementContentAsInt();
                                                    break;
                                                default:
                                                    continue;
                                            }
                                            percTovabblepett = true;
                                        }
                                    }
                                }
                                break;
                            case "szadat":
                                // Each s child becomes one code and value pair; other children are
                                // read past because only s sets the flag.
                                using (XmlReader perc = ddr.ReadSubtree())
                                {
                                    bool percTovabblepett = false;
                                    while (percTovabblepett || perc.Read())
                                    {
                                        percTovabblepett = false;
                                        if (perc.NodeType == XmlNodeType.Element)
                                        {
                                            switch (perc.Name)
                                            {
                                                case "s":
                                                    // jc is read first, while the reader is still on the
                                                    // s element; object initializer members are
                                                    // evaluated in the order written, and reading the
                                                    // content moves the reader off the element.
                                                    lista.Add(new OsszErtek { Jogcimkod = perc.GetAttribute("jc"), Ertek = perc.ReadElementContentAsDouble() });
                                                    percTovabblepett = true;
                                                    break;
                                            }
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }

                #region Ellenőrzések

                // The employee's start date is set to today on every import, for new and existing
                // employees alike.
                d.dolg_kezddat = DateTime.Today;

                // The tax identifier is checked against the birth date only when a birth date is
                // known; a failed check adds a message, but the employee is still stored.
                if (d.szuldat.HasValue)
                {
                    if (!SzamellClass.AdoazonEll(adoaz, d.szuldat.Value))
                    {
                        hibalist.Add("A " + rogzitesinev + " dolgozó adóazonosító jele : " + d.adoszam + " hibás.");
                        hibalist.Add(Environment.NewLine);
                    }
                }

                // Hyphens are removed before the bank account check, so a grouped account number
                // is checked as one string.
                string giro = d.bankszam.MindStringCsere("-", "");
                if (!SzamellClass.GiroEll(giro))
                {
                    hibalist.Add("A " + rogzitesinev + " dolgozó bankszámlaszáma : " + d.bankszam + " hibás.");
                    hibalist.Add(Environment.NewLine);
                }

                // An empty TAJ number is accepted; only a number that is present is checked.
                if (!string.IsNullOrWhiteSpace(d.tajszam))
                {
                    if (!SzamellClass.TajszamEll(d.tajszam))
                    {
                        hibalist.Add("A " + rogzitesinev + " dolgozó tajszáma : " + d.tajszam + " hibás.");
                        hibalist.Add(Environment.NewLine);
                    }
                }

                // Without a beneficiary, the employee's own assembled name is used.
                if (string.IsNullOrWhiteSpace(d.kedvezmenyezett))
                {
                    d.kedvezmenyezett = rogzitesinev;
                }

                // A missing value is stored as 0.
                if (d.dolg_ucsop == null)
                {
                    d.dolg_ucsop = 0;
                }
                #endregion //ellenőrzések

                // Inserted when the tax identifier was new, otherwise updated; only a failure here
                // skips every following write for this employee.
                if (!dbclient.DolgozoMuv(d, muvtip == 1 ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref errormess))
                {
                    ered = false;
                }
                else
                {
                    int dolg_alk_id = 0;

                    // Only an existing employee can already have an employment record; for a new
                    // one van_bj stays false, so a record is created below.
                    if (muvtip == 0)
                    {
                        Dolgalk azalk = dbclient.GetDolgAlkForDolgAlkazonBelepdat(d.dolg_kod, alkmod, belepdat);
                        if (azalk != null)
                        {
                            van_bj = true;
                            dolg_alk_id = azalk.dolg_alk_id;
                            // The stored record is rewritten only when feor, alkmin, weekly hours
                            // or type differ from the file.
                            if (azalk.feor08_kod != feor || azalk.alkmin_kod != alkmin || azalk.dolg_alk_ora != heti_idotart || azalk.dolg_alk_tr != idotart_tipus)
                            {
                                dolg_alk_id = azalk.dolg_alk_id;
                                azalk.feor08_kod = feor;
                                azalk.alkmin_kod = alkmin;
                                azalk.dolg_alk_ora = (short)heti_idotart;
                                azalk.dolg_alk_tr = (short)idotart_tipus;

                                if (!dbclient.DolgAlkMuv(azalk, 1, ref errormess))
                                {
                                    ered = false;
                                }
                            }

                        }
                    }

                    // Each form identifier in lp.KivalAnyk is linked to the employee for the data
                    // year unless that link exists; a failed insert makes the result false, but
                    // the remaining steps still run.
                    foreach (var item in lp.KivalAnyk)
                    {
                        ApehDolgNyomt uj = new ApehDolgNyomt();
                        uj.dolg_kod = d.dolg_kod;
                        uj.nyomtip_azon = item;
                        uj.ev = (short)adatev;
                        if (!dbclient.ApehDolgNyomtExists(uj))
                        {
                            if (!dbclient.ApehDolgNyomtMuv(uj, 0, ref errormess))
                            {
                                ered = false;
                            }
                        }
                    }

                    // When no matching employment was found, or the employee is new, a record is
                    // inserted for this mode and entry date, and its id is read back from the
                    // object after the call.
                    if (!van_bj)
                    {
                        Dolgalk azalkhoz = new Dolgalk();
                        azalkhoz.dolg_kod = d.dolg_kod;
                        azalkhoz.alk_azon = alkmod;
                        azalkhoz.dolg_alk_belep = belepdat;
                        azalkhoz.feor08_kod = feor;
                        azalkhoz.alkmin_kod = alkmin;
                        azalkhoz.dolg_alk_ora = (short)heti_idotart;
                        azalkhoz.dolg_alk_tr = (short)idotart_tipus;
                        if (!dbclient.DolgAlkMuv(azalkhoz, 0, ref errormess))
                        {
                            // A failed insert leaves the id at zero, which skips all payroll
                            // values below.
                            ered = false;
                            dolg_alk_id = 0;
                        }
                        else
                        {
                            dolg_alk_id = azalkhoz.dolg_alk_id;
                        }

                    }

                    // Payroll values need an employment id; each pair is either reported in
                    // hibalist or written.
                    if (dolg_alk_id != 0)
                    {
                        foreach (var item in lista)
                        {
                            // A code unknown for the data year is reported and its value skipped.
                            if (!dbclient.JogcimKodExists(adatev, item.Jogcimkod))
                            {
                                hibalist.Add("A " + rogzitesinev + " dolgozóhoz rendelt jogcím : " + item.Jogcimkod + " jogcím nem létezik a bérben. Az erre a kódra küldött érték nem került be a számfejtés előkészítés táblába.");
                                hibalist.Add(Environment.NewLine);
                            }
                            else
                            {
                                if (!alkmodhozrendeltjogcimek.Contains(item.Jogcimkod)) // alkmodhozrendeltjogcimek ki van töltve az elején
                                {
                                    hibalist.Add("A " + rogzitesinev + " dolgozóhoz rendelt jogcím : " + item.Jogcimkod + " jogcím nincs hozzárendelve az " + alkmod + " alkalmazás módhoz.");
                                    hibalist.Add("Amennyiben ezt a jogcímet használni szeretné, kérem előbb vegye fel a bér jogcím karbantartásban, és rendelje hozzá az alkalmazás módhoz, majd ismételje meg az adatok beolvasását.");
                                    hibalist.Add(Environment.NewLine);
                                }
                                else
                                {
                                    Szelokeszit sor = new Szelokeszit();
                                    sor.dolg_alk_id = dolg_alk_id;
                                    sor.jogcimkod = item.Jogcimkod;
                                    // The parsed double is converted to decimal for storage, and
                                    // the year to a short.
                                    sor.elokesz_ertek = Convert.ToDecimal(item.Ertek);
                                    sor.ev = Convert.ToInt16(adatev);
                                    sor.szamfejt_lathato = 1;

                                    short muvtip2 = 1;

                                    // When SzelokeszitExists finds the row it is updated;
                                    // otherwise a new one is inserted.
                                    if (dbclient.SzelokeszitExists(sor))
                                    {
                                        muvtip2 = 0;
                                    }

                                    if (!dbclient.SzelokeszitMuv(sor, muvtip2 == 1 ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref errormess))
                                    {
                                        ered = false;
                                        // The first failed write stops the remaining values for
                                        // this employee.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                // Any exception while parsing or writing, such as content that cannot be
                // converted, fails this employee and puts the exception text in errormess.
                errormess = ex.Message.ToString();
                ered = false;
            }

            return ered;
        }
    }
}
