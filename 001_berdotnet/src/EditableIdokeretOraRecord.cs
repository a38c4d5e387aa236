/*
 * Bindable holder for a short HetiOra and a decimal KeretOra. Each setter ignores an equal value
 * and otherwise raises a notification for its own name, and the IEditableObject members have empty
 * bodies.
 */
using System.ComponentModel;

namespace berdotnet
{
    public class EditableIdokeretOraRecord : ModelBase, IEditableObject
    {
        private short m_Hetiora = 0;
        private decimal m_Keretora = 0;


        /// <summary>
        /// Sets both fields to zero, the same values their initializers already give.
        /// </summary>
        public EditableIdokeretOraRecord()
        {
            m_Hetiora = 0;
            m_Keretora = 0;
        }

        public short HetiOra
        {
            get { return m_Hetiora; }
            set
            {
                if (m_Hetiora == value) return;
                m_Hetiora = value;
                FirePropertyChanged("HetiOra");
            }
        }
        public decimal KeretOra
        {
            get { return m_Keretora; }
            set
            {
                if (m_Keretora == value) return;
                m_Keretora = value;
                FirePropertyChanged("KeretOra");
            }
        }

        public override void BeginEdit()
        {
        }

        public override void CancelEdit()
        {
        }

        public override void EndEdit()
        {
        }

    }
}
