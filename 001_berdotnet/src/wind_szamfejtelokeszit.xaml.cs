/*
 * A WPF user control that lists per-code preparation values for one DolgAlkId in a given year and
 * lets the user edit, search, sort and store them. Two kinds exist: Fajta 0 covers the whole year,
 * and Fajta 1 is tied to one date picked from a date combo. The rows come from dbclient into an
 * observable collection, and the grid binds to that collection's default view. The view's current
 * item drives the row highlight, keyboard navigation and search. The store button writes each row
 * back as an insert, update or delete, depending on whether a record already exists and whether
 * the value is zero.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using NumericTextBox;
using System.Linq;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_szamfejtelokeszit.xaml
    /// </summary>
    public partial class wind_szamfejtelokeszit : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing collection for the grid. LoadDataToGrid clears and refills this same instance,
        /// so the default view obtained from it stays the same object across reloads.
        /// </summary>
        private ObservableCollection<EditableSzelokeszitRecord> m_Szelokeszits;
        /// <summary>
        /// Default collection view of m_Szelokeszits. It holds the sort descriptions and the
        /// current-item cursor that navigation and search move.
        /// </summary>
        private ICollectionView m_SzelokeszitsView = null;
        private int m_Ev;
        /// <summary>
        /// Snapshot of the current row's original colours and font size, taken before the highlight
        /// is applied. The CurrentChanging handler copies it back onto the row being left.
        /// </summary>
        private EditableSzelokeszitRecord m_ElozoKivalJogcim = null;
        private int m_DolgAlkId = 0;
        private string m_Alkkkar;
        /// <summary>
        /// Number of rows visible in the grid, read from the ScrollViewer viewport height. PageUp
        /// and PageDown use it as their step size.
        /// </summary>
        private double m_SorokSzamaGridben = 0d;
        private bool m_InEditMode;
        /// <summary>
        /// True while the search box has focus. It stops row changes from setting ErtekIsFocused,
        /// which would move focus away from the box while the user is typing.
        /// </summary>
        private bool m_Keres = false;
        /// <summary>
        /// Dates offered in the date combo. DatumComboTolt fills this list and the Datumok property
        /// exposes it to bindings.
        /// </summary>
        private List<DateTime> m_Datumok = new List<DateTime>();
        private berdataprovider dbclient = null;
        /// <summary>
        /// Sort mode: 0 is entry order (JogSorrend), 1 is JogcimKod and 2 is JogcimMegnev. It
        /// selects the sort in SetOrder, the search field in KeresTextBox_TextChanged and the label
        /// in KeresSzoveg.
        /// </summary>
        private short m_Sorrend = 0;
        private string m_Keresett = string.Empty;
        /// <summary>
        /// Kind of preparation: 0 means whole year, 1 means a specific date. It decides which table
        /// TarolButton_Click writes to and whether LoadDataToGrid needs a date.
        /// </summary>
        private short m_Fajta = 0;
        /// <summary>
        /// Selected date. It only matters when m_Fajta is 1, where a null value makes
        /// LoadDataToGrid show an empty grid.
        /// </summary>
        private DateTime? m_Datum = null;

        public event PropertyChangedEventHandler PropertyChanged;

        #region Form
        /// <summary>
        /// Currency choices for the deviza column, filled by DevizaComboTolt.
        /// </summary>
        private List<KodTablaStringClass> m_Devizak = new List<KodTablaStringClass>();

        /// <summary>
        /// Static list shared by all instances, bound to the sort combo. Each Kod matches a case in
        /// SetOrder.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass(){ Kod = 0, Nev = "Rögzítési sorrend" },
            new KodTablaClass(){ Kod = 1, Nev = "Jogcímkód" },
            new KodTablaClass(){ Kod = 2, Nev = "Megnevezés"}
        };

        /// <summary>
        /// Static list bound to the kind combo. Kod 0 and 1 are the two values m_Fajta takes.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Fajtak = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass(){ Kod = 0, Nev = "Egész évre vonatkozó előkészítés" },
            new KodTablaClass(){ Kod = 1, Nev = "Egy konkrét számfejtésre vonatkozó előkészítés" },
        };
        #endregion

        /// <summary>
        /// The constructor stores the parameters, fills the date list and loads the grid. aktrec
        /// only picks which row gets the cursor, matched by JogcimKod. Edital sets the initial edit
        /// mode for every loaded row.
        /// </summary>
        public wind_szamfejtelokeszit(berdataprovider DBClient, int DolgAlkId, int Ev, string AlkKar,
            EditableSzelokeszitRecord aktrec, bool Edital, short EltettSorrend, short fajta, DateTime? fejdatum)
        {
            InitializeComponent();
            // Binding the control to itself lets the XAML bind directly to the public properties
            // below.
            this.DataContext = this;

            this.dbclient = DBClient;

            // Starting with an empty snapshot means the CurrentChanging handler never sees a null
            // m_ElozoKivalJogcim.
            m_ElozoKivalJogcim = new EditableSzelokeszitRecord(dbclient);
            m_Szelokeszits = new ObservableCollection<EditableSzelokeszitRecord>();

            m_DolgAlkId = DolgAlkId;
            m_Ev = Ev;
            m_Alkkkar = AlkKar;

            m_InEditMode = Edital;

            m_Sorrend = EltettSorrend;
            m_Fajta = fajta;
            m_Datum = fejdatum;
            // This must run before LoadDataToGrid. When fejdatum is null and dates exist,
            // DatumComboTolt sets Datum to the first date, and that Datum is the one the grid
            // query then uses.
            DatumComboTolt(m_Datum);            
            LoadDataToGrid(aktrec);

            // The currency column is shown only when the company parameter flag in
            // prgvar.CegAltPar equals 1.
            if (VanDevizas)
            {
                DevizaColumn.Visibility = Visibility.Visible;
                DevizaComboTolt();
                // Devizak is assigned through the type name, so the list is shared by all
                // EditableSzelokeszitRecord instances rather than set per row.
                EditableSzelokeszitRecord.Devizak = m_Devizak;
            }
            else DevizaColumn.Visibility = Visibility.Collapsed;

            // Hooking the view's current-change events is deferred to Loaded. Cursor moves made
            // during the constructor's load therefore do not trigger the highlight logic.
            this.Loaded += new RoutedEventHandler(wind_szamfejtelokeszit_Loaded);
        }

        public bool VanDevizas
        {
            // True only when VanDevizasDolgozo is exactly 1. Any other value hides the currency
            // column.
            get { return prgvar.CegAltPar.VanDevizasDolgozo == 1; }
        }

        /// <summary>
        /// Rebuilds m_Devizak from dbclient.GetAllDevizaTip. The first entry has an empty Kod and
        /// shows HUF. Each returned type then adds one entry that uses devrovnev as both code and
        /// label, and a null or empty result leaves only the first entry.
        /// </summary>
        public void DevizaComboTolt()
        {
            List<BDevizaTip> devlist = dbclient.GetAllDevizaTip();

            // Clearing first keeps repeated calls from duplicating entries.
            m_Devizak.Clear();
            m_Devizak.Add(new KodTablaStringClass() { Kod = string.Empty, Nev = "HUF" });
            if (devlist != null && devlist.Count > 0)
            {
                foreach (BDevizaTip dl in devlist)
                {
                    m_Devizak.Add(new KodTablaStringClass() { Kod = dl.devrovnev, Nev = dl.devrovnev });
                    
                }
            }
        }

        /// <summary>
        /// Runs once when the control is first loaded. It wires the row-change handlers, highlights
        /// the row chosen during construction and measures how many rows fit in the grid.
        /// </summary>
        private void wind_szamfejtelokeszit_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaching itself keeps the handlers from being wired twice if the control is loaded
            // again.
            this.Loaded -= new RoutedEventHandler(wind_szamfejtelokeszit_Loaded);
            SzelokeszitRecords.CurrentChanging += new CurrentChangingEventHandler(SzelokeszitRecords_CurrentChanging);
            SzelokeszitRecords.CurrentChanged += new EventHandler(SzelokeszitRecords_CurrentChanged);
            // The initial current row never raised CurrentChanged with the handlers attached, so
            // it is highlighted here directly.
            ElozoMegjelenitesAllapotMent((EditableSzelokeszitRecord)SzelokeszitRecords.CurrentItem);
            SetSorokSzama();
        }

        /// <summary>
        /// Fires after the cursor has moved. CurrentChanging has already restored the old row, so
        /// this highlights the new current row and, in edit mode outside search, marks its value
        /// field for focus.
        /// </summary>
        private void SzelokeszitRecords_CurrentChanged(object sender, EventArgs e)
         {
            if (SzelokeszitRecords.CurrentItem != null)
            {
                EditableSzelokeszitRecord aktrec = (EditableSzelokeszitRecord) SzelokeszitRecords.CurrentItem;
                ElozoMegjelenitesAllapotMent(aktrec);
                // Ha szerkeszthető állapotban vagyunk és nem keresünk, akkor a kurzor az értékre kerül
                if (m_InEditMode && !m_Keres)
                {
                    // ErtekIsFocused is cleared again in CurrentChanging. Refresh re-reads the
                    // view so the grid picks up the change.
                    aktrec.ErtekIsFocused = true;
                    SzelokeszitRecords.Refresh();
                }
            }
        }

        /// <summary>
        /// Saves the row's BackColor, FontColor and FontSize into a fresh snapshot, then applies
        /// the highlight. The highlight is the menu-highlight brush, white text and a font two
        /// points larger, for example 12 becomes 14. Calls must alternate with the restore in
        /// CurrentChanging, because each call reads the row's current look as its original one.
        /// </summary>
        private void ElozoMegjelenitesAllapotMent(EditableSzelokeszitRecord sze)
        {
            if (sze != null)
            {
                m_ElozoKivalJogcim = new EditableSzelokeszitRecord(dbclient);

                m_ElozoKivalJogcim.JogcimKod = sze.JogcimKod;

                m_ElozoKivalJogcim.Megjelenites.BackColor = sze.Megjelenites.BackColor;
                m_ElozoKivalJogcim.Megjelenites.FontColor = sze.Megjelenites.FontColor;
                m_ElozoKivalJogcim.Megjelenites.FontSize = sze.Megjelenites.FontSize;

                // The highlight is applied only after the originals are copied, so the restore
                // gets the unhighlighted values back.
                sze.Megjelenites.BackColor = SystemColors.MenuHighlightBrush;
                sze.Megjelenites.FontColor = new SolidColorBrush(Colors.White);
                sze.Megjelenites.FontSize = sze.Megjelenites.FontSize + 2;
            }
        }

        /// <summary>
        /// Fires before the cursor leaves a row. It clears the value-focus flag and puts back the
        /// colours and font size saved in m_ElozoKivalJogcim.
        /// </summary>
        private void SzelokeszitRecords_CurrentChanging(object sender, CurrentChangingEventArgs e)
        {
            if (SzelokeszitRecords.CurrentItem != null)
            {
                EditableSzelokeszitRecord aktrec = (EditableSzelokeszitRecord)SzelokeszitRecords.CurrentItem;
                // Without this, the row being left would keep asking for focus on its value field.
                aktrec.ErtekIsFocused = false;
                if (m_ElozoKivalJogcim != null)
                {
                    aktrec.Megjelenites.BackColor = m_ElozoKivalJogcim.Megjelenites.BackColor;
                    aktrec.Megjelenites.FontColor = m_ElozoKivalJogcim.Megjelenites.FontColor;
                    aktrec.Megjelenites.FontSize = m_ElozoKivalJogcim.Megjelenites.FontSize;
                }
            }
        }
        
        public List<DateTime> Datumok
        {
            get { return m_Datumok; }
        }

        public bool VanDatum
        {
            get { return m_Datumok.Count > 0; }
        }

        /// <summary>
        /// Fetches the prepared dates for m_Ev and m_DolgAlkId and makes sure kivaldat is among
        /// them. It adds them to m_Datumok and selects kivaldat, or the first date when none is
        /// given. It returns true if at least one date is available and always raises change
        /// notifications for the four date-related properties.
        /// </summary>
        public bool DatumComboTolt(DateTime? kivaldat)
        {
            bool ret = false;
            List<DateTime> datumlista = dbclient.GetallElokeszitDatForDolgalk(m_Ev, m_DolgAlkId);
            if (kivaldat.HasValue)
            {
                // A date just created in the popup may not be returned by the query yet, so it is
                // added by hand to keep it selectable.
                if (!datumlista.Contains(kivaldat.Value))
                {
                    datumlista.Add(kivaldat.Value);
                };
            }
            
            if (datumlista != null && datumlista.Count > 0)
            {
                foreach(DateTime d in datumlista)
                {
                    // Entries are appended to m_Datumok without clearing it first.
                    m_Datumok.Add(d);
                }
                // With no requested date, the first entry in list order becomes the selected date.
                if (!kivaldat.HasValue)
                {
                    Datum = m_Datumok.ElementAt(0);
                }
                else
                {
                    Datum = kivaldat;
                }

                ret = true;
            }
            // Datum is notified here a second time even though its setter already raised it.
            // VanDatum, Datumok and DatumBeker have no setters that notify, so they are raised
            // here.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("VanDatum"));
                PropertyChanged(this, new PropertyChangedEventArgs("Datumok"));
                PropertyChanged(this, new PropertyChangedEventArgs("DatumBeker"));
                PropertyChanged(this, new PropertyChangedEventArgs("Datum"));
            }

            return ret;
        }

        /// <summary>
        /// SzelokeszitRecords lekérdezett rekordhalmaz (jogcimek)
        /// </summary>
        public ICollectionView SzelokeszitRecords
        {
            get { return m_SzelokeszitsView; }
            // Replacing the view raises a notification, so the grid's ItemsSource binding picks up
            // the new reference.
            set
            {
                m_SzelokeszitsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzelokeszitRecords"));
                }
            }
        }

        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                // Skipping an unchanged value avoids walking every row and raising a needless
                // notification.
                if (m_InEditMode == value)
                    return;

                m_InEditMode = value;
                // Each row keeps its own InEditMode flag, so a mode change must be pushed to every
                // record in the view.
                foreach (EditableSzelokeszitRecord dlap in SzelokeszitRecords)
                {
                    dlap.InEditMode = value;
                }

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("InEditMode"));
                }
            }
        }

        /// <summary>
        /// Reloads the rows from the database, which throws away unsaved edits. It then reapplies
        /// the sort, puts the cursor back on the row whose JogcimKod matches aktrec (or the first
        /// row), and scrolls it into view. aktrec belongs to the previous load, so it is matched by
        /// code rather than by reference.
        /// </summary>
        private void LoadDataToGrid(EditableSzelokeszitRecord aktrec)
        {
            m_Szelokeszits.Clear();

            // A date-specific load has nothing to query without a date, so the grid is bound to
            // the now empty collection and left blank.
            if (m_Fajta == 1 && m_Datum == null)
            {
                SzelokeszitRecords = CollectionViewSource.GetDefaultView(m_Szelokeszits);
                return;
            }

            // The query takes the year, DolgAlkId, m_Alkkkar, kind and date. m_Datum is passed
            // even for kind 0.
            List<SzelokeszitMegjelAdat> szolitist = dbclient.GetAllSzelokeszitMegjelAdatForDolgAlk(m_Ev, m_DolgAlkId, m_Alkkkar, m_Fajta, m_Datum);
            
            foreach (SzelokeszitMegjelAdat dlapmegj in szolitist)
            {
                EditableSzelokeszitRecord dlap = new EditableSzelokeszitRecord(dbclient, dlapmegj);
                // New records inherit the control's edit mode, because the InEditMode setter only
                // updates records that already exist.
                dlap.InEditMode = m_InEditMode;
                m_Szelokeszits.Add(dlap);
            }            

            // GetDefaultView returns the same view for the same collection, so handlers attached
            // in Loaded keep working after a reload.
            SzelokeszitRecords = CollectionViewSource.GetDefaultView(m_Szelokeszits);
            SzelokeszitRecords.Refresh();
            // SetOrder runs before the cursor search, so the first-row fallback means first in the
            // chosen sort order.
            SetOrder();
            // a kurzor az aktualis kijelolt jogcimre
            if (aktrec == null) SzelokeszitRecords.MoveCurrentToFirst();
            else
            {
                bool foundakt = false;
                // Enumerating the view walks rows in sorted order. The first row with a matching
                // JogcimKod becomes current.
                foreach (EditableSzelokeszitRecord rec in SzelokeszitRecords)
                {
                    if (rec.JogcimKod == aktrec.JogcimKod)
                    {
                        SzelokeszitRecords.MoveCurrentTo(rec);
                        foundakt = true;
                        break;
                    }
                }
                if (!foundakt) SzelokeszitRecords.MoveCurrentToFirst();
            }
            // Ha szerkeszthető állapotban vagyunk és nem keresünk, akkor a kurzor az értékre kerül
            if (m_InEditMode && !m_Keres)
            {
                // This mirrors CurrentChanged: after a reload, in edit mode and outside search,
                // the current row's value field is flagged for focus.
                if (SzelokeszitRecords.CurrentItem != null)
                {
                    ((EditableSzelokeszitRecord)SzelokeszitRecords.CurrentItem).ErtekIsFocused = true;
                    SzelokeszitRecords.Refresh();
                }
            }

            // Keeps the restored current row visible even after the sort has moved it.
            if (SzelokeszitRecords.CurrentItem != null) SzelokeszitListDataGrid.ScrollIntoView(SzelokeszitRecords.CurrentItem);
        }

        /// <summary>
        /// Reloads from the database while keeping the cursor on the row with the same JogcimKod,
        /// if it still exists.
        /// </summary>
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            EditableSzelokeszitRecord aktrec = (EditableSzelokeszitRecord)m_SzelokeszitsView.CurrentItem;
            LoadDataToGrid(aktrec);
        }

        public short Sorrend
        {
            get { return m_Sorrend; }
            set
            {
                m_Sorrend = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    // KeresSzoveg is derived from m_Sorrend, so the search label is notified
                    // together with the sort mode.
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                }
            }
        }

        public ObservableCollection<KodTablaClass> Sorrendek
        {
            get { return m_Sorrendek; }
        }

        public ObservableCollection<KodTablaClass> Fajtak
        {
            get { return m_Fajtak; }
        }

        public string Keresett
        {
            get { return m_Keresett; }
            set
            {
                m_Keresett = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
                }
            }
        }
        /// <summary>
        /// Label for the search box, chosen by sort mode. Modes 0 and 1 both search on the code,
        /// and any other value gives an empty label.
        /// </summary>
        public string KeresSzoveg
        {
            get
            {
                switch (m_Sorrend)
                {
                    case 0: return "Jogcím kódra";
                    case 1: return "Keresés a jogcím kódra";
                    case 2: return "Keresés a megnevezésre";
                    default: return "";
                }
            }
        }

        /// <summary>
        /// With the DataGrid's default item-based scrolling, ViewportHeight counts rows rather than
        /// pixels, so it is stored as the page size. If no ScrollViewer is found, the previous
        /// value stays.
        /// </summary>
        private void SetSorokSzama()
        {
            ScrollViewer sv = VisualTreeHelpers.FindChild<ScrollViewer>(SzelokeszitListDataGrid);
            if (sv != null)
            {
                m_SorokSzamaGridben = sv.ViewportHeight;
            }
        }

        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrder();
        }

        /// <summary>
        /// Moves the cursor to the first row, in the current sort order, whose code or name starts
        /// with the typed text, ignoring case. An empty box leaves the cursor where it is, and no
        /// match leaves it unchanged.
        /// </summary>
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string keres = (sender as TextBox).Text;
            if (keres != "")
            {
                switch (m_Sorrend)
                {
                    case 0:
                    case 1:     // keresés a jogcímkódra  (a textboxba begépelt részlet egyezőség vizsgálata)
                        foreach (EditableSzelokeszitRecord bet in SzelokeszitRecords)
                        {
                            // This is a prefix test. Typing "ab" matches JogcimKod "AB12", because
                            // Substring(0, 2) gives "AB" and "AB" equals "AB". Typing "ab12x"
                            // against "AB12" compares "AB12" with "AB12X" and fails, so text
                            // longer than the code never matches.
                            if (bet.JogcimKod.Substring(0, Math.Min(keres.Length, bet.JogcimKod.Length)).ToUpper() == keres.ToUpper())
                            {
                                SzelokeszitRecords.MoveCurrentTo(bet);
                                SzelokeszitListDataGrid.ScrollIntoView(SzelokeszitListDataGrid.SelectedItem);
                                // A talalat itt dol el, mert a rendezesi adattol fugg, hogy hol van az ugyanezzel kezdodo adatok kozul az 'elso'
                                break;
                            }
                        }
                        break;
                    case 2:     // keresés a Megnevezésre  (a textboxba begépelt részlet egyezőség vizsgálata)
                        foreach (EditableSzelokeszitRecord bet in SzelokeszitRecords)
                        {
                            if (bet.JogcimMegnev.Substring(0, Math.Min(keres.Length, bet.JogcimMegnev.Length)).ToUpper() == keres.ToUpper())
                            {
                                SzelokeszitRecords.MoveCurrentTo(bet);
                                SzelokeszitListDataGrid.ScrollIntoView(SzelokeszitListDataGrid.SelectedItem);
                                // A talalat itt dol el, mert a rendezesi adattol fugg, hogy hol van az ugyanezzel kezdodo adatok kozul az 'elso'
                                break;
                            }
                        }
                        break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Replaces the view's sort with a single ascending key for the current m_Sorrend, then
        /// scrolls to the current row. A sort mode outside 0 to 2 leaves the existing sort
        /// unchanged.
        /// </summary>
        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case 0:     // rendezés a sorrend mező alapján
                    {
                        SzelokeszitRecords.SortDescriptions.Clear();
                        SzelokeszitRecords.SortDescriptions.Add(new SortDescription("JogSorrend", ListSortDirection.Ascending));
                        break;
                    }
                case 1:     // rendezés a jogcímkód mező alapján
                    {
                        SzelokeszitRecords.SortDescriptions.Clear();
                        SzelokeszitRecords.SortDescriptions.Add(new SortDescription("JogcimKod", ListSortDirection.Ascending));
                        break;
                    }
                case 2:     // rendezés a megnevezés mező alapján
                    {
                        SzelokeszitRecords.SortDescriptions.Clear();
                        SzelokeszitRecords.SortDescriptions.Add(new SortDescription("JogcimMegnev", ListSortDirection.Ascending));
                        break;
                    }
            }

            if (SzelokeszitRecords.CurrentItem != null) SzelokeszitListDataGrid.ScrollIntoView(SzelokeszitRecords.CurrentItem);
        }

        /// <summary>
        /// Writes every row in the view to the database and collects error texts instead of
        /// stopping at the first failure. All errors are shown together in one message box, and
        /// rows after a failed one are still processed.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            List<string> hibalista = new List<string>();
            foreach (EditableSzelokeszitRecord dlap in SzelokeszitRecords)
            {
                // Kind 0 writes yearly Szelokeszit rows keyed by ev, dolg_alk_id and jogcimkod.
                // Kind 1 writes SzelokeszitDatumra rows keyed by fej_datum.
                if (m_Fajta == 0)
                {
                    // Ha az érték 0, akkor létező rekordnál törlés, ha nincs rekord, akkor nincs teendő

                    Szelokeszit szelagy = new Szelokeszit()
                    {
                        ev = dlap.Record.Ev,
                        dolg_alk_id = dlap.Record.DolgAlkId,
                        jogcimkod = dlap.Record.Jogcimkod,
                        elokesz_ertek = (decimal?)dlap.Record.ElokeszErtek,
                        devrovnev = dlap.Record.DevrovNev
                    };

                    string hiba = string.Empty;

                    // The zero test reads dlap.ElokeszErtek, while the record sent to the database
                    // is built from dlap.Record. Operation code 2 is used for a zero value on an
                    // existing row, 1 for a non-zero value on an existing row, and 0 for a
                    // non-zero value with no row.
                    if (dlap.ElokeszErtek == 0)
                    {
                        if (dbclient.SzelokeszitExists(szelagy))
                        {
                            if (!dbclient.SzelokeszitMuv(szelagy, 2, ref hiba)) // DELETE
                                hibalista.Add(hiba);
                        }
                    }
                    else
                    {
                        if (dbclient.SzelokeszitExists(szelagy))
                        {
                            if (!dbclient.SzelokeszitMuv(szelagy, 1, ref hiba))   // UPDATE
                                hibalista.Add(hiba);
                        }
                        else
                        {
                            if (!dbclient.SzelokeszitMuv(szelagy, 0, ref hiba))      // INSERT
                                hibalista.Add(hiba);
                        }
                    }
                }
                else    // 1-es fajta esetén a datumraszelokeszit tablatol fugg
                {
                    // m_Datum.Value throws when no date is set. For kind 1 without a date,
                    // LoadDataToGrid leaves the view empty, so this loop body is not reached.
                    SzelokeszitDatumra datumrec = new SzelokeszitDatumra()
                    {
                        fej_datum = m_Datum.Value,
                        dolg_alk_id = dlap.Record.DolgAlkId,
                        jogcimkod = dlap.Record.Jogcimkod,
                        elokesz_ertek = (decimal?)dlap.Record.ElokeszErtek,
                        devrovnev = dlap.Record.DevrovNev
                    };

                    string hiba = string.Empty;
                    // For a zero value the dated row is written or removed depending on whether a
                    // yearly row exists. With a yearly row, the zero is stored for the date
                    // (operation 1 or 0). Without one, an existing dated row gets operation 2 and
                    // a missing one needs nothing.
                    if (dlap.ElokeszErtek == 0)
                    {
                        Szelokeszit szelagy = new Szelokeszit()
                        {
                            ev = dlap.Record.Ev,
                            dolg_alk_id = dlap.Record.DolgAlkId,
                            jogcimkod = dlap.Record.Jogcimkod,
                            elokesz_ertek = (decimal?)dlap.Record.ElokeszErtek,
                            devrovnev = dlap.Record.DevrovNev
                        };

                        if (dbclient.SzelokeszitExists(szelagy))
                        {
                            if (dbclient.SzelokeszitDatumraExists(datumrec))
                            {
                                if (!dbclient.SzelokeszitDatumraMuv(datumrec, 1, ref hiba))  // update
                                    hibalista.Add(hiba);
                            }
                            else
                            {
                                if (!dbclient.SzelokeszitDatumraMuv(datumrec, 0, ref hiba))    // insert
                                    hibalista.Add(hiba);
                            }

                        }
                        else
                        {
                            if (dbclient.SzelokeszitDatumraExists(datumrec))
                            {
                                if (!dbclient.SzelokeszitDatumraMuv(datumrec, 2, ref hiba))   // delete kell lepjen be
                                    hibalista.Add(hiba);
                            }
                        }
                    }
                    else    // 0-tol kulonbozo ertek
                    {
                        // A non-zero dated value is updated when the dated row exists and inserted
                        // otherwise, whether or not a yearly row exists.
                        if (dbclient.SzelokeszitDatumraExists(datumrec))
                        {
                            if (!dbclient.SzelokeszitDatumraMuv(datumrec, 1, ref hiba))   // update kell lepjen be
                                hibalista.Add(hiba);
                        }
                        else    // kell insert
                        {
                            if (!dbclient.SzelokeszitDatumraMuv(datumrec, 0, ref hiba))
                                hibalista.Add(hiba);
                        }
                    }
                }
            }
            // Rows that succeeded stay written even when others failed.
            if (hibalista.Count > 0)
            {
                MessageBox.Show(string.Join(Environment.NewLine, hibalista), "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Reloads from the database with no row to return to. This discards unsaved edits and puts
        /// the cursor on the first row.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            LoadDataToGrid(null);
        }

        /// <summary>
        /// Keyboard navigation from the value editor, active only in edit mode. Every handled key
        /// moves the view's current item and marks the event handled, so the text box does not also
        /// act on it. Moving the current item fires CurrentChanging and CurrentChanged, which move
        /// the highlight and focus.
        /// </summary>
        private void NumericTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (m_InEditMode)
            {
                switch (e.Key)
                {
                    case Key.Up:    // Feljebb lép
                        // The guard only stops moving once the cursor is already before the first
                        // row.
                        if (!SzelokeszitRecords.IsCurrentBeforeFirst)
                        {
                            SzelokeszitRecords.MoveCurrentToPrevious();
                            if (SzelokeszitListDataGrid.SelectedItem != null) SzelokeszitListDataGrid.ScrollIntoView(SzelokeszitListDataGrid.SelectedItem);
                        }
                        e.Handled = true;
                        break;
                    // Return falls through to Down, so confirming a value moves to the next row.
                    case Key.Return:
                    case Key.Down:  // Lejjebb megy
                        if (!SzelokeszitRecords.IsCurrentAfterLast)
                        {
                            SzelokeszitRecords.MoveCurrentToNext();
                            if (SzelokeszitListDataGrid.SelectedItem != null) SzelokeszitListDataGrid.ScrollIntoView(SzelokeszitListDataGrid.SelectedItem);
                        }
                        e.Handled = true;
                        break;
                    case Key.Home:  // Elejére ugrik
                        SzelokeszitRecords.MoveCurrentToFirst();
                        if (SzelokeszitListDataGrid.SelectedItem != null) SzelokeszitListDataGrid.ScrollIntoView(SzelokeszitListDataGrid.SelectedItem);
                        e.Handled = true;
                        break;
                    case Key.End:  // Végére ugrik
                        SzelokeszitRecords.MoveCurrentToLast();
                        if (SzelokeszitListDataGrid.SelectedItem != null) SzelokeszitListDataGrid.ScrollIntoView(SzelokeszitListDataGrid.SelectedItem);
                        e.Handled = true;
                        break;
                    case Key.Tab:
                        // Only the left Shift key is tested, so Tab with right Shift moves
                        // forward.
                        if (Keyboard.IsKeyDown(Key.LeftShift))
                        {  // Shift+Tab - Előző
                            if (!SzelokeszitRecords.IsCurrentBeforeFirst)
                            {
                                SzelokeszitRecords.MoveCurrentToPrevious();
                                if (SzelokeszitListDataGrid.SelectedItem != null) SzelokeszitListDataGrid.ScrollIntoView(SzelokeszitListDataGrid.SelectedItem);
                            }
                        }
                        else
                        {  // Tab - Következő
                            if (!SzelokeszitRecords.IsCurrentAfterLast)
                            {
                                SzelokeszitRecords.MoveCurrentToNext();
                                if (SzelokeszitListDataGrid.SelectedItem != null) SzelokeszitListDataGrid.ScrollIntoView(SzelokeszitListDataGrid.SelectedItem);
                            }
                        }
                        e.Handled = true;
                        break;
                    case Key.PageUp:    //Egy oldallal feljebb megyünk a Gridben
                        {
                            // Steps back by one visible page and clamps at 0. For example,
                            // position 25 with 10 visible rows goes to 15, and position 4 goes to
                            // max(0, -6) = 0. Convert.ToInt32 rounds a fractional viewport to the
                            // nearest whole number.
                            int poz = Math.Max(0, Convert.ToInt32(SzelokeszitRecords.CurrentPosition - m_SorokSzamaGridben));
                            SzelokeszitRecords.MoveCurrentToPosition(poz);
                            if (SzelokeszitListDataGrid.SelectedItem != null) SzelokeszitListDataGrid.ScrollIntoView(SzelokeszitListDataGrid.SelectedItem);
                            e.Handled = true;
                            break;
                        }
                    case Key.PageDown:  //Egy oldallal lefelé megyünk a Gridben
                        {
                            // Steps forward by one page and clamps at the last index of the
                            // backing collection. For example, with 30 rows, position 25 and 10
                            // visible rows, min(29, 35) = 29.
                            int poz = Math.Min(m_Szelokeszits.Count() - 1, Convert.ToInt32(SzelokeszitRecords.CurrentPosition + m_SorokSzamaGridben));
                            SzelokeszitRecords.MoveCurrentToPosition(poz);
                            if (SzelokeszitListDataGrid.SelectedItem != null) SzelokeszitListDataGrid.ScrollIntoView(SzelokeszitListDataGrid.SelectedItem);
                            e.Handled = true;
                            break;
                        }
                    // Left and Right are left unhandled, so the caret still moves inside the text
                    // box.
                    case Key.Left: break;
                    case Key.Right: break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Remeasures the page size whenever the grid is resized, so PageUp and PageDown keep
        /// matching the visible row count.
        /// </summary>
        private void SzelokeszitListDataGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            SetSorokSzama();
        }

        /// <summary>
        /// Setting and clearing m_Keres on focus limits the focus suppression to the time the
        /// search box is active.
        /// </summary>
        private void KeresTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            m_Keres = true;
        }

        private void KeresTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            m_Keres = false;
        }

        /// <summary>
        /// Alt+T and Alt+S trigger the store and cancel buttons by raising their Click event. This
        /// runs the same handlers as a mouse click, and only when the button is enabled.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The check requires exactly Alt, with no other modifier. While Alt is held, WPF
            // reports the letter in SystemKey rather than Key.
            if (Keyboard.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T: // tárolás
                        {
                            if (TarolButton.IsEnabled)
                            {
                                if (TarolButton.IsEnabled) TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, TarolButton));
                            }
                            break;
                        }
                    case Key.S: // mégsem
                        {
                            if (MegsemButton.IsEnabled)
                            {
                                MegsemButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, MegsemButton));
                            }
                            break;
                        }
                    default: break;
                }
            }
        }

        /// <summary>
        /// Changing the kind also notifies DatumBeker, which depends on m_Fajta.
        /// </summary>
        public short Fajta
        {
            get { return m_Fajta; }
            set
            {
                m_Fajta = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Fajta"));
                    PropertyChanged(this, new PropertyChangedEventArgs("DatumBeker"));
                }
            }
        }

        public DateTime? Datum
        {
            get { return m_Datum; }
            set
            {
                m_Datum = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Datum"));
                }
            }
        }

        /// <summary>
        /// True for kind 1, where a date must be chosen.
        /// </summary>
        public bool DatumBeker
        {
            get { return m_Fajta == 1; }
        }

        /// <summary>
        /// Opens the new-preparation dialog modally for this DolgAlkId. The result is processed in
        /// the Closed handler.
        /// </summary>
        private void UjElokeszButton_Click(object sender, RoutedEventArgs e)
        {
            UjElokeszitPopup popup = new UjElokeszitPopup(dbclient, m_DolgAlkId);
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "Új számfejtés előkészítés";
            popup.Closed += new EventHandler(UjElokeszitPopup_Closed);
            popup.ShowDialog();
        }

        /// <summary>
        /// Detaches itself and, only when the dialog was confirmed, takes its date. It adds the
        /// date to the combo, selects it and loads the date-specific rows.
        /// </summary>
        private void UjElokeszitPopup_Closed(object sender, EventArgs e)
        {
            UjElokeszitPopup popup = sender as UjElokeszitPopup;
            if (popup != null)
            {
                popup.Closed -= new EventHandler(UjElokeszitPopup_Closed);
                // A cancelled or closed dialog leaves DialogResult false or null, and then nothing
                // changes.
                if (popup.DialogResult.HasValue && popup.DialogResult.Value)
                {
                    Datum = popup.FejDatum;
                    DatumComboTolt(Datum);
                    comboBoxFizbizdat.SelectedItem = Datum;
                    LoadDataToGrid(null);
                 }
            }
        }

        /// <summary>
        /// Changing the kind reloads the grid with the cursor on the first row. With kind 1 and no
        /// date, the grid is left empty.
        /// </summary>
        private void fajtaCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LoadDataToGrid(null);
        }

        /// <summary>
        /// Picking another date reloads that date's rows with the cursor on the first row.
        /// </summary>
        private void comboBoxFizbizdat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // lekérdezzük a datum szerintit
            LoadDataToGrid(null);
        }
    }
}
