/*
 * Wraps a Berez record for editing in a bound view. The record holds a code, a name and a nullable
 * berez_haszn value. Setters write into the record and raise change notifications. BeginEdit
 * snapshots the three fields, and CancelEdit restores them only when a snapshot exists. Only the
 * name is validated: it must not be blank, and the data provider must not report it as already
 * used. That check receives the UjBerez flag and the code.
 */
using System.ComponentModel;

namespace berdotnet
{
    public class EditableBerezRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        Berez m_Record;
        Berez m_Cache;
        /// <summary>
        /// Neither constructor sets this flag, so it is false until the caller sets UjBerez.
        /// </summary>
        bool m_UjBerez;

        berdataprovider dbclient = null;

        public EditableBerezRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            // No fields are preset here, unlike the other wrappers that start with an empty name.
            m_Record = new Berez();
        }

        public EditableBerezRecord(berdataprovider DBClient, Berez berez)
        {
            dbclient = DBClient;
            // The given record is wrapped as it is, and UjBerez keeps its false default.
            m_Record = berez;
        }

        public Berez Record { get { return m_Record; } }

        public bool UjBerez
        {
            get
            {
                return m_UjBerez;
            }
            set
            {
                if (m_UjBerez == value)
                    return;

                m_UjBerez = value;
                FirePropertyChanged("UjBerez");
            }
        }

        public string BerezMegnev
        {
            get
            {
                return m_Record.berez_megnev;
            }
            set
            {
                if (m_Record.berez_megnev == value)
                    return;

                m_Record.berez_megnev = value;
                FirePropertyChanged("BerezMegnev");
            }
        }

        public int BerezKod
        {
            get
            {
                return m_Record.berez_kod;
            }
            set
            {
                if (m_Record.berez_kod == value)
                    return;

                m_Record.berez_kod = value;
                FirePropertyChanged("BerezKod");
            }
        }

        public short? BerezHasznalt
        {
            get
            {
                return m_Record.berez_haszn;
            }
            set
            {
                if (m_Record.berez_haszn == value)
                    return;

                m_Record.berez_haszn = value;
                FirePropertyChanged("BerezHasznalt");
            }
        }

        public override void BeginEdit()
        {
            // The snapshot also copies the code and the usage value, so a cancel restores them
            // along with the name.
            m_Cache = new Berez
            {
                berez_kod = m_Record.berez_kod,
                berez_megnev = m_Record.berez_megnev,
                berez_haszn = m_Record.berez_haszn
            };
        }

        public override void CancelEdit()
        {
            // The snapshot values are copied back into the record; without a prior BeginEdit
            // there is nothing to restore.
            if (m_Cache == null)
                return;
            m_Record.berez_kod = m_Cache.berez_kod;
            m_Record.berez_megnev = m_Cache.berez_megnev;
            m_Record.berez_haszn = m_Cache.berez_haszn;
            // Clearing the snapshot makes a repeated CancelEdit do nothing.
            m_Cache = null;
            FirePropertyChanged("BerezKod");
            FirePropertyChanged("BerezMegnev");
            FirePropertyChanged("BerezHasznalt");
        }

        public override void EndEdit()
        {
            // Commits by discarding the snapshot, and the values stay as edited.
            m_Cache = null;
        }

        #region IDataErrorInfo Members

        public string this[string propertyName]
        {
            get { return this.IsValid(propertyName); }
        }

        public bool IsValid()
        {
            // Only the name decides validity.
            return string.IsNullOrEmpty(IsValid("BerezMegnev"));
        }

        private string IsValid(string propertyName)
        {
            string status = null;
            switch (propertyName)
            {
                case "BerezMegnev":
                    // A name made only of whitespace counts as missing, and the database is
                    // queried only for a non-blank name.
                    if (string.IsNullOrWhiteSpace(BerezMegnev))
                    {
                        status = "A megnevezés kitöltése kötelező!";
                    } 
                    else
                    {
                        // The lookup receives the name, the UjBerez flag and the record's code.
                        if (dbclient.BerezExists(BerezMegnev, UjBerez, Record.berez_kod))
                        {
                            status = "Már létező bérezés mód!";
                        }
                    }
                    break;
            }

            // Other property names return null.
            return status;
        }

        #endregion

        #region IDataErrorInfo Members

        /// <summary>
        /// The record-level Error is always null.
        /// </summary>
        public string Error { get { return null; } }

        #endregion
    }
}
