/*
 * Wraps one DolgMegj row for bound editing: a dolg_kod, a megj_datum date and the megj text.
 * Setters write straight into the record and announce the change. New rows are dated today and
 * flagged through UjDolgMegj. BeginEdit snapshots the row, EndEdit drops the snapshot, and
 * CancelEdit restores it. Validation runs only while InEditMode is true.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Security.Permissions;

namespace berdotnet
{
    public class EditableDolgozoMegjegyzesRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private DolgMegj m_Record;
        private DolgMegj m_Cache;
        /// <summary>
        /// This is true only for a row built by the DolgKod constructor.
        /// </summary>
        private bool m_UjDolgMegj;
        private bool m_InEditMode = false;
        private berdataprovider dbclient = null;

        /// <summary>
        /// Builds a new row for DolgKod, dated today and flagged as new. Its id and text keep their
        /// defaults.
        /// </summary>
        public EditableDolgozoMegjegyzesRecord(berdataprovider DBClient,int DolgKod)
        {
            dbclient = DBClient;
            m_Record = new DolgMegj();
            m_Record.dolg_kod = DolgKod;
            m_Record.megj_datum = DateTime.Today;
            m_InEditMode = false;
            m_UjDolgMegj = true;
           }
        /// <summary>
        /// The caller's row is used as is, so edits change that object directly.
        /// </summary>
        public EditableDolgozoMegjegyzesRecord(berdataprovider DBClient, DolgMegj dolgmegj)
        {
            dbclient = DBClient;
            m_Record = dolgmegj;
            m_InEditMode = false;
            m_UjDolgMegj = false;
            
        }

        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }
        public DolgMegj Record
        {
            get
            {
                return m_Record;
            }
        }
        public bool UjDolgMegj
        {
            get
            {
                return m_UjDolgMegj;
            }
            set
            {
                if (m_UjDolgMegj == value)
                    return;
                m_UjDolgMegj = value;
                FirePropertyChanged("UjDolgMegj");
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
                if (m_Record.megj_datum == value)
                    return;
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
                // The test is reference-based string equality, so setting the same text again
                // raises no notice.
                if (m_Record.megj == value)
                    return;
                m_Record.megj = value;
                FirePropertyChanged("Megj");
            }
        }
        public override void BeginEdit() 
        {
            // This method has no guard, so each call replaces the snapshot with the current
            // values.
            m_Cache = new DolgMegj()
            {
                dolg_kod = m_Record.dolg_kod,
                megj_azon = m_Record.megj_azon,
                megj_datum = m_Record.megj_datum,
                megj = m_Record.megj
            };
        }

        /// <summary>
        /// Copies the snapshot back into the record object and re-announces both fields.
        /// </summary>
        public override void CancelEdit()
        {
            if (m_Cache == null)
                return;
            m_Record.megj_datum = m_Cache.megj_datum;
            m_Record.megj = m_Cache.megj;
            // Clearing the snapshot first means a second CancelEdit returns at the null check.
            m_Cache = null;
            FirePropertyChanged("MegjDatum");
            FirePropertyChanged("Megj");
        }

        public override void EndEdit()
        {
            m_Cache = null;
        }
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }
        /// <summary>
        /// Returns true outside edit mode, because IsValid(string) returns null there.
        /// </summary>
        public bool IsValid()
        {
            return string.IsNullOrEmpty(IsValid("MegjDatum"));
        }

        /// <summary>
        /// Only MegjDatum has a rule. The megj text and any unknown name return null, so an empty
        /// text is accepted.
        /// </summary>
        private string IsValid(string propertyName)
        {
            string msg = null;
            
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "MegjDatum":
                        if (MegjDatum == null)
                        {
                            msg = "A megjegyzés dátumát kötelező kitölteni!";
                        }
                        break;
                    default:
                        break;
                }
            }
            return msg;
        }

        /// <summary>
        /// No object-level error is reported; the indexer carries the per-property messages.
        /// </summary>
        public string Error
        {
            get
            {
                return null;
            }
        }

    }
}
