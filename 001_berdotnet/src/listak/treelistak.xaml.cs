/*
 * Shows a tree of report entries and, when a tree node is selected, builds the matching report
 * panel in a host panel. Every panel receives one shared data provider, which the window creates
 * when it is constructed and disposes when it is disposed. On load the window restores its size,
 * position and state from workstation parameters, and on close it saves them back under the same
 * keys. The data context is the window itself, and its read-only properties enable each node by a
 * user right number or by the IsMinovels flag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Threading;

using System.Windows.Input; // StackedCursorOverrideshoz
using System.Data.SqlClient; // SQLhoz
using System.Reflection; // ft teszthez
using System.Linq;  // ft teszthez

namespace berdotnet.listak
    {
    /// <summary>
    /// Interaction logic for treelistak.xaml
    /// </summary>
    public partial class treelistak : Window,IDisposable
        {

        /// <summary>
        /// Created once in the constructor and passed to every panel and to the email popup, so it
        /// must stay usable as long as any of them is open. Dispose(bool) disposes it.
        /// </summary>
        berdataprovider dbclient = null;
        /// <summary>
        /// Name of the tree node to select when the window loads. Window_Loaded reads it, so a
        /// caller can change it after construction and before the window is shown.
        /// </summary>
        public string akttreeitem = "T001";

        /// <summary>
        /// Guards Dispose(bool) so the provider is disposed at most once.
        /// </summary>
        private bool disposed = false;

        public treelistak()
            {
            
            this.InitializeComponent();
            // Points the XAML bindings at this window's own Minovels and *Enabled properties.
            this.DataContext = this;


            // The window title carries the name of the opened company, plus the common catalog
            // when IsMinovels is set.
            this.Title = ("Listák |"+prgvar.Cegnyitasbolcegadat.Nev);
            if(prgvar.IsMinovels)
                {
                this.Title += ("  | "+prgvar.Cegnyitasbolcegadat.KozosCatalog);
                }

            dbclient = new berdataprovider();
            }

        private void Window_Loaded(object sender, RoutedEventArgs e)
            {
            berdotnet.tools.xml_parameterek localparfile = new tools.xml_parameterek();
            (sender as Window).Height = Convert.ToDouble(localparfile.Munkaallomas_Paramread("TreeListakHeight", (sender as Window).Height.ToString()));
            (sender as Window).Width = Convert.ToDouble(localparfile.Munkaallomas_Paramread("TreeListakWidth", (sender as Window).Width.ToString()));
            (sender as Window).Top = Convert.ToDouble(localparfile.Munkaallomas_Paramread("TreeListakTop", (sender as Window).Top.ToString()));
            (sender as Window).Left = Convert.ToDouble(localparfile.Munkaallomas_Paramread("TreeListakLeft", (sender as Window).Left.ToString()));

            // The window state is encoded as 0 for Normal, 1 for Minimized and 2 for Maximized,
            // the same encoding Window_Closed writes.
            int wds = ((sender as Window).WindowState == WindowState.Normal) ? 0 : (((sender as Window).WindowState == WindowState.Minimized) ? 1 : 2);
            // The current state is the default. A stored "2" gives Maximized, and a stored value
            // outside 0 to 2 matches no case and leaves the state as it is.
            wds = Convert.ToInt32(localparfile.Munkaallomas_Paramread("TreeListakWindowState", wds.ToString()));
            switch(wds)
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

            // Searches two levels only. A matching top-level item is selected and expanded.
            // Otherwise its direct children are checked, and a match there is selected and its
            // parent expanded so the child is visible. Every item must be a TreeViewItem for the
            // foreach cast to succeed. Setting IsSelected raises SelectedItemChanged, which builds
            // the panel for that node.
            foreach(TreeViewItem tvi0 in treeView.Items)
                {
                if(tvi0.Name == this.akttreeitem)
                    {
                    tvi0.IsSelected = true;
                    tvi0.IsExpanded = true;
                    }
                else
                    {
                    foreach(TreeViewItem tvi in tvi0.Items)
                        {
                        if(tvi.Name == this.akttreeitem)
                            {
                            tvi.IsSelected = true;
                            tvi0.IsExpanded = true;
                            }
                        }
                    }
                }

            treeView.Focus();
            }

        private void Window_Closed(object sender, System.EventArgs e)
            {
            berdotnet.tools.xml_parameterek localparfile = new tools.xml_parameterek();
            // Writes the same keys Window_Loaded reads, as strings in the current culture.
            localparfile.Munkaallomas_ParamModi("TreeListakHeight", (sender as Window).Height.ToString());
            localparfile.Munkaallomas_ParamModi("TreeListakWidth", (sender as Window).Width.ToString());
            localparfile.Munkaallomas_ParamModi("TreeListakTop", (sender as Window).Top.ToString());
            localparfile.Munkaallomas_ParamModi("TreeListakLeft", (sender as Window).Left.ToString());
            // Uses the same 0/1/2 encoding as Window_Loaded, so the next opening restores this
            // state.
            int wds = ((sender as Window).WindowState == WindowState.Normal) ? 0 : (((sender as Window).WindowState == WindowState.Minimized) ? 1 : 2);
            localparfile.Munkaallomas_ParamModi("TreeListakWindowState", wds.ToString());

            // Moves focus back to the application's main window once this one is closed.
            Application.Current.MainWindow.Focus();
            }

        /// <summary>
        /// Hides the parameter check node entirely when IsMinovels is false; ParameterEnabled
        /// depends on the same flag.
        /// </summary>
        public Visibility Minovels
            {
            get
                {
                if(prgvar.IsMinovels) return Visibility.Visible;
                else return Visibility.Collapsed;
                }
            }

        /// <summary>
        /// Needs both right 660 and IsMinovels; the other nodes depend on one right only.
        /// </summary>
        public bool ListaparEnabled
            {
            get
                {
                return ujogok.JogaVan(660) && prgvar.IsMinovels;
                }
            }

        /// <summary>
        /// Each *Enabled getter calls JogaVan on every read. A Window raises no change notification
        /// for these properties, so a binding does not learn of later changes to rights.
        /// </summary>
        public bool ParListaEnabled
            {
            get
                {
                return ujogok.JogaVan(661);
                }
            }

        public bool FelhParListaEnabled
            {
            get
                {
                // Right 664 also drives JogcimOsszEnabled, so granting it enables both.
                return ujogok.JogaVan(664);
                }
            }

        public bool FizbizEnabled
            {
            get
                {
                return ujogok.JogaVan(662);
                }
            }

        public bool CimletezesEnabled
            {
            get
                {
                return ujogok.JogaVan(663);
                }
            }

        public bool OnkentesEnabled
            {
            get
                {
                // Right 673 also drives AltkartonEnabled.
                return ujogok.JogaVan(673);
                }
            }
        
        public bool MteremtEnabled
            {
            get
                {
                // Right 667 also drives MagankimutEnabled.
                return ujogok.JogaVan(667);
                }
            }

        public bool MunkaszamEnabled
            {
            get
                {
                return ujogok.JogaVan(685);
                }
            }


        public bool ParameterEnabled  // van-e egyáltalán megjelenítvalő részecske
            {
            get
                {
                // Checks no user right, only the IsMinovels flag that also sets Minovels.
                return prgvar.IsMinovels;
                }
            }

        public bool JogcimOsszEnabled
            {
            get
                {
                return ujogok.JogaVan(664);
                }
            }
        
        public bool SzabnyilvEnabled
            {
            get
                {
                return ujogok.JogaVan(665);
                }
            }

        public bool KiesNyilvEnabled
            {
            get
                {
                return ujogok.JogaVan(666);
                }
            }

        public bool MagankimutEnabled
            {
            get
                {
                return ujogok.JogaVan(667);
                }
            }

        public bool AlkmunkEnabled
            {
            get
                {
                return ujogok.JogaVan(668);
                }
            }

        public bool EgyszeruEnabled
            {
            get
                {
                return ujogok.JogaVan(669);
                }
            }

        public bool KedvalkEnabled
            {
            get
                {
                return ujogok.JogaVan(670);
                }
            }

        public bool LetszamEnabled
            {
            get
                {
                return ujogok.JogaVan(672);
                }
            }

        public bool AltkartonEnabled
            {
            get
                {
                return ujogok.JogaVan(673);
                }
            }

        public bool TavolletiEnabled
            {
            get
                {
                return ujogok.JogaVan(674);
                }
            }
        public bool SzemelyesEnabled
            {
            get
                {
                return ujogok.JogaVan(679);
                }
            }
        
        public bool KeresetIgEnabled
            {
            get
                {
                return ujogok.JogaVan(671);
                }
            }

        public bool MunkabeosztEnabled
            {
            get
                {
                return ujogok.JogaVan(675);
                }
            }

        public bool MunkaidoelszEnabled
            {
            get
                {
                return ujogok.JogaVan(676);
                }
            }

        public bool TanuloSzerzEnabled
            {
            get
                {
                return ujogok.JogaVan(686);
                }
            }

        public bool JelenletiEnabled
            {
            get
                {
                return ujogok.JogaVan(677);
                }
            }

        public bool LetiltasEnabled
            {
            get
                {
                return ujogok.JogaVan(678);
                }
            }


        /// <summary>
        /// Runs under a wait cursor that the using block ends even if a panel constructor throws.
        /// The host panel is cleared, and the selected item is then compared by reference with each
        /// named node. A matching node builds its panel with the shared provider and adds it. A
        /// node with no branch leaves the panel empty but still sets the title.
        /// </summary>
        private void treeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
            {
            using(new StackedCursorOverride(Cursors.Wait))
                {
                // Clearing first means only the panel for the current selection is shown. The
                // previous panel is dropped from the visual tree.
                st.Children.Clear();

                if((sender as TreeView).SelectedItem == T0011)
                    {
                    wind_listapar m = new wind_listapar(this.dbclient);
                    // The panel is added only if its list-type combo could be filled. A false
                    // result shows an error saying no list types are defined, and the host panel
                    // stays empty.
                    if(!m.ListaTipusComboTolt())
                        {
                        MessageBox.Show("Nincs egyetlen lista típus sem definiálva! A listák létrehozása előtt definiálja a lista típusokat.","Hiba",MessageBoxButton.OK,MessageBoxImage.Hand);
                        }
                    else
                        {
                        st.Children.Add(m);
                        }
                    }

                if((sender as TreeView).SelectedItem == T0012)
                    {
                    // Same guard as the node above: a false result from ListaTipusComboTolt shows
                    // the same message and adds nothing.
                    wind_parameterezettlista tilv = new wind_parameterezettlista(this.dbclient);
                    if(!tilv.ListaTipusComboTolt())
                        {
                        MessageBox.Show("Nincs egyetlen lista típus sem definiálva! A listák létrehozása előtt definiálja a lista típusokat.","Hiba",MessageBoxButton.OK,MessageBoxImage.Hand);
                        }
                    else
                        {
                        st.Children.Add(tilv);
                        }
                    }

                if((sender as TreeView).SelectedItem == T0013)
                    {
                    wind_felhparlista tilv = new wind_felhparlista(this.dbclient);
                    st.Children.Add(tilv);
                    }

                if((sender as TreeView).SelectedItem == T0031)
                    {
                    wind_letszam tilv = new wind_letszam(this.dbclient);
                    st.Children.Add(tilv);
                    }

                if((sender as TreeView).SelectedItem == T0024)
                    {
                    wind_szabadsag tilv = new wind_szabadsag(this.dbclient);
                    st.Children.Add(tilv);
                    }

                if((sender as TreeView).SelectedItem == T0025)
                    {
                    wind_kiesoido tilv = new wind_kiesoido(this.dbclient);
                    st.Children.Add(tilv);
                    }

                if((sender as TreeView).SelectedItem == T0029)
                    {
                    wind_kedvezfogl tilv = new wind_kedvezfogl(this.dbclient);
                    st.Children.Add(tilv);
                    }
                    
                if((sender as TreeView).SelectedItem == T0034)
                    {
                    wind_munkaidoterv tilv = new wind_munkaidoterv(this.dbclient);
                    st.Children.Add(tilv);
                    }

                if((sender as TreeView).SelectedItem == T0035)
                    {
                    wind_munkaidoelsz tilv = new wind_munkaidoelsz(this.dbclient);
                    st.Children.Add(tilv);
                    }

                if((sender as TreeView).SelectedItem == T0036)
                    {
                    wind_jelenletegyez tilv = new wind_jelenletegyez(this.dbclient);
                    st.Children.Add(tilv);
                    }

                if((sender as TreeView).SelectedItem == T0037)
                    {
                    wind_letiltkarton tilv = new wind_letiltkarton(this.dbclient);
                    st.Children.Add(tilv);
                    }

                if((sender as TreeView).SelectedItem == T0038)
                    {
                    wind_tavolleti tilv = new wind_tavolleti(this.dbclient);
                    st.Children.Add(tilv);
                    }

                if((sender as TreeView).SelectedItem == T0039)
                    {
                    wind_szemelyes tilv = new wind_szemelyes(this.dbclient);
                    st.Children.Add(tilv);
                    }

                if((sender as TreeView).SelectedItem == T0040)
                    {
                    wind_kereset tilv = new wind_kereset(this.dbclient);
                    st.Children.Add(tilv);
                    }

                if((sender as TreeView).SelectedItem == T0041)
                    {
                    wind_onkentesfelosztas tilv = new wind_onkentesfelosztas(this.dbclient);
                    st.Children.Add(tilv);
                    }

                if((sender as TreeView).SelectedItem == T0042)
                    {
                    wind_mteremtelszamol tilv = new wind_mteremtelszamol(this.dbclient);
                    st.Children.Add(tilv);
                    }

                if((sender as TreeView).SelectedItem == T0043)
                    {
                    wind_munkaszamoskarton tilv = new wind_munkaszamoskarton(this.dbclient);
                    st.Children.Add(tilv);
                    }

                if((sender as TreeView).SelectedItem == T0045)
                    {
                    wind_tanuloellenor tilv = new wind_tanuloellenor(this.dbclient);
                    st.Children.Add(tilv);
                    }

                if((sender as TreeView).SelectedItem == T0028)
                    {
                    wind_efoglalklista tilv = new wind_efoglalklista(this.dbclient);
                    st.Children.Add(tilv);
                    }

                if((sender as TreeView).SelectedItem == T0021)
                    {
                    wind_fizbiz tilv = new wind_fizbiz(this.dbclient);
                    // A false result from SzamfejtComboTolt shows an error saying there is no
                    // payroll in the current year, and the panel is not added.
                    if(!tilv.SzamfejtComboTolt())
                        {
                        MessageBox.Show("Nincs egyetlen számfejtés sem az aktuális évben!","Hiba",MessageBoxButton.OK,MessageBoxImage.Hand);
                        }
                    else
                        {
                        st.Children.Add(tilv);
                        }
                    }

                if((sender as TreeView).SelectedItem == T0022)
                    {
                    wind_cimletezes tilv = new wind_cimletezes(this.dbclient);
                    st.Children.Add(tilv);
                    }

                if((sender as TreeView).SelectedItem == T0044)
                    {
                    wind_parameterellenor tilv = new wind_parameterellenor(this.dbclient);
                    st.Children.Add(tilv);
                    }

                // The selected item is cast to TreeViewItem and its Header converted with
                // ToString. A string header gives its text, and any other header object gives
                // whatever its ToString returns.
                title.Text = ((sender as TreeView).SelectedItem as TreeViewItem).Header.ToString();
                }
            }

        #region Code for DiScposable interface implementation
        public void Dispose()
            {
            // Follows the standard dispose pattern: managed cleanup runs through Dispose(true),
            // then finalization is suppressed for this instance.
            this.Dispose(true);
            GC.SuppressFinalize(this);
            }

        protected virtual void Dispose(bool disposing)
            {
            // Repeated calls return here, so the provider is not disposed a second time.
            if(disposed)
                return;

            if(disposing)
                {
                // Any panels still holding the shared provider are left with a disposed instance
                // after this call.
                this.dbclient.Dispose();

                // Forces a full collection and blocks until pending finalizers have run before
                // Dispose returns.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                }

            // Set on both paths, so a later call with either argument does nothing.
            disposed = true;
            }
        #endregion

        private void EmailButton_Click(object sender, RoutedEventArgs e)
            {
            // The popup gets the same shared provider. GetWindow(this) returns this window, which
            // makes it the owner, and ShowDialog blocks until the popup closes.
            EmailBeallitasPopup emb = new EmailBeallitasPopup(this.dbclient);
            emb.Owner = GetWindow(this);
            emb.WindowTitle = "Email címek karbantartása";
            emb.ShowDialog();
            }


        }
    }
