/*
 * Builds an xlsx workbook of per-day time data for a chosen year and month, then saves and opens
 * it or emails it to selected recipients. The constructor loads the company record
 * (m_AltparRecord), the list parameters saved for the current user (m_Par) and the SMTP settings.
 * Popup handlers fill the shared selection state: KijeloltDolgAlkIdk, m_Szervs, and the
 * PotlekJogcimek and Egyebsorok lists of m_AltparRecord. inditbutton_Click checks that state and
 * picks a file path, writes parameters and company record back to the database, then calls
 * FajlLetrehozasImporthoz_Egyszeru, which fills one sheet through CreateDolgList_Egyszeru inside a
 * ProgressDialog. FajlLetrehozasImporthoz with CreateDolgList builds a two-sheet variant whose
 * second sheet compares counted days against balances through cross-sheet formulas.
 */
using Ionic.Zip;
using navonline;
using Spire.Xls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cursors = System.Windows.Input.Cursors;
using Grid = System.Windows.Controls.Grid;

namespace berdotnet
{
    public partial class IdoAdatImportKiir : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Data access object passed to the constructor; every load, save and lookup in the window
        /// goes through it.
        /// </summary>
        private berdataprovider dbclient = null;
        /// <summary>
        /// Editable company record that carries the settings edited here (PotlekJogcimek,
        /// Egyebsorok, SablonId, CimzettIdk, IdoadatKonyvtar, AutomatikusKuldes). inditbutton_Click
        /// writes it back before the workbook is built, so popup edits are stored even if the build
        /// is cancelled afterwards.
        /// </summary>
        private EditableBcegRecord m_AltparRecord;
        private SmptBeallitas smtp;
        private EditableListaParameter m_Par;
        /// <summary>
        /// Key under which list parameters are loaded in the constructor and saved in
        /// inditbutton_Click; both places must use the same value so that the saved settings come
        /// back next time.
        /// </summary>
        private static int m_ListaKod = 1004;
        /// <summary>
        /// Number of binding validation errors currently on the form; Tarolhat is true only while
        /// it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        /// <summary>
        /// Stays null until the first organisational-unit selection; inditbutton_Click and both
        /// file builders treat null as "no unit marked".
        /// </summary>
        private ObservableCollection<MarkableSzervRecord> m_Szervs = null;
        /// <summary>
        /// Employment record ids passed to DolgAlkLevalogatIdoadatimporthoz; dolgalkkijel_Closed
        /// replaces the whole list each time the selection popup closes.
        /// </summary>
        private List<int> KijeloltDolgAlkIdk = new List<int>();
        /// <summary>
        /// Recipients chosen in the last email dialog; the sending loop goes through them in this
        /// order.
        /// </summary>
        private List<EditableEmailCimzettRecord> m_Cimzettek= new List<EditableEmailCimzettRecord>();
        /// <summary>
        /// Full path of the workbook: set in inditbutton_Click, written by the file builders, then
        /// copied, zipped or launched.
        /// </summary>
        private string m_Filenev = string.Empty;
        /// <summary>
        /// Backing field of the bound selection in the Egyebsorok list; the modify and delete
        /// handlers use it to find the row they act on.
        /// </summary>
        private string m_KivalasztottSor;
        /// <summary>
        /// Template whose subject and text are used for every message in the sending loop.
        /// </summary>
        private EditableEmailSablonRecord m_SablonKuldeshez;
        private short m_CimzettTipus;
        /// <summary>
        /// Starts true when the stored PotlekSorokSzama is non-zero; at start time it decides
        /// whether PotlekJogcimek is kept or cleared.
        /// </summary>
        bool m_VanPotleksor = false;

        /// <summary>
        /// Raised by the property setters and by Validation_Error so that WPF bindings refresh.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// InitializeComponent runs first so named controls exist; DataContext is assigned last, so
        /// bindings first read fields that are already loaded.
        /// </summary>
        public IdoAdatImportKiir(berdataprovider DBClient)
        {
            InitializeComponent();
            dbclient = DBClient;

            // When the database has no company row, GetBcegAdat returns null and a fresh record is
            // created from the provider alone; otherwise the existing row is wrapped.
            Bceg rec = dbclient.GetBcegAdat();
            if (rec == null) m_AltparRecord = new EditableBcegRecord(dbclient);
            else m_AltparRecord = new EditableBcegRecord(dbclient, rec);

            
            if(m_AltparRecord.PotlekSorokSzama != 0)
            {
                m_VanPotleksor= true;
            }

            // The defaults of a new ListaParameter are used when the current user has no saved
            // parameters; otherwise the stored XML string in param is turned back into an object.
            ListaParameter par = new ListaParameter();
            Berlistapar berlistaparam = dbclient.GetBerListaParam(m_ListaKod, null, prgvar.Aktuseradat.accnev);
            if (berlistaparam != null)
            {
                par = dbclient.BerListaParamXmlbol(berlistaparam.param);
            }

            // m_Par wraps the parameters under m_ListaKod; its Record is later serialized back to
            // XML on save.
            m_Par = new EditableListaParameter(m_ListaKod, par);

            // SMTP settings are read once per window; inditbutton_Click checks them before any
            // email-mode work.
            smtp = dbclient.SmtpKiolvasKiolvas();
            // Preselects the first extra row so the modify and delete buttons have a target; with
            // no rows the selection is an empty string.
            if(AltparRecord.Egyebsorok.Count > 0)
            {
                KivalasztottSor = AltparRecord.Egyebsorok.First();
            }
            else
            {
                KivalasztottSor = string.Empty;
            }
                this.DataContext = this;
        }

        /// <summary>
        /// Bound list parameters (year, month, filter mode, flags); the setter only raises a change
        /// when a different object is assigned.
        /// </summary>
        public EditableListaParameter Par
        {
            get { return m_Par; }
            set
            {
                if (m_Par == value) return;
                m_Par = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Par"));
            }
        }

        /// <summary>
        /// Bound toggle for surcharge rows; inditbutton_Click reads the backing field to decide
        /// whether PotlekJogcimek is kept.
        /// </summary>
        public bool VanPotleksor
        {
            get { return m_VanPotleksor; }
            set
            {
                if (m_VanPotleksor == value) return;
                m_VanPotleksor = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("VanPotleksor"));
            }
        }

        /// <summary>
        /// Handles the WPF validation error event: Added increments the counter, any other action
        /// decrements it. Example: two invalid fields give 2, fixing one gives 1, so Tarolhat stays
        /// false until both are fixed.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// True only when no validation error is pending; Validation_Error raises the change
        /// notification for this property.
        /// </summary>
        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        /// <summary>
        /// Exposes the shared prgvar.idoszakok list to bindings.
        /// </summary>
        public List<idoszakwidthparams> Idoszakok
        {
            get { return prgvar.idoszakok; }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Lets the user drag the window by pressing the left mouse button anywhere on it.
            this.MouseLeftButtonDown += delegate { DragMove(); };
        }

        /// <summary>
        /// Validates the selection, picks the target path (email dialog or save dialog), stores
        /// parameters and company settings, builds the single-sheet workbook, then sends it by
        /// email or launches it. Every check that fails returns before anything is written.
        /// </summary>
        private void inditbutton_Click(object sender, RoutedEventArgs e)
        {
            // A null DolgAlkSzures counts as 0. Value 1 needs at least one entry in
            // KijeloltDolgAlkIdk.
            if((m_Par.DolgAlkSzures ?? 0) == 1 && KijeloltDolgAlkIdk.Count == 0)
            {
                MessageBox.Show("Nincs egyetlen dolgozó-alkalmazás mód sem kijelölve.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // Value 2 needs at least one unit marked in m_Szervs; a null collection counts as zero
            // marked units.
            if ((m_Par.DolgAlkSzures ?? 0) == 2)
            {
                int k = 0;
                if(m_Szervs != null)
                {
                    k = m_Szervs.Where(sz => sz.SzervKijelolt == true).Count();
                }

                if (k == 0)
                {
                    MessageBox.Show("Nincs egyetlen szervezeti egység sem kijelölve.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
            }


            if(AltparRecord.AutomatikusKuldes == 1)
            {
                // This check runs only when KuldesMod is 0: then server, user name and password
                // must all be non-blank. Example: KuldesMod 0 with an empty Jelszo shows the
                // message and stops. Other KuldesMod values skip the check.
                if(smtp.KuldesMod == 0 && ((string.IsNullOrWhiteSpace(smtp.Kiszolgalo) || string.IsNullOrWhiteSpace(smtp.Felhasznalo)) || string.IsNullOrWhiteSpace(smtp.Jelszo)))
                {
                    MessageBox.Show("Amennyiben emailben szeretné a létrehozott fájlt elküldeni, előbb töltse ki a Paraméterek menüpont alatt az Email küldés beállításait!", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
            }

            // Becomes true only when the email dialog or the save dialog is confirmed; everything
            // after the early return depends on it.
            bool OK = false;

            if(AltparRecord.AutomatikusKuldes == 1)
            {
                // The dialog starts with the previously stored recipients (CimzettIdk)
                // preselected. Sending to employees is turned off for this dialog.
                EmailKuldBeker keres = new EmailKuldBeker(dbclient, false)
                {
                    WindowTitle = "Időadatok küldése emailben",
                    Owner = Window.GetWindow(this),
                    DolgozonakKuldheto = false,
                    KijeloltCimzettek = m_AltparRecord.CimzettIdk
                };

                // The stored SablonId is narrowed to short for the combo. When SablonComboTolt
                // returns false, no dialog is shown, OK stays false and nothing is saved.
                if (keres.SablonComboTolt((short)m_AltparRecord.SablonId))
                {
                    bool? dialogok = keres.ShowDialog();
                    if (dialogok == true)
                    {
                        bool megjelenit = keres.Megjelenit;
                        m_CimzettTipus = keres.KivalTipusSzures;
                        m_SablonKuldeshez = keres.SablonRecord;

                        // The chosen template id is stored in the company record so the next run
                        // preselects it.
                        m_AltparRecord.SablonId = m_SablonKuldeshez.SablonId;
                        // Both lists are cleared before refilling so repeated runs do not pile up
                        // recipients. m_Cimzettek feeds the sending loop and CimzettIdk is stored
                        // for the next run.
                        m_Cimzettek.Clear();
                        m_AltparRecord.CimzettIdk.Clear();
                        foreach (EditableEmailCimzettRecord cim in keres.CimzettekKuldeshez)
                        {
                            m_Cimzettek.Add(cim);
                            m_AltparRecord.CimzettIdk.Add(cim.CimzettId);
                        }

                        // In email mode the path is fixed under prgvar.ListaDirCegIdoadat as
                        // <converted company name>_<Ev>_<Honap>.xlsx. The month is not
                        // zero-padded, so Honap 3 gives "_3.xlsx".
                        m_Filenev = prgvar.ListaDirCegIdoadat + strproc.CegNevToXmlNev(m_AltparRecord.Cegnev) + "_" + Par.Ev.ToString() + "_" + Par.Honap.ToString() + ".xlsx";
                        OK = true;
                    }
                }
            }
            else
            {
                // Save-dialog mode starts from the last folder the user picked (IdoadatKonyvtar),
                // or the default folder when none is stored.
                if(!string.IsNullOrEmpty(m_AltparRecord.IdoadatKonyvtar))
                {
                    m_Filenev = m_AltparRecord.IdoadatKonyvtar;
                }
                else
                {
                    m_Filenev = prgvar.ListaDirCegIdoadat;
                }

                // The file name is appended straight to the folder string, so the folder must end
                // with a backslash.
                m_Filenev = m_Filenev + strproc.CegNevToXmlNev(m_AltparRecord.Cegnev) + "_" + Par.Ev.ToString() + "_" + Par.Honap.ToString() + ".xlsx";
                var dialogOk = new Microsoft.Win32.SaveFileDialog();
                dialogOk.FileName = m_Filenev;
                dialogOk.Filter = "XLSX Fájlok (*.xlsx)|*.xlsx;";
                bool? dialogok = dialogOk.ShowDialog();
                if (dialogok == true)
                {
                    m_Filenev = dialogOk.FileName;
                    OK = true;
                    // The chosen folder is stored with a trailing backslash so the next
                    // concatenation of folder and file name gives a valid path.
                    m_AltparRecord.IdoadatKonyvtar = Path.GetDirectoryName(m_Filenev) + "\\";
                }
            }


            if (!OK)
            {
                return;
            }

            // Parameters are stored as XML under m_ListaKod, an empty listaazon and the current
            // user's accnev. Operation 1 is used when a row already exists and 0 when it does not.
            Berlistapar record = new Berlistapar();
            record.listakod = m_ListaKod;
            record.listaazon = String.Empty;
            record.accnev = prgvar.Aktuseradat.accnev;
            record.param = dbclient.BerListaParamXmlbe(m_Par.Record, record.listakod);
            if (dbclient.BerListaParamExists(record.listakod, record.listaazon, record.accnev))
                dbclient.BerListaParamMuv(record, 1);
            else
                dbclient.BerListaParamMuv(record, 0);

            // With the toggle on, PotlekSorokSzama is set to the number of selected codes. With it
            // off, the count becomes 0 and the code list is emptied, so CreateDolgList writes no
            // surcharge block. This runs before BcegMuv so the stored record matches.
            if (m_VanPotleksor)
            {
                m_AltparRecord.PotlekSorokSzama = (short)m_AltparRecord.PotlekJogcimek.Count();
            }
            else
            {
                m_AltparRecord.PotlekSorokSzama = 0;
                m_AltparRecord.PotlekJogcimek.Clear();
            }

            // The alternative parameters are serialized into the record's cegaltpar field and
            // saved with operation 1. ErrorMess is reused later by the sending loop.
            m_AltparRecord.Record.cegaltpar = dbclient.CegAltParameterXmlbe(m_AltparRecord.CegAltpar);
            string ErrorMess = String.Empty;
            dbclient.BcegMuv(m_AltparRecord.Record, 1, ref ErrorMess);

            // Only the single-sheet builder is used here. A false result (cancelled or failed
            // build) skips both sending and launching.
            if (FajlLetrehozasImporthoz_Egyszeru())
            {
                if (AltparRecord.AutomatikusKuldes == 1)
                {
                    bool rendben = true;
                    // Cancelling this question leaves the saved workbook in place without sending
                    // anything.
                    if (MessageBox.Show("Küldhetem az emailt a listával?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                    {
                        // The company data read here supplies the $cegnev replacement in each
                        // message text.
                        Bceg adatok = dbclient.GetBcegAdatForList();
                        // The sending loop runs inside ProgressDialog.Execute, and each
                        // recipient's name is shown as the sub-label. rendben is captured by the
                        // lambda and checked after the dialog returns.
                        ProgressDialog.ProgressDialogResult result = ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Emailek küldése...", (bw, we) =>
                        {
                            foreach (EditableEmailCimzettRecord cimzett in m_Cimzettek)
                            {
                                ProgressDialog.ProgressDialog.Report(bw, cimzett.CimzettNev);
                                string mentfilenev = m_Filenev;
                                // Each recipient gets a separate copy in
                                // prgvar.ListaDirCegKuldott, named as the base name plus an
                                // HHmmssfff timestamp. Example: base "X_<Ev>_<Honap>" at
                                // 13:45:02.123 gives "X_<Ev>_<Honap>134502123.xlsx".
                                string elkuldendofile = prgvar.ListaDirCegKuldott + Path.GetFileNameWithoutExtension(mentfilenev) + DateTime.Now.ToString("HHmmssfff") + Path.GetExtension(mentfilenev);

                                // When CsatoltFajlKodolt is 1, the attachment is a zip archive
                                // instead of a copy. Its password comes from base64-decoding the
                                // recipient's CimzettKod, so each recipient's archive has its own
                                // password.
                                if (smtp.CsatoltFajlKodolt == 1)
                                {
                                    elkuldendofile = prgvar.ListaDirCegKuldott + Path.GetFileNameWithoutExtension(mentfilenev) + DateTime.Now.ToString("HHmmssfff") + ".zip";

                                    using (ZipFile zip1 = new ZipFile())
                                    {
                                        zip1.Password = strproc.Base64Decode(cimzett.CimzettKod);
                                        ZipEntry entry = zip1.AddFile(mentfilenev, ".");

                                        zip1.Save(elkuldendofile);
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        // A failed copy shows the exception text and leaves the
                                        // loop with break, so the remaining recipients get
                                        // nothing.
                                        File.Copy(mentfilenev, elkuldendofile);
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show("Hiba történt a fájl másolása közben: " + ex.ToString(), "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                        break;
                                    }
                                }

                                
                                // Subject and text come from the chosen template. string.Replace
                                // changes every occurrence of $nev (recipient name) and $cegnev
                                // (company name). Example: "Dear $nev" becomes "Dear " plus
                                // CimzettNev.
                                MailKuldo uzenet = new MailKuldo(smtp, cimzett.CimzettEmail);
                                uzenet.Targy = m_SablonKuldeshez.SablonTargy;
                                string szov = m_SablonKuldeshez.SablonSzoveg;
                                szov = szov.Replace("$nev", cimzett.CimzettNev);
                                szov = szov.Replace("$cegnev", adatok.ceg_nev);

                                uzenet.MailSzoveg = szov;

                                uzenet.CimzettNev = cimzett.CimzettNev;
                                uzenet.FileNev = elkuldendofile;


                                // A successful send adds a log row (user id, recipient, time,
                                // subject) with operation 0. A failed send shows ErrorMess, sets
                                // rendben false and stops the loop at this recipient.
                                if (uzenet.Kuld(ref ErrorMess))
                                {
                                    EmailNaplo rec1 = new EmailNaplo();
                                    rec1.kruserid = prgvar.Aktuseradat.kruserid;
                                    rec1.cimzett_email = cimzett.CimzettEmail;
                                    rec1.kuldes_ido = DateTime.Now;
                                    rec1.cimzett_nev = cimzett.CimzettNev;
                                    rec1.level_targy = uzenet.Targy;
                                    dbclient.EmailNaploMuv(rec1, 0, ref ErrorMess);
                                    
                                }
                                else
                                {
                                    MessageBox.Show(cimzett.CimzettNev + Environment.NewLine + "Hiba történt az email küldés közben :" + Environment.NewLine + ErrorMess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                    rendben = false;
                                    break;
                                }
                            }


                        }, ProgressDialog.ProgressDialogSettings.WithSubLabel);

                        if(rendben)
                        {
                            MessageBox.Show("Az emailek küldése sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);

                        }
                    }
                }
                else
                {
                    // In save-dialog mode the saved path is handed to Process.Start so the
                    // workbook is launched.
                    System.Diagnostics.Process.Start(m_Filenev);
                }
            }
        }

        /// <summary>
        /// Builds the two-sheet workbook ("Idoadatok" and "Szabadsagok") for the same employee
        /// selection and saves it only when CreateDolgList reports success. The wait cursor is set
        /// for the whole build and cleared before returning.
        /// </summary>
        public bool FajlLetrehozasImporthoz()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            bool res = true;

            // Unit ids are collected only in filter mode 2; in other modes an empty list is
            // passed, while KijeloltDolgAlkIdk is always passed.
            List<int> Szervids = new List<int>();
            if((m_Par.DolgAlkSzures ?? 0) == 2)
            {
                if (m_Szervs != null)
                {
                    Szervids = m_Szervs.Where(sz => sz.SzervKijelolt == true).Select(sz => sz.SzervKod).ToList();
                }
            }
           

            List<IdoadatImportSeged> dolgozok = dbclient.DolgAlkLevalogatIdoadatimporthoz(m_Par.Record, KijeloltDolgAlkIdk, Szervids);
            Workbook workbook = new Workbook();
            // Exactly two sheets are created, indexed 0 and 1. Their names matter because formulas
            // written later refer to "Idoadatok!" and "Szabadsagok!" as text.
            workbook.CreateEmptySheets(2);
            Worksheet sheet = workbook.Worksheets[0];
            workbook.DefaultFontName = "Arial";
            workbook.DefaultFontSize = 10;
            sheet.GridLinesVisible = false;
            sheet.Name = "Idoadatok";
            Worksheet szabsheet = workbook.Worksheets[1];
            szabsheet.Name = "Szabadsagok";
            szabsheet.GridLinesVisible = false;
            res = CreateDolgList(sheet, szabsheet, dolgozok);
            if (res)
            {
                // The file is written only after a build that was neither cancelled nor failed, so
                // an interrupted run leaves any earlier file at m_Filenev untouched.
                workbook.SaveToFile(m_Filenev, FileFormat.Version2010);
            }

            Mouse.OverrideCursor = null;
            return res;
        }

        /// <summary>
        /// Single-sheet variant used by inditbutton_Click: it applies the same unit and employment
        /// filters and saves only on success.
        /// </summary>
        public bool FajlLetrehozasImporthoz_Egyszeru()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            bool res = true;

            List<int> Szervids = new List<int>();
            if ((m_Par.DolgAlkSzures ?? 0) == 2)
            {
                if (m_Szervs != null)
                {
                    Szervids = m_Szervs.Where(sz => sz.SzervKijelolt == true).Select(sz => sz.SzervKod).ToList();
                }
            }

            List<IdoadatImportSeged> dolgozok = dbclient.DolgAlkLevalogatIdoadatimporthoz(m_Par.Record, KijeloltDolgAlkIdk, Szervids);
            Workbook workbook = new Workbook();
            workbook.CreateEmptySheets(1);
            Worksheet sheet = workbook.Worksheets[0];
            workbook.DefaultFontName = "Arial";
            workbook.DefaultFontSize = 10;
            sheet.GridLinesVisible = false;
            sheet.Name = "Idoadatok";
            // The workbook version is set to 2010 before filling, matching the format used by
            // SaveToFile.
            workbook.Version = ExcelVersion.Version2010;
            res = CreateDolgList_Egyszeru(sheet, dolgozok);
            if (res)
            {
                workbook.SaveToFile(m_Filenev, FileFormat.Version2010);
            }

            Mouse.OverrideCursor = null;
            return res;
        }


        /// <summary>
        /// Fills one sheet inside a ProgressDialog worker. Rows 5–6 hold day headers and each
        /// employee gets a block of rows starting at row 7, with one blank row between blocks.
        /// Column H onward holds the days, followed by a totals column and a remarks column. Any
        /// exception is stored in hibauzenet and turned into a cancellation, so the caller gets
        /// false and no file is saved.
        /// </summary>
        private bool CreateDolgList_Egyszeru(Worksheet sheet, List<IdoadatImportSeged> dolgozok)
        {
            string hibauzenet = string.Empty;
            ProgressDialog.ProgressDialogResult result = ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Feladás fájlok készítése...", (bw, we) =>
            {
                bool OK;

                // Names of the selected surcharge codes are looked up once per run for the year
                // Par.Ev and shared by all employees.
                List<KodTablaStringClass> PotlekJogcimek = new List<KodTablaStringClass>();
                foreach (string jogkod in m_AltparRecord.PotlekJogcimek)
                {
                    string jogcimnev = dbclient.JogcimNev(Par.Ev, jogkod);
                    PotlekJogcimek.Add(new KodTablaStringClass() { Kod = jogkod, Nev = jogcimnev });
                }

                try
                {
                    #region segédlista feltöltése

                    // AQ1:AQ13 hold the thirteen short codes used as the drop-down source for
                    // day-code cells. The count must stay equal to the "AQ1:AQ13" ranges used in
                    // the day loop.
                    sheet.Range[$"AQ1"].Value2 = "M";
                    sheet.Range[$"AQ2"].Value2 = "P";
                    sheet.Range[$"AQ3"].Value2 = "Szn";
                    sheet.Range[$"AQ4"].Value2 = "Msz";
                    sheet.Range[$"AQ5"].Value2 = "Sz";
                    sheet.Range[$"AQ6"].Value2 = "B";
                    sheet.Range[$"AQ7"].Value2 = "BGy";
                    sheet.Range[$"AQ8"].Value2 = "Ftáv";
                    sheet.Range[$"AQ9"].Value2 = "K";
                    sheet.Range[$"AQ10"].Value2 = "Nemd";
                    sheet.Range[$"AQ11"].Value2 = "E";
                    sheet.Range[$"AQ12"].Value2 = "Kik";
                    sheet.Range[$"AQ13"].Value2 = "HO";
                    // Every cell is locked first; the day-loop cells and the remarks column are
                    // unlocked one by one, so after Protect only those can be edited.
                    sheet.Range.Style.Locked = true;
                    sheet.HideColumn(sheet.Range[$"AQ1"].Column); //KÖKIforrás rejtve

                    #endregion

                    // The company name goes into the merged title cell D2:F2, wrapped and
                    // vertically centred.
                    sheet.Range[$"D2:F2"].Merge();
                    sheet.Range[$"D2"].Value2 = m_AltparRecord.Cegnev;
                    sheet.Range["D2"].Style.Font.FontName = "Arial";
                    sheet.Range["D2"].Style.Font.Size = 15;
                    sheet.Range["D2"].Style.Font.IsBold = true;
                    sheet.Range["D2"].Style.WrapText = true;
                    sheet.Range["D2"].Style.Font.Color = System.Drawing.Color.Black;
                    sheet.Range[$"D2"].VerticalAlignment = VerticalAlignType.Center;

                    sheet.Range[$"D3:F3"].Merge();
                    // The leading apostrophe stores year and month name as text. The month name
                    // comes from prgvar.Honapok; FirstOrDefault yields null for an unknown month,
                    // and the concatenation then keeps only the year and a space.
                    sheet.Range[$"D3"].Value2 = "'" + Par.Ev.ToString() + " " + prgvar.Honapok.Where(h => h.Kod == Par.Honap).Select(h => h.Nev).FirstOrDefault();
                    sheet.Range["D3"].Style.Font.FontName = "Arial";
                    sheet.Range["D3"].Style.Font.Size = 12;
                    sheet.Range["D3"].Style.Font.IsBold = true;
                    sheet.Range["D3"].Style.Font.Color = System.Drawing.Color.Black;

                    #region 2. cella elrejt
                    //hónap szám is
                    sheet.Range[$"B1"].Value2 = Par.Ev;
                    sheet.Range[$"C1"].Value2 = Par.Honap;

                    // Row 1 and column A carry the year (B1), month (C1) and CegAdoszam (A1) and
                    // are then hidden, so these values travel in the file without showing.
                    sheet.Range[$"A1"].Value2 = m_AltparRecord.CegAdoszam;
                    // Fits the height of row 2 across columns 4 to 5 so the wrapped company name
                    // in the merged title shows fully.
                    sheet.AutofitRow(2, 4, 5, false);
                    sheet.HideColumn(sheet.Range["A1"].Column);//DOszam
                    sheet.HideRow(sheet.Range["A1"].Row);//DOszam
                    #endregion

                    #region oszlopok fejlécei

                    // The legend of all thirteen codes spans the merged range H4:AK4 in small
                    // italic text.
                    sheet.Range["H4:AK4"].Merge();
                    sheet.Range["H4"].Value2 = "M:Munkanap / P:Pihenőnap / Szn:Szabadnap / Msz:Munkaszüneti nap / Sz:Szabadság / B: Beteg / BGy: Beteg gyerek / Ftáv:Fizetett távollét / K:Kieső idő / Nemd:Már/még nem dolgozik / E:Egyéb hiányzás / Kik:Kiküldetés / HO:Home Office";
                    sheet.Range["H4"].Style.Font.Size = 8;
                    sheet.Range["H4"].Style.Font.IsItalic = true;

                    Int32 sor = 5;
                    // Day d goes to column d + elsodik: day 1 lands in column 8 (H) and day 31 in
                    // column 38 (AL). The SUM formulas below rely on day 1 being column H.
                    Int16 elsodik = 7;
                    List<Naptar> naptar = dbclient.GetAllNaptar((int)Par.Ev, (int)Par.Honap);
                    foreach (Naptar rec in naptar)
                    {
                        sheet.Range[sor, rec.datum.Day + elsodik].Value2 = rec.datum.Day.ToString();
                        // The DayOfWeek number (Sunday 0 through Saturday 6) is the key for the
                        // short day name in prgvar.RovidNapnevek.
                        int hetnap = Convert.ToInt32(Enum.ToObject(typeof(DayOfWeek), rec.datum.DayOfWeek));
                        sheet.Range[sor + 1, rec.datum.Day + elsodik].Value2 = prgvar.RovidNapnevek.Where(n => n.Kod == hetnap).Select(n => n.Nev).First();

                        sheet.Range[sor, rec.datum.Day + elsodik].Style.HorizontalAlignment = HorizontalAlignType.Center;
                        sheet.Range[sor + 1, rec.datum.Day + elsodik].Style.HorizontalAlignment = HorizontalAlignType.Center;
                        sheet.Range[sor, rec.datum.Day + elsodik].Style.Font.Color = System.Drawing.Color.Black;
                        sheet.Range[sor + 1, rec.datum.Day + elsodik].Style.Font.Color = System.Drawing.Color.Black;
                        // Header cells of work days, rest days and holidays get different fill
                        // colours; other naptipus values keep the default fill.
                        switch (rec.naptipus)
                        {
                            case (short)NaptipusClass.Munkanap:
                                sheet.Range[sor + 1, rec.datum.Day + elsodik].Style.KnownColor = ExcelColors.LightGreen1;
                                sheet.Range[sor, rec.datum.Day + elsodik].Style.KnownColor = ExcelColors.LightGreen1;
                                break;
                            case (short)NaptipusClass.Pihenonap:
                                sheet.Range[sor + 1, rec.datum.Day + elsodik].Style.KnownColor = ExcelColors.Turquoise1;
                                sheet.Range[sor, rec.datum.Day + elsodik].Style.KnownColor = ExcelColors.Turquoise1;
                                break;
                            case (short)NaptipusClass.Unnep:
                                sheet.Range[sor + 1, rec.datum.Day + elsodik].Style.KnownColor = ExcelColors.Red;
                                sheet.Range[sor, rec.datum.Day + elsodik].Style.KnownColor = ExcelColors.Red;
                                break;
                        }
                    }


                    // start and end are the column indexes of day 1 and the last day of the month.
                    // Example for a 30-day month: 8 and 37, which give letters "H" and "AK".
                    int start = 1 + elsodik;
                    int end = DateTime.DaysInMonth((int)Par.Ev, (int)Par.Honap) + elsodik;
                    string oszlopbetu = exceltools.ColumnIndexToColumnLetter(start);
                    string oszlopbetu2 = exceltools.ColumnIndexToColumnLetter(end);

                    // The totals column comes right after the last day; in a 31-day month it is
                    // column 39 (AM).
                    int col1 = end + 1;

                    sheet.Range[sor, col1].Text = "Összesen";
                    sheet.Range[sor, col1].Style.KnownColor = ExcelColors.LightGreen1;
                    sheet.Range[sor, col1].Style.Font.IsBold = true;
                    sheet.Range[sor + 1, col1].Style.KnownColor = ExcelColors.LightGreen1;


                    //megjegyzés rovat
                    int col2 = DateTime.DaysInMonth((int)Par.Ev, (int)Par.Honap) + elsodik + 2;
                    string oszlopbetu3 = exceltools.ColumnIndexToColumnLetter(col2);
                    sheet.Range[sor, col2].Text = "Megjegyzés";
                    sheet.Range[sor, col2].Style.KnownColor = ExcelColors.LightGreen1;
                    sheet.Range[sor, col2].Style.Font.IsBold = true;
                    sheet.Range[sor + 1, col2].Style.KnownColor = ExcelColors.LightGreen1;
                    sheet.SetColumnWidth(col2, 30);
                    #endregion

                    #region adatok felírása
                    // row starts at 6 and v at 0, so the first block begins at row 6 + 0 + 1 = 7.
                    int row =6;
                    int v = 0;
                    sheet.SetColumnWidth(4, 10);
                    sheet.SetColumnWidth(5, 20);
                    foreach (IdoadatImportSeged dol in dolgozok)
                    {
                        // A true result means the user cancelled; returning leaves the worker
                        // lambda before the sheet is complete.
                        if (ProgressDialog.ProgressDialog.ReportWithCancellationCheck(bw, we, dol.DolgNev))
                        {
                            return;
                        }

                        // Each employee starts from the shared selected codes and adds any code
                        // that has non-zero hours in their own schedule and is not selected
                        // already. Example: selected {A} and schedule hours for A and B give rows
                        // A then B.
                        List<KodTablaStringClass> PotlekJogcims = new List<KodTablaStringClass>();
                        foreach (KodTablaStringClass jogc in PotlekJogcimek)
                        {
                            PotlekJogcims.Add(jogc);
                        }
                        List<string> UjPotlekJogcimek = dol.PotlekokBeosztasbol.Where(pp => pp.potlek_ora != 0).Select(pp => pp.jogcimkod).Distinct().ToList();
                        foreach (string jogk in UjPotlekJogcimek)
                        {
                            if (!m_AltparRecord.PotlekJogcimek.Contains(jogk))
                            {
                                string nev = dbclient.JogcimNev(Par.Ev, jogk);
                                PotlekJogcims.Add(new KodTablaStringClass() { Kod = jogk, Nev = nev });
                            }
                        }

                        // The next block starts one row after the previous block's v rows, leaving
                        // a blank row. Example: a block of 5 rows at 7..11 puts the next one at
                        // 13.
                        row = row + v + 1;
                        OK = true;

                        // Row numbers of each section in the current block; a section that is not
                        // written keeps 0.
                        int Rterv = 0;
                        int Rtervora = 0;
                        int Rstenya = 0;
                        int Rsteny = 0;
                        int RpotL = 0;
                        int RegyebSor = 0;

                        sheet.Range["E" + row.ToString()].Style.WrapText = true;
                        sheet.Range["E" + row.ToString()].Style.VerticalAlignment = VerticalAlignType.Top;
                        sheet.Range["D" + row.ToString()].Value2 = "Név:";
                        sheet.Range["E" + row.ToString()].Value2 = dol.DolgNev;
                        sheet.Range["D" + (row + 1).ToString()].Value2 = "Adóazon:";
                        // The apostrophe and the ignored "number stored as text" warning keep the
                        // tax id as text, so leading zeros survive.
                        sheet.Range["E" + (row + 1).ToString()].Value2 = "'" + dol.Adoazon;
                        sheet.Range["E" + (row + 1).ToString()].IgnoreErrorOptions = IgnoreErrorType.NumberStoredAsText;
                        v = 0;

                        // Plan rows are written only when Keretes equals nincs and TervTenyUgyanaz
                        // is false. Every data row has the employee's DaGuid in hidden column B
                        // and a row-type tag such as infido_terv1 in hidden column C.
                        if (dol.Keretes == (int)keretestipus.nincs && !m_AltparRecord.TervTenyUgyanaz)
                        {
                            //terv
                            Rterv = row;
                            sheet.Range["C" + row.ToString()].Value2 = "infido_terv1";
                            sheet.Range["B" + row.ToString()].Value2 = dol.DaGuid;
                            sheet.Range["F" + row.ToString()].Value2 = "Terv";
                            sheet.Range["F" + row.ToString()].Style.HorizontalAlignment = HorizontalAlignType.Right;

                            v = v + 1;
                            Rtervora = row + v;
                            sheet.Range["B" + Rtervora.ToString()].Value2 = dol.DaGuid;
                            sheet.Range["C" + Rtervora.ToString()].Value2 = "infido_terv2";

                            v = v + 1;
                        }



                        //teny
                        Rstenya = row + v;
                        // The "Tény" label is needed only when a plan section sits above it.
                        if (dol.Keretes == (int)keretestipus.nincs && !m_AltparRecord.TervTenyUgyanaz)
                        {
                            sheet.Range["F" + Rstenya.ToString()].Value2 = "Tény";
                            sheet.Range["F" + Rstenya.ToString()].Style.HorizontalAlignment = HorizontalAlignType.Right;
                        }

                        // The tag prefix is "tervteny" when Keretes is nincs and plan equals
                        // actual. It is "teny" both when a separate plan section exists and for
                        // every other Keretes value.
                        string tip = "teny";
                        if (dol.Keretes == (int)keretestipus.nincs && m_AltparRecord.TervTenyUgyanaz)
                        {
                            tip = "tervteny";
                        }

                        sheet.Range["B" + Rstenya.ToString()].Value2 = dol.DaGuid;
                        sheet.Range["C" + Rstenya.ToString()].Value2 = "infido_" + tip + "1";
                        v = v + 1;
                        Rsteny = row + v;
                        
                        sheet.Range["B" + Rsteny.ToString()].Value2 = dol.DaGuid;
                        sheet.Range["C" + Rsteny.ToString()].Value2 = "infido_" + tip + "2";
                        v = v + 1;

                        //pótlékok
                        RpotL = row + v;
                        int ia = 1;
                        foreach (KodTablaStringClass pot in PotlekJogcims)
                        {
                            sheet.Range["F" + (RpotL + ia - 1).ToString()].Value2 = pot.Nev;
                            sheet.Range["F" + (RpotL + ia - 1).ToString()].Style.WrapText = true;
                            sheet.Range["B" + (RpotL + ia - 1).ToString()].Value2 = dol.DaGuid;
                            sheet.Range["C" + (RpotL + ia - 1).ToString()].Value2 = "infpotlek_" + pot.Kod;
                            v = v + 1;
                            ia++;
                        }

                        //egyéb sorok
                        RegyebSor = row + v;
                        ia = 1;
                        foreach (string eg in m_AltparRecord.Egyebsorok)
                        {
                            sheet.Range["F" + (RegyebSor + ia - 1).ToString()].Value2 = eg;
                            sheet.Range["B" + (RegyebSor + ia - 1).ToString()].Value2 = dol.DaGuid;
                            sheet.Range["C" + (RegyebSor + ia - 1).ToString()].Value2 = "infegyeb_" + ia.ToString();
                            v = v + 1;
                            ia++;
                        }


                        Int32 naposzlop = 0;
                        string szstr = string.Empty;
                        // szstr keeps the column letter of the last processed day, so the SUM
                        // formulas after this loop run from H to the last day present in
                        // dol.Idoadatok.
                        foreach (Idoadat nap in dol.Idoadatok)
                        {
                            naposzlop = nap.datum.Day + elsodik;
                            szstr = exceltools.ColumnIndexToColumnLetter(naposzlop);

                            // The plan code cell gets a drop-down from AQ1:AQ13 and shows the
                            // short name of tervfajta; a code with no match in
                            // IdoadatNapTipusokRovid leaves the cell empty.
                            if (dol.Keretes == (int)keretestipus.nincs && !m_AltparRecord.TervTenyUgyanaz)
                            {
                                //terv
                                CellRange cc = sheet.Range[Rterv, naposzlop];
                                cc.DataValidation.AllowType = CellDataType.ListValidation;
                                cc.DataValidation.DataRange = sheet.Range["AQ1:AQ13"];
                                cc.DataValidation.IgnoreBlank = true;
                                cc.Activate();
                                cc.Style.KnownColor = ExcelColors.Turquoise3;
                                cc.Value2 = prgvar.IdoadatNapTipusokRovid.Where(nt => nt.Kod == nap.tervfajta).Select(nt => nt.Nev).FirstOrDefault();
                                cc.Style.HorizontalAlignment = HorizontalAlignType.Center;
                                cc.Style.Locked = false;

                                // Plan hours accept only decimals from 0 to 24; anything else
                                // shows the "Hibás óraszám!" error.
                                cc = sheet.Range[Rtervora, naposzlop];
                                cc.Value = nap.tervora.ToString();
                                cc.DataValidation.CompareOperator = ValidationComparisonOperator.Between;
                                cc.DataValidation.Formula1 = "0";
                                cc.DataValidation.Formula2 = "24";
                                cc.DataValidation.AllowType = CellDataType.Decimal;
                                cc.DataValidation.ErrorMessage = "Hibás óraszám!";
                                cc.DataValidation.ShowError = true;
                                cc.Style.HorizontalAlignment = HorizontalAlignType.Center;
                                cc.Style.Locked = false;
                            }

                            //teny
                            CellRange cc1 = sheet.Range[Rstenya, naposzlop];
                            cc1.DataValidation.AllowType = CellDataType.ListValidation;
                            cc1.DataValidation.DataRange = sheet.Range["AQ1:AQ13"];
                            cc1.DataValidation.IgnoreBlank = true;
                            cc1.Activate();
                            cc1.Style.KnownColor = ExcelColors.Turquoise3;
                            cc1.Value2 = prgvar.IdoadatNapTipusokRovid.Where(nt => nt.Kod == nap.tenyfajta).Select(nt => nt.Nev).FirstOrDefault();
                            cc1.Style.HorizontalAlignment = HorizontalAlignType.Center;
                            cc1.Style.Locked = false;

                            cc1 = sheet.Range[Rsteny, naposzlop];
                            cc1.Value = nap.tenyora.ToString();
                            cc1.DataValidation.CompareOperator = ValidationComparisonOperator.Between;
                            cc1.DataValidation.Formula1 = "0";
                            cc1.DataValidation.Formula2 = "24";
                            cc1.DataValidation.AllowType = CellDataType.Decimal;
                            cc1.DataValidation.ErrorMessage = "Hibás óraszám!";
                            cc1.DataValidation.ShowError = true;
                            cc1.Style.HorizontalAlignment = HorizontalAlignType.Center;
                            cc1.Style.Locked = false;


                            // Each surcharge cell shows that day's hours for that code from the
                            // schedule. A missing entry gives 0 through FirstOrDefault and is
                            // written as a blank, not "0". Example: 2.5 hours is written as "2.5"
                            // and no entry stays empty.
                            if (PotlekJogcims.Count > 0)
                            {
                                ia = 0;
                                foreach (KodTablaStringClass pot in PotlekJogcims)
                                {
                                    cc1 = sheet.Range[RpotL + ia, naposzlop];
                                    decimal potlekora = dol.PotlekokBeosztasbol.Where(pp => pp.datum == nap.datum && pp.jogcimkod == pot.Kod).Select(pp => pp.potlek_ora).FirstOrDefault();
                                    if (potlekora == 0)
                                    {
                                        cc1.Value2 = string.Empty;
                                    }
                                    else
                                    {
                                        cc1.Value = potlekora.ToString();
                                    }
                                    cc1.DataValidation.CompareOperator = ValidationComparisonOperator.Between;
                                    cc1.DataValidation.Formula1 = "0";
                                    cc1.DataValidation.Formula2 = "24";
                                    cc1.DataValidation.AllowType = CellDataType.Decimal;
                                    cc1.DataValidation.ErrorMessage = "Hibás óraszám!";
                                    cc1.DataValidation.ShowError = true;
                                    cc1.Style.HorizontalAlignment = HorizontalAlignType.Center;
                                    cc1.Style.Locked = false;

                                    ia++;
                                }
                            }

                            // Extra-row cells start empty, left aligned and unlocked so the user
                            // can type free text.
                            if (m_AltparRecord.Egyebsorok.Count > 0)
                            {
                                ia = 0;
                                foreach (string eg in m_AltparRecord.Egyebsorok)
                                {
                                    cc1 = sheet.Range[RegyebSor + ia, naposzlop];
                                    cc1.Value2 = string.Empty;
                                    cc1.Style.HorizontalAlignment = HorizontalAlignType.Left;
                                    cc1.Style.Locked = false;

                                    ia++;
                                }
                            }

                            OK = false;
                        }

                        // Colours the label columns D:E and the bold row titles in F across all
                        // rows of the block, from row to row + v - 1.
                        sheet.Range["D" + row.ToString() + ":E" + (row + v - 1).ToString()].Style.KnownColor = ExcelColors.LightGreen1;
                        sheet.Range["F" + row.ToString() + ":F" + (row + v - 1).ToString()].Style.KnownColor = ExcelColors.Green3;
                        sheet.Range["F" + row.ToString() + ":F" + (row + v - 1).ToString()].Style.Font.IsBold = true;

                        // The plan hours total sums H through the last day's column. Conditional
                        // colouring covers the plan code row across the whole month, from
                        // oszlopbetu to oszlopbetu2.
                        if (dol.Keretes == (int)keretestipus.nincs && !m_AltparRecord.TervTenyUgyanaz)
                        {
                            sheet.Range[Rtervora, col1].Value2 = "=SUM(H" + Rtervora.ToString() + ":" + szstr + Rtervora.ToString() + ")";
                            sheet.Range[Rtervora, col1].Style.Font.IsBold = true;

                            string tervTartomany = string.Format("{0}{1}:{2}{3}", oszlopbetu, Rterv, oszlopbetu2, Rterv);
                            CellRange cc2 = sheet.Range[tervTartomany];
                            CellakSzinezese(cc2);
                        }

                        // The actual hours total and the colour rules for the actual code row
                        // follow the same column ranges.
                        sheet.Range[Rsteny, col1].Value2 = "=SUM(H" + Rsteny.ToString() + ":" + szstr + Rsteny.ToString() + ")";
                        sheet.Range[Rsteny, col1].Style.Font.IsBold = true;
                        
                        
                        string tenyTartomany = string.Format("{0}{1}:{2}{3}", oszlopbetu, Rstenya, oszlopbetu2, Rstenya);
                        CellRange cc3 = sheet.Range[tenyTartomany];
                        CellakSzinezese(cc3);

                        // Each surcharge row gets its own SUM in the totals column.
                        if (PotlekJogcims.Count > 0)
                        {
                            for (int ip = 1; ip <= PotlekJogcims.Count; ip++)
                            {
                                int potsor = RpotL + ip - 1;
                                sheet.Range[potsor, col1].Value2 = "=SUM(H" + potsor.ToString() + ":" + szstr + potsor.ToString() + ")";
                                sheet.Range[potsor, col1].Style.Font.IsBold = true;
                            }

                        }

                        // The remarks cells of every row in the block are unlocked and wrapped, so
                        // remarks can be typed after protection.
                        sheet.Range[oszlopbetu3 + row.ToString() + ":" + oszlopbetu3 + (row + v-1).ToString().Trim()].Style.Locked = false;
                        sheet.Range[oszlopbetu3 + row.ToString() + ":" + oszlopbetu3 + (row + v - 1).ToString().Trim()].Style.WrapText = true;
                    }
                    #endregion

                    #region formázások

                    // Columns B, C and G are hidden, so the DaGuid and tag values stay out of
                    // view.
                    sheet.HideColumn(sheet.Range["B1"].Column);//KODIdő
                    sheet.HideColumn(sheet.Range["C1"].Column);//KODIdőForrás

                    sheet.HideColumn(sheet.Range["G1"].Column);//Hiba sor

                    //autofit methods
                    sheet.AutoFitColumn(6);
                    sheet.AutoFitColumn(7);
                    // Freezes the header rows above row 7 and the columns to the left of H, so
                    // names and row titles stay visible while scrolling.
                    sheet.FreezePanes(7, 8);

                    // Protection makes every still-locked cell read-only; only the cells unlocked
                    // above stay editable.
                    sheet.Protect(prgvar.IdoPass, SheetProtectionType.UserInterfaceOnly | SheetProtectionType.All);

                    #endregion
                }
                catch (Exception ex)
                {
                    // The exception message is kept for the final notice, and setting we.Cancel
                    // marks the run as cancelled, which makes the method return false.
                    hibauzenet = ex.Message;
                    we.Cancel = true;
                }
            }, ProgressDialog.ProgressDialogSettings.WithSubLabelAndCancel);

            // A cancelled result shows the notice together with any stored exception text and
            // skips saving.
            if (result.Cancelled)
            {
                MessageBox.Show("Az időadatok exportálása félbeszakadt. " + hibauzenet, "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds thirteen cell-value rules that set the background when the cell equals one of the
        /// codes listed in AQ1:AQ13. The formulas are quoted string literals such as "\"M\"", so
        /// the comparison is text against text. K and HO share the same colour.
        /// </summary>
        private void CellakSzinezese(CellRange cc1)
        {
            ConditionalFormatWrapper con = cc1.ConditionalFormats.AddCondition();
            con.FormatType = ConditionalFormatType.CellValue;
            con.FirstFormula = "\"M\"";
            con.Operator = ComparisonOperatorType.Equal;
            con.BackKnownColor = ExcelColors.LightGreen1;

            ConditionalFormatWrapper con2 = cc1.ConditionalFormats.AddCondition();
            con2.FormatType = ConditionalFormatType.CellValue;
            con2.FirstFormula = "\"P\"";
            con2.Operator = ComparisonOperatorType.Equal;
            con2.BackKnownColor = ExcelColors.Turquoise1;

            ConditionalFormatWrapper con3 = cc1.ConditionalFormats.AddCondition();
            con3.FormatType = ConditionalFormatType.CellValue;
            con3.FirstFormula = "\"Szn\"";
            con3.Operator = ComparisonOperatorType.Equal;
            con3.BackKnownColor = ExcelColors.Green1;

            ConditionalFormatWrapper con4 = cc1.ConditionalFormats.AddCondition();
            con4.FormatType = ConditionalFormatType.CellValue;
            con4.FirstFormula = "\"Msz\"";
            con4.Operator = ComparisonOperatorType.Equal;
            con4.BackKnownColor = ExcelColors.Red;

            ConditionalFormatWrapper con5 = cc1.ConditionalFormats.AddCondition();
            con5.FormatType = ConditionalFormatType.CellValue;
            con5.FirstFormula = "\"Sz\"";
            con5.Operator = ComparisonOperatorType.Equal;
            con5.BackKnownColor = ExcelColors.Yellow3;

            ConditionalFormatWrapper con6 = cc1.ConditionalFormats.AddCondition();
            con6.FormatType = ConditionalFormatType.CellValue;
            con6.FirstFormula = "\"Ftáv\"";
            con6.Operator = ComparisonOperatorType.Equal;
            con6.BackKnownColor = ExcelColors.YellowGreen;

            ConditionalFormatWrapper con7 = cc1.ConditionalFormats.AddCondition();
            con7.FormatType = ConditionalFormatType.CellValue;
            con7.FirstFormula = "\"K\"";
            con7.Operator = ComparisonOperatorType.Equal;
            con7.BackKnownColor = ExcelColors.Violet4;

            ConditionalFormatWrapper con8 = cc1.ConditionalFormats.AddCondition();
            con8.FormatType = ConditionalFormatType.CellValue;
            con8.FirstFormula = "\"Nemd\"";
            con8.Operator = ComparisonOperatorType.Equal;
            con8.BackKnownColor = ExcelColors.Pink3;

            ConditionalFormatWrapper con9 = cc1.ConditionalFormats.AddCondition();
            con9.FormatType = ConditionalFormatType.CellValue;
            con9.FirstFormula = "\"E\"";
            con9.Operator = ComparisonOperatorType.Equal;
            con9.BackKnownColor = ExcelColors.Pink2;

            ConditionalFormatWrapper con10 = cc1.ConditionalFormats.AddCondition();
            con10.FormatType = ConditionalFormatType.CellValue;
            con10.FirstFormula = "\"Kik\"";
            con10.Operator = ComparisonOperatorType.Equal;
            con10.BackKnownColor = ExcelColors.LightBlue;

            ConditionalFormatWrapper con11 = cc1.ConditionalFormats.AddCondition();
            con11.FormatType = ConditionalFormatType.CellValue;
            con11.FirstFormula = "\"HO\"";
            con11.Operator = ComparisonOperatorType.Equal;
            con11.BackKnownColor = ExcelColors.Violet4;

            ConditionalFormatWrapper con12 = cc1.ConditionalFormats.AddCondition();
            con12.FormatType = ConditionalFormatType.CellValue;
            con12.FirstFormula = "\"B\"";
            con12.Operator = ComparisonOperatorType.Equal;
            con12.BackKnownColor = ExcelColors.Gold2;

            ConditionalFormatWrapper con13 = cc1.ConditionalFormats.AddCondition();
            con13.FormatType = ConditionalFormatType.CellValue;
            con13.FirstFormula = "\"BGy\"";
            con13.Operator = ComparisonOperatorType.Equal;
            con13.BackKnownColor = ExcelColors.Gray40PercentColorIndex;
        }

        /// <summary>
        /// Fills the two-sheet workbook. It writes hidden lookup lists, a larger row block per
        /// employee with red "!" check formulas in column G, and a Szabadsagok sheet with two rows
        /// per employee. In those rows, the balance per type is compared with COUNTIF formulas over
        /// the Idoadatok sheet. Cancelling from the progress dialog returns false.
        /// </summary>
        private bool CreateDolgList(Worksheet sheet, Worksheet szabsheet, List<IdoadatImportSeged> dolgozok)
        {
            ProgressDialog.ProgressDialogResult result = ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Feladás fájlok készítése...", (bw, we) =>
            {
                #region listák feltöltése
                #region segedlistak

                // Only eight codes are listed here, so the day-code drop-downs below use AQ1:AQ8.
                sheet.Range[$"AQ1"].Value2 = "M";
                sheet.Range[$"AQ2"].Value2 = "P";
                sheet.Range[$"AQ3"].Value2 = "Szn";
                sheet.Range[$"AQ4"].Value2 = "Msz";
                sheet.Range[$"AQ5"].Value2 = "Sz";
                sheet.Range[$"AQ6"].Value2 = "Ftáv";
                sheet.Range[$"AQ7"].Value2 = "K";
                sheet.Range[$"AQ8"].Value2 = "Nemd";
                sheet.Range.Style.Locked = true;
                // Both sheets are fully locked first; only the input cells unlocked below stay
                // editable after protection.
                szabsheet.Range.Style.Locked = true;

                sheet.HideColumn(sheet.Range[$"AQ1"].Column); //KÖKIforrás rejtve

                // Leave types fill the header row of Szabadsagok from column D (szaboszlop 4), one
                // column per type in the order returned.
                List<Szabtip> szabtipok = dbclient.GetAllSzabtip();
                int i = 1;
                int szabtipUtolsoSor = 0;
                string szabtipSzoveg = string.Empty;
                int szaboszlop = 4;

                sheet.Range[$"D2:F2"].Merge();
                sheet.Range[$"D2"].Value2 = m_AltparRecord.Cegnev;
                sheet.Range["D2"].Style.Font.FontName = "Arial";
                sheet.Range["D2"].Style.Font.Size = 15;
                sheet.Range["D2"].Style.Font.IsBold = true;
                sheet.Range["D2"].Style.WrapText = true;
                sheet.Range["D2"].Style.Font.Color = System.Drawing.Color.Black;
                sheet.Range[$"D2"].VerticalAlignment = VerticalAlignType.Center;


                sheet.Range[$"D3:F3"].Merge();
                sheet.Range[$"D3"].Value2 = Par.Ev.ToString() + " " + prgvar.Honapok.Where(h => h.Kod == Par.Honap).Select(h => h.Nev).FirstOrDefault();
                sheet.Range["D3"].Style.Font.FontName = "Arial";
                sheet.Range["D3"].Style.Font.Size = 12;
                sheet.Range["D3"].Style.Font.IsBold = true;
                sheet.Range["D3"].Style.Font.Color = System.Drawing.Color.Black;


                #region 2. cella elrejt
                //hónap szám is
                sheet.Range[$"B1"].Value2 = Par.Ev;
                sheet.Range[$"C1"].Value2 = Par.Honap;

                sheet.Range[$"A1"].Value2 = m_AltparRecord.CegAdoszam;
                sheet.AutofitRow(2, 4, 5, false);
                sheet.HideColumn(sheet.Range["A1"].Column);//DOszam
                sheet.HideRow(sheet.Range["A1"].Row);//DOszam


                #endregion
                #region szabtipok
                foreach (Szabtip szrec in szabtipok)
                {
                    // Leave types fill AR/AS from row 1 down. szabtipUtolsoSor ends as the last filled row
                    // and bounds the AR validation list. With zero types it stays 0.
                    sheet.Range["AR" + i.ToString()].Value2 = szrec.szabtip_azon;
                    sheet.Range["AS" + i.ToString()].Value2 = szrec.szabtip_megnev;

                    // The "00" format shows a code such as 1 as "01", matching the same format on
                    // the input cells.
                    sheet.Range["AR" + i.ToString()].NumberFormat = "00";
                    // Collects one "<code> <name>" line per type; the text becomes the cell
                    // comment on the "Szab.típ." row titles.
                    szabtipSzoveg = szabtipSzoveg + szrec.szabtip_azon + " " + szrec.szabtip_megnev + "\n";
                    szabtipUtolsoSor = i;
                    i++;

                    // Code and name are placed on two lines of one header cell on the Szabadsagok
                    // sheet.
                    szabsheet.Range[1, szaboszlop].Value2 = szrec.szabtip_azon + "\n" + szrec.szabtip_megnev;
                    szabsheet.Range[1, szaboszlop].HorizontalAlignment = HorizontalAlignType.Center;
                    szabsheet.Range[1, szaboszlop].VerticalAlignment = VerticalAlignType.Center;
                    szabsheet.Range[1, szaboszlop].Style.Font.IsBold = true;
                    szabsheet.Range[1, szaboszlop].Style.WrapText = true;
                    szabsheet.Range[1, szaboszlop].Style.KnownColor = ExcelColors.LightGreen1;
                    szaboszlop++;
                }

                szabsheet.AutoFitRow(1);


                sheet.HideColumn(sheet.Range["AR1"].Column);//Szabtip forrás rejtve
                sheet.HideColumn(sheet.Range["AS1"].Column);//Szabtip megnev rejtve
                #endregion

                #region idotartalomtipok
                // Time-content codes fill AT/AU from row 1. idokodUtolsoSor ends as the last row and
                // bounds the validation list.
                int idokodUtolsoSor = 0;
                List<Idokod> idotartalomtipok = dbclient.GetAllIdokod();
                i = 1;
                string idokodSzoveg = string.Empty;
                foreach (Idokod szrec in idotartalomtipok)
                {
                    sheet.Range["AT" + i.ToString()].Value2 = szrec.ido_kod;
                    sheet.Range["AT" + i.ToString()].NumberFormat = "00";
                    sheet.Range["AU" + i.ToString()].Text = szrec.ido_megnev;
                    idokodSzoveg = idokodSzoveg + szrec.ido_kod + " " + szrec.ido_megnev + "\n";
                    idokodUtolsoSor = i;
                    i++;
                }

                sheet.HideColumn(sheet.Range["AT1"].Column);//Idotip forrás rejtve
                sheet.HideColumn(sheet.Range["AU1"].Column);//Idotip megnev rejtve
                #endregion

                // Column A of Szabadsagok holds each employee's DaGuid and is hidden.
                szabsheet.HideColumn(szabsheet.Range["A1"].Column);


                #region Jogcímek
                // Surcharge codes of the year fill AV/AW. jogcimUtolsoSor bounds the surcharge code
                // drop-down, with the "0000" format keeping four digits.
                int jogcimUtolsoSor = 0;
                List<Jogcim> jogcimtipok = dbclient.GetAllJogcim((int)Par.Ev, (short)JogcimTamogatasTipus.Potlek);
                i = 1;
                string jogcimSzoveg = string.Empty;
                foreach (Jogcim szrec in jogcimtipok)
                {
                    sheet.Range["AV" + i.ToString()].Value2 = szrec.jogcimkod;
                    sheet.Range["AV" + i.ToString()].NumberFormat = "0000";
                    sheet.Range["AW" + i.ToString()].Text = szrec.jogmegnev;
                    jogcimSzoveg = jogcimSzoveg + szrec.jogcimkod + " " + szrec.jogmegnev + "\n";
                    jogcimUtolsoSor = i;
                    i++;
                }

                sheet.HideColumn(sheet.Range["AV1"].Column);//Jogcím kód rejtve
                sheet.HideColumn(sheet.Range["AW1"].Column);//Jogcím név rejtve
                #endregion

                #region fizetettavoltmeletek
                // Paid-absence types fill AX/AY. fiztavUtolsoSor bounds their drop-down.
                int fiztavUtolsoSor = 0;
                List<FiztavTip> fiztavtipok = dbclient.GetAllFiztavTip();
                i = 1;
                string fiztavSzoveg = string.Empty;
                foreach (FiztavTip szrec in fiztavtipok)
                {
                    sheet.Range["AX" + i.ToString()].Value2 = szrec.fiztav_azon;
                    sheet.Range["AX" + i.ToString()].NumberFormat = "00";
                    sheet.Range["AY" + i.ToString()].Text = szrec.fiztav_megnev;
                    fiztavSzoveg = fiztavSzoveg + szrec.fiztav_azon + " " + szrec.fiztav_megnev + "\n";
                    fiztavUtolsoSor = i;
                    i++;
                }

                sheet.HideColumn(sheet.Range["AX1"].Column);//fizetettavolm kód rejtve
                sheet.HideColumn(sheet.Range["AY1"].Column);//fizetettavolm név rejtve
                #endregion
                #endregion
                #endregion

                #region oszlopok fejlécei

                // The legend spans the merged range H4:T4 and lists the eight codes of this
                // variant.
                sheet.Range["H4:T4"].Merge();
                sheet.Range["H4"].Value2 = "M:Munkanap / P:Pihenőnap / Szn:Szabadnap / Msz:Munkaszüneti nap / Sz:Szabadság / Ftáv:Fizetett távollét / K:Kieső idő / Nemd:Már/még nem dolgozik";
                sheet.Range["H4"].Style.Font.Size = 8;
                sheet.Range["H4"].Style.Font.IsItalic = true;

                Int32 sor = 5;
                Int16 elsodik = 7;
                // ok is true only before the first day of each employee, so the first condition
                // pair in each check formula gets no leading comma. Example: day 1 appends
                // "AND(...),AND(...)" and day 2 appends ",AND(...),AND(...)".
                bool ok = false;
                List<Naptar> naptar = dbclient.GetAllNaptar((int)Par.Ev, (int)Par.Honap);
                foreach (Naptar rec in naptar)
                {
                    sheet.Range[sor, rec.datum.Day + elsodik].Value2 = rec.datum.Day.ToString();
                    int hetnap = Convert.ToInt32(Enum.ToObject(typeof(DayOfWeek), rec.datum.DayOfWeek));
                    sheet.Range[sor + 1, rec.datum.Day + elsodik].Value2 = prgvar.RovidNapnevek.Where(n => n.Kod == hetnap).Select(n => n.Nev).First();
                    // All day headers share one fill; the day type shows as black, blue or red
                    // font instead.
                    sheet.Range[sor + 1, rec.datum.Day + elsodik].Style.KnownColor = ExcelColors.LightGreen1;
                    sheet.Range[sor, rec.datum.Day + elsodik].Style.KnownColor = ExcelColors.LightGreen1;

                    sheet.Range[sor, rec.datum.Day + elsodik].Style.HorizontalAlignment = HorizontalAlignType.Center;
                    sheet.Range[sor + 1, rec.datum.Day + elsodik].Style.HorizontalAlignment = HorizontalAlignType.Center;

                    switch (rec.naptipus)
                    {
                        case (short)NaptipusClass.Munkanap:
                            sheet.Range[sor, rec.datum.Day + elsodik].Style.Font.Color = System.Drawing.Color.Black;
                            sheet.Range[sor + 1, rec.datum.Day + elsodik].Style.Font.Color = System.Drawing.Color.Black;

                            break;
                        case (short)NaptipusClass.Pihenonap:
                            sheet.Range[sor, rec.datum.Day + elsodik].Style.Font.Color = System.Drawing.Color.Blue;
                            sheet.Range[sor + 1, rec.datum.Day + elsodik].Style.Font.Color = System.Drawing.Color.Blue;
                            break;
                        case (short)NaptipusClass.Unnep:
                            sheet.Range[sor, rec.datum.Day + elsodik].Style.Font.Color = System.Drawing.Color.Red;
                            sheet.Range[sor + 1, rec.datum.Day + elsodik].Style.Font.Color = System.Drawing.Color.Red;

                            break;
                    }
                }

                // The totals column follows the last day of the month, for example 38 for a 30-day
                // month.
                int col1 = DateTime.DaysInMonth((int)Par.Ev, (int)Par.Honap) + elsodik + 1;

                sheet.Range[sor, col1].Text = "Összesen";
                sheet.Range[sor, col1].Style.KnownColor = ExcelColors.LightGreen1;
                sheet.Range[sor, col1].Style.Font.IsBold = true;
                sheet.Range[sor + 1, col1].Style.KnownColor = ExcelColors.LightGreen1;
                #endregion


                #region adatok felírása
                int row = 6;
                int v = 0;
                sheet.SetColumnWidth(4, 10);
                sheet.SetColumnWidth(5, 20);
                int k = 4;
                string szabOszlopBetu = exceltools.ColumnIndexToColumnLetter(k);
                // Szabadsagok rows start at 2, under the header row, and advance by 2 for each
                // employee.
                int szabsor = 2;
                // Letters of the first and last day columns; the COUNTIF formulas on Szabadsagok
                // cover this full span.
                string oszlopbetu1 = exceltools.ColumnIndexToColumnLetter(elsodik + 1);
                string oszlopbetu2 = exceltools.ColumnIndexToColumnLetter(elsodik + DateTime.DaysInMonth((int)Par.Ev, (int)Par.Honap));
                foreach (IdoadatImportSeged dol in dolgozok)
                {                    
                    if (ProgressDialog.ProgressDialog.ReportWithCancellationCheck(bw, we, dol.DolgNev))
                    {
                        return;
                    }

                    row = row + v + 1;
                    ok = true;
                    // Each check formula starts as "=IF(OR(" and collects condition pairs day by
                    // day. It is closed after the day loop with "),\"!\",\"\")", so any true pair
                    // shows "!".
                    string tervSzabKeplet = "=IF(OR(";
                    string tervKiesKeplet = "=IF(OR(";
                    string tervFiztavKeplet = "=IF(OR(";
                    string tenySzabKeplet = "=IF(OR(";
                    string tenyKiesKeplet = "=IF(OR(";
                    string tenyFiztavKeplet = "=IF(OR(";
                    string cellert = string.Empty;
                    string cellert1 = string.Empty;
                    // One formula pair per surcharge row. pstr1 grows by one nested IF per day and
                    // pstr2 by one closing bracket. Example for two days:
                    // =IF(COUNTBLANK(H20:H22)=1,"!",IF(COUNTBLANK(I20:I22)=1,"!","")).
                    string[] pstr1 = new string[m_AltparRecord.PotlekSorokSzama];
                    string[] pstr2 = new string[m_AltparRecord.PotlekSorokSzama];

                    int Rterv = 0;
                    int Rtervora = 0;
                    int Rtervszab = 0;
                    int Rtervkies = 0;
                    int Rspei = 0;
                    int Rstenya = 0;
                    int Rsteny = 0;
                    int Rscio = 0;
                    int Rstenykies = 0;
                    int Rstencio = 0;
                    int RpotL = 0;
                    int RegyebSor = 0;

                    // The name cell merges two rows. Tax id, employment mode and entry date go to
                    // the next three rows, so every block needs at least five rows; the five
                    // actual rows always provide them.
                    sheet.Range["E" + row.ToString() + ":E" + (row+1).ToString()].Merge();
                    sheet.Range["E" + row.ToString()].Style.WrapText = true;
                    sheet.Range["E" + row.ToString()].Style.VerticalAlignment = VerticalAlignType.Top;
                    sheet.Range["D" + row.ToString()].Value2 = "Név:";
                    sheet.Range["E" + row.ToString()].Value2 = dol.DolgNev;
                    sheet.Range["D" + (row + 2).ToString()].Value2 = "Adóazon:";
                    sheet.Range["E" + (row + 2).ToString()].Value2 = "'" + dol.Adoazon;
                    sheet.Range["E" + (row + 2).ToString()].IgnoreErrorOptions = IgnoreErrorType.NumberStoredAsText;
                    sheet.Range["D" + (row + 3).ToString()].Value2 = "Alk.mód:";
                    sheet.Range["E" + (row + 3).ToString()].Value2 = "'" + dol.AlkAzon;

                    sheet.Range["D" + (row + 4).ToString()].Value2 = "Belép dat.:";
                    // The entry date is written as text in yyyy.MM.dd form behind an apostrophe.
                    sheet.Range["E" + (row + 4).ToString()].Value2 = "'" + dol.BelepDat.Value.ToString("yyyy.MM.dd");


                    v = 0;
                    // Here the plan section depends on Par.CsakTenyadatok rather than
                    // TervTenyUgyanaz. It writes five rows (code, hours, leave type, lost-time
                    // type, paid-absence type), and each type row carries a comment listing the
                    // allowed codes.
                    if (dol.Keretes == (int)keretestipus.nincs && !Par.CsakTenyadatok)
                    {
                        //terv adatok
                        Rterv = row;
                        sheet.Range["C" + row.ToString()].Value2 = "infido_terv1";
                        sheet.Range["B" + row.ToString()].Value2 = dol.DaGuid;
                        sheet.Range["F" + row.ToString()].Value2 = "Terv";
                        v = v + 1;

                        Rtervora = row + v;
                        sheet.Range["B" + Rtervora.ToString()].Value2 = dol.DaGuid;
                        sheet.Range["C" + Rtervora.ToString()].Value2 = "infido_terv2";
                        v = v + 1;

                        Rtervszab = row + v;
                        sheet.Range["B" + Rtervszab.ToString()].Value2 = dol.DaGuid;
                        sheet.Range["C" + Rtervszab.ToString()].Value2 = "infido_terv3";
                        var cc = sheet.Range["F" + Rtervszab.ToString()];
                        cc.Value2 = "Szab.típ.";
                        cc.Comment.Text = szabtipSzoveg;
                        cc.Comment.AutoSize = true;

                        v = v + 1;
                        Rtervkies = row + v;
                        sheet.Range["B" + Rtervkies.ToString()].Value2 = dol.DaGuid;
                        sheet.Range["C" + Rtervkies.ToString()].Value2 = "infido_terv4";
                        var cc2 = sheet.Range["F" + Rtervkies.ToString()];
                        cc2.Value2 = "Kies.típ.";
                        cc2.Comment.Text = idokodSzoveg;
                        cc2.Comment.AutoSize = true;

                        v = v + 1;
                        Rspei = row + v;
                        sheet.Range["B" + Rspei.ToString()].Value2 = dol.DaGuid;
                        sheet.Range["C" + Rspei.ToString()].Value2 = "infido_terv5";
                        var dd = sheet.Range["F" + Rspei.ToString()];
                        dd.Value2 = "Fiztáv.típ.";
                        dd.Comment.Text = fiztavSzoveg;
                        dd.Comment.AutoSize = true;
                        v = v + 1;
                    }

                    Rstenya = row + v;
                    if (dol.Keretes == (int)keretestipus.nincs && !Par.CsakTenyadatok)
                    {
                        sheet.Range["F" + Rstenya.ToString()].Value2 = "Tény";
                    }


                    string tip = "teny";
                    // The tag prefix becomes "tervteny" when Keretes is nincs and only actual data
                    // is requested; otherwise it is "teny".
                    if (dol.Keretes == (int)keretestipus.nincs && Par.CsakTenyadatok)
                    {
                        tip = "tervteny";
                    }

                    sheet.Range["B" + Rstenya.ToString()].Value2 = dol.DaGuid;
                    sheet.Range["C" + Rstenya.ToString()].Value2 = "infido_" + tip + "1";
                    v = v + 1;
                    Rsteny = row + v;
                    
                    sheet.Range["B" + Rsteny.ToString()].Value2 = dol.DaGuid;
                    sheet.Range["C" + Rsteny.ToString()].Value2 = "infido_" + tip + "2";
                    v = v + 1;
                    // Actual rows 3 to 5 take leave, lost-time and paid-absence type codes, tagged
                    // with suffixes 3, 4 and 5.
                    Rscio = row + v;
                    
                    sheet.Range["B" + Rscio.ToString()].Value2 = dol.DaGuid;
                    sheet.Range["C" + Rscio.ToString()].Value2 = "infido_" + tip + "3";
                    var cc6 = sheet.Range["F" + Rscio.ToString()];
                    cc6.Value2 = "Szab.típ.";
                    cc6.Comment.Text = szabtipSzoveg;
                    cc6.Comment.AutoSize = true;

                    v = v + 1;
                    Rstenykies = row + v;
                    sheet.Range["B" + Rstenykies.ToString()].Value2 = dol.DaGuid;
                    sheet.Range["C" + Rstenykies.ToString()].Value2 = "infido_" + tip + "4";
                    var cc3 = sheet.Range["F" + Rstenykies.ToString()];
                    cc3.Value2 = "Kies.típ.";
                    cc3.Value2 = "Kies.típ.";
                    cc3.Comment.Text = idokodSzoveg;
                    cc3.Comment.AutoSize = true;

                    v = v + 1;
                    Rstencio = row + v;
                    sheet.Range["B" + Rstencio.ToString()].Value2 = dol.DaGuid;
                    sheet.Range["C" + Rstencio.ToString()].Value2 = "infido_" + tip + "5";
                    var cc4 = sheet.Range["F" + Rstencio.ToString()];
                    cc4.Value2 = "Fiztáv.típ.";

                    cc4.Comment.Text = fiztavSzoveg;
                    cc4.Comment.AutoSize = true;
                    v = v + 1;
                    // Each surcharge slot takes three rows: code, a hidden helper row and hours.
                    // Example: with PotlekSorokSzama 2 and RpotL 20, slots use rows 20–22 and
                    // 23–25, rows 21 and 24 are hidden, and v grows by 6.
                    if (m_AltparRecord.PotlekSorokSzama > 0)
                    {
                        RpotL = row + v;
                        var cc5 = sheet.Range["F" + RpotL.ToString()];
                        cc5.Value2 = "Pótlékok";
                        cc5.Comment.Text = jogcimSzoveg;
                        cc5.Comment.AutoSize = true;

                        for (int ip = 1; ip <= m_AltparRecord.PotlekSorokSzama; ip++)
                        {
                            int tervtart = RpotL + (ip - 1) * 3;
                            sheet.Range["B" + tervtart.ToString()].Value2 = dol.DaGuid;
                            sheet.Range["C" + tervtart.ToString()].Value2 = "infpotlek1_" + ip.ToString();

                            sheet.HideRow(tervtart + 1);
                            sheet.Range["B" + (tervtart + 2).ToString()].Value2 = dol.DaGuid;
                            sheet.Range["C" + (tervtart + 2).ToString()].Value2 = "infpotlek2_" + ip.ToString();


                            v = v + 3;
                            // Starting values of the nested check formula; the day loop extends
                            // both parts.
                            pstr1[ip - 1] = "=";
                            pstr2[ip - 1] = "\"\"";
                        }
                    }


                    // Extra rows come after the surcharge slots and carry tags infegyeb_1 onward.
                    RegyebSor = row + v;
                    int ia = 1;
                    foreach (string eg in m_AltparRecord.Egyebsorok)
                    {
                        sheet.Range["F" + (RegyebSor + ia - 1).ToString()].Value2 = eg;
                        sheet.Range["B" + (RegyebSor + ia - 1).ToString()].Value2 = dol.DaGuid;
                        sheet.Range["C" + (RegyebSor + ia - 1).ToString()].Value2 = "infegyeb_" + ia.ToString();
                        v = v + 1;
                        ia++;
                    }



                    Int32 naposzlop = 0;
                    string szstr = string.Empty;
                    foreach (Idoadat nap in dol.Idoadatok)
                    {
                        naposzlop = nap.datum.Day + elsodik;
                        szstr = exceltools.ColumnIndexToColumnLetter(naposzlop);


                        if (dol.Keretes == (int)keretestipus.nincs && !Par.CsakTenyadatok)
                        {
                            //terv
                            CellRange cc = sheet.Range[Rterv, naposzlop];
                            cc.DataValidation.AllowType = CellDataType.ListValidation;
                            cc.DataValidation.DataRange = sheet.Range["AQ1:AQ8"];
                            cc.DataValidation.IgnoreBlank = true;
                            cc.Activate();
                            cc.Style.KnownColor = ExcelColors.Turquoise3;
                            cc.Value2 = prgvar.IdoadatNapTipusokRovid.Where(nt => nt.Kod == nap.tervfajta).Select(nt => nt.Nev).FirstOrDefault();
                            cc.Style.HorizontalAlignment = HorizontalAlignType.Center;
                            cc.Style.Locked = false;

                            cc = sheet.Range[Rtervora, naposzlop];
                            cc.Value = nap.tervora.ToString();
                            cc.DataValidation.CompareOperator = ValidationComparisonOperator.Between;
                            cc.DataValidation.Formula1 = "0";
                            cc.DataValidation.Formula2 = "24";
                            cc.DataValidation.AllowType = CellDataType.Decimal;
                            cc.DataValidation.ErrorMessage = "Hibás óraszám!";
                            cc.DataValidation.ShowError = true;
                            cc.Style.HorizontalAlignment = HorizontalAlignType.Center;
                            cc.Style.Locked = false;

                            cc = sheet.Range[Rtervszab, naposzlop];
                            cc.DataValidation.AllowType = CellDataType.ListValidation;
                            // The leave-type drop-down covers exactly the filled rows. Example: 5
                            // types give AR1:AR5.
                            cc.DataValidation.DataRange = sheet.Range["AR1:AR"+ szabtipUtolsoSor.ToString()];
                            cc.DataValidation.IgnoreBlank = true;
                            cc.Activate();
                            cc.Style.KnownColor = ExcelColors.Turquoise3;
                            cc.IsWrapText = true;
                            cc.IgnoreErrorOptions = IgnoreErrorType.NumberStoredAsText;
                            cc.NumberFormat = "00";
                            // A blank or whitespace-only stored code leaves the cell empty, so the
                            // check formula sees it as blank.
                            if (!string.IsNullOrWhiteSpace(nap.tervszabtipkod))
                            {
                                cc.Value2 = nap.tervszabtipkod;
                            }
                            else
                            {
                                cc.Value2 = string.Empty;
                            }
                            cc.Style.HorizontalAlignment = HorizontalAlignType.Center;
                            cc.Style.Locked = false;


                            if (ok)
                            {
                                tervSzabKeplet = tervSzabKeplet + "";
                            }
                            else
                            {
                                tervSzabKeplet = tervSzabKeplet + ",";
                            }
                            // Adds two conditions for this day: the code is "Sz" and the leave
                            // type is blank, or the code is not "Sz" and a type is filled. Example
                            // for column H: AND(H7="Sz" ,ISBLANK(H9)),AND(H7<>"Sz" ,
                            // NOT(ISBLANK(H9))).
                            tervSzabKeplet = tervSzabKeplet + "AND(" + szstr + Rterv.ToString() + "=\"" + "Sz\" ,ISBLANK(" + szstr + Rtervszab.ToString() + ")),AND(" + szstr + Rterv.ToString() + "<>\"" + "Sz\" , NOT(ISBLANK(" + szstr + Rtervszab.ToString() + ")))";


                            cc = sheet.Range[Rtervkies, naposzlop];
                            cc.DataValidation.AllowType = CellDataType.ListValidation;
                            cc.DataValidation.DataRange = sheet.Range["AT1:AT" + idokodUtolsoSor.ToString()];
                            cc.DataValidation.IgnoreBlank = true;
                            cc.Activate();
                            cc.Style.KnownColor = ExcelColors.Turquoise3;
                            cc.IgnoreErrorOptions = IgnoreErrorType.NumberStoredAsText;
                            cc.NumberFormat = "00";
                            cc.IsWrapText = true;
                            if (!string.IsNullOrWhiteSpace(nap.tervtbkod))
                            {
                                cc.Value2 = nap.tervtbkod;
                            }
                            else
                            {
                                cc.Value2 = string.Empty;
                            }
                            cc.Style.HorizontalAlignment = HorizontalAlignType.Center;
                            cc.Style.Locked = false;

                            if (ok)
                            {
                                tervKiesKeplet = tervKiesKeplet + "";
                            }
                            else
                            {
                                tervKiesKeplet = tervKiesKeplet + ",";
                            }
                            // Same pattern for lost-time types, keyed on the code "K".
                            tervKiesKeplet = tervKiesKeplet + "AND(" + szstr + Rterv.ToString() + "=\"" + "K\" ,ISBLANK(" + szstr + Rtervkies.ToString() + ")),AND(" + szstr + Rterv.ToString() + "<>\"" + "K\" , NOT(ISBLANK(" + szstr + Rtervkies.ToString() + ")))";

                            cc = sheet.Range[Rspei, naposzlop];
                            cc.DataValidation.AllowType = CellDataType.ListValidation;
                            cc.DataValidation.DataRange = sheet.Range["AX1:AX" + fiztavUtolsoSor.ToString()];
                            cc.DataValidation.IgnoreBlank = true;
                            cc.Activate();
                            cc.Style.KnownColor = ExcelColors.Turquoise3;
                            cc.IsWrapText = true;
                            cc.IgnoreErrorOptions = IgnoreErrorType.NumberStoredAsText;
                            cc.NumberFormat = "00";
                            if (!string.IsNullOrWhiteSpace(nap.tervfiztav))
                            {
                                cc.Value2 = nap.tervfiztav;
                            }
                            else
                            {
                                cc.Value2 = string.Empty;
                            }
                            cc.Style.HorizontalAlignment = HorizontalAlignType.Center;
                            cc.Style.Locked = false;

                            if (ok)
                            {
                                tervFiztavKeplet = tervFiztavKeplet + "";
                            }
                            else
                            {
                                tervFiztavKeplet = tervFiztavKeplet + ",";
                            }
                            // Same pattern for paid-absence types, keyed on the code "Ftáv".
                            tervFiztavKeplet = tervFiztavKeplet + "AND(" + szstr + Rterv.ToString() + "=\"" + "Ftáv\" ,ISBLANK(" + szstr + Rspei.ToString() + ")),AND(" + szstr + Rterv.ToString() + "<>\"" + "Ftáv\" , NOT(ISBLANK(" + szstr + Rspei.ToString() + ")))";
                        }


                        //teny
                        CellRange cc1 = sheet.Range[Rstenya, naposzlop];
                        cc1.DataValidation.AllowType = CellDataType.ListValidation;
                        cc1.DataValidation.DataRange = sheet.Range["AQ1:AQ8"];
                        cc1.DataValidation.IgnoreBlank = true;
                        cc1.Activate();
                        cc1.Style.KnownColor = ExcelColors.Turquoise3;
                        cc1.Value2 = prgvar.IdoadatNapTipusokRovid.Where(nt => nt.Kod == nap.tenyfajta).Select(nt => nt.Nev).FirstOrDefault();
                        cc1.Style.HorizontalAlignment = HorizontalAlignType.Center;
                        cc1.Style.Locked = false;

                        cc1 = sheet.Range[Rsteny, naposzlop];
                        cc1.Value = nap.tenyora.ToString();
                        cc1.DataValidation.CompareOperator = ValidationComparisonOperator.Between;
                        cc1.DataValidation.Formula1 = "0";
                        cc1.DataValidation.Formula2 = "24";
                        cc1.DataValidation.AllowType = CellDataType.Decimal;
                        cc1.DataValidation.ErrorMessage = "Hibás óraszám!";
                        cc1.DataValidation.ShowError = true;
                        cc1.Style.HorizontalAlignment = HorizontalAlignType.Center;
                        cc1.Style.Locked = false;

                        cc1 = sheet.Range[Rscio, naposzlop];
                        cc1.DataValidation.AllowType = CellDataType.ListValidation;
                        cc1.DataValidation.DataRange = sheet.Range[$"AR1:AR{szabtipUtolsoSor}"];
                        cc1.DataValidation.IgnoreBlank = true;
                        cc1.Activate();
                        cc1.Style.KnownColor = ExcelColors.Turquoise3;
                        cc1.IgnoreErrorOptions = IgnoreErrorType.NumberStoredAsText;
                        cc1.NumberFormat = "00";
                        cc1.IsWrapText = true;

                        if (!string.IsNullOrWhiteSpace(nap.tenyszabtipkod))
                        {
                            cc1.Value2 = nap.tenyszabtipkod;
                        }
                        else
                        {
                            cc1.Value2 = string.Empty;
                        }
                        cc1.Style.HorizontalAlignment = HorizontalAlignType.Center;
                        cc1.Style.Locked = false;


                        if (ok)
                        {
                            tenySzabKeplet = tenySzabKeplet + "";
                        }
                        else
                        {
                            tenySzabKeplet = tenySzabKeplet + ",";
                        }
                        // The actual leave check uses the same pair; the balance checks are
                        // appended after the day loop.
                        tenySzabKeplet = tenySzabKeplet + "AND(" + szstr + Rstenya.ToString() + "=\"" + "Sz\" ,ISBLANK(" + szstr + Rscio.ToString() + ")),AND(" + szstr + Rstenya.ToString() + "<>\"" + "Sz\" , NOT(ISBLANK(" + szstr + Rscio.ToString() + ")))";


                        cc1 = sheet.Range[Rstenykies, naposzlop];
                        cc1.DataValidation.AllowType = CellDataType.ListValidation;
                        cc1.DataValidation.DataRange = sheet.Range["AT1:AT" + idokodUtolsoSor.ToString()];
                        cc1.DataValidation.IgnoreBlank = true;
                        cc1.Activate();
                        cc1.Style.KnownColor = ExcelColors.Turquoise3;
                        cc1.IsWrapText = true;
                        cc1.IgnoreErrorOptions = IgnoreErrorType.NumberStoredAsText;
                        cc1.NumberFormat = "00";

                        if (!string.IsNullOrWhiteSpace(nap.tenytbkod))
                        {
                            cc1.Value2 = nap.tenytbkod;
                        }
                        else
                        {
                            cc1.Value2 = string.Empty;
                        }
                        cc1.Style.HorizontalAlignment = HorizontalAlignType.Center;
                        cc1.Style.Locked = false;

                        if (ok)
                        {
                            tenyKiesKeplet = tenyKiesKeplet + "";
                        }
                        else
                        {
                            tenyKiesKeplet = tenyKiesKeplet + ",";
                        }
                        tenyKiesKeplet = tenyKiesKeplet + "AND(" + szstr + Rstenya.ToString() + "=\"" + "K\" ,ISBLANK(" + szstr + Rstenykies.ToString() + ")),AND(" + szstr + Rstenya.ToString() + "<>\"" + "K\" , NOT(ISBLANK(" + szstr + Rstenykies.ToString() + ")))";


                        cc1 = sheet.Range[Rstencio, naposzlop];
                        cc1.DataValidation.AllowType = CellDataType.ListValidation;
                        cc1.DataValidation.DataRange = sheet.Range["AX1:AX" + fiztavUtolsoSor.ToString()];
                        cc1.DataValidation.IgnoreBlank = true;
                        cc1.Activate();
                        cc1.Style.KnownColor = ExcelColors.Turquoise3;
                        cc1.IsWrapText = true;
                        cc1.IgnoreErrorOptions = IgnoreErrorType.NumberStoredAsText;
                        cc1.NumberFormat = "00";

                        if (!string.IsNullOrWhiteSpace(nap.tenyfiztav))
                        {
                            cc1.Value2 = nap.tenyfiztav;
                        }
                        else
                        {
                            cc1.Value2 = string.Empty;
                        }
                        cc1.Style.HorizontalAlignment = HorizontalAlignType.Center;
                        cc1.Style.Locked = false;

                        if (ok)
                        {
                            tenyFiztavKeplet = tenyFiztavKeplet + "";
                        }
                        else
                        {
                            tenyFiztavKeplet = tenyFiztavKeplet + ",";
                        }
                        tenyFiztavKeplet = tenyFiztavKeplet + "AND(" + szstr + Rstenya.ToString() + "=\"" + "Ftáv\" ,ISBLANK(" + szstr + Rstencio.ToString() + ")),AND(" + szstr + Rstenya.ToString() + "<>\"" + "Ftáv\" , NOT(ISBLANK(" + szstr + Rstencio.ToString() + ")))";

                        if (m_AltparRecord.PotlekSorokSzama > 0)
                        {
                            for (int ip = 1; ip <= m_AltparRecord.PotlekSorokSzama; ip++)
                            {
                                // The code cell offers the surcharge codes from AV with a
                                // four-digit format.
                                int tervtart = RpotL + (ip - 1) * 3;
                                cc1 = sheet.Range[tervtart, naposzlop];
                                cc1.DataValidation.AllowType = CellDataType.ListValidation;
                                cc1.DataValidation.DataRange = sheet.Range["AV1:AV" + jogcimUtolsoSor.ToString()];
                                cc1.DataValidation.IgnoreBlank = true;
                                cc1.Activate();
                                cc1.Style.KnownColor = ExcelColors.Turquoise3;
                                cc1.Style.HorizontalAlignment = HorizontalAlignType.Center;
                                cc1.Style.Locked = false;
                                cc1.IsWrapText = true;
                                cc1.IgnoreErrorOptions = IgnoreErrorType.NumberStoredAsText;
                                cc1.NumberFormat = "0000";

                                cc1 = sheet.Range[tervtart + 1, naposzlop];
                                // The hidden helper gives 0 when no code is chosen, otherwise the
                                // actual hours of the same day from row Rsteny.
                                cc1.Value2 = "=IF(ISBLANK($" + szstr + "$" + tervtart.ToString() + "),0,Idoadatok!$" + szstr + "$" + Rsteny.ToString() + ")";

                                cc1 = sheet.Range[tervtart + 2, naposzlop];
                                cc1.Value2 = string.Empty;
                                cc1.DataValidation.CompareOperator = ValidationComparisonOperator.Between;
                                cc1.DataValidation.Formula1 = "0";
                                // Surcharge hours may range from 0 up to the helper value.
                                // Example: 8 actual hours with a code chosen allow 0–8; with no
                                // code the limit is 0.
                                cc1.DataValidation.Formula2 = "=Idoadatok!$" + szstr + "$" + (tervtart + 1).ToString();
                                cc1.DataValidation.AllowType = CellDataType.Decimal;
                                cc1.DataValidation.ErrorMessage = "Hibás óraszám: A pótlék óraszám nagyobb, mint a ledolgozott óraszám vagy nincs megadva a pótlék típusa!";
                                cc1.DataValidation.ShowError = true;
                                cc1.Style.HorizontalAlignment = HorizontalAlignType.Center;
                                cc1.Style.Locked = false;


                                // COUNTBLANK over code, helper and hours gives 1 exactly when only
                                // one of code and hours is filled, because the helper formula is
                                // never counted as blank. Both empty gives 2, so no "!".
                                pstr1[ip - 1] = pstr1[ip - 1] + "IF(COUNTBLANK(" + szstr + tervtart.ToString() + ":" + szstr + (tervtart + 2).ToString() + ")=1,\"!\",";
                                pstr2[ip - 1] = pstr2[ip - 1] + ")";
                            }
                        }

                        if (m_AltparRecord.Egyebsorok.Count > 0)
                        {
                            ia = 0;
                            foreach (string eg in m_AltparRecord.Egyebsorok)
                            {
                                cc1 = sheet.Range[RegyebSor + ia, naposzlop];
                                cc1.Value2 = string.Empty;
                                cc1.Style.HorizontalAlignment = HorizontalAlignType.Left;
                                cc1.Style.Locked = false;

                                ia++;
                            }
                        }
                        
                        // Cleared after the first day so that every later condition pair gets a
                        // leading comma.
                        ok = false;
                    }

                    sheet.Range["D" + row.ToString() + ":E" + (row + v-1).ToString()].Style.KnownColor = ExcelColors.LightGreen1;
                    sheet.Range["F" + row.ToString() + ":F" + (row + v-1).ToString()].Style.KnownColor = ExcelColors.Green3;
                    sheet.Range["F" + row.ToString() + ":F" + (row + v-1).ToString()].Style.Font.IsBold = true;

                    if (dol.Keretes == (int)keretestipus.nincs && !Par.CsakTenyadatok)
                    {
                        // The closing text ends the OR and the IF; the red font makes the "!"
                        // stand out.
                        sheet.Range["G" + Rtervszab.ToString()].Value2 = tervSzabKeplet + "),\"!\",\"\")";
                        sheet.Range["G" + Rtervszab.ToString()].Style.Font.Color = System.Drawing.Color.Red;
                        sheet.Range["G" + Rtervszab.ToString()].Comment.Text = "Amennyiben ebben a mezőben ! lát azt jelenti, \n hogy valamelyik napot szabadságnak jelölte, \n de nem adta meg a szabadság típusát, \n vagy nem szabadság napnál adott meg szabadság típust";
                        sheet.Range["G" + Rtervszab.ToString()].Comment.AutoSize = true;

                        sheet.Range["G" + Rtervkies.ToString()].Value2 = tervKiesKeplet + "),\"!\",\"\")";
                        sheet.Range["G" + Rtervkies.ToString()].Style.Font.Color = System.Drawing.Color.Red;
                        sheet.Range["G" + Rtervkies.ToString()].Comment.Text = "Amennyiben ebben a mezőben ! lát azt jelenti, \n hogy valamelyik napot kieső időnek jelölte, \n de nem adta meg a kieső idő típusát, \n vagy nem kieső idő napnál adott meg kieső idő típust";
                        sheet.Range["G" + Rtervkies.ToString()].Comment.AutoSize = true;

                        sheet.Range["G" + Rspei.ToString()].Value2 = tervFiztavKeplet + "),\"!\",\"\")";
                        sheet.Range["G" + Rspei.ToString()].Style.Font.Color = System.Drawing.Color.Red;
                        sheet.Range["G" + Rspei.ToString()].Comment.Text = "Amennyiben ebben a mezőben ! lát azt jelenti, \n hogy valamelyik napot fizetett távollétnek jelölte, \n de nem adta meg a fizetett távollét típusát, \n vagy nem fizetett távollét napnál adott meg fizetett távollét típust";
                        sheet.Range["G" + Rspei.ToString()].Comment.AutoSize = true;


                        sheet.Range[Rtervora, col1].Value2 = "=SUM(H" + Rtervora.ToString() + ":" + szstr + Rtervora.ToString() + ")";
                        // COUNTIF with "<>"&"" counts the non-empty cells in the row. Example:
                        // leave types on three days give 3.
                        sheet.Range[Rtervszab, col1].Value2 = "=COUNTIF(H" + Rtervszab.ToString() + ":" + szstr + Rtervszab.ToString() + ",\"<>\"&\"\")";
                        sheet.Range[Rtervkies, col1].Value2 = "=COUNTIF(H" + Rtervkies.ToString() + ":" + szstr + Rtervkies.ToString() + ",\"<>\"&\"\")";
                        sheet.Range[Rspei, col1].Value2 = "=COUNTIF(H" + Rspei.ToString() + ":" + szstr + Rspei.ToString() + ",\"<>\"&\"\")";
                        sheet.Range[Rtervora, col1].Style.Font.IsBold = true;
                        sheet.Range[Rtervszab, col1].Style.Font.IsBold = true;
                        sheet.Range[Rtervkies, col1].Style.Font.IsBold = true;
                        sheet.Range[Rspei, col1].Style.Font.IsBold = true;
                    }

                    // Row szabsor holds the balance per type and row szabsor + 1 the days counted
                    // on Idoadatok. Column A has the DaGuid, B the name and C the labels.
                    szabsheet.Range[szabsor, 1].Value2 = dol.DaGuid;
                    szabsheet.Range[szabsor, 2].Value2 = dol.DolgNev;
                    szabsheet.Range["B" + szabsor.ToString() + ":B" + (szabsor + 1).ToString()].Style.KnownColor = ExcelColors.LightGreen1;
                    szabsheet.Range["B" + szabsor.ToString() + ":C" + (szabsor + 1).ToString()].Style.Font.IsBold = true;
                    szabsheet.Range[szabsor, 3].Value2 = "Kivehető:";
                    szabsheet.Range[szabsor + 1, 3].Value2 = "Kivett:";

                    int oszloptart = 4;
                    szabOszlopBetu = exceltools.ColumnIndexToColumnLetter(oszloptart);
                    // Columns are filled from D in the order of KivehetosSzabadsagok. Each shows
                    // KivehetoNap minus KivettNap above a COUNTIF of that type in this employee's
                    // actual leave-type row.
                    foreach (SzabadsagAdatKivalasztashoz sza in dol.KivehetosSzabadsagok)
                    {
                        szabOszlopBetu = exceltools.ColumnIndexToColumnLetter(oszloptart);
                        szabsheet.Range[szabsor, oszloptart].Value2 = sza.KivehetoNap - sza.KivettNap;
                        szabsheet.Range[szabsor + 1, oszloptart].Value2 = "=COUNTIF(Idoadatok!" + oszlopbetu1 + Rscio.ToString() + ":" + oszlopbetu2 + Rscio.ToString() + ",\"" + sza.SzabtipAzon + "\")";
                        szabsheet.Range[szabsor + 1, oszloptart].Style.Font.Color = System.Drawing.Color.Black;
                        szabsheet.Range[szabsor + 1, oszloptart].Style.WrapText = true;

                        CellRange cc2 = szabsheet.Range[szabOszlopBetu + (szabsor + 1).ToString()];
                        // The counted cell turns red when it exceeds the balance. Example: balance
                        // 3 and four days marked gives red.
                        ConditionalFormatWrapper con = cc2.ConditionalFormats.AddCondition();
                        con.FormatType = ConditionalFormatType.CellValue;
                        con.FirstFormula = (sza.KivehetoNap - sza.KivettNap).ToString();
                        con.Operator = ComparisonOperatorType.Greater;
                        con.BackKnownColor = ExcelColors.Red;

                        cc2.Style.Borders[BordersLineType.EdgeBottom].LineStyle = LineStyleType.Double;
                        // Adds a comparison like ",Szabadsagok!D3>Szabadsagok!D2" for each type,
                        // so the actual leave check also shows "!" when any balance is exceeded.
                        cellert = cellert + ",Szabadsagok!" + szabOszlopBetu + (szabsor + 1).ToString() + ">Szabadsagok!" + szabOszlopBetu + szabsor.ToString();

                        oszloptart = oszloptart + 1;
                    }

                    cellert1 = exceltools.ColumnIndexToColumnLetter(2 + szabtipUtolsoSor);
                    // tenySzabKeplet is finished only here, after the leave-balance terms are known,
                    // because those depend on the second sheet's cells for this employee.
                    tenySzabKeplet = tenySzabKeplet + cellert + "),\"!\",\"\")";
                    sheet.Range["G" + Rscio.ToString()].Value2 = tenySzabKeplet;
                    sheet.Range["G" + Rscio.ToString()].Style.Font.Color = System.Drawing.Color.Red;
                    sheet.Range["G" + Rscio.ToString()].Comment.Text = "Amennyiben ebben a mezőben ! lát azt jelenti, \n hogy valamelyik napot szabadságnak jelölte,\n de nem adta meg a szabadság típusát,\n vagy nem szabadság napnál adott meg szabadság típust \n vagy valamelyik szabadság típusból többet írt ki, mint a kivehető";
                    sheet.Range["G" + Rscio.ToString()].Comment.AutoSize = true;

                    sheet.Range["G" + Rstenykies.ToString()].Value2 = tenyKiesKeplet + "),\"!\",\"\")";
                    sheet.Range["G" + Rstenykies.ToString()].Style.Font.Color = System.Drawing.Color.Red;
                    sheet.Range["G" + Rstenykies.ToString()].Comment.Text = "Amennyiben ebben a mezőben ! lát azt jelenti, \n hogy valamelyik napot kieső időnek jelölte, \n de nem adta meg a kieső idő típusát, \n vagy nem kieső idő napnál adott meg kieső idő típust";
                    sheet.Range["G" + Rstenykies.ToString()].Comment.AutoSize = true;

                    sheet.Range["G" + Rstencio.ToString()].Value2 = tenyFiztavKeplet + "),\"!\",\"\")";
                    sheet.Range["G" + Rstencio.ToString()].Style.Font.Color = System.Drawing.Color.Red;
                    sheet.Range["G" + Rstencio.ToString()].Comment.Text = "Amennyiben ebben a mezőben ! lát azt jelenti, \n hogy valamelyik napot fizetett távollétnek jelölte, \n de nem adta meg a fizetett távollét típusát, \n vagy nem  fizetett távollét napnál adott meg fizetett távollét típust";
                    sheet.Range["G" + Rstencio.ToString()].Comment.AutoSize = true;
                        

                    // The actual totals use SUM for hours and COUNTIF of non-empty cells for the
                    // three type rows.
                    sheet.Range[Rsteny, col1].Value2 = "=SUM(H" + Rsteny.ToString() + ":" + szstr + Rsteny.ToString() + ")";
                    sheet.Range[Rscio, col1].Value2 = "=COUNTIF(H" + Rscio.ToString() + ":" + szstr + Rscio.ToString() + ",\"<>\"&\"\")";
                    sheet.Range[Rstenykies, col1].Value2 = "=COUNTIF(H" + Rstenykies.ToString() + ":" + szstr + Rstenykies.ToString() + ",\"<>\"&\"\")";
                    sheet.Range[Rstencio, col1].Value2 = "=COUNTIF(H" + Rstencio.ToString() + ":" + szstr + Rstencio.ToString() + ",\"<>\"&\"\")";
                    sheet.Range[Rsteny, col1].Style.Font.IsBold = true;
                    sheet.Range[Rscio, col1].Style.Font.IsBold = true;
                    sheet.Range[Rstenykies, col1].Style.Font.IsBold = true;
                    sheet.Range[Rstencio, col1].Style.Font.IsBold = true;

                    if (m_AltparRecord.PotlekSorokSzama > 0)
                    {
                        for (int ip = 1; ip <= m_AltparRecord.PotlekSorokSzama; ip++)
                        {
                            int tervtart = RpotL + (ip - 1) * 3;

                            // Joins the nested IF prefix and its closing brackets into one formula
                            // on the code row of each slot; the slot total sums its hours row.
                            sheet.Range["G" + (tervtart).ToString()].Value2 = pstr1[ip - 1] + pstr2[ip - 1];
                            sheet.Range["G" + tervtart.ToString()].Style.Font.Color = System.Drawing.Color.Red;
                            sheet.Range["G" + tervtart.ToString()].Comment.Text = "Amennyiben ebben a mezőben ! lát azt jelenti, \n hogy van olyan nap ahol vagy csak a pótlék vagy csak a pótlék óra van kitöltve";
                            sheet.Range["G" + tervtart.ToString()].Comment.AutoSize = true;

                            sheet.Range[(tervtart + 2), col1].Value2 = "=SUM(H" + (tervtart + 2).ToString() + ":" + szstr + (tervtart + 2).ToString() + ")";
                            sheet.Range[(tervtart + 2), col1].Style.Font.IsBold = true;
                        }
                    }

                    // Moves to the next pair of rows on the Szabadsagok sheet.
                    szabsor = szabsor + 2;
                }
                #endregion

                #region formázások

                sheet.HideColumn(sheet.Range["B1"].Column);//KODIdő
                sheet.HideColumn(sheet.Range["C1"].Column);//KODIdőForrás

                //autofit methods
                sheet.AutoFitColumn(6);
                sheet.AutoFitColumn(7);

                szabsheet.AutoFitColumn(2);

                sheet.FreezePanes(7, 8);
                // On Szabadsagok the header row and columns A–C stay fixed while scrolling.
                szabsheet.FreezePanes(2, 4);

                // Both sheets are protected, so only the cells unlocked above remain editable.
                sheet.Protect(prgvar.IdoPass, SheetProtectionType.UserInterfaceOnly | SheetProtectionType.All);
                szabsheet.Protect(prgvar.IdoPass, SheetProtectionType.UserInterfaceOnly | SheetProtectionType.All);
                #endregion
            }, ProgressDialog.ProgressDialogSettings.WithSubLabelAndCancel);

            if (result.Cancelled)
            {
                MessageBox.Show("Az időadatok exportálása félbeszakadt.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike Par, the setter raises the change notification even when the same record is
        /// assigned again.
        /// </summary>
        public EditableBcegRecord AltparRecord
        {
            get { return m_AltparRecord; }
            set { m_AltparRecord = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("AltparRecord")); }
        }

        /// <summary>
        /// Always notifies, so the list selection and the buttons refresh after each add, edit or
        /// delete.
        /// </summary>
        public string KivalasztottSor
        {
            get { return m_KivalasztottSor; }
            set
            {
                m_KivalasztottSor = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("KivalasztottSor"));
            }
        }

        /// <summary>
        /// Loads every organisational unit, all unmarked. It runs only while m_Szervs is null, so
        /// marks set in later popups are kept for the life of the window.
        /// </summary>
        private void SzervBetolt()
        {
            m_Szervs = new ObservableCollection<MarkableSzervRecord>();

            List<Szerv> szervs = dbclient.GetAllSzerv();
            foreach (Szerv szerv in szervs)
            {
                m_Szervs.Add(new MarkableSzervRecord(szerv, false));
            }
        }

        /// <summary>
        /// Opens the selection popup that matches DolgAlkSzures; any other value, including null,
        /// does nothing.
        /// </summary>
        private void kijelolButton_Click(object sender, RoutedEventArgs e)
        {
            short? ksz = m_Par.DolgAlkSzures;
            switch (ksz)
            {
                case (short)DolgozoAlkKivalasztasClass.Szervezet:
                    if (m_Szervs == null)
                    {
                        SzervBetolt();
                    }
                    // The popup gets m_Szervs itself, and inditbutton_Click and the file builders
                    // later read SzervKijelolt from that same collection.
                    SzervKijelPopup dialog1 = new SzervKijelPopup(m_Szervs)
                    {
                        WindowTitle = "Szervezeti egységek kijelölése"
                    };

                    dialog1.ShowDialog();

                    break;
                case (short)DolgozoAlkKivalasztasClass.DolgozoAlkalmazasmod:
                    // The popup starts from the current KijeloltDolgAlkIdk; dolgalkkijel_Closed
                    // rebuilds the list when it closes.
                    DolgAlkKijelolPopup dialog = new DolgAlkKijelolPopup(dbclient, KijeloltDolgAlkIdk)
                    {
                        Owner = Window.GetWindow(this),
                        WindowTitle = "Dolgozó - alkalmazás módok kijelölése",
                        KivalDolgAlkSzures = (short)DolgAlkTipus.Alkalmazasmod
                    };


                    dialog.Closed += new EventHandler(dolgalkkijel_Closed);
                    dialog.ShowDialog();
                    break;
            }

        }

        /// <summary>
        /// The list is rebuilt from the popup's marked records whenever the popup closes, without
        /// checking DialogResult.
        /// </summary>
        private void dolgalkkijel_Closed(object sender, EventArgs e)
        {
            DolgAlkKijelolPopup dialog = sender as DolgAlkKijelolPopup;
            if (dialog != null)
            {
                KijeloltDolgAlkIdk.Clear();

                foreach (MarkableDolgAlkRecord rec in dialog.DolgAlkRecords)
                {
                    if (rec.Kijelolt ) KijeloltDolgAlkIdk.Add(rec.DolgAlkId);

                }
            }
        }

        private void ujbutton_Click(object sender, RoutedEventArgs e)
        {
            IdoadatEgyebsorPopup dialog = new IdoadatEgyebsorPopup();
            dialog.Owner = this;
            dialog.WindowTitle = "Új egyéb sor az időadat import fájlban";
            dialog.Closed += new EventHandler(EgyebsorPopup_Closed);
            dialog.ShowDialog();
        }

        /// <summary>
        /// The handler detaches itself first. Only a confirmed dialog adds the new row, which then
        /// becomes the selected row.
        /// </summary>
        private void EgyebsorPopup_Closed(object sender, EventArgs e)
        {
            IdoadatEgyebsorPopup dialog = sender as IdoadatEgyebsorPopup;
            if (dialog != null)
            {
                dialog.Closed -= new EventHandler(EgyebsorPopup_Closed);
                if (dialog.DialogResult == true)
                {
                    AltparRecord.Egyebsorok.Add(dialog.Egyebsor);
                    KivalasztottSor = dialog.Egyebsor;
                    lbEgyeb.Focus();
                }
            }
        }

        /// <summary>
        /// Edits the selected extra row; the popup starts with its current text.
        /// </summary>
        private void modositbutton_Click(object sender, RoutedEventArgs e)
        {
            IdoadatEgyebsorPopup dialog = new IdoadatEgyebsorPopup();
            dialog.Owner = this;
            dialog.WindowTitle = "Egyéb sor módosítása";
            dialog.Egyebsor = KivalasztottSor;
            dialog.Closed += new EventHandler(EgyebsorPopup_Closed1);
            dialog.ShowDialog();
        }

        private void EgyebsorPopup_Closed1(object sender, EventArgs e)
        {
            IdoadatEgyebsorPopup dialog = sender as IdoadatEgyebsorPopup;
            if (dialog != null)
            {
                dialog.Closed -= new EventHandler(EgyebsorPopup_Closed1);
                if (dialog.DialogResult == true)
                {
                    // The old text is removed and the new one added at the end, so the edited row
                    // moves last. Example: [a, b, c] with a edited to x becomes [b, c, x], and
                    // infegyeb_1 then refers to b.
                    AltparRecord.Egyebsorok.Remove(KivalasztottSor);
                    AltparRecord.Egyebsorok.Add(dialog.Egyebsor);
                    KivalasztottSor = dialog.Egyebsor;
                    lbEgyeb.Focus();
                }
            }
        }

        private void torolbutton_Click(object sender, RoutedEventArgs e)
        {
            // Removes the selected row, then selects the first remaining row, or an empty string
            // when none is left.
            AltparRecord.Egyebsorok.Remove(KivalasztottSor);
            if (AltparRecord.Egyebsorok.Count > 0)
            {
                KivalasztottSor = AltparRecord.Egyebsorok.First();
                lbEgyeb.Focus();
            }
            else
            {
                KivalasztottSor = string.Empty;
            }
        }

        /// <summary>
        /// Codes that occur in the schedule for Par.Ev and Par.Honap are added to PotlekJogcimek
        /// first, without duplicates, so they show as already selected. The database then splits
        /// the year's codes into the selected list and the available list for the popup.
        /// </summary>
        private void potlekkijelolButton_Click(object sender, RoutedEventArgs e)
        {
            ObservableCollection<EditableJogcimRecord> Kivalaszthatok = new ObservableCollection<EditableJogcimRecord>();
            ObservableCollection<EditableJogcimRecord> Kivalasztottak = new ObservableCollection<EditableJogcimRecord>();

            List<string> JogkodUts = dbclient.BeosztasbanEloforduloPotlekok(Par.Ev, Par.Honap);
            foreach (string jog in JogkodUts)
            {
                if (!m_AltparRecord.PotlekJogcimek.Contains(jog))
                {
                    m_AltparRecord.PotlekJogcimek.Add(jog);
                }
            }

            List<Jogcim> jog1 = dbclient.GetKivalPotlekJogcims(Par.Ev, m_AltparRecord.PotlekJogcimek);
            List<Jogcim> jog2 = dbclient.GetNemKivalPotlekJogcims(Par.Ev, m_AltparRecord.PotlekJogcimek);

            foreach (Jogcim jog in jog1)
            {
                EditableJogcimRecord rec = new EditableJogcimRecord(dbclient, jog);
                Kivalasztottak.Add(rec);
            }

            foreach (Jogcim jog in jog2)
            {
                EditableJogcimRecord rec = new EditableJogcimRecord(dbclient, jog);
                Kivalaszthatok.Add(rec);
            }

            JogcimToltPopup dialog = new JogcimToltPopup(Kivalaszthatok, Kivalasztottak)
            {
                KellAlkmodHozzarendelt = false,
                WindowTitle = "Import fájlban megjelenítendő pótlék jogcímek"
            };

            dialog.Closed += new EventHandler(Jogcimkijel_Closed);
            dialog.ShowDialog();
        }

        /// <summary>
        /// On confirmation PotlekJogcimek is replaced by the codes in the dialog's selected list.
        /// On cancel the list keeps the schedule codes added before the popup opened.
        /// </summary>
        private void Jogcimkijel_Closed(object sender, EventArgs e)
        {
            JogcimToltPopup dialog = sender as JogcimToltPopup;
            if (dialog != null)
            {
                dialog.Closed -= new EventHandler(Jogcimkijel_Closed);
                if (dialog.DialogResult == true)
                {
                    m_AltparRecord.PotlekJogcimek.Clear();
                    foreach (EditableJogcimRecord rec in dialog.KivJogcimRecords)
                    {
                        m_AltparRecord.PotlekJogcimek.Add(rec.JogcimKod);
                    }
                }
            }
        }
    }
}
