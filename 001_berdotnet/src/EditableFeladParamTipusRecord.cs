/*
 * Exposes a FeladParamTipus record as change-notifying properties, with a snapshot taken in
 * BeginEdit and restored in CancelEdit. Unlike the editable records that keep an edit-mode flag,
 * validation here is always active. The name check calls the data provider to reject a name that
 * already exists for the record's year.
 */
using System.ComponentModel;

namespace berdotnet
{
    public class EditableFeladParamTipusRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// m_Record is the wrapped live object. m_Cache is a copy of its three fields, present only
        /// between BeginEdit and CancelEdit or EndEdit.
        /// </summary>
        private FeladParamTipus m_Record = null;
        private FeladParamTipus m_Cache = null;

        private bool m_UjFeladParamTipus = false;

        private berdataprovider dbclient = null;

        public EditableFeladParamTipusRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new FeladParamTipus();
            m_Record.fpt_megnev = string.Empty;
        }

        /// <summary>
        /// The given instance is wrapped as is, so property changes write straight into it.
        /// </summary>
        public EditableFeladParamTipusRecord(berdataprovider DBClient, FeladParamTipus feladparamtipus)
        {
            dbclient = DBClient;
            m_Record = feladparamtipus;
        }

        public FeladParamTipus Record { get { return m_Record; } }

        /// <summary>
        /// True for type codes below 100. For example, a code of 99 gives true and a code of 100
        /// gives false.
        /// </summary>
        public bool InfotekasParameter
        {
            get
            {
                return m_Record.fpt_tip < 100;
            }
        }

        /// <summary>
        /// Read-only. The type code changes only through the record itself or through a restore in
        /// CancelEdit.
        /// </summary>
        public int FeladParamTipusKod
        {
            get
            {
                return m_Record.fpt_tip;
            }
        }

        public short FeladParamTipusEv
        {
            get
            {
                return m_Record.ev;
            }

            set
            {
                if (m_Record.ev == value) return;

                m_Record.ev = value;
                FirePropertyChanged("FeladParamTipusEv");
            }
        }

        public string FeladParamTipusNev
        {
            get
            {
                return m_Record.fpt_megnev;
            }

            set
            {
                if (m_Record.fpt_megnev == value) return;

                m_Record.fpt_megnev = value;
                FirePropertyChanged("FeladParamTipusNev");
            }
        }

        public bool UjFeladParamTipus
        {
            get { return m_UjFeladParamTipus; }
            set
            {
                if (m_UjFeladParamTipus == value) return;

                m_UjFeladParamTipus = value;
                FirePropertyChanged("UjFeladParamTipus");
            }
        }

        /// <summary>
        /// Takes only the snapshot and sets no edit flag, so validation behaves the same inside and
        /// outside an edit.
        /// </summary>
        public override void BeginEdit()
        {
            m_Cache = new FeladParamTipus()
            {
                ev = m_Record.ev,
                fpt_tip = m_Record.fpt_tip,
                fpt_megnev = m_Record.fpt_megnev
            };

        }

        /// <summary>
        /// Copies the snapshot values back into the bound record instance. FeladParamTipusKod
        /// has no setter but is raised as well, because its value is restored too.
        /// </summary>
        public override void CancelEdit()
        {
            m_Record.ev = m_Cache.ev;
            m_Record.fpt_tip = m_Cache.fpt_tip;
            m_Record.fpt_megnev = m_Cache.fpt_megnev;
            m_Cache = null;

            FirePropertyChanged("FeladParamTipusNev");
            FirePropertyChanged("FeladParamTipusKod");
            FirePropertyChanged("FeladParamTipusEv");

        }

        /// <summary>
        /// Keeps the edited values and drops the snapshot.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
        }

        public string this[string propertyName] { get { return IsValid(propertyName); } }

        /// <summary>
        /// True only when the name is non-blank and the duplicate lookup finds no match.
        /// </summary>
        public bool IsValid() { return string.IsNullOrEmpty(IsValid("FeladParamTipusNev")); }

        private string IsValid(string propertyName)
        {
            string validationText = null;
            switch (propertyName)
            {
                case "FeladParamTipusNev":
                    if (string.IsNullOrWhiteSpace(FeladParamTipusNev))
                    {
                        validationText = "A megnevezés kitöltése kötelező!";
                    }
                    else
                    {
                        // Each validation of a non-blank name calls dbclient with the name, the
                        // year, the new-record flag and the record's own type code. Repeated
                        // indexer reads repeat the call.
                        if (dbclient.FeladParamTipusExists(FeladParamTipusNev,m_Record.ev, m_UjFeladParamTipus, Record.fpt_tip))
                        {
                            validationText = "Már létező feladás típus!";
                        }
                    }
                    break;
            }

            return validationText;
        }

        /// <summary>
        /// Always null; errors are reported only per property.
        /// </summary>
        public string Error
        {
            get
            {
                return null;
            }
        }
    }
}
