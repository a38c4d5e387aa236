/*
 * Wraps a Bceg company entity as an editable view model for binding. Most instance properties read
 * or write either a column of the entity or a field of one of six helper objects: four cimtipus
 * addresses, a MunkarendParameter and a CegAltParameter. Most setters notify only when the value
 * really differs. One constructor parses the helpers from the entity's stored columns through the
 * data provider, and the other starts empty with preset countries. BeginEdit snapshots the entity
 * and the helpers, CancelEdit restores them and re-raises notifications, and EndEdit discards the
 * snapshots. Validation answers per property through the string indexer, and only while the edit
 * flag is set.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.ServiceModel;



namespace berdotnet
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The class keeps three kinds of state. m_Record is the live entity, and the column-backed
    /// properties change it in place. m_Telephely, m_LevelezesiCim, m_KulfoldiCim, m_JogelodCim,
    /// m_munkarend and m_cegaltpar are the live helper objects that the remaining properties edit.
    /// m_Cache and the six fields ending in Cache hold the snapshot taken by BeginEdit. EndEdit
    /// nulls all seven, while CancelEdit nulls the six helper caches but leaves m_Cache set.
    /// dbclient is used by the entity-taking constructor for parsing and by validation for lookups.
    /// </summary>
    public  class EditableBcegRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// BCeg entitás példány
        /// </summary>
        private Bceg m_Record;
        /// <summary>
        /// Cache
        /// </summary>
        private Bceg m_Cache;
        /// <summary>
        /// Szerkesztés alatt áll-e ?
        /// </summary>
        private bool m_InEditMode = false;
        /// <summary>
        /// Telephely cím típus
        /// </summary>
        private cimtipus m_Telephely;
        /// <summary>
        /// Levelezési cím típus
        /// </summary>
        private cimtipus m_LevelezesiCim;
        /// <summary>
        /// Külföldi cím
        /// </summary>
        private cimtipus m_KulfoldiCim;
        /// <summary>
        /// Jogelőd cím
        /// </summary>
        private cimtipus m_JogelodCim;
        /// <summary>
        /// Munakrend paraméterek
        /// </summary>
        private MunkarendParameter m_munkarend;
        /// <summary>
        /// Cég alt paraméter
        /// </summary>
        private CegAltParameter m_cegaltpar;
        /// <summary>
        /// Telephely cím típus
        /// </summary>
        private cimtipus m_TelephelyCache;
        /// <summary>
        /// Levelezési cím típus
        /// </summary>
        private cimtipus m_LevelezesiCimCache;
        /// <summary>
        /// Külföldi cím
        /// </summary>
        private cimtipus m_KulfoldiCimCache;
        /// <summary>
        /// Jogelőd cím
        /// </summary>
        private cimtipus m_JogelodCimCache;
        /// <summary>
        /// Munakrend paraméterek
        /// </summary>
        private MunkarendParameter m_munkarendCache;
        /// <summary>
        /// Cég alt paraméter
        /// </summary>
        private CegAltParameter m_cegaltparCache;
        /// <summary>
        /// Evdevioáltató
        /// </summary>
        private berdataprovider dbclient = null;


        /// <summary>
        /// konstruktor
        /// </summary>
        public EditableBcegRecord(berdataprovider DBClient) {

            // Builds a fresh, empty company instead of parsing anything. The entity name starts as
            // an empty string, so once edit mode is on the Cegnev rule reports the missing name
            // straight away. The entity's address and parameter columns are left as a new Bceg
            // sets them. The helper objects below are created independently of those columns
            // rather than read from them.
            dbclient = DBClient;
            m_Record = new Bceg();
            m_Record.ceg_nev = "";
            m_Telephely = new cimtipus();
            // Telephely, LevelezesiCim and JogelodCim start with the country preset to
            // "Magyarország". KulfoldiCim gets no preset, so its Orszag keeps whatever a new
            // cimtipus holds.
            m_Telephely.Orszag = "Magyarország";
            m_LevelezesiCim = new cimtipus();
            m_LevelezesiCim.Orszag = "Magyarország";
            m_KulfoldiCim = new cimtipus();
            m_JogelodCim = new cimtipus();
            m_JogelodCim.Orszag = "Magyarország";
            // Both parameter objects start as new instances, so every short and decimal setting
            // has its type default until the user edits it. BeginEdit later copies these defaults
            // into the snapshot like any other value.
            m_munkarend = new MunkarendParameter();
            m_cegaltpar = new CegAltParameter();


        }


        /// <summary>
        /// szerkesztés alatt áll-e ?
        /// </summary>
        public bool InEditMode {
            get { return m_InEditMode; }
            // The setter has no equality check, so assigning the same value still raises all three
            // notifications. The two Koronas flags are raised too because their getters read
            // m_InEditMode; without that, controls bound to them would not follow a mode change.
            // BeginEdit does not set this flag, so callers switch it on separately.
            // IsValid(string) reports nothing while it is false.
            set { m_InEditMode = value;
                FirePropertyChanged("InEditMode");
                FirePropertyChanged("KoronasInEditMode");
                FirePropertyChanged("Koronas2InEditMode");
            }
        }


        /// <summary>
        /// Koronás mód?
        /// </summary>
        public bool KoronasInEditMode
        {
            // True only while editing and KoronaAgazat is exactly 1. A stored 0 or 2 both give
            // false. Example: edit mode on and KoronaAgazat 1 gives true. Setting KoronaAgazat to
            // 0 then raises this property's notification, so bound controls re-read it as false.
            get { return (m_InEditMode && m_cegaltpar.KoronaAgazat == 1);  }
        }

        /// <summary>
        /// Koronás2 mód?
        /// </summary>
        public bool Koronas2InEditMode
        {
            // Same rule for the second flag: editing and KoronaAgazat2 equal to 1. The
            // KoronaAgazat2 setter raises this name whenever the stored value changes.
            get { return (m_InEditMode && m_cegaltpar.KoronaAgazat2 == 1); }
        }



        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="bceg">Bceg</param>
        public EditableBcegRecord(berdataprovider DBClient,Bceg bceg) {
                // Keeps the caller's entity by reference, so every setter below changes that same
                // Bceg instance rather than a copy. DBClient is dereferenced at once, so it must
                // be non-null here. It is kept for the lookups made during validation.
                dbclient = DBClient;
                m_Record = bceg;
                // The four address columns go through CimXmlbol and the two parameter columns
                // through their own parsers. The properties below then edit these parsed objects,
                // not the raw columns.
                m_Telephely = dbclient.CimXmlbol(m_Record.ceg_telephely);
                m_LevelezesiCim = dbclient.CimXmlbol(m_Record.ceg_levelezesicim);
                m_KulfoldiCim = dbclient.CimXmlbol(m_Record.ceg_kulcim);
                m_JogelodCim=dbclient.CimXmlbol(m_Record.jogelod_cim);
                m_munkarend = dbclient.MunkarendParameterXmlbol(m_Record.munkarendkapcs);
                m_cegaltpar = dbclient.CegAltParameterXmlbol(m_Record.cegaltpar);
        }


        /// <summary>
        /// Bceg entitás visszaadása
        /// </summary>
        public Bceg Record {
          // Returns the live entity, including any uncommitted edits. Nothing in this class writes
          // the edited helper objects back into the entity's address or parameter columns; those
          // objects are reachable through the Telephely, LevelezesiCim, KulfoldiCim, JogelodCim,
          // MunkarendPar and CegAltpar getters.
          get { return m_Record; }  
        }
        /// <summary>
        /// Koronazási ágazat típusok
        /// </summary>
        public static ObservableCollection<KodTablaStringClass> KoronaAgazatok
        {
            get
            {
                // Returns the program-wide collection itself, not a copy. Every instance and every
                // bound control therefore sees the same list and any change made to it.
                return prgvar.KoranaAgazatok;
            }
        }
       /// <summary>
       /// Koronazási első ágazat típusok
       /// </summary>
        public static ObservableCollection<KodTablaClass> KoronaAgazatok2
        {
            get
            {
                // Also passes through a shared program-wide collection. This one holds
                // KodTablaClass items, while KoronaAgazatok holds KodTablaStringClass items,
                // matching the string AgazatTipus and the short AgazatTipus2 properties.
                return prgvar.KoranaAgazatok2;
            }
        }

        /// <summary>
        /// foglalkoztatotipus
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_FoglalkoztatoTipus = new ObservableCollection<KodTablaClass>() { new KodTablaClass() { Kod = 0, Nev = "Foglalkoztató"},
                                                                                                                            new KodTablaClass() { Kod = 1, Nev = "Jogelőd nevében eljáró foglalkoztató"},
                                                                                                                            new KodTablaClass() { Kod = 2, Nev = "Egyéni vállalkozó"},
                                                                                                                            new KodTablaClass() { Kod = 3, Nev = "Külföldi cég képviseletére meghatalmazott adatközlő"},
                                                                                                                            new KodTablaClass() { Kod = 4, Nev = "Mezőgazdasági őstermelő"},
                                                                                                                            new KodTablaClass() { Kod = 5, Nev = "Magánmunkáltató"},
                                                                                                                            new KodTablaClass() { Kod = 6, Nev = "Külföldi cég munkavállalójaként adatot közlő maganszemély"}    
                                                                                                                                };
        /// <summary>
        /// Foglalkoztato tipus
        /// </summary>
        public static ObservableCollection<KodTablaClass> FoglalkoztatoTipus
        {
            get
            {
                // The list is static and built once per process, so all instances share it, and an
                // item added at run time appears for every record. The codes run 0 to 6 in the
                // same order as the entries.
                return m_FoglalkoztatoTipus;
            }
        }
        /// <summary>
        /// bevall gyakoriság
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_BevallGyakok = new ObservableCollection<KodTablaClass>() { new KodTablaClass() { Kod = 0, Nev="Havi"},
                                                                                            new KodTablaClass() { Kod = 1, Nev="Negyedéves"},
                                                                                            new KodTablaClass() { Kod = 2, Nev="Éves"} };

        /// <summary>
        /// Bevalllasi gyakoriságok
        /// </summary>
        public static ObservableCollection<KodTablaClass> BevallGyakok
        {
            get
            {
                // A static list of three codes, 0, 1 and 2. Being shared, the same instance backs
                // every record's picker.
                return m_BevallGyakok;
            }
        }

        /// <summary>
        /// Időkezelők
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Idokezelek = new ObservableCollection<KodTablaClass>() { new KodTablaClass() { Kod = 0, Nev="Dolgozó-alkalmazás kihagyása, bérben rögzített adatok változatlanul hagyása"},
                                                                                            new KodTablaClass() { Kod = 1, Nev="Dolgozó-alkalmazás időadatainak törlése"}};

        /// <summary>
        /// Időkezelők
        /// </summary>
        public static ObservableCollection<KodTablaClass> Idokezelek
        {
            get
            {
                // A static list of two codes, 0 and 1. The MunkarendIdoKezel property stores a
                // short, so a chosen code fits it without conversion.
                return m_Idokezelek;
            }
        }

        /// <summary>
        /// cafeteriak
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Cafeteriak = new ObservableCollection<KodTablaClass>() { new KodTablaClass() { Kod = 0, Nev="Külön listán"},
                                                                                                                        new KodTablaClass() { Kod = 1, Nev="Bankban"},
                                                                                                                        new KodTablaClass() { Kod = 2, Nev="Pénztárban"}};
        /// <summary>
        /// Cafeteriak
        /// </summary>
        public static ObservableCollection<KodTablaClass> Cafeteriak {

            get
            {
                // A static list of three codes, 0 to 2. The Cafeteria property below holds a
                // short, and the same range fits it.
                return m_Cafeteriak;
            }
        }
        /// <summary>
        /// Allasidok
        /// </summary>
        public static ObservableCollection<KodTablaClass> Allasidok
        {
            get
            {
                // Passes through the program-wide collection unchanged. Every read returns the
                // same instance held by prgvar.
                return prgvar.Allasidok;
            }
        }
        /// <summary>
        /// Ebédidők
        /// </summary>
        public static ObservableCollection<KodTablaClass> EtkezesiIdok
        {

            get
            {
                // Passes through the program-wide collection unchanged, like Allasidok.
                return prgvar.EtkezesiIdok;
            }
        }

        /// <summary>
        /// SZJA 25% alatt
        /// </summary>
        public static ObservableCollection<KodTablaClass> SZJAKedvezmeny25Alatt
        {
            get
            {
                // Passes through the program-wide collection unchanged, like the other
                // prgvar-backed lists.
                return prgvar.SZJAKedvezmeny25Alatt;
            }
        }



        #region Cimek és a hozzdaztartozó függvények

        /// <summary>
        /// Telephely
        /// </summary>
        public cimtipus Telephely
        {
            // Returns the live object rather than a copy. Changes made directly on it reach the
            // stored state but raise none of the Telephely-prefixed notifications. After
            // CancelEdit this getter returns a different instance, so references taken earlier no
            // longer follow the record.
            get { return m_Telephely; }
        }

        /// <summary>
        /// Telephely Orszag
        /// </summary>
        public string TelephelyOrszag { 
            
            get { return m_Telephely.Orszag; }
            set {
                // Every address setter follows this pattern. It compares with string equality,
                // writes into the shared cimtipus object in place, and then notifies under the
                // wrapper property's own name. Assigning an equal string, or null over null, does
                // nothing and raises nothing.
                if (m_Telephely.Orszag != value) {
                    m_Telephely.Orszag = value; FirePropertyChanged("TelephelyOrszag");
                
                }
            
            }
        }
        /// <summary>
        /// Telephely Irszám
        /// </summary>
        public string TelephelyIrszam
        {

            get { return m_Telephely.Irszam; }
            set
            {
                if (m_Telephely.Irszam != value)
                {
                    // Same compare, write and notify pattern. The postal code is stored as text
                    // with no format check here or in IsValid(string).
                    m_Telephely.Irszam = value; FirePropertyChanged("TelephelyIrszam");

                }

            }
        }
        /// <summary>
        /// Telephely Telepules
        /// </summary>
        public string TelephelyTelepules
        {

            get { return m_Telephely.Telepules; }
            set
            {
                if (m_Telephely.Telepules != value)
                {
                    m_Telephely.Telepules = value; FirePropertyChanged("TelephelyTelepules");

                }

            }
        }
        /// <summary>
        /// Telephely Kozterulet
        /// </summary>
        public string TelephelyKozterulet
        {

            get { return m_Telephely.Kozterulet; }
            set
            {
                if (m_Telephely.Kozterulet != value)
                {
                    m_Telephely.Kozterulet = value; FirePropertyChanged("TelephelyKozterulet");

                }

            }
        }

        /// <summary>
        /// TelehelyKozteruletJelleg
        /// </summary>
        public string TelephelyKozteruletJelleg
        {

            get { return m_Telephely.KozteruletJelleg; }
            set
            {
                if (m_Telephely.KozteruletJelleg != value)
                {
                    // The notification name matches the wrapper property name,
                    // TelephelyKozteruletJelleg, which is also the name CancelEdit re-raises for
                    // this field.
                    m_Telephely.KozteruletJelleg = value; FirePropertyChanged("TelephelyKozteruletJelleg");

                }

            }
        }


        /// <summary>
        /// Telephely Hazszam
        /// </summary>
        public string TelephelyHazszam
        {

            get { return m_Telephely.Hazszam; }
            set
            {
                if (m_Telephely.Hazszam != value)
                {
                    m_Telephely.Hazszam = value; FirePropertyChanged("TelephelyHazszam");

                }

            }
        }
        /// <summary>
        /// Telephely Epulet
        /// </summary>
        public string TelephelyEpulet
        {

            get { return m_Telephely.Epulet; }
            set
            {
                if (m_Telephely.Epulet != value)
                {
                    m_Telephely.Epulet = value; FirePropertyChanged("TelephelyEpulet");

                }

            }
        }
        /// <summary>
        /// Telephely Lepcsohaz
        /// </summary>
        public string TelephelyLepcsohaz
        {

            get { return m_Telephely.Lepcsohaz; }
            set
            {
                if (m_Telephely.Lepcsohaz != value)
                {
                    m_Telephely.Lepcsohaz = value; FirePropertyChanged("TelephelyLepcsohaz");

                }

            }
        }
        /// <summary>
        /// Telephely Emelet
        /// </summary>
        public string TelephelyEmelet
        {

            get { return m_Telephely.Emelet; }
            set
            {
                if (m_Telephely.Emelet != value)
                {
                    m_Telephely.Emelet = value; FirePropertyChanged("TelephelyEmelet");

                }

            }
        }
        /// <summary>
        /// Telephely Ajto
        /// </summary>
        public string TelephelyAjto
        {

            get { return m_Telephely.Ajto; }
            set
            {
                if (m_Telephely.Ajto != value)
                {
                    m_Telephely.Ajto = value; FirePropertyChanged("TelephelyAjto");

                }

            }
        }

        /// <summary>
        /// Levelezési cím
        /// </summary>
        public cimtipus LevelezesiCim
        {
            // Returns the live LevelezesiCim object. The same staleness after CancelEdit applies
            // as for Telephely.
            get { return m_LevelezesiCim; }
        }

        /// <summary>
        /// LevelezesiCimOrszag
        /// </summary>
        public string LevelezesiCimOrszag
        {

            get { return m_LevelezesiCim.Orszag; }
            set
            {
                if (m_LevelezesiCim.Orszag != value)
                {
                    // The pattern is the same as for Telephely, but it writes into
                    // m_LevelezesiCim. That object is replaced by its snapshot on CancelEdit, so
                    // the property then reads the restored value.
                    m_LevelezesiCim.Orszag = value; FirePropertyChanged("LevelezesiCimOrszag");

                }

            }
        }
        /// <summary>
        /// LeveleziCimIrszam
        /// </summary>
        public string LevelezesiCimIrszam
        {

            get { return m_LevelezesiCim.Irszam; }
            set
            {
                if (m_LevelezesiCim.Irszam != value)
                {
                    m_LevelezesiCim.Irszam = value; FirePropertyChanged("LevelezesiCimIrszam");

                }

            }
        }
        /// <summary>
        /// LevelezesiCimTelepules
        /// </summary>
        public string LevelezesiCimTelepules
        {

            get { return m_LevelezesiCim.Telepules; }
            set
            {
                if (m_LevelezesiCim.Telepules != value)
                {
                    m_LevelezesiCim.Telepules = value; FirePropertyChanged("LevelezesiCimTelepules");

                }

            }
        }
        /// <summary>
        /// LevelezesiCimKozterulet
        /// </summary>
        public string LevelezesiCimKozterulet
        {

            get { return m_LevelezesiCim.Kozterulet; }
            set
            {
                if (m_LevelezesiCim.Kozterulet != value)
                {
                    m_LevelezesiCim.Kozterulet = value; FirePropertyChanged("LevelezesiCimKozterulet");

                }

            }
        }

        /// <summary>
        /// LevelezesiCimKozteruletJelleg
        /// </summary>
        public string LevelezesiCimKozteruletJelleg
        {

            get { return m_LevelezesiCim.KozteruletJelleg; }
            set
            {
                if (m_LevelezesiCim.KozteruletJelleg != value)
                {
                    m_LevelezesiCim.KozteruletJelleg = value; FirePropertyChanged("LevelezesiCimKozteruletJelleg");

                }

            }
        }


        /// <summary>
        /// LevelezesiCimHazszam
        /// </summary>
        public string LevelezesiCimHazszam
        {

            get { return m_LevelezesiCim.Hazszam; }
            set
            {
                if (m_LevelezesiCim.Hazszam != value)
                {
                    m_LevelezesiCim.Hazszam = value; FirePropertyChanged("LevelezesiCimHazszam");

                }

            }
        }
        /// <summary>
        /// LevelezesiCimEpulet
        /// </summary>
        public string LevelezesiCimEpulet
        {

            get { return m_LevelezesiCim.Epulet; }
            set
            {
                if (m_LevelezesiCim.Epulet != value)
                {
                    m_LevelezesiCim.Epulet = value; FirePropertyChanged("LevelezesiCimEpulet");

                }

            }
        }
        /// <summary>
        /// LevelezesiCimLepcsohaz
        /// </summary>
        public string LevelezesiCimLepcsohaz
        {

            get { return m_LevelezesiCim.Lepcsohaz; }
            set
            {
                if (m_LevelezesiCim.Lepcsohaz != value)
                {
                    m_LevelezesiCim.Lepcsohaz = value; FirePropertyChanged("LevelezesiCimLepcsohaz");

                }

            }
        }
        /// <summary>
        /// LevelezesiCimEmelet
        /// </summary>
        public string LevelezesiCimEmelet
        {

            get { return m_LevelezesiCim.Emelet; }
            set
            {
                if (m_LevelezesiCim.Emelet != value)
                {
                    m_LevelezesiCim.Emelet = value; FirePropertyChanged("LevelezesiCimEmelet");

                }

            }
        }
        /// <summary>
        /// LevelezesiCimAjto
        /// </summary>
        public string LevelezesiCimAjto
        {

            get { return m_LevelezesiCim.Ajto; }
            set
            {
                if (m_LevelezesiCim.Ajto != value)
                {
                    m_LevelezesiCim.Ajto = value; FirePropertyChanged("LevelezesiCimAjto");

                }

            }
        }

        /// <summary>
        /// Külföldi cég Magyarországon formális címe
        /// </summary>
        public cimtipus KulfoldiCim
        {
            // Returns the live KulfoldiCim object. When a record is created with the parameterless
            // constructor, its country starts without a preset.
            get { return m_KulfoldiCim; }
        }

        /// <summary>
        /// KulfoldiCimOrszag
        /// </summary>
        public string KulfoldiCimOrszag
        {

            get { return m_KulfoldiCim.Orszag; }
            set
            {
                if (m_KulfoldiCim.Orszag != value)
                {
                    // The pattern is the same as for Telephely, writing into m_KulfoldiCim.
                    // CancelEdit re-raises every KulfoldiCim-prefixed name after swapping in the
                    // snapshot.
                    m_KulfoldiCim.Orszag = value; FirePropertyChanged("KulfoldiCimOrszag");

                }

            }
        }
        /// <summary>
        /// KulfoldiCimIrszam
        /// </summary>
        public string KulfoldiCimIrszam
        {

            get { return m_KulfoldiCim.Irszam; }
            set
            {
                if (m_KulfoldiCim.Irszam != value)
                {
                    m_KulfoldiCim.Irszam = value; FirePropertyChanged("KulfoldiCimIrszam");

                }

            }
        }
        /// <summary>
        /// KulfoldiCimTelepules
        /// </summary>
        public string KulfoldiCimTelepules
        {

            get { return m_KulfoldiCim.Telepules; }
            set
            {
                if (m_KulfoldiCim.Telepules != value)
                {
                    m_KulfoldiCim.Telepules = value; FirePropertyChanged("KulfoldiCimTelepules");

                }

            }
        }
        /// <summary>
        /// KulfoldiCimKozterulet
        /// </summary>
        public string KulfoldiCimKozterulet
        {

            get { return m_KulfoldiCim.Kozterulet; }
            set
            {
                if (m_KulfoldiCim.Kozterulet != value)
                {
                    m_KulfoldiCim.Kozterulet = value; FirePropertyChanged("KulfoldiCimKozterulet");

                }

            }
        }

        /// <summary>
        /// KulfoldiCimKozteruletJelleg
        /// </summary>
        public string KulfoldiCimKozteruletJelleg
        {

            get { return m_KulfoldiCim.KozteruletJelleg; }
            set
            {
                if (m_KulfoldiCim.KozteruletJelleg != value)
                {
                    m_KulfoldiCim.KozteruletJelleg = value; FirePropertyChanged("KulfoldiCimKozteruletJelleg");

                }

            }
        }


        /// <summary>
        /// KulfoldiCimHazszam
        /// </summary>
        public string KulfoldiCimHazszam
        {

            get { return m_KulfoldiCim.Hazszam; }
            set
            {
                if (m_KulfoldiCim.Hazszam != value)
                {
                    m_KulfoldiCim.Hazszam = value; FirePropertyChanged("KulfoldiCimHazszam");

                }

            }
        }
        /// <summary>
        /// KulfoldiCimEpulet
        /// </summary>
        public string KulfoldiCimEpulet
        {

            get { return m_KulfoldiCim.Epulet; }
            set
            {
                if (m_KulfoldiCim.Epulet != value)
                {
                    m_KulfoldiCim.Epulet = value; FirePropertyChanged("KulfoldiCimEpulet");

                }

            }
        }
        /// <summary>
        /// KulfoldiCimLepcsohaz
        /// </summary>
        public string KulfoldiCimLepcsohaz
        {

            get { return m_KulfoldiCim.Lepcsohaz; }
            set
            {
                if (m_KulfoldiCim.Lepcsohaz != value)
                {
                    m_KulfoldiCim.Lepcsohaz = value; FirePropertyChanged("KulfoldiCimLepcsohaz");

                }

            }
        }
        /// <summary>
        /// KulfoldiCimEmelet
        /// </summary>
        public string KulfoldiCimEmelet
        {

            get { return m_KulfoldiCim.Emelet; }
            set
            {
                if (m_KulfoldiCim.Emelet != value)
                {
                    m_KulfoldiCim.Emelet = value; FirePropertyChanged("KulfoldiCimEmelet");

                }

            }
        }
        /// <summary>
        /// KulfoldiCimAjto
        /// </summary>
        public string KulfoldiCimAjto
        {

            get { return m_KulfoldiCim.Ajto; }
            set
            {
                if (m_KulfoldiCim.Ajto != value)
                {
                    m_KulfoldiCim.Ajto = value; FirePropertyChanged("KulfoldiCimAjto");

                }

            }
        }


        /// <summary>
        /// jogelőd címe
        /// </summary>
        public cimtipus JogelodCim
        {
            // Returns the live JogelodCim object. It is parsed from the entity's jogelod_cim
            // column by the entity-taking constructor.
            get { return m_JogelodCim; }
        }

        /// <summary>
        /// JogelodCimOrszag
        /// </summary>
        public string JogelodCimOrszag
        {

            get { return m_JogelodCim.Orszag; }
            set
            {
                if (m_JogelodCim.Orszag != value)
                {
                    // The pattern is the same as for Telephely, writing into m_JogelodCim.
                    m_JogelodCim.Orszag = value; FirePropertyChanged("JogelodCimOrszag");

                }

            }
        }
        /// <summary>
        /// JogelodCimIrszam
        /// </summary>
        public string JogelodCimIrszam
        {

            get { return m_JogelodCim.Irszam; }
            set
            {
                if (m_JogelodCim.Irszam != value)
                {
                    m_JogelodCim.Irszam = value; FirePropertyChanged("JogelodCimIrszam");

                }

            }
        }
        /// <summary>
        /// JogelodCimTelepules
        /// </summary>
        public string JogelodCimTelepules
        {

            get { return m_JogelodCim.Telepules; }
            set
            {
                if (m_JogelodCim.Telepules != value)
                {
                    m_JogelodCim.Telepules = value; FirePropertyChanged("JogelodCimTelepules");

                }

            }
        }
        /// <summary>
        /// JogelodCimKozterulet
        /// </summary>
        public string JogelodCimKozterulet
        {

            get { return m_JogelodCim.Kozterulet; }
            set
            {
                if (m_JogelodCim.Kozterulet != value)
                {
                    m_JogelodCim.Kozterulet = value; FirePropertyChanged("JogelodCimKozterulet");

                }

            }
        }

        /// <summary>
        /// JogelodCimKozteruletJelleg
        /// </summary>
        public string JogelodCimKozteruletJelleg
        {

            get { return m_JogelodCim.KozteruletJelleg; }
            set
            {
                if (m_JogelodCim.KozteruletJelleg != value)
                {
                    m_JogelodCim.KozteruletJelleg = value; FirePropertyChanged("JogelodCimKozteruletJelleg");

                }

            }
        }


        /// <summary>
        /// JogelodCimHazszam
        /// </summary>
        public string JogelodCimHazszam
        {

            get { return m_JogelodCim.Hazszam; }
            set
            {
                if (m_JogelodCim.Hazszam != value)
                {
                    m_JogelodCim.Hazszam = value; FirePropertyChanged("JogelodCimHazszam");

                }

            }
        }
        /// <summary>
        /// JogelodCimEpulet
        /// </summary>
        public string JogelodCimEpulet
        {

            get { return m_JogelodCim.Epulet; }
            set
            {
                if (m_JogelodCim.Epulet != value)
                {
                    m_JogelodCim.Epulet = value; FirePropertyChanged("JogelodCimEpulet");

                }

            }
        }
        /// <summary>
        /// JogelodCimLepcsohaz
        /// </summary>
        public string JogelodCimLepcsohaz
        {

            get { return m_JogelodCim.Lepcsohaz; }
            set
            {
                if (m_JogelodCim.Lepcsohaz != value)
                {
                    m_JogelodCim.Lepcsohaz = value; FirePropertyChanged("JogelodCimLepcsohaz");

                }

            }
        }
        /// <summary>
        /// JogelodCimEmelet
        /// </summary>
        public string JogelodCimEmelet
        {

            get { return m_JogelodCim.Emelet; }
            set
            {
                if (m_JogelodCim.Emelet != value)
                {
                    m_JogelodCim.Emelet = value; FirePropertyChanged("JogelodCimEmelet");

                }

            }
        }
        /// <summary>
        /// JogelodCimAjto
        /// </summary>
        public string JogelodCimAjto
        {

            get { return m_JogelodCim.Ajto; }
            set
            {
                if (m_JogelodCim.Ajto != value)
                {
                    m_JogelodCim.Ajto = value; FirePropertyChanged("JogelodCimAjto");

                }

            }
        }

        #endregion

        /// <summary>
        /// Munkarend paraméter
        /// </summary>
        public MunkarendParameter MunkarendPar
        {
            get
            {
                // Returns the live MunkarendParameter. BeginEdit copies its four fields AccNev,
                // CegGuid, Jelszo and IdoKezel, so those are the values CancelEdit brings back.
                return m_munkarend;
            }
        }

        /// <summary>
        /// AccNev
        /// </summary>
        public string MunkarendAccNev {

            get
            {
                return m_munkarend.AccNev;
            }
            set
            {
                if (m_munkarend.AccNev != value)
                {
                    // Writes into the live parameter object in place and notifies under the
                    // wrapper name MunkarendAccNev, which CancelEdit also re-raises.
                    m_munkarend.AccNev = value; FirePropertyChanged("MunkarendAccNev");

                }

            }
        }

        /// <summary>
        /// CegGuid
        /// </summary>
        public string MunkarendCegGuid
        {

            get { return m_munkarend.CegGuid; }
            set
            {
                if (m_munkarend.CegGuid != value)
                {
                    m_munkarend.CegGuid = value; FirePropertyChanged("MunkarendCegGuid");

                }

            }
        }

        /// <summary>
        /// Jelszo
        /// </summary>
        public string MunkarendJelszo
        {

            get { return m_munkarend.Jelszo; }
            set
            {
                if (m_munkarend.Jelszo != value)
                {
                    m_munkarend.Jelszo = value; FirePropertyChanged("MunkarendJelszo");

                }

            }
        }

        /// <summary>
        /// IdoKezel
        /// </summary>
        public short MunkarendIdoKezel
        {

            get { return m_munkarend.IdoKezel; }
            set
            {
                // IdoKezel is a short, so this is a numeric comparison. Setting the value already
                // stored raises nothing.
                if (m_munkarend.IdoKezel != value)
                {
                    m_munkarend.IdoKezel = value; FirePropertyChanged("MunkarendIdoKezel");

                }

            }
        }


        /// <summary>
        /// Cég alt paraméter
        /// </summary>
        public CegAltParameter CegAltpar
        {
            get
            {
                // Returns the live CegAltParameter. BeginEdit copies its fields one by one, so a
                // field left out of that copy would come back with its default after CancelEdit.
                return m_cegaltpar;
            }
        }

        /// <summary>
        /// MunkaszamAtvesz
        /// </summary>
        public short MunkaszamAtvesz
        {

            get { return m_cegaltpar.MunkaszamAtvesz; }
            set
            {
                if (m_cegaltpar.MunkaszamAtvesz != value)
                {
                    // Every CegAltParameter wrapper below writes into m_cegaltpar in place. After
                    // CancelEdit, m_cegaltpar points at the snapshot instance, and these
                    // properties read from that instead.
                    m_cegaltpar.MunkaszamAtvesz = value; FirePropertyChanged("MunkaszamAtvesz");

                }

            }
        }

        /// <summary>
        /// AtalanyBevetelekEgyosszegben
        /// </summary>
        public short AtalanyBevetelekEgyosszegben
        {

            get { return m_cegaltpar.AtalanyBevetelekEgyosszegben; }
            set
            {
                if (m_cegaltpar.AtalanyBevetelekEgyosszegben != value)
                {
                    m_cegaltpar.AtalanyBevetelekEgyosszegben = value; FirePropertyChanged("AtalanyBevetelekEgyosszegben");

                }

            }
        }
        /// <summary>
        /// Cafetriak gondozasa
        /// </summary>
        public short Cafeteria
        {

            get { return m_cegaltpar.Cafeteria; }
            set
            {
                if (m_cegaltpar.Cafeteria != value)
                {
                    m_cegaltpar.Cafeteria = value; FirePropertyChanged("Cafeteria");

                }

            }
        }

        /// <summary>
        /// SZJA25G
        /// </summary>
        public short SZJA25G
        {

            get { return m_cegaltpar.SZJA25G; }
            set
            {
                if (m_cegaltpar.SZJA25G != value)
                {
                    m_cegaltpar.SZJA25G = value; FirePropertyChanged("SZJA25G");

                }

            }
        }


        /// <summary>
        /// Allasido
        /// </summary>
        public short Allasido
        {

            get { return m_cegaltpar.Allasido; }
            set
            {
                if (m_cegaltpar.Allasido != value)
                {
                    m_cegaltpar.Allasido = value; FirePropertyChanged("Allasido");

                }

            }
        }
        /// <summary>
        /// EtkezesiIdo
        /// </summary>
        public short EtkezesiIdo
        {

            // Exposed as EtkezesiIdo but backed by the EtkezesiIdoMunkaido field. The notification
            // here uses the wrapper name.
            get { return m_cegaltpar.EtkezesiIdoMunkaido; }
            set
            {
                if (m_cegaltpar.EtkezesiIdoMunkaido != value)
                {
                    m_cegaltpar.EtkezesiIdoMunkaido = value; FirePropertyChanged("EtkezesiIdo");

                }

            }
        }
        /// <summary>
        /// BetegSzazalek
        /// </summary>
        public decimal BetegSzazalek
        {

            get { return m_cegaltpar.BetegSzazalek; }
            set
            {
                // Decimal equality ignores scale, so 1.0m and 1.00m compare equal. Changing only
                // the scale stores nothing and raises no notification.
                if (m_cegaltpar.BetegSzazalek != value)
                {
                    m_cegaltpar.BetegSzazalek = value; FirePropertyChanged("BetegSzazalek");

                }

            }
        }

        /// <summary>
        /// ApaSzazalek
        /// </summary>
        public decimal ApaSzazalek
        {

            get { return m_cegaltpar.ApaSzazalek; }
            set
            {
                if (m_cegaltpar.ApaSzazalek != value)
                {
                    m_cegaltpar.ApaSzazalek = value; FirePropertyChanged("ApaSzazalek");

                }

            }
        }
        /// <summary>
        /// Allasszazalek
        /// </summary>
        public decimal AllasSzazalek
        {

            get { return m_cegaltpar.AllasSzazalek; }
            set
            {
                if (m_cegaltpar.AllasSzazalek != value)
                {
                    m_cegaltpar.AllasSzazalek = value; FirePropertyChanged("AllasSzazalek");

                }

            }
        }


        /// <summary>
        /// RogzitEUOrat
        /// </summary>
        public short RogzitEUOrat
        {

            get { return m_cegaltpar.RogzitEUOrat; }
            set
            {
                if (m_cegaltpar.RogzitEUOrat != value)
                {
                    m_cegaltpar.RogzitEUOrat = value; FirePropertyChanged("RogzitEUOrat");

                }

            }
        }
        /// <summary>
        /// Van devizás dolgozó
        /// </summary>
        public short VanDevizasDolgozo
        {

            get { return m_cegaltpar.VanDevizasDolgozo; }
            set
            {
                if (m_cegaltpar.VanDevizasDolgozo != value)
                {
                    m_cegaltpar.VanDevizasDolgozo = value; FirePropertyChanged("VanDevizasDolgozo");

                }

            }
        }


        /// <summary>
        /// KOA-é a cég
        /// </summary>
        public short KoronaAgazat
        {

            get { return m_cegaltpar.KoronaAgazat; }
            set
            {
                if (m_cegaltpar.KoronaAgazat != value)
                {
                    // The new value is stored before the dependent steps run, so the notifications
                    // below report the updated state.
                    m_cegaltpar.KoronaAgazat = value;

                    // Turning the flag off clears AgazatTipus through its own setter, so the
                    // sector type does not outlive the flag and AgazatTipus raises its own
                    // notification. Any other value, such as 1 or 2, leaves the sector type alone.
                    // Example: going from 1 to 0 with a non-empty AgazatTipus leaves AgazatTipus
                    // empty. It then raises KoronaAgazat and KoronasInEditMode, which now reads
                    // false.
                    if (value == 0)
                    {
                        AgazatTipus = string.Empty;
                    }

                    FirePropertyChanged("KoronaAgazat");
                    FirePropertyChanged("KoronasInEditMode");
                }

            }
        }


        /// <summary>
        /// AgazatTipus
        /// </summary>
        public string AgazatTipus
        {

            get { return m_cegaltpar.AgazatTipus; }
            set
            {
                if (m_cegaltpar.AgazatTipus != value)
                {
                    // This is a string comparison. Clearing it to string.Empty from the
                    // KoronaAgazat setter notifies only if it was not already empty.
                    m_cegaltpar.AgazatTipus = value; FirePropertyChanged("AgazatTipus");

                }

            }
        }

        /// <summary>
        /// KOA-é a cég második korona mezeőben
        /// </summary>
        public short KoronaAgazat2
        {

            get { return m_cegaltpar.KoronaAgazat2; }
            set
            {
                if (m_cegaltpar.KoronaAgazat2 != value)
                {
                    m_cegaltpar.KoronaAgazat2 = value;

                    // Turning the second flag off resets AgazatTipus2 to 0 through its setter.
                    // Example: KoronaAgazat2 going from 1 to 0 with AgazatTipus2 of 3 ends with
                    // AgazatTipus2 at 0. It then raises AgazatTipus2, KoronaAgazat2 and
                    // Koronas2InEditMode.
                    if (value == 0)
                    {
                        AgazatTipus2 = 0;
                    }
                    FirePropertyChanged("KoronaAgazat2");
                    FirePropertyChanged("Koronas2InEditMode");

                }

            }




        }

        /// <summary>
        /// második korona ágazat típus
        /// </summary>
        public short AgazatTipus2
        {

            get { return m_cegaltpar.AgazatTipus2; }
            set
            {
                if (m_cegaltpar.AgazatTipus2 != value)
                {
                    // A short code that the KoronaAgazat2 setter resets to 0. Setting 0 when 0 is
                    // already stored raises nothing.
                    m_cegaltpar.AgazatTipus2 = value; FirePropertyChanged("AgazatTipus2");

                }

            }
        }
        /// <summary>
        /// Szochó levonás engedélyezett ?
        /// </summary>
        public short SzochoLevon
        {

            get { return m_cegaltpar.SzochoLevon; }
            set
            {
                if (m_cegaltpar.SzochoLevon != value)
                {
                    m_cegaltpar.SzochoLevon = value; FirePropertyChanged("SzochoLevon");

                }

            }



        }

        /// <summary>
        /// Szakképzési hozzájárulás jogosult-e ?
        /// </summary>
        public short SzakkepzesiJogosult
        {

            get { return m_cegaltpar.SzakkepzesiJogosult; }
            set
            {
                if (m_cegaltpar.SzakkepzesiJogosult != value)
                {
                    m_cegaltpar.SzakkepzesiJogosult = value; FirePropertyChanged("SzakkepzesiJogosult");

                }

            }
        }
        /// <summary>
        /// Üzemanyag-töltő állomási kedvezmény adható ?
        /// </summary>
        public short UzemanyagtoltoKedvezmeny
        {

            get { return m_cegaltpar.UzemanyagtoltoKedvezmeny; }
            set
            {
                if (m_cegaltpar.UzemanyagtoltoKedvezmeny != value)
                {
                    m_cegaltpar.UzemanyagtoltoKedvezmeny = value; FirePropertyChanged("UzemanyagtoltoKedvezmeny");

                }

            }
        }






        /// <summary>
        /// EFOAlkNyitva
        /// </summary>
        public short EFOAlkNyitva
        {

            get { return m_cegaltpar.EFOAlkNyitva; }
            set
            {
                if (m_cegaltpar.EFOAlkNyitva != value)
                {
                    m_cegaltpar.EFOAlkNyitva = value; FirePropertyChanged("EFOAlkNyitva");

                }

            }
        }
        /// <summary>
        /// EFOKulonSzamfejt
        /// </summary>
        public short EFOKulonSzamfejt
        {

            get { return m_cegaltpar.EFOKulonSzamfejt; }
            set
            {
                if (m_cegaltpar.EFOKulonSzamfejt != value)
                {
                    m_cegaltpar.EFOKulonSzamfejt = value; FirePropertyChanged("EFOKulonSzamfejt");

                }

            }
        }
        /// <summary>
        /// Csoportos utalás bank xml-be ?
        /// </summary>
        public short CsoportosUtalasXML
        {

            get { return m_cegaltpar.CsoportosUtalasXML; }
            set
            {
                if (m_cegaltpar.CsoportosUtalasXML != value)
                {
                    m_cegaltpar.CsoportosUtalasXML = value; FirePropertyChanged("CsoportosUtalasXML");

                }

            }
        }

        /// <summary>
        /// Csoportos utalás fajlba
        /// </summary>
        public short CsoportosUtalasFajlba
        {

            get { return m_cegaltpar.CsoportosUtalasFajlba; }
            set
            {
                if (m_cegaltpar.CsoportosUtalasFajlba != value)
                {
                    m_cegaltpar.CsoportosUtalasFajlba = value; FirePropertyChanged("CsoportosUtalasFajlba");

                }

            }
        }
        /// <summary>
        /// Csoportos utalás XML alkalmazásmod
        /// </summary>
        public string CsoportosUtalasXMLAlkmod
        {

            get { return m_cegaltpar.CsoportosUtalasXMLAlkmod; }
            set
            {
                if (m_cegaltpar.CsoportosUtalasXMLAlkmod != value)
                {
                    m_cegaltpar.CsoportosUtalasXMLAlkmod = value; FirePropertyChanged("CsoportosUtalasXMLAlkmod");

                }

            }
        }
        /// <summary>
        /// SegedSorokLatszanak
        /// </summary>
        public short SegedSorokLatszanak
        {

            get { return m_cegaltpar.SegedSorokLatszanak; }
            set
            {
                if (m_cegaltpar.SegedSorokLatszanak != value)
                {
                    m_cegaltpar.SegedSorokLatszanak = value; FirePropertyChanged("SegedSorokLatszanak");

                }

            }
        }

        /// <summary>
        /// Nav user név
        /// </summary>
        public string NavUserNev
        {

            get { return m_cegaltpar.NavUserNev; }
            set
            {
                if (m_cegaltpar.NavUserNev != value)
                {
                    // Stored as a plain string in the CegAltParameter, copied into the snapshot by
                    // BeginEdit, and restored by CancelEdit with the other parameter fields.
                    m_cegaltpar.NavUserNev = value; FirePropertyChanged("NavUserNev");

                }

            }
        }

        /// <summary>
        /// Nav jelszó
        /// </summary>
        public string NavJelszo
        {

            get { return m_cegaltpar.NavJelszo; }
            set
            {
                if (m_cegaltpar.NavJelszo != value)
                {
                    m_cegaltpar.NavJelszo = value; FirePropertyChanged("NavJelszo");

                }

            }
        }

        /// <summary>
        /// Nav kulcs
        /// </summary>
        public string NavKulcs
        {

            get { return m_cegaltpar.NavKulcs; }
            set
            {
                if (m_cegaltpar.NavKulcs != value)
                {
                    m_cegaltpar.NavKulcs = value; FirePropertyChanged("NavKulcs");

                }

            }
        }
        /// <summary>
        /// NavCsKulcs
        /// </summary>
        public string NavCsKulcs
        {

            get { return m_cegaltpar.NavCsKulcs; }
            set
            {
                if (m_cegaltpar.NavCsKulcs != value)
                {
                    m_cegaltpar.NavCsKulcs = value; FirePropertyChanged("NavCsKulcs");

                }

            }
        }



        /// <summary>
        /// cég neve
        /// </summary>
        public string  Cegnev{
            
            get { return m_Record.ceg_nev; }
            set {
                if (m_Record.ceg_nev != value)
                {
                    // Writes straight into the live entity. Validation runs separately through the
                    // indexer, so an empty or whitespace name is still stored and only reported as
                    // an error.
                    m_Record.ceg_nev = value; FirePropertyChanged("Cegnev");

                }
            
            }
       }
        /// <summary>
        /// cég titulusa
        /// </summary>
        public string Titulus
        {

            get { return m_Record.titulus; }
            set
            {
                if (m_Record.titulus != value)
                {
                    m_Record.titulus = value; FirePropertyChanged("Titulus");

                }

            }
        }
        /// <summary>
        /// Cég vezetekneve
        /// </summary>
        public string Vezeteknev
        {

            get { return m_Record.vezeteknev; }
            set
            {
                if (m_Record.vezeteknev != value)
                {
                    m_Record.vezeteknev = value; FirePropertyChanged("Vezeteknev");

                }

            }
        }

        /// <summary>
        /// Utónév1
        /// </summary>
        public string Utonev1
        {

            get { return m_Record.utonev1; }
            set
            {
                if (m_Record.utonev1 != value)
                {
                    m_Record.utonev1 = value; FirePropertyChanged("Utonev1");

                }

            }
        }

        /// <summary>
        /// Utónév2
        /// </summary>
        public string Utonev2
        {

            get { return m_Record.utonev2; }
            set
            {
                if (m_Record.utonev2 != value)
                {
                    m_Record.utonev2 = value; FirePropertyChanged("Utonev2");

                }

            }
        }


        /// <summary>
        /// Cég bankszamla szama
        /// </summary>
        public string CegBankszam
        {

            get { return m_Record.ceg_bankszam; }
            set
            {

                // The comparison uses the raw input, so the notification fires even when the
                // normalised result equals what is stored. For example, stored "11770000" and
                // input "1177" both end as "11770000".
                if (m_Record.ceg_bankszam != value)
                {

                    // Inputs shorter than 26 characters are rebuilt as dash-separated 8-character
                    // groups. Each part goes through AllTrim, is right-padded with zeros, and is
                    // cut to 8 characters. Example: "1177-22-33" becomes
                    // "11770000-22000000-33000000-", which is cut to 26 characters as
                    // "11770000-22000000-33000000". Empty inputs and inputs of 26 characters or
                    // more are stored unchanged.
                    if (value != null)
                    {
                        string cp = "";
                        // Only inputs from 1 to 25 characters are reshaped. An input of 26 or more
                        // characters is taken as already complete and stored as given.
                        if (value.Length > 0 && value.Length < 26)
                        {
                            foreach (string ch in value.Split('-'))
                            {
                                // Each group is cut to 8 characters after padding, so a longer
                                // group loses its tail. For example, "123456789" contributes
                                // "12345678". An empty group between two dashes becomes
                                // "00000000".
                                cp = cp + (ch.AllTrim() + new string('0', 8)).Substring(0, 8) + "-";
                            }

                            // The length minus one drops the final dash for short results. One
                            // group "12345678" builds "12345678-" (9 characters) and keeps 8. Four
                            // groups "1-2-3-4" build 36 characters and keep 26, so the fourth
                            // group is lost.
                            cp = cp.Substring(0, Math.Min(26, cp.Length - 1));
                        }
                        else
                        {
                            cp = value;
                        }

                        m_Record.ceg_bankszam = cp;

                    }
                    else
                    {
                        // A null input clears the stored account number. The notification below
                        // still fires because null differed from the stored value.
                        m_Record.ceg_bankszam = value;
                    }


                    FirePropertyChanged("CegBankszam");

                }

            }
        }
        /// <summary>
        /// cég adószáma
        /// </summary>
        public string CegAdoszam
        {

            get { return m_Record.ceg_adoszam; }
            set
            {
                if (m_Record.ceg_adoszam != value)
                {
                    m_Record.ceg_adoszam = value;

                    // CegAdojel is also raised because its rule reads CegAdoszam. The notification
                    // makes bound clients re-query the indexer for the other field too.
                    FirePropertyChanged("CegAdoszam");
                    FirePropertyChanged("CegAdojel");

                }

            }
        }
        /// <summary>
        /// adóazonosító jel
        /// </summary>
        public string CegAdojel
        {

            get { return m_Record.ceg_adojel; }
            set
            {
                if (m_Record.ceg_adojel != value)
                {
                    // Raises CegAdoszam as well, because the CegAdoszam rule checks whether this
                    // field is filled.
                    m_Record.ceg_adojel = value; FirePropertyChanged("CegAdojel"); FirePropertyChanged("CegAdoszam");

                }

            }

        }
        /// <summary>
        /// statisztikai jel
        /// </summary>
        public string CegStatisztikaiJel
        {

            get { return m_Record.Ceg_StatisztikaiJel; }
            set
            {
                if (m_Record.Ceg_StatisztikaiJel != value)
                {
                    // Stored as entered. IsValid(string) checks only its first 8 characters.
                    m_Record.Ceg_StatisztikaiJel = value; FirePropertyChanged("CegStatisztikaiJel");

                }

            }

        }
        /// <summary>
        /// cégjegyzekszám
        /// </summary>
        public string CegJegyzekszam
        {

            get { return m_Record.Ceg_Cegjegyzekszam; }
            set
            {
                if (m_Record.Ceg_Cegjegyzekszam != value)
                {
                    m_Record.Ceg_Cegjegyzekszam = value; FirePropertyChanged("CegJegyzekszam");

                }

            }

        }
        /// <summary>
        /// TB torzsszam
        /// </summary>
        public string CegTbTorzsszam
        {

            get { return m_Record.Ceg_TBTorzsszam; }
            set
            {
                if (m_Record.Ceg_TBTorzsszam != value)
                {
                    m_Record.Ceg_TBTorzsszam = value; FirePropertyChanged("CegTbTorzsszam");

                }

            }

        }
        /// <summary>
        /// ceg megjegyzes
        /// </summary>
        public string CegMegjegyzes
        {

            get { return m_Record.Ceg_Megjegyzes; }
            set
            {
                if (m_Record.Ceg_Megjegyzes != value)
                {
                    m_Record.Ceg_Megjegyzes = value; FirePropertyChanged("CegMegjegyzes");

                }

            }

        }
        /// <summary>
        /// kapcstart_titulus
        /// </summary>
        public string KapcstartTitulus
        {

            get { return m_Record.kapcstart_titulus; }
            set
            {
                if (m_Record.kapcstart_titulus != value)
                {
                    m_Record.kapcstart_titulus = value; FirePropertyChanged("KapcstartTitulus");

                }

            }
        }
        /// <summary>
        /// kapcstart_vezeteknev
        /// </summary>
        public string KapcstartVezeteknev
        {

            get { return m_Record.kapcstart_vezeteknev; }
            set
            {
                if (m_Record.kapcstart_vezeteknev != value)
                {
                    m_Record.kapcstart_vezeteknev = value; FirePropertyChanged("KapcstartVezeteknev");

                }

            }
        }
        /// <summary>
        /// kapcstart_utonev1
        /// </summary>
        public string KapcstartUtonev1
        {
            get { return m_Record.kapcstart_utonev1; }
            set
            {
                if (m_Record.kapcstart_utonev1 != value)
                {
                    m_Record.kapcstart_utonev1 = value; FirePropertyChanged("KapcstartUtonev1");

                }
            }
        }
        /// <summary>
        /// kapcstart_utonev2
        /// </summary>
        public string KapcstartUtonev2
        {
            get { return m_Record.kapcstart_utonev2; }
            set
            {
                if (m_Record.kapcstart_utonev2 != value)
                {
                    m_Record.kapcstart_utonev2 = value; FirePropertyChanged("KapcstartUtonev2");

                }
            }
        }

        /// <summary>
        /// telefon
        /// </summary>
        public string KapcstartTelefon
        {
            get { return m_Record.kapcstart_telefon; }
            set
            {
                if (m_Record.kapcstart_telefon != value)
                {
                    m_Record.kapcstart_telefon = value; FirePropertyChanged("KapcstartTelefon");

                }
            }
        }

        /// <summary>
        /// e-mail
        /// </summary>
        public string KapcstartEmail
        {
            get { return m_Record.kapcstart_email; }
            set
            {
                if (m_Record.kapcstart_email != value)
                {
                    m_Record.kapcstart_email = value; FirePropertyChanged("KapcstartEmail");

                }
            }
        }

        /// <summary>
        /// Külföldi név
        /// </summary>
        public string CegKulfoldiNev
        {
            get { return m_Record.ceg_kulnev; }
            set
            {
                if (m_Record.ceg_kulnev != value)
                {
                    m_Record.ceg_kulnev = value; FirePropertyChanged("CegKulfoldiNev");

                }
            }
        }
        /// <summary>
        /// Bevallasi gyakorisag
        /// </summary>
        public short BevallGyak
        {
            // A null ceg_nb reads as 0. A record with no stored frequency therefore shows code 0.
            get { return (m_Record.ceg_nb.HasValue == false ? (short)0 : (m_Record.ceg_nb.Value)); }

            set
            {

                // This is a lifted comparison between short? and short. Null compared with 0
                // counts as different, so writing 0 onto an empty column stores 0 and notifies
                // even though the getter already showed 0.
                if (m_Record.ceg_nb != value)
                {
                    m_Record.ceg_nb = value;
                    FirePropertyChanged("BevallGyak");

                }

            }
        }


        /// <summary>
        /// A cég alapitásának datumat
        /// </summary>
        public System.Nullable<System.DateTime> CegAlapitasDatuma
        {

            get { return m_Record.ceg_alapdat; } 
            set {
            
                // Lifted equality on DateTime? treats null and null as equal. Two values that
                // differ only in the time of day count as different and are stored.
                if (!(m_Record.ceg_alapdat == value)){
                    m_Record.ceg_alapdat=value;
                    FirePropertyChanged("CegAlapitasDatuma");
                }
            
            
            }

        }

        /// <summary>
        /// a Jogutod Alapitas datunma
        /// </summary>
        public System.Nullable<System.DateTime> JogutodAlapitasDatuma
        {

            get { return m_Record.jogutod_alapdat; }
            set
            {

                // Same null-aware comparison as CegAlapitasDatuma. Clearing an already empty date
                // does nothing.
                if (!(m_Record.jogutod_alapdat == value))
                {
                    m_Record.jogutod_alapdat = value;
                    FirePropertyChanged("JogutodAlapitasDatuma");
                }


            }

        }

        /// <summary>
        /// jogutod utodlas ideje
        /// </summary>
        public System.Nullable<System.DateTime> JogutodUtodlasDatuma
        {

            get { return m_Record.jogutod_utodlas; }
            set
            {

                if (!(m_Record.jogutod_utodlas == value))
                {
                    m_Record.jogutod_utodlas = value;
                    FirePropertyChanged("JogutodUtodlasDatuma");
                }


            }

        }

        /// <summary>
        /// ceg tevekenység kezdete
        /// </summary>
        public System.Nullable<System.DateTime> CegTevekenysegKezdete
        {

            get { return m_Record.ceg_tevkezd; }
            set
            {

                if (!(m_Record.ceg_tevkezd == value))
                {
                    m_Record.ceg_tevkezd = value;
                    FirePropertyChanged("CegTevekenysegKezdete");
                }


            }

        }

        /// <summary>
        /// ceg tevekenység vege
        /// </summary>
        public System.Nullable<System.DateTime> CegTevekenysegVege
        {

            get { return m_Record.ceg_tevveg; }
            set
            {

                if (!(m_Record.ceg_tevveg == value))
                {
                    m_Record.ceg_tevveg = value;
                    FirePropertyChanged("CegTevekenysegVege");
                }


            }

        }


        /// <summary>
        /// MeghatTitulus
        /// </summary>
        public string MeghatTitulus
        {
            get { return m_Record.meghat_titulus; }
            set
            {
                if (m_Record.meghat_titulus != value)
                {
                    m_Record.meghat_titulus = value; FirePropertyChanged("MeghatTitulus");

                }
            }
        }

        /// <summary>
        /// MeghatVezeteknev
        /// </summary>
        public string MeghatVezeteknev
        {
            get { return m_Record.meghat_vezeteknev; }
            set
            {
                if (m_Record.meghat_vezeteknev != value)
                {
                    m_Record.meghat_vezeteknev = value; FirePropertyChanged("MeghatVezeteknev");

                }
            }
        }

        /// <summary>
        /// MeghatUtonev1
        /// </summary>
        public string MeghatUtonev1
        {
            get { return m_Record.meghat_utonev1; }
            set
            {
                if (m_Record.meghat_utonev1 != value)
                {
                    m_Record.meghat_utonev1 = value; FirePropertyChanged("MeghatUtonev1");

                }
            }
        }

        /// <summary>
        /// MeghatUtonev2
        /// </summary>
        public string MeghatUtonev2
        {
            get { return m_Record.meghat_utonev2; }
            set
            {
                if (m_Record.meghat_utonev2 != value)
                {
                    m_Record.meghat_utonev2 = value; FirePropertyChanged("MeghatUtonev2");

                }
            }
        }

        /// <summary>
        /// CegTipus
        /// </summary>
        public short CegTipus
        {
            // A null ceg_tipus reads as 0. As with BevallGyak, the first write of 0 onto a null
            // column still stores and notifies.
            get { return (m_Record.ceg_tipus.HasValue == false ? (short)0 : (m_Record.ceg_tipus.Value));  }

            set {

                if (m_Record.ceg_tipus != value)
                {
                    m_Record.ceg_tipus = value;
                    FirePropertyChanged("CegTipus");

                }

                }
        }


        /// <summary>
        /// CegTbKifhely
        /// </summary>
        public bool CegTbKifhely
        {
            // Maps the stored flag to a bool. Only 1 reads as true, so any other stored value,
            // such as 2, shows as false.
            get { return (m_Record.Ceg_tbkifhely == 1); }

            set
            {

                // Each branch writes only when the stored value differs from its canonical 1 or 0.
                // A stored 2 set to false is therefore rewritten as 0 and notifies.
                if (value)
                {
                    if (m_Record.Ceg_tbkifhely != 1)
                    {
                        m_Record.Ceg_tbkifhely = 1;
                        FirePropertyChanged("CegTbKifhely");
                    }
                }
                else
                {
                    if (m_Record.Ceg_tbkifhely != 0)
                    {
                        m_Record.Ceg_tbkifhely = 0;
                        FirePropertyChanged("CegTbKifhely");
                    }

                }

            }
        }

        /// <summary>
        /// CegCstKifhely
        /// </summary>
        public bool CegCstKifhely
        {
            // Same 1 and 0 mapping as CegTbKifhely, on the Ceg_cstkifhely column.
            get { return (m_Record.Ceg_cstkifhely == 1); }

            set
            {

                if (value)
                {
                    if (m_Record.Ceg_cstkifhely != 1)
                    {
                        m_Record.Ceg_cstkifhely = 1;
                        FirePropertyChanged("CegCstKifhely");
                    }
                }
                else
                {
                    if (m_Record.Ceg_cstkifhely != 0)
                    {
                        m_Record.Ceg_cstkifhely = 0;
                        FirePropertyChanged("CegCstKifhely");
                    }

                }

            }
        }

        /// <summary>
        /// CegTermszem
        /// </summary>
        public bool CegTermszem
        {
            get { return (m_Record.ceg_termszem == 1); }

            set
            {

                if (value)
                {
                    if (m_Record.ceg_termszem != 1)
                    {
                        m_Record.ceg_termszem = 1;
                        // CegAdoszam is raised as well, because its rule requires a tax number
                        // only when this flag is off. Example: turning the flag on with an empty
                        // tax number and a filled CegAdojel clears the CegAdoszam error on the
                        // next query.
                        FirePropertyChanged("CegTermszem");FirePropertyChanged("CegAdoszam");
                    }
                }
                else
                {
                    if (m_Record.ceg_termszem != 0)
                    {
                        m_Record.ceg_termszem = 0;
                        FirePropertyChanged("CegTermszem");FirePropertyChanged("CegAdoszam");
                    }

                }

            }
        }


        /// <summary>
        /// KIVA
        /// </summary>
        public bool Kiva
        {
            // Same 1 and 0 mapping, on the kiva column. No other property depends on it.
            get { return (m_Record.kiva == 1); }

            set
            {

                if (value)
                {
                    if (m_Record.kiva != 1)
                    {
                        m_Record.kiva = 1;
                        FirePropertyChanged("Kiva");
                    }
                }
                else
                {
                    if (m_Record.kiva != 0)
                    {
                        m_Record.kiva = 0;
                        FirePropertyChanged("Kiva");
                    }

                }

            }
        }

        /// <summary>
        /// KATA
        /// </summary>
        public bool Kata
        {
            // Same 1 and 0 mapping, on the kata column.
            get { return (m_Record.kata == 1); }

            set
            {

                if (value)
                {
                    if (m_Record.kata != 1)
                    {
                        m_Record.kata = 1;
                        FirePropertyChanged("Kata");
                    }
                }
                else
                {
                    if (m_Record.kata != 0)
                    {
                        m_Record.kata = 0;
                        FirePropertyChanged("Kata");
                    }

                }

            }
        }
        /// <summary>
        /// JogelodNev
        /// </summary>
        public string JogelodNev
        {
            get { return m_Record.jogelod_nev; }
            set
            {
                if (m_Record.jogelod_nev != value)
                {
                    m_Record.jogelod_nev = value; FirePropertyChanged("JogelodNev");

                }
            }
        }
        /// <summary>
        /// JogelodAdoszam
        /// </summary>
        public string JogelodAdoszam
        {
            get { return m_Record.jogelod_adoszam; }
            set
            {
                if (m_Record.jogelod_adoszam != value)
                {
                    // Stored as entered. Its format is checked by the JogelodAdoszam rule in
                    // IsValid(string), and only when it is non-blank.
                    m_Record.jogelod_adoszam = value; FirePropertyChanged("JogelodAdoszam");

                }
            }
        }

        #region IEditableObject members




        /// <summary>
        /// beginedit
        /// </summary>
         public override  void BeginEdit() {


            // Snapshots every entity column that this class edits, so CancelEdit can copy the
            // whole record back. Address and parameter fields are copied as their raw stored
            // values here; the editable copies are cached separately below.
            m_Cache = new Bceg() { ceg_nev = m_Record.ceg_nev, titulus = m_Record.titulus, vezeteknev = m_Record.vezeteknev, utonev1 = m_Record.utonev1,
                utonev2 = m_Record.utonev2, ceg_telephely = m_Record.ceg_telephely, ceg_levelezesicim = m_Record.ceg_levelezesicim, 
                ceg_bankszam = m_Record.ceg_bankszam, ceg_adoszam = m_Record.ceg_adoszam, ceg_adojel = m_Record.ceg_adojel, Ceg_StatisztikaiJel = m_Record.Ceg_StatisztikaiJel, Ceg_Cegjegyzekszam = m_Record.Ceg_Cegjegyzekszam, Ceg_TBTorzsszam = m_Record.Ceg_TBTorzsszam, Ceg_Megjegyzes = m_Record.Ceg_Megjegyzes, 
                ceg_logo = m_Record.ceg_logo, kapcstart_titulus = m_Record.kapcstart_titulus, kapcstart_vezeteknev = m_Record.kapcstart_vezeteknev, kapcstart_utonev1 = m_Record.kapcstart_utonev1, kapcstart_utonev2 = m_Record.kapcstart_utonev2,
                kapcstart_telefon = m_Record.kapcstart_telefon, kapcstart_email = m_Record.kapcstart_email, ceg_kulnev = m_Record.ceg_kulnev, ceg_kulcim = m_Record.ceg_kulcim, ceg_nb = m_Record.ceg_nb, 
                ceg_alapdat = m_Record.ceg_alapdat, meghat_titulus = m_Record.meghat_titulus, meghat_vezeteknev = m_Record.meghat_vezeteknev, meghat_utonev1 = m_Record.meghat_utonev1, meghat_utonev2 = m_Record.meghat_utonev2,
                ceg_tipus = m_Record.ceg_tipus, Ceg_tbkifhely = m_Record.Ceg_tbkifhely, Ceg_cstkifhely = m_Record.Ceg_cstkifhely, jogelod_nev = m_Record.jogelod_nev, jogelod_adoszam = m_Record.jogelod_adoszam,
                jogelod_cim = m_Record.jogelod_cim, munkarendkapcs = m_Record.munkarendkapcs, cegaltpar = m_Record.cegaltpar, ceg_termszem = m_Record.ceg_termszem,
                kata = m_Record.kata, kiva = m_Record.kiva, ceg_tevkezd = m_Record.ceg_tevkezd, ceg_tevveg = m_Record.ceg_tevveg,
                jogutod_alapdat = m_Record.jogutod_alapdat, jogutod_utodlas = m_Record.jogutod_utodlas

            };

            // The address objects are copied field by field into new instances. Later in-place
            // edits through the address setters therefore change only the live copy and leave the
            // snapshot intact. Calling BeginEdit again during an edit overwrites the snapshot with
            // the values already edited.
            m_TelephelyCache = new cimtipus(){ Orszag = m_Telephely.Orszag, Irszam=m_Telephely.Irszam, Telepules= m_Telephely.Telepules, Kozterulet = m_Telephely.Kozterulet, 
                KozteruletJelleg= m_Telephely.KozteruletJelleg,Hazszam = m_Telephely.Hazszam, Epulet = m_Telephely.Epulet, Lepcsohaz = m_Telephely.Lepcsohaz,Emelet = m_Telephely.Emelet,
                Ajto = m_Telephely.Ajto
            };

            m_LevelezesiCimCache = new cimtipus()
            {
                Orszag = m_LevelezesiCim.Orszag,
                Irszam = m_LevelezesiCim.Irszam,
                Telepules = m_LevelezesiCim.Telepules,
                Kozterulet = m_LevelezesiCim.Kozterulet,
                KozteruletJelleg = m_LevelezesiCim.KozteruletJelleg,
                Hazszam = m_LevelezesiCim.Hazszam,
                Epulet = m_LevelezesiCim.Epulet,
                Lepcsohaz = m_LevelezesiCim.Lepcsohaz,
                Emelet = m_LevelezesiCim.Emelet,
                Ajto = m_LevelezesiCim.Ajto
            };

            m_KulfoldiCimCache = new cimtipus()
            {
                Orszag = m_KulfoldiCim.Orszag,
                Irszam = m_KulfoldiCim.Irszam,
                Telepules = m_KulfoldiCim.Telepules,
                Kozterulet = m_KulfoldiCim.Kozterulet,
                KozteruletJelleg = m_KulfoldiCim.KozteruletJelleg,
                Hazszam = m_KulfoldiCim.Hazszam,
                Epulet = m_KulfoldiCim.Epulet,
                Lepcsohaz = m_KulfoldiCim.Lepcsohaz,
                Emelet = m_KulfoldiCim.Emelet,
                Ajto = m_KulfoldiCim.Ajto
            };

            m_JogelodCimCache = new cimtipus()
            {
                Orszag = m_JogelodCim.Orszag,
                Irszam = m_JogelodCim.Irszam,
                Telepules = m_JogelodCim.Telepules,
                Kozterulet = m_JogelodCim.Kozterulet,
                KozteruletJelleg = m_JogelodCim.KozteruletJelleg,
                Hazszam = m_JogelodCim.Hazszam,
                Epulet = m_JogelodCim.Epulet,
                Lepcsohaz = m_JogelodCim.Lepcsohaz,
                Emelet = m_JogelodCim.Emelet,
                Ajto = m_JogelodCim.Ajto
            };

            // Copies the four MunkarendParameter fields into a new instance, so edits through the
            // Munkarend setters do not reach it.
            m_munkarendCache = new MunkarendParameter() {AccNev= m_munkarend.AccNev, CegGuid= m_munkarend.CegGuid, 
                Jelszo= m_munkarend.Jelszo, IdoKezel = m_munkarend.IdoKezel };

            // CimzettIdk, Egyebsorok and PotlekJogcimek are collections, so the snapshot shares
            // the same instances as the live object. Items added or removed in place are not
            // undone by CancelEdit; only assigning a different collection through the setters is
            // undone.
            m_cegaltparCache = new CegAltParameter()
            {
                MunkaszamAtvesz = m_cegaltpar.MunkaszamAtvesz,
                RogzitEUOrat = m_cegaltpar.RogzitEUOrat,
                VanDevizasDolgozo = m_cegaltpar.VanDevizasDolgozo,
                CsoportosUtalasXML = m_cegaltpar.CsoportosUtalasXML,
                CsoportosUtalasXMLAlkmod = m_cegaltpar.CsoportosUtalasXMLAlkmod,
                BetegSzazalek = m_cegaltpar.BetegSzazalek,
                ApaSzazalek = m_cegaltpar.ApaSzazalek,
                Cafeteria = m_cegaltpar.Cafeteria,
                EtkezesiIdoMunkaido = m_cegaltpar.EtkezesiIdoMunkaido,
                CsoportosUtalasFajlba = m_cegaltpar.CsoportosUtalasFajlba,
                AutomatikusKuldes = m_cegaltpar.AutomatikusKuldes,
                Egyebsorok = m_cegaltpar.Egyebsorok,
                IdoadatKonyvtar = m_cegaltpar.IdoadatKonyvtar,
                PotlekSorokSzama = m_cegaltpar.PotlekSorokSzama,
                PotlekJogcimek = m_cegaltpar.PotlekJogcimek,
                CimzettIdk = m_cegaltpar.CimzettIdk,
                TervTenyUgyanaz = m_cegaltpar.TervTenyUgyanaz,
                AllasSzazalek = m_cegaltpar.AllasSzazalek,
                KoronaAgazat = m_cegaltpar.KoronaAgazat,
                Allasido = m_cegaltpar.Allasido,
                AgazatTipus = m_cegaltpar.AgazatTipus,
                KoronaAgazat2 = m_cegaltpar.KoronaAgazat2,
                AgazatTipus2 = m_cegaltpar.AgazatTipus2,
                SablonId = m_cegaltpar.SablonId,
                NavCsKulcs = m_cegaltpar.NavCsKulcs,
                NavUserNev = m_cegaltpar.NavUserNev,
                NavJelszo = m_cegaltpar.NavJelszo,
                NavKulcs = m_cegaltpar.NavKulcs,
                SzochoLevon = m_cegaltpar.SzochoLevon,
                EFOAlkNyitva = m_cegaltpar.EFOAlkNyitva,
                EFOKulonSzamfejt = m_cegaltpar.EFOKulonSzamfejt,
                NemkellSzakkepzesi = m_cegaltpar.NemkellSzakkepzesi,
                SzakkepzesiJogosult = m_cegaltpar.SzakkepzesiJogosult,
                SegedSorokLatszanak = m_cegaltpar.SegedSorokLatszanak,
                SZJA25G = m_cegaltpar.SZJA25G,
                UzemanyagtoltoKedvezmeny = m_cegaltpar.UzemanyagtoltoKedvezmeny,
                AtalanyBevetelekEgyosszegben = m_cegaltpar.AtalanyBevetelekEgyosszegben
            };


        }

        /// <summary>
        /// canceledit
        /// </summary>
        public override void CancelEdit() {

            // Cancel copies the snapshot values back into Record and replaces the address and
            // parameter objects with their snapshots. Anything holding the old Telephely or
            // parameter instances keeps the edited data. BeginEdit must have run first, or these
            // become null.
            m_Record.ceg_nev = m_Cache.ceg_nev; m_Record.titulus = m_Cache.titulus; m_Record.vezeteknev = m_Cache.vezeteknev; m_Record.utonev1 = m_Cache.utonev1;
            // Copies the values back onto the same entity instance rather than swapping in
            // m_Cache. Anything holding Record sees the old values again without needing a new
            // reference.
            m_Record.utonev2 = m_Cache.utonev2; m_Record.ceg_telephely = m_Cache.ceg_telephely; m_Record.ceg_levelezesicim = m_Cache.ceg_levelezesicim;
            m_Record.ceg_bankszam = m_Cache.ceg_bankszam; m_Record.ceg_adoszam = m_Cache.ceg_adoszam; m_Record.ceg_adojel = m_Cache.ceg_adojel; m_Record.Ceg_StatisztikaiJel = m_Cache.Ceg_StatisztikaiJel; m_Record.Ceg_Cegjegyzekszam = m_Cache.Ceg_Cegjegyzekszam; m_Record.Ceg_TBTorzsszam = m_Cache.Ceg_TBTorzsszam; m_Record.Ceg_Megjegyzes = m_Cache.Ceg_Megjegyzes;
            m_Record.ceg_logo = m_Cache.ceg_logo; m_Record.kapcstart_titulus = m_Cache.kapcstart_titulus; m_Record.kapcstart_vezeteknev = m_Cache.kapcstart_vezeteknev; m_Record.kapcstart_utonev1 = m_Cache.kapcstart_utonev1; m_Record.kapcstart_utonev2 = m_Cache.kapcstart_utonev2;
            m_Record.kapcstart_telefon = m_Cache.kapcstart_telefon; m_Record.kapcstart_email = m_Cache.kapcstart_email; m_Record.ceg_kulnev = m_Cache.ceg_kulnev; m_Record.ceg_kulcim = m_Cache.ceg_kulcim; m_Record.ceg_nb = m_Cache.ceg_nb;
            m_Record.ceg_alapdat = m_Cache.ceg_alapdat; m_Record.meghat_titulus = m_Cache.meghat_titulus; m_Record.meghat_vezeteknev = m_Cache.meghat_vezeteknev; m_Record.meghat_utonev1 = m_Cache.meghat_utonev1; m_Record.meghat_utonev2 = m_Cache.meghat_utonev2;
            m_Record.ceg_tipus = m_Cache.ceg_tipus; m_Record.Ceg_tbkifhely = m_Cache.Ceg_tbkifhely; m_Record.Ceg_cstkifhely = m_Cache.Ceg_cstkifhely; m_Record.jogelod_nev = m_Cache.jogelod_nev; m_Record.jogelod_adoszam = m_Cache.jogelod_adoszam;
            m_Record.jogelod_cim = m_Cache.jogelod_cim; m_Record.munkarendkapcs = m_Cache.munkarendkapcs; m_Record.cegaltpar = m_Cache.cegaltpar; m_Record.ceg_termszem = m_Cache.ceg_termszem;
            m_Record.kata = m_Cache.kata; m_Record.kiva = m_Cache.kiva; m_Record.ceg_tevkezd = m_Cache.ceg_tevkezd; m_Record.ceg_tevveg = m_Cache.ceg_tevveg;
            m_Record.jogutod_alapdat = m_Cache.jogutod_alapdat; m_Record.jogutod_utodlas = m_Cache.jogutod_utodlas;
            // After the swap, the snapshot objects are the live ones. Bound address and parameter
            // properties now read from these instances.
            m_Telephely = m_TelephelyCache;
            m_LevelezesiCim = m_LevelezesiCimCache;
            m_KulfoldiCim = m_KulfoldiCimCache;
            m_JogelodCim = m_JogelodCimCache;
            m_munkarend = m_munkarendCache;
            m_cegaltpar = m_cegaltparCache;

            // The helper caches are cleared right after the swap. Until BeginEdit runs again, the
            // restored objects have no snapshot behind them.
            m_TelephelyCache = null;
            m_LevelezesiCimCache = null;
            m_KulfoldiCimCache = null;
            m_JogelodCimCache = null;
            m_munkarendCache = null;
            m_cegaltparCache = null;

            // Every bound property is re-raised because the values were copied back or the
            // underlying objects were swapped, not assigned through the setters.
            FirePropertyChanged("Cegnev"); FirePropertyChanged("Titulus"); FirePropertyChanged("Vezeteknev"); FirePropertyChanged("Utonev1"); FirePropertyChanged("Utonev2");
            FirePropertyChanged("CegBankszam"); FirePropertyChanged("CegAdoszam"); FirePropertyChanged("CegAdojel"); FirePropertyChanged("CegStatisztikaiJel"); 
            FirePropertyChanged("CegJegyzekszam"); FirePropertyChanged("CegTbTorzsszam"); FirePropertyChanged("CegMegjegyzes");
            FirePropertyChanged("KapcstartTitulus"); FirePropertyChanged("KapcstartVezeteknev"); 
            FirePropertyChanged("KapcstartUtonev1"); FirePropertyChanged("KapcstartUtonev2"); FirePropertyChanged("KapcstartTelefon");
            FirePropertyChanged("KapcstartEmail"); FirePropertyChanged("CegKulfoldiNev"); FirePropertyChanged("BevallGyak"); FirePropertyChanged("CegAlapitasDatuma");
            FirePropertyChanged("MeghatTitulus"); FirePropertyChanged("MeghatVezeteknev"); FirePropertyChanged("MeghatUtonev1"); FirePropertyChanged("MeghatUtonev2");
            FirePropertyChanged("CegTipus"); FirePropertyChanged("CegTbKifhely"); FirePropertyChanged("CegCstKifhely"); FirePropertyChanged("JogelodNev"); FirePropertyChanged("JogelodAdoszam");
            FirePropertyChanged("CegTermszem"); FirePropertyChanged("Kiva"); FirePropertyChanged("Kata");
            FirePropertyChanged("JogutodAlapitasDatuma"); FirePropertyChanged("JogutodUtodlasDatuma");

            // The address names are raised per field because the whole cimtipus instance was
            // replaced. No individual address setter ran, so nothing else would tell bindings to
            // re-read.
            FirePropertyChanged("TelephelyOrszag"); FirePropertyChanged("TelephelyIrszam"); FirePropertyChanged("TelephelyTelepules"); FirePropertyChanged("TelephelyKozterulet");
            FirePropertyChanged("TelephelyKozteruletJelleg"); FirePropertyChanged("TelephelyHazszam"); FirePropertyChanged("TelephelyEpulet"); FirePropertyChanged("TelephelyLepcsohaz");
            FirePropertyChanged("TelephelyEmelet"); FirePropertyChanged("TelephelyAjto");

            FirePropertyChanged("LevelezesiCimOrszag"); FirePropertyChanged("LevelezesiCimIrszam"); FirePropertyChanged("LevelezesiCimTelepules"); FirePropertyChanged("LevelezesiCimKozterulet");
            FirePropertyChanged("LevelezesiCimKozteruletJelleg"); FirePropertyChanged("LevelezesiCimHazszam"); FirePropertyChanged("LevelezesiCimEpulet"); FirePropertyChanged("LevelezesiCimLepcsohaz");
            FirePropertyChanged("LevelezesiCimEmelet"); FirePropertyChanged("LevelezesiCimAjto");
               

            FirePropertyChanged("JogelodCimOrszag");FirePropertyChanged("JogelodCimIrszam");FirePropertyChanged("JogelodCimTelepules");FirePropertyChanged("JogelodCimKozterulet");
            FirePropertyChanged("JogelodCimKozteruletJelleg"); FirePropertyChanged("JogelodCimHazszam");FirePropertyChanged("JogelodCimEpulet"); FirePropertyChanged("JogelodCimLepcsohaz");
            FirePropertyChanged("JogelodCimEmelet"); FirePropertyChanged("JogelodCimAjto");

            FirePropertyChanged("KulfoldiCimOrszag"); FirePropertyChanged("KulfoldiCimIrszam"); FirePropertyChanged("KulfoldiCimTelepules"); 
            FirePropertyChanged("KulfoldiCimKozterulet"); FirePropertyChanged("KulfoldiCimKozteruletJelleg");
            FirePropertyChanged("KulfoldiCimHazszam"); FirePropertyChanged("KulfoldiCimEpulet"); FirePropertyChanged("KulfoldiCimLepcsohaz");
            FirePropertyChanged("KulfoldiCimEmelet"); FirePropertyChanged("KulfoldiCimAjto");

            // The parameter names cover the Munkarend and CegAltParameter wrappers whose backing
            // object was just swapped.
            FirePropertyChanged("MunkarendAccNev");FirePropertyChanged("MunkarendCegGuid");FirePropertyChanged("MunkarendJelszo");
            FirePropertyChanged("MunkarendIdoKezel");
            FirePropertyChanged("MunkaszamAtvesz"); FirePropertyChanged("CsoportosUtalasXML"); FirePropertyChanged("CsoportosUtalasFajlba"); FirePropertyChanged("CsoportosUtalasXMLAlkmod");
            FirePropertyChanged("RogzitEUOrat"); FirePropertyChanged("VanDevizasDolgozo");
            FirePropertyChanged("BetegSzazalek"); FirePropertyChanged("ApaSzazalek"); FirePropertyChanged("Cafeteria"); FirePropertyChanged("Allasido");
            FirePropertyChanged("EtkezesiIdoMunkaido"); FirePropertyChanged("KoronaAgazat"); FirePropertyChanged("AllasSzazalek");
            FirePropertyChanged("PotlekSorkSzama"); FirePropertyChanged("AutomatikusKuldes"); FirePropertyChanged("IdoadatKonyvtar"); FirePropertyChanged("TervTenyUgyanaz");
            FirePropertyChanged("Egyebsorok"); FirePropertyChanged("PotlekJogcimek"); FirePropertyChanged("CimzettIdk"); FirePropertyChanged("SablonId"); FirePropertyChanged("KoronaAgazat2");
            FirePropertyChanged("SzochoLevon"); FirePropertyChanged("EFOAlkNyitva");FirePropertyChanged("EFOKulonSzamfejt");
            FirePropertyChanged("SzakkepzesiJogosult"); FirePropertyChanged("SegedSorokLatszanak");
            FirePropertyChanged("SZJA25G");
            FirePropertyChanged("AtalanyBevetelekEgyosszegben");

            // Clears the field directly, not through InEditMode, so no InEditMode,
            // KoronasInEditMode or Koronas2InEditMode notification is raised here. Validation
            // stops reporting at once, because IsValid(string) reads the field.
            m_InEditMode = false;
            
        }

        /// <summary>
        /// endedit
        /// </summary>
         public override void EndEdit() {

            // Commits by keeping the live values and dropping every snapshot. No notifications are
            // raised, since the displayed values do not change.
            m_Cache = null;
            m_TelephelyCache = null;
            m_LevelezesiCimCache = null;
            m_KulfoldiCimCache = null;
            m_JogelodCimCache = null;
            m_munkarendCache = null;
            m_cegaltparCache = null;
            // As in CancelEdit, the flag is cleared without the InEditMode setter, so its
            // notifications are not raised.
            m_InEditMode = false;
        }

        #endregion

        #region IDataErrorInfo members


        /// <summary>
        /// Hibakezelés
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public string this[ string propertyName] {
            // Returns null for a property that is valid or unchecked, and the message text
            // otherwise. Nothing is cached, so each query re-runs the rule, including any database
            // lookup for titles or alkmod values.
            get {
                string res = null;
                
                res = IsValid(propertyName);
                return res;
            }
        }

        /// <summary>
        /// Érvényes-e az entitás ?
        /// </summary>
        /// <returns></returns>
        public bool IsValid()
        {

            // Combines ten per-field checks with &&. It stops at the first field that reports an
            // error, so later lookups are skipped. Outside edit mode every check returns null and
            // this returns true. The CsoportosUtalasXMLAlkmod rule is reported only through the
            // indexer and is not part of this combination.
            return (string.IsNullOrEmpty(IsValid("Titulus")) && string.IsNullOrEmpty(IsValid("KapcstartTitulus")) && string.IsNullOrEmpty(IsValid("MeghatTitulus"))
                && string.IsNullOrEmpty(IsValid("CegBankszam")) && string.IsNullOrEmpty(IsValid("KapcstartEmail")) && string.IsNullOrEmpty(IsValid("CegAdojel"))
                && string.IsNullOrEmpty(IsValid("CegAdoszam")) && string.IsNullOrEmpty(IsValid("Cegnev"))
                && string.IsNullOrEmpty(IsValid("CegStatisztikaiJel")) && string.IsNullOrEmpty(IsValid("JogelodAdoszam")));
        }



        /// <summary>
        /// Érvényes-e a mező ?
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        private string IsValid(string propertyName)
        {
            string res = null;

            // With the flag off, res stays null for every name. A record whose InEditMode was
            // never set shows no errors at all.
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "Titulus":
                        // A blank title is allowed. A filled one must be known to
                        // dbclient.TitulusExists, which is queried every time the binding asks.
                        if (!string.IsNullOrWhiteSpace(this.Titulus))
                        {
                            if (!dbclient.TitulusExists(this.Titulus))
                            {
                                res = "Nem létező titulus!";
                            }
                        }



                        break;

                    case "KapcstartTitulus":
                        // Same rule as Titulus, applied to the KapcstartTitulus value.
                        if (!string.IsNullOrWhiteSpace(KapcstartTitulus))
                        {
                            if (!dbclient.TitulusExists(KapcstartTitulus))
                            {
                                res = "Nem létező titulus!";
                            }
                        }
                        break;
                    case "MeghatTitulus":
                        // Same rule as Titulus, applied to the MeghatTitulus value.
                        if (!string.IsNullOrWhiteSpace(MeghatTitulus))
                        {
                            if (!dbclient.TitulusExists(MeghatTitulus))
                            {
                                res = "Nem létező titulus!";
                            }
                        }
                        break;
                    case "CegBankszam":
                        // Checks the value the getter returns, which is what the setter already
                        // normalised. Only a non-blank account number is passed to GiroEll.
                        if (!string.IsNullOrWhiteSpace(CegBankszam))
                        {
                            if (!SzamellClass.GiroEll(CegBankszam))
                            {
                                res = "Hibás bankszámlaszám!";
                            }
                        }
                        break;
                    case "KapcstartEmail":
                        // A blank email passes. A filled one must satisfy strproc.IsEmailValid.
                        if (!string.IsNullOrWhiteSpace(KapcstartEmail))
                        {
                            if (!strproc.IsEmailValid(KapcstartEmail))
                            {
                                res = "Hibás email cím!";
                            }
                        }
                        break;

                    case "CegAdoszam":
                        // The three checks run in order and each overwrites res, so the last
                        // failing one wins. Example: empty tax number and empty CegAdojel with
                        // CegTermszem off first sets the "vagy" message, and the second check then
                        // replaces it with the natural-person message.
                        if (string.IsNullOrWhiteSpace(CegAdoszam) && string.IsNullOrWhiteSpace(CegAdojel))
                        {
                            res = "A cég adószámát vagy az adóazonosító jelét kötelező kitölteni!";
                        }
                        // This check uses IsNullOrEmpty, unlike its neighbours. A tax number of
                        // only spaces with CegTermszem off skips it. The blank then also skips the
                        // format check, so only the first check can report.
                        if (string.IsNullOrEmpty(CegAdoszam) && !CegTermszem)
                        {
                            res = "Nem természetes személy esetén az adószám kitöltése kötelező!";
                        }
                        // A non-blank tax number must pass AdoszamEll. Its message replaces any
                        // earlier one.
                        if (!string.IsNullOrWhiteSpace(CegAdoszam))
                        {
                         if (!SzamellClass.AdoszamEll(CegAdoszam))
                            {
                                res = "Hibás adószám!";
                            }
                        }
                        break;

                    case "CegAdojel":
                        // The adojel is required only when the tax number is blank. With a tax
                        // number present, any adojel value, even empty, passes.
                        if (string.IsNullOrWhiteSpace(CegAdoszam))
                        {
                            if (string.IsNullOrWhiteSpace(CegAdojel))
                            {
                                res = "A cég adószámát vagy az adóazonosító jelét kötelező kitölteni!";
                            }
                            
                        }
                        break;
                    case "Cegnev":
                        // Whitespace-only names count as missing, so a name of spaces is reported
                        // too.
                        if (string.IsNullOrWhiteSpace(Cegnev))
                        {
                            res = "A cég nevét kötelező kitölteni!";
                        }

                        break;


                    case "CegStatisztikaiJel":
                        if (!string.IsNullOrWhiteSpace(CegStatisztikaiJel))
                        {

                            // The length test runs first and short-circuits, so Substring never
                            // sees fewer than 8 characters. Only the first 8 characters are passed
                            // to KSHEll. For a 17-character value, characters 9 to 17 are not
                            // checked.
                            if (CegStatisztikaiJel.Length < 8 || !SzamellClass.KSHEll(CegStatisztikaiJel.Substring(0, 8)))
                            {
                                res = "Hibás statisztikai jel!";
                            }
                        }
                        break;

                    case "JogelodAdoszam":
                        if (!string.IsNullOrWhiteSpace(JogelodAdoszam))
                        {
                            // A blank predecessor tax number is allowed. A filled one goes through
                            // the same AdoszamEll check as CegAdoszam.
                            if (!SzamellClass.AdoszamEll(JogelodAdoszam))
                            {
                                res = "Hibás a jogelőd adószáma!";
                            }
                        }
                        break;

                    case "CsoportosUtalasXMLAlkmod":
                        // A blank alkmod passes. A filled one must be known to
                        // dbclient.AlkmodExists.
                        if (!string.IsNullOrWhiteSpace(CsoportosUtalasXMLAlkmod))
                        {
                            if (!dbclient.AlkmodExists(CsoportosUtalasXMLAlkmod))
                            {
                                res = "Nem létező alkalmazás mód";
                            }
                        }

                        break;




                }
            }
                
            

            // Property names with no case in the switch fall through and return null, so they
            // never show an error.
            return res;
        }


        /// <summary>
        /// Error
        /// </summary>
        public string Error
        {
            // Always null, so no object-level error is reported. Errors come only per property
            // through the indexer.
            get { return null; }
        }

        #endregion

        #region Cég alt paraméterek
        /// <summary>
        /// Pótlék sorok száma
        /// </summary>
        public short PotlekSorokSzama
        {

            get { return m_cegaltpar.PotlekSorokSzama; }
            set
            {
                if (m_cegaltpar.PotlekSorokSzama != value)
                {
                    // Writes the pótlék row count into the live parameter object and notifies
                    // under the name given in this line.
                    m_cegaltpar.PotlekSorokSzama = value; FirePropertyChanged("PotlekSorkSzama");

                }

            }
        }
        /// <summary>
        /// Terv tenyhez ugyanazok a beálítások ?
        /// </summary>
        public bool TervTenyUgyanaz
        {

            get { return m_cegaltpar.TervTenyUgyanaz == 1; }
            set
            {
                // Writes only when the stored short does not already match the bool. Example:
                // stored 1 and value true means no change. A stored 2 with value false matches
                // neither case, so 0 is written and the notification fires.
                if (!((m_cegaltpar.TervTenyUgyanaz == 1 && value) || ((m_cegaltpar.TervTenyUgyanaz == 0) && !value)))
                {
                    m_cegaltpar.TervTenyUgyanaz = value ? (short)1 : (short)0; FirePropertyChanged("TervTenyUgyanaz");

                }

            }
        }

        /// <summary>
        /// Automatikus levél küldés mod
        /// </summary>
        public short AutomatikusKuldes
        {

            get { return m_cegaltpar.AutomatikusKuldes; }
            set
            {
                if (m_cegaltpar.AutomatikusKuldes != value)
                {
                    // A short code stored in CegAltParameter. It is copied into the BeginEdit
                    // snapshot and restored by CancelEdit.
                    m_cegaltpar.AutomatikusKuldes = value; FirePropertyChanged("AutomatikusKuldes");

                }

            }
        }
        /// <summary>
        /// levélcímzett ID-k
        /// </summary>
        public List<int> CimzettIdk
        {
            get { return m_cegaltpar.CimzettIdk; }
            set
            {
                // This compares list references, not contents. A new list with the same IDs still
                // counts as a change and notifies. Adding to the existing list raises nothing
                // here.
                if (m_cegaltpar.CimzettIdk != value)
                {
                    m_cegaltpar.CimzettIdk = value; FirePropertyChanged("CimzettIdk");
                }

            }
        }

        /// <summary>
        /// SablonId
        /// </summary>
        public int SablonId
        {
            get { return m_cegaltpar.SablonId; }
            set
            {
                // A numeric comparison on an int, so setting the same ID raises nothing.
                if (m_cegaltpar.SablonId != value)
                {
                    m_cegaltpar.SablonId = value; FirePropertyChanged("SablonId");

                }

            }



        }

        /// <summary>
        /// Idoadat konyvtar
        /// </summary>
        public string IdoadatKonyvtar
        {
            get { return m_cegaltpar.IdoadatKonyvtar; }
            set
            {

                // A string comparison. The directory text is stored as given, with no check that
                // it exists.
                if (m_cegaltpar.IdoadatKonyvtar != value)
                {
                    m_cegaltpar.IdoadatKonyvtar = value; FirePropertyChanged("IdoadatKonyvtar");

                }

            }
        }

        /// <summary>
        /// Egyéb sorok
        /// </summary>
        public ObservableCollection<string> Egyebsorok
        {
            get { return m_cegaltpar.Egyebsorok; }
            set
            {
                // Reference comparison, as with CimzettIdk. Item changes inside the collection are
                // signalled only by the ObservableCollection itself, not by this property.
                if (m_cegaltpar.Egyebsorok != value)
                {
                    m_cegaltpar.Egyebsorok = value; FirePropertyChanged("Egyebsorok");

                }


            }

        }

        /// <summary>
        /// Pótlék jogcímek
        /// </summary>
        public List<string> PotlekJogcimek
        {
            get { return m_cegaltpar.PotlekJogcimek; }
            set
            {
                // Reference comparison. Because the snapshot shares this list, replacing it is the
                // only change CancelEdit can undo.
                if (m_cegaltpar.PotlekJogcimek != value)
                {
                    m_cegaltpar.PotlekJogcimek = value; FirePropertyChanged("PotlekJogcimek");

                }


            }
        }

        #endregion

        #region KOdtábla kezelés



        /// <summary>
        /// Időadat output típusok
        /// </summary>
        public static ObservableCollection<KodTablaClass> IdoadatOutputok
        {
            get
            {
                // Passes through the program-wide collection, shared by every instance like the
                // other prgvar-backed lists.
                return prgvar.IdoadatOutputok;
            }
        }
        #endregion
    }
}
