/*
 * Wraps a Nyilatk25 declaration for grid editing: a benefit that ends once the employee turns 25.
 * Both constructors set the age limit to the last day of the month of the 25th birthday. They also
 * load a maximum benefit amount from the data provider for the start date. A new declaration runs
 * from the first day of the current month to the earlier of that limit and the year's end.
 * BeginEdit switches InEditMode on, so the indexer checks dates and amount against the age limit,
 * month ends, overlapping declarations and the maximum; EndEdit and CancelEdit switch it off.
 */
using System;
using System.Windows;
using System.ComponentModel;

namespace berdotnet
{
    public class EditableNyilatk25Record : ModelBase , IEditableObject , IDataErrorInfo
    {
        Nyilatk25 m_Record, m_Cache;
        bool m_UjNyilatk;
        bool m_InEditMode = false;
        /// <summary>
        /// Last day of the month in which the employee turns 25; e.g. a birthday on the 14th of a
        /// 30-day month gives the 30th of that month, 25 years on.
        /// </summary>
        DateTime? d25 = null;
        /// <summary>
        /// Upper bound for the benefit amount, read once in the constructor for the start date held
        /// then; a later change of NyilatkTol does not reload it.
        /// </summary>
        double Maxkedv = 0;
        berdataprovider dbclient = null;
        public EditableNyilatk25Record(berdataprovider DBClient, int DolgKod, DateTime szuldat)
        {
            dbclient = DBClient;
            m_Record = new Nyilatk25();
            m_Record.dolg_kod = DolgKod;
            DateTime d = szuldat.AddYears(25);
            // AddYears moves a 29 February birthday to 28 February in a non-leap year, and
            // DaysInMonth then gives the month's last day in either case.
            d25 = new DateTime(d.Year, d.Month, DateTime.DaysInMonth(d.Year, d.Month));
            // The default start is day 1 of the current month. The default end is 31 December of
            // this year, or the age limit if that comes sooner.
            m_Record.nyilatk_tol = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            DateTime dig = new DateTime(DateTime.Today.Year, 12, 31);
            m_Record.nyilatk_ig = (d25 < dig) ? d25 : dig;
            m_Record.nyilatk_ertek = 0;
            m_InEditMode = false;
            m_UjNyilatk = true;
            Maxkedv = dbclient.GetUjEgyebvaltErtek(m_Record.nyilatk_tol,"ÁKER");
        }

        /// <summary>
        /// An existing declaration keeps its stored dates and amount; only the age limit and the
        /// maximum are derived, the latter for the stored start date.
        /// </summary>
        public EditableNyilatk25Record(berdataprovider DBClient, int DolgKod, Nyilatk25 nyilatk, DateTime szuldat)
        {
            dbclient = DBClient;
            m_Record = nyilatk;
            m_InEditMode = false;
            m_UjNyilatk = false;
            DateTime d = szuldat.AddYears(25);
            d25 = new DateTime(d.Year, d.Month, DateTime.DaysInMonth(d.Year, d.Month));
            Maxkedv = dbclient.GetUjEgyebvaltErtek(m_Record.nyilatk_tol, "ÁKER");

        }

        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            set
            {
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }
        public Nyilatk25 Record
        {
            get { return m_Record; }
        }

        // Új rekord felvétele?
        public bool UjNyilatk
        {
            get { return m_UjNyilatk; }
            set
            {
                if (m_UjNyilatk == value) return;
                m_UjNyilatk = value;
                FirePropertyChanged("UjNyilatk");
            }
        }

        // Nyilatkozat azonosító
        public int NyilatkAzon
        {
            get { return m_Record.nyilatk_azon; }
        }
 
        // Nyilatkozat érvényesség kezdete
        public DateTime NyilatkTol
        {
            get { return m_Record.nyilatk_tol; }
            set
            {
                if (m_Record.nyilatk_tol == value) return;
                m_Record.nyilatk_tol = value;
                FirePropertyChanged("NyilatkTol");
            }
        }

        // Nyilatkozat törölt dátum
        public DateTime? NyilatkTorolt
        {
            get { return m_Record.nyilatk_torolt; }
            set
            {
                Nullable<DateTime> d1 = m_Record.nyilatk_torolt;
                Nullable<DateTime> d2 = value;
                if ((d1 == null && d2 == null) || (d1 == d2)) return;
                m_Record.nyilatk_torolt = value;
                FirePropertyChanged("NyilatkTorolt");
            }
        }
 
        // Nyilatkozat érvényesség vége
        public DateTime? NyilatkIg
        {
            get { return m_Record.nyilatk_ig; }
            set
            {
                Nullable<DateTime> d1 = m_Record.nyilatk_ig;
                Nullable<DateTime> d2 = value;
                if ((d1 == null && d2 == null) || (d1 == d2)) return;
                m_Record.nyilatk_ig = value;
                FirePropertyChanged("NyilatkIg");
            }
        }

        // Megjegyzés
        public string NyilatkMegjegyzes
        {
            get { return m_Record.nyilatk_megj; }
            set
            {
                if (m_Record.nyilatk_megj == value) return;
                m_Record.nyilatk_megj = value;
                FirePropertyChanged("NyilatkMegjegyzes");
            }
        }

        // Kedvezmény értéke
        public Decimal? NyilatkErtek
        {
            get { return m_Record.nyilatk_ertek; }
            set
            {
                Nullable<decimal> i1 = m_Record.nyilatk_ertek;
                Nullable<decimal> i2 = value;
                if ((i1 == null && i2 == null) || (i1 == i2)) return;
                m_Record.nyilatk_ertek = value;
                FirePropertyChanged("NyilatkErtek");
            }
        }

        public override void BeginEdit()
        {
            m_Cache = new Nyilatk25() { dolg_kod = m_Record.dolg_kod, 
                nyilatk_azon = m_Record.nyilatk_azon ,
                nyilatk_ertek = m_Record.nyilatk_ertek,
                nyilatk_tol = m_Record.nyilatk_tol, 
                nyilatk_ig = m_Record.nyilatk_ig,
                nyilatk_torolt = m_Record.nyilatk_torolt,
                nyilatk_megj = m_Record.nyilatk_megj };
            // Set through the property so InEditMode is raised; from here on the indexer reports
            // errors.
            InEditMode = true;
        }
       

        public override void CancelEdit()
        {
            // The snapshot values are copied back into the record.
            m_Record.dolg_kod = m_Cache.dolg_kod;
            m_Record.nyilatk_azon = m_Cache.nyilatk_azon;
            m_Record.nyilatk_ertek = m_Cache.nyilatk_ertek;
            m_Record.nyilatk_tol = m_Cache.nyilatk_tol;
            m_Record.nyilatk_ig = m_Cache.nyilatk_ig;
            m_Record.nyilatk_torolt = m_Cache.nyilatk_torolt;
            m_Record.nyilatk_megj = m_Cache.nyilatk_megj;
            m_Cache = null;
            // Turned off after the values are restored, so listeners re-reading the indexer on the
            // notifications below get no errors.
            InEditMode = false;
            FirePropertyChanged("NyilatkErtek");
            FirePropertyChanged("NyilatkMegjegyzes");
            FirePropertyChanged("NyilatkIg");
            FirePropertyChanged("NyilatkTorolt");
            FirePropertyChanged("NyilatkTol");
        }

        public override void EndEdit()
        {
            m_Cache = null;
            InEditMode = false;
        }

        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        // Helyes-e a rekord összes tagja?
        public bool IsValid()
        {
            // Stops at the first failing property, so later provider queries are skipped; unlike
            // the other records, no notifications are raised here.
            return string.IsNullOrEmpty(IsValid("NyilatkErtek")) && string.IsNullOrEmpty(IsValid("NyilatkTol")) && string.IsNullOrEmpty(IsValid("NyilatkIg"));
        }

        // Tulajdonság érvényességének ellenőrzése
        private String IsValid(string propertyName)
        {
            String result = null;
            if (m_InEditMode)
            {
                switch (propertyName)
                {
                    case "NyilatkTol":
                        if (NyilatkTol == null)
                        {
                            result = "A nyilatkozat érvényességének kezdetét kötelező kitölteni!";
                        }
                        else
                        {
                            DateTime d = NyilatkTol;
                            // A start after the age limit is rejected before any provider query.
                            if (d25 != null && d > d25) 
                        {
                            result = "A dolgozó 25. életévének betöltése után már nem jár a kedvezmény!";
                        } else  
                        {
                                // The overlap with earlier declarations is checked unless the
                                // end date precedes the start date.
                                if (NyilatkIg < NyilatkTol) 
                                {
                                        result = "A nyilatkozat érvényességének kezdete nem lehet későbbi, mint a nyilatkozat érvényességének vége!";
                                } else 
                                { if (dbclient.Nyilatk25Intben(m_Record.dolg_kod, m_Record.nyilatk_azon, NyilatkTol))
                                    {
                                        // Also reached when NyilatkIg is null, because a lifted
                                        // comparison with null is false. The provider is given the
                                        // declaration's own id alongside the employee code.
                                        result = "Az érvényesség kezdete beleesik egy korábbi intervallumba";
                                    }
                                }
                            }
                        }
                        break;
                    case "NyilatkIg":
                        // The end date must be set and must fall on the last day of its month with
                        // no time part, e.g. day 30 of a 31-day month is refused. It must not
                        // precede the start, fall inside another declaration's interval or pass
                        // the age limit. The checks stop at the first failure.
                        if (NyilatkIg == null)
                        {
                            result = "A nyilatkozat érvényességének végét kötelező kitölteni!";
                        } else if (NyilatkIg !=  new DateTime(NyilatkIg.Value.Year,NyilatkIg.Value.Month,DateTime.DaysInMonth(NyilatkIg.Value.Year, NyilatkIg.Value.Month))) 
                        { result = "A nyilatkozat érvényességének vége  csak a hónap utolsó napja lehet !"; } else 
                        {
                            // NyilatkIg was checked for null above; the overlap and age checks
                            // run when the end date does not precede the start date.
                            if (NyilatkIg < NyilatkTol)
                            {
                                result = "A nyilatkozat érvényességének vége nem lehet korábbi, mint a nyilatkozat érvényességének kezdete!";
                            } else 
                            { if (NyilatkIg != null) 
                                { if (dbclient.Nyilatk25Intben(m_Record.dolg_kod, m_Record.nyilatk_azon, NyilatkIg.Value)) 
                                    { result = "Az érvényesség vége beleesik egy korábbi intervallumba";
                                    } else 
                                    { if (NyilatkIg > d25) { 
                                            // The end date is compared with the age limit only
                                            // after the overlap query finds no clash.
                                            result = "A dolgozó 25. életévének betöltése után már nem jár a kedvezmény!";
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case "NyilatkErtek":
                        // A null value is not compared; the comparison is made in double against
                        // the limit loaded in the constructor.
                        if (NyilatkErtek != null && (double)NyilatkErtek.Value > Maxkedv)
                        {
                            // With a limit of 100000, for example, 100000 passes and 100000.01 is
                            // refused.
                            result = "A kedvezmény értéke nem haladhatja meg a megelőző évi KSH átlag bruttó kereset összegét!";
                        }     
                        break;
                    default:
                        break;

                }
            }
                
            return result;
        }

        public string Error
        {
            // No record-level error; all messages come from the indexer.
            get { return null; }
        }


     }
}
