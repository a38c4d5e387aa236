/*
 * Holds one EvdeVioParam row together with a BerTamogatasParameter object parsed from the row's
 * parameter field. Each formula string on that object is exposed as a property that raises change
 * notifications for data binding. An edit session calls BeginEdit, which copies the row and every
 * formula into snapshot fields, and then either CancelEdit, which restores them and re-announces
 * each formula, or EndEdit, which drops the snapshots and keeps the edits. While in edit mode, the
 * IDataErrorInfo indexer passes the named formula to a shared KifejezesKiertekelo instance for a
 * syntax check. The formula setters change only the parsed object and never write back into the
 * row's parameter field.
 */
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Windows;
using System.Xml.Serialization;
using System.ComponentModel;


namespace berdotnet
{
    #region Editable object to handle edit of this records
    /// <summary>
    /// Editable wrapper around one EvdeVioParam row and the BerTamogatasParameter formulas read
    /// from its parameter field. Each formula is exposed as a bindable string property.
    /// IEditableObject keeps a snapshot so edits can be rolled back, and IDataErrorInfo reports
    /// formula syntax errors to the UI.
    /// </summary>
    public class EditableBerTamogatasParameterRecord : ModelBase, IEditableObject, IDataErrorInfo
    {

        /// <summary>
        /// The row being edited. The default constructor creates it, and the second constructor
        /// takes it from the caller. CancelEdit restores its ev, tipus and parameter from m_Cache.
        /// </summary>
        private EvdeVioParam m_Record;
        /// <summary>
        /// Snapshot of m_Record's ev, tipus and parameter taken by BeginEdit. It is null outside an
        /// edit session, and CancelEdit does nothing while it is null.
        /// </summary>
        private EvdeVioParam m_Cache;

        /// <summary>
        /// The parsed formulas that every *_Keplet property reads and writes. CancelEdit replaces
        /// this reference with m_BertamParCache instead of copying values into it.
        /// </summary>
        private BerTamogatasParameter m_BertamPar;
        /// <summary>
        /// Field-by-field copy of m_BertamPar made by BeginEdit. It becomes the live object on
        /// CancelEdit and is discarded on EndEdit.
        /// </summary>
        private BerTamogatasParameter m_BertamParCache;

        /// <summary>
        /// Used only by the second constructor to parse the row's parameter field. It is kept
        /// afterwards but not read again here.
        /// </summary>
        private berdataprovider dbclient = null;
        /// <summary>
        /// Gates validation: IsValid(string) returns null for every property while this is false.
        /// BeginEdit, CancelEdit and EndEdit assign the field directly, so only the InEditMode
        /// property setter raises a change notification for it.
        /// </summary>
        private bool m_InEditMode = false;

        /// <summary>
        /// Expression checker supplied by the caller and shared by all validations. Each check
        /// overwrites its Kifejezes, so the checker holds whichever formula was validated last.
        /// </summary>
        KifejezesKiertekeloLib.KifejezesKiertekelo m_KifKiert = null;

        /// <summary>
        /// Builds a new, empty record. The row gets prgvar.Aktidoszak_id as ev and 3 as tipus, and
        /// a fresh BerTamogatasParameter supplies the formulas. The parameter field is left unset,
        /// and DBClient is stored without being used here.
        /// </summary>
        public EditableBerTamogatasParameterRecord(berdataprovider DBClient,KifejezesKiertekeloLib.KifejezesKiertekelo kifkiert)
        {
            dbclient = DBClient;
            m_Record = new EvdeVioParam();
            m_Record.ev = prgvar.Aktidoszak_id;
            m_Record.tipus = 3;
            m_BertamPar = new BerTamogatasParameter();
            m_KifKiert = kifkiert;
        }

        /// <summary>
        /// Static pass-through to prgvar.MteremtTipusok, so a binding can reach that shared
        /// collection through an instance of this class. Nothing in this class reads it.
        /// </summary>
        public static ObservableCollection<KodTablaClass> MteremtTipusok
        {
            get { return prgvar.MteremtTipusok; }
        }

        /// <summary>
        /// Wraps an existing row. Its ev and tipus are kept as given, and the formulas are obtained
        /// by handing the row's parameter field to dbclient.BertamParamXmlbol. DBClient must
        /// therefore be non-null here, unlike in the other constructor, which never dereferences
        /// it.
        /// </summary>
        public EditableBerTamogatasParameterRecord(berdataprovider DBClient,EvdeVioParam adatszpar,KifejezesKiertekeloLib.KifejezesKiertekelo kifiert)
        {
            dbclient = DBClient;
            m_Record = adatszpar;
            m_BertamPar = dbclient.BertamParamXmlbol(m_Record.parameter);
            m_KifKiert = kifiert;
        }

        /// <summary>
        /// Edit-mode flag exposed for binding. Setting it from outside also switches validation on
        /// or off without taking the snapshots that BeginEdit takes.
        /// </summary>
        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                // The value is stored and notified even when it equals the current one, unlike the
                // formula setters, which return early on equal values.
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }

        }

        /// <summary>
        /// Exposes the wrapped row itself, so a caller can read or change ev, tipus and parameter
        /// directly, outside the edit snapshot logic.
        /// </summary>
        public EvdeVioParam Record { get { return m_Record; } }

        /// <summary>
        /// Returns the current formula object. After CancelEdit this is a different instance, so
        /// callers should read it again instead of holding an earlier reference.
        /// </summary>
        public BerTamogatasParameter BertamPar { get { return m_BertamPar; } }

        /// <summary>
        /// Every *_Keplet property below follows the same pattern: the getter reads the matching
        /// member of m_BertamPar, and the setter writes it and raises a notification under the
        /// property's own name. A binding's error check through the indexer uses that same name.
        /// </summary>
        public string LedolgNap_Keplet
        {
            get { return m_BertamPar.LedolgNap_Keplet; }
            set
            {
                // The early return skips assignment and notification when the text is unchanged;
                // string equality is ordinal and treats two nulls as equal. For example, typing
                // "a+b" over an existing "a+b" raises nothing.
                if (m_BertamPar.LedolgNap_Keplet == value) return;
                m_BertamPar.LedolgNap_Keplet = value;
                FirePropertyChanged("LedolgNap_Keplet");
            }
        }

        /// <summary>
        /// Same read/write pattern as LedolgNap_Keplet. A change here is held only in m_BertamPar
        /// until the caller persists it.
        /// </summary>
        public string Brutto_Keplet
        {
            get { return m_BertamPar.Brutto_Keplet; }
            set
            {
                if (m_BertamPar.Brutto_Keplet == value) return;
                m_BertamPar.Brutto_Keplet = value;
                FirePropertyChanged("Brutto_Keplet");
            }
        }

        public string Szocho_Keplet
        {
            get { return m_BertamPar.Szocho_Keplet; }
            set
            {
                if (m_BertamPar.Szocho_Keplet == value) return;
                m_BertamPar.Szocho_Keplet = value;
                FirePropertyChanged("Szocho_Keplet");
            }
        }

        public string Tamogatas_Keplet
        {
            get { return m_BertamPar.Tamogatas_Keplet; }
            set
            {
                if (m_BertamPar.Tamogatas_Keplet == value) return;
                m_BertamPar.Tamogatas_Keplet = value;
                FirePropertyChanged("Tamogatas_Keplet");
            }
        }

        public string Tamogatas50_Keplet
        {
            get { return m_BertamPar.Tamogatas50_Keplet; }
            set
            {
                if (m_BertamPar.Tamogatas50_Keplet == value) return;
                m_BertamPar.Tamogatas50_Keplet = value;
                FirePropertyChanged("Tamogatas50_Keplet");
            }
        }

        public string Tamogatas31_Keplet
        {
            get { return m_BertamPar.Tamogatas31_Keplet; }
            set
            {
                if (m_BertamPar.Tamogatas31_Keplet == value) return;
                m_BertamPar.Tamogatas31_Keplet = value;
                FirePropertyChanged("Tamogatas31_Keplet");
            }
        }

        public string Tamogatas84_Keplet
        {
            get { return m_BertamPar.Tamogatas84_Keplet; }
            set
            {
                if (m_BertamPar.Tamogatas84_Keplet == value) return;
                m_BertamPar.Tamogatas84_Keplet = value;
                FirePropertyChanged("Tamogatas84_Keplet");
            }
        }

        public string Tamogatas33_Keplet
        {
            get { return m_BertamPar.Tamogatas33_Keplet; }
            set
            {
                if (m_BertamPar.Tamogatas33_Keplet == value) return;
                m_BertamPar.Tamogatas33_Keplet = value;
                FirePropertyChanged("Tamogatas33_Keplet");
            }
        }

        public string DiakMunka_Keplet
        {
            get { return m_BertamPar.DiakMunka_Keplet; }
            set
            {
                if (m_BertamPar.DiakMunka_Keplet == value) return;
                m_BertamPar.DiakMunka_Keplet = value;
                FirePropertyChanged("DiakMunka_Keplet");
            }
        }

        public string Tamogatas_6havi50_Keplet
        {
            get { return m_BertamPar.Tamogatas_6havi50_Keplet; }
            set
            {
                if (m_BertamPar.Tamogatas_6havi50_Keplet == value) return;
                m_BertamPar.Tamogatas_6havi50_Keplet = value;
                FirePropertyChanged("Tamogatas_6havi50_Keplet");
            }
        }

        public string Tamogatas_Ifjusagi_Keplet
        {
            get { return m_BertamPar.Tamogatas_Ifjusagi_Keplet; }
            set
            {
                if (m_BertamPar.Tamogatas_Ifjusagi_Keplet == value) return;
                m_BertamPar.Tamogatas_Ifjusagi_Keplet = value;
                FirePropertyChanged("Tamogatas_Ifjusagi_Keplet");
            }
        }

        public string UtAMunkaeropiacra_Keplet
        {
            get { return m_BertamPar.UtAMunkaeropiacra_Keplet; }
            set
            {
                if (m_BertamPar.UtAMunkaeropiacra_Keplet == value) return;
                m_BertamPar.UtAMunkaeropiacra_Keplet = value;
                FirePropertyChanged("UtAMunkaeropiacra_Keplet");
            }
        }

        public string UtAMunkaeropiacra75_Keplet
        {
            get { return m_BertamPar.UtAMunkaeropiacra75_Keplet; }
            set
            {
                if (m_BertamPar.UtAMunkaeropiacra75_Keplet == value) return;
                m_BertamPar.UtAMunkaeropiacra75_Keplet = value;
                FirePropertyChanged("UtAMunkaeropiacra75_Keplet");
            }
        }

        public string Tamogatas_Hatranyos_Keplet
        {
            get { return m_BertamPar.Tamogatas_Hatranyos_Keplet; }
            set
            {
                if (m_BertamPar.Tamogatas_Hatranyos_Keplet == value) return;
                m_BertamPar.Tamogatas_Hatranyos_Keplet = value;
                FirePropertyChanged("Tamogatas_Hatranyos_Keplet");
            }
        }

        public string Tamogatas_Minimis6havi50_Keplet
        {
            get { return m_BertamPar.Tamogatas_Minimis6havi50_Keplet; }
            set
            {
                if (m_BertamPar.Tamogatas_Minimis6havi50_Keplet == value) return;
                m_BertamPar.Tamogatas_Minimis6havi50_Keplet = value;
                FirePropertyChanged("Tamogatas_Minimis6havi50_Keplet");
            }
        }

        public string Tamogatas_Fix60HaviCsoportmentesseg_Keplet
        {
            get { return m_BertamPar.Tamogatas_Fix60HaviCsoportmentesseg_Keplet; }
            set
            {
                if (m_BertamPar.Tamogatas_Fix60HaviCsoportmentesseg_Keplet == value) return;
                m_BertamPar.Tamogatas_Fix60HaviCsoportmentesseg_Keplet = value;
                FirePropertyChanged("Tamogatas_Fix60HaviCsoportmentesseg_Keplet");
            }
        }

        public string IfiPlusBertam_Keplet
        {
            get { return m_BertamPar.IfiPlusBertam_Keplet; }
            set
            {
                if (m_BertamPar.IfiPlusBertam_Keplet == value) return;
                m_BertamPar.IfiPlusBertam_Keplet = value;
                FirePropertyChanged("IfiPlusBertam_Keplet");
            }
        }

        public string IfiPlusLakhatas_Keplet
        {
            get { return m_BertamPar.IfiPlusLakhatas_Keplet; }
            set
            {
                if (m_BertamPar.IfiPlusLakhatas_Keplet == value) return;
                m_BertamPar.IfiPlusLakhatas_Keplet = value;
                FirePropertyChanged("IfiPlusLakhatas_Keplet");
            }
        }

        public string IfiPlusUtazas_Keplet
        {
            get { return m_BertamPar.IfiPlusUtazas_Keplet; }
            set
            {
                if (m_BertamPar.IfiPlusUtazas_Keplet == value) return;
                m_BertamPar.IfiPlusUtazas_Keplet = value;
                FirePropertyChanged("IfiPlusUtazas_Keplet");
            }
        }

        public string IfiPlusKepzes_Keplet
        {
            get { return m_BertamPar.IfiPlusKepzes_Keplet; }
            set
            {
                if (m_BertamPar.IfiPlusKepzes_Keplet == value) return;
                m_BertamPar.IfiPlusKepzes_Keplet = value;
                FirePropertyChanged("IfiPlusKepzes_Keplet");
            }
        }

        /// <summary>
        /// Begins an edit session by taking snapshots. Calling it twice without EndEdit or
        /// CancelEdit replaces the snapshot with the already edited values. For example, if A is
        /// changed to B and BeginEdit runs again, a later CancelEdit restores B, not A.
        /// </summary>
        public override void BeginEdit()
        {

            // Turns validation on; until now the indexer has returned null for every formula.
            m_InEditMode = true;
            // Only ev, tipus and parameter are copied, so CancelEdit can restore only those three
            // members of the row.
            m_Cache = new EvdeVioParam
            {
                ev = m_Record.ev, tipus = m_Record.tipus, parameter = m_Record.parameter
            };


            // Each formula is copied into a new object. If a formula member is added to
            // BerTamogatasParameter and bound here, it must also be added to this list, to
            // CancelEdit's notifications and to both validation methods, or it will not be
            // restored or checked.
            m_BertamParCache = new BerTamogatasParameter
            {
                LedolgNap_Keplet            = m_BertamPar.LedolgNap_Keplet,
                Brutto_Keplet               = m_BertamPar.Brutto_Keplet,                
                Szocho_Keplet               = m_BertamPar.Szocho_Keplet,
                Tamogatas_Keplet            = m_BertamPar.Tamogatas_Keplet,
                Tamogatas50_Keplet          = m_BertamPar.Tamogatas50_Keplet,
                Tamogatas31_Keplet          = m_BertamPar.Tamogatas31_Keplet,
                Tamogatas84_Keplet          = m_BertamPar.Tamogatas84_Keplet,
                Tamogatas33_Keplet          = m_BertamPar.Tamogatas33_Keplet,              
                DiakMunka_Keplet            = m_BertamPar.DiakMunka_Keplet,
                Tamogatas_6havi50_Keplet    = m_BertamPar.Tamogatas_6havi50_Keplet,
                Tamogatas_Ifjusagi_Keplet   = m_BertamPar.Tamogatas_Ifjusagi_Keplet,
                UtAMunkaeropiacra_Keplet    = m_BertamPar.UtAMunkaeropiacra_Keplet,
                Tamogatas_Hatranyos_Keplet  = m_BertamPar.Tamogatas_Hatranyos_Keplet,
                UtAMunkaeropiacra75_Keplet  = m_BertamPar.UtAMunkaeropiacra75_Keplet,
                Tamogatas_Minimis6havi50_Keplet = m_BertamPar.Tamogatas_Minimis6havi50_Keplet,
                Tamogatas_Fix60HaviCsoportmentesseg_Keplet = m_BertamPar.Tamogatas_Fix60HaviCsoportmentesseg_Keplet,
                IfiPlusBertam_Keplet        = m_BertamPar.IfiPlusBertam_Keplet,
                IfiPlusLakhatas_Keplet      = m_BertamPar.IfiPlusLakhatas_Keplet,
                IfiPlusUtazas_Keplet        = m_BertamPar.IfiPlusUtazas_Keplet,
                IfiPlusKepzes_Keplet        = m_BertamPar.IfiPlusKepzes_Keplet                
            };

        }
        /// <summary>
        /// Rolls back to the state captured by BeginEdit. Each formula property is re-announced so
        /// bound controls show the restored text.
        /// </summary>
        public override void CancelEdit()
        {
            // Copies the row's snapshot values back into Record, but swaps in the formula snapshot
            // object. Any reference taken earlier from BertamPar still points to the edited object,
            // not the restored one.
            if (m_Cache == null || m_BertamParCache == null) return;
            // Restores the three row members field by field, so the same row object stays in
            // place.
            m_Record.ev = m_Cache.ev;
            m_Record.tipus = m_Cache.tipus;
            m_Record.parameter = m_Cache.parameter;
            // From here on, every formula getter reads the snapshot object.
            m_BertamPar = m_BertamParCache;

            // Clearing both snapshots makes a second CancelEdit return at the guard and change
            // nothing.
            m_BertamParCache = null;
            m_Cache = null;

            // These notifications must come after the swap on the line above, otherwise bindings
            // would re-read the edited values.
            FirePropertyChanged("LedolgNap_Keplet");
            FirePropertyChanged("Brutto_Keplet");
            FirePropertyChanged("Szocho_Keplet");
            FirePropertyChanged("Tamogatas_Keplet");
            FirePropertyChanged("Tamogatas50_Keplet");
            FirePropertyChanged("Tamogatas31_Keplet");
            FirePropertyChanged("Tamogatas84_Keplet");
            FirePropertyChanged("Tamogatas33_Keplet");
            FirePropertyChanged("DiakMunka_Keplet");
            FirePropertyChanged("Tamogatas_6havi50_Keplet");
            FirePropertyChanged("Tamogatas_Ifjusagi_Keplet");
            FirePropertyChanged("UtAMunkaeropiacra_Keplet");
            FirePropertyChanged("Tamogatas_Hatranyos_Keplet");
            FirePropertyChanged("UtAMunkaeropiacra75_Keplet");
            FirePropertyChanged("Tamogatas_Minimis6havi50_Keplet");
            FirePropertyChanged("Tamogatas_Fix60HaviCsoportmentesseg_Keplet");
            FirePropertyChanged("IfiPlusBertam_Keplet");
            FirePropertyChanged("IfiPlusLakhatas_Keplet");
            FirePropertyChanged("IfiPlusUtazas_Keplet");
            FirePropertyChanged("IfiPlusKepzes_Keplet");
            // Validation is switched off only after the notifications above. Bindings that
            // re-query errors while those notifications are raised still run the syntax check on
            // the restored formulas.
            m_InEditMode = false;
        }
        /// <summary>
        /// Accepts the edits by discarding the snapshots; the current m_BertamPar stays in use. The
        /// row's parameter field is not updated here, so any persisting of the formulas happens
        /// outside this method.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
            m_BertamParCache = null;
            m_InEditMode = false;
        }


        #region IDataErrorInfo


        /// <summary>
        /// IDataErrorInfo indexer that a binding calls with a property name. It returns a message
        /// for a formula that fails the syntax check and null otherwise, including for names the
        /// switch does not list.
        /// </summary>
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        /// <summary>
        /// True when none of the twenty formulas reports an error. Outside edit mode every check
        /// returns null, so this returns true without looking at any formula.
        /// </summary>
        public bool IsValid()
        {

            // The && chain stops at the first failing formula, so the shared checker is left
            // holding that formula rather than the last one in the list.
            return
                    string.IsNullOrEmpty(IsValid("LedolgNap_Keplet")) &&
                    string.IsNullOrEmpty(IsValid("Brutto_Keplet")) &&
                    string.IsNullOrEmpty(IsValid("Szocho_Keplet")) &&
                    string.IsNullOrEmpty(IsValid("Tamogatas_Keplet")) &&
                    string.IsNullOrEmpty(IsValid("Tamogatas50_Keplet")) &&
                    string.IsNullOrEmpty(IsValid("Tamogatas31_Keplet")) &&
                    string.IsNullOrEmpty(IsValid("Tamogatas84_Keplet")) &&
                    string.IsNullOrEmpty(IsValid("Tamogatas33_Keplet")) &&
                    string.IsNullOrEmpty(IsValid("DiakMunka_Keplet")) &&
                    string.IsNullOrEmpty(IsValid("Tamogatas_6havi50_Keplet")) &&
                    string.IsNullOrEmpty(IsValid("Tamogatas_Ifjusagi_Keplet")) &&
                    string.IsNullOrEmpty(IsValid("UtAMunkaeropiacra_Keplet")) &&
                    string.IsNullOrEmpty(IsValid("Tamogatas_Hatranyos_Keplet")) &&
                    string.IsNullOrEmpty(IsValid("UtAMunkaeropiacra75_Keplet")) &&
                    string.IsNullOrEmpty(IsValid("Tamogatas_Minimis6havi50_Keplet")) &&
                    string.IsNullOrEmpty(IsValid("IfiPlusBertam_Keplet")) &&
                    string.IsNullOrEmpty(IsValid("IfiPlusLakhatas_Keplet")) &&
                    string.IsNullOrEmpty(IsValid("IfiPlusUtazas_Keplet")) &&
                    string.IsNullOrEmpty(IsValid("IfiPlusKepzes_Keplet")) &&
                    string.IsNullOrEmpty(IsValid("Tamogatas_Fix60HaviCsoportmentesseg_Keplet"));

        }
        /// <summary>
        /// Checks one formula by name and returns "Hibás képlet:" followed by the checker's
        /// message, or null when there is nothing to report.
        /// </summary>
        private string IsValid(string propertyName)
        {

            // Null stays the result when edit mode is off, when the name matches no case, or when
            // the formula is blank or passes the check.
            string errorMessage = null;

            if (m_InEditMode)
            {

                // Each case has the same shape: skip blank text, load the formula into the
                // checker, run SzintaktikaEllenorzes, and read Hibauzenet only when it returns
                // false.
                switch (propertyName)
                {
                    case "LedolgNap_Keplet":
                        // Null, empty and whitespace-only formulas are accepted without a check.
                        // For example, "   " yields null, while "a+" goes to the checker.
                        if (!string.IsNullOrWhiteSpace(LedolgNap_Keplet))
                        {
                            // The expression must be assigned before SzintaktikaEllenorzes runs,
                            // because the check reads it from the checker and not from an
                            // argument.
                            m_KifKiert.Kifejezes = LedolgNap_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                // Hibauzenet is read right after the failed check, before any
                                // other validation can reuse the shared checker and replace the
                                // message.
                                errorMessage = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "Brutto_Keplet":
                        if (!string.IsNullOrWhiteSpace(Brutto_Keplet))
                        {
                            m_KifKiert.Kifejezes = Brutto_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                errorMessage = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "Szocho_Keplet":
                        if (!string.IsNullOrWhiteSpace(Szocho_Keplet))
                        {
                            m_KifKiert.Kifejezes = Szocho_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                errorMessage = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "Tamogatas_Keplet":
                        if (!string.IsNullOrWhiteSpace(Tamogatas_Keplet))
                        {
                            m_KifKiert.Kifejezes = Tamogatas_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                errorMessage = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "Tamogatas50_Keplet":
                        if (!string.IsNullOrWhiteSpace(Tamogatas50_Keplet))
                        {
                            m_KifKiert.Kifejezes = Tamogatas50_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                errorMessage = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "Tamogatas31_Keplet":
                        if (!string.IsNullOrWhiteSpace(Tamogatas31_Keplet))
                        {
                            m_KifKiert.Kifejezes = Tamogatas31_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                errorMessage = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "Tamogatas84_Keplet":
                        if (!string.IsNullOrWhiteSpace(Tamogatas84_Keplet))
                        {
                            m_KifKiert.Kifejezes = Tamogatas84_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                errorMessage = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "Tamogatas33_Keplet":
                        if (!string.IsNullOrWhiteSpace(Tamogatas33_Keplet))
                        {
                            m_KifKiert.Kifejezes = Tamogatas33_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                errorMessage = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "DiakMunka_Keplet":
                        if (!string.IsNullOrWhiteSpace(DiakMunka_Keplet))
                        {
                            m_KifKiert.Kifejezes = DiakMunka_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                errorMessage = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "Tamogatas_6havi50_Keplet":
                        if (!string.IsNullOrWhiteSpace(Tamogatas_6havi50_Keplet))
                        {
                            m_KifKiert.Kifejezes = Tamogatas_6havi50_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                errorMessage = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "Tamogatas_Ifjusagi_Keplet":
                        if (!string.IsNullOrWhiteSpace(Tamogatas_Ifjusagi_Keplet))
                        {
                            m_KifKiert.Kifejezes = Tamogatas_Ifjusagi_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                errorMessage = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "UtAMunkaeropiacra_Keplet":
                        if (!string.IsNullOrWhiteSpace(UtAMunkaeropiacra_Keplet))
                        {
                            m_KifKiert.Kifejezes = UtAMunkaeropiacra_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                errorMessage = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "UtAMunkaeropiacra75_Keplet":
                        if (!string.IsNullOrWhiteSpace(UtAMunkaeropiacra75_Keplet))
                        {
                            m_KifKiert.Kifejezes = UtAMunkaeropiacra75_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                errorMessage = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "Tamogatas_Hatranyos_Keplet":
                        if (!string.IsNullOrWhiteSpace(Tamogatas_Hatranyos_Keplet))
                        {
                            m_KifKiert.Kifejezes = Tamogatas_Hatranyos_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                errorMessage = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "Tamogatas_Minimis6havi50_Keplet":
                        if (!string.IsNullOrWhiteSpace(Tamogatas_Minimis6havi50_Keplet))
                        {
                            m_KifKiert.Kifejezes = Tamogatas_Minimis6havi50_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                errorMessage = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "Tamogatas_Fix60HaviCsoportmentesseg_Keplet":
                        if (!string.IsNullOrWhiteSpace(Tamogatas_Fix60HaviCsoportmentesseg_Keplet))
                        {
                            m_KifKiert.Kifejezes = Tamogatas_Fix60HaviCsoportmentesseg_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                errorMessage = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "IfiPlusBertam_Keplet":
                        if (!string.IsNullOrWhiteSpace(IfiPlusBertam_Keplet))
                        {
                            m_KifKiert.Kifejezes = IfiPlusBertam_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                errorMessage = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "IfiPlusLakhatas_Keplet":
                        if (!string.IsNullOrWhiteSpace(IfiPlusLakhatas_Keplet))
                        {
                            m_KifKiert.Kifejezes = IfiPlusLakhatas_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                errorMessage = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "IfiPlusUtazas_Keplet":
                        if (!string.IsNullOrWhiteSpace(IfiPlusUtazas_Keplet))
                        {
                            m_KifKiert.Kifejezes = IfiPlusUtazas_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                errorMessage = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "IfiPlusKepzes_Keplet":
                        // The last case, like every case, reads the formula through its public
                        // property, so it reflects whichever object m_BertamPar currently refers
                        // to.
                        if (!string.IsNullOrWhiteSpace(IfiPlusKepzes_Keplet))
                        {
                            m_KifKiert.Kifejezes = IfiPlusKepzes_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                errorMessage = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;

                }
            }
            // A single message is returned per property; the checker's message text is passed
            // through after the prefix without changes.
            return errorMessage;
        }

        /// <summary>
        /// No object-level error is reported: all errors come through the indexer, one formula
        /// property at a time.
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

    #endregion  Editable object to handle edit of this records


}
