/*
 * Wraps one DaIdokeret row for bound editing: a dolg_alk_id with a keretkezd start and an optional
 * keretveg end. The new-row constructor asks berdataprovider for a suggested start and falls back
 * to the first day of the current month. Setters write into the wrapped record. BeginEdit
 * snapshots it, and CancelEdit puts the two dates back. Validation runs only while InEditMode is
 * true. It checks each date against the provider, and then checks that the end is not before the
 * start.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Security.Permissions;

namespace berdotnet
{
    public class EditableDolgozoIdokeretRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private DaIdokeret m_Record;
        private DaIdokeret m_Cache;
        /// <summary>
        /// This is true only for a row built by the DolgAlkId constructor.
        /// </summary>
        private bool m_UjDaIdokeret;
        private bool m_InEditMode = false;
        private berdataprovider dbclient = null;

        public EditableDolgozoIdokeretRecord(berdataprovider DBClient, int DolgAlkId)
        {
            dbclient = DBClient;
            m_Record = new DaIdokeret();
            m_Record.dolg_alk_id = DolgAlkId;
            DateTime? ld = dbclient.FelajanlottDolgalkKeretKezdet(DolgAlkId);
            // When the provider gives no suggestion, the start is the 1st of today's month. For
            // example, a call on the 17th gives the 1st of that same month and year.
            m_Record.keretkezd = (ld == null) ? new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1) : ld.Value;
            m_InEditMode = false;
            m_UjDaIdokeret = true;
        }
        public EditableDolgozoIdokeretRecord(berdataprovider DBClient, DaIdokeret daidok)
        {
            dbclient = DBClient;
            m_Record = daidok;
            m_InEditMode = false;
            m_UjDaIdokeret = false;
        }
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
        public DaIdokeret Record
        {
            get
            {
                return m_Record;
            }
        }

        /// <summary>
        /// Exposes the BeginEdit snapshot. It is null outside an edit, and EndEdit and CancelEdit
        /// both clear it.
        /// </summary>
        public DaIdokeret Cache
        {
            get
            {
                return m_Cache;
            }
        }
        public bool UjDaIdokeret
        {
            get
            {
                return m_UjDaIdokeret;
            }
            set
            {
                if (m_UjDaIdokeret == value)
                    return;
                m_UjDaIdokeret = value;
                FirePropertyChanged("UjDaIdokeret");
            }
        }
        public DateTime KeretKezd
        {
            get
            {
                return m_Record.keretkezd;
            }
            set
            {
                if (m_Record.keretkezd == value)
                    return;
                m_Record.keretkezd = value;
                FirePropertyChanged("KeretKezd");
            }
        }
        public DateTime? KeretVeg
        {
            get
            {
                return m_Record.keretveg;
            }
            set
            {
                if (m_Record.keretveg == value)
                    return;
                m_Record.keretveg = value;
                FirePropertyChanged("KeretVeg");
            }
        }
        public int DolgAlkId
        {
            get
            {
                return m_Record.dolg_alk_id;
            }
        }

        public override void BeginEdit()
        {
            // This method has no guard, so each call overwrites the snapshot. The ids are copied
            // too, but CancelEdit restores only the dates.
            m_Cache = new DaIdokeret()
            {
                dolg_alk_id = m_Record.dolg_alk_id,
                daidokeretid = m_Record.daidokeretid,
                keretkezd = m_Record.keretkezd,
                keretveg = m_Record.keretveg
            };
        }

        /// <summary>
        /// The snapshot's dates are copied back into the record object.
        /// </summary>
        public override void CancelEdit()
        {
            if (m_Cache == null)
                return;
            m_Record.keretkezd = m_Cache.keretkezd;
            m_Record.keretveg = m_Cache.keretveg;
            m_Cache = null;
            FirePropertyChanged("KeretKezd");
            FirePropertyChanged("KeretVeg");
        }

        public override void EndEdit()
        {
            m_Cache = null;
        }
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }
        public bool IsValid()
        {
            return string.IsNullOrEmpty(IsValid("KeretKezd")) &&
                string.IsNullOrEmpty(IsValid("KeretVeg"));
        }

        private string IsValid(string propertyName)
        {
            string msg = null;
            
            // Outside edit mode every property is valid, so IsValid() returns true there.
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "KeretKezd":
                        if (KeretKezd == null)
                        {
                            msg = "A munkaidőkeret  kezdetét kötelező kitölteni!";
                        }
                        else
                        {
                            // The checks run in order, and the first failure gives the message.
                            // First comes overlap with another period for the same dolg_alk_id,
                            // given this row's daidokeretid. Next comes whether the provider
                            // accepts the date as a start. Last comes the order against KeretVeg.
                            if (dbclient.DatumMasikDolgalkIdokeretbeEsik(m_Record.dolg_alk_id, m_Record.daidokeretid, KeretKezd))
                            {
                                msg = "A kezdő dátum beleesik egy másik időkeret időszakba!";
                            }
                            else if (!dbclient.ValaszthatoDolgalkKeretKezdet(m_Record.dolg_alk_id,KeretKezd))
                            {
                                msg = "A dolgozó munkaidőkeret kezdete vagy a belépés dátumával vagy valamelyik céges időkeret időszak kezdetével meg kell hogy egyezzen!";
                            }
                            else
                            {
                                // The comparison is strict, so a period that starts and ends on
                                // the same day passes.
                                if ((KeretVeg != null) && (KeretVeg < KeretKezd))
                                {
                                    msg = "A munkaidőkeret kezdete nem lehet későbbi, mint a munkaidőkeret vége!";
                                }
                            }
                        }
                        break;
                    case "KeretVeg":
                        // An empty end needs no check. A set end goes through the same three steps
                        // as the start, but uses the provider's test for an end date.
                        if (KeretVeg != null) {
                            if (dbclient.DatumMasikDolgalkIdokeretbeEsik(m_Record.dolg_alk_id, m_Record.daidokeretid, KeretVeg.Value))
                            {
                                msg = "A befejező dátum beleesik egy másik időkeret időszakba!";
                            }
                            else if (!dbclient.ValaszthatoDolgalkKeretVeg(m_Record.dolg_alk_id, KeretVeg.Value))
                            {
                                msg = "A dolgozó munkaidőkeret vége vagy a kilépés dátumával vagy valamelyik céges időkeret időszak végével meg kell hogy egyezzen!";
                            }
                            else
                            { 
                                // KeretKezd is never null here, so this reduces to the strict
                                // order check. The same pair of dates also fails the start's
                                // check.
                                if ((KeretKezd != null) && (KeretVeg < KeretKezd))
                                {
                                    msg = "A  munkaidőkeret vége nem lehet korábbi, mint a munkaidőkeret kezdete!";
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            return msg;
        }

        /// <summary>
        /// No object-level error is reported; only per-property messages come through the indexer.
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
