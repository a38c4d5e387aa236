/*
 * Wraps one AtalanySzamla record as an editable, validating view model. Each setter writes a
 * record field and fires its name only when the value changes. KiegyenlitetlenBrutto is the
 * exception, being held on the instance rather than in the record. BeginEdit snapshots nine record
 * fields and turns validation on. CancelEdit copies them back and fires the editable properties,
 * while EndEdit keeps the edits, and both end edit mode. While in edit mode, the indexer and
 * IsValid() run required-field checks, a dbclient existence query for SzamlaSzam and a
 * SzamellClass.Adoszam8Ell check.
 */
using System;

namespace berdotnet
{
    public class EditableAtalanySzamlaRecord : ModelBase, System.ComponentModel.IEditableObject, System.ComponentModel.IDataErrorInfo
    {
        berdataprovider dbclient = null;
        private AtalanySzamla m_Record;
        // A változások tárolására szolgál
        private AtalanySzamla m_Cache;

        // Ha ez a rekord új akkor true
        private bool m_UjAtalanySzamla;
        // Ha edit módban van a rekord akkor true
        private bool m_InEditMode = false;
        private decimal m_KiegyenlitetlenBrutto = decimal.Zero;
        /// <summary>
        /// Builds a blank new record: szamla_id 0, both dates today, zero amounts and empty
        /// strings. Once edit mode starts, the indexer reports errors for SzamlaSzam,
        /// SzamlaVevoNev, SzamlaBrutto and SzamlaNetto. szamla_rogzdat is left at its default.
        /// </summary>
        public EditableAtalanySzamlaRecord(berdataprovider DBClient)
        {
            dbclient = DBClient;
            m_Record = new AtalanySzamla();
            m_Record.szamla_id = 0;
            m_Record.szamla_szam = string.Empty;
            m_Record.szamla_kiall_dat = DateTime.Today;
            m_Record.szamla_fiz_hatarido = DateTime.Today;
            m_Record.szamla_brutto = 0;
            m_Record.szamla_netto = 0;
            m_InEditMode = false;
            m_UjAtalanySzamla = true;
            m_Record.szamla_vevonev = string.Empty;
            m_Record.szamla_vevoadoszam = string.Empty;
        }

        /// <summary>
        /// Marks a loaded record as not new, which skips the SzamlaSzam existence query during
        /// validation.
        /// </summary>
        public EditableAtalanySzamlaRecord(berdataprovider DBClient, AtalanySzamla atalanyszamla)
        {
            dbclient = DBClient;
            m_Record = atalanyszamla;
            m_InEditMode = false;
            m_UjAtalanySzamla = false;
        }

        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                // There is no equality guard, so every assignment fires InEditMode. The edit
                // methods change m_InEditMode directly without firing it.
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        public AtalanySzamla Record { get { return m_Record; } }

        /// <summary>
        /// Decides whether SzamlaSzam validation asks dbclient.AtalanySzamlaszamExists about the
        /// number. Setting it to true on a loaded record makes that query run for its number as
        /// well.
        /// </summary>
        public bool UjAtalanySzamla
        {
            get { return m_UjAtalanySzamla; }
            set
            {
                if (m_UjAtalanySzamla == value) return;
                m_UjAtalanySzamla = value;
                FirePropertyChanged("UjAtalanySzamla");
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
                m_Record.szamla_szam= value;
                FirePropertyChanged("SzamlaSzam");
            }
        }

        public string SzamlaVevoNev
        {
            get { return m_Record.szamla_vevonev; }
            set
            {
                if (m_Record.szamla_vevonev == value) return;
                m_Record.szamla_vevonev = value;
                FirePropertyChanged("SzamlaVevoNev");
            }
        }

        public string SzamlaVevoAdoszam
        {
            get { return m_Record.szamla_vevoadoszam; }
            set
            {
                if (m_Record.szamla_vevoadoszam == value) return;
                m_Record.szamla_vevoadoszam = value;
                FirePropertyChanged("SzamlaVevoAdoszam");
            }
        }

        /// <summary>
        /// Not part of m_Record, so BeginEdit does not snapshot it and CancelEdit does not restore
        /// it. Nothing in this class computes it.
        /// </summary>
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
                m_Record.szamla_brutto= value;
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
        /// Read-only; for a record built by the parameterless constructor it stays 0 until the
        /// record's szamla_id is assigned elsewhere.
        /// </summary>
        public int SzamlaId { get {return m_Record.szamla_id; } }

        public override void BeginEdit()
        {
            // Copies nine fields, including szamla_id and szamla_rogzdat, which no setter here
            // changes. A second BeginEdit replaces the snapshot with the current, possibly edited
            // values.
            m_Cache = new AtalanySzamla()
            {
                szamla_id = m_Record.szamla_id,
                szamla_kiall_dat = m_Record.szamla_kiall_dat,
                szamla_fiz_hatarido = m_Record.szamla_fiz_hatarido,
                szamla_brutto = m_Record.szamla_brutto,
                szamla_netto = m_Record.szamla_netto,
                szamla_szam = m_Record.szamla_szam,
                szamla_rogzdat = m_Record.szamla_rogzdat,
                szamla_vevonev=m_Record.szamla_vevonev,
                szamla_vevoadoszam=m_Record.szamla_vevoadoszam
            };
            m_InEditMode = true;
        }

        public override void CancelEdit()
        {
            // Copies the snapshot values back into the record. If BeginEdit was never called, there
            // is no snapshot and nothing is changed.
            if (m_Cache == null) return;
            m_Record.szamla_id = m_Cache.szamla_id;
            m_Record.szamla_kiall_dat = m_Cache.szamla_kiall_dat;
            m_Record.szamla_fiz_hatarido = m_Cache.szamla_fiz_hatarido;
            m_Record.szamla_brutto = m_Cache.szamla_brutto;
            m_Record.szamla_netto = m_Cache.szamla_netto;
            m_Record.szamla_szam = m_Cache.szamla_szam;
            m_Record.szamla_rogzdat = m_Cache.szamla_rogzdat;
            m_Record.szamla_vevonev = m_Cache.szamla_vevonev;
            m_Record.szamla_vevoadoszam = m_Cache.szamla_vevoadoszam;
            m_Cache = null;
            m_InEditMode = false;
            // Fires the seven editable record properties; SzamlaId and KiegyenlitetlenBrutto are
            // not fired.
            FirePropertyChanged("SzamlaKiallDat");
            FirePropertyChanged("SzamlaFizHatarido");
            FirePropertyChanged("SzamlaSzam");
            FirePropertyChanged("SzamlaBrutto");
            FirePropertyChanged("SzamlaNetto");
            FirePropertyChanged("SzamlaVevoNev");
            FirePropertyChanged("SzamlaVevoAdoszam");
        }

        public override void EndEdit()
        {
            // Edits stay in m_Record and the snapshot is dropped, so a following CancelEdit
            // returns early.
            m_Cache = null;
            m_InEditMode = false;
        }
        #region IDataErrorInfo
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        public bool IsValid()
        {
            // Stops at the first failing property, so the SzamlaSzam check and its possible
            // dbclient query run before the others.
            return string.IsNullOrEmpty(IsValid("SzamlaKiallDat")) &&
                string.IsNullOrEmpty(IsValid("SzamlaFizHatarido")) &&
                string.IsNullOrEmpty(IsValid("SzamlaSzam")) &&
                string.IsNullOrEmpty(IsValid("SzamlaBrutto")) &&
                string.IsNullOrEmpty(IsValid("SzamlaNetto")) &&
                string.IsNullOrEmpty(IsValid("SzamlaVevoNev")) &&
                string.IsNullOrEmpty(IsValid("SzamlaVevoAdoszam"));
        }
        private string IsValid(string propertyName)
        {
            string res = null;
            // Outside edit mode every property reports no error.
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    // Any date is accepted for both fields, including a SzamlaFizHatarido earlier
                    // than SzamlaKiallDat.
                    case "SzamlaKiallDat":
                        break;
                    case "SzamlaFizHatarido":
                        break;
                    case "SzamlaSzam":
                        // IsNullOrEmpty is used, so a number made only of whitespace passes the
                        // required check and goes on to the existence query.
                        if (string.IsNullOrEmpty(SzamlaSzam))
                        {
                            res = "A számlaszámot kötelező kitölteni!";
                        }
                        else
                        {
                            // Only new records are checked against dbclient, so a loaded record's
                            // own number is never looked up here.
                            if (UjAtalanySzamla)
                            {
                                if(dbclient.AtalanySzamlaszamExists(SzamlaSzam))
                                {
                                    res = "Létező számlaszám!";
                                }
                            }
                        }
                        break;
                    case "SzamlaVevoNev":
                        if (string.IsNullOrEmpty(SzamlaVevoNev))
                        {
                            res = "A vevő nevét kötelező kitölteni!";
                        }
                        break;
                    case "SzamlaVevoAdoszam":
                        // The field is optional: null, empty or whitespace-only values are
                        // accepted, and anything else must pass SzamellClass.Adoszam8Ell.
                        if (!string.IsNullOrWhiteSpace(SzamlaVevoAdoszam))
                        {
                            if (!SzamellClass.Adoszam8Ell(SzamlaVevoAdoszam))
                            {
                                res = "Hibás adószám!";
                            }
                        }
                        break;
                    case "SzamlaBrutto":
                        // Only zero is rejected, so negative amounts pass, and no check relates
                        // SzamlaBrutto to SzamlaNetto.
                        if (SzamlaBrutto== 0)
                        {
                            res = "A bruttó értéket kötelező kitölteni!";
                        }
                        break;
                    case "SzamlaNetto":
                        if (SzamlaNetto== 0)
                        {
                            res = "A nettó értéket kötelező kitölteni!";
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
