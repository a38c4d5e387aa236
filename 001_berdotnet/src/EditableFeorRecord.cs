/*
 * Exposes a Feor08 record as change-notifying properties, with a snapshot for cancelling edits and
 * IDataErrorInfo validation. The code and the description are required. A duplicate code is looked
 * up through the data provider only when UjFeor marks the record as new, and callers must set that
 * flag for the check to run.
 */
using System.ComponentModel;

namespace berdotnet
{
    public class EditableFeorRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// m_Record is the live wrapped object. m_Cache is the copy taken by BeginEdit and cleared
        /// by CancelEdit or EndEdit.
        /// </summary>
        private Feor08 m_Record = null;
        private Feor08 m_Cache = null;

        private bool m_UjFeor = false;

        private berdataprovider dbclient = null;

        public EditableFeorRecord( berdataprovider DBClient)
        {
            dbclient = DBClient;
            // A new record gets no initial values, so its string fields keep whatever Feor08 gives
            // them by default.
            m_Record = new Feor08();
        }

        public EditableFeorRecord(berdataprovider DBClient, Feor08 feor)
        {
            dbclient = DBClient;
            m_Record = feor;
        }

        public Feor08 Record {  get { return m_Record; } }

        public bool UjFeor
        {
            get { return m_UjFeor; }
            set
            {
                if (m_UjFeor == value) return;

                m_UjFeor = value;
                FirePropertyChanged("UjFeor");
            }
        }

        public string FeorKod
        {
            get
            {
                return m_Record.feor_kod;
            }

            set
            {
                if (m_Record.feor_kod == value) return;

                m_Record.feor_kod = value;
                FirePropertyChanged("FeorKod");
            }
        }

        public string FeorMegnev
        {
            get
            {
                return m_Record.feor_megnev;
            }

            set
            {
                if (m_Record.feor_megnev == value) return;

                m_Record.feor_megnev = value;
                FirePropertyChanged("FeorMegnev");
            }
        }

        /// <summary>
        /// The nullable comparison treats two nulls as equal, so setting null on an already-null
        /// value raises nothing.
        /// </summary>
        public short? FeorHasznalt
        {
            get
            {
                return m_Record.feor_haszn;
            }
            set
            {
                
                if (m_Record.feor_haszn == value) return;

                m_Record.feor_haszn = value;
                FirePropertyChanged("FeorHasznalt");
            }
        }

        /// <summary>
        /// Copies all three fields into a separate Feor08 so the values can be restored on cancel.
        /// </summary>
        public override void BeginEdit()
        {
            m_Cache = new Feor08()
            {
                feor_kod = m_Record.feor_kod,
                feor_megnev = m_Record.feor_megnev,
                feor_haszn = m_Record.feor_haszn
            };

        }

        /// <summary>
        /// Restores by copying the cached values back into the same object.
        /// </summary>
        public override void CancelEdit()
        {
            // A null cached code leaves the current code in place. A record that started with no
            // code keeps whatever code was typed before the cancel.
            if (m_Cache.feor_kod != null) m_Record.feor_kod = m_Cache.feor_kod;
            m_Record.feor_megnev = m_Cache.feor_megnev;
            m_Record.feor_haszn = m_Cache.feor_haszn;
            m_Cache = null;
            // All three names are raised because the values behind them may have been restored.
            FirePropertyChanged("FeorKod");
            FirePropertyChanged("FeorMegnev");
            FirePropertyChanged("FeorHasznalt");

        }

        /// <summary>
        /// Keeps the current values and discards the snapshot.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
        }

        public string this[string propertyName] { get { return IsValid(propertyName); } }

        /// <summary>
        /// True only when both the code and the description pass. For a new record, this includes
        /// the duplicate lookup.
        /// </summary>
        public bool IsValid() { return string.IsNullOrEmpty(IsValid("FeorKod")) && string.IsNullOrEmpty(IsValid("FeorMegnev")); }

        private string IsValid(string propertyName)
        {
            string validationText = null;
            switch (propertyName)
            {
                case "FeorKod":
                    if (string.IsNullOrWhiteSpace(FeorKod))
                    {
                        validationText = "A FEOR kód kitöltése kötelező!";
                    }
                    else
                    {
                        // The lookup runs only for new records, so an existing record is not
                        // flagged against its own stored code.
                        if (UjFeor)
                        {
                            if (dbclient.FeorExists(FeorKod))
                            {
                                validationText = "Már létező FEOR kód!";
                            }
                        }
                    }
                    break;
                case "FeorMegnev":
                    if (string.IsNullOrWhiteSpace(FeorMegnev))
                    {
                        validationText = "A megnevezés kitöltése kötelező!";
                    }
                    break;
            }

            return validationText;
        }

        public string Error
        {
            get
            {
                return null;
            }
        }
    }
}
