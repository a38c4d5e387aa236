/*
 * Wraps one employee education record for a data-bound editor: property setters write straight
 * into the wrapped DolgIskVeg and raise change notifications, while each code and its display name
 * are kept in step through lookups on the data provider. BeginEdit snapshots the record into a
 * cache, CancelEdit copies that snapshot back and re-derives the cached names, and EndEdit drops
 * the snapshot. Validation through the string indexer reports errors only while InEditMode is
 * true. The parameterless IsValid checks the date and both code fields, and on failure
 * re-announces properties so bound views ask for their errors again.
 */
using System;
using System.Collections.ObjectModel;

namespace berdotnet
{
    public class EditableDolgIskvegRecord : ModelBase, System.ComponentModel.IEditableObject, System.ComponentModel.IDataErrorInfo
    {
        /// <summary>
        /// The live record that every setter modifies; with the second constructor it is the
        /// caller's own instance, so edits show through the caller's reference at once.
        /// </summary>
        private DolgIskVeg m_Record;
        /// <summary>
        /// Snapshot taken by BeginEdit; it is null before the first BeginEdit and again after
        /// EndEdit or CancelEdit.
        /// </summary>
        private DolgIskVeg m_Cache;
        /// <summary>
        /// True for a record being created, which turns on the duplicate-date check in the ErvKezd
        /// validation.
        /// </summary>
        private bool m_UjIskVeg;

        /// <summary>
        /// Gates all validation messages and both Beker flags; outside edit mode every property
        /// reports as valid.
        /// </summary>
        private bool m_InEditMode = false;

        /// <summary>
        /// Cached display names for the two codes, refreshed by the code setters, the constructors
        /// and CancelEdit rather than looked up on each read.
        /// </summary>
        private string m_IskVegNev = string.Empty;
        private string m_IskVegKSHNev = string.Empty;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Sets up a new record for the given employee code, dated today, with no education code
        /// and empty names, and marks it as new.
        /// </summary>
        public EditableDolgIskvegRecord(berdataprovider DBClient, int DolgKod)
        {
            dbclient = DBClient;
            m_Record = new DolgIskVeg();
            m_Record.dolg_kod = DolgKod;
            m_Record.erv_kezd = DateTime.Today;
            m_InEditMode = false;
            m_UjIskVeg = true;
            m_Record.isk_veg = 0;
            m_IskVegNev = string.Empty;
            m_IskVegKSHNev = string.Empty;
        }
        /// <summary>
        /// amikor dolgozó iskolai végzettség szerkesztésre kerül, akkor ez az konstruktor aktív
        /// </summary>
        /// <param name="DBClient"></param>
        /// <param name="iveg"></param>
        public EditableDolgIskvegRecord(berdataprovider DBClient, DolgIskVeg iveg)
        {
            dbclient = DBClient;
            m_Record = iveg;
            m_InEditMode = false;
            m_UjIskVeg = false;
            // Code 0 means nothing chosen and skips the lookup. For the nullable KSH code, a null
            // fails the == 0 test and matches == null, so the result is "" and .Value is never
            // read.
            m_IskVegNev = m_Record.isk_veg == 0 ? "" : dbclient.IskvegNev(m_Record.isk_veg);
            m_IskVegKSHNev = (m_Record.isk_veg_KSH == 0) || (m_Record.isk_veg_KSH == null) ? "" : dbclient.Iskveg_KSHNev(m_Record.isk_veg_KSH.Value);
        }
        /// <summary>
        /// Setting this changes whether IsValid and the Beker flags report anything.
        /// </summary>
        public bool InEditMode
        {
            get { return (m_InEditMode); }
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }
        public DolgIskVeg Record
        {
            get { return m_Record; }
        }
        public DolgIskVeg Cache
        {
            get { return m_Cache; }
        }
        /// <summary>
        /// Static list shared by all instances; the same list is searched by SzakkSzintNev to turn
        /// a level code into its name.
        /// </summary>
        public static ObservableCollection<KodTablaClass> SzakkepesitesSzint
        {
            get { return prgvar.SzakkepesitesSzintje; }
        }
        /// <summary>
        /// true: új iskolai végzettség, 
        /// false: saját iskolai végzettség szerkesztése
        /// </summary>
        public bool UjIskVeg
        {
            get
            {
                return m_UjIskVeg;
            }
            set
            {
                if (m_UjIskVeg == value) return;
                m_UjIskVeg = value;
                FirePropertyChanged("UjIskVeg");
            }
        }
        public DateTime ErvKezd
        {
            get { return m_Record.erv_kezd; }
            set
            {
                if (m_Record.erv_kezd == value) return;
                m_Record.erv_kezd = value;
                FirePropertyChanged("ErvKezd");
            }
        }
        public int DolgKod
        {
            get { return m_Record.dolg_kod; }
        }
        /// <summary>
        /// Setting a code refreshes the cached name, with 0 giving an empty name without a database
        /// call, and announces IskVegNevBeker because that flag depends on the code.
        /// </summary>
        public int IskVegKod
        {
            get { return m_Record.isk_veg; }
            set
            {
                if (m_Record.isk_veg == value) return;
                m_Record.isk_veg = value;
                m_IskVegNev = m_Record.isk_veg == 0 ? "" : dbclient.IskvegNev(m_Record.isk_veg);
                FirePropertyChanged("IskVegKod");
                FirePropertyChanged("IskVegNev");
                FirePropertyChanged("IskVegNevBeker");
            }
        }
        /// <summary>
        /// A blank or whitespace name leaves the stored code unchanged; any other name is turned
        /// into a code through IskvegKod, so typing a name also moves IskVegKod.
        /// </summary>
        public string IskVegNev
        {
            get { return m_IskVegNev; }
            set
            {
                if (m_IskVegNev == value) return;
                m_IskVegNev = value;
                if (!string.IsNullOrWhiteSpace(m_IskVegNev)) m_Record.isk_veg = dbclient.IskvegKod(m_IskVegNev);
                FirePropertyChanged("IskVegKod");
                FirePropertyChanged("IskVegNev");
                FirePropertyChanged("IskVeg2");
            }
        }
        /// <summary>
        /// True only while editing with no code chosen, marking the field as still required.
        /// </summary>
        public bool IskVegNevBeker
        {
            get { return ((m_Record.isk_veg == 0) && (m_InEditMode)); }
        }
        /// <summary>
        /// Same code-to-name pattern as IskVegKod, but nullable; both null and 0 count as no
        /// choice.
        /// </summary>
        public int? IskVegKSHKod
        {
            get { return m_Record.isk_veg_KSH; }
            set
            {
                if (m_Record.isk_veg_KSH == value) return;
                m_Record.isk_veg_KSH = value;
                m_IskVegKSHNev = ((m_Record.isk_veg_KSH == null) || (m_Record.isk_veg_KSH == 0)) ? "" : dbclient.Iskveg_KSHNev(m_Record.isk_veg_KSH.Value);
                FirePropertyChanged("IskVegKSHKod");
                FirePropertyChanged("IskVegKSHNev");
                FirePropertyChanged("IskVegKSHNevBeker");
            }
        }
        /// <summary>
        /// A blank name keeps the previous KSH code; a nonblank one is resolved through
        /// Iskveg_KSHKod.
        /// </summary>
        public string IskVegKSHNev
        {
            get { return m_IskVegKSHNev; }
            set
            {
                if (m_IskVegKSHNev == value) return;
                m_IskVegKSHNev = value;
                if (!string.IsNullOrWhiteSpace(m_IskVegKSHNev)) m_Record.isk_veg_KSH = dbclient.Iskveg_KSHKod(m_IskVegKSHNev);
                FirePropertyChanged("IskVegKSHKod");
                FirePropertyChanged("IskVegKSHNev");
            }
        }
        public bool IskVegKSHNevBeker
        {
            get { return ((m_Record.isk_veg_KSH == 0) || (m_Record.isk_veg_KSH == null)) && (m_InEditMode); }
        }
        /// <summary>
        /// Exposes the level as Int16, and the comparison is made on that short value. IskVeg2 and
        /// SzakkSzintNev are announced as well because both are derived from the level.
        /// </summary>
        public Int16 SzakkSzint
        {
            get { return (short)m_Record.szakk_szint; }
            set
            {
                if ((short)m_Record.szakk_szint == value) return;
                m_Record.szakk_szint = value;
                FirePropertyChanged("SzakkSzint");
                FirePropertyChanged("IskVeg2");
                FirePropertyChanged("SzakkSzintNev");
            }
        }
        /// <summary>
        /// Linear search taking the first entry whose code matches; if none matches, the result is
        /// an empty string.
        /// </summary>
        public string SzakkSzintNev
        {
            get
            {
                string result = "";
                foreach (KodTablaClass kt in prgvar.SzakkepesitesSzintje)
                {
                    if (kt.Kod == m_Record.szakk_szint)
                    {
                        result = kt.Nev;
                        break;
                    }
                }
                return result;
            }
        }
        public string IskVeg2
        {
            // Joins the two codes as text with no separator, so education code 12 and level 3 give
            // "123".
            get { return m_Record.isk_veg.ToString().AllTrim() + m_Record.szakk_szint.ToString().AllTrim(); }
        }
        public string Megjegyzes
        {
            get { return m_Record.megj; }
            set
            {
                if (m_Record.megj == value) return;
                m_Record.megj = value;
                FirePropertyChanged("Megjegyzes");
            }
        }
        /// <summary>
        /// Begin to edit
        /// </summary>
        public override void BeginEdit()
        {
            // Snapshot of every persisted field, so that CancelEdit can copy it back.
            this.m_Cache = new DolgIskVeg()
            {
                dolg_kod = this.m_Record.dolg_kod,
                megj = this.m_Record.megj,
                erv_kezd = this.m_Record.erv_kezd,
                isk_veg = this.m_Record.isk_veg,
                szakk_szint = this.m_Record.szakk_szint,
                isk_veg_KSH = this.m_Record.isk_veg_KSH
            };
        }
        /// <summary>
        /// Cancel editing
        /// </summary>
        public override void CancelEdit()
        {
            // The record is reset field by field, so anyone holding the Record reference sees
            // the restored values. BeginEdit must have run first.
            this.m_Record.dolg_kod = this.m_Cache.dolg_kod;
            this.m_Record.megj = this.m_Cache.megj;
            this.m_Record.erv_kezd = this.m_Cache.erv_kezd;
            this.m_Record.isk_veg = this.m_Cache.isk_veg;
            this.m_Record.szakk_szint = this.m_Cache.szakk_szint;
            this.m_Record.isk_veg_KSH = this.m_Cache.isk_veg_KSH;
            // Dropping the snapshot means each cancel needs a fresh BeginEdit before it.
            this.m_Cache = null;
            // Only the record was restored, so the cached names must be looked up again or they
            // would still show the edited values.
            m_IskVegNev = m_Record.isk_veg == 0 ? "" : dbclient.IskvegNev(m_Record.isk_veg);
            m_IskVegKSHNev = (m_Record.isk_veg_KSH == 0) || (m_Record.isk_veg_KSH == null) ? "" : dbclient.Iskveg_KSHNev(m_Record.isk_veg_KSH.Value);
            // Every bound property is announced, because the record's values were restored
            // underneath them.
            this.FirePropertyChanged("ErvKezd");
            this.FirePropertyChanged("IskVegKod");
            this.FirePropertyChanged("IskVegNev");
            this.FirePropertyChanged("IskVegNevBeker");
            this.FirePropertyChanged("SzakkSzint");
            this.FirePropertyChanged("SzakkSzintNev");
            this.FirePropertyChanged("Megjegyzes");
            this.FirePropertyChanged("IskVeg2");
            this.FirePropertyChanged("IskVegKSHKod");
            this.FirePropertyChanged("IskVegKSHNev");
            this.FirePropertyChanged("IskVegKSHNevBeker");
        }
        /// <summary>
        /// End edit
        /// </summary>
        public override void EndEdit()
        {
            // Keeps every change already written into the record and only discards the snapshot;
            // nothing is saved to the database here.
            this.m_Cache = null;
        }
        /// <summary>
        /// IDataErrorInfo entry point used by the binding; null means no error for that property.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return this.IsValid(propertyName);
            }
        }
        /// <summary>
        /// Only the date and the two codes are checked, not the two names. Because of the
        /// &amp;&amp; chain, the checks after the first failure, and their database calls, are
        /// skipped. Outside edit mode every check is null, so the result is true.
        /// </summary>
        public bool IsValid()
        {
            bool result = string.IsNullOrEmpty(this.IsValid("ErvKezd")) &&
                          string.IsNullOrEmpty(this.IsValid("IskVegKod")) &&
                          string.IsNullOrEmpty(this.IsValid("IskVegKSHKod"));
            // Re-announcing the properties makes bound controls query the indexer again and show
            // their error state.
            if (!result)
            {
                this.FirePropertyChanged("ErvKezd");
                this.FirePropertyChanged("IskVegKod");
                this.FirePropertyChanged("IskVegNev");
                this.FirePropertyChanged("IskVegNevBeker");
                this.FirePropertyChanged("IskVegKSHKod");
                this.FirePropertyChanged("IskVegKSHNev");
                this.FirePropertyChanged("IskVegKSHNevBeker");
            }
            return result;
        }
        /// <summary>
        /// Five property names produce messages; any other name, or any name outside edit mode,
        /// yields null.
        /// </summary>
        private string IsValid(string propertyName)
        {
            string result = null;
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "ErvKezd":
                        // The existing-date lookup is run only for new records; when an existing
                        // record is edited, the date is not checked.
                        if (UjIskVeg)
                        {
                            if (dbclient.DolgIskVegExists(m_Record.dolg_kod, this.ErvKezd))
                            {
                                result = "Ilyen dátummal már adott meg legmagasabb iskolai végzettséget!";
                            }
                        }
                        break;
                    case "IskVegNev":
                        if (string.IsNullOrWhiteSpace(IskVegNev))
                        {
                            result = "A legmagasabb iskolai végzettség megadása kötelező!";
                        }
                        break;
                    case "IskVegKod":
                        if (!dbclient.IskvegExists(IskVegKod))
                        {
                            result = "Nem létező iskolai végzettség";
                        }
                        break;

                    case "IskVegKSHNev":
                        if (string.IsNullOrWhiteSpace(IskVegKSHNev))
                        {
                            result = "A KSH szerinti legmagasabb iskolai végzettség megadása kötelező!";
                        }
                        break;

                    case "IskVegKSHKod":
                        // A missing KSH code is itself an error, and HasValue is tested first so
                        // .Value is read only when a value exists.
                        if (!IskVegKSHKod.HasValue || !dbclient.Iskveg_KSHExists(IskVegKSHKod.Value))
                        {
                            result = "Nem létező KSH szerinti iskolai végzettség  ";
                        }
                        break;
                }
            }
            return result;
        }
        /// <summary>
        /// No object-level error is reported; all messages come through the per-property indexer.
        /// </summary>
        public string Error
        {
            get { return null; }
        }
    }
}
