/*
 * Exposes a GyedIdo period for one employee code as change-notifying properties. The type code is
 * 0 or 1, resolved to a display name from a fixed static table. BeginEdit snapshots the record,
 * and CancelEdit restores the type and both dates. The InEditMode flag must be set by the caller,
 * because BeginEdit does not set it. While the flag is set, validation checks that the end is not
 * before the start and asks the data provider whether the start or end falls inside another period
 * of the same employee.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableGyedIdoRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private GyedIdo m_Record = null;
        private GyedIdo m_Cache = null;

        /// <summary>
        /// One static table shared by all instances. It backs both GyedIdoTipusok and the name
        /// lookup in GyedIdoTipusNev.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_GyedIdoTipus = new ObservableCollection<KodTablaClass>() {
            new KodTablaClass() { Kod = 0, Nev = "Gyermekgondozási díj folyósítása melletti munkavégzés" },
            new KodTablaClass() { Kod = 1, Nev = "Gyermekgondozási segély folyósítása melletti munkavégzés" }
        };

        private bool m_UjGyedIdo = false;
        private bool m_InEditMode = false;

        private berdataprovider dbclient = null;

        /// <summary>
        /// A new period starts today with type 0 and is marked as new. gyed_azon keeps its default,
        /// and the end date is left unset.
        /// </summary>
        public EditableGyedIdoRecord(berdataprovider DBClient, int DolgKod)
        {
            dbclient = DBClient;
            m_Record = new GyedIdo();
            m_Record.dolg_kod = DolgKod;
            m_Record.gyed_tol = DateTime.Today;
            m_Record.gyed_tipus = 0;

            m_InEditMode = false;

            m_UjGyedIdo = true;
        }

        /// <summary>
        /// Wraps the existing instance without copying it and marks it as not new.
        /// </summary>
        public EditableGyedIdoRecord(berdataprovider DBClient, GyedIdo gyedido)
        {
            dbclient = DBClient;

            m_Record = gyedido;

            m_InEditMode = false;
            m_UjGyedIdo = false;
        }

        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }

            // Also raises the three editable fields, so bindings re-read them and, because IsValid
            // depends on this flag, their error text as well.
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
                FirePropertyChanged("GyedIdoTipus");
                FirePropertyChanged("GyedIdoTol");
                FirePropertyChanged("GyedIdoIg");
            }
        }

        public GyedIdo Record {  get { return m_Record; } }

        public static ObservableCollection<KodTablaClass> GyedIdoTipusok { get { return m_GyedIdoTipus; } }

        public bool UjGyedIdo
        {
            get { return m_UjGyedIdo; }
            set
            {
                if (m_UjGyedIdo == value) return;

                m_UjGyedIdo = value;
                FirePropertyChanged("UjGyedIdo");
            }
        }

        public DateTime GyedIdoTol
        {
            get
            {
                return m_Record.gyed_tol;
            }

            set
            {
                if (m_Record.gyed_tol == value) return;

                m_Record.gyed_tol = value;
                FirePropertyChanged("GyedIdoTol");
            }
        }

        public DateTime? GyedIdoIg
        {
            get
            {
                return m_Record.gyed_ig;
            }
            set
            {
                if (m_Record.gyed_ig == value) return;

                m_Record.gyed_ig = value;
                FirePropertyChanged("GyedIdoIg");
            }
        }

        /// <summary>
        /// Raises GyedIdoTipusNev as well, because that name is derived from this code.
        /// </summary>
        public Int16 GyedIdoTipus
        {
            get
            {
                return m_Record.gyed_tipus;
            }

            set
            {
                if (m_Record.gyed_tipus == value) return;

                m_Record.gyed_tipus = value;
                FirePropertyChanged("GyedIdoTipus");
                FirePropertyChanged("GyedIdoTipusNev");
            }
        }

        /// <summary>
        /// Scans the static table for the current code. For example, code 1 gives the second
        /// entry's name, and a code not in the table gives an empty string.
        /// </summary>
        public string GyedIdoTipusNev
        {
            get
            {
                string tipusnev = "";
                foreach (KodTablaClass kod in m_GyedIdoTipus)
                {
                    if (kod.Kod == m_Record.gyed_tipus)
                    {
                        tipusnev = kod.Nev;
                        break;
                    }
                }

                return tipusnev;
            }
        }

        public override void BeginEdit()
        {
            // Copies five fields, including dolg_kod and gyed_azon, although CancelEdit restores
            // only the type and the two dates.
            m_Cache = new GyedIdo()
            {
                dolg_kod = m_Record.dolg_kod,
                gyed_azon = m_Record.gyed_azon,
                gyed_tipus = m_Record.gyed_tipus,

                gyed_tol = m_Record.gyed_tol,
                gyed_ig = m_Record.gyed_ig,
            };
        }

        public override void CancelEdit()
        {
            m_Record.gyed_tipus = m_Cache.gyed_tipus;
            m_Record.gyed_tol = m_Cache.gyed_tol;
            m_Record.gyed_ig = m_Cache.gyed_ig;
            m_Cache = null;
            // Sets the field directly rather than through the property, so no InEditMode change is
            // raised here.
            m_InEditMode = false;

            FirePropertyChanged("GyedIdoTol");
            FirePropertyChanged("GyedIdoIg");
            FirePropertyChanged("GyedIdoTipus");
            FirePropertyChanged("GyedIdoTipusNev");
        }

        public override void EndEdit()
        {
            m_Cache = null;
            // Like CancelEdit, this clears the flag without raising InEditMode.
            m_InEditMode = false;
        }

        public string this[string propertyName] { get { return IsValid(propertyName); } }

        /// <summary>
        /// Outside edit mode this is always true, because the private check returns null there.
        /// </summary>
        public bool IsValid() { return string.IsNullOrEmpty(IsValid("GyedIdoTol")) && string.IsNullOrEmpty(IsValid("GyedIdoIg")); }

        private string IsValid(string propertyName)
        {
            string validationText = null;
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "GyedIdoTol":
                        // The order check runs only when an end date exists.
                        if(GyedIdoIg.HasValue)
                        {
                            if(GyedIdoIg < GyedIdoTol)
                            {
                                validationText = "A  Gyes/Gyed melletti munkavégzés kezdete nem lehet későbbi, mint a  Gyes/Gyed melletti munkavégzés vége!";
                            }
                        }
                        // The overlap lookup runs even when the order check has already failed. If
                        // both fail, this later assignment's message is the one returned.
                        if (dbclient.GyedIdoinIntben(m_Record.dolg_kod, m_Record.gyed_azon, GyedIdoTol))
                        {
                            validationText = "A  Gyes/Gyed melletti munkavégzés beleesik egy másik  Gyes/Gyed melletti munkavégzés időszakba!";
                        }
                        break;
                    case "GyedIdoIg":
                        // An open-ended period with no end date passes both end checks. An end one
                        // day before the start returns the order message without calling dbclient.
                        if (GyedIdoIg.HasValue && GyedIdoIg < GyedIdoTol)
                        {
                            validationText = "A  Gyes/Gyed melletti munkavégzés vége nem lehet korábbi, mint a  Gyes/Gyed melletti munkavégzés kezdete!";
                        }
                        else
                        {
                            if (GyedIdoIg.HasValue && dbclient.GyedIdoinIntben(m_Record.dolg_kod, m_Record.gyed_azon, GyedIdoIg.Value))
                            {
                                validationText = "A Gyes/Gyed melletti munkavégzés vége beleesik egy másik  Gyes/Gyed melletti munkavégzés időszakba!";
                            }
                        }
                        break;
                }
            }

            return validationText;
        }

        public string Error
        {
            get
            {
                // Always null, so no object-level error is reported.
                return null;
            }
        }
    }
}
