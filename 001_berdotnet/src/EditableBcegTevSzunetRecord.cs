/*
 * Wraps a BcegTevSzunet record for editing in a bound view. The record holds a key, a start date,
 * an end date and a note. Setters write into the wrapped record and raise change notifications.
 * Validation runs only while InEditMode is true. It checks that the end is not before the start.
 * It also asks the data provider whether either date falls inside a stored period, passing the
 * record's key with the date.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableBcegTevSzunetRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        BcegTevSzunet m_Record;
        BcegTevSzunet m_Cache;
        /// <summary>
        /// The constructors set this to true for a new record and false for a wrapped one. Nothing
        /// else in this class reads it.
        /// </summary>
        bool m_UjSzunet;
        /// <summary>
        /// Gates all validation: while it is false, every property reports no message.
        /// </summary>
        bool m_InEditMode = false;

        berdataprovider dbclient = null;

        public EditableBcegTevSzunetRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new BcegTevSzunet();
            // A new period starts at the current local date and time.
            m_Record.szunet_tol = DateTime.Now;
            m_InEditMode = false;
            m_UjSzunet = true;
        }

        public EditableBcegTevSzunetRecord(berdataprovider DBClient, BcegTevSzunet cszunet)
        {
            dbclient = DBClient;
            m_Record = cszunet;
            m_InEditMode = false;
            // A wrapped record is treated as existing, not new.
            m_UjSzunet = false;
        }

        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            set
            {
                // Unlike the other setters, this one raises the notification even when the value
                // is unchanged.
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public BcegTevSzunet Record { get { return m_Record; } }

        /// <summary>
        /// Exposes the BeginEdit snapshot, which is null outside an edit.
        /// </summary>
        public BcegTevSzunet Cache { get { return m_Cache; } }

        public bool UjSzunet
        {
            get
            {
                return m_UjSzunet;
            }
            set
            {
                if (m_UjSzunet == value)
                    return;

                m_UjSzunet = value;
                FirePropertyChanged("UjSzunet");
            }
        }

        public DateTime SzunetTol
        {
            get
            {
                return m_Record.szunet_tol;
            }
            set
            {
                if (m_Record.szunet_tol == value)
                    return;

                m_Record.szunet_tol = value;
                FirePropertyChanged("SzunetTol");
                // Each date's check depends on the other date, so both are announced and a bound
                // view re-checks both.
                FirePropertyChanged("SzunetIg");
            }
        }

        public DateTime? SzunetIg
        {
            get
            {
                return m_Record.szunet_ig;
            }
            set
            {
                if (m_Record.szunet_ig == value)
                    return;

                m_Record.szunet_ig = value;
                // As with SzunetTol, both dates are announced so each one's check runs again.
                FirePropertyChanged("SzunetTol");
                FirePropertyChanged("SzunetIg");
            }
        }

        public string SzunetMegjegyzes
        {
            get
            {
                return m_Record.szunet_megj;
            }
            set
            {
                if (m_Record.szunet_megj == value)
                    return;

                m_Record.szunet_megj = value;
                FirePropertyChanged("SzunetMegjegyzes");
            }
        }

        public override void BeginEdit()
        {
            // Snapshot taken before editing, including the key, so CancelEdit can copy it back
            // whole.
            m_Cache = new BcegTevSzunet
            {
                szunet_azon = m_Record.szunet_azon,
                szunet_tol = m_Record.szunet_tol,
                szunet_ig = m_Record.szunet_ig,
                szunet_megj = m_Record.szunet_megj
            };
        }

        public override void CancelEdit()
        {
            // CancelEdit copies the snapshot's values back into the wrapped record, so any outside
            // holder of Record sees the restored values. It expects BeginEdit to have run first.
            m_Record.szunet_azon = m_Cache.szunet_azon;
            m_Record.szunet_tol = m_Cache.szunet_tol;
            m_Record.szunet_ig = m_Cache.szunet_ig;
            m_Record.szunet_megj = m_Cache.szunet_megj;
            m_Cache = null;
            FirePropertyChanged("SzunetTol");
            FirePropertyChanged("SzunetIg");
            FirePropertyChanged("SzunetMegjegyzes");
        }

        public override void EndEdit()
        {
            // EndEdit keeps the edited values and only drops the snapshot.
            m_Cache = null;
        }

        #region IDataErrorInfo Members

        public string this[string propertyName]
        {
            get { return this.IsValid(propertyName); }
        }

        public bool IsValid()
        {
            // Both date checks must return no message. The note is never validated.
            return String.IsNullOrEmpty(IsValid("SzunetTol")) && String.IsNullOrEmpty(IsValid("SzunetIg"));
        }

        private string IsValid(string propertyName)
        {
            string status = null;
            // Outside edit mode the switch is skipped and status stays null.
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "SzunetTol":
                        if (SzunetTol == null)
                        {
                            status = "A tevékenység szüneteltetés kezdetét kötelező kitölteni!";
                        }
                        else
                        {
                            // When no end date is set, the order check is skipped.
                            if (SzunetIg != null)
                            {
                                // Example: a start on day 10 and an end on day 5 produce the order
                                // message for this property.
                                if (SzunetIg < SzunetTol)
                                {
                                    status = "Szüneteltetés kezdete nem lehet későbbi, mint a szüneteltetés vége!";
                                }
                            }

                            // The overlap check runs after the order check. When it matches, its
                            // message replaces the order message, so at most one message is
                            // returned.
                            if (dbclient.BcegTevSzunetIntben(m_Record.szunet_azon, SzunetTol))
                            {
                                status = "A szüneteltetés kezdete beleesik egy korábbi intervallumba";
                            }
                        }
                        break;
                    case "SzunetIg":
                        // The end date is compared with the start only when it is set.
                        if (SzunetIg != null)
                        {
                            if (SzunetIg < SzunetTol)
                            {
                                status = "A szüneteltetés vége nem lehet korábbi, mint a szüneteltetés kezdete!";
                            }
                        }

                        // The end date is checked against stored periods only when it is set. As
                        // with the start, an overlap message overrides the order message.
                        if (SzunetIg != null) { if (dbclient.BcegTevSzunetIntben(m_Record.szunet_azon, (DateTime) SzunetIg)) { status = "Az szüneteltetés vége beleesik egy korábbi intervallumba"; } }
                        break;
                }
            }

            // Unknown property names, and the note, return null.
            return status;
        }

        #endregion

        #region IDataErrorInfo Members

        /// <summary>
        /// The record-level Error is always null.
        /// </summary>
        public string Error { get { return null; } }

        #endregion
    }
}
