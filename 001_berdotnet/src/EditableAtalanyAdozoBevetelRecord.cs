/*
 * Wraps one AtalanyBevetel record for editing. Bevetel and Megjegyzes read and write the record's
 * fields and fire their name through FirePropertyChanged only when the value really changes, while
 * Ev and Honap are read-only. BeginEdit copies the four fields into a separate snapshot,
 * CancelEdit writes them back and drops it, and EndEdit just drops it. InEditMode and
 * KellMegosztas are notifying flags that the edit methods here never change.
 */
using System;

namespace berdotnet
{
    public class EditableAtalanyAdozoBevetelRecord:ModelBase,System.ComponentModel.IEditableObject
    {
        berdataprovider dbclient = null;
        private AtalanyBevetel m_Record;
        private AtalanyBevetel m_Cache;
        private bool m_InEditMode = false;
        private bool m_KellMegosztas = false;

        public EditableAtalanyAdozoBevetelRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new AtalanyBevetel();
        }

        /// <summary>
        /// Starts a fresh record holding the given Ev and ho with bevetel set to 0;
        /// bevetel_megjegyzes keeps whatever AtalanyBevetel's initializer gives it.
        /// </summary>
        public EditableAtalanyAdozoBevetelRecord(berdataprovider DBClient, short Ev, short ho)
        {
            dbclient = DBClient;
            m_Record = new AtalanyBevetel();
            m_Record.ev = Ev;
            m_Record.honap = ho;
            m_Record.bevetel = 0;
        }

        /// <summary>
        /// Takes abevetel as the record without resetting any of its fields.
        /// </summary>
        public EditableAtalanyAdozoBevetelRecord(berdataprovider DBClient, AtalanyBevetel abevetel)
        {
            dbclient = DBClient;
            m_Record = abevetel;
        }

        public AtalanyBevetel Record { get { return m_Record; } }

        public AtalanyBevetel Cache { get { return m_Cache; } }

        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                // The equality guard means assigning the current value fires nothing.
                if (m_InEditMode == value) return;
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public bool KellMegosztas
        {
            get { return m_KellMegosztas; }
            set
            {
                if (m_KellMegosztas == value) return;
                m_KellMegosztas = value;
                FirePropertyChanged("KellMegosztas");
            }
        }



        public short Ev { get { return m_Record.ev; } }
        public short Honap { get { return m_Record.honap; } }

        /// <summary>
        /// Linear search of prgvar.Honapok for the first entry whose Kod equals the record's honap.
        /// An entry with a null Kod never matches, and with no match the result is the empty
        /// string. Example: honap 3 returns the Nev of the first entry with Kod 3.
        /// </summary>
        public string HonapNev
        {
            get
            {
                string str = "";
                foreach (KodTablaClass kt in prgvar.Honapok)
                {
                    int? n = kt.Kod;
                    if (n == m_Record.honap)
                    {
                        str += kt.Nev;
                        break;
                    }
                };
                return str;
            }
        }

        public decimal Bevetel
        {
            get { return m_Record.bevetel; }
            set {
                if (m_Record.bevetel == value) return;
                m_Record.bevetel = value;
                FirePropertyChanged("Bevetel");
            }
        }
        public String Megjegyzes
        {
            get { return m_Record.bevetel_megjegyzes; }
            set {
                if (m_Record.bevetel_megjegyzes == value) return;
                m_Record.bevetel_megjegyzes = value;
                FirePropertyChanged("Megjegyzes");
            }
        }

        public override void BeginEdit()
        {
            // The snapshot is a separate object, so later setter calls on m_Record leave it
            // untouched. A second BeginEdit replaces it with the current, possibly edited values.
            m_Cache = new AtalanyBevetel
            {
                ev= m_Record.ev,
                honap = m_Record.honap,
                bevetel = m_Record.bevetel,
                bevetel_megjegyzes = m_Record.bevetel_megjegyzes
            };
        }

        /// <summary>
        /// Copies the snapshot's fields back, so Record returns the same object as before the
        /// edit. A preceding BeginEdit is required.
        /// </summary>
        public override void CancelEdit()
        {
            m_Record.ev = m_Cache.ev;
            m_Record.honap = m_Cache.honap;
            m_Record.bevetel = m_Cache.bevetel;
            m_Record.bevetel_megjegyzes = m_Cache.bevetel_megjegyzes;
            m_Cache = null;
            // Only Bevetel and Megjegyzes are fired; the restored ev and honap fire nothing for
            // Ev, Honap or HonapNev.
            FirePropertyChanged("Bevetel");
            FirePropertyChanged("Megjegyzes");
        }

        public override void EndEdit()
        {
            // The current field values are kept and the snapshot is discarded, so a later
            // CancelEdit has nothing to restore from until BeginEdit runs again.
            m_Cache = null;
        }

    }
}
