/*
 * Wraps a Naptar calendar-day entity for grid editing. It keeps a weekday number in step with the
 * date and resolves the day type and weekday to display names through the code tables in prgvar.
 * Weekends default to the rest-day type and other days to the working-day type, both in the date
 * constructor and in StandardTipus. BeginEdit and CancelEdit snapshot and restore the date and day
 * type around an edit.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableNaptarRecord : ModelBase , IEditableObject 
    {
        private Naptar m_Record, m_Cache;
        private bool m_UjNaptar;
        private berdataprovider dbclient = null;

      
        /// <summary>
        /// Holds the weekday as DayOfWeek's integer, 0 for Sunday through 6 for Saturday. It is
        /// recomputed by the date constructors and the Datum setter, and stays 0 after the
        /// parameterless constructor.
        /// </summary>
        private int hetnap = 0;

        public EditableNaptarRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new Naptar();
        }

        public EditableNaptarRecord(berdataprovider DBClient, DateTime datum)
        {
            dbclient = DBClient;
            m_Record = new Naptar();
            m_Record.datum = datum;
            // The Enum.ToObject round trip gives the DayOfWeek value as an int, e.g. a Saturday
            // gives 6, which the next line maps to the rest-day type.
            hetnap = Convert.ToInt32(Enum.ToObject(typeof(DayOfWeek), m_Record.datum.DayOfWeek));
            m_Record.naptipus = (hetnap == (int)DayOfWeek.Saturday || hetnap == (int)DayOfWeek.Sunday) ? (short)NaptipusClass.Pihenonap : (short)NaptipusClass.Munkanap;
        }

        /// <summary>
        /// Wraps an existing entity as it is, with no data provider. Only the weekday is derived;
        /// naptipus keeps its stored value.
        /// </summary>
        public EditableNaptarRecord(Naptar naptar) 
        {
            m_Record = naptar;
            hetnap = Convert.ToInt32(Enum.ToObject(typeof(DayOfWeek), m_Record.datum.DayOfWeek));
        }
        // Az aktuális dátumhoz tartozó standard rekord típus
        public short StandardTipus
        {
            get
            {
                // Recomputed from the date on every read, so it still shows the default type after
                // NapTipus has been changed by hand.
                switch (Convert.ToInt32(Enum.ToObject(typeof(DayOfWeek), m_Record.datum.DayOfWeek)))
                {
                    case (int)DayOfWeek.Saturday:
                    case (int)DayOfWeek.Sunday:
                        return (short)NaptipusClass.Pihenonap;
                    default:
                        return (short)NaptipusClass.Munkanap;
                }
            }
        }

        // Rekord
        public Naptar Record
        {
            get { return m_Record; }
        }

        // Új naptári nap?
        public bool UjNaptar
        {
            get { return m_UjNaptar; }
            set
            {
                if (m_UjNaptar == value) return;
                m_UjNaptar = value;
                FirePropertyChanged("UjNaptar");
            }
        }

        // Aktuális nap
        public DateTime Datum
        {
            get { return m_Record.datum; }
            set
            {
                if (m_Record.datum == value) return;
                m_Record.datum = value;
                // hetnap is refreshed before the notifications so listeners reading Hetnap get the
                // new weekday. NapSorsz and StandardTipus are raised because both derive from the
                // date.
                hetnap = Convert.ToInt32(Enum.ToObject(typeof(DayOfWeek), m_Record.datum.DayOfWeek));
                FirePropertyChanged("Datum");
                FirePropertyChanged("NapSorsz");
                FirePropertyChanged("StandardTipus");
            }
        }

       

        // Az aktuális naptári nap típusa
        public short NapTipus
        {
            get { return m_Record.naptipus; }
            set
            {
                if (m_Record.naptipus == value) return;
                m_Record.naptipus = value;
                FirePropertyChanged("NapTipus");
                // NapTipusNev is raised too, since it is looked up from naptipus on each read.
                FirePropertyChanged("NapTipusNev");
            }
        }

        // Hétfő - Vasárnap
        public int Hetnap 
        { 
            get 
            { 
                return hetnap; 
            } 
        }

        // Hétfő - Vasárnap
        public string HetNapNev
        {
            get
            {
                string s = "";
                // Searches the short weekday names linearly by code; the first match wins, and an
                // empty string is returned when no code equals hetnap.
                foreach (KodTablaClass item in prgvar.RovidNapnevek)
                {
                    if (item.Kod == hetnap)
                    {
                        s = item.Nev;
                        break;
                    }
                }
                return s;
            }
        }
        // Munkanap , Hétvége, Ünnepnap,Fizetett ünnepnap, Munkaszüneti nap, Fizetett szabadnap
        public string NapTipusNev
        {
            get
            {
                string s = "";
                // Does the same lookup over the day type names, matched against the stored
                // naptipus; NapTipusRovidNev below uses the short names.
                foreach (KodTablaClass item in prgvar.NapTipusok)
                {
                    if (item.Kod == m_Record.naptipus)
                    {
                        s = item.Nev;
                        break;
                    }
                }
                return s;
            }
        }
        // D, H, Ü,ÜF, MSZ, SZ
        public string NapTipusRovidNev
        {
            get
            {
                string s = "";
                foreach (KodTablaClass item in prgvar.NapTipusokRovid)
                {
                    if (item.Kod == m_Record.naptipus)
                    {
                        s = item.Nev;
                        break;
                    }
                }
                return s;
            }
        }

        public int NapSorsz
        {
            // Day of the month taken from the date, e.g. 17 for the 17th.
            get { return m_Record.datum.Day; }
        }
 
        public override void BeginEdit()
        {
            // Only date and day type are copied; any other columns of the entity are left as they
            // are by CancelEdit.
            m_Cache = new Naptar() {datum = m_Record.datum, naptipus = m_Record.naptipus };
        }

        public override void CancelEdit()
        {
            // Copies the snapshot's values back into the record; BeginEdit must come first.
            m_Record.datum = m_Cache.datum;
            m_Record.naptipus = m_Cache.naptipus;
            m_Cache = null;
            FirePropertyChanged("Datum");
            FirePropertyChanged("NapTipus");
            FirePropertyChanged("NapTipusNev");
        }

        public override void EndEdit()
        {
            m_Cache = null;
        }
    }
}
