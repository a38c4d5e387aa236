/*
 * Wraps one DolgAlkMegj record for editing in a bound view: either a new one for a given DolgAlkId
 * dated today, or an existing record passed in. MegjDatum and Megj read and write the record's
 * fields and raise change notifications through ModelBase. BeginEdit snapshots the fields into
 * m_Cache, CancelEdit writes them back and EndEdit drops the snapshot, so a cancel depends on an
 * earlier BeginEdit. Error text comes from the indexer and is produced only while InEditMode is
 * true.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableDolgAlkMegjegyzesRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        // saját DolgAlkMegj rekord
        private DolgAlkMegj m_Record;

        // üres DolgAlkMegj rekord
        private DolgAlkMegj m_Cache;

        // átmeneti m_Record nulláza
        private bool m_UjDolgAlkMegj;

        /// <summary>
        /// Gates validation: while false, the indexer and IsValid() report no errors, whatever the
        /// field values are.
        /// </summary>
        private bool m_InEditMode = false;

        private berdataprovider dbclient = null;

        // az új üres DolgAlkMegjegyzés rekord konstruktora
        public EditableDolgAlkMegjegyzesRecord(berdataprovider DBClient, int DolgAlkId)
        {
            dbclient = DBClient;
            m_Record = new DolgAlkMegj();
            m_Record.dolg_alk_id = DolgAlkId;
            // A new note starts dated today and flagged as new; megj_azon and megj keep whatever
            // the record type's constructor gives them.
            m_Record.megj_datum = System.DateTime.Today;
            m_InEditMode = false;   // megpróbáltam 1-re állítani, 
                                    //de a DolgAlkMegjegyzesView nem jelenik meg az EditMode alatt
            m_UjDolgAlkMegj = true;
        }
        // az meglévő DolgAlkMegjegyzés rekord kezelése
        public EditableDolgAlkMegjegyzesRecord(berdataprovider DBClient, DolgAlkMegj dolgalkmegj)
        {
            dbclient = DBClient;
            m_Record = dolgalkmegj;
            m_InEditMode = false;
            m_UjDolgAlkMegj = false;
        }

        // szerkesztési mód, automatikus értékadás m_Record-hoz, ha true
        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            set
            {
                // Notifies on every assignment, even an unchanged one, unlike the field setters
                // below.
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        // EditálandóDolgAlkMegj objektum itt
        public DolgAlkMegj Record
        {
            get
            {
                return m_Record;
            }
        }

        public bool UjDolgAlkMegj
        {
            get
            {
                return (m_UjDolgAlkMegj);
            }
            set
            {
                // The early return on an unchanged value spares bindings a notification for an
                // assignment that changes nothing.
                if (m_UjDolgAlkMegj == value) return;
                m_UjDolgAlkMegj = value;
                FirePropertyChanged("UjDolgAlkMegj");
            }
        }

        public DateTime MegjDatum
        {
            get
            {
                return m_Record.megj_datum;
            }
            set
            {
                if (m_Record.megj_datum == value) return;
                m_Record.megj_datum = value;
                FirePropertyChanged("MegjDatum");
            }
        }
        public string Megj
        {
            get
            {
                return m_Record.megj;
            }
            set
            {
                if (m_Record.megj == value) return;
                m_Record.megj = value;
                FirePropertyChanged("Megj");
            }
        }

        #region IEditableObject

        public override void BeginEdit()
        {
            // The copy is field by field and includes megj_azon, so later setter writes to
            // m_Record leave untouched the snapshot that CancelEdit restores from.
            m_Cache = new DolgAlkMegj() {
                dolg_alk_id = this.m_Record.dolg_alk_id,
                megj_azon = this.m_Record.megj_azon,
                megj_datum = this.m_Record.megj_datum,
                megj = this.m_Record.megj
            };
        }

        public override void CancelEdit()
        {
            // Copies the saved values back into the record itself, so Record keeps returning the
            // instance passed to the constructor.
            m_Record.dolg_alk_id = m_Cache.dolg_alk_id;
            m_Record.megj_azon = m_Cache.megj_azon;
            m_Record.megj_datum = m_Cache.megj_datum;
            m_Record.megj = m_Cache.megj;
            m_Cache = null;

            // Bindings reread both edited values, because the values behind them have been
            // restored.
            FirePropertyChanged("MegjDatum");
            FirePropertyChanged("Megj");
        }

        public override void EndEdit()
        {
            // Commits by discarding the snapshot, because the edited values already sit in
            // m_Record; a later CancelEdit needs a fresh BeginEdit first.
            m_Cache = null;
        }
        #endregion

        #region IDataErrorInfo

        public String this[String propertyName]
        {
            get
            {
                // Returns null, meaning no error, outside edit mode and for any property name the
                // switch does not handle.
                return IsValid(propertyName);
            }
        }

        public bool IsValid()
        {
            bool ret;
            // Only MegjDatum is checked; Megj has no rule, so an empty note passes.
            ret = string.IsNullOrEmpty(IsValid("MegjDatum"));
            return (ret);
        }

        private String IsValid(String propertyName)
        {
            String Result = null;

            if (m_InEditMode == true)
            {
                switch (propertyName)
                {
                    case "MegjDatum":
                        if (MegjDatum == null)
                        {
                            Result = "A megjegyzés dátumát kötelező kitölteni!";
                        }
                        break;
                }
                
            }
            return Result;


        }

        public string Error
        {
            get
            {
                // Errors are reported per property only; the object-level error is always null.
                return null;
            }
        }

        #endregion IDataErrorInfo



    }
}
