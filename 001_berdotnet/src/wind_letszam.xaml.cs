/* Foglalkoztatottak átlagos létszámának meghatározása a megadott időszakban.
 */

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet
{
    public partial class wind_letszam : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// List code under which this screen's parameters are read back in the constructor and
        /// saved again by InditButton_Click, keyed together with the current user's account name.
        /// </summary>
        private static int m_ListaKod = 672;

        /// <summary>
        /// Data provider that every database read and write on this screen goes through; it is
        /// handed in by the constructor.
        /// </summary>
        private berdataprovider dbclient = null;
        private EditableListaParameter m_Par;
        /// <summary>
        /// One entry per employee, rebuilt from scratch by LetszamListTolt on each run and passed
        /// to the result popup.
        /// </summary>
        private List<LetszamDolgozo> LetszamList;
        /// <summary>
        /// Alkmod records shown in the selection popup; null until the first button click loads
        /// them, then reused.
        /// </summary>
        private ObservableCollection<EditableAlkmodRecord> m_Alkmods = null;
        /// <summary>
        /// Number of binding validation errors now active; Tarolhat is true only while this is
        /// zero.
        /// </summary>
        private int m_ErrorCount = 0;


        /// <summary>
        /// One record per calendar day of the chosen year, listing the DolgKod values counted on
        /// that day; filled by LetszamListTolt.
        /// </summary>
        List<EditableLetszamNaptarRecord> Letszamnapok = null;

        public wind_letszam(berdataprovider DBClient)
        {
            InitializeComponent();

            // Set before Par exists; assigning Par below raises PropertyChanged so the bindings
            // pick up the parameter object.
            this.DataContext = this;

            dbclient = DBClient;

            // Falls back to a default ListaParameter when no stored parameter record exists for
            // this list code and account.
            ListaParameter lf = new ListaParameter();
            Berlistapar x = dbclient.GetBerListaParam(m_ListaKod, null, prgvar.Aktuseradat.accnev);
            if (x != null)
            {
                lf = dbclient.BerListaParamXmlbol(x.param);
            }
            

            // Wrapping the loaded values in EditableListaParameter and assigning through the Par
            // setter raises PropertyChanged so the bound controls show them.
            Par = new EditableListaParameter(m_ListaKod, lf);
        }


        public EditableListaParameter Par
        {
            get { return m_Par; }
            set
            {
                // Reference comparison: assigning the same object again raises no PropertyChanged.
                if (m_Par == value)
                    return;
                m_Par = value;                
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Par"));
            }
        }

        /// <summary>
        /// Exposes the shared prgvar.idoszakok list so the view can bind to it.
        /// </summary>
        public List<idoszakwidthparams> Idoszakok
        {
            get
            {
                return prgvar.idoszakok;
            }
        }

        #region Validáció

        /// <summary>
        /// Added events raise the counter and removed events lower it, so errors on several
        /// controls are counted independently; Tarolhat is then re-evaluated through
        /// PropertyChanged.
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

        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        #endregion Validáció


        /// <summary>
        /// The first click builds m_Alkmods from the database, marking the alkmods present in
        /// Par.Alkmodok; later clicks only re-sync the existing items' checked state with the
        /// current Par.Alkmodok string.
        /// </summary>
        private void AlkmodkijelolButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_Alkmods == null)
            {
                AlkmodBetolt();
            }
            else
            {
                AlkmodKijeloltAllit();
            }

            AlkmodKijelolPopup popup = new AlkmodKijelolPopup(m_Alkmods);
            popup.Owner = Window.GetWindow(this);
            // The handler reads the selection after the dialog closes and detaches itself there.
            popup.Closed += akijel_Closed;
            popup.WindowTitle = "Alkalmazás módok kijelölése szűréshez";
            popup.ShowDialog();
        }

        private void akijel_Closed(object sender, EventArgs e)
        {
            {
                AlkmodKijelolPopup popup = sender as AlkmodKijelolPopup;
                if (popup != null)
                {
                    // Detaching here keeps a closed popup from staying referenced through this
                    // control's handler.
                    popup.Closed -= akijel_Closed;

                    // Only a true DialogResult stores the selection; cancelling or closing the
                    // window leaves Par.Alkmodok as it was.
                    if (popup.DialogResult.HasValue && popup.DialogResult.Value)
                    {
                        // Concatenates the AlkKar of each checked item in list order, e.g. checked
                        // items "1" and "A" give "1A".
                        string tmp = string.Empty;
                        foreach (EditableAlkmodRecord item in popup.AlkmodKijelRecords)
                        {
                            if (item.AlkmodKijelolt)
                                tmp += item.AlkKar;
                        }
                        m_Par.Alkmodok = tmp;
                    }
                   
                }
            }
        }

        private void AlkmodBetolt()
        {
            m_Alkmods = new ObservableCollection<EditableAlkmodRecord>();
            // Loads the alkmods valid in the parameter year; an item is pre-checked when its
            // alk_kar occurs anywhere in the Par.Alkmodok string.
            List<Alkmod> list = dbclient.GetAllErvenyesAlkmod(m_Par.Ev);
            foreach (Alkmod record in list)
            {
                if (m_Par.Alkmodok.Contains(record.alk_kar))
                {
                    m_Alkmods.Add(new EditableAlkmodRecord(dbclient, record, true));
                }
                else
                {
                    m_Alkmods.Add(new EditableAlkmodRecord(dbclient, record, false));
                }
            }
        }

        /// <summary>
        /// Variant that rebuilds m_Alkmods with every item set to the given checked state instead
        /// of following Par.Alkmodok.
        /// </summary>
        private void AlkmodBetolt(bool kijelolt)
        {
            m_Alkmods = new ObservableCollection<EditableAlkmodRecord>();
            List<Alkmod> list = dbclient.GetAllErvenyesAlkmod(m_Par.Ev);
            foreach (Alkmod record in list)
            {
                m_Alkmods.Add(new EditableAlkmodRecord(dbclient, record, kijelolt));
            }
        }

       

        /// <summary>
        /// Same Contains test as AlkmodBetolt, applied to the already loaded items so the popup
        /// reflects changes made to Par.Alkmodok since the last load.
        /// </summary>
        private void AlkmodKijeloltAllit()
        {
            foreach (EditableAlkmodRecord item in m_Alkmods)
            {
                if (m_Par.Alkmodok.Contains(item.AlkKar))
                    item.AlkmodKijelolt = true;
                else
                    item.AlkmodKijelolt = false;
            }
        }

        /// <summary>
        /// Sets every loaded item to the same checked state.
        /// </summary>
        private void AlkmodKijeloltAllit(bool kijelolt)
        {
            foreach (EditableAlkmodRecord item in m_Alkmods)
            {
                item.AlkmodKijelolt = kijelolt;
            }
        }

        /// <summary>
        /// Scans the application's open windows by Name and brings the first match to the front;
        /// returns true when one was found.
        /// </summary>
        bool Vanilyenablak(string name)
        {
            foreach (Window item in Application.Current.Windows)
            {
                if (item.Name == name)
                {
                    item.Activate();
                    return true;
                }
            }
            return false;
        }



        private void InditButton_Click(object sender, RoutedEventArgs e)
        {
            // When a window named "LetszamWindow" is already open it is only activated, and no new
            // calculation runs.
            if (!Vanilyenablak("LetszamWindow"))            
            {
                // The current parameters are stored as XML under the list code, an empty listaazon
                // and the user's account, so the constructor loads them next time.
                Berlistapar record = new Berlistapar();
                record.listakod = m_ListaKod;
                record.listaazon = string.Empty;
                record.accnev = prgvar.Aktuseradat.accnev;
                record.param = dbclient.BerListaParamXmlbe(m_Par.Record, record.listakod);
                // The second argument to BerListaParamMuv is 1 when a stored record already exists
                // for this key and 0 otherwise.
                if (dbclient.BerListaParamExists(record.listakod, record.listaazon, record.accnev))
                    dbclient.BerListaParamMuv(record, 1);
                else
                    dbclient.BerListaParamMuv(record, 0);

                // The lists must be built before the popup, which receives Letszamnapok and
                // LetszamList.
                LetszamListTolt();

                LetszamLekerPopup popup = new LetszamLekerPopup(dbclient, m_Par.Ev, Letszamnapok, LetszamList);
                popup.Owner = Window.GetWindow(this);
                popup.WindowTitle = "Foglalkoztatottak átlagos állományi létszáma";
                // This name is what Vanilyenablak looks for on the next start.
                popup.Name = "LetszamWindow";
                popup.ShowDialog();
            }
        }

        /// <summary>
        /// Builds the per-employee day arrays for the parameter year from the employment records,
        /// then groups them per day into Letszamnapok.
        /// </summary>
        private void LetszamListTolt()
        {
            List<Dolgalk> dolq = dbclient.GetDolgAlkListForLetszam(m_Par.Record);
            LetszamList = new List<LetszamDolgozo>();

            // The year's first and last day are used both to clamp employment periods and as the
            // range of the calendar query.
            DateTime ev_elso = new DateTime((int)m_Par.Ev, 1, 1);
            DateTime ev_utolso = new DateTime((int)m_Par.Ev, 12, 31);
            List<Naptar> naptar = dbclient.GetAllNaptar(ev_elso, ev_utolso);            
            // Day types indexed by day of year minus one; 366 slots fit leap years, and days with
            // no calendar row stay 0.
            short[] naptar_tomb = new short[366];
            foreach (Naptar item in naptar)
            {
                naptar_tomb[item.datum.DayOfYear - 1] = item.naptipus;
            }

            if (dolq != null)
            {
                if (dolq.Count > 0)
                {
                    LetszamDolgozo ledol = null;
                    int dol_kod = 0;
                    // Records with the same dolg_kod are merged into one LetszamDolgozo only while
                    // they come one after another; a code that appears again later starts a new
                    // entry.
                    foreach (Dolgalk item in dolq)
                    {
                        if (item.dolg_kod != dol_kod)
                        {
                            if (ledol != null)
                            {
                                LetszamList.Add(ledol);
                            }
                            dol_kod = item.dolg_kod;
                            ledol = new LetszamDolgozo()
                            {
                                DolgKod = dol_kod
                            };
                            // A new employee's four 366-element day arrays start cleared.
                            for (int i = 0; i < 366; i++)
                            {
                                ledol.Napok[i] = 0;
                                ledol.KiesNapok[i] = 0;
                                ledol.KiesElozo[i] = 0;
                                ledol.KiesKovetkezo[i] = 0;
                            }
                        }

                        DateTime DolAlkBelepes, DolAlkKilepes;

                        // An entry before 1 January is clamped to 1 January.
                        if (item.dolg_alk_belep < ev_elso)
                            DolAlkBelepes = ev_elso;
                        else
                            DolAlkBelepes = (DateTime)item.dolg_alk_belep;

                        // A missing exit date, or one after 31 December, is clamped to 31
                        // December.
                        if (item.dolg_alk_kilep > ev_utolso || item.dolg_alk_kilep == null)
                            DolAlkKilepes = ev_utolso;
                        else
                            DolAlkKilepes = (DateTime)item.dolg_alk_kilep;

                        // Marks entry to exit inclusive: entry 1 March (day 60) and exit 3 March
                        // (day 62) in a non-leap year set indices 59, 60 and 61. Several
                        // employment records of one employee combine into the same array.
                        for (int i = DolAlkBelepes.DayOfYear - 1; i < DolAlkKilepes.DayOfYear; i++)
                        {
                            ledol.Napok[i] = 1;
                        }
                       
                        // Absence handling runs only when KiesoIs is false; otherwise Napok holds
                        // just the employment intervals.
                        if (! Par.KiesoIs)
                        { // ki kell vonni a kiesőket
                            List<Idokod> idokods = dbclient.GetAllLetszambolKiveendoIdokod();
                            foreach (Idokod ik in idokods)
                            {

                                // The three absence arrays are cleared before each idokod, so each
                                // TappenzEllenoriz call sees only that code's days.
                                for (int i = 0; i < 366; i++)
                                {
                                    ledol.KiesElozo[i] = 0;
                                    ledol.KiesKovetkezo[i] = 0;
                                    ledol.KiesNapok[i] = 0;
                                }


                                // The query window is widened by nem_letszam days on both sides;
                                // with nem_letszam 30 it runs from 2 December of the previous year
                                // to 30 January of the next.
                                List<DateTime> kiesnapok = dbclient.GetKiesNapokForDolgAlkKieskod(item.dolg_alk_id,
                                    ev_elso.AddDays(- ik.nem_letszam),
                                    ev_utolso.AddDays(ik.nem_letszam),
                                    ik.ido_kod);

                                List<DateTime> betegNapok = new List<DateTime>();
                                if (ik.ido_kod == "11")
                                {
                                    betegNapok = dbclient.GetBetegNapokForDolgAlk(item.dolg_alk_id,
                                    ev_elso.AddDays(-ik.nem_letszam),
                                    ev_utolso.AddDays(ik.nem_letszam));
                                }

                                if (kiesnapok != null)
                                {
                                    foreach (DateTime nap in kiesnapok)
                                    {
                                        // Dates are sorted by year into the previous, current or
                                        // next year array, each indexed by its own day of year
                                        // minus one; dates outside these three years are dropped.
                                        if (nap.Year == ev_elso.Year - 1)
                                        {
                                            ledol.KiesElozo[nap.DayOfYear - 1] = 1;
                                        }
                                        else if (nap.Year == ev_elso.Year)
                                        {
                                            ledol.KiesNapok[nap.DayOfYear - 1] = 1;
                                        }
                                        else if (nap.Year == ev_utolso.Year + 1)
                                        {
                                            ledol.KiesKovetkezo[nap.DayOfYear - 1] = 1;
                                        }
                                    }
                                    // For idokod "11" the GetBetegNapokForDolgAlk dates are merged
                                    // into the same arrays, so a day from either source is set to
                                    // 1.
                                    if (ik.ido_kod == "11")
                                    {
                                        if (betegNapok != null)
                                        {
                                            foreach (DateTime nap in betegNapok)
                                            {
                                                if (nap.Year == ev_elso.Year - 1)
                                                {
                                                    ledol.KiesElozo[nap.DayOfYear - 1] = 1;
                                                }
                                                else if (nap.Year == ev_elso.Year)
                                                {
                                                    ledol.KiesNapok[nap.DayOfYear - 1] = 1;
                                                }
                                                else if (nap.Year == ev_utolso.Year + 1)
                                                {
                                                    ledol.KiesKovetkezo[nap.DayOfYear - 1] = 1;
                                                }
                                            }
                                        }
                                    }


                                    // Called only when the absence query returned a non-null list;
                                    // ledol is passed by ref together with the year, nem_letszam
                                    // and the calendar day types.
                                    dbclient.TappenzEllenoriz(ref ledol,
                                        m_Par.Ev, ik.nem_letszam, naptar_tomb
                                        );
                                }
                            }

                            // és a felmondásos időket
                            List<DateTime> felmnapok = dbclient.GetFelmondasNapokForDolgAlk(item.dolg_alk_id,
                                    ev_elso,
                                    ev_utolso);

                            // Clearing removes what remained from the last idokod, so only notice
                            // days reach this TappenzEllenoriz call.
                            for (int i = 0; i < 366; i++)
                            {
                                ledol.KiesElozo[i] = 0;
                                ledol.KiesKovetkezo[i] = 0;
                                ledol.KiesNapok[i] = 0;
                            }

                            if (felmnapok != null)
                            {                                
                                foreach (DateTime nap in felmnapok)
                                {
                                    if (nap.Year == ev_elso.Year - 1)
                                    {
                                        ledol.KiesElozo[nap.DayOfYear - 1] = 1;
                                    }
                                    else if (nap.Year == ev_elso.Year)
                                    {
                                        ledol.KiesNapok[nap.DayOfYear - 1] = 1;
                                    }
                                    else if (nap.Year == ev_utolso.Year + 1)
                                    {
                                        ledol.KiesKovetkezo[nap.DayOfYear - 1] = 1;
                                    }
                                }
                            }
                            // Runs even when no notice days were returned, with 1 in the place of
                            // nem_letszam.
                            dbclient.TappenzEllenoriz(ref ledol,
                                   m_Par.Ev, 1, naptar_tomb
                                   );



                        }
                    }

                    // The loop adds an employee only when the next code starts, so the last one is
                    // added here.
                    if (ledol != null)
                    {
                        LetszamList.Add(ledol);
                    }
                }
            }

            // Only 365 days are listed in a non-leap year, so index 365 of the arrays is never
            // read here.
            int nap_db = DateTime.IsLeapYear((int)m_Par.Ev) ? 366 : 365;
            Letszamnapok = new List<EditableLetszamNaptarRecord>();
            for (int h = 0; h < nap_db; h++)
            {
                // For day h, collects the DolgKod of every employee whose Napok flag is 1 on that
                // day.
                List<int> lista = LetszamList.Where(l => l.Napok[h] == 1).Select(l => l.DolgKod).ToList();
                Letszamnapok.Add(new EditableLetszamNaptarRecord(dbclient, (int)m_Par.Ev, h + 1, lista));
            }
        }

        /// <summary>
        /// Choosing filter mode 2 overwrites the alkmod string and all filter flags with a fixed
        /// preset, including KiesoIs false, which turns on absence handling in LetszamListTolt.
        /// </summary>
        private void comboAlkmodszur_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Par.AlkmodSzures == 2)
            {
                Par.Alkmodok = "12ABCDEGHIQVP";
                Par.Szellemi = true;
                Par.Fizikai = true;
                Par.Ferfi = true;
                Par.No = true;
                Par.Magyar = true;
                Par.Kulfoldi = true;
                Par.TeljesMunkaidos = true;
                Par.Reszmunkaidos = true;
                Par.Reszmunkaidos15alatt = false;
                Par.KiesoIs = false;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
