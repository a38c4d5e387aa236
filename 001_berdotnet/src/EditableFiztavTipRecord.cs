/*
 * Exposes a FiztavTip record as change-notifying properties, with a snapshot from BeginEdit that
 * CancelEdit can restore. The identifier and the description are required. The identifier is
 * checked for duplicates through the data provider only when UjFiztavTip marks the record as new.
 */
using System.ComponentModel;

namespace berdotnet
{
    public class EditableFiztavTipRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// m_Record is the live wrapped object. m_Cache holds the two fields copied by BeginEdit
        /// until the edit ends or is cancelled.
        /// </summary>
        private FiztavTip m_Record = null;
        private FiztavTip m_Cache = null;

        private bool m_UjFiztavTip = false;

        private berdataprovider dbclient = null;

        public EditableFiztavTipRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new FiztavTip();
        }

        /// <summary>
        /// Wraps the passed instance directly, so changes are visible to anyone else holding it.
        /// </summary>
        public EditableFiztavTipRecord(berdataprovider DBClient, FiztavTip fiztav)
        {
            dbclient = DBClient;
            m_Record = fiztav;
        }

        public FiztavTip Record {  get { return m_Record; } }

        public bool UjFiztavTip
        {
            get { return m_UjFiztavTip; }
            set
            {
                if (m_UjFiztavTip == value) return;

                m_UjFiztavTip = value;
                FirePropertyChanged("UjFiztavTip");
            }
        }

        public string FiztavAzon
        {
            get
            {
                return m_Record.fiztav_azon;
            }

            set
            {
                if (m_Record.fiztav_azon == value) return;

                m_Record.fiztav_azon = value;
                FirePropertyChanged("FiztavAzon");
            }
        }

        public string FiztavMegnev
        {
            get
            {
                return m_Record.fiztav_megnev;
            }

            set
            {
                if (m_Record.fiztav_megnev == value) return;

                m_Record.fiztav_megnev = value;
                FirePropertyChanged("FiztavMegnev");
            }
        }

        /// <summary>
        /// Copies both fields into a separate FiztavTip as the restore point.
        /// </summary>
        public override void BeginEdit()
        {
            m_Cache = new FiztavTip()
            {
                fiztav_azon = m_Record.fiztav_azon,
                fiztav_megnev = m_Record.fiztav_megnev
            };

        }

        /// <summary>
        /// Restores the values saved by BeginEdit into the record. Without a BeginEdit first,
        /// nothing changes.
        /// </summary>
        public override void CancelEdit()
        {
            if (m_Cache == null) return;
            // A null cached identifier leaves the current identifier unchanged, whereas the
            // description is always restored, even to null.
            if (m_Cache.fiztav_azon != null) m_Record.fiztav_azon = m_Cache.fiztav_azon;
            m_Record.fiztav_megnev = m_Cache.fiztav_megnev;
            m_Cache = null;
            FirePropertyChanged("FiztavAzon");
            FirePropertyChanged("FiztavMegnev");

        }

        /// <summary>
        /// Keeps the edited values and discards the restore point.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
        }

        public string this[string propertyName] { get { return IsValid(propertyName); } }

        /// <summary>
        /// True only when both fields pass. For a new record, the identifier must also be absent
        /// according to dbclient.
        /// </summary>
        public bool IsValid() { return string.IsNullOrEmpty(IsValid("FiztavAzon")) && string.IsNullOrEmpty(IsValid("FiztavMegnev")); }

        private string IsValid(string propertyName)
        {
            string validationText = null;
            switch (propertyName)
            {
                case "FiztavAzon":
                    if (string.IsNullOrWhiteSpace(FiztavAzon))
                    {
                        validationText = "A fizetett távollét típus azonosító kitöltése kötelező!";
                    }
                    else
                    {
                        // Existing records skip the lookup, so their own stored identifier is not
                        // reported as a duplicate.
                        if (UjFiztavTip)
                        {
                            if (dbclient.FiztavTipExists(FiztavAzon))
                            {
                                validationText = "Már létező fizetett távollét típus!";
                            }
                        }
                    }
                    break;
                case "FiztavMegnev":
                    if (string.IsNullOrWhiteSpace(FiztavMegnev))
                    {
                        validationText = "A megnevezés kitöltése kötelező!";
                    }
                    break;
            }

            return validationText;
        }

        /// <summary>
        /// Always null; only per-property messages are reported.
        /// </summary>
        public string Error
        {
            get
            {
                return null;
            }
        }
    }
}
