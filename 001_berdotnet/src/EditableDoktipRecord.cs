/*
 * Wraps a Doktip record for editing, with change notification, undo and validation. Property
 * setters write straight into the wrapped record and raise change events only when a value really
 * changes. BeginEdit snapshots the record. CancelEdit copies that snapshot back and EndEdit
 * discards it. Validation comes through the IDataErrorInfo indexer: the name must be non-blank and
 * must not already exist according to the data provider.
 */
namespace berdotnet {
    using System;
    using System.ComponentModel;

    public class EditableDoktipRecord: ModelBase, IEditableObject, IDataErrorInfo {
        Doktip m_Record;
        /// <summary>
        /// Snapshot taken by BeginEdit; it is null whenever no edit is in progress.
        /// </summary>
        Doktip m_Cache;
        /// <summary>
        /// Passed to the provider's DoktipExists together with the record id during the
        /// duplicate-name check.
        /// </summary>
        bool m_UjDoktip;
        berdataprovider dbclient = null;
        public EditableDoktipRecord(berdataprovider DBClient) {
            dbclient = DBClient;
            m_Record = new Doktip();
        }
        /// <summary>
        /// The given Doktip is wrapped without copying, so every setter change shows up in the
        /// caller's object.
        /// </summary>
        public EditableDoktipRecord(berdataprovider DBClient, Doktip doktip) {
            dbclient = DBClient;
            m_Record = doktip;
        }
        public Doktip Record {
            get {
                return m_Record;
            }
        }

        public bool UjDoktip {
            get {
                return m_UjDoktip;
            }
            set {
                // The equality guard stops redundant PropertyChanged events, including the case
                // where a binding writes back the value it just read.
                if (m_UjDoktip == value) return;
                m_UjDoktip = value;
                FirePropertyChanged("UjDoktip");
            }
        }

        public int DoktipAzon {
            get {
                return m_Record.doktip_azon;
            }
            set {
                if (m_Record.doktip_azon == value) return;
                m_Record.doktip_azon = value;
                FirePropertyChanged("DoktipAzon");
            }
        }

        public string DoktipMegnev {
            get {
                return m_Record.doktip_megnev;
            }
            set {
                if (m_Record.doktip_megnev == value) return;
                m_Record.doktip_megnev = value;
                FirePropertyChanged("DoktipMegnev");
            }
        }

        public Int16? DoktipHasznalt {
            get {
                return m_Record.doktip_haszn;
            }
            set {
                if (m_Record.doktip_haszn == value) return;
                m_Record.doktip_haszn = value;
                FirePropertyChanged("DoktipHasznalt");
            }
        }


        public override void BeginEdit() {
            // Copies the three fields into a fresh Doktip. Calling it again replaces the snapshot,
            // so a cancel restores the state at the latest BeginEdit.
            m_Cache = new Doktip {
                doktip_azon = this.m_Record.doktip_azon,
                doktip_megnev = this.m_Record.doktip_megnev,
                doktip_haszn = m_Record.doktip_haszn
            };
        }

        /// <summary>
        /// Copies the snapshot back into the live record, so Record returns the same object
        /// afterwards and callers holding it get the restored values. Without a prior BeginEdit
        /// it restores nothing.
        /// </summary>
        public override void CancelEdit() {
            if (this.m_Cache == null) return;
            this.m_Record.doktip_azon = this.m_Cache.doktip_azon;
            this.m_Record.doktip_megnev = this.m_Cache.doktip_megnev;
            this.m_Record.doktip_haszn = this.m_Cache.doktip_haszn;
            this.m_Cache = null;
            FirePropertyChanged("DoktipMegnev");
            FirePropertyChanged("DoktipHasznalt");
        }

        /// <summary>
        /// Keeps the current values and drops the snapshot, so a following CancelEdit returns
        /// early.
        /// </summary>
        public override void EndEdit() {
            this.m_Cache = null;
        }

        #region IDataErrorInfo members

        /// <summary>
        /// Returns null when there is no error. Only "DoktipMegnev" can produce a message; every
        /// other property name yields null.
        /// </summary>
        public string this[string propertyName] {

            get {
                return IsValid(propertyName);
            }
        }

        /// <summary>
        /// The record counts as valid exactly when the name rule reports no message.
        /// </summary>
        public bool IsValid() {
            return string.IsNullOrEmpty(IsValid("DoktipMegnev"));
        }

        private string IsValid(string propertyName) {
            string msg = null;
            switch (propertyName) {
                case "DoktipMegnev":
                // The blank check breaks out first, so the database is not queried for an empty or
                // whitespace name.
                if (string.IsNullOrWhiteSpace(DoktipMegnev)) {
                    msg = "A megnevezés kitöltése kötelező!";
                    break;
                };
                // Asks the provider whether the name is already taken, passing the new-record flag
                // and the current id.
                if (dbclient.DoktipExists(DoktipMegnev  , UjDoktip, Record.doktip_azon)) {
                        msg = "Már létező lista típus!";
                }
                break;
            }
            return msg;

        }

        /// <summary>
        /// No object-level error is reported; errors come only through the per-property indexer.
        /// </summary>
        public string Error {
            get {
                return null;
            }
        }

        #endregion
    }
}
