/*
 * Wraps one Onkente record for editing, exposing its name, account number and type as
 * write-through properties. These call FirePropertyChanged only on real changes. A Kijelolt flag
 * is kept in this wrapper, not in the record. The type's display name comes from the shared
 * prgvar.OnkentesTipusok list. BeginEdit and CancelEdit snapshot and restore the record's values
 * in place, and IDataErrorInfo validates the name and the account number.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace berdotnet
{
    public class EditableOnkentesRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private Onkente m_Record;
        private Onkente m_Cache;
        /// <summary>
        /// Neither constructor sets this, so it starts false until a caller sets UjOnkentes.
        /// </summary>
        private bool m_UjOnkentes;
        /// <summary>
        /// Kijelolt is held only here, so the edit methods neither snapshot nor restore it.
        /// </summary>
        private bool m_Kijelolt;

        private berdataprovider dbclient = null;

        public EditableOnkentesRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new Onkente();
            m_Kijelolt = false;
        }

        public EditableOnkentesRecord(berdataprovider DBClient, Onkente onkentes)
        {
            dbclient = DBClient;
            m_Record = onkentes;
            m_Kijelolt = false;
        }

        /// <summary>
        /// Static, so every wrapper returns the one shared prgvar list rather than its own copy.
        /// </summary>
        public static ObservableCollection<KodTablaClass> OnkentesTipusok
        {
            get
            {
                return berdotnet.prgvar.OnkentesTipusok;
            }
        }

        public Onkente Record
        {
            get
            {
                return m_Record;
            }
        }
        public bool Kijelolt
        {
            get
            {
                return m_Kijelolt;
            }
            set
            {
                if (m_Kijelolt == value)
                    return;
                m_Kijelolt = value;
                FirePropertyChanged("Kijelolt");
            }
        }
        public bool UjOnkentes
        {
            get
            {
                return m_UjOnkentes;
            }
            set
            {
                if (m_UjOnkentes == value)
                    return;
                m_UjOnkentes = value;
                FirePropertyChanged("UjOnkentes");
            }
        }

        public string OnkentesNev
        {
            get
            {
                return m_Record.onkent_nev;
            }
            set
            {
                if (m_Record.onkent_nev == value)
                    return;
                m_Record.onkent_nev = value;
                FirePropertyChanged("OnkentesNev");
            }
        }
        public string OnkentesSzamlaszam
        {
            get
            {
                return m_Record.onkent_szsz;
            }
            set
            {
                if (m_Record.onkent_szsz == value)
                    return;
                m_Record.onkent_szsz = value;
                FirePropertyChanged("OnkentesSzamlaszam");
            }
        }

        public short OnkentesTipus
        {
            get
            {
                return m_Record.onkent_tipus;
            }
            set
            {
                if (m_Record.onkent_tipus == value)
                    return;
                m_Record.onkent_tipus = value;
                FirePropertyChanged("OnkentesTipus");
                // OnkentesTipusNev is computed from the type code, so it must be raised here too,
                // or the shown name would stay on the old type.
                FirePropertyChanged("OnkentesTipusNev");
            }
        }

        public string OnkentesTipusNev
        {
            get
            {
                // Takes the first entry whose Kod equals the type code. With no match,
                // FirstOrDefault gives null, so an unknown code shows no name.
                return berdotnet.prgvar.OnkentesTipusok.Where(b => b.Kod == m_Record.onkent_tipus).Select(b => b.Nev).FirstOrDefault();
            }

        }
        /// <summary>
        /// Read-only here; BeginEdit copies it but CancelEdit does not write it back, as no
        /// property of this class changes it.
        /// </summary>
        public int OnkentesAzon
        {
            get
            {
                return m_Record.onkent_azon;
            }
        }

        public override void BeginEdit()
        {
            // onkent_egyeb has no property in this class but is still copied, so a change made
            // through Record during the edit is undone by CancelEdit. Each call replaces the
            // previous snapshot.
            m_Cache = new Onkente()
            {
                onkent_azon = m_Record.onkent_azon,
                onkent_tipus = m_Record.onkent_tipus,
                onkent_egyeb = m_Record.onkent_egyeb,
                onkent_nev = m_Record.onkent_nev,
                onkent_szsz = m_Record.onkent_szsz
            };
        }
        /// <summary>
        /// Copies the snapshot values back into the live record, so Record keeps its identity. Does
        /// nothing without a prior BeginEdit.
        /// </summary>
        public override void CancelEdit()
        {
            if (m_Cache == null)
                return;
            m_Record.onkent_tipus = m_Cache.onkent_tipus;
            m_Record.onkent_egyeb = m_Cache.onkent_egyeb;
            m_Record.onkent_nev = m_Cache.onkent_nev;
            m_Record.onkent_szsz = m_Cache.onkent_szsz;
            m_Cache = null;
            FirePropertyChanged("OnkentesNev");
            FirePropertyChanged("OnkentesSzamlaszam");
            FirePropertyChanged("OnkentesTipusNev");
            FirePropertyChanged("OnkentesTipus");
        }
        /// <summary>
        /// Keeps the edits by dropping the snapshot, after which CancelEdit returns early.
        /// </summary>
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

        /// <summary>
        /// OnkentesTipus is not validated; only the name, which must be non-blank, and the account
        /// number are.
        /// </summary>
        public bool IsValid()
        {
            return
                (IsValid("OnkentesNev") == null) &&
                (IsValid("OnkentesSzamlaszam") == null);
        }

        private string IsValid(string propertyName)
        {
            string result = null;
            switch (propertyName)
            {
                case "OnkentesNev":
                    {
                        if (string.IsNullOrWhiteSpace(OnkentesNev))
                            result = "Az önkéntespénztár nevének kitöltése kötelező!";
                        break;
                    }
                case "OnkentesSzamlaszam":
                    {
                        // A blank account number is allowed; a filled one must pass
                        // SzamellClass.GiroEll.
                        if (!string.IsNullOrWhiteSpace(OnkentesSzamlaszam))
                        {
                            if (!SzamellClass.GiroEll(OnkentesSzamlaszam))
                                result = "Hibás Számlaszám!";
                        }
                        break;
                    }
            }
            return result;
        }

        /// <summary>
        /// Always null; errors are given per property through the indexer.
        /// </summary>
        public string Error
        {
            get { return null; }
        }
    }
}
