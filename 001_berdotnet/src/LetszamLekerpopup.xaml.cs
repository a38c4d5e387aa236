/*
 * Shows one year of daily headcount records as a twelve-row calendar in a WPF window and exports
 * them to XLSX workbooks through BerCsvcreate. The constructor stores the year, the day records
 * and the per-employee list, and builds the calendar with EvBetolt. Only after that does it make
 * the window its own DataContext, so the bound yearly figures already hold the total computed
 * while building. Clicking a non-empty day opens a modal list of that day's employees. The export
 * button asks for a format, then runs either the monthly summary export or the per-employee
 * export. The screen and both exports derive the yearly figures the same way: each month's
 * day-count total is divided by the month's length and rounded to one decimal, the twelve results
 * are summed, and the sum is rounded or divided by 12.
 */
using System;
using alteto;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing;

namespace berdotnet
{
    public partial class LetszamLekerPopup : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        /// <summary>
        /// Day records the calendar is built from. EvBetolt expects each month's records to arrive
        /// as one contiguous run, ordered by month.
        /// </summary>
        private List<EditableLetszamNaptarRecord>  m_NaptarNapok;
        private int m_Ev;
        /// <summary>
        /// Sum of the monthly averages, each rounded to one decimal. Only EvBetolt writes it; Ossz,
        /// StatEgesz and StatEgyTiz read it.
        /// </summary>
        private decimal m_EvesOssz;
        /// <summary>
        /// Per-employee rows. ExportDolgozonkent writes DolgNev and Adoszam onto these same
        /// objects, so callers holding the list see the change.
        /// </summary>
        private List<LetszamDolgozo> m_LetszamList;
        /// <summary>
        /// Passed on to the employee-list dialog and used for the employee lookup in the detailed
        /// export.
        /// </summary>
        private berdataprovider dbclient = null;
        public event PropertyChangedEventHandler PropertyChanged;
        public LetszamLekerPopup(berdataprovider DBClient,
            int ev,
            List<EditableLetszamNaptarRecord> naptar,
            List<LetszamDolgozo> letszamlist)
        {
            InitializeComponent();

            this.dbclient = DBClient;
            this.m_Ev = ev;
            this.m_NaptarNapok = naptar;
            this.m_LetszamList = letszamlist;

            // Must run before DataContext is assigned. Ossz, StatEgesz and StatEgyTiz raise no
            // change notification, so the bindings read m_EvesOssz only once, when they are first
            // evaluated.
            EvBetolt();

            DataContext = this;
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            // Raises PropertyChanged so a title set by the caller after construction still reaches
            // the bound UI.
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public decimal Ossz
        {
            get {
                // Yearly total of the monthly averages, rounded to a whole number; for example
                // 126.6 becomes 127.
                return Math.Round(this.m_EvesOssz, 0, MidpointRounding.AwayFromZero);
            }
        }

        public decimal StatEgesz
        {
            get {
                // Yearly average rounded to a whole number; for example 126.6 / 12 = 10.55 becomes
                // 11.
                return Math.Round((this.m_EvesOssz / 12), 0, MidpointRounding.AwayFromZero);
            } 
        }

        public decimal StatEgyTiz
        {
            get {
                // Same average to one decimal; AwayFromZero turns 10.55 into 10.6 rather than the
                // banker's 10.6/10.5 choice.
                return Math.Round((this.m_EvesOssz / 12), 1, MidpointRounding.AwayFromZero);
            }
        }

        public int Ev
        {
            get {
                return m_Ev;
            }
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void EvBetolt()
        {
            this.NapokGrid.Children.Clear();
            System.Windows.GridLength NapsorMagas;
            // Every one of the 12 rows gets the same star weight, so the months share the grid
            // height evenly.
            NapsorMagas = new GridLength(60, GridUnitType.Star); // Magas sor

            //magasságok beállítása
            for (int i = 0; i < 12; i++)
                NapokGrid.RowDefinitions.Add(new RowDefinition() { Height = NapsorMagas });

            int akthonap = 0;
            int ossz = 0;
            // Placeholder for month 0. It is never added to the grid and is replaced as soon as
            // the first record's month differs from 0.
            HonapControl hc = new HonapControl(akthonap);
            LetszamNapControl lnc = null;
            LetszamosszControl losszc = null;
            this.m_EvesOssz = 0;

            foreach (EditableLetszamNaptarRecord item in m_NaptarNapok)
            {
                // A change of month closes the previous month's row before opening a new one. If a
                // month appeared in two separate runs, it would get a second HonapControl in the
                // same grid row, and its totals would be split between them.
                if (item.Honap != akthonap)
                {
                    // Skipped on the first record, when no month row is open yet.
                    if (akthonap != 0)
                    {
                        // Length of the month being closed; it drives both the padding and the
                        // STAT divisor.
                        int actmaxnap = DateTime.DaysInMonth(this.m_Ev, akthonap);
                        if (actmaxnap < 31)
                        {
                            // Fills the columns after the month's last day with blank cells tagged
                            // 0 and given no click handler, so every row runs to column 31. For
                            // example, February in a non-leap year gets blanks in columns 29–31.
                            for (int i = actmaxnap + 1; i <= 31; i++)
                            {
                                lnc = new LetszamNapControl(new EditableLetszamNaptarRecord());
                                lnc.Tag = 0;
                                Grid.SetColumn(lnc, i);
                                hc.HonapRowGrid.Children.Add(lnc);
                            }
                        }

                        //összesítő elemek hozzáadása
                        losszc = new LetszamosszControl(akthonap == 1 ? "LSZ" : string.Empty ,ossz.ToString("#0"));
                        // Summary cells follow the 31 day columns: the day-count total in 32, the
                        // month length in 33 and their ratio in 34. Only January's row carries the
                        // LSZ, Napok and STAT captions, so they act as column headers for the
                        // whole grid.
                        Grid.SetColumn(losszc,32);
                        hc.HonapRowGrid.Children.Add(losszc);

                        losszc = new LetszamosszControl(akthonap == 1 ? "Napok" : string.Empty, actmaxnap.ToString("#0"));
                        Grid.SetColumn(losszc, 33);
                        hc.HonapRowGrid.Children.Add(losszc);

                        losszc = new LetszamosszControl(akthonap == 1 ? "STAT" : string.Empty, ((decimal)ossz/actmaxnap).ToString("#0.0"));
                        Grid.SetColumn(losszc, 34);
                        hc.HonapRowGrid.Children.Add(losszc);

                        // Example: a 30-day month with a total of 315 shows STAT 10.5 and adds
                        // 10.5 to m_EvesOssz. This uses the same rounding as both exports.
                        this.m_EvesOssz += Math.Round(((decimal)ossz / actmaxnap), 1, MidpointRounding.AwayFromZero);
                    }
                    akthonap = item.Honap;
                    ossz = 0;
                    hc = new HonapControl(akthonap);
                    // Honap 1–12 maps to grid rows 0–11.
                    Grid.SetRow(hc, akthonap - 1);
                    NapokGrid.Children.Add(hc);
                }

                lnc = new LetszamNapControl(item);
                ossz += item.DolgozoDb;
                // Real days carry their day-of-year serial as Tag; padding cells carry 0.
                lnc.Tag = item.Evnapsorsz;
                // Only real day cells react to clicks.
                lnc.MouseLeftButtonDown += napBox_MouseLeftButtonDown;
                // Day n goes to column n of the month row.
                Grid.SetColumn(lnc, item.Nap);
                hc.HonapRowGrid.Children.Add(lnc);
            }
            
            // The loop closes a month only when the next one starts, so the last month is finished
            // here with the same padding and summary steps. This needs at least one record;
            // otherwise akthonap is still 0, which DaysInMonth rejects.
            int utolsonap = DateTime.DaysInMonth(m_Ev, akthonap);
            if (utolsonap < 31)
            {
                for (int i = utolsonap + 1; i <= 31; i++)
                {
                    lnc = new LetszamNapControl(new EditableLetszamNaptarRecord());
                    lnc.Tag = 0;
                    Grid.SetColumn(lnc, i);
                    hc.HonapRowGrid.Children.Add(lnc);
                }
            }
            //összesítő elemek hozzáadása
            losszc = new LetszamosszControl(akthonap == 1 ? "LSZ" : string.Empty, ossz.ToString("#0"));
            Grid.SetColumn(losszc, 32);
            hc.HonapRowGrid.Children.Add(losszc);

            losszc = new LetszamosszControl(akthonap == 1 ? "Napok" : string.Empty, utolsonap.ToString("#0"));
            Grid.SetColumn(losszc, 33);
            hc.HonapRowGrid.Children.Add(losszc);

            losszc = new LetszamosszControl(akthonap == 1 ? "STAT" : string.Empty, ((decimal)ossz / utolsonap).ToString("#0.0"));
            Grid.SetColumn(losszc, 34);
            hc.HonapRowGrid.Children.Add(losszc);

            // From here m_EvesOssz holds the sum over every month that had records.
            this.m_EvesOssz += Math.Round(((decimal)ossz / utolsonap), 1, MidpointRounding.AwayFromZero);
        }

        private void napBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only events whose source is a day cell are handled. The clicked day's record is read
            // back from that control.
            if (e.Source is LetszamNapControl)
            {
                EditableLetszamNaptarRecord napdata = ((LetszamNapControl)e.Source).LetszamNapRecord;
                // A day with a zero count shows an information message instead of opening an empty
                // employee list.
                if (napdata.DolgozoDb  != 0)
                {
                    PopupLetszamDolgozok winLetszamDolgozok = new PopupLetszamDolgozok(dbclient, napdata);

                    // Owned by this window and shown modally, so the calendar is blocked until the
                    // list closes.
                    winLetszamDolgozok.Owner = this;
                    winLetszamDolgozok.WindowTitle = "Állományban lévő dolgozók - " + napdata.Datum.ToString("yyyy.MM.dd");
                    
                    winLetszamDolgozok.ShowDialog();

                }
                else
                {
                    MessageBox.Show(napdata.Datum.ToString("yyyy.MM.dd") + " - nincs egyetlen állományban lévő dolgozó sem.",
                        "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
        }

        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            LetszamExportPopup win = new LetszamExportPopup();
            win.Owner = Window.GetWindow(this);
            win.WindowTitle = "Export forátum kiválasztása";
            // The chosen format is acted on in ExportPopup_Closed rather than after ShowDialog.
            win.Closed += ExportPopup_Closed;
            win.ShowDialog();
        }

        private void ExportPopup_Closed(object sender, EventArgs e)
        {
            LetszamExportPopup win = sender as LetszamExportPopup;

            if (win != null)
            {
                // Detaches from this dialog instance; each click on the export button creates a
                // new dialog and a new subscription.
                win.Closed -= ExportPopup_Closed;
                // Exports only when the dialog closed with DialogResult true; any other close does
                // nothing.
                if (win.DialogResult.HasValue && (bool)win.DialogResult)
                {
                    string Template = mproc.ParameterezoTemplatePath();
                    string ParamNev = prgvar.BerANYKParamNev.Replace("9999", this.m_Ev.ToString());

                    // Osszesitve selects the month-by-month summary; otherwise the per-employee
                    // breakdown is produced.
                    if (win.Osszesitve)
                    {
                        ExportOsszes();
                    }
                    else
                    {
                        ExportDolgozonkent();
                    }
                }
            }
        }

        /// <summary>
        /// Összesített adatokat tartalmazó export (éves szinten)
        /// </summary>
        private void ExportOsszes()
        {
            bool vanadat = true;
            // The default name is placed in the company list directory and stamped with today's
            // date as yyyyMMdd.
            string fname = prgvar.ListaDirCeg+"Átlagos állományi létszám_" + DateTime.Today.ToString("yyyyMMdd") + ".xlsx";
            //dialógusablak létrehozása
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.InitialDirectory = prgvar.ListaDirCeg;
            dlg.Title = "Adja meg a létrehozandó fájl nevét";
            dlg.FileName = fname;
            dlg.Filter = "XLSX Fájlok (*.xlsx)|*.xlsx;";

            // Nothing is written when the save dialog is cancelled.
            if (dlg.ShowDialog() == true)
            {
                fname = dlg.FileName;

                try
                {
                    MyExcelCella cellform = new MyExcelCella();
                    BerCsvcreate beriras = new BerCsvcreate(string.Empty, prgvar.XlsPass);
                    beriras.FileName = fname;


                    //Fejlécadatok
                    beriras.CellaOsszevon(1, 1, "A", "AI");
                    beriras.CellaIr(1, 1, "Foglalkoztatottak átlagos állományi létszáma");
                    beriras.CellaIgazit(1, 1, 2);
                    // cellform stays bold for the rest of the method, so every later CellaFont
                    // call here applies bold.
                    cellform.FontBold = true;
                    beriras.CellaFont(1, 1, cellform);

                    beriras.CellaOsszevon(2, 2, "A", "AI");
                    beriras.CellaIr(2, 1, prgvar.Cegnev + "-" + this.m_Ev.ToString());
                    beriras.CellaIgazit(2, 1, 2);
                    beriras.CellaFont(2, 1, cellform);

                    int i;

                    // The header loop writes columns 2 to maxele+1, which is 36. Day numbers go up
                    // to the month's length, the rest is blank, and every cell is shaded gray.
                    int maxele = 35;
                    // Each month uses two rows, a header row of day numbers and a row of counts,
                    // so months fill rows 3–26.
                    int kiiras = 3;

                    decimal evosszoldal = 0;

                    //Adatok kiírása
                    for (i = 1; i <= 12; i++)
                    {
                        decimal ossz = 0;

                        // Month name taken from prgvar.Honapok by Kod; FirstOrDefault yields null
                        // if no entry matches.
                        beriras.CellaIr(kiiras, 1, prgvar.Honapok.Where(h => h.Kod == i).Select(h => h.Nev).FirstOrDefault());
                        //hónap cella formázása
                        beriras.CellaFont(kiiras, 1, cellform);
                        beriras.CellaHatter(kiiras, 1, System.Drawing.Color.LightGray);
                        //napok számának kiírása
                        for (int j = 1; j <= maxele; j++)
                        {
                            if (j <= DateTime.DaysInMonth(this.m_Ev, i))
                            {
                                beriras.CellaIr(kiiras, j + 1, j.ToString());
                            }
                            else
                            {
                                beriras.CellaIr(kiiras, j + 1, ""); 
                            }

                            //formázás
                            beriras.CellaFont(kiiras, j + 1, cellform);
                            beriras.CellaHatter(kiiras, j + 1, System.Drawing.Color.LightGray);
                        }

                        // The blanks written above in columns 33–35 of January's header row are
                        // overwritten with captions.
                        if (i == 1)
                        {
                            beriras.CellaIr(kiiras, 33, "LSZ");
                            beriras.CellaIr(kiiras, 34, "NAPOK");
                            beriras.CellaIr(kiiras, 35, "STAT");
                        }

                        kiiras++;

                        //Hónap napjainak kiírása (Linqval rövidebb)
                        List<EditableLetszamNaptarRecord> honapnapok = m_NaptarNapok.Where(n => n.Honap == i).OrderBy(n => n.Nap).ToList();
                        foreach (EditableLetszamNaptarRecord nr in honapnapok)
                        {
                            beriras.CellaIr(kiiras, nr.Nap + 1, nr.DolgozoDbStr);
                            // The cell shows the DolgozoDbStr text, while the numeric DolgozoDb
                            // feeds the month total.
                            ossz += nr.DolgozoDb;
                                
                        }
                        // Columns 33–35 mirror the on-screen LSZ, Napok and STAT values.
                        beriras.CellaIr(kiiras, 33, ossz);
                        beriras.CellaIr(kiiras, 34, (decimal)DateTime.DaysInMonth(this.m_Ev, i));
                        beriras.CellaIr(kiiras, 35, Math.Round(((decimal)ossz) / DateTime.DaysInMonth(this.m_Ev, i), 1, MidpointRounding.AwayFromZero));
                        // Uses the same accumulation as m_EvesOssz, so the two agree whenever
                        // every month has records.
                        evosszoldal += Math.Round(((decimal)ossz) / DateTime.DaysInMonth(this.m_Ev, i), 1, MidpointRounding.AwayFromZero);
                        kiiras++;

                    }

                    // Leaves row 27 empty; the yearly figures go in rows 28–30.
                    kiiras++;

                    cellform.FontBold = true;

                    // Captions sit in column 29 (AC), merged to AH; values go in column 35 (AI),
                    // under STAT.
                    beriras.CellaOsszevon(kiiras, kiiras, "AC", "AH");
                    beriras.CellaIr(kiiras, 29, "Éves szintre összesített állományi létszám:");
                    beriras.CellaIr(kiiras, 35, Math.Round(evosszoldal, 0, MidpointRounding.AwayFromZero));
                    beriras.CellaFont(kiiras, 29, cellform);
                    beriras.CellaFont(kiiras, 35, cellform);
                    kiiras++;
                    beriras.CellaOsszevon(kiiras, kiiras, "AC", "AH");
                    beriras.CellaIr(kiiras, 29, "Éves átlagos statisztikai létszám egészre kerekítve:");
                    beriras.CellaIr(kiiras, 35, Math.Round((evosszoldal / 12), 0, MidpointRounding.AwayFromZero));
                    beriras.CellaFont(kiiras, 29, cellform);
                    beriras.CellaFont(kiiras, 35, cellform);
                    kiiras++;
                    beriras.CellaOsszevon(kiiras, kiiras, "AC", "AH");
                    beriras.CellaIr(kiiras, 29, "Éves átlagos statisztikai létszám egytizedesre kerekítve:");
                    beriras.CellaIr(kiiras, 35, Math.Round((evosszoldal / 12), 1, MidpointRounding.AwayFromZero));
                    beriras.CellaFont(kiiras, 29, cellform);
                    beriras.CellaFont(kiiras, 35, cellform);

                    beriras.SaveasXlsx();
                }

                catch (Exception ex)
                {
                    MessageBox.Show("Hiba történt az export fájl létrehozása közben:" + Environment.NewLine + ex.ToString(),
                        "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    vanadat = false;
                }

                // Runs only when no exception was caught, so a failed export is never opened.
                if (vanadat)
                {
                    //megnyitjuk a filet
                    Process.Start(fname);
                }
            }
        }

        private void ExportDolgozonkent()
        {
            bool vanadat = true;
            // Same default location and date stamp as the summary export, with a different file
            // name.
            string fname = prgvar.ListaDirCeg + "Átlagos állományi létszám_részletes_" + DateTime.Today.ToString("yyyyMMdd") + ".xlsx";
            //dialógusablak létrehozása
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.InitialDirectory = prgvar.ListaDirCeg;
            dlg.Title = "Adja meg a létrehozandó fájl nevét";
            dlg.FileName = fname;
            dlg.Filter = "XLSX Fájlok (*.xlsx)|*.xlsx;";

            if (dlg.ShowDialog() == true)
            {
                fname = dlg.FileName;

                try
                {
                    MyExcelCella cellform = new MyExcelCella();
                    BerCsvcreate beriras = new BerCsvcreate(string.Empty, prgvar.XlsPass);
                    beriras.FileName = fname;

                    //Fejlécadatok
                    beriras.CellaOsszevon(1, 1, "A", "O");
                    beriras.CellaIr(1, 1, "Foglalkoztatottak átlagos állományi létszáma dolgozókra lebontva");
                    beriras.CellaIgazit(1, 1, 2);
                    cellform.FontBold = true;
                    beriras.CellaFont(1, 1, cellform);

                    beriras.CellaOsszevon(2, 2, "A", "O");
                    beriras.CellaIr(2, 1, prgvar.Cegnev + "-" + this.m_Ev.ToString());
                    beriras.CellaIgazit(2, 1, 2);
                    beriras.CellaFont(2, 1, cellform);

                    //fejléc
                    int kiiras = 3;

                    decimal ossz = 0;
                    decimal osszoldalossz = 0;

                    beriras.CellaIr(kiiras, 1, "Dolgozó neve");
                    beriras.CellaIr(kiiras, 2, "Adóazonosító jele");
                    // The caption is merged over C–N, the twelve month columns beneath it.
                    beriras.CellaOsszevon(kiiras, kiiras, "C", "N");
                    beriras.CellaIr(kiiras, 3, "Állományban töltött napok száma");
                    beriras.CellaIgazit(kiiras, 3, 2);

                    cellform.FontBold = true;
                    beriras.CellaFont(kiiras, 1, cellform);
                    beriras.CellaFont(kiiras, 2, cellform);
                    beriras.CellaFont(kiiras, 3, cellform);
                    kiiras++;
                    // Per-month day totals summed across all employees, used for the footer rows.
                    decimal[] napossz = new decimal[12];

                    for (int i = 1; i <= 12; i++)
                    {
                        // Months go in columns 3–14, so month i is written to column i+2.
                        beriras.CellaIr(kiiras, i+2, prgvar.Honapok.Where(h => h.Kod == i).Select(h => h.Nev).FirstOrDefault());
                        //hónap cella formázása
                        beriras.CellaFont(kiiras, i+2, cellform);
                        beriras.CellaHatter(kiiras, i+2, System.Drawing.Color.LightGray);
                        napossz[i - 1] = 0;
                    }

                    beriras.CellaIr(kiiras, 15, "Év összesen");
                    beriras.CellaFont(kiiras, 15, cellform);
                    beriras.CellaHatter(kiiras, 15, System.Drawing.Color.LightGray);
                    kiiras++;

                    //Dolgozók kiírása
                    List<int> dolgkodok = m_LetszamList.Select(d => d.DolgKod).ToList();
                    //feldolgozott dolgozók kigyűjtése a teljes névhez
                    List <DolgozoKijelolAdat> feldolg = dbclient.GetAllDolgozoForDolgList(dolgkodok);

                    foreach (LetszamDolgozo ld in m_LetszamList)
                    {
                        DolgozoKijelolAdat dkad = feldolg.Where(f => f.DolgKod == ld.DolgKod).FirstOrDefault();
                        // An employee with no match keeps whatever DolgNev and Adoszam it already
                        // had.
                        if(dkad != null)
                        {
                            // Joins title, surname and given names with single spaces, skipping
                            // empty parts, then trims. For example, an empty title with surname A
                            // and first name B gives " A B", which becomes "A B".
                            string teljesnev = string.IsNullOrEmpty(dkad.Titulus) ? "" : dkad.Titulus;
                            teljesnev += string.IsNullOrEmpty(dkad.Vezeteknev) ? "" : " " + dkad.Vezeteknev;
                            teljesnev += string.IsNullOrEmpty(dkad.Utonev1) ? "" : " " + dkad.Utonev1;
                            teljesnev += string.IsNullOrEmpty(dkad.Utonev2) ? "" : " " + dkad.Utonev2;
                            teljesnev = teljesnev.Trim();
                            ld.DolgNev = teljesnev;
                            ld.Adoszam = dkad.Adoszam;
                        }

                    }

                    // Rows are sorted by the resolved name, with the default string ordering.
                    var sorted_dolg = m_LetszamList.OrderBy(d => d.DolgNev);

                    foreach (LetszamDolgozo ld in sorted_dolg)
                    {
                        beriras.CellaIr(kiiras, 1, ld.DolgNev);
                        beriras.CellaIr(kiiras, 2, ld.Adoszam);
                        ossz = 0;
                        //napok
                        for (int i = 1; i <= 12; i++)
                        {
                            int actmaxday = DateTime.DaysInMonth(this.m_Ev, i);
                            // Napok is indexed by zero-based day of year and must cover the whole
                            // year. For example, February in a non-leap year spans day-of-year
                            // 32–59, so indexes 31–58 are summed.
                            int kezdoevnap = new DateTime(this.m_Ev, i, 1).DayOfYear - 1;
                            int vegeevnap = new DateTime(this.m_Ev, i, actmaxday).DayOfYear - 1;
                            int osszhov = 0;
                            for (int n = kezdoevnap; n <= vegeevnap; n++)
                            {
                                osszhov += ld.Napok[n];
                            }
                            // That employee's days in the month, summed into both the monthly
                            // column total and the employee's year total.
                            beriras.CellaIr(kiiras, i + 2, (decimal)osszhov);
                            napossz[i - 1] += osszhov;
                            ossz += osszhov;
                        }
                        beriras.CellaIr(kiiras, 15, ossz);
                        kiiras++;

                    }

                    //összes napok kiírása
                    beriras.CellaIr(kiiras, 2, "Napok összesen:");
                    beriras.CellaIr(kiiras+1, 2, "Hónap napjai:");
                    beriras.CellaIr(kiiras+2, 2, "Statisztikai létszám:");
                    beriras.CellaIgazit(kiiras, 2, 3);
                    beriras.CellaIgazit(kiiras + 1, 2, 3);
                    beriras.CellaIgazit(kiiras + 2, 2, 3);

                    cellform.FontBold = true;
                    beriras.CellaFont(kiiras, 2, cellform);
                    beriras.CellaFont(kiiras + 1, 2, cellform);
                    beriras.CellaFont(kiiras + 2, 2, cellform);
                    ossz = 0;
                    //napok
                    for (int i = 1; i <= 12; i++)
                    {
                        beriras.CellaIr(kiiras, i + 2, napossz[i-1]);
                        beriras.CellaIr(kiiras+ 1, i + 2, (decimal)DateTime.DaysInMonth(m_Ev,i));
                        // Example: 310 days in a 31-day month gives 10.0.
                        beriras.CellaIr(kiiras + 2, i + 2, Math.Round((napossz[i - 1] / DateTime.DaysInMonth(m_Ev, i)),1,MidpointRounding.AwayFromZero));
                        beriras.CellaFormatum(kiiras+2, i+2, "#0.0");
                        ossz += napossz[i-1];
                    }
                    beriras.CellaIr(kiiras, 15, ossz);
                    // The year column uses the year's length, which is 366 in a leap year.
                    beriras.CellaIr(kiiras+1, 15, (decimal)(DateTime.IsLeapYear(m_Ev)? 366 : 365));
                    // The year figure here divides the year total by the year's length directly.
                    // It can therefore differ from the figures below, which average the twelve
                    // monthly values.
                    beriras.CellaIr(kiiras + 2, 15, Math.Round((ossz / (DateTime.IsLeapYear(m_Ev) ? 366 : 365)),1,MidpointRounding.AwayFromZero));
                    beriras.CellaFormatum(kiiras + 2, 15, "#0.0");
                    // Steps past the three footer rows and one empty row.
                    kiiras+=4;

                    //összesítés
                    for (int i = 1; i <= 12; i++)
                    {
                        // The same sum of rounded monthly averages that the screen and the summary
                        // export use.
                        osszoldalossz += Math.Round((napossz[i - 1] / DateTime.DaysInMonth(m_Ev, i)), 1, MidpointRounding.AwayFromZero);
                    }

                    cellform.FontBold = true;

                    beriras.CellaOsszevon(kiiras, kiiras, "C", "N");
                    beriras.CellaIr(kiiras, 3, "Éves szintre összesített állományi létszám:");
                    beriras.CellaIr(kiiras, 15, Math.Round(osszoldalossz, 0, MidpointRounding.AwayFromZero));
                    beriras.CellaFont(kiiras, 3, cellform);
                    beriras.CellaFont(kiiras, 15, cellform);
                    beriras.CellaIgazit(kiiras, 3, 3);
                    kiiras++;
                    beriras.CellaOsszevon(kiiras, kiiras, "C", "N");
                    beriras.CellaIr(kiiras, 3, "Éves átlagos statisztikai létszám egészre kerekítve:");
                    beriras.CellaIr(kiiras, 15, Math.Round((osszoldalossz / 12), 0, MidpointRounding.AwayFromZero));
                    beriras.CellaFont(kiiras, 3, cellform);
                    beriras.CellaFont(kiiras, 15, cellform);
                    beriras.CellaIgazit(kiiras, 3, 3);
                    kiiras++;
                    beriras.CellaOsszevon(kiiras, kiiras, "C", "N");
                    beriras.CellaIr(kiiras, 3, "Éves átlagos statisztikai létszám egytizedesre kerekítve:");
                    beriras.CellaIr(kiiras, 15, Math.Round((osszoldalossz / 12), 1, MidpointRounding.AwayFromZero));
                    beriras.CellaFormatum(kiiras, 15, "#0.0");
                    beriras.CellaFont(kiiras, 3, cellform);
                    beriras.CellaFont(kiiras, 15, cellform);
                    beriras.CellaIgazit(kiiras, 3, 3);

                    //Oszlop szélességének Autofit beállítása
                    for (int j = 1; j <= 15; j++)
                    {
                        beriras.AutoFitColum(j);
                    }

                    beriras.SaveasXlsx();
                }

                catch (Exception ex)
                {
                    MessageBox.Show("Hiba történt az export fájl létrehozása közben:" + Environment.NewLine + ex.ToString(),
                        "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    vanadat = false;
                }

                // The file is opened only after a save with no exception.
                if (vanadat)
                {
                    //megnyitjuk a filet
                    Process.Start(fname);
                }

            }
        }
    }
}
