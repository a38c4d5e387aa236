/*
 * Wraps one MfelbElokesz record for editing in a bound view, exposing its fields as properties
 * that raise change notifications and reporting per-field errors through the IDataErrorInfo
 * indexer. Edits follow the IEditableObject cycle: BeginEdit snapshots the record into m_Cache,
 * CancelEdit copies the snapshot back and EndEdit drops it. The code and its display name are kept
 * in step through dbclient lookups in both directions. Validation runs only while InEditMode is
 * true. It bounds the percentage by a value the provider returns for the dolg_alk_id, adding back
 * the snapshot percentage for existing rows.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableMfelbElokeszRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private MfelbElokesz m_Record;
        /// <summary>
        /// Snapshot taken by BeginEdit, null outside an edit; the Munkaszam check treats null like
        /// a new row.
        /// </summary>
        private MfelbElokesz m_Cache;
        /// <summary>
        /// True only for a row built by the id constructor; it disables the unchanged-code
        /// exemption and the add-back of the old percentage in IsValid.
        /// </summary>
        private bool m_UjMfelb = false;
        private bool m_InEditMode = false;
        /// <summary>
        /// Cached name for m_kod, re-derived whenever the code changes through Munkaszam, the
        /// constructors or CancelEdit.
        /// </summary>
        private String m_MunkaszamNev = String.Empty;
        private berdataprovider dbclient = null;

        public EditableMfelbElokeszRecord(berdataprovider DBClient, int DolgAlkId)
            : base()
        {
            dbclient = DBClient;
            m_Record = new MfelbElokesz();
            m_Record.dolg_alk_id = DolgAlkId;
            m_Record.m_kod = String.Empty;
            m_Record.felbont_ertek = 0;
            // A new row starts at the value DolgMfelbElokeszFennMaradoSzazalek returns for this
            // dolg_alk_id, the same limit IsValid compares a new row against, so the untouched
            // default passes that check as long as the provider returns the same value then.
            m_Record.felbont_szaz = dbclient.DolgMfelbElokeszFennMaradoSzazalek(m_Record.dolg_alk_id);
            m_InEditMode = false;
            m_UjMfelb = true;
            m_MunkaszamNev = String.Empty;
        }

        public EditableMfelbElokeszRecord(berdataprovider DBClient, MfelbElokesz mfelbelok)
            :base()
        {
            dbclient = DBClient;
            // The caller's object is wrapped, not copied, so every setter writes straight into it;
            // a blank code skips the name lookup.
            m_Record = mfelbelok;
            m_InEditMode = false;
            m_UjMfelb = false;
            m_MunkaszamNev = String.IsNullOrWhiteSpace(m_Record.m_kod) ? "" : dbclient.MunkszNev(m_Record.m_kod);
        }

        public Boolean InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                // Notifies even when the value is unchanged, and also raises MunkaszamNevBeker
                // because that property depends on this flag.
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
                FirePropertyChanged("MunkaszamNevBeker");
            }
        }

        public MfelbElokesz Record
        {
            get { return m_Record; }
        }

        public MfelbElokesz Cache
        {
            get { return m_Cache; }
        }

        public Boolean UjMfelb
        {
            get { return m_UjMfelb; }
            set
            {
                if (m_UjMfelb == value) return;
                m_UjMfelb = value;
                FirePropertyChanged("UjMfelb");
            }
        }


        public decimal? FelbontSzaz
        {
            get { return m_Record.felbont_szaz; }
            set
            {
                if (m_Record.felbont_szaz == value) return;
                m_Record.felbont_szaz = value;
                FirePropertyChanged("FelbontSzaz");
            }
        }

        public String Munkaszam
        {
            get { return m_Record.m_kod; }
            set
            {
                if (m_Record.m_kod == value)
                    return;
                m_Record.m_kod = value;

                // A changed code re-derives the name through MunkszNev, or empty for a blank code;
                // MunkaszamNevBeker is raised because a blank code turns it on during editing.
                m_MunkaszamNev = String.IsNullOrWhiteSpace(m_Record.m_kod) ? "" : dbclient.MunkszNev(m_Record.m_kod);
                FirePropertyChanged("Munkaszam");
                FirePropertyChanged("MunkaszamNev");
                FirePropertyChanged("MunkaszamNevBeker");
            }
        }

        public String MunkaszamNev
        {
            get { return m_MunkaszamNev; }
            set
            {
                if (m_MunkaszamNev == value)
                    return;
                m_MunkaszamNev = value;
                // A non-blank name is turned into a code with MunkszKod and written into the
                // record directly, so the Munkaszam setter and its name lookup do not run; a blank
                // name leaves the code as it was.
                if (!String.IsNullOrWhiteSpace(m_MunkaszamNev))
                    m_Record.m_kod = dbclient.MunkszKod(m_MunkaszamNev);

                FirePropertyChanged("Munkaszam");
                FirePropertyChanged("MunkaszamNev");
            }
        }

        public Boolean MunkaszamNevBeker
        {
            // True only while editing a row whose code is blank, such as a fresh row once
            // InEditMode is set.
            get { return (String.IsNullOrWhiteSpace(m_Record.m_kod) && m_InEditMode); }
        }

        public override void BeginEdit()
        {
            // The snapshot is a separate object, so later setter writes to m_Record leave it
            // intact for CancelEdit and for the checks in IsValid.
            m_Cache = new MfelbElokesz()
            {
                dolg_alk_id = m_Record.dolg_alk_id,
                m_kod = m_Record.m_kod,
                felbont_ertek = m_Record.felbont_ertek,
                felbont_szaz = m_Record.felbont_szaz
            };
        }

        /// <summary>
        /// Reads m_Cache, so it expects a BeginEdit since the last EndEdit or CancelEdit;
        /// afterwards the name is re-derived and every bound field is notified.
        /// </summary>
        public override void CancelEdit()
        {
            // Copies the snapshot values back, so the object the list holds is restored as well.
            m_Record.dolg_alk_id = m_Cache.dolg_alk_id;
            m_Record.m_kod = m_Cache.m_kod;
            m_Record.felbont_ertek = m_Cache.felbont_ertek;
            m_Record.felbont_szaz = m_Cache.felbont_szaz;
            m_Cache = null;
            m_MunkaszamNev = String.IsNullOrWhiteSpace(m_Record.m_kod) ? "" : dbclient.MunkszNev(m_Record.m_kod);

            FirePropertyChanged("FelbontSzaz");
            FirePropertyChanged("Munkaszam");
            FirePropertyChanged("MunkaszamNev");
            FirePropertyChanged("MunkaszamNevBeker");
        }

        public override void EndEdit()
        {
            m_Cache = null;
        }

        /// <summary>
        /// Per-field error text for bindings; null means no error.
        /// </summary>
        public string this[string propertyName] { get { return IsValid(propertyName); } }

        public bool IsValid()
        {
            // The && chain stops at the first failing field, so later checks and their provider
            // calls are skipped; on failure the fields are re-notified so bindings read the
            // indexer again.
            Boolean valid = String.IsNullOrEmpty(IsValid("MunkaszamNev")) && String.IsNullOrEmpty(IsValid("FelbontSzaz")) && String.IsNullOrEmpty(IsValid("Munkaszam"));
            if (!valid)
            {
                FirePropertyChanged("FelbontSzaz");
                FirePropertyChanged("Munkaszam");
                FirePropertyChanged("MunkaszamNev");
                FirePropertyChanged("MunkaszamNevBeker");
            }
            return valid;
        }

        private string IsValid(string propertyName)
        {
            string isok = null;
            // Outside edit mode every field yields null, so IsValid() returns true.
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "MunkaszamNev":
                        if (String.IsNullOrWhiteSpace(MunkaszamNev))
                        {
                            isok = "Az munkaszám megadása kötelező!";
                        }
                        break;
                    case "Munkaszam":
                        if (String.IsNullOrWhiteSpace(Munkaszam))
                        {
                            isok = "Az munkaszám kitöltése kötelező!";
                        }
                        else
                        {
                            // The code must pass MunkszExists; the already-assigned check is
                            // skipped only for an existing row whose snapshot holds the same code,
                            // so re-validating an unchanged row does not match its own assignment.
                            if(!dbclient.MunkszExists(Munkaszam))
                            {
                                isok = "Nem létező munkaszám!";
                            }
                            else if((m_UjMfelb || m_Cache == null || m_Cache.m_kod != Munkaszam) && dbclient.DolgMfelbElokeszExists(m_Record.dolg_alk_id, Munkaszam))
                            {
                                isok = "Ezt a munkaszámot már hozzárendelte a dolgozó alkalmazás módhoz!";
                            }
                        }
                        break;
                    case "FelbontSzaz":
                        // A null percentage is not equal to 0, and the lifted < comparison below
                        // is false for null, so null passes both checks.
                        if (FelbontSzaz == 0)
                        {
                            isok = "A felbontás százalékot kötelező kitölteni!";
                        }
                        else 
                        {
                            decimal? aktuals = FelbontSzaz;
                            decimal fennSzaz = dbclient.DolgMfelbElokeszFennMaradoSzazalek(m_Record.dolg_alk_id);
                            // The snapshot percentage is added back only for existing rows.
                            // Example: provider value 30 and snapshot 20 accept up to 50, while a
                            // new row with provider value 30 accepts up to 30.
                            decimal? orgSz = m_UjMfelb ? 0m : m_Cache.felbont_szaz;
                            if(fennSzaz + orgSz < aktuals)
                            {
                                isok = "A felbontás százalék összesen nem haladhatja meg a 100%-ot!";
                            }
                        }
                        break;
                }
            }
            return isok;
        }

        public string Error
        {
            // No whole-object error is ever reported; errors come only through the indexer.
            get { return null; }
        }
    }
}
