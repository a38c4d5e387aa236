/*
 * Holds two grid-editable row models, one for BER company import records and one for BER parameter
 * records, and both raise change notifications through FirePropertyChanged from ModelBase. The
 * import record keeps its values in its own fields, and its edit methods do nothing. The parameter
 * record wraps a Parameter and passes each property through to that object's fields. It takes a
 * snapshot of those fields in BeginEdit so that CancelEdit can restore them. Its validation checks
 * the formula syntax with the KifejezesKiertekelo it was given, but only while InEditMode is true,
 * and it looks up display names for codes from the berdataprovider on every read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using KifejezesKiertekeloLib;

namespace berdotnet
{
    /// <summary>
    /// BER import cég adatok tábla kezelés ViewModel
    /// Szerkeszthető objektum, adatgrid-en belül is tud szerkeszteni
    /// </summary>
    public class EditableBerImportRecord : ModelBase, IEditableObject
    {
        /// <summary>
        /// Has no initializer, so it starts as DateTime.MinValue until Datum is set.
        /// </summary>
        private DateTime m_datum;
        /// <summary>
        /// The string fields start as empty strings instead of null, so the setters' equality
        /// checks and the bound cells see "" before the first assignment.
        /// </summary>
        private string m_cegnev = String.Empty;
        private string m_cegdbnev = String.Empty;
        private string m_cegguid = String.Empty;
        private string m_filenev = String.Empty;
        private int m_kezdev = 0;
        private string m_cegreg = String.Empty;
        private int m_ceglck = 0;
        private int m_cegid = 0;
        private bool m_korabbanbetoltott = false;
        private bool m_eredetitorolt = false;
        private string m_nevUjberben = String.Empty;
        private bool m_toroltvissza = false;

        /// <summary>
        /// Sets the same values the field initializers already set and prepares no other state.
        /// </summary>
        public EditableBerImportRecord()
        {
            m_korabbanbetoltott = false;
            m_cegid = 0;
            m_eredetitorolt = false;
            m_toroltvissza = false;
        }

        public string CegNev
        {
            get
            {
                return m_cegnev;
            }
            set
            {
                // Setting the current value returns early and raises no notification; string
                // equality here compares content, not reference.
                if (m_cegnev == value) return;
                m_cegnev = value;
                FirePropertyChanged("CegNev");
            }
        }
        public int CegLck
        {
            get
            {
                return m_ceglck;
            }
            set
            {
                if (m_ceglck == value) return;
                m_ceglck = value;
                FirePropertyChanged("CegLck");
            }
        }
        public string CegReg
        {
            get
            {
                return m_cegreg;
            }
            set
            {
                if (m_cegreg == value) return;
                m_cegreg = value;
                FirePropertyChanged("CegReg");
            }
        }
        public string CegDbNev
        {
            get
            {
                return m_cegdbnev;
            }
            set
            {
                if (m_cegdbnev == value) return;
                m_cegdbnev = value;
                FirePropertyChanged("CegDbNev");
            }
        }

        public string CegGuid
        {
            get
            {
                return m_cegguid;
            }
            set
            {
                if (m_cegguid == value) return;
                m_cegguid = value;
                FirePropertyChanged("CegGuid");
            }
        }

        public string Filenev
        {
            get
            {
                return m_filenev;
            }
            set
            {
                if (m_filenev == value) return;
                m_filenev = value;
            }
        }

        public int KezdEv
        {
            get
            {
                return m_kezdev;
            }
            set
            {
                if (m_kezdev == value) return;
                // KezdEvString is derived from m_kezdev, so both names are announced. For example,
                // setting 2021 makes KezdEvString read "2021".
                m_kezdev = value;
                FirePropertyChanged("KezdEv");
                FirePropertyChanged("KezdEvString");
            }
        }

        public string KezdEvString
        {
            get
            {
                return m_kezdev.ToString();
            }
        }

        public DateTime Datum
        {
            get
            {
                return m_datum;
            }
            set
            {
                if (m_datum == value) return;
                m_datum = value;
                FirePropertyChanged("Datum");
            }
        }

        public string NevUjBerben
        {
            get
            {
                return m_nevUjberben;
            }
            set
            {
                if (m_nevUjberben == value) return;
                m_nevUjberben = value;
                FirePropertyChanged("NevUjBerben");
            }
        }

        public int CegId
        {
            get
            {
                return m_cegid;
            }
            set
            {
                if (m_cegid == value) return;
                m_cegid = value;
                FirePropertyChanged("CegId");
            }
        }

        public bool KorabbanBetoltott
        {
            get
            {
                return m_korabbanbetoltott;
            }
            set
            {
                if (m_korabbanbetoltott == value) return;
                m_korabbanbetoltott = value;
                FirePropertyChanged("KorabbanBetoltott");
            }
        }

        public bool EredetiTorolt
        {
            get
            {
                return m_eredetitorolt;
            }
            set
            {
                if (m_eredetitorolt == value) return;
                m_eredetitorolt = value;
                FirePropertyChanged("EredetiTorolt");
            }
        }

        public bool ToroltVissza
        {
            get
            {
                return m_toroltvissza;
            }
            set
            {
                if (m_toroltvissza == value) return;
                m_toroltvissza = value;
                FirePropertyChanged("ToroltVissza");
            }
        }
        /// <summary>
        /// All three IEditableObject methods are empty. Grid edits therefore write straight into
        /// the fields, and a cancelled edit leaves them changed.
        /// </summary>
        public override void BeginEdit()
        {
        }

        public override void CancelEdit()
        {
        }

        public override void EndEdit()
        {
        }
    }//class

    /// <summary>
    /// A szerkesztésre megjelenő BER paraméterek
    /// </summary>
    public class EditableBerParameterRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// m_Record is the live row that every pass-through property reads and writes, and m_Cache
        /// is the snapshot that BeginEdit fills and CancelEdit restores from.
        /// </summary>
        private Parameter m_Record;
        private Parameter m_Cache;
        private bool m_UjParameter;

        private bool m_InEditMode = false;
        /// <summary>
        /// Stays 0 unless the three-argument constructor with an identifier is used.
        /// </summary>
        private int m_EgyediparAzon = 0;

        // Logikai műveletek, metódusok
        private berdataprovider dbclient = null;
        /// <summary>
        /// Only the constructor that takes egyediazon creates this list, so with the other two
        /// constructors it is null until the property setter assigns one.
        /// </summary>
        List<string> m_HozzarendeltDolgozok = null;

        private KifejezesKiertekelo m_KifKiert = null;

        /// <summary>
        /// Creates a fresh Parameter for the current period from prgvar.Aktidoszak_id and sets the
        /// code to an empty string, not null. Every other field keeps the Parameter defaults.
        /// </summary>
        public EditableBerParameterRecord(berdataprovider DBClient, KifejezesKiertekelo kifkiert)
        {
            dbclient = DBClient;
            m_Record = new Parameter();
            m_Record.ev = prgvar.Aktidoszak_id;
            m_Record.jogcimkod = string.Empty;
            m_KifKiert = kifkiert;
        }

        /// <summary>
        /// Wraps the supplied Parameter as it is, so EgyediparAzon stays 0 and HozzarendeltDolgozok
        /// stays null.
        /// </summary>
        public EditableBerParameterRecord(berdataprovider DBClient, Parameter par, KifejezesKiertekelo kifkiert)
        {
            dbclient = DBClient;
            m_Record = par;
            m_KifKiert = kifkiert;
        }

        public EditableBerParameterRecord(berdataprovider DBClient, Parameter par, int egyediazon,KifejezesKiertekelo kifiert)
        {
            dbclient = DBClient;
            m_Record = par;
            m_EgyediparAzon = egyediazon;
            m_KifKiert = kifiert;
            m_HozzarendeltDolgozok = new List<string>();
        }

        #region public property
        /// <summary>
        /// Validation in IsValid runs only while this is true. BeginEdit does not set it, so the
        /// caller must set it; CancelEdit and EndEdit clear the backing field directly without a
        /// notification. The setter has no equality guard and notifies on every assignment.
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

        public Parameter Record
        {
            get
            {
                return m_Record;
            }
        }
        public KifejezesKiertekelo Kifkiert
        {
            get
            {
                return m_KifKiert;
            }
        }

        public bool UjParameter
        {
            get
            {
                return m_UjParameter;
            }
            set
            {
                if (m_UjParameter == value) return;
                m_UjParameter = value;
                FirePropertyChanged("UjParameter");
            }
        }

        public List<string> HozzarendeltDolgozok
        {
            get
            {
                return m_HozzarendeltDolgozok;
            }
            set
            {
                if (m_HozzarendeltDolgozok == value) return;
                m_HozzarendeltDolgozok = value;
                FirePropertyChanged("HozzarendeltDolgozok");
            }
        }

        public int EgyediparAzon
        {
            get
            {
                return m_EgyediparAzon;
            }
        }

        /// <summary>
        /// Writes straight into the wrapped Parameter. The same field is also an argument to the
        /// JogMegnev lookup.
        /// </summary>
        public short Ev
        {
            get
            {
                return m_Record.ev;
            }
            set
            {
                if (m_Record.ev == value) return;
                m_Record.ev = value;
                FirePropertyChanged("Ev");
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
                if (m_Record.jogcimkod == value) return;
                m_Record.jogcimkod = value;
                FirePropertyChanged("JogcimKod");
                FirePropertyChanged("JogMegnev"); // mert ez összekapcsolt mező
            }
        }

        /// <summary>
        /// Is not stored anywhere. Each read calls the provider with the current ev and jogcimkod,
        /// so every binding refresh costs one lookup, and dbclient must be set.
        /// </summary>
        public string JogMegnev // kódból dekódolt érték
        {
            get
            {
                return dbclient.JogcimNev(m_Record.ev, m_Record.jogcimkod);
            }
        }

        public string AlkKar
        {
            get
            {
                return m_Record.alk_kar;
            }
            set
            {
                if (m_Record.alk_kar == value) return;
                m_Record.alk_kar = value;
                FirePropertyChanged("AlkKar");
                FirePropertyChanged("AlkMegnev");
            }
        }

        /// <summary>
        /// Is also recomputed on every read, from alk_kar only, and the AlkKar setter announces it.
        /// </summary>
        public string AlkMegnev
        {
            get
            {
                return dbclient.AlkmodNev(m_Record.alk_kar);
            }
        }

        public string ParKeplet
        {
            get
            {
                return m_Record.par_keplet;
            }
            set
            {
                if (m_Record.par_keplet == value) return;
                m_Record.par_keplet = value;
                FirePropertyChanged("ParKeplet");
            }
        }

        /// <summary>
        /// Maps the stored flag to a bool: 1 reads as true and any other value reads as false.
        /// </summary>
        public bool VanHaviMinimum
        {
            get
            {
                return (m_Record.par_hmin == 1 ? true : false);
            }
            set
            {
                // The two guards skip writes that would change nothing. If par_hmin held 2, the
                // getter would return false, yet setting false would still write 0 and notify.
                if (m_Record.par_hmin == 0 && value == false) return;
                if (m_Record.par_hmin == 1 && value == true ) return;
                if (value == true)
                {
                    m_Record.par_hmin = 1;
                }
                else
                {
                    m_Record.par_hmin = 0;
                }
                FirePropertyChanged("VanHaviMinimum");
            }
        }
        /// <summary>
        /// The nullable comparison treats null == null as equal, so clearing an amount that is
        /// already empty raises no notification.
        /// </summary>
        public Decimal? HaviMinimum
        {
            get
            {
                return m_Record.par_hminosszeg;
            }
            set
            {
                if (m_Record.par_hminosszeg == value) return;
                m_Record.par_hminosszeg = value;
                FirePropertyChanged("HaviMinimum");
            }
        }

        /// <summary>
        /// Uses the same 1/other-value mapping and guard logic as VanHaviMinimum, applied to
        /// par_hmax.
        /// </summary>
        public bool VanHaviMaximum
        {
            get
            {
                return (m_Record.par_hmax == 1 ? true : false);
            }
            set
            {
                if (m_Record.par_hmax == 0 && value == false) return;
                if (m_Record.par_hmax == 1 && value == true) return;
                if (value == true)
                {
                    m_Record.par_hmax = 1;
                }
                else
                {
                    m_Record.par_hmax = 0;
                }
                FirePropertyChanged("VanHaviMaximum");
            }
        }

        public Decimal? HaviMaximum
        {
            get
            {
                return m_Record.par_hmaxosszeg;
            }
            set
            {
                if (m_Record.par_hmaxosszeg == value) return;
                m_Record.par_hmaxosszeg = value;
                FirePropertyChanged("HaviMaximum");
            }
        }
    
        /// <summary>
        /// Uses the same mapping and guard logic, applied to the yearly maximum flag par_emax.
        /// </summary>
        public bool VanEvesMaximum
        {
            get
            {
                return (m_Record.par_emax == 1 ? true : false);
            }
            set
            {
                if (m_Record.par_emax == 0 && value == false) return;
                if (m_Record.par_emax == 1 && value == true) return;
                if (value == true)
                {
                    m_Record.par_emax = 1;
                }
                else
                {
                    m_Record.par_emax = 0;
                }
                FirePropertyChanged("VanEvesMaximum");
            }
        }

        public Decimal? EvesMaximum
        {
            get
            {
                return m_Record.par_emaxosszeg;
            }
            set
            {
                if (m_Record.par_emaxosszeg == value) return;
                m_Record.par_emaxosszeg = value;
                FirePropertyChanged("EvesMaximum");
            }
        }
          #endregion
        /// <summary>
        /// Copies the ten edited fields into a new Parameter and leaves m_Record itself untouched.
        /// Calling it twice replaces the snapshot with the current values, so a later cancel only
        /// returns to the state at the second call.
        /// </summary>
        public override void BeginEdit()
        {
            // az eddigi adatokat be kell cache-elni
            m_Cache = new Parameter()
            {
                ev = m_Record.ev
                ,jogcimkod = m_Record.jogcimkod
                ,alk_kar = m_Record.alk_kar
                ,par_keplet = m_Record.par_keplet
                ,par_hmin = m_Record.par_hmin
                ,par_hminosszeg = m_Record.par_hminosszeg
                ,par_hmax = m_Record.par_hmax
                ,par_hmaxosszeg = m_Record.par_hmaxosszeg
                ,par_emax = m_Record.par_emax
                ,par_emaxosszeg = m_Record.par_emaxosszeg
            };
        }

        /// <summary>
        /// Restores by copying the snapshot fields taken in BeginEdit back into m_Record, so the
        /// other columns of the record are kept. If BeginEdit was not called first, m_Cache is null
        /// here and nothing is copied.
        /// </summary>
        public override void CancelEdit()
        {
            if (m_Cache != null)
            {
                m_Record.ev = m_Cache.ev;
                m_Record.jogcimkod = m_Cache.jogcimkod;
                m_Record.alk_kar = m_Cache.alk_kar;
                m_Record.par_keplet = m_Cache.par_keplet;
                m_Record.par_hmin = m_Cache.par_hmin;
                m_Record.par_hminosszeg = m_Cache.par_hminosszeg;
                m_Record.par_hmax = m_Cache.par_hmax;
                m_Record.par_hmaxosszeg = m_Cache.par_hmaxosszeg;
                m_Record.par_emax = m_Cache.par_emax;
                m_Record.par_emaxosszeg = m_Cache.par_emaxosszeg;
            }
            // Clearing the snapshot makes a repeated CancelEdit copy nothing. The ten
            // notifications that follow make bound cells re-read the restored values.
            m_Cache = null;
            m_InEditMode = false;
            FirePropertyChanged("Ev");
            FirePropertyChanged("JogcimKod");
            FirePropertyChanged("AlkKar");
            FirePropertyChanged("ParKeplet");
            FirePropertyChanged("VanHaviMinimum");
            FirePropertyChanged("HaviMinimum");
            FirePropertyChanged("VanHaviMaximum");
            FirePropertyChanged("HaviMaximum");
            FirePropertyChanged("VanEvesMaximum");
            FirePropertyChanged("EvesMaximum");
        }

        /// <summary>
        /// Keeps the edited values in m_Record and only drops the snapshot and leaves edit mode.
        /// Like CancelEdit, it changes the flag through the field, so no InEditMode notification is
        /// raised.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
            m_InEditMode = false;
        }

        /// <summary>
        /// Ellenőrzés, hogy a megadott mező értéke helyes-e (képlet szintaktika).
        /// </summary>
        public string this[string propertyName]
        {
            // Is the IDataErrorInfo per-column check: it returns null when the value is accepted
            // and an error message otherwise.
            get
            {
               return IsValid(propertyName);
            }
        }

        /// <summary>
        /// Checks only the formula. Outside edit mode IsValid(string) returns null, so this returns
        /// true whatever the formula holds.
        /// </summary>
        public bool IsValid()
        {
            return string.IsNullOrEmpty(IsValid("ParKeplet"));
        }

        /// <summary>
        /// Only "ParKeplet" has a rule, so every other property name yields null.
        /// </summary>
        private string IsValid(string propertyName)
        {
            string ret = null;
            if (m_InEditMode)  // csak módosítás esetén kell ellenőrizni
            {
                switch (propertyName)
                {
                    case "ParKeplet":
                        // An empty or whitespace-only formula counts as valid and is never passed
                        // to the evaluator.
                        if (!string.IsNullOrWhiteSpace(ParKeplet))
                        {
                            // The check mutates the evaluator given at construction, which keeps
                            // this formula as its Kifejezes afterwards. Hibauzenet is read
                            // immediately after the check so that it belongs to this formula.
                            m_KifKiert.Kifejezes = ParKeplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                // The message is the fixed prefix "Hibás képlet:" followed
                                // directly by the evaluator's error text, with no separator.
                                ret = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Always returns null, so no object-level error is reported and only the indexer can flag
        /// a problem.
        /// </summary>
        public string Error
        {
            get
            {
                return null;
            }
        }
    }//class
}
