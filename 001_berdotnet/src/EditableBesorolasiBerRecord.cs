/*
 * Wraps one Besber row for editing in a bound view, with change-notifying properties,
 * IDataErrorInfo messages and a snapshot for cancelling. TipusNev looks Tipus up in the shared
 * prgvar.BesorolasiberTipusok table, and DevrovNevMegjel shows "HUF" when devrovnev is empty.
 * BeginEdit, CancelEdit and EndEdit manage only m_Cache. Validation depends on m_InEditMode, which
 * changes only through the InEditMode property, so a caller must set it for messages to appear.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace berdotnet
{
    public class EditableBesorolasiBerRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// The wrapped row. Record returns this same instance, so its holders see the edits.
        /// </summary>
        private Besber m_Record;
        /// <summary>
        /// Snapshot of the five fields BeginEdit copies; its being non-null marks an edit in
        /// progress.
        /// </summary>
        private Besber m_Cache;
        /// <summary>
        /// True only for rows built by the DolgAlkId constructor; it enables the duplicate-date
        /// check in IsValid.
        /// </summary>
        private bool m_UjBesorolasiBer;

        private bool m_InEditMode = false;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Set in the constructor when an existing row has a nonempty devrovnev. Later DevrovNev
        /// changes do not update it.
        /// </summary>
        private bool m_DevizatRogzit = false;

        /// <summary>
        /// A new row starts today with tipus 0, ber 0 and an empty devrovnev, which DevrovNevMegjel
        /// shows as "HUF".
        /// </summary>
        public EditableBesorolasiBerRecord(berdataprovider DBClient, int DolgAlkId)
        {
            dbclient = DBClient;
            m_Record = new Besber();
            m_Record.dolg_alk_id = DolgAlkId;
            m_Record.kezd_dat = DateTime.Today;
            m_Record.tipus = 0;
            m_Record.ber = 0;
            m_Record.devrovnev = string.Empty;
            m_InEditMode = false;
            m_UjBesorolasiBer = true;
        }

        public EditableBesorolasiBerRecord(berdataprovider DBClient, Besber bber)
        {
            dbclient = DBClient;
            m_Record = bber;
            m_InEditMode = false;
            m_UjBesorolasiBer = false;
            // New rows never take this branch, so they start with DevizatRogzit false.
            if (!String.IsNullOrEmpty(m_Record.devrovnev)) {
                m_DevizatRogzit = true;
            }
        }

        public bool DevizatRogzit {
            get { return m_DevizatRogzit; }
            set
            {
                if (m_DevizatRogzit == value)
                    return;
                m_DevizatRogzit = value;
                FirePropertyChanged("DevizatRogzit");
            }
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

        public Besber Record
        {
            get
            {
                return m_Record;
            }
        }


        public Besber Cache
        {
            get
            {
                return m_Cache;
            }
        }

        /// <summary>
        /// Static passthrough, so every instance binds to the same prgvar collection.
        /// </summary>
        public static ObservableCollection<KodTablaClass> BesorolasiberTipusok {
            get { 
                return prgvar.BesorolasiberTipusok; 
            }

        }

        public bool UjBesorolasiBer
        {
            get
            {
                return m_UjBesorolasiBer;
            }
            set
            {
                if (m_UjBesorolasiBer == value)
                    return;
                m_UjBesorolasiBer = value;
                FirePropertyChanged("UjBesorolasiBer");
            }
        }

        public DateTime Kezddat
        {
            get { return m_Record.kezd_dat;  }
            set {
                if (m_Record.kezd_dat == value)
                    return;
                m_Record.kezd_dat = value;
                FirePropertyChanged("Kezddat");
            }
        }

        public Int16 Tipus
        {
            get { return m_Record.tipus; }
            set
            {
                if (m_Record.tipus == value)
                    return;
                m_Record.tipus = value;
                FirePropertyChanged("Tipus");
                // TipusNev is derived from tipus, so it is notified here as well.
                FirePropertyChanged("TipusNev");
            }
        }

        /// <summary>
        /// Linear search by code that stops at the first match; an unknown code gives an empty
        /// string.
        /// </summary>
        public string TipusNev {
            get
            {
              string tipusnev="";
              foreach (KodTablaClass kt in prgvar.BesorolasiberTipusok) {
                if ( (kt.Kod == m_Record.tipus) ){
                    tipusnev = kt.Nev;
                    break;
                }
              }
              return (tipusnev);
            }
        }

        public int DolgAlkId
        {
            get { return m_Record.dolg_alk_id; }
        }

        public decimal? Ber
        {
            get { return m_Record.ber; }
            set
            {
                if (m_Record.ber == value)
                    return;
                m_Record.ber = value;
                FirePropertyChanged("Ber");
            }
        }

        public string DevrovNev
        {
            get { return m_Record.devrovnev; }
            set
            {
                if (m_Record.devrovnev == value)
                    return;
                m_Record.devrovnev = value;
                FirePropertyChanged("DevrovNev");
                // The display name depends on devrovnev, including the fallback when it becomes
                // empty.
                FirePropertyChanged("DevrovNevMegjel");
            }
        }

        /// <summary>
        /// Display fallback only; the stored devrovnev stays empty.
        /// </summary>
        public string DevrovNevMegjel
        {
            get
            {
                if (!String.IsNullOrEmpty(m_Record.devrovnev)) {
                    return (m_Record.devrovnev);
                }
                else {
                    return ("HUF");
                }
            }
        }
         /// <summary>
         /// A second call while a snapshot exists keeps the first snapshot.
         /// </summary>
         public override void BeginEdit()
        {
            if (m_Cache != null)
                return;
            m_Cache = new Besber()
            {
                dolg_alk_id = m_Record.dolg_alk_id,
                kezd_dat = m_Record.kezd_dat,
                tipus = m_Record.tipus,
                ber = m_Record.ber,
                devrovnev = m_Record.devrovnev
            };
        }

        public override void CancelEdit()
        {
            // Without a snapshot there is nothing to restore, so the call does nothing.
            if (m_Cache == null)
                return;
            m_Record.dolg_alk_id = m_Cache.dolg_alk_id;
            m_Record.kezd_dat = m_Cache.kezd_dat;
            m_Record.tipus = m_Cache.tipus;
            m_Record.ber = m_Cache.ber;
            m_Record.devrovnev = m_Cache.devrovnev;
            m_Cache = null;
            // Bindings re-read the restored fields and the derived DevrovNevMegjel; m_InEditMode
            // is left as it was.
            FirePropertyChanged("Tipus");
            FirePropertyChanged("Kezddat");
            FirePropertyChanged("Ber");
            FirePropertyChanged("DevrovNev");
            FirePropertyChanged("DevrovNevMegjel");
        }

        /// <summary>
        /// Keeps the edits in m_Record and drops the snapshot; m_InEditMode is not touched.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
        }

        /// <summary>
        /// IDataErrorInfo lookup used by bindings; null or empty means no error.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }

        /// <summary>
        /// The &amp;&amp; stops at the first failing field. On failure, both fields are re-notified
        /// so bindings re-read their messages.
        /// </summary>
        public new bool IsValid()
        {
            bool ret = (
                String.IsNullOrEmpty(IsValid("Kezddat")) &&
                String.IsNullOrEmpty(IsValid("Ber"))
                );
            if (!ret)
            {
                FirePropertyChanged("Kezddat");
                FirePropertyChanged("Ber");
            }
            return ret;
        }

        /// <summary>
        /// Returns a message only in edit mode and only for Kezddat and Ber; every other case gives
        /// null.
        /// </summary>
        private string IsValid(string propertyName)
        {
            string ret = null;
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "Kezddat":
                        if (Kezddat== null)
                        {
                            ret = "Az érvényesség kezdetét kötelező kitölteni!";
                        }
                        else
                        {
                            // Only new rows are checked with dbclient.BesberExists, so an existing
                            // row can change its date without this check.
                            if (UjBesorolasiBer)
                            {
                                if (dbclient.BesberExists(m_Record.dolg_alk_id, Kezddat))
                                {
                                    ret = "Ilyen dátummal már adott meg besorolási bért!";
                                }
                            }
                        }
                       break;
                    case "Ber":
                        // An empty wage is rejected, as are zero and negative values.
                        if (Ber == null || Ber <= 0)
                        {
                            ret = "Hibás besorolási bér!";
                        }
                        break;
                }
            }
            return (ret);
        }

        public string Error
        {
            get { throw new NotImplementedException(); }
        }

    }
}
