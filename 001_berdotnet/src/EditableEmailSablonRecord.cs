/*
 * Wraps an EmailSablon so its name, subject and text can be edited with change notifications.
 * BeginEdit keeps a copy of the four fields and switches on validation. EndEdit keeps the changes,
 * CancelEdit copies the saved values back into the same record, and both switch validation off.
 * While editing, the indexer and IsValid require a non-blank subject and name; the text has no
 * rule.
 */
using System.ComponentModel;

namespace berdotnet
{
    public class EditableEmailSablonRecord  : ModelBase, IEditableObject, IDataErrorInfo
    {
        private EmailSablon m_Record;
        private EmailSablon m_Cache;
        private bool m_UjSablon;
        private bool m_InEditMode = false;
        private berdataprovider dbclient = null;

        /// <summary>
        /// New template: id 0, empty name and subject, UjSablon true; sablon_szoveg is left as
        /// EmailSablon initialises it.
        /// </summary>
        public EditableEmailSablonRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new EmailSablon();
            m_Record.sablon_targy = string.Empty;
            m_Record.sablon_id = 0;
            m_Record.sablon_megnev = string.Empty;
            m_InEditMode = false;
            m_UjSablon = true;
        }

        /// <summary>
        /// Keeps the given instance without copying, so edits reach the caller's object directly
        /// and CancelEdit restores its fields in place.
        /// </summary>
        public EditableEmailSablonRecord(berdataprovider DBClient, EmailSablon sablon)
        {
            dbclient = DBClient;
            m_Record = sablon;
            m_InEditMode = false;
            m_UjSablon = false;
        }

        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                // Signals on every assignment, even an unchanged one; the stored value decides
                // whether the checks run.
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public EmailSablon Record
        {
            get { return m_Record; }
        }

        public bool UjSablon
        {
            get { return m_UjSablon; }
            set
            {
                if (m_UjSablon == value) return;
                m_UjSablon = value;
                FirePropertyChanged("UjSablon");
            }
        }

        /// <summary>
        /// Read-only here, but BeginEdit and CancelEdit still copy sablon_id, so a change made to
        /// it through Record is undone by a cancel.
        /// </summary>
        public int SablonId
        {
            get { return m_Record.sablon_id; }
        }

        public string SablonMegnev
        {
            get { return m_Record.sablon_megnev; }
            set
            {
                if (m_Record.sablon_megnev == value) return;
                m_Record.sablon_megnev = value;
                FirePropertyChanged("SablonMegnev");
            }
        }

        public string SablonTargy
        {
            get { return m_Record.sablon_targy; }
            set
            {
                if (m_Record.sablon_targy == value) return;
                m_Record.sablon_targy = value;
                FirePropertyChanged("SablonTargy");
            }
        }

        public string SablonSzoveg
        {
            get { return m_Record.sablon_szoveg; }
            set
            {
                if (m_Record.sablon_szoveg == value) return;
                m_Record.sablon_szoveg = value;
                FirePropertyChanged("SablonSzoveg");
            }
        }


        /// <summary>
        /// A second call replaces the earlier snapshot, so a later cancel returns to the state at
        /// the most recent BeginEdit.
        /// </summary>
        public override void BeginEdit()
        {
            m_Cache = new EmailSablon();
            {
                m_Cache.sablon_id = m_Record.sablon_id;
                m_Cache.sablon_megnev = m_Record.sablon_megnev;
                m_Cache.sablon_targy = m_Record.sablon_targy;
                m_Cache.sablon_szoveg = m_Record.sablon_szoveg;
            };
            InEditMode = true;

        }

        /// <summary>
        /// Copies the snapshot's values back into the record; an earlier BeginEdit is required.
        /// </summary>
        public override void CancelEdit()
        {
            m_Record.sablon_id = m_Cache.sablon_id;
            m_Record.sablon_megnev = m_Cache.sablon_megnev;
            m_Record.sablon_targy = m_Cache.sablon_targy;
            m_Record.sablon_szoveg = m_Cache.sablon_szoveg;
            m_Cache = null;
            // sablon_id is restored but not signaled, since SablonId has no setter here.
            FirePropertyChanged("SablonMegnev");
            FirePropertyChanged("SablonTargy");
            FirePropertyChanged("SablonSzoveg");
            InEditMode = false;
        }

        public override void EndEdit()
        {
            m_Cache = null;
            InEditMode = false;
        }
     
        //IDataErrorInfo member
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        /// <summary>
        /// Outside edit mode both checks return null, so the result is true.
        /// </summary>
        public bool IsValid()
        {
            return string.IsNullOrEmpty(IsValid("SablonTargy")) && string.IsNullOrEmpty(IsValid("SablonMegnev"));
        }

        /// <summary>
        /// For example, while editing, a subject of "   " returns the subject message, and a
        /// non-blank subject and name both return null.
        /// </summary>
        private string IsValid(string propertyName)
        {
            string Hibauzenet = null;
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "SablonTargy":
                        if (string.IsNullOrWhiteSpace(SablonTargy))
                        {
                            Hibauzenet = "Az email tárgyát köteleztő kitölteni!";
                        }
                        break;
                    case "SablonMegnev":
                        if (string.IsNullOrWhiteSpace(SablonMegnev))
                        {
                            Hibauzenet = "A sablon megnevezését köteleztő kitölteni!";
                        }
                        break;
                        default:
                        break;
                }
            }
            return Hibauzenet;
        }

        //IDataErrorInfo member
        public string Error
        {
            // No row-level error text is set; messages come only through the indexer.
            get { return null; }
        }
    }
}
