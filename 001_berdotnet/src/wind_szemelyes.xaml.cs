/*
 * Builds a PDF of employees' recorded personal data for a chosen set of employees or
 * organisational units. The constructor loads the parameters saved for this list and the current
 * account, then forces individual employee selection. kijelolButton_Click fills either the
 * employee code list or the marked unit cache. ListaButton_Click validates that choice, stores the
 * parameters and asks for a file name before PdfListaIr queries the data and writes the file.
 * Validation errors from bound controls are counted so Tarolhat can report whether the input is
 * acceptable.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_szemelyes.xaml
    /// </summary>
    public partial class wind_szemelyes : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Key for loading and saving this list's parameters, shared by every instance.
        /// </summary>
        private static int m_ListaKod = 679;

        private EditableListaParameter m_Par = null;

        private berdataprovider dbclient = null;

        public event PropertyChangedEventHandler PropertyChanged;

        private int m_ErrorCount = 0;

        /// <summary>
        /// Employee codes chosen in the popup; rebuilt on every popup close and passed to the data
        /// query in every mode.
        /// </summary>
        private List<int> KijeloltDolgkodok = new List<int>();

        /// <summary>
        /// Unit records with mark flags, loaded on first use in mode 2 and kept so marks persist
        /// between dialogs.
        /// </summary>
        private ObservableCollection<MarkableSzervRecord> m_Szervs = null;

        public wind_szemelyes(berdataprovider DBClient)
        {
            InitializeComponent();
            dbclient = DBClient;
            ListaParameter par = new ListaParameter();
            // Stored parameters for this list and the logged-in account replace the defaults when
            // found.
            Berlistapar pars = dbclient.GetBerListaParam(m_ListaKod, null, prgvar.Aktuseradat.accnev);
            if (pars != null) par = dbclient.BerListaParamXmlbol(pars.param);
            m_Par = new EditableListaParameter(m_ListaKod, par);
            // Set after loading, so whatever mode was saved, the control opens in employee
            // selection mode.
            m_Par.DolgozoSzures = 1;
            DataContext = this;

        }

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
        /// Each Added error raises the count and any other action lowers it; announcing Tarolhat
        /// lets bindings re-read it.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }

        /// <summary>
        /// Mode 2 opens the unit dialog on the cached records, mode 1 the employee dialog on the
        /// code list; other modes do nothing.
        /// </summary>
        private void kijelolButton_Click(object sender, RoutedEventArgs e)
        {
            switch (m_Par.DolgozoSzures)
            {
                case 2:
                    if (m_Szervs == null)
                    {
                        SzervBetolt();
                    }
                    SzervKijelPopup szk = new SzervKijelPopup(m_Szervs);
                    szk.WindowTitle = "Szervezeti egységek kijelölése";
                    szk.ShowDialog();
                    break;
                case 1:
                    DolgozoKijelolPopup dkp = new DolgozoKijelolPopup(dbclient, KijeloltDolgkodok);
                    dkp.Owner = Window.GetWindow(this);
                    dkp.WindowTitle = "Dolgozók kijelölése";
                    // KellOsszesKijelol is switched off for this popup before it is shown.
                    dkp.KellOsszesKijelol = false;
                    dkp.Closed += new EventHandler(dolgkijel_Closed);
                    dkp.ShowDialog();
                    break;
            }
        }

        /// <summary>
        /// Replaces the code list with the DolgKod of each record flagged DolgozoHozzarendelt,
        /// however the popup was closed.
        /// </summary>
        void dolgkijel_Closed(object sender, EventArgs e)
        {
            DolgozoKijelolPopup pup = sender as DolgozoKijelolPopup;
            if (pup != null)
            {
                KijeloltDolgkodok.Clear();
                foreach (MarkableDolgozoRecord rec in pup.DolgozoRecords)
                {
                    if (rec.DolgozoHozzarendelt) KijeloltDolgkodok.Add(rec.DolgKod);
                }
            }
        }

        /// <summary>
        /// Loads all units unmarked; only called while the cache is null so existing marks are not
        /// lost.
        /// </summary>
        private void SzervBetolt()
        {
            m_Szervs = new ObservableCollection<MarkableSzervRecord>();
            List<Szerv> szervsl = dbclient.GetAllSzerv();
            foreach (Szerv szerv in szervsl)
            {
                m_Szervs.Add(new MarkableSzervRecord(szerv, false));
            }
        }

        /// <summary>
        /// Rejects an empty employee or unit selection for the active mode, then saves the
        /// parameters and asks for the output file.
        /// </summary>
        private void ListaButton_Click(object sender, RoutedEventArgs e)
        {
            if (Par.DolgozoSzures == 1 && KijeloltDolgkodok.Count == 0)
            {
                MessageBox.Show("Nincs egyetlen dolgozó sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            if (Par.DolgozoSzures == 2)
            {
                int szervkij = 0;
                // A null cache means the unit dialog was never opened and counts as nothing
                // marked.
                if (m_Szervs != null)
                {
                    szervkij = (from sz in m_Szervs
                                where sz.SzervKijelolt == true
                                select sz).Count();
                }
                if (szervkij == 0)
                {
                    MessageBox.Show("Nincs egyetlen szervezeti egység sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
            }
            // Saved before the file dialog, so the parameters persist even if the user cancels.
            Berlistapar pars = new Berlistapar();
            pars.listakod = m_ListaKod;
            pars.listaazon = string.Empty;
            pars.accnev = prgvar.Aktuseradat.accnev;
            pars.param = dbclient.BerListaParamXmlbe(m_Par.Record, pars.listakod);
            // Passes 1 to BerListaParamMuv when a stored row exists for this list code, empty
            // identifier and account, and 0 otherwise.
            if (dbclient.BerListaParamExists(pars.listakod, pars.listaazon, pars.accnev))
                dbclient.BerListaParamMuv(pars, 1);
            else dbclient.BerListaParamMuv(pars, 0);
            // Default file name: company list folder, fixed title, today's date as yyyyMMdd, then
            // .pdf.
            string filen = prgvar.ListaDirCeg + "Nyilvántartott személyes adatok_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
            ListaNevBeker ldp = new ListaNevBeker(filen);
            ldp.Owner = Window.GetWindow(this);
            ldp.WindowTitle = "Nyilvántartott személyes adatok";
            // Only an explicit true result writes the file.
            bool? bl = ldp.ShowDialog();
            if (bl == true)
            {
                bool megjelentes = ldp.Megjelenit;
                filen = ldp.FileNev;
                PdfListaIr(filen, megjelentes);
            }
        }

        /// <summary>
        /// Builds the unit filter, stamps today's date into the parameters, fetches the employees
        /// and, if any come back, wraps them and writes the PDF under a wait cursor.
        /// </summary>
        private void PdfListaIr(string FileNev, bool Megjelenit)
        {
            BerPdf pdffile = new BerPdf(FileNev, dbclient);
            string uzenet = string.Empty;
            bool ujrair = true;
            List<int> szervkodok = new List<int>();
            if (m_Par.DolgozoSzures == 2)
            {
                szervkodok = (from sz in m_Szervs
                              where sz.SzervKijelolt == true
                              select sz.SzervKod).ToList();
            }
            // Today's date is set on the parameters before they are used for the query and the
            // PDF.
            m_Par.KeszitDat = DateTime.Today;
            List<Dolgozo> dolgs = dbclient.GetDolgozokSzemelyesAdatai(m_Par.Record, szervkodok, KijeloltDolgkodok);
            // With no matching employee no file is written and the user is told so; the success
            // and error messages below are skipped.
            if (dolgs.Count == 0)
            {
                MessageBox.Show("Nincs a feltételeknek megfelelő adat.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            // Each Dolgozo is wrapped together with the data provider, and the PDF writer receives
            // these wrapped records.
            List<EditableDolgozoRecord> eddolgs = new List<EditableDolgozoRecord>();
            foreach (Dolgozo dlg in dolgs)
            {
                eddolgs.Add(new EditableDolgozoRecord(dbclient, dlg));
            }
            // The override cursor shows a wait cursor across the application while the writer runs
            // and is cleared right after.
            Mouse.OverrideCursor = Cursors.Wait;

            ujrair = pdffile.SzemelyesAdatIr(eddolgs, m_Par.Record, ref uzenet);

            Mouse.OverrideCursor = null;
            // The writer's bool result decides between opening or confirming the file and showing
            // the error with its message.
            if (ujrair)
            {
                if (Megjelenit) prgvar.PdfView(FileNev, false);
                else MessageBox.Show("A lista létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            else
            {
                MessageBox.Show("Hiba történt lista létrehozása közben!" + System.Environment.NewLine + uzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
