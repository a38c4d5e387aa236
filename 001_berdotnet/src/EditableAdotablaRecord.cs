/*
 * Wraps one Adotabla row for bound editing. The row holds year, type, lower and upper bound,
 * percentage and added amount. Each setter writes straight into the row and raises change
 * notifications. BeginEdit snapshots all six fields, CancelEdit copies them back and notifies, and
 * EndEdit drops the snapshot. Validation checks only that the lower bound does not exceed the
 * upper one, and it runs regardless of any edit mode.
 */
using System.ComponentModel;

namespace berdotnet
{
    public class EditableAdotablaRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private Adotabla m_Record;
        private Adotabla m_Cache;
        /// <summary>
        /// Neither constructor sets this, so it is false until assigned through UjAdotablaSor.
        /// </summary>
        private bool m_UjAdotablaSor;
        private berdataprovider dbclient = null;

        public EditableAdotablaRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new Adotabla();

            // A new row starts with zero bounds, percentage and added amount; ev and at_tip keep
            // their defaults.
            m_Record.at_also = 0;
            m_Record.at_felso = 0;
            m_Record.at_hozossz = 0;
            m_Record.at_szazalek = 0;
        }

        public EditableAdotablaRecord(berdataprovider DBClient, Adotabla adotabla)
        {
            dbclient = DBClient;
            m_Record = adotabla;
        }

        public Adotabla Record
        {
            get { return m_Record; }
        }

        public bool UjAdotablaSor
        {
            get { return m_UjAdotablaSor; }
            set
            {
                if (m_UjAdotablaSor == value)
                    return;
                m_UjAdotablaSor = value;
                FirePropertyChanged("UjAdotablaSor");
            }
        }

        public short Ev
        {
            get { return m_Record.ev; }
            set
            {
                if (m_Record.ev == value)
                    return;
                m_Record.ev = value;
                FirePropertyChanged("Ev");
            }
        }

        public short AdotablaTipus
        {
            get { return m_Record.at_tip; }
            set
            {
                if (m_Record.at_tip == value)
                    return;
                m_Record.at_tip = value;
                FirePropertyChanged("AdotablaTipus");
            }
        }

        public decimal AdotablaAlsoHatar
        {
            get { return m_Record.at_also; }
            set
            {
                if (m_Record.at_also == value)
                    return;
                m_Record.at_also = value;
                // Both bounds are notified because each one's validation depends on the other, so
                // an error on the opposite field is re-evaluated too.
                FirePropertyChanged("AdotablaFelsoHatar");
                FirePropertyChanged("AdotablaAlsoHatar");
            }
        }

        public decimal AdotablaFelsoHatar
        {
            get { return m_Record.at_felso; }
            set
            {
                if (m_Record.at_felso == value)
                    return;
                m_Record.at_felso = value;
                // Same double notification as the lower-bound setter, for the same reason.
                FirePropertyChanged("AdotablaFelsoHatar");
                FirePropertyChanged("AdotablaAlsoHatar");
            }
        }

        public decimal? AdotablaSzazalek
        {
            get { return m_Record.at_szazalek; }
            set
            {
                // Nullable comparison: null equals null, so no notification is raised in that
                // case.
                if (m_Record.at_szazalek == value)
                    return;
                m_Record.at_szazalek = value;
                FirePropertyChanged("AdotablaSzazalek");
            }
        }

        public decimal? AdotablaHozzaadott
        {
            get { return m_Record.at_hozossz; }
            set
            {
                if (m_Record.at_hozossz == value)
                    return;
                m_Record.at_hozossz = value;
                FirePropertyChanged("AdotablaHozzaadott");
            }
        }

        #region IEditableObject interface
        public override void BeginEdit()
        {
            // Snapshots all six fields, so a cancel fully restores the row.
            m_Cache = new Adotabla()
            {
                ev = m_Record.ev,
                at_tip = m_Record.at_tip,
                at_also = m_Record.at_also,
                at_felso = m_Record.at_felso,
                at_szazalek = m_Record.at_szazalek,
                at_hozossz = m_Record.at_hozossz,
            };
        }

        /// <summary>
        /// Must follow BeginEdit, because m_Cache is read without a check; the row object itself is
        /// kept and only its values are reset.
        /// </summary>
        public override void CancelEdit()
        {
            m_Record.ev = m_Cache.ev;
            m_Record.at_tip = m_Cache.at_tip;
            m_Record.at_also = m_Cache.at_also;
            m_Record.at_felso = m_Cache.at_felso;
            m_Record.at_szazalek = m_Cache.at_szazalek;
            m_Record.at_hozossz = m_Cache.at_hozossz;
            m_Cache = null;
            // Notifications follow the full restore so bindings and validation see the final
            // values.
            FirePropertyChanged("UjAdotablaSor");
            FirePropertyChanged("AdotablaTipus");
            FirePropertyChanged("AdotablaAlsoHatar");
            FirePropertyChanged("AdotablaFelsoHatar");
            FirePropertyChanged("AdotablaSzazalek");
            FirePropertyChanged("AdotablaHozzaadott");
        }

        public override void EndEdit()
        {
            // Keeps the setters' changes and only discards the snapshot.
            m_Cache = null;
        }
        #endregion

        #region IDataInfoError interface
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }

        /// <summary>
        /// Both names reach the same comparison in IsValid, so the two calls give the same answer.
        /// </summary>
        public bool IsValid()
        {
            return (string.IsNullOrEmpty(IsValid("AdotablaFelsoHatar")) &&
                string.IsNullOrEmpty(IsValid("AdotablaAlsoHatar")));
        }

        private string IsValid(string propertyName)
        {
            string sResult = null;

            switch (propertyName)
            {
                case "AdotablaAlsoHatar":
                case "AdotablaFelsoHatar":
                    // For example, a lower bound of 100 with an upper bound of 50 fails, while
                    // equal bounds pass.
                    if (AdotablaFelsoHatar < AdotablaAlsoHatar)
                    {
                        sResult = "Az alsó határ nem lehet nagyobb, mint a felső határ!";
                    }
                    break;
                default:
                    break;
            }
            return sResult;
        }

        /// <summary>
        /// Always null; errors are reported per property only.
        /// </summary>
        public string Error
        {
            get { return null; }
        }
        #endregion
    }
}
