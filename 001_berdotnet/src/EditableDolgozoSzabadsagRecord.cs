/*
 * Wraps a Szab leave entity as an editable row with validation. The property setters write
 * straight into the wrapped instance and raise change notifications, while dbclient turns type
 * codes into names and works out default day counts. The first constructor builds a new row with a
 * blank type and 0 days, and the second wraps a stored one. BeginEdit takes a snapshot that
 * CancelEdit copies back and EndEdit discards. Validation through the indexer and IsValid() runs
 * only while InEditMode is true, and that flag is set apart from BeginEdit.
 */
using System.ComponentModel;

namespace berdotnet
{
    public class EditableDolgozoSzabadsagRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// The entity under edit. Setters change it in place, so the caller's instance shows every
        /// change at once.
        /// </summary>
        private Szab m_Record;
        /// <summary>
        /// Snapshot taken by BeginEdit. It is null outside an edit, and CancelEdit takes null to
        /// mean there is nothing to restore.
        /// </summary>
        private Szab m_Cache;
        /// <summary>
        /// True for a row built by the first constructor. It turns on the default day calculation
        /// in SzabtipAzon and the duplicate check in validation.
        /// </summary>
        private bool m_UjSzabadsag;
        private bool m_InEditMode = false;
        /// <summary>
        /// Display name kept beside the code. The constructor, the SzabtipAzon setter and
        /// CancelEdit rebuild it from the code, but after SzabtipNev is typed it may hold a name
        /// with no matching code.
        /// </summary>
        private string m_SzabtipNev = string.Empty;
        private berdataprovider dbclient = null;

        /// <summary>
        /// New row for one employee-job id and year. Its type is blank and its days are 0, so the
        /// first type chosen triggers the default day calculation.
        /// </summary>
        public EditableDolgozoSzabadsagRecord(berdataprovider DBClient, int DolgAlkId, short Ev)
        {
            dbclient = DBClient;
            m_Record = new Szab();
            m_Record.dolg_alk_id = DolgAlkId;
            m_Record.ev = Ev;
            m_Record.szabtip_azon = string.Empty;
            m_Record.szab_nap = 0;
            m_InEditMode = false;
            m_UjSzabadsag = true;
            m_SzabtipNev = string.Empty;
        }

        public EditableDolgozoSzabadsagRecord(berdataprovider DBClient, Szab szabi )
        {
            dbclient = DBClient;
            m_Record = szabi;
            m_InEditMode = false;
            m_UjSzabadsag = false;
            m_SzabtipNev = string.IsNullOrWhiteSpace(m_Record.szabtip_azon) ? "" : dbclient.SzabtipNev(m_Record.szabtip_azon);
        }

        /// <summary>
        /// Separate from BeginEdit. Validation and the two derived flags read this flag alone, so a
        /// caller must set it as well as calling BeginEdit.
        /// </summary>
        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
                FirePropertyChanged("SzabtipNevBeker");
                FirePropertyChanged("SzabtipKodBeker");
            }
        }

        public Szab Record
        {
            get { return m_Record; }
        }


        public Szab Cache
        {
            get { return m_Cache; }
        }

        public bool UjSzabadsag
        {
            get { return m_UjSzabadsag; }
            set
            {
                if (m_UjSzabadsag == value)
                    return;
                m_UjSzabadsag = value;
                FirePropertyChanged("UjSzabadsag");
                FirePropertyChanged("SzabtipNevBeker");
                FirePropertyChanged("SzabtipKodBeker");

            }
        }

        public short SzabadsagNap
        {
            // The new-row constructor stores 0 here, so Value is present for those rows.
            get { return m_Record.szab_nap.Value; }

            set
            {
                if (m_Record.szab_nap == value)
                    return;
                m_Record.szab_nap = value;
                FirePropertyChanged("SzabadsagNap");
            }
        }

        public string SzabtipAzon
        {
            get { return m_Record.szabtip_azon; }
            set
            {
                if (m_Record.szabtip_azon == value)
                    return;
                m_Record.szabtip_azon = value;
                m_SzabtipNev = string.IsNullOrWhiteSpace(m_Record.szabtip_azon) ? "" : dbclient.SzabtipNev(m_Record.szabtip_azon);
                // Default days are filled in only for a new row whose days are still 0, so a
                // number already entered is never overwritten. For example, choosing "06" on a
                // fresh row fills days from GyerekSzabadsagNapSzamol; changing the type afterwards
                // to "09" keeps that number, because the days are no longer 0.
                if (m_UjSzabadsag && m_Record.szab_nap == 0)
                {
                    if (  m_Record.szabtip_azon == "06" ) // Gyermek születésével kapcsolatos szabadság
                    {
                        m_Record.szab_nap = dbclient.GyerekSzabadsagNapSzamol(m_Record.dolg_alk_id, m_Record.ev, true);
                    }
                    else if ( m_Record.szabtip_azon == "09" )  // Egészségkárosodás miatti szabadság
                    {
                        m_Record.szab_nap = dbclient.EgeszsegkarosodasSzabadsagNapSzamol(m_Record.dolg_alk_id, m_Record.ev, true);
                    }
                    else if ( m_Record.szabtip_azon == "11" )  // Fogyatékos gyermek gondozása miatti szabadság
                    {
                        m_Record.szab_nap = dbclient.FogyatekosGyerekSzabadsagNapSzamol(m_Record.dolg_alk_id, m_Record.ev, true);
                    }
                    else if ( m_Record.szabtip_azon == "12" ) // Veszélyes munkahelyi szabadság
                    {
                        m_Record.szab_nap = dbclient.VeszelyesMunkahelySzabadsagNapSzamol(m_Record.dolg_alk_id, m_Record.ev, true);
                    }
                    else if ( m_Record.szabtip_azon == "13" ) // Fiatal munkavállaló szabadság
                    {
                        m_Record.szab_nap = dbclient.FiatalMunkavallaloNapSzamol(m_Record.dolg_alk_id, m_Record.ev, true);
                    }
                    else
                    {
                        // Every other code goes to the general calculation, which also receives
                        // the code itself.
                        m_Record.szab_nap = dbclient.SzabadsagNapSzamol(m_Record.dolg_alk_id, m_Record.ev, m_Record.szabtip_azon);
                    }
                }
                // The name, both flags and the day count are all re-announced, since this setter
                // may have changed each of them.
                FirePropertyChanged("SzabtipAzon");
                FirePropertyChanged("SzabtipNev");
                FirePropertyChanged("SzabtipNevBeker");
                FirePropertyChanged("SzabtipKodBeker");
                FirePropertyChanged("SzabadsagNap");
            }
        }

        public string SzabtipNev
        {
            get { return m_SzabtipNev; }

            set
            {
                if (m_SzabtipNev == value)
                    return;
                m_SzabtipNev = value;

                // A blank name leaves the stored code unchanged. Only a non-blank name is turned
                // into a code.
                if (!string.IsNullOrWhiteSpace(m_SzabtipNev))
                    SzabtipAzon = dbclient.SzabtipAzon(m_SzabtipNev);
                // The type setter names the type by its code; the name being typed stays, even
                // where it finds no code yet.
                m_SzabtipNev = value;
                FirePropertyChanged("SzabtipAzon");
                FirePropertyChanged("SzabtipNev");
            }
        }

        /// <summary>
        /// True only for a new row in edit mode whose code is still blank. It becomes false as soon
        /// as any code is set.
        /// </summary>
        public bool SzabtipNevBeker
        {
            get { return string.IsNullOrWhiteSpace(m_Record.szabtip_azon) && m_InEditMode && UjSzabadsag; }
        }

        /// <summary>
        /// Like SzabtipNevBeker but without the blank-code condition, so it stays true after a code
        /// is chosen.
        /// </summary>
        public bool SzabtipKodBeker
        {
            get { return m_InEditMode && UjSzabadsag; }
        }

        /// <summary>
        /// Copies the four columns. A second call replaces the snapshot with the current values, so
        /// a later cancel returns only to that point.
        /// </summary>
        public override void BeginEdit()
        {
            m_Cache = new Szab()
            {
                ev = m_Record.ev,
                dolg_alk_id = m_Record.dolg_alk_id,
                szabtip_azon = m_Record.szabtip_azon,
                szab_nap = m_Record.szab_nap
            };
        }

        public override void CancelEdit()
        {
            // Cancel copies the snapshot values back onto the wrapped entity, so Record stays the
            // instance passed to the constructor. Without BeginEdit there is no snapshot and
            // nothing is restored.
            if (m_Cache == null)
                return;
            m_Record.ev = m_Cache.ev;
            m_Record.dolg_alk_id = m_Cache.dolg_alk_id;
            m_Record.szabtip_azon = m_Cache.szabtip_azon;
            m_Record.szab_nap = m_Cache.szab_nap;
            m_Cache = null;
            m_SzabtipNev = string.IsNullOrWhiteSpace(m_Record.szabtip_azon) ? "" : dbclient.SzabtipNev(m_Record.szabtip_azon);
            FirePropertyChanged("SzabadsagNap");
            FirePropertyChanged("SzabtipAzon");
            FirePropertyChanged("SzabtipNev");
            FirePropertyChanged("SzabtipNevBeker");

        }

        /// <summary>
        /// Keeps the current values. Dropping the snapshot makes a following CancelEdit a no-op.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
        }

        /// <summary>
        /// IDataErrorInfo indexer: null means no error, and outside edit mode every property is
        /// reported valid.
        /// </summary>
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }


        /// <summary>
        /// Runs all three checks and returns true when none gives a message, which is always the
        /// case outside edit mode. On failure it re-raises the changes so bound views ask the
        /// indexer again and show the messages.
        /// </summary>
        public bool IsValid()
        {
            bool valid = ( 
                string.IsNullOrEmpty(IsValid("SzabtipNev")) && 
                string.IsNullOrEmpty(IsValid("SzabadsagNap")) &&
                string.IsNullOrEmpty(IsValid("SzabtipAzon")) );
            if (!valid)
            {
                FirePropertyChanged("SzabadsagNap");
                FirePropertyChanged("SzabtipAzon");
                FirePropertyChanged("SzabtipNev");
                FirePropertyChanged("SzabtipNevBeker");
            }
            return valid;
        }

        private string IsValid(string propertyName)
        {
            string valid = null;
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "SzabtipNev":
                        if (string.IsNullOrWhiteSpace(SzabtipNev))
                        {
                            valid = "Az szabadság típus megadása kötelező!";
                        }
                        break;
                    case "SzabtipAzon":
                        if (string.IsNullOrWhiteSpace(SzabtipAzon))
                        {
                            valid = "Az szabadság típus kitöltése kötelező!";
                        }
                        else
                        {
                            // The code must exist. For a new row, the same employee-job id must
                            // not already have this type in this year.
                            if (!dbclient.SzabtipExists(SzabtipAzon))
                            {
                                valid = "Nem létező szabadság típus!";
                            }
                            else if ( m_UjSzabadsag && dbclient.DolgSzabExists( m_Record.dolg_alk_id, m_Record.ev, SzabtipAzon) )
                            {
                                valid = "Ezt a szabadság típust ebben az évben már hozzárendelte a dolgozóhoz!";
                            }

                        }
                        
                        break;
                    case "SzabadsagNap":
                        // Only 0 is rejected here; any other value passes.
                        if ( SzabadsagNap == 0 )
                        {
                            valid = "A szabadság napok számot kötelező kitölteni!";
                        }
                        break;
                }
            }
            return valid;
        }

        /// <summary>
        /// No error is ever reported for the whole object; every message comes through the indexer.
        /// </summary>
        public string Error
        {
            get
            {
                return null;
            }
        }


    }
}
