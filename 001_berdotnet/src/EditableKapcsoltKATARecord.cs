/*
 * Wraps a KapcsoltKATA date interval under a vall_id as a bindable, editable row: kapcs_tol is the
 * start and the nullable kapcs_ig is the end. BeginEdit snapshots the four record fields once and
 * ignores further calls until CancelEdit or EndEdit clears the snapshot. CancelEdit restores the
 * snapshot when one exists. Edit mode is switched on only through the InEditMode setter, and
 * validation runs only while it is on. The indexer checks that the ends are in order and that
 * neither end falls inside another interval, as reported by dbclient.KapcsoltKataIntben.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableKapcsoltKATARecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        KapcsoltKATA m_Record;
        KapcsoltKATA m_Cache;
        bool m_UjKapcsoltKATA = false;
        /// <summary>
        /// Switched on only through InEditMode; CancelEdit and EndEdit switch it off without
        /// announcing the change.
        /// </summary>
        bool m_InEditMode = false;
        berdataprovider dbclient = null;

        /// <summary>
        /// New interval for the given vall_id with kapcs_id 0, starting today; kapcs_ig keeps the
        /// record's default.
        /// </summary>
        public EditableKapcsoltKATARecord(berdataprovider DBClient, int Vallid )
        {
            dbclient = DBClient;
            m_Record = new KapcsoltKATA();
            m_Record.vall_id = Vallid;
            m_Record.kapcs_id = 0;
            m_Record.kapcs_tol = DateTime.Today;
            m_InEditMode = false;
            m_UjKapcsoltKATA = true;
        }

        public EditableKapcsoltKATARecord(berdataprovider DBClient, KapcsoltKATA kapcskata )
        {
            dbclient = DBClient;
            m_Record = kapcskata;
            m_InEditMode = false;
            m_UjKapcsoltKATA = false;
        }

        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
                // Announcing both dates again makes bindings re-read the indexer, so errors appear
                // or clear as edit mode changes.
                FirePropertyChanged("KapcsTol");
                FirePropertyChanged("KapcsIg");
            }
        }
        public KapcsoltKATA Record { get { return m_Record; } }
        
        public bool UjKapcsoltKATA
        {
            get { return m_UjKapcsoltKATA; }
            set
            {
                if (m_UjKapcsoltKATA == value) return;
                m_UjKapcsoltKATA = value;
                FirePropertyChanged("UjKapcsoltKATA");
            }
        }

        public DateTime KapcsTol
        {
            get { return m_Record.kapcs_tol; }
            set
            {
                if (m_Record.kapcs_tol == value) return;
                m_Record.kapcs_tol = value;
                FirePropertyChanged("KapcsTol");
            }
        }

        /// <summary>
        /// Nullable end date; null means the interval is open-ended, and the overlap check for the
        /// end is then skipped.
        /// </summary>
        public DateTime? KapcsIg
        {
            get { return m_Record.kapcs_ig; }
            set
            {
                if (m_Record.kapcs_ig == value) return;
                m_Record.kapcs_ig = value;
                FirePropertyChanged("KapcsIg");
            }
        }

        public override void BeginEdit()
        {
            // A second BeginEdit keeps the first snapshot, so a cancel returns to the state before
            // the first call.
            if (m_Cache != null) return;
            m_Cache = new KapcsoltKATA 
            { 
                vall_id = m_Record.vall_id, 
                kapcs_id = m_Record.kapcs_id, 
                kapcs_tol = m_Record.kapcs_tol, 
                kapcs_ig = m_Record.kapcs_ig,
                
            };
        }

        public override void CancelEdit()
        {
            // Without a snapshot nothing is restored, but the edit flag is still cleared and both
            // dates are announced.
            if (m_Cache != null)
            {
                m_Record.vall_id = m_Cache.vall_id;
                m_Record.kapcs_id = m_Cache.kapcs_id;
                m_Record.kapcs_tol = m_Cache.kapcs_tol;
                m_Record.kapcs_ig = m_Cache.kapcs_ig;
            }
            m_Cache = null;
            m_InEditMode = false;
            FirePropertyChanged("KapcsTol");
            FirePropertyChanged("KapcsIg");
        } 

        public override void EndEdit()
        {
            m_Cache = null;
            m_InEditMode = false;
        }

        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }

        public bool IsValid()
        {
            // The start is checked first; if it fails, the && chain skips the end checks and their
            // provider lookup.
            return string.IsNullOrEmpty(IsValid("KapcsTol")) && string.IsNullOrEmpty(IsValid("KapcsIg"));
        }
        private string IsValid(string propertyName)
        {
            string strErrorMessage = null;
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "KapcsTol":
                        if (KapcsTol == null)
                        {
                            strErrorMessage = "Az érvényesség kezdetét kötelező kitölteni!";
                        } 
                        // The checks run one after another and each later failure overwrites the
                        // message, so when the order and overlap checks both fail, the overlap
                        // message is the one returned.
                        if (KapcsIg != null && KapcsIg < KapcsTol)
                        {
                            strErrorMessage = "Az érvényesség kezdete nem lehet későbbi mint az érvényesség vége!";
                        }
                        // The row's own kapcs_id is passed along with vall_id and the start date,
                        // and this lookup runs on every query of KapcsTol while editing.
                        if (dbclient.KapcsoltKataIntben(m_Record.vall_id, m_Record.kapcs_id, KapcsTol )) 
                        {
                            strErrorMessage = "Az érvényesség kezdete beleesik egy másik intervallumba!";
                        }
                        break;

                    case "KapcsIg":
                        // KapcsTol is never null, so whenever an end date is set, both the
                        // ordering and the overlap are checked here.
                        if (KapcsIg != null && KapcsTol != null)
                        {
                            if (KapcsIg < KapcsTol)
                            {
                                strErrorMessage = "Az érvényesség vége nem lehet korábbi, mint az érvényesség kezdete!";
                            }
                        }
                        {
                            // This block runs whatever the order check found, and a hit here
                            // replaces the ordering message.
                            if (KapcsIg != null && dbclient.KapcsoltKataIntben(m_Record.vall_id, m_Record.kapcs_id, (DateTime)KapcsIg))
                            {
                                strErrorMessage = "Az érvényesség vége beleesik egy másik intervallumba!";
                            }
                        }
                        break;
                }
            }

            return strErrorMessage;
        }

        public string Error
        {
            get
            {
                throw new NotImplementedException();
            }
        }
    }
}
