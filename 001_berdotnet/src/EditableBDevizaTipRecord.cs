/*
 * Wraps a BDevizaTip record for editing in a bound view. Property setters write straight into the
 * wrapped record and raise change notifications. BeginEdit snapshots the three record fields so
 * that CancelEdit can restore them, and EndEdit discards the snapshot. The IDataErrorInfo indexer
 * returns one message per property. The display name is built from both name fields, so each name
 * setter also announces it. Validating the identifier of a new entry asks the data provider
 * whether that identifier already exists.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// BeginEdit, CancelEdit and EndEdit override ModelBase members. The indexer and Error
    /// implement IDataErrorInfo.
    /// </summary>
    public class EditableBDevizaTipRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// Every property reads and writes this record directly.
        /// </summary>
        BDevizaTip m_Record;
        /// <summary>
        /// Filled by BeginEdit and cleared by EndEdit or CancelEdit.
        /// </summary>
        BDevizaTip m_Cache;
        /// <summary>
        /// No constructor sets this flag, so it stays false until the caller sets UjDevizaTip. Only
        /// when it is true does validation query the database for the identifier.
        /// </summary>
        bool m_UjDevizaTip;

        berdataprovider dbclient = null;

        public EditableBDevizaTipRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            // Both names start empty, so a fresh record fails validation until the user fills them
            // in.
            m_Record = new BDevizaTip();

            m_Record.devrovnev = string.Empty;
            m_Record.devnev = string.Empty;
        }

        public EditableBDevizaTipRecord(berdataprovider DBClient, BDevizaTip devtip)
        {
            dbclient = DBClient;
            m_Record = devtip;
        }


        public BDevizaTip Record { get { return m_Record; } }

        public bool UjDevizaTip
        {
            get
            {
                return m_UjDevizaTip;
            }
            set
            {
                if (m_UjDevizaTip == value)
                    return;

                m_UjDevizaTip = value;
                FirePropertyChanged("UjDevizaTip");
            }
        }

        public string DevrovNev
        {
            get
            {
                return m_Record.devrovnev;
            }
            set
            {
                if (m_Record.devrovnev == value)
                    return;

                m_Record.devrovnev = value;
                FirePropertyChanged("DevrovNev");
                // DevDispNev is computed from both names, so it is announced whenever either one
                // changes.
                FirePropertyChanged("DevDispNev");
            }
        }

        public string DevDispNev
        {
            get
            {
                // Example: devnev "Euro" and devrovnev "EUR" give "Euro (EUR)".
                return m_Record.devnev + " (" + m_Record.devrovnev + ")";
            }
        }

        public string DevNev
        {
            get
            {
                return m_Record.devnev;
            }
            set
            {
                if (m_Record.devnev == value)
                    return;

                m_Record.devnev = value;
                FirePropertyChanged("DevNev");
                FirePropertyChanged("DevDispNev");
            }
        }

        public override void BeginEdit()
        {
            // The snapshot also copies hasznalt, which no property here exposes, so a cancel
            // restores it as well.
            m_Cache = new BDevizaTip
            {
                devrovnev = m_Record.devrovnev,
                devnev = m_Record.devnev,
                hasznalt = m_Record.hasznalt
            };
        }

        public override void CancelEdit()
        {
            // CancelEdit reads the snapshot without checking it, so BeginEdit must run first.
            m_Record.devrovnev = m_Cache.devrovnev;
            m_Record.devnev = m_Cache.devnev;
            m_Record.hasznalt = m_Cache.hasznalt;
            m_Cache = null;
            FirePropertyChanged("DevrovNev");
            FirePropertyChanged("DevNev");
            FirePropertyChanged("DevDispNev");
        }

        public override void EndEdit()
        {
            // Committing keeps the record as edited and only discards the snapshot.
            m_Cache = null;
        }

        #region IDataErrorInfo Members

        public string this[string propertyName]
        {
            get { return this.IsValid(propertyName); }
        }

        public bool IsValid()
        {
            // The record is valid only when both name checks return no message.
            return String.IsNullOrEmpty(IsValid("DevrovNev")) && String.IsNullOrEmpty(IsValid("DevNev")) ;
        }

        private string IsValid(string propertyName)
        {
            string status = null;
            switch (propertyName)
            {
                case "DevrovNev":
                    // Input made only of whitespace counts as empty.
                    if (string.IsNullOrWhiteSpace(DevrovNev))
                    {
                        status = "A deviza típus kitöltése kötelező!";
                    } else
                    {
                        // The existence query runs only for a new entry, so editing an existing
                        // entry never triggers the duplicate check.
                        if (UjDevizaTip)
                        {
                            if (dbclient.DevrovNevExists(DevrovNev))
                            {
                                status = "Már létező deviza típus azonosító!";
                            }
                        }
                    }
                    break;
                case "DevNev":
                    if (string.IsNullOrWhiteSpace(DevNev)) 
                    {
                        status = "Név kitöltése kötelező!";
                    }
                    break;
            }

            // Property names not handled above return null, which means valid.
            return status;
        }

        #endregion

        #region IDataErrorInfo Members

        /// <summary>
        /// No record-level error is reported. All messages come per property through the indexer.
        /// </summary>
        public string Error { get { return null; } }

        #endregion
    }
}
