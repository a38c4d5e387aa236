/*
 * Wraps a Nyelv language entity for grid editing, with setters writing into the record and raising
 * change notifications. It has no InEditMode gate, so the name is validated on every indexer read.
 * Each such read of a non-blank name runs a data provider query for a duplicate. BeginEdit and
 * CancelEdit snapshot and restore the id, name and used flag.
 */
using System;
using System.ComponentModel;


namespace berdotnet
{
    public class EditableNyelvRecord : ModelBase, IEditableObject , IDataErrorInfo
    {
        private Nyelv m_Record, m_Cache;
        /// <summary>
        /// Passed to the duplicate-name query. Neither constructor sets it, so it is false until
        /// assigned.
        /// </summary>
        private bool m_UjNyelv;
        private berdataprovider dbclient = null;

        public EditableNyelvRecord(berdataprovider DBClient) 
        {
            dbclient = DBClient;
            m_Record = new Nyelv();
        }

        public EditableNyelvRecord(berdataprovider DBClient, Nyelv nyelv) 
        {
            dbclient = DBClient;
            m_Record = nyelv;
        }

      
        // Rekord
        public Nyelv Record
        {
            get { return m_Record; }
        }

        // Új nyelv ?
        public bool UjNyelv
        {
            get { return m_UjNyelv; }
            set
            {
                if (m_UjNyelv == value) return;
                m_UjNyelv = value;
                FirePropertyChanged("UjNyelv");
            }
        }
       

        // Nyelv azonosító
        public int NyelvAzon
        {
            get { return m_Record.nyelv_azon; }
            set
            {
                if (m_Record.nyelv_azon == value) return;
                m_Record.nyelv_azon = value;
                FirePropertyChanged("NyelvAzon");
            }
        }

        // Név
        public string NyelvMegnev
        {
            get { return m_Record.nyelv_megnev; }
            set
            {
                if (m_Record.nyelv_megnev == value) return;
                m_Record.nyelv_megnev = value;
                FirePropertyChanged("NyelvMegnev");
            }
        }

        // Használt nyelv / 1 Használt nyelv - NULL nem
        public short? NyelvHasznalt
        {
            get { return m_Record.nyelv_haszn; }
            set
            {
                // Both values are widened to int? for the comparison. Two nulls or two equal
                // values return without raising a notification.
                Nullable<Int32> i1 = m_Record.nyelv_haszn;
                Nullable<Int32> i2 = value;
                if ((i1 == null && i2 == null) || (i1 == i2)) return;
                m_Record.nyelv_haszn = value;
                FirePropertyChanged("NyelvHasznalt");
            }
        }
        

        public override void BeginEdit()
        {
            m_Cache = new Nyelv() { 
                nyelv_azon = m_Record.nyelv_azon,
                nyelv_megnev = m_Record.nyelv_megnev,
                nyelv_haszn = m_Record.nyelv_haszn
            };
        }

        public override void CancelEdit()
        {
            m_Record.nyelv_azon = m_Cache.nyelv_azon;
            m_Record.nyelv_megnev = m_Cache.nyelv_megnev;
            m_Record.nyelv_haszn = m_Cache.nyelv_haszn;
            m_Cache = null;
            FirePropertyChanged("NyelvMegnev");
            FirePropertyChanged("NyelvHasznalt");
        }

        public override void EndEdit()
        {
            m_Cache = null;
        }

        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        // Helyes-e a rekord összes tagja?
        public bool IsValid()
        {
            // Only the name is validated; the id and the used flag have no checks.
            return string.IsNullOrEmpty(IsValid("NyelvMegnev"));
        }

        // Tulajdonság érvényességének ellenőrzése
        private String IsValid(string propertyName)
        {
            String result = null;
            switch (propertyName)
            {
                case "NyelvMegnev":
                    if (String.IsNullOrWhiteSpace(NyelvMegnev))
                    {
                        result = "A megnevezés kitöltése kötelező!";
                    }
                    else if (dbclient.NyelvExists(NyelvMegnev, UjNyelv, Record.nyelv_azon))
                    {
                        result = "Már létező nyelv!";
                    }
                    break;
            }
            return result;
        }

        public string Error
        {
            // No record-level error; all messages come through the indexer.
            get { return null; }
        }

       
    }
}
