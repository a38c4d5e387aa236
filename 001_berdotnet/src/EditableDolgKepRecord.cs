/*
 * Wraps a DolgKep record so its Kep byte array can be bound and announced through
 * FirePropertyChanged. It works either for a new record tied to an employee code or for an
 * existing one.
 */
namespace berdotnet
{
    public class EditableDolgKepRecord : ModelBase
    {
        private DolgKep m_Record;
        private berdataprovider dbclient = null;
        public EditableDolgKepRecord(berdataprovider DBClient, int DolgKod)
        {
            dbclient = DBClient;
            // The new record gets only dolg_kod, and kep stays at its default until it is set.
            m_Record = new DolgKep();
            m_Record.dolg_kod = DolgKod;
        }
        public EditableDolgKepRecord(berdataprovider DBClient, DolgKep dolgkep)
        {
            dbclient = DBClient;
            m_Record = dolgkep;
        }
        public DolgKep Record
        {
            get { return m_Record; }
        }
        public byte[] Kep
        {
            get { return m_Record.kep; }
            set
            {
                // There is no equality check, so every assignment fires Kep even when the same
                // array is set.
                m_Record.kep = value;
                FirePropertyChanged("Kep");
            }
        }
        /// <summary>
        /// Begin to edit
        /// </summary>
        public override void BeginEdit()
        {
        }
        /// <summary>
        /// Cancel editing
        /// </summary>
        public override void CancelEdit()
        {
        }
        /// <summary>
        /// End edit
        /// </summary>
        public override void EndEdit()
        {
        }
    }
}
