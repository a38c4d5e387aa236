/*
 * Wraps one Szfej record so a data grid can edit it in place, roll back a cancelled edit, and show
 * per-column validation errors. One constructor builds a new record from a Dolgalk and fills in
 * default dates, and the other wraps an existing Szfej and checks whether it has a predecessor.
 * Property setters write straight into m_Record and raise change notifications for every value
 * that depends on them. Changing FejDatum or SzfejMod recalculates the settlement period through
 * ElszIdoszakAllit. Validation only runs between BeginEdit and EndEdit or CancelEdit, because
 * m_InEditMode gates it, and the FejDatum rule also reads the m_Cache snapshot.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity;

namespace berdotnet
{

    /// <summary>
    /// BeginEdit, CancelEdit and EndEdit are declared override, so ModelBase supplies the
    /// IEditableObject members and this class replaces them. IDataErrorInfo errors come from the
    /// indexer, one column at a time.
    /// </summary>
    public class EditableSzfejRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        /// <summary>
        /// The live entity behind every property. CancelEdit swaps this reference for the snapshot
        /// object instead of copying values back, so any outside reference to the old Szfej keeps
        /// the edited values.
        /// </summary>
        Szfej m_Record;
        /// <summary>
        /// Snapshot taken by BeginEdit and cleared by EndEdit or CancelEdit, so it is null outside
        /// an edit. The FejDatum rule compares against it to tell whether the date changed.
        /// </summary>
        Szfej m_Cache;
        /// <summary>
        /// True only after the Dolgalk constructor. It forces the duplicate-date query even when
        /// the date has not changed.
        /// </summary>
        bool m_UjSzfej;
        /// <summary>
        /// Set to false by both constructors and touched here only through the Onrevizio property.
        /// </summary>
        bool m_Onrevizio;
        bool m_InEditMode = false; // ez csak azért kell, hogy az adatellenőrzés csak táblázatban történő szerkesztéskor történjen
        /// <summary>
        /// Cached result of dbclient.SzervNev, and empty when the code is null or 0. It is
        /// refreshed whenever SzervKod changes or CancelEdit restores the record.
        /// </summary>
        string m_Szervnev = String.Empty;
        /// <summary>
        /// Comes from either constructor. Name lookups, period calculation and the validation
        /// queries all go through it.
        /// </summary>
        berdataprovider dbclient = null;
        /// <summary>
        /// Drives OnrevizioJel and OnrevizioSzoveg. Only the Szfej constructor can make it true.
        /// </summary>
        bool m_VanElozmeny = false;
        /// <summary>
        /// Quarter numbers of the last validated period start and end. Only the SzfejMod 4 branches
        /// write them, and they persist between calls because Negyedeve falls back to the previous
        /// value.
        /// </summary>
        short m_ElszKezdNegyedevben = 0;
        short m_ElszVegNegyedevben = 0;

        /// <summary>
        /// Builds a new, unsaved header from the employment record: it copies the identifying codes
        /// and sets flags and dates to defaults before the settlement period is derived.
        /// </summary>
        public EditableSzfejRecord(berdataprovider DBClient, Dolgalk darec)
        {
            dbclient = DBClient;
            m_Record = new Szfej();
            m_Record.dolg_alk_id = darec.dolg_alk_id;
            m_Record.alk_azon = darec.alk_azon;
            m_Record.berez_kod = darec.berez_kod;
            m_Record.feor_kod = darec.feor08_kod;
            m_Record.szerv_kod = darec.szerv_kod;

            // With both flags at 0, Kezi reads false and Hibas returns an empty string.
            m_Record.fej_kezi = 0;
            m_Record.fej_hibasszamfejt = 0;
            DateTime ma = DateTime.Today;
            m_Record.fej_szdatum = ma;
            m_Record.fej_lastupdate = ma;
            m_Record.attoltott = 0;
            m_Onrevizio = false;
            // legyen 30/31-e a fej datum
            m_Record.fej_datum = new DateTime(ma.Year, ma.Month, DateTime.DaysInMonth(ma.Year, ma.Month));
            // ha van paraméterben beállítva, akkor a paraméterben beállított fizetési bizonylat dátum
            ListaParameter lp = new ListaParameter();
            // Looks up the parameter set with key 1001 for the current user. When none is found,
            // lp stays a fresh ListaParameter and the month-end date is kept.
            Berlistapar m_UjSzfejLP = dbclient.GetBerListaParam(1001, null, prgvar.Aktuseradat.accnev);
            if (m_UjSzfejLP != null)
            {
                lp = dbclient.BerListaParamXmlbol(m_UjSzfejLP.param);
                // FizBizDatum is nullable, so only a stored value replaces the month-end default.
                if (lp.FizBizDatum != null)
                    m_Record.fej_datum = lp.FizBizDatum.Value;
            }
            // elszámolási időszak beállítása
            m_Record.elsz_kezd = new DateTime(m_Record.fej_datum.Year, m_Record.fej_datum.Month, 1);
            // These are fallback bounds: the first day of the fej_datum month through fej_datum
            // itself. ElszIdoszakAllit overwrites them for modes 0, 2 and 4 and leaves them as set
            // here for any other mode.
            m_Record.elsz_veg = m_Record.fej_datum ;
            ElszIdoszakAllit();
            m_InEditMode = false;
            m_UjSzfej = true;
            // The name lookup runs only for a non-null, non-zero code; otherwise the name is
            // empty.
            m_Szervnev = m_Record.szerv_kod != null && m_Record.szerv_kod != 0 ? dbclient.SzervNev(m_Record.szerv_kod.Value) : "";
            m_VanElozmeny = false;
        }
        /// <summary>
        /// Wraps an existing header without copying it, so edits land on the caller's Szfej object
        /// until a CancelEdit swaps in the snapshot.
        /// </summary>
        public EditableSzfejRecord(berdataprovider DBClient, Szfej szfejadat)
        {
            dbclient = DBClient;
            m_Record = szfejadat;
            m_InEditMode = false;
            m_UjSzfej = false;
            m_Szervnev = m_Record.szerv_kod != null && m_Record.szerv_kod != 0 ? dbclient.SzervNev(m_Record.szerv_kod.Value) : "";
            m_Onrevizio = false;
            // A result above 1 from UjSzamfejtesKorrekcioVerzio for this employment and date marks
            // the header as having a predecessor.
            m_VanElozmeny = dbclient.UjSzamfejtesKorrekcioVerzio(m_Record.dolg_alk_id, m_Record.fej_datum) > 1;
		    // The period is recalculated only when a bound is missing. Stored bounds are otherwise
		    // kept exactly as loaded, even if they differ from what ElszIdoszakAllit would
		    // produce.
		    if (m_Record.elsz_kezd == null || m_Record.elsz_veg ==null) 
		    {
        	    ElszIdoszakAllit();
            }

        }
        /// <summary>
        /// Unlike the other setters, this one raises its notification even when the value does not
        /// change. BeginEdit and EndEdit write the field directly and raise nothing.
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
        /// Raises the two derived display properties as well, since both read VanElozmeny.
        /// </summary>
        public bool VanElozmeny
        {
            get { return m_VanElozmeny; }
            set
            {
                if (m_VanElozmeny == value)
                    return;
                m_VanElozmeny = value;
                FirePropertyChanged("VanElozmeny");
                FirePropertyChanged("OnrevizioJel");
                FirePropertyChanged("OnrevizioSzoveg");
            }

        }
        /// <summary>
        /// Returns the current instance. After CancelEdit this is the snapshot object, not the one
        /// held before the edit.
        /// </summary>
        public Szfej Record
        {
            get { return m_Record; }
        }

        /// <summary>
        /// Static pass-through to the shared list that SzfejModNev searches by Kod.
        /// </summary>
        public static ObservableCollection<KodTablaClass> SzfejModTipusok
        {
            get { return prgvar.SzfejModTipusok; }
        }

        public bool UjSzfej
        {
            get { return m_UjSzfej; }
            set
            {
                if (m_UjSzfej == value)
                    return;
                m_UjSzfej = value;
                FirePropertyChanged("UjSzfej");
            }
        }
        public bool Onrevizio
        {
            get { return m_Onrevizio; }
            set
            {
                if (m_Onrevizio == value)
                    return;
                m_Onrevizio = value;
                FirePropertyChanged("Onrevizio");
            }

        }
        /// <summary>
        /// No equality check here. Every assignment recalculates the period, and ElszIdoszakAllit
        /// raises ElszKezd and ElszVeg a second time after it has actually changed them for modes
        /// 0, 2 and 4.
        /// </summary>
        public DateTime FejDatum
        {
            get { return m_Record.fej_datum; }
            set
            {
                m_Record.fej_datum = value;
                FirePropertyChanged("FejDatum");
                FirePropertyChanged("ElszKezd");
                FirePropertyChanged("ElszVeg");
                ElszIdoszakAllit();
            }
        }
        /// <summary>
        /// The FejDatum duplicate check and the period-overlap queries use this id.
        /// </summary>
        public int DolgAlkId
        {
            get { return m_Record.dolg_alk_id; }
            set
            {
                if (m_Record.dolg_alk_id == value)
                    return;
                m_Record.dolg_alk_id = value;
                FirePropertyChanged("DolgAlkId");
            }
        }
        public DateTime KeszitDatum
        {
            get { return m_Record.fej_szdatum; }
            set
            {
                if (m_Record.fej_szdatum == value)
                    return;
                m_Record.fej_szdatum = value;
                FirePropertyChanged("KeszitDatum");
            }

        }
        public DateTime ModiDatum
        {
        get { return m_Record.fej_lastupdate; }
            set
            {
                if (m_Record.fej_lastupdate == value)
                    return;
                m_Record.fej_lastupdate = value;
                FirePropertyChanged("ModiDatum");
            }
        }
        /// <summary>
        /// "!" for any non-zero fej_hibasszamfejt, not just one specific error code.
        /// </summary>
        public string Hibas
        {
            get
            {
                return m_Record.fej_hibasszamfejt != 0 ? "!" : string.Empty; ;
            }
        }
        public string Szervnev
        {
            get { return m_Szervnev; }
        }
        public int? SzervKod
        {
            get { return m_Record.szerv_kod; }
            set
            {
                if (m_Record.szerv_kod == value)
                    return;
                m_Record.szerv_kod = value;
                m_Szervnev = m_Record.szerv_kod != null && m_Record.szerv_kod != 0 ? dbclient.SzervNev(m_Record.szerv_kod.Value) : "";
                FirePropertyChanged("SzervKod");
                FirePropertyChanged("Szervnev");
            }
        }
        public string AlkAzon
        {
            get { return m_Record.alk_azon; }
            set
            {
                if (m_Record.alk_azon == value)
                    return;
                m_Record.alk_azon = value;
                FirePropertyChanged("AlkAzon");
            }
        }
        public string Feor
        {
            get { return m_Record.feor_kod; }
            set
            {
                if (m_Record.feor_kod == value)
                    return;
                m_Record.feor_kod = value;
                FirePropertyChanged("Feor");
            }

        }
        public int? BerezKod
        {
            get { return m_Record.berez_kod; }
            set
            {
                if (m_Record.berez_kod == value)
                    return;
                m_Record.berez_kod = value;
                FirePropertyChanged("BerezKod");
            }
        }
        /// <summary>
        /// A new mode changes which validation branch applies and how the period is derived, so the
        /// period is recalculated and every dependent column is notified. For a mode other than 0,
        /// 2 or 4, the period is left as it was.
        /// </summary>
        public short SzfejMod
        {
            get { return m_Record.fej_szamfejt; }
            set
            {
                if (m_Record.fej_szamfejt == value)
                    return;
                m_Record.fej_szamfejt = value;
                FirePropertyChanged("SzfejMod");
                FirePropertyChanged("SzfejModNev");
                FirePropertyChanged("ElszIdoszakModosithat");
                FirePropertyChanged("ElszKezd");
                FirePropertyChanged("ElszVeg");
                FirePropertyChanged("FejDatum");
                ElszIdoszakAllit();
            }

        }
        public short HibasSzamfejt
        {
            get { return m_Record.fej_hibasszamfejt; }
            set
            {
                if (m_Record.fej_hibasszamfejt == value)
                    return;
                m_Record.fej_hibasszamfejt = value;
                FirePropertyChanged("HibasSzamfejt");
                FirePropertyChanged("Hibas");
                FirePropertyChanged("HibaSzoveg");
            }
        }
        /// <summary>
        /// Linear search of SzfejModTipusok for the first entry whose Kod equals fej_szamfejt. It
        /// returns an empty string when nothing matches.
        /// </summary>
        public string SzfejModNev
        {
            get
            {
                string mod = "";
                foreach (KodTablaClass k in prgvar.SzfejModTipusok)
                {
                    if (k.Kod == m_Record.fej_szamfejt)
                    {
                        mod = k.Nev;
                        break;
                    }
                }
                return mod;
            }
        }
        /// <summary>
        /// Same lookup as SzfejModNev, but over SzfejHibaTipusok and keyed by fej_hibasszamfejt.
        /// </summary>
        public string HibaSzoveg
        {
            get
            {
                string mod = "";
                foreach (KodTablaClass k in prgvar.SzfejHibaTipusok)
                {
                    if (k.Kod == m_Record.fej_hibasszamfejt)
                    {
                        mod = k.Nev;
                        break;
                    }
                }
                return mod;
            }


        }
        /// <summary>
        /// Only a stored 1 reads as true. The setter returns early when the stored 0 or 1 already
        /// matches; any other stored value is rewritten to 0 or 1 and notified.
        /// </summary>
        public bool Kezi
        {
            get
            {
                return m_Record.fej_kezi == 1 ? true : false;
            }

            set
            {
                if (m_Record.fej_kezi == 1 && value)
                    return;
                if (m_Record.fej_kezi == 0 && !value)
                    return;
                m_Record.fej_kezi = value ? (short)1 : (short)0;
                FirePropertyChanged("Kezi");
            }
        }
        /// <summary>
        /// Same 0/1 mapping as Kezi, and it also notifies the two derived display strings.
        /// </summary>
        public bool Attoltott
        {
            get
            {
                return m_Record.attoltott == 1 ? true : false;
            }

            set
            {
                if (m_Record.attoltott == 1 && value)
                    return;
                if (m_Record.attoltott == 0 && !value)
                    return;
                m_Record.attoltott = value ? (short)1 : (short)0;
                FirePropertyChanged("Attoltott");
                FirePropertyChanged("AttoltottJel");
                FirePropertyChanged("AttoltottSzoveg");
            }

        }
        /// <summary>
        /// "E" only when attoltott is exactly 1.
        /// </summary>
        public string AttoltottJel
        {
            get
            {
                return m_Record.attoltott == 1 ? "E" : "";
            }
        }
        public string AttoltottSzoveg
        {
            get
            {
                return m_Record.attoltott == 1 ? "Az előző rendszerből áttöltött számfejtés. Ebben a rendszerben nem lehet módosítani, átszámoltatni, csak kézi számfejtésre átállítani" : "";
            }
        }
        /// <summary>
        /// Reads VanElozmeny, not the Onrevizio flag.
        /// </summary>
        public string OnrevizioJel
        {
            get
            {
                return VanElozmeny ? "Ö" : "";
            }
        }
        public string OnrevizioSzoveg
        {
            get
            {
                return VanElozmeny ? "Önreviziós számfejtés" : "";
            }
        }
        /// <summary>
        /// Also notifies ElszVeg and FejDatum, because their validation rules compare against this
        /// bound; bindings then re-read those columns and their errors.
        /// </summary>
        public DateTime? ElszKezd
        {
            get { return m_Record.elsz_kezd; }
            set
            {
                if (m_Record.elsz_kezd == value)
                    return;
                m_Record.elsz_kezd = value;
                FirePropertyChanged("ElszKezd");
                FirePropertyChanged("ElszVeg");
                FirePropertyChanged("FejDatum");
            }
        }
        public DateTime? ElszVeg
        {
            get { return m_Record.elsz_veg; }
            set
            {
                if (m_Record.elsz_veg == value)
                    return;
                m_Record.elsz_veg = value;
                FirePropertyChanged("ElszVeg");
                FirePropertyChanged("ElszKezd");
                FirePropertyChanged("FejDatum");
            }

        }

        /// <summary>
        /// Returns true whatever the mode is. The SzfejMod setter still notifies it so bindings
        /// re-read it.
        /// </summary>
        public bool ElszIdoszakModosithat
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Does not check for an existing snapshot. Calling it again mid-edit replaces the snapshot
        /// with the current, already edited values.
        /// </summary>
        public override void BeginEdit()
        {
            // This snapshot copies fields one by one. Any field added to Szfej must
            // also be added here to survive a cancel.
            m_Cache = new Szfej
            {
                dolg_alk_id = m_Record.dolg_alk_id,
                fej_datum = m_Record.fej_datum,
                feor_kod = m_Record.feor_kod,
                szerv_kod = m_Record.szerv_kod,
                berez_kod = m_Record.berez_kod,
                alk_azon = m_Record.alk_azon,
                fej_szamfejt = m_Record.fej_szamfejt,
                fej_szdatum = m_Record.fej_szdatum,
                fej_kezi = m_Record.fej_kezi,
                fej_hibasszamfejt = m_Record.fej_hibasszamfejt,
                fej_lastupdate = m_Record.fej_lastupdate,
                attoltott = m_Record.attoltott,
                elsz_kezd = m_Record.elsz_kezd,
                elsz_veg = m_Record.elsz_veg
            };
            // Switching this on enables validation in IsValid. It is set directly, so no
            // InEditMode notification is raised here.
            m_InEditMode = true;
        }

        /// <summary>
        /// Does nothing when no snapshot exists, for example after EndEdit or without a prior
        /// BeginEdit.
        /// </summary>
        public override void CancelEdit()
        {
            if (m_Cache == null)
                return;
            // The snapshot object becomes the record, and the edited instance is dropped from this
            // wrapper rather than reverted in place.
            m_Record = m_Cache;
            m_Cache = null;
            // The restored code may differ from the edited one, so the cached name is looked up
            // again.
            m_Szervnev = m_Record.szerv_kod != null && m_Record.szerv_kod != 0 ? dbclient.SzervNev(m_Record.szerv_kod.Value) : "";
            m_InEditMode = false;
            FirePropertyChanged("FejDatum");
            FirePropertyChanged("Szervnev");
            FirePropertyChanged("Feor");
            FirePropertyChanged("SzfejMod");
            FirePropertyChanged("SzfejModNev");
            FirePropertyChanged("Kezi");
            FirePropertyChanged("KeszitDatum");
            FirePropertyChanged("ModiDatum");
            FirePropertyChanged("ElszKezd");
            FirePropertyChanged("ElszVeg");
            FirePropertyChanged("SzervKod");
            FirePropertyChanged("BerezKod");
            FirePropertyChanged("InEditMode");
        }

        /// <summary>
        /// Only discards the snapshot and turns validation off; the edited values stay in m_Record
        /// and nothing is saved here.
        /// </summary>
        public override void EndEdit()
        {
            m_Cache = null;
            m_InEditMode = false;
        }
        /// <summary>
        /// Per-column IDataErrorInfo error text. It returns null when the column is valid, for
        /// unknown column names, and for every column outside edit mode.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }
        /// <summary>
        /// True only if all four rules return null or empty text. Because the rules are skipped
        /// outside edit mode, this returns true whenever no edit is active.
        /// </summary>
        public bool IsValid()
        {
            return
                string.IsNullOrEmpty(IsValid("FejDatum")) &&
                string.IsNullOrEmpty(IsValid("ElszKezd")) &&
                string.IsNullOrEmpty(IsValid("ElszVeg")) &&
                string.IsNullOrEmpty(IsValid("SzfejMod"));

        }
        /// <summary>
        /// Returns the first failing rule's message for the named column, checked in the order
        /// written, or null.
        /// </summary>
        private string IsValid(string propertyName)
        {
            string rv = null;
            if (m_InEditMode) // ha nem ellenőrzünk akkor nem ellenőrzünk
            {
                switch (propertyName)
                {
                    case "SzfejMod":
                        // Mode 4 and the NegyedeventeSzamfejtendo alk_azon must go together. For
                        // example, that alk_azon with SzfejMod 0 gets the second message, and any
                        // other alk_azon with SzfejMod 4 gets the first.
                        if (m_Record.alk_azon != prgvar.NegyedeventeSzamfejtendo ? SzfejMod == 4 : false)
                            rv = "Nem negyedévente számfejtendő alkalmazás mód";
                        else if (m_Record.alk_azon == prgvar.NegyedeventeSzamfejtendo ? SzfejMod != 4 : false)
                            rv = "Ez az alkalmazás mód csak negyedévente számfejthető!";
                        break;
                    // An existing header also gets the duplicate query when no snapshot exists.
                    // When a date passes that check, its year must equal prgvar.Aktidoszak_id.
                    case "FejDatum":
                        // DateTime is a value type, so this null test never holds. The
                        // duplicate-date check runs for a new header or a changed date.
                        if (FejDatum == null)
                            rv = "Számfejtés dátumának kitöltése kötelező!";
                        else if ((m_UjSzfej || m_Cache == null || m_Cache.fej_datum != FejDatum) && dbclient.SzfejDatumExists(DolgAlkId, FejDatum))
                            rv = "Erre a dátumra már történt számfejtés!";
                        else if (FejDatum.Year != prgvar.Aktidoszak_id)
                            rv = "Nem aktuális időszakban lévő számfejtés dátumot adott meg";
                        break;
                    // Needs a start value. If the end is still null, no further checks run.
                    // Otherwise it checks order, then whether the start year is open via
                    // CegIdoszakExists, then the rules for the mode; modes other than 0 and 4 stop
                    // after the year check.
                    case "ElszKezd":
                        if (ElszKezd == null)
                        {
                            rv = "Az elszámolás kezdetének kitöltése kötelező!";
                        } else if (ElszVeg != null)
                        {
                            if (ElszKezd.Value > ElszVeg.Value)
                            {
                                rv = "Hibás elszámolás időszak intervallum";
                            } else if (!dbclient.CegIdoszakExists((short)ElszKezd.Value.Year))
                            {
                                rv = "Ez az év még nincs megnyitva a cégben";
                            } else if (SzfejMod == 0)
                            {
                                // Month-end mode: start and end must share year and month, and
                                // FejDatum must fall in that month. For example, a start on day 1
                                // of month 3, an end on day 31 of month 3 and a FejDatum in month
                                // 4 fail the third rule. Finally the start must not lie inside
                                // another month-end header's period.
                                if (ElszKezd.Value.Year != ElszVeg.Value.Year)
                                    rv = "Az elszámolás kezdetének és végének ugyanabba az évbe kell esnie";
                                else if (ElszKezd.Value.Month != ElszVeg.Value.Month)
                                    rv = "Az elszámolás kezdetének és végének ugyanabba a hónapba kell esnie";
                                else if (FejDatum.Month != ElszKezd.Value.Month || FejDatum.Year != ElszKezd.Value.Year)
                                    rv = "Az elszámolás kezdetének és a számfejtés dátumának ugyanabba a hónapba kell esnie";
                                else if (dbclient.DatumElszamolasiIdoszakban(m_Record.dolg_alk_id, ElszKezd.Value))
                                    rv = "Az elszámolás kezdete beleesik valamely másik hóvégi számfejtés elszámolási időszakába";
                            }
                            else if (SzfejMod == 4)
                            {
                                // Finding the quarters of the start and the end updates
                                // m_ElszKezdNegyedevben and m_ElszVegNegyedevben as a side effect.
                                // If no quarter matches, the old value is kept.
                                m_ElszKezdNegyedevben = Negyedeve(ElszKezd.Value, m_ElszKezdNegyedevben);
                                m_ElszVegNegyedevben = Negyedeve(ElszVeg.Value, m_ElszVegNegyedevben);
                                // Year is checked before quarter numbers because Negyedeve places
                                // each date within its own year. Dates in different years could
                                // otherwise share a Sorszam and pass.
                                if ( ElszKezd.Value.Year != ElszVeg.Value.Year)
                                    rv = "Az elszámolás kezdetének és végének ugyanabba az évbe kell esnie";
                                else if (m_ElszKezdNegyedevben != m_ElszVegNegyedevben)
                                {
                                    rv = "Az elszámolás kezdetének és végének ugyanabba a negyedévbe kell esnie.";
                                }
                                else if (dbclient.DatumNegyedevesElszamolasiIdoszakban(m_Record.dolg_alk_id, ElszKezd.Value))
                                    rv = "Az elszámolás kezdete beleesik valamely másik negyedéves számfejtés elszámolási időszakába";
                            }

                        }
                        break;
                    // Mirrors the ElszKezd rules but applies the open-year, FejDatum-month and
                    // overlap checks to the end date.
                    case "ElszVeg":
                        if (ElszVeg == null)
                        {
                            rv = "Az elszámolás végének kitöltése kötelező!";
                        }
                        else if (ElszKezd != null)
                        {
                            if (ElszKezd.Value > ElszVeg.Value)
                            {
                                rv = "Hibás elszámolás időszak intervallum";
                            }
                            else if (!dbclient.CegIdoszakExists((short)ElszVeg.Value.Year))
                            {
                                rv = "Ez az év még nincs megnyitva a cégben";
                            }
                            else if (SzfejMod == 0)
                            {
                                if (ElszKezd.Value.Year != ElszVeg.Value.Year)
                                    rv = "Az elszámolás kezdetének és végének ugynabba az évbe kell esnie";
                                else if (ElszKezd.Value.Month != ElszVeg.Value.Month)
                                    rv = "Az elszámolás kezdetének és végének ugyanabba a hónapba kell esnie";
                                else if (FejDatum.Month != ElszVeg.Value.Month || FejDatum.Year != ElszVeg.Value.Year)
                                    rv = "Az elszámolás végének és a számfejtés dátumának ugyanabba a hónapba kell esnie";
                                else if (dbclient.DatumElszamolasiIdoszakban(m_Record.dolg_alk_id, ElszVeg.Value))
                                    rv = "Az elszámolás vége beleesik valamely másik hóvégi számfejtés elszámolási időszakába";
                            }  else if (SzfejMod == 4)
                            {
                                // Validating either column refreshes both stored quarter numbers,
                                // just as the ElszKezd branch does.
                                m_ElszKezdNegyedevben = Negyedeve(ElszKezd.Value, m_ElszKezdNegyedevben);
                                m_ElszVegNegyedevben = Negyedeve(ElszVeg.Value, m_ElszVegNegyedevben);
                                if (ElszKezd.Value.Year != ElszVeg.Value.Year)
                                    rv = "Az elszámolás kezdetének és végének ugynabba az évbe kell esnie";
                                else if (m_ElszKezdNegyedevben != m_ElszVegNegyedevben)
                                {
                                    rv = "Az elszámolás kezdetének és végének ugyanabba a negyedévbe kell esnie.";
                                } else if (dbclient.DatumNegyedevesElszamolasiIdoszakban(m_Record.dolg_alk_id, ElszVeg.Value))
                                    rv = "Az elszámolás vége beleesik valamely másik negyedéves számfejtés elszámolási időszakába";
                            }

                        }
                        break;
                }
            }
            // Null means valid, and it is also the result whenever edit mode is off.
            return rv;
        }

        // The number of the quarter that holds the date; the given value if none does.
        private short Negyedeve(DateTime datum, short regi)
        {
            // Builds each quarter's from and to dates in datum's own year and returns the Sorszam
            // of the first quarter whose inclusive range contains datum. If a configured day does
            // not exist in that year, such as day 29 of month 2 in a non-leap year, the DateTime
            // constructor throws.
            foreach (NegyedevAdat ngv in prgvar.Negyedevek)
            {
                if (new DateTime(datum.Year, (int)ngv.TolHo, (int)ngv.TolNap) <= datum
                    && new DateTime(datum.Year, (int)ngv.IgHo, (int)ngv.IgNap) >= datum)
                    return ngv.Sorszam;
            }
            return regi;
        }
        /// <summary>
        /// The object-level error is always null, so errors surface only through the per-column
        /// indexer.
        /// </summary>
        public string Error
        {
            get
            {
                return null;
            }

        }
        /// <summary>
        /// Derives the settlement period from fej_datum and the mode, stores it in the record and
        /// raises notifications. Modes other than 0, 2 and 4 leave the period and notifications
        /// untouched.
        /// </summary>
        public void ElszIdoszakAllit()
        {
            if (m_Record.fej_szamfejt == 0 || m_Record.fej_szamfejt == 2) // hónapi, vagy naptári évi 
            {
                DateTime elszdatumkezd = new DateTime(m_Record.fej_datum.Year, m_Record.fej_datum.Month, 1);
                DateTime elszdatumveg = m_Record.fej_datum;
                // The proposed bounds go in both as input values and as ref arguments, and
                // whatever the provider leaves in the ref arguments is stored as the period.
                dbclient.ElszidoszakAllit(m_Record.dolg_alk_id, m_Record.fej_datum, elszdatumkezd, elszdatumveg, ref elszdatumkezd, ref elszdatumveg);
                m_Record.elsz_kezd = elszdatumkezd;
                m_Record.elsz_veg = elszdatumveg;
                FirePropertyChanged("ElszKezd");
                FirePropertyChanged("ElszVeg");
            } else if (m_Record.fej_szamfejt == 4)
            {
                // The end is always fej_datum. The start defaults to the first of the fej_datum
                // month and is moved back to the start of the containing quarter when one matches.
                DateTime elszdatumkezd = new DateTime(m_Record.fej_datum.Year, m_Record.fej_datum.Month, 1);
                DateTime elszdatumveg = m_Record.fej_datum;
                foreach (NegyedevAdat nv in prgvar.Negyedevek)
                {
                    if (new DateTime(m_Record.fej_datum.Year, (int)nv.TolHo, (int)nv.TolNap) <= m_Record.fej_datum
                        &&  new DateTime(m_Record.fej_datum.Year, (int)nv.IgHo, (int)nv.IgNap) >= m_Record.fej_datum )
                    {
                        // The start is always day 1 of the quarter's TolHo month, ignoring TolNap.
                        // For example, with a quarter running month 4 to month 6 and a fej_datum
                        // of day 30 of month 6, the period becomes day 1 of month 4 through day 30
                        // of month 6.
                        elszdatumkezd = new DateTime(m_Record.fej_datum.Year,(int)nv.TolHo,1);
                        elszdatumveg = m_Record.fej_datum;
                        break;
                    }
                }
                // If no quarter contains fej_datum, the period stays at the first of the fej_datum
                // month through fej_datum.
                m_Record.elsz_kezd = elszdatumkezd;
                m_Record.elsz_veg = elszdatumveg;
                FirePropertyChanged("ElszKezd");
                FirePropertyChanged("ElszVeg");

            }
        }

    }

}
