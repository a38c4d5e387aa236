/*
 * Wraps three data records (Hazkedv, Hozjog, HozottMegjelAdat) so a bound form can edit them. Each
 * property getter reads the wrapped record's field. Each setter writes that field and raises a
 * change notice through the inherited FirePropertyChanged. BeginEdit copies the fields into
 * m_Cache, CancelEdit restores from that copy and re-raises the notices, and EndEdit drops the
 * copy. The IDataErrorInfo indexer forwards a property name to a private IsValid(string) that
 * returns a message or null, and the public IsValid() combines those checks for the key
 * properties; two of the checks ask the berdataprovider passed to the constructor.
 */
using System;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Hazastársi kedvezmények adatlap adatrekord
    /// </summary>
    public class EditableHazaskedvezRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        #region Leírók
        /// <summary>
        /// The record the properties read and write. With the second constructor this is the
        /// caller's own Hazkedv object, so edits change it in place rather than a copy.
        /// </summary>
        private Hazkedv m_Record; 
        /// <summary>
        /// Field-by-field copy taken in BeginEdit; it is null before the first BeginEdit and again
        /// after EndEdit or CancelEdit.
        /// </summary>
        private Hazkedv m_Cache;
        /// <summary>
        /// True only for a record built by the DolgKod constructor, unless a caller changes it
        /// through UjHazaskedv.
        /// </summary>
        private bool m_UjHazaskedv;
        /// <summary>
        /// Gates validation: while false, IsValid(string) returns null for every property, so the
        /// form shows no errors and IsValid() returns true.
        /// </summary>
        private bool m_InEditMode = false;

        /// <summary>
        /// Used by HozzatNev to look up a name and by IsValid(string) to test whether a date falls
        /// in another interval.
        /// </summary>
        berdataprovider dbclient = null;
        #endregion
        #region Konstruktorok
        /// <summary>
        /// Starts a new record for employee DolgKod. The start date defaults to today, and the
        /// claimed amount and the contribution base default to 0, so both show 0 rather than empty.
        /// </summary>
        public EditableHazaskedvezRecord(berdataprovider DBClient, int DolgKod)
        {
            dbclient = DBClient;
            m_Record = new Hazkedv();

            m_Record.dolg_kod = DolgKod;
            m_Record.hkedv_tol = System.DateTime.Today;
            m_Record.hkedv_igenybevett = 0;
            m_Record.hkedv_jar = 0;

            m_InEditMode = false;
            m_UjHazaskedv = true;
        }

        /// <summary>
        /// Wraps an existing record as is, without defaults, and marks it as not new.
        /// </summary>
        public EditableHazaskedvezRecord(berdataprovider DBClient, Hazkedv hazkedv)
        {
            dbclient = DBClient;
            m_Record = hazkedv;

            m_InEditMode = false;
            m_UjHazaskedv = false;
        }
        #endregion
        #region Publikus tulajdonságok
        /// <summary>
        /// Szerkeztkényszer beállítása / lekérdezése
        /// </summary>
        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            // Raises InEditMode even when the value does not change, unlike the data properties
            // below, which return early on an equal value.
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        /// <summary>
        /// Hazastársi kedvezmény adatlap adatrekord beállítása / lekérdezése
        /// </summary>
        public Hazkedv Record       // Hazaskedvezmény record
        {
            get
            {
                return m_Record;
            }
        }

        /// <summary>
        /// Igénybevevő típusok lekérdezése
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<KodTablaClass> IgenybeVevoTipusok
        {
            // Backed by one static list shared by every instance, with the three entries coded 0,
            // 1 and 2; adding to or removing from it affects all forms bound to it.
            get { return m_IgenybeVevoTipus; }
        }

        // Ha új beállítja, hogy új hhazastársi kedvezmény-e
        public bool UjHazaskedv
        {
            get
            {
                return m_UjHazaskedv;
            }
            set
            {
                // The early return on an equal value keeps a bound control from getting a change
                // notice it caused itself; the other setters follow the same pattern.
                if (m_UjHazaskedv == value)
                    return;
                m_UjHazaskedv = value;
                FirePropertyChanged("UjHazaskedv");
            }
        }
        /// <summary>
        /// Hozzátartozó azonosítójának beállítása / lekérdezése
        /// </summary>
        public System.Int32 HozzatAzon
        {
            get
            {
                return m_Record.hozzat_azon;
            }
            set
            {
                if (m_Record.hozzat_azon == value)
                    return;
                m_Record.hozzat_azon = value;
                FirePropertyChanged("HozzatAzon");
                // HozzatNev has no field of its own and is computed from hozzat_azon, so a binding
                // to it is refreshed only by this extra notice.
                FirePropertyChanged("HozzatNev");
            }
        }

        /// <summary>
        /// Hozzátartozó nevének lekérdezése
        /// </summary>
        public string HozzatNev
        {
            get
            {
                // An identifier of 0 means no relative is chosen and gives an empty name without a
                // provider call; any other value is looked up on each read.
                if( m_Record.hozzat_azon == 0)
                    return "";
                else
                    return dbclient.HozzatNev(m_Record.hozzat_azon);
            }
        }

        /// <summary>
        /// Kezdő dátum beállítása / lekérdezése
        /// </summary>
        public System.DateTime HazkedvTol
        {
            get
            {
                return m_Record.hkedv_tol;
            }
            set
            {
                if (m_Record.hkedv_tol == value)
                    return;
                m_Record.hkedv_tol = value;
                FirePropertyChanged("HazkedvTol");
            }
        }

        /// <summary>
        /// Záró dátum beállítása / lekérdezése
        /// </summary>
        public System.Nullable<System.DateTime> HazkedvIg
        {
            get
            {
                return m_Record.hkedv_ig;
            }
            set
            {
                // Comparison of nullable dates: null equals null, and null against a date counts
                // as a change, so clearing the end date still raises the notice.
                if (m_Record.hkedv_ig == value)
                    return;
                m_Record.hkedv_ig = value;
                FirePropertyChanged("HazkedvIg");
            }
        }

        /// <summary>
        /// Tudomásulvételi dátum beállítása / lekérdezése
        /// </summary>
        public System.Nullable<System.DateTime> HazkedvTudomas
        {
            get
            {
                return m_Record.hkedv_tud;
            }
            set
            {
                if (m_Record.hkedv_tud == value)
                    return;
                m_Record.hkedv_tud = value;
                FirePropertyChanged("HazkedvTudomas");
            }
        }

        /// <summary>
        /// Járulék alap beállítása / lekérdezése
        /// </summary>
        public System.Nullable<decimal> HazkedvJar
        {
            get
            {
                return m_Record.hkedv_jar;
            }
            set
            {
                if (m_Record.hkedv_jar == value)
                    return;
                m_Record.hkedv_jar = value;
                FirePropertyChanged("HazkedvJar");
            }
        }

        /// <summary>
        /// Igénybevevő típusának beállítása / lekérdezése
        /// </summary>
        public System.Int16 HazkedvIgenybeVevo
        {
            get
            {
                return m_Record.hkedv_igenybevevo;
            }
            set
            {
                if (m_Record.hkedv_igenybevevo == value)
                    return;
                m_Record.hkedv_igenybevevo = value;
                FirePropertyChanged("HazkedvIgenybeVevo");
            }
        }

        /// <summary>
        /// Igénybevett összeg beállítása / lekérdezése
        /// </summary>
        public System.Nullable<decimal> HazkedvIgenybeVett
        {
            get
            {
                return m_Record.hkedv_igenybevett;
            }
            set
            {
                if (m_Record.hkedv_igenybevett == value)
                    return;
                m_Record.hkedv_igenybevett = value;
                FirePropertyChanged("HazkedvIgenybeVett");
            }
        }

        /// <summary>
        /// Megjegyzés beállítása / lekérdezése
        /// </summary>
        public string HazkedvMegjegyzes
        {
            get
            {
                return m_Record.hkedv_megj;
            }
            set
            {
                if (m_Record.hkedv_megj == value)
                    return;
                m_Record.hkedv_megj = value;
                FirePropertyChanged("HazkedvMegjegyzes");
            }
        }

        #endregion
        #region IEditableObject Interface publikus metódusok
        /// <summary>
        /// Copies all ten fields, including the key fields dolg_kod and hkedv_azon, so CancelEdit
        /// can put back exactly these ten.
        /// </summary>
        public override void BeginEdit()
        {
            m_Cache = new Hazkedv()
            {
                dolg_kod = this.m_Record.dolg_kod,
                hkedv_azon = this.m_Record.hkedv_azon,
                hozzat_azon = this.m_Record.hozzat_azon, 
                hkedv_tol = this.m_Record.hkedv_tol, 
                hkedv_ig = this.m_Record.hkedv_ig,
                hkedv_jar = this.m_Record.hkedv_jar, 
                hkedv_igenybevevo = this.m_Record.hkedv_igenybevevo, 
                hkedv_igenybevett = this.m_Record.hkedv_igenybevett,
                hkedv_megj = this.m_Record.hkedv_megj , 
                hkedv_tud = this.m_Record.hkedv_tud,
            };
        }

        /// <summary>
        /// Puts back the copy taken in BeginEdit and re-raises every bound property so the form
        /// shows the restored values. Needs a prior BeginEdit; otherwise m_Cache is null and the
        /// call fails. Unlike EditableHozjogRecord, InEditMode stays as it was here.
        /// </summary>
        public override void CancelEdit()
        {
            //Restore the cache
            m_Record.dolg_kod = m_Cache.dolg_kod;
            m_Record.hkedv_azon = m_Cache.hkedv_azon;
            m_Record.hozzat_azon = m_Cache.hozzat_azon;
            m_Record.hkedv_tol = m_Cache.hkedv_tol;
            m_Record.hkedv_ig = m_Cache.hkedv_ig;
            m_Record.hkedv_jar = m_Cache.hkedv_jar;
            m_Record.hkedv_igenybevevo = m_Cache.hkedv_igenybevevo;
            m_Record.hkedv_igenybevett = m_Cache.hkedv_igenybevett;
            m_Record.hkedv_megj = m_Cache.hkedv_megj;
            m_Record.hkedv_tud = m_Cache.hkedv_tud;
            // Clearing the copy means a second CancelEdit without a new BeginEdit finds m_Cache
            // null and fails on its first line.
            m_Cache = null;

            FirePropertyChanged("HozzatAzon");
            // The name is re-raised as well because it depends on the restored HozzatAzon.
            FirePropertyChanged("HozzatNev");
            FirePropertyChanged("HazkedvTol"); 
            FirePropertyChanged("HazkedvIg");
            FirePropertyChanged("HazkedvJar");
            FirePropertyChanged("HazkedvIgenybeVevo");
            FirePropertyChanged("HazkedvIgenybeVett");
            FirePropertyChanged("HazkedvMegjegyzes");
            FirePropertyChanged("HazkedvTudomas");
        }
        
        /// <summary>
        /// Keeps the edited values in m_Record as they are; only the undo copy goes, and InEditMode
        /// is left unchanged.
        /// </summary>
        public override void EndEdit()
        {
            //Clear out the cache and end edit transaction
            m_Cache = null;
        }
        #endregion
        #region IDataErrorInfo Interface Members

        // Item digit ellenőrzése
        public string this[string propertyName]
        {
            // Data binding asks this with a property name; a null or empty result means no error
            // for that property.
            get
            {
                return IsValid(propertyName);
            }
        }

        // Teljes rekord ellenőrzése
        public bool IsValid()
        {
            // Checks only the two date properties. The other fields have no rules, and while
            // InEditMode is false both checks return null, so this returns true.
            return
                String.IsNullOrEmpty(IsValid("HazkedvTol")) &&
                String.IsNullOrEmpty(IsValid("HazkedvIg"));
        }

        private string IsValid(string propertyName)
        {
            string mess = null;
            if (m_InEditMode)
            {
                // Property names other than the two dates fall through the switch and get null.
                switch (propertyName)
                {
                    case "HazkedvTol":
                        {
                            // HazkedvIg is nullable, so with no end date the lifted comparison is
                            // false and no message is set. For example, start 2020-05-01 with end
                            // 2020-04-01 gives true and sets the ordering message.
                            if (HazkedvIg < HazkedvTol)
                            {
                                mess = "Az ifjú házasok adókedvezménye érvényességének kezdete nem lehet későbbi, mint az  ifjú házasok adókedvezménye érvényességének vége!";
                            }
                            // Runs even when the ordering message is already set, and when it
                            // returns true its message replaces the ordering one. The record's own
                            // hkedv_azon is passed along with the employee code and the date.
                            if(dbclient.HazkedvIntben(m_Record.dolg_kod, m_Record.hkedv_azon ,HazkedvTol))
                            {
                                mess = "Az érvényesség kezdete beleesik egy korábbi intervallumba";
                                break;
                            }
                            break;
                        }

                    case "HazkedvIg":
                        {
                            var veg = HazkedvIg;
                            // An open-ended period, with no end date, skips both end-date checks
                            // and gives no error.
                            if( veg != null)
                            {
                                // The message is the same as for HazkedvTol, but here the first
                                // failing check breaks out, so the ordering message wins over the
                                // overlap one.
                                if (HazkedvIg < HazkedvTol)
                                {
                                    mess = "Az ifjú házasok adókedvezménye érvényességének vége nem lehet korábbi, mint az ifjú házasok adókedvezménye érvényességének kezdete!";
                                    break;
                                }
                                if (dbclient.HazkedvIntben(m_Record.dolg_kod, m_Record.hkedv_azon, HazkedvIg.Value))
                                {
                                    mess = "Az érvényesség vége beleesik egy korábbi intervallumba";
                                    break;
                                }
                            }
                            break;
                        }
                }
            }
            return mess;
        }


        /// <summary>
        /// No record-level error is reported; errors come only from the per-property indexer.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        #endregion
        #region Statikus tábbla adatok
        /// <summary>
        /// Igénybevevő típusok kiolvasása
        /// </summary>
        static System.Collections.ObjectModel.ObservableCollection<KodTablaClass> m_IgenybeVevoTipus = new System.Collections.ObjectModel.ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod = 0, Nev = "Teljes összeget a dolgozó veszi igénybe" },
            new KodTablaClass() { Kod = 1, Nev = "Teljes összeget más veszi igénybe" },
            new KodTablaClass() { Kod = 2, Nev = "Megosztva veszik igénybe" }
        };

        #endregion
    }

    /// <summary>
    /// Hozott adat jogcím adatlap adatrekord
    /// </summary>
    public class EditableHozjogRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        #region Leírók
        /// <summary>
        /// The same wrap, copy and restore scheme as the class above, over a Hozjog record.
        /// </summary>
        private Hozjog m_Record;
        private Hozjog m_Cache;
        private bool m_UjHozjog;
        /// <summary>
        /// Unlike the class above, this flag does not gate validation here; it is only cleared by
        /// CancelEdit and EndEdit and set through the property.
        /// </summary>
        private bool m_InEditMode = false;

        berdataprovider dbclient = null;
        #endregion
        #region Konstruktorok
        /// <summary>
        /// Starts a new record in the current period with empty code and name, so both
        /// required-field checks fail until they are filled. m_UjHozjog is left false, so the
        /// duplicate-code check in IsValid runs only after a caller sets UjHozjog to true.
        /// </summary>
        public EditableHozjogRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new Hozjog();

            m_Record.ev = prgvar.Aktidoszak_id;
            m_Record.hozjog_kod = string.Empty;
            m_Record.hozjog_megnev = string.Empty;
        }

        /// <summary>
        /// Wraps the caller's Hozjog object directly; m_UjHozjog stays false, so its existing code
        /// is not tested for duplicates.
        /// </summary>
        public EditableHozjogRecord(berdataprovider DBClient, Hozjog hj)
        {
            dbclient = DBClient;
            m_Record = hj;
        }
        #endregion
        #region Publikus tulajdonságok
        /// <summary>
        /// Szerkeztkényszer beállítása / lekérdezése
        /// </summary>
        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            set
            {
                // Raises the notice on every set, even when the value does not change.
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        /// <summary>
        /// Hozott adat jogcím adatlap adatrekord lekérdezése
        /// </summary>
        public Hozjog Record       // Hozott jogcím record
        {
            get
            {
                return m_Record;
            }
        }

        // Ha új beállítja, hogy új hozott adat jogcím-e
        public bool UjHozjog
        {
            get
            {
                return m_UjHozjog;
            }
            set
            {
                if (m_UjHozjog == value)
                    return;
                m_UjHozjog = value;
                FirePropertyChanged("UjHozjog");
            }
        }

        /// <summary>
        /// Időszak kód beállítása / lekérdezése
        /// </summary>
        public System.Int16 Ev
        {
            get
            {
                return m_Record.ev;
            }
            set
            {
                if (m_Record.ev == value)
                    return;
                m_Record.ev = value;
                FirePropertyChanged("Ev");
            }
        }

        /// <summary>
        /// Jogcím kód beállítása / lekérdezése
        /// </summary>
        public System.String HozjogKod
        {
            get
            {
                return m_Record.hozjog_kod;
            }
            set
            {
                if (m_Record.hozjog_kod == value)
                    return;
                m_Record.hozjog_kod = value;
                FirePropertyChanged("HozjogKod");
            }
        }

        /// <summary>
        /// Jogcím megnevezés beállítása / lekérdezése
        /// </summary>
        public System.String HozjogMegnev
        {
            get
            {
                return m_Record.hozjog_megnev;
            }
            set
            {
                if (m_Record.hozjog_megnev == value)
                    return;
                m_Record.hozjog_megnev = value;
                FirePropertyChanged("HozjogMegnev");
            }
        }

        /// <summary>
        /// Jogcím sorrend beállítása / lekérdezése
        /// </summary>
        public decimal HozjogSorr
        {
            get
            {
                return m_Record.hozjog_sorr;
            }
            set
            {
                if (m_Record.hozjog_sorr == value)
                    return;
                m_Record.hozjog_sorr = value;
                FirePropertyChanged("HozjogSorr");
            }
        }

        /// <summary>
        /// Jogcím megjegyzes beállítása / lekérdezése
        /// </summary>
        public System.String HozjogMegj
        {
            get
            {
                return m_Record.hozjog_megj;
            }
            set
            {
                if (m_Record.hozjog_megj == value)
                    return;
                m_Record.hozjog_megj = value;
                FirePropertyChanged("HozjogMegj");
            }
        }

        /// <summary>
        /// Jogcím használat beállítása / lekérdezése
        /// </summary>
        public System.Nullable<System.Int16> HozjogHaszn
        {
            get
            {
                return m_Record.hozjog_haszn;
            }
            set
            {
                if (m_Record.hozjog_haszn == value)
                    return;
                m_Record.hozjog_haszn = value;
                FirePropertyChanged("HozjogHaszn");
            }
        }
        #endregion
        #region IEditableObject Interface publikus metódusok
        /// <summary>
        /// Copies the six fields that CancelEdit restores.
        /// </summary>
        public override void BeginEdit()
        {
            m_Cache = new Hozjog()
            {
                ev = this.m_Record.ev,
                hozjog_kod = this.m_Record.hozjog_kod,
                hozjog_megnev = this.m_Record.hozjog_megnev,
                hozjog_megj = this.m_Record.hozjog_megj,
                hozjog_haszn = this.m_Record.hozjog_haszn,
                hozjog_sorr = this.m_Record.hozjog_sorr
            };
        }

        /// <summary>
        /// Restores the copy from BeginEdit, leaves edit mode and refreshes every bound property.
        /// Calling it without a prior BeginEdit fails.
        /// </summary>
        public override void CancelEdit()
        {
            //Restore the cache
            m_Record.ev = m_Cache.ev;
            m_Record.hozjog_kod = m_Cache.hozjog_kod;
            m_Record.hozjog_megnev = m_Cache.hozjog_megnev;
            m_Record.hozjog_megj = m_Cache.hozjog_megj;
            m_Record.hozjog_haszn = m_Cache.hozjog_haszn;
            m_Record.hozjog_sorr = m_Cache.hozjog_sorr;
            m_Cache = null;

            // Written to the field, not through the property, so no InEditMode change notice is
            // raised here or in EndEdit.
            m_InEditMode = false;

            FirePropertyChanged("HozjogKod");
            FirePropertyChanged("HozjogSorr");
            FirePropertyChanged("HozjogMegnev");
            FirePropertyChanged("Ev");
            FirePropertyChanged("HozjogMegj");
            FirePropertyChanged("HozjogHaszn");
        }

        /// <summary>
        /// Keeps the edits, drops the undo copy and leaves edit mode.
        /// </summary>
        public override void EndEdit()
        {
            //Clear out the cache and end edit transaction
            m_Cache = null;
            m_InEditMode = false;
        }
        #endregion
        #region IDataErrorInfo Interface Members

        // Item digit ellenőrzése
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }
        
        // Teljes rekord ellenőrzése
        public bool IsValid()
        {
            return
                String.IsNullOrEmpty(IsValid("HozjogKod")) &&
                String.IsNullOrEmpty(IsValid("HozjogMegnev"));
        }

        /// <summary>
        /// Runs regardless of InEditMode, so a new empty record shows its required-field errors at
        /// once.
        /// </summary>
        private string IsValid(string propertyName)
        {
            string mess = null;

            switch (propertyName)
            {
                case "HozjogKod":
                    {
                        // IsNullOrWhiteSpace also rejects a code made only of spaces, such as "
                        // ".
                        if (String.IsNullOrWhiteSpace(HozjogKod))
                        {
                            mess = "A hozott adat jogcím kód kitöltése kötelező!";
                            break;
                        }
                        // The provider is asked only for records flagged as new; an existing
                        // record keeps its own code without being tested against itself.
                        if(m_UjHozjog)
                            if (dbclient.HozjogKodExists(HozjogKod))
                            {
                                mess = "Már létező hozott adat jogcím kód!";
                                break;
                            }
                        break;
                    }
                case "HozjogMegnev":
                    {

                        if (String.IsNullOrWhiteSpace(HozjogMegnev))
                        {
                            mess = "A megnevezés kitöltése kötelező!";
                            break;
                        }
                        break;
                    }
            }
            return mess;
        }

        public string Error
        {
            get { return null; }
        }
        #endregion
    }

    /// <summary>
    /// Editable wrapper over a HozottMegjelAdat display row. Its validation accepts any input, and
    /// two extra flags track which value field has focus.
    /// </summary>
    public class EditableHozottRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        #region Leírók
        private HozottMegjelAdat m_Record;
        private HozottMegjelAdat m_Cache;
        berdataprovider dbclient = null;

        private bool m_InEditMode = false;
        /// <summary>
        /// Flags exposed for the view to bind to; nothing else in this class reads them.
        /// </summary>
        private bool m_ErtekIsFocused = false;
        private bool m_TorthaviIsFocused = false;
        #endregion
        #region Konstruktorok
        public EditableHozottRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new HozottMegjelAdat();
        }

        public EditableHozottRecord(berdataprovider DBClient, HozottMegjelAdat hozott)
        {
            dbclient = DBClient;
            m_Record = hozott;
        }
        #endregion
        #region Publikus tulajdonságok
        /// <summary>
        /// Szerkeztkényszer beállítása / lekérdezése
        /// </summary>
        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            set
            {
                // Here InEditMode returns early on an equal value, so no notice is raised when the
                // value does not change, unlike in the two classes above.
                if (m_InEditMode == value)
                    return;
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }
        public bool ErtekIsFocused
        {
            get
            {
                return m_ErtekIsFocused;
            }
            set
            {
                // Raises the notice on every set, even when the value does not change.
                m_ErtekIsFocused = value;
                FirePropertyChanged("ErtekIsFocused");
            }
        }

        public bool TorthaviIsFocused
        {
            get
            {
                return m_TorthaviIsFocused;
            }
            set
            {
                m_TorthaviIsFocused = value;
                FirePropertyChanged("TorthaviIsFocused");
            }
        }
        public HozottMegjelAdat Record
        {
            get
            {
                return m_Record;
            }
        }

        /// <summary>
        /// Hozott jogcím kód beállítása / lekérdezése
        /// </summary>
        public System.String HozjogKod
        {
            get
            {
                return m_Record.HozjogKod;
            }
            set
            {
                if (m_Record.HozjogKod == value)
                    return;
                m_Record.HozjogKod = value;
                FirePropertyChanged("HozjogKod");
            }
        }
        public string HozjogNev
        {
            get
            {
                return m_Record.HozjogNev;
            }
            set
            {
                if (m_Record.HozjogNev == value)
                    return;
                m_Record.HozjogNev = value;
                FirePropertyChanged("HozjogNev");
            }
        }
        public System.String HozjogMegj
        {
            get
            {
                return m_Record.HozjogMegj;
            }
            set
            {
                if (m_Record.HozjogMegj == value)
                    return;
                m_Record.HozjogMegj = value;
                FirePropertyChanged("HozjogMegj");
            }
        }

        /// <summary>
        /// Hozott jogcím sorrendjének beállítása / lekérdezése
        /// </summary>
        public decimal HozjogSorrend
        {
            get
            {
                return m_Record.HozjogSorrend;
            }
            set
            {
                if (m_Record.HozjogSorrend == value)
                    return;
                m_Record.HozjogSorrend = value;
                FirePropertyChanged("HozjogSorrend");
            }
        }

        /// <summary>
        /// Hozott összeg megjelenítési érték beállítása és lekérdezése
        /// </summary>
        public double HozottErtek
        {
            get
            {
                return m_Record.HozottErtek;
            }
            set
            {
                // Exact double comparison: only a bit-identical value counts as unchanged and
                // skips the notice.
                if (m_Record.HozottErtek == value)
                    return;
                m_Record.HozottErtek = value;
                FirePropertyChanged("HozottErtek");
            }
        }

        public double HozottTorthaviErtek
        {
            get
            {
                return m_Record.TorthaviErtek;
            }
            set
            {
                if (m_Record.TorthaviErtek == value)
                    return;
                m_Record.TorthaviErtek= value;
                FirePropertyChanged("HozottTorthaviErtek");
            }
        }
        #endregion
        #region IEditableObject Interface publikus metódusok
        /// <summary>
        /// The copy holds just the seven fields listed, including DolgAlkId, which has no wrapper
        /// property in this class.
        /// </summary>
        public override void BeginEdit()
        {
            // Copy used by CancelEdit.
            m_Cache = new HozottMegjelAdat()
            {
                HozjogKod = this.m_Record.HozjogKod,
                HozjogNev = this.m_Record.HozjogNev,
                HozjogMegj = this.m_Record.HozjogMegj,
                DolgAlkId = this.m_Record.DolgAlkId, 
                HozottErtek = this.m_Record.HozottErtek,
                HozjogSorrend = this.m_Record.HozjogSorrend,
                TorthaviErtek = this.m_Record.TorthaviErtek,
            };
        }

        /// <summary>
        /// Restores by swapping references rather than copying fields back. Afterwards Record
        /// returns the object made in BeginEdit, while a HozottMegjelAdat passed to the constructor
        /// keeps the edited values. Calling it without a prior BeginEdit leaves m_Record null.
        /// </summary>
        public override void CancelEdit()
        {
            //Restore the cache
            m_Record = m_Cache;
            m_Cache = null;

            FirePropertyChanged("HozjogKod");
            FirePropertyChanged("HozjogNev");
            // The notices use the names here, so a binding to a property whose name is not listed
            // is not told about the restored value.
            FirePropertyChanged("HozjogMegj");
            FirePropertyChanged("HozottErtek");
            FirePropertyChanged("HozottTorthaviErtek");
            FirePropertyChanged("DolgAlkId");
            FirePropertyChanged("HozjogSorrend");
        }

        /// <summary>
        /// Keeps the edits in m_Record and only drops the copy; InEditMode is not touched.
        /// </summary>
        public override void EndEdit()
        {
            //Clear out the cache and end edit transaction
            m_Cache = null;
        }
        #endregion
        #region IDataErrorInfo Interface Members

        // Item digit ellenőrzése
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }

        // Teljes rekord ellenőrzése
        public bool IsValid()
        {
            // Every record counts as valid, whatever its values.
            return true;
        }

        private string IsValid(string propertyName)
        {
            // Returns null for every name, so the indexer never reports an error for this record.
            return null;
        }

        public string Error
        {
            get { return null; }
        }

        #endregion

    }
}
