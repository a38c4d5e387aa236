using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Titulust tartalamzó rekord szerkeszthetővé tétele
    /// </summary>
    public class EditableTitulusRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        Titulus m_Record; // Titulus rekord
        Titulus m_Cache; // Titulus rekord mentett példánya regi értékek visszaállítására
        bool m_UjTitulus; // Új titulus
        berdataprovider dbclient = null; // Adatbázis kliens

        /// <summary>
        /// Starts from an empty record. UjTitulus stays false until set, and until then no
        /// duplicate check runs.
        /// </summary>
        public EditableTitulusRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new Titulus();
        }

        /// <summary>
        /// Wraps the given record without copying, so edits change it in place.
        /// </summary>
        public EditableTitulusRecord(berdataprovider DBClient, Titulus titrec)
        {
            dbclient = DBClient;
            m_Record = titrec;
        }

        /// <summary>
        /// Titulus rekord
        /// </summary>
        public Titulus Record
        {
            get { return m_Record; }
        }

        /// <summary>
        /// Új titulus
        /// </summary>
        public bool UjTitulus
        {
            get { return m_UjTitulus; }
            set
            {
                if (m_UjTitulus == value) return;
                m_UjTitulus = value;
                FirePropertyChanged("UjTitulus");
            }
        }

        /// <summary>
        /// Titulus neve
        /// </summary>
        public string TitulusNev
        {
            get { return m_Record.titulus; }
            set
            {
                if (m_Record.titulus == value) return;
                m_Record.titulus = value;
                FirePropertyChanged("TitulusNev");
            }
        }

        /// <summary>
        /// Titulus jelentése
        /// </summary>
        public string TitulusJelentes
        {
            get { return m_Record.titulus_jelentes; }
            set
            {
                if (m_Record.titulus_jelentes == value) return;
                m_Record.titulus_jelentes = value;
                FirePropertyChanged("TitulusJelentes");
            }
        }

        /// <summary>
        /// A szerkesztés elkezdése
        /// </summary>
        public override void BeginEdit()
        {
            // Copy of both fields, restored on cancel.
            m_Cache = new Titulus()
            {
                titulus = m_Record.titulus,
                titulus_jelentes = m_Record.titulus_jelentes
            };
        }

        /// <summary>
        /// Szerkesztés visszavonása
        /// </summary>
        public override void CancelEdit()
        {
            // The snapshot values are copied back into the record and both bound fields are re-raised.
            if (m_Cache == null) return;
            if (m_Cache.titulus != null) m_Record.titulus = m_Cache.titulus;
            m_Record.titulus_jelentes = m_Cache.titulus_jelentes;
            m_Cache = null;
            FirePropertyChanged("TitulusNev");
            FirePropertyChanged("TitulusJelentes");
        }

        /// <summary>
        /// Szerkesztés befejezése
        /// </summary>
        public override void EndEdit()
        {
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
            // Only the title is checked; the meaning may be left empty.
            return (string.IsNullOrEmpty(IsValid("TitulusNev")));
        }

        /// <summary>
        /// Egy adott tulajdonság ellenőrzése
        /// </summary>
        /// <param name="propertyName">A vizsgált tulajdonság neve</param>
        /// <returns></returns>
        private string IsValid(string propertyName)
        {
            string retVal = null;
            switch (propertyName)
            {
                case "TitulusNev":
                    if (string.IsNullOrWhiteSpace(TitulusNev))
                    {
                        retVal = "A titulus kitöltése kötelező!";
                    }
                    else
                    {
                        // The duplicate lookup runs only for new titles, so an existing one is not
                        // reported as clashing with itself.
                        if (UjTitulus)
                        {
                            if (dbclient.TitulusExists(TitulusNev))
                            {
                                retVal = "Már létező titulus!";
                            };
                        }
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
            get { return null; }
        }
    }
}
