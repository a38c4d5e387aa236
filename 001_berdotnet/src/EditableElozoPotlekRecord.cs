/*
 * Wraps an Epotlek entity for editing. Potlek and Nap read and write its two nullable value fields
 * with change notifications, while Ev, Honap and HonapNev expose the stored epotlek_ev and
 * epotlek_honap. A row is built empty, preset for a given DolgAlkId, Ev and ho with zero values,
 * or around an existing instance, which is then edited in place. BeginEdit keeps a field-by-field
 * copy that CancelEdit writes back.
 */
using System.ComponentModel;

namespace berdotnet
{
    public class EditableElozoPotlekRecord : ModelBase, IEditableObject
    {
        private Epotlek m_Record;
        private Epotlek m_Cache;
        private berdataprovider dbclient = null;
        private bool m_InEditMode = false;

        public EditableElozoPotlekRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new Epotlek();
        }

        /// <summary>
        /// Sets epotlek_potlek and epotlek_nap to 0, so the Potlek and Nap getters have values to
        /// return.
        /// </summary>
        public EditableElozoPotlekRecord(berdataprovider DBClient, int DolgAlkId, short Ev, short ho)
        {
            dbclient = DBClient;
            m_Record = new Epotlek();
            m_Record.dolg_alk_id = DolgAlkId;
            m_Record.epotlek_ev = Ev;
            m_Record.epotlek_honap = ho;
            m_Record.epotlek_potlek = 0;
            m_Record.epotlek_nap = 0;
        }

        /// <summary>
        /// Keeps the given instance without copying, so every edit changes that object directly.
        /// </summary>
        public EditableElozoPotlekRecord(berdataprovider DBClient, Epotlek epotlek)
        {
            dbclient = DBClient;
            m_Record = epotlek;
        }

        public Epotlek Record
        {
            get { return m_Record; }
        }

        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                if (m_InEditMode == value) return;
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }
        public short Ev
        {
            get { return m_Record.epotlek_ev; }
        }

        public short Honap
        {
            get { return m_Record.epotlek_honap; }
        }

        /// <summary>
        /// Returns the Nev of the first entry in prgvar.Honapok whose Kod equals epotlek_honap. For
        /// example, a stored 3 gives the Nev of the entry with Kod 3, and no match gives an empty
        /// string.
        /// </summary>
        public string HonapNev
        {
            get
            {
                string nev = "";
                foreach (KodTablaClass kod in prgvar.Honapok)
                {
                    if (kod.Kod == m_Record.epotlek_honap)
                    {
                        nev = nev + kod.Nev;
                        break;
                    }
                }
                return nev;
            }
        }

        public decimal Potlek
        {
            // Reading uses .Value, which throws InvalidOperationException when epotlek_potlek is
            // null, so the field must hold a value before this is read.
            get { return m_Record.epotlek_potlek.Value; }
            set
            {
                if (m_Record.epotlek_potlek == value) return;
                m_Record.epotlek_potlek = value;
                FirePropertyChanged("Potlek");
            }
        }

        public decimal  Nap
        {
            // Same rule as Potlek: epotlek_nap must not be null when read.
            get { return m_Record.epotlek_nap.Value; }
            set
            {
                if (m_Record.epotlek_nap == value) return;
                m_Record.epotlek_nap = value;
                FirePropertyChanged("Nap");
            }
        }

        /// <summary>
        /// Copies all five fields into a separate Epotlek so later edits to the wrapped entity
        /// leave the snapshot intact; a second call replaces it.
        /// </summary>
        public override void BeginEdit()
        {
            m_Cache = new Epotlek();
            {
                m_Cache.dolg_alk_id = m_Record.dolg_alk_id;
                m_Cache.epotlek_ev = m_Record.epotlek_ev;
                m_Cache.epotlek_honap = m_Record.epotlek_honap;
                m_Cache.epotlek_nap = m_Record.epotlek_nap;
                m_Cache.epotlek_potlek = m_Record.epotlek_potlek;
            };
        }

        /// <summary>
        /// Copies the snapshot values back into the wrapped entity, so Record keeps returning the
        /// same instance after a cancel. Without BeginEdit there is no snapshot and nothing is
        /// restored.
        /// </summary>
        public override void CancelEdit()
        {
            if (m_Cache == null)
                return;
            m_Record.dolg_alk_id = m_Cache.dolg_alk_id;
            m_Record.epotlek_ev = m_Cache.epotlek_ev;
            m_Record.epotlek_honap = m_Cache.epotlek_honap;
            m_Record.epotlek_nap = m_Cache.epotlek_nap;
            m_Record.epotlek_potlek = m_Cache.epotlek_potlek;
            m_Cache = null;
            // Only the two properties with setters are signaled.
            FirePropertyChanged("Potlek");
            FirePropertyChanged("Nap");
        }

        public override void EndEdit()
        {
            m_Cache = null;
        }
    }
}
