/*
 * Wraps one Szabtip record for editing in a bound view. Its properties write straight into the
 * record and raise change notifications, and the IDataErrorInfo indexer checks the key and the
 * name. The single szabtip_arfix code (0, 1 or 2) is exposed as three mutually exclusive bool
 * properties plus a display name, so a group of option buttons can switch it. Hibajel and Hibauz
 * hold error text through public setters. The day and hour counters live outside the record, with
 * MaradtNap derived from the day pair. Unlike the SulyosFogy wrapper, validation here does not
 * depend on any edit mode.
 */
using System;
using System.Linq;
using System.ComponentModel;

namespace berdotnet
{
    #region EditableSzabtipRecord
    /// <summary>
    /// Szerkeztheto szudelt (Szabtip) osztaly
    /// </summary>
    public class EditableSzabtipRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        #region Private mezok
        /// <summary>
        /// The wrapped record. Properties write into it directly, so the object passed to the
        /// second constructor changes as edits are made.
        /// </summary>
        private Szabtip m_Record;
        private Szabtip m_Cache;
        /// <summary>
        /// Neither constructor sets this, so it starts false. A caller must set UjSzabtip for a new
        /// record to get the duplicate and allowed-code checks on the key.
        /// </summary>
        private bool m_UjSzabtip;

        private berdataprovider dbclient = null;



        /// <summary>
        /// These counters are kept beside the record, not in it, so BeginEdit and CancelEdit
        /// neither snapshot nor restore them.
        /// </summary>
        private int m_KivehetoNap = 0;
        private decimal m_KivehetoOra = 0.0M;
        private int m_KivettNap = 0;
        private decimal m_KivettOra = 0.0M;

        /// <summary>
        /// Backing fields for Hibajel and Hibauz. The private IsValid declares its own local
        /// hibauz, which hides this field.
        /// </summary>
        string hibajel = string.Empty;
        string hibauz = string.Empty;


        #endregion

        #region Konstruktorok
        /// <summary>
        /// 1. konstruktor - uz szudelberuu sablon
        /// </summary>
        /// <param name="DBClient">Adatelerest vegzo objektum</param>
        public EditableSzabtipRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;

            m_Record = new Szabtip();

            // Code 0 is the one SzabtipAranyos reports as true, so a new template starts in that
            // state.
            m_Record.szabtip_arfix = 0;
        }
        /// <summary>
        /// 2. konstruktor - a parameterben megadott Szabtip rekord
        /// </summary>
        /// <param name="DBClient">Adatelerest vegzo objektum</param>

        /// <param name="szabtip">Szarmaztatott Szabtipparameter</param>
        public EditableSzabtipRecord(berdataprovider DBClient, Szabtip szabtip)
        {
            dbclient = DBClient;

            m_Record = szabtip;
        }
        #endregion



        /// <summary>
        /// A kezelt Szabtip rekord
        /// </summary>
        public Szabtip Record
        {
            get
            {
                return m_Record;
            }
        }


        #region Properytk

        public bool UjSzabtip
        {
            get
            {
                return m_UjSzabtip;
            }
            set
            {
                if (m_UjSzabtip == value) return;
                m_UjSzabtip = value;
                FirePropertyChanged("UjSzabtip");
            }
        }

        public string SzabtipAzon
        {
            get
            {
                return m_Record.szabtip_azon;
            }
            set
            {
                if (m_Record.szabtip_azon == value) return;
                m_Record.szabtip_azon = value;
                FirePropertyChanged("SzabtipAzon");
            }
        }
        public string SzabtipMegnev
        {
            get
            {
                return m_Record.szabtip_megnev;
            }
            set
            {
                if (m_Record.szabtip_megnev == value) return;
                m_Record.szabtip_megnev = value;
                FirePropertyChanged("SzabtipMegnev");
            }
        }


        public bool SzabtipAranyos
        {
            get
            {
                return m_Record.szabtip_arfix == 0;
            }
            set
            {
                // Setting false is ignored, so only selecting an option changes the code, and
                // unchecking the old option cannot clear it. For example, with code 0, setting
                // SzabtipFix to true stores 1, and SzabtipAranyos then reads false. All four views
                // share one code, so all four are notified.
                if (!value || m_Record.szabtip_arfix == 0) return;
                m_Record.szabtip_arfix = (short)0;
                FirePropertyChanged("SzabtipAranyos");
                FirePropertyChanged("SzabtipFix");
                FirePropertyChanged("SzabtipArFixNev");
                FirePropertyChanged("SzabtipBelepeskorAranyos");
            }
        }
        public bool SzabtipFix
        {
            get
            {
                return m_Record.szabtip_arfix == 1;
            }
            set
            {
                if (!value || m_Record.szabtip_arfix == 1) return;
                m_Record.szabtip_arfix = (short)1;
                FirePropertyChanged("SzabtipAranyos");
                FirePropertyChanged("SzabtipFix");
                FirePropertyChanged("SzabtipArFixNev");
                FirePropertyChanged("SzabtipBelepeskorAranyos");
            }
        }
        public bool SzabtipBelepeskorAranyos
        {
            get
            {
                return m_Record.szabtip_arfix == 2;
            }
            set
            {
                if (!value || m_Record.szabtip_arfix == 2) return;
                m_Record.szabtip_arfix = (short)2;
                FirePropertyChanged("SzabtipAranyos");
                FirePropertyChanged("SzabtipFix");
                FirePropertyChanged("SzabtipArFixNev");
                FirePropertyChanged("SzabtipBelepeskorAranyos");
            }
        }
        public string SzabtipArFixNev
        {
            get
            {
                // Any code other than 1 or 2 falls through to the last name, although
                // SzabtipAranyos reads true only for 0.
                if (m_Record.szabtip_arfix == 1)
                    return "Fix";
                else if (m_Record.szabtip_arfix == 2)
                    return "Csak belépéskor arányosított";
                else
                    return "Arányos";
            }
        }
        public short? SzabtipHasznalt
        {
            get
            {
                return m_Record.szabtip_haszn;
            }
            set
            {
                if (m_Record.szabtip_haszn == value) return;
                m_Record.szabtip_haszn = value;
                FirePropertyChanged("SzabtipHasznalt");
            }
        }
        #endregion

        #region Hibakebfoi property-k


        public string Hibajel
        {
            get
            {
                return hibajel;
            }
            // There is no equality check here, so every assignment raises the notification.
            set
            {
                hibajel = value;
                FirePropertyChanged("Hibajel");
            }
        }

        public string Hibauz
        {
            get
            {
                return hibauz;
            }
            set
            {
                hibauz = value;
                FirePropertyChanged("Hibauz");
            }
        }

        #endregion
        #region IEditableObject membersNE

        public override void BeginEdit()
        {
            // The snapshot holds only these four columns; CancelEdit copies all but the key back
            // into m_Record.
            m_Cache = new Szabtip()
            {
                szabtip_azon = m_Record.szabtip_azon,
                szabtip_megnev = m_Record.szabtip_megnev,
                szabtip_arfix = m_Record.szabtip_arfix,
                szabtip_haszn = m_Record.szabtip_haszn,
            };
        }

        public override void CancelEdit()
        {
            // szabtip_azon can be edited only on a new record, whose snapshot holds null, which
            // the key setter rejects; a cancelled new record is dropped, so the key is not copied.
            m_Record.szabtip_megnev = m_Cache.szabtip_megnev;
            m_Record.szabtip_arfix = m_Cache.szabtip_arfix;
            m_Record.szabtip_haszn = m_Cache.szabtip_haszn;
            m_Cache = null;
            // The key is notified even though its value is not restored.
            FirePropertyChanged("SzabtipAzon");
            FirePropertyChanged("SzabtipMegnev");
            FirePropertyChanged("SzabtipHasznalt");
            FirePropertyChanged("SzabtipAranyos");
            FirePropertyChanged("SzabtipFix");
            FirePropertyChanged("SzabtipArFixNev");
        }

        public override void EndEdit()
        {


            // Committing only drops the snapshot; the edits are already in m_Record.
            m_Cache = null;
        }
        #endregion

        #region IDataErrorInfo members

        /// <summary>
        /// Returns the validation message for the named property, or null when it is valid or has
        /// no check.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }

        }

        /// <summary>
        /// Unlike the SulyosFogy version, this raises no notifications and only reports whether the
        /// key and the name both pass.
        /// </summary>
        public bool IsValid()
        {
            return string.IsNullOrEmpty(IsValid("SzabtipAzon")) &&
                      string.IsNullOrEmpty(IsValid("SzabtipMegnev"));
        }

        private string IsValid(string propertyName)
        {
            string hibauz = null;

            switch (propertyName)
            {
                case "SzabtipAzon":
                    // IsNullOrWhiteSpace already covers null, so an empty or blank key fails here.
                    if (this.SzabtipAzon == null || string.IsNullOrWhiteSpace(this.SzabtipAzon))
                    {
                        hibauz = "A szabadság típus azonosító kitöltése kötelező!";
                    }
                    else if (UjSzabtip)
                    {
                        // For a new record, SzabtipExists is queried first. The allowed-code check
                        // below runs anyway, and when it fails its message replaces the duplicate
                        // message, so only one message is returned.
                        if (dbclient.SzabtipExists(this.SzabtipAzon))
                        {
                            hibauz = "Már létező szabadság típus!";
                        }
                        // Unless prgvar.IsPelnevexas is set, only codes in prgvar.FelhSzabtipKodok
                        // may be created.
                        if (!prgvar.IsPelnevexas && !prgvar.FelhSzabtipKodok.Contains(SzabtipAzon))
                        {
                            hibauz = "Csak a 90-99 terjedő szabadság típus kódok adhatók, a többi az Infotékának van fentartva!";
                        }
                    }
                    break;
                case "SzabtipMegnev":
                    // The name is required for both new and existing records; it has no uniqueness
                    // check.
                    if (this.SzabtipMegnev == null || string.IsNullOrWhiteSpace(this.SzabtipMegnev))
                    {
                        hibauz = "A megnevezés kitöltése kötelező!";
                    }
                    break;
            }
            return hibauz;
        }

        /// <summary>
        /// No object-level error is reported; messages come only through the indexer.
        /// </summary>
        public string Error
        {
            get
            {
                return null;
            }


        }
        #endregion

        #region Kivettseg kezelese

        public int KivehetoNap
        {
            get
            {
                return m_KivehetoNap;
            }
            set
            {
                if (m_KivehetoNap == value) return;
                m_KivehetoNap = value;
                FirePropertyChanged("KivehetoNap");
                // MaradtNap is computed from both day counters, so each of their setters also
                // notifies it.
                FirePropertyChanged("MaradtNap");
            }
        }

        public decimal KivehetoOra
        {
            get
            {
                return m_KivehetoOra;
            }
            set
            {
                if (m_KivehetoOra == value) return;
                m_KivehetoOra = value;
                FirePropertyChanged("KivehetoOra");
            }
        }

        public int KivettNap
        {
            get
            {
                return m_KivettNap;
            }
            set
            {
                if (m_KivettNap == value) return;
                m_KivettNap = value;
                FirePropertyChanged("KivettNap");
                FirePropertyChanged("MaradtNap");
            }
        }


        public int MaradtNap
        {
            get
            {
                // Computed on every read with no clamping. For example, 20 available days with 23
                // taken gives -3.
                return m_KivehetoNap - m_KivettNap;
            }
        }

        public decimal KivettOra
        {
            get
            {
                return m_KivettOra;
            }
            set
            {
                if (m_KivettOra == value) return;
                m_KivettOra = value;
                // There is no derived hours property, so only KivettOra itself is notified.
                FirePropertyChanged("KivettOra");

            }
        }
        #endregion
    }
    #endregion
}
