/*
 * Wraps one Mteremt subsidy row for editing in a bound view. Each setter writes straight into the
 * wrapped record and raises change notifications. Depending on the subsidy type code, a setter may
 * also fill in default end dates or copy the payment end into the follow-up employment end. The
 * month count and the total amount have no field in Mteremt: the constructor derives them from the
 * stored dates, and the setters recompute them when the month count or the requested amount
 * changes. BeginEdit snapshots the fields, CancelEdit copies them back and EndEdit drops the
 * snapshot. Per-property validation runs through the IDataErrorInfo indexer only while InEditMode
 * is true, and two rules ask the data provider about other intervals of the same employment.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace berdotnet
{
    public class EditableMteremtRecord : ModelBase, System.ComponentModel.IEditableObject, System.ComponentModel.IDataErrorInfo
    {
        private Mteremt m_Record; //valódi mezők 
        /// <summary>
        /// Snapshot made by BeginEdit and read by CancelEdit; both CancelEdit and EndEdit set it
        /// back to null.
        /// </summary>
        private Mteremt m_Cache;

        /// <summary>
        /// Set true by the constructor that creates a new row and false by the one that wraps a
        /// loaded Mteremt.
        /// </summary>
        private bool m_UjMteremt = false;
        private bool m_InEditMode = false;
        /// <summary>
        /// Derived values: TeljesOsszeg is HonapokSzama times mt_igenyelt, so 6 months at 100000
        /// gives 600000, and a null amount gives 0.
        /// </summary>
        private int m_HonapokSzama = 0;
        private decimal m_TeljesOsszeg = 0;
        /// <summary>
        /// CancelEdit restores these together with m_Cache.
        /// </summary>
        private int m_CacheHonapokSzama = 0;
        private decimal m_CacheTeljesOsszeg = 0;

        /// <summary>
        /// Used only by validation, to look up other subsidy rows of the same employment.
        /// </summary>
        private berdataprovider dbclient = null;
        /// <summary>
        /// Starts a new row for employment DolgAlkId with today as the start, type 0, amount 0 and
        /// no end dates. Once editing begins, the MteremtIg6 and MteremtIg9 rules therefore report
        /// the end dates as missing.
        /// </summary>
        public EditableMteremtRecord(berdataprovider DBClient, int DolgAlkId)
        {
            this.dbclient = DBClient;
            m_Record = new Mteremt();
            m_Record.dolg_alk_id = DolgAlkId;
            m_Record.mt_naptol = DateTime.Today;
            m_Record.mt_igenyelt = 0;
            m_InEditMode = false;
            m_UjMteremt = true;
            m_Record.mt_tipus = 0;
            m_HonapokSzama = 0;
            m_TeljesOsszeg = 0;
        }
        /// <summary>
        /// Wraps a loaded row. The month count is rebuilt from mt_naptol and mt_ig6 because it is
        /// not stored, and MonthsBetween throws ArgumentException if the stored mt_ig6 is earlier
        /// than mt_naptol.
        /// </summary>
        public EditableMteremtRecord(berdataprovider DBClient, Mteremt mter)
        {
            this.dbclient = DBClient;
            m_Record = mter;
            m_InEditMode = false;
            m_UjMteremt = false;

            if (!m_Record.mt_ig6.HasValue)
            {
                m_HonapokSzama = 0;
                m_TeljesOsszeg = 0;
            }
            else
            {
                // Example: a start on day 1 of a month and an end on day 30 three months later
                // give 3 calendar months, plus 1 because 30 > 1, so 4. With mt_igenyelt 50000 the
                // total is 200000.
                m_HonapokSzama = MonthsBetween(m_Record.mt_naptol, m_Record.mt_ig6.Value);
                m_TeljesOsszeg = m_Record.mt_igenyelt.HasValue ? (m_HonapokSzama * m_Record.mt_igenyelt.Value) : 0;
            }
        }
        /// <summary>
        /// Beviteli módban vagyunk pl.:Hozzáadásnál/módosításnál? vagy nem (pl.: törlés esetén nem vagyunk beviteli módban)
        /// </summary>
        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                // Validation is gated on this flag: while it is false, every indexer lookup
                // returns null.
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        /// <summary>
        /// For types 12 to 15, setting the month count fills MteremtIg6 only while it is still
        /// empty. An end date that is already set is left alone, and the HonapokSzama rule then
        /// reports any mismatch.
        /// </summary>
        public int HonapokSzama
        {
            get { return m_HonapokSzama; }
            set
            {
                m_HonapokSzama = value;
                if(HonapokSzama != 0)
                {
                    if (MteremtTipus == 12 || MteremtTipus == 13 ||
                                        MteremtTipus == 14 || MteremtTipus == 15)
                    {
                        if (!MteremtIg6.HasValue)
                        {
                            DateTime tmptol = m_Record.mt_naptol;
                            tmptol = tmptol.AddMonths(HonapokSzama);
                            // Example: a start on day 1 with 4 months gives day 1 four months
                            // later minus one day, which is the last day of the third month on;
                            // MonthsBetween counts that as 4. Going through the MteremtIg6 setter
                            // also copies the date into MteremtIg9 for these types.
                            MteremtIg6 = tmptol.AddDays(-1);
                        }
                    }
                }

                // Recomputed on every set, including a count of 0, which gives a total of 0.
                TeljesOsszeg = m_Record.mt_igenyelt.HasValue ? (m_HonapokSzama * m_Record.mt_igenyelt.Value) : 0;
                FirePropertyChanged("HonapokSzama");
                FirePropertyChanged("TeljesOsszeg");
                FirePropertyChanged("MteremtNaptol");
                FirePropertyChanged("MteremtIg6");
            }
        }
        public decimal TeljesOsszeg
        {
            get { return m_TeljesOsszeg; }
            set
            {
                // The equality guard skips the notification when the computed total is unchanged.
                if (m_TeljesOsszeg == value) return;
                m_TeljesOsszeg = value;
                FirePropertyChanged("TeljesOsszeg");
            }
        }

        ////////////////////////////////////////////////////////////
        public Mteremt Record
        {
            get { return m_Record; }
        }
        public int MteremtId { 
            get { return m_Record.mt_id; } 
        }
        public Mteremt Cache
        {
            get { return m_Cache; }
        }
        static public ObservableCollection<KodTablaClass> MteremtTipusok
        {
            get { return prgvar.MteremtTipusok; }
        }
        ////////////////////////////////////////////////////////////
        public bool UjMteremt
        {
            get { return m_UjMteremt; }
            set
            {
                if (m_UjMteremt == value) return;
                m_UjMteremt = value;
                FirePropertyChanged("UjMteremt");
            }
        }
        /// <summary>
        /// Changing the start fills only end dates that are still null; existing end dates are
        /// never moved here. The assignments go through the MteremtIg6 setter, so for types 1 and 5
        /// to 16 the new payment end also becomes MteremtIg9. Types 0, 2, 3 and 4 get their own
        /// MteremtIg9 offset, and type 5 has no branch, so it gets no default.
        /// </summary>
        public DateTime MteremtNaptol
        {
            get { return m_Record.mt_naptol; }
            set
            {
                // Returning early on an unchanged date also skips the defaulting below.
                if (m_Record.mt_naptol == value) return;
                m_Record.mt_naptol = value;
                if (MteremtTipus == 0)// Bértámogatás 12-03 intenzív dra képzés
                {
                    if (!MteremtIg6.HasValue)
                        MteremtIg6 = m_Record.mt_naptol.AddMonths(6);
                    if (!MteremtIg9.HasValue)
                        MteremtIg9 = m_Record.mt_naptol.AddMonths(9);
                }
                else if (MteremtTipus == 1)// Bértámogatás 03-03 idős
                {
                    if (!MteremtIg6.HasValue)
                        MteremtIg6 = m_Record.mt_naptol.AddMonths(5);
                }
                else if (MteremtTipus == 2)// Bértámogatás 12-05 gyakornok
                {
                    if (!MteremtIg6.HasValue)
                        MteremtIg6 = m_Record.mt_naptol.AddMonths(3);
                    if (!MteremtIg9.HasValue)
                        MteremtIg9 = m_Record.mt_naptol.AddMonths(4);
                }
                else if (MteremtTipus == 3)// Bértámogatás 07-10 gyakornok
                {
                    if (!MteremtIg6.HasValue)
                        MteremtIg6 = m_Record.mt_naptol.AddMonths(8);
                    if (!MteremtIg9.HasValue)
                        MteremtIg9 = m_Record.mt_naptol.AddMonths(12);
                }                
                else if (MteremtTipus == 4)// Bértámogatás 20-24 gyakornok
                {
                    if (!MteremtIg6.HasValue)
                        MteremtIg6 = m_Record.mt_naptol.AddMonths(3);
                    if (!MteremtIg9.HasValue)
                        MteremtIg9 = m_Record.mt_naptol.AddMonths(6);
                }
                else if (MteremtTipus == 6)// Bértámogatás 25 év feletti szakképzetlen
                {
                    if (!MteremtIg6.HasValue)
                        MteremtIg6 = m_Record.mt_naptol.AddMonths(6);
                }
                else if (MteremtTipus == 7)// Bértámogatás Gysz 12-29 év kö szakképzetlen állásbabocsátás
                {
                    if (!MteremtIg6.HasValue)
                        MteremtIg6 = m_Record.mt_naptol.AddDays(90);
                }
                else if (MteremtTipus == 8)// Bértámogatás Gysz cigány szakképzetlen
                {
                    if (!MteremtIg6.HasValue)
                        MteremtIg6 = m_Record.mt_naptol.AddMonths(6);
                }
                else if (MteremtTipus == 9)// Bértámogatás Gysz Gysz közmunkás elhelyezkedés
                {
                    if (!MteremtIg6.HasValue)
                        MteremtIg6 = m_Record.mt_naptol.AddDays(90);
                }
                else if (MteremtTipus == 10)// Bértámogatás Gysz cigány diplomás
                {
                    if (!MteremtIg6.HasValue)
                        MteremtIg6 = m_Record.mt_naptol.AddMonths(6);
                }
                else if (MteremtTipus == 11)// Bértámogatás 12-24 év ált ism, szakmunkásképző elhelyező
                {
                    if (!MteremtIg6.HasValue)
                        MteremtIg6 = m_Record.mt_naptol.AddMonths(6);
                }
                else if (MteremtTipus == 16)// Bértámogatás 15 igfj lakh  alapján
                {
                    if (!MteremtIg6.HasValue)
                        MteremtIg6 = m_Record.mt_naptol.AddMonths(6);
                }
                else if (MteremtTipus == 12 || MteremtTipus == 13 ||
                    MteremtTipus == 14 || MteremtTipus == 15)// Bértámogatás 15 év alatti ifjúsági lakhatás utazás képzés
                {
                    // Types 12 to 15 need a nonzero month count first; otherwise MteremtIg6 stays
                    // empty until HonapokSzama is set.
                    if (!MteremtIg6.HasValue)
                        if (HonapokSzama != 0)
                        {
                            DateTime tmptol = m_Record.mt_naptol;
                            tmptol = tmptol.AddMonths(HonapokSzama);
                            MteremtIg6 = tmptol.AddDays(-1);
                        }
                }
                // HonapokSzama is announced so that its validation re-runs against the new start.
                FirePropertyChanged("MteremtNaptol");
                FirePropertyChanged("HonapokSzama");
            }
        }

        /// <summary>
        /// For types 1 and 5 to 16 the follow-up end is kept equal to the payment end; types 0, 2,
        /// 3 and 4 keep MteremtIg9 separate.
        /// </summary>
        public DateTime? MteremtIg6
        {
            get { return m_Record.mt_ig6; }
            set {
                if (m_Record.mt_ig6 == value) return;
                m_Record.mt_ig6 = value;

                if(
                        MteremtTipus == 1 || MteremtTipus == 5 || MteremtTipus == 6 || MteremtTipus == 7 ||
                        MteremtTipus == 8 || MteremtTipus == 9 || MteremtTipus == 10 ||
                        MteremtTipus == 11 || MteremtTipus == 12 || MteremtTipus == 13 ||
                        MteremtTipus == 14|| MteremtTipus == 15 || MteremtTipus == 16)
                {
                    MteremtIg9 = MteremtIg6;
                }
                FirePropertyChanged("MteremtIg6");
                FirePropertyChanged("MteremtIg9");
                // These notifications make bound views re-read the derived values and re-run the
                // month validation. The stored month count and total are not recomputed in this
                // setter.
                FirePropertyChanged("TeljesOsszeg");
                FirePropertyChanged("HonapokSzama");
            }
        }
        public DateTime? MteremtIg9
        {
            get { return m_Record.mt_ig9; }
            set {
                if (m_Record.mt_ig9 == value) return;
                m_Record.mt_ig9 = value;
                FirePropertyChanged("MteremtIg9");
            }
        }

        public DateTime? MteremtMegszdat
        {
            get { return m_Record.mt_megszdat; }
            set
            {
                if (m_Record.mt_megszdat == value) return;
                m_Record.mt_megszdat = value;
                // Clearing the termination date also clears its reason, so through these setters a
                // reason does not stay behind without a date.
                if (m_Record.mt_megszdat == null)
                    MteremtMegszOk = null;
                FirePropertyChanged("MteremtMegszdat");
                FirePropertyChanged("TamogatasMegszunt");
            }
        }
        /// <summary>
        /// Derived from mt_megszdat alone; the MteremtMegszdat setter and CancelEdit announce its
        /// changes.
        /// </summary>
        public bool TamogatasMegszunt {
            get { return m_Record.mt_megszdat != null; }
        }
        /// <summary>
        /// Switching type applies the new type's link between the end dates at once.
        /// </summary>
        public Int16 MteremtTipus
        {
            get { return m_Record.mt_tipus; }
            set
            {
                if (m_Record.mt_tipus == value) return;
                m_Record.mt_tipus = value;
                if (value == 1)
                {
                    MteremtIg9 = MteremtIg6;
                    // Going through the MteremtIgenyelt setter, an amount of 0 also makes
                    // TeljesOsszeg 0.
                    MteremtIgenyelt = 0;
                }
                // This is the same list as the copy in the MteremtIg6 setter.
                if (value == 5 ||
                    value== 6 || 
                    value == 7 || 
                    value == 8 || 
                    value == 9 ||
                    value == 10 || 
                    value == 11 || 
                    value == 12 ||
                    value == 13 || 
                    value == 14 || 
                    value == 15 ||
                    value == 16
                    )
                {
                    MteremtIg9 = MteremtIg6;
                }
                // TovabbFoglBeker, MteremtBeker and HonapBeker depend only on mt_tipus, so they
                // are announced here.
                FirePropertyChanged("MteremtTipus");
                FirePropertyChanged("TovabbFoglBeker");
                FirePropertyChanged("MteremtBeker");
                FirePropertyChanged("MteremtIg9");
                FirePropertyChanged("MteremtIgenyelt");
                FirePropertyChanged("TeljesOsszeg");
                FirePropertyChanged("HonapBeker");
            }
        }
        public bool TovabbFoglBeker
        {
            get
            {
                // Types 0, 2, 3 and 4 are the ones whose MteremtIg9 is required by validation and
                // is not copied from MteremtIg6.
                if (m_Record.mt_tipus == 0 || m_Record.mt_tipus == 2 || m_Record.mt_tipus == 3 || m_Record.mt_tipus == 4)
                    return true;
                else
                    return false;
            }
        }

        public bool HonapBeker
        {
            get
            {
                // Types 12 to 15 are the set that uses the month count, both in the date setters
                // and in the HonapokSzama rule.
                if (m_Record.mt_tipus == 12 || m_Record.mt_tipus == 13 ||
                    m_Record.mt_tipus == 14 || m_Record.mt_tipus == 15)
                    return true;
                else
                    return false;
            }
        }

        public bool MteremtBeker
        {
            get
            {
                // True for types 0, 2, 5 and 12 to 15, computed from mt_tipus alone.
                if (m_Record.mt_tipus == 0 || m_Record.mt_tipus == 2 ||
                    m_Record.mt_tipus == 5 || m_Record.mt_tipus == 12 ||
                    m_Record.mt_tipus == 13 || m_Record.mt_tipus == 14 || m_Record.mt_tipus == 15)
                    return true;
                else
                    return false;
            }
        }

        public Int16? MteremtMegszOk
        {
            get { return m_Record.mt_megszok; }
            set
            {
                if (m_Record.mt_megszok == value) return;
                m_Record.mt_megszok = value;
                FirePropertyChanged("MteremtMegszOk");
            }
        }
        static public ObservableCollection<KodTablaClass> TamogatasMegszunOk
        {
            get { return prgvar.TamogatasMegszunOk; }
        }
        public string MteremtMegj
        {
            get { return m_Record.mt_megj; }
            set
            {
                if (m_Record.mt_megj == value) return;
                m_Record.mt_megj = value;
                FirePropertyChanged("MteremtMegj");
            }
        }
        public string MteremtSzerzSzam
        {
            get { return m_Record.mt_szerzsz; }
            set {
                if (m_Record.mt_szerzsz == value) return;
                m_Record.mt_szerzsz = value;
                FirePropertyChanged("MteremtSzerzSzam");
            }
        }
        public string MteremtJaras
        {
            get { return m_Record.mt_jaras; }
            set {
                if (m_Record.mt_jaras == value) return;
                m_Record.mt_jaras = value;
                FirePropertyChanged("MteremtJaras");
            }
        }
        public decimal? MteremtIgenyelt
        {
            get { return m_Record.mt_igenyelt; }
            set {
                if (m_Record.mt_igenyelt == value) return;
                m_Record.mt_igenyelt = value;
                FirePropertyChanged("MteremtIgenyelt");
                // The total is recomputed with the current month count; for example, 4 months and
                // an amount of 50000 give 200000.
                TeljesOsszeg = m_Record.mt_igenyelt.HasValue ? (m_HonapokSzama * m_Record.mt_igenyelt.Value) : 0;
            }
        }
        public override void BeginEdit()
        {
            // The month count and total live only in this wrapper, so they are kept beside the copy.
            m_CacheHonapokSzama = m_HonapokSzama;
            m_CacheTeljesOsszeg = m_TeljesOsszeg;
            // The snapshot is a separate object holding twelve fields, so later setter writes into
            // m_Record leave it as it was.
            m_Cache = new Mteremt()
            {
                dolg_alk_id = m_Record.dolg_alk_id,
                mt_id = m_Record.mt_id,
                mt_megj = m_Record.mt_megj,
                mt_ig6 = m_Record.mt_ig6,
                mt_ig9 = m_Record.mt_ig9,
                mt_naptol = m_Record.mt_naptol,
                mt_jaras = m_Record.mt_jaras,
                mt_igenyelt = m_Record.mt_igenyelt,
                mt_megszdat = m_Record.mt_megszdat,
                mt_megszok = m_Record.mt_megszok,
                mt_szerzsz = m_Record.mt_szerzsz,
                mt_tipus = m_Record.mt_tipus,
            };
            // Turning edit mode on activates validation, which returned null for every property
            // until now.
            InEditMode = true;
        }

        public override void CancelEdit()
        {
            // The snapshot's values are copied back into the wrapped record, so any outside holder
            // of Record sees the restored values. BeginEdit must come first.
            m_Record.dolg_alk_id = m_Cache.dolg_alk_id;
            // The fields are written directly rather than through the setters, so none of the date
            // defaulting or MteremtIg9 copying runs during the restore.
            m_Record.mt_id = m_Cache.mt_id;
            m_Record.mt_megj = m_Cache.mt_megj;
            m_Record.mt_ig6 = m_Cache.mt_ig6;
            m_Record.mt_ig9 = m_Cache.mt_ig9;
            m_Record.mt_naptol = m_Cache.mt_naptol;
            m_Record.mt_jaras = m_Cache.mt_jaras;
            m_Record.mt_igenyelt = m_Cache.mt_igenyelt;
            m_Record.mt_megszdat = m_Cache.mt_megszdat;
            m_Record.mt_megszok = m_Cache.mt_megszok;
            m_Record.mt_szerzsz = m_Cache.mt_szerzsz;
            m_Record.mt_tipus = m_Cache.mt_tipus;
            // The derived month count and total come from the wrapper's own copies, not from the
            // Mteremt snapshot.
            m_HonapokSzama = m_CacheHonapokSzama;
            m_TeljesOsszeg = m_CacheTeljesOsszeg;
            m_Cache = null;
            // Leaving edit mode turns validation off again.
            InEditMode = false;
            // Because the setters were bypassed, every restored property is announced here by
            // hand.
            FirePropertyChanged("MteremtNaptol");
            FirePropertyChanged("MteremtIg6");
            FirePropertyChanged("MteremtIg9");
            FirePropertyChanged("MteremtMegszdat");
            FirePropertyChanged("MteremtMegszOk");
            FirePropertyChanged("MteremtMegj");
            FirePropertyChanged("MteremtSzerzSzam");
            FirePropertyChanged("MteremtJaras");
            FirePropertyChanged("MteremtIgenyelt");
            FirePropertyChanged("TamogatasMegszunt");
            FirePropertyChanged("MteremtTipus");
            FirePropertyChanged("TeljesOsszeg");
            FirePropertyChanged("HonapokSzama");
        }

        /// <summary>
        /// Keeps the edits already written into m_Record. Turning edit mode off makes every indexer
        /// lookup return null.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
            InEditMode = false;
        }
        ////////////////////////////////////////////////////////////

        public string this[string propertyName] => IsValid(propertyName);
        /// <summary>
        /// Checks seven rules in order, and &amp;&amp; stops at the first failure. When any rule
        /// fails, all seven properties are announced so that bound controls re-query the indexer
        /// and show their messages. Outside edit mode every rule returns null, so the result is
        /// true.
        /// </summary>
        public bool IsValid()
        {
            bool valid =
                    string.IsNullOrEmpty(IsValid("MteremtNaptol")) &&
                    string.IsNullOrEmpty(IsValid("MteremtIg6")) &&
                    string.IsNullOrEmpty(IsValid("MteremtIg9")) &&
                    string.IsNullOrEmpty(IsValid("MteremtIgenyelt")) &&
                    string.IsNullOrEmpty(IsValid("MteremtSzerzSzam")) &&
                    string.IsNullOrEmpty(IsValid("MteremtJaras")) &&
                    string.IsNullOrEmpty(IsValid("HonapokSzama")                    
                    );
            if (!valid)
            {
                FirePropertyChanged("MteremtNaptol");
                FirePropertyChanged("MteremtIg6");
                FirePropertyChanged("MteremtIg9");
                FirePropertyChanged("MteremtIgenyelt");
                FirePropertyChanged("MteremtSzerzSzam");
                FirePropertyChanged("MteremtJaras");
                FirePropertyChanged("HonapokSzama");
            }
            return valid;
        }

        private string IsValid(string propertyName)
        {
            // Null means no error. Inside one case, a later failing check overwrites an earlier
            // message.
            string error = null;
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "MteremtNaptol":
                        // A null end date is skipped here; the MteremtIg6 rule reports a missing
                        // payment end.
                        if ((MteremtIg6 != null) && (MteremtIg6<MteremtNaptol))
                        {
                            error = "A bértámogatás kezdete nem lehet későbbi, mint a bértámogatás vége!";
                        }
                        if ((MteremtIg9 != null) && (MteremtIg9 < MteremtNaptol))
                        {
                            error = "A bértámogatás kezdete nem lehet későbbi, mint a bértámogatás vége!";
                        }

                        // Asks the data provider whether this date falls into another subsidy
                        // interval of the same employment, or another interval starts within this
                        // one. mt_id is passed so that the record's own interval can be excluded.
                        if (dbclient.MteremtIntben(m_Record.dolg_alk_id, m_Record.mt_id,MteremtNaptol) ||
                            dbclient.GetMteremtForDolgAlk(m_Record.dolg_alk_id).Exists(r => r.mt_id != m_Record.mt_id && r.mt_naptol >= MteremtNaptol && (MteremtIg6 == null || r.mt_naptol <= MteremtIg6)))
                        {
                            // The local test flags another row of the same employment whose start
                            // lies between this start and MteremtIg6, both ends included. When
                            // MteremtIg6 is null, any later start counts. Rows with this row's
                            // mt_id are skipped, and every lookup loads all rows of the
                            // employment.
                            error = "Az bértámogatás kezdete beleesik egy korábbi intervallumba";
                            break;
                        }


                        break;
                    case "MteremtIg6"://Támogatás folyósításának vége
                        // The payment end is required for every type.
                        if (MteremtIg6 == null)
                        {
                            error = "A támogatás folyósítás végét kötelező kitölteni!";
                            break;
                        }
                        if ((MteremtIg6 != null)&&(MteremtNaptol != null ))
                        {
                            if (MteremtIg6 < MteremtNaptol)
                            {
                                error = "A támogatás folyósítás vége nem lehet korábbi, mint a bértámogatás kezdete!";
                            }

                            // If both checks fail, this message replaces the ordering message
                            // above.
                            if (dbclient.MteremtIntben(m_Record.dolg_alk_id, m_Record.mt_id, MteremtIg6.Value))
                            {
                                error = "A támogatás folyósítás vége beleesik egy korábbi intervallumba";
                                break;
                            }
                        }
                        break;
                    case "HonapokSzama":

                        if (m_Record.mt_tipus == 12 || m_Record.mt_tipus == 13 ||
                            m_Record.mt_tipus == 14 || m_Record.mt_tipus == 15)
                        {
                            // Type 12 accepts exactly 4 or 6 months, so 5 is rejected.
                            if (MteremtTipus == 12 && HonapokSzama != 4 && HonapokSzama != 6)
                            {
                                error = "Ifjúsági garancia Plusz program bértámogatás 4 vagy 6 hónapra vehető igénybe!";
                                break;
                            }
                            // This is only an upper bound, so a count of 0 passes this check.
                            if ((MteremtTipus==13 ||MteremtTipus==14 || MteremtTipus==15 ) && HonapokSzama >12)
                            {
                                error = "Ifjúsági garancia Plusz program lakhatási / utazási /képzési támogatás maximum 12 hónapra vehető igénybe!";
                                break;
                            }
                            // Requiring an end on or after the start keeps MonthsBetween from
                            // throwing. Example: a start on day 1 and an end on the last day of
                            // the third month on count as 4, so a month count of 4 passes and 3
                            // fails.
                            if ((MteremtNaptol!=null)&&(MteremtIg6 != null) && (MteremtIg6.Value >= MteremtNaptol))
                            {
                                int m=MonthsBetween(MteremtNaptol, MteremtIg6.Value);
                                if (m!= HonapokSzama)
                                {
                                    error = "Támogatás kezdete és vége közötti hónapok száma nem egyezik a megadott hónap számmal.";
                                    break;
                                }
                            }
                        }
                        break;
                    case "MteremtIg9"://Továbbfoglalkoztatási kötelezettség vége
                        // Only types 0, 2, 3 and 4 require the follow-up end; for the other types
                        // it is copied from MteremtIg6.
                        if (
                        m_Record.mt_tipus == 0 ||
                            m_Record.mt_tipus == 2 ||
                            m_Record.mt_tipus == 3 ||
                            m_Record.mt_tipus == 4)
                        {

                            if (MteremtIg9 == null)
                            {
                                error = "A továbbfoglalkoztatási kötelezettség végét kötelező kitölteni!";
                                break;
                            }
                            if ((MteremtIg9 != null) && (MteremtNaptol != null))
                            {
                                if (MteremtIg9 < MteremtNaptol)
                                {
                                    error = "A továbbfoglalkoztatási kötelezettség vége nem lehet korábbi, mint a bértámogatás kezdete!";
                                    break;
                                }
                            }
                            break;
                        }
                        break;
                    case "MteremtIgenyelt":
                        if (m_Record.mt_tipus == 0 )
                        {
                            // Only type 0 requires an amount, and 0 counts as missing.
                            if (MteremtIgenyelt == null || MteremtIgenyelt == 0)
                            {
                                error = "Az igényelt összeget kötelező kitölteni!";
                                break;
                            }
                        }
                        break;
                    case "MteremtSzerzSzam":
                        // A string of only whitespace counts as missing.
                        if (string.IsNullOrWhiteSpace(MteremtSzerzSzam))
                        {
                            error = "A hatósági szerződés számát kötelező kitölteni!";
                            break;
                        }
                        break;
                    case "MteremtJaras":
                        if (string.IsNullOrWhiteSpace(MteremtJaras))
                        {
                            error = "A Járási/ kerületi hivatalt kötelező megadni!";
                            break;
                        }
                        break;
                }
            }
            return error;
        }
        /// <summary>
        /// There is no object-level error; errors are reported only per property through the
        /// indexer.
        /// </summary>
        public string Error => null;

        /// <summary>
        /// Calculates the number of months between two dates.
        /// </summary>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        /// <returns>The number of months between the two dates.</returns>
        private static int MonthsBetween(DateTime startDate, DateTime endDate)
        {
            if (startDate > endDate)
            {
                throw new ArgumentException("The start date must be earlier than the end date.");
            }

            // Counts whole calendar months, then adds one when the end day is later than the start
            // day, so a partial month counts in full. Day 10 to day 20 two months on gives 2 + 1 =
            // 3, day 15 to day 14 four months on gives 4, and equal days add nothing.
            int difference = (endDate.Year - startDate.Year) * 12 + endDate.Month - startDate.Month;

            if (endDate.Day > startDate.Day)
            {
                difference++;
            }

            return difference;
        }
    }
}
