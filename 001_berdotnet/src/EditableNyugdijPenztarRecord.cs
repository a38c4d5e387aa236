/*
 * Wraps one Nyug record and its parsed cimtipus address for an editing screen. Each field is
 * exposed as a property that writes straight through and calls FirePropertyChanged only when the
 * value actually changes. BeginEdit, CancelEdit and EndEdit keep a snapshot of both objects so an
 * edit can be rolled back. IDataErrorInfo reports per-property messages from the private IsValid
 * switch. The berdataprovider passed in is used to build the address from the record's nyug_cim
 * value and to check whether a new record's official code already exists.
 */
using System.ComponentModel;

namespace berdotnet
{
    public class EditableNyugdijPenztarRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private Nyug m_Record;
        /// <summary>
        /// Non-null only between BeginEdit and EndEdit or CancelEdit; BeginEdit and CancelEdit both
        /// test it to know whether an edit is open.
        /// </summary>
        private Nyug m_Cache;
        /// <summary>
        /// Neither constructor sets this, so it starts false. The caller must set UjNyug to true
        /// for a record not yet stored, or the duplicate-code check in IsValid is skipped.
        /// </summary>
        private bool m_UjNyug;
        /// <summary>
        /// The address lives in its own object; the Cim properties below change only this object
        /// and never write back to m_Record.nyug_cim.
        /// </summary>
        private cimtipus m_nyugcim;
        /// <summary>
        /// Snapshot of the address taken by BeginEdit; CancelEdit installs this very object as
        /// m_nyugcim rather than copying values out of it.
        /// </summary>
        private cimtipus m_nyugcimCache;
        private berdataprovider dbclient = null;

        /// <summary>
        /// Starts a blank record and a blank address for a new entry.
        /// </summary>
        public EditableNyugdijPenztarRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new Nyug();
            m_nyugcim = new cimtipus();
        }

        /// <summary>
        /// Keeps a reference to the caller's Nyug, so property setters change that object directly.
        /// The address is built once here from nyug_cim and is not rebuilt later.
        /// </summary>
        public EditableNyugdijPenztarRecord(berdataprovider DBClient, Nyug nyug)
        {
            dbclient = DBClient;
            m_Record = nyug;
            m_nyugcim = dbclient.CimXmlbol(m_Record.nyug_cim);
        }
        public Nyug Record
        {
            get
            {
                return m_Record;
            }
        }
        public bool UjNyug
        {
            get
            {
                return m_UjNyug;
            }
            set
            {
                // The equality guard keeps a write of the same value from raising a notification;
                // every setter below follows this pattern.
                if (m_UjNyug == value)
                    return;
                m_UjNyug = value;
                FirePropertyChanged("UjNyug");
            }
        }
        /// <summary>
        /// Returns the current address object. CancelEdit replaces it with the snapshot, so a
        /// reference read before a cancel no longer reflects the restored values.
        /// </summary>
        public cimtipus NyugCim { get { return m_nyugcim; } }
        public int NyugHivkod
        {
            get
            {
                return m_Record.nyug_hivkod;
            }
            set
            {
                if (m_Record.nyug_hivkod == value)
                    return;
                m_Record.nyug_hivkod = value;
                FirePropertyChanged("NyugHivkod");
            }
        }
        public string NyugNev
        {
            get
            {
                return m_Record.nyug_nev;
            }
            set
            {
                if (m_Record.nyug_nev == value)
                    return;
                m_Record.nyug_nev = value;
                FirePropertyChanged("NyugNev");
            }
        }
        public string NyugSzamlaszam
        {
            get
            {
                return m_Record.nyug_szsz;
            }
            set
            {
                if (m_Record.nyug_szsz == value)
                    return;
                m_Record.nyug_szsz = value;
                FirePropertyChanged("NyugSzamlaszam");
            }
        }
        public string NyugOnellSzamlaszam
        {
            get
            {
                return m_Record.nyug_onelszsz;
            }
            set
            {
                if (m_Record.nyug_onelszsz == value)
                    return;
                m_Record.nyug_onelszsz = value;
                FirePropertyChanged("NyugOnellSzamlaszam");
            }
        }
        public string NyugKeskSzamlaszam
        {
            get
            {
                return m_Record.nyug_keskszsz;
            }
            set
            {
                if (m_Record.nyug_keskszsz == value)
                    return;
                m_Record.nyug_keskszsz = value;
                FirePropertyChanged("NyugKeskSzamlaszam");
            }
        }
        public string NyugTagdijSzamlaKod
        {
            get
            {
                return m_Record.nyug_szktagdij;
            }
            set
            {
                if (m_Record.nyug_szktagdij == value)
                    return;
                m_Record.nyug_szktagdij = value;
                FirePropertyChanged("NyugTagdijSzamlaKod");
            }
        }
        public string NyugOnellSzamlaKod
        {
            get
            {
                return m_Record.nyug_szkonell;
            }
            set
            {
                if (m_Record.nyug_szkonell == value)
                    return;
                m_Record.nyug_szkonell = value;
                FirePropertyChanged("NyugOnellSzamlaKod");
            }
        }
        public string NyugKeskSzamlaKod
        {
            get
            {
                return m_Record.nyug_szkkesk;
            }
            set
            {
                if (m_Record.nyug_szkkesk == value)
                    return;
                m_Record.nyug_szkkesk = value;
                FirePropertyChanged("NyugKeskSzamlaKod");
            }
        }

        public string CimIrszam
        {
            get
            {
                return m_nyugcim.Irszam;
            }
            set
            {
                if (m_nyugcim.Irszam == value)
                    return;
                m_nyugcim.Irszam = value;
                FirePropertyChanged("CimIrszam");
            }
        }
        public string CimTelepules
        {
            get
            {
                return m_nyugcim.Telepules;
            }
            set
            {
                if (m_nyugcim.Telepules == value)
                    return;
                m_nyugcim.Telepules = value;
                FirePropertyChanged("CimTelepules");
            }
        }
        public string CimKozterulet
        {
            get
            {
                return m_nyugcim.Kozterulet;
            }
            set
            {
                if (m_nyugcim.Kozterulet == value)
                    return;
                m_nyugcim.Kozterulet = value;
                FirePropertyChanged("CimKozterulet");
            }
        }
        public string CimKozteruletJelleg
        {
            get
            {
                return m_nyugcim.KozteruletJelleg;
            }
            set
            {
                if (m_nyugcim.KozteruletJelleg == value)
                    return;
                m_nyugcim.KozteruletJelleg = value;
                FirePropertyChanged("CimKozteruletJelleg");
            }
        }
        public string CimHazszam
        {
            get
            {
                return m_nyugcim.Hazszam;
            }
            set
            {
                if (m_nyugcim.Hazszam == value)
                    return;
                m_nyugcim.Hazszam = value;
                FirePropertyChanged("CimHazszam");
            }
        }
        public string CimEpulet
        {
            get
            {
                return m_nyugcim.Epulet;
            }
            set
            {
                if (m_nyugcim.Epulet == value)
                    return;
                m_nyugcim.Epulet = value;
                FirePropertyChanged("CimEpulet");
            }
        }
        public string CimLepcsohaz
        {
            get
            {
                return m_nyugcim.Lepcsohaz;
            }
            set
            {
                if (m_nyugcim.Lepcsohaz == value)
                    return;
                m_nyugcim.Lepcsohaz = value;
                FirePropertyChanged("CimLepcsohaz");
            }
        }
        public string CimEmelet
        {
            get
            {
                return m_nyugcim.Emelet;
            }
            set
            {
                if (m_nyugcim.Emelet == value)
                    return;
                m_nyugcim.Emelet = value;
                FirePropertyChanged("CimEmelet");
            }
        }
        public string CimAjto
        {
            get
            {
                return m_nyugcim.Ajto;
            }
            set
            {
                if (m_nyugcim.Ajto == value)
                    return;
                m_nyugcim.Ajto = value;
                FirePropertyChanged("CimAjto");
            }
        }

        /// <summary>
        /// Snapshots every field and the address into new objects, so later edits to the live
        /// record do not reach the snapshot. A second BeginEdit before EndEdit or CancelEdit
        /// keeps the first snapshot, so cancel returns to the state before the edit began.
        /// </summary>
        public override void BeginEdit()
        {
            if (m_Cache != null)
                return;
            // nyug_cim is copied along with the other fields, but the address properties never
            // touch it; restoring edited address parts depends on the separate cimtipus copy
            // below.
            m_Cache = new Nyug()
            {
                nyug_hivkod = m_Record.nyug_hivkod,
                nyug_nev = m_Record.nyug_nev,
                nyug_szsz = m_Record.nyug_szsz,
                nyug_onelszsz = m_Record.nyug_onelszsz,
                nyug_keskszsz = m_Record.nyug_keskszsz,
                nyug_szktagdij = m_Record.nyug_szktagdij,
                nyug_szkonell = m_Record.nyug_szkonell,
                nyug_szkkesk = m_Record.nyug_szkkesk,
                nyug_cim = m_Record.nyug_cim
            };
            m_nyugcimCache = new cimtipus()
            {
                Irszam = m_nyugcim.Irszam,
                Telepules = m_nyugcim.Telepules,
                Kozterulet = m_nyugcim.Kozterulet,
                KozteruletJelleg = m_nyugcim.KozteruletJelleg,
                Hazszam = m_nyugcim.Hazszam,
                Epulet = m_nyugcim.Epulet,
                Lepcsohaz = m_nyugcim.Lepcsohaz,
                Emelet = m_nyugcim.Emelet,
                Ajto = m_nyugcim.Ajto
            };
        }
        /// <summary>
        /// Copies the snapshot values back into the live record, so Record stays the object passed
        /// to the constructor; the address object is swapped in from its snapshot. CancelEdit
        /// without a prior BeginEdit does nothing, since there is no snapshot to return to.
        /// </summary>
        public override void CancelEdit()
        {
            if (m_Cache == null)
                return;
            m_Record.nyug_hivkod = m_Cache.nyug_hivkod;
            m_Record.nyug_nev = m_Cache.nyug_nev;
            m_Record.nyug_szsz = m_Cache.nyug_szsz;
            m_Record.nyug_onelszsz = m_Cache.nyug_onelszsz;
            m_Record.nyug_keskszsz = m_Cache.nyug_keskszsz;
            m_Record.nyug_szktagdij = m_Cache.nyug_szktagdij;
            m_Record.nyug_szkonell = m_Cache.nyug_szkonell;
            m_Record.nyug_szkkesk = m_Cache.nyug_szkkesk;
            m_Record.nyug_cim = m_Cache.nyug_cim;
            m_nyugcim = m_nyugcimCache;
            // Clearing both snapshots lets the next BeginEdit take a fresh one instead of
            // returning early.
            m_Cache = null;
            m_nyugcimCache = null;
            // Every bound property is raised because the record's values were restored and the
            // address object was replaced as a whole, and the screen must reread all of them.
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
            FirePropertyChanged("NyugHivkod");
            FirePropertyChanged("NyugNev");
            FirePropertyChanged("NyugSzamlaszam");
            FirePropertyChanged("NyugOnellSzamlaszam");
            FirePropertyChanged("NyugKeskSzamlaszam");
            FirePropertyChanged("NyugTagdijSzamlaKod");
            FirePropertyChanged("NyugOnellSzamlaKod");
            FirePropertyChanged("NyugKeskSzamlaKod");
        }
        /// <summary>
        /// Accepts the edits by dropping both snapshots. The live objects already hold the new
        /// values, so nothing is copied, and a later CancelEdit returns early.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
            m_nyugcimCache = null;
        }

        /// <summary>
        /// IDataErrorInfo lookup used by bindings: null means the property is valid. Any name the
        /// switch does not list, such as the account codes or the address parts, is always valid.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }

        /// <summary>
        /// Checks the five validated properties in order. Because &amp;&amp; stops at the first
        /// failure, a blank name means the database lookup for a duplicate code never runs.
        /// </summary>
        public bool IsValid()
        {
            return
                (IsValid("NyugNev") == null) && (IsValid("NyugHivkod") == null) &&
                (IsValid("NyugSzamlaszam") == null) && (IsValid("NyugOnellSzamlaszam") == null) &&
                (IsValid("NyugKeskSzamlaszam") == null);
        }

        /// <summary>
        /// Returns the message text for one property, or null; the switch runs only the named
        /// check, so each call costs at most one database query.
        /// </summary>
        private string IsValid(string propertyName)
        {
            string result = null;
            switch (propertyName)
            {
                case "NyugNev":
                    {
                        // Whitespace-only names count as empty, so a name made of spaces fails
                        // too.
                        if (string.IsNullOrWhiteSpace(NyugNev))
                            result = "A magánnyugdíjpénztár nevének kitöltése kötelező!";
                        break;
                    }
                // Example: code 0 gives the required message whatever UjNyug is. Code 1234 on a
                // record with UjNyug true asks dbclient.NyugExists, and only a true answer gives
                // the duplicate message. For an existing record no lookup is made, so editing it
                // never reports its own code as taken.
                case "NyugHivkod":
                    {
                        if (NyugHivkod == 0)
                            result = "A magánnyugdíjpénztár hivatalos azonosítójának kitöltése kötelező!";
                        else
                        {
                            if (UjNyug)
                            {
                                if (dbclient.NyugExists(NyugHivkod))
                                    result = "Ilyen magánnyugdíjpénztár hivatalos kód már létezik!";
                            }
                        }
                        break;
                    }
                // An account number may be left blank; only a non-blank value must pass
                // SzamellClass.GiroEll. The two following cases apply the same rule with their own
                // messages.
                case "NyugSzamlaszam":
                    {
                        if (!string.IsNullOrWhiteSpace(NyugSzamlaszam))
                        {
                            if (!SzamellClass.GiroEll(NyugSzamlaszam))
                                result = "Hibás Számlaszám!";
                        }
                        break;
                    }
                case "NyugOnellSzamlaszam":
                    {
                        if (!string.IsNullOrWhiteSpace(NyugOnellSzamlaszam))
                        {
                            if (!SzamellClass.GiroEll(NyugOnellSzamlaszam))
                                result = "Hibás Önellenőrzés számlaszám!";
                        }
                        break;
                    }
                case "NyugKeskSzamlaszam":
                    {
                        if (!string.IsNullOrWhiteSpace(NyugKeskSzamlaszam))
                        {
                            if (!SzamellClass.GiroEll(NyugKeskSzamlaszam))
                                result = "Hibás Késedelmi kamat számlaszám!";
                        }
                        break;
                    }
            }
            return result;
        }

        /// <summary>
        /// The object-level error is always null; errors are reported only per property through the
        /// indexer.
        /// </summary>
        public string Error
        {
            get { return null; }
        }
    }
}
