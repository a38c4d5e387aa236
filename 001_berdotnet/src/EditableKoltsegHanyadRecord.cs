/*
 * Wraps a KoltsegHanyad record for editing with snapshot and restore, change notifications and
 * per-property validation. One constructor builds a new record for a given dolg_alk_id with a zero
 * percentage and today's date and marks it new, while the other wraps an existing record.
 * Validation answers only while InEditMode is true, so the caller switches it on before checks
 * yield messages. ErvKezd is looked up in the provider for duplicates only on new records, and
 * KoltsegSzaz must lie between 0 and 100.
 */
using System;

namespace berdotnet
{
    public class EditableKoltsegHanyadRecord : ModelBase, System.ComponentModel.IEditableObject,
     System.ComponentModel.IDataErrorInfo
    {
        private KoltsegHanyad m_Record;
        private KoltsegHanyad m_Cache;
        private bool m_UjKoltsegHanyad;
        /// <summary>
        /// Gates every validation message, and both constructors leave it false.
        /// </summary>
        private bool m_InEditMode = false;

        private berdataprovider dbclient = null;

        public EditableKoltsegHanyadRecord(berdataprovider DBClient, Int32 DolgAlkId)
        {
            dbclient = DBClient;
            m_Record = new KoltsegHanyad();
            m_Record.dolg_alk_id = DolgAlkId;
            m_Record.koltseg_szaz = decimal.Zero;
            m_Record.erv_kezd = DateTime.Today;
            m_InEditMode = false;
            // Marks the record as new, which turns on the duplicate-date lookup for ErvKezd.
            m_UjKoltsegHanyad = true;
        }

        public EditableKoltsegHanyadRecord(berdataprovider DBClient, KoltsegHanyad kolts)
        {
            dbclient = DBClient;
            m_Record = kolts;
            m_InEditMode = false;
            // Existing records never reach the duplicate-date lookup.
            m_UjKoltsegHanyad = false;
        }

        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            set
            {
                // There is no equality guard here, so every assignment raises the notification.
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public KoltsegHanyad Record
        {
            get
            {
                return m_Record;
            }
        }

        /// <summary>
        /// Exposes the BeginEdit snapshot, which is null before BeginEdit and after EndEdit or
        /// CancelEdit.
        /// </summary>
        public KoltsegHanyad Cache
        {
            get
            {
                return m_Cache;
            }
        }

        public bool UjKoltsegHanyad
        {
            get
            {
                return m_UjKoltsegHanyad;
            }
            set
            {
                if (m_UjKoltsegHanyad == value)
                    return;
                m_UjKoltsegHanyad = value;
                FirePropertyChanged("UjKoltsegHanyad");
            }
        }


        public decimal KoltsegSzaz
        {
            get
            {
                // A null koltseg_szaz reads as 0, which passes the range check.
                return !m_Record.koltseg_szaz.HasValue ? 0 : m_Record.koltseg_szaz.Value;
            }
            set
            {
                // The comparison lifts to decimal?, so a stored null and a new value of 0 are
                // unequal, and the setter stores 0 and notifies.
                if (m_Record.koltseg_szaz == value)
                    return;
                m_Record.koltseg_szaz = value;
                FirePropertyChanged("KoltsegSzaz");
            }
        }

        public DateTime ErvKezd
        {
            get
            {
                return m_Record.erv_kezd;
            }
            set
            {
                if (m_Record.erv_kezd == value)
                    return;
                m_Record.erv_kezd = value;
                FirePropertyChanged("ErvKezd");
            }
        }

        public Int32 DolgAlkId
        {
            get
            {
                return m_Record.dolg_alk_id;
            }
        }

        public override void BeginEdit()
        {
            // The snapshot also keeps dolg_alk_id, which CancelEdit copies back as well.
            m_Cache = new KoltsegHanyad()
            {
                dolg_alk_id = m_Record.dolg_alk_id,
                erv_kezd = m_Record.erv_kezd,                
                koltseg_szaz = m_Record.koltseg_szaz
            };
        }

        public override void CancelEdit()
        {
            // The cached values are copied back, so Record returns the same instance after a
            // cancel.
            m_Record.dolg_alk_id = m_Cache.dolg_alk_id;
            m_Record.erv_kezd = m_Cache.erv_kezd;
            m_Record.koltseg_szaz = m_Cache.koltseg_szaz;
            m_Cache = null;
            FirePropertyChanged("ErvKezd");
            FirePropertyChanged("KoltsegSzaz");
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
            // The && short-circuits, so when ErvKezd yields a message, KoltsegSzaz is not
            // evaluated here.
            bool valid = string.IsNullOrEmpty(IsValid("ErvKezd")) && string.IsNullOrEmpty(IsValid("KoltsegSzaz"));
            if (!valid)
            {
                // Raising notifications for both makes bound controls re-read the indexer and show
                // any message.
                FirePropertyChanged("ErvKezd");
                FirePropertyChanged("KoltsegSzaz");
            }

            return valid;
        }

        private string IsValid(string propertyName)
        {
            string result = null;
            // Outside edit mode every property name yields null, so IsValid() returns true.
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "ErvKezd":
                        if (this.ErvKezd == null)
                        {
                            result = "Az érvényesség kezdetét kötelező kitölteni!";
                            break;
                        }
                        if (ErvKezd != null && UjKoltsegHanyad)
                        {
                            // Passes the record's dolg_alk_id and the chosen start date, and a
                            // true answer gives the duplicate message.
                            if (dbclient.KoltsegHanyadExists(m_Record.dolg_alk_id, ErvKezd))
                            {
                                result = "Ilyen dátummal már adott meg költség hányadot!";
                            }
                        }
                        break;
                    case "KoltsegSzaz":
                        // Both bounds are allowed: 0 and 100 pass, while -1 or 100.5 fail.
                        if (KoltsegSzaz < 0 || KoltsegSzaz > 100)
                        {
                            result = "A költséghányadnak 0 és 100 közé kell esnie!";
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
                return null;
            }
        }
    }
}
