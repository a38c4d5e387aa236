/*
 * Wraps a Utalando record for editing and exposes its columns through properties that raise change
 * notifications. Three further values, EsedekesUtalando, Utalando and Felad, are kept only on the
 * wrapper. The frequency code is shown as a name by searching the shared prgvar.UtalGyakok list.
 * BeginEdit snapshots the nine record fields, CancelEdit restores them and EndEdit drops the
 * snapshot, each also setting the edit-mode flag. Validation requires a name, an account number
 * that passes SzamellClass.GiroEll, and two formulas that the supplied KifejezesKiertekelo accepts
 * as syntactically correct.
 */
using berdotnet;
using System.Collections.ObjectModel;
using System.ComponentModel;
using KifejezesKiertekeloLib;

namespace berdotnet
{
    public class EditableUtalandoRecord : ModelBase, IEditableObject, IDataErrorInfo
    {

        /// <summary>
        /// The record being edited; property setters write straight into it, so changes show on
        /// this object before EndEdit is called.
        /// </summary>
        private Utalando m_Record = null;
        /// <summary>
        /// Snapshot taken by BeginEdit; null outside an edit.
        /// </summary>
        private Utalando m_Cache = null;
        private bool m_UjUtalando = false;
        private bool m_InEditMode = false;

        /// <summary>
        /// Evaluator supplied by the caller. Validation assigns its Kifejezes, so whatever
        /// expression it held before is replaced by the last formula checked.
        /// </summary>
        private KifejezesKiertekelo m_KifKiert = null;
        /// <summary>
        /// These three values are held only on this wrapper: they are not written to m_Record and
        /// are not part of the edit snapshot.
        /// </summary>
        private decimal m_EsedekesUtalando = 0;
        private decimal m_Utalando = 0;
        private bool m_Felad = false;
        private bool m_CsakMegnezheto = false;

        private berdataprovider dbclient = null;        


        /// <summary>
        /// Starts a blank record with frequency code 0 instead of null; UjUtalando and
        /// CsakMegnezheto stay false until the caller sets them.
        /// </summary>
        public EditableUtalandoRecord(berdataprovider DBClient,KifejezesKiertekelo kifkiert)
        {
            dbclient = DBClient;
            //create new record
            m_Record = new Utalando();
            m_Record.utalando_gyakor = 0;            
            m_KifKiert = kifkiert;
        }

        /// <summary>
        /// Wraps an existing record by reference, so edits change that same object.
        /// </summary>
        public EditableUtalandoRecord(berdataprovider DBClient,Utalando utalandopar,KifejezesKiertekelo kifiert)
        {
            dbclient = DBClient;
            m_Record = utalandopar;
            m_KifKiert = kifiert;                        
        }

        public Utalando Record
        {
            get { return m_Record; }
        }

        /// <summary>
        /// Unlike the guarded setters, this raises InEditMode on every assignment. BeginEdit,
        /// CancelEdit and EndEdit write the field directly and raise no event for it.
        /// </summary>
        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        /// <summary>
        /// Static pass-through to the shared prgvar.UtalGyakok collection; every instance returns
        /// the same list.
        /// </summary>
        public static ObservableCollection<KodTablaClass> UtalGyakok
        {
            get { return prgvar.UtalGyakok; }
        }

        public KifejezesKiertekelo KifKiert
        {
            get { return m_KifKiert; }
        }

        public bool UjUtalando
        {
            get { return m_UjUtalando; }
            set
            {
                if (m_UjUtalando == value) return;
                m_UjUtalando = value;
                FirePropertyChanged("UjUtalando");
            }
        }

        public bool CsakMegnezheto
        {
            get { return m_CsakMegnezheto; }
            set
            {
                if (m_CsakMegnezheto == value) return;
                m_CsakMegnezheto = value;
                FirePropertyChanged("CsakMegnezheto");
            }
        }


        public short Ev
        {
            get { return m_Record.ev; }
            set
            {
                if (m_Record.ev == value) return;
                m_Record.ev = value;
                FirePropertyChanged("Ev");
            }
        }

        public int UtalandoAzon
        {
            get { return m_Record.utalando_azon; }
            set
            {
                if (m_Record.utalando_azon == value) return;
                m_Record.utalando_azon = value;
                FirePropertyChanged("UtalandoAzon");
            }
        }

        public string UtalandoMegnev
        {
            get { return m_Record.utalando_megnev; }
            set
            {
                if (m_Record.utalando_megnev == value) return;
                m_Record.utalando_megnev = value;
                FirePropertyChanged("UtalandoMegnev");
            }
        }


        public short UtalandoGyak
        {
            // A null stored code reads as 0.
            get { return m_Record.utalando_gyakor??0; }
            set
            {
                // The nullable field is compared with the new value, so a null code set to 0 still
                // counts as a change: 0 is stored and both events fire. UtalandoGyakNev is raised
                // as well because it is derived from this code.
                if ( m_Record.utalando_gyakor == value) return;
                m_Record.utalando_gyakor = value;
                FirePropertyChanged("UtalandoGyak");
                FirePropertyChanged("UtalandoGyakNev");
            }
        }

        public string UtalandoGyakNev
        { 
            get
            {
                string rtns = string.Empty;
                // Linear scan that returns the Nev of the first entry whose Kod equals the stored
                // code, or the empty string when nothing matches. Example: with code 2 stored and
                // an entry whose Kod is 2, that entry's Nev is returned.
                foreach (var utg in prgvar.UtalGyakok)
                {                    
                    if (utg.Kod == m_Record.utalando_gyakor)
                    {                        
                        rtns = utg.Nev;
                        break;
                    }
                }
                return rtns;
            }        
        }

        public string UtalandoSzamla
        {
            get { return m_Record.utalando_szamla; }
            set
            {
                if (m_Record.utalando_szamla == value) return;
                m_Record.utalando_szamla = value;
                FirePropertyChanged("UtalandoSzamla");
            }
        }

        public string UtalandoKeplet
        {
            get { return m_Record.utalando_keplet; }
            set
            {
                if (m_Record.utalando_keplet == value) return;
                m_Record.utalando_keplet = value;
                FirePropertyChanged("UtalandoKeplet");
            }
        }

        public string UtalandoKerekKeplet
        {
            get { return m_Record.utalando_kerek; }
            set
            {
                if (m_Record.utalando_kerek == value) return;
                m_Record.utalando_kerek = value;
                FirePropertyChanged("UtalandoKerekKeplet");
            }
        }


        public string UtalandoKozlemeny
        {
            get { return m_Record.utalando_kozlemeny; }
            set
            {
                if (m_Record.utalando_kozlemeny == value) return;
                m_Record.utalando_kozlemeny = value;
                FirePropertyChanged("UtalandoKozlemeny");
            }
        }

        public string UtalandoKedvezmenyezett
        {
            get { return m_Record.utalando_kedvezmenyezett; }
            set
            {
                if (m_Record.utalando_kedvezmenyezett == value) return;
                m_Record.utalando_kedvezmenyezett = value;
                FirePropertyChanged("UtalandoKedvezmenyezett");
            }
        }


        /// <summary>
        /// EsedekesUtalando, Utalando and Felad follow the same guard-then-notify pattern, but
        /// their values live in fields of this wrapper.
        /// </summary>
        public decimal EsedekesUtalando
        { get { return m_EsedekesUtalando; }
          set
            {
                if ( m_EsedekesUtalando == value) return;
                m_EsedekesUtalando = value;
                FirePropertyChanged("EsedekesUtalando");
            }        
        }
        public decimal Utalando
        { get { return m_Utalando; }
            set
            {
                if (m_Utalando == value) return;
                m_Utalando = value;
                FirePropertyChanged("Utalando");
            }
        }

        public bool Felad
        { get { return m_Felad; }
            set
            {
                if ( m_Felad == value) return;
                m_Felad = value;
                FirePropertyChanged("Felad");
            }
        }

        public override void BeginEdit()
        {
            m_InEditMode = true;       
            // The snapshot copies all nine record columns into a detached Utalando so CancelEdit
            // can write them back.
            m_Cache = new Utalando()
            {ev=m_Record.ev,
                utalando_azon =m_Record.utalando_azon,
                utalando_megnev= m_Record.utalando_megnev,
                utalando_kerek = m_Record.utalando_kerek,
                utalando_keplet = m_Record.utalando_keplet,
                utalando_gyakor  = m_Record.utalando_gyakor,
                utalando_szamla = m_Record.utalando_szamla,
                utalando_kozlemeny = m_Record.utalando_kozlemeny,
                utalando_kedvezmenyezett = m_Record.utalando_kedvezmenyezett                
            };
        }

        public override void CancelEdit()
        {
            m_InEditMode = false;                    
            // Restores the snapshot and notifies every record-backed property, including the
            // derived UtalandoGyakNev. EsedekesUtalando, Utalando and Felad are not in the
            // snapshot and keep their values. BeginEdit must come first.
            m_Record.ev = m_Cache.ev;
            m_Record.utalando_azon = m_Cache.utalando_azon;
            m_Record.utalando_megnev = m_Cache.utalando_megnev;
            m_Record.utalando_kerek = m_Cache.utalando_kerek;
            m_Record.utalando_keplet = m_Cache.utalando_keplet;
            m_Record.utalando_gyakor = m_Cache.utalando_gyakor;
            m_Record.utalando_szamla = m_Cache.utalando_szamla;
            m_Record.utalando_kozlemeny = m_Cache.utalando_kozlemeny;
            m_Record.utalando_kedvezmenyezett = m_Cache.utalando_kedvezmenyezett;
            m_Cache = null;
            FirePropertyChanged("Ev");
            FirePropertyChanged("UtalandoMegnev");
            FirePropertyChanged("UtalandoAzon");
            FirePropertyChanged("UtalandoGyak");
            FirePropertyChanged("UtalandoGyakNev");
            FirePropertyChanged("UtalandoSzamla");
            FirePropertyChanged("UtalandoKeplet");
            FirePropertyChanged("UtalandoKerekKeplet");
            FirePropertyChanged("UtalandoKozlemeny");
            FirePropertyChanged("UtalandoKedvezmenyezett");
        }

        public override void EndEdit()
        {
            // Clears the snapshot and keeps the edits in m_Record.
            m_Cache = null;
            m_InEditMode = false;
        }

        public string this[string propertyName]
        {
            // IDataErrorInfo lookup: a null or empty result means the named property is valid.
            // Names with no case, such as Ev, return null.
            get { return IsValid(propertyName); }
        }

        public bool IsValid()
        {
            // Checks run in the order name, account, formula, rounded formula, and && stops at the
            // first failure. Example: a blank name returns false without calling GiroEll or
            // touching the evaluator.
            return string.IsNullOrEmpty(IsValid("UtalandoMegnev")) && string.IsNullOrEmpty(IsValid("UtalandoSzamla")) && string.IsNullOrEmpty(IsValid("UtalandoKeplet")) && string.IsNullOrEmpty(IsValid("UtalandoKerekKeplet"));
        }

        private string IsValid(string propertyName)
        {
            string rtns = null;

            switch (propertyName)
            {
                case "UtalandoMegnev":
                    // Whitespace-only text counts as missing.
                    if (string.IsNullOrWhiteSpace(UtalandoMegnev))
                    {
                        rtns = "A megnevezés kitöltése kötelező!";
                    }
                    break;                
                case "UtalandoSzamla":
                    if (string.IsNullOrWhiteSpace(UtalandoSzamla))
                    {
                        rtns = "A számlaszámot kötelező kitölteni!";
                    }
                    else
                    {
                        // Only non-blank account numbers reach GiroEll; a false result yields the
                        // invalid-account message.
                        var sszell = SzamellClass.GiroEll(UtalandoSzamla);
                        if (!sszell)
                        {
                            rtns = "A számlaszám nem megfelelő!";
                        }
                    }
                    break;
                case "UtalandoKeplet":
                    if (string.IsNullOrWhiteSpace(UtalandoKeplet))
                    {
                        rtns = "Az esedékes adó képletét kötelező kitölteni!";
                    }
                    else {
                        //test formula syntaxis
                        m_KifKiert.Kifejezes = UtalandoKeplet;
                        // The formula is assigned to Kifejezes before SzintaktikaEllenorzes is
                        // called, and after a failure Hibauzenet is read and appended to the fixed
                        // prefix.
                        if (!m_KifKiert.SzintaktikaEllenorzes()) {
                            rtns = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                        }
                    }
                    break;
                case "UtalandoKerekKeplet":
                    if (string.IsNullOrWhiteSpace(UtalandoKerekKeplet))
                    {
                        rtns = "Az utalandó adó képletét kötelező kitölteni!";
                    }
                    else
                    {
                        //test formula syntaxis
                        m_KifKiert.Kifejezes = UtalandoKerekKeplet;
                        // Same check for the rounded formula on the same evaluator, so after both
                        // checks run, Kifejezes holds UtalandoKerekKeplet.
                        if (!m_KifKiert.SzintaktikaEllenorzes())
                        {
                            rtns = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                        }
                    }
                    break;
                default:
                    break;
            }

            return rtns;
        }

        /// <summary>
        /// No object-level error is reported; messages come per property through the indexer.
        /// </summary>
        public string Error => null;
    }
}
