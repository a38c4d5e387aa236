/*
 * Wraps an Adokedv entity for bound editing, with per-field change notifications, an undoable edit
 * and per-property validation. The first constructor builds a new record for one dolg_kod with
 * defaults and marks it with UjAdokedv. The second wraps an existing entity, and setters then
 * change that caller-held object directly. BeginEdit snapshots all thirteen entity fields,
 * CancelEdit writes them back and re-notifies every bound property, and EndEdit drops the
 * snapshot. Validation covers only the start and end dates. It checks their order and asks
 * dbclient.AdokedvIntben whether a date falls into another interval, but only while InEditMode is
 * true.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableAdokedvRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// The entity being edited in place; setters write into it immediately, so the snapshot is
        /// the only way back.
        /// </summary>
        private Adokedv m_Record;
        /// <summary>
        /// Holds the BeginEdit copy; null outside an edit.
        /// </summary>
        private Adokedv m_Cache;
        /// <summary>
        /// True only for records made by the DolgKod constructor; the other constructor clears it.
        /// </summary>
        private bool m_UjAdokedv;
        /// <summary>
        /// Gates all validation: IsValid returns null for every property while this is false. Only
        /// the InEditMode setter changes it; BeginEdit does not.
        /// </summary>
        bool m_InEditMode = false;
        private berdataprovider dbclient = null;

        public EditableAdokedvRecord(berdataprovider DBClient, int DolgKod)
        {
            dbclient = DBClient;

            // A new record starts valid from today with zero amounts; akedv_ig stays unset, so it
            // has no end date.
            m_Record = new Adokedv();
            m_Record.dolg_kod = DolgKod;
            m_Record.akedv_tol = DateTime.Today;
            m_Record.akedv_jar = 0;
            m_Record.akedv_igenybevett = 0;
            m_InEditMode = false;
            m_UjAdokedv = true;
        }

        public EditableAdokedvRecord(berdataprovider DBClient, Adokedv adokedv)
        {
            dbclient = DBClient;
            m_Record = adokedv;
            m_InEditMode = false;
            m_UjAdokedv = false;
        }

        /// <summary>
        /// Shared by all instances as the choice list for AdokedvIgenybeVevo; the Kod values 0, 1
        /// and 2 are the stored codes, and 2 is the one that makes VanTars true.
        /// </summary>
        static ObservableCollection<KodTablaClass> m_IgenybeVevoTipus =
            new ObservableCollection<KodTablaClass>()
            {
                new KodTablaClass(){ Kod = 0, Nev = "Teljes összeget a dolgozó veszi igénybe"},
                new KodTablaClass(){ Kod = 1, Nev = "Teljes összeget más veszi igénybe"},
                new KodTablaClass(){ Kod = 2, Nev = "Megosztva veszik igénybe"},
            };

        public bool InEditMode
        {
            get { return m_InEditMode; }
            set 
            {
                // Unlike the other setters there is no equality check, so assigning the same value
                // still notifies.
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public Adokedv Record
        {
            get { return m_Record; }
        }

        public static ObservableCollection<KodTablaClass> IgenybeVevoTipusok { get { return m_IgenybeVevoTipus; } }

        public bool UjAdokedv
        {
            get { return m_UjAdokedv; }
            set
            {
                if (m_UjAdokedv == value)
                    return;
                m_UjAdokedv = value;
                FirePropertyChanged("UjAdokedv");
            }
        }

        /// <summary>
        /// Read-only here; the value is still included in the snapshot and restored by CancelEdit.
        /// </summary>
        public int AdokedvAzon 
        {
            get { return m_Record.adokedv_azon; }
        }
        
        public DateTime AdokedvTol
        {
            get { return m_Record.akedv_tol; }
            set
            {
                if (m_Record.akedv_tol == value)
                    return;
                m_Record.akedv_tol = value;
                FirePropertyChanged("AdokedvTol");
            }
        }

        public DateTime? AdokedvIg
        {
            get { return m_Record.akedv_ig; }
            set
            {
                // Lifted nullable comparison: two nulls compare equal, so clearing an already
                // empty end date raises nothing.
                if (m_Record.akedv_ig == value)
                    return;
                m_Record.akedv_ig = value;
                FirePropertyChanged("AdokedvIg");
            }
        }

        public decimal? AdokedvJar
        {
            get { return m_Record.akedv_jar; }
            set
            {
                if (m_Record.akedv_jar == value)
                    return;
                m_Record.akedv_jar = value;
                FirePropertyChanged("AdokedvJar");
            }
        }

        public short AdokedvIgenybeVevo
        {
            get { return m_Record.akedv_igenybevevo; }
            set
            {
                if (m_Record.akedv_igenybevevo == value)
                    return;
                m_Record.akedv_igenybevevo = value;
                FirePropertyChanged("AdokedvIgenybeVevo");
                // VanTars is computed from this code, so it is re-notified with it.
                FirePropertyChanged("VanTars");
            }
        }

        public bool VanTars 
        { 
            get
            {
                // For example, code 2 gives true, while 0 or 1 gives false.
                return (m_Record.akedv_igenybevevo == 2);
            }
        }

        public decimal? AdokedvIgenybeVett
        {
            get { return m_Record.akedv_igenybevett; }
            set
            {
                if (m_Record.akedv_igenybevett == value)
                    return;
                m_Record.akedv_igenybevett = value;
                FirePropertyChanged("AdokedvIgenybeVett");
            }
        }

        public string AdokedvMegjegyzes
        {
            get { return m_Record.akedv_megj; }
            set
            {
                if (m_Record.akedv_megj == value)
                    return;
                m_Record.akedv_megj = value;
                FirePropertyChanged("AdokedvMegjegyzes");
            }
        }

        public string AdosTarsTitulus
        {
            get { return m_Record.akedv_tit; }
            set
            {
                if (m_Record.akedv_tit == value)
                    return;
                m_Record.akedv_tit = value;
                FirePropertyChanged("AdosTarsTitulus");
            }
        }

        public string AdosTarsVezeteknev
        {
            get { return m_Record.akedv_veznev; }
            set
            {
                if (m_Record.akedv_veznev == value)
                    return;
                m_Record.akedv_veznev = value;
                FirePropertyChanged("AdosTarsVezeteknev");
            }
        }

        public string AdosTarsUtonev1
        {
            get { return m_Record.akedv_unev1; }
            set
            {
                if (m_Record.akedv_unev1 == value)
                    return;
                m_Record.akedv_unev1 = value;
                FirePropertyChanged("AdosTarsUtonev1");
            }
        }

        public string AdosTarsUtonev2
        {
            get { return m_Record.akedv_unev2; }
            set
            {
                if (m_Record.akedv_unev2 == value)
                    return;
                m_Record.akedv_unev2 = value;
                FirePropertyChanged("AdosTarsUtonev2");
            }
        }

        public string AdosTarsAdojel
        {
            get { return m_Record.akedv_adojel; }
            set
            {
                if (m_Record.akedv_adojel == value)
                    return;
                m_Record.akedv_adojel = value;
                FirePropertyChanged("AdosTarsAdojel");
            }
        }

        #region IEditableObject interface
        public override void BeginEdit()
        {
            // Copies every field, including the ones without a wrapper property, so CancelEdit can
            // restore the whole entity.
            m_Cache = new Adokedv()
            {
                dolg_kod = m_Record.dolg_kod,
                adokedv_azon = m_Record.adokedv_azon,
                akedv_tol = m_Record.akedv_tol,
                akedv_ig = m_Record.akedv_ig,
                akedv_jar = m_Record.akedv_jar,
                akedv_igenybevevo = m_Record.akedv_igenybevevo,
                akedv_igenybevett = m_Record.akedv_igenybevett,
                akedv_megj = m_Record.akedv_megj,
                akedv_adojel = m_Record.akedv_adojel,
                akedv_tit = m_Record.akedv_tit,
                akedv_veznev = m_Record.akedv_veznev,
                akedv_unev1 = m_Record.akedv_unev1,
                akedv_unev2 = m_Record.akedv_unev2,
            };
        }

        /// <summary>
        /// Must follow BeginEdit, because m_Cache is read here without a check. InEditMode is left
        /// as it was.
        /// </summary>
        public override void CancelEdit()
        {
            // Copies the snapshot values back, so an outside reference to Record sees the restored
            // values.
            m_Record.dolg_kod = m_Cache.dolg_kod;
            m_Record.adokedv_azon = m_Cache.adokedv_azon;
            m_Record.akedv_tol = m_Cache.akedv_tol;
            m_Record.akedv_ig = m_Cache.akedv_ig;
            m_Record.akedv_jar = m_Cache.akedv_jar;
            m_Record.akedv_igenybevevo = m_Cache.akedv_igenybevevo;
            m_Record.akedv_igenybevett = m_Cache.akedv_igenybevett;
            m_Record.akedv_megj = m_Cache.akedv_megj;
            m_Record.akedv_adojel = m_Cache.akedv_adojel;
            m_Record.akedv_tit = m_Cache.akedv_tit;
            m_Record.akedv_veznev = m_Cache.akedv_veznev;
            m_Record.akedv_unev1 = m_Cache.akedv_unev1;
            m_Record.akedv_unev2 = m_Cache.akedv_unev2;
            m_Cache = null;
            // Notifications are raised only after every field is restored, so each binding reads a
            // consistent record; VanTars is included because akedv_igenybevevo may have changed.
            FirePropertyChanged("AdokedvTol");
            FirePropertyChanged("AdokedvIg");
            FirePropertyChanged("AdokedvJar");
            FirePropertyChanged("AdokedvIgenybeVevo");
            FirePropertyChanged("AdokedvIgenybeVett");
            FirePropertyChanged("AdokedvMegjegyzes");
            FirePropertyChanged("AdosTarsAdojel");
            FirePropertyChanged("AdosTarsTitulus");
            FirePropertyChanged("AdosTarsVezeteknev");
            FirePropertyChanged("AdosTarsUtonev1");
            FirePropertyChanged("AdosTarsUtonev2");
            FirePropertyChanged("VanTars");
        }

        public override void EndEdit()
        {
            // Commits by doing nothing to the record; the values were already written by the
            // setters.
            m_Cache = null;
        }
        #endregion

        #region IDataInfoError interface
        /// <summary>
        /// Returns the error text for the bound property, or null when there is none.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }

        /// <summary>
        /// Checks only the two date properties; outside edit mode both return null, so the result
        /// is true.
        /// </summary>
        public bool IsValid()
        {
            return (string.IsNullOrEmpty(IsValid("AdokedvTol")) &&
                string.IsNullOrEmpty(IsValid("AdokedvIg")));
        }

        /// <summary>
        /// Returns a message or null; property names other than the two date ones always return
        /// null.
        /// </summary>
        private string IsValid(string propertyName)
        {
            string sResult = null;
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "AdokedvTol":
                        if (AdokedvTol == null)
                        {
                            sResult = "Az adókedvezmény érvényességének kezdetét kötelező kitölteni!";
                        }
                        else
                        {
                            // For example, an end date one day before the start sets the ordering
                            // message.
                            if ((AdokedvIg != null) && (AdokedvIg < AdokedvTol))
                            {
                                sResult = "Az adókedvezmény érvényességének kezdete nem lehet későbbi, mint az adókedvezmény érvényességének vége!";
                            }
                            // Runs even when the ordering message was set, and because both assign
                            // sResult, an overlap result replaces the ordering message.
                            if (dbclient.AdokedvIntben(m_Record.dolg_kod, m_Record.adokedv_azon, AdokedvTol))
                            {
                                sResult = "Az érvényesség kezdete beleesik egy korábbi intervallumba";
                            }
                        }
                        break;
                    case "AdokedvIg":
                        // With both dates present their order is checked; the overlap query for
                        // the end date runs when the end date is given and not before the start.
                        if ((AdokedvIg != null) && (AdokedvTol != null))
                        {
                            if (AdokedvIg < AdokedvTol)
                            {
                                sResult = "Az adókedvezmény érvényességének vége nem lehet korábbi, mint az adókedvezmény érvényességének kezdete!";
                            }
                        }
                        // The overlap query is skipped when an ordering error was already found,
                        // and also when there is no end date.
                        if ((sResult == null) && (AdokedvIg != null))
                        {
                            // The cast is sound because the end date was checked as non-null just
                            // above.
                            if (dbclient.AdokedvIntben(m_Record.dolg_kod, m_Record.adokedv_azon, (DateTime)(AdokedvIg)))
                            {
                                sResult = "Az érvényesség vége beleesik egy korábbi intervallumba";
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            return sResult;
        }

        /// <summary>
        /// Always null, so only per-property errors reach the view.
        /// </summary>
        public string Error
        {
            get { return null; }
        }
        #endregion
    }
}
