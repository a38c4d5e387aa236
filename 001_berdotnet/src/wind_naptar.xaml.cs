/*
 * Shows one month as a grid of day controls, each holding a calendar record that is either loaded
 * from the database or created for a date that has none. The selected month and year live in two
 * fields, and the previous and next buttons only change those properties, which raise change
 * notifications. HonapBetolt, run from the month selection handler, rebuilds m_Naptars and the
 * week rows for the current selection. HetekToHonapGrid must run before the day controls are
 * placed so that the grid has enough rows. The day-type counts are derived from m_Naptars and are
 * announced again after a day-type popup closes with a true result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;

namespace berdotnet
{
    public partial class wind_naptar : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Data access object used to fetch the month's records, and handed to records created here
        /// and to the day-type popup.
        /// </summary>
        private berdataprovider dbclient = null;
        /// <summary>
        /// Selected month, 1 to 12; the navigation buttons wrap it at both ends and change
        /// m_KivalasztottEv along with it.
        /// </summary>
        private short m_KivalasztottHonap;
        private int m_KivalasztottEv;
        private EditableNaptarRecord m_NapRecord = null;
        public event PropertyChangedEventHandler PropertyChanged;
        // Culture info
        private CultureInfo _cultureInfo = new CultureInfo(CultureInfo.CurrentUICulture.LCID);
        /// <summary>
        /// Calendar of the current UI culture, used only to get the number of days in the selected
        /// month.
        /// </summary>
        private System.Globalization.Calendar sysCal;
        /// <summary>
        /// After HonapBetolt runs, holds one record per day of the displayed month in day order;
        /// the day-type counts are computed from it.
        /// </summary>
        private ObservableCollection<EditableNaptarRecord> m_Naptars;
        //-------------------------------------
        public wind_naptar(berdataprovider DBClient)
        {
            this.InitializeComponent();
            this.DataContext = this;      
            dbclient = DBClient;
            m_NapRecord = new EditableNaptarRecord(dbclient);
            _cultureInfo = new CultureInfo(CultureInfo.CurrentUICulture.LCID);
            sysCal = _cultureInfo.Calendar;
            m_Naptars = new ObservableCollection<EditableNaptarRecord>();
            // Starts on today's month and year; these setters do not fill the grid, which only
            // HonapBetolt does.
            this.KivalasztottHonap = Convert.ToInt16(DateTime.Today.Month);
            this.KivalasztottEv = Convert.ToInt16(DateTime.Today.Year);
            

            // -------------------------------
            prgvar.NapszinAllit();
        }
        //-------------------------------------
        public static ObservableCollection<KodTablaClass> Honapok
        {
            get { return prgvar.Honapok; }
        }
        //-------------------------------------
        public short KivalasztottHonap
        {
            get { return m_KivalasztottHonap; }
            set
            {
                // Returning on an unchanged value keeps repeated assignments from raising
                // notifications.
                if (m_KivalasztottHonap == value) return;
                m_KivalasztottHonap = value;
                if (PropertyChanged != null)
                {
                  PropertyChanged(this, new PropertyChangedEventArgs("KivalasztottHonap"));
                  // The neighbouring month names and the day-type counts depend on the month, so
                  // they are announced together with it.
                  PropertyChanged(this, new PropertyChangedEventArgs("ElozoHonapNev"));
                  PropertyChanged(this, new PropertyChangedEventArgs("KovetkezoHonapNev"));
                  PropertyChanged(this, new PropertyChangedEventArgs("MunkaNapok"));
                  PropertyChanged(this, new PropertyChangedEventArgs("PihenoNapok"));
                  PropertyChanged(this, new PropertyChangedEventArgs("MunkaszunetiNapok"));
                }
            }
        }
        //-------------------------------------
        public EditableNaptarRecord NapRecord
        {
            get { return m_NapRecord; }
        }
        //-------------------------------------
        public int KivalasztottEv
        {
            get { return m_KivalasztottEv; }
            set
            {
                if (m_KivalasztottEv == value) return;
                m_KivalasztottEv = value;
                if (PropertyChanged != null)
                {
                  PropertyChanged(this, new PropertyChangedEventArgs("KivalasztottEv"));
                }
            }
        }
        //-------------------------------------
        public string ElozoHonapNev
        {
            get
            {
                string honapnev = "";
                int honapkod = 0;
                // January wraps to December, so month 1 looks up code 12 and month 5 looks up 4;
                // if no entry in prgvar.Honapok has that code, the name stays empty and only the
                // arrow is returned.
                if (m_KivalasztottHonap == 1) honapkod = 12; else honapkod = m_KivalasztottHonap - 1;
                foreach (KodTablaClass kt in prgvar.Honapok)
                {
                    if (kt.Kod == honapkod)
                    {
                        honapnev = kt.Nev;
                        break;
                    }
                }
                return "◄   " + honapnev;
            }
        }
        //-------------------------------------
        public string KovetkezoHonapNev
        {
            get
            {
                string honapnev = "";
                int honapkod = 0;
                // December wraps to January, so month 12 looks up code 1.
                if (m_KivalasztottHonap == 12) honapkod = 1; else honapkod = m_KivalasztottHonap + 1;
                foreach (KodTablaClass kt in prgvar.Honapok)
                {
                    if (kt.Kod == honapkod)
                    {
                        honapnev = kt.Nev;
                        break;
                    }
                }
                return honapnev + "   ►";
            }
        }
        //-------------------------------------
        public int MunkaNapok
        {
            // Counts the displayed month's records whose NapTipus is 0; the two properties below
            // do the same for 1 and 2, so a day with any other type is counted by none of them.
            get{return(from n in m_Naptars.Cast<EditableNaptarRecord>() where n.NapTipus == 0 select n).Count();}
        }
        //-------------------------------------
        public int PihenoNapok
        {
            get { return (from n in m_Naptars.Cast<EditableNaptarRecord>() where n.NapTipus == 1 select n).Count(); }
        }
        //-------------------------------------
        public int MunkaszunetiNapok
        {
            get { return (from n in m_Naptars.Cast<EditableNaptarRecord>() where n.NapTipus == 2 select n).Count(); }
        }
        //-------------------------------------
        public SolidColorBrush MunkanapSzin
        {
            get
            {
                return prgvar.MunkanapSzin;
            }
        }
        //---------------------------------
        public SolidColorBrush PihenonapSzin
        {
            get
            {
                return prgvar.PihenonapSzin;
            }
        }
        //---------------------------------
        public SolidColorBrush MunkaszunetinapSzin
        {
            get
            {
                return prgvar.MunkaszunetinapSzin;
            }
        }
        //-------------------------------------
        private void HonapCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            HonapBetolt(m_KivalasztottEv,m_KivalasztottHonap);
        }
        // -------------------------------------
        private void ElozoHonapButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_KivalasztottHonap == 1)
            {
                // The year changes before the month, so when the month setter raises its
                // notifications the year is already correct: month 1 of year Y becomes month 12 of
                // year Y-1.
                KivalasztottEv = m_KivalasztottEv - 1;
                KivalasztottHonap = 12;
            }
            else
            {
                KivalasztottHonap--;
            }
        }
        //-------------------------------------
        private void KovetkezoHonapButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_KivalasztottHonap == 12)
            {
                // Same order as above, year first, so month 12 of year Y becomes month 1 of year
                // Y+1.
                KivalasztottEv = m_KivalasztottEv + 1;
                KivalasztottHonap = 1;
            }
            else
            {
                KivalasztottHonap++;
            }
        }
        /// <summary>
        /// Rebuilds the month view from m_KivalasztottEv and m_KivalasztottHonap rather than from
        /// its arguments: first one record per day, then one HetControl per week row holding a
        /// NapControl for each day.
        /// </summary>
        private void HonapBetolt(int Ev, short Honap)
        {
            int p = sysCal.GetDaysInMonth(m_KivalasztottEv, (int)m_KivalasztottHonap);
            int k;
            int l;
            
            // Clearing first makes the collection, and the counts derived from it, describe only
            // the newly loaded month.
            m_Naptars.Clear();
            List<Naptar> naptarok = dbclient.GetAllNaptar(m_KivalasztottEv, (int)m_KivalasztottHonap);
             

            EditableNaptarRecord napi = new EditableNaptarRecord(dbclient);
            for (int i = 1; i <= p; i++)
            {
                bool vanmarrog=false;
                foreach (Naptar nap in naptarok)
                {
                    // A stored record is used when its datum equals midnight of day i; if several
                    // match, the last one found is kept, and days with no match get a new record
                    // built for that date.
                    if (nap.datum == new DateTime(m_KivalasztottEv, m_KivalasztottHonap, i))
                    {
                        vanmarrog = true;
                        napi = new EditableNaptarRecord(nap);
                    }
                }
                if (!vanmarrog)
                {
                    napi = new EditableNaptarRecord(dbclient,new DateTime(m_KivalasztottEv, m_KivalasztottHonap, i));
                }
                m_Naptars.Add(napi);
            }

            #region Naptar
            // Innetől megy a dinamikus vezérlő felépítés
            k = Convert.ToInt32(Enum.ToObject(typeof(DayOfWeek), new DateTime(m_KivalasztottEv, m_KivalasztottHonap, 1).DayOfWeek));
            // DayOfWeek counts Sunday as 0, so this shifts to Monday 0 through Sunday 6, the
            // number of blank cells before day 1; a month starting on Wednesday gives 3, then k =
            // 2.
            if (k == 0) k = 6; else k--;
            l = 0;
            // Row control for the week being filled; it is added to NapokGrid when the next week
            // starts, and once more after the loop for the last week.
            HetControl hetie = new HetControl();
            NapokGrid.Children.Clear();
            // Row definitions must exist before Grid.SetRow places the week controls.
            HetekToHonapGrid(p, k);
            

            foreach (var record in m_Naptars)
            {
                int index = record.NapSorsz;
                // A new week begins at a day whose index + k - 1 is a multiple of 7, which is each
                // Monday; with k = 2 that is days 6, 13, 20 and 27. The index != 1 test stops a
                // month starting on Monday (k = 0) from adding an empty first row.
                if (index != 1 && Math.IEEERemainder(index + k - 1,7) == 0)
                {
                    Grid.SetRow(hetie,l);
                    NapokGrid.Children.Add(hetie);
                    hetie = new HetControl();
                    l++;
                }
                
                NapControl nap = new NapControl();
                nap.NapRecord = record;
                nap.Tag = index;
                // Only when prgvar.IsMinovels is set can a day be double-clicked to change its
                // type.
                if (prgvar.IsMinovels)
                {
                    nap.MouseDoubleClick += new MouseButtonEventHandler(napBox_MouseDoubleClick);
                }
                // The column is index - 7l + k, so Monday lands in column 1 and Sunday in column
                // 7; with k = 2, day 1 goes to column 3, and day 6, on row 1, goes to column 1.
                Grid.SetColumn(nap, index - (l * 7) + k);
                hetie.HetRowGrid.Children.Add(nap);
            }
            // Adds the last week, which the loop never closes.
            Grid.SetRow(hetie, l);
            NapokGrid.Children.Add(hetie);
            #endregion
        }
        //-------------------------------------
        private void napBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Opens the day-type popup modally for the clicked day's record, owned by the
            // containing window, and subscribes to Closed before ShowDialog blocks.
            if (e.Source is NapControl)
            {
                PopupNaptipus najbocs=new PopupNaptipus(dbclient,((NapControl)e.Source).NapRecord);
                najbocs.Owner = Window.GetWindow(this);
                najbocs.WindowTitle = "Törvényes munkaidőnaptár naptípus beállítás";
                najbocs.NapRecord.UjNaptar = false;
                najbocs.Closed += PopupNapTipus_Closed;
                najbocs.ShowDialog();
            }
        }
        //-------------------------------------
        private void PopupNapTipus_Closed(object sender, System.EventArgs e)
        {
            var popup = sender as PopupNaptipus;
		    if(popup != null){
                popup.Closed -= PopupNapTipus_Closed;
			    // Only a true DialogResult announces the counts again, since only then may the
			    // day's type have changed; a cancelled dialog leaves them as they were.
			    if (popup.DialogResult.HasValue && popup.DialogResult.Value){
                  PropertyChanged(this, new PropertyChangedEventArgs("MunkaNapok"));
                  PropertyChanged(this, new PropertyChangedEventArgs("PihenoNapok"));
                  PropertyChanged(this, new PropertyChangedEventArgs("MunkaszunetiNapok"));
                }

            }
        }
        //-------------------------------------
        private void HetekToHonapGrid(int HonapNapjai, int Eltol)
        {
            // Recreates the rows of NapokGrid as equal star-height rows, enough for the leading
            // blanks, the days, and the trailing blanks that fill the last week.
            NapokGrid.RowDefinitions.Clear();

            GridLength hmgte = new GridLength(60, GridUnitType.Star);
            int h7 = 7;
            System.Type hetbyte = typeof(DayOfWeek);
            DateTime honapvegenapja;
            honapvegenapja = new DateTime(m_KivalasztottEv, m_KivalasztottHonap, 1);
            honapvegenapja = honapvegenapja.AddDays(HonapNapjai - 1);
            // Counts the blank cells after the last day up to Sunday as (7 - DayOfWeek) % 7, so a
            // Sunday gives 0 and a Friday gives 2.
            int honapvegenaplusk = (h7 - Convert.ToInt32(Enum.ToObject(hetbyte, honapvegenapja.DayOfWeek))) % h7;

            // A 31-day month starting on Wednesday has k = 2 and ends on Friday with 2 trailing
            // blanks, giving (31 + 2 + 2) / 7 = 5 rows; the sum always spans whole
            // Monday-to-Sunday weeks.
            for (int i = 1; i <= Convert.ToInt32((HonapNapjai + Eltol + honapvegenaplusk) / 7); i++)
            {
                var rowpelup = new RowDefinition();
                rowpelup.Height = hmgte;
                NapokGrid.RowDefinitions.Add(rowpelup);
            }
        }
    }
}
