/*
 * Wraps one Mfelb record for editing in a bound view, with change notifications, IDataErrorInfo
 * errors and an IEditableObject snapshot cycle: BeginEdit copies the record into m_Cache,
 * CancelEdit copies it back, EndEdit drops it. m_SzazalekBeker, fixed at construction, picks the
 * mode. In percentage mode FelbontSzaz is required and bounded by a value the provider returns for
 * the dolg_alk_id and fej_datum; otherwise FelbontErtek must be nonzero. Code and display name are
 * kept in step through dbclient lookups both ways.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableMfelbRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private Mfelb m_Record;
        /// <summary>
        /// Snapshot from BeginEdit, null outside an edit; the Munkaszam and FelbontSzaz checks
        /// treat null like a new row.
        /// </summary>
        private Mfelb m_Cache;
        private bool m_UjMfelb = false;
        private bool m_InEditMode = false;
        /// <summary>
        /// Held on the wrapper, not on the record, so BeginEdit and CancelEdit neither snapshot nor
        /// restore it and IsValid never checks it.
        /// </summary>
        private decimal m_Ertek = 0;
        /// <summary>
        /// Set only by the constructors; true selects percentage validation, false selects value
        /// validation.
        /// </summary>
        private bool m_SzazalekBeker = true;
        private String m_MunkaszamNev = String.Empty;
        private berdataprovider dbclient = null;

        public EditableMfelbRecord(berdataprovider DBClient, int DolgAlkId, DateTime FejDatum, Boolean Szazalekos)
            : base()
        {
            dbclient = DBClient;
            m_Record = new Mfelb();
            m_Record.dolg_alk_id = DolgAlkId;
            m_Record.fej_datum = FejDatum;
            m_Record.m_kod = String.Empty;
            m_Record.Felbont_ertek = 0;
            m_SzazalekBeker = Szazalekos;
            // In percentage mode a new row starts at the value DolgMfelbFennMaradoSzazalek returns
            // for this dolg_alk_id and fej_datum, the same limit IsValid uses for a new row;
            // otherwise the percentage is 0, which is not checked outside that mode.
            if (m_SzazalekBeker)
            {
                m_Record.felbont_szaz = dbclient.DolgMfelbFennMaradoSzazalek(m_Record.dolg_alk_id, m_Record.fej_datum);
            }
            else
            {
                m_Record.felbont_szaz = 0;
            }
            m_InEditMode = false;
            m_UjMfelb = true;
            m_MunkaszamNev = String.Empty;
        }

        public EditableMfelbRecord(berdataprovider DBClient, Mfelb mfelb, Boolean Szazalekos)
        {
            dbclient = DBClient;
            // The caller's object is wrapped, not copied, so setters write straight into it.
            m_Record = mfelb;
            m_InEditMode = false;
            m_UjMfelb = false;
            m_MunkaszamNev = String.IsNullOrWhiteSpace(m_Record.m_kod)?"":dbclient.MunkszNev(m_Record.m_kod);
            m_SzazalekBeker = Szazalekos;
        }

        /// <summary>
        /// Builds a row from only a code and an amount, leaving dolg_alk_id and fej_datum unset; it
        /// is marked as not new and is never in percentage mode, so FelbontErtek is the field that
        /// must be filled.
        /// </summary>
        public EditableMfelbRecord(berdataprovider DBClient, String msz, decimal ertek)
            : base()
        {
            dbclient = DBClient;
            m_Record = new Mfelb();
            m_Record.m_kod = msz;
            m_Ertek = ertek;
            m_InEditMode = false;
            m_UjMfelb = false;
            m_MunkaszamNev = String.IsNullOrWhiteSpace(m_Record.m_kod)?"":dbclient.MunkszNev(m_Record.m_kod);
            m_SzazalekBeker = false;
        }


        public Boolean InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                // Notifies even when the value is unchanged; MunkaszamNevBeker is raised because
                // it depends on this flag.
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
                FirePropertyChanged("MunkaszamNevBeker");
            }
        }


        public Mfelb Record
        {
            get { return m_Record; }
        }

        public Mfelb Cache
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

        /// <summary>
        /// Validated only when m_SzazalekBeker is false.
        /// </summary>
        public decimal? FelbontErtek
        {
            get { return m_Record.Felbont_ertek; }
            set
            {
                if (m_Record.Felbont_ertek == value) return;
                m_Record.Felbont_ertek = value;
                FirePropertyChanged("FelbontErtek");
            }
        }

        public decimal Ertek
        {
            get { return m_Ertek; }
            set 
            {
                if (m_Ertek == value) return;
                m_Ertek = value;
                FirePropertyChanged("Ertek");
            }
        }

        public String Munkaszam
        {
            get { return m_Record.m_kod; }
            set
            {
                if (m_Record.m_kod == value)
                    return;
                // A changed code re-derives the cached name, empty for a blank code, and raises
                // MunkaszamNevBeker because a blank code turns it on during editing.
                m_Record.m_kod = value;

                m_MunkaszamNev = String.IsNullOrWhiteSpace(m_Record.m_kod)?"":dbclient.MunkszNev(m_Record.m_kod);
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
                // A non-blank name is turned into a code by MunkszKod and written into the record
                // directly, bypassing the Munkaszam setter; a blank name keeps the current code.
                m_MunkaszamNev = value;
                if(!String.IsNullOrWhiteSpace(m_MunkaszamNev))
                    m_Record.m_kod = dbclient.MunkszKod(m_MunkaszamNev);

                FirePropertyChanged("Munkaszam");
                FirePropertyChanged("MunkaszamNev");
            }
        }

        public Boolean MunkaszamNevBeker
        {
            // True only while editing a row whose code is blank.
            get { return (String.IsNullOrWhiteSpace(m_Record.m_kod) && m_InEditMode); }
        }

        public override void BeginEdit()
        {
            // Copies the five record fields into a new object, so later setter writes leave the
            // snapshot intact.
            m_Cache = new Mfelb() 
            { 
                dolg_alk_id = m_Record.dolg_alk_id,
                fej_datum = m_Record.fej_datum,
                m_kod = m_Record.m_kod,
                Felbont_ertek = m_Record.Felbont_ertek,
                felbont_szaz = m_Record.felbont_szaz
            };
        }

        /// <summary>
        /// Reads m_Cache, so it expects a BeginEdit since the last EndEdit or CancelEdit; m_Ertek
        /// is not part of the snapshot and keeps its edited value.
        /// </summary>
        public override void CancelEdit()
        {
            // Copies the snapshot values back, so the object the list holds is restored as well.
            m_Record.dolg_alk_id = m_Cache.dolg_alk_id;
            m_Record.fej_datum = m_Cache.fej_datum;
            m_Record.m_kod = m_Cache.m_kod;
            m_Record.Felbont_ertek = m_Cache.Felbont_ertek;
            m_Record.felbont_szaz = m_Cache.felbont_szaz;
            m_Cache = null;
            m_MunkaszamNev = String.IsNullOrWhiteSpace(m_Record.m_kod)?"":dbclient.MunkszNev(m_Record.m_kod);

            FirePropertyChanged("FelbontSzaz");
            FirePropertyChanged("FelbontErtek");
            FirePropertyChanged("Munkaszam");
            FirePropertyChanged("MunkaszamNev");
            FirePropertyChanged("MunkaszamNevBeker");
        }

        public override void EndEdit()
        {
            // Keeps the edited values and drops the snapshot.
            m_Cache = null;
        }

        public string this[string propertyName] { get { return IsValid(propertyName); } }

        public bool IsValid()
        {
            // FelbontErtek is checked between FelbontSzaz and Munkaszam; && skips later checks and
            // their provider calls once one fails, and on failure every field is re-notified so
            // bindings read the indexer again.
            Boolean valid = String.IsNullOrEmpty(IsValid("MunkaszamNev")) && String.IsNullOrEmpty(IsValid("FelbontSzaz")) && String.IsNullOrEmpty(IsValid("FelbontErtek")) && String.IsNullOrEmpty(IsValid("Munkaszam"));
            if (!valid)
            {
                FirePropertyChanged("FelbontErtek");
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
            if(m_InEditMode)
            {
                switch (propertyName)
                {
                    case "MunkaszamNev":
                        if(String.IsNullOrWhiteSpace(MunkaszamNev))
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
                            // The already-assigned check also passes fej_datum to the provider,
                            // and is skipped only for an existing row whose snapshot code equals
                            // the current one.
                            if (!dbclient.MunkszExists(Munkaszam))
                            {
                                isok = "Nem létező munkaszám!";
                            }
                            else if ((m_UjMfelb || m_Cache == null || m_Cache.m_kod != Munkaszam) && dbclient.DolgMfelbSzamfejtExists(m_Record.dolg_alk_id, Munkaszam, m_Record.fej_datum))
                            {
                                isok = "Ezt a munkaszámot már hozzárendelte a számfejtéshez!";
                            }
                        }
                        break;
                    case "FelbontSzaz":
                        // Outside percentage mode this case always yields null; in either mode a
                        // null percentage passes, since neither == 0 nor the lifted < comparison
                        // is true for null.
                        if ((m_SzazalekBeker)&&(FelbontSzaz == 0))
                        {
                            isok = "A felbontás százalékot kötelező kitölteni!";
                        }
                        else if(m_SzazalekBeker)
                        {
                            decimal? aktuals = FelbontSzaz;
                            decimal fennSzaz = dbclient.DolgMfelbFennMaradoSzazalek(m_Record.dolg_alk_id, m_Record.fej_datum);
                            // The pre-edit percentage is added back, because the remainder already
                            // includes it. Example: remainder 25 and original 15 allow up to 40.
                            // A new row, or one without a BeginEdit snapshot, adds nothing back.
                            decimal? orgSz = (m_UjMfelb || m_Cache == null) ? 0m : m_Cache.felbont_szaz;
                            if(fennSzaz + orgSz < aktuals)
                            {
                                isok = "A felbontás százalék összesen nem haladhatja meg a 100%-ot!";
                            }
                        }
                        break;
                    case "FelbontErtek":
                        // Only in value mode is a value required; a null value passes because null
                        // == 0 is false, while 0 fails.
                        if (!m_SzazalekBeker)
                        {
                            if (FelbontErtek == 0)
                            {
                                isok = "A felbontás értéket kötelező kitölteni!";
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
