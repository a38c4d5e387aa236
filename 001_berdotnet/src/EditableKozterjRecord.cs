/*
 * Wraps a Kozterj record for editing with snapshot and restore, change notifications and
 * per-property validation. KozterMegnev is the only validated property: it must be filled, and the
 * provider's KozterjExists lookup receives the name, the UjKozter flag and the record's
 * kozter_azon. There is no edit-mode gate, so the indexer answers at any time. CancelEdit needs a
 * prior BeginEdit because it reads the snapshot.
 */
namespace berdotnet
{
    public class EditableKozterjRecord : ModelBase, System.ComponentModel.IEditableObject,
     System.ComponentModel.IDataErrorInfo
    {
        private Kozterj m_Record;
        private Kozterj m_Cache;
        /// <summary>
        /// No constructor sets this, so it is false until the caller assigns it.
        /// </summary>
        private bool m_UjKozter;
        private berdataprovider dbclient = null;

        public EditableKozterjRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new Kozterj();
            // A new record starts with an empty name, which fails the required check until a name
            // is set.
            m_Record.kozter_megnev = "";
        }

        public EditableKozterjRecord(berdataprovider DBClient, Kozterj kozterj)
        {
            dbclient = DBClient;
            m_Record = kozterj;
        }

        public Kozterj Record
        {
            get
            {
                return m_Record;
            }
        }

        public bool UjKozter
        {
            get
            {
                return m_UjKozter;
            }
            set
            {
                if (m_UjKozter == value)
                    return;
                m_UjKozter = value;
                FirePropertyChanged("UjKozter");
            }
        }


        public string KozterMegnev 
        { 
            get
            {
                return m_Record.kozter_megnev;
            }
            set
            {
                if (m_Record.kozter_megnev == value)
                    return;
                m_Record.kozter_megnev = value;
                FirePropertyChanged("KozterMegnev");
            }
        
        }

        public short? KozterHasznalt
        {
            get
            {
                return m_Record.kozter_haszn;
            }
            set
            {
                if (m_Record.kozter_haszn == value)
                    return;
                m_Record.kozter_haszn = value;
                FirePropertyChanged("KozterHasznalt");
            }
        }

        public override void BeginEdit()
        {           
            // The snapshot includes kozter_azon along with the two editable fields.
            m_Cache = new Kozterj()
            {
                kozter_azon = m_Record.kozter_azon,
                kozter_megnev = m_Record.kozter_megnev,
                kozter_haszn = m_Record.kozter_haszn               
            };
        }

        public override void CancelEdit()
        {            
            // The cached values are copied back, so Record returns the same instance after a
            // cancel.
            m_Record.kozter_azon = m_Cache.kozter_azon;
            m_Record.kozter_megnev = m_Cache.kozter_megnev;
            m_Record.kozter_haszn = m_Cache.kozter_haszn;
            m_Cache = null;
            // kozter_azon has no property of its own, so only the two bound properties are
            // notified.
            FirePropertyChanged("KozterMegnev");
            FirePropertyChanged("KozterHasznalt");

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
            // Only the name is checked, so this is true when its check gives null or an empty
            // message.
            return string.IsNullOrEmpty(IsValid("KozterMegnev"));
        }

        private string IsValid(string propertyName)
        {
            string result = null;
            switch (propertyName)
            {
                case "KozterMegnev":
                    // Whitespace-only names also fail, and the break skips the provider lookup.
                    if (string.IsNullOrWhiteSpace(KozterMegnev))
                    {
                        result = "A közterület jellege kitöltése kötelező!";
                        break;
                    }
                    // A true answer from the provider yields the duplicate message.
                    if (dbclient.KozterjExists(KozterMegnev, UjKozter, Record.kozter_azon))
                    {
                        result = "Már létező közterület jellege!";
                    }
                    break;
            }
            // Names outside the switch yield null, meaning no error.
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
