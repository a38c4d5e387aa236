/*
 * Wraps one Nyptag membership record for a single employee code. Its properties write through to
 * the record and keep the fund name and the fund code in step by looking each one up through
 * berdataprovider. BeginEdit copies the record into a snapshot, and CancelEdit puts that snapshot
 * object in its place and refreshes the looked-up name. Validation runs only while InEditMode is
 * true; otherwise the indexer and IsValid() report every property as valid.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableNyugdíjPenztarTagsagRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private Nyptag m_Record;
        private Nyptag m_Cache;
        private bool m_UjNyptag;
        private string m_NypenztarNev =null;
        private bool m_InEditMode = false;
        private berdataprovider dbclient = null;

        /// <summary>
        /// A new membership starts today with no fund chosen and a null name, so once InEditMode is
        /// on, the name check fails until a fund is picked.
        /// </summary>
        public EditableNyugdíjPenztarTagsagRecord(berdataprovider DBClient, int DolgKod)
        {
            dbclient = DBClient;
            m_Record = new Nyptag();
            m_Record.dolg_kod = DolgKod;
            m_Record.ptag_tol = System.DateTime.Today;
            m_InEditMode = false;
            m_UjNyptag = true;
            m_NypenztarNev = null;
        }

        public EditableNyugdíjPenztarTagsagRecord(berdataprovider DBClient, Nyptag nyptag)
        {
            dbclient = DBClient;
            m_Record = nyptag;
            m_InEditMode = false;
            m_UjNyptag = false;
            // A code of 0 means no fund and maps to an empty name without a database call.
            m_NypenztarNev = m_Record.nyug_hivkod == 0 ? "" : dbclient.NyugNev(m_Record.nyug_hivkod);
        }

        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            // Raises its notices even when the value is unchanged. It also raises NypenztarNev so
            // the bound name field runs its check again under the new mode.
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
                FirePropertyChanged("NypenztarNev");
            }
        }

        public Nyptag Record
        {
            get
            {
                return m_Record;
            }
        }

        public bool UjNyptag
        {
            get
            {
                return m_UjNyptag;
            }
            set
            {
                if (m_UjNyptag == value)
                    return;
                m_UjNyptag = value;
                FirePropertyChanged("UjNyptag");
            }
        }

        public int NyugHivkod
        {
            get
            {
                return m_Record.nyug_hivkod;
            }
            set
            {
                if (m_Record.nyug_hivkod == value)
                    return;
                m_Record.nyug_hivkod = value;
                // Keeps the displayed fund name in step with the code: 0 clears it, and any other
                // code is looked up through dbclient.NyugNev.
                m_NypenztarNev = m_Record.nyug_hivkod == 0 ? "" : dbclient.NyugNev(m_Record.nyug_hivkod);
                FirePropertyChanged("NyugHivkod");
                FirePropertyChanged("NypenztarNev");
            }
        }

        public string NypenztarNev
        {
            get
            {
                return m_NypenztarNev;
            }
            set
            {
                if (m_NypenztarNev == value)
                    return;
                m_NypenztarNev = value;
                // A blank name leaves nyug_hivkod as it was; a non-blank one replaces it with
                // whatever dbclient.NyugHivkod returns for that name.
                if (!string.IsNullOrWhiteSpace(m_NypenztarNev)) m_Record.nyug_hivkod = dbclient.NyugHivkod(m_NypenztarNev);
                FirePropertyChanged("NyugHivkod");
                FirePropertyChanged("NypenztarNev");
            }
        }

        public DateTime PtagTol
        {
            get
            {
                return m_Record.ptag_tol;
            }
            set
            {
                if (m_Record.ptag_tol == value)
                    return;
                m_Record.ptag_tol = value;
                FirePropertyChanged("PtagTol");
                // Each date setter also raises the other date, because the start-before-end check
                // is reported on both fields and both must refresh.
                FirePropertyChanged("PtagIg");
            }
        }
        public Nullable<DateTime> PtagIg
        {
            get
            {
                return m_Record.ptag_ig;
            }
            set
            {
                if (Nullable.Equals(m_Record.ptag_ig, value))
                    return;
                m_Record.ptag_ig = value;
                FirePropertyChanged("PtagIg");
                FirePropertyChanged("PtagTol");
            }
        }
        public string PtagAzon
        {
            get
            {
                return m_Record.ptag_azon;
            }
            set
            {
                if (m_Record.ptag_azon == value)
                    return;
                m_Record.ptag_azon = value;
                FirePropertyChanged("PtagAzon");
            }
        }

        public Nullable<decimal> PtagKieg
        {
            get
            {
                return m_Record.ptag_kieg;
            }
            set
            {
                if (Nullable.Equals(m_Record.ptag_kieg, value))
                    return;
                m_Record.ptag_kieg = value;
                FirePropertyChanged("PtagKieg");
            }
        }

        /// <summary>
        /// Every call takes a new snapshot, so a second BeginEdit replaces the first.
        /// </summary>
        public override void BeginEdit()
        {
            m_Cache = new Nyptag()
            {
                dolg_kod = m_Record.dolg_kod,
                nyug_hivkod = m_Record.nyug_hivkod,
                nyptag_azon = m_Record.nyptag_azon,
                ptag_tol = m_Record.ptag_tol,
                ptag_ig = m_Record.ptag_ig,
                ptag_azon = m_Record.ptag_azon,
                ptag_kieg = m_Record.ptag_kieg,
            };
        }
        public override void CancelEdit()
        {
            // The snapshot object itself becomes the record, so Record afterwards returns a
            // different Nyptag from the one passed in; this relies on BeginEdit having run first.
            m_Record = m_Cache;
            m_NypenztarNev = m_Record.nyug_hivkod == 0 ? "" : dbclient.NyugNev(m_Record.nyug_hivkod);
            m_Cache = null;
            FirePropertyChanged("NyugHivkod");
            FirePropertyChanged("NypenztarNev");
            FirePropertyChanged("PtagTol");
            FirePropertyChanged("PtagIg");
            FirePropertyChanged("PtagAzon");
            FirePropertyChanged("PtagKieg");
        }
        public override void EndEdit()
        {
            // Accepts the edits by dropping the snapshot; the record already holds the new values.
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
        /// PtagAzon and PtagKieg are never validated; only the fund name and the two dates are.
        /// </summary>
        public bool IsValid()
        {
            return
                (IsValid("NypenztarNev") == null) &&
                (IsValid("PtagTol") == null) && (IsValid("PtagIg") == null);
        }

        private string IsValid(string propertyName)
        {
            string result = null;

            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "NypenztarNev":
                        {
                            if (string.IsNullOrWhiteSpace(NypenztarNev))
                                result = "A magánnyugdíjpénztár kitöltése kötelező!";
                            break;
                        }
                    case "PtagTol":
                        {
                            // An empty end date means an open membership and passes. Equal dates
                            // also pass, since only an end strictly before the start is flagged.
                            // Example: an end one day before the start fails both PtagTol and
                            // PtagIg, each with its own message.
                            if (PtagIg != null)
                            {
                                if (PtagIg < PtagTol)
                                    result = "A nyugdíjpénztár tagság kezdete nem lehet későbbi, mint a nyugdíjpénztár tagság vége!";
                            }
                            break;
                        }
                    case "PtagIg":
                        {
                            if (PtagIg != null)
                            {
                                if (PtagIg < PtagTol)
                                    result = "A nyugdíjpénztár tagság vége nem lehet korábbi, mint a nyugdíjpénztár tagság kezdete!";
                            }
                            break;
                        }
                }
            }
            return result;
        }

        public string Error
        {
            get { return null; }
        }
    }
}
