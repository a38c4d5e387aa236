/*
 * Wraps a Koltsterit record, holding an amount with a start date, an optional end date, a note and
 * a currency name, for editing with snapshot and restore, change notifications and per-property
 * validation. A new record is built for a given dolg_alk_id starting today, with a zero amount and
 * an empty currency name. An existing record also sets DevizatRogzit when it carries a currency
 * name. Validation answers only while InEditMode is true: both dates are checked against each
 * other and against the provider's KoltsteritIntben lookup, and the amount must be positive.
 */
using System;

namespace berdotnet
{
    public class EditableKoltsegTeritesRecord : ModelBase, System.ComponentModel.IEditableObject,
     System.ComponentModel.IDataErrorInfo
    {
        private Koltsterit m_Record;
        private Koltsterit m_Cache;
        private bool m_UjKoltsegTerites;
        private bool m_InEditMode = false;

        private berdataprovider dbclient = null;

        public EditableKoltsegTeritesRecord(berdataprovider DBClient, Int32 DolgAlkId)
        {
            dbclient = DBClient;
            m_Record = new Koltsterit();
            m_Record.dolg_alk_id = DolgAlkId;
            m_Record.kezd_dat = DateTime.Today;
            // Zero is stored here but fails the amount check once edit mode is on, so a new record
            // needs a positive amount before IsValid() passes.
            m_Record.osszeg = 0;
            // With an empty currency name, DevrovNevMegjel shows HUF and DevizatRogzit stays
            // false.
            m_Record.devrovnev = string.Empty;
            m_InEditMode = false;
            m_UjKoltsegTerites = true;
        }

        public EditableKoltsegTeritesRecord(berdataprovider DBClient, Koltsterit kter)
        {
            dbclient = DBClient;
            m_Record = kter;
            m_InEditMode = false;
            m_UjKoltsegTerites = false;
            // Null and empty currency names both leave DevizatRogzit false.
            if (!string.IsNullOrEmpty(m_Record.devrovnev))
            {
                m_DevizatRogzit = true;
            }
        }

        /// <summary>
        /// Field initializers run before any constructor body, so this false does not overwrite the
        /// true set in the second constructor.
        /// </summary>
        private bool m_DevizatRogzit = false;


        public bool DevizatRogzit
        {
            get
            {
                return m_DevizatRogzit;
            }
            set
            {
                if (m_DevizatRogzit == value)
                    return;
                m_DevizatRogzit = value;
                FirePropertyChanged("DevizatRogzit");
            }
        }


        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            set
            {
                // Unlike most setters there is no equality guard, so assigning the same value
                // still notifies.
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public Koltsterit Record
        {
            get
            {
                return m_Record;
            }
        }

        /// <summary>
        /// Exposes the BeginEdit snapshot, which is null outside an edit.
        /// </summary>
        public Koltsterit Cache
        {
            get
            {
                return m_Cache;
            }
        }

        public bool UjKoltsegTerites
        {
            get
            {
                return m_UjKoltsegTerites;
            }
            set
            {
                if (m_UjKoltsegTerites == value)
                    return;
                m_UjKoltsegTerites = value;
                FirePropertyChanged("UjKoltsegTerites");
            }
        }


        public DateTime Kezddat
        {
            get
            {
                return m_Record.kezd_dat;
            }
            set
            {
                if (m_Record.kezd_dat == value)
                    return;
                m_Record.kezd_dat = value;
                FirePropertyChanged("Kezddat");
            }
        }

        public DateTime? Vegdat
        {
            get
            {
                return m_Record.veg_dat;
            }
            set
            {
                if (m_Record.veg_dat == value)
                    return;
                m_Record.veg_dat = value;
                FirePropertyChanged("Vegdat");
            }
        }

        public Int32 DolgAlkId
        {
            get
            {
                return m_Record.dolg_alk_id;
            }
        }

        public decimal? Osszeg
        {
            get
            {                
                return m_Record.osszeg;
            }
            set
            {
                // The comparison is done as decimal?, so a change from null to 0 counts as a
                // change and is notified.
                if (m_Record.osszeg == value)
                    return;
                m_Record.osszeg = value;
                FirePropertyChanged("Osszeg");
            }
        }

        public string KoltsteritMegjegyzes
        {
            get
            {
                return m_Record.kolts_megj;
            }
            set
            {
                if (m_Record.kolts_megj == value)
                    return;
                m_Record.kolts_megj = value;
                FirePropertyChanged("KoltsteritMegjegyzes");
            }
        }

        public string DevrovNev
        {
            get
            {
                return m_Record.devrovnev;
            }
            set
            {
                if (m_Record.devrovnev == value)
                    return;
                m_Record.devrovnev = value;
                FirePropertyChanged("DevrovNev");
                // DevrovNevMegjel is computed from devrovnev, so its notification keeps displays
                // in step.
                FirePropertyChanged("DevrovNevMegjel");
            }
        }

        public string DevrovNevMegjel
        {
            get
            {
                // A name such as EUR is shown as is, and a null or empty name shows HUF.
                if (!string.IsNullOrEmpty(m_Record.devrovnev))
                {
                    return m_Record.devrovnev;
                }
                return "HUF";
            }
        }

        public override void BeginEdit()
        {            
            // All seven fields are copied, including kolts_azon, which the interval lookup uses.
            m_Cache = new Koltsterit()
            {
                kolts_azon = m_Record.kolts_azon,
                dolg_alk_id = m_Record.dolg_alk_id,                
                kezd_dat = m_Record.kezd_dat,
                veg_dat = m_Record.veg_dat,
                kolts_megj = m_Record.kolts_megj,
                osszeg = m_Record.osszeg,
                devrovnev = m_Record.devrovnev
            };
        }

        public override void CancelEdit()
        {
            // The cached values are copied back, so Record keeps returning the same instance.
            m_Record.kolts_azon = m_Cache.kolts_azon;
            m_Record.dolg_alk_id = m_Cache.dolg_alk_id;
            m_Record.kezd_dat = m_Cache.kezd_dat;
            m_Record.veg_dat = m_Cache.veg_dat;
            m_Record.kolts_megj = m_Cache.kolts_megj;
            m_Record.osszeg = m_Cache.osszeg;
            m_Record.devrovnev = m_Cache.devrovnev;
            m_Cache = null;
            // Notifies every edited property plus the derived DevrovNevMegjel, so bound controls
            // show the restored values.
            FirePropertyChanged("KoltsteritMegjegyzes");
            FirePropertyChanged("Osszeg");
            FirePropertyChanged("Vegdat");
            FirePropertyChanged("Kezddat");
            FirePropertyChanged("DevrovNev");
            FirePropertyChanged("DevrovNevMegjel");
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
            // The && short-circuits: a failing Kezddat skips the Vegdat check and its provider
            // call, and a failing Vegdat skips Osszeg.
            bool valid = string.IsNullOrEmpty(IsValid("Kezddat")) && string.IsNullOrEmpty(IsValid("Vegdat")) && string.IsNullOrEmpty(IsValid("Osszeg"));
            if (!valid)
            {
                // Re-raising all three makes bound controls query the indexer again and display
                // the messages.
                FirePropertyChanged("Kezddat");
                FirePropertyChanged("Vegdat");
                FirePropertyChanged("Osszeg");
            }

            return valid;
        }

        private string IsValid(string propertyName)
        {
            string result = null;
            // Outside edit mode every name yields null, and IsValid() returns true.
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "Kezddat":
                        if (this.Kezddat == null)
                        {
                            result = "Az érvényesség kezdetét kötelező kitölteni!";
                            break;
                        }
                        // An end date before the start sets a message, but the lookup below still
                        // runs and replaces that message when it also returns true.
                        if (this.Vegdat != null && this.Vegdat < this.Kezddat)
                        {
                            result = "Az érvényesség kezdete nem lehet későbbi, mint az érvényesség vége!";
                        }
                        // Passes dolg_alk_id, the record's own kolts_azon and the start date, and
                        // a true answer yields the interval message.
                        if (dbclient.KoltsteritIntben(m_Record.dolg_alk_id, m_Record.kolts_azon, Kezddat))
                        {
                            result = "Az érvényesség kezdete beleesik egy korábbi intervallumba";
                        }
                        break;
                    case "Vegdat":
                        // A null end date yields no message.
                        if (this.Vegdat != null)
                        {
                            if (this.Kezddat != null && this.Vegdat < this.Kezddat)
                            {
                                result = "Az érvényesség vége nem lehet korábbi, mint az érvényesség kezdete!";
                            }
                            // Vegdat.Value is read only inside the non-null branch, and as with
                            // the start date, a true lookup replaces the ordering message.
                            if (dbclient.KoltsteritIntben(m_Record.dolg_alk_id, m_Record.kolts_azon, Vegdat.Value))
                            {
                                result = "Az érvényesség vége beleesik egy korábbi intervallumba";
                            }
                        }
                        break;
                    case "Osszeg":
                        // An empty amount fails, as do 0 and a negative amount.
                        if (this.Osszeg == null || this.Osszeg <= 0)
                        {
                            result = "Hibás havi költségtérítés összeg!";
                        }
                        break;
                }
            }
            // Return the error message.
            return result;
        }

        public string Error
        {
            get
            {
                // Object-level errors are not used, and messages come through the indexer.
                return null;
            }
        }
    }
}
