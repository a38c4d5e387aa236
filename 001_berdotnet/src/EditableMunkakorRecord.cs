/*
 * Holds one Munkakor row, a code and a name, for editing in a bound view; the setters write
 * straight into the record and raise change notifications. BeginEdit copies the two fields into a
 * snapshot, CancelEdit writes them back and EndEdit drops the snapshot. Validation through the
 * IDataErrorInfo indexer requires both fields. For a row flagged as new, it also asks the data
 * provider whether the code already exists.
 */
namespace berdotnet
{
    /// <summary>
    /// Editable wrapper around one Munkakor row. Setters write through to the record, and edits are
    /// undone by copying back the fields of the snapshot taken by BeginEdit.
    /// </summary>
    public class EditableMunkakorRecord : ModelBase, System.ComponentModel.IEditableObject, System.ComponentModel.IDataErrorInfo
    {
        private Munkakor m_Record; //valódi mezők 
        private Munkakor m_Cache;

        /// <summary>
        /// Only while this is true does the code rule ask the data provider about duplicates. The
        /// flag is not part of the snapshot, so CancelEdit leaves it unchanged.
        /// </summary>
        private bool m_UjMunkakor = false;

        private berdataprovider dbclient = null;
        /// <summary>
        /// Starts from a new Munkakor; the caller sets UjMunkakor to mark it as new.
        /// </summary>
        public EditableMunkakorRecord(berdataprovider DBClient)
        {
            this.dbclient = DBClient;
            m_Record = new Munkakor();
        }
        public EditableMunkakorRecord(berdataprovider DBClient, Munkakor munkakor)
        {
            this.dbclient = DBClient;
            m_Record = munkakor;
        }
        ////////////////////////////////////////////////////////////
        public Munkakor Record
        {
            get { return m_Record; }
        }
        public bool UjMunkakor
        {
            get { return m_UjMunkakor; }
            set
            {
                if (m_UjMunkakor == value) return;
                m_UjMunkakor = value;
                FirePropertyChanged("UjMunkakor");
            }
        }
        public string MunkakorKod
        {
            get { return m_Record.munkak_kod; }
            set
            {
                if (m_Record.munkak_kod == value) return;
                m_Record.munkak_kod = value;
                FirePropertyChanged("MunkakorKod");
            }
        }
        public string MunkakorMegnev
        {
            get { return m_Record.munkak_megnev; }
            set
            {
                if (m_Record.munkak_megnev == value) return;
                m_Record.munkak_megnev = value;
                FirePropertyChanged("MunkakorMegnev");
            }
        }
        
        public override void BeginEdit()
        {
            m_Cache = new Munkakor()
            {
                munkak_kod = m_Record.munkak_kod,
                munkak_megnev = m_Record.munkak_megnev,
            };

        }

        /// <summary>
        /// Copies the code and the name from the snapshot back into the record. Without a
        /// prior BeginEdit nothing is changed.
        /// </summary>
        public override void CancelEdit()
        {
            if (m_Cache == null) return;
            // A null code in the snapshot is not copied back, so the current code stays; the name
            // is restored even when it is null.
            if (m_Cache.munkak_kod != null) m_Record.munkak_kod = m_Cache.munkak_kod;
            m_Record.munkak_megnev = m_Cache.munkak_megnev;
            m_Cache = null;
            FirePropertyChanged("MunkakorKod");
            FirePropertyChanged("MunkakorMegnev");
        }

        /// <summary>
        /// Keeps the edits already written into the record and only drops the snapshot.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
        }
        ////////////////////////////////////////////////////////////

        public string this[string propertyName] => IsValid(propertyName);
        /// <summary>
        /// Stops at the first failing rule and, unlike the per-property indexer, raises no
        /// notifications itself.
        /// </summary>
        public bool IsValid()
        {
            bool valid =
                    string.IsNullOrEmpty(IsValid("MunkakorKod")) &&
                    string.IsNullOrEmpty(IsValid("MunkakorMegnev"));
            return valid;
        }

        private string IsValid(string propertyName)
        {
            string error = null;
            switch (propertyName)
            {
                case "MunkakorKod":
                    if (string.IsNullOrWhiteSpace(MunkakorKod))
                    {
                        error = "A munkakör kód kitöltése kötelező!";
                        break;
                    }
                    if (UjMunkakor)
                    {
                        // This queries the data provider on every lookup of the code, not once per
                        // edit.
                        if (dbclient.MunkakorExists(MunkakorKod))
                        {
                            error = "Már létező munkakör kód!";
                        }
                    }
                    break;
                case "MunkakorMegnev":
                    if (string.IsNullOrWhiteSpace(MunkakorMegnev))
                    {
                        error = "A megnevezés kitöltése kötelező!";
                        break;
                    }
                    break;
            }
            return error;
        }
        /// <summary>
        /// There is no object-level error; messages are reported only per property.
        /// </summary>
        public string Error => null;

    }
}
