/*
 * Wraps a Tamtanf row for editing in a bound form. Its properties read and write the wrapped
 * object and notify only when a value actually changes. One constructor builds a new row for a
 * given btam_id starting today; the other wraps an existing Tamtanf and edits that same instance.
 * BeginEdit copies the fields into Cache, CancelEdit writes them back and clears it, and EndEdit
 * only clears it. While InEditMode is true, validation checks the date order, a non-blank
 * description and a non-zero hour count.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableTamogatottTanfolyamRecord : ModelBase, IEditableObject, IDataErrorInfo
             {
        private Tamtanf m_Record;
        private Tamtanf m_Cache;
        private bool m_UjTamtanf;
        private bool m_InEditMode = false;
        // Az adatbáziskapcsolat
        private berdataprovider dbclient = null;

        /// <summary>
        /// Marks the row as new through UjTamtanf and sets the start date to today. tanf_id is not
        /// assigned here.
        /// </summary>
        public EditableTamogatottTanfolyamRecord(berdataprovider DBClient, int BertamId) 
        {
            dbclient = DBClient;
            m_Record = new Tamtanf();
            m_Record.btam_id = BertamId;
            m_Record.tanf_naptol = DateTime.Today;
            m_InEditMode = false;
            m_UjTamtanf = true;
        }

        /// <summary>
        /// Keeps a reference to ttanf, so every edit changes the caller's object directly.
        /// </summary>
        public EditableTamogatottTanfolyamRecord(berdataprovider DBClient, Tamtanf ttanf)
        {
            dbclient = DBClient;
            m_Record = ttanf;
            m_InEditMode = false;
            m_UjTamtanf = false;
        }

        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public Tamtanf Record
        {
            get { return m_Record; }
        }

        /// <summary>
        /// The snapshot from BeginEdit, or null outside an edit.
        /// </summary>
        public Tamtanf Cache
        {
            get { return m_Cache; }
        }

        public bool UjTamtanf
        {
            get { return m_UjTamtanf; }
            set
            {
                if (m_UjTamtanf == value)
                    return;
                m_UjTamtanf = value;
                FirePropertyChanged("UjTamtanf");
            }
        }

        /// <summary>
        /// Changing one date does not re-notify the other, so the paired date error refreshes when
        /// that field is next queried or when IsValid() fails.
        /// </summary>
        public DateTime TanfNaptol
        {
            get { return m_Record.tanf_naptol; }
            set
            {
                if (m_Record.tanf_naptol == value)
                    return;
                m_Record.tanf_naptol = value;
                FirePropertyChanged("TanfNaptol");
            }
        }

        public DateTime? TanfNapig
        {
            get { return m_Record.tanf_napig; }
            set
            {
                if (m_Record.tanf_napig == value)
                    return;
                m_Record.tanf_napig = value;
                FirePropertyChanged("TanfNapig");
            }
        }

        public String TanfLeir
        {
            get { return m_Record.tanf_leir; }
            set
            {
                if (m_Record.tanf_leir == value)
                    return;
                m_Record.tanf_leir = value;
                FirePropertyChanged("TanfLeir");
            }
        }

        public decimal? TeljesitettOra
        {
            get { return m_Record.tanf_teljora; }
            set
            {
                if (m_Record.tanf_teljora == value)
                    return;
                m_Record.tanf_teljora = value;
                FirePropertyChanged("TeljesitettOra");
            }
        }

        #region IEditableObject Members

        /// <summary>
        /// Each call takes a fresh snapshot of the current values, even when already in edit mode.
        /// No property notifications are raised, so errors show once a field is re-queried.
        /// </summary>
        public override void BeginEdit()
        {
            m_Cache = new Tamtanf()
            {
                btam_id = m_Record.btam_id,
                tanf_id = m_Record.tanf_id,
                tanf_leir = m_Record.tanf_leir,
                tanf_naptol = m_Record.tanf_naptol,
                tanf_napig = m_Record.tanf_napig,
                tanf_teljora = m_Record.tanf_teljora
            };

            InEditMode = true; 
        }

        /// <summary>
        /// Copies the snapshot back into Record, so the original Tamtanf instance passed in loses
        /// the cancelled edits.
        /// </summary>
        public override void CancelEdit()
        {
            // A preceding BeginEdit is required, because m_Cache is read here without a null
            // check.
            m_Record.btam_id = m_Cache.btam_id;
            m_Record.tanf_id = m_Cache.tanf_id;
            m_Record.tanf_leir = m_Cache.tanf_leir;
            m_Record.tanf_naptol = m_Cache.tanf_naptol;
            m_Record.tanf_napig = m_Cache.tanf_napig;
            m_Record.tanf_teljora = m_Cache.tanf_teljora;
            m_Cache = null;
            InEditMode = false;
            // These notifications go out after edit mode is off, so bound controls receive null
            // errors and clear their messages.
            FirePropertyChanged("TanfNaptol");
            FirePropertyChanged("TanfNapig");
            FirePropertyChanged("TanfLeir");
            FirePropertyChanged("TeljesitettOra");
        }

        public override void EndEdit()
        {
            m_Cache = null;
            InEditMode = false; 
        }

        #region IDataErrorInfo Members

        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        /// <summary>
        /// Stops at the first failing property. On any failure it re-notifies all four, so every
        /// bound field re-queries and shows its own message. For example, a blank TanfLeir combined
        /// with a reversed date range stops at TanfNaptol, yet both messages appear after the
        /// notifications.
        /// </summary>
        public bool IsValid() 
        {
           bool ret = (String.IsNullOrEmpty(IsValid("TanfNaptol")) &&
                    String.IsNullOrEmpty(IsValid("TanfNapig")) &&
                    String.IsNullOrEmpty(IsValid("TanfLeir")) &&
                    String.IsNullOrEmpty(IsValid("TeljesitettOra")));
           if (!ret)
           {
               FirePropertyChanged("TanfNaptol");
               FirePropertyChanged("TanfNapig");
               FirePropertyChanged("TanfLeir");
               FirePropertyChanged("TeljesitettOra");
           }
           return ret;
        }
        private string IsValid(string propertyName)
        {
            string error = null;
            if (m_InEditMode)
            {
                 switch (propertyName)
                {
                    // Both date cases test the same condition, so a reversed range flags both
                    // fields, each with its own wording. A null end date or equal start and end
                    // dates pass.
                    case "TanfNaptol":
                        if ((TanfNapig != null) && ((DateTime)TanfNapig < TanfNaptol))
                        {
                            error = "A tanfolyam kezdete nem lehet későbbi, mint a tanfolyam vége!";
                        }
                        
                        break;

                    case "TanfNapig":
                        if ((TanfNapig != null) && ((DateTime)TanfNapig < TanfNaptol))
                        {
                            error = "A tanfolyam vége nem lehet korábbi, mint a tanfolyam kezdete!";
                        }
                        break;

                    case "TanfLeir":
                        if (String.IsNullOrWhiteSpace(TanfLeir))
                        {
                            error = "A tanfolyam megnevezését, leírását kötelező megadni!";
                        }
                        break;

                    case "TeljesitettOra":
                        // Null and 0 fail; any other value passes.
                        if (TeljesitettOra == null || TeljesitettOra == 0)
                        {
                            error = "A teljesített órák megadása kötelező!";
                        }
                        break;

                }
            }
            return error;
        }
        #endregion
        #region IDataErrorInfo Members

        /// <summary>
        /// Always null; only per-property errors from the indexer are reported.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        #endregion

        #endregion

    }
}
