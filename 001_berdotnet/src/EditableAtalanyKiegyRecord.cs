/*
 * Wraps one AtalanyKiegy record as an editable, validating view model. Setters write into the
 * record and fire change names. Setting KiegyBrutto also derives kiegy_netto from the
 * SzamlaNetto/SzamlaBrutto ratio, so those two totals must be assigned first. BeginEdit snapshots
 * the record and switches validation on; CancelEdit restores the snapshot and EndEdit keeps the
 * edits, and both switch it off. Validating KiegyBrutto or KiegyNetto calls dbclient for the
 * amount tied to the same szamla_id and kiegy_id.
 */
using System;

namespace berdotnet
{
    public class EditableAtalanyKiegyRecord : ModelBase, System.ComponentModel.IEditableObject, System.ComponentModel.IDataErrorInfo
    {
        berdataprovider dbclient = null;
        private AtalanyKiegy m_Record;
        // A változások tárolására szolgál
        private AtalanyKiegy m_Cache;
        // Ha ez a rekord új akkor true
        private bool m_UjAtalanyKiegy;
        // Ha edit módban van a rekord akkor true
        private bool m_InEditMode = false;
        // Csak a szamla_id azonositja a kiegyenlitest
        public EditableAtalanyKiegyRecord(berdataprovider DBClient, int Szamlaid)
        {
            dbclient = DBClient;
            m_Record = new AtalanyKiegy();
            m_Record.szamla_id = Szamlaid;
            m_Record.kiegy_dat = DateTime.Today;
            m_InEditMode = false;
            m_UjAtalanyKiegy = true;
        }

        /// <summary>
        /// m_UjAtalanyKiegy is false here and true in the other constructor; nothing else in this
        /// class reads it.
        /// </summary>
        public EditableAtalanyKiegyRecord(berdataprovider DBClient, AtalanyKiegy atalanykiegy)
        {
            dbclient = DBClient;
            m_Record = atalanykiegy;
            m_InEditMode = false;
            m_UjAtalanyKiegy = false;
        }

        public bool InEditMode
        {
            get { return m_InEditMode; }
            // There is no equality guard, so every assignment fires InEditMode. BeginEdit,
            // CancelEdit and EndEdit write m_InEditMode directly and fire nothing for it.
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public AtalanyKiegy Record { get { return m_Record; } }

        public bool UjAtalanyKiegy
        {
            get { return m_UjAtalanyKiegy; }
            set
            {
                if (m_UjAtalanyKiegy == value) return;
                m_UjAtalanyKiegy = value;
                FirePropertyChanged("UjAtalanyKiegy");
            }
        }

        public DateTime KiegyDat
        {
            get { return m_Record.kiegy_dat; }
            set {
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
                // Rounds to a whole number, with halves going away from zero. Example: SzamlaNetto
                // 1000, SzamlaBrutto 1270 and KiegyBrutto 100 give 1000/1270 × 100 ≈ 78.74, stored
                // as 79. SzamlaBrutto must be non-zero here because decimal division by zero
                // throws. Changing SzamlaNetto or SzamlaBrutto later does not recompute
                // kiegy_netto.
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
                // Setting the net amount directly leaves kiegy_brutto alone; the derivation runs
                // only from gross to net.
                if (m_Record.kiegy_netto == value) return;
                m_Record.kiegy_netto = value;
                FirePropertyChanged("KiegyNetto");
            }
        }

        /// <summary>
        /// These totals live on this instance, not in the record, so BeginEdit and CancelEdit
        /// neither save nor restore them.
        /// </summary>
        private decimal m_SzamlaNetto = decimal.Zero;
        private decimal m_SzamlaBrutto = decimal.Zero;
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
        public decimal SzamlaNetto { 
            get { return m_SzamlaNetto; }
            set {
                if (m_SzamlaNetto == value) return;
                m_SzamlaNetto = value;
                FirePropertyChanged("SzamlaNetto");
            }
        }

        public override void BeginEdit()
        {
            // kiegy_netto is snapshotted in its own right, so CancelEdit restores the earlier net
            // value as it was rather than recomputing it.
            m_Cache = new AtalanyKiegy()
            {
                szamla_id = m_Record.szamla_id,
                kiegy_id = m_Record.kiegy_id,
                kiegy_dat = m_Record.kiegy_dat,
                kiegy_brutto = m_Record.kiegy_brutto,
                kiegy_netto = m_Record.kiegy_netto,
                kiegy_rogzdat = m_Record.kiegy_rogzdat
            };
            m_InEditMode = true;
        }

        public override void CancelEdit()
        {
            // Copies the snapshot's values back into the record. An earlier BeginEdit is
            // required.
            m_Record.szamla_id = m_Cache.szamla_id;
            m_Record.kiegy_id = m_Cache.kiegy_id;
            m_Record.kiegy_dat = m_Cache.kiegy_dat;
            m_Record.kiegy_brutto = m_Cache.kiegy_brutto;
            m_Record.kiegy_netto = m_Cache.kiegy_netto;
            m_Record.kiegy_rogzdat = m_Cache.kiegy_rogzdat;
            m_Cache = null;
            m_InEditMode = false;
            FirePropertyChanged("KiegyDat");
            FirePropertyChanged("KiegyBrutto");
            FirePropertyChanged("KiegyNetto");
        }

        public override void EndEdit()
        {
            m_Cache = null;
            m_InEditMode = false;
        }

        #region IDataErrorInfo
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        /// <summary>
        /// The &amp;&amp; chain stops at the first property with an error, so later checks and
        /// their dbclient queries are skipped.
        /// </summary>
        public bool IsValid()
        {
            return string.IsNullOrEmpty(IsValid("KiegyDat")) &&
                string.IsNullOrEmpty(IsValid("KiegyBrutto")) &&
                string.IsNullOrEmpty(IsValid("KiegyNetto"));
        }
        private string IsValid(string propertyName)
        {
            string res = null;
            // Outside edit mode every property reports no error, so checks apply only between
            // BeginEdit and EndEdit or CancelEdit.
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "KiegyDat":
                        break;
                    case "KiegyBrutto":
                        if (KiegyBrutto == 0)
                        {
                            res = "A bruttó értéket kötelező kitölteni!";
                        }
                        else
                        {
                            // Ellenorizni kell hogy az eddigi összeggel meghaladná e vagy sem
                            decimal m_EddigKiegyBrutto = dbclient.AtalanySzamlaEddigKiegyBrutto(m_Record.szamla_id, m_Record.kiegy_id);
                            // The comparison is strict, so a total exactly equal to SzamlaBrutto
                            // passes. Example: 800 returned by dbclient plus 500 here is 1300,
                            // which exceeds a SzamlaBrutto of 1270, so the message is returned.
                            // Only zero is rejected above, so negative amounts reach this test.
                            if (m_EddigKiegyBrutto + KiegyBrutto > SzamlaBrutto)
                            {
                                res = "A kiegyenlítések összege meghaladja a számla bruttó értékét!";
                            }
                        }
                        break;
                    case "KiegyNetto":
                        if (KiegyNetto == 0)
                        {
                            res = "A nettó értéket kötelező kitölteni!";
                        }
                        else
                        {
                            // Ellenorizni kell hogy az eddigi összeggel meghaladná e vagy sem
                            decimal m_EddigKiegyNetto = dbclient.AtalanySzamlaEddigKiegyNetto(m_Record.szamla_id, m_Record.kiegy_id);
                            // The same rule applies against SzamlaNetto; net and gross are checked
                            // independently of each other.
                            if (m_EddigKiegyNetto + KiegyNetto > SzamlaNetto)
                            {
                                res = "A kiegyenlítések összege meghaladja a számla nettó értékét!";
                            }
                        }
                        break;
                }
            }
            return res;
        }

        public string Error
        {
            // There is no object-level error; all messages come from the indexer, and an unknown
            // property name yields null.
            get { return null; }
        }
        #endregion
    }
}
