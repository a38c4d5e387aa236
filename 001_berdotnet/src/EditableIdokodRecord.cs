/*
 * Wraps an Idokod row for editable data binding. Its code, name, ido_oep and ido_nav values, usage
 * and biztszun shorts and nem_letszam day count are exposed as notifying properties. BeginEdit
 * keeps a field-by-field snapshot, CancelEdit writes it back onto the same record and notifies
 * every bound property, and EndEdit discards it. Validation runs with no edit-mode gate: the code
 * and the name are required, and for a record flagged as new the berdataprovider must also report
 * that the code does not already exist. Three properties are views of the single nem_letszam field
 * and are notified together.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableIdokodRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private Idokod m_Record;
        /// <summary>
        /// Snapshot set by BeginEdit; null means no edit is open.
        /// </summary>
        private Idokod m_Cache;

        /// <summary>
        /// Marks the record as new; only then does validation ask the provider whether the code is
        /// a duplicate.
        /// </summary>
        private bool m_UjIdokod = false;

        private berdataprovider dbclient = null;
        #region Constructors

        public EditableIdokodRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new Idokod();
        }

        public EditableIdokodRecord(berdataprovider DBClient, Idokod idokod)
        {
            dbclient = DBClient;
            m_Record = idokod;
        }

        #endregion

        #region Properties

        public Idokod Record => m_Record;

        public bool UjIdokod
        {
            get { return m_UjIdokod; }
            set
            {
                if (m_UjIdokod == value) return;

                m_UjIdokod = value;

                FirePropertyChanged("UjIdokod");
            }
        }

        public string IdoKod
        {
            get { return m_Record.ido_kod; }
            set
            {
                if (m_Record.ido_kod == value) return;

                m_Record.ido_kod = value;

                FirePropertyChanged("IdoKod");
            }
        }

        public string IdoMegnev
        {
            get { return m_Record.ido_megnev; }
            set
            {
                if (m_Record.ido_megnev == value) return;

                m_Record.ido_megnev = value;

                FirePropertyChanged("IdoMegnev");
            }
        }

        public string IdoOep
        {
            get { return m_Record.ido_oep; }
            set
            {
                if (m_Record.ido_oep == value) return;

                m_Record.ido_oep = value;

                FirePropertyChanged("IdoOep");
            }
        }

        public string IdoNav
        {
            get { return m_Record.ido_nav; }
            set
            {
                if (m_Record.ido_nav == value) return;

                m_Record.ido_nav = value;

                FirePropertyChanged("IdoNav");
            }
        }

        public Boolean NemKellLetszamba
        {
            // Any nonzero day count reads as true.
            get { return (m_Record.nem_letszam != 0); }
            set 
            {
                // Turning the flag off clears the day count to 0. Turning it on sets 1 only when
                // the count was 0, so an existing value such as 5 is kept.
                if (!value) m_Record.nem_letszam = 0;
                else
                {
                    if (m_Record.nem_letszam == 0) m_Record.nem_letszam = 1;
                }

                // All three views of nem_letszam are notified, even when the value did not change.
                FirePropertyChanged("NemKellLetszamba");
                FirePropertyChanged("LetszambolKiNaptol");
                FirePropertyChanged("NapSzoveg");
            }
        }

        public Int16 LetszambolKiNaptol
        {
            get { return m_Record.nem_letszam;  }
            set 
            {
                // There is no equality check here, so assigning the same value still raises all
                // three notifications.
                m_Record.nem_letszam = value;

                FirePropertyChanged("NemKellLetszamba");
                FirePropertyChanged("LetszambolKiNaptol");
                FirePropertyChanged("NapSzoveg");
            }
        }

        public string NapSzoveg
        {
            get 
            {
                // For example, 0 gives an empty string and 3 gives "3. naptól".
                if (m_Record.nem_letszam == 0) return string.Empty;
                else return (m_Record.nem_letszam.ToString() + ". naptól");
            }
        }
        public Int16? IdoHasznalt
        {
            get { return m_Record.ido_haszn; }
            set
            {
                if (m_Record.ido_haszn == value) return;

                m_Record.ido_haszn = value;

                FirePropertyChanged("IdoHasznalt");
            }
        }

        public Int16? BiztSzun
        {
            get { return m_Record.biztszun; }
            set
            {
                if (m_Record.biztszun == value) return;

                m_Record.biztszun = value;

                FirePropertyChanged("BiztSzun");
            }
        }
        #endregion

        #region IEditableObject Members

        public override void BeginEdit()
        {
            // A second BeginEdit while a snapshot exists keeps the first one, so a cancel returns
            // to the state before the first call.
            if (m_Cache != null) return;

            m_Cache = new Idokod() { ido_kod = m_Record.ido_kod, ido_megnev = m_Record.ido_megnev, ido_oep = m_Record.ido_oep, ido_haszn = m_Record.ido_haszn, biztszun = m_Record.biztszun, ido_nav = m_Record.ido_nav, nem_letszam = m_Record.nem_letszam };
        }

        public override void CancelEdit()
        {
            // The snapshot's values are copied back, so Record returns the same instance after a
            // cancel.
            if (m_Cache == null) return;

            // The code is only written back when the snapshot's code is non-null; a null code in
            // the snapshot leaves the current code in place.
            if (m_Cache.ido_kod != null) m_Record.ido_kod = m_Cache.ido_kod;
            m_Record.ido_megnev = m_Cache.ido_megnev;
            m_Record.ido_oep = m_Cache.ido_oep;
            m_Record.ido_haszn = m_Cache.ido_haszn;
            m_Record.biztszun = m_Cache.biztszun;
            m_Record.ido_nav = m_Cache.ido_nav;
            m_Record.nem_letszam = m_Cache.nem_letszam;
            m_Cache = null;

            FirePropertyChanged("IdoKod");
            FirePropertyChanged("IdoMegnev");
            FirePropertyChanged("IdoOep");
            FirePropertyChanged("IdoNav");
            FirePropertyChanged("IdoHasznalt");
            FirePropertyChanged("BiztSzun");
            FirePropertyChanged("NemKellLetszamba");
            FirePropertyChanged("LetszambolKiNaptol");
            FirePropertyChanged("NapSzoveg");
        }

        public override void EndEdit()
        {
            m_Cache = null;
        }
        #endregion

        #region IDataErrorInfo Members
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        public bool IsValid()
        {
            // Only the code and the name are checked; no other property carries a rule.
            return (string.IsNullOrEmpty(IsValid(nameof(IdoKod))) && string.IsNullOrEmpty(IsValid(nameof(IdoMegnev))));
        }

        private string IsValid(String propertyName)
        {
            string msg = null;

            switch (propertyName)
            {
                case nameof(IdoKod):
                    // A blank or whitespace-only code fails before any provider call is made.
                    if (string.IsNullOrWhiteSpace(IdoKod))
                    {
                        msg = $"A kiesőidő kód kitöltése kötelező!";
                    }
                    else if (UjIdokod)
                    {
                        // While the record is flagged as new, the provider is queried each time
                        // this property is validated.
                        if (dbclient.IdokodExists(IdoKod))
                        {
                            msg = $"Már létező kiesőidő kód!";
                        }
                    }
                    break;
                case nameof(IdoMegnev):
                    if (string.IsNullOrWhiteSpace(IdoMegnev))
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
