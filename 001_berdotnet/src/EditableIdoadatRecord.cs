/*
 * Wraps one daily time record (Idoadat) for data-bound editing: properties read and write the
 * record's fields and raise change notifications for the display properties derived from them,
 * while each code field and its display name are kept in step through lookups on the data
 * provider. Setting the actual day kind (TenyFajta) or the actual hours (Tenyora) cascades into
 * resetting or recomputing overtime, standby and absence hours through OraChange. BeginEdit
 * snapshots the record into a cache that CancelEdit copies back, and EndEdit drops the cache and
 * re-syncs the names. The IDataErrorInfo indexer checks required codes, leave-day limits, and that
 * overtime or standby plus absence hours add up to the gap between actual and planned hours.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;


namespace berdotnet
{
    /// <summary>
    /// Editable wrapper around one Idoadat day record. BeginEdit snapshots the record, CancelEdit
    /// copies the snapshot back, and IDataErrorInfo reports per-property messages for data-bound
    /// editing.
    /// </summary>
    public class EditableIdoadatRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// The wrapped record; the property setters write straight into it, so whoever passed it in
        /// sees the edits.
        /// </summary>
        Idoadat m_Record;
        /// <summary>
        /// Snapshot taken by BeginEdit; it is null before the first BeginEdit and again after
        /// EndEdit or CancelEdit.
        /// </summary>
        Idoadat m_Cache;
        /// <summary>
        /// Premium entries loaded for the record's employee and date; VanPotlek, Potlekora,
        /// PotlekSzoveg and the "*" suffix of TenyFajtaRovidNev all read this list.
        /// </summary>
        List<Idopotlek> m_Potlekok;
        /// <summary>
        /// Data provider used for the calendar, premium and code/name lookups; the name setters and
        /// EndEdit call it as well, so it must stay usable for the object's lifetime.
        /// </summary>
        berdataprovider dbclient = null;

        bool m_Selected = false;
        /// <summary>
        /// Display-name caches for the three code fields; each holds a name only while TenyFajta
        /// has the matching kind (6, 4 or 5), and is empty otherwise.
        /// </summary>
        string m_TenyTbNev = string.Empty;
        string m_TenySzabtipNev = string.Empty;
        string m_TenyFiztavNev = string.Empty;
        bool m_VanEUOra = false;
        /// <summary>
        /// Number of days that may still be taken from the selected leave type; when null, the
        /// leave-day limit check in IsValid is skipped.
        /// </summary>
        int? m_KivehetoSzabNap = null;
        /// <summary>
        /// Number of selected days that the leave-day limit check counts; it starts at one.
        /// </summary>
        int m_KijeloltNap = 1;
        short m_hetiora = 0;
        string m_AlkKar = string.Empty;
        short m_tbnaptartipus = 0;
        /// <summary>
        /// Leave-type code the record had when wrapped; IsValid compares it with the current code
        /// to decide whether one selected day is already covered.
        /// </summary>
        string m_eredetiszabtipkod = string.Empty;
        bool m_TobbKulonbozoBeosztasutRogzitEgyszerre = false;

        /// <summary>
        /// Creates an empty record with no provider lookups, so AlkKar stays empty and the name
        /// properties use the non-"X" code tables.
        /// </summary>
        public EditableIdoadatRecord(berdataprovider DBClient, short hetiora)
        {
            dbclient = DBClient;
            m_Record = new Idoadat();
            m_TenyTbNev = string.Empty;
            m_TenySzabtipNev = string.Empty;
            m_VanEUOra = false;
            m_hetiora = hetiora;
            m_Potlekok = new List<Idopotlek>();
            m_TenyFiztavNev = string.Empty;
            m_AlkKar = string.Empty;
        }

        public EditableIdoadatRecord(berdataprovider DBClient, int dolgalkid, DateTime datum, short idotipus, short hetiora)
        {
            dbclient = DBClient;
            m_Record = new Idoadat();
            m_hetiora = hetiora;
            m_Record.datum = datum;
            m_Record.dolg_alk_id = dolgalkid;
            m_Record.idotipus = idotipus;
            // The initial actual day kind comes from the calendar day type, with Unnep mapped to
            // kind 3 and every other type copied as is.
            m_tbnaptartipus = dbclient.TbNaptarNapTipus(datum);
            m_Record.tenyfajta = m_tbnaptartipus == (short)NaptipusClass.Unnep ? (short)3 : m_tbnaptartipus;
            m_TenyTbNev = string.Empty;
            m_TenySzabtipNev = string.Empty;
            m_TenyFiztavNev = string.Empty;
            m_VanEUOra = dbclient.EUOraLetezik(dolgalkid, datum);
            m_AlkKar = dbclient.GetAlkKarForDolgAlk(dolgalkid);
            m_eredetiszabtipkod = m_Record.tenyszabtipkod == null ? string.Empty : m_Record.tenyszabtipkod;

            // Premiums are loaded only after the employee and date are set on the record, because
            // both are the lookup keys.
            m_Potlekok = dbclient.GetIdopotlekForDolgAlkDatum(m_Record.dolg_alk_id, m_Record.datum);

            // A null absence is turned into zero so Hianyzas and the validation sums start from a
            // value rather than null.
            if (m_Record.hianyzas == null)
                m_Record.hianyzas = 0;
        }

        /// <summary>
        /// Wraps an existing record by reference and rebuilds the cached names only for the code
        /// that matches its kind, e.g. a record of kind 4 with leave code set gets its leave-type
        /// name looked up, while its time-code and paid-absence names stay empty.
        /// </summary>
        public EditableIdoadatRecord(berdataprovider DBClient, Idoadat idoadat, short hetiora)
        {
            dbclient = DBClient;
            m_Record = idoadat;
            m_hetiora = hetiora;
            m_TenyTbNev = m_Record.tenyfajta == 6 ? (string.IsNullOrWhiteSpace(m_Record.tenytbkod) ? string.Empty : dbclient.IdokodNev(m_Record.tenytbkod)) : string.Empty;
            m_TenySzabtipNev = m_Record.tenyfajta == 4 ? (string.IsNullOrWhiteSpace(m_Record.tenyszabtipkod) ? string.Empty : dbclient.SzabtipNev(m_Record.tenyszabtipkod)) : string.Empty;
            m_TenyFiztavNev = m_Record.tenyfajta == 5 ? (string.IsNullOrWhiteSpace(m_Record.tenyfiztav) ? string.Empty : dbclient.FiztavNev(m_Record.tenyfiztav)) : string.Empty;
            m_VanEUOra = dbclient.EUOraLetezik(m_Record.dolg_alk_id, m_Record.datum);
            m_Potlekok = dbclient.GetIdopotlekForDolgAlkDatum(m_Record.dolg_alk_id, m_Record.datum);
            // Kept as loaded, possibly null, for the leave-day comparison in IsValid.
            m_eredetiszabtipkod = m_Record.tenyszabtipkod;
            m_AlkKar = dbclient.GetAlkKarForDolgAlk(idoadat.dolg_alk_id);
            m_tbnaptartipus = dbclient.TbNaptarNapTipus(m_Record.datum);

            if (m_Record.hianyzas == null)
                m_Record.hianyzas = 0;
        }

        public Idoadat Record { get { return m_Record; } }
        public Idoadat Cache { get { return m_Cache; } }

        public int DolgAlkId { get { return m_Record.dolg_alk_id; } }
        public string AlkKar { get { return m_AlkKar; } }

        /// <summary>
        /// Stored flag with change notification; in the constructors it comes from the provider's
        /// lookup for the employee and date.
        /// </summary>
        public bool VanEUOra
        {
            get { return m_VanEUOra; }
            set { if (m_VanEUOra != value) { m_VanEUOra = value; FirePropertyChanged("VanEUOra"); } }
        }

        public bool TobbKulonbozoBeosztasutRogzitEgyszerre
        {
            get { return m_TobbKulonbozoBeosztasutRogzitEgyszerre; }
            set { if (m_TobbKulonbozoBeosztasutRogzitEgyszerre != value) { m_TobbKulonbozoBeosztasutRogzitEgyszerre = value; FirePropertyChanged("TobbKulonbozoBeosztasutRogzitEgyszerre"); } }
        }

        public int? KivehetoSzabNap
        {
            get { return m_KivehetoSzabNap; }
            // The leave-type code and name are also announced because their validation messages
            // depend on this limit, so bound views re-read them.
            set { if (m_KivehetoSzabNap != value) { m_KivehetoSzabNap = value; FirePropertyChanged("KivehetoSzabNap"); FirePropertyChanged("TenySzabtipKod"); FirePropertyChanged("TenySzabtipNev"); } }
        }
        public int KijeloltNap
        {
            get { return m_KijeloltNap; }
            set { if (m_KijeloltNap != value) { m_KijeloltNap = value; FirePropertyChanged("KijeloltNap"); } }
        }

        /// <summary>
        /// Reads Count without a null check, so the list must be non-null whenever this is read.
        /// </summary>
        public bool VanPotlek { get { return (m_Potlekok.Count > 0); } }

        public List<Idopotlek> Potlekok
        {
            get { return m_Potlekok; }
            // The short kind name is announced too because it gets a "*" suffix when premiums
            // exist.
            set { m_Potlekok = value; FirePropertyChanged("Potlekok"); FirePropertyChanged("VanPotlek"); FirePropertyChanged("TenyFajtaRovidNev"); }
        }

        public decimal Potlekora
        {
            get
            {
                if (m_Potlekok == null)
                    return decimal.Zero;
                else
                    return m_Potlekok.Select(p => p.potlek_ora).Sum();
            }
        }

        public short Hetiora { get { return m_hetiora; } }

        /// <summary>
        /// Changing the list in place (adding, removing or editing entries) raises no notification,
        /// so callers must call this afterwards to refresh the totals and flag.
        /// </summary>
        public void PotlekoraSzamol()
        {
            FirePropertyChanged("Potlekora");
            FirePropertyChanged("PotlekSzoveg");
            FirePropertyChanged("VanPotlek");
        }

        public string PotlekSzoveg
        {
            get
            {
                if (m_Potlekok == null) return "";

                if (m_Potlekok.Count == 0) return "";

                // Formats the premium-hour total with at most two decimals and a leading zero,
                // e.g. entries of 1.5 and 1 give "2.5", and a single 0.25 gives "0.25".
                return m_Potlekok.Select(p => p.potlek_ora).Sum().ToString("#0.##");
            }
        }

        /// <summary>
        /// Reads a program-wide setting rather than anything in this record.
        /// </summary>
        public bool RogzitEUOrat { get { return prgvar.CegAltPar.RogzitEUOrat == 1; } }

        public DateTime Datum
        {
            get { return m_Record.datum; }
            // NapSorsz is derived from the date's day of month, so it is announced together with
            // Datum.
            set { if (m_Record.datum != value) { m_Record.datum = value; FirePropertyChanged("Datum"); FirePropertyChanged("NapSorsz"); } }
        }
        /// <summary>
        /// The getter uses .Value, so a record whose tenyfajta is null throws here.
        /// </summary>
        public short TenyFajta
        {
            get { return m_Record.tenyfajta.Value; }
            set
            {
                // The kind is written first because the setters called below (code fields, Tenyora
                // and OraChange) branch on the new kind.
                m_Record.tenyfajta = value;
                // Clearing a code through its property also rebuilds and announces the matching
                // display name.
                if (m_Record.tenyfajta != 6) { TenyTbKod = string.Empty; }
                if (m_Record.tenyfajta != 4) { TenySzabtipKod = string.Empty; }
                if (m_Record.tenyfajta != 5) { TenyFiztav = string.Empty; }

                if (m_Record.tenyfajta == 0 || m_Record.tenyfajta == 4 || m_Record.tenyfajta == 5 || m_Record.tenyfajta == 11 || m_Record.tenyfajta == 12)
                {
                    // Only an unset or zero hour count is defaulted, to a fifth of the weekly
                    // hours, e.g. 40 weekly hours give 8; an existing nonzero value is kept.
                    if (!m_Record.tenyora.HasValue || m_Record.tenyora.Value == decimal.Zero)
                    {
                        this.Tenyora = (decimal)m_hetiora / 5;
                    }
                }
                else
                {
                    // For every other kind the hours are zeroed, which through the Tenyora setter
                    // does not trigger OraChange because the kind is no longer an hour-taking one.
                    this.Tenyora = decimal.Zero;
                }

                // Kinds outside 0, 11 and 12 carry no overtime, standby or absence, so those
                // fields are reset and the premium list is emptied in place.
                if (m_Record.tenyfajta != 0 && m_Record.tenyfajta != 11 && m_Record.tenyfajta != 12)
                {
                    Tulmunka = decimal.Zero;
                    Tulora100 = decimal.Zero;
                    Tulora50 = decimal.Zero;

                    Allasido = decimal.Zero;
                    Allasido0 = decimal.Zero;
                    AllasidoEgy = decimal.Zero;
                    Hianyzas = decimal.Zero;
                    // Clear mutates the list without raising notifications; the calls below do not
                    // include Potlekora or PotlekSzoveg.
                    Potlekok.Clear();
                }
                FirePropertyChanged("TenyFajta");
                FirePropertyChanged("TenyFajtaNev");
                FirePropertyChanged("TenyFajtaRovidNev");
                FirePropertyChanged("FejlecFajta");
                FirePropertyChanged("TenySzovegFajta");
                FirePropertyChanged("TenyTbBeker");
                FirePropertyChanged("TenySzabtipBeker");
                FirePropertyChanged("TenyFiztavBeker");
                FirePropertyChanged("TenyTbKod");
                FirePropertyChanged("TenyTbNev");
                FirePropertyChanged("TenySzabtipKod");
                FirePropertyChanged("TenySzabtipNev");
                FirePropertyChanged("OraBeker");
                FirePropertyChanged("IsMunkanap");
                FirePropertyChanged("TenyFiztav");
                FirePropertyChanged("TenyFiztavNev");
                FirePropertyChanged("Hianyzas");
            }
        }

        /// <summary>
        /// Looks up the long name of the actual kind in one of two global code tables, chosen by
        /// whether AlkKar is "X"; the first match wins and an unknown kind yields an empty string.
        /// </summary>
        public string TenyFajtaNev
        {
            get {
                string fajtanev = "";

                if (m_AlkKar == "X"){
                    foreach (KodTablaClass k in prgvar.IdoadatNapTipusokX)
                    {
                        if (k.Kod == m_Record.tenyfajta)
                        {
                            fajtanev = k.Nev;
                            break;
                        }
                    }
                }
                else
                {
                    foreach (KodTablaClass k in prgvar.IdoadatNapTipusok)
                    {
                        if (k.Kod == m_Record.tenyfajta)
                        {
                            fajtanev = k.Nev;
                            break;
                        }
                    }
                }

                return fajtanev;
            }
        }

        /// <summary>
        /// Same lookup as TenyFajtaNev but for the planned kind (tervfajta).
        /// </summary>
        public string TervFajtaNev
        {
            get
            {
                string fajtanev = "";

                if (m_AlkKar == "X")
                {
                    foreach (KodTablaClass k in prgvar.IdoadatNapTipusokX)
                    {
                        if (k.Kod == m_Record.tervfajta)
                        {
                            fajtanev = k.Nev;
                            break;
                        }
                    }
                }
                else
                {
                    foreach (KodTablaClass k in prgvar.IdoadatNapTipusok)
                    {
                        if (k.Kod == m_Record.tervfajta)
                        {
                            fajtanev = k.Nev;
                            break;
                        }
                    }
                }

                return fajtanev;
            }
        }

        /// <summary>
        /// Short-name version of the lookup, with "*" appended when premiums exist, e.g. a kind
        /// with short name "M" and one premium entry shows "M*".
        /// </summary>
        public string TenyFajtaRovidNev 
        {
            get 
            {
                string fajtanev = "";

                if (m_AlkKar == "X")
                {
                    foreach (KodTablaClass k in prgvar.IdoadatNapTipusokRovidX)
                    {
                        if (k.Kod == m_Record.tenyfajta)
                        {
                            fajtanev = k.Nev;
                            break;
                        }
                    }
                }
                else
                {
                    foreach (KodTablaClass k in prgvar.IdoadatNapTipusokRovid)
                    {
                        if (k.Kod == m_Record.tenyfajta)
                        {
                            fajtanev = k.Nev;
                            break;
                        }
                    }
                }
                
                return fajtanev + (VanPotlek ? "*" : ""); 
            }
        }

        public string TenyTbKod
        {
            get { return m_Record.tenytbkod; }
            // After the code is stored, the name is looked up only for kind 6 with a non-blank
            // code, otherwise it is cleared; setting an equal value does nothing.
            set { if (m_Record.tenytbkod != value) { m_Record.tenytbkod = value; m_TenyTbNev = m_Record.tenyfajta == 6 ? (string.IsNullOrWhiteSpace(m_Record.tenytbkod) ? string.Empty : dbclient.IdokodNev(m_Record.tenytbkod)) : string.Empty; FirePropertyChanged("TenyTbKod"); FirePropertyChanged("TenyTbNev"); FirePropertyChanged("TenyTbNevBeker"); } }
        }

        public string TenyTbNev
        {
            get { return m_TenyTbNev; }
            // The reverse direction: a non-blank name is translated to its code through the
            // provider, while a blank name leaves the stored code unchanged.
            set { if (m_TenyTbNev != value) { m_TenyTbNev = value; if (!string.IsNullOrWhiteSpace(m_TenyTbNev)) m_Record.tenytbkod = dbclient.IdokodAzon(m_TenyTbNev); FirePropertyChanged("TenyTbNev"); FirePropertyChanged("TenyTbKod"); } }
        }
        /// <summary>
        /// True while no time code is stored, so the name field can be shown as still to be filled.
        /// </summary>
        public bool TenyTbNevBeker
        {
            get { return string.IsNullOrWhiteSpace(m_Record.tenytbkod); }
        }

        public bool TenyTbBeker
        {
            get { return m_Record.tenyfajta == 6; }
        }

        public string TenySzabtipKod
        {
            get { return m_Record.tenyszabtipkod; }
            // Besides the name, TenySzovegFajta is announced because it depends on the leave-type
            // code.
            set { if (m_Record.tenyszabtipkod != value) { m_Record.tenyszabtipkod = value; m_TenySzabtipNev = m_Record.tenyfajta == 4 ? (string.IsNullOrWhiteSpace(m_Record.tenyszabtipkod) ? string.Empty : dbclient.SzabtipNev(m_Record.tenyszabtipkod)) : string.Empty; FirePropertyChanged("TenySzabtipKod"); FirePropertyChanged("TenySzabtipNev"); FirePropertyChanged("TenySzabtipNevBeker"); FirePropertyChanged("TenySzovegFajta"); } }
        }

        public string TenySzabtipNev
        {
            get { return m_TenySzabtipNev; }
            // A non-blank name is mapped back to its leave-type code; a blank name keeps the
            // current code.
            set { if (m_TenySzabtipNev != value) { m_TenySzabtipNev = value; if (!string.IsNullOrWhiteSpace(m_TenySzabtipNev)) m_Record.tenyszabtipkod = dbclient.SzabtipAzon(m_TenySzabtipNev); FirePropertyChanged("TenySzabtipNev"); FirePropertyChanged("TenySzabtipKod"); } }
        }

        public bool TenySzabtipNevBeker
        {
            get { return string.IsNullOrWhiteSpace(m_Record.tenyszabtipkod); }
        }

        public bool TenySzabtipBeker
        {
            get { return m_Record.tenyfajta == 4; }
        }

        public string TenyFiztav
        {
            get { return m_Record.tenyfiztav; }
            // The paid-absence name is looked up only for kind 5 with a non-blank code.
            set { if (m_Record.tenyfiztav != value) { m_Record.tenyfiztav = value; m_TenyFiztavNev = m_Record.tenyfajta == 5 ? (string.IsNullOrWhiteSpace(m_Record.tenyfiztav) ? string.Empty : dbclient.FiztavNev(m_Record.tenyfiztav)) : string.Empty; FirePropertyChanged("TenyFiztav"); FirePropertyChanged("TenyFiztavNev"); FirePropertyChanged("TenyFiztavNevBeker"); } }
        }

        public string TenyFiztavNev
        {
            get { return m_TenyFiztavNev; }
            // A non-blank name is mapped back to its paid-absence code; a blank name keeps the
            // current code.
            set { if (m_TenyFiztavNev != value) { m_TenyFiztavNev = value; if (!string.IsNullOrWhiteSpace(m_TenyFiztavNev)) m_Record.tenyfiztav = dbclient.FiztavAzon(m_TenyFiztavNev); FirePropertyChanged("TenyFiztavNev"); FirePropertyChanged("TenyFiztav"); } }
        }
        public bool TenyFiztavNevBeker
        {
            get { return string.IsNullOrWhiteSpace(m_Record.tenyfiztav); }
        }
        public bool TenyFiztavBeker
        {
            get { return m_Record.tenyfajta == 5; }
        }
        /// <summary>
        /// Day of month of the record's date, e.g. 1 to 31.
        /// </summary>
        public int NapSorsz =>  m_Record.datum.Day;

        public bool Selected { get { return m_Selected; } 
            set 
            { 
                if (m_Selected != value) 
                { 
                    m_Selected = value; 
                    FirePropertyChanged("Selected");
                    // The header kind depends on selection, so it is announced with Selected.
                    FirePropertyChanged("FejlecFajta");
                } 
            } 
        }

        /// <summary>
        /// Selection takes priority over the record's kind; otherwise kind 4 with leave code "04"
        /// maps to 44 and every other case returns the kind itself, throwing if the kind is null.
        /// </summary>
        public short FejlecFajta 
        {
            get
            {
                if (m_Selected)
                    return (short)FejlecFajtak.Kijelolt; //valami kapjon más háttérszínt
                else if ((m_Record.tenyfajta == 4) && (m_Record.tenyszabtipkod == "04"))
                    return 44; //betegszabadság esetén is azt a hátteret kapja
                else
                    return m_Record.tenyfajta.Value;
            }
        }

        /// <summary>
        /// Same mapping as FejlecFajta without the selection case.
        /// </summary>
        public short TenySzovegFajta
        {
            get
            {
                if ((m_Record.tenyfajta == 4) && (m_Record.tenyszabtipkod == "04"))
                    return 44; //betegszabadság esetén is azt a hátteret kapja
                else
                    return m_Record.tenyfajta.Value;
            }
        }
        public decimal Tenyora {
            // Uses .Value, so reading it while tenyora is null throws.
            get { return m_Record.tenyora.Value; }
            set
            {
                // An equal value returns early, so OraChange does not run and no notifications are
                // raised.
                if (m_Record.tenyora == value)
                    return;
                m_Record.tenyora = value;

                FirePropertyChanged("Tenyora");
                FirePropertyChanged("OraSzoveg");
                FirePropertyChanged("OraSzovegRovid");

                // Only the hour-taking kinds recompute the dependent hours; the list matches
                // OraBeker.
                if (m_Record.tenyfajta == 0 || m_Record.tenyfajta == 4 || m_Record.tenyfajta == 5 || m_Record.tenyfajta == 11 || m_Record.tenyfajta == 12)
                    OraChange();
            }
        }
        public decimal Tervora { get { return m_Record.tervora.Value; } }

        public decimal? Tulora100
        {
            get { return m_Record.tulora100; }
            set
            { 
                // Tulora100, Tulora50 and Tulmunka announce one another because the overtime
                // validation message is shared by all three.
                if (m_Record.tulora100 != value) 
                { 
                    m_Record.tulora100 = value; 
                    FirePropertyChanged("Tulora100"); 
                    FirePropertyChanged("Tulora50"); 
                    FirePropertyChanged("Tulmunka"); 
                    FirePropertyChanged("VanTulora100"); 
                    FirePropertyChanged("Tulora100Szoveg"); 

                } 
            }
        }
        /// <summary>
        /// True only for a non-null, nonzero value.
        /// </summary>
        public bool VanTulora100 { get { return ((m_Record.tulora100.HasValue) && (m_Record.tulora100 != decimal.Zero)); } }
        /// <summary>
        /// Empty only when the value is null; a zero value still shows the label with "0".
        /// </summary>
        public string Tulora100Szoveg
        {
            get 
            {
                if (m_Record.tulora100.HasValue)
                {
                    return "Túlóra 100%:" + m_Record.tulora100.Value.ToString("#0.##");
                }
                else
                {
                    return "";
                }
            }
        }

        public decimal? Tulora50
        {
            get { return m_Record.tulora50; }
            set { if (m_Record.tulora50 != value) { m_Record.tulora50 = value; FirePropertyChanged("Tulora100"); FirePropertyChanged("Tulora50"); FirePropertyChanged("Tulmunka"); FirePropertyChanged("Tulora50Szoveg"); } }
        }
        public bool VanTulora50 { get { return ((m_Record.tulora50.HasValue) && (m_Record.tulora50 != decimal.Zero)); } }
        public string Tulora50Szoveg
        {
            get
            {
                if (m_Record.tulora50.HasValue)
                {
                    return "Túlóra 50%:" + m_Record.tulora50.Value.ToString("#0.##");
                }
                else
                {
                    return "";
                }
            }
        }
        public decimal? Tulmunka
        {
            get { return m_Record.tulmunka; }
            set { if (m_Record.tulmunka != value) { m_Record.tulmunka = value; FirePropertyChanged("Tulora100"); FirePropertyChanged("Tulora50"); FirePropertyChanged("Tulmunka"); FirePropertyChanged("VanTulmunka"); FirePropertyChanged("TulmunkaSzoveg"); } }
        }
        public bool VanTulmunka { get { return ((m_Record.tulmunka.HasValue) && (m_Record.tulmunka != decimal.Zero)); } }
        public string TulmunkaSzoveg
        {
            get
            {
                if (m_Record.tulmunka.HasValue)
                {
                    return "Túlmunka:" + m_Record.tulmunka.Value.ToString("#0.##");
                }
                else
                {
                    return "";
                }
            }
        }
        public decimal? Allasido0
        {
            get { return m_Record.allasido0; }
            // Each standby setter also announces the other standby fields and Hianyzas, since the
            // four share one validation sum.
            set { if (m_Record.allasido0 != value) { m_Record.allasido0 = value; FirePropertyChanged("Allasido0"); FirePropertyChanged("Allasido"); FirePropertyChanged("AllasidoEgy"); FirePropertyChanged("Hianyzas"); FirePropertyChanged("VanAllasido"); FirePropertyChanged("AllasidoSzoveg"); }  }
        }

        public decimal? AllasidoEgy
        {
            get { return m_Record.allasidoegy; }
            set { if (m_Record.allasidoegy != value) { m_Record.allasidoegy = value; FirePropertyChanged("Allasido0"); FirePropertyChanged("Allasido"); FirePropertyChanged("AllasidoEgy"); FirePropertyChanged("Hianyzas"); FirePropertyChanged("VanAllasido"); FirePropertyChanged("AllasidoSzoveg"); }  }
        }

        public decimal? Allasido { 
            get 
            { 
                return m_Record.allasidonormal; 
            } 
            set 
            { 
                if (m_Record.allasidonormal != value) 
                { 
                    m_Record.allasidonormal = value; 
                    FirePropertyChanged("Allasido"); 
                    FirePropertyChanged("Allasido0"); 
                    FirePropertyChanged("AllasidoEgy"); 
                    FirePropertyChanged("Hianyzas"); 
                    FirePropertyChanged("VanAllasido");
                    FirePropertyChanged("AllasidoSzoveg");
                } 
            } 
        }
        /// <summary>
        /// True when any of the three standby fields is non-null and nonzero.
        /// </summary>
        public bool  VanAllasido
        {
            get
            {
                return (( m_Record.allasidonormal.HasValue) && ( m_Record.allasidonormal.Value != decimal.Zero)) ||
                       (( m_Record.allasidoegy.HasValue) && ( m_Record.allasidoegy.Value != decimal.Zero)) ||
                       (( m_Record.allasido0.HasValue) && ( m_Record.allasido0.Value != decimal.Zero));
            }
            
        }

        public string AllasidoSzoveg
        {
            get
            {
                // Shows the total of the three standby fields once any of them has a value, e.g.
                // 1.5 and 0.5 give "Állasidő:2", and values that are all zero still show the
                // label.
                if ( m_Record.allasidonormal.HasValue ||  m_Record.allasido0.HasValue ||  m_Record.allasidoegy.HasValue)
                {
                    decimal allasido = ( m_Record.allasidonormal.HasValue ?  m_Record.allasidonormal.Value : decimal.Zero) +
                                      ( m_Record.allasido0.HasValue ?  m_Record.allasido0.Value : decimal.Zero) +
                                      ( m_Record.allasidoegy.HasValue ?  m_Record.allasidoegy.Value : decimal.Zero);
                    return "Állasidő:" + allasido.ToString("#0.##");
                }
                else
                {
                    return "";
                }
            }
        }

        public decimal? Hianyzas
        {
            get { return m_Record.hianyzas; }
            // Absence shares the standby validation sum, so the standby fields are announced with
            // it.
            set { if (m_Record.hianyzas != value) { m_Record.hianyzas = value; FirePropertyChanged("Allasido"); FirePropertyChanged("Allasido0"); FirePropertyChanged("AllasidoEgy"); FirePropertyChanged("Hianyzas"); FirePropertyChanged("VanHianyzas"); FirePropertyChanged("HianyzasSzoveg"); } }
        }

        /// <summary>
        /// True only for a non-null, nonzero absence.
        /// </summary>
        public bool VanHianyzas { get { return ((m_Record.hianyzas.HasValue) && (m_Record.hianyzas != decimal.Zero)); } }
        public string HianyzasSzoveg
        {
            get
            {
                if (m_Record.hianyzas.HasValue)
                {
                    return "Hianyzás:" + m_Record.hianyzas.Value.ToString("#0.##");
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Splits the gap between actual and planned hours into overtime or standby, e.g. planned 8
        /// and actual 10 give 2 overtime and 0 standby, while actual 6 gives 0 overtime and 2
        /// standby; a null tenyora makes the comparison false, so the standby becomes null.
        /// </summary>
        public void OraChange()
        {
            decimal? tulmunka = decimal.Zero;
            decimal? allasido = decimal.Zero;
            // Uses .Value, so a record without planned hours throws here.
            decimal tervora = m_Record.tervora.Value;

            if (m_Record.tenyora >= tervora)
            {
                tulmunka = m_Record.tenyora - tervora;
                allasido = decimal.Zero;
            }
            else
            {
                allasido = tervora - m_Record.tenyora;
                tulmunka = decimal.Zero;
            }

            // Only kinds 0, 11 and 12 write the results; for kinds 4 and 5 the method only raises
            // notifications.
            if (m_Record.tenyfajta == 0 || m_Record.tenyfajta == 11 || m_Record.tenyfajta == 12)
            {
                Tulmunka = tulmunka;

                // All three standby fields are zeroed first so that only the one chosen by the
                // setting below holds the shortfall.
                Allasido = decimal.Zero;
                AllasidoEgy = decimal.Zero;
                Allasido0 = decimal.Zero;

                // The company setting picks the standby field: 0 fills Allasido, 1 fills
                // Allasido0, 2 fills AllasidoEgy, and any other value leaves all three at zero.
                switch (prgvar.CegAltPar.Allasido)
                {
                    case 0:
                        Allasido = allasido;
                        break;
                    case 1:
                        Allasido0 = allasido;
                        break;
                    case 2:
                        AllasidoEgy = allasido;
                        break;
                    default:
                        break;
                }

                // The percentage overtime fields and absence are reset, so the whole surplus sits
                // in Tulmunka and the whole shortfall in one standby field.
                Tulora100 = decimal.Zero;
                Tulora50 = decimal.Zero;

                Hianyzas = decimal.Zero;
            }

            // Announced again even when the setters above found no change, so bound views re-read
            // their values and validation messages.
            FirePropertyChanged("Allasido");
            FirePropertyChanged("Allasido0");
            FirePropertyChanged("AllasidoEgy");
            FirePropertyChanged("Hianyzas");
            FirePropertyChanged("Tulmunka");
            FirePropertyChanged("Tulora100");
            FirePropertyChanged("Tulora50");
        }
        public string OraSzoveg
        {
            get {
                // Null and zero hours both display as empty; otherwise at most two decimals are
                // shown, e.g. 7.5 gives "Órák:7.5".
                if (m_Record.tenyora.HasValue && m_Record.tenyora != decimal.Zero)
                {
                    return "Órák:" + m_Record.tenyora.Value.ToString("#0.##");
                }
                else
                {
                    return "";
                }
            }
        }

        public string OraSzovegRovid
        {
            get
            {
                if (m_Record.tenyora.HasValue && m_Record.tenyora != decimal.Zero)
                {
                    return m_Record.tenyora.Value.ToString("#0.##");
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Planned hours with a unit suffix, e.g. 8 gives "8 óra"; null or zero gives an empty
        /// string.
        /// </summary>
        public string TervOraSzovegRovid
        {
            get
            {
                if (m_Record.tervora.HasValue && m_Record.tervora != decimal.Zero)
                {
                    return m_Record.tervora.Value.ToString("#0.##") + " óra";
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Kinds that take an hour count; the same set is used in the TenyFajta setter and in the
        /// Tenyora setter.
        /// </summary>
        public bool OraBeker
        {
            get { return  m_Record.tenyfajta == 0 || m_Record.tenyfajta == 4 || m_Record.tenyfajta == 5 || m_Record.tenyfajta == 11 || m_Record.tenyfajta == 12; }
        }

        /// <summary>
        /// Kinds that take overtime, standby and absence; the same set gates OraChange and the sum
        /// checks in IsValid.
        /// </summary>
        public bool IsMunkanap
        {
            get { return m_Record.tenyfajta == 0 ||  m_Record.tenyfajta == 11 || m_Record.tenyfajta == 12; }
        }

        /// <summary>
        /// A field-by-field copy of the record so that CancelEdit can restore it. A field left out
        /// of this list is not copied and is not restored by a cancel.
        /// </summary>
        public override void BeginEdit()
        {
            m_Cache = new Idoadat()
            {
                dolg_alk_id = m_Record.dolg_alk_id,
                datum = m_Record.datum,
                idotipus = m_Record.idotipus,
                tervfajta = m_Record.tervfajta,
                tervora = m_Record.tervora,
                tervszabtipkod = m_Record.tervszabtipkod,
                tervtbkod = m_Record.tervtbkod,
                tenyfajta = m_Record.tenyfajta,
                tenyora = m_Record.tenyora,
                tenyszabtipkod = m_Record.tenyszabtipkod,
                tenytbkod = m_Record.tenytbkod,
                tulora100 = m_Record.tulora100,
                tulora50 = m_Record.tulora50,
                tulmunka = m_Record.tulmunka,
                allasidonormal = m_Record.allasidonormal,
                vasarnapipotlek = m_Record.vasarnapipotlek,
                potlek100 = m_Record.potlek100,
                potlek50 = m_Record.potlek50,
                tenyfiztav = m_Record.tenyfiztav,
                tervfiztav = m_Record.tervfiztav,
                hianyzas = m_Record.hianyzas,
                allasido0 = m_Record.allasido0,
                allasidoegy = m_Record.allasidoegy,
            };
        }

        public override void CancelEdit()
        {
            // The snapshot's fields are copied back into the record object, so outside references
            // to Record see the restored values. BeginEdit must come first.
            m_Record.dolg_alk_id = m_Cache.dolg_alk_id;
            // Fields are assigned directly rather than through the property setters, so no cascade
            // (OraChange, clearing codes, resetting hours) runs during the restore.
            m_Record.datum = m_Cache.datum;
            m_Record.idotipus = m_Cache.idotipus;
            m_Record.tervfajta = m_Cache.tervfajta;
            m_Record.tervora = m_Cache.tervora;
            m_Record.tervszabtipkod = m_Cache.tervszabtipkod;
            m_Record.tervtbkod = m_Cache.tervtbkod;
            m_Record.tenyfajta = m_Cache.tenyfajta;
            m_Record.tenyora = m_Cache.tenyora;
            m_Record.tenyszabtipkod = m_Cache.tenyszabtipkod;
            m_Record.tenytbkod = m_Cache.tenytbkod;
            m_Record.tulora100 = m_Cache.tulora100;
            m_Record.tulora50 = m_Cache.tulora50;
            m_Record.tulmunka = m_Cache.tulmunka;
            m_Record.allasidonormal = m_Cache.allasidonormal;
            m_Record.vasarnapipotlek = m_Cache.vasarnapipotlek;
            m_Record.potlek100 = m_Cache.potlek100;
            m_Record.potlek50 = m_Cache.potlek50;
            m_Record.tenyfiztav = m_Cache.tenyfiztav;
            m_Record.tervfiztav = m_Cache.tervfiztav;
            m_Record.hianyzas = m_Cache.hianyzas;
            m_Record.allasido0 = m_Cache.allasido0;
            m_Record.allasidoegy = m_Cache.allasidoegy;
            // The cache is released, so a second CancelEdit without a new BeginEdit would
            // dereference null.
            m_Cache = null;
            // The name caches are rebuilt from the restored codes by writing the fields directly,
            // which avoids the name setters' reverse lookup overwriting the codes.
            m_TenyTbNev = m_Record.tenyfajta == 6 ? (string.IsNullOrWhiteSpace(m_Record.tenytbkod) ? string.Empty : dbclient.IdokodNev(m_Record.tenytbkod)) : string.Empty;
            m_TenySzabtipNev = m_Record.tenyfajta == 4 ? (string.IsNullOrWhiteSpace(m_Record.tenyszabtipkod) ? string.Empty : dbclient.SzabtipNev(m_Record.tenyszabtipkod)) : string.Empty;
            m_TenyFiztavNev = m_Record.tenyfajta == 5 ? (string.IsNullOrWhiteSpace(m_Record.tenyfiztav) ? string.Empty : dbclient.FiztavNev(m_Record.tenyfiztav)) : string.Empty;

            //A cachelt értékek visszaállitása
            FirePropertyChanged("Datum");
            FirePropertyChanged("TenyFajta");
            FirePropertyChanged("TenyFajtaNev");
            FirePropertyChanged("TenyFajtaRovidNev");
            FirePropertyChanged("TenyTbKod");
            FirePropertyChanged("TenyTbNev");
            FirePropertyChanged("TenyTbNevBeker");
            FirePropertyChanged("TenyTbBeker");
            FirePropertyChanged("TenySzabtipKod");
            FirePropertyChanged("TenySzabtipNev");
            FirePropertyChanged("TenySzabtipNevBeker");
            FirePropertyChanged("TenySzabtipBeker");
            FirePropertyChanged("Tenyora");
            FirePropertyChanged("Allasido");
            FirePropertyChanged("Allasido0");
            FirePropertyChanged("AllasidoEgy");
            FirePropertyChanged("Tulmunka");
            FirePropertyChanged("Tulora100");
            FirePropertyChanged("Tulora50");
            FirePropertyChanged("TenyFiztav");
            FirePropertyChanged("TenyFiztavNev");
            FirePropertyChanged("TenyFiztavNevBeker");
            FirePropertyChanged("TenyFiztavBeker");
            FirePropertyChanged("Hianyzas");
            FirePropertyChanged("TenySzovegFajta");
        }

        /// <summary>
        /// Drops the snapshot so the changes stay, then rebuilds the names through their setters; a
        /// non-blank name is looked up back to a code, so the stored codes are re-derived from
        /// their own names.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;

            TenyTbNev = m_Record.tenyfajta == 6 ? (string.IsNullOrWhiteSpace(m_Record.tenytbkod) ? string.Empty : dbclient.IdokodNev(m_Record.tenytbkod)) : string.Empty;
            TenySzabtipNev = m_Record.tenyfajta == 4 ? (string.IsNullOrWhiteSpace(m_Record.tenyszabtipkod) ? string.Empty : dbclient.SzabtipNev(m_Record.tenyszabtipkod)) : string.Empty;
            TenyFiztavNev = m_Record.tenyfajta == 5 ? (string.IsNullOrWhiteSpace(m_Record.tenyfiztav) ? string.Empty : dbclient.FiztavNev(m_Record.tenyfiztav)) : string.Empty;
        }

        #region IDataErrorInfo Members

        /// <summary>
        /// The IDataErrorInfo indexer; a null result means no error, and properties not handled by
        /// the private check always return null.
        /// </summary>
        public string this[string propertyName]
        {
            get { return this.IsValid(propertyName); }
        }

        /// <summary>
        /// Checks the listed properties in turn with short-circuit evaluation, so checking stops at
        /// the first one with a message.
        /// </summary>
        public bool IsValid()
        {
            bool ret =  string.IsNullOrEmpty(this.IsValid("TenyTbNev")) && string.IsNullOrEmpty(this.IsValid("TenyTbKod")) &&
                        string.IsNullOrEmpty(this.IsValid("TenySzabtipNev")) && string.IsNullOrEmpty(this.IsValid("TenySzabtipKod")) &&
                        string.IsNullOrEmpty(this.IsValid("TenyFiztavNev")) && string.IsNullOrEmpty(this.IsValid("TenyFiztavKod")) &&
                        string.IsNullOrEmpty(this.IsValid("Tulora100")) && string.IsNullOrEmpty(this.IsValid("Tulora50")) &&
                        string.IsNullOrEmpty(this.IsValid("Tulmunka")) && string.IsNullOrEmpty(this.IsValid("Allasido")) &&
                        string.IsNullOrEmpty(this.IsValid("Allasido0")) && string.IsNullOrEmpty(this.IsValid("AllasidoEgy")) &&
                        string.IsNullOrEmpty(this.IsValid("Hianyzas")) && string.IsNullOrEmpty(this.IsValid("TenyFajta"));

            // The notifications are raised whatever the result, so bound views re-query the
            // indexer and show the current messages.
            FirePropertyChanged("TenyTbKod"); 
            FirePropertyChanged("TenyTbNev");
            FirePropertyChanged("TenySzabtipKod");
            FirePropertyChanged("TenySzabtipNev");
            FirePropertyChanged("Tenyora");
            FirePropertyChanged("Allasido");
            FirePropertyChanged("Allasido0"); 
            FirePropertyChanged("AllasidoEgy");
            FirePropertyChanged("Tulmunka");
            FirePropertyChanged("Tulora100");
            FirePropertyChanged("Tulora50");
            FirePropertyChanged("TenyFiztav");
            FirePropertyChanged("TenyFiztavNev");
            FirePropertyChanged("Hianyzas");
            FirePropertyChanged("TenyFajta");

            return ret;
        }

        /// <summary>
        /// Checks only the leave-type name and code pair, for the cases where just the leave fields
        /// need validating.
        /// </summary>
        public bool IsValidSzabadsag()
        {
            bool ret = string.IsNullOrEmpty(this.IsValid("TenySzabtipNev")) && string.IsNullOrEmpty(this.IsValid("TenySzabtipKod"));
            FirePropertyChanged("TenySzabtipKod");
            FirePropertyChanged("TenySzabtipNev");
            return ret;
        }

        private string IsValid(string propertyName)
        {
            string ret = null;

            switch (propertyName)
            {
                // The condition reduces to: the flag is set and the kind is one of 0, 4, 5, 11 or
                // 12; for example kind 6 passes and kind 4 is rejected while the flag is on.
                case "TenyFajta":
                    //0, 4, 5, 11, 12
                    if (TobbKulonbozoBeosztasutRogzitEgyszerre && (!(TenyFajta != 0 && TenyFajta != 4 && TenyFajta != 5 && TenyFajta != 11) || TenyFajta == 12))
                    {
                        ret = "A kijelölt napokon nem egyezik a beosztás szerinti óra, ezért munkanap, szabadság, fizetett távollét, kiküldetés és home office nem rögzíthető";
                    }
                    break;
                case "TenyTbNev":
                    // Time-code, leave-type and paid-absence fields are required only for their
                    // own kind (6, 4 and 5) and are ignored for others.
                    if (string.IsNullOrWhiteSpace(TenyTbNev) && TenyFajta == 6)
                    {
                        ret = "Az időkód kitöltése kötelező!";
                    }
                    break;
                case "TenyTbKod":
                    if (string.IsNullOrWhiteSpace(TenyTbKod) && TenyFajta == 6)
                    {
                        ret = "Az időkód kitöltése kötelező!";
                    }
                    break;
                case "TenySzabtipNev":
                    if (TenyFajta == 4 && string.IsNullOrWhiteSpace(TenySzabtipNev))
                    {
                        ret = "A szabadság típus kitöltése kötelező!";
                    }
                    else
                    {
                        // Leave-day limit, e.g. with 3 selected days and 2 available, an unchanged
                        // leave code counts 3 - 1 = 2, which passes, while a changed code counts
                        // 3, which fails.
                        if (TenyFajta == 4 && KivehetoSzabNap.HasValue)
                        {
                            int maxkigennap = KijeloltNap;
                            if (m_eredetiszabtipkod == TenySzabtipKod) maxkigennap--;
                            if (maxkigennap > KivehetoSzabNap)
                                ret = "A kijelölt napok száma nagyobb, mint ebből a szabadság típusból kivehető napok száma:" + KivehetoSzabNap.Value.ToString("#0");
                        }
                    }
                    break;
                case "TenySzabtipKod":
                    if (TenyFajta == 4 && string.IsNullOrWhiteSpace(TenySzabtipKod))
                    {
                        ret = "A szabadság típus kitöltése kötelező!";
                    }
                    else
                    {
                        if (TenyFajta == 4 && KivehetoSzabNap.HasValue)
                        {
                            int maxkigennap = KijeloltNap;
                            if (m_eredetiszabtipkod == TenySzabtipKod) maxkigennap--;
                            if (maxkigennap > KivehetoSzabNap)
                                ret = "A kijelölt napok száma nagyobb, mint ebből a szabadság típusból kivehető napok száma:" + KivehetoSzabNap.Value.ToString("#0");
                        }
                    }
                    break;
                case "TenyFiztavNev":
                    if (string.IsNullOrWhiteSpace(TenyFiztavNev) && TenyFajta == 5)
                    {
                        ret = "A fizetett távollét típus kitöltése kötelező!";
                    }
                    break;
                case "TenyFiztav":
                    if (string.IsNullOrWhiteSpace(TenyFiztav) && TenyFajta == 5)
                    {
                        ret = "A fizetett távollét típus kitöltése kötelező!";
                    }
                    break;
                case "Hianyzas":
                case "Allasido":
                case "Allasido0":
                case "AllasidoEgy":
                    // The four fields are summed with nulls counted as zero; the same sum serves
                    // whichever of them is being validated.
                    decimal allasido = (Allasido.HasValue ? Allasido.Value : decimal.Zero) +
                                    (Hianyzas.HasValue ? Hianyzas.Value : decimal.Zero) +
                                    (Allasido0.HasValue ? Allasido0.Value : decimal.Zero) +
                                    (AllasidoEgy.HasValue ? AllasidoEgy.Value : decimal.Zero);

                    // Only kinds 0, 11 and 12 are checked; other kinds pass whatever the values.
                    if (m_Record.tenyfajta == 0 || m_Record.tenyfajta == 11 || m_Record.tenyfajta == 12)
                    {
                        if (m_Record.tervora > Tenyora)
                        {
                            // A shortfall must be covered exactly, e.g. planned 8 and actual 6
                            // require the sum to be 2, and 1.5 gives the message.
                            if ((m_Record.tervora - Tenyora) != allasido)
                                ret = "A hiányzás és az állásidő összegének meg kell egyeznie a napi munkaidőtől való eltérés összegével!";
                        }
                        else
                        {
                            // With no shortfall any nonzero standby or absence is rejected, e.g.
                            // planned 8 and actual 8 with 0.5 absence.
                            if (allasido != decimal.Zero)
                            {
                                ret = "A ledolgozott órák száma nem kisebb, mint a napi munkaidő, állásidő, hiányzás nem adható meg!";
                            }
                        }
                    }
                    break;
                case "Tulmunka":
                case "Tulora100":
                case "Tulora50":
                    // The overtime fields are summed with nulls counted as zero.
                    decimal tulora = (Tulmunka.HasValue ? Tulmunka.Value : decimal.Zero) +
                                     (Tulora50.HasValue ? Tulora50.Value : decimal.Zero) +
                                     (Tulora100.HasValue ? Tulora100.Value : decimal.Zero);

                    if (m_Record.tenyfajta == 0 || m_Record.tenyfajta == 11 || m_Record.tenyfajta == 12)
                    {
                        if (m_Record.tervora < Tenyora)
                        {
                            // A surplus must be covered exactly, e.g. planned 8 and actual 10
                            // require the three fields to sum to 2.
                            if ((Tenyora - m_Record.tervora) != tulora)
                                ret = "A túlmunka, 100% túlóra és 50% túlóra összegének meg kell egyeznie a napi munkaidőtől való eltérés összegével!";
                        }
                        else
                        {
                            // Without a surplus any nonzero overtime is rejected.
                            if (tulora != decimal.Zero)
                            {
                                ret = "A ledolgozott órák száma nem nagyobb, mint a napi munkaidő, túlóra, túlmunka nem adható meg!";
                            }
                        }
                    }
                    break;
            }

            return ret;
        }

        /// <summary>
        /// No object-level error is reported; all messages come through the indexer.
        /// </summary>
        public string Error
        {
            get { return null; }
        }
        #endregion
    }
}
