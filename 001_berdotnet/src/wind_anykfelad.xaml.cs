/*
 * Exports payroll forms as XML files into a chosen directory, either for the forms the user ticks
 * (mode 0) or for the forms assigned to the employees the user ticks (mode 1). The loader methods
 * fill observable collections from berdataprovider and wrap them in default collection views,
 * which the XAML reaches through this control, set as its own DataContext. The submit button
 * collects the forms and asks for parameters in a modal popup; its Closed handler then saves those
 * parameters, checks the payroll data and writes the files on a progress-dialog worker, listing
 * them in felad.txt. Each field value comes from a formula row evaluated by one shared
 * KifejezesKiertekelo, whose context lives in m_BerPar and m_bv, so EgyNyomtatvanyFelad resets
 * that state for every form block. Every non-empty value written is also kept in
 * m_NyomtatvanyFeladott, so PdfListaIr can build a check list afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data;
using System.Windows.Data;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Controls.Primitives;
using berdotnet.ProgressDialog;
using BerKifejezesKiertekelo;
using KifejezesKiertekeloLib;
using berdotnet.tools;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_anykfelad.xaml
    /// </summary>
    public partial class wind_anykfelad : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised by the property setters below. Each setter checks it for null first, because the
        /// delegate is null while nothing is subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The two submission modes. Their Kod values 0 and 1 are what m_FeladTipus holds. The code
        /// tests only for 0, so any other value is treated as employee mode. The list is static, so
        /// every instance shares the same objects.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_FeladTipusok= new ObservableCollection<KodTablaClass>() {
            new KodTablaClass() { Kod=0, Nev="Kijelölt nyomtatványok" }
            , new KodTablaClass() { Kod=1, Nev="Kijelölt dolgozók" }
        };

        /// <summary>
        /// Bound search text for the employee/form grid. The setter raises PropertyChanged on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        public string DolgNyomtKeresett
        {
            get
            {
                return m_DolgNyomtKeresett;
            }
            set
            {
                m_DolgNyomtKeresett = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgNyomtKeresett"));
                }
            }
        }

        /// <summary>
        /// Bound search text for the employee grid. Like DolgNyomtKeresett, it notifies without an
        /// equality check.
        /// </summary>
        public string KeresettDolgozo
        {
            get
            {
                return m_KeresettDolgozo;
            }
            set
            {
                m_KeresettDolgozo = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresettDolgozo"));
                }
            }
        }

        /// <summary>
        /// Form kinds offered in the combo box. The chosen Kod goes to m_Fajta, which is passed as
        /// a filter to GetAllApehNyomt and GetAllApehDolgNyomt on every load.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_NyomtatvanyFajtak= new ObservableCollection<KodTablaClass>() {
            new KodTablaClass() { Kod=0, Nev="NAV nyomtatványok" }
            , new KodTablaClass() { Kod=1, Nev="NEAK nyomtatványok" }
        };

        /// <summary>
        /// Employee list filters. The chosen Kod becomes m_KivalDolgSzures and goes straight to
        /// GetAllDolgozoForKijel. Code 4 is the only one that also needs the date range in
        /// m_SzuresKezd and m_SzuresVeg, which is why choosing it opens the interval popup.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_DolgozoSzuresek = new ObservableCollection<KodTablaClass>() {
            new KodTablaClass() { Kod=1, Nev="Az aktuális évben aktív dolgozók" }
            , new KodTablaClass() { Kod=2, Nev="Aktív dolgozók" }
            , new KodTablaClass() { Kod=3, Nev="Összes dolgozó" }
            , new KodTablaClass() { Kod=4, Nev="Adott időszakban aktív dolgozók" }
        };

        /// <summary>
        /// Key under which per-user submission parameters are saved and read back: GetBerListaParam
        /// on submit, Berlistapar.listakod and BerListaParamXmlbe after the popup. Reads and writes
        /// must use the same value or saved parameters will not be found again.
        /// </summary>
        private static int m_ListaKod = 692;
        /// <summary>
        /// Set once in the constructor. Every database and server access in this control goes
        /// through it, including calls made from the progress-dialog worker.
        /// </summary>
        private berdataprovider dbclient = null;
        /// <summary>
        /// Forms shown in mode 0. It is cleared and refilled in place, so
        /// CollectionViewSource.GetDefaultView keeps returning the same view object for it.
        /// </summary>
        private ObservableCollection<EditableApehNyomtRecord> m_ApehNyomts= null;
        /// <summary>
        /// Built anew on each submit press and handed to PopupAnykFeladParamBeker. The popup's
        /// ApehNyomtRecords is what the Closed handler later iterates.
        /// </summary>
        private ObservableCollection<EditableApehNyomtRecord> m_FeladandoApehNyomts= null;
        /// <summary>
        /// Employees shown in mode 1. Records are recreated on every load, so tick state is carried
        /// over through m_MarKivalasztottDolgKodok rather than kept on the records.
        /// </summary>
        private ObservableCollection<MarkableDolgozoRecord> m_Dolgozos= null;
        /// <summary>
        /// Current employee. SzurtFilterRecords compares each assignment row against its DolgKod.
        /// The constructor gives it a blank record so the filter has something to compare before
        /// any row is selected.
        /// </summary>
        private MarkableDolgozoRecord m_DolgozoRecord = null;
        /// <summary>
        /// Employee/form assignment rows for mode 1. The view over it is filtered to the current
        /// employee, while submission reads Hozzarendelt from every row regardless of the filter.
        /// </summary>
        private ObservableCollection<EditableApehDolgNyomtRecord> m_ApehDolgNyomts= null;
        /// <summary>
        /// Refilled by both LoadDataToGrid and LoadDataToDolgNyomtGrid from GetAllApehDolgNyomt
        /// with its last argument set to false.
        /// </summary>
        private ObservableCollection<EditableApehDolgNyomtRecord> m_OsszesApehDolgNyomt = null;

        /// <summary>
        /// Count of validation errors currently reported by bound controls. Validation_Error raises
        /// it on Added and lowers it on removal.
        /// </summary>
        private int m_ErrorCount= 0;
        /// <summary>
        /// 0 means forms mode and anything else means employee mode. FeladasButton_Click,
        /// fparambeker_Closed and the grid loaders all branch on it.
        /// </summary>
        private short m_FeladTipus= 0;
        private short m_Fajta= 0;
        /// <summary>
        /// Taken from prgvar.Aktidoszak_id. It is used as the key for downloading parameters and,
        /// in EgyNyomtatvanyFelad, as a calendar year (new DateTime(Ev, 1, 31)), so it must hold a
        /// valid year there.
        /// </summary>
        private short m_Ev= 0;
        /// <summary>
        /// Company name after CegnevKonvert. It is built into every default output file name, so it
        /// must not contain characters that are illegal in file names.
        /// </summary>
        private string m_CegFnev=string.Empty;
        /// <summary>
        /// Output directory. File paths are made by plain string concatenation (m_CelKonyvtar +
        /// name + ".xml"), so the value is expected to end with a directory separator.
        /// </summary>
        private string m_CelKonyvtar= prgvar.ANYKDir;
        private string m_Keresett= string.Empty;
        private string m_DolgNyomtKeresett = string.Empty;
        private string m_KeresettDolgozo = string.Empty;
        /// <summary>
        /// Codes of employees ticked in the employee grid. It persists across reloads because the
        /// grid records are recreated each time. LoadDataToDolgozoGrid and FeladasButton_Click
        /// re-read it from the grid before using it.
        /// </summary>
        private List<int> m_MarKivalasztottDolgKodok = null;
        /// <summary>
        /// Set to 1 January of each form's start year in EgyNyomtatvanyFelad. It is the lower bound
        /// for loading the non-regular payment list.
        /// </summary>
        private DateTime? m_NemRendszeresLevalkezd = null;
        /// <summary>
        /// Parameter object shared by all three registered interpreters and by EgyNyomtatvanyFelad.
        /// Fields set for one form or page stay in place until they are overwritten, so the order
        /// in which they are set matters.
        /// </summary>
        private BerKifejezesParameter m_BerPar = null;
        /// <summary>
        /// Single evaluator for every formula. Each use assigns Kifejezes and then calls
        /// Kiertekeles. A null result means the evaluation failed, and Hibauzenet then holds the
        /// reason.
        /// </summary>
        private KifejezesKiertekelo m_KifKiert = null;
        /// <summary>
        /// Performs variable substitution in text templates and holds the current record of each
        /// repeating data list, such as absence, dependants or employment-mode change. The text
        /// fields read these records while they are evaluated.
        /// </summary>
        private BerValtErtek m_bv = null;
        /// <summary>
        /// Default view over m_ApehNyomts, sorted by KapcsoltMegnev through SetOrder.
        /// </summary>
        private ICollectionView m_ApehNyomtsView = null;
        /// <summary>
        /// Default view over m_Dolgozos, sorted by employee name without title. Its CurrentItem
        /// decides which employee the assignment grid shows.
        /// </summary>
        private ICollectionView m_DolgozosView = null;
        /// <summary>
        /// Default view over m_ApehDolgNyomts, filtered by SzurtFilterRecords.
        /// </summary>
        private ICollectionView m_ApehDolgNyomtsView = null;

        /// <summary>
        /// The start and end dates both default to today. They are passed to GetAllDolgozoForKijel
        /// on every employee load and edited through IntervallumBekerPopup.
        /// </summary>
        private DateTime m_SzuresKezd = DateTime.Today;
        private DateTime m_SzuresVeg = DateTime.Today;
        /// <summary>
        /// Starts at 1, the first entry of DolgozoSzuresek.
        /// </summary>
        private short m_KivalDolgSzures = 1;

        /// <summary>
        /// Every non-empty field value written during one submit. It is cleared at the start of
        /// FeladasButton_Click and read by PdfListaIr for the check list.
        /// </summary>
        private List<ApehNyomtListaAdat> m_NyomtatvanyFeladott = new List<ApehNyomtListaAdat>();

        /// <summary>
        /// A lekérdezés típusai
        /// </summary>
        public static ObservableCollection<KodTablaClass> DolgozoSzuresek
        {
            // Static, so every instance of the control binds to the same list.
            get
            {
                return m_DolgozoSzuresek;
            }
        }

        /// <summary>
        /// Időintervallum bekérése szüksérges-e
        /// </summary>
        public bool IntervallumraSzur
        {
            get
            {
                // True only for filter code 4. The KivalDolgSzures setter raises a change
                // notification for this property, so bindings re-read it.
                return m_KivalDolgSzures == 4;
            }
        }

        /// <summary>
        /// Kiíró könyvtár
        /// </summary>
        public string CelKonyvtar
        {
            get
            {
                return m_CelKonyvtar;
            }
            // Set by the folder dialog after a directory is chosen. The binding shows the new
            // path, and FeladasButton_Click checks that the directory exists before writing
            // anything.
            set
            {
                m_CelKonyvtar = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("CelKonyvtar"));
                }
            }
        }

        public ObservableCollection<KodTablaClass> FeladTipusok
        {
            // Instance wrapper around the static list so that XAML binding to this control can
            // reach it.
            get
            {
                return m_FeladTipusok;
            }
        }

        public short FeladTipus
        {
            get
            {
                return m_FeladTipus;
            }

            set
            {
                // The equality check suppresses the notification when the same value is chosen
                // again. A real change also notifies KivalNyomt, because that property is derived
                // from this field.
                if (m_FeladTipus == value)
                    return;
                m_FeladTipus = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("FeladTipus"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KivalNyomt"));
                }
            }
        }

        public bool KivalNyomt
        {
            get
            {
                // True in forms mode. The XAML can use it to switch between the form grid and the
                // employee grids.
                return m_FeladTipus == 0;
            }
        }

        public short KivalDolgSzures
        {
            get
            {
                return m_KivalDolgSzures;
            }

            set
            {
                // The early return matters here: selecting code 4 again does not reopen the popup.
                // SzuresCombo_MouseDoubleClick exists for that case.
                if (m_KivalDolgSzures == value)
                    return;
                m_KivalDolgSzures = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KivalDolgSzures"));
                    PropertyChanged(this, new PropertyChangedEventArgs("IntervallumraSzur"));
                }
                // Code 4 opens a modal date-range popup. The grid reload happens in its Closed
                // handler, which runs before ShowDialog returns.
                if (m_KivalDolgSzures == 4)
                {
                    IntervallumBekerPopup windu = new IntervallumBekerPopup(m_SzuresKezd, m_SzuresVeg);
                    windu.Owner = Window.GetWindow(this);
                    windu.WindowTitle = "Időintervallum bekérése";
                    windu.Closed += SzuresInterVallumBekerwind_Closed;
                    windu.ShowDialog();
                }
                else
                {
                    // For the other codes the employee grid reloads at once. The current
                    // employee's code is passed so that the same employee is selected again if the
                    // new filter still lists them; 0 means select the first row.
                    int aktidolgszam = 0;
                    if (VanDolgozo)
                    {
                        if (m_DolgozosView.CurrentItem != null)
                            aktidolgszam = ((MarkableDolgozoRecord)m_DolgozosView.CurrentItem).DolgKod;
                    }
                    LoadDataToDolgozoGrid(aktidolgszam);
                }
            }
        }

        /// <summary>
        /// Runs when the interval popup closes. If the popup was confirmed, it copies the chosen
        /// range into SzuresKezd and SzuresVeg. Either way it then reloads the employee grid,
        /// keeping the current employee.
        /// </summary>
        private void SzuresInterVallumBekerwind_Closed(object sender, EventArgs e)
        {
            IntervallumBekerPopup dialog = sender as IntervallumBekerPopup;
            if (dialog != null)
            {
                // Detaches itself so that a later popup is not handled twice and the closed dialog
                // is not kept alive through the delegate.
                EventHandler handler = SzuresInterVallumBekerwind_Closed;
                dialog.Closed -= handler;
                // Only an explicit true result updates the range. Cancel or closing the window
                // keeps the previous dates, but the grid is still reloaded below.
                if (dialog.DialogResult.HasValue && dialog.DialogResult.Value)
                {
                    SzuresKezd = dialog.SzuresKezd;
                    SzuresVeg = dialog.SzuresVeg;
                }
                int aktidolgszam = 0;
                if (VanDolgozo)
                {
                    if (m_DolgozosView.CurrentItem != null)
                        aktidolgszam = ((MarkableDolgozoRecord)m_DolgozosView.CurrentItem).DolgKod;
                }
                LoadDataToDolgozoGrid(aktidolgszam);
            }
        }

        public DateTime SzuresKezd
        {
            get
            {
                return m_SzuresKezd;
            }

            set
            {
                // The equality check keeps the binding from raising a notification when the popup
                // returns the same date.
                if (m_SzuresKezd == value)
                    return;
                m_SzuresKezd = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzuresKezd"));
                }
            }
        }

        public DateTime SzuresVeg
        {
            get
            {
                return m_SzuresVeg;
            }

            set
            {
                // Same equality check as SzuresKezd.
                if (m_SzuresVeg == value)
                    return;
                m_SzuresVeg = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzuresVeg"));
                }
            }
        }

        /// <summary>
        /// Lets the user edit the range again while code 4 is already selected. Reselecting the
        /// same value would not go through the KivalDolgSzures setter because of its equality
        /// check.
        /// </summary>
        private void SzuresCombo_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (m_KivalDolgSzures == 4)
            {
                IntervallumBekerPopup windu = new IntervallumBekerPopup(m_SzuresKezd, m_SzuresVeg);
                windu.Owner = Window.GetWindow(this);
                windu.WindowTitle = "Időintervallum bekérése";
                windu.Closed += SzuresInterVallumBekerwind_Closed;
                windu.ShowDialog();
            }
        }

        /// <summary>
        /// Feladási nyomtatványok listája
        /// </summary>
        public ICollectionView ApehNyomtRecords
        {
            get
            {
                return m_ApehNyomtsView;
            }
            set
            {
                // Replacing the view also notifies VanApehNyomt and ApehNyomtRecord, so anything
                // bound to them re-evaluates against the new list.
                m_ApehNyomtsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ApehNyomtRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanApehNyomt"));
                    PropertyChanged(this, new PropertyChangedEventArgs("ApehNyomtRecord"));
                }
            }
        }

        public ICollectionView ApehDolgNyomtRecords
        {
            get
            {
                return m_ApehDolgNyomtsView;
            }
            set
            {
                // Also notifies VanApehDolgNyomt, because its value depends on the collection
                // behind the new view.
                m_ApehDolgNyomtsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ApehDolgNyomtRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanApehDolgNyomt"));
                }
            }
        }

        public MarkableDolgozoRecord DolgozoRecord
        {
            get
            {
                return m_DolgozoRecord;
            }
            set
            {
                // Reference equality check. DolgozoListDataGrid_SelectionChanged assigns the
                // view's CurrentItem here and then refilters the assignment view against it.
                if (m_DolgozoRecord == value)
                    return;
                m_DolgozoRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgozoRecord"));
                }
            }
        }

        /// <summary>
        /// Van-e nyomtatvány
        /// </summary>
        public bool VanApehNyomt
        {
            get
            {
                // Counts the backing collection, not the view, so sorting has no effect on the
                // result.
                if (m_ApehNyomts == null)
                    return false;
                return m_ApehNyomts.Count > 0;
            }
        }

        /// <summary>
        /// Van-e dolgozóhoz rendelt nyomtatvány
        /// </summary>
        public bool VanApehDolgNyomt
        {
            get
            {
                // Counts all assignment rows, not only those that pass the current employee
                // filter.
                if (m_ApehDolgNyomts == null)
                    return false;
                return m_ApehDolgNyomts.Count > 0;
            }
        }

        /// <summary>
        /// Dolgozók listája
        /// </summary>
        public ICollectionView DolgozoRecords
        {
            get
            {
                return m_DolgozosView;
            }
            set
            {
                m_DolgozosView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgozoRecords"));
                }
            }
        }

        /// <summary>
        /// Van-e dolgozó
        /// </summary>
        public bool VanDolgozo
        {
            get
            {
                // Null only before the constructor creates the collection. Afterwards the result
                // depends purely on how many employees the last load returned.
                if (m_Dolgozos == null)
                    return false;
                return m_Dolgozos.Count > 0;
            }
        }

        /// <summary>
        /// The setup order matters: the evaluator is wired to m_BerPar before anything can evaluate
        /// a formula, and all collections exist before LoadDataToGrid runs at the end.
        /// </summary>
        public wind_anykfelad(berdataprovider DBClient)
        {
            InitializeComponent();
            // Makes this control its own binding source, which is why the properties here raise
            // PropertyChanged themselves.
            DataContext = this;
            dbclient = DBClient;

            // Starts in forms mode on the program's current period. m_Fajta is 0, which selects
            // the first entry of NyomtatvanyFajtak.
            m_Ev = prgvar.Aktidoszak_id;
            m_Fajta = 0;

            // m_BerPar must exist before the interpreters are registered, because each interpreter
            // receives it in its constructor and reads its fields during evaluation.
            m_BerPar = new BerKifejezesParameter(dbclient);
            m_bv = new BerValtErtek();
            // Kifejezés lefordító előkészítése
            m_KifKiert = new KifejezesKiertekelo(true);
            // A függvény- és névértelmező hozzáadása
            m_KifKiert.ErtelmezoRegisztralas(new BerFunkcioErtelmezo(m_BerPar));
            // Registers the name interpreter with the same m_BerPar, so names are resolved from
            // the same employee and period state as functions.
            m_KifKiert.ErtelmezoRegisztralas(new BerNevErtelmezo(m_BerPar));
            // Az egyéb értelmező hozzáadása
            m_KifKiert.ErtelmezoRegisztralas(new BerOtherTokenErtelmezo(m_BerPar));
            // A kifejezés típusa. 0 - szövegek; 1 - számok; 2 - logikai kifejezések
            m_BerPar.KepletTipus = 1;

            // Empty collections are created here so that VanApehNyomt, VanDolgozo and the loaders
            // can rely on non-null instances.
            m_ApehNyomts = new ObservableCollection<EditableApehNyomtRecord>();
            m_Dolgozos = new ObservableCollection<MarkableDolgozoRecord>();
            m_ApehDolgNyomts = new ObservableCollection<EditableApehDolgNyomtRecord>();
            m_OsszesApehDolgNyomt = new ObservableCollection<EditableApehDolgNyomtRecord>();

            m_MarKivalasztottDolgKodok = new List<int>();

            // Blank record so that SzurtFilterRecords has a DolgKod to compare against before the
            // user selects an employee.
            m_DolgozoRecord = new MarkableDolgozoRecord(dbclient);
            // Normalized once here. Every file name built later reuses the result.
            m_CegFnev = CegnevKonvert(prgvar.Cegnev);

            string HibaStr = string.Empty;
            // In demo mode, parameters are read locally, and only when the template version equals
            // prgvar.DemoParameterDatum and is newer than the stored one. Otherwise they are
            // downloaded from the server unless IsMinovels is set.
            if (prgvar.IsDemo)
            {
                // Period 0 skips the parameter refresh entirely.
                if (m_Ev != 0)
                {
                    string[] belepoparancsok = new string[0];
                    // belepoparancsok is filled by GetANYKParSablon through ref and handed
                    // unchanged to AnykParamBeolvas.
                    sablon webparsablon = dbclient.GetANYKParSablon(m_Ev, ref belepoparancsok);
                    if (webparsablon != null)
                    {
                        IdoszakParameter ido = dbclient.GetFrissitDatFromIdoszak(m_Ev);
                        // Reads parameters only when the stored version for this period is older
                        // than the template's version, so an up-to-date period is left alone.
                        if (ido.ANYKParVerzio < webparsablon.verzio)
                        {
                            if (webparsablon.verzio == prgvar.DemoParameterDatum)
                            {
                                if (!dbclient.AnykParamBeolvas(webparsablon, m_Ev, belepoparancsok, ref HibaStr))
                                {
                                    MessageBox.Show("Hiba történt az anyk paraméterek frissítése közben!" + Environment.NewLine + HibaStr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // IsMinovels skips the server download in both the constructor and the Ev setter.
                if (!prgvar.IsMinovels)
                {
                    if (m_Ev != 0)
                    {
                        // A failed download shows HibaStr but does not stop construction. The grid
                        // still loads with whatever parameters are stored.
                        if (!dbclient.DownloadANYKParFromServer(m_Ev, ref HibaStr))
                        {
                            MessageBox.Show(HibaStr);
                        }
                        // Clears any override cursor so the normal cursor returns after the
                        // download.
                        Mouse.OverrideCursor = null;
                    }
                }
            }
            // Initial load in forms mode. Passing null selects the first row of the sorted view.
            LoadDataToGrid(null);
        }

        public short Ev
        {
            get
            {
                return m_Ev;
            }
            // A new period downloads its parameters before PropertyChanged is raised, so bindings
            // see Ev change only after the download. The grids are reloaded by
            // comboBoxidoszak_SelectionChanged, not here.
            set
            {
                if (m_Ev == value)
                    return;
                m_Ev = value;
                if (!prgvar.IsMinovels)
                {
                    if (m_Ev != 0)
                    {
                        string HibaStr = string.Empty;
                        if (!dbclient.DownloadANYKParFromServer(m_Ev, ref HibaStr))
                        {
                            MessageBox.Show(HibaStr);
                        }
                        Mouse.OverrideCursor = null;
                    }
                }
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Ev"));
                }
            }
        }

        /// <summary>
        /// Évek listája
        /// </summary>
        public List<idoszakwidthparams> Idoszakok
        {
            get
            {
                // Bound period list, taken directly from the shared program state.
                return prgvar.idoszakok;
            }
        }

        public short Fajta
        {
            get
            {
                return m_Fajta;
            }
            set
            {
                // Sets the value and notifies without reloading. fajtaCombo_SelectionChanged does
                // the reload for the current mode.
                m_Fajta = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Fajta"));
                }
            }
        }

        /// <summary>
        /// A nyomtatvány típusok
        /// </summary>
        public ObservableCollection<KodTablaClass> NyomtatvanyFajtak
        {
            get
            {
                return m_NyomtatvanyFajtak;
            }
        }

        public string Keresett
        {
            get
            {
                return m_Keresett;
            }
            set
            {
                // Bound search text for the form grid. It notifies on every assignment.
                m_Keresett = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
                }
            }
        }

        /// <summary>
        /// Loads the grid for the newly chosen mode only if it is still empty. Switching back and
        /// forth therefore keeps the ticks and selections made earlier in each mode.
        /// </summary>
        private void TipusCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (m_FeladTipus == 0)
            {
                if (!VanApehNyomt)
                    LoadDataToGrid(null);
            }
            else
            {
                if (!VanDolgozo)
                {
                    // First switch to employee mode: 0 selects the first employee, then the
                    // assignment rows are loaded and filtered to that employee.
                    LoadDataToDolgozoGrid(0);
                    LoadDataToDolgNyomtGrid();
                }
            }
        }

        /// <summary>
        /// A new period reloads only the list of the current mode, because form lists depend on
        /// m_Ev. In employee mode the employee grid itself is not reloaded.
        /// </summary>
        private void comboBoxidoszak_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (m_FeladTipus == 0)
                LoadDataToGrid(null);
            else
                LoadDataToDolgNyomtGrid();
        }

        /// <summary>
        /// Same as the period change, driven by m_Fajta.
        /// </summary>
        private void fajtaCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (m_FeladTipus == 0)
                LoadDataToGrid(null);
            else
                LoadDataToDolgNyomtGrid();
        }

        /// <summary>
        /// Clears the sort descriptions before adding, so repeated calls do not stack duplicate
        /// keys. Callers must have assigned ApehNyomtRecords first.
        /// </summary>
        private void SetOrder()
        {
            ApehNyomtRecords.SortDescriptions.Clear();
            ApehNyomtRecords.SortDescriptions.Add(new SortDescription("KapcsoltMegnev", ListSortDirection.Ascending));
        }

        /// <summary>
        /// Reloads the forms of mode 0 with default submission settings and reselects aktrec by
        /// NyomtipAzon when it is still listed. Passing null, or a form that is no longer listed,
        /// moves to the first row.
        /// </summary>
        private void LoadDataToGrid(EditableApehNyomtRecord aktrec)
        {
            // Also refills the wider assignment list, using the same period and kind filters.
            m_OsszesApehDolgNyomt.Clear();
            List<ApehDolgNyomtAdat> alllist = dbclient.GetAllApehDolgNyomt(m_Ev, m_Fajta, false);
            foreach (ApehDolgNyomtAdat elem in alllist)
            {
                EditableApehDolgNyomtRecord ujelem = new EditableApehDolgNyomtRecord(dbclient, elem);
                m_OsszesApehDolgNyomt.Add(ujelem);
            }

            m_ApehNyomts.Clear();
            // The third argument is true here and false in the call above, so the two lists can
            // differ.
            List<ApehNyomt> nytlist = dbclient.GetAllApehNyomt(m_Ev, m_Fajta, true);
            foreach (ApehNyomt elem in nytlist)
            {
                EditableApehNyomtRecord ujelem = new EditableApehNyomtRecord(dbclient, elem);
                // Default period is the whole current month: Kezddat is the 1st and Vegdat is
                // DaysInMonth later, so in a leap-year February Vegdat is the 29th.
                ujelem.Kezddat=new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                ujelem.Vegdat= new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month));
                // Defaults for a fresh form: payroll-calculated employees only, active in the
                // period, and BevallasJellege 0. The parameter popup can change them before
                // submission.
                ujelem.Berszamfejtett = true;
                ujelem.IdoszakbanAktiv = true;
                ujelem.BevallasJellege = 0;
                // Default file name is NyomtipAzon, company short name and two-digit current month
                // joined by underscores; in March the last part is "03". FeladasButton_Click
                // rebuilds it from the saved parameters.
                ujelem.FeladasFileName = ujelem.NyomtipAzon + "_" + m_CegFnev + "_" + DateTime.Today.Month.ToString("00");
                // EredetiXmlNev keeps the initial name next to FeladasFileName, which the user may
                // edit later.
                ujelem.EredetiXmlNev = ujelem.FeladasFileName;
                m_ApehNyomts.Add(ujelem);
            }
            // GetDefaultView returns the same view for the same collection, so the sort is
            // reapplied here and Refresh shows the new contents in sorted order.
            ApehNyomtRecords = CollectionViewSource.GetDefaultView(m_ApehNyomts);
            SetOrder();
            ApehNyomtRecords.Refresh();
            // Null means no row to restore, so the first row in sort order becomes current.
            if (aktrec == null)
                ApehNyomtRecords.MoveCurrentToFirst();
            else
            {
                bool nyomvan = false;
                // Iterating the view walks the sorted items, so if several rows share NyomtipAzon
                // the first in sort order is chosen.
                foreach (EditableApehNyomtRecord item in ApehNyomtRecords)
                {
                    if (item.NyomtipAzon == aktrec.NyomtipAzon)
                    {
                        ApehNyomtRecords.MoveCurrentTo(item);
                        nyomvan = true;
                        break;
                    }
                }
                if (!nyomvan)
                    ApehNyomtRecords.MoveCurrentToFirst();
            }
        }

        /// <summary>
        /// Nyomtatványokhoz tartozó dolgozók betöltése
        /// </summary>
        private void LoadDataToDolgNyomtGrid()
        {
            m_OsszesApehDolgNyomt.Clear();
            List<ApehDolgNyomtAdat> alllist = dbclient.GetAllApehDolgNyomt(m_Ev, m_Fajta, false);
            foreach (ApehDolgNyomtAdat elem in alllist)
            {
                EditableApehDolgNyomtRecord ujelem = new EditableApehDolgNyomtRecord(dbclient, elem);
                m_OsszesApehDolgNyomt.Add(ujelem);
            }

            // Unlike m_OsszesApehDolgNyomt, this list is fetched with the last argument true and
            // is the one shown and submitted.
            m_ApehDolgNyomts.Clear();
            List<ApehDolgNyomtAdat> nytlist = dbclient.GetAllApehDolgNyomt(m_Ev, m_Fajta, true);
            foreach (ApehDolgNyomtAdat elem in nytlist)
            {
                EditableApehDolgNyomtRecord ujelem = new EditableApehDolgNyomtRecord(dbclient, elem);

                m_ApehDolgNyomts.Add(ujelem);
            }
            // Setting the filter to null first makes the view drop the old predicate before the
            // new one is applied, so every row is re-evaluated against the current employee.
            ApehDolgNyomtRecords = CollectionViewSource.GetDefaultView(m_ApehDolgNyomts);
            ApehDolgNyomtRecords.Filter = null;
            ApehDolgNyomtRecords.Filter = new Predicate<object>(SzurtFilterRecords);
        }

        /// <summary>
        /// Dolgozók betöltése
        /// </summary>
        private void LoadDataToDolgozoGrid(int dolgkod)
        {
            // Before the records are replaced, every row's tick is copied into
            // m_MarKivalasztottDolgKodok: ticked codes are added and unticked ones removed.
            // Employees hidden by the new filter keep their stored state.
            if (DolgozoRecords != null)
            {
                foreach (MarkableDolgozoRecord item in DolgozoRecords)
                {
                    if (item.DolgozoHozzarendelt)
                    {
                        if (!m_MarKivalasztottDolgKodok.Contains(item.DolgKod))
                            m_MarKivalasztottDolgKodok.Add(item.DolgKod);
                    }
                    else
                    {
                        if (m_MarKivalasztottDolgKodok.Contains(item.DolgKod))
                            m_MarKivalasztottDolgKodok.Remove(item.DolgKod);
                    }
                }
            }

            m_Dolgozos.Clear();
            // All three filter values are passed on every call; the dates matter only for code 4.
            List<DolgozoKijelolAdat> dollist = dbclient.GetAllDolgozoForKijel(m_KivalDolgSzures, m_SzuresKezd, m_SzuresVeg);
            foreach (DolgozoKijelolAdat elem in dollist)
            {
                MarkableDolgozoRecord ujelem = new MarkableDolgozoRecord(dbclient, elem);
                // Restores ticks by code, so an employee ticked under one filter stays ticked
                // after switching to another filter and back.
                if (m_MarKivalasztottDolgKodok.Contains(elem.DolgKod))
                    ujelem.DolgozoHozzarendelt = true;
                m_Dolgozos.Add(ujelem);
            }
            // Sorted by name without title, so prefix search and ordering ignore academic titles.
            DolgozoRecords = CollectionViewSource.GetDefaultView(m_Dolgozos);
            DolgozoRecords.SortDescriptions.Clear();
            DolgozoRecords.SortDescriptions.Add(new SortDescription("DolgozoNevTitulusNelkul", ListSortDirection.Ascending));
            DolgozoRecords.Refresh();
            // 0 selects the first row. Any other code is looked up in the sorted view and falls
            // back to the first row when that employee is no longer listed.
            if (dolgkod == 0)
                DolgozoRecords.MoveCurrentToFirst();
            else
            {
                bool dolgvan = false;
                foreach (MarkableDolgozoRecord item in DolgozoRecords)
                {
                    if (item.DolgKod == dolgkod)
                    {
                        DolgozoRecords.MoveCurrentTo(item);
                        dolgvan = true;
                        break;
                    }
                }
                if (!dolgvan)
                    DolgozoRecords.MoveCurrentToFirst();
            }
        }

        /// <summary>
        /// Reapplies the KapcsoltMegnev sort. The combo's own value does not change the sort key
        /// here.
        /// </summary>
        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrder();
        }

        /// <summary>
        /// Jumps to the first form, in sort order, whose KapcsoltMegnev starts with the typed text,
        /// ignoring case. An empty box leaves the selection alone.
        /// </summary>
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string keresstr = (sender as TextBox).Text;
            if (keresstr != "")
            {
                foreach (EditableApehNyomtRecord item in ApehNyomtRecords)
                {
                    // Math.Min keeps Substring within the name when the search text is longer:
                    // "abcdef" against "ABC" compares "ABC" with "ABCDEF" and fails instead of
                    // throwing.
                    if (item.KapcsoltMegnev.Substring(0, Math.Min(keresstr.Length, item.KapcsoltMegnev.Length)).ToUpper() == keresstr.ToUpper())
                    {
                        ApehNyomtRecords.MoveCurrentTo(item);
                        // Scrolls to the grid's SelectedItem, which is expected to follow the
                        // view's current item just set.
                        ApehNyomtDataGrid.ScrollIntoView(ApehNyomtDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps m_ErrorCount in step with binding validation errors and notifies Tarolhat, so
        /// anything bound to it re-reads its value whenever the error count changes.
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

        /// <summary>
        /// A cégnévben előforduló hibás karakterek lecserélése
        /// </summary>
        /// <param name="cnev"></param>
        /// <returns></returns>
        private string CegnevKonvert(string cnev)
        {
            // The text is upper-cased first, then MindStringCsere is given pairs that map accented
            // vowels to plain capitals and remove path, quote, punctuation and space characters.
            // The result is embedded in file names, where characters such as / \ : " < > ? are not
            // allowed on Windows.
            string vissza = cnev.ToUpper();
            vissza = vissza.MindStringCsere("Á", "A");
            vissza = vissza.MindStringCsere("É", "E");
            vissza = vissza.MindStringCsere("Í", "I");
            vissza = vissza.MindStringCsere("Ü", "U");
            vissza = vissza.MindStringCsere("Ű", "U");
            vissza = vissza.MindStringCsere("Ú", "U");
            vissza = vissza.MindStringCsere("Ő", "O");
            vissza = vissza.MindStringCsere("Ö", "O");
            vissza = vissza.MindStringCsere("Ó", "O");
            vissza = vissza.MindStringCsere("á", "A");
            vissza = vissza.MindStringCsere("é", "E");
            vissza = vissza.MindStringCsere("í", "I");
            vissza = vissza.MindStringCsere("ü", "U");
            vissza = vissza.MindStringCsere("ű", "U");
            vissza = vissza.MindStringCsere("ú", "U");
            vissza = vissza.MindStringCsere("ő", "O");
            vissza = vissza.MindStringCsere("ö", "O");
            vissza = vissza.MindStringCsere("ó", "O");
            vissza = vissza.MindStringCsere("/", "");
            vissza = vissza.MindStringCsere(@"\", "");
            vissza = vissza.MindStringCsere("\"", "");
            vissza = vissza.MindStringCsere(":", "");
            vissza = vissza.MindStringCsere(";", "");
            vissza = vissza.MindStringCsere(".", "");
            vissza = vissza.MindStringCsere(" ", "");
            vissza = vissza.MindStringCsere("'", "");
            vissza = vissza.MindStringCsere(">", "");
            vissza = vissza.MindStringCsere("<", "");
            vissza = vissza.MindStringCsere(",", "");
            vissza = vissza.MindStringCsere("?", "");
            vissza = vissza.MindStringCsere("!", "");
            vissza = vissza.MindStringCsere("%", "");
            return vissza;
        }

        /// <summary>
        /// Ticks every form in the view. The form view has no filter, so this covers the whole
        /// list.
        /// </summary>
        private void MindKijelolButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (EditableApehNyomtRecord item in ApehNyomtRecords)
            {
                item.NyomtKijelolt = true;
            }
        }

        /// <summary>
        /// Unticks every form in the view.
        /// </summary>
        private void MindVisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (EditableApehNyomtRecord item in ApehNyomtRecords)
            {
                item.NyomtKijelolt = false;
            }
        }

        /// <summary>
        /// Uses the WinForms folder dialog, starting from the current target directory.
        /// </summary>
        private void ButtonCelkonytar_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog ujdlg = new System.Windows.Forms.FolderBrowserDialog();
            ujdlg.SelectedPath = m_CelKonyvtar;
            ujdlg.Description = "Cél könyvtár kiválasztása";
            System.Windows.Forms.DialogResult eredm = ujdlg.ShowDialog();
            if (eredm == System.Windows.Forms.DialogResult.OK)
            {
                // The chosen path goes through strproc.Teljesutvonal before use, since later code
                // appends file names directly to it.
                CelKonyvtar = strproc.Teljesutvonal(ujdlg.SelectedPath);
                tools.xml_parameterek xmlparamok = new xml_parameterek();
                System.Collections.Hashtable paramlist = new System.Collections.Hashtable();
                paramlist.Add("ANYKDir", CelKonyvtar);
                // Saves the path to the workstation parameters. prgvar.ANYKDir is updated only
                // when the save succeeds, while this control keeps the new path either way.
                if (xmlparamok.Munkaallomas_ParamModi(paramlist))
                {
                    prgvar.ANYKDir = CelKonyvtar;
                }
            }
        }

        /// <summary>
        /// Unticks every employee in the view; the employee view has no filter.
        /// m_MarKivalasztottDolgKodok is brought in line on the next reload or submit.
        /// </summary>
        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (MarkableDolgozoRecord item in DolgozoRecords)
            {
                item.DolgozoHozzarendelt = false;
            }
        }

        /// <summary>
        /// Ticks every employee currently listed.
        /// </summary>
        private void HozzarendelButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (MarkableDolgozoRecord item in DolgozoRecords)
            {
                item.DolgozoHozzarendelt = true;
            }
        }

        /// <summary>
        /// Prefix search on DolgozoNev, the same way as KeresTextBox_TextChanged. It matches the
        /// name with title, although the list is sorted without titles.
        /// </summary>
        private void DolgozoKeresesTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string keresstr = (sender as TextBox).Text;
            if (keresstr != "")
            {
                foreach (MarkableDolgozoRecord item in DolgozoRecords)
                {
                    if (item.DolgozoNev.Substring(0, Math.Min(keresstr.Length, item.DolgozoNev.Length)).ToUpper() == keresstr.ToUpper())
                    {
                        DolgozoRecords.MoveCurrentTo(item);
                        DolgozoListDataGrid.ScrollIntoView(DolgozoListDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Gathers the forms to submit, loads each one's saved parameters with today as the default
        /// dates, derives file names, then opens the modal parameter popup. The actual writing
        /// starts in fparambeker_Closed.
        /// </summary>
        private void FeladasButton_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is gathered while the target directory is missing, because all output paths
            // are built on it.
            if (!Directory.Exists(m_CelKonyvtar))
            {
                MessageBox.Show("A cél könyvtár nem létezik!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                m_FeladandoApehNyomts = new ObservableCollection<EditableApehNyomtRecord>();

                // Starts a fresh collection for the PDF check list, so it holds only what this
                // submit writes.
                m_NyomtatvanyFeladott.Clear();

                if (m_FeladTipus == 0)
                {
                    // Mode 0: the ticked rows themselves are submitted, so edits made to them in
                    // the grid carry into the popup.
                    List<EditableApehNyomtRecord> feladnytlist = m_ApehNyomts.Where(ny => ny.NyomtKijelolt).ToList();
                    foreach (EditableApehNyomtRecord item in feladnytlist)
                    {
                        item.FeladTipus = 0;
                        m_FeladandoApehNyomts.Add(item);
                    }
                }
                else
                {
                    // Mode 1: the grid's current ticks are first copied into
                    // m_MarKivalasztottDolgKodok, the same way as in LoadDataToDolgozoGrid,
                    // because the list is read below and again when the files are written.
                    if (DolgozoRecords != null)
                    {
                        foreach (MarkableDolgozoRecord item in DolgozoRecords)
                        {
                            if (item.DolgozoHozzarendelt)
                            {
                                if (!m_MarKivalasztottDolgKodok.Contains(item.DolgKod))
                                    m_MarKivalasztottDolgKodok.Add(item.DolgKod);
                            }
                            else
                            {
                                if (m_MarKivalasztottDolgKodok.Contains(item.DolgKod))
                                    m_MarKivalasztottDolgKodok.Remove(item.DolgKod);
                            }
                        }
                    }

                    // Assigned rows of ticked employees, reduced by NyomtatvanyComparer to entries
                    // it treats as distinct, so a form assigned to several employees is requested
                    // once.
                    var nyomtlist = m_ApehDolgNyomts
                        .Where(ny => m_MarKivalasztottDolgKodok.Contains(ny.DolgKod)
                        && ny.Hozzarendelt)
                        .ToList()
                        .Distinct(new NyomtatvanyComparer());
                    foreach (EditableApehDolgNyomtRecord item in nyomtlist)
                    {
                        // Builds a fresh form record from the form definition for that year and
                        // form id. Its defaults come from the record class, not from
                        // LoadDataToGrid.
                        ApehNyomt kifeladnyt = dbclient.GetApehNyomt(item.Ev, item.NyomtTipAzon);
                        EditableApehNyomtRecord ujnyt = new EditableApehNyomtRecord(dbclient, kifeladnyt);
                        ujnyt.FeladTipus = 1;
                        m_FeladandoApehNyomts.Add(ujnyt);
                    }
                }
                // With nothing selected, an error is shown and the popup is not opened.
                if (m_FeladandoApehNyomts.Count == 0)
                {
                    MessageBox.Show("Nincs kijelölve egyetlen nyomtatvány sem a feladáshoz!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    foreach (EditableApehNyomtRecord item in m_FeladandoApehNyomts)
                    {
                        // Saved parameters are looked up by list key, form id and current user.
                        // When none exist, FeladParameter keeps whatever the record already holds.
                        Berlistapar par = dbclient.GetBerListaParam(m_ListaKod, item.NyomtipAzon, prgvar.Aktuseradat.accnev);
                        if(par != null)
                        { 
                            item.FeladParameter = dbclient.BerListaParamXmlbol(par.param);
                        }
                        // Missing dates default to today, so the month used in the file name and
                        // the quarter check below always have a value.
                        if (!item.FeladParameter.Datumtol.HasValue)
                        {
                            item.FeladParameter.Datumtol = DateTime.Today;
                        }
                        if (!item.FeladParameter.Datumig.HasValue)
                        {
                            item.FeladParameter.Datumig = DateTime.Today;
                        }
                        // The file name month comes from Datumtol: form "X", company "CEG" and a
                        // Datumtol in May give "X_CEG_05".
                        item.FeladasFileName =item.NyomtipAzon + "_" + m_CegFnev + "_" + ((DateTime)item.FeladParameter.Datumtol).Month.ToString("00");
                        item.EredetiXmlNev = item.FeladasFileName;
                        item.BevallasGyakorisaga = dbclient.GetNyomtatvanyGyakorisagANYK(item.Ev, item.NyomtipAzon);
                        // A Datumig month divisible by 3 sets the flag to 1: June gives 6 % 3 = 0,
                        // so 1; May gives 5 % 3 = 2, so 0.
                        short negyedekikellkitolt = ((DateTime)item.FeladParameter.Datumig).Month % 3 == 0 ? (short)1 : (short)0;
                        item.NegyedEvesBerenKivuliAtad = negyedekikellkitolt;
                    }

                    // The popup gets the mode too, and its ApehNyomtRecords is iterated by
                    // fparambeker_Closed.
                    PopupAnykFeladParamBeker fparambeker = new PopupAnykFeladParamBeker(m_FeladandoApehNyomts, m_FeladTipus);

                    fparambeker.Owner = Application.Current.MainWindow;
                    fparambeker.WindowTitle = "Feladás paraméterek bekérése";
                    fparambeker.Closed += fparambeker_Closed;
                    fparambeker.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Runs after the parameter popup closes. On confirmation it saves each form's parameters,
        /// asks before overwriting existing files, checks payroll data and collects warnings,
        /// writes the XML files on a progress-dialog worker, then reports errors or offers the PDF
        /// check lists.
        /// </summary>
        private void fparambeker_Closed(object sender, EventArgs e)
        {
            PopupAnykFeladParamBeker dialog = sender as PopupAnykFeladParamBeker;
            if (dialog != null)
            {
                EventHandler handler = fparambeker_Closed;
                // Detaches itself so the dialog is not handled again and is not kept referenced.
                dialog.Closed -= handler;
                // A null or false DialogResult ends here, and nothing is saved or written.
                if (dialog.DialogResult ?? false)
                {
                    string FileNev = string.Empty;
                    bool jo = true;
                    // Parameters are saved before anything is written, so they survive a later
                    // cancel. BerListaParamMuv gets operation 1 when a saved row already exists
                    // for key, form and user, and 0 when none exists.
                    foreach (EditableApehNyomtRecord item in dialog.ApehNyomtRecords)
                    {
                        Berlistapar par = new Berlistapar();
                        par.listakod = m_ListaKod;
                        par.listaazon = item.NyomtipAzon;
                        par.accnev = prgvar.Aktuseradat.accnev;
                        par.param = dbclient.BerListaParamXmlbe(item.FeladParameter, par.listakod);
                        if (dbclient.BerListaParamExists(par.listakod, par.listaazon, par.accnev))
                            dbclient.BerListaParamMuv(par, 1);
                        else
                            dbclient.BerListaParamMuv(par,0);
                    }
                    // Asks about each existing file built from FeladasFileName. One cancel stops
                    // the whole submission. The per-employee files of layout 0 carry extra name
                    // parts and are not checked here.
                    foreach (EditableApehNyomtRecord item in dialog.ApehNyomtRecords)
                    {
                        FileNev = m_CelKonyvtar + item.FeladasFileName.Trim() + ".xml";
                        if (File.Exists(FileNev))
                        {
                            if (MessageBox.Show("A " + FileNev + " nevű fájl már létezik. Felülírjam?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
                            {
                                jo = false;
                                break;
                            }
                        }
                    }
                    if (!jo)
                        return;

                    List<string> errorlist = new List<string>();
                    // List of written files, placed in the target directory next to the XML files.
                    string FeladTxtNev = m_CelKonyvtar + "felad.txt";
                    StringBuilder sbtxt = new StringBuilder();
                    string hiba = string.Empty;
                    // Warnings gathered across all forms and shown together before writing.
                    List<string> hibauzen = new List<string>();
                    foreach (EditableApehNyomtRecord item in dialog.ApehNyomtRecords)
                    {
                        // For this form id, employees returned by GetKerelemAdatok with flag 0 are
                        // listed and the user decides whether to continue. A decline stores false
                        // in jo and stops the check loop.
                        if(item.NyomtipAzon == "1908M")
                        {
                            List<KerelemAdatok> kerelemlist = dbclient.GetKerelemAdatok(item.Kezddat.Value, item.Vegdat.Value, 0);
                            if(kerelemlist.Count > 0)
                            {
                                string kerstr = "A következő dolgozóknál olyan kedvezményes foglalkoztatás módot adott meg, amelynél abban az esetben, ha a dolgozó anyasági ellátásban részesült illetve jelenleg is részesül ki kell tölteni a 1908A-01-03 lapon a Kérelem adatokat.";
                                foreach(KerelemAdatok kd in kerelemlist)
                                {
                                    kerstr += Environment.NewLine + kd.Vezeteknev + " " + kd.Utonev;
                                }
                                kerstr += Environment.NewLine + "Ha szeretné, hogy a Kérelem adatok kitöltésre kerüljenek, a feladás előtt kérem jelölje ezt a kedvezmény adatoknál.";
                                kerstr += Environment.NewLine + "Folytatja a feladást?";
                                jo = MessageBox.Show(kerstr, "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK;
                                if (!jo)
                                {
                                    break;
                                }
                            }
                        }
                        // A nyomtatványon feladandó dolgozók meghatározása
                        if (m_FeladTipus == 0)
                        {
                            // Mode 0 asks the database for the form's employees, passing false for
                            // the payroll-calculated flag. The writing step repeats this call with
                            // the record's own Berszamfejtett value.
                            item.NyomtatvanyhozFeladandoDolgozok = dbclient.GetAllDolgKodForNyomt(item.Ev, item.NyomtipAzon, item.Kezddat.Value, item.Vegdat.Value, false, item.IdoszakbanAktiv);
                        }
                        else
                        {
                            // Mode 1 takes the ticked employees who have this form assigned.
                            item.NyomtatvanyhozFeladandoDolgozok = m_ApehDolgNyomts.Where(d => m_MarKivalasztottDolgKodok.Contains(d.DolgKod) && d.Hozzarendelt && d.NyomtTipAzon == item.NyomtipAzon).Select(d => d.DolgKod).ToList();
                        }
                        // Minden dolgozóhoz elvileg van számfejtés
                        if (item.NyomtipAzon == item.Ev.ToString().Substring(2,2) + "08M" || item.NyomtipAzon == item.Ev.ToString().Substring(2,2) + "08A")
                        {
                            // Applied only to the two form ids made from the year's last two
                            // digits plus "08M" or "08A"; a year ending in 25 gives "2508M" and
                            // "2508A". Employees with payroll in the period but without the
                            // assignment are listed.
                            List<HibasSzamfejtes> vanszamfejtesnincshiszamlist = dbclient.GetVanSzamfejtesIdoszakbanNincsHozzarendeles(item.NyomtatvanyhozFeladandoDolgozok, (DateTime)item.Kezddat, (DateTime)item.Vegdat, true);
                            if (vanszamfejtesnincshiszamlist != null && vanszamfejtesnincshiszamlist.Count > 0)
                            {
                                foreach (HibasSzamfejtes item2 in vanszamfejtesnincshiszamlist)
                                {
                                    hibauzen.Add(item2.DolgNev + " " + item2.Alkkar
                                        + " alkalmazás módú dolgozónak van számfejtése a megadott időszakban (" + ((DateTime)item2.Szamfejtdat).ToString("yyyy.MM.dd") + "), de nincs hozzárendelve a " + item.NyomtipAzon + " nyomtatványhoz");
                                }
                            }
                            if (m_FeladTipus == 0)
                            {
                                // In mode 0 the "08A" form's employees are also checked with false
                                // as the last flag, whichever of the two forms is being submitted.
                                string autoknytip = item.Ev.ToString().Substring(2, 2) + "08A";
                                List<int> vanszamfejtesnincshozz = dbclient.GetAllDolgKodForNyomt(item.Ev, autoknytip, (DateTime)item.Kezddat, (DateTime)item.Vegdat, false, item.IdoszakbanAktiv);
                                List<HibasSzamfejtes> vanszamfejtesnincshiszamlist2 = dbclient.GetVanSzamfejtesIdoszakbanNincsHozzarendeles(vanszamfejtesnincshozz, (DateTime)item.Kezddat, (DateTime)item.Vegdat, false);
                                if (vanszamfejtesnincshiszamlist2 != null && vanszamfejtesnincshiszamlist2.Count > 0)
                                {
                                    foreach (HibasSzamfejtes item3 in vanszamfejtesnincshiszamlist2)
                                    {
                                        hibauzen.Add(item3.DolgNev + " " + item3.Alkkar
                                            + " alkalmazás módú dolgozónak van számfejtése a megadott időszakban (" + ((DateTime)item3.Szamfejtdat).ToString("yyyy.MM.dd") + "), de nincs hozzárendelve a " + autoknytip + " nyomtatványhoz");
                                    }
                                }
                            }
                        }

                        // Assigned employees who have no payroll calculation in the form's period.
                        List<HibasSzamfejtes> hibszamlist = dbclient.GetNincsSzamfejtesIdoszakban(item.NyomtatvanyhozFeladandoDolgozok, (DateTime)item.Kezddat, (DateTime)item.Vegdat);
                        if (hibszamlist != null && hibszamlist.Count > 0)
                        {
                            foreach (HibasSzamfejtes hsz in hibszamlist)
                            {
                                hibauzen.Add(item.NyomtipAzon + " nyomtatványhoz hozzárendelt " + hsz.DolgNev + " " + hsz.Alkkar + " alkalmazás módhoz nincs számfejtés a megadott időszakban ");
                            }
                        }

                        // Assigned employees with simplified-employment days recorded but no
                        // payroll calculation in the period.
                        List<HibasSzamfejtes> hibszamlist2 = dbclient.GetNincsSzamfejtesIdoszakbanZ(item.NyomtatvanyhozFeladandoDolgozok, (DateTime)item.Kezddat, (DateTime)item.Vegdat);
                        if (hibszamlist2 != null && hibszamlist2.Count > 0)
                        {
                            foreach (HibasSzamfejtes hsz in hibszamlist2)
                            {
                                hibauzen.Add(item.NyomtipAzon + " nyomtatványhoz hozzárendelt " + hsz.DolgNev + " " + hsz.Alkkar + " alkalmazás módhoz van rögzítve egyszerűsített foglalkoztatás nap és nincs számfejtés a megadott időszakban  ");
                            }
                        }

                        // Payroll calculations in the period that carry an error code.
                        List<HibasSzamfejtes> hiblist = dbclient.GetSzamfejtesHibaListIdoszakban(item.NyomtatvanyhozFeladandoDolgozok, (DateTime)item.Kezddat, (DateTime)item.Vegdat);
                        if (hiblist != null && hiblist.Count > 0)
                        {
                            foreach (HibasSzamfejtes hsz in hiblist)
                            {
                                // The error code is turned into its name through
                                // prgvar.SzfejHibaTipusok. An unknown code yields null, which
                                // concatenates as empty text.
                                string hibstr = prgvar.SzfejHibaTipusok.Where(ht => ht.Kod == hsz.HibaKod).Select(ht => ht.Nev).FirstOrDefault();
                                hibauzen.Add(item.NyomtipAzon + " nyomtatványhoz hozzárendelt " + hsz.DolgNev + " " + hsz.Alkkar + " alkalmazás módú dolgozó " + ((DateTime)hsz.Szamfejtdat).ToString("yyyy.MM.dd") + " dátumú számfejtése hibás:" + hibstr);
                            }
                        }
                    }

                    Bceg ceg = dbclient.GetBcegAdatForList();
                    string Telepulesnev = string.Empty;
                    string Utca = string.Empty;
                    // When there are warnings, the list window is shown modally at four-fifths of
                    // the owner window's size, then the user's answer replaces jo.
                    if (hibauzen.Count > 0)
                    {
                        HibauzWindow hibauzwind = new HibauzWindow();
                        hibauzwind.Owner = Window.GetWindow(this);
                        hibauzwind.Height = hibauzwind.Owner.Height * 4.0 / 5.0;
                        hibauzwind.Width = hibauzwind.Owner.Width * 4.0 / 5.0;
                        hibauzwind.WindowTitle = "Kijelölt nyomtatványokkal kapcsolatos hibák";
                        hibauzwind.Hibauzenetek = hibauzen;
                        hibauzwind.ShowDialog();
                        jo = MessageBox.Show("A hibák ellenére szeretné folytatni a nyomtatványok feladását?", "Kérdés",
                            MessageBoxButton.OKCancel) == MessageBoxResult.OK;
                    }
                    if (jo)
                    {
                        // File writing runs inside ProgressDialog.Execute with bw and we as the
                        // worker and its event arguments. Each ReportWithCancellationCheck updates
                        // the sub-label and returns true once the user has cancelled, which ends
                        // the work at that point.
                        var pdresult = ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Feladás fájlok készítése...", (bw, we) =>
                        {
                            foreach (EditableApehNyomtRecord item in dialog.ApehNyomtRecords)
                            {
                                if (ProgressDialog.ProgressDialog.ReportWithCancellationCheck(bw, we, item.KapcsoltMegnev))
                                {
                                    return;
                                }
                                // No KapcsAzon means a standalone form. Otherwise KapcsAzon names
                                // a second form that is written into the same file ahead of this
                                // one.
                                if (String.IsNullOrWhiteSpace(item.KapcsAzon))
                                {
                                    if (m_FeladTipus == 0)
                                    {
                                        // The employee list is queried again here, this time with
                                        // the record's Berszamfejtett, so it can differ from the
                                        // one used for the warnings.
                                        item.NyomtatvanyhozFeladandoDolgozok = dbclient.GetAllDolgKodForNyomt(item.Ev, item.NyomtipAzon, (DateTime)item.Kezddat, (DateTime)item.Vegdat, item.Berszamfejtett, item.IdoszakbanAktiv);
                                    }
                                    else
                                    {
                                        item.NyomtatvanyhozFeladandoDolgozok = m_ApehDolgNyomts.Where(d => m_MarKivalasztottDolgKodok.Contains(d.DolgKod) && d.Hozzarendelt && d.NyomtTipAzon == item.NyomtipAzon).Select(d => d.DolgKod).ToList();
                                    }
                                    // Tablazat picks the layout: 0 writes one file per employee,
                                    // while 1 and 2 write one file holding all employees and take
                                    // the same code path here.
                                    switch (item.Tablazat)
                                    {
                                        // Az összes dolgozóhoz generál egy dolgozó lapot
                                        case 0:
                                            // Each employee is loaded in full for the file name
                                            // and the display names. The single-element list makes
                                            // EgyNyomtatvanyFelad treat them as the only selected
                                            // employee.
                                            foreach (int dolgkod in item.NyomtatvanyhozFeladandoDolgozok)
                                            {
                                                Dolgozo dolgozo = dbclient.GetDolgozo(dolgkod);
                                                List<int> egyelidolgkodok = new List<int>();
                                                egyelidolgkodok.Add(dolgozo.dolg_kod);
                                                // Each non-empty part adds a leading space except
                                                // the title. Without a title the name starts with a
                                                // space, and the title-free variant always does when
                                                // it has a surname.
                                                string dolgnev = (String.IsNullOrEmpty(dolgozo.titulus) ? "" : dolgozo.titulus)
                                                     + (String.IsNullOrEmpty(dolgozo.vezeteknev) ? "" : " " + dolgozo.vezeteknev)
                                                     + (String.IsNullOrEmpty(dolgozo.utonev1) ? "" : " " + dolgozo.utonev1)
                                                     + (String.IsNullOrEmpty(dolgozo.utonev2) ? "" : " " + dolgozo.utonev2);
                                                string dolgnevtitulusnelkul = (String.IsNullOrEmpty(dolgozo.vezeteknev) ? "" : " " + dolgozo.vezeteknev)
                                                     + (String.IsNullOrEmpty(dolgozo.utonev1) ? "" : " " + dolgozo.utonev1)
                                                     + (String.IsNullOrEmpty(dolgozo.utonev2) ? "" : " " + dolgozo.utonev2);
                                                if (ProgressDialog.ProgressDialog.ReportWithCancellationCheck(bw, we, item.KapcsoltMegnev + " " + dolgnev))
                                                {
                                                    return;
                                                }
                                                // Per-employee file: base name, trimmed surname and
                                                // trimmed tax number, such as
                                                // "X_CEG_05_Surname_Number.xml". Characters in these
                                                // parts are not normalized.
                                                FileNev = m_CelKonyvtar + item.FeladasFileName.Trim() + "_" + dolgozo.vezeteknev.Trim() + "_" + dolgozo.adoszam.Trim() + ".xml";

                                                StringBuilder sbind = new StringBuilder();
                                                // Each file is the XML header, one or more form
                                                // blocks from EgyNyomtatvanyFelad, then the closing
                                                // root tag. A block that fails is rolled back inside
                                                // EgyNyomtatvanyFelad, so the file stays
                                                // well-formed.
                                                XmlFejIr(ref sbind, item.NyomtFajta);
                                                EgyNyomtatvanyFelad(item, true, dolgozo.dolg_kod, egyelidolgkodok, ref errorlist, ref sbind, bw, dolgnev, dolgozo.adoszam, dolgnevtitulusnelkul);
                                                XmlLabIr(ref sbind);
                                                // Code page 1250 matches the encoding named in the
                                                // XML declaration written by XmlFejIr. The false
                                                // argument overwrites existing files.
                                                using (StreamWriter sw = new StreamWriter(FileNev, false, Encoding.GetEncoding(1250)))
                                                {
                                                    sw.Write(sbind.ToString());
                                                }
                                                // Every written path goes into felad.txt, one per
                                                // line.
                                                sbtxt.AppendLine(FileNev);
                                            }
                                            break;
                                        // Egy lapra teszi az összes dolgozót és az adatlap dolgozó része nincs kitöltve
                                        case 1:
                                            // Single file for all employees, and dolgkod 0 puts
                                            // EgyNyomtatvanyFelad into list mode.
                                            FileNev = m_CelKonyvtar + item.FeladasFileName.Trim() + ".xml";
                                            StringBuilder sbanh = new StringBuilder();
                                            XmlFejIr(ref sbanh, item.NyomtFajta);
                                            EgyNyomtatvanyFelad(item, false, 0, item.NyomtatvanyhozFeladandoDolgozok, ref errorlist, ref sbanh, bw);
                                            XmlLabIr(ref sbanh);
                                            using (StreamWriter sw = new StreamWriter(FileNev, false, Encoding.GetEncoding(1250)))
                                            {
                                                sw.Write(sbanh.ToString());
                                            }
                                            sbtxt.AppendLine(FileNev);
                                            break;
                                        // Egy lapra teszi az összes dolgozót és az adatlap dolgozó része ki van töltve
                                        case 2:
                                            FileNev = m_CelKonyvtar + item.FeladasFileName.Trim() + ".xml";
                                            StringBuilder talsb = new StringBuilder();
                                            XmlFejIr(ref talsb, item.NyomtFajta);
                                            EgyNyomtatvanyFelad(item, false, 0, item.NyomtatvanyhozFeladandoDolgozok, ref errorlist, ref talsb, bw);
                                            XmlLabIr(ref talsb);
                                            using (StreamWriter sw = new StreamWriter(FileNev, false, Encoding.GetEncoding(1250)))
                                            {
                                                sw.Write(talsb.ToString());
                                            }
                                            sbtxt.AppendLine(FileNev);
                                            break;
                                    }
                                }
                                else
                                {
                                    // Linked form: one file under this item's name holds the
                                    // parent form's blocks first, then this form's blocks.
                                    FileNev = m_CelKonyvtar + item.FeladasFileName.Trim() + ".xml";
                                    StringBuilder kotsb = new StringBuilder();
                                    XmlFejIr(ref kotsb, item.NyomtFajta);

                                    // The parent form record copies this item's period, flags and
                                    // frequency, so both forms are evaluated over the same dates.
                                    ApehNyomt innyt = dbclient.GetApehNyomt(item.Ev, item.KapcsAzon);
                                    EditableApehNyomtRecord inecord = new EditableApehNyomtRecord(dbclient, innyt);
                                    inecord.Kezddat = item.Kezddat;
                                    inecord.Vegdat = item.Vegdat;
                                    inecord.IdoszakbanAktiv = item.IdoszakbanAktiv;
                                    inecord.Berszamfejtett = item.Berszamfejtett;
                                    inecord.BevallasJellege = item.BevallasJellege;
                                    inecord.BevallasGyakorisaga = item.BevallasGyakorisaga;
                                    // Mode 0 queries the parent form's employees. Mode 1 starts
                                    // from all of the parent's employees (both flags false) and
                                    // keeps only the ticked ones.
                                    if (m_FeladTipus == 0)
                                    {
                                        item.SzuloNyomtatvanyhozFeladandoDolgozok = dbclient.GetAllDolgKodForNyomt(item.Ev, inecord.NyomtipAzon, (DateTime)item.Kezddat, (DateTime)item.Vegdat, item.Berszamfejtett, item.IdoszakbanAktiv);
                                    }
                                    else
                                    {
                                        List<int> marhozz = dbclient.GetAllDolgKodForNyomt(item.Ev, inecord.NyomtipAzon, (DateTime)item.Kezddat, (DateTime)item.Vegdat, false, false);
                                        item.SzuloNyomtatvanyhozFeladandoDolgozok = new List<int>();
                                        foreach (int mh in marhozz)
                                        {
                                            if (m_MarKivalasztottDolgKodok.Contains(mh))
                                            {
                                                item.SzuloNyomtatvanyhozFeladandoDolgozok.Add(mh);
                                            }
                                        }

                                    }
                                        // The parent is laid out by its own Tablazat, but every
                                        // block is appended to kotsb, so even layout 0 produces
                                        // one file here.
                                        switch (inecord.Tablazat)
                                    {
                                        // Az összes dolgozóhoz generál egy dolgozó lapot
                                        case 0:
                                            foreach (int dolgkod in item.SzuloNyomtatvanyhozFeladandoDolgozok)
                                            {
                                                Dolgozo dolgozo = dbclient.GetDolgozo(dolgkod);
                                                List<int> egyelidolgkodok = new List<int>();
                                                egyelidolgkodok.Add(dolgozo.dolg_kod);
                                                string dolgnev = (String.IsNullOrEmpty(dolgozo.titulus) ? "" : dolgozo.titulus)
                                                     + (String.IsNullOrEmpty(dolgozo.vezeteknev) ? "" : " " + dolgozo.vezeteknev)
                                                     + (String.IsNullOrEmpty(dolgozo.utonev1) ? "" : " " + dolgozo.utonev1)
                                                     + (String.IsNullOrEmpty(dolgozo.utonev2) ? "" : " " + dolgozo.utonev2);
                                                string dolgnevtitulusnelkul = (String.IsNullOrEmpty(dolgozo.vezeteknev) ? "" : " " + dolgozo.vezeteknev)
                                                     + (String.IsNullOrEmpty(dolgozo.utonev1) ? "" : " " + dolgozo.utonev1)
                                                     + (String.IsNullOrEmpty(dolgozo.utonev2) ? "" : " " + dolgozo.utonev2);
                                                if (ProgressDialog.ProgressDialog.ReportWithCancellationCheck(bw, we, item.KapcsoltMegnev + " " + dolgnev))
                                                {
                                                    return;
                                                }
                                                EgyNyomtatvanyFelad(inecord, true, dolgozo.dolg_kod, egyelidolgkodok, ref errorlist, ref kotsb, bw, dolgnev, dolgozo.adoszam, dolgnevtitulusnelkul);
                                            }
                                            break;
                                        // Egy lapra teszi az összes dolgozót és az adatlap dolgozó része nincs kitöltve
                                        case 1:
                                            EgyNyomtatvanyFelad(inecord, false, 0, item.SzuloNyomtatvanyhozFeladandoDolgozok, ref errorlist, ref kotsb, bw);
                                            break;
                                        // Egy lapra teszi az összes dolgozót és az adatlap dolgozó része ki van töltve
                                        case 2:
                                            EgyNyomtatvanyFelad(inecord, false, 0, item.SzuloNyomtatvanyhozFeladandoDolgozok, ref errorlist, ref kotsb, bw);
                                            break;
                                    }
                                    //XML munkafájl létrehozása

                                    if (m_FeladTipus == 0)
                                    {
                                        // The item's own employee list is recomputed before its
                                        // blocks are appended after the parent's.
                                        item.NyomtatvanyhozFeladandoDolgozok = dbclient.GetAllDolgKodForNyomt(item.Ev, item.NyomtipAzon, (DateTime)item.Kezddat, (DateTime)item.Vegdat, item.Berszamfejtett, item.IdoszakbanAktiv);
                                    }
                                    else
                                    {
                                        item.NyomtatvanyhozFeladandoDolgozok = m_ApehDolgNyomts.Where(d => m_MarKivalasztottDolgKodok.Contains(d.DolgKod) && d.Hozzarendelt && d.NyomtTipAzon == item.NyomtipAzon).Select(d => d.DolgKod).ToList();
                                    }
                                    // Here too every layout appends to kotsb, so layout 0 adds one
                                    // form block per employee to the same file.
                                    switch (item.Tablazat)
                                    {
                                        // Az összes dolgozóhoz generál egy dolgozó lapot
                                        case 0:
                                            foreach (int dolgkod in item.NyomtatvanyhozFeladandoDolgozok)
                                            {
                                                Dolgozo dolgozo = dbclient.GetDolgozo(dolgkod);
                                                List<int> egyelidolgkodok = new List<int>();
                                                egyelidolgkodok.Add(dolgozo.dolg_kod);
                                                string dolgnev = (String.IsNullOrEmpty(dolgozo.titulus) ? "" : dolgozo.titulus)
                                                     + (String.IsNullOrEmpty(dolgozo.vezeteknev) ? "" : " " + dolgozo.vezeteknev)
                                                     + (String.IsNullOrEmpty(dolgozo.utonev1) ? "" : " " + dolgozo.utonev1)
                                                     + (String.IsNullOrEmpty(dolgozo.utonev2) ? "" : " " + dolgozo.utonev2);
                                                string dolgnevtitulusnelkul = (String.IsNullOrEmpty(dolgozo.vezeteknev) ? "" : " " + dolgozo.vezeteknev)
                                                     + (String.IsNullOrEmpty(dolgozo.utonev1) ? "" : " " + dolgozo.utonev1)
                                                     + (String.IsNullOrEmpty(dolgozo.utonev2) ? "" : " " + dolgozo.utonev2);
                                                if (ProgressDialog.ProgressDialog.ReportWithCancellationCheck(bw, we, item.KapcsoltMegnev + " " + dolgnev))
                                                {
                                                    return;
                                                }
                                                EgyNyomtatvanyFelad(item, true, dolgozo.dolg_kod, egyelidolgkodok, ref errorlist, ref kotsb, bw, dolgnev, dolgozo.adoszam, dolgnevtitulusnelkul);
                                            }
                                            break;
                                        // Egy lapra teszi az összes dolgozót és az adatlap dolgozó része nincs kitöltve
                                        case 1:
                                            EgyNyomtatvanyFelad(item, false, 0, item.NyomtatvanyhozFeladandoDolgozok, ref errorlist, ref kotsb, bw);
                                            break;
                                        // Egy lapra teszi az összes dolgozót és az adatlap dolgozó része ki van töltve
                                        case 2:
                                            EgyNyomtatvanyFelad(item, false, 0, item.NyomtatvanyhozFeladandoDolgozok, ref errorlist, ref kotsb, bw);
                                            break;
                                    }
                                    // The root element is closed only after both the parent's and
                                    // the item's blocks are in the buffer.
                                    XmlLabIr(ref kotsb);
                                    using (StreamWriter sw = new StreamWriter(FileNev, false, Encoding.GetEncoding(1250)))
                                    {
                                        sw.Write(kotsb.ToString());
                                    }
                                    sbtxt.AppendLine(FileNev);
                                }
                            }
                            // felad.txt is written only after the loop finishes. A cancel returns
                            // from the worker before this point, so the list is then not
                            // rewritten.
                            using (StreamWriter sw = new StreamWriter(FeladTxtNev, false, Encoding.GetEncoding(1250)))
                            {
                                sw.Write(sbtxt.ToString());
                            }
                        }, ProgressDialogSettings.WithSubLabelAndCancel);

                        // After a cancel the files written so far stay on disk, and neither the
                        // error list nor the success path is shown.
                        if (pdresult.Cancelled)
                        {
                            MessageBox.Show("A nyomtatványok feladása félbeszakadt.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                            return;
                        }
                    }
                    // Errors collected during evaluation are shown in a non-modal window. The
                    // success message and the check-list offers appear only when the list is
                    // empty.
                    if (errorlist.Count > 0)
                    {
                        HibauzWindow dialog2 = new HibauzWindow();
                        dialog2.WindowTitle = "Feladás hibák";
                        dialog2.Owner = Window.GetWindow(this);
                        dialog2.Height = dialog2.Owner.Height * 4.0 / 5.0;
                        dialog2.Width = dialog2.Owner.Width * 4.0 / 5.0;
                        dialog2.Hibauzenetek = errorlist;
                        dialog2.Show();
                    }
                    else
                    if (jo)
                    {
                        MessageBox.Show("A feladás fájlok elkészítése sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        // Forms whose EgyebPar describes check lists may get a PDF now. The values
                        // are gathered in memory only, so the list cannot be made later.
                        foreach (EditableApehNyomtRecord item in dialog.ApehNyomtRecords)
                        {
                            if (!string.IsNullOrWhiteSpace(item.EgyebPar))
                            {
                                // EgyebPar is parsed into list descriptors. A null or empty result
                                // skips the offer for that form.
                                List<ApehNyomtListaLeiro> listaleiro = dbclient.AphNyomtListaParXmlbol(item.EgyebPar);
                                if (listaleiro != null)
                                {
                                    if (listaleiro.Count > 0)
                                    {
                                        string kerstr = "Az " + item.KapcsoltMegnev + " nyomtatványhoz kapcsolódik ellenőrző lista. ";
                                        kerstr += Environment.NewLine;
                                        kerstr += "Amennyiben nem készíti el az ellenőrző listát, arra a továbbiakban már nem lesz lehetősége, mert az adatok nem kerülnek tárolásra. ";
                                        kerstr += Environment.NewLine;
                                        kerstr += "Elkészíti a listát?";
                                        if (MessageBox.Show(kerstr, "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                                        {
                                            // Suggested file name: company list directory, form
                                            // name, fixed text and today's date as yyyyMMdd. The
                                            // user can change it in ListaNevBeker.
                                            string filenev = prgvar.ListaDirCeg + item.KapcsoltMegnev + " nyomtatvány ellenőrző lista_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
                                            ListaNevBeker filenevbeker = new ListaNevBeker(filenev);
                                            filenevbeker.WindowTitle = "Nyomtatvány ellenőrző lista";
                                            filenevbeker.Owner = Window.GetWindow(this);
                                            Nullable<bool> eredm = filenevbeker.ShowDialog();
                                            if (eredm == true)
                                            {
                                                bool megjelenit = filenevbeker.Megjelenit;
                                                filenev = filenevbeker.FileNev;
                                                // Passes the employee lists from the writing step.
                                                // SzuloNyomtatvanyhozFeladandoDolgozok is filled
                                                // only for linked forms.
                                                PdfListaIr(item, filenev, megjelenit, listaleiro, item.NyomtatvanyhozFeladandoDolgozok, item.SzuloNyomtatvanyhozFeladandoDolgozok);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads list data for the form's employees and, for linked forms, the parent's employees,
        /// then lets BerPdf build the check list from m_NyomtatvanyFeladott. On success it opens
        /// the PDF or confirms, and on failure it shows hibastr.
        /// </summary>
        private void PdfListaIr(EditableApehNyomtRecord Nyomt, string FileNev, bool Megjelenit, List<ApehNyomtListaLeiro> ListaLeiro
            , List<int> DolgozokNyomtatvanyon, List<int> DolgozokSzuloNyomtatvanyon)
        {
            BerPdf pdf = new BerPdf(FileNev, dbclient);
            string hibastr = string.Empty;
            bool jo = true;
            List<ApehNyomtListaDolgozo> alkdolglist = dbclient.GetApehDolgozoAdatToList(DolgozokNyomtatvanyon);
            List<ApehNyomtListaDolgozo> szuldolglist = dbclient.GetApehDolgozoAdatToList(DolgozokSzuloNyomtatvanyon);
            // The form's Kezddat and Vegdat are cast to DateTime here, so both must be set. The
            // whole m_NyomtatvanyFeladott of the submit is passed, along with this form's id.
            jo = pdf.ApehnyomtEllenorzoLista(Nyomt.NyomtipAzon, ListaLeiro, m_NyomtatvanyFeladott, (DateTime)Nyomt.Kezddat, (DateTime)Nyomt.Vegdat, Nyomt.KapcsoltMegnev, alkdolglist, szuldolglist , Nyomt.FeladParameter.NegyedEvesBerenKivuliAtad, ref hibastr);
            if (jo)
            {
                if (Megjelenit)
                {
                    // Megjelenit comes from the file-name dialog and decides between opening the
                    // PDF and showing a confirmation.
                    prgvar.PdfView(FileNev, false);
                }
                else
                {
                    MessageBox.Show("A lista létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            else
            {
                MessageBox.Show("Hiba történt lista létrehozása közben!" + Environment.NewLine + hibastr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Appends one form block to sb: a header, one mezo element per visible formula row, and a
        /// footer. Rows are evaluated in stored order, and dynamic pages repeat while their
        /// repeating data lists have more entries. egydolgozo with dolgkod selects one employee,
        /// otherwise kijeloltdolgkodok is used as a list. The optional names and tax id only label
        /// the values kept for the check list.
        /// </summary>
        private void EgyNyomtatvanyFelad(EditableApehNyomtRecord nyomt, bool egydolgozo, int dolgkod, List<int> kijeloltdolgkodok, ref List<string> errorlist, ref StringBuilder sb, BackgroundWorker bw, string _dolgnev = null, string _dolgadoazon=null, string _dolgnevtitulusnelkul = null)
        {
            // Remembers where this block starts so the catch can cut sb back to it, removing a
            // half-written block.
            int sbkezdhossz = sb.Length;
            try
            {
                int DolgAlk = 0;
                int aktdolgkod = dolgkod;
                // The payroll date uses the Ev property of the control, not nyomt.Ev. An Ev
                // outside the valid year range throws here and ends up in the catch.
                m_BerPar.Szamfejtdat = new DateTime(Ev, 01, 31);
                m_BerPar.Datumtol = (DateTime)nyomt.Kezddat;
                m_BerPar.Datumig = (DateTime)nyomt.Vegdat;
                // A Kezddat in any month gives 1 January of its year, the start of the non-regular
                // payment window.
                m_NemRendszeresLevalkezd = new DateTime(((DateTime)nyomt.Kezddat).Year, 1, 1);
                m_bv.NemRendszeresLevalKezd = m_NemRendszeresLevalkezd;
                m_bv.ApehFelad = 1;
                m_bv.Datumig = nyomt.Vegdat;
                m_bv.Datumtol = nyomt.Kezddat;
                m_bv.OsszBetegSzabnap = 0;
                m_bv.NyomtipAzon = nyomt.NyomtipAzon;
                m_bv.Ev = nyomt.Ev;
                // Declaration type and frequency come from the popup parameters, not from the
                // record's own fields.
                m_bv.BevallJelleg = nyomt.FeladParameter.BevallasJellege;
                m_bv.BevallGyak = nyomt.FeladParameter.BevallasGyakorisaga;
                // GlobalisValtozoTolt is called after the period fields are set and before the
                // per-employee fields.
                m_BerPar.GlobalisValtozoTolt();
                m_BerPar.NyomtatvanyAzonosito = nyomt.NyomtipAzon;
                m_BerPar.DolgKod = dolgkod;
                m_BerPar.HonapDat = (DateTime)nyomt.Kezddat;
                m_BerPar.ZaroHonapDat = (DateTime)nyomt.Vegdat;
                m_BerPar.BevallJelleg=nyomt.FeladParameter.BevallasJellege;
                m_BerPar.BevallGyak = nyomt.FeladParameter.BevallasGyakorisaga;
                m_BerPar.NegyedevesBerenKivuliAtad = nyomt.FeladParameter.NegyedEvesBerenKivuliAtad;
                // Single-employee mode resets the period and employment fields left over from a
                // previous block, then prepares per-employee data with DolgSzamsorListakhoz.
                if (egydolgozo)
                {
                    m_BerPar.DolgKod = dolgkod;
                    m_BerPar.KijeloltDolgozok = false;
                    m_BerPar.KijeloltDolgozoAlkalmazasModok = false;
                    m_BerPar.DolgAlkId = 0;
                    m_BerPar.AlkKapcs = 0;
                    m_BerPar.IdoszakosAdat = 0;
                    m_BerPar.ElszKezd = null;
                    m_BerPar.ElszVeg = null;
                    m_BerPar.ElteroIdoszak = 0;
                    m_BerPar.PIdoszak = 0;
                    m_BerPar.DolgSzamsorListakhoz();
                }
                else
                {
                    // List mode clears the employee code and hands the whole selection to the
                    // evaluator through KijeloltDolgozoKodok.
                    m_BerPar.DolgKod = 0;
                    m_BerPar.DolgAlkId = 0;
                    m_BerPar.AlkKapcs = 0;
                    m_BerPar.IdoszakosAdat = 0;
                    m_BerPar.ElszKezd = null;
                    m_BerPar.ElszVeg = null;
                    m_BerPar.ElteroIdoszak = 0;
                    m_BerPar.PIdoszak = 0;
                    m_BerPar.KijeloltDolgozok = true;
                    m_BerPar.KijeloltDolgozoAlkalmazasModok = false;
                    m_BerPar.KijeloltDolgozoKodok = kijeloltdolgkodok;
                }

                // The header is written with the dolgkod argument, so in list mode its template is
                // expanded with 0.
                NyomtatvanyFejIr(ref sb, nyomt, dolgkod);
                // Formula rows of the form in the order the provider returns them. Page grouping
                // relies on rows of the same Lap being consecutive.
                List<ApehNyomtKeplet> Kepletek = dbclient.GetAllApehNyomtKeplet(nyomt.Ev, nyomt.NyomtipAzon);
                List<EditableApehnyomtKepletRecord> KepletRecords = new List<EditableApehnyomtKepletRecord>();
                foreach (ApehNyomtKeplet item in Kepletek)
                {
                    KepletRecords.Add(new EditableApehnyomtKepletRecord(dbclient, item, m_KifKiert));
                }

                // Without formula rows only the header and footer are written.
                if (KepletRecords.Count() > 0)
                {
                    // Az előző sorok beolvasása
                    int elozosor = 0;
                    // Az aktuális sor beolvasása
                    EditableApehnyomtKepletRecord sor = KepletRecords.ElementAt(elozosor);
                    // A számított kód eltárolása
                    string elozodinamikuskod = sor.Kod;

                    // elozorekord is the index of the current page's first row, used to rewind
                    // when a dynamic page repeats. lapsorszam counts repeats of that page,
                    // starting at 1, and is mirrored into m_BerPar.Lapsz.
                    int elozorekord = 0;
                    string elozolap = string.Empty;
                    short elozodinliteracio = 0;
                    int lapsorszam = 1;
                    m_BerPar.Lapsz = 1;

                    // Az ismétlődő adatok listáinak betöltöttségét jelzik
                    bool KiesoIdoBetoltve = false;
                    // "Loaded" flags: the first row that uses a list loads it, and later rows of
                    // the same page only move the index. All flags are cleared when a new Lap
                    // begins, but kept across repeats of the same page.
                    bool NemRendszeresBetoltve = false;
                    bool EfoglalkBetoltve = false;
                    bool SzakkepBetoltve = false;
                    bool BetegSzabBetoltve = false;
                    bool DolgAlkIdoszakBetoltve = false;
                    bool AlkmodvBetoltve = false;
                    bool EltartottBetoltve = false;
                    bool ZalkBetoltve = false;
                    bool KerelemBetoltve = false;
                    bool KATABetoltve = false;
                    bool AtalanyIdoszak1Betoltve = false;
                    bool AtalanyIdoszak2Betoltve = false;
                    bool AtalanyIdoszak3Betoltve = false;

                    // "Used" flags: true when the current page read a list and that list did not
                    // run out. Only lists marked here can make a dynamic page repeat.
                    bool Hozzattmegvolt = false;
                    bool Efoglalkmegvolt = false;
                    bool KiesoIdomegvolt = false;
                    bool BetegSzabadsagmegvolt = false;
                    bool Alkmodvmegvolt = false;
                    bool Zalkmegvolt = false;
                    bool Szakkepmegvolt = false;
                    bool Eltartottmegvolt = false;
                    bool Kerelemmegvolt = false;
                    bool KATAmegvolt = false;
                    bool NemRendszeresmegvolt = false;
                    bool AtalanyadozoIdoszakvolt = false;
                    bool AtalanyadozoIdoszakvolt1 = false;
                    bool AtalanyadozoIdoszakvolt2 = false;
                    bool AtalanyadozoIdoszakvolt3 = false;

                    // Current index into each repeating list. It is recalculated per row from
                    // IsmetlesUgras and the page number.
                    int Hozzatsorszam = 0;
                    int Kiesoidosorszam = 0;
                    int Betegszabsorszam = 0;
                    int Alkmodvsorszam = 0;
                    int Efoglalksorszam = 0;
                    int Zalksorszam = 0;
                    int Szakkepsorszam = 0;
                    int Eltartottsorszam = 0;
                    int Kerelemsorszam = 0;
                    int KATAsorszam = 0;
                    int NemRendszeressorszam = 0;

                    int AtalanyIdoszaksorszam = 0;
                    int AtalanyIdoszaksorszam1 = 0;
                    int AtalanyIdoszaksorszam2 = 0;
                    int AtalanyIdoszaksorszam3 = 0;

                    List<Hozzat> dolghozzatlist = new List<Hozzat>();
                    List<KiesoIdoAdat> kioidolist = new List<KiesoIdoAdat>();
                    List<KiesoIdoAdat> betegszablist = new List<KiesoIdoAdat>();
                    List<Efoglalk> efoglalklist = new List<Efoglalk>();
                    List<NemRendszeresAdat> nemrendszereslist = new List<NemRendszeresAdat>();
                    List<DolgAlkValtozasAdat> alkmodvlist = new List<DolgAlkValtozasAdat>();
                    List<BDolgszak> szakklist = new List<BDolgszak>();
                    List<CsaladikedvEltartottak> csaldlist = new List<CsaladikedvEltartottak>();
                    List<Zalkdat> zalklist = new List<Zalkdat>();
                    List<KerelemAdatok> kerlist = new List<KerelemAdatok>();
                    List<KATAAdatok> katalist = new List<KATAAdatok>();

                    List<AtalanyadozoIdoszakAdat> atalidolist = new List<AtalanyadozoIdoszakAdat>();
                    List<AtalanyadozoIdoszakAdat> atalidolist2 = new List<AtalanyadozoIdoszakAdat>();
                    List<AtalanyadozoIdoszakAdat> atalidolist3 = new List<AtalanyadozoIdoszakAdat>();

                    // Employment periods walked by pages that start with an AlkmodOldalElsoMezo
                    // row. atalanyado is the current period, and its DolgAlkId goes into DolgAlk.
                    List<DolgAlkIdoszak> atalidolista = new List<DolgAlkIdoszak>();
                    DolgAlkIdoszak atalanyado = null;

                    // Conditions that pick records while stepping through a list: csak for
                    // employment periods and csakmar for employment-mode changes. Both are cleared
                    // at the start of each formula row.
                    string csak = string.Empty;
                    string csakmar = string.Empty;
                    // Main loop over formula rows. elozosor moves forward, but it can be set back
                    // to elozorekord to repeat a dynamic page, or pushed past the rest of a page
                    // to skip it.
                    while (elozosor < KepletRecords.Count())
                    {
                        sor = KepletRecords.ElementAt(elozosor);
                        // A new Lap value marks a page boundary, checked before the row is
                        // handled.
                        if (sor.Lap != elozolap)
                        {
                            // When the page just finished is dynamic (DinamikusOldal 1), it
                            // repeats if any list it used has at least one entry after the current
                            // index. For example, 5 records with index 1 gives 5 > 2, so another
                            // copy follows.
                            if (elozodinliteracio == 1)
                            {

                                bool tovabb = false;
                                if (Alkmodvmegvolt && (alkmodvlist.Count > (Alkmodvsorszam + 1)))
                                {
                                    tovabb = true;
                                }
                                if (AtalanyadozoIdoszakvolt && (atalidolista.Count > (AtalanyIdoszaksorszam + 1)))
                                {
                                    tovabb = true;
                                }
                                if (Hozzattmegvolt && (dolghozzatlist.Count > (Hozzatsorszam + 1)))
                                {
                                    tovabb = true;
                                }
                                if (KiesoIdomegvolt && (kioidolist.Count > (Kiesoidosorszam + 1)))
                                {
                                    tovabb = true;
                                }
                                if (BetegSzabadsagmegvolt && (betegszablist.Count > (Betegszabsorszam + 1)))
                                {
                                    tovabb = true;
                                }
                                if (Efoglalkmegvolt && (efoglalklist.Count > (Efoglalksorszam + 1)))
                                {
                                    tovabb = true;
                                }
                                if (Zalkmegvolt && (zalklist.Count > (Zalksorszam + 1)))
                                {
                                    tovabb = true;
                                }
                                if (NemRendszeresmegvolt && (nemrendszereslist.Count > (NemRendszeressorszam + 1)))
                                {
                                    tovabb = true;
                                }
                                if (Szakkepmegvolt && (szakklist.Count > (Szakkepsorszam + 1)))
                                {
                                    tovabb = true;
                                }
                                if (Eltartottmegvolt && (csaldlist.Count > (Eltartottsorszam + 1)))
                                {
                                    tovabb = true;
                                }
                                if (Kerelemmegvolt && (kerlist.Count > (Kerelemsorszam + 1)))
                                {
                                    tovabb = true;
                                }
                                if (KATAmegvolt && (katalist.Count > (KATAsorszam + 1)))
                                {
                                    tovabb = true;
                                }
                                if (AtalanyadozoIdoszakvolt1 && (atalidolist.Count > (AtalanyIdoszaksorszam1 + 1)))
                                {
                                    tovabb = true;
                                }
                                if (AtalanyadozoIdoszakvolt2 && (atalidolist2.Count > (AtalanyIdoszaksorszam2 + 1)))
                                {
                                    tovabb = true;
                                }
                                if (AtalanyadozoIdoszakvolt3 && (atalidolist3.Count > (AtalanyIdoszaksorszam3 + 1)))
                                {
                                    tovabb = true;
                                }
                                // Repeats the page: the page number goes up and elozosor returns
                                // to the page's first row. Since the loaded flags stay set, each
                                // list moves on from where it stopped.
                                if (tovabb)
                                {
                                    lapsorszam++;
                                    m_BerPar.Lapsz = lapsorszam;
                                    elozosor = elozorekord;
                                    continue;
                                }
                            }
                            // A new page begins: every loaded and used flag is cleared so its
                            // lists reload, and the current records in m_bv are dropped so fields
                            // cannot pick up another page's data.
                            KiesoIdoBetoltve = false;
                            NemRendszeresBetoltve = false;
                            EfoglalkBetoltve = false;
                            SzakkepBetoltve = false;
                            BetegSzabBetoltve = false;
                            DolgAlkIdoszakBetoltve = false;
                            AlkmodvBetoltve = false;
                            EltartottBetoltve = false;
                            ZalkBetoltve = false;
                            KerelemBetoltve = false;
                            KATABetoltve = false;
                            AtalanyIdoszak1Betoltve = false;
                            AtalanyIdoszak2Betoltve = false;
                            AtalanyIdoszak3Betoltve = false;
                            AtalanyadozoIdoszakvolt = false;
                            Alkmodvmegvolt = false;
                            Hozzattmegvolt = false;
                            KiesoIdomegvolt = false;
                            NemRendszeresmegvolt = false;
                            Eltartottmegvolt = false;
                            BetegSzabadsagmegvolt = false;
                            Efoglalkmegvolt = false;
                            Szakkepmegvolt = false;
                            Zalkmegvolt = false;
                            Kerelemmegvolt = false;
                            KATAmegvolt = false;
                            AtalanyadozoIdoszakvolt1 = false;
                            AtalanyadozoIdoszakvolt2 = false;
                            AtalanyadozoIdoszakvolt3 = false;
                            m_bv.EfoglalkRecord = null;
                            m_bv.KiesoIdoRecord = null;
                            m_bv.HozzatartozoAdat = null;
                            m_bv.KedvezmenyesFoglRecord = null;
                            m_bv.GyedIdoRecord = null;
                            m_bv.NemRendszeresRecord = null;
                            m_bv.AlkmodValtozasRecord = null;
                            m_bv.CsaladiKedvRecord = null;
                            m_bv.ZalkRecord = null;
                            m_bv.KerelemRecord = null;
                            m_bv.KATARecord = null;
                            m_bv.AtalanyadozoIdoszakRecord = null;

                            // The current row becomes the first row of the new page. The page
                            // number and the employment fields go back to 1 and 0.
                            elozolap = sor.Lap;
                            elozodinliteracio = sor.DinamikusOldal;
                            elozodinamikuskod = sor.Kod;
                            elozorekord = elozosor;
                            lapsorszam = 1;
                            m_BerPar.Lapsz = 1;
                            m_BerPar.DolgAlkId = 0;
                            DolgAlk = 0;
                            m_BerPar.IdoszakosAdat = 0;
                        }

                        // Rows without a Keplet write nothing and only advance the index.
                        if (!string.IsNullOrWhiteSpace(sor.Keplet))
                        {
                            string Erteksor = string.Empty;

                            // KepletErtelmez is called before Feltetel, the field flags and the
                            // expressions below are read.
                            sor.KepletErtelmez();

                            // Megjelenit decides whether the field is written at all. Jainkellmegj
                            // picks the true or false text of condition fields. Both default to
                            // true when there is no display condition.
                            bool Megjelenit = true;
                            bool Jainkellmegj = true;
                            csak = string.Empty;
                            csakmar = string.Empty;

                            // Ha megvan adva a sor feltétele, akkor elvégzi az ellenőrzést
                            if (!string.IsNullOrEmpty(sor.Feltetel))
                            {
                                // The condition needs at least two characters. The "*=" prefix
                                // makes the rest a filter for the employment periods of this page
                                // instead of a test done now.
                                if (sor.Feltetel.Substring(0, 2) == "*=")
                                {
                                    csak = sor.Feltetel.Substring(2, sor.Feltetel.Length - 2);
                                    csakmar = string.Empty;
                                }
                                else
                                {
                                    csak = string.Empty;
                                    // On an employee page's first field, the condition without its
                                    // first character becomes the filter for the employment-mode
                                    // change records.
                                    if(sor.DolgozoOldalElsoMezo)
                                    {
                                        csakmar = sor.Feltetel.Substring(1, sor.Feltetel.Length - 1);
                                    }
                                    else
                                    {
                                        // Any other condition, without its first character, is
                                        // evaluated now. Only a non-zero integer or floating
                                        // result keeps the page: zero, a failed evaluation or any
                                        // other result type skips it.
                                        m_KifKiert.Kifejezes = sor.Feltetel.Substring(1, sor.Feltetel.Length - 1);
                                        KifejezesKiertekeloLib.Ertek Eredmeny;
                                        bool tovabb = true;
                                        if ((Eredmeny = m_KifKiert.Kiertekeles()) != null)
                                        {
                                            if (Eredmeny.ErtekTipus == Ertek.Tipus.EgeszErtek)
                                                tovabb = Convert.ToDecimal(Eredmeny.EgeszErtek) == 0;
                                            else
                                                if (Eredmeny.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                                                tovabb = Convert.ToDecimal(Eredmeny.LebegopontosErtek) == 0;
                                        }
                                        if (tovabb)
                                        {
                                            // Skips the rest of the page by advancing until a row
                                            // belongs to another Lap or the list ends. The
                                            // continue then starts that row with the page-change
                                            // checks.
                                            while (elozosor < KepletRecords.Count() && sor.Lap.Trim() == elozolap)
                                            {
                                                elozosor++;
                                                if (elozosor < KepletRecords.Count())
                                                    sor = KepletRecords.ElementAt(elozosor);
                                            }
                                            continue;
                                        }
                                    }
                                }
                            }
                            // First field of an employee page. Each copy of the page takes the
                            // next employment-mode change record of the selected employees, and
                            // that record sets the employee that later fields on the page use.
                            if (sor.DolgozoOldalElsoMezo)
                            {
                                Alkmodvmegvolt = true;
                                bool NincsElem = false;
                                // The list loads on the first copy of the page. Later copies only
                                // move the index forward.
                                if (!AlkmodvBetoltve)
                                {
                                    alkmodvlist.Clear();
                                    alkmodvlist = dbclient.GetAllDolgAlkValtozasInIdoszak(kijeloltdolgkodok, (DateTime)nyomt.Kezddat, (DateTime)nyomt.Vegdat);
                                    if (alkmodvlist.Count == 0)
                                        NincsElem = true;
                                    AlkmodvBetoltve = true;
                                    Alkmodvsorszam = 0;
                                }
                                else
                                    Alkmodvsorszam++;
                                // Clearing this makes the qualification list reload for the
                                // employee this record brings in.
                                SzakkepBetoltve = false;
                                DolgAlkValtozasAdat akthozzat = null;
                                if (alkmodvlist.Count > Alkmodvsorszam)
                                {
                                    akthozzat = alkmodvlist.ElementAt(Alkmodvsorszam);
                                    // Ha feltételt tartalmaz a infosor akkor addig iterál amíg nem teljesül a feltétel
                                    if (!String.IsNullOrWhiteSpace(csakmar))
                                    {
                                        // With a csakmar condition, records whose condition
                                        // evaluates to zero or fails are stepped over. If none
                                        // pass, the current record becomes null.
                                        while (true)
                                        {
                                            m_KifKiert.Kifejezes = csakmar;
                                            m_BerPar.AlkKapcs = akthozzat.KapcsAzon;
                                            Ertek Eredmeny;
                                            bool tovabb = true;
                                            if ((Eredmeny = m_KifKiert.Kiertekeles()) != null)
                                            {
                                                if (Eredmeny.ErtekTipus == Ertek.Tipus.EgeszErtek)
                                                    tovabb = Convert.ToDecimal(Eredmeny.EgeszErtek) == 0;
                                                else
                                                    if (Eredmeny.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                                                    tovabb = Convert.ToDecimal(Eredmeny.LebegopontosErtek) == 0;
                                            }
                                            if (tovabb)
                                            {
                                                Alkmodvsorszam++;
                                                if (alkmodvlist.Count > Alkmodvsorszam)
                                                {
                                                    akthozzat = alkmodvlist.ElementAt(Alkmodvsorszam);
                                                }
                                                else
                                                {
                                                    akthozzat = null;
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    akthozzat = null;
                                    Alkmodvmegvolt = false;
                                }
                                // An empty list on the first load drops the whole page, so no
                                // empty employee page is written.
                                if (NincsElem)
                                {
                                    while (elozosor < KepletRecords.Count() && sor.Lap.Trim() == elozolap)
                                    {
                                        elozosor++;
                                        if (elozosor < KepletRecords.Count())
                                            sor = KepletRecords.ElementAt(elozosor);
                                    }
                                    continue;
                                }
                                // The record's employee becomes current for both evaluation
                                // objects, and DolgSzamsorListakhoz reloads per-employee data.
                                // When no record is found, all of these are reset to 0.
                                if(akthozzat!=null)
                                {
                                    aktdolgkod = akthozzat.DolgKod;
                                    m_bv.DolgKod = akthozzat.DolgKod;
                                    m_BerPar.DolgKod = akthozzat.DolgKod;
                                    m_bv.DolgAlkId = 0;
                                    m_BerPar.DolgAlkId = 0;
                                    m_bv.AlkKapcs = akthozzat.KapcsAzon;
                                    m_bv.AlkmodValtozasRecord = akthozzat;
                                    m_BerPar.AlkKapcs = akthozzat.KapcsAzon;
                                    m_bv.DolgIdoszakAdat = null;
                                    m_BerPar.DolgSzamsorListakhoz();
                                }
                                else
                                {
                                    aktdolgkod = 0;
                                    m_bv.DolgKod = 0;
                                    m_BerPar.DolgKod = 0;
                                    m_bv.DolgAlkId = 0;
                                    m_BerPar.DolgAlkId = 0;
                                    m_bv.AlkKapcs = 0;
                                    m_bv.AlkmodValtozasRecord = null;
                                    m_BerPar.AlkKapcs = 0;
                                    m_bv.DolgIdoszakAdat = null;
                                }
                            }
                            // First field of an employment-period page. Each copy takes the next
                            // period of the dolgkod argument, filtered by the row's AlkmodSzures
                            // and Alkmodok, and sets DolgAlk for the lists that follow.
                            if (sor.AlkmodOldalElsoMezo)
                            {
                                AtalanyadozoIdoszakvolt = true;
                                bool NincsElem = false;
                                if (!DolgAlkIdoszakBetoltve)
                                {
                                    atalidolista.Clear();
                                    atalidolista = dbclient.GetDolgAlkIdoszakForDolg(dolgkod, (DateTime)nyomt.Kezddat, (DateTime)nyomt.Vegdat, sor.AlkmodSzures, sor.Alkmodok);
                                    if (atalidolista.Count == 0)
                                        NincsElem = true;
                                    DolgAlkIdoszakBetoltve = true;
                                    AtalanyIdoszaksorszam = 0;
                                }
                                else
                                    AtalanyIdoszaksorszam++;
                                if (atalidolista.Count > AtalanyIdoszaksorszam)
                                {
                                    atalanyado = atalidolista.ElementAt(AtalanyIdoszaksorszam);
                                    DolgAlk = atalanyado.DolgAlkId;
                                    // A period with PIdoszak 1 forces the absence list to reload,
                                    // because the "^" rows then read that period's own dates.
                                    if (atalanyado != null && atalanyado.PIdoszak == 1)
                                    {
                                        KiesoIdoBetoltve = false;
                                    }
                                    // Ha feltételt tartalmaz a infosor akkor addig iterál amíg nem teljesül a feltétel
                                    if (!String.IsNullOrWhiteSpace(csak))
                                    {
                                        // With a csak condition, the evaluator gets each period's
                                        // fields before the test, and periods that evaluate to
                                        // zero are stepped over. Running out marks the page for
                                        // skipping.
                                        while (true)
                                        {
                                            m_KifKiert.Kifejezes = csak;
                                            m_BerPar.DolgAlkId = DolgAlk;
                                            m_BerPar.IdoszakosAdat = 1;
                                            m_BerPar.ElszKezd = atalanyado.ElszKezd;
                                            m_BerPar.ElszVeg = atalanyado.ElszVeg;
                                            m_BerPar.ElteroIdoszak = atalanyado.ElteroIdoszak;
                                            m_BerPar.PIdoszak = atalanyado.PIdoszak;
                                            Ertek Eredmeny;
                                            bool tovabb = true;
                                            if ((Eredmeny = m_KifKiert.Kiertekeles()) != null)
                                            {
                                                if (Eredmeny.ErtekTipus == Ertek.Tipus.EgeszErtek)
                                                    tovabb = Convert.ToDecimal(Eredmeny.EgeszErtek) == 0;
                                                else
                                                    if (Eredmeny.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                                                    tovabb = Convert.ToDecimal(Eredmeny.LebegopontosErtek) == 0;
                                            }
                                            if (tovabb)
                                            {
                                                AtalanyIdoszaksorszam++;
                                                if (atalidolista.Count > AtalanyIdoszaksorszam)
                                                {
                                                    atalanyado = atalidolista.ElementAt(AtalanyIdoszaksorszam);
                                                    DolgAlk = atalanyado.DolgAlkId;
                                                }
                                                else
                                                {
                                                    atalanyado = null;
                                                    DolgAlk = 0;
                                                    AtalanyadozoIdoszakvolt = false;
                                                    NincsElem = true;
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    DolgAlk = 0;
                                    AtalanyadozoIdoszakvolt = false;
                                }
                                // The page is skipped when there is no period. csak is reused here
                                // to hold the page name for the skip loop.
                                if (NincsElem)
                                {
                                    csak = sor.Lap.Trim();
                                    while (elozosor < KepletRecords.Count() && sor.Lap.Trim() == csak)
                                    {
                                        elozosor++;
                                        if (elozosor < KepletRecords.Count())
                                            sor = KepletRecords.ElementAt(elozosor);
                                    }
                                    continue;
                                }
                                // A valid period passes its dates and flags to the evaluator.
                                // DolgAlk 0 clears them, so period-based functions fall back to
                                // the form's own dates.
                                m_bv.DolgAlkId = DolgAlk;
                                m_bv.DolgIdoszakAdat = atalanyado;
                                m_BerPar.DolgAlkId = DolgAlk;
                                if (DolgAlk != 0)
                                {
                                    m_BerPar.IdoszakosAdat = 1;
                                    m_BerPar.ElszKezd = atalanyado.ElszKezd;
                                    m_BerPar.ElszVeg = atalanyado.ElszVeg;
                                    m_BerPar.ElteroIdoszak = atalanyado.ElteroIdoszak;
                                    m_BerPar.PIdoszak = atalanyado.PIdoszak;
                                }
                                else
                                {
                                    m_BerPar.IdoszakosAdat = 0;
                                    m_BerPar.ElszKezd = null;
                                    m_BerPar.ElszVeg = null;
                                    m_BerPar.ElteroIdoszak = 0;
                                    m_BerPar.PIdoszak = 0;
                                }
                            }
                            // First field of a first-month lump-sum page. The period filters are
                            // cleared, and each copy takes the next record from
                            // GetAtalanyadozoIdoszak with selector 1 for the dolgkod argument.
                            if (sor.AtalanyAdozoElsoHonapOldalElsoMezo)
                            {
                                m_BerPar.IdoszakosAdat = 0;
                                m_BerPar.ElszKezd = null;
                                m_BerPar.ElszVeg = null;
                                m_BerPar.ElteroIdoszak = 0;
                                AtalanyadozoIdoszakvolt1 = true;
                                if (!AtalanyIdoszak1Betoltve)
                                {
                                    atalidolist = dbclient.GetAtalanyadozoIdoszak(dolgkod, (DateTime)nyomt.Kezddat, (DateTime)nyomt.Vegdat, 1);
                                    AtalanyIdoszaksorszam1 = 0;
                                    AtalanyIdoszak1Betoltve = true;
                                }
                                else
                                    AtalanyIdoszaksorszam1++;
                                // The record's employment id, day counts and minimum go into
                                // m_BerPar for the fields on this page. Running out clears the
                                // counts and skips the rest of the page.
                                if (atalidolist.Count > AtalanyIdoszaksorszam1)
                                {
                                    m_bv.AtalanyadozoIdoszakRecord = atalidolist.ElementAt(AtalanyIdoszaksorszam1);
                                    m_BerPar.DolgAlkId = atalidolist.ElementAt(AtalanyIdoszaksorszam1).DolgAlkId;
                                    m_BerPar.AtalanyJogviszonyNap = atalidolist.ElementAt(AtalanyIdoszaksorszam1).NapokSzama;
                                    m_BerPar.AtalanyFoglMin = atalidolist.ElementAt(AtalanyIdoszaksorszam1).JogviszMin;
                                    m_BerPar.AtalanyKiesNap = atalidolist.ElementAt(AtalanyIdoszaksorszam1).KiesNapokSzama;
                                }
                                else
                                {
                                    m_bv.AtalanyadozoIdoszakRecord = null;
                                    m_BerPar.AtalanyJogviszonyNap = 0;
                                    m_BerPar.AtalanyKiesNap = 0;
                                    AtalanyadozoIdoszakvolt1 = false;
                                    while (elozosor < KepletRecords.Count() && sor.Lap.Trim() == elozolap)
                                    {
                                        elozosor++;
                                        if (elozosor < KepletRecords.Count())
                                            sor = KepletRecords.ElementAt(elozosor);
                                    }
                                    continue;
                                }
                            }
                            // Second-month version of the block above, with selector 2 and its own
                            // list and index.
                            if (sor.AtalanyAdozoMasodikHonapOldalElsoMezo)
                            {
                                m_BerPar.IdoszakosAdat = 0;
                                m_BerPar.ElszKezd = null;
                                m_BerPar.ElszVeg = null;
                                m_BerPar.ElteroIdoszak = 0;
                                AtalanyadozoIdoszakvolt2 = true;
                                if (!AtalanyIdoszak2Betoltve)
                                {
                                    atalidolist2 = dbclient.GetAtalanyadozoIdoszak(dolgkod, (DateTime)nyomt.Kezddat, (DateTime)nyomt.Vegdat, 2);
                                    AtalanyIdoszaksorszam2 = 0;
                                    AtalanyIdoszak2Betoltve = true;
                                }
                                else
                                    AtalanyIdoszaksorszam2++;
                                if (atalidolist2.Count > AtalanyIdoszaksorszam2)
                                {
                                    m_bv.AtalanyadozoIdoszakRecord = atalidolist2.ElementAt(AtalanyIdoszaksorszam2);
                                    m_BerPar.DolgAlkId = atalidolist2.ElementAt(AtalanyIdoszaksorszam2).DolgAlkId;
                                    m_BerPar.AtalanyJogviszonyNap = atalidolist2.ElementAt(AtalanyIdoszaksorszam2).NapokSzama;
                                    m_BerPar.AtalanyFoglMin = atalidolist2.ElementAt(AtalanyIdoszaksorszam2).JogviszMin;
                                    m_BerPar.AtalanyKiesNap = atalidolist2.ElementAt(AtalanyIdoszaksorszam2).KiesNapokSzama;
                                }
                                else
                                {
                                    m_bv.AtalanyadozoIdoszakRecord = null;
                                    m_BerPar.AtalanyJogviszonyNap = 0;
                                    m_BerPar.AtalanyKiesNap = 0;
                                    AtalanyadozoIdoszakvolt2 = false;
                                    while (elozosor < KepletRecords.Count() && sor.Lap.Trim() == elozolap)
                                    {
                                        elozosor++;
                                        if (elozosor < KepletRecords.Count())
                                            sor = KepletRecords.ElementAt(elozosor);
                                    }
                                    continue;
                                }
                            }
                            // Third-month version, with selector 3.
                            if (sor.AtalanyAdozoHarmadikHonapOldalElsoMezo)
                            {
                                m_BerPar.IdoszakosAdat = 0;
                                m_BerPar.ElszKezd = null;
                                m_BerPar.ElszVeg = null;
                                m_BerPar.ElteroIdoszak = 0;
                                AtalanyadozoIdoszakvolt3 = true;
                                if (!AtalanyIdoszak3Betoltve)
                                {
                                    atalidolist3 = dbclient.GetAtalanyadozoIdoszak(dolgkod, (DateTime)nyomt.Kezddat, (DateTime)nyomt.Vegdat, 3);
                                    AtalanyIdoszaksorszam3 = 0;
                                    AtalanyIdoszak3Betoltve = true;
                                }
                                else
                                    AtalanyIdoszaksorszam3++;
                                if (atalidolist3.Count > AtalanyIdoszaksorszam3)
                                {
                                    m_bv.AtalanyadozoIdoszakRecord = atalidolist3.ElementAt(AtalanyIdoszaksorszam3);
                                    m_BerPar.DolgAlkId = atalidolist3.ElementAt(AtalanyIdoszaksorszam3).DolgAlkId;
                                    m_BerPar.AtalanyJogviszonyNap = atalidolist3.ElementAt(AtalanyIdoszaksorszam3).NapokSzama;
                                    m_BerPar.AtalanyFoglMin = atalidolist3.ElementAt(AtalanyIdoszaksorszam3).JogviszMin;
                                    m_BerPar.AtalanyKiesNap = atalidolist3.ElementAt(AtalanyIdoszaksorszam3).KiesNapokSzama;
                                }
                                else
                                {
                                    m_bv.AtalanyadozoIdoszakRecord = null;
                                    m_BerPar.AtalanyJogviszonyNap = 0;
                                    m_BerPar.AtalanyKiesNap = 0;
                                    AtalanyadozoIdoszakvolt3 = false;
                                    while (elozosor < KepletRecords.Count() && sor.Lap.Trim() == elozolap)
                                    {
                                        elozosor++;
                                        if (elozosor < KepletRecords.Count())
                                            sor = KepletRecords.ElementAt(elozosor);
                                    }
                                    continue;
                                }
                            }
                            // Evaluates the row's display condition. A failed evaluation leaves
                            // both display flags true.
                            if (sor.FeltetelesenMegjelenitendMezo)
                            {
                                m_KifKiert.Kifejezes = sor.KepletFeltetel;
                                KifejezesKiertekeloLib.Ertek Eredmeny;
                                if ((Eredmeny = m_KifKiert.Kiertekeles()) != null)
                                {
                                    decimal Eredmd = 0;
                                    if (Eredmeny.ErtekTipus == Ertek.Tipus.EgeszErtek)
                                        Eredmd = Convert.ToDecimal(Eredmeny.EgeszErtek);
                                    else
                                        if (Eredmeny.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                                        Eredmd = Convert.ToDecimal(Eredmeny.LebegopontosErtek);
                                    // For a condition field, only a result of -1 hides it, and any
                                    // other value shows the true or false text. Other fields are
                                    // hidden only when the result is 0; for example, 0 shows the
                                    // false text of a condition field but hides a plain field.
                                    if (sor.FeltMezo)
                                        Megjelenit = Eredmd != -1;
                                    else
                                        Megjelenit = Eredmd != 0;
                                    Jainkellmegj = Eredmd != 0;
                                }
                            }

                            // A condition field writes IgazSzoveg when the result was non-zero or
                            // nothing was evaluated, and HamisSzoveg when it was 0.
                            if (sor.FeltMezo)
                            {
                                if (Jainkellmegj)
                                    Erteksor = sor.IgazSzoveg;
                                else
                                    Erteksor = sor.HamisSzoveg;
                            }
                            else
                                if (sor.SzovegMezo)
                            {
                                // Hidden text fields skip both the list step and the substitution,
                                // so their list indexes do not move.
                                if (Megjelenit)
                                {
                                    if (sor.IsmetlodoAdat)
                                    {
                                        // IsmetlodoJel picks which repeating list the field reads.
                                        // Every case follows one pattern: load on first use with
                                        // the index at IsmetlesUgras or 0, then step on later
                                        // rows, and set the record in m_bv or null it when the
                                        // index runs past the end.
                                        switch (sor.IsmetlodoJel)
                                        {
                                            // Non-regular payments of the current employee, from 1
                                            // January of the start year to the form's end date.
                                            case "\\":
                                                NemRendszeresmegvolt = true;
                                                if (!NemRendszeresBetoltve)
                                                {
                                                    nemrendszereslist.Clear();
                                                    nemrendszereslist = dbclient.GetNemRendszeresForDolg(aktdolgkod, (DateTime)m_NemRendszeresLevalkezd, (DateTime)nyomt.Vegdat);
                                                    NemRendszeressorszam = sor.IsmetlesUgras ?? 0;
                                                    NemRendszeresBetoltve = true;
                                                }
                                                else
                                                {
                                                    // On later rows, no IsmetlesUgras means the next
                                                    // entry. With a jump and no per-page count, the
                                                    // index is the jump itself. With both, the index is
                                                    // the jump plus (page - 1) × per-page count: jump 1
                                                    // and 2 per page on page 3 gives 1 + 2 × 2 = 5.
                                                    if (!sor.IsmetlesUgras.HasValue)
                                                        NemRendszeressorszam++;
                                                    else
                                                        if (!sor.EgyoldalraKiirhatoIsmetlodoAdatokSzama.HasValue)
                                                        NemRendszeressorszam = sor.IsmetlesUgras.Value;
                                                    else
                                                        NemRendszeressorszam = sor.IsmetlesUgras.Value + (lapsorszam - 1) * sor.EgyoldalraKiirhatoIsmetlodoAdatokSzama.Value;
                                                }
                                                if (nemrendszereslist.Count > NemRendszeressorszam)
                                                {
                                                    m_bv.NemRendszeresRecord = nemrendszereslist.ElementAt(NemRendszeressorszam);
                                                }
                                                else
                                                {
                                                    // Unlike the other lists, running out also clears
                                                    // the loaded flag, so the next "\\" row reloads from
                                                    // the start.
                                                    m_bv.NemRendszeresRecord = null;
                                                    NemRendszeresmegvolt = false;
                                                    NemRendszeresBetoltve = false;
                                                }
                                                break;
                                            // Absence periods of the current employee, optionally
                                            // tied to DolgAlk.
                                            case "^":
                                                KiesoIdomegvolt = true;
                                                if (!KiesoIdoBetoltve)
                                                {
                                                    kioidolist.Clear();
                                                    DateTime kezdd = (DateTime)nyomt.Kezddat;
                                                    // BiztSzun 1 or 2 widens the start back to 1 January
                                                    // of the previous year. A current period with
                                                    // PIdoszak 1 replaces both dates with its own
                                                    // settlement dates.
                                                    if (sor.BiztSzun == 1 || sor.BiztSzun == 2)
                                                        kezdd = new DateTime(((DateTime)nyomt.Kezddat).Year - 1, 1, 1);
                                                    if (atalanyado != null && atalanyado.PIdoszak == 1)
                                                    {
                                                        kioidolist = dbclient.IdoadatToKiesoIdoList(aktdolgkod, DolgAlk, atalanyado.ElszKezd, atalanyado.ElszVeg, sor.BiztSzun);
                                                    }
                                                    else
                                                    {
                                                        kioidolist = dbclient.IdoadatToKiesoIdoList(aktdolgkod, DolgAlk, kezdd, (DateTime)nyomt.Vegdat, sor.BiztSzun);
                                                    }
                                                    Kiesoidosorszam = sor.IsmetlesUgras ?? 0;
                                                    KiesoIdoBetoltve = true;
                                                }
                                                else
                                                {
                                                    if (!sor.IsmetlesUgras.HasValue)
                                                        Kiesoidosorszam++;
                                                    else
                                                        if (!sor.EgyoldalraKiirhatoIsmetlodoAdatokSzama.HasValue)
                                                        Kiesoidosorszam = sor.IsmetlesUgras.Value;
                                                    else
                                                        Kiesoidosorszam = sor.IsmetlesUgras.Value + (lapsorszam - 1) * sor.EgyoldalraKiirhatoIsmetlodoAdatokSzama.Value;
                                                }
                                                // Trace with 5 records, 2 per page and rows with
                                                // jumps 0 and 1: page 1 reads 0 and 1, page 2 reads
                                                // 2 and 3, page 3 reads 4 and 5. Index 5 is past the
                                                // end, which nulls the record and stops further
                                                // copies.
                                                if (kioidolist.Count > Kiesoidosorszam)
                                                    m_bv.KiesoIdoRecord = kioidolist.ElementAt(Kiesoidosorszam);
                                                else
                                                {
                                                    m_bv.KiesoIdoRecord = null;
                                                    KiesoIdomegvolt = false;
                                                }
                                                break;
                                            // Sick-leave entries from 1 January of the start year,
                                            // by employment when DolgAlk is set and by employee
                                            // otherwise.
                                            case "Ł":
                                                BetegSzabadsagmegvolt = true;
                                                if (!BetegSzabBetoltve)
                                                {
                                                    betegszablist.Clear();
                                                    if (DolgAlk != 0)
                                                    {
                                                        betegszablist = dbclient.IdoadatToBetegszabListForDolgAlk(DolgAlk, new DateTime(((DateTime)nyomt.Kezddat).Year, 1, 1), (DateTime)nyomt.Vegdat);
                                                    }
                                                    else
                                                    {
                                                        betegszablist = dbclient.IdoadatToBetegszabListForDolg(aktdolgkod, new DateTime(((DateTime)nyomt.Kezddat).Year, 1, 1), (DateTime)nyomt.Vegdat);
                                                    }

                                                    // Total sick-leave days are computed once per load,
                                                    // before any index moves, so the total covers the
                                                    // whole list and not just one page.
                                                    m_bv.OsszBetegSzabnap = betegszablist.Sum(b => (decimal)b.KiesNap);
                                                    Betegszabsorszam = sor.IsmetlesUgras ?? 0;
                                                    BetegSzabBetoltve = true;
                                                }
                                                else
                                                {
                                                    if (!sor.IsmetlesUgras.HasValue)
                                                        Betegszabsorszam++;
                                                    else
                                                        if (!sor.EgyoldalraKiirhatoIsmetlodoAdatokSzama.HasValue)
                                                        Betegszabsorszam = sor.IsmetlesUgras.Value;
                                                    else
                                                        Betegszabsorszam = sor.IsmetlesUgras.Value + (lapsorszam - 1) * sor.EgyoldalraKiirhatoIsmetlodoAdatokSzama.Value;
                                                }
                                                if (betegszablist.Count > Betegszabsorszam)
                                                    m_bv.BetegSzabadsagRecord = betegszablist.ElementAt(Betegszabsorszam);
                                                else
                                                {
                                                    m_bv.BetegSzabadsagRecord = null;
                                                    BetegSzabadsagmegvolt = false;
                                                }
                                                break;
                                            // Employment records, by employee when DolgAlk is 0
                                            // and by employment otherwise, over the form's period.
                                            case "÷":
                                                Efoglalkmegvolt = true;
                                                if (!EfoglalkBetoltve)
                                                {
                                                    efoglalklist.Clear();
                                                    if (DolgAlk == 0)
                                                    {
                                                        efoglalklist = dbclient.GetAllEfoglalkforDolg(aktdolgkod, (DateTime)nyomt.Kezddat, (DateTime)nyomt.Vegdat);
                                                    }
                                                    else
                                                    {
                                                        efoglalklist = dbclient.GetAllEfoglalkforDolgAlk(DolgAlk, (DateTime)nyomt.Kezddat, (DateTime)nyomt.Vegdat);
                                                    }
                                                    Efoglalksorszam = sor.IsmetlesUgras ?? 0;
                                                    EfoglalkBetoltve = true;
                                                }
                                                else
                                                {
                                                    if (!sor.IsmetlesUgras.HasValue)
                                                        Efoglalksorszam++;
                                                    else
                                                        if (!sor.EgyoldalraKiirhatoIsmetlodoAdatokSzama.HasValue)
                                                        Efoglalksorszam = sor.IsmetlesUgras.Value;
                                                    else
                                                        Efoglalksorszam = sor.IsmetlesUgras.Value + (lapsorszam - 1) * sor.EgyoldalraKiirhatoIsmetlodoAdatokSzama.Value;
                                                }
                                                if (efoglalklist.Count > Efoglalksorszam)
                                                    m_bv.EfoglalkRecord = efoglalklist.ElementAt(Efoglalksorszam);
                                                else
                                                {
                                                    m_bv.EfoglalkRecord = null;
                                                    Efoglalkmegvolt = false;
                                                }
                                                break;
                                            // Records for every selected employee, not the current
                                            // one only, over the form's period.
                                            case "~":
                                                Zalkmegvolt = true;
                                                if (!ZalkBetoltve)
                                                {
                                                    zalklist.Clear();
                                                    zalklist = dbclient.GetAllEgyszeruDolgDolgAlkForDolgalkok(kijeloltdolgkodok, (DateTime)nyomt.Kezddat, (DateTime)nyomt.Vegdat);
                                                    Zalksorszam = sor.IsmetlesUgras ?? 0;
                                                    ZalkBetoltve = true;
                                                }
                                                else
                                                {
                                                    if (!sor.IsmetlesUgras.HasValue)
                                                        Zalksorszam++;
                                                    else
                                                        if (!sor.EgyoldalraKiirhatoIsmetlodoAdatokSzama.HasValue)
                                                        Zalksorszam = sor.IsmetlesUgras.Value;
                                                    else
                                                        Zalksorszam = sor.IsmetlesUgras.Value + (lapsorszam - 1) * sor.EgyoldalraKiirhatoIsmetlodoAdatokSzama.Value;
                                                }
                                                if (zalklist.Count > Zalksorszam)
                                                    m_bv.ZalkRecord = zalklist.ElementAt(Zalksorszam);
                                                else
                                                {
                                                    m_bv.ZalkRecord = null;
                                                    Zalkmegvolt = false;
                                                }
                                                break;
                                            // Qualifications of the current employee, with no date
                                            // filter. Starting a new employee record clears this
                                            // list's loaded flag.
                                            case "Đ":
                                                Szakkepmegvolt = true;
                                                if (!SzakkepBetoltve)
                                                {
                                                    szakklist.Clear();
                                                    szakklist = dbclient.GetDolgSzakkForDolg(aktdolgkod);
                                                    Szakkepsorszam = sor.IsmetlesUgras ?? 0;
                                                    SzakkepBetoltve = true;
                                                }
                                                else
                                                {
                                                    if (!sor.IsmetlesUgras.HasValue)
                                                        Szakkepsorszam++;
                                                    else
                                                        if (!sor.EgyoldalraKiirhatoIsmetlodoAdatokSzama.HasValue)
                                                        Szakkepsorszam = sor.IsmetlesUgras.Value;
                                                    else
                                                        Szakkepsorszam = sor.IsmetlesUgras.Value + (lapsorszam - 1) * sor.EgyoldalraKiirhatoIsmetlodoAdatokSzama.Value;
                                                }
                                                if (szakklist.Count > Szakkepsorszam)
                                                    m_bv.SzakkepzettsegRecord = szakklist.ElementAt(Szakkepsorszam);
                                                else
                                                {
                                                    m_bv.SzakkepzettsegRecord = null;
                                                    Szakkepmegvolt = false;
                                                }
                                                break;
                                            case "%":
                                                Eltartottmegvolt = true;
                                                if (!EltartottBetoltve)
                                                {
                                                    csaldlist.Clear();
                                                    // Dependants valid on the end date, or, for rows
                                                    // marked EvesIsmetlodo, over the whole period.
                                                    if (!sor.EvesIsmetlodo)
                                                    {
                                                        csaldlist = dbclient.GetEltartottak(aktdolgkod, (DateTime)nyomt.Vegdat);
                                                    }
                                                    else
                                                    {
                                                        csaldlist = dbclient.GetEltartottak(aktdolgkod,(DateTime)nyomt.Kezddat, (DateTime)nyomt.Vegdat);
                                                    }
                                                    Eltartottsorszam = sor.IsmetlesUgras ?? 0;
                                                    EltartottBetoltve = true;
                                                }
                                                else
                                                {
                                                    if (!sor.IsmetlesUgras.HasValue)
                                                        Eltartottsorszam++;
                                                    else
                                                        if (!sor.EgyoldalraKiirhatoIsmetlodoAdatokSzama.HasValue)
                                                        Eltartottsorszam = sor.IsmetlesUgras.Value;
                                                    else
                                                        Eltartottsorszam = sor.IsmetlesUgras.Value + (lapsorszam - 1) * sor.EgyoldalraKiirhatoIsmetlodoAdatokSzama.Value;
                                                }
                                                if (csaldlist.Count > Eltartottsorszam)
                                                    m_bv.CsaladiKedvRecord = csaldlist.ElementAt(Eltartottsorszam);
                                                else
                                                {
                                                    m_bv.CsaladiKedvRecord = null;
                                                    Eltartottmegvolt = false;
                                                }
                                                break;
                                            // Request data over the form's period with flag 1. The
                                            // pre-submit check uses flag 0.
                                            case "ł":
                                                Kerelemmegvolt = true;
                                                if (!KerelemBetoltve)
                                                {
                                                    kerlist.Clear();
                                                    kerlist = dbclient.GetKerelemAdatok((DateTime)nyomt.Kezddat,(DateTime)nyomt.Vegdat,1);
                                                    Kerelemsorszam = sor.IsmetlesUgras ?? 0;
                                                    KerelemBetoltve = true;
                                                }
                                                else
                                                {
                                                    if (!sor.IsmetlesUgras.HasValue)
                                                        Kerelemsorszam++;
                                                    else
                                                        if (!sor.EgyoldalraKiirhatoIsmetlodoAdatokSzama.HasValue)
                                                        Kerelemsorszam = sor.IsmetlesUgras.Value;
                                                    else
                                                        Kerelemsorszam = sor.IsmetlesUgras.Value + (lapsorszam - 1) * sor.EgyoldalraKiirhatoIsmetlodoAdatokSzama.Value;
                                                }
                                                if (kerlist.Count > Kerelemsorszam)
                                                    m_bv.KerelemRecord = kerlist.ElementAt(Kerelemsorszam);
                                                else
                                                {
                                                    m_bv.KerelemRecord = null;
                                                    Kerelemmegvolt = false;
                                                }
                                                break;
                                            // Data over the form's period, not limited to any
                                            // employee.
                                            case "#":
                                                KATAmegvolt = true;
                                                if (!KATABetoltve)
                                                {
                                                    katalist.Clear();
                                                    katalist = dbclient.GetKATAAdatok((DateTime)nyomt.Kezddat, (DateTime)nyomt.Vegdat);
                                                    KATAsorszam = sor.IsmetlesUgras ?? 0;
                                                    KATABetoltve = true;
                                                }
                                                else
                                                {
                                                    if (!sor.IsmetlesUgras.HasValue)
                                                        KATAsorszam++;
                                                    else
                                                        if (!sor.EgyoldalraKiirhatoIsmetlodoAdatokSzama.HasValue)
                                                        KATAsorszam = sor.IsmetlesUgras.Value;
                                                    else
                                                        KATAsorszam = sor.IsmetlesUgras.Value + (lapsorszam - 1) * sor.EgyoldalraKiirhatoIsmetlodoAdatokSzama.Value;
                                                }
                                                if (katalist.Count > KATAsorszam)
                                                    m_bv.KATARecord = katalist.ElementAt(KATAsorszam);
                                                else
                                                {
                                                    m_bv.KATARecord = null;
                                                    KATAmegvolt = false;
                                                }
                                                break;
                                        }
                                    }

                                    if (!string.IsNullOrWhiteSpace(sor.Szoveg))
                                    {
                                        // Substitutes variables in the text using the current
                                        // employee, DolgAlk and the records set above, then trims
                                        // the result.
                                        Erteksor = m_bv.ValtozoKivalt(sor.Szoveg, aktdolgkod, DolgAlk, 0, false).Trim();
                                    }
                                }
                            }
                            else
                                if (sor.SzamoltMezo)
                            {
                                // Computed field. It is evaluated only when visible, using the
                                // period dates that can be narrowed per row.
                                if (Megjelenit)
                                {
                                    // The dates are reset to the form's period each time, so one
                                    // row's narrowed interval does not carry into the next.
                                    m_BerPar.Datumtol = (DateTime)nyomt.Kezddat;
                                    m_BerPar.Datumig = (DateTime)nyomt.Vegdat;
                                    // IntervallEv 0 means the year of the form's start date.
                                    int intervallEv= ((DateTime)nyomt.Kezddat).Year;
                                    if (sor.IntervallEv != 0)
                                        intervallEv = sor.IntervallEv;
                                    Ertek eredm;
                                    int Inter = 0;
                                    decimal Eredmed;
                                    // A start-month expression, without its first character, that
                                    // results in 1 to 12 moves Datumtol to the 1st of that month.
                                    // Other results leave the form's start date.
                                    if (!string.IsNullOrEmpty(sor.IntervallKezd))
                                    {
                                        m_KifKiert.Kifejezes = sor.IntervallKezd.Substring(1, sor.IntervallKezd.Length - 1);

                                        Inter = 0;
                                        if ((eredm = m_KifKiert.Kiertekeles()) != null)
                                        {
                                            if (eredm.ErtekTipus == Ertek.Tipus.EgeszErtek)
                                                Inter = Convert.ToInt32(eredm.EgeszErtek);
                                            else
                                                if (eredm.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                                                Inter = Convert.ToInt32(eredm.LebegopontosErtek);
                                            if (Inter > 0 && Inter < 13)
                                                m_BerPar.Datumtol = new DateTime(intervallEv, Inter, 1);
                                        }
                                    }
                                    // An end-month result from 1 to 12 sets Datumig to that
                                    // month's last day, so 2 in a leap year gives the 29th.
                                    if (!string.IsNullOrEmpty(sor.IntervallVeg))
                                    {
                                        m_KifKiert.Kifejezes = sor.IntervallVeg.Substring(1, sor.IntervallVeg.Length - 1);

                                        Inter = 0;
                                        if ((eredm = m_KifKiert.Kiertekeles()) != null)
                                        {
                                            if (eredm.ErtekTipus == Ertek.Tipus.EgeszErtek)
                                                Inter = Convert.ToInt32(eredm.EgeszErtek);
                                            else
                                                if (eredm.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                                                Inter = Convert.ToInt32(eredm.LebegopontosErtek);
                                            if (Inter > 0 && Inter < 13)
                                                m_BerPar.Datumig = new DateTime(intervallEv, Inter, DateTime.DaysInMonth(intervallEv, Inter));
                                        }
                                    }

                                    Eredmed = 0;
                                    m_KifKiert.Kifejezes = sor.KiszamolandoKeplet;
                                    // A failed evaluation adds an error naming the form, the row
                                    // code and the evaluator's message, and the value stays 0.
                                    if ((eredm = m_KifKiert.Kiertekeles()) != null)
                                    {
                                        if (eredm.ErtekTipus == Ertek.Tipus.EgeszErtek)
                                            Eredmed = Convert.ToDecimal(eredm.EgeszErtek);
                                        else
                                            if (eredm.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                                            Eredmed = Convert.ToDecimal(eredm.LebegopontosErtek);
                                    }
                                    else
                                    {
                                        errorlist.Add("Hiba történt a kiértékelés közben " + sor.NyomtipAzon + " / " + sor.Kod + " : " + sor.KiszamolandoKeplet + " " + m_KifKiert.Hibauzenet);
                                    }
                                    // Rounds half away from zero: 2.5 becomes 3, -2.5 becomes -3
                                    // and 2.4 becomes 2.
                                    Eredmed = Math.Round(Eredmed,0,MidpointRounding.AwayFromZero);
                                    // Zero is written as empty text unless KellNulla is 1.
                                    if (Eredmed != 0 || sor.KellNulla==1)
                                        Erteksor = Eredmed.ToString();
                                    else
                                        Erteksor = "";
                                }
                            }

                            // Hidden fields write no mezo element and leave no check-list entry.
                            if (Megjelenit)
                            {
                                string Eazon = sor.EAzon.Trim();
                                // On dynamic pages the "XXXX" in the field id is replaced by the
                                // page number through strzero with width 4, so each copy of the
                                // page gets distinct ids.
                                if (sor.DinamikusOldal == 1)
                                {
                                    Eazon = Eazon.Replace("XXXX", StringExtensions.strzero(lapsorszam.ToString(),4));
                                }
                                // The value is escaped with XmlKarCsere. The field id is inserted
                                // as stored.
                                sb.AppendLine("<mezo eazon=\"" + Eazon + "\">" + StringExtensions.XmlKarCsere(Erteksor) + "</mezo>");
                                if (!string.IsNullOrWhiteSpace(Erteksor))
                                {
                                    // Computed values are stored as decimals. The text was made by
                                    // Eredmed.ToString in the same culture, so Convert.ToDecimal
                                    // reads it back. Every entry also records the dolgkod
                                    // argument, the tax-relief code and, on dynamic pages, the
                                    // page number.
                                    if (sor.SzamoltMezo)
                                    {
                                        m_NyomtatvanyFeladott.Add(new ApehNyomtListaAdat()
                                        {
                                            NyomtipAzon = sor.NyomtipAzon,
                                            Kod = sor.Kod,
                                            DolgKod = dolgkod,
                                            Ertek = Erteksor == string.Empty ? 0 : Convert.ToDecimal(Erteksor),
                                            SErtek=string.Empty,
                                            DolgNev = _dolgnev,
                                            DolgNevTitulusNelkul=_dolgnevtitulusnelkul, 
                                            Adoazon = _dolgadoazon,
                                            KedvezKod = m_BerPar.GetAdokedvezmenyJogcim().ToString(),
                                            Lapsorszam = sor.DinamikusOldal == 1 ? lapsorszam : 0
                                        });
                                    }
                                    else
                                    {
                                        // Text values are stored in SErtek with Ertek set to 0.
                                        m_NyomtatvanyFeladott.Add(new ApehNyomtListaAdat()
                                        {
                                            NyomtipAzon = sor.NyomtipAzon,
                                            Kod = sor.Kod,
                                            DolgKod = dolgkod,
                                            Ertek = 0,
                                            SErtek = Erteksor,
                                            DolgNev = _dolgnev,
                                            DolgNevTitulusNelkul = _dolgnevtitulusnelkul,
                                            Adoazon = _dolgadoazon,
                                            KedvezKod = m_BerPar.GetAdokedvezmenyJogcim().ToString(),
                                            Lapsorszam = sor.DinamikusOldal == 1 ? lapsorszam : 0
                                        });
                                    }
                                }
                            }
                        }
                        // Reaching the end of the rows gets the same repeat check as a page
                        // change, because the last page has no following row to trigger it.
                        elozosor++;
                        if (elozosor == KepletRecords.Count())
                        {
                            if (elozodinliteracio == 1)
                            {
                                bool tovabb = false;
                                if (Alkmodvmegvolt && (alkmodvlist.Count > (Alkmodvsorszam + 1)))
                                {
                                    tovabb = true;
                                }
                                if (AtalanyadozoIdoszakvolt && (atalidolista.Count > (AtalanyIdoszaksorszam + 1)))
                                {
                                    tovabb = true;
                                }
                                if (Hozzattmegvolt && (dolghozzatlist.Count > (Hozzatsorszam + 1)))
                                {
                                    tovabb = true;
                                }
                                if (KiesoIdomegvolt && (kioidolist.Count > (Kiesoidosorszam + 1)))
                                {
                                    tovabb = true;
                                }
                                if (BetegSzabadsagmegvolt && (betegszablist.Count > (Betegszabsorszam + 1)))
                                {
                                    tovabb = true;
                                }
                                if (Efoglalkmegvolt && (efoglalklist.Count > (Efoglalksorszam + 1)))
                                {
                                    tovabb = true;
                                }
                                if (Zalkmegvolt && (zalklist.Count > (Zalksorszam + 1)))
                                {
                                    tovabb = true;
                                }
                                if (NemRendszeresmegvolt && (nemrendszereslist.Count > (NemRendszeressorszam + 1)))
                                {
                                    tovabb = true;
                                }
                                if (Szakkepmegvolt && (szakklist.Count > (Szakkepsorszam + 1)))
                                {
                                    tovabb = true;
                                }
                                if (Eltartottmegvolt && (csaldlist.Count > (Eltartottsorszam + 1)))
                                {
                                    tovabb = true;
                                }
                                if (Kerelemmegvolt && (kerlist.Count > (Kerelemsorszam + 1)))
                                {
                                    tovabb = true;
                                }
                                if (KATAmegvolt && (katalist.Count > (KATAsorszam + 1)))
                                {
                                    tovabb = true;
                                }
                                if (AtalanyadozoIdoszakvolt1 && (atalidolist.Count > (AtalanyIdoszaksorszam1 + 1)))
                                {
                                    tovabb = true;
                                }
                                if (AtalanyadozoIdoszakvolt2 && (atalidolist2.Count > (AtalanyIdoszaksorszam2 + 1)))
                                {
                                    tovabb = true;
                                }
                                if (AtalanyadozoIdoszakvolt3 && (atalidolist3.Count > (AtalanyIdoszaksorszam3 + 1)))
                                {
                                    tovabb = true;
                                }
                                // Rewinds to the first row of the last page without a continue.
                                // The loop condition passes again because elozorekord is below the
                                // row count.
                                if (tovabb)
                                {
                                    lapsorszam++;
                                    m_BerPar.Lapsz = lapsorszam;
                                    elozosor = elozorekord;
                                }
                            }
                        }
                    }
                }

                // The footer is written only when every row succeeded. Any exception skips it, and
                // the catch removes the whole block.
                NyomtatvanyLabIr(ref sb);
            }
            catch (Exception ex)
            {
                // Cuts sb back to its length on entry, so the file keeps only complete blocks.
                // Entries already added to m_NyomtatvanyFeladott for the failed form stay.
                sb.Length = sbkezdhossz;
                errorlist.Add("Hiba történt a(z) " + nyomt.NyomtipAzon + " nyomtatvány készítése közben: " + ex.Message);
                // Besides the errorlist entry, the full exception text is shown in a message box.
                // When called from the worker, this is raised from the worker's thread.
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Writes the XML declaration naming windows-1250, which matches the StreamWriter code page
        /// 1250, and opens the nyomtatvanyok root. Form kind 1 gets one namespace and every other
        /// value the other.
        /// </summary>
        private void XmlFejIr(ref StringBuilder sb, int nyomtfajta = 0)
        {
            sb.AppendLine("<?xml version=\"1.0\" encoding=\"windows-1250\"?>");
            if (nyomtfajta == 1)
            {
                sb.AppendLine("<nyomtatvanyok xmlns=\"http://iop.gov.hu/2007/01/nyk/altalanosnyomtatvany\">");
            }
            else
            {
                sb.AppendLine("<nyomtatvanyok xmlns=\"http://www.apeh.hu/abev/nyomtatvanyok/2005/01\">");
            }
        }

        /// <summary>
        /// Closes the root opened by XmlFejIr. It must come after the last form block.
        /// </summary>
        private void XmlLabIr(ref StringBuilder sb)
        {
            sb.AppendLine("</nyomtatvanyok>");
        }

        /// <summary>
        /// Opens a form element with its info block and the field list that EgyNyomtatvanyFelad
        /// fills. NyomtatvanyLabIr must close both afterwards.
        /// </summary>
        private void NyomtatvanyFejIr(ref StringBuilder sb, EditableApehNyomtRecord nyomt, int dolgkod)
        {
            sb.AppendLine("<nyomtatvany>");
            sb.AppendLine("<nyomtatvanyinformacio>");
            sb.AppendLine("<nyomtatvanyazonosito>" + StringExtensions.XmlKarCsere(nyomt.NyomtAnykNev) + "</nyomtatvanyazonosito>");
            // The optional NyomtInf template is expanded by ValtozoKivalt with the given employee
            // and appended without XmlKarCsere.
            if (!String.IsNullOrWhiteSpace(nyomt.NyomtInf))
            {
                string NyomInf = m_bv.ValtozoKivalt(nyomt.NyomtInf, dolgkod, 0, 0, true);
                sb.AppendLine(NyomInf);
            }

            sb.AppendLine("</nyomtatvanyinformacio>");

            sb.AppendLine("<mezok>");
        }
        /// <summary>
        /// Closes the field list and form element opened by NyomtatvanyFejIr, in reverse order.
        /// </summary>
        private void NyomtatvanyLabIr(ref StringBuilder sb)
        {
            sb.AppendLine("</mezok>");
            sb.AppendLine("</nyomtatvany>");
        }

    /// <summary>
    /// Filter of the assignment view: it keeps only rows of the employee in m_DolgozoRecord and
    /// rejects anything that is not an assignment record.
    /// </summary>
    private bool SzurtFilterRecords(object obj)
    {
        EditableApehDolgNyomtRecord rec = obj as EditableApehDolgNyomtRecord;
        if (rec == null)
            return false;
        return rec.DolgKod == m_DolgozoRecord.DolgKod;
    }

    /// <summary>
    /// Makes the view's current employee the filter target and refilters, so the assignment grid
    /// follows the employee selection.
    /// </summary>
    private void DolgozoListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (VanDolgozo)
        {
            if (DolgozoRecords.CurrentItem != null)
            {
                DolgozoRecord = (MarkableDolgozoRecord)DolgozoRecords.CurrentItem;
            }
        }
        // Clearing the filter before setting it again forces every row to be tested against the
        // new employee.
        if (ApehDolgNyomtRecords != null)
        {
            ApehDolgNyomtRecords.Filter = null;
            ApehDolgNyomtRecords.Filter = new Predicate<object>(SzurtFilterRecords);
        }
    }

        /// <summary>
        /// Iterating the filtered view ticks only the rows that pass the filter, that is, the
        /// current employee's assignments.
        /// </summary>
        private void DolgNyomtMindKijelolButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (EditableApehDolgNyomtRecord item in ApehDolgNyomtRecords)
            {
                item.Hozzarendelt = true;
            }
        }

        /// <summary>
        /// Unticks only the current employee's assignments, for the same reason.
        /// </summary>
        private void DolgNyomtMindVisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (EditableApehDolgNyomtRecord item in ApehDolgNyomtRecords)
            {
                item.Hozzarendelt = false;
            }
        }

        /// <summary>
        /// Prefix search on form id within the current employee's filtered rows, ignoring case.
        /// Math.Min keeps Substring in range when the text is longer than the id.
        /// </summary>
        private void DolgNyomtKeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string keresstr = (sender as TextBox).Text;
            if (keresstr != "")
            {
                foreach (EditableApehDolgNyomtRecord item in ApehDolgNyomtRecords)
                {
                    if (item.NyomtTipAzon.Substring(0, Math.Min(keresstr.Length, item.NyomtTipAzon.Length)).ToUpper() == keresstr.ToUpper())
                    {
                        ApehDolgNyomtRecords.MoveCurrentTo(item);
                        ApehDolgNyomtDataGrid.ScrollIntoView(ApehDolgNyomtDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }
    }
}
