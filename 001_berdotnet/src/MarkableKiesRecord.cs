/*
 * Wraps an Idokod record and adds a selection flag that is kept in the wrapper, not in the record.
 * Each setter returns early when the value is unchanged, so no change notice fires. Otherwise it
 * writes through to the shared record object and raises a notice under the property's own name.
 */
using System.ComponentModel;

namespace berdotnet
{
    public class MarkableKiesRecord : ModelBase, IEditableObject
    {
        private Idokod m_Record;
        /// <summary>
        /// Held per wrapper, so a new wrapper for the same record starts from whatever value is
        /// passed to its constructor.
        /// </summary>
        private bool m_IdokodKijelolt;
        public MarkableKiesRecord()
        {
            m_Record = new Idokod();
            m_IdokodKijelolt = false;
        }
        public MarkableKiesRecord(Idokod idok, bool kijelolt)
        {
            m_Record = idok;
            m_IdokodKijelolt = kijelolt;
        }

        public Idokod Record { get { return m_Record; } }

        public string IdoKod {
            get { return m_Record.ido_kod; }
            set {
                if (m_Record.ido_kod == value)
                    return;
                m_Record.ido_kod = value;
                FirePropertyChanged("IdoKod");
            }
        }

        public string IdokodMegnev
        {
            get { return m_Record.ido_megnev; }
            set {
                if (m_Record.ido_megnev == value)
                    return;
                m_Record.ido_megnev = value;
                FirePropertyChanged("IdokodMegnev");
            }
        }

        public bool IdokodKijelolt
        {
            get { return m_IdokodKijelolt; }
            set {
                if (m_IdokodKijelolt == value)
                    return;
                m_IdokodKijelolt = value;
                FirePropertyChanged("IdokodKijelolt");
            }
        }

        #region IEditableObject Members

        /// <summary>
        /// Empty overrides with nothing buffered, so a cancelled edit keeps the values already
        /// written to the record.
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
