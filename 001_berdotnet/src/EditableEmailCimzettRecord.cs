/*
 * Wraps an EmailCimzettAdat so it can be edited with change notifications, rollback and
 * validation. CimzettTipus steers several properties. At 0, the name and note cannot be set and
 * the note reads as empty. At 1, KellEmail cannot be set, and EmailCimzettekRecord can rebuild an
 * EmailCimzettek from the fields. BeginEdit turns on InEditMode and keeps a snapshot, and EndEdit
 * or CancelEdit drop it and turn InEditMode off again; the indexer and IsValid report errors only
 * in between.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace berdotnet
{   
    public class EditableEmailCimzettRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private EmailCimzettAdat m_Record;
        private EmailCimzettAdat m_Cache;
        private bool m_UjCimzett;
        private bool m_InEditMode = false;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Starts as an empty list; the setter replaces it only when a different list instance is
        /// passed.
        /// </summary>
        private List<string> m_OsszefuzendoPdfk = new List<string>();

        /// <summary>
        /// New row: blank strings, id 0, KellEmail true and the given tipus, with UjCimzett true.
        /// </summary>
        public EditableEmailCimzettRecord(berdataprovider DBClient, short tipus)
        {
            dbclient = DBClient;
            m_Record = new EmailCimzettAdat();
            m_Record.CimzettNev = string.Empty;
            m_Record.CimzettId = 0;
            m_Record.CimzettEmail = string.Empty;
            m_Record.CimzettKod = string.Empty;
            m_Record.CimzettTipus = tipus;
            m_Record.CimzettMegjegyzes = string.Empty;
            m_Record.KellEmail = true;
            m_InEditMode = false;
            m_UjCimzett = true;
        }

        /// <summary>
        /// Built from an EmailCimzettek: the row is type 1, KellEmail stays true because type 1
        /// ignores the KellEmail setter, and DolgEgyeb and Kijelolt get empty or false values.
        /// </summary>
        public EditableEmailCimzettRecord(berdataprovider DBClient, EmailCimzettek cimzett)
        {
            dbclient = DBClient;
            m_Record = new EmailCimzettAdat();
            m_Record.CimzettTipus = 1;

            m_Record.CimzettId = cimzett.cimzett_id;
            m_Record.CimzettEmail = cimzett.cimzett_email;
            m_Record.CimzettKod = cimzett.cimzett_kod;
            m_Record.CimzettNev = cimzett.cimzett_nev;
            m_Record.KellEmail = true;
            m_Record.CimzettMegjegyzes = cimzett.cimzett_megjegyzes;
            m_Record.DolgEgyeb = string.Empty;
            m_Record.Kijelolt = false;

            m_InEditMode = false;
            m_UjCimzett = false;
        }


        /// <summary>
        /// Keeps the given instance without copying and overwrites its KellEmail and CimzettKod
        /// from the XML in its DolgEgyeb, so the caller's object changes as soon as this
        /// constructor runs.
        /// </summary>
        public EditableEmailCimzettRecord(berdataprovider DBClient, EmailCimzettAdat cimzett)
        {
            dbclient = DBClient;
            m_Record = cimzett;
            
            dolgegyebtipus XRec = dbclient.DolgEgyedAdatXmlbol(cimzett.DolgEgyeb);

            // KellEmail is true only when ListakMailben is exactly 1; 0, 2 or any other value
            // gives false.
            m_Record.KellEmail = XRec.ListakMailben == 1 ? true : false;
            m_Record.CimzettKod = XRec.MailKod;
         
            
            m_InEditMode = false;
            m_UjCimzett = false;
        }

        public bool  InEditMode
        {
            get { return m_InEditMode; }
            // Besides signaling, this value switches IsValid and the indexer between running the
            // checks and always passing.
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public EmailCimzettAdat Record
        {
            get { return m_Record; }
        }

        /// <summary>
        /// Builds a new EmailCimzettek from five fields for type 1 rows, and returns null for any
        /// other type, so callers must check for null. Changes made to the row later do not reach
        /// an object already returned.
        /// </summary>
        public EmailCimzettek EmailCimzettekRecord
        {
            get
            {
                if (m_Record.CimzettTipus == 1)
                {
                    EmailCimzettek record = new EmailCimzettek();
                    record.cimzett_id = m_Record.CimzettId;
                    record.cimzett_email = m_Record.CimzettEmail;
                    record.cimzett_kod = m_Record.CimzettKod;
                    record.cimzett_megjegyzes = m_Record.CimzettMegjegyzes;
                    record.cimzett_nev = m_Record.CimzettNev;
                    return record;
                }
                else
                    return null;

            }
        }

        public bool UjCimzett
        {
            get { return m_UjCimzett; }
            set
            {
                if (m_UjCimzett == value) return;
                m_UjCimzett = value;
                FirePropertyChanged("UjCimzett");
            }
        }

        public int CimzettId
        {
            get { return m_Record.CimzettId; }
            set
            {
                if (m_Record.CimzettId == value) return;
                m_Record.CimzettId = value;
                FirePropertyChanged("CimzettId");
            }
        }

        public string CimzettNev
        {
            get {return m_Record.CimzettNev; }
            set
            {
                // Type 0 rows drop name changes without a notification.
                if (m_Record.CimzettTipus == 0) return;
                if (m_Record.CimzettNev == value) return;
                m_Record.CimzettNev = value;
                FirePropertyChanged("CimzettNev");
            }
        }

        public string Adoazon
        {
            get { return m_Record.Adoazon; }
            set
            {
                if (m_Record.Adoazon == value) return;
                m_Record.Adoazon = value;
                FirePropertyChanged("Adoazon");
            }
        }
        

        public string CimzettEmail
        {
            get { return m_Record.CimzettEmail; }
            set
            {
                if (m_Record.CimzettEmail == value) return;
                m_Record.CimzettEmail = value;
                FirePropertyChanged("CimzettEmail");
            }
        }
        
        public string CimzettKod
        {
            get { return m_Record.CimzettKod; }
            set
            {
                if (m_Record.CimzettKod == value) return;
                m_Record.CimzettKod = value;
                FirePropertyChanged("CimzettKod");
            }
        }

        public bool KellEmail
        {
            get { return m_Record.KellEmail; }
            set
            {
                // Type 1 rows drop the assignment, so KellEmail keeps the value set when the row
                // was built.
                if (m_Record.CimzettTipus == 1) return;
                if (m_Record.KellEmail == value) return;
                m_Record.KellEmail = value;
                FirePropertyChanged("KellEmail");
            }
        }
        public bool Kijelolt
        {
            get { return m_Record.Kijelolt; }
            set
            {
                if (m_Record.Kijelolt == value) return;
                m_Record.Kijelolt = value;
                FirePropertyChanged("Kijelolt");
            }
        }

        public string CimzettMegjegyzes
        {
            get 
            {
                // Type 0 rows always show an empty note, whatever the record holds.
                if (m_Record.CimzettTipus == 0)
                    return string.Empty;
                else
                    return m_Record.CimzettMegjegyzes;
            }
            set
            {
                if (m_Record.CimzettTipus == 0) return;
                if (m_Record.CimzettMegjegyzes == value) return;
                m_Record.CimzettMegjegyzes = value;
                FirePropertyChanged("CimzettMegjegyzes");
            }
        }

        public List<string> OsszefuzendoPdfk
        {
            get { return m_OsszefuzendoPdfk; }
            set
            {
                // Compares references, so putting items into the current list raises no
                // notification.
                if (m_OsszefuzendoPdfk == value) return;
                m_OsszefuzendoPdfk = value;
                FirePropertyChanged("OsszefuzendoPdfk");
            }
        }

        /// <summary>
        /// Adoazon, DolgEgyeb and OsszefuzendoPdfk are not in the snapshot; a cancel copies the
        /// snapshot values back and leaves them as they are. Setting InEditMode turns on validation.
        /// </summary>
        public override void BeginEdit()
        {
            m_Cache = new EmailCimzettAdat();
            {
                m_Cache.CimzettId = m_Record.CimzettId;
                m_Cache.CimzettEmail = m_Record.CimzettEmail;
                m_Cache.CimzettKod = m_Record.CimzettKod;
                m_Cache.CimzettMegjegyzes = m_Record.CimzettMegjegyzes;
                m_Cache.CimzettNev = m_Record.CimzettNev;
                m_Cache.CimzettTipus = m_Record.CimzettTipus;
                m_Cache.KellEmail = m_Record.KellEmail;
                m_Cache.Kijelolt = m_Record.Kijelolt;
            };
            InEditMode = true;
        }

        /// <summary>
        /// Copies the snapshot values back into the record; without an earlier BeginEdit nothing
        /// is restored. Validation turns off again afterwards.
        /// </summary>
        public override void CancelEdit()
        {
            if (m_Cache != null)
            {
                m_Record.CimzettId = m_Cache.CimzettId;
                m_Record.CimzettEmail = m_Cache.CimzettEmail;
                m_Record.CimzettKod = m_Cache.CimzettKod;
                m_Record.CimzettMegjegyzes = m_Cache.CimzettMegjegyzes;
                m_Record.CimzettNev = m_Cache.CimzettNev;
                m_Record.CimzettTipus = m_Cache.CimzettTipus;
                m_Record.KellEmail = m_Cache.KellEmail;
                m_Record.Kijelolt = m_Cache.Kijelolt;
            }
            m_Cache = null;
            // These signals go out even when no snapshot existed, so bound views re-read the
            // current values either way.
            FirePropertyChanged("CimzettNev");
            FirePropertyChanged("CimzettId");
            FirePropertyChanged("CimzettEmail");
            FirePropertyChanged("CimzettKod");
            FirePropertyChanged("CimzettTipus");
            FirePropertyChanged("KellEmail");
            FirePropertyChanged("Kijelolt");
            FirePropertyChanged("CimzettMegjegyzes");
            InEditMode = false;
        }

        public override void EndEdit()
        {
            m_Cache = null;
            // After this, every validation call passes until the next BeginEdit.
            InEditMode = false;
        }

        //IDataErrorInfo member
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        /// <summary>
        /// Outside edit mode this always returns true, because the private check returns null for
        /// every property.
        /// </summary>
        public bool IsValid()
        {
            return string.IsNullOrEmpty(IsValid("CimzettNev")) && string.IsNullOrEmpty(IsValid("CimzettEmail"));
        }

        /// <summary>
        /// Only CimzettNev and CimzettEmail have rules; any other name, and any call outside edit
        /// mode, returns null.
        /// </summary>
        private string IsValid(string propertyName)
        {
            string Hibauzenet = null;
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "CimzettNev":
                        if (string.IsNullOrWhiteSpace(CimzettNev))
                        {
                            Hibauzenet = "A címzett nevét kötelező kitölteni!";
                        } 
                        break;
                    // For example, "   " gives the required message; a non-blank text that
                    // strproc.IsEmailValid rejects gives the invalid-address message, and one it
                    // accepts returns null.
                    case "CimzettEmail":
                        if (string.IsNullOrWhiteSpace(CimzettEmail))
                        {
                            Hibauzenet = "A címzett email címét kötelező kitölteni!";
                        }
                        else
                        {
                            if (!string.IsNullOrWhiteSpace(CimzettEmail))
                            {
                                if (!strproc.IsEmailValid(CimzettEmail))
                                {
                                    Hibauzenet = "Hibás email cím!";
                                }
                            }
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
            // No row-level error text is set; messages come only per property through the indexer.
            get { return null; }
        }
    }
}
