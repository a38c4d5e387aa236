/*
 * Wraps a Kilep record so a bound view can edit it. Each property setter writes straight into the
 * wrapped instance and raises a change notification, BeginEdit and CancelEdit snapshot and restore
 * its fields, and the indexer supplies per-property error messages. Only KilepMegnev is validated:
 * first for being filled, then through the data provider's KilepExists lookup, which receives the
 * UjKilep flag and the record's own code. CancelEdit reads the snapshot, so BeginEdit has to run
 * before it.
 */
namespace berdotnet
{
    public class EditableKilepRecord : ModelBase, System.ComponentModel.IEditableObject,
     System.ComponentModel.IDataErrorInfo
    {
        /// <summary>
        /// Every property reads and writes this instance, so changes reach the object passed to the
        /// constructor at once, not only after EndEdit.
        /// </summary>
        private Kilep m_Record;
        private Kilep m_Cache;
        /// <summary>
        /// Neither constructor sets this, so it stays false until the caller assigns UjKilep.
        /// </summary>
        private bool m_UjKilep;
        private berdataprovider dbclient = null;

        public EditableKilepRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new Kilep();
        }

        public EditableKilepRecord(berdataprovider DBClient, Kilep kilep)
        {
            dbclient = DBClient;
            m_Record = kilep;
        }

        public Kilep Record
        {
            get
            {
                return m_Record;
            }
        }

        public bool UjKilep
        {
            get
            {
                return m_UjKilep;
            }
            set
            {
                // Assigning the value already held returns early, so no notification is raised.
                if (m_UjKilep == value)
                    return;
                m_UjKilep = value;
                FirePropertyChanged("UjKilep");
            }
        }


        public int KilepKod 
        { 
            get
            {
                return m_Record.kilep_kod;
            }
            set
            {
                if (m_Record.kilep_kod == value)
                    return;
                m_Record.kilep_kod = value;
                FirePropertyChanged("KilepKod");
            }
        
        }

        public string KilepMegnev
        {
            get
            {
                return m_Record.kilep_megnev;
            }
            set
            {
                if (m_Record.kilep_megnev == value)
                    return;
                m_Record.kilep_megnev = value;
                FirePropertyChanged("KilepMegnev");
            }
        }

        public short? KilepHasznalt
        {
            get
            {
                return m_Record.kilep_haszn;
            }
            set
            {
                if (m_Record.kilep_haszn == value)
                    return;
                m_Record.kilep_haszn = value;
                FirePropertyChanged("KilepHasznalt");
            }
        }

        public override void BeginEdit()
        {           
            // Copies the three fields into a separate Kilep, so later setter calls change only
            // m_Record and the copy stays as the restore point.
            m_Cache = new Kilep()
            {
                kilep_kod = m_Record.kilep_kod,
                kilep_megnev = m_Record.kilep_megnev,
                kilep_haszn = m_Record.kilep_haszn               
            };
        }

        public override void CancelEdit()
        {            
            // The snapshot values are copied back into the record, so Record keeps returning the
            // instance passed to the constructor.
            m_Record.kilep_kod = m_Cache.kilep_kod;
            m_Record.kilep_megnev = m_Cache.kilep_megnev;
            m_Record.kilep_haszn = m_Cache.kilep_haszn;
            // After the snapshot is cleared, a further CancelEdit needs a new BeginEdit first.
            m_Cache = null;
            FirePropertyChanged("KilepMegnev");
            FirePropertyChanged("KilepHasznalt");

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

        public bool IsValid()
        {            
            // Only the name is checked, so this is true exactly when the name check returns null
            // or an empty message.
            return string.IsNullOrEmpty(IsValid("KilepMegnev"));
        }

        private string IsValid(string propertyName)
        {
            string result = null;
            switch (propertyName)
            {
                case "KilepMegnev":
                    // A name made only of spaces, such as "  ", also fails here, and the break
                    // skips the provider lookup.
                    if (string.IsNullOrWhiteSpace(KilepMegnev))
                    {
                        result = "A megnevezés kitöltése kötelező!";
                        break;
                    }
                    if (dbclient.KilepExists(KilepMegnev, UjKilep, Record.kilep_kod))
                    {
                        result = "Már létező kilépés mód!";
                    }
                    break;               
            }
            // Names outside the switch fall through with null, which binding treats as no error.
            return result;
        }

        public string Error
        {
            get
            {
                // No object-level error is reported, and messages come only through the indexer.
                return null;
            }
        }
    }
}
