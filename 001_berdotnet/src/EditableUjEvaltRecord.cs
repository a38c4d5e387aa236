/*
 * Wraps an UjEValt record so vnev and vleir can be edited through notifying properties: BeginEdit
 * snapshots both fields, CancelEdit restores them, and EndEdit discards the snapshot. Validation
 * requires both fields to be non-blank and, when UjUjEValt is true, asks the provider whether the
 * name already exists.
 */
using System.ComponentModel;

namespace berdotnet
{
    public class EditableUjEvaltRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private UjEValt m_Record = null;        
        private UjEValt m_Cache = null;
        /// <summary>
        /// Neither constructor sets this flag, so it stays false until the caller sets UjUjEValt;
        /// only then does VNev validation query the provider.
        /// </summary>
        private bool m_UjUjEValt = false;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Initialises both fields to empty strings rather than null, so a fresh record fails both
        /// required-field checks until they are filled in.
        /// </summary>
        public EditableUjEvaltRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            //create new record
            m_Record = new UjEValt();
            m_Record.vnev = string.Empty;
            m_Record.vleir = string.Empty;
        }
                        
        public EditableUjEvaltRecord(berdataprovider DBClient,UjEValt  uevalt)
        {
            dbclient = DBClient;
            m_Record = uevalt;
        }

        public UjEValt Record
        {
            get { return m_Record; }
        }

        public bool UjUjEValt
        {
            get { return m_UjUjEValt; }
            set
            {
                if (m_UjUjEValt == value) return;
                m_UjUjEValt = value;
                FirePropertyChanged("UjUjEValt");
            }
        }

        public string VNev
        {
            get { return m_Record.vnev; }
            set
            {
                if (m_Record.vnev == value) return;
                m_Record.vnev = value;
                FirePropertyChanged("VNev");
            }
        }

        public string VLeir
        {
            get { return m_Record.vleir; }
            set
            {
                if (m_Record.vleir == value) return;
                m_Record.vleir = value;
                FirePropertyChanged("VLeir");
            }
        }

        public override void BeginEdit()
        {
            // Copies only vnev and vleir into a detached object for CancelEdit to copy back.
            m_Cache = new UjEValt() {vnev= m_Record.vnev,vleir=m_Record.vleir };
        }

        public override void CancelEdit()
        {
            // Copies the BeginEdit snapshot back. CancelEdit must follow BeginEdit.
            m_Record.vnev = m_Cache.vnev;
            m_Record.vleir = m_Cache.vleir;
            m_Cache = null;
            FirePropertyChanged("VNev");
            FirePropertyChanged("VLeir");
        }

        public override void EndEdit()
        {
            // Drops the snapshot, keeping whatever was typed.
            m_Cache = null;
        }

        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        public bool IsValid()
        {
            // The && short-circuits, so if VNev fails, VLeir is not checked. Unlike
            // EditableUjEValtErvRecord.IsValid(), no change events are raised here.
            return string.IsNullOrEmpty(IsValid("VNev")) && string.IsNullOrEmpty(IsValid("VLeir")) ;
        }

        private string IsValid(string propertyName)
        {
            string rtns = null;

            switch (propertyName)
            {
                case "VNev":
                    // IsNullOrWhiteSpace treats a value such as three spaces as missing, so
                    // whitespace-only names get the required message before any provider call.
                    if (string.IsNullOrWhiteSpace(VNev))
                    {
                        rtns = "A változó nevének megadása kötelező!";
                    }
                    else {
                        if (UjUjEValt)
                        {
                            // Calls the provider on every VNev lookup while the flag is set; with
                            // the flag false, no lookup runs and only the blank check applies.
                            var b = dbclient.UjEValtExists(VNev);
                            if (  b)
                            {
                                rtns = "Már létező változó név!";
                            }
                        }                   
                    }
                    break;
                case "VLeir":
                    if (string.IsNullOrWhiteSpace(VLeir))
                    {
                        rtns = "A változó leírásának kitöltése kötelező!";
                    }
                    break;
                default:
                    break;
            }

            return rtns;

        }

        /// <summary>
        /// No object-level error is reported; messages come per property through the indexer.
        /// </summary>
        public string Error => null;
    }
}
