/*
 * Wraps a Telephely record together with a separate cimtipus address object for editing. Id, name
 * and KSH code write straight to the record, while the ten address properties write only to the
 * cimtipus object. The existing-record constructor builds that object from telephely_cim through
 * CimXmlbol, and Cim turns it back into one string through CimtipusToString. BeginEdit copies the
 * record fields and, field by field, the address; CancelEdit restores both and EndEdit drops the
 * record copy. Only the name is validated, and it is always required.
 */
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Telephely rekord szerkeszthetővé tétele
    /// </summary>
    public class EditableTelephelyRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// The caller's record when an existing site is wrapped, so edits change it in place.
        /// </summary>
        Telephely m_Record; // Telephley rekord
        Telephely m_Cache; // Telephely rekord mentett példánya regi értékek visszaállítására
        /// <summary>
        /// Neither constructor sets it, so it starts false; validation in this class does not read
        /// it.
        /// </summary>
        bool m_UjTelephely; // Új telephely
        /// <summary>
        /// The live address object behind the address properties. In this class,
        /// m_Record.telephely_cim is written only by CancelEdit, so address edits stay in this
        /// object.
        /// </summary>
        cimtipus m_TelephelyCim; // Telephely címe
        /// <summary>
        /// A field-by-field copy made by BeginEdit; CancelEdit makes it the live address.
        /// </summary>
        cimtipus m_TelephelyCimCache; // Telephely címének mentett példánya regi értékek visszaállítására

        /// <summary>
        /// Parses the stored address (CimXmlbol) and formats it for display (CimtipusToString).
        /// </summary>
        berdataprovider dbclient = null; // Adatbázis kliens

        /// <summary>
        /// Szerkeszthető telephely rekord létrehozása
        /// </summary>
        /// <param name="DBClient"></param>
        public EditableTelephelyRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new Telephely();
            m_TelephelyCim = new cimtipus();
            // A new site starts with this country and an empty name and KSH code; the other
            // address parts keep cimtipus defaults.
            m_TelephelyCim.Orszag = "Magyarország";
            // An empty name still fails validation, which treats blank the same as missing.
            m_Record.telephely_nev = string.Empty;
            m_Record.ksh_kod = string.Empty;
        }

        public EditableTelephelyRecord(berdataprovider DBClient, Telephely thely)
        {
            dbclient = DBClient;
            m_Record = thely;
            // The address is parsed once here; later address edits change only m_TelephelyCim.
            m_TelephelyCim = dbclient.CimXmlbol(m_Record.telephely_cim);
        }

        /// <summary>
        /// Telephely rekord
        /// </summary>
        public Telephely Record
        {
            get { return m_Record; }
        }

        /// <summary>
        /// Új telephely
        /// </summary>
        public bool UjTelephely
        {
            get { return m_UjTelephely; }
            set
            {
                if (m_UjTelephely == value) return;
                m_UjTelephely = value;
                FirePropertyChanged("UjTelephely");
            }
        }

        /// <summary>
        /// Telephely ID-je
        /// </summary>
        public int TelephelyId
        {
            // The id passes through to the record like the other record fields and is part of the
            // snapshot.
            get { return m_Record.telephely_id; }
            set
            {
                if (m_Record.telephely_id == value) return;
                m_Record.telephely_id = value;
                FirePropertyChanged("TelephelyId");
            }
        }

        /// <summary>
        /// Telephely neve
        /// </summary>
        public string TelephelyNev
        {
            get { return m_Record.telephely_nev; }
            set
            {
                if (m_Record.telephely_nev == value) return;
                m_Record.telephely_nev = value;
                FirePropertyChanged("TelephelyNev");
            }
        }

        /// <summary>
        /// KSH kód
        /// </summary>
        public string KSHKod
        {
            get { return m_Record.ksh_kod; }
            set
            {
                if (m_Record.ksh_kod == value) return;
                m_Record.ksh_kod = value;
                FirePropertyChanged("KSHKod");
            }
        }

        /// <summary>
        /// Telephely címe
        /// </summary>
        public cimtipus TelephelyCim
        {
            // Returns the live object itself, so callers that change its members bypass the
            // notices raised by the address properties. After CancelEdit this is a different
            // instance.
            get { return m_TelephelyCim; }
        }

        /// <summary>
        /// Telephely címe egy string-ben
        /// </summary>
        public string Cim
        {
            get
            {
                // Built on each read from the current address; the address setters raise only
                // their own names, not Cim.
                return dbclient.CimtipusToString(m_TelephelyCim);
            }

        }

        /// <summary>
        /// Each address property below follows the same pattern: an equality check, a write to
        /// m_TelephelyCim, and a notice for its own name only.
        /// </summary>
        public string TelephelyOrszag
        {
            get { return m_TelephelyCim.Orszag; }
            set
            {
                if (m_TelephelyCim.Orszag == value) return;
                m_TelephelyCim.Orszag = value;
                FirePropertyChanged("TelephelyOrszag");
            }
        }

        public string TelephelyIrszam
        {
            get { return m_TelephelyCim.Irszam; }
            set
            {
                if (m_TelephelyCim.Irszam == value) return;
                m_TelephelyCim.Irszam = value;
                FirePropertyChanged("TelephelyIrszam");
            }
        }

        public string TelephelyTelepules
        {
            get { return m_TelephelyCim.Telepules; }
            set
            {
                if (m_TelephelyCim.Telepules == value) return;
                m_TelephelyCim.Telepules = value;
                FirePropertyChanged("TelephelyTelepules");
            }
        }

        public string TelephelyKozterulet
        {
            get { return m_TelephelyCim.Kozterulet; }
            set
            {
                if (m_TelephelyCim.Kozterulet == value) return;
                m_TelephelyCim.Kozterulet = value;
                FirePropertyChanged("TelephelyKozterulet");
            }
        }

        public string TelephelyKozteruletJelleg
        {
            get { return m_TelephelyCim.KozteruletJelleg; }
            set
            {
                if (m_TelephelyCim.KozteruletJelleg == value) return;
                m_TelephelyCim.KozteruletJelleg = value;
                FirePropertyChanged("TelephelyKozteruletJelleg");
            }
        }

        public string TelephelyHazszam
        {
            get { return m_TelephelyCim.Hazszam; }
            set
            {
                if (m_TelephelyCim.Hazszam == value) return;
                m_TelephelyCim.Hazszam = value;
                FirePropertyChanged("TelephelyHazszam");
            }
        }

        public string TelephelyEpulet
        {
            get { return m_TelephelyCim.Epulet; }
            set
            {
                if (m_TelephelyCim.Epulet == value) return;
                m_TelephelyCim.Epulet = value;
                FirePropertyChanged("TelephelyEpulet");
            }
        }

        public string TelephelyLepcsohaz
        {
            get { return m_TelephelyCim.Lepcsohaz; }
            set
            {
                if (m_TelephelyCim.Lepcsohaz == value) return;
                m_TelephelyCim.Lepcsohaz = value;
                FirePropertyChanged("TelephelyLepcsohaz");
            }
        }

        public string TelephelyEmelet
        {
            get { return m_TelephelyCim.Emelet; }
            set
            {
                if (m_TelephelyCim.Emelet == value) return;
                m_TelephelyCim.Emelet = value;
                FirePropertyChanged("TelephelyEmelet");
            }
        }

        /// <summary>
        /// The last of the ten address parts; BeginEdit copies all ten into the address snapshot.
        /// </summary>
        public string TelephelyAjto
        {
            get { return m_TelephelyCim.Ajto; }
            set
            {
                if (m_TelephelyCim.Ajto == value) return;
                m_TelephelyCim.Ajto = value;
                FirePropertyChanged("TelephelyAjto");
            }
        }

        /// <summary>
        /// A szerkesztés elkezdése
        /// </summary>
        public override void BeginEdit()
        {
            // Record fields go into a fresh Telephely. telephely_cim is copied as the record holds
            // it, while the edited address parts are saved separately below.
            m_Cache = new Telephely()
            {
                telephely_id = m_Record.telephely_id,
                telephely_nev = m_Record.telephely_nev,
                telephely_cim = m_Record.telephely_cim,
                telephely_egyeb = m_Record.telephely_egyeb,
                ksh_kod = m_Record.ksh_kod
            };
            // A separate cimtipus with every part copied, so later edits to m_TelephelyCim leave
            // the saved address intact.
            m_TelephelyCimCache = new cimtipus()
            {
                Orszag = m_TelephelyCim.Orszag,
                Irszam = m_TelephelyCim.Irszam,
                Telepules = m_TelephelyCim.Telepules,
                Kozterulet = m_TelephelyCim.Kozterulet,
                KozteruletJelleg = m_TelephelyCim.KozteruletJelleg,
                Hazszam = m_TelephelyCim.Hazszam,
                Epulet = m_TelephelyCim.Epulet,
                Lepcsohaz = m_TelephelyCim.Lepcsohaz,
                Emelet = m_TelephelyCim.Emelet,
                Ajto = m_TelephelyCim.Ajto
            };
        }

        /// <summary>
        /// Szerkesztés visszavonása
        /// </summary>
        public override void CancelEdit()
        {
            // The record gets its snapshot values back and the address object is swapped back.
            m_Record.telephely_id = m_Cache.telephely_id;
            // CancelEdit reads both snapshots without a null check, so BeginEdit must come first.
            m_Record.telephely_nev = m_Cache.telephely_nev;
            m_Record.telephely_cim = m_Cache.telephely_cim;
            m_Record.telephely_egyeb = m_Cache.telephely_egyeb;
            m_Record.ksh_kod = m_Cache.ksh_kod;
            // The saved object becomes the live address instead of having its values copied back,
            // so TelephelyCim returns a different instance after the cancel.
            m_TelephelyCim = m_TelephelyCimCache;
            m_Cache = null;
            m_TelephelyCimCache = null;
            // Notices go out only after both snapshots are restored and cleared.
            FirePropertyChanged("TelephelyNev");
            FirePropertyChanged("KSHKod");
        }

        /// <summary>
        /// Szerkesztés befejezése
        /// </summary>
        public override void EndEdit()
        {
            // Changes stay in place and only the record snapshot is cleared. m_TelephelyCimCache
            // keeps its copy until the next BeginEdit replaces it or CancelEdit uses it.
            m_Cache = null;
        }

        //Ellenőrzés
        public string this[string propertyName]
        {
            // IDataErrorInfo lookup; a null result means the property is valid.
            get { return IsValid(propertyName); }
        }

        /// <summary>
        /// Az objektum értékeinek validálása
        /// </summary>
        /// <returns></returns>
        public bool IsValid()
        {
            // Valid exactly when the name is not null, empty or whitespace; no other field is
            // checked.
            return (string.IsNullOrEmpty(IsValid("TelephelyNev")));
        }

        /// <summary>
        /// Egy adott tulajdonság ellenőrzése
        /// </summary>
        /// <param name="propertyName">A vizsgált tulajdonság neve</param>
        /// <returns></returns>
        private string IsValid(string propertyName)
        {
            string retVal = null;
            // No edit-mode gate: the rule applies at any time, and every other property name
            // returns null.
            switch (propertyName)
            {
                case "TelephelyNev":
                    if (string.IsNullOrWhiteSpace(TelephelyNev))
                    {
                        retVal = "A telephely nevének kitöltése kötelező!";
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
