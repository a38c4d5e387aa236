/*
 * Shows and edits the jogcím assignments of one csoport code for one year and one alkalmazás mód,
 * kept as two lists: Novelo rows stored with cskent_ncs 1 and Csokkento rows stored with -1.
 * LoadDataToGrid reads both lists from the data provider into observable collections whose default
 * views the grids bind to, and every path that changes data calls it again afterwards. Edits go
 * through JogcimToltPopup, and JogcimVisszaTolt turns its chosen and unchosen lists into provider
 * operations. A bulk copy goes through CsoportAlapValaszt, and ButtonSzinkr_Click copies the
 * current lists into every other mód. m_Ev, m_KivAlk and m_CsoportKod key every provider call, and
 * m_AlkmodJogcimek must be filled by a selection change before the editing and copy paths read it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using System.Linq.Expressions;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for csoportjogcimlistapopup.xaml
    /// </summary>
    public partial class CsoportJogcimListaPopup : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Prefix for the titles of the child windows opened from here; set from outside through
        /// WindowTitle.
        /// </summary>
        private string m_WindowTitle = "";
        /// <summary>
        /// Provider passed in by the caller; every read and write in this window goes through it.
        /// </summary>
        private berdataprovider dbclient = null;
        /// <summary>
        /// Rows stored with cskent_ncs 1 for the current key; LoadDataToGrid clears and refills
        /// this same instance, so the view bound to it stays valid.
        /// </summary>
        private ObservableCollection<EditableJogcimRecord> m_NoveloJogcims;
        /// <summary>
        /// Rows stored with cskent_ncs -1 for the current key, refilled in place like the Novelo
        /// collection.
        /// </summary>
        private ObservableCollection<EditableJogcimRecord> m_CsokkentoJogcims;
        /// <summary>
        /// Wrapped mód records for the year, filled once in the constructor; ButtonSzinkr_Click
        /// walks it to reach every other mód.
        /// </summary>
        private List<EditableAlkmodRecord> m_alkmodok = new List<EditableAlkmodRecord>();
        private ICollectionView m_NoveloJogcimsView = null;
        private ICollectionView m_CsokkentoJogcimsView = null;
        private string m_CsoportKod;
        private short m_Ev;
        private string m_KivAlk = string.Empty;
        /// <summary>
        /// Jogcím codes assigned to the mód in m_KivAlk. It is filled only in
        /// ComboBox_SelectionChanged, so the two editing buttons and the copy path depend on that
        /// handler having run before them.
        /// </summary>
        private List<string> m_AlkmodJogcimek;

        /// <summary>
        /// The mód list is loaded first because an empty alkmod argument is replaced by the first
        /// mód's AlkKar. With no valid mód for the year, First() throws InvalidOperationException.
        /// Both collections must exist before LoadDataToGrid runs at the end.
        /// </summary>
        public CsoportJogcimListaPopup(berdataprovider DBClient, short ev, string csopkod,string alkmod)
        {
            InitializeComponent();
            // Bindings resolve against this window's own properties.
            DataContext = this;
            dbclient = DBClient;
            m_CsoportKod = csopkod;
            m_KivAlk= alkmod;
            m_Ev = ev;
            List<Alkmod> almodok = dbclient.GetAllErvenyesAlkmod(m_Ev);
            foreach (var item in almodok)
            {
                m_alkmodok.Add(new EditableAlkmodRecord(dbclient, item));
            }
            // Only an empty string is replaced; a null alkmod stays null and is passed to the
            // provider as is.
            if (m_KivAlk == string.Empty)
            { 
                m_KivAlk = m_alkmodok.First().AlkKar;
            }
            m_NoveloJogcims = new ObservableCollection<EditableJogcimRecord>();
            m_CsokkentoJogcims = new ObservableCollection<EditableJogcimRecord>();
            LoadDataToGrid();
        }

       
        /// <summary>
        /// Raises no change notification, since the list is only filled in the constructor.
        /// </summary>
        public List<EditableAlkmodRecord> Alkmodok
        {
            get { return m_alkmodok; }
          
        }

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged.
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

        public ICollectionView NoveloJogcimRecords
        {
            get { return m_NoveloJogcimsView; }
            set
            {
                m_NoveloJogcimsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("NoveloJogcimRecords"));
                }
            }
        }

        public ICollectionView CsokkentoJogcimRecords
        {
            get { return m_CsokkentoJogcimsView; }
            set
            {
                m_CsokkentoJogcimsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("CsokkentoJogcimRecords"));
                }
            }
        }


        /// <summary>
        /// Setting the mód raises PropertyChanged but does not reload anything; the reload happens
        /// in ComboBox_SelectionChanged.
        /// </summary>
        public string KivAlk
        {
            get { return m_KivAlk; }
            set
            {
                m_KivAlk = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("KivAlk"));
            }
        }

        /// <summary>
        /// Passes prgvar.IsMinovels through unchanged; bindings are not told when it changes.
        /// </summary>
        public bool Minovels
        {
            get { return prgvar.IsMinovels; } 
        }

        /// <summary>
        /// Rebuilds both grids from the provider for the current year, mód and group, first the
        /// Novelo list, then the Csokkento one.
        /// </summary>
        private void LoadDataToGrid()
        {
            m_NoveloJogcims.Clear();
            List<Jogcim> records = dbclient.CsoportNoveloJogcimAdatok(m_Ev, m_KivAlk, m_CsoportKod);
            foreach (Jogcim record in records)
            {
                EditableJogcimRecord item = new EditableJogcimRecord(dbclient, record);
                m_NoveloJogcims.Add(item);
            }

            // GetDefaultView returns the same cached view for the same collection, so this
            // reassignment re-raises PropertyChanged without swapping views. MoveCurrentToFirst
            // leaves no current item when the list is empty.
            NoveloJogcimRecords = CollectionViewSource.GetDefaultView(m_NoveloJogcims);
            NoveloJogcimRecords.Refresh();
            NoveloJogcimRecords.MoveCurrentToFirst();

            m_CsokkentoJogcims.Clear();
            List<Jogcim> records2 = dbclient.CsoportCsokkentoJogcimAdatok(m_Ev, m_KivAlk, m_CsoportKod);
            foreach (Jogcim record in records2)
            {
                EditableJogcimRecord item = new EditableJogcimRecord(dbclient, record);
                m_CsokkentoJogcims.Add(item);
            }

            CsokkentoJogcimRecords = CollectionViewSource.GetDefaultView(m_CsokkentoJogcims);
            CsokkentoJogcimRecords.Refresh();
            CsokkentoJogcimRecords.MoveCurrentToFirst();
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Attached after loading, so pressing the left button anywhere on the window drags it.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MouseLeftButtonDown += (a, b) => { DragMove(); };
        }

        /// <summary>
        /// Reads m_KivAlk as it stands when the event fires, reloads the mód's assigned codes, then
        /// reloads both grids.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            m_AlkmodJogcimek = dbclient.AkmodhozRendeltJogcimek(m_Ev, m_KivAlk);
            LoadDataToGrid();
        }

        /// <summary>
        /// Opens the editor for the Novelo list. Group codes not yet in that list are offered as
        /// unchosen, and the current Novelo rows are offered as chosen.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ObservableCollection<EditableJogcimRecord> notkivalasztases = new ObservableCollection<EditableJogcimRecord>();
            ObservableCollection<EditableJogcimRecord> kivalsztas = new ObservableCollection<EditableJogcimRecord>();
            // The candidate list comes from the provider and is keyed like the grids: year, mód
            // and group.
            List<Jogcim> allrecords = dbclient.CsoportNemNoveloJogcimAdatok(m_Ev, m_KivAlk, m_CsoportKod);
            foreach (Jogcim record in allrecords)
            {
                EditableJogcimRecord kivrecord= new EditableJogcimRecord(dbclient, record);
                // The flag is "I" when the code is in m_AlkmodJogcimek and "N" otherwise. For
                // example, with the list holding only "A1", record "A1" gets "I" and "B2" gets
                // "N".
                if (m_AlkmodJogcimek.Contains( record.jogcimkod)) kivrecord.AlkmodhozRendelt = "I";
                else kivrecord.AlkmodhozRendelt = "N";
                notkivalasztases.Add(kivrecord);
            }

            // The existing grid rows themselves are flagged and handed to the dialog, not copies
            // of them.
            foreach (EditableJogcimRecord record in m_NoveloJogcims)
            {
                if (m_AlkmodJogcimek.Contains(record.JogcimKod)) record.AlkmodhozRendelt = "I";
                else record.AlkmodhozRendelt = "N";
                kivalsztas.Add(record);
            }

            // Results are not read after ShowDialog; the Closed handler processes them.
            JogcimToltPopup win = new JogcimToltPopup(notkivalasztases,kivalsztas);
            win.WindowTitle = m_WindowTitle + "- Növelő jogcímek - " + dbclient.AlkmodNev(m_KivAlk);
            win.Closed += new EventHandler(NoJogcimkijel_Closed);
            win.ShowDialog();           
        }

        /// <summary>
        /// Writes back the Novelo edits only when the dialog closed with DialogResult true. A null
        /// or false result leaves the database untouched.
        /// </summary>
        void NoJogcimkijel_Closed(object sender, EventArgs e)
        {
            // A multipopup jog kijelölés bezáródott
            string errormess = string.Empty;
            JogcimToltPopup win = sender as JogcimToltPopup;
            if (win != null)
            {
                // A new delegate instance unsubscribes correctly because delegates compare equal
                // by target and method.
                win.Closed -= new EventHandler(NoJogcimkijel_Closed);
                if (win.DialogResult.HasValue && win.DialogResult.Value)
                {
                    // az OK-ra kattintottak
                    // Kijelölések visszatöltése
                    if (!JogcimVisszaTolt(win.KivJogcim,win.NemKivJogcim,1,ref errormess))
                    {
                        // errormess holds whatever text the failing provider call wrote into it.
                        MessageBox.Show("Hiba történt a jogcímek visszatöltése közben" + Environment.NewLine + errormess, "Hiba",
                        MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    // Runs even after a failed write, so the grid shows what the provider now
                    // holds, including writes made before the failure.
                    LoadDataToGrid();
                }
            }
        }

        /// <summary>
        /// Same flow as Button_Click, but for the Csokkento list: candidates come from
        /// CsoportNemCsokkentoJogcimAdatok and results go through CsokkJogcimkijel_Closed.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            ObservableCollection<EditableJogcimRecord> notkivalasztases = new ObservableCollection<EditableJogcimRecord>();
            ObservableCollection<EditableJogcimRecord> kivalsztas = new ObservableCollection<EditableJogcimRecord>();
            List<Jogcim> allrecords = dbclient.CsoportNemCsokkentoJogcimAdatok(m_Ev, m_KivAlk, m_CsoportKod);
            foreach (Jogcim record in allrecords)
            {
                EditableJogcimRecord kivrecord = new EditableJogcimRecord(dbclient, record);
                if (m_AlkmodJogcimek.Contains(record.jogcimkod)) kivrecord.AlkmodhozRendelt = "I";
                else kivrecord.AlkmodhozRendelt = "N";
                notkivalasztases.Add(kivrecord);
            }

            foreach (EditableJogcimRecord record in m_CsokkentoJogcims)
            {
                if (m_AlkmodJogcimek.Contains(record.JogcimKod)) record.AlkmodhozRendelt = "I";
                else record.AlkmodhozRendelt = "N";
                kivalsztas.Add(record);
            }

            JogcimToltPopup win = new JogcimToltPopup(notkivalasztases, kivalsztas);
            win.WindowTitle = m_WindowTitle + "- Csökkentő jogcímek - " + dbclient.AlkmodNev(m_KivAlk);
            win.Closed += new EventHandler(CsokkJogcimkijel_Closed);
            win.ShowDialog();           
        }

        /// <summary>
        /// Mirror of NoJogcimkijel_Closed that writes back with direction -1.
        /// </summary>
        void CsokkJogcimkijel_Closed(object sender, EventArgs e)
        {
            // A multipopup jog kijelölés bezáródott
            string errormess = string.Empty;
            JogcimToltPopup win = sender as JogcimToltPopup;
            if (win != null)
            {
                win.Closed -= new EventHandler(CsokkJogcimkijel_Closed);
                if (win.DialogResult.HasValue && win.DialogResult.Value)
                {
                    // az OK-ra kattintottak
                    // Kijelölések visszatöltése
                    if (!JogcimVisszaTolt(win.KivJogcim, win.NemKivJogcim, -1, ref errormess))
                    {
                        MessageBox.Show("Hiba történt a jogcímek visszatöltése közben" + Environment.NewLine + errormess, "Hiba",
                        MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    LoadDataToGrid();
                }
            }
        }

        /// <summary>
        /// Applies an editor result for one direction (NoCsokk is 1 or -1). A chosen code with no
        /// stored row gets operation 0. A chosen code whose stored row has the other direction gets
        /// operation 1. An unchosen code whose stored row has this direction gets operation 2. It
        /// stops and returns false at the first failed call, and writes already made stay in place.
        /// </summary>
        bool JogcimVisszaTolt(ObservableCollection<EditableJogcimRecord> kivJogcims, ObservableCollection<EditableJogcimRecord> nemkivJogcims, short NoCsokk, ref string _errormess)
        {
            bool seged = true;

            // Akciók a kiválasztott jogcímekkel 
            foreach (var item in kivJogcims)
            {
                // Key object for the current year, mód and group, carrying the requested
                // direction.
                var hozzarendeles = new CsoportJogcim
                {
                    alk_kar = m_KivAlk,
                    cskent_ncs = NoCsokk,
                    csop_kod = m_CsoportKod,
                    ev = m_Ev,
                    jogcimkod = item.JogcimKod
                };

                // Existence is checked before every write, so choosing an already stored code with
                // the same direction does nothing.
                if (!dbclient.CsoportJogcimExists(hozzarendeles))
                {
                    if (!dbclient.CsoportJogcimMuv(hozzarendeles, 0, ref _errormess))
                    {
                        return false;
                    }
                }
                else
                {
                    var CsoportJogcim = dbclient.GetCsoportJogcim(hozzarendeles);
                    // Example: with NoCsokk 1 and a stored cskent_ncs of -1, operation 1 is sent
                    // with the new object carrying 1. A stored 1 needs no call.
                    if (CsoportJogcim.cskent_ncs != NoCsokk)
                    {
                        if (!dbclient.CsoportJogcimMuv(hozzarendeles, 1, ref _errormess))
                        {
                            return false;
                        }
                    }
                }
            }

            // Akciók a Nem kiválasztott jogcímekkel 
            foreach (var item in nemkivJogcims)
            {
                    // Built the same way as above, but only used to look up the stored row.
                    var hozzarendeles = new CsoportJogcim
                {
                    alk_kar = m_KivAlk,
                    cskent_ncs = NoCsokk,
                    csop_kod = m_CsoportKod,
                    ev = m_Ev,
                    jogcimkod = item.JogcimKod
                };

                if (dbclient.CsoportJogcimExists(hozzarendeles))
                {
                    var CsoportJogcim = dbclient.GetCsoportJogcim(hozzarendeles);
                    // Rows of the other direction are left alone, so unchoosing a code in the
                    // Novelo editor keeps its -1 row.
                    if (CsoportJogcim.cskent_ncs == NoCsokk)
                    {
                        // The stored row, not the key object, is passed to operation 2.
                        if (!dbclient.CsoportJogcimMuv(CsoportJogcim, 2, ref _errormess))
                        {
                            return false;
                        }
                    }
                }
            }

          

            // seged never changes, so reaching this line always yields true.
            return seged;
        }

        /// <summary>
        /// Here seged means the user pressed Cancel; when both lists are empty, no question is
        /// asked and the chooser opens directly.
        /// </summary>
        private void ButtonAttolt_Click(object sender, RoutedEventArgs e)
        {
            bool seged = false;
            // van-e eddig összerendelés
            if (m_NoveloJogcims.Count > 0 || m_CsokkentoJogcims.Count > 0)
            {
                seged = (MessageBox.Show("Ehhez a csoporthoz ebben az alkalmazás módban már vannak jogcímek hozzárendelve." + Environment.NewLine+
                    " Ha áttölti egy másik alkalmazás mód- csoportból a jogcímeket," + Environment.NewLine +
                    " akkor a jelenlegi összerendelések elvesznek." + Environment.NewLine +
                                                           " Biztos, hogy átszeretné tölteni?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel);
            }
            if (!seged)
            {
                // The chooser gets the current key, and its OK result is handled in
                // Alapvalaszt_Closed.
                CsoportAlapValaszt win = new CsoportAlapValaszt(dbclient, m_Ev, m_CsoportKod, m_KivAlk);
                win.WindowTitle = "Áttöltendő alkalmazás csoport paraméterezés";
                win.Closed += new EventHandler(Alapvalaszt_Closed);
                win.ShowDialog();
            }
        }

        /// <summary>
        /// Replaces all assignments for the current key with the Novelo and Csokkento codes picked
        /// in CsoportAlapValaszt. kilep stops each later step once the user cancels or a call
        /// fails.
        /// </summary>
        private void Alapvalaszt_Closed(object sender, EventArgs e)
        {
            bool kilep = false;
            string errormess = string.Empty;
            var win = sender as CsoportAlapValaszt;
            if (win != null)
            {
                win.Closed -= new EventHandler(Alapvalaszt_Closed);
                if (win.DialogResult.HasValue && win.DialogResult.Value)
                {
                    // csoporthoz valasztott alapakból jogcímesszepek kiválasztása
                    // van-e eddig összerendelés
                    if (m_NoveloJogcims.Count > 0 || m_CsokkentoJogcims.Count > 0)
                    {
                        // A second confirmation, asked again after the chooser closes, still only
                        // when something is assigned.
                        kilep = (MessageBox.Show("Biztos, hogy át szeretné tölteni és törölni az eredeti beállításokat?" + Environment.NewLine +
                           " Ha áttölti egy másik alkalmazás mód- csoportból a jogcímeket," + Environment.NewLine +
                           " akkor a jelenlegi összerendelések elvesznek." + Environment.NewLine +
                                                                  " Biztos, hogy átszeretné tölteni?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel);
                    }
                    // Ha nem cancel kivalasztva, akkor egyenlőre minden jogcímet törlünk
                    if (!kilep)
                    {
                        // Everything for the key is deleted before any insert, and the deletion is
                        // not undone if a later insert fails.
                        if (!dbclient.CsoportJogcimTorol(m_Ev, m_KivAlk, m_CsoportKod, ref errormess))
                        {
                            MessageBox.Show("Hiba történt a jogcímek áttöltése közben" + Environment.NewLine + errormess, "Hiba",
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                            kilep = true;
                        }

                        // Hozzá kell rendelni a jogcímeket az adatbázishoz
                        if (!kilep)
                        {
                            // Növelő jogcímek
                            foreach (EditableJogcimRecord item in win.NoveloJogcimek)
                            {
                                // A code missing from the mód's assigned list needs a
                                // confirmation; Cancel skips only that code.
                                bool seged = m_AlkmodJogcimek.Contains(item.JogcimKod);
                                if (!seged)
                                {
                                    seged = (MessageBox.Show("A " + item.JogcimKod + " jogcím nem szerepel a " + m_KivAlk + " alkalmazás mód paraméterezésében." + Environment.NewLine +
                                        "Hozzárendeljem a csoporthoz?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK);
                                }
                                if (seged)
                                {
                                    var rec = new CsoportJogcim
                                    {
                                        alk_kar = m_KivAlk,
                                        cskent_ncs = 1,
                                        csop_kod = m_CsoportKod,
                                        ev = m_Ev,
                                        jogcimkod = item.JogcimKod
                                    };

                                    // On failure, break ends the Novelo loop and kilep skips the
                                    // Csokkento loop entirely.
                                    if (!dbclient.CsoportJogcimMuv(rec, 0, ref errormess))
                                    {
                                        MessageBox.Show("Hiba történt a jogcímek áttöltése közben" + Environment.NewLine + errormess, "Hiba",
                                        MessageBoxButton.OK, MessageBoxImage.Hand);
                                        kilep = true;
                                        break;
                                    }
                                }
                            }

                            if (!kilep)
                            {
                                // Csökkentő jogcímek
                                foreach (EditableJogcimRecord item in win.CsokkentoJogcimek)
                                {
                                    // Same confirmation rule as the Novelo loop.
                                    bool seged = m_AlkmodJogcimek.Contains(item.JogcimKod);
                                    if (!seged)
                                    {
                                        seged = (MessageBox.Show("A " + item.JogcimKod + " jogcím nem szerepel a " + m_KivAlk + " alkalmazás mód paraméterezésében." + Environment.NewLine +
                                            "Hozzárendeljem a csoporthoz?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK);
                                    }
                                    if (seged)
                                    {
                                        var rec = new CsoportJogcim
                                        {
                                            alk_kar = m_KivAlk,
                                            cskent_ncs = -1,
                                            csop_kod = m_CsoportKod,
                                            ev = m_Ev,
                                            jogcimkod = item.JogcimKod
                                        };

                                        // Csokkento rows are written with operation 0 and
                                        // cskent_ncs -1.
                                        if (!dbclient.CsoportJogcimMuv(rec, 0, ref errormess))
                                        {
                                            MessageBox.Show("Hiba történt a jogcímek áttöltése közben" + Environment.NewLine + errormess, "Hiba",
                                            MessageBoxButton.OK, MessageBoxImage.Hand);
                                            kilep = true;
                                            break;
                                        }
                                    }
                                }
                            }

                            // Reached whenever the deletion succeeded, even if an insert failed,
                            // so the grid shows the partial result.
                            LoadDataToGrid();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the current mód's Novelo and Csokkento lists, as they stand in the grids, into
        /// every other mód of the year for this group.
        /// </summary>
        private void ButtonSzinkr_Click(object sender, RoutedEventArgs e)
        {
            string errormess = string.Empty;
            // Beállítás a többi alkalmazás módban is
            if (dbclient.CsoportVanCskentMasAlkmodban(m_Ev, m_KivAlk, m_CsoportKod))
            {
                // The copy is refused when any other mód already has rows for the group, so it
                // only ever runs when all other módok are empty.
                MessageBox.Show("Már van olyan alkalmazás mód, amiben vannak jogcímek rendelve a csoporthoz," + Environment.NewLine +
                    "ezért ez a funkció már nem elérhető!", "Hiba",
                        MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
            {
                if (MessageBox.Show("Biztos, hogy az összes többi alkalmazás módban is ugyanígy szeretné beállítani a csoporthoz tartozó jogcímeket?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    // The current mód is skipped by comparing AlkKar with m_KivAlk.
                    foreach (EditableAlkmodRecord alkmodrec in m_alkmodok)
                    {
                        if (alkmodrec.AlkKar != m_KivAlk)
                        {
                            // Feldolgozás
                            var alkmodJogcimek = dbclient.AkmodhozRendeltJogcimek(m_Ev, alkmodrec.AlkKar);
                            // Növelő jogcímek
                            foreach (EditableJogcimRecord item in m_NoveloJogcims)
                            {
                                // Membership is checked against the target mód's own assigned
                                // list, not against m_AlkmodJogcimek.
                                bool seged = alkmodJogcimek.Contains(item.JogcimKod);
                                if (!seged)
                                {
                                    seged = (MessageBox.Show("A " + item.JogcimKod + " jogcím nem szerepel a " + alkmodrec.AlkKar + " alkalmazás mód paraméterezésében." + Environment.NewLine +
                                        "Hozzárendeljem a csoporthoz?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK);
                                }
                                if (seged)
                                {
                                    var rec = new CsoportJogcim
                                    {
                                            alk_kar = alkmodrec.AlkKar,
                                        cskent_ncs = 1,
                                        csop_kod = m_CsoportKod,
                                        ev = m_Ev,
                                        jogcimkod = item.JogcimKod
                                    };

                                    if (!dbclient.CsoportJogcimMuv(rec, 0, ref errormess))
                                    {
                                        MessageBox.Show("Hiba történt a jogcímek áttöltése közben" + Environment.NewLine + errormess, "Hiba",
                                        MessageBoxButton.OK, MessageBoxImage.Hand);
                                        // break leaves only this Novelo loop for this mód. The
                                        // Csokkento loop and the remaining módok still run, and
                                        // errormess keeps the last message.
                                        break;
                                    }
                                }
                            }

                            // Csökkentő jogcímek
                            foreach (EditableJogcimRecord item in m_CsokkentoJogcims)
                            {
                                bool seged = alkmodJogcimek.Contains(item.JogcimKod);
                                if (!seged)
                                {
                                    seged = (MessageBox.Show("A " + item.JogcimKod + " jogcím nem szerepel a " + alkmodrec.AlkKar + " alkalmazás mód paraméterezésében." + Environment.NewLine +
                                        "Hozzárendeljem a csoporthoz?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK);
                                }
                                if (seged)
                                {
                                    var rec = new CsoportJogcim
                                    {
                                        alk_kar = alkmodrec.AlkKar,
                                        cskent_ncs = -1,
                                        csop_kod = m_CsoportKod,
                                        ev = m_Ev,
                                        jogcimkod = item.JogcimKod
                                    };

                                    if (!dbclient.CsoportJogcimMuv(rec, 0, ref errormess))
                                    {
                                        MessageBox.Show("Hiba történt a jogcímek áttöltése közben" + Environment.NewLine + errormess, "Hiba",
                                        MessageBoxButton.OK, MessageBoxImage.Hand);
                                        // Same as above: only the Csokkento loop of this mód
                                        // stops.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // The current mód's rows are not changed by the copy; the grids are reloaded
                    // anyway.
                    LoadDataToGrid();
                }
            }           
        }

        public event PropertyChangedEventHandler PropertyChanged;

    }
}
