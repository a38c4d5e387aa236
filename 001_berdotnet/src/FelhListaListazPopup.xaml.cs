/*
 * A WPF dialog collects the settings for one user-defined list described by a list header record,
 * checks them, and stores them per user. It then produces the list as a PDF, an xlsx file, or PDFs
 * sent by email. The constructor loads the saved settings, creates the list processor and fills
 * the settlement-date and currency choices. Child popups record which employees, organizational
 * units and jogcims are selected, and those choices stay in fields. ListazButton_Click runs the
 * whole sequence: it validates, saves, asks for a file name or recipients, and generates output
 * under a progress dialog. It then merges, displays or sends the result.
 */
using berdotnet.ProgressDialog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet
{
    public partial class FelhListaListazPopup : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Parameter object that the window exposes through Par. ListaParameterBeolvas replaces it,
        /// and its Record is serialized and saved each time a list is run.
        /// </summary>
        private EditableListaParameter m_Par;
        private EditableKexfejRecord m_KexfejRecord;
        private TPDFReport m_PdfReport;
        private short m_Ev;
        /// <summary>
        /// Fixed list code shared by every instance. Together with the list id and account name it
        /// keys the saved parameter rows, and it is also passed to the jogcim popup.
        /// </summary>
        private static int m_ListaKod = 664;

        /// <summary>
        /// SMTP settings read once in the constructor. Their CsatoltFajlKodolt flag decides whether
        /// attachments are encrypted or plainly copied.
        /// </summary>
        private SmptBeallitas smtp;
        private EditableEmailSablonRecord m_SablonKuldeshez;
        /// <summary>
        /// Taken from the email dialog. A value of 0 makes generation run separately for each
        /// recipient, so each recipient gets their own merged PDF. Any other value attaches the one
        /// merged list file for every recipient.
        /// </summary>
        private short m_CimzettTipus;
        public event PropertyChangedEventHandler PropertyChanged;
        private string m_WindowTitle = "";
        private berdataprovider dbclient = null;
        private string m_listafilenev = string.Empty;
        private ParameterezettListaClass m_PLC = null;
        /// <summary>
        /// Incremented and decremented by Validation_Error as binding errors appear and clear.
        /// </summary>
        private int m_ErrorCount = 0;
        /// <summary>
        /// Settlement dates for the year, filled by SzamfejtComboTolt.
        /// </summary>
        private List<DateTime> m_Fizbizek = new List<DateTime>();
        /// <summary>
        /// Stays null until filter mode 2 or 3 first needs it. The same collection is then handed
        /// to the popup, so marks made there persist between openings.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<MarkableSzervRecord> m_Szervs = null;
        /// <summary>
        /// Employment ids chosen in DolgAlkKijelolPopup. The list is rebuilt whenever that popup
        /// closes.
        /// </summary>
        private List<int> KijeloltDolgAlkIdk = new List<int>();
        /// <summary>
        /// Recipients copied from the email dialog. In per-recipient mode each record also collects
        /// the PDF parts produced for it.
        /// </summary>
        private List<EditableEmailCimzettRecord> m_Cimzettek = new List<EditableEmailCimzettRecord>();
        /// <summary>
        /// Currency choices. The first entry is always HUF with an empty code.
        /// </summary>
        private List<KodTablaStringClass> m_Devizak = new List<KodTablaStringClass>();

        /// <summary>
        /// The order matters here. ListaParameterBeolvas must run before SzamfejtComboTolt, because
        /// the latter writes Par.FizBizDatum. m_Ev must also be assigned first, since it selects
        /// the year of the settlement dates. The processor is built from the header's own Ev.Value,
        /// not from the ev argument.
        /// </summary>
        public FelhListaListazPopup(berdataprovider DBClient, EditableKexfejRecord kexfejrec, short ev)
        {
            InitializeComponent();
            DataContext = this;

            dbclient = DBClient;

            KexfejRecord = kexfejrec;
            // Uses the header's key so that the settings saved for this list and user are
            // reloaded.
            ListaParameterBeolvas(kexfejrec.KexFejKod);

            m_PLC = new ParameterezettListaClass(dbclient, kexfejrec.Ev.Value);
            string rpath = strproc.PdfDllPath();
            m_PdfReport = new TPDFReport(rpath, false);
            m_Ev = ev;

            // The same SMTP settings serve every email sent from this window.
            smtp = dbclient.SmtpKiolvasKiolvas();

            // Picks the first settlement date as the default. This overrides any date restored
            // from the saved settings.
            SzamfejtComboTolt();
            if (VanDevizas)
            {
                DevizaComboTolt();
            }
        }

        /// <summary>
        /// Reads a global company parameter. When it is false, DevizaComboTolt is never called and
        /// Devizak stays empty.
        /// </summary>
        public bool VanDevizas
        {
            get { return prgvar.CegAltPar.VanDevizasDolgozo == 1; }
        }

        /// <summary>
        /// Rebuilds the list from scratch. For example, two currency types from the database give
        /// three entries: HUF, then both names, each used as code and display text. A null or empty
        /// result leaves only HUF.
        /// </summary>
        public void DevizaComboTolt()
        {
            List<BDevizaTip> devizak = dbclient.GetAllDevizaTip();
            m_Devizak.Clear();

            m_Devizak.Add(new KodTablaStringClass() { Kod = string.Empty, Nev = "HUF" });
            if (devizak != null && devizak.Count() > 0)
            {
                foreach (var item in devizak)
                {
                    m_Devizak.Add(new KodTablaStringClass() { Kod = item.devrovnev, Nev = item.devrovnev });
                }
            }
        }

        public short Ev
        {
            get { return m_Ev; }
            set
            {
                m_Ev = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Ev"));
            }
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        /// <summary>
        /// The following flags come directly from the list header. Each one tells whether a given
        /// input is relevant for this list.
        /// </summary>
        public bool KellJogcimBeker
        {
            get { return m_KexfejRecord.JogcimBeker == 1; }
        }

        /// <summary>
        /// Exactly one of this flag and KellDatumIntervallumBeker is true when Szamfejtdat is 0 or
        /// 1. For any other value both are false.
        /// </summary>
        public bool KellSzamfejtdatBeker
        {
            get { return m_KexfejRecord.Szamfejtdat == 1; }
        }

        public bool KellNullaOpcioBeker
        {
            // True when the header names a column for the zero-display condition. A blank or
            // whitespace-only name counts as none.
            get { return !string.IsNullOrWhiteSpace(m_KexfejRecord.NullaMegjelFeltetelOszlop); }
        }
        public bool KellNegyedevesBeker
        {
            get { return m_KexfejRecord.NegyedevKerdesKell == 1;}
        }
        public bool KellDevizanemBeker
        {
            get { return m_KexfejRecord.Devizanem == 1; }
        }
        public List<KodTablaStringClass> Devizak
        {
            get { return m_Devizak; }
        }

        public bool KellDatumIntervallumBeker
        {
            get { return m_KexfejRecord.Szamfejtdat == 0; }
        }

        public EditableListaParameter Par
        {
            get { return m_Par; }
            set
            {
                // A reference comparison, so assigning the same object raises no notification.
                if (m_Par == value) return;
                m_Par = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Par"));
            }
        }

        /// <summary>
        /// Looks up the saved row by list code, list id and the current account. When no row
        /// exists, a default ListaParameter is used. Because m_Par is set directly, bypassing the
        /// Par setter, the change notification is raised by hand.
        /// </summary>
        private void ListaParameterBeolvas(string lkod)
        {
            ListaParameter parameter = new ListaParameter();
            Berlistapar rec = dbclient.GetBerListaParam(m_ListaKod,lkod, prgvar.Aktuseradat.accnev);
            if (rec != null)
            {
                parameter = dbclient.BerListaParamXmlbol(rec.param);
            }
            m_Par = new EditableListaParameter(m_ListaKod, parameter);

            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Par"));
        }

        public EditableKexfejRecord KexfejRecord
        {
            get { return m_KexfejRecord; }
            set
            {
                m_KexfejRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("KexfejRecord"));
            }
        }

        /// <summary>
        /// Added errors increment the counter and removed ones decrement it, so it returns to zero
        /// once every field is valid. Each change raises a notification for Tarolhat.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Any left-button press on the window starts a drag, so the window can be moved from
            // anywhere on its surface.
            MouseLeftButtonDown += delegate { DragMove(); };
        }

        /// <summary>
        /// The checks below run in order. The first failing check shows a message and returns
        /// before anything is saved or generated.
        /// </summary>
        private void ListazButton_Click(object sender, RoutedEventArgs e)
        {
            if (KexfejRecord.JogcimBeker == 1)
            {
                if (m_Par.KivalJogcimek.Count == 0)
                {
                    MessageBox.Show("A(z) " + KexfejRecord.Megnevezes + " listához nincs kijelölve egyetlen jogcím sem! ", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            // When Szamfejtdat is 1, a settlement date is required. When it is 0, a start date and
            // an end date are required instead. Later code relies on this when it reads .Value on
            // these dates.
            if (KexfejRecord.Szamfejtdat == 1)
            {
                if (!m_Par.FizBizDatum.HasValue)
                {
                    MessageBox.Show("A(z) " + KexfejRecord.Megnevezes + " listához meg kell adni a számfejtés dátumát! ", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            if (KexfejRecord.Szamfejtdat == 0)
            {
                if (!m_Par.Datumtol.HasValue)
                {
                    MessageBox.Show("A(z) " + KexfejRecord.Megnevezes + " listához meg kell adni a listázás kezdő dátumát! ", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                if (!m_Par.Datumig.HasValue)
                {
                    MessageBox.Show("A(z) " + KexfejRecord.Megnevezes + " listához meg kell adni a listázás befejező dátumát! ", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            // Filter mode 1 needs selected employments. Modes 2 and 3 need selected organizational
            // units, and a never-loaded unit list counts as none.
            if (Par.DolgAlkSzures == 1)
            {
                if (KijeloltDolgAlkIdk.Count == 0)
                {
                    MessageBox.Show("Nincs egyetlen dolgozó sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            if (Par.DolgAlkSzures == 2 || Par.DolgAlkSzures == 3)
            {
                int kijelSzervek = 0;
                if (m_Szervs != null)
                {
                    kijelSzervek = (from sz in m_Szervs
                                    where sz.SzervKijelolt
                                    select sz).Count();
                }
                if (kijelSzervek == 0)
                {
                    MessageBox.Show("Nincs egyetlen szervezeti egység sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }

            // The template file must exist on disk before any work starts.
            if (!File.Exists(KexfejRecord.SablonNevEleresiUttal))
            {
                MessageBox.Show("A listához tartozó sablon nem létezik.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // The settings are saved before the file or email dialog opens, so they persist even
            // if the user cancels there. Mode 1 is used when a row already exists, mode 0
            // otherwise.
            Berlistapar brp = new Berlistapar();
            brp.listakod = m_ListaKod;
            brp.listaazon = KexfejRecord.KexFejKod;
            brp.accnev = prgvar.Aktuseradat.accnev;
            brp.param = dbclient.BerListaParamXmlbe(m_Par.Record, brp.listakod);

            if (dbclient.BerListaParamExists(brp.listakod, brp.listaazon, brp.accnev)) dbclient.BerListaParamMuv(brp, 1);
            else dbclient.BerListaParamMuv(brp, 0);


            // Created here but shown only for format 2. The second argument is true when the
            // header's Osszesit is 0.
            EmailKuldBeker msgbox = new EmailKuldBeker(dbclient, KexfejRecord.Osszesit == 0);
            msgbox.WindowTitle = "Felhasználói listák küldése emailben";
            msgbox.Owner = Window.GetWindow(this);

            // tovabb becomes true only when the email dialog is confirmed. Send or copy failures
            // reset it, and it controls the final success message. megjelenit defaults to true.
            bool tovabb = false;
            bool megjelenit = true;
            var emaildolg = new List<DolgDolgalk>();

            // Unit codes feed the database queries, while the full records go to the processor.
            List<int> KijeloltSzervek = new List<int>();
            if (Par.DolgAlkSzures == 2 || Par.DolgAlkSzures == 3)
            {
                // For filters 2 and 3 the check above has already returned when nothing is
                // selected, so m_Szervs is loaded here.
                KijeloltSzervek = (from sz in m_Szervs
                                   where sz.SzervKijelolt
                                   select sz.SzervKod).ToList();
                m_PLC.KijeloltSzervek = (from sz in m_Szervs
                                   where sz.SzervKijelolt
                                   select sz).ToList();
            }

            // Format 0 means a PDF. The suggested name is the company list folder, the list name,
            // an underscore, today's date as yyyyMMdd, and .pdf. Cancelling the name dialog ends
            // the click with nothing generated.
            if (Par.Formatum == 0)
            {
                m_listafilenev = prgvar.ListaDirCeg + KexfejRecord.Megnevezes + "_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
                ListaNevBeker filenevbeker = new ListaNevBeker(m_listafilenev);
                filenevbeker.WindowTitle = KexfejRecord.Megnevezes;
                filenevbeker.Owner = this;
                if ((filenevbeker.ShowDialog()).GetValueOrDefault() == true)
                {
                    megjelenit = filenevbeker.Megjelenit;
                    m_listafilenev = filenevbeker.FileNev;
                }
                else
                {
                    return;
                }
            }
            else if (Par.Formatum == 1)
            {
                // Format 1 means xlsx. The processor's output folder is set to the full path of
                // the folder the user picked.
                m_listafilenev = prgvar.ListaDirCeg + KexfejRecord.Megnevezes + "_" + DateTime.Today.ToString("yyyyMMdd") + ".xlsx";
                ExcelNevBeker filenevbeker = new ExcelNevBeker(m_listafilenev);
                filenevbeker.Owner = this;
                filenevbeker.WindowTitle = KexfejRecord.Megnevezes;
                if ((filenevbeker.ShowDialog()).GetValueOrDefault() == true)
                {
                    megjelenit = filenevbeker.Megjelenit;
                    m_listafilenev = filenevbeker.FileNev;
                    m_PLC.XlsxDir = strproc.Teljesutvonal(Path.GetDirectoryName(m_listafilenev));
                }
                else
                {
                    return;
                }

            }
            else if (Par.Formatum == 2)
            {
                // Format 2 means a PDF sent by email. The date bounds fall back to the settlement
                // date for whichever end is missing. Validation guarantees that either both range
                // dates or the settlement date are set.
                m_listafilenev = prgvar.ListaDirCeg + KexfejRecord.Megnevezes + "_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";

                DateTime tol = m_Par.Datumtol.HasValue ? m_Par.Datumtol.Value : m_Par.FizBizDatum.Value;
                DateTime ig = m_Par.Datumig.HasValue ? m_Par.Datumig.Value : m_Par.FizBizDatum.Value;

                // Collects the candidate employees for the recipient choice using the same filter
                // modes as generation. An unknown mode leaves the list empty.
                switch (Par.DolgAlkSzures)
                {
                    case 0:
                        emaildolg = dbclient.GetAllDolgDolgAlk((short)m_Par.TermSzemelySzures);
                        break;
                    case 1:
                        emaildolg = dbclient.GetAllDolgDolgAlkForDolgalkok(KijeloltDolgAlkIdk, (short)m_Par.TermSzemelySzures);
                        break;
                    case 2:
                        emaildolg = dbclient.GetAllDolgDolgAlkForSzervek(KijeloltSzervek, (short)m_Par.TermSzemelySzures);
                        break;
                    case 3:
                        emaildolg = dbclient.GetSzamfejtettDolgDolgAlk(tol, ig, KijeloltSzervek, (short)m_Par.TermSzemelySzures);
                        break;
                    case 4:
                        emaildolg = dbclient.GetSzamfejtettDolgDolgAlk(tol, ig, (short)m_Par.TermSzemelySzures);
                        break;
                }

                // Each employee code appears once, even when an employee has several employment
                // rows.
                List<int> h = emaildolg.Select(d => d.DolgKod).Distinct().ToList();
                msgbox.KijDolgok =  h;

                // When SablonComboTolt returns false, the dialog is skipped. The recipient list
                // and recipient type then keep their earlier values, and tovabb stays false.
                if (msgbox.SablonComboTolt(0))
                {
                    tovabb = (bool)(msgbox.ShowDialog());
                    if (!tovabb) return;
                    megjelenit = msgbox.Megjelenit;

                    m_CimzettTipus = msgbox.KivalTipusSzures;
                    m_SablonKuldeshez = msgbox.SablonRecord;
                    m_Cimzettek.Clear();
                    foreach (var item in msgbox.CimzettekKuldeshez)
                    {
                        m_Cimzettek.Add(item);
                    }
                }
            }

            bool siker = false;
            string _errormess = string.Empty;

            // Generation runs under the invariant culture. The previous culture is restored in the
            // finally block, including on cancellation.
            var oldCulture = Thread.CurrentThread.CurrentCulture;

            // The processor's accumulated PDF list and written-file count are reset, so results
            // from an earlier run are not merged again.
            m_PLC.OsszeFuzendoPdfk.Clear();
            m_PLC.KiIrtDb = 0;
            m_PLC.ListaFileNev = m_listafilenev;
            Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            try
            {
                ProgressDialogResult result = ProgressDialog.ProgressDialog.Execute(
                        Application.Current.MainWindow, "Lista állományok előállítása...",
                        (bw, we) =>
                        {
                            // When the check reports cancellation, the work delegate returns at
                            // once.
                            if (ProgressDialog.ProgressDialog.ReportWithCancellationCheck(bw, we, KexfejRecord.Megnevezes))
                                return;

                            // pdf esetén, ha küldés email formában történik, akkor minden cimzetthez más pdf - ek generálódnak
                            if (Par.Formatum == 2 && m_CimzettTipus == 0)
                            {
                                // For example, a recipient whose CimzettId is 17 is processed only
                                // with the emaildolg rows whose DolgKod is 17. If there are
                                // several employments, that can be more than one row. The first
                                // failing recipient stops the loop with siker false.
                                foreach (var cimzrecord in m_Cimzettek)
                                {
                                    m_PLC.OsszeFuzendokCimzetthez.Clear(); // ezt ide !
                                    m_PLC.Listazandok.Clear();
                                    m_PLC.Listazandok = (from dd in emaildolg
                                                                 where dd.DolgKod == cimzrecord.CimzettId
                                                                 select dd).ToList();

                                    m_PLC.Par = m_Par;
                                    siker = m_PLC.EgyListaFeldolgoz(KexfejRecord, ref _errormess, bw, we);
                                    if (!siker) break;

                                    // The parts are copied out because the processor's own
                                    // per-recipient list is cleared for the next recipient.
                                    cimzrecord.OsszefuzendoPdfk.Clear(); // ezt a legutóbbi állapot miatt kell - készülő listára vonatkozó cimzettenként 1 db email megvalósításához
                                    foreach (var item in m_PLC.OsszeFuzendokCimzetthez)
                                    {
                                        cimzrecord.OsszefuzendoPdfk.Add(item);
                                    }
                                }
                            }
                            else
                            {
                                // The rows are queried again here instead of reusing emaildolg. In
                                // modes 3 and 4 the settlement date serves as both bounds when
                                // Szamfejtdat is 1; otherwise the entered range is used.
                                m_PLC.Listazandok.Clear();
                                switch (Par.DolgAlkSzures)
                                {
                                    case 0:
                                        m_PLC.Listazandok = dbclient.GetAllDolgDolgAlk((short)m_Par.TermSzemelySzures);
                                        break;
                                    case 1:
                                        m_PLC.Listazandok = dbclient.GetAllDolgDolgAlkForDolgalkok(KijeloltDolgAlkIdk, (short)m_Par.TermSzemelySzures);
                                        break;
                                    case 2:
                                        m_PLC.Listazandok = dbclient.GetAllDolgDolgAlkForSzervek(KijeloltSzervek, (short)m_Par.TermSzemelySzures);
                                        break;
                                    case 3:
                                        if (KexfejRecord.Szamfejtdat == 1)
                                            m_PLC.Listazandok = dbclient.GetSzamfejtettDolgDolgAlk(m_Par.FizBizDatum.Value, m_Par.FizBizDatum.Value, KijeloltSzervek, (short)m_Par.TermSzemelySzures);
                                        else
                                            m_PLC.Listazandok = dbclient.GetSzamfejtettDolgDolgAlk(m_Par.Datumtol.Value, m_Par.Datumig.Value, KijeloltSzervek, (short)m_Par.TermSzemelySzures);
                                        break;
                                    case 4:
                                        if (KexfejRecord.Szamfejtdat == 1)
                                            m_PLC.Listazandok = dbclient.GetSzamfejtettDolgDolgAlk(m_Par.FizBizDatum.Value, m_Par.FizBizDatum.Value,  (short)m_Par.TermSzemelySzures);
                                        else
                                            m_PLC.Listazandok = dbclient.GetSzamfejtettDolgDolgAlk(m_Par.Datumtol.Value, m_Par.Datumig.Value, (short)m_Par.TermSzemelySzures);
                                        break;
                                }

                                m_PLC.Par = m_Par;
                                // Marks the header as a user-defined list before it reaches the
                                // processor.
                                KexfejRecord.FelhasznaloiLista = 1;

                                siker = m_PLC.EgyListaFeldolgoz(KexfejRecord, ref _errormess, bw, we);
                            }
                           
                        },
                        ProgressDialogSettings.WithSubLabelAndCancel);

                // On cancellation a message is shown and the method returns without setting
                // DialogResult, so the window stays open.
                if (result.Cancelled)
                {
                    Thread.CurrentThread.CurrentCulture = oldCulture;

                    MessageBox.Show("A lista készítés félbeszakadt.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);

                    return;
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = oldCulture;
            }

            if (siker == true)
            {
                // Both PDF formats merge the collected parts into m_listafilenev. For email, this
                // produces a combined copy of what is sent.
                if (Par.Formatum == 0 || Par.Formatum == 2) // pdf esetén ha email formában küldjük, akkor is van egy, a kiküldött pdf - fel megegyező de előbb létrehozott pdf - ünk 
                {
                    m_PdfReport.PdfOsszefuz(m_PLC.OsszeFuzendoPdfk, m_listafilenev, ref _errormess);
                }
                else if (Par.Formatum == 1)
                {
                    // An xlsx result is opened only when exactly one file was written. If three
                    // files were written, for instance, megjelenit becomes false and the success
                    // message appears instead.
                    if (megjelenit)
                    {
                        if (m_PLC.KiIrtDb == 1) megjelenit = true; else megjelenit = false;
                    }
                }
            }
            if (siker == true)
            {
                bool ee = true;

                if (megjelenit)
                {
                    if (Par.Formatum == 0)
                    {
                        prgvar.PdfView(m_listafilenev, false);
                    }
                    else if (Par.Formatum == 1)
                    {
                        // The xlsx file is opened through the shell, using the file name the
                        // processor holds.
                        System.Diagnostics.Process.Start(m_PLC.ListaFileNev);
                    }
                    else if (Par.Formatum == 2)
                    {
                        prgvar.PdfView(m_listafilenev, false);

                        // Only this confirmation can stop sending. If display was declined, ee
                        // stays true and the emails go out without asking.
                        ee = (MessageBox.Show("Küldhetem az emailt a listával?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK);
                    }
                }
                else
                {
                    MessageBox.Show("A lista létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                }

                if (Par.Formatum == 2 & ee)
                {
                    // The company record supplies the value for the $cegnev placeholder in every
                    // message.
                    var cegrec = dbclient.GetBcegAdatForList();

                    ProgressDialogResult result = ProgressDialog.ProgressDialog.Execute(
                            Application.Current.MainWindow, "Emailek küldése...",
                            (bw, we) =>
                            {
                                foreach (var cimzrecord in m_Cimzettek)
                                {
                                    ProgressDialog.ProgressDialog.Report(bw, cimzrecord.CimzettNev);

                                    string fileneve = m_listafilenev;
                                    // In per-recipient mode, each recipient's parts are merged
                                    // into their own file. That file sits next to the list file,
                                    // and its name starts with a folder-safe form of the recipient
                                    // name, followed by an underscore.
                                    if (m_CimzettTipus == 0)
                                    {
                                        fileneve = Path.GetDirectoryName(m_listafilenev) + "\\" + strproc.CegnevbolKonyvtarnev(cimzrecord.CimzettNev ) + "_" + Path.GetFileNameWithoutExtension(m_listafilenev) + Path.GetExtension(m_listafilenev);
                                        m_PdfReport.PdfOsszefuz(cimzrecord.OsszefuzendoPdfk, fileneve, ref _errormess);
                                    }

                                    // The attachment is a copy in the sent-lists folder. A suffix
                                    // from hours through milliseconds is added to the base name,
                                    // keeping repeated sends of the same file apart.
                                    string melleklete = prgvar.ListaDirCegKuldott + Path.GetFileNameWithoutExtension(fileneve) + DateTime.Now.ToString("HHmmssfff") + Path.GetExtension(fileneve);
                                    if (smtp.CsatoltFajlKodolt == 1)
                                    {
                                        // The encryption password is the recipient's
                                        // Base64-decoded code. A failure stops the remaining
                                        // recipients.
                                        string enkod = strproc.Base64Decode(cimzrecord.CimzettKod);
                                        if (!m_PdfReport.PdfElkodol(fileneve, melleklete, enkod, ref _errormess))
                                        {
                                            MessageBox.Show("Hiba történt a pdf kódolása közben", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                            tovabb = false;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // File.Copy without overwrite throws if the target
                                            // exists. The exception is caught, shown, and stops
                                            // the loop.
                                            File.Copy(fileneve, melleklete);
                                        }
                                        catch (Exception ex)
                                        {
                                            MessageBox.Show("Hiba történt a pdf másolása közben: " + ex.ToString(), "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                            tovabb = false;
                                            break;
                                        }
                                    }

                                    MailKuldo mailkuldo = new MailKuldo(smtp, cimzrecord.CimzettEmail);
                                    mailkuldo.Targy = m_SablonKuldeshez.SablonTargy;

                                    // The template body gets the recipient name in place of $nev
                                    // and the company name in place of $cegnev.
                                    string msg = m_SablonKuldeshez.SablonSzoveg;
                                    msg = msg.Replace("$nev", cimzrecord.CimzettNev);
                                    msg = msg.Replace("$cegnev", cegrec.ceg_nev);

                                    mailkuldo.MailSzoveg = msg;
                                    mailkuldo.CimzettNev = cimzrecord.CimzettNev;
                                    mailkuldo.FileNev = melleklete;

                                    // Each successful send is logged with the user, the address,
                                    // the time, the name and the subject. A failure stops the
                                    // loop, but emails already sent to earlier recipients remain
                                    // sent.
                                    if (mailkuldo.Kuld(ref _errormess))
                                    {
                                        EmailNaplo eNaplo = new EmailNaplo()
                                        {
                                            kruserid = prgvar.Aktuseradat.kruserid,
                                            cimzett_email = cimzrecord.CimzettEmail,
                                            kuldes_ido = DateTime.Now,
                                            cimzett_nev = cimzrecord.CimzettNev,
                                            level_targy = mailkuldo.Targy
                                        };

                                        dbclient.EmailNaploMuv(eNaplo, 0, ref _errormess);
                                    }
                                    else
                                    {
                                        MessageBox.Show(cimzrecord.CimzettNev + Environment.NewLine + "Hiba történt az email küldés közben :" + Environment.NewLine + _errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                        tovabb = false;
                                        break;
                                    }
                                }
                            }, 
                            ProgressDialogSettings.WithSubLabel);

                    // This message appears only when the email dialog was confirmed and every
                    // recipient succeeded.
                    if (tovabb)
                    {
                        MessageBox.Show("Az emailek küldése sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    }

                    // az összefűzendő pdf - eket átmenetileg létrehoztuk csak mail csatolmányok létrehozására, ezért törölni kell
                    foreach (var item in m_PLC.OsszeFuzendoPdfk)
                    {
                        if (File.Exists(item))
                        {
                            File.Delete(item);
                        }
                    }
                }
            }
            else
            {
                // The message includes whatever error text the processor or the merge left in
                // _errormess.
                MessageBox.Show("Hiba a lista előállításakor!" + Environment.NewLine + _errormess);
            }

            // Closes the window with a positive result after both success and failure. It is not
            // reached after the early returns above.
            DialogResult = true;
        }
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes the window with a negative result and runs nothing.
            DialogResult = false;
        }
        private void dakijelolButton_Click(object sender, RoutedEventArgs e)
        {
            // Mode 1 opens the employment selector, seeded with the current ids. Modes 2 and 3
            // load the units on first use and then edit their marks in place. Any other mode does
            // nothing.
            switch (m_Par.DolgAlkSzures)
            {
                case 1:
                    DolgAlkKijelolPopup msg = new DolgAlkKijelolPopup(dbclient, KijeloltDolgAlkIdk);
                    msg.Owner = this;
                    msg.WindowTitle = "Dolgozó - alkalmazás módok kijelölése";
                    msg.Closed += dolgalkkijel_Closed;
                    msg.ShowDialog();
                    break;
                case 2:
                case 3:
                    if (m_Szervs == null)
                    {
                        SzervBetolt();
                    }

                    SzervKijelPopup msg2 = new SzervKijelPopup(m_Szervs);
                    msg2.WindowTitle = "Szervezeti egységek kijelölése";
                    msg2.ShowDialog();
                    break;
            }

        }

        /// <summary>
        /// The id list is rebuilt from the marked records however the popup was closed.
        /// </summary>
        private void dolgalkkijel_Closed(object sender, EventArgs e)
        {
            var msg = sender as DolgAlkKijelolPopup;
            if (msg != null)
            {
                KijeloltDolgAlkIdk.Clear();
                foreach (MarkableDolgAlkRecord item in msg.DolgAlkRecords)
                {
                    if (item.Kijelolt) KijeloltDolgAlkIdk.Add(item.DolgAlkId);
                }
            }
        }

        private void SzervBetolt()
        {
            // Every unit starts unmarked, so the first opening shows no selection.
            m_Szervs = new System.Collections.ObjectModel.ObservableCollection<MarkableSzervRecord>();
            var records = dbclient.GetAllSzerv();
            foreach (var item in records)
            {
                m_Szervs.Add(new MarkableSzervRecord(item, false));
            }
        }

        /// <summary>
        /// The year's jogcims are split into the currently selected ones and the rest. Each is
        /// wrapped as an editable record, and the two groups are passed to the popup as its
        /// starting lists.
        /// </summary>
        private void JogcimKijelolButton_Click(object sender, RoutedEventArgs e)
        {
            System.Collections.ObjectModel.ObservableCollection<EditableJogcimRecord> allrecords = new System.Collections.ObjectModel.ObservableCollection<EditableJogcimRecord>();
            System.Collections.ObjectModel.ObservableCollection<EditableJogcimRecord> kivrecords = new System.Collections.ObjectModel.ObservableCollection<EditableJogcimRecord>();

            List<Jogcim> kivalasztottak = dbclient.GetKivalJogcims(m_Par.Ev, m_Par.KivalJogcimek);
            List<Jogcim> nemkivalasztottak = dbclient.GetNemKivalJogcims(m_Par.Ev, m_Par.KivalJogcimek);

            foreach (var item in kivalasztottak)
            {
                EditableJogcimRecord rec = new EditableJogcimRecord(dbclient, item);
                kivrecords.Add(rec);
            }

            foreach (var item in nemkivalasztottak)
            {
                EditableJogcimRecord rec = new EditableJogcimRecord(dbclient, item);
                allrecords.Add(rec);
            }

            JogcimToltPopup msg2 = new JogcimToltPopup(allrecords, kivrecords, m_Par.Ev, m_ListaKod, m_KexfejRecord.KexFejKod);
            msg2.KellAlkmodHozzarendelt = false;
            msg2.WindowTitle = "Listán megjelenítendő jogcímek";
            msg2.Closed += Jogcimkijel_Closed;
            msg2.ShowDialog();

        }
        private void Jogcimkijel_Closed(object sender, EventArgs e)
        {
            var msg = sender as JogcimToltPopup;
            if (msg != null)
            {
                // The handler unsubscribes itself. The selection is replaced only when the popup
                // closed with a true result, and the new order follows KivJogcimRecords.
                msg.Closed -= Jogcimkijel_Closed;
                if (msg.DialogResult.HasValue && msg.DialogResult.Value)
                {
                    m_Par.KivalJogcimek.Clear();
                    foreach (EditableJogcimRecord item in msg.KivJogcimRecords)
                    {
                        m_Par.KivalJogcimek.Add(item.JogcimKod);
                    }
                }

            }
        }

        public List<DateTime> Fizbizek
        {
            get
            {
                return m_Fizbizek;
            }
        }

        /// <summary>
        /// Appends the settlement dates of m_Ev and makes the first one the default FizBizDatum.
        /// Returns true when at least one date exists. A null or empty result returns false and
        /// leaves FizBizDatum untouched.
        /// </summary>
        public bool SzamfejtComboTolt()
        {
            bool rval = false;

            List<DateTime> kiolvasott = dbclient.GetAllSzamfejtdat(m_Ev);
            if (kiolvasott != null && kiolvasott.Count > 0)
            {
                foreach (var item in kiolvasott)
                {
                    m_Fizbizek.Add(item);
                }

                Par.FizBizDatum = m_Fizbizek.ElementAt(0);

                rval = true;
            }

            return rval;
        }

    }
}
