/*
 * Wraps a Szerv record and adds a selection flag stored only in the wrapper. The code, identifier
 * and name setters each compare the new value with the record's current one and return without a
 * notice when they are equal. Otherwise they write into the shared record and raise a change
 * notice under the property name, so any other holder of the same Szerv object sees the change at
 * once.
 */
using System.ComponentModel;

namespace berdotnet
{
    public class MarkableSzervRecord : ModelBase, IEditableObject
    {
        private Szerv m_Record;
        /// <summary>
        /// False unless the two-argument constructor is given true.
        /// </summary>
        private bool m_SzervKijelolt;
        public MarkableSzervRecord()
        {
            m_Record = new Szerv();
            m_SzervKijelolt = false;
        }
        public MarkableSzervRecord(Szerv szerv, bool kijelolt)
        {
            m_Record = szerv;
            m_SzervKijelolt = kijelolt;
        }

        public Szerv Record { get { return m_Record; } }

        public int SzervKod {
            get { return m_Record.szerv_kod; }
            set {
                // Compares ints by value; the string properties below use string equality, so null
                // and an empty string count as different.
                if (m_Record.szerv_kod == value)
                    return;
                m_Record.szerv_kod = value;
                FirePropertyChanged("SzervKod");
            }
        }

        public string SzervAzon
        {
            get { return m_Record.szerv_azon; }
            set {
                if (m_Record.szerv_azon == value)
                    return;
                m_Record.szerv_azon = value;
                FirePropertyChanged("SzervAzon");
            }
        }

        public string SzervMegnev
        {
            get { return m_Record.szerv_megnev; }
            set {
                if (m_Record.szerv_megnev == value)
                    return;
                m_Record.szerv_megnev = value;
                FirePropertyChanged("SzervMegnev");
            }
        }

        public bool SzervKijelolt
        {
            get { return m_SzervKijelolt; }
            set {
                if (m_SzervKijelolt == value)
                    return;
                m_SzervKijelolt = value;
                FirePropertyChanged("SzervKijelolt");
            }
        }

        #region IEditableObject Members

        /// <summary>
        /// Empty overrides; no copy is taken, so a cancel cannot undo writes already made to the
        /// record.
        /// </summary>
        public override void BeginEdit()
        {

        }

        public override void CancelEdit()
        {

        }

        public override void EndEdit()
        {

        }

        #endregion

    }
}
