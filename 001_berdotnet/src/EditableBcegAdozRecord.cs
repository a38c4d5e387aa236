/*
 * Wraps one company taxation record so an editing view can bind to it, raising change
 * notifications for each exposed field and resolving the taxation type code to a display name from
 * the shared code list. Edits write straight into the wrapped record. BeginEdit snapshots the four
 * editable fields, CancelEdit restores them in place and EndEdit drops the snapshot. Validation is
 * reported through the indexer and runs only while InEditMode is set, which the BeginEdit/EndEdit
 * pair never changes.
 */
using System;
using System.Collections.ObjectModel;

namespace berdotnet
{
    public class EditableBcegAdozRecord : ModelBase, System.ComponentModel.IEditableObject, System.ComponentModel.IDataErrorInfo
    {
        private Bcegadoz m_Record;
        /// <summary>
        /// Snapshot taken by BeginEdit; null outside an edit session.
        /// </summary>
        private Bcegadoz m_Cache;
        /// <summary>
        /// True when the wrapper was built around a freshly created record rather than an existing
        /// one.
        /// </summary>
        private bool m_UjAdozmod;

        private bool m_InEditMode = false;
        private berdataprovider dbclient = null;

        /// <summary>
        /// A new record starts with its start date set to the current moment and the sick-KATA
        /// field at zero.
        /// </summary>
        public EditableBcegAdozRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new Bcegadoz();
            m_Record.adoz_tol = DateTime.Now;
            m_InEditMode = false;
            m_UjAdozmod = true;
            m_Record.adoz_betegKATA = 0;
        }

        /// <summary>
        /// Keeps the caller's instance, so every edit through this wrapper is visible to anyone
        /// else holding that object.
        /// </summary>
        public EditableBcegAdozRecord(berdataprovider DBClient, Bcegadoz cadoz)
        {
            dbclient = DBClient;
            m_Record = cadoz;
            m_InEditMode = false;
            m_UjAdozmod = false;
        }

        /// <summary>
        /// Only this flag gates validation; BeginEdit does not set it, so callers must switch it on
        /// themselves.
        /// </summary>
        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        #region Adózás
        public static ObservableCollection<KodTablaClass> AdozModok
        {
            get { return prgvar.CegAdozTipusok; }
        }

        public Bcegadoz Record
        {
            get { return m_Record; }
        }

        public bool UjAdozmod
        {
            get { return m_UjAdozmod; }
            set
            {
                if(m_UjAdozmod == value) return;
                m_UjAdozmod = value;
                FirePropertyChanged("UjAdozmod");
            }
        }

        public Int16 AdozBetegKATA
        {
            get { return m_Record.adoz_betegKATA; }
            set
            {
                if (m_Record.adoz_betegKATA == value) return;
                m_Record.adoz_betegKATA = value;
                FirePropertyChanged("AdozBetegKATA");
            }
        }

        /// <summary>
        /// Derived from AdozTipus, so the AdozTipus setter raises its change event.
        /// </summary>
        public bool KATAS
        {
            get { return m_Record.adoz_tipus == 1; }
        }

        public Int16 AdozTipus
        {
            get { return m_Record.adoz_tipus; }
            set
            {
                if (m_Record.adoz_tipus == value) return;
                m_Record.adoz_tipus = value;
                
                // The sick-KATA value applies only while the type is 1, the same test KATAS uses,
                // so any other type resets it to zero.
                if(m_Record.adoz_tipus != 1) { m_Record.adoz_betegKATA = 0; }

                FirePropertyChanged("AdozTipus");
                FirePropertyChanged("AdozTipusNev");
                FirePropertyChanged("KATAS");
            }
        }

        public string AdozTipusNev
        {
            get
            {
                string jelenlegi = "";

                // Linear scan of the shared list: the first matching code wins, and an unknown
                // code yields an empty string.
                foreach (KodTablaClass k in prgvar.CegAdozTipusok)
                {
                    if (k.Kod == m_Record.adoz_tipus)
                    {
                        jelenlegi = k.Nev;
                        break;
                    }
                }

                return jelenlegi;
            }
        }

        /// <summary>
        /// False when no start date is stored, the case AdozTolNev shows as the founding-date
        /// label.
        /// </summary>
        public bool AdozTolRogzit { 
            get { return m_Record.adoz_tol.HasValue; } 
        }

        public DateTime? AdozTol
        {
            get { return m_Record.adoz_tol; }
            set
            {
                if (m_Record.adoz_tol == value) return;
                m_Record.adoz_tol = value;
                FirePropertyChanged("AdozTol");
                FirePropertyChanged("AdozTolNev");
            }
        }

        public string AdozTolNev
        {
            // A null date shows a fixed label; otherwise the date appears as four-digit year,
            // month and day separated by dots.
            get { return m_Record.adoz_tol == null ? "Cégalapítás dátuma" : m_Record.adoz_tol.Value.ToString("yyyy.MM.dd"); }
        }
        #endregion

        public override void BeginEdit()
        {
            // Copies the four edited fields into a fresh object, so later setter calls cannot
            // reach the snapshot.
            m_Cache = new Bcegadoz
            {
                adoz_azon = m_Record.adoz_azon,
                adoz_tipus = m_Record.adoz_tipus,
                adoz_tol = m_Record.adoz_tol,
                adoz_betegKATA = m_Record.adoz_betegKATA,
            };
        }

        public override void CancelEdit()
        {

            // Copies the snapshot back, so Record returns the same instance after a cancel.
            // CancelEdit assumes BeginEdit ran first.
            m_Record.adoz_azon = m_Cache.adoz_azon;
            m_Record.adoz_tipus = m_Cache.adoz_tipus;
            m_Record.adoz_tol = m_Cache.adoz_tol;
            m_Record.adoz_betegKATA = m_Cache.adoz_betegKATA;
            m_Cache = null;

            // Every derived property is announced as well, because restoring the fields bypasses
            // the setters that normally raise these events.
            FirePropertyChanged("AdozTol");
            FirePropertyChanged("AdozTolNev");
            FirePropertyChanged("AdozTipus");
            FirePropertyChanged("AdozTipusNev");
            FirePropertyChanged("AdozTolRogzit");
            FirePropertyChanged("AdozBetegKATA");
            FirePropertyChanged("KATAS");
        }

        public override void EndEdit()
        {
            // Changes already written to the record stay; only the snapshot is discarded.
            m_Cache = null;
        }

        #region IDataErrorInfo Members

        public string this[string propertyName]
        { 
            get { return IsValid(propertyName); }
        }

        public bool IsValid()
        {
            // Checks only the start date, so the result is true whenever edit mode is off.
            return String.IsNullOrEmpty(IsValid("AdozTol"));
        }
        private string IsValid(string propertyName)
        {
            string errMsg = null;
            // Outside edit mode every property reports null, meaning no error.
            if (m_InEditMode )
            {
                switch (propertyName)
                {
                    case "AdozTol":
                        if (!AdozTol.HasValue)
                        {
                            errMsg = "Az adózás mód kezdetét kötelező megadni!";
                        }
                        break;
                }
            }
            return errMsg;
        }

        public string Error
        {
            // Whole-object errors are never reported; per-property messages come only from the
            // indexer.
            get { return null; }
        }
        #endregion
    }
}
