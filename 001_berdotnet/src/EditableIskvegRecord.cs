/*
 * Wraps an Iskveg row for editable data binding, with the id, name and usage as notifying
 * properties. A flag fixed at construction decides whether the row stands for the ordinary table
 * or its KSH counterpart. That flag only changes which berdataprovider existence check validation
 * uses for a new record's id. BeginEdit keeps a snapshot, CancelEdit copies it back onto the same
 * record, and EndEdit discards it. Validation has no edit-mode gate and requires a non-blank name.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableIskvegRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private Iskveg m_Record;
        private Iskveg m_Cache;

        private bool m_UjIskveg = false;
        /// <summary>
        /// Chooses between IskvegExists and Iskveg_KSHExists during validation; it is set only by
        /// the constructors.
        /// </summary>
        private bool m_KSH = false;

        private berdataprovider dbclient = null;
        #region Constructors

        /// <summary>
        /// Creates a new, empty record. ksh defaults to false, so the ordinary table is targeted
        /// unless the caller passes true.
        /// </summary>
        public EditableIskvegRecord(berdataprovider DBClient, Boolean ksh = false)
        {
            dbclient = DBClient;
            m_Record = new Iskveg();
            m_KSH = ksh;
        }

        public EditableIskvegRecord(berdataprovider DBClient, Iskveg iskveg)
        {
            dbclient = DBClient;
            m_Record = iskveg;
            m_KSH = false;
        }

        public EditableIskvegRecord(berdataprovider DBClient, Iskveg_KSH iskveg)
        {
            dbclient = DBClient;
            // The KSH row is converted into a new Iskveg holding its three fields, so Record does
            // not return the object that was passed in.
            m_Record = new Iskveg() { isk_azon = iskveg.isk_azon, isk_haszn = iskveg.isk_haszn, isk_megnev = iskveg.isk_megnev };
            m_KSH = true;
        }

        #endregion

        #region Properties

        public Iskveg Record => m_Record;

        public Boolean KSH => m_KSH;

        public bool UjIskveg
        {
            get { return m_UjIskveg; }
            set
            {
                if (m_UjIskveg == value) return;

                m_UjIskveg = value;

                FirePropertyChanged("UjIskveg");
            }
        }

        public int IskAzon
        {
            get { return m_Record.isk_azon; }
            set
            {
                if (m_Record.isk_azon == value) return;

                m_Record.isk_azon = value;

                FirePropertyChanged("IskAzon");
            }
        }

        public string IskMegnev
        {
            get { return m_Record.isk_megnev; }
            set
            {
                if (m_Record.isk_megnev == value) return;

                m_Record.isk_megnev = value;

                FirePropertyChanged("IskMegnev");
            }
        }

        public Int16? IskHasznalt
        {
            get { return m_Record.isk_haszn; }
            set
            {
                if (m_Record.isk_haszn == value) return;

                m_Record.isk_haszn = value;

                FirePropertyChanged("IskHasznalt");
            }
        }
        #endregion

        #region IEditableObject Members

        public override void BeginEdit()
        {
            // Overwrites any existing snapshot, so a repeated BeginEdit moves the restore point to
            // the current values.
            m_Cache = new Iskveg() { isk_azon = m_Record.isk_azon, isk_megnev = m_Record.isk_megnev, isk_haszn = m_Record.isk_haszn };
        }

        public override void CancelEdit()
        {
            if (m_Cache == null) return;

            m_Record.isk_azon = m_Cache.isk_azon;
            m_Record.isk_megnev = m_Cache.isk_megnev;
            m_Record.isk_haszn = m_Cache.isk_haszn;
            m_Cache = null;

            FirePropertyChanged("IskAzon");
            FirePropertyChanged("IskMegnev");
            FirePropertyChanged("IskHasznalt");
        }

        public override void EndEdit()
        {
            m_Cache = null;
        }
        #endregion

        #region IDataErrorInfo Members
        /// <summary>
        /// Returns null for valid values and for any property name other than IskAzon and
        /// IskMegnev.
        /// </summary>
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        public bool IsValid()
        {
            return (string.IsNullOrEmpty(IsValid(nameof(IskAzon))) && string.IsNullOrEmpty(IsValid(nameof(IskMegnev))));
        }

        private string IsValid(String propertyName)
        {
            string msg = null;

            switch (propertyName)
            {
                case nameof(IskAzon):
                    // The id is only checked for duplicates on a new record. No range or required
                    // rule applies to it, so 0 passes.
                    if (UjIskveg)
                    {
                        // Because of short-circuiting, only IskvegExists is called when m_KSH is
                        // false, and only Iskveg_KSHExists is called when it is true.
                        if ((!m_KSH && dbclient.IskvegExists(IskAzon)) || (m_KSH && dbclient.Iskveg_KSHExists(IskAzon)))
                        {
                            msg = $"Már létező iskolai végzettség kód!";
                        }
                    }
                    break;
                case nameof(IskMegnev):
                    if (string.IsNullOrWhiteSpace(IskMegnev))
                    {
                        msg = $"A megnevezés kitöltése kötelező!";
                    }
                    break;
            }

            return msg;
        }

        /// <summary>
        /// No whole-object error is ever reported; only per-property messages are.
        /// </summary>
        public string Error => null;

        #endregion
    }
}
