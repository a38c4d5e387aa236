/*
 * Wraps a T1042ImportAdat row as a bindable, editable view model. Each pass-through property
 * writes straight into the wrapped record and raises a change notification. A few values, such as
 * Kijelolt, Tarolt, NapokSzama and NapiOra, live only on the wrapper. BeginEdit snapshots the
 * record into m_Cache, CancelEdit swaps that snapshot back in, and EndEdit discards it. Validation
 * through the indexer and IsValid() gives errors only while InEditMode is true. Several checks,
 * and both citizenship setters, call the berdataprovider given to the constructor.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace berdotnet
{
    /// <summary>
    /// Exposes the record's fields as notifying properties and adds edit rollback and per-property
    /// validation on top of ModelBase.
    /// </summary>
    public class EditableT1042Record : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// The live record that every pass-through property reads and writes. CancelEdit replaces
        /// this reference with the snapshot rather than copying values back. A caller still holding
        /// the object from an earlier Record call therefore keeps the edited values.
        /// </summary>
        private T1042ImportAdat m_Record;
        /// <summary>
        /// Snapshot taken by BeginEdit. It is null before the first edit and after EndEdit.
        /// </summary>
        private T1042ImportAdat m_Cache;
        /// <summary>
        /// Wrapper-only flags that are not part of T1042ImportAdat. BeginEdit does not snapshot
        /// them, so CancelEdit leaves them as they are.
        /// </summary>
        private bool m_Kijelolt;
        private bool m_Beolvasott;
        private bool m_Ujdolgozo;
        /// <summary>
        /// Controls all validation in IsValid(string), which returns null while this is false. It
        /// also makes a repeated BeginEdit return early.
        /// </summary>
        private bool m_InEditMode = false;
        // Az adatbáziskapcsolat
        private berdataprovider dbclient = null;


        /// <summary>
        /// Shared lookup list for Neme, holding Kod 0 and 1 with their display names. Because it is
        /// static, every instance binds to the same collection.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_NemTipus = new ObservableCollection<KodTablaClass>
             {
                    new KodTablaClass ()
                    {
                        Kod = 0, Nev = "Férfi"
                    },

                    new KodTablaClass ()
                    {
                        Kod = 1, Nev = "Nő"
                    }
        };

        /// <summary>
        /// Returns the collection held in prgvar.EFOJelleg, so bindings can reach it through this
        /// type.
        /// </summary>
        public static ObservableCollection<KodTablaStringClass> EgyszerusitettFoglalkoztatasKodok
        {
            get { return prgvar.EFOJelleg; }
        }

        public static ObservableCollection<KodTablaClass> NemTipusok
        {
            get { return m_NemTipus; }
        }

        /// <summary>
        /// Starts with an empty T1042ImportAdat and all flags false. DBClient is stored without a
        /// null check and is used by the citizenship setters and by several validation cases.
        /// </summary>
        public EditableT1042Record(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new T1042ImportAdat();
            m_Kijelolt = false;
            // Goes through the property setter, so an InEditMode notification is raised during
            // construction.
            InEditMode = false;
            m_Beolvasott = false;
        }

        /// <summary>
        /// Unlike the other flags, this setter raises its notification even when the value is
        /// unchanged.
        /// </summary>
        public bool InEditMode
        {
            get 
            {
                return m_InEditMode; 
            }
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        /// <summary>
        /// Returns whatever m_Record currently refers to. After CancelEdit this is the snapshot
        /// object, not the instance that was edited.
        /// </summary>
        public T1042ImportAdat Record
        {
            get { return m_Record; }
        }

        /// <summary>
        /// Returns early on an unchanged value, as do Tarolt, UjDolgozo and Beolvasott, so no
        /// notification is raised then.
        /// </summary>
        public bool Kijelolt
        {
            get { return m_Kijelolt; }
            set
            {
                if (m_Kijelolt == value)
                    return;
                m_Kijelolt = value;
                FirePropertyChanged("Kijelolt");
            }
        }

        /// <summary>
        /// Wrapper-only defaults: NapokSzama starts at 1 and NapiOra at 8. Neither is copied into
        /// the snapshot, so CancelEdit does not restore them.
        /// </summary>
        private short m_NapokSzama = 1;
        private short m_NapiOra = 8;
        private bool m_Kozepfoku = false;
        private bool m_Tarolt = false;

        public bool Tarolt
        {
            get { return m_Tarolt; }
            set
            {
                if (m_Tarolt == value)
                    return;
                m_Tarolt = value;
                FirePropertyChanged("Tarolt");
            }
        }

        public bool UjDolgozo
        {
            get { return m_Ujdolgozo; }
            set 
            {
                if (m_Ujdolgozo == value)
                    return;
                m_Ujdolgozo = value; 
                FirePropertyChanged("UjDolgozo");
            }
        }

        public bool Beolvasott
        {
            get { return m_Beolvasott; }
            set
            {
                if (m_Beolvasott == value)
                    return;
                m_Beolvasott = value;
                FirePropertyChanged("Beolvasott");
            }
        }

        /// <summary>
        /// Plain pass-through setters like this one notify even when the same value is assigned.
        /// Only Allampolg, AllampolgNev and the Sz... and DolgozoSzuletesiNev name setters compare
        /// first.
        /// </summary>
        public String Adoazonosito
        {
            get { return m_Record.Adoazonosito; }
            set 
            {
                m_Record.Adoazonosito = value;
                FirePropertyChanged("Adoazonosito");
            }
        }

        public String Nev  
        {
            get {return m_Record.Nev;}
            set 
            { 
                m_Record.Nev = value;
                FirePropertyChanged("Nev");
            }
        }

        public String AnyjaNeve
        {
            get { return m_Record.AnyjaNeve; }
            set
            {
                m_Record.AnyjaNeve = value;
                FirePropertyChanged("AnyjaNeve");
            }
        }

        public String Titulus
        {
            get {return m_Record.Titulus;}
            set 
            {
                m_Record.Titulus = value;
                FirePropertyChanged("Titulus");
            }
        }

        public String VezetekNev 
        { 
            get {return m_Record.VezetekNev;}
            set 
            {
                m_Record.VezetekNev = value;
                FirePropertyChanged("VezetekNev");
            }
        }

        public String Utonev1 
        { 
            get { return m_Record.Utonev1; }
            set 
            {
                m_Record.Utonev1 = value;
                FirePropertyChanged("Utonev1");
            }
        }

        public String Utonev2 
        {
            get { return m_Record.Utonev2; }
            set
            {
                m_Record.Utonev2 = value;
                FirePropertyChanged("Utonev2");
            }
        }

        public String TAJSzam
        {
            get {return m_Record.TAJSzam;}
            set 
            {
                m_Record.TAJSzam = value;
                FirePropertyChanged("TAJSzam");
            }
        }

        /// <summary>
        /// Setting a country code also fills AllampolgNev with the name returned by
        /// dbclient.AllamPolgNev. Both properties are notified, so bound code and name fields
        /// update together.
        /// </summary>
        public String Allampolg
        {
            get { return m_Record.Allampolg; }
            set 
            {
                // Returning early on an unchanged code avoids a database lookup and two
                // notifications.
                if (m_Record.Allampolg == value)
                    return;

                m_Record.Allampolg = value;
                // A null or whitespace code sets the name to an empty string without calling the
                // database. Any other code sets the name to whatever AllamPolgNev returns for it.
                m_Record.AllampolgNev = string.IsNullOrWhiteSpace(m_Record.Allampolg) ? "" : dbclient.AllamPolgNev(m_Record.Allampolg);
                FirePropertyChanged("Allampolg");
                FirePropertyChanged("AllampolgNev");
            }
        }

        /// <summary>
        /// Works in the reverse direction to Allampolg: a non-blank name is turned into a code
        /// through dbclient.AllamKod.
        /// </summary>
        public String AllampolgNev
        {
            get {return m_Record.AllampolgNev;}
            set
            {
                if (m_Record.AllampolgNev == value)
                    return;

                m_Record.AllampolgNev = value;
                // Ha ismert a megadott név, akkor beállítjuk az országkódot is
                if (!string.IsNullOrWhiteSpace(m_Record.AllampolgNev))
                    m_Record.Allampolg = dbclient.AllamKod(m_Record.AllampolgNev);

                FirePropertyChanged("Allampolg");
                FirePropertyChanged("AllampolgNev");
            }
        }

        public short? Neme 
        { 
            set
            {
                m_Record.Neme = value; 
                FirePropertyChanged("Neme");
            }

            get {return m_Record.Neme;}
            
        }

        /// <summary>
        /// Value held on the wrapper only. IsValid(string) rejects anything below 1 while editing,
        /// but IsValid() does not include this check.
        /// </summary>
        public short NapokSzama
        {
            get { return m_NapokSzama; }
            set
            {
                m_NapokSzama = value;
                FirePropertyChanged("NapokSzama");
            }
        }

        public short NapiOra
        {
            get { return m_NapiOra; }
            set
            {
                m_NapiOra = value;
                FirePropertyChanged("NapiOra");
            }
        }

        public bool Kozepfoku
        {
            get { return m_Kozepfoku; }
            set
            {
                m_Kozepfoku = value;
                FirePropertyChanged("Kozepfoku");
            }
        }

        public String AVezetekNev 
        { 
            get {return m_Record.AVezetekNev;}
            set 
            {
                m_Record.AVezetekNev = value;
                FirePropertyChanged("AVezetekNev");
            }
        }

        public String AUtonev1 
        { 
            get { return m_Record.AUtonev1; }
            set 
            {
                m_Record.AUtonev1 = value;
                FirePropertyChanged("AUtonev1");
            }
        }

        public String AUtonev2 
        {
            get { return m_Record.AUtonev2; }
            set
            {
                m_Record.AUtonev2 = value;
                FirePropertyChanged("AUtonev2");
            }
        }

        public String Szulhely
        {
            get {return m_Record.Szulhely;}
            set 
            {
                m_Record.Szulhely = value;
                FirePropertyChanged("Szulhely");
            }
        }

        public DateTime? Szuldat
        {
            get {return m_Record.Szuldat;}
            set 
            {
                m_Record.Szuldat = value;
                FirePropertyChanged("Szuldat");
            }
        }


        public DateTime? Kezddat
        {
            get { return m_Record.Kezddat;}
            set
            {
                m_Record.Kezddat = value;
                FirePropertyChanged("Kezddat");
            }
        }

        public DateTime? Vegdat
        {
            get { return m_Record.Vegdat; }
            set
            {
                m_Record.Vegdat = value;
                FirePropertyChanged("Vegdat");
            }
        }

        public String FoglForma
        {
            get { return m_Record.FoglForma; }
            set
            {
                m_Record.FoglForma = value;
                FirePropertyChanged("FoglForma");
            }
        }

        public int Fizetes
        {
            get { return m_Record.Fizetes; }
            set
            {
                m_Record.Fizetes = value;
                FirePropertyChanged("Fizetes");
            }
        }

        /// <summary>
        /// Also notifies LetezoDolg and DolgModosithato, which are computed from DolgKod and have
        /// no setters of their own. A new property derived from DolgKod needs its notification
        /// added here, or bindings will show a stale value.
        /// </summary>
        public int DolgKod
        {
            get { return m_Record.DolgKod; }
            set
            {
                m_Record.DolgKod = value;
                FirePropertyChanged("DolgKod");
                FirePropertyChanged("LetezoDolg");
                FirePropertyChanged("DolgModosithato");
            }
        }


        /// <summary>
        /// Also notifies LetezoDolgAlk, which is computed from DolgAlkId.
        /// </summary>
        public int DolgAlkId
        {
            get { return m_Record.DolgAlkId; }
            set
            {
                m_Record.DolgAlkId = value;
                FirePropertyChanged("DolgAlkId");
                FirePropertyChanged("LetezoDolgAlk");
            }
        }

        /// <summary>
        /// The Sz... name setters, and DolgozoSzuletesiNev, compare before writing and skip the
        /// notification when the value is unchanged.
        /// </summary>
        public String SzVezetekNev
        {
            get { return m_Record.SzVezetekNev; }
            set 
            {
                if (m_Record.SzVezetekNev == value)
                    return;
                m_Record.SzVezetekNev = value;
                FirePropertyChanged("SzVezetekNev");
            }
        }

        public String SzUtonev1
        {
            get { return m_Record.SzUtonev1; }
            set
            {
                if (m_Record.SzUtonev1 == value)
                    return;
                m_Record.SzUtonev1 = value;
                FirePropertyChanged("SzUtonev1");
            }
        }

        public String SzUtonev2
        {
            get { return m_Record.SzUtonev2; }
            set
            {
                if (m_Record.SzUtonev2 == value)
                    return;
                m_Record.SzUtonev2 = value;
                FirePropertyChanged("SzUtonev2");
            }
        }

        public String DolgozoSzuletesiNev
        {
            get { return m_Record.DolgozoSzuletesiNev; }
            set
            {
               if (m_Record.DolgozoSzuletesiNev == value)
                   return;
                m_Record.DolgozoSzuletesiNev = value;
                FirePropertyChanged("DolgozoSzuletesiNev");
            }
        }


        public DateTime? Belepdat
        {
            get { return m_Record.Belepdat; }
            set
            {
                m_Record.Belepdat = value;
                FirePropertyChanged("Belepdat");
            }
        }

        public DateTime? KilepDat
        {
            get { return m_Record.KilepDat; }
            set
            {
                m_Record.KilepDat = value;
                FirePropertyChanged("KilepDat");
            }
        }


        public String Efogl
        {
            get { return m_Record.Efogl; }
            set
            {
                m_Record.Efogl = value;
                FirePropertyChanged("Efogl");
            }
        }

        /// <summary>
        /// A DolgKod of 0 yields "Nem", and any other value yields "Igen". For example, 0 gives
        /// "Nem" and 125 gives "Igen".
        /// </summary>
        public string LetezoDolg
        {
            get
            {
                if (m_Record.DolgKod == 0)
                    return "Nem";
                else
                    return "Igen";
             
            }
        }

        /// <summary>
        /// True only while DolgKod is 0, the reverse of LetezoDolg. It is refreshed in bindings
        /// only through the DolgKod setter.
        /// </summary>
        public bool DolgModosithato
        {
            get
            {
                if (m_Record.DolgKod == 0)
                    return true;
               else
                    return false;

            }
        }

        /// <summary>
        /// Same rule applied to DolgAlkId: 0 gives "Nem", anything else gives "Igen".
        /// </summary>
        public string LetezoDolgAlk
        {
            get
            {
                if (m_Record.DolgAlkId == 0)
                    return "Nem";
                else
                    return "Igen";
            }
        }

        #region IEditableObject Members

        /// <summary>
        /// Copies every record field into a new T1042ImportAdat as the rollback point, then
        /// switches edit mode on. The early return stops a second call from replacing the first
        /// snapshot with values that have already been edited.
        /// </summary>
        public override void BeginEdit()
        {
            if (m_InEditMode)
                return;

            // Fields are copied one by one. CancelEdit swaps this object in, so a field added to
            // T1042ImportAdat but missing here would come back with its default value after a
            // cancel.
            m_Cache = new T1042ImportAdat()
            {
                Adoazonosito = m_Record.Adoazonosito,
                Nev = m_Record.Nev,
                AnyjaNeve = m_Record.AnyjaNeve,
                Titulus = m_Record.Titulus,
                VezetekNev = m_Record.VezetekNev,
                Utonev1 = m_Record.Utonev1,
                Utonev2 = m_Record.Utonev2,
                TAJSzam = m_Record.TAJSzam,
                Neme = m_Record.Neme,
                AVezetekNev = m_Record.AVezetekNev,
                AUtonev1 = m_Record.AUtonev1,
                AUtonev2 = m_Record.AUtonev2,
                Szulhely = m_Record.Szulhely,
                Szuldat = m_Record.Szuldat,
                Kezddat = m_Record.Kezddat,
                Vegdat = m_Record.Vegdat,
                FoglForma = m_Record.FoglForma,
                Fizetes = m_Record.Fizetes,
                DolgKod = m_Record.DolgKod,
                DolgAlkId = m_Record.DolgAlkId,
                Belepdat = m_Record.Belepdat,
                KilepDat = m_Record.KilepDat,
                Efogl = m_Record.Efogl,
                Allampolg = m_Record.Allampolg,
                AllampolgNev = m_Record.AllampolgNev,
                DolgozoSzuletesiNev = m_Record.DolgozoSzuletesiNev,
                SzVezetekNev = m_Record.SzVezetekNev,
                SzUtonev1 = m_Record.SzUtonev1,
                SzUtonev2 = m_Record.SzUtonev2
            };

            // Edit mode must be on before the notifications below, because IsValid(string) returns
            // no error while it is off.
            InEditMode = true;

            // Re-raising these names makes bound controls query the indexer again, so their
            // validation messages appear at once. Kezddat and NapokSzama also have checks but are
            // not in this list.
            FirePropertyChanged("Titulus");
            FirePropertyChanged("VezetekNev");
            FirePropertyChanged("Utonev1");
            FirePropertyChanged("Utonev2");
            FirePropertyChanged("Adoazonosito");
            FirePropertyChanged("Szuldat");
            FirePropertyChanged("TAJSzam");
            FirePropertyChanged("SzVezetekNev");
            FirePropertyChanged("SzUtonev1");
            FirePropertyChanged("SzUtonev2");
            FirePropertyChanged("AVezetekNev");
            FirePropertyChanged("AUtonev1");
            FirePropertyChanged("AUtonev2");
            FirePropertyChanged("Szulhely");
            FirePropertyChanged("Neme");
            FirePropertyChanged("Allampolg");
        }

        /// <summary>
        /// Rolls back by pointing m_Record at the snapshot object itself, then leaves edit mode and
        /// re-notifies the same names as BeginEdit. m_Cache is not cleared, so both fields refer to
        /// one instance until the next BeginEdit creates a new snapshot.
        /// </summary>
        public override void CancelEdit()
        {
            m_Record = m_Cache;
            // Edit mode is switched off before notifying, so the refreshed bindings get null
            // errors from the indexer.
            InEditMode = false;

            FirePropertyChanged("Titulus");
            FirePropertyChanged("VezetekNev");
            FirePropertyChanged("Utonev1");
            FirePropertyChanged("Utonev2");
            FirePropertyChanged("Adoazonosito");
            FirePropertyChanged("Szuldat");
            FirePropertyChanged("TAJSzam");
            FirePropertyChanged("SzVezetekNev");
            FirePropertyChanged("SzUtonev1");
            FirePropertyChanged("SzUtonev2");
            FirePropertyChanged("AVezetekNev");
            FirePropertyChanged("AUtonev1");
            FirePropertyChanged("AUtonev2");
            FirePropertyChanged("Szulhely");
            FirePropertyChanged("Neme");
            FirePropertyChanged("Allampolg");
        }

        /// <summary>
        /// Commits by dropping the snapshot. The edited values already live in m_Record, so nothing
        /// is copied.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
            InEditMode = false; 
        }

        /// <summary>
        /// Returns the error text for one property, or null when it is valid or when not in edit
        /// mode.
        /// </summary>
        public string this[string propertyName] 
        {
            get { return IsValid(propertyName); }
        }


        /// <summary>
        /// Returns true when none of these six properties reports an error. The &amp;&amp; chain
        /// stops at the first failure, so later checks, including database lookups, are skipped.
        /// Outside edit mode every check returns null, so the result is true. NapokSzama and
        /// Kezddat are not part of this check.
        /// </summary>
        public bool IsValid()
        {
            return (string.IsNullOrEmpty(IsValid("VezetekNev")) &&
                    string.IsNullOrEmpty(IsValid("Titulus")) &&
                    string.IsNullOrEmpty(IsValid("Utonev1")) &&
                    string.IsNullOrEmpty(IsValid("Adoazonosito")) &&
                    string.IsNullOrEmpty(IsValid("TAJSzam")) &&
                    string.IsNullOrEmpty(IsValid("Allampolg")));
        }

        /// <summary>
        /// Maps a property name to a message. Names without a case fall through the switch and give
        /// null.
        /// </summary>
        private string IsValid(string propertyName)
        {
            string error = null;
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "Titulus":
                        // An empty title is allowed. A non-blank title must be confirmed by
                        // dbclient.TitulusExists.
                        if (!string.IsNullOrWhiteSpace(this.Titulus))
                        {
                            if (!dbclient.TitulusExists(this.Titulus))
                            {
                                error = "Nem létező titulus!";
                            }
                        }
                        break;
                    case "VezetekNev":
                        if (string.IsNullOrWhiteSpace(this.VezetekNev))
                        {
                            error = "A vezetéknév kitöltése kötelező!";
                        }

                        break;
                    case "Utonev1":
                        if (string.IsNullOrWhiteSpace(this.Utonev1))
                        {
                            error = "Az utónév kitöltése kötelező!";
                        }

                        break;

                    // A blank id passes. Otherwise the duplicate lookup runs first, with DolgKod
                    // passed alongside the id. The checksum test against the birth date runs only
                    // when no duplicate is found and Szuldat has a value, so without a birth date
                    // only uniqueness is checked.
                    case "Adoazonosito":
                        if (!(string.IsNullOrWhiteSpace(this.Adoazonosito)))
                        {
                            if (dbclient.LetezoAdoazon(this.Adoazonosito, DolgKod))
                            {
                                error = "Már létező adóazonosító jel!";
                            }
                            else if (Szuldat.HasValue) 
                            {
                                if (!SzamellClass.AdoazonEll(this.Adoazonosito, (DateTime)Szuldat))
                                {
                                    error = "Hibás adóazonosítójel!";
                                }
                            }
                            
                        }
                        break;

                    // A blank value passes; otherwise SzamellClass.TajszamEll decides.
                    case "TAJSzam":
                        if (!string.IsNullOrWhiteSpace(this.TAJSzam))
                        {
                            if (!SzamellClass.TajszamEll(this.TAJSzam))
                            {
                                error = "Hibás tajszám!";
                            }
                        }
                        break;

                    // A blank code passes; a non-blank code must be confirmed by
                    // dbclient.AllamkodExists.
                    case "Allampolg":
                        if (!string.IsNullOrWhiteSpace(this.Allampolg))
                        { 
                            if (!dbclient.AllamkodExists(this.Allampolg))
                            {
                                error = "Nem létező ország!";
                            }
                        }
                        break;

                    case "NapokSzama":
                        // 0 and any negative value fail; 1 is the smallest accepted value.
                        if (NapokSzama < 1)
                        {
                            error = "A napok számának minimum 1-nek kell lennie!";
                        }
                        break;
                    case "Kezddat":
                        if (!Kezddat.HasValue)
                        {
                            error = "Kezdő dátum megadása kötelező!";
                        }
                        break;
                }
            }
            return error;
        }

        #endregion

        #region IDataErrorInfo Members

        /// <summary>
        /// Always null. Errors are reported only per property, through the indexer.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        #endregion

    }
}
