/*
 * Wraps a contract-type (Szerztip) record for editable data binding. Setters write through to the
 * record and raise change notifications, and the edit methods snapshot, restore or drop the four
 * fields. Validation requires a non-blank name and asks the provider whether that name already
 * exists, passing along the new-type flag and this record's code.
 */
using System.ComponentModel;
using System.Windows;
using berdotnet;


namespace berdotnet
{
    public class EditableSzerztipRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// The instance is shared with the caller, so edits and rollbacks change that same object.
        /// </summary>
        private Szerztip m_Record;
        /// <summary>
        /// Snapshot taken by BeginEdit. It is null outside an edit.
        /// </summary>
        private Szerztip m_Cache;

        private bool m_UjSzerztip;

        private berdataprovider dbclient = null;

        public EditableSzerztipRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new Szerztip();
            // A new type starts with empty text instead of null.
            m_Record.szerztip_szov = string.Empty;
        }

        public EditableSzerztipRecord(berdataprovider DBClient, Szerztip szerztip)
        {
            dbclient = DBClient;
            m_Record = szerztip;
        }

        public Szerztip Record
        {
            get => m_Record;
        }

        /// <summary>
        /// This flag is passed to SzerztipExists during name validation.
        /// </summary>
        public bool UjSzerztip
        {
            get { return m_UjSzerztip; }
            set
            {
                if (m_UjSzerztip == value) return;
                m_UjSzerztip = value;
                FirePropertyChanged("UjSzerztip");
            }
        }


        /// <summary>
        /// There is no setter, so the code cannot be edited through this wrapper.
        /// </summary>
        public int SzerztipKod
        {
            get => m_Record.szerztip_kod;
        }

        public string SzerztipMegnev
        {
            get => m_Record.szerztip_megnev;
            set
            {
                if (m_Record.szerztip_megnev == value) return;
                m_Record.szerztip_megnev = value;
                FirePropertyChanged("SzerztipMegnev");
            }
        }

        public string SzerztipSzov
        {
            get => m_Record.szerztip_szov;
            set
            {
                if (m_Record.szerztip_szov == value) return;
                m_Record.szerztip_szov = value;
                FirePropertyChanged("SzerztipSzov");
            }
        }

        public short? SzerztipHasznalt
        {
            get => m_Record.szerztip_haszn;
            set
            {
                if (m_Record.szerztip_haszn == value) return;
                m_Record.szerztip_haszn = value;
                FirePropertyChanged("SzerztipHasznalt");
            }
        }



        #region Framework Overrides

        public override void BeginEdit()
        {
            // Copying into a separate Szerztip keeps the snapshot untouched by later edits.
            m_Cache = new Szerztip()
            {
                szerztip_kod = m_Record.szerztip_kod,
                szerztip_megnev = m_Record.szerztip_megnev,
                szerztip_szov = m_Record.szerztip_szov,
                szerztip_haszn = m_Record.szerztip_haszn
            };
        }

        /// <summary>
        /// The snapshot's values are copied back into the record. The code is not re-raised
        /// because it cannot change.
        /// </summary>
        public override void CancelEdit()
        {
            // m_Cache is read without a null check, so BeginEdit must have been called first.
            m_Record.szerztip_kod = m_Cache.szerztip_kod;
            m_Record.szerztip_megnev = m_Cache.szerztip_megnev;
            m_Record.szerztip_szov = m_Cache.szerztip_szov;
            m_Record.szerztip_haszn = m_Cache.szerztip_haszn;
            m_Cache = null;
            FirePropertyChanged("SzerztipMegnev");
            FirePropertyChanged("SzerztipSzov");
            FirePropertyChanged("SzerztipHasznalt");
        }

        public override void EndEdit()
        {
            // Edits already live in m_Record, so committing only drops the snapshot.
            m_Cache = null;
        }

        public string this[string propertyName]
        {
            // Returns null when the named property has no error, or its message.
            get { return IsValid(propertyName); }

        }

        public bool IsValid()
        {
            // Only the name is validated.
            return string.IsNullOrEmpty(IsValid("SzerztipMegnev"));
        }

        #endregion
        #region Helpers

        private string IsValid(string propertyName)
        {
            string error = null;

            switch (propertyName)
            {
                case "SzerztipMegnev":
                    // A name made only of whitespace counts as empty, and the provider is not
                    // asked.
                    if (string.IsNullOrWhiteSpace(SzerztipMegnev))
                    {
                        error = "A megnevezés kitöltése kötelező!";
                    }
                    else
                    {
                        // The provider receives the name together with the new-type flag and this
                        // record's code. A true result rejects the name as already existing.
                        if (dbclient.SzerztipExists(SzerztipMegnev, UjSzerztip, Record.szerztip_kod))
                        {
                            error = "Már létező szerződés típus!";
                        }
                    }
                    break;
            }


            return error;
        }
        #endregion
        #region IDataErrorInfo Members

        public string Error
        {
            // Always null. Errors are reported per property only.
            get { return null; }
        }


        #endregion

    }


}
