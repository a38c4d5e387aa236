/*
 * Wraps a JogcimLathato record as a bindable row that supports begin, cancel and end editing.
 * Property setters write straight into the wrapped record and raise a change notification only
 * when the value actually differs. BeginEdit stores a field-by-field snapshot in m_Cache.
 * CancelEdit copies that snapshot back and re-notifies every property. EndEdit keeps the edits by
 * dropping the snapshot.
 */
namespace berdotnet
{
    public class EditableJogcimMegjelRecord : ModelBase, System.ComponentModel.IEditableObject
    {
        /// <summary>
        /// The live record that every property reads and writes; edits land here immediately rather
        /// than in a copy.
        /// </summary>
        private JogcimLathato m_Record = null;
        /// <summary>
        /// Null outside an edit; it holds the snapshot from BeginEdit until EndEdit or CancelEdit
        /// clears it.
        /// </summary>
        private JogcimLathato m_Cache = null;
        private bool m_InEditMode = false;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Builds a blank row: the year comes from prgvar.Aktidoszak_id, the code and name are
        /// empty, the row is visible and the order is 0.
        /// </summary>
        public EditableJogcimMegjelRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new JogcimLathato();
            m_Record.Ev = prgvar.Aktidoszak_id;
            m_Record.Jogcimkod = string.Empty;
            m_Record.Lathato = true;
            m_Record.JogcimMegnev = string.Empty;
            m_Record.JogSorrend = 0;
            m_InEditMode = false;
        }

        /// <summary>
        /// Keeps the given record itself rather than a copy, so setter changes are visible through
        /// jogcimmegj as well.
        /// </summary>
        public EditableJogcimMegjelRecord(berdataprovider DBClient, JogcimLathato jogcimmegj)
        {
            dbclient = DBClient;
            m_Record = jogcimmegj;
            m_InEditMode = false;
        }

        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            // Raises the notification on every assignment, even when the value is unchanged.
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public JogcimLathato Record
        {
            get
            {
                return m_Record;
            }
        }

        public short Ev
        {
            get
            {
                return m_Record.Ev;
            }

            set
            {
                // Skips the no-op assignment so that setting the same year again raises no
                // notification.
                if (m_Record.Ev == value)
                    return;
                m_Record.Ev = value;
                FirePropertyChanged("Ev");
            }
        }

        public string JogcimKod
        {
            get
            {
                return m_Record.Jogcimkod;
            }

            set
            {
                // String equality here compares contents, so re-entering identical text counts as
                // no change.
                if (m_Record.Jogcimkod == value)
                    return;
                m_Record.Jogcimkod = value;
                FirePropertyChanged("JogcimKod");
            }
        }

        public string JogMegnev
        {
            get
            {
                return m_Record.JogcimMegnev;
            }

            set
            {
                if (m_Record.JogcimMegnev == value)
                    return;
                m_Record.JogcimMegnev = value;
                FirePropertyChanged("JogMegnev");
            }
        }

        
        public bool Lathato {
            get {
                return m_Record.Lathato;
            } 

            set
            {
                if (m_Record.Lathato == value)
                    return;
                m_Record.Lathato = value;
                FirePropertyChanged("Lathato");
            } 
        }

        /// <summary>
        /// Unlike the other setters, this one keeps a decimal order value; the new-row default is
        /// 0.
        /// </summary>
        public decimal JogSorrend {
            get {
                return m_Record.JogSorrend;
            }

            set
            {
                if (m_Record.JogSorrend == value)
                    return;
                m_Record.JogSorrend = value;
                FirePropertyChanged("JogSorrend");
            }
        }

        /// <summary>
        /// A second BeginEdit without EndEdit or CancelEdit overwrites the snapshot with the
        /// current, already edited values. A later cancel then restores only back to that second
        /// call.
        /// </summary>
        public override void BeginEdit()
        {
            InEditMode = true;
            // Field-by-field snapshot taken at the start of each edit. Any new JogcimLathato
            // column shown in the grid must be added here and in CancelEdit, or cancelling will
            // not restore it.
            m_Cache = new JogcimLathato() { Ev = m_Record.Ev, Jogcimkod = m_Record.Jogcimkod, JogcimMegnev = m_Record.JogcimMegnev, JogSorrend = m_Record.JogSorrend, Lathato = m_Record.Lathato };

        }

        public override void CancelEdit()
        {
            if (m_Cache == null) return;
            // Copies the snapshot back into the record passed to the constructor, so callers
            // holding that record see the restored values too.
            // Without a prior BeginEdit there is no snapshot and nothing is restored.
            m_Record.Ev = m_Cache.Ev;
            m_Record.Jogcimkod = m_Cache.Jogcimkod;
            m_Record.JogcimMegnev = m_Cache.JogcimMegnev;
            m_Record.JogSorrend = m_Cache.JogSorrend;
            m_Record.Lathato = m_Cache.Lathato;
            m_Cache = null;
            InEditMode = false;
            // Raised for every bound property because the fields were written directly, and no
            // individual setter ran to notify the view.
            FirePropertyChanged("Ev");
            FirePropertyChanged("JogcimKod");
            FirePropertyChanged("Lathato");
            FirePropertyChanged("JogMegnev");
            FirePropertyChanged("JogSorrend");
        }

        /// <summary>
        /// The edited values are already in m_Record, so committing only discards the snapshot.
        /// Apart from InEditMode, no property notification is raised.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
            InEditMode = false;
        }
    }
}
