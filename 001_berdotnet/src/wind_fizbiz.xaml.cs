/*
 * Lets the user edit stored list parameters for one list code and produce the list in one of three
 * ways, chosen by Par.Formatum: a PDF file (0), an XLSX export (1), or PDFs sent by email (2). The
 * constructor loads the user's saved parameters into m_Par, along with SMTP settings and
 * currencies. The selection buttons then fill KijeloltDolgkodok, m_Szervs and m_Par.KivalJogcimek.
 * ListaButton_Click checks the selection, saves m_Par back to the database and dispatches to the
 * writer for the chosen format. Every writer passes the same m_Par.Record, org unit codes and
 * employee codes to dbclient to fetch its rows. Validation errors are counted so that Tarolhat can
 * tell bindings whether the form is valid.
 */
using System;
using alteto;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using berdotnet.ProgressDialog;


namespace berdotnet
{
    public partial class wind_fizbiz : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// List code used both to load the user's saved parameters in the constructor and to save
        /// them in ListaButton_Click; it is static, so every instance shares it.
        /// </summary>
        static int m_ListaKod = 662;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Number of binding validation errors currently on the form, kept by Validation_Error;
        /// Tarolhat is true only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        /// <summary>
        /// Dates returned for m_Ev by GetAllSzamfejtdat, appended by SzamfejtComboTolt and exposed
        /// through Fizbizek.
        /// </summary>
        private List<DateTime> m_Fizbizek = new List<DateTime>();
        private EditableListaParameter m_Par;
        private SmptBeallitas smtp;
        /// <summary>
        /// Year taken from prgvar once, when the instance is created; used for the date query and
        /// the VanDevizas check.
        /// </summary>
        private int m_Ev = prgvar.Aktidoszak_id;
        /// <summary>
        /// Stays null until the first org unit selection in kijelolButton_Click, and
        /// ListaButton_Click treats null as no unit selected.
        /// </summary>
        private ObservableCollection<MarkableSzervRecord> m_Szervs = null;
        /// <summary>
        /// Employee codes set when the employee popup closes; passed to every data query whatever
        /// the filter mode is.
        /// </summary>
        private List<int> KijeloltDolgkodok = new List<int>();
        /// <summary>
        /// Recipients copied from the email dialog; in the send loop each one gets an attachment
        /// and one email.
        /// </summary>
        private List<EditableEmailCimzettRecord> m_Cimzettek = new List<EditableEmailCimzettRecord>();
        private List<KodTablaStringClass> m_Devizak = new List<KodTablaStringClass>();
        private EditableEmailSablonRecord m_SablonKuldeshez;
        /// <summary>
        /// Recipient mode from the email dialog: 1 builds one combined PDF for everyone, 0 builds a
        /// separate PDF per recipient.
        /// </summary>
        private short m_CimzettTipus;

        public event PropertyChangedEventHandler PropertyChanged;

        public wind_fizbiz(berdataprovider DBClient)
        {
            InitializeComponent();
            dbclient = DBClient;

            // Starts from default parameters so m_Par is still usable when the user has no saved
            // row for this list code.
            ListaParameter listapar = new ListaParameter();
            // Looks up the saved row by list code, a null second key and the current user's
            // account name.
            Berlistapar par = dbclient.GetBerListaParam(m_ListaKod, null, prgvar.Aktuseradat.accnev);
            if (par != null) 
            {
                listapar = dbclient.BerListaParamXmlbol(par.param);
            }

            // Wraps the raw parameters in an editable object that the XAML binds to, and keeps the
            // list code with them.
            m_Par = new EditableListaParameter(m_ListaKod, listapar);

            // SMTP settings are read once; their CsatoltFajlKodolt flag decides later whether
            // attachments are encrypted or copied as they are.
            smtp = dbclient.SmtpKiolvasKiolvas();
            DevizaComboTolt();
            // The control is its own binding source, so the XAML binds directly to Par, Devizak,
            // Fizbizek, Tarolhat and the flag properties.
            this.DataContext = this;
        }

        public List<DateTime> Fizbizek
        {
            get
            {
                return m_Fizbizek;
            }
        }

        public EditableListaParameter Par
        {
            get { return m_Par; }
            set
            {
                // Assigning the same reference raises no notification.
                if (m_Par == value)
                    return;

                m_Par = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Par"));
            }
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each Added action raises the count and any other action lowers it. For example, two
            // errors followed by one fix leave 1, so Tarolhat stays false until the second error
            // is cleared.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }

        /// <summary>
        /// Rebuilds the currency list from every currency type, using devrovnev as both code and
        /// display name; a null or empty result leaves the list empty.
        /// </summary>
        public void DevizaComboTolt()
        {
            List<BDevizaTip> cms = dbclient.GetAllDevizaTip();
            m_Devizak.Clear();
            if (cms!=null && cms.Count>0)
            {
                foreach (BDevizaTip cim in cms)
                {
                    m_Devizak.Add(new KodTablaStringClass() { Kod = cim.devrovnev, Nev = cim.devrovnev });
                }
            }
        }

        public List<KodTablaStringClass> Devizak
        {
            get
            {
                return m_Devizak;
            }
        }

        /// <summary>
        /// Returns false and changes nothing when no dates exist for m_Ev. Otherwise it appends
        /// every date in the order returned and selects the first as Par.FizBizDatum; for example,
        /// [d1, d2] sets FizBizDatum to d1.
        /// </summary>
        public Boolean SzamfejtComboTolt()
        {
            bool Sikeres = false;
            List<DateTime> res = dbclient.GetAllSzamfejtdat(m_Ev);
            if (res != null && res.Count > 0)
            {
                foreach (DateTime ev in res)
                {
                    m_Fizbizek.Add(ev);
                }
                Par.FizBizDatum = m_Fizbizek.ElementAt(0);
                Sikeres = true;
            }
            return Sikeres;
        }
        
        /// <summary>
        /// Checks the selection first, then saves the parameters, then produces output according to
        /// Par.Formatum; a failed check returns before anything is saved.
        /// </summary>
        private void ListaButton_Click(object sender, RoutedEventArgs e)
        {
            // Filter mode 1 needs at least one selected employee code and mode 2 at least one
            // selected org unit; other modes skip the check.
            if (Par.DolgozoSzures == 1 && KijeloltDolgkodok.Count == 0) 
            {
                MessageBox.Show("Nincs egyetlen dolgozó sem kijelölve a listázáshoz.", "Információ",MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            else if (Par.DolgozoSzures == 2)
            {
                int vane = 0;
                // m_Szervs is null when the org unit popup was never opened, so the count stays 0
                // and the message is shown.
                if (m_Szervs != null)
                {
                    vane = m_Szervs.Where(sz => sz.SzervKijelolt).Count();
                }
                if (vane == 0)
                {
                    MessageBox.Show("Nincs egyetlen szervezeti egység sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
            }

            // The current parameters are serialized and saved under an empty list id for this
            // user. Operation code 1 is used when a row already exists, and 0 otherwise.
            Berlistapar p = new Berlistapar();
            p.listakod = m_ListaKod;
            p.listaazon = string.Empty;
            p.accnev = prgvar.Aktuseradat.accnev;
            p.param = dbclient.BerListaParamXmlbe(m_Par.Record, p.listakod);
            if (dbclient.BerListaParamExists(p.listakod, p.listaazon, p.accnev))
                dbclient.BerListaParamMuv(p, 1);
            else dbclient.BerListaParamMuv(p, 0);

            // The email dialog is created here for every format, but only the format 2 branch uses
            // it.
            EmailKuldBeker kuldp = new  EmailKuldBeker(dbclient, false);
            kuldp.WindowTitle = "Fizetési bizonylat küldése emailben";
            kuldp.Owner = Window.GetWindow(this);
            if (Par.Formatum == 0)
            {
                // Default name: the company list folder, a fixed prefix and today's date as an
                // eight-digit year-month-day, with a .pdf extension; the user may change it in the
                // dialog.
                string default_filename = prgvar.ListaDirCeg + "Fizetési bizonylat_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
                ListaNevBeker p1 = new ListaNevBeker(default_filename);
                p1.Owner = Window.GetWindow(this);
                p1.WindowTitle = "Fizetési bizonylat";
                // ShowDialog returns a nullable bool, so only an explicit true goes on; Megjelenit
                // decides whether the PDF is opened or only a message is shown.
                if (p1.ShowDialog() == true)
                {
                    bool sz = p1.Megjelenit;
                    default_filename = p1.FileNev;
                    PdfListaIr(default_filename, sz);
                }
            }
            else if (Par.Formatum == 1)
            {
                string default_filename = prgvar.ListaDirCeg + "Fizetési bizonylat_" + DateTime.Today.ToString("yyyyMMdd") + ".xlsx";
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.InitialDirectory = prgvar.ListaDirCeg;
                dlg.Title = "Adja meg a létrehozandó fájl nevét";
                dlg.FileName = default_filename;
                dlg.Filter = "XLSX Fájlok (*.xlsx)|*.xlsx;";
                if (dlg.ShowDialog() == true)
                {
                    default_filename = dlg.FileName;
                    string errm = string.Empty;
                    // ExcelListaIr reports failure through its return value and the ref message;
                    // on success the file is opened through the shell with its associated program.
                    if (!ExcelListaIr(default_filename, ref errm))
                    {
                        MessageBox.Show("Hiba történt az export fájl létrehozása közben:" + Environment.NewLine + errm, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else 
                    {
                        Process.Start(default_filename);
                    }
                }
            }
            else if (Par.Formatum == 2)
            {
                // Fixed path in the company list folder. In recipient mode 0 the merged preview
                // PDF is written here, and the per-recipient file names are built from it.
                String filePath = prgvar.ListaDirCeg + "Fizetési bizonylat_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";

                List<int> cegmappakodok = new List<int>();
                if (m_Par.DolgozoSzures == 2)
                {
                    // Codes of the org units the user marked as selected.
                    cegmappakodok = m_Szervs.Where(sz => sz.SzervKijelolt).Select(sz => sz.SzervKod).ToList();
                }
                // Employee codes matching the parameters and selections are handed to the dialog
                // as KijDolgok.
                List<int> kijelolt = dbclient.GetFizbizListDolgok(m_Par.Record, cegmappakodok, KijeloltDolgkodok);

                kuldp.KijDolgok = kijelolt;
                // When SablonComboTolt(0) returns false, the dialog is never shown and nothing is
                // produced.
                if (kuldp.SablonComboTolt(0))
                {
                    if (kuldp.ShowDialog() == true)
                    {
                        bool sz = kuldp.Megjelenit;
                        m_CimzettTipus = kuldp.KivalTipusSzures;
                        m_SablonKuldeshez = kuldp.SablonRecord;
                        // Recipients are copied into m_Cimzettek so the PDF writer and the send
                        // loop work from this list after the dialog has closed.
                        m_Cimzettek.Clear();
                        foreach (var ecr in kuldp.CimzettekKuldeshez) {
                            m_Cimzettek.Add(ecr);
                        }
                        PdfListaIrEmailhez(filePath, sz);
                    }
                }
            }            
        }

        /// <summary>
        /// True only for the Excel format; ComboBox_SelectionChanged raises its change
        /// notification.
        /// </summary>
        public  bool KellJogcimBeker
        {
            get
            {
                return Par.Formatum == 1;
            }
        }

        public bool KellFromJogcimBeker
        {
            get
            {
                // True only when FizbizJogcimFrom is 1; comboJogcimFrom_SelectionChanged raises
                // its change notification.
                return Par.FizbizJogcimFrom == 1;
            }
        }

        private void kijelolButton_Click(object sender, RoutedEventArgs e)
        {
            switch (m_Par.DolgozoSzures)
            {
                // The org unit collection is loaded only once and reused, so marks made in an
                // earlier popup are still there the next time it opens.
                case 2:
                    if (m_Szervs == null)
                    {
                        SzervBetolt();
                    }
                    SzervKijelPopup wind1 = new SzervKijelPopup(m_Szervs);
                    wind1.WindowTitle = "Szervezeti egységek kijelölése";
                    wind1.ShowDialog();
                    break;
                case 1:
                    // The popup receives the current codes. KijeloltDolgkodok is rebuilt from the
                    // popup's records in dolgkijel_Closed.
                    DolgozoKijelolPopup uj = new DolgozoKijelolPopup(dbclient, KijeloltDolgkodok);
                    uj.Owner = Window.GetWindow(this);
                    uj.WindowTitle = "Dolgozók kijelölése";
                    uj.Closed += new EventHandler(dolgkijel_Closed);
                    uj.ShowDialog();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the selection from scratch: only records with DolgozoHozzarendelt set are kept,
        /// so an employee unmarked in the popup drops out.
        /// </summary>
        private void dolgkijel_Closed(object sender, EventArgs e)
        {
            var krl = sender as DolgozoKijelolPopup;
            if (krl != null)
            {
                KijeloltDolgkodok.Clear();
                foreach (MarkableDolgozoRecord mk in krl.DolgozoRecords)
                {
                    if (mk.DolgozoHozzarendelt)
                        KijeloltDolgkodok.Add(mk.DolgKod);
                }
            }
        }

        /// <summary>
        /// Creates one record for each org unit returned by GetAllSzerv, all unmarked.
        /// </summary>
        private void SzervBetolt()
        {
            m_Szervs = new ObservableCollection<MarkableSzervRecord>();
            List<Szerv> fres3 = dbclient.GetAllSzerv();
            foreach (Szerv cg2 in fres3)
            {
                m_Szervs.Add(new MarkableSzervRecord(cg2, false));
            }
        }

        private void JogcimKijelolButton_Click(object sender, RoutedEventArgs e)
        {
            // The left list holds the codes already chosen for m_Par.Ev and the right list holds
            // the rest; both are wrapped in editable records for the popup.
            ObservableCollection<EditableJogcimRecord> jobb_oldal = new ObservableCollection<EditableJogcimRecord>();
            ObservableCollection<EditableJogcimRecord> bal_oldal = new ObservableCollection<EditableJogcimRecord>();
            List<Jogcim> ki_jogcimek = dbclient.GetKivalJogcims(m_Par.Ev, m_Par.KivalJogcimek);
            List<Jogcim> nem_kivalossz_jogcimek = dbclient.GetNemKivalJogcims(m_Par.Ev, m_Par.KivalJogcimek);

            foreach (Jogcim js in ki_jogcimek)
            {
                EditableJogcimRecord jr = new EditableJogcimRecord(dbclient, js);
                bal_oldal.Add(jr);
            }

            foreach (Jogcim js in nem_kivalossz_jogcimek)
            {
                EditableJogcimRecord jr = new EditableJogcimRecord(dbclient, js);
                jobb_oldal.Add(jr);
            }
            var wind1 = new JogcimToltPopup(jobb_oldal, bal_oldal);
            wind1.KellAlkmodHozzarendelt = false;
            wind1.WindowTitle = "Listán megjelenítendő jogcímek";

            wind1.Closed += new EventHandler(Jogcimkijel_Closed);
            wind1.ShowDialog();
        }

        /// <summary>
        /// Removes its own handler. KivalJogcimek is replaced only when the dialog result is
        /// explicitly true; false or null keeps the previous codes.
        /// </summary>
        private void Jogcimkijel_Closed(object sender, EventArgs e)
        {
            var krl = sender as JogcimToltPopup;
            if (krl != null)
            {
                krl.Closed -= Jogcimkijel_Closed;
                if (krl.DialogResult != null)
                {
                    if (krl.DialogResult.Value)
                    {

                        m_Par.KivalJogcimek.Clear();
                        foreach (EditableJogcimRecord ejr in krl.KivJogcimRecords)
                        {
                            m_Par.KivalJogcimek.Add(ejr.JogcimKod);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes a sheet whose header row uses the first record's Oszlop1 names from column 4
        /// onward, after the name, birth date and tax number columns. Each data row writes its own
        /// Oszlop1 values in order from column 4. For example, three entries put headers in columns
        /// 4 to 6 and the first employee in row 2.
        /// </summary>
        private bool ExcelListaIr(string FileNev, ref string errormess)
        {
            bool sikeres = true;
            try
            {
                BerCsvcreate csvcreate = new BerCsvcreate("", prgvar.XlsPass);
                csvcreate.FileName = FileNev;
                List<int> cegmappakodok = new List<int>();
                if (m_Par.DolgozoSzures == 2)
                {
                    cegmappakodok = m_Szervs.Where(sz => sz.SzervKijelolt).Select(sz => sz.SzervKod).ToList();
                }

                List<FizbizListaAdat> fizbizlista = dbclient.GetFizbizListAdatForExcel(m_Par.Record, cegmappakodok, KijeloltDolgkodok);
                // i is the 1-based row being written and j is the column; both are advanced by
                // hand.
                int i = 1;
                int j = 0;
                // A single cell format object is reused for every cell; only the header row is
                // written while FontBold is set.
                MyExcelCella mk = new MyExcelCella();
                foreach (FizbizListaAdat fl in fizbizlista)
                {
                    // The header is written only on the first pass and i is then advanced, so data
                    // starts on row 2. An empty result writes no rows but still saves the file.
                    if (i == 1)
                    {
                        mk.FontBold = true;
                        csvcreate.CellaIr(i, 1, "Dolgozó neve");
                        csvcreate.CellaFont(i, 1, mk);
                        csvcreate.CellaIr(i, 2, "Születési dátum");
                        csvcreate.CellaFont(i, 2, mk);
                        csvcreate.CellaIr(i, 3, "Adószám");
                        csvcreate.CellaFont(i, 3, mk);
                        j = 4;
                        foreach (FizbizSor fs in fl.Oszlop1)
                        {
                            csvcreate.CellaIr(i, j, fs.JogMegnev);
                            csvcreate.CellaFont(i, j, mk);
                            j++;
                        }
                        i++;
                        mk.FontBold = false;
                    }
                    csvcreate.CellaIr(i, 1, fl.DolgNev);
                    csvcreate.CellaFont(i, 1, mk);
                    // A missing birth date is written as an empty cell so the following columns
                    // stay in place.
                    if (fl.Szuldat.HasValue)
                    {
                        csvcreate.CellaIr(i, 2,fl.Szuldat.Value.ToString("yyyy.MM.dd"));
                        csvcreate.CellaFont(i, 2, mk);
                    }
                    else
                    {
                        csvcreate.CellaIr(i, 2, "");
                        csvcreate.CellaFont(i, 2, mk);
                    } 
                    csvcreate.CellaIr(i, 3, fl.DolgAdoszam);
                    csvcreate.CellaFont(i, 3, mk);
                    j = 4;
                    foreach (FizbizSor fs in fl.Oszlop1)
                    {
                        csvcreate.CellaIr(i, j, (decimal)fs.Ertek);
                        csvcreate.CellaFont(i, j, mk);
                        j++;
                    }
                    i++;
                }

                // Only the three fixed columns are auto-fitted; the value columns keep their
                // default width.
                csvcreate.AutoFitColum(1);
                csvcreate.AutoFitColum(2);
                csvcreate.AutoFitColum(3);
                csvcreate.SaveasXlsx();
            }
            catch (Exception ex)
            {
                // Any exception is caught, its full text is passed back through errormess and
                // false is returned.
                errormess = ex.ToString();
                sikeres = false;
            }

            return sikeres;
        }

        /// <summary>
        /// Fetches the rows for the current selection and writes them with one of two PDF layouts
        /// chosen by FizbizListaFajta: 0 and 1 share FizbizIr and 2 uses FizbizOnrevizioIr.
        /// Megjelenit then decides between opening the file and showing a message.
        /// </summary>
        private void PdfListaIr(string FileNev, bool Megjelenit)
        {
            BerPdf bpdf = new BerPdf(FileNev, dbclient);
            string _errormess = String.Empty;
            bool rendben = true;
            List<int> cegmappakodok = new List<int>();
            if (m_Par.DolgozoSzures == 2)
            {
                cegmappakodok = m_Szervs.Where(sz => sz.SzervKijelolt).Select(sz => sz.SzervKod).ToList();
            }

            List<FizbizListaAdat> fizbizlista = dbclient.GetFizbizListAdat(m_Par.Record, cegmappakodok, KijeloltDolgkodok);
            if (Par.FizbizListaFajta == 0 || Par.FizbizListaFajta == 1)
            {
                rendben = bpdf.FizbizIr(fizbizlista, m_Par.Record, ref _errormess);
            }
            else if (Par.FizbizListaFajta == 2)
            {
                rendben = bpdf.FizbizOnrevizioIr(fizbizlista, m_Par.Record, ref _errormess);
            }

            if (rendben)
            {
                if (Megjelenit)
                {
                    prgvar.PdfView(FileNev, false);
                }
                else
                {
                    MessageBox.Show("A lista létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
            else
            {
                MessageBox.Show("Hiba történt lista létrehozása közben!" + Environment.NewLine + _errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public bool VanDevizas
        {
            get
            {
                // True when the company flag equals 1 and m_Ev is not earlier than EUValtEv.
                return prgvar.CegAltPar.VanDevizasDolgozo == 1 && !(prgvar.EUValtEv > m_Ev);
            }
        }

        /// <summary>
        /// In recipient mode 1 one PDF holds every fetched row. In mode 0 each recipient gets a
        /// temporary PDF with only their rows, and all these files are merged into FileNev for
        /// preview. Sending then starts only after the user confirms.
        /// </summary>
        private void PdfListaIrEmailhez(string FileNev, bool Megjelenit)
        {
            BerPdf bpdf = new BerPdf(FileNev, dbclient);
            string _errormess = String.Empty;
            bool rendben = true;
            List<int> cegmappakodok = new List<int>();
            if (m_Par.DolgozoSzures == 2)
            {
                cegmappakodok = m_Szervs.Where(sz => sz.SzervKijelolt).Select(sz => sz.SzervKod).ToList();
            }

            List<FizbizListaAdat> fizbizlista = dbclient.GetFizbizListAdat(m_Par.Record, cegmappakodok, KijeloltDolgkodok);
            if (m_CimzettTipus == 1)
            {
                if (Par.FizbizListaFajta == 0 || Par.FizbizListaFajta == 1)
                {
                    rendben = bpdf.FizbizIr(fizbizlista, m_Par.Record, ref _errormess);
                }
                else if (Par.FizbizListaFajta == 2)
                {
                    rendben = bpdf.FizbizOnrevizioIr(fizbizlista, m_Par.Record, ref _errormess);
                }
            }
            else if (m_CimzettTipus == 0)
            {
                List<string> osszefuzendo_pdfk = new List<string>();
                foreach (var cimzett in m_Cimzettek)
                {
                    // Keeps only the rows whose DolgKod equals the recipient's CimzettId; for
                    // example, recipient id 17 receives only rows with DolgKod 17.
                    var ec_lista = fizbizlista.Cast<FizbizListaAdat>().Where(fl => fl.DolgKod == cimzett.CimzettId).ToList<FizbizListaAdat>();
                    // A new GUID name in the temporary folder gives each recipient a separate
                    // file.
                    string file_neve = prgvar.ListaDirCegTemp + String.Format("{0}.pdf", Guid.NewGuid());
                    BerPdf bpdf2 = new BerPdf(file_neve, dbclient);
                    // Each recipient's merge list is reset to just its own temporary file; the
                    // send loop merges it again into a named attachment.
                    cimzett.OsszefuzendoPdfk.Clear();
                    cimzett.OsszefuzendoPdfk.Add(file_neve);
                    osszefuzendo_pdfk.Add(file_neve);
                    if (Par.FizbizListaFajta == 0 || Par.FizbizListaFajta == 1)
                    {
                        rendben = bpdf2.FizbizIr(ec_lista, m_Par.Record, ref _errormess);
                        if (!rendben)
                        {
                            // The first failed write stops the loop, but the files listed so far
                            // are still merged below.
                            break;
                        }
                    }
                    else if (Par.FizbizListaFajta == 2)
                    {
                        rendben = bpdf2.FizbizOnrevizioIr(ec_lista, m_Par.Record, ref _errormess);
                        if (!rendben)
                        {
                            break;
                        }
                    }
                }

                // Produces the combined preview file from every per-recipient file.
                bpdf.PdfReport.PdfOsszefuz(osszefuzendo_pdfk, FileNev, ref _errormess);
            }

            if (rendben)
            {
                if (Megjelenit)
                {
                    prgvar.PdfView(FileNev, false);
                }
                else
                {
                    MessageBox.Show("A lista létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                
                // Emails are sent only after the user confirms; the progress dialog runs the loop
                // and shows each recipient's name as it goes.
                if (MessageBox.Show("Küldhetem az emailt a listával?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    Bceg gcs = dbclient.GetBcegAdatForList();
                    ProgressDialogResult retv = ProgressDialog.ProgressDialog.Execute(System.Windows.Application.Current.MainWindow,"Emailek küldése...",
                  (bw, we) =>
                  {
                      foreach (var cls in m_Cimzettek)
                      {
                          ProgressDialog.ProgressDialog.Report(bw, cls.CimzettNev);

                          // In recipient mode 1 every recipient gets the same combined file.
                          String filename = FileNev;
                          if (m_CimzettTipus == 0)
                          {
                              // Per-recipient file name: the same folder, then a folder-safe form
                              // of the recipient name, an underscore, the base name and the
                              // extension.
                              filename = Path.GetDirectoryName(FileNev)+"\\"+strproc.CegnevbolKonyvtarnev(cls.CimzettNev)+"_"+Path.GetFileNameWithoutExtension(FileNev)+Path.GetExtension(FileNev);
                              bpdf.PdfReport.PdfOsszefuz(cls.OsszefuzendoPdfk, filename, ref _errormess);
                          }

                          MailKuldo mk;
                          string levelszoveg;

                          // The copy that is sent goes to the sent-lists folder, with the time
                          // down to milliseconds (HHmmssfff) added to the name so repeated sends
                          // get different names.
                          string filename_dolgozoe = prgvar.ListaDirCegKuldott + Path.GetFileNameWithoutExtension(filename) + DateTime.Now.ToString("HHmmssfff") + Path.GetExtension(filename);
                          // When the flag is 1 the attachment is encrypted with a password
                          // Base64-decoded from CimzettKod; otherwise the file is copied. A
                          // failure sets rendben to false and stops the remaining recipients.
                          if (smtp.CsatoltFajlKodolt == 1)
                          {
                              string jelszo = strproc.Base64Decode(cls.CimzettKod);
                              if (!bpdf.PdfReport.PdfElkodol(filename, filename_dolgozoe, jelszo, ref _errormess))
                              {
                                  MessageBox.Show("Hiba történt a pdf kódolása közben", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                  rendben = false;
                                  break;
                              }
                          }
                          else
                          {
                              try
                              {
                                  File.Copy(filename, filename_dolgozoe);
                              }
                              catch (Exception ex)
                              {
                                  MessageBox.Show("Hiba történt a pdf másolása közben: " + ex.ToString(), "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                  rendben = false;
                                  break;
                              }
                          }

                          // The subject comes from the template, and the $nev and $cegnev
                          // placeholders in the body are replaced with the recipient name and the
                          // company name.
                          mk = new MailKuldo(smtp, cls.CimzettEmail);
                          mk.Targy = m_SablonKuldeshez.SablonTargy;
                          levelszoveg = m_SablonKuldeshez.SablonSzoveg;
                          levelszoveg = levelszoveg.Replace("$nev", cls.CimzettNev);
                          levelszoveg = levelszoveg.Replace("$cegnev", gcs.ceg_nev);
                          mk.MailSzoveg = levelszoveg;
                          mk.CimzettNev = cls.CimzettNev;
                          mk.FileNev = filename_dolgozoe;
                          // A failed send stops the loop; recipients handled before it have
                          // already been sent and logged.
                          if (!mk.Kuld(ref _errormess))
                          {
                              MessageBox.Show(cls.CimzettNev + Environment.NewLine + "Hiba történt az email küldés közben :" + Environment.NewLine + _errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                              rendben = false;
                              break;
                          }
                          // A log entry is written only after a successful send; the result of
                          // writing it is not checked.
                          EmailNaplo en = new EmailNaplo
                          {
                              kruserid = prgvar.Aktuseradat.kruserid,
                              cimzett_email = cls.CimzettEmail,
                              kuldes_ido = DateTime.Now,
                              cimzett_nev = cls.CimzettNev,
                              level_targy = mk.Targy
                          };
                          dbclient.EmailNaploMuv(en, 0, ref _errormess);
                      }
                  }, ProgressDialogSettings.WithSubLabel);
                    // rendben is captured by the lambda, so any failure inside the loop suppresses
                    // this success message.
                    if (rendben)
                    {
                        MessageBox.Show("Az emailek küldése sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                }
            }
            else
            {
                MessageBox.Show("Hiba történt lista létrehozása közben!" + Environment.NewLine + _errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// The format combo box affects KellJogcimBeker, so its change notification is raised here.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("KellJogcimBeker"));
        }

        private void JogcimHozzarendelButton_Click(object sender, RoutedEventArgs e)
        {
            // The popup is opened for the year of the selected date; FizBizDatum is read through
            // .Value.
            JogcimFizbizToltPopup wind = new JogcimFizbizToltPopup(dbclient, m_Par.FizBizDatum.Value.Year);
            wind.WindowTitle = "Fizetési bizonylaton megjelenítendő jogcímek";
            wind.ShowDialog();
        }

        /// <summary>
        /// The source combo box affects KellFromJogcimBeker, so its change notification is raised
        /// here.
        /// </summary>
        private void comboJogcimFrom_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("KellFromJogcimBeker"));
        }
    }
}
