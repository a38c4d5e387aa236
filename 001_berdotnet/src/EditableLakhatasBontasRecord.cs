/*
 * Wraps one record of twelve amounts so a bound view can edit it, validate it, and roll it back.
 * Each property reads or writes the wrapped record directly and reports the change through
 * FirePropertyChanged, including derived properties such as the total and display texts. BeginEdit
 * copies the record into a separate snapshot, CancelEdit copies that snapshot back and
 * re-announces every property, and EndEdit just drops the snapshot. The data provider passed to
 * each constructor is used to look up the text for DolgAlkId, to check whether the record is in
 * use, and during validation to find an existing record with the same key.
 */
using System;

namespace berdotnet
{
    /// <summary>
    /// Implements IEditableObject through the ModelBase overrides and IDataErrorInfo through the
    /// indexer and Error below.
    /// </summary>
    public class EditableLakhatasBontasRecord : ModelBase, System.ComponentModel.IEditableObject, System.ComponentModel.IDataErrorInfo
    {
        LakhatasBonta m_Record; //The record
        LakhatasBonta m_Cache; //Edit cache

        /// <summary>
        /// Every lookup in this class goes through this provider, so the constructors expect a
        /// usable instance.
        /// </summary>
        private berdataprovider dbclient = null;

        private bool m_InEditMode = false;

        /// <summary>
        /// Display text for DolgAlkId. It is refreshed whenever that id changes and stays empty
        /// while the id is 0.
        /// </summary>
        private string m_AlkmodSzoveg = string.Empty;

        /// <summary>
        /// Only the LakhatasBonta constructor sets this from the record; otherwise it changes only
        /// through the DevizatRogzit setter.
        /// </summary>
        private bool m_DevizatRogzit = false;

        /// <summary>
        /// Queried once in the LakhatasBonta constructor and never refreshed, so it can go stale if
        /// the database changes while this object lives.
        /// </summary>
        private bool m_LakhatasBontasHasznalt = false;

        /// <summary>
        /// When true, validation of DolgAlkId and Ev also asks the database whether a record with
        /// the same key already exists.
        /// </summary>
        private bool m_UjLakhatasBontas;

        /// <summary>
        /// Starts an empty record: AlkmodSzoveg stays empty and DevizatRogzit and UjLakhatasBontas
        /// stay false.
        /// </summary>
        public EditableLakhatasBontasRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            // This constructor leaves the other fields at their defaults; every monthly amount
            // starts at 0, so the totals and getters can read them through Value.
            m_Record = new LakhatasBonta();
            m_Record.ertek1 = 0;
            m_Record.ertek2 = 0;
            m_Record.ertek3 = 0;
            m_Record.ertek4 = 0;
            m_Record.ertek5 = 0;
            m_Record.ertek6 = 0;
            m_Record.ertek7 = 0;
            m_Record.ertek8 = 0;
            m_Record.ertek9 = 0;
            m_Record.ertek10 = 0;
            m_Record.ertek11 = 0;
            m_Record.ertek12 = 0;
        }

        /// <summary>
        /// Builds a new record for the given dolgkod and lakhatasazon. DolgAlkId starts at 0, so it
        /// fails validation until one is chosen.
        /// </summary>
        public EditableLakhatasBontasRecord(berdataprovider DBClient, int dolgkod, int lakhatasazon)
        {
            dbclient = DBClient;
            m_Record = new LakhatasBonta();

            m_Record.dolg_kod = dolgkod;
            m_Record.lakhatas_azon = lakhatasazon;
            m_Record.devrovnev = string.Empty;
            // The year comes from the shared prgvar.Aktidoszak_id rather than from a parameter.
            m_Record.ev = prgvar.Aktidoszak_id;
            m_Record.hokozi = 0;
            m_Record.dolg_alk_id = 0;
            m_Record.ertek1 = 0;
            m_Record.ertek2 = 0;
            m_Record.ertek3 = 0;
            m_Record.ertek4 = 0;
            m_Record.ertek5 = 0;
            m_Record.ertek6 = 0;
            m_Record.ertek7 = 0;
            m_Record.ertek8 = 0;
            m_Record.ertek9 = 0;
            m_Record.ertek10 = 0;
            m_Record.ertek11 = 0;
            m_Record.ertek12 = 0;
        }

        /// <summary>
        /// Wraps an existing record without copying it, so changes made here are visible to anyone
        /// else holding lbont. This makes two provider calls: one for the DolgAlkId name when the
        /// id is non-zero, and one for the in-use flag.
        /// </summary>
        public EditableLakhatasBontasRecord(berdataprovider DBClient, LakhatasBonta lbont)
        {
            dbclient = DBClient;
            m_Record = lbont;
            // Id 0 means no DolgAlkId is chosen, so no lookup is made and the text stays empty.
            if (lbont.dolg_alk_id != 0)
            {
                m_AlkmodSzoveg = dbclient.GetDolgAlkNev(lbont.dolg_alk_id);
            }
            else
            {
                m_AlkmodSzoveg = string.Empty;
            }
            // A record that already has a devrovnev name starts with DevizatRogzit set; null and
            // empty both count as no name.
            if (!string.IsNullOrEmpty(m_Record.devrovnev))
            {
                m_DevizatRogzit = true;
            }
            // The check uses lakhatas_azon, dolg_alk_id and ev, but not dolg_kod.
            m_LakhatasBontasHasznalt = dbclient.LakhatasBontasHasznalt(lbont.lakhatas_azon, lbont.dolg_alk_id, lbont.ev);
        }

        public bool LakhatasBontasHasznalt
        {
            get { return m_LakhatasBontasHasznalt; }
        }

        public LakhatasBonta Record
        {
            get { return m_Record; }
        }

        public LakhatasBonta Cache
        {
            get { return m_Cache; }
        }

        /// <summary>
        /// A plain notifying flag: BeginEdit, CancelEdit and EndEdit leave it unchanged, so callers
        /// must set it themselves.
        /// </summary>
        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                if (m_InEditMode == value) return;
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public bool DevizatRogzit
        {
            get { return m_DevizatRogzit; }
            set
            {
                if (m_DevizatRogzit == value) return;
                m_DevizatRogzit = value;
                FirePropertyChanged("DevizatRogzit");
            }
        }

        /// <summary>
        /// Controls whether the duplicate-key check runs in validation, so set it before asking for
        /// errors on a new record.
        /// </summary>
        public bool UjLakhatasBontas
        {
            get { return m_UjLakhatasBontas; }
            set
            {
                if (m_UjLakhatasBontas == value) return;
                m_UjLakhatasBontas = value;
                FirePropertyChanged("UjLakhatasBontas");
            }
        }

        public string AlkmodSzoveg
        {
            get { return m_AlkmodSzoveg; }
        }

        public Int16 Ev
        {
            get { return m_Record.ev; }
            set
            {
                if (m_Record.ev == value) return;
                m_Record.ev = value;
                FirePropertyChanged("Ev");
            }
        }

        public Int32 DolgKod
        {
            get { return m_Record.dolg_kod; }
            set
            {
                if (m_Record.dolg_kod == value) return;
                m_Record.dolg_kod = value;
                FirePropertyChanged("DolgKod");
            }
        }

        /// <summary>
        /// Changing the id also refreshes AlkmodSzoveg through one provider lookup, and both
        /// properties are announced so a bound label follows the selection.
        /// </summary>
        public Int32 DolgAlkId
        {
            get { return m_Record.dolg_alk_id; }
            set
            {
                if (m_Record.dolg_alk_id == value) return;
                m_Record.dolg_alk_id = value;
                if (m_Record.dolg_alk_id != 0)
                {
                    m_AlkmodSzoveg = dbclient.GetDolgAlkNev(m_Record.dolg_alk_id);
                }
                else
                {
                    m_AlkmodSzoveg = string.Empty;
                }
                FirePropertyChanged("DolgAlkId");
                FirePropertyChanged("AlkmodSzoveg");
            }
        }

        public Int32 LakhatasAzon
        {
            get { return m_Record.lakhatas_azon; }
            set
            {
                if (m_Record.lakhatas_azon == value) return;
                m_Record.lakhatas_azon = value;
                FirePropertyChanged("LakhatasAzon");
            }
        }

        /// <summary>
        /// Stored as a number: the getter is true only for exactly 1. For example, a stored 2 reads
        /// as false, but setting false still writes 0 and raises notifications because 2 is not 0.
        /// </summary>
        public bool Hokozi
        {
            get { return m_Record.hokozi == 1; }
            set
            {
                if (value)
                {
                    if (m_Record.hokozi == 1) return;
                    m_Record.hokozi = 1;
                    FirePropertyChanged("Hokozi");
                    FirePropertyChanged("HokoziSzoveg");
                }
                else
                {
                    if (m_Record.hokozi == 0) return;
                    m_Record.hokozi = 0;
                    FirePropertyChanged("Hokozi");
                    FirePropertyChanged("HokoziSzoveg");
                }
            }
        }

        /// <summary>
        /// Derived from the same stored number as Hokozi, so any value other than 1 gives the
        /// second text.
        /// </summary>
        public string HokoziSzoveg
        {
            get { return m_Record.hokozi == 1 ? "Hóközi számfejtésben" : "Hóvégi számfejtésben"; }
        }

        /// <summary>
        /// Also announces DevrovNevMegjel, because the displayed value changes with this name.
        /// </summary>
        public string DevrovNev
        {
            get { return m_Record.devrovnev; }
            set
            {
                if (m_Record.devrovnev == value) return;
                m_Record.devrovnev = value;
                FirePropertyChanged("DevrovNev");
                FirePropertyChanged("DevrovNevMegjel");
            }
        }

        /// <summary>
        /// Falls back to "HUF" when no name is stored; for example, both null and "" display as
        /// HUF.
        /// </summary>
        public string DevrovNevMegjel
        {
            get
            {
                if(!string.IsNullOrEmpty(m_Record.devrovnev))
                {
                    return m_Record.devrovnev;
                }
                else
                {
                    return "HUF";
                }
            }
        }

        /// <summary>
        /// Sums all twelve amounts through Value, so every amount must be non-null. For example,
        /// Ertek1 = 1000 and Ertek2 = 500 with the rest at 0 gives 1500.
        /// </summary>
        public Decimal OsszTamogatas
        {
            get { return m_Record.ertek1.Value + m_Record.ertek2.Value + m_Record.ertek3.Value + m_Record.ertek4.Value + m_Record.ertek5.Value + m_Record.ertek6.Value + m_Record.ertek7.Value + m_Record.ertek8.Value + m_Record.ertek9.Value + m_Record.ertek10.Value + m_Record.ertek11.Value + m_Record.ertek12.Value; }
        }

        /// <summary>
        /// Each of the twelve amount properties follows this pattern: read through Value, write
        /// only when the value differs, and announce both the amount and OsszTamogatas so the total
        /// refreshes.
        /// </summary>
        public decimal Ertek1
        {
            get { return m_Record.ertek1.Value; }
            set
            {
                // The stored value is a nullable decimal, so a null stored value never equals the
                // new one and is always overwritten.
                if (m_Record.ertek1 == value) return;
                m_Record.ertek1 = value;
                FirePropertyChanged("Ertek1");
                FirePropertyChanged("OsszTamogatas");
            }
        }

        public decimal Ertek2
        {
            get { return m_Record.ertek2.Value; }
            set
            {
                if (m_Record.ertek2 == value) return;
                m_Record.ertek2 = value;
                FirePropertyChanged("Ertek2");
                FirePropertyChanged("OsszTamogatas");
            }
        }

        public decimal Ertek3
        {
            get { return m_Record.ertek3.Value; }
            set
            {
                if (m_Record.ertek3 == value) return;
                m_Record.ertek3 = value;
                FirePropertyChanged("Ertek3");
                FirePropertyChanged("OsszTamogatas");
            }
        }

        public decimal Ertek4
        {
            get { return m_Record.ertek4.Value; }
            set
            {
                if (m_Record.ertek4 == value) return;
                m_Record.ertek4 = value;
                FirePropertyChanged("Ertek4");
                FirePropertyChanged("OsszTamogatas");
            }
        }

        public decimal Ertek5
        {
            get { return m_Record.ertek5.Value; }
            set
            {
                if (m_Record.ertek5 == value) return;
                m_Record.ertek5 = value;
                FirePropertyChanged("Ertek5");
                FirePropertyChanged("OsszTamogatas");
            }
        }

        public decimal Ertek6
        {
            get { return m_Record.ertek6.Value; }
            set
            {
                if (m_Record.ertek6 == value) return;
                m_Record.ertek6 = value;
                FirePropertyChanged("Ertek6");
                FirePropertyChanged("OsszTamogatas");
            }
        }

        public decimal Ertek7
        {
            get { return m_Record.ertek7.Value; }
            set
            {
                if (m_Record.ertek7 == value) return;
                m_Record.ertek7 = value;
                FirePropertyChanged("Ertek7");
                FirePropertyChanged("OsszTamogatas");
            }
        }

        public decimal Ertek8
        {
            get { return m_Record.ertek8.Value; }
            set
            {
                if (m_Record.ertek8 == value) return;
                m_Record.ertek8 = value;
                FirePropertyChanged("Ertek8");
                FirePropertyChanged("OsszTamogatas");
            }
        }

        public decimal Ertek9
        {
            get { return m_Record.ertek9.Value; }
            set
            {
                if (m_Record.ertek9 == value) return;
                m_Record.ertek9 = value;
                FirePropertyChanged("Ertek9");
                FirePropertyChanged("OsszTamogatas");
            }
        }

        public decimal Ertek10
        {
            get { return m_Record.ertek10.Value; }
            set
            {
                if (m_Record.ertek10 == value) return;
                m_Record.ertek10 = value;
                FirePropertyChanged("Ertek10");
                FirePropertyChanged("OsszTamogatas");
            }
        }

        public decimal Ertek11
        {
            get { return m_Record.ertek11.Value; }
            set
            {
                if (m_Record.ertek11 == value) return;
                m_Record.ertek11 = value;
                FirePropertyChanged("Ertek11");
                FirePropertyChanged("OsszTamogatas");
            }
        }

        public decimal Ertek12
        {
            get { return m_Record.ertek12.Value; }
            set
            {
                if (m_Record.ertek12 == value) return;
                m_Record.ertek12 = value;
                FirePropertyChanged("Ertek12");
                FirePropertyChanged("OsszTamogatas");
            }
        }

        #region Edit
        /// <summary>
        /// Takes a fresh snapshot of the key fields, hokozi, devrovnev, the twelve amounts and the
        /// year. Calling it again overwrites the snapshot with the current values, so a later
        /// cancel only returns to the most recent BeginEdit.
        /// </summary>
        public override void BeginEdit()
        {
            m_Cache = new LakhatasBonta()
            {
                dolg_kod = m_Record.dolg_kod,
                dolg_alk_id = m_Record.dolg_alk_id,
                lakhatas_azon = m_Record.lakhatas_azon,
                hokozi = m_Record.hokozi,
                devrovnev = m_Record.devrovnev,
                ertek1 = m_Record.ertek1,
                ertek2 = m_Record.ertek2,
                ertek3 = m_Record.ertek3,
                ertek4 = m_Record.ertek4,
                ertek5 = m_Record.ertek5,
                ertek6 = m_Record.ertek6,
                ertek7 = m_Record.ertek7,
                ertek8 = m_Record.ertek8,
                ertek9 = m_Record.ertek9,
                ertek10 = m_Record.ertek10,
                ertek11 = m_Record.ertek11,
                ertek12 = m_Record.ertek12,
                ev = m_Record.ev
            };
        }

        /// <summary>
        /// Must follow BeginEdit: m_Cache is null before that and after EndEdit or a previous
        /// CancelEdit, so dereferencing it would throw.
        /// </summary>
        public override void CancelEdit()
        {
            // Cancelling copies the snapshot's values back, so Record returns the same instance
            // afterwards and any caller holding it sees the restored values.
            m_Record.dolg_kod = m_Cache.dolg_kod;
            m_Record.dolg_alk_id = m_Cache.dolg_alk_id;
            m_Record.lakhatas_azon = m_Cache.lakhatas_azon;
            m_Record.hokozi = m_Cache.hokozi;
            m_Record.devrovnev = m_Cache.devrovnev;
            m_Record.ertek1 = m_Cache.ertek1;
            m_Record.ertek2 = m_Cache.ertek2;
            m_Record.ertek3 = m_Cache.ertek3;
            m_Record.ertek4 = m_Cache.ertek4;
            m_Record.ertek5 = m_Cache.ertek5;
            m_Record.ertek6 = m_Cache.ertek6;
            m_Record.ertek7 = m_Cache.ertek7;
            m_Record.ertek8 = m_Cache.ertek8;
            m_Record.ertek9 = m_Cache.ertek9;
            m_Record.ertek10 = m_Cache.ertek10;
            m_Record.ertek11 = m_Cache.ertek11;
            m_Record.ertek12 = m_Cache.ertek12;
            m_Record.ev = m_Cache.ev;
            // Clears the snapshot so a second CancelEdit cannot reapply stale values.
            m_Cache = null;
            // AlkmodSzoveg is recomputed here because the restore bypasses the DolgAlkId setter
            // that normally keeps it in step.
            m_AlkmodSzoveg = m_Record.dolg_alk_id != 0 ? dbclient.GetDolgAlkNev(m_Record.dolg_alk_id) : string.Empty;

            // Every bound property is raised because the whole underlying record was restored, so
            // no single setter ran to announce the change.
            FirePropertyChanged("Ev"); 
            FirePropertyChanged("DolgKod");
            FirePropertyChanged("DolgAlkId");
            FirePropertyChanged("AlkmodSzoveg");
            FirePropertyChanged("LakhatasAzon");
            FirePropertyChanged("Hokozi");
            FirePropertyChanged("HokoziSzoveg");
            FirePropertyChanged("DevrovNev");
            FirePropertyChanged("DevrovNevMegjel");
            FirePropertyChanged("Ertek1");
            FirePropertyChanged("Ertek2");
            FirePropertyChanged("Ertek3");
            FirePropertyChanged("Ertek4");
            FirePropertyChanged("Ertek5");
            FirePropertyChanged("Ertek6");
            FirePropertyChanged("Ertek7");
            FirePropertyChanged("Ertek8");
            FirePropertyChanged("Ertek9");
            FirePropertyChanged("Ertek10");
            FirePropertyChanged("Ertek11");
            FirePropertyChanged("Ertek12");
            FirePropertyChanged("OsszTamogatas");
        }

        /// <summary>
        /// Keeps every edit already written into m_Record and only drops the snapshot; nothing is
        /// saved through the provider here.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
        }
        #endregion

        #region IDataErrorInfo Members

        /// <summary>
        /// IDataErrorInfo lookup for a bound property. It returns null when the property is valid
        /// or has no rule, and otherwise returns the message text.
        /// </summary>
        public string this[string propertyName]
        {
            get { return this.IsValid(propertyName); }
        }

        /// <summary>
        /// True only when all fourteen checked properties return no message. The &amp;&amp; chain
        /// stops at the first failure, so later checks, including database lookups, may not run.
        /// </summary>
        public bool IsValid()
        {

            return (string.IsNullOrEmpty(this.IsValid("Ertek1")) &&
                   string.IsNullOrEmpty(this.IsValid("Ertek2")) &&
                   string.IsNullOrEmpty(this.IsValid("Ertek3")) &&
                   string.IsNullOrEmpty(this.IsValid("Ertek4")) &&
                   string.IsNullOrEmpty(this.IsValid("Ertek5")) &&
                   string.IsNullOrEmpty(this.IsValid("Ertek6")) &&
                   string.IsNullOrEmpty(this.IsValid("Ertek7")) &&
                   string.IsNullOrEmpty(this.IsValid("Ertek8")) &&
                   string.IsNullOrEmpty(this.IsValid("Ertek9")) &&
                   string.IsNullOrEmpty(this.IsValid("Ertek10")) &&
                   string.IsNullOrEmpty(this.IsValid("Ertek11")) &&
                   string.IsNullOrEmpty(this.IsValid("Ertek12")) &&
                   string.IsNullOrEmpty(this.IsValid("DolgAlkId")) &&
                   string.IsNullOrEmpty(this.IsValid("Ev")));
        }

        /// <summary>
        /// Checks a single property by name, and some checks reach the database. Names not listed
        /// in the switch, such as Hokozi or DevrovNev, always pass.
        /// </summary>
        private string IsValid(string propertyName)
        {
            string errorMessage = null;

            switch (propertyName)
            {
                case "DolgAlkId":
                    // A zero id fails here, but the duplicate check below can replace this message
                    // when it also matches.
                    if (this.DolgAlkId == 0)
                    {
                        errorMessage = "Válassza ki az alkalmazás módot, amihez a lakhatási támogatást rögzíteni szeretné!";
                    }
                    if (m_UjLakhatasBontas)
                    {
                        // The key is dolg_kod, dolg_alk_id, lakhatas_azon and ev. Both DolgAlkId
                        // and Ev run this same query, so IsValid can hit the database twice for
                        // one record.
                        if (dbclient.LakhatasBontasLetezik(m_Record.dolg_kod, m_Record.dolg_alk_id, m_Record.lakhatas_azon, m_Record.ev))
                        {
                            errorMessage = "Ehhez a lakhatási támogatáshoz, ebben az évben ehhez az alkalmazás módhoz már megadta az adatokat!";
                        }
                    }
                    break;
                // The year is validated only for new records, and only against duplicates; no
                // range is checked.
                case "Ev":
                    if (m_UjLakhatasBontas)
                    {
                        if (dbclient.LakhatasBontasLetezik(m_Record.dolg_kod, m_Record.dolg_alk_id, m_Record.lakhatas_azon, m_Record.ev))
                        {
                            errorMessage = "Ehhez a lakhatási támogatáshoz, ebben az évben ehhez az alkalmazás módhoz már megadta az adatokat!";
                        }
                    }
                    break;
                // Each amount check only rejects negative values, so 0 is accepted. For example,
                // -1 gives the message and 0 gives null.
                case "Ertek1":
                    if (this.Ertek1 < 0)
                    {
                        errorMessage = "A lakhatási támogatás értéke nem lehet negatív!";
                    }
                    break;
                case "Ertek2":
                    if (this.Ertek2 < 0)
                    {
                        errorMessage = "A lakhatási támogatás értéke nem lehet negatív!";
                    }
                    break;
                case "Ertek3":
                    if (this.Ertek3 < 0)
                    {
                        errorMessage = "A lakhatási támogatás értéke nem lehet negatív!";
                    }
                    break;
                case "Ertek4":
                    if (this.Ertek4 < 0)
                    {
                        errorMessage = "A lakhatási támogatás értéke nem lehet negatív!";
                    }
                    break;
                case "Ertek5":
                    if (this.Ertek5 < 0)
                    {
                        errorMessage = "A lakhatási támogatás értéke nem lehet negatív!";
                    }
                    break;
                case "Ertek6":
                    if (this.Ertek6 < 0)
                    {
                        errorMessage = "A lakhatási támogatás értéke nem lehet negatív!";
                    }
                    break;
                case "Ertek7":
                    if (this.Ertek7 < 0)
                    {
                        errorMessage = "A lakhatási támogatás értéke nem lehet negatív!";
                    }
                    break;
                case "Ertek8":
                    if (this.Ertek8 < 0)
                    {
                        errorMessage = "A lakhatási támogatás értéke nem lehet negatív!";
                    }
                    break;
                case "Ertek9":
                    if (this.Ertek9 < 0)
                    {
                        errorMessage = "A lakhatási támogatás értéke nem lehet negatív!";
                    }
                    break;
                case "Ertek10":
                    if (this.Ertek10 < 0)
                    {
                        errorMessage = "A lakhatási támogatás értéke nem lehet negatív!";
                    }
                    break;
                case "Ertek11":
                    if (this.Ertek11 < 0)
                    {
                        errorMessage = "A lakhatási támogatás értéke nem lehet negatív!";
                    }
                    break;
                case "Ertek12":
                    if (this.Ertek12 < 0)
                    {
                        errorMessage = "A lakhatási támogatás értéke nem lehet negatív!";
                    }
                    break;
            }
            // Stays null unless one of the cases above assigned a message.
            return errorMessage;

        }

        /// <summary>
        /// Always null, so this object reports errors only per property through the indexer.
        /// </summary>
        public string Error
        {
            get
            {
                return null;
            }
        }
        #endregion
    }
}
