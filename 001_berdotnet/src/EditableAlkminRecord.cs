/*
 * Wraps an Alkmin entity holding a code, a name and a usage flag for bound editing. Setters write
 * straight into the entity and raise notifications. BeginEdit snapshots the three fields,
 * CancelEdit copies them back and notifies, and EndEdit drops the snapshot. Validation requires a
 * non-blank code and name. It also asks dbclient.AlkminExists whether the code is already taken,
 * but only for records flagged as new through UjAlkmin.
 */
using System.ComponentModel;

namespace berdotnet
{
    public class EditableAlkminRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private Alkmin m_Record;
        private Alkmin m_Cache;
        /// <summary>
        /// False unless set through UjAlkmin; it decides whether the code is checked for
        /// duplicates.
        /// </summary>
        private bool m_UjAlkmin;
        berdataprovider dbclient = null;

        public EditableAlkminRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            // All fields keep Alkmin defaults, so the required-field checks fail until code and
            // name are typed.
            m_Record = new Alkmin();
        }

        public EditableAlkminRecord(berdataprovider DBClient, Alkmin alkmin)
        {
            dbclient = DBClient;
            m_Record = alkmin;
        }

        public Alkmin Record
        {
            get { return m_Record; }
        }

        public bool UjAlkmin
        {
            get { return m_UjAlkmin; }
            set
            {
                if (m_UjAlkmin == value)
                    return;
                m_UjAlkmin = value;
                FirePropertyChanged("UjAlkmin");
            }
        }

        public string AlkminKod
        {
            get { return m_Record.alkmin_kod; }
            set
            {
                if (m_Record.alkmin_kod == value)
                    return;
                m_Record.alkmin_kod = value;
                FirePropertyChanged("AlkminKod");
            }
        }

        public string AlkminMegnev
        {
            get { return m_Record.alkmin_megnev; }
            set
            {
                if (m_Record.alkmin_megnev == value)
                    return;
                m_Record.alkmin_megnev = value;
                FirePropertyChanged("AlkminMegnev");
            }
        }

        public short? AlkminHasznalt
        {
            get { return m_Record.alkmin_haszn; }
            set
            {
                if (m_Record.alkmin_haszn == value)
                    return;
                m_Record.alkmin_haszn = value;
                FirePropertyChanged("AlkminHasznalt");
            }
        }



        #region IEditableObject interface
        public override void BeginEdit()
        {
            // Snapshots the three fields that the wrapper exposes.
            m_Cache = new Alkmin()
            {
                alkmin_kod = m_Record.alkmin_kod,
                alkmin_megnev = m_Record.alkmin_megnev,
                alkmin_haszn = m_Record.alkmin_haszn,
            };
        }

        /// <summary>
        /// The code is restored only when the snapshot's code is non-null; for example, BeginEdit
        /// on a record with no code, then typing one and canceling, leaves the typed code in place.
        /// </summary>
        public override void CancelEdit()
        {
            // Copies the snapshot values back into the same Record object that callers hold.
            if (m_Cache.alkmin_kod != null) m_Record.alkmin_kod = m_Cache.alkmin_kod;
            // Name and usage flag are restored unconditionally, even to null.
            m_Record.alkmin_megnev = m_Cache.alkmin_megnev;
            m_Record.alkmin_haszn = m_Cache.alkmin_haszn;
            m_Cache = null;

            // Notifications come after the restore so bindings read the restored values.
            FirePropertyChanged("AlkminKod");
            FirePropertyChanged("AlkminMegnev");
            FirePropertyChanged("AlkminHasznalt");
        }

        public override void EndEdit()
        {
            // Keeps the edits already written and discards the snapshot.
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
            // The && stops at the first failing property, so the name check is skipped when the
            // code fails; the result is false either way.
            return (string.IsNullOrEmpty(IsValid("AlkminKod")) && 
                string.IsNullOrEmpty(IsValid("AlkminMegnev")));
        }

        private string IsValid(string propertyName)
        {
            string sResult = null;
            switch (propertyName)
            {
                case "AlkminKod":
                    // Whitespace-only input counts as missing.
                    if (string.IsNullOrWhiteSpace(AlkminKod))
                        sResult = "Az alkalmazás minnőség kód kitöltése kötelező!";
                    else
                        if (UjAlkmin)
                    {
                        // Queried only when UjAlkmin is true, so an existing record's code is
                        // never checked against the database; each validation pass for a new
                        // record repeats this query.
                        if (dbclient.AlkminExists(AlkminKod))
                            sResult = "Már létező alkalmazás minőség kód!";
                    }
                    break;
                case "AlkminMegnev":
                    if (string.IsNullOrWhiteSpace(AlkminMegnev))
                        sResult = "A megnevezés kitöltése kötelező!";
                    break;
                default:
                    break;
            }
            return sResult;
        }

        public string Error
        {
            // Always null; only per-property messages are reported.
            get { return null; }
        }
        #endregion
    }
}
