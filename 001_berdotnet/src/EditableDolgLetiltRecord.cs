/*
 * Wraps a DolgLetilt record and a DolgLetiltSzunet record as bindable, editable models: every
 * property reads and writes the wrapped record directly and raises change notification through
 * ModelBase.FirePropertyChanged. BeginEdit copies the record field by field into a cache.
 * CancelEdit copies the cache back into the same record object and re-raises notifications, and
 * EndEdit only drops the cache. The first class also keeps the bj_cim address as a separate
 * cimtipus object and resolves the type code through berdataprovider, which the type and priority
 * setters query on each change. Validation goes through IDataErrorInfo, one message per property
 * name; the first class reports errors only while an edit is in progress.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// A dolgozó egy letiltásának manipulálásához szükséges osztály
    /// </summary>
    public class EditableDolgLetiltRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// The wrapped record that every property reads and writes; CancelEdit restores values into
        /// this same instance rather than replacing it.
        /// </summary>
        private DolgLetilt m_Record = null;
        /// <summary>
        /// Snapshot taken by BeginEdit; it is null outside an edit, and CancelEdit dereferences it
        /// without a check.
        /// </summary>
        private DolgLetilt m_Cache = null;

        /// <summary>
        /// Set only through the UjDolgLetilt property; nothing else in this class reads or changes
        /// it.
        /// </summary>
        private bool m_UjDolgLetilt = false;
        /// <summary>
        /// Like m_UjDolgLetilt, this flag is stored and reported here but changed only through its
        /// setter.
        /// </summary>
        private bool m_UjonnanFelvett = false;

        /// <summary>
        /// Type object resolved from m_Record.letilt_tipus; a code of 0 gives a default
        /// LetiltTipus, and LetiltTipusPrior reads its letilt_prior.
        /// </summary>
        private LetiltTipus m_LetiltTipus = null;
        /// <summary>
        /// The address setters below change only this object; m_Record.bj_cim is not rewritten
        /// anywhere in this class.
        /// </summary>
        private cimtipus m_BehajtasiJutalekCim = null; // Behajtási jutalékjogosult címe - elkerülendő, hogy a m_Record.bj_cim xml-t állandóan konvertálni kelljen
        /// <summary>
        /// Field-by-field copy of the address made in BeginEdit, so that later edits to
        /// m_BehajtasiJutalekCim cannot alter it.
        /// </summary>
        private cimtipus m_BehajtasiJutalekCimCache = null;

        /// <summary>
        /// Gates validation: while false, every IsValid(propertyName) call returns null, so
        /// IsValid() returns true.
        /// </summary>
        private bool m_InEditMode = false;
        /// <summary>
        /// Data access used for type lookup, the next priority value, and address conversion to and
        /// from text.
        /// </summary>
        berdataprovider dbclient = null;

        /// <summary>
        /// Kept apart from the record, because the name typed into LetiltTipusNev is stored even
        /// when it is blank and no lookup happens.
        /// </summary>
        private string m_LetiltTipusNev = string.Empty;
        /// <summary>
        /// Stored only and passed on through notification; no code here sets it from a check of the
        /// percentages.
        /// </summary>
        private string m_Hibas = string.Empty;

        /// <summary>
        /// Builds a blank record for the given dolgkod: strings are empty, flags and percentages
        /// are 0, arany_szaz starts at 100 and birosagi_vegzes at 1, so BirosagiVegzes reads true.
        /// dletilt_prior is not set here; if it is 0 when a type is first chosen, the LetiltTipus
        /// setter fetches one.
        /// </summary>
        public EditableDolgLetiltRecord(berdataprovider DBClient, int dolgkod)
        {
            int SZAZALEK = 100;
            dbclient = DBClient;

            m_Record = new DolgLetilt();
            m_Record.dolg_kod = dolgkod;
            m_Record.dletilt_megnev = string.Empty;
            m_Record.letilt_tipus = 0;
            m_Record.hatarozatszam = string.Empty;
            m_Record.vegrehajtaskero = string.Empty;
            m_Record.max_szaz = 0;
            m_Record.nincs_minnetto = 0;
            m_Record.bj_szaz = 0;
            m_Record.bj_jogosult = string.Empty;
            m_Record.bj_cim = string.Empty;
            m_Record.bj_szamla = string.Empty;
            m_Record.bj_kozl = string.Empty;
            m_Record.dletilt_megj = string.Empty;
            m_Record.arany_szaz = SZAZALEK;
            m_Record.birosagi_vegzes = 1;

            m_LetiltTipus = new LetiltTipus();
            m_LetiltTipusNev = m_LetiltTipus.letilt_nev;

            m_BehajtasiJutalekCim = new cimtipus();
            // A new address gets a preset country so that the form opens with it filled in.
            m_BehajtasiJutalekCim.Orszag = "Magyarország";

        }
        /// <summary>
        /// Wraps an existing record by reference, so edits made through this object change the
        /// caller's DolgLetilt.
        /// </summary>
        public EditableDolgLetiltRecord(berdataprovider DBClient, DolgLetilt dletilt)
        {
            dbclient = DBClient;

            m_Record = dletilt;
            // Type code 0 means no type chosen, so the database is skipped; a lookup that returns
            // null falls back to a default object on the next line.
            m_LetiltTipus = (m_Record.letilt_tipus == 0) ? new LetiltTipus() : dbclient.GetLetiltTipus(m_Record.letilt_tipus);
            if (m_LetiltTipus == null) m_LetiltTipus = new LetiltTipus();
            m_LetiltTipusNev = m_LetiltTipus.letilt_nev;

            // Parses the stored bj_cim text into a cimtipus once, so the address properties can
            // work on fields instead of converting on each access.
            m_BehajtasiJutalekCim = dbclient.CimXmlbol(m_Record.bj_cim);
        }
        #region Properties

        /// <summary>
        /// Azonosítja, hogy a rekord egy új dolgozóhoz lett-e létrehozva vagy egy meglévő dolgozóhoz?
        /// </summary>
        public bool UjDolgLetilt
        {
            // Notifies only when the value actually changes; all the setters in this file that
            // compare before writing follow this pattern.
            get { return m_UjDolgLetilt; }
            set
            {
                if (m_UjDolgLetilt != value)
                {
                    m_UjDolgLetilt = value;
                    FirePropertyChanged("UjDolgLetilt");
                }
            }
        }
        /// <summary>
        /// A rekord meglévő DB-record vagy az Edit mentését követően új rekordként lett létrehozva a DB-ben
        /// </summary>
        public bool UjonnanFelvett
        {
            get { return m_UjonnanFelvett; }
            set
            {
                if (m_UjonnanFelvett != value)
                {
                    m_UjonnanFelvett = value;
                    FirePropertyChanged("UjonnanFelvett");
                }
            }
        }
        /// <summary>
        /// Read-only access to the wrapped instance; after CancelEdit it returns the same object
        /// with its values restored.
        /// </summary>
        public DolgLetilt Record
        {
            get { return m_Record; }
        }
        /// <summary>
        /// A dolgozó kódja, akihez a letiltás tartozik.
        /// </summary>
        public int DolgKod
        {
            get { return m_Record.dolg_kod; }
            set
            {
                if (m_Record.dolg_kod != value)
                {
                    m_Record.dolg_kod = value;
                    FirePropertyChanged("DolgKod");
                }
            }
        }
        /// <summary>
        /// A letiltás orsorolási sorrendjének számértéke
        /// </summary>
        public decimal DolgLetiltPrior
        {
            get { return m_Record.dletilt_prior; }
            set
            {
                // Compared and stored as decimal; the LetiltTipus setter also writes this through
                // the property, so that change raises its own notification.
                if (m_Record.dletilt_prior != value)
                {
                    m_Record.dletilt_prior = value;
                    FirePropertyChanged("DolgLetiltPrior");
                }
            }
        }
        /// <summary>
        /// Arányos rész leírásakor az arányosítás szazaléka. Egy-egy dolgozohoz tartozó összes arányos leírásnál az összegeknek 100 kell matsson!
        /// </summary>
        public decimal? AranySzazalek
        {
            // Nullable: a null value passes the range check in IsValid, because both comparisons
            // with null are false.
            get { return m_Record.arany_szaz; }
            set
            {
                if (m_Record.arany_szaz != value)
                {
                    m_Record.arany_szaz = value;
                    FirePropertyChanged("AranySzazalek");
                }
            }
        }
        public string HibaSzoveg
        {
            // Constant text, returned whatever the state; whether it is shown depends on Hibas.
            get { return "Több letiltás egyidejű arányos levonásánál a párhuzamosan vonandó letiltások mértékének összege nem 100%"; }
            
        }
        /// <summary>
        /// Ezzel kapcsolható be a hiba megjelenítése
        /// </summary>
        public string Hibas 
        { 
            get { return m_Hibas; }
            set
            {
                if (m_Hibas != value)
                {
                    m_Hibas = value;
                    FirePropertyChanged("Hibas");
                }
            }
        }
        /// <summary>
        /// Letiltás megnevezése
        /// </summary>
        public string DLetiltMegnev
        {
            get { return m_Record.dletilt_megnev; }
            set
            {
                if (m_Record.dletilt_megnev != value)
                {
                    m_Record.dletilt_megnev = value;
                    FirePropertyChanged("DLetiltMegnev");
                }
            }
        }
        /// <summary>
        /// Letiltás azonosítója (csak olvasható, mert DB letárolása előtt nincs értéke, vagy az értéke dolgozó letiltás konstruktornál töltődik be).
        /// </summary>
        public int DLetiltAzon
        {
            // No setter: the value comes from the record passed to the second constructor, or
            // stays as DolgLetilt sets it for a new one.
            get { return m_Record.dletilt_azon; }
        }
        public int LetiltTipus
        {
            // Setting a new code re-resolves the type object, and when no priority exists yet it
            // fetches the next one and resets the share to 100.
            get { return m_Record.letilt_tipus; }
            set
            {
                // SZAZALEK is the value that AranySzazalek is reset to when the record still has
                // no priority.
                int SZAZALEK = 100;
                if (m_Record.letilt_tipus != value)
                {
                    m_Record.letilt_tipus = value;
                    // Unlike the constructor, the lookup result is used without a null fallback,
                    // and letilt_nev is read from it on the next line.
                    m_LetiltTipus = (m_Record.letilt_tipus == 0) ? new LetiltTipus() : dbclient.GetLetiltTipus(m_Record.letilt_tipus);
                    m_LetiltTipusNev = m_LetiltTipus.letilt_nev;
                    // A priority that is already set is kept, so changing the type of a saved
                    // record leaves its priority and share alone.
                    if (m_Record.dletilt_prior == 0)
                    {
                        // The next priority comes from dbclient for this dolg_kod and type code;
                        // going through the properties raises DolgLetiltPrior and AranySzazalek
                        // too.
                        DolgLetiltPrior = dbclient.DolgLetilUjPriorErtek(m_Record.dolg_kod, m_Record.letilt_tipus);
                        AranySzazalek = SZAZALEK;
                    }
                                            
                    FirePropertyChanged("LetiltTipus");                    
                    FirePropertyChanged("LetiltTipusNev");
                    // LetiltTipusPrior has no setter of its own, so it is raised here because
                    // m_LetiltTipus was replaced.
                    FirePropertyChanged("LetiltTipusPrior");
                }
            }
        }
        /// <summary>
        /// Letiltás nevének lekérdezése, vagy a modósítása
        /// </summary>
        public string LetiltTipusNev
        {
            // Returns the typed or resolved name, which may differ from m_LetiltTipus.letilt_nev
            // when the user entered a blank value.
            get { return m_LetiltTipusNev; }
            set
            {
                if (m_LetiltTipusNev != value)
                {
                    m_LetiltTipusNev = value;
                    // A blank name keeps the previous type code and type object; only the stored
                    // text changes, and validation then reports the missing type.
                    if (!string.IsNullOrWhiteSpace(m_LetiltTipusNev))
                    {
                        // The name is turned into a code by dbclient. The result is used as it
                        // stands, and 0 again leads to a default type object.
                        m_Record.letilt_tipus = dbclient.LetiltTipusKod(m_LetiltTipusNev);
                        m_LetiltTipus = (m_Record.letilt_tipus == 0) ? new LetiltTipus() : dbclient.GetLetiltTipus(m_Record.letilt_tipus);
                    }                        

                    // Raised for all three type properties because the code, the name and the type
                    // object can all change here; the priority is not refetched on this path.
                    FirePropertyChanged("LetiltTipus");
                    FirePropertyChanged("LetiltTipusNev");
                    FirePropertyChanged("LetiltTipusPrior");
                }
            }
        }
        /// <summary>
        /// Letiltás típusának sorolasi száma (csak lekérdezhető, mert dinamikusan a LetiltTipus érték beállításakor egy LetiltiTipus object-thez rendelt érték).
        /// </summary>
        public decimal LetiltTipusPrior
        {
            // Reads from the resolved type object, not from the record, so it follows whatever the
            // last type lookup returned.
            get { return m_LetiltTipus.letilt_prior; }
        }
        /// <summary>
        /// Maximálisan vonható százalék
        /// </summary>
        public decimal? MaximumSzazalek
        {
            // Nullable percentage; IsValid rejects values below 0 or above 100, and null passes.
            get { return m_Record.max_szaz;  }
            set
            {
                if (m_Record.max_szaz != value)
                {
                    m_Record.max_szaz = value;
                    FirePropertyChanged("MaximumSzazalek");
                }                
            }
        }
        /// <summary>
        /// Minimum nettó szabaldotha esés esetén is levonandó-e a letiltás, vagy várakoztatandó?
        /// </summary>
        public bool MinimumNettoNemFigyel
        {
            // Stored as an integer flag: only 1 reads true, so any other stored value reads false.
            // Setting false then writes 0 and raises notification.
            get { return (m_Record.nincs_minnetto == 1);  }
            set 
            {
                // The two branches write exactly 1 or 0, which keeps the stored value matching
                // what the getter reports.
                if (value)
                {
                    if (m_Record.nincs_minnetto != 1)
                    {
                        m_Record.nincs_minnetto = 1;
                        FirePropertyChanged("MinimumNettoNemFigyel");
                    }
                }
                else
                {
                    if (m_Record.nincs_minnetto != 0)
                    {
                        m_Record.nincs_minnetto = 0;
                        FirePropertyChanged("MinimumNettoNemFigyel");
                    }                   
                }
            }
        }
        /// <summary>
        /// Bírósági végzésre vonjuk-e a letiltást? (a végzés a beérkezés dátum alapján történik), vagy a postázástól?
        /// </summary>
        public bool BirosagiVegzes
        {
            // Same integer-flag mapping as MinimumNettoNemFigyel; a new record starts at 1 from
            // the first constructor.
            get { return (m_Record.birosagi_vegzes == 1);  }
            set
            {
                if (value)
                {
                    if (m_Record.birosagi_vegzes != 1)
                    {
                        m_Record.birosagi_vegzes = 1;
                        FirePropertyChanged("BirosagiVegzes");
                    }
                }
                else
                {
                    if (m_Record.birosagi_vegzes != 0)
                    {
                        m_Record.birosagi_vegzes = 0;
                        FirePropertyChanged("BirosagiVegzes");
                    }
                }
            }
        }
        /// <summary>
        /// Hatóságtól a letiltás beérkezése (1. postázás dátuma)
        /// </summary>
        public DateTime? BeerkezesDatuma
        {
            get { return m_Record.dletilt_beerk; }
            set
            {
                // Required: IsValid reports an error while this stays null during an edit.
                if (m_Record.dletilt_beerk != value)
                {
                    m_Record.dletilt_beerk = value;
                    FirePropertyChanged("BeerkezesDatuma");
                }
            }
        }
        /// <summary>
        /// Letiltás megszűnésének ideje
        /// </summary>
        public DateTime? MegszunDat
        {
            get { return m_Record.dletilt_megszun; }
            set 
            {
                if (m_Record.dletilt_megszun != value)
                {
                    m_Record.dletilt_megszun = value;
                    // The formatted text is derived from this date, so it is raised as well.
                    FirePropertyChanged("MegszunDat");
                    FirePropertyChanged("LetiltMegszunDatSzoveg");
                }
            }
        }
        public string LetiltMegszunDatSzoveg
        {
            // Empty string when there is no end date; otherwise year, month and day, zero-padded
            // and joined by dots.
            get { return (!m_Record.dletilt_megszun.HasValue) ? "" : m_Record.dletilt_megszun.Value.ToString("yyyy.MM.dd"); }
        }
        /// <summary>
        /// Határozatszám
        /// </summary>
        public string Hatarozatszam
        {
            get { return m_Record.hatarozatszam; }
            set
            {
                if (m_Record.hatarozatszam != value)
                {
                    m_Record.hatarozatszam = value;
                    FirePropertyChanged("Hatarozatszam");
                }
            }
        }
        /// <summary>
        /// Végrehajtást kérő
        /// </summary>
        public string VegrehajtasKero
        {
            get { return m_Record.vegrehajtaskero; }
            set
            {
                if (m_Record.vegrehajtaskero != value)
                {
                    m_Record.vegrehajtaskero = value;
                    FirePropertyChanged("VegrehajtasKero");
                }
            }
        }
        /// <summary>
        /// Behajtási jutalék százaléka
        /// </summary>
        public decimal? BehajtasiJutalekSzazalek
        {
            get { return m_Record.bj_szaz; }
            set
            {
                if (m_Record.bj_szaz != value)
                {
                    // IsValid requires 0 to 100 here as well; null is accepted.
                    m_Record.bj_szaz = value;
                    FirePropertyChanged("BehajtasiJutalekSzazalek");
                }
            }
        }
        /// <summary>
        /// Behajtási jutalékra jogosult neve
        /// </summary>
        public string BehajtasiJutalekJogosult
        {
            get { return m_Record.bj_jogosult; }
            set
            {
                if (m_Record.bj_jogosult != value)
                {
                    m_Record.bj_jogosult = value;
                    // The summary text includes the name, so it is raised too.
                    FirePropertyChanged("BehajtasiJutalekJogosult");
                    FirePropertyChanged("BehajtasiJogosultSzoveg");
                }
            }
        }
        /// <summary>
        /// Behajtási jutalékra jogosult könyvelési bankszámlája (ezzel kérhető le amikor jóváíródik)
        /// </summary>
        public string BehajtasiJutalekSzamla
        {
            get { return m_Record.bj_szamla; }
            set
            {
                if (m_Record.bj_szamla != value)
                {
                    m_Record.bj_szamla = value;
                    // The summary text includes the account, so it is raised along with the
                    // property.
                    FirePropertyChanged("BehajtasiJutalekSzamla");
                    FirePropertyChanged("BehajtasiJogosultSzoveg");
                }
            }
        }
        /// <summary>
        /// Behajtási jutalék közlemény rovatba beírt tartalma:
        /// </summary>
        public string BehajtasiJutalekKozlemeny
        {
            get { return m_Record.bj_kozl; }
            set
            {
                if (m_Record.bj_kozl != value)
                {
                    m_Record.bj_kozl = value;
                    FirePropertyChanged("BehajtasiJutalekKozlemeny");
                }
            }
        }
        /// <summary>
        /// Letiltásra vonatkozó megjegyzés(ek)
        /// </summary>
        public string Megjegyzes
        {
            get { return m_Record.dletilt_megj; }
            set
            {
                if (m_Record.dletilt_megj != value)
                {
                    m_Record.dletilt_megj = value;
                    FirePropertyChanged("Megjegyzes");
                }
            }
        }
        /// <summary>
        /// Built on every read: the name, the address turned to text by dbclient.CimtipusToString,
        /// and the account.
        /// </summary>
        public string BehajtasiJogosultSzoveg
        {
            // m_BehajtasiJutalekCim is passed as it stands; after the setter below it can be any
            // object the caller supplied.
            get { return $"Jogosult: {m_Record.bj_jogosult}, cím:{dbclient.CimtipusToString(m_BehajtasiJutalekCim)}, szsz: {m_Record.bj_szamla}"; }
            
        }
        /// <summary>
        /// Behajtási jutalék jogosult címe
        /// </summary>
        public cimtipus BehajtasiJutalekCim
        {
            // Replaces the whole address object by reference, with no equality check, and then
            // raises every address field plus the summary text.
            get { return m_BehajtasiJutalekCim; }
            set
            {
                m_BehajtasiJutalekCim = value;
                FirePropertyChanged("BehajtasiJutalekCim");
                FirePropertyChanged("BehajtasiJutalekOrszag");
                FirePropertyChanged("BehajtasiJutalekIrszam");
                FirePropertyChanged("BehajtasiJutalekTelepules");
                FirePropertyChanged("BehajtasiJutalekKozterulet");
                FirePropertyChanged("BehajtasiJutalekKozteruletJelleg");
                FirePropertyChanged("BehajtasiJutalekHazszam");
                FirePropertyChanged("BehajtasiJutalekEpulet");
                FirePropertyChanged("BehajtasiJutalekLepcsohaz");
                FirePropertyChanged("BehajtasiJutalekEmelet");
                FirePropertyChanged("BehajtasiJutalekAjto");
                FirePropertyChanged("BehajtasiJogosultSzoveg");
            }
        }
        public string BehajtasiJutalekOrszag
        {
            // Each address field property reads and writes m_BehajtasiJutalekCim directly and also
            // raises BehajtasiJogosultSzoveg, because the summary text includes the address.
            get { return m_BehajtasiJutalekCim.Orszag; }
            set
            {
                if (m_BehajtasiJutalekCim.Orszag != value)
                {
                    // This writes into the current address object; any object handed in through
                    // BehajtasiJutalekCim is changed as well.
                    m_BehajtasiJutalekCim.Orszag = value;
                    FirePropertyChanged("BehajtasiJutalekOrszag");
                    FirePropertyChanged("BehajtasiJogosultSzoveg");
                }
            }
        }
        public string BehajtasiJutalekIrszam
        {
            get { return m_BehajtasiJutalekCim.Irszam; }
            set
            {
                if (m_BehajtasiJutalekCim.Irszam != value)
                {
                    m_BehajtasiJutalekCim.Irszam = value;
                    FirePropertyChanged("BehajtasiJutalekIrszam");
                    FirePropertyChanged("BehajtasiJogosultSzoveg");
                }
            }
        }
        public string BehajtasiJutalekTelepules
        {
            get { return m_BehajtasiJutalekCim.Telepules; }
            set
            {
                if (m_BehajtasiJutalekCim.Telepules != value)
                {
                    m_BehajtasiJutalekCim.Telepules = value;
                    FirePropertyChanged("BehajtasiJutalekTelepules");
                    FirePropertyChanged("BehajtasiJogosultSzoveg");
                }
            }
        }
        public string BehajtasiJutalekKozterulet
        {
            get { return m_BehajtasiJutalekCim.Kozterulet; }
            set
            {
                if (m_BehajtasiJutalekCim.Kozterulet != value)
                {
                    m_BehajtasiJutalekCim.Kozterulet = value;
                    FirePropertyChanged("BehajtasiJutalekKozterulet");
                    FirePropertyChanged("BehajtasiJogosultSzoveg");
                }
            }
        }
        public string BehajtasiJutalekKozteruletJelleg
        {
            get { return m_BehajtasiJutalekCim.KozteruletJelleg; }
            set
            {
                if (m_BehajtasiJutalekCim.KozteruletJelleg != value)
                {
                    m_BehajtasiJutalekCim.KozteruletJelleg = value;
                    FirePropertyChanged("BehajtasiJutalekKozteruletJelleg");
                    FirePropertyChanged("BehajtasiJogosultSzoveg");
                }
            }
        }
        public string BehajtasiJutalekHazszam
        {
            get { return m_BehajtasiJutalekCim.Hazszam; }
            set
            {
                if (m_BehajtasiJutalekCim.Hazszam != value)
                {
                    m_BehajtasiJutalekCim.Hazszam = value;
                    FirePropertyChanged("BehajtasiJutalekHazszam");
                    FirePropertyChanged("BehajtasiJogosultSzoveg");
                }
            }
        }
        public string BehajtasiJutalekEpulet
        {
            get { return m_BehajtasiJutalekCim.Epulet; }
            set
            {
                if (m_BehajtasiJutalekCim.Epulet != value)
                {
                    m_BehajtasiJutalekCim.Epulet = value;
                    FirePropertyChanged("BehajtasiJutalekEpulet");
                    FirePropertyChanged("BehajtasiJogosultSzoveg");
                }
            }
        }
        public string BehajtasiJutalekLepcsohaz
        {
            get { return m_BehajtasiJutalekCim.Lepcsohaz; }
            set
            {
                if (m_BehajtasiJutalekCim.Lepcsohaz != value)
                {
                    m_BehajtasiJutalekCim.Lepcsohaz = value;
                    FirePropertyChanged("BehajtasiJutalekLepcsohaz");
                    FirePropertyChanged("BehajtasiJogosultSzoveg");
                }
            }
        }
        public string BehajtasiJutalekEmelet
        {
            get { return m_BehajtasiJutalekCim.Emelet; }
            set
            {
                if (m_BehajtasiJutalekCim.Emelet != value)
                {
                    m_BehajtasiJutalekCim.Emelet = value;
                    FirePropertyChanged("BehajtasiJutalekEmelet");
                    FirePropertyChanged("BehajtasiJogosultSzoveg");
                }
            }
        }
        public string BehajtasiJutalekAjto
        {
            get { return m_BehajtasiJutalekCim.Ajto; }
            set
            {
                if (m_BehajtasiJutalekCim.Ajto != value)
                {
                    m_BehajtasiJutalekCim.Ajto = value;
                    FirePropertyChanged("BehajtasiJutalekAjto");
                    FirePropertyChanged("BehajtasiJogosultSzoveg");
                }
            }
        }
        #endregion
        #region IEditableObject Members
        /// <summary>
        /// Changes made after this call land in m_Record right away; the copies taken here are what
        /// CancelEdit puts back.
        /// </summary>
        public override void BeginEdit()
        {
            // Turns on validation, so field errors show only while an edit is in progress.
            m_InEditMode = true;
            // Takes a field-by-field snapshot so that later setters, which write straight into
            // m_Record, leave the copy untouched. A new column on DolgLetilt has to be added here
            // too, or CancelEdit will not restore it.
            m_Cache = new DolgLetilt() { dolg_kod = m_Record.dolg_kod, dletilt_azon =  m_Record.dletilt_azon, dletilt_megnev = m_Record.dletilt_megnev, letilt_tipus = m_Record.letilt_tipus,
                                            max_szaz = m_Record.max_szaz, nincs_minnetto = m_Record.nincs_minnetto, dletilt_beerk = m_Record.dletilt_beerk, dletilt_prior = m_Record.dletilt_prior, arany_szaz = m_Record.arany_szaz,
                                            hatarozatszam = m_Record.hatarozatszam, vegrehajtaskero = m_Record.vegrehajtaskero, bj_jogosult = m_Record.bj_jogosult, bj_cim = m_Record.bj_cim, bj_szamla = m_Record.bj_szamla, 
                                            bj_kozl = m_Record.bj_kozl, bj_szaz = m_Record.bj_szaz, dletilt_megszun = m_Record.dletilt_megszun, dletilt_megj = m_Record.dletilt_megj, dletilt_egyeb = m_Record.dletilt_egyeb,
                                            birosagi_vegzes = m_Record.birosagi_vegzes                                                           
                                        };
            // The address is copied into a new object rather than kept by reference, so address
            // edits made during the edit cannot reach the snapshot.
            m_BehajtasiJutalekCimCache = new cimtipus() { Orszag = m_BehajtasiJutalekCim.Orszag, Irszam = m_BehajtasiJutalekCim.Irszam, Telepules = m_BehajtasiJutalekCim.Telepules,
                                                            Kozterulet = m_BehajtasiJutalekCim.Kozterulet, KozteruletJelleg = m_BehajtasiJutalekCim.KozteruletJelleg, Hazszam = m_BehajtasiJutalekCim.Hazszam,
                                                            Epulet = m_BehajtasiJutalekCim.Epulet, Lepcsohaz = m_BehajtasiJutalekCim.Lepcsohaz, Emelet = m_BehajtasiJutalekCim.Emelet, Ajto = m_BehajtasiJutalekCim.Ajto
                                                         };
        }

        /// <summary>
        /// Rolls back by copying the snapshot made in BeginEdit back into the record, so Record
        /// still returns the instance given to the constructor. It assumes BeginEdit ran first,
        /// because it reads m_Cache and m_BehajtasiJutalekCimCache without checking them.
        /// </summary>
        public override void CancelEdit()
        {
            
            // Restores every field that BeginEdit copied, dletilt_azon and dolg_kod included, into
            // the existing instance.
            m_Record.dolg_kod = m_Cache.dolg_kod;
            m_Record.dletilt_azon = m_Cache.dletilt_azon;
            m_Record.dletilt_megnev = m_Cache.dletilt_megnev;
            m_Record.letilt_tipus = m_Cache.letilt_tipus;
            m_Record.max_szaz = m_Cache.max_szaz;
            m_Record.nincs_minnetto = m_Cache.nincs_minnetto;
            m_Record.dletilt_beerk = m_Cache.dletilt_beerk;
            m_Record.dletilt_prior = m_Cache.dletilt_prior;
            m_Record.arany_szaz = m_Cache.arany_szaz;
            m_Record.hatarozatszam = m_Cache.hatarozatszam;
            m_Record.vegrehajtaskero = m_Cache.vegrehajtaskero;
            m_Record.bj_jogosult = m_Cache.bj_jogosult;
            m_Record.bj_cim = m_Cache.bj_cim;
            m_Record.bj_szamla = m_Cache.bj_szamla;
            m_Record.bj_kozl = m_Cache.bj_kozl;
            m_Record.bj_szaz = m_Cache.bj_szaz;
            m_Record.dletilt_megszun = m_Cache.dletilt_megszun;
            m_Record.dletilt_megj = m_Cache.dletilt_megj;
            m_Record.dletilt_egyeb = m_Cache.dletilt_egyeb;
            m_Record.birosagi_vegzes = m_Cache.birosagi_vegzes;
            // The snapshot is released, so a second CancelEdit without a new BeginEdit would
            // dereference null.
            m_Cache = null;
            m_InEditMode = false;

            // The snapshot object itself becomes the current address; no further copy is needed,
            // because the cache reference is cleared next.
            m_BehajtasiJutalekCim = m_BehajtasiJutalekCimCache;
            m_BehajtasiJutalekCimCache = null;
            // Re-resolves the type, since the type setters replace m_LetiltTipus during an edit;
            // this also discards a typed name that had no lookup behind it.
            m_LetiltTipus = (m_Record.letilt_tipus == 0) ? new LetiltTipus() : dbclient.GetLetiltTipus(m_Record.letilt_tipus);
            m_LetiltTipusNev = m_LetiltTipus.letilt_nev;
            // Every bound property is raised, because the whole backing record and the address
            // object were restored at once. Any property added later must also be raised here, or
            // the UI keeps showing the cancelled value.
            FirePropertyChanged("DolgKod");
            FirePropertyChanged("DLetiltMegnev");
            FirePropertyChanged("DLetiltAzon");
            FirePropertyChanged("LetiltTipus");
            FirePropertyChanged("LetiltTipusNev");
            FirePropertyChanged("LetiltTipusPrior");
            FirePropertyChanged("MaximumSzazalek");
            FirePropertyChanged("MinimumNettoNemFigyel");
            FirePropertyChanged("BeerkezesDatuma");
            FirePropertyChanged("MegszunDat");
            FirePropertyChanged("LetiltMegszunDatSzoveg");
            FirePropertyChanged("Hatarozatszam");
            FirePropertyChanged("VegrehajtasKero");
            FirePropertyChanged("BehajtasiJutalekSzazalek");
            FirePropertyChanged("BehajtasiJutalekJogosult");
            FirePropertyChanged("BehajtasiJutalekSzamla");
            FirePropertyChanged("BehajtasiJutalekKozlemeny");
            FirePropertyChanged("Megjegyzes");
            FirePropertyChanged("BehajtasiJutalekCim");
            FirePropertyChanged("BehajtasiJutalekOrszag");
            FirePropertyChanged("BehajtasiJutalekIrszam");
            FirePropertyChanged("BehajtasiJutalekTelepules");
            FirePropertyChanged("BehajtasiJutalekKozterulet");
            FirePropertyChanged("BehajtasiJutalekKozteruletJelleg");
            FirePropertyChanged("BehajtasiJutalekHazszam");
            FirePropertyChanged("BehajtasiJutalekEpulet");
            FirePropertyChanged("BehajtasiJutalekLepcsohaz");
            FirePropertyChanged("BehajtasiJutalekEmelet");
            FirePropertyChanged("BehajtasiJutalekAjto");
            FirePropertyChanged("BehajtasiJogosultSzoveg");

        }

        /// <summary>
        /// Keeps the current values and drops both snapshots; validation turns off because
        /// m_InEditMode goes back to false.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
            m_InEditMode = false;

            m_BehajtasiJutalekCimCache = null;

        }
        #endregion
        #region IDataErrorInfo
        /// <summary>
        /// IDataErrorInfo indexer: a null or empty result means the named property has no error.
        /// </summary>
        public string this[string propertyName]
        {
            get { return this.IsValid(propertyName); }
        }
        /// <summary>
        /// Checks six properties; AranySzazalek is validated only through the indexer, not here.
        /// Outside an edit every check returns null, so the result is true.
        /// </summary>
        public bool IsValid()
        {
            return String.IsNullOrEmpty(IsValid("DLetiltMegnev")) &&
                   String.IsNullOrEmpty(IsValid("MaximumSzazalek")) &&
                   String.IsNullOrEmpty(IsValid("BehajtasiJutalekSzazalek")) &&
                   String.IsNullOrEmpty(IsValid("LetiltTipusNev")) &&
                   String.IsNullOrEmpty(IsValid("BehajtasiJutalekSzamla")) &&
                   String.IsNullOrEmpty(IsValid("BeerkezesDatuma"));
        }
        /// <summary>
        /// Returns an error text or null. Unknown property names fall to the default branch and
        /// give null.
        /// </summary>
        private string IsValid(string propertyName)
        {
            // Upper bound for each percentage check below.
            int SZAZALEK = 100;
            string validationError = null;
            if (m_InEditMode == true)
            {
                switch (propertyName)
                {
                    case "DLetiltMegnev":
                        if (string.IsNullOrWhiteSpace(this.DLetiltMegnev))
                        {
                            validationError = "A letiltás megnevezését kötelező kitölteni!";
                            break;
                        }
                        break;
                    case "MaximumSzazalek":
                        // Lifted comparisons: for 150, the second test is true and the message is
                        // set; for null, both tests are false and no error is given.
                        if ((MaximumSzazalek < 0) || (MaximumSzazalek > SZAZALEK))
                        {
                            validationError = "A maximálisan vonható százaléknak 0 és 100 közé kell esnie!";
                            break;
                        }
                        break;
                    case "BehajtasiJutalekSzazalek":                        
                        if ((BehajtasiJutalekSzazalek < 0) || (BehajtasiJutalekSzazalek > SZAZALEK))
                        {
                            validationError = "A behajtási jutalék százaléknak 0 és 100 közé kell esnie!";
                            break;
                        }
                        break;
                    case "AranySzazalek":                        
                        if ((AranySzazalek < 0) || (AranySzazalek > SZAZALEK))
                        {
                            validationError = "Az arányosítási százaléknak 0 és 100 közé kell esnie!";
                            break;
                        }
                        break;
                    case "LetiltTipusNev":
                        if (string.IsNullOrWhiteSpace(LetiltTipusNev))
                        {
                            validationError = "A letiltás típusát kötelező meghatározni!";
                            break;
                        }
                        break;
                    case "BehajtasiJutalekSzamla":
                        // An empty account is allowed; only a non-blank value is passed to
                        // SzamellClass.GiroEll, and a false result gives the message.
                        if (!string.IsNullOrWhiteSpace(BehajtasiJutalekSzamla))
                        {                            
                            if (!SzamellClass.GiroEll(BehajtasiJutalekSzamla))
                            {
                                validationError = "Hibás bankszámlaszám!";
                                break;
                            }
                        }
                        break;
                    case "BeerkezesDatuma":
                        if (!BeerkezesDatuma.HasValue)
                        {
                            validationError = "A beérkezés dátumát kötelező kitölteni!";
                            break;
                        }
                        break;
                    default:
                            break;
                }
            }
                
            return validationError;
        }
        public string Error
        {
            // No error is reported for the object as a whole; all messages come through the
            // indexer.
            get { return null; }
        }
        #endregion
    }
    /// <summary>
    /// Dolgozó letiltás szüneteltetésének szerkesztéséhez szükséges osztály
    /// </summary>
    public class EditableDolgLetiltSzunetRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// Wrapped record that the properties write directly; CancelEdit restores values into this
        /// instance.
        /// </summary>
        private DolgLetiltSzunet m_Record = null;
        /// <summary>
        /// Snapshot from BeginEdit; null outside an edit, and CancelEdit reads it without a check.
        /// </summary>
        private DolgLetiltSzunet m_Cache = null;

        private bool m_UjDolgLetiltSzunet = false;

        /// <summary>
        /// Only InEditMode reads or writes this flag; BeginEdit, EndEdit and validation in this
        /// class leave it alone.
        /// </summary>
        private bool m_InEditMode = false;
        berdataprovider dbclient = null;

        /// <summary>
        /// Builds a new pause for the given dolg_kod and dletilt_azon starting today with no end
        /// date, and marks it as new.
        /// </summary>
        public EditableDolgLetiltSzunetRecord(berdataprovider DBClient, int DolgKod, int DLetiltAzon)
        {
            dbclient = DBClient;

            m_Record = new DolgLetiltSzunet();
            m_Record.dolg_kod = DolgKod;
            m_Record.dletilt_azon = DLetiltAzon;
            m_Record.lszunet_kezd = DateTime.Today;

            m_InEditMode = false;
            m_UjDolgLetiltSzunet = true;
        }
        /// <summary>
        /// Wraps an existing record by reference and marks it as not new, so edits change the
        /// caller's object.
        /// </summary>
        public EditableDolgLetiltSzunetRecord(berdataprovider DBClient, DolgLetiltSzunet dolgletiltszunet)
        {
            dbclient = DBClient;

            m_Record = dolgletiltszunet;
            m_InEditMode = false;
            m_UjDolgLetiltSzunet = false;

        }
        #region Properties
        public bool InEditMode
        {
            // Unlike most setters here, this one raises notification on every assignment, even
            // when the value is unchanged.
            get { return m_InEditMode; }
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }
        /// <summary>
        /// Az adatbázisban tárolt értékrekord lekérdezéséhez
        /// </summary>
        public DolgLetiltSzunet Record
        {
            get { return m_Record; }
        }
        /// <summary>
        /// Azonosítja, hogy a rekord egy új dolgozóhoz lett-e létrehozva vagy egy meglévő dolgozóhoz?
        /// </summary>
        public bool UjDolgLetiltSzunet
        {
            get { return m_UjDolgLetiltSzunet; }
            set
            {
                if (m_UjDolgLetiltSzunet != value)
                {
                    m_UjDolgLetiltSzunet = value;
                    FirePropertyChanged("UjDolgLetiltSzunet");
                }
            }
        }
        /// <summary>
        /// Letiltás szüneteltetés kezdete
        /// </summary>
        public DateTime LetiltSzunetKezd
        {
            get { return m_Record.lszunet_kezd; }
            set
            {
                if (m_Record.lszunet_kezd != value )
                {
                    m_Record.lszunet_kezd = value;
                    FirePropertyChanged("LetiltSzunetKezd");
                    // The end date is raised too, because its validation compares it with the
                    // start date and may change with it.
                    FirePropertyChanged("LetiltSzunetVeg");
                }
            }
        }
        /// <summary>
        /// Letiltás szüneteltetés vége
        /// </summary>
        public DateTime? LetiltSzunetVeg
        {
            get { return m_Record.lszunet_veg; }
            set
            {
                if (m_Record.lszunet_veg != value)
                {
                    m_Record.lszunet_veg = value;
                    // Both dates are raised so that the binding checks the start-date error
                    // against the new end date.
                    FirePropertyChanged("LetiltSzunetKezd");
                    FirePropertyChanged("LetiltSzunetVeg");
                }
            }
        }
        /// <summary>
        /// Letiltás szünetelés megjegyzés
        /// </summary>
        public string LetiltSzunetMegjegyzes
        {
            get { return m_Record.lszunet_megjegyzes; }
            set
            {
                if (m_Record.lszunet_megjegyzes != value)
                {
                    m_Record.lszunet_megjegyzes = value;
                    FirePropertyChanged("LetiltSzunetMegjegyzes");
                }
            }
        }
        #endregion
        #region IEditableObject Members
        public override void BeginEdit()
        {
            // Copies all six fields into a new object so that later setters, which write to
            // m_Record, leave the copy intact.
            m_Cache = new DolgLetiltSzunet() { dolg_kod = m_Record.dolg_kod, dletilt_azon = m_Record.dletilt_azon, lszunet_azon = m_Record.lszunet_azon, lszunet_kezd = m_Record.lszunet_kezd, lszunet_veg = m_Record.lszunet_veg, lszunet_megjegyzes = m_Record.lszunet_megjegyzes };
        }

        public override void CancelEdit()
        {

            // Copies the snapshot back into the record, so it assumes BeginEdit ran first. Only
            // the two date properties are raised afterward.
            m_Record.dolg_kod = m_Cache.dolg_kod;
            m_Record.dletilt_azon = m_Cache.dletilt_azon;
            m_Record.lszunet_azon = m_Cache.lszunet_azon;
            m_Record.lszunet_kezd = m_Cache.lszunet_kezd;
            m_Record.lszunet_veg = m_Cache.lszunet_veg;
            m_Record.lszunet_megjegyzes = m_Cache.lszunet_megjegyzes;
            // After this the snapshot is null, so CancelEdit needs a fresh BeginEdit before it can
            // run again.
            m_Cache = null;
            FirePropertyChanged("LetiltSzunetKezd");
            FirePropertyChanged("LetiltSzunetVeg");
        }

        public override void EndEdit()
        {
            // Keeps the current values and drops the snapshot.
            m_Cache = null;
        }
        #endregion
        #region IDataErrorInfo Members
        public string this[string propertyName]
        {
            get { return this.IsValid(propertyName); }
        }
        
        public bool IsValid()
        {
            // Unlike the first class, these checks run whether or not an edit is in progress.
            return String.IsNullOrEmpty(IsValid("LetiltSzunetKezd")) &&
                   String.IsNullOrEmpty(IsValid("LetiltSzunetVeg"));
        }
        /// <summary>
        /// Both cases apply the same rule: with the start on the 10th and the end on the 5th, both
        /// report an error; equal dates pass because the comparison is strict.
        /// </summary>
        private string IsValid(string propertyName)
        {
            string validationError = null;
            switch (propertyName)
            {
                case "LetiltSzunetKezd":
                    // A missing end date means an open pause and is never an error.
                    if (this.LetiltSzunetVeg.HasValue && this.LetiltSzunetVeg < this.LetiltSzunetKezd)
                    {
                        validationError = "A letiltás szüneteltetés kezdete nem lehet későbbi, mint a letiltás szüneteltetés vége!";
                        break;
                    }
                    break;
                case "LetiltSzunetVeg":
                    if (this.LetiltSzunetVeg.HasValue && this.LetiltSzunetVeg < this.LetiltSzunetKezd)
                    {
                        validationError = "A a letiltás szüneteltetés vége nem lehet korábbi, mint a letiltás szübeteltetés kezdete!";
                        break;
                    }
                    break;
                default:
                    break;
            }

            return validationError;
        }
        public string Error
        {
            // No object-level error; messages come only through the indexer.
            get { return null; }
        }
        #endregion
    }
}
