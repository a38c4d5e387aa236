/*
 * Wraps an Alkmod record for WPF binding and editing. The properties read and write the record's
 * fields directly and raise change notifications. BeginEdit snapshots the editable fields,
 * CancelEdit writes them back, and EndEdit discards the snapshot. The IDataErrorInfo indexer sends
 * each property name to a per-field check. The AlkKar check runs only while UjAlkmod is true, and
 * then it asks the data provider whether the code already exists. A static year list is built by
 * the first constructor that finds it null, and every instance then shares it.
 */
using System;
using system = System;
using System.Collections.ObjectModel;
using icc = System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media.Animation;
namespace berdotnet

{
    public class EditableAlkmodRecord: ModelBase , icc.IEditableObject, icc.IDataErrorInfo
    {
        /// <summary>
        /// The live record. Every property reads and writes its fields directly, and the two record
        /// constructors adopt the caller's Alkmod instead of building a new one.
        /// </summary>
        private Alkmod m_Record;
        /// <summary>
        /// Snapshot taken by BeginEdit; CancelEdit copies it back into the live record, so it must
        /// hold every field that an edit can change.
        /// </summary>
        private Alkmod m_Cache;	// Used to support edit cancel
        private bool m_UjAlkmod;
        /// <summary>
        /// Static, so one list serves every instance. Whichever constructor first finds it null
        /// builds it, and later instances reuse it.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Idokorlatok;
        private bool m_AlkmodKijelolt;
        /// <summary>
        /// Used only by the AlkKar existence check, so it must be non-null before AlkKar is
        /// validated while UjAlkmod is set.
        /// </summary>
        berdataprovider dbclient = null;

        #region -------------------------------- Constructors
        public EditableAlkmodRecord(berdataprovider DBClient)
            : base()
        {
            dbclient = DBClient;
            // A new record starts with alk_nincshetiora at 0, which NincsHetiora reads as false.
            m_Record = new Alkmod();
            // Default Value
            m_Record.alk_nincshetiora = 0;

            if (m_Idokorlatok == null) IdokorlatTolt();
            m_AlkmodKijelolt = false;
        }

        public EditableAlkmodRecord(berdataprovider DBClient, Alkmod alkmod) : base()
        {
            dbclient = DBClient;
            m_Record = alkmod;
            if (m_Idokorlatok == null) IdokorlatTolt();
            m_AlkmodKijelolt = false;
        }

        public EditableAlkmodRecord(berdataprovider DBClient, Alkmod alkmod, bool kijelolt) : base()
        {
            dbclient = DBClient;
            m_Record = alkmod;
            if (m_Idokorlatok == null) IdokorlatTolt();
            m_AlkmodKijelolt = kijelolt;
        }

        /// <summary>
        /// Builds the shared list. It first adds an entry with a null Kod whose Nev is the text
        /// that KezdEvString and VegEvString show for an unset year. It then adds one entry for
        /// each year from 2000 to 2049, because the loop stops before 2050, with the year as both
        /// code and name. That gives 51 entries in all.
        /// </summary>
        private void IdokorlatTolt()
        {
            m_Idokorlatok = new ObservableCollection<KodTablaClass>();
            m_Idokorlatok.Add(new KodTablaClass() { Kod = null, Nev = "Nincs korlátozva" });
            for (short i = 2000; i < 2050; i++)
            {
                m_Idokorlatok.Add(new KodTablaClass { Kod = i, Nev = i.ToString() });
            }
        }
        #endregion

        #region -------------------------------- Public Properties
        /// <summary>
        /// Returns the wrapped record itself, so writes made through it raise none of the change
        /// notifications that the properties below raise.
        /// </summary>
        public Alkmod Record { get { return m_Record; } }

        public bool AlkmodKijelolt
        {
            set
            {
                if (m_AlkmodKijelolt == value) return;
                m_AlkmodKijelolt = value;
                base.FirePropertyChanged("AlkmodKijelolt");
            }
            get { return m_AlkmodKijelolt; }
        }

        public bool UjAlkmod
        {
            set
            {
                if (m_UjAlkmod == value) return;
                m_UjAlkmod = value;
                base.FirePropertyChanged("UjAlkmod");
            }
            get { return m_UjAlkmod; }
        }

        public string AlkKar
        {
            set
            {
                if (m_Record.alk_kar == value) return;
                m_Record.alk_kar = value;
                base.FirePropertyChanged("AlkKar");
            }
            get { return m_Record.alk_kar; }
        }

        /// <summary>
        /// Exposes the short flag as a bool. The getter is true only for exactly 1, so any other
        /// stored number reads as false.
        /// </summary>
        public bool NincsHetiora
        {
            set
            {
                // Returns early when the stored flag already matches the requested value. A stored
                // value other than 0 or 1 passes neither test, so it is rewritten to 0 or 1 and a
                // notification fires.
                if ((m_Record.alk_nincshetiora == 1) & (value)) return;
                if ((m_Record.alk_nincshetiora == 0) && (!value)) return;

                if (value)
                    m_Record.alk_nincshetiora = 1;
                else
                    m_Record.alk_nincshetiora = 0;
                base.FirePropertyChanged("NincsHetiora");
            }
            get { return m_Record.alk_nincshetiora == 1; }
        }

        public string AlkMegnev
        {
            set
            {
                if (m_Record.alk_megnev == value) return;
                m_Record.alk_megnev = value;
                base.FirePropertyChanged("AlkMegnev");
            }
            get { return m_Record.alk_megnev; }
        }

        public short? AlkHasznalt
        {
            set
            {
                if (m_Record.alk_haszn == value) return;
                m_Record.alk_haszn = value;
                base.FirePropertyChanged("AlkHasznalt");
            }
            get { return m_Record.alk_haszn; }
        }

        /// <summary>
        /// There is no equality check here, so each assignment notifies, even an unchanged one.
        /// AlkEvig is also notified because the two years are validated against each other, which
        /// lets a binding on either field show or clear the shared error. KezdEvString is notified
        /// because its text comes from this value.
        /// </summary>
        public short? AlkEvtol
        {
            set
            {
                m_Record.alk_evtol = value;
                base.FirePropertyChanged("AlkEvtol");
                base.FirePropertyChanged("AlkEvig");
                base.FirePropertyChanged("KezdEvString");
            }

            get { return m_Record.alk_evtol; }
        }

        public short? AlkEvig
        {
            set
            {
                m_Record.alk_evig = value;
                base.FirePropertyChanged("AlkEvig");
                base.FirePropertyChanged("AlkEvtol");
                base.FirePropertyChanged("VegEvString");
            }

            get { return m_Record.alk_evig; }
        }

        /// <summary>
        /// Display text for the start year. Null gives the same text as the null-coded Idokorlatok
        /// entry, and any other value gives its number, so 2010 gives "2010".
        /// </summary>
        public String KezdEvString {
            get
            {
                if (m_Record.alk_evtol == null) return "Nincs korlátozva";
                else return m_Record.alk_evtol.ToString();
            }
        }

        public String VegEvString
        {
            get
            {
                if (m_Record.alk_evig == null) return "Nincs korlátozva";
                else return m_Record.alk_evig.ToString();
            }
        }

        public static ObservableCollection<KodTablaClass> Idokorlatok
        {
            get { return m_Idokorlatok; }
        }

        #endregion

        #region -------------------------------- IEditableObject Implementation
        /// <summary>Begins editing</summary>
        public override void BeginEdit()
        {
            // Every field that an edit can change is copied, so CancelEdit restores the values
            // held before the edit.
            m_Cache = new Alkmod();	// Create new for cache

            // Copy all data to cache
            m_Cache.alk_kar =  m_Record.alk_kar;
            m_Cache.alk_megnev = m_Record.alk_megnev;
            m_Cache.alk_haszn = m_Record.alk_haszn;
            m_Cache.alk_evtol = m_Record.alk_evtol;
            m_Cache.alk_evig = m_Record.alk_evig;
            m_Cache.alk_nincshetiora = m_Record.alk_nincshetiora;
        }

        /// <summary>Cancels editing</summary>
        public override void CancelEdit()
        {
            // The snapshot values are copied back into the record object itself, so any outside
            // reference taken through Record sees the restored values.
            if (m_Cache.alk_kar != null) m_Record.alk_kar = m_Cache.alk_kar;
            // m_Cache is set only in BeginEdit, so CancelEdit needs a BeginEdit earlier in the
            // same edit. The alk_kar line above restores only a non-null snapshot value, but these
            // fields are copied back exactly as they were, nulls included.
            m_Record.alk_megnev = m_Cache.alk_megnev;
            m_Record.alk_haszn = m_Cache.alk_haszn;
            m_Record.alk_evtol = m_Cache.alk_evtol;
            m_Record.alk_evig = m_Cache.alk_evig;
            m_Record.alk_nincshetiora = m_Cache.alk_nincshetiora;
            m_Cache = null;
            base.FirePropertyChanged("AlkKar");
            base.FirePropertyChanged("AlkMegnev");
            base.FirePropertyChanged("AlkHasznalt");
            base.FirePropertyChanged("AlkEvtol");
            base.FirePropertyChanged("AlkEvig");
        }

        /// <summary>Ends editing</summary>
        public override void EndEdit()
        {
            // Keeps the edited values in the record and only drops the snapshot. Nothing is sent
            // to the data provider here.
            m_Cache = null;
        }

        #endregion

        #region -------------------------------- IDataErrorInfo Implementation
        /// <summary>
        /// Returns null when the named property passes or is not one of the four checked names;
        /// otherwise it returns the message of the failed check.
        /// </summary>
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        /// <summary>
        /// True only when all four field checks return null or empty. &amp;&amp; stops at the first
        /// failure, and AlkKar is checked first, so with UjAlkmod set and a non-blank AlkKar the
        /// provider lookup runs on every call.
        /// </summary>
        public bool IsValid()
        {
            //------------------------------------------------
            // Az egész obiektum szintű validáció
            //------------------------------------------------
            return  string.IsNullOrEmpty(this.IsValid("AlkKar")) &&
                    string.IsNullOrEmpty(this.IsValid("AlkMegnev")) &&
                    string.IsNullOrEmpty(this.IsValid("AlkEvtol")) &&
                    string.IsNullOrEmpty(this.IsValid("AlkEvig"));
        }

        private string IsValid(string propertyName)
        {
            string validationMessage = null;

            switch (propertyName)
            {
                // Matched by a string literal where the other cases use nameof, but both give the
                // same text. When UjAlkmod is false nothing is checked, so the AlkKar of an
                // existing record always passes.
                case "AlkKar":
                    // A karakter mező csak új alkalmazás módnál editálható
                    if (UjAlkmod)
                    {
                        //------------------------------------------------
                        // Karakter: nem lehet üres
                        //------------------------------------------------
                        if (string.IsNullOrWhiteSpace(AlkKar))
                        {
                            validationMessage = "Az alkalmazás mód karakter kitöltése kötelező!";
                        }
                        //------------------------------------------------
                        // Karakter: Nem létezik még
                        //------------------------------------------------
                        else if (dbclient.AlkmodExists(AlkKar))
                        {
                            // Reached only for non-blank text that dbclient.AlkmodExists reports
                            // as present, so each validation of AlkKar calls into the provider.
                            validationMessage = "Már létező alkalmazás mód karakter!";
                        }
                    }
                    break;
                case nameof(AlkMegnev):
                    //------------------------------------------------
                    // Név: nem lehet üres
                    //------------------------------------------------
                    if (string.IsNullOrWhiteSpace(AlkMegnev))
                    {
                        validationMessage = "A megnevezés kitöltése kötelező!";
                    }
                    
                    break;
                case nameof(AlkEvtol):
                    // Checked only when both years are set, so a null on either side passes. Equal
                    // years also pass, while a range from 2020 to 2019 fails, and AlkEvig repeats
                    // this test with the same message.
                    if ((AlkEvtol != null) && (AlkEvig != null))
                    {
                        if (AlkEvig < AlkEvtol)
                        {
                            validationMessage =  "Az érvényesség kezdete nem lehet későbbi, mint az érvényesség vége!";
                        }
                    }
                    break;
                case nameof(AlkEvig):
                    if ((AlkEvtol != null) && (AlkEvig != null))
                    {
                        if (AlkEvig < AlkEvtol)
                        {
                            validationMessage = "Az érvényesség kezdete nem lehet későbbi, mint az érvényesség vége!";
                        }
                    }

                    break;
            }
            return validationMessage;
        }
        /// <summary>
        /// Always null, so the result for the whole record comes from IsValid() instead.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        #endregion

    }

}
