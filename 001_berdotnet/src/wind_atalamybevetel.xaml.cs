/*
 * A WPF user control that shows twelve monthly AtalanyBevetel records for a chosen year, lets the
 * user edit and store them, and shows quarterly and yearly totals. Assigning KivalasztottEv
 * triggers a load: when Modosithat is true, EvBetolt builds editable records from stored rows and
 * flags months returned by JogviszMinValtasokNyugdijasra; otherwise EvBetoltSzamolt builds the
 * months from AtalanyKiegy rows summed per month. Each load replaces m_Bevetels, puts one
 * AtalanyBevetelControl per month into panels st1 to st12, and recomputes the totals through
 * BevetelOsszesit. ButtonModosit starts editing on every record, Tarol writes the changes and
 * calls PSzfejSetHibas for the affected months, and Megsem rolls the edits back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_atalamybevetel.xaml
    /// </summary>
    public partial class wind_atalamybevetel : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Filled in the constructor with 41 consecutive years: index 0 holds 2022 and index 40
        /// holds 2062.
        /// </summary>
        private short[] m_Evek = new short[41];

        /// <summary>
        /// Starts at 0, so the constructor's assignment normally counts as a change and runs the
        /// first load.
        /// </summary>
        private short m_KivalasztottEv;

        /// <summary>
        /// Page-level edit flag; EvBetolt copies it into each new record so a reload during editing
        /// keeps the records editable.
        /// </summary>
        private bool m_InEditMode;

        private berdataprovider dbclient = null;

        /// <summary>
        /// The month-1 control, replaced by each load, kept so that entering edit mode can focus
        /// its nedBevetel field.
        /// </summary>
        private AtalanyBevetelControl abc1= null;

        /// <summary>
        /// Only the Month of each returned date is compared in EvBetolt; the year part is not
        /// checked.
        /// </summary>
        private List<DateTime> m_NyugdjasraValtasok = new List<DateTime>();

        /// <summary>
        /// Holds exactly twelve records, one per month, after a load; each load clears it and
        /// refills it.
        /// </summary>
        private ObservableCollection<EditableAtalanyAdozoBevetelRecord> m_Bevetels;

        /// <summary>
        /// Quarter totals: Bevetel1 covers months 1–3, Bevetel2 covers 4–6, Bevetel3 covers 7–9 and
        /// Bevetel4 covers 10–12. They are set only by BevetelOsszesit.
        /// </summary>
        private decimal m_Bevetel1 = decimal.Zero;
        private decimal m_Bevetel2 = decimal.Zero;
        private decimal m_Bevetel3 = decimal.Zero;
        private decimal m_Bevetel4 = decimal.Zero;
        private decimal m_OsszBevetel = decimal.Zero;

        /// <summary>
        /// Read each time the year changes, to choose between the editable load and the computed
        /// load.
        /// </summary>
        private bool m_Modosithat = true;

        public wind_atalamybevetel(berdataprovider DBClient, bool modosithat)
        {
            // Must run before the year is assigned below, because the load fills the st1..st12
            // panels created by the XAML.
            InitializeComponent();

            // The XAML binds to this control's own properties, such as the totals, Evek and
            // InEditMode.
            this.DataContext = this;

            dbclient = DBClient;

            m_Modosithat = modosithat;

            m_InEditMode = false;

            m_Bevetels = new ObservableCollection<EditableAtalanyAdozoBevetelRecord>();

            for (int a = 0; a < 41; a++)
            {
                m_Evek[a] = (short)(a + 2022);
            }

            // This goes through the property setter and loads the year, so dbclient and
            // m_Modosithat must already be set. If Aktidoszak_id is 0, the value does not change
            // and no load happens.
            KivalasztottEv = prgvar.Aktidoszak_id;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The setter compares array references, so changing elements of the same array raises no
        /// notification.
        /// </summary>
        public short[] Evek
        {
            get { return m_Evek; }
            set
            {
                if (m_Evek == value)
                    return;
                m_Evek = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Evek"));
                }
            }
        }

        public short KivalasztottEv
        {
            get { return m_KivalasztottEv; }
            // Loads the year before raising the notification, so the totals are already recomputed
            // when bindings react. Changing Modosithat later does not reload the year.
            set
            {
                if (m_KivalasztottEv == value)
                    return;
                m_KivalasztottEv = value;
                
                if (Modosithat)
                {
                    EvBetolt(KivalasztottEv);
                }
                else
                {
                    EvBetoltSzamolt(KivalasztottEv);
                }
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KivalasztottEv"));
                }
            }
        }

        /// <summary>
        /// Only the page flag; the button handlers switch each record's own InEditMode separately.
        /// </summary>
        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                if (m_InEditMode == value)
                    return;
                m_InEditMode = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("InEditMode"));
                }
            }
        }

        public bool Modosithat
        {
            get { return m_Modosithat; }
            set
            {
                if (m_Modosithat == value)
                    return;
                m_Modosithat = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Modosithat"));
                }
            }
        }

        /// <summary>
        /// For each month 1..12, uses the stored row whose honap matches, or a fresh empty record
        /// for (Ev, month). For example, if recs holds rows for months 3 and 7, those two wrap
        /// stored data and the other ten are new. If two rows share a month, the later one in the
        /// list wins.
        /// </summary>
        void EvBetolt(short Ev)
        {
            // The cleared list is then replaced by the list returned from the provider, so later
            // code uses only the new contents.
            m_NyugdjasraValtasok.Clear();
            m_NyugdjasraValtasok = dbclient.JogviszMinValtasokNyugdijasra(Ev);
            m_Bevetels.Clear();
            List<AtalanyBevetel> recs = dbclient.GetAllAtalanyBevetelForEv(Ev);

            EditableAtalanyAdozoBevetelRecord abev = new EditableAtalanyAdozoBevetelRecord(dbclient);
            for (short a = 1; a <= 12; a++)
            {
                bool talaltam = false;
                foreach (var item in recs)
                {
                    if (item.honap == a)
                    {
                        talaltam = true;
                        abev = new EditableAtalanyAdozoBevetelRecord(dbclient, item);
                    }

                }
                if (!talaltam)
                {
                    abev = new EditableAtalanyAdozoBevetelRecord(dbclient, Ev, a);
                }
                // Any returned date in month a sets KellMegosztas, for example a date in May flags
                // month 5.
                foreach (var item in m_NyugdjasraValtasok)
                {
                    if(item.Month == a)
                    {
                        abev.KellMegosztas = true;
                    }
                }
                abev.InEditMode = m_InEditMode;

                // Puts a record created during edit mode into edit state, so a later CancelEdit or
                // EndEdit has a snapshot to work with.
                if (m_InEditMode) abev.BeginEdit();

                m_Bevetels.Add(abev);
            }

            // The old controls are removed so that each panel holds only the current month's
            // control.
            st1.Children.Clear();
            st2.Children.Clear();
            st3.Children.Clear();
            st4.Children.Clear();
            st5.Children.Clear();
            st6.Children.Clear();
            st7.Children.Clear();
            st8.Children.Clear();
            st9.Children.Clear();
            st10.Children.Clear();
            st11.Children.Clear();
            st12.Children.Clear();

            foreach (var item in m_Bevetels)
            {
                AtalanyBevetelControl abc = new AtalanyBevetelControl(dbclient, item);
                // Every control's ButtonMegoszt reloads the whole year through
                // ButtonMegoszt_Click.
                abc.ButtonMegoszt.Click += ButtonMegoszt_Click; 
                switch (item.Honap)
                {
                    case 1:
                        st1.Children.Add(abc);
                        this.abc1 = abc;
                        break;
                    case 2:
                        st2.Children.Add(abc);
                        break;
                    case 3:
                        st3.Children.Add(abc);
                        break;
                    case 4:
                        st4.Children.Add(abc);
                        break;
                    case 5:
                        st5.Children.Add(abc);
                        break;
                    case 6:
                        st6.Children.Add(abc);
                        break;
                    case 7:
                        st7.Children.Add(abc);
                        break;
                    case 8:
                        st8.Children.Add(abc);
                        break;
                    case 9:
                        st9.Children.Add(abc);
                        break;
                    case 10:
                        st10.Children.Add(abc);
                        break;
                    case 11:
                        st11.Children.Add(abc);
                        break;
                    case 12:
                        st12.Children.Add(abc);
                        break;
                }
                // In edit mode, focus goes to the January amount field after the reload.
                if((item.Honap == 1)&&m_InEditMode)
                {
                    abc.nedBevetel.Focus();
                }
            }
            BevetelOsszesit();

        }

        /// <summary>
        /// Rebuilds all twelve records from the database, so values that were typed but not stored
        /// are replaced by the stored ones. Edit mode stays on because EvBetolt reads m_InEditMode.
        /// </summary>
        private void ButtonMegoszt_Click(object sender, RoutedEventArgs e)
        {
            EvBetolt(m_KivalasztottEv);
        }

        /// <summary>
        /// Each quarter sum is rounded to a whole number, with .5 rounded away from zero, and the
        /// year total adds the rounded quarters. For example, quarter sums of 0.5, 0.5, 0 and 0
        /// give 1 + 1 + 0 + 0 = 2, not a rounded 1.
        /// </summary>
        private void BevetelOsszesit()
        {
            Bevetel1 = Math.Round(m_Bevetels.Where(b => b.Honap >= 1 && b.Honap <= 3).Select(b => b.Bevetel).Sum(), 0, MidpointRounding.AwayFromZero);
            Bevetel2 = Math.Round(m_Bevetels.Where(b => b.Honap >= 4 && b.Honap <= 6).Select(b => b.Bevetel).Sum(), 0, MidpointRounding.AwayFromZero);
            Bevetel3 = Math.Round(m_Bevetels.Where(b => b.Honap >= 7 && b.Honap <= 9).Select(b => b.Bevetel).Sum(), 0, MidpointRounding.AwayFromZero);
            Bevetel4 = Math.Round(m_Bevetels.Where(b => b.Honap >= 10 && b.Honap <= 12).Select(b => b.Bevetel).Sum(), 0, MidpointRounding.AwayFromZero);
            OsszBevetel = Bevetel1 + Bevetel2 + Bevetel3 + Bevetel4;
        }

        /// <summary>
        /// Read-only view: each month is the sum of kiegy_netto over rows whose kiegy_dat falls in
        /// that month, rounded to a whole number with .5 away from zero. For example, 1200.4 and
        /// 300.2 in March give 1500.6, which rounds to 1501. It reads KivalasztottEv rather than
        /// Ev; the two are equal when called from the setter.
        /// </summary>
        private void EvBetoltSzamolt(short Ev)
        {
            m_Bevetels.Clear();
            List<AtalanyKiegy> recs = dbclient.GetAllAtalanyKiegyForEv(KivalasztottEv);
            for (short i = 1; i <= 12; i++)
            {
                decimal ertek = recs.Where(k => k.kiegy_dat.Month == i).Select(k => k.kiegy_netto).Sum();
                AtalanyBevetel ab = new AtalanyBevetel() { ev = KivalasztottEv, honap = i, bevetel = Math.Round(ertek,0,MidpointRounding.AwayFromZero) };
                EditableAtalanyAdozoBevetelRecord abev = new EditableAtalanyAdozoBevetelRecord(dbclient, ab);
                m_Bevetels.Add(abev);
            }

            st1.Children.Clear();
            st2.Children.Clear();
            st3.Children.Clear();
            st4.Children.Clear();
            st5.Children.Clear();
            st6.Children.Clear();
            st7.Children.Clear();
            st8.Children.Clear();
            st9.Children.Clear();
            st10.Children.Clear();
            st11.Children.Clear();
            st12.Children.Clear();

            foreach (var item in m_Bevetels)
            {
                // These controls get no ButtonMegoszt handler and no BeginEdit, and KellMegosztas
                // is not set in this path.
                AtalanyBevetelControl abc = new AtalanyBevetelControl(dbclient, item);
                switch (item.Honap)
                {
                    case 1:
                        st1.Children.Add(abc);
                        abc1 = abc;
                        break;
                    case 2:
                        st2.Children.Add(abc);
                        break;
                    case 3:
                        st3.Children.Add(abc);
                        break;
                    case 4:
                        st4.Children.Add(abc);
                        break;
                    case 5:
                        st5.Children.Add(abc);
                        break;
                    case 6:
                        st6.Children.Add(abc);
                        break;
                    case 7:
                        st7.Children.Add(abc);
                        break;
                    case 8:
                        st8.Children.Add(abc);
                        break;
                    case 9:
                        st9.Children.Add(abc);
                        break;
                    case 10:
                        st10.Children.Add(abc);
                        break;
                    case 11:
                        st11.Children.Add(abc);
                        break;
                    case 12:
                        st12.Children.Add(abc);
                        break;
                }
            }
            BevetelOsszesit();
        }

        /// <summary>
        /// A record that already exists is updated with mode 1 only when its bevetel differs from
        /// the Cache copy, and its month is queued. A new record is always inserted with mode 0,
        /// and its month is queued only if its amount is non-zero. For example, month 5 changed
        /// from 100 to 120 is updated and queued, while a new month 7 with 0 is inserted but not
        /// queued.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            List<int> HonapsSzamfejtesek = new List<int>();
            string error = string.Empty;
            List<string> errors = new List<string>();
            foreach (var item in m_Bevetels)
            {
                // The same error variable is passed by ref to every store call.
                if (dbclient.AtalanyBevetelExists(item.Record))
                {
                    if(item.Record.bevetel != item.Cache.bevetel)
                    {
                        if (!dbclient.AtalanyBevetelMuv(item.Record, 1, ref error)) 
                        {
                            errors.Add(error);
                        }
                        HonapsSzamfejtesek.Add(item.Honap);
                    }
                }
                else
                {
                    if (!dbclient.AtalanyBevetelMuv(item.Record, 0, ref error))
                    {
                        errors.Add(error);
                    }
                    if (item.Bevetel != decimal.Zero)
                    {
                        HonapsSzamfejtesek.Add(item.Honap);
                    }
                }
                // Edits are committed on each record even when its store call failed.
                item.EndEdit();
                item.InEditMode = false;
            }
            if (errors.Count > 0)
            {
                MessageBox.Show("Hiba történt a bevételek tárolása közben!" + Environment.NewLine + string.Join(Environment.NewLine, errors), "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // Each queued month gets its own PSzfejSetHibas call with 14, and every failure shows
            // its own message box.
            if (HonapsSzamfejtesek.Count > 0)
            {
                error = string.Empty;
                foreach (var item in HonapsSzamfejtesek)
                {
                    //Számfejtések jelölése
                    if (!dbclient.PSzfejSetHibas(KivalasztottEv, item, 14, ref error))
                    {
                        MessageBox.Show("Hiba történt a számfejtések megjelölése közben!" + Environment.NewLine + error, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            // The totals are recomputed after storing so they reflect the committed amounts.
            InEditMode = false;
            BevetelOsszesit();
        }

        /// <summary>
        /// Rolls each record back to the state saved by BeginEdit; the totals are not recomputed
        /// here.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in m_Bevetels)
            { 
                item.CancelEdit();
                item.InEditMode = false;
            }
            InEditMode = false;
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // While Alt is held, WPF reports the pressed key in SystemKey rather than Key, so the
            // switch checks SystemKey.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if(TarolButton.IsEnabled)
                        {
                            // Raising Click runs the same handler as a mouse click, and only while
                            // the button is enabled.
                            if(TarolButton.IsEnabled) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        }
                        break;
                        case Key.S:
                        if (MegsemButton.IsEnabled)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Snapshots every record with BeginEdit so Megsem can roll it back, then focuses January's
        /// field through abc1, which is assigned by the last load.
        /// </summary>
        private void ButtonModosit_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in m_Bevetels)
            {
                item.BeginEdit();
                item.InEditMode = true;
            }
            InEditMode = true;
            abc1.nedBevetel.Focus();
        }

        /// <summary>
        /// Bevetel1–Bevetel4 and OsszBevetel notify only when the value actually changes, so
        /// recomputing equal totals raises no events.
        /// </summary>
        public decimal Bevetel1
        {
            get { return m_Bevetel1; }
            set
            {
                if (m_Bevetel1 == value)
                    return;
                m_Bevetel1 = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Bevetel1"));
                }
            }
        }

        public decimal Bevetel2
        {
            get { return m_Bevetel2; }
            set
            {
                if (m_Bevetel2 == value)
                    return;
                m_Bevetel2 = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Bevetel2"));
                }
            }
        }

        public decimal Bevetel3
        {
            get { return m_Bevetel3; }
            set
            {
                if (m_Bevetel3 == value)
                    return;
                m_Bevetel3 = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Bevetel3"));
                }
            }
        }

        public decimal Bevetel4
        {
            get { return m_Bevetel4; }
            set
            {
                if (m_Bevetel4 == value)
                    return;
                m_Bevetel4 = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Bevetel4"));
                }
            }
        }

        public decimal OsszBevetel
        {
            get { return m_OsszBevetel; }
            set
            {
                if (m_OsszBevetel == value)
                    return;
                m_OsszBevetel = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("OsszBevetel"));
                }
            }
        }
    }
}
