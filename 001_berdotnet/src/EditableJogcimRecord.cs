/*
 * Wraps a single Jogcim record so that data binding can edit it, undo the edits and validate them.
 * Each public property reads or writes one record field (or the parsed JogcimParameter) and raises
 * change notifications for itself and for any property that depends on it. Some setters also reset
 * related fields so that combinations stay consistent. BeginEdit snapshots the record, CancelEdit
 * copies the snapshot back and refreshes every bound property, and EndEdit discards the snapshot.
 * IDataErrorInfo validation returns messages only while InEditMode is true, and it checks against
 * the database client and the expression evaluator given to the constructor.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Szerkeszthető jogcím rekord.
    /// </summary>
    public class EditableJogcimRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// Szerkesztési módban van-e az űrlap.
        /// </summary>
        private bool m_InEditMode = false;

        /// <summary>
        /// Jogcím rekord.
        /// </summary>
        private Jogcim m_Record;

        /// <summary>
        /// Jogcím rekord.
        /// </summary>
        private Jogcim m_Cache;
        
        /// <summary>
        /// Új-e a jogcím.
        /// </summary>
        private bool m_UjJogcim;

        /// <summary>
        /// Jogtípus megjelenítési rekord.
        /// </summary>
        private EditableJogtipRecord m_Megjelenites;
        
        /// <summary>
        /// A jogcímhez fűzött kifejezéskieértékelő objektum.
        /// </summary>
        private KifejezesKiertekeloLib.KifejezesKiertekelo m_KifKiert = null;

        /// <summary>
        /// A jogcímhez rendelt alkalmazási mód.
        /// </summary>
        private string m_AlkmodhozRendelt = string.Empty;

        /// <summary>
        /// Jogcím megnevezés.
        /// </summary>
        private string m_JogMegnevInfo = string.Empty;

        /// <summary>
        /// A jogcím paraméterei.
        /// </summary>
        private JogcimParameter m_JogcimPar;

        /// <summary>
        /// Jogcím megnevezés cache.
        /// </summary>
        private string m_JogMegnevInfoCache = string.Empty;

        /// <summary>
        /// A cache.
        /// </summary>
        private JogcimParameter m_JogcimPar_Cache;
        
        /// <summary>
        /// Az adatbázissal kommunikáló objektum.
        /// </summary>
        private berdataprovider dbclient = null;


        /// <summary>
        /// Konstruktor.
        /// </summary>
        public EditableJogcimRecord(berdataprovider DBClient, KifejezesKiertekeloLib.KifejezesKiertekelo kifkiert)
        {
            // adatbázissal kommunikáló objektum mentése
            dbclient = DBClient;


            // inicializálás, előkészítés           
            m_Record = new Jogcim();
            // Builds a blank record for the current period, taken from prgvar.Aktidoszak_id.
            // jogszamrog starts at 0, so BeviendoAdat and LathatosagModosithato start true.
            // m_JogMegnevInfo copies the empty name, so NevElteres starts false. The display
            // record is created empty because there is no jogtip_kod to look up.
            m_Record.ev = prgvar.Aktidoszak_id;
            m_Record.jogcimkod = string.Empty;
            m_Record.jogmegnev = string.Empty;
            m_Record.jogszamrog = 0;
            m_Megjelenites = new EditableJogtipRecord(dbclient);
            m_KifKiert = kifkiert;
            m_NemRendszeresJovedelem = false;
            m_Record.nemrendsz_oep = (short)0;
            m_JogMegnevInfo = m_Record.jogmegnev;
            m_JogcimPar = new JogcimParameter();
        }       


        /// <summary>
        /// Konstruktor.
        /// </summary>
        public EditableJogcimRecord(berdataprovider DBClient)
        {
            // adatbázissal kommunikáló objektum mentése
            dbclient = DBClient;


            // inicializálás, előkészítés           
            m_Record = new Jogcim();
            // Same blank setup as the constructor that takes an evaluator, except that m_KifKiert
            // stays null. Formula validation through LathatoKeplet uses m_KifKiert, so instances
            // built this way have no evaluator for that check.
            m_Record.ev = prgvar.Aktidoszak_id;
            m_Record.jogcimkod = string.Empty;
            m_Record.jogmegnev = string.Empty;
            m_Record.jogszamrog = 0;
            m_Megjelenites = new EditableJogtipRecord(dbclient);
            m_NemRendszeresJovedelem = false;
            m_Record.nemrendsz_oep = (short)0;
            m_JogMegnevInfo = m_Record.jogmegnev;
            m_JogcimPar = new JogcimParameter();
        }


        /// <summary>
        /// Konstruktor.
        /// </summary>
        public EditableJogcimRecord(berdataprovider DBClient, Jogcim jogc, KifejezesKiertekeloLib.KifejezesKiertekelo kifkiert)
        {
            // adatbázissal kommunikáló objektum mentése
            dbclient = DBClient;


            // rekord mentése
            m_Record = jogc;


            // megjelítés kiolvasása
            MegjelKiolvas();


            // egyéb mentések
            m_KifKiert = kifkiert;
            // The record passed in is kept by reference, not copied, so every setter below changes
            // the caller's Jogcim object directly. A null nemrendsz_oep is normalised to 0 in the
            // record itself. The non-regular income flag is true for any non-zero code, and
            // jogcimpar is parsed from XML through the database client.
            if (m_Record.nemrendsz_oep == null) m_Record.nemrendsz_oep = (short)0;
            m_NemRendszeresJovedelem = Convert.ToInt16(m_Record.nemrendsz_oep) != 0;
            m_JogMegnevInfo = m_Record.jogmegnev;
            m_JogcimPar = dbclient.JogcimparXmlbol(jogc.jogcimpar);
        }


        /// <summary>
        /// Konstruktor.
        /// </summary>
        public EditableJogcimRecord(berdataprovider DBClient, Jogcim jogc)
        {
            // adatbázissal kommunikáló objektum mentése
            dbclient = DBClient;


            // rekord mentése
            m_Record = jogc;


            // megjelítés kiolvasása
            MegjelKiolvas();


            // egyéb mentések
            m_KifKiert = null;
            // The non-regular income flag is derived from the record's OEP code; a null code gives
            // false.
            m_NemRendszeresJovedelem = Convert.ToInt16(m_Record.nemrendsz_oep) != 0;
            // m_JogMegnevInfo takes the name as loaded, which makes it the baseline that
            // NevElteres compares the live name against. Unlike the constructor above, this one
            // leaves a null nemrendsz_oep as null in the record.
            m_JogMegnevInfo = m_Record.jogmegnev;
            m_JogcimPar = dbclient.JogcimparXmlbol(jogc.jogcimpar);
        }


        /// <summary>
        /// A jogtípushoz tartozó jogtípus leírás olvasása.
        /// </summary>
        private void MegjelKiolvas ()
        {
            // Rebuilds m_Megjelenites from jogtip_kod and must run after both dbclient and
            // m_Record are set. There are three outcomes: a null or 0 code, or a code for which
            // GetJogtip returns null, all give an empty display record; any other code wraps the
            // Jogtip that was found. Each call replaces the object, so a reference taken earlier
            // from Megjelenites goes stale.
            if (m_Record.jogtip_kod != null && m_Record.jogtip_kod != 0)
            {
                Jogtip jtip = dbclient.GetJogtip(Convert.ToInt32(m_Record.jogtip_kod));
                if (jtip != null)
                {
                    m_Megjelenites = new EditableJogtipRecord(dbclient, jtip);
                }
                else
                {
                    m_Megjelenites = new EditableJogtipRecord(dbclient);
                }
            }
            else
            {
                m_Megjelenites = new EditableJogtipRecord(dbclient);
            }
        }


        /// <summary>
        /// Szerkesztési módban van-e az űrlap.
        /// </summary>
        public bool InEditMode
        {
            // Validation in IsValid(string) is active only while this flag is true. BeginEdit does
            // not set the flag; the caller sets it through this property, and CancelEdit and
            // EndEdit clear it.
            get { return m_InEditMode; }

            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }


        /// <summary>
        /// A jogcímhez rendelt alkalmazási mód.
        /// </summary>
        public string AlkmodhozRendelt
        {
            // This value is kept only on this object and is not written to the record, so
            // BeginEdit, CancelEdit and EndEdit leave it untouched.
            get { return m_AlkmodhozRendelt; }

            set
            {
                m_AlkmodhozRendelt = value;
                FirePropertyChanged("AlkmodhozRendelt");
            }
        }


        /// <summary>
        /// A jogcím rekord.
        /// </summary>
        public Jogcim Record
        {
            get { return m_Record; }
        }


        /// <summary>
        /// Returns the current parameter object. CancelEdit swaps in the copy made by BeginEdit, so
        /// a reference kept from before a cancel no longer points at the live parameters.
        /// </summary>
        public JogcimParameter JogcimPar
        {
            get { return m_JogcimPar; }
        }

        /// <summary>
        /// Reads and writes straight through to m_JogcimPar, not to the record, and raises a
        /// notification only when the value changes. BeginEdit snapshots it and CancelEdit restores
        /// it.
        /// </summary>
        public Int16 LehetDeviza
        {
            get { return m_JogcimPar.LehetDeviza; }
            set
            {
                if (m_JogcimPar.LehetDeviza == value)
                    return;
                m_JogcimPar.LehetDeviza = value;
                FirePropertyChanged("LehetDeviza");
            }
        }


        /// <summary>
        /// Számolt, rögzített-e listájának property-je.
        /// </summary>
        static public ObservableCollection<KodTablaClass> SzamoltRogzitendoTipusok
        {
            // Shared program-wide list served from prgvar, so every instance returns the same
            // collection.
            get { return prgvar.SzamoltRogzitendoTipusok; }
        }


        /// <summary>
        /// Bekérő ablak típus lista.
        /// </summary>
        static private ObservableCollection<KodTablaClass> m_BekeroAblakTipus = new ObservableCollection<KodTablaClass>
        {
            new KodTablaClass { Kod = 0, Nev = "Nincs megjelenítendő ablak" },
            new KodTablaClass { Kod = 1, Nev = "Kieső idő ablak" },
            new KodTablaClass { Kod = 2, Nev = "Szabadság ablak" },
            new KodTablaClass { Kod = 3, Nev = "Alkalmi munkavállaló ablak" },
            new KodTablaClass { Kod = 4, Nev = "Egyszerűsített foglalkoztatás ablak" }
        };


        /// <summary>
        /// Bekérő ablak típus lektes property-je.
        /// </summary>
        static public ObservableCollection<KodTablaClass> BekeroAblakTipusok
        {
            // The static code lists below belong to the class and not to an instance. Each is one
            // ObservableCollection that every instance and every binding sees, so changing one
            // changes it everywhere.
            get { return m_BekeroAblakTipus; }
        }


        /// <summary>
        /// A számfejtőfül típusok listája.
        /// </summary>
        static private ObservableCollection<KodTablaClass> m_SzamfejtfulTipus = new ObservableCollection<KodTablaClass>
        {
            new KodTablaClass { Kod = 0, Nev = "Nem jelenik meg egyetlen fülön sem" },
            new KodTablaClass { Kod = 1, Nev = "Törzsadatokból átvett adatok" },
            new KodTablaClass { Kod = 2, Nev = "Bekért adatok" },
            new KodTablaClass { Kod = 3, Nev = "Szabadság adatok" },
            new KodTablaClass { Kod = 4, Nev = "Napok, órák" },
            new KodTablaClass { Kod = 5, Nev = "Betegség, egyéb távollét napok" },
            new KodTablaClass { Kod = 6, Nev = "Tanulók" },
            new KodTablaClass { Kod = 7, Nev = "Bérek, tagi jövedelem, nem rendszeres jövedelem" },
            new KodTablaClass { Kod = 8, Nev = "Tiszteletdíj" },
            new KodTablaClass { Kod = 9, Nev = "Megbízási díjak" },
            new KodTablaClass { Kod = 10, Nev = "Osztalék, vállalkozásból kivont jövedelem" },
            new KodTablaClass { Kod = 11, Nev = "Levonások" },
            new KodTablaClass { Kod = 12, Nev = "Pótlékok" },
            new KodTablaClass { Kod = 13, Nev = "Adóköteles és adómentes kifizetés" },
            new KodTablaClass { Kod = 14, Nev = "Tb ellátás" },
            new KodTablaClass { Kod = 15, Nev = "Bérleti díjak" },
            new KodTablaClass { Kod = 16, Nev = "Telefon, repi, gépkocsi" },
            new KodTablaClass { Kod = 17, Nev = "Béren kívüli, béren kív. nem minősölő és adómentes juttatások" },
            new KodTablaClass { Kod = 18, Nev = "Egyszerűsített foglalkoztatás" },
            new KodTablaClass { Kod = 19, Nev = "Nyugdíjjárulék, ekho, tb.járulék" },
            new KodTablaClass { Kod = 20, Nev = "Szja" },
            new KodTablaClass { Kod = 21, Nev = "Szocho, kata, kiva, szakképzési hj., ekho" },
            new KodTablaClass { Kod = 22, Nev = "Bérek, jövedelmek összesítése" },
            new KodTablaClass { Kod = 23, Nev = "Levonások összesítése" },
            new KodTablaClass { Kod = 24, Nev = "Nettó" }
        };


        /// <summary>
        /// Számfejtő fül típusok listája.
        /// </summary>
        static public ObservableCollection<KodTablaClass> SzamfejtfulTipusok
        {
            // Kod values run from 0 through 24 in order and are the values offered for choosing
            // which computation tab a title shows on.
            get { return m_SzamfejtfulTipus; }
        }


        /// <summary>
        /// Távollét napoknál figyelembevétel típusok listája.
        /// </summary>
        static private ObservableCollection<KodTablaClass> m_TavolletiTipus = new ObservableCollection<KodTablaClass>
        {
            new KodTablaClass { Kod = 0, Nev = "Távolléti díj számolásban nem figyelembe vehető" },
            new KodTablaClass { Kod = 1, Nev = "Távolléti díj számolásában kötelezően figyelembe vett" },
            new KodTablaClass { Kod = 2, Nev = "Távolléti díj számolásában nem  kötelezően figyelembe vett" },
            new KodTablaClass { Kod = 3, Nev = "Távolléti díj számolás törvény által meghatározott" }
        };


        /// <summary>
        /// Távollét napoknál figyelembevétel típusok listája.
        /// </summary>
        static public ObservableCollection<KodTablaClass> TavolletiTipusok
        {
            // Kod values 0 through 3 are the choices offered for the Tavolleti field.
            get { return m_TavolletiTipus; }
        }


        /// <summary>
        /// Jogcím megjelenítés típus lista.
        /// </summary>
        static private ObservableCollection<KodTablaClass> m_JognyomtTipus = new ObservableCollection<KodTablaClass>
        {
            new KodTablaClass { Kod = 0, Nev = "Nem jelenik meg a nyomtatón" },
            new KodTablaClass { Kod = 1, Nev = "Megjelenik a nyomtatón" },
            new KodTablaClass { Kod = 2, Nev = "Opcionálisan jelenik meg a nyomtatón" }
        };


        /// <summary>
        /// Jogcím megjelenítés típusok listája.
        /// </summary>
        static public ObservableCollection<KodTablaClass> JognyomtTipusok
        {
            // Kod values 0 through 2 are the printing choices: not printed, printed, or printed
            // optionally.
            get { return m_JognyomtTipus; }
        }


        /// <summary>
        /// Kerekítés típus lista.
        /// </summary>
        static private ObservableCollection<KodTablaClass> m_Kerekites= new ObservableCollection<KodTablaClass>
        {
            new KodTablaClass { Kod = 0, Nev = "Egészre" },
            new KodTablaClass { Kod = 1, Nev = "1 tizedes jegyre" },
            new KodTablaClass { Kod = 2, Nev = "2 tizedes jegyre" }
        };
        /// <summary>
        /// Kerekítés típusok listája.
        /// </summary>
        static public ObservableCollection<KodTablaClass> KerekitesTipusok
        {
            // Kod gives the number of decimal places: 0 rounds to whole numbers, and 1 and 2 round
            // to one and two decimals.
            get { return m_Kerekites; }
        }


        /// <summary>
        /// Nem rendszeres jövedelem OEP kódok listája.
        /// </summary>
        static public ObservableCollection<KodTablaClass> NemRendszeresOepKodok
        {
            // Served from prgvar like SzamoltRogzitendoTipusok, so all instances share the same
            // list.
            get { return prgvar.NemRendszeresOepKodok; }
        }


        /// <summary>
        /// Új-e a jogcím.
        /// </summary>
        public bool UjJogcim
        {
            // When true, validation of JogcimKod also asks the database whether the code already
            // exists for the year in Ev.
            get { return m_UjJogcim; }
            set
            {
                if (m_UjJogcim == value) return;

                m_UjJogcim = value;
                FirePropertyChanged("UjJogcim");
            }
        }


        /// <summary>
        /// A jogcímhez tartozó jogtípus leírás rekord.
        /// </summary>
        public EditableJogtipRecord Megjelenites
        {
            // Read-only. It changes only through MegjelKiolvas, which runs when JogtipKod is set
            // or an edit is cancelled.
            get { return m_Megjelenites; }
        }


        /// <summary>
        /// Jogviszonyira vonatkozó év.
        /// </summary>
        public short Ev
        {
            // The year is part of the duplicate-code lookup in IsValid(string), so changing it can
            // change whether an existing code is reported for a new title.
            get { return m_Record.ev; }

            set
            {
                if (m_Record.ev == value) return;

                m_Record.ev = value;
                FirePropertyChanged("Ev");
            }
        }


        /// <summary>
        /// A jogcímhez tartozó kifejezéskiértékelő osztály.
        /// </summary>
        public KifejezesKiertekeloLib.KifejezesKiertekelo Kifkiert
        {
            get { return m_KifKiert; }
        }


        /// <summary>
        /// Jogcím rövid kód.
        /// </summary>
        public string JogcimKod
        {
            // The value is checked as required and, for a new title, as unique within the year.
            get { return m_Record.jogcimkod; }

            set
            {
                if (m_Record.jogcimkod == value) return;

                m_Record.jogcimkod = value;
                FirePropertyChanged("JogcimKod");
            }
        }


        /// <summary>
        /// Jogcím megnevezés.
        /// </summary>
        public string JogMegnev
        {
            // Also notifies NevElteres, because that flag compares this name with m_JogMegnevInfo.
            get { return m_Record.jogmegnev; }

            set
            {
                if (m_Record.jogmegnev == value) return;

                m_Record.jogmegnev = value;
                FirePropertyChanged("JogMegnev");
                FirePropertyChanged("NevElteres");
            }
        }


        /// <summary>
        /// Jogcím megnevezés információ a szerkesztéskor.
        /// </summary>
        public string JogMegnevInfo
        {
            // Acts as the baseline name for NevElteres. It is set from the record at construction,
            // and CancelEdit restores it.
            get { return m_JogMegnevInfo; }

            set
            {
                if (m_JogMegnevInfo == value) return;

                m_JogMegnevInfo = value;
                FirePropertyChanged("JogMegnevInfo");
                FirePropertyChanged("NevElteres");
            }
        }


        /// <summary>
        /// Javításon van a jogcímnevén.
        /// </summary>
        public bool NevElteres
        {
            // True when the live name differs from the baseline. Example: loaded with name
            // "Alapbér", so both values match and this is false; after JogMegnev becomes
            // "Alapbér2", it returns true until one of the two values is set equal to the other
            // again.
            get { return m_Record.jogmegnev != m_JogMegnevInfo; }
        }


        /// <summary>
        /// Számfejted-e a jogcímet vagy sem.
        /// </summary>
        public short? JogHasznalt
        {
            // Setting the same value does nothing and raises no notification, as in the other
            // setters.
            get { return m_Record.jog_haszn; }

            set
            {
                if ((int?)m_Record.jog_haszn == value) return;

                m_Record.jog_haszn = value;
                FirePropertyChanged("JogHasznalt");
            }
        }


        /// <summary>
        /// Jogcím sorrendje.
        /// </summary>
        public decimal JogSorrend
        {
            get { return m_Record.jogsorrend; }

            set
            {
                if (m_Record.jogsorrend == value) return;

                m_Record.jogsorrend = value;
                FirePropertyChanged("JogSorrend");
            }
        }


        /// <summary>
        /// Beviendő adat.
        /// </summary>
        public bool BeviendoAdat
        {
            // Depends only on jogszamrog; JogSzamrog raises its notification whenever that field
            // changes.
            get { return m_Record.jogszamrog == 0; }
        }


        /// <summary>
        /// Jogcím láthatóságát módosítani lehet-e.
        /// </summary>
        public bool LathatosagModosithato
        {
            // True only for jogszamrog 0 or 3. This matches the JogSzamrog setter, which keeps
            // MegjelFelhaszn for those two values and zeroes it for every other value.
            get { return m_Record.jogszamrog == 0 || m_Record.jogszamrog == 3; }
        }


        /// <summary>
        /// A jogcim szamolt rogzitett informacio.
        /// </summary>
        public short JogSzamrog
        {
            // Setting a new value cascades through other setters, each of which raises its own
            // notification. Any non-zero value sets JogElokesz to 0, and any value other than 0 or
            // 3 also sets MegjelFelhaszn to 0. Example: 3 zeroes only JogElokesz, 2 zeroes both,
            // and 0 leaves both alone.
            get { return m_Record.jogszamrog; }

            set
            {
                if (m_Record.jogszamrog == value) 
                    return;

                m_Record.jogszamrog = value;
                if (m_Record.jogszamrog != 0)
                {
                    // Goes through the property so that its binding is notified too.
                    JogElokesz = 0;
                }

                if (m_Record.jogszamrog != 0 && m_Record.jogszamrog != 3)
                {
                    // Goes through the property; setting it to 0 does not clear LathatoKeplet,
                    // because only the value 1 does that.
                    MegjelFelhaszn = 0;
                }

                // The two dependent flags are notified because their getters read jogszamrog.
                FirePropertyChanged("JogSzamrog");
                FirePropertyChanged("BeviendoAdat");
                FirePropertyChanged("LathatosagModosithato");
            }
        }


        /// <summary>
        /// Jogcím megjegyzés (formatum).
        /// </summary>
        public short? JogMegjegyz
        {
            get { return m_Record.jogmegjegyz; }

            set 
            {
                if (m_Record.jogmegjegyz == value) return;

                m_Record.jogmegjegyz = value;
                FirePropertyChanged("JogMegjegyz");
            }
        }


        /// <summary>
        /// Jogcím nyomtatási kódja.
        /// </summary>
        public short? JogNyomt
        {
            get { return m_Record.jognyomt; }

            set
            {
                if (m_Record.jognyomt == value) return;

                m_Record.jognyomt = value;
                FirePropertyChanged("JogNyomt");
            }
        }


        /// <summary>
        /// Jogcím ÖSSZ2 kódja.
        /// </summary>
        public short? JogOszlop
        {
            get { return m_Record.jogoszlop; }

            set
            {
                if (m_Record.jogoszlop == value) return;

                m_Record.jogoszlop = value;
                FirePropertyChanged("JogOszlop");
            }
        }


        /// <summary>
        /// Jogcím összesítendő.
        /// </summary>
        public short? JogOsszesitendo
        {
            get { return m_Record.jogosszesitendo; }
            
            set 
            {
                if (m_Record.jogosszesitendo == value) return;

                m_Record.jogosszesitendo = value;
                FirePropertyChanged("JogOsszesitendo");
            }
        }


        /// <summary>
        /// Jogcím bekérő ablak típusa.
        /// </summary>
        public short? JogcimBekero
        {
            get { return m_Record.jogcim_bekero; }
            
            set
            {
                if (m_Record.jogcim_bekero == value) return;

                m_Record.jogcim_bekero = value;
                FirePropertyChanged("JogcimBekero");
            }
        }


        /// <summary>
        /// Jogcím tizedes.
        /// </summary>
        public short JogcimTizedes
        {
            get { return m_Record.jogcim_tizedes; }

            set
            {
                if (m_Record.jogcim_tizedes == value) return;

                m_Record.jogcim_tizedes = value;
                FirePropertyChanged("JogcimTizedes");
            }
        }


        /// <summary>
        /// Jogcim logikai tipusbol fakado jogcim-e.
        /// </summary>
        public bool IgenNemModosithato
        {
            // True only when jogcim_logikai is exactly 1, and JogcimLogikai notifies it on every
            // change.
            get { return m_Record.jogcim_logikai == 1; }
        }


        /// <summary>
        /// Jogcím logikai.
        /// </summary>
        public short JogcimLogikai
        {
            // Switching to 1 fills in defaults (LogikaiNem 0, LogikaiIgen 1) only when both values
            // are null, so values already present are kept. Switching to any other value clears
            // both to null. The nested setters notify themselves, and the notifications after them
            // cover the case where those setters exit early.
            get { return m_Record.jogcim_logikai; }

            set
            {
                if (m_Record.jogcim_logikai == value) return;

                m_Record.jogcim_logikai = value;
                if (m_Record.jogcim_logikai == 1)
                {
                    // The defaults are set Nem before Igen and differ from each other, so they
                    // satisfy the rule in IsValid(string) that the two values must not match.
                    if (LogikaiIgen == null && LogikaiNem == null)
                    {
                        LogikaiNem = (short)0;
                        LogikaiIgen = (short)1;
                    }
                }
                else
                {
                    LogikaiIgen = null;
                    LogikaiNem = null;
                }

                FirePropertyChanged("JogcimLogikai");
                FirePropertyChanged("LogikaiIgen");
                FirePropertyChanged("LogikaiNem");
                FirePropertyChanged("IgenNemModosithato");
            }
        }


        /// <summary>
        /// Jogcím logikai igen sorszám.
        /// </summary>
        public short? LogikaiIgen
        {
            // Notifies LogikaiNem as well, because the rule that the two values must differ
            // involves both, and a bound view re-queries the error for each.
            get { return m_Record.logikai_igen; }

            set
            {
                if (m_Record.logikai_igen == value) return;

                m_Record.logikai_igen = value;
                FirePropertyChanged("LogikaiIgen");
                FirePropertyChanged("LogikaiNem");
            }
        }


        /// <summary>
        /// Jogcím logikai nem sorszám.
        /// </summary>
        public short? LogikaiNem
        {
            // Notifies both, for the same paired-validation reason as LogikaiIgen.
            get { return m_Record.logikai_nem; }

            set
            {
                if (m_Record.logikai_nem == value) return;

                m_Record.logikai_nem = value;
                FirePropertyChanged("LogikaiIgen");
                FirePropertyChanged("LogikaiNem");
            }
        }


        /// <summary>
        /// Jogcím megjelenítése a számfejtőlapon.
        /// </summary>
        public short? MegjelFelhaszn
        {
            // Setting this to 1 also clears the visibility formula to an empty string through
            // LathatoKeplet, so that setter's notification fires too.
            get { return m_Record.megjel_felhaszn; }

            set
            {
                if ((int?)m_Record.megjel_felhaszn == value) return;

                m_Record.megjel_felhaszn = value;
                if (m_Record.megjel_felhaszn == 1)
                {
                    LathatoKeplet = "";
                }

                FirePropertyChanged("MegjelFelhaszn");
            }
        }


        /// <summary>
        /// Jogcím összes érték mutatása a kartonon.
        /// </summary>
        public short? BerkartononNemkellOssz
        {
            get { return m_Record.jogkartonnemossz; }

            set
            {
                // Compares through int? like the other nullable short setters; equal values,
                // including null against null, return early.
                if ((int?)m_Record.jogkartonnemossz == value) return;

                m_Record.jogkartonnemossz = value;
                FirePropertyChanged("BerkartononNemkellOssz");
            }
        }


        /// <summary>
        /// Jogcím számfejtésre-e vagy jelenléti ívre bekérni valamiért.
        /// </summary>
        public short? JogElokesz
        {
            // The JogSzamrog setter forces this to 0 whenever jogszamrog is non-zero.
            get { return m_Record.jogelokesz; }

            set 
            {
                if ((int?)m_Record.jogelokesz == value) return;

                m_Record.jogelokesz = value;
                FirePropertyChanged("JogElokesz");
            }
        }


        /// <summary>
        /// A jogcím melyik számfejtő fülön jelenjen meg.
        /// </summary>
        public short? Szamfejtful
        {
            get { return m_Record.szamfejtful; }

            set 
            {
                if ((int?)m_Record.szamfejtful == value) return;

                m_Record.szamfejtful = value;
                FirePropertyChanged("Szamfejtful");
            }
        }


        /// <summary>
        /// Jogcim figyelembe vetele távolléti napok számolásánál.
        /// </summary>
        public short? Tavolleti
        {
            get { return m_Record.tavolleti; }
            
            set
            {
                if (m_Record.tavolleti == value) return;

                m_Record.tavolleti = value;
                FirePropertyChanged("Tavolleti");
            }
        }


        /// <summary>
        /// A jogcím a jogtípushoz kapcsolt azonosítója.
        /// Azonosítja a megjelenítési tulajdonságait.
        /// </summary>
        public Int32? JogtipKod
        {
            // A null code reads as 0, which MegjelKiolvas also treats as having no type.
            get { return (m_Record.jogtip_kod == null) ? 0 : m_Record.jogtip_kod; }

            set 
            {
                // The comparison uses the raw field, so setting 0 when the stored value is null
                // still counts as a change.
                if (m_Record.jogtip_kod == value) return;

                m_Record.jogtip_kod = value;
                // The display record is reloaded before notifications go out, so bindings on
                // Megjelenites see the new type's data.
                MegjelKiolvas();
                FirePropertyChanged("JogtipKod");
                FirePropertyChanged("Megjelenites");
            }
        }


        /// <summary>
        /// A jogcím bevitelkor a láthatóságát meghatározó képletet.
        /// </summary>
        public string LathatoKeplet
        {
            // When non-blank, the validation step runs this formula through the expression
            // evaluator.
            get { return m_Record.lathato; }

            set 
            {
                if (m_Record.lathato == value) return;

                m_Record.lathato = value;
                FirePropertyChanged("LathatoKeplet");
            }
        }


        /// <summary>
        /// Nem rendszeres jövedelem van-e
        /// </summary>
        private bool m_NemRendszeresJovedelem;
        /// <summary>
        /// Turning this off resets the OEP code to 0. Turning it on leaves the code unchanged, and
        /// validation then reports an error while the code is still 0.
        /// </summary>
        public bool NemRendszeresJovedelem
        {
            get { return m_NemRendszeresJovedelem; }

            set
            {
                if (m_NemRendszeresJovedelem == value) return;

                m_NemRendszeresJovedelem = value;
                if (!value)
                    m_Record.nemrendsz_oep = (short)0;

                 // NemRendszeresOEP is notified as well, because the code may have just been
                 // reset.
                 FirePropertyChanged("NemRendszeresJovedelem");
                FirePropertyChanged("NemRendszeresOEP");
            }
        }

 
        /// <summary>
        /// Nem rendszeres jövedelem OEP kódja.
        /// </summary>
        public short? NemRendszeresOEP
        {
            // Setting the code does not change the m_NemRendszeresJovedelem flag. The flag's
            // notification is still raised because the paired validation rule covers both property
            // names.
            get { return m_Record.nemrendsz_oep; }
            set
            {
                if (m_Record.nemrendsz_oep == value) return;

                m_Record.nemrendsz_oep = value;
                FirePropertyChanged("NemRendszeresOEP");
                FirePropertyChanged("NemRendszeresJovedelem");
            }
        }


        /// <summary>
        /// Only jogmegnev's baseline (m_JogMegnevInfo) and LehetDeviza's parameter object are
        /// cached alongside the record copy. Calling this again before ending or cancelling
        /// replaces the earlier snapshot.
        /// </summary>
        public override void BeginEdit()
        {
            // Field-by-field snapshot of the record for undo. A field added to Jogcim but left out
            // here is not restored by CancelEdit. jogcimpar
            // is copied as stored, while the live option values sit in m_JogcimPar and are copied
            // separately below.
            m_Cache = new Jogcim(){
                ev = m_Record.ev,
                jogcimkod = m_Record.jogcimkod,
                jogmegnev = m_Record.jogmegnev,
                jogsorrend = m_Record.jogsorrend,
                jogszamrog = m_Record.jogszamrog,
                jogmegjegyz = m_Record.jogmegjegyz,
                jognyomt = m_Record.jognyomt,
                jogoszlop = m_Record.jogoszlop,
                jogosszesitendo = m_Record.jogosszesitendo,
                jog_haszn = m_Record.jog_haszn,
                jogstilus = m_Record.jogstilus,
                jogcim_bekero = m_Record.jogcim_bekero,
                jogelokesz = m_Record.jogelokesz,
                szamfejtful = m_Record.szamfejtful,
                tavolleti = m_Record.tavolleti,
                jogcimpar=m_Record.jogcimpar,
                jogtip_kod = m_Record.jogtip_kod,
                lathato = m_Record.lathato,
                megjel_felhaszn = m_Record.megjel_felhaszn,
                jogkartonnemossz = m_Record.jogkartonnemossz,
                nemrendsz_oep = m_Record.nemrendsz_oep,
                jogcim_tizedes=m_Record.jogcim_tizedes,
                jogcim_logikai=m_Record.jogcim_logikai,
                logikai_igen=m_Record.logikai_igen,
                logikai_nem=m_Record.logikai_nem
            };
            // The baseline name has to be cached as well, or CancelEdit would restore the record
            // name while NevElteres still compared against an edited baseline.
            m_JogMegnevInfoCache = m_JogMegnevInfo;
            // A new JogcimParameter holding only LehetDeviza is built here, so later edits to
            // m_JogcimPar do not reach the snapshot.
            m_JogcimPar_Cache = new JogcimParameter() { LehetDeviza=m_JogcimPar.LehetDeviza };
        }


        /// <summary>
        /// Restores the state captured by the last BeginEdit, then clears the snapshot, so a second
        /// cancel returns at the null check.
        /// </summary>
        public override void CancelEdit()
        {
            // Returns when there is no snapshot, which happens before any BeginEdit or after
            // EndEdit or an earlier cancel.
            if (m_Cache == null) return;
            m_JogMegnevInfo = m_JogMegnevInfoCache;
            m_JogMegnevInfoCache = null;

            // Undo copies the snapshot taken by BeginEdit back into the record, so anyone holding
            // the object returned by Record sees the restored values. Without a BeginEdit first
            // there is nothing to restore.
            m_Record.ev = m_Cache.ev;
            m_Record.jogcimkod = m_Cache.jogcimkod;
            m_Record.jogmegnev = m_Cache.jogmegnev;
            m_Record.jogsorrend = m_Cache.jogsorrend;
            m_Record.jogszamrog = m_Cache.jogszamrog;
            m_Record.jogmegjegyz = m_Cache.jogmegjegyz;
            m_Record.jognyomt = m_Cache.jognyomt;
            m_Record.jogoszlop = m_Cache.jogoszlop;
            m_Record.jogosszesitendo = m_Cache.jogosszesitendo;
            m_Record.jog_haszn = m_Cache.jog_haszn;
            m_Record.jogstilus = m_Cache.jogstilus;
            m_Record.jogcim_bekero = m_Cache.jogcim_bekero;
            m_Record.jogelokesz = m_Cache.jogelokesz;
            m_Record.szamfejtful = m_Cache.szamfejtful;
            m_Record.tavolleti = m_Cache.tavolleti;
            m_Record.jogcimpar = m_Cache.jogcimpar;
            m_Record.jogtip_kod = m_Cache.jogtip_kod;
            m_Record.lathato = m_Cache.lathato;
            m_Record.megjel_felhaszn = m_Cache.megjel_felhaszn;
            m_Record.jogkartonnemossz = m_Cache.jogkartonnemossz;
            m_Record.nemrendsz_oep = m_Cache.nemrendsz_oep;
            m_Record.jogcim_tizedes = m_Cache.jogcim_tizedes;
            m_Record.jogcim_logikai = m_Cache.jogcim_logikai;
            m_Record.logikai_igen = m_Cache.logikai_igen;
            m_Record.logikai_nem = m_Cache.logikai_nem;
            // Replaces the parameter object with the snapshot instance instead of copying values
            // into it.
            m_JogcimPar = m_JogcimPar_Cache;
            m_Cache = null;
            m_JogcimPar_Cache = null;
            m_InEditMode = false;
            // Reloaded because jogtip_kod may have been restored to a different type than the one
            // being shown.
            MegjelKiolvas();

            // Re-derived from the restored code, the same way the constructors derive it, because
            // the flag lives outside the record.
            m_NemRendszeresJovedelem = Convert.ToInt16(m_Record.nemrendsz_oep) != 0;

            // The whole view is refreshed because the record's values were restored, and no
            // individual setter ran to raise these notifications.
            FirePropertyChanged("Ev");
            FirePropertyChanged("JogcimKod");
            FirePropertyChanged("JogMegnev");
            FirePropertyChanged("JogMegnevInfo");
            FirePropertyChanged("NevElteres");
            FirePropertyChanged("JogHasznalt");
            FirePropertyChanged("JogSorrend");
            FirePropertyChanged("JogSzamrog");
            FirePropertyChanged("BeviendoAdat");
            FirePropertyChanged("LathatosagModosithato");
            FirePropertyChanged("JogMegjegyz");
            FirePropertyChanged("JogNyomt");
            FirePropertyChanged("JogOszlop");
            FirePropertyChanged("JogOsszesitendo");
            FirePropertyChanged("JogcimBekero");
            FirePropertyChanged("JogElokesz");
            FirePropertyChanged("Szamfejtful");
            FirePropertyChanged("Tavolleti");
            FirePropertyChanged("JogtipKod");
            FirePropertyChanged("Megjelenites");
            FirePropertyChanged("LathatoKeplet");
            FirePropertyChanged("MegjelFelhaszn");
            FirePropertyChanged("BerkartononNemkellOssz");
            FirePropertyChanged("NemRendszeresJovedelem");
            FirePropertyChanged("NemRendszeresOEP");
            FirePropertyChanged("JogcimTizedes");
            FirePropertyChanged("JogcimLogikai");
            FirePropertyChanged("LogikaiNem");
            FirePropertyChanged("LogikaiIgen");
            FirePropertyChanged("LehetDeviza");
        }


        /// <summary>
        /// Accepts the edits by dropping the snapshots. The record keeps its current values and
        /// nothing here writes to the database. After this, CancelEdit does nothing until the next
        /// BeginEdit.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
            m_JogcimPar_Cache = null;
            m_JogMegnevInfoCache = null;
            m_InEditMode = false;
        }


        #region IDataErrorInfo Members

        /// <summary>
        /// IDataErrorInfo per-property error. It returns null when the property is valid, when
        /// validation is inactive, or when the name has no rule.
        /// </summary>
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }


        /// <summary>
        /// Mező érvényességének ellenőrzése.
        /// </summary>
        /// <returns>A cellában lévő adat érvényesíthetősége.</returns>
        public bool IsValid()
        {
            // Requires all five listed names to report no error; && stops at the first failure.
            // The LogikaiIgen/LogikaiNem rule is not part of this combined check. While InEditMode
            // is false, every check returns null, so this is true.
            return (string.IsNullOrEmpty(IsValid("JogcimKod"))
                 && string.IsNullOrEmpty(IsValid("JogMegnev"))
                 && string.IsNullOrEmpty(IsValid("LathatoKeplet"))
                 && string.IsNullOrEmpty(IsValid("NemRendszeresOEP"))
                 && string.IsNullOrEmpty(IsValid("NemRendszeresJovedelem")));
        }


        /// <summary>
        /// Returns an error message or null. Outside edit mode every name yields null. The
        /// JogcimKod and LathatoKeplet cases can call the database or the evaluator each time a
        /// binding asks for the error.
        /// </summary>
        private string IsValid(string propertyName)
        {
            string ret = null;
            // Gates every rule, so errors appear only while the InEditMode property is true.
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "JogcimKod":
                        if (string.IsNullOrWhiteSpace(JogcimKod))
                        {
                            ret = "A jogcím kód kitöltése kötelező!";
                        }
                        else if (UjJogcim)
                        {
                            // The uniqueness query runs only for new titles, so an existing title
                            // may keep its own code without matching itself. Ev is widened to int
                            // for the lookup.
                            if (dbclient.JogcimKodExists((int)Ev, JogcimKod))
                            {
                                ret = "Már létező jogcím kód!";
                            }
                        }
                        break;

                    case "JogMegnev":
                        if (string.IsNullOrWhiteSpace(JogMegnev))
                        {
                            ret = "A megnevezés kitöltése kötelező!";
                        }
                        break;

                    case "LathatoKeplet":     
                        if (!string.IsNullOrWhiteSpace(LathatoKeplet))
                        {
                            // Writes the formula into the evaluator passed to the constructor, so
                            // that shared object is left holding the last formula checked. A blank
                            // formula is not checked and counts as valid.
                            m_KifKiert.Kifejezes = LathatoKeplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                ret = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;

                    case "NemRendszeresOEP":
                    case "NemRendszeresJovedelem":
                        // Both names share one rule: when the flag is on, the code must be
                        // non-zero. Example: flag true with code 0 gives the message; flag false,
                        // or any non-zero code, gives null. A null code also passes, because null
                        // == 0 is false.
                        if (m_NemRendszeresJovedelem && m_Record.nemrendsz_oep == 0)
                        {
                            ret = "A nem rendszeres jövedelem OEP kódját kötelező kiválasztani!";
                        }
                        break;

                    case "LogikaiNem":
                    case "LogikaiIgen":
                        if (m_Record.jogcim_logikai == 1)
                        {
                            // Applies only when jogcim_logikai is 1, and only when both values are
                            // present. Example: Igen 1 and Nem 0 pass; Igen 2 and Nem 2 fail; Igen
                            // 1 with Nem null passes.
                            if ( LogikaiIgen != null && LogikaiNem != null && (int)LogikaiIgen == (int)LogikaiNem)
                            {
                                ret = "A logikai típusú jogcím igen és nem értéke nem egyezhet meg!";
                            }
                        }
                        break;
                }
            }

            return ret;
        }


        /// <summary>
        /// No object-level error is reported; errors come only through the per-property indexer.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        #endregion

    }
}
