/*
 * Produces bank group-transfer files for wages, garnishments (Letiltas), contributions (Jarulek),
 * SzepKartya and Lakhatasi payments, as a WPF UserControl that is its own binding source. The user
 * picks a transfer group in an embedded selector shown in a popup, then a scope (all, chosen
 * employees or chosen units), a payroll date range and one output path per kind. ButtonIndit_Click
 * stores the paths as per-user list parameters, fetches and checks the rows of each enabled kind,
 * and shows either an error list or a preview. FilebeIr then merges rows and calls one writer per
 * kind, chosen by the group's FeladFormatum (0 to 4). Contribution amounts come from formulas that
 * KifejezesKiertekelo evaluates against the shared m_BerPar.
 */
using BerKifejezesKiertekelo;
using System.Text;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using KifejezesKiertekeloLib;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_csoportosutalas.xaml
    /// </summary>
    public partial class wind_csoportosutalas : UserControl, INotifyPropertyChanged, IDisposable, IDataErrorInfo
    {


        /// <summary>
        /// Key under which this screen's list parameters (the output file names) are stored. The
        /// constructor reads the saved record with it and ButtonIndit_Click writes it back, always
        /// together with m_azon and the user's account name.
        /// </summary>
        private static int m_ListaKod = 1003;

        /// <summary>
        /// A static initialiser, so it runs once, when the type is first used, and not for each new
        /// control. It takes the id of the company open at that moment and is the second part of
        /// the list-parameter key.
        /// </summary>
        private static string m_azon = prgvar.Cegnyitasbolcegadat.Id.ToString();

        /// <summary>
        /// Data access used for every query, for parameter storage and for the helper conversions
        /// (address XML, employee extra data). It is set once in the constructor and passed on to
        /// the child dialogs.
        /// </summary>
        private berdataprovider dbclient = null;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The chosen transfer group. Its FeladFormatum selects the writer in FilebeIr, and its
        /// originator account, company name, identifier, charge codes, Kieg24 flag and default
        /// communications fill the records of every generated file.
        /// </summary>
        private EditableUtalasCsoportRecord m_UcsopRecord = null;
        /// <summary>
        /// Units offered in SzervKijelPopup, each with a mark flag. The list stays null until the
        /// picker is opened or a unit-mode run needs it. The same instance is handed to the popup,
        /// so marks made there persist and are read back in ButtonIndit_Click.
        /// </summary>
        private ObservableCollection<MarkableSzervRecord> m_Szervs = null;
        /// <summary>
        /// Codes of the employees chosen in DolgozoKijelolPopup. The same list object is given to
        /// the popup and rebuilt in dolgkijel_Closed. The data queries receive it in scope modes 0
        /// and 1.
        /// </summary>
        private List<int> KijeloltDolgkodok = new List<int>();
        /// <summary>
        /// One row per transfer frequency, built in LoadDataToIdoszakGrid. During a run each
        /// contribution is matched to the row whose IdoszakAzon equals its UtalandoGyak. That row's
        /// KellFeladni decides whether the contribution is paid, and its dates bound the formula
        /// evaluation.
        /// </summary>
        private ObservableCollection<EditableJarulekUtalasIdoszakRecord> m_IdoszakPars = null;
        /// <summary>
        /// Default view over m_IdoszakPars, exposed as IdoszakParRecords for the grid.
        /// </summary>
        private ICollectionView m_IdoszakParsView = null;
        /// <summary>
        /// Parameter object shared with the three interpreters registered in the constructor.
        /// Fields set on it before Kiertekeles (scope, employee, formula type, date range) change
        /// what the contribution formulas compute.
        /// </summary>
        private BerKifejezesParameter m_BerPar = null;
        /// <summary>
        /// Expression evaluator for the contribution formulas. Its Kifejezes is set to one formula
        /// at a time and Kiertekeles returns null on failure.
        /// </summary>
        private KifejezesKiertekelo m_KifKiert = null;
        /// <summary>
        /// The window that hosts this control, captured on Loaded. It is kept so Dispose can detach
        /// the move and resize handlers from it.
        /// </summary>
        private Window wu;

        /// <summary>
        /// Group code 0 matches the group loaded in the constructor through GetUcsop(0). It is
        /// passed to every data query and checked by UcsopExists during validation.
        /// </summary>
        private int m_UcsopKod = 0;
        private string m_UcsopNev = "Alapértelmezett utalás csoport";

        private bool m_UcsopPopupVisible = false;
        /// <summary>
        /// Group selector embedded in the popup panel. Its UcsopRecords view supplies the current
        /// item when a group is committed, and its Keresett receives the typed search text.
        /// </summary>
        wind_ucsop ucsopwind = null;

        /// <summary>
        /// Year used to look up the SzepKartya parameter record. The Interv1 setter keeps it equal
        /// to the start date's year, and the constructor sets it itself because it writes m_Interv1
        /// directly.
        /// </summary>
        private int m_Ev = 0;

        /// <summary>
        /// Each of these five flags enables one kind of transfer. When set, ButtonIndit_Click
        /// fetches and checks that kind, FilebeIr asks about overwriting and writes its file, and
        /// validation requires its file name.
        /// </summary>
        private bool m_BerekUtalasa = true;

        private bool m_LetiltasokUtalasa = true;

        private bool m_JarulekokUtalasa = true;

        private bool m_SzepKartyakUtalasa = true;

        private bool m_LakhatasiUtalasa = true;
        
        #region Dátumok, beriratkozás 
        /// <summary>
        /// TerhDatum is written into every format as the charge date. JovairDatum goes into each
        /// format-0 item. Interv1 and Interv2 bound every data query, and Interv2 also feeds the
        /// format-2 records and the SzepKartya type labels. Queries and writers read .Value, so a
        /// null date throws there; validation reports each as required.
        /// </summary>
        DateTime? m_TerhDatum = null, m_JovairDatum = null, m_Interv1 = null, m_Interv2 = null;


        #endregion

        /// <summary>
        /// Number of binding validation errors currently raised by the bound controls, kept by
        /// Validation_Error. Indithat is true only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;

        /// <summary>
        /// Target path of the wage file. The constructor restores it from the saved list parameters
        /// and ButtonIndit_Click saves it again before each run that creates files; the other four
        /// paths follow the same pattern.
        /// </summary>
        private string m_FeladFileName = string.Empty;

        private string m_LetiltFeladFileName = string.Empty;

        private string m_JarulekFeladFileName = string.Empty;

        private string m_SzepKartyaFeladFileName = string.Empty;

        private string m_LakhatasiFeladFileName = string.Empty;

        /// <summary>
        /// Path of the optional XML export. Unlike the five transfer paths it is neither restored
        /// nor saved here, so it starts empty in each new control.
        /// </summary>
        private string m_XmlName = string.Empty;
        /// <summary>
        /// Scope mode: 0 means every payroll row, 1 the employees in KijeloltDolgkodok, 2 the
        /// marked units. It is changed only through the three bool properties below, so exactly one
        /// of them reads true at any time.
        /// </summary>
        private short m_Kijelolt = 0;

        /// <summary>
        /// Rows fetched by ButtonIndit_Click and consumed by FilebeIr. FilebeIr may run later, from
        /// the preview window's Closed handler, so the rows must survive between the two calls.
        /// FilebeIr replaces the wage list with its merged form.
        /// </summary>
        private List<CsoportosUtalasAdat> m_BerUtalasok = null;
        private List<CsoportosLetiltasUtalasAdat> m_LetiltasUtalasok = null;
        private List<CsoportosSzepKartyaUtalasAdat> m_SzepKartyaUtalasok = null;
        private List<CsoportosLakhatasiUtalasAdat> m_LakhatasiUtalasok = null;
        /// <summary>
        /// Contribution records with their evaluated amounts and the Felad flag, built anew on each
        /// run with contributions enabled.
        /// </summary>
        private List<EditableUtalandoRecord> m_UtalandoJarulekok = null;
        /// <summary>
        /// Codes of the marked units. They are recomputed only in scope mode 2, passed to the
        /// unit-mode queries and to XmlIr, and given to m_BerPar for the contribution formulas.
        /// </summary>
        private List<int> kivalszervek = new List<int>();

        /// <summary>
        /// The three scope properties act as a radio group over m_Kijelolt. The setter ignores the
        /// value it receives: any assignment selects mode 0, and a repeated selection of the
        /// current mode does nothing.
        /// </summary>
        public bool OsszesBerszamfejtett
        {
            get
            {
                return m_Kijelolt == 0;
            }
            set
            {
                if (m_Kijelolt == 0)
                    return;
                m_Kijelolt = 0;

                if (PropertyChanged != null)
                {
                    // All three change notifications are raised, so every bound radio button
                    // re-reads its state, including the one that just turned false.
                    PropertyChanged(this, new PropertyChangedEventArgs("OsszesBerszamfejtett"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KijeloltDolgozok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KijeloltSzervezetiEgysegek"));
                }
            }

        }
        /// <summary>
        /// Selects scope mode 1 (chosen employees); works like OsszesBerszamfejtett.
        /// </summary>
        public bool KijeloltDolgozok
        {
            get
            {
                return m_Kijelolt == 1;
            }
            set
            {
                if (m_Kijelolt == 1)
                    return;
                m_Kijelolt = 1;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("OsszesBerszamfejtett"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KijeloltDolgozok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KijeloltSzervezetiEgysegek"));
                }
            }
        }

        /// <summary>
        /// Selects scope mode 2 (marked units); works like OsszesBerszamfejtett.
        /// </summary>
        public bool KijeloltSzervezetiEgysegek
        {
            get
            {
                return m_Kijelolt == 2;
            }
            set
            {
                if (m_Kijelolt == 2)
                    return;
                m_Kijelolt = 2;


                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("OsszesBerszamfejtett"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KijeloltDolgozok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KijeloltSzervezetiEgysegek"));
                }
            }
        }
        
        /// <summary>
        /// When false, ButtonIndit_Click skips saving the paths, skips the per-kind data checks and
        /// always opens the preview. Validation then also stops requiring the five transfer file
        /// names.
        /// </summary>
        private bool m_UtalasFajlLetrehoz = true;

        /// <summary>
        /// When true, ButtonIndit_Click merges garnishment rows per employee, beneficiary and
        /// communication, and turns the collection fees into separate items.
        /// </summary>
        private bool m_Osszevonva = false;

        public bool UtalasFajlLetrehoz
        {
            get
            {
                return m_UtalasFajlLetrehoz;
            }
            set
            {
                if (m_UtalasFajlLetrehoz == value)
                    return;
                m_UtalasFajlLetrehoz = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("UtalasFaljLetrehoz"));
                }
            }
        }

        public bool Osszevonva
        {
            get
            {
                return m_Osszevonva;
            }
            set
            {
                if (m_Osszevonva == value)
                    return;
                m_Osszevonva = value;


                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Osszevonva"));
                }
            }
        }

        /// <summary>
        /// Set when a group is committed from the selector. UcsopVisszaAd must set it before
        /// calling GetUcsop, because that call reads m_UcsopKod.
        /// </summary>
        public int UcsopKod
        {
            get
            {
                return m_UcsopKod;
            }
            set
            {
                if (m_UcsopKod == value)
                    return;
                m_UcsopKod = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("UcsopKod"));
                }
            }
        }

        /// <summary>
        /// Bound to the search box. Each text change passes the current value to the selector as
        /// its search filter, and Enter or Tab commits the selection only when it is not blank.
        /// </summary>
        public string UcsopNev
        {
            get
            {
                return m_UcsopNev;
            }
            set
            {
                if (m_UcsopNev == value)
                    return;
                m_UcsopNev = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("UcsopNev"));
                }
            }
        }

      


        /// <summary>
        /// Besides the flag, the file-name property is announced too, because its validation rule
        /// depends on this flag and must be re-run when it changes. The other four kind flags do
        /// the same for their own file names.
        /// </summary>
        public bool BerekUtalasa
        {
            get
            {
                return m_BerekUtalasa;
            }
            set
            {
                if (m_BerekUtalasa == value)
                    return;
                m_BerekUtalasa = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BerekUtalasa"));
                    PropertyChanged(this, new PropertyChangedEventArgs("FeladFileName"));
                }
            }
        }

        public bool LetiltasokUtalasa
        {
            get
            {
                return m_LetiltasokUtalasa;
            }
            set
            {
                if (m_LetiltasokUtalasa == value)
                    return;
                m_LetiltasokUtalasa = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("LetiltasokUtalasa"));
                    PropertyChanged(this, new PropertyChangedEventArgs("LetiltFeladFileName"));
                }
            }
        }

        public bool JarulekokUtalasa
        {
            get
            {
                return m_JarulekokUtalasa;
            }
            set
            {
                if (m_JarulekokUtalasa == value)
                    return;
                m_JarulekokUtalasa = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("JarulekokUtalasa"));
                    PropertyChanged(this, new PropertyChangedEventArgs("JarulekFeladFileName"));
                }
            }
        }

        public bool SzepKartyakUtalasa
        {
            get
            {
                return m_SzepKartyakUtalasa;
            }
            set
            {
                if (m_SzepKartyakUtalasa == value)
                    return;
                m_SzepKartyakUtalasa = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzepKartyakUtalasa"));
                    PropertyChanged(this, new PropertyChangedEventArgs("SzepKartyaFeladFileName"));
                }
            }
        }

        public bool LakhatasiUtalasa
        {
            get
            {
                return m_LakhatasiUtalasa;
            }
            set
            {
                if (m_LakhatasiUtalasa == value)
                    return;
                m_LakhatasiUtalasa = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("LakhatasiUtalasa"));
                    PropertyChanged(this, new PropertyChangedEventArgs("LakhatasiFeladFileName"));
                }
            }
        }
        #region Dátumok binding mezői
        /// <summary>
        /// Besides being required, this date must be at least tomorrow when the group's
        /// FeladFormatum is 3 (see IsValid).
        /// </summary>
        public DateTime? TerhDatum
        {
            get
            {

                return m_TerhDatum;
            }
            set
            {
                if (m_TerhDatum == value)
                    return;
                m_TerhDatum = value;


                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("TerhDatum"));

                }

            }
        }

        public DateTime? JovairDatum
        {
            get
            {

                return m_JovairDatum;
            }
            set
            {
                if (m_JovairDatum == value)
                    return;
                m_JovairDatum = value;




                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("JovairDatum"));

                }
            }
        }

        /// <summary>
        /// Setting the start date also moves m_Ev to its year, which picks the SzepKartya parameter
        /// record. Both interval properties are announced because their validation rules compare
        /// the two dates.
        /// </summary>
        public DateTime? Interv1
        {
            get
            {

                return m_Interv1;
            }
            set
            {
                if (m_Interv1 == value)
                    return;
                m_Interv1 = value;

                if (m_Interv1.HasValue)
                {
                    m_Ev = m_Interv1.Value.Year;
 
                }
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Interv1"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Interv2"));
                }
            }
        }

        /// <summary>
        /// Announces Interv1 as well, so the start date's ordering rule is re-evaluated against the
        /// new end date.
        /// </summary>
        public DateTime? Interv2
        {
            get
            {

                return m_Interv2;
            }
            set
            {
                if (m_Interv2 == value)
                    return;
                m_Interv2 = value;


                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Interv2"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Interv1"));
                }
            }
        }
        #endregion

        /// <summary>
        /// Changed by the save dialog or through binding. FilebeIr offers to overwrite an existing
        /// file at this path before anything is written.
        /// </summary>
        public string FeladFileName
        {
            get
            {

                return m_FeladFileName;
            }
            set
            {
                if (m_FeladFileName == value)
                    return;
                m_FeladFileName = value;


                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("FeladFileName"));

                }

            }
        }

        public string LetiltFeladFileName
        {
            get
            {

                return m_LetiltFeladFileName;
            }
            set
            {
                if (m_LetiltFeladFileName == value)
                    return;
                m_LetiltFeladFileName = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("LetiltFeladFileName"));
                }
            }
        }

        public string JarulekFeladFileName
        {
            get
            {

                return m_JarulekFeladFileName;
            }
            set
            {
                if (m_JarulekFeladFileName == value)
                    return;
                m_JarulekFeladFileName = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("JarulekFeladFileName"));
                }
            }
        }

        public string SzepKartyaFeladFileName
        {
            get
            {

                return m_SzepKartyaFeladFileName;
            }
            set
            {
                if (m_SzepKartyaFeladFileName == value)
                    return;
                m_SzepKartyaFeladFileName = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzepKartyaFeladFileName"));
                }
            }
        }

        public string LakhatasiFeladFileName
        {
            get
            {

                return m_LakhatasiFeladFileName;
            }
            set
            {
                if (m_LakhatasiFeladFileName == value)
                    return;
                m_LakhatasiFeladFileName = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("LakhatasiFeladFileName"));
                }
            }
        }

        /// <summary>
        /// Path of the XML export written by XmlIr after a successful wage file, when the company
        /// switch KellXml is on.
        /// </summary>
        public string XmlName
        {
            get
            {

                return m_XmlName;
            }
            set
            {
                if (m_XmlName == value)
                    return;
                m_XmlName = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("XmlName"));
                }
            }
        }

        /// <summary>
        /// Read-only company switch for the XML export. FilebeIr and the XmlName validation rule
        /// test the same setting directly.
        /// </summary>
        public bool KellXml
        {
            get
            {

                return prgvar.CegAltPar.CsoportosUtalasXML == 1;
            }
            
        }


        /// <summary>
        /// Comparison is by reference. UcsopVisszaAd always builds a new record, so re-selecting
        /// the same group still raises the change.
        /// </summary>
        public EditableUtalasCsoportRecord UcsopRecord
        {
            get
            {
                return m_UcsopRecord;
            }
            set
            {
                if (m_UcsopRecord == value)
                    return;
                m_UcsopRecord = value;
                // A kiválasztott csoport paraméterében megadott utalandó jogcím (a bérek utalása ezt szűri).
                if (value != null) prgvar.UtalandoJogcim = value.UtalasPar.BerUtalandoJogcim;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("UcsopRecord"));
                }
            }
        }

        /// <summary>
        /// Drives the group selector popup. Focus on the search box opens it; a commit, Escape, the
        /// close button or application deactivation closes it.
        /// </summary>
        public bool UcsopPopupVisible
        {
            get
            {

                return m_UcsopPopupVisible;
            }
            set
            {
                if (m_UcsopPopupVisible == value)
                    return;
                m_UcsopPopupVisible = value;


                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("UcsopPopupVisible"));

            }
        }

 
    /// <summary>
    /// A double-click in the selector's grid commits the clicked group.
    /// </summary>
    private void UtalasCsoportListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            UcsopVisszaAd();
        }

        /// <summary>
        /// Takes the selector's current item, copies its code and name, then reloads the full group
        /// record from the database by that code. Code must be set first because GetUcsop reads
        /// m_UcsopKod. With no current item nothing changes and the popup stays open.
        /// </summary>
        private void UcsopVisszaAd()
        {
            if (ucsopwind.UcsopRecords.CurrentItem != null)
            {
                UcsopKod = ((EditableUtalasCsoportRecord)ucsopwind.UcsopRecords.CurrentItem).UcsopKod;
                UcsopNev = ((EditableUtalasCsoportRecord)ucsopwind.UcsopRecords.CurrentItem).UcsopNev;
                UcsopRecord = new EditableUtalasCsoportRecord(dbclient, dbclient.GetUcsop(m_UcsopKod));
                UcsopPopupVisible = false;
            }
        }

        /// <summary>
        /// Closes any open popup first, then opens the group selector whenever the search box gets
        /// focus.
        /// </summary>
        private void tbUcsop_GotFocus(object sender, RoutedEventArgs e)
        {

            OsszesPopupLetilt();

            UcsopPopupVisible = true;

        }

        /// <summary>
        /// Forwards the typed text to the selector as its filter, so its list narrows while the
        /// user types.
        /// </summary>
        private void tbUcsop_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (UcsopNev != null)
            {
                ucsopwind.Keresett = UcsopNev;
            }
        }



        /// <summary>
        /// Enter or Tab commits the selector's current item, but only when the name box is not
        /// blank. The key is not marked handled, so Tab still moves the focus. Escape only closes
        /// the popup and keeps the typed text.
        /// </summary>
        private void tbUcsop_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (System.Windows.Input.Key.Return == e.Key || System.Windows.Input.Key.Tab == e.Key)
            {

                if (!string.IsNullOrWhiteSpace(UcsopNev))
                    UcsopVisszaAd();

            }
            else if (System.Windows.Input.Key.Escape == e.Key)
            {

                UcsopPopupVisible = false;

            }
        }

        /// <summary>
        /// Button in the popup that commits the current selection, same as a double-click.
        /// </summary>
        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            UcsopVisszaAd();
        }

        /// <summary>
        /// Button in the popup that closes it without changing the chosen group.
        /// </summary>
        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            UcsopPopupVisible = false;
        }


        /// <summary>
        /// Closes the popup whenever the application loses activation.
        /// </summary>
        void Current_Deactivated(object sender, EventArgs e)
        {

            OsszesPopupLetilt();
        }

        /// <summary>
        /// Single place that closes every popup of this control; at present that is only the group
        /// selector.
        /// </summary>
        private void OsszesPopupLetilt()
        {

            UcsopPopupVisible = false;


        }

        /// <summary>
        /// The setter replaces the view without comparing and always raises the change, so the grid
        /// rebinds after each reload.
        /// </summary>
        public ICollectionView IdoszakParRecords
        {
            get
            {
                return m_IdoszakParsView;
            }

            set
            {
                m_IdoszakParsView = value;



                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IdoszakParRecords"));

                }




            }
        }

        /// <summary>
        /// Wires the control up in a fixed order: saved paths, evaluator set-up and global data
        /// load, default group, date defaults, period rows (which need Interv2), then the embedded
        /// selector and the event hooks. Fields are assigned directly, without change events,
        /// because nothing is bound yet.
        /// </summary>
        public wind_csoportosutalas(berdataprovider DBClient)
        {
            InitializeComponent();

            this.DataContext = this;

            dbclient = DBClient;

            // Kiolvassa a lista paraméterezés XML rekordját

            ListaParameter lpar = new ListaParameter();
            // Looks up the saved parameter record for this list code, company and user. When none
            // exists, lpar stays a fresh ListaParameter and the paths take its default values.
            Berlistapar okpar = dbclient.GetBerListaParam(m_ListaKod, m_azon, prgvar.Aktuseradat.accnev);
                                  

            if (okpar != null)
            {
                lpar = dbclient.BerListaParamXmlbol(okpar.param);
            }

            // Paraméter xml-ből visszatölti a kimeneti fájlneveket 
            m_FeladFileName = lpar.Utalas_Ber;
            m_LetiltFeladFileName = lpar.Utalas_Letiltas;
            m_JarulekFeladFileName = lpar.Utalas_Jarulek;
            m_SzepKartyaFeladFileName = lpar.Utalas_SzepKartya;
            m_LakhatasiFeladFileName = lpar.Utalas_Lakhatasi;
            
            // Built before the interpreters because each of them receives this same instance.
            m_BerPar = new BerKifejezesParameter(dbclient);

            // Evaluator that receives the formula interpreters registered just below.
            m_KifKiert = new KifejezesKiertekelo(true);

            // A globális értékek (token értékelő objektumok) regisztrálása a kifejezés kiértékelőbe

            m_KifKiert.ErtelmezoRegisztralas(new BerFunkcioErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerNevErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerOtherTokenErtelmezo(m_BerPar));


            // Minden globális érték feltöltése (ez hajtja végre a tényleges adatbetöltést)
            m_BerPar.Szamfejtdat = new DateTime((int)prgvar.Aktidoszak_id, 1, 1);

            // Must follow the Szamfejtdat assignment, since loading the global values works on the
            // date set just before. That date is 1 January of the year in prgvar.Aktidoszak_id.
            m_BerPar.GlobalisValtozoTolt();

            #region Ellenörzés kimenő gridek feltöltése

            // Group 0 is loaded as the starting group, matching m_UcsopKod's initial value. The
            // setter also copies its wage charge code into prgvar.UtalandoJogcim.
            UcsopRecord = new EditableUtalasCsoportRecord(dbclient, dbclient.GetUcsop(0));


            #endregion


            #region Paraméterezés gridek feltöltése

            // Created before LoadDataToIdoszakGrid, which clears and refills it.
            m_IdoszakPars = new ObservableCollection<EditableJarulekUtalasIdoszakRecord>();

            #endregion


            // Dátumok alaphelyetre állítása
            DateTime datethis = DateTime.Today;

            // Beriratkozasi (terhelesi) datum alaphlyzetbe
            m_TerhDatum = datethis;

            // Jovairas datuma alaphelyzetbe
            m_JovairDatum = datethis.AddDays(1);

            // szamfejtesi intervallum alaphelyzetbe
            m_Interv1 = new DateTime(datethis.Year, datethis.Month, 1);
            // The interval defaults to the current calendar month: day 1 through DaysInMonth, so
            // 28, 29, 30 or 31 depending on the month and on leap years.
            m_Interv2 = new DateTime(datethis.Year, datethis.Month, DateTime.DaysInMonth(datethis.Year, datethis.Month));
            // Set by hand because the Interv1 setter, which normally keeps it in step, was
            // bypassed above.
            m_Ev = datethis.Year;

            // Hibaellenőrzés indítása
            this.IsValid();

            // Runs after the interval defaults because each period row is built from Interv2 when
            // it has a value.
            LoadDataToIdoszakGrid();

            // The selector is created in selection mode and placed in the popup panel stUcsop.
            // Dispose clears that panel again.
            ucsopwind = new wind_ucsop(dbclient);
            ucsopwind.KivalasztasbolHivva = true;
            stUcsop.Children.Add(ucsopwind);

            // Double-clicking a group in the selector's grid commits it; Dispose removes this
            // handler.
            ucsopwind.UtalasCsoportListDataGrid.MouseDoubleClick += new MouseButtonEventHandler(UtalasCsoportListDataGrid_MouseDoubleClick);
            // The host window cannot be found yet, because the control is not in a visual tree
            // during construction, so the lookup waits for Loaded.
            this.Loaded += woc_Loaded;

            // Application.Current holds this handler, and through it the control, until Dispose
            // removes it.
            Application.Current.Deactivated += new EventHandler(Current_Deactivated);
        }

        /// <summary>
        /// Unsubscribes itself first, so a repeated Loaded event does not attach the window
        /// handlers a second time.
        /// </summary>
        void woc_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= woc_Loaded;
            wu = Window.GetWindow(tbUcsop);
            if (wu != null)
            {
                wu.LocationChanged += new EventHandler(wu_LocationChanged);

                wu.SizeChanged += new SizeChangedEventHandler(wu_SizeChanged);
            }
        }

        /// <summary>
        /// Moving the offset by 0.01 and back makes the Popup recompute its placement, so the
        /// selector follows the host window when it is resized.
        /// </summary>
        void wu_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double horizoffset = popupUcsop.HorizontalOffset;
            popupUcsop.HorizontalOffset = horizoffset + 0.01;
            popupUcsop.HorizontalOffset = horizoffset;
        }

        /// <summary>
        /// The same nudge as on resize, so the selector follows the host window when it moves.
        /// </summary>
        void wu_LocationChanged(object sender, EventArgs e)
        {
            double horizoffset = popupUcsop.HorizontalOffset;
            popupUcsop.HorizontalOffset = horizoffset + 0.01;
            popupUcsop.HorizontalOffset = horizoffset;
        }

        /// <summary>
        /// dbclient-ből betölti a paraméterezési időszakokat a IdoszakParRecords listába
        /// </summary>
        private void LoadDataToIdoszakGrid()
        {
            // Ha lenne rajta valami kiüríti. 
            m_IdoszakPars.Clear();

             
            // One period row is built for each transfer frequency returned for the active period;
            // an empty result leaves the grid empty.
            List<short>  gyak = dbclient.GetAllUtalandoGyakorisag(prgvar.Aktidoszak_id);
            foreach (short g in gyak)
            {
                if (Interv2.HasValue)
                {
                    // With an end date the row is built from the frequency and Interv2. Otherwise
                    // it is built from the active period id alone.
                    EditableJarulekUtalasIdoszakRecord r = new EditableJarulekUtalasIdoszakRecord(g, Interv2.Value);
                    m_IdoszakPars.Add(r);
                }
                else
                {
                    EditableJarulekUtalasIdoszakRecord r = new EditableJarulekUtalasIdoszakRecord(prgvar.Aktidoszak_id);
                    m_IdoszakPars.Add(r);
                }
            }


          

            // The default view is re-fetched and assigned on every reload, so the grid is rebound
            // through the property's change event.
            IdoszakParRecords = CollectionViewSource.GetDefaultView(m_IdoszakPars);

            IdoszakParRecords.Refresh();

        }

        bool disposed = false;
        /// <summary>
        /// Runs the cleanup once and suppresses finalisation, the standard dispose pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Detaches every event this control attached to longer-lived objects (host window,
        /// selector grid, Application), clears the popup panel and drops PropertyChanged
        /// subscribers. The disposed flag makes a second call do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // tisztítsa meg a felügyelt erőforrásokat
            }

            // Handlers are unhooked so the window and the selector do not keep this control alive.
            // The Application.Deactivated handler is removed below.
            if (wu != null)
            {
                wu.LocationChanged -= new EventHandler(wu_LocationChanged);

                wu.SizeChanged -= new SizeChangedEventHandler(wu_SizeChanged);
            }
            // ucsopwind is created in the constructor and set to null only here, so the guard on
            // disposed keeps this line from meeting a null.
            ucsopwind.UtalasCsoportListDataGrid.MouseDoubleClick -= new MouseButtonEventHandler(UtalasCsoportListDataGrid_MouseDoubleClick);
            ucsopwind = null;
            PropertyChanged = null;
            stUcsop.Children.Clear();
            Application.Current.Deactivated -= new EventHandler(Current_Deactivated);
            disposed = true;
        }

        /// <summary>
        /// Opens the group editor as a modal dialog on the current group, marked as an existing
        /// group (UjUcsop false), owned by the host window.
        /// </summary>
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            UcsopPopup wind = new UcsopPopup(dbclient, m_UcsopRecord);

            wind.Owner = Window.GetWindow(this);
            wind.WindowTitle = "Utalás csoport módosítás";

            wind.UcsopRecord.UjUcsop = false;

            wind.ShowDialog();

        }
        #region Dolgozók, szervek kiválasztása
        /// <summary>
        /// Builds the unit list from every unit in the database, all unmarked. Calling it again
        /// discards earlier marks.
        /// </summary>
        private void SzervBetolt()
        {
            m_Szervs = new ObservableCollection<MarkableSzervRecord>();

            List<Szerv> szervlist = dbclient.GetAllSzerv();

            foreach (Szerv sz in szervlist)
            {
                m_Szervs.Add(new MarkableSzervRecord(sz, false));
            }
        }


        /// <summary>
        /// Loads the units only on first use and hands the same collection to the modal picker, so
        /// earlier marks are kept between openings.
        /// </summary>
        private void ButtonKijelol_Click(object sender, RoutedEventArgs e)
        {

            if (m_Szervs == null)
            {
                SzervBetolt();
            }


            SzervKijelPopup szervwind = new SzervKijelPopup(m_Szervs);
            szervwind.WindowTitle = "Szervezeti egység kijelölése csoportos utaláshoz";

            szervwind.ShowDialog();

        }
        #endregion


        /// <summary>
        /// The save dialog starts in the company's list folder. The filter offers several
        /// plain-text extensions. Cancelling leaves the current path unchanged.
        /// </summary>
        private void ButtonGenerFile_Click(object sender, RoutedEventArgs e)
        {

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.InitialDirectory = prgvar.ListaDirCeg;
            dlg.Filter = "Text Files (*.txt)|*.txt;|(*.121)|*.121|(*.178)|*.178|(*.cat)|*.cat";
            bool? result = dlg.ShowDialog();

            // Process open file dialog box results 
            if (result == true)
            {
                FeladFileName = dlg.FileName;
            }
        }

        /// <summary>
        /// Same dialog as for the wage file; the chosen path goes to the garnishment file.
        /// </summary>
        private void ButtonLetiltGenerFile_Click(object sender, RoutedEventArgs e)
        {

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.InitialDirectory = prgvar.ListaDirCeg;
            dlg.Filter = "Text Files (*.txt)|*.txt;|(*.121)|*.121|(*.178)|*.178|(*.cat)|*.cat";
            bool? result = dlg.ShowDialog();

            // Process open file dialog box results 
            if (result == true)
            {
                LetiltFeladFileName = dlg.FileName;
            }
        }

        /// <summary>
        /// Same dialog; the chosen path goes to the contribution file.
        /// </summary>
        private void ButtonJarulekGenerFile_Click(object sender, RoutedEventArgs e)
        {

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.InitialDirectory = prgvar.ListaDirCeg;
            dlg.Filter = "Text Files (*.txt)|*.txt;|(*.121)|*.121|(*.178)|*.178|(*.cat)|*.cat";
            bool? result = dlg.ShowDialog();

            // Process open file dialog box results 
            if (result == true)
            {
                JarulekFeladFileName = dlg.FileName;
            }
        }

        /// <summary>
        /// Same dialog; the chosen path goes to the SzepKartya file.
        /// </summary>
        private void ButtonSzepKartyaGenerFile_Click(object sender, RoutedEventArgs e)
        {

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.InitialDirectory = prgvar.ListaDirCeg;
            dlg.Filter = "Text Files (*.txt)|*.txt;|(*.121)|*.121|(*.178)|*.178|(*.cat)|*.cat";
            bool? result = dlg.ShowDialog();

            // Process open file dialog box results 
            if (result == true)
            {
                SzepKartyaFeladFileName = dlg.FileName;
            }
        }

        /// <summary>
        /// Same dialog; the chosen path goes to the Lakhatasi file.
        /// </summary>
        private void ButtonLakhatasiGenerFile_Click(object sender, RoutedEventArgs e)
        {

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.InitialDirectory = prgvar.ListaDirCeg;
            dlg.Filter = "Text Files (*.txt)|*.txt;|(*.121)|*.121|(*.178)|*.178|(*.cat)|*.cat";
            bool? result = dlg.ShowDialog();

            // Process open file dialog box results 
            if (result == true)
            {
                LakhatasiFeladFileName = dlg.FileName;
            }
        }

        /// <summary>
        /// Save dialog for the XML export, restricted to .xml files.
        /// </summary>
        private void ButtonXmlName_Click(object sender, RoutedEventArgs e)
        {

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.InitialDirectory = prgvar.ListaDirCeg;
            dlg.Filter = "XML Files (*.xml)|*.xml;";
            bool? result = dlg.ShowDialog();

            // Process open file dialog box results 
            if (result == true)
            {
                XmlName = dlg.FileName;
            }
        }


        /// <summary>
        /// Prepares one run. It may save the paths and ask whether to preview, fetches rows for
        /// each enabled kind in a fixed order (wage, garnishment, contribution, SzepKartya,
        /// Lakhatasi), and collects errors into hibauzenet. It then shows either the error window,
        /// the preview (which can call FilebeIr) or writes the files at once.
        /// </summary>
        private void ButtonIndit_Click(object sender, RoutedEventArgs e)
        {
            // Defaults to preview. When no files are created the question below is never asked, so
            // the run always ends in the preview.
            bool csakmegnez = true;

            if (m_UtalasFajlLetrehoz)
            {
                // Builds the parameter record keyed by list code, company and user account.
                Berlistapar par = new Berlistapar();
                par.listakod = m_ListaKod;
                par.listaazon = m_azon;
                par.accnev = prgvar.Aktuseradat.accnev;

                ListaParameter lpar = new ListaParameter
                {
                    Utalas_Ber = m_FeladFileName,
                    Utalas_Jarulek = m_JarulekFeladFileName,
                    Utalas_Letiltas = m_LetiltFeladFileName,
                    Utalas_SzepKartya = m_SzepKartyaFeladFileName,
                    Utalas_Lakhatasi = m_LakhatasiFeladFileName
                };

                // Serialises the five current paths into the XML stored with the record; XmlName
                // is not among them.
                par.param = dbclient.BerListaParamXmlbe(lpar, par.listakod);

                // Updates the stored record when one exists (mode 1) and inserts it otherwise
                // (mode 0).
                if (dbclient.BerListaParamExists(par.listakod, par.listaazon, par.accnev))
                    dbclient.BerListaParamMuv(par, 1);
                else
                    dbclient.BerListaParamMuv(par, 0);

                // OK means preview first; Cancel means write the files as soon as every check
                // passes.
                csakmegnez = MessageBox.Show("Szeretné megjeleníteni az adatokat a feladás fájl elkészítése előtt?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK;
            }


            // The unit list is taken only in unit mode. m_Szervs is loaded here when the unit
            // picker was never opened, leaving no unit selected.
            if (m_Kijelolt == 2)
            {
                // SzervBetolt leaves every unit unmarked, so if the picker was never opened the
                // list below comes out empty.
                if (m_Szervs == null)
                    SzervBetolt();
                kivalszervek =
                m_Szervs.Where(sz => sz.SzervKijelolt).Select(sz => sz.SzervKod).ToList();
            }


            // Shared error text that each fetch below fills through ref.
            string errmess = string.Empty;

            // Cleared by any failed fetch, check or formula evaluation. While false, no file is
            // written and the error window opens instead.
            bool indit = true;

            // Error lines gathered from every kind, so a single window lists all problems at once.
            List<string> hibauzenet = new List<string>();


            #region Bérek utaláshoz esetén készülő előkészítés

            // Wage rows for the group, the scope, the interval and the charge code stored in
            // prgvar.UtalandoJogcim.
            if (m_BerekUtalasa)
            {



                // The unit mode passes the marked unit codes. Modes 1 and 0 pass the same employee
                // list and differ only in the mode value given to the query.
                if (m_Kijelolt == 2)
                {
                    m_BerUtalasok =
                        dbclient.GetCsoportosUtalasAdat(m_UcsopKod, m_Kijelolt, kivalszervek, m_Interv1.Value,
                            m_Interv2.Value, false, prgvar.UtalandoJogcim, true, "", ref errmess);

                }
                else if (m_Kijelolt == 1)
                {
                    m_BerUtalasok =
                        dbclient.GetCsoportosUtalasAdat(m_UcsopKod, m_Kijelolt, KijeloltDolgkodok,
                            m_Interv1.Value,
                            m_Interv2.Value, false, prgvar.UtalandoJogcim, true, "", ref errmess);
                }
                else
                {
                    m_BerUtalasok =
                        dbclient.GetCsoportosUtalasAdat(m_UcsopKod, m_Kijelolt, KijeloltDolgkodok,
                            m_Interv1.Value,
                            m_Interv2.Value, false, prgvar.UtalandoJogcim, true, "", ref errmess);
                }

                // A null result with error text counts as a failure and blocks the run. A null
                // result without text only means there is nothing to pay, shown as information,
                // and the run goes on.
                if (m_BerUtalasok == null)
                {
                    if (!string.IsNullOrWhiteSpace(errmess))
                    {
                        hibauzenet.Add("Hiba történt az utalandó bér adatok leválogatása közben:" + errmess);
                        indit = false;
                    }
                    else
                    {
                        MessageBox.Show("Nincs a feltételeknek megfelelő utalandó bér adat!", "Információ",
                            MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
                else
                {
                    // Account and beneficiary checks run only when files are being created.
                    if (m_UtalasFajlLetrehoz)
                    {
                        if (!Ellenorzes(m_BerUtalasok, ref hibauzenet))
                        {
                            indit = false;
                        }

                    }

                    // Communications are filled only while no failure has been recorded so far.
                    if (indit)
                    {
                        foreach (CsoportosUtalasAdat d in m_BerUtalasok)
                        {
                            // The employee's extra data XML is parsed for each row. The employee's
                            // own transfer communication wins; when it is blank, the group's
                            // default DolgKozlemeny is used.
                            dolgegyebtipus adat = dbclient.DolgEgyedAdatXmlbol(d.DolgEgyeb);

                            if (string.IsNullOrWhiteSpace(adat.UtalasKozlemeny))
                            {
                                d.Kozlemeny = m_UcsopRecord.DolgKozlemeny;
                            }
                            else
                            {
                                d.Kozlemeny = adat.UtalasKozlemeny;
                            }
                        }
                    }
                }
            }



            #endregion

            #region Letiltások utaláshoz esetén készülő előkészítés

            // Garnishment rows for the same group, scope and interval. The same three-way scope
            // split is used as for wages.
            if (m_LetiltasokUtalasa)
            {



                if (m_Kijelolt == 2)
                {
                    m_LetiltasUtalasok = dbclient.GetCsoportosLetiltasUtalasAdat(m_UcsopKod, m_Kijelolt, kivalszervek, m_Interv1.Value, m_Interv2.Value, ref errmess);

                }
                else if (m_Kijelolt == 1)
                {
                    m_LetiltasUtalasok = dbclient.GetCsoportosLetiltasUtalasAdat(m_UcsopKod, m_Kijelolt, KijeloltDolgkodok, m_Interv1.Value, m_Interv2.Value, ref errmess);
                }
                else
                {
                    m_LetiltasUtalasok = dbclient.GetCsoportosLetiltasUtalasAdat(m_UcsopKod, m_Kijelolt, KijeloltDolgkodok, m_Interv1.Value, m_Interv2.Value, ref errmess);
                }

                // Null handling is the same as for wages: error text blocks the run, no text only
                // reports that nothing is due.
                if (m_LetiltasUtalasok == null)
                {
                    if (!string.IsNullOrWhiteSpace(errmess))
                    {
                        hibauzenet.Add("Hiba történt az utalandó letiltás adatok leválogatása közben:" + errmess);
                        indit = false;
                    }
                    else
                    {
                        MessageBox.Show("Nincs a feltételeknek megfelelő utalandó letiltás adat!", "Információ",
                            MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
                else
                {
                    // Checks the beneficiary and, where KellbehajtasiJutalek is 1, the
                    // collection-fee beneficiary of each row, but only when files are created.
                    if (m_UtalasFajlLetrehoz)
                    {
                        if (!LetiltasEllenorzes(m_LetiltasUtalasok, ref hibauzenet))
                        {
                            indit = false;
                        }

                    }


                    // Merging replaces every row with two kinds of item. Per employee,
                    // beneficiary, communication and garnishment name, the rounded amounts are
                    // summed. Per employee and fee beneficiary, the rounded fees are summed into
                    // an item named with the suffix " behajtási jutalék". Example: two rows of
                    // 20000 and 15000 with fees 600 and 450 become a 35000 item and a 1050 fee
                    // item.
                    if (m_Osszevonva)
                    {
                        // Every merged item has KellbehajtasiJutalek 0, so the writers emit no
                        // second fee record for it. Items whose sum is zero are dropped. The
                        // result is sorted by surname, first names and beneficiary account.
                        m_LetiltasUtalasok = m_LetiltasUtalasok
                            .GroupBy(s => new
                            {
                                /* 1. Behajtás alanya */
                                s.DolgKod,
                                s.DTitulus,
                                s.Vezeteknev,
                                s.Utonev1,
                                s.Utonev2,
                                /*2. Behajtás jogosultja */ 
                                s.JogosultSzamla,
                                s.JogosultNev,
                                s.Kozlemeny,
                                s.LetiltasNev
                            })
                            .Select(d => new CsoportosLetiltasUtalasAdat
                            {
                                DolgKod = d.Key.DolgKod,
                                DTitulus = d.Key.DTitulus,
                                Vezeteknev = d.Key.Vezeteknev,
                                Utonev1 = d.Key.Utonev1,
                                Utonev2 = d.Key.Utonev2,
                                UtalandoOsszeg = d.Sum(x => Math.Round(Convert.ToDecimal(x.UtalandoOsszeg), 2)),
                                JogosultSzamla = d.Key.JogosultSzamla,
                                JogosultNev = d.Key.JogosultNev,
                                Kozlemeny = d.Key.Kozlemeny,
                                LetiltasNev = d.Key.LetiltasNev,
                                KellbehajtasiJutalek = 0
                            })
                            .Union(
                                m_LetiltasUtalasok
                                .GroupBy(s => new
                                {
                                    /* 1. Behajtás alanya */
                                    s.DolgKod,
                                    s.DTitulus,
                                    s.Vezeteknev,
                                    s.Utonev1,
                                    s.Utonev2,
                                    s.BehajtasiJogosultSzamla,
                                    s.BehajtasiJogosultNev,
                                    s.BehajtasiKozlemeny,
                                    s.LetiltasNev
                                })
                                .Select(d => new CsoportosLetiltasUtalasAdat
                                {
                                    DolgKod = d.Key.DolgKod,
                                    DTitulus = d.Key.DTitulus,
                                    Vezeteknev = d.Key.Vezeteknev,
                                    Utonev1 = d.Key.Utonev1,
                                    Utonev2 = d.Key.Utonev2,
                                    UtalandoOsszeg = d.Sum(x => Math.Round(Convert.ToDecimal(x.UtalandoBehajtasiJutalek), 2)),
                                    JogosultSzamla = d.Key.BehajtasiJogosultSzamla,
                                    JogosultNev = d.Key.BehajtasiJogosultNev,
                                    Kozlemeny = d.Key.BehajtasiKozlemeny,
                                    LetiltasNev = d.Key.LetiltasNev + " behajtási jutalék",
                                    KellbehajtasiJutalek = 0
                                })
                            )
                        .Where(s => s.UtalandoOsszeg != 0)
                        .OrderBy(u => u.Vezeteknev)
                        .ThenBy(u => u.Utonev1)
                        .ThenBy(u => u.Utonev2)
                        .ThenBy(u => u.JogosultSzamla)
                        .ToList();



                    }
                }

            }



            #endregion



            #region Bérjárulékok esetén készülő előkészítés

            // Contributions are built from the period's payable records and evaluated one by one.
            // The scope and date fields on m_BerPar are set first, because the formulas read them
            // during evaluation.
            if (m_JarulekokUtalasa)
            {
                m_UtalandoJarulekok = new List<EditableUtalandoRecord>();

                // Payable contribution definitions for the active period. A null result leaves the
                // list empty, and nothing further happens for contributions.
                List<Utalando> utallist = dbclient.GetAllUtalando(prgvar.Aktidoszak_id);
                if (utallist != null)
                {
                    foreach (Utalando u in utallist)
                    {
                        // Each record receives the evaluator so it can work with the same formula
                        // context.
                        m_UtalandoJarulekok.Add(new EditableUtalandoRecord(dbclient, u, m_KifKiert));
                    }
                }


                // Zero employee and employment ids mean the formulas are not tied to a single
                // employee.
                m_BerPar.DolgAlkId = 0;
                m_BerPar.DolgKod = 0;

                // Tételszintű
                m_BerPar.KepletTipus = 1;


                // The marked unit codes are handed to the formulas only in unit mode; otherwise
                // the unit filter is switched off.
                if (m_Kijelolt == 2)
                {
                    m_BerPar.KijeloltSzervezetiEgysegek = 1;
                    m_BerPar.KijeloltSzervezetiEgysegKodok = kivalszervek;
                }
                else
                {
                    m_BerPar.KijeloltSzervezetiEgysegek = 0;
                }

                // The chosen employee codes are handed to the formulas only in employee mode.
                if (m_Kijelolt == 1)
                {
                    m_BerPar.KijeloltDolgozok = true;
                    m_BerPar.KijeloltDolgozoKodok = KijeloltDolgkodok;
                }
                else
                {
                    m_BerPar.KijeloltDolgozok = false;
                }


                foreach (EditableUtalandoRecord uj in m_UtalandoJarulekok)
                {

                    // Finds the period row of this contribution's frequency and stops at the first
                    // match. When no row matches, Felad keeps the value the record was built with.
                    foreach (EditableJarulekUtalasIdoszakRecord p in m_IdoszakPars)
                    {
                        if (p.IdoszakAzon == uj.UtalandoGyak)
                        {
                            uj.Felad = p.KellFeladni;

                            // The row's dates become the formula's evaluation interval. They are
                            // read as .Value, so a paid row must have both dates.
                            if (p.KellFeladni)
                            {
                                m_BerPar.Datumtol = p.Kezdodat.Value;
                                m_BerPar.Datumig = p.Vegdat.Value;
                            }
                            break;
                        }
                    }
                    if (uj.Felad)
                    {
                        // The due amount is the value of UtalandoKeplet. Integer and floating
                        // results are converted to decimal; any other result type leaves
                        // EsedekesUtalando unchanged.
                        m_KifKiert.Kifejezes = uj.UtalandoKeplet;
                        Ertek er;
                        if ((er = m_KifKiert.Kiertekeles()) != null)
                        {
                            if (er.ErtekTipus == Ertek.Tipus.EgeszErtek)
                                uj.EsedekesUtalando = Convert.ToDecimal(er.EgeszErtek);
                            else if (er.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                                uj.EsedekesUtalando = Convert.ToDecimal(er.LebegopontosErtek);
                        }
                        else
                        {
                            // A failed evaluation blocks the run and leaves the remaining records
                            // unevaluated.
                            indit = false;
                            break;
                        }

                        // In employee mode the due amount is transferred as is. In the other modes
                        // the rounding formula UtalandoKerekKeplet gives the amount to transfer.
                        if (m_Kijelolt == 1)
                        {
                            uj.Utalando = uj.EsedekesUtalando;
                        }
                        else
                        {
                            m_KifKiert.Kifejezes = uj.UtalandoKerekKeplet;
                            if ((er = m_KifKiert.Kiertekeles()) != null)
                            {
                                if (er.ErtekTipus == Ertek.Tipus.EgeszErtek)
                                    uj.Utalando = Convert.ToDecimal(er.EgeszErtek);
                                else if (er.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                                    uj.Utalando = Convert.ToDecimal(er.LebegopontosErtek);
                            }
                            else
                            {
                                indit = false;
                                break;
                            }
                        }


                        // Variables in the communication template are replaced with their values;
                        // a missing template becomes an empty string, so the writers can pad it
                        // without failing.
                        if (uj.UtalandoKozlemeny != null)
                        {
                            BerValtErtek bevGenerKozl = new BerValtErtek();
                            string cserelt = bevGenerKozl.ValtozoKivalt(uj.UtalandoKozlemeny, 0, 0, 0, false);
                            uj.UtalandoKozlemeny = cserelt;
                        }
                        else
                        {
                            uj.UtalandoKozlemeny = string.Empty;
                        }

                    }


                }
            }

            #endregion


            #region Szépkártyák esetén készülő előkészítés

            // SzepKartya rows need the parameter record for year m_Ev (type 2), which supplies the
            // formula lists of the three sub-accounts.
            if (m_SzepKartyakUtalasa)
            {

                EvdeVioParam aszolgpar = dbclient.GetEvdeVioParam((short)m_Ev, 2);

                // Hibajelzés ha nem létezik ez a paraméterrekord. 
                if (aszolgpar == null)
                {
                    // A missing parameter record blocks the whole run.
                    hibauzenet.Add("Hiba történt a szépkártya adatok leválogatása közben: Hiányzik a szépkártya utalás paraméterezése");
                    indit = false;
               
                }
                else
                {
                    // The stored parameter XML is parsed into the three comma-separated formula
                    // lists.
                    SzepKartyaParameter szkp = dbclient.SzepKartyaParamXmlbol(aszolgpar.parameter);


                    List<string> szallkererr = new List<string>();

                    if (!string.IsNullOrEmpty(szkp.SzallasKeplet))
                    {
                        // A list like "A,B" becomes ["A","B"]; an empty setting gives an empty
                        // list rather than one empty item.
                        szallkererr = szkp.SzallasKeplet.Split(',').ToList();
                    }

                  
                    List<string> szabkererr = new List<string>();

                    if (!string.IsNullOrEmpty(szkp.SzabadidoKeplet))
                    {
                        szabkererr = szkp.SzabadidoKeplet.Split(',').ToList();
                    }

           
                    List<string> vendkererr = new List<string>();

                    if (!string.IsNullOrEmpty(szkp.VendeglatasKeplet))
                    {
                        vendkererr = szkp.VendeglatasKeplet.Split(',').ToList();
                    }



                    // The same three-way scope split as for wages, with the three formula lists
                    // passed as well.
                    if (m_Kijelolt == 2)
                    {
                        m_SzepKartyaUtalasok = dbclient.GetCsoportosSzepKartyaUtalasAdat(m_UcsopKod, m_Kijelolt, kivalszervek, m_Interv1.Value, m_Interv2.Value, szallkererr, szabkererr, vendkererr, ref errmess);

                    }
                    else if (m_Kijelolt == 1)
                    {
                        m_SzepKartyaUtalasok = dbclient.GetCsoportosSzepKartyaUtalasAdat(m_UcsopKod, m_Kijelolt, KijeloltDolgkodok, m_Interv1.Value, m_Interv2.Value, szallkererr, szabkererr, vendkererr, ref errmess);
                    }
                    else
                    {
                        m_SzepKartyaUtalasok = dbclient.GetCsoportosSzepKartyaUtalasAdat(m_UcsopKod, m_Kijelolt, KijeloltDolgkodok, m_Interv1.Value, m_Interv2.Value, szallkererr, szabkererr, vendkererr, ref errmess);
                    }

                    // Null handling is the same as for the other kinds.
                    if (m_SzepKartyaUtalasok == null)
                    {
                        if (!string.IsNullOrWhiteSpace(errmess))
                        {
                            hibauzenet.Add("Hiba történt az utalandó szépkártya adatok leválogatása közben:" + errmess);
                            indit = false;
                        }
                        else
                        {
                            MessageBox.Show("Nincs a feltételeknek megfelelő utalandó szépkártya adat!", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                    else
                    {
                        // Each row's account and beneficiary come from the employee's extra data,
                        // picked by the row's sub-account type (1, 2 or 3). This has to happen
                        // before SzepKartyaEllenorzes, which checks exactly these fields.
                        foreach (CsoportosSzepKartyaUtalasAdat d in m_SzepKartyaUtalasok)
                        {
                            dolgegyebtipus adat = dbclient.DolgEgyedAdatXmlbol(d.DolgEgyeb);

                            switch (d.SzepkartyaTipus)
                            {
                                case 1:
                                    d.Szamlaszam = adat.SzepkartyaAdat.SzallasBanksz;
                                    d.Kedvezmenyezett = adat.SzepkartyaAdat.SzallasKedvez;
                                    // The label of type 1 and type 2 rows depends on the year of
                                    // Interv2: below the threshold in the code the older label is
                                    // used, from that year on the newer one.
                                    if (Interv2.Value.Year < 2023)
                                    {
                                        d.SzepKartyaTipusNev = "Szállás alszámla";
                                    }
                                    else
                                    {
                                        d.SzepKartyaTipusNev = "Szépkártya";
                                    }
                                    break;
                                case 2:
                                    d.Szamlaszam = adat.SzepkartyaAdat.SzabadidoBanksz;
                                    d.Kedvezmenyezett = adat.SzepkartyaAdat.SzabadidoKedvez;
                                    if (Interv2.Value.Year < 2025)
                                    {
                                        d.SzepKartyaTipusNev = "Szabadidő alszámla";
                                    }
                                    else
                                    {
                                        d.SzepKartyaTipusNev = "Aktív Magyarok alszámla"; 
                                    }
                                    break;
                                case 3:
                                    d.Szamlaszam = adat.SzepkartyaAdat.VendeglatasBanksz;
                                    d.Kedvezmenyezett = adat.SzepkartyaAdat.VendeglatasKedvez;
                                    d.SzepKartyaTipusNev = "Vendéglátás alszámla";
                                    break;
                                // Any other type leaves the account unset, so the check below
                                // reports it as missing when files are created.
                                default:
                                    break;
                            }

                            // Every SzepKartya row gets the group's SzepKartya communication;
                            // there is no per-employee override.
                            d.Kozlemeny = m_UcsopRecord.SzepkartyaKozlemeny;


                        }

                        // The check runs after the fields were filled above, and only when files
                        // are created.
                        if (m_UtalasFajlLetrehoz)
                        {  
                     
                            if (!SzepKartyaEllenorzes(m_SzepKartyaUtalasok, ref hibauzenet))
                            {
                                indit = false;
                            }
                       }
                    }

                }
            }

            #endregion



            #region Lakhatási támogatások esetén készülő előkészítés

                // Lakhatasi rows for the same group, scope and interval, with the same null and
                // check handling as the other kinds.
                if (m_LakhatasiUtalasa)
            {
                if (m_Kijelolt == 2)
                {
                    m_LakhatasiUtalasok =
                        dbclient.GetCsoportosLakhatasiUtalasAdat(m_UcsopKod, m_Kijelolt, kivalszervek, m_Interv1.Value,
                            m_Interv2.Value, ref errmess);



                }
                else if (m_Kijelolt == 1)
                {
                    m_LakhatasiUtalasok =
                        dbclient.GetCsoportosLakhatasiUtalasAdat(m_UcsopKod, m_Kijelolt, KijeloltDolgkodok,
                            m_Interv1.Value,
                            m_Interv2.Value, ref errmess);

                }
                else
                {
                    m_LakhatasiUtalasok =
                        dbclient.GetCsoportosLakhatasiUtalasAdat(m_UcsopKod, m_Kijelolt, KijeloltDolgkodok,
                            m_Interv1.Value,
                            m_Interv2.Value, ref errmess);
                }

                if (m_LakhatasiUtalasok == null)
                {
                    if (!string.IsNullOrWhiteSpace(errmess))
                    {
                        hibauzenet.Add("Hiba történt az utalandó lakhatási támogatás adatok leválogatása közben:" + errmess);
                        indit = false;
                    }
                    else
                    {
                        MessageBox.Show("Nincs a feltételeknek megfelelő utalandó Lakhatási támogatás adat!", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
                else
                {
                    if (m_UtalasFajlLetrehoz)
                    {
                        // Checks account and beneficiary of each row; failures add lines to
                        // hibauzenet and block the run.
                        if (!LakhatasiEllenorzes(m_LakhatasiUtalasok, ref hibauzenet))
                        {
                            indit = false;
                        }
                    }
                }
            }

            #endregion


            // Any failure opens the collected error lines in a non-modal window owned by the host
            // window.
            if (!indit)
            {
                HibauzWindow hu = new HibauzWindow();
                hu.Height = 400;
                hu.Owner = Window.GetWindow(this);

                hu.WindowTitle = "Hibák a csoportos utalásban";
                hu.Hibauzenetek = hibauzenet;

                hu.Show();

            }
            else
            {

                if (csakmegnez)
                {
                    // The preview receives the five flags, the five row lists, whether files are
                    // to be created, the interval and the charge date.
                    UtalandoMegnez utalandoMegnez = new UtalandoMegnez(dbclient, m_BerekUtalasa, m_LetiltasokUtalasa, m_JarulekokUtalasa, m_SzepKartyakUtalasa, m_LakhatasiUtalasa

                                                                       , m_BerUtalasok, m_LetiltasUtalasok, m_UtalandoJarulekok, m_SzepKartyaUtalasok, m_LakhatasiUtalasok, m_UtalasFajlLetrehoz,
                        m_Interv1.Value, m_Interv1.Value, m_TerhDatum.Value);
                    // The Closed handler writes the files only when the preview closes with a true
                    // DialogResult.
                    utalandoMegnez.Closed += 
                        UtalandoMegnezWind_Closed;
                    utalandoMegnez.ShowDialog();

                }
                else
                {
                    // Közvetlenül a feladás készítése

                    FilebeIr();

                }




            }
        }

        /// <summary>
        /// Unhooks itself so the closed window is not kept alive, then writes the files only when
        /// the preview returned true.
        /// </summary>
        private void UtalandoMegnezWind_Closed(object sender, EventArgs e)
        {

            UtalandoMegnez wind = sender as UtalandoMegnez;

            if (wind != null)
            {
                wind.Closed -= UtalandoMegnezWind_Closed;
                if (wind.DialogResult.HasValue && wind.DialogResult.Value)
                {
                    FilebeIr();
                }
            }
        }


        /// <summary>
        /// Writes one file per enabled kind that has data, using the current group's format, then
        /// reports the collected result in one message. Overwrite prompts come first, and
        /// cancelling any of them aborts before anything is written.
        /// </summary>
        private void FilebeIr()
        {
            if (m_BerekUtalasa)
            {
                // A missing file needs no confirmation; an existing one is replaced only after OK.
                if (File.Exists(FeladFileName))
                {
                    if (MessageBox.Show("A " + FeladFileName + " nevű fájl már létezik. Felülírjam?", "Kérdés",
                        MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
                    {
                        return;
                    }
                }
            }

            if (m_LetiltasokUtalasa)
            {
                if (File.Exists(LetiltFeladFileName))
                {
                    if (MessageBox.Show("A " + LetiltFeladFileName + " nevű fájl már létezik. Felülírjam?", "Kérdés",
                        MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
                    {
                        return;
                    }
                }
            }
            if (m_JarulekokUtalasa)
            {
                if (File.Exists(JarulekFeladFileName))
                {
                    if (MessageBox.Show("A " + JarulekFeladFileName + " nevű fájl már létezik. Felülírjam?", "Kérdés",
                        MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
                    {
                        return;
                    }
                }
            }
            if (m_SzepKartyakUtalasa)
            {
                if (File.Exists(SzepKartyaFeladFileName))
                {
                    if (MessageBox.Show("A " + SzepKartyaFeladFileName + " nevű fájl már létezik. Felülírjam?", "Kérdés",
                        MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
                    {
                        return;
                    }
                }
            }
            if (m_LakhatasiUtalasa)
            {
                if (File.Exists(LakhatasiFeladFileName))
                {
                    if (MessageBox.Show("A " + LakhatasiFeladFileName + " nevű fájl már létezik. Felülírjam?", "Kérdés",
                        MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
                    {
                        return;
                    }
                }
            }
            // The XML export is confirmed the same way when the company switch is on.
            if (prgvar.CegAltPar.CsoportosUtalasXML == 1)
            {
                if (File.Exists(XmlName))
                {
                    if (MessageBox.Show("A " + XmlName + " nevű fájl már létezik. Felülírjam?", "Kérdés",
                     MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
                    {
                        return;
                    }
                }
            }

            string errmess = string.Empty;

            // siker holds the result of the current kind. Each failure is recorded in osszsiker and
            // its message is collected in hibak, so the final message covers every kind.
            bool siker = true;
            bool osszsiker = true;
            string hibak = string.Empty;

            // Wage rows are merged first: rows that share employee, account, beneficiary, address,
            // tax number and communication become one item. Each amount is rounded to 2 decimals
            // before summing. Example: 100000.40 and 20000.35 become 120000.75, which the "#0"
            // writers then print as 120001.
            if (BerekUtalasa)
            {
                if (m_BerUtalasok != null)
                {
                    // The merge clears FejDatum, AlkAzon and Jogcimkod, so the wage writers use
                    // only identity, account, address and communication.
                    m_BerUtalasok = m_BerUtalasok.GroupBy(d => new { d.DolgKod, d.DTitulus, d.Vezeteknev, d.Utonev1, d.Utonev2, d.DolgBankszam, d.Kedvezmenyezett, d.DolgCim, d.Adoszam, d.Kozlemeny })
                       .Select(d => new CsoportosUtalasAdat
                       {
                           DolgKod = d.Key.DolgKod,
                           DTitulus = d.Key.DTitulus,
                           Vezeteknev = d.Key.Vezeteknev,
                           Utonev1 = d.Key.Utonev1,
                           Utonev2 = d.Key.Utonev2,
                           Ertek = d.Sum(x => Math.Round(Convert.ToDecimal(x.Ertek), 2)),
                           DolgBankszam = d.Key.DolgBankszam,
                           Kedvezmenyezett = d.Key.Kedvezmenyezett,
                           DolgCim = d.Key.DolgCim,
                           Adoszam = d.Key.Adoszam,
                           FejDatum = null,
                           AlkAzon = string.Empty,
                           Jogcimkod = string.Empty,
                           Kozlemeny = d.Key.Kozlemeny
                       }).ToList();
                    errmess = string.Empty;

                    // FeladFormatum picks the writer; each writer returns false and fills errmess
                    // when an exception occurs.
                    switch (m_UcsopRecord.FeladFormatum)
                    {

                        case 0:
                            siker = Giro3Ir(m_BerUtalasok, ref errmess);
                            break;
                        case 1:
                            siker = RaiffeisenIr(m_BerUtalasok, ref errmess);
                            break;

                        case 2:
                            siker = BudapestBankIr(m_BerUtalasok, ref errmess);
                            break;
                        case 3:
                            siker = OTPDirektIr(m_BerUtalasok, ref errmess);
                            break;

                        case 4:
                            siker = CitiDirectIr(m_BerUtalasok, ref errmess);
                            break;
                        // An unknown format writes nothing and still counts as success.
                        default:
                            break;
                    }
                    // The XML export is written only after a successful wage file, and only when
                    // the company switch is on.
                    if (siker)
                    {
                        if (prgvar.CegAltPar.CsoportosUtalasXML == 1)
                        {


                            // XmlIr queries its own rows rather than using the merged list above,
                            // whose FejDatum values are null.
                            siker = XmlIr(kivalszervek, ref errmess);
                        }
                    }
                    // After a failure, its message is added and siker is reset, so the next kind
                    // starts from success even if its format writes nothing.
                    if (!siker) { osszsiker = false; hibak += errmess + Environment.NewLine; siker = true; }

                }
            }
            // Garnishments are written as prepared in ButtonIndit_Click, already merged when
            // Osszevonva was on.
            if (LetiltasokUtalasa)
            {
                if (m_LetiltasUtalasok != null)
                {
                    errmess = string.Empty;
                    switch (m_UcsopRecord.FeladFormatum)
                    {

                        case 0:
                            siker = Giro3LetiltasIr(m_LetiltasUtalasok, ref errmess);
                            break;
                        case 1:
                            siker = RaiffeisenLetiltasIr(m_LetiltasUtalasok, ref errmess);
                            break;

                        case 2:
                            siker = BudapestBankLetiltasIr(m_LetiltasUtalasok, ref errmess);
                            break;
                        case 3:
                            siker = OTPDirektLetiltasIr(m_LetiltasUtalasok, ref errmess);
                            break;
                        case 4:
                            siker = CitiDirectLetiltasIr(m_LetiltasUtalasok, ref errmess);
                            break;

                        default:
                            break;
                    }
                    if (!siker) { osszsiker = false; hibak += errmess + Environment.NewLine; siker = true; }

                }
            }
            if (JarulekokUtalasa)
            {

                errmess = string.Empty;

                // Csak akkor készül fájl, ha van feladandó, nem nulla összegű tétel

                bool vanmoutalas = m_UtalandoJarulekok.Cast<EditableUtalandoRecord>().Where(u => u.Felad && u.Utalando != 0).Count() > 0;
                // The list exists whenever ButtonIndit_Click ran with contributions on, which is
                // the only path into FilebeIr.
                if (vanmoutalas)
                {
                    switch (m_UcsopRecord.FeladFormatum)
                    {

                        case 0:
                            siker = Giro3JarulekIr(m_UtalandoJarulekok, ref errmess);
                            break;
                        case 1:
                            siker = RaiffeisenJarulekIr(m_UtalandoJarulekok, ref errmess);
                            break;
                        case 2:
                            siker = BudapestBankJarulekIr(m_UtalandoJarulekok, ref errmess);
                            break;

                        case 3:
                            siker = OTPDirektJarulekIr(m_UtalandoJarulekok, ref errmess);
                            break;
                        case 4:
                            siker = CitiDirectJarulekIr(m_UtalandoJarulekok, ref errmess);
                            break;


                        default:

                            break;
                    }
                    if (!siker) { osszsiker = false; hibak += errmess + Environment.NewLine; siker = true; }
                }
            }

            // SzepKartya rows are merged per employee, account, beneficiary and communication.
            // Since the account is part of the key, each sub-account still gets its own item.
            if (SzepKartyakUtalasa)
            {
                if (m_SzepKartyaUtalasok != null)
                {
                    // The merged items reuse CsoportosUtalasAdat, so the SzepKartya writers take
                    // the same item shape as the wage writers.
                    List<CsoportosUtalasAdat> kellek = m_SzepKartyaUtalasok
                        .GroupBy(s => new
                        {
                            s.DolgKod,
                            s.DTitulus,
                            s.Vezeteknev,
                            s.Utonev1,
                            s.Utonev2,
                            s.Szamlaszam,
                            s.Kedvezmenyezett,
                            s.Kozlemeny
                        })
                        .Select(d => new CsoportosUtalasAdat
                        {
                            DolgKod = d.Key.DolgKod,
                            DTitulus = d.Key.DTitulus,
                            Vezeteknev = d.Key.Vezeteknev,
                            Utonev1 = d.Key.Utonev1,
                            Utonev2 = d.Key.Utonev2,
                            Ertek = d.Sum(x => Math.Round(Convert.ToDecimal(x.Ertek), 2)),
                            DolgBankszam = d.Key.Szamlaszam,
                            Kedvezmenyezett = d.Key.Kedvezmenyezett,
                            Kozlemeny = d.Key.Kozlemeny
                        })
                        .ToList();

                    errmess = string.Empty;
                    switch (m_UcsopRecord.FeladFormatum)
                    {

                        case 0:
                            siker = Giro3SzepKartyaIr(kellek, ref errmess);
                            break;
                        case 1:
                            siker = RaiffeisenSzepKartyaIr(kellek, ref errmess);
                            break;

                        case 2:
                            siker = BudapestBankSzepKartyaIr(kellek, ref errmess);
                            break;
                        case 3:
                            siker = OTPDirektSzepKartyaIr(kellek, ref errmess);
                            break;
                        case 4:
                            siker = CitiDirectSzepKartyaIr(kellek, ref errmess);
                            break;
                        default:
                            break;
                    }
                    if (!siker) { osszsiker = false; hibak += errmess + Environment.NewLine; siker = true; }
                }
            }

            // Lakhatasi rows are merged per employee, account and beneficiary. Communication and
            // address stay unset, and the Lakhatasi writers do not read them.
            if (LakhatasiUtalasa)
            {
                if (m_LakhatasiUtalasok != null)
                {

                    List<CsoportosUtalasAdat> kellek = m_LakhatasiUtalasok
                        .GroupBy(s => new
                        {
                            s.DolgKod,
                            s.DTitulus,
                            s.Vezeteknev,
                            s.Utonev1,
                            s.Utonev2,
                            s.Szamlaszam,
                            s.Kedvezmenyezett

                        })
                        .Select(d => new CsoportosUtalasAdat
                        {
                            DolgKod = d.Key.DolgKod,
                            DTitulus = d.Key.DTitulus,
                            Vezeteknev = d.Key.Vezeteknev,
                            Utonev1 = d.Key.Utonev1,
                            Utonev2 = d.Key.Utonev2,
                            Ertek = d.Sum(x => Math.Round(Convert.ToDecimal(x.Ertek), 2)),
                            DolgBankszam = d.Key.Szamlaszam,
                            Kedvezmenyezett = d.Key.Kedvezmenyezett
                        })
                        .ToList();

                    errmess = string.Empty;
                    switch (m_UcsopRecord.FeladFormatum)
                    {

                        case 0:
                            siker = Giro3LakhatasiIr(kellek, ref errmess);
                            break;
                        case 1:
                            siker = RaiffeisenLakhatasiIr(kellek, ref errmess);
                            break;
                        case 2:
                            siker = BudapestBankLakhatasiIr(kellek, ref errmess);
                            break;

                        case 3:
                            siker = OTPDirektLakhatasiIr(kellek, ref errmess);
                            break;
                        case 4:
                            siker = CitiDirectLakhatasiIr(kellek, ref errmess);
                            break;
                        default:
                            break;
                    }
                    if (!siker) { osszsiker = false; hibak += errmess + Environment.NewLine; siker = true; }
                }
            }

            // One summary message: success only when no kind failed, otherwise every collected
            // error line.
            if (osszsiker)
            {
                MessageBox.Show("A feladás fájl elkészítése sikeresen megtörtént.", "Információ",
                    MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                MessageBox.Show("Hiba történt feladás fájl elkészítése közben!" + Environment.NewLine + hibak, "Hiba",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }



        /// <summary>
        /// Writes the format-0 wage file. It has a "01" header, one "02" record per item with a
        /// running 6-digit number, and a "03" footer with the item count and the total. Text fields
        /// are padded and cut to fixed widths, so longer values are shortened, not rejected.
        /// </summary>
        public bool Giro3Ir(List<CsoportosUtalasAdat> utallist, ref string errormess)
        {
            errormess = string.Empty;
            try
            {
                StringBuilder csoportosutalas = new StringBuilder();
                // Header: fixed prefix, group identifier (13), current timestamp, originator
                // account without dashes (24), charge date, wage charge code, company name (35)
                // and the group's header communication (70).
                string fejlec1 =
                        "01ATUTAL0" + m_UcsopRecord.KezdAzon.Trim().PadRight(13, ' ').Substring(0, 13) +
                        DateTime.Now.ToString("yyyyMMddmmss") +
                        m_UcsopRecord.KezdBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24) +
                        m_TerhDatum.Value.ToString("yyyyMMdd") + m_UcsopRecord.TerhJogcim +
                        m_UcsopRecord.KezdCegnev.Trim().PadRight(35, ' ').Substring(0, 35) +
                        m_UcsopRecord.FejKozlemeny.Trim().PadRight(70, ' ').Substring(0, 70);

                csoportosutalas.AppendLine(fejlec1);

                // Pauses the calling thread for one second before the item records are built.
                Thread.Sleep(1000);

                int azon = 1;
                decimal osszutal = 0;
                foreach (CsoportosUtalasAdat d in utallist)
                {
                    // Address from the employee's address XML, flattened to text and fitted to 35
                    // characters.
                    cimtipus cim = dbclient.CimXmlbol(d.DolgCim);

                    string lakhely = dbclient.CimtipusToString(cim).PadRight(35, ' ').Substring(0, 35);
                    // Name from title, surname and given names, each added only when present, then
                    // fitted to 35 characters.
                    string nev = ((string.IsNullOrEmpty(d.DTitulus) ? "" : d.DTitulus) + (string.IsNullOrEmpty(d.Vezeteknev) ? "" : " " + d.Vezeteknev)+ (string.IsNullOrEmpty(d.Utonev1) ? "" : " " + d.Utonev1)+ (string.IsNullOrEmpty(d.Utonev2) ? "" : " " + d.Utonev2)).Trim().PadRight(35, ' ').Substring(0, 35);

                    // Example: item 1 with 150000.40 gives "000001" and "0000150000" ("#0" drops
                    // the decimals). Account 12345678-12345678 becomes 16 digits, then padded to
                    // 24 with zeros when Kieg24 is set, otherwise with spaces. Amounts over ten
                    // digits keep only their first ten characters.
                    string adat = "02" + azon.ToString().Trim().PadLeft(6, '0').Substring(0, 6) +
                                  m_JovairDatum.Value.ToString("yyyyMMdd") +
                                  d.Ertek.ToString("#0").PadLeft(10, '0').Substring(0, 10) +
                                  (m_UcsopRecord.Kieg24
                                      ? d.DolgBankszam.Replace("-", "").PadRight(24, '0').Substring(0, 24)
                                      : d.DolgBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24)) +
                                  d.DolgKod.ToString().Trim().PadRight(24, ' ').Substring(0, 24) +
                                  nev +
                                  lakhely +
                                  d.Kedvezmenyezett.PadRight(35, ' ').Substring(0, 35) +
                                  d.Kozlemeny.PadRight(70, ' ').Substring(0, 70);
                    csoportosutalas.AppendLine(adat);
                    azon++;
                    // The total uses the unrounded item values, so it can differ from the sum of
                    // the printed integers.
                    osszutal = osszutal + d.Ertek;
                }

                // Footer: the record count (azon minus 1) and the total with no decimals in 16
                // digits. Example: three items of 350000 in all give "03000003" and
                // "0000000000350000".
                string lablec = "03" + (azon - 1).ToString().Trim().PadLeft(6, '0') +
                                osszutal.ToString("#0").PadLeft(16, '0').Substring(0, 16);

                csoportosutalas.AppendLine(lablec);


                // The file is overwritten (append false) and encoded in code page 852.
                using (StreamWriter outputFile = new StreamWriter(FeladFileName,
                    false, Encoding.GetEncoding("ibm852")))
                {
                    outputFile.Write(csoportosutalas.ToString());
                }

                return true;
            }
            catch (Exception ee)
            {
                // Any exception, such as a null text field meeting PadRight or an I/O error, is
                // turned into a false result with its message.
                errormess = ee.Message.ToString();
                return false;
            }



        }

        /// <summary>
        /// Format-0 SzepKartya file: the same records as the wage file, written to the SzepKartya
        /// path. The header's communication field is 70 blanks instead of the group's header
        /// communication.
        /// </summary>
        public bool Giro3SzepKartyaIr(List<CsoportosUtalasAdat> utallist, ref string errormess)
        {
            errormess = string.Empty;
            try
            {
                StringBuilder csoportosutalas = new StringBuilder();
                string fejlec1 =
                        "01ATUTAL0" + m_UcsopRecord.KezdAzon.Trim().PadRight(13, ' ').Substring(0, 13) +
                        DateTime.Now.ToString("yyyyMMddmmss") +
                        m_UcsopRecord.KezdBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24) +
                        m_TerhDatum.Value.ToString("yyyyMMdd") + m_UcsopRecord.TerhJogcim +
                        m_UcsopRecord.KezdCegnev.Trim().PadRight(35, ' ').Substring(0, 35) +
                        new string(' ', 70);

                csoportosutalas.AppendLine(fejlec1);

                Thread.Sleep(1000);

                int azon = 1;
                decimal osszutal = 0;
                foreach (CsoportosUtalasAdat d in utallist)
                {
                    // The merged SzepKartya items carry no DolgCim, so the address comes from
                    // whatever CimXmlbol returns for an empty value.
                    cimtipus cim = dbclient.CimXmlbol(d.DolgCim);

                    string lakhely = dbclient.CimtipusToString(cim).PadRight(35, ' ').Substring(0, 35);
                    string nev =( (string.IsNullOrEmpty(d.DTitulus) ? "" : d.DTitulus) + (string.IsNullOrEmpty(d.Vezeteknev) ? "" : " " + d.Vezeteknev)+ (string.IsNullOrEmpty(d.Utonev1) ? "" : " " + d.Utonev1)+ (string.IsNullOrEmpty(d.Utonev2) ? "" : " " + d.Utonev2)).Trim().PadRight(35, ' ').Substring(0, 35);

                    string adat = "02" + azon.ToString().Trim().PadLeft(6, '0').Substring(0, 6) +
                                  m_JovairDatum.Value.ToString("yyyyMMdd") +
                                  d.Ertek.ToString("#0").PadLeft(10, '0').Substring(0, 10) +
                                    (m_UcsopRecord.Kieg24
                                        ? d.DolgBankszam.Replace("-", "").PadRight(24, '0').Substring(0, 24)
                                        : d.DolgBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24)) +
                                  d.DolgKod.ToString().Trim().PadRight(24, ' ').Substring(0, 24) +
                                  nev +
                                  lakhely +
                                  d.Kedvezmenyezett.PadRight(35, ' ').Substring(0, 35) +
                                  d.Kozlemeny.PadRight(70, ' ').Substring(0, 70);
                    csoportosutalas.AppendLine(adat);
                    azon++;
                    osszutal = osszutal + d.Ertek;
                }

                string lablec = "03" + (azon - 1).ToString().Trim().PadLeft(6, '0') +
                                osszutal.ToString("#0").PadLeft(16, '0').Substring(0, 16);

                csoportosutalas.AppendLine(lablec);


                // Written with the same code page and overwrite behaviour as the wage file.
                using (StreamWriter outputFile = new StreamWriter(SzepKartyaFeladFileName,
                    false, Encoding.GetEncoding("ibm852")))
                {
                    outputFile.Write(csoportosutalas.ToString());
                }

                return true;
            }
            catch (Exception ee)
            {
                errormess = ee.Message.ToString();
                return false;
            }



        }

        /// <summary>
        /// Format-0 Lakhatasi file: the header matches the SzepKartya one. Each item has no address
        /// and no communication.
        /// </summary>
        public bool Giro3LakhatasiIr(List<CsoportosUtalasAdat> utallist, ref string errormess)
        {
            errormess = string.Empty;
            try
            {
                StringBuilder csoportosutalas = new StringBuilder();
                string fejlec1 =
                        "01ATUTAL0" + m_UcsopRecord.KezdAzon.Trim().PadRight(13, ' ').Substring(0, 13) +
                        DateTime.Now.ToString("yyyyMMddmmss") +
                        m_UcsopRecord.KezdBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24) +
                        m_TerhDatum.Value.ToString("yyyyMMdd") + m_UcsopRecord.TerhJogcim +
                        m_UcsopRecord.KezdCegnev.Trim().PadRight(35, ' ').Substring(0, 35) +
                        new string(' ', 70);

                csoportosutalas.AppendLine(fejlec1);

                Thread.Sleep(1000);

                int azon = 1;
                decimal osszutal = 0;
                foreach (CsoportosUtalasAdat d in utallist)
                {
                    // The beneficiary name fills both the name and the beneficiary fields; the
                    // address (35) and communication (70) fields are blanks.
                    string adat = "02" + azon.ToString().Trim().PadLeft(6, '0').Substring(0, 6) +
                                  m_JovairDatum.Value.ToString("yyyyMMdd") +
                                  d.Ertek.ToString("#0").PadLeft(10, '0').Substring(0, 10) +
                                  (m_UcsopRecord.Kieg24
                                      ? d.DolgBankszam.Replace("-", "").PadRight(24, '0').Substring(0, 24)
                                      : d.DolgBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24)) +
                                  d.DolgKod.ToString().Trim().PadRight(24, ' ').Substring(0, 24) +
                                  d.Kedvezmenyezett.PadRight(35, ' ').Substring(0, 35) +
                                  new string(' ', 35) +
                                  d.Kedvezmenyezett.PadRight(35, ' ').Substring(0, 35) +
                                  new string(' ', 70);
                    csoportosutalas.AppendLine(adat);
                    azon++;
                    osszutal = osszutal + d.Ertek;
                }

                string lablec = "03" + (azon - 1).ToString().Trim().PadLeft(6, '0') +
                                osszutal.ToString("#0").PadLeft(16, '0').Substring(0, 16);

                csoportosutalas.AppendLine(lablec);


                using (StreamWriter outputFile = new StreamWriter(LakhatasiFeladFileName,
                    false, Encoding.GetEncoding("ibm852")))
                {
                    outputFile.Write(csoportosutalas.ToString());
                }

                return true;
            }
            catch (Exception ee)
            {
                errormess = ee.Message.ToString();
                return false;
            }



        }

        /// <summary>
        /// Format-0 garnishment file. The header carries the garnishment charge code. Each row pays
        /// the beneficiary's account, and rows with KellbehajtasiJutalek 1 add a second record for
        /// the collection fee.
        /// </summary>
        public bool Giro3LetiltasIr(List<CsoportosLetiltasUtalasAdat> utallist, ref string errormess)
        {
            errormess = string.Empty;
            try
            {
                StringBuilder csoportosutalas = new StringBuilder();
                string fejlec1 =
                        "01ATUTAL0" + m_UcsopRecord.KezdAzon.Trim().PadRight(13, ' ').Substring(0, 13) +
                        DateTime.Now.ToString("yyyyMMddmmss") +
                        m_UcsopRecord.KezdBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24) +
                        m_TerhDatum.Value.ToString("yyyyMMdd") + m_UcsopRecord.LetiltTerhJogcim +
                        m_UcsopRecord.KezdCegnev.Trim().PadRight(35, ' ').Substring(0, 35) +
                        new string(' ', 70);

                csoportosutalas.AppendLine(fejlec1);

                Thread.Sleep(1000);

                int azon = 1;
                decimal osszutal = 0;
                foreach (CsoportosLetiltasUtalasAdat d in utallist)
                {
                    // The address is the beneficiary's, while the name field is the employee's.
                    cimtipus cim = dbclient.CimXmlbol(d.JogosultCim);

                    string lakhely = dbclient.CimtipusToString(cim).PadRight(35, ' ').Substring(0, 35);
                    string nev = ((string.IsNullOrEmpty(d.DTitulus) ? "" : d.DTitulus) + (string.IsNullOrEmpty(d.Vezeteknev) ? "" : " " + d.Vezeteknev) + (string.IsNullOrEmpty(d.Utonev1) ? "" : " " + d.Utonev1) + (string.IsNullOrEmpty(d.Utonev2) ? "" : " " + d.Utonev2)).Trim().PadRight(35, ' ').Substring(0, 35);

                    string adat = "02" + azon.ToString().Trim().PadLeft(6, '0').Substring(0, 6) +
                                  m_JovairDatum.Value.ToString("yyyyMMdd") +
                                  d.UtalandoOsszeg.ToString("#0").PadLeft(10, '0').Substring(0, 10) +
                                  (m_UcsopRecord.Kieg24
                                      ? d.JogosultSzamla.Replace("-", "").PadRight(24, '0').Substring(0, 24)
                                      : d.JogosultSzamla.Replace("-", "").PadRight(24, ' ').Substring(0, 24)) +
                                  d.DolgKod.ToString().Trim().PadRight(24, ' ').Substring(0, 24) +
                                  nev +
                                  lakhely +
                                  d.JogosultNev.PadRight(35, ' ').Substring(0, 35) +
                                  d.Kozlemeny.PadRight(70, ' ').Substring(0, 70);
                    csoportosutalas.AppendLine(adat);
                    azon++;
                    osszutal = osszutal + d.UtalandoOsszeg;

                    // The fee record gets the next running number and is added to the footer
                    // total. Example: two rows with one fee give records 000001 to 000003 and a
                    // count of 3.
                    if (d.KellbehajtasiJutalek == 1)
                    {
                        adat = "02" + azon.ToString().Trim().PadLeft(6, '0').Substring(0, 6) +
                                 m_JovairDatum.Value.ToString("yyyyMMdd") +
                                 d.UtalandoBehajtasiJutalek.ToString("#0").PadLeft(10, '0').Substring(0, 10) +
                                 (m_UcsopRecord.Kieg24
                                     ? d.BehajtasiJogosultSzamla.Replace("-", "").PadRight(24, '0').Substring(
                                         0, 24)
                                     : d.BehajtasiJogosultSzamla.Replace("-", "").PadRight(24, ' ')
                                         .Substring(0, 24)) +
                                 d.DolgKod.ToString().Trim().PadRight(24, ' ').Substring(0, 24) +
                                 nev +
                                 lakhely +
                                 d.BehajtasiJogosultNev.PadRight(35, ' ').Substring(0, 35) +
                                 d.BehajtasiKozlemeny.PadRight(70, ' ').Substring(0, 70);
                        csoportosutalas.AppendLine(adat);
                        azon++;
                        osszutal = osszutal + d.UtalandoBehajtasiJutalek;

                    }


                }

                string lablec = "03" + (azon - 1).ToString().Trim().PadLeft(6, '0') +
                                osszutal.ToString("#0").PadLeft(16, '0').Substring(0, 16);

                csoportosutalas.AppendLine(lablec);


                using (StreamWriter outputFile = new StreamWriter(LetiltFeladFileName,
                    false, Encoding.GetEncoding("ibm852")))
                {
                    outputFile.Write(csoportosutalas.ToString());
                }

                return true;
            }
            catch (Exception ee)
            {
                errormess = ee.Message.ToString();
                return false;
            }



        }

        /// <summary>
        /// Format-0 contribution file. The header carries the contribution charge code; only
        /// records marked to be paid with a positive amount are written.
        /// </summary>
        public bool Giro3JarulekIr(List<EditableUtalandoRecord> utallist, ref string errormess)
        {
            errormess = string.Empty;
            try
            {
                StringBuilder csoportosutalas = new StringBuilder();
                string fejlec1 =
                        "01ATUTAL0" + m_UcsopRecord.KezdAzon.Trim().PadRight(13, ' ').Substring(0, 13) +
                        DateTime.Now.ToString("yyyyMMddmmss") +
                        m_UcsopRecord.KezdBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24) +
                        m_TerhDatum.Value.ToString("yyyyMMdd") + m_UcsopRecord.JarulekTerhJogcim +
                        m_UcsopRecord.KezdCegnev.Trim().PadRight(35, ' ').Substring(0, 35) + new string(' ',70);

                csoportosutalas.AppendLine(fejlec1);

                Thread.Sleep(1000);

                int azon = 1;
                decimal osszutal = 0;
                foreach (EditableUtalandoRecord d in utallist)
                {
                    // Records not marked to be paid and amounts of zero or below are skipped
                    // without using a running number, so the numbers stay gapless.
                    if (d.Felad && d.Utalando > 0)
                    {

                        // The running number also fills the 24-character reference field, and the
                        // beneficiary fills both name fields.
                        string adat = "02" + azon.ToString().Trim().PadLeft(6, '0').Substring(0, 6) +
                                      m_JovairDatum.Value.ToString("yyyyMMdd") +
                                      d.Utalando.ToString("#0").PadLeft(10, '0').Substring(0, 10) +
                                      (m_UcsopRecord.Kieg24
                                          ? d.UtalandoSzamla.Replace("-", "").PadRight(24, '0').Substring(0, 24)
                                          : d.UtalandoSzamla.Replace("-", "").PadRight(24, ' ').Substring(0, 24)) +
                                      azon.ToString().Trim().PadRight(24, ' ').Substring(0, 24) +
                                      d.UtalandoKedvezmenyezett.Trim().PadRight(35, ' ').Substring(0, 35) +
                                      new string(' ', 35) +
                                      d.UtalandoKedvezmenyezett.Trim().PadRight(35, ' ').Substring(0, 35) +
                                      d.UtalandoKozlemeny.PadRight(70, ' ').Substring(0, 70);
                        csoportosutalas.AppendLine(adat);
                        azon++;
                        osszutal = osszutal + d.Utalando;

                    }
                }

                string lablec = "03" + (azon - 1).ToString().Trim().PadLeft(6, '0') +
                                osszutal.ToString("#0").PadLeft(16, '0').Substring(0, 16);

                csoportosutalas.AppendLine(lablec);


                using (StreamWriter outputFile = new StreamWriter(JarulekFeladFileName,
                    false, Encoding.GetEncoding("ibm852")))
                {
                    outputFile.Write(csoportosutalas.ToString());
                }

                return true;
            }
            catch (Exception ee)
            {
                errormess = ee.Message.ToString();
                return false;
            }



        }


        /// <summary>
        /// Raiffeisen bank 
        /// </summary>
        public bool RaiffeisenIr(List<CsoportosUtalasAdat> utallist, ref string errormess)
        {
            // Format-1 files have no header or footer: each item becomes one fixed-width line. It
            // holds the amount with two decimals, the charge date, the originator and target
            // accounts, the beneficiary, the charge code, the communication, the group identifier,
            // a running number and the name.
            errormess = string.Empty;
            try
            {
                StringBuilder csoportosutalas = new StringBuilder();

                // The running number starts at 1, is padded only on the right to 6 characters, and
                // is never cut.
                int azon = 1;

                foreach (CsoportosUtalasAdat d in utallist)
                {
                     // The name is built like the format-0 name but fitted to 20 characters.
                     string nev = ((string.IsNullOrEmpty(d.DTitulus) ? "" : d.DTitulus) + (string.IsNullOrEmpty(d.Vezeteknev) ? "" : " " + d.Vezeteknev) + (string.IsNullOrEmpty(d.Utonev1) ? "" : " " + d.Utonev1) + (string.IsNullOrEmpty(d.Utonev2) ? "" : " " + d.Utonev2));

                    nev = nev.Trim().PadRight(20, ' ').Substring(0, 20);
                    // The amount uses "#0.00", so cents are kept and the decimal separator follows
                    // the current culture. Example: 150000.4 gives "150000.40" right-aligned in 15
                    // characters, after 6 spaces.
                    string adat3 =
                         d.Ertek.ToString("#0.00").PadLeft(15, ' ').Substring(0                , 15) +
                         m_TerhDatum.Value.ToString("yyyyMMdd").Substring(0, 8)                               +
                         ' '.ToString().PadRight(13, ' ').Substring(0, 13).Substring(0, 13)                    +
                         m_UcsopRecord.KezdBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24)              +
                         (m_UcsopRecord.Kieg24
                             ? d.DolgBankszam.Replace("-", "").PadRight(24, '0').Substring(0, 24)
                             : d.DolgBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24)) +
                         d.Kedvezmenyezett.Trim().PadRight(32, ' ').Substring(0, 32) +
                         ("HU").Substring(0,2) +
                         m_UcsopRecord.TerhJogcim                                                              +
                         ' '.ToString().PadRight(15, ' ').Substring(0, 15)                                     +
                         d.Kozlemeny.PadRight(70, ' ').Substring(0, 70)+
                         ' '.ToString().PadRight(6, ' ').Substring(0,6)  +
                         m_UcsopRecord.KezdAzon.Trim().PadRight(10, ' ').Substring(0, 10)                      +
                         azon.ToString().Trim().PadRight(6, ' ')                                               +
                         nev;

                    csoportosutalas.AppendLine(adat3);


                    azon++;

                }




                    // Overwrites the wage file, encoded in code page 852.
                    using (StreamWriter outputFile = new StreamWriter(FeladFileName,
                    false, Encoding.GetEncoding("ibm852")))
                    {
                        outputFile.Write(csoportosutalas.ToString());
                    }

               
                return true;
            }
            catch (Exception ee)
            {
                errormess = ee.Message.ToString();
                return false;
            }



        }

        public bool RaiffeisenSzepKartyaIr(List<CsoportosUtalasAdat> utallist, ref string errormess)
        {
            // Format-1 SzepKartya file: the same line layout as the wage file, with the wage
            // charge code, written to the SzepKartya path.
            errormess = string.Empty;
            try
            {
                StringBuilder csoportosutalas = new StringBuilder();

                int azon = 1;
       
                foreach (CsoportosUtalasAdat d in utallist)
                {
                    string nev = ((string.IsNullOrEmpty(d.DTitulus) ? "" : d.DTitulus) + (string.IsNullOrEmpty(d.Vezeteknev) ? "" : " " + d.Vezeteknev) + (string.IsNullOrEmpty(d.Utonev1) ? "" : " " + d.Utonev1) + (string.IsNullOrEmpty(d.Utonev2) ? "" : " " + d.Utonev2));

                    nev = nev.Trim().PadRight(20, ' ').Substring(0, 20);
                    string adat3 =
                         d.Ertek.ToString("#0.00").PadLeft(15, ' ').Substring(0, 15) +
                         m_TerhDatum.Value.ToString("yyyyMMdd").Substring(0, 8) +
                         ' '.ToString().PadRight(13, ' ').Substring(0, 13).Substring(0, 13) +
                         m_UcsopRecord.KezdBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24) +
                         (m_UcsopRecord.Kieg24
                             ? d.DolgBankszam.Replace("-", "").PadRight(24, '0').Substring(0, 24)
                             : d.DolgBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24)) +
                         d.Kedvezmenyezett.Trim().PadRight(32, ' ').Substring(0, 32) +
                         ("HU").Substring(0, 2) +
                         m_UcsopRecord.TerhJogcim +
                         ' '.ToString().PadRight(15, ' ').Substring(0, 15) +
                         d.Kozlemeny.PadRight(70, ' ').Substring(0, 70) +
                         ' '.ToString().PadRight(6, ' ').Substring(0, 6) +
                         m_UcsopRecord.KezdAzon.Trim().PadRight(10, ' ').Substring(0, 10) +
                         azon.ToString().Trim().PadRight(6, ' ') +
                         nev;

                    csoportosutalas.AppendLine(adat3);
                    

                    azon++;

                }




                using (StreamWriter outputFile = new StreamWriter(SzepKartyaFeladFileName,
                false, Encoding.GetEncoding("ibm852")))
                {
                    outputFile.Write(csoportosutalas.ToString());
                }


                return true;
            }
            catch (Exception ee)
            {
                errormess = ee.Message.ToString();
                return false;
            }



        }

        public bool RaiffeisenLakhatasiIr(List<CsoportosUtalasAdat> utallist, ref string errormess)
        {
            // Format-1 Lakhatasi file: the communication is 70 blanks and the beneficiary name
            // also fills the final 20-character name field.
            errormess = string.Empty;
            try
            {
                StringBuilder csoportosutalas = new StringBuilder();

                int azon = 1;

                foreach (CsoportosUtalasAdat d in utallist)
                {

                    string adat3 =
                         d.Ertek.ToString("#0.00").PadLeft(15, ' ').Substring(0, 15) +
                         m_TerhDatum.Value.ToString("yyyyMMdd").Substring(0, 8) +
                         ' '.ToString().PadRight(13, ' ').Substring(0, 13).Substring(0, 13) +
                         m_UcsopRecord.KezdBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24) +
                         (m_UcsopRecord.Kieg24
                             ? d.DolgBankszam.Replace("-", "").PadRight(24, '0').Substring(0, 24)
                             : d.DolgBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24)) +
                         d.Kedvezmenyezett.Trim().PadRight(32, ' ').Substring(0, 32) +
                         ("HU").Substring(0, 2) +
                         m_UcsopRecord.TerhJogcim +
                         ' '.ToString().PadRight(15, ' ').Substring(0, 15) +
                         ' '.ToString().PadRight(70, ' ').Substring(0, 70) +
                         ' '.ToString().PadRight(6, ' ').Substring(0, 6) +
                         m_UcsopRecord.KezdAzon.Trim().PadRight(10, ' ').Substring(0, 10) +
                         azon.ToString().Trim().PadRight(6, ' ') +
                         d.Kedvezmenyezett.Trim().PadRight(20, ' ').Substring(0, 20);

                    csoportosutalas.AppendLine(adat3);


                    azon++;

                }




                using (StreamWriter outputFile = new StreamWriter(LakhatasiFeladFileName,
                false, Encoding.GetEncoding("ibm852")))
                {
                    outputFile.Write(csoportosutalas.ToString());
                }


                return true;
            }
            catch (Exception ee)
            {
                errormess = ee.Message.ToString();
                return false;
            }



        }

        public bool RaiffeisenLetiltasIr(List<CsoportosLetiltasUtalasAdat> utallist, ref string errormess)
        {
            // Format-1 garnishment file, with the garnishment charge code. Each row pays the
            // beneficiary, and rows with KellbehajtasiJutalek 1 add a fee line.
            errormess = string.Empty;
            try
            {
                StringBuilder csoportosutalas = new StringBuilder();

                int azon = 1;
                
                foreach (CsoportosLetiltasUtalasAdat d in utallist)
                {
                    string nev = ((string.IsNullOrEmpty(d.DTitulus) ? "" : d.DTitulus) + (string.IsNullOrEmpty(d.Vezeteknev) ? "" : " " + d.Vezeteknev) + (string.IsNullOrEmpty(d.Utonev1) ? "" : " " + d.Utonev1) + (string.IsNullOrEmpty(d.Utonev2) ? "" : " " + d.Utonev2));

                    nev = nev.Trim().PadRight(20, ' ').Substring(0, 20);
                    string adat3 =
                         d.UtalandoOsszeg.ToString("#0.00").PadLeft(15, ' ').Substring(0, 15) +
                         m_TerhDatum.Value.ToString("yyyyMMdd").Substring(0, 8) +
                         ' '.ToString().PadRight(13, ' ').Substring(0, 13).Substring(0, 13) +
                         m_UcsopRecord.KezdBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24) +
                         (m_UcsopRecord.Kieg24
                             ? d.JogosultSzamla.Replace("-", "").PadRight(24, '0').Substring(0, 24)
                             : d.JogosultSzamla.Replace("-", "").PadRight(24, ' ').Substring(0, 24)) +
                         d.JogosultNev.Trim().PadRight(32, ' ').Substring(0, 32) +
                         ("HU").Substring(0, 2) +
                         m_UcsopRecord.LetiltTerhJogcim +
                         ' '.ToString().PadRight(15, ' ').Substring(0, 15) +
                         d.Kozlemeny.PadRight(70, ' ').Substring(0, 70) +
                         ' '.ToString().PadRight(6, ' ').Substring(0, 6) +
                         m_UcsopRecord.KezdAzon.Trim().PadRight(10, ' ').Substring(0, 10) +
                         azon.ToString().Trim().PadRight(6, ' ') +
                         nev;

                    csoportosutalas.AppendLine(adat3);
                    
                    azon++;

                    // The fee line carries the fee amount, the fee beneficiary's account, name and
                    // communication, and the next running number. The employee name closes the
                    // line.
                    if (d.KellbehajtasiJutalek == 1)
                    {
                        string adat4 =
                             d.UtalandoBehajtasiJutalek.ToString("#0.00").PadLeft(15, ' ').Substring(0, 15) +
                             m_TerhDatum.Value.ToString("yyyyMMdd").Substring(0, 8) +
                             ' '.ToString().PadRight(13, ' ').Substring(0, 13).Substring(0, 13) +
                             m_UcsopRecord.KezdBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24) +
                             (m_UcsopRecord.Kieg24
                                 ? d.BehajtasiJogosultSzamla.Replace("-", "").PadRight(24, '0').Substring(0, 24)
                                 : d.BehajtasiJogosultSzamla.Replace("-", "").PadRight(24, ' ').Substring(0, 24)) +
                             d.BehajtasiJogosultNev.Trim().PadRight(32, ' ').Substring(0, 32) +
                             ("HU").Substring(0, 2) +
                             m_UcsopRecord.LetiltTerhJogcim +
                             ' '.ToString().PadRight(15, ' ').Substring(0, 15) +
                             d.BehajtasiKozlemeny.PadRight(70, ' ').Substring(0, 70) +
                             ' '.ToString().PadRight(6, ' ').Substring(0, 6) +
                             m_UcsopRecord.KezdAzon.Trim().PadRight(10, ' ').Substring(0, 10) +
                             azon.ToString().Trim().PadRight(6, ' ') +
                             nev;




                            csoportosutalas.AppendLine(adat4);
                        azon++;
                    }


                }

             


                using (StreamWriter outputFile = new StreamWriter(LetiltFeladFileName,
                    false, Encoding.GetEncoding("ibm852")))
                {
                    outputFile.Write(csoportosutalas.ToString());
                }


                return true;
            }
            catch (Exception ee)
            {
                errormess = ee.Message.ToString();
                return false;
            }



        }

        public bool RaiffeisenJarulekIr(List<EditableUtalandoRecord> utallist, ref string errormess)
        {
            // Format-1 contribution file with the contribution charge code; only records marked to
            // be paid with a positive amount are written.
            errormess = string.Empty;
            try
            {
                StringBuilder csoportosutalas = new StringBuilder();

                int azon = 1;

                foreach (EditableUtalandoRecord d in utallist)
                {
                    if (d.Felad && d.Utalando > 0)
                    {

                        string adat3 =
                             d.Utalando.ToString("#0.00").PadLeft(15, ' ').Substring(0, 15) +
                             m_TerhDatum.Value.ToString("yyyyMMdd").Substring(0, 8) +
                             ' '.ToString().PadRight(13, ' ').Substring(0, 13).Substring(0, 13) +
                             m_UcsopRecord.KezdBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24) +
                             (m_UcsopRecord.Kieg24
                                 ? d.UtalandoSzamla.Replace("-", "").PadRight(24, '0').Substring(0, 24)
                                 : d.UtalandoSzamla.Replace("-", "").PadRight(24, ' ').Substring(0, 24)) +
                             d.UtalandoKedvezmenyezett.Trim().PadRight(32, ' ').Substring(0, 32) +
                             ("HU").Substring(0, 2) +
                             m_UcsopRecord.JarulekTerhJogcim +
                             ' '.ToString().PadRight(15, ' ').Substring(0, 15) +
                             d.UtalandoKozlemeny.PadRight(70, ' ').Substring(0, 70) +
                             ' '.ToString().PadRight(6, ' ').Substring(0, 6) +
                             m_UcsopRecord.KezdAzon.Trim().PadRight(10, ' ').Substring(0, 10) +
                             azon.ToString().Trim().PadRight(6, ' ') +
                             d.UtalandoKedvezmenyezett.Trim().PadRight(20, ' ').Substring(0, 20);

                        // The running number increases only for written lines.
                        csoportosutalas.AppendLine(adat3);

                        azon++;
                    }

                }



               

                using (StreamWriter outputFile = new StreamWriter(JarulekFeladFileName,
                    false, Encoding.GetEncoding("ibm852")))
                {
                    outputFile.Write(csoportosutalas.ToString());
                }


                return true;
            }
            catch (Exception ee)
            {
                errormess = ee.Message.ToString();
                return false;
            }



        }

        /// <summary>
        /// Budapest Bank csoportos átutalási fájl szöveg formátuma 
        /// </summary>
        public bool BudapestBankIr(List<CsoportosUtalasAdat> utallist, ref string errormess)
        {
            // Format-2 files hold one fixed-width line per item and no header or footer. Lines
            // start with Interv2 and the originator's account and company name, followed by the
            // target account and beneficiary, the charge date, the amount with no decimals, a
            // fixed currency code and the communication.
            errormess = string.Empty;
            try
            {
                StringBuilder csoportosutalas = new StringBuilder();


                foreach (CsoportosUtalasAdat d in utallist)
                {


                    // Interv2 as yyyyMMdd is padded to 20 characters. The amount is right-aligned
                    // in 15 characters with spaces, and the communication is cut to 96 characters.
                    string adat3 =
                         m_Interv2.Value.ToString("yyyyMMdd").PadRight(20, ' ') +
                         "410" +
                         m_UcsopRecord.KezdBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24) +
                         m_UcsopRecord.KezdCegnev.Trim().PadRight(32, ' ').Substring(0, 32) +
                         ' '.ToString().PadRight(4, ' ').Substring(0, 4) +
                         (m_UcsopRecord.Kieg24
                             ? d.DolgBankszam.Replace("-", "").PadRight(24, '0').Substring(0, 24)
                             : d.DolgBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24)) +
                         d.Kedvezmenyezett.Trim().PadRight(32, ' ').Substring(0, 32) +
                         m_TerhDatum.Value.ToString("yyyyMMdd").Substring(0, 8) +
                         d.Ertek.ToString("#0").PadLeft(15, ' ').Substring(0, 15) +
                         ("HUF").Substring(0,3) +
                         d.Kozlemeny.Trim().PadRight(96, ' ').Substring(0, 96) +
                         m_TerhDatum.Value.ToString("yyyyMMdd").Substring(0, 8) +
                         ' '.ToString().PadRight(22, ' ').Substring(0, 22) ;

                        csoportosutalas.AppendLine(adat3);

                }




                // Format-2 files use code page 1252, unlike the code page 852 of formats 0 and 1.
                using (StreamWriter outputFile = new StreamWriter(FeladFileName,
                false, Encoding.GetEncoding(1252)))
                {
                    outputFile.Write(csoportosutalas.ToString());
                }


                return true;
            }
            catch (Exception ee)
            {
                errormess = ee.Message.ToString();
                return false;
            }



        }

        public bool BudapestBankSzepKartyaIr(List<CsoportosUtalasAdat> utallist, ref string errormess)
        {
            // Format-2 SzepKartya file: the same layout as the wage file, written to the
            // SzepKartya path.
            errormess = string.Empty;
            try
            {
                StringBuilder csoportosutalas = new StringBuilder();


                foreach (CsoportosUtalasAdat d in utallist)
                {


                    string adat3 =
                         m_Interv2.Value.ToString("yyyyMMdd").PadRight(20, ' ') +
                         "410" +
                         m_UcsopRecord.KezdBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24) +
                         m_UcsopRecord.KezdCegnev.Trim().PadRight(32, ' ').Substring(0, 32) +
                         ' '.ToString().PadRight(4, ' ').Substring(0, 4) +
                         (m_UcsopRecord.Kieg24
                             ? d.DolgBankszam.Replace("-", "").PadRight(24, '0').Substring(0, 24)
                             : d.DolgBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24)) +
                         d.Kedvezmenyezett.Trim().PadRight(32, ' ').Substring(0, 32) +
                         m_TerhDatum.Value.ToString("yyyyMMdd").Substring(0, 8) +
                         d.Ertek.ToString("#0").PadLeft(15, ' ').Substring(0, 15) +
                         ("HUF").Substring(0, 3) +
                         d.Kozlemeny.Trim().PadRight(96, ' ').Substring(0, 96) +
                         m_TerhDatum.Value.ToString("yyyyMMdd").Substring(0, 8) +
                         ' '.ToString().PadRight(22, ' ').Substring(0, 22);

                    csoportosutalas.AppendLine(adat3);

                }




                using (StreamWriter outputFile = new StreamWriter(SzepKartyaFeladFileName,
                false, Encoding.GetEncoding(1252)))
                {
                    outputFile.Write(csoportosutalas.ToString());
                }


                return true;
            }
            catch (Exception ee)
            {
                errormess = ee.Message.ToString();
                return false;
            }



        }

        public bool BudapestBankLakhatasiIr(List<CsoportosUtalasAdat> utallist, ref string errormess)
        {
            // Format-2 Lakhatasi file: the same layout with a blank 96-character communication.
            errormess = string.Empty;
            try
            {
                StringBuilder csoportosutalas = new StringBuilder();


                foreach (CsoportosUtalasAdat d in utallist)
                {


                    string adat3 =
                         m_Interv2.Value.ToString("yyyyMMdd").PadRight(20, ' ') +
                         "410" +
                         m_UcsopRecord.KezdBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24) +
                         m_UcsopRecord.KezdCegnev.Trim().PadRight(32, ' ').Substring(0, 32) +
                         ' '.ToString().PadRight(4, ' ').Substring(0, 4) +
                         (m_UcsopRecord.Kieg24
                             ? d.DolgBankszam.Replace("-", "").PadRight(24, '0').Substring(0, 24)
                             : d.DolgBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24)) +
                         d.Kedvezmenyezett.Trim().PadRight(32, ' ').Substring(0, 32) +
                         m_TerhDatum.Value.ToString("yyyyMMdd").Substring(0, 8) +
                         d.Ertek.ToString("#0").PadLeft(15, ' ').Substring(0, 15) +
                         ("HUF").Substring(0, 3) +
                         ' '.ToString().PadRight(96, ' ').Substring(0, 96) +
                         m_TerhDatum.Value.ToString("yyyyMMdd").Substring(0, 8) +
                         ' '.ToString().PadRight(22, ' ').Substring(0, 22);

                    csoportosutalas.AppendLine(adat3);

                }




                using (StreamWriter outputFile = new StreamWriter(LakhatasiFeladFileName,
                false, Encoding.GetEncoding(1252)))
                {
                    outputFile.Write(csoportosutalas.ToString());
                }


                return true;
            }
            catch (Exception ee)
            {
                errormess = ee.Message.ToString();
                return false;
            }



        }


        public bool BudapestBankLetiltasIr(List<CsoportosLetiltasUtalasAdat> utallist, ref string errormess)
        {
            // Format-2 garnishment file: one line per row to the beneficiary, plus a fee line when
            // KellbehajtasiJutalek is 1.
            errormess = string.Empty;
            try
            {
                StringBuilder csoportosutalas = new StringBuilder();


                foreach (CsoportosLetiltasUtalasAdat d in utallist)
                {

                    string adat3 =
                         m_Interv2.Value.ToString("yyyyMMdd").PadRight(20, ' ') +
                         "410" +
                         m_UcsopRecord.KezdBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24) +
                         m_UcsopRecord.KezdCegnev.Trim().PadRight(32, ' ').Substring(0, 32) +
                         ' '.ToString().PadRight(4, ' ').Substring(0, 4) +
                         (m_UcsopRecord.Kieg24
                             ? d.JogosultSzamla.Replace("-", "").PadRight(24, '0').Substring(0, 24)
                             : d.JogosultSzamla.Replace("-", "").PadRight(24, ' ').Substring(0, 24)) +
                         d.JogosultNev.Trim().PadRight(32, ' ').Substring(0, 32) +
                         m_TerhDatum.Value.ToString("yyyyMMdd").Substring(0, 8) +
                         d.UtalandoOsszeg.ToString("#0").PadLeft(15, ' ').Substring(0, 15) +
                         ("HUF").Substring(0, 3) +
                         d.Kozlemeny.Trim().PadRight(96, ' ').Substring(0, 96) +
                         m_TerhDatum.Value.ToString("yyyyMMdd").Substring(0, 8) +
                         ' '.ToString().PadRight(22, ' ').Substring(0, 22);

                    csoportosutalas.AppendLine(adat3);


                    // The fee line repeats the layout with the fee amount, the fee beneficiary's
                    // account and name and the fee communication.
                    if (d.KellbehajtasiJutalek == 1)
                    {


                        string adat4 =
                             m_Interv2.Value.ToString("yyyyMMdd").PadRight(20, ' ') +
                             "410" +
                             m_UcsopRecord.KezdBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24) +
                             m_UcsopRecord.KezdCegnev.Trim().PadRight(32, ' ').Substring(0, 32) +
                             ' '.ToString().PadRight(4, ' ').Substring(0, 4) +
                             (m_UcsopRecord.Kieg24
                                 ? d.BehajtasiJogosultSzamla.Replace("-", "").PadRight(24, '0').Substring(0, 24)
                                 : d.BehajtasiJogosultSzamla.Replace("-", "").PadRight(24, ' ').Substring(0, 24)) +
                             d.BehajtasiJogosultNev.Trim().PadRight(32, ' ').Substring(0, 32) +
                             m_TerhDatum.Value.ToString("yyyyMMdd").Substring(0, 8) +
                             d.UtalandoBehajtasiJutalek.ToString("#0").PadLeft(15, ' ').Substring(0, 15) +
                             ("HUF").Substring(0, 3) +
                             d.BehajtasiKozlemeny.Trim().PadRight(96, ' ').Substring(0, 96) +
                             m_TerhDatum.Value.ToString("yyyyMMdd").Substring(0, 8) +
                             ' '.ToString().PadRight(22, ' ').Substring(0, 22);

                        csoportosutalas.AppendLine(adat4);

                    }

                }




                using (StreamWriter outputFile = new StreamWriter(LetiltFeladFileName,
                false, Encoding.GetEncoding(1252)))
                {
                    outputFile.Write(csoportosutalas.ToString());
                }


                return true;
            }
            catch (Exception ee)
            {
                errormess = ee.Message.ToString();
                return false;
            }



        }

        public bool BudapestBankJarulekIr(List<EditableUtalandoRecord> utallist, ref string errormess)
        {
            // Format-2 contribution file; only records marked to be paid with a positive amount
            // are written.
            errormess = string.Empty;
            try
            {
                StringBuilder csoportosutalas = new StringBuilder();


                foreach (EditableUtalandoRecord d in utallist)
                {

                    if (d.Felad && d.Utalando > 0)
                    {
                        string adat3 =
                             m_Interv2.Value.ToString("yyyyMMdd").PadRight(20, ' ') +
                             "410" +
                             m_UcsopRecord.KezdBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24) +
                             m_UcsopRecord.KezdCegnev.Trim().PadRight(32, ' ').Substring(0, 32) +
                             ' '.ToString().PadRight(4, ' ').Substring(0, 4) +
                             (m_UcsopRecord.Kieg24
                                 ? d.UtalandoSzamla.Replace("-", "").PadRight(24, '0').Substring(0, 24)
                                 : d.UtalandoSzamla.Replace("-", "").PadRight(24, ' ').Substring(0, 24)) +
                             d.UtalandoKedvezmenyezett.Trim().PadRight(32, ' ').Substring(0, 32) +
                             m_TerhDatum.Value.ToString("yyyyMMdd").Substring(0, 8) +
                             d.Utalando.ToString("#0").PadLeft(15, ' ').Substring(0, 15) +
                             ("HUF").Substring(0, 3) +
                             d.UtalandoKozlemeny.Trim().PadRight(96, ' ').Substring(0, 96) +
                             m_TerhDatum.Value.ToString("yyyyMMdd").Substring(0, 8) +
                             ' '.ToString().PadRight(22, ' ').Substring(0, 22);

                        csoportosutalas.AppendLine(adat3);

                    }

                }




                using (StreamWriter outputFile = new StreamWriter(JarulekFeladFileName,
                false, Encoding.GetEncoding(1252)))
                {
                    outputFile.Write(csoportosutalas.ToString());
                }


                return true;
            }
            catch (Exception ee)
            {
                errormess = ee.Message.ToString();
                return false;
            }



        }




        /// <summary>
        /// OTP
        /// </summary>
        /// <param name="utallist"></param>
        /// <param name="errormess"></param>
        /// <returns></returns>
        public bool OTPDirektIr(List<CsoportosUtalasAdat> utallist, ref string errormess)
        {
            // Format-3 files have a header, one record per item and a footer that repeats the
            // header's identifiers plus the record count and the total. Unlike the other formats,
            // the amounts in the records and the footer total are taken as they are, without the
            // per-row rounding of the merge step.
            errormess = string.Empty;
            try
            {
                StringBuilder csoportosutalas = new StringBuilder();

                // Counts the written records; the value ends up in each record and in the footer.
                int rekordszam = 0;

                decimal rekordertek = 0;


                // Header: a fixed prefix, the group identifier (13), today's date, zero and blank
                // filler, the charge date, the originator account (24) and the wage charge code.
                string adat1 =
                    "80201OIS" +
                    m_UcsopRecord.KezdAzon.Trim().PadRight(13, ' ').Substring(0, 13) +
                    DateTime.Today.ToString("yyyyMMdd") +
                    "01" +
                    ' '.ToString().PadRight(10, ' ').Substring(0, 10) +
                    '0'.ToString().PadRight(8, '0').Substring(0, 8) +
                    m_TerhDatum.Value.ToString("yyyyMMdd") +
                    '0'.ToString().PadRight(8, '0').Substring(0, 8) +
                    ' '.ToString().PadRight(26, ' ').Substring(0, 26) +
                    m_UcsopRecord.KezdBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24) +
                    m_UcsopRecord.TerhJogcim +
                    ' '.ToString().PadRight(57, ' ').Substring(0, 57) +
                    ' '.ToString().PadRight(1, ' ').Substring(0, 1) +
                    ' '.ToString().PadRight(2, ' ').Substring(0, 2);


                csoportosutalas.AppendLine(adat1);


                foreach (CsoportosUtalasAdat d in utallist)
                {
                    // Counting before building the record makes the first record number 1.
                    rekordszam++;

                    decimal atutal = d.Ertek;

                    // Record: the number in 7 digits, the amount in 14 digits with no decimals,
                    // employee code, target account, beneficiary (32) and the communication cut to
                    // 18 characters. Example: record 1 of 150000 gives "0000001" and
                    // "00000000150000". The employee code is padded to 20 but never cut.
                    string adat =
                        "88000" +
                        rekordszam.ToString().Trim().PadLeft(7, '0') +
                        atutal.ToString("#0").PadLeft(14, '0').Substring(0, 14) +
                        "000HUF " +
                        ' '.ToString().PadRight(9, ' ').Substring(0, 9) +
                        d.DolgKod.ToString().Trim().PadRight(20, ' ') +
                        (m_UcsopRecord.Kieg24
                             ? d.DolgBankszam.Replace("-", "").PadRight(24, '0').Substring(0, 24)
                             : d.DolgBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24)) +
                        d.Kedvezmenyezett.Trim().PadRight(32, ' ').Substring(0, 32) +
                        ' '.ToString().PadRight(8, ' ').Substring(0, 8) +
                        "000" +
                        d.Kozlemeny.Trim().PadRight(18, ' ').Substring(0, 18) +
                        ' '.ToString().PadRight(3, ' ').Substring(0, 3) +
                        ' '.ToString().PadRight(4, ' ').Substring(0, 4) +
                        ' '.ToString().PadRight(24, ' ').Substring(0, 24);

                    csoportosutalas.AppendLine(adat);

                    rekordertek = rekordertek + atutal;

                }

                // Footer: record count in 7 digits and total in 14 digits. Example: three records
                // totalling 350000 give "0000003" and "00000000350000".
                string adat2 =
                      "88888OIS" +
                       m_UcsopRecord.KezdAzon.Trim().PadRight(13, ' ').Substring(0, 13) +
                       DateTime.Today.ToString("yyyyMMdd") +
                       "01" +
                       ' '.ToString().PadRight(10, ' ').Substring(0, 10) +
                       '0'.ToString().PadRight(8, '0').Substring(0, 8) +
                       '0'.ToString().PadRight(24, '0').Substring(0, 24) +
                       rekordszam.ToString().Trim().PadLeft(7, '0') +
                       rekordertek.ToString("#0").PadLeft(14, '0').Substring(0, 14) +
                       "000" +
                       ' '.ToString().PadRight(81, ' ').Substring(0, 81);


                csoportosutalas.AppendLine(adat2);

                // Written without an explicit encoding, so StreamWriter uses UTF-8 without a byte
                // order mark.
                using (StreamWriter outputFile = new StreamWriter(FeladFileName))
                {
                    outputFile.Write(csoportosutalas.ToString());
                }


                return true;
            }
            catch (Exception ee)
            {
                errormess = ee.Message.ToString();
                return false;
            }



        }

        public bool OTPDirektSzepKartyaIr(List<CsoportosUtalasAdat> utallist, ref string errormess)
        {
            // Format-3 SzepKartya file: the same layout as the wage file, written to the
            // SzepKartya path.
            errormess = string.Empty;
            try
            {
                StringBuilder csoportosutalas = new StringBuilder();

                int rekordszam = 0;

                decimal rekordertek = 0;

                string adat1 =
                    "80201OIS" +
                    m_UcsopRecord.KezdAzon.Trim().PadRight(13, ' ').Substring(0, 13) +
                    DateTime.Today.ToString("yyyyMMdd") +
                    "01" +
                    ' '.ToString().PadRight(10, ' ').Substring(0, 10) +
                    '0'.ToString().PadRight(8, '0').Substring(0, 8) +
                    m_TerhDatum.Value.ToString("yyyyMMdd") +
                    '0'.ToString().PadRight(8, '0').Substring(0, 8) +
                    ' '.ToString().PadRight(26, ' ').Substring(0, 26) +
                    m_UcsopRecord.KezdBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24) +
                    m_UcsopRecord.TerhJogcim +
                    ' '.ToString().PadRight(57, ' ').Substring(0, 57) +
                    ' '.ToString().PadRight(1, ' ').Substring(0, 1) +
                    ' '.ToString().PadRight(2, ' ').Substring(0, 2);


                csoportosutalas.AppendLine(adat1);


                foreach (CsoportosUtalasAdat d in utallist)
                {
                    rekordszam++;

                    decimal atutal = d.Ertek;

                    string adat =
                        "88000" +
                        rekordszam.ToString().Trim().PadLeft(7, '0') +
                        atutal.ToString("#0").PadLeft(14, '0').Substring(0, 14) +
                        "000HUF " +
                        ' '.ToString().PadRight(9, ' ').Substring(0, 9) +
                        d.DolgKod.ToString().Trim().PadRight(20, ' ') +
                        (m_UcsopRecord.Kieg24
                             ? d.DolgBankszam.Replace("-", "").PadRight(24, '0').Substring(0, 24)
                             : d.DolgBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24)) +
                        d.Kedvezmenyezett.Trim().PadRight(32, ' ').Substring(0, 32) +
                        ' '.ToString().PadRight(8, ' ').Substring(0, 8) +
                        "000" +
                        d.Kozlemeny.Trim().PadRight(18, ' ').Substring(0, 18) +
                        ' '.ToString().PadRight(3, ' ').Substring(0, 3) +
                        ' '.ToString().PadRight(4, ' ').Substring(0, 4) +
                        ' '.ToString().PadRight(24, ' ').Substring(0, 24);

                    csoportosutalas.AppendLine(adat);

                    rekordertek = rekordertek + atutal;

                }

                string adat2 =
                      "88888OIS" +
                       m_UcsopRecord.KezdAzon.Trim().PadRight(13, ' ').Substring(0, 13) +
                       DateTime.Today.ToString("yyyyMMdd") +
                       "01" +
                       ' '.ToString().PadRight(10, ' ').Substring(0, 10) +
                       '0'.ToString().PadRight(8, '0').Substring(0, 8) +
                       '0'.ToString().PadRight(24, '0').Substring(0, 24) +
                       rekordszam.ToString().Trim().PadLeft(7, '0') +
                       rekordertek.ToString("#0").PadLeft(14, '0').Substring(0, 14) +
                       "000" +
                       ' '.ToString().PadRight(81, ' ').Substring(0, 81);


                csoportosutalas.AppendLine(adat2);

                using (StreamWriter outputFile = new StreamWriter(SzepKartyaFeladFileName))
                {
                    outputFile.Write(csoportosutalas.ToString());
                }


                return true;
            }
            catch (Exception ee)
            {
                errormess = ee.Message.ToString();
                return false;
            }



        }

        public bool OTPDirektLakhatasiIr(List<CsoportosUtalasAdat> utallist, ref string errormess)
        {
            // Format-3 Lakhatasi file: the same layout, with the 18-character communication left
            // blank.
            errormess = string.Empty;
            try
            {
                StringBuilder csoportosutalas = new StringBuilder();

                int rekordszam = 0;

                decimal rekordertek = 0;


                string adat1 =
                    "80201OIS" +
                    m_UcsopRecord.KezdAzon.Trim().PadRight(13, ' ').Substring(0, 13) +
                    DateTime.Today.ToString("yyyyMMdd") +
                    "01" +
                    ' '.ToString().PadRight(10, ' ').Substring(0, 10) +
                    '0'.ToString().PadRight(8, '0').Substring(0, 8) +
                    m_TerhDatum.Value.ToString("yyyyMMdd") +
                    '0'.ToString().PadRight(8, '0').Substring(0, 8) +
                    ' '.ToString().PadRight(26, ' ').Substring(0, 26) +
                    m_UcsopRecord.KezdBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24) +
                    m_UcsopRecord.TerhJogcim +
                    ' '.ToString().PadRight(57, ' ').Substring(0, 57) +
                    ' '.ToString().PadRight(1, ' ').Substring(0, 1) +
                    ' '.ToString().PadRight(2, ' ').Substring(0, 2);


                csoportosutalas.AppendLine(adat1);


                foreach (CsoportosUtalasAdat d in utallist)
                {
                    rekordszam++;

                    decimal atutal = d.Ertek;

                    string adat =
                        "88000" +
                        rekordszam.ToString().Trim().PadLeft(7, '0') +
                        atutal.ToString("#0").PadLeft(14, '0').Substring(0, 14) +
                        "000HUF " +
                        ' '.ToString().PadRight(9, ' ').Substring(0, 9) +
                        d.DolgKod.ToString().Trim().PadRight(20, ' ') +
                        (m_UcsopRecord.Kieg24
                             ? d.DolgBankszam.Replace("-", "").PadRight(24, '0').Substring(0, 24)
                             : d.DolgBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24)) +
                        d.Kedvezmenyezett.Trim().PadRight(32, ' ').Substring(0, 32) +
                        ' '.ToString().PadRight(8, ' ').Substring(0, 8) +
                        "000" +
                        ' '.ToString().PadRight(18, ' ').Substring(0, 18) +
                        ' '.ToString().PadRight(3, ' ').Substring(0, 3) +
                        ' '.ToString().PadRight(4, ' ').Substring(0, 4) +
                        ' '.ToString().PadRight(24, ' ').Substring(0, 24);

                    csoportosutalas.AppendLine(adat);

                    rekordertek = rekordertek + atutal;

                }

                string adat2 =
                      "88888OIS" +
                       m_UcsopRecord.KezdAzon.Trim().PadRight(13, ' ').Substring(0, 13) +
                       DateTime.Today.ToString("yyyyMMdd") +
                       "01" +
                       ' '.ToString().PadRight(10, ' ').Substring(0, 10) +
                       '0'.ToString().PadRight(8, '0').Substring(0, 8) +
                       '0'.ToString().PadRight(24, '0').Substring(0, 24) +
                       rekordszam.ToString().Trim().PadLeft(7, '0') +
                       rekordertek.ToString("#0").PadLeft(14, '0').Substring(0, 14) +
                       "000" +
                       ' '.ToString().PadRight(81, ' ').Substring(0, 81);


                csoportosutalas.AppendLine(adat2);

                using (StreamWriter outputFile = new StreamWriter(LakhatasiFeladFileName))
                {
                    outputFile.Write(csoportosutalas.ToString());
                }


                return true;
            }
            catch (Exception ee)
            {
                errormess = ee.Message.ToString();
                return false;
            }



        }
        
        public bool OTPDirektLetiltasIr(List<CsoportosLetiltasUtalasAdat> utallist, ref string errormess)
        {
            // Format-3 garnishment file. The header carries the garnishment charge code, and each
            // row with KellbehajtasiJutalek 1 adds a fee record.
            errormess = string.Empty;
            try
            {
                StringBuilder csoportosutalas = new StringBuilder();

                int rekordszam = 0;

                decimal rekordertek = 0;


                string adat1 =
                    "80201OIS" +
                    m_UcsopRecord.KezdAzon.Trim().PadRight(13, ' ').Substring(0, 13) +
                    DateTime.Today.ToString("yyyyMMdd") +
                    "01" +
                    ' '.ToString().PadRight(10, ' ').Substring(0, 10) +
                    '0'.ToString().PadRight(8, '0').Substring(0, 8) +
                    m_TerhDatum.Value.ToString("yyyyMMdd") +
                    '0'.ToString().PadRight(8, '0').Substring(0, 8) +
                    ' '.ToString().PadRight(26, ' ').Substring(0, 26) +
                    m_UcsopRecord.KezdBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24) +
                    m_UcsopRecord.LetiltTerhJogcim +
                    ' '.ToString().PadRight(57, ' ').Substring(0, 57) +
                    ' '.ToString().PadRight(1, ' ').Substring(0, 1) +
                    ' '.ToString().PadRight(2, ' ').Substring(0, 2);

                csoportosutalas.AppendLine(adat1);


                foreach (CsoportosLetiltasUtalasAdat d in utallist)
                {
                    rekordszam++;

                    decimal atutal = d.UtalandoOsszeg;

                    string adat =
                        "88000" +
                        rekordszam.ToString().Trim().PadLeft(7, '0') +
                        atutal.ToString("#0").PadLeft(14, '0').Substring(0, 14) +
                        "000HUF " +
                        ' '.ToString().PadRight(9, ' ').Substring(0, 9) +
                        d.DolgKod.ToString().Trim().PadRight(20, ' ') +
                        (m_UcsopRecord.Kieg24
                             ? d.JogosultSzamla.Replace("-", "").PadRight(24, '0').Substring(0, 24)
                             : d.JogosultSzamla.Replace("-", "").PadRight(24, ' ').Substring(0, 24)) +
                        d.JogosultNev.Trim().PadRight(32, ' ').Substring(0, 32) +
                        ' '.ToString().PadRight(8, ' ').Substring(0, 8) +
                        "000" +
                        d.Kozlemeny.Trim().PadRight(18, ' ').Substring(0, 18) +
                        ' '.ToString().PadRight(3, ' ').Substring(0, 3) +
                        ' '.ToString().PadRight(4, ' ').Substring(0, 4) +
                        ' '.ToString().PadRight(24, ' ').Substring(0, 24);

                    csoportosutalas.AppendLine(adat);

                    rekordertek = rekordertek + atutal;


                    // The fee record takes the next number and adds to the total, so the footer
                    // counts every record written.
                    if (d.KellbehajtasiJutalek == 1)
                    {
                        rekordszam++;
                       atutal = d.UtalandoBehajtasiJutalek;

                        adat =
                            "88000" +
                            rekordszam.ToString().Trim().PadLeft(7, '0') +
                            atutal.ToString("#0").PadLeft(14, '0').Substring(0, 14) +
                            "000HUF " +
                            ' '.ToString().PadRight(9, ' ').Substring(0, 9) +
                            d.DolgKod.ToString().Trim().PadRight(20, ' ') +
                            (m_UcsopRecord.Kieg24
                                 ? d.BehajtasiJogosultSzamla.Replace("-", "").PadRight(24, '0').Substring(0, 24)
                                 : d.BehajtasiJogosultSzamla.Replace("-", "").PadRight(24, ' ').Substring(0, 24)) +
                            d.BehajtasiJogosultNev.Trim().PadRight(32, ' ')
                                .Substring(0, 32) +
                            ' '.ToString().PadRight(8, ' ').Substring(0, 8) +
                            "000" +
                            d.BehajtasiKozlemeny.Trim().PadRight(18, ' ').Substring(0, 18) +
                            ' '.ToString().PadRight(3, ' ').Substring(0, 3) +
                            ' '.ToString().PadRight(4, ' ').Substring(0, 4) +
                            ' '.ToString().PadRight(24, ' ').Substring(0, 24);

                        csoportosutalas.AppendLine(adat);

                        rekordertek = rekordertek + atutal; 
                        
                    }

                }

                string adat2 =
                      "88888OIS" +
                       m_UcsopRecord.KezdAzon.Trim().PadRight(13, ' ').Substring(0, 13) +
                       DateTime.Today.ToString("yyyyMMdd") +
                       "01" +
                       ' '.ToString().PadRight(10, ' ').Substring(0, 10) +
                       '0'.ToString().PadRight(8, '0').Substring(0, 8) +
                       '0'.ToString().PadRight(24, '0').Substring(0, 24) +
                       rekordszam.ToString().Trim().PadLeft(7, '0') +
                       rekordertek.ToString("#0").PadLeft(14, '0').Substring(0, 14) +
                       "000" +
                       ' '.ToString().PadRight(81, ' ').Substring(0, 81);


                csoportosutalas.AppendLine(adat2);

                using (StreamWriter outputFile = new StreamWriter(LetiltFeladFileName))
                {
                    outputFile.Write(csoportosutalas.ToString());
                }


                return true;
            }
            catch (Exception ee)
            {
                errormess = ee.Message.ToString();
                return false;
            }



        }

        public bool OTPDirektJarulekIr(List<EditableUtalandoRecord> utallist, ref string errormess)
        {
            // Format-3 contribution file with the contribution charge code; only records marked to
            // be paid with a positive amount are written and counted.
            errormess = string.Empty;
            try
            {
                StringBuilder csoportosutalas = new StringBuilder();

                int rekordszam = 0;

                decimal rekordertek = 0;


                string adat1 =
                    "80201OIS" +
                    m_UcsopRecord.KezdAzon.Trim().PadRight(13, ' ').Substring(0, 13) +
                    DateTime.Today.ToString("yyyyMMdd") +
                    "01" +
                    ' '.ToString().PadRight(10, ' ').Substring(0, 10) +
                    '0'.ToString().PadRight(8, '0').Substring(0, 8) +
                    m_TerhDatum.Value.ToString("yyyyMMdd") +
                    '0'.ToString().PadRight(8, '0').Substring(0, 8) +
                    ' '.ToString().PadRight(26, ' ').Substring(0, 26) +
                    m_UcsopRecord.KezdBankszam.Replace("-", "").PadRight(24, ' ').Substring(0, 24) +
                    m_UcsopRecord.JarulekTerhJogcim +
                    ' '.ToString().PadRight(57, ' ').Substring(0, 57) +
                    ' '.ToString().PadRight(1, ' ').Substring(0, 1) +
                    ' '.ToString().PadRight(2, ' ').Substring(0, 2);

                csoportosutalas.AppendLine(adat1);


                foreach (EditableUtalandoRecord d in utallist)
                {

                    if (d.Felad && d.Utalando > 0)
                    {
                        rekordszam++;

                        decimal atutal = d.Utalando;

                        // Contributions have no employee, so the 20-character employee code field
                        // is blank.
                        string adat =
                            "88000" +
                            rekordszam.ToString().Trim().PadLeft(7, '0') +
                            atutal.ToString("#0").PadLeft(14, '0').Substring(0, 14) +
                            "000HUF " +
                            ' '.ToString().PadRight(9, ' ').Substring(0, 9) +
                            ' '.ToString().PadRight(20, ' ') +
                            (m_UcsopRecord.Kieg24
                                 ? d.UtalandoSzamla.Replace("-", "").PadRight(24, '0').Substring(0, 24)
                                 : d.UtalandoSzamla.Replace("-", "").PadRight(24, ' ').Substring(0, 24)) +
                            d.UtalandoKedvezmenyezett.Trim().PadRight(32, ' ').Substring(0, 32) +
                            ' '.ToString().PadRight(8, ' ').Substring(0, 8) +
                            "000" +
                            d.UtalandoKozlemeny.Trim().PadRight(18, ' ').Substring(0, 18) +
                            ' '.ToString().PadRight(3, ' ').Substring(0, 3) +
                            ' '.ToString().PadRight(4, ' ').Substring(0, 4) +
                            ' '.ToString().PadRight(24, ' ').Substring(0, 24);

                        csoportosutalas.AppendLine(adat);
                        rekordertek = rekordertek + atutal;

                    }

                }

                string adat2 =
                      "88888OIS" +
                       m_UcsopRecord.KezdAzon.Trim().PadRight(13, ' ').Substring(0, 13) +
                       DateTime.Today.ToString("yyyyMMdd") +
                       "01" +
                       ' '.ToString().PadRight(10, ' ').Substring(0, 10) +
                       '0'.ToString().PadRight(8, '0').Substring(0, 8) +
                       '0'.ToString().PadRight(24, '0').Substring(0, 24) +
                       rekordszam.ToString().Trim().PadLeft(7, '0') +
                       rekordertek.ToString("#0").PadLeft(14, '0').Substring(0, 14) +
                       "000" +
                       ' '.ToString().PadRight(81, ' ').Substring(0, 81);


                csoportosutalas.AppendLine(adat2);

                using (StreamWriter outputFile = new StreamWriter(JarulekFeladFileName))
                {
                    outputFile.Write(csoportosutalas.ToString());
                }


                return true;
            }
            catch (Exception ee)
            {
                errormess = ee.Message.ToString();
                return false;
            }



        }

        /// <summary>
        /// Citi direkt
        /// </summary>
        /// <param name="utallist"></param>
        /// <param name="errormess"></param>
        /// <returns></returns>
        public bool CitiDirectIr(List<CsoportosUtalasAdat> utallist, ref string errormess)
        {
            // Format-4 files have one '#'-separated line per item and no header or footer. Each
            // line carries the charge date, amount, originator account, a reference of today's
            // month and day plus a 6-digit counter, the split target account, the beneficiary, the
            // split communication and the group identifier.
            errormess = string.Empty;
            try
            {
                StringBuilder csoportosutalas = new StringBuilder();

                // Item counter used in the reference; with 7 items the last reference is MMdd
                // followed by "000007".
                int i = 0;

                foreach (CsoportosUtalasAdat d in utallist)
                {

                    i++;


                    // Example: 12345678-12345678 becomes "123456781234567800000000". Below,
                    // characters 8 to 23 ("1234567800000000") and the first 8 ("12345678") go into
                    // separate fields.
                    string dolgszamla =   d.DolgBankszam.Replace("-", "").PadRight(24, '0').Substring(0, 24); // mindenképp legyen 24 karakteren
                    // The communication is right-aligned in 54 characters and split into two
                    // trimmed 27-character halves. A text of 27 characters or fewer lands wholly
                    // in the second half and leaves the first empty. A 30-character text puts its
                    // first 3 characters in the first half, and text over 54 characters keeps only
                    // its first 54.
                    string kozlemnyrovid = d.Kozlemeny.Trim().PadLeft(54, ' ').Substring(0, 54);
                    // The beneficiary is aligned to 32 characters and trimmed again, so a shorter
                    // name appears unpadded and a longer one keeps its first 32 characters.
                    string adat3 =
                        "#HU#DFT#" + m_TerhDatum.Value.ToString("yyyyMMdd") + "####GT#HUF#" +
                        d.Ertek.ToString("#0").Trim() + "##" +
                        m_UcsopRecord.CitiDirectBankszam + "#############" +
                        DateTime.Today.ToString("MMdd") + i.ToString().Trim().PadLeft(6, '0') +
                        "###################" +
                        dolgszamla.Substring(8, 16) + "#" +
                        d.Kedvezmenyezett.Trim().PadLeft(32, ' ').Substring(0, 32).Trim() + "######" +
                        dolgszamla.Substring(0, 8) + "#####################" +
                        kozlemnyrovid.Substring(0, 27).Trim() + "#" +
                        kozlemnyrovid.Substring(27, 27).Trim() + "###" +
                        m_UcsopRecord.KezdAzon.Trim() + "#MUN#" +
                        DateTime.Today.ToString("MMdd") + i.ToString().Trim().PadLeft(6, '0') +
                        "################";


                         csoportosutalas.AppendLine(adat3);
                       }


                // Format-4 files use code page 1250.
                using (StreamWriter outputFile = new StreamWriter(FeladFileName,
                false, Encoding.GetEncoding(1250)))
                {
                    outputFile.Write(csoportosutalas.ToString());
                }


                return true;
            }
            catch (Exception ee)
            {
                errormess = ee.Message.ToString();
                return false;
            }



        }

        public bool CitiDirectSzepKartyaIr(List<CsoportosUtalasAdat> utallist, ref string errormess)
        {
            // Format-4 SzepKartya file: the same line layout as the wage file, written to the
            // SzepKartya path.
            errormess = string.Empty;
            try
            {
                StringBuilder csoportosutalas = new StringBuilder();

                int i = 0;

                foreach (CsoportosUtalasAdat d in utallist)
                {

                    i++;


                    string dolgszamla = d.DolgBankszam.Replace("-", "").PadRight(24, '0').Substring(0, 24); // mindenképp legyen 24 karakteren
                    string kozlemnyrovid = d.Kozlemeny.Trim().PadLeft(54, ' ').Substring(0, 54);
                    string adat3 =
                        "#HU#DFT#" + m_TerhDatum.Value.ToString("yyyyMMdd") + "####GT#HUF#" +
                        d.Ertek.ToString("#0").Trim() + "##" +
                        m_UcsopRecord.CitiDirectBankszam + "#############" +
                        DateTime.Today.ToString("MMdd") + i.ToString().Trim().PadLeft(6, '0') +
                        "###################" +
                        dolgszamla.Substring(8, 16) + "#" +
                        d.Kedvezmenyezett.Trim().PadLeft(32, ' ').Substring(0, 32).Trim() + "######" +
                        dolgszamla.Substring(0, 8) + "#####################" +
                        kozlemnyrovid.Substring(0, 27).Trim() + "#" +
                        kozlemnyrovid.Substring(27, 27).Trim() + "###" +
                        m_UcsopRecord.KezdAzon.Trim() + "#MUN#" +
                        DateTime.Today.ToString("MMdd") + i.ToString().Trim().PadLeft(6, '0') +
                        "################";


                    csoportosutalas.AppendLine(adat3);
                }


                using (StreamWriter outputFile = new StreamWriter(SzepKartyaFeladFileName,
                false, Encoding.GetEncoding(1250)))
                {
                    outputFile.Write(csoportosutalas.ToString());
                }


                return true;
            }
            catch (Exception ee)
            {
                errormess = ee.Message.ToString();
                return false;
            }



        }

        public bool CitiDirectLakhatasiIr(List<CsoportosUtalasAdat> utallist, ref string errormess)
        {
            // Format-4 Lakhatasi file: the communication is blank, so both communication fields
            // come out empty after trimming.
            errormess = string.Empty;
            try
            {
                StringBuilder csoportosutalas = new StringBuilder();

                int i = 0;

                foreach (CsoportosUtalasAdat d in utallist)
                {

                    i++;


                    string dolgszamla = d.DolgBankszam.Replace("-", "").PadRight(24, '0').Substring(0, 24); // mindenképp legyen 24 karakteren
                    string kozlemnyrovid = " ".PadLeft(54, ' ').Substring(0, 54);
                    string adat3 =
                        "#HU#DFT#" + m_TerhDatum.Value.ToString("yyyyMMdd") + "####GT#HUF#" +
                        d.Ertek.ToString("#0").Trim() + "##" +
                        m_UcsopRecord.CitiDirectBankszam + "#############" +
                        DateTime.Today.ToString("MMdd") + i.ToString().Trim().PadLeft(6, '0') +
                        "###################" +
                        dolgszamla.Substring(8, 16) + "#" +
                        d.Kedvezmenyezett.Trim().PadLeft(32, ' ').Substring(0, 32).Trim() + "######" +
                        dolgszamla.Substring(0, 8) + "#####################" +
                        kozlemnyrovid.Substring(0, 27).Trim() + "#" +
                        kozlemnyrovid.Substring(27, 27).Trim() + "###" +
                        m_UcsopRecord.KezdAzon.Trim() + "#MUN#" +
                        DateTime.Today.ToString("MMdd") + i.ToString().Trim().PadLeft(6, '0') +
                        "################";


                    csoportosutalas.AppendLine(adat3);
                }


                using (StreamWriter outputFile = new StreamWriter(LakhatasiFeladFileName,
                false, Encoding.GetEncoding(1250)))
                {
                    outputFile.Write(csoportosutalas.ToString());
                }


                return true;
            }
            catch (Exception ee)
            {
                errormess = ee.Message.ToString();
                return false;
            }



        }

        public bool CitiDirectLetiltasIr(List<CsoportosLetiltasUtalasAdat> utallist, ref string errormess)
        {
            // Format-4 garnishment file: one line to the beneficiary per row, plus a fee line with
            // its own counter value when KellbehajtasiJutalek is 1.
            errormess = string.Empty;
            try
            {
                StringBuilder csoportosutalas = new StringBuilder();

                int i = 0;

                foreach (CsoportosLetiltasUtalasAdat d in utallist)
                {

                    i++;


                    string dolgszamla = d.JogosultSzamla.Replace("-", "").PadRight(24, '0').Substring(0, 24); // mindenképp legyen 24 karakteren
                    string kozlemnyrovid = d.Kozlemeny.Trim().PadLeft(54, ' ').Substring(0, 54);
                    string adat3 =
                        "#HU#DFT#" + m_TerhDatum.Value.ToString("yyyyMMdd") + "####GT#HUF#" +
                        d.UtalandoOsszeg.ToString("#0").Trim() + "##" +
                        m_UcsopRecord.CitiDirectBankszam + "#############" +
                        DateTime.Today.ToString("MMdd") + i.ToString().Trim().PadLeft(6, '0') +
                        "###################" +
                        dolgszamla.Substring(8, 16) + "#" +
                        d.JogosultNev.Trim().PadLeft(32, ' ').Substring(0, 32).Trim() + "######" +
                        dolgszamla.Substring(0, 8) + "#####################" +
                        kozlemnyrovid.Substring(0, 27).Trim() + "#" +
                        kozlemnyrovid.Substring(27, 27).Trim() + "###" +
                        m_UcsopRecord.KezdAzon.Trim() + "#MUN#" +
                        DateTime.Today.ToString("MMdd") + i.ToString().Trim().PadLeft(6, '0') +
                        "################";

                    csoportosutalas.AppendLine(adat3);





                    // The fee line uses the fee beneficiary's account, name and communication and
                    // increments the same counter, so references stay unique within the file.
                    if (d.KellbehajtasiJutalek == 1)
                    {
                        i++;


                        dolgszamla =
                            d.BehajtasiJogosultSzamla.Replace("-", "").PadRight(24, '0')
                                .Substring(0, 24); // mindenképp legyen 24 karakteren
                        kozlemnyrovid = d.BehajtasiKozlemeny.Trim().PadLeft(54, ' ').Substring(0, 54);
                        adat3 =
                            "#HU#DFT#" + m_TerhDatum.Value.ToString("yyyyMMdd") + "####GT#HUF#" +
                            d.UtalandoBehajtasiJutalek.ToString("#0").Trim() + "##" +
                            m_UcsopRecord.CitiDirectBankszam + "#############" +
                            DateTime.Today.ToString("MMdd") + i.ToString().Trim().PadLeft(6, '0') +
                            "###################" +
                            dolgszamla.Substring(8, 16) + "#" +
                            d.BehajtasiJogosultNev.Trim().PadLeft(32, ' ').Substring(0, 32).Trim() + "######" +
                            dolgszamla.Substring(0, 8) + "#####################" +
                            kozlemnyrovid.Substring(0, 27).Trim() + "#" +
                            kozlemnyrovid.Substring(27, 27).Trim() + "###" +
                            m_UcsopRecord.KezdAzon.Trim() + "#MUN#" +
                            DateTime.Today.ToString("MMdd") + i.ToString().Trim().PadLeft(6, '0') +
                            "################";

                        csoportosutalas.AppendLine(adat3);
                    }
                }


                using (StreamWriter outputFile = new StreamWriter(LetiltFeladFileName,
                false, Encoding.GetEncoding(1250)))
                {
                    outputFile.Write(csoportosutalas.ToString());
                }


                return true;
            }
            catch (Exception ee)
            {
                errormess = ee.Message.ToString();
                return false;
            }



        }

        public bool CitiDirectJarulekIr(List<EditableUtalandoRecord> utallist, ref string errormess)
        {
            // Format-4 contribution file; only records marked to be paid with a positive amount
            // are written, and only they advance the counter.
            errormess = string.Empty;
            try
            {
                StringBuilder csoportosutalas = new StringBuilder();

                int i = 0;

                foreach (EditableUtalandoRecord d in utallist)
                {
                    if (d.Felad && d.Utalando > 0)
                    {

                        i++;


                        string dolgszamla = d.UtalandoSzamla.Replace("-", "").PadRight(24, '0')
                            .Substring(0, 24); // mindenképp legyen 24 karakteren
                        string kozlemnyrovid = d.UtalandoKozlemeny.Trim().PadLeft(54, ' ').Substring(0, 54);
                        string adat3 =
                            "#HU#DFT#" + m_TerhDatum.Value.ToString("yyyyMMdd") + "####GT#HUF#" +
                            d.Utalando.ToString("#0").Trim() + "##" +
                            m_UcsopRecord.CitiDirectBankszam + "#############" +
                            DateTime.Today.ToString("MMdd") + i.ToString().Trim().PadLeft(6, '0') +
                            "###################" +
                            dolgszamla.Substring(8, 16) + "#" +
                            d.UtalandoKedvezmenyezett.Trim().PadLeft(32, ' ').Substring(0, 32).Trim() + "######" +
                            dolgszamla.Substring(0, 8) + "#####################" +
                            kozlemnyrovid.Substring(0, 27).Trim() + "#" +
                            kozlemnyrovid.Substring(27, 27).Trim() + "###" +
                            m_UcsopRecord.KezdAzon.Trim() + "#MUN#" +
                            DateTime.Today.ToString("MMdd") + i.ToString().Trim().PadLeft(6, '0') +
                            "################";

                        csoportosutalas.AppendLine(adat3);
                    }

                }


                using (StreamWriter outputFile = new StreamWriter(JarulekFeladFileName,
                false, Encoding.GetEncoding(1250)))
                {
                    outputFile.Write(csoportosutalas.ToString());
                }


                return true;
            }
            catch (Exception ee)
            {
                errormess = ee.Message.ToString();
                return false;
            }



        }

        #region XML
        /// <summary>
        /// Writes the XML export from a separate query that keeps header date, employment id and
        /// charge code per row. It writes only employees whose employment id equals the company's
        /// configured value, and nests their amounts by tax number and payroll date.
        /// </summary>
        public bool XmlIr(List<int> kivalszervek, ref string errormess)
        {

            try
            {
                List<CsoportosUtalasAdat> utallist;

                if (m_Kijelolt == 2)
                {
                    // This query differs from the wage fetch in its flags and takes the group's
                    // charge code and the configured employment id. Errors reach the caller
                    // through errormess.
                    utallist =
                        dbclient.GetCsoportosUtalasAdat(m_UcsopKod, m_Kijelolt, kivalszervek, m_Interv1.Value,
                            m_Interv2.Value, true, m_UcsopRecord.UtalandoJogcim, false, prgvar.CegAltPar.CsoportosUtalasXMLAlkmod, ref errormess);
                }
                else if (m_Kijelolt == 1)
                {
                    utallist =
                        dbclient.GetCsoportosUtalasAdat(m_UcsopKod, m_Kijelolt, KijeloltDolgkodok, m_Interv1.Value,
                            m_Interv2.Value, true, m_UcsopRecord.UtalandoJogcim, false, prgvar.CegAltPar.CsoportosUtalasXMLAlkmod, ref errormess);

                }
                else
                {
                    utallist =
                        dbclient.GetCsoportosUtalasAdat(m_UcsopKod, m_Kijelolt, KijeloltDolgkodok, m_Interv1.Value,
                            m_Interv2.Value, true, m_UcsopRecord.UtalandoJogcim, false, prgvar.CegAltPar.CsoportosUtalasXMLAlkmod, ref errormess);
                }

                // Root element with the group's company name, the configured employment id and
                // today's date as attributes; employees go under a single "dolgozok" element.
                XmlDocument doc = new XmlDocument();

                XmlNode giro3ber = doc.CreateElement("berExport");

                XmlAttribute attr = doc.CreateAttribute("cegnev");
                attr.Value = m_UcsopRecord.KezdCegnev;
                giro3ber.Attributes.Append(attr);

                XmlAttribute attr2 = doc.CreateAttribute("alkmod");
                attr2.Value = prgvar.CegAltPar.CsoportosUtalasXMLAlkmod;
                giro3ber.Attributes.Append(attr2);

                XmlAttribute attr3 = doc.CreateAttribute("gdat");
                attr3.Value = DateTime.Today.ToString("yyyy-MM-dd");
                giro3ber.Attributes.Append(attr3);

                doc.AppendChild(giro3ber);

                XmlNode dbk = doc.CreateElement("dolgozok");

                giro3ber.AppendChild(dbk);

                int i = 0;

                // Walks the rows once with a shared index. Consecutive rows with the same tax
                // number and payroll date form one "dolg" element with one "s" child per row.
                // Example: rows (A,d1),(A,d1),(B,d1) give an A element with two children and a B
                // element with one.
                while (i < utallist.Count)
                {
                    CsoportosUtalasAdat bkadat = utallist.ElementAt(i);

                    string adoszam = bkadat.Adoszam;
                    DateTime szamdat = bkadat.FejDatum.Value;
                    // Rows of another employment id are skipped one at a time. Once a group has
                    // started, its following rows are compared by tax number and date only. Rows
                    // of one key that are not adjacent produce separate elements.
                    if (bkadat.AlkAzon == prgvar.CegAltPar.CsoportosUtalasXMLAlkmod)
                    {
                        XmlNode dbjelv = doc.CreateElement("dolg");
                        XmlAttribute attradosz = doc.CreateAttribute("adoaz");
                        attradosz.Value = bkadat.Adoszam;
                        dbjelv.Attributes.Append(attradosz);

                        XmlAttribute attrszamdat = doc.CreateAttribute("szdat");
                        attrszamdat.Value = bkadat.FejDatum.Value.ToString("yyyy-MM-dd");
                        dbjelv.Attributes.Append(attrszamdat);

                        XmlNode szadat = doc.CreateElement("szadat");

                        // ugyanazon adószámhoz és számfejtési dátumhoz tartozó sorok összegyűjtése

                        while (adoszam == bkadat.Adoszam && bkadat.FejDatum == szamdat && i < utallist.Count)
                        {
                            // Each "s" element holds the amount with no decimals and its charge
                            // code in the "jc" attribute.
                            XmlNode jog = doc.CreateElement("s");
                            XmlAttribute attrjogc = doc.CreateAttribute("jc");
                            attrjogc.Value = bkadat.Jogcimkod;

                            jog.InnerText = bkadat.Ertek.ToString("#0");

                            jog.Attributes.Append(attrjogc);

                            szadat.AppendChild(jog);
                            i++;

                            if (i < utallist.Count)
                                bkadat = utallist.ElementAt(i);

                        }

                        dbjelv.AppendChild(szadat);

                        dbk.AppendChild(dbjelv);
                    }
                    else
                        i++;
                }


                // The export overwrites XmlName and is written as UTF-8.
                using (TextWriter writer = new StreamWriter(XmlName, false,
                    Encoding.UTF8))
                {
                    doc.Save(writer);
                }

                return true;
            }
            catch (Exception ee)
            {
                errormess = ee.Message.ToString();
                return false;
            }

        }
        #endregion

        /// <summary>
        /// Hiba ellenőrző részek
        /// </summary>
        /// <param name="csutlist"></param>
        /// <param name="hibauzenetek"></param>
        /// <returns></returns>
        public bool Ellenorzes(List<CsoportosUtalasAdat> csutlist, ref List<string> hibauzenetek)
        {
            // Checks wage rows and adds one line per problem, prefixed with the employee's name.
            // The account must be present, must not consist only of dashes or spaces, and must
            // pass SzamellClass.GiroEll; the beneficiary must be present. It returns false if any
            // row fails.
            bool ok = true;


            foreach (CsoportosUtalasAdat d in csutlist)
            {
                string nev = (string.IsNullOrEmpty(d.DTitulus) ? "" : d.DTitulus) + (string.IsNullOrEmpty(d.Vezeteknev) ? "" : " " + d.Vezeteknev) + (string.IsNullOrEmpty(d.Utonev1) ? "" : " " + d.Utonev1) + (string.IsNullOrEmpty(d.Utonev2) ? "" : " " + d.Utonev2);
                nev = nev.Trim();

                if (string.IsNullOrWhiteSpace(d.DolgBankszam))
                {
                    hibauzenetek.Add(nev + ": nincs kitöltve a bankszámlaszám");
                    ok = false;
                }
                else
                {
                    // Example: "--------" is not blank, but after removing dashes it is, so it is
                    // reported as missing rather than invalid.
                    string kivbankszam = d.DolgBankszam.Replace("-", "").Trim();
                    if (string.IsNullOrWhiteSpace(kivbankszam))
                    {
                        hibauzenetek.Add(nev + ": nincs kitöltve a bankszámlaszám");
                        ok = false;
                    }
                    else
                    if (!SzamellClass.GiroEll(d.DolgBankszam))
                    {
                        hibauzenetek.Add(nev + ": hibás a bankszámlaszám");
                        ok = false;
                    }
                }
                if (string.IsNullOrWhiteSpace(d.Kedvezmenyezett))
                {
                    hibauzenetek.Add(nev + ": nincs kitöltve a kedvezményezett neve ");
                    ok = false;
                }
            }
            return ok;
        }

        public bool LakhatasiEllenorzes(List<CsoportosLakhatasiUtalasAdat> csutlist, ref List<string> hibauzenetek)
        {
            // The same checks for Lakhatasi rows, with messages prefixed by the employee and
            // housing names.
            bool ok = true;


            foreach (CsoportosLakhatasiUtalasAdat d in csutlist)
            {


                if (string.IsNullOrWhiteSpace(d.Szamlaszam))
                {
                    hibauzenetek.Add(d.DolgozoNev+" "+d.LakhatasNev + ": nincs kitöltve a számlaszám");
                    ok = false;
                }
                else
                {
                    string kivbankszam = d.Szamlaszam.Replace("-", "").Trim();
                    if (string.IsNullOrWhiteSpace(kivbankszam))
                    {
                        hibauzenetek.Add(d.DolgozoNev + " " + d.LakhatasNev + ": nincs kitöltve a számlaszám");
                        ok = false;
                    }
                    else
                    if (!SzamellClass.GiroEll(d.Szamlaszam))
                    {
                        hibauzenetek.Add(d.DolgozoNev + " " + d.LakhatasNev + ": hibás a számlaszám");
                        ok = false;
                    }
                }
                if (string.IsNullOrWhiteSpace(d.Kedvezmenyezett))
                {
                    hibauzenetek.Add(d.DolgozoNev + " " + d.LakhatasNev + ": nincs kitöltve a kedvezményezett neve ");
                    ok = false;
                }
            }
            return ok;
        }

        public bool SzepKartyaEllenorzes(List<CsoportosSzepKartyaUtalasAdat> csutlist, ref List<string> hibauzenetek)
        {
            // The same checks for SzepKartya rows. The messages name the sub-account label set in
            // ButtonIndit_Click, so the check must run after that label is assigned.
            bool ok = true;


            foreach (CsoportosSzepKartyaUtalasAdat d in csutlist)
            {
                

                if (string.IsNullOrWhiteSpace(d.Szamlaszam))
                {
                    hibauzenetek.Add(d.DolgozoNev  + ": nincs kitöltve a "+d.SzepKartyaTipusNev);
                    ok = false;
                }
                else
                {
                    string kivbankszam = d.Szamlaszam.Replace("-", "").Trim();
                    if (string.IsNullOrWhiteSpace(kivbankszam))
                    {
                        hibauzenetek.Add(d.DolgozoNev + ": nincs kitöltve a " + d.SzepKartyaTipusNev);
                        ok = false;
                    }
                    else
                    if (!SzamellClass.GiroEll(d.Szamlaszam))
                    {
                        hibauzenetek.Add(d.DolgozoNev + ": hibás a " + d.SzepKartyaTipusNev);
                        ok = false;
                    }
                }
                if (string.IsNullOrWhiteSpace(d.Kedvezmenyezett))
                {
                    hibauzenetek.Add(d.DolgozoNev + ": nincs kitöltve a " + d.SzepKartyaTipusNev+" kedvezményezett neve ");
                    ok = false;
                }
            }
            return ok;
        }


        public bool LetiltasEllenorzes(List<CsoportosLetiltasUtalasAdat> csutlist, ref List<string> hibauzenetek)
        {
            // The same checks for the beneficiary of each garnishment row. Rows with
            // KellbehajtasiJutalek 1 also need a valid fee beneficiary account and name.
            bool ok = true;


            foreach (CsoportosLetiltasUtalasAdat d in csutlist)
            {
                string nev = (string.IsNullOrEmpty(d.DTitulus) ? "" : d.DTitulus) + (string.IsNullOrEmpty(d.Vezeteknev) ? "" : " " + d.Vezeteknev) + (string.IsNullOrEmpty(d.Utonev1) ? "" : " " + d.Utonev1) + (string.IsNullOrEmpty(d.Utonev2) ? "" : " " + d.Utonev2);
                nev = nev.Trim();
                // The prefix adds the garnishment name and its Felbontasnev, so lines for
                // different garnishments of one employee can be told apart.
                nev = nev + " " + d.LetiltasNev.Trim() + " / "+d.Felbontasnev;

                if (string.IsNullOrWhiteSpace(d.JogosultSzamla))
                {
                    hibauzenetek.Add(nev + ": nincs kitöltve a jogosult bankszámlaszáma");
                    ok = false;
                }
                else
                {
                    string kivbankszam = d.JogosultSzamla.Replace("-", "").Trim();
                    if (string.IsNullOrWhiteSpace(kivbankszam))
                    {
                        hibauzenetek.Add(nev + ": nincs kitöltve a jogosult bankszámlaszáma");
                        ok = false;
                    }
                    else
                    if (!SzamellClass.GiroEll(d.JogosultSzamla))
                    {
                        hibauzenetek.Add(nev + ": hibás a jogosult bankszámlaszáma");
                        ok = false;
                    }
                }
                if (string.IsNullOrWhiteSpace(d.JogosultNev))
                {
                    hibauzenetek.Add(nev + ": nincs kitöltve a jogosult neve ");
                    ok = false;
                }

                // Letiltás behajtási jutalék
                if (d.KellbehajtasiJutalek == 1)
                {
                    // Fee beneficiary checks follow the same three steps: missing, only dashes,
                    // then GiroEll.
                    if (string.IsNullOrWhiteSpace(d.BehajtasiJogosultSzamla))
                    {
                        hibauzenetek.Add(nev + ": nincs kitöltve a behajtási jutalék jogosultjának bankszámlaszáma");
                        ok = false;
                    }
                    else
                    {
                        string kivbankszam = d.BehajtasiJogosultSzamla.Replace("-", "").Trim();
                        if (string.IsNullOrWhiteSpace(kivbankszam))
                        {
                            hibauzenetek.Add(nev + ": nincs kitöltve a behajtási jutalék jogosultának bankszámlaszáma");
                            ok = false;
                        }
                        else
                        if (!SzamellClass.GiroEll(d.BehajtasiJogosultSzamla))
                        {
                            hibauzenetek.Add(nev + ": hibás a behajtási jutalék jogosultjának bankszámlaszáma");
                            ok = false;
                        }
                    }
                    if (string.IsNullOrWhiteSpace(d.BehajtasiJogosultNev))
                    {
                        hibauzenetek.Add(nev + ": nincs kitöltve a behajtási jutalék jogosultjának neve ");
                        ok = false;
                    }
                }
            }
            return ok;
        }

       

        /// <summary>
        /// Raised by the bound controls for each added or removed validation error. The counter
        /// goes up on Added and down otherwise, and Indithat is announced so a bound start button
        /// can enable or disable itself.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Indithat"));


        }

        public bool Indithat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }


        /// <summary>
        /// IDataErrorInfo lookup used by WPF validation: it returns the rule message for the named
        /// property, or null when the value passes or the property has no rule.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return this.IsValid(propertyName);
            }
        }

        /// <summary>
        /// Runs each rule in turn and is true only when none returns a message; the &amp;&amp;
        /// chain stops at the first failing rule.
        /// </summary>
        public bool IsValid()
        {
            return
                string.IsNullOrEmpty(this.IsValid("UcsopNev")) &&
                string.IsNullOrEmpty(this.IsValid("TerhDatum")) &&
                string.IsNullOrEmpty(this.IsValid("JovairDatum")) &&
                string.IsNullOrEmpty(this.IsValid("Interv1")) &&
                string.IsNullOrEmpty(this.IsValid("Interv2")) &&

                string.IsNullOrEmpty(this.IsValid("FeladFileName")) &&
                string.IsNullOrEmpty(this.IsValid("XmlName")) &&
                string.IsNullOrEmpty(this.IsValid("LetiltFeladFileName")) &&
                string.IsNullOrEmpty(this.IsValid("JarulekFeladFileName")) &&
                string.IsNullOrEmpty(this.IsValid("SzepKartyaFeladFileName")) &&
                string.IsNullOrEmpty(this.IsValid("LakhatasFeladFileName")) 
                    ;
        }

        /// <summary>
        /// One rule per property name. Data access is used only for the group rule, which also asks
        /// the database whether the group code exists.
        /// </summary>
        string IsValid(string propertyName)
        {

            string validationResult = null;
            switch (propertyName)
            {
                case "Ucsopnev":
                    if (string.IsNullOrWhiteSpace(UcsopNev))
                    {
                        validationResult = "Az utalás csoportot kötelező megadni!";
                    }
                    else
                    if (!dbclient.UcsopExists(m_UcsopKod))
                    {
                        validationResult = "Nem létező utalás csoportot adott meg!";
                    }
                    break;
                case "JovairDatum":
                    if (!JovairDatum.HasValue)
                    {
                        validationResult = "A jóváírás dátumát kötelező megadni!";
                    }
                    break;
                case "TerhDatum":
                    if (!TerhDatum.HasValue)
                    {
                        validationResult = "A terhelés dátumát kötelező megadni!";
                    }
                    else
                    if (m_UcsopRecord.FeladFormatum == 3 && JovairDatum.HasValue && TerhDatum < DateTime.Today.AddDays(1))
                    {
                        validationResult =
                            "A terhelés dátuma OTP Elektra feladás esetén legkorábbi dátum a feladást követő nap lehet!";


                    }
                    break;
                
                case "Interv1":
                    if (!Interv1.HasValue)
                    {
                        validationResult = "A számfejtés intervallum kezdetét kötelező megadni!";
                    }
                    else
                        if (Interv2.HasValue && Interv1 > Interv2)
                    {
                        validationResult = "Számfejtés intervallum kezdeti dátumának kisebbnek kell lenni, mint a végének!";
                    }
                    break;
                case "Interv2":
                    if (!Interv2.HasValue)
                    {
                        validationResult = "A számfejtés intervallum végét kötelező megadni!";
                    }
                    else
                    if (Interv1.HasValue && Interv1 > Interv2)
 
                    {
                        validationResult = "Számfejtés intervallum kezdeti dátumának kisebbnek kell lenni, mint a végének!";
                    }


                    break;
                // The five file-name rules apply only while files are created and that kind is
                // enabled. Example: a blank wage path with BerekUtalasa off is accepted.
                case "FeladFileName":
                    if (UtalasFajlLetrehoz)
                    {
                        if (string.IsNullOrWhiteSpace(FeladFileName) && BerekUtalasa)
                        {
                            validationResult = "Generálandó fájl nevét kötelező megadni!";
                        }
                    }
                    break;
                case "LetiltFeladFileName":
                    if (UtalasFajlLetrehoz)
                    {
                        if (string.IsNullOrWhiteSpace(LetiltFeladFileName) && LetiltasokUtalasa)
                        {
                            validationResult = "Generálandó fájl nevét kötelező megadni!";
                        }
                    }
                    break;
                case "JarulekFeladFileName":
                    if (UtalasFajlLetrehoz)
                    {
                        if (string.IsNullOrWhiteSpace(JarulekFeladFileName) && JarulekokUtalasa)
                        {
                            validationResult = "Generálandó fájl nevét kötelező megadni!";
                        }
                    }
                    break;
                case "SzepKartyaFeladFileName":
                    if (UtalasFajlLetrehoz)
                    {
                        if (string.IsNullOrWhiteSpace(SzepKartyaFeladFileName) && SzepKartyakUtalasa)
                        {
                            validationResult = "Generálandó fájl nevét kötelező megadni!";
                        }
                    }
                    break;
                case "LakhatasFeladFileName":
                    if (UtalasFajlLetrehoz)
                    {
                        if (string.IsNullOrWhiteSpace(LakhatasiFeladFileName) && LakhatasiUtalasa)
                        {
                            validationResult = "Generálandó fájl nevét kötelező megadni!";
                        }
                    }
                    break;

                // The XML path is required only when the company switch is on, regardless of
                // UtalasFajlLetrehoz.
                case "XmlName":
                    if (prgvar.CegAltPar.CsoportosUtalasXML == 1)
                    {
                        if (string.IsNullOrWhiteSpace(XmlName))
                        {
                            validationResult = "Létrehozandó xml fájl nevét kötelező megadni!";
                        }
                    }
                    break;
                default:
                    break;
            }

            return validationResult;
        }
        /// <summary>
        /// No object-level error text; every message comes from the property indexer.
        /// </summary>
        public string Error
        {
            get { return null; }
        }


        /// <summary>
        /// Opens the employee picker modally with the current selection list; the Closed handler
        /// reads the marks back.
        /// </summary>
        private void ButtonDolgKijelol_Click(object sender, RoutedEventArgs e)
        {
            DolgozoKijelolPopup wind = new DolgozoKijelolPopup(dbclient, KijeloltDolgkodok);

            wind.Owner = Window.GetWindow(this);
            wind.WindowTitle = "Dolgozók kijelölése";


            wind.Closed +=dolgkijel_Closed;
            wind.ShowDialog();

        }

        /// <summary>
        /// Rebuilds the chosen employee codes from the picker's records, however the window was
        /// closed. The list is cleared and refilled in place, so every reference to it sees the new
        /// selection.
        /// </summary>
        private void dolgkijel_Closed(object sender, EventArgs e)
        {
            DolgozoKijelolPopup wind = sender as DolgozoKijelolPopup;

            if (wind != null)
            {
                KijeloltDolgkodok.Clear();

                foreach (MarkableDolgozoRecord d in wind.DolgozoRecords)
                {
                    if (d.DolgozoHozzarendelt)
                        KijeloltDolgkodok.Add(d.DolgKod);
                }

              

            }
        }

     

    }
}
