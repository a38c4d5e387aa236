/*
 * Pairs a ParamEllenor check result with a flag that says whether its error may be ignored. The
 * message is read-only. Only the flag can change, and it raises a change notice only when the new
 * value differs.
 */
using System.ComponentModel;

namespace berdotnet
{
    public class MarkableParameterHibaRecord : ModelBase, IEditableObject
    {
        private ParamEllenor m_Record;
        /// <summary>
        /// Kept in the wrapper only; this class never writes to the record itself.
        /// </summary>
        private bool m_HibaFigyelmenKivulHagyhato;
        public MarkableParameterHibaRecord()
        {
            m_Record = new ParamEllenor();
            m_HibaFigyelmenKivulHagyhato = false;
        }
        public MarkableParameterHibaRecord(ParamEllenor sztip, bool kijelolt)
        {
            m_Record = sztip;
            m_HibaFigyelmenKivulHagyhato = kijelolt;
        }

        public ParamEllenor Record { get { return m_Record; } }

        public string HibaUzenet {
            // Passes the record's hibauz text through exactly as stored, including null.
            get { return m_Record.hibauz; }
        }

        public bool HibaFigyelmenKivulHagyhato
        {
            get { return m_HibaFigyelmenKivulHagyhato; }
            set {
                if (m_HibaFigyelmenKivulHagyhato == value)
                    return;
                m_HibaFigyelmenKivulHagyhato = value;
                FirePropertyChanged("HibaFigyelmenKivulHagyhato");
            }
        }

        #region IEditableObject Members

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
