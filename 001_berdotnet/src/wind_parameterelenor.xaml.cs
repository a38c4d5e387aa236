/*
 * Compares the parameter setup kept in ber32 Paradox tables under Ber32Dir with the setup dbclient
 * returns for Ev, and reports each difference. Three click handlers each cover one area: Alkmod,
 * Csoport, Jogcim and Parameter rows; ApehNyomtKeplet fields; FeladParam rows. Each one reads its
 * ber32 tables through the Jet OLE DB provider, loads the matching lists from dbclient, pairs the
 * two sides by key and turns every mismatch into a ParamEllenor with its own hibatipus code.
 * Records that dbclient.ParamEllenorLetezik reports for m_Ev are skipped, and the rest collect in
 * the shared m_paramhibak and are shown in a ParameterHibaPopup. A fourth handler reopens that
 * popup with the stored records.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Data.OleDb;
using berdotnet.tools;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_parameterelenor.xaml
    /// </summary>
    public partial class wind_parameterelenor : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Data access object passed in by the constructor. Every handler uses it for the .net
        /// lists and for the existence checks on each ParamEllenor, and AnykParButton_Click also
        /// uses it to convert row settings to and from sorparam. No handler checks it for null, so
        /// the control needs a live instance from the start.
        /// </summary>
        private berdataprovider dbclient = null;
        /// <summary>
        /// Backing field of Ev. Every handler reads it at click time: to build the ber32 table
        /// names (B, then m_Ev, then a suffix), to query dbclient and to set ev on each
        /// ParamEllenor. The value m_Ev - 1 is the second argument of the two-argument
        /// ParamEllenorLetezik call.
        /// </summary>
        private short m_Ev;
        /// <summary>
        /// Backing field of Ber32Dir. Its kozos subfolder is the OLE DB data source, and its KOZOS
        /// subfolder prefixes every table path. Handlers read it at click time, so a folder picked
        /// with buttondir_Click applies to the next check without rebuilding the control.
        /// </summary>
        private string m_Ber32Dir;
        /// <summary>
        /// Shared result list for all four handlers. Each handler clears it before filling it and
        /// then passes this same field to ParameterHibaPopup. Contents from one run stay here until
        /// the next run starts, and an exception midway leaves the partial list here without
        /// showing it.
        /// </summary>
        ObservableCollection<MarkableParameterHibaRecord> m_paramhibak = new ObservableCollection<MarkableParameterHibaRecord>();
        /// <summary>
        /// Raised by the Ev and Ber32Dir setters so that bindings on this DataContext reread the
        /// value. The constructor writes the backing fields directly and raises nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Stores the data provider and seeds the two working values: m_Ev from
        /// prgvar.Aktidoszak_id and m_Ber32Dir from the workstation parameter ImportFolder. Nothing
        /// is read from ber32 or dbclient here; all reading happens in the click handlers.
        /// </summary>
        public wind_parameterelenor(berdataprovider DBClient)
        {
            InitializeComponent();
            // Makes this instance the binding source, so XAML bindings on Ev, Ber32Dir and
            // Idoszakok resolve against the properties below. It is set before m_Ev and m_Ber32Dir
            // get their values, and those two writes bypass the setters, so no change notification
            // follows them.
            DataContext = this;
            dbclient = DBClient;
            // Starts from whatever prgvar.Aktidoszak_id holds when the control is built. Later
            // changes to prgvar do not reach this field; only the Ev setter changes it.
            m_Ev = prgvar.Aktidoszak_id;
            xml_parameterek xp = new xml_parameterek();
            // The folder comes from xml_parameterek.Munkaallomas_Paramread with the key
            // ImportFolder and prgvar.AbsPath(). The returned string is used unchanged as the
            // start of every Paradox path, so an empty value makes the paths begin with \KOZOS.
            m_Ber32Dir = xp.Munkaallomas_Paramread("ImportFolder", prgvar.AbsPath());
        }

        /// <summary>
        /// Read-only pass-through to prgvar.idoszakok. It raises no notification, and List&lt;T&gt;
        /// raises no collection-change events, so a binding only shows items that are in that list
        /// when it reads the property.
        /// </summary>
        public List<idoszakwidthparams> Idoszakok
        {
            get
            {
                return prgvar.idoszakok;
            }
        }

        /// <summary>
        /// The value every check uses to pick its ber32 tables and its dbclient data. The setter
        /// stores the value and raises PropertyChanged with the literal name Ev on every
        /// assignment, even when the value is unchanged. Renaming the property means updating that
        /// string too.
        /// </summary>
        public short Ev
        {
            get
            {
                return m_Ev;
            }
            set
            {
                m_Ev = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Ev"));
                }
            }

        }

        /// <summary>
        /// Folder of the ber32 data. The setter raises PropertyChanged for Ber32Dir, so a bound
        /// element shows a folder chosen in buttondir_Click. The literal name must stay equal to
        /// the property name.
        /// </summary>
        public string Ber32Dir
        {
            get
            {
                return m_Ber32Dir;
            }
            set
            {
                m_Ber32Dir = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Ber32Dir"));
                }
            }
        }


        /// <summary>
        /// Compares four kinds of setup in a fixed order: Alkmod rows (hibatipus 1 to 4), Csoport
        /// rows with their per-Alkmod Jogcim lists (5 to 11), Jogcim rows (12 to 25) and per-Alkmod
        /// Parameter rows (26 to 34). The CSK rows are loaded before the Csoport comparison needs
        /// them, while JC and PAR are read only after that comparison. Any exception ends the whole
        /// run in the catch block, which shows the exception message instead of the popup.
        /// </summary>
        private void BerParButton_Click(object sender, RoutedEventArgs e)
        {
            // Sets the wait cursor for the whole check. Both the normal end and the catch block
            // reset OverrideCursor to null before any dialog opens; keep that pairing if new exits
            // are added.
            Mouse.OverrideCursor = Cursors.Wait;
            // Scratch list for multi-line messages. Each use clears it first and joins it with
            // Environment.NewLine into hibauz. The Alkmod and Csoport sections build their
            // messages directly and do not touch it.
            List<string> ujhiba = new List<string>();
            // Filled from the ber32 ALKMOD table, then compared with ujalkmodok by alk_kar in both
            // directions.
            List<Alkmod> regialkmodok = new List<Alkmod>();
            // Filled from the B-m_Ev-CSP table and compared with ujcsoportok by csop_kod.
            List<Csoport> regicsoportok = new List<Csoport>();
            // Cleared before the try block, so records from an earlier run never mix with this
            // one, and the popup opened later sees only what this run adds.
            m_paramhibak.Clear();
            try
            {
                // The .net side of the first two areas is fetched before any Paradox table is
                // opened. The .net Alkmod list also drives the per-Alkmod loops for the Csoport
                // Jogcim lists and for the Parameters further down, so an Alkmod that exists only
                // in ber32 is reported once as hibatipus 1 and is not walked in those loops.
                List<Alkmod> ujalkmodok = dbclient.GetAllAlkmod();
                List<Csoport> ujcsoportok = dbclient.GetAllCsoport(m_Ev);
                //------------Alkalmazás módok-------------------------
                string tablediralkmod = m_Ber32Dir + "\\KOZOS\\ALKMOD";
                // Jet 4.0 with the Paradox 7.x extended property treats the Data Source folder
                // (Ber32Dir plus \kozos) as the database, and each FROM clause names its table by
                // full path. Every section below repeats this connection string and opens its own
                // connection inside a using block, so each connection is closed before the next
                // section starts. Example: with Ber32Dir set to X, the table read here is
                // X\KOZOS\ALKMOD.
                using (OleDbConnection connection = new OleDbConnection(string.Format(@"Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties=Paradox 7.x;Data Source={0};", m_Ber32Dir + "\\kozos")))
                {
                    // The table path replaces {0} through string.Format. ORDER BY alk_azon only
                    // fixes the order in which rows, and therefore the records built from them,
                    // are produced.
                    string queryalkmod = "SELECT alk_azon,alk_kar, alk_megnev,alk_haszn,alk_evtol,alk_evig";
                    queryalkmod = queryalkmod + " FROM {0} order by alk_azon ";
                    // The adapter gets the formatted SQL and the still-closed connection; nothing
                    // reaches Jet until Fill runs.
                    using (OleDbDataAdapter adapteralkmod = new OleDbDataAdapter(string.Format(queryalkmod, tablediralkmod), connection))
                    {
                        DataTable tableregialkmod = new DataTable(tablediralkmod);
                        // The connection is opened explicitly before Fill. Fill leaves an already
                        // open connection open, and the using block closes it.
                        connection.Open();
                        adapteralkmod.Fill(tableregialkmod);
                        foreach (DataRow rowalkmod in tableregialkmod.Rows)
                        {
                            // Convert.ToInt16 accepts any numeric column type for alk_evtol and
                            // alk_evig, but a DBNull cell throws InvalidCastException, which ends
                            // the run in the catch block. Only alk_kar, alk_megnev and the two
                            // validity values are kept, and alk_kar is the match key for the
                            // comparisons below.
                            Alkmod ujalkmod = new Alkmod()
                            {
                                alk_kar = rowalkmod["alk_kar"].ToString(),
                                alk_megnev = rowalkmod["alk_megnev"].ToString(),
                                alk_evtol = Convert.ToInt16(rowalkmod["alk_evtol"]),
                                alk_evig = Convert.ToInt16(rowalkmod["alk_evig"]),
                            };
                            // Rows are added in ALKMOD order, and the ber32-only records below
                            // come out in that order.
                            regialkmodok.Add(ujalkmod);
                        }
                    }
                }
                // One variable is reused for every record in this handler. Each branch assigns a
                // new ParamEllenor before the existence checks, so no record carries fields over
                // from an earlier one.
                ParamEllenor param;
                // ber32-only Alkmod rows: a ber32 alk_kar that no .net Alkmod shares becomes
                // hibatipus 1, with the ber32 code and name in the message. Matching uses the ==
                // operator on strings, which is exact and case-sensitive, so a code that differs
                // only in letter case or trailing spaces counts as missing.
                foreach (Alkmod regialkmod in regialkmodok)
                {
                    if (ujalkmodok.Where(ujbk => ujbk.alk_kar == regialkmod.alk_kar).Count() == 0)
                    {
                        // Every record sets all key fields. Fields that do not apply to its
                        // hibatipus get String.Empty or 0 instead of being left unset, so the
                        // record passed to ParamEllenorLetezik and to the popup always has defined
                        // values. Here only ev, hibatipus and alk_kar carry data.
                        param = new ParamEllenor()
                        {
                            ev = m_Ev,
                            hibatipus = 1,
                            alk_kar = regialkmod.alk_kar,
                            hibauz = "A ber32 rendszerben szereplő " + regialkmod.alk_kar + " " + regialkmod.alk_megnev + " nem szerepel a .net rendszerben",
                            jogcimkod = String.Empty,
                            csop_kod = String.Empty,
                            fp_kod = 0,
                            fp_tip = 0,
                            nyomtip_azon = String.Empty,
                            nyomtip_kod = String.Empty
                        };
                        // Every record generated in this control has nemkellfigyelni set to 1
                        // before the existence check, so both ParamEllenorLetezik calls and the
                        // popup see it already set.
                        param.nemkellfigyelni = 1;
                        // This decision follows every mismatch in the control. If
                        // ParamEllenorLetezik finds the record for m_Ev, nothing is added.
                        // Otherwise the record is added, wrapped in MarkableParameterHibaRecord,
                        // and the second argument is the result of the same check for m_Ev - 1.
                        // Example: a record known only for m_Ev - 1 is added with true, and one
                        // known for neither value is added with false.
                        if (!dbclient.ParamEllenorLetezik(param))
                        {
                            // This true is the same value KorabbiButton_Click passes for every
                            // record it loads from GetAllParamEllenor.
                            if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                            else
                                m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                        }

                    }
                }
                // Walks the .net Alkmod rows. An alk_kar with no ber32 match becomes hibatipus 2.
                // A matched pair is compared aspect by aspect, and each differing aspect gives its
                // own record, so one pair can produce both hibatipus 3 and 4.
                foreach (Alkmod ujalkmod in ujalkmodok)
                {
                    // FirstOrDefault takes the first ber32 row with this alk_kar, so if ALKMOD
                    // holds duplicates the later ones are never compared. null here means the code
                    // exists only in .net.
                    Alkmod regialkmod = regialkmodok.Where(rbk => rbk.alk_kar == ujalkmod.alk_kar).FirstOrDefault();
                    if (regialkmod == null)
                    {
                        param = new ParamEllenor()
                        {
                            ev = m_Ev,
                            hibatipus = 2,
                            alk_kar = ujalkmod.alk_kar,
                            hibauz = "A .net rendszerben szereplő " + ujalkmod.alk_kar + " " + ujalkmod.alk_megnev + " nem szerepel a ber32 rendszerben",
                            jogcimkod = String.Empty,
                            csop_kod = String.Empty,
                            fp_kod = 0,
                            fp_tip = 0,
                            nyomtip_azon = String.Empty,
                            nyomtip_kod = String.Empty
                        };
                        // Same flag and same existence decision as for hibatipus 1; only the
                        // direction of the mismatch differs.
                        param.nemkellfigyelni = 1;
                        if (!dbclient.ParamEllenorLetezik(param))
                        {
                            if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                            else
                                m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                        }

                    }
                    else
                    {
                        // The names are compared with exact string equality, so a difference in
                        // whitespace alone is still reported. The message puts the ber32 name and
                        // the .net name on separate lines.
                        if (regialkmod.alk_megnev != ujalkmod.alk_megnev)
                        {
                            param = new ParamEllenor()
                            {
                                ev = m_Ev,
                                hibatipus = 3,
                                alk_kar = ujalkmod.alk_kar,
                                hibauz = "A " + ujalkmod.alk_kar + " megnevezése a ber32 rendszerben:" + Environment.NewLine +
                                regialkmod.alk_megnev + Environment.NewLine + "A .net rendszerben:" + Environment.NewLine + ujalkmod.alk_megnev,
                                jogcimkod = String.Empty,
                                csop_kod = String.Empty,
                                fp_kod = 0,
                                fp_tip = 0,
                                nyomtip_azon = String.Empty,
                                nyomtip_kod = String.Empty
                            };
                            param.nemkellfigyelni = 1;
                            if (!dbclient.ParamEllenorLetezik(param))
                            {
                                if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                    m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                else
                                    m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                            }

                        }
                        if (regialkmod.alk_evtol != ujalkmod.alk_evtol || regialkmod.alk_evig != ujalkmod.alk_evig)
                        {
                            param = new ParamEllenor()
                            {
                                ev = m_Ev,
                                hibatipus = 4,
                                alk_kar = ujalkmod.alk_kar,
                                hibauz = "A " + ujalkmod.alk_kar + "érvényessége a ber32 rendszerben:" + Environment.NewLine + regialkmod.alk_evtol.ToString() + "-" +
                                regialkmod.alk_evig.ToString() + Environment.NewLine + "A .net rendszerben:" + Environment.NewLine + ujalkmod.alk_evtol.ToString() + "-" + ujalkmod.alk_evig.ToString(),
                                jogcimkod = String.Empty,
                                csop_kod = String.Empty,
                                fp_kod = 0,
                                fp_tip = 0,
                                nyomtip_azon = String.Empty,
                                nyomtip_kod = String.Empty
                        };
                            param.nemkellfigyelni = 1;
                            if (!dbclient.ParamEllenorLetezik(param))
                            {
                                if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                    m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                else
                                    m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                            }

                        }
                    }
                }
                //------------csoportok-------------------------
                string tablediralkmod2 = m_Ber32Dir + "\\KOZOS\\B" + m_Ev.ToString() + "CSP";
                // The Csoport table name embeds m_Ev: with m_Ev 7 the path is
                // Ber32Dir\KOZOS\B7CSP. If that table does not exist, the Fill throws and the
                // whole run stops in the catch block, after the Alkmod records have already been
                // collected.
                using (OleDbConnection connection = new OleDbConnection(string.Format(@"Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties=Paradox 7.x;Data Source={0};", m_Ber32Dir + "\\kozos")))
                {
                    string queryalkmod = "SELECT csop_kod,csop_megnev";
                    queryalkmod = queryalkmod + " FROM {0} order by csop_kod ";
                    using (OleDbDataAdapter adapteracsop = new OleDbDataAdapter(string.Format(queryalkmod, tablediralkmod2), connection))
                    {
                        DataTable tableregicsop = new DataTable(tablediralkmod2);
                        connection.Open();
                        adapteracsop.Fill(tableregicsop);
                        // Only csop_kod and csop_megnev are kept. csop_kod is the key used against
                        // ujcsoportok for the missing-group checks and for filtering the CSK rows
                        // below.
                        foreach (DataRow rowcsop in tableregicsop.Rows)
                        {
                            Csoport ujcsoport = new Csoport()
                            {
                                csop_kod = rowcsop["csop_kod"].ToString(),
                                csop_megnev = rowcsop["csop_megnev"].ToString()
                            };
                            // The list keeps ORDER BY csop_kod order, which sets the order of the
                            // hibatipus 5 records.
                            regicsoportok.Add(ujcsoport);
                        }
                    }
                }
                //-----------jogcímek-----------------

                tablediralkmod2 = m_Ber32Dir + "\\KOZOS\\B" + m_Ev.ToString() + "CSK";
                // Set to the same ALKMOD path again; the CSK query joins that table to turn
                // alk_azon into alk_kar.
                tablediralkmod = m_Ber32Dir + "\\KOZOS\\ALKMOD";
                // Each entry links one alk_kar and csop_kod to one jogcimkod, with a sign in
                // cskent_ncs. The Csoport comparison later splits them into the codes with 1 and
                // the codes with -1.
                List<CsoportJogcim> regicsoportjogcimek = new List<CsoportJogcim>();
                using (OleDbConnection connection = new OleDbConnection(string.Format(@"Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties=Paradox 7.x;Data Source={0};", m_Ber32Dir + "\\kozos")))
                {
                    string queryalkmod = "SELECT alk_kar,csop_kod,jogcimkod,cskent_ncs";
                    // The comma join with WHERE alkmod.alk_azon = csk.alk_azon is an inner join,
                    // so a CSK row whose alk_azon has no ALKMOD row is dropped and never compared.
                    // The ORDER BY has no effect on the result, because the comparison reorders
                    // the codes by jogcimkod and then uses set differences.
                    queryalkmod = queryalkmod + " FROM {0} csk,{1} alkmod where alkmod.alk_azon = csk.alk_azon order by alk_kar,csop_kod,jogcimkod ";
                    using (OleDbDataAdapter adapteracsopjc = new OleDbDataAdapter(string.Format(queryalkmod, tablediralkmod2, tablediralkmod), connection))
                    {
                        DataTable tableregicsopjog = new DataTable(tablediralkmod2);
                        connection.Open();
                        adapteracsopjc.Fill(tableregicsopjog);
                        foreach (DataRow rowcsopjogcim in tableregicsopjog.Rows)
                        {
                            // cskent_ncs is unboxed with a direct (short?) cast, which only works
                            // when the cell comes back as a 16-bit integer. A DBNull cell or any
                            // other numeric type throws InvalidCastException, and the catch block
                            // ends the run. The same rule holds for every (short?), (short), (int)
                            // and (int?) cast on DataRow cells in this control.
                            CsoportJogcim ujcsopjogcim = new CsoportJogcim()
                            {
                                ev = m_Ev,
                                jogcimkod = rowcsopjogcim["jogcimkod"].ToString(),
                                alk_kar = rowcsopjogcim["alk_kar"].ToString(),
                                csop_kod = rowcsopjogcim["csop_kod"].ToString(),
                                cskent_ncs = (short?)rowcsopjogcim["cskent_ncs"]
                            };
                            regicsoportjogcimek.Add(ujcsopjogcim);
                        }
                    }
                }
                // ber32-only groups: each ber32 csop_kod missing from the .net list for m_Ev
                // becomes hibatipus 5. alk_kar stays empty because groups are compared without
                // regard to Alkmod.
                foreach (Csoport regicsoport in regicsoportok)
                {
                    if (ujcsoportok.Where(ucs => ucs.csop_kod == regicsoport.csop_kod).Count() == 0)
                    {
                        param = new ParamEllenor()
                        {
                            ev = m_Ev,
                            hibatipus = 5,
                            csop_kod = regicsoport.csop_kod,
                            hibauz = "A ber32 rendszerben szereplő " + regicsoport.csop_kod + " " + regicsoport.csop_megnev + "  csoport nem szerepel a .net rendszerben",
                            jogcimkod = String.Empty,
                            alk_kar = String.Empty,
                            fp_kod = 0,
                            fp_tip = 0,
                            nyomtip_azon = String.Empty,
                            nyomtip_kod = String.Empty
                        };
                        param.nemkellfigyelni = 1;
                        if (!dbclient.ParamEllenorLetezik(param))
                        {
                            if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                            else
                                m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                        }

                    }
                }
                // For each .net group: no ber32 row gives hibatipus 6. Otherwise the names are
                // compared (hibatipus 7), and then the group's Jogcim lists are compared once for
                // each .net Alkmod.
                foreach (Csoport ujcsoport in ujcsoportok)
                {
                    // First ber32 row with the same csop_kod. null means the group exists only in
                    // .net, and then none of the per-Alkmod checks run for it.
                    Csoport regicsoport = regicsoportok.Where(rcs => rcs.csop_kod == ujcsoport.csop_kod).FirstOrDefault();
                    if (regicsoport == null)
                    {
                        param = new ParamEllenor()
                        {
                            ev = m_Ev,
                            hibatipus = 6,
                            csop_kod = ujcsoport.csop_kod,
                            hibauz = "A .net rendszerben szereplő " + ujcsoport.csop_kod + " " + ujcsoport.csop_megnev + " csoport nem szerepel a ber32 rendszerben",
                            jogcimkod = String.Empty,
                            alk_kar = String.Empty,
                            fp_kod = 0,
                            fp_tip = 0,
                            nyomtip_azon = String.Empty,
                            nyomtip_kod = String.Empty
                        };
                        param.nemkellfigyelni = 1;
                        if (!dbclient.ParamEllenorLetezik(param))
                        {
                            if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                            else
                                m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                        }

                    }
                    else
                    {
                        // Exact string comparison of the two group names; the message gives the
                        // ber32 name first, then the .net name, each on its own line.
                        if (regicsoport.csop_megnev !=ujcsoport.csop_megnev)
                        {
                            param = new ParamEllenor()
                            {
                                ev = m_Ev,
                                hibatipus = 7,
                                csop_kod= ujcsoport.csop_kod,
                                hibauz="A " + ujcsoport.csop_kod + " csoport  megnevezése a ber32 rendszerben:" + Environment.NewLine +
                                regicsoport.csop_megnev+Environment.NewLine +"A .net rendszerben:" + Environment.NewLine + ujcsoport.csop_megnev,
                                jogcimkod = String.Empty,
                                alk_kar = String.Empty,
                                fp_kod = 0,
                                fp_tip = 0,
                                nyomtip_azon = String.Empty,
                                nyomtip_kod = String.Empty
                            };
                            param.nemkellfigyelni = 1;
                            if (!dbclient.ParamEllenorLetezik(param))
                            {
                                if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                    m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                else
                                    m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                            }

                        }
                        // For each .net Alkmod, the group's Jogcim codes are split into two sets
                        // per side: codes counted with sign 1 and codes counted with sign -1. Each
                        // of the four set differences that is not empty gives one record
                        // (hibatipus 8 to 11) listing all its codes, so one group and Alkmod pair
                        // can give up to four records. Each pair costs two dbclient calls.
                        foreach (Alkmod amod in ujalkmodok)
                        {
                            // The .net lists come from dbclient for m_Ev, alk_kar and csop_kod.
                            // The ber32 lists are filtered from regicsoportjogcimek loaded above,
                            // so this loop makes no further Paradox reads.
                            List<string> ujcsopnovjog = dbclient.CsoportNoveloJogcimek(m_Ev, amod.alk_kar, ujcsoport.csop_kod);
                            List<string> ujcsopcsokkjog = dbclient.CsoportCsokkentoJogcimek(m_Ev, amod.alk_kar, ujcsoport.csop_kod);
                            // ber32 codes whose cskent_ncs is exactly 1 for this Alkmod and group.
                            // Rows with any other value, null included, fall into neither list.
                            List<string> regicsopnovjog = regicsoportjogcimek.Where(rcsk => rcsk.alk_kar == amod.alk_kar && rcsk.csop_kod == ujcsoport.csop_kod && rcsk.cskent_ncs == 1).OrderBy(rcsk => rcsk.jogcimkod).Select(rcsk => rcsk.jogcimkod).ToList();
                            // The same filter with cskent_ncs exactly -1 gives the ber32 codes
                            // that decrease the group.
                            List<string> regicsopcsokkjog = regicsoportjogcimek.Where(rcsk => rcsk.alk_kar == amod.alk_kar && rcsk.csop_kod == ujcsoport.csop_kod && rcsk.cskent_ncs == -1).OrderBy(rcsk => rcsk.jogcimkod).Select(rcsk => rcsk.jogcimkod).ToList();
                            // Except is a set difference that also drops duplicates, and its
                            // result keeps the order of the first list. Example: .net codes [A, B]
                            // and ber32 codes [B, C] give jognov [A] and regijognov [C], so
                            // hibatipus 8 reports C and hibatipus 9 reports A.
                            List<string> jognov = ujcsopnovjog.Except(regicsopnovjog).ToList();
                            List<string> regijognov = regicsopnovjog.Except(ujcsopnovjog).ToList();
                            List<string> jogcsokk = ujcsopcsokkjog.Except(regicsopcsokkjog).ToList();
                            List<string> regijogcsokk = regicsopcsokkjog.Except(ujcsopcsokkjog).ToList();
                            // Codes with sign 1 only on the ber32 side become hibatipus 8. The
                            // record carries alk_kar and csop_kod but an empty jogcimkod, because
                            // all the codes go into the message text.
                            if (regijognov.Count > 0)
                            {
                                // Each code is followed by one space. Example: [C, D] becomes "C D
                                // " and is appended to the message after its own separating space.
                                string latjogcimek = string.Empty;
                                foreach (string latjog in regijognov)
                                {
                                    latjogcimek = latjogcimek + latjog + " ";
                                }
                                param = new ParamEllenor()
                                {
                                    ev = m_Ev,
                                    hibatipus = 8,
                                    alk_kar=amod.alk_kar,
                                    csop_kod = ujcsoport.csop_kod,
                                    hibauz= "A " + ujcsoport.csop_kod + " csoport értékét "+amod.alk_megnev+" alkalmazás módban a ber32 rendszerben növelik a következő jogcímek, a .net rendszerben pedig nem "+latjogcimek,
                                    jogcimkod = String.Empty,
                                    fp_kod = 0,
                                    fp_tip = 0,
                                    nyomtip_azon = String.Empty,
                                    nyomtip_kod = String.Empty
                                };
                                param.nemkellfigyelni = 1;
                                if (!dbclient.ParamEllenorLetezik(param))
                                {
                                    if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                    else
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                }
                            }
                            // Codes with sign 1 only on the .net side become hibatipus 9, built
                            // from jognov the same way hibatipus 8 is built.
                            if (jognov.Count > 0)
                            {
                                string ujjogcimek = string.Empty;
                                foreach (string ujjog in jognov)
                                {
                                    ujjogcimek = ujjogcimek + ujjog + " ";
                                }
                                param = new ParamEllenor()
                                {
                                    ev = m_Ev,
                                    hibatipus = 9,
                                    alk_kar = amod.alk_kar,
                                    csop_kod = ujcsoport.csop_kod,
                                    hibauz = "A " + ujcsoport.csop_kod + " csoport értékét " + amod.alk_megnev + " alkalmazás módban a .net rendszerben növelik a következő jogcímek, a ber32 rendszerben pedig nem " + ujjogcimek,
                                    jogcimkod = String.Empty,
                                    fp_kod = 0,
                                    fp_tip = 0,
                                    nyomtip_azon = String.Empty,
                                    nyomtip_kod = String.Empty
                                };
                                param.nemkellfigyelni = 1;
                                if (!dbclient.ParamEllenorLetezik(param))
                                {
                                    if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                    else
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                }
                            }
                            // Codes with sign -1 only on the ber32 side become hibatipus 10.
                            if (regijogcsokk.Count > 0)
                            {
                                string latjogcimek = string.Empty;
                                foreach (string latjog in regijogcsokk)
                                {
                                    latjogcimek = latjogcimek + latjog + " ";
                                }
                                param = new ParamEllenor()
                                {
                                    ev = m_Ev,
                                    hibatipus = 10,
                                    alk_kar = amod.alk_kar,
                                    csop_kod = ujcsoport.csop_kod,
                                    hibauz = "A " + ujcsoport.csop_kod + " csoport értékét " + amod.alk_megnev + " alkalmazás módban a ber32 rendszerben csökkentik a következő jogcímek, a .net rendszerben pedig nem " + latjogcimek,
                                    jogcimkod = String.Empty,
                                    fp_kod = 0,
                                    fp_tip = 0,
                                    nyomtip_azon = String.Empty,
                                    nyomtip_kod = String.Empty
                                };
                                param.nemkellfigyelni = 1;
                                if (!dbclient.ParamEllenorLetezik(param))
                                {
                                    if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                    else
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                }
                            }
                            // Codes with sign -1 only on the .net side become hibatipus 11. Two
                            // lists holding the same codes in a different order produce nothing,
                            // because only set differences count.
                            if (jogcsokk.Count > 0)
                            {
                                string ujjogcimek = string.Empty;
                                foreach (string ujjog in jogcsokk)
                                {
                                    ujjogcimek = ujjogcimek + ujjog + " ";
                                }
                                param = new ParamEllenor()
                                {
                                    ev = m_Ev,
                                    hibatipus = 11,
                                    alk_kar = amod.alk_kar,
                                    csop_kod = ujcsoport.csop_kod,
                                    hibauz = "A " + ujcsoport.csop_kod + " csoport értékét " + amod.alk_megnev + " alkalmazás módban a .net rendszerben csökkentik a következő jogcímek, a ber32 rendszerben pedig nem " + ujjogcimek,
                                    jogcimkod = String.Empty,
                                    fp_kod = 0,
                                    fp_tip = 0,
                                    nyomtip_azon = String.Empty,
                                    nyomtip_kod = String.Empty
                                };
                                param.nemkellfigyelni = 1;
                                if (!dbclient.ParamEllenorLetezik(param))
                                {
                                    if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                    else
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                }
                            }
                        }
                    }
                }
                

                // Jogcim rows come from B-m_Ev-JC. This read happens after the Csoport comparison,
                // so a missing JC table fails the run only after the earlier records have been
                // collected, and those records are then not shown.
                tablediralkmod2 = m_Ber32Dir + "\\KOZOS\\B" + m_Ev.ToString() + "JC";
                List<Jogcim> regijogcimek = new List<Jogcim>();
                using (OleDbConnection connection = new OleDbConnection(string.Format(@"Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties=Paradox 7.x;Data Source={0};", m_Ber32Dir + "\\kozos")))
                {
                    // Every column listed must exist in the JC table, or Jet rejects the query and
                    // the catch block ends the run.
                    string queryalkmod = "SELECT jogcimkod, jogcim_bekero, jogelokesz, jogkartonnemossz, jogmegjegyz, jogmegnev, jognyomt,jogoszlop,jogsorrend,jogszamrog, jogtip_kod, szamfejtful, tavolleti";
                    queryalkmod = queryalkmod + " FROM {0} order by jogcimkod ";
                    using (OleDbDataAdapter adapterjogcim = new OleDbDataAdapter(string.Format(queryalkmod, tablediralkmod2), connection))
                    {
                        DataTable tableregijog = new DataTable(tablediralkmod2);
                        connection.Open();
                        adapterjogcim.Fill(tableregijog);
                        foreach (DataRow rowjogcim in tableregijog.Rows)
                        {
                            // The numeric columns are unboxed directly, so each needs the exact
                            // type named in its cast. jogszamrog is a non-nullable short, while
                            // jogsorrend goes through Convert.ToDecimal and accepts any numeric
                            // type.
                            Jogcim ujjogcim = new Jogcim()
                            {
                                ev = m_Ev,
                                jogcimkod = rowjogcim["jogcimkod"].ToString(),
                                jogcim_bekero = (short?)rowjogcim["jogcim_bekero"],
                                jogelokesz = (short?)rowjogcim["jogelokesz"],
                                jogkartonnemossz = (short?)rowjogcim["jogkartonnemossz"],
                                jogmegjegyz = (short?)rowjogcim["jogmegjegyz"],
                                jogmegnev = rowjogcim["jogmegnev"].ToString(),
                                jognyomt =(short?) rowjogcim["jognyomt"],
                                jogoszlop = (short?)rowjogcim["jogoszlop"],
                                jogsorrend = Convert.ToDecimal(rowjogcim["jogsorrend"]),
                                jogszamrog = (short)rowjogcim["jogszamrog"],
                                jogtip_kod = (int?)rowjogcim["jogtip_kod"],
                                szamfejtful = (short?)rowjogcim["szamfejtful"],
                                tavolleti = (short?)rowjogcim["tavolleti"]

                            };
                            regijogcimek.Add(ujjogcim);
                        }
                    }
                }
                //-------------parameterek--------------------

                tablediralkmod2 = m_Ber32Dir + "\\KOZOS\\B" + m_Ev.ToString() + "PAR";
                // The PAR query joins ALKMOD the same way the CSK query does, so Parameter rows
                // come back keyed by alk_kar and jogcimkod instead of alk_azon.
                tablediralkmod = m_Ber32Dir + "\\KOZOS\\ALKMOD";
                // Each ber32 Parameter is later looked up by the pair of alk_kar and jogcimkod. If
                // PAR holds more than one row for a pair, only the first in alk_kar, jogcimkod
                // order is compared.
                List<Parameter> regiparameterek = new List<Parameter>();
                using (OleDbConnection connection = new OleDbConnection(string.Format(@"Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties=Paradox 7.x;Data Source={0};", m_Ber32Dir + "\\kozos")))
                {
                    string queryalkmod = "SELECT alk_kar, jogcimkod,par_keplet,par_hmin,par_hminosszeg,par_hmax,par_hmaxosszeg,par_emax,par_emaxosszeg";
                    queryalkmod = queryalkmod + " FROM {0} par,{1} alkmod where alkmod.alk_azon = par.alk_azon order by alk_kar,jogcimkod ";
                    using (OleDbDataAdapter adapterpar = new OleDbDataAdapter(string.Format(queryalkmod, tablediralkmod2,tablediralkmod), connection))
                    {
                        DataTable tableregipar = new DataTable(tablediralkmod2);
                        connection.Open();
                        adapterpar.Fill(tableregipar);
                        foreach (DataRow rowpar in tableregipar.Rows)
                        {
                            // par_keplet is read with ToString, so an empty cell becomes an empty
                            // string. The three amount columns go through Convert.ToDecimal, and
                            // the three flags are unboxed as short?.
                            Parameter ujpar = new Parameter()
                            {
                                ev = m_Ev,
                                jogcimkod = rowpar["jogcimkod"].ToString(),
                                alk_kar = rowpar["alk_kar"].ToString(),
                                par_keplet = rowpar["par_keplet"].ToString(),
                                par_hmin = (short?)rowpar["par_hmin"],
                                par_hminosszeg = Convert.ToDecimal(rowpar["par_hminosszeg"]),
                                par_hmax = (short?)rowpar["par_hmax"],
                                par_hmaxosszeg = Convert.ToDecimal(rowpar["par_hmaxosszeg"]),
                                par_emax = (short?)rowpar["par_emax"],
                                par_emaxosszeg = Convert.ToDecimal(rowpar["par_emaxosszeg"])

                            };
                            regiparameterek.Add(ujpar);
                        }
                    }
                }

                // új jogcímek és paraméterek lekérdezése a .net paraméterező adatbázisból

                List<Jogcim> ujjogcimlista = dbclient.GetAllJogcim((int)m_Ev);
                // The .net Jogcim and Parameter lists are fetched only after every ber32 read in
                // this handler has succeeded.
                List<Parameter> ujparameterek = dbclient.GetAllParameter(m_Ev);

                // ber32-only Jogcim rows: a jogcimkod with no .net row becomes hibatipus 12, with
                // the ber32 code and name in the message.
                foreach (Jogcim regijc in regijogcimek)
                {
                    if (ujjogcimlista.Where(j => j.jogcimkod == regijc.jogcimkod).Count() == 0)
                    {

                        param = new ParamEllenor()
                        {
                            ev = m_Ev,
                            hibatipus = 12,
                            jogcimkod = regijc.jogcimkod,
                            hibauz = "A ber32 rendszerben szereplő " + regijc.jogcimkod + " " + regijc.jogmegnev + " nem szerepel a .net rendszerben",
                            alk_kar = String.Empty,
                            csop_kod = String.Empty,
                            fp_kod = 0,
                            fp_tip = 0,
                            nyomtip_azon = String.Empty,
                            nyomtip_kod = String.Empty
                        };
                        param.nemkellfigyelni = 1;
                        if (!dbclient.ParamEllenorLetezik(param))
                        {
                            if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                            else
                                m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                        }

                    }
                }
                // For each .net Jogcim: no ber32 row gives hibatipus 13. A matched pair is checked
                // in turn for name, three 0/1 flags, five coded settings and then the per-Alkmod
                // Parameters, and each difference gives its own record.
                foreach (Jogcim jc in ujjogcimlista)
                {
                    Jogcim regijc = regijogcimek.Where(j => j.jogcimkod == jc.jogcimkod).FirstOrDefault();
                    if (regijc == null)
                    {
                        param = new ParamEllenor()
                        {
                            ev = m_Ev,
                            hibatipus = 13,
                            jogcimkod = jc.jogcimkod,
                            hibauz = "A .net rendszerben szereplő " + jc.jogcimkod + " " + jc.jogmegnev + " nem szerepel a ber32 rendszerben",
                            alk_kar = String.Empty,
                            csop_kod = String.Empty,
                            fp_kod = 0,
                            fp_tip = 0,
                            nyomtip_azon = String.Empty,
                            nyomtip_kod = String.Empty
                        };
                        param.nemkellfigyelni = 1;
                        if (!dbclient.ParamEllenorLetezik(param))
                        {
                            if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                            else
                                m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                        }

                    }
                    else
                    {
                        // hibatipus 14 when the names differ, with both names on separate lines.
                        if (regijc.jogmegnev != jc.jogmegnev)
                        {

                            param = new ParamEllenor()
                            {
                                ev = m_Ev,
                                hibatipus = 14,
                                jogcimkod = jc.jogcimkod,
                                hibauz = "A " + jc.jogcimkod + " megnevezése a ber32 rendszerben:" + Environment.NewLine + regijc.jogmegnev +
                                Environment.NewLine + "A .net rendszerben:" + Environment.NewLine + jc.jogmegnev,
                                alk_kar = String.Empty,
                                csop_kod = String.Empty,
                                fp_kod = 0,
                                fp_tip = 0,
                                nyomtip_azon = String.Empty,
                                nyomtip_kod = String.Empty
                            };
                            param.nemkellfigyelni = 1;
                            if (!dbclient.ParamEllenorLetezik(param))
                            {
                                if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                    m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                else
                                    m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                            }

                        }
                        // For jogelokesz, jogkartonnemossz and jogmegjegyz, only a switch between
                        // 0 and 1 is reported, and each direction has its own hibatipus. Other
                        // differences give no record: ber32 0 against .net null, for example,
                        // passes the outer != test but matches neither inner branch.
                        if (regijc.jogelokesz != jc.jogelokesz)
                        {
                            // ber32 0 with .net 1 gives hibatipus 15.
                            if (regijc.jogelokesz == 0 && jc.jogelokesz == 1)
                            {
                                param = new ParamEllenor()
                                {
                                    ev = m_Ev,
                                    hibatipus = 15,
                                    jogcimkod = jc.jogcimkod,
                                    hibauz = "A " + jc.jogcimkod + " " + jc.jogmegnev + " a ber32 rendszerben nincs benn a számfejtés előkészítésben, a .net rendszerben benne van",
                                    alk_kar = String.Empty,
                                    csop_kod = String.Empty,
                                    fp_kod = 0,
                                    fp_tip = 0,
                                    nyomtip_azon = String.Empty,
                                    nyomtip_kod = String.Empty
                                };
                                param.nemkellfigyelni = 1;
                                if (!dbclient.ParamEllenorLetezik(param))
                                {
                                    if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                    else
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                }
                            }
                            else if (regijc.jogelokesz == 1 && jc.jogelokesz == 0)
                            {
                                // ber32 1 with .net 0 gives hibatipus 16.
                                param = new ParamEllenor()
                                {
                                    ev = m_Ev,
                                    hibatipus = 16,
                                    jogcimkod = jc.jogcimkod,
                                    hibauz = "A " + jc.jogcimkod + " " + jc.jogmegnev + " a ber32 rendszerben benn van a számfejtés előkészítésben, a .net rendszerben nincs benne ",
                                    alk_kar = String.Empty,
                                    csop_kod = String.Empty,
                                    fp_kod = 0,
                                    fp_tip = 0,
                                    nyomtip_azon = String.Empty,
                                    nyomtip_kod = String.Empty
                                };
                                param.nemkellfigyelni = 1;
                                if (!dbclient.ParamEllenorLetezik(param))
                                {
                                    if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                    else
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                }
                            }
                        }
                        // Same two-direction pattern for jogkartonnemossz: 0 in ber32 and 1 in
                        // .net gives hibatipus 17, and the reverse gives 18.
                        if (regijc.jogkartonnemossz != jc.jogkartonnemossz)
                        {
                            if (regijc.jogkartonnemossz == 0 && jc.jogkartonnemossz == 1)
                            {
                                param = new ParamEllenor()
                                {
                                    ev = m_Ev,
                                    hibatipus = 17,
                                    jogcimkod = jc.jogcimkod,
                                    hibauz = "A " + jc.jogcimkod + " " + jc.jogmegnev + " a ber32 rendszerben nem csak a hóvégi kerül a bérkarton összesítésbe, a .net rendszerben csak a hóvégi",
                                    alk_kar = String.Empty,
                                    csop_kod = String.Empty,
                                    fp_kod = 0,
                                    fp_tip = 0,
                                    nyomtip_azon = String.Empty,
                                    nyomtip_kod = String.Empty
                                };
                                param.nemkellfigyelni = 1;
                                if (!dbclient.ParamEllenorLetezik(param))
                                {
                                    if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                    else
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                }
                            }
                            else if (regijc.jogkartonnemossz == 1 && jc.jogkartonnemossz == 0)
                            {
                                param = new ParamEllenor()
                                {
                                    ev = m_Ev,
                                    hibatipus = 18,
                                    jogcimkod = jc.jogcimkod,
                                    hibauz = "A " + jc.jogcimkod + " " + jc.jogmegnev + " a ber32 rendszerben csak a hóvégi számfejtés kerül a bérkarton összesítésbe, a .net rendszerben nem csak a hóvégi ",
                                    alk_kar = String.Empty,
                                    csop_kod = String.Empty,
                                    fp_kod = 0,
                                    fp_tip = 0,
                                    nyomtip_azon = String.Empty,
                                    nyomtip_kod = String.Empty
                                };
                                param.nemkellfigyelni = 1;
                                if (!dbclient.ParamEllenorLetezik(param))
                                {
                                    if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                    else
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                }
                            }
                        }
                        // Same pattern for jogmegjegyz: ber32 0 with .net 1 gives hibatipus 19,
                        // and ber32 1 with .net 0 gives 20.
                        if (regijc.jogmegjegyz != jc.jogmegjegyz)
                        {
                            if (regijc.jogmegjegyz == 0 && jc.jogmegjegyz == 1)
                            {
                                param = new ParamEllenor()
                                {
                                    ev = m_Ev,
                                    hibatipus = 19,
                                    jogcimkod = jc.jogcimkod,
                                    hibauz = "A " + jc.jogcimkod + " " + jc.jogmegnev + " a ber32 rendszerben adható megjegyzés számfejtéskor, a .net rendszerben nem",
                                    alk_kar = String.Empty,
                                    csop_kod = String.Empty,
                                    fp_kod = 0,
                                    fp_tip = 0,
                                    nyomtip_azon = String.Empty,
                                    nyomtip_kod = String.Empty
                                };
                                param.nemkellfigyelni = 1;
                                if (!dbclient.ParamEllenorLetezik(param))
                                {
                                    if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                    else
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                }
                            }
                            else if (regijc.jogmegjegyz == 1 && jc.jogmegjegyz == 0)
                            {
                                param = new ParamEllenor()
                                {
                                    ev = m_Ev,
                                    hibatipus = 20,
                                    jogcimkod = jc.jogcimkod,
                                    hibauz = "A " + jc.jogcimkod + " " + jc.jogmegnev + " a ber32 rendszerben nem adható megjegyzés számfejtéskor, a .net rendszerben igen",
                                    alk_kar = String.Empty,
                                    csop_kod = String.Empty,
                                    fp_kod = 0,
                                    fp_tip = 0,
                                    nyomtip_azon = String.Empty,
                                    nyomtip_kod = String.Empty
                                };
                                param.nemkellfigyelni = 1;
                                if (!dbclient.ParamEllenorLetezik(param))
                                {
                                    if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                    else
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                }
                            }
                        }
                        // A null .net jognyomt is treated as 0 before comparing, so ber32 0
                        // against .net null is not a difference. ber32 null against .net null is a
                        // difference, because the ber32 side is not normalized and null compares
                        // unequal to 0.
                        short? ujjognyomt = (jc.jognyomt == null ? 0 : jc.jognyomt);
                        if (regijc.jognyomt != ujjognyomt)
                        {
                            // The shared list is cleared before every use, so each message holds
                            // only its own lines.
                            ujhiba.Clear();
                            ujhiba.Add("A " + jc.jogcimkod + " " + jc.jogmegnev+" Fizetési bizonylaton való megjelenítése eltér a két rendszerben");
                            // Both codes are turned into names through
                            // EditableJogcimRecord.JognyomtTipusok. A code with no entry gives
                            // null, which string concatenation treats as empty, so that side of
                            // the line then shows no name.
                            string regijonyomt = EditableJogcimRecord.JognyomtTipusok.Where(rt => rt.Kod == regijc.jognyomt).Select(rt => rt.Nev).FirstOrDefault();
                            string ujjognyomtnev = EditableJogcimRecord.JognyomtTipusok.Where(rt => rt.Kod == ujjognyomt).Select(rt => rt.Nev).FirstOrDefault();
                            ujhiba.Add("A ber32 rendszerben: " + regijonyomt + " .net rendszerben: " + ujjognyomtnev);
                            param = new ParamEllenor()
                            {
                                ev = m_Ev,
                                hibatipus = 21,
                                jogcimkod = jc.jogcimkod,
                                hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                alk_kar = String.Empty,
                                csop_kod = String.Empty,
                                fp_kod = 0,
                                fp_tip = 0,
                                nyomtip_azon = String.Empty,
                                nyomtip_kod = String.Empty
                            };
                            param.nemkellfigyelni = 1;
                            if (!dbclient.ParamEllenorLetezik(param))
                            {
                                if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                    m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                else
                                    m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                            }
                        }
                        // jogoszlop is compared without null normalization, so null on one side
                        // and 0 on the other count as different. The numbers are printed with
                        // ToString, which gives an empty string for null.
                        if (regijc.jogoszlop != jc.jogoszlop)
                        {
                            ujhiba.Clear();
                            ujhiba.Add("A " + jc.jogcimkod + " " + jc.jogmegnev + " Fizetési bizonylat oszlopszáma eltér a két rendszerben");
                            ujhiba.Add("A ber32 rendszerben: " + regijc.jogoszlop.ToString() + " .net rendszerben: " + jc.jogoszlop.ToString());
                            param = new ParamEllenor()
                            {
                                ev = m_Ev,
                                hibatipus = 22,
                                jogcimkod = jc.jogcimkod,
                                hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                alk_kar = String.Empty,
                                csop_kod = String.Empty,
                                fp_kod = 0,
                                fp_tip = 0,
                                nyomtip_azon = String.Empty,
                                nyomtip_kod = String.Empty
                            };
                            param.nemkellfigyelni = 1;
                            if (!dbclient.ParamEllenorLetezik(param))
                            {
                                if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                    m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                else
                                    m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                            }

                        }
                        // hibatipus 23 when jogszamrog differs; both codes are turned into names
                        // through EditableJogcimRecord.SzamoltRogzitendoTipusok.
                        if (regijc.jogszamrog != jc.jogszamrog)
                        {
                            ujhiba.Clear();
                            ujhiba.Add("A " + jc.jogcimkod + " "+ jc.jogmegnev + " típusa eltér a két rendszerben");
                            string regijonyomt = EditableJogcimRecord.SzamoltRogzitendoTipusok.Where(rt => rt.Kod == regijc.jogszamrog).Select(rt => rt.Nev).FirstOrDefault();
                            string ujszamrog = EditableJogcimRecord.SzamoltRogzitendoTipusok.Where(rt => rt.Kod == jc.jogszamrog).Select(rt => rt.Nev).FirstOrDefault();
                            ujhiba.Add("A ber32 rendszerben: " + regijonyomt + " .net rendszerben: " + ujszamrog);
                            param = new ParamEllenor()
                            {
                                ev = m_Ev,
                                hibatipus = 23,
                                jogcimkod = jc.jogcimkod,
                                hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                alk_kar = String.Empty,
                                csop_kod = String.Empty,
                                fp_kod = 0,
                                fp_tip = 0,
                                nyomtip_azon = String.Empty,
                                nyomtip_kod = String.Empty
                            };
                            param.nemkellfigyelni = 1;
                            if (!dbclient.ParamEllenorLetezik(param))
                            {
                                if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                    m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                else
                                    m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                            }
                        }
                        // szamfejtful gets the same null-to-0 normalization on the .net side as
                        // jognyomt, and its names come from SzamfejtfulTipusok for hibatipus 24.
                        short? ujszamfejtful = (jc.szamfejtful == null ? 0 : jc.szamfejtful);
                        if (regijc.szamfejtful != ujszamfejtful)
                        {
                            ujhiba.Clear();
                            ujhiba.Add("A " + jc.jogcimkod + " " + jc.jogmegnev + " különböző számfejtés füleken jelenik meg a két rendszerben");
                            string szamfejtregi = EditableJogcimRecord.SzamfejtfulTipusok.Where(rt => rt.Kod == regijc.szamfejtful).Select(rt => rt.Nev).FirstOrDefault();
                            string szamfejtuj = EditableJogcimRecord.SzamfejtfulTipusok.Where(rt => rt.Kod == ujszamfejtful).Select(rt => rt.Nev).FirstOrDefault();
                            ujhiba.Add("A ber32 rendszerben: " + szamfejtregi + " .net rendszerben: " + szamfejtuj);
                            param = new ParamEllenor()
                            {
                                ev = m_Ev,
                                hibatipus = 24,
                                jogcimkod = jc.jogcimkod,
                                hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                alk_kar = String.Empty,
                                csop_kod = String.Empty,
                                fp_kod = 0,
                                fp_tip = 0,
                                nyomtip_azon = String.Empty,
                                nyomtip_kod = String.Empty
                            };
                            param.nemkellfigyelni = 1;
                            if (!dbclient.ParamEllenorLetezik(param))
                            {
                                if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                    m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                else
                                    m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                            }
                        }
                        // tavolleti is handled the same way: null on the .net side counts as 0,
                        // names come from TavolletiTipusok, and a difference gives hibatipus 25.
                        short? ujtavolleti = (jc.tavolleti == null ? 0 : jc.tavolleti);
                        if (regijc.tavolleti != ujtavolleti)
                        {
                            ujhiba.Clear();
                            ujhiba.Add("A " + jc.jogcimkod + " " + jc.jogmegnev + " távolléti díj számolásban betöltött szerepe nem egyezik a két rendszerben");
                            string tavksz = EditableJogcimRecord.TavolletiTipusok.Where(rt => rt.Kod == regijc.tavolleti).Select(rt => rt.Nev).FirstOrDefault();
                            string ujtav = EditableJogcimRecord.TavolletiTipusok.Where(rt => rt.Kod == ujtavolleti).Select(rt => rt.Nev).FirstOrDefault();
                            ujhiba.Add("A ber32 rendszerben: " + tavksz + " .net rendszerben: " + ujtav);
                            param = new ParamEllenor()
                            {
                                ev = m_Ev,
                                hibatipus = 25,
                                jogcimkod = jc.jogcimkod,
                                hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                alk_kar = String.Empty,
                                csop_kod = String.Empty,
                                fp_kod = 0,
                                fp_tip = 0,
                                nyomtip_azon = String.Empty,
                                nyomtip_kod = String.Empty
                            };
                            param.nemkellfigyelni = 1;
                            if (!dbclient.ParamEllenorLetezik(param))
                            {
                                if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                    m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                else
                                    m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                            }
                        }
                        // Parameter check for each .net Alkmod, for this matched Jogcim only.
                        // ber32-only Jogcim rows never reach it, and an Alkmod present only in
                        // ber32 is not walked. A pair missing on both sides is skipped.
                        foreach (Alkmod amod in ujalkmodok)
                        {
                            // Both lookups take the first row for the pair of alk_kar and
                            // jogcimkod. null on exactly one side selects hibatipus 26 or 27.
                            Parameter regipar = regiparameterek.Where(p => p.alk_kar == amod.alk_kar && p.jogcimkod == jc.jogcimkod).FirstOrDefault();
                            Parameter ujpar = ujparameterek.Where(p => p.alk_kar == amod.alk_kar && p.jogcimkod == jc.jogcimkod).FirstOrDefault();
                            // A Parameter only in .net gives hibatipus 26, recorded with both
                            // alk_kar and jogcimkod.
                            if (regipar == null && ujpar != null)
                            {
                                ujhiba.Clear();
                                ujhiba.Add("A " + jc.jogcimkod + " " + jc.jogmegnev+" a .net rendszerben hozzá van rendelve az "+amod.alk_megnev+" alkalmazás módhoz a ber32-ben nincs");
                                param = new ParamEllenor()
                                {
                                    ev = m_Ev,
                                    hibatipus = 26,
                                    alk_kar = amod.alk_kar,
                                    jogcimkod = jc.jogcimkod,
                                    hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                    csop_kod = String.Empty,
                                    fp_kod = 0,
                                    fp_tip = 0,
                                    nyomtip_azon = String.Empty,
                                    nyomtip_kod = String.Empty
                                };
                                param.nemkellfigyelni = 1;
                                if (!dbclient.ParamEllenorLetezik(param))
                                {
                                    if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                    else
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                }
                            }
                            else if (regipar != null && ujpar == null)
                            {
                                // A Parameter only in ber32 gives hibatipus 27.
                                ujhiba.Clear();
                                ujhiba.Add("A " + jc.jogcimkod + " " + jc.jogmegnev + " a ber32 rendszerben hozzá van rendelve az " + amod.alk_megnev + " alkalmazás módhoz a .net-ben nincs");
                                param = new ParamEllenor()
                                {
                                    ev = m_Ev,
                                    hibatipus = 27,
                                    alk_kar = amod.alk_kar,
                                    jogcimkod = jc.jogcimkod,
                                    hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                    csop_kod = String.Empty,
                                    fp_kod = 0,
                                    fp_tip = 0,
                                    nyomtip_azon = String.Empty,
                                    nyomtip_kod = String.Empty
                                };
                                param.nemkellfigyelni = 1;
                                if (!dbclient.ParamEllenorLetezik(param))
                                {
                                    if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                    else
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                }
                            }
                            else if (regipar!=null || ujpar!=null)
                            {
                                // Reached only when both Parameters exist: the two branches above
                                // take the one-sided cases, and a pair missing on both sides fails
                                // the || test. A null .net par_keplet is compared as an empty
                                // string, which matches what ToString gives for an empty ber32
                                // cell. Any other difference gives hibatipus 28 with both formulas
                                // on separate lines.
                                if (regipar.par_keplet != (ujpar.par_keplet == null?string.Empty:ujpar.par_keplet))
                                {
                                    ujhiba.Clear();
                                    ujhiba.Add("A " + jc.jogcimkod + " " + jc.jogmegnev + " képlete "+amod.alk_megnev+" alkalmazás módban nem egyezik a két rendszerben");
                                    ujhiba.Add("A ber32 rendszerben: " + regipar.par_keplet );
                                    ujhiba.Add("A .net rendszerben: " + ujpar.par_keplet );
                                    param = new ParamEllenor()
                                    {
                                        ev = m_Ev,
                                        hibatipus = 28,
                                        alk_kar = amod.alk_kar,
                                        jogcimkod = jc.jogcimkod,
                                        hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                        csop_kod = String.Empty,
                                        fp_kod = 0,
                                        fp_tip = 0,
                                        nyomtip_azon = String.Empty,
                                        nyomtip_kod = String.Empty
                                    };
                                    param.nemkellfigyelni = 1;
                                    if (!dbclient.ParamEllenorLetezik(param))
                                    {
                                        if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                            m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                        else
                                            m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                    }
                                }
                                // A null .net par_hmin counts as 0. Example: ber32 1 against .net
                                // null gives ujhmin 0, so hibatipus 29 shows the ber32 flag as set
                                // and the .net flag as not set. The amount check below is then
                                // skipped because ujhmin is not 1.
                                short? ujhmin = (ujpar.par_hmin == null ? 0 : ujpar.par_hmin);
                                if (regipar.par_hmin != ujhmin)
                                {
                                    ujhiba.Clear();
                                    ujhiba.Add("A " + jc.jogcimkod + " " + jc.jogmegnev + "  " + amod.alk_megnev + " alkalmazás módban a havi minimum beállítása nem egyezik a két rendszerben");
                                    // Any value other than 1 gets the not-set text, so 0, null and
                                    // 2 print the same even though they compare as different.
                                    ujhiba.Add("A ber32 rendszerben: " + (regipar.par_hmin == 1 ? " van havi minimum" : " nincs havi minimum beállítva") + "  .net rendszerben: " + (ujhmin == 1 ? " van havi minimum" : " nincs havi minimum beállítva"));
                                    param = new ParamEllenor()
                                    {
                                        ev = m_Ev,
                                        hibatipus = 29,
                                        alk_kar = amod.alk_kar,
                                        jogcimkod = jc.jogcimkod,
                                        hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                        csop_kod = String.Empty,
                                        fp_kod = 0,
                                        fp_tip = 0,
                                        nyomtip_azon = String.Empty,
                                        nyomtip_kod = String.Empty
                                    };
                                    param.nemkellfigyelni = 1;
                                    if (!dbclient.ParamEllenorLetezik(param))
                                    {
                                        if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                            m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                        else
                                            m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                    }
                                }
                                // The amount is compared only when the .net flag is 1, and the
                                // ber32 flag is not consulted. So ber32 0 against .net 1 gives
                                // hibatipus 29 and, if the amounts also differ, hibatipus 30.
                                if (ujhmin == 1)
                                {
                                    // A null .net amount counts as 0 for the comparison, but the
                                    // message prints the raw ujpar.par_hminosszeg, which is empty
                                    // for null.
                                    decimal? ujhmin2 = (ujpar.par_hminosszeg == null ? 0 : ujpar.par_hminosszeg);
                                    if (regipar.par_hminosszeg != ujhmin2)
                                    {
                                        ujhiba.Clear();
                                        ujhiba.Add("A " + jc.jogcimkod + " " + jc.jogmegnev + "  " + amod.alk_megnev + " alkalmazás módban a havi minimum összege nem egyezik a két rendszerben");
                                        ujhiba.Add("A ber32 rendszerben: " + regipar.par_hminosszeg.ToString() + "  .net rendszerben: " + ujpar.par_hminosszeg.ToString());
                                        param = new ParamEllenor()
                                        {
                                            ev = m_Ev,
                                            hibatipus = 30,
                                            alk_kar = amod.alk_kar,
                                            jogcimkod = jc.jogcimkod,
                                            hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                            csop_kod = String.Empty,
                                            fp_kod = 0,
                                            fp_tip = 0,
                                            nyomtip_azon = String.Empty,
                                            nyomtip_kod = String.Empty
                                        };
                                        param.nemkellfigyelni = 1;
                                        if (!dbclient.ParamEllenorLetezik(param))
                                        {
                                            if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                                m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                            else
                                                m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                        }
                                    }

                                }
                                // The par_hmax flag follows the par_hmin rules: .net null counts
                                // as 0, and a difference gives hibatipus 31.
                                short? ujhmax = (ujpar.par_hmax == null ? 0 : ujpar.par_hmax);
                                if (regipar.par_hmax != ujhmax)
                                {
                                    ujhiba.Clear();
                                    ujhiba.Add("A " + jc.jogcimkod + " " + jc.jogmegnev + "  " + amod.alk_megnev + " alkalmazás módban a havi maximum beállítása nem egyezik a két rendszerben");
                                    ujhiba.Add("A ber32 rendszerben: " + (regipar.par_hmax == 1 ? " van havi maximum" : " nincs havi maximum beállítva") + "  .net rendszerben: " + (ujhmax == 1 ? " van havi maximum" : " nincs havi maximum beállítva"));
                                    param = new ParamEllenor()
                                    {
                                        ev = m_Ev,
                                        hibatipus = 31,
                                        alk_kar = amod.alk_kar,
                                        jogcimkod = jc.jogcimkod,
                                        hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                        csop_kod = String.Empty,
                                        fp_kod = 0,
                                        fp_tip = 0,
                                        nyomtip_azon = String.Empty,
                                        nyomtip_kod = String.Empty
                                    };
                                    param.nemkellfigyelni = 1;
                                    if (!dbclient.ParamEllenorLetezik(param))
                                    {
                                        if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                            m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                        else
                                            m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                    }
                                }
                                // par_hmaxosszeg is compared only when the normalized .net
                                // par_hmax is 1; a difference gives hibatipus 32, and a null .net
                                // amount counts as 0.
                                if (ujhmax == 1)
                                {
                                    decimal? ujhmax2 = (ujpar.par_hmaxosszeg == null ? 0 : ujpar.par_hmaxosszeg);
                                    if (regipar.par_hmaxosszeg != ujhmax2)
                                    {
                                        ujhiba.Clear();
                                        ujhiba.Add("A " + jc.jogcimkod + " " + jc.jogmegnev + "  " + amod.alk_megnev + " alkalmazás módban a havi maximum összege nem egyezik a két rendszerben");
                                        ujhiba.Add("A ber32 rendszerben: " + regipar.par_hmaxosszeg.ToString() + "  .net rendszerben: " + ujpar.par_hmaxosszeg.ToString());
                                        param = new ParamEllenor()
                                        {
                                            ev = m_Ev,
                                            hibatipus = 32,
                                            alk_kar = amod.alk_kar,
                                            jogcimkod = jc.jogcimkod,
                                            hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                            csop_kod = String.Empty,
                                            fp_kod = 0,
                                            fp_tip = 0,
                                            nyomtip_azon = String.Empty,
                                            nyomtip_kod = String.Empty
                                        };
                                        param.nemkellfigyelni = 1;
                                        if (!dbclient.ParamEllenorLetezik(param))
                                        {
                                            if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                                m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                            else
                                                m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                        }
                                    }

                                }
                                // The par_emax flag follows the same rules; a difference gives
                                // hibatipus 33.
                                short? ujemax = (ujpar.par_emax == null ? 0 : ujpar.par_emax);
                                if (regipar.par_emax != ujemax)
                                {
                                    ujhiba.Clear();
                                    ujhiba.Add("A " + jc.jogcimkod + " " + jc.jogmegnev + "  " + amod.alk_megnev + " alkalmazás módban az éves maximum beállítása nem egyezik a két rendszerben");
                                    ujhiba.Add("A ber32 rendszerben: " + (regipar.par_emax == 1 ? " van éves maximum" : " nincs éves maximum beállítva") + "  .net rendszerben: " + (ujemax == 1 ? " van éves maximum" : " nincs éves maximum beállítva"));
                                    param = new ParamEllenor()
                                    {
                                        ev = m_Ev,
                                        hibatipus = 33,
                                        alk_kar = amod.alk_kar,
                                        jogcimkod = jc.jogcimkod,
                                        hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                        csop_kod = String.Empty,
                                        fp_kod = 0,
                                        fp_tip = 0,
                                        nyomtip_azon = String.Empty,
                                        nyomtip_kod = String.Empty
                                    };
                                    param.nemkellfigyelni = 1;
                                    if (!dbclient.ParamEllenorLetezik(param))
                                    {
                                        if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                            m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                        else
                                            m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                    }
                                }
                                // par_emaxosszeg is compared only when the normalized .net
                                // par_emax is 1; a difference gives hibatipus 34.
                                if (ujemax == 1)
                                {
                                    decimal? ujemax2 = (ujpar.par_emaxosszeg == null ? 0 : ujpar.par_emaxosszeg);
                                    if (regipar.par_emaxosszeg != ujemax2)
                                    {
                                        ujhiba.Clear();
                                        ujhiba.Add("A " + jc.jogcimkod + " " + jc.jogmegnev + "  " + amod.alk_megnev + " alkalmazás módban az éves maximum összege nem egyezik a két rendszerben");
                                        ujhiba.Add("A ber32 rendszerben: " + regipar.par_emaxosszeg.ToString() + "  .net rendszerben: " + ujpar.par_emaxosszeg.ToString());
                                        param = new ParamEllenor()
                                        {
                                            ev = m_Ev,
                                            hibatipus = 34,
                                            alk_kar = amod.alk_kar,
                                            jogcimkod = jc.jogcimkod,
                                            hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                            csop_kod = String.Empty,
                                            fp_kod = 0,
                                            fp_tip = 0,
                                            nyomtip_azon = String.Empty,
                                            nyomtip_kod = String.Empty
                                        };
                                        param.nemkellfigyelni = 1;
                                        if (!dbclient.ParamEllenorLetezik(param))
                                        {
                                            if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                                m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                            else
                                                m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
                // Reached only after every section has run without an exception. The cursor is
                // reset first, so the popup or message box does not open under the wait cursor.
                Mouse.OverrideCursor = null;
                // If any record was collected, ParameterHibaPopup opens as a modal dialog over
                // m_paramhibak; if none was, an information box says no difference was found.
                // Mismatches skipped by the m_Ev existence check count as no difference here.
                if (m_paramhibak.Count > 0)
                {
                    // ShowDialog blocks until the popup closes, and the handler does nothing with
                    // its result.
                    ParameterHibaPopup hp = new ParameterHibaPopup(dbclient, m_paramhibak);
                    hp.WindowTitle = "Eltérések a win32 és a .net bér között";
                    hp.ShowDialog();
                }
                else
                {
                    MessageBox.Show("A program nem talált eltérést a két paraméterezés között", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception hiba)
            {
                // Any exception from a Paradox read, a cast or a dbclient call ends up here. The
                // cursor is reset and only the exception message is shown, with no popup for
                // records collected before the failure.
                Mouse.OverrideCursor = null;
                MessageBox.Show(hiba.Message, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Lets the user pick the ber32 folder in the Windows Forms folder dialog, which starts at
        /// the current folder. Only an OK result assigns the choice, through Ber32Dir so bindings
        /// update; Cancel leaves the folder unchanged. The choice lasts for this control instance
        /// and is not written back to the workstation parameters here.
        /// </summary>
        private void buttondir_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
            dlg.Description = "Válassza ki az Pribelio bér program útvonalát!";
            dlg.SelectedPath = m_Ber32Dir;
            System.Windows.Forms.DialogResult res2 = dlg.ShowDialog();
            if (res2 == System.Windows.Forms.DialogResult.OK)
            {
                Ber32Dir = dlg.SelectedPath;
            }
        }

        /// <summary>
        /// For each ApehNyomt returned for m_Ev, compares the ber32 NYO rows of that nyomtip_azon
        /// with the ApehNyomtKeplet rows from dbclient, pairing them by kod. A field on one side
        /// only gives hibatipus 35 or 36. Paired fields are compared on adattip, maxhossz and the
        /// settings packed in sorparam (hibatipus 37 to 47). Each ApehNyomt gets its own NYO query
        /// on its own connection.
        /// </summary>
        private void AnykParButton_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            List<string> ujhiba = new List<string>();

            m_paramhibak.Clear();
            try
            {
                ParamEllenor param;

                // Only the ApehNyomt entries from GetAllApehNyomtForEvExport are checked. ber32
                // rows for any other nyomtip_azon are never read, because the NYO query filters by
                // the current one.
                List<ApehNyomt> ujapehnyomtatv = dbclient.GetAllApehNyomtForEvExport(m_Ev);
                foreach (ApehNyomt apehn in ujapehnyomtatv)
                {
                    // The .net rows for this nyomtip_azon are fetched before the ber32 read, one
                    // dbclient call per ApehNyomt.
                    List<ApehNyomtKeplet> ujnyomtparameterek = dbclient.GetAllApehNyomtKeplet(m_Ev, apehn.nyomtip_azon);
                    List<ApehNyomtKeplet> regiapehnyomtpar = new List<ApehNyomtKeplet>();

                    // The B-m_Ev-NYO path is rebuilt for each ApehNyomt although it does not
                    // depend on it; only the WHERE parameter changes between queries.
                    string tablediralkmod2 = m_Ber32Dir + "\\KOZOS\\B" + m_Ev.ToString() + "NYO";
                    using (OleDbConnection connection = new OleDbConnection(string.Format(@"Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties=Paradox 7.x;Data Source={0};", m_Ber32Dir + "\\kozos")))
                    {
                        string queryalkmod = "SELECT *";
                        queryalkmod = queryalkmod + " FROM {0} ";
                        // The ? placeholder is positional in OLE DB: the name given to
                        // AddWithValue is ignored, and only the order in which parameters are
                        // added matters.
                        queryalkmod = queryalkmod + " WHERE nyomtip_azon = ?";
                        queryalkmod = queryalkmod + " order by kod ";
                        using (OleDbDataAdapter adapternyomtatv = new OleDbDataAdapter(string.Format(queryalkmod, tablediralkmod2), connection))
                        {
                            // A null nyomtip_azon is sent as an empty string rather than as null.
                            adapternyomtatv.SelectCommand.Parameters.AddWithValue("nyomtip_azon", apehn.nyomtip_azon ?? string.Empty);
                            DataTable tableregiapehnyom = new DataTable(tablediralkmod2);
                            connection.Open();
                            adapternyomtatv.Fill(tableregiapehnyom);
                            foreach (DataRow rowapehnyomt in tableregiapehnyom.Rows)
                            {
                                // The row's settings are packed into an apehnyomtsorparamtipus and
                                // turned by dbclient.ApehnyomtparXmlbe into the same sorparam form
                                // that the .net rows carry. Both sides are later unpacked with
                                // ApehnyomtparXmlbol, so the comparison works on the same property
                                // set.
                                apehnyomtsorparamtipus nyomtparxml = new apehnyomtsorparamtipus();
                                nyomtparxml.Keplet = rowapehnyomt["keplet"].ToString();
                                nyomtparxml.IntervallKezd = rowapehnyomt["tol"].ToString();
                                nyomtparxml.IntervallVeg = rowapehnyomt["ig"].ToString();
                                nyomtparxml.KellNulla = (short)rowapehnyomt["kellnullas"];
                                nyomtparxml.Feltetel = rowapehnyomt["feltetel"].ToString();
                                nyomtparxml.DinamikusOldal = (short)rowapehnyomt["dinamikus"];
                                // Ezerre, IntervallEv and DinamikusIsm come from the columns
                                // nemhaszn2, nemhaszn4 and nemhaszn3. These three, and KellNulla
                                // and DinamikusOldal, are unboxed as short and need 16-bit integer
                                // cells.
                                nyomtparxml.Ezerre = (short)rowapehnyomt["nemhaszn2"];
                                nyomtparxml.IntervallEv = (short)rowapehnyomt["nemhaszn4"];
                                nyomtparxml.DinamikusIsm = (short)rowapehnyomt["nemhaszn3"];
                                // Each ber32 row becomes an ApehNyomtKeplet with ev set to m_Ev
                                // and nyomtip_azon taken from the current ApehNyomt. kod is the
                                // key that pairs it with a .net row.
                                ApehNyomtKeplet regiapehnyomtsor = new ApehNyomtKeplet()
                                {
                                    nyomtip_azon = apehn.nyomtip_azon,
                                    kod = rowapehnyomt["kod"].ToString(),
                                    adoazon = rowapehnyomt["adoazon"].ToString(),
                                    sorparam = dbclient.ApehnyomtparXmlbe(nyomtparxml),
                                    eazon = rowapehnyomt["eazon"].ToString(),
                                    adattip = rowapehnyomt["adattip"].ToString(),
                                    maxhossz = (short)rowapehnyomt["max_hossz"],
                                    lap = rowapehnyomt["lap"].ToString(),
                                    sor = (short)rowapehnyomt["sor"],
                                    oszlop = (short)rowapehnyomt["oszlop"],
                                    ev = m_Ev
                                };
                                regiapehnyomtpar.Add(regiapehnyomtsor);
                            }
                        }
                    }
                    // ber32 fields whose kod has no .net row become hibatipus 35, keyed by
                    // nyomtip_azon and nyomtip_kod, with the other key fields empty.
                    foreach (ApehNyomtKeplet rpar in regiapehnyomtpar)
                    {
                        // First .net row with the same kod; duplicates after it are not compared.
                        ApehNyomtKeplet ujpar = ujnyomtparameterek.Where(up => up.kod == rpar.kod).FirstOrDefault();
                        if (ujpar == null)
                        {
                            ujhiba.Clear();
                            ujhiba.Add("Az " + apehn.nyomtip_azon + " nyomtatvány " + rpar.kod + " kódú mezője syerepel a ber32-ben, de nem szerepel a .net paraméterezésben");
                            param = new ParamEllenor()
                            {
                                ev = m_Ev,
                                hibatipus = 35,
                                nyomtip_azon = apehn.nyomtip_azon,
                                nyomtip_kod = rpar.kod,
                                hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                csop_kod = String.Empty,
                                fp_kod = 0,
                                fp_tip = 0,
                                alk_kar = String.Empty,
                                jogcimkod = String.Empty
                            };
                            param.nemkellfigyelni = 1;
                            if (!dbclient.ParamEllenorLetezik(param))
                            {
                                if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                    m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                else
                                    m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                            }
                        }
                    }
                    // For each .net field: no ber32 kod gives hibatipus 36. Otherwise each
                    // compared aspect that differs gives its own record, so one field can produce
                    // up to eleven records (hibatipus 37 to 47).
                    foreach (ApehNyomtKeplet ujpar in ujnyomtparameterek)
                    {
                        // First ber32 row with the same kod; null means the field exists only in
                        // .net.
                        ApehNyomtKeplet rpar = regiapehnyomtpar.Where(rp => rp.kod == ujpar.kod).FirstOrDefault();
                        if (rpar == null)
                        {
                            ujhiba.Clear();
                            ujhiba.Add("Az " + apehn.nyomtip_azon + " nyomtatvány " + ujpar.kod + " kódú mezője szerepel a .net-ben, de nem szerepel a ber32 paraméterezésben");
                            param = new ParamEllenor()
                            {
                                ev = m_Ev,
                                hibatipus = 36,
                                nyomtip_azon = apehn.nyomtip_azon,
                                nyomtip_kod = ujpar.kod,
                                hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                csop_kod = String.Empty,
                                fp_kod = 0,
                                fp_tip = 0,
                                alk_kar = String.Empty,
                                jogcimkod = String.Empty
                            };
                            param.nemkellfigyelni = 1;
                            if (!dbclient.ParamEllenorLetezik(param))
                            {
                                if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                    m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                else
                                    m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                            }
                        }
                        else
                        {
                            // Both sorparam values are unpacked once per matched pair, so the two
                            // sides are compared as apehnyomtsorparamtipus properties and not as
                            // stored text.
                            apehnyomtsorparamtipus rparxml = dbclient.ApehnyomtparXmlbol(rpar.sorparam);
                            apehnyomtsorparamtipus ujparxml = dbclient.ApehnyomtparXmlbol(ujpar.sorparam);
                            // Keplet is compared as an exact string; hibatipus 37 prints both
                            // formulas on separate lines.
                            if (rparxml.Keplet != ujparxml.Keplet)
                            {
                                ujhiba.Clear();
                                ujhiba.Add("Az " + apehn.nyomtip_azon + " nyomtatvány " + ujpar.kod + " kódú mezőjének képlete nem egyezik a két rendszerben");
                                ujhiba.Add("A ber32- ben:" + rparxml.Keplet);
                                ujhiba.Add("A .net- ben:" + ujparxml.Keplet);
                                param = new ParamEllenor()
                                {
                                    ev = m_Ev,
                                    hibatipus = 37,
                                    nyomtip_azon = apehn.nyomtip_azon,
                                    nyomtip_kod = ujpar.kod,
                                    hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                    csop_kod = String.Empty,
                                    fp_kod = 0,
                                    fp_tip = 0,
                                    alk_kar = String.Empty,
                                    jogcimkod = String.Empty
                                };
                                param.nemkellfigyelni = 1;
                                if (!dbclient.ParamEllenorLetezik(param))
                                {
                                    if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                    else
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                }
                            }
                            // adattip is read straight from the row on both sides, not from
                            // sorparam; a difference gives hibatipus 38.
                            if (rpar.adattip != ujpar.adattip)
                            {
                                ujhiba.Clear();
                                ujhiba.Add("Az " + apehn.nyomtip_azon + " nyomtatvány " + ujpar.kod + " kódú mezőjének adat típusa nem egyezik a két rendszerben");
                                ujhiba.Add("A ber32- ben:" +rpar.adattip);
                                ujhiba.Add("A .net- ben:" + ujpar.adattip);
                                param = new ParamEllenor()
                                {
                                    ev = m_Ev,
                                    hibatipus = 38,
                                    nyomtip_azon = apehn.nyomtip_azon,
                                    nyomtip_kod = ujpar.kod,
                                    hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                    csop_kod = String.Empty,
                                    fp_kod = 0,
                                    fp_tip = 0,
                                    alk_kar = String.Empty,
                                    jogcimkod = String.Empty
                                };
                                param.nemkellfigyelni = 1;
                                if (!dbclient.ParamEllenorLetezik(param))
                                {
                                    if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                    else
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                }
                            }
                            // maxhossz is compared as a number; a difference gives hibatipus 39
                            // with both values printed.
                            if (rpar.maxhossz != ujpar.maxhossz)
                            {
                                ujhiba.Clear();
                                ujhiba.Add("Az " + apehn.nyomtip_azon + " nyomtatvány " + ujpar.kod + " kódú mezőjének adat típusa nem egyezik a két rendszerben");
                                ujhiba.Add("A ber32- ben:" + rpar.maxhossz.ToString());
                                ujhiba.Add("A .net- ben:" + ujpar.maxhossz.ToString());
                                param = new ParamEllenor()
                                {
                                    ev = m_Ev,
                                    hibatipus = 39,
                                    nyomtip_azon = apehn.nyomtip_azon,
                                    nyomtip_kod = ujpar.kod,
                                    hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                    csop_kod = String.Empty,
                                    fp_kod = 0,
                                    fp_tip = 0,
                                    alk_kar = String.Empty,
                                    jogcimkod = String.Empty
                                };
                                param.nemkellfigyelni = 1;
                                if (!dbclient.ParamEllenorLetezik(param))
                                {
                                    if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                    else
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                }
                            }
                            // IntervallKezd is compared as a string, so two spellings of the same
                            // number still count as different; a difference gives hibatipus 40.
                            if (rparxml.IntervallKezd != ujparxml.IntervallKezd)
                            {
                                ujhiba.Clear();
                                ujhiba.Add("Az " + apehn.nyomtip_azon + " nyomtatvány " + ujpar.kod + " kódú mezőjének intervallum kezdete nem egyezik a két rendszerben");
                                ujhiba.Add("A ber32- ben:" + rparxml.IntervallKezd);
                                ujhiba.Add("A .net- ben:" + ujparxml.IntervallKezd);
                                param = new ParamEllenor()
                                {
                                    ev = m_Ev,
                                    hibatipus = 40,
                                    nyomtip_azon = apehn.nyomtip_azon,
                                    nyomtip_kod = ujpar.kod,
                                    hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                    csop_kod = String.Empty,
                                    fp_kod = 0,
                                    fp_tip = 0,
                                    alk_kar = String.Empty,
                                    jogcimkod = String.Empty
                                };
                                param.nemkellfigyelni = 1;
                                if (!dbclient.ParamEllenorLetezik(param))
                                {
                                    if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                    else
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                }
                            }
                            // IntervallVeg is compared the same way; a difference gives hibatipus
                            // 41.
                            if (rparxml.IntervallVeg != ujparxml.IntervallVeg)
                            {
                                ujhiba.Clear();
                                ujhiba.Add("Az " + apehn.nyomtip_azon + " nyomtatvány " + ujpar.kod + " kódú mezőjének intervallum vége nem egyezik a két rendszerben");
                                ujhiba.Add("A ber32- ben:" + rparxml.IntervallVeg);
                                ujhiba.Add("A .net- ben:" + ujparxml.IntervallVeg);
                                param = new ParamEllenor()
                                {
                                    ev = m_Ev,
                                    hibatipus = 41,
                                    nyomtip_azon = apehn.nyomtip_azon,
                                    nyomtip_kod = ujpar.kod,
                                    hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                    csop_kod = String.Empty,
                                    fp_kod = 0,
                                    fp_tip = 0,
                                    alk_kar = String.Empty,
                                    jogcimkod = String.Empty
                                };
                                param.nemkellfigyelni = 1;
                                if (!dbclient.ParamEllenorLetezik(param))
                                {
                                    if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                    else
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                }
                            }
                            // IntervallEv, taken from nemhaszn4 on the ber32 side, gives hibatipus
                            // 42 when it differs; both values are printed with ToString.
                            if (rparxml.IntervallEv != ujparxml.IntervallEv)
                            {
                                ujhiba.Clear();
                                ujhiba.Add("Az " + apehn.nyomtip_azon + " nyomtatvány " + ujpar.kod + " kódú mezőjének intervallum éve nem egyezik a két rendszerben");
                                ujhiba.Add("A ber32- ben:" + rparxml.IntervallEv.ToString());
                                ujhiba.Add("A .net- ben:" + ujparxml.IntervallEv.ToString());
                                param = new ParamEllenor()
                                {
                                    ev = m_Ev,
                                    hibatipus = 42,
                                    nyomtip_azon = apehn.nyomtip_azon,
                                    nyomtip_kod = ujpar.kod,
                                    hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                    csop_kod = String.Empty,
                                    fp_kod = 0,
                                    fp_tip = 0,
                                    alk_kar = String.Empty,
                                    jogcimkod = String.Empty
                                };
                                param.nemkellfigyelni = 1;
                                if (!dbclient.ParamEllenorLetezik(param))
                                {
                                    if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                    else
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                }
                            }
                            // For KellNulla and the three flags below, the message shows Igen for
                            // 1 and Nem for any other value, so 0 and 2 print the same even though
                            // they compare as different. KellNulla gives hibatipus 43.
                            if (rparxml.KellNulla != ujparxml.KellNulla)
                            {
                                ujhiba.Clear();
                                ujhiba.Add("Az " + apehn.nyomtip_azon + " nyomtatvány " + ujpar.kod + " kódú mezőjének nulla érték átadás paramétere nem egyezik a két rendszerben");
                                ujhiba.Add("A ber32- ben:" + (rparxml.KellNulla==1?"Igen":"Nem"));
                                ujhiba.Add("A .net- ben:" + (ujparxml.KellNulla==1?"Igen":"Nem"));
                                param = new ParamEllenor()
                                {
                                    ev = m_Ev,
                                    hibatipus = 43,
                                    nyomtip_azon = apehn.nyomtip_azon,
                                    nyomtip_kod = ujpar.kod,
                                    hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                    csop_kod = String.Empty,
                                    fp_kod = 0,
                                    fp_tip = 0,
                                    alk_kar = String.Empty,
                                    jogcimkod = String.Empty
                                };
                                param.nemkellfigyelni = 1;
                                if (!dbclient.ParamEllenorLetezik(param))
                                {
                                    if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                    else
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                }
                            }
                            // Feltetel is compared as an exact string; a difference gives
                            // hibatipus 44.
                            if (rparxml.Feltetel != ujparxml.Feltetel)
                            {
                                ujhiba.Clear();
                                ujhiba.Add("Az " + apehn.nyomtip_azon + " nyomtatvány " + ujpar.kod + " kódú mezőjének feltétele nem egyezik a két rendszerben");
                                ujhiba.Add("A ber32- ben:" + rparxml.Feltetel);
                                ujhiba.Add("A .net- ben:" + ujparxml.Feltetel);
                                param = new ParamEllenor()
                                {
                                    ev = m_Ev,
                                    hibatipus = 44,
                                    nyomtip_azon = apehn.nyomtip_azon,
                                    nyomtip_kod = ujpar.kod,
                                    hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                    csop_kod = String.Empty,
                                    fp_kod = 0,
                                    fp_tip = 0,
                                    alk_kar = String.Empty,
                                    jogcimkod = String.Empty
                                };
                                param.nemkellfigyelni = 1;
                                if (!dbclient.ParamEllenorLetezik(param))
                                {
                                    if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                    else
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                }
                            }

                            // DinamikusIsm, from nemhaszn3 on the ber32 side, gives hibatipus 45.
                            if (rparxml.DinamikusIsm != ujparxml.DinamikusIsm)
                            {
                                ujhiba.Clear();
                                ujhiba.Add("Az " + apehn.nyomtip_azon + " nyomtatvány " + ujpar.kod + " kódú mezőjének dinamikus lap esetén ismétlődik  paramétere nem egyezik a két rendszerben");
                                ujhiba.Add("A ber32- ben:" + (rparxml.DinamikusIsm == 1 ? "Igen" : "Nem"));
                                ujhiba.Add("A .net- ben:" + (ujparxml.DinamikusIsm == 1 ? "Igen" : "Nem"));
                                param = new ParamEllenor()
                                {
                                    ev = m_Ev,
                                    hibatipus = 45,
                                    nyomtip_azon = apehn.nyomtip_azon,
                                    nyomtip_kod = ujpar.kod,
                                    hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                    csop_kod = String.Empty,
                                    fp_kod = 0,
                                    fp_tip = 0,
                                    alk_kar = String.Empty,
                                    jogcimkod = String.Empty
                                };
                                param.nemkellfigyelni = 1;
                                if (!dbclient.ParamEllenorLetezik(param))
                                {
                                    if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                    else
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                }
                            }
                            // DinamikusOldal, from the dinamikus column on the ber32 side, gives
                            // hibatipus 46.
                            if (rparxml.DinamikusOldal != ujparxml.DinamikusOldal)
                            {
                                ujhiba.Clear();
                                ujhiba.Add("Az " + apehn.nyomtip_azon + " nyomtatvány " + ujpar.kod + " kódú mezőjének dinamikus oldal paramétere nem egyezik a két rendszerben");
                                ujhiba.Add("A ber32- ben:" + (rparxml.DinamikusOldal == 1 ? "Igen" : "Nem"));
                                ujhiba.Add("A .net- ben:" + (ujparxml.DinamikusOldal == 1 ? "Igen" : "Nem"));
                                param = new ParamEllenor()
                                {
                                    ev = m_Ev,
                                    hibatipus = 46,
                                    nyomtip_azon = apehn.nyomtip_azon,
                                    nyomtip_kod = ujpar.kod,
                                    hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                    csop_kod = String.Empty,
                                    fp_kod = 0,
                                    fp_tip = 0,
                                    alk_kar = String.Empty,
                                    jogcimkod = String.Empty
                                };
                                param.nemkellfigyelni = 1;
                                if (!dbclient.ParamEllenorLetezik(param))
                                {
                                    if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                    else
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                }
                            }
                            // Ezerre, from nemhaszn2 on the ber32 side, gives hibatipus 47. No
                            // other sorparam setting is compared.
                            if (rparxml.Ezerre != ujparxml.Ezerre)
                            {
                                ujhiba.Clear();
                                ujhiba.Add("Az " + apehn.nyomtip_azon + " nyomtatvány " + ujpar.kod + " kódú mezőjének ezerre kerekítve paramétere nem egyezik a két rendszerben");
                                ujhiba.Add("A ber32- ben:" + (rparxml.Ezerre == 1 ? "Igen" : "Nem"));
                                ujhiba.Add("A .net- ben:" + (ujparxml.Ezerre == 1 ? "Igen" : "Nem"));
                                param = new ParamEllenor()
                                {
                                    ev = m_Ev,
                                    hibatipus = 47,
                                    nyomtip_azon = apehn.nyomtip_azon,
                                    nyomtip_kod = ujpar.kod,
                                    hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                    csop_kod = String.Empty,
                                    fp_kod = 0,
                                    fp_tip = 0,
                                    alk_kar = String.Empty,
                                    jogcimkod = String.Empty
                                };
                                param.nemkellfigyelni = 1;
                                if (!dbclient.ParamEllenorLetezik(param))
                                {
                                    if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                    else
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                }
                            }
                        }
                    }
                }
                // Same ending as the other check handlers: reset the cursor, then open the popup
                // if anything was collected, otherwise show the information message.
                Mouse.OverrideCursor = null;
                if (m_paramhibak.Count > 0)
                {
                    ParameterHibaPopup hpop = new ParameterHibaPopup(dbclient, m_paramhibak);
                    hpop.WindowTitle = "Eltérések a win32 és a .net bér között";
                    hpop.ShowDialog();
                }
                else
                {
                    MessageBox.Show("A program nem talált eltérést a két paraméterezés között", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception hiba)
            {
                // Any failure, including a missing NYO table, ends the whole run here, and results
                // for ApehNyomt entries handled before it are not shown.
                Mouse.OverrideCursor = null;
                MessageBox.Show(hiba.Message, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Compares FeladParam rows for each FeladParamTipus returned for m_Ev. For fpt_tip 1 to 4
        /// the ber32 rows come from a pair of tables picked in the switch: a main table and a
        /// companion that lists Alkmod codes per fp_kod. Rows are paired with the .net rows by
        /// fp_megnev. One-sided rows give hibatipus 48 and 49, and paired rows are compared on
        /// fp_megnev, fp_keplet, fp_K and fp_T (hibatipus 50 to 53).
        /// </summary>
        private void KfeladParButton_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            List<string> ujhiba = new List<string>();

            m_paramhibak.Clear();
            try
            {
                ParamEllenor param;
                // bérfeladás típusok struktúra lekérése a .net paraméterező adatbázisból és adat konvertálás

                List<FeladParamTipus> ujfeladparamtip = dbclient.GetAllFeladParamTipus(m_Ev);
                foreach (FeladParamTipus aft in ujfeladparamtip)
                {
                    // The .net rows are fetched for each type before the switch, so a type the
                    // switch does not know still costs one dbclient call even though it is then
                    // skipped.
                    List<FeladParam> ujfeladparams = dbclient.GetAllFeladParam(m_Ev, aft.fpt_tip);
                    List<FeladParamPlus> regifeladparams = new List<FeladParamPlus>();

                    string feladatparamtabnev = string.Empty;
                    string feladatparamtabnevalk = string.Empty;
                    string feladatkatnev = string.Empty;
                    // Each known fpt_tip selects a main table and its companion, both named with
                    // m_Ev, plus the label used in messages. Example: fpt_tip 3 with m_Ev 7 reads
                    // B7FP97 and B7FPA97 under Ber32Dir\KOZOS.
                    switch (aft.fpt_tip)
                    {
                        case 1:
                            feladatparamtabnev = m_Ber32Dir + "\\KOZOS\\B" + m_Ev.ToString() + "FP";
                            feladatparamtabnevalk = m_Ber32Dir + "\\KOZOS\\B" + m_Ev.ToString() + "FPA";
                            feladatkatnev = "Bérfeladás listázás céljára (PM. számlatükör)";
                            break;
                        case 2:
                            feladatparamtabnev = m_Ber32Dir + "\\KOZOS\\B" + m_Ev.ToString() + "FP99";
                            feladatparamtabnevalk = m_Ber32Dir + "\\KOZOS\\B" + m_Ev.ToString() + "FPA99";
                            feladatkatnev = "Bérfeladás elektronikus átadás céljára (PM. számlatükör)";
                            break;
                        case 3:
                            feladatparamtabnev = m_Ber32Dir + "\\KOZOS\\B" + m_Ev.ToString() + "FP97";
                            feladatparamtabnevalk = m_Ber32Dir + "\\KOZOS\\B" + m_Ev.ToString() + "FPA97";
                            feladatkatnev = "Bérfeladás listázás céljára (mikrogazdasági számlakeret)";
                            break;
                        case 4:
                            feladatparamtabnev = m_Ber32Dir + "\\KOZOS\\B" + m_Ev.ToString() + "FP98";
                            feladatparamtabnevalk = m_Ber32Dir + "\\KOZOS\\B" + m_Ev.ToString() + "FPA98";
                            feladatkatnev = "Bérfeladás elektronikus átadás céljára (mikrogazdasági számlakeret)";
                            break;
                    }
                    // An fpt_tip outside 1 to 4 leaves the table name empty, and that type is
                    // skipped entirely: no ber32 read and no records, even if .net holds rows for
                    // it.
                    if (!string.IsNullOrEmpty(feladatparamtabnev))
                    {
                        List<FeladParamAlk> alkok = new List<FeladParamAlk>();
                        // The first pass reads the companion table joined to ALKMOD, giving pairs
                        // of fp_kod and alk_kar. Rows whose alk_azon has no ALKMOD row drop out of
                        // the inner join.
                        using (OleDbConnection connection = new OleDbConnection(string.Format(@"Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties=Paradox 7.x;Data Source={0};", m_Ber32Dir + "\\kozos")))
                        {
                            string tablediralkmod2 = m_Ber32Dir + "\\KOZOS\\ALKMOD";
                            string queryalkmod = "SELECT fp_kod,alk_kar";
                            queryalkmod = queryalkmod + " FROM {0} fpa, {1} alkmod" ;
                            queryalkmod = queryalkmod + " where alkmod.alk_azon = fpa.alk_azon";
                            queryalkmod = queryalkmod + " order by fp_kod , alk_kar";
                            using (OleDbDataAdapter adapteralkok = new OleDbDataAdapter(string.Format(queryalkmod, feladatparamtabnevalk,tablediralkmod2), connection))
                            {
                                DataTable tableregialkok = new DataTable(feladatparamtabnev);
                                connection.Open();
                                adapteralkok.Fill(tableregialkok);
                                foreach (DataRow rowalk in tableregialkok.Rows)
                                {
                                    // fp_kod is unboxed as int, so the companion's fp_kod cell
                                    // must come back as a 32-bit integer.
                                    FeladParamAlk ujfeladaalk = new FeladParamAlk()
                                    {
                                        fp_kod = (int)rowalk["fp_kod"],
                                        alk_kar = rowalk["alk_kar"].ToString()
                                    };
                                    alkok.Add(ujfeladaalk);

                                }
                            }
                        }
                        // The second pass reads every column of the main table, ordered by fp_kod,
                        // on a new connection. It needs the pairs from the first pass to fill
                        // alkok.
                        using (OleDbConnection connection = new OleDbConnection(string.Format(@"Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties=Paradox 7.x;Data Source={0};", m_Ber32Dir + "\\kozos")))
                        {
                            string queryalkmod = "SELECT *";
                            queryalkmod = queryalkmod + " FROM {0} ";
                            queryalkmod = queryalkmod + " order by fp_kod ";
                            using (OleDbDataAdapter adapterfelparam = new OleDbDataAdapter(string.Format(queryalkmod, feladatparamtabnev), connection))
                            {
                                DataTable tableregifelpar = new DataTable(feladatparamtabnev);
                                connection.Open();
                                adapterfelparam.Fill(tableregifelpar);
                                foreach (DataRow rowfelpar in tableregifelpar.Rows)
                                {
                                    // fp_k and fp_T turn DBNull into an empty string explicitly.
                                    // fp_keplet and fp_megnev use ToString, which also gives an
                                    // empty string for DBNull. fp_alk is unboxed as short.
                                    FeladParamPlus ujfelp = new FeladParamPlus()
                                    {
                                        fp_kod = (int)rowfelpar["fp_kod"],
                                        ev = m_Ev,
                                        fpt_tip = aft.fpt_tip,
                                        fp_K = (rowfelpar["fp_k"] == DBNull.Value ? string.Empty : rowfelpar["fp_k"].ToString()),
                                        fp_T = (rowfelpar["fp_T"] == DBNull.Value ? string.Empty : rowfelpar["fp_T"].ToString()),
                                        fp_keplet = rowfelpar["fp_keplet"].ToString(),
                                        fp_megnev = rowfelpar["fp_megnev"].ToString(),
                                        fp_alk = (short)rowfelpar["fp_alk"]
                                    };
                                    // Only rows with fp_alk 1 get alkok: the alk_kar codes paired
                                    // with this fp_kod, joined in fp_kod, alk_kar order with no
                                    // separator. Example: codes A and B give AB. Other rows do not
                                    // have alkok assigned here.
                                    if (ujfelp.fp_alk == 1)
                                    {
                                        List<string> akkok = alkok.Where(a => a.fp_kod == ujfelp.fp_kod).Select(a => a.alk_kar).ToList();
                                        ujfelp.alkok = string.Empty;
                                        foreach (string ja in akkok)
                                        {
                                            ujfelp.alkok = ujfelp.alkok + ja;
                                        }
                                    }
                                    // Rows are added in fp_kod order, which sets the order of the
                                    // hibatipus 48 records.
                                    regifeladparams.Add(ujfelp);
                                }
                            }
                        }
                        // ber32 rows are paired with .net rows by fp_megnev, not by fp_kod, so a
                        // renamed row shows up as one hibatipus 48 and one hibatipus 49. Example:
                        // ber32 row 5 named X and .net row 5 named Y give both records.
                        foreach (FeladParamPlus rpar in regifeladparams)
                        {
                            // First .net row with the same fp_megnev; rows with the same name
                            // after it are not compared.
                            FeladParam ujpar = ujfeladparams.Where(up => up.fp_megnev == rpar.fp_megnev).FirstOrDefault();
                            if (ujpar == null)
                            {
                                ujhiba.Clear();
                                ujhiba.Add("Az " + feladatkatnev + " " + rpar.fp_kod.ToString() + " " + rpar.fp_megnev + " sora szerepel a ber32-ben, de nem szerepel a .net paraméterezésben");
                                param = new ParamEllenor()
                                {
                                    ev = m_Ev,
                                    hibatipus = 48,
                                    fp_tip = rpar.fpt_tip,
                                    fp_kod = rpar.fp_kod,
                                    hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                    csop_kod = String.Empty,
                                    nyomtip_azon = string.Empty,
                                    nyomtip_kod = string.Empty,
                                    alk_kar = String.Empty,
                                    jogcimkod = String.Empty
                                };
                                param.nemkellfigyelni = 1;
                                if (!dbclient.ParamEllenorLetezik(param))
                                {
                                    if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                    else
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                }
                            }
                        }
                        // .net rows with no ber32 row of the same name become hibatipus 49,
                        // carrying fp_tip and fp_kod from the .net row.
                        foreach (FeladParam ujpar in ujfeladparams)
                        {
                            FeladParamPlus rpar = regifeladparams.Where(rp => rp.fp_megnev == ujpar.fp_megnev).FirstOrDefault();
                            if (rpar == null)
                            {
                                ujhiba.Clear();
                                ujhiba.Add("Az " + feladatkatnev + " " +  ujpar.fp_megnev + " sora szerepel a .net-ben, de nem szerepel a ber32 paraméterezésben");
                                param = new ParamEllenor()
                                {
                                    ev = m_Ev,
                                    hibatipus = 49,
                                    fp_tip = ujpar.fpt_tip,
                                    fp_kod = ujpar.fp_kod,
                                    hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                    csop_kod = String.Empty,
                                    nyomtip_azon = string.Empty,
                                    nyomtip_kod = string.Empty,
                                    alk_kar = String.Empty,
                                    jogcimkod = String.Empty
                                };
                                param.nemkellfigyelni = 1;
                                if (!dbclient.ParamEllenorLetezik(param))
                                {
                                    if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                    else
                                        m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                }
                            }
                            else
                            {
                                if (rpar.fp_megnev != ujpar.fp_megnev)
                                {
                                    ujhiba.Clear();
                                    ujhiba.Add("Az " + feladatkatnev + " " + ujpar.fp_megnev + "  sorának megnevezése nem egyezik a két rendszerben");
                                    ujhiba.Add("A ber32- ben:" + rpar.fp_megnev);
                                    ujhiba.Add("A .net- ben:" + ujpar.fp_megnev);
                                    param = new ParamEllenor()
                                    {
                                        ev = m_Ev,
                                        hibatipus = 50,
                                        fp_tip = ujpar.fpt_tip,
                                        fp_kod = ujpar.fp_kod,
                                        hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                        csop_kod = String.Empty,
                                        nyomtip_azon = string.Empty,
                                        nyomtip_kod = string.Empty,
                                        alk_kar = String.Empty,
                                        jogcimkod = String.Empty
                                    };
                                    param.nemkellfigyelni = 1;
                                    if (!dbclient.ParamEllenorLetezik(param))
                                    {
                                        if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                            m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                        else
                                            m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                    }
                                }
                                // fp_keplet is compared as an exact string. When the ber32 row has
                                // fp_alk 1, its alkok string is added to the ber32 line of the
                                // message, but it plays no part in the comparison.
                                if (rpar.fp_keplet != ujpar.fp_keplet)
                                {
                                    ujhiba.Clear();
                                    ujhiba.Add("Az " + feladatkatnev + " " + ujpar.fp_megnev + " sorának képlete nem egyezik a két rendszerben");
                                    ujhiba.Add("A ber32- ben:" + rpar.fp_keplet + (rpar.fp_alk==1?" Kijelölt alkalmazás módok "+ rpar.alkok:""));
                                    ujhiba.Add("A .net- ben:" + ujpar.fp_keplet);
                                    param = new ParamEllenor()
                                    {
                                        ev = m_Ev,
                                        hibatipus = 51,
                                        fp_tip = ujpar.fpt_tip,
                                        fp_kod = ujpar.fp_kod,
                                        hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                        csop_kod = String.Empty,
                                        nyomtip_azon = string.Empty,
                                        nyomtip_kod = string.Empty,
                                        alk_kar = String.Empty,
                                        jogcimkod = String.Empty
                                    };
                                    param.nemkellfigyelni = 1;
                                    if (!dbclient.ParamEllenorLetezik(param))
                                    {
                                        if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                            m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                        else
                                            m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                    }
                                }
                                // fp_K is compared as a string. A ber32 DBNull became an empty
                                // string above, so it matches an empty .net value but not a null
                                // one; a difference gives hibatipus 52.
                                if (rpar.fp_K != ujpar.fp_K)
                                {
                                    ujhiba.Clear();
                                    ujhiba.Add("Az " + feladatkatnev + " " + ujpar.fp_megnev + "  sorának követel főkönyvi száma nem egyezik a két rendszerben");
                                    ujhiba.Add("A ber32- ben:" + rpar.fp_K);
                                    ujhiba.Add("A .net- ben:" + ujpar.fp_K);
                                    param = new ParamEllenor()
                                    {
                                        ev = m_Ev,
                                        hibatipus = 52,
                                        fp_tip = ujpar.fpt_tip,
                                        fp_kod = ujpar.fp_kod,
                                        hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                        csop_kod = String.Empty,
                                        nyomtip_azon = string.Empty,
                                        nyomtip_kod = string.Empty,
                                        alk_kar = String.Empty,
                                        jogcimkod = String.Empty
                                    };
                                    param.nemkellfigyelni = 1;
                                    if (!dbclient.ParamEllenorLetezik(param))
                                    {
                                        if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                            m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                        else
                                            m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                    }
                                }
                                // fp_T follows the same rule as fp_K; a difference gives hibatipus
                                // 53.
                                if (rpar.fp_T != ujpar.fp_T)
                                {
                                    ujhiba.Clear();
                                    ujhiba.Add("Az " + feladatkatnev + " " + ujpar.fp_megnev + "  sorának tarozik főkönyvi száma nem egyezik a két rendszerben");
                                    ujhiba.Add("A ber32- ben:" + rpar.fp_T);
                                    ujhiba.Add("A .net- ben:" + ujpar.fp_T);
                                    param = new ParamEllenor()
                                    {
                                        ev = m_Ev,
                                        hibatipus = 53,
                                        fp_tip = ujpar.fpt_tip,
                                        fp_kod = ujpar.fp_kod,
                                        hibauz = String.Join(Environment.NewLine, ujhiba.ToArray()),
                                        csop_kod = String.Empty,
                                        nyomtip_azon = string.Empty,
                                        nyomtip_kod = string.Empty,
                                        alk_kar = String.Empty,
                                        jogcimkod = String.Empty
                                    };
                                    param.nemkellfigyelni = 1;
                                    if (!dbclient.ParamEllenorLetezik(param))
                                    {
                                        if (!dbclient.ParamEllenorLetezik(param, m_Ev - 1))
                                            m_paramhibak.Add(new MarkableParameterHibaRecord(param, false));
                                        else
                                            m_paramhibak.Add(new MarkableParameterHibaRecord(param, true));
                                    }

                                }
                            }
                        }
                    }
                }
                // Same closing as the other handlers; the popup gets the records from all fpt_tip
                // values together.
                Mouse.OverrideCursor = null;
                if (m_paramhibak.Count > 0)
                {
                    ParameterHibaPopup hpop = new ParameterHibaPopup(dbclient, m_paramhibak);
                    hpop.WindowTitle = "Eltérések a win32 és a .net bér között";
                    hpop.ShowDialog();
                }
                else
                {
                    MessageBox.Show("A program nem talált eltérést a két paraméterezés között", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception hiba)
            {
                // A failure in any type, such as a missing table for one fpt_tip, discards the
                // whole run, including the types already compared.
                Mouse.OverrideCursor = null;
                MessageBox.Show(hiba.Message, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Shows the ParamEllenor records dbclient holds for m_Ev instead of running a comparison.
        /// Every record is wrapped with true, and the popup's Figyelmenkivulhagyottak flag is set.
        /// This handler runs outside any try block, without the wait cursor the other handlers set,
        /// and opens the popup even when the list is empty.
        /// </summary>
        private void KorabbiButton_Click(object sender, RoutedEventArgs e)
        {
            List<ParamEllenor> paramellenorok = dbclient.GetAllParamEllenor(m_Ev);
            m_paramhibak.Clear();
            foreach (ParamEllenor hi in paramellenorok)
            {
                // The same true flag that the check handlers pass when the m_Ev - 1 existence
                // check succeeds.
                m_paramhibak.Add(new MarkableParameterHibaRecord(hi, true));
            }
            ParameterHibaPopup hp = new ParameterHibaPopup(dbclient, m_paramhibak);
            hp.WindowTitle = "Korábban figyelmen kívül hagyandónak jelölt eltérések a ber32 és a .net program között";
            // The title and flag are set before ShowDialog, which blocks until the popup closes.
            hp.Figyelmenkivulhagyottak = true;
            hp.ShowDialog();
        }
    }
}
