/*
 * Hosts a window with a tree on one side and a panel area named st whose content is rebuilt by the
 * tree's selection-changed handler. On load it restores its size, position and state from
 * workstation parameters, then preselects the tree item named by akttreeitem. On close it writes
 * the same parameters back. Each new selection disposes the old panel and builds the matching
 * wind_ control with the one shared berdataprovider. It also wires that panel's buttons to the
 * Edital flag, which raises PropertyChanged, while a block of read-only boolean properties reports
 * ujogok.JogaVan results for fixed codes and Dispose releases the shared provider.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet.torzsek
{
    /// <summary>
    /// Interaction logic for treetorzsek.xaml
    /// </summary>
    public partial class treetorzsek : Window, System.ComponentModel.INotifyPropertyChanged, System.IDisposable
    {
        /// <summary>
        /// Created once in the constructor and handed to every panel built in
        /// treeView_SelectedItemChanged, so all panels share one provider; Dispose releases it.
        /// </summary>
        private berdataprovider dbclient = null;
        /// <summary>
        /// Raised only by the Edital setter; Minovels and the Elerheto properties never raise it,
        /// so a binding reads them only when it is evaluated.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Backing field for Edital; it starts false and changes only through the button handlers
        /// and the JogcimListDataGrid handler.
        /// </summary>
        private bool m_Edital = false;
        /// <summary>
        /// Name of the tree item to preselect in Window_Loaded; public so a caller can set it after
        /// construction and before the window loads. Only top-level items and their direct children
        /// are searched, so the name of a deeper item selects nothing.
        /// </summary>
        public string akttreeitem = "T001";
        /// <summary>
        /// Set at the end of Dispose(bool) so a second Dispose call returns at once and dbclient is
        /// disposed only once.
        /// </summary>
        private bool disposed = false;
        public treetorzsek()
        {
            InitializeComponent();
            // The window is its own DataContext, which makes Minovels, the Elerheto properties and
            // Edital reachable by bindings in its markup.
            DataContext = this;
            // The company name goes into the title, and in IsMinovels mode the KozosCatalog value
            // is added as well.
            Title = "Törzsadatok |" + prgvar.Cegnyitasbolcegadat.Nev;
            if (prgvar.IsMinovels)
            {
                Title = Title + "  | " + prgvar.Cegnyitasbolcegadat.KozosCatalog;
            }
            // Created before any panel can be built, since every panel constructor receives it.
            dbclient = new berdataprovider();

        }

        /// <summary>
        /// Passes prgvar.IsMinovels through as an instance property so it can be reached through
        /// the window's DataContext.
        /// </summary>
        public bool Minovels
        {
            get
            {
                return prgvar.IsMinovels;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            berdotnet.tools.xml_parameterek xpar = new tools.xml_parameterek();
            (sender as Window).Height = Convert.ToDouble(xpar.Munkaallomas_Paramread("TreeTorzsekHeight", (sender as Window).Height.ToString()));
            (sender as Window).Width = Convert.ToDouble(xpar.Munkaallomas_Paramread("TreeTorzsekWidth", (sender as Window).Width.ToString()));
            (sender as Window).Top = Convert.ToDouble(xpar.Munkaallomas_Paramread("TreeTorzsekTop", (sender as Window).Top.ToString()));
            (sender as Window).Left = Convert.ToDouble(xpar.Munkaallomas_Paramread("TreeTorzsekLeft", (sender as Window).Left.ToString()));
            // Same encoding as Window_Closed: Normal is 0, Minimized is 1, and the initial 2
            // stands for any other state, which is Maximized.
            int allapot = 2;
            switch ((sender as Window).WindowState)
            {
                case WindowState.Normal:
                    allapot = 0;
                    break;
                case WindowState.Minimized:
                    allapot = 1;
                    break;
            }
            // The stored number wins; the computed one is only the fallback. A saved "2" maximizes
            // the window, a number outside 0 to 2 matches no case and leaves the state as it is,
            // and non-numeric text makes Convert.ToInt32 throw.
            allapot = Convert.ToInt32(xpar.Munkaallomas_Paramread("TreeTorzsekWindowState", allapot.ToString()));
            switch (allapot)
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

            // Walks two levels only, and foreach casts every item at both levels to TreeViewItem.
            // A top-level match is selected and expanded; a child match is selected and its parent
            // expanded so it is visible. With the default "T001" the top-level item of that name
            // is selected and opened. Setting IsSelected changes the tree's selection, which
            // raises its SelectedItemChanged event during loading.
            foreach (TreeViewItem akttr in treeView.Items)
            {
                if (akttr.Name ==  akttreeitem)
                {
                    akttr.IsSelected = true;
                    akttr.IsExpanded = true;
                }
                else
                {
                    foreach (TreeViewItem akttr2 in akttr.Items)
                    {
                        if (akttr2.Name == akttreeitem)
                        {
                            akttr2.IsSelected = true;
                            akttr.IsExpanded = true;
                        }
                    }
                }

            }
            // Gives keyboard focus to the tree after the selection is made.
            treeView.Focus();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            berdotnet.tools.xml_parameterek xpar = new tools.xml_parameterek();
            xpar.Munkaallomas_ParamModi("TreeTorzsekHeight", (sender as Window).Height.ToString());
            xpar.Munkaallomas_ParamModi("TreeTorzsekWidth", (sender as Window).Width.ToString());
            xpar.Munkaallomas_ParamModi("TreeTorzsekTop", (sender as Window).Top.ToString());
            xpar.Munkaallomas_ParamModi("TreeTorzsekLeft", (sender as Window).Left.ToString());
            // Only Normal and Minimized change the default 2, so a maximized window is stored as
            // 2. A window closed while minimized is stored as 1 and reopens minimized.
            int allapot = 2;
            switch ((sender as Window).WindowState)
            {
                case WindowState.Normal:
                    allapot = 0;
                    break;
                case WindowState.Minimized:
                    allapot = 1;
                    break;
            }
            xpar.Munkaallomas_ParamModi("TreeTorzsekWindowState", allapot.ToString());
            // Returns focus to the application's main window once this one is closed.
            System.Windows.Application.Current.MainWindow.Focus();
        }

        /// <summary>
        /// Each Elerheto property returns ujogok.JogaVan for one fixed numeric code, asked anew on
        /// every get and never cached; the local false is always overwritten before it is returned.
        /// Since none of them raises PropertyChanged, a binding sees a new result only when it is
        /// re-evaluated.
        /// </summary>
        public bool CegadatElerheto
        {
            get
            {
                bool CegadatElerheto = false;
                CegadatElerheto = ujogok.JogaVan(611);
                return CegadatElerheto;
            }
        }
        public bool MunkaszamElerheto
        {
            get
            {
                bool MunkaszamElerheto = false;
                MunkaszamElerheto = ujogok.JogaVan(612);
                return MunkaszamElerheto;
            }
        }
        public bool OnkentesElerheto
        {
            get
            {
                bool OnkentesElerheto = false;
                OnkentesElerheto = ujogok.JogaVan(684);
                return OnkentesElerheto;
            }
        }
        public bool FokonyvitorzsElerheto
        {
            get
            {
                bool FokonyvitorzsElerheto = false;
                FokonyvitorzsElerheto = ujogok.JogaVan(613);
                return FokonyvitorzsElerheto;
            }
        }
        public bool AlkalmazasmodElerheto
        {
            get
            {
                bool AlkalmazasmodElerheto = false;
                AlkalmazasmodElerheto = ujogok.JogaVan(614);
                return AlkalmazasmodElerheto;
            }
        }
        public bool SzervezetiegysegElerheto
        {
            get
            {
                bool SzervezetiegysegElerheto = false;
                SzervezetiegysegElerheto = ujogok.JogaVan(615);
                return SzervezetiegysegElerheto;
            }
        }
        public bool JogcimekElereheto
        {
            get
            {
                bool JogcimekElereheto = false;
                JogcimekElereheto = ujogok.JogaVan(616);
                return JogcimekElereheto;
            }
        }
        public bool HozottElerheto
        {
            get
            {
                bool HozottElerheto = false;
                HozottElerheto = ujogok.JogaVan(617);
                return HozottElerheto;
            }
        }
        public bool CsoportElerheto
        {
            get
            {
                bool CsoportElerheto = false;
                CsoportElerheto = ujogok.JogaVan(638);
                return CsoportElerheto;
            }
        }
        public bool JogtipElerheto
        {
            get
            {
                bool JogtipElerheto = false;
                JogtipElerheto = ujogok.JogaVan(639);
                return JogtipElerheto;
            }
        }
        public bool SzerzodesElerheto
        {
            get
            {
                bool SzerzodesElerheto = false;
                SzerzodesElerheto = ujogok.JogaVan(618);
                return SzerzodesElerheto;
            }
        }
        public bool AlkminElerheto
        {
            get
            {
                bool AlkminElerheto = false;
                AlkminElerheto = ujogok.JogaVan(619);
                return AlkminElerheto;
            }
        }
        public bool JogviszonyElerheto
        {
            get
            {
                bool JogviszonyElerheto = false;
                JogviszonyElerheto = ujogok.JogaVan(620);
                return JogviszonyElerheto;
            }
        }
        public bool TEAORElerheto
        {
            get
            {
                bool TEAORElerheto = false;
                TEAORElerheto = ujogok.JogaVan(621);
                return TEAORElerheto;
            }
        }
        public bool FEORElerheto
        {
            get
            {
                bool FEORElerheto = false;
                FEORElerheto = ujogok.JogaVan(622);
                return FEORElerheto;
            }
        }
        public bool NyugdijpenztarElerheto
        {
            get
            {
                bool NyugdijpenztarElerheto = false;
                NyugdijpenztarElerheto = ujogok.JogaVan(623);
                return NyugdijpenztarElerheto;
            }
        }
        public bool KiesokodElerheto
        {
            get
            {
                bool KiesokodElerheto = false;
                KiesokodElerheto = ujogok.JogaVan(624);
                return KiesokodElerheto;
            }
        }
        public bool ListatipusElerheto
        {
            get
            {
                bool ListatipusElerheto = false;
                ListatipusElerheto = ujogok.JogaVan(625);
                return ListatipusElerheto;
            }
        }
        public bool SzakmakodElerheto
        {
            get
            {
                bool SzakmakodElerheto = false;
                SzakmakodElerheto = ujogok.JogaVan(626);
                return SzakmakodElerheto;
            }
        }
        public bool KorkedvezElerheto
        {
            get
            {
                bool KorkedvezElerheto = false;
                KorkedvezElerheto = ujogok.JogaVan(627);
                return KorkedvezElerheto;
            }
        }
        public bool KozterJellegElerheto
        {
            get
            {
                bool KozterJellegElerheto = false;
                KozterJellegElerheto = ujogok.JogaVan(628);
                return KozterJellegElerheto;
            }
        }
        public bool TitulusElerheto
        {
            get
            {
                bool TitulusElerheto = false;
                TitulusElerheto = ujogok.JogaVan(629);
                return TitulusElerheto;
            }
        }
        public bool AllampolgarsagElerheto
        {
            get
            {
                bool AllampolgarsagElerheto = false;
                AllampolgarsagElerheto = ujogok.JogaVan(630);
                return AllampolgarsagElerheto;
            }
        }
        public bool IskolaivegzElerheto
        {
            get
            {
                bool IskolaivegzElerheto = false;
                IskolaivegzElerheto = ujogok.JogaVan(631);
                return IskolaivegzElerheto;
            }
        }
        public bool KilepesmodElerheto
        {
            get
            {
                bool KilepesmodElerheto = false;
                KilepesmodElerheto = ujogok.JogaVan(632);
                return KilepesmodElerheto;
            }
        }
        public bool BerezesmodElerheto
        {
            get
            {
                bool BerezesmodElerheto = false;
                BerezesmodElerheto = ujogok.JogaVan(632);
                return BerezesmodElerheto;
            }
        }
        public bool SzabadsagTipusElerheto
        {
            get
            {
                bool SzabadsagTipusElerheto = false;
                SzabadsagTipusElerheto = ujogok.JogaVan(634);
                return SzabadsagTipusElerheto;
            }
        }
        public bool JogcimNevElerheto
        {
            get
            {
                bool JogcimNevElerheto = false;
                JogcimNevElerheto = ujogok.JogaVan(682);
                return JogcimNevElerheto;
            }
        }
        public bool FiztavTipusElerheto
        {
            get
            {
                bool FiztavTipusElerheto = false;
                FiztavTipusElerheto = ujogok.JogaVan(681);
                return FiztavTipusElerheto;
            }
        }
        public bool NyelvekElerheto
        {
            get
            {
                bool NyelvekElerheto = false;
                NyelvekElerheto = ujogok.JogaVan(635);
                return NyelvekElerheto;
            }
        }
        public bool SzakkepzettsegElerheto
        {
            get
            {
                bool SzakkepzettsegElerheto = false;
                SzakkepzettsegElerheto = ujogok.JogaVan(636);
                return SzakkepzettsegElerheto;
            }
        }
        public bool UtalasCsoportElerheto
        {
            get
            {
                bool UtalasCsoportElerheto = false;
                UtalasCsoportElerheto = ujogok.JogaVan(637);
                return UtalasCsoportElerheto;
            }
        }

        public bool LetiltasTipusElerheto
        {
            get
            {
                bool LetiltasTipusElerheto = false;
                LetiltasTipusElerheto = ujogok.JogaVan(680);
                return LetiltasTipusElerheto;
            }
        }

        public bool MunkakorElerheto
        {
            get
            {
                bool MunkakorElerheto = false;
                MunkakorElerheto = ujogok.JogaVan(683);
                return MunkakorElerheto;
            }
        }




        /// <summary>
        /// Replaces the panel in st with the one for the newly selected tree item. SelectedItem is
        /// compared by reference against the named tree item fields, top to bottom, and only the
        /// first match builds a panel. A selection matching no branch leaves st empty but still
        /// updates the title. Every panel receives the shared dbclient rather than its own
        /// provider.
        /// </summary>
        private void treeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Old children are disposed before Clear, while they are still reachable through st;
            // children that are not IDisposable are just dropped by Clear.
            if (st.Children != null && st.Children.Count > 0)
            {
                foreach (object aktchild in st.Children)
                {
                    if (aktchild is IDisposable)
                    {
                        (aktchild as IDisposable).Dispose();
                    }
                }
            }
            // The using block limits the wait-cursor override to clearing st, building the new
            // panel and setting the title.
            using (new StackedCursorOverride(System.Windows.Input.Cursors.Wait))
            {
                st.Children.Clear();
                if ((sender as TreeView).SelectedItem == T002)
                {
                    var T002wind = new wind_munksz(dbclient);
                    st.Children.Add(T002wind);
                }
                else if ((sender as TreeView).SelectedItem == T0011)
                {
                    // TarolButton and MegsemButton both route to RogzitoButton_Click, which sets
                    // Edital false, and ButtonModosit routes to ButtonModosit_Click, which sets it
                    // true; the other panels with buttons repeat this wiring.
                    var T001001wind = new wind_bcegalapadat(dbclient);
                    T001001wind.TarolButton.Click += RogzitoButton_Click;
                    T001001wind.MegsemButton.Click += RogzitoButton_Click;
                    T001001wind.ButtonModosit.Click += ButtonModosit_Click;
                    st.Children.Add(T001001wind);
                }
                else if ((sender as TreeView).SelectedItem == T0012)
                {
                    var T001002wind = new wind_bcegcimadat(dbclient);
                    T001002wind.TarolButton.Click += RogzitoButton_Click;
                    T001002wind.MegsemButton.Click += RogzitoButton_Click;
                    T001002wind.ButtonModosit.Click += ButtonModosit_Click;
                    st.Children.Add(T001002wind);
                }
                else if ((sender as TreeView).SelectedItem == T0013)
                {
                    var T001003wind = new wind_bcegkapcstart(dbclient);
                    T001003wind.TarolButton.Click += RogzitoButton_Click;
                    T001003wind.MegsemButton.Click += RogzitoButton_Click;
                    T001003wind.ButtonModosit.Click += ButtonModosit_Click;
                    st.Children.Add(T001003wind);
                }
                else if ((sender as TreeView).SelectedItem == T0014)
                {
                    var T001006wind = new wind_bcegjogelod(dbclient);
                    T001006wind.TarolButton.Click += RogzitoButton_Click;
                    T001006wind.MegsemButton.Click += RogzitoButton_Click;
                    T001006wind.ButtonModosit.Click += ButtonModosit_Click;
                    st.Children.Add(T001006wind);
                }
                else if ((sender as TreeView).SelectedItem == T0015)
                {
                    var T001005wind = new wind_bcegkulfoldi(dbclient);
                    T001005wind.TarolButton.Click += RogzitoButton_Click;
                    T001005wind.MegsemButton.Click += RogzitoButton_Click;
                    T001005wind.ButtonModosit.Click += ButtonModosit_Click;
                    st.Children.Add(T001005wind);
                }
                else if ((sender as TreeView).SelectedItem == T0016)
                {

                    var T001008wind = new wind_bcegadoz(dbclient);
                    T001008wind.TarolButton.Click += RogzitoButton_Click;
                    T001008wind.MegsemButton.Click += RogzitoButton_Click;
                    // This panel has two buttons that set Edital true, UjCegAdozButton and
                    // ModositButton, in place of a single ButtonModosit; the panels for T00162 and
                    // T0019 follow the same two-button wiring.
                    T001008wind.UjCegAdozButton.Click += ButtonModosit_Click;
                    T001008wind.ModositButton.Click += ButtonModosit_Click;
                    st.Children.Add(T001008wind);
                }
                else if ((sender as TreeView).SelectedItem == T00162)
                {
                    var T001009wind = new wind_bcegtevszunet(dbclient);
                    T001009wind.TarolButton.Click += RogzitoButton_Click;
                    T001009wind.MegsemButton.Click += RogzitoButton_Click;
                    T001009wind.UjBcegTevSzunetButton.Click += ButtonModosit_Click;
                    T001009wind.ModositButton.Click += ButtonModosit_Click;
                    st.Children.Add(T001009wind);
                }
                else if ((sender as TreeView).SelectedItem == T00161)
                {

                    // No buttons are wired here, so this panel never changes Edital; the same
                    // holds for every branch below that only adds the panel.
                    var T001009wind = new wind_nemszakkepz(dbclient);
                    st.Children.Add(T001009wind);
                }
                else if ((sender as TreeView).SelectedItem == T0017)
                {
                    var T001009wind = new wind_tovabbiadat(dbclient, prgvar.Aktidoszak_id, 2, null, null);
                    T001009wind.TarolButton.Click += RogzitoButton_Click;
                    T001009wind.MegsemButton.Click += RogzitoButton_Click;
                    T001009wind.ButtonModosit.Click += ButtonModosit_Click;
                    st.Children.Add(T001009wind);
                }
                else if ((sender as TreeView).SelectedItem == T0018)
                {
                    var T001009wind = new wind_emailcimzett(dbclient);
                    st.Children.Add(T001009wind);
                }
                else if ((sender as TreeView).SelectedItem == T0019)
                {
                    var T001010wind = new wind_cegonkent(dbclient);
                    T001010wind.TarolButton.Click += RogzitoButton_Click;
                    T001010wind.MegsemButton.Click += RogzitoButton_Click;
                    T001010wind.ModositButton.Click += ButtonModosit_Click;
                    T001010wind.UjCegOnkentesButton.Click += ButtonModosit_Click;
                    st.Children.Add(T001010wind);
                }
                else if ((sender as TreeView).SelectedItem == T004)
                {
                    var T004wind = new wind_alkmod(dbclient);
                    st.Children.Add(T004wind);
                }
                else if ((sender as TreeView).SelectedItem == T005)
                {
                    var T005wind = new wind_szerv(dbclient);
                    st.Children.Add(T005wind);
                }
                else if ((sender as TreeView).SelectedItem == T0051)
                {
                    var T005wind = new wind_telephely(dbclient);
                    st.Children.Add(T005wind);
                }
                else if ((sender as TreeView).SelectedItem == T006)
                {
                    var T006wind = new wind_jogcim(dbclient);
                    // For this panel Edital follows the grid rather than buttons: when
                    // JogcimListDataGrid becomes disabled Edital turns true, and when it is
                    // enabled again Edital turns false.
                    T006wind.JogcimListDataGrid.IsEnabledChanged += JogcimListDataGrid_IsEnabledChanged;
                    st.Children.Add(T006wind);
                }
                else if ((sender as TreeView).SelectedItem == T007)
                {
                    // This panel and wind_csoportValaszt receive prgvar.Aktidoszak_id, and their
                    // tree items, together with T006, get that value appended to the title below.
                    var T007wind = new wind_hozjogValaszt(dbclient, prgvar.Aktidoszak_id, true);
                    st.Children.Add(T007wind);
                }
                else if ((sender as TreeView).SelectedItem == T028)
                {
                    var T028wind = new wind_csoportValaszt(dbclient, prgvar.Aktidoszak_id, true);
                    st.Children.Add(T028wind);
                }
                else if ((sender as TreeView).SelectedItem == T029)
                {
                    var T029wind = new wind_jogtip(dbclient);
                    st.Children.Add(T029wind);
                }
                else if ((sender as TreeView).SelectedItem == T008)
                {
                    var T008wind = new wind_szerztip(dbclient);
                    st.Children.Add(T008wind);
                }
                else if ((sender as TreeView).SelectedItem == T009)
                {
                    var T009wind = new wind_alkmin(dbclient);
                    st.Children.Add(T009wind);
                }
                else if ((sender as TreeView).SelectedItem == T010)
                {
                    var T010wind = new wind_bjogvisz(dbclient);
                    st.Children.Add(T010wind);
                }
                else if ((sender as TreeView).SelectedItem == T011)
                {
                    // Paired tree items share one panel type and differ only in the second
                    // constructor argument: T011 passes 0 and T0111 passes 1. wind_feor and
                    // wind_szakmakod use the same 0 and 1 pattern, and wind_iskveg uses false and
                    // true.
                    var T011wind = new wind_teaor(dbclient, 0);
                    st.Children.Add(T011wind);
                }
                else if ((sender as TreeView).SelectedItem == T0111)
                {
                    var T011wind = new wind_teaor(dbclient, 1);
                    st.Children.Add(T011wind);
                }
                else if ((sender as TreeView).SelectedItem == T012)
                {
                    var T012wind = new wind_feor(dbclient, 0);
                    st.Children.Add(T012wind);
                }
                else if ((sender as TreeView).SelectedItem == T0122)
                {
                    var T012wind = new wind_feor(dbclient, 1);
                    st.Children.Add(T012wind);
                }
                else if ((sender as TreeView).SelectedItem == T013)
                {
                    var T013wind = new wind_nyug(dbclient);
                    st.Children.Add(T013wind);
                }
                else if ((sender as TreeView).SelectedItem == T014)
                {
                    var T014wind = new wind_idokod(dbclient);
                    st.Children.Add(T014wind);
                }
                else if ((sender as TreeView).SelectedItem == T015)
                {
                    var T015wind = new wind_doktip(dbclient);
                    st.Children.Add(T015wind);
                }
                else if ((sender as TreeView).SelectedItem == T016)
                {
                    var T016wind = new wind_szakmakod(dbclient, 0);
                    st.Children.Add(T016wind);
                }
                else if ((sender as TreeView).SelectedItem == T0161)
                {
                    var T016wind = new wind_szakmakod(dbclient, 1);
                    st.Children.Add(T016wind);
                }
                else if ((sender as TreeView).SelectedItem == T017)
                {
                    var T017wind = new wind_korkedv(dbclient);
                    st.Children.Add(T017wind);
                }
                else if ((sender as TreeView).SelectedItem == T018)
                {
                    var T018wind = new wind_kozterj(dbclient);
                    st.Children.Add(T018wind);
                }
                else if ((sender as TreeView).SelectedItem == T019)
                {
                    var T019wind = new wind_titulus(dbclient);
                    st.Children.Add(T019wind);
                }
                else if ((sender as TreeView).SelectedItem == T020)
                {

                    var T020wind = new wind_allamp(dbclient);
                    st.Children.Add(T020wind);
                }
                else if ((sender as TreeView).SelectedItem == T021)
                {
                    var T021wind = new wind_iskveg(dbclient, false);
                    st.Children.Add(T021wind);
                }
                else if ((sender as TreeView).SelectedItem == T0211)
                {
                    var T021wind = new wind_iskveg(dbclient, true);
                    st.Children.Add(T021wind);
                }
                else if ((sender as TreeView).SelectedItem == T022)
                {
                    var T022wind = new wind_kilep(dbclient);
                    st.Children.Add(T022wind);
                }
                else if ((sender as TreeView).SelectedItem == T023)
                {
                    var T023wind = new wind_berez(dbclient);
                    st.Children.Add(T023wind);
                }
                else if ((sender as TreeView).SelectedItem == T024)
                {
                    var T024wind = new wind_szabtip(dbclient);
                    st.Children.Add(T024wind);
                }
                    else if ((sender as TreeView).SelectedItem == T033)
                {
                    var T024wind = new wind_onkentes(dbclient);
                    // The panel is added only when OnkentesTipusComboTolt returns true; otherwise
                    // st stays empty for this item, though the title is still set.
                    if (T024wind.OnkentesTipusComboTolt()) { 
                    st.Children.Add(T024wind);
                    }
                }
                else if ((sender as TreeView).SelectedItem == T031)
                {
                    var T031wind = new wind_fiztav(dbclient);
                    st.Children.Add(T031wind);
                }
                else if ((sender as TreeView).SelectedItem == T025)
                {
                    var T025wind = new wind_nyelv(dbclient);
                    st.Children.Add(T025wind);
                }
                else if ((sender as TreeView).SelectedItem == T026)
                {
                    var T026wind = new wind_jogcimmegnev(dbclient);
                    st.Children.Add(T026wind);
                }
                else if ((sender as TreeView).SelectedItem == T027)
                {
                    var T027wind = new wind_ucsop(dbclient);
                    st.Children.Add(T027wind);
                }
                else if ((sender as TreeView).SelectedItem == T030)
                {
                    var T030wind = new wind_letilttipus(dbclient);
                    st.Children.Add(T030wind);
                }
                else if ((sender as TreeView).SelectedItem == T032)
                {
                    var T030wind = new wind_munkakor(dbclient);
                    st.Children.Add(T030wind);
                }
                // For T028, T006 and T007 the title is the item header plus prgvar.Aktidoszak_id,
                // so a header "X" with the value 5 gives "X - 5"; every other item shows its
                // header alone.
                if ((sender as TreeView).SelectedItem == T028 || (sender as TreeView).SelectedItem == T006 || (sender as TreeView).SelectedItem == T007)
                {
                    title.Text = ((sender as TreeView).SelectedItem as TreeViewItem).Header.ToString() + " - " + prgvar.Aktidoszak_id.ToString();
                }
                else
                {
                    title.Text = ((sender as TreeView).SelectedItem as TreeViewItem).Header.ToString();
                }

            }
        }

        /// <summary>
        /// Shared handler for every button wired to start editing; it only sets Edital to true, and
        /// the setter raises PropertyChanged.
        /// </summary>
        private void ButtonModosit_Click(object sender, RoutedEventArgs e)
        {//A Módosítás gombok eseménye
            Edital = true;
        }

        /// <summary>
        /// Shared handler for every TarolButton and MegsemButton; both leave the same state, Edital
        /// false, whichever was pressed.
        /// </summary>
        private void RogzitoButton_Click(object sender, RoutedEventArgs e)
        {//A Tárolás gombok eseménye
            Edital = false;
        }


        private void JogcimListDataGrid_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Inverts the grid's enabled state: a disabled grid means Edital is true, an enabled
            // one means false.
            Edital = !(sender as System.Windows.Controls.DataGrid).IsEnabled;
        }

        /// <summary>
        /// Flag set by the panel buttons and the jogcim grid handler. The setter raises
        /// PropertyChanged with the name "Edital" on every assignment, even when the value is
        /// unchanged, so listeners can get repeated notifications for the same value.
        /// </summary>
        public bool Edital
        {

            get
            {
                return this.m_Edital;
            }
            set
            {
                this.m_Edital = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Edital"));
                }
            }
        }

        /// <summary>
        /// Disposes managed state through Dispose(true), then calls GC.SuppressFinalize so no
        /// finalizer runs for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Returns at once if already disposed. With disposing true it disposes dbclient, which
        /// every panel built by treeView_SelectedItemChanged also uses, so it has to run only after
        /// those panels are finished. It then forces a full collection and blocks until pending
        /// finalizers complete. The flag is set whether disposing is true or false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed) return;
            {
                if (disposing)
                {
                    dbclient.Dispose();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
            disposed = true;
        }
    }
}
