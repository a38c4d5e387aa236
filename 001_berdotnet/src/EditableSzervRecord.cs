/*
 * Wraps an organizational-unit (Szerv) record for editable data binding. Setters write through to
 * the wrapped record and raise change notifications. BeginEdit snapshots the four fields,
 * CancelEdit copies them back and EndEdit drops the snapshot. Validation through the
 * IDataErrorInfo indexer requires a non-blank name.
 */
using System.ComponentModel;
using System.Windows;
using berdotnet;

namespace berdotnet
{
    public class EditableSzervRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// The instance is shared with the caller that passed it in, so edits and rollbacks change
        /// that same object.
        /// </summary>
        private Szerv m_Record;
        /// <summary>
        /// Snapshot taken by BeginEdit. It is null outside an edit.
        /// </summary>
        private Szerv m_Cache;

        /// <summary>
        /// Flag for a new unit. It changes only through UjSzerv, which raises an event when the
        /// value differs.
        /// </summary>
        private bool m_UjSzerv;

        public EditableSzervRecord()
        {
            // An empty Szerv, which fails validation until a name is entered.
            m_Record = new Szerv();
        }

        public EditableSzervRecord(Szerv szerv)
        {
            m_Record = szerv;
        }

        public Szerv Record
        {
            get => m_Record;
        }

        public bool UjSzerv
        {
            get { return m_UjSzerv; }
            set
            {
                if (m_UjSzerv == value) return;
                m_UjSzerv = value;
                FirePropertyChanged("UjSzerv");
            }
        }

        public int SzervKod
        {
            get => m_Record.szerv_kod;
            set
            {
                if (m_Record.szerv_kod == value) return;
                m_Record.szerv_kod = value;
                FirePropertyChanged("SzervKod");
            }
        }

        public string SzervAzon
        {
            get => m_Record.szerv_azon;
            set
            {
                if (m_Record.szerv_azon == value) return;
                m_Record.szerv_azon = value;
                FirePropertyChanged("SzervAzon");
            }
        }

        public string SzervMegnev
        {
            get => m_Record.szerv_megnev;
            set
            {
                if (m_Record.szerv_megnev == value) return;
                m_Record.szerv_megnev = value;
                FirePropertyChanged("SzervMegnev");
            }
        }

        public short? SzervHasznalt
        {
            get => m_Record.szerv_haszn;
            set
            {
                // Null and a value compare unequal, so switching between null and a number raises
                // the event.
                if (m_Record.szerv_haszn == value) return;
                m_Record.szerv_haszn = value;
                FirePropertyChanged("SzervHasznalt");
            }
        }



        #region Framework Overrides

        public override void BeginEdit()
        {
            // Copying into a separate Szerv keeps the snapshot untouched by later edits to
            // m_Record.
            m_Cache = new Szerv()
            {
                szerv_kod = m_Record.szerv_kod,
                szerv_azon = m_Record.szerv_azon,
                szerv_haszn = m_Record.szerv_haszn,
                szerv_megnev = m_Record.szerv_megnev
            };
        }

        /// <summary>
        /// Copies the snapshot values back into the original Szerv instance, which the wrapper
        /// keeps sharing.
        /// </summary>
        public override void CancelEdit()
        {
            // m_Cache is read without a null check, so BeginEdit must have been called first.
            m_Record.szerv_kod = m_Cache.szerv_kod;
            m_Record.szerv_azon = m_Cache.szerv_azon;
            m_Record.szerv_haszn = m_Cache.szerv_haszn;
            m_Record.szerv_megnev = m_Cache.szerv_megnev;
            m_Cache = null;
            // The events follow the copy, so bound controls show the restored values.
            FirePropertyChanged("SzervKod");
            FirePropertyChanged("SzervAzon");
            FirePropertyChanged("SzervHasznalt");
            FirePropertyChanged("SzervMegnev");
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
            // The SzervAzon case never sets an error, so in practice only the name decides the
            // result.
            return string.IsNullOrEmpty(IsValid("SzervMegnev")) && string.IsNullOrEmpty(IsValid("SzervAzon"));
        }

        #endregion
        #region Helpers

        private string IsValid(string propertyName)
        {
            string error = null;

            switch (propertyName)
            {
                case "SzervMegnev":
                    // A name made only of whitespace counts as empty.
                    if (string.IsNullOrWhiteSpace(SzervMegnev))
                    {
                        error = "A szervezeti egység nevének kitöltése kötelező!";
                    }
                    break;

                case "SzervAzon":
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
