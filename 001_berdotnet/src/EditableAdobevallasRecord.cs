/*
 * Wraps an Adobev entity so a bound view can edit its year and ceges_bevall code, with change
 * notifications and a cancelable edit. The setters write straight into the wrapped record.
 * BeginEdit copies dolg_kod, bevall_ev and ceges_bevall into a separate snapshot, CancelEdit
 * copies those values back and re-notifies, and EndEdit discards the snapshot. BevallNev is not
 * stored; it is looked up from the shared prgvar.AdobevallTipusok list each time it is read.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableAdobevallasRecord : ModelBase, IEditableObject
    {
        private berdataprovider dbclient = null;
        private Adobev m_Record;
        /// <summary>
        /// Snapshot taken by BeginEdit; it is null whenever no edit is pending, and CancelEdit does
        /// nothing in that state.
        /// </summary>
        private Adobev m_Cache;
        /// <summary>
        /// Set by BeginEdit and cleared by CancelEdit and EndEdit through the field itself, so
        /// those calls raise no InEditMode notification; only the property setter does.
        /// </summary>
        bool m_InEditMode = false;

        /// <summary>
        /// Initializes a new instance of the EditableAdobevallasRecord class.
        /// </summary>
        public EditableAdobevallasRecord(berdataprovider DBClient, int DolgKod, int Ev)
        {
            dbclient = DBClient;
            // A new record gets only year and dolg_kod; ceges_bevall keeps the Adobev default
            // until set.
            m_Record = new Adobev();
            m_Record.bevall_ev = Ev;
            m_Record.dolg_kod = DolgKod;
        }

        /// <summary>
        /// Wraps the given entity directly, so setters write straight into it until CancelEdit
        /// copies the snapshot back.
        /// </summary>
        public EditableAdobevallasRecord(berdataprovider DBClient, Adobev abev)
        {
            dbclient = DBClient;
            m_Record = abev;
        }

        public bool InEditMode
        {
            get { return m_InEditMode; }
            set 
            {
                // The equality check skips a notification when the value is unchanged.
                if (m_InEditMode == value)
                    return;
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public Adobev Record
        {
            get { return m_Record; }
        }
        
        public int Ev
        {
            get { return m_Record.bevall_ev; }
            set
            {
                if (m_Record.bevall_ev == value)
                    return;
                m_Record.bevall_ev = value;
                FirePropertyChanged("Ev");
            }
        }

        public short CegesBevall
        {
            get { return m_Record.ceges_bevall; }
            set
            {
                if (m_Record.ceges_bevall == value)
                    return;
                m_Record.ceges_bevall = value;
                FirePropertyChanged("CegesBevall");
                // BevallNev is derived from ceges_bevall, so it must be re-notified for the
                // displayed name to follow the code.
                FirePropertyChanged("BevallNev");
            }
        }

        public string BevallNev
        {
            get
            {
                // Linear scan where the first item whose Kod matches wins; with no match the name
                // stays empty, e.g. ceges_bevall 5 with no entry of Kod 5 yields "".
                string sNev = "";
                foreach (KodTablaClass item in prgvar.AdobevallTipusok)
                {
                    if (item.Kod == m_Record.ceges_bevall)
                    {
                        sNev = item.Nev;
                        break;
                    }
                }
                return sNev;
            }
        }

        /// <summary>
        /// Static, so every instance binds to the same prgvar.AdobevallTipusok collection.
        /// </summary>
        public static ObservableCollection<KodTablaClass> BevallTipusok
        {
            get { return prgvar.AdobevallTipusok; }
        }

        #region IEditableObject interface
        public override void BeginEdit()
        {
            m_InEditMode = true;
            // Only these three fields are snapshotted, so a cancel restores nothing else on the
            // Adobev object.
            m_Cache = new Adobev()
            {
                dolg_kod = m_Record.dolg_kod,
                bevall_ev = m_Record.bevall_ev,
                ceges_bevall = m_Record.ceges_bevall,
            };
        }

        public override void CancelEdit()
        {
            if (m_Cache == null) return;
            // Copies the snapshot's values back into the wrapped object, so any outside reference
            // to Record sees the restored values.
            m_Record.dolg_kod = m_Cache.dolg_kod;
            m_Record.bevall_ev = m_Cache.bevall_ev;
            m_Record.ceges_bevall = m_Cache.ceges_bevall;
            m_Cache = null;
            m_InEditMode = false;

            // Notifications come after all fields are restored, so bindings read the restored
            // values, including the recomputed BevallNev.
            FirePropertyChanged("Ev");
            FirePropertyChanged("CegesBevall");
            FirePropertyChanged("BevallNev");
        }

        public override void EndEdit()
        {
            // Keeps the values already written into the record and only drops the snapshot.
            m_Cache = null;
            m_InEditMode = false;
        }
        #endregion

    }
}
