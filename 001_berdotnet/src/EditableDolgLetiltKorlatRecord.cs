/*
 * Wraps a DolgLetiltKorlat record for data-bound editing and exposes its fields as properties that
 * raise change notifications through ModelBase.FirePropertyChanged. The IEditableObject cycle
 * works on a snapshot. BeginEdit copies every field into m_Cache and turns on edit mode.
 * CancelEdit swaps the snapshot back in and re-announces the edited properties, and EndEdit drops
 * the snapshot and keeps the changes. Validation through the IDataErrorInfo indexer and IsValid()
 * reports errors only while edit mode is on, and the date checks also ask the data provider about
 * intervals.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableDolgLetiltKorlatRecord : ModelBase, System.ComponentModel.IEditableObject, System.ComponentModel.IDataErrorInfo
    {
        /// <summary>
        /// Live record that every property reads from and writes into directly.
        /// </summary>
        private DolgLetiltKorlat m_Record;
        /// <summary>
        /// Snapshot taken by BeginEdit; EndEdit and CancelEdit set it back to null.
        /// </summary>
        private DolgLetiltKorlat m_Cache;
        /// <summary>
        /// True for a record built by the key-based constructor, false when an existing record
        /// object is wrapped.
        /// </summary>
        bool m_UjLetiltKorlat;
        bool m_InEditMode = false;

        berdataprovider dbclient = null;

        /// <summary>
        /// Builds a new record for the given keys with today's date as its start; dlkorlat_azon
        /// keeps its default value.
        /// </summary>
        public EditableDolgLetiltKorlatRecord(berdataprovider DBClient, int DolgKod, int LetiltAzon)
        {
            dbclient = DBClient;

            m_Record = new DolgLetiltKorlat();
            m_Record.dolg_kod = DolgKod;
            m_Record.dletilt_azon = LetiltAzon;
            m_Record.dlkorlat_kezd = DateTime.Today;
            m_InEditMode = false;
            m_UjLetiltKorlat = true;
        }
        
        /// <summary>
        /// Wraps the given object by reference, so the setters change that same instance.
        /// </summary>
        public EditableDolgLetiltKorlatRecord(berdataprovider DBClient, DolgLetiltKorlat korlat)
        {
            dbclient = DBClient;

            m_Record = korlat;
            m_InEditMode = false;
            m_UjLetiltKorlat = false;
        }


        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                // Notifies on every set, even when the value is unchanged.
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public DolgLetiltKorlat Record
        { get { return m_Record; } }


        public bool UjLetiltKorlat
        {
            get { return m_UjLetiltKorlat; }
            set
            {
                // Returns early on an equal value so no change notification is raised; the other
                // setters follow the same pattern.
                if (m_UjLetiltKorlat == value) return;
                m_UjLetiltKorlat = value;
                FirePropertyChanged("UjLetiltKorlat");
            }
        }

        public int LetiltKorlatAzon
        {
            get { return m_Record.dlkorlat_azon; }
        }

        
        public DateTime LetiltKorlatKezd
        {
            get
            {
                return m_Record.dlkorlat_kezd;
            }
            set
            {
                if (m_Record.dlkorlat_kezd == value) return;
                m_Record.dlkorlat_kezd = value;
                FirePropertyChanged("LetiltKorlatKezd");
            }
        }

        public DateTime? LetiltKorlatTorol
        {
            get
            {
                return m_Record.dlkorlat_torol;
            }
            set
            {
                if (m_Record.dlkorlat_torol == value) return;
                m_Record.dlkorlat_torol = value;
                // ToroltKorlat is derived from dlkorlat_torol, so it has to be re-announced as
                // well or bindings to it would go stale.
                FirePropertyChanged("LetiltKorlatTorol");
                FirePropertyChanged("ToroltKorlat");
            }
        }

        public bool ToroltKorlat
        {
            get
            {
                // True as soon as any deletion date is set.
                return m_Record.dlkorlat_torol.HasValue;
            }
        }

        public DateTime? LetiltKorlatVeg
        {
            get
            {
                return m_Record.dlkorlat_veg;
            }
            set
            {
                if (m_Record.dlkorlat_veg == value) return;
                m_Record.dlkorlat_veg = value;
                FirePropertyChanged("LetiltKorlatVeg");
            }
        }

        public string LetiltKorlatIndoklas
        {
            get
            {
                return m_Record.dlkorlat_indoklas;
            }
            set
            {
                if (m_Record.dlkorlat_indoklas == value) return;
                m_Record.dlkorlat_indoklas = value;
                FirePropertyChanged("LetiltKorlatIndoklas");
            }
        }

        
        public override void BeginEdit()
        {
            // Copies field by field so later edits to m_Record leave the snapshot untouched;
            // setting InEditMode afterwards switches validation on.
            m_Cache = new DolgLetiltKorlat()
            {
                dolg_kod = m_Record.dolg_kod,
                dletilt_azon = m_Record.dletilt_azon,
                dlkorlat_azon = m_Record.dlkorlat_azon,
                dlkorlat_indoklas = m_Record.dlkorlat_indoklas,
                dlkorlat_kezd = m_Record.dlkorlat_kezd,
                dlkorlat_veg = m_Record.dlkorlat_veg,
                dlkorlat_torol = m_Record.dlkorlat_torol,
            };

            InEditMode = true;
        }

        public override void CancelEdit()
        {
            // Needs a prior BeginEdit to have filled m_Cache. Record returns the snapshot instance
            // from here on, not the object that was edited.
            m_Record = m_Cache;
            m_Cache = null;
            InEditMode = false;

            // Bound controls re-read the restored values only if they are told these properties
            // changed.
            FirePropertyChanged("LetiltKorlatIndoklas");
            FirePropertyChanged("LetiltKorlatKezd");
            FirePropertyChanged("LetiltKorlatTorol");
            FirePropertyChanged("LetiltKorlatVeg");

        }

        public override void EndEdit()
        {
            // Edits already live in m_Record, so discarding the snapshot is what commits them;
            // nothing is written to the data provider here.
            m_Cache = null;
            InEditMode = false;
        }

        public string this[string propertyName]
        {
            get
            {
                // A null or empty result means the property is valid.
                return IsValid(propertyName);
            }
        }

        public bool IsValid()
        {
            // Short-circuits, so once one property fails the later checks, including provider
            // queries, are not run.
            return string.IsNullOrEmpty(IsValid("LetiltKorlatKezd")) && string.IsNullOrEmpty(IsValid("LetiltKorlatVeg")) && string.IsNullOrEmpty(IsValid("LetiltKorlatIndoklas"));
        }

        private string IsValid(string propertyName)
        {
            string error = null;

            // Outside edit mode no check runs and every property returns null.
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "LetiltKorlatKezd":
                        if (LetiltKorlatKezd == null)
                        {
                            error = "A figyelmen kívül hagyás érvényességének kezdetét kötelező kitölteni!";
                            break;
                        }
                        // For example, a start on the 10th with an end on the 5th of the same
                        // month is rejected here.
                        if ((LetiltKorlatVeg != null) && (LetiltKorlatKezd != null) && (LetiltKorlatVeg < LetiltKorlatKezd))
                        {
                            error = "A figyelmen kívül hagyás érvényességének kezdete nem lehet későbbi, mint a vége!";
                            break;
                        }
                        // Passes the employee key, the letilt key and this record's own
                        // dlkorlat_azon together with the start date; a true answer becomes the
                        // error.
                        if (dbclient.DolgLetiltKorlatIntben(m_Record.dolg_kod, m_Record.dletilt_azon, m_Record.dlkorlat_azon, LetiltKorlatKezd))
                        {
                            error = "Az érvényesség kezdete beleesik egy korábbi intervallumba";
                            break;
                        }
                        break;
                    case "LetiltKorlatVeg":
                        // An empty end date counts as open-ended and passes without further
                        // checks.
                        if (LetiltKorlatVeg == null) break;
                        if ((LetiltKorlatKezd != null) && (LetiltKorlatVeg != null) && (LetiltKorlatVeg < LetiltKorlatKezd))
                        {
                            error = "A figyelmen kívül hagyás érvényességének kezdete nem lehet későbbi, mint a vége!";
                            break;
                        }
                        if (dbclient.DolgLetiltKorlatIntben(m_Record.dolg_kod, m_Record.dletilt_azon, m_Record.dlkorlat_azon, LetiltKorlatVeg.Value))
                        {
                            error = "Az érvényesség vége beleesik egy korábbi intervallumba";
                            break;
                        }
                        break;
                    case "LetiltKorlatIndoklas":
                        // A reason made only of whitespace counts as missing.
                        if (string.IsNullOrWhiteSpace(LetiltKorlatIndoklas))
                        {
                            error = "Az indoklás megadása kötelező!";
                            break;
                        }
                        break;
                }
            }
            return error;
        }

        public string Error
        {
            get
            {
                // There is no object-level error; all errors are reported per property through the
                // indexer.
                return null;
            }
        }

    }
}
