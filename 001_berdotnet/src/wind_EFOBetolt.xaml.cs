/*
 * Lets the user pick a CSV or XML import file, reads its employment rows into an observable list
 * shown through a collection view, and stores the marked rows in the database. buttonxml_Click
 * chooses the file. buttonbeolvas_Click parses it and checks it against the company that
 * GetBcegAdat returns. For each row whose tax id is already stored, it also copies in that
 * worker's data. LetarolButton_Click then creates any worker or employment record still missing
 * and writes one record per day. DolgozoRecord follows the grid's current row and is edited
 * through two search popups hosted in the control; Dispose undoes the event subscriptions made in
 * the constructor and on load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Shapes;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using System.Windows.Markup;
using System.Globalization;
using Microsoft.Win32;
using System.IO;

namespace berdotnet
{
	/// <summary>
	/// Interaction logic for wind_EFOBetolt.xaml
	/// </summary>
	public partial class wind_EFOBetolt : UserControl, INotifyPropertyChanged, IDisposable
	{
        /// <summary>
        /// Database access passed in by the caller. Every lookup, insert and company check here
        /// goes through it, and it is also handed to each new EditableT1042Record and to both
        /// picker controls.
        /// </summary>
        private berdataprovider dbclient = null;
		/// <summary>
		/// Rows read from the file. The list is cleared at the start of each read and filled in
		/// place, so the view over it stays on the same collection.
		/// </summary>
		private ObservableCollection<EditableT1042Record> BeolvasottAdatok;
        private string m_xmlFileNev = string.Empty;
        private System.ComponentModel.ICollectionView m_BeolvasottView = null;
        /// <summary>
        /// The record the detail fields edit. It is set to the view's current row, or to a fresh
        /// empty record when the grid selection has no current row.
        /// </summary>
        private EditableT1042Record m_DolgozoRecord;
        /// <summary>
        /// Static choice list for the import type; its Kod values 0 and 1 are the values tested on
        /// m_ImportTipus.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_ImportTipusok = new ObservableCollection<KodTablaClass>
        { new KodTablaClass { Kod = 0, Nev = "EFO program által létrehozott CSV" }
        , new KodTablaClass { Kod = 1, Nev = "EFO program által létrehozott XML" } };
        private bool m_TitulusPopupVisible = false;
        /// <summary>
        /// Picker control that the constructor places inside the st panel; a double-click on its
        /// grid copies the chosen item into the current record.
        /// </summary>
        private wind_titulus tituluswind = null;
        private bool m_AllampPopupVisible = false;
        private wind_allamp allampwind = null;
        /// <summary>
        /// Static, so every instance of this control shares the selected import type; the
        /// PropertyChanged raised by ImportTipus reaches only the instance whose setter ran.
        /// </summary>
        private static short m_ImportTipus; /// 0=csv, 1=xml
        /// <summary>
        /// Windows hosting the two popup text boxes, kept so Dispose can remove the move and resize
        /// handlers added in efo_Loaded.
        /// </summary>
        private Window w;
        private Window wa;
        public event PropertyChangedEventHandler PropertyChanged;
        private bool disposed = false;

        /// <summary>
        /// Sets itself as DataContext so bindings resolve against its own properties. It creates
        /// the two picker controls, hangs them into the st and stAllamp panels with their
        /// double-click handlers, and starts with an empty row list and an empty DolgozoRecord. The
        /// window subscriptions wait for Loaded, because the host window is only reachable once the
        /// control sits in one.
        /// </summary>
        public wind_EFOBetolt(berdataprovider DBClient)
        {
            InitializeComponent();
			this.DataContext = this;
            dbclient = DBClient;
            tituluswind = new wind_titulus(dbclient);
            allampwind = new wind_allamp(dbclient);
            this.BeolvasottAdatok = new ObservableCollection<EditableT1042Record>();
            this.BeolvasottRecords = CollectionViewSource.GetDefaultView(this.BeolvasottAdatok);
            this.BeolvasottRecords.Refresh();
            st.Children.Add(tituluswind);
            tituluswind.TitulusListDataGrid.MouseDoubleClick += new MouseButtonEventHandler(TitulusListDataGrid_MouseDoubleClick);
            stAllamp.Children.Add(allampwind);
            allampwind.AllampListDataGrid.MouseDoubleClick += new MouseButtonEventHandler(AllampolgListDataGrid_MouseDoubleClick);
            allampwind.Sorrend = 4;
            DolgozoRecord = new EditableT1042Record(dbclient);

            this.Loaded += new RoutedEventHandler(efo_Loaded);
            // Closes both popups whenever the application loses activation, so they do not stay on
            // screen over other programs. Dispose removes this handler, since a subscription on
            // the static Application object would keep this control referenced.
            Application.Current.Deactivated += new EventHandler(Current_Deactivated);
        }

        /// <summary>
        /// Megmondja, hogy van-e betöltött rekord
        /// </summary>
        public bool VanBetoltott
        {
            // Computed from the list, with no notification of its own; the BeolvasottRecords
            // setter raises its change so bindings read it again.
            get
            {
                if (BeolvasottAdatok == null) return false;
                return BeolvasottAdatok.Count > 0;
            }
        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }

        /// <summary>
        /// Shared by the focus handlers, so opening one popup always closes the other first.
        /// </summary>
        private void OsszesPopupLetilt()
        {
            TitulusPopupVisible = false;
            AllampPopupVisible = false;
        }

        private void efo_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing itself makes this run only once, since Loaded fires again each time the
            // control is added back into the visual tree.
            this.Loaded -= new RoutedEventHandler(efo_Loaded);
            w = Window.GetWindow(tbTitulus);
            // A null window means the text box is not hosted in a window yet, and that
            // subscription is skipped.
            if (w != null)
            {
                w.LocationChanged += new EventHandler(w_LocationChanged);
                w.SizeChanged += new SizeChangedEventHandler(w_SizeChanged);
            }

            wa = Window.GetWindow(tbAllamp);
            if (wa != null)
            {
                wa.LocationChanged += new EventHandler(wa_LocationChanged);
                wa.SizeChanged += new SizeChangedEventHandler(wa_SizeChanged);
            }
        }

        /// <summary>
        /// Setting the popup offset to a slightly different value and straight back makes the popup
        /// recompute its position, so it follows its window; the offset itself ends unchanged.
        /// </summary>
        private void wa_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double hoff = popupAllamp.HorizontalOffset;
            popupAllamp.HorizontalOffset = hoff + 0.01;
            popupAllamp.HorizontalOffset = hoff;
        }

        private void wa_LocationChanged(object sender, EventArgs e)
        {
            double hoff = popupAllamp.HorizontalOffset;
            popupAllamp.HorizontalOffset = hoff + 0.01;
            popupAllamp.HorizontalOffset = hoff;
        }

        /// <summary>
        /// Same offset nudge as wa_SizeChanged, applied to the title popup when its window is
        /// resized or moved.
        /// </summary>
        private void w_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double hoff = popupTitulus.HorizontalOffset;
            popupTitulus.HorizontalOffset = hoff + 0.01;
            popupTitulus.HorizontalOffset = hoff;
        }

        private void w_LocationChanged(object sender, EventArgs e)
        {
            double hoff = popupTitulus.HorizontalOffset;
            popupTitulus.HorizontalOffset = hoff + 0.01;
            popupTitulus.HorizontalOffset = hoff;
        }

        /// <summary>
        /// A kiválasztott adatokat tartalmazó lista
        /// </summary>
        public ICollectionView BeolvasottRecords
        {
            get { return m_BeolvasottView; }
            set
            {
                m_BeolvasottView = value;
                // Both names are raised because VanBetoltott depends on the list.
                // buttonbeolvas_Click reassigns this property at the end of each read that gets
                // that far, which is what refreshes VanBetoltott.
                if (PropertyChanged != null) 
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("BeolvasottRecords"));
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VanBetoltott"));
                }
            }
        }

        public EditableT1042Record DolgozoRecord
        {
            get { return m_DolgozoRecord; }
            set
            {
                m_DolgozoRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DolgozoRecord"));
            }
        }

        public static ObservableCollection<KodTablaClass> ImportTipusok { get { return m_ImportTipusok; } }

        /// <summary>
        /// Reads and writes the static m_ImportTipus, so the value is the same for every instance.
        /// </summary>
        public short ImportTipus 
        {
            get { return m_ImportTipus; }
            set
            {
                m_ImportTipus = value;
                if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ImportTipus"));
            } 
        } /// Típus: 0=csv, 1=xml

        /// <summary>
        /// Holds the chosen path for both CSV and XML imports. It is set by the file dialog and
        /// cleared by ComboBox_SelectionChanged.
        /// </summary>
        public string xmlFileNev 
        {
            get { return m_xmlFileNev; }
            set
            {
                m_xmlFileNev = value;
                if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("xmlFileNev"));
            }
        }

        /// <summary>
        /// Az xml file megnyitása
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonxml_Click(object sender, RoutedEventArgs e)
        {
            // Offers only files of the current import type. The dialog opens in the folder of the
            // previously chosen file when that folder still exists, otherwise in the folder
            // mproc.ExePath returns. Cancelling leaves xmlFileNev as it was.
            Microsoft.Win32.OpenFileDialog ofd = new Microsoft.Win32.OpenFileDialog();
            if (m_ImportTipus == 1)
            {
                ofd.DefaultExt = ".xml";
                ofd.Filter = "XML fájlok (.xml)|*.xml";
            }
            else
            {
                ofd.DefaultExt = ".csv";
                ofd.Filter = "CSV fájlok (.csv)|*.csv";
            }
            
            if (!string.IsNullOrWhiteSpace(xmlFileNev))
            {
                string path = System.IO.Path.GetDirectoryName(xmlFileNev);
                if (System.IO.Directory.Exists(path))
                {
                    ofd.InitialDirectory = path;
                }
                else
                {
                    ofd.InitialDirectory = mproc.ExePath();
                }
            }
            else
            {
                ofd.InitialDirectory = mproc.ExePath();
            }

            bool? result = ofd.ShowDialog();
            if (result == true)
            {
                xmlFileNev = ofd.FileName;
            }
        }

        /// <summary>
        /// Parses a month name plus day, such as "január 5." under hu-HU, with the "MMMM d."
        /// pattern. Because the pattern has no year, ParseExact supplies the current year. If the
        /// Hungarian parse throws, the same pattern is tried with the en-EN culture, as in "January
        /// 5.". If that also fails, the message is shown and null is returned, so the caller gets a
        /// null date instead of an exception.
        /// </summary>
        private Nullable<DateTime> stringtodate(string s)
        {
            CultureInfo culture = CultureInfo.CreateSpecificCulture("hu-HU");
            // January 1.    
            string dateMask = @"MMMM d.";
            try
            {
                return DateTime.ParseExact(s, dateMask, culture);
            }
            catch
            {
                // English culture    
                try
                {
                    CultureInfo culture2 = CultureInfo.CreateSpecificCulture("en-EN");
                    return DateTime.ParseExact(s, dateMask, culture2);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Beolvassa az xml file tartalmát
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonbeolvas_Click(object sender, RoutedEventArgs e)
        {
            // An empty path is refused before anything is cleared, so the rows of the previous
            // read stay.
            if (string.IsNullOrWhiteSpace(m_xmlFileNev))
            {
                MessageBox.Show("Kérem válassza ki a beimportálandó fájlt!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            // Type 1 takes the XML branch; any other value takes the CSV branch.
            if (m_ImportTipus == 1)
            {
                // The whole file is loaded for the validation pass; a file that is not well-formed
                // XML throws here, before any check.
                XDocument xdoc = XDocument.Load(m_xmlFileNev);
                XmlSchemaSet schemas = new XmlSchemaSet();
                // The schema path comes from prgvar.T1042ImportXsd; without that file no XML
                // import proceeds.
                if (!File.Exists(prgvar.T1042ImportXsd()))
                {
                    MessageBox.Show("Hiányzik az xsd fájl!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                schemas.Add(null, prgvar.T1042ImportXsd());
                bool rendben = true;
                string uzenetek = string.Empty;
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.ValidationType = ValidationType.Schema;
                settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
                settings.Schemas = schemas;
                // Collects every error and warning instead of stopping at the first one, so the
                // user sees the complete list. Any event, warnings included, marks the file as not
                // rendben.
                settings.ValidationEventHandler += (object o, System.Xml.Schema.ValidationEventArgs s) =>
                {
                    uzenetek += s.Severity.ToString() + ":" + s.Message + Environment.NewLine;
                    rendben = false;
                };
                // Company data is fetched once per read; each branch compares the file's company
                // identifier against it.
                Bceg ceg = dbclient.GetBcegAdat();

                // Cleared before validation, so a file that fails validation leaves an empty list
                // behind.
                BeolvasottAdatok.Clear();
                // Reading to the end is what drives validation; the nodes themselves are
                // discarded.
                using (XmlReader reader = XmlReader.Create(xdoc.CreateReader(), settings))
                {
                    while (reader.Read()) ;
                }
                if (!rendben)
                {
                    MessageBox.Show("A kiválasztott fájl nem felel meg az EFO program formai leírásának!" + Environment.NewLine + uzenetek, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                // Second pass over the file with a plain reader, run only after the schema check
                // passed, to extract the data.
                using (XmlReader reader = XmlReader.Create(m_xmlFileNev))
                {
                    while (reader.Read())
                    {
                        // The company is identified in one of two ways. A taxId attribute on
                        // Employer is compared against ceg_adoszam with dashes removed, so
                        // "12345678-1-12" becomes "12345678112". When Employer has no attributes,
                        // its FiscalCode child is compared unchanged against ceg_adojel. A
                        // mismatch returns before the database lookup loop and the view refresh at
                        // the end of this method.
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Employer")
                        {
                            if (reader.HasAttributes)
                            {
                                string cegAdoszam = reader.GetAttribute("taxId");
                                if (cegAdoszam.Replace("-", "") != ceg.ceg_adoszam)
                                {
                                    MessageBox.Show("A kiválasztott fájl nem az aktuális cég adatait tartalmazza", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                    return;
                                }
                            }
                            else
                            {
                                using (XmlReader employrdr = reader.ReadSubtree())
                                {
                                    while (employrdr.Read())
                                    {
                                        if (employrdr.NodeType == XmlNodeType.Element && employrdr.Name == "FiscalCode")
                                        {
                                            string cegAdojel = employrdr.ReadElementContentAsString();
                                            if (cegAdojel != ceg.ceg_adojel)
                                            {
                                                MessageBox.Show("A kiválasztott fájl nem az aktuális cég adatait tartalmazza", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Each Employment element inside Employments becomes one row. Its
                        // typeCode, from and to attributes give FoglForma and the date range,
                        // which also stand as Belepdat and KilepDat until a database match
                        // replaces them.
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Employments")
                        {
                            XmlReader emprdr = reader.ReadSubtree();
                            while (emprdr.Read())
                            {
                                if (emprdr.NodeType == XmlNodeType.Element && emprdr.Name == "Employment")
                                {
                                    string foglForma;
                                    DateTime kezDat;
                                    DateTime vegDat;
                                    if (emprdr.HasAttributes)
                                    {
                                        foglForma = emprdr.GetAttribute("typeCode");
                                        // XmlConvert.ToDateTime with the "yyyy-MM-dd" format
                                        // throws a FormatException for a value in any other form.
                                        kezDat = System.Xml.XmlConvert.ToDateTime(emprdr.GetAttribute("from"), "yyyy-MM-dd");
                                        vegDat = System.Xml.XmlConvert.ToDateTime(emprdr.GetAttribute("to"), "yyyy-MM-dd");
                                    }
                                    else
                                    {
                                        MessageBox.Show("Hiányoznak a foglalkoztatás paraméterei", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                        return;
                                    }
                                    // EmployBeolvas gets a reader limited to this Employment
                                    // element, so it cannot read on into the next one.
                                    XmlReader emplrdr = emprdr.ReadSubtree();
                                    var efo = EmployBeolvas(emplrdr);
                                    if (efo != null)
                                    {
                                        efo.FoglForma = foglForma;
                                        efo.Kezddat = kezDat;
                                        efo.Vegdat = vegDat;
                                        efo.Belepdat = kezDat;
                                        efo.KilepDat = vegDat;
                                        this.BeolvasottAdatok.Add(efo);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // The CSV file is split by strproc.parseEFOCSV on ';' into rows of fields. A
                // failure is reported through error, and then no row is read.
                Bceg ceg = dbclient.GetBcegAdat();
                BeolvasottAdatok.Clear();
                string error = string.Empty;
                List<string[]> lista = strproc.parseEFOCSV(xmlFileNev, ';', ref error);
                if (string.IsNullOrWhiteSpace(error))
                {
                    int sor = 0;
                    try
                    {
                        foreach (string[] tomb in lista)
                        {
                            if (sor > 0)    // az első sor a fejléc
                            {
                                // Column 0 must equal ceg_adoszam exactly, without the dash
                                // removal of the XML branch. The first mismatching row ends the
                                // read, keeping the rows added so far but skipping the database
                                // lookups and the view refresh below.
                                string cegAdoszam = tomb[0];
                                if (cegAdoszam != ceg.ceg_adoszam)
                                {
                                    MessageBox.Show("A kiválasztott fájl nem az aktuális cég adatait tartalmazza", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                    return;
                                }
                                var efo = new EditableT1042Record(dbclient);
                                efo.Nev = tomb[1];
                                efo.DolgozoSzuletesiNev = tomb[2];
                                // Column 3 "1" gives Neme 0, the value the XML branch uses for
                                // Male; any other value gives 1.
                                if (tomb[3] == "1")
                                {
                                    efo.Neme = 0;
                                }
                                else
                                {
                                    efo.Neme = 1;
                                }
                                efo.Adoazonosito = tomb[4];
                                string tajszam = tomb[5];
                                // Equals signs and double quotes are stripped, so a cell written
                                // as ="123456789" yields 123456789; column 10 gets the same
                                // treatment.
                                tajszam = tajszam.Replace("=", "");
                                tajszam = tajszam.Replace("\"", "");
                                efo.TAJSzam = tajszam;
                                efo.AllampolgNev = tomb[6];
                                efo.AnyjaNeve = tomb[7];
                                efo.Szulhely = tomb[8];
                                string szuldat = tomb[9];
                                // Spaces are removed before Convert.ToDateTime, which parses with
                                // the current culture. A value it cannot read throws and lands in
                                // the catch below.
                                szuldat = szuldat.Replace(" ", "");
                                efo.Szuldat = Convert.ToDateTime(szuldat);
                                string foglform = tomb[10];
                                foglform = foglform.Replace("=", "");
                                foglform = foglform.Replace("\"", "");
                                efo.FoglForma = foglform;
                                string idogazdkezd = tomb[11];
                                string idogazdvege = tomb[12];
                                // Columns 11 and 12 hold month-and-day text handled by
                                // stringtodate, which shows its own message and gives null on
                                // failure instead of throwing.
                                efo.Kezddat = stringtodate(idogazdkezd);
                                efo.Vegdat = stringtodate(idogazdvege);
                                efo.Belepdat = efo.Kezddat;
                                efo.KilepDat = efo.Vegdat;
                                // Column 14 is the wage; non-numeric text throws and lands in the
                                // catch. Each data row therefore needs at least 15 fields.
                                efo.Fizetes = Convert.ToInt32(tomb[14]);
                                BeolvasottAdatok.Add(efo);
                            }
                            sor++;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A row that cannot be read (too few columns, a bad date or wage) stops the
                        // load; the rows read so far are dropped rather than left as a partial list.
                        BeolvasottAdatok.Clear();
                        MessageBox.Show("Hiba történt CSV fájl betöltése közben!" + Environment.NewLine + ex.Message, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
                else
                {
                    MessageBox.Show("Hiba történt CSV fájl betöltése közben!" + Environment.NewLine + error, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }

            // Runs after either branch, over every row read. Both ids are reset to 0 first, and
            // LetarolButton_Click treats 0 as not yet found in the database. A row whose tax id is
            // already stored takes the stored worker's personal data, which overrides the values
            // from the file.
            foreach (var reko in BeolvasottAdatok)
            {
                reko.DolgKod = 0;
                reko.DolgAlkId = 0;
                if (dbclient.AdoazonExists(reko.Adoazonosito))
                {
                    Dolgozo dolg = dbclient.GetDolgozo(reko.Adoazonosito);
                    reko.Allampolg = dolg.allampolg;
                    reko.DolgKod = dolg.dolg_kod;
                    reko.VezetekNev = dolg.vezeteknev;
                    reko.Utonev1 = dolg.utonev1;
                    reko.Utonev2 = dolg.utonev2;
                    reko.AVezetekNev = dolg.avezeteknev;
                    reko.AUtonev1 = dolg.autonev1;
                    reko.AUtonev2 = dolg.autonev2;
                    reko.TAJSzam = dolg.tajszam;
                    reko.Neme = dolg.neme;
                    reko.Szulhely = dolg.szulhely;
                    reko.Szuldat = dolg.szuldat;
                    reko.SzVezetekNev = dolg.szvezeteknev;
                    reko.SzUtonev1 = dolg.szutonev1;
                    reko.SzUtonev2 = dolg.szutonev2;
                    // The employment lookup uses the worker's code and the row's Kezddat and
                    // Vegdat. A match supplies DolgAlkId, Belepdat, KilepDat and Efogl from the
                    // stored record; without one, DolgAlkId stays 0.
                    Dolgalk dalk = dbclient.GetDolgAlkForEfo(reko.DolgKod, reko.Kezddat, reko.Vegdat);
                    if (dalk != null)
                    {
                        reko.DolgAlkId = dalk.dolg_alk_id;
                        reko.Belepdat = dalk.dolg_alk_belep;
                        reko.KilepDat = dalk.dolg_alk_belep;   // Nem tudhatja, hogy mikor lép ki.
                        reko.Efogl = dalk.egyszeru_jelleg;
                    }
                }
                else
                {
                    // For an unknown worker, the full name is split on single spaces into at most
                    // three parts. "A B C D" gives "A", "B" and "C" and drops "D", and two spaces
                    // in a row yield an empty part. The mother's name and the birth name below
                    // follow the same rule.
                    if (!string.IsNullOrWhiteSpace(reko.Nev))
                    {
                        string[] voltnev = reko.Nev.Split(' ');
                        if (voltnev.Length > 0)
                        {
                            reko.VezetekNev = voltnev[0];
                            if (voltnev.Length > 1)
                            {
                                reko.Utonev1 = voltnev[1];
                                if (voltnev.Length > 2)
                                {
                                    reko.Utonev2 = voltnev[2];
                                }
                            }
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(reko.AnyjaNeve))
                    {
                        string[] voltnev = reko.AnyjaNeve.Split(' ');
                        if (voltnev.Length > 0)
                        {
                            reko.AVezetekNev = voltnev[0];
                            if (voltnev.Length > 1)
                            {
                                reko.AUtonev1 = voltnev[1];
                                if (voltnev.Length > 2)
                                {
                                    reko.AUtonev2 = voltnev[2];
                                }
                            }
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(reko.DolgozoSzuletesiNev))
                    {
                        string[] voltnev = reko.DolgozoSzuletesiNev.Split(' ');
                        if (voltnev.Length > 0)
                        {
                            reko.SzVezetekNev = voltnev[0];
                            if (voltnev.Length > 1)
                            {
                                reko.SzUtonev1 = voltnev[1];
                                if (voltnev.Length > 2)
                                {
                                    reko.SzUtonev2 = voltnev[2];
                                }
                            }
                        }
                    }
                }
            }
            // Reassigning the view raises the notifications for BeolvasottRecords and
            // VanBetoltott. The current item then moves to the first row, or is null for an empty
            // list, and DolgozoRecord follows it.
            BeolvasottRecords = CollectionViewSource.GetDefaultView(this.BeolvasottAdatok);
            BeolvasottRecords.Refresh();
            BeolvasottRecords.MoveCurrentToFirst();
            DolgozoRecord = (EditableT1042Record)BeolvasottRecords.CurrentItem;
        }

        /// <summary>
        /// Fills a new record from one Employment subtree. The first Read moves onto the Employment
        /// element itself, and the loop then visits each node until the subtree ends. Employee
        /// supplies the fiscalCode attribute and, through a nested subtree, the personal fields;
        /// Salary supplies Fizetes. Elements with other names are passed over. A record is returned
        /// whenever no exception occurs.
        /// </summary>
        private EditableT1042Record EmployBeolvas(XmlReader emp)
        {
            EditableT1042Record rekord = new EditableT1042Record(dbclient);
            emp.Read();
            while (!emp.EOF)
            {
                if (emp.NodeType == XmlNodeType.Element)
                {
                    switch (emp.Name)
                    {
                        case "Employee":
                            rekord.Adoazonosito = emp.GetAttribute("fiscalCode");
                            using (XmlReader empdr = emp.ReadSubtree())
                            {
                                empdr.Read();
                                while (!empdr.EOF)
                                {
                                    if (empdr.NodeType == XmlNodeType.Element)
                                    {
                                        switch (empdr.Name)
                                        {
                                            // ReadElementContentAsString already moves the reader
                                            // past the element, so continue skips the extra Read
                                            // at the bottom of the loop. Without it, the node
                                            // after each field would be skipped.
                                            case "Name":
                                                rekord.Nev = empdr.ReadElementContentAsString();
                                                continue;
                                            case "SocialInsuranceNumber":
                                                rekord.TAJSzam = empdr.ReadElementContentAsString();
                                                continue;
                                            // Gender text other than Male or Female leaves Neme as
                                            // the new record holds it.
                                            case "Gender":
                                                string neme = empdr.ReadElementContentAsString();
                                                if (neme == "Male")
                                                {
                                                    rekord.Neme = 0;
                                                }
                                                else if (neme == "Female")
                                                {
                                                    rekord.Neme = 1;
                                                }
                                                continue;
                                            case "Citizenship":
                                                rekord.AllampolgNev = empdr.ReadElementContentAsString();
                                                continue;
                                            case "MothersMaidenName":
                                                rekord.AnyjaNeve = empdr.ReadElementContentAsString();
                                                continue;
                                            case "BirthPlace":
                                                rekord.Szulhely = empdr.ReadElementContentAsString();
                                                continue;
                                            case "BirthDate":
                                                rekord.Szuldat = empdr.ReadElementContentAsDateTime();
                                                continue;
                                        }
                                    }
                                    empdr.Read();
                                }
                            }
                            // Disposing the subtree reader leaves emp on the end tag of Employee,
                            // so the Read below moves on to the next sibling.
                            break;
                        case "Salary":
                            // The Salary content must parse as an int, otherwise
                            // ReadElementContentAsInt throws.
                            rekord.Fizetes = emp.ReadElementContentAsInt();
                            continue;
                    }
                }
                emp.Read();
            }
            return rekord;
        }

        /// <summary>
        /// Marks every row in the view as Kijelolt; LetarolButton_Click stores only marked rows.
        /// </summary>
        private void KijelolButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (var rec in BeolvasottRecords)
            {
                EditableT1042Record rekord = (EditableT1042Record)rec;
                rekord.Kijelolt = true;
            }
        }

        /// <summary>
        /// Clears the mark on every row in the view, so none would be stored.
        /// </summary>
        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (var rec in BeolvasottRecords)
            {
                EditableT1042Record rekord = (EditableT1042Record)rec;
                rekord.Kijelolt = false;
            }
        }

        /// <summary>
        /// Calls EndEdit on the current record; ModositButton calls BeginEdit and MegsemButton
        /// calls CancelEdit on the same record, and Alt+T reaches this handler through
        /// UserControl_PreviewKeyDown.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            m_DolgozoRecord.EndEdit();
        }

        /// <summary>
        /// Calls CancelEdit on the current record; Alt+S reaches this handler as well.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            m_DolgozoRecord.CancelEdit();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            m_DolgozoRecord.BeginEdit();
        }

        /// <summary>
        /// Keeps DolgozoRecord on the view's current row. When there is none, a fresh empty record
        /// is used instead of null.
        /// </summary>
        private void DolgalkDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (BeolvasottRecords.CurrentItem != null)
            {
                DolgozoRecord = (EditableT1042Record)BeolvasottRecords.CurrentItem;
            }
            else
            {
                DolgozoRecord = new EditableT1042Record(dbclient);
            }
        }


        /// <summary>
        /// Popup-os
        /// </summary>
        /// <returns></returns>
        public bool TitulusPopupVisible
        {
            get { return m_TitulusPopupVisible; }
            set
            {
                // Returning on an unchanged value avoids raising PropertyChanged each time
                // OsszesPopupLetilt closes a popup that is already closed.
                if (m_TitulusPopupVisible == value) return;
                m_TitulusPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("TitulusPopupVisible"));
            }
        }

        private void TitulusListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TitulusVisszaAd();
        }

        /// <summary>
        /// Focus on the title box first closes any open popup and then opens the title picker.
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
        /// Feeds the picker's search with the title held by the current record, not with the box's
        /// text. Nothing happens while either the picker or the record is null, as after Dispose.
        /// </summary>
        private void tbTitulus_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (tituluswind != null && m_DolgozoRecord != null)
            {
                tituluswind.Keresett = m_DolgozoRecord.Titulus;
            }
        }

        private void tbTitulus_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return or Tab takes the picker's current item only when a title has been typed, so
            // moving through an empty box leaves the title empty. Escape only closes the popup.
            // The key is not marked handled, so Tab still moves focus.
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgozoRecord.Titulus)) TitulusVisszaAd();
            }
            else if (Key.Escape == e.Key)
            {
                TitulusPopupVisible = false;
            }
        }

        /// <summary>
        /// Copies TitulusNev of the picker's current row into the record and closes the popup; with
        /// no list or no current row nothing changes and the popup stays open.
        /// </summary>
        private void TitulusVisszaAd()
        {
            if (tituluswind.TitulusRecords != null)
            {
                if (tituluswind.TitulusRecords.CurrentItem != null)
                {
                    m_DolgozoRecord.Titulus = ((EditableTitulusRecord)tituluswind.TitulusRecords.CurrentItem).TitulusNev;
                    TitulusPopupVisible = false;
                }
            }
        }

        /// <summary>
        /// Popup megjelenítés állítása: állampolgárság
        /// </summary>
        /// <returns></returns>
        public bool AllampPopupVisible
        {
            get { return m_AllampPopupVisible; }
            set
            {
                if (m_AllampPopupVisible == value) return;
                m_AllampPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("AllampPopupVisible"));
            }
        }

        private void AllampolgListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            AllampVisszaAd();
        }

        /// <summary>
        /// Works like TitulusVisszaAd for citizenship, but stores the Allamkod code in Allampolg,
        /// while the picker's search text comes from AllampolgNev.
        /// </summary>
        private void AllampVisszaAd()
        {
            if (allampwind.AllampRecords != null)
            {
                if (allampwind.AllampRecords.CurrentItem != null)
                {
                    m_DolgozoRecord.Allampolg = ((EditableAllampRecord)allampwind.AllampRecords.CurrentItem).Allamkod;
                    AllampPopupVisible = false;
                }
            }
        }

        private void tbAllamp_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            AllampPopupVisible = true;
        }

        private void tbAllamp_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (allampwind != null && m_DolgozoRecord != null)
            {
                allampwind.Keresett = m_DolgozoRecord.AllampolgNev;
            }
        }

        private void tbAllamp_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Unlike the title box, Return and Tab take the picker's current item even when the
            // box is empty.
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

        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            // Fields without a popup close both popups on focus, so no popup stays open beside an
            // unrelated field.
            OsszesPopupLetilt();
        }

        private void DatePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        /// <summary>
        /// Alt + T beküld
        /// Alt + S bezár
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers must be exactly Alt, so Ctrl+Alt does not match. With Alt held, WPF
            // reports the key in SystemKey, which is why the switch reads it instead of e.Key.
            // Raising ClickEvent runs the button's Click handlers as a press would, and only while
            // the button is enabled.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (TarolButton.IsEnabled)
                        {
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        }
                        break;
                    case Key.S:
                        if (MegsemButton.IsEnabled) MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        break;
                }
            }
        }

        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        /// <summary>
        /// Unsubscribes from the host windows and the picker grids, so this control is not kept
        /// alive by the window events. The Application.Deactivated handler is removed too.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // A second call does nothing; all cleanup below runs whatever the value of disposing.
            if (disposed) return;
            if (disposing)
            {
            }
            if (w != null)
            {
                // Removing with a new delegate works because delegates to the same method on the
                // same instance compare equal.
                w.LocationChanged -= new EventHandler(w_LocationChanged);
                w.SizeChanged -= new SizeChangedEventHandler(w_SizeChanged);
            }
            if (wa != null)
            {
                wa.LocationChanged -= new EventHandler(wa_LocationChanged);
                wa.SizeChanged -= new SizeChangedEventHandler(wa_SizeChanged);
            }
            tituluswind.TitulusListDataGrid.MouseDoubleClick -= new MouseButtonEventHandler(TitulusListDataGrid_MouseDoubleClick);
            allampwind.AllampListDataGrid.MouseDoubleClick -= new MouseButtonEventHandler(AllampolgListDataGrid_MouseDoubleClick);
            tituluswind = null;
            allampwind = null;
            PropertyChanged = null;
            m_DolgozoRecord = null;
            // Takes the picker controls back out of the panels the constructor added them to.
            st.Children.Clear();
            stAllamp.Children.Clear();
            this.PreviewKeyDown -= new KeyEventHandler(UserControl_PreviewKeyDown);
            Application.Current.Deactivated -= new EventHandler(Current_Deactivated);
            disposed = true;
        }

        /// <summary>
        /// Letárolja a dolgozói egyszerűsített foglalkoztatást
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LetarolButton_Click(object sender, RoutedEventArgs e)
        {
            // Rows not marked Kijelolt are never stored; with none marked, nothing runs and no
            // confirmation is asked.
            int kijelolt = BeolvasottAdatok.Where(a => a.Kijelolt == true).Count();
            if (kijelolt == 0)
            {
                MessageBox.Show("Nincs egyetlen sor sem kijelölve ", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            if (MessageBox.Show("Ha ezt a folyamatot elindítja a program automatikusan rögzíti a dolgozó adatokat, létrehozza a dolgozó alkalmazás mód rekordot, ha ezek nem léteznek, s tárolja az egyszerűsített foglalkoztatás adatokat. Biztos elindítja? ", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                string errormess = string.Empty;
                bool volthiba = false;
                // The lambda runs under ProgressDialog.Execute, which shows each worker's name
                // through bw. Each marked row goes through three steps: ensure the worker exists,
                // ensure an employment record exists, then write one record per day. A failure in
                // the first two steps skips the row with continue, and a failure in the day loop
                // stops that row's remaining days with break. Either way the next marked row is
                // still processed, and volthiba suppresses the final success message.
                ProgressDialog.ProgressDialogResult result = ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Adatok tárolása...", (bw) =>
                {
                    int munkanap = 8;
                    foreach (var nt1042 in BeolvasottAdatok)
                    {
                        if (nt1042.Kijelolt)
                        {
                            ProgressDialog.ProgressDialog.Report(bw, nt1042.Nev);
                            // DolgKod 0 means no worker matched during the read. The tax id is
                            // checked again here, because an earlier row of this same run with the
                            // same tax id may already have created the worker.
                            if (nt1042.DolgKod == 0)
                            {
                                if (dbclient.AdoazonExists(nt1042.Adoazonosito))
                                {
                                    int? dolgkod = dbclient.DolgKodToAdoazon(nt1042.Adoazonosito);
                                    nt1042.DolgKod = (int)dolgkod;  
                                }
                                else
                                {
                                    // The new worker is built from the row's fields with
                                    // dolg_tipus 0 and passed to DolgozoMuv with 0. The dolg_kod
                                    // read from dolg afterwards becomes the row's DolgKod.
                                    var dolg = new Dolgozo();
                                    dolg.adoszam = nt1042.Adoazonosito;
                                    dolg.titulus = nt1042.Titulus;
                                    dolg.vezeteknev = nt1042.VezetekNev;
                                    dolg.utonev1 = nt1042.Utonev1;
                                    dolg.utonev2 = nt1042.Utonev2;
                                    dolg.tajszam = nt1042.TAJSzam;
                                    dolg.szulhely = nt1042.Szulhely;
                                    dolg.szuldat = nt1042.Szuldat;
                                    dolg.avezeteknev = nt1042.AVezetekNev;
                                    dolg.autonev1 = nt1042.AUtonev1;
                                    dolg.autonev2 = nt1042.AUtonev2;
                                    dolg.allampolg = nt1042.Allampolg;
                                    dolg.dolg_tipus = 0;
                                    dolg.neme = nt1042.Neme;
                                    if (dbclient.DolgozoMuv(dolg, 0, out errormess))
                                    {
                                        nt1042.DolgKod = dolg.dolg_kod;
                                    }
                                    else
                                    {
                                        MessageBox.Show("Hiba történt a " + nt1042.Nev + " dolgozó adatainak tárolása közben" + Environment.NewLine + errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                        volthiba = true;
                                        continue;
                                    }
                                }
                            }
                            // DolgAlkId 0 means no employment matched during the read. The lookup
                            // is repeated with the now-known DolgKod, and only if it still finds
                            // nothing is a new employment created, with alk_azon "Z" and FoglForma
                            // as its egyszeru_jelleg.
                            if (nt1042.DolgAlkId == 0)
                            {
                                Dolgalk dalk = dbclient.GetDolgAlkForEfo(nt1042.DolgKod, nt1042.Kezddat, nt1042.Vegdat);
                                if (dalk != null)
                                {
                                    nt1042.DolgAlkId = dalk.dolg_alk_id;
                                }
                                else
                                {
                                    var dal = new Dolgalk();
                                    dal.dolg_kod = nt1042.DolgKod;
                                    dal.dolg_alk_belep = nt1042.Belepdat;
                                    dal.dolg_alk_kilep = nt1042.KilepDat;
                                    dal.alk_azon = "Z";
                                    dal.egyszeru_jelleg = nt1042.FoglForma;
                                    if (dbclient.DolgAlkMuv(dal, 0, out errormess))
                                    {
                                        nt1042.DolgAlkId = dal.dolg_alk_id;
                                    }
                                    else
                                    {
                                        MessageBox.Show("Hiba történt a " + nt1042.Nev + " dolgozó alkalmazás mód adatainak tárolása közben" + Environment.NewLine + errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                        volthiba = true;
                                        continue;
                                    }
                                }
                            }

                            // The wage is spread evenly over the days, counted inclusively. A
                            // range ending 2 days after its start counts 3 days, so a Fizetes of
                            // 30000 gives 10000 per day, while 10000 gives 3333.33…, which is cast
                            // to decimal for ef_netto.
                            double teljessumma = (nt1042.Vegdat.Value - nt1042.Kezddat.Value).TotalDays + 1;
                            double napibe = nt1042.Fizetes / teljessumma;
                            // One record is written per calendar day from Kezddat to Vegdat
                            // inclusive. Each gets 8 hours from munkanap and its own day as both
                            // ef_tol and ef_ig, and ef_kozteher comes from
                            // EgyszerusitettFoglalkoztatásKozteherSzamol for FoglForma on that
                            // day.
                            for (DateTime dolgnap = nt1042.Kezddat.Value; dolgnap <= nt1042.Vegdat; dolgnap = dolgnap.AddDays(1))
                            {
                                // A day already present for this employment stops the row at that
                                // day; the days written before it in this loop stay stored.
                                if (dbclient.EfoglNapLetezik(nt1042.DolgAlkId, dolgnap))
                                {
                                    MessageBox.Show("Hiba történt a " + nt1042.Nev + " dolgozónak már van  egyszerűsített foglalkoztatás rögzítve " + dolgnap.ToString("yyyy.MM.dd") + " dátummal", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                    volthiba = true;
                                    break;
                                }
                                Efoglalk efoglalk = new Efoglalk();
                                efoglalk.ef_kozteher = Convert.ToDecimal(this.dbclient.EgyszerusitettFoglalkoztatásKozteherSzamol(nt1042.FoglForma, dolgnap));
                                efoglalk.dolg_alk_id = nt1042.DolgAlkId;
                                efoglalk.ef_ora = munkanap;
                                efoglalk.ef_netto = (decimal)napibe;
                                efoglalk.ef_tol = dolgnap;
                                efoglalk.ef_ig = dolgnap;
                                efoglalk.ef_kozepfoku = 0;
                                efoglalk.ef_nber = 0;
                                efoglalk.ef_potlek = 0;
                                efoglalk.ef_megj = string.Empty;
                                efoglalk.ef_torolt = 0;
                                // Only the first day is flagged with ef_bejelent 1; every later
                                // day gets 0.
                                if (dolgnap == nt1042.Kezddat)
                                {
                                    efoglalk.ef_bejelent = 1;
                                }
                                else
                                {
                                    efoglalk.ef_bejelent = 0;
                                }
                                if (dbclient.EfoglMuv(efoglalk, 0, out errormess))
                                {

                                }
                                else
                                {
                                    MessageBox.Show("Hiba történt a " + nt1042.Nev + " dolgozó egyszerűsített foglalkoztatás napjainak tárolása közben" + Environment.NewLine + errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                    volthiba = true;
                                    break;
                                }
                            }
                        }
                    }
                }, ProgressDialog.ProgressDialogSettings.WithSubLabel);
                // OperationFailed reports a failure of the dialog's operation as a whole. The
                // per-row errors were already shown inside the loop, so the success message
                // appears only when neither kind of failure occurred.
                if (result.OperationFailed)
                {
                    MessageBox.Show("Hiba történt az adatok tárolása közben!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else if (!volthiba)
                {
                    MessageBox.Show("Az adatok tárolása sikeresen megtörtént!", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
        }

        /// <summary>
        /// A selection change in this combo box clears the chosen file, so buttonbeolvas_Click asks
        /// for a new one before the next read.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            xmlFileNev = string.Empty;
        }
	}
}
