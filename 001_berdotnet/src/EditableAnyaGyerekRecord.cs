/*
 * Wraps one AnyaGyerek row, which links a dependant to an employee's allowance, for editing in a
 * bound view. The first constructor starts a new row holding only the employee and allowance keys.
 * The second wraps an existing row and remembers its dependant id. BeginEdit snapshots the three
 * key fields, and CancelEdit copies them back and raises change events so bindings refresh.
 * Validation, through the indexer or IsValid(ref), rejects a zero dependant id and asks the data
 * provider about duplicates.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableAnyaGyerekRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private AnyaGyerek m_Record;
        private AnyaGyerek m_Cache;
        private bool m_UjAnyaGyerek;
        /// <summary>
        /// Dependant id as last saved. It is compared with the current id so that an unchanged
        /// existing row skips the duplicate lookup. It stays 0 for a new row until UjAnyaGyerek is
        /// set to false.
        /// </summary>
        private int m_MentettHozzatAzon;
        private bool m_InEditMode = false;
        private berdataprovider dbclient = null;
        private DateTime? m_adokedvtol = default(DateTime?);
        private DateTime? m_adokedvig = default(DateTime?);
        public EditableAnyaGyerekRecord(berdataprovider DBClient, int DolgKod, int AkedvAzon, DateTime? akedvtol, DateTime? akedvig)
        {
            dbclient = DBClient;
            m_Record = new AnyaGyerek();
            m_Record.dolg_kod = DolgKod;
            m_Record.anyakedv_azon = AkedvAzon;
            m_InEditMode = false;
            m_UjAnyaGyerek = true;
            m_adokedvtol = akedvtol;
            m_adokedvig = akedvig;

        }
        public EditableAnyaGyerekRecord(berdataprovider DBClient, AnyaGyerek anyagyerek, DateTime? akedvtol, DateTime? akedvig)
        {
            dbclient = DBClient;
            m_Record = anyagyerek;
            m_MentettHozzatAzon = anyagyerek.hozzat_azon;
            m_InEditMode = false;
            m_UjAnyaGyerek = false;
            m_adokedvtol = akedvtol;
            m_adokedvig = akedvig;
        }

        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public AnyaGyerek Record
        {
            get { return m_Record; }
        }

        public bool UjAnyaGyerek
        {
            get { return m_UjAnyaGyerek; }
            set
            {
                if (m_UjAnyaGyerek == value) return;
                m_UjAnyaGyerek = value;
                // Turning the new flag off makes the current dependant id the baseline. Example:
                // saved with id 5 and then edited to 7, the duplicate check runs for 7; edited
                // back to 5, the check is skipped.
                if (!value) m_MentettHozzatAzon = m_Record.hozzat_azon;
                FirePropertyChanged("UjAnyaGyerek");
            }
        }

        public int HozzatAzon
        {
            get { return m_Record.hozzat_azon; }
            set
            {
                if (m_Record.hozzat_azon == value) return;
                m_Record.hozzat_azon = value;
                FirePropertyChanged("HozzatAzon");
                // HozzatNev is derived from the id, so its binding is told to refresh as well.
                FirePropertyChanged("HozzatNev");
            }
        }
        public string HozzatNev
        {
            get
            {
                // Id 0 means no dependant is chosen, so there is no lookup. Otherwise every read
                // queries the data provider for the name.
                if (m_Record.hozzat_azon == 0) return "";
                else return dbclient.HozzatNevForCskedv(m_Record.hozzat_azon);
            }
        }
        #region IEditableObject Members
        /// <summary>
        /// Snapshots only the three key fields and leaves InEditMode unchanged. CancelEdit reads
        /// this snapshot back.
        /// </summary>
        public override void BeginEdit()
        {
            m_Cache = new AnyaGyerek()
            {
                dolg_kod = m_Record.dolg_kod,
                hozzat_azon = m_Record.hozzat_azon,
                anyakedv_azon = m_Record.anyakedv_azon
            };

        }

        /// <summary>
        /// Refreshes BakhminValt, which this class does not define. It needs a prior BeginEdit.
        /// </summary>
        public override void CancelEdit()
        {
            m_Record.dolg_kod = m_Cache.dolg_kod;
            m_Record.hozzat_azon = m_Cache.hozzat_azon;
            m_Record.anyakedv_azon = m_Cache.anyakedv_azon;
            m_Cache = null;
            FirePropertyChanged("HozzatAzon");
            FirePropertyChanged("HozzatNev");
            FirePropertyChanged("BakhminValt");
        }

        /// <summary>
        /// Commit only drops the snapshot, because the record already holds the edited values.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
        }
        #endregion
        #region IDataErrorInfo Members
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }
        public bool IsValid(ref string errormess)
        {
            // Only HozzatAzon is validated. The message goes back through the ref parameter, and
            // true means it is null or empty.
            errormess = IsValid("HozzatAzon");
            return string.IsNullOrEmpty(errormess);

        }
        private string IsValid(string propertyName)
        {
            string error = null;

            // Validierung der jeweiligen Felder
            switch (propertyName)
            {
                case "HozzatAzon":
                    // Zero is the unset value, so the required message is returned before any
                    // database lookup.
                    if (HozzatAzon == 0)
                    {
                        error = "Az eltartott kiválasztása kötelező!";
                        break;
                    }

                    // Duplicate check by employee, allowance and dependant. An unchanged existing
                    // record is not checked, so it does not find its own row.
                    if ((m_UjAnyaGyerek || this.HozzatAzon != m_MentettHozzatAzon)
                        && this.dbclient.AnyaGyerekExists(m_Record.dolg_kod, m_Record.anyakedv_azon, this.HozzatAzon))
                    {
                        error = "Ezt a gyereket már rögzítette a kedvezményhez!";
                    }


                    break;
            }
            return error;

        }



        #endregion
        #region IDataErrorInfo Members
        public string Error
        {
            // The row-level error is always null; errors are reported per property through the
            // indexer.
            get { return null; }
        }
        #endregion
    }
}
