/*
 * Wraps a KATAKiegy record tied to a vall_id and a szamla_id as a bindable, editable row. The
 * totals SzamlaNetto and SzamlaBrutto are kept next to the record rather than in it. Setting
 * KiegyBrutto derives KiegyNetto from the ratio of those two totals. BeginEdit snapshots every
 * record field and switches validation on. CancelEdit restores the snapshot, EndEdit keeps the
 * edits, and both switch validation off. While editing, the gross and net amounts must be nonzero,
 * and each, added to what dbclient reports as already recorded for the same szamla_id, must not
 * exceed the matching total.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableKATAKiegyRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        KATAKiegy m_Record;
        KATAKiegy m_Cache;
        bool m_UjKATAKiegy = false;
        /// <summary>
        /// Switched on by BeginEdit and off by CancelEdit and EndEdit, all without an announcement;
        /// IsValid reports no errors while it is false.
        /// </summary>
        bool m_InEditMode = false;
        /// <summary>
        /// Totals kept outside the record and left out of the snapshot; the KiegyBrutto setter and
        /// validation both read them.
        /// </summary>
        decimal m_SzamlaNetto = 0;
        decimal m_SzamlaBrutto = 0;
        berdataprovider dbclient = null;

        /// <summary>
        /// New row for the given ids, dated today; the amounts keep the record's defaults.
        /// </summary>
        public EditableKATAKiegyRecord(berdataprovider DBClient, int Vallid, int Szamlaid )
        {
            dbclient = DBClient;
            m_Record = new KATAKiegy();
            m_Record.vall_id = Vallid;
            m_Record.szamla_id = Szamlaid;
            m_Record.kiegy_dat = DateTime.Today;
            m_InEditMode = false;
            m_UjKATAKiegy = true;
        }

        /// <summary>
        /// Wraps an existing record; UjKATAKiegy is false, though no rule in this class reads it.
        /// </summary>
        public EditableKATAKiegyRecord(berdataprovider DBClient,  KATAKiegy katakiegy)
        {
            dbclient = DBClient;
            m_Record = katakiegy;
            m_InEditMode = false;
            m_UjKATAKiegy = false;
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
        public KATAKiegy Record { get { return m_Record; } }
        
        public bool UjKATAKiegy
        {
            get { return m_UjKATAKiegy; }
            set
            {
                if (m_UjKATAKiegy == value) return;
                m_UjKATAKiegy = value;
                FirePropertyChanged("UjKATAKiegy");
            }
        }

        public DateTime KiegyDat
        {
            get { return m_Record.kiegy_dat; }
            set
            {
                if (m_Record.kiegy_dat == value) return;
                m_Record.kiegy_dat = value;
                FirePropertyChanged("KiegyDat");
            }
        }

        public decimal KiegyBrutto
        {
            get { return m_Record.kiegy_brutto; }
            set
            {
                if (m_Record.kiegy_brutto == value) return;
                m_Record.kiegy_brutto = value;
                // Net is gross scaled by the net-to-gross ratio of the totals and rounded to a
                // whole number, halves away from zero. With totals of 1000 net and 1270 gross, a
                // gross of 500 gives 500 * 1000 / 1270 = 393.70..., stored as 394. The write skips
                // the KiegyNetto setter, so both names are announced here.
                m_Record.kiegy_netto = Math.Round((SzamlaNetto / SzamlaBrutto) * m_Record.kiegy_brutto, MidpointRounding.AwayFromZero);
                FirePropertyChanged("KiegyBrutto");
                FirePropertyChanged("KiegyNetto");
            }
        }
        public decimal KiegyNetto
        {
            get { return m_Record.kiegy_netto; }
            set
            {
                if (m_Record.kiegy_netto == value) return;
                // Setting net directly leaves gross alone, so the derived value can be overwritten
                // by hand.
                m_Record.kiegy_netto = value;
                FirePropertyChanged("KiegyNetto");
            }
        }

        public decimal SzamlaBrutto
        {
            get { return m_SzamlaBrutto; }
            set
            {
                if (m_SzamlaBrutto == value) return;
                m_SzamlaBrutto = value;
                FirePropertyChanged("SzamlaBrutto");
            }
        }
        public decimal SzamlaNetto
        {
            get { return m_SzamlaNetto; }
            set
            {
                if (m_SzamlaNetto == value) return;
                m_SzamlaNetto = value;
                FirePropertyChanged("SzamlaNetto");
            }
        }

        public override void BeginEdit()
        {
            // Every record field is copied, including the ids and kiegy_rogzdat, so CancelEdit can
            // restore them all.
            m_Cache = new KATAKiegy 
            { 
                vall_id = m_Record.vall_id,  
                szamla_id = m_Record.szamla_id,
                kiegy_id = m_Record.kiegy_id,
                kiegy_dat = m_Record.kiegy_dat, 
                kiegy_brutto = m_Record.kiegy_brutto, 
                kiegy_netto = m_Record.kiegy_netto,
                kiegy_rogzdat = m_Record.kiegy_rogzdat
            };
            // Set directly on the field, so no InEditMode change is announced.
            m_InEditMode = true;
        }

        public override void CancelEdit()
        {
            // Requires a prior BeginEdit, since m_Cache is read here without a null check.
            m_Record.vall_id = m_Cache.vall_id;
            m_Record.szamla_id = m_Cache.szamla_id;
            m_Record.kiegy_id = m_Cache.kiegy_id;
            m_Record.kiegy_dat = m_Cache.kiegy_dat;
            m_Record.kiegy_brutto = m_Cache.kiegy_brutto;
            m_Record.kiegy_netto = m_Cache.kiegy_netto;
            m_Record.kiegy_rogzdat = m_Cache.kiegy_rogzdat;
            m_Cache = null;
            m_InEditMode = false;
            // Only the date and the two amounts are announced; the ids and recording date have no
            // property of their own here.
            FirePropertyChanged("KiegyDat");
            FirePropertyChanged("KiegyBrutto");
            FirePropertyChanged("KiegyNetto");
        } 
               

        public override void EndEdit()
        {
            m_Cache = null;
            m_InEditMode = false;
        }

        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }

        public bool IsValid()
        {
            // The && chain stops at the first failing field, so the provider lookups for the
            // amounts run only when the earlier checks pass.
            return string.IsNullOrEmpty(IsValid("KiegyDat")) &&  string.IsNullOrEmpty(IsValid("KiegyBrutto")) && string.IsNullOrEmpty(IsValid("KiegyNetto"));
        }
        private string IsValid(string propertyName)
        {
            string strErrorMessage = null;
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "KiegyDat":
                        if (KiegyDat == null)
                        {
                            strErrorMessage = "A kiegyenlítés dátumát kötelező kitölteni!";
                        } 
                        break;

                    case "KiegyBrutto":
                        // A zero gross is rejected before the provider is asked for earlier
                        // amounts.
                        if (KiegyBrutto == 0)
                        {
                            strErrorMessage = "A bruttó értéket kötelező kitölteni!";
                        } else
                        {
                            // The provider gets this row's kiegy_id along with the szamla_id. The
                            // test is strict: 300 already recorded plus 500 here against a total
                            // of 700 gives 800 and fails, while 300 plus 400 equals the total and
                            // passes.
                            decimal tmpEddigKiegyBrutto = dbclient.KataSzamlaEddigKiegyBrutto(m_Record.szamla_id, m_Record.kiegy_id);
                            if ((tmpEddigKiegyBrutto + KiegyBrutto) > SzamlaBrutto)
                            {
                                strErrorMessage = "A kiegyenlítések összege meghaladja a számla bruttó értékét!";
                            }
                        }
                break;

                    case "KiegyNetto":
                        if (KiegyNetto == 0)
                        {
                            strErrorMessage = "A nettó értéket kötelező kitölteni!";
                        }
                        else
                        {
                            // The same rule for net: reaching the total exactly passes, and only
                            // going over it fails.
                            decimal tmpEddigKiegyNetto = dbclient.KataSzamlaEddigKiegyNetto(m_Record.szamla_id, m_Record.kiegy_id);
                            if ((tmpEddigKiegyNetto + KiegyNetto) > SzamlaNetto)
                            {
                                strErrorMessage = "A kiegyenlítések összege meghaladja a számla nettó értékét!";
                            }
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
