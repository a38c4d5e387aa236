/*
 * Builds a leave-register PDF list from user-chosen filters and lets the user pick which
 * employees, organisational units and leave types it covers. The constructor loads the parameters
 * last saved by the current account for this list and binds the control to itself. The selection
 * buttons fill three caches: employee codes, unit records and leave type records.
 * ListaButton_Click checks these caches, stores the parameters and asks for a file name, and
 * PdfListaIr turns the caches into query filters and writes one of two layouts chosen by
 * SzabadsagListaFajta. Validation errors raised by bound controls are counted so the view can bind
 * to Tarolhat.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_szabadsag.xaml
    /// </summary>
    public partial class wind_szabadsag : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Key under which this list's parameters are loaded in the constructor and saved in
        /// ListaButton_Click; shared by every instance.
        /// </summary>
        private static int m_ListaKod = 665;

        private EditableListaParameter m_Par = null;

        private berdataprovider dbclient = null;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Number of validation errors currently reported by bound controls; Tarolhat is true only
        /// while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;

        /// <summary>
        /// Employee codes picked in the employee popup; replaced as a whole each time that popup
        /// closes and passed to the data query as they stand.
        /// </summary>
        private List<int> KijeloltDolgkodok = new List<int>();

        /// <summary>
        /// Unit records with their mark flags, loaded on first use and kept for the control's
        /// lifetime, so marks made in one dialog survive to the next and are read again when the
        /// list is built.
        /// </summary>
        private ObservableCollection<MarkableSzervRecord> m_Szervs = null;

        /// <summary>
        /// Leave type records with mark flags; stays null until szabtipkijelolButton_Click runs
        /// with type filtering on, which ListaButton_Click treats as no type selected.
        /// </summary>
        private ObservableCollection<MarkableSzabadsagTipusRecord> m_Szabtips = null;

        public wind_szabadsag(berdataprovider DBClient)
        {
            InitializeComponent();
            dbclient = DBClient;
            ListaParameter par = new ListaParameter();
            // Looks up the parameters stored for this list and the logged-in account; when none
            // exist the default ListaParameter built above is kept.
            Berlistapar pars = dbclient.GetBerListaParam(m_ListaKod, null, prgvar.Aktuseradat.accnev);
            if (pars != null) par = dbclient.BerListaParamXmlbol(pars.param);
            m_Par = new EditableListaParameter(m_ListaKod, par);

            // Binding to itself lets the XAML reach Par, Idoszakok and Tarolhat directly.
            DataContext = this;

        }

        /// <summary>
        /// Assigning the same instance does nothing; a different instance raises PropertyChanged so
        /// bindings on Par refresh.
        /// </summary>
        public EditableListaParameter Par
        {
            get { return m_Par; }
            set { 
                if (m_Par == value) return;
                m_Par = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Par"));
            }
        }

        public List<idoszakwidthparams> Idoszakok
        {
            get
            {
                return prgvar.idoszakok;
            }
        }

        /// <summary>
        /// Each Added action raises the count and any other action lowers it; Tarolhat is then
        /// announced so bindings on it re-read the value.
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
        /// Fills m_Szervs with every unit from the data provider, all unmarked; running it again
        /// would drop existing marks, so callers only run it while the cache is null.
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
        /// Opens the dialog for the current employee filter mode: 2 edits the unit marks in place,
        /// 1 edits the employee code list; any other mode does nothing.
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
                    // The current code list goes to the popup, and the result is read back in
                    // dolgkijel_Closed rather than from the dialog's return value, so however the
                    // popup is closed the selection is rebuilt.
                    DolgozoKijelolPopup dkp = new DolgozoKijelolPopup(dbclient, KijeloltDolgkodok);
                    dkp.Owner = Window.GetWindow(this);
                    dkp.WindowTitle = "Dolgozók kijelölése";
                    dkp.Closed += new EventHandler(dolgkijel_Closed);
                    dkp.ShowDialog();
                    break;
            }
        }

        /// <summary>
        /// Keeps only records flagged DolgozoHozzarendelt; for example records 10 (flagged), 11
        /// (not) and 12 (flagged) leave the list as 10, 12.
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
        /// Checks run in order and stop at the first failure with an information message; only when
        /// all pass are the parameters saved and the file dialog shown.
        /// </summary>
        private void ListaButton_Click(object sender, RoutedEventArgs e)
        {
            if (Par.DolgozoSzures == 1 && KijeloltDolgkodok.Count == 0)
            {
                MessageBox.Show("Nincs egyetlen dolgozó sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            // The day and hour options are required only by layout 0.
            if (Par.SzabadsagListaFajta == 0)
            {
                if (!Par.NapokListan && !Par.OrakListan)
                {
                    MessageBox.Show("A napok és az órák közül legalább az egyiket ki kell választani.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
            }
            if (Par.DolgozoSzures == 2)
            {
                int szervkij = 0;
                // A null cache means the unit dialog was never opened, which counts as zero marked
                // units.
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
            if (Par.SzabadsagTipusSzures == 1)
            {
                // Checked separately because the cache may never have been loaded, and the count
                // below cannot run on null.
                if (m_Szabtips == null)
                {
                    MessageBox.Show("Nincs egyetlen szabadság típus sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                int szabtipkij = (from szt in m_Szabtips
                                  where szt.SzabtipKijelolt == true
                                  select szt).Count();
                if (szabtipkij == 0)
                {
                    MessageBox.Show("Nincs egyetlen szabadság típus sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
            }

            // Parameters are stored before the file name is asked for, so they are kept even if
            // the user cancels the next dialog.
            Berlistapar pars = new Berlistapar();
            pars.listakod = m_ListaKod;
            pars.listaazon = string.Empty;
            pars.accnev = prgvar.Aktuseradat.accnev;
            pars.param = dbclient.BerListaParamXmlbe(m_Par.Record, pars.listakod);
            // BerListaParamMuv gets 1 when a row already exists for this list code, empty
            // identifier and account, and 0 otherwise.
            if (dbclient.BerListaParamExists(pars.listakod, pars.listaazon, pars.accnev))
                dbclient.BerListaParamMuv(pars, 1);
            else dbclient.BerListaParamMuv(pars, 0);
            // Default name is the company list folder, a fixed title, today's date as yyyyMMdd and
            // .pdf; the user may change it in the dialog.
            string filen = prgvar.ListaDirCeg + "Szabadság nyilvántartás_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
            ListaNevBeker ldp = new ListaNevBeker(filen);
            ldp.Owner = Window.GetWindow(this);
            ldp.WindowTitle = "Szabadság nyilvántartás";
            // ShowDialog returns a nullable bool; only an explicit true goes on, so cancelling
            // writes nothing.
            bool? bl = ldp.ShowDialog();
            if (bl == true)
            {
                bool megjelentes = ldp.Megjelenit;
                filen = ldp.FileNev;
                PdfListaIr(filen, megjelentes);
            }
        }

        /// <summary>
        /// Turns the cached selections into filter lists, fetches the leave data once and hands it
        /// to the writer chosen by SzabadsagListaFajta; the writer's bool result and message decide
        /// what the user sees.
        /// </summary>
        private void PdfListaIr(string FileNev, bool Megjelenit)
        {
            BerPdf pdffile = new BerPdf(FileNev, dbclient);
            string uzenet = string.Empty;
            bool ujrair = true;
            List<int> szervkodok = new List<int>();
            // Relies on ListaButton_Click having rejected a null or unmarked unit cache in mode 2;
            // an empty list stands for a filter that is off.
            if (m_Par.DolgozoSzures == 2)
            {
                szervkodok = (from sz in m_Szervs
                              where sz.SzervKijelolt == true
                              select sz.SzervKod).ToList();
            }

            List<string> szabtipazonok = new List<string>();
            if (m_Par.SzabadsagTipusSzures == 1)
            {
                szabtipazonok = (from szt in m_Szabtips
                              where szt.SzabtipKijelolt == true
                              select szt.SzabtipAzon).ToList();
            }

            // The employee code list is passed in every mode, not only mode 1.
            List<SzabadsagNyilvantartasAdat> szabnyil = dbclient.GetSzabadsagNyilvantartasAdat(m_Par.Record, szervkodok, KijeloltDolgkodok, szabtipazonok);
            if (m_Par.SzabadsagListaFajta == 0)
            {
                ujrair = pdffile.SzabadsagListaIr(szabnyil, m_Par.Record, ref uzenet);
            }
            else
            {
                ujrair = pdffile.SzabadsagOraListaIr(szabnyil, m_Par.Record, ref uzenet);
            }
            // On success the file is opened through prgvar.PdfView or confirmed with a message; on
            // failure the writer's message is appended to the error text.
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

        /// <summary>
        /// Acts only when leave type filtering is on; the cache is loaded on first use and the
        /// popup edits its mark flags in place.
        /// </summary>
        private void szabtipkijelolButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_Par.SzabadsagTipusSzures == 1)
            {
                if (m_Szabtips == null)
                {
                    SzabtipBetolt();
                }
                SzabtipKijelPopup szk = new SzabtipKijelPopup(m_Szabtips);
                szk.WindowTitle = "Szabadság típusok kijelölése";
                szk.ShowDialog();
            }
        }

        /// <summary>
        /// Loads every leave type unmarked, replacing any earlier cache together with its marks.
        /// </summary>
        private void SzabtipBetolt()
        {
            m_Szabtips = new ObservableCollection<MarkableSzabadsagTipusRecord>();
            List<Szabtip> szabtipsl = dbclient.GetAllSzabtip();
            foreach (Szabtip sztip in szabtipsl)
            {
                m_Szabtips.Add(new MarkableSzabadsagTipusRecord(sztip, false));
            }
        }
    }
}
