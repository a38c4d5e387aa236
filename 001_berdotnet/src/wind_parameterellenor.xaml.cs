/*
 * A WPF user control that gathers filter settings through bound properties and two selection
 * popups, then writes reports about stored configuration data for the value in m_Ev into .xlsx
 * files. Each report button follows the same path: check its inputs, fetch rows through dbclient,
 * offer a SaveFileDialog, and call a writer method. The writer fills a BerCsvcreate workbook row
 * by row, advancing a running Irsor counter. The file is opened with Process.Start only when the
 * writer returns true. The Hianyzo handlers also parse Keplet texts with three regex helpers and
 * ask dbclient which of the extracted codes exist.
 */
using System.Collections.Generic;
using System;
using alteto;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Drawing;

namespace berdotnet
{
    public partial class wind_parameterellenor : System.Windows.Controls.UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Set only by the constructor. Every query and existence check in this control goes
        /// through it, so it must be non-null before any button handler runs.
        /// </summary>
        private berdataprovider dbclient = null;

        /// <summary>
        /// m_OsszesJogcim and m_OsszesAlkmod are passed to the queries next to m_Jogcimek and
        /// m_Alkmodok. Both start true, and their setters below raise PropertyChanged so bound
        /// controls stay in step with the fields the writers read.
        /// </summary>
        bool m_OsszesJogcim = true;
        bool m_OsszesAlkmod = true;
        /// <summary>
        /// A query argument and a layout switch at once. When false, ExcelListaIr and
        /// ExcelValtozasListaIr add, in a header column, the name looked up in
        /// prgvar.SzamoltRogzitendoTipusok for the entry's Jogszamrog. When true, that column stays
        /// empty or unused.
        /// </summary>
        bool m_CsakSzamolt = true;
        /// <summary>
        /// When true, ExcelListaIr and ExcelCsoportListaIr skip any entry whose Parameterek list is
        /// empty. When false, such an entry still gets its header row and the spacer row after it.
        /// ExcelValtozasListaIr ignores this flag and always skips empty entries.
        /// </summary>
        bool m_CsakAlkmodoknalHasznalt = true;
        /// <summary>
        /// Codes chosen in the JogcimToltPopup. The list starts empty and is replaced as a whole by
        /// Jogcimkijel_Closed, but only on a confirmed close. It is passed to the parameter, change
        /// and Osszefugg queries.
        /// </summary>
        List<string> m_Jogcimek = new List<string>();
        /// <summary>
        /// Codes chosen in the AlkmodKijelolPopup. AlkmodBetolt and AlkmodKijeloltAllit read it to
        /// preset the selection flags. ListaOsszefuggButton_Click requires exactly one entry, and
        /// the writers pass it to the queries as it stands.
        /// </summary>
        List<string> m_Alkmodok = new List<string>();
        /// <summary>
        /// Both dates start at today. They are nullable, so a bound control can clear them.
        /// ListaValtozasButton_Click refuses to run while either is null, and ExcelValtozasListaIr
        /// relies on that when it reads .Value without a check of its own.
        /// </summary>
        DateTime? m_Datumtol = DateTime.Today;
        DateTime? m_Datumig = DateTime.Today;
        /// <summary>
        /// Search text for ListaKeresettButton_Click and KeresettListaIr. It is also appended,
        /// through strproc.CegNevToXmlNev, to the default file names of the four Hianyzo reports,
        /// which do not require it to be filled in.
        /// </summary>
        string m_KeresettKif = string.Empty;

        /// <summary>
        /// Cache of the records shown in the AlkmodKijelolPopup. It stays null until the first
        /// click of AlkmodkijelolButton. After that, the same collection is reused and only its
        /// flags are reset from m_Alkmodok, so it keeps the items loaded for the m_Ev in effect at
        /// the first load.
        /// </summary>
        ObservableCollection<EditableAlkmodRecord> m_Alkmods = null;

        /// <summary>
        /// Passed as the first argument to every dbclient call in this control. The constructor
        /// fills it from prgvar.Aktidoszak_id, and the Ev setter is the only other writer.
        /// </summary>
        short m_Ev = 0;

        /// <summary>
        /// The selected Kod from KeresesHelyek. ListaKeresettButton_Click passes it to
        /// GetEllenorzoListaAdat3, and KeresettListaIr switches on it to pick the sheet layout and
        /// the EllenorzoAdat3 fields to read. The query and the layout must therefore see the same
        /// value.
        /// </summary>
        short m_KeresesHely = 0;
        
        /// <summary>
        /// Eight entries, Kod 0 to 7, offered to the UI through KeresesHelyek. Each Kod has a case
        /// in KeresettListaIr. A new entry here without a new case there would reach the default
        /// branch, which saves a workbook with nothing written into it.
        /// </summary>
        static ObservableCollection<KodTablaClass> m_KeresesHelyek = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod=0,Nev="Paraméterezés"},
            new KodTablaClass() { Kod=1,Nev="Jogcím láthatóság"},
            new KodTablaClass() { Kod=2,Nev="Csoportok értékét befolyásoló jogcímek"},
            new KodTablaClass() { Kod=3,Nev="Lista paraméterezés"},
            new KodTablaClass() { Kod=4,Nev="Anyk paraméterezés"},
            new KodTablaClass() { Kod=5,Nev="Könyvelés feladás paraméterezés"},
            new KodTablaClass() { Kod=6,Nev="Utalandó adók paraméterezése"},
            new KodTablaClass() { Kod=7,Nev="Letiltás paraméterezése"}
        };

        /// <summary>
        /// The same pairs as m_KeresesHelyek plus Kod 8 to 11, which the four Hianyzo buttons pass
        /// straight to GetEllenorzoListaAdat3. This table is not bound to the UI. Its names only
        /// serve as prefixes of default file names, looked up by Kod with FirstOrDefault.
        /// </summary>
        static ObservableCollection<KodTablaClass> m_KeresesHelyek1 = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod=(short)0,Nev="Paraméterezés"},
            new KodTablaClass() { Kod=(short)1,Nev="Jogcím láthatóság"},
            new KodTablaClass() { Kod=(short)2,Nev="Csoportok értékét befolyásoló jogcímek"},
            new KodTablaClass() { Kod=(short)3,Nev="Lista paraméterezés"},
            new KodTablaClass() { Kod=(short)4,Nev="Anyk paraméterezés"},
            new KodTablaClass() { Kod=(short)5,Nev="Könyvelés feladás paraméterezés"},
            new KodTablaClass() { Kod=(short)6,Nev="Utalandó adók paraméterezése"},
            new KodTablaClass() { Kod=(short)7,Nev="Letiltás paraméterezése"},
            new KodTablaClass() { Kod=(short)8,Nev="Nem létező jogcímek, csoportok a lista paraméterezésben"},
            new KodTablaClass() { Kod=(short)9,Nev="Nem létező jogcímek, csoportok az ANYK paraméterezésben"},
            new KodTablaClass() { Kod=(short)10,Nev="Nem létező jogcímek, csoportok a paraméterezésben"},
            new KodTablaClass() { Kod=(short)11,Nev="Nem létező jogcímek a csoportok paraméterezésben"}
        };

        #region szűrőfeltétel

        /// <summary>
        /// Returns the list held in prgvar directly, with no change notification. A binding
        /// therefore shows a replaced list only when it reads the property again.
        /// </summary>
        public List<idoszakwidthparams> Idoszakok
        {
            get
            {
                return prgvar.idoszakok;
            }
        }

        /// <summary>
        /// Every setter below except KeresesHely returns early on an equal value. PropertyChanged
        /// then fires only on a real change, so a binding that writes back the value it just read
        /// causes no second notification.
        /// </summary>
        public short Ev
        {
            get { return m_Ev; }
            set
            {
                if (m_Ev == value) return;
                m_Ev = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Ev"));
            }
        }

        /// <summary>
        /// The nullable comparison treats null and a date as different. Clearing a date, or setting
        /// one after it was cleared, counts as a change and raises the event.
        /// </summary>
        public DateTime? Datumtol
        {
            get { return m_Datumtol; }
            set
            {
                if (m_Datumtol == value) return;
                m_Datumtol = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Datumtol"));
            }
        }

        public DateTime? Datumig
        {
            get { return m_Datumig; }
            set
            {
                if (m_Datumig == value) return;
                m_Datumig = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Datumig"));
            }
        }

        /// <summary>
        /// String equality here is ordinal and case-sensitive, so a change in letter case alone
        /// stores the new text and raises PropertyChanged.
        /// </summary>
        public string KeresettKif
        {
            get { return m_KeresettKif; }
            set
            {
                if (m_KeresettKif == value) return;
                m_KeresettKif = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("KeresettKif"));
            }
        }

        /// <summary>
        /// The same field is read directly by the writers and passed to GetParameterListaAdat and
        /// GetParameterValtozasListaAdat. A value set through binding therefore takes effect at the
        /// next button click.
        /// </summary>
        public bool CsakSzamolt
        {
            get { return m_CsakSzamolt; }
            set
            {
                if (m_CsakSzamolt == value) return;
                m_CsakSzamolt = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("CsakSzamolt"));
            }
        }

        public bool CsakAlkmodoknalHasznalt
        {
            get { return m_CsakAlkmodoknalHasznalt; }
            set
            {
                if (m_CsakAlkmodoknalHasznalt == value) return;
                m_CsakAlkmodoknalHasznalt = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("CsakAlkmodoknalHasznalt"));
            }
        }

        public bool OsszesJogcim
        {
            get { return m_OsszesJogcim; }
            set
            {
                if (m_OsszesJogcim == value) return;
                m_OsszesJogcim = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("OsszesJogcim"));
            }
        }

        public bool OsszesAlkmod
        {
            get { return m_OsszesAlkmod; }
            set
            {
                if (m_OsszesAlkmod == value) return;
                m_OsszesAlkmod = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("OsszesAlkmod"));
            }
        }

        /// <summary>
        /// This setter has no equality check. Every assignment raises PropertyChanged, even when
        /// the value does not change.
        /// </summary>
        public short KeresesHely
        {
            get
            {
                return m_KeresesHely;
            }
            set
            {
                m_KeresesHely = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresesHely"));
                }
            }
        }

        /// <summary>
        /// Returns the static collection, so every instance of this control shares the same
        /// KodTablaClass objects.
        /// </summary>
        public ObservableCollection<KodTablaClass> KeresesHelyek
        {
            get
            {
                return m_KeresesHelyek;
            }
        }
        #endregion

        /// <summary>
        /// Raised by the property setters above. The bindings that use this control as DataContext
        /// listen to it to refresh their targets.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// InitializeComponent must run before anything touches named elements. DataContext is set
        /// to this instance, so the filter properties above serve as binding sources.
        /// </summary>
        public wind_parameterellenor(berdataprovider DBClient)
        {
            this.InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            // Written to the field, not through Ev, so no PropertyChanged is raised for this
            // initial value even though DataContext has already been set.
            m_Ev = prgvar.Aktidoszak_id;
        }

        /// <summary>
        /// Jogcímek kijelölése
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void JogcimKijelolButton_Click(object sender, RoutedEventArgs e)
        {
            // Both popup collections are rebuilt on every click. Both queries receive m_Ev and the
            // current m_Jogcimek. The first result fills kival and the second fills nonkival, each
            // Jogcim wrapped in a new EditableJogcimRecord bound to dbclient.
            ObservableCollection<EditableJogcimRecord> nonkival = new ObservableCollection<EditableJogcimRecord>();
            ObservableCollection<EditableJogcimRecord> kival = new ObservableCollection<EditableJogcimRecord>();

            List<Jogcim> kivalak = dbclient.GetKivalJogcims(m_Ev, m_Jogcimek);
            List<Jogcim> nemkivalak = dbclient.GetNemKivalJogcims(m_Ev, m_Jogcimek);

            foreach (Jogcim jp in kivalak)
            {
                EditableJogcimRecord jcim = new EditableJogcimRecord(dbclient, jp);
                kival.Add(jcim);
            }

            foreach (Jogcim jp in nemkivalak)
            {
                EditableJogcimRecord jcim = new EditableJogcimRecord(dbclient, jp);
                nonkival.Add(jcim);
            }

            // The Closed handler is attached before ShowDialog. ShowDialog blocks until the window
            // closes, and Closed fires within that call, so the result is copied back before this
            // method returns.
            JogcimToltPopup JogcimKijPopup = new JogcimToltPopup(nonkival, kival);
            JogcimKijPopup.KellAlkmodHozzarendelt = false;
            JogcimKijPopup.WindowTitle = "Listán megjelenítendő jogcímek";
            JogcimKijPopup.Closed += new EventHandler(Jogcimkijel_Closed);
            JogcimKijPopup.ShowDialog();
        }

        /// <summary>
        /// Detaches itself first, so the popup instance no longer references this control's
        /// handler. Only a DialogResult of true replaces m_Jogcimek; any other close keeps the
        /// earlier selection. Every record in KivJogcimRecords is taken with no flag test, unlike
        /// in akijel_Closed.
        /// </summary>
        private void Jogcimkijel_Closed(object sender, EventArgs e)
        {
            JogcimToltPopup w = sender as JogcimToltPopup;
            if (w != null)
            {
                w.Closed -= Jogcimkijel_Closed;
                if ((w.DialogResult.HasValue) && ((bool)w.DialogResult))
                {
                    m_Jogcimek.Clear();
                    foreach (EditableJogcimRecord jp in w.KivJogcimRecords)
                    {
                        m_Jogcimek.Add(jp.JogcimKod);
                    }
                }

            }
        }

        /// <summary>
        /// The first click loads m_Alkmods. Later clicks only resync its flags from m_Alkmodok.
        /// Because the records are shared with every popup shown, this also undoes ticks made in a
        /// popup that was then cancelled.
        /// </summary>
        private void AlkmodkijelolButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_Alkmods == null)
            {
                AlkmodBetolt();
            }
            else
            {
                AlkmodKijeloltAllit();
            }
            AlkmodKijelolPopup AlkmodKijPopup = new AlkmodKijelolPopup(m_Alkmods);
            // Owner ties the dialog to the window that hosts this control.
            AlkmodKijPopup.Owner = Window.GetWindow(this);
            AlkmodKijPopup.Closed += new EventHandler(akijel_Closed);
            AlkmodKijPopup.WindowTitle = "Alkalmazás módok kijelölése szűréshez";
            AlkmodKijPopup.ShowDialog();
        }

        /// <summary>
        /// Az alkalmazás módok betöltése
        /// </summary>
        private void AlkmodBetolt()
        {

            // A new collection gets one record per Alkmod returned for m_Ev. Each record is
            // flagged selected exactly when its alk_kar is already in m_Alkmodok. Example: with
            // m_Alkmodok holding "A" and results with alk_kar "A" and "B", the records are flagged
            // true and false.
            m_Alkmods = new ObservableCollection<EditableAlkmodRecord>();

            List<Alkmod> talkmod = dbclient.GetAllErvenyesAlkmod(m_Ev);

            foreach (Alkmod alkm in talkmod)
            {
                if (m_Alkmodok.Contains(alkm.alk_kar))
                {
                    m_Alkmods.Add(new EditableAlkmodRecord(dbclient, alkm, true));
                }
                else
                {
                    m_Alkmods.Add(new EditableAlkmodRecord(dbclient, alkm, false));
                }
            }

        }

        private void AlkmodKijeloltAllit()
        {

            // Each record's flag is set from m_Alkmodok by AlkKar. Every lookup is a linear
            // List.Contains scan, and a code present in m_Alkmodok but absent from the cache is
            // simply never shown.
            foreach (EditableAlkmodRecord alk in m_Alkmods)
            {
                if (m_Alkmodok.Contains(alk.AlkKar)) alk.AlkmodKijelolt = true;
                else alk.AlkmodKijelolt = false;
            }

        }

        /// <summary>
        /// Follows the same pattern as Jogcimkijel_Closed, but keeps only records whose
        /// AlkmodKijelolt flag is set. A confirmed popup with nothing ticked leaves m_Alkmodok
        /// empty, after which ListaOsszefuggButton_Click refuses to run.
        /// </summary>
        private void akijel_Closed(object sender, EventArgs e)
        {
            AlkmodKijelolPopup w = sender as AlkmodKijelolPopup;
            if (w != null)
            {
                w.Closed -= akijel_Closed;
                if ((w.DialogResult.HasValue) && ((bool)w.DialogResult))
                {
                    m_Alkmodok.Clear();
                    foreach (EditableAlkmodRecord alk in w.AlkmodKijelRecords)
                    {
                        if (alk.AlkmodKijelolt) m_Alkmodok.Add(alk.AlkKar);
                    }
                }
            }
        }

        /// <summary>
        /// The default name is prgvar.ListaDirCeg, a fixed title and today's date as eight yyyyMMdd
        /// digits. The user may change the folder and the name, and only the dialog's FileName is
        /// used afterwards.
        /// </summary>
        private void ListaButton_Click(object sender, RoutedEventArgs e)
        {
            string filename = prgvar.ListaDirCeg + "Jogcím paraméterek listázása_" + DateTime.Today.ToString("yyyyMMdd") + ".xlsx";

            // SaveFileDialog.ShowDialog returns a nullable bool. Comparing it with true treats
            // both a cancel and a null result as "do nothing".
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.InitialDirectory = prgvar.ListaDirCeg;
            dlg.Title = "Adja meg a létrehozandó fájl nevét";
            dlg.FileName = filename;
            dlg.Filter = "XLSX Fájlok (*.xlsx)|*.xlsx;";

            if (dlg.ShowDialog() == true)
            {
                filename = dlg.FileName;
                string errormess = string.Empty;
                // errormess receives the full exception text, stack trace included, from the
                // writer. On failure, the message box shows it and the file is not opened.
                if (!ExcelListaIr(filename, ref errormess))
                {
                    MessageBox.Show("Hiba történt az export fájl létrehozása közben:" + Environment.NewLine + errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }
                // Reached only after a true return, so only a path that SaveasXlsx completed is
                // handed to Process.Start.
                Process.Start(filename);
            }
        }

        /// <summary>
        /// Each listed entry gets a bold, size-12, light-blue header row, one row per
        /// ParameterAdat, then one empty row. Example with CsakAlkmodoknalHasznalt true and entries
        /// holding 3 and 0 parameters: header on row 1, parameters on rows 2 to 4, row 5 empty,
        /// second entry skipped, Irsor ending at 6.
        /// </summary>
        private bool ExcelListaIr(string FileNev, ref string errormess)
        {
            bool mindigjo = true;
            try
            {
                // Any exception in the try block, from the query or from any cell call, ends in
                // the catch below. The method then returns false instead of throwing, so the click
                // handler decides what the user sees.
                BerCsvcreate ecop = new BerCsvcreate("", prgvar.XlsPass);
                ecop.FileName = FileNev;
                List<ParameterListaAdat> listaadatok = dbclient.GetParameterListaAdat(m_Ev, m_OsszesJogcim, m_OsszesAlkmod, m_Jogcimek, m_Alkmodok, m_CsakSzamolt);
                int Irsor = 1;

                // rnormal keeps its default settings and is used for detail cells. bold sets
                // FontBold and FontSize 12 and is used for the header cells of each entry.
                var bold = new MyExcelCella();
                var rnormal = new MyExcelCella();
                bold.FontBold = true;
                bold.FontSize = 12;
                foreach (ParameterListaAdat dp in listaadatok)
                {
                    // This reads the property, which returns the same field the other writers use.
                    // With the flag false, an entry without parameters still produces its header
                    // and its spacer row.
                    if (!CsakAlkmodoknalHasznalt || dp.Parameterek.Count>0)
                    { 
                        ecop.CellaIr(Irsor, 1, dp.Jogcimkod);
                        ecop.CellaFont(Irsor, 1, bold);
                        ecop.CellaHatter(Irsor, 1, Color.LightBlue);
                        ecop.CellaIr(Irsor, 2, dp.Jogcimnev);
                        ecop.CellaFont(Irsor, 2, bold);
                        ecop.CellaHatter(Irsor, 2, Color.LightBlue);
                        if (!m_CsakSzamolt)
                        {
                            // FirstOrDefault yields null when no KodTablaClass in
                            // prgvar.SzamoltRogzitendoTipusok has a Kod equal to Jogszamrog, and
                            // that null is what reaches CellaIr. Cast throws for an element of
                            // another type, which the catch turns into a false return.
                            ecop.CellaIr(Irsor, 3, prgvar.SzamoltRogzitendoTipusok.Cast<KodTablaClass>().Where(j => j.Kod == dp.Jogszamrog).Select(j => j.Nev).FirstOrDefault());
                            ecop.CellaFont(Irsor, 3, bold);
                            ecop.CellaHatter(Irsor, 3, Color.LightBlue);
                        }
                        Irsor++;
                        foreach (ParameterAdat ap in dp.Parameterek)
                        {
                            ecop.CellaIr(Irsor, 1, ap.AlkAzon);
                            ecop.CellaFont(Irsor, 1, rnormal);
                            ecop.CellaIr(Irsor, 2, ap.Keplet);
                            ecop.CellaFont(Irsor, 2, rnormal);
                            ecop.CellaWrap(Irsor, 2);
                            // Each limit column is filled only when its flag equals exactly 1;
                            // otherwise an empty string is written. The "#,#0" format prints at
                            // least one digit with group separators from the current culture, so
                            // 1234567 shows as 1,234,567 under an en-US culture and 0 as 0.
                            if (ap.HaviMin == 1)
                            {
                                ecop.CellaIr(Irsor, 3, "Havi min:" + ap.HaviMinOsszeg.ToString("#,#0"));
                            }
                            else
                            {
                                ecop.CellaIr(Irsor, 3, string.Empty);
                            }
                            if (ap.HaviMax == 1)
                            {
                                ecop.CellaIr(Irsor, 4, "Havi max:" + ap.HaviMaxOsszeg.ToString("#,#0"));
                            }
                            else
                            {
                                ecop.CellaIr(Irsor, 4, string.Empty);
                            }
                            if (ap.EvesMax == 1)
                            {
                                ecop.CellaIr(Irsor, 5, "Éves max:" + ap.EvesMaxOsszeg.ToString("#,#0"));
                            }
                            else
                            {
                                ecop.CellaIr(Irsor, 5, string.Empty);
                            }
                            Irsor++;
                        }
                        // This extra increment leaves one empty row after the last parameter row
                        // of the entry.
                        Irsor++;
                    }
                }

                // Column widths are fitted only after every row is written, so the fit covers all
                // values, including the wrapped Keplet column.
                ecop.AutoFitColum(1);
                ecop.AutoFitColum(2);
                ecop.AutoFitColum(3);
                ecop.AutoFitColum(4);
                ecop.AutoFitColum(5);

                ecop.SaveasXlsx();
            }
            catch (Exception ex)
            {
                errormess = ex.ToString();
                mindigjo = false;
            }
            return mindigjo;
        }

        /// <summary>
        /// Follows the same save-dialog, error-message and open sequence as ListaButton_Click, with
        /// a different default title and ExcelCsoportListaIr as the writer.
        /// </summary>
        private void ListaCsopButton_Click(object sender, RoutedEventArgs e)
        {
            string filename = prgvar.ListaDirCeg + "Csoport paraméterek listázása_" + DateTime.Today.ToString("yyyyMMdd") + ".xlsx";

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.InitialDirectory = prgvar.ListaDirCeg;
            dlg.Title = "Adja meg a létrehozandó fájl nevét";
            dlg.FileName = filename;
            dlg.Filter = "XLSX Fájlok (*.xlsx)|*.xlsx;";

            if (dlg.ShowDialog() == true)
            {
                filename = dlg.FileName;
                string errormess = string.Empty;
                if (!ExcelCsoportListaIr(filename, ref errormess))
                {
                    MessageBox.Show("Hiba történt az export fájl létrehozása közben:" + Environment.NewLine + errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }
                Process.Start(filename);
            }
        }

        /// <summary>
        /// Each CsoportListaAdat gets a light-blue header row, a caption row for the two code
        /// columns, one row per AlkmodCsoportAdat, then an empty row. The query takes only m_Ev,
        /// m_OsszesAlkmod and m_Alkmodok, so the code selection in m_Jogcimek has no effect on this
        /// report.
        /// </summary>
        private bool ExcelCsoportListaIr(string FileNev, ref string errormess)
        {
            bool mindigjo = true;
            try
            {
                BerCsvcreate ecop = new BerCsvcreate("", prgvar.XlsPass);
                ecop.FileName = FileNev;
                List<CsoportListaAdat> listaadatok = dbclient.GetCsoportListaAdat(m_Ev, m_OsszesAlkmod, m_Alkmodok);
                int Irsor = 1;

                var bold = new MyExcelCella();
                var rnormal = new MyExcelCella();
                // wrap only sets FontBold. Line wrapping itself comes from the separate CellaWrap
                // calls on each caption and list cell.
                var wrap = new MyExcelCella();
                bold.FontBold = true;
                bold.FontSize = 12;
                wrap.FontBold = true;
                foreach (CsoportListaAdat dp in listaadatok)
                {
                    if (!CsakAlkmodoknalHasznalt || dp.Parameterek.Count > 0)
                    {
                        ecop.CellaIr(Irsor, 1, dp.Csoportkod);
                        ecop.CellaFont(Irsor, 1, bold);
                        ecop.CellaHatter(Irsor, 1, Color.LightBlue);
                        ecop.CellaIr(Irsor, 2, dp.Csoportnev);
                        ecop.CellaFont(Irsor, 2, bold);
                        ecop.CellaHatter(Irsor, 2, Color.LightBlue);
                        // Column 3 gets a single space with the header font and background, so the
                        // light-blue band of the header row covers columns 1 to 3.
                        ecop.CellaIr(Irsor, 3, " ");
                        ecop.CellaFont(Irsor, 3, bold);
                        ecop.CellaHatter(Irsor, 3, Color.LightBlue);
                        Irsor++;
                        ecop.CellaIr(Irsor, 2, "Növelő jogcímek");
                        ecop.CellaFont(Irsor, 2, wrap);
                        ecop.CellaWrap(Irsor, 2);
                        ecop.CellaIr(Irsor, 3, "Csökkentő jogcímek");
                        ecop.CellaFont(Irsor, 3, wrap);
                        ecop.CellaWrap(Irsor, 3);
                        Irsor++;

                        foreach (AlkmodCsoportAdat ap in dp.Parameterek)
                        {
                            ecop.CellaIr(Irsor, 1, ap.AlkAzon);
                            ecop.CellaFont(Irsor, 1, rnormal);
                            string tstr = string.Empty;
                            // The codes are sorted with the default string comparer and joined
                            // with commas and no spaces, and duplicates are kept. Example:
                            // NoveloJogcimek holding "K2" and "K1" gives "K1,K2". An empty list
                            // leaves tstr empty, so the cell is written as an empty string.
                            var ttl = (from x in ap.NoveloJogcimek orderby x select x).ToList();
                            bool kezdo = true;
                            foreach (string t in ttl)
                            {
                                if (!kezdo)
                                {
                                    tstr += ",";
                                }
                                tstr += t;
                                kezdo = false;
                            }
                            ecop.CellaIr(Irsor, 2, tstr);
                            ecop.CellaFont(Irsor, 2, rnormal);
                            ecop.CellaWrap(Irsor, 2);
                            // tstr and kezdo must be reset here. Otherwise the second list would
                            // be appended to the first, and its first code would get a leading
                            // comma.
                            tstr = string.Empty;
                            kezdo = true;
                            var ssl = (from x in ap.CsokkentoJogcimek orderby x select x).ToList();
                            foreach (string t in ssl)
                            {
                                if (!kezdo)
                                {
                                    tstr += ",";
                                }
                                tstr += t;
                                kezdo = false;
                            }
                            ecop.CellaIr(Irsor, 3, tstr);
                            ecop.CellaFont(Irsor, 3, rnormal);
                            ecop.CellaWrap(Irsor, 3);
                            Irsor++;
                        }
                        Irsor++;
                    }
                }

                ecop.AutoFitColum(1);
                ecop.AutoFitColum(2);
                ecop.AutoFitColum(3);

                ecop.SaveasXlsx();
            }
            catch (Exception ex)
            {
                errormess = ex.ToString();
                mindigjo = false;
            }
            return mindigjo;
        }

        /// <summary>
        /// The Osszefugg queries take a single code. The report therefore runs only when m_Alkmodok
        /// holds exactly one entry; zero or several entries stop here with a message, before any
        /// dialog.
        /// </summary>
        private void ListaOsszefuggButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_Alkmodok.Count != 1)
            {
                MessageBox.Show("Ez a lista csak egy konkrét alkalmazás módra indítható el.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }
            string filename = prgvar.ListaDirCeg + "Összefüggések listázása_" + DateTime.Today.ToString("yyyyMMdd") + ".xlsx";

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.InitialDirectory = prgvar.ListaDirCeg;
            dlg.Title = "Adja meg a létrehozandó fájl nevét";
            dlg.FileName = filename;
            dlg.Filter = "XLSX Fájlok (*.xlsx)|*.xlsx;";

            if (dlg.ShowDialog() == true)
            {
                filename = dlg.FileName;
                string errormess = string.Empty;
                if (!ExcelOsszefuggListaIr(filename, ref errormess))
                {
                    MessageBox.Show("Hiba történt az export fájl létrehozása közben:" + Environment.NewLine + errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }
                Process.Start(filename);
            }
        }

        /// <summary>
        /// Starts from a template workbook and fills two of its sheets: Munka3 from listaadatok1
        /// and Munka1 from listaadatok2. Each sheet is filled from row 2 down, and row 1 is not
        /// written. RefreshPivot runs after both sheets are filled and before SaveasXlsx.
        /// </summary>
        private bool ExcelOsszefuggListaIr(string FileNev, ref string errormess)
        {
            bool mindigjo = true;
            try
            {
                BerCsvcreate ecop = new BerCsvcreate(mproc.TemplatePath() + "jogcimparameterseg.xlsx", prgvar.XlsPass);
                ecop.FileName = FileNev;

                // This is the single entry, because the caller has already checked that m_Alkmodok
                // holds exactly one.
                string alkkar = (from a in m_Alkmodok select a).FirstOrDefault();

                List<EllenorzoAdat1> listaadatok1 = dbclient.GetEllenorzoListaAdat1(m_Ev, alkkar);
                // Only the second query also receives m_OsszesJogcim and m_Jogcimek. The first
                // depends on the year and the chosen code alone.
                List<EllenorzoAdat2> listaadatok2 = dbclient.GetEllenorzoListaAdat2(m_Ev, alkkar, m_OsszesJogcim, m_Jogcimek);

                var bold = new MyExcelCella();
                var rnormal = new MyExcelCella();
                bold.FontBold = true;

                // The order matters as written: the listaadatok1 rows are written after the
                // Sheetcsere call for Munka3, and the listaadatok2 rows after the one for Munka1.
                ecop.Sheetcsere("Munka3");
                int Irsor = 2;
                foreach (EllenorzoAdat1 ap in listaadatok1)
                {
                    ecop.CellaIr(Irsor, 1, ap.CsoportKod);
                    ecop.CellaFont(Irsor, 1, bold);
                    ecop.CellaHatter(Irsor, 1, Color.LightBlue);
                    ecop.CellaIr(Irsor, 2, ap.Megnevezes);
                    ecop.CellaFont(Irsor, 2, bold);
                    ecop.CellaHatter(Irsor, 2, Color.LightBlue);
                    ecop.CellaIr(Irsor, 3, ap.TartalmazoJogcim);
                    ecop.CellaFont(Irsor, 3, rnormal);
                    ecop.CellaIr(Irsor, 4, ap.TartalmazoMegnevezes);
                    ecop.CellaFont(Irsor, 4, rnormal);
                    ecop.CellaIr(Irsor, 5, ap.TartalmazoKeplet);
                    ecop.CellaFont(Irsor, 5, rnormal);
                    Irsor++;
                }

                ecop.Sheetcsere("Munka1");
                // Irsor must restart at 2 for the second sheet. Otherwise its rows would continue
                // below where the first sheet's loop stopped.
                Irsor = 2;
                foreach (EllenorzoAdat2 ap in listaadatok2)
                {
                    ecop.CellaIr(Irsor, 1, ap.Jogcim);
                    ecop.CellaFont(Irsor, 1, bold);
                    ecop.CellaHatter(Irsor, 1, Color.LightBlue);
                    ecop.CellaIr(Irsor, 2, ap.Megnevezes);
                    ecop.CellaFont(Irsor, 2, bold);
                    ecop.CellaHatter(Irsor, 2, Color.LightBlue);
                    ecop.CellaIr(Irsor, 3, ap.Tipus);
                    ecop.CellaFont(Irsor, 3, rnormal);
                    ecop.CellaIr(Irsor, 4, ap.TartalmazoJogcim);
                    ecop.CellaFont(Irsor, 4, rnormal);
                    ecop.CellaIr(Irsor, 5, ap.TartalmazoMegnevezes);
                    ecop.CellaFont(Irsor, 5, rnormal);
                    ecop.CellaIr(Irsor, 6, ap.TartalmazoKeplet);
                    ecop.CellaFont(Irsor, 6, rnormal);
                    Irsor++;
                }

                ecop.RefreshPivot();
                ecop.SaveasXlsx();
            }
            catch (Exception ex)
            {
                errormess = ex.ToString();
                mindigjo = false;
            }
            return mindigjo;
        }

        /// <summary>
        /// Both dates are required. They go into the default file name here and into the query, and
        /// ExcelValtozasListaIr reads .Value on the fields without its own check.
        /// </summary>
        private void ListaValtozasButton_Click(object sender, RoutedEventArgs e)
        {
            if (!Datumtol.HasValue || !Datumig.HasValue)
            {
                MessageBox.Show("Nincs megadva a lekérdezés időszaka", "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }
            // The default name carries both bounds as eight-digit yyyyMMdd values, separated by an
            // underscore.
            string filename = prgvar.ListaDirCeg + "Jogcím képletek változása_" + Datumtol.Value.ToString("yyyyMMdd") + "_" + Datumig.Value.ToString("yyyyMMdd") + ".xlsx";

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.InitialDirectory = prgvar.ListaDirCeg;
            dlg.Title = "Adja meg a létrehozandó fájl nevét";
            dlg.FileName = filename;
            dlg.Filter = "XLSX Fájlok (*.xlsx)|*.xlsx;";

            if (dlg.ShowDialog() == true)
            {
                filename = dlg.FileName;
                string errormess = string.Empty;
                if (!ExcelValtozasListaIr(filename, ref errormess))
                {
                    MessageBox.Show("Hiba történt az export fájl létrehozása közben:" + Environment.NewLine + errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }
                Process.Start(filename);
            }
        }

        /// <summary>
        /// Entries with no parameters are always skipped here, whatever CsakAlkmodoknalHasznalt
        /// says. Each kept entry gets a light-blue header over columns 1 to 7, with the code in
        /// column 1 and the name in column 3. Its change rows follow, grouped by consecutive
        /// AlkAzon with an empty row between groups, and one empty row closes the entry.
        /// </summary>
        private bool ExcelValtozasListaIr(string FileNev, ref string errormess)
        {
            bool mindigjo = true;
            try
            {
                BerCsvcreate ecop = new BerCsvcreate("", prgvar.XlsPass);
                ecop.FileName = FileNev;
                List<ParameterListaAdat> listaadatok = dbclient.GetParameterValtozasListaAdat(m_Ev, m_OsszesJogcim, m_OsszesAlkmod, m_Jogcimek, m_Alkmodok, m_CsakSzamolt, m_Datumtol.Value,m_Datumig.Value);
                int Irsor = 1;

                var bold = new MyExcelCella();
                var rnormal = new MyExcelCella();
                // rred only sets FontBold. It is applied to column 3 of the last row of a group
                // whose last change kind is not 2.
                var rred = new MyExcelCella();

                bold.FontBold = true;
                bold.FontSize = 12;
                rred.FontBold = true;
                foreach (ParameterListaAdat dp in listaadatok)
                {
                    if (dp.Parameterek.Count>0)
                    { 
                        ecop.CellaIr(Irsor, 1, dp.Jogcimkod);
                        ecop.CellaFont(Irsor, 1, bold);
                        ecop.CellaHatter(Irsor, 1, Color.LightBlue);
                        ecop.CellaIr(Irsor, 2, string.Empty);
                        ecop.CellaFont(Irsor, 2, bold);
                        ecop.CellaHatter(Irsor, 2, Color.LightBlue);
                        ecop.CellaIr(Irsor, 3, dp.Jogcimnev);
                        ecop.CellaFont(Irsor, 3, bold);
                        ecop.CellaHatter(Irsor, 3, Color.LightBlue);
                        // Unlike in ExcelListaIr, the else branch still writes and styles column
                        // 4, so the header band always spans columns 1 to 7.
                        if (!m_CsakSzamolt)
                        {
                            ecop.CellaIr(Irsor, 4, prgvar.SzamoltRogzitendoTipusok.Cast<KodTablaClass>().Where(j=>j.Kod == dp.Jogszamrog).Select(j=>j.Nev).FirstOrDefault());
                            ecop.CellaFont(Irsor, 4, bold);
                            ecop.CellaHatter(Irsor, 4, Color.LightBlue);
                        }
                        else
                        {
                            ecop.CellaIr(Irsor, 4, string.Empty);
                            ecop.CellaFont(Irsor, 4, bold);
                            ecop.CellaHatter(Irsor, 4, Color.LightBlue);
                        }

                        ecop.CellaIr(Irsor, 5, string.Empty);
                        ecop.CellaFont(Irsor, 5, bold);
                        ecop.CellaHatter(Irsor, 5, Color.LightBlue);
                        ecop.CellaIr(Irsor, 6, string.Empty);
                        ecop.CellaFont(Irsor, 6, bold);
                        ecop.CellaHatter(Irsor, 6, Color.LightBlue);
                        ecop.CellaIr(Irsor, 7, string.Empty);
                        ecop.CellaFont(Irsor, 7, bold);
                        ecop.CellaHatter(Irsor, 7, Color.LightBlue);

                        Irsor++;
                        // aktmod holds the AlkAzon of the current group, and aktsorszam the
                        // Moditipus of the last row written. Example with rows A/0, A/1, B/2: A/0
                        // goes on row r and A/1 on r+1. B then closes group A, so r+1 column 3
                        // gets rred, r+2 stays empty and B/2 lands on r+3. B ends with kind 2, so
                        // it gets no rred after the loop.
                        string aktmod = string.Empty;
                        long aktsorszam = -1;
                        foreach (ParameterAdat ap in dp.Parameterek)
                        {
                            // Groups form only from consecutive records. If an AlkAzon reappears
                            // after a different one, it starts a new group with its own spacer row
                            // and its own rred check.
                            if (aktmod != ap.AlkAzon)
                            {
                                // The empty-string test skips the close-out when the first group
                                // starts, because no previous row belongs to this entry yet.
                                if (aktmod != string.Empty)
                                {
                                    if (aktsorszam != 2)
                                    {
                                        ecop.CellaFont(Irsor - 1, 3, rred);
                                    }
                                    Irsor++;
                                }
                                aktmod = ap.AlkAzon;
                            }

                            string str = string.Empty;
                            if (ap.Modosult.HasValue) { str = ap.Modosult.ToString(); }
                            // Moditipus 0, 1 and 2 each get a fixed text followed by the Modosult
                            // value, when present, in its default string form. Any other value
                            // gives an empty text, yet aktsorszam still records it, so such a
                            // group counts as not ending in kind 2.
                            string ttip = ap.Moditipus == 0 ? "Újonnan hozzáadva az alkalmazás módhoz " + str
                                                            : ap.Moditipus == 1 ? "Módosítva " + str
                                                            : ap.Moditipus == 2 ? "Törölve az alkalmazás módból " + str 
                                                            : "";
                            aktsorszam = ap.Moditipus;

                            ecop.CellaIr(Irsor, 1, ttip);
                            ecop.CellaFont(Irsor, 1, rnormal);
                            // These are lifted comparisons on nullable values. A null Modosult, or
                            // a null bound, compares false and gets no background. A value between
                            // m_Datumtol and m_Datumig, both ends included, gets a PaleVioletRed
                            // background in column 1.
                            if (ap.Modosult >= m_Datumtol && ap.Modosult <= m_Datumig)
                            {
                                ecop.CellaHatter(Irsor, 1, Color.PaleVioletRed);
                            }
                            ecop.CellaIr(Irsor, 2, ap.AlkAzon);
                            ecop.CellaFont(Irsor, 2, rnormal);
                            ecop.CellaIr(Irsor, 3, ap.Keplet);
                            ecop.CellaFont(Irsor, 3, rnormal);
                            ecop.CellaWrap(Irsor, 3);
                            if (ap.HaviMin == 1)
                            {
                                ecop.CellaIr(Irsor, 4, "Havi min:" + ap.HaviMinOsszeg.ToString("#,#0"));
                            }
                            else
                            {
                                ecop.CellaIr(Irsor, 4, string.Empty);
                            }
                            if (ap.HaviMax == 1)
                            {
                                ecop.CellaIr(Irsor, 5, "Havi max:" + ap.HaviMaxOsszeg.ToString("#,#0"));
                            }
                            else
                            {
                                ecop.CellaIr(Irsor, 5, string.Empty);
                            }
                            if (ap.EvesMax == 1)
                            {
                                ecop.CellaIr(Irsor, 6, "Éves max:" + ap.EvesMaxOsszeg.ToString("#,#0"));
                            }
                            else
                            {
                                ecop.CellaIr(Irsor, 6, string.Empty);
                            }
                            ecop.CellaIr(Irsor, 7, ap.Modosito);
                            Irsor++;
                        }
                        // Closes the entry's last group, which the loop never closes itself
                        // because no further AlkAzon change follows. aktmod stays empty only when
                        // the entry had no rows.
                        if (aktmod!=string.Empty)
                        {
                            if (aktsorszam != 2)
                            {
                                ecop.CellaFont(Irsor - 1, 3, rred);
                            }
                        }
                        // One empty row between entries, in addition to the spacer rows between
                        // groups.
                        Irsor++;
                    }
                }

                ecop.AutoFitColum(1);
                ecop.AutoFitColum(2);
                ecop.AutoFitColum(3);
                ecop.AutoFitColum(4);
                ecop.AutoFitColum(5);
                ecop.AutoFitColum(6);
                ecop.AutoFitColum(7);

                ecop.SaveasXlsx();
            }
            catch (Exception ex)
            {
                errormess = ex.ToString();
                mindigjo = false;
            }
            return mindigjo;
        }

        /// <summary>
        /// The search text must be non-empty. The rows are queried before the save dialog, and an
        /// empty result stops with a message, so the dialog appears only when there is something to
        /// write. The same rows are then handed unchanged to KeresettListaIr.
        /// </summary>
        private void ListaKeresettButton_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(KeresettKif))
            {
                MessageBox.Show("Nincs megadva a keresett kifejezés", "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            List<EllenorzoAdat3> listaadatok = dbclient.GetEllenorzoListaAdat3(m_Ev, m_KeresettKif,m_KeresesHely);
            if (listaadatok.Count==0)
            {
                MessageBox.Show("Nincs a feltételeknek megfelelő adat", "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            // The default name is the m_KeresesHelyek1 name for the current Kod, an underscore,
            // and the search text passed through strproc.CegNevToXmlNev. For a Kod missing from
            // the table, FirstOrDefault yields null, and string concatenation treats that null as
            // empty.
            string tabnev = m_KeresesHelyek1.Where(k => k.Kod == m_KeresesHely).Select(k => k.Nev).FirstOrDefault();
            tabnev = tabnev + "_" + strproc.CegNevToXmlNev(KeresettKif);

            string filename = prgvar.ListaDirCeg + tabnev + ".xlsx";

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.InitialDirectory = prgvar.ListaDirCeg;
            dlg.Title = "Adja meg a létrehozandó fájl nevét";
            dlg.FileName = filename;
            dlg.Filter = "XLSX Fájlok (*.xlsx)|*.xlsx;";

            if (dlg.ShowDialog() == true)
            {
                filename = dlg.FileName;
                string errormess = string.Empty;
                if (!KeresettListaIr(filename,listaadatok, ref errormess))
                {
                    MessageBox.Show("Hiba történt az export fájl létrehozása közben:" + Environment.NewLine + errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }
                Process.Start(filename);
            }

        }

        /// <summary>
        /// Each branch writes a title on row 1 merged across its own columns, a light-blue header
        /// on row 2 and the data below, then fits its own columns. The rows must come from the
        /// query run with the same m_KeresesHely, because each branch reads different
        /// EllenorzoAdat3 fields.
        /// </summary>
        private bool KeresettListaIr(string FileNev, List<EllenorzoAdat3> listaadatok, ref string errormess)
        {
            bool mindigjo = true;
            try
            {
                BerCsvcreate ecop = new BerCsvcreate("", prgvar.XlsPass);
                ecop.FileName = FileNev;

                var bold = new MyExcelCella();
                var rnormal = new MyExcelCella();
                bold.FontBold = true;
                int Irsor = 1;
                switch(m_KeresesHely)
                {
                    case 0:
                        // The call passes Irsor twice with columns 1 and 4, matching the four
                        // header columns written below.
                        ecop.CellaOsszevon(Irsor, Irsor, 1, 4);
                        ecop.CellaIr(Irsor, 1, KeresettKif + " előfordulása a paraméterezésben");
                        ecop.CellaFont(Irsor, 1, bold);
                        Irsor++;
                        ecop.CellaIr(Irsor, 1, "Jogcímkód");
                        ecop.CellaFont(Irsor, 1, bold);
                        ecop.CellaHatter(Irsor, 1, Color.LightBlue);
                        ecop.CellaIr(Irsor, 2, "Megnevezés");
                        ecop.CellaFont(Irsor, 2, bold);
                        ecop.CellaHatter(Irsor, 2, Color.LightBlue);
                        ecop.CellaIr(Irsor, 3, "Alk.mód");
                        ecop.CellaFont(Irsor, 3, bold);
                        ecop.CellaHatter(Irsor, 3, Color.LightBlue);
                        ecop.CellaIr(Irsor, 4, "Képlet");
                        ecop.CellaFont(Irsor, 4, bold);
                        ecop.CellaHatter(Irsor, 4, Color.LightBlue);
                        // Irsor still points at the header row here. A change of Jogcim increments
                        // before writing: for the first record that moves off the header, and at
                        // each later change it leaves one empty row. Example: J1, J1, J2 land on
                        // rows 3, 4 and 6, with row 5 empty.
                        string akt = string.Empty;
                        foreach (EllenorzoAdat3 ap in listaadatok)
                        {
                            if (ap.Jogcim != akt)
                            {
                                Irsor++;
                                akt = ap.Jogcim;
                            }
                            ecop.CellaIr(Irsor, 1, ap.Jogcim);
                            ecop.CellaFont(Irsor, 1, rnormal);
                            ecop.CellaIr(Irsor, 2, ap.Megnevezes);
                            ecop.CellaFont(Irsor, 2, rnormal);
                            ecop.CellaIr(Irsor, 3, ap.AlkKar);
                            ecop.CellaFont(Irsor, 3, rnormal);
                            ecop.CellaIr(Irsor, 4, ap.Keplet);
                            ecop.CellaFont(Irsor, 4, rnormal);
                            ecop.CellaWrap(Irsor, 4);
                            Irsor++;
                        }
                        ecop.AutoFitColum(1);
                        ecop.AutoFitColum(2);
                        ecop.AutoFitColum(3);
                        ecop.AutoFitColum(4);
                        break;
                    case 1:
                        ecop.CellaOsszevon(Irsor, Irsor, 1, 3);
                        ecop.CellaIr(Irsor, 1, KeresettKif + " előfordulása a jogcím láthatóságban");
                        ecop.CellaFont(Irsor, 1, bold);
                        Irsor++;
                        ecop.CellaIr(Irsor, 1, "Jogcímkód");
                        ecop.CellaFont(Irsor, 1, bold);
                        ecop.CellaHatter(Irsor, 1, Color.LightBlue);
                        ecop.CellaIr(Irsor, 2, "Megnevezés");
                        ecop.CellaFont(Irsor, 2, bold);
                        ecop.CellaHatter(Irsor, 2, Color.LightBlue);
                        ecop.CellaIr(Irsor, 3, "Láthatóság képlet");
                        ecop.CellaFont(Irsor, 3, bold);
                        ecop.CellaHatter(Irsor, 3, Color.LightBlue);
                        // There is no grouping in this branch. The explicit increment moves below
                        // the header, and every record takes the next row.
                        Irsor++;
                        foreach (EllenorzoAdat3 ap in listaadatok)
                        {
                            ecop.CellaIr(Irsor, 1, ap.Jogcim);
                            ecop.CellaFont(Irsor, 1, rnormal);
                            ecop.CellaIr(Irsor, 2, ap.Megnevezes);
                            ecop.CellaFont(Irsor, 2, rnormal);
                            ecop.CellaIr(Irsor, 3, ap.Keplet);
                            ecop.CellaFont(Irsor, 3, rnormal);
                            ecop.CellaWrap(Irsor, 3);
                            Irsor++;
                        }
                        ecop.AutoFitColum(1);
                        ecop.AutoFitColum(2);
                        ecop.AutoFitColum(3);
                        break;
                    case 2:
                        ecop.CellaOsszevon(Irsor, Irsor, 1, 5);
                        ecop.CellaIr(Irsor, 1, KeresettKif + " előfordulása a csoportokban");
                        ecop.CellaFont(Irsor, 1, bold);
                        Irsor++;
                        ecop.CellaIr(Irsor, 1, "Csoport kód");
                        ecop.CellaFont(Irsor, 1, bold);
                        ecop.CellaHatter(Irsor, 1, Color.LightBlue);
                        ecop.CellaIr(Irsor, 2, "Megnevezés");
                        ecop.CellaFont(Irsor, 2, bold);
                        ecop.CellaHatter(Irsor, 2, Color.LightBlue);
                        ecop.CellaIr(Irsor, 3, "Alk.mód");
                        ecop.CellaFont(Irsor, 3, bold);
                        ecop.CellaHatter(Irsor, 3, Color.LightBlue);
                        ecop.CellaIr(Irsor, 4, "Jogcímkód");
                        ecop.CellaFont(Irsor, 4, bold);
                        ecop.CellaHatter(Irsor, 4, Color.LightBlue);
                        ecop.CellaIr(Irsor, 5, "Növeli/Csökkenti");
                        ecop.CellaFont(Irsor, 5, bold);
                        ecop.CellaHatter(Irsor, 5, Color.LightBlue);
                        // Grouped by Csopkod in the same way as branch 0, so each change of group
                        // code leaves one empty row.
                        string csakt = string.Empty;
                        foreach (EllenorzoAdat3 ap in listaadatok)
                        {
                            if (ap.Csopkod != csakt)
                            {
                                Irsor++;
                                csakt = ap.Csopkod;
                            }
                            ecop.CellaIr(Irsor, 1, ap.Csopkod);
                            ecop.CellaFont(Irsor, 1, rnormal);
                            ecop.CellaIr(Irsor, 2, ap.Csopnev);
                            ecop.CellaFont(Irsor, 2, rnormal);
                            ecop.CellaIr(Irsor, 3, ap.AlkKar);
                            ecop.CellaFont(Irsor, 3, rnormal);
                            ecop.CellaIr(Irsor, 4, ap.Jogcim);
                            ecop.CellaFont(Irsor, 4, rnormal);
                            ecop.CellaIr(Irsor, 5, ap.NoCsokk);
                            ecop.CellaFont(Irsor, 5, rnormal);
                            Irsor++;
                        }
                        ecop.AutoFitColum(1);
                        ecop.AutoFitColum(2);
                        ecop.AutoFitColum(3);
                        ecop.AutoFitColum(4);
                        ecop.AutoFitColum(5);
                        break;
                    case 3:
                        ecop.CellaOsszevon(Irsor, Irsor, 1, 5);
                        ecop.CellaIr(Irsor, 1, KeresettKif + " előfordulása a paraméterezett listákban");
                        ecop.CellaFont(Irsor, 1, bold);
                        Irsor++;
                        ecop.CellaIr(Irsor, 1, "Lista neve");
                        ecop.CellaFont(Irsor, 1, bold);
                        ecop.CellaHatter(Irsor, 1, Color.LightBlue);
                        ecop.CellaIr(Irsor, 2, "Range név");
                        ecop.CellaFont(Irsor, 2, bold);
                        ecop.CellaHatter(Irsor, 2, Color.LightBlue);
                        ecop.CellaIr(Irsor, 3, "Range sor");
                        ecop.CellaFont(Irsor, 3, bold);
                        ecop.CellaHatter(Irsor, 3, Color.LightBlue);
                        ecop.CellaIr(Irsor, 4, "Range oszlop");
                        ecop.CellaFont(Irsor, 4, bold);
                        ecop.CellaHatter(Irsor, 4, Color.LightBlue);
                        ecop.CellaIr(Irsor, 5, "Képlet");
                        ecop.CellaFont(Irsor, 5, bold);
                        ecop.CellaHatter(Irsor, 5, Color.LightBlue);
                        // There is no grouping here. After the explicit increment, each record
                        // takes the next row and shows the Sor and Oszlop fields as written.
                        Irsor++;
                        foreach (EllenorzoAdat3 ap in listaadatok)
                        {
                            ecop.CellaIr(Irsor, 1, ap.ListaNev);
                            ecop.CellaFont(Irsor, 1, rnormal);
                            ecop.CellaIr(Irsor, 2, ap.RangeNev);
                            ecop.CellaFont(Irsor, 2, rnormal);
                            ecop.CellaIr(Irsor, 3, ap.Sor);
                            ecop.CellaFont(Irsor, 3, rnormal);
                            ecop.CellaIr(Irsor, 4, ap.Oszlop);
                            ecop.CellaFont(Irsor, 4, rnormal);
                            ecop.CellaIr(Irsor, 5, ap.Keplet);
                            ecop.CellaFont(Irsor, 5, rnormal);
                            ecop.CellaWrap(Irsor, 5);
                            Irsor++;
                        }
                        ecop.AutoFitColum(1);
                        ecop.AutoFitColum(2);
                        ecop.AutoFitColum(3);
                        ecop.AutoFitColum(4);
                        ecop.AutoFitColum(5);
                        break;
                    case 4:
                        ecop.CellaOsszevon(Irsor, Irsor, 1, 7);
                        ecop.CellaIr(Irsor, 1, KeresettKif + " előfordulása az ANYK paraméterezésben");
                        ecop.CellaFont(Irsor, 1, bold);
                        Irsor++;
                        ecop.CellaIr(Irsor, 1, "Nyomtatvány neve");
                        ecop.CellaFont(Irsor, 1, bold);
                        ecop.CellaHatter(Irsor, 1, Color.LightBlue);
                        ecop.CellaIr(Irsor, 2, "Lap");
                        ecop.CellaFont(Irsor, 2, bold);
                        ecop.CellaHatter(Irsor, 2, Color.LightBlue);
                        ecop.CellaIr(Irsor, 3, "Sor");
                        ecop.CellaFont(Irsor, 3, bold);
                        ecop.CellaHatter(Irsor, 3, Color.LightBlue);
                        ecop.CellaIr(Irsor, 4, "Oszlop");
                        ecop.CellaFont(Irsor, 4, bold);
                        ecop.CellaHatter(Irsor, 4, Color.LightBlue);
                        ecop.CellaIr(Irsor, 5, "Kód");
                        ecop.CellaFont(Irsor, 5, bold);
                        ecop.CellaHatter(Irsor, 5, Color.LightBlue);
                        ecop.CellaIr(Irsor, 6, "Képlet");
                        ecop.CellaFont(Irsor, 6, bold);
                        ecop.CellaHatter(Irsor, 6, Color.LightBlue);
                        ecop.CellaIr(Irsor, 7, "Oldal átadás feltétele");
                        ecop.CellaFont(Irsor, 7, bold);
                        ecop.CellaHatter(Irsor, 7, Color.LightBlue);

                        // Grouped by NyomtipAzon in the same way as branch 0. Both Keplet and
                        // OldalatadasFeltetel cells wrap.
                        string nakt = string.Empty;
                        foreach (EllenorzoAdat3 ap in listaadatok)
                        {
                            if (ap.NyomtipAzon != nakt)
                            {
                                Irsor++;
                                nakt = ap.NyomtipAzon;
                            }
                            ecop.CellaIr(Irsor, 1, ap.NyomtipAzon);
                            ecop.CellaFont(Irsor, 1, rnormal);
                            ecop.CellaIr(Irsor, 2, ap.Lap);
                            ecop.CellaFont(Irsor, 2, rnormal);
                            ecop.CellaIr(Irsor, 3, ap.Sor);
                            ecop.CellaFont(Irsor, 3, rnormal);
                            ecop.CellaIr(Irsor, 4, ap.Oszlop);
                            ecop.CellaFont(Irsor, 4, rnormal);
                            ecop.CellaIr(Irsor, 5, ap.Kod);
                            ecop.CellaFont(Irsor, 5, rnormal);
                            ecop.CellaIr(Irsor, 6, ap.Keplet);
                            ecop.CellaFont(Irsor, 6, rnormal);
                            ecop.CellaWrap(Irsor, 6);
                            ecop.CellaIr(Irsor, 7, ap.OldalatadasFeltetel);
                            ecop.CellaFont(Irsor, 7, rnormal);
                            ecop.CellaWrap(Irsor, 7);
                            Irsor++;
                        }
                        ecop.AutoFitColum(1);
                        ecop.AutoFitColum(2);
                        ecop.AutoFitColum(3);
                        ecop.AutoFitColum(4);
                        ecop.AutoFitColum(5);
                        ecop.AutoFitColum(6);
                        ecop.AutoFitColum(7);
                        break;
                    case 5:
                        ecop.CellaOsszevon(Irsor, Irsor, 1, 7);
                        ecop.CellaIr(Irsor, 1, KeresettKif + " előfordulása könyvelés feladás paraméterezésben");
                        ecop.CellaFont(Irsor, 1, bold);
                        Irsor++;
                        ecop.CellaIr(Irsor, 1, "Feladás típus");
                        ecop.CellaFont(Irsor, 1, bold);
                        ecop.CellaHatter(Irsor, 1, Color.LightBlue);
                        ecop.CellaIr(Irsor, 2, "Feladás sor megnevezése");
                        ecop.CellaFont(Irsor, 2, bold);
                        ecop.CellaHatter(Irsor, 2, Color.LightBlue);
                        ecop.CellaIr(Irsor, 3, "Tartozik");
                        ecop.CellaFont(Irsor, 3, bold);
                        ecop.CellaHatter(Irsor, 3, Color.LightBlue);
                        ecop.CellaIr(Irsor, 4, "Követel");
                        ecop.CellaFont(Irsor, 4, bold);
                        ecop.CellaHatter(Irsor, 4, Color.LightBlue);
                        ecop.CellaIr(Irsor, 5, "Képlet");
                        ecop.CellaFont(Irsor, 5, bold);
                        ecop.CellaHatter(Irsor, 5, Color.LightBlue);

                        // Grouped by FeladParamnev in the same way as branch 0. Tartozik and
                        // Kovetel are written without wrapping.
                        string fakt = string.Empty;
                        foreach (EllenorzoAdat3 ap in listaadatok)
                        {
                            if (ap.FeladParamnev != fakt)
                            {
                                Irsor++;
                                fakt = ap.FeladParamnev;
                            }
                            ecop.CellaIr(Irsor, 1, ap.FeladParamnev);
                            ecop.CellaFont(Irsor, 1, rnormal);
                            ecop.CellaIr(Irsor, 2, ap.Megnevezes);
                            ecop.CellaFont(Irsor, 2, rnormal);
                            ecop.CellaIr(Irsor, 3, ap.Tartozik);
                            ecop.CellaFont(Irsor, 3, rnormal);
                            ecop.CellaIr(Irsor, 4, ap.Kovetel);
                            ecop.CellaFont(Irsor, 4, rnormal);
                            ecop.CellaIr(Irsor, 5, ap.Keplet);
                            ecop.CellaFont(Irsor, 5, rnormal);
                            ecop.CellaWrap(Irsor, 5);
                            Irsor++;
                        }
                        ecop.AutoFitColum(1);
                        ecop.AutoFitColum(2);
                        ecop.AutoFitColum(3);
                        ecop.AutoFitColum(4);
                        ecop.AutoFitColum(5);
                        break;
                    case 6:
                        // Three columns and no grouping. Both the Keplet and KerekKeplet cells
                        // wrap.
                        ecop.CellaOsszevon(Irsor, Irsor, 1, 3);
                        ecop.CellaIr(Irsor, 1, KeresettKif + " előfordulása az utalandó adók paraméterezésében");
                        ecop.CellaFont(Irsor, 1, bold);
                        Irsor++;
                        ecop.CellaIr(Irsor, 1, "Megnevezés");
                        ecop.CellaFont(Irsor, 1, bold);
                        ecop.CellaHatter(Irsor, 1, Color.LightBlue);
                        ecop.CellaIr(Irsor, 2, "Képlet");
                        ecop.CellaFont(Irsor, 2, bold);
                        ecop.CellaHatter(Irsor, 2, Color.LightBlue);
                        ecop.CellaIr(Irsor, 3, "Kerekített képlet");
                        ecop.CellaFont(Irsor, 3, bold);
                        ecop.CellaHatter(Irsor, 3, Color.LightBlue);
                        Irsor++;
                        foreach (EllenorzoAdat3 ap in listaadatok)
                        {
                            ecop.CellaIr(Irsor, 1, ap.Megnevezes);
                            ecop.CellaFont(Irsor, 1, rnormal);
                            ecop.CellaIr(Irsor, 2, ap.Keplet);
                            ecop.CellaFont(Irsor, 2, rnormal);
                            ecop.CellaWrap(Irsor, 2);
                            ecop.CellaIr(Irsor, 3, ap.KerekKeplet);
                            ecop.CellaFont(Irsor, 3, rnormal);
                            ecop.CellaWrap(Irsor, 3);
                            Irsor++;
                        }
                        ecop.AutoFitColum(1);
                        ecop.AutoFitColum(2);
                        ecop.AutoFitColum(3);
                        break;
                    case 7:
                        ecop.CellaOsszevon(Irsor, Irsor, 1, 3);
                        ecop.CellaIr(Irsor, 1, KeresettKif + " előfordulása letiltás paraméterezésében");
                        ecop.CellaFont(Irsor, 1, bold);
                        Irsor++;
                        ecop.CellaIr(Irsor, 1, "Megnevezés");
                        ecop.CellaFont(Irsor, 1, bold);
                        ecop.CellaHatter(Irsor, 1, Color.LightBlue);
                        ecop.CellaIr(Irsor, 2, "Képlet");
                        ecop.CellaFont(Irsor, 2, bold);
                        ecop.CellaHatter(Irsor, 2, Color.LightBlue);
                        Irsor++;
                        // Each record adds one row per LetiltKepletek text that contains the
                        // search text, so a record may add zero to five rows. string.Contains is
                        // ordinal and case-sensitive. A null text makes Contains throw, and the
                        // catch turns the whole export into a false return.
                        foreach (EllenorzoAdat3 ap in listaadatok)
                        {
                            LetiltParameter ap1 = ap.LetiltKepletek;
                            if (ap1.LetiltAlapKeplet.Contains(KeresettKif))
                            {
                                ecop.CellaIr(Irsor, 1, "Letiltás alapjának képlete");
                                ecop.CellaFont(Irsor, 1, rnormal);
                                ecop.CellaIr(Irsor, 2, ap1.LetiltAlapKeplet);
                                ecop.CellaFont(Irsor, 2, rnormal);
                                ecop.CellaWrap(Irsor, 2);
                                Irsor++;
                            }
                            if (ap1.LetiltGyerektartasAlapKeplet.Contains(KeresettKif))
                            {
                                ecop.CellaIr(Irsor, 1, "Gyerektartás letiltás alapjának képlete");
                                ecop.CellaFont(Irsor, 1, rnormal);
                                ecop.CellaIr(Irsor, 2, ap1.LetiltGyerektartasAlapKeplet);
                                ecop.CellaFont(Irsor, 2, rnormal);
                                ecop.CellaWrap(Irsor, 2);
                                Irsor++;
                            }
                            if (ap1.MinimumNettoKeplet.Contains(KeresettKif))
                            {
                                ecop.CellaIr(Irsor, 1, "Figyelembe veendő minimum nettó képlete");
                                ecop.CellaFont(Irsor, 1, rnormal);
                                ecop.CellaIr(Irsor, 2, ap1.MinimumNettoKeplet);
                                ecop.CellaFont(Irsor, 2, rnormal);
                                ecop.CellaWrap(Irsor, 2);
                                Irsor++;
                            }
                            if (ap1.LetiltassalCsokkentettNettoKeplet.Contains(KeresettKif))
                            {
                                ecop.CellaIr(Irsor, 1, "Letiltásokkal csökkentett nettó bér képlete");
                                ecop.CellaFont(Irsor, 1, rnormal);
                                ecop.CellaIr(Irsor, 2, ap1.LetiltassalCsokkentettNettoKeplet);
                                ecop.CellaFont(Irsor, 2, rnormal);
                                ecop.CellaWrap(Irsor, 2);
                                Irsor++;
                            }
                            if (ap1.KorlatozasNelkuliJovedelemHatarKeplet.Contains(KeresettKif))
                            {
                                ecop.CellaIr(Irsor, 1, "Korlátozás nélkül végrehajtás alá vonható jövedelem alsó határának képlete");
                                ecop.CellaFont(Irsor, 1, rnormal);
                                ecop.CellaIr(Irsor, 2, ap1.KorlatozasNelkuliJovedelemHatarKeplet);
                                ecop.CellaFont(Irsor, 2, rnormal);
                                ecop.CellaWrap(Irsor, 2);
                                Irsor++;
                            }

                        }
                        ecop.AutoFitColum(1);
                        ecop.AutoFitColum(2);
                        break;
                    // Nothing is written for any other Kod, but the save below still runs.
                    default:
                        break;
                }

                // Runs after whichever branch ran, the default included.
                ecop.SaveasXlsx();
            }
            catch (Exception ex)
            {
                errormess = ex.ToString();
                mindigjo = false;
            }
            return mindigjo;

        }

        // kinyeréshez használt metódus
        static List<string> ExtractStringsNotInHFunction(string input)
        {
            // Collects square-bracketed texts outside H( ... ) calls in two passes. Pass one reads
            // innermost parenthesised groups and keeps their bracketed texts unless the group text
            // occurs inside an H match. Pass two strips parenthesised groups and keeps the
            // bracketed texts left over. Example: "H([A])+([B]*2)+[C]" gives B from pass one,
            // skips A as H content, and gives C from pass two.
            List<string> result = new List<string>();

            // Regex minta a H(...) függvényre
            var hFunctionRegex = new System.Text.RegularExpressions.Regex(@"H\((.*?)\)");

            // Regex minta a kerek zárójelek közötti szövegre
            var roundBracketRegex = new System.Text.RegularExpressions.Regex(@"\(([^()]+)\)");

            // Hagyjuk ki a H() függvény paramétereit
            var hFunctionMatches = hFunctionRegex.Matches(input);

            // Kerek zárójelek közötti szövegek keresése
            var roundBracketMatches = roundBracketRegex.Matches(input);

            // For "H([A])+([B]*2)+[C]", this loop sees two groups: "[A]" and "[B]*2".
            foreach (System.Text.RegularExpressions.Match match in roundBracketMatches)
            {
                string roundBracketString = match.Groups[1].Value;

                // Ellenőrizzük, hogy a kerek zárójelek közötti szöveg nem a H() paramétere-e
                bool isHParameter = false;

                foreach (System.Text.RegularExpressions.Match hMatch in hFunctionMatches)
                {
                    // This is a substring test against each H match's content. Any group text that
                    // also occurs inside some H(...) match is treated as an H parameter and
                    // contributes nothing.
                    if (hMatch.Groups[1].Value.Contains(roundBracketString))
                    {
                        isHParameter = true;
                        break;
                    }
                }

                // Ha a kerek zárójelek közötti szöveg nem a H() paramétere, akkor keressük a szögletes zárójelek közt lévő részeket
                if (!isHParameter)
                {
                    // The pattern matches square-bracketed text, and the lazy .*? ends each match
                    // at the first closing square bracket. Example: "[B]*[D]" gives B and D.
                    var angleBracketRegex = new System.Text.RegularExpressions.Regex(@"\[(.*?)\]");
                    var angleBracketMatches = angleBracketRegex.Matches(roundBracketString);

                    foreach (System.Text.RegularExpressions.Match angleBracketMatch in angleBracketMatches)
                    {
                        string angleBracketString = angleBracketMatch.Groups[1].Value;
                        result.Add(angleBracketString);
                    }
                }
            }

            // Kerek zárójeleken kívül álló szögletes zárójeles kódok
            var anyRoundBracketRegex = new System.Text.RegularExpressions.Regex(@"\([^()]*\)");
            string outside = input;
            // Each Replace removes the currently innermost groups and shortens the text, so the
            // loop ends once no balanced pair remains. Example: "(([X]))" becomes "( )" and then a
            // single space. An unmatched parenthesis simply stays in the text.
            while (anyRoundBracketRegex.IsMatch(outside))
            {
                outside = anyRoundBracketRegex.Replace(outside, " ");
            }
            var outsideSquareRegex = new System.Text.RegularExpressions.Regex(@"\[(.*?)\]");
            // The results of both passes are appended in order of discovery and duplicates are
            // kept. The callers apply Distinct only when they build their lists of codes to check.
            foreach (System.Text.RegularExpressions.Match outsideMatch in outsideSquareRegex.Matches(outside))
            {
                result.Add(outsideMatch.Groups[1].Value);
            }

            return result;
        }

        static List<string> ExtractNestedAngleBracketStrings(string input)
        {
            // Returns the content of each <...> pair with no angle bracket inside, keeping only
            // content that is not blank and at most 10 characters long. Example: "<G1>+<
            // >+<ABCDEFGHIJK>" yields only G1; the second is whitespace and the third is 11
            // characters. Any < followed later by > with no angle bracket between is read as a
            // pair.
            List<string> result = new List<string>();
            
            var angleBracketRegex = new System.Text.RegularExpressions.Regex(@"<([^<>]*)>");
            var angleBracketMatches = angleBracketRegex.Matches(input);

            foreach (System.Text.RegularExpressions.Match match in angleBracketMatches)
            {
                string content = match.Groups[1].Value;

                if (!string.IsNullOrWhiteSpace(content) && content.Length <= 10)
                {
                    result.Add(content);
                }
            }

            return result;
        }

        static List<string> ExtractStringsInHFunction(string input)
        {
            // For each H( ... ) match, up to the first closing parenthesis, collects every
            // square-bracketed text in its content, duplicates included. Example: "H([A]+[B])*[C]"
            // gives A and B. C lies outside and is found by ExtractStringsNotInHFunction instead.
            List<string> result = new List<string>();

            var hFunctionRegex = new System.Text.RegularExpressions.Regex(@"H\((.*?)\)");
            var hFunctionMatches = hFunctionRegex.Matches(input);

            foreach (System.Text.RegularExpressions.Match match in hFunctionMatches)
            {
                string hFunctionContent = match.Groups[1].Value;

                var squareBracketsRegex = new System.Text.RegularExpressions.Regex(@"\[(.*?)\]");
                var squareBracketMatches = squareBracketsRegex.Matches(hFunctionContent);

                foreach (System.Text.RegularExpressions.Match squareBracketMatch in squareBracketMatches)
                {
                    string squareBracketString = squareBracketMatch.Groups[1].Value;
                    result.Add(squareBracketString);
                }
            }

            return result;
        }


        /// <summary>
        /// Kod 9 variant of the check, run with an empty search text. Each row gets three code
        /// lists from Keplet and, when non-blank, also from OldalatadasFeltetel: bracketed codes
        /// outside H, bracketed codes inside H, and angle-bracket codes. Rows holding at least one
        /// non-existent code of any kind go into the report.
        /// </summary>
        private void HianyzoAnykButton_Click(object sender, RoutedEventArgs e)
        { 
            // The wait cursor covers the query, the parsing and the existence checks. It is
            // cleared before each message box and before the save dialog.
            Mouse.OverrideCursor = Cursors.Wait;

            List<EllenorzoAdat3> listaadatok = dbclient.GetEllenorzoListaAdat3(m_Ev, string.Empty, 9);
            if (listaadatok.Count == 0)
            {
                Mouse.OverrideCursor = null;
                MessageBox.Show("Nincs a feltételeknek megfelelő adat", "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            // Képletekben nem létező jogcímek keresése
            foreach (var adat in listaadatok)
            {
                // These three assignments replace whatever lists the record held. The
                // OldalatadasFeltetel codes must therefore be appended after them, or they would
                // be overwritten.
                adat.Jogcimek = ExtractStringsNotInHFunction(adat.Keplet);
                adat.HozottJogcimek = ExtractStringsInHFunction(adat.Keplet);
                adat.Csoportok = ExtractNestedAngleBracketStrings(adat.Keplet);
                if (!string.IsNullOrWhiteSpace(adat.OldalatadasFeltetel))
                {
                    List<string> jog2 = ExtractStringsNotInHFunction(adat.OldalatadasFeltetel);
                    foreach (string s in jog2)
                    {
                        adat.Jogcimek.Add(s);
                    }
                    List<string> joghozott2 = ExtractStringsInHFunction(adat.OldalatadasFeltetel);
                    foreach (string s in joghozott2)
                    {
                        adat.HozottJogcimek.Add(s);
                    }
                    List<string> csop2 = ExtractNestedAngleBracketStrings(adat.OldalatadasFeltetel);
                    foreach (string s in csop2)
                    {
                        adat.Csoportok.Add(s);
                    }
                }
            }

            // Distinct before the checks means one dbclient call per distinct code. A code used in
            // 30 rows costs one JogcimKodExists call.
            List<string> jogcimek = listaadatok.SelectMany(adat => adat.Jogcimek).Distinct().ToList();
            List<string> nemletezok = new List<string>();

            foreach (string jogcim in jogcimek)
            {
                if (!dbclient.JogcimKodExists(m_Ev, jogcim))
                {
                    nemletezok.Add(jogcim);
                }
            }
            // Intersect keeps a row when it shares at least one code with nemletezok. Distinct
            // then drops repeated equal rows and keeps the first-occurrence order.
            var ttjog = listaadatok.Where(adat => adat.Jogcimek.Intersect(nemletezok).Any()).Distinct().ToList();
            
            List<string> hozottjogcimek = listaadatok.SelectMany(adat => adat.HozottJogcimek).Distinct().ToList();
            List<string> nemletezohozottak = new List<string>();

            foreach (string jogcim in hozottjogcimek)
            {
                // H codes are checked with HozjogKodExists rather than JogcimKodExists. The same
                // text can therefore count as existing in one list and not in the other.
                if (!dbclient.HozjogKodExists(m_Ev, jogcim))
                {
                    nemletezohozottak.Add(jogcim);
                }
            }
            var tthozott = listaadatok.Where(adat => adat.HozottJogcimek.Intersect(nemletezohozottak).Any()).Distinct().ToList();
            
            List<string> jcsoportok = listaadatok.SelectMany(adat => adat.Csoportok).Distinct().ToList();
            List<string> nemletezocsoportok = new List<string>();

            foreach (string jogcim in jcsoportok)
            {
                // Angle-bracket codes are checked with CsoportKodExists.
                if (!dbclient.CsoportKodExists(m_Ev, jogcim))
                {
                    nemletezocsoportok.Add(jogcim);
                }
            }
            var ttscsop = listaadatok.Where(adat => adat.Csoportok.Intersect(nemletezocsoportok).Any()).Distinct().ToList();

            // Kombinált lista képzése
            var kombinalt = ttjog.Union(tthozott).Union(ttscsop).Distinct().ToList();


            // Union keeps first-seen order: rows with non-existent plain codes first, then those
            // with non-existent H codes, then those with non-existent angle codes. All three lists
            // take their objects from listaadatok, so a row found by more than one check appears
            // once.
            Mouse.OverrideCursor = null;

            if (kombinalt.Count==0)
            {
                MessageBox.Show("Nincs olyan Anyk nyomtatvány, amiben olyan jogcímek szerepelnek, amik nem szerepelnek a jogcím táblában", "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            // The default name appends whatever strproc.CegNevToXmlNev makes of KeresettKif. This
            // handler does not require that text to be filled in.
            string tabnev = m_KeresesHelyek1.Where(k => k.Kod == 9).Select(k => k.Nev).FirstOrDefault();
            tabnev = tabnev + "_" + strproc.CegNevToXmlNev(KeresettKif);

            string filename = prgvar.ListaDirCeg + tabnev + ".xlsx";

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.InitialDirectory = prgvar.ListaDirCeg;
            dlg.Title = "Adja meg a létrehozandó fájl nevét";
            dlg.FileName = filename;
            dlg.Filter = "XLSX Fájlok (*.xlsx)|*.xlsx;";

            if (dlg.ShowDialog() == true)
            {
                filename = dlg.FileName;
                string errormess = string.Empty;
                // All three non-existent lists go to the writer, which intersects each row's own
                // codes with them to fill that row's cells.
                if (!JogcimHianyAnykIr(filename, kombinalt, nemletezok,nemletezohozottak,nemletezocsoportok, ref errormess))
                {
                    MessageBox.Show("Hiba történt az export fájl létrehozása közben:" + Environment.NewLine + errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }
                Process.Start(filename);
            }
        }

        /// <summary>
        /// Kod 8 variant. Besides Keplet, a non-blank RangeParam is parsed by
        /// dbclient.KexsorParameterXmlbol. Its FeltetelKeplet is stored on the row for the report,
        /// but only its codes outside H are added, not its H codes or angle codes. The result lists
        /// are ordered by RangeId.
        /// </summary>
        private void HianyzoListaButton_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            List<EllenorzoAdat3> listaadatok = dbclient.GetEllenorzoListaAdat3(m_Ev, string.Empty, 8);
            if (listaadatok.Count == 0)
            {
                Mouse.OverrideCursor = null;
                MessageBox.Show("Nincs a feltételeknek megfelelő adat", "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            // Képletekben nem létező jogcímek keresése
            foreach (var adat in listaadatok)
            {
                adat.Jogcimek = ExtractStringsNotInHFunction(adat.Keplet);
                adat.HozottJogcimek = ExtractStringsInHFunction(adat.Keplet);
                adat.Csoportok = ExtractNestedAngleBracketStrings(adat.Keplet);
                if (!string.IsNullOrWhiteSpace(adat.RangeParam))
                {
                    KexsorParameter kep1 = dbclient.KexsorParameterXmlbol(adat.RangeParam);
                    // FeltetelKeplet is stored even when blank, so the report's column 6 shows
                    // exactly what the parsed range held.
                    adat.FeltetelKeplet = kep1.FeltetelKeplet;
                    if (!string.IsNullOrWhiteSpace(kep1.FeltetelKeplet))
                    {
                        List<string> jog1 = ExtractStringsNotInHFunction(kep1.FeltetelKeplet);
                        foreach (string s in jog1)
                        {
                            adat.Jogcimek.Add(s);
                        }
                    }
                }
            }

            List<string> jogcimek = listaadatok.SelectMany(adat => adat.Jogcimek).Distinct().ToList();
            List<string> nemletezok = new List<string>();

            foreach (string jogcim in jogcimek)
            {
                if (!dbclient.JogcimKodExists(m_Ev, jogcim))
                {
                    nemletezok.Add(jogcim);
                }
            }
            // OrderBy before Distinct keeps RangeId order, because Distinct in LINQ to Objects
            // yields elements in first-occurrence order. OrderBy is stable, so rows with equal
            // RangeId keep their query order.
            var ttjog = listaadatok.Where(adat => adat.Jogcimek.Intersect(nemletezok).Any()).OrderBy(adat => adat.RangeId).Distinct().ToList();

            List<string> hozottjogcimek = listaadatok.SelectMany(adat => adat.HozottJogcimek).Distinct().ToList();
            List<string> nemletezohozottak = new List<string>();

            foreach (string jogcim in hozottjogcimek)
            {
                if (!dbclient.HozjogKodExists(m_Ev, jogcim))
                {
                    nemletezohozottak.Add(jogcim);
                }
            }
            var tthozott = listaadatok.Where(adat => adat.HozottJogcimek.Intersect(nemletezohozottak).Any()).OrderBy(adat => adat.RangeId).Distinct().ToList();

            List<string> jcsoportok = listaadatok.SelectMany(adat => adat.Csoportok).Distinct().ToList();
            List<string> nemletezocsoportok = new List<string>();

            foreach (string jogcim in jcsoportok)
            {
                if (!dbclient.CsoportKodExists(m_Ev, jogcim))
                {
                    nemletezocsoportok.Add(jogcim);
                }
            }
            var ttscsop = listaadatok.Where(adat => adat.Csoportok.Intersect(nemletezocsoportok).Any()).OrderBy(adat => adat.RangeId).Distinct().ToList();

            // Kombinált lista képzése
            var kombinalt = ttjog.Union(tthozott).Union(ttscsop).OrderBy(a => a.RangeId).Distinct().ToList();


            // The combined list is sorted by RangeId again because Union appends the three partial
            // lists one after another. Example: RangeId 5 from the first list and 2 from the third
            // would otherwise stay in that order.
            Mouse.OverrideCursor = null;

            if (kombinalt.Count == 0)
            {
                MessageBox.Show("Nincs olyan lista, amiben olyan jogcímek szerepelnek, amik nem szerepelnek a jogcím táblában", "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            string tabnev = m_KeresesHelyek1.Where(k => k.Kod == 8).Select(k => k.Nev).FirstOrDefault();
            tabnev = tabnev + "_" + strproc.CegNevToXmlNev(KeresettKif);

            string filename = prgvar.ListaDirCeg + tabnev + ".xlsx";

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.InitialDirectory = prgvar.ListaDirCeg;
            dlg.Title = "Adja meg a létrehozandó fájl nevét";
            dlg.FileName = filename;
            dlg.Filter = "XLSX Fájlok (*.xlsx)|*.xlsx;";

            if (dlg.ShowDialog() == true)
            {
                filename = dlg.FileName;
                string errormess = string.Empty;
                if (!JogcimHianyListaIr(filename, kombinalt, nemletezok, nemletezohozottak, nemletezocsoportok, ref errormess))
                {
                    MessageBox.Show("Hiba történt az export fájl létrehozása közben:" + Environment.NewLine + errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }
                Process.Start(filename);
            }
        }

        /// <summary>
        /// Nine columns, one row per flagged list row. The location fields, Keplet and
        /// FeltetelKeplet come first, then three cells with this row's codes that appear in each
        /// non-existent list, sorted, made distinct and joined by comma and space. Example:
        /// Jogcimek holding B, A and B, checked against a list with A, B and C, gives "A, B".
        /// </summary>
        private bool JogcimHianyListaIr(string FileNev, List<EllenorzoAdat3> listaadatok, List<string> hianyzojogcimek, List<string> hianyzohozottak, List<string> hianyzocsoportok, ref string errormess)
        {
            bool mindigjo = true;
            try
            {
                BerCsvcreate ecop = new BerCsvcreate("", prgvar.XlsPass);
                ecop.FileName = FileNev;

                var rnormal = new MyExcelCella();
                var bold = new MyExcelCella();
                bold.FontBold = true;
                int Irsor = 1;

                ecop.CellaOsszevon(Irsor, Irsor, 1, 5);
                ecop.CellaIr(Irsor, 1, "Nem létező jogcímeket tartalmazó lista paraméter sorok");
                ecop.CellaFont(Irsor, 1, bold);
                Irsor++;
                ecop.CellaIr(Irsor, 1, "Lista neve");
                ecop.CellaFont(Irsor, 1, bold);
                ecop.CellaHatter(Irsor, 1, Color.LightBlue);
                ecop.CellaIr(Irsor, 2, "Range név");
                ecop.CellaFont(Irsor, 2, bold);
                ecop.CellaHatter(Irsor, 2, Color.LightBlue);
                ecop.CellaIr(Irsor, 3, "Range sor");
                ecop.CellaFont(Irsor, 3, bold);
                ecop.CellaHatter(Irsor, 3, Color.LightBlue);
                ecop.CellaIr(Irsor, 4, "Range oszlop");
                ecop.CellaFont(Irsor, 4, bold);
                ecop.CellaHatter(Irsor, 4, Color.LightBlue);
                ecop.CellaIr(Irsor, 5, "Képlet");
                ecop.CellaFont(Irsor, 5, bold);
                ecop.CellaHatter(Irsor, 5, Color.LightBlue);
                ecop.CellaIr(Irsor, 6, "Feltétel képlet");
                ecop.CellaFont(Irsor, 6, bold);
                ecop.CellaHatter(Irsor, 6, Color.LightBlue);
                ecop.CellaIr(Irsor, 7, "Nem létező jogcímek");
                ecop.CellaFont(Irsor, 7, bold);
                ecop.CellaHatter(Irsor, 7, Color.LightBlue);
                ecop.CellaIr(Irsor, 8, "Nem létező csoportok");
                ecop.CellaFont(Irsor, 8, bold);
                ecop.CellaHatter(Irsor, 8, Color.LightBlue);
                ecop.CellaIr(Irsor, 9, "Nem létező hozott jogcímek");
                ecop.CellaFont(Irsor, 9, bold);
                ecop.CellaHatter(Irsor, 9, Color.LightBlue);

                Irsor++;
                foreach (EllenorzoAdat3 ap in listaadatok)
                {
                    ecop.CellaIr(Irsor, 1, ap.ListaNev);
                    ecop.CellaFont(Irsor, 1, rnormal);
                    ecop.CellaIr(Irsor, 2, ap.RangeNev);
                    ecop.CellaFont(Irsor, 2, rnormal);
                    ecop.CellaIr(Irsor, 3, ap.Sor);
                    ecop.CellaFont(Irsor, 3, rnormal);
                    ecop.CellaIr(Irsor, 4, ap.Oszlop);
                    ecop.CellaFont(Irsor, 4, rnormal);
                    ecop.CellaIr(Irsor, 5, ap.Keplet);
                    ecop.CellaFont(Irsor, 5, rnormal);
                    ecop.CellaWrap(Irsor, 5);
                    ecop.CellaIr(Irsor, 6, ap.FeltetelKeplet);
                    ecop.CellaFont(Irsor, 6, rnormal);
                    ecop.CellaWrap(Irsor, 6);
                    // Filtering by the global list makes each cell show only this row's own
                    // non-existent codes. A row flagged only for a group code shows empty cells in
                    // columns 7 and 9.
                    List<string> ttjog = ap.Jogcimek.Where(a => hianyzojogcimek.Contains(a)).OrderBy(a=>a).Distinct().ToList();
                    string tt = string.Join(", ", ttjog);
                    ecop.CellaIr(Irsor, 7, tt);
                    ecop.CellaFont(Irsor, 7, rnormal);
                    ecop.CellaWrap(Irsor, 7);
                    List<string> ttscsop = ap.Csoportok.Where(a => hianyzocsoportok.Contains(a)).OrderBy(a=>a).Distinct().ToList();
                    tt = string.Join(", ", ttscsop);
                    ecop.CellaIr(Irsor, 8, tt);
                    ecop.CellaFont(Irsor, 8, rnormal);
                    ecop.CellaWrap(Irsor, 8);
                    List<string> tthozott = ap.HozottJogcimek.Where(a => hianyzohozottak.Contains(a)).OrderBy(a=>a).Distinct().ToList();
                    tt = string.Join(", ", tthozott);
                    ecop.CellaIr(Irsor, 9, tt);
                    ecop.CellaFont(Irsor, 9, rnormal);
                    ecop.CellaWrap(Irsor, 9);

                    Irsor++;
                }

                ecop.AutoFitColum(1);
                ecop.AutoFitColum(2);
                ecop.AutoFitColum(3);
                ecop.AutoFitColum(4);
                ecop.AutoFitColum(5);
                ecop.AutoFitColum(6);
                ecop.AutoFitColum(7);
                ecop.AutoFitColum(8);
                ecop.AutoFitColum(9);

                ecop.SaveasXlsx();
            }
            catch (Exception ex)
            {
                errormess = ex.ToString();
                mindigjo = false;
            }
            return mindigjo;
        }

        /// <summary>
        /// Same scheme as JogcimHianyListaIr, using the form-location columns of branch 4 in
        /// KeresettListaIr, with OldalatadasFeltetel in column 7 and the three non-existent-code
        /// cells in columns 8 to 10.
        /// </summary>
        private bool JogcimHianyAnykIr(string FileNev, List<EllenorzoAdat3> listaadatok, List<string> hianyzojogcimek,List<string> hianyzohozottak,List<string> hianyzocsoportok, ref string errormess)
        {
            bool mindigjo = true;
            try
            {
                BerCsvcreate ecop = new BerCsvcreate("", prgvar.XlsPass);
                ecop.FileName = FileNev;

                var rnormal = new MyExcelCella();
                var bold = new MyExcelCella();
                bold.FontBold = true;
                int Irsor = 1;

                ecop.CellaOsszevon(Irsor, Irsor, 1, 5);
                ecop.CellaIr(Irsor, 1, "Nem létező jogcímeket, csoportokat tartalmazó ANYK paraméter sorok");
                ecop.CellaFont(Irsor, 1, bold);
                Irsor++;
                ecop.CellaIr(Irsor, 1, "Nyomtatvány neve");
                ecop.CellaFont(Irsor, 1, bold);
                ecop.CellaHatter(Irsor, 1, Color.LightBlue);
                ecop.CellaIr(Irsor, 2, "Lap");
                ecop.CellaFont(Irsor, 2, bold);
                ecop.CellaHatter(Irsor, 2, Color.LightBlue);
                ecop.CellaIr(Irsor, 3, "Sor");
                ecop.CellaFont(Irsor, 3, bold);
                ecop.CellaHatter(Irsor, 3, Color.LightBlue);
                ecop.CellaIr(Irsor, 4, "Oszlop");
                ecop.CellaFont(Irsor, 4, bold);
                ecop.CellaHatter(Irsor, 4, Color.LightBlue);
                ecop.CellaIr(Irsor, 5, "Kód");
                ecop.CellaFont(Irsor, 5, bold);
                ecop.CellaHatter(Irsor, 5, Color.LightBlue);
                ecop.CellaIr(Irsor, 6, "Képlet");
                ecop.CellaFont(Irsor, 6, bold);
                ecop.CellaHatter(Irsor, 6, Color.LightBlue);
                ecop.CellaIr(Irsor, 7, "Oldal átadás feltétele");
                ecop.CellaFont(Irsor, 7, bold);
                ecop.CellaHatter(Irsor, 7, Color.LightBlue);
                ecop.CellaIr(Irsor, 8, "Nem létező jogcímek");
                ecop.CellaFont(Irsor, 8, bold);
                ecop.CellaHatter(Irsor, 8, Color.LightBlue);
                ecop.CellaIr(Irsor, 9, "Nem létező csoportok");
                ecop.CellaFont(Irsor, 9, bold);
                ecop.CellaHatter(Irsor, 9, Color.LightBlue);
                ecop.CellaIr(Irsor, 10, "Nem létező hozott jogcímek");
                ecop.CellaFont(Irsor, 10, bold);
                ecop.CellaHatter(Irsor, 10, Color.LightBlue);

                Irsor++;
                foreach (EllenorzoAdat3 ap in listaadatok)
                {
                    ecop.CellaIr(Irsor, 1, ap.NyomtipAzon);
                    ecop.CellaFont(Irsor, 1, rnormal);
                    ecop.CellaIr(Irsor, 2, ap.Lap);
                    ecop.CellaFont(Irsor, 2, rnormal);
                    ecop.CellaIr(Irsor, 3, ap.Sor);
                    ecop.CellaFont(Irsor, 3, rnormal);
                    ecop.CellaIr(Irsor, 4, ap.Oszlop);
                    ecop.CellaFont(Irsor, 4, rnormal);
                    ecop.CellaIr(Irsor, 5, ap.Kod);
                    ecop.CellaFont(Irsor, 5, rnormal);
                    ecop.CellaIr(Irsor, 6, ap.Keplet);
                    ecop.CellaFont(Irsor, 6, rnormal);
                    ecop.CellaWrap(Irsor, 6);
                    ecop.CellaIr(Irsor, 7, ap.OldalatadasFeltetel);
                    ecop.CellaFont(Irsor, 7, rnormal);
                    ecop.CellaWrap(Irsor, 7);
                    // Codes from Keplet and OldalatadasFeltetel share one list per kind, so a cell
                    // cannot tell which text a code came from.
                    List<string> ttjog = ap.Jogcimek.Where(a => hianyzojogcimek.Contains(a)).OrderBy(a => a).Distinct().ToList();
                    string tt = string.Join(", ", ttjog);
                    ecop.CellaIr(Irsor, 8, tt);
                    ecop.CellaFont(Irsor, 8, rnormal);
                    ecop.CellaWrap(Irsor, 8);
                    List<string> ttscsop = ap.Csoportok.Where(a => hianyzocsoportok.Contains(a)).OrderBy(a=>a).Distinct().ToList();
                    tt = string.Join(", ", ttscsop);
                    ecop.CellaIr(Irsor, 9, tt);
                    ecop.CellaFont(Irsor, 9, rnormal);
                    ecop.CellaWrap(Irsor, 9);
                    List<string> tthozott = ap.HozottJogcimek.Where(a => hianyzohozottak.Contains(a)).OrderBy(a=>a).Distinct().ToList();
                    tt = string.Join(", ", tthozott);
                    ecop.CellaIr(Irsor, 10, tt);
                    ecop.CellaFont(Irsor, 10, rnormal);
                    ecop.CellaWrap(Irsor, 10);

                    Irsor++;
                }

                ecop.AutoFitColum(1);
                ecop.AutoFitColum(2);
                ecop.AutoFitColum(3);
                ecop.AutoFitColum(4);
                ecop.AutoFitColum(5);
                ecop.AutoFitColum(6);
                ecop.AutoFitColum(7);
                ecop.AutoFitColum(8);
                ecop.AutoFitColum(9);
                ecop.AutoFitColum(10);

                ecop.SaveasXlsx();
            }
            catch (Exception ex)
            {
                errormess = ex.ToString();
                mindigjo = false;
            }
            return mindigjo;
        }

        /// <summary>
        /// Used by HianyzoParameterButton_Click. Columns hold code, name, AlkKar, Keplet and
        /// Lathato, then the row's non-existent plain, group and H codes in columns 6 to 8.
        /// </summary>
        private bool JogcimHianyParameterIr(string FileNev, List<EllenorzoAdat3> listaadatok, List<string> hianyzojogcimek, List<string> hianyzohozottak, List<string> hianyzocsoportok, ref string errormess)
        {
            bool mindigjo = true;
            try
            {
                BerCsvcreate ecop = new BerCsvcreate("", prgvar.XlsPass);
                ecop.FileName = FileNev;

                var rnormal = new MyExcelCella();
                var bold = new MyExcelCella();
                bold.FontBold = true;
                int Irsor = 1;

                ecop.CellaOsszevon(Irsor, Irsor, 1, 5);
                ecop.CellaIr(Irsor, 1, "Nem létező jogcímeket tartalmazó paraméter sorok");
                ecop.CellaFont(Irsor, 1, bold);
                Irsor++;
                ecop.CellaIr(Irsor, 1, "Jogcimkód");
                ecop.CellaFont(Irsor, 1, bold);
                ecop.CellaHatter(Irsor, 1, Color.LightBlue);
                ecop.CellaIr(Irsor, 2, "Megnevezés");
                ecop.CellaFont(Irsor, 2, bold);
                ecop.CellaHatter(Irsor, 2, Color.LightBlue);
                ecop.CellaIr(Irsor, 3, "Alkalmazás mód");
                ecop.CellaFont(Irsor, 3, bold);
                ecop.CellaHatter(Irsor, 3, Color.LightBlue);
                ecop.CellaIr(Irsor, 4, "Képlet");
                ecop.CellaFont(Irsor, 4, bold);
                ecop.CellaHatter(Irsor, 4, Color.LightBlue);
                ecop.CellaIr(Irsor, 5, "Láthatóság képlet");
                ecop.CellaFont(Irsor, 5, bold);
                ecop.CellaHatter(Irsor, 5, Color.LightBlue);
                ecop.CellaIr(Irsor, 6, "Nem létező jogcímek");
                ecop.CellaFont(Irsor, 6, bold);
                ecop.CellaHatter(Irsor, 6, Color.LightBlue);
                ecop.CellaIr(Irsor, 7, "Nem létező csoportok");
                ecop.CellaFont(Irsor, 7, bold);
                ecop.CellaHatter(Irsor, 7, Color.LightBlue);
                ecop.CellaIr(Irsor, 8, "Nem létező hozott jogcímek");
                ecop.CellaFont(Irsor, 8, bold);
                ecop.CellaHatter(Irsor, 8, Color.LightBlue);

                Irsor++;
                foreach (EllenorzoAdat3 ap in listaadatok)
                {
                    ecop.CellaIr(Irsor, 1, ap.Jogcim);
                    ecop.CellaFont(Irsor, 1, rnormal);
                    ecop.CellaIr(Irsor, 2, ap.Megnevezes);
                    ecop.CellaFont(Irsor, 2, rnormal);
                    ecop.CellaIr(Irsor, 3, ap.AlkKar);
                    ecop.CellaFont(Irsor, 3, rnormal);
                    ecop.CellaIr(Irsor, 4, ap.Keplet);
                    ecop.CellaFont(Irsor, 4, rnormal);
                    // Only the Lathato cell wraps here. Keplet in column 4 is written without a
                    // wrap call.
                    ecop.CellaIr(Irsor, 5, ap.Lathato);
                    ecop.CellaFont(Irsor, 5, rnormal);
                    ecop.CellaWrap(Irsor, 5);
                    List<string> ttjog = ap.Jogcimek.Where(a => hianyzojogcimek.Contains(a)).OrderBy(a => a).Distinct().ToList();
                    string tt = string.Join(", ", ttjog);
                    ecop.CellaIr(Irsor, 6, tt);
                    ecop.CellaFont(Irsor, 6, rnormal);
                    ecop.CellaWrap(Irsor, 6);
                    List<string> ttscsop = ap.Csoportok.Where(a => hianyzocsoportok.Contains(a)).OrderBy(a => a).Distinct().ToList();
                    tt = string.Join(", ", ttscsop);
                    ecop.CellaIr(Irsor, 7, tt);
                    ecop.CellaFont(Irsor, 7, rnormal);
                    ecop.CellaWrap(Irsor, 7);
                    List<string> tthozott = ap.HozottJogcimek.Where(a => hianyzohozottak.Contains(a)).OrderBy(a => a).Distinct().ToList();
                    tt = string.Join(", ", tthozott);
                    ecop.CellaIr(Irsor, 8, tt);
                    ecop.CellaFont(Irsor, 8, rnormal);
                    ecop.CellaWrap(Irsor, 8);

                    Irsor++;
                }

                ecop.AutoFitColum(1);
                ecop.AutoFitColum(2);
                ecop.AutoFitColum(3);
                ecop.AutoFitColum(4);
                ecop.AutoFitColum(5);
                ecop.AutoFitColum(6);
                ecop.AutoFitColum(7);
                ecop.AutoFitColum(8);

                ecop.SaveasXlsx();
            }
            catch (Exception ex)
            {
                errormess = ex.ToString();
                mindigjo = false;
            }
            return mindigjo;
        }

        /// <summary>
        /// Kod 10 variant. Codes come from Keplet and, when non-blank, from Lathato, using all
        /// three extraction kinds. The checks, the RangeId ordering and the Union follow the list
        /// variant above.
        /// </summary>
        private void HianyzoParameterButton_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            List<EllenorzoAdat3> listaadatok = dbclient.GetEllenorzoListaAdat3(m_Ev, string.Empty, 10);
            if (listaadatok.Count == 0)
            {
                Mouse.OverrideCursor = null;
                MessageBox.Show("Nincs a feltételeknek megfelelő adat", "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            // Képletekben nem létező jogcímek keresése
            foreach (var adat in listaadatok)
            {
                adat.Jogcimek = ExtractStringsNotInHFunction(adat.Keplet);
                adat.HozottJogcimek = ExtractStringsInHFunction(adat.Keplet);
                adat.Csoportok = ExtractNestedAngleBracketStrings(adat.Keplet);
                if (!string.IsNullOrWhiteSpace(adat.Lathato))
                {
                    // Lathato codes are appended after the Keplet assignments, so one row's lists
                    // cover both texts.
                    List<string> jog2 = ExtractStringsNotInHFunction(adat.Lathato);
                    foreach (string s in jog2)
                    {
                        adat.Jogcimek.Add(s);
                    }
                    List<string> joghozott2 = ExtractStringsInHFunction(adat.Lathato);
                    foreach (string s in joghozott2)
                    {
                        adat.HozottJogcimek.Add(s);
                    }
                    List<string> csop2 = ExtractNestedAngleBracketStrings(adat.Lathato);
                    foreach (string s in csop2)
                    {
                        adat.Csoportok.Add(s);
                    }
                }
            }

            List<string> jogcimek = listaadatok.SelectMany(adat => adat.Jogcimek).Distinct().ToList();
            List<string> nemletezok = new List<string>();

            foreach (string jogcim in jogcimek)
            {
                if (!dbclient.JogcimKodExists(m_Ev, jogcim))
                {
                    nemletezok.Add(jogcim);
                }
            }
           var ttjog = listaadatok.Where(adat => adat.Jogcimek.Intersect(nemletezok).Any()).OrderBy(adat => adat.RangeId).Distinct().ToList();

            List<string> hozottjogcimek = listaadatok.SelectMany(adat => adat.HozottJogcimek).Distinct().ToList();
            List<string> nemletezohozottak = new List<string>();

            foreach (string jogcim in hozottjogcimek)
            {
                if (!dbclient.HozjogKodExists(m_Ev, jogcim))
                {
                    nemletezohozottak.Add(jogcim);
                }
            }
            var tthozott = listaadatok.Where(adat => adat.HozottJogcimek.Intersect(nemletezohozottak).Any()).OrderBy(adat => adat.RangeId).Distinct().ToList();

            List<string> jcsoportok = listaadatok.SelectMany(adat => adat.Csoportok).Distinct().ToList();
            List<string> nemletezocsoportok = new List<string>();

            foreach (string jogcim in jcsoportok)
            {
                if (!dbclient.CsoportKodExists(m_Ev, jogcim))
                {
                    nemletezocsoportok.Add(jogcim);
                }
            }
            var ttscsop = listaadatok.Where(adat => adat.Csoportok.Intersect(nemletezocsoportok).Any()).OrderBy(adat => adat.RangeId).Distinct().ToList();

            // Kombinált lista képzése
            var kombinalt = ttjog.Union(tthozott).Union(ttscsop).OrderBy(a => a.RangeId).Distinct().ToList();

            Mouse.OverrideCursor = null;

            if (kombinalt.Count==0)
            {
                MessageBox.Show("Nincs olyan paraméter sor , amiben olyan jogcímek szerepelnek, amik nem szerepelnek a jogcím táblában", "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            string tabnev = m_KeresesHelyek1.Where(k => k.Kod == 10).Select(k => k.Nev).FirstOrDefault();
            tabnev = tabnev + "_" + strproc.CegNevToXmlNev(KeresettKif);

            string filename = prgvar.ListaDirCeg + tabnev + ".xlsx";

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.InitialDirectory = prgvar.ListaDirCeg;
            dlg.Title = "Adja meg a létrehozandó fájl nevét";
            dlg.FileName = filename;
            dlg.Filter = "XLSX Fájlok (*.xlsx)|*.xlsx;";

            if (dlg.ShowDialog() == true)
            {
                filename = dlg.FileName;
                string errormess = string.Empty;
                if (!JogcimHianyParameterIr(filename, kombinalt, nemletezok, nemletezohozottak, nemletezocsoportok, ref errormess))
                {
                    MessageBox.Show("Hiba történt az export fájl létrehozása közben:" + Environment.NewLine + errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }
                Process.Start(filename);
            }

        }

        /// <summary>
        /// Kod 11 variant. No text is parsed: each row's Jogcimek becomes the single code held in
        /// its Jogcim field. Only JogcimKodExists is consulted, and no H or group lists are built.
        /// </summary>
        private void HianyzoCsoportButton_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            List<EllenorzoAdat3> listaadatok = dbclient.GetEllenorzoListaAdat3(m_Ev, string.Empty, 11);
            if (listaadatok.Count == 0)
            {
                Mouse.OverrideCursor = null;
                MessageBox.Show("Nincs a feltételeknek megfelelő adat", "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            // Csoportokban szereplő nem létező jogcímek keresése
            foreach (var adat in listaadatok)
            {
                // Builds a fresh one-element list for each row. Whatever Jogcim holds, null
                // included, is passed on to JogcimKodExists through jogcimek.
                adat.Jogcimek = new List<string>();
                adat.Jogcimek.Add(adat.Jogcim);
            }

            List<string> jogcimek = listaadatok.SelectMany(adat => adat.Jogcimek).Distinct().ToList();
            List<string> nemletezok = new List<string>();

            foreach (string jogcim in jogcimek)
            {
                if (!dbclient.JogcimKodExists(m_Ev, jogcim))
                {
                    nemletezok.Add(jogcim);
                }
            }
            // A row is flagged exactly when its single code was reported as non-existent.
            var ttjog = listaadatok.Where(adat => adat.Jogcimek.Intersect(nemletezok).Any()).OrderBy(adat => adat.RangeId).Distinct().ToList();

            // Kombinált lista képzése
            var kombinalt = ttjog.OrderBy(a => a.RangeId).Distinct().ToList();

            Mouse.OverrideCursor = null;

            if (kombinalt.Count == 0)
            {
                MessageBox.Show("Nincs olyan csoport , amiben olyan jogcímek szerepelnek, amik nem szerepelnek a jogcím táblában", "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            string tabnev = m_KeresesHelyek1.Where(k => k.Kod == 11).Select(k => k.Nev).FirstOrDefault();
            tabnev = tabnev + "_" + strproc.CegNevToXmlNev(KeresettKif);

            string filename = prgvar.ListaDirCeg + tabnev + ".xlsx";

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.InitialDirectory = prgvar.ListaDirCeg;
            dlg.Title = "Adja meg a létrehozandó fájl nevét";
            dlg.FileName = filename;
            dlg.Filter = "XLSX Fájlok (*.xlsx)|*.xlsx;";

            if (dlg.ShowDialog() == true)
            {
                filename = dlg.FileName;
                string errormess = string.Empty;
                if (!JogcimHianyCsoportIr(filename, kombinalt, nemletezok,  ref errormess))
                {
                    MessageBox.Show("Hiba történt az export fájl létrehozása közben:" + Environment.NewLine + errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }
                Process.Start(filename);
            }
        }

        /// <summary>
        /// Six columns: group code, group name, AlkKar, code, NoCsokk, and the row's non-existent
        /// codes. Each row holds one code, and only rows whose code was reported as non-existent
        /// reach this method. Column 6 therefore repeats the value of column 4 on every data row.
        /// </summary>
        private bool JogcimHianyCsoportIr(string FileNev, List<EllenorzoAdat3> listaadatok, List<string> hianyzojogcimek,  ref string errormess)
        {
            bool mindigjo = true;
            try
            {
                BerCsvcreate ecop = new BerCsvcreate("", prgvar.XlsPass);
                ecop.FileName = FileNev;

                var rnormal = new MyExcelCella();
                var bold = new MyExcelCella();
                bold.FontBold = true;
                int Irsor = 1;

                ecop.CellaOsszevon(Irsor, Irsor, 1, 5);
                ecop.CellaIr(Irsor, 1, "Nem létező jogcímeket tartalmazó csoportok");
                ecop.CellaFont(Irsor, 1, bold);
                Irsor++;
                ecop.CellaIr(Irsor, 1, "Csoportkód");
                ecop.CellaFont(Irsor, 1, bold);
                ecop.CellaHatter(Irsor, 1, Color.LightBlue);
                ecop.CellaIr(Irsor, 2, "Megnevezés");
                ecop.CellaFont(Irsor, 2, bold);
                ecop.CellaHatter(Irsor, 2, Color.LightBlue);
                ecop.CellaIr(Irsor, 3, "Alkalmazás mód");
                ecop.CellaFont(Irsor, 3, bold);
                ecop.CellaHatter(Irsor, 3, Color.LightBlue);
                ecop.CellaIr(Irsor, 4, "Jogcim");
                ecop.CellaFont(Irsor, 4, bold);
                ecop.CellaHatter(Irsor, 4, Color.LightBlue);
                ecop.CellaIr(Irsor, 5, "Nő/Csökk");
                ecop.CellaFont(Irsor, 5, bold);
                ecop.CellaHatter(Irsor, 5, Color.LightBlue);
                ecop.CellaIr(Irsor, 6, "Nem létező jogcímek");
                ecop.CellaFont(Irsor, 6, bold);
                ecop.CellaHatter(Irsor, 6, Color.LightBlue);

                Irsor++;
                foreach (EllenorzoAdat3 ap in listaadatok)
                {
                    ecop.CellaIr(Irsor, 1, ap.Csopkod);
                    ecop.CellaFont(Irsor, 1, rnormal);
                    ecop.CellaIr(Irsor, 2, ap.Csopnev);
                    ecop.CellaFont(Irsor, 2, rnormal);
                    ecop.CellaIr(Irsor, 3, ap.AlkKar);
                    ecop.CellaFont(Irsor, 3, rnormal);
                    ecop.CellaIr(Irsor, 4, ap.Jogcim);
                    ecop.CellaFont(Irsor, 4, rnormal);
                    ecop.CellaIr(Irsor, 5, ap.NoCsokk);
                    ecop.CellaFont(Irsor, 5, rnormal);
                    ecop.CellaWrap(Irsor, 5);
                    // The same filter, sort and join as the other writers, reduced here to at most
                    // one code per row.
                    List<string> ttjog = ap.Jogcimek.Where(a => hianyzojogcimek.Contains(a)).OrderBy(a => a).Distinct().ToList();
                    string tt = string.Join(", ", ttjog);
                    ecop.CellaIr(Irsor, 6, tt);
                    ecop.CellaFont(Irsor, 6, rnormal);
                    ecop.CellaWrap(Irsor, 6);

                    Irsor++;
                }

                ecop.AutoFitColum(1);
                ecop.AutoFitColum(2);
                ecop.AutoFitColum(3);
                ecop.AutoFitColum(4);
                ecop.AutoFitColum(5);
                ecop.AutoFitColum(6);

                ecop.SaveasXlsx();
            }
            catch (Exception ex)
            {
                errormess = ex.ToString();
                mindigjo = false;
            }
            return mindigjo;
        }
    }
}
