/*
 * Wraps an Allamp entity for bound editing. The entity holds three code variants, a name, a name
 * text and an apeh_oep flag stored as 1 or 0 but exposed as a bool. Setters write into the entity
 * and notify. AllampSzov joins the name and the name text with a hyphen. BeginEdit snapshots all
 * six fields, CancelEdit copies them back and notifies, and EndEdit drops the snapshot. Validation
 * requires every code and the name. The three codes are checked with dbclient.AllamkodExists,
 * using kind 0, 1 or 2, and kind 0 is checked only for new records.
 */
using System.ComponentModel;

namespace berdotnet
{
    public class EditableAllampRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private Allamp m_Record;
        private Allamp m_Cache;
        /// <summary>
        /// False unless set through UjAllamp. It limits the Allamkod duplicate check to new records
        /// and is passed into every AllamkodExists call.
        /// </summary>
        private bool m_UjAllamp;
        private berdataprovider dbclient = null;
        public EditableAllampRecord(berdataprovider DBClient)
        {
            // Only the name text is initialised; the codes and name stay null, so their required
            // checks fail until filled.
            m_Record = new Allamp();
            m_Record.allamnev_szov = "";
            dbclient = DBClient;
        }

        public EditableAllampRecord(berdataprovider DBClient, Allamp allamp)
        {
            dbclient = DBClient;
            m_Record = allamp;
        }

        public Allamp Record
        {
            get { return m_Record; }
        }

        public bool UjAllamp
        {
            get { return m_UjAllamp; }
            set
            {
                if (m_UjAllamp == value)
                    return;
                m_UjAllamp = value;
                FirePropertyChanged("UjAllamp");
            }
        }

        public string Allamkod
        {
            get { return m_Record.allamkod; }
            set
            {
                if (m_Record.allamkod == value)
                    return;
                m_Record.allamkod = value;
                FirePropertyChanged("Allamkod");
            }
        }

        public string Allamkod2
        {
            get { return m_Record.allamkod2; }
            set
            {
                if (m_Record.allamkod2 == value)
                    return;
                m_Record.allamkod2 = value;
                FirePropertyChanged("Allamkod2");
            }
        }

        public string AllamkodOep
        {
            get { return m_Record.allamkod_oep; }
            set
            {
                if (m_Record.allamkod_oep == value)
                    return;
                m_Record.allamkod_oep = value;
                FirePropertyChanged("AllamkodOep");
            }
        }

        public string Allamnev
        {
            get { return m_Record.allamnev; }
            set
            {
                if (m_Record.allamnev == value)
                    return;
                m_Record.allamnev = value;
                FirePropertyChanged("Allamnev");
                // AllampSzov is built from this field, so it is re-notified here and in the
                // AllamnevSzov setter.
                FirePropertyChanged("AllampSzov");
            }
        }

        public string AllamnevSzov
        {
            get { return m_Record.allamnev_szov; }
            set
            {
                if (m_Record.allamnev_szov == value)
                    return;
                m_Record.allamnev_szov = value;
                FirePropertyChanged("AllamnevSzov");
                FirePropertyChanged("AllampSzov");
            }
        }

        public string AllampSzov
        {
            // For example, a name "X" and a name text "Y" give "X-Y"; null parts concatenate as
            // empty, so two empty parts give "-".
            get { return m_Record.allamnev + "-" + m_Record.allamnev_szov; }
        }

        public bool ApehOep
        {
            get 
            {
                // Any stored value other than 1 reads as false.
                return (m_Record.apeh_oep == 1);
            }
            set 
            {
                // Writes 1 for true and 0 for false with no equality check, so every assignment
                // notifies.
                if (value)
                    m_Record.apeh_oep = 1;
                    else 
                    m_Record.apeh_oep = 0;
                FirePropertyChanged("ApehOep");
            }
        }

        #region IEditableObject interface
        public override void BeginEdit()
        {
            // Snapshots all six entity fields.
            m_Cache = new Allamp()
            {
                allamkod = m_Record.allamkod,
                allamkod2 = m_Record.allamkod2,
                allamkod_oep = m_Record.allamkod_oep,
                allamnev = m_Record.allamnev,
                allamnev_szov = m_Record.allamnev_szov,
                apeh_oep = m_Record.apeh_oep,
            };
        }

        public override void CancelEdit()
        {
            // Restores by copying the snapshot's values back; ApehOep is notified after the
            // restore so the check box shows the restored flag.
            if (m_Cache.allamkod != null) m_Record.allamkod = m_Cache.allamkod;
            // As in the other wrappers, allamkod is restored only when the snapshot's code is
            // non-null, while the remaining fields are restored unconditionally. BeginEdit must
            // come first, because m_Cache is read without a check.
            m_Record.allamkod2 = m_Cache.allamkod2;
            m_Record.allamkod_oep = m_Cache.allamkod_oep;
            m_Record.allamnev = m_Cache.allamnev;
            m_Record.allamnev_szov = m_Cache.allamnev_szov;
            m_Record.apeh_oep = m_Cache.apeh_oep;
            m_Cache = null;

            // Notifications follow the full restore, so each binding reads restored values.
            FirePropertyChanged("Allamkod");
            FirePropertyChanged("Allamkod2");
            FirePropertyChanged("AllamkodOep");
            FirePropertyChanged("Allamnev");
            FirePropertyChanged("AllamnevSzov");
            FirePropertyChanged("ApehOep");
        }

        public override void EndEdit()
        {
            // Leaves the setters' changes in place and drops the snapshot.
            m_Cache = null;
        }
        #endregion

        #region IDataErrorInfo interface
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }

        public bool IsValid()
        {
            // The && stops at the first failing property, so later checks, and their database
            // queries, are skipped once one fails.
            return (string.IsNullOrEmpty(IsValid("Allamkod")) &&
                string.IsNullOrEmpty(IsValid("Allamkod2")) &&
                string.IsNullOrEmpty(IsValid("AllamkodOep")) &&
                string.IsNullOrEmpty(IsValid("Allamnev")));
        }

        private string IsValid(string propertyName)
        {
            string sResult = null;

            switch (propertyName)
            {
                case "Allamkod":
                    if (string.IsNullOrWhiteSpace(Allamkod))
                        sResult = "Az állampolgárság kód kitöltése kötelező!";
                    else
                        if (UjAllamp)
                    {
                        // Runs only for new records, so UjAllamp is always true in this call; kind
                        // 0 is passed with Allamkod as both the value and the last argument.
                        if (dbclient.AllamkodExists(Allamkod, 0, UjAllamp, Allamkod))
                            sResult = "Már létező állampolgárság kód!";
                    }
                    break;
                case "Allamkod2":
                    if (string.IsNullOrWhiteSpace(Allamkod2))
                        sResult = "Az állampolgárság kód (abev) kitöltése kötelező!";
                    else
                    {
                        // Unlike the main code, the abev and oep codes are queried for both new
                        // and existing records, with kind 1 or 2, the current UjAllamp and
                        // Allamkod as the last argument.
                        if (dbclient.AllamkodExists(Allamkod2, 1, UjAllamp, Allamkod))
                            sResult = "Már létező állampolgárság kód (abev)!";
                    }
                    break;
                case "AllamkodOep":
                    if (string.IsNullOrWhiteSpace(AllamkodOep))
                        sResult = "Az állampolgárság kód (oep) kitöltése kötelező!";
                    else
                    {
                        if (dbclient.AllamkodExists(AllamkodOep, 2, UjAllamp, Allamkod))
                            sResult = "Már létező állampolgárság kód (oep)!";
                    }
                    break;
                case "Allamnev":
                    // The name is only required; it has no uniqueness check.
                    if (string.IsNullOrWhiteSpace(Allamnev))
                        sResult = "Az állam név kitöltése kötelező !";
                    break;
                default:
                    break;
            }
            return sResult;
        }

        public string Error
        {
            // Always null, so only per-property messages are shown.
            get { return null; }
        }
        #endregion
    }
}
