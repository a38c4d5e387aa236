/*
 * Shows and fills in one month of time data for a list of employment records, in a WPF window that
 * serves as its own binding source. The constructor stores the data provider, year and month and
 * reads two import flags. HonapBetolt builds one header record per day from the calendar table,
 * lays out the day header grid, and loads each filtered employment with its day records, split by
 * the Keretes flag into separate lists. The previous and next buttons move the month through the
 * KivalasztottEv and KivalasztottHonap setters, which send change notices to the bound labels.
 * LetrehozButton_Click creates missing month data on a background worker behind a progress dialog,
 * and a double-click on a day cell opens a modal editor on a copy of that day's record.
 */
using berdotnet.ProgressDialog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for IdoadatKozosRogzitPopup.xaml
    /// </summary>
    public partial class IdoadatKozosRogzitPopup : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";

        /// <summary>
        /// Selected year. Its setter raises no change notice, so bound labels refresh only through
        /// the KivalasztottHonap setter, which also announces KivalasztottEv.
        /// </summary>
        private int m_KivalasztottEv;
        /// <summary>
        /// One header record per day of the loaded month, rebuilt by HonapBetolt. Their Record
        /// values also drive the per-day entries of simplified rows.
        /// </summary>
        private ObservableCollection<EditableNaptarRecord> m_Naptars;
        /// <summary>
        /// Employment rows shown in the grid through the default view held in m_DolgalkView. Each
        /// HonapBetolt clears and refills this collection.
        /// </summary>
        private ObservableCollection<EditableDolgalkHaviIdoAdat> m_DolgAlkok;
        private ObservableCollection<EditableSzabtipRecord> m_Szabtips;
        private berdataprovider dbclient = null;

        private System.Globalization.CultureInfo _cultureInfo = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentUICulture.LCID);

        private string m_searchkey = string.Empty;
        /// <summary>
        /// Number of days in the selected month, from 28 to 31. It decides which of the columns for
        /// days 29 to 31 are shown and how many day columns the header grid gets.
        /// </summary>
        private int m_NapokSzamaHonapban = 0;
        private ICollectionView m_DolgalkView = null;
        /// <summary>
        /// Employee filter code passed to HonapBetolt. The value 1 lets every record through, and 2
        /// to 5 pick the subsets tested there.
        /// </summary>
        private short m_KivalDolgSzures = 1;
        private short m_KivalasztottHonap;
        private short m_KivalSzabAllapot = -1;
        private List<EditableSzervRecord> m_Szervek = new List<EditableSzervRecord>();
        private int m_SzervKod = -1;
        private bool m_IdoImportEnable = false;
        private bool m_IdoEgyediImportEnable = false;
        private ICollectionView m_SzabtipsView = null;
        private EditableDolgalkHaviIdoAdat m_MasoltHaviadat = null;
        private bool m_SzabtipLatszik = false;

        public event PropertyChangedEventHandler PropertyChanged;



        public IdoadatKozosRogzitPopup(berdataprovider DBClient, int ev, int honap)
        {
            InitializeComponent();

            this.DataContext = this;

            dbclient = DBClient;

            m_Szabtips = new ObservableCollection<EditableSzabtipRecord>();

            m_KivalasztottEv = ev;
            m_KivalasztottHonap = (short)honap;
            // DaysInMonth throws ArgumentOutOfRangeException for a month outside 1 to 12, so honap
            // must be a real month. For example, 2024 and 2 give 29.
            m_NapokSzamaHonapban = System.DateTime.DaysInMonth(m_KivalasztottEv, m_KivalasztottHonap);


            m_Naptars = new ObservableCollection<EditableNaptarRecord>();
            m_DolgAlkok = new ObservableCollection<EditableDolgalkHaviIdoAdat>();

            // The grid is bound to an empty view here. Rows appear only once HonapBetolt runs,
            // which the code calls from the month combo handler and after a successful creation.
            DolgAlkRecords = CollectionViewSource.GetDefaultView(m_DolgAlkok);
            DolgAlkRecords.Refresh();


            SzervComboTolt();


            prgvar.NapszinAllit();
            // Both import flags are read once, so their getters stay fixed while the window is
            // open.
            m_IdoImportEnable = dbclient.IdoImportEnable();
            m_IdoEgyediImportEnable = dbclient.IdoEgyediImportEnable();
        }

        public bool IdoImportEnable
        {
            get { return m_IdoImportEnable; }
        }

        public bool IdoEgyediImportEnable
        {
            get { return m_IdoEgyediImportEnable; }
        }

        public ICollectionView DolgAlkRecords
        {
            get { return m_DolgalkView; }
            set
            {
                m_DolgalkView = value;
                // The event name must be the property name DolgAlkRecords: WPF matches names by
                // exact case.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgAlkRecords"));
                }
            }
        }


        public ICollectionView SzabtipRecords
        {
            get { return m_SzabtipsView; }
            set
            {
                m_SzabtipsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzabtipRecords"));
                }
            }
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool SzabtipLatszik
        {
            get { return m_SzabtipLatszik; }
            set
            {
                m_SzabtipLatszik = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("SzabtipLatszik"));
            }
        }

        /// <summary>
        /// Static pass-through to the shared month code table, which also supplies the names for
        /// the arrow labels.
        /// </summary>
        public static ObservableCollection<KodTablaClass> Honapok
        {
            get { return prgvar.Honapok; }
        }

        public int KivalasztottEv
        {
            get { return m_KivalasztottEv; }
            set
            {
                // An unchanged year returns early, and a changed one is stored without a notice of
                // its own.
                if (m_KivalasztottEv == value) return;

                m_KivalasztottEv = value;
            }
        }

        public short KivalasztottHonap
        {
            get { return m_KivalasztottHonap; }
            set
            {
                if (m_KivalasztottHonap == value) return;

                m_KivalasztottHonap = value;
                // Days are recomputed from KivalasztottEv, so when the year also changes it must
                // be set before the month, as both navigation handlers do.
                m_NapokSzamaHonapban = System.DateTime.DaysInMonth(KivalasztottEv, m_KivalasztottHonap);
                // HonapNemLetezik and both arrow labels depend on the month, so they are announced
                // here. KivalasztottEv is announced here too, because its own setter is silent.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KivalasztottHonap"));
                    PropertyChanged(this, new PropertyChangedEventArgs("ElozoHonapNev"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KovetkezoHonapNev"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KivalasztottEv"));
                    PropertyChanged(this, new PropertyChangedEventArgs("HonapNemLetezik"));
                };
            }
        }

        public string ElozoHonapNev
        {
            get
            {
                string honapnev = "";
                int honapszam = 0;
                // January wraps to 12, so the label shows the name coded 12. If no entry in
                // prgvar.Honapok has the code, only the arrow is returned.
                if (m_KivalasztottHonap == 1) honapszam = 12;
                else honapszam = m_KivalasztottHonap - 1;

                foreach (KodTablaClass ElemHonap in prgvar.Honapok)
                {
                    if (ElemHonap.Kod == honapszam)
                    {
                        honapnev = ElemHonap.Nev;
                        break;
                    }
                }

                return "◄   " + honapnev;
            }
        }

        public string KovetkezoHonapNev
        {
            get
            {
                string honapnev = "";
                int honapszam = 0;
                // December wraps to 1. An unmatched code leaves only the arrow with leading
                // spaces.
                if (m_KivalasztottHonap == 12) honapszam = 1;
                else honapszam = m_KivalasztottHonap + 1;

                foreach (KodTablaClass ElemHonap in prgvar.Honapok)
                {
                    if (ElemHonap.Kod == honapszam)
                    {
                        honapnev = ElemHonap.Nev;
                        break;
                    }
                }

                return honapnev + "   ►";
            }
        }

        private void ElozoHonapButton_Click(object sender, RoutedEventArgs e)
        {
            // The year is set before the month so that the month setter computes days and raises
            // notices for the new year. For example, from 2024/1 this gives 2023/12 with 31 days.
            if (m_KivalasztottHonap == 1)
            {
                KivalasztottEv = m_KivalasztottEv - 1;
                KivalasztottHonap = 12;
            }
            else
            {
                KivalasztottHonap = (short)(m_KivalasztottHonap - 1);
            }
        }

        private void KovetkezoHonapButton_Click(object sender, RoutedEventArgs e)
        {
            // From 2024/12 this sets 2025 and then month 1, with DaysInMonth(2025, 1) giving 31.
            if (m_KivalasztottHonap == 12)
            {
                KivalasztottEv = m_KivalasztottEv + 1;
                KivalasztottHonap = 1;
            }
            else
            {
                KivalasztottHonap = (short)(m_KivalasztottHonap + 1);
            }
        }

        public bool HonapNemLetezik
        {
            // Queries the provider on every read, using the three-argument IdoadatExist overload.
            // Bindings re-read it after the notices raised by the month setter and after a
            // successful creation.
            get { return !dbclient.IdoadatExist(m_KivalasztottEv, m_KivalasztottHonap, 0); }
        }


        private void HonapCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reads the stored fields rather than the event arguments, so it relies on the
            // selected month already being in m_KivalasztottHonap.
            HonapBetolt(m_KivalasztottEv, m_KivalasztottHonap, m_KivalDolgSzures);
        }

        private void HonapBetolt(int Ev, int Honap, short dolgszures)
        {
            // The cursor stays overridden until the last line of this method sets it back to null.
            Mouse.OverrideCursor = Cursors.Wait;

            m_NapokSzamaHonapban = DateTime.DaysInMonth(Ev, Honap);

            // Columns for days 29, 30 and 31 are collapsed in shorter months. For example,
            // February 2023 has 28 days and hides all three, while April hides only oszlop31.
            if (m_NapokSzamaHonapban < 29) oszlop29.Visibility = Visibility.Collapsed;
            else oszlop29.Visibility = Visibility.Visible;

            if (m_NapokSzamaHonapban < 30) oszlop30.Visibility = Visibility.Collapsed;
            else oszlop30.Visibility = Visibility.Visible;

            if (m_NapokSzamaHonapban < 31) oszlop31.Visibility = Visibility.Collapsed;
            else oszlop31.Visibility = Visibility.Visible;

            m_Naptars.Clear();
            List<Naptar> NaptarTemp = dbclient.GetAllNaptar(Ev, Honap);
            EditableNaptarRecord tempnap = new EditableNaptarRecord(dbclient);
            // For each day, a stored calendar row for that date is wrapped if one exists;
            // otherwise a new record is made for the date. The inner loop does not break, so when
            // several rows share a date the last one wins.
            for (int iip = 1; iip <= m_NapokSzamaHonapban; iip++)
            {
                bool VoltilyenNap = false;
                foreach (Naptar itemnap in NaptarTemp)
                {
                    // Full DateTime values are compared, so a stored datum with a time part would
                    // not match and its day would get a new record.
                    if (itemnap.datum == new DateTime(Ev, Honap, iip))
                    {
                        VoltilyenNap = true;
                        tempnap = new EditableNaptarRecord(itemnap);
                    }
                }
                if (!VoltilyenNap)
                {
                    tempnap = new EditableNaptarRecord(dbclient, new DateTime(Ev, Honap, iip));
                }
                m_Naptars.Add(tempnap);
            }

            // The header is rebuilt from scratch: a 208-pixel first column, one equal star column
            // per day, and a 5-pixel last column. A 30-day month therefore gets 32 columns.
            HonapFejlecGrid.Children.Clear();
            HonapFejlecGrid.ColumnDefinitions.Clear();
            GridLength autoSize = new GridLength(50, GridUnitType.Star);
            ColumnDefinition gridColumn = new ColumnDefinition();
            gridColumn.Width = new GridLength(208, GridUnitType.Pixel);
            HonapFejlecGrid.ColumnDefinitions.Add(gridColumn);

            for (int i = 1; i <= m_NapokSzamaHonapban; i++)
            {
                ColumnDefinition gridColum = new ColumnDefinition();
                gridColum.Width = autoSize;
                HonapFejlecGrid.ColumnDefinitions.Add(gridColum);
            }

            gridColumn = new ColumnDefinition();
            gridColumn.Width = new GridLength(5, GridUnitType.Pixel);
            HonapFejlecGrid.ColumnDefinitions.Add(gridColumn);

            foreach (EditableNaptarRecord item in m_Naptars)
            {
                HonapNapControl newnapcontrol = new HonapNapControl();
                newnapcontrol.NapRecord = item;
                // NapSorsz selects the grid column directly, and column 0 is the fixed 208-pixel
                // one.
                Grid.SetColumn(newnapcontrol, item.NapSorsz);
                HonapFejlecGrid.Children.Add(newnapcontrol);
            }


            m_DolgAlkok.Clear();
            // LetrehozButton_Click uses the same provider query, so the grid lists the records
            // that creation works on, minus any the filter drops.
            var feldolgozando = dbclient.DolgAlkLevalogatIdoadatLetrehozashoz(Ev, Honap, null);
            int ii = 0;
            foreach (var itemfeldolg in feldolgozando)
            {
                // Filter codes: 1 takes all records; 2 takes blank EgyszeruJelleg with Keretes 0;
                // 3 takes Keretes 1; 4 takes non-blank EgyszeruJelleg; 5 takes AlkAzon "X". Any
                // other code takes none, and one record can match both 3 and 4.
                if (dolgszures == 1 || (dolgszures == 2 && String.IsNullOrWhiteSpace(itemfeldolg.EgyszeruJelleg) && itemfeldolg.Keretes == 0) || (dolgszures == 3 && itemfeldolg.Keretes == 1) || (dolgszures == 4 && !String.IsNullOrWhiteSpace(itemfeldolg.EgyszeruJelleg)) || (dolgszures == 5 && itemfeldolg.AlkAzon == "X"))
                {
                    EditableDolgalkHaviIdoAdat newdolgalk = new EditableDolgalkHaviIdoAdat(dbclient, itemfeldolg, Ev, Honap);
                    // The three lists are created empty before filling, so every row has non-null
                    // lists even when it has no stored data.
                    newdolgalk.Naptars = new ObservableCollection<EditableIdoadatRecord>();
                    newdolgalk.KeretesNaptars = new ObservableCollection<EditableKeretesIdoadatRecord>();
                    newdolgalk.EfoglalkNaptars = new ObservableCollection<EditableEfoglalkRecord>();
                    // Day data is fetched with the record's Keretes flag. Each item goes into
                    // KeretesNaptars when Keretes is 1 and into Naptars otherwise.
                    var Idoadatok = dbclient.GetAllIdoadat(itemfeldolg.DolgAlkID, Ev, Honap, itemfeldolg.Keretes);
                    foreach (var item in Idoadatok)
                    {
                        if (itemfeldolg.Keretes == 1)
                        {
                            newdolgalk.KeretesNaptars.Add(new EditableKeretesIdoadatRecord(dbclient, item, itemfeldolg.Hetiora));
                        }
                        else
                        {
                            newdolgalk.Naptars.Add(new EditableIdoadatRecord(dbclient, item, itemfeldolg.Hetiora));
                        }
                    }
                    //Egyszerúsített időadat esetén
                    if (newdolgalk.IsEgyszerusitettIdoAdat)
                    {
                        // Only simplified rows get EfoglalkNaptars entries. The list of range
                        // start dates is what separates a range's first day from its later days.
                        var Ef_fokategoriak = dbclient.GetAllEfoglalk(itemfeldolg.DolgAlkID, Ev, Honap);
                        var Ef_fokategoriakFirstDates = Ef_fokategoriak.Select(ef => ef.ef_tol).ToList();

                        //Kigyűjtjük a dolgozó dátumait, amikor van az efoglalkozásban
                        var EsetlegesOda = new List<DateTime>();
                        // Each range adds its start day and every following day through ef_ig. For
                        // example, a range from the 3rd to the 5th adds the 3rd, 4th and 5th,
                        // while a range whose ef_ig lies before ef_tol adds only its start.
                        foreach (var Efitem in Ef_fokategoriak)
                        {
                            EsetlegesOda.Add(Efitem.ef_tol);
                            if (Efitem.ef_tol != Efitem.ef_ig)
                            {
                                // The loop steps before it adds, so the start day, which is
                                // already in the list, is not added twice.
                                for (DateTime dtm = Efitem.ef_tol; dtm < Efitem.ef_ig; )
                                {
                                    dtm = dtm.AddDays(1);
                                    EsetlegesOda.Add(dtm);
                                }
                            }
                        }

                        // One EfoglalkNaptars entry is built per day of the month, from the header
                        // records, so days with no stored calendar row get an entry too.
                        foreach (Naptar nap in m_Naptars.Select(n => n.Record))
                        {
                            // Days inside a range take one of two branches: range start days reuse
                            // the stored record, and later days get a new locked record.
                            if (EsetlegesOda.Contains(nap.datum))
                            {
                                //ha itt van az esetleges napok között és efoglalkozásban első napként szerepel
                                if (Ef_fokategoriakFirstDates.Contains(nap.datum))
                                {
                                    //megkeressük a megfelelő rekordot az efoglalk listában
                                    bool ElsoNapVolt = false;
                                    // There is no break, so several ranges starting on the same
                                    // day each add an entry for that day. A range longer than one
                                    // day makes its start-day entry unmodifiable.
                                    foreach (Efoglalk item in Ef_fokategoriak)
                                    {
                                        if (item.ef_tol == nap.datum)
                                        {
                                            ElsoNapVolt = true;
                                            var tempefog = new EditableEfoglalkRecord(dbclient, item, itemfeldolg.EgyszeruJelleg, nap.naptipus);
                                            if (!(item.ef_tol == item.ef_ig))
                                            {
                                                tempefog.Modosithato = false;
                                            }
                                            newdolgalk.EfoglalkNaptars.Add(tempefog);
                                        }
                                    }

                                    if (!ElsoNapVolt)
                                    {
                                        EditableEfoglalkRecord newe = new EditableEfoglalkRecord(dbclient, itemfeldolg.DolgAlkID, itemfeldolg.EgyszeruJelleg, nap.datum, nap.naptipus);
                                        newdolgalk.EfoglalkNaptars.Add(newe);
                                    }

                                }
                                else //ha nem efoglalkozásban nem első napként jön be, de ugyanaz dátum és efoglalkozással indokolt
                                {
                                    // Later days of a range are locked and flagged with EfoglNap
                                    // and ElozoRendszerbolNemElsoNap, which sets them apart from
                                    // start days.
                                    EditableEfoglalkRecord newef = new EditableEfoglalkRecord(dbclient, itemfeldolg.DolgAlkID, itemfeldolg.EgyszeruJelleg, nap.datum, nap.naptipus);
                                    newef.Modosithato = false;
                                    newef.EfoglNap = true;
                                    newef.ElozoRendszerbolNemElsoNap = true;
                                    newdolgalk.EfoglalkNaptars.Add(newef);
                                }
                            }
                            else//ha nem efoglalkozásban lévő nap
                            {
                                // Days outside every range stay editable unless they fall before
                                // BelepDat or after KilepDat.
                                EditableEfoglalkRecord newef = new EditableEfoglalkRecord(dbclient, itemfeldolg.DolgAlkID, itemfeldolg.EgyszeruJelleg, nap.datum, nap.naptipus);
                                if (newef.Datum < itemfeldolg.BelepDat || newef.Datum > itemfeldolg.KilepDat) //ha a naptár az belépés kilépésen kívülesik
                                {
                                    newef.Modosithato = false;
                                }
                                newdolgalk.EfoglalkNaptars.Add(newef);
                            }
                        }
                        // Runs only after every day entry of the row exists, with the row passed
                        // by ref.
                        ElozoNapAllit(ref newdolgalk);
                    }
                    m_DolgAlkok.Add(newdolgalk);
                    ii++;
                }
            }

            // Reassigning the view raises PropertyChanged for DolgAlkRecords, and Refresh
            // re-applies any sorting or filtering set on it.
            DolgAlkRecords = CollectionViewSource.GetDefaultView(m_DolgAlkok);
            DolgAlkRecords.Refresh();

            Mouse.OverrideCursor = null;
        }


        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void LetrehozButton_Click(object sender, RoutedEventArgs e)
        {
            // The record list is fetched on the UI thread before the worker starts. The lambda
            // captures it along with the counter, error flag and message list, which are read
            // after Execute returns.
            var UresIdoadat = dbclient.DolgAlkLevalogatIdoadatLetrehozashoz(m_KivalasztottEv, m_KivalasztottHonap, null);
            int ii = 1; bool volthiba = false;
            List<string> m_Uzenetek = new List<string>();
            string _errormess = string.Empty;
            Action<BackgroundWorker> longrunningfeladat = new Action<BackgroundWorker>((bw) =>
            {
                foreach (var item in UresIdoadat)
                {
                    // The progress text is the position, the total and the name, such as "3/40  "
                    // followed by the name. The counter starts at 1, so the first record shows 1.
                    ProgressDialog.ProgressDialog.Report(bw, ii + "/" + UresIdoadat.Count() + "  " + item.DolgNev);

                    // Records whose month already exists are skipped, so a repeated run creates
                    // only the missing ones. A failure stores the name with the provider's
                    // message, and the loop goes on with the next record.
                    if (!(dbclient.IdoadatExist(item.DolgAlkID, m_KivalasztottEv, m_KivalasztottHonap, item.Keretes)))
                    {
                        bool Eredmeny = dbclient.IdoadatHonapLetrehoz(item.DolgAlkID, m_KivalasztottEv, m_KivalasztottHonap, item.Keretes, item.Hetiora, out _errormess);
                        if (!Eredmeny)
                        {
                            m_Uzenetek.Add(item.DolgNev + ":" + _errormess);
                            volthiba = true;
                        }
                    }
                    ii++;
                }
            });
            ProgressDialogResult result = ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Időadatok létrehozása...", longrunningfeladat, ProgressDialogSettings.WithSubLabel);

            // After any failure the grid is not reloaded, and the errors open in a non-modal
            // window owned by this one.
            if (volthiba)
            {
                HibauzWindow hibauzwindow = new HibauzWindow();
                hibauzwindow.Height = 600;
                hibauzwindow.Width = 1000;
                hibauzwindow.WindowTitle = "Hibák az időadatok létrehozásában";
                hibauzwindow.Owner = this;
                hibauzwindow.Hibauzenetek = m_Uzenetek;
                hibauzwindow.Show();
            }
            else
            {
                MessageBox.Show("Az időadatok létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);

                // The reload keeps the current filter. The notice then makes bindings re-read
                // HonapNemLetezik against the newly created data.
                HonapBetolt(m_KivalasztottEv, m_KivalasztottHonap, m_KivalDolgSzures);
                PropertyChanged(this, new PropertyChangedEventArgs("HonapNemLetezik"));
            }
        }



        private void HonapDolgNapControl_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            bool jaras = false;
            // MehetAModositas decides whether editing may go on and reports through jaras whether
            // several different schedules are being recorded at once. When it returns false,
            // nothing is changed.
            if (!MehetAModositas(ref jaras)) return;

            // Only a double-click whose source is a day control opens the editor. That control's
            // record is first marked selected and put into edit mode.
            if (e.Source is HonapDolgNapControl)
            {
                ((HonapDolgNapControl)e.Source).NapRecord.Selected = true;
                ((HonapDolgNapControl)e.Source).NapRecord.BeginEdit();

                Idoadat tempidoadat = ((HonapDolgNapControl)e.Source).NapRecord.Record;
                // The popup works on a new Idoadat filled field by field from the cell's record,
                // so the popup's edits go to that object rather than to the cell's record.
                Idoadat masolt = new Idoadat { dolg_alk_id = tempidoadat.dolg_alk_id, datum = tempidoadat.datum, idotipus = tempidoadat.idotipus, tervfajta = tempidoadat.tervfajta, tervora = tempidoadat.tervora, tervszabtipkod = tempidoadat.tervszabtipkod, tervtbkod = tempidoadat.tervtbkod, tenyfajta = tempidoadat.tenyfajta, tenyora = tempidoadat.tenyora, tenyszabtipkod = tempidoadat.tenyszabtipkod, tenytbkod = tempidoadat.tenytbkod, tulora100 = tempidoadat.tulora100, tulora50 = tempidoadat.tulora50, tulmunka = tempidoadat.tulmunka, allasidonormal = tempidoadat.allasidonormal, vasarnapipotlek = tempidoadat.vasarnapipotlek, potlek100 = tempidoadat.potlek100, potlek50 = tempidoadat.potlek50, tenyfiztav = tempidoadat.tenyfiztav, tervfiztav = tempidoadat.tervfiztav, hianyzas = tempidoadat.hianyzas, allasido0 = tempidoadat.allasido0, allasidoegy = tempidoadat.allasidoegy };
                short hetiora = ((HonapDolgNapControl)e.Source).NapRecord.Hetiora;

                EditableIdoadatRecord masoltediindoadatrecord = new EditableIdoadatRecord(dbclient, masolt, hetiora);

                masoltediindoadatrecord.TobbKulonbozoBeosztasutRogzitEgyszerre = jaras;

                // Counts the selected grid cells minus those in the first displayed column. For
                // example, 5 selected cells with 1 in that column give 4.
                masoltediindoadatrecord.KijeloltNap = DolgalkDataGrid.SelectedCells.Count;
                foreach (DataGridCellInfo i in DolgalkDataGrid.SelectedCells)
                {
                    if (i.Column.DisplayIndex == 0)
                    {
                        masoltediindoadatrecord.KijeloltNap--;
                    }
                }


                // The editor opens modally. PopupNapTipus_Closed is attached before ShowDialog, so
                // it runs when the editor closes.
                PopupIdoadatNaptipus newpopup = new PopupIdoadatNaptipus(dbclient, masoltediindoadatrecord);
                newpopup.Owner = this;
                newpopup.WindowTitle = "" + "Időadat naptípus beállítás";
                newpopup.Closed += new EventHandler(PopupNapTipus_Closed);

                newpopup.ShowDialog();

            }
        }
    }
}
