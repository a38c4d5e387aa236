/*
 * Wraps a Szabtip record and adds a selection flag kept outside the record. The identifier and
 * name setters write straight into the shared record when the value differs and then raise a
 * change notice under the property name. An equal value returns early with no notice.
 */
using System.ComponentModel;

namespace berdotnet
{
    public class MarkableSzabadsagTipusRecord : ModelBase, IEditableObject
    {
        private Szabtip m_Record;
        /// <summary>
        /// Not copied into the record, so callers must read the selection back from the wrapper.
        /// </summary>
        private bool m_SzabtipKijelolt;
        public MarkableSzabadsagTipusRecord()
        {
            m_Record = new Szabtip();
            m_SzabtipKijelolt = false;
        }
        public MarkableSzabadsagTipusRecord(Szabtip sztip, bool kijelolt)
        {
            m_Record = sztip;
            m_SzabtipKijelolt = kijelolt;
        }

        public Szabtip Record { get { return m_Record; } }

        public string SzabtipAzon {
            get { return m_Record.szabtip_azon; }
            set {
                // Returning early on an equal value keeps bound views from getting a notice when
                // nothing changed.
                if (m_Record.szabtip_azon == value)
                    return;
                m_Record.szabtip_azon = value;
                FirePropertyChanged("SzabtipAzon");
            }
        }

        public string SzabtipMegnev
        {
            get { return m_Record.szabtip_megnev; }
            set {
                if (m_Record.szabtip_megnev == value)
                    return;
                m_Record.szabtip_megnev = value;
                FirePropertyChanged("SzabtipMegnev");
            }
        }

        public bool SzabtipKijelolt
        {
            get { return m_SzabtipKijelolt; }
            set {
                if (m_SzabtipKijelolt == value)
                    return;
                m_SzabtipKijelolt = value;
                FirePropertyChanged("SzabtipKijelolt");
            }
        }

        #region IEditableObject Members

        /// <summary>
        /// Empty overrides; because the setters write through at once, cancelling an edit does not
        /// restore earlier values.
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
