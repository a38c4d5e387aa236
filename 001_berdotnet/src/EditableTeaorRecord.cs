/*
 * Wraps a Teaor08 record for editing and checks it through IDataErrorInfo. Properties write
 * straight to the record. BeginEdit copies the three fields into m_Cache, CancelEdit copies them
 * back and re-raises them, and EndEdit drops the copy. Validation is always active and requires a
 * code and a name. When UjTeaor is set, the code is also checked against existing codes through
 * the data provider, and m_Tipus chooses which check is used.
 */
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// TEÁOR rekord szerkeszthetővé tétele
    /// </summary>
    public class EditableTeaorRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        Teaor08 m_Record; // TEÁOR rekord
        Teaor08 m_Cache; // TEÁOR rekord mentett példánya regi értékek visszaállítására
        /// <summary>
        /// False in both constructors; validation looks for duplicate codes only after a caller
        /// sets it to true.
        /// </summary>
        bool m_UjTeaor; // Új TEÁOR
        /// <summary>
        /// With 0 the duplicate check uses TeaorExists; any other value uses Teaor25Exists.
        /// </summary>
        short m_Tipus = 0;
        berdataprovider dbclient = null; // Adatbázis kliens

        /// <summary>
        /// A new record whose code and name keep the record's defaults, so validation reports them
        /// until they are filled in.
        /// </summary>
        public EditableTeaorRecord(berdataprovider DBClient, short tipus = 0)
        {
            dbclient = DBClient;
            m_Record = new Teaor08();
            m_Tipus = tipus;
        }
        public EditableTeaorRecord(berdataprovider DBClient, Teaor08 teaor, short tipus = 0)
        {
            dbclient = DBClient;
            // The caller's record is wrapped, not copied.
            m_Record = teaor;
            m_Tipus = tipus;
        }

        /// <summary>
        /// TEÁOR rekord
        /// </summary>
        public Teaor08 Record
        {
            get { return m_Record; }
        }

        /// <summary>
        /// Új TEÁOR
        /// </summary>
        public bool UjTeaor
        {
            get { return m_UjTeaor; }
            set
            {
                if (m_UjTeaor == value) return;
                m_UjTeaor = value;
                FirePropertyChanged("UjTeaor");
            }
        }

        /// <summary>
        /// TEÁOR kód
        /// </summary>
        public string TeaorKod
        {
            get { return m_Record.teaor_kod; }
            set
            {
                if (m_Record.teaor_kod == value) return;
                m_Record.teaor_kod = value;
                FirePropertyChanged("TeaorKod");
            }
        }

        /// <summary>
        /// TEÁOR megnevezése
        /// </summary>
        public string TeaorMegnev
        {
            get { return m_Record.teaor_megnev; }
            set
            {
                if (m_Record.teaor_megnev == value) return;
                m_Record.teaor_megnev = value;
                FirePropertyChanged("TeaorMegnev");
            }
        }

        /// <summary>
        /// TEÁOR használatban van-e?
        /// </summary>
        public short? TeaorHasznalt
        {
            get { return m_Record.teaor_haszn; }
            set
            {
                // Nullable comparison: null to null is no change, while null to a value is a
                // change.
                if (m_Record.teaor_haszn == value) return;
                m_Record.teaor_haszn = value;
                FirePropertyChanged("TeaorHasznalt");
            }
        }

        /// <summary>
        /// A szerkesztés elkezdése
        /// </summary>
        public override void BeginEdit()
        {
            // A new instance holds the saved values, so later edits to m_Record leave it intact.
            m_Cache = new Teaor08()
            {
                teaor_kod = m_Record.teaor_kod,
                teaor_megnev = m_Record.teaor_megnev,
                teaor_haszn = m_Record.teaor_haszn
            };
        }

        /// <summary>
        /// Szerkesztés visszavonása
        /// </summary>
        public override void CancelEdit()
        {
            // The snapshot's values are copied back and the screen re-reads all three fields.
            if (m_Cache.teaor_kod != null) m_Record.teaor_kod = m_Cache.teaor_kod;
            // The name and usage flag are copied back unconditionally, while the code above is
            // copied back only when the snapshot code is non-null. CancelEdit reads m_Cache
            // without a null check, so BeginEdit must come first.
            m_Record.teaor_megnev = m_Cache.teaor_megnev;
            m_Record.teaor_haszn = m_Cache.teaor_haszn;
            m_Cache = null;
            FirePropertyChanged("TeaorKod");
            FirePropertyChanged("TeaorMegnev");
            FirePropertyChanged("TeaorHasznalt");
        }

        /// <summary>
        /// Szerkesztés befejezése
        /// </summary>
        public override void EndEdit()
        {
            // Changes already live in m_Record; ending the edit only drops the snapshot.
            m_Cache = null;
        }

        //Ellenőrzés
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        /// <summary>
        /// Az objektum értékeinek validálása
        /// </summary>
        /// <returns></returns>
        public bool IsValid()
        {
            // The code is checked first, then the name. && skips the name check once the code
            // fails, and the code check can call the data provider.
            return (string.IsNullOrEmpty(IsValid("TeaorKod")) && string.IsNullOrEmpty(IsValid("TeaorMegnev")));
        }

        /// <summary>
        /// Egy adott tulajdonság ellenőrzése
        /// </summary>
        /// <param name="propertyName">A vizsgált tulajdonság neve</param>
        /// <returns></returns>
        private string IsValid(string propertyName)
        {
            string retVal = null;
            // There is no edit-mode gate here. Bindings ask on each query, and for a new record
            // every non-blank code check goes to the data provider.
            switch (propertyName)
            {
                case "TeaorKod":
                    if (string.IsNullOrWhiteSpace(TeaorKod))
                    {
                        retVal = "A TEÁOR kód kitöltése kötelező!";
                    }
                    else
                    {
                        if (UjTeaor)
                        {
                            // Example: with m_Tipus 0 and a code TeaorExists already knows, the
                            // result is the duplicate message; with m_Tipus 1 the same code is
                            // checked through Teaor25Exists instead.
                            if (m_Tipus == 0)
                            {
                                if(dbclient.TeaorExists(TeaorKod))
                                {
                                    retVal = "Már létező TEÁOR kód!";
                                };
                            }
                            else
                            {
                                if (dbclient.Teaor25Exists(TeaorKod))
                                {
                                    retVal = "Már létező TEÁOR kód!";
                                };
                            }
                        }
                    }
                    break;
                case "TeaorMegnev":
                    if (string.IsNullOrWhiteSpace(TeaorMegnev))
                    {
                        retVal = "A megnevezés kitöltése kötelező!";
                    }
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Hibaüzenet
        /// </summary>
        public string Error
        {
            // No object-level error; messages come only from the indexer.
            get { return null; }
        }
    }
}
