/*
 * Shows one EditableSzfejRecord for one employee and employment record, lets the user switch
 * between tabs chosen in a tree view, and recalculates the header's rows through a shared
 * expression evaluator. The constructor loads settings and fills the BerKifejezesParameter
 * m_BerPar that every calculation reads and writes. It also registers three interpreters on
 * m_KifKiert and, for a new header, transfers and evaluates the starting rows at once.
 * EditAblakHozzaAd rebuilds the single child of the st panel from akttreeitem and wires that
 * control's buttons back to handlers here, which switch Edital or set m_Modositott. Atszamol,
 * KeziAtszamol and the Closed handlers of the deduction popups all end in KiertekelMind or
 * KiertekelKezi, which evaluate the rows in repeated passes, clamp and round each value, and write
 * back only when no row failed. Window size, state and the OsszesJogcim choice are saved when the
 * window closes and restored when it next opens.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using KifejezesKiertekeloLib;
using BerKifejezesKiertekelo;
using berdotnet.tools;

namespace berdotnet.dolgozok
{
    /// <summary>
    /// Interaction logic for SzamfejtesWindow.xaml
    /// </summary>
    public partial class SzamfejtesWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// The employee and employment records passed to the constructor. m_DolgAlkRecord supplies
        /// the ids that m_BerPar and several child controls are built with.
        /// </summary>
        private EditableDolgozoRecord m_DolgozoRecord;
        private EditableDolgAlkRecord m_DolgAlkRecord;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Name of the tree item whose tab is shown. Window_Loaded selects the item with this name,
        /// so a caller can set it before the window loads to open another tab.
        /// treeView_SelectedItemChanged overwrites it on each selection, and EditAblakHozzaAd
        /// switches on it.
        /// </summary>
        public string akttreeitem = "T0100";

        private EditableSzfejRecord m_SzfejRecord=null;
        /// <summary>
        /// Edit mode of the current tab. It is passed into each new wind_szamfejtessorok, forces
        /// Modosithat to false, and makes Window_Closing refuse to close until it is false again.
        /// </summary>
        private bool m_Edital = false;
        private bool m_Modosithat=true;
        /// <summary>
        /// How many rows the item list shows, passed to every wind_szamfejtessorok. It starts at 1,
        /// is replaced by the per-user list 1001 setting in the constructor, and is written back to
        /// that setting in Window_Closing.
        /// </summary>
        private short m_OsszesJogcim=1;
        private bool m_JogcimLapSelected=true;
        private bool m_LetiltasLapSelected = false;
        private bool m_IdoadatSelected = false;
        private bool m_LakhatasLapSelected = false;
        /// <summary>
        /// Current row and sort order of the item list, kept from its CurrentChanged and combo
        /// events so that a rebuilt list is created with the same row and order.
        /// </summary>
        private EditableSzamsorRecord m_AktSzamsor=null;
        private Int16 m_SzamsorSorrend=0;
        private bool m_VanLetiltasDolgozohoz=false;
        private bool m_VanLakhatasDolgozohoz = false;

        /// <summary>
        /// Set when rows were stored or time data changed. Window_Closed then offers a
        /// recalculation for headers that are not Kezi. Nothing in this window resets it.
        /// </summary>
        private bool m_Modositott=false;

        private bool m_CsoportosbolHivtak = false;

        /// <summary>
        /// Set just before the recalculation started from Window_Closed, so that Atszamol does not
        /// make the closing window the owner of its error window.
        /// </summary>
        private bool m_Bezart = false;

        /// <summary>
        /// The evaluator and its parameter object live as long as the window. The interpreters
        /// registered on m_KifKiert hold m_BerPar, and KiertekelMind and KiertekelKezi store each
        /// pass's values in m_BerPar's helper rows.
        /// </summary>
        private KifejezesKiertekelo m_KifKiert=null;
        private BerKifejezesParameter m_BerPar = null;

        /// <summary>
        /// Number of full evaluation passes over the rows. The constructor takes it from
        /// prgvar.AltPar.SzamfejtIsm and uses 12 when that setting is 0.
        /// </summary>
        private int m_SzamfejtesIsmetles = 12;


        private List<BerKifejezesParameter.ParameterKiertekelovel> m_ParameterSorok=null;

        /// <summary>
        /// Filled by JogtipTolt and published through the static
        /// EditableSzamsorRecord.MegjelTipusok, so every row object sees the list of the window
        /// that loaded it last.
        /// </summary>
        private List<EditableJogtipRecord> m_JogtipMegjel = new List<EditableJogtipRecord>();

        private bool m_NaptarPopupVisible = false;

        wind_naptar naptarwind = null;

        private berdataprovider dbclient = null;

        /// <summary>
        /// Counts successful recalculations in this window. Atszamol uses it so that a new header,
        /// once recalculated here, gets the deduction check on later runs.
        /// </summary>
        int AtszamolBb = 0;

        /// <summary>
        /// Deduction record that was last current in the deduction list. It is kept after the tab
        /// is left, and ButtonModosit and ButtonKivalaszt act on it.
        /// </summary>
        private EditableDolgLevontLetiltRecord m_aktdolglevontletilt = null;

        /// <summary>
        /// Filled by IdokeretIdoszakban in the constructor. If that call throws, the defaults false
        /// and true stay.
        /// </summary>
        private bool m_VanIdokeretIdoszakban = false;
        private bool m_VanNemIdokeretIdoszakban = true;

        /// <summary>
        /// The child control that the Alt shortcuts forward to. EditAblakHozzaAd sets it only for
        /// the item lists, wind_mfelb and wind_idoadatNormal. On other tabs it stays null, so those
        /// shortcuts do nothing there.
        /// </summary>
        private UserControl aktusercontrol = null;

        /// <summary>
        /// Per-user settings of list 1001. They are read in the constructor and written back with
        /// the current OsszesJogcim in Window_Closing.
        /// </summary>
        ListaParameter lp = new ListaParameter();

        /// <summary>
        /// Codes of calculated rows whose KezinelAtszamol box was cleared in a Kezi header. The
        /// list survives panel rebuilds, is applied again to each new item list, and KiertekelKezi
        /// skips every code in it.
        /// </summary>
        List<string> NemAtszamolando = new List<string>();

        /// <summary>
        /// Group numbers of the visible item tabs, loaded in the constructor. Each T01xxElerheto
        /// property checks one number. The list stays empty if the constructor returns early.
        /// </summary>
        List<short> LathatoFulek = new List<short>();

        /// <summary>
        /// Expects KivalSzamfejt to have ElszKezd and ElszVeg set, because their .Value is read
        /// without a check and reading .Value on an empty nullable throws. JogtipTolt runs before
        /// any row list exists. m_BerPar is filled and its interpreters registered before the first
        /// evaluation of a new header.
        /// </summary>
        public SzamfejtesWindow(berdataprovider DBClient, EditableDolgozoRecord DolgRec,EditableDolgAlkRecord DolgAlkRec, EditableSzfejRecord KivalSzamfejt)
        {
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;
            dbclient.AltparKiolvas();

            //jogcimlistát feltöltjük
            JogtipTolt();

            m_SzamfejtesIsmetles = prgvar.AltPar.SzamfejtIsm;
            // Example: a SzamfejtIsm of 0 gives 12, so KiertekelMind runs passes 0 to 11 and then
            // a conditional pass 12.
            if (m_SzamfejtesIsmetles == 0) m_SzamfejtesIsmetles = 12;


            naptarwind = new wind_naptar(dbclient);

            m_SzfejRecord = KivalSzamfejt;
            m_DolgozoRecord = DolgRec;
            m_DolgAlkRecord = DolgAlkRec;

            // Reads the saved list 1001 settings of the current user account. When none exist,
            // OsszesJogcim stays 1. When the saved value is 0 and SegedSorokLatszanak is 0, it is
            // raised to 1.
            Berlistapar berlistapar = dbclient.GetBerListaParam(1001, null, prgvar.Aktuseradat.accnev);
            if (berlistapar != null)
            {
                lp = dbclient.BerListaParamXmlbol(berlistapar.param);
                m_OsszesJogcim = lp.OsszesJogcim;
                if (prgvar.CegAltPar.SegedSorokLatszanak==0 && m_OsszesJogcim == 0)
                {
                    m_OsszesJogcim=1;
                }
            }

            // Any exception from the period check is swallowed, which leaves
            // m_VanIdokeretIdoszakban false and m_VanNemIdokeretIdoszakban true.
            try
            {
            dbclient.IdokeretIdoszakban(DolgAlkRec.DolgAlkId, m_SzfejRecord.ElszKezd.Value, m_SzfejRecord.ElszVeg.Value, ref m_VanIdokeretIdoszakban,ref m_VanNemIdokeretIdoszakban);
            }
            catch
            {

            }


            // m_BerPar carries the employment, the employee code and the period that every formula
            // is evaluated against. Datumtol and Datumig come from the header's ElszKezd and
            // ElszVeg, and Szamfejtdat from its FejDatum.
            m_BerPar = new BerKifejezesParameter(dbclient);
            
            //a BerPar objektum feltöltése
            m_BerPar.DolgAlkId = m_DolgAlkRecord.DolgAlkId;
            m_BerPar.DolgKod = m_DolgAlkRecord.DolgKod;
            m_BerPar.AlkKapcs = m_DolgAlkRecord.AlkKapcs;
            m_BerPar.Szamfejtdat = m_SzfejRecord.FejDatum;
            m_BerPar.Datumig= m_SzfejRecord.ElszVeg.Value;
            m_BerPar.Datumtol = m_SzfejRecord.ElszKezd.Value;
            m_BerPar.HokoziSzamfejtes = m_SzfejRecord.SzfejMod;

            //szamfejtes (vagy hoki szamfejtes)
            m_BerPar.KepletTipus=0;

            // All three interpreters are built with the same m_BerPar instance. m_BerPar is a
            // reference type, since it starts as null, so later changes to it, as in Atszamol, are
            // seen by every evaluation through m_KifKiert.
            m_KifKiert = new KifejezesKiertekelo(true);
            m_KifKiert.ErtelmezoRegisztralas(new BerFunkcioErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerNevErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerOtherTokenErtelmezo(m_BerPar));

            m_BerPar.GlobalisValtozoTolt();
            m_BerPar.DolgozoKellLakhatasiTamogatas(m_DolgozoRecord.DolgKod);



            // These two flags back VanletiltasDolgozohoz and VanLakhatasDolgozohoz. The second one
            // is looked up by the header's employment id and date.
            m_VanLetiltasDolgozohoz=dbclient.VanDolgLetiltDolgozohoz(m_DolgozoRecord.DolgKod);
            m_VanLakhatasDolgozohoz = dbclient.VanLakhatasiDolgalkhozEvben(m_SzfejRecord.DolgAlkId, m_SzfejRecord.FejDatum);


            //ha szukseges akkor a devizaarfolyamok kerulnek betoltesre, amelyek az arfolyamdatumhoz (ellenorzesi datum tulajdonsag) tartoznak
            if(prgvar.CegAltPar.VanDevizasDolgozo==1 || prgvar.CegAltPar.RogzitEUOrat==1)
            {
                // Exchange rates for the header date are loaded only when VanDevizasDolgozo or
                // RogzitEUOrat is 1.
                m_BerPar.DevizaArfolyamok = dbclient.Getarfolyamok(m_SzfejRecord.FejDatum); 
            }


            // A newly created header is filled at once: SzelokeszAttolt and IdoadatPotlekAttolt
            // run, the helper rows are written back and saved, and then every row is evaluated
            // with type 2. A failed save shows its message and returns from the constructor before
            // the tab list, the calendar and the Deactivated handler are set up.
            if (KivalSzamfejt.UjSzfej)
            {
                m_BerPar.SzelokeszAttolt();


                //ha egy ujonnan letrehozott szamfejtes, akkor az idoadatokat is at kell tolteni
                m_BerPar.IdoadatPotlekAttolt();

                m_BerPar.DolgAlkSzamsorSegedVisszaIr();


                string Uzenet="";
                if (!m_BerPar.SaveChanges(out Uzenet))
                {
                    MessageBox.Show("Hiba történt a számfejtés létrehozása közben!" + System.Environment.NewLine + Uzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }

                List<string> uzenetek = new List<string>();
                bool voltletiltashiba = false;
                // Evaluation failures here do not stop the window from opening. Their messages go
                // to a separate, non-modal error window.
                if (!KiertekelMind(2, false, ref uzenetek, ref voltletiltashiba))
                {
                    Mouse.OverrideCursor = null;
                    HibauzWindow HibaU = new HibauzWindow();
                    HibaU.Owner = this;
                    HibaU.Height = 400;
                    HibaU.WindowTitle = "Nem sikerült a számolt, de módosítható jogcímeket feltölteni";
                    HibaU.Hibauzenetek = uzenetek;
                    HibaU.Show();
                }
            }


            // Which item tabs are visible depends on the header year and the employment's AlkAzon.
            LathatoFulek=dbclient.GetSzamfejtFulek(m_SzfejRecord.FejDatum.Year,m_DolgAlkRecord.AlkAzon);


            // The calendar control opens on the year and month in which the accounting period
            // starts.
            naptarwind.KivalasztottEv = m_SzfejRecord.ElszKezd.Value.Year;
            naptarwind.KivalasztottHonap = Convert.ToInt16(m_SzfejRecord.ElszKezd.Value.Month);
            stn.Children.Add(naptarwind);

            // Hides the calendar popup whenever the application loses focus. The Closed handler
            // removes it again. A new delegate made from the same instance and method compares
            // equal to the one added, so the removal matches it.
            Application.Current.Deactivated += new EventHandler(Current_Deactivated);
            this.Closed += (s, e) => Application.Current.Deactivated -= new EventHandler(Current_Deactivated);

        }
        
        private void Current_Deactivated(object sender, EventArgs e)
        {
            NaptarPopupVisible = false;
        }

                  
        /// <summary>
        /// Restores the saved size, position and state of this window. Each read passes the current
        /// value along with the key.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            //ablak megnyitásakor a paraméterek beállítása
            berdotnet.tools.xml_parameterek parameterek = new xml_parameterek();

            (sender as Window).Height = Convert.ToDouble(parameterek.Munkaallomas_Paramread("SzamfejtWindowHeight", (sender as Window).Height.ToString()));
            (sender as Window).Width = Convert.ToDouble(parameterek.Munkaallomas_Paramread("SzamfejtWindowWidth", (sender as Window).Width.ToString()));
            (sender as Window).Top = Convert.ToDouble(parameterek.Munkaallomas_Paramread("SzamfejtWindowTop", (sender as Window).Top.ToString()));
            (sender as Window).Left = Convert.ToDouble(parameterek.Munkaallomas_Paramread("SzamfejtWindowLeft", (sender as Window).Left.ToString()));

            // The state is stored as a number: Normal is 0, Minimized is 1 and any other state is
            // 2. A stored number other than 0, 1 or 2 leaves the state unchanged.
            Int32 value = (sender as Window).WindowState== WindowState.Normal ? 0 : (sender as Window).WindowState== WindowState.Minimized ? 1 : 2;
            value = Convert.ToInt32(parameterek.Munkaallomas_Paramread("SzamfejtWindowState", value.ToString()));

            switch (value)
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
                default:
                    break;
            }

            // Looks for akttreeitem among the top-level items and their direct children only. A
            // matching child is selected and its parent expanded. Deeper items are not searched.
            foreach (TreeViewItem item in treeView.Items)
            {
                if (item.Name == akttreeitem)
                {
                    item.IsSelected = true;
                    item.IsExpanded = true;
                }
                else
                {
                    foreach (TreeViewItem itemAlmenu in item.Items)
                    {
                        if (itemAlmenu.Name == akttreeitem)
                        {
                            itemAlmenu.IsSelected = true;
                            item.IsExpanded = true;
                        }
                    }
                }
            }


            treeView.Focus();
        }



        
        

        public bool CsoportosbolHivtak
        {
            set
            {
                m_CsoportosbolHivtak = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("CsoportosbolHivtak"));
            }
            get { return m_CsoportosbolHivtak; }
        }


        /// <summary>
        /// Runs after Window_Closing has let the close go ahead. MfelbontAtszamol runs on every
        /// close. Then, for a header that is not Kezi and was marked modified, the user can start a
        /// full Atszamol before the geometry is saved.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            string uzenet = string.Empty;
            if (!dbclient.MfelbontAtszamol(m_SzfejRecord.DolgAlkId, m_SzfejRecord.FejDatum, out uzenet))
            {
                MessageBox.Show("Hiba történt a munkaszámos felbontás átszámolása közben" + System.Environment.NewLine + uzenet, "Hiba", MessageBoxButton.OK,MessageBoxImage.Hand);
            }

            if (m_Modositott && (!SzfejRecord.Kezi))
            {
                if (MessageBox.Show("Kilépés előtt szeretné újraszámoltatni a számfejtést?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    m_Bezart = true;
                    Atszamol();
                }
            }


            //ablak bezárásakor a paraméterek letárolása
            berdotnet.tools.xml_parameterek parameterek = new xml_parameterek();

            parameterek.Munkaallomas_ParamModi("SzamfejtWindowHeight", (sender as Window).Height.ToString());
            parameterek.Munkaallomas_ParamModi("SzamfejtWindowWidth", (sender as Window).Width.ToString());
            parameterek.Munkaallomas_ParamModi("SzamfejtWindowTop", (sender as Window).Top.ToString());
            parameterek.Munkaallomas_ParamModi("SzamfejtWindowLeft", (sender as Window).Left.ToString());

            // Uses the same 0/1/2 state encoding that Window_Loaded reads back.
            Int32 value = (sender as Window).WindowState == WindowState.Normal ? 0 : (sender as Window).WindowState == WindowState.Minimized ? 1 : 2;
            parameterek.Munkaallomas_ParamModi("SzamfejtWindowState", value.ToString());


            Application.Current.MainWindow.Focus();
        }

        public EditableDolgozoRecord DolgozoRecord
        {
            get { return m_DolgozoRecord; }

            set
            {
                m_DolgozoRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgozoRecord"));
            }
        }

        public EditableDolgAlkRecord DolgAlkRecord
        {
            get { return m_DolgAlkRecord; }

            set
            {
                m_DolgAlkRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgAlkRecord"));
            }
        }

        public EditableSzfejRecord SzfejRecord
        {
            get { return m_SzfejRecord; }

            set
            {
                m_SzfejRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SzfejRecord"));
            }
        }

        public bool VanNemIdokeretIdoszakban
        {
            get
            {
                return m_VanNemIdokeretIdoszakban;
            }
        }

        /// <summary>
        /// Also raises Modosithat, since that getter depends on m_Edital.
        /// </summary>
        public bool Edital
        {
            get { return m_Edital; }

            set
            {
                m_Edital = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Edital"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Modosithat"));
                }
            }
        }

        /// <summary>
        /// A real change rebuilds the current tab with the new row count. Setting the same value
        /// does nothing.
        /// </summary>
        public short OsszesJogcim
        {
            get { return m_OsszesJogcim; }

            set
            {
                if (m_OsszesJogcim == value) return;
                m_OsszesJogcim = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("OsszesJogcim"));
                }

                EditAblakHozzaAd(false);
            }

        }

        /// <summary>
        /// Static, and reads prgvar on each get: it returns the extended filter list when
        /// SegedSorokLatszanak is not 0 and the basic one otherwise.
        /// </summary>
        public static ObservableCollection<KodTablaClass> JogcimSzuresek
        {
            get
            {
                if (prgvar.CegAltPar.SegedSorokLatszanak == 0)
                    return prgvar.JogcimSzuresek;
                else
                    return prgvar.JogcimSzuresekBovitett;
            }
        }


        public bool JogcimLapSelected
        {
            get { return m_JogcimLapSelected; }

            set
            {
                if (m_JogcimLapSelected == value) return;
                m_JogcimLapSelected = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("JogcimLapSelected"));
                }
            }
        }


        public Boolean Kezi
        {
            get
            {
                return m_SzfejRecord.Kezi;
            }
        }

        public Boolean Attoltott
        {
            get
            {
                return m_SzfejRecord.Attoltott;
            }
        }

        /// <summary>
        /// True when the header was not transferred or is Kezi. It is false only for a transferred
        /// header that is not Kezi.
        /// </summary>
        public Boolean NemAttoltottVagyKezi
        {
            get
            {
                return ((!m_SzfejRecord.Attoltott)||m_SzfejRecord.Kezi);
            }
        }

        public bool LetiltasLapSelected
        {
            get { return m_LetiltasLapSelected; }

            set
            {
                if (m_LetiltasLapSelected == value) return;
                m_LetiltasLapSelected = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("LetiltasLapSelected"));
                }
            }
        }

        public bool LakhatasLapSelected
        {
            get { return m_LakhatasLapSelected; }

            set
            {
                if (m_LakhatasLapSelected == value) return;
                m_LakhatasLapSelected = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("LakhatasLapSelected"));
                }
            }
        }


        public bool IdoadatSelected
        {
            get { return m_IdoadatSelected; }

            set
            {
                if (m_IdoadatSelected == value) return;
                m_IdoadatSelected = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IdoadatSelected"));
                }
            }
        }


        /// <summary>
        /// Reads false while a tab is being edited, even if the tab itself allows changes.
        /// EditAblakHozzaAd sets the stored part for each tab.
        /// </summary>
        public bool Modosithat
        {
            get { return m_Modosithat && !m_Edital; }
            set
            {
                if (m_Modosithat == value) return;

                m_Modosithat = value;
                PropertyChanged(this, new PropertyChangedEventArgs("Modosithat"));
            }
        }


        public bool VanletiltasDolgozohoz
        {
            get
            {
                return m_VanLetiltasDolgozohoz;
            }
        }
        public bool VanLakhatasDolgozohoz
        {
            get
            {
                return m_VanLakhatasDolgozohoz;
            }
        }


        /// <summary>
        /// These day counts are computed by m_BerPar on every read and are not cached here.
        /// </summary>
        public int Munkanap
        {
            get
            {
                return m_BerPar.GetLedolgozhatoMunkanapokSzama();
            }
        }

        public int Pihenonap
        {
            get
            {
                return m_BerPar.GetSzombatVasarnapokSzama();
            }
        }

        public int MunkaszunetiNapMunkanap
        {
            get
            {
                return m_BerPar.GetUnnepnapokSzama();
            }
        }
        public int MunkaszunetiNapHetvege
        {
            get
            {
                return m_BerPar.GetSzombvasUnnepnapokSzama();
            }
        }


        /// <summary>
        /// Rebuilds the panel for the newly selected tree item under a wait cursor. akttreeitem
        /// still holds the previous tab when the T0600 check runs. So when the time-data tab is
        /// left, the header is read again, and if its fej_hibasszamfejt is 1 the window is marked
        /// modified, the time-data variables in m_BerPar are cleared and the user is told to
        /// recalculate.
        /// </summary>
        private void treeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {


            using (new StackedCursorOverride(Cursors.Wait))
            {

                st.Children.Clear();


                //a különböző fulekre való áttterés esetén a számfejtésfejben tárolt érték ellenőrzése
                if (akttreeitem == "T0600")
                {
                    Szfej w = dbclient.GetSzfej(m_SzfejRecord.DolgAlkId, m_SzfejRecord.FejDatum);
                    if (w.fej_hibasszamfejt == 1)
                    {
                        m_Modositott = true;
                        //kell számoltatni
                        m_BerPar.IdoAdatValtozoUrit();

                        MessageBox.Show("Módosultak az időadatok, kérem számoltassa újra a számfejtést!", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);

                    }
                }




                // The new name decides which control EditAblakHozzaAd builds.
                akttreeitem = ((sender as TreeView).SelectedItem as TreeViewItem).Name;
                EditAblakHozzaAd(false);
            }
        }

        /// <summary>
        /// Leaves edit mode without marking the header modified and rebuilds the list, which is
        /// then created with edit mode off.
        /// </summary>
        private void JogcimEditalasVege_Click(object sender, RoutedEventArgs e)
        {
            Edital = false;
            EditAblakHozzaAd(false);
        }

        /// <summary>
        /// Same as JogcimEditalasVege_Click but also sets m_Modositott, so closing the window
        /// offers a recalculation.
        /// </summary>
        private void JogcimEditalasVegeTarolassal_Click(object sender, RoutedEventArgs e)
        {
            m_Modositott = true;

            Edital = false;
            EditAblakHozzaAd(false);
        }


        /// <summary>
        /// A null current item is ignored, so m_AktSzamsor keeps the last row that was current.
        /// </summary>
        private void SzamsorRecords_CurrentChanged(object sender, EventArgs e)
        {
            if ((sender as ICollectionView).CurrentItem != null)
            {
                m_AktSzamsor = (EditableSzamsorRecord)(sender as ICollectionView).CurrentItem;
            }
        }


        /// <summary>
        /// Stores the chosen sort order as Int16. The combo's SelectedValue must hold a boxed
        /// Int16, because unboxing to any other type throws.
        /// </summary>
        private void SzamsorsorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender != null)
            {
                ComboBox cb = sender as ComboBox;
                if (cb.SelectedValue != null)
                {
                    m_SzamsorSorrend = (Int16)cb.SelectedValue;
                }
            }
        }




        /// <summary>
        /// Replaces the single child of st with the control for akttreeitem. In a Kezi header it
        /// first copies the KezinelAtszamol boxes of a displayed item list into NemAtszamolando. It
        /// then disposes every IDisposable child, clears the panel, and builds, wires and adds the
        /// new control. vegere goes only to the item lists; the recalculation paths pass true.
        /// </summary>
        private void EditAblakHozzaAd(bool vegere)
        {

    

            //ha kezi akkor ellenorizzuk hogy kezinel-atszamol lett-e modositva, ha igen akkor hozzaadonsk vagy torlunk egyet annak
            //megfeleloen a NemAtszamolando listaban.

            if (Kezi)
            {

                // Only calculated rows (Szamolt) are tracked. Example: row A with its box cleared
                // is added, and row B with its box set is removed if it was listed. Rows that are
                // not calculated are left as they are.
                if(st.Children!=null && st.Children.Count==1 && st.Children[0] is wind_szamfejtessorok)
                {
                    wind_szamfejtessorok wind_szs = (st.Children[0] as wind_szamfejtessorok);

                    foreach (EditableSzamsorRecord sor in wind_szs.SzamsorRecords)
                    {
                        if (sor.Szamolt)
                        {
                            if (!sor.KezinelAtszamol)
                            {
                                if (!NemAtszamolando.Contains(sor.JogcimKod))
                                {
                                    NemAtszamolando.Add(sor.JogcimKod);
                                }
                            }
                            else if(sor.KezinelAtszamol)
                            {
                                if (NemAtszamolando.Contains(sor.JogcimKod))
                                {
                                    NemAtszamolando.Remove(sor.JogcimKod);
                                }
                            }
                        }
                    }
                }
                
            }

            // Children are disposed before the panel is cleared, so any control that implements
            // IDisposable gets the call before it is dropped.
            if(st.Children!=null && st.Children.Count > 0)
            {
                foreach( object child in st.Children)
                {
                    if (child is IDisposable) (child as IDisposable).Dispose();
                }
            }

            // Reset here; each case that should receive Alt shortcuts sets it again.
            aktusercontrol = null;
            st.Children.Clear();

            switch (akttreeitem)
            {
                // T0100 shows all rows by passing group -1. Each case also sets the four page
                // flags and Modosithat for the new tab.
                case "T0100":
                    Modosithat = true;
                    JogcimLapSelected = true;
                    LetiltasLapSelected = false;
                    IdoadatSelected = false;
                    LakhatasLapSelected = false;

                    wind_szamfejtessorok wind3 = new wind_szamfejtessorok(dbclient,m_SzfejRecord, m_AktSzamsor, m_Edital, m_SzamsorSorrend, -1,m_BerPar,m_OsszesJogcim,m_KifKiert,vegere);

                    
                    //NemAtszamolando

                    if (Kezi)
                    {
                        // In a Kezi header, rows listed in NemAtszamolando are shown with
                        // KezinelAtszamol cleared, so the user's choice survives the rebuild.
                        foreach (EditableSzamsorRecord sor in wind3.SzamsorRecords)
                        {
                            if (NemAtszamolando.Contains(sor.JogcimKod))
                            {
                                sor.KezinelAtszamol = false;
                            }
                        }
                    }

                    // The new list is wired to this window. Tarol ends editing and marks the
                    // header modified, Megsem only ends editing, and the current row and sort
                    // order are tracked for the next rebuild.
                    wind3.TarolButton.Click += new RoutedEventHandler(JogcimEditalasVegeTarolassal_Click);
                    wind3.MegsemButton.Click += new RoutedEventHandler(JogcimEditalasVege_Click);
                    wind3.SzamsorRecords.CurrentChanged += new EventHandler(SzamsorRecords_CurrentChanged);
                    wind3.sorrendCombo.SelectionChanged += new SelectionChangedEventHandler(SzamsorsorrendCombo_SelectionChanged);

                    st.Children.Add(wind3);

                    aktusercontrol = wind3;
                    
                    break;

                case "T0101":
                case "T0102":
                case "T0103":
                case "T0104":
                case "T0105":
                case "T0106":
                case "T0107":
                case "T0108":
                case "T0109":
                case "T0110":
                case "T0111":
                case "T0112":
                case "T0113":
                case "T0114":
                case "T0115":
                case "T0116":
                case "T0117":
                case "T0118":
                case "T0119":
                case "T0120":
                case "T0121":
                case "T0122":
                case "T0123":
                case "T0124":

                    // The group number is the last two characters of the item name. For example,
                    // T0107 gives "07" and so group 7, and T0124 gives 24. LathatoFulek and the
                    // T01xxElerheto properties use the same numbers.
                    Int16 csoport = Convert.ToInt16(akttreeitem.Substring(3, 2));
                    JogcimLapSelected = true;
                    Modosithat = true;
                    LetiltasLapSelected = false;
                    IdoadatSelected = false;
                    LakhatasLapSelected = false;

                    



                    // Same as the T0100 list but limited to the parsed group.
                    wind_szamfejtessorok wind = new wind_szamfejtessorok(dbclient,m_SzfejRecord, m_AktSzamsor, m_Edital, m_SzamsorSorrend, csoport,m_BerPar,m_OsszesJogcim,m_KifKiert,vegere);


                    if (Kezi)
                    {
                        foreach (EditableSzamsorRecord sor in wind.SzamsorRecords)
                        {
                            if (NemAtszamolando.Contains(sor.JogcimKod))
                            {
                                sor.KezinelAtszamol = false;
                            }
                        }
                    }




                    wind.TarolButton.Click += new RoutedEventHandler(JogcimEditalasVegeTarolassal_Click);
                    wind.MegsemButton.Click += new RoutedEventHandler(JogcimEditalasVege_Click);
                    wind.SzamsorRecords.CurrentChanged += new EventHandler(SzamsorRecords_CurrentChanged);
                    wind.sorrendCombo.SelectionChanged += new SelectionChangedEventHandler(SzamsorsorrendCombo_SelectionChanged);

                    st.Children.Add(wind);

                    aktusercontrol = wind;


                    break;

                case "T0400":

                    JogcimLapSelected = false;
                    LetiltasLapSelected = false;
                    IdoadatSelected = false;
                    LakhatasLapSelected = false;
                    Modosithat = false;

                    // The wind_mfelb buttons switch Edital: new and modify start editing, while
                    // store, delete and cancel end it. Each of these handlers detaches itself from
                    // its button after one click.
                    wind_mfelb wind2 = new wind_mfelb(dbclient,m_SzfejRecord.DolgAlkId,m_SzfejRecord.FejDatum);


                    wind2.TarolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                    wind2.TorolButton.Click += new RoutedEventHandler(EditalasVege_Click);
                    wind2.MegsemButton.Click += new RoutedEventHandler(EditalasVege_Click);
                    wind2.UjMfelbButton.Click += new RoutedEventHandler(EditalasKezd_Click);
                    wind2.ModositButton.Click += new RoutedEventHandler(EditalasKezd_Click);

                    st.Children.Add(wind2);

                    aktusercontrol = wind2;

                    break;

                case "T0500":
                    JogcimLapSelected = false;
                    LetiltasLapSelected = true;
                    IdoadatSelected = false;
                    LakhatasLapSelected = false;
                    Modosithat = true;

                    wind_szamfejtlevontletilt wind4 = new wind_szamfejtlevontletilt(dbclient,m_SzfejRecord.DolgAlkId,m_SzfejRecord.FejDatum);

                    // Takes the list's current record right away, so ButtonModosit and
                    // ButtonKivalaszt have a record before the user moves in the list.
                    if (wind4.DolgLevontLetiltRecords.CurrentItem != null)
                    {
                        m_aktdolglevontletilt=(EditableDolgLevontLetiltRecord)wind4.DolgLevontLetiltRecords.CurrentItem;
                    }

                    wind4.DolgLevontLetiltRecords.CurrentChanged += new EventHandler(DolgLevontLetiltRecords_CurrentChanged);


                    // aktusercontrol stays null for this tab and for the T0800 and T0700 tabs, so
                    // no Alt shortcut reaches them.
                    st.Children.Add(wind4);
                    break;

                case "T0800":
                    JogcimLapSelected = false;
                    LetiltasLapSelected = false;
                    IdoadatSelected = false;
                    LakhatasLapSelected = true;
                    Modosithat = false;

                    wind_lakhatasszamfejteshez wind5 = new wind_lakhatasszamfejteshez(dbclient,m_SzfejRecord.DolgAlkId,m_SzfejRecord.FejDatum);

                    st.Children.Add(wind5);
                    break;



                case "T0600":
                    JogcimLapSelected = false;
                    LetiltasLapSelected = false;
                    Modosithat = false;
                    IdoadatSelected = true;
                    LakhatasLapSelected = false;


                    //ha jelenleg efogl-os akkor efogl-os számfejtest lapot kell nyitni
                    if (String.IsNullOrEmpty(m_DolgAlkRecord.EgyszeruJelleg))
                    {
                        // When EgyszeruJelleg is null or empty, the normal time-data control is
                        // used, with the year of the period start and the month of the header
                        // date, and it becomes aktusercontrol. Otherwise wind_efogl gets the
                        // header date's year and month, and aktusercontrol stays null.
                        wind_idoadatNormal wind7 = new wind_idoadatNormal(dbclient, m_DolgAlkRecord, m_SzfejRecord.ElszKezd.Value.Year, m_SzfejRecord.FejDatum.Month);
                        wind7.SzamfejtesbolHivtak = true;
                        st.Children.Add(wind7);
                        aktusercontrol = wind7;
                    }
                    else
                    {
                        wind_efogl wind6 = new wind_efogl(dbclient, m_DolgAlkRecord, m_SzfejRecord.FejDatum.Year, m_SzfejRecord.FejDatum.Month);
                        st.Children.Add(wind6);
                    }

                    break;


                case "T0700":
                    JogcimLapSelected = false;
                    LetiltasLapSelected = false;
                    Modosithat = false;
                    IdoadatSelected = false;
                    LakhatasLapSelected = false;

                    wind_dolgalkmegj wind8 = new wind_dolgalkmegj(dbclient, m_DolgAlkRecord.DolgAlkId);

                    st.Children.Add(wind8);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Tracks the current deduction record. A null current item keeps the previous one.
        /// </summary>
        private void DolgLevontLetiltRecords_CurrentChanged(object sender, EventArgs e)
        {
            ICollectionView icw = sender as ICollectionView;
            if (icw != null)
            {
                if (icw.CurrentItem != null)
                {
                    m_aktdolglevontletilt = (EditableDolgLevontLetiltRecord)icw.CurrentItem;
                }
            }
        }


        /// <summary>
        /// Starts edit mode for wind_mfelb and detaches itself from that button, so another click
        /// on the same button does not run it again. The next rebuild wires a fresh control.
        /// </summary>
        private void EditalasKezd_Click(object sender, RoutedEventArgs e)
        {

            (sender as Button).Click -= new RoutedEventHandler(EditalasKezd_Click);

            Edital = true;
        }


        /// <summary>
        /// Ends edit mode and detaches itself from the clicked button only. The other ending
        /// buttons of the same control keep their handler.
        /// </summary>
        private void EditalasVege_Click(object sender, RoutedEventArgs e)
        {

            (sender as Button).Click -= new RoutedEventHandler(EditalasVege_Click);
            Edital = false;
        }

        /// <summary>
        /// On the item tabs it switches to edit mode and rebuilds the list so that it opens
        /// editable. On the deduction tab it opens the amount popup modally for
        /// m_aktdolglevontletilt as an existing record; windLevontLetilt_Closed runs when the popup
        /// closes, before ShowDialog returns. On other tabs it does nothing.
        /// </summary>
        private void ButtonModosit_Click(object sender, RoutedEventArgs e)
        {

            if (m_JogcimLapSelected)
            {
                Edital = true;
                EditAblakHozzaAd(false);
            }
            else if (LetiltasLapSelected)
            {
                LevontLetiltErtekModiPopup wind = new LevontLetiltErtekModiPopup(dbclient, m_aktdolglevontletilt);

                wind.Owner = this;
                wind.WindowTitle = "Levont összeg módosítása";
                wind.DolgLevontLetiltRecord.UjDolgLevontLetilt = false;
                wind.Closed += new EventHandler(windLevontLetilt_Closed);
                wind.ShowDialog();
            }
        }


        /// <summary>
        /// Acts only when the popup closed with DialogResult true and the deducted amount changed;
        /// a change from or to null counts as a change. If the user agrees, it copies the
        /// employee's deductions into the rows and recalculates without recalculating deductions.
        /// On a copy failure, or when the user declines on a header that is not Kezi, HibasSzamfejt
        /// is set to 6 and stored with SzfejMuv mode 1.
        /// </summary>
        private void windLevontLetilt_Closed(object sender, EventArgs e)
        {
            LevontLetiltErtekModiPopup windLL = sender as LevontLetiltErtekModiPopup;
            if (windLL != null)
            {
                windLL.Closed -= new EventHandler(windLevontLetilt_Closed);

                if (windLL.DialogResult.HasValue && windLL.DialogResult.Value)
                {
                    decimal? EredetiLeitOsszeg = windLL.EredetiLevont;
                    decimal? ModositottLeitOsszeg = windLL.DolgLevontLetiltRecord.LevontLetilt;

                    // Example: an EredetiLevont of 10000 and a LevontLetilt of 12000 differ, so
                    // the user is asked. Amounts of 10000 and 10000 end the handler without a
                    // question.
                    if (EredetiLeitOsszeg != ModositottLeitOsszeg)
                    {


                        if (MessageBox.Show("A letiltás összege megváltozott, ami hatással lehet a többi jogcím értékére is. Szeretné átszámoltatni a számfejtést?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                        {

                            List<string> uzenetek = new List<string>();

                            Mouse.OverrideCursor = Cursors.Wait;


                            string Uzenet;

                            //szükséges lesz a dolgozó teljes letlitás listáját a szamsor-be visszarakni
                            if (!dbclient.DolgLevontLetiltsToSzamsor(m_DolgAlkRecord.DolgKod, m_SzfejRecord.DolgAlkId,m_SzfejRecord.FejDatum, out Uzenet))
                            {
                                Mouse.OverrideCursor = null;
                                MessageBox.Show("Hiba történt a letiltás rekordok visszaírása közben!" + System.Environment.NewLine + Uzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);

                                m_SzfejRecord.HibasSzamfejt = 6;
                                dbclient.SzfejMuv(m_SzfejRecord.Record, 1, out Uzenet);

                                return;
                            }



                            //false a letiltást nem számolja át, mert azt abban a reményben adom vissza hogy nem jelzi a hibát
                            bool voltletiltashiba=false;
                            // Passing false for LetiltIs means KiertekelMind neither deletes nor
                            // rewrites the deduction records that were just copied.
                            if (KiertekelMind(1, false, ref uzenetek, ref voltletiltashiba))
                            {
                                AtszamolBb++;
                                Mouse.OverrideCursor = null;
                                MessageBox.Show("Sikeres számfejtés", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);

                                // Rebuilds the current tab with vegere true after the new values
                                // have been saved.
                                EditAblakHozzaAd(true);


                            }
                            else
                            {
                                Mouse.OverrideCursor = null;
                                HibauzWindow HibaU = new HibauzWindow();
                                HibaU.Owner = this;
                                HibaU.Height = 400;
                                HibaU.WindowTitle = "Sikertelen számfejtés kiértékelési hibák";
                                HibaU.Hibauzenetek = uzenetek;
                                HibaU.Show();
                            }

                        }
                        else
                        {
                            if (!m_SzfejRecord.Kezi) //kézi érték nem kell at
                            {
                                string Uzenetazon;

                                m_SzfejRecord.HibasSzamfejt = 6;
                                dbclient.SzfejMuv(m_SzfejRecord.Record, 1, out Uzenetazon);
                            }


                        }

                    }
                }

            }



        }


        /// <summary>
        /// A Kezi header recalculates only the rows still marked, after a confirmation. Any other
        /// header goes through the full Atszamol.
        /// </summary>
        private void ButtonAtszamol_Click(object sender, RoutedEventArgs e)
        {

            if (Kezi)
            {
                // Confirmation is needed because only the marked rows are recalculated and the
                // header stays Kezi.
                if (MessageBox.Show("Ez a művelet csak azokat a jogcímeket számolja át, amelyeket ön átszámolásra kijelölt. A számfejtés továbbra is kézi marad, kizárólag arra szolgál, hogy az Önök munkáját segítse, ne kézzel kelljen átvezetni az kézi módosítások vonzatait. Kérem megfelelő körültekintéssel használja ezt a funkciót. Szeretné átszámoltatni a  kijelölt jogcímek értékét? ", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    KeziAtszamol();
                }
            }
            else
            {
                Atszamol();
            
            }
        }








        /// <summary>
        /// Updates NemAtszamolando from the checkboxes of the displayed item list and then
        /// recalculates only the items still marked. This only works when the single child of st is
        /// a wind_szamfejtessorok. On any other tab the method does nothing.
        /// </summary>
        private void KeziAtszamol()
        {

            List<string> uzenetek = new List<string>();

            Mouse.OverrideCursor = Cursors.Wait;

    

                // The wait cursor set above is cleared after this branch too.
                if (st.Children != null && st.Children.Count == 1 && st.Children[0] is wind_szamfejtessorok)
                {

                    wind_szamfejtessorok wind_szs = (st.Children[0] as wind_szamfejtessorok);
                    foreach (EditableSzamsorRecord sor in wind_szs.SzamsorRecords)
                    {
                        if (sor.Szamolt)
                        {
                            if (!sor.KezinelAtszamol)
                            {
                                if (!NemAtszamolando.Contains(sor.JogcimKod))
                                {
                                    NemAtszamolando.Add(sor.JogcimKod);
                                }
                            }
                            else if (sor.KezinelAtszamol)
                            {
                                if (NemAtszamolando.Contains(sor.JogcimKod))
                                {
                                    NemAtszamolando.Remove(sor.JogcimKod);
                                }
                            }
                        }
                    }


                    // KiertekelKezi receives the updated list and skips every code in it on every
                    // pass.
                    if (KiertekelKezi(NemAtszamolando, ref uzenetek))
                    {
                        AtszamolBb++;
                        Mouse.OverrideCursor = null;
                        MessageBox.Show("Sikeres számfejtés", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);

                        // Rebuilt with vegere true. AtszamolBb counts this run like a full
                        // recalculation.
                        EditAblakHozzaAd(true);


                    }
                    else
                    {
                        Mouse.OverrideCursor = null;
                        HibauzWindow HibaU = new HibauzWindow();
                        HibaU.Owner = this;
                        HibaU.Height = 400;
                        HibaU.WindowTitle = "Sikertelen számfejtés kiértékelési hibák";
                        HibaU.Hibauzenetek = uzenetek;
                        HibaU.Show();
                    }


                }
                Mouse.OverrideCursor = null;


                



        }
        











       /// <summary>
       /// Runs a full recalculation of every row. A header that is not new, or has already been
       /// recalculated here, is first checked for deduction records. The user can cancel,
       /// recalculate with deductions, or keep the deduction values, in which case m_BerPar marks
       /// them as not to be updated. Success increments AtszamolBb and rebuilds the tab; deduction
       /// messages or evaluation errors open a non-modal error window.
       /// </summary>
       private void Atszamol()
        {

            // Refreshes m_BerPar from the DolgAlkRecord property, whose public setter may have
            // replaced it since the constructor filled m_BerPar.
            m_BerPar.DolgAlkId = DolgAlkRecord.DolgAlkId;
            m_BerPar.AlkKapcs = DolgAlkRecord.AlkKapcs;

            // Both flags start true, so the first run on a new header evaluates with deduction
            // recalculation and asks nothing.
            bool amelyikintervallumbanvanebbenatszamol = true;
            bool letiltastszamol = true;

             //ha nem először számol akkor ellenőrizni kell a számfejtő mezők értékét
            if(!m_SzfejRecord.UjSzfej || AtszamolBb > 0 )
            {

                //szükséges ellenőrizni a dolgozó letiltásait, ugyanis azok során esetlegesen módosított értékek a dolgozó letiltások listájához
                //mentésre kerülnek és ezt csak administrátor visszavonhatja (ez szükséges lehet, ha az adott letiltások utalása már megtörtént)



                if (dbclient.DolgLevontLetiltExists(m_SzfejRecord.DolgAlkId, m_SzfejRecord.FejDatum))
                {
                    if (MessageBox.Show("A számfejtéshez kapcsolódnak letiltás rekordok, amiknek az értéke az átszámoltatás során módosulhat. Amennyiben már elutalta a letiltások összegét ez problémát okozhat. Szeretné újra számoltatni a számfejtést?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                    {
                        if (MessageBox.Show("A letiltások értékét is számolja újra a program?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                        {
                            // Declining the second question keeps the stored deduction values and
                            // makes KiertekelMind run with LetiltIs false.
                            m_BerPar.SetLevontLetiltsToNoUpdated();

                            letiltastszamol = false;
                        }
                    }
                    else
                    {
                        // Declining the first question skips the whole evaluation.
                        amelyikintervallumbanvanebbenatszamol = false;
                        //nincs kiertekelés
                    }
                }


              





            }
            else
            {
                amelyikintervallumbanvanebbenatszamol = true;
               
            }



            


            if (amelyikintervallumbanvanebbenatszamol)
            {


                List<string> uzenetek = new List<string>();
 


                
                // OverrideCursor applies to the whole application. Each branch below resets it
                // before showing any window.
                Mouse.OverrideCursor = Cursors.Wait;

                bool voltletiltashiba=false;
                // letiltastszamol is false only when the user chose to keep the deduction values.
                if (KiertekelMind(1, letiltastszamol, ref uzenetek, ref voltletiltashiba))
                {
                    AtszamolBb++;
                    Mouse.OverrideCursor = null;
                    MessageBox.Show("Sikeres számfejtés", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);

                    EditAblakHozzaAd(true);


                    // When voltletiltashiba came back true, the run still counts as successful,
                    // and its messages are shown after the success message in their own window.
                    if (voltletiltashiba)
                    {
                        Mouse.OverrideCursor = null;
                        HibauzWindow HibaU = new HibauzWindow();
                        // No owner is set when the recalculation was started from Window_Closed.
                        if (!m_Bezart) HibaU.Owner = this;
                        HibaU.Height = 400;
                        HibaU.WindowTitle = "Letiltás hibák";
                        HibaU.Hibauzenetek = uzenetek;
                        HibaU.Show();
                    }
                }
                else
                {
                    Mouse.OverrideCursor = null;
                    HibauzWindow HibaU = new HibauzWindow();
                    if (!m_Bezart) HibaU.Owner = this;
                    HibaU.Height = 400;
                    HibaU.WindowTitle = "Sikertelen számfejtés kiértékelési hibák";
                    HibaU.Hibauzenetek = uzenetek;
                    HibaU.Show();
                }
            }

        }

        /// <summary>
        /// Evaluates every row returned by GetSzamfejtesSorok for JogszamrogTipus (2 from the
        /// constructor, 1 elsewhere) in repeated passes and writes the results back. Uzenetek is
        /// cleared first and then collects every message. voltletiltashiba carries the out value
        /// that VoltLetiltas gave on the final pass. Returns true only when no row failed in the
        /// reported pass, the header and m_BerPar were saved, and no exception was thrown.
        /// </summary>
        private bool KiertekelMind(int JogszamrogTipus,bool LetiltIs, ref List<string> Uzenetek, ref bool voltletiltashiba)
        {
            bool hiba = false;
            System.Data.Common.DbTransaction transaction = null;

            Uzenetek.Clear();

            string Uzenetazon = string.Empty;

            try
            {

                // When garnishments are recalculated, the existing deduction records are deleted
                // and saved first, inside a transaction that is committed only when the whole run
                // is written back. A save message here is collected but does not stop the
                // calculation.
                if (LetiltIs)
                {
                    // The connection is opened only for the transaction. finally disposes the
                    // transaction and closes the connection whenever a transaction was begun, and
                    // disposing an uncommitted transaction rolls it back.
                    dbclient.wkdc.Connection.Open();
                    transaction = dbclient.wkdc.Connection.BeginTransaction();
                    m_BerPar.DeleteLevontLetilts();
                    
                    string uzenet = string.Empty;
                    m_BerPar.SaveChanges(out uzenet);
                    if (!string.IsNullOrWhiteSpace(uzenet))
                    {
                        Uzenetek.Add(uzenet);
                    }
                }

                // Rows and time data are refreshed in m_BerPar before the row list is read, on
                // every run.
                m_BerPar.DolgSzamsorlevalogat(true);
                m_BerPar.IdoadatPotlekAttolt();

                //a parametereket kerjuk le a bemenetminta mezo alapjan
                m_ParameterSorok = m_BerPar.GetSzamfejtesSorok(false, JogszamrogTipus);




                // With the default of 12 this runs passes 0 to 11 over every row. Pass 12 runs
                // only when LetiltIs is true and VoltLetiltas returns true; otherwise the loop
                // breaks at pass 12 before any row is evaluated.
                for (int i = 0; i < m_SzamfejtesIsmetles+1; i++)
                {

                    // Reset on each pass, so only the final pass's deduction result reaches the
                    // caller.
                    voltletiltashiba = false;
                    if (i == m_SzamfejtesIsmetles)
                    {
                        if (LetiltIs)
                        {
                            //ha megmaradtak utolsó iterációnak a letiltások
                            //akkor azokat kiértékelheti
                            voltletiltashiba = false;
                            // When VoltLetiltas returns false, the loop ends before the rows are
                            // evaluated again. VoltLetiltas adds its messages to Uzenetek.
                            if (! m_BerPar.VoltLetiltas(m_KifKiert, out voltletiltashiba, ref Uzenetek))
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }


                    // Every pass evaluates the same rows in list order and overwrites each row's
                    // stored value in m_BerPar.
                    foreach (BerKifejezesKiertekelo.BerKifejezesParameter.ParameterKiertekelovel rec in m_ParameterSorok)
                    {
                        {
                            // The yearly accumulated amount is fetched once, on pass 0, by
                            // evaluating EED([code]) on m_KifKiert, and it is reused in later
                            // passes. A result that is neither an integer nor a floating value
                            // leaves EvesErtek unchanged.
                            if (rec.VanEvesMaximum)
                            {
                                //a first számítási iterációban lekérjük az éves kumulált összeget
                                //a maximumhoz végigüünk a m_SzamfejtesIsmetles iteráción és nem számoljuk el a bruttóalapot
                                //ha elértuk a évesmaximumot (csak a jogtipusnál meghatározotat tartalmazza)
                                if (i == 0)
                                {
                                    // The expression text on the shared evaluator is replaced, so
                                    // it has to be set right before Kiertekeles.
                                    m_KifKiert.Kifejezes = "EED([" + rec.jogcimkod + "])";
                                    KifejezesKiertekeloLib.Ertek erteketmost = m_KifKiert.Kiertekeles();
                                    if (erteketmost != null)
                                    {
                                        if (erteketmost.ErtekTipus == Ertek.Tipus.EgeszErtek)
                                            rec.EvesErtek = Convert.ToDecimal(erteketmost.EgeszErtek);
                                        else if (erteketmost.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                                            rec.EvesErtek = Convert.ToDecimal(erteketmost.LebegopontosErtek);
                                    }
                                }
                            }

                            // Evaluates the row's own formula against m_BerPar. A null result
                            // leads to the failure branch below.
                            Ertek ertek = rec.Kiertekeles(m_BerPar);
                            if (ertek != null)
                            {
                                // A result of any type other than integer or floating point gives
                                // 0.
                                decimal vissza=0;

                                if (ertek.ErtekTipus == Ertek.Tipus.EgeszErtek)
                                    vissza = Convert.ToDecimal(ertek.EgeszErtek);
                                else if (ertek.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                                    vissza = Convert.ToDecimal(ertek.LebegopontosErtek);


                                //ha van havi minimum és az érték avval a havi minimummal szamolt nem éri el akkor a havi minimummal számoljuk
                                //(elv. a lenti korlatozasai miatt egyszerre nem lehet mindkettő true sem)
                                if (rec.VanHaviMinimum)
                                {
                                    // The limits are applied in order: minimum, monthly maximum,
                                    // yearly maximum. Example: a value of 8000 with a
                                    // HaviMinimumOsszeg of 10000 becomes 10000.
                                    if (vissza < rec.HaviMinimumOsszeg)
                                    {
                                        vissza = rec.HaviMinimumOsszeg;
                                    }

                                }

                                
                                // Example: a value of 15000 with a HaviMaximumOsszeg of 12000
                                // becomes 12000. When both monthly limits are set, the maximum
                                // wins because it is applied second.
                                if (rec.VanHaviMaximum)
                                {
                                    if (vissza > rec.HaviMaximumOsszeg)
                                    {
                                        vissza = rec.HaviMaximumOsszeg;
                                    }

                                }

                                // The yearly cap allows only what is left of the year. Example: an
                                // EvesMaximumOsszeg of 500000, an EvesErtek of 480000 and a value
                                // of 30000 give 20000. If EvesErtek is already 510000, the result
                                // is -10000.
                                if (rec.VanEvesMaximum)
                                {
                                    if ((rec.EvesErtek + vissza) > rec.EvesMaximumOsszeg)
                                    {
                                        vissza = rec.EvesMaximumOsszeg - rec.EvesErtek;
                                    }

                                }

                                //az eredményt eltároljuk a szelokeszsegedbe
                                SzamsorAdat szsaAdat = new SzamsorAdat();
                                szsaAdat.DolgAlkId = DolgAlkRecord.DolgAlkId;
                                szsaAdat.Fejdatum = m_SzfejRecord.FejDatum;
                                szsaAdat.Jogcim = rec.jogcimkod;
                                // Rounded to the row's decimals with halves away from zero. For
                                // example, 1234.565 with 2 decimals gives 1234.57, and -2.5 with 0
                                // decimals gives -3.
                                szsaAdat.Ertek = Math.Round(vissza, rec.JogcimTizedes, MidpointRounding.AwayFromZero);
                                m_BerPar.InsertOrUpdateSzsorSeged(szsaAdat);

                            }
                            else
                            {
                                // A failed row is reported only on pass m_SzamfejtesIsmetles-1,
                                // which is pass 11 by default. On other passes a failure is not
                                // reported, and this method stores nothing for that row.
                                if (i == m_SzamfejtesIsmetles-1)
                                {
                                    Uzenetek.Add("Hiba a jogcím kiértékelésében:" + rec.jogcimkod + " " + rec.keplet + " " + System.Environment.NewLine + rec.Kiertekelo.Hibauzenet);
                                    hiba = true;
                                }
                            }
                        }


                    }

                   



                }

                // Write-back happens only when no failure was reported. The order is: helper rows,
                // then deductions when LetiltIs is true, then the header with today's ModiDatum
                // and HibasSzamfejt 0, then m_BerPar's changes. A failed save adds its message and
                // blocks the commit.
                if (!hiba)
                {

                    m_BerPar.DolgAlkSzamsorSegedVisszaIr();
                    if (LetiltIs)
                    {
                        m_BerPar.LevontLetiltSegedVisszaIr();
                    }

                    m_SzfejRecord.ModiDatum = DateTime.Today;
                    m_SzfejRecord.HibasSzamfejt = 0;

                    if (!dbclient.SzfejMuv(m_SzfejRecord.Record, 1, out Uzenetazon))
                    {
                        Uzenetek.Add(Uzenetazon);
                        hiba = true;
                    }

                    Uzenetazon = "";
                    if (! m_BerPar.SaveChanges(out Uzenetazon))
                    {
                        Uzenetek.Add(Uzenetazon);
                        hiba = true;
                    }
                }
                // The commit comes last, after every save has succeeded.
                if (transaction != null && !hiba) transaction.Commit();


            }
            catch (Exception e)
            {
                // Any exception becomes a message with its full text and makes the method return
                // false.
                Uzenetek.Add(e.ToString());
                hiba = true;
            }
            finally
            {
                if (transaction != null)
                {
                    transaction.Dispose();
                    dbclient.wkdc.Connection.Close();
                }
            }

            return !hiba;
        }




        /// <summary>
        /// Opened by ButtonNaptar, and closed by btnPopupC or when the application is deactivated.
        /// The equality check keeps repeated sets from raising notifications.
        /// </summary>
        public bool NaptarPopupVisible
        {
            get { return m_NaptarPopupVisible; }
            set
            {
                if (m_NaptarPopupVisible == value) return;
                m_NaptarPopupVisible = value;

                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("NaptarPopupVisible"));
            }
        }


        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            NaptarPopupVisible = false;
        }

        private void ButtonNaptar_Click(object sender, RoutedEventArgs e)
        {
            NaptarPopupVisible = true;
        }




        /// <summary>
        /// Opens the full LetiltasWindow for the last current deduction record, or brings an
        /// already open one to the front. The employee is loaded again by the deduction record's
        /// DolgKod rather than taken from m_DolgozoRecord. Nothing happens while no deduction
        /// record has been current.
        /// </summary>
        private void ButtonKivalaszt_Click(object sender, RoutedEventArgs e)
        {
            //ha letiltásfül aktiv akkor a kiválasztott letiltás megnyitása
            if(m_aktdolglevontletilt!=null)
            {
                if (!Vanilyenablak("LetiltasWindow"))
                {
                    EditableDolgLetiltRecord edtm = new EditableDolgLetiltRecord(dbclient, m_aktdolglevontletilt.DolgLetiltRecord);
                    edtm.UjDolgLetilt = false;

            

                    Dolgozo w = dbclient.GetDolgozo(edtm.DolgKod);
                    EditableDolgozoRecord edtmDolgozo = new EditableDolgozoRecord(dbclient, w);

                    LetiltasWindow windletilt = new LetiltasWindow(dbclient, edtmDolgozo, edtm);
                    // This name lets Vanilyenablak find the window while it is open.
                    windletilt.Name = "LetiltasWindow";
                
                    windletilt.ShowDialog();
                }

            }


        }

        /// <summary>
        /// Activates the first open application window with the given Name and reports whether one
        /// was found.
        /// </summary>
        bool Vanilyenablak(string name)
        {


            foreach (Window window in Application.Current.Windows)
            {
                if (window.Name == name)
                {
                    window.Activate();
                    return true;
                }
            }
            return false;
        }




        /// <summary>
        /// Opens the new-deduction popup modally. windUjLevontLetilt_Closed runs when the popup
        /// closes, before ShowDialog returns.
        /// </summary>
        private void ButtonUjLetilt_Click(object sender, RoutedEventArgs e)
        {
            UjLevontLetiltPopup wind = new UjLevontLetiltPopup(dbclient, m_DolgAlkRecord.DolgKod, m_SzfejRecord.DolgAlkId, m_SzfejRecord.FejDatum);
            wind.Owner = this;
            wind.WindowTitle = "Új letiltás levonás";
            wind.Closed += new EventHandler(windUjLevontLetilt_Closed);
            wind.ShowDialog();
        }

        /// <summary>
        /// After a new deduction is confirmed, asks whether to recalculate. Agreeing copies the
        /// employee's deductions into the rows and runs KiertekelMind without deduction
        /// recalculation; a copy failure sets HibasSzamfejt to 6 and stops. Declining also sets
        /// HibasSzamfejt to 6, and here that happens for Kezi headers too.
        /// </summary>
        private void windUjLevontLetilt_Closed(object sender, EventArgs e)
        {
            UjLevontLetiltPopup windLL = sender as UjLevontLetiltPopup;
            if (windLL != null)
            {
                windLL.Closed -= new EventHandler(windLevontLetilt_Closed);

                if (windLL.DialogResult.HasValue && windLL.DialogResult.Value)
                {
                    

                        if (MessageBox.Show("Az újonnan felvett letiltás összege hatással lehet a többi jogcím értékére is. Szeretné átszámoltatni a számfejtést?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                        {

                            List<string> uzenetek = new List<string>();

                            Mouse.OverrideCursor = Cursors.Wait;


                            string Uzenet;

                            //szükséges lesz a dolgozó teljes letlitás listáját a szamsor-be visszarakni
                            if (!dbclient.DolgLevontLetiltsToSzamsor(m_DolgAlkRecord.DolgKod, m_SzfejRecord.DolgAlkId, m_SzfejRecord.FejDatum, out Uzenet))
                            {
                                Mouse.OverrideCursor = null;
                                MessageBox.Show("Hiba történt a letiltás rekordok visszaírása közben!" + System.Environment.NewLine + Uzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);

                                m_SzfejRecord.HibasSzamfejt = 6;
                                dbclient.SzfejMuv(m_SzfejRecord.Record, 1, out Uzenet);

                                return;
                            }



                            //false a letiltást nem számolja át, mert azt abban a reményben adom vissza hogy nem jelzi a hibát
                            bool voltletiltashiba=false;
                            if (KiertekelMind(1, false, ref uzenetek, ref voltletiltashiba))
                            {
                                AtszamolBb++;
                                Mouse.OverrideCursor = null;
                                MessageBox.Show("Sikeres számfejtés", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);

                                EditAblakHozzaAd(true);


                            }
                            else
                            {
                                Mouse.OverrideCursor = null;
                                HibauzWindow HibaU = new HibauzWindow();
                                HibaU.Height = 400;
                                HibaU.Owner = this;
                                HibaU.WindowTitle = "Sikertelen számfejtés kiértékelési hibák";
                                HibaU.Hibauzenetek = uzenetek;
                                HibaU.Show();
                            }

                        }
                        else
                        {
                            string Uzenetazon;

                            m_SzfejRecord.HibasSzamfejt = 6;
                            dbclient.SzfejMuv(m_SzfejRecord.Record, 1, out Uzenetazon);

                        }

                }
            }
        }




        /// <summary>
        /// Setting DialogResult closes the window and is allowed only when it was opened with
        /// ShowDialog. The caller gets false from btnBezar and true from btnKovetkezo.
        /// </summary>
        private void btnBezar_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void btnKovetkezo_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        /// <summary>
        /// Alt shortcuts for the toolbar and the current child control. While Alt is held, WPF
        /// reports the letter in SystemKey. Modifiers must equal Alt alone, so Alt+Shift
        /// combinations are ignored. Each shortcut raises a button's Click only while that button
        /// is enabled.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.D:
                        if (btnKovetkezo.IsEnabled)
                            if (btnKovetkezo.IsEnabled) btnKovetkezo.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, btnKovetkezo));
                        break;

                    case Key.B:
                        if (btnBezar.IsEnabled)
                            btnBezar.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, btnBezar));
                        break;

                    // Alt+M uses the toolbar's modify button when it is enabled. Otherwise, on the
                    // wind_mfelb tab, it presses that control's modify button.
                    case Key.M:
                        if (ButtonModosit.IsEnabled)
                            ButtonModosit.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ButtonModosit));
                        else
                        {
                            if (aktusercontrol != null)
                            {
                                switch (akttreeitem)
                                {



                                    case "T0400":

                                        wind_mfelb wind = (aktusercontrol as wind_mfelb);

                                        if (wind.ModositButton.IsEnabled)
                                        {
                                            wind.ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, wind.ModositButton));
                                        }
                                        break;


                                        
                                }
                            }
                        }



                        break;
                    case Key.Z:
                        if (ButtonAtszamol.IsEnabled)
                            ButtonAtszamol.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ButtonAtszamol));
                        break;
                    
                    case Key.K:
                        if (ButtonKivalaszt.IsEnabled)
                            ButtonKivalaszt.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ButtonKivalaszt));
                        break;


                    // Alt+T presses store, and Alt+S below presses cancel, on the item list for
                    // T0100 to T0105 and on wind_mfelb. Item groups above 5 are not listed here.
                    case Key.T:
                        if (aktusercontrol != null)
                        {
                            switch (akttreeitem)
                            {

                                case "T0100":
                                case "T0101":
                                case "T0102":
                                case "T0103":
                                case "T0104":
                                case "T0105":

                                    wind_szamfejtessorok wind = (aktusercontrol as wind_szamfejtessorok);

                                    if (wind.TarolButton.IsEnabled)
                                    {
                                        wind.TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, wind.TarolButton));
                                    }
                                    break;



                                case "T0400":

                                    wind_mfelb wind1 = (aktusercontrol as wind_mfelb);

                                    if (wind1.TarolButton.IsEnabled)
                                    {
                                        wind1.TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, wind1.TarolButton));
                                    }
                                    break;
                            }
                        }

                        break;


                    case Key.S:
                        if (aktusercontrol != null)
                        {
                            switch (akttreeitem)
                            {

                                case "T0100":
                                case "T0101":
                                case "T0102":
                                case "T0103":
                                case "T0104":
                                case "T0105":

                                    wind_szamfejtessorok wind = (aktusercontrol as wind_szamfejtessorok);

                                    if (wind.MegsemButton.IsEnabled)
                                    {
                                        wind.MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, wind.MegsemButton));
                                    }
                                    break;



                                case "T0400":

                                    wind_mfelb wind1 = (aktusercontrol as wind_mfelb);

                                    if (wind1.MegsemButton.IsEnabled)
                                    {
                                        wind1.MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, wind1.MegsemButton));
                                    }
                                    break;
                            }
                        }

                        break;

                    // Alt+J is new entry on wind_mfelb. Alt+R is delete on wind_mfelb or the
                    // normal time-data control. Alt+F (refresh) and Alt+L (create) work on the
                    // normal time-data control. The casts rely on aktusercontrol being that
                    // control, which EditAblakHozzaAd sets only for these tab names.
                    case Key.J:
                        if (aktusercontrol != null)
                        {
                            switch (akttreeitem)
                            {

                                case "T0400":

                                    wind_mfelb wind = (aktusercontrol as wind_mfelb);

                                    if (wind.UjMfelbButton.IsEnabled)
                                    {
                                        wind.UjMfelbButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, wind.UjMfelbButton));
                                    }
                                    break;
                            }
                        }
                        break;

                    case Key.R:
                        if (aktusercontrol != null)
                        {
                            switch (akttreeitem)
                            {



                                case "T0400":

                                    wind_mfelb wind = (aktusercontrol as wind_mfelb);

                                    if (wind.TorolButton.IsEnabled)
                                    {
                                        wind.TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, wind.TorolButton));
                                    }
                                    break;

                                case "T0600":

                                    wind_idoadatNormal wind2 = (aktusercontrol as wind_idoadatNormal);

                                    if (wind2.TorolButton.IsEnabled)
                                    {
                                        wind2.TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, wind2.TorolButton));
                                    }
                                    break;
                            }
                        }
                        break;

                    case Key.F:
                        if (aktusercontrol != null)
                        {
                            switch (akttreeitem)
                            {
                                case "T0600":

                                    wind_idoadatNormal wind = (aktusercontrol as wind_idoadatNormal);

                                    if (wind.FrissitButton.IsEnabled)
                                    {
                                        wind.FrissitButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, wind.FrissitButton));
                                    }
                                    break;
                            }
                        }
                        break;


                    case Key.L:
                        if (aktusercontrol != null)
                        {
                            switch (akttreeitem)
                            {
                                case "T0600":

                                    wind_idoadatNormal wind = (aktusercontrol as wind_idoadatNormal);

                                    if (wind.LetrehozButton.IsEnabled)
                                    {
                                        wind.LetrehozButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, wind.LetrehozButton));
                                    }
                                    break;
                            }
                        }
                        break;


                    // These letters are caught but do nothing.
                    case Key.C:


                        break;
                    case Key.E:



                        break;

                    case Key.G:


                        break;
                    case Key.H:


                        break;
                    case Key.I:


                        break;

                    case Key.N:


                        break;
                    case Key.O:


                        break;
                    case Key.P:


                        break;
                    case Key.Q:


                        break;
                    default:
                        break;
                }
            }
        }



        /// <summary>
        /// Saves the OsszesJogcim choice into the user's list 1001 settings on every close attempt.
        /// An existing row is updated with mode 1; otherwise one is inserted with mode 0. This
        /// happens before the edit check, so the setting is stored even when the close is then
        /// cancelled.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {

            Berlistapar lekerdlista = new Berlistapar();
            lekerdlista.listakod = 1001;
            lekerdlista.listaazon = string.Empty;
            lekerdlista.accnev = prgvar.Aktuseradat.accnev;


            lp.OsszesJogcim = m_OsszesJogcim;

            lekerdlista.param = dbclient.BerListaParamXmlbe(lp, lekerdlista.listakod);

            if (dbclient.BerListaParamExists(lekerdlista.listakod, lekerdlista.listaazon, lekerdlista.accnev))
                dbclient.BerListaParamMuv(lekerdlista, 1);
            else
                dbclient.BerListaParamMuv(lekerdlista, 0);


            // Edit mode has to be ended first, with the store or cancel buttons. e.Cancel keeps
            // the window open.
            if (m_Edital)
            {
                MessageBox.Show("Az ablak bezárása előtt kérem zárja le a módosítást!" + Environment.NewLine, "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                e.Cancel = true;

            }
        }

        /// <summary>
        /// Sets IdoadatSelected and rebuilds, but the rebuild picks its control from akttreeitem,
        /// and each tab case sets IdoadatSelected again.
        /// </summary>
        private void IdoadatButton_Click(object sender, RoutedEventArgs e)
        {

            this.IdoadatSelected = true;
            this.EditAblakHozzaAd(false);
                        
        }



        /// <summary>
        /// Loads every Jogtip, wraps each one in an EditableJogtipRecord and publishes the list
        /// through the static MegjelTipusok, replacing any list another window set there.
        /// </summary>
        private void JogtipTolt()
        {
            


            List<Jogtip> lj = dbclient.GetAllJogtip();
            m_JogtipMegjel.Clear();
            foreach (Jogtip jog in lj)
            {
                m_JogtipMegjel.Add(new EditableJogtipRecord(dbclient, jog));
            }

            EditableSzamsorRecord.MegjelTipusok = m_JogtipMegjel;
        }

        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Variant of KiertekelMind for Kezi headers. It uses row type 1, has no deduction handling
        /// and no transaction, and skips any row whose code is in NemAtszamol on every pass, so
        /// such rows get no new value here. All m_SzamfejtesIsmetles+1 passes run, 13 by default,
        /// with no early break. Clamping, rounding, failure reporting and write-back work as in
        /// KiertekelMind.
        /// </summary>
        private bool KiertekelKezi(List<string> NemAtszamol, ref List<string> Uzenetek)
        {
            bool hiba = false;

            Uzenetek.Clear();

            string Uzenetazon = string.Empty;

            try
            {

              
                m_BerPar.DolgSzamsorlevalogat(true);
                m_BerPar.IdoadatPotlekAttolt();

                //a parametereket kerjuk le a bemenetminta mezo alapjan
                m_ParameterSorok = m_BerPar.GetSzamfejtesSorok(false,1);

                for (int i = 0; i < m_SzamfejtesIsmetles+1; i++)
                {
                    

                    foreach (BerKifejezesKiertekelo.BerKifejezesParameter.ParameterKiertekelovel rec in m_ParameterSorok)
                    {
                        //csak a NemAtszamol listában nem lévő jogcímek értéke lesz kiszámolva
                                if (NemAtszamol.Contains(rec.jogcimkod))
                                {
                                    continue;
                                }
                                else
                                {
                                    if (rec.VanEvesMaximum)
                                    {
                                        //a first számítási iterációban lekérjük az éves kumulált összeget
                                        //a maximumhoz végigüünk a m_SzamfejtesIsmetles iteráción és nem számoljuk el a bruttóalapot
                                        //ha elértuk a évesmaximumot (csak a jogtipusnál meghatározotat tartalmazza)
                                        if (i == 0)
                                        {
                                            m_KifKiert.Kifejezes = "EED([" + rec.jogcimkod + "])";
                                            KifejezesKiertekeloLib.Ertek erteketmost = m_KifKiert.Kiertekeles();
                                            if (erteketmost != null)
                                            {
                                                if (erteketmost.ErtekTipus == Ertek.Tipus.EgeszErtek)
                                                    rec.EvesErtek = Convert.ToDecimal(erteketmost.EgeszErtek);
                                                else if (erteketmost.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                                                    rec.EvesErtek = Convert.ToDecimal(erteketmost.LebegopontosErtek);
                                            }

                                        }

                                    }


                                    Ertek ertek = rec.Kiertekeles(m_BerPar);
                                    if (ertek != null)
                                    {
                                        decimal vissza=0;

                                        if (ertek.ErtekTipus == Ertek.Tipus.EgeszErtek)
                                            vissza = Convert.ToDecimal(ertek.EgeszErtek);
                                        else if (ertek.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                                            vissza = Convert.ToDecimal(ertek.LebegopontosErtek);


                                        //ha van havi minimum és az érték avval a havi minimummal szamolt nem éri el akkor a havi minimummal számoljuk
                                        //(elv. a lenti korlatozasai miatt egyszerre nem lehet mindkettő true sem)
                                        if (rec.VanHaviMinimum)
                                        {
                                            if (vissza < rec.HaviMinimumOsszeg)
                                            {
                                                vissza = rec.HaviMinimumOsszeg;
                                            }

                                        }

                                        if (rec.VanHaviMaximum)
                                        {
                                            if (vissza > rec.HaviMaximumOsszeg)
                                            {
                                                vissza = rec.HaviMaximumOsszeg;
                                            }

                                        }

                                        if (rec.VanEvesMaximum)
                                        {
                                            if ((rec.EvesErtek + vissza) > rec.EvesMaximumOsszeg)
                                            {
                                                vissza = rec.EvesMaximumOsszeg - rec.EvesErtek;
                                            }

                                        }

                                        //az eredményt eltároljuk a szelokeszsegedbe
                                        SzamsorAdat szsaAdat = new SzamsorAdat();
                                        szsaAdat.DolgAlkId = DolgAlkRecord.DolgAlkId;
                                        szsaAdat.Fejdatum = m_SzfejRecord.FejDatum;
                                        szsaAdat.Jogcim = rec.jogcimkod;
                                        szsaAdat.Ertek = Math.Round(vissza, rec.JogcimTizedes, MidpointRounding.AwayFromZero);
                                        m_BerPar.InsertOrUpdateSzsorSeged(szsaAdat);

                                    }
                                    else
                                    {
                                        // As in KiertekelMind, only a failure on pass
                                        // m_SzamfejtesIsmetles-1 is reported, although here one
                                        // more pass follows it.
                                        if (i == m_SzamfejtesIsmetles-1)
                                        {
                                            Uzenetek.Add("Hiba a jogcím kiértékelésében:" + rec.jogcimkod + " " + rec.keplet + " " + System.Environment.NewLine + rec.Kiertekelo.Hibauzenet);
                                            hiba = true;
                                        }
                                    }
                                }

               
                         
                    }



                }
                
                   
                // Unlike KiertekelMind, there is no deduction write-back here.
                if (!hiba)
                {

                    m_BerPar.DolgAlkSzamsorSegedVisszaIr();

                    m_SzfejRecord.ModiDatum = DateTime.Today;
                    m_SzfejRecord.HibasSzamfejt = 0;

                    if (!dbclient.SzfejMuv(m_SzfejRecord.Record, 1, out Uzenetazon))
                    {
                        Uzenetek.Add(Uzenetazon);
                        hiba = true;
                    }

                    Uzenetazon = "";
                    if (!m_BerPar.SaveChanges(out Uzenetazon))
                    {
                        Uzenetek.Add(Uzenetazon);
                        hiba = true;
                    }
                }


            }
            catch (Exception e)
            {
                Uzenetek.Add(e.ToString());
                hiba = true;
            }

            return !hiba;







        }


        #region SzamlalevonasViltozok

        /// <summary>
        /// Each T01xxElerheto tells whether item group xx is in LathatoFulek; for example,
        /// T0107Elerheto checks 7. None of them raises a change notification, and LathatoFulek is
        /// set only in the constructor.
        /// </summary>
        public Boolean T0101Elerheto
        {
            get
            {
                return LathatoFulek.Contains(1);
            }
        }

        public Boolean T0102Elerheto
        {
            get
            {
                return LathatoFulek.Contains(2);
            }
        }

        public Boolean T0103Elerheto
        {
            get
            {
                return LathatoFulek.Contains(3);
            }
        }

        public Boolean T0104Elerheto
        {
            get
            {
                return LathatoFulek.Contains(4);
            }
        }

        public Boolean T0105Elerheto
        {
            get
            {
                return LathatoFulek.Contains(5);
            }
        }

        public Boolean T0106Elerheto
        {
            get
            {
                return LathatoFulek.Contains(6);
            }
        }

        public Boolean T0107Elerheto
        {
            get
            {
                return LathatoFulek.Contains(7);
            }
        }

        public Boolean T0108Elerheto
        {
            get
            {
                return LathatoFulek.Contains(8);
            }
        }

        public Boolean T0109Elerheto
        {
            get
            {
                return LathatoFulek.Contains(9);
            }
        }

        public Boolean T0110Elerheto
        {
            get
            {
                return LathatoFulek.Contains(10);
            }
        }
        public Boolean T0111Elerheto
        {
            get
            {
                return LathatoFulek.Contains(11);
            }
        }

        public Boolean T0112Elerheto
        {
            get
            {
                return LathatoFulek.Contains(12);
            }
        }

        public Boolean T0113Elerheto
        {
            get
            {
                return LathatoFulek.Contains(13);
            }
        }

        public Boolean T0114Elerheto
        {
            get
            {
                return LathatoFulek.Contains(14);
            }
        }

        public Boolean T0115Elerheto
        {
            get
            {
                return LathatoFulek.Contains(15);
            }
        }

        public Boolean T0116Elerheto
        {
            get
            {
                return LathatoFulek.Contains(16);
            }
        }
        public Boolean T0117Elerheto
        {
            get
            {
                return LathatoFulek.Contains(17);
            }
        }

        public Boolean T0118Elerheto
        {
            get
            {
                return LathatoFulek.Contains(18);
            }
        }

        public Boolean T0119Elerheto
        {
            get
            {
                return LathatoFulek.Contains(19);
            }
        }
        public Boolean T0120Elerheto
        {
            get
            {
                return LathatoFulek.Contains(20);
            }
        }
        public Boolean T0121Elerheto
        {
            get
            {
                return LathatoFulek.Contains(21);
            }
        }
        public Boolean T0122Elerheto
        {
            get
            {
                return LathatoFulek.Contains(22);
            }
        }


        public Boolean T0123Elerheto
        {
            get
            {
                return LathatoFulek.Contains(23);
            }
        }
        /// <summary>
        /// The highest group, matching the T0124 case in EditAblakHozzaAd.
        /// </summary>
        public Boolean T0124Elerheto
        {
            get
            {
                return LathatoFulek.Contains(24);
            }
        }








        #endregion



    }
}
