/*
 * Wraps one day of a schedule calendar: a BeosztasNaptar record holding the date, schedule key,
 * day type and hours, plus that day's BeosztasPotlek supplement list. A constructor either builds
 * a new day, choosing its day type from the weekday and setting the hours, or wraps a stored day
 * and loads its supplements through the data provider. Setting NapTipus resets the hours and, for
 * most types, empties the supplements. Several display properties look names up in the prgvar code
 * tables. BeginEdit snapshots four record fields for CancelEdit, but the supplement list is not
 * part of that snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableBeosztasNaptarRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        BeosztasNaptar m_Record;
        BeosztasNaptar m_Cache;
        /// <summary>
        /// Set only through its property. No logic here reads it.
        /// </summary>
        bool m_UjBeosztasNaptar;
        /// <summary>
        /// The supplements for this day. VanPotlek, Potlekora and PotlekSzoveg are all derived from
        /// this list.
        /// </summary>
        List<BeosztasPotlek> m_Potlekok;
        /// <summary>
        /// A column position stored for the caller. Nothing here reads it, and setting it raises no
        /// notification.
        /// </summary>
        int m_Oszlop;
        /// <summary>
        /// Default hours passed in by the caller. NapTipus falls back to this value, reading null
        /// as zero, when a day type that keeps hours is chosen.
        /// </summary>
        decimal? m_BeosztasOra;

        berdataprovider dbclient = null;
        /// <summary>
        /// Cached DayOfWeek number of the record's date, from 0 for Sunday to 6 for Saturday. The
        /// first constructor leaves it at 0, and Datum recomputes it.
        /// </summary>
        int hetnap = 0;
        /// <summary>
        /// While this is true, FejlecFajta reports the selected kind instead of the day type.
        /// </summary>
        bool m_Selected = false;

        public EditableBeosztasNaptarRecord(berdataprovider DBClient, decimal? beosztora)
        {
            dbclient = DBClient;
            m_Record = new BeosztasNaptar();
            m_Potlekok = new List<BeosztasPotlek>();
            // This constructor sets no date or schedule key, and the hours start at zero.
            m_Record.ora = 0;
            m_BeosztasOra = beosztora;
        }

        public EditableBeosztasNaptarRecord(berdataprovider DBClient, int beosztazon, DateTime datum, decimal? beosztora)
        {
            dbclient = DBClient;
            m_Record = new BeosztasNaptar();
            m_Record.datum = datum;
            m_Record.beosztas_azon = beosztazon;
            // Enum.ToObject followed by Convert.ToInt32 gives the plain DayOfWeek number, so
            // Saturday is 6 and Sunday is 0.
            hetnap = Convert.ToInt32(Enum.ToObject(typeof(DayOfWeek), datum.DayOfWeek));
            // Saturday and Sunday start as Munkaszuneti. Every other weekday starts as Munkanap.
            m_Record.naptipus = (hetnap == (int)DayOfWeek.Saturday) || (hetnap == (int)DayOfWeek.Sunday) ? (short)NapTipusok.Munkaszuneti : (short)NapTipusok.Munkanap;
            m_BeosztasOra = beosztora;
            // Only day type 0 gets the default hours; every other type starts at zero hours. A
            // null default stays null here, and the Ora getter then reads it as zero.
            m_Record.ora = m_Record.naptipus == (short)NapTipusok.Munkanap ? beosztora : 0;
            m_Potlekok = new List<BeosztasPotlek>();
        }

        public EditableBeosztasNaptarRecord(berdataprovider DBClient, BeosztasNaptar naptar, decimal? beosztora)
        {
            dbclient = DBClient;
            m_Record = naptar;
            // The weekday is derived from the stored date, while the day type and hours are kept
            // as stored.
            hetnap = Convert.ToInt32(Enum.ToObject(typeof(DayOfWeek), m_Record.datum.DayOfWeek));
            // Loads this day's supplements from the database at construction, keyed by schedule
            // and date.
            m_Potlekok = dbclient.GetBeosztasPotlekForBeoasztDatum(m_Record.beosztas_azon, m_Record.datum);
            m_BeosztasOra = beosztora;
        }

        public BeosztasNaptar Record { get { return m_Record; } }

        public BeosztasNaptar Cache { get { return m_Cache; } }

        public int Oszlop
        {
            get
            {
                return m_Oszlop;
            }
            set
            {
                m_Oszlop = value;
            }
        }

        public bool Selected
        {
            get
            {
                return m_Selected;
            }
            set
            {
                if (m_Selected == value)
                    return;

                m_Selected = value;
                FirePropertyChanged("Selected");
                // FejlecFajta depends on the selection, so it is announced as well.
                FirePropertyChanged("FejlecFajta");
            }
        }

        public short FejlecFajta
        {
            get
            {
                // Selection takes precedence. When nothing is selected, the raw naptipus value is
                // returned as the header kind.
                if (m_Selected)
                    return (short)FejlecFajtak.Kijelolt;
                else
                    return m_Record.naptipus;
            }
        }

        public bool UjBeosztasNaptar
        {
            get
            {
                return m_UjBeosztasNaptar;
            }
            set
            {
                if (m_UjBeosztasNaptar == value)
                    return;

                m_UjBeosztasNaptar = value;
                FirePropertyChanged("UjBeosztasNaptar");
            }
        }

        public DateTime Datum
        {
            get
            {
                return m_Record.datum;
            }
            set
            {
                if (m_Record.datum == value)
                    return;

                m_Record.datum = value;
                // The weekday cache is recomputed here so that Hetnap and HetNapNev follow the new
                // date.
                hetnap = Convert.ToInt32(Enum.ToObject(typeof(DayOfWeek), m_Record.datum.DayOfWeek));
                FirePropertyChanged("Datum");
                FirePropertyChanged("Honap");
                FirePropertyChanged("NapSorsz");
                FirePropertyChanged("NapTipusRovidNev");
                FirePropertyChanged("NapTipusNev");
                FirePropertyChanged("EvNap");
            }
        }

        public int EvNap
        {
            get
            {
                return m_Record.datum.DayOfYear;
            }
        }

        public int BeosztasAzon
        {
            get
            {
                return m_Record.beosztas_azon;
            }
            set
            {
                if (m_Record.beosztas_azon == value)
                    return;

                m_Record.beosztas_azon = value;
                FirePropertyChanged("BeosztaAzon");
            }
        }

        public short NapTipus
        {
            get
            {
                return m_Record.naptipus;
            }
            set
            {
                if (m_Record.naptipus == value)
                    return;

                m_Record.naptipus = value;
                // Only Munkanap, NormaFelettiTulora and NormaFelettiPihenoidore keep hours. Any
                // other type sets the hours to 0 and empties the supplement list in place.
                if ((m_Record.naptipus != (int)NapTipusok.Munkanap) && (m_Record.naptipus != (int)NapTipusok.NormaFelettiTulora) && (m_Record.naptipus != (int)NapTipusok.NormaFelettiPihenoidore)) {
                    Ora = 0;
                    // Clearing the list in place raises no Potlekok or VanPotlek notification of
                    // its own.
                    Potlekok.Clear();
                } else {
                    // For the three types that keep hours, the hours are reset to the default,
                    // replacing any entered value. A null default gives 0.
                    Ora = m_BeosztasOra == null ? 0 : (decimal)m_BeosztasOra;
                }

                FirePropertyChanged("NapTipus");
                FirePropertyChanged("NapTipusNev");
                FirePropertyChanged("OraBeker");
                FirePropertyChanged("NapTipusRovidNev");
                FirePropertyChanged("FejlecFajta");
            }
        }

        public int Hetnap
        {
            get { return hetnap; }
        }

        public string HetNapNev
        {
            get
            {
                string retval = "";
                // Searches the short day-name table by code. A weekday with no matching code
                // yields an empty string.
                foreach (KodTablaClass kt in prgvar.RovidNapnevek)
                {
                    if (kt.Kod == hetnap)
                    {
                        retval = kt.Nev;
                        break;
                    }
                }
                return retval;
            }
        }

        public string NapTipusNev
        {
            get
            {
                string retval = "";
                // The same lookup, by day type, in the schedule day-type table. An unknown type
                // yields an empty string.
                foreach (KodTablaClass kt in prgvar.IdoadatNapTipusokBeosztas)
                {
                    if (kt.Kod == m_Record.naptipus)
                    {
                        retval = kt.Nev;
                        break;
                    }
                }
                return retval;
            }
        }

        public string NapTipusRovidNev
        {
            get
            {
                string retval = "";
                foreach (KodTablaClass kt in prgvar.IdoadatNapTipusokRovidBeosztas)
                {
                    if (kt.Kod == m_Record.naptipus)
                    {
                        retval = kt.Nev;
                        break;
                    }
                }

                // An asterisk marks a day that has supplements, so a short name X with one
                // supplement shows as "X*".
                return retval + (VanPotlek ? "*" : "");
            }
        }

        public string OraSzovegRovid
        {
            get
            {
                // Null and zero hours both show as blank. Otherwise the format drops trailing
                // zeros, so 8.50 shows as "8.5" and 8 shows as "8", using the current culture's
                // separator.
                if ((m_Record.ora != null) && (m_Record.ora != 0)) return ((decimal)m_Record.ora).ToString("#0.##");
                else return "";
            }
        }

        public int Honap
        {
            get
            {
                return m_Record.datum.Month;
            }
        }

        public int NapSorsz
        {
            get
            {
                return m_Record.datum.Day;
            }
        }

        public decimal Ora
        {
            get
            {
                // A null in the record reads as 0.
                return m_Record.ora == null ? 0 : (decimal)m_Record.ora;
            }
            set
            {
                // The comparison is against the stored nullable value, so setting 0 on a record
                // holding null writes 0 and raises the notifications.
                if (m_Record.ora == value)
                    return;

                m_Record.ora = value;
                FirePropertyChanged("Ora");
                FirePropertyChanged("OraSzovegRovid");
            }
        }

        public bool OraBeker
        {
            get
            {
                // Hours input is enabled for the three types that keep hours and also for
                // SzabadnapPenzbeValthato.
                return (NapTipus == (int)NapTipusok.Munkanap) || (NapTipus == (int)NapTipusok.NormaFelettiTulora) || (NapTipus == (int)NapTipusok.NormaFelettiPihenoidore) || ((m_Record.naptipus == (int)NapTipusok.SzabadnapPenzbeValthato));
            }
        }

        public bool VanPotlek
        {
            get
            {
               return m_Potlekok.Count > 0;
            }
        }

        public List<BeosztasPotlek> Potlekok
        {
            get { return m_Potlekok; }
            set {
                // The list is replaced by reference, and every display derived from it is
                // announced again.
                m_Potlekok = value;
                FirePropertyChanged("Potlekok");
                FirePropertyChanged("VanPotlek");
                FirePropertyChanged("NapTipusRovidNev");
            }
        }

        public decimal Potlekora
        {
            get
            {
                // Sums potlek_ora across the supplements. An empty list gives 0, and entries of 2
                // and 1.5 give 3.5.
                if (m_Potlekok == null) return 0;
                else return m_Potlekok.Select(p => p.potlek_ora).Sum();
            }
        }

        public void PotlekoraSzamol()
        {
            // Announces the supplement-derived properties again. Changing the list's contents in
            // place does not notify by itself.
            FirePropertyChanged("Potlekora");
            FirePropertyChanged("PotlekSzoveg");
            FirePropertyChanged("VanPotlek");
            FirePropertyChanged("NapTipusRovidNev");
        }

        public string PotlekSzoveg
        {
            get
            {
                // Both a null list and an empty list give an empty string, so a day without
                // supplements shows nothing rather than "0".
                if (m_Potlekok == null) return "";
                else if (m_Potlekok.Count == 0) return "";
                else return m_Potlekok.Select(p => p.potlek_ora).Sum().ToString("#0.##");
            }
        }

        public override void BeginEdit()
        {
            // The supplement list is not copied into the snapshot.
            m_Cache = new BeosztasNaptar
            {
                datum = m_Record.datum,
                naptipus = m_Record.naptipus,
                beosztas_azon = m_Record.beosztas_azon,
                ora = m_Record.ora
            };
        }

        public override void CancelEdit()
        {
            // Fields are written directly rather than through the setters, so the NapTipus rule
            // that resets the hours does not run again.
            m_Record.datum = m_Cache.datum;
            m_Record.naptipus = m_Cache.naptipus;
            m_Record.beosztas_azon = m_Cache.beosztas_azon;
            m_Record.ora = m_Cache.ora;
            m_Cache = null;
            FirePropertyChanged("Datum");
            FirePropertyChanged("NapTipus");
            FirePropertyChanged("NapTipusNev");
            FirePropertyChanged("NapTipusNevRovidNev");
            FirePropertyChanged("Ora");
            FirePropertyChanged("FejlecFajta");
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
            return (String.IsNullOrEmpty(IsValid("Ora")));
        }

        private string IsValid(string propertyName)
        {
            string status = null;
            switch (propertyName)
            {
                case "Ora":
                    break;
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
