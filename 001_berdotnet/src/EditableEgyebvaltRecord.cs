/*
 * Wraps one named parameter (name, description, numeric value) belonging to a year as an editable,
 * validating view model. Edits write straight into the wrapped EgyebValtAdat. BeginEdit snapshots
 * the three fields and enters edit mode, CancelEdit copies them back into the same object, and
 * EndEdit keeps the changes. Validation reports errors only while in edit mode: the description
 * must be filled in, and for a new parameter the name must be filled in and not already exist in
 * the year's stored list, which ValtNevLetezik reads through the data provider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableEgyebvaltRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private EgyebValtAdat m_Record;
        private EgyebValtAdat m_Cache;
        private berdataprovider dbclient = null;
        private bool m_InEditMode = false;
        private bool m_IsFocused = false;
        private bool m_UjPar = false;
        /// <summary>
        /// Year whose stored parameter set ValtNevLetezik searches for duplicate names.
        /// </summary>
        private int m_Ev = 0;
        public EditableEgyebvaltRecord(berdataprovider DBClient, int Ev)
        {
            dbclient = DBClient;
            // Starts with an empty record for a parameter being added.
            m_Record = new EgyebValtAdat();
            m_Ev = Ev;
        }
        public EditableEgyebvaltRecord(berdataprovider DBClient, EgyebValtAdat evadat, int Ev)
        {
            dbclient = DBClient;
            // Wraps the given object itself, so edits show up in whatever list holds it.
            m_Record = evadat;
            m_Ev = Ev;
        }
        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                if (m_InEditMode == value) return;
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }
        public bool ErtekIsFocused
        {
            get { return m_IsFocused; }
            set
            {
                // No equality check, so every assignment notifies.
                m_IsFocused = value;
                FirePropertyChanged("ErtekIsFocused");
            }
        }
        public bool UjPar
        {
            get { return m_UjPar; }
            set
            {
                if (m_UjPar == value) return;
                m_UjPar = value;
                FirePropertyChanged("UjPar");
            }
        }
        public EgyebValtAdat Record
        {
            get { return m_Record; }
        }
        public string ValtNev
        {
            get { return m_Record.ValtNev; }
            set
            {
                // Stored in upper case, so typing "alap" stores "ALAP". The setter notifies on
                // every assignment.
                m_Record.ValtNev = value.ToUpper();
                FirePropertyChanged("ValtNev");
            }
        }
        public string ValtLeir
        {
            get { return m_Record.ValtLeir; }
            set
            {
                if (m_Record.ValtLeir == value) return;
                m_Record.ValtLeir = value;
                FirePropertyChanged("ValtLeir");
            }
        }
        public double ValtErtek
        {
            get { return m_Record.ValtErtek; }
            set
            {
                if (m_Record.ValtErtek == value) return;
                m_Record.ValtErtek = value;
                FirePropertyChanged("ValtErtek");
            }
        }
        public override void BeginEdit()
        {
            // Sets the field directly, so no InEditMode notification fires. Every call replaces
            // the snapshot with the current values.
            m_InEditMode = true;
            m_Cache = new EgyebValtAdat()
            {
                ValtNev = m_Record.ValtNev,
                ValtLeir = m_Record.ValtLeir,
                ValtErtek = m_Record.ValtErtek
            };
        }

        public override void CancelEdit()
        {
            // Copies the snapshot values back into the record object, so anything holding the
            // Record sees the original values again.
            if (m_Cache != null)
            {
                m_Record.ValtNev = m_Cache.ValtNev;
                m_Record.ValtLeir = m_Cache.ValtLeir;
                m_Record.ValtErtek = m_Cache.ValtErtek;
            }
            // Without a snapshot the values stay as they are, but edit mode still ends and the
            // three notifications still fire.
            m_Cache = null;
            m_InEditMode = false;
            FirePropertyChanged("ValtNev");
            FirePropertyChanged("ValtLeir");
            FirePropertyChanged("ValtErtek");
        }

        public override void EndEdit()
        {
            // Keeps the edited values. Like BeginEdit, it changes edit mode without an InEditMode
            // notification.
            m_Cache = null;
            m_InEditMode = false;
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
            // Outside edit mode both checks return null, so this is then always true.
            return String.IsNullOrEmpty(IsValid("ValtNev")) &&
                String.IsNullOrEmpty(IsValid("ValtLeir"));
        }
        private string IsValid(string propertyName)
        {
            string error = null;
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "ValtNev":
                        {
                            // Only a new parameter has its name checked, so names of existing
                            // parameters are never reported as empty or duplicate.
                            if (m_UjPar)
                            {
                                if (String.IsNullOrWhiteSpace(ValtNev))
                                    error = "A paraméter nevét kötelező kitölteni";
                                else
                                {
                                    // Calls the data provider on every validation of the name.
                                    if (ValtNevLetezik(ValtNev))
                                        error = "Már létező paraméter név!";
                                }
                            }
                        }
                        break;
                    case "ValtLeir":
                        {
                            if (String.IsNullOrWhiteSpace(ValtLeir))
                                error = "A paraméter leírását kötelező kitölteni";
                        }
                        break;
                    default:
                        break;
                }
            }
            return error;
        }
        public string Error
        {
            get { return null; }
        }
        /// <summary>
        /// Reads the year's stored set, parses its valtozok text into a list through the provider,
        /// and compares names case-insensitively by upper-casing both sides, so "alap" matches a
        /// stored "ALAP".
        /// </summary>
        public bool ValtNevLetezik(string vnev)
        {
            bool igen = false;
            EgyebValt ev = dbclient.GetEgyebParForEv(m_Ev);
            // Returns false when the year has no stored set or its parameter text is blank, and
            // likewise when parsing yields null.
            if (ev != null && !String.IsNullOrWhiteSpace(ev.valtozok))
            {
                List<EgyebValtAdat> lst = dbclient.EgyebValtParameterXmlbol(ev.valtozok);
                if (lst != null)
                {
                    foreach(var item in lst)
                    {
                        if (item.ValtNev.ToUpper() == vnev.ToUpper())
                        { igen = true; break; }
                    }
                }
            }
            return igen;
        }
    }
}
