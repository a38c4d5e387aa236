using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Row model for one deduction type, editable in a grid. Holds the record plus a cached
    /// legal-title name looked up for the year in m_Ev.
    /// </summary>
    public class EditableLetiltTipusRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        LetiltTipus m_Record;
        LetiltTipus m_Cache;
        bool m_UjLetiltTipus = false;
        berdataprovider dbclient = null;
        String m_LetiltJogcimNev = string.Empty;
        short m_Ev = prgvar.Aktidoszak_id;

        public EditableLetiltTipusRecord(berdataprovider DBClient, short Ev)
        {
            dbclient = DBClient;
            m_Record = new LetiltTipus();
            m_Record.letilt_kod = 0;
            m_Record.letilt_nev = string.Empty;
            m_Record.letilt_prior = 0;               
            m_Record.letilt_jogcim = string.Empty;
            m_LetiltJogcimNev = string.Empty;
            m_Ev = Ev;
        }

        public EditableLetiltTipusRecord(berdataprovider DBClient, LetiltTipus letilttip, short Ev)
        {
            dbclient = DBClient;
            m_Record = letilttip;
            // The name is looked up only when a code is present. A blank code gives an empty name
            // without asking the database.
            m_LetiltJogcimNev = string.IsNullOrWhiteSpace(m_Record.letilt_jogcim) ? string.Empty : dbclient.JogcimNev(Ev, m_Record.letilt_jogcim);
            m_Ev = Ev;
        }

        /// <summary>
        /// Az editált szerkesztés alatt álló tábla rekord
        /// </summary>
        public LetiltTipus Record
        {
            get { return m_Record; }
        }

        /// <summary>
        /// Akkor true, ha új letiltási típust akarunk felvenni, egyébként false.
        /// </summary>
        public bool UjLetiltTipus
        {
            get { return m_UjLetiltTipus; }
            set
            {
                if (m_UjLetiltTipus == value) return;
                m_UjLetiltTipus = value;
                FirePropertyChanged(nameof(UjLetiltTipus));
            }
        }

        /// <summary>
        /// A letiltási típus neve.
        /// </summary>
        public String LetiltNev
        {
            get { return m_Record.letilt_nev; }
            set
            {
                if (m_Record.letilt_nev == value) return;
                m_Record.letilt_nev = value;
                FirePropertyChanged(nameof(LetiltNev));
            }
        }

        /// <summary>
        /// A letiltás jogcímkódja.
        /// </summary>
        public String LetiltJogcim
        {
            get { return m_Record.letilt_jogcim; }
            set
            {
                if (m_Record.letilt_jogcim == value) return;
                m_Record.letilt_jogcim = value;
                // Changing the code refreshes the cached name. LetiltJogcimNevBeker is raised too,
                // because it depends on the code being blank.
                m_LetiltJogcimNev = string.IsNullOrWhiteSpace(m_Record.letilt_jogcim) ? string.Empty : dbclient.JogcimNev(m_Ev, m_Record.letilt_jogcim);
                FirePropertyChanged(nameof(LetiltJogcim));
                FirePropertyChanged(nameof(LetiltJogcimNev));
                FirePropertyChanged(nameof(LetiltJogcimNevBeker));
            }
        }

        public String LetiltJogcimNev
        {
            get { return m_LetiltJogcimNev; }
            set
            {
                if (m_LetiltJogcimNev == value) return;
                m_LetiltJogcimNev = value;
                // A blank name leaves the code unchanged. Otherwise the code is taken from a
                // lookup of the name, and LetiltJogcim is raised so both bound fields show the
                // same title.
                if (!string.IsNullOrWhiteSpace(m_LetiltJogcimNev)) m_Record.letilt_jogcim = dbclient.JogcimKod(m_Ev, m_LetiltJogcimNev);
                FirePropertyChanged(nameof(LetiltJogcimNev));
                FirePropertyChanged(nameof(LetiltJogcim));
            }
        }
        
        /// <summary>
        /// Igaz, ha a LetiltJogcim üres, ellenkező esetben hamis
        /// </summary>
        public bool LetiltJogcimNevBeker
        {
            // True while no code is set. It is recomputed from the record on every read, so it is
            // only correct in the UI if the code setter raises it.
            get {return string.IsNullOrWhiteSpace(m_Record.letilt_jogcim);}
        }

        /// <summary>
        /// A letiltási típus kódja.
        /// </summary>
        public int LetiltKod
        {
            get { return m_Record.letilt_kod; }
            set
            {
                if (m_Record.letilt_kod == value) return;
                m_Record.letilt_kod = value;
                FirePropertyChanged(nameof(LetiltKod));
            }
        }


        /// <summary>
        /// A prior érték
        /// </summary>
        public decimal LetiltPrior
        {
            get { return m_Record.letilt_prior; }
            set
            {
                if (m_Record.letilt_prior == value) return;
                m_Record.letilt_prior = value;
                FirePropertyChanged(nameof(LetiltPrior));
            }
        }


        /// <summary>
        /// A rekord használatban van-e
        /// </summary>
        public short? LetiltHasznalt
        {
            get { return m_Record.letilt_haszn; }
            set
            {
                if (m_Record.letilt_haszn == value) return;
                m_Record.letilt_haszn = value;
                FirePropertyChanged(nameof(LetiltHasznalt));
            }
        }

        public short Ev
        {
            get { return m_Ev; }
        }

        public override void BeginEdit()
        {
            // Copies each field into a new object rather than keeping a reference, so later setter
            // writes to m_Record do not reach the snapshot.
            m_Cache = new LetiltTipus
            {
                letilt_kod = m_Record.letilt_kod,
                letilt_nev = m_Record.letilt_nev,
                letilt_prior = m_Record.letilt_prior,
                letilt_jogcim = m_Record.letilt_jogcim,
                letilt_haszn = m_Record.letilt_haszn
            };
        }        

        public override void CancelEdit()
        {
            // The snapshot's values are copied back into the live record. This relies on
            // BeginEdit having run first; otherwise m_Cache is null.
            m_Record.letilt_kod = m_Cache.letilt_kod;
            m_Record.letilt_nev = m_Cache.letilt_nev;
            m_Record.letilt_prior = m_Cache.letilt_prior;
            m_Record.letilt_jogcim = m_Cache.letilt_jogcim;
            m_Record.letilt_haszn = m_Cache.letilt_haszn;
            m_Cache = null;  
            // The cached name is rebuilt from the restored code. Every property is then raised so
            // bound controls reread the restored record.
            m_LetiltJogcimNev = string.IsNullOrWhiteSpace(m_Record.letilt_jogcim) ? string.Empty : dbclient.JogcimNev(m_Ev, m_Record.letilt_jogcim);
            FirePropertyChanged(nameof(LetiltNev));
            FirePropertyChanged(nameof(LetiltJogcim));
            FirePropertyChanged(nameof(LetiltJogcimNev));
            FirePropertyChanged(nameof(LetiltJogcimNevBeker));
            FirePropertyChanged(nameof(LetiltKod));
            FirePropertyChanged(nameof(LetiltPrior));
            FirePropertyChanged(nameof(LetiltHasznalt));
        }
        public override void EndEdit()
        {
            m_Cache = null;
            // Refreshes the cached name, because LetiltJogcimNev's setter can change the code
            // without the name and code ever being reconciled from the code side.
            m_LetiltJogcimNev = string.IsNullOrWhiteSpace(m_Record.letilt_jogcim) ? string.Empty : dbclient.JogcimNev(m_Ev, m_Record.letilt_jogcim);
        }

        #region IDataErrorInfo

        /// <summary>
        /// Validálja a megadott propertyName attributumot.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns>A hibaüzenetet, ha érvénytelen a propertyName, üres stringet, ha érvényes.</returns>
        public string this[string propertyName] { get { return IsValid(propertyName); } }
        #endregion // IDataErrorInfo

        /// <summary>
        /// Validálja, hogy érvényes-e a rekord a megnevezés és a jogcím alapján.
        /// </summary>
        /// <returns>Igazat, ha érvényes, hamisat ha a rekord nem áll össze teljesen</returns>
        public bool IsValid()
        {
            // Runs all three checks. Code and name go through the same rule, so an invalid title
            // fails twice.
            return (string.IsNullOrEmpty(IsValid(nameof(LetiltNev))) &&
                string.IsNullOrEmpty(IsValid(nameof(LetiltJogcim))) &&
                string.IsNullOrEmpty(IsValid(nameof(LetiltJogcimNev))));
        }

        /// <summary>
        /// Ez a metódus adja visszatérésként azt, hogy a kapott propertyName attribútum helyes-e. 
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns>Visszatérési érték az esetleges hibaüzenet, vagy üres string.</returns>
        private string IsValid(string propertyName)
        {
            // Any property not handled here returns null. IsValid() treats null as valid through
            // IsNullOrEmpty.
            string result = null;
            switch (propertyName)
            {
                case nameof(LetiltNev):
                    if (string.IsNullOrWhiteSpace(LetiltNev))
                    {
                        result = "A megnevezés kitöltése kötelező!";
                    }
                    break;
                case nameof(LetiltJogcim):
                // The name field gets the code's error, so a name that resolves to no code is
                // flagged next to the name box.
                case nameof(LetiltJogcimNev):
                    if (string.IsNullOrWhiteSpace(LetiltJogcim))
                    {
                        result = "A jogcím kitöltése kötelező!";
                    }
                    else if (!dbclient.JogcimKodExists(m_Ev, LetiltJogcim))
                    {
                        result = "Nem létező jogcím!";
                    }
                    break;

                default:
                    break;
            }

            return result;

        }
        public string Error
        {
            get
            {
                return null;
            }
        }
    }
}
