/*
 * Wraps one Bakhmin record as an editable, validating view model, with two fixed code tables that
 * turn the hmin_min and hmin_jogcim codes into display names. Setters write record fields and fire
 * their own name plus any dependent name: HozzatNev after HozzatAzon, the Nev lookups after their
 * codes, and each date after the other, because the error for each date reads both. BeginEdit
 * snapshots eight record fields, CancelEdit restores them and fires every property, and EndEdit
 * drops the snapshot. Validation runs regardless of edit mode and also checks BakhminTudomas
 * against the akedvtol and akedvig bounds given to the constructor.
 */
using System;
using System.Collections.ObjectModel;

namespace berdotnet
{
    public class EditableBakhminRecord : ModelBase, System.ComponentModel.IEditableObject, System.ComponentModel.IDataErrorInfo
    {
        berdataprovider dbclient = null;
        private Bakhmin m_Record;
        // A változások tárolására szolgál
        private Bakhmin m_Cache;

        /// <summary>
        /// Static, so one collection is shared by every instance through EltartottMinosegek. It has
        /// an entry with Kod 0, so an hmin_min of 0 resolves to a name while a null hmin_min
        /// resolves to the empty string.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_EltartottMinosegek = new ObservableCollection<KodTablaClass>
        {
            new KodTablaClass{Kod=1,Nev= "Kedvezményezett eltartott"},
            new KodTablaClass{Kod=2,Nev= "Eltartott"},
            new KodTablaClass{Kod=3,Nev= "Felváltva gondozott gyermek"},
            new KodTablaClass{Kod=4,Nev= "Beteg, illetve súlyosan fogyatékos gyermek"},
            new KodTablaClass{Kod=5,Nev="Felváltva gondozott beteg, illetve súlyosan fogyatékos gyermek"},
            new KodTablaClass{Kod=0,Nev="Kedvezménybe nem számítható"}
        };

        /// <summary>
        /// Also static and shared. Only codes 4 to 7 are listed, so any other hmin_jogcim, or null,
        /// gives an empty JogosultsagJogcimNev.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_JogosultsagJogcimek = new ObservableCollection<KodTablaClass>
        {
            new KodTablaClass{Kod=4,Nev= "Gyermek után családi pótlékra jogosult, vagy ilyen jogosulttal közös háztartásban élõ házastárs, de családi pótlékra nem jogosult"},
            new KodTablaClass{Kod=5,Nev= "Családi pótlékra saját jogán jogosult, vagy ilyen jogosulttal közös háztartásban élõ hozzátartozó"},
            new KodTablaClass{Kod=6,Nev= "Rokkantsági járulékban részesül, vagy ilyen szemméllyel közös háztartásban élõ hozzátartozó"},
            new KodTablaClass{Kod=7,Nev= "Várandós, vagy várandós nõ közös háztartásban élõ házastársa"},
        };

        // Ha ez a rekord új akkor true
        private bool m_UjBakhmin;
        // Ha edit módban van a rekord akkor true
        private bool m_InEditMode = false;
        /// <summary>
        /// Creates a new record keyed by DolgKod and AkedvAzon; the other Bakhmin fields keep
        /// whatever Bakhmin initializes. akedvtol and akedvig are kept only for BakhminTudomas
        /// validation.
        /// </summary>
        public EditableBakhminRecord(berdataprovider DBClient, int DolgKod, int AkedvAzon,DateTime? akedvtol, DateTime? akedvig)
        {
            dbclient = DBClient;
            m_Record = new Bakhmin();
            m_Record.dolg_kod = DolgKod;
            m_Record.akedv_azon = AkedvAzon;
            m_InEditMode = false;
            m_UjBakhmin = true;
            m_adokedvtol = akedvtol;
            m_adokedvig = akedvig;
        }

        public EditableBakhminRecord(berdataprovider DBClient, Bakhmin bakhmin, DateTime? akedvtol, DateTime? akedvig)
        {
            dbclient = DBClient;
            m_Record = bakhmin;
            m_InEditMode = false;
            m_UjBakhmin = false;
            m_adokedvtol = akedvtol;
            m_adokedvig = akedvig;
        }

        /// <summary>
        /// There is no equality guard, so every assignment fires. Nothing else in this class reads
        /// or writes m_InEditMode, and validation ignores it.
        /// </summary>
        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public Bakhmin Record { get { return m_Record; } }
        public static ObservableCollection<KodTablaClass> EltartottMinosegek { get { return m_EltartottMinosegek; } }
        public static ObservableCollection<KodTablaClass> JogosultsagJogcimek { get { return m_JogosultsagJogcimek; } }
        public bool UjBakhmin
        {
            get { return m_UjBakhmin; }
            set
            {
                if (m_UjBakhmin == value) return;
                m_UjBakhmin = value;
                FirePropertyChanged("UjBakhmin");
            }
        }

        public Int32 HozzatAzon
        {
            get { return m_Record.hozzat_azon; }
            set
            {
                if (m_Record.hozzat_azon == value) return;
                m_Record.hozzat_azon = value;
                FirePropertyChanged("HozzatAzon");
                FirePropertyChanged("HozzatNev");
            }
        }

        /// <summary>
        /// Queries dbclient on every read except when hozzat_azon is 0, which returns the empty
        /// string without a call. The HozzatAzon setter and CancelEdit fire HozzatNev so it is read
        /// again.
        /// </summary>
        public string HozzatNev
        {
            get
            {
                if (m_Record.hozzat_azon == 0) return "";
                    return dbclient.HozzatNevForCskedv(m_Record.hozzat_azon);
            }
        }

        public DateTime? BakhminValt
        {
            get { return m_Record.hmin_valt; }
            set
            {
                if (m_Record.hmin_valt == value) return;
                m_Record.hmin_valt = value;
                // BakhminTudomas is fired too because its error depends on both dates; the
                // BakhminTudomas setter does the same for BakhminValt.
                FirePropertyChanged("BakhminValt");
                FirePropertyChanged("BakhminTudomas");
            }
        }

        public short? EltartottMinoseg
        {
            get { return m_Record.hmin_min; }
            set
            {
                if (m_Record.hmin_min == value) return;
                m_Record.hmin_min = value;
                FirePropertyChanged("EltartottMinoseg");
                FirePropertyChanged("EltartottMinosegNev");
            }
        }

        /// <summary>
        /// The first entry whose Kod equals hmin_min wins. A null hmin_min never equals a non-null
        /// Kod, so it gives the empty string. Example: hmin_min 3 returns the Nev of the entry with
        /// Kod 3.
        /// </summary>
        public string EltartottMinosegNev
        {
            get
            {
                string res = "";
                foreach (KodTablaClass kt in m_EltartottMinosegek)
                {
                    int? n = kt.Kod;
                    if (n == m_Record.hmin_min)
                    {
                        res= kt.Nev;
                        break;
                    }
                }
                return res;
            }
        }

        public short? JogosultsagJogcim
        {
            get { return m_Record.hmin_jogcim; }
            set
            {
                if (m_Record.hmin_jogcim == value) return;
                m_Record.hmin_jogcim = value;
                FirePropertyChanged("JogosultsagJogcim");
                FirePropertyChanged("JogosultsagJogcimNev");
            }

        }

        public string JogosultsagJogcimNev
        {
            get
            {
                string res = "";
                foreach (KodTablaClass kt in m_JogosultsagJogcimek)
                {
                    int? n = kt.Kod;
                    if (n == m_Record.hmin_jogcim)
                    {
                        res = kt.Nev;
                        break;
                    }
                }
                return res;
            }
        }

        public DateTime? BakhminTudomas
        {
            get { return m_Record.hmin_tud; }
            set
            {
                if (m_Record.hmin_tud == value) return;
                m_Record.hmin_tud = value;
                FirePropertyChanged("BakhminTudomas");
                FirePropertyChanged("BakhminValt");
            }
        }

        /// <summary>
        /// Bounds for BakhminTudomas, set only by the constructors and not part of the snapshot; a
        /// null bound leaves that side open.
        /// </summary>
        private DateTime? m_adokedvtol = null;
        private DateTime? m_adokedvig = null;
        public override void BeginEdit()
        {
            // Copies eight record fields, including dolg_kod, akedv_azon and hmin_azon, which no
            // setter here changes. Unlike the other editable records, BeginEdit does not turn on
            // InEditMode here.
            m_Cache = new Bakhmin()
            {
                dolg_kod = m_Record.dolg_kod,
                hozzat_azon = m_Record.hozzat_azon,
                akedv_azon = m_Record.akedv_azon,
                hmin_azon = m_Record.hmin_azon,
                hmin_jogcim = m_Record.hmin_jogcim,
                hmin_min = m_Record.hmin_min,
                hmin_tud = m_Record.hmin_tud,
                hmin_valt = m_Record.hmin_valt
            };
        }

        /// <summary>
        /// Copies the snapshot's values back into the record. BeginEdit must come first.
        /// </summary>
        public override void CancelEdit()
        {
            m_Record.dolg_kod = m_Cache.dolg_kod;
            m_Record.hozzat_azon = m_Cache.hozzat_azon;
            m_Record.akedv_azon = m_Cache.akedv_azon;
            m_Record.hmin_azon = m_Cache.hmin_azon;
            m_Record.hmin_jogcim = m_Cache.hmin_jogcim;
            m_Record.hmin_min = m_Cache.hmin_min;
            m_Record.hmin_tud = m_Cache.hmin_tud;
            m_Record.hmin_valt = m_Cache.hmin_valt;
            m_Cache = null;

            // Every property is fired again, including both Nev lookups and HozzatNev; the latter
            // causes a fresh dbclient call when it is read.
            FirePropertyChanged("HozzatAzon");
            FirePropertyChanged("HozzatNev");
            FirePropertyChanged("BakhminValt");
            FirePropertyChanged("EltartottMinoseg");
            FirePropertyChanged("JogosultsagJogcim");
            FirePropertyChanged("EltartottMinosegNev");
            FirePropertyChanged("JogosultsagJogcimNev");
            FirePropertyChanged("BakhminTudomas");
        }

        public override void EndEdit()
        {
            // The edited values stay in m_Record; only the snapshot is discarded.
            m_Cache = null;

        }
        #region IDataErrorInfo
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        public bool IsValid()
        {
            // BakhminValt and BakhminTudomas are checked before HozzatAzon, and the chain stops at
            // the first error.
            return string.IsNullOrEmpty(IsValid("BakhminValt")) &&
                string.IsNullOrEmpty(IsValid("BakhminTudomas")) &&
                string.IsNullOrEmpty(IsValid("HozzatAzon"));
        }
        private string IsValid(string propertyName)
        {
            string res = null;
            // There is no edit-mode test, so errors are reported even before BeginEdit, for
            // example HozzatAzon 0 on a fresh record whose hozzat_azon is 0.
            switch (propertyName)
            {
                case "HozzatAzon":
                    if (HozzatAzon == 0)
                    {
                        res = "Az eltartott kiválasztása kötelező!";
                    }
                    break;
                // Branches are tried in order and the first match wins: one date without the
                // other, then BakhminTudomas earlier than BakhminValt, then the range. Example:
                // BakhminValt on day 10 and BakhminTudomas on day 5 hits the third branch. Both on
                // day 10 passes that branch, and both null passes all of them.
                case "BakhminTudomas":
                    if (BakhminValt == null && BakhminTudomas != null)
                    {
                        res = "A Tudomásra jutás időpontja csak akkor lehet kitöltve, ha a változás időpontja is ki van töltve!";
                    }
                    else if (BakhminValt!=null && BakhminTudomas == null) 
                    {
                        res = "Ha a változás időpontja ki van töltve, akkor a Tudomásra jutás időpontját is ki kell tölteni!";
                    }
                    else if (BakhminTudomas != null && BakhminValt != null &&BakhminTudomas < BakhminValt) 
                    {
                        res = "A Tudomásra jutás időpontja nem lehet korábbi, mint a változás időpontja!";
                    }
                    else if (BakhminTudomas!=null && m_adokedvtol !=null && BakhminTudomas < m_adokedvtol ||
                             BakhminTudomas!=null && m_adokedvig !=null && BakhminTudomas >m_adokedvig && m_adokedvig!=null)
                    {
                        // && binds tighter than ||, so the condition is two tests: BakhminTudomas
                        // before a non-null m_adokedvtol, or after a non-null m_adokedvig. The
                        // bounds are inclusive, so a date equal to either bound passes.
                        res = "A Tudomásra jutás időpontjának bele kell esni az adóalap kedvezmény érvényességi időszakába! ";
                    }
                    break;
                // Runs the same first three checks as BakhminTudomas without the range test, so a
                // range error shows only under BakhminTudomas.
                case "BakhminValt":
                    if (BakhminValt == null && BakhminTudomas != null)
                    {
                        res = "A Tudomásra jutás időpontja csak akkor lehet kitöltve, ha a változás időpontja is ki van töltve!";
                    }
                    else if (BakhminValt != null && BakhminTudomas == null)
                    {
                        res = "Ha a változás időpontja ki van töltve, akkor a Tudomásra jutás időpontját is ki kell tölteni!";
                    }
                    else if (BakhminTudomas!=null && BakhminValt != null && BakhminTudomas < BakhminValt) 
                    {
                        res = "A Tudomásra jutás időpontja nem lehet korábbi, mint a változás időpontja!";
                    }
                    break;
            }
            return res;
        }

        public string Error
        {
            // There is no object-level error; all messages come from the indexer, and an unknown
            // property name yields null.
            get { return null; }
        }
        #endregion

    }
}
