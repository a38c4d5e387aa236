/*
 * Exposes one Lakhata row and a separate lakhatasadat detail object as bindable properties for an
 * editor. Each setter raises a change notification through FirePropertyChanged only when the value
 * actually changes. Row fields are read and written directly on the Lakhata instance. The detail
 * fields (Irszam through SzerzodesSzam) live on the lakhatasadat object, which the second
 * constructor gets from the provider's LakhatasAdatXmlbol. BeginEdit snapshots both objects,
 * CancelEdit restores them and re-announces every bound property, and EndEdit drops the snapshots.
 * Validation through the IDataErrorInfo indexer reports errors only while an edit is in progress.
 */
using System.ComponentModel;
using System.Linq;

namespace berdotnet
{
    public class EditableLakhatasRecord : ModelBase,IEditableObject,IDataErrorInfo
    {
        #region ADattagok

        /// <summary>
        /// A szerkesztendő lakhatás rekord
        /// </summary>
        private Lakhata m_Record;

        /// <summary>
        /// A szerkesztett record eredeti adatainak letárolása a szerkesztés megkezdésekor
        /// </summary>
        private Lakhata m_Cache;

        /// <summary>
        /// Szerkesztés alatt van-e a rekord
        /// </summary>
        private bool m_InEditMode = false;

        /// <summary>
        /// Új lakhatás szerkesztése van-e
        /// </summary>
        private bool m_UjLakhatas;

        //a kiválasztott dataprovider példány
        berdataprovider dbclient = null;

        //a lakhatasadat objektum, amelyhez a binding kapcsolódik
        lakhatasadat m_LakhatasAdat;

        //a lakhatasadat objektum robosztus másolata, amelyet arra használunk ha van megszakítas
        lakhatasadat m_LakhatasAdatCache;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="DBClient">A dataprovider példány</param>
        /// <param name="dolgkod">A dolgozó kódja</param>
        public EditableLakhatasRecord(berdataprovider DBClient,int dolgkod)
        {
            // Starts a blank row for the given employee code. The tenant flag is on (1), the cash
            // flag is off (0) and the type is 0. Every text field is an empty string rather than
            // null, so the setters' comparisons and the validation start from a defined value.
            // UjLakhatas stays false unless the caller sets it.
            dbclient = DBClient;

            m_Record = new Lakhata();

            m_Record.dolg_kod = dolgkod;
            m_Record.lakhatas_dolgozonak = 1;
            m_Record.lakhatas_keszpenz = 0;
            m_Record.lakhatas_kedvezmenyezett = string.Empty;
            m_Record.lakhatas_szamlaszam = string.Empty;
            m_Record.lakhatas_megnev=string.Empty;
            m_Record.lakhatas_tipus = 0;
            m_Record.lakhatas_megj = string.Empty;
            // The detail object starts empty here and no provider call is made, unlike the
            // constructor that takes an existing row.
            m_LakhatasAdat = new lakhatasadat();
        }

        /// <summary>
        /// Wraps an existing row without applying any defaults, so the row's stored values,
        /// including any nulls, are shown as they are.
        /// </summary>
        public EditableLakhatasRecord(berdataprovider DBClient,Lakhata lakhatas)
        {
            dbclient = DBClient;

            // The passed entity is edited in place, so changes made through the setters are
            // visible on the caller's object until CancelEdit copies the snapshot back.
            m_Record = lakhatas;

            // The detail fields are rebuilt from the row's lakhatas_adatok by the provider.
            // Nothing in this class writes the edited detail object back into lakhatas_adatok; it
            // is reachable only through the LakhatasAdat property.
            m_LakhatasAdat = dbclient.LakhatasAdatXmlbol(m_Record.lakhatas_adatok);
        }

        /// <summary>
        /// Új lakhatás lett-e megadva, vagy meglévő szerkesztése van?
        /// </summary>
        public bool UjLakhatas
        {
            get
            {
                return m_UjLakhatas;
            }
            set
            {
                // Only stores and announces the flag; no other member of this class reads it.
                if (m_UjLakhatas == value)
                    return;

                m_UjLakhatas = value;
                FirePropertyChanged("UjLakhatas");
            }
        }

        /// <summary>
        /// A szerkesztett rekord
        /// </summary>
        public Lakhata Record
        {
            get
            {
                // Returns the wrapped instance itself, so the caller sees every change made
                // through the setters at once, before EndEdit.
                return m_Record;
            }
        }

        /// <summary>
        /// A dolgozó kódja
        /// </summary>
        public int DolgKod
        {
            get
            {
                return m_Record.dolg_kod;
            }
            set
            {
                // Like every setter here, this returns early when the value is unchanged, so a
                // no-op assignment raises no PropertyChanged event.
                if (m_Record.dolg_kod == value)
                    return;

                m_Record.dolg_kod = value;
                FirePropertyChanged("DolgKod");
            }
        }

        /// <summary>
        /// A lakhatás azonosítója
        /// </summary>
        public int LakhatasAzon
        {
            get
            {
                // Read-only here; the identifier changes only when CancelEdit restores the
                // snapshot.
                return m_Record.lakhatas_azon;
            }
        }

        /// <summary>
        /// A lakhatás neve
        /// </summary>
        public string LakhatasMegnev
        {
            get
            {
                return m_Record.lakhatas_megnev;
            }
            set
            {
                if (m_Record.lakhatas_megnev == value)
                    return;

                m_Record.lakhatas_megnev = value;
                FirePropertyChanged("LakhatasMegnev");
            }
        }

        /// <summary>
        /// A lakhatás típus kódja (1-Bankszámla)
        /// </summary>
        public short LakhatasTipus
        {
            get
            {
                return m_Record.lakhatas_tipus;
            }
            set
            {
                if (m_Record.lakhatas_tipus == value)
                    return;

                // Choosing type 1 forces the tenant flag to 0 by writing the field directly. That
                // bypasses the LakhatasDolgozonak setter, so beneficiary name and account number
                // are not cleared. Example: type 0 with flag 1 becomes type 1 with flag 0, and
                // switching back to type 0 leaves the flag at 0.
                m_Record.lakhatas_tipus = value;

                if (m_Record.lakhatas_tipus == 1)
                {
                    m_Record.lakhatas_dolgozonak = 0;
                }

                // All five names are raised because LakhatasTipusNev, BankotRogzit and both
                // tenant-flag properties are computed from the fields just changed. The flag
                // notifications fire even when the flag was already 0.
                FirePropertyChanged("LakhatasTipus");
                FirePropertyChanged("LakhatasTipusNev");
                FirePropertyChanged("BankotRogzit");
                FirePropertyChanged("LakhatasDolgozonak");
                FirePropertyChanged("LakhatasDolgozonakSzoveg");

            }
        }

        
        /// <summary>
        /// Visszaad egy jelzőt, hogy a lakhatás típusnál bank kiválasztásra került-e
        /// </summary>
        public bool BankotRogzit
        {
            get
            {
                // Computed from the type code, so it has no setter. It is announced by the
                // LakhatasTipus setter and by CancelEdit.
                return m_Record.lakhatas_tipus == 1;
            }
        }


        /// <summary>
        /// A lakhatás típus táblát adja vissza
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<KodTablaClass> LakhatasTipusok
        {
            get
            {
                // Comes from prgvar, so every instance returns the same collection.
                return prgvar.LakhatasTipusok;
            }

        }

        /// <summary>
        /// A lakhatás típus neve
        /// </summary>
        public string LakhatasTipusNev
        {
            // Returns null when no table row has a matching Kod, for example when the type is
            // still the default 0 and the table holds no row with Kod 0. If several rows match,
            // the first in collection order wins.
            get
            {
                //kiválasztjuk azt a sort a lakhatás típus kódtáblából amelyiknek a szám része egyezik a szerkesztett rekord lakhatás típusával
                return LakhatasTipusok.Where(t => t.Kod == m_Record.lakhatas_tipus).Select(t => t.Nev).FirstOrDefault();
            }
        }

        /// <summary>
        /// bérlő-e a dolgozó
        /// </summary>
        public bool LakhatasDolgozonak
        {
            get
            {
                // True only for the stored value 1; the setters here write only 0 or 1.
                return m_Record.lakhatas_dolgozonak == 1;
            }
            set
            { 
                // Turning the flag on clears beneficiary name and account number through their own
                // setters, so those bindings get their own notifications; turning it off leaves
                // both as they are. Example: flag 0 with a filled account number, set to true,
                // gives flag 1, both strings empty and four notifications.
                if (value)
                {
                    if (m_Record.lakhatas_dolgozonak == 1)
                        return;

                    m_Record.lakhatas_dolgozonak = 1;

                    LakhatasKedvezmenyezett = string.Empty;
                    LakhatasSzamlaszam = string.Empty;

                    FirePropertyChanged("LakhatasDolgozonak");
                    FirePropertyChanged("LakhatasDolgozonakSzoveg");
                }
                else
                {
                    if (m_Record.lakhatas_dolgozonak == 0)
                        return;

                    m_Record.lakhatas_dolgozonak = 0;

                    FirePropertyChanged("LakhatasDolgozonak");
                    FirePropertyChanged("LakhatasDolgozonakSzoveg");
                }

            }
        }

        /// <summary>
        /// A bérlő-e mező szöveges megjelenése
        /// </summary>
        public string LakhatasDolgozonakSzoveg
        {
            get
            {
                // Text form of the same flag: 1 gives "Igen", any other value gives "Nem".
                return m_Record.lakhatas_dolgozonak == 1 ? "Igen" : "Nem";
            }
        }


        /// <summary>
        /// Készpénzes-e a rekord
        /// </summary>
        public bool LakhatasKeszpenz
        {
            get
            {
                // Stored as 1 or 0. No other field changes with it and validation does not check
                // it.
                return m_Record.lakhatas_keszpenz == 1;
            }
            set
            {
                if (value)
                {
                    if (m_Record.lakhatas_keszpenz == 1)
                        return;

                    m_Record.lakhatas_keszpenz = 1;

                    FirePropertyChanged("LakhatasKeszpenz");

                }
                else
                {
                    if (m_Record.lakhatas_keszpenz == 0)
                        return;

                    m_Record.lakhatas_keszpenz = 0;

                    FirePropertyChanged("LakhatasKeszpenz");

                }
            }

        }

        /// <summary>
        /// A kedvezményezett számlaszáma ( a készpénzes mező miatt lehet NULL)
        /// </summary>
        public string LakhatasSzamlaszam
        {
            get
            {
                return m_Record.lakhatas_szamlaszam;
            }
            set
            {
                if (m_Record.lakhatas_szamlaszam == value)
                    return;

                m_Record.lakhatas_szamlaszam = value;

                FirePropertyChanged("LakhatasSzamlaszam");
            }
        }

        /// <summary>
        /// A kedvezményezett neve ( a készpénzes mező miat lehet NULL)
        /// </summary>
        public string LakhatasKedvezmenyezett
        {
            get
            {
                return m_Record.lakhatas_kedvezmenyezett;
            }
            set
            {
                if (m_Record.lakhatas_kedvezmenyezett == value)
                    return;

                m_Record.lakhatas_kedvezmenyezett = value;

                FirePropertyChanged("LakhatasKedvezmenyezett");
            }
        }

        /// <summary>
        /// A megjegyzés
        /// </summary>
        public string LakhatasMegjegyzes
        {
            get
            {
                return m_Record.lakhatas_megj;
            }
            set
            {
                if (m_Record.lakhatas_megj == value)
                    return;

                m_Record.lakhatas_megj = value;

                FirePropertyChanged("LakhatasMegjegyzes");
            }
        }

        /// <summary>
        /// Lakhatasi adat objektum
        /// </summary>
        public lakhatasadat LakhatasAdat
        {
            get
            {
                return m_LakhatasAdat;
            }
            set
            {
                // The replacement object is assigned without an equality check. Every detail
                // property is announced because each one reads from m_LakhatasAdat; LakhatasAdat
                // itself is not among the raised names.
                m_LakhatasAdat = value;

                FirePropertyChanged("Irszam");
                FirePropertyChanged("Telepules");
                FirePropertyChanged("Kozterulet");
                FirePropertyChanged("KozteruletJelleg");
                FirePropertyChanged("Hazszam");
                FirePropertyChanged("Epulet");
                FirePropertyChanged("Lepcsohaz");
                FirePropertyChanged("Emelet");
                FirePropertyChanged("Ajto");
                FirePropertyChanged("BerbeadoNev");
                FirePropertyChanged("Adoazonosito");
                FirePropertyChanged("Adoszam");
                FirePropertyChanged("BankNev");
                FirePropertyChanged("SzerzodesSzam");
        }
        }


        public string Irszam
        {
            get
            {
                // Each detail property below reads and writes whatever m_LakhatasAdat currently
                // holds. After the LakhatasAdat setter or CancelEdit swaps that object, they show
                // the new instance's values.
                return m_LakhatasAdat.Irszam;
            }
            set
            {
                if (m_LakhatasAdat.Irszam == value)
                    return;

                m_LakhatasAdat.Irszam = value;

                FirePropertyChanged("Irszam");
            }

        }

        public string Telepules
        {
            get
            {
                return m_LakhatasAdat.Telepules;
            }
            set
            {
                if (m_LakhatasAdat.Telepules == value)
                    return;

                m_LakhatasAdat.Telepules = value;
                FirePropertyChanged("Telepules");
            }
        }

        public string Kozterulet
        {
            get
            {
                return m_LakhatasAdat.Kozterulet;
            }
            set
            {
                if (m_LakhatasAdat.Kozterulet == value)
                    return;

                m_LakhatasAdat.Kozterulet = value;
                FirePropertyChanged("Kozterulet");
            }
        }

        public string KozteruletJelleg
        {
            get
            {
                return m_LakhatasAdat.KozteruletJelleg;
            }
            set
            {
                if (m_LakhatasAdat.KozteruletJelleg == value)
                    return;

                m_LakhatasAdat.KozteruletJelleg = value;
                FirePropertyChanged("KozteruletJelleg");

            }

        }

        public string Hazszam
        {
            get
            {
                return m_LakhatasAdat.Hazszam;
            }
            set
            {
                if (m_LakhatasAdat.Hazszam == value)
                    return;

                m_LakhatasAdat.Hazszam = value;

                FirePropertyChanged("Hazszam");
            }
        }

        public string Epulet
        {
            get
            {
                return m_LakhatasAdat.Epulet;
            }
            set
            {
                if (m_LakhatasAdat.Epulet == value)
                    return;

                m_LakhatasAdat.Epulet = value;

                FirePropertyChanged("Epulet");
            }
        }

        public string Lepcsohaz
        {
            get
            {
                return m_LakhatasAdat.Lepcsohaz;
            }
            set
            {
                if (m_LakhatasAdat.Lepcsohaz == value)
                    return;

                m_LakhatasAdat.Lepcsohaz = value;

                FirePropertyChanged("Lepcsohaz");
            }

        }

        public string Emelet
        {
            get
            {
                return m_LakhatasAdat.Emelet;
            }
            set
            {
                if (m_LakhatasAdat.Emelet == value)
                    return;

                m_LakhatasAdat.Emelet = value;
                FirePropertyChanged("Emelet");
            }

        }

        public string Ajto
        {
            get
            {
                return m_LakhatasAdat.Ajto;
            }
            set
            {
                if (m_LakhatasAdat.Ajto == value)
                    return;

                m_LakhatasAdat.Ajto = value;
                FirePropertyChanged("Ajto");
            }
        }

        public string BerbeadoNev
        {
            get
            {
                return m_LakhatasAdat.BerbeadoNev;
            }
            set
            {
                if (m_LakhatasAdat.BerbeadoNev == value)
                    return;

                m_LakhatasAdat.BerbeadoNev = value;
                FirePropertyChanged("BerbeadoNev");
            }

        }

        public string Adoazonosito
        {
            get
            {
                return m_LakhatasAdat.Adoazonosito;
            }
            set
            {
                if (m_LakhatasAdat.Adoazonosito == value)
                    return;

                m_LakhatasAdat.Adoazonosito = value;

                FirePropertyChanged("Adoazonosito");
            }

        }

        public string Adoszam
        {
            get
            {
                return m_LakhatasAdat.Adoszam;
            }
            set
            {
                if (m_LakhatasAdat.Adoszam == value)
                    return;

                m_LakhatasAdat.Adoszam = value;
                FirePropertyChanged("Adoszam");

            }

        }

        public string BankNev
        {
            get
            {
                return m_LakhatasAdat.BankNev;
            }
            set
            {
                if (m_LakhatasAdat.BankNev == value)
                    return;

                m_LakhatasAdat.BankNev = value;
                FirePropertyChanged("BankNev");
            }

        }

        public string SzerzodesSzam
        {
            get
            {
                return m_LakhatasAdat.SzerzodesSzam;
            }
            set
            {
                if (m_LakhatasAdat.SzerzodesSzam == value)
                    return;

                m_LakhatasAdat.SzerzodesSzam = value;

                FirePropertyChanged("SzerzodesSzam");
            }

        }

        #endregion

        #region IEditableObject members

        /// <summary>
        /// A szerkesztési művelet kezdete
        /// </summary>
        public override void BeginEdit()
        {
            // The flag is raised first; the indexer returns errors only while it is set.
            m_InEditMode = true;

            // There is no guard for an edit already in progress, so a second BeginEdit snapshots
            // the current, possibly edited, values. Example: name "A", BeginEdit, change to "B",
            // BeginEdit again, then CancelEdit restores "B", not "A".
            m_Cache = new Lakhata();

            m_Cache.dolg_kod = m_Record.dolg_kod;
            // The raw lakhatas_adatok value is copied along with the other fields, even though the
            // editor works on the separate detail object.
            m_Cache.lakhatas_adatok = m_Record.lakhatas_adatok;
            m_Cache.lakhatas_azon = m_Record.lakhatas_azon;
            m_Cache.lakhatas_dolgozonak = m_Record.lakhatas_dolgozonak;
            m_Cache.lakhatas_kedvezmenyezett = m_Record.lakhatas_kedvezmenyezett;
            m_Cache.lakhatas_keszpenz = m_Record.lakhatas_keszpenz;
            m_Cache.lakhatas_megj = m_Record.lakhatas_megj;
            m_Cache.lakhatas_megnev = m_Record.lakhatas_megnev;
            m_Cache.lakhatas_szamlaszam = m_Record.lakhatas_szamlaszam;
            m_Cache.lakhatas_tipus = m_Record.lakhatas_tipus;

            // A fresh detail object is filled field by field, so later edits through the detail
            // setters change m_LakhatasAdat but not this copy. This list must match the fields
            // announced in CancelEdit.
            m_LakhatasAdatCache = new lakhatasadat();

            m_LakhatasAdatCache.Irszam = m_LakhatasAdat.Irszam;
            m_LakhatasAdatCache.Telepules = m_LakhatasAdat.Telepules;
            m_LakhatasAdatCache.Kozterulet = m_LakhatasAdat.Kozterulet;
            m_LakhatasAdatCache.KozteruletJelleg = m_LakhatasAdat.KozteruletJelleg;
            m_LakhatasAdatCache.Hazszam = m_LakhatasAdat.Hazszam;
            m_LakhatasAdatCache.Epulet = m_LakhatasAdat.Epulet;
            m_LakhatasAdatCache.Lepcsohaz = m_LakhatasAdat.Lepcsohaz;
            m_LakhatasAdatCache.Emelet = m_LakhatasAdat.Emelet;
            m_LakhatasAdatCache.Ajto = m_LakhatasAdat.Ajto;
            m_LakhatasAdatCache.BerbeadoNev = m_LakhatasAdat.BerbeadoNev;
            m_LakhatasAdatCache.Adoazonosito = m_LakhatasAdat.Adoazonosito;
            m_LakhatasAdatCache.Adoszam = m_LakhatasAdat.Adoszam;
            m_LakhatasAdatCache.BankNev = m_LakhatasAdat.BankNev;
            m_LakhatasAdatCache.SzerzodesSzam = m_LakhatasAdat.SzerzodesSzam;

        }

        /// <summary>
        /// A szerkesztési művelet megszakítása
        /// </summary>
        public override void CancelEdit()
        {
            //volt változtatás, ezért vissza kell állítani az elmentett adatokat
            m_Record.dolg_kod = m_Cache.dolg_kod;
            // The field-by-field restore mirrors the copy list in BeginEdit. It reads m_Cache
            // without a check, so BeginEdit must have run first, and a field added to Lakhata has
            // to be added in both places.
            m_Record.lakhatas_adatok = m_Cache.lakhatas_adatok;
            m_Record.lakhatas_azon = m_Cache.lakhatas_azon;
            m_Record.lakhatas_dolgozonak = m_Cache.lakhatas_dolgozonak;
            m_Record.lakhatas_kedvezmenyezett = m_Cache.lakhatas_kedvezmenyezett;
            m_Record.lakhatas_keszpenz = m_Cache.lakhatas_keszpenz;
            m_Record.lakhatas_megj = m_Cache.lakhatas_megj;
            m_Record.lakhatas_megnev = m_Cache.lakhatas_megnev;
            m_Record.lakhatas_szamlaszam = m_Cache.lakhatas_szamlaszam;
            // The type goes straight into the field, so the LakhatasTipus setter's rule that type
            // 1 clears the tenant flag is not re-applied. The flag comes back from the snapshot
            // exactly as it was.
            m_Record.lakhatas_tipus = m_Cache.lakhatas_tipus;
            // CancelEdit copies the snapshot values back into m_Record. After a cancel, Record
            // still returns the object passed to the constructor.
            m_Cache = null;

            // The edit flag is cleared before the notifications below, so anything that reads the
            // indexer while they fire gets null for every property.
            m_InEditMode = false;

            // The detail object is restored by swapping in the snapshot instance.
            m_LakhatasAdat = m_LakhatasAdatCache;
            // From here on LakhatasAdat returns the snapshot object, so any reference to the
            // edited detail object held elsewhere keeps the discarded values.
            m_LakhatasAdatCache = null;

            // Every bound property is notified because both backing objects were restored, so any
            // displayed value may have changed.
            FirePropertyChanged("DolgKod");
            FirePropertyChanged("LakhatasMegnev");
            FirePropertyChanged("LakhatasTipus");
            FirePropertyChanged("LakhatasTipusNev");
            FirePropertyChanged("LakhatasDolgozonak");
            FirePropertyChanged("LakhatasDolgozonakSzoveg");
            FirePropertyChanged("LakhatasKeszpenz");
            FirePropertyChanged("LakhatasSzamlaszam");
            FirePropertyChanged("LakhatasKedvezmenyezett");
            FirePropertyChanged("LakhatasMegjegyzes");
            FirePropertyChanged("Irszam");
            FirePropertyChanged("Telepules");
            FirePropertyChanged("Kozterulet");
            FirePropertyChanged("KozteruletJelleg");
            FirePropertyChanged("Hazszam");
            FirePropertyChanged("Epulet");
            FirePropertyChanged("Lepcsohaz");
            FirePropertyChanged("Emelet");
            FirePropertyChanged("Ajto");
            FirePropertyChanged("BerbeadoNev");
            FirePropertyChanged("Adoazonosito");
            FirePropertyChanged("Adoszam");
            FirePropertyChanged("BankNev");
            FirePropertyChanged("SzerzodesSzam");
            // LakhatasAzon and UjLakhatas are not announced here.
            FirePropertyChanged("BankotRogzit");

        }

        /// <summary>
        /// A szerkesztési művelet vége
        /// </summary>
        public override void EndEdit()
        {
            //a változtatásokat elfogadjuk, törlöjük a cache-t
            m_Cache = null;

            // The accepted changes already sit in m_Record and m_LakhatasAdat, so accepting them
            // only means forgetting the snapshots. After this the indexer stops reporting errors.
            m_InEditMode = false;

            m_LakhatasAdatCache = null;
        }

        #endregion

        #region IDataErrorInfo members

        /// <summary>
        /// az indexer
        /// </summary>
        /// <param name="propertyName">A vizsgálandó property neve</param>
        /// <returns>Hibaüzenet, vagy string.Empty</returns>
        public string this[string propertyName]
        {
            get
            {
                // Bindings that use IDataErrorInfo call this once per bound property name; a null
                // or empty result means the value is acceptable.
                return this.IsValid(propertyName);
            }
        }

        /// <summary>
        /// Ellenőrzés a teljes objektumra, tehát az ErrorMessage eredményére
        /// </summary>
        /// <returns>Igaz ha érvényes az objektum</returns>
        public bool IsValid()
        {

            // Combines the per-property checks with short-circuit AND. Outside edit mode every
            // check returns null, so the result is then true whatever the data holds.
            return string.IsNullOrEmpty(IsValid("LakhatasMegnev"))
                && string.IsNullOrEmpty(IsValid("Adoazonosito"))
                && string.IsNullOrEmpty(IsValid("Adoszam"))
                && string.IsNullOrEmpty(IsValid("LakhatasSzamlaszam"))
                ;
        }


        /// <summary>
        /// Ellenőrzést végez a megadott propertyname-re
        /// </summary>
        /// <param name="propertyName">A property neve, amelyre érvényességvizsgálatot végzünk</param>
        /// <returns>Hibaüzenettel, vagy string.empty-vel tér vissza</returns>
        private string IsValid(string propertyName)
        {
            // The result stays null for names without a case, and for every name when no edit is
            // in progress.
            string error = null;

            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "LakhatasMegnev":
                        // IsNullOrWhiteSpace rejects a name made only of spaces, such as "   ", as
                        // well as null or empty.
                        if (string.IsNullOrWhiteSpace(LakhatasMegnev))
                        {
                            error = "A lakhatási támogatásnak kötelező megnevezést adni, a késöbbiekben ezzel a megnevezéssel tud hívatkozni rá!";
                        }
                        break;

                    case "Adoszam":

                        // The tax number is optional: a blank value passes, and only a non-blank
                        // one goes to SzamellClass.AdoszamEll.
                        if (!string.IsNullOrWhiteSpace(Adoszam))
                        {
                            if (!SzamellClass.AdoszamEll(Adoszam))
                            {
                                error = "Hibás adószám!";
                            }
                        }
                        break;

                    case "LakhatasSzamlaszam":
                        // Same pattern as the tax number. A blank account number passes, which
                        // matches the LakhatasDolgozonak setter clearing it; a filled one must
                        // pass SzamellClass.GiroEll.
                        if (!string.IsNullOrWhiteSpace(LakhatasSzamlaszam))
                        {
                            if (!SzamellClass.GiroEll(LakhatasSzamlaszam))
                            {
                                error = "Hibás bankszámlaszám!";
                            }
                        }
                        break;
                }
            }
            return error;
        }

        #endregion    

        #region IDataerror membvers

        /// <summary>
        /// Objektum szintű hibaüzenet nincs
        /// </summary>
        public string Error
        {
            // Always null, because errors are reported only per property through the indexer.
            get { return null; }
        }
        #endregion

  
    }
}
