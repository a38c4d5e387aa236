/*
 * A WPF user control that produces a voluntary pension fund split list as a PDF file, an XLSX
 * workbook, or a PDF emailed to chosen recipients. The constructor loads the user's saved list
 * parameters into Par, which the XAML binds to through DataContext. The selection button loads the
 * fund list once and shares it with a popup, which sets each fund's Kijelolt flag. The list button
 * saves the parameters, then sends control by Formatum to PdfListaIr, ExcelListaIr or
 * PdfListaIrEmailhez. Each of these reads the same fund selection and list parameters, and the
 * email path also reads the template and recipient fields filled from the email dialog.
 */
using System;
using alteto;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_onkentesfelosztas.xaml
    /// </summary>
    public partial class wind_onkentesfelosztas : UserControl, INotifyPropertyChanged
    {
        // Event: Any time a new value is assigned to this[propertyName], notify observers.
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Data access object passed in by the constructor and used for every load, save, list
        /// query and email log write in this control.
        /// </summary>
        private berdataprovider dbclient = null;
        private static int m_ListaKod = 673; //Önkéntes pénztár felosztási lista

        /// <summary>
        /// Editable wrapper around the list parameters. Its Record is what gets serialized when
        /// saving and what is passed to every list data query.
        /// </summary>
        private EditableListaParameter m_Par;
        /// <summary>
        /// Number of binding validation errors currently active, kept by Validation_Error. Tarolhat
        /// is true only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        /// <summary>
        /// Stays null until the selection button first needs it. After that the same instance is
        /// reused, so Kijelolt flags set in the popup are still there when the list is built.
        /// </summary>
        private ObservableCollection<EditableOnkentesRecord> m_Onkentesek = null;

        //Emailküldéshez kell
        private EditableEmailSablonRecord m_SablonKuldeshez;  
        private short m_CimzettTipus;	//0-kapcsoló, 1-munkáltatói kapcsolat, 2-hozz zárt fej
        /// <summary>
        /// A copy of the dialog's recipients, taken so the send loop can still use them after the
        /// email dialog has closed.
        /// </summary>
        private List<EditableEmailCimzettRecord> m_Cimzettek = new List<EditableEmailCimzettRecord>();
        /// <summary>
        /// Company data that fills the PDF and the XLSX header rows (name, tax number, address,
        /// contact person).
        /// </summary>
        private Bceg Ceg;
        /// <summary>
        /// SMTP settings for MailKuldo. Their CsatoltFajlKodolt value decides whether each
        /// attachment is encrypted or only copied.
        /// </summary>
        private SmptBeallitas smtp;
        
        /// <summary>
        /// Takes the data provider, reads any saved parameters for this list code and the current
        /// account name, and falls back to a default ListaParameter when nothing is stored.
        /// </summary>
        public wind_onkentesfelosztas(berdataprovider DBClient)
        {
            InitializeComponent();
            dbclient = DBClient;
            ListaParameter par = new ListaParameter();
            Berlistapar bp = dbclient.GetBerListaParam(m_ListaKod, null, prgvar.Aktuseradat.accnev);
            Ceg = dbclient.GetBcegAdatForList(); ;
            if (bp != null)
            {
                // Only a stored record is deserialized from XML. Otherwise par keeps the defaults
                // created above.
                par = dbclient.BerListaParamXmlbol(bp.param);
            }
            m_Par = new EditableListaParameter(m_ListaKod,par);
            smtp = dbclient.SmtpKiolvasKiolvas();
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Jogcimek"));
            // Setting DataContext to the control itself lets the XAML bind straight to Par and
            // Tarolhat.
            this.DataContext = this;
        }
        public EditableListaParameter Par
        {
            get { return m_Par; }
            set
            {
                // Assigning the same instance again returns early, so no PropertyChanged event is
                // raised.
                if (m_Par == value) return;
                m_Par = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Par"));
            }
        }

        /// <summary>
        /// Handles validation error events from bound inputs: it increments the counter for Added
        /// and decrements it for any other action. It then notifies Tarolhat so that anything bound
        /// to it is re-evaluated.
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
        /// True only when no validation error is active, for example after one Added and one
        /// Removed event the counter is back to 0.
        /// </summary>
        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }
        /// <summary>
        /// Opens the fund selection popup only when OnkentesSzures is 1. It loads the funds the
        /// first time only, so earlier Kijelolt choices are kept between openings.
        /// </summary>
        private void kijelolButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_Par.OnkentesSzures == (short)1)
            {
                if (m_Onkentesek == null)
                {
                    OnkentesBetolt();
                }
                // The popup gets the same collection instance, which lets later list generation
                // read its changes.
                OnkentesKijelPopup dk = new OnkentesKijelPopup(m_Onkentesek);
                dk.OnkentesTipusComboTolt();
                dk.WindowTitle = "Önkéntes pénztárak kijelölése";
                dk.ShowDialog();
            }
        }
        
        /// <summary>
        /// Builds a new collection with one EditableOnkentesRecord per fund returned by
        /// GetAllOnkentes(0). Calling it again would drop all earlier selections.
        /// </summary>
        private void OnkentesBetolt()
        {
            m_Onkentesek = new ObservableCollection<EditableOnkentesRecord>();
            List<Onkente> Onk =dbclient.GetAllOnkentes(0);
            foreach (Onkente aktonk in Onk)
            {
                m_Onkentesek.Add(new EditableOnkentesRecord(dbclient, aktonk));
            }
        }
        /// <summary>
        /// Checks the fund selection, saves the current parameters, then produces the output chosen
        /// by Formatum. A Formatum other than 0, 1 or 2 only saves the parameters.
        /// </summary>
        private void ListaButton_Click(object sender, RoutedEventArgs e)
        {
            Berlistapar recBerlistapar;
            EmailKuldBeker ebkbeker;
            
            // With fund filtering on, at least one fund must be marked. If the selection popup was
            // never opened, m_Onkentesek is still null and the count stays 0, so the method
            // returns here. The writer methods can therefore rely on m_Onkentesek being non-null
            // whenever OnkentesSzures is 1.
            if (Par.OnkentesSzures == (short)1)
            {
                int szamlalo = 0;
                if (m_Onkentesek != null)
                    szamlalo = m_Onkentesek.Where(sz => sz.Kijelolt).Count();
                if (szamlalo == 0)
                {
                    MessageBox.Show("Nincs egyetlen önkéntes pénztár sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            
            recBerlistapar = new Berlistapar();
            recBerlistapar.listakod = m_ListaKod;
            // An empty listaazon together with the list code and account name is the key used for
            // both the existence check and the save below.
            recBerlistapar.listaazon = string.Empty;
            recBerlistapar.accnev = prgvar.Aktuseradat.accnev;
            recBerlistapar.param = dbclient.BerListaParamXmlbe(m_Par.Record, recBerlistapar.listakod);

            // Mode 1 is used when a record already exists and mode 0 when it does not, so each key
            // keeps a single stored record that the constructor reads back next time.
            if (dbclient.BerListaParamExists(recBerlistapar.listakod, recBerlistapar.listaazon, recBerlistapar.accnev))
                dbclient.BerListaParamMuv(recBerlistapar, 1);
            else
                dbclient.BerListaParamMuv(recBerlistapar, 0);


            // The email dialog is created on every call but is only shown in the Formatum 2
            // branch.
            ebkbeker = new EmailKuldBeker(dbclient,false);
            ebkbeker.WindowTitle = "Önkéntes pénztár felosztási lista küldése emailben";
            ebkbeker.Owner = Window.GetWindow(this);

            if (Par.Formatum == 0)
            {
                // The default path is the company list folder plus a fixed title and today's date
                // as yyyyMMdd. The name dialog may replace it.
                String lleirokod = prgvar.ListaDirCeg + "Önkéntes pénztár felosztási lista_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
                ListaNevBeker nevbeker = new ListaNevBeker(lleirokod);
                nevbeker.Owner = Window.GetWindow(this);
                nevbeker.WindowTitle = "Önkéntes pénztár felosztási lista";
                bool? result = nevbeker.ShowDialog();
                // Only a confirmed dialog writes the PDF. The returned file name and the
                // show-after-write choice are passed on.
                if (result == true)
                {
                    bool megjelenit = nevbeker.Megjelenit;
                    lleirokod = nevbeker.FileNev;
                    PdfListaIr(lleirokod, megjelenit);
                }
            }
            else if (Par.Formatum == 1)
            {
                String lleirokod = prgvar.ListaDirCeg + "Önkéntes pénztár felosztási lista_" + DateTime.Today.ToString("yyyyMMdd") + ".xlsx";
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.InitialDirectory = prgvar.ListaDirCeg;
                dlg.Title = "Adja meg a létrehozandó fájl nevét";
                dlg.FileName = lleirokod; // Default file name
                dlg.Filter = "XLSX Fájlok (*.xlsx)|*.xlsx;"; // Filter files by extension
                // Show save file dialog box
                bool? result = dlg.ShowDialog();
                if (result == true)
                {
                    lleirokod = dlg.FileName;
                    string errormess = string.Empty;
                    // On failure the error text from ExcelListaIr is shown and the method returns.
                    // On success the new file is opened with its associated application through
                    // Process.Start.
                    if (!ExcelListaIr(lleirokod, ref errormess))
                    {
                        MessageBox.Show("Hiba történt az excel fájl létrehozása közben:" + Environment.NewLine + errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    else
                        Process.Start(lleirokod);
                }
            }
            else if (Par.Formatum == 2)
            {
                // This path is passed to PdfListaIrEmailhez as both the PDF target and the source
                // of every per-recipient copy. No file dialog is shown in this branch.
                String lleirokod = prgvar.ListaDirCeg + "Önkéntes pénztár felosztási lista_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
                ebkbeker.DolgozonakKuldheto = false;
                // The email dialog is shown only when SablonComboTolt(0) returns true. Otherwise
                // nothing more happens in this branch.
                if (ebkbeker.SablonComboTolt(0))
                {
                    bool? result = ebkbeker.ShowDialog();
                    if (result == true)
                    {
                        bool megjelenit = ebkbeker.Megjelenit;
                        m_CimzettTipus = ebkbeker.KivalTipusSzures;
                        m_SablonKuldeshez = ebkbeker.SablonRecord;
                        // Clearing first keeps recipients from an earlier run out of this send.
                        m_Cimzettek.Clear();
                        foreach (EditableEmailCimzettRecord aktcimzett in ebkbeker.CimzettekKuldeshez)
                        {
                            m_Cimzettek.Add(aktcimzett);
                        }
                        PdfListaIrEmailhez(lleirokod, megjelenit);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the PDF list for the selected funds, or for all funds when filtering is off, then
        /// either opens it or reports success.
        /// </summary>
        private void PdfListaIr(String FileNev, bool Megjelenit)
        {
            BerPdf bpdf = new BerPdf(FileNev, dbclient);
            string _errormess = string.Empty;
            bool rendben = true;

            // An empty list stands for no fund filter. A filled one holds the OnkentesAzon of each
            // marked fund.
            List<int> onklist = new List<int>();
            if (m_Par.OnkentesSzures == (short)1)
            {
                onklist = m_Onkentesek.Where(sz => sz.Kijelolt).Select(sz => sz.OnkentesAzon).ToList();
            }

            List<OnkentesListaAdat> recOnkentesLista = dbclient.GetOnkentesListaAdat(m_Par.Record, onklist);

            
            // Leaving-member data is queried, and the PDF is written, only when there is at least
            // one main list row. Otherwise a no-data message is shown.
            if (recOnkentesLista.Count > 0)
            {
                List<OnkentesListaKilepoAdat> recOnkentesListalistKilepo = dbclient.GetOnkentesListaKilepoAdat(m_Par.Record, onklist);

                // BerPdf reports success through its return value and puts any error text into
                // _errormess, which the error message box below shows.
                rendben = bpdf.OnkentesListaIr(recOnkentesLista, recOnkentesListalistKilepo, m_Par.Record, Ceg, ref _errormess);
                
                if (rendben)
                {
                    if (Megjelenit)
                    {
                        prgvar.PdfView(FileNev, false);
                    }
                    else
                    {
                        MessageBox.Show("A lista létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
                else
                    MessageBox.Show("Hiba történt lista létrehozása közben!" + Environment.NewLine + _errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                MessageBox.Show("Nincs a feltételeknek megfelelő listázandó adat.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
        /// <summary>
        /// Does the same as PdfListaIr, then sends the PDF to each recipient in m_Cimzettek, using
        /// the template and recipient type taken from the email dialog.
        /// </summary>
        private void PdfListaIrEmailhez(String FileNev, bool Megjelenit)
        {
            BerPdf bpdf = new BerPdf(FileNev, dbclient);
            string _errormess = string.Empty;
            bool rendben = true;

            List<int> onklist = new List<int>();
            if (m_Par.OnkentesSzures == (short)1)
            {
                onklist = m_Onkentesek.Where(sz => sz.Kijelolt).Select(sz => sz.OnkentesAzon).ToList();
            }

            List<OnkentesListaAdat> recOnkentesLista = dbclient.GetOnkentesListaAdat(m_Par.Record, onklist);


            if (recOnkentesLista.Count > 0)
            {
                // The PDF is written only for recipient type 1. For other types rendben stays true
                // and the file already at FileNev is viewed and attached as it is.
                if (m_CimzettTipus == 1) //munkáltató 
                {
                    List<OnkentesListaKilepoAdat> recOnkentesListalistKilepo = dbclient.GetOnkentesListaKilepoAdat(m_Par.Record, onklist);
                    rendben = bpdf.OnkentesListaIr(recOnkentesLista, recOnkentesListalistKilepo, m_Par.Record, Ceg, ref _errormess);
                }

                if (rendben)
                {
                    if (Megjelenit)
                        prgvar.PdfView(FileNev, false);
                    else
                        MessageBox.Show("A lista létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);

                    //Email küldés
                    if (MessageBox.Show("Küldhetem az emailt a listával?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                    {
                        Bceg ceg = dbclient.GetBcegAdatForList();   
                        // The lambda writes to the captured rendben, and the check after Execute
                        // reads it. A failure in any step sets it to false and breaks the loop, so
                        // the recipients after the failing one get no email.
                        var result = ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Emailek küldése...", (bw, we) =>
                        {
                            foreach (EditableEmailCimzettRecord aktcimzett in m_Cimzettek)
                            {
                                ProgressDialog.ProgressDialog.Report(bw, aktcimzett.CimzettNev);
                                string sourceFile = FileNev;
                                // Each recipient gets a separate copy in the sent folder, named
                                // with the time down to milliseconds. For example, lista.pdf
                                // copied at 14:05:09.123 becomes lista140509123.pdf.
                                string destFile = prgvar.ListaDirCegKuldott + Path.GetFileNameWithoutExtension(sourceFile) + DateTime.Now.ToString("HHmmssfff") + Path.GetExtension(sourceFile);
                                // With encrypted attachments turned on, the recipient's CimzettKod
                                // is Base64-decoded and used as the key for PdfElkodol, which
                                // writes the encrypted copy to destFile.
                                if (smtp.CsatoltFajlKodolt == 1)
                                {
                                    //Kódolt csatolt fájl.
                                    string kodszoveg = strproc.Base64Decode(aktcimzett.CimzettKod);
                                    if (!bpdf.PdfReport.PdfElkodol(sourceFile, destFile, kodszoveg, ref _errormess))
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
                                        // File.Copy without overwrite throws if destFile already
                                        // exists. The catch treats that like any other copy error.
                                        File.Copy(sourceFile, destFile);
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show("Hiba történt a pdf másolása közben: " + ex.ToString(), "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                        rendben = false;
                                        break;
                                    }
                                }
                                MailKuldo mailkuldo = new MailKuldo(smtp, aktcimzett.CimzettEmail);
                                // az email tárgya 
                                mailkuldo.Targy = m_SablonKuldeshez.SablonTargy;
                                // az email szövege 
                                string emailszoveg = m_SablonKuldeshez.SablonSzoveg;
                                // The template's $nev placeholder becomes the recipient name and
                                // $cegnev becomes the company name, for example "Dear $nev"
                                // becomes "Dear " followed by CimzettNev.
                                emailszoveg = emailszoveg.Replace("$nev", aktcimzett.CimzettNev);
                                emailszoveg = emailszoveg.Replace("$cegnev", ceg.ceg_nev);
                                mailkuldo.MailSzoveg = emailszoveg;
                                // név 
                                mailkuldo.CimzettNev = aktcimzett.CimzettNev;
                                //a csatolando fájl 
                                mailkuldo.FileNev = destFile;
                                //kuldes
                                if (!mailkuldo.Kuld(ref _errormess))
                                {
                                    MessageBox.Show(aktcimzett.CimzettNev + Environment.NewLine + "Hiba történt az email küldés közben :" + Environment.NewLine + _errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                    rendben = false;
                                    break;
                                }
                                //emailnaplo
                                EmailNaplo ridk = new EmailNaplo
                                {
                                    kruserid = prgvar.Aktuseradat.kruserid,
                                    cimzett_email = aktcimzett.CimzettEmail,
                                    kuldes_ido = DateTime.Now,
                                    cimzett_nev = aktcimzett.CimzettNev,
                                    level_targy = mailkuldo.Targy
                                };
                                // A log entry with sender, recipient and subject is written only
                                // after Kuld has returned true for this recipient.
                                dbclient.EmailNaploMuv(ridk, 0, ref _errormess);

                            }
                        }, ProgressDialog.ProgressDialogSettings.WithSubLabel);
                        if (rendben)
                        {
                            MessageBox.Show("Az emailek küldése sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                }
                else
                    MessageBox.Show("Hiba történt lista létrehozása közben!" + Environment.NewLine + _errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                MessageBox.Show("Nincs a feltételeknek megfelelő listázandó adat.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
        /// <summary>
        /// Writes the XLSX list and returns true on success. It returns false with errormess set
        /// when there is no data or when any exception is thrown while building or saving the
        /// workbook.
        /// </summary>
        private bool ExcelListaIr(String FileNev,  ref string errormess)
        {
            bool Rendben = true;
            List<int> onklist = new List<int>();
            if (m_Par.OnkentesSzures == (short)1)
            {
                onklist = m_Onkentesek.Where(sz => sz.Kijelolt).Select(sz => sz.OnkentesAzon).ToList();
            }
            List<OnkentesListaAdat> recOnkentesLista = dbclient.GetOnkentesListaAdat(m_Par.Record, onklist);
            
            if (recOnkentesLista.Count > 0)
            {
                List<OnkentesListaKilepoAdat> recOnkentesListalistKilepo = dbclient.GetOnkentesListaKilepoAdat(m_Par.Record, onklist);
                // Any exception raised while building or saving, including reading .Value from a
                // missing date, is caught below and turned into errormess.
                try
                {
                    MyExcelCella cella = new MyExcelCella();
                    // BerCsvcreate gets an empty first argument and the XlsPass program setting.
                    // FileName is set right after, before any cell is written.
                    BerCsvcreate csv = new BerCsvcreate("", prgvar.XlsPass);
                    csv.FileName = FileNev;

                    cimtipus citel = dbclient.CimXmlbol(Ceg.ceg_telephely);
                    string ceghely = dbclient.CimtipusToString(citel);
                    // This flag stays true until the first fund block has started, so the closing
                    // totals for a previous fund are written only from the second fund change on.
                    bool onkpenztarkieres = true;
                    bool fejlecirni = true;
                    // Running totals for the current fund. They are reset after each fund's totals
                    // row.
                    decimal osszmunkaltatoi = 0;
                    decimal osszegyeni = 0;
                    int aktpenztar = 0;
                    int sorszam = 1;
                    // Next worksheet row to write, 1-based. Column indexes 1 to 6 correspond to
                    // the letters A to F used for merging.
                    int aktsor = 1;
                    foreach (OnkentesListaAdat aktsor1 in recOnkentesLista)
                    {
                        // A new block starts whenever OnkentesKod differs from the previous row's,
                        // so the rows of one fund are expected to arrive one after another.
                        if (aktpenztar != aktsor1.OnkentesKod)
                        {
                            // Closes the previous fund's block: a bold totals row, then any
                            // leaving members of that fund, then a page break.
                            if (!onkpenztarkieres)
                            {
                                //Az összesenek kiírása
                                csv.CellaIr(aktsor, 2, "Összesen");
                                cella.FontBold = true;
                                csv.CellaFont(aktsor, 2, cella);

                                csv.CellaIr(aktsor, 4, osszmunkaltatoi.ToString("#,##0"));
                                csv.CellaFont(aktsor, 4, cella);
                                csv.CellaIgazit(aktsor, 4, 3);

                                csv.CellaIr(aktsor, 5, osszegyeni.ToString("#,##0"));
                                csv.CellaFont(aktsor, 5, cella);
                                csv.CellaIgazit(aktsor, 5, 3);

                                // The grand total is the sum of both parts. For example employer
                                // 15000 and individual 3000 give 18000, formatted with #,##0 and
                                // the current culture's group separator.
                                csv.CellaIr(aktsor, 6, (osszmunkaltatoi + osszegyeni).ToString("#,##0"));
                                csv.CellaFont(aktsor, 6, cella);
                                csv.CellaIgazit(aktsor, 6, 3);
                                
                                aktsor++;
                                //az adott önkéntes pénztárhoz tartozó kieső tagok listájának kiírása
                                List<OnkentesListaKilepoAdat> onkkilepottagrec = recOnkentesListalistKilepo.Where(ko => ko.OnkentesKod == aktpenztar).ToList();
                                if (onkkilepottagrec.Count > 0)
                                {
                                    aktsor++;
                                    csv.CellaOsszevon(aktsor, aktsor, "A", "F");
                                    csv.CellaIr(aktsor, 1, "Munkáltatótól kilépő tagok");
                                    csv.CellaIgazit(aktsor, 1, 0);
                                    cella.FontBold = true;
                                    csv.CellaFont(aktsor, 1, cella);
                                    aktsor++;
                                    // The column header row is written only before the first
                                    // leaving member.
                                    bool recirniflag = true;
                                    foreach (OnkentesListaKilepoAdat  aktrec in onkkilepottagrec)
                                    {
                                        if (recirniflag)
                                        {
                                            csv.CellaIr(aktsor, 2, "Adóazonosító");
                                            csv.CellaIr(aktsor, 3, "Pénztártag neve");
                                            csv.CellaIr(aktsor, 4, "Kilépés kelte");
                                            for (int sc = 2; sc < 5; sc++)
                                            {
                                                csv.CellaHatter(aktsor, sc, Color.LightGray);
                                                csv.CellaFont(aktsor, sc, cella);
                                            }
                                            aktsor++;
                                        }
                                        csv.CellaIr(aktsor, 2, aktrec.Adoazon);
                                        csv.CellaIr(aktsor, 3, aktrec.DolgNev);
                                        // KilepDat must have a value. Otherwise .Value throws and
                                        // the whole export fails through the catch.
                                        csv.CellaIr(aktsor, 4, aktrec.KilepDat.Value.ToString("yyyy.MM.dd"));
                                        csv.CellaIgazit(aktsor, 4, 3);

                                        aktsor++;
                                        recirniflag = false;
                                    }
                                }
                                //Ez után minden oldalon újrakezdődik az adatsor
                                csv.HorizontalBreak(aktsor, "A");
                                aktsor++;
                                osszmunkaltatoi = 0;
                                osszegyeni = 0;
                            }
                            onkpenztarkieres = false;
                            //A fejlécek előtt az önkéntes pénztár adatainak mindegyikét ki kell írni
                            sorszam = 1;
                            //új önkéntes pénztár jön
                            csv.CellaOsszevon(aktsor, aktsor, "A", "F");
                            csv.CellaIr(aktsor, 1, "Felosztási lista");
                            csv.CellaIgazit(aktsor, 1, 2);
                            // The one MyExcelCella object is reused for every styled cell, so each
                            // CellaFont call applies whatever FontBold value it was last given.
                            cella.FontBold = true;
                            csv.CellaFont(aktsor, 1, cella);
                            aktsor++;
                            csv.CellaOsszevon(aktsor, aktsor, "A", "F");
                            csv.CellaIr(aktsor, 1, aktsor1.OnkentesNev);
                            csv.CellaIgazit(aktsor, 1, 2);
                            cella.FontBold = true;
                            csv.CellaFont(aktsor, 1, cella);
                            aktsor++;
                            csv.CellaOsszevon(aktsor, aktsor, "A", "F");
                            csv.CellaIr(aktsor, 1, "Bankszámlaszám:" + aktsor1.OnkentesBankszam);
                            csv.CellaIgazit(aktsor, 1, 2);
                            cella.FontBold = true;
                            csv.CellaFont(aktsor, 1, cella);
                            aktsor++;
                            aktsor++;
                            // aktpenztar is updated here so that the following rows of this fund
                            // do not start a new block.
                            aktpenztar = aktsor1.OnkentesKod;
                            
                            csv.CellaOsszevon(aktsor, aktsor, "A", "B");
                            csv.CellaIr(aktsor, 1, "Munkáltató kód:");
                            cella.FontBold = true;
                            csv.CellaFont(aktsor, 1, cella);

                            // The employer identifier is looked up per fund code with a separate
                            // query for each fund block.
                            csv.CellaIr(aktsor, 3, dbclient.GetCegOnkentesMunkId(aktsor1.OnkentesKod));
                            cella.FontBold = false;
                            csv.CellaFont(aktsor, 3, cella);
                            aktsor++;


                            csv.CellaOsszevon(aktsor, aktsor, "A", "B");
                            csv.CellaIr(aktsor, 1, "Munkáltató neve:");
                            cella.FontBold = true;
                            csv.CellaFont(aktsor, 1, cella);
                            csv.CellaIr(aktsor, 3, Ceg.ceg_nev);
                            cella.FontBold = false;
                            csv.CellaFont(aktsor, 3, cella);
                            csv.CellaIr(aktsor, 4, "Adószáma:");
                            cella.FontBold = true;
                            csv.CellaFont(aktsor, 4, cella);
                            csv.CellaIr(aktsor, 5, Ceg.ceg_adoszam);
                            cella.FontBold = false;
                            csv.CellaFont(aktsor, 5, cella);
                            aktsor++;

                            csv.CellaOsszevon(aktsor, aktsor, "A", "B");
                            csv.CellaIr(aktsor, 1, "Munkáltató címe:");
                            cella.FontBold = true;
                            csv.CellaFont(aktsor, 1, cella);
                            csv.CellaIr(aktsor, 3, ceghely);
                            cella.FontBold = false;
                            csv.CellaFont(aktsor, 3, cella);
                            aktsor++;

                            csv.CellaOsszevon(aktsor, aktsor, "A", "B");
                            csv.CellaIr(aktsor, 1, "Kapcsolattartó neve:");
                            cella.FontBold = true;
                            csv.CellaFont(aktsor, 1, cella);
                            // The contact name joins title, family name and both given names with
                            // single spaces. When the title is empty, Trim removes its added
                            // space.
                            csv.CellaIr(aktsor, 3, (Ceg.kapcstart_titulus + " ").Trim() + Ceg.kapcstart_vezeteknev + " " + Ceg.kapcstart_utonev1 + " " + Ceg.kapcstart_utonev2);
                            cella.FontBold = false;
                            csv.CellaFont(aktsor, 3, cella);
                            csv.CellaIr(aktsor, 4, "Telefon:");
                            cella.FontBold = true;
                            csv.CellaFont(aktsor, 4, cella);
                            csv.CellaIr(aktsor, 5, Ceg.kapcstart_telefon);
                            cella.FontBold = false;
                            csv.CellaFont(aktsor, 5, cella);
                            aktsor++;
                            csv.CellaOsszevon(aktsor, aktsor, "A", "B");
                            csv.CellaIr(aktsor, 1, "Elszámolási időszak:");
                            cella.FontBold = true;
                            csv.CellaFont(aktsor, 1, cella);
                            // Both period dates must have values. Otherwise .Value throws and the
                            // export fails through the catch.
                            csv.CellaIr(aktsor, 3, m_Par.Datumtol.Value.ToString("yyyy.MM.dd") + "-" + m_Par.Datumig.Value.ToString("yyyy.MM.dd"));
                            cella.FontBold = false;
                            csv.CellaFont(aktsor, 3, cella);
                            csv.CellaIr(aktsor, 4, "Email:");
                            cella.FontBold = true;
                            csv.CellaFont(aktsor, 4, cella);
                            csv.CellaIr(aktsor, 5, Ceg.kapcstart_email);
                            cella.FontBold = false;
                            csv.CellaFont(aktsor, 5, cella);
                            aktsor++;
                            // Marks that the column header row must come right before this fund's
                            // first data row.
                            fejlecirni = true;
                            aktsor++;

                        }
                        
                        // The header row is written only for the first data row after a fund
                        // header, because fejlecirni is set to false after each data row.
                        if (fejlecirni)
                        {
                            csv.CellaIr(aktsor, 1, "Fő");
                            csv.CellaIr(aktsor, 2, "Adóazonosító");
                            csv.CellaIr(aktsor, 3, "Pénztártag neve");
                            csv.CellaIr(aktsor, 4, "Munkáltatói tagdíjrész (Ft)");
                            csv.CellaIr(aktsor, 5, "Egyéni tagdíjrész (Ft)");
                            csv.CellaIr(aktsor, 6, "Összesen (Ft)");
                            for (int sc = 1; sc < 7; sc++)
                            {
                                csv.CellaHatter(aktsor, sc, Color.LightGray);
                                csv.CellaFont(aktsor, sc, cella);
                            }
                            aktsor++;
                        }
                        csv.CellaIr(aktsor, 1, sorszam.ToString());
                        csv.CellaIr(aktsor, 2, aktsor1.Adoazon);
                        csv.CellaIr(aktsor, 3, aktsor1.DolgNev);

                        csv.CellaIr(aktsor, 4, aktsor1.MunkaltatoiTagdij.ToString("#,##0"));
                        csv.CellaIgazit(aktsor, 4, 3);
                        
                        
                        csv.CellaIr(aktsor, 5, aktsor1.EgyeniTagdij.ToString("#,##0"));
                        csv.CellaIgazit(aktsor, 5, 3);

                        // Per-member total is employer share plus individual share, for example
                        // 10000 + 2000 written as 12000 with #,##0 formatting.
                        csv.CellaIr(aktsor, 6, (aktsor1.MunkaltatoiTagdij + aktsor1.EgyeniTagdij).ToString("#,##0"));
                        csv.CellaIgazit(aktsor, 6, 3);
                        aktsor++;

                        // Shares are added to the running totals after the row is written. The
                        // totals row for this fund uses them.
                        osszmunkaltatoi = osszmunkaltatoi + aktsor1.MunkaltatoiTagdij;
                        osszegyeni = osszegyeni + aktsor1.EgyeniTagdij;
                        onkpenztarkieres = false;
                        fejlecirni = false;
                        sorszam++;
                    }
                    // After the loop, the last fund's totals and leaving members are written here,
                    // because no later fund change triggers them. No page break follows this final
                    // block.
                    if (!onkpenztarkieres)
                    {
                        //Az összesenek kiírása
                        csv.CellaIr(aktsor, 2, "Összesen");
                        cella.FontBold = true;
                        csv.CellaFont(aktsor, 2, cella);

                        csv.CellaIr(aktsor, 4, osszmunkaltatoi.ToString("#,##0"));
                        csv.CellaFont(aktsor, 4, cella);
                        csv.CellaIgazit(aktsor, 4, 3);

                        csv.CellaIr(aktsor, 5, osszegyeni.ToString("#,##0"));
                        csv.CellaFont(aktsor, 5, cella);
                        csv.CellaIgazit(aktsor, 5, 3);

                        csv.CellaIr(aktsor, 6, (osszmunkaltatoi + osszegyeni).ToString("#,##0"));
                        csv.CellaFont(aktsor, 6, cella);
                        csv.CellaIgazit(aktsor, 6, 3);

                        aktsor++;
                        //az adott önkéntes pénztárhoz tartozó kieső tagok listájának kiírása
                        List<OnkentesListaKilepoAdat> onkkilepottagrec = recOnkentesListalistKilepo.Where(ko => ko.OnkentesKod == aktpenztar).ToList();
                        if (onkkilepottagrec.Count > 0)
                        {
                            aktsor++;
                            csv.CellaOsszevon(aktsor, aktsor, "A", "F");
                            csv.CellaIr(aktsor, 1, "Munkáltatótól kilépő tagok");
                            csv.CellaIgazit(aktsor, 1, 0);
                            cella.FontBold = true;
                            csv.CellaFont(aktsor, 1, cella);
                            aktsor++;
                            bool recirniflag = true;
                            foreach (OnkentesListaKilepoAdat aktrec in onkkilepottagrec)
                            {
                                if (recirniflag)
                                {
                                    csv.CellaIr(aktsor, 2, "Adóazonosító");
                                    csv.CellaIr(aktsor, 3, "Pénztártag neve");
                                    csv.CellaIr(aktsor, 4, "Kilépés kelte");
                                    for (int sc = 2; sc < 5; sc++)
                                    {
                                        csv.CellaHatter(aktsor, sc, Color.LightGray);
                                        csv.CellaFont(aktsor, sc, cella);
                                    }
                                    aktsor++;
                                }
                                csv.CellaIr(aktsor, 2, aktrec.Adoazon);
                                csv.CellaIr(aktsor, 3, aktrec.DolgNev);
                                csv.CellaIr(aktsor, 4, aktrec.KilepDat.Value.ToString("yyyy.MM.dd"));
                                csv.CellaIgazit(aktsor, 4, 3);

                                aktsor++;
                                recirniflag = false;
                            }
                        }
                        aktsor++;
                        osszmunkaltatoi = 0;
                        osszegyeni = 0;
                    }
                    //Az oszlopok szélességének igazítása
                    for (int sc = 1; sc < 7; sc++)
                        csv.AutoFitColum(sc);

                    //Excelbe mentés
                    csv.SaveasXlsx();
                    
                }
                catch (Exception ex)
                {
                    // The full exception text, including the stack trace, is returned for the
                    // caller's error message box.
                    errormess = ex.ToString();
                    Rendben = false;
                }
            }
            else
            {
                // An empty result gives this text as the error, and ListaButton_Click shows it as
                // a failure.
                errormess = "Nincs a feltételeknek megfelelő listázandó adat.";
                Rendben = false;
            }
            return Rendben;

        }

    }

}
