/*
 * Lists the report definitions of the selected year, lets the user filter, check and configure
 * them, and produces the checked ones as a merged file, spreadsheets, per-recipient PDF files or
 * emails. LoadDataToGrid refreshes the definitions, from a demo Excel import or a server download,
 * and binds them through a sorted, grouped and filtered collection view. m_Par holds the user's
 * parameters, which are read from and written to stored rows keyed by m_ListaKod, list code and
 * account name; favorites are stored under list code 1000. ListaButton_Click validates, saves the
 * parameters, runs ParameterezettListaClass per list inside a progress dialog, then merges, opens,
 * copies or mails the result according to Par.Formatum. The Kell... properties are computed on
 * each read, so the check handlers raise their change notifications by hand.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using berdotnet.ProgressDialog;

namespace berdotnet
{
    public partial class wind_parameterezettlista : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Data access object passed in by the owner; every database, service and import call in
        /// this control goes through it.
        /// </summary>
        private berdataprovider dbclient = null;
        /// <summary>
        /// Key under which the per-list parameter rows of this control are stored and read; the
        /// favorites row uses 1000 instead.
        /// </summary>
        private static int m_ListaKod = 661;
        private EditableListaParameter m_Par;
        private ObservableCollection<EditableKexfejRecord> m_Listak = null;
        private ICollectionView m_ListakView = null;
        /// <summary>
        /// Year whose definitions, dates and pay-run dates are shown; saved dates from another year
        /// are dropped when loaded.
        /// </summary>
        private short m_Ev;
        /// <summary>
        /// Year held before the last Ev assignment; comboBoxidoszak_SelectionChanged reloads only
        /// when it differs from m_Ev.
        /// </summary>
        private short m_ElozoEv;
        private int m_DoktipKod;
        private string m_Keresett = String.Empty;
        private List<EditableDoktipRecord> m_ListaTipusok = new List<EditableDoktipRecord>();
        private List<DateTime> m_Fizbizek = new List<DateTime>();
        private TPDFReport m_PdfReport;
        /// <summary>
        /// Net count of validation errors reported by bound controls: incremented on Added,
        /// decremented otherwise.
        /// </summary>
        private int m_ErrorCount = 0;
        private bool m_KellKeplet = false;
        private ObservableCollection<MarkableSzervRecord> m_Szervs = null;
        /// <summary>
        /// Ids chosen in DolgAlkKijelolPopup, used when Par.DolgAlkSzures is 1; replaced as a whole
        /// each time that popup closes.
        /// </summary>
        List<int> KijeloltDolgAlkIdk = new List<int>();
        /// <summary>
        /// Report generator for the current year; it is recreated on year change so it never works
        /// with a stale year.
        /// </summary>
        private ParameterezettListaClass m_PLC = null;
        private EditableKexfejRecord m_KexfejRecord = null;
        /// <summary>
        /// Shadow of the "favorites only" switch; LoadDataToGrid fills it by ref from the stored
        /// favorites row without going through the setter, so loading does not write the row back.
        /// </summary>
        private bool m_CsakKedvenc;
        /// <summary>
        /// Codes (KexFejKod) of the favorite definitions; saved by KedvencVisszaIr and matched
        /// against each record in LoadDataToGrid.
        /// </summary>
        private List<string> m_kedvlist = new List<string>();
        /// <summary>
        /// Target file of a run; built from the first checked list's name and today's date, then
        /// possibly changed in ListaNevBeker.
        /// </summary>
        private string m_listafilenev = String.Empty;
        /// <summary>
        /// Folder chosen for format 3, where one merged PDF per recipient is written.
        /// </summary>
        private string m_konyvtarnevkulonpdfhez = String.Empty;
        private SmptBeallitas smtp;
        private List<EditableEmailCimzettRecord> m_Cimzettek = new List<EditableEmailCimzettRecord>();
        private EditableEmailSablonRecord m_SablonKuldeshez;
        /// <summary>
        /// Recipient type chosen in EmailKuldBeker; 0 switches generation and sending to one file
        /// per recipient.
        /// </summary>
        private short m_CimzettTipus;
        /// <summary>
        /// Currency choices; DevizaComboTolt puts a first entry with an empty code before the
        /// stored currencies.
        /// </summary>
        private List<KodTablaStringClass> m_Devizak = new List<KodTablaStringClass>();

        #region CONSTRUCTOR
        /// <summary>
        /// Order matters here: m_Ev must be set before ListaParameterBeolvas, which compares saved
        /// dates with it, and m_Listak must exist before LoadDataToGrid clears and fills it.
        /// </summary>
        public wind_parameterezettlista(berdataprovider DBClient)
        {
            InitializeComponent();
            // The control binds to itself, so the properties below and their PropertyChanged
            // events drive the XAML.
            DataContext = this;
            dbclient = DBClient;
            // Type code 0 turns off the type filter in NevreSzurtFilterRecords, so every type is
            // shown at first.
            DoktipKod = 0;
            m_Ev = prgvar.Aktidoszak_id;
            // Both years start equal, so no reload happens until Ev is set to a different year.
            m_ElozoEv = m_Ev;
            // Null list code loads the parameters saved without a specific list for this user, or
            // defaults when none exist.
            ListaParameterBeolvas(null);
            m_PLC = new ParameterezettListaClass(dbclient, m_Ev);
            string PdfDllDir = strproc.PdfDllPath();
            // The PDF helper is used later to merge, number, and encode the generated files.
            m_PdfReport = new TPDFReport(PdfDllDir, false);
            m_Listak = new ObservableCollection<EditableKexfejRecord>();
            // Read once here; ListaButton_Click checks it before email runs and hands it to each
            // MailKuldo.
            smtp = dbclient.SmtpKiolvasKiolvas();
            LoadDataToGrid(null);
            // Currencies are loaded only when the company uses them; otherwise m_Devizak stays
            // empty and KellDevizanemBeker stays false.
            if (VanDevizas)
            {
                DevizaComboTolt();
            }
        }
        #endregion

        #region GETTER, SETTER

        /// <summary>
        /// True only when the company-level setting VanDevizasDolgozo equals 1; LoadDataToGrid also
        /// skips currency-only definitions by checking the same setting.
        /// </summary>
        public bool VanDevizas
        {
            get { return prgvar.CegAltPar.VanDevizasDolgozo == 1; }
        }

        /// <summary>
        /// Loads the saved parameters for the given list code (null or a KexFejKod) and the current
        /// account, replacing m_Par with a new EditableListaParameter built on them.
        /// </summary>
        private void ListaParameterBeolvas(string lkod)
        {
            ListaParameter lp = new ListaParameter();
            // Default used when nothing is stored; LoadDataToGrid and ListaButton_Click treat
            // value 4 as the pay-run-based selection without an organizational-unit filter.
            lp.DolgAlkSzures = 4;
            Berlistapar query = dbclient.GetBerListaParam(m_ListaKod, lkod, prgvar.Aktuseradat.accnev);
            if (query != null)
            {
                lp = dbclient.BerListaParamXmlbol(query.param);
            }
            // A saved start or end date from another year is cleared, so, for example, a range
            // saved in the previous year comes back empty and must be entered again.
            if (lp.Datumtol != null && lp.Datumtol.Value.Year != m_Ev)
            {
                lp.Datumtol = null;
            }
            if (lp.Datumig != null && lp.Datumig.Value.Year != m_Ev)
            {
                lp.Datumig = null;
            }
            m_Par = new EditableListaParameter(m_ListaKod, lp);
            // m_Par is replaced as a whole, so bindings must be told that Par changed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Par"));
        }

        /// <summary>
        /// View over m_Listak; setting it also announces VanLista, since the view is only assigned
        /// after the list is refilled.
        /// </summary>
        public ICollectionView ListaRecords
        {
            get { return m_ListakView; }
            set
            {
                m_ListakView = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ListaRecords"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("VanLista"));
            }
        }
        public bool KellKeplet
        {
            // Reads true in IsPelnevexas mode even when the shortcut was never used.
            get { return m_KellKeplet || prgvar.IsPelnevexas; }
            set
            {
                m_KellKeplet = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellKeplet"));
            }
        }

        /// <summary>
        /// True when any checked definition asks for pay items (JogcimBeker == 1);
        /// ListaButton_Click then requires at least one entry in m_Par.KivalJogcimek.
        /// </summary>
        public bool KellJogcimBeker
        {
            get
            {
                if (m_Listak != null)
                    return m_Listak.Where(l => l.JogcimBeker == 1 && l.Kijelolt).Count() > 0;
                else
                    return false;
            }
        }

        /// <summary>
        /// True when any checked definition works on a single pay-run date (Szamfejtdat == 1); such
        /// lists need Par.FizBizDatum.
        /// </summary>
        public bool KellSzamfejtdatBeker
        {
            get
            {
                if (m_Listak != null)
                    return m_Listak.Where(l => l.Szamfejtdat == 1 && l.Kijelolt).Count() > 0;
                else
                    return false;
            }
        }

        /// <summary>
        /// True only for checked definitions that allow both PDF and Excel output (PdfbeIr and
        /// ExcelbeIr both 1).
        /// </summary>
        public bool KellOutputBeker
        {
            get
            {
                if (m_Listak != null)
                    return m_Listak.Where(l => l.PdfbeIr == 1 && l.ExcelbeIr == 1 && l.Kijelolt).Count() > 0;
                else
                    return false;
            }
        }

        /// <summary>
        /// True when any checked definition works on a date range (Szamfejtdat == 0); such lists
        /// need both Datumtol and Datumig.
        /// </summary>
        public bool KellDatumIntervallumBeker
        {
            get
            {
                if (m_Listak != null)
                    return m_Listak.Where(l => l.Szamfejtdat == 0 && l.Kijelolt).Count() > 0;
                else
                    return false;
            }
        }

        /// <summary>
        /// True when any checked definition names a column in NullaMegjelFeltetelOszlop; a blank or
        /// whitespace name does not count.
        /// </summary>
        public bool KellNullaOpcioBeker
        {
            get
            {
                if (m_Listak != null)
                    return m_Listak.Where(l => !String.IsNullOrWhiteSpace(l.NullaMegjelFeltetelOszlop) && l.Kijelolt).Count() > 0;
                else
                    return false;
            }
        }

        /// <summary>
        /// True when any checked definition sets NegyedevKerdesKell; CheckBox_Checked then derives
        /// NegyedEvesBerenKivuliAtad from the end month.
        /// </summary>
        public bool KellNegyedevesBeker
        {
            get
            {
                if (m_Listak != null)
                    return m_Listak.Where(l => l.NegyedevKerdesKell == 1 && l.Kijelolt).Count() > 0;
                else
                    return false;
            }
        }

        /// <summary>
        /// Needs three things at once: a checked currency-dependent definition, the company
        /// currency setting, and at least one loaded currency entry.
        /// </summary>
        public bool KellDevizanemBeker
        {
            get
            {
                if (m_Listak != null)
                    return m_Listak.Where(l => l.Devizanem == 1 && l.Kijelolt).Count() > 0 && VanDevizas && m_Devizak.Count > 0;
                else
                    return false;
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
        /// False both before m_Listak exists and when the year has no listable definitions.
        /// </summary>
        public bool VanLista
        {
            get
            {
                if (m_Listak == null)
                    return false;
                else
                    return m_Listak.Count > 0;
            }
        }

        public EditableKexfejRecord KexfejRecord
        {
            get
            {
                return m_KexfejRecord;
            }
            set
            {
                // Same-instance assignments are ignored, so no change event is raised for them.
                if (m_KexfejRecord == value)
                    return;
                m_KexfejRecord = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KexfejRecord"));
            }
        }

        /// <summary>
        /// Setting a year keeps the old one in m_ElozoEv and copies the new one into m_Par.Ev; the
        /// reload itself happens in comboBoxidoszak_SelectionChanged.
        /// </summary>
        public Int16 Ev
        {
            get
            {
                return m_Ev;
            }
            set
            {
                m_ElozoEv = m_Ev;
                m_Ev = value;
                m_Par.Ev = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Ev"));
                // Par is announced as well because its Ev changed through the shared m_Par
                // instance.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Par"));
            }
        }

        public List<idoszakwidthparams> Idoszakok
        {
            get { return prgvar.idoszakok; }
        }

        public EditableListaParameter Par
        {
            get { return m_Par; }
            set
            {
                if (m_Par == value)
                    return;
                m_Par = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Par"));
            }
        }

        /// <summary>
        /// Toggling first saves the favorites row, which clears the view filter, then reapplies the
        /// filter; the reverse order would leave the view unfiltered.
        /// </summary>
        public bool CsakKedvenc
        {
            get { return m_CsakKedvenc; }
            set
            {
                if (m_CsakKedvenc == value)
                    return;
                m_CsakKedvenc = value;
                KedvencVisszaIr();
                ListaSzures();
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("CsakKedvenc"));
            }
        }

        /// <summary>
        /// Text of the favorite menu item, chosen by the current row's Kedvenc flag and empty when
        /// no row is current; re-announced on selection and toggle.
        /// </summary>
        public string KedvencSzoveg
        {
            get
            {
                if (m_ListakView.CurrentItem != null)
                {
                    if (((EditableKexfejRecord)m_ListakView.CurrentItem).Kedvenc)
                        return "Lista kivétele a kedvencek közül";
                    else
                        return "Lista hozzáadása a kedvencekhez";
                }
                else
                    return "";
            }
        }

        public int DoktipKod
        {
            get { return m_DoktipKod; }
            set
            {
                m_DoktipKod = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("DoktipKod"));
            }
        }

        public List<EditableDoktipRecord> ListaTipusok
        {
            get { return m_ListaTipusok; }
        }

        public String Keresett
        {
            get { return m_Keresett; }
            set
            {
                m_Keresett = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Keresett"));
            }
        }

        public string KeresSzoveg
        {
            get { return "Keresés névre"; }
        }
        #endregion
        /// <summary>
        /// Fills the type list with a leading pseudo-type whose id is 0, which the filter treats as
        /// "all types", followed by every stored type, and selects that leading entry.
        /// </summary>
        public bool ListaTipusComboTolt()
        {
            List<Doktip> query = dbclient.GetAllDoktip();
            Doktip oUgyfelil = new Doktip() { doktip_azon = 0, doktip_megnev = "Összes lista" };
            m_ListaTipusok.Add(new EditableDoktipRecord(dbclient, oUgyfelil));
            foreach (Doktip rec in query)
            {
                m_ListaTipusok.Add(new EditableDoktipRecord(dbclient, rec));
            }
            DoktipKod = m_ListaTipusok[0].DoktipAzon;
            return true;
        }

        /// <summary>
        /// Clearing first keeps repeated reloads from stacking duplicate sort keys on the same
        /// default view.
        /// </summary>
        private void SetOrder()
        {
            ListaRecords.SortDescriptions.Clear();
            ListaRecords.SortDescriptions.Add(new SortDescription("Megnevezes", ListSortDirection.Ascending));
        }

        /// <summary>
        /// Reloads the definitions of m_Ev and rebuilds the view; aktrec, when given, is reselected
        /// by KexFejId so a refresh keeps the user's place.
        /// </summary>
        private void LoadDataToGrid(EditableKexfejRecord aktrec)
        {
            // Demo mode imports the year's parameter file from the template folder, if present,
            // instead of asking the server.
            if (prgvar.IsDemo)
            {
                if (m_Ev != 0)
                {
                    // The stored file name carries the placeholder 9999, replaced by the year; a
                    // name such as abc9999.xlsx becomes abc2024.xlsx for year 2024.
                    string fn = prgvar.BerListaParamNev.Replace("9999", m_Ev.ToString());
                    string full = mproc.TemplatePath() + fn;
                    if (System.IO.File.Exists(full))
                    {
                        Mouse.OverrideCursor = Cursors.Wait;
                        if (!dbclient.Excelparamimport(full, m_Ev))
                        {
                            MessageBox.Show("Sikertelen importálás!");
                        }
                        Mouse.OverrideCursor = null;
                    }
                }
            }
            else
            {
                // In IsPelnevexas mode no server check is made at all.
                if (!prgvar.IsPelnevexas)
                {
                    DownloadListaParFromServer(m_Ev);
                }
            }
            //Eltároljuk a kedvenc listákat
            m_kedvlist = new List<string>();
            // Favorites are one row per account under list code 1000 with an empty list code, the
            // same key KedvencVisszaIr writes.
            Berlistapar kedvquery = dbclient.GetBerListaParam(1000, string.Empty, prgvar.Aktuseradat.accnev);
            if (kedvquery != null)
            {
                // The call also sets m_CsakKedvenc by ref, so the notification tells the bound
                // switch about the loaded value.
                m_kedvlist = dbclient.BerListaParamKedvencXmlbol(kedvquery.param, ref m_CsakKedvenc);
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("CsakKedvenc"));
            }
            // The same collection instance is reused, so the default view fetched below stays the
            // same object across reloads.
            m_Listak.Clear();
            List<Bexfej> query = dbclient.GetAllBexfej(m_Ev);
            bool kells = false;
            foreach (Bexfej rec in query)
            {
                EditableKexfejRecord myrec = new EditableKexfejRecord(dbclient, rec);
                // Without company currency use, definitions marked Devizanem are left out
                // entirely.
                if (prgvar.CegAltPar.VanDevizasDolgozo == 0)
                {
                    if (myrec.Devizanem == 1)
                    {
                        continue;
                    }
                }
                if (m_kedvlist.Contains(myrec.KexFejKod))
                {
                    myrec.Kedvenc = true;
                }
                // kells is set before the ANYKLista check, so a pay-run-date definition that is
                // not shown still triggers loading the pay-run dates.
                if (myrec.Szamfejtdat == 1) kells = true;
                // Only definitions with ANYKLista == 0 are shown.
                if (myrec.ANYKLista == 0)
                    m_Listak.Add(myrec);
            }
            // Pay-run dates are loaded only when some definition needs them; SzamfejtComboTolt
            // also sets Par.FizBizDatum to the first date.
            if (kells)
            {
                SzamfejtComboTolt();
            }
            ListaRecords = CollectionViewSource.GetDefaultView(m_Listak);
            SetOrder();
            // Rows are grouped by AlCsoport when the view supports grouping; the old group keys
            // are cleared first for the same reason as the sort keys.
            if (ListaRecords != null && ListaRecords.CanGroup == true)
            {
                ListaRecords.GroupDescriptions.Clear();
                ListaRecords.GroupDescriptions.Add(new PropertyGroupDescription("AlCsoport"));
            }
            ListaRecords.Refresh();
            // Without a previous row the first row becomes current; with one, the row with the
            // same KexFejId is sought and the first row is used if it is gone.
            if (aktrec == null)
            {
                ListaRecords.MoveCurrentToFirst();
            }
            else
            {
                bool van = false;
                foreach (var akt in ListaRecords)
                {
                    if (((EditableKexfejRecord)akt).KexFejId == aktrec.KexFejId)
                    {
                        ListaRecords.MoveCurrentTo(akt);
                        van = true;
                        break;
                    }
                }
                if (!van) ListaRecords.MoveCurrentToFirst();
            }
            // The filter is applied last, after the current row has been chosen from the
            // unfiltered view.
            ListaSzures();
        }

        private void ListaSzures()
        {
            // Assigning a new predicate makes the view reevaluate every row, which is how each
            // filter change takes effect.
            ListaRecords.Filter = new Predicate<object>(NevreSzurtFilterRecords);
        }

        /// <summary>
        /// A row passes when it matches the type filter, the favorites filter and every word typed
        /// in the search box.
        /// </summary>
        private bool NevreSzurtFilterRecords(object obj)
        {
            EditableKexfejRecord rec = obj as EditableKexfejRecord;
            if (rec == null)
            {
                return false;
            }

            // Type 0 is the "all types" entry added by ListaTipusComboTolt.
            if (m_DoktipKod != 0 && rec.DoktipAzon != m_DoktipKod)
                return false;

            if (m_CsakKedvenc && !rec.Kedvenc)
                return false;

            // Reads the text box directly rather than the Keresett property, so the filter sees
            // the text even when the binding has not updated yet.
            string s = KeresTextBox.Text;
            if (String.IsNullOrWhiteSpace(s))
                return true;
            string[] stringSeparators = new string[] { " " };
            // Words are split on single spaces; empty pieces from repeated spaces are skipped
            // below.
            string[] result = s.Split(stringSeparators, StringSplitOptions.None);
            bool talalt = false;
            // Matching is a case-insensitive substring test of each word against Megnevezes; for
            // example "ab cd" matches "xabc cde" but not "abc", because all words must occur.
            string rec_nev = rec.Megnevezes.ToLower();
            foreach (string keres in result)
            {
                if (!String.IsNullOrWhiteSpace(keres))
                {
                    // The first missing word sets talalt to false and stops the loop, so one miss
                    // rejects the row.
                    if (rec_nev.IndexOf(keres.AllTrim().ToLower()) != -1)
                    {
                        talalt = true;
                    }
                    else
                    {
                        talalt = false;
                        break;
                    }
                }
            }
            return talalt;
        }

        private bool SzurtFilterRecords(object obj)
        {
            EditableKexfejRecord rec = obj as EditableKexfejRecord;
            if (rec == null)
            {
                return false;
            }
            else
            {
                return ((rec.DoktipAzon == m_DoktipKod) && (!m_CsakKedvenc || rec.Kedvenc));
            }
        }

        private bool KedvencFilterRecords(object obj)
        {
            EditableKexfejRecord rec = obj as EditableKexfejRecord;
            if (rec == null)
            {
                return false;
            }
            return (!m_CsakKedvenc || rec.Kedvenc);
        }

        #region EVENT HANDLERS
        private void doktipCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListaSzures();
        }

        /// <summary>
        /// Reloads only when the year really changed; the generator is recreated first so it uses
        /// the new year.
        /// </summary>
        private void comboBoxidoszak_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!(m_ElozoEv == m_Ev))
            {
                m_PLC = new ParameterezettListaClass(dbclient, m_Ev);
                LoadDataToGrid(null);
            }
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            ListaSzures();
        }
        /// <summary>
        /// Keeps the current row across a manual refresh by passing it to LoadDataToGrid.
        /// </summary>
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            EditableKexfejRecord akt = (EditableKexfejRecord)m_ListakView.CurrentItem;
            LoadDataToGrid(akt);
        }
        /// <summary>
        /// Checks every row in the view, so only rows passing the current filter are checked.
        /// </summary>
        private void KijelolButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (EditableKexfejRecord r in ListaRecords)
            {
                r.Kijelolt = true;
            }
            // The Kell... getters are computed on read, so their change events must be raised
            // after the flags change.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellJogcimBeker"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellSzamfejtdatBeker"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellOutputBeker"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellDatumIntervallumBeker"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellNullaOpcioBeker"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("MailKuldheto"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellNegyedevesBeker"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellDevizanemBeker"));
        }

        /// <summary>
        /// Unchecks the rows passing the current filter; rows hidden by the filter keep their
        /// flags.
        /// </summary>
        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (EditableKexfejRecord r in ListaRecords)
            {
                r.Kijelolt = false;
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellJogcimBeker"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellSzamfejtdatBeker"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellOutputBeker"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellDatumIntervallumBeker"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellNullaOpcioBeker"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("MailKuldheto"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellNegyedevesBeker"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellDevizanemBeker"));
        }
        #endregion
        /// <summary>
        /// Main run: validate the checked lists and parameters, save the parameters per list, ask
        /// for target and recipients, generate inside a progress dialog, then merge, show, mail or
        /// copy the results and delete the intermediate PDFs.
        /// </summary>
        private void ListaButton_Click(object sender, RoutedEventArgs e)
        {
            bool hiba = false;
            int ki_szam = 0;
            string elso_neve = String.Empty;
            // Formats of the checked definitions: 0 gives one merged file shown in the PDF viewer,
            // 1 gives files opened with Process.Start, 2 gives a merged file sent by email, 3
            // gives one merged file per recipient in a chosen folder.
            bool xls_kell = (m_Listak.Where(l => l.Kijelolt && l.Formatum == 1).Count() > 0);
            bool pdf_kell = (m_Listak.Where(l => l.Kijelolt && l.Formatum == 0).Count() > 0);
            bool email_kell = (m_Listak.Where(l => l.Kijelolt && l.Formatum == 2).Count() > 0);
            bool kulon_pdf = (m_Listak.Where(l => l.Kijelolt && l.Formatum == 3).Count() > 0);
            if (email_kell)
            {
                // With KuldesMod 0 the SMTP server, user and password must all be filled, or no
                // email run starts.
                if (smtp.KuldesMod == 0 && (String.IsNullOrWhiteSpace(smtp.Kiszolgalo) || String.IsNullOrWhiteSpace(smtp.Felhasznalo) || String.IsNullOrWhiteSpace(smtp.Jelszo)))
                {
                    MessageBox.Show("Amennyiben emailben szeretné a listákat elküldeni, előbb töltse ki a Paraméterek menüpont alatt az Email küldés beállításait!", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    hiba = true;
                    return;
                }
            }
            int osszesen = 0;
            if (xls_kell) osszesen++;
            if (pdf_kell) osszesen++;
            if (email_kell) osszesen++;
            if (kulon_pdf) osszesen++;
            // Only one format may be present among the checked definitions; for example one Excel
            // and one PDF definition give osszesen 2 and stop the run.
            if (osszesen > 1)
            {
                MessageBox.Show("Egyszerre nem lehetnek kijelölve különböző lista formátumok!", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                hiba = true;
            }
            else
            {
                // The single format present becomes Par.Formatum; with nothing checked it keeps
                // its old value until ki_szam stops the run below.
                if (xls_kell) Par.Formatum = 1;
                else if (pdf_kell) Par.Formatum = 0;
                else if (email_kell) Par.Formatum = 2;
                else if (kulon_pdf) Par.Formatum = 3;
                if (KellSzamfejtdatBeker && KellDatumIntervallumBeker)
                {
                    // Both kinds of lists are checked, so the pay-run date must lie inside the
                    // range; if any of the three dates is null, both nullable comparisons are
                    // false and the later checks report the missing date instead.
                    if ((Par.FizBizDatum < Par.Datumtol) || (Par.FizBizDatum > Par.Datumig))
                    {
                        MessageBox.Show("Ezek listák csak akkor választhatók ki egyszerre, ha a listázandó számfejtés dátuma beleesik az időintervallumba!", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        hiba = true;
                        return;
                    }
                }
                // Each checked definition is validated and its parameters are saved before the
                // next one is checked, so a later failure leaves the earlier rows already saved.
                foreach (EditableKexfejRecord rec in m_Listak)
                {
                    if (rec.Kijelolt)
                    {
                        if (rec.JogcimBeker == 1)
                        {
                            if (m_Par.KivalJogcimek.Count == 0)
                            {
                                MessageBox.Show("A(z) " + rec.Megnevezes + " listához nincs kijelölve egyetlen jogcím sem! ", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                                hiba = true;
                                return;
                            }
                        }
                        if (rec.Szamfejtdat == 1)
                        {
                            if (m_Par.FizBizDatum == null)
                            {
                                MessageBox.Show("A(z) " + rec.Megnevezes + " listához meg kell adni a számfejtés dátumát! ", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                                hiba = true;
                                return;
                            }
                        }
                        if (rec.Szamfejtdat == 0)
                        {
                            if (m_Par.Datumtol == null)
                            {
                                MessageBox.Show("A(z) " + rec.Megnevezes + " listához meg kell adni a listázás kezdő dátumát! ", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                                hiba = true;
                                return;
                            }
                            if (m_Par.Datumig == null)
                            {
                                MessageBox.Show("A(z) " + rec.Megnevezes + " listához meg kell adni a listázás befejező dátumát! ", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                                hiba = true;
                                return;
                            }
                        }
                        // The saved row is keyed by m_ListaKod, the definition's KexFejKod and the
                        // account, so each definition remembers the last parameters run with it.
                        Berlistapar param = new Berlistapar();
                        param.listakod = m_ListaKod;
                        param.listaazon = rec.KexFejKod;
                        param.accnev = prgvar.Aktuseradat.accnev;
                        ListaParameter lp = new ListaParameter()
                        {
                            Datumtol = m_Par.Datumtol,
                            Datumig = m_Par.Datumig,
                            FizBizDatum = m_Par.FizBizDatum,
                            DolgAlkSzures = m_Par.Record.DolgAlkSzures,
                            TermSzemelySzures = m_Par.Record.TermSzemelySzures,
                            CsakNullaNemKell = m_Par.Record.CsakNullaNemKell,
                            HatterNemKell = m_Par.Record.HatterNemKell,
                            Szervezetiegysegenkent = m_Par.Record.Szervezetiegysegenkent,
                            KivalJogcimek = m_Par.KivalJogcimek,
                            Formatum = m_Par.Formatum,
                            NegyedEvesBerenKivuliAtad = m_Par.NegyedEvesBerenKivuliAtad,
                            DevrovNev = m_Par.DevrovNev
                        };
                        param.param = dbclient.BerListaParamXmlbe(lp, param.listakod);
                        // An existing row is passed to BerListaParamMuv with 1, a new row with 0.
                        if (dbclient.BerListaParamExists(param.listakod, param.listaazon, param.accnev))
                            dbclient.BerListaParamMuv(param, 1);
                        else
                            dbclient.BerListaParamMuv(param, 0);

                        // The first checked name is used for the file; with two or more a generic
                        // name is used, which differs for format 3.
                        if (String.IsNullOrWhiteSpace(elso_neve))
                            elso_neve = rec.Megnevezes;
                        else
                        {
                            if (Par.Formatum != 3)
                            {
                                elso_neve = "Paraméterezett listák";
                            }
                            else
                            {
                                elso_neve = "Listák";
                            }
                        }
                        ki_szam++;
                        // The definition's template must already be in the template folder;
                        // sablonButton_Click downloads the templates.
                        if (!File.Exists(mproc.TemplatePath() + rec.Sablonnev))
                        {
                            MessageBox.Show("A(z) " + rec.Megnevezes + " listához tartozó sablon nem létezik." + Environment.NewLine + "Kérem kattintson a sablonok frissítése gombra!", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                            hiba = true;
                            return;
                        }
                    }
                }
                if (hiba)
                {
                    return;
                }
                if (ki_szam == 0)
                {
                    MessageBox.Show("Nincs egyetlen lista sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                // Employment filter 1 needs ids chosen in DolgAlkKijelolPopup.
                if (Par.DolgAlkSzures == 1 && KijeloltDolgAlkIdk.Count == 0)
                {
                    MessageBox.Show("Nincs egyetlen dolgozó-alkalmazás mód sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                // Filters 2 and 3 need at least one checked organizational unit; m_Szervs is null
                // until the unit popup has been opened once.
                if (Par.DolgAlkSzures == 2 || Par.DolgAlkSzures == 3)
                {
                    int kijel_szam = 0;
                    if (m_Szervs != null)
                    {
                        kijel_szam = m_Szervs.Where(sz => sz.SzervKijelolt == true).Count();
                    }
                    if (kijel_szam == 0)
                    {
                        MessageBox.Show("Nincs egyetlen szervezeti egység sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                }
                // Default name is the company list folder plus the name, an underscore and today's
                // date; for example a single list named X gives X_yyyyMMdd.pdf with today's date
                // in that pattern.
                m_listafilenev = prgvar.ListaDirCeg + elso_neve + "_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
                List<int> KijeloltSzervek = new List<int>();
                // The checked unit codes go to the queries below, and the checked unit records go
                // to the generator.
                if (Par.DolgAlkSzures == 2 || Par.DolgAlkSzures == 3)
                {
                    KijeloltSzervek = m_Szervs.Where(sz => sz.SzervKijelolt == true).Select(sz => sz.SzervKod).ToList();
                    m_PLC.KijeloltSzervek = m_Szervs.Where(sz => sz.SzervKijelolt == true).ToList();
                }
                ListaNevBeker win = new ListaNevBeker(m_listafilenev);
                win.WindowTitle = "Paraméterezett listák";
                win.Owner = Window.GetWindow(this);

                // The email window is told whether any checked definition has Osszesit == 0.
                bool KellOsszesit = (m_Listak.Where(l => l.Kijelolt && l.Osszesit == 0).Count() > 0);
                EmailKuldBeker win2 = new EmailKuldBeker(dbclient, KellOsszesit);
                win2.WindowTitle = "Paraméterezett listák küldése emailben";
                win2.Owner = Window.GetWindow(this);
                bool meg_lesz_mutatva = false;
                bool tovabb = false;
                List<DolgDolgalk> emaildolg = new List<DolgDolgalk>();
                // For format 0 the name dialog decides whether to continue, whether to show the
                // result and the final file name.
                if (Par.Formatum == 0)
                {
                    tovabb = win.ShowDialog().Value;
                    meg_lesz_mutatva = win.Megjelenit;
                    m_listafilenev = win.FileNev;
                }
                // Format 3 asks for a folder, collects the people to list and makes each of them a
                // checked recipient; cancelling the folder dialog stops the run.
                if (Par.Formatum == 3)
                {
                    System.Windows.Forms.FolderBrowserDialog folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
                    folderBrowser.SelectedPath = prgvar.ListaDirCeg;
                    folderBrowser.Description = "Válassza ki, hogy hova mentse a program a létrehozott pdf fájlokat!";
                    System.Windows.Forms.DialogResult result = folderBrowser.ShowDialog();
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        m_konyvtarnevkulonpdfhez = folderBrowser.SelectedPath;

                        // When no range is set the pay-run date is used for both ends, so
                        // pay-run-date lists query that single day.
                        DateTime datumtol = (DateTime)(m_Par.Datumtol == null ? m_Par.FizBizDatum : m_Par.Datumtol);
                        DateTime datumig = (DateTime)(m_Par.Datumig == null ? m_Par.FizBizDatum : m_Par.Datumig);
                        // DolgAlkSzures chooses the source: 0 all, 1 the chosen employment ids, 2
                        // the checked units, 3 people with pay runs in the range within the
                        // checked units, 4 people with pay runs in the range.
                        switch (Par.DolgAlkSzures)
                        {
                            case 0:
                                emaildolg = dbclient.GetAllDolgDolgAlk(m_Par.TermSzemelySzures.Value);
                                break;
                            case 1:
                                emaildolg = dbclient.GetAllDolgDolgAlkForDolgalkok(KijeloltDolgAlkIdk, m_Par.TermSzemelySzures.Value);
                                break;
                            case 2:
                                emaildolg = dbclient.GetAllDolgDolgAlkForSzervek(KijeloltSzervek, m_Par.TermSzemelySzures.Value);
                                break;
                            case 3:
                                emaildolg = dbclient.GetSzamfejtettDolgDolgAlk(datumtol, datumig, KijeloltSzervek, m_Par.TermSzemelySzures.Value);
                                break;
                            case 4:
                                emaildolg = dbclient.GetSzamfejtettDolgDolgAlk(datumtol, datumig, m_Par.TermSzemelySzures.Value);
                                break;
                        }
                        // A person with several employments appears once as a recipient, since the
                        // codes are made distinct.
                        List<int> kijdolgok = emaildolg.Select(d => d.DolgKod).Distinct().ToList();
                        //A kijelolt emaileket bekerjuk
                        m_Cimzettek.Clear();
                        List<EmailCimzettAdat> kijeloltdolg = dbclient.GetKijeloltDolgozokForEmail(kijdolgok);
                        foreach (EmailCimzettAdat rec in kijeloltdolg)
                        {
                            EditableEmailCimzettRecord ecr = new EditableEmailCimzettRecord(dbclient, rec);
                            ecr.Kijelolt = true;
                            m_Cimzettek.Add(ecr);
                        }
                        // Recipients chosen here are all checked; the matching employments are
                        // kept in emaildolg for per-recipient generation.
                        tovabb = true;
                    }
                    else
                    {
                        tovabb = false;
                    }
				}
				else if (Par.Formatum == 1)
				{
					// Excel output needs no dialog.
					tovabb = true;
				}
				else if (Par.Formatum == 2)
                {

                    // Same range and source selection as for format 3; here the people only seed
                    // the email window's recipient list.
                    DateTime datumtol = (DateTime)(m_Par.Datumtol == null ? m_Par.FizBizDatum : m_Par.Datumtol);
                    DateTime datumig = (DateTime)(m_Par.Datumig == null ? m_Par.FizBizDatum : m_Par.Datumig);
                    switch (Par.DolgAlkSzures)
                    {
                        case 0:
                            emaildolg = dbclient.GetAllDolgDolgAlk(m_Par.TermSzemelySzures.Value);
                            break;
                        case 1:
                            emaildolg = dbclient.GetAllDolgDolgAlkForDolgalkok(KijeloltDolgAlkIdk, m_Par.TermSzemelySzures.Value);
                            break;
                        case 2:
                            emaildolg = dbclient.GetAllDolgDolgAlkForSzervek(KijeloltSzervek, m_Par.TermSzemelySzures.Value);
                            break;
                        case 3:
                            emaildolg = dbclient.GetSzamfejtettDolgDolgAlk(datumtol, datumig, KijeloltSzervek, m_Par.TermSzemelySzures.Value);
                            break;
                        case 4:
                            emaildolg = dbclient.GetSzamfejtettDolgDolgAlk(datumtol, datumig, m_Par.TermSzemelySzures.Value);
                            break;
                    }
                    List<int> kijdolgok = emaildolg.Select(d => d.DolgKod).Distinct().ToList();
                    win2.KijDolgok = kijdolgok;
                    // The window is shown only when SablonComboTolt(0) returns true; otherwise
                    // tovabb stays false and nothing is generated.
                    if (win2.SablonComboTolt(0))
                    {
                        tovabb = win2.ShowDialog().Value;
                        meg_lesz_mutatva = win2.Megjelenit;
                        // The chosen recipient type, template and recipients are kept in fields
                        // for generation and sending.
                        m_CimzettTipus = win2.KivalTipusSzures;
                        m_SablonKuldeshez = win2.SablonRecord;
                        m_Cimzettek.Clear();
                        foreach (EditableEmailCimzettRecord rec in win2.CimzettekKuldeshez)
                        {
                            m_Cimzettek.Add(rec);
                        }
                    }
                }
                // Reached only when the chosen format's dialog allowed the run.
                if (tovabb)
                {
                    bool siker = false;
                    string _errormess = String.Empty;
                    // meddigjutott records the last step reached and is appended to the error
                    // message when generation fails.
                    string meddigjutott = "{0}";
                    var cultureInfo = Thread.CurrentThread.CurrentCulture;
                    // The generator's shared state is reset so files and counts from an earlier
                    // run do not leak into this one.
                    m_PLC.OsszeFuzendoPdfk.Clear();
                    m_PLC.KiIrtDb = 0;
                    m_PLC.ListaFileNev = m_listafilenev;
                    // Generation runs with the invariant culture; the previous culture is restored
                    // on cancel and in the finally block.
                    Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                    meddigjutott = "{1}";
                    try
                    {
                        // The body runs inside the progress dialog; ReportWithCancellationCheck
                        // returning true ends the body and the result reports Cancelled.
                        ProgressDialogResult result = ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Lista állományok előállítása...", (bw, we) =>
                        {
                            // Per-recipient generation is used for format 3 and for email with
                            // recipient type 0; each recipient gets every checked list, limited to
                            // their own employments.
                            if ((Par.Formatum == 2 && m_CimzettTipus == 0) || Par.Formatum == 3)
                            {
                                foreach (EditableEmailCimzettRecord ec in m_Cimzettek)
                                {
                                    m_PLC.OsszeFuzendokCimzetthez.Clear();
                                    meddigjutott = "{2}";
                                    foreach (EditableKexfejRecord rec in m_Listak)
                                    {
                                        if (rec.Kijelolt)
                                        {
                                            if (ProgressDialog.ProgressDialog.ReportWithCancellationCheck(bw, we, rec.Megnevezes))
                                                return;
                                            m_PLC.Listazandok.Clear();
                                            // Only employments whose DolgKod equals the
                                            // recipient's CimzettId are listed for this recipient.
                                            m_PLC.Listazandok = emaildolg.Where(dd => dd.DolgKod == ec.CimzettId).ToList();
                                            m_PLC.Par = m_Par;
                                            meddigjutott = "{3}";
                                            siker = m_PLC.EgyListaFeldolgoz(rec, ref _errormess, bw, we);
                                            meddigjutott = "{4}";
                                            if (!siker)
                                            {
                                                // A failed list stops the inner loop, and the outer
                                                // recipient loop stops after it, so a later success
                                                // cannot hide the failure.
                                                break;
                                            }
                                        }
                                    }
                                    // siker starts false, so with no recipients or no checked list
                                    // it stays false and the failure message is shown.
                                    if (!siker)
                                    {
                                        break;
                                    }
                                    meddigjutott = "{5}";
                                    // The files produced for this recipient are copied onto the
                                    // recipient record, where merging picks them up later.
                                    ec.OsszefuzendoPdfk.Clear();
                                    foreach (string pdf in m_PLC.OsszeFuzendokCimzetthez)
                                    {
                                        ec.OsszefuzendoPdfk.Add(pdf);
                                    }
                                    meddigjutott = "{6}";
                                }
                            }
                            else
                            {
                                // Shared generation: each checked list is run once over the people
                                // chosen by DolgAlkSzures.
                                meddigjutott = "{7}";
                                foreach (EditableKexfejRecord rec in m_Listak)
                                {
                                    if (rec.Kijelolt)
                                    {
                                        if (ProgressDialog.ProgressDialog.ReportWithCancellationCheck(bw, we, rec.Megnevezes))
                                            return;
                                        meddigjutott = "{8}";
                                        m_PLC.Listazandok.Clear();
                                        switch (Par.DolgAlkSzures)
                                        {
                                            case 0:
                                                m_PLC.Listazandok = dbclient.GetAllDolgDolgAlk(m_Par.TermSzemelySzures.Value);
                                                break;
                                            case 1:
                                                m_PLC.Listazandok = dbclient.GetAllDolgDolgAlkForDolgalkok(KijeloltDolgAlkIdk, m_Par.TermSzemelySzures.Value);
                                                break;
                                            case 2:
                                                m_PLC.Listazandok = dbclient.GetAllDolgDolgAlkForSzervek(KijeloltSzervek, m_Par.TermSzemelySzures.Value);
                                                break;
                                            case 3:
                                                // For filters 3 and 4 a pay-run-date list queries
                                                // the single day FizBizDatum, while a range list
                                                // queries Datumtol to Datumig.
                                                if (rec.Szamfejtdat == 1)
                                                    m_PLC.Listazandok = dbclient.GetSzamfejtettDolgDolgAlk(m_Par.FizBizDatum.Value, m_Par.FizBizDatum.Value,
                                                        KijeloltSzervek, m_Par.TermSzemelySzures.Value);
                                                else
                                                    m_PLC.Listazandok = dbclient.GetSzamfejtettDolgDolgAlk(m_Par.Datumtol.Value, m_Par.Datumig.Value,
                                                        KijeloltSzervek, m_Par.TermSzemelySzures.Value);
                                                break;
                                            case 4:
                                                {
                                                    if (rec.Szamfejtdat == 1)
                                                        m_PLC.Listazandok = dbclient.GetSzamfejtettDolgDolgAlk(m_Par.FizBizDatum.Value, m_Par.FizBizDatum.Value,
                                                            m_Par.TermSzemelySzures.Value);
                                                    else
                                                        m_PLC.Listazandok = dbclient.GetSzamfejtettDolgDolgAlk(m_Par.Datumtol.Value, m_Par.Datumig.Value,
                                                            m_Par.TermSzemelySzures.Value);
                                                }
                                                break;
                                        }
                                        meddigjutott = "{9}";
                                        m_PLC.Par = m_Par;
                                        siker = m_PLC.EgyListaFeldolgoz(rec, ref _errormess, bw, we);
                                        meddigjutott = "{10}";
                                        if (!siker)
                                        {
                                            break;
                                        }
                                    }
                                }
                                meddigjutott = "{11}";
                            }
                        }, ProgressDialogSettings.WithSubLabelAndCancel);
                        // On cancel the culture is restored at once and the method returns; the
                        // finally block restores it again.
                        if (result.Cancelled)
                        {
                            Thread.CurrentThread.CurrentCulture = cultureInfo;
                            MessageBox.Show("A lista készítés félbeszakadt.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                            return;
                        }
                        if (siker)
                        {
                            meddigjutott = "{12}";
                            // Formats 0 and 2 merge everything the generator collected into
                            // m_listafilenev, then number it when Par.Sorszamoz is set.
                            if (Par.Formatum == 0 || Par.Formatum == 2)
                            {                                
                                m_PdfReport.PdfOsszefuz(m_PLC.OsszeFuzendoPdfk, m_listafilenev, ref _errormess);
                                meddigjutott = "{13}";
                                if (Par.Sorszamoz)
                                {
                                    m_PdfReport.PdfSorszamoz(m_listafilenev);
                                }
                                meddigjutott = "{14}";
                            }
                            else if (Par.Formatum == 1)
                            {
                                // Excel output is opened automatically only when exactly one file
                                // was written.
                                if (m_PLC.KiIrtDb == 1)
                                    meg_lesz_mutatva = true;
                                else
                                    meg_lesz_mutatva = false;
                            }
                            else if (Par.Formatum == 3)
                            {
                                // Format 3 never opens a file; the per-recipient files are written
                                // after this.
                                meg_lesz_mutatva = false;
                            }
                            meddigjutott = "{15}";
                        }
                    }
                    finally
                    {
                        Thread.CurrentThread.CurrentCulture = cultureInfo;
                    }
                    
                    if (siker)
                    {
                        meddigjutott = "{16}";
                        bool tovabb2 = true;
                        // meg_lesz_mutatva comes from the dialog for formats 0 and 2, from KiIrtDb
                        // for format 1, and is false for format 3.
                        if (meg_lesz_mutatva)
                        {
                            if (Par.Formatum == 0)
                            {
                                meddigjutott = "{17}";
                                prgvar.PdfView(m_listafilenev, false);
                                meddigjutott = "{18}";
                            }
                            else if (Par.Formatum == 1)
                            {
                                meddigjutott = "{19}";
                                Process.Start(m_PLC.ListaFileNev);
                                meddigjutott = "{20}";
                            }
                            else if (Par.Formatum == 2)
                            {
                                meddigjutott = "{21}";
                                prgvar.PdfView(m_listafilenev, false);
                                // For email, seeing the merged file is followed by a confirmation;
                                // declining sets tovabb2 false and nothing is sent.
                                tovabb2 = MessageBox.Show("Küldhetem az emailt a listával?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK;
                                meddigjutott = "{22}";
                            }
                        }
                        else
                        {
                            // Without showing, a success message appears for formats 0, 1 and 2;
                            // format 3 reports after its copy step.
                            if (Par.Formatum != 3)
                            {
                                MessageBox.Show("A lista létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                            }
                        }

                        // Sending needs email format and no refusal in the confirmation; tovabb2
                        // stays true when the file was not shown.
                        if (Par.Formatum == 2 & tovabb2)
                        {
                            meddigjutott = "{23}";
                            // Company data is read once; its ceg_nev replaces $cegnev in every
                            // message.
                            Bceg bc = dbclient.GetBcegAdatForList();
                            ProgressDialogResult result = ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Emailek küldése...", (bw, we) =>
                            {
                                foreach (EditableEmailCimzettRecord er in m_Cimzettek)
                                {
                                    ProgressDialog.ProgressDialog.Report(bw, er.CimzettNev);
                                    // By default every recipient gets the shared merged file; with
                                    // recipient type 0 a file of their own is merged from their
                                    // parts, named after them in front of the shared file name.
                                    string app = m_listafilenev;
                                    if (m_CimzettTipus == 0)
                                    {
                                        //A listát a cimzettenkent kell eloallitani
                                        app = Path.GetDirectoryName(m_listafilenev) + "\\" + strproc.CegnevbolKonyvtarnev(er.CimzettNev) + "_" + Path.GetFileNameWithoutExtension(m_listafilenev) + Path.GetExtension(m_listafilenev);
                                        m_PdfReport.PdfOsszefuz(er.OsszefuzendoPdfk, app, ref _errormess);
                                        if (Par.Sorszamoz)
                                        {
                                            m_PdfReport.PdfSorszamoz(app);
                                        }
                                    }

                                    //A pdf-et atkopizzuk a küldött konyvtarba
                                    string kuldlista = prgvar.ListaDirCegKuldott + Path.GetFileNameWithoutExtension(app) + DateTime.Now.ToString("HHmmssfff") + Path.GetExtension(app);
                                    // The attachment is a copy in the sent folder whose name gets
                                    // the time of day down to milliseconds, since File.Copy
                                    // without overwrite fails when the target already exists; when
                                    // CsatoltFajlKodolt is 1, PdfElkodol writes that copy using
                                    // the recipient's decoded CimzettKod.
                                    if (smtp.CsatoltFajlKodolt == 1)
                                    {
                                        //kodolt
                                        string kod = strproc.Base64Decode(er.CimzettKod);
                                        if (!m_PdfReport.PdfElkodol(app, kuldlista, kod, ref _errormess))
                                        {
                                            MessageBox.Show("Hiba történt a pdf kódolása közben" ,"Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                            // Any failure sets tovabb to false and stops the loop,
                                            // so the success message is skipped; recipients
                                            // handled before the failure have already been sent.
                                            tovabb = false;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        //nemkodolt
                                        try
                                        {
                                            File.Copy(app, kuldlista);
                                        }
                                        catch (Exception ex)
                                        {
                                            MessageBox.Show("Hiba történt a pdf másolása közben: " + ex.ToString(), "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                            tovabb = false;
                                            break;
                                        }
                                    }
                                    //Az emailt el kell kuldeni
                                    MailKuldo mk = new MailKuldo(smtp, er.CimzettEmail);
                                    // Subject and body come from the chosen template; $nev becomes
                                    // the recipient name and $cegnev the company name.
                                    mk.Targy = m_SablonKuldeshez.SablonTargy;
                                    string sz = m_SablonKuldeshez.SablonSzoveg;
                                    sz = sz.Replace("$nev", er.CimzettNev);
                                    sz = sz.Replace("$cegnev", bc.ceg_nev);
                                    mk.MailSzoveg = sz;
                                    mk.CimzettNev = er.CimzettNev;
                                    mk.FileNev = kuldlista;
                                    if (!mk.Kuld(ref _errormess))
                                    {
                                        MessageBox.Show(er.CimzettNev + Environment.NewLine + "Hiba történt az email küldés közben :" + Environment.NewLine + _errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                        tovabb = false;
                                        break;
                                    }
                                    // Each sent mail is logged with the current user, recipient,
                                    // send time and subject.
                                    EmailNaplo en = new EmailNaplo()
                                    {
                                        kruserid = prgvar.Aktuseradat.kruserid,
                                        cimzett_email = er.CimzettEmail,
                                        kuldes_ido = DateTime.Now,
                                        cimzett_nev = er.CimzettNev,
                                        level_targy = mk.Targy
                                    };
                                    dbclient.EmailNaploMuv(en, 0, ref _errormess);
                                }
                            }, ProgressDialogSettings.WithSubLabel);
                            // tovabb is still true here only if every recipient was sent.
                            if (tovabb)
                            {
                                MessageBox.Show("Az emailek küldése sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                            }
                            meddigjutott = "{24}";
                        }

                        if (Par.Formatum == 3)
                        {
                            meddigjutott = "{23}";
                            // One file per recipient is merged in the chosen folder, named with
                            // the recipient's Adoazon and name in front of the list file name.
                            ProgressDialogResult result = ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Pdf fájlok másolása", (bw, we) =>
                            {
                                foreach (EditableEmailCimzettRecord er in m_Cimzettek)
                                {
                                    ProgressDialog.ProgressDialog.Report(bw, er.CimzettNev);
                                    string app = m_konyvtarnevkulonpdfhez + "\\" + er.Adoazon + "_" + strproc.CegnevbolKonyvtarnev(er.CimzettNev) + "_" + Path.GetFileNameWithoutExtension(m_listafilenev) + Path.GetExtension(m_listafilenev);                                    
                                    //van hogy a file nem torlodik ki, ezert meg egyszer kiirjuk
                                    if (File.Exists(app))
                                    {
                                        File.Delete(app);
                                    }
                                    // Each recipient's own parts are merged and numbered here when
                                    // Par.Sorszamoz is set.
                                    m_PdfReport.PdfOsszefuz(er.OsszefuzendoPdfk, app, ref _errormess);
                                    if (Par.Sorszamoz)
                                    {
                                        m_PdfReport.PdfSorszamoz(app);
                                    }
                                }
                            }, ProgressDialogSettings.WithSubLabel);
                            if (tovabb)
                            {
                                MessageBox.Show("A listák létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                            }
                            meddigjutott = "{24}";
                        }
                        meddigjutott = "{25}";
                        // Intermediate files the generator collected are deleted once the run has
                        // succeeded; after a failure they stay.
                        foreach (string app in m_PLC.OsszeFuzendoPdfk)
                        {
                            if (File.Exists(app))
                            {
                                File.Delete(app);
                            }
                        }
                        meddigjutott = "{26}";
                    }
                    else
                    {
                        // The step marker shows how far the run got before _errormess.
                        MessageBox.Show("Hiba a lista előállításakor!" + meddigjutott + Environment.NewLine + _errormess);
                    }
                }
            }
        }

        private void SendEmail(string filenev)
        {
            try
            {
                MailMessage mMailMessage = new MailMessage();
                SmtpClient SmtpServer = new SmtpClient("smtp.gmail.com");
                mMailMessage.From = new MailAddress("sender@mail.example");
                mMailMessage.To.Add("recipient@mail.example");
                mMailMessage.Subject = "Test Mail - 1";
                mMailMessage.Body = "mail with attachment";
                mMailMessage.DeliveryNotificationOptions = DeliveryNotificationOptions.OnSuccess | DeliveryNotificationOptions.OnFailure | DeliveryNotificationOptions.Delay;
                System.Net.Mail.Attachment attachment;
                attachment = new System.Net.Mail.Attachment(filenev);
                mMailMessage.Attachments.Add(attachment);
                SmtpServer.Port = 587;
                SmtpServer.Credentials = new NetworkCredential("sender@mail.example", "<PASSWORD>");
                SmtpServer.EnableSsl = true;

                SmtpServer.Send(mMailMessage);
                MessageBox.Show("mail Send");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// The count rises on each added error and falls otherwise; Tarolhat is announced on every
        /// change.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// After raising the Kell... notifications, checking exactly one list offers to load the
        /// parameters saved for the current row.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellJogcimBeker"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellSzamfejtdatBeker"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellOutputBeker"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellDatumIntervallumBeker"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellNullaOpcioBeker"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("MailKuldheto"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellNegyedevesBeker"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellDevizanemBeker"));
            if (m_Listak.Cast<EditableKexfejRecord>().Where(kf => kf.Kijelolt == true).Count() == 1)
            {
                bool betolt = false;
                // The saved parameters are looked up for the current row, not for the row whose
                // box was just checked.
                if (m_ListakView.CurrentItem != null)
                {
                    EditableKexfejRecord rec = (EditableKexfejRecord)m_ListakView.CurrentItem;
                    if (dbclient.BerListaParamExists(m_ListaKod, rec.KexFejKod, prgvar.Aktuseradat.accnev))
                    {
                        betolt = (MessageBox.Show("Betöltsem az elmentett lista beállításokat?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK);
                    }
                    if (betolt)
                    {
                        // Loading replaces m_Par with the saved values of that definition, dates
                        // from another year being cleared.
                        ListaParameterBeolvas(rec.KexFejKod);
                        if (rec.NegyedevKerdesKell == 1 && m_Par.Datumig.HasValue)
                        {
                            // The quarterly option defaults to yes when the end date's month is a
                            // quarter end (3, 6, 9 or 12). For example, Datumig in June gives 6 %
                            // 3 == 0, which sets the value to 1. Without a loaded end date the
                            // saved value stays.
                            short negyedeves = m_Par.Datumig.Value.Month % 3 == 0 ? (short)1 : (short)0;
                            m_Par.NegyedEvesBerenKivuliAtad = negyedeves;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the selection window for the active filter: employment ids for 1, organizational
        /// units for 2 and 3; other values open nothing.
        /// </summary>
        private void dakijelolButton_Click(object sender, RoutedEventArgs e)
        {
            switch (m_Par.DolgAlkSzures)
            {
                case 1:
                    {
                        DolgAlkKijelolPopup kijelolwin = new DolgAlkKijelolPopup(dbclient, KijeloltDolgAlkIdk);
                        kijelolwin.Owner = Window.GetWindow(this);
                        kijelolwin.WindowTitle = "Dolgozó - alkalmazás módok kijelölése";
                        // The result is taken in dolgalkkijel_Closed, whatever way the window is
                        // closed.
                        kijelolwin.Closed += dolgalkkijel_Closed;
                        kijelolwin.ShowDialog();
                    }
                    break;
                case 2:
                case 3:
                    {
                        // Units are loaded on first use, all unchecked, and the same collection
                        // keeps its checks for later runs.
                        if (m_Szervs == null)
                        {
                            SzervBetolt();
                        }
                        // The popup gets m_Szervs itself, so its changes to SzervKijelolt are what
                        // ListaButton_Click reads.
                        SzervKijelPopup kijelolwin2 = new SzervKijelPopup(m_Szervs);
                        kijelolwin2.WindowTitle = "Szervezeti egységek kijelölése";
                        kijelolwin2.ShowDialog();
                    }
                    break;
            }
        }
        /// <summary>
        /// Replaces the chosen employment ids with the rows checked in the closed window.
        /// </summary>
        private void dolgalkkijel_Closed(object sender, EventArgs e)
        {
            DolgAlkKijelolPopup datp = sender as DolgAlkKijelolPopup;
            if (datp != null)
            {
                KijeloltDolgAlkIdk.Clear();
                foreach (MarkableDolgAlkRecord dar in datp.DolgAlkRecords)
                {
                    if (dar.Kijelolt) KijeloltDolgAlkIdk.Add(dar.DolgAlkId);
                }
            }
        }

        private void SzervBetolt()
        {
            m_Szervs = new ObservableCollection<MarkableSzervRecord>();
            List<Szerv> query = dbclient.GetAllSzerv();
            foreach (Szerv rec in query)
            {
                m_Szervs.Add(new MarkableSzervRecord(rec, false));
            }
        }

        /// <summary>
        /// Compares the server's parameter version for the year with the newest local one; when the
        /// server is newer it shows the change notes and, on confirmation, downloads and imports
        /// the parameter file.
        /// </summary>
        public void DownloadListaParFromServer(int ev)
        {
            try
            {
                string parv = string.Empty;
                DateTime min_parv = DateTime.MinValue;
                using (new StackedCursorOverride(Cursors.Wait))
                {
                    // The service returns the server version date and fills parv with the change
                    // notes shown in the popup.
                    min_parv = dbclient.FrissitInfoService(3, ev, ref parv, 0);
                }
                DateTime local_minparv = dbclient.GetMaxVersion(ev);
                // Only a strictly newer server version offers an update; equal versions do
                // nothing.
                bool vane = min_parv > local_minparv;
                if (vane)
                {
                    rtfPopup win = new rtfPopup(parv, "A lista paramétereknek van frissebb verziója, ami az alábbi változásokat tartalmazza");
                    win.ShowDialog();
                    if (win.DialogResult.HasValue && win.DialogResult.Value)
                    {
                        string filenev1 = string.Empty;
                        // A return value of 0 is treated as a successful download, with filenev1
                        // holding the downloaded file.
                        int downret1 = dbclient.FileDownLoadService(3, ev, ref filenev1, null);
                        if (downret1 == 0)
                        {
                            Mouse.OverrideCursor = Cursors.Wait;
                            // The existing file of that year in the template folder is deleted
                            // first, since File.Copy without overwrite fails on an existing
                            // target.
                            string fn = mproc.TemplatePath() + prgvar.BerListaParamNev.Replace("9999", ev.ToString());
                            if (File.Exists(fn))
                                File.Delete(fn);
                            File.Copy(filenev1, fn);
                            // Import and result messages follow; the downloaded temporary file is
                            // then deleted either way.
                            if (!dbclient.Excelparamimport(fn, ev))
                            {
                                Mouse.OverrideCursor = null;
                                MessageBox.Show("Sikertelen importálás!");
                            }
                            else
                            {
                                Mouse.OverrideCursor = null;
                                MessageBox.Show("Sikeres importálás!");
                            }
                            if (File.Exists(filenev1))
                                File.Delete(filenev1);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including download, copy or import errors, ends in this single
                // message.
                MessageBox.Show("Sikertelen importálás!" + Environment.NewLine + ex.Message);
            }
            finally
            {
            }
        }

        #region EVENT HANDLERS
        /// <summary>
        /// Toggles the current row's favorite flag, keeps m_kedvlist in step, saves the favorites
        /// row and reapplies the filter, so with favorites only a removed row disappears.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (m_ListakView.CurrentItem != null)
            {
                // A code is added only when the row was not a favorite, so the list gets no
                // duplicate while the flag and the list agree.
                if (!((EditableKexfejRecord)m_ListakView.CurrentItem).Kedvenc)
                {
                    ((EditableKexfejRecord)m_ListakView.CurrentItem).Kedvenc = true;
                    m_kedvlist.Add(((EditableKexfejRecord)m_ListakView.CurrentItem).KexFejKod);
                }
                else
                {
                    ((EditableKexfejRecord)m_ListakView.CurrentItem).Kedvenc = false;
                    m_kedvlist.Remove(((EditableKexfejRecord)m_ListakView.CurrentItem).KexFejKod);

                }
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KedvencSzoveg"));
                KedvencVisszaIr();
                ListaSzures();
            }
        }

        /// <summary>
        /// KexfejRecord follows the current row; JogcimKijelolButton_Click uses its KexFejKod.
        /// </summary>
        private void ListakDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KedvencSzoveg"));
            if (ListaRecords.CurrentItem != null)
            {
                KexfejRecord = (EditableKexfejRecord)ListaRecords.CurrentItem;
            }
        }
        #endregion

        /// <summary>
        /// Saves the favorites switch and codes under list code 1000 for the current account;
        /// callers reapply the filter afterwards with ListaSzures.
        /// </summary>
        private void KedvencVisszaIr()
        {
            // The view filter is removed here; it is restored only by the following ListaSzures
            // call.
            ListaRecords.Filter = null;
            Berlistapar param = new Berlistapar();
            param.listakod = 1000;
            param.listaazon = string.Empty;
            param.accnev = prgvar.Aktuseradat.accnev;
            param.param = dbclient.BerListaParamKedvencXmlbe(m_CsakKedvenc, m_kedvlist);
            // An existing favorites row is passed with 1, a new one with 0, as for the list
            // parameter rows.
            if (dbclient.BerListaParamExists(param.listakod, param.listaazon, param.accnev))
                dbclient.BerListaParamMuv(param, 1);
            else
                dbclient.BerListaParamMuv(param, 0);

        }

        /// <summary>
        /// Opens the pay-item picker for the current definition, seeded with the pay items already
        /// in m_Par.KivalJogcimek for m_Ev.
        /// </summary>
        private void JogcimKijelolButton_Click(object sender, RoutedEventArgs e)
        {
            ObservableCollection<EditableJogcimRecord> kimarad_rec = new ObservableCollection<EditableJogcimRecord>();
            ObservableCollection<EditableJogcimRecord> forse_rec = new ObservableCollection<EditableJogcimRecord>();
            List<Jogcim> kimarad = dbclient.GetKivalJogcims(m_Ev, m_Par.KivalJogcimek);
            List<Jogcim> forsen = dbclient.GetNemKivalJogcims(m_Ev, m_Par.KivalJogcimek);

            // Pay items already chosen go into forse_rec and the rest into kimarad_rec; the popup
            // receives them in that order.
            foreach (Jogcim rec in kimarad)
            {
                EditableJogcimRecord tmp = new EditableJogcimRecord(dbclient, rec);
                forse_rec.Add(tmp);
            }
            foreach (Jogcim rec in forsen)
            {
                EditableJogcimRecord tmp = new EditableJogcimRecord(dbclient, rec);
                kimarad_rec.Add(tmp);
            }
            // The current definition must be set through a selection before this runs, since its
            // KexFejKod is passed on.
            JogcimToltPopup kijeloltjogc = new JogcimToltPopup(kimarad_rec, forse_rec, (int)m_Ev, m_ListaKod, m_KexfejRecord.KexFejKod);
            kijeloltjogc.KellAlkmodHozzarendelt = false;
            kijeloltjogc.WindowTitle = "Listán megjelenítendő jogcímek";
            kijeloltjogc.Closed += Jogcimkijel_Closed;
            kijeloltjogc.ShowDialog();
        }
        /// <summary>
        /// Accepting the picker replaces the chosen pay items with the codes in its
        /// KivJogcimRecords; any other close keeps the old ones.
        /// </summary>
        private void Jogcimkijel_Closed(object sender, EventArgs e)
        {
            var win = sender as JogcimToltPopup;
            if (win != null)
            {
                // The handler is removed first so the closed window keeps no reference to this
                // control.
                win.Closed -= Jogcimkijel_Closed;
                if (win.DialogResult.HasValue && win.DialogResult.Value)
                {
                    m_Par.KivalJogcimek.Clear();
                    foreach (EditableJogcimRecord rec in win.KivJogcimRecords)
                    {
                        m_Par.KivalJogcimek.Add(rec.JogcimKod);
                    }
                }
            }
        }

        public List<DateTime> Fizbizek
        {
            get { return m_Fizbizek; }
        }

        /// <summary>
        /// Fills the pay-run dates of m_Ev and selects the first; returns false on no dates,
        /// leaving Par.FizBizDatum unchanged.
        /// </summary>
        public bool SzamfejtComboTolt()
        {
            bool ret = false;
            m_Fizbizek.Clear();
            List<DateTime> query = dbclient.GetAllSzamfejtdat(m_Ev);
            if (query != null && query.Count > 0)
            {
                foreach (DateTime rec in query)
                {
                    m_Fizbizek.Add(rec);
                }
                Par.FizBizDatum = m_Fizbizek.ElementAt(0);
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// A double click toggles the check flag of the current row.
        /// </summary>
        private void ListakDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (m_ListakView.CurrentItem != null)
            {
                if (((EditableKexfejRecord)m_ListakView.CurrentItem).Kijelolt)
                    ((EditableKexfejRecord)m_ListakView.CurrentItem).Kijelolt = false;
                else
                    ((EditableKexfejRecord)m_ListakView.CurrentItem).Kijelolt = true;
            }
        }

        /// <summary>
        /// Raises the same notifications as CheckBox_Checked, without offering to load saved
        /// parameters.
        /// </summary>
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellJogcimBeker"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellSzamfejtdatBeker"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellOutputBeker"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellDatumIntervallumBeker"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellNullaOpcioBeker"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("MailKuldheto"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellNegyedevesBeker"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KellDevizanemBeker"));
        }

        /// <summary>
        /// The template download is not offered in IsPelnevexas mode.
        /// </summary>
        private void sablonButton_Click(object sender, RoutedEventArgs e)
        {
            if (!prgvar.IsPelnevexas)
                DownloadListaTemplateFromServer(m_Ev);
        }

        /// <summary>
        /// Downloads the year's parameter file and imports its templates, but only when the
        /// server's parameter version equals the version recorded for the year, so templates never
        /// get ahead of the parameters.
        /// </summary>
        public void DownloadListaTemplateFromServer(int ev)
        {
            try
            {
                string parv = string.Empty;
                DateTime min_parv = DateTime.MinValue;
                using (new StackedCursorOverride(Cursors.Wait))
                {
                    min_parv = dbclient.FrissitInfoService(3, ev, ref parv, 0);
                }
                IdoszakParameter idoszak = dbclient.GetFrissitDatFromIdoszak(m_Ev);
                // A mismatch means DownloadListaParFromServer has not imported the current
                // parameters yet.
                if (min_parv != idoszak.ListaParVerzio)
                {
                    MessageBox.Show("A lista paraméterek még nem kerültek frisssítésre, a sablonok letöltése nem lehetséges.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                string filenev1 = string.Empty;
                // The same service file as the parameter download is fetched; ExcelTemplateimport
                // reads the templates from it.
                int downret1 = dbclient.FileDownLoadService(3, ev, ref filenev1, null);
                if (downret1 == 0)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    string fn = mproc.TemplatePath() + prgvar.BerListaParamNev.Replace("9999", ev.ToString());
                    if (File.Exists(fn))
                        File.Delete(fn);
                    File.Copy(filenev1, fn);
                    if (!dbclient.ExcelTemplateimport(fn))
                    {
                        Mouse.OverrideCursor = null;
                        MessageBox.Show("Sikertelen importálás!");
                    }
                    else
                    {
                        Mouse.OverrideCursor = null;
                        MessageBox.Show("Sikeres importálás!");
                    }
                    if (File.Exists(filenev1))
                        File.Delete(filenev1);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Sikertelen importálás!" + Environment.NewLine + ex.Message);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Writes the formulas of exactly one checked definition into a spreadsheet and opens it.
        /// </summary>
        private void KepletListaButton_Click(object sender, RoutedEventArgs e)
        {
            int ki_szam = m_Listak.Where(l => l.Kijelolt).Count();
            string elso_neve = String.Empty;
            if (ki_szam == 0)
            {
                MessageBox.Show("Nincs egyetlen lista sem kijelölve a képletek listázásához!");
                return;
            }
            // Zero or more than one checked list stops here with a message.
            if (ki_szam > 1)
            {
                MessageBox.Show("A képletek listázásához egyszerre csak egy lista lehet kijelölve!");
                return;
            }
            // Formatum is forced to 1 and stays 1 after the call.
            Par.Formatum = 1;
            EditableKexfejRecord rec = m_Listak.Where(l => l.Kijelolt).FirstOrDefault();
            if (!File.Exists(mproc.TemplatePath() + rec.Sablonnev))
            {
                MessageBox.Show("A(z) " + rec.Megnevezes + " listához tartozó sablon nem létezik." + Environment.NewLine + "Kérem kattintson a sablonok frissítése gombra!", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            m_PLC.OsszeFuzendoPdfk.Clear();
            m_PLC.KiIrtDb = 0;
            // The generator's state is reset as in ListaButton_Click; m_listafilenev may be empty
            // or left over from an earlier run.
            m_PLC.ListaFileNev = m_listafilenev;
            string kepleterr = string.Empty;
            bool kepletert = m_PLC.EgyListaKepletKiir(rec, ref kepleterr);
            if (!kepletert)
            {
                MessageBox.Show("Hiba történt a képletek kiírása közben:" + Environment.NewLine + kepleterr);
            }
            else
            {
                // Opens the path m_PLC.ListaFileNev holds after EgyListaKepletKiir returned.
                Process.Start(m_PLC.ListaFileNev);
            }
        }

        private void ListaButton_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.I:
                        {
                            Button temp = sender as Button;
                            if (temp.Name == "ListaButton")
                            {
                                KellKeplet = true;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Any selection change in this combo box makes bindings recheck MailKuldheto.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("MailKuldheto"));
        }
        /// <summary>
        /// Rebuilds the currency choices: an entry with an empty code named HUF first, then one
        /// entry per stored currency with devrovnev as both code and name.
        /// </summary>
        public void DevizaComboTolt()
        {
            List<BDevizaTip> devar = dbclient.GetAllDevizaTip();
            m_Devizak.Clear();
            // The empty code is the choice passed on as DevrovNev when no foreign currency is
            // picked.
            m_Devizak.Add(new KodTablaStringClass() { Kod = string.Empty, Nev = "HUF" });
            if (devar != null && devar.Count > 0)
            {
                foreach (BDevizaTip rec in devar)
                {
                    m_Devizak.Add(new KodTablaStringClass() { Kod = rec.devrovnev, Nev = rec.devrovnev });
                }
            }
        }
    }
}
