/*
 * Wraps a Beoszta schedule record for editing in a bound view. The record holds a key, a name, a
 * note and default hours. Setters write into the record and raise change notifications, and
 * BeginEdit snapshots all four fields so CancelEdit can copy them back. Only the name is
 * validated. It must not be blank, and the data provider must not report it as already used; that
 * lookup also receives the new-record flag and the key.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableBeosztasRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        Beoszta m_Record;
        Beoszta m_Cache;
        /// <summary>
        /// True for a record built by the first constructor and false for a wrapped one. It is
        /// passed to the name uniqueness check.
        /// </summary>
        bool m_UjBeosztas;

        berdataprovider dbclient = null;

        public EditableBeosztasRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new Beoszta();
            // A new schedule starts with key 0 and an empty name, so it fails validation until it
            // is named.
            m_Record.beosztas_azon = 0;
            m_Record.beosztas_nev = string.Empty;
            m_UjBeosztas = true;
        }

        public EditableBeosztasRecord(berdataprovider DBClient, Beoszta beoszt)
        {
            dbclient = DBClient;
            m_Record = beoszt;
            // A wrapped record counts as existing, which changes what the uniqueness check is
            // told.
            m_UjBeosztas = false;
        }

        public Beoszta Record { get { return m_Record; } }

        public bool UjBeosztas
        {
            get
            {
                return m_UjBeosztas;
            }
            set
            {
                if (m_UjBeosztas == value)
                    return;

                m_UjBeosztas = value;
                FirePropertyChanged("UjBeosztas");
            }
        }

        public string BeosztasNev
        {
            get
            {
                return m_Record.beosztas_nev;
            }
            set
            {
                if (m_Record.beosztas_nev == value)
                    return;

                m_Record.beosztas_nev = value;
                FirePropertyChanged("BeosztasNev");
            }
        }

        public int BeosztasAzon
        {
            get
            {
                return m_Record.beosztas_azon;
            }
            set
            {
                if (m_Record.beosztas_azon == value)
                    return;

                m_Record.beosztas_azon = value;
                FirePropertyChanged("BeosztasAzon");
            }
        }

        public string BeosztasMegjegyz
        {
            get
            {
                return m_Record.beosztas_megjegyz;
            }
            set
            {
                if (m_Record.beosztas_megjegyz == value)
                    return;

                m_Record.beosztas_megjegyz = value;
                FirePropertyChanged("BeosztasMegjegyz");
            }
        }

        public decimal? BeosztasOra
        {
            get
            {
                return m_Record.beosztas_ora;
            }
            set
            {
                if (m_Record.beosztas_ora == value)
                    return;

                m_Record.beosztas_ora = value;
                FirePropertyChanged("BeosztasOra");
            }
        }

        public override void BeginEdit()
        {
            // The snapshot includes the key, so CancelEdit restores it as well.
            m_Cache = new Beoszta
            {
                beosztas_azon = m_Record.beosztas_azon,
                beosztas_nev = m_Record.beosztas_nev,
                beosztas_megjegyz = m_Record.beosztas_megjegyz,
                beosztas_ora = m_Record.beosztas_ora
            };
        }

        public override void CancelEdit()
        {
            // The edited fields are announced after the copy back, so bound controls show the restored values.
            m_Record.beosztas_azon = m_Cache.beosztas_azon;
            m_Record.beosztas_nev = m_Cache.beosztas_nev;
            m_Record.beosztas_megjegyz = m_Cache.beosztas_megjegyz;
            m_Record.beosztas_ora = m_Cache.beosztas_ora;
            // Dropping the snapshot ends the edit. A further CancelEdit needs a new BeginEdit
            // first, because the snapshot is read without a check.
            m_Cache = null;
            FirePropertyChanged("BeosztasNev");
            FirePropertyChanged("BeosztasMegjegyz");
            FirePropertyChanged("BeosztasOra");
        }

        public override void EndEdit()
        {
            // Committing keeps the edited values and only discards the snapshot.
            m_Cache = null;
        }

        #region IDataErrorInfo Members

        public string this[string propertyName]
        {
            get { return this.IsValid(propertyName); }
        }

        public bool IsValid()
        {
            // Validity depends only on the name. The note and the hours are never checked.
            return String.IsNullOrEmpty(IsValid("BeosztasNev"));
        }

        private string IsValid(string propertyName)
        {
            string status = null;
            switch (propertyName)
            {
                case "BeosztasNev":
                    // A name made only of whitespace counts as missing, and the database is not
                    // queried for it.
                    if (string.IsNullOrWhiteSpace(BeosztasNev))
                    {
                        status = "A név kitöltése kötelező!";
                    } else
                    {
                        // The database lookup receives the name, the new-record flag and the
                        // current key.
                        if (dbclient.BeosztasExists(BeosztasNev, UjBeosztas, Record.beosztas_azon))
                        {
                            status = "Már létező beosztás név!";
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
