/*
 * Loads XML exports into a database through berdataprovider. CegBeolvas imports one file whose
 * dolg, munkaszamok, ucsop, cikeret, cegadat, szervek and tavolleti sections go through the wkdc
 * connection, and KozosBeolvas imports a file of lookup tables and per-year evespar sections
 * through kkdc. Each entry point loads the file into a string and walks it with an XmlReader. Most
 * recognised sections get a ReadSubtree reader that a private *Beolvas method turns into record
 * objects, writing each record through a dbclient ...Muv call when its closing tag is read. Errors
 * are gathered as text, and the one transaction of a run is committed only when none was gathered.
 * The dbclient field and the CegbetoltottEvek year list are shared by all readers, so the private
 * methods work only inside one of the two entry points, while ValidateXmlWithXsd is a separate
 * schema and version check.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Xml;
using System.ComponentModel;
using System.Windows;
using System.Data;
using System.Text.RegularExpressions;
using System.Xml.Schema;

namespace berdotnet
{
    /// <summary>
    /// Keeps no data between imports apart from the two fields below. Create an instance and call
    /// CegBeolvas or KozosBeolvas; each call builds its own data provider and disposes it before
    /// returning, so the private reader methods have a usable dbclient only while one of those
    /// calls is running.
    /// </summary>
    class XmlImport
    {
        /// <summary>
        /// Provider used by every reader method for lookups, existence checks and writes. It is
        /// replaced at the start of CegBeolvas and KozosBeolvas and disposed in their finally
        /// blocks, so it holds a disposed object between runs and must not be used from outside an
        /// import.
        /// </summary>
        berdataprovider dbclient;
        /// <summary>
        /// Distinct years met while a company file is read: the ev attribute of sze, ev of eszab
        /// and epotlek, the year of each iadat day, of each szfejt dat and of each tj entry.
        /// Contains checks keep each year once. CegBeolvas clears the list first and calls
        /// CegIdoszakMuv once for every year in it after parsing.
        /// </summary>
        private List<int> CegbetoltottEvek = new List<int>();

        /// <summary>
        /// Imports one company file and returns true only when parsing finished without any
        /// collected error and the commit ran. On a normal run both ref arguments are replaced by
        /// new lists holding this run's errors and warnings, so entries the caller put into its own
        /// lists are not kept. If an exception reaches the catch block the ref arguments are left
        /// as the caller passed them and false is returned.
        /// </summary>
        public Boolean CegBeolvas(string xmlfilename,ref List<String> hibalista, ref List<String> figyelmlista)
        {
            // Captured by the progress lambda, which sets it to false when a dolg element fails.
            // Later steps can only set it to false as well; nothing sets it back to true, so a
            // false from the lambda survives even if the commit decision would otherwise pass.
            Boolean ered = true;
            // Holds the dkod attribute of the dolg element being read. It is declared outside the
            // lambda but only read and written inside it.
            int _dolgkod=0;
            
            // Clearing first means a reused XmlImport instance does not carry years from an
            // earlier import into this run's period refresh.
            CegbetoltottEvek.Clear();
            // A lambda cannot capture ref parameters, so the work inside the progress dialog fills
            // these two locals. They are handed back through hibalista and figyelmlista once the
            // dialog returns.
            List<string> hibalist = new List<string>();
            List<string> figyelmlist = new List<string>();
            // A fresh provider for this run. Its wkdc connection is opened next and closed in the
            // finally block, where the provider is also disposed.
            dbclient = new berdataprovider();
            // The readers below call Read() after ReadElementContentAs*, which already stands on the next
            // node, so an export written without whitespace between elements is read indented.
            XmlReader xr = XmlReader.Create(new System.IO.StringReader(System.Xml.Linq.XDocument.Load(xmlfilename, System.Xml.Linq.LoadOptions.PreserveWhitespace).ToString()));
            // Open and BeginTransaction run before the try, so a failure here is thrown to the
            // caller instead of being turned into a false result. The finally block only covers
            // what follows.
            dbclient.wkdc.Connection.Open();
            // A single transaction spans the whole file. It is committed or rolled back below
            // depending only on whether error text was collected; warnings play no part.
            DbTransaction t = dbclient.wkdc.Connection.BeginTransaction();
            try
            {
                    // The parsing work is passed to ProgressDialog.Execute as a lambda. The bw
                    // argument it receives is what every Report call, and EgyDolgozoBeolvas, uses
                    // to update the progress text. The result value is not used afterwards.
                    ProgressDialog.ProgressDialogResult result =
                    ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Adatok importálása...", (bw) =>
                    {
                        // Walks the whole document once. Each recognised section gets its own
                        // subtree reader; after that reader is closed xr stands on the section's
                        // end tag, so the section's children are never matched again by this loop.
                        while (xr.Read())
                        {
                            // A dolg element holds one Dolgozo record and everything hanging off
                            // it. It is handled by EgyDolgozoBeolvas with a subtree reader limited
                            // to that element.
                            if (xr.NodeType == XmlNodeType.Element && xr.Name == "dolg")
                            {
                                // The sublabel shows the section text first. EgyDolgozoBeolvas
                                // then replaces it with the name once the nev child has been read.
                                ProgressDialog.ProgressDialog.Report(bw, "Dolgozók");
                                // XmlConvert.ToInt32 throws on a missing or non-numeric dkod. The
                                // exception leaves the lambda instead of becoming an error line,
                                // and what happens next depends on how Execute passes it on.
                                _dolgkod = XmlConvert.ToInt32(xr.GetAttribute("dkod"));
                                XmlReader xxr = xr.ReadSubtree();
                                // One failing dolg element stops the whole walk. Returning from
                                // the lambda skips every later section of the file, and the error
                                // line EgyDolgozoBeolvas added makes the transaction roll back
                                // below.
                                if (!EgyDolgozoBeolvas(_dolgkod, xxr, ref hibalist, ref figyelmlist, bw))
                                {
                                    ered = false;
                                    return;
                                }
                                // Closing the subtree reader moves xr onto the end tag of the dolg
                                // element, so the outer loop continues with the next sibling
                                // rather than re-reading the children.
                                xxr.Close();
                            }
                            else  if (xr.NodeType == XmlNodeType.Element && xr.Name == "apehnyomtatvanyok")
                            {
                            }
                            else  if (xr.NodeType == XmlNodeType.Element && xr.Name == "munkaszamok")
                            {
                                // The six section readers below return nothing. When one of them
                                // fails it only adds an error line and returns, and this loop
                                // carries on with the next section. The collected error still
                                // forces the rollback at the end.
                                ProgressDialog.ProgressDialog.Report(bw, "Munkaszámok");
                                XmlReader xxr = xr.ReadSubtree();
                                // Every msz child of the section becomes one Munksz record. Which
                                // one failed is not known here; only its error text reaches
                                // hibalist.
                                MunkaszamokBeolvas(xxr, ref hibalist);
                                xxr.Close();
                            }
                            else if (xr.NodeType == XmlNodeType.Element && xr.Name == "ucsop")
                            {
                                ProgressDialog.ProgressDialog.Report(bw, "Utalás csoportok");
                                XmlReader xxr = xr.ReadSubtree();
                                // UcsopokBeolvas chooses between operation codes 0 and 1 from an
                                // existence check, so a group code already in the database does
                                // not cause an error.
                                UcsopokBeolvas(xxr, ref hibalist);
                                xxr.Close();
                            }
                            else  if (xr.NodeType == XmlNodeType.Element && xr.Name == "cikeret")
                            {
                                ProgressDialog.ProgressDialog.Report(bw, "Időkeret időszakok");
                                XmlReader xxr = xr.ReadSubtree();
                                // Company-wide time frame periods are written one per cidok
                                // element. Unlike the per-employment idok records they carry no
                                // dolg_alk_id.
                                CIdokeretBeolvas(xxr, ref hibalist);
                                xxr.Close();
                            }
                            else  if (xr.NodeType == XmlNodeType.Element && xr.Name == "cegadat")
                            {
                                ProgressDialog.ProgressDialog.Report(bw, "Cégadatok");
                                XmlReader xxr = xr.ReadSubtree();
                                // CegadatBeolvas catches its own exceptions and turns them into
                                // error lines. A malformed value in cegadat therefore ends only
                                // that section, while a malformed value in the other sections can
                                // escape the lambda.
                                CegadatBeolvas(xxr, ref hibalist);
                                xxr.Close();
                            }
                            else  if (xr.NodeType == XmlNodeType.Element && xr.Name == "szervek")
                            {
                                ProgressDialog.ProgressDialog.Report(bw, "Szervezeti egységek");
                                XmlReader xxr = xr.ReadSubtree();
                                // SzervezetBeolvas treats a return value of -1 from SzervMuv as
                                // failure; any other value counts as success.
                                SzervezetBeolvas(xxr, ref hibalist);
                                xxr.Close();
                            }
                            else if (xr.NodeType == XmlNodeType.Element && xr.Name == "tavolleti")
                            {
                                ProgressDialog.ProgressDialog.Report(bw, "Távolléti jogcímek");
                                XmlReader xxr = xr.ReadSubtree();
                                // Every tj entry adds its year to CegbetoltottEvek, so these years
                                // also take part in the CegIdoszakMuv refresh after parsing.
                                TavolletiJogcimBeolvas(xxr, ref hibalist);
                                xxr.Close();
                            }
                        }
                    },ProgressDialog.ProgressDialogSettings.WithSubLabel);
                    xr.Close();
                    // From here hibalista refers to the same list object that the lambda filled.
                    // The Count test below therefore sees every error line from every section and
                    // every dolg element.
                    hibalista = hibalist;
                    figyelmlista = figyelmlist;
                    //Adatbázisban létezõ évek idõszakok adatait aktualizáljuk
                    foreach (int ev in CegbetoltottEvek)
                    {
                        // Only ev is set on the CegIdoszak record before the call; every other
                        // field stays as the new object has it.
                        CegIdoszak p = new CegIdoszak();
                        p.ev =(short) ev;
                        string uj = string.Empty;
                        // Operation code 0 is passed for every year. The call's Boolean result and
                        // the text it writes into uj affect neither ered nor the commit decision
                        // below.
                        dbclient.CegIdoszakMuv(p, 0, ref uj);
                    }

                    if (t != null)
                    {
                        // Any error text means rollback and false, even text added by a section
                        // reader that let parsing go on. Warnings in figyelmlista never block the
                        // commit.
                        if (hibalista.Count > 0)
                        {
                            t.Rollback();
                            ered = false;
                        }
                        else
                        {
                            t.Commit();
                        }
                    }
                
            }
            catch
            {
                // Runs for any exception that reaches this block, whether it comes from Execute,
                // the year loop or Commit. The exception is discarded and only false reports it;
                // hibalista may still be the caller's original list.
                if (t != null)
                    t.Rollback();
                ered = false;
            }
            finally
            {
                // Checking State before Close lets the cleanup run whatever step failed. Dispose
                // follows in every case, so dbclient must not be used after this method returns.
                if(dbclient.wkdc.Connection.State==ConnectionState.Open)
                    dbclient.wkdc.Connection.Close();
                dbclient.Dispose();
            }

            return ered;
        }

        /// <summary>
        /// Reads one dolg element through dolgxml. Child records such as notes, nyilatk, besznyelv,
        /// szakkepz, hozzat, adokedv, gyedido, kedvez and start are written as soon as each element
        /// closes, and the Dolgozo row itself only at the dadat end tag, after a duplicate-code
        /// check. dolgalk elements go to EgyDolgAlkBeolvas. Returns false at the first failed write
        /// after adding one error line that starts with vezeteknev and utonev1. Warnings are added
        /// to figylist, and both lists belong to the caller and grow in place.
        /// </summary>
        private Boolean EgyDolgozoBeolvas(int dolgkod, XmlReader dolgxml, ref List<String> errorlist, ref List<string> figylist, BackgroundWorker bw)
        {
            
            Dolgozo dolgozorec = new Dolgozo();
            // dolg_kod comes from the dkod attribute and is never read from the children, so the
            // dadat section cannot change it.
            dolgozorec.dolg_kod = dolgkod;
            // dolg_tipus starts at 0 and only a dolgtipus child changes it.
            dolgozorec.dolg_tipus = 0;
            // Holds the daid attribute of the current dolgalk element. It is reset only when the
            // next dolgalk is read.
            int dolgalkid = 0;
             
            //Dolgozó adatok
            cimtipus lakcim = new cimtipus();
            // lakcim and tartozkodas are filled field by field from the cim and icim subtrees.
            // Each is serialised by CimXmlbe right after its subtree ends, and the resulting value
            // is what goes into the Dolgozo record.
            cimtipus tartozkodas = new cimtipus();
            // The record objects declared here are placeholders. Each repeatable section below
            // creates a fresh object before reading, so values from one nyilatk, besznyelv, hozzat
            // or similar element never leak into the next one.
            bnyilatk dnr = new bnyilatk();
            Besznyelv dolgnyelv = new Besznyelv();
            BDolgszak dolgszak = new BDolgszak();
            Dolgnyug dolgnyug = new Dolgnyug();
            Nyptag nptag = new Nyptag();
            Hozzat dhtag = new Hozzat();
            Hazkedv hkedv = new Hazkedv();
            Adokedv dakedv = new Adokedv();
            Bakhmin bakhtag = new Bakhmin();
            // Collects the bakhmin children of one adokedv. It is replaced for each adokedv, so
            // children are never attached to the wrong parent.
            List<Bakhmin> bakhtaglista = new List<Bakhmin>();
            Adobev adobev = new Adobev();
            GyedIdo dgyed = new GyedIdo();
            ApehDolgNyomt dolgnyomt = new ApehDolgNyomt();
            Kedvez dolgktip = new Kedvez();
            Kedvez dolgktip2 = new Kedvez();
            DolgMegj dmegjrec = new DolgMegj();
            dmegjrec.dolg_kod = dolgkod;
            // The note record is stamped with today's date, not with any date from the file.
            dmegjrec.megj_datum = DateTime.Today;

            cimtipus hozcit = new cimtipus();
            // Address holders for a relative. The hozzat case replaces both for every relative,
            // and they are serialised again at the hozzat end tag.
            cimtipus hoztartozkodas = new cimtipus();

            //DolgozóEgyebAdat
            dolgegyebtipus dolgEgyeb = new dolgegyebtipus();
            // kedvEgyeb and kedvEgyeb2 hold the extra data for the two Kedvez records a start
            // element can produce. dolgEgyeb holds the osterm data of the Dolgozo record.
            kedvezmenyegyebtipus kedvEgyeb = new kedvezmenyegyebtipus();
            kedvezmenyegyebtipus kedvEgyeb2 = new kedvezmenyegyebtipus();

            TovabbiAdat ta = new TovabbiAdat();
            // ta and tavlist gather the nev attribute and the text of every ta child of tovabbi.
            // The list is serialised by TovabbiImportaltAdatXmlbe into one field.
            List<TovabbiAdat> tavlist = new List<TovabbiAdat>();
            // The loop ends when the dolg subtree is used up. The Dolgozo row is written only if a
            // dadat end tag appears inside this subtree.
            while (dolgxml.Read())
            {
                if (dolgxml.NodeType == XmlNodeType.Element)
                {
                    switch (dolgxml.Name)
                    {
                        case "adoszam":
                            // ReadElementContentAsString moves the reader past the end tag, which
                            // is why the value is checked afterwards and never re-read.
                            dolgozorec.adoszam = dolgxml.ReadElementContentAsString();
                            // The pattern is not anchored, so the value is kept when it contains
                            // ten consecutive digits anywhere. For example, "8123456789" is kept,
                            // while "81234-5678" has no such run and becomes an empty string.
                            if (!Regex.IsMatch(dolgozorec.adoszam, @"[0-9]{10}"))
                                dolgozorec.adoszam = "";
                            break;
                        case "tszam":
                            dolgozorec.torzsszam = dolgxml.ReadElementContentAsString();
                            break;
                        case "nev":
                            // The nev subtree fills the title and name fields of dolgozorec. After
                            // it, the joined name is shown in the progress sublabel.
                            using (XmlReader xr = dolgxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                        {
                                            case "tit":
                                                dolgozorec.titulus = xr.ReadElementContentAsString();
                                                break;
                                            case "vnev":
                                                dolgozorec.vezeteknev = xr.ReadElementContentAsString();
                                                break;
                                            case "unev1":
                                                dolgozorec.utonev1 = xr.ReadElementContentAsString();
                                                break;
                                            case "unev2":
                                                dolgozorec.utonev2 = xr.ReadElementContentAsString();
                                                break;
                                        }
                                    }
                                }
                                // Adds each part with a trailing space only when it is not null or
                                // empty, so a missing title does not put a blank at the start of
                                // the text.
                                string uzenet = (string.IsNullOrEmpty(dolgozorec.titulus) ? "" : dolgozorec.titulus + " ")
                                               + (string.IsNullOrEmpty(dolgozorec.vezeteknev) ? "" : dolgozorec.vezeteknev + " ")
                                               + (string.IsNullOrEmpty(dolgozorec.utonev1) ? "" : dolgozorec.utonev1 + " ")
                                               + (string.IsNullOrEmpty(dolgozorec.utonev2) ? "" : dolgozorec.utonev2).AllTrim();
                                // The sublabel is updated once per dolg element that has a nev
                                // child, before any dolgalk or other child that follows it is
                                // written.
                                ProgressDialog.ProgressDialog.Report(bw, uzenet + " adatai");
                            }
                            break;
                        case "sznev":
                            // sznev fills the sz-prefixed name fields. It has no tit case, so a
                            // title given inside sznev is read past and ignored.
                            using (XmlReader xr = dolgxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                        {
                                            case "vnev":
                                                dolgozorec.szvezeteknev = xr.ReadElementContentAsString();
                                                break;
                                            case "unev1":
                                                dolgozorec.szutonev1 = xr.ReadElementContentAsString();
                                                break;
                                            case "unev2":
                                                dolgozorec.szutonev2 = xr.ReadElementContentAsString();
                                                break;
                                        }
                                    }
                                }
                            }
                            break;
                        case "anev":
                            // anev fills the a-prefixed name fields in the same way and, like
                            // sznev, ignores a tit child.
                            using (XmlReader xr = dolgxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                        {
                                            case "vnev":
                                                dolgozorec.avezeteknev = xr.ReadElementContentAsString();
                                                break;
                                            case "unev1":
                                                dolgozorec.autonev1 = xr.ReadElementContentAsString();
                                                break;
                                            case "unev2":
                                                dolgozorec.autonev2 = xr.ReadElementContentAsString();
                                                break;
                                        }
                                    }
                                }
                            }
                            break;
                        case "tajsz":
                            dolgozorec.tajszam = dolgxml.ReadElementContentAsString();
                            // The same unanchored check with nine digits: "123456789" is kept,
                            // while "12345 6789" becomes empty because neither run reaches nine
                            // digits.
                            if (!Regex.IsMatch(dolgozorec.tajszam, @"[0-9]{9}"))
                                dolgozorec.tajszam = "";
                            break;
                        case "szulorsz":
                            dolgozorec.szulorszag = dolgxml.ReadElementContentAsString();
                            break;
                        case "szhely":
                            dolgozorec.szulhely = dolgxml.ReadElementContentAsString();
                            break;
                        case "szdat":
                            // ReadElementContentAsDateTime expects the XML Schema date form, such
                            // as year-month-day. Any other text throws, and this method does not
                            // catch it.
                            dolgozorec.szuldat = dolgxml.ReadElementContentAsDateTime();
                            break;
                        case "neme":
                            // Convert.ToInt16 throws OverflowException for values outside -32768
                            // to 32767, so an out-of-range neme raises an exception instead of
                            // adding an error line.
                            dolgozorec.neme = Convert.ToInt16(dolgxml.ReadElementContentAsInt());
                            break;
                        case "dolgtipus":
                            // Overrides the 0 set at the start of the method; the same Int16 range
                            // rule applies.
                            dolgozorec.dolg_tipus = Convert.ToInt16(dolgxml.ReadElementContentAsInt());
                            break;
                        case "szszam":
                            dolgozorec.szemelyiszam = dolgxml.ReadElementContentAsString();
                            // Same unanchored check with eleven digits; a value without eleven
                            // consecutive digits becomes empty.
                            if (!Regex.IsMatch(dolgozorec.szemelyiszam, @"[0-9]{11}")) 
                                dolgozorec.szemelyiszam = "";
                            break;
                        case "nytorzssz":
                            dolgozorec.nytorzsszam = dolgxml.ReadElementContentAsString();
                            break;
                        case "iskkod":
                            // ReadElementContentAsInt throws on empty or non-integer text, which
                            // also stops this dolg element by exception.
                            dolgozorec.iskkod = dolgxml.ReadElementContentAsInt();
                            break;
                        case "megj":
                            // The note is written at once, keyed by dolgkod, before the Dolgozo
                            // row of this run exists. The write happens in the middle of reading
                            // the dolg element.
                            dmegjrec.megj = dolgxml.ReadElementContentAsString();
                            string dmegjerr = string.Empty;
                            // A failed note write returns false, which makes CegBeolvas stop the
                            // whole walk and roll back.
                            if (!dbclient.DolgMegjMuv(dmegjrec, 0, ref dmegjerr))
                            {
                                // Error lines use vezeteknev and utonev1 as known at this moment.
                                // If nev comes later in the file, both are still empty here.
                                errorlist.Add(dolgozorec.vezeteknev + " " + dolgozorec.utonev1 + " dolgozó megjegyzés: " + dmegjerr);
                                return false;
                            }
                            break;
                        case "nnap":
                            dolgozorec.nevnap = dolgxml.ReadElementContentAsString();
                            break;
                        case "cim":
                            // Only the ten recognised children fill lakcim. Other children are
                            // read past, and their end tags match no case.
                            using (XmlReader xr = dolgxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                        {
                                            case "orsz":
                                                lakcim.Orszag = xr.ReadElementContentAsString();
                                                break;
                                            case "irsz":
                                                lakcim.Irszam = xr.ReadElementContentAsString();
                                                break;
                                            case "telep":
                                                lakcim.Telepules = xr.ReadElementContentAsString();
                                                break;
                                            case "kter":
                                                lakcim.Kozterulet = xr.ReadElementContentAsString();
                                                break;
                                            case "kjel":
                                                lakcim.KozteruletJelleg = xr.ReadElementContentAsString();
                                                break;
                                            case "hsz":
                                                lakcim.Hazszam = xr.ReadElementContentAsString();
                                                break;
                                            case "ep":
                                                lakcim.Epulet = xr.ReadElementContentAsString();
                                                break;
                                            case "lh":
                                                lakcim.Lepcsohaz = xr.ReadElementContentAsString();
                                                break;
                                            case "em":
                                                lakcim.Emelet = xr.ReadElementContentAsString();
                                                break;
                                            case "aj":
                                                lakcim.Ajto = xr.ReadElementContentAsString();
                                                break;
                                        }
                                    }
                                }
                            }
                            // Serialised right after the subtree ends. A second cim element would
                            // overwrite lakcim field by field and serialise again.
                            dolgozorec.lakcim = dbclient.CimXmlbe(lakcim);
                            break;
                        case "icim":
                            // icim fills tartozkodas with the same ten fields as cim. It is stored
                            // separately in ideigleneslakcim.
                            using (XmlReader xr = dolgxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                        {
                                            case "orsz":
                                                tartozkodas.Orszag = xr.ReadElementContentAsString();
                                                break;
                                            case "irsz":
                                                tartozkodas.Irszam = xr.ReadElementContentAsString();
                                                break;
                                            case "telep":
                                                tartozkodas.Telepules = xr.ReadElementContentAsString();
                                                break;
                                            case "kter":
                                                tartozkodas.Kozterulet = xr.ReadElementContentAsString();
                                                break;
                                            case "kjel":
                                                tartozkodas.KozteruletJelleg = xr.ReadElementContentAsString();
                                                break;
                                            case "hsz":
                                                tartozkodas.Hazszam = xr.ReadElementContentAsString();
                                                break;
                                            case "ep":
                                                tartozkodas.Epulet = xr.ReadElementContentAsString();
                                                break;
                                            case "lh":
                                                tartozkodas.Lepcsohaz = xr.ReadElementContentAsString();
                                                break;
                                            case "em":
                                                tartozkodas.Emelet = xr.ReadElementContentAsString();
                                                break;
                                            case "aj":
                                                tartozkodas.Ajto = xr.ReadElementContentAsString();
                                                break;

                                        }
                                    }
                                }
                            }
                            // Serialised as soon as icim ends, in the same way as the main
                            // address.
                            dolgozorec.ideigleneslakcim = dbclient.CimXmlbe(tartozkodas);
                            break;
                        case "csallap":
                            dolgozorec.csaladiallapot = Convert.ToInt16(dolgxml.ReadElementContentAsInt());
                            break;
                        case "allamp":
                            dolgozorec.allampolg = dolgxml.ReadElementContentAsString();
                            break;
                        case "szigsz":
                            dolgozorec.szemigszam = dolgxml.ReadElementContentAsString();
                            break;
                        case "utlsz":
                            dolgozorec.utlevel = dolgxml.ReadElementContentAsString();
                            break;
                        case "banksz":
                            dolgozorec.bankszam = dolgxml.ReadElementContentAsString();
                            break;
                        case "kedv":
                            dolgozorec.kedvezmenyezett = dolgxml.ReadElementContentAsString();
                            break;
                        case "enyug":
                            // ReadElementContentAsDecimal uses the invariant XML number format, so
                            // "1234.5" parses but "1234,5" throws.
                            dolgozorec.evesnyug = dolgxml.ReadElementContentAsDecimal();
                            break;
                        case "nyugjkezd":
                            dolgozorec.nyugjkezd = dolgxml.ReadElementContentAsDateTime();
                            break;
                        case "tel":
                            dolgozorec.telefon = dolgxml.ReadElementContentAsString();
                            break;
                        case "email":
                            dolgozorec.email = dolgxml.ReadElementContentAsString();
                            break;
                        case "ucsop":
                            // This ucsop element is a child of dolg and sets the record's group
                            // code. The top-level ucsop section is read by UcsopokBeolvas instead,
                            // because the outer loop never sees children inside a dolg subtree.
                            dolgozorec.dolg_ucsop = dolgxml.ReadElementContentAsInt();
                            break;
                        case "osterm":
                            // A fresh dolgegyebtipus is made for each osterm. Each recognised
                            // child sets Ostermelo to true as well as its own value.
                            dolgEgyeb = new dolgegyebtipus();
                            using (XmlReader xr = dolgxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                        {
                                            case "igsz":
                                                dolgEgyeb.Ostermelo = true;
                                                dolgEgyeb.OstermeloAdat.OstermeloIgazolvanySzam = xr.ReadElementContentAsString();
                                                break;
                                            case "felir":
                                                dolgEgyeb.Ostermelo = true;
                                                dolgEgyeb.OstermeloAdat.FELIRAzonosito = xr.ReadElementContentAsString();
                                                break;
                                            case "csgnyszam":
                                                dolgEgyeb.Ostermelo = true;
                                                dolgEgyeb.OstermeloAdat.CsaladiGazdNyilvSzam = xr.ReadElementContentAsString();
                                                break;
                                            case "regszam":
                                                dolgEgyeb.Ostermelo = true;
                                                dolgEgyeb.OstermeloAdat.RegisztraciosSzam = xr.ReadElementContentAsString();
                                                break;
                                            case "jarfiz":
                                                dolgEgyeb.Ostermelo = true;
                                                // jarfiz passes through Convert.ToInt16, so values
                                                // beyond the Int16 range throw.
                                                dolgEgyeb.OstermeloAdat.JarulekFizetes = Convert.ToInt16(xr.ReadElementContentAsInt());
                                                break;
                                            case "nebih":
                                                dolgEgyeb.Ostermelo = true;
                                                dolgEgyeb.OstermeloAdat.NEBIHAzonosito = xr.ReadElementContentAsString();
                                                break;
                                        }
                                    }
                                }
                            }
                            // The serialised osterm data replaces dolg_egyeb. Only the last osterm
                            // element in the dolg element is kept.
                            dolgozorec.dolg_egyeb = dbclient.DolgEgyebAdatXmlbe(dolgEgyeb);
                            break;
                        case "tovabbi":
                            using (XmlReader xr = dolgxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                        {
                                            case "ta":
                                                ta = new TovabbiAdat();
                                                // GetAttribute has to run before
                                                // ReadElementContentAsString, because reading the
                                                // content moves the reader off the ta element and so
                                                // away from its attributes.
                                                ta.ValtNev = xr.GetAttribute("nev");
                                                ta.Certek = xr.ReadElementContentAsString();
                                                tavlist.Add(ta);
                                                break;
                                        }
                                    }
                                }
                            }
                            // The whole pair list is serialised into dolg_tovabbi once tovabbi
                            // ends.
                            dolgozorec.dolg_tovabbi = dbclient.TovabbiImportaltAdatXmlbe(tavlist);
                            break;
                        case "dolgalk":
                            // XmlConvert.ToInt32 throws on a missing or non-numeric daid. The
                            // value is the key that every record written by EgyDolgAlkBeolvas
                            // carries.
                            dolgalkid = XmlConvert.ToInt32(dolgxml.GetAttribute("daid"));
                            XmlReader xxr = dolgxml.ReadSubtree();
                            // The name passed here is built from whatever nev has filled so far
                            // and is used only in messages. A false result stops this dolg element
                            // at once and is passed up to CegBeolvas.
                            if (!EgyDolgAlkBeolvas(dolgkod,dolgozorec.vezeteknev+" "+dolgozorec.utonev1 ,dolgalkid, xxr, ref errorlist, ref figylist))
                            {
                                return false;
                            }
                            // Closing the subtree reader puts dolgxml on the dolgalk end tag, so
                            // the walk continues with the next child of dolg.
                            xxr.Close();
                            break;
                        case "nyilatk":
                            // A new bnyilatk per nyilatk element, keyed by dolgkod. It is saved
                            // when its own end tag is read.
                            dnr = new bnyilatk();
                            dnr.dolg_kod = dolgkod;
                            using (XmlReader xr = dolgxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                            {
                                            case "kezddat":
                                                // The start date read here is what decides below
                                                // whether the record is saved.
                                                dnr.nyilatk_kezddat=xr.ReadElementContentAsDateTime();
                                                break;
                                            case "jarkot":
                                                dnr.nyilatk_tv_jarkot = Convert.ToInt16(xr.ReadElementContentAsInt());
                                                break;
                                            case "tvadoszam":
                                                dnr.nyilatk_tv_adosz = xr.ReadElementContentAsString();
                                                break;
                                            case "evadoszam":
                                                dnr.nyilatk_ev_munkadosz = xr.ReadElementContentAsString();
                                                break;
                                            case "alktvadosz":
                                                dnr.nyilatk_alk_tvadosz = xr.ReadElementContentAsString();
                                                break;
                                            case "alktvnev":
                                                dnr.nyilatk_alk_nev = xr.ReadElementContentAsString();
                                                break;
                                        }
                                    }
                                    else if (xr.NodeType == XmlNodeType.EndElement)
                                    {
                                        if (xr.Name == "nyilatk")
                                        {
                                            // Only a record whose start date is later than 1
                                            // January 1753 is saved. Any other is dropped without
                                            // a message, and reading goes on.
                                            if (dnr.nyilatk_kezddat > new DateTime(1753, 1, 1))
                                            {
                                                string dnrerr = string.Empty;
                                                // Operation code 0 is passed here and in the other
                                                // child writes of this method. The result alone
                                                // decides whether reading goes on.
                                                if (!dbclient.BnyilatkMuv(dnr, 0, ref dnrerr))
                                                {
                                                    errorlist.Add(dolgozorec.vezeteknev + " " + dolgozorec.utonev1 + " dolgozó nyilatkozat adatok: " + dnrerr);
                                                    return false;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case "besznyelv":
                            // Each besznyelv element becomes one Besznyelv record, keyed by
                            // dolgkod and saved at its end tag. The first failed save returns
                            // false.
                            dolgnyelv = new Besznyelv();
                            dolgnyelv.dolg_kod = dolgkod;
                            using (XmlReader xr = dolgxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                        {
                                            case "nyelv":
                                                // nyelv_azon is taken as given and is not checked
                                                // against the Nyelv table, unlike the code lookups
                                                // in EgyDolgAlkBeolvas.
                                                dolgnyelv.nyelv_azon = xr.ReadElementContentAsInt();
                                                break;
                                            case "dat":
                                                dolgnyelv.bny_datum = xr.ReadElementContentAsDateTime();
                                                break;
                                            case "hely":
                                                dolgnyelv.bny_helye = xr.ReadElementContentAsString();
                                                break;
                                            case "fok":
                                                dolgnyelv.bny_foka = Convert.ToInt16(xr.ReadElementContentAsInt());
                                                break;
                                            case "tip":
                                                dolgnyelv.bny_tipus = xr.ReadElementContentAsString();
                                                break;
                                            case "szir":
                                                dolgnyelv.bny_szakirany = xr.ReadElementContentAsString();
                                                break;
                                        }
                                    }
                                    else if (xr.NodeType == XmlNodeType.EndElement)
                                    {
                                        if (xr.Name == "besznyelv")
                                        {
                                            string dolgnyelverr = string.Empty;
                                            if (!dbclient.DolgBesznyelvkMuv(dolgnyelv, 0, ref dolgnyelverr))
                                            {
                                                errorlist.Add(dolgozorec.vezeteknev + " " + dolgozorec.utonev1 + " beszélt nyelv: " + dolgnyelverr);
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case "szakkepz":
                            // Each szakkepz element becomes one BDolgszak record, saved at its end
                            // tag. The first failed save returns false with the dolg name in the
                            // error.
                            dolgszak = new BDolgszak();
                            dolgszak.dolg_kod = dolgkod;
                            using (XmlReader xr = dolgxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                        {
                                            case "szakk":
                                                dolgszak.szakk_azon = xr.ReadElementContentAsInt();
                                                break;
                                            case "dat":
                                                dolgszak.dolgszak_datum = xr.ReadElementContentAsDateTime();
                                                break;
                                            case "vegz":
                                                dolgszak.vegzettseg = xr.ReadElementContentAsString();
                                                break;
                                            case "kint":
                                                dolgszak.kibocsato = xr.ReadElementContentAsString();
                                                break;
                                            case "okirsz":
                                                dolgszak.okiratsz = xr.ReadElementContentAsString();
                                                break;
                                        }
                                    }
                                    else if (xr.NodeType == XmlNodeType.EndElement)
                                    {
                                        if (xr.Name == "szakkepz")
                                        {
                                            string dolgszakerr = string.Empty;
                                            if (!dbclient.DolgSzakkMuv(dolgszak, 0, ref dolgszakerr))
                                            {
                                                errorlist.Add(dolgozorec.vezeteknev + " " + dolgozorec.utonev1 + " dolgozó szakképzettség adatok: " + dolgszakerr);
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case "nyidoszak":
                            // A nyidoszak element gives one Dolgnyug period from nytol and nyig.
                            // It is saved at the end tag, with no check here of how the two dates
                            // relate.
                            dolgnyug = new Dolgnyug();
                            dolgnyug.dolg_kod = dolgkod;
                            using (XmlReader xr = dolgxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                        {
                                            case "nytol":
                                                dolgnyug.dny_naptol = xr.ReadElementContentAsDateTime();
                                                break;
                                            case "nyig":
                                                dolgnyug.dny_napig = xr.ReadElementContentAsDateTime();
                                                break;
                                        }
                                    }
                                    else if (xr.NodeType == XmlNodeType.EndElement)
                                    {
                                        if (xr.Name == "nyidoszak")
                                        {
                                            string dnyerr = string.Empty;
                                            if (!dbclient.DolgNyugMuv(dolgnyug, 0, ref dnyerr))
                                            {
                                                errorlist.Add(dolgozorec.vezeteknev + " " + dolgozorec.utonev1 + " dolgozó nyugdíjas időszak adatok: " + dnyerr);
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case "nypenzt":
                            // Each nypenzt element becomes one Nyptag record. nyhkod links it to a
                            // Nyug entry, which is imported separately by KozosBeolvas.
                            nptag = new Nyptag();
                            nptag.dolg_kod = dolgkod;
                            using (XmlReader xr = dolgxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                        {
                                            case "nyhkod":
                                                nptag.nyug_hivkod = xr.ReadElementContentAsInt();
                                                break;
                                            case "ptagtol":
                                                nptag.ptag_tol = xr.ReadElementContentAsDateTime();
                                                break;
                                            case "ptagig":
                                                nptag.ptag_ig = xr.ReadElementContentAsDateTime();
                                                break;
                                            case "tagazon":
                                                nptag.ptag_azon = xr.ReadElementContentAsString();
                                                break;
                                            case "kieg":
                                                // kieg is read as a decimal in the invariant format,
                                                // with a dot as the decimal separator.
                                                nptag.ptag_kieg = xr.ReadElementContentAsDecimal();
                                                break;
                                        }
                                    }
                                    else if (xr.NodeType == XmlNodeType.EndElement)
                                    {
                                        if (xr.Name == "nypenzt")
                                        {
                                            string berr = string.Empty;
                                            if (!dbclient.NyptagMuv(nptag, 0, ref berr))
                                            {
                                                errorlist.Add(dolgozorec.vezeteknev + " " + dolgozorec.utonev1 + " dolgozó nyugdíj pénztár adatok: " + berr);
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case "hozzat":
                            // Every hozzat element starts from a new Hozzat and two new address
                            // holders, so nothing carries over from the previous one.
                            dhtag = new Hozzat();
                            dhtag.dolg_kod = dolgkod;
                            hozcit = new cimtipus();
                            hoztartozkodas = new cimtipus();
                            using (XmlReader xr = dolgxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                        {
                                            case "hazon":
                                                // hazon passes through Convert.ToInt16, so it must
                                                // lie within the Int16 range.
                                                dhtag.hozzat_azon = Convert.ToInt16(xr.ReadElementContentAsInt());
                                                break;
                                            case "nev":
                                                // Nested nev and anev subtrees are read with xr2 and
                                                // fill the name fields of the Hozzat record,
                                                // including titles.
                                                using (XmlReader xr2 = xr.ReadSubtree())
                                                {
                                                    while (xr2.Read())
                                                    {
                                                        if (xr2.NodeType == XmlNodeType.Element)
                                                        {
                                                            switch (xr2.Name)
                                                            {
                                                                case "tit":
                                                                    dhtag.hozzat_titulus = xr2.ReadElementContentAsString();
                                                                    break;
                                                                case "vnev":
                                                                    dhtag.hozzat_vezeteknev = xr2.ReadElementContentAsString();
                                                                    break;
                                                                case "unev1":
                                                                    dhtag.hozzat_utonev1 = xr2.ReadElementContentAsString();
                                                                    break;
                                                                case "unev2":
                                                                    dhtag.hozzat_utonev2 = xr2.ReadElementContentAsString();
                                                                    break;
                                                            }
                                                        }
                                                    }
                                                }
                                                break;
                                            case "anev":
                                                using (XmlReader xr2 = xr.ReadSubtree())
                                                {
                                                    while (xr2.Read())
                                                    {
                                                        if (xr2.NodeType == XmlNodeType.Element)
                                                        {
                                                            switch (xr2.Name)
                                                            {
                                                                case "tit":
                                                                    dhtag.hozzat_atitulus = xr2.ReadElementContentAsString();
                                                                    break;
                                                                case "vnev":
                                                                    dhtag.hozzat_avezeteknev = xr2.ReadElementContentAsString();
                                                                    break;
                                                                case "unev1":
                                                                    dhtag.hozzat_autonev1 = xr2.ReadElementContentAsString();
                                                                    break;
                                                                case "unev2":
                                                                    dhtag.hozzat_autonev2 = xr2.ReadElementContentAsString();
                                                                    break;
                                                            }
                                                        }
                                                    }
                                                }
                                                break;
                                            case "cim":
                                                using (XmlReader xr2 = xr.ReadSubtree())
                                                {
                                                    while (xr2.Read())
                                                    {
                                                        if (xr2.NodeType == XmlNodeType.Element)
                                                        {
                                                            switch (xr2.Name)
                                                            {
                                                                case "orsz":
                                                                    hozcit.Orszag = xr2.ReadElementContentAsString();
                                                                    break;
                                                                case "irsz":
                                                                    hozcit.Irszam = xr2.ReadElementContentAsString();
                                                                    break;
                                                                case "telep":
                                                                    hozcit.Telepules = xr2.ReadElementContentAsString();
                                                                    break;
                                                                case "kter":
                                                                    hozcit.Kozterulet = xr2.ReadElementContentAsString();
                                                                    break;
                                                                case "kjel":
                                                                    hozcit.KozteruletJelleg = xr2.ReadElementContentAsString();
                                                                    break;
                                                                case "hsz":
                                                                    hozcit.Hazszam = xr2.ReadElementContentAsString();
                                                                    break;
                                                                case "ep":
                                                                    hozcit.Epulet = xr2.ReadElementContentAsString();
                                                                    break;
                                                                case "lh":
                                                                    hozcit.Lepcsohaz = xr2.ReadElementContentAsString();
                                                                    break;
                                                                case "em":
                                                                    hozcit.Emelet = xr2.ReadElementContentAsString();
                                                                    break;
                                                                case "aj":
                                                                    hozcit.Ajto = xr2.ReadElementContentAsString();
                                                                    break;
                                                            }
                                                        }
                                                    }
                                                }
                                                // The address is serialised when cim ends and again
                                                // at the hozzat end tag. The later call is the one
                                                // the saved record keeps.
                                                dhtag.hozzat_cim = dbclient.CimXmlbe(hozcit);
                                                break;
                                            case "icim":
                                                using (XmlReader xr2 = xr.ReadSubtree())
                                                {
                                                    while (xr2.Read())
                                                    {
                                                        if (xr2.NodeType == XmlNodeType.Element)
                                                        {
                                                            switch (xr2.Name)
                                                            {
                                                                case "orsz":
                                                                    hoztartozkodas.Orszag = xr2.ReadElementContentAsString();
                                                                    break;
                                                                case "irsz":
                                                                    hoztartozkodas.Irszam = xr2.ReadElementContentAsString();
                                                                    break;
                                                                case "telep":
                                                                    hoztartozkodas.Telepules = xr2.ReadElementContentAsString();
                                                                    break;
                                                                case "kter":
                                                                    hoztartozkodas.Kozterulet = xr2.ReadElementContentAsString();
                                                                    break;
                                                                case "kjel":
                                                                    hoztartozkodas.KozteruletJelleg = xr2.ReadElementContentAsString();
                                                                    break;
                                                                case "hsz":
                                                                    hoztartozkodas.Hazszam = xr2.ReadElementContentAsString();
                                                                    break;
                                                                case "ep":
                                                                    hoztartozkodas.Epulet = xr2.ReadElementContentAsString();
                                                                    break;
                                                                case "lh":
                                                                    hoztartozkodas.Lepcsohaz = xr2.ReadElementContentAsString();
                                                                    break;
                                                                case "em":
                                                                    hoztartozkodas.Emelet = xr2.ReadElementContentAsString();
                                                                    break;
                                                                case "aj":
                                                                    hoztartozkodas.Ajto = xr2.ReadElementContentAsString();
                                                                    break;
                                                            }
                                                        }
                                                    }
                                                }
                                                // The same applies to icim; the value set here is
                                                // overwritten with an identical one at the hozzat
                                                // end tag.
                                                dhtag.hozzat_ideiglenes = dbclient.CimXmlbe(hoztartozkodas);
                                                break;
                                            case "szhely":
                                                dhtag.hozzat_szulhely = xr.ReadElementContentAsString();
                                                break;
                                            case "szdat":
                                                dhtag.hozzat_szuldat = xr.ReadElementContentAsDateTime();
                                                break;
                                            case "tip":
                                                dhtag.hozzat_tipus = Convert.ToInt16(xr.ReadElementContentAsInt());
                                                break;
                                            case "allamp":
                                                dhtag.hozzat_allamp = xr.ReadElementContentAsString();
                                                break;
                                            case "gysztol":
                                                // The dates in this group are plain fields; no
                                                // ordering between a tol and its ig is checked here.
                                                dhtag.hozzat_gyszabi_tol = xr.ReadElementContentAsDateTime();
                                                break;
                                            case "gyszig":
                                                dhtag.hozzat_gyszabi_ig = xr.ReadElementContentAsDateTime();
                                                break;
                                            case "akedvtol":
                                                dhtag.hozzat_adokedv_tol = xr.ReadElementContentAsDateTime();
                                                break;
                                            case "akedvig":
                                                dhtag.hozzat_adokedv_ig = xr.ReadElementContentAsDateTime();
                                                break;
                                            case "adoaz":
                                                dhtag.hozzat_adosz = xr.ReadElementContentAsString();
                                                break;
                                            case "hazaskedv":
                                                // A new Hazkedv keyed by dolgkod. Its hozzat_azon
                                                // comes from the hazon child of hazaskedv and not
                                                // from the enclosing hozzat element.
                                                hkedv = new Hazkedv();
                                                hkedv.dolg_kod = dolgkod;
                                                using (XmlReader xr2 = dolgxml.ReadSubtree())
                                                {
                                                    while (xr2.Read())
                                                    {
                                                        if (xr2.NodeType == XmlNodeType.Element)
                                                        {
                                                            switch (xr2.Name)
                                                            {
                                                                case "hazon":
                                                                    hkedv.hozzat_azon = xr2.ReadElementContentAsInt();
                                                                    break;
                                                                case "tol":
                                                                    hkedv.hkedv_tol = xr2.ReadElementContentAsDateTime();
                                                                    break;
                                                                case "ig":
                                                                    hkedv.hkedv_ig = xr2.ReadElementContentAsDateTime();
                                                                    break;
                                                                case "iveheto":
                                                                    hkedv.hkedv_jar = xr2.ReadElementContentAsDecimal();
                                                                    break;
                                                                case "ivevo":
                                                                    hkedv.hkedv_igenybevevo = Convert.ToInt16(xr2.ReadElementContentAsInt());
                                                                    break;
                                                                case "ivett":
                                                                    hkedv.hkedv_igenybevett = xr2.ReadElementContentAsDecimal();
                                                                    break;
                                                                case "megj":
                                                                    hkedv.hkedv_megj = xr2.ReadElementContentAsString();
                                                                    break;
                                                                case "tud":
                                                                    hkedv.hkedv_tud = xr2.ReadElementContentAsDateTime();
                                                                    break;
                                                            }
                                                        }
                                                        else if (xr2.NodeType == XmlNodeType.EndElement)
                                                        {
                                                            // The Hazkedv record is written when hazaskedv
                                                            // closes, which is before the enclosing Hozzat
                                                            // record is written at its own end tag.
                                                            if (xr2.Name == "hazaskedv")
                                                            {
                                                                string hazkedverr = string.Empty;
                                                                if (!dbclient.HazkedvMuv(hkedv, 0, ref hazkedverr))
                                                                {
                                                                    errorlist.Add(dolgozorec.vezeteknev + " " + dolgozorec.utonev1 + " dolgozó első házas kedvezmény adatok: " + hazkedverr);
                                                                    return false;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                break;
                                        }
                                    }
                                    else if (xr.NodeType == XmlNodeType.EndElement)
                                    {
                                        // Both addresses are serialized again right before the
                                        // save. A relative without "cim" or "icim" therefore still
                                        // gets an address value, an empty one, as the address
                                        // objects are new for each relative.
                                        if (xr.Name == "hozzat")
                                        {
                                            string dhtagerr = string.Empty;
                                            dhtag.hozzat_cim = dbclient.CimXmlbe(hozcit);
                                            dhtag.hozzat_ideiglenes = dbclient.CimXmlbe(hoztartozkodas);
                                            // The Hozzat record is written only after both
                                            // addresses are set. A failure returns false with the
                                            // dolg name in the error line.
                                            if (!dbclient.HozzatartozoMuv(dhtag, 0, ref dhtagerr))
                                            {
                                                errorlist.Add(dolgozorec.vezeteknev + " " + dolgozorec.utonev1 + " dolgozó hozzátartozó adatok: " + dhtagerr);
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case "adokedv":
                            // Each adokedv starts a new Adokedv and an empty child list, so
                            // bakhmin rows stay with their own parent.
                            dakedv = new Adokedv();
                            dakedv.dolg_kod = dolgkod;
                            bakhtaglista = new List<Bakhmin>();
                            using (XmlReader xr = dolgxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                        {
                                            case "tol":
                                                dakedv.akedv_tol = xr.ReadElementContentAsDateTime();
                                                break;
                                            case "ig":
                                                dakedv.akedv_ig = xr.ReadElementContentAsDateTime();
                                                break;
                                            case "iveheto":
                                                dakedv.akedv_jar = xr.ReadElementContentAsDecimal();
                                                break;
                                            case "ivevo":
                                                // ivevo passes through Convert.ToInt16, so values
                                                // outside the Int16 range throw.
                                                dakedv.akedv_igenybevevo =Convert.ToInt16(xr.ReadElementContentAsInt());
                                                break;
                                            case "ivett":
                                                dakedv.akedv_igenybevett = xr.ReadElementContentAsDecimal();
                                                break;
                                            case "megj":
                                                dakedv.akedv_megj = xr.ReadElementContentAsString();
                                                break;
                                            case "tadoaz":
                                                dakedv.akedv_adojel = xr.ReadElementContentAsString();
                                                break;
                                            case "ttit":
                                                dakedv.akedv_tit = xr.ReadElementContentAsString();
                                                break;
                                            case "tveznev":
                                                dakedv.akedv_veznev = xr.ReadElementContentAsString();
                                                break;
                                            case "tunev1":
                                                dakedv.akedv_unev1 = xr.ReadElementContentAsString();
                                                break;
                                            case "tunev2":
                                                dakedv.akedv_unev2 = xr.ReadElementContentAsString();
                                                break;
                                            case "bakhmin":
                                                // A fresh Bakhmin per child, keyed by dolgkod. Its
                                                // akedv_azon is not known yet and is filled in after
                                                // the parent is written.
                                                bakhtag = new Bakhmin();
                                                bakhtag.dolg_kod = dolgkod;
                                                using (XmlReader xr2 = dolgxml.ReadSubtree())
                                                {
                                                    while (xr2.Read())
                                                    {
                                                        if (xr2.NodeType == XmlNodeType.Element)
                                                        {
                                                            switch (xr2.Name)
                                                            {
                                                                case "hazon":
                                                                    bakhtag.hozzat_azon = xr2.ReadElementContentAsInt();
                                                                    break;
                                                                case "hv":
                                                                    bakhtag.hmin_valt = xr2.ReadElementContentAsDateTime();
                                                                    break;
                                                                case "min":
                                                                    bakhtag.hmin_min = Convert.ToInt16(xr2.ReadElementContentAsInt());
                                                                    break;
                                                                case "jogc":
                                                                    bakhtag.hmin_jogcim = Convert.ToInt16(xr2.ReadElementContentAsInt());
                                                                    break;
                                                                case "tud":
                                                                    bakhtag.hmin_tud = xr2.ReadElementContentAsDateTime();
                                                                    break;
                                                            }
                                                        }
                                                        else if (xr2.NodeType == XmlNodeType.EndElement)
                                                        {
                                                            if (xr2.Name == "bakhmin")
                                                            {
                                                                // Children are only queued here; none is written
                                                                // before the adokedv end tag.
                                                                bakhtaglista.Add(bakhtag);
                                                            }
                                                        }
                                                    }
                                                }
                                                break;
                                        }
                                    }
                                    else if (xr.NodeType == XmlNodeType.EndElement)
                                    {
                                        if (xr.Name == "adokedv")
                                        {
                                            string dakerr = string.Empty;
                                            // The parent is written first because each child needs
                                            // its adokedv_azon. That value is read from dakedv
                                            // after this call returns.
                                            if (!dbclient.AdokedvMuv(dakedv, 0, ref dakerr))
                                            {
                                                errorlist.Add(dolgozorec.vezeteknev + " " + dolgozorec.utonev1 + " dolgozó családi kedvezmény adatok: " + dakerr);
                                                return false;
                                            }
                                            foreach (Bakhmin itembakh in bakhtaglista)
                                            {
                                                // Copies the identifier as it stands after
                                                // AdokedvMuv. The loop writes the children in file
                                                // order and stops at the first failure.
                                                itembakh.akedv_azon = dakedv.adokedv_azon;
                                                if (!dbclient.BakhminMuv(itembakh, 0, ref dakerr))
                                                {
                                                    errorlist.Add(dolgozorec.vezeteknev + " " + dolgozorec.utonev1 + " dolgozó családi kedvezmény hozzátartozó adatok: " + dakerr);
                                                    return false;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case "gyedido":
                            // Each gyedido element becomes one GyedIdo record with its tol, ig and
                            // tipus, saved at the end tag.
                            dgyed = new GyedIdo();
                            dgyed.dolg_kod = dolgkod;
                            using (XmlReader xr = dolgxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                        {
                                            case "tol":
                                                dgyed.gyed_tol = xr.ReadElementContentAsDateTime();
                                                break;
                                            case "ig":
                                                dgyed.gyed_ig = xr.ReadElementContentAsDateTime();
                                                break;
                                            case "tipus":
                                                dgyed.gyed_tipus = Convert.ToInt16(xr.ReadElementContentAsInt());
                                                break;
                                        }
                                    }
                                    else if (xr.NodeType == XmlNodeType.EndElement)
                                    {
                                        if (xr.Name == "gyedido")
                                        {
                                            string dgyederr = string.Empty;
                                            if (!dbclient.gyedIdoMuv(dgyed, 0, ref dgyederr))
                                            {
                                                errorlist.Add(dolgozorec.vezeteknev + " " + dolgozorec.utonev1 + " dolgozó GYED adatok: " + dgyederr);
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case "adobev":
                            // An adobev element gives one Adobev record, holding the year bev and
                            // the flag cbev.
                            adobev = new Adobev();
                            adobev.dolg_kod = dolgkod;
                            using (XmlReader xr = dolgxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                        {
                                            case "bev":
                                                adobev.bevall_ev = xr.ReadElementContentAsInt();
                                                break;
                                            case "cbev":
                                                adobev.ceges_bevall = Convert.ToInt16(xr.ReadElementContentAsInt());
                                                break;
                                        }
                                    }
                                    else if (xr.NodeType == XmlNodeType.EndElement)
                                    {
                                        if (xr.Name == "adobev")
                                        {
                                            string dpterr = string.Empty;
                                            if (!dbclient.AdoBevMuv(adobev, 0, ref dpterr))
                                            {
                                                errorlist.Add(dolgozorec.vezeteknev + " " + dolgozorec.utonev1 + " dolgozó adóbevallás adatok (Céges/nem céges): " + dpterr);
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case "dapehny":
                            dolgnyomt = new ApehDolgNyomt();
                            // A new ApehDolgNyomt per dapehny, keyed by dolgkod. Only the nyomt
                            // child fills it.
                            dolgnyomt.dolg_kod = dolgkod;
                            using (XmlReader xr = dolgxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                        {
                                            case "nyomt":
                                                dolgnyomt.nyomtip_azon = xr.ReadElementContentAsString();
                                                break;
                                        }
                                    }
                                    else if (xr.NodeType == XmlNodeType.EndElement)
                                    {
                                        if (xr.Name == "dapehny")
                                        {
                                            string dnyerr = "";
                                            // When ApehDolgNyomtExists reports the record as
                                            // present, nothing is written and no message is added.
                                            // Only a record it does not report is written.
                                            if (!dbclient.ApehDolgNyomtExists(dolgnyomt))
                                            {
                                                if (!dbclient.ApehDolgNyomtMuv(dolgnyomt, 0, ref dnyerr))
                                                {
                                                    // This error line also names dolgkod and the form
                                                    // code, unlike the other error lines of the method.
                                                    errorlist.Add(dolgozorec.vezeteknev + " " + dolgozorec.utonev1 + " dolgozó nyomtatvány összerendelés adatok: " + dolgkod.ToString() + " " + dolgnyomt.nyomtip_azon + ":" + dnyerr);
                                                    return false;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case "kedvez":
                                // Each kedvez element gives one Kedvez record from tipus, tol and
                                // ig, saved at its end tag. No extra data is attached.
                                dolgktip = new Kedvez();
                                dolgktip.dolg_kod = dolgkod;
                                using (XmlReader xr = dolgxml.ReadSubtree())
                                {
                                    while (xr.Read())
                                    {
                                        if (xr.NodeType == XmlNodeType.Element)
                                        {
                                            switch (xr.Name)
                                            {
                                                case "tipus":
                                                    dolgktip.kedvez_tipus = Convert.ToInt16(xr.ReadElementContentAsInt());
                                                    break;
                                                case "tol":
                                                    dolgktip.kedvez_kezddat = xr.ReadElementContentAsDateTime();
                                                    break;
                                                case "ig":
                                                    dolgktip.kedvez_vegdat = xr.ReadElementContentAsDateTime();
                                                    break;
                                            }
                                        }
                                        else if (xr.NodeType == XmlNodeType.EndElement)
                                        {
                                            if (xr.Name == "kedvez")
                                            {
                                                string dktiperr = "";
                                                if (!dbclient.KedvezMuv(dolgktip, 0, ref dktiperr))
                                                {
                                                    errorlist.Add(dolgozorec.vezeteknev + " " + dolgozorec.utonev1 + " dolgozó kedvezményes foglalkoztatás adatok: " + dktiperr);
                                                    return false;
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                        case "start":
                                // A start element can produce two Kedvez records: dolgktip for the
                                // tol1/ig1 period and dolgktip2 for the tol2/ig2 period. Both
                                // extra-data holders start empty.
                                dolgktip = new Kedvez();
                                dolgktip.dolg_kod = dolgkod;
                                kedvEgyeb = new kedvezmenyegyebtipus();
                                dolgktip2 = new Kedvez();
                                dolgktip2.dolg_kod = dolgkod;
                                kedvEgyeb2 = new kedvezmenyegyebtipus();
                                // b1 and b2 record whether any date of the first or second period
                                // appeared. A period with neither date is not written at all.
                                Boolean b1 = false;
                                Boolean b2 = false;
                                using (XmlReader xr = dolgxml.ReadSubtree())
                                {
                                    while (xr.Read())
                                    {
                                        if (xr.NodeType == XmlNodeType.Element)
                                        {
                                            switch (xr.Name)
                                            {
                                                case "tipus":
                                                    short kktip = Convert.ToInt16(xr.ReadElementContentAsInt());
                                                    // tipus 0 to 3 picks a pair of kedvez_tipus codes:
                                                    // for example, 2 gives 102 for the first record and
                                                    // 106 for the second. Any other value leaves both
                                                    // fields unassigned by this switch.
                                                    switch(kktip)
                                                        {
                                                        case 0:
                                                            dolgktip.kedvez_tipus=100;
                                                            dolgktip2.kedvez_tipus=104;
                                                            break;
                                                        case 1:
                                                            dolgktip.kedvez_tipus=101;
                                                            dolgktip2.kedvez_tipus=105;
                                                            break;
                                                        case 2:
                                                            dolgktip.kedvez_tipus=102;
                                                            dolgktip2.kedvez_tipus=106;
                                                            break;
                                                        case 3:
                                                            dolgktip.kedvez_tipus=103;
                                                            dolgktip2.kedvez_tipus=107;
                                                            break;
                                                        }
                                                    break;
                                                case "tol1":
                                                    dolgktip.kedvez_kezddat = xr.ReadElementContentAsDateTime();
                                                    // Setting b1 on either date lets a period with only
                                                    // a start or only an end date still be written.
                                                    b1 = true;
                                                    break;
                                                case "ig1":
                                                    dolgktip.kedvez_vegdat = xr.ReadElementContentAsDateTime();
                                                    b1 = true;
                                                    break;
                                                case "tol2":
                                                    dolgktip2.kedvez_kezddat = xr.ReadElementContentAsDateTime();
                                                    b2 = true;
                                                    break;
                                                case "ig2":
                                                    dolgktip2.kedvez_vegdat = xr.ReadElementContentAsDateTime();
                                                    b2 = true;
                                                    break;
                                                case "dipl":
                                                    // Start card values are copied into both holders, so
                                                    // the two records carry identical card data.
                                                    kedvEgyeb.KellStart = true;
                                                    kedvEgyeb.StartKartyaAdat.Diplomas =Convert.ToInt16( xr.ReadElementContentAsInt());
                                                    kedvEgyeb2.KellStart = true;
                                                    kedvEgyeb2.StartKartyaAdat.Diplomas = kedvEgyeb.StartKartyaAdat.Diplomas;
                                                    break;
                                                case "dipldat":
                                                    kedvEgyeb.KellStart = true;
                                                    kedvEgyeb.StartKartyaAdat.DiplomaDatuma = xr.ReadElementContentAsDateTime();
                                                    kedvEgyeb2.KellStart = true;
                                                    kedvEgyeb2.StartKartyaAdat.DiplomaDatuma = kedvEgyeb.StartKartyaAdat.DiplomaDatuma;
                                                    break;
                                                case "kszam":
                                                    kedvEgyeb.KellStart = true;
                                                    kedvEgyeb.StartKartyaAdat.Kartyaszam = xr.ReadElementContentAsString();
                                                    kedvEgyeb2.KellStart = true;
                                                    kedvEgyeb2.StartKartyaAdat.Kartyaszam = kedvEgyeb.StartKartyaAdat.Kartyaszam;
                                                    break;
                                            }
                                        }
                                        else if (xr.NodeType == XmlNodeType.EndElement)
                                        {
                                            if (xr.Name == "start")
                                            {
                                                // Both holders are serialised before the writes,
                                                // even for a period that is skipped afterwards.
                                                dolgktip.kedvez_egyeb = dbclient.KedvezEgyebAdatXmlbe(kedvEgyeb);
                                                dolgktip2.kedvez_egyeb = dbclient.KedvezEgyebAdatXmlbe(kedvEgyeb2);
                                                string dupderr = string.Empty;
                                                // The first period is written first; if it fails,
                                                // the second one is not attempted.
                                                if (b1)
                                                {
                                                    if (!dbclient.KedvezMuv(dolgktip, 0, ref dupderr))
                                                    {
                                                        errorlist.Add(dolgozorec.vezeteknev + " " + dolgozorec.utonev1 + " dolgozó start kártya adatok: " + dupderr);
                                                        return false;
                                                    }
                                                }
                                                // Cleared so that a message left by the first write
                                                // is not mixed into the second one's.
                                                dupderr = string.Empty;
                                                if(b2)
                                                {
                                                    if (!dbclient.KedvezMuv(dolgktip2, 0, ref dupderr))
                                                    {
                                                        errorlist.Add(dolgozorec.vezeteknev + " " + dolgozorec.utonev1 + " dolgozó start kártya adatok: " + dupderr);
                                                        return false;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                    }
                }
                else if (dolgxml.NodeType == XmlNodeType.EndElement)
                {
                    // The Dolgozo row is written at the dadat end tag. Fields must therefore
                    // appear before that tag to reach the row, while child records written earlier
                    // already exist by then.
                    if (dolgxml.Name == "dadat")
                    {
                        string dodoerr = string.Empty;
                        // A code already present in the database is treated as an error, not as an
                        // update. The method returns false, and CegBeolvas stops and rolls back.
                        if (dbclient.DolgKodExists(dolgozorec.dolg_kod))
                        {
                            errorlist.Add("Már van ilyen dolgozó kód: " + dolgozorec.dolg_kod.ToString());
                            return false;
                        }
                        // Operation code 0 with the fully assembled record, including the
                        // serialised addresses, osterm data and tovabbi pairs gathered so far.
                        if (!dbclient.DolgozoMuv(dolgozorec, 0, ref dodoerr))
                        {
                            errorlist.Add(dolgozorec.vezeteknev + " " + dolgozorec.utonev1 + " dolgozó adatok: " + dodoerr);
                            return false;
                        }
                    }
                }
            }
            // Reached once the dolg subtree is used up without any failed write.
            return true;
        }
        /// <summary>
        /// Reads one dolgalk element through daxml. Its own child records (szerz, sze, eszab,
        /// epotlek, hozott, idok, ttav, iadat and szfejt runs) are written as each element closes,
        /// and the Dolgalk row itself at the daadat end tag. Code fields that match no lookup table
        /// only add warnings to figylist. Returns false at the first failed write after adding an
        /// error line that starts with dolgnev.
        /// </summary>
        private Boolean EgyDolgAlkBeolvas(int dolgkod, string dolgnev, int dolgalkid, XmlReader daxml, ref List<String> errorlist, ref List<string> figylist)
        {
            Dolgalk dodrec = new Dolgalk();
            dodrec.dolg_kod = dolgkod;
            // dolg_alk_id comes from the daid attribute and keys every record this method writes.
            dodrec.dolg_alk_id = dolgalkid;
            // dolg_alk_adoe and nem_csoportos start at zero; only dolg_alk_adoe can change,
            // through an adoe child.
            dodrec.dolg_alk_adoe = 0;
            dodrec.nem_csoportos = 0;
            // Marks that a Besber row has been written from an sze value in this dolgalk. Only the
            // C/E branch of the sze case reads the flag.
            Boolean besber = false;

            //dolgalk rekordok
            Szerz szerzdodrec = new Szerz();
            // The record objects below are placeholders. Each repeatable case creates a new object
            // keyed by dolgalkid before reading.
            Szelokeszit szefejdodrec = new Szelokeszit();
            Besber dolgberdrec = new Besber();
            Szab szabdodrec = new Szab();
            Epotlek epotldodrec = new Epotlek();
            Hozott hozottdodrec = new Hozott();
            DaIdokeret mkidododrec = new DaIdokeret();
            Idoadat ssoradodrec = new Idoadat();
            Tartostav ttavdodrec = new Tartostav();

            //dolgalkegyebadat
            dolgalkegyebtipus dolgalkEgyeb = new dolgalkegyebtipus();

            //Munkáltatói megjegyzés
            DolgAlkMegj dalkmegjrec = new DolgAlkMegj();
            dalkmegjrec.dolg_alk_id = dolgalkid;
            // The note record carries dolgalkid and today's date, and it is written as soon as a
            // megj child is read.
            dalkmegjrec.megj_datum = DateTime.Today;

            TovabbiAdat ta = new TovabbiAdat();
            // Collects tovabbi pairs for dolg_alk_tovabbi in the same way as the dolg level list.
            List<TovabbiAdat> tavlist = new List<TovabbiAdat>();
            // Runs until the dolgalk subtree is used up; the Dolgalk row is written only if a
            // daadat end tag occurs inside it.
            while (daxml.Read())
            {
                if (daxml.NodeType == XmlNodeType.Element)
                {
                    switch (daxml.Name)
                    {
                        case "guid":
                            dodrec.daGuid = daxml.ReadElementContentAsString();
                            break;
                        case "alk":
                            dodrec.alk_azon = daxml.ReadElementContentAsString();
                            break;
                        case "alkssz":
                            // alk_sorszam and the other integer children use
                            // ReadElementContentAsInt, which throws on empty or non-integer text.
                            dodrec.alk_sorszam = daxml.ReadElementContentAsInt();
                            break;
                        case "szkod":
                            dodrec.szerv_kod = daxml.ReadElementContentAsInt();
                            break;
                        case "bdat":
                            dodrec.dolg_alk_belep = daxml.ReadElementContentAsDateTime();
                            break;
                        case "kdat":
                            dodrec.dolg_alk_kilep = daxml.ReadElementContentAsDateTime();
                            break;
                        case "kkod":
                            dodrec.kilep_kod = daxml.ReadElementContentAsInt();
                            break;
                        case "muszak":
                            dodrec.dolg_alk_musz = daxml.ReadElementContentAsString();
                            break;
                        case "hora":
                            // hora and mitip pass through Convert.ToInt16, so values outside the
                            // Int16 range throw.
                            dodrec.dolg_alk_ora = Convert.ToInt16(daxml.ReadElementContentAsInt());
                            break;
                        case "mitip":
                            dodrec.dolg_alk_tr = Convert.ToInt16(daxml.ReadElementContentAsInt());
                            break;
                        case "bkod":
                            dodrec.berez_kod = daxml.ReadElementContentAsInt();
                            break;
                        case "mkor":
                            dodrec.dolg_alk_munk = daxml.ReadElementContentAsString();
                            break;
                        case "adoe":
                            // adoe replaces the 0 set at the start; the decimal must use a dot as
                            // separator.
                            dodrec.dolg_alk_adoe = daxml.ReadElementContentAsDecimal();
                            break;
                        case "nakedv":
                            dodrec.netto_adokedv = Convert.ToInt16(daxml.ReadElementContentAsInt());
                            break;
                        case "tkezd":
                            // The two activity dates decide dolg_alk_vall at the daadat end tag.
                            dodrec.dolg_alk_tevkezd = daxml.ReadElementContentAsDateTime();
                            break;
                        case "tveg":
                            dodrec.dolg_alk_tevveg = daxml.ReadElementContentAsDateTime();
                            break;
                        case "alkmin":
                            dodrec.alkmin_kod = daxml.ReadElementContentAsString();
                            // A blank code is not checked. A non-blank code that AlkminExists does
                            // not know is still stored on the record and adds only a warning.
                            if (!string.IsNullOrWhiteSpace(dodrec.alkmin_kod))
                            {
                                if (!dbclient.AlkminExists(dodrec.alkmin_kod))
                                {
                                    figylist.Add(dolgnev + " dolgozóhoz olyan alkalmazás minőség kód van megadva, ami nem szerepel az alkalmazás minőség táblában");
                                }
                                
                            }
                            break;
                        case "bjogvisz":
                            dodrec.bjogvisz_kod = daxml.ReadElementContentAsString();
                            // The bjogvisz, feor08, feor, szakma08 and teaor codes below follow
                            // the same pattern: a lookup only when not blank, and a warning only,
                            // never an error.
                            if (!string.IsNullOrWhiteSpace(dodrec.bjogvisz_kod))
                            {
                                if (!dbclient.BjogviszExists(dodrec.bjogvisz_kod))
                                {
                                    figylist.Add(dolgnev + " dolgozóhoz olyan biztosítási jogviszony van megadva, ami nem szerepel a biztosítási jogviszony táblában");
                                }
                            }
                            break;
                        case "hvege":
                            dodrec.hatar_datum = daxml.ReadElementContentAsDateTime();
                            break;
                        case "ejell":
                            dodrec.egyszeru_jelleg = daxml.ReadElementContentAsString();
                            break;
                        case "feor08":
                            dodrec.feor08_kod = daxml.ReadElementContentAsString();
                            if (!string.IsNullOrWhiteSpace(dodrec.feor08_kod))
                            {
                                if (!dbclient.FeorExists(dodrec.feor08_kod))
                                {
                                    figylist.Add(dolgnev + " dolgozóhoz olyan feor 08 kód van megadva, ami nem szerepel a feor 08 táblában");
                                }
                            }
                            break;
                        case "feor":
                            dodrec.feor_kod = daxml.ReadElementContentAsString();
                            if (!string.IsNullOrWhiteSpace(dodrec.feor_kod))
                            {
                                if (!dbclient.Feor93Exists(dodrec.feor_kod))
                                {
                                    figylist.Add(dolgnev + " dolgozóhoz olyan feor 93 kód van megadva, ami nem szerepel a feor 93 táblában");
                                }
                            }
                            break;
                        case "szakma08":
                            dodrec.szakmakod08 = daxml.ReadElementContentAsString();
                            if (!string.IsNullOrWhiteSpace(dodrec.szakmakod08))
                            {
                                if (!dbclient.SzakmakodExists(dodrec.szakmakod08))
                                {
                                    figylist.Add(dolgnev + " dolgozóhoz olyan szakmakód van megadva, ami nem szerepel a szakmakód táblában");
                                }
                            }
                            break;
                        case "teaor":
                            dodrec.teaor_kod = daxml.ReadElementContentAsString();
                            if (!string.IsNullOrWhiteSpace(dodrec.teaor_kod))
                            {
                                if (!dbclient.TeaorExists(dodrec.teaor_kod))
                                {
                                    figylist.Add(dolgnev + " dolgozóhoz olyan  teaor kód van megadva, ami nem szerepel teaor táblában");
                                }
                            }
                            break;
                        case "tov":
                            // tov and korkedv both write dolg_alk_egyeb, so whichever appears
                            // later in the dolgalk element is the one kept.
                            dodrec.dolg_alk_egyeb = daxml.ReadElementContentAsString();
                            break;
                        case "megj":
                            dodrec.dolg_alk_megj = daxml.ReadElementContentAsString();
                            // The note is stored twice, on the Dolgalk record and as a separate
                            // dated DolgAlkMegj written at once.
                            dalkmegjrec.megj = dodrec.dolg_alk_megj;
                            string dalkmegjerr = string.Empty;
                            // A failed note write returns false before the Dolgalk row exists, so
                            // nothing of this dolgalk after that point is written.
                            if (!dbclient.DolgAlkMegjMuv(dalkmegjrec, 0, ref dalkmegjerr))
                            {
                                errorlist.Add(dolgnev + " dolgozó megjegyzés: " + dalkmegjerr);
                                return false;
                            }
                            break;
                        case "tovabbi":
                            using (XmlReader xr = daxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                        {
                                            case "ta":
                                                ta = new TovabbiAdat();
                                                ta.ValtNev = xr.GetAttribute("nev");
                                                // The nev attribute is read before the content,
                                                // because reading the content moves the reader past
                                                // the element.
                                                ta.Certek = xr.ReadElementContentAsString();
                                                tavlist.Add(ta);
                                                break;
                                        }
                                    }
                                }
                            }
                            dodrec.dolg_alk_tovabbi = dbclient.TovabbiImportaltAdatXmlbe(tavlist);
                            break;
                        case "korkedv":
                            // A fresh dolgalkegyebtipus per korkedv. Each recognised child sets
                            // Korkedv to true along with its value.
                            dolgalkEgyeb = new dolgalkegyebtipus();
                            using (XmlReader xr = daxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                        {
                                            case "kkod":
                                                dolgalkEgyeb.Korkedv = true;
                                                dolgalkEgyeb.KorkedvAdat.KorkedvKod = xr.ReadElementContentAsString();
                                                if (!string.IsNullOrWhiteSpace(dolgalkEgyeb.KorkedvAdat.KorkedvKod))
                                                {
                                                    // The kkod code is looked up only when not blank,
                                                    // and an unknown code adds a warning only.
                                                    if (!dbclient.KorkedvExists(dolgalkEgyeb.KorkedvAdat.KorkedvKod))
                                                    {
                                                        figylist.Add(dolgnev + " dolgozó korkedvezményes adatainál olyan korkedvezmény kód van megadva, ami nem szerepel a korkedvezmény kód táblában");
                                                    }
                                                }
                                                break;
                                            case "kkdat":
                                                dolgalkEgyeb.Korkedv = true;
                                                dolgalkEgyeb.KorkedvAdat.KorkedvDatum = xr.ReadElementContentAsDateTime();
                                                break;
                                            case "kvege":
                                                dolgalkEgyeb.Korkedv = true;
                                                dolgalkEgyeb.KorkedvAdat.KorkedvVege = xr.ReadElementContentAsDateTime();
                                                break;
                                            case "mkezd":
                                                dolgalkEgyeb.Korkedv = true;
                                                dolgalkEgyeb.KorkedvAdat.MentesKezd = xr.ReadElementContentAsDateTime();
                                                break;
                                            case "mhat":
                                                dolgalkEgyeb.Korkedv = true;
                                                dolgalkEgyeb.KorkedvAdat.MentesHataroz = xr.ReadElementContentAsString();
                                                break;
                                            case "mvissza":
                                                dolgalkEgyeb.Korkedv = true;
                                                dolgalkEgyeb.KorkedvAdat.MentesVissza = xr.ReadElementContentAsDateTime();
                                                break;
                                            case "mhatv":
                                                dolgalkEgyeb.Korkedv = true;
                                                dolgalkEgyeb.KorkedvAdat.MentesVHataroz = xr.ReadElementContentAsString();
                                                break;
                                        }
                                    }
                                }
                            }
                            // The serialised korkedv data replaces dolg_alk_egyeb, including a
                            // value an earlier tov child set.
                            dodrec.dolg_alk_egyeb = dbclient.DolgalkEgyebAdatXmlbe(dolgalkEgyeb);
                            break;
                        case "szerz":
                            // Each szerz element gives one Szerz record from sztipus, dat and
                            // tart, saved at its end tag.
                            szerzdodrec = new Szerz();
                            szerzdodrec.dolg_alk_id = dolgalkid;
                            using (XmlReader xr = daxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                        {
                                            case "sztipus":
                                                szerzdodrec.szerztip_kod = xr.ReadElementContentAsInt();
                                                break;
                                            case "dat":
                                                szerzdodrec.szerz_datum = xr.ReadElementContentAsDateTime();
                                                break;
                                            case "tart":
                                                szerzdodrec.szerz_tart = xr.ReadElementContentAsString();
                                                break;
                                        }
                                    }
                                    else if (xr.NodeType == XmlNodeType.EndElement)
                                    {
                                        if (xr.Name == "szerz")
                                        {
                                            string dsererr = string.Empty;
                                            if (!dbclient.SzerzMuv(szerzdodrec, 0, ref dsererr))
                                            {
                                                errorlist.Add(dolgnev + " szerződések: " + dsererr);
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case "sze":
                            szefejdodrec = new Szelokeszit();
                            szefejdodrec.dolg_alk_id = dolgalkid;
                            // Convert.ToInt16 turns a missing ev or l attribute, a null string,
                            // into 0 instead of throwing. The attributes are read before the
                            // content, which moves the reader past the element.
                            szefejdodrec.ev = Convert.ToInt16(daxml.GetAttribute("ev"));
                            szefejdodrec.jogcimkod = daxml.GetAttribute("jc");
                            szefejdodrec.szamfejt_lathato = Convert.ToInt16(daxml.GetAttribute("l"));
                            szefejdodrec.elokesz_ertek = daxml.ReadElementContentAsDecimal();
                            // The year is recorded before the write, so it stays in the list even
                            // if the write fails.
                            if (!CegbetoltottEvek.Contains(szefejdodrec.ev))
                            {
                                CegbetoltottEvek.Add(szefejdodrec.ev);
                            }
                            string dsze = string.Empty;
                            // The preparation value is always written. The steps below only add a
                            // Besber row derived from it.
                            if (!dbclient.SzelokeszitMuv(szefejdodrec, 0, ref dsze))
                            {
                                errorlist.Add(dolgnev + " számfejtés előkészítés: " + dsze);
                                return false;
                            }
                            // alk_azon is tested as a substring of "AQ12", so single-character
                            // codes such as A, Q, 1 or 2 take this branch. alk_azon must already
                            // be set, so alk has to come before sze in the file.
                            if ("AQ12".Contains(dodrec.alk_azon))
                            {
                                // Code "0004" with a non-zero value in the current year or 2017
                                // gives a Besber row of tipus 0 starting on 1 January of that
                                // year. For example, ev equal to the current year and value 400000
                                // gives kezd_dat 1 January and ber 400000.
                                if ((szefejdodrec.jogcimkod == "0004") && (szefejdodrec.elokesz_ertek != 0) && ((szefejdodrec.ev == DateTime.Today.Year) || (szefejdodrec.ev == 2017)))
                                {
                                    dolgberdrec = new Besber();
                                    dolgberdrec.dolg_alk_id = dolgalkid;
                                    dolgberdrec.kezd_dat = new DateTime(szefejdodrec.ev, 1, 1);
                                    dolgberdrec.ber = szefejdodrec.elokesz_ertek;
                                    dolgberdrec.tipus = 0;
                                    besber = true;
                                    if (!dbclient.BesberMuv(dolgberdrec, 0, ref dsze))
                                    {
                                        errorlist.Add(dolgnev + " besorolási bér (számfejtés előkészítésből): " + dsze);
                                        return false;
                                    }
                                }
                            }
                            else if (dodrec.alk_azon == "B")
                            {
                                // For alk_azon "B" the code is "0005" and the row gets tipus 1;
                                // the value and year conditions are the same.
                                if ((szefejdodrec.jogcimkod == "0005") && (szefejdodrec.elokesz_ertek != 0) && ((szefejdodrec.ev == DateTime.Today.Year) || (szefejdodrec.ev == 2017)))
                                {
                                    dolgberdrec = new Besber();
                                    dolgberdrec.dolg_alk_id = dolgalkid;
                                    dolgberdrec.kezd_dat = new DateTime(szefejdodrec.ev, 1, 1);
                                    dolgberdrec.ber = szefejdodrec.elokesz_ertek;
                                    dolgberdrec.tipus = 1;
                                    besber = true;
                                    if (!dbclient.BesberMuv(dolgberdrec, 0, ref dsze))
                                    {
                                        errorlist.Add(dolgnev + " besorolási bér (számfejtés előkészítésből): " + dsze);
                                        return false;
                                    }
                                }
                            }
                            else if ("CE".Contains(dodrec.alk_azon))
                            {
                                // For C or E either code qualifies, with tipus 1 for "0005" and 0
                                // for "0004". The besber flag keeps this to one row per dolgalk:
                                // if both codes qualify, only the first sze in file order is
                                // written.
                                if (((szefejdodrec.jogcimkod == "0004") || (szefejdodrec.jogcimkod == "0005")) && (szefejdodrec.elokesz_ertek != 0) && ((szefejdodrec.ev == DateTime.Today.Year) || (szefejdodrec.ev == 2017)))
                                {
                                    dolgberdrec = new Besber();
                                    dolgberdrec.dolg_alk_id = dolgalkid;
                                    dolgberdrec.kezd_dat = new DateTime(szefejdodrec.ev, 1, 1);
                                    dolgberdrec.ber = szefejdodrec.elokesz_ertek;
                                    dolgberdrec.tipus = szefejdodrec.jogcimkod == "0005" ? (short)1 : (short)0;
                                    if (!besber)
                                    {
                                        if (!dbclient.BesberMuv(dolgberdrec, 0, ref dsze))
                                        {
                                            errorlist.Add(dolgnev + " besorolási bér (számfejtés előkészítésből): " + dsze);
                                            return false;
                                        }
                                        besber = true;
                                    }
                                }
                            }
                            break;
                        case "eszab":
                            // Each eszab element gives one Szab record for the year ev, of type
                            // tip, with nap days.
                            szabdodrec = new Szab();
                            szabdodrec.dolg_alk_id = dolgalkid;
                            using (XmlReader xr = daxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                        {
                                            case "ev":
                                                szabdodrec.ev = Convert.ToInt16(xr.ReadElementContentAsInt());
                                                // The year is recorded as soon as ev is read, before
                                                // the record is written.
                                                if (!CegbetoltottEvek.Contains(szabdodrec.ev))
                                                {
                                                    CegbetoltottEvek.Add(szabdodrec.ev);
                                                }
                                                break;
                                            case "tip":
                                                szabdodrec.szabtip_azon = xr.ReadElementContentAsString();
                                                break;
                                            case "nap":
                                                szabdodrec.szab_nap = Convert.ToInt16(xr.ReadElementContentAsInt());
                                                break;
                                        }
                                    }
                                    else if (xr.NodeType == XmlNodeType.EndElement)
                                    {
                                        if (xr.Name == "eszab")
                                        {
                                            string dszaberr = string.Empty;
                                            if (!dbclient.SzabMuv(szabdodrec, 0, ref dszaberr))
                                            {
                                                errorlist.Add(dolgnev + " éves szabadság: " + dszaberr);
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case "epotlek":
                            // Each epotlek element gives one Epotlek record for a year and month.
                            // Its year is recorded in the same way.
                            epotldodrec = new Epotlek();
                            epotldodrec.dolg_alk_id = dolgalkid;
                            using (XmlReader xr = daxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                        {
                                            case "ev":
                                                epotldodrec.epotlek_ev = Convert.ToInt16(xr.ReadElementContentAsInt());
                                                if (!CegbetoltottEvek.Contains(epotldodrec.epotlek_ev))
                                                {
                                                    CegbetoltottEvek.Add(epotldodrec.epotlek_ev);
                                                }
                                                break;
                                            case "ho":
                                                epotldodrec.epotlek_honap = Convert.ToInt16(xr.ReadElementContentAsInt());
                                                break;
                                            case "nap":
                                                epotldodrec.epotlek_nap = xr.ReadElementContentAsDecimal();
                                                break;
                                            case "potlek":
                                                epotldodrec.epotlek_potlek = xr.ReadElementContentAsDecimal();
                                                break;
                                        }
                                    }
                                    else if (xr.NodeType == XmlNodeType.EndElement)
                                    {
                                        if (xr.Name == "epotlek")
                                        {
                                            string depotlekerr = string.Empty;
                                            if (!dbclient.EpotlekMuv(epotldodrec, 0, ref depotlekerr))
                                            {
                                                errorlist.Add(dolgnev + " előző pótlék adatok: " + depotlekerr);
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case "halk":
                            // halk and hdat are plain fields of the Dolgalk record and are written
                            // with it at the daadat end tag.
                            dodrec.hozott_alk_azon = daxml.ReadElementContentAsString();
                            break;
                        case "hdat":
                            dodrec.dolg_alk_hozdat = daxml.ReadElementContentAsDateTime();
                            break;
                        case "hozott":
                            // Each hozott element gives one Hozott record with a hj code and two
                            // decimal values, saved at its end tag.
                            hozottdodrec = new Hozott();
                            hozottdodrec.dolg_alk_id = dolgalkid;
                            using (XmlReader xr = daxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                        {
                                            case "hj":
                                                hozottdodrec.hozjog_kod = xr.ReadElementContentAsString();
                                                break;
                                            case "ert":
                                                hozottdodrec.hozott_ertek = xr.ReadElementContentAsDecimal();
                                                break;
                                            case "thavi":
                                                hozottdodrec.hozott_torthavi_ertek = xr.ReadElementContentAsDecimal();
                                                break;
                                        }
                                    }
                                    else if (xr.NodeType == XmlNodeType.EndElement)
                                    {
                                        if (xr.Name == "hozott")
                                        {
                                            string dhozerr = string.Empty;
                                            if (!dbclient.HozottMuv(hozottdodrec, 0, ref dhozerr))
                                            {
                                                errorlist.Add(dolgnev + " Hozott adatok: " + dhozerr);
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case "idok":
                            // Each idok element gives one DaIdokeret period from kkezd and kveg,
                            // keyed by dolgalkid.
                            mkidododrec = new DaIdokeret();
                            mkidododrec.dolg_alk_id = dolgalkid;
                            using (XmlReader xr = daxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                        {
                                            case "kkezd":
                                                mkidododrec.keretkezd = xr.ReadElementContentAsDateTime();
                                                break;
                                            case "kveg":
                                                mkidododrec.keretveg = xr.ReadElementContentAsDateTime();
                                                break;
                                        }
                                    }
                                    else if (xr.NodeType == XmlNodeType.EndElement)
                                    {
                                        if (xr.Name == "idok")
                                        {
                                            string dksreterr = string.Empty;
                                            if (!dbclient.DaIdokeretMuv(mkidododrec, 0, ref dksreterr))
                                            {
                                                errorlist.Add(dolgnev + " dolgozó munkaidőkeret időszakok " + dksreterr);
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case "ttav":
                            // Each ttav element gives one Tartostav record from ttol, tig, ikod
                            // and tmegj.
                            ttavdodrec = new Tartostav();
                            ttavdodrec.dolg_alk_id = dolgalkid;
                            using (XmlReader xr = daxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                        {
                                            case "ttol":
                                                ttavdodrec.ttav_naptol = xr.ReadElementContentAsDateTime();
                                                break;
                                            case "tig":
                                                ttavdodrec.ttav_napig = xr.ReadElementContentAsDateTime();
                                                break;
                                            case "ikod":
                                                ttavdodrec.ido_kodtb = xr.ReadElementContentAsString();
                                                break;
                                            case "tmegj":
                                                ttavdodrec.ttav_megj = xr.ReadElementContentAsString();
                                                break;
                                        }
                                    }
                                    else if (xr.NodeType == XmlNodeType.EndElement)
                                    {
                                        if (xr.Name == "ttav")
                                        {
                                            string dttaverr = string.Empty;
                                            // Imported records are always stored with ttav_torolt
                                            // set to 0.
                                            ttavdodrec.ttav_torolt = 0;
                                            if (!dbclient.TartostavMuv(ttavdodrec, 0, ref dttaverr))
                                            {
                                                errorlist.Add(dolgnev + " tartós távollét adatok: " + dttaverr);
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case "iadat":
                            // One Idoadat per iadat element, that is one day of planned and actual
                            // time data for this dolgalk.
                            ssoradodrec = new Idoadat();
                            ssoradodrec.dolg_alk_id = dolgalkid;
                            using (XmlReader xr = daxml.ReadSubtree())
                            {
                                while (xr.Read())
                                {
                                    if (xr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (xr.Name)
                                        {
                                            case "nap":
                                                // The day's year is recorded here. The date is also
                                                // used in the time-code warnings below, so nap must
                                                // come before tvtb and tnytb for those warnings to
                                                // show the right day.
                                                ssoradodrec.datum = xr.ReadElementContentAsDateTime();
                                                if (!CegbetoltottEvek.Contains(ssoradodrec.datum.Year))
                                                {
                                                    CegbetoltottEvek.Add(ssoradodrec.datum.Year);
                                                }
                                                break;
                                            case "itip":
                                                ssoradodrec.idotipus = Convert.ToInt16(xr.ReadElementContentAsInt());
                                                break;
                                            case "terv":
                                                ssoradodrec.tervfajta = Convert.ToInt16(xr.ReadElementContentAsInt());
                                                break;
                                            case "tvora":
                                                ssoradodrec.tervora = xr.ReadElementContentAsDecimal();
                                                break;
                                            case "tvsztip":
                                                ssoradodrec.tervszabtipkod = xr.ReadElementContentAsString();
                                                break;
                                            case "tvtb":
                                                ssoradodrec.tervtbkod = xr.ReadElementContentAsString();
                                                if (!string.IsNullOrWhiteSpace(ssoradodrec.tervtbkod))
                                                {
                                                    // An unknown planned tb code adds a warning naming
                                                    // the day in yyyy.MM.dd form and the code. The
                                                    // record keeps the code.
                                                    if (!dbclient.IdokodExists(ssoradodrec.tervtbkod))
                                                    {
                                                        figylist.Add(dolgnev + " dolgozóhoz " + ssoradodrec.datum.ToString("yyyy.MM.dd") + " napon olyan tb időkód van megadva, ami nem szerepel a időkód táblában " + ssoradodrec.tervtbkod);
                                                    }
                                                }
                                                break;
                                            case "teny":
                                                ssoradodrec.tenyfajta = Convert.ToInt16(xr.ReadElementContentAsInt());
                                                break;
                                            case "tnyora":
                                                ssoradodrec.tenyora = xr.ReadElementContentAsDecimal();
                                                break;
                                            case "tnysztip":
                                                ssoradodrec.tenyszabtipkod = xr.ReadElementContentAsString();
                                                break;
                                            case "tnytb":
                                                ssoradodrec.tenytbkod = xr.ReadElementContentAsString();
                                                if (!string.IsNullOrWhiteSpace(ssoradodrec.tenytbkod))
                                                {
                                                    if (!dbclient.IdokodExists(ssoradodrec.tenytbkod))
                                                    {
                                                        figylist.Add(dolgnev + " dolgozóhoz" + ssoradodrec.datum.ToString("yyyy.MM.dd") + " napon olyan tb időkód van megadva, ami nem szerepel a időkód táblában " + ssoradodrec.tenytbkod);
                                                    }
                                                }
                                                break;
                                            case "to100":
                                                ssoradodrec.tulora100 = xr.ReadElementContentAsDecimal();
                                                break;
                                            case "to50":
                                                ssoradodrec.tulora50 = xr.ReadElementContentAsDecimal();
                                                break;
                                            case "tmunka":
                                                ssoradodrec.tulmunka = xr.ReadElementContentAsDecimal();
                                                break;
                                            case "allas":
                                                ssoradodrec.allasidonormal = xr.ReadElementContentAsDecimal();
                                                break;
                                            case "vpotl":
                                                // vpotl is read as a decimal and stored through
                                                // Convert.ToInt16, which rounds a tie to the even
                                                // neighbour: 2.5 becomes 2 and 3.5 becomes 4.
                                                ssoradodrec.vasarnapipotlek = Convert.ToInt16(xr.ReadElementContentAsDecimal());
                                                break;
                                            case "p100":
                                                ssoradodrec.potlek100 = xr.ReadElementContentAsDecimal();
                                                break;
                                            case "po50":
                                                ssoradodrec.potlek50 = xr.ReadElementContentAsDecimal();
                                                break;
                                        }
                                    }
                                    else if (xr.NodeType == XmlNodeType.EndElement)
                                    {
                                        if (xr.Name == "iadat")
                                        {
                                            String dsorerr = "";
                                            // A planned or actual kind of 5 sets the matching
                                            // fiztav field to "02". Other kinds leave that field
                                            // unassigned by this code.
                                            if (ssoradodrec.tervfajta == 5)
                                                ssoradodrec.tervfiztav = "02";
                                            if (ssoradodrec.tenyfajta ==(int?) 5)
                                                ssoradodrec.tenyfiztav = "02";
                                            // Operation code 1 is passed when an Idoadat row for
                                            // this dolgalk and day already exists, and 0
                                            // otherwise. A day repeated in the file therefore goes
                                            // through the same call with code 1 the second time.
                                            short uj = dbclient.DolgalkDatumIdoadatExist(ssoradodrec.dolg_alk_id, ssoradodrec.datum) ? (short)1 : (short)0;
                                            if (!dbclient.IdoadatMuv(ssoradodrec, uj, ref dsorerr))
                                            {
                                                errorlist.Add(dolgnev + " Munkaidőkeretes időadatok: " + dsorerr);
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case "szfejt":
                            // Each szfejt run is read by EgySzamfejtBeolvas with its own subtree
                            // reader. A false result stops this dolgalk at once.
                            XmlReader xszf = daxml.ReadSubtree();
                            if (!EgySzamfejtBeolvas(dolgnev, dolgalkid, xszf, ref errorlist))
                            {
                                return false;
                            }
                            xszf.Close();
                            break;
                    }
                }
                else if (daxml.NodeType == XmlNodeType.EndElement)
                {
                    // The Dolgalk row is written when daadat closes, so its fields must appear
                    // before that tag. Child records written earlier already exist by then.
                    if (daxml.Name == "daadat")
                    {
                        // dolg_alk_vall becomes 1 when either activity date was given and 0 when
                        // both stayed null.
                        if (dodrec.dolg_alk_tevkezd != null || dodrec.dolg_alk_tevveg != null)
                            dodrec.dolg_alk_vall = 1;
                        else
                            dodrec.dolg_alk_vall = 0;
                        string dalkerr = "";
                        // alk_azon is tested as a substring of "LMNOT". A match only adds a
                        // warning asking the user to check the mode; the row is still written.
                        if ("LMNOT".Contains(dodrec.alk_azon))
                        {
                            figylist.Add("A beolvasott cégben van olyan dolgozó - "+dolgnev+"- akit nem az Pribelio által felparaméterezett alkalmazás módban foglalkoztatnak, hanem " + dodrec.alk_azon + " alkalmazás módban."+Environment.NewLine+"Mivel az új programban nem lesz lehetőség egyedi alkalmazás mód megadására, paraméterezésére kérem konzultáljon az Pribelio ügyfélszolgálatával.");
                        }
                        // Operation code 0 with every field read before daadat. A failure adds an
                        // error line and returns false.
                        if (!dbclient.DolgAlkMuv(dodrec, 0, ref dalkerr))
                        {
                            errorlist.Add(dolgnev + " dolgozó alkalmazás mód adat: " + dalkerr);
                            return false;
                        }
                    }
                }
            }
            // Reached when the dolgalk subtree is used up without any failed write.
            return true;
        }

        /// <summary>
        /// Reads one szfejt run: header fields followed by line items (s), ef entries, nfuv entries
        /// and felb splits. The Szfej header is written just before the first child of any of those
        /// four kinds, so a run without them writes nothing. When ef entries exist the header is
        /// written a second time, with operation code 1, after the settlement period has been set
        /// from the ef dates. Returns false when a header or line write fails.
        /// </summary>
        private Boolean EgySzamfejtBeolvas(string dolgnev, int dolgalkid, XmlReader szfxml, ref List<String> errorlist)
        {
            Szfej fejrec = new Szfej();
            fejrec.dolg_alk_id = dolgalkid;
            // fej_hibasszamfejt is always 0 and fej_lastupdate the moment the run is read; neither
            // comes from the file.
            fejrec.fej_hibasszamfejt = 0;
            fejrec.fej_lastupdate = DateTime.Now;
            Szamsor sorrec = new Szamsor();

            // Stays true until the header has been written. Each of the four child kinds checks
            // it, so whichever comes first writes the header, and later children skip the write.
            Boolean fejElsoFoglKorr = true;
            // vanEf records that at least one ef was read. min and max track the earliest ef start
            // and the latest ef end seen.
            Boolean vanEf = false;
            DateTime? min = null;
            DateTime? max = null;
            while (szfxml.Read())
            {
                if (szfxml.NodeType == XmlNodeType.Element)
                {
                    switch (szfxml.Name)
                    {
                        case "dat":
                            // dat sets the period from the first of its month to dat itself: a dat
                            // on the 20th gives the 1st to the 20th. attoltott is set to 1 at the
                            // same time.
                            fejrec.fej_datum = szfxml.ReadElementContentAsDateTime();
                            fejrec.elsz_kezd = new DateTime(fejrec.fej_datum.Year, fejrec.fej_datum.Month, 1);
                            fejrec.elsz_veg = fejrec.fej_datum;
                            fejrec.attoltott = 1;
                            // The run's year is added to the company year list for the period
                            // refresh at the end of the import.
                            if (!CegbetoltottEvek.Contains(fejrec.fej_datum.Year))
                            {
                                CegbetoltottEvek.Add(fejrec.fej_datum.Year);
                            }
                            break;
                        case "feor":
                            fejrec.feor_kod = szfxml.ReadElementContentAsString();
                            break;
                        case "szkod":
                            fejrec.szerv_kod = szfxml.ReadElementContentAsInt();
                            break;
                        case "bkod":
                            fejrec.berez_kod = szfxml.ReadElementContentAsInt();
                            break;
                        case "alk":
                            fejrec.alk_azon = szfxml.ReadElementContentAsString();
                            break;
                        case "szmod":
                            // szmod and kezi pass through Convert.ToInt16, so their values must
                            // lie within the Int16 range.
                            fejrec.fej_szamfejt = Convert.ToInt16(szfxml.ReadElementContentAsInt());
                            break;
                        case "szdat":
                            fejrec.fej_szdatum = szfxml.ReadElementContentAsDateTime();
                            break;
                        case "kezi":
                            fejrec.fej_kezi = Convert.ToInt16(szfxml.ReadElementContentAsInt());
                            break;
                        case "s":
                            sorrec = new Szamsor();
                            // Each line copies the employment and run date from the header, so dat
                            // must come before the first s element, or the line gets the date the
                            // header has at that moment.
                            sorrec.dolg_alk_id = fejrec.dolg_alk_id;
                            sorrec.fej_datum = fejrec.fej_datum;
                            // The jc attribute is read before the content, because reading the
                            // decimal value moves the reader past the element.
                            sorrec.jogcimkod = szfxml.GetAttribute("jc");
                            sorrec.ertek = szfxml.ReadElementContentAsDecimal();
                            string fejrecerr = string.Empty;
                            // The header is written here with the fields read so far. feor, szkod,
                            // bkod, alk, szmod, szdat and kezi given after the first child do not
                            // reach this write.
                            if (fejElsoFoglKorr)
                            {
                                if (dbclient.SzfejMuv(fejrec, 0, ref fejrecerr))
                                    fejElsoFoglKorr = false;
                                else
                                {
                                    errorlist.Add(dolgnev + " számfejtés fej: " + fejrecerr);
                                    return false;
                                }
                            }
                            // Each s line is written right after it is read, keyed by employment,
                            // run date and its jc code.
                            if (!dbclient.SzamsorMuv(sorrec, 0, ref fejrecerr))
                            {
                                errorlist.Add(dolgnev + " számfejtés sor: " + fejrecerr);
                                return false;
                            }
                            break;
                        case "ef":
                            string fejrec2err = "";
                            // Same lazy header write as for s, so a run that starts with an ef
                            // still has its header before the ef entry.
                            if (fejElsoFoglKorr)
                            {
                                if (dbclient.SzfejMuv(fejrec, 0, ref fejrec2err))
                                    fejElsoFoglKorr = false;
                                else
                                {
                                    errorlist.Add(dolgnev + " számfejtés fej: " + fejrec2err);
                                    return false;
                                }
                            }

                            // The ef reader writes its own Efoglalk and reports the last tol and
                            // ig it read through mine and maxe. Its errors go into errorlist
                            // without stopping this method.
                            XmlReader efxmlr = szfxml.ReadSubtree();
                            DateTime? mine = null;
                            DateTime? maxe = null;
                            EgyEgyszerusitettFoglBeolvas(dolgnev, fejrec.dolg_alk_id, fejrec.fej_datum, efxmlr, ref errorlist, ref mine, ref maxe);
                            vanEf = true;
                            // Keeps the earliest start: entries with tol on the 10th and then the
                            // 3rd give min the 3rd. An entry without tol leaves mine null, which
                            // does not replace a min already found; while min is null it takes
                            // mine as it is.
                            if (min == null)
                            {
                                min = mine;
                            }
                            else
                            {
                                if (min != null && mine != null && min.Value > mine.Value)
                                {
                                    min = mine;
                                }
                            }

                            // Keeps the latest end in the same way: ig on the 15th and then the
                            // 28th give max the 28th.
                            if (max == null)
                            {
                                max = maxe;
                            }
                            else
                            {
                                if (max != null && maxe != null && max.Value < maxe.Value)
                                {
                                    max = maxe;
                                }
                            }
                            efxmlr.Close();
                            break;
                        case "nfuv":
                            string fejrec3err = "";
                            // The same lazy header write precedes nfuv entries.
                            if (fejElsoFoglKorr)
                            {
                                if (dbclient.SzfejMuv(fejrec, 0, ref fejrec3err))
                                    fejElsoFoglKorr = false;
                                else
                                {
                                    errorlist.Add(dolgnev + " számfejtés fej "+fejrec3err);
                                    return false;
                                }
                            }

                            XmlReader nxmlr = szfxml.ReadSubtree();
                            // Errors inside EgyNFuvarBeolvas are added to errorlist but not
                            // returned, so this run goes on. The non-empty list still makes the
                            // import roll back at the end.
                            EgyNFuvarBeolvas(dolgnev, fejrec.dolg_alk_id, fejrec.fej_datum, nxmlr, ref errorlist);
                            nxmlr.Close();
                            break;
                        case "felb":
                            string fejrec4err = "";
                            // The same lazy header write precedes felb entries.
                            if (fejElsoFoglKorr)
                            {
                                if (dbclient.SzfejMuv(fejrec, 0, ref fejrec4err))
                                    fejElsoFoglKorr = false;
                                else
                                {
                                    errorlist.Add(dolgnev + " számfejtés fej: " + fejrec4err);
                                    return false;
                                }
                            }

                            XmlReader fxmlr = szfxml.ReadSubtree();
                            // Like nfuv, a failed felb write only adds an error line, and the run
                            // continues.
                            EgyMunkszFelbontBeolvas(dolgnev, fejrec.dolg_alk_id, fejrec.fej_datum, fxmlr, ref errorlist);
                            fxmlr.Close();
                            break;
                    }
                }
            }
            // With ef entries the period set from dat is replaced by the ef span, which may be
            // wider or narrower, and the header is written again with operation code 1. A bound
            // with no ef date keeps the value from dat.
            if (vanEf)
            {
                if (min != null)
                {
                    fejrec.elsz_kezd = min;
                }
                if (max != null)
                {
                    fejrec.elsz_veg = max;
                }
                string frererr = "";
                // Only this second header write uses operation code 1; every other write in the
                // method uses 0.
                if (!dbclient.SzfejMuv(fejrec, 1, ref frererr))
                {
                    errorlist.Add(dolgnev + " számfejtés fej: " + frererr);
                    return false;
                }
            }
            // Reached for runs with or without ef entries once the subtree is used up.
            return true;
        }

        /// <summary>
        /// Reads one ef element into an Efoglalk keyed by employment and run date and writes it at
        /// the ef end tag. kezd and veg are set to each tol and ig as soon as they are read, which
        /// is how the caller learns the entry's dates. On a failed write the error is appended and
        /// the method returns; the caller gets no result value.
        /// </summary>
        private void EgyEgyszerusitettFoglBeolvas(string dolgnev, int dolgalkid, DateTime fejdat, XmlReader szfxml, ref List<String> errorlist, ref DateTime? kezd, ref DateTime? veg)
        {
            Efoglalk efrec = new Efoglalk();
            efrec.dolg_alk_id = dolgalkid;
            efrec.fej_datum = fejdat;
            // ef_ora is 0 unless an ora child gives a value.
            efrec.ef_ora = 0;
            while (szfxml.Read())
            {
                if (szfxml.NodeType == XmlNodeType.Element)
                {
                    switch (szfxml.Name)
                    {
                        case "tol":
                            efrec.ef_tol = szfxml.ReadElementContentAsDateTime();
                            // The caller's variable is set as soon as tol is read, so it holds the
                            // date even if the later write fails.
                            kezd = efrec.ef_tol;
                            break;
                        case "ig":
                            efrec.ef_ig = szfxml.ReadElementContentAsDateTime();
                            veg = efrec.ef_ig;
                            break;
                        case "megj":
                            efrec.ef_megj = szfxml.ReadElementContentAsString();
                            break;
                        case "netto":
                            efrec.ef_netto = szfxml.ReadElementContentAsDecimal();
                            break;
                        case "kth":
                            efrec.ef_kozteher = szfxml.ReadElementContentAsDecimal();
                            break;
                        case "kozepfok":
                            // The cast to Int16 is unchecked in C#'s default context, so a value
                            // above 32767 wraps around instead of throwing.
                            efrec.ef_kozepfoku = (Int16)szfxml.ReadElementContentAsInt();
                            break;
                        case "nber":
                            efrec.ef_nber = szfxml.ReadElementContentAsDecimal();
                            break;
                        case "potl":
                            efrec.ef_potlek = szfxml.ReadElementContentAsDecimal();
                            break;
                        case "ora":
                            efrec.ef_ora = szfxml.ReadElementContentAsDecimal();
                            break;
                    }
                }
                else if (szfxml.NodeType == XmlNodeType.EndElement)
                {
                    if (szfxml.Name == "ef")
                    {
                        string efoglerr = string.Empty;
                        if (!dbclient.EfoglMuv(efrec, 0, ref efoglerr))
                        {
                            errorlist.Add(dolgnev + " egyszerűsített foglalkoztatás adatok: " + efoglerr);
                            return;
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Reads one nfuv element into an EUOra keyed by employment and run date and writes it at
        /// the nfuv end tag. eu_azon is always "DE" and ledolgora defaults to 0. The from and to
        /// times arrive as separate hour and minute values.
        /// </summary>
        private void EgyNFuvarBeolvas(string dolgnev, int dolgalkid, DateTime fejdat, XmlReader szfxml, ref List<String> errorlist)
        {
            EUOra eurec = new EUOra();
            eurec.dolg_alk_id = dolgalkid;
            eurec.fej_datum = fejdat;
            eurec.ledolgora = 0;
            eurec.eu_azon = "DE";
            while (szfxml.Read())
            {
                if (szfxml.NodeType == XmlNodeType.Element)
                {
                    switch (szfxml.Name)
                    {
                        case "datum":
                            eurec.eu_datum = szfxml.ReadElementContentAsDateTime();
                            break;
                        case "megj":
                            eurec.megjegyzes = szfxml.ReadElementContentAsString();
                            break;
                        case "ledolgora":
                            eurec.ledolgora = szfxml.ReadElementContentAsDecimal();
                            break;
                        case "oratol":
                            // The four hour and minute values are cast to Int16 unchecked, like
                            // kozepfok in the ef reader.
                            eurec.oratol = (Int16)szfxml.ReadElementContentAsInt();
                            break;
                        case "perctol":
                            eurec.perctol = (Int16)szfxml.ReadElementContentAsInt();
                            break;
                        case "oraig":
                            eurec.oraig = (Int16)szfxml.ReadElementContentAsInt();
                            break;
                        case "percig":
                            eurec.percig = (Int16)szfxml.ReadElementContentAsInt();
                            break;
                    }
                }
                else if (szfxml.NodeType == XmlNodeType.EndElement)
                {
                    if (szfxml.Name == "nfuv")
                    {
                        string nfuver = string.Empty;
                        // A failed write adds an error line and returns. The caller continues, and
                        // the collected error decides the rollback at the end of the import.
                        if (!dbclient.EUOraMuv(eurec, 0, ref nfuver))
                        {
                            errorlist.Add(dolgnev + " német fuvar: " + nfuver);
                            return;
                        }
                    }
                }
            }


        }

        /// <summary>
        /// Reads one felb element into an Mfelb keyed by employment and run date, with work number
        /// msz, amount ert and percentage szaz. The record is written at the felb end tag, and a
        /// failure only adds an error line.
        /// </summary>
        private void EgyMunkszFelbontBeolvas(string dolgnev, int dolgalkid, DateTime fejdat, XmlReader szfxml, ref List<String> errorlist)
        {
            Mfelb mfrec = new Mfelb();
            mfrec.dolg_alk_id = dolgalkid;
            mfrec.fej_datum = fejdat;
            while (szfxml.Read())
            {
                if (szfxml.NodeType == XmlNodeType.Element)
                {
                    switch (szfxml.Name)
                    {
                        case "msz":
                            mfrec.m_kod = szfxml.ReadElementContentAsString();
                            break;
                        case "ert":
                            mfrec.Felbont_ertek = szfxml.ReadElementContentAsDecimal();
                            break;
                        case "szaz":
                            mfrec.felbont_szaz = szfxml.ReadElementContentAsDecimal();
                            break;
                    }
                }
                else if (szfxml.NodeType == XmlNodeType.EndElement)
                {
                    if (szfxml.Name == "felb")
                    {
                        string felber = string.Empty;
                        if (!dbclient.MfelbMuv(mfrec, 0, ref felber))
                        {
                            errorlist.Add(dolgnev + " munkaszámos felbontás: " + felber);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the file at xmlUri with schema validation against xsdUri. Every element named
        /// nodenev must also carry verzio="2". Returns false with a fixed message asking for a
        /// fresh export when the version is wrong or missing, false with the exception message when
        /// validation or reading fails, and true once the whole file has been read. A file with no
        /// nodenev element passes the version check.
        /// </summary>
        public Boolean ValidateXmlWithXsd(string xmlUri, string xsdUri, string nodenev,ref string errormess)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.Schemas = new XmlSchemaSet();
            // Adding the schema happens before the try, so an unreadable XSD, or one whose target
            // namespace is not "ValidCegImp", throws to the caller instead of returning false.
            settings.Schemas.Add("ValidCegImp",xsdUri);
            // No ValidationEventHandler is attached, so a schema violation is thrown from Read and
            // ends up in the catch block, where its message becomes errormess.
            settings.ValidationType = ValidationType.Schema;
            XmlReader reader = XmlReader.Create(xmlUri, settings);

            try
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == nodenev)
                    {
                        if (reader.HasAttributes)
                        {
                            // A missing verzio attribute also fails, because GetAttribute returns
                            // null, which is not equal to "2".
                            string vers = reader.GetAttribute("verzio");
                            if (vers != "2")
                            {
                                // The reader is closed on each exit path, since it is not wrapped
                                // in a using block.
                                reader.Close();
                                errormess = "Az adatok nem a megfelelő Ber32 program verzióval lettek kiexportálva. Kérem ismételje meg a Bér32 programban az adatok exportálását, s azután futassa az importálást.";
                                return false;
                            }
                        }
                        else
                        {
                            reader.Close();
                            errormess = "Az adatok nem a megfelelő Ber32 program verzióval lettek kiexportálva. Kérem ismételje meg a Bér32 programban az adatok exportálását, s azután futassa az importálást.";
                            return false;
                        }
                    }
                }
                reader.Close();
                return true;
            }
            catch (Exception ex)
            {
                errormess = ex.Message;
                reader.Close();
                return false;
            }
        }

        /// <summary>
        /// Writes one ApehNyomtGyak per nyt element. The form code comes from the ny attribute and
        /// the count from the element text, and reading stops at the first failed write.
        /// </summary>
        private void ApehnyomtatvanyokBeolvas(XmlReader nyxml, ref List<String> errorlist)
        {
            ApehNyomtGyak anyrec = new ApehNyomtGyak();
            while (nyxml.Read())
            {
                if (nyxml.NodeType == XmlNodeType.Element && nyxml.Name == "nyt")
                {
                    anyrec = new ApehNyomtGyak();
                    // The ny attribute is read before the content, because reading the integer
                    // moves the reader past the element.
                    anyrec.nyomtip_azon = nyxml.GetAttribute("ny");
                    // Convert.ToInt16 limits the count to the Int16 range.
                    anyrec.nyomtip_nb = Convert.ToInt16(nyxml.ReadElementContentAsInt());
                    string anyerr = string.Empty;
                    if (!dbclient.ApehNyomtGyakMuv(anyrec, 0, ref anyerr))
                    {
                        errorlist.Add(anyerr);
                        return;
                    }
                }

            }
        }

        /// <summary>
        /// Writes one Munksz per msz element, with its az, nev and inev children, at the msz end
        /// tag. The first failed write adds an error and ends the section.
        /// </summary>
        private void MunkaszamokBeolvas(XmlReader mxml, ref List<String> errorlist)
        {
            Munksz munkaszamrec = new Munksz();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "msz")
                {
                    // A new record for each msz, so a missing child leaves that field at the new
                    // object's value instead of the previous entry's.
                    munkaszamrec = new Munksz();
                    using (XmlReader xr = mxml.ReadSubtree())
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                switch (xr.Name)
                                {
                                    case "az":
                                        munkaszamrec.munkaszam = xr.ReadElementContentAsString();
                                        break;
                                    case "nev":
                                        munkaszamrec.munksz_megnev = xr.ReadElementContentAsString();
                                        break;
                                    case "inev":
                                        munkaszamrec.munksz_idegen = xr.ReadElementContentAsString();
                                        break;
                                }
                            }
                            else if (xr.NodeType == XmlNodeType.EndElement)
                            {
                                if (xr.Name == "msz")
                                {
                                    string mszerr = string.Empty;
                                    if (!dbclient.MunkszMuv(munkaszamrec, 0, ref mszerr))
                                    {
                                        errorlist.Add("Munkaszámok:" + mszerr);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Writes one Idokeret per cidok element from kkezd and kveg. The local variable keeps the
        /// name munkaszamrec even though it holds an Idokeret.
        /// </summary>
        private void CIdokeretBeolvas(XmlReader mxml, ref List<String> errorlist)
        {
            Idokeret munkaszamrec = new Idokeret();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "cidok")
                {
                    munkaszamrec = new Idokeret();
                    using (XmlReader xr = mxml.ReadSubtree())
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                switch (xr.Name)
                                {
                                    case "kkezd":
                                        munkaszamrec.keretkezd = xr.ReadElementContentAsDateTime();
                                        break;
                                    case "kveg":
                                        munkaszamrec.keretveg = xr.ReadElementContentAsDateTime();
                                        break;
                                }
                            }
                            else if (xr.NodeType == XmlNodeType.EndElement)
                            {
                                if (xr.Name == "cidok")
                                {
                                    string mszerr = string.Empty;
                                    if (!dbclient.IdokeretMuv(munkaszamrec, 0, ref mszerr))
                                    {
                                        errorlist.Add("Céges munkaidő keret időszakok:" + mszerr);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Writes one Utalascsop per ucs element. Its parameter children fill an UtalasParameter
        /// that is serialised into ucsopparam at the ucs end tag.
        /// </summary>
        private void UcsopokBeolvas(XmlReader mxml, ref List<String> errorlist)
        {
            Utalascsop utsopr = new Utalascsop();
            UtalasParameter utpar = new UtalasParameter();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "ucs")
                {
                    // A new Utalascsop is made per ucs; utpar is created once before the loop.
                    utsopr = new Utalascsop();
                    using (XmlReader xr = mxml.ReadSubtree())
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                switch (xr.Name)
                                {
                                    case "ucskod":
                                        utsopr.ucsopkod = xr.ReadElementContentAsInt();
                                        break;
                                    case "ucsnev":
                                        utsopr.ucsopnev = xr.ReadElementContentAsString();
                                        break;
                                    case "kazon":
                                        utpar.KezdemenyezoAzon = xr.ReadElementContentAsString();
                                        break;
                                    case "kbanksz":
                                        utpar.KezdemenyezoBankszam = xr.ReadElementContentAsString();
                                        break;
                                    case "knev":
                                        utpar.KezdemenyezoCegnev = xr.ReadElementContentAsString();
                                        break;
                                    case "tjogc":
                                        utpar.BerUtalasTerhelesJogcim = xr.ReadElementContentAsString();
                                        break;
                                    case "fkozl":
                                        utpar.BerUtalasFejKozlemeny = xr.ReadElementContentAsString();
                                        break;
                                    case "dkozl":
                                        utpar.BerUtalasDolgozoKozlemeny = xr.ReadElementContentAsString();
                                        break;
                                    case "ujogc":
                                        utpar.BerUtalandoJogcim = xr.ReadElementContentAsString();
                                        break;
                                    case "fform":
                                        utpar.FeladasFormatum = Convert.ToInt16(xr.ReadElementContentAsInt());
                                        break;
                                    case "fnev":
                                        utpar.BerUtalasFajnev = xr.ReadElementContentAsString();
                                        break;
                                    case "xml":
                                        utpar.XmlFileNev = xr.ReadElementContentAsString();
                                        break;
                                }
                            }
                            else if (xr.NodeType == XmlNodeType.EndElement)
                            {
                                if (xr.Name == "ucs")
                                {
                                    string ucser = string.Empty;
                                    // Operation code 1 is passed for a group code that UcsopExists
                                    // already knows and 0 for a new one, so reimporting a group
                                    // does not fail on its key.
                                    short uj = dbclient.UcsopExists(utsopr.ucsopkod) ? (short)1 : (short)0;
                                    utsopr.ucsopparam = dbclient.UtalasCsoportParameterXmlbe(utpar);
                                    if (!dbclient.UcsopMuv(utsopr, uj, ref ucser))
                                    {
                                        errorlist.Add("Utalás csoportok: " + ucser);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Writes one Szerv per sz element from kod, azon and megnev at the sz end tag.
        /// </summary>
        private void SzervezetBeolvas(XmlReader szxml, ref List<String> errorlist)
        {
            Szerv szrszrv = new Szerv();
            while (szxml.Read())
            {
                if (szxml.NodeType == XmlNodeType.Element && szxml.Name == "sz")
                {
                    szrszrv = new Szerv();
                    using (XmlReader xr = szxml.ReadSubtree())
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                switch (xr.Name)
                                {
                                    case "kod":
                                        szrszrv.szerv_kod = xr.ReadElementContentAsInt();
                                        break;
                                    case "azon":
                                        szrszrv.szerv_azon = xr.ReadElementContentAsString();
                                        break;
                                    case "megnev":
                                        szrszrv.szerv_megnev = xr.ReadElementContentAsString();
                                        break;
                                }
                            }
                            else if (xr.NodeType == XmlNodeType.EndElement)
                            {
                                if (xr.Name == "sz")
                                {
                                    string szervezeterr = string.Empty;
                                    // SzervMuv reports failure by returning -1, unlike the Boolean
                                    // writers elsewhere; any other value counts as success.
                                    if (dbclient.SzervMuv(szrszrv, 0,ref szervezeterr) == -1)
                                    {
                                        errorlist.Add("Szervezeti egységek: " + szervezeterr);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Writes one FeladParamSzerv per fp element from its fpev, fpkod and szkod children. The
        /// first failed write adds an error and ends the section.
        /// </summary>
        private void FeladParamSzervBeolvas(XmlReader szxml, ref List<String> errorlist)
        {
            FeladParamSzerv szrszrv = new FeladParamSzerv();
            while (szxml.Read())
            {
                if (szxml.NodeType == XmlNodeType.Element && szxml.Name == "fp")
                {
                    szrszrv = new FeladParamSzerv();
                    using (XmlReader xr = szxml.ReadSubtree())
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                switch (xr.Name)
                                {
                                    case "fpev":
                                        szrszrv.ev = Convert.ToInt16(xr.ReadElementContentAsInt());
                                        break;
                                    case "fpkod":
                                        szrszrv.fp_kod = xr.ReadElementContentAsInt();
                                        break;
                                    case "szkod":
                                        szrszrv.szerv_kod = xr.ReadContentAsInt();
                                        break;
                                }
                            }
                            else if (xr.NodeType == XmlNodeType.EndElement)
                            {
                                if (xr.Name == "fp")
                                {
                                    string felerr = string.Empty;
                                    if (!dbclient.FeladParamSzervMuv(szrszrv, 0, ref felerr))
                                    {
                                        errorlist.Add("Könyvelés feladáshoz rendelt szervezeti egységek:" + felerr);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Writes one TavolletiJogcim per tj element from its ev and jc children.
        /// </summary>
        private void TavolletiJogcimBeolvas(XmlReader szxml, ref List<String> errorlist)
        {
            TavolletiJogcim tjrec = new TavolletiJogcim();
            while (szxml.Read())
            {
                if (szxml.NodeType == XmlNodeType.Element && szxml.Name == "tj")
                {
                    tjrec = new TavolletiJogcim();
                    using (XmlReader xr = szxml.ReadSubtree())
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                switch (xr.Name)
                                {
                                    case "ev":
                                        tjrec.ev = Convert.ToInt16(xr.ReadElementContentAsInt());
                                        break;
                                    case "jc":
                                        tjrec.jogcimkod = xr.ReadElementContentAsString();
                                        break;
                                }
                            }
                            else if (xr.NodeType == XmlNodeType.EndElement)
                            {
                                if (xr.Name == "tj")
                                {
                                    string tjerr = string.Empty;
                                    // The year is recorded before the write, so a failing entry
                                    // still adds its year to the period refresh.
                                    if (!CegbetoltottEvek.Contains(tjrec.ev))
                                    {
                                        CegbetoltottEvek.Add(tjrec.ev);
                                    }
                                    if (!dbclient.TavolletiJogcimMuv(tjrec, 0, ref tjerr))
                                    {
                                        errorlist.Add("Távolléti jogcímek:" + tjerr);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the cegadat section into one Bceg record and writes it once the subtree is used
        /// up. Four addresses and two parameter holders are serialised into XML fields just before
        /// that write. adozmod entries are written as they close, before the Bceg row. The whole
        /// body is inside a try, so a malformed value ends the section with the exception message
        /// as its error line instead of propagating to CegBeolvas.
        /// </summary>
        private void CegadatBeolvas(XmlReader cxml, ref List<String> errorlist)
        {
            try
            {
                Bceg cegrec = new Bceg();
                cimtipus telephcim = new cimtipus();
                cimtipus levelezcim = new cimtipus();
                cimtipus kulfcim = new cimtipus();
                cimtipus jogelodcim = new cimtipus();

                Bcegadoz cegadozrec = new Bcegadoz();
                // The holders below are filled from their subtrees and are only serialised after
                // the loop, so their children may appear anywhere in cegadat.
                CegAltParameter altpir = new CegAltParameter();

                TovabbiAdat tavrec = new TovabbiAdat();
                List<TovabbiAdat> tvlist = new List<TovabbiAdat>();
                MunkarendParameter parrec = new MunkarendParameter();

                while (cxml.Read())
                {
                    if (cxml.NodeType == XmlNodeType.Element)
                    {
                        switch (cxml.Name)
                        {
                            case "cegnev":
                                cegrec.ceg_nev = cxml.ReadElementContentAsString();
                                break;
                            case "nev":
                                // nev fills the name fields of the Bceg record, including the
                                // title.
                                using (XmlReader xr = cxml.ReadSubtree())
                                {
                                    while (xr.Read())
                                    {
                                        if (xr.NodeType == XmlNodeType.Element)
                                        {
                                            switch (xr.Name)
                                            {
                                                case "tit":
                                                    cegrec.titulus = xr.ReadElementContentAsString();
                                                    break;
                                                case "vnev":
                                                    cegrec.vezeteknev = xr.ReadElementContentAsString();
                                                    break;
                                                case "unev1":
                                                    cegrec.utonev1 = xr.ReadElementContentAsString();
                                                    break;
                                                case "unev2":
                                                    cegrec.utonev2 = xr.ReadElementContentAsString();
                                                    break;

                                            }
                                        }
                                    }
                                }
                                break;
                            case "teleph":
                                using (XmlReader xr = cxml.ReadSubtree())
                                {
                                    while (xr.Read())
                                    {
                                        if (xr.NodeType == XmlNodeType.Element)
                                        {
                                            switch (xr.Name)
                                            {
                                                case "orsz":
                                                    telephcim.Orszag = xr.ReadElementContentAsString();
                                                    break;
                                                case "irsz":
                                                    telephcim.Irszam = xr.ReadElementContentAsString();
                                                    break;
                                                case "telep":
                                                    telephcim.Telepules = xr.ReadElementContentAsString();
                                                    break;
                                                case "kter":
                                                    telephcim.Kozterulet = xr.ReadElementContentAsString();
                                                    break;
                                                case "kjel":
                                                    telephcim.KozteruletJelleg = xr.ReadElementContentAsString();
                                                    break;
                                                case "hsz":
                                                    telephcim.Hazszam = xr.ReadElementContentAsString();
                                                    break;
                                                case "ep":
                                                    telephcim.Epulet = xr.ReadElementContentAsString();
                                                    break;
                                                case "lh":
                                                    telephcim.Lepcsohaz = xr.ReadElementContentAsString();
                                                    break;
                                                case "em":
                                                    telephcim.Emelet = xr.ReadElementContentAsString();
                                                    break;
                                                case "aj":
                                                    telephcim.Ajto = xr.ReadElementContentAsString();
                                                    break;
                                            }
                                        }
                                    }
                                }
                                break;
                            case "levcim":
                                using (XmlReader xr = cxml.ReadSubtree())
                                {
                                    while (xr.Read())
                                    {
                                        if (xr.NodeType == XmlNodeType.Element)
                                        {
                                            switch (xr.Name)
                                            {
                                                case "orsz":
                                                    levelezcim.Orszag = xr.ReadElementContentAsString();
                                                    break;
                                                case "irsz":
                                                    levelezcim.Irszam = xr.ReadElementContentAsString();
                                                    break;
                                                case "telep":
                                                    levelezcim.Telepules = xr.ReadElementContentAsString();
                                                    break;
                                                case "kter":
                                                    levelezcim.Kozterulet = xr.ReadElementContentAsString();
                                                    break;
                                                case "kjel":
                                                    levelezcim.KozteruletJelleg = xr.ReadElementContentAsString();
                                                    break;
                                                case "hsz":
                                                    levelezcim.Hazszam = xr.ReadElementContentAsString();
                                                    break;
                                                case "ep":
                                                    levelezcim.Epulet = xr.ReadElementContentAsString();
                                                    break;
                                                case "lh":
                                                    levelezcim.Lepcsohaz = xr.ReadElementContentAsString();
                                                    break;
                                                case "em":
                                                    levelezcim.Emelet = xr.ReadElementContentAsString();
                                                    break;
                                                case "aj":
                                                    levelezcim.Ajto = xr.ReadElementContentAsString();
                                                    break;
                                            }
                                        }
                                    }
                                }
                                break;
                            case "bankszam":
                                cegrec.ceg_bankszam = cxml.ReadElementContentAsString();
                                break;
                            case "adoszam":
                                cegrec.ceg_adoszam = cxml.ReadElementContentAsString();
                                break;
                            case "adojel":
                                cegrec.ceg_adojel = cxml.ReadElementContentAsString();
                                break;
                            case "statjel":
                                cegrec.Ceg_StatisztikaiJel = cxml.ReadElementContentAsString();
                                break;
                            case "cegj":
                                cegrec.Ceg_Cegjegyzekszam = cxml.ReadElementContentAsString();
                                break;
                            case "tbtszam":
                                cegrec.Ceg_TBTorzsszam = cxml.ReadElementContentAsString();
                                break;
                            case "megj":
                                cegrec.Ceg_Megjegyzes = cxml.ReadElementContentAsString();
                                break;
                            case "kapcst":
                                // kapcst holds a nested nev subtree plus tel and email. The name
                                // is read with a second-level reader xr2.
                                using (XmlReader xr = cxml.ReadSubtree())
                                {
                                    while (xr.Read())
                                    {
                                        if (xr.NodeType == XmlNodeType.Element)
                                        {
                                            switch (xr.Name)
                                            {
                                                case "nev":
                                                    using (XmlReader xr2 = xr.ReadSubtree())
                                                    {
                                                        while (xr2.Read())
                                                        {
                                                            if (xr2.NodeType == XmlNodeType.Element)
                                                            {
                                                                switch (xr2.Name)
                                                                {
                                                                    case "vnev":
                                                                        cegrec.kapcstart_vezeteknev = xr2.ReadElementContentAsString();
                                                                        break;
                                                                    case "unev1":
                                                                        cegrec.kapcstart_utonev1 = xr2.ReadElementContentAsString();
                                                                        break;
                                                                    case "unev2":
                                                                        cegrec.kapcstart_utonev2 = xr2.ReadElementContentAsString();
                                                                        break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    break;
                                                case "tel":
                                                    cegrec.kapcstart_telefon = xr.ReadElementContentAsString();
                                                    break;
                                                case "email":
                                                    cegrec.kapcstart_email = xr.ReadElementContentAsString();
                                                    break;

                                            }
                                        }
                                    }
                                }
                                break;
                            case "kulf":
                                // kulf holds cegnev and a nested cim subtree that fills kulfcim.
                                using (XmlReader xr = cxml.ReadSubtree())
                                {
                                    while (xr.Read())
                                    {
                                        if (xr.NodeType == XmlNodeType.Element)
                                        {
                                            switch (xr.Name)
                                            {
                                                case "cegnev":
                                                    cegrec.ceg_kulnev = xr.ReadElementContentAsString();
                                                    break;
                                                case "cim":
                                                    using (XmlReader xr2 = xr.ReadSubtree())
                                                    {
                                                        while (xr2.Read())
                                                        {
                                                            if (xr2.NodeType == XmlNodeType.Element)
                                                            {
                                                                switch (xr2.Name)
                                                                {
                                                                    case "orsz":
                                                                        kulfcim.Orszag = xr2.ReadElementContentAsString();
                                                                        break;
                                                                    case "irsz":
                                                                        kulfcim.Irszam = xr2.ReadElementContentAsString();
                                                                        break;
                                                                    case "telep":
                                                                        kulfcim.Telepules = xr2.ReadElementContentAsString();
                                                                        break;
                                                                    case "kter":
                                                                        kulfcim.Kozterulet = xr2.ReadElementContentAsString();
                                                                        break;
                                                                    case "kjel":
                                                                        kulfcim.KozteruletJelleg = xr2.ReadElementContentAsString();
                                                                        break;
                                                                    case "hsz":
                                                                        kulfcim.Hazszam = xr2.ReadElementContentAsString();
                                                                        break;
                                                                    case "ep":
                                                                        kulfcim.Epulet = xr2.ReadElementContentAsString();
                                                                        break;
                                                                    case "lh":
                                                                        kulfcim.Lepcsohaz = xr2.ReadElementContentAsString();
                                                                        break;
                                                                    case "em":
                                                                        kulfcim.Emelet = xr2.ReadElementContentAsString();
                                                                        break;
                                                                    case "aj":
                                                                        kulfcim.Ajto = xr2.ReadElementContentAsString();
                                                                        break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    break;
                                            }
                                        }
                                    }
                                }
                                break;
                            case "bgyak":
                                // The small integer fields below pass through Convert.ToInt16 and
                                // throw outside the Int16 range. The catch block turns that into
                                // an error line.
                                cegrec.ceg_nb = Convert.ToInt16(cxml.ReadElementContentAsInt());
                                break;
                            case "asztip":
                                cegrec.ceg_tipus = Convert.ToInt16(cxml.ReadElementContentAsInt());
                                break;
                            case "adat":
                                cegrec.ceg_alapdat = cxml.ReadElementContentAsDateTime();
                                break;
                            case "tbkif":
                                cegrec.Ceg_tbkifhely = Convert.ToInt16(cxml.ReadElementContentAsInt());
                                break;
                            case "cstkif":
                                cegrec.Ceg_cstkifhely = Convert.ToInt16(cxml.ReadElementContentAsInt());
                                break;
                            case "termsz":
                                cegrec.ceg_termszem = Convert.ToInt16(cxml.ReadElementContentAsInt());
                                break;
                            case "megh":
                                using (XmlReader xr = cxml.ReadSubtree())
                                {
                                    while (xr.Read())
                                    {
                                        if (xr.NodeType == XmlNodeType.Element)
                                        {
                                            switch (xr.Name)
                                            {
                                                case "vnev":
                                                    cegrec.meghat_vezeteknev = xr.ReadElementContentAsString();
                                                    break;
                                                case "unev1":
                                                    cegrec.meghat_utonev1 = xr.ReadElementContentAsString();
                                                    break;
                                                case "unev2":
                                                    cegrec.meghat_utonev2 = xr.ReadElementContentAsString();
                                                    break;
                                            }
                                        }
                                    }
                                }
                                break;
                            case "jogelod":
                                // jogelod holds cegnev, adoszam and a nested cim subtree that
                                // fills jogelodcim.
                                using (XmlReader xr = cxml.ReadSubtree())
                                {
                                    while (xr.Read())
                                    {
                                        if (xr.NodeType == XmlNodeType.Element)
                                        {
                                            switch (xr.Name)
                                            {
                                                case "cegnev":
                                                    cegrec.jogelod_nev = xr.ReadElementContentAsString();
                                                    break;
                                                case "adoszam":
                                                    cegrec.jogelod_adoszam = xr.ReadElementContentAsString();
                                                    break;
                                                case "cim":
                                                    using (XmlReader xr2 = xr.ReadSubtree())
                                                    {
                                                        while (xr2.Read())
                                                        {
                                                            if (xr2.NodeType == XmlNodeType.Element)
                                                            {
                                                                switch (xr2.Name)
                                                                {
                                                                    case "orsz":
                                                                        jogelodcim.Orszag = xr2.ReadElementContentAsString();
                                                                        break;
                                                                    case "irsz":
                                                                        jogelodcim.Irszam = xr2.ReadElementContentAsString();
                                                                        break;
                                                                    case "telep":
                                                                        jogelodcim.Telepules = xr2.ReadElementContentAsString();
                                                                        break;
                                                                    case "kter":
                                                                        jogelodcim.Kozterulet = xr2.ReadElementContentAsString();
                                                                        break;
                                                                    case "kjel":
                                                                        jogelodcim.KozteruletJelleg = xr2.ReadElementContentAsString();
                                                                        break;
                                                                    case "hsz":
                                                                        jogelodcim.Hazszam = xr2.ReadElementContentAsString();
                                                                        break;
                                                                    case "ep":
                                                                        jogelodcim.Epulet = xr2.ReadElementContentAsString();
                                                                        break;
                                                                    case "lh":
                                                                        jogelodcim.Lepcsohaz = xr2.ReadElementContentAsString();
                                                                        break;
                                                                    case "em":
                                                                        jogelodcim.Emelet = xr2.ReadElementContentAsString();
                                                                        break;
                                                                    case "aj":
                                                                        jogelodcim.Ajto = xr2.ReadElementContentAsString();
                                                                        break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    break;
                                            }
                                        }
                                    }
                                }
                                break;
                            case "mkapcs":
                                // mkapcs fills parrec, which is serialised into munkarendkapcs
                                // after the loop.
                                using (XmlReader xr = cxml.ReadSubtree())
                                {
                                    while (xr.Read())
                                    {
                                        if (xr.NodeType == XmlNodeType.Element)
                                        {
                                            switch (xr.Name)
                                            {
                                                case "cegguid":
                                                    parrec.CegGuid = xr.ReadElementContentAsString();
                                                    break;
                                                case "accnev":
                                                    parrec.AccNev = xr.ReadElementContentAsString();
                                                    break;
                                                case "jelszo":
                                                    parrec.Jelszo = xr.ReadElementContentAsString();
                                                    break;
                                                case "idokezel":
                                                    parrec.IdoKezel = Convert.ToInt16(xr.ReadElementContentAsInt());
                                                    break;
                                            }
                                        }
                                    }
                                }
                                break;
                            case "altpar":
                                // altpar fills altpir, which is serialised into cegaltpar after
                                // the loop.
                                using (XmlReader xr = cxml.ReadSubtree())
                                {
                                    while (xr.Read())
                                    {
                                        if (xr.NodeType == XmlNodeType.Element)
                                        {
                                            switch (xr.Name)
                                            {
                                                case "munkszatvesz":
                                                    altpir.MunkaszamAtvesz = Convert.ToInt16(xr.ReadElementContentAsInt());
                                                    break;
                                                case "xmlfelad":
                                                    altpir.CsoportosUtalasXML = Convert.ToInt16(xr.ReadElementContentAsInt());
                                                    break;
                                                case "xmlalkmod":
                                                    altpir.CsoportosUtalasXMLAlkmod = xr.ReadElementContentAsString();
                                                    break;
                                                case "cafeteria":
                                                    altpir.Cafeteria = Convert.ToInt16(xr.ReadElementContentAsInt());
                                                    break;
                                            }
                                        }
                                    }
                                }
                                break;
                            case "adozmod":
                                 // A new Bcegadoz per adozmod element, written at that element's
                                 // end tag.
                                 cegadozrec = new Bcegadoz();
                                 using (XmlReader xr = cxml.ReadSubtree())
                                 {
                                     while (xr.Read())
                                     {
                                         if (xr.NodeType == XmlNodeType.Element)
                                         {
                                             switch (xr.Name)
                                             {
                                                 case "tipus":
                                                     cegadozrec.adoz_tipus = Convert.ToInt16(xr.ReadElementContentAsInt());
                                                     break;
                                                 case "kdat":
                                                     cegadozrec.adoz_tol = xr.ReadElementContentAsDateTime();
                                                     break;
                                             }
                                         }
                                         else if (xr.NodeType == XmlNodeType.EndElement)
                                         {
                                             if (xr.Name == "adozmod")
                                             {
                                                 string adozreverr = string.Empty;
                                                 // A failed write returns at once, so the Bceg row
                                                 // itself is not written in that case.
                                                 if (!dbclient.BcegAdozMuv(cegadozrec, 0, ref adozreverr))
                                                 {
                                                     errorlist.Add("Cég adózás módja: " + adozreverr);
                                                     return;
                                                 }
                                             }
                                         }
                                     }
                                 }
                                break;
                            case "tovabbi":
                                using (XmlReader xr = cxml.ReadSubtree())
                                {
                                    while (xr.Read())
                                    {
                                        if (xr.NodeType == XmlNodeType.Element)
                                        {
                                            switch (xr.Name)
                                            {
                                                case "ta":
                                                    tavrec = new TovabbiAdat();
                                                    tavrec.ValtNev = xr.GetAttribute("nev");
                                                    tavrec.Certek = xr.ReadElementContentAsString();
                                                    tvlist.Add(tavrec);
                                                    break;
                                            }
                                        }
                                    }
                                }
                                // The tovabbi pairs are serialised into ceg_tovabbi when the
                                // section ends.
                                cegrec.ceg_tovabbi = dbclient.TovabbiImportaltAdatXmlbe(tvlist);
                                break;
                        }
                    }
                }

                // Addresses never given in the file are serialised from empty holders, so each of
                // the four fields is still set.
                string cegrecerr = string.Empty;
                cegrec.ceg_telephely = dbclient.CimXmlbe(telephcim);
                cegrec.ceg_levelezesicim = dbclient.CimXmlbe(levelezcim);
                cegrec.jogelod_cim = dbclient.CimXmlbe(jogelodcim);
                cegrec.ceg_kulcim = dbclient.CimXmlbe(kulfcim);
                cegrec.munkarendkapcs = dbclient.MunkarendParameterXmlbe(parrec);
                cegrec.cegaltpar = dbclient.CegAltParameterXmlbe(altpir);
                // The single Bceg write uses operation code 0 with every value gathered from
                // cegadat.
                if (!dbclient.BcegMuv(cegrec, 0, ref cegrecerr))
                {
                    errorlist.Add("Cégadatok: " + cegrecerr);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any exception from parsing or writing becomes an error line, which makes the
                // import roll back.
                errorlist.Add(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Writes one Adotabla per at element, stamped with parev, the year of the enclosing
        /// evespar section, and filled from tip, a, f, sz and ho.
        /// </summary>
        private void AdotablaBeolvas(XmlReader mxml, ref List<String> errorlist,Int16 parev)
        {
            Adotabla atrec = new Adotabla();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "at")
                {
                    atrec = new Adotabla();
                    atrec.ev = parev;
                    using (XmlReader xr = mxml.ReadSubtree())
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                switch (xr.Name)
                                {
                                    case "tip":
                                        atrec.at_tip = Convert.ToInt16(xr.ReadElementContentAsInt());
                                        break;
                                    case "a":
                                        atrec.at_also = xr.ReadElementContentAsDecimal();
                                        break;
                                    case "f":
                                        atrec.at_felso = xr.ReadElementContentAsDecimal();
                                        break;
                                    case "sz":
                                        atrec.at_szazalek = xr.ReadElementContentAsDecimal();
                                        break;
                                    case "ho":
                                        atrec.at_hozossz = xr.ReadElementContentAsDecimal();
                                        break;
                                }
                            }
                            else if (xr.NodeType == XmlNodeType.EndElement)
                            {
                                if (xr.Name == "at")
                                {
                                    string aterr = string.Empty;
                                    if (!dbclient.AdotablaMuv(atrec, 0, ref aterr))
                                    {
                                        errorlist.Add("Adótábla: " + aterr);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Writes one Parameter per par element for year parev from its alk, jc, kepl and limit
        /// children. The first failed write adds an error and ends the section.
        /// </summary>
        private void SzamfejtesParameterBeolvas(XmlReader mxml, ref List<String> errorlist, Int16 parev)
        {

            Parameter parrec = new Parameter();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "par")
                {
                    parrec = new Parameter();
                    parrec.ev = parev;
                    using (XmlReader xr = mxml.ReadSubtree())
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                switch (xr.Name)
                                {
                                    case "alk":
                                        parrec.alk_kar = xr.ReadElementContentAsString();
                                        break;
                                    case "jc":
                                        parrec.jogcimkod = xr.ReadElementContentAsString();
                                        break;
                                    case "kepl":
                                        parrec.par_keplet = xr.ReadElementContentAsString();
                                        break;
                                    case "hminossz":
                                        // The amount limits are decimals in the invariant format,
                                        // while the count limits pass through Convert.ToInt16.
                                        parrec.par_hminosszeg =  xr.ReadElementContentAsDecimal();
                                        break;
                                    case "hmin":
                                        parrec.par_hmin = Convert.ToInt16(xr.ReadElementContentAsInt());
                                        break;
                                    case "hmaxossz":
                                        parrec.par_hmaxosszeg = xr.ReadElementContentAsDecimal();
                                        break;
                                    case "hmax":
                                        parrec.par_hmax = Convert.ToInt16(xr.ReadElementContentAsInt());
                                        break;
                                    case "emaxossz":
                                        parrec.par_emaxosszeg = xr.ReadElementContentAsDecimal();
                                        break;
                                    case "emax":
                                        parrec.par_emax = Convert.ToInt16(xr.ReadElementContentAsInt());
                                        break;
                                }
                            }
                            else if (xr.NodeType == XmlNodeType.EndElement)
                            {
                                if (xr.Name == "par")
                                {
                                    string parerr = string.Empty;
                                    if (!dbclient.ParameterMuv(parrec, 0, ref parerr))
                                    {
                                        errorlist.Add("Jogcím paraméterezés: " + parerr);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Writes one Jogcim per jc element for year parev. Its display and flag children are read
        /// into Int16 fields, and a stil subtree is read into tipfelv.
        /// </summary>
        private void JogcimBeolvas(XmlReader mxml, ref List<String> errorlist, Int16 parev)
        {

            Jogcim parrec = new Jogcim();
            megjeltipus tipfelv = new megjeltipus();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "jc")
                {
                    parrec = new Jogcim();
                    parrec.ev = parev;
                    // jogcim_tizedes and jogcim_logikai are set to 0 for every imported Jogcim and
                    // are not read from the file.
                    parrec.jogcim_tizedes = 0;
                    parrec.jogcim_logikai = 0;
                    // A fresh megjeltipus per jc, so the style of one entry does not carry into
                    // the next.
                    tipfelv = new megjeltipus();
                    using (XmlReader xr = mxml.ReadSubtree())
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                switch (xr.Name)
                                {
                                    case "kod":
                                        parrec.jogcimkod = xr.ReadElementContentAsString();
                                        break;
                                    case "megn":
                                        parrec.jogmegnev = xr.ReadElementContentAsString();
                                        break;
                                    case "sorr":
                                        parrec.jogsorrend = xr.ReadElementContentAsDecimal();
                                        break;
                                    case "szrog":
                                        parrec.jogszamrog = Convert.ToInt16(xr.ReadElementContentAsInt());
                                        break;
                                    case "megj":
                                        parrec.jogmegjegyz = Convert.ToInt16(xr.ReadElementContentAsInt());
                                        break;
                                    case "nyomt":
                                        parrec.jognyomt = Convert.ToInt16(xr.ReadElementContentAsInt());
                                        break;
                                    case "oszl":
                                        parrec.jogoszlop = Convert.ToInt16(xr.ReadElementContentAsInt());
                                        break;
                                    case "ossz":
                                        parrec.jogosszesitendo = Convert.ToInt16(xr.ReadElementContentAsInt());
                                        break;
                                    case "stil":
                                        using (XmlReader xr2 = xr.ReadSubtree())
                                        {
                                            while (xr2.Read())
                                            {
                                                if (xr2.NodeType == XmlNodeType.Element)
                                                {
                                                    switch (xr2.Name)
                                                    {
                                                        case "font":
                                                            tipfelv.FontName = xr2.ReadElementContentAsString();
                                                            break;
                                                        case "fmeret":
                                                            tipfelv.FontSize = Convert.ToInt16(xr2.ReadElementContentAsInt());
                                                            break;
                                                        case "fstilus":
                                                            int fs = Convert.ToInt16(xr2.ReadElementContentAsInt()); 
                                                            // fstilus 0 gives plain text, 1 italic, 2 bold and 3
                                                            // both. Any other value leaves both flags unassigned
                                                            // by this switch.
                                                            switch (fs)
                                                            {
                                                                case 0:
                                                                    tipfelv.FontBold = false;
                                                                    tipfelv.FontItalic = false;
                                                                    break;
                                                                case 1:
                                                                    tipfelv.FontBold = false;
                                                                    tipfelv.FontItalic = true;
                                                                    break;
                                                                case 2:
                                                                    tipfelv.FontBold = true;
                                                                    tipfelv.FontItalic = false;
                                                                    break;
                                                                case 3:
                                                                    tipfelv.FontBold = true;
                                                                    tipfelv.FontItalic = true;
                                                                    break;
                                                            }
                                                            break;
                                                        // fcolor is matched but not stored.
                                                        case "fcolor":
                                                            break;

                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    case "beker":
                                        parrec.jogcim_bekero = Convert.ToInt16(xr.ReadElementContentAsInt());
                                        break;
                                    case "elok":
                                        parrec.jogelokesz = Convert.ToInt16(xr.ReadElementContentAsInt());
                                        break;
                                    case "szful":
                                        parrec.szamfejtful = Convert.ToInt16(xr.ReadElementContentAsInt());
                                        break;
                                    case "tav":
                                        parrec.tavolleti = Convert.ToInt16(xr.ReadElementContentAsInt());
                                        break;
                                    case "jtkod":
                                        // Passing the value through Convert.ToInt16 before storing
                                        // it in an int limits jtkod to the Int16 range; larger
                                        // values throw.
                                        int jtk = Convert.ToInt16(xr.ReadElementContentAsInt());
                                        parrec.jogtip_kod = jtk;
                                        break;
                                    case "knemossz":
                                        parrec.jogkartonnemossz = Convert.ToInt16(xr.ReadElementContentAsInt());
                                        break;
                                }
                            }
                            else if (xr.NodeType == XmlNodeType.EndElement)
                            {
                                if (xr.Name == "jc")
                                {
                                    string parerr = string.Empty;
                                    if (!dbclient.JogcimMuv(parrec, 0, ref parerr))
                                    {
                                        errorlist.Add("Jogcímek: " + parerr);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Writes one Hozjog per hj element for year parev from kod, megn, sorr and megj.
        /// </summary>
        private void HozjogBeolvas(XmlReader mxml, ref List<String> errorlist, Int16 parev)
        {

            Hozjog hozjogrec = new Hozjog();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "hj")
                {
                    hozjogrec = new Hozjog();
                    hozjogrec.ev = parev;
                    using (XmlReader xr = mxml.ReadSubtree())
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                switch (xr.Name)
                                {
                                    case "kod":
                                        hozjogrec.hozjog_kod = xr.ReadElementContentAsString();
                                        break;
                                    case "megn":
                                        hozjogrec.hozjog_megnev = xr.ReadElementContentAsString();
                                        break;
                                    case "sorr":
                                        hozjogrec.hozjog_sorr = xr.ReadElementContentAsDecimal();
                                        break;
                                    case "megj":
                                        hozjogrec.hozjog_megj = xr.ReadElementContentAsString();
                                        break;
                                }
                            }
                            else if (xr.NodeType == XmlNodeType.EndElement)
                            {
                                if (xr.Name == "hj")
                                {
                                    string parerr = string.Empty;
                                    if (!dbclient.HozjogMuv(hozjogrec, 0, ref parerr))
                                    {
                                        errorlist.Add("Hozott jogcímek: " + parerr);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Writes one Csoport per cs element for year parev from kod and megn.
        /// </summary>
        private void CsoportBeolvas(XmlReader mxml, ref List<String> errorlist, Int16 parev)
        {

            Csoport csrec = new Csoport();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "cs")
                {
                    csrec = new Csoport();
                    csrec.ev = parev;
                    using (XmlReader xr = mxml.ReadSubtree())
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                switch (xr.Name)
                                {
                                    case "kod":
                                        csrec.csop_kod = xr.ReadElementContentAsString();
                                        break;
                                    case "megn":
                                        csrec.csop_megnev = xr.ReadElementContentAsString();
                                        break;
                                }
                            }
                            else if (xr.NodeType == XmlNodeType.EndElement)
                            {
                                if (xr.Name == "cs")
                                {
                                    string parerr = string.Empty;
                                    if (!dbclient.CsoportMuv(csrec, 0, ref parerr))
                                    {
                                        errorlist.Add("Csoportok: " + parerr);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Writes each fpt element as one FeladParamTipus for year parev, with its fp children as
        /// FeladParam rows. The codes are newly allocated from the dbclient rather than taken from
        /// the file. The fp rows are written as each one closes, and the type row after them at the
        /// fpt end tag.
        /// </summary>
        private void FeladParamTipusBeolvas(XmlReader mxml, ref List<String> errorlist, Int16 parev)
        {

            FeladParamTipus fptrec = new FeladParamTipus();
            FeladParam fprec = new FeladParam();
            Boolean kalk = false;
            string aram = string.Empty;
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "fpt")
                {
                    fptrec = new FeladParamTipus();
                    fptrec.ev = parev;
                    using (XmlReader xr = mxml.ReadSubtree())
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                switch (xr.Name)
                                {
                                    case "fpttip":
                                        // fpttip 0, 97, 98 and 99 ask UjFeladParamTipusKod for a
                                        // code with the flag true, and any other value with it
                                        // false. The number in the file is never stored itself.
                                        switch (Convert.ToInt32(xr.ReadElementContentAsInt()))
                                        {
                                            case 98:
                                            case 97:
                                            case 99:
                                            case 0:
                                                fptrec.fpt_tip = dbclient.UjFeladParamTipusKod(parev, true);
                                                break;
                                            default:
                                                fptrec.fpt_tip = dbclient.UjFeladParamTipusKod(parev, false);
                                                break;
                                        }
                                        break;
                                    case "megn":
                                        fptrec.fpt_megnev = xr.ReadElementContentAsString();
                                        break;
                                    case "fp":
                                        // kalk and aram are reset for each fp, so the formula
                                        // rewrite below only sees that fp's own alk and a
                                        // children.
                                        kalk = false;
                                        aram = string.Empty;
                                        fprec = new FeladParam();
                                        fprec.ev = parev;
                                        // fpt_tip is copied when fp starts, so fpttip must come
                                        // before the fp children for them to carry the allocated
                                        // code.
                                        fprec.fpt_tip = fptrec.fpt_tip;
                                            using (XmlReader xr2 = xr.ReadSubtree())
                                            {
                                                while (xr2.Read())
                                                {
                                                    if (xr2.NodeType == XmlNodeType.Element)
                                                    {
                                                        switch (xr2.Name)
                                                        {
                                                            case "fpkod":
                                                                fprec.fp_kod = xr2.ReadElementContentAsInt();
                                                                // fpkod values below 10000 are replaced by a newly
                                                                // allocated code: for example, 25 is replaced, while
                                                                // 10025 is kept.
                                                                if(fprec.fp_kod<10000)
                                                                    fprec.fp_kod = dbclient.UjFeladParamKod(parev,fptrec.fpt_tip,true);
                                                                break;
                                                            case "megn":
                                                                fprec.fp_megnev = xr2.ReadElementContentAsString();
                                                                break;
                                                            case "t":
                                                                fprec.fp_T = xr2.ReadElementContentAsString();
                                                                break;
                                                            case "k":
                                                                fprec.fp_K = xr2.ReadElementContentAsString();
                                                                break;
                                                            case "kepl":
                                                                fprec.fp_keplet = xr2.ReadElementContentAsString();
                                                                break;
                                                            case "sorr":
                                                                fprec.fp_sorrend = xr2.ReadElementContentAsDecimal();
                                                                break;
                                                            case "alk":
                                                                // Only alk equal to 1 sets kalk; any other value
                                                                // leaves it false.
                                                                if (xr2.ReadElementContentAsInt() == 1)
                                                                {
                                                                    kalk = true;
                                                                }
                                                                break;
                                                            case "a":
                                                                // Every a child is trimmed and appended without a
                                                                // separator: " X " followed by "Y" gives "XY".
                                                                aram += xr2.ReadElementContentAsString().Trim();
                                                                break;
                                                        }
                                                    }
                                                    else if (xr2.NodeType == XmlNodeType.EndElement)
                                                    {
                                                        if (xr2.Name == "fp")
                                                        {
                                                            // The formula is rewritten only when alk was 1 and
                                                            // some a text was gathered. MindStringCsere is
                                                            // called with "O([" and with "O('" + aram + "';[" as
                                                            // its two arguments.
                                                            if (kalk && !string.IsNullOrWhiteSpace(aram))
                                                            {
                                                                fprec.fp_keplet = fprec.fp_keplet.MindStringCsere("O([", "O('" + aram + "';[");
                                                            }
                                                            string fpverr = string.Empty;
                                                            // Each fp row is written at its own end tag, before
                                                            // the enclosing type row. A failure ends the whole
                                                            // section.
                                                            if (!dbclient.FeladParamMuv(fprec, 0, ref fpverr))
                                                            {
                                                                errorlist.Add("Könyvelés feladás paraméterezés: " + fpverr);
                                                                return;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            break;
                                }
                            }
                            else if (xr.NodeType == XmlNodeType.EndElement)
                            {
                                if (xr.Name == "fpt")
                                {
                                    string parerr = string.Empty;
                                    // The type row is written after all of its fp rows, once fpt
                                    // closes.
                                    if (!dbclient.FeladParamTipusMuv(fptrec, 0, ref parerr))
                                    {
                                        errorlist.Add("Feladás paraméterezés típus: " + parerr);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Writes one CsoportJogcim per csj element for year parev from alk, csop, jc and csncs.
        /// </summary>
        private void CsoportJogcimBeolvas(XmlReader mxml, ref List<String> errorlist, Int16 parev)
        {

            CsoportJogcim csrec = new CsoportJogcim();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "csj")
                {
                    csrec = new CsoportJogcim();
                    csrec.ev = parev;
                    using (XmlReader xr = mxml.ReadSubtree())
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                switch (xr.Name)
                                {
                                    case "alk":
                                        csrec.alk_kar = xr.ReadElementContentAsString();
                                        break;
                                    case "csop":
                                        csrec.csop_kod = xr.ReadElementContentAsString();
                                        break;
                                    case "jc":
                                        csrec.jogcimkod = xr.ReadElementContentAsString();
                                        break;
                                    case "csncs":
                                        csrec.cskent_ncs = Convert.ToInt16(xr.ReadElementContentAsInt());
                                        break;
                                }
                            }
                            else if (xr.NodeType == XmlNodeType.EndElement)
                            {
                                if (xr.Name == "csj")
                                {
                                    string parerr = string.Empty;
                                    if (!dbclient.CsoportJogcimMuv(csrec, 0, ref parerr))
                                    {
                                        errorlist.Add("Jogcím-Csoport összerendelés: " + parerr);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Writes one Alapsz per sz element from the Int16 bounds tol and ig and the day count nap.
        /// </summary>
        private void AlapszBeolvas(XmlReader mxml, ref List<String> errorlist)
        {

            Alapsz alapszrec = new Alapsz();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "sz")
                {
                    alapszrec = new Alapsz();
                    using (XmlReader xr = mxml.ReadSubtree())
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                switch (xr.Name)
                                {
                                    case "tol":
                                        alapszrec.alapsz_tol = Convert.ToInt16(xr.ReadElementContentAsInt());
                                        break;
                                    case "ig":
                                        alapszrec.alapsz_ig = Convert.ToInt16(xr.ReadElementContentAsInt());
                                        break;
                                    case "nap":
                                        alapszrec.alapsz_nap = xr.ReadElementContentAsInt();
                                        break;
                                }
                            }
                            else if (xr.NodeType == XmlNodeType.EndElement)
                            {
                                if (xr.Name == "sz")
                                {
                                    string alapszerr = string.Empty;
                                    if (!dbclient.AlapszMuv(alapszrec, 0, ref alapszerr))
                                    {
                                        errorlist.Add("Alapszabadság napok: " + alapszerr);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Writes one Alkmod per amod element. alk_nincshetiora is always 0, and the remaining
        /// fields come from kar, megn, tol and ig.
        /// </summary>
        private void AlkmodBeolvas(XmlReader mxml, ref List<String> errorlist)
        {

            Alkmod alkmodrec = new Alkmod();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "amod")
                {
                    alkmodrec = new Alkmod();
                    alkmodrec.alk_nincshetiora = 0;
                    using (XmlReader xr = mxml.ReadSubtree())
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                switch (xr.Name)
                                {
                                    case "kar":
                                        alkmodrec.alk_kar = xr.ReadElementContentAsString();
                                        break;
                                    case "megn":
                                        alkmodrec.alk_megnev = xr.ReadElementContentAsString();
                                        break;
                                    case "tol":
                                        alkmodrec.alk_evtol = Convert.ToInt16(xr.ReadElementContentAsInt());
                                        break;
                                    case "ig":
                                        alkmodrec.alk_evig = Convert.ToInt16(xr.ReadElementContentAsInt());
                                        break;
                                }
                            }
                            else if (xr.NodeType == XmlNodeType.EndElement)
                            {
                                if (xr.Name == "amod")
                                {
                                    string alkmoderr = string.Empty;
                                    if (!dbclient.AlkmodMuv(alkmodrec, 0, ref alkmoderr))
                                    {
                                        errorlist.Add("Alkalmazás mód: " + alkmoderr);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Writes one Allamp per ap element from its code, name and flag children.
        /// </summary>
        private void AllampBeolvas(XmlReader mxml, ref List<String> errorlist)
        {

            Allamp allamprec = new Allamp();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "ap")
                {
                    allamprec = new Allamp();
                    using (XmlReader xr = mxml.ReadSubtree())
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                switch (xr.Name)
                                {
                                    case "kod":
                                        allamprec.allamkod = xr.ReadElementContentAsString();
                                        break;
                                    case "kod2":
                                        allamprec.allamkod2 = xr.ReadElementContentAsString();
                                        break;
                                    case "oep":
                                        allamprec.allamkod_oep = xr.ReadElementContentAsString();
                                        break;
                                    case "nev":
                                        allamprec.allamnev = xr.ReadElementContentAsString();
                                        break;
                                    case "szov":
                                        allamprec.allamnev_szov = xr.ReadElementContentAsString();
                                        break;
                                    case "ao":
                                        allamprec.apeh_oep = Convert.ToInt16(xr.ReadElementContentAsInt());
                                        break;
                                }
                            }
                            else if (xr.NodeType == XmlNodeType.EndElement)
                            {
                                if (xr.Name == "ap")
                                {
                                    string allamperr = string.Empty;
                                    if (!dbclient.AllampMuv(allamprec, 0, ref allamperr))
                                    {
                                        errorlist.Add("Állampolgárság: " + allamperr);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Writes one Naptar per nap element of the section. The day comes from the d attribute and
        /// the day type from the element text.
        /// </summary>
        private void NaptarBeolvas(XmlReader mxml, ref List<String> errorlist, Int16 parev)
        {

            Naptar naprec = new Naptar();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "nap")
                {
                    naprec = new Naptar();
                    string napsz = mxml.GetAttribute("d");
                    // Convert.ToDateTime parses the attribute with the current culture, so the
                    // same file can parse differently on machines with different settings. A
                    // missing attribute gives DateTime.MinValue, which never matches parev.
                    naprec.datum = Convert.ToDateTime(napsz);
                    naprec.naptipus = Convert.ToInt16(mxml.ReadElementContentAsInt());
                    string naprecerr = string.Empty;
                    // Days outside parev are read but not written, and no message is added.
                    if (naprec.datum.Year == parev)
                    {
                        if (!dbclient.NaptarMuv(naprec, 0, ref naprecerr))
                        {
                            errorlist.Add("Naptár: " + naprecerr);
                            return;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Gathers every evalt into one list and writes a single EgyebValt row for year parev, with
        /// the list serialised into valtozok. The row is written even when no evalt was found. A
        /// failed write adds an error line, and there is nothing further in the section to stop.
        /// </summary>
        private void EgyebvaltBeolvas(XmlReader mxml, ref List<String> errorlist, Int16 parev)
        {

            EgyebValt evrec = new EgyebValt();
            evrec.ev = parev;
            List<EgyebValtAdat> e = new List<EgyebValtAdat>();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "evalt")
                {
                    // A new EgyebValtAdat per evalt, filled from vnev, vleir and vert.
                    EgyebValtAdat evj = new EgyebValtAdat();
                    using (XmlReader xr = mxml.ReadSubtree())
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                switch (xr.Name)
                                {
                                    case "vnev":
                                        evj.ValtNev = xr.ReadElementContentAsString();
                                        break;
                                    case "vleir":
                                        evj.ValtLeir = xr.ReadElementContentAsString();
                                        break;
                                    case "vert":
                                        // ReadElementContentAsDouble uses the invariant XML
                                        // format, with a dot as the decimal separator.
                                        evj.ValtErtek = xr.ReadElementContentAsDouble();
                                        break;
                                }
                            }
                            else if (xr.NodeType == XmlNodeType.EndElement)
                            {
                               // The entry is added when an end tag is met inside the evalt
                               // subtree. The handled children consume their own end tags, so with
                               // them this is the closing evalt.
                               e.Add(evj);
                            }
                        }
                    }
                }
            }
            evrec.valtozok=dbclient.EgyebvaltParameterXmlbe(e);
            string evrecerr=string.Empty;
            if (!dbclient.EgyebvaltMuv(evrec, 0, ref evrecerr))
            {
                errorlist.Add("Egyéb változók: " + evrecerr);
            }
        }

        /// <summary>
        /// Writes one Alkmin per am element. The code comes from the kod attribute, read before the
        /// content, and the name from the element text.
        /// </summary>
        private void AlkminBeolvas(XmlReader mxml, ref List<String> errorlist)
        {

            Alkmin allrec = new Alkmin();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "am")
                {
                    allrec = new Alkmin();
                    string par = mxml.GetAttribute("kod");
                    allrec.alkmin_kod = par;
                    allrec.alkmin_megnev =  mxml.ReadElementContentAsString();
                    string allrecerr = string.Empty;
                    if (!dbclient.AlkminMuv(allrec, 0, ref allrecerr))
                    {
                        errorlist.Add("Alkalmazás minőség: " + allrecerr);
                        return;
                    }
                }
            }

        }
        /// <summary>
        /// Writes one Berez per b element. Convert.ToInt32 turns a missing kod attribute, a null
        /// string, into 0 instead of throwing.
        /// </summary>
        private void BerezBeolvas(XmlReader mxml, ref List<String> errorlist)
        {

            Berez berrec = new Berez();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "b")
                {
                    berrec = new Berez();
                    string par = mxml.GetAttribute("kod");
                    berrec.berez_kod = Convert.ToInt32(par);
                    berrec.berez_megnev = mxml.ReadElementContentAsString();
                    string berrecerr = string.Empty;
                    if (!dbclient.BerezMuv(berrec, 0, ref berrecerr))
                    {
                        errorlist.Add("Bérezés mód: " + berrecerr);
                        return;
                    }
                }
            }

        }
        /// <summary>
        /// Writes one Bjogvisz per jvisz element, with the code from the kod attribute and the name
        /// from the text.
        /// </summary>
        private void BjogviszBeolvas(XmlReader mxml, ref List<String> errorlist)
        {

            Bjogvisz bjorec = new Bjogvisz();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "jvisz")
                {
                    bjorec = new Bjogvisz();
                    string par = mxml.GetAttribute("kod");
                    bjorec.bjogvisz_kod = par;
                    bjorec.bjogvisz_megnev=mxml.ReadElementContentAsString();
                    string bjorecerr = string.Empty;
                    if (!dbclient.BjogviszMuv(bjorec, 0, ref bjorecerr))
                    {
                        errorlist.Add("Jogviszony: " + bjorecerr);
                        return;
                    }
                }
            }

        }

        /// <summary>
        /// Writes one Cimlet per cim element from ert, megn and dev at the cim end tag.
        /// </summary>
        private void CimletBeolvas(XmlReader mxml, ref List<String> errorlist)
        {

            Cimlet ctrec = new Cimlet();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "cim")
                {
                    ctrec = new Cimlet();
                    using (XmlReader xr = mxml.ReadSubtree())
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                switch (xr.Name)
                                {
                                    case "ert":
                                        ctrec.cim_ertek = xr.ReadElementContentAsDecimal();
                                        break;
                                    case "megn":
                                        ctrec.cim_megnev = xr.ReadElementContentAsString();
                                        break;
                                    case "dev":
                                        ctrec.cim_dev = xr.ReadElementContentAsString();
                                        break;
                                }
                            }
                            else if (xr.NodeType == XmlNodeType.EndElement)
                            {
                                if (xr.Name == "cim")
                                {
                                    string ctrecerr = string.Empty;
                                    if (!dbclient.CimletMuv(ctrec, 0, ref ctrecerr))
                                    {
                                        errorlist.Add("Címlet: " + ctrecerr);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

            }

        }
        /// <summary>
        /// Writes one Feor08 per f08 element, with the code from the k attribute and the name from
        /// the text.
        /// </summary>
        private void FeorBeolvas(XmlReader mxml, ref List<String> errorlist)
        {

            Feor08 feorec = new Feor08();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "f08")
                {
                    feorec = new Feor08();
                    string par = mxml.GetAttribute("k");
                    feorec.feor_kod = par;
                    feorec.feor_megnev=mxml.ReadElementContentAsString();
                    string feorecerr = string.Empty;
                    if (!dbclient.FeorMuv(feorec, 0, ref feorecerr))
                    {
                        errorlist.Add("Feor08: " + feorecerr);
                        return;
                    }
                }
            }

        }
        /// <summary>
        /// Uses the same f08 element name and k attribute as FeorBeolvas; only the record type and
        /// the writer, Feor93Muv, differ.
        /// </summary>
        private void Feor93Beolvas(XmlReader mxml, ref List<String> errorlist)
        {

            Feor feorec = new Feor();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "f08")
                {
                    feorec = new Feor();
                    string par = mxml.GetAttribute("k");
                    feorec.feor_kod = par;
                    feorec.feor_megnev = mxml.ReadElementContentAsString();
                    string feorecerr = string.Empty;
                    if (!dbclient.Feor93Muv(feorec, 0, ref feorecerr))
                    {
                        errorlist.Add("Feor93: " + feorecerr);
                        return;
                    }
                }
            }

        }

        /// <summary>
        /// Writes one Idokod per ik element. nem_letszam is always 0, and the rest comes from kod,
        /// megn, oep and nav.
        /// </summary>
        private void IdokodBeolvas(XmlReader mxml, ref List<String> errorlist)
        {

            Idokod idorec = new Idokod();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "ik")
                {
                    idorec = new Idokod();
                    idorec.nem_letszam = 0;
                    using (XmlReader xr = mxml.ReadSubtree())
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                switch (xr.Name)
                                {
                                    case "kod":
                                        idorec.ido_kod = xr.ReadElementContentAsString();
                                        break;
                                    case "megn":
                                        idorec.ido_megnev = xr.ReadElementContentAsString();
                                        break;
                                    case "oep":
                                        idorec.ido_oep = xr.ReadElementContentAsString();
                                        break;
                                    case "nav":
                                        idorec.ido_nav = xr.ReadElementContentAsString();
                                        break;
                                }
                            }
                            else if (xr.NodeType == XmlNodeType.EndElement)
                            {
                                if (xr.Name == "ik")
                                {
                                    string kidoerr = string.Empty;
                                    if (!dbclient.IdokodMuv(idorec, 0, ref kidoerr))
                                    {
                                        errorlist.Add("KIeső idő kód: " + kidoerr);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Writes one Iskveg per iv element from az and megn.
        /// </summary>
        private void IskvegBeolvas(XmlReader mxml, ref List<String> errorlist)
        {

            Iskveg iscrec = new Iskveg();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "iv")
                {
                    iscrec = new Iskveg();
                    using (XmlReader xr = mxml.ReadSubtree())
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                switch (xr.Name)
                                {
                                    case "az":
                                        iscrec.isk_azon = xr.ReadElementContentAsInt();
                                        break;
                                    case "megn":
                                        iscrec.isk_megnev = xr.ReadElementContentAsString();
                                        break;
                                }
                            }
                            else if (xr.NodeType == XmlNodeType.EndElement)
                            {
                                if (xr.Name == "iv")
                                {
                                    string kilerr = string.Empty;
                                    if (!dbclient.IskvegMuv(iscrec, 0, ref kilerr))
                                    {
                                        errorlist.Add("Iskolai végzettség : " + kilerr);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Writes one Kilep per ki element. A missing kod attribute gives kilep_kod 0, because
        /// Convert.ToInt32 maps a null string to zero.
        /// </summary>
        private void KilepBeolvas(XmlReader mxml, ref List<String> errorlist)
        {

            Kilep kilrec = new Kilep();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "ki")
                {
                    kilrec = new Kilep();
                    string par = mxml.GetAttribute("kod");
                    kilrec.kilep_kod = Convert.ToInt32(par);
                    kilrec.kilep_megnev =  mxml.ReadElementContentAsString();
                    string kilerr = string.Empty;
                    if (!dbclient.KilepMuv(kilrec, 0, ref kilerr))
                    {
                        errorlist.Add("Kilépés mód :" + kilerr);
                        return;
                    }
                }
            }

        }

        /// <summary>
        /// Writes one Korkedv per kork element, with the code from the kod attribute and the name
        /// from the text.
        /// </summary>
        private void KorkedvBeolvas(XmlReader mxml, ref List<String> errorlist)
        {

            Korkedv korrec = new Korkedv();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "kork")
                {
                    korrec = new Korkedv();
                    string par = mxml.GetAttribute("kod");
                    korrec.korkedv_kod = par;
                    korrec.korkedv_megnev = mxml.ReadElementContentAsString();
                    string korrecerr = string.Empty;
                    if (!dbclient.KorkedvMuv(korrec, 0, ref korrecerr))
                    {
                        errorlist.Add(" Korkedvezmény: " + korrecerr);
                        return;
                    }
                }
            }

        }

        /// <summary>
        /// Writes one Kozterj per kj element, holding only the element text as kozter_megnev.
        /// </summary>
        private void KozterjBeolvas(XmlReader mxml, ref List<String> errorlist)
        {

            Kozterj kotrec = new Kozterj();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "kj")
                {
                    kotrec = new Kozterj();
                    kotrec.kozter_megnev = mxml.ReadElementContentAsString();
                    string kotrecerr = string.Empty;
                    if (!dbclient.KozterjMuv(kotrec, 0, ref kotrecerr))
                    {
                        errorlist.Add("Közterület jellege :" + kotrecerr);
                        return;
                    }
                }
            }

        }

        /// <summary>
        /// Writes one Nyelv per ny element, with the identifier from the azon attribute (0 if
        /// missing) and the name from the text.
        /// </summary>
        private void NyelvBeolvas(XmlReader mxml, ref List<String> errorlist)
        {

            Nyelv nyrec = new Nyelv();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "ny")
                {
                    nyrec = new Nyelv();
                    string par = mxml.GetAttribute("azon");
                    nyrec.nyelv_azon = Convert.ToInt32(par);
                    nyrec.nyelv_megnev = mxml.ReadElementContentAsString();
                    string nyrecerr = string.Empty;
                    if (!dbclient.NyelvMuv(nyrec, 0, ref nyrecerr))
                    {
                        errorlist.Add(" Nyelv:" + nyrecerr);
                        return;
                    }
                }
            }

        }
        /// <summary>
        /// Writes one Nyug per nyp element from its text children, plus an address read from a
        /// nested cim subtree and serialised at the nyp end tag.
        /// </summary>
        private void NyugpBeolvas(XmlReader mxml, ref List<String> errorlist)
        {

            Nyug nyprec = new Nyug();
            cimtipus cit = new cimtipus();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "nyp")
                {
                    nyprec = new Nyug();
                    using (XmlReader xr = mxml.ReadSubtree())
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                switch (xr.Name)
                                {
                                    case "hivkod":
                                        // hivkod is converted from text with Convert.ToInt32,
                                        // which throws FormatException for empty or non-numeric
                                        // content.
                                        nyprec.nyug_hivkod = Convert.ToInt32(xr.ReadElementContentAsString());
                                        break;
                                    case "nev":
                                        nyprec.nyug_nev = xr.ReadElementContentAsString();
                                        break;
                                    case "szsz":
                                        nyprec.nyug_szsz = xr.ReadElementContentAsString();
                                        break;
                                    case "elszsz":
                                        nyprec.nyug_onelszsz = xr.ReadElementContentAsString();
                                        break;
                                    case "eskszsz":
                                        nyprec.nyug_keskszsz = xr.ReadElementContentAsString();
                                        break;
                                    case "szktagd":
                                        nyprec.nyug_szktagdij = xr.ReadElementContentAsString();
                                        break;
                                    case "szkonell":
                                        nyprec.nyug_szkonell = xr.ReadElementContentAsString();
                                        break;
                                    case "szkkesk":
                                        nyprec.nyug_szkkesk = xr.ReadElementContentAsString();
                                        break;
                                    case "cim":
                                        using (XmlReader xr2 = xr.ReadSubtree())
                                        {
                                            while (xr2.Read())
                                            {
                                                if (xr2.NodeType == XmlNodeType.Element)
                                                {
                                                    switch (xr2.Name)
                                                    {
                                                        case "orsz":
                                                            cit.Orszag = xr2.ReadElementContentAsString();
                                                            break;
                                                        case "irsz":
                                                            cit.Irszam = xr2.ReadElementContentAsString();
                                                            break;
                                                        case "telep":
                                                            cit.Telepules = xr2.ReadElementContentAsString();
                                                            break;
                                                        case "kter":
                                                            cit.Kozterulet = xr2.ReadElementContentAsString();
                                                            break;
                                                        case "kjel":
                                                            cit.KozteruletJelleg = xr2.ReadElementContentAsString();
                                                            break;
                                                        case "hsz":
                                                            cit.Hazszam = xr2.ReadElementContentAsString();
                                                            break;
                                                        case "ep":
                                                            cit.Epulet = xr2.ReadElementContentAsString();
                                                            break;
                                                        case "lh":
                                                            cit.Lepcsohaz = xr2.ReadElementContentAsString();
                                                            break;
                                                        case "em":
                                                            cit.Emelet = xr2.ReadElementContentAsString();
                                                            break;
                                                        case "aj":
                                                            cit.Ajto = xr2.ReadElementContentAsString();
                                                            break;
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                            else if (xr.NodeType == XmlNodeType.EndElement)
                            {
                                if (xr.Name == "nyp")
                                {
                                    string nyprecerr = string.Empty;
                                    // The address is serialised right before the write, so a nyp
                                    // without cim still gets an address value.
                                    nyprec.nyug_cim = dbclient.CimXmlbe(cit);
                                    if (!dbclient.NyugMuv(nyprec, 0, ref nyprecerr))
                                    {
                                        errorlist.Add(" Nyugdíj pénztár:" + nyprecerr);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

            }

        }
        /// <summary>
        /// Writes one Szabtip per szt element from azon, megn and arfix.
        /// </summary>
        private void SzabtipBeolvas(XmlReader mxml, ref List<String> errorlist)
        {

            Szabtip sztrec = new Szabtip();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "szt")
                {
                    sztrec = new Szabtip();
                    using (XmlReader xr = mxml.ReadSubtree())
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                switch (xr.Name)
                                {
                                    case "azon":
                                        sztrec.szabtip_azon = xr.ReadElementContentAsString();
                                        break;
                                    case "megn":
                                        sztrec.szabtip_megnev = xr.ReadElementContentAsString();
                                        break;
                                    case "arfix":
                                        // arfix is converted from text with Convert.ToInt16, so
                                        // empty text throws FormatException and values above 32767
                                        // throw OverflowException.
                                        sztrec.szabtip_arfix = Convert.ToInt16(xr.ReadElementContentAsString());
                                        break;
                                }
                            }
                            else if (xr.NodeType == XmlNodeType.EndElement)
                            {
                                if (xr.Name == "szt")
                                {
                                    string sztrecerr = string.Empty;
                                    if (!dbclient.SzabtipMuv(sztrec, 0, ref sztrecerr))
                                    {
                                        errorlist.Add(" Szabadság típus:" + sztrecerr);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

            }

        }

        /// <summary>
        /// Writes one Szakk per sz element, with the identifier from the az attribute (0 if
        /// missing) and the name from the text.
        /// </summary>
        private void SzakkBeolvas(XmlReader mxml, ref List<String> errorlist)
        {

            Szakk szkrec = new Szakk();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "sz")
                {
                    szkrec = new Szakk();
                    string par = mxml.GetAttribute("az");
                    szkrec.szakk_azon = Convert.ToInt32(par);
                    szkrec.szakk_megnev = mxml.ReadElementContentAsString();
                    string szkrecerr = string.Empty;
                    if (!dbclient.SzakkMuv(szkrec, 0, ref szkrecerr))
                    {
                        errorlist.Add(" Szakképzettség:" + szkrecerr);
                        return;
                    }
                }
            }

        }
        /// <summary>
        /// Writes one Szakkj08 per sz08 element, with the code from the kod attribute and the name
        /// from the text.
        /// </summary>
        private void SzakmakodBeolvas(XmlReader mxml, ref List<String> errorlist)
        {

            Szakkj08 szmrec = new Szakkj08();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "sz08")
                {
                    szmrec = new Szakkj08();
                    string par = mxml.GetAttribute("kod");
                    szmrec.szakkj_kod = par;
                    szmrec.szakkj_megnev = mxml.ReadElementContentAsString();
                    string szmrecerr = string.Empty;
                    if (!dbclient.SzakmakodMuv(szmrec, 0, ref szmrecerr))
                    {
                        errorlist.Add(" Szakmakód:" + szmrecerr);
                        return;
                    }
                }
            }

        }
        /// <summary>
        /// Writes one Szerztip per szerz element. kod is converted from text with Convert.ToInt32
        /// and throws on empty or non-numeric content.
        /// </summary>
        private void SzerztipBeolvas(XmlReader mxml, ref List<String> errorlist)
        {

            Szerztip sztrec = new Szerztip();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "szerz")
                {
                    sztrec = new Szerztip();
                    using (XmlReader xr = mxml.ReadSubtree())
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                switch (xr.Name)
                                {
                                    case "kod":
                                        sztrec.szerztip_kod = Convert.ToInt32(xr.ReadElementContentAsString());
                                        break;
                                    case "megn":
                                        sztrec.szerztip_megnev = xr.ReadElementContentAsString();
                                        break;
                                    case "szov":
                                        sztrec.szerztip_szov = xr.ReadElementContentAsString();
                                        break;
                                }
                            }
                            else if (xr.NodeType == XmlNodeType.EndElement)
                            {
                                if (xr.Name == "szerz")
                                {
                                    string sztrecerr = string.Empty;
                                    if (!dbclient.SzerztipMuv(sztrec, 0, ref sztrecerr))
                                    {
                                        errorlist.Add(" Szerződés típus:" + sztrecerr);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

            }

        }
        /// <summary>
        /// Writes one Teaor08 per t08 element, with the code from the kod attribute and the name
        /// from the text.
        /// </summary>
        private void TeaorBeolvas(XmlReader mxml, ref List<String> errorlist)
        {

            Teaor08 teorec = new Teaor08();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "t08")
                {
                    teorec = new Teaor08();
                    string par = mxml.GetAttribute("kod");
                    teorec.teaor_kod = par;
                    teorec.teaor_megnev = mxml.ReadElementContentAsString();
                    string teorecerr = string.Empty;
                    if (!dbclient.TeaorMuv(teorec, 0, ref teorecerr))
                    {
                        errorlist.Add(" Teaor:" + teorecerr);
                        return;
                    }
                }
            }

        }
        /// <summary>
        /// Writes one Titulus per tit element. The t attribute becomes titulus and the text
        /// titulus_jelentes.
        /// </summary>
        private void TitulusBeolvas(XmlReader mxml, ref List<String> errorlist)
        {

            Titulus titrec = new Titulus();
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "tit")
                {
                    titrec = new Titulus();
                    string par = mxml.GetAttribute("t");
                    titrec.titulus = par;
                    titrec.titulus_jelentes = mxml.ReadElementContentAsString();
                    string titrecerr = string.Empty;
                    if (!dbclient.TitulusMuv(titrec, 0, ref titrecerr))
                    {
                        errorlist.Add(" Titulus:" + titrecerr);
                        return;
                    }
                }
            }

        }

        /// <summary>
        /// Writes one BPValt per valt element, created inside the loop so each entry starts fresh.
        /// It is written at the valt end tag.
        /// </summary>
        private void BPValtBeolvas(XmlReader mxml, ref List<String> errorlist)
        {
            while (mxml.Read())
            {
                if (mxml.NodeType == XmlNodeType.Element && mxml.Name == "valt")
                {
                    BPValt vtrec = new BPValt();
                    using (XmlReader xr = mxml.ReadSubtree())
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                switch (xr.Name)
                                {
                                    case "vnev":
                                        vtrec.valt_nev = xr.ReadElementContentAsString();
                                        break;
                                    case "dalk":
                                        // The Int16 fields of BPValt are converted from text with
                                        // Convert.ToInt16, which throws FormatException for empty
                                        // or non-numeric text and OverflowException outside the
                                        // Int16 range.
                                        vtrec.valt_dolgalk = Convert.ToInt16(xr.ReadElementContentAsString());
                                        break;
                                    case "megn":
                                        vtrec.valt_megnev = xr.ReadElementContentAsString();
                                        break;
                                    case "megj":
                                        vtrec.valt_megjegyzes = xr.ReadElementContentAsString();
                                        break;
                                    case "tip":
                                        vtrec.valt_tipus = xr.ReadElementContentAsString();
                                        break;
                                    case "hossz":
                                        vtrec.valt_hossz = Convert.ToInt16(xr.ReadElementContentAsString());
                                        break;
                                    case "form":
                                        vtrec.valt_formatum = xr.ReadElementContentAsString();
                                        break;
                                    case "nulla":
                                        vtrec.valt_nulla = Convert.ToInt16(xr.ReadElementContentAsString());
                                        break;
                                    case "evtol":
                                        vtrec.valt_evtol = Convert.ToInt16(xr.ReadElementContentAsString());
                                        break;
                                    case "evig":
                                        vtrec.valt_evig = Convert.ToInt16(xr.ReadElementContentAsString());
                                        break;
                                }
                            }
                            else if (xr.NodeType == XmlNodeType.EndElement)
                            {
                                if (xr.Name == "valt")
                                {
                                    string vtrecerr = string.Empty;
                                    if (!dbclient.BPValtMuv(vtrec, 0, ref vtrecerr))
                                    {
                                        errorlist.Add(" Változók:" + vtrecerr);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Imports the file of lookup tables and per-year evespar sections through the kkdc
        /// connection inside one transaction. Unlike CegBeolvas, no section stops the walk: every
        /// reader only appends error lines, and the decision between commit and rollback is taken
        /// once at the end. Returns false when any error was collected or an exception reached the
        /// catch block.
        /// </summary>
        public Boolean KozosBeolvas(string xmlfilename, ref List<String> hibalista)
        {
            // Set by each evespar and passed to the readers inside it. Sections outside an evespar
            // do not use it.
            Int16 _parev = 0;
            Boolean ered = true;
            List<string> hibalist = new List<string>();
            // A fresh provider for this run, disposed in the finally block, as in CegBeolvas.
            dbclient = new berdataprovider();
            // The readers below call Read() after ReadElementContentAs*, which already stands on the next
            // node, so an export written without whitespace between elements is read indented.
            XmlReader xr = XmlReader.Create(new System.IO.StringReader(System.Xml.Linq.XDocument.Load(xmlfilename, System.Xml.Linq.LoadOptions.PreserveWhitespace).ToString()));
            // Opened before the try, like in CegBeolvas, so a failure to open or to begin the
            // transaction is thrown to the caller.
            dbclient.kkdc.Connection.Open();
            DbTransaction t = dbclient.kkdc.Connection.BeginTransaction();
            try
            {
                ProgressDialog.ProgressDialogResult result =
                    ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Adatok importálása...", (bw) =>
                    {
                        // Walks the whole document. Each handled section is consumed through a
                        // subtree reader, so its children never reach this switch.
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                switch (xr.Name)
                                {
                                    case "evespar":
                                        // XmlConvert.ToInt16 throws on a missing or non-numeric ev
                                        // attribute.
                                        _parev = XmlConvert.ToInt16(xr.GetAttribute("ev"));
                                        // An Idoszak_ber row covering 1 January to 31 December of
                                        // the year is written before the year's sections. For
                                        // example, ev 2020 gives the name "2020" and that span.
                                        Idoszak_ber parrec = new Idoszak_ber();
                                        parrec.idoszak_azonosito = _parev;
                                        parrec.idoszak_nev = _parev.ToString();
                                        parrec.idoszak_kezdete = new DateTime(_parev, 1, 1);
                                        parrec.idoszak_vege = new DateTime(_parev, 12, 31);
                                        string parrecerr = string.Empty;
                                        if (!dbclient.IdoszakMuv(parrec, 0, ref parrecerr))
                                        {
                                            // A failed period write is only recorded; the year's
                                            // sections are still read, and the collected error
                                            // forces the rollback.
                                            hibalist.Add(parrecerr);
                                        }
                                        // evespar's children are consumed by xr2. A name such as
                                        // egyebvalt is therefore handled by the per-year case here
                                        // inside an evespar, and by the top-level case only
                                        // outside one.
                                        using (XmlReader xr2 = xr.ReadSubtree())
                                        {
                                            while (xr2.Read())
                                            {
                                                if (xr2.NodeType == XmlNodeType.Element)
                                                {
                                                    switch (xr2.Name)
                                                    {
                                                        case "parameter":
                                                            ProgressDialog.ProgressDialog.Report(bw, "Számfejtés paraméterek-"+_parev.ToString());
                                                            XmlReader xrsz = xr2.ReadSubtree();
                                                            // Each per-year reader receives _parev, which stamps
                                                            // every record it writes with that year.
                                                            SzamfejtesParameterBeolvas(xrsz, ref hibalist, _parev);
                                                            xrsz.Close();
                                                            break;
                                                        case "adotabla":
                                                            ProgressDialog.ProgressDialog.Report(bw, "Adótábla-" + _parev.ToString());
                                                            XmlReader adotablaxr = xr2.ReadSubtree();
                                                            AdotablaBeolvas(adotablaxr, ref hibalist, _parev);
                                                            adotablaxr.Close();
                                                            break;
                                                        case "apehnyomt":
                                                            // apehnyomt only updates the progress text. Its
                                                            // contents are walked by xr2 and match none of these
                                                            // cases.
                                                            ProgressDialog.ProgressDialog.Report(bw, "ANYK nyomtatványok-" + _parev.ToString());
                                                            break;
                                                        case "csoport":
                                                            ProgressDialog.ProgressDialog.Report(bw, "Jogcím csoportok-" + _parev.ToString());
                                                            XmlReader csoportxr = xr2.ReadSubtree();
                                                            CsoportBeolvas(csoportxr, ref hibalist, _parev);
                                                            csoportxr.Close();
                                                            break;
                                                        case "csoportjogcim":
                                                            ProgressDialog.ProgressDialog.Report(bw, "Jogcím-csoport összerendelés-" + _parev.ToString());
                                                            XmlReader csoportjogcimxr = xr2.ReadSubtree();
                                                            CsoportJogcimBeolvas(csoportjogcimxr, ref hibalist, _parev);
                                                            csoportjogcimxr.Close();
                                                            break;
                                                        case "feladparamtip":
                                                            ProgressDialog.ProgressDialog.Report(bw, "Feladás paraméter típus-" + _parev.ToString());
                                                            XmlReader feladparamtipxr = xr2.ReadSubtree();
                                                            // The feladparamtip reader allocates new codes per
                                                            // year through dbclient, so running the same year
                                                            // twice requests codes again.
                                                            FeladParamTipusBeolvas(feladparamtipxr, ref hibalist, _parev);
                                                            feladparamtipxr.Close();
                                                            break;
                                                        case "hozjog":
                                                            ProgressDialog.ProgressDialog.Report(bw, "Hozott jogcímek-" + _parev.ToString());
                                                            XmlReader hjogxr = xr2.ReadSubtree();
                                                            HozjogBeolvas(hjogxr, ref hibalist, _parev);
                                                            hjogxr.Close();
                                                            break;
                                                        case "jogcim":
                                                            ProgressDialog.ProgressDialog.Report(bw, "Jogcímek-" + _parev.ToString());
                                                            XmlReader jogcimxr = xr2.ReadSubtree();
                                                            JogcimBeolvas(jogcimxr, ref hibalist, _parev);
                                                            jogcimxr.Close();
                                                            break;
                                                        case "naptar":
                                                            ProgressDialog.ProgressDialog.Report(bw, "Törvényes munkaidő naptár-" + _parev.ToString());
                                                            XmlReader napxr = xr2.ReadSubtree();
                                                            // Only naptar days whose year equals _parev are
                                                            // written; NaptarBeolvas drops the others.
                                                            NaptarBeolvas(napxr, ref hibalist, _parev);
                                                            napxr.Close();
                                                            break;
                                                        case "egyebvalt":
                                                            ProgressDialog.ProgressDialog.Report(bw, "Egyéb változók-" + _parev.ToString());
                                                            XmlReader egvaltxr = xr2.ReadSubtree();
                                                            // The per-year egyebvalt writes one EgyebValt row
                                                            // for _parev even if the section holds no evalt.
                                                            EgyebvaltBeolvas(egvaltxr, ref hibalist,_parev);
                                                            egvaltxr.Close();
                                                            break;
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    case "alapsz":
                                        ProgressDialog.ProgressDialog.Report(bw, "Alap szabadság");
                                        // The top-level readers below receive no year and write
                                        // their tables as given in the file.
                                        XmlReader alapszxr = xr.ReadSubtree();
                                        AlapszBeolvas(alapszxr, ref hibalist);
                                        alapszxr.Close();
                                        break;
                                    case "alkmin":
                                        ProgressDialog.ProgressDialog.Report(bw, "Alkalmazás minőség");
                                        XmlReader alkminxr = xr.ReadSubtree();
                                        AlkminBeolvas(alkminxr, ref hibalist);
                                        alkminxr.Close();
                                        break;
                                    case "alkmod":
                                        ProgressDialog.ProgressDialog.Report(bw, "Alkalmazás mód");
                                        XmlReader alkmodxr = xr.ReadSubtree();
                                        AlkmodBeolvas(alkmodxr, ref hibalist);
                                        alkmodxr.Close();
                                        break;
                                    case "allamp":
                                        ProgressDialog.ProgressDialog.Report(bw, "Állampolgárság");
                                        XmlReader allampxr = xr.ReadSubtree();
                                        AllampBeolvas(allampxr, ref hibalist);
                                        allampxr.Close();
                                        break;
                                    case "altpar":
                                        ProgressDialog.ProgressDialog.Report(bw, "Általános paraméterek");
                                        XmlReader altparxr = xr.ReadSubtree();
                                        // Reading the subtree to its end with no action moves xr
                                        // past altpar without importing it. The top-level
                                        // egyebvalt and orszag sections are skipped the same way.
                                        while (altparxr.Read())
                                        {
                                        }
                                        break;
                                    case "berez":
                                        ProgressDialog.ProgressDialog.Report(bw, "Bérezés módok");
                                        XmlReader berezxr = xr.ReadSubtree();
                                        BerezBeolvas(berezxr, ref hibalist);
                                        berezxr.Close();
                                        break;
                                    case "bjogvisz":
                                        ProgressDialog.ProgressDialog.Report(bw, "Biztosítási jogviszony");
                                        XmlReader bjogviszxr = xr.ReadSubtree();
                                        BjogviszBeolvas(bjogviszxr, ref hibalist);
                                        bjogviszxr.Close();
                                        break;
                                    case "cimlet":
                                        ProgressDialog.ProgressDialog.Report(bw, "Címletek");
                                        XmlReader ctxr = xr.ReadSubtree();
                                        CimletBeolvas(ctxr, ref hibalist);
                                        ctxr.Close();
                                        break;
                                    case "egyebvalt":
                                        ProgressDialog.ProgressDialog.Report(bw, "Egyéb változók");
                                        XmlReader egyebvaltxr = xr.ReadSubtree();
                                        while (egyebvaltxr.Read())
                                        {
                                        }
                                        break;
                                    case "feor08":
                                        ProgressDialog.ProgressDialog.Report(bw, "Feor kódok");
                                        XmlReader feorxr = xr.ReadSubtree();
                                        FeorBeolvas(feorxr, ref hibalist);
                                        feorxr.Close();
                                        break;
                                    case "feor":
                                        ProgressDialog.ProgressDialog.Report(bw, "Feor 93 kódok");
                                        XmlReader feor93xr = xr.ReadSubtree();
                                        Feor93Beolvas(feor93xr, ref hibalist);
                                        feor93xr.Close();
                                        break;
                                    case "idokod":
                                        ProgressDialog.ProgressDialog.Report(bw, "Időkódok");
                                        XmlReader idokodxr = xr.ReadSubtree();
                                        IdokodBeolvas(idokodxr, ref hibalist);
                                        idokodxr.Close();
                                        break;
                                    case "iskveg":
                                        ProgressDialog.ProgressDialog.Report(bw, "Iskolai végzettségek");
                                        XmlReader iskvegxr = xr.ReadSubtree();
                                        IskvegBeolvas(iskvegxr, ref hibalist);
                                        iskvegxr.Close();
                                        break;
                                    case "kilep":
                                        ProgressDialog.ProgressDialog.Report(bw, "Kiképés módok");
                                        XmlReader kilepxr = xr.ReadSubtree();
                                        KilepBeolvas(kilepxr, ref hibalist);
                                        kilepxr.Close();
                                        break;
                                    case "korkedv":
                                        ProgressDialog.ProgressDialog.Report(bw, "Korkedvezményes munkakörök");
                                        XmlReader korkedvxr = xr.ReadSubtree();
                                        KorkedvBeolvas(korkedvxr, ref hibalist);
                                        korkedvxr.Close();
                                        break;
                                    case "kozterj":
                                        ProgressDialog.ProgressDialog.Report(bw, "Közterület jellegek");
                                        XmlReader kotxr = xr.ReadSubtree();
                                        KozterjBeolvas(kotxr, ref hibalist);
                                        kotxr.Close();
                                        break;
                                    case "nyelv":
                                        ProgressDialog.ProgressDialog.Report(bw, "Nyelvek");
                                        XmlReader nyelvxr = xr.ReadSubtree();
                                        NyelvBeolvas(nyelvxr, ref hibalist);
                                        nyelvxr.Close();
                                        break;
                                    case "nyugdijp":
                                        ProgressDialog.ProgressDialog.Report(bw, "Nyugdíj pénztárak");
                                        XmlReader nyugpxr = xr.ReadSubtree();
                                        NyugpBeolvas(nyugpxr, ref hibalist);
                                        nyugpxr.Close();
                                        break;
                                    case "orszag":
                                        ProgressDialog.ProgressDialog.Report(bw, "Országok");
                                        XmlReader orszagxr = xr.ReadSubtree();
                                        while (orszagxr.Read())
                                        {
                                        }
                                        break;
                                    case "szabtip":
                                        ProgressDialog.ProgressDialog.Report(bw, "Szabadság típusok");
                                        XmlReader sztipxr = xr.ReadSubtree();
                                        SzabtipBeolvas(sztipxr, ref hibalist);
                                        sztipxr.Close();
                                        break;
                                    case "szakk":
                                        ProgressDialog.ProgressDialog.Report(bw, "Szakképzettségek");
                                        XmlReader szakkxr = xr.ReadSubtree();
                                        SzakkBeolvas(szakkxr, ref hibalist);
                                        szakkxr.Close();
                                        break;
                                    case "szakkj08":
                                        ProgressDialog.ProgressDialog.Report(bw, "Szakmakódok");
                                        XmlReader skjxr = xr.ReadSubtree();
                                        SzakmakodBeolvas(skjxr, ref hibalist);
                                        skjxr.Close();
                                        break;
                                    case "szerztip":
                                        ProgressDialog.ProgressDialog.Report(bw, "Szerződés típusok");
                                        XmlReader stipxr = xr.ReadSubtree();
                                        SzerztipBeolvas(stipxr, ref hibalist);
                                        stipxr.Close();
                                        break;
                                    case "teaor08":
                                        ProgressDialog.ProgressDialog.Report(bw, "Teaor kódok");
                                        XmlReader teaorxr = xr.ReadSubtree();
                                        TeaorBeolvas(teaorxr, ref hibalist);
                                        teaorxr.Close();
                                        break;
                                    case "titulus":
                                        ProgressDialog.ProgressDialog.Report(bw, "Titulusok");
                                        XmlReader titulusxr = xr.ReadSubtree();
                                        TitulusBeolvas(titulusxr, ref hibalist);
                                        titulusxr.Close();
                                        break;
                                    case "bpvalt":
                                        ProgressDialog.ProgressDialog.Report(bw, "Változók");
                                        XmlReader bpvaltxr = xr.ReadSubtree();
                                        BPValtBeolvas(bpvaltxr, ref hibalist);
                                        bpvaltxr.Close();
                                        break;
                                }
                            }

                        }
                    }
                    ,ProgressDialog.ProgressDialogSettings.WithSubLabel);
                // As in CegBeolvas, hibalista now refers to the local list, and any entry in it
                // decides for rollback.
                hibalista = hibalist;
                xr.Close();
                // Any error line from any section, including a failed period write, rolls back the
                // whole file; otherwise everything is committed at once.
                if (t != null)
                {
                    if (hibalista.Count > 0)
                    {
                        t.Rollback();
                        ered = false;
                    }
                    else
                    {
                        t.Commit();
                    }
                }
            }
            catch
            {
                // Any exception reaching this block rolls back and yields false. The exception is
                // discarded, and hibalista may still be the caller's original list.
                if (t != null)
                    t.Rollback();
                ered = false;
            }
            finally
            {
                // The connection is closed only if it is still open, and the provider is disposed
                // in every case.
                if (dbclient.kkdc.Connection.State == ConnectionState.Open)
                    dbclient.kkdc.Connection.Close();
                dbclient.Dispose();
            }

            return ered;
        }
    }
}
