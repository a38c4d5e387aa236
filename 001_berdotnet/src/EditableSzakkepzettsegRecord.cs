/*
 * Wraps one Szakk record for editing in a bound view. Its properties write straight into the
 * record and raise change notifications. BeginEdit snapshots the three columns for CancelEdit, and
 * the IDataErrorInfo indexer checks only the name. The name check asks the data provider through
 * SzakkExists, passing the new-record flag and the current id. Neither constructor sets UjSzakk,
 * so it starts false.
 */
using System.ComponentModel;

namespace berdotnet
{
    #region EditableSzakkepzettsegRecord
    /// <summary>
    /// Szerkeztheto szudelt (Szakk) osztaly
    /// </summary>
    public class EditableSzakkepzettsegRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        #region Private mezok
        /// <summary>
        /// The wrapped record. Properties write into it directly, so the object passed to the
        /// second constructor changes as edits are made.
        /// </summary>
        private Szakk m_Record;
        private Szakk m_Cache;
        private bool m_UjSzakk;

        private berdataprovider dbclient = null;
        #endregion

        #region Konstruktorok
        /// <summary>
        /// 1. konstruktor - uz szudelberuu sablon
        /// </summary>
        /// <param name="DBClient">Adatelerest vegzo objektum</param>
        public EditableSzakkepzettsegRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;

            m_Record = new Szakk();            
        }
        /// <summary>
        /// 2. konstruktor - a parameterben megadott Szakk rekord
        /// </summary>
        /// <param name="DBClient">Adatelerest vegzo objektum</param>

        /// <param name="szakk">Szarmaztatott Szakk rekord</param>
        public EditableSzakkepzettsegRecord(berdataprovider DBClient, Szakk szakk)
        {
            dbclient = DBClient;

            // The record is wrapped as it is; UjSzakk keeps its default of false.
            m_Record = szakk;
        }
        #endregion



        /// <summary>
        /// A kezelt Szakk rekord
        /// </summary>
        public Szakk Record
        {
            get
            {
                return m_Record;
            }
        }


        #region Properytk

        public bool UjSzakk
        {
            get
            {
                return m_UjSzakk;
            }
            set
            {
                if (m_UjSzakk == value) return;
                m_UjSzakk = value;
                FirePropertyChanged("UjSzakk");
            }
        }

        public int SzakkAzon
        {
            get
            {
                return m_Record.szakk_azon;
            }
            set
            {
                if (m_Record.szakk_azon == value) return;
                m_Record.szakk_azon = value;
                FirePropertyChanged("SzakkAzon");
            }
        }
        public string SzakkMegnev
        {
            get
            {
                return m_Record.szakk_megnev;
            }
            set
            {
                if (m_Record.szakk_megnev == value) return;
                m_Record.szakk_megnev = value;
                FirePropertyChanged("SzakkMegnev");
            }
        }
        public short? SzakkHasznalt
        {
            get
            {
                return m_Record.szakk_haszn;
            }
            set
            {
                if (m_Record.szakk_haszn == value) return;
                m_Record.szakk_haszn = value;
                FirePropertyChanged("SzakkHasznalt");
            }
        }
        #endregion

        #region IEditableObject members

        public override void BeginEdit()
        {
            // Calling BeginEdit again before EndEdit or CancelEdit replaces the snapshot with the
            // current values.
            m_Cache = new Szakk()
            {
                szakk_azon = m_Record.szakk_azon,
                szakk_megnev = m_Record.szakk_megnev,
                szakk_haszn = m_Record.szakk_haszn
            };
        }

        /// <summary>
        /// The snapshot is read and then cleared, so BeginEdit must precede each CancelEdit.
        /// </summary>
        public override void CancelEdit()
        {
            // Copies the snapshot values back; SzakkAzon and UjSzakk are not notified, so those
            // bindings are not refreshed.
            m_Record.szakk_azon = m_Cache.szakk_azon;
            m_Record.szakk_megnev = m_Cache.szakk_megnev;
            m_Record.szakk_haszn = m_Cache.szakk_haszn;
            m_Cache = null;
            FirePropertyChanged("SzakkMegnev");
            FirePropertyChanged("SzakkHasznalt");
        }

   

        public override void EndEdit()
        {
            // Committing only discards the snapshot, because the edits are already in m_Record.
            m_Cache = null;
        }
        #endregion

        #region IDataErrorInfo members

        public string this[string propertyName]
        {
            get
            {
                // Returns null for every property except SzakkMegnev.
                return IsValid(propertyName);
            }

        }

        public bool IsValid()
        {
            // Only the name is validated; the id and the usage column always count as valid.
            return string.IsNullOrEmpty(IsValid("SzakkMegnev"));
        }

        private string IsValid(string propertyName)
        {
            string hibauz = null;

            switch (propertyName)
            {
                case "SzakkMegnev":
                    // The provider is queried only once the name is non-blank, so an empty name
                    // never triggers a lookup.
                    if (this.SzakkMegnev == null || string.IsNullOrWhiteSpace(this.SzakkMegnev))
                    {
                        hibauz = "A megnevezés kitöltése kötelező!";
                    }
                    else if (dbclient.SzakkExists(SzakkMegnev, UjSzakk, Record.szakk_azon))
                    {
                        hibauz = "Már létező szakképzettség!";
                    }
                    break;
            }
            return hibauz;
        }

        /// <summary>
        /// No object-level error is reported; the indexer carries the only message.
        /// </summary>
        public string Error
        {
            get
            {
                return null;
            }


        }
        #endregion       

    }
    #endregion
}
