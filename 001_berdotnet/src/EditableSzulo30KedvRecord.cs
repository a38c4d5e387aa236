/*
 * Wraps a Szulo30Kedv row for editing in a WPF form and limits its validity period to a window
 * derived from the given birth date. Both constructors run KezdVegMeghataroz to compute that
 * window, then read a maximum allowed value from berdataprovider, using the row's start date.
 * Setters write into m_Record, raise change notifications for the property and the values derived
 * from it, and set Valtozott. BeginEdit snapshots every field and turns on InEditMode, and
 * validation runs only while that flag is set. CancelEdit restores the snapshot and clears
 * Valtozott, while EndEdit keeps the changes. The checks test date order, the birth-date window
 * and overlap with other stored intervals, and compare the declared value with the maximum.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using berdotnet;
using System.Security.Cryptography.X509Certificates;
using System.Collections.ObjectModel;


namespace berdotnet
{
    public class EditableSzulo30KedvRecord : ModelBase, IEditableObject, IDataErrorInfo
    {
        private Szulo30Kedv m_Record;
        private Szulo30Kedv m_Cache;
        private bool m_UjSzulo30Kedv;

        /// <summary>
        /// The earliest allowed start date, set by KezdVegMeghataroz.
        /// </summary>
        private DateTime m_MinKezd;
        /// <summary>
        /// The latest allowed date, 31 December of the year the birth date turns 30.
        /// </summary>
        private DateTime m_MaxVeg;
        private DateTime m_Szuldat;

        private bool m_InEditMode = false;
        private bool m_Valtozott = false;
        /// <summary>
        /// An upper limit for a declared value, read once in the constructor for the start date the
        /// row had then.
        /// </summary>
        private double m_Maxkedv = 0;

        private berdataprovider dbclient = null;

        
        /// <summary>
        /// KezdVegMeghataroz must run before the record is created, because the new row takes
        /// m_MinKezd and m_MaxVeg as its default start and end.
        /// </summary>
        public EditableSzulo30KedvRecord(berdataprovider DBClient, int DolgKod,DateTime szuldat)
        {
            dbclient = DBClient;
            m_Szuldat = szuldat;
            KezdVegMeghataroz();                        
            m_Record = new Szulo30Kedv();
            m_Record.dolg_kod = DolgKod;
            m_Record.szkedv_tol = m_MinKezd;
            m_Record.szkedv_ig = m_MaxVeg;
            m_Record.szkedv_teljes = 1;
            m_InEditMode = false;
            m_UjSzulo30Kedv = true;
            // The limit is looked up for the default start date, which is m_MinKezd.
            m_Maxkedv = dbclient.GetUjEgyebvaltErtek(m_Record.szkedv_tol, "ÁKER"); 
        }
        /// <summary>
        /// Wraps an existing row without copying it and keeps its stored dates; the computed window
        /// is used only for validation.
        /// </summary>
        public EditableSzulo30KedvRecord(berdataprovider DBClient, Szulo30Kedv szulokedv , DateTime szuldat)
        {
            dbclient = DBClient;
            m_Szuldat = szuldat;
            KezdVegMeghataroz();
            m_Record = szulokedv;
            m_InEditMode = false;
            m_UjSzulo30Kedv = false;
            m_Maxkedv = dbclient.GetUjEgyebvaltErtek(m_Record.szkedv_tol, "ÁKER");
        }
        /// <summary>
        /// Example: birth date 1998-03-15 plus 25 years gives 2023-03-15, month end 2023-03-31, so
        /// the start is 2023-04-01 and the end 2028-12-31. For 1995-06-10 the result 2020-07-01 is
        /// raised to 2023-01-01.
        /// </summary>
        private void KezdVegMeghataroz()
        {            
            DateTime huszonotodikSzulo = m_Szuldat.AddYears(25);

            // Day of the month is DaysInMonth, so this is the last day of the month of the 25th
            // birthday. AddYears turns 29 February into 28 February in non-leap years.
            DateTime utolsoHonapNap = new DateTime(huszonotodikSzulo.Year, huszonotodikSzulo.Month, DateTime.DaysInMonth(huszonotodikSzulo.Year, huszonotodikSzulo.Month));
            m_MinKezd = utolsoHonapNap.AddDays(1);

            // No start may fall before 2023-01-01, whatever the birth date.
            if (m_MinKezd < new DateTime(2023, 1, 1))
            {
                m_MinKezd = new DateTime(2023, 1, 1);
            }
            // The end is the year-end of the 30th birthday year, not the month end.
            m_MaxVeg = new DateTime(m_Szuldat.Year + 30, 12, 31);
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
        /// <summary>
        /// This is read-only to callers; the tracked setters set it and only CancelEdit clears it.
        /// </summary>
        public bool Valtozott
        {
            get
            {
                return m_Valtozott;
            }
        }
        public Szulo30Kedv Record
        {
            get
            {
                return m_Record;
            }
        }       
        public bool UjSzulo30Kedv
        {
            get
            {
                return m_UjSzulo30Kedv;
            }
            set
            {
                if (m_UjSzulo30Kedv == value)
                    return;
                m_UjSzulo30Kedv = value;
                FirePropertyChanged("UjSzulo30Kedv");
            }
        }
        public Int32 SzuloKedvAzon
        {
            get
            {
                return m_Record.szkedv_azon;
            }
        }
        public DateTime SzuloKedvTol
        {
            get
            {
                return  m_Record.szkedv_tol;
            }
            set
            {
                if( m_Record.szkedv_tol == value)
                    return;

                    m_Record.szkedv_tol = value;
                    // Any real change to the start date marks the row as changed; assigning the
                    // same value returns early and leaves the flag alone.
                    m_Valtozott = true;
                    FirePropertyChanged("SzuloKedvTol");
                    FirePropertyChanged("Valtozott");
            }
        }
        public DateTime? SzuloKedvIg
        {
            get
            {
                return m_Record.szkedv_ig;
            }
            set
            {
                if (m_Record.szkedv_ig == value)
                    return;
                m_Record.szkedv_ig = value;
                FirePropertyChanged("SzuloKedvIg");
                m_Valtozott = true;
                FirePropertyChanged("Valtozott");
            }
        }
        public string SzuloKedvMegjegyzes
        {
            get
            {
                return m_Record.szkedv_megj;
            }
            set
            {
                // Editing the comment raises its notification but does not set Valtozott.
                if (m_Record.szkedv_megj == value)
                    return;
                m_Record.szkedv_megj = value;
                FirePropertyChanged("SzuloKedvMegjegyzes");
            }
        }
        public Int16 SzuloKedvTeljes
        {
            get
            {
                return m_Record.szkedv_teljes;
            }
            set
            {
                if (m_Record.szkedv_teljes == value)
                    return;
                m_Record.szkedv_teljes = value;
                // Switching to 0 clears the declared value through its setter, which also raises
                // its notifications and marks the row changed.
                if (m_Record.szkedv_teljes == 0)
                {
                    this.SzuloKedvNyilatkErtek = null;
                }
                FirePropertyChanged("SzuloKedvTeljes");
                FirePropertyChanged("NyilatkErtekBeker");
                FirePropertyChanged("SzuloKedvNyilatkErtekStr");
                m_Valtozott = true;
                FirePropertyChanged("Valtozott");
            }
        }
        public bool NyilatkErtekBeker
        {
            get
            {
                // The form asks for a declared value only when szkedv_teljes is 0.
                return m_Record.szkedv_teljes == 0;
            }
        }
        public Decimal? SzuloKedvNyilatkErtek
        {
            get
            {
                return m_Record.szkedv_nyilatk_ertek;
            }
            set
            {
                if (m_Record.szkedv_nyilatk_ertek == value)
                    return;
                m_Record.szkedv_nyilatk_ertek = value;
                FirePropertyChanged("SzuloKedvNyilatkErtek");
                FirePropertyChanged("SzuloKedvNyilatkErtekStr");
                m_Valtozott = true;
                FirePropertyChanged("Valtozott");
            }
        }
        public string SzuloKedvNyilatkErtekStr
        {
            get
            {
                if (m_Record.szkedv_teljes == 1)
                {
                    return "Törvény által meghatározott összeg";
                }
                else
                {
                    if (m_Record.szkedv_nyilatk_ertek == null)
                        return "";
                    else
                    {
                        // The "#,###" format uses the current culture's group separator, for
                        // example 1234567 gives "1,234,567"; a value of 0 yields an empty string.
                        return m_Record.szkedv_nyilatk_ertek.Value.ToString("#,###");
                    }
                }
            }
        }
        public static ObservableCollection<KodTablaClass> Szulo30Igenybeveheto
        {
            get
            {
                // It exposes a list held in prgvar, so every instance sees the same items.
                return prgvar.Szulo30Igenybeveheto;
            }
        }
        public override void BeginEdit()
        {
            // Every field is snapshotted, and setting InEditMode is what enables the checks in
            // IsValid.
            m_Cache = new Szulo30Kedv { dolg_kod = m_Record.dolg_kod, szkedv_azon = m_Record.szkedv_azon, szkedv_ig = m_Record.szkedv_ig, szkedv_tol = m_Record.szkedv_tol, szkedv_megj = m_Record.szkedv_megj, szkedv_teljes = m_Record.szkedv_teljes, szkedv_nyilatk_ertek = m_Record.szkedv_nyilatk_ertek };
            this.InEditMode = true;
        }
        public override void CancelEdit()
        {
            // Copies the snapshot's values back and resets the change flag; BeginEdit must come
            // first.
            m_Record.dolg_kod = m_Cache.dolg_kod;
            m_Record.szkedv_azon = m_Cache.szkedv_azon;
            m_Record.szkedv_ig = m_Cache.szkedv_ig;
            m_Record.szkedv_tol = m_Cache.szkedv_tol;
            m_Record.szkedv_megj = m_Cache.szkedv_megj;
            m_Record.szkedv_teljes = m_Cache.szkedv_teljes;
            m_Record.szkedv_nyilatk_ertek = m_Cache.szkedv_nyilatk_ertek;
            m_Cache = null;
            this.InEditMode = false;
            FirePropertyChanged("SzuloKedvTol");
            FirePropertyChanged("SzuloKedvIg");
            FirePropertyChanged("SzuloKedvMegjegyzes");
            FirePropertyChanged("SzuloKedvTeljes");
            FirePropertyChanged("NyilatkErtekBeker");
            FirePropertyChanged("SzuloKedvNyilatkErtek");
            FirePropertyChanged("SzuloKedvNyilatkErtekStr");
            // After a cancel the row counts as unchanged, even if Valtozott was true before
            // BeginEdit.
            m_Valtozott = false;
            FirePropertyChanged("Valtozott");

        }

        public override void EndEdit()
        {
            // The edits stay in m_Record; it drops the snapshot and leaves edit mode, so
            // validation then returns no errors.
            m_Cache = null;
            this.InEditMode = false;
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
            // The && stops at the first failing property, so later checks and their database
            // queries do not run.
            return (String.IsNullOrEmpty(IsValid("SzuloKedvTol")) && String.IsNullOrEmpty(IsValid("SzuloKedvIg")) && String.IsNullOrEmpty(IsValid("SzuloKedvNyilatkErtek")));
        }

        private string IsValid(string propertyName)
        {
            string message = null;

            // Outside edit mode every property passes, so IsValid() returns true without checking
            // anything.
            if (this.m_InEditMode)
            {

                switch (propertyName)
                {
                    // Each later failing check overwrites the message, so the last failure wins: a
                    // start date both before m_MinKezd and inside a stored interval reports the
                    // m_MinKezd message.
                    case "SzuloKedvTol":

                        if (SzuloKedvIg != null)
                        {
                            if (SzuloKedvIg <  SzuloKedvTol)
                            {
                                message = "A kedvezmény érvényességének kezdete nem lehet későbbi, mint a kedvezmény érvényességének vége!";
                            }
                        }

                        // The overlap query always runs here, even when the date-order check has
                        // already failed.
                        if (dbclient.Szulo30KedvIntben(this.m_Record.dolg_kod, this.m_Record.szkedv_azon, this.SzuloKedvTol))
                        {
                            message = "Az érvényesség kezdete beleesik egy korábbi intervallumba";
                        }
                        if(SzuloKedvTol < m_MinKezd)
                        {
                            message = "Az érvényesség kezdete nem lehet korábbi, mint az anya 25. születésnapját követő hónap első napja, illetve kedvezmény rendelet hatályba lépésének napja ";
                        }
                        if (SzuloKedvTol > m_MaxVeg)
                        {
                            message = "Az érvényesség kezdete nem lehet későbbi, mint annak a hónapnak az utolsó napja, amiben az anya a 30. születésnapját betölti";
                        }

                        break;
                    case "SzuloKedvIg":
                        if (this.SzuloKedvIg != null)
                        {
                            if (SzuloKedvIg < SzuloKedvTol)
                            {
                                message = "A kedvezmény érvényességének vége nem lehet korábbi, mint a kedvezmény érvényességének kezdete!";
                            }
                        }


                        // A null end date means the interval stays open, so it skips both the
                        // overlap and the upper-limit checks.
                        if (SzuloKedvIg != null)
                        {
                            if (dbclient.Szulo30KedvIntben(this.m_Record.dolg_kod, this.m_Record.szkedv_azon, this.SzuloKedvIg.Value))
                            {
                                message = "Az érvényesség vége beleesik egy korábbi intervallumba";
                            }

                            if (this.SzuloKedvIg > this.m_MaxVeg)
                            {
                                message = "A kedvezmény érvényességének vége nem lehet későbbi mint annak a hónapnak az utolsó napja, amiben az anya a 30. születésnapját betölti!";
                            }
                        }
                        break;
                    case "SzuloKedvNyilatkErtek":
                        // The value is checked only when szkedv_teljes is 0; a null value passes,
                        // and the comparison with m_Maxkedv is done as double.
                        if( this.SzuloKedvTeljes == 0)
                        {
                            if( this.SzuloKedvNyilatkErtek != null )
                            {
                                if ((double)this.SzuloKedvNyilatkErtek.Value > m_Maxkedv)
                                {
                                    message = "A kedvezmény értéke nem haladhatja meg a megelőző évi KSH átlag bruttó kereset összegét!";                                    
                                }
                            }
                        }
                        break;                    
                }
            }

            return message;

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
