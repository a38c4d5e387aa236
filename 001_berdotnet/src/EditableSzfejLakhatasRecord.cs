/*
 * Wraps one SzfejLakhata record for display and fetches its linked Lakhata record once, in the
 * constructor, through the data provider. The flag and value properties read the wrapped record,
 * while the name, beneficiary, account and Yes/No text properties read the fetched Lakhata. The
 * edit methods are empty overrides.
 */
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;


namespace berdotnet
{
    public class EditableSzfejLakhatasRecord : ModelBase
    {
        private SzfejLakhata m_Record;
        berdataprovider dbclient = null;
        private Lakhata m_LakhatasRecord = null;

    
        public EditableSzfejLakhatasRecord(berdataprovider DBClient, SzfejLakhata lakhatas)
        {
            dbclient = DBClient;
            m_Record = lakhatas;
            // The lookup runs only here, so changing lakhatas_azon later does not refresh the
            // Lakhata-based properties.
            m_LakhatasRecord = dbclient.GetLakhatas(m_Record.lakhatas_azon);
        }

        public SzfejLakhata Record { get { return m_Record; } }
        /// <summary>
        /// A flag counts as true only when it equals exactly 1.
        /// </summary>
        public bool LakhatasDolgozonak { get { return (m_Record.lakhatas_dolgozonak == 1); } }
        public bool LakhatasKeszpenz { get { return (m_Record.lakhatas_keszpenz == 1); } }
        /// <summary>
        /// A missing value reads as 0, so a null lakhatas_ertek shows as 0m.
        /// </summary>
        public decimal LakhatasErtek { get { return !m_Record.lakhatas_ertek.HasValue ? 0m : m_Record.lakhatas_ertek.Value; } }
        public string LakhatasNev { get { return m_LakhatasRecord.lakhatas_megnev; } }
        public string LakhatasKedvezmenyezett { get { return m_LakhatasRecord.lakhatas_kedvezmenyezett; } }
        public string LakhatasSzamlaszam { get { return m_LakhatasRecord.lakhatas_szamlaszam; } }
        /// <summary>
        /// Unlike LakhatasDolgozonak, this reads the flag from the fetched Lakhata record, not from
        /// the wrapped record.
        /// </summary>
        public string LakhatasDolgozonakSzoveg { get { return m_LakhatasRecord.lakhatas_dolgozonak == 1 ? "Igen" : "Nem"; } }
        /// <summary>
        /// Gives an empty string when the Lakhata dolgozonak flag is 0. Otherwise it gives "Igen"
        /// or "Nem" from its keszpenz flag, so dolgozonak 1 with keszpenz 0 gives "Nem".
        /// </summary>
        public string LakhatasKeszpenzSzoveg { get { return (m_LakhatasRecord.lakhatas_dolgozonak == 0) ? "" : m_LakhatasRecord.lakhatas_keszpenz == 1 ? "Igen" : "Nem"; } }

        public override void BeginEdit() { }
        public override void CancelEdit() { }
        public override void EndEdit() { }
    }
}
