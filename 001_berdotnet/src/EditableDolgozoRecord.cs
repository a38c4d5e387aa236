/*
 * Wraps one Dolgozo record as a bindable edit model. Each property reads or writes a field of the
 * record, of one of two address objects or of an extra-data object, and raises a change notice for
 * itself and for any display text built from it. Fields that are codes keep a readable name in a
 * private field, and the code setter and name setter each look the other value up through dbclient
 * so the two stay in step. BeginEdit snapshots the record and the three nested objects, CancelEdit
 * puts them back and announces every property again, and EndEdit drops the snapshots. Validation
 * through the indexer and IsValid runs only while InEditMode is true.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// IEditableObject is served by the overridden BeginEdit, CancelEdit and EndEdit methods.
    /// IDataErrorInfo is served by the string indexer and the Error property.
    /// </summary>
    public class EditableDolgozoRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// The live record. Record-backed setters write straight into this object. Because Dolgozo
        /// is a reference type, any other holder of the same instance sees each change at once,
        /// well before EndEdit runs.
        /// </summary>
        Dolgozo m_Record;
        /// <summary>
        /// Record snapshot made by BeginEdit. Null means no edit snapshot exists. Both CancelEdit
        /// and EndEdit set it back to null, and BeginEdit uses it as its only guard.
        /// </summary>
        Dolgozo m_Cache = null;
        /// <summary>
        /// Gates validation: IsValid(string) returns null for every name while this is false.
        /// CancelEdit and EndEdit clear the field directly, so no InEditMode notice is raised when
        /// they do.
        /// </summary>
        bool m_InEditMode = false;
        /// <summary>
        /// Changed only through UjDolgozo. Neither constructor assigns it, so every new wrapper
        /// starts with false.
        /// </summary>
        bool m_UjDolgozo;
        /// <summary>
        /// Object form of the record's lakcim text. The Cim* setters change this object in place.
        /// No member of this class writes it back into m_Record.lakcim, so that text keeps its
        /// loaded value.
        /// </summary>
        cimtipus m_lakcim;
        /// <summary>
        /// Object form of the record's ideigleneslakcim text. The IdeigCim* setters edit it the
        /// same way, and the record's string field is likewise left as it was.
        /// </summary>
        cimtipus m_ideigleneslakcim;
        /// <summary>
        /// Object form of the record's dolg_egyeb text. It holds the SZÉP-card, producer, cost-code
        /// and foreign-residence values edited by the properties below.
        /// </summary>
        dolgegyebtipus m_dolgegyeb;
        /// <summary>
        /// Used for every code-to-name and name-to-code lookup and for the existence and duplicate
        /// checks. The second constructor and the lookup setters call it without a null test, so it
        /// must be set whenever they run.
        /// </summary>
        berdataprovider dbclient = null;
        //itt van felsorolva minden olyan property, amire szükség lesz a felhasználói felületen!!
        #region UJREKORDFUGGVENYEI
        public EditableDolgozoRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            // Every string starts as "" rather than null, so the composite name getters and the
            // equality tests in the setters see empty text. With these defaults NemMegnev reads
            // "Férfi" and DolgTipusNev reads "Természetes személy". CsaladiAllapotNev reads "",
            // because no family-status entry has Kod 0. DolgKod is 0, and that value is passed to
            // the duplicate checks in IsValid(string).
            m_Record = new Dolgozo()
            {
                dolg_kod = 0,
                dolg_kezddat = DateTime.Now,
                titulus = "",
                vezeteknev = "",
                utonev1 = "",
                utonev2 = "",
                torzsszam = "",
                adoszam = "",
                tajszam = "",
                szvezeteknev = "",
                szutonev1 = "",
                szutonev2 = "",
                avezeteknev = "",
                autonev1 = "",
                autonev2 = "",
                szulorszag = "",
                szulhely = "",
                szuldat = null,
                neme = 0,
                szemelyiszam = "",
                nytorzsszam = "",
                iskkod = 0,
                nevnap = "",
                ekhos = 0,
                lakcim = "",
                ideigleneslakcim = "",
                csaladiallapot = 0,
                allampolg = "",
                szemigszam = "",
                utlevel = "",
                bankszam = "",
                kedvezmenyezett = "",
                evesnyug = 0,
                nyugjkezd = null,
                telefon = "",
                email = "",
                dolg_tovabbi = "",
                dolg_ucsop = 0,
                dolg_tipus = 0,
                nemtermadat = "",
                dolg_egyeb = ""
            };
            // The address and extra-data objects are created empty rather than parsed from the
            // record's empty text fields. Their nested objects are therefore whatever the cimtipus
            // and dolgegyebtipus constructors provide.
            m_lakcim = new cimtipus();
            m_ideigleneslakcim = new cimtipus();
            m_dolgegyeb = new dolgegyebtipus();
            // The names start empty to match the empty or zero codes, so a new record needs no
            // dbclient lookup.
            m_SzulorszagNev = "";
            m_AllampolgNev = "";
            m_UcsopNev = "";
            m_IskvegNev = "";
        }

        /// <summary>
        /// Wraps an existing record without copying it, so every edit made through this wrapper
        /// changes dolg itself.
        /// </summary>
        public EditableDolgozoRecord(berdataprovider DBClient, Dolgozo dolg)
        {
            dbclient = DBClient;
            m_Record = dolg;
            // dbclient turns the record's stored text into the two address objects and the
            // extra-data object. The record's own text fields are not modified here.
            m_lakcim = dbclient.CimXmlbol(m_Record.lakcim);
            m_ideigleneslakcim = dbclient.CimXmlbol(m_Record.ideigleneslakcim);
            m_dolgegyeb = dbclient.DolgEgyedAdatXmlbol(m_Record.dolg_egyeb);
            // Display names are looked up once at construction. A blank or null code gives ""
            // without calling dbclient. After this they stay current only through the code and
            // name setters and through CancelEdit.
            m_SzulorszagNev = String.IsNullOrWhiteSpace(m_Record.szulorszag) ? "" : dbclient.AllamNev(m_Record.szulorszag);
            m_AllampolgNev = String.IsNullOrWhiteSpace(m_Record.allampolg) ? "" : dbclient.AllamPolgNev(m_Record.allampolg);
            // The nullable int codes are cast only after the null test, so a null code never
            // reaches the lookup.
            m_UcsopNev = m_Record.dolg_ucsop == null ? "" : dbclient.UcsopNev((int)m_Record.dolg_ucsop);
            m_IskvegNev = m_Record.iskkod == null ? "" : dbclient.IskvegNev((int)m_Record.iskkod);
        }
        #endregion UJREKORDFUGGVENYEI

        /// <summary>
        /// Turning this on enables the checks in IsValid(string). The setter has no equality test,
        /// so it raises a notice on every assignment, including one that repeats the current value.
        /// </summary>
        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        /// <summary>
        /// This is the live instance. CancelEdit copies the snapshot back into it, so it stays the
        /// same object.
        /// </summary>
        public Dolgozo Record
        {
            get
            {
                return m_Record;
            }
        }
        //IDE JÖNNEK A NEM SQLOS / BOOL PROPERTIK

        bool m_AdoazonValtozott = false;
        /// <summary>
        /// EndEdit sets the field to true when the tax id differs from its snapshot. Nothing in
        /// this class sets it back to false. EndEdit writes the field directly, so that change
        /// raises no notice.
        /// </summary>
        public bool AdoazonValtozott
        {
            get
            {
                return m_AdoazonValtozott;
            }
            set
            {
                m_AdoazonValtozott = value;
                FirePropertyChanged("AdoazonValtozott");
            }
        }

        #region NEMTIPUSOK
        /// <summary>
        /// The code tables are static and shared by every instance. A change to one of these
        /// collections shows in every editor and in every binding to the matching static property.
        /// NemMegnev searches this table.
        /// </summary>
        static ObservableCollection<KodTablaClass> m_NemTipus = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod = 0, Nev="Férfi"},
            new KodTablaClass() { Kod = 1, Nev="Nő"}
        };
        /// <summary>
        /// Kod values here start at 1. A csaladiallapot of 0, the default for a new record,
        /// therefore has no name.
        /// </summary>
        static ObservableCollection<KodTablaClass> m_CsaladiAllapotTipus = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod = 1, Nev="Nőtlen/Hajadon"},
            new KodTablaClass() { Kod = 2, Nev="Házas"},
            new KodTablaClass() { Kod = 3, Nev = "Elvált" },
            new KodTablaClass() { Kod = 4, Nev = "Özvegy" }
        };
        
        /// <summary>
        /// JarulekFizetesNev searches this table with the producer's short code. Only 0 and 1 have
        /// entries.
        /// </summary>
        static ObservableCollection<KodTablaClass> m_JarulekFizetesTipus = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod=0, Nev = "Minimálbér után illetve az Apehnek tett nyilatkozat alapján" },
            new KodTablaClass() { Kod=1, Nev = "Tárgyévet megelőző bevétel alapján" }
        };

        /// <summary>
        /// DolgTipusNev searches this table with dolg_tipus. Only 0 and 1 have entries.
        /// </summary>
        static ObservableCollection<KodTablaClass> m_DolgozoTipus = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod=0, Nev = "Természetes személy" },
            new KodTablaClass() { Kod=1, Nev = "Nem természetes személy - autó, telefon, társasház, stb." }
        };
        #endregion NEMTIPUSOK
        //IDE JÖNNEK A NEM SQLOS / STRING PROPERTIK
        #region NEMTIPUSPROPERTIESEK
        public static ObservableCollection<KodTablaClass> NemTipusok
        {
            get
            {
                return m_NemTipus;
            }
        }
        public static ObservableCollection<KodTablaClass> CsaladiAllapotTipusok
        {
            get
            {
                return m_CsaladiAllapotTipus;
            }
        }

        public static ObservableCollection<KodTablaClass> JarulekFizetesTipusok
        {
            get
            {
                return m_JarulekFizetesTipus;
            }
        }
        public static ObservableCollection<KodTablaClass> DolgozoTipusok
        {
            get
            {
                return m_DolgozoTipus;
            }
        }
        #endregion NEMTIPUSPROPERTIESEK
        //IDE JÖNNEK A NEM SQLOS / SHORT PROPERTIK
        #region DOLGEGYEBPROPERTIES
        public short? KoltsOnallo
        {
            get
            {
                return m_dolgegyeb.KoltsOnallo;
            }
            set
            {
                // Both sides are compared as int?. Two nulls count as equal, and null against any
                // value counts as unequal. So setting null twice raises one notice, and switching
                // between null and 0 raises one each time.
                if ((int?)m_dolgegyeb.KoltsOnallo == (int?)value) return;
                m_dolgegyeb.KoltsOnallo = value;
                FirePropertyChanged("KoltsOnallo");
            }
        }
        public short? KoltsNemOnallo
        {
            get
            {
                return m_dolgegyeb.KoltsNemOnallo;
            }
            set
            {
                if ((int?)m_dolgegyeb.KoltsNemOnallo == (int?)value) return;
                m_dolgegyeb.KoltsNemOnallo = value;
                FirePropertyChanged("KoltsNemOnallo");
            }
        }
        public short? KoltsKulfoldi
        {
            get
            {
                return m_dolgegyeb.KoltsKulfoldi;
            }
            set
            {
                if ((int?)m_dolgegyeb.KoltsKulfoldi == (int?)value) return;
                m_dolgegyeb.KoltsKulfoldi = value;
                FirePropertyChanged("KoltsKulfoldi");
            }
        }
        /// <summary>
        /// These three lists belong to prgvar. This class only exposes them for binding next to the
        /// matching Koltsx short codes.
        /// </summary>
        public static ObservableCollection<KodTablaClass> KoltsElszOnallo
        {
            get
            {
                return prgvar.KoltsElszOnallo;
            }
        }
        public static ObservableCollection<KodTablaClass> KoltsElszNemOnallo
        {
            get
            {
                return prgvar.KoltsElszNemOnallo;
            }
        }
        public static ObservableCollection<KodTablaClass> KoltsElszKulfoldi
        {
            get
            {
                return prgvar.KoltsElszKulfoldi;
            }
        }
        #endregion DOLGEGYEBPROPERTIES

        #region FULLCIMPROPERTIESEK
        //IDE JÖNNEK A NEM SQLOS / FULLCIM PROPERTIK
        public dolgegyebtipus DolgEgyeb
        {
            // No code in this class raises a notice for DolgEgyeb, Lakcim or IdeigLenesLakcim.
            // That includes CancelEdit, which replaces all three objects. A binding that reads
            // these properties is not told about the swap, while the wrapper properties below are
            // announced.
            get { return m_dolgegyeb; }
        }
        public cimtipus Lakcim
        {
            get { return m_lakcim; }
        }
        public cimtipus IdeiglenesLakcim
        {
            get { return m_ideigleneslakcim; }
        }
        #endregion FULLCIMPROPERTIESEK

        public bool UjDolgozo
        {
            get { return m_UjDolgozo; }
            set
            {
                // Equal values return early, so the flag raises a notice only when it actually
                // flips.
                if (m_UjDolgozo == value) return;
                m_UjDolgozo = value;
                FirePropertyChanged("UjDolgozo");
            }
        }
        #region SQLOSPROPERTIES
        //IDE JÖNNEK A SQLOS PROPERTIK

        public int DolgKod
        {
            get { return m_Record.dolg_kod; }
            set
            {
                // Every record-backed setter from here on follows the same order: return early
                // when the value is unchanged, so no notice fires, then store, then announce the
                // property and any text built from it.
                if (m_Record.dolg_kod == value) return;
                m_Record.dolg_kod = value;
                FirePropertyChanged("DolgKod");
            }
        }

        public string Torzsszam
        {
            get { return m_Record.torzsszam; }
            set
            {
                if (m_Record.torzsszam == value) return;
                m_Record.torzsszam = value;
                FirePropertyChanged("Torzsszam");
            }
        }

        public string Titulus
        {
            get { return m_Record.titulus; }
            set
            {
                if (m_Record.titulus == value) return;
                m_Record.titulus = value;
                // Titulus appears in DolgozoNev but not in DolgozoNevTitulusNelkul. Both composite
                // names are announced anyway, which is harmless because listeners simply read the
                // unchanged text again.
                FirePropertyChanged("Titulus");
                FirePropertyChanged("DolgozoNev");
                FirePropertyChanged("DolgozoNevTitulusNelkul");
            }
        }

        public string Vezeteknev
        {
            get { return m_Record.vezeteknev; }
            set
            {
                if (m_Record.vezeteknev == value) return;
                m_Record.vezeteknev = value;
                // Each name part also announces the two composite names, because their getters
                // build the text from these same fields on every read.
                FirePropertyChanged("Vezeteknev");
                FirePropertyChanged("DolgozoNev");
                FirePropertyChanged("DolgozoNevTitulusNelkul");
            }
        }

        public string Utonev1
        {
            get { return m_Record.utonev1; }
            set
            {
                if (m_Record.utonev1 == value) return;
                m_Record.utonev1 = value;
                FirePropertyChanged("Utonev1");
                FirePropertyChanged("DolgozoNev");
                FirePropertyChanged("DolgozoNevTitulusNelkul");
            }
        }

        public string Utonev2
        {
            get { return m_Record.utonev2; }
            set
            {
                if (m_Record.utonev2 == value) return;
                m_Record.utonev2 = value;
                FirePropertyChanged("Utonev2");
                FirePropertyChanged("DolgozoNev");
                FirePropertyChanged("DolgozoNevTitulusNelkul");
            }
        }

        public string DolgozoNev
        {
            get {
                // Each non-empty part is added with a leading space, and the result is trimmed. So
                // "dr.", "A", "" and "B" give "dr. A B", and an empty titulus leaves " A B", which
                // is trimmed to "A B". A part made only of spaces is not skipped and can leave
                // extra spaces inside the result.
                string sNev = String.IsNullOrEmpty(m_Record.titulus) ? "" : m_Record.titulus;
                sNev += (String.IsNullOrEmpty(m_Record.vezeteknev) ? "" : " " + m_Record.vezeteknev );
                sNev += (String.IsNullOrEmpty(m_Record.utonev1) ? "" : " " + m_Record.utonev1 );
                sNev += (String.IsNullOrEmpty(m_Record.utonev2) ? "" : " " + m_Record.utonev2 );
                sNev = sNev.Trim();
                return sNev; }
        }
        public string DolgozoNevTitulusNelkul
        {
            get
            {
                // Joins the parts the same way as DolgozoNev, but starts from the surname, so
                // titulus never appears.
                string sNev = (String.IsNullOrEmpty(m_Record.vezeteknev) ? "" : " " + m_Record.vezeteknev);
                sNev += (String.IsNullOrEmpty(m_Record.utonev1) ? "" : " " + m_Record.utonev1);
                sNev += (String.IsNullOrEmpty(m_Record.utonev2) ? "" : " " + m_Record.utonev2);
                sNev = sNev.Trim();
                return sNev;
            }
        }
        public string Adoszam
        {
            get { return m_Record.adoszam; }
            set
            {
                if (m_Record.adoszam == value) return;
                m_Record.adoszam = value;
                FirePropertyChanged("Adoszam");
            }
        }

        public DateTime? Szuldat
        {
            get { return m_Record.szuldat; }
            set
            {
                // Lifted DateTime? equality: null equals null, and null against a date counts as a
                // change.
                if (m_Record.szuldat == value) return;
                m_Record.szuldat = value;
                FirePropertyChanged("Szuldat");
                // Adoszam and Szemelyiszam are announced because their checks in IsValid(string)
                // compare against the birth date. Bindings that validate them then ask the indexer
                // again.
                FirePropertyChanged("Adoszam");
                FirePropertyChanged("Szemelyiszam");
            }
        }

        public string Tajszam
        {
            get { return m_Record.tajszam; }
            set
            {
                if (m_Record.tajszam == value) return;
                m_Record.tajszam = value;
                FirePropertyChanged("Tajszam");
            }
        }

        public string SzVezeteknev
        {
            get { return m_Record.szvezeteknev; }
            set
            {
                if (m_Record.szvezeteknev == value) return;
                m_Record.szvezeteknev = value;
                FirePropertyChanged("SzVezeteknev");
                // Each part of the birth name also announces DolgozoSzuletesiNev, which is rebuilt
                // from the three fields on every read.
                FirePropertyChanged("DolgozoSzuletesiNev");
            }
        }

        public string SzUtonev1
        {
            get { return m_Record.szutonev1; }
            set
            {
                if (m_Record.szutonev1 == value) return;
                m_Record.szutonev1 = value;
                FirePropertyChanged("SzUtonev1");
                FirePropertyChanged("DolgozoSzuletesiNev");
            }
        }

        public string SzUtonev2
        {
            get { return m_Record.szutonev2; }
            set
            {
                if (m_Record.szutonev2 == value) return;
                m_Record.szutonev2 = value;
                FirePropertyChanged("SzUtonev2");
                FirePropertyChanged("DolgozoSzuletesiNev");
            }
        }
        public string DolgozoSzuletesiNev
        {
            get
            {
                // Joins the birth surname and given names in the DolgozoNev way, so empty parts
                // leave no gaps.
                string sNev = (String.IsNullOrEmpty(m_Record.szvezeteknev) ? "" : " " + m_Record.szvezeteknev);
                sNev += (String.IsNullOrEmpty(m_Record.szutonev1) ? "" : " " + m_Record.szutonev1);
                sNev += (String.IsNullOrEmpty(m_Record.szutonev2) ? "" : " " + m_Record.szutonev2);
                sNev = sNev.Trim();
                return sNev;
            }
        }
        public string AVezeteknev
        {
            get { return m_Record.avezeteknev; }
            set
            {
                if (m_Record.avezeteknev == value) return;
                m_Record.avezeteknev = value;
                FirePropertyChanged("AVezeteknev");
                // Each part of the mother's name also announces AnyjaNeve, which is rebuilt from
                // the three fields on every read.
                FirePropertyChanged("AnyjaNeve");
            }
        }

        public string AUtonev1
        {
            get { return m_Record.autonev1; }
            set
            {
                if (m_Record.autonev1 == value) return;
                m_Record.autonev1 = value;
                FirePropertyChanged("AUtonev1");
                FirePropertyChanged("AnyjaNeve");
            }
        }

        public string AUtonev2
        {
            get { return m_Record.autonev2; }
            set
            {
                if (m_Record.autonev2 == value) return;
                m_Record.autonev2 = value;
                FirePropertyChanged("AUtonev2");
                FirePropertyChanged("AnyjaNeve");
            }
        }
        public string AnyjaNeve
        {
            get
            {
                // Joins the mother's name parts in the same way, skipping empty parts and trimming
                // the result.
                string sNev = (String.IsNullOrEmpty(m_Record.avezeteknev) ? "" : " " + m_Record.avezeteknev);
                sNev += (String.IsNullOrEmpty(m_Record.autonev1) ? "" : " " + m_Record.autonev1);
                sNev += (String.IsNullOrEmpty(m_Record.autonev2) ? "" : " " + m_Record.autonev2);
                sNev = sNev.Trim();
                return sNev;
            }
        }

        /// <summary>
        /// Cached display name for the szulorszag code. It is kept in step by the Szulorszag and
        /// SzulorszagNev setters, by the second constructor and by CancelEdit.
        /// </summary>
        string m_SzulorszagNev = "";

        public string Szulorszag
        {
            get { return m_Record.szulorszag; }
            set
            {                
                if (m_Record.szulorszag == value) return;
                m_Record.szulorszag = value;
                // Setting the code refreshes the name through dbclient.AllamNev. A blank code
                // gives "" without a lookup.
                m_SzulorszagNev = String.IsNullOrWhiteSpace(m_Record.szulorszag) ? "" : dbclient.AllamNev(m_Record.szulorszag);
                FirePropertyChanged("Szulorszag");
                FirePropertyChanged("SzulorszagNev");
            }
        }

        public string SzulorszagNev
        {
            get {
                return m_SzulorszagNev; }
            set
            {                
                if (m_SzulorszagNev == value) return;
                m_SzulorszagNev = value;
                // A blank name is stored, but the code keeps its old value, so clearing the name
                // alone leaves szulorszag set. A non-blank name becomes a code through
                // dbclient.AllamKod, and the result is stored without a further check. The name is
                // not looked up again, so it keeps the text that was set.
                if (!String.IsNullOrWhiteSpace(m_SzulorszagNev))
                {
                    m_Record.szulorszag = dbclient.AllamKod(m_SzulorszagNev);
                }
                FirePropertyChanged("Szulorszag");
                FirePropertyChanged("SzulorszagNev");
            }
        }

        public string Szulhely
        {
            get { return m_Record.szulhely; }
            set
            {
                if (m_Record.szulhely == value) return;
                m_Record.szulhely = value;
                FirePropertyChanged("Szulhely");
            }
        }

        public short? Neme
        {
            get { return m_Record.neme; }
            set
            {
                // Compared as int?, like the cost codes. A change also announces NemMegnev, whose
                // text comes from this code.
                if ((int?)m_Record.neme == (int?)value) return;
                m_Record.neme = value;
                FirePropertyChanged("Neme");
                FirePropertyChanged("NemMegnev");
            }
        }

        public string NemMegnev
        {
            get
            {
                string sMegnev = "";
                // Linear search of the static table, where the first entry whose Kod equals neme
                // wins. For example, neme 1 gives "Nő", and a code with no entry gives "".
                foreach(KodTablaClass kt in m_NemTipus)
                {
                    if(kt.Kod == m_Record.neme)
                    {
                        sMegnev = kt.Nev;
                        break;
                    }
                }
                return sMegnev;
            }
        }

        public string Szemelyiszam
        {
            get { return m_Record.szemelyiszam; }
            set
            {
                if (m_Record.szemelyiszam == value) return;
                m_Record.szemelyiszam = value;
                FirePropertyChanged("Szemelyiszam");
            }
        }

        public string NyugTorzsszam
        {
            get { return m_Record.nytorzsszam; }
            set
            {
                if (m_Record.nytorzsszam == value) return;
                m_Record.nytorzsszam = value;
                FirePropertyChanged("NyugTorzsszam");
            }
        }

        public int? Iskkod
        {
            get { return m_Record.iskkod; }
            set
            {
                if (m_Record.iskkod == value) return;
                m_Record.iskkod = value;
                // Setting the code refreshes the cached name through dbclient.IskvegNev. A null
                // code gives "" without a lookup.
                m_IskvegNev = m_Record.iskkod == null ? "" : dbclient.IskvegNev((int)m_Record.iskkod);
                FirePropertyChanged("Iskkod");
                FirePropertyChanged("IskvegNev");
            }
        }
        string m_IskvegNev = "";
        public string IskvegNev
        {
            get { return m_IskvegNev; }
            set
            {
                if (m_IskvegNev == value) return;
                m_IskvegNev = value;
                // Works like SzulorszagNev. A blank name leaves iskkod unchanged, and a filled one
                // is turned into a code by dbclient.IskvegKod and stored as returned.
                if (!String.IsNullOrWhiteSpace(m_IskvegNev))
                {
                    m_Record.iskkod = dbclient.IskvegKod(m_IskvegNev);
                }
                FirePropertyChanged("Iskkod");
                FirePropertyChanged("IskvegNev");
            }
        }

        public string Nevnap
        {
            get { return m_Record.nevnap; }
            set
            {
                if (m_Record.nevnap == value) return;
                m_Record.nevnap = value;
                FirePropertyChanged("Nevnap");
            }
        }

        public short? Ekhos
        {
            get { return m_Record.ekhos; }
            set
            {
                // Compared directly as short?, without the int? casts used by Neme. Both forms
                // treat null as equal to null.
                if(m_Record.ekhos == value) return;
                m_Record.ekhos = value;
                FirePropertyChanged("Ekhos");
            }
        }

        public string SzallasBanksz
        {
            // The SZÉP-card accessors read SzepkartyaAdat without a null test, so that object must
            // exist whenever they run. Unlike Bankszam, these three account numbers are stored
            // exactly as typed, with no normalising.
            get { return m_dolgegyeb.SzepkartyaAdat.SzallasBanksz; }
            set
            {
                if (m_dolgegyeb.SzepkartyaAdat.SzallasBanksz == value) return;
                m_dolgegyeb.SzepkartyaAdat.SzallasBanksz = value;
                FirePropertyChanged("SzallasBanksz");
            }
        }

        public string SzallasKedvez
        {
            get { return m_dolgegyeb.SzepkartyaAdat.SzallasKedvez; }
            set
            {
                if (m_dolgegyeb.SzepkartyaAdat.SzallasKedvez== value) return;
                m_dolgegyeb.SzepkartyaAdat.SzallasKedvez = value;
                FirePropertyChanged("SzallasKedvez");
            }
        }

        public string SzabadidoBanksz
        {
            get { return m_dolgegyeb.SzepkartyaAdat.SzabadidoBanksz; }
            set
            {
                if (m_dolgegyeb.SzepkartyaAdat.SzabadidoBanksz == value) return;
                m_dolgegyeb.SzepkartyaAdat.SzabadidoBanksz = value;
                FirePropertyChanged("SzabadidoBanksz");
            }
        }

        public string SzabadidoKedvez
        {
            get { return m_dolgegyeb.SzepkartyaAdat.SzabadidoKedvez; }
            set
            {
                if (m_dolgegyeb.SzepkartyaAdat.SzabadidoKedvez == value) return;
                m_dolgegyeb.SzepkartyaAdat.SzabadidoKedvez = value;
                FirePropertyChanged("SzabadidoKedvez");
            }
        }
        public string VendeglatasBanksz
        {
            get { return m_dolgegyeb.SzepkartyaAdat.VendeglatasBanksz; }
            set
            {
                if (m_dolgegyeb.SzepkartyaAdat.VendeglatasBanksz== value) return;
                m_dolgegyeb.SzepkartyaAdat.VendeglatasBanksz = value;
                FirePropertyChanged("VendeglatasBanksz");
            }
        }

        public string VendeglatasKedvez
        {
            get { return m_dolgegyeb.SzepkartyaAdat.VendeglatasKedvez; }
            set
            {
                if (m_dolgegyeb.SzepkartyaAdat.VendeglatasKedvez== value) return;
                m_dolgegyeb.SzepkartyaAdat.VendeglatasKedvez = value;
                FirePropertyChanged("VendeglatasKedvez");
            }
        }

        public bool Ostermelo
        {
            // A plain bool on the extra-data object. Its snapshot in BeginEdit is a value copy.
            get { return m_dolgegyeb.Ostermelo; }
            set
            {
                if (m_dolgegyeb.Ostermelo== value) return;
                m_dolgegyeb.Ostermelo= value;
                FirePropertyChanged("Ostermelo");
            }
        }

        public string OstermeloiIgazolvanySzam
        {
            // The property name differs from the field it wraps by one letter. The notice uses the
            // property name, because bindings refer to that name. Like the other producer fields,
            // it reads OstermeloAdat without a null test.
            get { return m_dolgegyeb.OstermeloAdat.OstermeloIgazolvanySzam; }
            set
            {
                if (m_dolgegyeb.OstermeloAdat.OstermeloIgazolvanySzam == value) return;
                m_dolgegyeb.OstermeloAdat.OstermeloIgazolvanySzam = value;
                FirePropertyChanged("OstermeloiIgazolvanySzam");
            }
        }

        public string FELIRAzonosito
        {
            get { return m_dolgegyeb.OstermeloAdat.FELIRAzonosito; }
            set
            {
                if (m_dolgegyeb.OstermeloAdat.FELIRAzonosito== value) return;
                m_dolgegyeb.OstermeloAdat.FELIRAzonosito = value;
                FirePropertyChanged("FELIRAzonosito");
            }
        }

        public string NEBIHAzonosito
        {
            get { return m_dolgegyeb.OstermeloAdat.NEBIHAzonosito; }
            set
            {
                if (m_dolgegyeb.OstermeloAdat.NEBIHAzonosito == value) return;
                m_dolgegyeb.OstermeloAdat.NEBIHAzonosito = value;
                FirePropertyChanged("NEBIHAzonosito");
            }
        }

        public string CsaladiGazdNyilvSzam
        {
            get { return m_dolgegyeb.OstermeloAdat.CsaladiGazdNyilvSzam; }
            set
            {
                if (m_dolgegyeb.OstermeloAdat.CsaladiGazdNyilvSzam== value) return;
                m_dolgegyeb.OstermeloAdat.CsaladiGazdNyilvSzam = value;
                FirePropertyChanged("CsaladiGazdNyilvSzam");
            }
        }

        public string RegisztraciosSzam
        {
            get { return m_dolgegyeb.OstermeloAdat.RegisztraciosSzam; }
            set
            {
                if (m_dolgegyeb.OstermeloAdat.RegisztraciosSzam == value) return;
                m_dolgegyeb.OstermeloAdat.RegisztraciosSzam = value;
                FirePropertyChanged("RegisztraciosSzam");
            }
        }

        public string TermAdoszam
        {
            // Only the TermAdoszam case of IsValid(string) checks this value, and that case is
            // reached only through the indexer. IsValid() does not include it.
            get { return m_dolgegyeb.TermAdoszam; }
            set
            {
                if (m_dolgegyeb.TermAdoszam== value) return;
                m_dolgegyeb.TermAdoszam = value;
                FirePropertyChanged("TermAdoszam");
            }
        }

        public string UtalasKozlemeny
        {
            get { return m_dolgegyeb.UtalasKozlemeny; }
            set
            {
                if (m_dolgegyeb.UtalasKozlemeny== value) return;
                m_dolgegyeb.UtalasKozlemeny = value;
                FirePropertyChanged("UtalasKozlemeny");
            }
        }

        public short JarulekFizetes
        {
            // A non-nullable short, so this setter compares plain values. A change also announces
            // JarulekFizetesNev.
            get { return m_dolgegyeb.OstermeloAdat.JarulekFizetes; }
            set
            {
                if (m_dolgegyeb.OstermeloAdat.JarulekFizetes== value) return;
                m_dolgegyeb.OstermeloAdat.JarulekFizetes = value;
                FirePropertyChanged("JarulekFizetes");
                FirePropertyChanged("JarulekFizetesNev");
            }
        }

        public string JarulekFizetesNev
        {
            get
            {
                string sMegnev = "";
                foreach (KodTablaClass kt in m_JarulekFizetesTipus)
                {
                    // The cast to short? lets the code be compared with the table's Kod. For
                    // example, 1 gives the second entry, and any value other than 0 or 1 gives "".
                    if (kt.Kod == (short?)m_dolgegyeb.OstermeloAdat.JarulekFizetes)
                    {
                        sMegnev = kt.Nev;
                        break;
                    }
                }
                return sMegnev;
            }
        }

        public short BevallasOstermelokent
        {
            get { return m_dolgegyeb.OstermeloAdat.BevallasOstermelokent; }
            set
            {
                if (m_dolgegyeb.OstermeloAdat.BevallasOstermelokent== value) return;
                m_dolgegyeb.OstermeloAdat.BevallasOstermelokent = value;
                FirePropertyChanged("BevallasOstermelokent");
            }
        }
        public short BevallasOstermelokent8MillioAlatt
        {
            get { return m_dolgegyeb.OstermeloAdat.BevallasOstermelokent8MillioAlatt; }
            set
            {
                if (m_dolgegyeb.OstermeloAdat.BevallasOstermelokent8MillioAlatt== value) return;
                m_dolgegyeb.OstermeloAdat.BevallasOstermelokent8MillioAlatt = value;
                FirePropertyChanged("BevallasOstermelokent8MillioAlatt");
            }
        }
        public string MailKod
        {
            get { return m_dolgegyeb.MailKod; }
            set
            {
                if (m_dolgegyeb.MailKod== value) return;
                m_dolgegyeb.MailKod = value;
                FirePropertyChanged("MailKod");
            }
        }
        public short ListakMailben
        {
            get { return m_dolgegyeb.ListakMailben; }
            set
            {
                if (m_dolgegyeb.ListakMailben== value) return;
                m_dolgegyeb.ListakMailben= value;
                FirePropertyChanged("ListakMailben");
            }
        }
        public bool KulfoldiIlletosegu
        {
            // Stored as a short. Only 1 reads as true, so any other stored value, not just 0,
            // reads as false.
            get { return m_dolgegyeb.KulfoldiIlletosegu==1; }
            set
            {
                // Returns early only when the stored short already matches: 1 with true, or 0 with
                // false. A stored value other than 0 or 1 never matches, so assigning false still
                // writes 0 and clears the state.
                if (m_dolgegyeb.KulfoldiIlletosegu == 1 & value || m_dolgegyeb.KulfoldiIlletosegu == 0 & !value) return;
                m_dolgegyeb.KulfoldiIlletosegu = value?(short)1:(short)0;
                if (!value)
                {
                    // Turning the flag off clears the state through its property, so that
                    // property's own notice fires. This keeps the rule in IsValid(string) that the
                    // state may be filled only for a foreign resident.
                    KulfoldiAllam = string.Empty;
                }
                FirePropertyChanged("KulfoldiIlletosegu");
                // KulfoldiAllamBeker is read from the same short, and the KulfoldiAllam error
                // depends on the flag, so both are announced for bindings to refresh.
                FirePropertyChanged("KulfoldiAllamBeker");
                FirePropertyChanged("KulfoldiAllam");
            }
        }
        public string KulfoldiAllam
        {
            get { return m_dolgegyeb.KulfoldiAllam; }
            set
            {
                // A plain stored value. Whether it is allowed depends on the flag, so the check
                // lives in the KulfoldiAllam case of IsValid(string), not here.
                if (m_dolgegyeb.KulfoldiAllam== value) return;                
                m_dolgegyeb.KulfoldiAllam = value;
                FirePropertyChanged("KulfoldiAllam");
            }
        }
        public bool KulfoldiAllamBeker
        {
            // Read-only. It repeats the flag test and is announced by the flag setter and by
            // CancelEdit.
            get { return m_dolgegyeb.KulfoldiIlletosegu == 1; }
        }
        #endregion SQLOSPROPERTIES
        #region CIMESPROPERTIES
        public string CimIrszam
        {
            get { return m_lakcim.Irszam; }
            set
            {
                // The permanent-address parts edit m_lakcim in place. None of them is validated,
                // and none of them rewrites the record's lakcim text.
                if (m_lakcim.Irszam == value) return;
                m_lakcim.Irszam = value;
                FirePropertyChanged("CimIrszam");
            }
        }

        public string CimTelepules
        {
            get { return m_lakcim.Telepules; }
            set
            {
                if (m_lakcim.Telepules == value) return;
                m_lakcim.Telepules = value;
                FirePropertyChanged("CimTelepules");
            }
        }

        public string CimKozterulet
        {
            get { return m_lakcim.Kozterulet; }
            set
            {
                if (m_lakcim.Kozterulet == value) return;
                m_lakcim.Kozterulet = value;
                FirePropertyChanged("CimKozterulet");
            }
        }
        public string CimKozteruletJelleg
        {
            get { return m_lakcim.KozteruletJelleg; }
            set
            {
                if (m_lakcim.KozteruletJelleg == value) return;
                m_lakcim.KozteruletJelleg = value;
                FirePropertyChanged("CimKozteruletJelleg");
            }
        }

        public string CimHazszam
        {
            get { return m_lakcim.Hazszam; }
            set
            {
                if (m_lakcim.Hazszam == value) return;
                m_lakcim.Hazszam = value;
                FirePropertyChanged("CimHazszam");
            }
        }

        public string CimEpulet
        {
            get { return m_lakcim.Epulet; }
            set
            {
                if (m_lakcim.Epulet == value) return;
                m_lakcim.Epulet = value;
                FirePropertyChanged("CimEpulet");
            }
        }

        public string CimLepcsohaz
        {
            get { return m_lakcim.Lepcsohaz; }
            set
            {
                if (m_lakcim.Lepcsohaz == value) return;
                m_lakcim.Lepcsohaz = value;
                FirePropertyChanged("CimLepcsohaz");
            }
        }

        public string CimEmelet
        {
            get { return m_lakcim.Emelet; }
            set
            {
                if (m_lakcim.Emelet == value) return;
                m_lakcim.Emelet = value;
                FirePropertyChanged("CimEmelet");
            }
        }

        public string CimAjto
        {
            get { return m_lakcim.Ajto; }
            set
            {
                if (m_lakcim.Ajto == value) return;
                m_lakcim.Ajto = value;
                FirePropertyChanged("CimAjto");
            }
        }

        public string IdeigCimIrszam
        {
            get { return m_ideigleneslakcim.Irszam; }
            set
            {
                // The temporary-address parts edit m_ideigleneslakcim in the same way. Orszag has
                // no wrapper here, but the snapshots still copy it.
                if (m_ideigleneslakcim.Irszam == value) return;
                m_ideigleneslakcim.Irszam = value;
                FirePropertyChanged("IdeigCimIrszam");
            }
        }

        public string IdeigCimTelepules
        {
            get { return m_ideigleneslakcim.Telepules; }
            set
            {
                if (m_ideigleneslakcim.Telepules == value) return;
                m_ideigleneslakcim.Telepules = value;
                FirePropertyChanged("IdeigCimTelepules");
            }
        }

        public string IdeigCimKozterulet
        {
            get { return m_ideigleneslakcim.Kozterulet; }
            set
            {
                if (m_ideigleneslakcim.Kozterulet == value) return;
                m_ideigleneslakcim.Kozterulet = value;
                FirePropertyChanged("IdeigCimKozterulet");
            }
        }
        public string IdeigCimKozteruletJelleg
        {
            get { return m_ideigleneslakcim.KozteruletJelleg; }
            set
            {
                if (m_ideigleneslakcim.KozteruletJelleg == value) return;
                m_ideigleneslakcim.KozteruletJelleg = value;
                FirePropertyChanged("IdeigCimKozteruletJelleg");
            }
        }

        public string IdeigCimHazszam
        {
            get { return m_ideigleneslakcim.Hazszam; }
            set
            {
                if (m_ideigleneslakcim.Hazszam == value) return;
                m_ideigleneslakcim.Hazszam = value;
                FirePropertyChanged("IdeigCimHazszam");
            }
        }

        public string IdeigCimEpulet
        {
            get { return m_ideigleneslakcim.Epulet; }
            set
            {
                if (m_ideigleneslakcim.Epulet == value) return;
                m_ideigleneslakcim.Epulet = value;
                FirePropertyChanged("IdeigCimEpulet");
            }
        }

        public string IdeigCimLepcsohaz
        {
            get { return m_ideigleneslakcim.Lepcsohaz; }
            set
            {
                if (m_ideigleneslakcim.Lepcsohaz == value) return;
                m_ideigleneslakcim.Lepcsohaz = value;
                FirePropertyChanged("IdeigCimLepcsohaz");
            }
        }

        public string IdeigCimEmelet
        {
            get { return m_ideigleneslakcim.Emelet; }
            set
            {
                if (m_ideigleneslakcim.Emelet == value) return;
                m_ideigleneslakcim.Emelet = value;
                FirePropertyChanged("IdeigCimEmelet");
            }
        }
        public string IdeigCimAjto
        {
            get { return m_ideigleneslakcim.Ajto; }
            set
            {
                if (m_ideigleneslakcim.Ajto == value) return;
                m_ideigleneslakcim.Ajto = value;
                FirePropertyChanged("IdeigCimAjto");
            }
        }
        #endregion CIMESPROPERTIES
        #region KESOBBISQLOSSTRINGPROPERTIECUCCOK
        public short? CsaladiAllapot
        {
            get {
                    return m_Record.csaladiallapot;
            }
            set
            {
                // Compared as int?, like Neme. A change also announces CsaladiAllapotNev.
                if ((int?)m_Record.csaladiallapot == (int?)value) return;
                m_Record.csaladiallapot = value;
                FirePropertyChanged("CsaladiAllapot");
                FirePropertyChanged("CsaladiAllapotNev");
            }
        }
        public string CsaladiAllapotNev
        {
            get
            {
                string sMegnev = "";
                // Searches the family-status table in the same way as NemMegnev. For example, 2
                // gives "Házas", and 0 or null gives "".
                foreach (KodTablaClass kt in m_CsaladiAllapotTipus)
                {
                    if (kt.Kod == m_Record.csaladiallapot)
                    {
                        sMegnev = kt.Nev;
                        break;
                    }
                }
                return sMegnev;
            }
        }

        /// <summary>
        /// Cached display name for the allampolg code. It is filled by the second constructor, by
        /// the two setters below and by CancelEdit.
        /// </summary>
        string m_AllampolgNev = "";
        public string Allampolg
        {
            get { return m_Record.allampolg; }
            set
            {
                if (m_Record.allampolg == value) return;
                m_Record.allampolg = value;
                // The code-to-name lookup uses dbclient.AllamPolgNev. The reverse direction in
                // AllampolgNev uses AllamKod, the same call SzulorszagNev uses.
                m_AllampolgNev = String.IsNullOrWhiteSpace(m_Record.allampolg) ? "" : dbclient.AllamPolgNev(m_Record.allampolg);
                FirePropertyChanged("Allampolg");
                FirePropertyChanged("AllampolgNev");
            }
        }
        public string AllampolgNev
        {
            get { return m_AllampolgNev; }
            set
            {
                if (m_AllampolgNev == value) return;
                m_AllampolgNev = value;
                // A blank name leaves allampolg unchanged. A filled one is stored as the code
                // dbclient.AllamKod returns.
                if (!String.IsNullOrWhiteSpace(m_AllampolgNev))
                {
                    m_Record.allampolg = dbclient.AllamKod(m_AllampolgNev);
                }
                FirePropertyChanged("Allampolg");
                FirePropertyChanged("AllampolgNev");
            }
        }

        public string SzemigSzam
        {
            get { return m_Record.szemigszam; }
            set
            {
                // Neither SzemigSzam nor Utlevel has a case in IsValid(string), so any text is
                // accepted for them.
                if (m_Record.szemigszam == value) return;
                m_Record.szemigszam = value;
                FirePropertyChanged("SzemigSzam");
            }
        }

        public string Utlevel
        {
            get { return m_Record.utlevel; }
            set
            {
                if (m_Record.utlevel == value) return;
                m_Record.utlevel = value;
                FirePropertyChanged("Utlevel");
            }
        }

        /// <summary>
        /// The account number is normalised when it is stored. Each group separated by '-' is
        /// padded with '0' or cut to 8 characters and joined again, missing groups are filled with
        /// zeros, and the result is cut to 26 characters. Example: "1234-5678-9" becomes
        /// "12340000-56780000-90000000". Empty input and input of 26 or more characters are stored
        /// unchanged, and so is null.
        /// </summary>
        public string Bankszam
        {
            get { return m_Record.bankszam; }
            set
            {
                // The early return compares the raw input with the stored text, which is already
                // normalised. Entering the normalised form again raises no notice, while a shorter
                // equivalent is normalised and stored again.
                if (m_Record.bankszam == value) return;
                if (value != null)
                {
                    string s = "";
                    // Only inputs of 1 to 25 characters are rewritten. A single group such as
                    // "12345678" becomes "12345678-00000000-00000000". A group longer than 8 is
                    // cut, so "123456789" keeps only "12345678". With more than three groups, only
                    // the first three survive the final cut to 26.
                    if (value.Length > 0 && value.Length < 26)
                    {
                        string[] sar = value.Split('-');
                        foreach (string s2 in sar)
                        {
                            // Each group is passed through AllTrim, has eight '0' characters
                            // appended, and is cut to its first eight characters. Short groups are
                            // therefore padded on the right.
                            s += (s2.AllTrim() + new string('0', 8)).Substring(0, 8) + "-";
                        }
                        // Missing groups are filled with zeros. Three groups give 27 characters
                        // including the trailing '-'. Cutting to 26 removes that trailing dash.
                        s = (s + "00000000-00000000-").Substring(0, 26);
                    }
                    else
                    {
                        s = value;
                    }
                    // The rewritten or unchanged text is stored, and a single notice is raised
                    // after both branches.
                    m_Record.bankszam = s;
                }
                else
                {
                    m_Record.bankszam = value;
                }
                FirePropertyChanged("Bankszam");
            }
        }

        public int? DolgUcsop
        {
            get { return m_Record.dolg_ucsop; }
            set
            {
                // This setter has no early return. Every assignment repeats the dbclient lookup
                // and raises both notices, even when the value is unchanged. A null group clears
                // the name to "".
                m_Record.dolg_ucsop = value;
                m_UcsopNev = m_Record.dolg_ucsop == null ? "" : dbclient.UcsopNev((int)m_Record.dolg_ucsop);
                FirePropertyChanged("DolgUcsop");
                FirePropertyChanged("UcsopNev");
            }
        }
        string m_UcsopNev = "";
        public string UcsopNev
        {
            get { return m_UcsopNev; }
            set
            {
                // Works like SzulorszagNev. A blank name keeps the old group code, and a filled
                // one is turned into a code by dbclient.UcsopKod.
                if (m_UcsopNev == value) return;
                m_UcsopNev = value;
                if (!String.IsNullOrWhiteSpace(m_UcsopNev))
                {
                    m_Record.dolg_ucsop = dbclient.UcsopKod(m_UcsopNev);
                }
                FirePropertyChanged("DolgUcsop");
                FirePropertyChanged("UcsopNev");
            }
        }

        public string Kedvezmenyezett
        {
            get { return m_Record.kedvezmenyezett; }
            set
            {
                // Kedvezmenyezett, Telefon and Email follow the plain pattern. Of these, only
                // Email has a check, and only through the indexer.
                if (m_Record.kedvezmenyezett == value) return;
                m_Record.kedvezmenyezett = value;
                FirePropertyChanged("Kedvezmenyezett");
            }
        }


        public string Telefon
        {
            get { return m_Record.telefon; }
            set
            {
                if (m_Record.telefon == value) return;
                m_Record.telefon = value;
                FirePropertyChanged("Telefon");
            }
        }

        public string Email
        {
            get { return m_Record.email; }
            set
            {
                if (m_Record.email == value) return;
                m_Record.email = value;
                FirePropertyChanged("Email");
            }
        }
        #region DOLGOZOTIPUSPROPERTIES
        public short DolgTipus
        {
            get { return m_Record.dolg_tipus; }
            set
            {
                // A plain short. A change also announces DolgTipusNev, which is looked up in the
                // static DolgozoTipus table.
                if (m_Record.dolg_tipus == value) return;
                m_Record.dolg_tipus = value;
                FirePropertyChanged("DolgTipus");
                FirePropertyChanged("DolgTipusNev");
            }
        }
        public string DolgTipusNev
        {
            get
            {
                string sMegnev = "";
                foreach (KodTablaClass kt in m_DolgozoTipus)
                {
                    // The cast to short? lets the code be compared with Kod. The first match wins,
                    // and a code with no entry gives "".
                    if (kt.Kod == (short?)m_Record.dolg_tipus)
                    {
                        sMegnev = kt.Nev;
                        break;
                    }
                }
                return sMegnev;
            }
        }
        #endregion DOLGOZOTIPUSPROPERTIES
        public string NemtermeszetesszemelyAdat
        {
            get { return m_Record.nemtermadat; }
            set
            {
                // Free text stored in the record's nemtermadat field. No validation applies to it.
                if (m_Record.nemtermadat == value) return;
                m_Record.nemtermadat = value;
                FirePropertyChanged("NemtermeszetesszemelyAdat");
            }
        }
        #endregion KESOBBISQLOSSTRINGPROPERTIECUCCOK
        #region IEDITABLEOBJECTMETHODS
        /// <summary>
        /// Snapshots of the three nested objects. BeginEdit fills them, and CancelEdit or EndEdit
        /// either swaps them in or drops them. They are null outside an edit, and they are always
        /// set and cleared together with m_Cache.
        /// </summary>
        cimtipus m_lakcimCache;
        cimtipus m_ideigleneslakcimCache;
        dolgegyebtipus m_dolgegyebCache;

        /// <summary>
        /// Takes a snapshot of the record, both addresses and the extra data for CancelEdit. Nested
        /// objects are rebuilt, not shared, so later edits through the properties do not reach the
        /// snapshot. This method does not set InEditMode; the caller does, and validation depends
        /// on it. A call during an edit already begun keeps the first snapshot.
        /// </summary>
        public override void BeginEdit()
        {
            // The guard checks only m_Cache. This is enough because the three nested snapshots are
            // created in the same call and cleared in the same calls.
            if (m_Cache != null) return;
            // CancelEdit restores exactly the fields listed here. A record field added to one list
            // must be added to the other, or a rollback will leave it edited. The lakcim and
            // ideigleneslakcim strings are copied as text, separate from the address-object
            // snapshots below.
            m_Cache = new Dolgozo()
            {
                dolg_kod = m_Record.dolg_kod,
                titulus = m_Record.titulus,
                vezeteknev = m_Record.vezeteknev,
                utonev1 = m_Record.utonev1,
                utonev2 = m_Record.utonev2,
                torzsszam = m_Record.torzsszam,
                dolg_kezddat = m_Record.dolg_kezddat,
                adoszam = m_Record.adoszam,
                tajszam = m_Record.tajszam,
                szvezeteknev = m_Record.szvezeteknev,
                szutonev1 = m_Record.szutonev1,
                szutonev2 = m_Record.szutonev2,
                avezeteknev = m_Record.avezeteknev,
                autonev1 = m_Record.autonev1,
                autonev2 = m_Record.autonev2,
                szulorszag = m_Record.szulorszag,
                szulhely = m_Record.szulhely,
                szuldat = m_Record.szuldat,
                neme = m_Record.neme,
                szemelyiszam = m_Record.szemelyiszam,
                nytorzsszam = m_Record.nytorzsszam,
                iskkod = m_Record.iskkod,
                nevnap = m_Record.nevnap,
                ekhos = m_Record.ekhos,

                lakcim = m_Record.lakcim,
                ideigleneslakcim = m_Record.ideigleneslakcim,
                csaladiallapot = m_Record.csaladiallapot,
                allampolg = m_Record.allampolg,
                szemigszam = m_Record.szemigszam,
                utlevel = m_Record.utlevel,
                bankszam = m_Record.bankszam,
                kedvezmenyezett = m_Record.kedvezmenyezett,
                telefon = m_Record.telefon,
                email = m_Record.email,
                dolg_ucsop = m_Record.dolg_ucsop,
                dolg_tipus = m_Record.dolg_tipus,
                nemtermadat = m_Record.nemtermadat
            };
            // Each address snapshot is a new cimtipus with every part copied, Orszag included.
            m_ideigleneslakcimCache = new cimtipus()
            {
                Orszag = m_ideigleneslakcim.Orszag,
                Irszam = m_ideigleneslakcim.Irszam,
                Telepules = m_ideigleneslakcim.Telepules,
                Kozterulet = m_ideigleneslakcim.Kozterulet,
                KozteruletJelleg = m_ideigleneslakcim.KozteruletJelleg,
                Hazszam = m_ideigleneslakcim.Hazszam,
                Epulet = m_ideigleneslakcim.Epulet,
                Lepcsohaz = m_ideigleneslakcim.Lepcsohaz,
                Emelet = m_ideigleneslakcim.Emelet,
                Ajto = m_ideigleneslakcim.Ajto
            };
            m_lakcimCache = new cimtipus()
            {
                Orszag = m_lakcim.Orszag,
                Irszam = m_lakcim.Irszam,
                Telepules = m_lakcim.Telepules,
                Kozterulet = m_lakcim.Kozterulet,
                KozteruletJelleg = m_lakcim.KozteruletJelleg,
                Hazszam = m_lakcim.Hazszam,
                Epulet = m_lakcim.Epulet,
                Lepcsohaz = m_lakcim.Lepcsohaz,
                Emelet = m_lakcim.Emelet,
                Ajto = m_lakcim.Ajto
            };
            // The extra-data snapshot rebuilds OstermeloAdat and SzepkartyaAdat as new objects.
            // Edits to their fields through the wrapper properties therefore stay out of the
            // snapshot.
            m_dolgegyebCache = new dolgegyebtipus()
            {
                Ostermelo = m_dolgegyeb.Ostermelo,
                OstermeloAdat = new ostermelotipus()
                {
                    OstermeloIgazolvanySzam = m_dolgegyeb.OstermeloAdat.OstermeloIgazolvanySzam,
                    RegisztraciosSzam = m_dolgegyeb.OstermeloAdat.RegisztraciosSzam,
                    CsaladiGazdNyilvSzam = m_dolgegyeb.OstermeloAdat.CsaladiGazdNyilvSzam,
                    JarulekFizetes = m_dolgegyeb.OstermeloAdat.JarulekFizetes,
                    FELIRAzonosito = m_dolgegyeb.OstermeloAdat.FELIRAzonosito,
                    NEBIHAzonosito = m_dolgegyeb.OstermeloAdat.NEBIHAzonosito,
                    BevallasOstermelokent = m_dolgegyeb.OstermeloAdat.BevallasOstermelokent,
                    BevallasOstermelokent8MillioAlatt = m_dolgegyeb.OstermeloAdat.BevallasOstermelokent8MillioAlatt
                },
                TermAdoszam = m_dolgegyeb.TermAdoszam,
                ListakMailben = m_dolgegyeb.ListakMailben,
                MailKod = m_dolgegyeb.MailKod,
                SzepkartyaAdat = new szepkartyatipus()
                {
                    SzallasBanksz = m_dolgegyeb.SzepkartyaAdat.SzallasBanksz,
                    SzallasKedvez = m_dolgegyeb.SzepkartyaAdat.SzallasKedvez,
                    SzabadidoBanksz= m_dolgegyeb.SzepkartyaAdat.SzabadidoBanksz,
                    SzabadidoKedvez= m_dolgegyeb.SzepkartyaAdat.SzabadidoKedvez,
                    VendeglatasBanksz= m_dolgegyeb.SzepkartyaAdat.VendeglatasBanksz,
                    VendeglatasKedvez= m_dolgegyeb.SzepkartyaAdat.VendeglatasKedvez
                },
                UtalasKozlemeny = m_dolgegyeb.UtalasKozlemeny,
                KoltsOnallo = m_dolgegyeb.KoltsOnallo,
                KoltsNemOnallo = m_dolgegyeb.KoltsNemOnallo,
                KoltsKulfoldi = m_dolgegyeb.KoltsKulfoldi,
                KulfoldiIlletosegu = m_dolgegyeb.KulfoldiIlletosegu,
                KulfoldiAllam = m_dolgegyeb.KulfoldiAllam,
                // Not edited here, so the same object is kept.
                EBIgenyles = m_dolgegyeb.EBIgenyles
            };
        }

        /// <summary>
        /// Rolls back by copying the record snapshot back field by field and swapping the other
        /// snapshot objects back in. Any outside reference to the old Lakcim, IdeigLenesLakcim or
        /// DolgEgyeb object still points to the edited instance. Each name is then announced so
        /// that bindings read the restored values. Without a BeginEdit first nothing is restored.
        /// </summary>
        public override void CancelEdit()
        {
            // Without a snapshot there is nothing to restore. Returning here also skips the name
            // refresh and every notice, and leaves m_InEditMode as it was.
            if (m_Cache == null) return;
            // The cached values and objects become the live ones. The caches are then cleared, so
            // a second CancelEdit without a new BeginEdit needs new snapshots first.
            m_Record.dolg_kod = m_Cache.dolg_kod;
            m_Record.titulus = m_Cache.titulus;
            m_Record.vezeteknev = m_Cache.vezeteknev;
            m_Record.utonev1 = m_Cache.utonev1;
            m_Record.utonev2 = m_Cache.utonev2;
            m_Record.torzsszam = m_Cache.torzsszam;
            m_Record.dolg_kezddat = m_Cache.dolg_kezddat;
            m_Record.adoszam = m_Cache.adoszam;
            m_Record.tajszam = m_Cache.tajszam;
            m_Record.szvezeteknev = m_Cache.szvezeteknev;
            m_Record.szutonev1 = m_Cache.szutonev1;
            m_Record.szutonev2 = m_Cache.szutonev2;
            m_Record.avezeteknev = m_Cache.avezeteknev;
            m_Record.autonev1 = m_Cache.autonev1;
            m_Record.autonev2 = m_Cache.autonev2;
            m_Record.szulorszag = m_Cache.szulorszag;
            m_Record.szulhely = m_Cache.szulhely;
            m_Record.szuldat = m_Cache.szuldat;
            m_Record.neme = m_Cache.neme;
            m_Record.szemelyiszam = m_Cache.szemelyiszam;
            m_Record.nytorzsszam = m_Cache.nytorzsszam;
            m_Record.iskkod = m_Cache.iskkod;
            m_Record.nevnap = m_Cache.nevnap;
            m_Record.ekhos = m_Cache.ekhos;
            m_Record.lakcim = m_Cache.lakcim;
            m_Record.ideigleneslakcim = m_Cache.ideigleneslakcim;
            m_Record.csaladiallapot = m_Cache.csaladiallapot;
            m_Record.allampolg = m_Cache.allampolg;
            m_Record.szemigszam = m_Cache.szemigszam;
            m_Record.utlevel = m_Cache.utlevel;
            m_Record.bankszam = m_Cache.bankszam;
            m_Record.kedvezmenyezett = m_Cache.kedvezmenyezett;
            m_Record.telefon = m_Cache.telefon;
            m_Record.email = m_Cache.email;
            m_Record.dolg_ucsop = m_Cache.dolg_ucsop;
            m_Record.dolg_tipus = m_Cache.dolg_tipus;
            m_Record.nemtermadat = m_Cache.nemtermadat;
            // From here on, the objects that the wrapper properties read are the snapshot
            // instances. The edited instances are no longer referenced by this class.
            m_ideigleneslakcim = m_ideigleneslakcimCache;
            m_lakcim = m_lakcimCache;
            m_dolgegyeb = m_dolgegyebCache;
            m_dolgegyebCache = null;
            m_Cache = null;
            m_lakcimCache = null;
            m_ideigleneslakcimCache = null;
            // The names looked up from the codes are looked up again for the restored codes.
            m_SzulorszagNev = String.IsNullOrWhiteSpace(m_Record.szulorszag) ? "" : dbclient.AllamNev(m_Record.szulorszag);
            m_AllampolgNev = String.IsNullOrWhiteSpace(m_Record.allampolg) ? "" : dbclient.AllamPolgNev(m_Record.allampolg);
            m_UcsopNev = m_Record.dolg_ucsop == null ? "" : dbclient.UcsopNev((int)m_Record.dolg_ucsop);
            m_IskvegNev = m_Record.iskkod == null ? "" : dbclient.IskvegNev((int)m_Record.iskkod);
            // Cleared directly, so no InEditMode notice is raised. Because every property is
            // announced below, bindings ask the indexer again, get null and drop their errors.
            m_InEditMode = false;

            //ITT JÖNEK A SQLOS PROPERTYK
            FirePropertyChanged("DolgKod");
            // Every bindable value that can differ after the rollback must be announced, or a
            // binding keeps showing the edited value. UjDolgozo, InEditMode and AdoazonValtozott
            // are not in the snapshot and are not announced.
            FirePropertyChanged("Titulus");
            FirePropertyChanged("Vezeteknev");
            FirePropertyChanged("Utonev1");
            FirePropertyChanged("Utonev2");
            FirePropertyChanged("DolgozoNev");
            FirePropertyChanged("DolgozoNevTitulusNelkul");
            FirePropertyChanged("Torzsszam");
            FirePropertyChanged("Adoszam");
            FirePropertyChanged("Szuldat");
            FirePropertyChanged("Tajszam");
            FirePropertyChanged("SzVezeteknev");
            FirePropertyChanged("SzUtonev1");
            FirePropertyChanged("SzUtonev2");
            FirePropertyChanged("DolgozoSzuletesiNev");
            FirePropertyChanged("AVezeteknev");
            FirePropertyChanged("AUtonev1");
            FirePropertyChanged("AUtonev2");
            FirePropertyChanged("AnyjaNeve");
            FirePropertyChanged("Szulorszag");
            FirePropertyChanged("SzulorszagNev");
            FirePropertyChanged("Szulhely");
            FirePropertyChanged("Neme");
            FirePropertyChanged("NemMegnev");
            FirePropertyChanged("Szemelyiszam");
            FirePropertyChanged("NyugTorzsszam");
            FirePropertyChanged("Iskkod");
            FirePropertyChanged("IskvegNev");
            FirePropertyChanged("Nevnap");
            FirePropertyChanged("Ekhos");
            FirePropertyChanged("CimIrszam");
            FirePropertyChanged("CimTelepules");
            FirePropertyChanged("CimKozterulet");
            FirePropertyChanged("CimKozteruletJelleg");
            FirePropertyChanged("CimHazszam");
            FirePropertyChanged("CimEpulet");
            FirePropertyChanged("CimLepcsohaz");
            FirePropertyChanged("CimEmelet");
            FirePropertyChanged("CimAjto");
            FirePropertyChanged("IdeigCimIrszam");
            FirePropertyChanged("IdeigCimTelepules");
            FirePropertyChanged("IdeigCimKozterulet");
            FirePropertyChanged("IdeigCimKozteruletJelleg");
            FirePropertyChanged("IdeigCimHazszam");
            FirePropertyChanged("IdeigCimEpulet");
            FirePropertyChanged("IdeigCimLepcsohaz");
            FirePropertyChanged("IdeigCimEmelet");
            FirePropertyChanged("IdeigCimAjto");
            FirePropertyChanged("CsaladiAllapot");
            FirePropertyChanged("CsaladiAllapotNev");
            FirePropertyChanged("Allampolg");
            FirePropertyChanged("SzemigSzam");
            FirePropertyChanged("Utlevel");
            FirePropertyChanged("Bankszam");
            FirePropertyChanged("Kedvezmenyezett");
            FirePropertyChanged("Telefon");
            FirePropertyChanged("Email");
            FirePropertyChanged("DolgUcsop");
            FirePropertyChanged("UcsopNev");
            FirePropertyChanged("Ostermelo");
            FirePropertyChanged("OstermeloiIgazolvanySzam");
            FirePropertyChanged("CsaladiGazdNyilvSzam");
            FirePropertyChanged("RegisztraciosSzam");
            FirePropertyChanged("TermAdoszam");
            FirePropertyChanged("UtalasKozlemeny");
            FirePropertyChanged("JarulekFizetes");
            FirePropertyChanged("JarulekFizetesNev");
            FirePropertyChanged("BevallasOstermelokent");
            FirePropertyChanged("BevallasOstermelokent8MillioAlatt");
            FirePropertyChanged("DolgTipus");
            FirePropertyChanged("DolgTipusNev");
            FirePropertyChanged("NemtermeszetesszemelyAdat");
            FirePropertyChanged("MailKod");
            FirePropertyChanged("ListakMailben");
            FirePropertyChanged("SzallasBanksz");
            FirePropertyChanged("SzallasKedvez");
            FirePropertyChanged("SzabadidoBanksz");
            FirePropertyChanged("SzabadidoKedvez");
            FirePropertyChanged("VendeglatasBanksz");
            FirePropertyChanged("VendeglatasKedvez");
            FirePropertyChanged("KoltsOnallo");
            FirePropertyChanged("KoltsNemOnallo");
            FirePropertyChanged("KoltsKulfoldi");
            FirePropertyChanged("AllampolgNev");
            FirePropertyChanged("FELIRAzonosito");
            FirePropertyChanged("NEBIHAzonosito");
            FirePropertyChanged("KulfoldiIlletosegu");
            FirePropertyChanged("KulfoldiAllamBeker");
            FirePropertyChanged("KulfoldiAllam");
        }

        /// <summary>
        /// Commits by dropping the snapshots. The edited values are already in the record and the
        /// nested objects, so nothing needs copying.
        /// </summary>
        public override void EndEdit()
        {
            // BeginEdit must have run first, because m_Cache is read without a null test. For
            // example, "" in the snapshot and a typed tax id now sets the flag. Typing a value and
            // then restoring the original does not set it. The field is written directly, so no
            // notice fires.
            if (m_Cache.adoszam != m_Record.adoszam) m_AdoazonValtozott = true;
            m_Cache = null;
            m_lakcimCache = null;
            m_ideigleneslakcimCache = null;
            m_dolgegyebCache = null;
            // InEditMode is cleared without a notice, so from now on the indexer reports no
            // errors.
            m_InEditMode = false;
        }
        #endregion IEDITABLEOBJECTMETHODS
        #region IDATAERRORINFOMEMBERSEK
        /// <summary>
        /// IDataErrorInfo entry point for bindings: null means valid, and any other string is the
        /// message shown. Names with no case, and every name outside edit mode, give null.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }
        public bool IsValid()
        {
            // Valid only when each of the 14 listed names gives null or "". TermAdoszam, DolgUcsop
            // and Email have cases in IsValid(string) but are not listed, so they never affect
            // this result. Outside edit mode the result is always true.
            return string.IsNullOrEmpty(IsValid("Vezeteknev"))
                && string.IsNullOrEmpty(IsValid("Titulus"))
                && string.IsNullOrEmpty(IsValid("Utonev1"))
                && string.IsNullOrEmpty(IsValid("Torzsszam"))
                && string.IsNullOrEmpty(IsValid("Adoszam"))
                && string.IsNullOrEmpty(IsValid("Szemelyiszam"))
                && string.IsNullOrEmpty(IsValid("Tajszam"))
                && string.IsNullOrEmpty(IsValid("Szulorszag"))
                && string.IsNullOrEmpty(IsValid("Allampolg"))
                && string.IsNullOrEmpty(IsValid("Bankszam"))
                && string.IsNullOrEmpty(IsValid("SzallasBanksz"))
                && string.IsNullOrEmpty(IsValid("VendeglatasBanksz"))
                && string.IsNullOrEmpty(IsValid("SzabadidoBanksz"))
                && string.IsNullOrEmpty(IsValid("KulfoldiAllam"));
        }
        /// <summary>
        /// Returns the message for one property name, or null. Each case reads the current value
        /// through its property, so it judges the stored, possibly normalised text.
        /// </summary>
        private string IsValid(string propertyName)
        {
            //// Return null if the value of the given property is valid.
            string errorMessage = null;
            // No check runs unless m_InEditMode is set. Callers must set InEditMode after
            // BeginEdit, or every value passes.
            if(m_InEditMode)
            {
            switch (propertyName)
            {        
                case "Titulus":
                    // An empty titulus is allowed. A filled one must be known to
                    // dbclient.TitulusExists.
                    if (!String.IsNullOrWhiteSpace(this.Titulus))
                    {
                        if (!dbclient.TitulusExists(this.Titulus))
                        {
                            errorMessage = "Nem létező titulus!";
                        }
                    }
                    break;

                case "Vezeteknev":
                    // Vezeteknev and Utonev1 are the only fields required in every case. Text made
                    // only of whitespace counts as empty.
                    if (String.IsNullOrWhiteSpace(Vezeteknev))
                    {
                        errorMessage = "A vezetéknév kitöltése kötelező!";
                    }
                    break;

                case "Utonev1":
                    if (String.IsNullOrWhiteSpace(Utonev1))
                    {
                        errorMessage = "Az utónév kitöltése kötelező!";
                    }
                    break;

                case "Torzsszam":
                    if (!String.IsNullOrWhiteSpace(Torzsszam))
                    {
                        // Passes the record's own DolgKod along with the staff number to
                        // dbclient.LetezoTorzsszam. For a new record that key is 0.
                        if (dbclient.LetezoTorzsszam(Torzsszam, DolgKod))
                        {
                            errorMessage = "Már létező törzsszám!";
                        }
                    }
                    break;

                case "Adoszam":
                    if (!String.IsNullOrWhiteSpace(Adoszam))
                    {
                        // A duplicate is reported first. The check against the birth date runs
                        // only when no duplicate is found and Szuldat has a value. Without a birth
                        // date, any tax id that is not a duplicate passes.
                        if (dbclient.LetezoAdoazon(Adoszam, DolgKod))
                        {
                            errorMessage = "Már létező adóazonosító jel!";
                        }
                        else if (Szuldat.HasValue)
                        {
                            if (!SzamellClass.AdoazonEll(Adoszam, (DateTime)Szuldat))
                            {
                                errorMessage = "Hibás adószám!";
                            }
                        }
                    }
                    break;

                case "Tajszam":
                    if (!String.IsNullOrWhiteSpace(Tajszam))
                    {
                        // A filled TAJ number must pass SzamellClass.TajszamEll. An empty one is
                        // accepted.
                        if (!SzamellClass.TajszamEll(Tajszam))
                        {
                            errorMessage = "Hibás tajszám!";
                        }
                    }
                    break;
                case "Szemelyiszam":
                    // Checked only when both the number and Szuldat are filled. With no birth date
                    // the number is not judged at all.
                    if (!String.IsNullOrWhiteSpace(Szemelyiszam)
                        && Szuldat.HasValue)
                    {
                        if (!SzamellClass.SzemelyiszamEll(Szemelyiszam, (DateTime)Szuldat))
                        {
                            errorMessage = "Hibás személyiszám!";
                        }
                    }
                    break;
                case "TermAdoszam":
                    if (!String.IsNullOrWhiteSpace(TermAdoszam))
                    {
                        // Uses SzamellClass.AdoszamEll with no birth date, unlike the Adoszam
                        // case. Only the indexer reaches this case.
                        if (!SzamellClass.AdoszamEll(TermAdoszam))
                        {
                            errorMessage = "Hibás adószám!";
                        }
                    }
                    break;
                case "Szulorszag":
                    if (!String.IsNullOrWhiteSpace(Szulorszag))
                    {
                        // Only the code is checked, through dbclient.AllamkodExists. The cached
                        // display name is not validated.
                        if (!dbclient.AllamkodExists(Szulorszag))
                        {
                            errorMessage = "Nem létező ország!";
                        }
                    }
                    break;
                case "Allampolg":
                    if (!String.IsNullOrWhiteSpace(Allampolg))
                    {
                        // Same existence check as Szulorszag, with the same message.
                        if (!dbclient.AllamkodExists(Allampolg))
                        {
                            errorMessage = "Nem létező ország!";
                        }
                    }
                    break;
                
                case "Bankszam":
                    if (!String.IsNullOrWhiteSpace(Bankszam))
                    {
                        // Checks the getter's value, which is the normalised text stored by the
                        // Bankszam setter, not the raw input.
                        if (!SzamellClass.GiroEll(Bankszam))
                        {
                            errorMessage = "Hibás bankszámlaszám!";
                        }
                    }
                        break;

                case "SzallasBanksz":
                    if (!String.IsNullOrWhiteSpace(m_dolgegyeb.SzepkartyaAdat.SzallasBanksz))
                    {
                        // The SZÉP-card accounts are read from m_dolgegyeb directly and checked
                        // with the same GiroEll call as Bankszam, but in their stored,
                        // unnormalised form.
                        if (!SzamellClass.GiroEll(m_dolgegyeb.SzepkartyaAdat.SzallasBanksz))
                        {
                            errorMessage = "Hibás bankszámlaszám!";
                        }
                    }
                    break;

                case "SzabadidoBanksz":
                    if (!String.IsNullOrWhiteSpace(m_dolgegyeb.SzepkartyaAdat.SzabadidoBanksz))
                    {
                        if (!SzamellClass.GiroEll(m_dolgegyeb.SzepkartyaAdat.SzabadidoBanksz))
                        {
                            errorMessage = "Hibás bankszámlaszám!";
                        }
                    }
                    break;

                case "VendeglatasBanksz":
                    if (!String.IsNullOrWhiteSpace(m_dolgegyeb.SzepkartyaAdat.VendeglatasBanksz))
                    {
                        if (!SzamellClass.GiroEll(m_dolgegyeb.SzepkartyaAdat.VendeglatasBanksz))
                        {
                            errorMessage = "Hibás bankszámlaszám!";
                        }
                    }
                    break;

                case "DolgUcsop":
                    if (DolgUcsop.HasValue)
                    {
                        // A null group passes. A value must be known to dbclient.UcsopExists.
                        if (!dbclient.UcsopExists(DolgUcsop.Value))
                        {
                            errorMessage = "Nem utalás csoport!";
                        }
                    }
                    break;

                case "Email":
                    if (!String.IsNullOrWhiteSpace(Email))
                    {
                        // A filled address must pass strproc.IsEmailValid. An empty one is
                        // accepted.
                        if (!strproc.IsEmailValid(Email))
                        {
                            errorMessage = "Hibás email cím!";
                        }
                    }
                    break;

                case "KulfoldiAllam":
                    // A two-way rule. With the flag set, the state is required and must pass
                    // AllamkodExists with the extra argument 1. With the flag clear, the state
                    // must be blank. The flag setter clears the state when the flag is turned off,
                    // so the second message appears only if the state is set while the flag is
                    // off.
                    if(KulfoldiIlletosegu)
                    {
                        if (String.IsNullOrWhiteSpace(KulfoldiAllam))
                        {
                            errorMessage = "Külföldi illetőségű személy esetén kötelező kitölteni a külföldi természetes személy szerinti államot";
                        }
                        else if(!dbclient.AllamkodExists(KulfoldiAllam, 1))
                        {
                            errorMessage = "Nem létező államkód!";
                        }
                    }
                    else
                    {
                        if (!String.IsNullOrWhiteSpace(KulfoldiAllam))
                        {
                            errorMessage = "A külföldi természetes személy szerinti államot csak külföldi illetőségű személy esetén szabad kitölteni!";
                        }
                    }
                    break;
                }
            }
            // Null is returned for valid values, for names with no case, and whenever edit mode is
            // off.
            return errorMessage;
        }

        /// <summary>
        /// There is never an object-level error. Every message comes through the indexer, one
        /// property at a time.
        /// </summary>
        public string Error
        {
            get { return null; }
        }
        #endregion
    }
}
