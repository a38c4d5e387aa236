/*
 * Wraps one BeosztasPotlek supplement entry for editing in a bound view. The entry is tied to a
 * schedule key and a date, and it holds a claim code and supplement hours. The name that matches
 * the code is kept in a separate field. The data provider keeps code and name in step, with
 * lookups that use the year of the entry's date. BeginEdit snapshots the record and the name for
 * CancelEdit. Validation runs only in edit mode: it checks that the code exists as a supplement
 * type for that year and that the hours are not zero.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableBeosztasPotlekRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        BeosztasPotlek m_Record;
        BeosztasPotlek m_Cache;
        berdataprovider dbclient = null;

        bool m_InEditMode = false;
        /// <summary>
        /// The name for the current code, held outside the record. The JogcimKod and JogcimMegnev
        /// setters keep the two in step.
        /// </summary>
        string m_JogcimMegnev = string.Empty;
        /// <summary>
        /// Name snapshot taken by BeginEdit and restored by CancelEdit.
        /// </summary>
        string m_JogcimMegnevCache = string.Empty;
        bool m_UjBeosztasPotlek = false;

        public EditableBeosztasPotlekRecord(berdataprovider DBClient, int BeosztasAzon, DateTime Datum)
        {
            dbclient = DBClient;
            m_Record = new BeosztasPotlek();
            m_Record.beosztas_azon = BeosztasAzon;
            m_Record.datum = Datum;
            // With an empty code, JogcimNevBeker becomes true as soon as edit mode is switched on.
            m_Record.jogcimkod = string.Empty;
            m_UjBeosztasPotlek = true;
            m_JogcimMegnev = string.Empty;
        }

        public EditableBeosztasPotlekRecord(berdataprovider DBClient, BeosztasPotlek prec)
        {
            dbclient = DBClient;
            m_Record = prec;
            // The name is looked up for the year of the entry's date.
            m_JogcimMegnev = dbclient.JogcimNev(m_Record.datum.Year, m_Record.jogcimkod);
            m_UjBeosztasPotlek = false;
        }

        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            set
            {
                if (m_InEditMode == value)
                    return;

                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
                // JogcimNevBeker depends on edit mode, so it is announced as well.
                FirePropertyChanged("JogcimNevBeker");
            }
        }

        public BeosztasPotlek Record { get { return m_Record; } }

        public bool UjBeosztasPotlek
        {
            get
            {
                return m_UjBeosztasPotlek;
            }
            set
            {
                if (m_UjBeosztasPotlek == value)
                    return;

                m_UjBeosztasPotlek = value;
                FirePropertyChanged("UjBeosztasPotlek");
            }
        }

        public string JogcimKod
        {
            get
            {
                return m_Record.jogcimkod;
            }
            set
            {
                if (m_Record.jogcimkod == value)
                    return;

                m_Record.jogcimkod = value;
                // Setting the code looks up its name for the entry's year, so code and name change
                // together.
                m_JogcimMegnev = dbclient.JogcimNev(m_Record.datum.Year, m_Record.jogcimkod);
                FirePropertyChanged("JogcimKod");
                FirePropertyChanged("JogcimMegnev");
                FirePropertyChanged("JogcimNevBeker");
            }
        }

        public string JogcimMegnev
        {
            get
            {
                return m_JogcimMegnev;
            }
            set
            {
                if (m_JogcimMegnev == value)
                    return;

                m_JogcimMegnev = value;
                // A blank name leaves the code unchanged. Otherwise the code is looked up by name
                // for the entry's year. This setter does not announce JogcimNevBeker.
                if (!string.IsNullOrWhiteSpace(m_JogcimMegnev)) m_Record.jogcimkod = dbclient.JogcimKod(m_Record.datum.Year, m_JogcimMegnev);
                FirePropertyChanged("JogcimKod");
                FirePropertyChanged("JogcimMegnev");
            }
        }

        public bool JogcimNevBeker
        {
            get
            {
                // True only while editing with a blank code, for example a new entry after
                // InEditMode is switched on.
                return string.IsNullOrWhiteSpace(m_Record.jogcimkod) && m_InEditMode;
            }
        }

        public decimal Potlekora
        {
            get
            {
                return m_Record.potlek_ora;
            }
            set
            {
                if (m_Record.potlek_ora == value)
                    return;

                m_Record.potlek_ora = value;
                FirePropertyChanged("Potlekora");
            }
        }

        public override void BeginEdit()
        {
            // The name is snapshotted separately because it is not a record field.
            m_JogcimMegnevCache = m_JogcimMegnev;
            m_Cache = new BeosztasPotlek
            {
                beosztas_azon = m_Record.beosztas_azon,
                datum = m_Record.datum,
                jogcimkod = m_Record.jogcimkod,
                potlek_ora = m_Record.potlek_ora
            };
        }

        public override void CancelEdit()
        {
            // Without a snapshot there is nothing to restore, so the call does nothing.
            if (m_Cache == null) return;
            m_Record.beosztas_azon = m_Cache.beosztas_azon;
            m_Record.datum = m_Cache.datum;
            m_Record.jogcimkod = m_Cache.jogcimkod;
            m_Record.potlek_ora = m_Cache.potlek_ora;
            m_Cache = null;
            // The name is restored together with the code so the two stay matched.
            m_JogcimMegnev = m_JogcimMegnevCache;
            FirePropertyChanged("JogcimNevBeker");
            FirePropertyChanged("JogcimKod");
            FirePropertyChanged("JogcimMegnev");
            FirePropertyChanged("Potlekora");
        }

        public override void EndEdit()
        {
            m_Cache = null;
        }

        #region IDataErrorInfo Members

        public string this[string propertyName]
        {
            get { return this.IsValid(propertyName); }
        }

        public bool IsValid()
        {
            bool retval = true;
            // Each failing property is announced again so that bound controls re-query the indexer
            // and show its message. Both checks run even when the first one fails.
            if (!String.IsNullOrEmpty(IsValid("JogcimKod")))
            {
                retval = false;
                FirePropertyChanged("JogcimKod");
            }

            if (!String.IsNullOrEmpty(IsValid("Potlekora")))
            {
                retval = false;
                FirePropertyChanged("Potlekora");
            }

            return retval;
        }

        private string IsValid(string propertyName)
        {
            string status = null;
            // Outside edit mode every property reports no message, so IsValid returns true.
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "JogcimKod":
                        if (string.IsNullOrWhiteSpace(JogcimKod))
                        {
                            status = "A jogcím kód kitöltése kötelező!";
                        }
                        else
                        {
                            // The code must exist for the entry's year and must be of the
                            // supplement kind.
                            if (!dbclient.JogcimKodExists(m_Record.datum.Year, JogcimKod, (short)JogcimTamogatasTipus.Potlek))
                            {
                                status = "Nem létező jogcím vagy nem pótlék jogcím!";
                            }
                        }
                        break;
                    case "Potlekora":
                        // Only exactly zero is rejected.
                        if (Potlekora == 0)
                        {
                            status = "Az órászám megadása kötelező!";
                        }
                        break;
                }
            }

            return status;
        }

        #endregion

        #region IDataErrorInfo Members

        /// <summary>
        /// The record-level Error is always null.
        /// </summary>
        public string Error { get { return null; } }

        #endregion
    }
}
