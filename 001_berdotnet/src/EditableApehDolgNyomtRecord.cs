/*
 * Wraps one ApehDolgNyomtAdat row, which assigns a form type to an employee for a year, so a view
 * can toggle Hozzarendelt. Every other property is read only here. BeginEdit copies the row into a
 * snapshot, CancelEdit replaces the wrapped row with that snapshot, and EndEdit only drops it.
 */
using System.ComponentModel;

namespace berdotnet
{
    public class EditableApehDolgNyomtRecord : ModelBase, IEditableObject
    {
        private ApehDolgNyomtAdat m_Record;
        private ApehDolgNyomtAdat m_Cache;

        private berdataprovider dbclient = null;
        private bool m_InEditMode = false;

        /// <summary>
        /// A new row is built from the year, form type and employee keys; the other fields keep
        /// their defaults.
        /// </summary>
        public EditableApehDolgNyomtRecord(berdataprovider DBClient, short Ev, string NyomtipAzon, int DolgKod)
        {
            dbclient = DBClient;
            m_Record = new ApehDolgNyomtAdat();
            m_Record.Ev = Ev;
            m_Record.DolgKod = DolgKod;
            m_Record.NyomtipAzon = NyomtipAzon;
        }
        public EditableApehDolgNyomtRecord(berdataprovider DBClient, ApehDolgNyomtAdat dny)
        {
            dbclient = DBClient;
            m_Record = dny;
        }

        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                // An equal value returns early, so no redundant event is raised.
                if (m_InEditMode == value) return;
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public ApehDolgNyomtAdat Record
        {
            get { return m_Record; }
        }
        public short Ev
        {
            get { return m_Record.Ev; }

        }
        public int DolgKod
        {
            get { return m_Record.DolgKod; }

        }

        public string NyomtTipAzon
        {
            get { return m_Record.NyomtipAzon; }

        }
        public string NyomtMegnev
        {
            get { return m_Record.NyomtMegnev; }

        }
        public string NyomtAnykNev
        {
            get { return m_Record.NyomtAnykNev; }

        }
        public string KapcsAzon
        {
            get { return m_Record.KapcsAzon; }

        }

        public short? Szulo
        {
            get { return m_Record.Szulo; }

        }
        public bool Hozzarendelt
        {
            get { return m_Record.Hozzarendelt; }
            set
            {
                if (m_Record.Hozzarendelt == value) return;
                m_Record.Hozzarendelt = value;
                FirePropertyChanged("Hozzarendelt");
            }
        }

        public string KapcsoltMegnev
        {
            get
            {
                // Szulo is nullable, so a null value fails the == 0 test and falls through to the
                // plain form type. Example: Szulo 0, KapcsAzon K and form type N give "K - N
                // kötegelt nyomtatvány"; a blank KapcsAzon gives just N.
                if (m_Record.Szulo == 0 &&     !string.IsNullOrWhiteSpace(m_Record.KapcsAzon)) return m_Record.KapcsAzon + " - " + m_Record.NyomtipAzon+ " kötegelt nyomtatvány";
                   
                else return m_Record.NyomtipAzon;
            }

        }


        #region IEditableObject Members
        public override void BeginEdit()
        {
            // Sets the field directly, so no InEditMode change event is raised here, nor in
            // CancelEdit or EndEdit.
            m_InEditMode = true;
            // KapcsAzon and Szulo are copied as well, so KapcsoltMegnev is kept after CancelEdit.
            m_Cache = new ApehDolgNyomtAdat()
            {
                Ev = m_Record.Ev,
                DolgKod = m_Record.DolgKod,
                NyomtipAzon = m_Record.NyomtipAzon,
                NyomtAnykNev = m_Record.NyomtAnykNev,
                NyomtMegnev = m_Record.NyomtMegnev,
                KapcsAzon = m_Record.KapcsAzon,
                Szulo = m_Record.Szulo,
                Hozzarendelt = m_Record.Hozzarendelt

            };
        }
        public override void CancelEdit()
        {
            // Swaps in the snapshot object rather than copying values back, so afterwards Record
            // returns a different instance than before the edit. With no prior BeginEdit the
            // record is left as it is.
            if (m_Cache != null) m_Record = m_Cache;
            m_Cache = null;
            m_InEditMode = false;
            // Hozzarendelt is the only settable property, so it is the only one announced.
            FirePropertyChanged("Hozzarendelt");
        }

        public override void EndEdit()
        {
            // Commit keeps the edited record and discards the snapshot.
            m_Cache = null;
            m_InEditMode = false;
        }
        #endregion
    }
}
