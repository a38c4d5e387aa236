/*
 * Wraps one CsoportJogcimMegjelen object as a bindable, editable row. Each property reads and
 * writes straight through to the wrapped object and raises change notifications through
 * ModelBase's FirePropertyChanged. The short CskentNcs holds a three-way state (1, -1 or 0). It is
 * shown both as its raw value and as the three mutually exclusive booleans Novelo, Csokkento and
 * NemBef, and every change to it raises all four notifications so bound controls stay consistent.
 * BeginEdit snapshots the record into m_Cache, CancelEdit swaps that snapshot in as the record,
 * and EndEdit discards it, so CancelEdit depends on a BeginEdit having run first.
 */
using System.ComponentModel;

namespace berdotnet
{
    public class EditableCsoportJogcimRecord : ModelBase, IEditableObject
    {
        // private variables
        CsoportJogcimMegjelen m_Record;
        /// <summary>
        /// Snapshot taken by BeginEdit; it is null before the first BeginEdit and again after
        /// EndEdit or CancelEdit.
        /// </summary>
        CsoportJogcimMegjelen m_Cache;

        berdataprovider dbclient = null;

        /// <summary>
        /// Backing field of a bindable flag; nothing in this class's edit methods changes it.
        /// </summary>
        bool m_InEditMode = false;

        // constructor
        public EditableCsoportJogcimRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new CsoportJogcimMegjelen();

            // A new row starts in the current period with empty codes and CskentNcs 0, so NemBef
            // reads true and Novelo and Csokkento read false.
            m_Record.Ev = prgvar.Aktidoszak_id;
            m_Record.CsopKod = string.Empty;
            m_Record.JogcimKod = string.Empty;
            m_Record.CskentNcs = 0;
        }
        public EditableCsoportJogcimRecord(berdataprovider DBClient, CsoportJogcimMegjelen csopjc)
        {
            dbclient = DBClient;
            // The caller's instance is wrapped by reference, so every setter below changes that
            // same object until a CancelEdit swaps in the snapshot.
            m_Record = csopjc;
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


        /// <summary>
        /// After a CancelEdit this returns the snapshot object, not the instance passed to the
        /// constructor.
        /// </summary>
        public CsoportJogcimMegjelen Record
        {
            get { return m_Record; }
        }

        public short Ev
        {
            get { return m_Record.Ev; }
            set
            {
                if (m_Record.Ev == value) return;

                m_Record.Ev = value;
                FirePropertyChanged("Ev");
            }
        }
        public string CsoportKod
        {
            get { return m_Record.CsopKod; }
            set
            {
                if (m_Record.CsopKod == value) return;

                m_Record.CsopKod = value;
                FirePropertyChanged("CsoportKod");
            }
        }

        public string CsoportMegnev
        {
            get { return m_Record.CsopMegnev; }
            set
            {
                if (m_Record.CsopMegnev == value) return;

                m_Record.CsopMegnev = value;
                FirePropertyChanged("CsoportMegnev");
            }
        }

        public bool Novelo
        {
            // True only for CskentNcs == 1. Setting true stores 1. Setting false resets to 0 only
            // when the value is currently 1, so clearing Novelo while Csokkento holds -1 leaves -1
            // untouched.
            get { return m_Record.CskentNcs == 1; }
            set
            {
                if (value)
                {
                    if (!(m_Record.CskentNcs == 1))
                    {
                        m_Record.CskentNcs = 1;
                        FirePropertyChanged("CsoportNoCsokken");
                        FirePropertyChanged("Novelo");
                        FirePropertyChanged("Csokkento");
                        FirePropertyChanged("NemBef");
                    }
                }
                else
                {
                    if (m_Record.CskentNcs == 1)
                    {
                        m_Record.CskentNcs = 0;
                        FirePropertyChanged("CsoportNoCsokken");
                        FirePropertyChanged("Novelo");
                        FirePropertyChanged("Csokkento");
                        FirePropertyChanged("NemBef");
                    }
                }
            }
        }

        public bool Csokkento
        {
            // Mirror of Novelo for -1: setting false resets to 0 only if the current value is -1,
            // so a stored 1 survives Csokkento = false.
            get { return m_Record.CskentNcs == -1; }
            set
            {
                if (value)
                {
                    if (!(m_Record.CskentNcs == -1))
                    {
                        m_Record.CskentNcs = -1;
                        FirePropertyChanged("CsoportNoCsokken");
                        FirePropertyChanged("Novelo");
                        FirePropertyChanged("Csokkento");
                        FirePropertyChanged("NemBef");
                    }
                }
                else
                {
                    if (m_Record.CskentNcs == -1)
                    {
                        m_Record.CskentNcs = 0;
                        FirePropertyChanged("CsoportNoCsokken");
                        FirePropertyChanged("Novelo");
                        FirePropertyChanged("Csokkento");
                        FirePropertyChanged("NemBef");
                    }
                }
            }
        }
        public bool NemBef
        {
            get { return m_Record.CskentNcs == 0 ? true : false; }
            set
            {
                // Only setting true has an effect, resetting a 1 or -1 to 0. Setting false is
                // ignored because it does not say which direction to pick.
                if (value && m_Record.CskentNcs != 0)
                {

                    m_Record.CskentNcs = 0;
                    FirePropertyChanged("CsoportNoCsokken");
                    FirePropertyChanged("Novelo");
                    FirePropertyChanged("Csokkento");
                    FirePropertyChanged("NemBef");
                }

            }
        }
        public short CsoportNoCsokken
        {
            // Raw access to the three-way value. Any short is accepted; for example, 2 makes
            // Novelo, Csokkento and NemBef all read false.
            get { return m_Record.CskentNcs; }
            set
            {
                if (m_Record.CskentNcs == value) return;

                m_Record.CskentNcs = value;
                FirePropertyChanged("CsoportNoCsokken");
                FirePropertyChanged("Novelo");
                FirePropertyChanged("Csokkento");
                FirePropertyChanged("NemBef");
            }
        }
        // IEditableObject interface methods
        public override void BeginEdit()
        {
            // Copies the six fields one by one into a new object, so setter writes during the edit
            // leave the snapshot unchanged.
            m_Cache = new CsoportJogcimMegjelen
            {
                Ev = m_Record.Ev,
                CsopKod = m_Record.CsopKod,
                CskentNcs = m_Record.CskentNcs,
                AlkKar = m_Record.AlkKar,
                JogcimKod = m_Record.JogcimKod,
                CsopMegnev = m_Record.CsopMegnev
            };
        }
        public override void CancelEdit()
        {
            // Replaces the wrapped object with the snapshot instead of copying values back, so the
            // instance given to the constructor keeps the edited values. With no preceding
            // BeginEdit, m_Cache is null and the record becomes null.
            m_Record = m_Cache;
            m_Cache = null;

            // Notifications go out for every wrapped property because the whole underlying object
            // changed at once.
            FirePropertyChanged("CsoportKod");
            FirePropertyChanged("CsoportMegnev");
            FirePropertyChanged("Ev");
            FirePropertyChanged("CsoportNoCsokken");
            FirePropertyChanged("Novelo");
            FirePropertyChanged("Csokkento");
            FirePropertyChanged("NemBef");
        }

        public override void EndEdit()
        {
            // Keeps the edits by dropping the snapshot; m_Record is left as it is.
            m_Cache = null;
        }
    }
}
