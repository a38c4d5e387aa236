/*
 * Wraps one Idopotlek entity as an editable, validating row for data binding. One constructor
 * builds a fresh entity for a given dolg_alk_id and date; the other wraps an existing entity and
 * looks up its name from its code. The code and name properties keep each other in step through
 * dbclient lookups keyed by the entity's year, and each change raises PropertyChanged. Validation
 * through the IDataErrorInfo indexer applies only while InEditMode is true.
 */
using System;
using System.Data.OleDb;
using System.Windows;
using System.ComponentModel;
using Microsoft.Win32;
using System.Linq.Expressions;

namespace berdotnet
{
    /// <summary>
    /// Editable row wrapping one Idopotlek entity. Edits write straight into the wrapped entity;
    /// BeginEdit keeps a copy so CancelEdit can copy its values back.
    /// </summary>
    public class EditableIdoadatPotlekRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// m_Record is the entity every property reads and writes. m_Cache holds the BeginEdit
        /// snapshot and is null whenever no edit is pending, which is how BeginEdit, CancelEdit and
        /// EndEdit tell the state.
        /// </summary>
        private Idopotlek m_Record = null;
        private Idopotlek m_Cache = null;

        private berdataprovider dbclient = null;

        private bool m_InEditMode = false;

        /// <summary>
        /// Cached display name for the current code. It is refreshed from dbclient whenever the
        /// code changes or an edit is cancelled, so the getter does no lookup.
        /// </summary>
        private string m_JogcimMegnev = String.Empty;
        private bool m_UjPotlek = false;

        /// <summary>
        /// Starts with an empty code, so JogcimNevBeker turns true once InEditMode is set. UjPotlek
        /// is true here and false in the wrapping constructor.
        /// </summary>
        public EditableIdoadatPotlekRecord(berdataprovider DBClient, int DolgAlkId, DateTime Datum)
        {
            dbclient = DBClient;
            m_Record = new Idopotlek();
            m_Record.dolg_alk_id = DolgAlkId;
            m_Record.datum = Datum;
            m_Record.jogcimkod = string.Empty;

            m_UjPotlek = true;

            m_JogcimMegnev = String.Empty;
        }

        public EditableIdoadatPotlekRecord(berdataprovider DBClient, Idopotlek irec)
        {
            dbclient = DBClient;
            m_Record = irec;
            // The name lookup uses the year of the entity's own date, as every code/name lookup in
            // this class does.
            m_JogcimMegnev = dbclient.JogcimNev(m_Record.datum.Year, m_Record.jogcimkod);

            m_UjPotlek = false;
        }

        public bool InEditMode
        {
            get { return m_InEditMode; }

            set
            {
                if (m_InEditMode != value)
                {
                    m_InEditMode = value;
                    FirePropertyChanged("InEditMode");
                }
            }

        }

        public Idopotlek Record => m_Record;

        public bool UjPotlek
        {
            get { return m_UjPotlek; }

            set
            {
                if (m_UjPotlek != value)
                {
                    m_UjPotlek = value;
                    FirePropertyChanged("UjPotlek");
                }
            }
        }

      

        public string JogcimKod
        {
            get {
                return m_Record.jogcimkod;
            }
            set {
                if (m_Record.jogcimkod != value)
                {
                    m_Record.jogcimkod = value;
                    // Also raises JogcimNevBeker, because that flag depends on whether the code is
                    // blank.
                    m_JogcimMegnev = dbclient.JogcimNev(m_Record.datum.Year, m_Record.jogcimkod);
                    FirePropertyChanged("JogcimKod");
                    FirePropertyChanged("JogcimMegnev");
                    FirePropertyChanged("JogcimNevBeker");
                }
            }
        }

        public string JogcimMegnev
        {
            get
            {
                return m_JogcimMegnev;
            }

            set
            {
                if (m_JogcimMegnev!=value)
                {
                    m_JogcimMegnev = value;
                    // A blank name is stored but leaves the code untouched. For example, clearing
                    // the name after code "X" was set keeps "X" while the name reads empty.
                    if (!String.IsNullOrWhiteSpace(m_JogcimMegnev))
                        m_Record.jogcimkod = dbclient.JogcimKod(m_Record.datum.Year, m_JogcimMegnev);
                    FirePropertyChanged("JogcimKod");
                    FirePropertyChanged("JogcimMegnev");
                }
            }
        }

        /// <summary>
        /// True only while editing a row whose code is blank, such as a new row after InEditMode is
        /// set.
        /// </summary>
        public bool JogcimNevBeker => (String.IsNullOrWhiteSpace(m_Record.jogcimkod) && m_InEditMode);

        public decimal Potlekora
        {
            get
            {
                return m_Record.potlek_ora;
            }

            set
            {
                if (m_Record.potlek_ora!=value)
                {
                    m_Record.potlek_ora = value;
                    FirePropertyChanged("Potlekora");
                }
            }
        }

        public override void BeginEdit()
        {
            // Repeated BeginEdit calls keep the first snapshot, so a cancel restores the state
            // from before the whole edit, not from before the latest call.
            if (m_Cache != null)
                return;
            m_Cache = new Idopotlek
            {
                dolg_alk_id = m_Record.dolg_alk_id,
                datum = m_Record.datum,
                jogcimkod = m_Record.jogcimkod,
                potlek_ora = m_Record.potlek_ora
            };
        }

        public override void CancelEdit()
        {
            // Copies the values saved by BeginEdit back into the wrapped entity, so Record stays
            // the entity passed to the constructor, and looks the name up again.
            if (m_Cache == null)
                return;
            m_Record.dolg_alk_id = m_Cache.dolg_alk_id;
            m_Record.datum = m_Cache.datum;
            m_Record.jogcimkod = m_Cache.jogcimkod;
            m_Record.potlek_ora = m_Cache.potlek_ora;
            m_Cache = null;
            m_JogcimMegnev = dbclient.JogcimNev(m_Record.datum.Year, m_Record.jogcimkod);

            FirePropertyChanged("JogcimKod");
            FirePropertyChanged("JogcimMegnev");
            FirePropertyChanged("Potlekora");
        }

        public override void EndEdit()
        {
            // Dropping the snapshot commits the edits already written to m_Record. A later
            // CancelEdit then returns at once.
            m_Cache = null;
        }

        /// <summary>
        /// A null or empty string means the property is valid.
        /// </summary>
        public string this[string propertyName] => IsValid(propertyName);

        public bool IsValid()
        {
            bool retval = true;

            // Raising PropertyChanged for a failing property makes bindings query the indexer
            // again so the error shows. Both checks run, so each failing field is flagged, not
            // just the first.
            if (!string.IsNullOrEmpty(IsValid("JogcimKod")))
            {
                retval = false;
                FirePropertyChanged("JogcimKod");
            }
            if (!string.IsNullOrEmpty(IsValid("Potlekora")))
            {
                retval = false;
                FirePropertyChanged("Potlekora");
            }

            return retval;
        }

        private string IsValid(string propertyName)
        {
            string result = null;

            // Outside edit mode every property reports valid, so IsValid() then returns true.
            if (m_InEditMode)
            {
                switch (propertyName) {
                    case "JogcimKod":
                        if (String.IsNullOrWhiteSpace(JogcimKod))
                            result = "A jogcím kód kitöltése kötelező!";
                        else
                            if (!dbclient.JogcimKodExists(m_Record.datum.Year, JogcimKod, (short)JogcimTamogatasTipus.Potlek))
                            result = "Nem létező jogcím vagy nem pótlék jogcím!";

                        break;
                    case "Potlekora":
                        // Only zero is rejected here.
                        if (Potlekora == 0)
                            result = "Az órászám megadása kötelező!";

                        break;
                    default:
                        break;
                }
            }

            return result;
        }

        public string Error => null;
    }
}
