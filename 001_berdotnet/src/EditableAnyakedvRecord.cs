/*
 * Wraps one AnyaKedv allowance period of an employee (start, optional end, note) for editing in a
 * bound view, with per-field validation. The first constructor creates a new period starting
 * today, and the second wraps an existing one. BeginEdit snapshots every field and sets
 * InEditMode. EndEdit drops the snapshot, CancelEdit restores it, and both clear InEditMode.
 * Validation runs only while InEditMode is true. It checks start and end order, and asks the data
 * provider and the employee's period list about overlaps.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableAnyakedvRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private AnyaKedv m_Record;
        private AnyaKedv m_Cache;
        private bool m_UjAnyakedv;
        private bool m_InEditMode = false;
        private berdataprovider dbclient = null;
        public EditableAnyakedvRecord(berdataprovider DBClient, int DolgKod)
        {
            dbclient = DBClient;
            m_Record = new AnyaKedv();
            m_Record.dolg_kod = DolgKod;
            // A new period defaults to starting today, so AnyakedvTol holds a value before the
            // user enters one.
            m_Record.akedv_tol = DateTime.Today;
            m_InEditMode = false;
            m_UjAnyakedv = true;
        }
        public EditableAnyakedvRecord(berdataprovider DBClient, AnyaKedv anyakedv)
        {
            dbclient = DBClient;
            m_Record = anyakedv;
            m_InEditMode = false;
            m_UjAnyakedv = false;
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

        public AnyaKedv Record
        {
            get { return m_Record; }
        }

        public bool UjAnyakedv
        {
            get { return m_UjAnyakedv; }
            set
            {
                if (m_UjAnyakedv == value) return;
                m_UjAnyakedv = value;
                FirePropertyChanged("UjAnyakedv");
            }
        }

        public int AnyakedvAzon
        {
            // Read only here; this id is also what the overlap checks pass along to tell this
            // period apart from the employee's others.
            get { return m_Record.anyakedv_azon; }

        }
        public DateTime AnyakedvTol
        {
            get { return m_Record.akedv_tol; }
            set
            {
                if (m_Record.akedv_tol == value) return;
                m_Record.akedv_tol = value;
                FirePropertyChanged("AnyakedvTol");
            }
        }

        public DateTime? AnyakedvIg
        {
            get { return m_Record.akedv_ig; }
            set
            {
                DateTime? current = m_Record.akedv_ig;
                DateTime? val = value;
                // Returns early when both are null or both hold the same date, so no event fires.
                // Any other pair, such as null to a date, is stored and announced.
                if ((current.HasValue == val.HasValue && (!current.HasValue || current.GetValueOrDefault() == val.GetValueOrDefault()))) return;
                m_Record.akedv_ig = value;
                FirePropertyChanged("AnyakedvIg");
            }
        }

        public string AnyakedvMegjegyzes
        {
            get { return m_Record.akedv_megj; }
            set
            {
                if (m_Record.akedv_megj == value) return;
                m_Record.akedv_megj = value;
                FirePropertyChanged("AnyakedvMegjegyzes");
            }
        }
        #region IEditableObject Members
        public override void BeginEdit()
        {
            m_Cache = new AnyaKedv()
            {
                dolg_kod = m_Record.dolg_kod,
                akedv_tol = m_Record.akedv_tol,
                akedv_ig = m_Record.akedv_ig,
                akedv_megj = m_Record.akedv_megj,
                anyakedv_azon = m_Record.anyakedv_azon

            };
            // Set through the property so bindings hear the change; validation in IsValid(string)
            // depends on this flag.
            InEditMode = true;
        }

        public override void CancelEdit()
        {
            m_Record.dolg_kod = m_Cache.dolg_kod;
            m_Record.akedv_tol = m_Cache.akedv_tol;
            m_Record.akedv_ig = m_Cache.akedv_ig;
            m_Record.akedv_megj = m_Cache.akedv_megj;
            m_Record.anyakedv_azon = m_Cache.anyakedv_azon;
            m_Cache = null;
            InEditMode = false;
            // The restored values are announced so bound fields show them again.
            FirePropertyChanged("AnyakedvTol");
            FirePropertyChanged("AnyakedvIg");
            FirePropertyChanged("AnyakedvMegjegyzes");

        }

        public override void EndEdit()
        {
            m_Cache = null;
            InEditMode = false;

        }
        #endregion
        #region IDataErrorInfo Members
        public string this[string propertyName]
        {
            // Called by the binding for each property. While no edit is in progress it returns
            // null for every name.
            get { return IsValid(propertyName); }
        }
        public bool IsValid()
        {
            // Short-circuits, so the end date is checked only when the start date passes.
            return string.IsNullOrEmpty(IsValid("AnyakedvTol")) &&
                   string.IsNullOrEmpty(IsValid("AnyakedvIg"));

        }
        private string IsValid(string propertyName)
        {
            string error = null;

            // Outside an edit session every property reports no error, so a period wrapped but
            // never put into edit mode validates as clean.
            if (m_InEditMode)
            {
                // Validierung der jeweiligen Felder
                switch (propertyName)
                {
                    case "AnyakedvTol":
                        if (AnyakedvTol == null)
                        {
                            error = "Az adókedvezmény érvényességének kezdetét kötelező kitölteni!";
                            break;
                        }
                        else
                        {
                            if (AnyakedvIg != null)
                            {
                                // Example: a start of 10 March with an end of 5 March fails. An
                                // equal start and end passes, because only a strictly earlier end
                                // is rejected.
                                if (AnyakedvIg < AnyakedvTol)
                                {
                                    error = "Az adókedvezmény érvényességének kezdete nem lehet későbbi, mint az adókedvezmény érvényességének vége!";
                                }
                            }
                        }
                       
                        // Runs after the order check and overwrites its message, so an overlap is
                        // reported in place of a reversed range. Another period starting within
                        // this one (or after its start when it has no end) overlaps it as well.
                        if (this.dbclient.AnyakedvIntben(m_Record.dolg_kod, m_Record.anyakedv_azon,this.AnyakedvTol) ||
                            this.dbclient.GetAnyakedvForDolg(m_Record.dolg_kod).Exists(r => r.anyakedv_azon != m_Record.anyakedv_azon && r.akedv_tol >= this.AnyakedvTol && (this.AnyakedvIg == null || r.akedv_tol <= this.AnyakedvIg)))
                        {
                            error = "Az érvényesség kezdete beleesik egy korábbi intervallumba";
                        }

                      
                        break;
                    case "AnyakedvIg":
                        // No end date means an open period, so the end field has no order or
                        // overlap check.
                        if (AnyakedvIg != null)
                        {
                            // The same order rule as in the start-date case, worded from the end
                            // date's side, so each bound field shows its own message.
                            if (AnyakedvIg < AnyakedvTol)
                            {
                                error = "Az adókedvezmény érvényességének vége nem lehet korábbi, mint az adókedvezmény érvényességének kezdete!";
                            }
                            else
                            {
                                // Only reached when the order is right. The end date is tested
                                // with the same provider call used for the start, passing this
                                // period's id.
                                if (this.dbclient.AnyakedvIntben(m_Record.dolg_kod, m_Record.anyakedv_azon, this.AnyakedvIg.Value))
                                {
                                    error = "Az érvényesség vége beleesik egy korábbi intervallumba";
                                }
                            }

                        }


                        break;
                }

            }
            return error;

        }

       

        #endregion
        #region IDataErrorInfo Members
        public string Error
        {
            // Always null; errors are given per property through the indexer.
            get { return null; }
        }
        #endregion
    }
}
