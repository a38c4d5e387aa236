/*
 * Shows one work schedule's calendar for one year as a grid of months and lets the user change day
 * types, hours and supplements for single or selected days, then saves each change through the
 * data provider. The constructor loads the year's day records into editable wrappers, and
 * NaptarRajzol turns them into one header row and one row per month. It also keeps running monthly
 * hour totals on the month controls. Selections are flags on the shared record list, set by
 * Ctrl-clicks, column headers or the filter button. The edit dialog's Closed handler writes the
 * result back to the grid, the records and the database.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet
{
    public partial class BeosztasNaptarPopup : Window, INotifyPropertyChanged, IDataErrorInfo
    {
        #region Változók

        private string m_BeosztasNev = string.Empty;
        private int m_BeosztasAzon = 0;

        /// <summary>
        /// Data provider used for every read and write in this window; it is handed to the edit and
        /// generator popups and to every record wrapper.
        /// </summary>
        private berdataprovider dbclient = null;

        private string m_WindowTitle = "";
        private bool m_VanMasikBeosztas = false;
        private short m_KivalasztottEv;
        /// <summary>
        /// Editable wrappers for the loaded year, in the order the provider returns them; drawing,
        /// every selection feature and the save loop all work on this same list.
        /// </summary>
        private List<EditableBeosztasNaptarRecord> m_NaptarNapok;

        /// <summary>
        /// Header row control; it is kept so MegszuntetButton_Click can reach its column header
        /// boxes to clear them.
        /// </summary>
        private BeosztasHonapControl fejlecCtrl;

        /// <summary>
        /// Column numbers whose header box is selected; toggled together with the header box in
        /// fejlecbox_MouseLeftButtonDown.
        /// </summary>
        private List<int> m_KijeloltOszlopok = new List<int>();
        /// <summary>
        /// Number of bound validation errors now active; Validation_Error counts it up and down.
        /// </summary>
        private int m_ErrorCount = 0;

        /// <summary>
        /// Weekday filter flags for KijeloltButton_Click; Monday to Friday start checked and
        /// Saturday and Sunday start unchecked.
        /// </summary>
        private bool m_HetfoKijelolt = true;
        private bool m_KeddKijelolt = true;
        private bool m_SzerdaKijelolt = true;
        private bool m_CsutortokKijelolt = true;
        private bool m_PentekKijelolt = true;
        private bool m_SzombatKijelolt = false;
        private bool m_VasarnapKijelolt = false;
        /// <summary>
        /// When false, the filter button skips days whose NapTipus is 3.
        /// </summary>
        private bool m_MunkaSzunetIs = false;

        /// <summary>
        /// Week spacing for the filter button: 1 picks every week and n picks every n-th week from
        /// the filter start, matching the codes in HetFajtak.
        /// </summary>
        private short m_HetFajta = 1;

        /// <summary>
        /// Daily hours for the schedule; null counts as 0 when monthly target hours are computed
        /// and is passed as-is to every record wrapper.
        /// </summary>
        private decimal? m_BeosztOra = null;

        #endregion

        #region Konstruktor, destruktor

        /// <summary>
        /// Stores the provider, year, schedule id, daily hours and the other-schedule flag, sets
        /// the filter range to the whole year, then loads and draws the calendar at once, so the
        /// provider must be ready before the window is built.
        /// </summary>
        public BeosztasNaptarPopup(berdataprovider DBClient, short ev, int beosztazon, decimal? beosztora, bool vanmasik)
        {
            this.InitializeComponent();

            // Binding to the window itself lets the XAML read the properties and the
            // IDataErrorInfo indexer below.
            this.DataContext = this;

            dbclient = DBClient;
            m_KivalasztottEv = ev;
            m_BeosztasAzon = beosztazon;
            m_BeosztOra = beosztora;
            m_VanMasikBeosztas = vanmasik;
            // The filter defaults run from January 1 to December 31 of the chosen year, so the
            // filter button with default settings covers the whole year.
            m_SzuresKezd = new DateTime(ev, 1, 1);
            m_SzuresVeg = new DateTime(ev, 12, 31);

            m_NaptarNapok = new List<EditableBeosztasNaptarRecord>();

            NaptarBetolt(m_KivalasztottEv, m_BeosztasAzon);

            // Called only after the calendar has been loaded and drawn.
            prgvar.NapszinAllit();
        }

        #endregion

        #region Publikus események

        /// <summary>
        /// Raised by every property setter below and, from Validation_Error, for Tarolhat.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Unlike most setters here, this one raises PropertyChanged even when the value is
        /// unchanged.
        /// </summary>
        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public string BeosztasNev
        {
            get { return m_BeosztasNev; }
            set
            {
                m_BeosztasNev = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("BeosztasNev"));
            }
        }

        /// <summary>
        /// Changing the year only raises a notification; it does not reload the calendar, which
        /// still uses the year in the field.
        /// </summary>
        public short KivalasztottEv
        {
            get { return m_KivalasztottEv; }
            set
            {
                if (m_KivalasztottEv == value) return;
                m_KivalasztottEv = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("KivalasztottEv"));
            }
        }

        /// <summary>
        /// Returns the list held in prgvar, so every window that binds to it shares the same
        /// instance.
        /// </summary>
        public List<idoszakwidthparams> Idoszakok
        {
            get
            {
                return prgvar.idoszakok;
            }
        }

        public int BeosztasAzon
        {
            get { return m_BeosztasAzon; }
            set
            {
                if (m_BeosztasAzon == value) return;
                m_BeosztasAzon = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("BeosztasAzon"));
            }
        }

        public bool VanMasikBeosztas
        {
            get { return m_VanMasikBeosztas; }
            set
            {
                if (m_VanMasikBeosztas == value) return;
                m_VanMasikBeosztas = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("VanMasikBeosztas"));
            }
        }

        #endregion

        #region Comboboxok eseménykezelői

        /// <summary>
        /// Any selection change reloads the same year and schedule from the database, which drops
        /// all day selections because new record wrappers are built.
        /// </summary>
        private void comboBoxidoszak_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NaptarBetolt(m_KivalasztottEv, m_BeosztasAzon);
        }

        #endregion

        #region Form gombok eseménykezelői

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #endregion

        #region Adat-feltöltő és -űrlap funkciók

        /// <summary>
        /// Fetches the day records for the schedule and year, wraps each one with the current daily
        /// hours, then rebuilds the grid; a wait cursor is shown for the duration.
        /// </summary>
        private void NaptarBetolt(short Ev, int beosztazon)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            List<BeosztasNaptar> Napok = dbclient.GetBeoasztasNaptarForBeosztasEv(beosztazon, Ev);

            // The list is cleared and refilled in place, so code holding m_NaptarNapok sees the
            // new records.
            m_NaptarNapok.Clear();
            foreach (BeosztasNaptar rec in Napok)
            {
                m_NaptarNapok.Add(new EditableBeosztasNaptarRecord(dbclient, rec, m_BeosztOra));
            }

            // The drawing step reads m_NaptarNapok, so it must run after the list has been
            // refilled.
            NaptarRajzol();

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Rebuilds the grid from nothing: row 0 holds 37 header boxes and rows 1 to 12 hold one
        /// month each. Days are placed so that a column always falls on the same weekday, and each
        /// month control starts with a target hour value and a running total.
        /// </summary>
        private void NaptarRajzol()
        {
            HonapokGrid.Children.Clear();
            HonapokGrid.RowDefinitions.Clear();

            // Star heights of 30 and 60 make the header row half as tall as a month row, whatever
            // the window size.
            GridLength glFejRow = new GridLength(30, GridUnitType.Star);
            GridLength glHonapRow = new GridLength(60, GridUnitType.Star);

            // Thirteen rows, from 0 to 12, so a month number can be used directly as its row
            // index.
            for (int h = 0; h <= 12; h++)
            {
                RowDefinition rowdef = new RowDefinition();
                if (h == 0)
                    rowdef.Height = glFejRow;
                else
                    rowdef.Height = glHonapRow;
                HonapokGrid.RowDefinitions.Add(rowdef);
            }
            //A fejléc rajzolása
            int aktualisHonap = 0;
            BeosztasHonapControl aktualisHonapControl;
            // The header is built with month 0, so its HonapSorsz never equals a real month number
            // when PopupNapTipus_Closed searches for a month.
            fejlecCtrl = new BeosztasHonapControl(aktualisHonap);
            Grid.SetRow(fejlecCtrl, aktualisHonap);
            HonapokGrid.Children.Add(fejlecCtrl);
            // Thirty-seven columns are enough because a month can start no later than column 7
            // (Sunday) and 7 + 30 = 37 for a 31-day month.
            for (int oszlop = 1; oszlop <= 37; oszlop++)
            {
                NapFejlecControl fejlecbox = new NapFejlecControl();
                // Column 1 gives 1, column 7 gives 0 and column 8 gives 1 again, so the header
                // weekday number repeats every seven columns and 0 falls on the Sunday columns.
                fejlecbox.NapSorsz = oszlop % 7;
                fejlecbox.Oszlop = oszlop;
                fejlecbox.MouseLeftButtonDown += new MouseButtonEventHandler(fejlecbox_MouseLeftButtonDown);
                Grid.SetColumn(fejlecbox, oszlop);
                fejlecCtrl.HonapRowGrid.Children.Add(fejlecbox);
            }
            aktualisHonapControl = new BeosztasHonapControl(aktualisHonap);
            int oszlopidx = 0;
            // The loop starts a new month control whenever Honap changes, so it relies on the
            // records arriving grouped by month in date order; a month split apart would get a
            // second control in the same row.
            foreach (EditableBeosztasNaptarRecord rec in m_NaptarNapok)
            {
                // aktualisHonap starts at 0 and months are 1 to 12, so the first record always
                // opens a new month control.
                if (aktualisHonap != rec.Honap)
                {
                    aktualisHonap = rec.Honap;
                    aktualisHonapControl = new BeosztasHonapControl(aktualisHonap);
                    int munkanap = dbclient.NaptarGetMunkanapokSzama((int)m_KivalasztottEv, aktualisHonap);
                    // The target is the provider's workday count for the month times the daily
                    // hours; for example 21 workdays at 8 hours gives 168, and a null daily hour
                    // value gives 0.
                    aktualisHonapControl.NaptarOrak = (decimal)munkanap * (m_BeosztOra ?? 0m);
                    aktualisHonapControl.HaviBeosztOrak = 0m;
                    Grid.SetRow(aktualisHonapControl, aktualisHonap);
                    HonapokGrid.Children.Add(aktualisHonapControl);
                    // A month starts in the column of its first day's weekday, with Sunday (Hetnap
                    // 0) moved to column 7; for example a month starting on Wednesday starts in
                    // column 3 and a 31-day month then ends in column 33.
                    oszlopidx = rec.Hetnap == 0 ? 7 : rec.Hetnap;
                }

                BeosztasNapControl napBox = new BeosztasNapControl();
                napBox.NapRecord = rec;
                // The column is stored on the record so that header column selection can find
                // every day drawn under that header.
                napBox.NapRecord.Oszlop = oszlopidx;
                napBox.Tag = rec.EvNap;
                // A 0, 11 és 12 típusú napok óráit számítjuk bele a havi beosztási órákba
                if (!(rec.NapTipus != 0 && rec.NapTipus != 11) || rec.NapTipus == 12)
                {
                    // The condition is true exactly for NapTipus 0, 11 and 12;
                    // PopupNapTipus_Closed uses the same test to undo and redo these sums, so both
                    // places must change together.
                    aktualisHonapControl.HaviBeosztOrak += rec.Ora;
                }

                // Each day box gets its own handlers for edit, Ctrl-click toggle and Ctrl-hover
                // selection.
                napBox.MouseDoubleClick += napBox_MouseDoubleClick;
                napBox.MouseLeftButtonDown += napBox_MouseLeftButtonDown;
                napBox.MouseEnter += napBox_MouseEnter;

                Grid.SetColumn(napBox, oszlopidx);
                aktualisHonapControl.HonapRowGrid.Children.Add(napBox);
                // Days follow each other in consecutive columns, so dates in a month must have no
                // gaps for the columns to keep matching weekdays.
                oszlopidx++;
            }
        }

        /// <summary>
        /// Holding Ctrl while moving over day boxes selects each box entered; this path only ever
        /// sets selection and never clears it.
        /// </summary>
        private void napBox_MouseEnter(object sender, MouseEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                (e.Source as BeosztasNapControl).NapRecord.Selected = true;
            }
        }

        /// <summary>
        /// Ctrl-click flips the day's selection flag; a click without Ctrl does nothing here.
        /// </summary>
        private void napBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.Source is BeosztasNapControl)
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    if ((e.Source as BeosztasNapControl).NapRecord.Selected)
                    {
                        (e.Source as BeosztasNapControl).NapRecord.Selected = false;
                    } else
                    {
                        (e.Source as BeosztasNapControl).NapRecord.Selected = true;
                    }
                }
            }
        }

        #endregion

        #region Kalendárium módosító funkciók

        /// <summary>
        /// Double-click opens the day-type dialog for this day alone (Csoportos is false); the work
        /// on the result is done in PopupNapTipus_Closed.
        /// </summary>
        private void napBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.Source is BeosztasNapControl)
            {
                BeosztasNaptar rec = (e.Source as BeosztasNapControl).NapRecord.Record;

                // The dialog gets a fresh copy of the day's data, so the shown record is not
                // changed unless the user confirms with OK.
                BeosztasNaptar bnrec = new BeosztasNaptar
                {
                    datum = rec.datum,
                    naptipus = rec.naptipus,
                    beosztas_azon = rec.beosztas_azon,
                    ora = rec.ora
                };
                EditableBeosztasNaptarRecord ebnrec = new EditableBeosztasNaptarRecord(dbclient, bnrec, m_BeosztOra);

                PopupBeosztasNaptipus PopupNapTipus = new PopupBeosztasNaptipus(dbclient, ebnrec);
                PopupNapTipus.Owner = Window.GetWindow(this);
                PopupNapTipus.WindowTitle = "Munkaidő beosztás naptípus beállítás";
                PopupNapTipus.Csoportos = false;
                PopupNapTipus.Closed += new EventHandler(PopupNapTipus_Closed);
                PopupNapTipus.ShowDialog();
            }
        }

        /// <summary>
        /// Applies a confirmed dialog result to the edited day, and in group mode also to every
        /// selected day. For each changed day it corrects the month total, saves the day, replaces
        /// its supplements and syncs them with the stored ones. A cancelled dialog only clears all
        /// selections.
        /// </summary>
        private void PopupNapTipus_Closed(object sender, EventArgs e)
        {
            PopupBeosztasNaptipus popup = sender as PopupBeosztasNaptipus;
            if (popup != null)
            {
                // Unsubscribing here lets the closed dialog be released, since both opening paths
                // attach this handler anew each time.
                popup.Closed -= new EventHandler(PopupNapTipus_Closed);
                // Csak akkor dolgozzuk fel az eredményt, ha 'OK'-t kattintottak
                if (popup.DialogResult.HasValue && popup.DialogResult.Value)
                {

                    // Holds the dialog's new type and hours only so each record can be compared
                    // with them.
                    BeosztasNaptar beosztnaptemp = new BeosztasNaptar();
                    beosztnaptemp.datum = popup.NapRecord.Datum;
                    beosztnaptemp.naptipus = popup.NapRecord.NapTipus;
                    beosztnaptemp.ora = popup.NapRecord.Ora;
                    beosztnaptemp.beosztas_azon = this.BeosztasAzon;
                    string szoveg = string.Empty;

                    // The first condition matches the day that was opened; in group mode every
                    // selected day is processed as well.
                    foreach (EditableBeosztasNaptarRecord rec in m_NaptarNapok)
                    {
                        if (rec.EvNap == popup.NapRecord.EvNap || (popup.Csoportos && rec.Selected))
                        {
                            // Month totals are corrected only when the type or the hours differ;
                            // the save and supplement steps below run either way.
                            if (rec.NapTipus != beosztnaptemp.naptipus || rec.Ora != beosztnaptemp.ora)
                            {
                                // Erintett havi beosztasi orak korrekcioja
                                foreach (object child in HonapokGrid.Children)
                                {
                                    // Every grid child was added as a BeosztasHonapControl, and
                                    // the header never matches because its HonapSorsz is 0.
                                    BeosztasHonapControl bhc = child as BeosztasHonapControl;
                                    if (bhc.HonapSorsz == rec.Datum.Month)
                                    {
                                        // Korrekcio, mert ezt itt vettuk bele
                                        if (!(rec.NapTipus != 0 && rec.NapTipus != 11) || rec.NapTipus == 12)
                                        {
                                            // The old hours come out of the total only if the old
                                            // type was one of the counted types; for example a
                                            // type 0 day of 8 hours changed to a type 3 day takes
                                            // 8 off the month and adds nothing back.
                                            bhc.HaviBeosztOrak -= rec.Ora;
                                        }

                                        // Ujat pedig itt vesszuk bele
                                        if (!(popup.NapRecord.NapTipus != 0 && popup.NapRecord.NapTipus != 11) || popup.NapRecord.NapTipus == 12)
                                        {
                                            // The new hours go in only if the new type is counted,
                                            // which is the same test NaptarRajzol used.
                                            bhc.HaviBeosztOrak += popup.NapRecord.Ora;
                                        }
                                    }
                                }
                            }
                            // The record is updated before it is saved, so the saved Record
                            // carries the new type and hours.
                            rec.NapTipus = popup.NapRecord.NapTipus;
                            rec.Ora = popup.NapRecord.Ora;
                            // Operation code 1 is passed for the day record; on failure the
                            // message text comes back through szoveg.
                            if (!dbclient.BeosztasNaptarMuv(rec.Record, 1, ref szoveg))
                            {
                                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + szoveg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                // Stopping here leaves later matching days unsaved and still
                                // selected, while days processed before this one keep their saved
                                // changes.
                                break;
                            }

                            // A napi potlekok atallitasanak eloallitasa elott felujitjuk a potlekok tombot
                            rec.Potlekok.Clear();
                            // Each processed day gets its own copies of the dialog's supplements,
                            // stamped with that day's schedule id and date, so in group mode every
                            // selected day receives the same set under its own key.
                            foreach (BeosztasPotlek bpot in popup.NapRecord.Potlekok)
                            {
                                BeosztasPotlek p = new BeosztasPotlek
                                {
                                    beosztas_azon = rec.Record.beosztas_azon,
                                    datum = rec.Datum,
                                    jogcimkod = bpot.jogcimkod,
                                    potlek_ora = bpot.potlek_ora
                                };
                                rec.Potlekok.Add(p);
                            }

                            // Recomputes the record's supplement hours from the list just rebuilt.
                            rec.PotlekoraSzamol();

                            // Potlekok atallitasa, ha kell
                            bool hiba = false;
                            // Lekerjuk a beosztas alap potlek orait
                            List<BeosztasPotlek> beosztpotorak = dbclient.GetBeosztasPotlekForBeoasztDatum(rec.Record.beosztas_azon, rec.Datum);
                            // kijegyezzuk azokat a jogcimkodokat, amiket le lehetett kerni...
                            List<string> lekerdezettpotarak = beosztpotorak.Select(p => p.jogcimkod).ToList();
                            // ...a modositottban szereplo, de eltero erteku potlekokat modositjuk, a modositottbol hianyzokat toroljuk,
                            // a lekerdezettben nem szereplo uj potlekokat pedig felvesszuk
                            foreach (BeosztasPotlek rpot in beosztpotorak)
                            {
                                // Records whether this stored supplement code also appears in the
                                // edited list.
                                bool volt = false;
                                foreach (BeosztasPotlek msrpot in rec.Potlekok)
                                {
                                    if (msrpot.jogcimkod == rpot.jogcimkod)
                                    {
                                        volt = true;
                                        // Ha nem egyezik meg az orak jogcimkod-ra, akkor van mit modositani
                                        if (rpot.potlek_ora != msrpot.potlek_ora)
                                        {
                                            // The stored object is changed and sent with code 1;
                                            // for example stored A=2 and edited A=3 saves A as 3.
                                            rpot.potlek_ora = msrpot.potlek_ora;
                                            if (!dbclient.BeosztasPotlekMuv(rpot, 1, ref szoveg))
                                                hiba = true;
                                        }
                                    }
                                }
                                // A stored code missing from the edited list is sent with code 2;
                                // for example stored B with no B in the edited list.
                                if (!volt)
                                {
                                    // Errors are collected in hiba so the remaining supplements
                                    // are still attempted before the message is shown.
                                    if (!dbclient.BeosztasPotlekMuv(rpot, 2, ref szoveg))
                                        hiba = true;
                                }
                            }
                            // Edited codes that were not among the stored ones are sent with code
                            // 0; for example edited C=4 when nothing with code C is stored.
                            foreach (BeosztasPotlek msrpot in rec.Potlekok)
                            {
                                if (!lekerdezettpotarak.Contains(msrpot.jogcimkod))
                                {
                                    if (!dbclient.BeosztasPotlekMuv(msrpot, 0, ref szoveg))
                                        hiba = true;
                                }
                            }
                            if (hiba)
                            {
                                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + szoveg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                break;
                            }
                            // Only a day whose day save and supplement sync both succeed loses its
                            // selection.
                            rec.Selected = false;
                        }
                    }
                }
                else
                {
                    // Nem tárolunk semmit, a kijelöléseket megszüntetjük
                    foreach (EditableBeosztasNaptarRecord rec in m_NaptarNapok)
                    {
                        // Cancelling clears every day's selection, including selections made
                        // before the dialog was opened.
                        rec.Selected = false;
                    }
                }
            }
        }

        #endregion

        #region Kijelölős funkciók

        /// <summary>
        /// Ctrl-click on a header box toggles that column: the box, its entry in m_KijeloltOszlopok
        /// and every day record drawn in that column change together. Because columns line up with
        /// weekdays, column 8 picks the Monday drawn in column 8 of each month.
        /// </summary>
        private void fejlecbox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.Source is NapFejlecControl)
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    if ((e.Source as NapFejlecControl).Selected)
                    {
                        (e.Source as NapFejlecControl).Selected = false;
                        // Remove drops only the first match, which is enough because the add
                        // branch runs only when the box is not selected.
                        m_KijeloltOszlopok.Remove((e.Source as NapFejlecControl).Oszlop);
                        foreach (EditableBeosztasNaptarRecord rec in m_NaptarNapok)
                        {
                            if (rec.Oszlop == (e.Source as NapFejlecControl).Oszlop)
                            {
                                rec.Selected = false;
                            }
                        }
                    }
                    else
                    {
                        (e.Source as NapFejlecControl).Selected = true;
                        m_KijeloltOszlopok.Add((e.Source as NapFejlecControl).Oszlop);
                        foreach (EditableBeosztasNaptarRecord rec in m_NaptarNapok)
                        {
                            if (rec.Oszlop == (e.Source as NapFejlecControl).Oszlop)
                            {
                                rec.Selected = true;
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Masolo funkciok

        /// <summary>
        /// Opens the generator in mode 0 with the current daily hours as its default;
        /// PopupBeosztasNaptarGeneral_Closed does the work after the dialog closes.
        /// </summary>
        private void GeneralButton_Click(object sender, RoutedEventArgs e)
        {
            var popupgen = new PopupBeosztasNaptarGeneral(dbclient, 0, m_BeosztasAzon);
            popupgen.Owner = System.Windows.Window.GetWindow(this);
            popupgen.WindowTitle = "Naptár generálás törvényes munkaidő naptrár alapján -" + KivalasztottEv.ToString();
            // A null daily hour value is passed as 0.
            popupgen.Ora = m_BeosztOra == null ? 0 : (decimal)m_BeosztOra;
            popupgen.Closed += PopupBeosztasNaptarGeneral_Closed;
            popupgen.ShowDialog();
        }

        /// <summary>
        /// After OK, rebuilds the year either from the statutory calendar (Tipus 0) or by copying
        /// another schedule (Tipus 1), then reloads the grid if no error was reported. Any other
        /// Tipus stores nothing but still reloads.
        /// </summary>
        private void PopupBeosztasNaptarGeneral_Closed(object sender, EventArgs e)
        {
            PopupBeosztasNaptarGeneral popup = sender as PopupBeosztasNaptarGeneral;
            if (popup != null)
            {
                popup.Closed -= PopupBeosztasNaptarGeneral_Closed;
                if (popup.DialogResult.HasValue && popup.DialogResult.Value)
                {
                    string szoveg = string.Empty;
                    bool sikeres = true;
                    // The dialog's hours become the window's daily hours for both modes, so the
                    // reload below uses them for month targets and new record wrappers.
                    m_BeosztOra = popup.Ora;

                    //Ha a generálás törvényes munkaidőnaptár alapján történt
                    if (popup.Tipus == 0)
                    {
                        // The year, target schedule id and chosen hours are passed; the provider's
                        // message text comes back in szoveg.
                        if (!dbclient.BeosztasFromTorvenyesNaptar(m_KivalasztottEv, m_BeosztasAzon, popup.Ora, ref szoveg))
                        {
                            MessageBox.Show("Hiba történt a naptár létrehozása közben!" + Environment.NewLine + szoveg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                            sikeres = false;
                        }
                    }
                    else if (popup.Tipus == 1)
                    {
                        // Copies the chosen source schedule's year into this schedule for the
                        // selected year.
                        if (!dbclient.BeosztasNaptarMasol(m_KivalasztottEv, popup.MasolandoBeosztasAzon, m_BeosztasAzon, ref szoveg))
                        {
                            MessageBox.Show("Hiba történt a naptár létrehozása közben!" + Environment.NewLine + szoveg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                            sikeres = false;
                        }
                    }

                    // The reload builds new record wrappers, so all current day selections are
                    // lost.
                    if (sikeres)
                    {
                        NaptarBetolt(m_KivalasztottEv, m_BeosztasAzon);
                    }
                }
            }
        }
        /// <summary>
        /// Opens the same generator in mode 1 (copy from another schedule) without setting its
        /// hours, so the hours in the result are whatever the dialog holds when it closes.
        /// </summary>
        private void General2Button_Click(object sender, RoutedEventArgs e)
        {
            var popupgen = new PopupBeosztasNaptarGeneral(dbclient, 1, m_BeosztasAzon);
            popupgen.Owner = System.Windows.Window.GetWindow(this);
            popupgen.WindowTitle = "Naptár generálás másik munkaidőbeosztás alapján -" + KivalasztottEv.ToString();
            popupgen.Closed += PopupBeosztasNaptarGeneral_Closed;
            popupgen.ShowDialog();
        }
        #endregion

        #region Multiselection funkciók

        /// <summary>
        /// Opens the day-type dialog in group mode, using the first selected day as the template.
        /// When more than one day is selected and any of them already has supplements, it refuses
        /// with a list of those dates instead.
        /// </summary>
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // The template is the first selected record in list order, which is the earliest
            // selected date when the list is in date order.
            EditableBeosztasNaptarRecord record = m_NaptarNapok.Where(bnrec => bnrec.Selected).FirstOrDefault();
            if (record == null)
            {
                MessageBox.Show("Nincs kijelölve egyetlen nap sem!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                List<DateTime> potlekos_napok = new List<DateTime>();
                int kijeloltnapok = 0;
                foreach (EditableBeosztasNaptarRecord ebp in m_NaptarNapok)
                {
                    if (ebp.Selected)
                    {
                        kijeloltnapok++;
                        if (ebp.VanPotlek)
                        {
                            potlekos_napok.Add(ebp.Datum);
                        }
                    }
                }

                // A single selected day may be edited even if it has supplements; only group edits
                // over days with supplements are blocked.
                if (potlekos_napok.Count > 0 && kijeloltnapok > 1)
                {
                    string szoveg = "A következő napokhoz már vannak pótlék órák rögzítve : ";
                    foreach (DateTime d in potlekos_napok)
                    {
                        // Each date is added with a trailing comma, so the list ends in ", "
                        // before the closing line.
                        szoveg += d.ToString("yyyy.MM.dd") + ", ";
                    }
                    szoveg += Environment.NewLine + "ezért csoportos módosításra már nincs lehetőség";
                    MessageBox.Show(szoveg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {

                    // Same copy-before-edit pattern as the double-click path, so nothing changes
                    // unless OK is pressed.
                    BeosztasNaptar rec = record.Record;

                    BeosztasNaptar bnrec = new BeosztasNaptar
                    {
                        datum = rec.datum,
                        naptipus = rec.naptipus,
                        beosztas_azon = rec.beosztas_azon,
                        ora = rec.ora
                    };
                    EditableBeosztasNaptarRecord ebnrec = new EditableBeosztasNaptarRecord(dbclient, bnrec, m_BeosztOra);

                    PopupBeosztasNaptipus PopupNapTipus = new PopupBeosztasNaptipus(dbclient, ebnrec);
                    PopupNapTipus.Owner = Window.GetWindow(this);
                    PopupNapTipus.WindowTitle = "Munkaidő beosztás naptípus beállítás";
                    // Group mode makes PopupNapTipus_Closed apply the result to every selected day
                    // as well as the template day.
                    PopupNapTipus.Csoportos = true;
                    PopupNapTipus.Closed += new EventHandler(PopupNapTipus_Closed);
                    PopupNapTipus.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Clears every header box and every day selection; the column list m_KijeloltOszlopok is
        /// left as it is.
        /// </summary>
        private void MegszuntetButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (object child in fejlecCtrl.HonapRowGrid.Children)
            {
                if (child is NapFejlecControl)
                {
                    (child as NapFejlecControl).Selected = false;
                }
            }
            foreach (EditableBeosztasNaptarRecord rec in m_NaptarNapok)
            {
                rec.Selected = false;
            }
        }

        #endregion

        #region Kiválasztott időszakos funkciók

        /// <summary>
        /// Added errors count up and any other action counts down, and each change raises a
        /// notification for Tarolhat so bindings read it again.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// IDataErrorInfo lookup for bindings: a null result means the property is valid, and names
        /// other than the two filter dates always give null.
        /// </summary>
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        /// <summary>
        /// Check whole validity
        /// </summary>
        /// <returns>True if valid, False if not</returns>
        public bool IsValid()
        {
            return string.IsNullOrEmpty(IsValid("SzuresKezd")) &&
                    string.IsNullOrEmpty(IsValid("SzuresVeg"));
        }

        /// <summary>
        /// Checks the filter start and end dates; either one gets an error message when the end
        /// falls before the start.
        /// </summary>
        private string IsValid(string propertyName)
        {
            string res = null;
            switch (propertyName)
            {
                case "SzuresKezd":
                    {
                        if (SzuresKezd == null)
                        {
                            res = "Az időintervallum kezdetét kötelező megadni!";
                        }
                        else if (SzuresVeg != null && SzuresVeg < SzuresKezd)
                        {
                            res = "Hibás időintervallum: Az intervallum kezdete nem lehet későbbi, mint az intervallum vége!";
                        }
                        break;
                    }
                case "SzuresVeg":
                    {
                        if (SzuresVeg == null)
                        {
                            res = "Az időintervallum végét kötelező megadni!";
                        }
                        else if (SzuresKezd != null && SzuresVeg < SzuresKezd)
                        {
                            res = "Hibás időintervallum: Az intervallum vége nem lehet korábbi, mint az intervallum kezdete!";
                        }
                        break;
                    }
            }
            return res;
        }

        /// <summary>
        /// Null means no error for the window as a whole; errors are reported per property only.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Filter range used by KijeloltButton_Click; both ends are inclusive and are checked by
        /// IsValid.
        /// </summary>
        private DateTime m_SzuresKezd;
        private DateTime m_SzuresVeg;
        public DateTime SzuresKezd
        {
            get { return m_SzuresKezd; }
            set
            {
                if (m_SzuresKezd == value) return;
                m_SzuresKezd = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SzuresKezd"));
            }
        }
        public DateTime SzuresVeg
        {
            get { return m_SzuresVeg; }
            set
            {
                if (m_SzuresVeg == value) return;
                m_SzuresVeg = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SzuresVeg"));
            }
        }

        public bool HetfoKijelolt
        {
            get { return m_HetfoKijelolt; }
            set
            {
                if (m_HetfoKijelolt == value) return;
                m_HetfoKijelolt = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("HetfoKijelolt"));
            }
        }
        public bool KeddKijelolt
        {
            get { return m_KeddKijelolt; }
            set
            {
                if (m_KeddKijelolt == value) return;
                m_KeddKijelolt = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("KeddKijelolt"));
            }
        }
        public bool SzerdaKijelolt
        {
            get { return m_SzerdaKijelolt; }
            set
            {
                if (m_SzerdaKijelolt == value) return;
                m_SzerdaKijelolt = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SzerdaKijelolt"));
            }
        }
        public bool CsutortokKijelolt
        {
            get { return m_CsutortokKijelolt; }
            set
            {
                if (m_CsutortokKijelolt == value) return;
                m_CsutortokKijelolt = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("CsutortokKijelolt"));
            }
        }
        public bool PentekKijelolt
        {
            get { return m_PentekKijelolt; }
            set
            {
                if (m_PentekKijelolt == value) return;
                m_PentekKijelolt = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("PentekKijelolt"));
            }
        }
        public bool SzombatKijelolt
        {
            get { return m_SzombatKijelolt; }
            set
            {
                if (m_SzombatKijelolt == value) return;
                m_SzombatKijelolt = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SzombatKijelolt"));
            }
        }
        public bool VasarnapKijelolt
        {
            get { return m_VasarnapKijelolt; }
            set
            {
                if (m_VasarnapKijelolt == value) return;
                m_VasarnapKijelolt = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("VasarnapKijelolt"));
            }
        }

        public bool MunkaSzunetIs
        {
            get { return m_MunkaSzunetIs; }
            set
            {
                if (m_MunkaSzunetIs == value) return;
                m_MunkaSzunetIs = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("MunkaSzunetIs"));
            }
        }

        public short HetFajta
        {
            get { return m_HetFajta; }
            set
            {
                if (m_HetFajta == value) return;
                m_HetFajta = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("HetFajta"));
            }
        }

        /// <summary>
        /// Static list shared by every instance; Kod values 1 to 4 are the week spacings that
        /// HetFajta takes.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_HetFajtak = new ObservableCollection<KodTablaClass> {new KodTablaClass{ Kod=1, Nev="Minden héten"},
                                                                                                            new KodTablaClass{ Kod=2, Nev="Minden második héten"},
                                                                                                            new KodTablaClass{ Kod=3, Nev="Minden harmadik héten"},
                                                                                                            new KodTablaClass{ Kod=4, Nev="Minden negyedik héten"}};
        public static ObservableCollection<KodTablaClass> HetFajtak
        {
            get
            {
                return m_HetFajtak;
            }
        }

        #endregion

        /// <summary>
        /// Adds to the selection every day inside the filter range that passes the day-type,
        /// weekday and week-spacing tests; days that fail are left as they were, so this never
        /// clears an existing selection.
        /// </summary>
        private void KijeloltButton_Click(object sender, RoutedEventArgs e)
        {
            System.Globalization.Calendar cal = CultureInfo.InvariantCulture.Calendar;
            // Week numbers use the invariant calendar with the first-four-day rule and Monday
            // starts, and all later week numbers are measured from this starting week.
            int kezdes_hetszama = cal.GetWeekOfYear(SzuresKezd, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
            foreach (EditableBeosztasNaptarRecord rec in m_NaptarNapok)
            {
                // The range check includes both SzuresKezd and SzuresVeg.
                if (rec.Datum < SzuresKezd || rec.Datum > SzuresVeg)
                    continue;
                // Type 3 days are kept only when MunkaSzunetIs is set.
                if (rec.NapTipus == 3 && !MunkaSzunetIs)
                    continue;

                //Kihagyjuk a napot, ha a hét napja nincs kijelölve, vagy ha nem esik a szűrés kezdetétől
                //számított minden HetFajta-adik hétre (a hétszámok különbsége nem osztható HetFajta-val).
                bool kiv = false;
                // Hetnap 1 to 6 are matched to Monday through Saturday and 0 to Sunday, the same
                // numbering NaptarRajzol uses to place Sunday in column 7.
                if (!(rec.Hetnap == 1 && HetfoKijelolt) &&
                    !(rec.Hetnap == 2 && KeddKijelolt) &&
                    !(rec.Hetnap == 3 && SzerdaKijelolt) &&
                    !(rec.Hetnap == 4 && CsutortokKijelolt) &&
                    !(rec.Hetnap == 5 && PentekKijelolt) &&
                    !(rec.Hetnap == 6 && SzombatKijelolt) &&
                    !(rec.Hetnap == 0 && VasarnapKijelolt))
                {
                    kiv = true;
                }
                if (kiv)
                    continue;
                if (HetFajta != 1)
                {
                    int dat_hetszama = cal.GetWeekOfYear(rec.Datum, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
                    // For example, with a start in week 10 and HetFajta 2, week 12 gives a
                    // difference of 2 and is kept while week 11 gives 1 and is skipped; a negative
                    // difference still gives a zero remainder only when it is divisible.
                    if ((dat_hetszama - kezdes_hetszama) % HetFajta != 0)
                        continue;
                }
                // Selecting sets the flag on the shared record, so the day box and the save loop
                // both see it.
                rec.Selected = true;
            }
        }

        #region Windows felirat beállítása

        /// <summary>
        /// Restores the window's size, position and state from the workstation parameter store,
        /// using the current values as defaults when a key is missing. The numbers are read back
        /// with the same culture used when Window_Closed writes them with ToString.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            tools.xml_parameterek xmls = new tools.xml_parameterek();
            (sender as Window).Height = Convert.ToDouble(xmls.Munkaallomas_Paramread("BeosztasWindowHeight", (sender as Window).Height.ToString()));
            (sender as Window).Width = Convert.ToDouble(xmls.Munkaallomas_Paramread("BeosztasWindowWidth", (sender as Window).Width.ToString()));
            (sender as Window).Top = Convert.ToDouble(xmls.Munkaallomas_Paramread("BeosztasWindowTop", (sender as Window).Top.ToString()));
            (sender as Window).Left = Convert.ToDouble(xmls.Munkaallomas_Paramread("BeosztasWindowLeft", (sender as Window).Left.ToString()));

            // Window state is stored as 0 for normal, 1 for minimized and 2 for maximized.
            int sc = (sender as Window).WindowState == WindowState.Normal ? 0 : (sender as Window).WindowState == WindowState.Minimized ? 1 : 2;
            sc = Convert.ToInt32(xmls.Munkaallomas_Paramread("BeosztasWindowState", sc.ToString()));
            // A stored value outside 0 to 2 leaves the window state unchanged.
            switch (sc)
            {
                case 0:
                    (sender as Window).WindowState = WindowState.Normal;
                    break;
                case 1:
                    (sender as Window).WindowState = WindowState.Minimized;
                    break;
                case 2:
                    (sender as Window).WindowState = WindowState.Maximized;
                    break;
            }
        }

        /// <summary>
        /// Saves the size, position and state under the same keys that Window_Loaded reads, then
        /// moves focus back to the application's main window.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            tools.xml_parameterek xmls = new tools.xml_parameterek();
            xmls.Munkaallomas_ParamModi("BeosztasWindowHeight", (sender as Window).Height.ToString());
            xmls.Munkaallomas_ParamModi("BeosztasWindowWidth", (sender as Window).Width.ToString());
            xmls.Munkaallomas_ParamModi("BeosztasWindowTop", (sender as Window).Top.ToString());
            xmls.Munkaallomas_ParamModi("BeosztasWindowLeft", (sender as Window).Left.ToString());
            int sc = (sender as Window).WindowState == WindowState.Normal ? 0 : (sender as Window).WindowState == WindowState.Minimized ? 1 : 2;
            xmls.Munkaallomas_ParamModi("BeosztasWindowState", sc.ToString());
            Application.Current.MainWindow.Focus();
        }

        #endregion
    }

}
