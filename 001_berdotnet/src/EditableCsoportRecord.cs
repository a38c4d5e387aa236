/*
 * Wraps one Csoport object as a bindable, editable and validating row. Setters write through to
 * the wrapped object and raise change notifications. CsoportKivalNev is derived from the code and
 * the name, so both of their setters also notify it. Validation runs through the IDataErrorInfo
 * indexer. It requires a non-blank code and name, and while UjCsoport is set it also asks the data
 * provider whether the code already exists. Edit support snapshots four fields in BeginEdit and,
 * on CancelEdit, copies them back into the same object.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableCsoportRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        // private variables
        Csoport m_Record;
        Csoport m_Cache;
        /// <summary>
        /// Marks the row as a new group; only while it is true does validation check the code
        /// against the database.
        /// </summary>
        bool m_UjCsoport;

        bool m_InEditMode = false;

        /// <summary>
        /// Used only by the duplicate-code check in IsValid.
        /// </summary>
        berdataprovider dbclient = null;

        public EditableCsoportRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new Csoport();

            // A new group starts in the current period with an empty code and name, which fail
            // validation until they are filled in.
            m_Record.ev = prgvar.Aktidoszak_id;
            m_Record.csop_kod = string.Empty;
            m_Record.csop_megnev = string.Empty;
        }
        public EditableCsoportRecord(berdataprovider DBClient,Csoport csop)
        {
            dbclient = DBClient;
            // The caller's Csoport is wrapped by reference, and CancelEdit restores values into
            // this same object.
            m_Record = csop;
        }

        public bool InEditMode
        {
            get {  return m_InEditMode;}
            // Unlike the other setters, this one raises its notification even when the value is
            // unchanged.
            set { m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }


        public Csoport Record
        {
            get { return m_Record; }
        }

        public bool UjCsoport
        {
            get { return m_UjCsoport; }
            set
            {
                if (m_UjCsoport == value) return;

                m_UjCsoport = value;
                FirePropertyChanged("UjCsoport");
            }
        }
        public short Ev
        {
            get { return m_Record.ev; }
            set
            {
                if (m_Record.ev == value) return;

                m_Record.ev = value;
                FirePropertyChanged("Ev");
            }
        }
        public string CsoportKod
        {
            get { return m_Record.csop_kod; }
            set
            {
                if (m_Record.csop_kod == value) return;

                m_Record.csop_kod = value;
                FirePropertyChanged("CsoportKod");
                // CsoportKivalNev is computed from the code, so it must be re-announced whenever
                // the code changes.
                FirePropertyChanged("CsoportKivalNev");
            }
        }

        public string CsoportMegnev
        {
            get { return m_Record.csop_megnev; }
            set
            {
                if (m_Record.csop_megnev == value) return;

                m_Record.csop_megnev = value;
                FirePropertyChanged("CsoportMegnev");
                FirePropertyChanged("CsoportKivalNev");
            }
        }

        public string CsoportKivalNev
        {
            // Example: code "A1" and name "Irodai" give "A1 - Irodai"; a null name gives "A1 - ".
            get { return m_Record.csop_kod + " - " + m_Record.csop_megnev; }
        }
        public short? CsoportHaszn
        {
            get { return m_Record.csop_haszn; }
            set
            {
                if (m_Record.csop_haszn == value) return;

                m_Record.csop_haszn = value;
                FirePropertyChanged("CsoportHaszn");
            }
        }

        // IEditableObject interface methods
        public override void BeginEdit()
        {
            m_Cache = new Csoport
            {
                ev = m_Record.ev,
                csop_kod = m_Record.csop_kod,
                csop_megnev = m_Record.csop_megnev,
                csop_haszn=m_Record.csop_haszn
            };
        }

        public override void CancelEdit()
        {
            // Values are copied back field by field rather than swapping objects, so code holding
            // the Record reference sees the restored state. This needs a prior BeginEdit,
            // otherwise m_Cache is null.
            m_Record.ev = m_Cache.ev;
            m_Record.csop_kod = m_Cache.csop_kod;
            m_Record.csop_megnev = m_Cache.csop_megnev;
            m_Record.csop_haszn = m_Cache.csop_haszn;
            m_Cache = null;
            // Assigns the field directly, so no InEditMode notification is raised here or in
            // EndEdit.
            m_InEditMode = false;

            FirePropertyChanged("CsoportKod");
            FirePropertyChanged("CsoportMegnev");
            FirePropertyChanged("Ev");
        }

        public override void EndEdit()
        {
            m_Cache = null;
            m_InEditMode = false;
        }

        // IDataErrorInfo members
        public string this[string propertyName]
        {
            // The binding engine calls this per property; a null result means no error.
            get { return this.IsValid(propertyName); }
        }

        public Boolean IsValid()
        {
            // Validates both fields. With UjCsoport set this includes a database lookup.
            return String.IsNullOrEmpty(this.IsValid("CsoportKod")) && String.IsNullOrEmpty(this.IsValid("CsoportMegnev"));
        }

        private String IsValid(string propertyName)
        {
            String result = null;

            // Validate property and return a string if there is an error
            switch (propertyName)
            {
                case "CsoportKod":
                    // A code of only spaces counts as missing.
                    if (string.IsNullOrWhiteSpace(CsoportKod))
                    {
                        result = "A csoport kód kitöltése kötelező!";
                    }
                    else if (UjCsoport)
                    {
                        // This database call runs on every validation of CsoportKod for a new
                        // group, including each call of IsValid().
                        if (dbclient.CsoportKodExists(CsoportKod))
                        {
                            result = "Már létező csoport kód!";
                        }
                    }
                    break;
                case "CsoportMegnev":
                    if (string.IsNullOrWhiteSpace(CsoportMegnev))
                    {
                        result = "A megnevezés kitöltése kötelező!";
                    }
                    break;
            }
            // Property names not listed in the switch return null and are always valid.
            return result;
        }

        public string Error
        {
            // Always null, so no object-level error is ever reported; all errors are per property.
            get { return null; }
        }
    }
}
