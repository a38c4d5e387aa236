/*
 * Wraps one DolgAlkMunkakor record for editing in a bound view, and keeps a display name in step
 * with its munkak_kod through berdataprovider lookups in both directions. Setting MunkakorKod
 * fetches the matching name, and setting MunkakorNev fetches the matching code; each setter raises
 * notifications for the properties that depend on it. BeginEdit copies the record fields and the
 * name, CancelEdit restores them and EndEdit discards the copy. Validation runs only in edit mode
 * and asks the provider whether a code exists and, for new records, whether the start date is
 * already taken.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableDolgAlkMunkakorRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        // saját DolgAlkMunkakor rekord
        private DolgAlkMunkakor m_Record;

        // Cache
        private DolgAlkMunkakor m_Cache;

        // átmeneti m_Record nulláza
        private bool m_UjMunkakor;

        /// <summary>
        /// Gates validation, and also feeds MunkakorNevBeker, which can be true only while this is
        /// set.
        /// </summary>
        private bool m_InEditMode = false;

        private String m_MunkakorNev = "";

        private String m_CacheMunkakorNev = "";

        private berdataprovider dbclient = null;

        // az új üres EditableDolgAlkMunkakorRecord rekord konstruktora
        public EditableDolgAlkMunkakorRecord(berdataprovider DBClient, int DolgAlkId)
        {
            dbclient = DBClient;
            m_Record = new DolgAlkMunkakor();
            m_Record.dolg_alk_id = DolgAlkId;
            m_Record.kezd_dat = System.DateTime.Today;
            m_InEditMode = false;   // megpróbáltam 1-re állítani, 
                                    //de a DolgAlkMunkakorView nem jelenik meg az EditMode alatt
            m_UjMunkakor = true;
            // Code and name start empty, so a new record shows the name prompt once edit mode is
            // on; for example, a new record for DolgAlkId 5 has code "" and name "", which makes
            // MunkakorNevBeker true.
            m_Record.munkak_kod = string.Empty;
            m_MunkakorNev = string.Empty;
        }

        // az meglévő DolgAlkMunkakor rekord kezelése
        public EditableDolgAlkMunkakorRecord(berdataprovider DBClient, DolgAlkMunkakor mkor)
        {
            dbclient = DBClient;
            m_Record = mkor;
            m_InEditMode = false;
            m_UjMunkakor = false;
            // The name is fetched from the provider only for a non-blank code; a null or
            // whitespace code gives an empty name without any call.
            m_MunkakorNev =  string.IsNullOrWhiteSpace(m_Record.munkak_kod) ? "" : dbclient.MunkakorNev(m_Record.munkak_kod);
        }

        // szerkesztési mód, automatikus értékadás m_Record-hoz, ha true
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

        // EditálandóDolgAlkMunkakor objektum itt
        public DolgAlkMunkakor Record
        {
            get
            {
                return m_Record;
            }
        }

        public DolgAlkMunkakor Cache
        {
            get
            {
                // Holds the snapshot only during an edit; it is null before the first BeginEdit
                // and after each EndEdit or CancelEdit.
                return m_Cache;
            }
        }

        public bool UjMunkakor
        {
            get
            {
                return (m_UjMunkakor);
            }
            set
            {
                if (m_UjMunkakor == value) return;
                m_UjMunkakor = value;
                FirePropertyChanged("UjMunkakor");
            }
        }

        public DateTime Kezddat
        {
            get
            {
                return m_Record.kezd_dat;
            }
            set
            {
                if (m_Record.kezd_dat == value) return;
                m_Record.kezd_dat = value;
                FirePropertyChanged("Kezddat");
            }
        }

        public Int32 DolgAlkId
        {
            get
            {
                return m_Record.dolg_alk_id;
            }
        }
        public string MunkakorKod
        {
            get
            {
                return m_Record.munkak_kod;
            }
            set
            {
                if (m_Record.munkak_kod == value) return;
                m_Record.munkak_kod = value;
                // Example: setting "A1" looks up its name and notifies the code, the name and
                // MunkakorNevBeker, which turns false because the code is no longer blank; setting
                // " " clears the name without a lookup.
                m_MunkakorNev = string.IsNullOrWhiteSpace(m_Record.munkak_kod) ? "" : dbclient.MunkakorNev(m_Record.munkak_kod);
                FirePropertyChanged("MunkakorKod");
                FirePropertyChanged("MunkakorNev");
                FirePropertyChanged("MunkakorNevBeker");
            }
        }
        // fordított munkakorkod-megadás megnevezésből

        public string MunkakorNev
        {
            get
            {
                return m_MunkakorNev;
            }
            set
            {
                if (m_MunkakorNev == value) return;
                m_MunkakorNev = value;
                // A blank name leaves the code as it was, so clearing the name does not clear
                // munkak_kod; a non-blank name replaces the code with whatever the provider
                // returns for it.
                if (!string.IsNullOrWhiteSpace(m_MunkakorNev)) m_Record.munkak_kod = dbclient.MunkakorKod(m_MunkakorNev);
                FirePropertyChanged("MunkakorKod");
                FirePropertyChanged("MunkakorNev");
            }
        }
        public bool MunkakorNevBeker
        {
            get
            {
                // Both conditions must hold, so outside edit mode the prompt stays false even when
                // the code is blank.
                return string.IsNullOrWhiteSpace(m_Record.munkak_kod) && m_InEditMode;
            }
        }
        #region IEditableObject

        public override void BeginEdit()
        {
            // The copy holds only the record fields; the name is kept separately in m_CacheMunkakorNev.
            m_CacheMunkakorNev = m_MunkakorNev;
            m_Cache = new DolgAlkMunkakor() {
                dolg_alk_id = this.m_Record.dolg_alk_id,
                kezd_dat = this.m_Record.kezd_dat,
                munkak_kod = this.m_Record.munkak_kod
            };
        }

        public override void CancelEdit()
        {
            // The copied fields and name are written back into the record, and the four
            // notifications that follow make the bindings reread the start date, code, name and
            // name-prompt flag.
            m_Record.dolg_alk_id = m_Cache.dolg_alk_id;
            m_Record.kezd_dat = m_Cache.kezd_dat;
            m_Record.munkak_kod = m_Cache.munkak_kod;
            m_MunkakorNev = m_CacheMunkakorNev;
            m_Cache = null;

            FirePropertyChanged("Kezddat");
            FirePropertyChanged("MunkakorKod");
            FirePropertyChanged("MunkakorNev");
            FirePropertyChanged("MunkakorNevBeker");
        }

        public override void EndEdit()
        {
            // Commits by dropping the snapshot, because the edits already live in m_Record and
            // m_MunkakorNev.
            m_Cache = null;
        }
        #endregion

        #region IDataErrorInfo

        public String this[String propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }

        public bool IsValid()
        {
            bool ret;
            // Only the start date and the code count here; the indexer's MunkakorNev rule does not
            // affect this result.
            ret = string.IsNullOrEmpty(IsValid("Kezddat")) &&
                    string.IsNullOrEmpty(IsValid("MunkakorKod")); ;
            // On failure, these notifications make bindings query the indexer again, so error text
            // appears even on fields the user never touched.
            if (!ret)
            {
                FirePropertyChanged("Kezddat");
                FirePropertyChanged("MunkakorKod");
                FirePropertyChanged("MunkakorNev");
                FirePropertyChanged("MunkakorNevBeker");
            }
            return ret;
        }

        private String IsValid(String propertyName)
        {
            String Result = null;

            if (m_InEditMode == true)
            {
                switch (propertyName)
                {
                    case "Kezddat":
                        if (Kezddat == null)
                        {
                            Result = "Az érvényesség kezdetét kötelező kitölteni!";
                        }
                        else
                        {
                            // The duplicate-date query runs only for new records. Example: a new
                            // entry for DolgAlkId 5 dated today is rejected if the provider
                            // reports an entry for 5 on that date.
                            if (UjMunkakor)
                            {
                                if (dbclient.DolgALkMunkakorExists(m_Record.dolg_alk_id, Kezddat))
                                {
                                    Result = "Ilyen dátummal már adott meg munkaköri besorolást!";
                                }
                            }
                        }
                        break;
                    case "MunkakorNev":
                        if (string.IsNullOrWhiteSpace(MunkakorNev))
                        {
                            Result = "A munkaköri besorolás megadása kötelező!";
                        }
                        break;
                    case "MunkakorKod":
                        // Each evaluation calls the provider, so every binding refresh of
                        // MunkakorKod costs one lookup.
                        if (!dbclient.MunkakorExists(MunkakorKod))
                        {
                            Result = "Nem létező munkaköri besorolás";
                        }
                        break;
                }
            }
            return Result;


        }

        public string Error
        {
            get
            {
                // Errors are reported per property through the indexer; the object-level error is
                // always null.
                return null;
            }
        }

        #endregion IDataErrorInfo



    }
}
