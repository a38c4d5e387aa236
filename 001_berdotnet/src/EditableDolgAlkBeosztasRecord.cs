/*
 * Wraps a DolgAlkBeoszta assignment row for editing, with change notification, undo and
 * validation. Setters write through to the wrapped row. Changing BeosztasAzon also refreshes a
 * cached BeosztasNev from the data provider. BeginEdit snapshots five fields, CancelEdit restores
 * them and re-derives the name, and EndEdit discards the snapshot. Validation applies only while
 * InEditMode is true. It checks date order, asks the provider whether either date overlaps another
 * interval, and requires an existing BeosztasAzon.
 */
namespace berdotnet {
    using System;
    using System.ComponentModel;

    public class EditableDolgAlkBeosztasRecord: ModelBase, IEditableObject, IDataErrorInfo {
        DolgAlkBeoszta m_Record;
        DolgAlkBeoszta m_Cache;
        bool m_UjBeosztas;
        /// <summary>
        /// Gates all validation: while false, the indexer returns null for every property.
        /// </summary>
        bool m_InEditMode = false;
        /// <summary>
        /// Display name for BeosztasAzon. It is kept in step by the constructors, the BeosztasAzon
        /// setter and CancelEdit, with an empty string when the id is 0.
        /// </summary>
        string m_BeosztasNev = string.Empty;
        berdataprovider dbclient=null;
        /// <summary>
        /// A new assignment starts today, with BeosztasAzon 0, an empty name and UjBesosztas set to
        /// true.
        /// </summary>
        public EditableDolgAlkBeosztasRecord(berdataprovider DBClient,int DolgAlkId) {
            dbclient=DBClient;
            m_Record = new DolgAlkBeoszta();
            m_Record.dolg_alk_id = DolgAlkId;
            m_Record.datumtol = DateTime.Today;
            m_InEditMode = false;
            m_UjBeosztas = true;
            m_Record.beosztas_azon = 0;
            m_BeosztasNev = string.Empty;
        }
        public EditableDolgAlkBeosztasRecord(berdataprovider DBClient, DolgAlkBeoszta dabeoszt) {
            dbclient = DBClient;
            m_Record = dabeoszt;
            m_InEditMode = false;
            m_UjBeosztas = false;
            // For an existing row, the name is fetched once here unless the id is 0.
            m_BeosztasNev = m_Record.beosztas_azon==0 ? "" : dbclient.BeosztasNev(m_Record.beosztas_azon);
        }

        public bool InEditMode {
            get { return m_InEditMode; }
            set {
                // Unlike the other setters, this raises the event even when the value is
                // unchanged.
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");        
            }
        }

        public DolgAlkBeoszta Record {
            get {
                return m_Record;
            }
        }

        /// <summary>
        /// Exposes the BeginEdit snapshot; it is null outside an edit.
        /// </summary>
        public DolgAlkBeoszta Cache {
            get {
                return m_Cache;
            }
        }

        public bool UjBesosztas {
            get {
                return m_UjBeosztas;
            }
            set {
                if (m_UjBeosztas == value) return;
                m_UjBeosztas = value;
                // The event is raised under the name "UjBeosztas".
                FirePropertyChanged("UjBeosztas");
            }
        }

        public DateTime Datumtol {
            get {
                return m_Record.datumtol;
            }
            set {
                if (m_Record.datumtol == value) return;
                m_Record.datumtol = value;
                FirePropertyChanged("Datumtol");
            }
        }

        public int DolgAlkId {
            get {
                return m_Record.dolg_alk_id;
            }
        }

        public int BeosztasAzon {
            get {
                return m_Record.beosztas_azon;
            }
            set {
                if (m_Record.beosztas_azon == value) return;
                m_Record.beosztas_azon = value;
                // The name is refreshed before both events fire, so listeners reading BeosztasNev
                // see the new value. For example, setting 0 gives "" with no provider call.
                m_BeosztasNev = m_Record.beosztas_azon == 0 ? "" : dbclient.BeosztasNev(m_Record.beosztas_azon);
                FirePropertyChanged("BeosztasAzon");
                FirePropertyChanged("BeosztasNev");
            }
        }

        public string BeosztasNev {
            get { return m_BeosztasNev; } 
        }

        public DateTime? Datumig {
            get {
                return m_Record.datumig;
            }
            set {
                if (m_Record.datumig == value) return;
                m_Record.datumig = value;
                FirePropertyChanged("Datumig");
            }
        }


        public override void BeginEdit() {
            // The snapshot holds the row's five fields; BeosztasNev is not stored because it can
            // be rebuilt from beosztas_azon.
            m_Cache = new DolgAlkBeoszta {
                dolg_alk_id = this.m_Record.dolg_alk_id,
                datumtol = this.m_Record.datumtol,
                datumig = this.m_Record.datumig,
                da_beoszt_azon = this.m_Record.da_beoszt_azon,
                beosztas_azon= this.m_Record.beosztas_azon
            };
        }

        /// <summary>
        /// The snapshot values are copied back into Record, which keeps its identity. The cached
        /// BeosztasNev is looked up again for the restored BeosztasAzon.
        /// </summary>
        public override void CancelEdit() {
            // Reads from m_Cache, so a BeginEdit must have come first.
            this.m_Record.dolg_alk_id = this.m_Cache.dolg_alk_id;
            this.m_Record.datumtol = this.m_Cache.datumtol;
            this.m_Record.datumig = this.m_Cache.datumig;
            this.m_Record.da_beoszt_azon = this.m_Cache.da_beoszt_azon;
            this.m_Record.beosztas_azon = this.m_Cache.beosztas_azon;
            this.m_Cache = null;
            // The id was restored straight into the field, bypassing the setter, so the cached
            // name has to be rebuilt here.
            m_BeosztasNev = m_Record.beosztas_azon == 0 ? "" : dbclient.BeosztasNev(m_Record.beosztas_azon);
            FirePropertyChanged("Datumtol");
            FirePropertyChanged("Datumig");
            FirePropertyChanged("BeosztasAzon");
            FirePropertyChanged("BeosztasNev");
        }

        /// <summary>
        /// Keeps the edited values and only drops the snapshot.
        /// </summary>
        public override void EndEdit() {
            this.m_Cache = null;
        }

        #region IDataErrorInfo members

        public string this[string propertyName] {

            get {
                return IsValid(propertyName);
            }
        }

        public bool IsValid() {
            // Checks run in order and stop at the first failure, which limits provider calls.
            // Outside edit mode every check yields null, so the result is true.
            bool ret = string.IsNullOrEmpty(IsValid("Datumtol")) && string.IsNullOrEmpty(IsValid("Datumig")) && string.IsNullOrEmpty(IsValid("BeosztasAzon"));
            // Raising these events makes bound views query the indexer again and show the current
            // messages.
            if (!ret) {
                FirePropertyChanged("Datumtol");
                FirePropertyChanged("Datumig");
                FirePropertyChanged("BeosztasAzon");
                FirePropertyChanged("BeosztasNev");
            }
            return ret;
        }

        private string IsValid(string propertyName) {
            string msg = null;
            if (m_InEditMode) {

                switch (propertyName) {
                    case "Datumtol":
                    // For example, a start on the 10th with an end on the 1st gives this message.
                    // An open end (null) never triggers it.
                    if (Datumig != null && Datumig < Datumtol) {
                        msg = "Az érvényesség kezdete nem lehet későbbi, mint az érvényesség vége!";
                    }
                    // Overlap lookup for the employee-assignment id, this row's da_beoszt_azon and
                    // the start date. If it reports true, its message replaces the ordering
                    // message.
                    if (dbclient.DolgalkBeosztasIntben(m_Record.dolg_alk_id, m_Record.da_beoszt_azon, Datumtol)) {
                        msg = "Az érvényesség kezdete beleesik egy korábbi intervallumba";
                    }
                    break;
                    case "Datumig":
                    // With no end date, both the ordering check and the overlap check for the end
                    // are skipped.
                    if (Datumig != null && Datumtol!=null) {
                        if (Datumig < Datumtol) {
                            msg = "Az érvényesség vége nem lehet korábbi, mint az érvényesség kezdete!";
                        }
                        if (dbclient.DolgalkBeosztasIntben(m_Record.dolg_alk_id, m_Record.da_beoszt_azon, (DateTime)Datumig)) {
                            msg = "Az érvényesség vége beleesik egy korábbi intervallumba";
                        }
                    }
                    break;
                    case "BeosztasAzon":
                    if (BeosztasAzon == 0) {
                        msg = "A munkaidő beosztás kiválasztása kötelező!";
                    }
                    // Runs even after the zero check; if the provider also rejects the id, this
                    // message replaces the "required" one.
                    if (!dbclient.BeosztasExists(BeosztasAzon)) {
                        msg = "Nem létező munkaidő beosztás";
                    }
                    break;
                }
            }
            return msg;

        }

        /// <summary>
        /// Object-level errors are not reported; each message comes only through the indexer.
        /// </summary>
        public string Error {
            get {
                return null;
            }
        }

        #endregion
    }
}
