/*
 * Shows a tree of parameter topics and, in the panel st, the editor control for whichever tree
 * item is selected. The constructor titles the window and creates one berdataprovider, which every
 * data-backed panel receives and Dispose releases. Window_Loaded restores the saved size, position
 * and state, shows T001 or T002 depending on the user group, and selects the node named in
 * akttreeitem; that selection fires treeView_SelectedItemChanged, which builds the first panel.
 * Panels that expose Tarol, Megsem and Modosit buttons are wired to toggle Edital, whose change
 * notifications let bindings react, and Window_Closed writes the window geometry back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using berdotnet.parameterek;
using System.Windows.Input;

namespace berdotnet.parameterek
{
    public partial class treeparam : Window, INotifyPropertyChanged, IDisposable
    {
        #region ======= Declarations ==============
        #endregion
        /// <summary>
        /// Builds the window title from the opened company's name, adding the shared catalog name
        /// when IsMinovels is set.
        /// </summary>
        public treeparam()
        {
            InitializeComponent();
            // With the window as its own DataContext, bindings that have no other source resolve
            // against this window's public properties, such as Edital and the ...Elerheto flags.
            this.DataContext = this;
            Title = "Paraméterek |" + prgvar.Cegnyitasbolcegadat.Nev;
            if (prgvar.IsMinovels)
            {
                Title += "  | " + prgvar.Cegnyitasbolcegadat.KozosCatalog;//200930
            }

            // Field initializers run before the constructor body, so the null initializer on
            // dbclient has already been applied; this single instance is the one every panel and
            // Dispose use.
            dbclient = new berdataprovider();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            tools.xml_parameterek adat = new tools.xml_parameterek();
            (sender as Window).Height = Convert.ToDouble(adat.Munkaallomas_Paramread("TreeParamHeight", (sender as Window).Height.ToString()));
            (sender as Window).Width = Convert.ToDouble(adat.Munkaallomas_Paramread("TreeParamWidth", (sender as Window).Width.ToString()));
            (sender as Window).Top = Convert.ToDouble(adat.Munkaallomas_Paramread("TreeParamTop", (sender as Window).Top.ToString()));
            (sender as Window).Left = Convert.ToDouble(adat.Munkaallomas_Paramread("TreeParamLeft", (sender as Window).Left.ToString()));
            // Maps the state to 0 for Normal, 1 for Minimized and 2 for Maximized, so a maximized
            // window gives 2. Window_Closed uses the same mapping, and so does the switch below.
            int i = (sender as Window).WindowState == WindowState.Normal ? 0 : (sender as Window).WindowState == WindowState.Minimized ? 1 : 2;
            i = Convert.ToInt32(adat.Munkaallomas_Paramread("TreeParamWindowState", i.ToString()));
            // A stored value outside 0 to 2 matches no case and leaves the current state
            // unchanged. A window saved while minimized reopens minimized.
            switch (i)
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


            //200316
            T001.Visibility = prgvar.BooleanToVisibility(prgvar.Aktuseradat.krusergroupid == 1);
            // Exactly one of T001 and T002 is visible. Group id 1 sees T001, which loads
            // felhasznalok, and every other group sees T002, which loads jelszomodi.
            T002.Visibility = prgvar.BooleanToVisibility(!(prgvar.Aktuseradat.krusergroupid == 1));

            //201025
            foreach (TreeViewItem i2 in treeView.Items)
            {
                // Only the top level and the level directly below it are searched by Name. The
                // foreach casts every item at these levels to TreeViewItem. A top-level match,
                // such as the default T003, is selected and expanded. A nested match selects the
                // child and expands its parent so it shows. If no name matches, nothing is
                // selected and st stays empty. Setting IsSelected raises
                // treeView_SelectedItemChanged, which builds the panel.
                if (i2.Name == akttreeitem)
                {
                    i2.IsSelected = true;
                    i2.IsExpanded = true;
                }
                else
                {
                    foreach (TreeViewItem i3 in i2.Items)
                    {
                        if (i3.Name == akttreeitem)
                        {
                            i3.IsSelected = true;
                            i2.IsExpanded = true;
                        }
                    }
                }
            }
            // Gives the tree keyboard focus, so the arrow keys move between topics right away.
            treeView.Focus();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            tools.xml_parameterek adat = new tools.xml_parameterek();
            adat.Munkaallomas_ParamModi("TreeParamHeight", (sender as Window).Height.ToString());
            adat.Munkaallomas_ParamModi("TreeParamWidth", (sender as Window).Width.ToString());
            adat.Munkaallomas_ParamModi("TreeParamTop", (sender as Window).Top.ToString());
            adat.Munkaallomas_ParamModi("TreeParamLeft", (sender as Window).Left.ToString());
            // Uses the same 0/1/2 state mapping as Window_Loaded, so the switch there restores
            // what is stored here.
            int i = (sender as Window).WindowState == WindowState.Normal ? 0 : (sender as Window).WindowState == WindowState.Minimized ? 1 : 2;
            adat.Munkaallomas_ParamModi("TreeParamWindowState", i.ToString());

            //260122 autopanik
            Application.Current.MainWindow.Focus();
        }

        public bool VanDevizas
        {
            get
            {
                // True when either flag equals 1. For example, VanDevizasDolgozo 0 with
                // RogzitEUOrat 1 gives true.
                return (prgvar.CegAltPar.VanDevizasDolgozo == 1) || (prgvar.CegAltPar.RogzitEUOrat == 1);
            }
        }
        public bool IdoszakokElerheto
        {
            get
            {

                // Each ...Elerheto property returns ujogok.JogaVan for a fixed code. None of them
                // raises PropertyChanged, so a binding gets the value when it evaluates and is not
                // told of later changes.
                return ujogok.JogaVan(600);
            }
        }
        public bool MunkaallomasParElerheto
        {
            get
            {

                return ujogok.JogaVan(601);
            }
        }
        public bool AltalanosParElerheto
        {
            get
            {
                return ujogok.JogaVan(602);
            }
        }
        //------------------------190508
        public bool MunkarendKapcsolatElerheto
        {
            get
            {
                return ujogok.JogaVan(603);
            }
        }
        public bool MunkaidoKeretElerheto
        {
            get
            {
                return ujogok.JogaVan(604);
            }
        }
        public bool JogcimLathatosagElerheto
        {
            get
            {
                // The codes do not follow declaration order: JogcimLathatosagElerheto uses 607,
                // while MunkaidoNaptarElerheto below uses 605.
                return ujogok.JogaVan(607);
            }
        }
        public bool MunkaidoNaptarElerheto
        {
            get
            {
                return ujogok.JogaVan(605);
            }
        }
        public bool SzamfejtesParameterezesElerheto
        {
            get
            {
                return ujogok.JogaVan(606);
            }
        }
        public bool UtalandoParElerheto
        {
            get
            {
                return ujogok.JogaVan(608);
            }
        }
        public bool CimletParElerheto
        {
            get
            {
                return ujogok.JogaVan(609);
            }
        }
        //--------------------

        public bool EmailParElerheto
        {
            get
            {
                return ujogok.JogaVan(610);
            }
        }
        public bool EmailSablonElerheto
        {
            get
            {
                return ujogok.JogaVan(613);
            }
        }
        public bool EvdeVioParamElerheto
        {
            get
            {
                return ujogok.JogaVan(694);
            }
        }
        public bool NAVSzamlaElerheto
        {
            get
            {
                return ujogok.JogaVan(696);
            }
        }

        private void treeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The wait cursor stays until the using block ends, which covers both clearing st and
            // constructing the new panel.
            using (new StackedCursorOverride(Cursors.Wait))
            {
                // Clearing first keeps at most one panel in st; the previous panel's control is
                // dropped each time the selection changes.
                st.Children.Clear();
                // Each branch compares the selected object with a named tree item by reference. A
                // tree item with no branch here leaves st empty, but the title below still
                // updates.
                if ((sender as TreeView).SelectedItem == T001)
                {
                    felhasznalok c = new felhasznalok(dbclient);
                    st.Children.Add(c);
                }
                else if ((sender as TreeView).SelectedItem == T002)
                {
                    jelszomodi c = new jelszomodi(dbclient);
                    st.Children.Add(c);
                }
                else if ((sender as TreeView).SelectedItem == T0041)
                {
                    munkaallomasparam c = new munkaallomasparam();
                    st.Children.Add(c);
                }
                else if ((sender as TreeView).SelectedItem == T0043)
                {
                    wind_CegAlltalanosParam c = new wind_CegAlltalanosParam(dbclient);
                    // Tarol and Megsem both end editing through RogzitoButton_Click, and Modosit
                    // starts it through ButtonModosit_Click. The same three hookups repeat for
                    // every panel that has these buttons; panels without them never change Edital.
                    c.TarolButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                    c.MegsemButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                    c.ButtonModosit.Click += new RoutedEventHandler(ButtonModosit_Click);
                    st.Children.Add(c);
                }
                else if ((sender as TreeView).SelectedItem == T00434)
                {
                    //300106
                    wind_onlineszamla c = new wind_onlineszamla(dbclient);
                    c.TarolButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                    c.MegsemButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                    c.ButtonModosit.Click += new RoutedEventHandler(ButtonModosit_Click);
                    st.Children.Add(c);
                }
                else if ((sender as TreeView).SelectedItem == T00435)
                {
                    // Panels given prgvar.Aktidoszak_id take the period that is current at
                    // selection time. Selecting the item again rebuilds the panel with whatever
                    // period is current then.
                    wind_szakkparam c = new wind_szakkparam(dbclient, prgvar.Aktidoszak_id);
                    c.TarolButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                    c.MegsemButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                    c.ButtonModosit.Click += new RoutedEventHandler(ButtonModosit_Click);
                    st.Children.Add(c);
                }
                else if ((sender as TreeView).SelectedItem == T010)
                {
                    wind_smtpbeall c = new wind_smtpbeall(dbclient);
                    c.TarolButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                    c.MegsemButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                    c.ButtonModosit.Click += new RoutedEventHandler(ButtonModosit_Click);
                    st.Children.Add(c);
                }
                else if ((sender as TreeView).SelectedItem == T011)
                {
                    wind_emailsablon c = new wind_emailsablon(dbclient);
                    st.Children.Add(c);
                }
                else if ((sender as TreeView).SelectedItem == T012)
                {
                    //190620
                    wind_evdevioparam c = new wind_evdevioparam(dbclient);
                    c.TarolButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                    c.MegsemButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                    c.ButtonModosit.Click += new RoutedEventHandler(ButtonModosit_Click);
                    st.Children.Add(c);

                }
                else if ((sender as TreeView).SelectedItem == T013)
                {
                    //260220
                    wind_berkoltselszamoloparam c = new wind_berkoltselszamoloparam(dbclient);
                    c.TarolButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                    c.MegsemButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                    c.ButtonModosit.Click += new RoutedEventHandler(ButtonModosit_Click);
                    st.Children.Add(c);
                }
                else if ((sender as TreeView).SelectedItem == T0081)
                {
                    //241210
                    wind_szepkartyaparam c = new wind_szepkartyaparam(dbclient);
                    c.TarolButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                    c.MegsemButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                    c.ButtonModosit.Click += new RoutedEventHandler(ButtonModosit_Click);
                    st.Children.Add(c);

                }
                else if ((sender as TreeView).SelectedItem == T00431)
                {
                    wind_munkarendparam c = new wind_munkarendparam(dbclient);
                    c.TarolButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                    c.MegsemButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                    c.ButtonModosit.Click += new RoutedEventHandler(ButtonModosit_Click);
                    st.Children.Add(c);
                }
                else if ((sender as TreeView).SelectedItem == T00432)
                {
                    //190508
                    wind_cegidokeret c = new wind_cegidokeret(dbclient);
                    st.Children.Add(c);
                }
                else if ((sender as TreeView).SelectedItem == T00433)//190508
                {
                    wind_JogcimMegjel c = new wind_JogcimMegjel(dbclient, prgvar.Aktidoszak_id);
                    c.TarolButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                    c.MegsemButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                    c.ButtonModosit.Click += new RoutedEventHandler(ButtonModosit_Click);
                    st.Children.Add(c);
                }
                else if ((sender as TreeView).SelectedItem == T005)
                {
                    wind_naptar c = new wind_naptar(dbclient);
                    st.Children.Add(c);
                }
                else if ((sender as TreeView).SelectedItem == T0051)
                {
                    wind_naptarelter c = new wind_naptarelter(dbclient);
                    st.Children.Add(c);
                }
                else if ((sender as TreeView).SelectedItem == T0052)
                {
                    wind_beosztas c = new wind_beosztas(dbclient);
                    st.Children.Add(c);
                }
                else if ((sender as TreeView).SelectedItem == T0061)
                {
                    //200224
                    if (prgvar.Aktidoszak_id < 2021)
                    {
                        // Periods below 2021 get wind_egyebpar with its edit buttons wired. For
                        // example, Aktidoszak_id 2020 takes this branch, while 2021 or later gets
                        // wind_ujegyebpar, which is added without touching Edital.
                        wind_egyebpar c = new wind_egyebpar(dbclient, prgvar.Aktidoszak_id);
                        c.ButtonModosit.Click += new RoutedEventHandler(ButtonModosit_Click);
                        c.TarolButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                        c.MegsemButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                        st.Children.Add(c);
                    }
                    else
                    {
                        wind_ujegyebpar c = new wind_ujegyebpar(dbclient);
                        st.Children.Add(c);
                    }
                }
                else if ((sender as TreeView).SelectedItem == T0062)
                {
                    //190623
                    wind_TavolletiJogcim c = new wind_TavolletiJogcim(dbclient, prgvar.Aktidoszak_id);
                    c.TarolButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                    c.MegsemButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                    c.ButtonModosit.Click += new RoutedEventHandler(ButtonModosit_Click);
                    st.Children.Add(c);
                }
                else if ((sender as TreeView).SelectedItem == T0063)
                {
                    //190623
                    wind_adotabla c = new wind_adotabla(dbclient, prgvar.Aktidoszak_id);
                    st.Children.Add(c);
                }
                else if ((sender as TreeView).SelectedItem == T0064)
                {
                    //08500-as jogcim tiltása
                    wind_letiltparam c = new wind_letiltparam(dbclient);
                    c.TarolButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                    c.MegsemButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                    c.ButtonModosit.Click += new RoutedEventHandler(ButtonModosit_Click);
                    st.Children.Add(c);
                }
                else if ((sender as TreeView).SelectedItem == T0065)//210420
                {
                    wind_eutorzs c = new wind_eutorzs(dbclient);
                    st.Children.Add(c);
                }
                else if ((sender as TreeView).SelectedItem == T0066)//210901
                {
                    //Devizák árfolyama
                    wind_devarfolyam c = new wind_devarfolyam(dbclient);
                    st.Children.Add(c);
                }
                else if ((sender as TreeView).SelectedItem == T003)
                {
                    //190415

                    idoszakok c = new idoszakok(dbclient);
                    st.Children.Add(c);

                }
                else if ((sender as TreeView).SelectedItem == T007)
                {
                    wind_tovabbiadat c = new wind_tovabbiadat(dbclient, prgvar.Aktidoszak_id, 3, null, null);
                    c.TarolButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                    c.MegsemButton.Click += new RoutedEventHandler(RogzitoButton_Click);
                    c.ButtonModosit.Click += new RoutedEventHandler(ButtonModosit_Click);
                    st.Children.Add(c);
                }
                else if ((sender as TreeView).SelectedItem == T008)
                {
                    wind_UtalandoParam c = new wind_UtalandoParam(dbclient, prgvar.Aktidoszak_id);
                    st.Children.Add(c);
                }
                else if ((sender as TreeView).SelectedItem == T009)
                {
                    wind_CimletParam c = new wind_CimletParam(dbclient);
                    st.Children.Add(c);
                }
                // Runs after every branch, including when no panel was added. Header.ToString
                // gives the displayed text when the header is a string.
                title.Text = ((sender as TreeView).SelectedItem as TreeViewItem).Header.ToString();
            }
        }
        private void ButtonModosit_Click(object sender, RoutedEventArgs e)
        {
            // Marks the window as editing; this is raised by the Modosit button of whichever panel
            // is loaded.
            Edital = true;
        }
        private void RogzitoButton_Click(object sender, RoutedEventArgs e)
        {
            // Both the store and the cancel button of the loaded panel leave editing mode.
            Edital = false;
        }
        private bool m_Edital = false;
        public bool Edital
        {
            get { return m_Edital; }
            // Raises PropertyChanged on every set, even when the value does not change. The string
            // must match the property name, or bindings will not refresh.
            set { m_Edital = value; if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs("Edital")); } }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// One provider is shared by all panels built in treeView_SelectedItemChanged and is
        /// disposed in Dispose(bool).
        /// </summary>
        berdataprovider dbclient = null;
        /// <summary>
        /// Name of the tree item to select on load. A caller can set it before the window loads,
        /// and it must equal the Name of an item at the top or second tree level.
        /// </summary>
        public string akttreeitem = "T003";

        #region ========== IDisposable implementation ============

        private bool disposed = false;
        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime that no finalizer needs to run for this object after explicit
            // disposal.
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // The flag turns repeated Dispose calls into no-ops, so dbclient is disposed only
            // once.
            if (disposed) return;

            // Managed cleanup runs only when disposing is true, which is the call made from
            // Dispose().
            if (disposing)
            {
                dbclient.Dispose();
                // explicitly force the garbage collector to collect all generations, and wait for all finalizers to complete
                GC.Collect();
                // Blocks the calling thread until pending finalizers have completed, after the
                // full collection above.
                GC.WaitForPendingFinalizers();
            }
            disposed = true;
        }

        #endregion
    }
}
