/*
 * Hosts a menu window in which a tree on the left chooses an operation page that is built into the
 * panel st and shown on the right. On each selection change the previous page is saved (for
 * wind_feladat) and disposed, then a new page is created with the one shared berdataprovider. The
 * boolean properties are read through DataContext = this and combine a right check from
 * ujogok.JogaVan with program-wide state from prgvar. Window size, position and state are read
 * from the workstation parameter XML on load and written back on close, under TreeMuveletek* keys.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using berdotnet.tools;

namespace berdotnet.muveletek
{
	/// <summary>
	/// Interaction logic for treemuveletek.xaml
	/// </summary>
	public partial class treemuveletek : Window, IDisposable
    {
        /// <summary>
        /// Shared data provider created in the constructor and passed to every page; it is disposed
        /// only in Dispose(bool), so pages must be disposed before it.
        /// </summary>
        private berdataprovider dbclient = null;

        /// <summary>
        /// Name of the tree item selected when the window loads; set it before the window is shown,
        /// because it is only read in Window_Loaded.
        /// </summary>
        public string akttreeitem = "T001";

        public treemuveletek()
        {
            InitializeComponent();

            // Binding to this window makes the *Enabled / *Elerheto properties below available to
            // the XAML.
            DataContext = this;
            this.Title = "Műveletek |" + prgvar.Cegnyitasbolcegadat.Nev;
            if (prgvar.IsPelnevexas)
            {
                // When IsPelnevexas is set, the title also shows the shared catalog, e.g.
                // "Műveletek |Name  | Catalog".
                this.Title = this.Title + "  | " + prgvar.Cegnyitasbolcegadat.KozosCatalog;
            }
            dbclient = new berdataprovider();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //Ablak méretének visszatöltése xmlből
            xml_parameterek xpr = new xml_parameterek();
            (sender as Window).Height = Convert.ToDouble(xpr.Munkaallomas_Paramread("TreeMuveletekHeight", (sender as Window).Height.ToString()));
            (sender as Window).Width = Convert.ToDouble(xpr.Munkaallomas_Paramread("TreeMuveletekWidth", (sender as Window).Width.ToString()));
            (sender as Window).Top = Convert.ToDouble(xpr.Munkaallomas_Paramread("TreeMuveletekTop", (sender as Window).Top.ToString()));
            (sender as Window).Left = Convert.ToDouble(xpr.Munkaallomas_Paramread("TreeMuveletekLeft", (sender as Window).Left.ToString()));
            // Encodes the state as 0 Normal, 1 Minimized and any other state as 2; the current
            // value is the default, so on the first run the XAML state is kept.
            int i = (((sender as Window).WindowState == WindowState.Normal) ? 0 : (((sender as Window).WindowState == WindowState.Minimized) ? 1 : 2));
            i = Convert.ToInt32(xpr.Munkaallomas_Paramread("TreeMuveletekWindowState", i.ToString()));
            // A stored value outside 0..2 matches no case and leaves the state unchanged.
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
        
            // Searches only the top level and one level of children, so an item nested deeper than
            // that is never preselected.
            foreach (TreeViewItem ach in treeView.Items)
            {
                // A matching top-level item is selected and expanded; continue skips its children.
                if (ach.Name == akttreeitem)
                {
                    ach.IsSelected = true;
                    ach.IsExpanded = true;
                    continue;
                }
                foreach (TreeViewItem gch in ach.Items)
                {
                    if (gch.Name == akttreeitem)
                    {
                        gch.IsSelected = true;
                        // For a matching child, the child is selected and its parent expanded so
                        // it is visible.
                        ach.IsExpanded = true;
                    }
                }
            }

            treeView.Focus();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            xml_parameterek xpr = new xml_parameterek();
            xpr.Munkaallomas_ParamModi("TreeMuveletekHeight", (sender as Window).Height.ToString());
            xpr.Munkaallomas_ParamModi("TreeMuveletekWidth", (sender as Window).Width.ToString());
            xpr.Munkaallomas_ParamModi("TreeMuveletekTop", (sender as Window).Top.ToString());
            xpr.Munkaallomas_ParamModi("TreeMuveletekLeft", (sender as Window).Left.ToString());
            // Same 0/1/2 encoding as in Window_Loaded, so the value round-trips on the next open.
            int windst = (((sender as Window).WindowState == WindowState.Normal) ? 0 : (((sender as Window).WindowState == WindowState.Minimized) ? 1 : 2));
            xpr.Munkaallomas_ParamModi("TreeMuveletekWindowState", windst.ToString());
            // Returns focus to the application's main window once this window is gone.
            Application.Current.MainWindow.Focus();
        }


        public bool EFOEnabled
        {
            // Each property returns the result of the JogaVan right check for its own number; some
            // add a further program-state condition.
            get { return ujogok.JogaVan(658); }
        }
        public bool MunkarendlekerEnabled
        {
            get { return ujogok.JogaVan(650);}
        }
        public bool FeladatElerheto
        {
            get { return ujogok.JogaVan(659); }
        }

        public bool CsoportosSzamfejtEnabled
        {
            get { return ujogok.JogaVan(651); }
        }

        public bool MunkaugyElerheto
        {
            get { return ujogok.JogaVan(640); }
        }

        public bool SzamfejtEllEnabled
        {
            get { return ujogok.JogaVan(652); }
        }

        public bool CsoportosutalasEnabled
        {
            get { return ujogok.JogaVan(653); }
        }

        public bool DolgozoAttoltEnabled
        {
            // Also false while prgvar.Aktidoszak_id is 0.
            get { return ujogok.JogaVan(656) && prgvar.Aktidoszak_id != 0; }
        }

        public bool A4CEnabled
        {
            // Also requires the company setting CsoportosUtalasXML to be exactly 1.
            get { return ujogok.JogaVan(657) && prgvar.CegAltPar.CsoportosUtalasXML == 1; }
        }

        /// <summary>
        /// These two are mutually exclusive by IsPelnevexas: saving parameters needs it set,
        /// refreshing needs it unset.
        /// </summary>
        public bool ParametereloallEnabled
        {
            get { return ujogok.JogaVan(654) && prgvar.IsPelnevexas; }
        }

        public bool ParameterfrissitEnabled
        {
            get { return ujogok.JogaVan(655) && !prgvar.IsPelnevexas; }
        }



        private void treeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Everything in this block runs under a StackedCursorOverride(Cursors.Wait) scope,
            // which is disposed at the end of the handler.
            using (new StackedCursorOverride(Cursors.Wait))
            {
                // Tears down the page that was shown: a wind_feladat page first has its data
                // written by FeladatCegXmlbe, then every IDisposable page is disposed.
                if (st.Children != null && st.Children.Count > 0)
                {
                    foreach (object ach in st.Children)
                    {
                        //automatikus mentődik
                        if (ach is wind_feladat)
                        {
                            string hiba = string.Empty;
                            // On failure, hiba carries the provider's error text, which is
                            // appended to the message; the page is still disposed and removed.
                            if (!dbclient.FeladatCegXmlbe(ref hiba))
                            {
                                MessageBox.Show("Nem sikerült a feladatok cégválasztáshoz mentése!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                        }
                        if (ach is IDisposable)
                        {
                            (ach as IDisposable).Dispose();
                        }
                    }
                    
                }
                
                // Clearing happens only after disposal, so no page is dropped from the panel
                // without being disposed.
                st.Children.Clear();


                //Számfejtés, csoportosszámfejt
                if ((sender as TreeView).SelectedItem == T002)
                {
                    wind_csoportosatszamol ua = new wind_csoportosatszamol(dbclient);
                    // The page is added only if SzamfejtComboTolt returns true; otherwise the
                    // panel stays empty and only the message is shown.
                    if (!ua.SzamfejtComboTolt())
                    {
                        MessageBox.Show("Nincs egyetlen számfejtés sem az aktuális évben!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        st.Children.Add(ua);
                    }
                }

                //Csoportos utalás
                else if ((sender as TreeView).SelectedItem == T004)
                {
                    wind_csoportosutalas ua2 = new wind_csoportosutalas(dbclient);
                    // Copies the company setting into the page: file creation is on only when
                    // CsoportosUtalasFajlba equals 1.
                    ua2.UtalasFajlLetrehoz = prgvar.CegAltPar.CsoportosUtalasFajlba == 1 ? true : false;
                    st.Children.Add(ua2);
                }

                //Dolgozó Attöltés
                if (sender!=null && (sender as TreeView).SelectedItem == T009)
                {
                    wind_DolgozoAttolt ua8 = new wind_DolgozoAttolt(dbclient);
                    
                    st.Children.Add(ua8);
                }

                //8-as betöltés
                if (sender != null && (sender as TreeView).SelectedItem == T014)
                {
                    wind_08Betolt ua8 = new wind_08Betolt(dbclient);

                    st.Children.Add(ua8);
                }

                //A4C import
                if (sender!=null && (sender as TreeView).SelectedItem == T010)
                {
                    A4CImport ua3 = new A4CImport(dbclient);
                    st.Children.Add(ua3);
                }

                //EFO adatok importálása
                if (sender != null && (sender as TreeView).SelectedItem == T012)
                {
                    wind_EFOBetolt ua9 = new wind_EFOBetolt(dbclient);
                    st.Children.Add(ua9);
                }

                //Paraméter mentés
                if (sender as TreeView != null && (sender as TreeView).SelectedItem == T005)
                {
                    // Each branch builds a fresh page around the same dbclient; a page from an
                    // earlier visit is never reused.
                    wind_parameterment ua4 = new wind_parameterment(dbclient);
                    st.Children.Add(ua4);
                }

                //Paraméter ellenőr
                else if (sender as TreeView != null && (sender as TreeView).SelectedItem == T007)
                {
                    wind_parameterelenor ua4 = new wind_parameterelenor(dbclient);
                    st.Children.Add(ua4);
                }

                //anyakép tölt
                else if (sender as TreeView != null && (sender as TreeView).SelectedItem == T008)
                {
                    wind_anykkeplettolt ua4 = new wind_anykkeplettolt(dbclient);
                    st.Children.Add(ua4);
                }

                //Törzslista attöltés
                else if (sender as TreeView != null && (sender as TreeView).SelectedItem == T011)
                {
                    wind_listakattolt ua4 = new wind_listakattolt(dbclient);
                    st.Children.Add(ua4);
                }


                

                //Szabálykezelő
                else if (sender as TreeView != null && (sender as TreeView).SelectedItem == T013)
                {
                    wind_szabkarb ua4 = new wind_szabkarb(dbclient);
                    st.Children.Add(ua4);
                }

                else if (sender as TreeView != null && (sender as TreeView).SelectedItem == T015)
                {
                    wind_nyugdijellenor ua4 = new wind_nyugdijellenor(dbclient);
                    st.Children.Add(ua4);
                }

                else if (sender as TreeView != null && (sender as TreeView).SelectedItem == T018)
                {
                    wind_szakkepzesi ua4 = new wind_szakkepzesi(dbclient);
                    st.Children.Add(ua4);
                }

                else if (sender as TreeView != null && (sender as TreeView).SelectedItem == T017)
                {
                    wind_tovabbiattolt ua4 = new wind_tovabbiattolt(dbclient);
                    st.Children.Add(ua4);
                }

                //Paraméter betöltés
                else if (sender as TreeView != null && (sender as TreeView).SelectedItem == T006)
                {
                    wind_parameterbetolt ua4 = new wind_parameterbetolt(dbclient);
                    st.Children.Add(ua4);
                }

                //Feladatok kezelése
                if (sender!=null && (sender as TreeView).SelectedItem == T016)
                {
                    // This page is the one saved through FeladatCegXmlbe when it is replaced or
                    // the window closes.
                    wind_feladat ua5 = new wind_feladat(dbclient);
                    st.Children.Add(ua5);
                }

                // The header text of the selected item becomes the panel caption and is also put
                // into the window title, e.g. "Műveletek: Header |Name".
                title.Text = (((sender as TreeView).SelectedItem) as TreeViewItem).Header.ToString();
                this.Title = "Műveletek: " + (((sender as TreeView).SelectedItem) as TreeViewItem).Header.ToString() + " |" + prgvar.Cegnyitasbolcegadat.Nev;
            }
        }

        #region Saját Disposable
        /// <summary>
        /// Guards Dispose(bool) so that the provider is disposed at most once.
        /// </summary>
        bool disposed = false;

        public void Dispose()
        {
            // Releases managed resources, then SuppressFinalize tells the runtime that
            // finalization is no longer needed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // Only the explicit Dispose path touches dbclient; a call with disposing false only
            // sets the flag.
            if (disposing)
            {
                dbclient.Dispose();
                GC.Collect();
                GC.WaitForPendingFinalizers();
           }
            disposed = true;
        }

        #endregion

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Runs the same save-and-dispose pass as a selection change, so the current page is
            // saved and disposed before the window closes; the panel itself is not cleared here.
            if (st.Children != null && st.Children.Count > 0)
            {
                foreach (object ach in st.Children)
                {
                    //automatikus mentődik
                    if (ach is wind_feladat)
                    {
                        string hiba = string.Empty;
                        if (!dbclient.FeladatCegXmlbe(ref hiba))
                        {
                            MessageBox.Show("Nem sikerült a feladatok cégválasztáshoz mentése!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    if (ach is IDisposable)
                    {
                        (ach as IDisposable).Dispose();
                    }
                }

            }
        }
    }
}
