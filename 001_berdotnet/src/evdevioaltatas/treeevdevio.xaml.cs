/*
 * A WPF window shows a tree of nodes and, for the selected node, builds one page into the panel
 * `st`, handing every page the window's single `berdataprovider`. On load it restores its size,
 * position and window state from workstation parameters, then selects the node named by
 * `akttreeitem`. On close it writes the same values back. Each selection change disposes and
 * removes the previous pages before creating the new one, and the window's own Dispose releases
 * the shared provider. The properties below turn node visibility and enabled state on or off from
 * user rights and company settings.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data.SqlClient;
using System.Xml.Serialization;
using System.Windows.Threading;
using berdotnet.tools;

namespace berdotnet.evdevioaltatas
{
    /// <summary>
    /// Interaction logic for treeevdevio.xaml
    /// </summary>
    public partial class treeevdevio : Window, IDisposable
    {
        /// <summary>
        /// Created once in the constructor and passed to every page the tree creates, so all pages
        /// share this one provider; it is released only in Dispose(bool).
        /// </summary>
        private berdataprovider dbclient = null;
        /// <summary>
        /// Name of the node to select on load. Window_Loaded compares it with top-level nodes and
        /// their direct children only, so a node nested deeper is never found. The default is
        /// "T001".
        /// </summary>
        public string akttreeitem = "T001";

        public treeevdevio()
        {
            InitializeComponent();
            // The window is its own data context, so bindings in its markup can read the Minovels
            // and ...Enabled properties below.
            this.DataContext = this;
            Title = "Evdevioáltatás |" + prgvar.Cegnyitasbolcegadat.Nev;
            if (prgvar.IsMinovels)
            {
                Title = Title + "  | " + prgvar.Cegnyitasbolcegadat.KozosCatalog;
            }
            dbclient = new berdataprovider();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Each stored value falls back to the window's current value, so on a first run the
            // size and position from the markup stay as they are.
            xml_parameterek p = new xml_parameterek();
            (sender as Window).Height = Convert.ToDouble(p.Munkaallomas_Paramread("TreeEvdeVioHeight", (sender as Window).Height.ToString()));
            (sender as Window).Width = Convert.ToDouble(p.Munkaallomas_Paramread("TreeEvdeVioWidth", (sender as Window).Width.ToString()));
            (sender as Window).Top = Convert.ToDouble(p.Munkaallomas_Paramread("TreeEvdeVioTop", (sender as Window).Top.ToString()));
            (sender as Window).Left = Convert.ToDouble(p.Munkaallomas_Paramread("TreeEvdeVioLeft", (sender as Window).Left.ToString()));

            // The window state is stored as 0 = Normal, 1 = Minimized, 2 = Maximized. For example,
            // a window closed while maximized saves "2" and opens maximized next time. Any other
            // stored number matches no case and leaves the state unchanged.
            int windst = ((sender as Window).WindowState == System.Windows.WindowState.Normal ? 0 : ((sender as Window).WindowState == System.Windows.WindowState.Minimized ? 1 : 2));
            windst = Convert.ToInt32(p.Munkaallomas_Paramread("TreeEvdeVioWindowState", windst.ToString()));
            switch (windst)
            {
                case 0: (sender as Window).WindowState = System.Windows.WindowState.Normal; break;
                case 1: (sender as Window).WindowState = System.Windows.WindowState.Minimized; break;
                case 2: (sender as Window).WindowState = System.Windows.WindowState.Maximized; break;
                default: break;
            }

            foreach (TreeViewItem treeitem in treeView.Items)
            {
                // On a top-level match the node is selected and expanded. Otherwise its children
                // are searched, and a matching child is selected while its parent is expanded so
                // the selection is visible.
                if (treeitem.Name == akttreeitem)
                {
                    treeitem.IsSelected = true;
                    treeitem.IsExpanded = true;
                }
                else
                    foreach (TreeViewItem i in treeitem.Items)
                    {
                        if (i.Name == akttreeitem)
                        {
                            i.IsSelected = true;
                            treeitem.IsExpanded = true;
                        }
                    }
            }
            treeView.Focus();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // The key names must stay the same as the ones read in Window_Loaded, or the saved
            // geometry is never restored.
            xml_parameterek p = new xml_parameterek();
            p.Munkaallomas_ParamModi("TreeEvdeVioHeight", (sender as Window).Height.ToString());
            p.Munkaallomas_ParamModi("TreeEvdeVioWidth", (sender as Window).Width.ToString());
            p.Munkaallomas_ParamModi("TreeEvdeVioTop", (sender as Window).Top.ToString());
            p.Munkaallomas_ParamModi("TreeEvdeVioLeft", (sender as Window).Left.ToString());
            // Uses the same 0/1/2 encoding that Window_Loaded decodes.
            int windst = ((sender as Window).WindowState == System.Windows.WindowState.Normal ?
                0 :
                ((sender as Window).WindowState == System.Windows.WindowState.Minimized ?
                1 :
                2));
            p.Munkaallomas_ParamModi("TreeEvdeVioWindowState", (windst).ToString());
            System.Windows.Application.Current.MainWindow.Focus();
        }

        public Visibility Minovels
        {
            // The "APEH Nyomtatványok" node is shown only when IsMinovels is set.
            get { if (prgvar.IsMinovels) return Visibility.Visible; else return Visibility.Collapsed; }
        }

        public bool AnykParamEnabled
        {
            get
            {
                // This node needs both right 690 and IsMinovels; the other nodes need only their
                // right.
                return (ujogok.JogaVan(690) && prgvar.IsMinovels);
            }
        }
        /// <summary>
        /// Each of these properties returns one numbered user right from ujogok.JogaVan.
        /// </summary>
        public bool AnykGyakoriEnabled
        {
            get
            {
                return (ujogok.JogaVan(691));
            }
        }
        public bool AnykFeladEnabled
        {
            get
            {
                return (ujogok.JogaVan(692));
            }
        }
        public bool MunkaugyElerheto
        {
            get
            {
                return (ujogok.JogaVan(640));
            }
        }
        public bool KSHEnabled
        {
            get
            {
                return (ujogok.JogaVan(693));
            }
        }
        public bool NyenyiParEnabled
        {
            get
            {
                return (ujogok.JogaVan(694));
            }
        }
        public bool NyenyiFeladEnabled
        {
            get
            {
                return (ujogok.JogaVan(695));
            }
        }
        public bool OnyfFeladEnabled
        {
            get
            {
                return (ujogok.JogaVan(696));
            }
        }
        public bool KonyvfeladParamEnabled
        {
            get
            {
                return (ujogok.JogaVan(697));
            }
        }
        public bool KonyvFeladEnabled
        {
            get
            {
                return (ujogok.JogaVan(698));
            }
        }
        public bool EgyeniBerekEnabled
        {
            get
            {
                return (ujogok.JogaVan(699));
            }
        }
        /// <summary>
        /// Uses right 695, the same one NyenyiFeladEnabled checks, so granting that right enables
        /// both.
        /// </summary>
        public bool KATAEnabled
        {
            get
            {
                return (ujogok.JogaVan(695));
            }
        }
        /// <summary>
        /// Uses right 696, the same one OnyfFeladEnabled checks.
        /// </summary>
        public bool AtalanyEnabled
        {
            get
            {
                return (ujogok.JogaVan(696));
            }
        }
        /// <summary>
        /// True only when AtalanyBevetelekEgyosszegben is 0. The T0071 branch in
        /// treeView_SelectedItemChanged reads the same setting to choose the page's mode.
        /// </summary>
        public bool AtalanySzamlakatRogzit
        {
            get
            {
                return prgvar.CegAltPar.AtalanyBevetelekEgyosszegben == 0;
            }
        }
        /// <summary>
        /// Uses right 693, the same one KSHEnabled checks.
        /// </summary>
        public bool EBEnabled
        {
            get
            {
                return (ujogok.JogaVan(693));
            }
        }

        private void treeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Pages are disposed before Children.Clear(), because Clear only detaches them.
            // Children that do not implement IDisposable are simply dropped.
            if (st.Children != null && st.Children.Count > 0)
            {
                foreach (object win in st.Children)
                {
                    if (win is IDisposable)
                    {
                        (win as IDisposable).Dispose();
                    }
                }
            }
            // The wait cursor stays on while the old pages are cleared and the new one is built,
            // until the using block ends.
            using (new StackedCursorOverride(Cursors.Wait))
            {
                st.Children.Clear();

                // Each branch compares the selection by reference with a named tree node. A node
                // with no branch leaves the panel empty, but the heading and title below are still
                // updated.
                if ((sender as TreeView).SelectedItem == T0011)
                {
                    wind_ApehNyomt win1 = new wind_ApehNyomt(dbclient);
                    st.Children.Add(win1);
                }
                else if ((sender as TreeView).SelectedItem == T0012)
                {
                    wind_apehnyomtgyak win2 = new wind_apehnyomtgyak(dbclient);
                    st.Children.Add(win2);
                }
                else if ((sender as TreeView).SelectedItem == T0013)
                {
                    wind_anykfelad win2 = new wind_anykfelad(dbclient);
                    st.Children.Add(win2);
                }
                else if ((sender as TreeView).SelectedItem == T0014)
                {
                    wind_anykdolgozo win2 = new wind_anykdolgozo(dbclient);
                    st.Children.Add(win2);
                }
                else if ((sender as TreeView).SelectedItem == T0041)
                {
                    wind_feladparam win3 = new wind_feladparam(dbclient);
                    st.Children.Add(win3);
                }
                else if ((sender as TreeView).SelectedItem == T0042)
                {
                    wind_felad win5 = new wind_felad(dbclient);
                    st.Children.Add(win5);
                }
                else if ((sender as TreeView).SelectedItem == T005)
                {
                    // The individual-wages page opens only when the company data passes three
                    // checks in order. The statistical code must be non-blank, it must be exactly
                    // 17 characters after AllTrim, and the tax number must be non-blank. The first
                    // check that fails shows its message and leaves the panel empty. For example,
                    // a 16-character code fails the second check.
                    Bceg cegadat = dbclient.GetBcegAdatForList();
                    if (string.IsNullOrWhiteSpace(cegadat.Ceg_StatisztikaiJel))
                    {
                        MessageBox.Show("Hiányzik az ágazati kódszám, anélkül nem lehetséges az evdevioáltatás. Kérem töltse ki a cég adatainál a statisztikai jelet!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                    }
                    else if (cegadat.Ceg_StatisztikaiJel.AllTrim().Length != 17)
                    {
                        MessageBox.Show("Hibás a cég statisztikai jele. Az evdevioáltatás elkezdése elött kérem javítsa a cég adatainál a statisztikai jelet!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                    }
                    else if (string.IsNullOrWhiteSpace(cegadat.ceg_adoszam))
                    {
                        MessageBox.Show("Nincs kitöltve a cég adószáma, anélkül nem lehetséges az evdevioáltatás. Kérem töltse ki a cég adatainál a cég adószámát!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                    }
                    else
                    {
                        // The period id chooses the page version: below 2019 the older page is
                        // used, and 2019 or later uses the _2019 page.
                        if (prgvar.Aktidoszak_id < 2019)
                        {
                            wind_egyeniberek win6 = new wind_egyeniberek(dbclient);
                            st.Children.Add(win6);
                        }
                        else
                        {
                            wind_egyeniberek_2019 win6 = new wind_egyeniberek_2019(dbclient);
                            st.Children.Add(win6);
                        }
                    }
                }
                else if ((sender as TreeView).SelectedItem == T006)
                {
                    wind_KATA win5 = new wind_KATA(dbclient);
                    st.Children.Add(win5);
                }
                else if ((sender as TreeView).SelectedItem == T007)
                {
                    wind_Atalany win5 = new wind_Atalany(dbclient);
                    st.Children.Add(win5);
                }
                else if ((sender as TreeView).SelectedItem == T0071)
                {
                    // The page is told true only when the setting equals 1. Any other value,
                    // including the 0 that enables AtalanySzamlakatRogzit, passes false.
                    if (prgvar.CegAltPar.AtalanyBevetelekEgyosszegben == 1)
                    {
                        wind_atalamybevetel win5 = new wind_atalamybevetel(dbclient, true);
                        st.Children.Add(win5);
                    }
                    else
                    {
                        wind_atalamybevetel win5 = new wind_atalamybevetel(dbclient, false);
                        st.Children.Add(win5);
                    }
                }
                else if ((sender as TreeView).SelectedItem == T008)
                {
                    wind_ebigenyel_uj win5 = new wind_ebigenyel_uj(dbclient);
                    st.Children.Add(win5);
                }

                // The heading and the window title follow the selected node's Header. The catalog
                // name is appended only when IsMinovels is set.
                title.Text = ((sender as TreeView).SelectedItem as TreeViewItem).Header.ToString();
                Title = "Evdevioáltatás: " + ((sender as TreeView).SelectedItem as TreeViewItem).Header.ToString() + " |" + prgvar.Cegnyitasbolcegadat.Nev;
                if (prgvar.IsMinovels)
                {
                    Title = Title + "  | " + prgvar.Cegnyitasbolcegadat.KozosCatalog;
                }
            }
        }

        #region Disposer

        /// <summary>
        /// Standard dispose pattern. The finalizer is suppressed because the managed resources have
        /// already been released here.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Set after the first disposal, so any later Dispose call does nothing.
        /// </summary>
        private bool disposed = false;

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // The shared provider is released only on an explicit Dispose. A forced
                    // garbage collection then runs, and the call waits for pending finalizers
                    // before returning.
                    dbclient.Dispose();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                disposed = true;
            }
        }

        #endregion
    }
}
