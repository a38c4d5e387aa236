/*
 * Wraps one Dolgonkent row for bound editing and keeps a cached name and type code for the row's
 * onkent_azon next to it. The name and type come from berdataprovider.OnkentesNev, looked up by
 * id. In the other direction, setting OnkentesNev asks OnkentesAzon for the id and type, so either
 * the id or the name can drive the other. BeginEdit snapshots the row, CancelEdit copies it back
 * and looks up the name again, and EndEdit drops the snapshot. The IDataErrorInfo indexer reports
 * errors only while InEditMode is true.
 */
using System;
using System.Linq;
using System.Data;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Security.Permissions;

namespace berdotnet
{
    public class EditableDolgOnkentRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private Dolgonkent m_Record;
        private Dolgonkent m_Cache;
        /// <summary>
        /// This is true only for a row built by the DolgKod constructor; the record constructor
        /// sets it to false.
        /// </summary>
        private bool m_UjDolgOnkent;
        /// <summary>
        /// These are held outside the record but kept in step with onkent_azon. An id of 0 means an
        /// empty name and a type of 0.
        /// </summary>
        private string m_OnkentesNev = null;
        private short m_OnkentesTipusKod = 0;
        private bool m_InEditMode = false;
        private berdataprovider dbclient = null;

        /// <summary>
        /// Builds a new row for DolgKod that starts today, is flagged as new, and has onkent_azon
        /// left at its default.
        /// </summary>
        public EditableDolgOnkentRecord(berdataprovider DBClient,int DolgKod)
        {
            dbclient = DBClient;
            m_Record = new Dolgonkent();
            m_Record.dolg_kod = DolgKod;
            m_Record.donkont_tol = DateTime.Today;
            m_InEditMode = false;
            m_UjDolgOnkent = true;
            m_OnkentesNev = string.Empty;
            m_OnkentesTipusKod = 0;
        }
        public EditableDolgOnkentRecord(berdataprovider DBClient, Dolgonkent donkent)
        {
            dbclient = DBClient;
            m_Record = donkent;
            m_InEditMode = false;
            m_UjDolgOnkent = false;
            // An id of 0 skips the provider. Otherwise OnkentesNev returns the name and writes the
            // type code through the ref argument.
            if (m_Record.onkent_azon == 0)
            {
                m_OnkentesNev = string.Empty;
                m_OnkentesTipusKod = 0;
            }
            else
            {
                m_OnkentesNev = dbclient.OnkentesNev(m_Record.onkent_azon, ref m_OnkentesTipusKod);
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
                // Validation depends on this flag. Raising the name and type notices as well makes
                // bound controls read those values again, and with them their error state.
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
                FirePropertyChanged("OnkentesNev");
                FirePropertyChanged("OnkentesTipusNev");
                FirePropertyChanged("OnkentesTipusKod");
            }
        }
        public Dolgonkent Record
        {
            get
            {
                return m_Record;
            }
        }
        public bool UjDolgOnkent
        {
            get
            {
                return m_UjDolgOnkent;
            }
            set
            {
                if (m_UjDolgOnkent == value)
                    return;
                m_UjDolgOnkent = value;
                FirePropertyChanged("UjDolgOnkent");
            }
        }

        public int OnkentAzon
        {
            get
            {
                return m_Record.onkent_azon;
            }
            set
            {
                if (m_Record.onkent_azon == value)
                    return;
                m_Record.onkent_azon = value;
                // The same id-to-name rule as the constructor: 0 clears both cached values, and
                // any other id asks the provider.
                if (m_Record.onkent_azon == 0)
                {
                    m_OnkentesNev = string.Empty;
                    m_OnkentesTipusKod = 0;
                }
                else
                {
                    m_OnkentesNev = dbclient.OnkentesNev(m_Record.onkent_azon, ref m_OnkentesTipusKod);
                }
                FirePropertyChanged("OnkentesNev");
                FirePropertyChanged("OnkentesTipusNev");
                FirePropertyChanged("OnkentesTipusKod");
            }
        }
        public string OnkentesNev 
        {
            get
            {
                return m_OnkentesNev;
            }
            set
            {
                if (m_OnkentesNev == value)
                    return;
                m_OnkentesNev = value;
                // A blank or whitespace name is stored, but onkent_azon is left unchanged, so the
                // record keeps its previous id. A non-blank name is resolved by the provider into
                // both the id and the type code.
                if (!string.IsNullOrWhiteSpace(m_OnkentesNev))
                {
                    m_Record.onkent_azon = dbclient.OnkentesAzon(m_OnkentesNev, ref m_OnkentesTipusKod);
                }
                FirePropertyChanged("OnkentesNev");
                FirePropertyChanged("OnkentesAzon");
                FirePropertyChanged("OnkentesTipusNev");
                FirePropertyChanged("OnkentesTipusKod");
            }
        }
        public DateTime OnkentTol
        {
            get
            {
                return m_Record.donkont_tol;
            }
            set
            {
                if (m_Record.donkont_tol == value)
                    return;
                m_Record.donkont_tol = value;
                FirePropertyChanged("OnkentTol");
                // OnkentTol and OnkentIg announce each other, because each one's validation
                // compares the two dates.
                FirePropertyChanged("OnkentIg");
            }
        }
        public DateTime? OnkentIg
        {
            get
            {
                return m_Record.donkont_ig;
            }
            set
            {
                if (m_Record.donkont_ig == value)
                    return;
                m_Record.donkont_ig = value;
                // Setting the end also announces OnkentTol, so a start that is now after the end
                // shows its error at once.
                FirePropertyChanged("OnkentIg");
                FirePropertyChanged("OnkentTol");
            }
        }
        public string OnkentTagAzon
        {
            get
            {
                return m_Record.donkont_tagazon;
            }
            set
            {
                if (m_Record.donkont_tagazon == value)
                    return;
                m_Record.donkont_tagazon = value;
                FirePropertyChanged("OnkentTagAzon");
            }
        }
        /// <summary>
        /// This changes only the cached code. The record has no type field, and the next lookup of
        /// the name or id overwrites this value.
        /// </summary>
        public short OnkentesTipusKod
        {
            get
            {
                return m_OnkentesTipusKod;
            }
            set
            {
                if (m_OnkentesTipusKod == value)
                    return;
                m_OnkentesTipusKod = value;
                FirePropertyChanged("OnkentesTipusKod");
                FirePropertyChanged("OnkentesTipusNev");
            }
        }
        public string OnkentesTipusNev
        {
            get
            {
                // Looks up the current code in prgvar.OnkentesTipusok. FirstOrDefault gives null
                // when no entry matches.
                return prgvar.OnkentesTipusok.Where(b => b.Kod == m_OnkentesTipusKod).Select(b => b.Nev).FirstOrDefault();
            }
        }
        public override void BeginEdit()
        {
            // This method has no guard, so each call replaces the snapshot with the current
            // values.
            m_Cache = new Dolgonkent()
            {
                dolg_kod = m_Record.dolg_kod,
                donkent_azon = m_Record.donkent_azon,
                donkont_ig = m_Record.donkont_ig,
                donkont_tol = m_Record.donkont_tol,
                donkont_tagazon = m_Record.donkont_tagazon,
                onkent_azon = m_Record.onkent_azon
            };
        }

        public override void CancelEdit()
        {
            if (m_Cache == null)
                return;
            m_Record.dolg_kod = m_Cache.dolg_kod;
            m_Record.donkent_azon = m_Cache.donkent_azon;
            m_Record.donkont_ig = m_Cache.donkont_ig;
            m_Record.donkont_tol = m_Cache.donkont_tol;
            m_Record.donkont_tagazon = m_Cache.donkont_tagazon;
            m_Record.onkent_azon = m_Cache.onkent_azon;
            // The name and type are not part of the snapshot. They are derived again from the
            // restored id by the same rule as the constructor.
            if (m_Record.onkent_azon == 0)
            {
                m_OnkentesNev = string.Empty;
                m_OnkentesTipusKod = 0;
            }
            else
            {
                m_OnkentesNev = dbclient.OnkentesNev(m_Record.onkent_azon, ref m_OnkentesTipusKod);
            }
            m_Cache = null;
            FirePropertyChanged("OnkentesNev");
            FirePropertyChanged("OnkentesTipusNev");
            FirePropertyChanged("OnkentesTipusKod");
            FirePropertyChanged("OnkentIg");
            FirePropertyChanged("OnkentTol");
            FirePropertyChanged("OnkentTagAzon");
            // The full set of bound values is announced, so every control picks up the restored
            // state.
            FirePropertyChanged("OnkentesAzon");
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
        /// <summary>
        /// Returns true when all three checks pass. Outside edit mode that is always the case,
        /// because IsValid(string) returns null there.
        /// </summary>
        public bool IsValid()
        {
            return string.IsNullOrEmpty(IsValid("OnkentesNev")) &&
                string.IsNullOrEmpty(IsValid("OnkentTol")) &&
                string.IsNullOrEmpty(IsValid("OnkentIg"));
        }

        private string IsValid(string propertyName)
        {
            string msg = null;
            
            // Outside edit mode every property returns null. Errors therefore appear only once a
            // caller sets InEditMode.
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "OnkentesNev":
                        if (string.IsNullOrWhiteSpace(OnkentesNev))
                        {
                            msg = "Az önkéntes pénztár kitöltése kötelező!";
                        }
                        break;
                    case "OnkentTol":
                        if (OnkentTol == null)
                        {
                            msg = "Az önkéntes pénztár tagság kezdetét kötelező kitölteni!";
                        }
                        else
                        {
                            // The comparison is strict, so equal start and end dates pass. If the
                            // start is the 10th and the end the 5th of the same month, both
                            // OnkentTol and OnkentIg report an error. When the end is null there
                            // is no order check.
                            if ((OnkentIg != null) && (OnkentIg < OnkentTol))
                            {
                                msg = "Az önkéntes pénztár tagság kezdete nem lehet későbbi, mint az önkéntes pénztár tagság vége!";
                            }
                        }
                        break;
                    case "OnkentIg":
                        if ((OnkentIg != null) && (OnkentTol != null) && (OnkentIg < OnkentTol))
                        {
                            msg = "Az önkéntes pénztár tagság vége nem lehet korábbi, mint az önkéntes pénztár tagság kezdete!";
                        }
                        break;
                    default:
                        break;
                }
            }
            return msg;
        }

        /// <summary>
        /// No object-level error is reported; callers use the indexer or IsValid().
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
