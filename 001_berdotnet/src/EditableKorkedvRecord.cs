/*
 * Wraps a Korkedv record for editing with snapshot and restore, change notifications and
 * per-property validation. Both KorkedvKod and KorkedvMegnev must be filled. The code is also
 * checked against the provider's KorkedvExists lookup, but only while UjKorkedv is true.
 * Validation is not gated by an edit-mode flag, so the indexer answers at any time. CancelEdit
 * reads the snapshot from BeginEdit and restores the code only when the snapshot holds one.
 */
namespace berdotnet
{
    public class EditableKorkedvRecord : ModelBase, System.ComponentModel.IEditableObject,
     System.ComponentModel.IDataErrorInfo
    {
        private Korkedv m_Record;
        private Korkedv m_Cache;
        /// <summary>
        /// No constructor sets this, so the existence lookup stays off until the caller assigns
        /// true.
        /// </summary>
        private bool m_UjKorkedv;
        private berdataprovider dbclient = null;

        public EditableKorkedvRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new Korkedv();
        }

        public EditableKorkedvRecord(berdataprovider DBClient, Korkedv korkedv)
        {
            dbclient = DBClient;
            m_Record = korkedv;
        }

        public Korkedv Record
        {
            get
            {
                return m_Record;
            }
        }

        public bool UjKorkedv
        {
            get
            {
                return m_UjKorkedv;
            }
            set
            {
                if (m_UjKorkedv == value)
                    return;
                m_UjKorkedv = value;
                FirePropertyChanged("UjKorkedv");
            }
        }


        public string KorkedvKod 
        { 
            get
            {
                return m_Record.korkedv_kod;
            }
            set
            {
                if (m_Record.korkedv_kod == value)
                    return;
                m_Record.korkedv_kod = value;
                FirePropertyChanged("KorkedvKod");
            }
        
        }

        public string KorkedvMegnev
        {
            get
            {
                return m_Record.korkedv_megnev;
            }
            set
            {
                if (m_Record.korkedv_megnev == value)
                    return;
                m_Record.korkedv_megnev = value;
                FirePropertyChanged("KorkedvMegnev");
            }
        }

        public short? KorkedvHasznalt
        {
            get
            {
                return m_Record.korkedv_haszn;
            }
            set
            {
                if (m_Record.korkedv_haszn == value)
                    return;
                m_Record.korkedv_haszn = value;
                FirePropertyChanged("KorkedvHasznalt");
            }
        }

        public override void BeginEdit()
        {           
            // Copies code, name and usage value into a separate Korkedv that serves as the restore
            // point.
            m_Cache = new Korkedv()
            {
                korkedv_kod = m_Record.korkedv_kod,
                korkedv_megnev = m_Record.korkedv_megnev,
                korkedv_haszn = m_Record.korkedv_haszn               
            };
        }

        public override void CancelEdit()
        {            
            // The cached values are copied back, so Record returns the same instance after a
            // cancel.
            if (m_Cache.korkedv_kod != null) m_Record.korkedv_kod = m_Cache.korkedv_kod;
            m_Record.korkedv_megnev = m_Cache.korkedv_megnev;
            m_Record.korkedv_haszn = m_Cache.korkedv_haszn;
            m_Cache = null;
            // All three properties are notified, so bound controls re-read the restored values.
            FirePropertyChanged("KorkedvKod");
            FirePropertyChanged("KorkedvMegnev");
            FirePropertyChanged("KorkedvHasznalt");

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
            // The && short-circuits, so a failing code skips the name check.
            return (string.IsNullOrEmpty(IsValid("KorkedvKod")) && string.IsNullOrEmpty(IsValid("KorkedvMegnev")));
        }

        private string IsValid(string propertyName)
        {
            string result = null;
            switch (propertyName)
            {
                case "KorkedvKod":
                    // Empty or whitespace-only codes fail, and the break skips the provider
                    // lookup.
                    if (string.IsNullOrWhiteSpace(KorkedvKod))
                    {
                        result = "A korkedvezmény kód kitöltése kötelező!";
                        break;
                    }
                    // Only new records query the provider, so existing records never get the
                    // duplicate-code message.
                    if (UjKorkedv)
                    {
                        if (dbclient.KorkedvExists(KorkedvKod))
                        {
                            result = "Már létező korkedvezmény kód!";
                        }
                    }
                    break;
                case "KorkedvMegnev":
                    // The name is only checked for being filled, and there is no duplicate lookup
                    // for it.
                    if (string.IsNullOrWhiteSpace(KorkedvMegnev))
                    {
                        result = "A megnevezés kitöltése kötelező!";
                        break;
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
