/*
 * Wraps a KATASzamla record under a vall_id as a bindable, editable row; every setter writes into
 * the record and announces the change. BeginEdit snapshots every record field and switches
 * validation on. CancelEdit restores the snapshot, EndEdit keeps the edits, and both switch
 * validation off. While editing, the indexer requires a number and nonzero gross and net amounts.
 * For a new row, the number must also not be reported by dbclient.SzamlaszamExists for the same
 * vall_id. KiegyenlitetlenBrutto is stored beside the record and is not part of the snapshot or
 * the validation.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableKATASzamlaRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        KATASzamla m_Record;
        KATASzamla m_Cache;
        /// <summary>
        /// True for rows built by the first constructor; it decides whether the number is checked
        /// for duplicates.
        /// </summary>
        bool m_UjKATASzamla = false;
        /// <summary>
        /// Turned on by BeginEdit and off by CancelEdit and EndEdit without an announcement; only
        /// the InEditMode setter announces a change.
        /// </summary>
        bool m_InEditMode = false;
        berdataprovider dbclient = null;
        /// <summary>
        /// Kept beside the record rather than in it, so BeginEdit, CancelEdit and validation leave
        /// it alone; only its own setter changes it.
        /// </summary>
        decimal m_KiegyenlitetlenBrutto = 0;

        /// <summary>
        /// New row with szamla_id 0, an empty number, both dates set to today and zero amounts.
        /// Once editing starts, validation therefore flags the number and both amounts until they
        /// are filled in.
        /// </summary>
        public EditableKATASzamlaRecord(berdataprovider DBClient, int Vallid)
        {
            dbclient = DBClient;
            m_Record = new KATASzamla();
            m_Record.vall_id = Vallid;
            m_Record.szamla_id = 0;
            m_Record.szamla_szam = string.Empty;
            m_Record.szamla_kiall_dat = DateTime.Today;
            m_Record.szamla_fiz_hatarido = DateTime.Today;
            m_Record.szamla_brutto = 0;
            m_Record.szamla_netto = 0;
            m_InEditMode = false;
            m_UjKATASzamla = true;
        }

        /// <summary>
        /// Wraps an existing record; because UjKATASzamla is false, its number is never checked for
        /// duplicates.
        /// </summary>
        public EditableKATASzamlaRecord(berdataprovider DBClient,  KATASzamla kataszamla)
        {
            dbclient = DBClient;
            m_Record = kataszamla;
            m_InEditMode = false;
            m_UjKATASzamla = false;
        }

        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }
        public KATASzamla Record { get { return m_Record; } }
        
        public bool UjKATASzamla
        {
            get { return m_UjKATASzamla; }
            set
            {
                if (m_UjKATASzamla == value) return;
                m_UjKATASzamla = value;
                FirePropertyChanged("UjKATASzamla");
            }
        }

        public DateTime SzamlaKiallDat
        {
            get { return m_Record.szamla_kiall_dat; }
            set
            {
                if (m_Record.szamla_kiall_dat == value) return;
                m_Record.szamla_kiall_dat = value;
                FirePropertyChanged("SzamlaKiallDat");
            }
        }
        public DateTime SzamlaFizHatarido
        {
            get { return m_Record.szamla_fiz_hatarido; }
            set
            {
                if (m_Record.szamla_fiz_hatarido == value) return;
                m_Record.szamla_fiz_hatarido = value;
                FirePropertyChanged("SzamlaFizHatarido");
            }
        }
        public string SzamlaSzam
        {
            get { return m_Record.szamla_szam; }
            set
            {
                if (m_Record.szamla_szam == value) return;
                m_Record.szamla_szam = value;
                FirePropertyChanged("SzamlaSzam");
            }
        }
        
        public decimal KiegyenlitetlenBrutto
        {
            get { return m_KiegyenlitetlenBrutto; }
            set
            {
                if (m_KiegyenlitetlenBrutto == value) return;
                m_KiegyenlitetlenBrutto = value;
                FirePropertyChanged("KiegyenlitetlenBrutto");
            }
        }

        public decimal SzamlaBrutto
        {
            get { return m_Record.szamla_brutto; }
            set
            {
                if (m_Record.szamla_brutto == value) return;
                m_Record.szamla_brutto = value;
                FirePropertyChanged("SzamlaBrutto");
            }
        }
        public decimal SzamlaNetto
        {
            get { return m_Record.szamla_netto; }
            set
            {
                if (m_Record.szamla_netto == value) return;
                m_Record.szamla_netto = value;
                FirePropertyChanged("SzamlaNetto");
            }
        }

        /// <summary>
        /// VallId and SzamlaId have no setters here; in this class only the constructors and
        /// CancelEdit write those record fields.
        /// </summary>
        public int VallId
        {
            get { return m_Record.vall_id; }
        }

        public int SzamlaId
        {
            get { return m_Record.szamla_id;  }
        }

        public override void BeginEdit()
        {
            // szamla_rogzdat is copied too, although no property exposes it, so a cancel restores
            // it as well.
            m_Cache = new KATASzamla 
            { 
                vall_id = m_Record.vall_id, 
                szamla_id = m_Record.szamla_id,
                szamla_kiall_dat = m_Record.szamla_kiall_dat, 
                szamla_fiz_hatarido = m_Record.szamla_fiz_hatarido, 
                szamla_brutto = m_Record.szamla_brutto, 
                szamla_netto = m_Record.szamla_netto,
                szamla_szam = m_Record.szamla_szam,
                szamla_rogzdat = m_Record.szamla_rogzdat
            };
            m_InEditMode = true;
        }

        /// <summary>
        /// Requires a prior BeginEdit, since m_Cache is read here without a null check.
        /// </summary>
        public override void CancelEdit()
        {
            // The cached values are copied back into the live record. Each bound field is then
            // announced, because no setter ran.
            m_Record.vall_id = m_Cache.vall_id;
            m_Record.szamla_id = m_Cache.szamla_id;
            m_Record.szamla_kiall_dat = m_Cache.szamla_kiall_dat;
            m_Record.szamla_fiz_hatarido = m_Cache.szamla_fiz_hatarido;
            m_Record.szamla_brutto = m_Cache.szamla_brutto;
            m_Record.szamla_netto = m_Cache.szamla_netto;
            m_Record.szamla_szam = m_Cache.szamla_szam;
            m_Record.szamla_rogzdat = m_Cache.szamla_rogzdat;
            m_Cache = null;
            m_InEditMode = false;
            FirePropertyChanged("SzamlaKiallDat");
            FirePropertyChanged("SzamlaFizHatarido");
            FirePropertyChanged("SzamlaSzam");
            FirePropertyChanged("SzamlaBrutto");
            FirePropertyChanged("SzamlaNetto");
        } 
               

        /// <summary>
        /// Keeps the edited values in the record and clears only the snapshot and the edit flag.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
            m_InEditMode = false;
        }

        /// <summary>
        /// IDataErrorInfo indexer that WPF binding queries for each property name; null means no
        /// error.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }

        public bool IsValid()
        {
            // Fields are checked in this order and the && chain stops at the first failure, so the
            // SzamlaszamExists lookup runs only when both dates pass.
            return string.IsNullOrEmpty(IsValid("SzamlaKiallDat")) && string.IsNullOrEmpty(IsValid("SzamlaFizHatarido"))
                 && string.IsNullOrEmpty(IsValid("SzamlaSzam"))
                 && string.IsNullOrEmpty(IsValid("SzamlaBrutto")) && string.IsNullOrEmpty(IsValid("SzamlaNetto"));
        }
        private string IsValid(string propertyName)
        {
            string strErrorMessage = null;
            // Validation is off outside edit mode, so a freshly built row with empty fields shows
            // no errors until BeginEdit runs.
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "SzamlaKiallDat":
                        if (SzamlaKiallDat == null)
                        {
                            strErrorMessage = "A számla kiállítás dátumát kötelező kitölteni!";
                        }
                        break;

                    case "SzamlaFizHatarido":
                        if (SzamlaFizHatarido == null)
                        {
                            strErrorMessage = "A fizetési határidőt kötelező kitölteni!";
                        }
                        break;

                    case "SzamlaSzam":
                        if (string.IsNullOrEmpty(SzamlaSzam))
                        {
                            strErrorMessage = "A számlaszámot kötelező kitölteni!";
                        }
                        else
                        {
                            // Only new rows are checked against the provider; an existing row's
                            // number is not looked up, even after it has been changed.
                            if (UjKATASzamla)
                            {
                                if (dbclient.SzamlaszamExists(VallId, SzamlaSzam))
                                {
                                    strErrorMessage = "Létező számlaszám!";
                                }
                            }
                        }
                        break;

                    case "SzamlaBrutto":
                        // Any nonzero value passes, negative ones included.
                        if (SzamlaBrutto == 0)
                        {
                            strErrorMessage = "A bruttó értéket kötelező kitölteni!";
                        }
                        break;
                    case "SzamlaNetto":
                        // Net is checked on its own; no relation to the gross amount is required.
                        if (SzamlaNetto == 0)
                        {
                            strErrorMessage = "A nettó értéket kötelező kitölteni!";
                        }
                        break;
                }
            }

            return strErrorMessage;
        }

        public string Error
        {
            get
            {
                throw new NotImplementedException();
            }
        }
    }
}
