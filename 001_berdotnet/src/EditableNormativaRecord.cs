/*
 * Wraps a Normativa entity, one employee's norm value valid from a start date, for grid editing.
 * Setters write into the record and raise change notifications. Validation runs only while
 * InEditMode is true: it asks the data provider whether a new record's start date is already taken
 * and requires a positive norm value. BeginEdit and CancelEdit keep a three-field snapshot for
 * undoing an edit.
 */
using System;
using System.ComponentModel;
using System.Windows;


namespace berdotnet
{
    public class EditableNormativaRecord : ModelBase , IEditableObject , IDataErrorInfo
    {
        Normativa m_Record, m_Cache;
        bool m_UjNormativa;
        bool m_InEditMode = false;
        private berdataprovider dbclient = null;
        /// <summary>
        /// A new record starts today with norm 0. Once InEditMode is on, it fails the Normativa
        /// check until a positive value is entered.
        /// </summary>
        public EditableNormativaRecord(berdataprovider DBClient, int DolgAlkId)
        {
            dbclient = DBClient;
            m_Record = new Normativa();
            m_Record.dolg_alk_id = DolgAlkId;
            m_Record.kezd_dat = DateTime.Today;
            m_Record.normativa = 0;
            m_InEditMode = false;
            m_UjNormativa = true;
        }
        /// <summary>
        /// An existing record is wrapped as given and marked not new, which switches off the
        /// duplicate start date query.
        /// </summary>
        public EditableNormativaRecord(berdataprovider DBClient, Normativa norm)
        {
            dbclient = DBClient;
            m_Record = norm;
            m_InEditMode = false;
            m_UjNormativa = false;
        }

        /// <summary>
        /// Nothing in this class sets it apart from this setter; while it is false the indexer
        /// reports no errors at all.
        /// </summary>
        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }
        
        public Normativa Record
        {
            get { return m_Record; }
        }

        public Normativa Cache
        {
            get { return m_Cache; }
        }

        // Új rekord felvétele?
        public bool UjNormativa
        {
            get { return m_UjNormativa; }
            set
            {
                if (m_UjNormativa == value) return;
                m_UjNormativa = value;
                FirePropertyChanged("UjNormativa");
            }
        }

      
        // Normativa érvényesség kezdete
        public DateTime Kezddat
        {
            get { return m_Record.kezd_dat; }
            set
            {
                if (m_Record.kezd_dat == value) return;
                m_Record.kezd_dat = value;
                FirePropertyChanged("Kezddat");
            }
        }

        // A rekord dolg_alk_id azonosítoja
        public int DolgAlkId
        {
            get { return m_Record.dolg_alk_id; }
            
        }

      
        // Normativa értéke
        public decimal? Normativa
        {
            get { return m_Record.normativa; }
            set
            {
                // Lifted equality treats two nulls as equal, so clearing an already empty value
                // raises no notification.
                if (m_Record.normativa == value) return;
                m_Record.normativa = value;
                FirePropertyChanged("Normativa");
            }
        }
        
     
        public override void BeginEdit()
        {
           
            m_Cache = new Normativa()
            {
                dolg_alk_id = m_Record.dolg_alk_id,
                kezd_dat = m_Record.kezd_dat,
                normativa = m_Record.normativa
            };
        }

        public override void CancelEdit()
        {
            // The snapshot is copied back into the edited entity field by field.
            m_Record.dolg_alk_id = m_Cache.dolg_alk_id;
            m_Record.kezd_dat = m_Cache.kezd_dat;
            m_Record.normativa = m_Cache.normativa;
            m_Cache = null;
            FirePropertyChanged("Kezddat");
            FirePropertyChanged("Normativa");
        }

        public override void EndEdit()
        {
            m_Cache = null;
        }

        public string this[string propertyName]
        {
            // IDataErrorInfo lookup: null means valid, and names other than Kezddat and Normativa
            // always give null.
            get { return IsValid(propertyName); }
            
        }

        // Helyes-e a rekord összes tagja?
        public bool IsValid()
        {
            // If the start date fails, the && skips the norm check. Both notifications are raised
            // anyway, so bound controls re-read the indexer and show each message.
            bool b = string.IsNullOrEmpty(IsValid("Kezddat")) && string.IsNullOrEmpty(IsValid("Normativa"));
            if (!b)
            {
                // Figyelmeztetés aggregálása
                FirePropertyChanged("Kezddat");
                FirePropertyChanged("Normativa");
            }
            return b;
        }

        // Tulajdonság érvényességének ellenőrzése
        private String IsValid(string propertyName)
        {
            String result = null;
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "Kezddat":
                        if (Kezddat == null)
                        {
                            result = "Az érvényesség kezdetét kötelező kitölteni!";
                        }
                        else if (UjNormativa)
                        {
                            // Sends the employee id and start date to the data provider; this
                            // query runs only for records still flagged as new.
                            if (dbclient.NormativaExists(m_Record.dolg_alk_id, Kezddat))
                            {
                                result = "Ilyen dátummal már adott meg normativát!";
                            }
                        }
                        break;
                    case "Normativa":
                        // An empty norm is rejected, as are zero and negative values.
                        if (this.Normativa == null || this.Normativa <= 0)
                        {
                            result = "Hibás normativa!";
                        }
                        break;
                }
            }
            return result;
        }

        public string Error
        {
            get { return null; }
        }
    }
}
