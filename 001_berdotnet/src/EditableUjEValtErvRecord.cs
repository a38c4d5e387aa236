/*
 * Wraps an UjEValtErv record for editing and exposes vnev, erv_tol and ertek as properties that
 * raise change notifications only when a value actually changes. BeginEdit snapshots those three
 * fields, CancelEdit copies them back, and EndEdit drops the snapshot. Validation goes through the
 * IDataErrorInfo indexer and IsValid(). The only rule applies to records built by the one-argument
 * constructor: the provider must not already hold an entry with the same vnev and start date.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableUjEValtErvRecord: ModelBase, IEditableObject , IDataErrorInfo
    {
        private UjEValtErv m_Record = null;
        private UjEValtErv m_Cache = null;
        private bool m_UjErv = false;        
        private bool m_InEditMode = false;

        private berdataprovider dbclient = null;

        /// <summary>
        /// Starts a new record dated today and sets m_UjErv, which turns on the provider lookup in
        /// ErvTol validation.
        /// </summary>
        public EditableUjEValtErvRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;            
            m_Record = new UjEValtErv();
            m_Record.erv_tol = DateTime.Today;
            m_InEditMode = false;
            m_UjErv = true;
        }

        /// <summary>
        /// Wraps an existing record with m_UjErv false, so ErvTol is never checked against the
        /// provider for it.
        /// </summary>
        public EditableUjEValtErvRecord(berdataprovider DBClient, UjEValtErv ujerv)
        {
            dbclient = DBClient;            
            m_Record = ujerv;
            m_InEditMode = false;
            m_UjErv = false;
        }

        public bool InEditMode
        {
            get { return m_InEditMode; }
            // Raises InEditMode on every assignment, even when the value is unchanged, unlike the
            // guarded setters below.
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public UjEValtErv Record
        {
            get { return m_Record; }
        }

        public bool UjErv
        {
            get { return m_UjErv; }
            set
            {
                if (m_UjErv == value) return;
                m_UjErv = value;
                FirePropertyChanged("UjErv");
            }
        }

        public string VNev
        {
            get { return m_Record.vnev; }
            set
            {
                if (m_Record.vnev == value) return;
                m_Record.vnev = value;
                FirePropertyChanged("VNev");
            }
        }

        public DateTime ErvTol
        {
            get { return m_Record.erv_tol; }
            set
            {
                if (m_Record.erv_tol == value) return;
                m_Record.erv_tol = value;
                FirePropertyChanged("ErvTol");
            }
        }

        public decimal? Ertek
        {
            get { return m_Record.ertek; }
            set
            {
                if (m_Record.ertek == value) return;
                m_Record.ertek = value;
                FirePropertyChanged("Ertek");
            }
        }

        public override void BeginEdit()
        {
            // Snapshot copies only the three editable fields into a new detached object, so
            // CancelEdit can copy them back into the original record.
            m_Cache = new UjEValtErv() {
                vnev=m_Record.vnev,
                erv_tol = m_Record.erv_tol,
                ertek = m_Record.ertek
            };
        }

        public override void CancelEdit()
        {
            // Restores the snapshot taken by BeginEdit, then raises change events so bindings
            // re-read it. If BeginEdit was not called first, m_Cache is null and there is nothing
            // to restore.
            if (m_Cache == null) return;
            // A null vnev in the snapshot leaves the current vnev in place, while the other two
            // fields are always copied back.
            if (m_Cache.vnev != null) m_Record.vnev = m_Cache.vnev;
            m_Record.erv_tol = m_Cache.erv_tol;
            m_Record.ertek = m_Cache.ertek;
            m_Cache = null;
            FirePropertyChanged("ErvTol");
            FirePropertyChanged("VNev");
            FirePropertyChanged("Ertek");
        }

        public override void EndEdit()
        {
            // Discards the snapshot and keeps the edits; a later CancelEdit then stops at its null
            // check.
            m_Cache = null;
        }

        public string this[string propertyName]
        {
            get { return IsValid(propertyName)  ; }
        }

        /// <summary>
        /// On failure, both change events are raised so bound views query the indexer again and
        /// show the messages. Example: a new record whose vnev and date already exist in the
        /// provider makes the ErvTol check return a message, so this returns false.
        /// </summary>
        public bool IsValid()
        {
            var valid = string.IsNullOrEmpty(IsValid("ErvTol")) && string.IsNullOrEmpty(IsValid("Ertek"));
            if (!valid)
            {                
                FirePropertyChanged("ErvTol");                
                FirePropertyChanged("Ertek");                
            }
            return valid;
        }

        private string IsValid(string propertyName)
        {
            string rtns = null;

            switch (propertyName)
            {
                // Only ErvTol has a rule; any other name, Ertek included, falls to default and
                // returns null, meaning valid.
                case "ErvTol":
                    if (m_UjErv)
                    {
                        // Queries the provider on every ErvTol lookup while m_UjErv is true,
                        // passing the current vnev together with the date.
                        var b = dbclient.UjEValtErvDatumExists(m_Record.vnev, ErvTol);
                        if (b)
                        {
                            rtns = "Ilyen érvényesség kezdettel már adott meg értéket!";
                        }
                    }
                    break;
                default:
                    break;
            }

            return rtns;
        }

        /// <summary>
        /// Returns null, so no object-level error is reported; all messages come per property
        /// through the indexer.
        /// </summary>
        public string Error => null;
    }
}
