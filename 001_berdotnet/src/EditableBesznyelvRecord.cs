/*
 * Wraps one Besznyelv row for editing, keeping the name m_BesznyelvNev and the id nyelv_azon in
 * step through dbclient.NyelvNev and dbclient.NyelvAzon; id 0 means an empty name. The static
 * NyelvizsgaFoka table turns bny_foka into BesznyelvFokNev. BeginEdit snapshots the row into
 * m_Cache, CancelEdit copies it back and reloads the name, and EndEdit keeps the edits. Validation
 * covers only BesznyelvNev and runs while m_InEditMode is set: the name must be given, must exist,
 * and must not already be stored for the row's dolg_kod.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;

namespace berdotnet
{
    public class EditableBesznyelvRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private Besznyelv m_Record;
        private Besznyelv m_Cache;
        private bool m_UjBesznyelv;
        /// <summary>
        /// Name shown for nyelv_azon. It is not a field of Besznyelv, so it is rebuilt from the id
        /// on construction, on an id change and on cancel.
        /// </summary>
        private string m_BesznyelvNev = "";
        private bool m_InEditMode = false;
        private berdataprovider dbclient = null;

        /// <summary>
        /// New row for DolgKod with an empty name; nyelv_azon is not set here.
        /// </summary>
        public EditableBesznyelvRecord(berdataprovider DBClient, int DolgKod)
        {
            dbclient = DBClient;
            m_Record = new Besznyelv();
            m_Record.dolg_kod = DolgKod;
            m_InEditMode = false;
            m_UjBesznyelv = true;
            m_BesznyelvNev = "";
        }

        public EditableBesznyelvRecord(berdataprovider DBClient, Besznyelv besznyelv)
        {
            dbclient = DBClient;
            m_Record = besznyelv;
            m_InEditMode = false;
            m_UjBesznyelv = false;
            // Id 0 means no language, so no lookup is made.
            if (m_Record.nyelv_azon == 0)
            {
                m_BesznyelvNev = "";
            } 
            else
            {
                m_BesznyelvNev = dbclient.NyelvNev(m_Record.nyelv_azon);
            }
        }

        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
                // Validation of BesznyelvNev depends on edit mode, so toggling the mode makes
                // bindings re-read that message.
                FirePropertyChanged("BesznyelvNev");
            }
        }


        /// <summary>
        /// Shared by all instances: codes 0 to 2, each with the name BesznyelvFokNev shows.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_NyelvizsgaFoka = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod = 0, Nev = "Alapfokú" },
            new KodTablaClass() { Kod = 1, Nev = "Középfokú" },
            new KodTablaClass() { Kod = 2, Nev = "Felsőfokú" }
        };

        public static ObservableCollection<KodTablaClass> NyelvizsgaFoka
        {
            get { 
                return m_NyelvizsgaFoka; 
            }
        }

        public Besznyelv Record
        {
            get
            {
                return m_Record;
            }
        }

        public bool UjBesznyelv
        {
            get
            {
                return m_UjBesznyelv;
            }
            set
            {
                if (m_UjBesznyelv == value)
                    return;
                m_UjBesznyelv = value;
                FirePropertyChanged("UjBesznyelv");
            }
        }

        public int NyelvAzon
        {
            get { return m_Record.nyelv_azon; }
            set
            {
                if (m_Record.nyelv_azon == value)
                    return;
                m_Record.nyelv_azon = value;
                // Setting the id reloads the name from the database, or clears it for 0 without a
                // call.
                if (m_Record.nyelv_azon == 0)
                {
                    m_BesznyelvNev = "";
                }
                else
                {
                    m_BesznyelvNev = dbclient.NyelvNev(m_Record.nyelv_azon);
                }
                FirePropertyChanged("NyelvAzon");
                FirePropertyChanged("BesznyelvNev");
            }
        }

        public string BesznyelvNev
        {
            get { return m_BesznyelvNev; }
            set
            {
                if (m_BesznyelvNev == value) 
                    return;
                m_BesznyelvNev = value;
                // An empty or whitespace name leaves nyelv_azon as it was, so the id and name can
                // disagree until validation reports the missing name. Both notifications fire
                // either way.
                if (!string.IsNullOrWhiteSpace(m_BesznyelvNev))
                    m_Record.nyelv_azon = dbclient.NyelvAzon(m_BesznyelvNev);
                FirePropertyChanged("NyelvAzon");
                FirePropertyChanged("BesznyelvNev");
            }
        }


        public DateTime? BesznyelvDatum
        {
            get { return m_Record.bny_datum; }
            set
            {
                if (m_Record.bny_datum == value)
                    return;
                m_Record.bny_datum = value;
                FirePropertyChanged("BesznyelvDatum");
            }
        }

        public string BesznyelvHelye
        {
            get { return m_Record.bny_helye; }
            set
            {
                if (m_Record.bny_helye == value)
                    return;
                m_Record.bny_helye = value;
                FirePropertyChanged("BesznyelvHelye");
            }
        }

        public Int16? BesznyelvFoka
        {
            get { return m_Record.bny_foka; }
            set
            {
                if (m_Record.bny_foka == value)
                    return;
                m_Record.bny_foka = value;
                FirePropertyChanged("BesznyelvFoka");
                // BesznyelvFokNev is derived from bny_foka, so it is notified with it.
                FirePropertyChanged("BesznyelvFokNev");
            }
        }

        public string BesznyelvFokNev
        {
            get {
                string fokanev = "";
                // Linear search; a null bny_foka or an unknown code matches nothing and gives an
                // empty string.
                foreach (KodTablaClass kt in m_NyelvizsgaFoka)
                {
                    if (kt.Kod == m_Record.bny_foka) {
                        fokanev = kt.Nev;
                        break;
                    }
                }
                return (fokanev);
            }

        }

        public string BesznyelvTipus
        {
            get { return m_Record.bny_tipus; }
            set
            {
                if (m_Record.bny_tipus == value)
                    return;
                m_Record.bny_tipus = value;
                FirePropertyChanged("BesznyelvTipus");
            }
        }


       public string BesznyelvSzakirany
        {
            get { return m_Record.bny_szakirany; }
            set
            {
                if (m_Record.bny_szakirany == value)
                    return;
                m_Record.bny_szakirany = value;
                FirePropertyChanged("BesznyelvSzakirany");
            }
        }

    
        /// <summary>
        /// There is no guard, so calling again during an edit replaces the snapshot with the
        /// current values.
        /// </summary>
        public override void BeginEdit()
        {
            // The record key fields are copied so that the values copied back on cancel still
            // identify the same row.
            m_Cache = new Besznyelv()
            {
                dolg_kod = m_Record.dolg_kod,
                nyelv_azon = m_Record.nyelv_azon,
                bny_helye = m_Record.bny_helye,
                bny_datum = m_Record.bny_datum,
                bny_foka = m_Record.bny_foka,
                bny_tipus = m_Record.bny_tipus,
                bny_szakirany = m_Record.bny_szakirany
            };

        }

        public override void CancelEdit()
        {
            m_Record.dolg_kod = m_Cache.dolg_kod;
            m_Record.nyelv_azon = m_Cache.nyelv_azon;
            m_Record.bny_helye = m_Cache.bny_helye;
            m_Record.bny_datum = m_Cache.bny_datum;
            m_Record.bny_foka = m_Cache.bny_foka;
            m_Record.bny_tipus = m_Cache.bny_tipus;
            m_Record.bny_szakirany = m_Cache.bny_szakirany;
            m_Cache = null;
            // m_BesznyelvNev is not in the snapshot, so it is rebuilt from the restored id; a
            // nonzero id costs one dbclient call.
            if (m_Record.nyelv_azon == 0)
            {
                m_BesznyelvNev = "";
            }
            else
            {
                m_BesznyelvNev = dbclient.NyelvNev(m_Record.nyelv_azon);
            }
            FirePropertyChanged("BesznyelvDatum");
            FirePropertyChanged("NyelvAzon");
            FirePropertyChanged("BesznyelvNev");
            FirePropertyChanged("BesznyelvHelye");
            FirePropertyChanged("BesznyelvFoka");
            FirePropertyChanged("BesznyelvFokNev");
            FirePropertyChanged("BesznyelvTipus");
            FirePropertyChanged("BesznyelvSzakirany");
        }

        /// <summary>
        /// Keeps the edits in m_Record and drops the snapshot; m_InEditMode is unchanged.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
        }

        /// <summary>
        /// IDataErrorInfo lookup used by bindings; only BesznyelvNev can return a message.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }

        /// <summary>
        /// Only the language name is checked. No notification fires here, so bindings show a
        /// message only when they next read the indexer.
        /// </summary>
        public new bool IsValid()
        {
            return (String.IsNullOrEmpty(IsValid("BesznyelvNev")));
        }

        private string IsValid(string propertyName)
        {
            string ret = null;
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "BesznyelvNev":
                        // The checks stop at the first message, in this order: empty name, unknown
                        // name, then duplicate.
                        if (string.IsNullOrEmpty(BesznyelvNev)) {
                            ret = "A nyelv megadása kötelező!";
                        }
                        else {
                            // Only after this check passes is the duplicate check run, using the
                            // id resolved by the BesznyelvNev setter.
                            if (!dbclient.NyelvExists(BesznyelvNev, false, 0))
                            {
                                ret = "Nem létező nyelv!";
                            }
                            else {
                                // New records are always checked; an existing record only when its
                                // language differs from the one it had when editing began.
                                if ((m_UjBesznyelv || (m_Cache != null && m_Cache.nyelv_azon != NyelvAzon))
                                    && dbclient.DolgBesznyelvExists(m_Record.dolg_kod, NyelvAzon))
                                {
                                    ret = "Ezt a nyelvet már hozzárendelte a dolgozóhoz!";
                                }
                            }
                        }
                        break;
                }
            }
            return (ret);
        }

        public string Error
        {
            get { throw new NotImplementedException(); }
        }

    }
}
