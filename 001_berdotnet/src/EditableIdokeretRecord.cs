/*
 * Wraps an Idokeret row for editable data binding. The start date, end date and id are exposed as
 * notifying properties over the wrapped record. BeginEdit and CancelEdit keep and restore a
 * snapshot, and IDataErrorInfo runs date rules that also consult the berdataprovider. Validation
 * only produces messages while the edit-mode flag is set; BeginEdit sets that flag, and EndEdit or
 * CancelEdit clear it. Each date rule checks for overlap first, then month alignment, then
 * start-before-end order, and reports only the first failure.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableIdokeretRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private Idokeret m_Record;
        /// <summary>
        /// Snapshot taken by BeginEdit. Null means no edit is open, and a repeated BeginEdit keeps
        /// the first snapshot because of the guard there.
        /// </summary>
        private Idokeret m_Cache;

        private bool m_UjIdokeret = false;
        private bool m_InEditMode = false;

        private berdataprovider dbclient = null;
        #region Constructors

        public EditableIdokeretRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new Idokeret();
            // A new record carries id 0, and that is the id the overlap check receives until the
            // record is given another one.
            m_Record.keretazon = 0;
        }

        public EditableIdokeretRecord(berdataprovider DBClient, Idokeret idokeretadat)
        {
            dbclient = DBClient;
            m_Record = idokeretadat;
        }

        #endregion

        #region Properties

        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                m_InEditMode = value;

                FirePropertyChanged("InEditMode");
            }
        }

        public Idokeret Record => m_Record;

        public bool UjIdokeret
        {
            get { return m_UjIdokeret; }
            set
            {
                if (m_UjIdokeret == value) return;

                m_UjIdokeret = value;

                FirePropertyChanged("UjIdokeret");
            }
        }

        public DateTime KeretKezd
        {
            get { return m_Record.keretkezd; }
            set
            {
                if (m_Record.keretkezd == value) return;

                m_Record.keretkezd = value;

                // Both dates are notified because each date's validation compares it with the
                // other one.
                FirePropertyChanged("KeretKezd");
                FirePropertyChanged("KeretVeg");
            }
        }

        public int KeretAzon => m_Record.keretazon;

        public DateTime KeretVeg
        {
            get { return m_Record.keretveg; }
            set
            {
                if (m_Record.keretveg == value) return;

                m_Record.keretveg = value;

                FirePropertyChanged("KeretVeg");
                FirePropertyChanged("KeretKezd");
            }
        }
        #endregion

        #region IEditableObject Members

        public override void BeginEdit()
        {
            if (m_Cache != null) return;
            // The snapshot holds only start, end and id, so CancelEdit restores just these three
            // fields onto the record.
            m_Cache = new Idokeret() { keretkezd = m_Record.keretkezd, keretveg = m_Record.keretveg, keretazon = m_Record.keretazon };
            // The field is set directly, so no InEditMode change notification is raised here,
            // unlike in CancelEdit.
            m_InEditMode = true;
        }

        public override void CancelEdit()
        {
            if (m_Cache == null) return;
            // After cancelling, Record still returns the same instance, with the snapshot values
            // copied back onto it.
            m_Record.keretkezd = m_Cache.keretkezd;
            m_Record.keretveg = m_Cache.keretveg;
            m_Record.keretazon = m_Cache.keretazon;
            m_Cache = null;
            m_InEditMode = false;

            FirePropertyChanged("KeretKezd");
            FirePropertyChanged("KeretVeg");
            FirePropertyChanged("KeretAzon");

            FirePropertyChanged("InEditMode");
        }

        public override void EndEdit()
        {
            // Drops the snapshot and leaves edit mode without any notification; from then on
            // validation returns no messages.
            m_Cache = null;
            m_InEditMode = false;
        }
        #endregion

        #region IDataErrorInfo Members
        /// <summary>
        /// Returns null both for valid values and for any property name other than the two dates.
        /// </summary>
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        public bool IsValid()
        {
            // Returns true whenever edit mode is off, because the per-property check then yields
            // null for both dates.
            return (string.IsNullOrEmpty(IsValid(nameof(KeretKezd))) && string.IsNullOrEmpty(IsValid(nameof(KeretVeg))));
        }

        private string IsValid(String propertyName)
        {
            string msg = null;

            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case nameof(KeretKezd):
                        // Overlap is checked by the data provider using the record's own
                        // keretazon, so each validation of this property in edit mode makes a
                        // provider call.
                        if (dbclient.DatumMasikIdokeretbeEsik(m_Record.keretazon, KeretKezd))
                        {
                            msg = $"A kezdő dátum beleesik egy másik időkeret időszakba!"; 
                        }
                        else if (KeretKezd != new DateTime(KeretKezd.Year, KeretKezd.Month, 1))
                        {
                            // Reached when the start is not the 1st of its month at midnight. A
                            // start on the 15th fails the comparison with the rebuilt first-day
                            // value, and so does a start on the 1st with a time of day.
                            msg = $"Az időkeret időszak csak a hónap első napján kezdődhet!";
                        }
                        else
                        {
							// The order check only runs once the start has passed both the overlap
							// test and the first-day test.
							if (KeretVeg < KeretKezd)
							{
								msg = $"A munkaidőkeret időszak kezdete nem lehet későbbi, mint az időszak vége!";
							}
						}
                        break;
                    case nameof(KeretVeg):
                        if (dbclient.DatumMasikIdokeretbeEsik(m_Record.keretazon, KeretVeg))
                        {
                            msg = $"A befejező dátum beleesik egy másik időkeret időszakba!"; 
                        }
                        else if (KeretVeg != new DateTime(KeretVeg.Year, KeretVeg.Month, DateTime.DaysInMonth(KeretVeg.Year, KeretVeg.Month)))
                        {
                            // Reached when the end differs from the last day of its month at
                            // midnight. DaysInMonth makes February end on the 29th in leap years
                            // and on the 28th otherwise.
                            msg = $"Az időkeret időszak csak a hónap utolsó napján fejeződhet be!";    
                        }
                        else
                        {
							if (KeretVeg < KeretKezd)
							{
								msg = $"A munkaidőkeret időszak vége nem lehet korábbi, mint a munkaidőkeret időszak kezdete!";
							}
						}
                        break;
                }
            }

            return msg;
        }

        /// <summary>
        /// No whole-object error is ever reported; only per-property messages are.
        /// </summary>
        public string Error => null;

        #endregion
    }
}
