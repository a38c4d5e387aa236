/*
 * Wraps a Dolgnyug record so a data-bound view can edit it through change-notifying properties,
 * with snapshot and rollback through IEditableObject and per-property validation through
 * IDataErrorInfo. A constructor either builds a new record or wraps an existing one, and in both
 * cases loads NyugTorzsSzam through the data provider. During an edit, the setters write straight
 * into the shared record. BeginEdit must run first so that CancelEdit has a snapshot to restore,
 * and EndEdit simply drops that snapshot. The start and end dates are validated against each
 * other, so each date setter notifies both.
 */
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace berdotnet
{
    public class EditableDolgozoNyugdijidoszakRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private Dolgnyug m_Record;
        /// <summary>
        /// Snapshot taken by BeginEdit; null outside an edit, which is what makes CancelEdit a
        /// no-op.
        /// </summary>
        private Dolgnyug m_Cache;
        private string m_NyugTorzsSzam;
        private string m_NyugTorzsSzam_Cache;
        private bool m_UjDolgnyug;
        List<int> aktivdolgalkok = new List<int>();
        private bool m_InEditMode = false;
        private berdataprovider dbclient = null;
        /// <summary>
        /// New-record path: the start date defaults to today, the end date is left unset
        /// (open-ended), and the status comes from GetUjkodErtek for this DolgKod.
        /// </summary>
        public EditableDolgozoNyugdijidoszakRecord(berdataprovider DBClient, int DolgKod)
        {
            dbclient = DBClient;
            m_Record = new Dolgnyug();
            m_Record.dolg_kod = DolgKod;
            m_Record.dny_naptol = System.DateTime.Today;
            m_InEditMode = false;
            m_UjDolgnyug = true;
            m_NyugTorzsSzam = dbclient.GetNyugTorzsSzamForDolg(DolgKod);
            m_Record.dny_statusz = dbclient.GetUjkodErtek(DolgKod);
        }
        /// <summary>
        /// Existing-record path: the passed object is kept by reference, not copied, so every
        /// setter mutates the caller's instance.
        /// </summary>
        public EditableDolgozoNyugdijidoszakRecord(berdataprovider DBClient, Dolgnyug dolgnyug)
        {
            dbclient = DBClient;
            m_Record = dolgnyug;
            m_InEditMode = false;
            m_UjDolgnyug = false;
            m_NyugTorzsSzam = dbclient.GetNyugTorzsSzamForDolg(dolgnyug.dolg_kod);
        }
        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                this.m_InEditMode = value;
                this.FirePropertyChanged("InEditMode");
            }
        }
        public Dolgnyug Record
        {
            get { return m_Record; }
        }
        public bool UjDolgnyug
        {
            get { return m_UjDolgnyug; }
            set
            {
                if (this.m_UjDolgnyug == value)
                    return;

                this.m_UjDolgnyug = value;
                this.FirePropertyChanged("UjDolgnyug");
            }
        }
        public string NyugTorzsSzam
        {
            get { return m_NyugTorzsSzam; }
            set
            {
                if (this.m_NyugTorzsSzam == value)
                    return;

                this.m_NyugTorzsSzam = value;
                this.FirePropertyChanged("NyugTorzsSzam");
            }
        }
        public System.DateTime DnyNaptol
        {
            get
            {
                return this.m_Record.dny_naptol;
            }
            set
            {
                if (this.m_Record.dny_naptol == value)
                {
                    return;
                }
                // Both notifications fire because the start and end validations each compare the
                // two dates, and a bound view must re-query both error states.
                this.m_Record.dny_naptol = value;
                this.FirePropertyChanged("DnyNaptol");
                this.FirePropertyChanged("DnyNapig");
            }
        }

        public System.DateTime? DnyNapig
        {
            get
            {
                return this.m_Record.dny_napig;
            }
            set
            {
                if (this.m_Record.dny_napig == value)
                {
                    return;
                }
                this.m_Record.dny_napig = value;
                this.FirePropertyChanged("DnyNapig");
                this.FirePropertyChanged("DnyNaptol");
            }
        }
        public static ObservableCollection<KodTablaClass> NyugdijasKodok
        {
            get { return prgvar.NyugdijasKodok; }
        }

        public short? NyugdijasStatusz
        {
            get
            {
                return this.m_Record.dny_statusz;
            }
            set
            {
                // Comparing as int? lets null == null count as unchanged, so clearing an already
                // empty status raises no notifications.
                if ((int?)this.m_Record.dny_statusz == (int?)value)
                {
                    return;
                }
                this.m_Record.dny_statusz = value;
                this.FirePropertyChanged("NyugdijasStatusz");
                // The display name is derived from the status, so it must be refreshed alongside
                // it.
                this.FirePropertyChanged("NyugdijasStatuszNev");
            }
        }

        public string NyugdijasStatuszNev
        {
            get
            {
                // Takes the first code whose Kod equals the status, and yields null when none
                // matches, including when the status is null.
                return (from ny in NyugdijasKodok
                        where (int?)ny.Kod == (int?)this.m_Record.dny_statusz
                         select ny.Nev).FirstOrDefault();
            }
        }


        public override void BeginEdit()
        {
            // Copies the fields into a new object rather than keeping a reference, because the
            // setters overwrite m_Record in place.
            this.m_Cache = new Dolgnyug()
            {
                dolg_kod= this.m_Record.dolg_kod,
                dny_id= this.m_Record.dny_id,
                dny_naptol= this.m_Record.dny_naptol,
                dny_napig= this.m_Record.dny_napig,
                dny_statusz= this.m_Record.dny_statusz
            };
            this.m_NyugTorzsSzam_Cache = this.m_NyugTorzsSzam;
        }

        public override void CancelEdit()
        {
            // CancelEdit without a preceding BeginEdit, or after EndEdit, changes nothing.
            if (this.m_Cache == null)
                return;
            // Cancelling copies the snapshot values back into the record, so an outside reference
            // taken from Record before the edit sees them too.
            this.m_Record.dny_naptol = this.m_Cache.dny_naptol;
            this.m_Record.dny_napig = this.m_Cache.dny_napig;
            this.m_Record.dny_statusz = this.m_Cache.dny_statusz;
            this.m_Cache = null;
            this.m_NyugTorzsSzam = this.m_NyugTorzsSzam_Cache;
            this.m_NyugTorzsSzam_Cache = null;
            this.FirePropertyChanged("DnyNaptol");
            this.FirePropertyChanged("DnyNapig");
            this.FirePropertyChanged("NyugTorzsSzam");
        }

        public override void EndEdit()
        {
            // Commits by discarding the snapshot; the edited values already live in m_Record.
            this.m_Cache = null;
        }

        /// <summary>
        /// IDataErrorInfo hook: the binding asks per property, and names not handled by IsValid
        /// return null, meaning no error.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }

        /// <summary>
        /// Whole-record check combining all three rules; a caller can use it before saving, since
        /// Error never reports anything.
        /// </summary>
        public bool IsValid()
        {
            return string.IsNullOrEmpty(this.IsValid("DnyNaptol")) &&
                  string.IsNullOrEmpty(this.IsValid("DnyNapig")) &&
                  string.IsNullOrEmpty(this.IsValid("NyugTorzsSzam"));
        }

        private string IsValid(string propertyName)
        {
            string error = null;
            switch (propertyName)
            {
                case "DnyNaptol":
                    // A missing end date means an open-ended period and always passes. Equal dates
                    // also pass because the test is strict: a start on the 10th with an end on the
                    // 1st fails, but the 10th to the 10th passes.
                    if (DnyNapig != null && this.DnyNapig < this.DnyNaptol)
                    {
                        error = "A nyugdíjas időszak kezdete nem lehet későbbi, mint a nyugdíjas időszak vége!";
                    }
                    break;
                case "DnyNapig":
                    if (DnyNapig != null && this.DnyNapig < this.DnyNaptol)
                    {
                        error = "A nyugdíjas időszak vége nem lehet korábbi, mint a nyugdíjas időszak kezdete!";
                    }
                    break;
                case "NyugTorzsSzam":
                    // A value made only of whitespace counts as empty here.
                    if (string.IsNullOrWhiteSpace(this.NyugTorzsSzam))
                    {
                        error = "A nyugdíjas törzsszámot kötelező kitölteni!";
                    }
                    break;
            }
            return error;
        }

        public string Error
        {

            get
            {
                // Record-level errors are not reported through this property; validity is exposed
                // per property and through IsValid().
                return null;
            }
        }
    }
}
