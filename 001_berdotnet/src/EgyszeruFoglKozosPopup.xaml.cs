/*
 * Runs a WPF window that loads employment rows from a CSV, XML or XLSX file into an observable
 * list, lets the user edit, add, mark and delete rows, and then writes the marked rows to the
 * database through dbclient. buttonbeolvas_Click parses the file chosen for the current
 * ImportTipus into BeolvasottAdatok, then matches each row's tax id against existing employees so
 * their stored personal data replaces the file's data. The grid's current item is mirrored into
 * DolgozoRecord, which the edit buttons, the two lookup popups and the row dialog all act on.
 * LetarolButton_Click checks the list for overlapping periods, then in a progress dialog creates
 * any missing employee and employment-mode records and writes one record per day. Rows that were
 * stored are removed from the list afterwards, and closing the window asks for confirmation while
 * any rows remain.
 */
using berdotnet.ProgressDialog;
using berdotnet.tools;
using Spire.Xls;
using Spire.Xls.Collections;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Entity.Core.EntityClient;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Resources;
using System.Windows.Shapes;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using DataGrid = System.Windows.Controls.DataGrid;
using MessageBox = System.Windows.MessageBox;
using Path = System.IO.Path;
using RadioButton = System.Windows.Controls.RadioButton;

namespace berdotnet
{
    public partial class EgyszeruFoglKozosPopup : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Static, so the chosen import type is shared by every instance and kept between openings
        /// of the window. buttonbeolvas_Click branches on it: 1 selects the XML path, 2 the XLSX
        /// path, and any other value the CSV path.
        /// </summary>
        static short m_ImportTipus = 0;
        /// <summary>
        /// Static list behind ImportTipusok that feeds the type selector. Each Kod value is what
        /// ImportTipus is compared against, and only the codes 0 and 2 are listed here.
        /// </summary>
        static ObservableCollection<KodTablaClass> m_ImportTipusok = new ObservableCollection<KodTablaClass>
        {
            new KodTablaClass
            {
                Kod=0,
                Nev="EFO program által létrehozott CSV"
            },
            new KodTablaClass
            {
                Kod=2,
                Nev="EBEV által létrehozott XLSX"
            },
        };
        /// <summary>
        /// Backing field for WindowTitle, which the window's title presumably binds to.
        /// </summary>
        string m_WindowTitle=""  ;
        /// <summary>
        /// The data provider behind every database call in this window. The constructor uses it at
        /// once to build the lookup controls and load the employee list, so it must not be null.
        /// </summary>
        berdataprovider dbclient = null ;
        /// <summary>
        /// Working set of rows shown in the grid. Rows come from file imports and from the new-row
        /// dialog, stored rows are removed after LetarolButton_Click, and Window_Closing warns
        /// whenever this list is not empty.
        /// </summary>
        ObservableCollection<EditableT1042Record> BeolvasottAdatok;
        /// <summary>
        /// Default collection view over BeolvasottAdatok. Its CurrentItem is what
        /// DolgalkDataGrid_SelectionChanged copies into DolgozoRecord.
        /// </summary>
        ICollectionView m_BeolvasottView = null;
        /// <summary>
        /// Row currently shown in the detail area and targeted by the edit buttons, the lookup
        /// popups and AdatModositButton_Click; it is null only after Dispose.
        /// </summary>
        EditableT1042Record m_DolgozoRecord = null;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Popup visibility flags and the lookup controls hosted inside them; OsszesPopupLetilt
        /// resets both flags together.
        /// </summary>
        bool m_TitulusPopupVisible = false;
        private wind_titulus tituluswind = null;
        bool m_AllampPopupVisible = false;
        private wind_allamp allampwind = null;
        /// <summary>
        /// Number of outstanding binding validation errors, raised and lowered by Validation_Error;
        /// Tarolhat allows saving only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        /// <summary>
        /// Host windows of tbTitulus and tbAllamp, captured once in efo_Loaded so Dispose can
        /// unsubscribe the move and resize handlers from the same instances.
        /// </summary>
        Window w = null;
        Window wa = null;
        /// <summary>
        /// Last employee code, start date and type code entered through the new-row dialog, used by
        /// UjButton_Click to prefill the next new row.
        /// </summary>
        private int utolsodolg = 0;
        private DateTime utolsodat = DateTime.Today;
        private string utolsofogl=string.Empty;
        private string m_FileNev = string.Empty;
        /// <summary>
        /// Employee list handed to every PopupEfoglEgyszeru; it is loaded only once, in the
        /// constructor.
        /// </summary>
        private List<MarkableDolgozoRecord> m_Dolgozok = null;
        /// <summary>
        /// InitializeComponent must run first because the named elements st, stAllamp and the grids
        /// are used right after it. DataContext is set to the window itself so the XAML binds to
        /// these properties.
        /// </summary>
        public EgyszeruFoglKozosPopup(berdataprovider DBClient)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            tituluswind = new wind_titulus(dbclient);
            allampwind = new wind_allamp(dbclient);
            this.BeolvasottAdatok = new ObservableCollection<EditableT1042Record>();
            // The view is created before any row exists so the grid has a source;
            // buttonbeolvas_Click later assigns the same default view again to raise the
            // notifications.
            BeolvasottRecords = CollectionViewSource.GetDefaultView(this.BeolvasottAdatok);
            BeolvasottRecords.Refresh();
            st.Children.Add(tituluswind);
            // A double-click in either lookup grid accepts the highlighted row, the same as the
            // popup's OK button.
            tituluswind.TitulusListDataGrid.MouseDoubleClick += TitulusListDataGrid_MouseDoubleClick;
            stAllamp.Children.Add(allampwind);
            allampwind.AllampListDataGrid.MouseDoubleClick += AllampolgListDataGrid_MouseDoubleClick;
            allampwind.Sorrend = 4;
            // An empty record gives the detail bindings a target before any file is loaded or any
            // row is selected.
            DolgozoRecord = new EditableT1042Record(dbclient);
            this.Loaded += efo_Loaded;
            // The handler is attached to the application object, which outlives this window, so
            // the Closed lambda detaches it; otherwise the application would keep calling into a
            // closed window.
            Application.Current.Deactivated += Current_Deactivated;
            this.Closed += (s, e) => Application.Current.Deactivated -= Current_Deactivated;
            m_Dolgozok=new List<MarkableDolgozoRecord>();
            // Each employee returned for the row dialog is wrapped in a MarkableDolgozoRecord;
            // employees created later by LetarolButton_Click are not added to this list.
            List <DolgozoKijelolAdat > dolgok=dbclient.GetAllDolgozoForEfogl();
            foreach(DolgozoKijelolAdat rec in dolgok)
            {
                m_Dolgozok.Add(new MarkableDolgozoRecord(dbclient, rec));
            }
        }

        /// <summary>
        /// True only when the list exists and holds at least one row. PropertyChanged for it is
        /// raised by the BeolvasottRecords setter and after a row is added from the dialog.
        /// </summary>
        public bool VanBetoltott
        {
            get
            {
                if (BeolvasottAdatok == null) return false;
                return (BeolvasottAdatok.Count>0);
            }
        }
        /// <summary>
        /// Closes both lookup popups when the application loses activation, so neither stays open
        /// over other applications.
        /// </summary>
        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }

        /// <summary>
        /// Shared by every focus handler, so that opening one popup or focusing a plain field
        /// closes the other popup first.
        /// </summary>
        private void OsszesPopupLetilt()
        {
            TitulusPopupVisible = false;
            AllampPopupVisible = false;
        }

        /// <summary>
        /// The setter writes the static field, so a change made here also applies to windows opened
        /// later. buttonbeolvas_Click writes m_ImportTipus directly and so raises no notification.
        /// </summary>
        public short ImportTipus
        {
            get
            {
                return m_ImportTipus;
            }
            set
            {
                m_ImportTipus = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ImportTipus"));
                }
            }
        }


        /// <summary>
        /// Read-only accessor to the static type list, used as the items source of the type
        /// selector.
        /// </summary>
        public static ObservableCollection<KodTablaClass> ImportTipusok {
            get
            {
                return m_ImportTipusok;
            }
        }
        /// <summary>
        /// File chosen for import; ComboBox_SelectionChanged clears it whenever the import type
        /// changes, so a file picked for one type is not reused for another.
        /// </summary>
        public string FileNev
        {
            get
            {
                return m_FileNev;
            }
            set
            {
                m_FileNev = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("FileNev"));
            }
        }
        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        /// <summary>
        /// Detaches itself first so the setup runs only on the first Loaded event. It finds the
        /// windows that host the two text boxes so their popups can be repositioned when those
        /// windows move or resize.
        /// </summary>
        private void efo_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= efo_Loaded;
            w = Window.GetWindow(tbTitulus);
            if (w != null)
            {
                w.LocationChanged += w_LocationChanged;
                w.SizeChanged += w_SizeChanged;
            }
            wa = Window.GetWindow(tbAllamp);
            if (wa != null)
            {
                wa.LocationChanged += wa_LocationChanged;
                wa.SizeChanged += wa_SizeChanged;
            }
        }
        /// <summary>
        /// WPF popups do not follow their owner when it moves or resizes. Changing HorizontalOffset
        /// by a tiny amount and back forces the popup to recompute its position without a visible
        /// shift.
        /// </summary>
        void wa_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double temp = popupAllamp.HorizontalOffset;
            popupAllamp.HorizontalOffset = temp + .01;
            popupAllamp.HorizontalOffset = temp;
        }

        void wa_LocationChanged(object sender, EventArgs e)
        {
            double temp = popupAllamp.HorizontalOffset;
            popupAllamp.HorizontalOffset = temp + .01;
            popupAllamp.HorizontalOffset = temp;
        }

        /// <summary>
        /// The same offset nudge as for the citizenship popup, applied to the title popup.
        /// </summary>
        void w_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double temp = popupTitulus.HorizontalOffset;
            popupTitulus.HorizontalOffset = temp + .01;
            popupTitulus.HorizontalOffset = temp;
        }

        void w_LocationChanged(object sender, EventArgs e)
        {
            double temp = popupTitulus.HorizontalOffset;
            popupTitulus.HorizontalOffset = temp + .01;
            popupTitulus.HorizontalOffset = temp;
        }
        /// <summary>
        /// The setter also raises VanBetoltott, because assigning a new view is the point where
        /// buttonbeolvas_Click signals that the row set changed.
        /// </summary>
        public ICollectionView BeolvasottRecords
        {
            get
            {
                return m_BeolvasottView;
            }
            set
            {
                m_BeolvasottView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BeolvasottRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanBetoltott"));
                }
            }
        }
        public EditableT1042Record DolgozoRecord
        {
            get
            {
                return m_DolgozoRecord;
            }
            set
            {
                m_DolgozoRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgozoRecord"));
                }
            }
        }
        /// <summary>
        /// Tries a chain of formats and cultures, and the first one that parses wins. Forms without
        /// a year ("yyyy MMMM d." and "dd.MMM yyyy") get prgvar.Aktidoszak_id inserted as the year.
        /// Full dates are tried as "yyyy.MM.dd", "yyyy. MM. dd." and finally "dd/MM/yyyy". If every
        /// attempt fails, the message from the invariant-culture attempt is shown and null is
        /// returned.
        /// </summary>
        Nullable<DateTime> stringtodate(string s)
        {
            CultureInfo culture = CultureInfo.CreateSpecificCulture("hu-HU");
            CultureInfo englishculture = CultureInfo.CreateSpecificCulture("en-EN");
            CultureInfo invariant = CultureInfo.InvariantCulture;
            // Prefixes the period id so a month-and-day value gets a year part that matches the
            // leading yyyy of the format.
            string aktuals=prgvar.Aktidoszak_id.ToString() + " " + s;
            Nullable<DateTime> aktualdat = null;
            string format = "yyyy MMMM d.";
            try
            {
                // First attempt: a long month name and day with trailing dot, parsed with hu-HU
                // month names.
                aktualdat = DateTime.ParseExact(aktuals, format, culture);
            }
            catch
            {
                try
                {
                    // The same format retried with English month names.
                    aktualdat = DateTime.ParseExact(aktuals, format, englishculture);
                }
                catch
                {
                    try
                    {
                        format = "yyyy.MM.dd";
                        // From here on the original string s is used without the period prefix,
                        // because these formats contain their own year.
                        aktualdat = DateTime.ParseExact(s, format, culture);
                    }
                    catch
                    {
                        try
                        {
                            format = "yyyy. MM. dd.";
                            aktualdat = DateTime.ParseExact(s, format, culture);
                        }
                        catch
                        {
                            // Builds the text as s + ". " + period id and tries the short-month
                            // format with hu-HU, then English, then the invariant culture.
                            format = "dd.MMM yyyy";
                            string aktualma = s + ". " + prgvar.Aktidoszak_id.ToString();
                            try
                            {
                                aktualdat = DateTime.ParseExact(aktualma, format, culture);
                            }
                            catch
                            {
                                try
                                {
                                    aktualdat = DateTime.ParseExact(aktualma, format, englishculture);
                                }
                                catch
                                {
                                    try
                                    {
                                        aktualdat = DateTime.ParseExact(aktualma, format, invariant, DateTimeStyles.None);
                                    }
                                    catch (Exception ex)
                                    {
                                        try
                                        {
                                            format = "dd/MM/yyyy";
                                            aktualdat = DateTime.ParseExact(s, format, invariant);
                                        }
                                        catch
                                        {
                                            MessageBox.Show(ex.Message);
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }


            // Null when all formats failed. Callers assign it directly to Szuldat, Kezddat or
            // Vegdat, so those dates can end up null.
            return aktualdat;
        }
        /// <summary>
        /// Picks a file, parses it with the branch for m_ImportTipus, post-processes every row in
        /// BeolvasottAdatok against the employee table and selects the first row. Cancelling the
        /// file choice, or any validation failure, returns early, and the post-processing is then
        /// skipped.
        /// </summary>
        private void buttonbeolvas_Click(object sender, RoutedEventArgs e)
        {
            // When EbevImportEnable is true, the custom source dialog is used, and it can change
            // both the file and the import type. Otherwise a plain OpenFileDialog is used with the
            // current type.
            if (dbclient.EbevImportEnable())
            {
                EgyszeruImportSource s = new EgyszeruImportSource(dbclient);
                s.WindowTitle = "Egyszerűsített foglalkoztatás import fájl kiválasztása";
                s.Owner = Window.GetWindow(this);
                s.FileName = FileNev;
                s.ImportTipus = m_ImportTipus;
                bool? result = s.ShowDialog();
                if (result == true)
                {
                    FileNev = s.FileName;
                    // Written to the static field directly, bypassing the ImportTipus setter, so
                    // no change notification is raised here.
                    m_ImportTipus = s.ImportTipus;
                    string dir = Path.GetDirectoryName(FileNev);
                    // The chosen directory is saved to the workstation parameters. prgvar.EFODir
                    // is updated only if that save reports success, and the open dialog uses it as
                    // its starting folder next time.
                    xml_parameterek xml = new xml_parameterek();
                    Hashtable ht = new Hashtable();
                    ht.Add("EFODir", dir);
                    if (xml.Munkaallomas_ParamModi(ht))
                    {
                        prgvar.EFODir = dir;
                    }
                }
                else
                    return;
            }
            else
            {
                Microsoft.Win32.OpenFileDialog openFileDlg = new Microsoft.Win32.OpenFileDialog();
                // Only type 1 gets the XML filter; every other type, type 2 included, gets the CSV
                // filter in this dialog.
                if (m_ImportTipus == 1)
                {
                    openFileDlg.DefaultExt = ".xml";
                    openFileDlg.Filter = "XML fájlok (.xml)|*.xml";
                }
                else
                {
                    openFileDlg.DefaultExt = ".csv";
                    openFileDlg.Filter = "CSV fájlok (.csv)|*.csv";
                }
                // Starts in the folder of the previous file if it still exists, otherwise in
                // prgvar.EFODir.
                if (!string.IsNullOrWhiteSpace(FileNev))
                {
                    string dir = Path.GetDirectoryName(FileNev);
                    if (Directory.Exists(dir))
                    {
                        openFileDlg.InitialDirectory = dir;
                    }
                    else
                    {
                        openFileDlg.InitialDirectory = prgvar.EFODir;
                    }
                }
                else
                {
                    openFileDlg.InitialDirectory = prgvar.EFODir;
                }

                Nullable<bool> isselected = openFileDlg.ShowDialog();
                if (isselected == true)
                {
                    FileNev = openFileDlg.FileName;
                    string dir = Path.GetDirectoryName(FileNev);
                    xml_parameterek xml = new xml_parameterek();
                    Hashtable ht = new Hashtable();
                    ht.Add("EFODir", dir);
                    if (xml.Munkaallomas_ParamModi(ht))
                    {
                        prgvar.EFODir = dir;
                    }
                }
                else
                    return;
            }
            // The XML path makes two passes. A validating pass against the T1042 import schema
            // must produce no errors or warnings, and only then does a second plain pass extract
            // Employer and Employments data.
            if (m_ImportTipus == 1)
            {
                XDocument ellenor = XDocument.Load(m_FileNev);
                XmlSchemaSet schemas = new XmlSchemaSet();
                // The schema file must exist before it is added to the set. Without it the import
                // stops with an error and the list is left untouched.
                if (!File.Exists(prgvar.T1042ImportXsd()))
                {
                    MessageBox.Show("Hiányzik az xsd fájl!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                schemas.Add(null, prgvar.T1042ImportXsd());
                bool rendben = true;
                string uzenetek = string.Empty;
                XmlReader ellrdr = XmlReader.Create(m_FileNev);
                XmlReaderSettings Settings = new XmlReaderSettings();
                Settings.ValidationType = ValidationType.Schema;
                Settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
                Settings.Schemas = schemas;
                // Each validation error or warning is appended to uzenetek and clears rendben.
                // Warnings count as failures because ReportValidationWarnings is set.
                Settings.ValidationEventHandler += (o, s) =>
                {
                    uzenetek = uzenetek + s.Severity.ToString() + ":" + s.Message + Environment.NewLine;
                    rendben = false;
                };
                Bceg bcegrec = dbclient.GetBcegAdat();
                // The list is cleared before validation, so an XML file that fails validation or
                // the company check leaves the grid empty.
                BeolvasottAdatok.Clear();
                // Reading to the end is what drives validation; the content itself is not used in
                // this pass.
                using (XmlReader xmlrdr = XmlReader.Create(ellenor.CreateReader(), Settings))
                {
                    while (xmlrdr.Read())
                    {
                    }
                }
                if (!rendben)
                {
                    MessageBox.Show("A kiválasztott fájl nem felel meg az EFO program formai leírásának!" +
                       Environment.NewLine + uzenetek, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }

                using (XmlReader rdr = XmlReader.Create(m_FileNev))
                {
                    while (rdr.Read())
                    {
                        // The Employer check takes one of two forms. With attributes, taxId with
                        // dashes removed must equal ceg_adoszam. Without attributes, a FiscalCode
                        // child must equal ceg_adojel. A mismatch aborts the import, and rows
                        // already added stay in the list.
                        if (rdr.NodeType == XmlNodeType.Element
                            && rdr.Name == "Employer")
                        {
                            if (rdr.HasAttributes)
                            {
                                string adoszam = rdr.GetAttribute("taxId");
                                if (adoszam.Replace("-", "") != bcegrec.ceg_adoszam)
                                {
                                    MessageBox.Show("A kiválasztott fájl nem az aktuális cég adatait tartalmazza", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                    return;
                                }
                            }
                            else
                            {
                                using (XmlReader employer = rdr.ReadSubtree())
                                {
                                    while (employer.Read())
                                    {
                                        if (employer.NodeType == XmlNodeType.Element
                                            && employer.Name == "FiscalCode")
                                        {
                                            string adojel = employer.ReadElementContentAsString();
                                            if (adojel != bcegrec.ceg_adojel)
                                            {
                                                MessageBox.Show("A kiválasztott fájl nem az aktuális cég adatait tartalmazza", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                                return;
                                            }

                                        }
                                    }
                                }
                            }
                        }
                        if (rdr.NodeType == XmlNodeType.Element
                           && rdr.Name == "Employments")
                        {
                            XmlReader emps = rdr.ReadSubtree();
                            while (emps.Read())
                            {
                                if (emps.NodeType == XmlNodeType.Element
                                && emps.Name == "Employment")
                                {
                                    string typecode; DateTime beddat; DateTime kidat;
                                    // typeCode, from and to must be attributes of Employment; from
                                    // and to are parsed strictly as yyyy-MM-dd. If the attributes
                                    // are missing, the import aborts with the rows read so far
                                    // still in the list.
                                    if (emps.HasAttributes)
                                    {
                                        typecode = emps.GetAttribute("typeCode");
                                        beddat = XmlConvert.ToDateTime(emps.GetAttribute("from"), "yyyy-MM-dd");
                                        kidat = XmlConvert.ToDateTime(emps.GetAttribute("to"), "yyyy-MM-dd");
                                    }
                                    else
                                    {
                                        MessageBox.Show("Hiányoznak a foglalkoztatás paraméterei", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                        return;
                                    }
                                    XmlReader employment = emps.ReadSubtree();
                                    // EmployBeolvas fills personal data and pay from the subtree.
                                    // The attribute dates set both the employment period and the
                                    // entry and exit dates, and Beolvasott marks the row as
                                    // imported.
                                    EditableT1042Record rec = EmployBeolvas(employment);
                                    if (rec != null)
                                    {
                                        rec.FoglForma = typecode;
                                        rec.Kezddat = beddat;
                                        rec.Vegdat = kidat;
                                        rec.Belepdat = beddat;
                                        rec.KilepDat = kidat;
                                        rec.Beolvasott = true;
                                        BeolvasottAdatok.Add(rec);
                                    }
                                }
                            }
                        }




                    }
                }
            }
            else if (m_ImportTipus == 2)
            {
                try
                {
                    // The XLSX path uses Spire.Xls and scans every worksheet. Any exception,
                    // including a bad cell, aborts the whole file, and none of its rows are added
                    // because reclist is appended only at the end.
                    Workbook wb = new Workbook();
                    wb.LoadFromFile(FileNev);
                    string filename = string.Empty;
                    // Expected value of column 5: characters 2-3 of the period id followed by
                    // "T1042E". For example, an id of 1234 gives "34T1042E". An id shorter than
                    // four characters throws and lands in the catch below.
                    string utolsoefo = prgvar.Aktidoszak_id.ToString().Substring(2, 2) + "T1042E";
                    WorksheetsCollection ws = wb.Worksheets;
                    List<EditableT1042Record> reclist = new List<EditableT1042Record>();
                    foreach (Worksheet sheet in ws)
                    {
                        // Row 1 is skipped as a header. Only rows whose column 4 reads "Új" and
                        // whose column 5 matches utolsoefo are taken. The columns used are 1 name,
                        // 2 tax id, 6 start date, 7 type text, 8 day count and 9 social security
                        // number with dashes removed.
                        for (int i = 2; i <= sheet.LastRow; i++)
                        {
                            CellRange CelltipusRange = sheet.Range[i, 4];
                            CellRange CelleffoglRange = sheet.Range[i, 5];
                            if (CelltipusRange.Value2.ToString() == "Új" && CelleffoglRange.Value2.ToString() == utolsoefo)
                            {
                                EditableT1042Record r = new EditableT1042Record(dbclient);
                                r.Nev = sheet.Range[i, 1].Value2.ToString();
                                r.Adoazonosito = sheet.Range[i, 2].Value2.ToString();
                                r.TAJSzam = sheet.Range[i, 9].Value2.ToString().Replace("-", "");
                                CellRange Celledatuma = sheet.Range[i, 6];
                                r.Kezddat = Celledatuma.DateTimeValue;
                                try
                                {
                                    // A day count that does not convert to a short falls back to 1
                                    // day.
                                    r.NapokSzama = Convert.ToInt16(sheet.Range[i, 8].Value2.ToString());
                                }
                                catch
                                {
                                    r.NapokSzama = 1;
                                }
                                r.Neme = 0;
                                // The period is inclusive: a start date plus 3 days gives an end
                                // date two days after the start. Entry and exit dates copy the
                                // period.
                                r.Vegdat = r.Kezddat.Value.AddDays(r.NapokSzama - 1);
                                r.Belepdat = r.Kezddat;
                                r.KilepDat = r.Vegdat;
                                string efofogl = sheet.Range[i, 7].Value2.ToString().ToLower();
                                // The lowercased type text maps to a two-character code. Any other
                                // text leaves FoglForma at its default, which then shows up in the
                                // later Efogl comparison.
                                switch (efofogl)
                                {
                                    case "alkalmi munka":
                                        r.FoglForma = "06";
                                        break;
                                    case "mezőgazdasági idénymunka":
                                        r.FoglForma = "03";
                                        break;
                                    case "turisztikai idénymunka":
                                        r.FoglForma = "05";
                                        break;
                                    case "filmipari statiszta":
                                        r.FoglForma = "07";
                                        break;
                                }
                                r.Beolvasott = true;
                                reclist.Add(r);
                            }
                        }
                    }
                    // Rows are sorted by start date before being appended. This branch does not
                    // clear BeolvasottAdatok, so the new rows follow any rows already loaded.
                    reclist = reclist.OrderBy(b => b.Kezddat).ToList();
                    foreach (EditableT1042Record rec in reclist)
                    {
                        BeolvasottAdatok.Add(rec);
                    }
                }
                catch (Exception ex1)
                {
                    MessageBox.Show("Hiba történt az XLSX fájl betöltése közben!" +
                       Environment.NewLine + ex1.Message, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
            }
            else
            {
                // The CSV path splits lines on ';' through parseEFOCSV. Any text returned in hibak
                // aborts the import with that text, and nothing is added.
                List<EditableT1042Record> reclist = new List<EditableT1042Record>();
                Bceg bcegrec = dbclient.GetBcegAdat();
                string hibak = string.Empty;
                List<string[]> lines = strproc.parseEFOCSV(FileNev, ';', ref hibak);
                if (string.IsNullOrWhiteSpace(hibak))
                { 
                int i = 0;
                    foreach (string[] line in lines)
                    {
                        if (i > 0)
                        {
                            string adoszam = line[0];
                            // Column 0 must equal ceg_adoszam exactly, with no dash stripping. One
                            // mismatching line aborts the whole file before any of its rows reach
                            // the list.
                            if (adoszam != bcegrec.ceg_adoszam)
                            {
                                MessageBox.Show("A kiválasztott fájl nem az aktuális cég adatait tartalmazza", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                return;
                            }
                            EditableT1042Record r = new EditableT1042Record(dbclient);
                            r.Nev = line[1]; 
                            r.DolgozoSzuletesiNev = line[2];
                            // "1" maps to Neme 0; any other value, empty included, maps to 1.
                            if (line[3] == "1")
                                r.Neme = 0;
                            else
                                r.Neme = 1;
                            r.Adoazonosito = line[4];
                            string taj = line[5];
                            // Strips the ="..." wrapper that keeps leading zeros when a
                            // spreadsheet writes the value, leaving the bare digits.
                            taj = taj.Replace("=", "");
                            taj = taj.Replace("\"", "");
                            r.TAJSzam = taj;
                            r.AllampolgNev = line[6];
                            if (!string.IsNullOrWhiteSpace(r.AllampolgNev))
                                r.Allampolg = dbclient.AllamKodforAllamp(r.AllampolgNev);
                            r.AnyjaNeve = line[7];
                            r.Szulhely = line[8];
                            // Spaces are removed, a culture-dependent Convert.ToDateTime is tried
                            // first, and stringtodate is the fallback, which may yield null.
                            string szul = line[9]; szul = szul.Replace(" ", "");
                            try
                            {
                                r.Szuldat = Convert.ToDateTime(szul);
                            }
                            catch
                            {
                                r.Szuldat = stringtodate(szul);
                            }
                            string efogl = line[10]; efogl = efogl.Replace("=", ""); efogl = efogl.Replace("\"", "");
                            // The type code is passed through strzero(2) after the same ="..."
                            // stripping as the social security number.
                            r.FoglForma = efogl.strzero(2);
                            string kezd = line[11];
                            string vege = line[12];
                            // Start and end dates go straight through stringtodate, so an
                            // unparseable date becomes null instead of stopping the import.
                            r.Kezddat = stringtodate(kezd);
                            r.Vegdat = stringtodate(vege);
                            r.Belepdat = r.Kezddat;
                            r.KilepDat = r.Vegdat;
                            try
                            {
                                // Column 13 is not read. A pay value that is not an integer
                                // becomes 0, and BerButton_Click can later fill such rows.
                                r.Fizetes = Convert.ToInt32(line[14]);
                            }
                            catch
                            {
                                r.Fizetes = 0;
                            }
                            r.Beolvasott = true;
                            reclist.Add(r);
                        }
                        i++;
                    }
                }
                else
                {
                    MessageBox.Show("Hiba történt CSV fájl betöltése közben!" +
                       Environment.NewLine + hibak, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;

                }
                reclist = reclist.OrderBy(b => b.Kezddat).ToList();
                foreach (EditableT1042Record rec in reclist)
                {
                    BeolvasottAdatok.Add(rec);
                }
            }
            // Runs over every row in the list, including rows kept from earlier loads. If the tax
            // id belongs to an existing employee, that employee's stored data overwrites the file
            // data; otherwise the name fields are split into parts.
            foreach (EditableT1042Record rec in BeolvasottAdatok)
            {
                // Both ids are reset, so LetarolButton_Click later resolves or creates the
                // employee and employment mode for any row not matched here.
                rec.DolgKod = 0;
                rec.DolgAlkId = 0;
                if (dbclient.AdoazonExists(rec.Adoazonosito))
                {
                    Dolgozo recdolg = dbclient.GetDolgozo(rec.Adoazonosito);
                    rec.Allampolg = recdolg.allampolg;
                    rec.DolgKod = recdolg.dolg_kod;
                    rec.VezetekNev = recdolg.vezeteknev;
                    rec.Utonev1 = recdolg.utonev1;
                    rec.Utonev2 = recdolg.utonev2;
                    rec.AVezetekNev = recdolg.avezeteknev;
                    rec.AUtonev1 = recdolg.autonev1;
                    rec.AUtonev2 = recdolg.autonev2;
                    rec.TAJSzam = recdolg.tajszam;
                    rec.Neme = recdolg.neme;
                    rec.Szulhely = recdolg.szulhely;
                    rec.Szuldat = recdolg.szuldat;
                    rec.SzVezetekNev = recdolg.szvezeteknev;
                    rec.SzUtonev1 = recdolg.szutonev1;
                    rec.SzUtonev2 = recdolg.szutonev2;
                    // Looks for an employment-mode record of this employee that fits the period.
                    // When found, its type code is put into Efogl, which LetarolButton_Click
                    // requires to equal FoglForma.
                    Dolgalk recalk = dbclient.GetDolgAlkForEfo(rec.DolgKod, rec.Kezddat, rec.Vegdat);
                    if (recalk != null)
                    {
                        rec.DolgAlkId = recalk.dolg_alk_id;
                        rec.Belepdat = recalk.dolg_alk_belep;
                        rec.KilepDat = recalk.dolg_alk_belep;
                        rec.Efogl = recalk.egyszeru_jelleg;
                    }
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(rec.Nev))
                    {
                        // Splits on single spaces: the first token becomes the surname, and the
                        // second and third become given names. For example "A B C D" gives A, B,
                        // C, and D is dropped. Double spaces yield empty tokens.
                        string[] nevek = rec.Nev.Split(' ');
                        if (nevek.Length > 0)
                        {
                            rec.VezetekNev = nevek[0];
                            if (nevek.Length > 1)
                            {
                                rec.Utonev1 = nevek[1];
                                if (nevek.Length > 2)
                                {
                                    rec.Utonev2 = nevek[2];
                                }
                            }
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(rec.AnyjaNeve))
                    {
                        string[] anyanevek = rec.AnyjaNeve.Split(' ');
                        if (anyanevek.Length > 0)
                        {
                            rec.AVezetekNev = anyanevek[0];
                            if (anyanevek.Length > 1)
                            {
                                rec.AUtonev1 = anyanevek[1];
                                if (anyanevek.Length > 2)
                                {
                                    rec.AUtonev2 = anyanevek[2];
                                }
                            }
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(rec.DolgozoSzuletesiNev))
                    {
                        string[] nevek = rec.DolgozoSzuletesiNev.Split(' ');
                        if (nevek.Length > 0)
                        {
                            rec.SzVezetekNev = nevek[0];
                            if (nevek.Length > 1)
                            {
                                rec.SzUtonev1 = nevek[1];
                                if (nevek.Length > 2)
                                {
                                    rec.SzUtonev2 = nevek[2];
                                }
                            }
                        }
                    }
                }
            }
            // GetDefaultView returns the same view for the same collection. Assigning it through
            // the setter raises BeolvasottRecords and VanBetoltott. The current item is then moved
            // to the first row, or to null when the list is empty.
            BeolvasottRecords = CollectionViewSource.GetDefaultView(BeolvasottAdatok);
            BeolvasottRecords.Refresh();
            BeolvasottRecords.MoveCurrentToFirst();
            DolgozoRecord = (EditableT1042Record)BeolvasottRecords.CurrentItem;
            if (DolgalkDataGrid.SelectedItem != null)
            {
                DolgalkDataGrid.ScrollIntoView(DolgalkDataGrid.SelectedItem);
            }
            
        }
        /// <summary>
        /// Walks the Employment subtree node by node. The ReadElementContentAs calls already move
        /// the reader past the element, so their cases use continue to skip the Read at the bottom
        /// of the loop. Without that, the following sibling element would be skipped.
        /// </summary>
        private EditableT1042Record EmployBeolvas(XmlReader emp)
        {
            EditableT1042Record rec = new EditableT1042Record(dbclient);
            emp.Read();
            while (!emp.EOF)
            {
                if (emp.NodeType == XmlNodeType.Element)
                {
                    switch (emp.Name)
                    {
                        case "Employee":
                            // The tax id comes from the fiscalCode attribute, read before
                            // ReadSubtree moves the reader.
                            rec.Adoazonosito = emp.GetAttribute("fiscalCode");
                            using (XmlReader employee = emp.ReadSubtree())
                            {
                                employee.Read();
                                while (!employee.EOF)
                                {
                                    if (employee.NodeType == XmlNodeType.Element)
                                    {
                                        switch (employee.Name)
                                        {
                                            case "Name":
                                                rec.Nev = employee.ReadElementContentAsString();
                                                continue;
                                            case "SocialInsuranceNumber":
                                                rec.TAJSzam = employee.ReadElementContentAsString();
                                                continue;
                                            case "Gender":
                                                string nem = employee.ReadElementContentAsString();
                                                // Only "Male" and "Female" set Neme, to 0 and 1; any
                                                // other value leaves the record's default.
                                                if (nem == "Male")
                                                {
                                                    rec.Neme = 0;
                                                }
                                                else if (nem == "Female")
                                                {
                                                    rec.Neme = 1;
                                                }
                                                continue;
                                            case "Citizenship":
                                                rec.AllampolgNev = employee.ReadElementContentAsString();
                                                continue;
                                            case "MothersMaidenName":
                                                rec.AnyjaNeve = employee.ReadElementContentAsString();
                                                continue;
                                            case "BirthPlace":
                                                rec.Szulhely = employee.ReadElementContentAsString();
                                                continue;
                                            case "BirthDate":
                                                // BirthDate is parsed as an XML date; a malformed
                                                // value throws out of the import.
                                                rec.Szuldat = employee.ReadElementContentAsDateTime();
                                                continue;
                                        }
                                    }
                                    employee.Read();
                                }
                            }
                            // Disposing the subtree reader leaves emp on the Employee end tag, so
                            // the Read after the switch moves on to the next sibling.
                            break;
                        case "Salary":
                            // Salary must be an integer; a decimal or empty value throws.
                            rec.Fizetes = emp.ReadElementContentAsInt();
                            continue;
                    }
                }
                emp.Read();
            }
            // Returns a record in every case; a missing Employee element simply leaves its fields
            // unset.
            return rec;
        }

        /// <summary>
        /// Marks every row in the view; LetarolButton_Click and TorolButton_Click act only on
        /// marked rows.
        /// </summary>
        private void KijelolButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (EditableT1042Record r in BeolvasottRecords)
            {
                r.Kijelolt = true;
            }
        }

        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (EditableT1042Record r in BeolvasottRecords)
            {
                r.Kijelolt = false;
            }

        }

        /// <summary>
        /// A record flagged UjDolgozo is added to the list once and its flag cleared. Ending edit
        /// mode then lets Tarolhat turn false, so the save button disables.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (DolgozoRecord.UjDolgozo)
            {
                DolgozoRecord.UjDolgozo = false;
                BeolvasottAdatok.Add(DolgozoRecord);
            }
            DolgozoRecord.InEditMode = false;
            DolgozoRecord.EndEdit();
            PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// Cancels the edit started by ModositButton_Click and turns edit mode off.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DolgozoRecord.InEditMode = false;
            DolgozoRecord.CancelEdit();
            PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// Starts an edit on the current record. IsValid is called at once so validation runs
        /// against the current values, and Tarolhat is re-evaluated.
        /// </summary>
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            DolgozoRecord.BeginEdit();
            DolgozoRecord.IsValid();
            PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// Keeps DolgozoRecord in step with the view's current item. An empty selection gets a
        /// fresh blank record instead of null, so the detail bindings keep a target.
        /// </summary>
        private void DolgalkDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (BeolvasottRecords.CurrentItem != null)
            {
                DolgozoRecord = (EditableT1042Record)BeolvasottRecords.CurrentItem;

            }
            else
                DolgozoRecord = new EditableT1042Record(dbclient);
        }

        /// <summary>
        /// Returning early when the value is unchanged avoids redundant notifications from repeated
        /// focus events.
        /// </summary>
        public bool TitulusPopupVisible
        {
            get
            {
                return m_TitulusPopupVisible;
            }
            set
            {
                if (m_TitulusPopupVisible == value)
                    return;
                m_TitulusPopupVisible = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("TitulusPopupVisible"));
            }
        }
        private void TitulusListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TitulusVisszaAd();
        }		
		/// <summary>
		/// Closes the other popup first so at most one lookup is open, then opens the title lookup.
		/// </summary>
		private void tbTitulus_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            TitulusPopupVisible = true;
        }

        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            TitulusVisszaAd();
        }

        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            TitulusPopupVisible = false;
        }

        /// <summary>
        /// Passes the record's current title text to the lookup control as its search text on every
        /// keystroke.
        /// </summary>
        private void tbTitulus_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (tituluswind != null)
            {
                tituluswind.Keresett = DolgozoRecord.Titulus;
            }
        }

        /// <summary>
        /// Enter or Tab accepts the highlighted title only when some text was typed; Escape closes
        /// the popup. The event is not marked handled, so Tab still moves focus.
        /// </summary>
        private void tbTitulus_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgozoRecord.Titulus))
                    TitulusVisszaAd();
            }
            else if (Key.Escape == e.Key)
            {
                TitulusPopupVisible = false;
            }
        }
        /// <summary>
        /// Copies TitulusNev of the lookup's current row into the record. Without a current row
        /// nothing changes and the popup stays open.
        /// </summary>
        private void TitulusVisszaAd()
        {
            if (tituluswind.TitulusRecords != null)
            {
                if (tituluswind.TitulusRecords.CurrentItem != null)
                {
                    DolgozoRecord.Titulus = ((EditableTitulusRecord)tituluswind.TitulusRecords.CurrentItem).TitulusNev;
                    TitulusPopupVisible = false;
                }
            }
        }

        /// <summary>
        /// Visibility flag for the citizenship popup, with the same no-change guard as
        /// TitulusPopupVisible.
        /// </summary>
        public bool AllampPopupVisible
        {
            get
            {
                return m_AllampPopupVisible;
            }
            set
            {
                if (m_AllampPopupVisible == value)
                    return;
                m_AllampPopupVisible = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("AllampPopupVisible"));
            }
        }
        private void AllampolgListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            AllampVisszaAd();
        }
        /// <summary>
        /// Stores the selected Allamkod into Allampolg; the popup closes only when a row was
        /// current.
        /// </summary>
        private void AllampVisszaAd()
        {
            if (allampwind.AllampRecords != null)
            {
                if (allampwind.AllampRecords.CurrentItem != null)
                {
                    DolgozoRecord.Allampolg = ((EditableAllampRecord)allampwind.AllampRecords.CurrentItem).Allamkod;
                    AllampPopupVisible = false;
                }
            }
        }	
		private void tbAllamp_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            AllampPopupVisible = true;
        }

        /// <summary>
        /// Passes the citizenship name typed in the record to the lookup control as its search
        /// text.
        /// </summary>
        private void tbAllamp_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (allampwind != null)
            {
                allampwind.Keresett = DolgozoRecord.AllampolgNev;
            }
        }

        /// <summary>
        /// Unlike the title box, Enter or Tab accepts the current lookup row even when the text is
        /// empty.
        /// </summary>
        private void tbAllamp_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                AllampVisszaAd();
            }
            else if (Key.Escape == e.Key)
            {
                AllampPopupVisible = false;
            }
        }

        private void btnPopupAllampK_Click(object sender, RoutedEventArgs e)
        {
            AllampVisszaAd();
        }

        private void btnPopupAllampC_Click(object sender, RoutedEventArgs e)
        {
            AllampPopupVisible = false;
        }

		/// <summary>
		/// Fields without a lookup close both popups when they get focus.
		/// </summary>
		private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }
        private void DatePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        /// <summary>
        /// With Alt held, WPF reports the letter in SystemKey rather than Key. Raising ClickEvent
        /// runs the same handler as a mouse click, and only while the button is enabled.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (TarolButton.IsEnabled)
                        {
                            TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, TarolButton));
                        }
                        break;
                    case Key.S:
                        if (MegsemButton.IsEnabled)
                            MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, MegsemButton));
                        break;

                }
            }
        }
        /// <summary>
        /// Cleanup entry point; the disposed flag makes repeated calls do nothing.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        bool disposed = false;
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
            }

            // Detaches the move and resize handlers from the windows captured in efo_Loaded, then
            // drops the lookup controls and all PropertyChanged subscribers.
            if (w != null)
            {
                w.LocationChanged -= w_LocationChanged;
                w.SizeChanged -= w_SizeChanged;
            }
            if (wa != null)
            {
                wa.LocationChanged -= wa_LocationChanged;
                wa.SizeChanged -= wa_SizeChanged;
            }
			tituluswind.TitulusListDataGrid.MouseDoubleClick -= TitulusListDataGrid_MouseDoubleClick;
            allampwind.AllampListDataGrid.MouseDoubleClick -= AllampolgListDataGrid_MouseDoubleClick;
            tituluswind = null;
            allampwind = null;
            PropertyChanged = null;
            DolgozoRecord = null;
            st.Children.Clear();
            stAllamp.Children.Clear();
            this.PreviewKeyDown -= UserControl_PreviewKeyDown;
            disposed = true;
        }

        /// <summary>
        /// Storing requires at least one marked row. The checks that follow run over all rows,
        /// marked or not, and any failure stops before anything is written.
        /// </summary>
        private void LetarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.BeolvasottAdatok.Where(a => a.Kijelolt).Count() == 0)
            {
                MessageBox.Show("Nincs egyetlen sor sem kijelölve ", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            foreach (EditableT1042Record rec in this.BeolvasottAdatok)
            {
                // Two rows overlap when they share a tax id and this row's start or end falls
                // inside the other's period. Rows with an identical period, this row itself
                // included, are excluded. For example, days 1-5 and 3-7 for one tax id fail, but
                // two rows both covering days 1-5 pass.
                if (this.BeolvasottAdatok.Cast<EditableT1042Record>().Where(tt => (rec.Adoazonosito == tt.Adoazonosito && ((rec.Kezddat >= tt.Kezddat && rec.Kezddat <= tt.Vegdat) || (rec.Vegdat >= tt.Kezddat && rec.Vegdat <= tt.Vegdat))) && (rec.Kezddat != tt.Kezddat || rec.Vegdat != tt.Vegdat)).Count() > 0)
                {
                    MessageBox.Show(rec.Nev + " a megadott egyszerűsített foglalkoztatás időszakok között átfedés van!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                // A row already tied to an employment-mode record must use the same type code as
                // that record.
                if (rec.DolgAlkId != 0 && rec.FoglForma != rec.Efogl)
                {
                    MessageBox.Show(rec.Nev + " az egyszerűsített foglalkoztatásnál megadott foglalkoztatás forma " + rec.FoglForma + " nem egyezik a dolgozó alkalmazás módnál korábban megadottal " + rec.Efogl + "!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
            }

            if (MessageBox.Show("Ha ezt a folyamatot elindítja a program automatikusan rögzíti a dolgozó adatokat, létrehozza a dolgozó alkalmazás mód rekordot, ha ezek nem léteznek, s tárolja az egyszerűsített foglalkoztatás adatokat. Biztos elindítja? ", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                string errormess = string.Empty;
                // The delegate runs under the progress dialog, and the current name is reported as
                // the sub-label. Each marked row goes through three steps: resolve or create the
                // employee, resolve or create the employment mode, then write one day record per
                // day. Tarolt becomes true only if all three steps succeed.
                ProgressDialogResult result = ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Adatok tárolása...", (bw) =>
                {
                    foreach (EditableT1042Record rec in this.BeolvasottAdatok)
                    {
                        if (rec.Kijelolt)
                        {
                            rec.Tarolt = false;
                            ProgressDialog.ProgressDialog.Report(bw, rec.Nev);
                            // DolgKod 0 means no employee was matched at load time. The tax id is
                            // checked again because an earlier row in this same loop may have
                            // created that employee.
                            if (rec.DolgKod == 0)
                            {
                                if (dbclient.AdoazonExists(rec.Adoazonosito))
                                {
                                    int? kod = dbclient.DolgKodToAdoazon(rec.Adoazonosito);
                                    rec.DolgKod = (int)kod;
                                }
                                else
                                {
                                    Dolgozo ujdolg = new Dolgozo();
                                    ujdolg.adoszam = rec.Adoazonosito;
                                    ujdolg.titulus = rec.Titulus;
                                    ujdolg.vezeteknev = rec.VezetekNev;
                                    ujdolg.utonev1 = rec.Utonev1;
                                    ujdolg.utonev2 = rec.Utonev2;
                                    ujdolg.tajszam = rec.TAJSzam;
                                    ujdolg.szulhely = rec.Szulhely;
                                    ujdolg.szuldat = rec.Szuldat;
                                    ujdolg.avezeteknev = rec.AVezetekNev;
                                    ujdolg.autonev1 = rec.AUtonev1;
                                    ujdolg.autonev2 = rec.AUtonev2;
                                    ujdolg.allampolg = rec.Allampolg;
                                    ujdolg.dolg_tipus = 0;
                                    ujdolg.neme = rec.Neme;
                                    ujdolg.szvezeteknev = rec.SzVezetekNev;
                                    ujdolg.szutonev1 = rec.SzUtonev1;
                                    ujdolg.szutonev2 = rec.SzUtonev2;
                                    // On success, the new dolg_kod is read back from ujdolg. On
                                    // failure, an error is shown and the row is skipped with
                                    // Tarolt still false.
                                    if (dbclient.DolgozoMuv(ujdolg, 0, ref errormess))
                                    {
                                        rec.DolgKod = ujdolg.dolg_kod;
                                    }
                                    else
                                    {
                                        MessageBox.Show("Hiba történt a " + rec.Nev + " dolgozó adatainak tárolása közben" + Environment.NewLine + errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                        continue;
                                    }

                                }
                            }
                            // An employment-mode record fitting the period is reused if one
                            // exists. Otherwise one is created with entry date Belepdat, and the
                            // exit date is left open when the EFOAlkNyitva setting is 1.
                            if (rec.DolgAlkId == 0)
                            {
                                Dolgalk alkrec = dbclient.GetDolgAlkForEfo(rec.DolgKod, rec.Kezddat, rec.Vegdat);
                                if (alkrec != null)
                                {
                                    rec.DolgAlkId = alkrec.dolg_alk_id;
                                }
                                else
                                {
                                    Dolgalk ujalk = new Dolgalk();
                                    ujalk.dolg_kod = rec.DolgKod;
                                    ujalk.dolg_alk_belep = rec.Belepdat;
                                    if (prgvar.CegAltPar.EFOAlkNyitva == 1)
                                    {
                                        ujalk.dolg_alk_kilep = null;
                                    }
                                    else
                                    {
                                        ujalk.dolg_alk_kilep = rec.KilepDat;
                                    }
                                    ujalk.alk_azon = "Z";
                                    ujalk.egyszeru_jelleg = rec.FoglForma;
                                    if (dbclient.DolgAlkMuv(ujalk, 0, ref errormess))
                                    {
                                        rec.DolgAlkId = ujalk.dolg_alk_id;
                                    }
                                    else
                                    {
                                        MessageBox.Show("Hiba történt a " + rec.Nev + " dolgozó alkalmazás mód adatainak tárolása közben" + Environment.NewLine + errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                        continue;
                                    }
                                }
                            }

                            // fizetes is written unchanged as the net pay of every day record.
                            double napok = (rec.Vegdat.Value - rec.Kezddat.Value).TotalDays + 1;
                            double fizetes = (double)rec.Fizetes;
                            DateTime kezddat1 = rec.Kezddat.Value;
                            bool hiba = false;
                            // One Efoglalk is written per calendar day from Kezddat to Vegdat
                            // inclusive, so a 3-day period gives 3 records. Only the first day has
                            // ef_bejelent set to 1.
                            while (kezddat1 <= rec.Vegdat)
                            {
                                // A day that already exists stops this row with an error. Days
                                // written earlier in this loop are not undone, and the row stays
                                // unstored.
                                if (dbclient.EfoglNapLetezik(rec.DolgAlkId, kezddat1))
                                {
                                    MessageBox.Show("Hiba történt a " + rec.Nev + " dolgozónak már van  egyszerűsített foglalkoztatás rögzítve " + kezddat1.ToString("yyyy.MM.dd") + " dátummal", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                    hiba = true;
                                    break;
                                }
                                else
                                {
                                    Efoglalk ebev1rec = new Efoglalk();
                                    ebev1rec.ef_kozteher = 0;
                                    // The public-charge amount is calculated by the database for
                                    // the row's type code and that single day.
                                    ebev1rec.ef_kozteher = Convert.ToDecimal(dbclient.EgyszerusitettFoglalkoztatásKozteherSzamol(rec.FoglForma, kezddat1));
                                    ebev1rec.dolg_alk_id = rec.DolgAlkId;
                                    // Imported rows always get 8 hours; rows from the dialog use
                                    // their own NapiOra.
                                    ebev1rec.ef_ora = rec.Beolvasott ? 8 : rec.NapiOra;
                                    ebev1rec.ef_netto = (decimal)fizetes;
                                    ebev1rec.ef_tol = kezddat1;
                                    ebev1rec.ef_ig = kezddat1;
                                    ebev1rec.ef_nber = 0;
                                    ebev1rec.ef_potlek = 0;
                                    ebev1rec.ef_megj = string.Empty;
                                    ebev1rec.ef_torolt = 0;
                                    ebev1rec.ef_kozepfoku = rec.Kozepfoku ? (short)1 : (short)0;
                                    if (kezddat1 == rec.Kezddat)
                                    {
                                        ebev1rec.ef_bejelent = 1;
                                    }
                                    else
                                    {
                                        ebev1rec.ef_bejelent = 0;
                                    }
                                    if (dbclient.EfoglMuv(ebev1rec, 0, ref errormess))
                                    {
                                    }
                                    else
                                    {
                                        MessageBox.Show("Hiba történt a " + rec.Nev + " dolgozó egyszerűsített foglalkoztatás napjainak tárolása közben" + Environment.NewLine + errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                        hiba = true;
                                        break;
                                    }

                                }
                                kezddat1 = kezddat1.AddDays(1);
                            }
                            if (hiba)
                                continue;
                            rec.Tarolt = true;
                        }
                    }

                }, ProgressDialogSettings.WithSubLabel);
                // Runs after the progress dialog closes. Stored rows are removed from the back so
                // the remaining indexes stay valid, and unstored rows stay in the list for another
                // attempt.
                for (int i = this.BeolvasottAdatok.Count - 1; i >= 0; i--)
                {
                    if (this.BeolvasottAdatok[i].Tarolt)
                    {
                        this.BeolvasottAdatok.RemoveAt(i);
                    }
                }
                // Stored rows have already been removed even when the operation is reported as
                // failed.
                if (result.OperationFailed)
                {
                    MessageBox.Show("Hiba történt az adatok tárolása közben!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                MessageBox.Show("Az adatok tárolása sikeresen megtörtént!", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Changing the import type forgets the chosen file.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FileNev = string.Empty;
        }

        /// <summary>
        /// Deletes marked rows from the list only, walking backwards so RemoveAt does not shift
        /// indexes still to be visited; the database is not touched.
        /// </summary>
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.BeolvasottAdatok.Where(a => a.Kijelolt).Count() == 0)
            {
                MessageBox.Show("Nincs egyetlen sor sem kijelölve ", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            if (MessageBox.Show("Biztosan törölni szeretné a kijelölt sorokat? ", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                string hiba = string.Empty;
                for (int i = this.BeolvasottAdatok.Count - 1; i >= 0; i--)
                {
                    if (this.BeolvasottAdatok[i].Kijelolt)
                    {
                        this.BeolvasottAdatok.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Any remaining rows, stored or not, trigger the confirmation; Cancel keeps the window
        /// open.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (BeolvasottAdatok.Count > 0)
            {
                if (MessageBox.Show("Vannak még le nem tárolt sorok. Ha bezárja az ablakot a módosítások elvesznek. Biztos, hogy be szeretné zárni az ablakot? ", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Prefills the new row from the last one added, with 1 day and pay 0, and opens the row
        /// dialog modally; the result is handled in PopupEfoglEgyszeru_Closed.
        /// </summary>
        private void UjButton_Click(object sender, RoutedEventArgs e)
        {
            EditableT1042Record r = new EditableT1042Record(dbclient);
            r.DolgKod = utolsodolg;
            r.FoglForma = utolsofogl;
            r.Kezddat = utolsodat;
            r.NapokSzama = 1;
            r.Fizetes = 0;
            r.UjDolgozo = true;
            PopupEfoglEgyszeru wind = new PopupEfoglEgyszeru(dbclient, r, m_Dolgozok);
            wind.Owner = this;
            wind.WindowTitle = "Egyszerűsített foglalkoztatás";
            wind.Closed += PopupEfoglEgyszeru_Closed;
            wind.ShowDialog();
        }

        /// <summary>
        /// The handler detaches itself and acts only when the dialog ended with true. UjDolgozo
        /// selects between building a new row and updating DolgozoRecord.
        /// </summary>
        void PopupEfoglEgyszeru_Closed(object sender, EventArgs e)
        {
            PopupEfoglEgyszeru wind = sender as PopupEfoglEgyszeru;
            if (wind != null)
            {
                wind.Closed -= PopupEfoglEgyszeru_Closed;
                if (wind.DialogResult.HasValue && wind.DialogResult.Value)
                {
                    if (wind.EFORecord.UjDolgozo)
                    {
                        // The new row is rebuilt from the employee chosen in the dialog, and
                        // Beolvasott false makes the stored daily hours come from NapiOra.
                        EditableT1042Record rec = new EditableT1042Record(dbclient);
                        Dolgozo recdolg = dbclient.GetDolgozo(wind.EFORecord.DolgKod);
                        rec.Adoazonosito = recdolg.adoszam;
                        rec.DolgKod = recdolg.dolg_kod;
                        rec.Beolvasott = false;
                        rec.Allampolg = recdolg.allampolg;
                        rec.FoglForma = wind.EFORecord.FoglForma;
                        rec.Kezddat = wind.EFORecord.Kezddat;
                        // End date is start plus NapokSzama minus 1, so 1 day ends on the start
                        // date itself.
                        rec.Vegdat = wind.EFORecord.Kezddat.Value.AddDays(wind.EFORecord.NapokSzama-1);
                        rec.VezetekNev = recdolg.vezeteknev;
                        rec.Titulus = recdolg.titulus;
                        rec.Utonev1 = recdolg.utonev1;
                        rec.Utonev2 = recdolg.utonev2;
                        rec.Fizetes = wind.EFORecord.Fizetes;
                        rec.NapiOra = wind.EFORecord.NapiOra;
                        rec.Kozepfoku = wind.EFORecord.Kozepfoku;
                        // The display name joins title, surname and given names, skipping empty
                        // parts. For example, an empty title with "X", "Y" and null gives "X Y".
                        string nevelo = string.IsNullOrEmpty(recdolg.titulus) ? "" : recdolg.titulus;
                        nevelo += string.IsNullOrEmpty(recdolg.vezeteknev) ? "" : " " + recdolg.vezeteknev;
                        nevelo += string.IsNullOrEmpty(recdolg.utonev1) ? "" : " " + recdolg.utonev1;
                        nevelo += string.IsNullOrEmpty(recdolg.utonev2) ? "" : " " + recdolg.utonev2;
                        nevelo = nevelo.Trim();
                        rec.Nev = nevelo;
                        Dolgalk recalk = dbclient.GetDolgAlkForEfo(rec.DolgKod, rec.Kezddat, rec.Vegdat);
                        if (recalk != null)
                        {
                            rec.DolgAlkId = recalk.dolg_alk_id;
                            rec.Belepdat = recalk.dolg_alk_belep;
                            rec.KilepDat = recalk.dolg_alk_belep;
                            rec.Efogl = recalk.egyszeru_jelleg;
                        }
                        else
                        {
                            // Without a matching employment mode, Efogl is set to the row's own
                            // type code so the check in LetarolButton_Click passes.
                            rec.DolgAlkId = 0;
                            rec.Belepdat = rec.Kezddat;
                            rec.KilepDat = rec.Vegdat;
                            rec.Efogl = rec.FoglForma;
                        }

                        // After adding, the new row becomes current and is scrolled into view.
                        // VanBetoltott is raised by hand because adding to the collection does not
                        // notify it.
                        BeolvasottAdatok.Add(rec);
                        BeolvasottRecords.MoveCurrentTo(rec);
                        DolgozoRecord = (EditableT1042Record)BeolvasottRecords.CurrentItem;
                        DolgalkDataGrid.ScrollIntoView(DolgalkDataGrid.SelectedItem);
                        PropertyChanged(this, new PropertyChangedEventArgs("VanBetoltott"));
                        // Remembered for UjButton_Click so the next new row starts with the same
                        // employee, type and date.
                        utolsodolg = rec.DolgKod;
                        utolsofogl = rec.FoglForma;
                        utolsodat = rec.Kezddat.Value;

                    }
                    else
                    {
                        // Edit path: copies the dialog's period, pay, hours and flag onto the
                        // current row. Entry, exit and Efogl follow the new period only when no
                        // employment-mode record is linked.
                        if (DolgozoRecord != null)
                        {
                            DolgozoRecord.FoglForma = wind.EFORecord.FoglForma;
                            DolgozoRecord.Kezddat = wind.EFORecord.Kezddat;
                            DolgozoRecord.Vegdat = wind.EFORecord.Kezddat.Value.AddDays(wind.EFORecord.NapokSzama - 1);
                            DolgozoRecord.Fizetes = wind.EFORecord.Fizetes;
                            DolgozoRecord.NapiOra = wind.EFORecord.NapiOra;
                            DolgozoRecord.Kozepfoku = wind.EFORecord.Kozepfoku;
                            if (DolgozoRecord.DolgAlkId == 0)
                            {
                                DolgozoRecord.Belepdat = DolgozoRecord.Kezddat;
                                DolgozoRecord.KilepDat = DolgozoRecord.Vegdat;
                                DolgozoRecord.Efogl = DolgozoRecord.FoglForma;
                            }
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Added errors increment the count and removed errors decrement it, so it returns to zero
        /// once all bound fields are valid again.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }
        /// <summary>
        /// True only with a current record in edit mode and no outstanding validation errors.
        /// </summary>
        public bool Tarolhat
        {
            get
            {
                if (DolgozoRecord != null)
                    return m_ErrorCount == 0 && DolgozoRecord.InEditMode;
                else
                    return false;
            }
        }

        /// <summary>
        /// Works out the inclusive day count before opening the dialog. For example, a row running
        /// from day 1 to day 3 gives 3. Both dates must be set.
        /// </summary>
        private void AdatModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (DolgozoRecord != null)
            {
                EditableT1042Record r = DolgozoRecord;
                r.UjDolgozo = false;
                r.NapokSzama =Convert.ToInt16( (r.Vegdat.Value-r.Kezddat.Value).TotalDays+1);
                PopupEfoglEgyszeru wind = new PopupEfoglEgyszeru(dbclient, r, m_Dolgozok);
                wind.Owner = this;
                wind.WindowTitle = "Egyszerűsített foglalkoztatás módosítása";
                wind.Closed += PopupEfoglEgyszeru_Closed;
                wind.ShowDialog();
            }
        }
        /// <summary>
        /// The dialog opens only if some row still has pay 0; otherwise an explanatory message is
        /// shown.
        /// </summary>
        private void BerButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.BeolvasottAdatok.Where(a => a.Fizetes == 0).Count() == 0)
            {
                MessageBox.Show("Ezzel a funkcióval azoknak a dolgozóknak ez egynapi munkabére módosítható, akinál nincs megadva. Jelenleg nincs ilyen dolgozó.  ", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            PopupEfoglMunkaber wind = new PopupEfoglMunkaber();
            wind.Owner = this;
            wind.WindowTitle = "Egyszerűsített foglalkoztaztatottak egy napi bérének megadása";
            wind.Closed += PopupEfoglMunkaber_Closed;
            wind.ShowDialog();
            
        }
        /// <summary>
        /// A non-negative one-day pay from the dialog is applied to every row whose pay is 0. For
        /// example, with rows paying 0, 5000 and 0, a value of 8000 gives 8000, 5000 and 8000.
        /// </summary>
        void PopupEfoglMunkaber_Closed(object sender, EventArgs e)
        {
            PopupEfoglMunkaber wind = sender as PopupEfoglMunkaber;
            if (wind != null)
            {
                wind.Closed -= PopupEfoglMunkaber_Closed;
                if (wind.DialogResult.HasValue && wind.DialogResult.Value)
                {
                    int ber = wind.EFOFizetes;
                    if (ber >= 0)
                    {
                        foreach (EditableT1042Record rec in this.BeolvasottAdatok)
                        {
                            if (rec.Fizetes == 0)
                            {
                                rec.Fizetes = ber;
                            }
                        }
                    }
                }
            }
        }
    }
}
