/*
 * Drives the main window of a WPF payroll program: it opens a company and a period, enables the
 * menu buttons, and launches each module in its own dialog. Most state lives in the static prgvar
 * members, so the order of calls matters: Valtozokkiir and MenuEnable must run after any change to
 * prgvar.IsOpenCeg to bring the labels and buttons up to date. Opening a company goes f01_Click,
 * then the company and login dialogs, then IdoszakToDrpdown, which fills the period combo box.
 * Selecting a period in that box then saves user parameters and refreshes payroll parameters. Each
 * menu button has a normal, a hover and an inactive image, and the mouse and IsEnabledChanged
 * handlers keep exactly one of them visible.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.IO;
using System.Collections.Generic;
using System.Windows.Controls;
using berdotnet.torzsek;
using berdotnet.dolgozok;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            // The binding is registered for the Window class, so the Help command (F1) in any
            // window of the application runs helpbinding_Executed, not just in this one.
            CommandManager.RegisterClassCommandBinding(typeof(Window), new CommandBinding(ApplicationCommands.Help, (x, y) => helpbinding_Executed(x, y)));
            Application.Current.Properties["help"] = "";
            // MenuEnable and Valtozokkiir read prgvar state, so they run only after ParamsRead.
            prgvar.ParamsRead();
            MenuEnable();
            Valtozokkiir();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // On startup, a .sql connection file found in the program folder replaces its .bql
            // counterpart. The old .bql is deleted first, so the second condition holds whenever
            // the .sql exists. The .sql content then passes through strproc's Base64 helpers into
            // the .bql, and the .sql is removed.
            string adbc = prgvar.AbsPath() + "berdotnetdbc.sql";
            string bdbc = prgvar.AbsPath() + "berdotnetdbc.bql";
            if (File.Exists(adbc))
            {
                File.Delete(bdbc);
            }
            if (File.Exists(adbc) && (!File.Exists(bdbc)))
            {
                string strbase64 = strproc.File2Base64String(adbc, false);
                strproc.Base64String2File(bdbc, strbase64, true);
                File.Delete(adbc);
            }
            // The shared connection file goes through the same .sql to .bql replacement as the
            // company one above.
            string CommonFile = prgvar.AbsPath() + "berdotnetkozosdbc.sql";
            string BCommonFile = prgvar.AbsPath() + "berdotnetkozosdbc.bql";
            if (File.Exists(CommonFile))
            {
                File.Delete(BCommonFile);
            }
            if (File.Exists(CommonFile) && (!File.Exists(BCommonFile)))
            {
                string strbase64 = strproc.File2Base64String(CommonFile, false);
                strproc.Base64String2File(BCommonFile, strbase64, true);
                File.Delete(CommonFile);
            }
            // These handlers are attached only here, after the constructor's MenuEnable call.
            // Enable changes made before this point do not reach them; later ones, such as those
            // from f01_Click, do.
            btn_parameterek.IsEnabledChanged += btn_partnerek_IsEnabledChanged;
            btn_torzs.IsEnabledChanged += btn_partnerek_IsEnabledChanged;
            btn_dolgozok.IsEnabledChanged += btn_partnerek_IsEnabledChanged;
            btn_lista.IsEnabledChanged += btn_partnerek_IsEnabledChanged;
            btn_evdevio.IsEnabledChanged += btn_partnerek_IsEnabledChanged;
            btn_muvelet.IsEnabledChanged += btn_partnerek_IsEnabledChanged;
            // Starts the company-opening flow as soon as the window has loaded.
            f01_Click(sender, e);
        }
        private void Window_Activated(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Adds a Help binding to this window whose CanExecute always returns true and whose
        /// Executed opens the documentation.
        /// </summary>
        private void SetF1CommandBinding()
        {
            CommandBinding cbh = new CommandBinding(ApplicationCommands.Help);
            cbh.CanExecute += helpbinding_CanExecute;
            cbh.Executed += helpbinding_Executed;
            CommandBindings.Add(cbh);
        }
        private void helpbinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Process.Start with an address string hands it to the shell, which opens it in the
            // default browser.
            string str = "http://dokumentacio.vendor.example/berdotnet/";
            Process.Start(str);
        }
        private void helpbinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        /// <summary>
        /// Fills the header texts, title and status bar from prgvar. With no open company, every
        /// text is cleared and the period box is collapsed. When a company is open, a demo copy
        /// shows only the company name, the version and the demo name. A registered copy also shows
        /// the product identifier and one date in yyyy.MM.dd. format: the rental expiry when
        /// Regisztracio.Berelt is set, otherwise the software-follow-up validity date.
        /// </summary>
        public void Valtozokkiir()
        {
            if (prgvar.IsOpenCeg)
            {
                textBlock1.Text = "A megnyitott cég neve:" + prgvar.Cegnev;                
                textBlock4.Text = "Verzió:" + prgvar.prgver;
                if (!prgvar.IsDemo)
                {
                    textBlock2.Text = "Verzió: " + prgvar.prgver + " Termékazonosító:" + prgvar.Termekazonosito;
                    if (!prgvar.Regisztracio.Berelt)
                        textBlock3.Text = "A szoftverkövetési szolgáltatás érvényes:" + prgvar.Updatedate.ToString("yyyy.MM.dd.");
                    else
                        textBlock3.Text = "A szoftverbérlés lejárati ideje:" + prgvar.Lejaratdate.ToString("yyyy.MM.dd.");
                    Title = prgvar.programnev + " Regisztrált felhasználó: " + prgvar.Regisztracio.Reg_ceg;
                }
                else
                {
                    textBlock2.Text = "";
                    textBlock3.Text = "";
                    Title = prgvar.programnev + " Regisztrált felhasználó: " + prgvar.demonev;
                }
                // The user line is set only when a name exists. Otherwise st0 keeps whatever text
                // it already had.
                if (!string.IsNullOrEmpty(prgvar.Aktuseradat.krusernev))
                    st0.Text = "Felhasználó " + prgvar.Aktuseradat.krusernev;
                st1.Text = "Időszak";
                comboBoxidoszak.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                textBlock1.Text = "";
                textBlock2.Text = "";
                textBlock3.Text = "";
                st0.Text = "";
                st1.Text = "";
                comboBoxidoszak.Visibility = System.Windows.Visibility.Collapsed;
                Title = prgvar.programnev;
            }
        }
        /// <summary>
        /// Restores the normal image when the mouse leaves an enabled button. A disabled button is
        /// skipped, so its inactive image stays visible.
        /// </summary>
        private void btn_partnerek_MouseLeave(object sender, MouseEventArgs e)
        {
            if (sender == btn_parameterek)
            {
                if ((sender as Button).IsEnabled == true)
                {
                    parameterek_img_hover.Visibility = Visibility.Collapsed;
                    parameterek_img.Visibility = Visibility.Visible;
                }
            }
            if (sender == btn_torzs)
            {
                if ((sender as Button).IsEnabled == true)
                {
                    torzs_img_hover.Visibility = Visibility.Collapsed;
                    torzs_img.Visibility = Visibility.Visible;
                }
            }
            if (sender == btn_dolgozok)
            {
                if ((sender as Button).IsEnabled == true)
                {
                    dolgozok_img_hover.Visibility = Visibility.Collapsed;
                    dolgozok_img.Visibility = Visibility.Visible;
                }
            }
            if (sender == btn_lista)
            {
                if ((sender as Button).IsEnabled == true)
                {
                    lista_img_hover.Visibility = Visibility.Collapsed;
                    lista_img.Visibility = Visibility.Visible;
                }
            }
            if (sender == btn_evdevio)
            {
                if ((sender as Button).IsEnabled == true)
                {
                    evdevio_img_hover.Visibility = Visibility.Collapsed;
                    evdevio_img.Visibility = Visibility.Visible;
                }
            }
            if (sender == btn_muvelet)
            {
                if ((sender as Button).IsEnabled == true)
                {
                    muvelet_img_hover.Visibility = Visibility.Collapsed;
                    muvelet_img.Visibility = Visibility.Visible;
                }
            }
        }
        /// <summary>
        /// Shows the hover image while the mouse moves over an enabled button. Disabled buttons are
        /// left alone, so hover never hides their inactive image.
        /// </summary>
        private void btn_partnerek_MouseMove(object sender, MouseEventArgs e)
        {
            if (sender == btn_parameterek)
            {
                if ((sender as Button).IsEnabled == true)
                {
                    parameterek_img_hover.Visibility = Visibility.Visible;
                    parameterek_img.Visibility = Visibility.Collapsed;
                }
            }
            if (sender == btn_torzs)
            {
                if ((sender as Button).IsEnabled == true)
                {
                    torzs_img_hover.Visibility = Visibility.Visible;
                    torzs_img.Visibility = Visibility.Collapsed;
                }
            }
            if (sender == btn_dolgozok)
            {
                if ((sender as Button).IsEnabled == true)
                {
                    dolgozok_img_hover.Visibility = Visibility.Visible;
                    dolgozok_img.Visibility = Visibility.Collapsed;
                }
            }
            if (sender == btn_lista)
            {
                if ((sender as Button).IsEnabled == true)
                {
                    lista_img_hover.Visibility = Visibility.Visible;
                    lista_img.Visibility = Visibility.Collapsed;
                }
            }
            if (sender == btn_evdevio)
            {
                if ((sender as Button).IsEnabled == true)
                {
                    evdevio_img_hover.Visibility = Visibility.Visible;
                    evdevio_img.Visibility = Visibility.Collapsed;
                }
            }
            if (sender == btn_muvelet)
            {
                if ((sender as Button).IsEnabled == true)
                {
                    muvelet_img_hover.Visibility = Visibility.Visible;
                    muvelet_img.Visibility = Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// Switches each button between its three images: enabled shows the normal image, disabled
        /// shows the inactive one, and hover is hidden in both cases. Exactly one image of the
        /// button is visible afterwards.
        /// </summary>
        private void btn_partnerek_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender == btn_parameterek)
            {
                if ((sender as Button).IsEnabled == true)
                {
                    parameterek_img_hover.Visibility = Visibility.Collapsed;
                    parameterek_img.Visibility = Visibility.Visible;
                    parameterek_img_inaktiv.Visibility = Visibility.Collapsed;
                }
                else
                {
                    parameterek_img_hover.Visibility = Visibility.Collapsed;
                    parameterek_img.Visibility = Visibility.Collapsed;
                    parameterek_img_inaktiv.Visibility = Visibility.Visible;
                }
            }
            if (sender == btn_torzs)
            {
                if ((sender as Button).IsEnabled == true)
                {
                    torzs_img_hover.Visibility = Visibility.Collapsed;
                    torzs_img.Visibility = Visibility.Visible;
                    torzs_img_inaktiv.Visibility = Visibility.Collapsed;
                }
                else
                {
                    torzs_img_hover.Visibility = Visibility.Collapsed;
                    torzs_img.Visibility = Visibility.Collapsed;
                    torzs_img_inaktiv.Visibility = Visibility.Visible;
                }
            }
            if (sender == btn_dolgozok)
            {
                if ((sender as Button).IsEnabled == true)
                {
                    dolgozok_img_hover.Visibility = Visibility.Collapsed;
                    dolgozok_img.Visibility = Visibility.Visible;
                    dolgozok_img_inaktiv.Visibility = Visibility.Collapsed;
                }
                else
                {
                    dolgozok_img_hover.Visibility = Visibility.Collapsed;
                    dolgozok_img.Visibility = Visibility.Collapsed;
                    dolgozok_img_inaktiv.Visibility = Visibility.Visible;
                }
            }
            if (sender == btn_lista)
            {
                if ((sender as Button).IsEnabled == true)
                {
                    lista_img_hover.Visibility = Visibility.Collapsed;
                    lista_img.Visibility = Visibility.Visible;
                    lista_img_inaktiv.Visibility = Visibility.Collapsed;
                }
                else
                {
                    lista_img_hover.Visibility = Visibility.Collapsed;
                    lista_img.Visibility = Visibility.Collapsed;
                    lista_img_inaktiv.Visibility = Visibility.Visible;
                }
            }
            if (sender == btn_evdevio)
            {
                if ((sender as Button).IsEnabled == true)
                {
                    evdevio_img_hover.Visibility = Visibility.Collapsed;
                    evdevio_img.Visibility = Visibility.Visible;
                    evdevio_img_inaktiv.Visibility = Visibility.Collapsed;
                }
                else
                {
                    evdevio_img_hover.Visibility = Visibility.Collapsed;
                    evdevio_img.Visibility = Visibility.Collapsed;
                    evdevio_img_inaktiv.Visibility = Visibility.Visible;
                }
            }
            if (sender == btn_muvelet)
            {
                if ((sender as Button).IsEnabled == true)
                {
                    muvelet_img_hover.Visibility = Visibility.Collapsed;
                    muvelet_img.Visibility = Visibility.Visible;
                    muvelet_img_inaktiv.Visibility = Visibility.Collapsed;
                }
                else
                {
                    muvelet_img_hover.Visibility = Visibility.Collapsed;
                    muvelet_img.Visibility = Visibility.Collapsed;
                    muvelet_img_inaktiv.Visibility = Visibility.Visible;
                }
            }

        }
        /// <summary>
        /// Reloads the period combo box and picks a period. If Aktidoszak_id is 0, the first period
        /// is chosen. Otherwise the period with that idoszak_azonosito is chosen, falling back to
        /// the first. For example, with an Aktidoszak_id of 7 and no matching period, index 0 is
        /// selected and Aktidoszak_id becomes that period's id. Changing the selection in code
        /// raises comboBoxidoszak_SelectionChanged, which saves user parameters and refreshes
        /// payroll parameters.
        /// </summary>
        private void IdoszakToDrpdown()
        {
            using (berdataprovider dp = new berdataprovider())
            {
                dp.GetAllIdoszakWidthParams();
                // The combo box is bound to prgvar.idoszakok as it stands after the
                // GetAllIdoszakWidthParams call, showing each entry's idoszak_nev.
                comboBoxidoszak.ItemsSource = prgvar.idoszakok;
                comboBoxidoszak.DisplayMemberPath = "idoszak_nev";
                try
                {
                    // Any exception from the refresh is swallowed, so selection still proceeds.
                    comboBoxidoszak.Items.Refresh();
                }
                catch { }
                if ((comboBoxidoszak.ItemsSource as List<idoszakwidthparams>).Count > 0)
                {
                    if (prgvar.Aktidoszak_id == 0)
                    {
                        comboBoxidoszak.SelectedIndex = 0;
                    }
                    else
                    {
                        idoszakwidthparams elem = prgvar.idoszakok.Find(dsp => dsp.idoszak_azonosito == prgvar.Aktidoszak_id);
                        if (elem != null)
                        {
                            comboBoxidoszak.SelectedItem = elem;
                        }
                        else
                        {
                            comboBoxidoszak.SelectedIndex = 0;
                        }
                    }
                    if (comboBoxidoszak.SelectedItem!=null) {
                        // Writes the actual selection back, so Aktidoszak_id always names a listed
                        // period after this point.
                        prgvar.Aktidoszak_id = (comboBoxidoszak.SelectedItem as idoszakwidthparams).idoszak_azonosito;                        
                    }
                }
                // The company-level and general parameters are read only after the period has been
                // settled.
                dp.BCegAltparKiolvas();
                dp.AltparKiolvas();        
            }
        }
        private void comboBoxidoszak_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The handler does nothing while no idoszakwidthparams is selected, for example while
            // the period list is being reloaded.
            if (!(comboBoxidoszak.SelectedItem is idoszakwidthparams))
                return;
            // Stores the chosen period in prgvar and saves the user parameters, so the choice
            // persists.
            prgvar.Aktidoszak = comboBoxidoszak.SelectedItem as idoszakwidthparams;
            prgvar.Aktidoszak_id = prgvar.Aktidoszak.idoszak_azonosito;
            using (berdataprovider dp = new berdataprovider())
            {
                dp.UserParamWrite();
                string hiba = string.Empty;
                if (prgvar.IsDemo)
                {
                    if (prgvar.Aktidoszak_id != 0)
                    {
                        sablon berparsablon = dp.GetBerParSablon(prgvar.Aktidoszak_id);
                        if (berparsablon != null)
                        {
                            IdoszakParameter idoszakPar = dp.GetFrissitDatFromIdoszak(prgvar.Aktidoszak_id);
                            // A demo copy updates payroll parameters only when the period's stored
                            // version is older than the template's. The template's version must
                            // also equal prgvar.DemoParameterDatum, so demo copies never move past
                            // that fixed parameter date.
                            if (idoszakPar.BerParVerzio < berparsablon.verzio)
                            {
                                if (berparsablon.verzio == prgvar.DemoParameterDatum)
                                {
                                    if (!dp.BerParamBeolvas(berparsablon, ref hiba))
                                    {
                                        MessageBox.Show("Hiba történt a bérparaméterek frissítése közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Non-demo copies download the period's payroll parameters from the server.
                    // IsMinovels copies skip this step.
                    if (!prgvar.IsMinovels)
                    {
                        if (prgvar.Aktidoszak_id != 0)
                        {
                            if (!dp.DownloadBerParFromServer(prgvar.Aktidoszak_id, ref hiba))
                            {
                                System.Windows.MessageBox.Show(hiba);
                            }
                            // Resets any cursor override once the download attempt ends, whether
                            // it succeeded or failed.
                            Mouse.OverrideCursor = null;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Open and close swap visibility on prgvar.IsOpenCeg. Save shows only when a company is
        /// open and prgvar.Kellsave is set. Every module button is enabled exactly when a company
        /// is open, which through IsEnabledChanged also swaps their images.
        /// </summary>
        private void MenuEnable()
        {
            buttonopen.Visibility = strproc.ConverToVisibility(!prgvar.IsOpenCeg);
            buttonclose.Visibility = strproc.ConverToVisibility(prgvar.IsOpenCeg);
            buttonsave.Visibility = prgvar.BooleanToVisibility(prgvar.IsOpenCeg && prgvar.Kellsave);
            comboBoxidoszak.Visibility = strproc.ConverToVisibility(prgvar.IsOpenCeg);
            btn_parameterek.IsEnabled = prgvar.IsOpenCeg;
            btn_torzs.IsEnabled = prgvar.IsOpenCeg;
            btn_dolgozok.IsEnabled = prgvar.IsOpenCeg;
            btn_evdevio.IsEnabled = prgvar.IsOpenCeg;
            btn_lista.IsEnabled = prgvar.IsOpenCeg;
            btn_muvelet.IsEnabled = prgvar.IsOpenCeg;
        }
        /// <summary>
        /// Finds an open application window by its Name and brings it to the front. Openers set
        /// Name on their dialogs so a second click activates the existing one instead of opening a
        /// duplicate.
        /// </summary>
        private bool Vanilyenablak(string name)
        {
            foreach (Window win in Application.Current.Windows)
            {
                if (win.Name == name)
                {
                    win.Activate();
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Opening a company takes two dialogs: company choice, then login. Cancelling the company
        /// dialog changes nothing. Cancelling the login resets the program state through
        /// f01b_Click. In every case the labels and menu are refreshed at the end, unless the
        /// company dialog was already open.
        /// </summary>
        private void f01_Click(object sender, RoutedEventArgs e)
        {
            if (!Vanilyenablak("cegnyitas"))
            {
                berdotnet.nyitowindows.wind_cegynyit wind = new berdotnet.nyitowindows.wind_cegynyit();
                wind.Owner = this;
                wind.Name = "cegnyitas";
                wind.ShowDialog();
                if (wind.DialogResult.HasValue && wind.DialogResult.Value)
                {
                    if (!prgvar.IsDemo)
                    {
                        // A registered copy takes the name from the company-opening data, while a
                        // demo copy uses the fixed demo name.
                        prgvar.Cegnev = prgvar.Cegnyitasbolcegadat.Nev;
                    }
                    else
                    {
                        prgvar.Cegnev = prgvar.demonev;
                    }
                    berdotnet.nyitowindows.wind_login wind2 = new berdotnet.nyitowindows.wind_login();
                    wind2.Owner = this;
                    wind2.ShowDialog();
                    if (wind2.DialogResult.HasValue && wind2.DialogResult.Value)
                    {
                        if (prgvar.IsOpenCeg)
                        {
                            IdoszakToDrpdown();
                            using (berdataprovider dp = new berdataprovider())
                            {
                                // These calls run again after IdoszakToDrpdown, which has already
                                // read the same two parameter sets.
                                dp.BCegAltparKiolvas();
                                dp.AltparKiolvas();
                                string hiba = string.Empty;
                                if (prgvar.IsDemo)
                                {
                                    if (prgvar.Aktidoszak_id != 0)
                                    {
                                        IdoszakParameter idoszakPar = dp.GetFrissitDatFromIdoszak(prgvar.Aktidoszak_id);
                                        sablon alapparsablon = dp.GetAlapParSablon();
                                        if (alapparsablon != null)
                                        {
                                            // Like the demo payroll-parameter check, base
                                            // parameters are loaded only for an older period
                                            // version and a template version equal to
                                            // prgvar.DemoParameterDatum.
                                            if (idoszakPar.AlapParVerzio < alapparsablon.verzio)
                                            {
                                                if (alapparsablon.verzio == prgvar.DemoParameterDatum)
                                                {
                                                    if (!dp.AlapParamBeolvas(alapparsablon, prgvar.Aktidoszak_id, ref hiba))
                                                    {
                                                        MessageBox.Show(hiba);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (!prgvar.IsMinovels)
                                    {
                                        if (prgvar.Aktidoszak_id != 0)
                                        {
                                            // Base parameters are downloaded for the current
                                            // calendar year taken from the clock, not for the
                                            // selected period's year.
                                            if (!dp.DownloadAlapParFromServer(DateTime.Now.Year, ref hiba))
                                            {
                                                MessageBox.Show(hiba);
                                            }
                                            Mouse.OverrideCursor = null;
                                        }
                                    }
                                }
                                // Runs after both branches, so the pension status conversion
                                // happens for demo and registered copies alike. A failure is only
                                // reported, and the company stays open.
                                if (!dp.NyugdijStatuszConvert(ref hiba))
                                {
                                    Mouse.OverrideCursor = null;
                                    MessageBox.Show(this, "Hiba történt a nyugdíjas státuszok tárolása közben:" + Environment.NewLine + hiba , "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                }
                            }
                        }
                        // With no periods defined, the parameter tree opens at node T003 so one
                        // can be created. The period list is then reloaded.
                        if ((comboBoxidoszak.ItemsSource as List<idoszakwidthparams>).Count == 0)
                        {
                            berdotnet.parameterek.treeparam datok1 = new berdotnet.parameterek.treeparam();
                            datok1.Owner = this;
                            datok1.Name = "treeparam";
                            datok1.akttreeitem = "T003";
                            datok1.ShowDialog();
                            IdoszakToDrpdown();
                        }
                    }
                    else
                    {
                        f01b_Click(sender, null);
                    }
                }
                Valtozokkiir();
                MenuEnable();
            }
        }
        /// <summary>
        /// Resets the program variables to their initial state and refreshes the labels and menu,
        /// which closes the company from the window's point of view.
        /// </summary>
        private void f01b_Click(object sender, RoutedEventArgs e)
        {
            prgvar.Programvaltozokalapraallit();
            Valtozokkiir();
            MenuEnable();
        }
        /// <summary>
        /// ShowDialog blocks, so BackupWind_Closed runs before this method returns.
        /// </summary>
        private void f50007_Click(object sender, RoutedEventArgs e)
        {
            berdotnet.nyitowindows.wind_backup wind = new berdotnet.nyitowindows.wind_backup();
            wind.Owner = this;
            wind.Name = "backup";
            wind.Closed += BackupWind_Closed;
            wind.ShowDialog();
        }
        /// <summary>
        /// Unsubscribes itself and reloads the period list, so the combo box reflects whatever the
        /// backup dialog left in the data.
        /// </summary>
        private void BackupWind_Closed(object sender, EventArgs e)
        {
            var wind = (sender as berdotnet.nyitowindows.wind_backup);
            if (wind != null)
            {
                wind.Closed -= BackupWind_Closed;
                IdoszakToDrpdown();
            }
        }
        private void f02_Click(object sender, RoutedEventArgs e)
        {
            // Ends the whole application, not just this window.
            Application.Current.Shutdown();
        }
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        { 
            string str = "https://vendor.example/berdotnet_tudasbazis.html";
            // Opens the knowledge base page through the shell's default browser.
            Process.Start(str);
        }
        private void btn_torzs_Click(object sender, RoutedEventArgs e)
        {
            // The `&&` short-circuits. If a treetorzsek window exists it is activated and the
            // employee tree is not looked up. Otherwise an open treedolgozok window is activated
            // instead. The master-data tree opens only when neither is present.
            if (!Vanilyenablak("treetorzsek") && !Vanilyenablak("treedolgozok"))
            {
                berdotnet.torzsek.treetorzsek datok = new berdotnet.torzsek.treetorzsek();
                datok.Owner = this;
                datok.Name = "treetorzsek";
                datok.ShowDialog();
            }
        }
        private void buttonparam_Click(object sender, RoutedEventArgs e)
        {
            // Blocked while an employee tree is open, just like the master-data tree. After the
            // dialog closes, the period list is reloaded, since the dialog opens at node T003.
            if (!Vanilyenablak("treeparam") && !Vanilyenablak("treedolgozok"))
            {
                berdotnet.parameterek.treeparam datok = new berdotnet.parameterek.treeparam();
                datok.Owner = this;
                datok.Name = "treeparam";
                datok.akttreeitem = "T003";
                datok.ShowDialog();
                IdoszakToDrpdown();
            }
        }
        private void btn_dolgozok_Click(object sender, RoutedEventArgs e)
        {
            if (!Vanilyenablak("treedolgozok"))
            {
                berdotnet.tools.xml_parameterek prf = new berdotnet.tools.xml_parameterek();
                // Reads the employee-tree filter from workstation parameters, defaulting to "1". A
                // stored value that is not a number within short range makes Convert.ToInt16
                // throw.
                short param = Convert.ToInt16(prf.Munkaallomas_Paramread("TreeDolgozokSzures", "1"));
                // The using block disposes the tree window once its modal dialog has closed.
                using (var datok = new treedolgozok(param))
                {
                    datok.Owner = this;
                    datok.Name = "treedolgozok";
                    datok.ShowDialog();
                }
            }
        }
        private void btn_muvelet_Click(object sender, RoutedEventArgs e)
        {
            if (!Vanilyenablak("treemuveletek"))
            {
                using (var datok = new berdotnet.muveletek.treemuveletek())
                {
                    datok.Owner = this;
                    datok.Name = "treemuveletek";
                    datok.ShowDialog();
                }
            }
        }
        private void btn_lista_Click(object sender, RoutedEventArgs e)
        {
            if (!Vanilyenablak("treelistak"))
            {
                using (var datok = new berdotnet.listak.treelistak())
                {
                    datok.Owner = this;
                    datok.Name = "treelistak";
                    datok.ShowDialog();
                }
            }
        }
        private void btn_evdevio_Click(object sender, RoutedEventArgs e)
        {
            if (!Vanilyenablak("treeevdevio"))
            {
                using (var datok = new berdotnet.evdevioaltatas.treeevdevio())
                {
                    datok.Owner = this;
                    datok.Name = "treeevdevio";
                    datok.ShowDialog();
                }
            }
        }
        private void Window_Closed(object sender, EventArgs e)
        {
            // Closing the main window shuts down the application, which also closes any other
            // windows still open.
            Application.Current.Shutdown();
        }
    }
}
