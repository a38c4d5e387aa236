/*
 * Holds one Munksz row for editing in a bound view. The setters write straight into the record and
 * raise change notifications. BeginEdit snapshots four fields, CancelEdit writes them back and
 * EndEdit drops the snapshot. A separate Kijelolt flag lives only in the wrapper. Validation
 * through the IDataErrorInfo indexer requires the number and the name. For a row flagged as new,
 * it also asks the data provider whether the number already exists.
 */
using System;
using System.Data.SqlClient;

namespace berdotnet
{
    public class EditableMunkszRecord : ModelBase, System.ComponentModel.IEditableObject, System.ComponentModel.IDataErrorInfo
    {
        private Munksz m_Record; //valódi mezők 
        private Munksz m_Cache;
        
        /// <summary>
        /// Only while this is true does the number rule check the data provider for duplicates. The
        /// flag is not in the snapshot.
        /// </summary>
        private bool m_UjMunksz = false;

        private berdataprovider dbclient = null;
        /// <summary>
        /// This flag has no Munksz field and is not snapshotted, so CancelEdit leaves it as it is.
        /// </summary>
        private bool m_Kijelolt = false;
        /// <summary>
        /// Starts from a new Munksz; the caller sets UjMunksz to mark it as new.
        /// </summary>
        public EditableMunkszRecord(berdataprovider DBClient)
        {
            this.dbclient = DBClient;
            m_Record = new Munksz();
        }
        /// <summary>
        /// Wraps an existing row, so setters change that same Munksz object.
        /// </summary>
        public EditableMunkszRecord(berdataprovider DBClient, Munksz munksz)
        {

            this.dbclient = DBClient;
            m_Record = munksz;
        }
        ////////////////////////////////////////////////////////////
        public Munksz Record
        {
            get { return m_Record; }
        }
        public bool UjMunksz
        {
            get { return m_UjMunksz; }
            set
            {
                if (m_UjMunksz == value) return;
                m_UjMunksz = value;
                FirePropertyChanged("UjMunksz");
            }
        }
        public bool Kijelolt
        {
            get { return m_Kijelolt; }
            set
            {
                if (m_Kijelolt == value) return;
                m_Kijelolt = value;
                FirePropertyChanged("Kijelolt");
            }
        }
        public string Munkaszam
        {
            get { return m_Record.munkaszam; }
            set
            {
                if (m_Record.munkaszam == value) return;
                m_Record.munkaszam = value;
                FirePropertyChanged("Munkaszam");
            }
        }
        public string MunkszMegnev
        {
            get { return m_Record.munksz_megnev; }
            set
            {
                if (m_Record.munksz_megnev == value) return;
                m_Record.munksz_megnev = value;
                FirePropertyChanged("MunkszMegnev");
            }
        }
        public string MunkszIdegen
        {
            get { return m_Record.munksz_idegen; }
            set
            {
                if (m_Record.munksz_idegen == value) return;
                m_Record.munksz_idegen = value;
                FirePropertyChanged("MunkszIdegen");
            }
        }
        public Int16? MunkszHasznalt
        {
            get { return m_Record.munksz_haszn; }
            set
            {
                if (m_Record.munksz_haszn == value) return;
                m_Record.munksz_haszn = value;
                FirePropertyChanged("MunkszHasznalt");
            }
        }

        /// <summary>
        /// The snapshot copies only these four fields, which CancelEdit copies back into the
        /// record. Without a prior BeginEdit CancelEdit restores nothing.
        /// </summary>
        public override void BeginEdit()
        {
            m_Cache = new Munksz()
            {
                munkaszam = m_Record.munkaszam,
                munksz_megnev = m_Record.munksz_megnev,
                munksz_idegen = m_Record.munksz_idegen,
                munksz_haszn = m_Record.munksz_haszn,
            };

        }

        public override void CancelEdit()
        {
            if (m_Cache == null) return;
            // A null number in the snapshot is skipped, so the current number stays. The other
            // three fields are restored even when they are null.
            if (m_Cache.munkaszam != null) m_Record.munkaszam = m_Cache.munkaszam;
            m_Record.munksz_megnev = m_Cache.munksz_megnev;
            m_Record.munksz_idegen = m_Cache.munksz_idegen;
            m_Record.munksz_haszn = m_Cache.munksz_haszn;
            m_Cache = null;
            // The fields were written directly, so each one is announced here for bound controls.
            FirePropertyChanged("Munkaszam");
            FirePropertyChanged("MunkszMegnev");
            FirePropertyChanged("MunkszIdegen");
            FirePropertyChanged("MunkszHasznalt");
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
        /// Stops at the first failing rule. MunkszIdegen and MunkszHasznalt have no rule.
        /// </summary>
        public bool IsValid()
        {
            bool valid =
                    string.IsNullOrEmpty(IsValid("Munkaszam")) &&
                    string.IsNullOrEmpty(IsValid("MunkszMegnev"));
            return valid;
        }

        private string IsValid(string propertyName)
        {
            string error = null;
            switch (propertyName)
            {
                case "Munkaszam":
                    if (string.IsNullOrWhiteSpace(Munkaszam))
                    {
                        error = "A munkaszám  kitöltése kötelező!";
                        break;
                    }
                    if (UjMunksz)
                    {
                        // This queries the data provider on every lookup of the number.
                        if (dbclient.MunkszExists(Munkaszam))
                        {
                            error = "Már létező munkaszám!";
                        }
                    }
                    break;
                case "MunkszMegnev":
                    if (string.IsNullOrWhiteSpace(MunkszMegnev))
                    {
                        error = "A munkaszám megnevezésének kitöltése kötelező!";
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
