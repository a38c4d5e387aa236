/*
 * Wraps a DolgLetiltMasutt record so a bound view can edit its date, amount and note with change
 * notifications. BeginEdit snapshots the record into m_Cache, CancelEdit restores the editable
 * fields from that snapshot, and EndEdit keeps the changes by discarding it. Validation is exposed
 * through the IDataErrorInfo indexer and the public IsValid, both routed through one private
 * per-property check. A fee value is derived from the amount and the two related records passed to
 * the second constructor.
 */
using System;

namespace berdotnet
{
    public class EditableDolgLetiltMasuttRecord : ModelBase, System.ComponentModel.IEditableObject, System.ComponentModel.IDataErrorInfo
    {
        /// <summary>
        /// m_Record is the live record that every bound property reads and writes; m_Cache exists
        /// only between BeginEdit and EndEdit or CancelEdit.
        /// </summary>
        private DolgLetiltMasutt m_Record;
        private DolgLetiltMasutt m_Cache;
        /// <summary>
        /// Set to true by the key-based constructor and false when an existing record is wrapped.
        /// </summary>
        bool m_UjDolgLetiltMasutt;
        /// <summary>
        /// These two related records are read only by MegfizBehajtasiJutalek, and both must be
        /// non-null for it to return a non-zero fee.
        /// </summary>
        DolgLetilt m_DolgLetiltRecord;
        DolgLetiltFelbont m_DolgLetiltFelbontRecord;

        bool m_InEditMode = false;

        berdataprovider dbclient = null;

        /// <summary>
        /// Creates a new, unsaved payment dated today. This constructor does not set the
        /// garnishment or the breakdown records, so MegfizBehajtasiJutalek reports zero for it.
        /// </summary>
        public EditableDolgLetiltMasuttRecord(berdataprovider DBClient, int DolgKod, int DLetiltAzon, int DLFelbontAzon)
        {
            dbclient = DBClient;

            m_Record = new DolgLetiltMasutt();
            m_Record.dolg_kod = DolgKod;
            m_Record.dletilt_azon = DLetiltAzon;
            m_Record.dlfelbont_azon = DLFelbontAzon;
            m_Record.megfiz_datum = DateTime.Today;
            m_InEditMode = false;
            m_UjDolgLetiltMasutt = true;
        }

        public EditableDolgLetiltMasuttRecord(berdataprovider DBClient, DolgLetiltMasutt dolgletiltmasutt, DolgLetilt dlrecord, DolgLetiltFelbont dlfelbrecord)
        {
            dbclient = DBClient;

            m_Record = dolgletiltmasutt;
            m_InEditMode = false;
            m_UjDolgLetiltMasutt = false;
            m_DolgLetiltRecord = dlrecord;
            m_DolgLetiltFelbontRecord = dlfelbrecord;
        }


        public bool InEditMode
        {
            get { return m_InEditMode; }
            // Unlike the other setters, this one raises the notification on every assignment, even
            // when the value is unchanged.
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }


        public DolgLetiltMasutt Record
        { get { return m_Record; } }


        public bool UjDolgLetiltMasutt
        {
            get { return m_UjDolgLetiltMasutt; }
            set
            {
                if (m_UjDolgLetiltMasutt == value) return;
                m_UjDolgLetiltMasutt = value;
                FirePropertyChanged("UjDolgLetiltMasutt");
            }
        }

        public DateTime MegfizDatum
        {
            get
            {
                return m_Record.megfiz_datum;
            }
            set
            {
                // The early return suppresses a notification when the same date is assigned again.
                if (m_Record.megfiz_datum == value) return;
                m_Record.megfiz_datum = value;
                FirePropertyChanged("MegfizDatum");
            }
        }

        public string MegfizMegjegyzes
        {
            get
            {
                return m_Record.megfiz_megj;
            }
            set
            {
                if (m_Record.megfiz_megj == value) return;
                m_Record.megfiz_megj = value;
                FirePropertyChanged("MegfizMegjegyzes");
            }
        }

        public decimal? MegfizOsszeg
        {
            get
            {
                return m_Record.megfiz_osszeg;
            }
            set
            {
                if (m_Record.megfiz_osszeg == value) return;
                m_Record.megfiz_osszeg = value;
                FirePropertyChanged("MegfizOsszeg");
                // The fee is computed from the amount, so its binding must be refreshed whenever
                // the amount changes.
                FirePropertyChanged("MegfizBehajtasiJutalek");
            }
        }

        public decimal MegfizBehajtasiJutalek
        {
            get
            {
                // The fee is zero when either related record is missing, when no amount is
                // entered, or when the breakdown record's dlfelbont_bejut equals
                // BehajtasiJutalek.None.
                if (m_DolgLetiltFelbontRecord == null || m_DolgLetiltRecord == null || !m_Record.megfiz_osszeg.HasValue
                    || m_DolgLetiltFelbontRecord.dlfelbont_bejut == (int)BehajtasiJutalek.None)
                {
                    return decimal.Zero;
                }
                else
                {
                    // The percentage is extracted from an amount that already includes it, then
                    // rounded to a whole number with halves rounded up. For example, 11000 at 10
                    // gives 11000*10/110 = 1000, and 3 at 100 gives 1.5, which rounds to 2.
                    return Math.Round(m_Record.megfiz_osszeg.Value * (m_DolgLetiltRecord.bj_szaz.Value) / (100 + m_DolgLetiltRecord.bj_szaz.Value), 0, MidpointRounding.AwayFromZero);
                }
            }
        }

        public override void BeginEdit()
        {
            // All seven fields are copied, keys included, but CancelEdit restores only the three
            // editable ones.
            m_Cache = new DolgLetiltMasutt()
            {
                dolg_kod = m_Record.dolg_kod,
                dletilt_azon = m_Record.dletilt_azon,
                dlfelbont_azon = m_Record.dlfelbont_azon,
                megfiz_azon = m_Record.megfiz_azon,
                megfiz_datum = m_Record.megfiz_datum,
                megfiz_osszeg = m_Record.megfiz_osszeg,
                megfiz_megj = m_Record.megfiz_megj,
            };
        }

        /// <summary>
        /// Copies the snapshot back into the record and raises notifications for every bound field,
        /// including the derived fee.
        /// </summary>
        public override void CancelEdit()
        {
            // BeginEdit must have been called first, because m_Cache is null before BeginEdit and
            // again after EndEdit or CancelEdit.
            m_Record.megfiz_datum = m_Cache.megfiz_datum;
            m_Record.megfiz_osszeg = m_Cache.megfiz_osszeg;
            m_Record.megfiz_megj = m_Cache.megfiz_megj;
            m_Cache = null;

            FirePropertyChanged("MegfizDatum");
            FirePropertyChanged("MegfizOsszeg");
            FirePropertyChanged("MegfizMegjegyzes");
            FirePropertyChanged("MegfizBehajtasiJutalek");
        }

        public override void EndEdit()
        {
            // Dropping the snapshot commits the edits, since the edits were already written
            // straight into m_Record.
            m_Cache = null;
        }


        /// <summary>
        /// The binding layer reads a null or empty string as "no error" for the named property.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }

        /// <summary>
        /// The record counts as valid only when neither the amount check nor the date check returns
        /// a message.
        /// </summary>
        public bool IsValid()
        {
            return string.IsNullOrEmpty(IsValid("MegfizOsszeg")) && string.IsNullOrEmpty(IsValid("MegfizDatum"));
        }

        private string IsValid(string propertyName)
        {
            string error = null;

            switch (propertyName)
            {
                case "MegfizDatum":
                    if (MegfizDatum == null)
                    {
                        error = "A megfizetés dátumát kötelező kitölteni!";
                        break;
                    }
                    break;
                case "MegfizOsszeg":
                    // An amount of zero is rejected in the same way as an amount that was never
                    // entered.
                    if (MegfizOsszeg == null || MegfizOsszeg == 0)
                    {
                        error = "A megfizetett összeget kötelező kitölteni!";
                        break;
                    }
                    break;
            }
            return error;
        }

        /// <summary>
        /// Returning null means no error is reported for the object as a whole; only per-property
        /// messages are produced.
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
