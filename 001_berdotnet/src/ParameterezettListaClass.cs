/*
 * Fills spreadsheet report templates with payroll data and saves each result as a PDF or an XLSX
 * file. A run covers the listed employees in one file, one file per employee, or one file per
 * employment. EgyListaFeldolgoz sets the date window and filters on the shared expression context,
 * loads the template's row definitions, and calls EgyNyomtKitolt once per output file.
 * EgyNyomtKitolt walks those definitions in order: it evaluates formulas, substitutes variables or
 * runs embedded SQL, and writes the results into cells. EgyListaKepletKiir instead writes the raw
 * definition text into the template so the setup can be inspected. The evaluator, its parameter
 * object, the variable resolver and the current workbook writer are fields shared by all these
 * calls, so each step sets the context it needs right before it evaluates.
 */
using System;
using alteto;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;
using BerKifejezesKiertekelo;
using KifejezesKiertekeloLib;
using Spire.Xls;

namespace berdotnet
{
    public class ParameterezettListaClass
    {
        /// <summary>
        /// Run options, including dates, output format, filter mode and selected legal titles.
        /// EgyListaFeldolgoz and EgyNyomtKitolt read it without a null check, so it must be
        /// assigned before either is called.
        /// </summary>
        private EditableListaParameter m_Par;
        /// <summary>
        /// Year given to the constructor; it is stored, but EgyListaFeldolgoz derives the year it
        /// passes on from the list start date instead.
        /// </summary>
        private short m_Ev;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Shared evaluation context that the registered interpreters consult during each
        /// Kiertekeles call. Its employee, date, ledger and filter fields are overwritten row by
        /// row, so the result depends on the values in force at the moment of evaluation, not on
        /// the values when the row was read.
        /// </summary>
        private BerKifejezesParameter m_BerPar = null;
        /// <summary>
        /// Expression evaluator. Kifejezes is set to a formula text, and Kiertekeles then returns a
        /// typed Ertek, or null with the reason in Hibauzenet.
        /// </summary>
        private KifejezesKiertekelo m_KifKiert = null;
        /// <summary>
        /// Resolves variables such as NEV into text for constant cells, file-name parts and
        /// embedded SQL. Its employee and date fields are set before each ValtozoKivalt call,
        /// because the substitution reads them.
        /// </summary>
        private BerValtErtek m_bv = null;
        /// <summary>
        /// Workbook writer for the file currently being filled. Every EgyNyomtKitolt or
        /// EgyNyomtKitoltKeplettel call replaces it with a new instance, so the finally blocks in
        /// the two public entry methods close whichever instance was stored last.
        /// </summary>
        private BerCsvcreate exc = null;
        private string m_XlsxDir = string.Empty;
        /// <summary>
        /// Count of output files attempted. It is incremented after every EgyNyomtKitolt call
        /// whether or not that call succeeded, and it is never reset here.
        /// </summary>
        private int m_KiIrtDb = 0;
        /// <summary>
        /// For a user-defined list written as one combined XLSX file, this is the target name.
        /// After any XLSX fill it holds the name just written, so the caller can read back where
        /// the file went.
        /// </summary>
        private string m_listafilenev = string.Empty;
        /// <summary>
        /// Each PDF saved by EgyNyomtKitolt is appended to this list and to the next one. Nothing
        /// in this class clears them, so they accumulate across calls until the caller empties or
        /// replaces them.
        /// </summary>
        private List<String> m_OsszefuzendoPdfk = new List<string>();
        private List<String> m_OsszefuzendokCimzetthez = new List<string>();
        /// <summary>
        /// Employee and employment pairs to report on. They drive how the output is split into
        /// files, the :dolgalkok SQL placeholder, and the rows of repeating tables.
        /// </summary>
        private List<DolgDolgalk> m_Listazandok = new List<DolgDolgalk>();
        /// <summary>
        /// Organisational units offered for selection. Every unit's name goes into the header text,
        /// but only the units marked SzervKijelolt become a filter.
        /// </summary>
        private List<MarkableSzervRecord> m_KijeloltSzervek = new List<MarkableSzervRecord>();

        /// <summary>
        /// Builds a private evaluation context. The evaluator is given the function, name and
        /// other-token interpreters, all three constructed with the same BerKifejezesParameter, so
        /// the fields set on m_BerPar before each evaluation are the ones those interpreters were
        /// handed.
        /// </summary>
        public ParameterezettListaClass(berdataprovider DBClient, Int16 ev)
        {
            dbclient = DBClient;

            m_Ev = ev;
            m_BerPar = new BerKifejezesParameter(dbclient);
            m_KifKiert = new KifejezesKiertekelo(true);
            m_KifKiert.ErtelmezoRegisztralas(new BerFunkcioErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerNevErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerOtherTokenErtelmezo(m_BerPar));
            m_BerPar.KepletTipus = 1; //Kitűzéshez konstans képletek kellenek!
            m_bv = new BerValtErtek();
          
        }

        //Ezt a metódust curszorolvasoshoz!!!
       public ParameterezettListaClass(berdataprovider DBClient, Int16 ev, BerKifejezesParameter berpar, KifejezesKiertekelo kifkiert)
        {
            // Takes the caller's parameter object and evaluator as they are. No interpreters are
            // registered here and KepletTipus is not touched, so both depend entirely on how the
            // caller prepared them.
            dbclient = DBClient;

            m_Ev = ev;
            m_BerPar = berpar;
            m_KifKiert = kifkiert;
            m_bv = new BerValtErtek();
        }

        /// <summary>
        /// Replacing this object does not re-register anything on m_KifKiert. Interpreters
        /// registered by the first constructor were created with the earlier object.
        /// </summary>
        public BerKifejezesParameter BerPar
        {
            get { return m_BerPar; }
            set { m_BerPar = value; }
        }

        /// <summary>
        /// The setter skips the assignment when the same reference is given again; a different
        /// object replaces the options for every later fill.
        /// </summary>
        public EditableListaParameter Par
        {
            get { return m_Par; }
            set
            {
                if (m_Par == value) return;
                m_Par = value;
            }
        }


        /// <summary>
        /// The setter lets the caller reset the counter between runs, since this class only ever
        /// increments it.
        /// </summary>
        public int KiIrtDb
        {
            get { return m_KiIrtDb; }
            set
            {
                if (m_KiIrtDb == value) return;
                m_KiIrtDb = value;
            }
        }

        /// <summary>
        /// Read after an XLSX run to find the written file. When set beforehand, it is the output
        /// name for a single-file user-defined list.
        /// </summary>
        public string ListaFileNev
        {
            get { return m_listafilenev; }
            set
            {
                if (m_listafilenev == value) return;
                m_listafilenev = value;
            }
        }

        /// <summary>
        /// Folder prefix joined directly to the file name for per-employee user-defined XLSX lists.
        /// It must therefore end with a directory separator.
        /// </summary>
        public string XlsxDir
        {
            get { return m_XlsxDir; }
            set
            {
                if (m_XlsxDir == value) return;
                m_XlsxDir = value;
            }
        }

        /// <summary>
        /// Paths of saved PDFs, in the order they were written, for the caller to merge afterwards.
        /// </summary>
        public List<String> OsszeFuzendoPdfk
        {
            get { return m_OsszefuzendoPdfk; }
            set
            {
                if (m_OsszefuzendoPdfk == value) return;
                m_OsszefuzendoPdfk = value;
            }
        }

        public List<String> OsszeFuzendokCimzetthez
        {
            get { return m_OsszefuzendokCimzetthez; }
            set
            {
                if (m_OsszefuzendokCimzetthez == value) return;
                m_OsszefuzendokCimzetthez = value;
            }
        }

        /// <summary>
        /// The getter returns the live list, so any change the caller makes between runs affects
        /// the next run directly.
        /// </summary>
        public List<DolgDolgalk> Listazandok
        {
            get { return m_Listazandok;}
            set { m_Listazandok = value;}
        }

        /// <summary>
        /// Read at the start of EgyListaFeldolgoz for both the header text and the unit filter, so
        /// it must be filled before that call.
        /// </summary>
        public List<MarkableSzervRecord> KijeloltSzervek
        {
            get { return m_KijeloltSzervek; }
            set { m_KijeloltSzervek = value; }
        }




        /// <summary>
        /// Produces the output files for one report header, splitting them as kfej.Osszesit
        /// dictates. bw and we report progress and detect cancellation. The method returns true
        /// only when every file was filled. A cancellation returns false and leaves errormess
        /// empty, while other failures leave a message there. The writer of the last file is closed
        /// on every exit path.
        /// </summary>
        public bool EgyListaFeldolgoz(EditableKexfejRecord kfej, ref string errormess, System.ComponentModel.BackgroundWorker bw, System.ComponentModel.DoWorkEventArgs we)
        {
            bool sikerult = true;
            errormess = string.Empty;
            DateTime ListaKezddat;
            DateTime ListaVegdat;

            // A Szamfejtdat of 0 means a period report, so the window runs from Datumtol to
            // Datumig and the calculation date is the period end. Any other value makes the
            // payment document date the start, end and calculation date at once.
            if (kfej.Szamfejtdat == 0)
            {
                // These casts throw InvalidOperationException when the nullable dates are unset.
                // This code runs before the try block, so such an exception reaches the caller
                // instead of being turned into errormess.
                m_BerPar.Datumtol = (DateTime) m_Par.Datumtol;
                m_BerPar.Datumig = (DateTime)m_Par.Datumig;
                m_BerPar.Szamfejtdat = (DateTime)m_Par.Datumig;
                m_bv.Datumtol = m_Par.Datumtol;
                m_bv.Datumig = m_Par.Datumig;
                m_bv.FizbizDatum = m_Par.FizBizDatum;
                m_bv.DevrovNev = m_Par.DevrovNev;
                m_BerPar.DevrovNev = m_Par.DevrovNev;
                ListaKezddat = (DateTime)m_Par.Datumtol;
                ListaVegdat =  (DateTime)m_Par.Datumig;
            }
            else
            {
                m_BerPar.Szamfejtdat = (DateTime)m_Par.FizBizDatum;
                m_BerPar.Datumtol = (DateTime)m_Par.FizBizDatum;
                m_BerPar.Datumig = (DateTime)m_Par.FizBizDatum;
                m_bv.Datumtol = m_Par.FizBizDatum;
                m_bv.Datumig = m_Par.FizBizDatum;
                m_bv.FizbizDatum = m_Par.FizBizDatum;
                m_bv.DevrovNev = m_Par.DevrovNev;
                ListaKezddat = (DateTime)m_Par.FizBizDatum;
                ListaVegdat = (DateTime)m_Par.FizBizDatum;
                m_BerPar.DevrovNev = m_Par.DevrovNev;
            }
            
            // Called only after both date windows have been assigned, so it works with the window
            // chosen just above.
            m_BerPar.GlobalisValtozoTolt();

            // Each run starts outside ledger mode with the ledger cleared. Rows of type 4 switch
            // ledger mode back on for their own evaluation.
            m_BerPar.Karton = 0;
            m_BerPar.Kapcsolva = kfej.Kapcsolva;
            m_BerPar.NegyedevesBerenKivuliAtad = m_Par.NegyedEvesBerenKivuliAtad;

            // The year comes from the start of the chosen window; Datumtol.Value throws if that
            // date was left unset.
            m_bv.Ev = Convert.ToInt16(m_bv.Datumtol.Value.Year);

            m_BerPar.KartonUrit();
            m_bv.ListaOpcio = (Int16)m_Par.DolgAlkSzures;
            // Joins the names of every unit in KijeloltSzervek, marked or not, with a comma and
            // space. Units A and B give "A, B", and an empty list gives an empty string.
            string vegleges = string.Empty;
            Boolean elsoe = true;
            foreach (MarkableSzervRecord szelem in KijeloltSzervek)
            {
                if (!elsoe)
                {
                    vegleges += ", ";
                }

                vegleges += szelem.SzervMegnev;
                elsoe = false;
            }

            m_bv.ListaSzervSzoveg = vegleges; 
         
            List<Bexsor> kepletek;

            try
            {
                // User-defined lists keep their row definitions in a separate table, and
                // EgyNyomtKitolt chooses their template path the same way. The empty name argument
                // selects the top-level rows rather than the rows of a repeating table.
                if (kfej.FelhasznaloiLista == 1)
                {
                    kepletek = dbclient.GetAllFelhBexsorToBexsor(kfej.KexFejId, "");
                }
                else
                {
                    kepletek = dbclient.GetAllBexsor(kfej.KexFejId, "");
                }

                var bexlista = new ObservableCollection<Bexsor>(kepletek);

                // Only the values 0, 1 and 2 are handled. Any other value writes no file, leaves
                // KiIrtDb unchanged and returns true.
                switch (kfej.Osszesit) //Ugy szűröm a listázandókat inkább, hogy lehessen tenni eléjük plusz feltételt, és elég azt csak egyszer, a legelején megnézni - jó lesz
                {
                    case 0 : //mindezt
                        // Zero employee and employment codes mean no single person, so formulas
                        // see every employment in Listazandok through the marked-employment list
                        // instead.
                        m_BerPar.DolgKod = 0;
                        m_BerPar.DolgAlkId = 0;
                        m_BerPar.KijeloltDolgozoAlkalmazasModok = true;
                        m_BerPar.KijeloltDolgozoAlkalmazasmodKodok = m_Listazandok.Select(d => d.DolgAlkId).ToList();
                        // The unit filter is cleared first so that codes from an earlier run do
                        // not carry over. Filter modes 2 and 3 both restrict it to the codes of
                        // the marked units, and any other mode leaves it empty and switched off.
                        m_BerPar.KijeloltSzervezetiEgysegekOVOK = 0;
                        m_BerPar.KijeloltSzervezetiEgysegKodokOVOK.Clear();
                        switch (Par.DolgAlkSzures)
                        {
                            case 2:
                                m_BerPar.KijeloltSzervezetiEgysegekOVOK = 1;
                                m_BerPar.KijeloltSzervezetiEgysegKodokOVOK = m_KijeloltSzervek.Where(sz => sz.SzervKijelolt)
                                    .Select(sz => sz.SzervKod).ToList();
                                break;
                            case 3:
                                m_BerPar.KijeloltSzervezetiEgysegekOVOK = 1;
                                m_BerPar.KijeloltSzervezetiEgysegKodokOVOK = m_KijeloltSzervek.Where(sz => sz.SzervKijelolt)
                                    .Select(sz => sz.SzervKod).ToList();
                                break;
                        }
                        // Only one file is written, so the file-name part is empty and KiIrtDb
                        // grows by exactly one.
                        sikerult = EgyNyomtKitolt(kfej, 0, 0, bexlista, ref errormess, string.Empty, ListaKezddat, ListaVegdat);
                        m_KiIrtDb++;
                        break;
                    case 1: //dolgozónként 1-1 fájl
                        // Distinct employee codes, so an employee with several employments still
                        // gets one file. Pairs (5,10), (5,12) and (7,20) produce files for
                        // employees 5 and 7 only.
                        var dolgkodok = m_Listazandok.Select(d => d.DolgKod).Distinct().ToList();

                        foreach (int dkod in dolgkodok)
                        {
                            m_BerPar.DolgKod = dkod;
                            m_bv.DolgKod = dkod;
                            m_BerPar.DolgAlkId = 0;
                            m_bv.DolgAlkId = 0;
                            // Must follow the DolgKod assignment, since it sets up the
                            // post-processing number sequence for the employee just chosen.
                            m_BerPar.DolgSzamsorListakhoz(); //Ez beállítja az utófeldolgozó számsort
                            // The progress text is the list name plus the employee's name. A true
                            // return means the user cancelled, so the method stops at once with
                            // false; the finally block still closes the current writer.
                            if (ProgressDialog.ProgressDialog.ReportWithCancellationCheck(bw, we, kfej.Megnevezes + " " + m_bv.ValtErtek("NEV")))
                                return false;
                            // The call stands left of && so that every remaining employee is still
                            // processed after a failure, while any single false makes the overall
                            // result false. errormess keeps the text of the most recent failure.
                            sikerult = EgyNyomtKitolt(kfej, dkod, 0, bexlista, ref errormess, "_" + m_bv.ValtErtek("NEV") + "_", ListaKezddat, ListaVegdat) && sikerult;
                            m_KiIrtDb++;
                        }
                        break;
                    case 2: //dolgozó és jogviszonyként 1-1 fájl
                        // For linked employments, pairs are grouped by employee and link key,
                        // keeping the highest employment id. Rows (5, link 1, id 10) and (5, link
                        // 1, id 12) become one file for id 12.
                        if (kfej.Kapcsolva == 1)
                        {
                            var kapcsoltak = m_Listazandok.GroupBy(k => new { k.DolgKod, k.AlkKapcs })
                                .Select(r => new DolgDolgalk { DolgKod = r.Key.DolgKod, AlkKapcs = r.Key.AlkKapcs, DolgAlkId = r.Max(z => z.DolgAlkId) }).ToList();
                            foreach (DolgDolgalk dkodok in kapcsoltak)
                            {
                                m_BerPar.DolgKod = dkodok.DolgKod;
                                m_bv.DolgKod = dkodok.DolgKod;
                                m_BerPar.DolgAlkId = dkodok.DolgAlkId;
                                m_bv.DolgAlkId = dkodok.DolgAlkId;
                                // The per-person fill goes through DolgKod and DolgAlkId, so the
                                // multi-employment filter set up for the combined case is switched
                                // off.
                                m_BerPar.KijeloltDolgozoAlkalmazasModok = false;
                                m_BerPar.DolgSzamsorListakhoz();
                                m_BerPar.KapcsoltDolgAlkLevalogat(); //Csak a legmagasabb alkalmazásmódot tartja meg
                                if (ProgressDialog.ProgressDialog.ReportWithCancellationCheck(bw, we, kfej.Megnevezes + " " + m_bv.ValtErtek("NEV")))
                                    return false;
                                // The file-name part adds the employment's alkmin_kod after the
                                // employee's name, so separate employments of one person get
                                // distinct files.
                                sikerult = EgyNyomtKitolt(kfej, dkodok.DolgKod, dkodok.DolgAlkId, bexlista, ref errormess, "_" + m_bv.ValtErtek("NEV") + "_" + m_bv.DolgAlkAdat.alkmin_kod + "_", ListaKezddat, ListaVegdat) && sikerult;
                                m_KiIrtDb++;
                            }
                        }
                        else{
                            // Without linking, each entry of Listazandok produces its own file and
                            // duplicate entries are not removed.
                            foreach (DolgDolgalk dkodok in m_Listazandok)
                            {
                                m_BerPar.DolgKod = dkodok.DolgKod;
                                m_bv.DolgKod = dkodok.DolgKod;
                                m_BerPar.DolgAlkId = dkodok.DolgAlkId;
                                m_bv.DolgAlkId = dkodok.DolgAlkId;
                                m_BerPar.KijeloltDolgozoAlkalmazasModok = false;
                                m_BerPar.DolgSzamsorListakhoz();
                                if (ProgressDialog.ProgressDialog.ReportWithCancellationCheck(bw, we, kfej.Megnevezes + " " + m_bv.ValtErtek("NEV")))
                                    return false;
                                sikerult = EgyNyomtKitolt(kfej, dkodok.DolgKod, dkodok.DolgAlkId, bexlista, ref errormess, "_" + m_bv.ValtErtek("NEV") + "_" + m_bv.DolgAlkAdat.alkmin_kod + "_", ListaKezddat, ListaVegdat) && sikerult;
                                m_KiIrtDb++;
                            }
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                // The full exception text, including the stack trace, replaces any message set by
                // an earlier file.
                errormess = e.ToString();
                sikerult = false;
            }
            finally
            {
                // Closes only the writer of the most recently started file, because each
                // EgyNyomtKitolt call replaced exc.
                if (exc != null)
                {
                    exc.Close();
                }
            }
            return sikerult;
        }

        /// <summary>
        /// Fills one template for one employee and employment, where 0 in either means every listed
        /// one. fileinf is inserted into the XLSX file name. ListaKezddat and ListaVegdat are the
        /// window restored before evaluations, because repeating tables change the shared dates.
        /// The method returns false on an evaluation error, a non-boolean condition, a writer error
        /// or an exception. Except after a non-boolean condition, the file is still finished and
        /// saved when a row fails.
        /// </summary>
        public bool EgyNyomtKitolt(EditableKexfejRecord kfej , int dolgkod, int dolgalkid, ObservableCollection<Bexsor> kepletek, ref string errormess, string fileinf, DateTime ListaKezddat, DateTime ListaVegdat)
        {
            bool sikerult = true;
            String errmess;
            Boolean ervenyes;
            KexsorParameter exs;

            KifejezesKiertekeloLib.Ertek eredmeny;
            // These three settings are overwritten for each row of a repeating table. They are
            // saved here and restored after each table and again in finally, so later rows and
            // later calls start from the values the caller set.
            var eredetiKapcsolva = m_BerPar.Kapcsolva;
            var eredetiSzamfejtdat = m_BerPar.Szamfejtdat;
            var eredetiIsmetlodesbol = m_BerPar.ListaSzamfejtesenkentIsmetlodesbolHivtak;

            try
            {
                // User-defined templates are stored with their full path, and built-in ones are
                // looked up by name in the template folder.
                if (kfej.FelhasznaloiLista == 1)
                {
                    exc = new BerCsvcreate(kfej.SablonNevEleresiUttal, prgvar.XlsPass);
                }
                else
                {
                    exc = new BerCsvcreate(mproc.TemplatePath() + kfej.Sablonnev,  prgvar.XlsPass);
                }

                // Formats 0, 2 and 3 produce PDF. A GUID name in the temporary folder keeps
                // repeated or parallel fills from overwriting each other, and the real destination
                // is left to whoever merges the saved files. Every other format writes XLSX.
                if (m_Par.Formatum == 0 || m_Par.Formatum == 2 || m_Par.Formatum == 3 ) //Pdf
                {
                    exc.FileName = prgvar.ListaDirCegTemp + string.Format("{0}.pdf", Guid.NewGuid());
                }
                else
                {
                    if (kfej.FelhasznaloiLista == 1)
                    {
                        // A single-file user-defined list uses the name preset by the caller.
                        // Otherwise the name is the folder, the list name, an underscore, fileinf
                        // and today's date as yy.MM.dd, so list "L" with fileinf "_X_" gives
                        // "L__X_" followed by the date and ".xlsx".
                        if (kfej.Osszesit == 0)
                        {
                            exc.FileName = m_listafilenev;
                        }
                        else
                        {
                            exc.FileName = XlsxDir + kfej.Megnevezes + "_" + fileinf + DateTime.Today.ToString("yy.MM.dd") + ".xlsx";
                        }
                    }
                    else
                    {
                        exc.FileName = prgvar.ListaDirCeg + kfej.Megnevezes + "_" + fileinf + DateTime.Today.ToString("yy.MM.dd") + ".xlsx";
                    }
                    // Only the XLSX branch records the name, so after a PDF run the property still
                    // holds the previous value.
                    m_listafilenev = exc.FileName;
                 }

                Boolean kilep = false;

                // Definitions run in the order returned. Each one first switches to its own
                // worksheet, so rows of different sheets may be interleaved.
                foreach (Bexsor k in kepletek)
                {
                    exc.Sheetcsere((int) k.munkafuzet_id);

                    ervenyes = true;
                    // The per-unit filter that repeating tables split by unit set up is cleared
                    // for every row, so it never leaks into the rows that follow.
                    m_BerPar.KijeloltSzervezetiEgysegek = 0;
                    m_BerPar.KijeloltSzervezetiEgysegKodok.Clear();



                    // range_param holds the row's options, such as the display condition, ledger
                    // year and breakdown, and the true and false texts.
                    exs = dbclient.KexsorParameterXmlbol(k.range_param);

                    if (exs.FeltetelesenMegjelenitendo)
                    {
                        m_BerPar.Karton = 0; //Ez csak egy általános érték ezen a ponton, de type 2 és 3 esetén van összefüggés ezzel - s ez már helyesen lett visszaállítva/inicializálva
                        if (!string.IsNullOrWhiteSpace(exs.FeltetelKeplet))
                        {
                            // The file's employee and window are put back before the condition is
                            // evaluated, because an earlier repeating table may have left other
                            // values in the shared context.
                            m_BerPar.DolgAlkId = dolgalkid;
                            m_BerPar.DolgKod = dolgkod;
                            m_BerPar.Datumtol = ListaKezddat;
                            m_BerPar.Datumig = ListaVegdat;
                            m_KifKiert.Kifejezes = exs.FeltetelKeplet;
                            eredmeny = m_KifKiert.Kiertekeles();
                            // A null result leaves ervenyes true, so the row is written as if it
                            // had no condition.
                            if (eredmeny != null)
                            {
                                if (eredmeny.ErtekTipus == Ertek.Tipus.LogikaiErtek)
                                {
                                       ervenyes = eredmeny.LogikaiErtek;
                                       if (eredmeny.LogikaiErtek == false && k.range_type != 5) //Ha hamissal tér vissza és nem feltételes szöveges sor, akkor lépjünk
                                       {
                                           continue;
                                       }
                                }
                                else
                                {
                                    // A condition that returns anything other than a boolean stops
                                    // the fill without saving. The message names the range, or its
                                    // column and row joined when it has no name, followed by the
                                    // condition text.
                                    errormess = "Hibás a " + (string.IsNullOrWhiteSpace(k.range_name) ? k.range_col1 + k.range_row1 : k.range_name) + " feltétel képlete " + Environment.NewLine + exs.FeltetelKeplet;
                                    return false;
                                }
                            }
                        }
                    }

                    // Types 4, 5 and 6 are handled as well, and any other type writes nothing for
                    // its row.
                    switch (k.range_type) //Lehetséges értékei 0-ás konstans 1-es kiszámoltatós 2-es paraméteres többsor 3-as ismétlődő segédoldalas
                    {
                        case 0:
                            m_bv.DolgKod = dolgkod;
                            m_bv.DolgAlkId = dolgalkid;
                            m_bv.Datumtol = ListaKezddat;
                            m_bv.Datumig = ListaVegdat;
                            // Mode 0 substitutes the variables into the template text for this
                            // employee and employment, and the result is written as text.
                            string eredms = m_bv.ValtozoKivalt(k.range_keplet, dolgkod, dolgalkid, 0, false);
                            exc.CellaIr(k.range_name, k.range_row1, k.range_col1, eredms);
                            break;
                        case 6: //Textboxos tipus
                            m_bv.DolgKod = dolgkod;
                            m_bv.DolgAlkId = dolgalkid;
                            m_bv.Datumtol = ListaKezddat;
                            m_bv.Datumig = ListaVegdat;
                            // The substituted text goes into the text box named by range_name
                            // rather than into a cell.
                            string ertek = m_bv.ValtozoKivalt(k.range_keplet, dolgkod, dolgalkid, 0, false);
                            exc.TextboxIr(k.range_name, ertek);
                            break;
                        case 5: //Feltételes szöveges tipus
                            // A row of this type without a condition always gets IgazSzoveg, since
                            // ervenyes starts out true.
                            if (ervenyes)
                                exc.CellaIr(k.range_name, k.range_row1, k.range_col1, exs.IgazSzoveg);
                            else
                                exc.CellaIr(k.range_name, k.range_row1, k.range_col1, exs.HamisSzoveg);
                            break;

                        case 1: //Képletsor
                            // Ledger mode is off, so the formula reads ordinary payroll values for
                            // the file's window.
                            m_BerPar.Karton = 0;
                            KifejezesKiertekeloLib.Ertek ertekr;
                            decimal ket = 0;
                            // An empty formula leaves the cell untouched.
                            if (!string.IsNullOrEmpty(k.range_keplet))
                            {
                                // The first character of the stored text is dropped before
                                // evaluation. A formula one character long leaves an empty
                                // expression.
                                m_KifKiert.Kifejezes = k.range_keplet.Substring(1, k.range_keplet.Length - 1);
                                m_BerPar.DolgKod = dolgkod;
                                m_BerPar.DolgAlkId = dolgalkid;
                                m_BerPar.Datumtol = ListaKezddat;
                                m_BerPar.Datumig = ListaVegdat;
                                
                                ertekr = m_KifKiert.Kiertekeles();

                                if (ertekr != null)
                                {
                                    // Text results are written as text and integer or floating
                                    // results as decimals. Any other result type, such as a
                                    // boolean, writes 0 because ket keeps its initial value.
                                    if (ertekr.ErtekTipus == Ertek.Tipus.SzovegErtek)
                                    {
                                        exc.CellaIr(k.range_name, k.range_row1, k.range_col1, ertekr.SzovegErtek);
                                    }
                                    else
                                    {
                                        if (ertekr.ErtekTipus == Ertek.Tipus.EgeszErtek)
                                            ket = Convert.ToDecimal(ertekr.EgeszErtek);
                                        else if (ertekr.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                                            ket = Convert.ToDecimal(ertekr.LebegopontosErtek);
                                        exc.CellaIr(k.range_name, k.range_row1, k.range_col1, ket);
                                    }
                                }
                                else
                                {
                                    // On failure the evaluator's message follows the formula text.
                                    // kilep ends the walk over definitions, but the file is still
                                    // finished and saved below and the method then returns false.
                                    errormess = k.range_keplet + " " + m_KifKiert.Hibauzenet; ;
                                    sikerult = false;
                                    kilep = true;
                                    break;
                                }
                            }

                            break;
                        case 4://kartonos kiszámolós
                            // Ledger mode pins the ledger to this employee and employment, and
                            // each cell of the named range gets its own month range.
                            m_BerPar.Karton = 1;
                            m_BerPar.KartonDolgKod = dolgkod;
                            m_BerPar.KartonDolgAlkId = dolgalkid;
                            KifejezesKiertekeloLib.Ertek ekc;
                            decimal kek = 0;
                            if (!string.IsNullOrEmpty(k.range_keplet))
                            {
                                m_KifKiert.Kifejezes = k.range_keplet.Substring(1, k.range_keplet.Length - 1);
                                m_BerPar.DolgKod = dolgkod;
                                m_BerPar.DolgAlkId = dolgalkid;
                                m_BerPar.Datumtol = ListaKezddat;
                                m_BerPar.Datumig = ListaVegdat;

                                List<CellRange> cells = exc.GetCellsInNamedRange(k.range_name);
                                // The ledger covers the single year stored in the row's options.
                                m_BerPar.KartonEvtol = exs.Ev;
                                m_BerPar.KartonEvig = exs.Ev;

                                // sorsz is the 1-based position of the cell within the named range
                                // and sets the months it covers. Breakdown 1 gives one month per
                                // cell. Breakdown 2 gives quarters, so cell 3 covers months 7 to
                                // 9. Breakdown 3 gives half-years, so cell 2 covers months 7 to
                                // 12. Breakdown 4 gives every cell the whole year. Any other value
                                // keeps the months that were last set.
                                short sorsz = 1;
                                foreach (CellRange xr in cells)
                                {
                                    // Called once per cell, before that cell's month range is set
                                    // and the formula is evaluated.
                                    m_BerPar.AdozasmodValtozoUrit();
                                    switch (exs.KartonBontas)
                                    {
                                        case 1:
                                            m_BerPar.KartonHotol = sorsz;
                                            m_BerPar.KartonHoig = sorsz;
                                            break;
                                        case 2:
                                            m_BerPar.KartonHotol = (short)(1 + ((sorsz - 1) * 3));
                                            m_BerPar.KartonHoig = (short) (sorsz * 3);
                                            break;
                                        case 3:
                                            m_BerPar.KartonHotol = (short)(1 + ((sorsz - 1) * 6));
                                            m_BerPar.KartonHoig = (short) (sorsz * 6);
                                            break;
                                        case 4:
                                            m_BerPar.KartonHotol = 1;
                                            m_BerPar.KartonHoig = 12;
                                            break;
                                    }

                                    ekc = m_KifKiert.Kiertekeles();
                                    

                                    if (ekc != null)
                                    {
                                        if (ekc.ErtekTipus == Ertek.Tipus.SzovegErtek)
                                        {
                                            exc.CellaIr(xr.Row, xr.Column, ekc.SzovegErtek);
                                        }
                                        else
                                        {
                                            if (ekc.ErtekTipus == Ertek.Tipus.EgeszErtek)
                                                kek = Convert.ToDecimal(ekc.EgeszErtek);
                                            else if (ekc.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                                                kek = Convert.ToDecimal(ekc.LebegopontosErtek);
                                            exc.CellaIr(xr.Row, xr.Column, kek);
                                        }
                                    }
                                    else
                                    {
                                        errormess = k.range_keplet + " " + m_KifKiert.Hibauzenet; ;
                                        sikerult = false;
                                        // Leaves the cell loop. The check below then turns the
                                        // failure into kilep, so no further definitions run.
                                        break;
                                    }

                                    sorsz++;
                                }
                                if (!sikerult)
                                {
                                    kilep = true;
                                    break;
                                }
                            }

                            break;

                        case 2: // Paraméteres feltételes soros
                                string jsonszam = k.range_keplet;
                                // range_keplet holds XML here: col elements describing the output
                                // columns and an optional sql element. A missing name, type or
                                // swift attribute throws, and the catch below ends the whole fill.
                                XElement minoszamsor = XElement.Parse(jsonszam);
                                List<excelxmlcol> kiircsak = new List<excelxmlcol>();
                                var xmlkiirt = from cs in minoszamsor.Elements("col")
                                            select cs;
                                foreach (var tr in xmlkiirt)
                                {
                                    excelxmlcol sor = new excelxmlcol();
                                    sor.name = tr.Attribute("name").Value;
                                    sor.type = tr.Attribute("type").Value;
                                    sor.swift = Convert.ToInt32(tr.Attribute("swift").Value);
                                    // rowswift is optional and defaults to 0.
                                    if (tr.Attribute("rowswift") != null)
                                        sor.rowswift = Convert.ToInt32(tr.Attribute("rowswift").Value);
                                    else
                                        sor.rowswift = 0;
                                    kiircsak.Add(sor);
                                }
                                XElement hardcode = minoszamsor.Element("sql");
                                // Without an sql element only the column list is read, and nothing
                                // is written for this row.
                                if (hardcode != null)
                                {
                                    // Mode 1 substitutes the variables into SQL text rather than
                                    // display text.
                                    string kiirsql = m_bv.ValtozoKivalt(hardcode.Value, dolgkod, dolgalkid, 1, false);
                                    string ellenoriz = kiirsql.ToLower();
                                    if (ellenoriz.Contains("drop") || ellenoriz.Contains("update") || ellenoriz.Contains("delete") || ellenoriz.Contains("insert"))
                                    {
                                        //Hírdetni nem kell ezt, csak nem csináljuk meg
                                    }
                                    else
                                    {
                                        // References to the shared database by its fixed name are
                                        // redirected to the common catalog of the company that was
                                        // opened.
                                        kiirsql = kiirsql.Replace("minovelkozos.dbo", prgvar.Cegnyitasbolcegadat.KozosCatalog + ".dbo");
                                        if (kfej.JogcimBeker == 1)
                                        {
                                            // Builds a quoted, comma-separated list with any
                                            // apostrophes doubled, so titles A and O'B become
                                            // 'A','O''B'. An empty selection replaces :jogcimek
                                            // with nothing.
                                            string jogcimkilist = string.Empty;
                                            Boolean first = true;
                                            foreach (string j in m_Par.KivalJogcimek)
                                            {
                                                if (!first)
                                                    jogcimkilist += ",";

                                                jogcimkilist += "'" + (j ?? string.Empty).Replace("'", "''") + "'";
                                                first = false;
                                            }

                                            kiirsql = kiirsql.Replace(":jogcimek", jogcimkilist);
                                        }

                                        if (kiirsql.Contains(":dolgalkok")) //Hogy csak azok szerepeljenek ahol valóban egyeznek a dolgozó által
                                        {

                                            // Zero for either code means no restriction. For
                                            // employee 5 with entries (5,10), (5,12) and (7,20),
                                            // the placeholder becomes "10,12".
                                            var conkodok = m_Listazandok.Where(li => (dolgkod == 0 || li.DolgKod == dolgkod) && (dolgalkid == 0 || li.DolgAlkId == dolgalkid))
                                                .Select(li => li.DolgAlkId).ToList();
                                        
                                            string alkodlist = string.Empty;
                                            Boolean second = true;
                                            foreach (int li in conkodok)
                                            {
                                                if (!second)
                                                    alkodlist += ",";

                                                alkodlist += li.ToString();
                                                second = false;
                                            }

                                            kiirsql = kiirsql.Replace(":dolgalkok", alkodlist);

                                        }


                                        // The using block closes the connection even when the
                                        // query throws. The date parameters kezdodat, zarodat and
                                        // fizbizdat are added only when set, so SQL that refers to
                                        // an unset one fails and the catch ends the fill.
                                        using (SqlConnection myConnection42 = new SqlConnection(prgvar.ConnectionString))
                                        {
                                            SqlCommand myCommand42 = new SqlCommand(kiirsql, myConnection42);
                                            if (m_Par.Datumtol != null)
                                                myCommand42.Parameters.Add(new SqlParameter("kezdodat", m_Par.Datumtol));

                                            if (m_Par.Datumig != null)
                                                myCommand42.Parameters.Add(new SqlParameter("zarodat", m_Par.Datumig));

                                            if (m_Par.FizBizDatum != null)
                                                myCommand42.Parameters.Add(new SqlParameter("fizbizdat", m_Par.FizBizDatum));

                                            myConnection42.Open();
                                            SqlDataReader mdr4 = myCommand42.ExecuteReader();
                                            //Ha nem volt egy rekord se, akkor itt vége a munkának
                                            if (mdr4.HasRows == true)
                                            {
                                                // The reader, the row definition and the column
                                                // layout together decide where each returned row
                                                // lands. An empty result writes nothing.
                                                exc.Rangewrite(mdr4, k, kiircsak);
                                            }
                                            myConnection42.Close();
                                        }
                                    }
                                }
                                break;
                        case 3: //Ismétlődő minősítés - itt nem a maszkon megyünk végig, hanem azt figyeljük, hogy ténylegesen mit kellene kiadnia

                                // Marks the named range that is copied once for each row of the
                                // table.
                                exc.IsmetlendoRangeBeallit(k.range_name);

                                int i;

                                i = 0;

                                List<Bexsor> segkepletek;

                                if (kfej.FelhasznaloiLista == 1)
                                {
                                    // Rows of the repeating table are stored under the parent's
                                    // range name, which is the name filter the top-level query
                                    // left empty.
                                    segkepletek = dbclient.GetAllFelhBexsorToBexsor(kfej.KexFejId, k.range_name);
                                }
                                else
                                {
                                    segkepletek = dbclient.GetAllBexsor(kfej.KexFejId, k.range_name);
                                }


                                if (segkepletek != null)
                                {
                                    // The same zero-means-any filter as :dolgalkok, giving the
                                    // employment ids whose data the table is built from.
                                    var ugynevezettlistaelem = m_Listazandok.Where(li => (dolgkod == 0 || li.DolgKod == dolgkod) && (dolgalkid == 0 || li.DolgAlkId == dolgalkid))
                                        .Select(li => li.DolgAlkId).ToList();

                                    // Each returned row becomes one repetition of the range, split
                                    // as TablazatBontas says: 4 per payroll header, 1 per
                                    // organisational unit, 3 with the option's linking.
                                    var sorok = dbclient.GetSzamfejtekForIsmtablazat(ugynevezettlistaelem, exs.TablazatBontas, ListaKezddat, ListaVegdat, exs.Kapcsolva);
                                
                                    foreach (IsmetlendoTablazatIsmAdat calimero in sorok)
                                    {
                                        // i is the 1-based row number exposed to formulas through
                                        // Sorsz.
                                        i++;

                                        // A new repetition is opened and copied to the helper area
                                        // before any row writes, because every write below goes
                                        // through the Seged methods.
                                        exc.UjIsmetles();
                                        exc.CopyIsmToSeged();

                                        m_bv.DolgKod = calimero.DolgKod;
                                        m_bv.DolgAlkId = calimero.DolgAlkId;
                                        if (exs.TablazatBontas == 4)
                                        {
                                            // For the per-header split, the window shrinks to the
                                            // header's own date and that header becomes the
                                            // calculation date. FejDatum must be set for this row.
                                            m_bv.Datumtol = calimero.FejDatum;
                                            m_bv.Datumig = calimero.FejDatum;
                                            m_bv.SzfejAdat = dbclient.GetSzfej(calimero.DolgAlkId, (DateTime)calimero.FejDatum);
                                            m_BerPar.Szamfejtdat = m_bv.SzfejAdat.fej_datum;
                                        }
                                        else if (exs.TablazatBontas == 1)
                                        {
                                            // For the per-unit split, Szervkod must be set, and
                                            // both the resolver and the evaluator filter to that
                                            // single unit.
                                            m_bv.SzervKod =(int)calimero.Szervkod;
                                        }
                                            
                                        m_bv.Sorsz = i;
                                        m_BerPar.DolgKod = calimero.DolgKod;
                                        m_BerPar.DolgAlkId = calimero.DolgAlkId;
                                        if (exs.TablazatBontas == 4)
                                        {
                                            m_BerPar.Datumtol = (DateTime)calimero.FejDatum;
                                            m_BerPar.Datumig = (DateTime)calimero.FejDatum;
                                            // The accounting start and end are copied only when
                                            // present. Otherwise they keep the values of an
                                            // earlier row or call.
                                            if (calimero.ElszKezd != null)
                                            {
                                                m_BerPar.ElszKezd = (DateTime) calimero.ElszKezd;
                                            }

                                            if (calimero.ElszVeg != null)
                                            {
                                                m_BerPar.ElszVeg = (DateTime)calimero.ElszVeg;
                                            }
                                            m_BerPar.ListaSzamfejtesenkentIsmetlodesbolHivtak = 1;
                                        }
                                        else if (exs.TablazatBontas == 1)
                                        {
                                            m_BerPar.KijeloltSzervezetiEgysegek = 1;
                                            m_BerPar.KijeloltSzervezetiEgysegKodok.Clear();
                                            m_BerPar.KijeloltSzervezetiEgysegKodok.Add((int)calimero.Szervkod);
                                        }
                                        // Runs after the employee and employment of this row are
                                        // set, so the number sequence matches that row.
                                        m_BerPar.DolgSzamsorListakhoz();
                                        
                                        // Only the linked split takes its linking from the row's
                                        // options, and every other split forces it off. The
                                        // original value is restored after the table.
                                        if (exs.TablazatBontas == 3)
                                        {
                                            m_BerPar.Kapcsolva = exs.Kapcsolva;
                                            if (exs.Kapcsolva == 1)
                                            {
                                                m_BerPar.KapcsoltDolgAlkLevalogat();
                                            }
                                        }
                                        else
                                        {
                                            m_BerPar.Kapcsolva = 0;
                                        }

                                        Boolean segkilep = false;

                                        // Rows of the table follow the top-level rules, but a
                                        // condition here is evaluated in the repeated row's
                                        // context without resetting the dates. Types 3 and 6 are
                                        // not handled here.
                                        foreach (Bexsor segk in segkepletek)
                                        {
                                            KexsorParameter exsp = dbclient.KexsorParameterXmlbol(segk.range_param);
                                            Boolean ervenyess = true;
                                            if (exsp.FeltetelesenMegjelenitendo)
                                            {
                                                m_BerPar.Karton = 0; //Ez csak egy általános érték ezen a ponton, de type 2 és 3 esetén van összefüggés ezzel - s ez már helyesen lett visszaállítva/inicializálva
                                                if (!string.IsNullOrWhiteSpace(exsp.FeltetelKeplet))
                                                {
                                                    m_KifKiert.Kifejezes = exsp.FeltetelKeplet;
                                                    eredmeny = m_KifKiert.Kiertekeles();
                                                    if (eredmeny != null)
                                                    {
                                                        if (eredmeny.ErtekTipus == Ertek.Tipus.LogikaiErtek)
                                                        {
                                                            ervenyess = eredmeny.LogikaiErtek;
                                                            if (eredmeny.LogikaiErtek == false && segk.range_type != 5) //Ha hamissal tér vissza és nem feltételes szöveges sor, akkor lépjünk
                                                            {
                                                                continue;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            errormess = "Hibás a " + (string.IsNullOrWhiteSpace(k.range_name) ? k.range_col1 + k.range_row1 : k.range_name) + " feltétel képlete " + Environment.NewLine + exsp.FeltetelKeplet;
                                                            return false;
                                                        }
                                                    }
                                                }
                                            }


                                            switch (segk.range_type)
                                            {
                                                case 0:
                                                    // Variables resolve for the repeated row's employee
                                                    // and employment, not for the file's.
                                                    string seg0eredm = m_bv.ValtozoKivalt(segk.range_keplet, calimero.DolgKod, calimero.DolgAlkId, 0, false);
                                                    // Cells in the helper area are located by range name
                                                    // only, so row and column are passed as null.
                                                    exc.SegedCellaIr(segk.range_name, null, null, seg0eredm);
                                                    break;
                                                case 5: //Feltételes szöveges tipus
                                                    if (ervenyess)
                                                        exc.SegedCellaIr(segk.range_name, null, null, exsp.IgazSzoveg);
                                                    else
                                                        exc.SegedCellaIr(segk.range_name, null, null, exsp.HamisSzoveg);
                                                    break;
                                                case 1: //Képletsor
                                                    m_BerPar.Karton = 0;
                                                    KifejezesKiertekeloLib.Ertek seg1ert;
                                                    decimal seg1kek = 0;
                                                    if (!string.IsNullOrEmpty(segk.range_keplet))
                                                    {
                                                        m_KifKiert.Kifejezes = segk.range_keplet.Substring(1, segk.range_keplet.Length - 1);
                                                    
                                                        seg1ert = m_KifKiert.Kiertekeles();

                                                        if (seg1ert != null)
                                                        {
                                                            if (seg1ert.ErtekTipus == Ertek.Tipus.SzovegErtek)
                                                            {
                                                                exc.SegedCellaIr(segk.range_name, null, null, seg1ert.SzovegErtek);
                                                            }
                                                            else
                                                            {
                                                                if (seg1ert.ErtekTipus == Ertek.Tipus.EgeszErtek)
                                                                    seg1kek = Convert.ToDecimal(seg1ert.EgeszErtek);
                                                                else if (seg1ert.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                                                                    seg1kek = Convert.ToDecimal(seg1ert.LebegopontosErtek);
                                                                exc.SegedCellaIr(segk.range_name, null, null, seg1kek);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            errormess = segk.range_keplet + " " + m_KifKiert.Hibauzenet; ;
                                                            sikerult = false;
                                                            // Ends the work for this repetition only. The
                                                            // remaining repetitions and the later top-level rows
                                                            // still run, and the method returns false.
                                                            segkilep = true;
                                                            break;
                                                        }
                                                    }
                                                    break;
                                                case 4://kartonos kiszámolós
                                                    m_BerPar.Karton = 1;
                                                    m_BerPar.KartonDolgKod = calimero.DolgKod;
                                                    m_BerPar.KartonDolgAlkId = calimero.DolgAlkId;
                                                    KifejezesKiertekeloLib.Ertek seg4ert;
                                                        decimal seg4kek = 0;
                                                    if (!string.IsNullOrEmpty(segk.range_keplet))
                                                    {
                                                        m_KifKiert.Kifejezes = segk.range_keplet.Substring(1, segk.range_keplet.Length - 1);

                                                        // The same month breakdown as the top-level ledger
                                                        // rows, applied to the repeated row's employee.
                                                        List<CellRange> cells = exc.GetCellsInNamedRange(segk.range_name);
                                                        m_BerPar.KartonEvtol = exsp.Ev;
                                                        m_BerPar.KartonEvig = exsp.Ev;
                                                        short sorsz = 1;
                                                        foreach (CellRange xr in cells)
                                                        {
                                                            m_BerPar.AdozasmodValtozoUrit();
                                                            switch (exsp.KartonBontas)
                                                            {
                                                                case 1:
                                                                    m_BerPar.KartonHotol = sorsz;
                                                                    m_BerPar.KartonHoig = sorsz;
                                                                    break;
                                                                case 2:
                                                                    m_BerPar.KartonHotol = (short)(1 + ((sorsz - 1) * 3));
                                                                    m_BerPar.KartonHoig = (short)(sorsz * 3);
                                                                    break;
                                                                case 3:
                                                                    m_BerPar.KartonHotol = (short)(1 + ((sorsz - 1) * 6));
                                                                    m_BerPar.KartonHoig = (short)(sorsz * 6);
                                                                    break;
                                                                case 4:
                                                                    m_BerPar.KartonHotol = 1;
                                                                    m_BerPar.KartonHoig = 12;
                                                                    break;
                                                            }

                                                            seg4ert = m_KifKiert.Kiertekeles();
                                                        

                                                            if (seg4ert != null)
                                                            {
                                                                if (seg4ert.ErtekTipus == Ertek.Tipus.SzovegErtek)
                                                                {
                                                                    exc.SegedCellaIr(xr.Row, xr.Column, seg4ert.SzovegErtek);
                                                                }
                                                                else
                                                                {
                                                                    if (seg4ert.ErtekTipus == Ertek.Tipus.EgeszErtek)
                                                                        seg4kek = Convert.ToDecimal(seg4ert.EgeszErtek);
                                                                    else if (seg4ert.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                                                                        seg4kek = Convert.ToDecimal(seg4ert.LebegopontosErtek);
                                                                    exc.SegedCellaIr(xr.Row, xr.Column, seg4kek);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                errormess = segk.range_keplet + " " + m_KifKiert.Hibauzenet; ;
                                                                sikerult = false;
                                                                break;
                                                            }

                                                            sorsz++;
                                                        }
                                                        if (!sikerult)
                                                        {
                                                            segkilep = true;
                                                            break;
                                                        }
                                                    }
                                                    break;
                                                case 2:

                                                    // Works like the top-level SQL rows, except that
                                                    // :dolgalkok is not replaced and the substitution
                                                    // uses the repeated row's employee.
                                                    XElement minoszamsor2 = XElement.Parse(segk.range_keplet);
                                                    List<excelxmlcol> kiircsak2 = new List<excelxmlcol>();
                                                    var xmlkiirt2 = from cs in minoszamsor2.Elements("col")
                                                                   select cs;
                                                    foreach (var tr in xmlkiirt2)
                                                    {
                                                        excelxmlcol sor = new excelxmlcol();
                                                        sor.name = tr.Attribute("name").Value;
                                                        sor.type = tr.Attribute("type").Value;
                                                        sor.swift = Convert.ToInt32(tr.Attribute("swift").Value);
                                                        if (tr.Attribute("rowswift") != null)
                                                            sor.rowswift = Convert.ToInt32(tr.Attribute("rowswift").Value);
                                                        else
                                                            sor.rowswift = 0;
                                                        kiircsak2.Add(sor);
                                                    }
                                                    XElement hardcode2 = minoszamsor2.Element("sql");
                                                    if (hardcode2 != null)
                                                    {
                                                        string kiirsql = m_bv.ValtozoKivalt(hardcode2.Value, calimero.DolgKod, calimero.DolgAlkId, 1, false);
                                                        string ellenoriz = kiirsql.ToLower();
                                                        if (ellenoriz.Contains("drop") || ellenoriz.Contains("update") || ellenoriz.Contains("delete") || ellenoriz.Contains("insert"))
                                                        {
                                                            //Hírdetni nem kell ezt, csak nem csináljuk meg
                                                        }
                                                        else
                                                        {
                                                            kiirsql = kiirsql.Replace("minovelkozos.dbo", prgvar.Cegnyitasbolcegadat.KozosCatalog + ".dbo");
                                                            if (kfej.JogcimBeker == 1)
                                                            {
                                                                string jogcimkilist = string.Empty;
                                                                Boolean first = true;
                                                                foreach (string j in m_Par.KivalJogcimek)
                                                                {
                                                                    if (!first)
                                                                        jogcimkilist += ",";

                                                                    jogcimkilist += "'" + (j ?? string.Empty).Replace("'", "''") + "'";
                                                                    first = false;
                                                                }

                                                                kiirsql = kiirsql.Replace(":jogcimek", jogcimkilist);
                                                            }

                                                            using (SqlConnection myConnection42 = new SqlConnection(prgvar.ConnectionString))
                                                            {
                                                                SqlCommand myCommand42 = new SqlCommand(kiirsql, myConnection42);
                                                                if (m_Par.Datumtol != null)
                                                                    myCommand42.Parameters.Add(new SqlParameter("kezdodat", m_Par.Datumtol));

                                                                if (m_Par.Datumig != null)
                                                                    myCommand42.Parameters.Add(new SqlParameter("zarodat", m_Par.Datumig));

                                                                if (m_Par.FizBizDatum != null)
                                                                    myCommand42.Parameters.Add(new SqlParameter("fizbizdat", m_Par.FizBizDatum));

                                                                myConnection42.Open();
                                                                SqlDataReader mdr4 = myCommand42.ExecuteReader();
                                                                //Ha nem volt egy rekord se, akkor itt vége a munkának
                                                                if (mdr4.HasRows == true)
                                                                {
                                                                    // Written into the helper area of the current
                                                                    // repetition.
                                                                    exc.SegedRangewrite(mdr4, segk, kiircsak2);
                                                                }
                                                                myConnection42.Close();
                                                            }
                                                        }
                                                    }

                                                    break;
                                            }

                                            if (segkilep)
                                                break;
                                        }
                                        // Closes the current repetition before the next table row
                                        // opens a new one.
                                        exc.IsmetlendoVege();
                                    }
                                    // Restored right after the table, so top-level rows that
                                    // follow see the caller's linking, calculation date and flag
                                    // again.
                                    m_BerPar.Kapcsolva = eredetiKapcsolva;
                                    m_BerPar.Szamfejtdat = eredetiSzamfejtdat;
                                    m_BerPar.ListaSzamfejtesenkentIsmetlodesbolHivtak = eredetiIsmetlodesbol;
                                }
                                break;
                    } //switch vége

                    if (kilep)
                        break;
                } //Ez meg a végigmenés a képleteken vége

                // Finishes the repetition handling after every definition has run, or after the
                // walk stopped early.
                exc.IsmetlesVege();

                // Removes the template's background colouring when the run options ask for it.
                if (m_Par.HatterNemKell)
                {
                    exc.BackroundToWhite();
                }

                // Hides rows for the template's zero-value column only when the run options ask
                // for it. The row-display column below is applied on every run in which the
                // template names one.
                if (m_Par.CsakNullaNemKell)
                {
                    if (!string.IsNullOrWhiteSpace(kfej.NullaMegjelFeltetelOszlop))
                    {
                        exc.HideNullRows(kfej.NullaMegjelFeltetelOszlop);
                    }

                }

                if (!string.IsNullOrWhiteSpace(kfej.SorMegjelFeltetelOszlop))
                {
                    exc.HideNullRows(kfej.SorMegjelFeltetelOszlop);
                }

                
                if (m_Par.Formatum == 0 || m_Par.Formatum == 2 || m_Par.Formatum == 3) //Pdf
                {
                    // EgyoldalasLista set to 1 asks for one-page output. The path goes into both
                    // merge lists for the caller to use.
                    exc.SaveasPdf(kfej.EgyoldalasLista == 1);
                    m_OsszefuzendoPdfk.Add(exc.FileName);
                    m_OsszefuzendokCimzetthez.Add(exc.FileName);
                }
                else
                {
                    exc.SaveasXlsx();

                }




                // The writer gathers errors of its own rather than throwing, so its message is
                // checked after saving and replaces errormess.
                errmess = exc.ErrorMess;
                if (!string.IsNullOrEmpty(errmess))
                {
                    errormess = errmess;
                    sikerult = false;
                }
                





            }

            catch (Exception e)
            {
                // Any exception, including XML parsing, a failed cast, or an empty name range,
                // ends the fill with its full text in errormess.
                errormess = e.ToString();
                sikerult = false;
            }


            finally
            {
                // Runs on every exit, including the early return after a bad condition, so the
                // next call starts from the caller's settings.
                m_BerPar.Kapcsolva = eredetiKapcsolva;
                m_BerPar.Szamfejtdat = eredetiSzamfejtdat;
                m_BerPar.ListaSzamfejtesenkentIsmetlodesbolHivtak = eredetiIsmetlodesbol;
            }

            return sikerult;
        }


        /// <summary>
        /// Writes a copy of the template showing each definition's raw formula text instead of
        /// computed values. This always uses the built-in definitions table and template folder,
        /// and the writer is closed in finally.
        /// </summary>
        public bool EgyListaKepletKiir(EditableKexfejRecord kfej, ref string errormess)
        {
            bool sikerult = true;
            errormess = string.Empty;
            try
            {
                List<Bexsor> kepletek;

                kepletek = dbclient.GetAllBexsor(kfej.KexFejId, "");

                var bexlista = new ObservableCollection<Bexsor>(kepletek);

                sikerult = EgyNyomtKitoltKeplettel(kfej, bexlista, ref errormess);

            }
            catch (Exception e)
            {
                errormess = e.ToString();
                sikerult = false;
            }
            finally
            {
                if (exc != null)
                {
                    exc.Close();
                }
            }
            return sikerult;
        }

        /// <summary>
        /// Writes formula text in blue into a fresh copy of the template and saves it as XLSX.
        /// Nothing is evaluated and no report SQL runs; only the definition lookups reach the
        /// database. The writer is left open for the caller to close.
        /// </summary>
        public bool EgyNyomtKitoltKeplettel(EditableKexfejRecord kfej, ObservableCollection<Bexsor> kepletek, ref string errormess)
        {
            bool sikerult = true;
            string errmess;

            try
            {
                
                    exc = new BerCsvcreate(mproc.TemplatePath() + kfej.Sablonnev, prgvar.XlsPass);

                    // The name is the list name, "_Képletekkel_" and today's date as yyMMdd,
                    // without the dots used in EgyNyomtKitolt.
                    exc.FileName = prgvar.ListaDirCeg + kfej.Megnevezes + "_Képletekkel" + "_" + DateTime.Today.ToString("yyMMdd") + ".xlsx";

                    m_listafilenev = exc.FileName;


                foreach (Bexsor k in kepletek)
                {
                    exc.Sheetcsere((int) k.munkafuzet_id);


                    KexsorParameter exs = dbclient.KexsorParameterXmlbol(k.range_param);


                    // A display condition is shown in front of the formula and joined with " | ",
                    // so condition X>0 with formula =Y gives "Feltétel:X>0 | =Y". With no
                    // condition, only the formula is written.
                    string bongyolult = string.Empty;
                    if (exs.FeltetelesenMegjelenitendo)
                    {
                        m_BerPar.Karton = 0;
                        if (!string.IsNullOrWhiteSpace(exs.FeltetelKeplet))
                        {
                            bongyolult = "Feltétel:" + exs.FeltetelKeplet;
                        }

                    }

                    switch (k.range_type) //Lehetséges értékei 0-ás konstans 1-es kiszámoltatós 2-es paraméteres többsor 3-as ismétlődő segédoldalas
                    {
                        case 0:
                            // Types 0 and 5 write even an empty formula, while types 1 and 4 leave
                            // the cell untouched when the formula is empty. Type 6 text boxes are
                            // not shown in this view.
                            string vizsga0 = string.IsNullOrWhiteSpace(bongyolult) ? k.range_keplet : bongyolult + " | " + k.range_keplet;
                            exc.CellaFontColor(k.range_name, k.range_row1, k.range_col1, Color.Blue);
                            exc.CellaIr(k.range_name, k.range_row1, k.range_col1, vizsga0);
                            break;
                        case 5: //Feltételes szöveges tipus
                            string vizsga5 = string.IsNullOrWhiteSpace(bongyolult) ? k.range_keplet : bongyolult + " | " + k.range_keplet;
                            exc.CellaFontColor(k.range_name, k.range_row1, k.range_col1, Color.Blue);
                            exc.CellaIr(k.range_name, k.range_row1, k.range_col1, vizsga5);
                            break;
                        case 1: //Képletsor


                            if (!string.IsNullOrEmpty(k.range_keplet))
                            {
                                string vizsga1 = string.IsNullOrWhiteSpace(bongyolult) ? k.range_keplet : bongyolult + " | " + k.range_keplet;
                                exc.CellaFontColor(k.range_name, k.range_row1, k.range_col1, Color.Blue);
                                exc.CellaIr(k.range_name, k.range_row1, k.range_col1, vizsga1);
                            }

                            break;
                        case 4://kartonos kiszámolós


                            if (!string.IsNullOrEmpty(k.range_keplet))
                            {
                                string vizsga4 = string.IsNullOrWhiteSpace(bongyolult) ? k.range_keplet : bongyolult + " | " + k.range_keplet;
                                exc.CellaFontColor(k.range_name, k.range_row1, k.range_col1, Color.Blue);
                                exc.CellaIr(k.range_name, k.range_row1, k.range_col1, vizsga4);

                            }

                            break;

                        case 2: // Paraméteres feltételes soros 
                            // The SQL definition goes into the first cell of the named range.
                            // First throws when the range has no cells, and the catch reports it.
                            List<CellRange> cells = exc.GetCellsInNamedRange(k.range_name);
                            CellRange korcella = cells.First();
                            string vizsga2 = string.IsNullOrWhiteSpace(bongyolult) ? k.range_keplet : bongyolult + " | " + k.range_keplet;
                            exc.CellaFontColor(k.range_name, k.range_row1, k.range_col1, Color.Blue);
                            exc.CellaIr(korcella.Row, korcella.Column, vizsga2);


                            break;
                        case 3: //Ismétlődő minősítés


                            // Only one repetition is opened, so each row of the table appears once
                            // with its formula text.
                            exc.IsmetlendoRangeBeallit(k.range_name);
                            
                            exc.UjIsmetles();
                            exc.CopyIsmToSeged();

                            List<Bexsor> segkepletek;

                            segkepletek = dbclient.GetAllBexsor(kfej.KexFejId, k.range_name);
                            
                                if (segkepletek != null)
                            {

                               
                                foreach (Bexsor segk in segkepletek)
                                {


                                    KexsorParameter exsp = dbclient.KexsorParameterXmlbol(segk.range_param);

                                    // Conditions on table rows get their own prefix, so they can
                                    // be told apart from top-level conditions.
                                    string bongyolus = string.Empty;
                                    if (exsp.FeltetelesenMegjelenitendo)
                                    {
                                        if (!string.IsNullOrWhiteSpace(exsp.FeltetelKeplet))
                                        {
                                            bongyolus = "Alárendelt sor feltétel:" + exsp.FeltetelKeplet;
                                        }

                                    }

                                    switch (segk.range_type)
                                    {
                                        case 0:
                                            string segvizsga0 = string.IsNullOrWhiteSpace(bongyolus) ? segk.range_keplet : bongyolus + " | " + segk.range_keplet;
                                            exc.SegedCellaFontColor(segk.range_name, null, null, Color.Blue);
                                            exc.SegedCellaIr(segk.range_name, null, null, segvizsga0); 
                                            break;
                                        case 5: //Feltételes szöveges tipus
                                            string segvizsga5 = string.IsNullOrWhiteSpace(bongyolus) ? segk.range_keplet : bongyolus + " | " + segk.range_keplet;
                                            exc.SegedCellaFontColor(segk.range_name, null, null, Color.Blue);
                                            exc.SegedCellaIr(segk.range_name, null, null, segvizsga5);
                                            break;
                                        case 1: //Képletsor
                                           
                                            if (!string.IsNullOrEmpty(segk.range_keplet))
                                            {
                                                string segvizsga1 = string.IsNullOrWhiteSpace(bongyolus) ? segk.range_keplet : bongyolus + " | " + segk.range_keplet;

                                                exc.SegedCellaFontColor(segk.range_name, null, null, Color.Blue);
                                                exc.SegedCellaIr(segk.range_name, null, null, segvizsga1);
                                            }
                                           
                                            break;
                                        case 4://kartonos kiszámolós
                                    
                                            if (!string.IsNullOrEmpty(segk.range_keplet))
                                            {
                                                string segvizsga4 = string.IsNullOrWhiteSpace(bongyolus) ? segk.range_keplet : bongyolus + " | " + segk.range_keplet;

                                                exc.SegedCellaFontColor(segk.range_name, null, null, Color.Blue);
                                                exc.SegedCellaIr(segk.range_name, null, null, segvizsga4);

                                            }
                                            
                                            break;
                                        case 2:
                                                // Same first-cell rule as the top-level SQL rows,
                                                // applied in the helper area.
                                                List<CellRange> cells2 = exc.GetCellsInNamedRange(segk.range_name);
                                                CellRange korcella2 = cells2.First();
                                            string segvizsga2 = string.IsNullOrWhiteSpace(bongyolus) ? segk.range_keplet : bongyolus + " | " + segk.range_keplet;
                                            exc.SegedCellaFontColor(segk.range_name, null, null, Color.Blue);
                                            exc.SegedCellaIr(korcella2.Row, korcella2.Column, segvizsga2);
                                            break;
                                    }
                                }

                                exc.IsmetlendoVege();
                            }

                            break;
                    } //switch vége
                } //Ez meg a végigmenés a képleteken vége

                // Closes the repetition handling once, after all definitions have been written.
                exc.IsmetlesVege();

                
                
                  // Always saved as XLSX, whatever format the run options request.
                  exc.SaveasXlsx();
                
                

                // A message gathered by the writer turns the result into false, even though the
                // file was saved.
                errmess = exc.ErrorMess;
                if (!string.IsNullOrEmpty(errmess))
                {
                    errormess = errmess;
                    sikerult = false;
                }

            }

            catch (Exception e)
            {
                errormess = e.ToString();
                sikerult = false;
            }


            return sikerult;
        }


    }
}
