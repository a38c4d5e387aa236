/*
 * Holds the program-wide state of the application as static members of one partial class: the open
 * company and current user, connection strings, licence dates, workstation directories, XML file
 * names, lookup collections and display brushes. Most members are static fields exposed through
 * plain get/set properties, so every part of the program reads and changes the same values.
 * Programvaltozokalapraallit returns the session to a demo state with no company open. ParamsRead
 * loads workstation settings through munk_par and creates the list folders, adding the company and
 * user subfolders only once Cegnyitasbolcegadat is set. Static helpers resolve program and data
 * paths, open CSV, PDF and image files, and check user rights through JogaVan.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using berdotnet.tools;
using Microsoft.Win32;

namespace berdotnet
{
    public partial class prgvar
    {
        public static string[] REGKOD = { "MINOVEL_00000", "MINOVEL_00001", "MINOVEL_00002", "MINOVEL_00003", "MINOVEL_00004", "MINOVEL_00005", "MINOVEL_00006", "MINOVEL_00007", "MINOVEL_00008", "MINOVEL_00009", "MINOVEL_00010", "MINOVEL_00011", "MINOVEL_00012", "MINOVEL_00013", "MINOVEL_00014", "MINOVEL_00015", "MINOVEL_00016", "MINOVEL_00017", "MINOVEL_00018", "MINOVEL_00019", "MINOVEL_00020", "MINOVEL_00021", "MINOVEL_00022", "MINOVEL_00023", "MINOVEL_00024", "MINOVEL_00025", "MINOVEL_00026", "MINOVEL_00027", "MINOVEL_00028" };
        public static int[] REGPRGKOD = { 1, 16, 17, 14, 3, 23, 2, 29, 2001, 2002, 4, 8, 18, 25, 19, 30, 34, 24, 20, 13, 26, 33, 31, 28, 36, 37, 39, 35, 7, 17 };
        /// <summary>
        /// CegXmlPath looks for this file name in the per-user local application data folder to
        /// decide whether that folder or the program folder holds the company XML files.
        /// </summary>
        public static string naplocegekxmlfile = "cegparameterek.xml";
        public static string feladatcegekxmlfile = "feladatoslistaparameterek.xml";
        public static string naploinfkozosxmlfile = "naploinfo.xml";
        public static string naploinfnavxmlfile = "berdotinfo.xml";
        public static string naploinfidoimportxmlfile = "idoadatimportlastevents.xml";
        public static string naploinfidoegyediimportxmlfile = "idoadatfileimportlastevents.xml";
        public static string naploinfebevimportxmlfile = "elnekulatoimportlastevents.xml";
        public static string KozosDbNev = "BerKozosDB";
        public static string MinovelBerExportXmlNev = "MinovelBerExport.xml";
        public static string MinovelBerExportKonyvtar = "MinovelBerExportOutput";
        public static string BerAlapParamNev = "AlkalmazottParameterXmlTablazat";
        public static string BerEvesParamNev = "AlkalmazottParameterEvesXmlTablazat9999";
        public static string BerANYKParamNev = "AlkalmazottANYKParameterXmlTablazat9999";
        public static string BerListaParamNev = "BekerendoListaParameterek9999";
        public static string XlsPass = "XLS_PASSWORD_PLACEHOLDER";
        public static string ZipPass = "ZIP_PASSWORD_PLACEHOLDER";
        public static string PassPass = "PASS_PASSWORD_PLACEHOLDER";
        public static string IdoPass = "IDO_PASSWORD_PLACEHOLDER";
        /// <summary>
        /// Backing field for the Instance property. It stays null until Instance is first read.
        /// </summary>
        static prgvar instance = null;
        public static string Guidk;

        public static string UtalandoJogcim;
        public static string KozteherJogcim;
        public static string KifizetettNettoJogcim;
        public static string SzabadsagMegvaltasJogcim;
        public static string SzabadsagTullepesJogcim;
        public static string NormativaSzakkepzesiElterJogcim;
        public static string NormativaTanuloElterJogcim;

        public static List<string> FelhSzabtipKodok;
        public static List<string> OsszevonandoSzabadsagok;
        public static List<string> TavolletiNoveloNapok;
        public static List<string> TavolletiCsokkentoNapok;
        public static List<string> TavolletiNoveloOrak;
        public static List<string> TavolletiNoveloOrakB;
        public static List<string> TavolletiVasarnapOrak;
        public static List<string> TavolletiVasarnapPotlek;
        public static List<string> TavolletiMuszakEsEjszakaiPotlek;
        public static List<string> TavolletiMuszakEsEjszakaiOrak;
        public static List<string> TavolletiKeszenletiPotlek;
        public static List<string> TavolletiKeszenletiOrak;
        public static string NegyedeventeSzamfejtendo;
        public static string JelszoMailSzoveg;
        public static string EgyeniBerAlkmodok;
        public static string Onkentes_Nyugdij_Munkaltatoi;
        public static string Onkentes_Nyugdij_Egyeni;
        public static string Onkentes_Egeszseg_Munkaltatoi;
        public static string Onkentes_Egeszseg_Egyeni;
        public static string Onkentes_Onsegely_Munkaltatoi;
        public static string Onkentes_Onsegely_Egyeni;
        
        public static int EUValtEv;
        public static string programnev;
        public static DateTime verdate;
        public static string prgver;
        public static string demonev;
        public static string numformat;
        public static string dbformat;
        public static string stringdbformat;
        public static short AlapszabadsagNap;
        public static short BetegszabadsagNap;
        public static short TanuloBetegszabadsagNap;

        public static string NemkellSzabadsagotLetrehozni;

        public static DateTime DemoParameterDatum;

        public static string NavsoftwareId;
        public static string NavsoftwareName;
        public static string NavsoftwareDevContact;
        public static string NavsoftwareDevName;
        public static string NavsoftwareOperation;
        public static string NavMainPrgver;

        public static List<idoszakwidthparams> idoszakok;  // az aktuálisan letároltak

        /// <summary>
        /// Programvaltozokalapraallit resets these three parameter holders member by member rather
        /// than replacing them. They must therefore already hold a value when that reset runs.
        /// </summary>
        static kruser_ber aktuseradat;
        static CegAltParameter cegaltpar;
        static AltalanosParameter altpar;
        /// <summary>
        /// Cleared by Programvaltozokalapraallit. Set from outside through IsOpenCeg.
        /// </summary>
        static bool isOpenCeg=false;              //megnyitva van valamelyik cég ?
        /// <summary>
        /// Set to true by Programvaltozokalapraallit, so a reset session always starts as a demo
        /// until something sets IsDemo to false.
        /// </summary>
        static bool isDemo;
        static bool isMinovels;
        static bool regisztralt;
        /// <summary>
        /// Read and written through Aktidoszak_id and set to 0 on reset. It is kept separately from
        /// the Aktidoszak object below, and nothing here keeps the two in step.
        /// </summary>
        static Int16 aktidoszak_id;               // az óra címének megfelelő id
        public static idoszakwidthparams Aktidoszak;
        /// <summary>
        /// The reset sets this to the demo company name. The company folder under the list
        /// directory is built from Cegnyitasbolcegadat.Nev, not from this field.
        /// </summary>
        static string cegnev;
        static string listarakerulocegnev;
        static bool kellsave;
        /// <summary>
        /// The company data from the last company opening. ParamsRead builds the per-company list
        /// folders only when this is not null, and the reset sets it back to null.
        /// </summary>
        static cegadat cegnyitasbolcegadat;
        /// <summary>
        /// The reset empties all four connection strings to string.Empty, not null. Code that
        /// checks them should therefore test for empty.
        /// </summary>
        static string connectionString;
        static string efconnectionString;
        static string kozosconnectionString;
        static string kozosefconnectionString;

        /// <summary>
        /// Product and licence details. The reset sets the dates to DateTime.MinValue and the code
        /// to 0, so a date comparison against a reset value always finds it earlier than any real
        /// date.
        /// </summary>
        static string termekazonosito;
        static DateTime updatedate;
        static DateTime supportdate;
        static DateTime lejaratdate;
        static UInt16 regkod;

        /// <summary>
        /// Filled by ParamsRead from the workstation parameters TextBoxColor and TextFontColor, as
        /// the raw strings stored there.
        /// </summary>
        static string cc;
        static string fcc;

        /// <summary>
        /// Root of the list output tree. If the workstation parameter is empty, ParamsRead sets it
        /// to a LISTAK folder in the program directory and writes that default back.
        /// </summary>
        static string listaDir;
        /// <summary>
        /// Built by ParamsRead under ListaDir for the open company. Temp is per user id, Kuldott
        /// sits inside the user folder, and Idoadat is shared by the company's users.
        /// </summary>
        public static string ListaDirCeg;
        public static string ListaDirCegTemp;
        public static string ListaDirCegKuldott;
        public static string ListaDirCegIdoadat;

        static string efoDir;

        /// <summary>
        /// ANYKDir and EFODir get no default in ParamsRead, so they stay empty when their
        /// workstation parameters are missing. EBDir falls back to an EBXML folder.
        /// </summary>
        static string anykDir;
        static string ebDir;
        /// <summary>
        /// A value of 1 makes PdfView hand files to an external process. Any other value, including
        /// the 0 used when the parameter does not parse, opens the built-in modal viewer.
        /// </summary>
        static Int16 acrobatKulso = 0;

        /// <summary>
        /// Source of all workstation parameters in ParamsRead. It must be assigned before
        /// ParamsRead is called.
        /// </summary>
        static tools.xml_parameterek munk_par;
        public static int[,] iskvegmegfelel = { {0,0},{1,7},{2,8 },{15,14},{18,17},{20,19},{22,14},{27,26},{20,19},{11,10},{2,18},{18,2} };
        static cbar.regread regisztracio;

        /// <summary>
        /// The rights list that JogaVan scans for users outside group 1. The reset clears it in
        /// place, so it must already exist when the reset runs.
        /// </summary>
        static List<UserJog> userjogok;
        #region Color változók felsorolása, inicializálása

        public static SolidColorBrush MunkanapSzin;
        public static SolidColorBrush PihenonapSzin;
        public static SolidColorBrush MunkaszunetinapSzin;
        public static SolidColorBrush SzabadnapSzin;
        public static SolidColorBrush KiesoidoSzin;
        public static SolidColorBrush SzabadsagSzin;
        public static SolidColorBrush FizetettTavolletSzin;
        public static SolidColorBrush NemdolgozikSzin;
        public static SolidColorBrush BetegSzabadsagSzin;
        public static SolidColorBrush IskolaSzin;
        public static SolidColorBrush IskolaSzunetSzin;
        public static SolidColorBrush GyakorlatUnnepSzin;
        public static SolidColorBrush KikuldetesSzin;
        public static SolidColorBrush HomeOfficeSzin;
        public static SolidColorBrush KijeloltHatterszin;
        public static SolidColorBrush FeherHatterszin;

        #endregion

        #region ObservableColletion<KodTablaClass> úthoz/visszatéréshez

                static ObservableCollection<KodTablaClass> m_NapTipus; 
                static ObservableCollection<KodTablaClass> m_NapTipusRovid;
                static ObservableCollection<KodTablaClass> m_IdoadatNapTipus;
                static ObservableCollection<KodTablaClass> m_IdoadatNapTipusX;
                static ObservableCollection<KodTablaClass> m_IdoadatNapTipusBeosztas; 
                static ObservableCollection<KodTablaClass> m_IdoadatNapTipusRovidBeosztas;
                static ObservableCollection<KodTablaClass> m_IdoadatNapTipusRovid;
                static ObservableCollection<KodTablaClass> m_IdoadatNapTipusRovidX;
                static ObservableCollection<KodTablaClass> m_IdoadatNapTipusRovid_Import;
                static ObservableCollection<KodTablaClass> m_Honapok;
                static ObservableCollection<KodTablaClass> m_RovidNapnevek;
                static ObservableCollection<KodTablaClass> m_Napnevek;
                static ObservableCollection<KodTablaClass> m_SzfejModTipus;
                static ObservableCollection<KodTablaClass> m_SzfejHibaTipus;
                static ObservableCollection<KedvezKodTablaClass> m_KedvezTipus;
                static ObservableCollection<KodTablaClass> m_LakhatasTipusok;
                static ObservableCollection<KodTablaClass> m_CegAdozTipus;
                static List<NegyedevAdat> m_Negyedevek;
                static List<NegyedevAdat> m_Felevek;
                static ObservableCollection<KodTablaClass> m_AdoBevallTipus;
                static ObservableCollection<KodTablaClass> m_UtalGyakok;
                static ObservableCollection<KodTablaClass> m_NyomtGyakok;
                static ObservableCollection<KodTablaClass> m_NemRendszeresOepKodok;
                static List<ListaParamTipus> m_BekerendoListaParameterek;
                static ObservableCollection<KodTablaClass> m_SzakkepzesiMunkaszerzodesTipusok;
                static ObservableCollection<KodTablaClass> m_AlkmodSzuresek;
                static ObservableCollection<KodTablaClass> m_LetszamAlkmodSzuresek;
                static ObservableCollection<KodTablaClass> m_DolgozoSzuresek;
                static ObservableCollection<KodTablaClass> m_TanuloSzuresek; 
                static ObservableCollection<KodTablaClass> m_DolgozoIdokeretSzuresek;
                static ObservableCollection<KodTablaClass> m_DolgAlkSzuresek;
                static ObservableCollection<KodTablaClass> m_DolgAlkSzuresekTavolletihez;
                static ObservableCollection<KodTablaClass> m_DolgAlkSzuresekIdoadatImporthoz;

                static ObservableCollection<KodTablaClass> m_TavolletiListaSorrendek;
                static ObservableCollection<KodTablaClass> m_TermSzemelySzuresek;
                static ObservableCollection<KodTablaClass> m_KiesoidoSzuresek;
                static ObservableCollection<KodTablaClass> m_KedvezSzuresek;
                static ObservableCollection<KodTablaClass> m_KedvezSorrendek;
                static ObservableCollection<KodTablaClass> m_SzabtipSzuresek ;
                static ObservableCollection<KodTablaClass> m_OutputFormatumok ;
                static ObservableCollection<KodTablaClass> m_OutputFormatumokBovebb;
                static ObservableCollection<KodTablaClass> m_OutputFormatumokSzukebb;
                static ObservableCollection<KodTablaClass> m_JarasSzuresek;
                static ObservableCollection<KodTablaClass> m_IdoadatOutputok;
                static ObservableCollection<KodTablaClass> m_ListaFormatumok;
                static ObservableCollection<KodTablaClass> m_EgyszerusitetFoglListaTipusok;
                static ObservableCollection<KodTablaClass> m_SzabadsagListaTipusok;
                static ObservableCollection<KodTablaClass> m_FizbizListaTipusok;
                static ObservableCollection<KodTablaClass> m_FizbizJogcimForrasok;
                static ObservableCollection<KodTablaClass> m_ListaOsszesit;
                static ObservableCollection<KodTablaClass> m_MunkaszamKartonBontasok;
                static ObservableCollection<KodTablaClass> m_ListaFajtak;
                static ObservableCollection<KodTablaClass> m_KartonBontasok;
                static ObservableCollection<KodTablaClass> m_TablazatBontasok;
                static ObservableCollection<KodTablaClass> m_FogadoProgramok;
                static ObservableCollection<KodTablaClass> m_KonyvelesFeladasSzervSzures;
                static ObservableCollection<KodTablaClass> m_CsoportosSzamfejtesTipusok;
                static ObservableCollection<KodTablaStringClass> m_EFOJelleg;
                static ObservableCollection<KodTablaStringClass> m_EgyszeruFoglJelleg;
                static ObservableCollection<KodTablaClass> m_IdoadatLetrehozFajtak;
                static ObservableCollection<KodTablaClass> m_BesorolasiBerTipusok;
                static ObservableCollection<KodTablaClass> m_JogcimSzuresekBovitett;
                static ObservableCollection<KodTablaClass> m_JogcimSzuresek;
                static ObservableCollection<KodTablaClass> m_LetiltasIdoszakos;
                static ObservableCollection<KodTablaClass> m_LetiltasFixSzaz;
                static ObservableCollection<KodTablaClass> m_FoglalkoztatasFormaja;
                static ObservableCollection<KodTablaClass> m_FoglalkoztatasFormaja19;
                static ObservableCollection<KodTablaClass> m_MunkaszerzodesTipusa;
                static ObservableCollection<KodTablaClass> m_SzakkepesitesSzintje;
                static ObservableCollection<KodTablaClass> m_NemTipus;
                static ObservableCollection<KodTablaClass> m_EtkezesiIdok;
                static ObservableCollection<KodTablaClass> m_IgenNem;
                static ObservableCollection<KodTablaClass> m_OnkentesTipusok;
                static ObservableCollection<KodTablaClass> m_OnkentesSzuresek;
                static ObservableCollection<KodTablaClass> m_MunkaidoTeljesResz;
                static ObservableCollection<KodTablaClass> m_Allasidok;
                static ObservableCollection<KodTablaStringClass> m_KoranaAgazatok;
                static ObservableCollection<KodTablaClass> m_KoranaAgazatok2;
                static ObservableCollection<KodTablaClass> m_TamogatasMegszunOk;
                static ObservableCollection<KodTablaClass> m_MteremtTipusok;
                static ObservableCollection<KodTablaClass> m_DownloadHibak;
                static ObservableCollection<KodTablaClass> m_BelepoAlkalmazasModok;
                static ObservableCollection<KodTablaClass> m_BelepoSzochoKedv;
                static ObservableCollection<KodTablaClass> m_BelepoIskVeg;
                static ObservableCollection<KodTablaClass> m_SzakkJogosTipus;
                static ObservableCollection<KodTablaClass> m_NyugdijasKodok;
                static ObservableCollection<KodTablaClass> m_SZJAKedvezmeny25Alatt;
                static ObservableCollection<KodTablaClass> m_FigyelembevettDatumok;
                static ObservableCollection<KodTablaClassSorrenddel> m_Feladatok;
                static ObservableCollection<KodTablaClass> m_Gyakorisagok;
                static ObservableCollection<KodTablaClass> m_FizikaiSzellemi;
                static ObservableCollection<KodTablaClass> m_EkhoErtekhatarok;
                static ObservableCollection<KodTablaClass> m_Szulo30Igenybeveheto;
                static ObservableCollection<KodTablaClass> m_KoltsElszOnallo;
                static ObservableCollection<KodTablaClass> m_KoltsElszNemOnallo;
                static ObservableCollection<KodTablaClass> m_KoltsElszKulfoldi;
                static ObservableCollection<KodTablaClassErtekkel> m_AtalanyadozoJarulekFizetes;
                static ObservableCollection<KodTablaClass> m_SzamoltRogzitendoTipusok;
                static ObservableCollection<KodTablaClass> m_EB_Igenyelt_Ellatasok;
                static ObservableCollection<KodTablaClass> m_EB_Igenyelt_Ellatasok_Folyamatos;
                static ObservableCollection<KodTablaClass> m_EB_Keresokeptelenseg_Kodok; 
                static ObservableCollection<KodTablaClass> m_EB_BalesetTipusok;
                static ObservableCollection<KodTablaClass> m_EB_BekuldesModok;
                static ObservableCollection<KodTablaClass> m_EB_KerelmezoTipusok;
                static ObservableCollection<KodTablaClass> m_EB_JogviszonyTipusok;
                static ObservableCollection<KodTablaStringClass> m_EB_KormanyHivatalok1;
                static ObservableCollection<KodTablaStringClass> m_EB_KormanyHivatalok2;
               
        #endregion

        #region Idoadat Napok tárolására szolgáló kódok

        /// <summary>
        /// Four rows of sixteen columns. The first row holds the column indexes as strings, "0" to
        /// "15", so a stored code can be matched to its column and read down the other rows.
        /// </summary>
        public static string[,] idokodmegfelel = new string[,]
            {
                {"0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15"},
                {"0", "1Í", "1B", "1Ú", "1K", "2Í", "2B", "2Ú", "3Í", "3B", "3Ú", "4Í", "4B", "5Í", "Sz", "-"},
                {"0", "F", "F", "-", "-", "F", "F", "-", "-", "F", "-", "-", "F", "F", "-", "-"},
                {"0", "B", "", "FE", "", "-", "-", "-", "-", "-", "-", "-", "-", "", "-", "-"}
            };

        #endregion

        /// <summary>
        /// The constructor is public, so Instance is not the only way to create an object. All the
        /// state here is static and shared by every object anyway.
        /// </summary>
        public prgvar()
        {
        }

        /// <summary>
        /// Lazily creates one object on the first read and returns that same object afterwards.
        /// </summary>
        public static prgvar Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new prgvar();
                }
                return instance;
            }
        }

        /// <summary>
        /// Maps false to Collapsed, not Hidden, so a hidden element also gives up its layout space.
        /// </summary>
        public static Visibility BooleanToVisibility(bool value)
        {
            if (value)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Puts the session back into its starting state: no company open, demo mode, not
        /// registered, the period id at 0, the company name set to the demo name, and empty
        /// connection strings, licence data and user identity. It also sets a few company and
        /// general parameters to fixed values. It then clears the rights list, the registered
        /// company name and the stored periods in place. These objects are not recreated here, so
        /// userjogok, regisztracio and idoszakok must already be set before the call.
        /// </summary>
        public static void Programvaltozokalapraallit()
        {
            isOpenCeg = false;
            isDemo = true;
            isMinovels = false;
            regisztralt = false;
            aktidoszak_id = 0;
            cegnev = "Demó cég";
            listarakerulocegnev = string.Empty;
            kellsave = false;
            cegnyitasbolcegadat = null;
            connectionString = string.Empty;
            efconnectionString = string.Empty;
            kozosconnectionString = string.Empty;
            kozosefconnectionString = string.Empty;
            termekazonosito = string.Empty;

            updatedate = DateTime.MinValue;
            supportdate = DateTime.MinValue;
            lejaratdate = DateTime.MinValue;
            regkod = 0;
            aktuseradat.krusernev = string.Empty;
            aktuseradat.kruserid = 0;
            aktuseradat.krusergroupid = 0;
            // Fixed starting values for the company-level options. MunkaszamAtvesz starts at 1
            // while the others start at 0 or empty.
            cegaltpar.MunkaszamAtvesz = 1;
            cegaltpar.CsoportosUtalasXML = 0;
            cegaltpar.CsoportosUtalasXMLAlkmod = string.Empty;
            cegaltpar.RogzitEUOrat = 0;
            cegaltpar.VanDevizasDolgozo = 0;
            // The general parameter SzamfejtIsm starts at 12 after a reset.
            altpar.SzamfejtIsm = 12;
            Userjogok.Clear();
            regisztracio.Reg_ceg = string.Empty;
            idoszakok.Clear();
        }
        public static kruser_ber Aktuseradat
        {
            get { return aktuseradat;}
            set { aktuseradat = value;}
        }
        public static CegAltParameter CegAltPar
        {
            get { return cegaltpar; }
            set { cegaltpar = value; }
        }
        public static AltalanosParameter AltPar
        {
            get { return altpar;}
            set { altpar = value;}
        }

        public static bool IsOpenCeg
        {
            get { return isOpenCeg; }
            set { isOpenCeg = value; }
        }

        public static bool IsDemo
        {
            get { return isDemo; }
            set { isDemo = value; }
        }

        public static bool IsMinovels
        {
            get { return isMinovels; }
            set { isMinovels = value; }
        }

        public static bool Regisztralt
        {
            get { return regisztralt; }
            set { regisztralt = value; }
        }

        public static Int16 Aktidoszak_id
        {
            get { return aktidoszak_id; }
            set { aktidoszak_id = value; }
        }

        public static string Cegnev
        {
            get { return cegnev; }
            set { cegnev = value; }
        }

        public static string Listarakerulocegnev
        {
            get { return listarakerulocegnev; }
            set { listarakerulocegnev = value; }
        }

        public static bool Kellsave
        {
            get { return kellsave; }
            set { kellsave = value; }
        }

        public static cegadat Cegnyitasbolcegadat
        {
            get { return cegnyitasbolcegadat; }
            set { cegnyitasbolcegadat = value; }
        }

        public static string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        public static string EFConnectionString
        {
            get { return efconnectionString; }
            set { efconnectionString = value; }
        }

        public static string KozosConnectionString
        {
            get { return kozosconnectionString; }
            set { kozosconnectionString = value; }
        }

        public static string KozosEFConnectionString
        {
            get { return kozosefconnectionString; }
            set { kozosefconnectionString = value; }
        }

        public static string Termekazonosito
        {
            get { return termekazonosito; }
            set { termekazonosito = value; }
        }
        public static DateTime Updatedate
        {
            get { return updatedate; }
            set { updatedate = value; }
        }
        public static DateTime Supportdate
        {
            get { return supportdate; }
            set { supportdate = value; }
        }
        public static DateTime Lejaratdate
        {
            get { return lejaratdate; }
            set { lejaratdate = value; }
        }

        public static UInt16 Regkod
        {
            get { return regkod; }
            set { regkod = value; }
        }
        public static string Cc
        {
            get { return cc; }
            set { cc = value; }
        }

        public static string Fcc
        {
            get { return fcc; }
            set { fcc = value; }
        }
        public static string ListaDir
        {
            get { return listaDir; }
            set { listaDir = value; }
        }

        public static string EFODir
        {
            get { return efoDir; }
            set { efoDir = value; }
        }
        public static string ANYKDir
        {
            get { return anykDir; }
            set { anykDir = value; }
        }

        public static string EBDir
        {
            get { return ebDir; }
            set { ebDir = value; }
        }

        public static Int16 AcrobatKulso
        {
            get { return acrobatKulso; }
            set { acrobatKulso = value; }
        }

        /// <summary>
        /// Reads each workstation setting through munk_par into the matching property. ListaDir and
        /// EBDir get defaults that are created on disk and saved back to the parameters, so later
        /// runs read the stored path. When a company is open, it then builds the company, user,
        /// sent and time-data folders under ListaDir, creating any that are missing. A second call
        /// only rebuilds paths and skips folders that already exist.
        /// </summary>
        public static void ParamsRead()
        {
            Cc = munk_par.Munkaallomas_Paramread("TextBoxColor");
            Fcc = munk_par.Munkaallomas_Paramread("TextFontColor");
            ListaDir = munk_par.Munkaallomas_Paramread("ListaDir");
            EBDir = munk_par.Munkaallomas_Paramread("EBDir");
            ANYKDir = munk_par.Munkaallomas_Paramread("ANYKDir");
            EFODir = munk_par.Munkaallomas_Paramread("EFODir");
            // A missing or non-numeric Acrobat parameter gives 0, which selects the built-in PDF
            // viewer.
            if (!Int16.TryParse(munk_par.Munkaallomas_Paramread("Acrobat"), out acrobatKulso))
            {
                acrobatKulso = 0;
            }
            // The default is built from AbsPath, which ends in a separator, for example "C:\App\"
            // + "LISTAK". It is then passed through strproc.Teljesutvonal before it is created and
            // stored.
            if (string.IsNullOrEmpty(ListaDir))
            {
                ListaDir = AbsPath() + "LISTAK";
                ListaDir = strproc.Teljesutvonal(ListaDir);
                if (!Directory.Exists(ListaDir)) Directory.CreateDirectory(ListaDir);
                munk_par.Munkaallomas_ParamModi("ListaDir", ListaDir);
            }

            if (string.IsNullOrEmpty(EBDir))
            {
                EBDir = AbsPath() + "EBXML";
                EBDir = strproc.Teljesutvonal(EBDir);
                if (!Directory.Exists(EBDir)) Directory.CreateDirectory(EBDir);
                munk_par.Munkaallomas_ParamModi("EBDir", EBDir);
            }

            // Without an opened company none of the ListaDirCeg paths are set here, so they keep
            // whatever value they had before.
            if (cegnyitasbolcegadat != null)
            {
                // ListaDir is joined directly to the folder name, so the stored path needs a
                // trailing separator. For example, ListaDir "C:\L\", company folder "X" and user
                // id 5 give C:\L\X\, C:\L\X\5\, C:\L\X\5\Kuldott\ and C:\L\X\Idoadat\.
                ListaDirCeg = ListaDir + strproc.CegnevbolKonyvtarnev(cegnyitasbolcegadat.Nev)+"\\";
                if (!Directory.Exists(ListaDirCeg)) Directory.CreateDirectory(ListaDirCeg);

                ListaDirCegTemp = ListaDirCeg + aktuseradat.kruserid.ToString()+"\\";
                if (!Directory.Exists(ListaDirCegTemp)) Directory.CreateDirectory(ListaDirCegTemp);

                ListaDirCegKuldott = ListaDirCegTemp + "Kuldott\\";
                if (!Directory.Exists(ListaDirCegKuldott)) Directory.CreateDirectory(ListaDirCegKuldott);

                ListaDirCegIdoadat = ListaDirCeg+ "Idoadat\\";
                if (!Directory.Exists(ListaDirCegIdoadat)) Directory.CreateDirectory(ListaDirCegIdoadat);
            }
        }

        public static cbar.regread Regisztracio
        {
            get { return regisztracio; }
            set { regisztracio = value; }
        }
        /// <summary>
        /// Takes the full path of the executing assembly's first module, keeps its directory and
        /// makes sure it ends with the directory separator. For example, "C:\App\prog.exe" gives
        /// "C:\App\". Callers append file or folder names directly.
        /// </summary>
        public static string AbsPath()
        {
            string absPath = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
            string FullPath = Path.GetDirectoryName(absPath);
            if (!FullPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                FullPath += Path.DirectorySeparatorChar;
            return FullPath;
        }
        /// <summary>
        /// Returns the per-user folder under LocalApplicationData if the company XML file exists
        /// there. Otherwise it returns the program directory with a trailing backslash. Only the
        /// presence of that one file decides between the two.
        /// </summary>
        public static string CegXmlPath()
        {
            string defaultUserProfileFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\dalleren\\berdotnet\\";
            if (File.Exists(defaultUserProfileFolder + naplocegekxmlfile))
            {
                return defaultUserProfileFolder;
            }

            string absPath = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
            return Path.GetDirectoryName(absPath) + "\\";
        }

        /// <summary>
        /// The schema paths are all relative to the program directory. The first two sit in its
        /// data subfolder, while T1042ImportXsd sits in the directory itself.
        /// </summary>
        public static string CegImportXsd()
        {
            return AbsPath() + "data\\berimport.xsd";
        }

        public static string KozosImportXsd()
        {
            return AbsPath() + "data\\berkozos.xsd";
        }

        public static string T1042ImportXsd()
        {
            return prgvar.AbsPath() + "AccountantExportSchema.xsd";
        }

        /// <summary>
        /// Starts a process with the file path as its FileName and returns true once it has
        /// started, without waiting for it. A missing file or any exception from starting the
        /// process shows an error box and returns false.
        /// </summary>
        public static bool CsvView(string Fname)
        {
            try
            {
                if (System.IO.File.Exists(Fname))
                {
                    System.Diagnostics.Process prc = new System.Diagnostics.Process();

                    prc.StartInfo.FileName = Fname;
                    prc.Start();
                    return true;
                }
                MessageBox.Show("A file nem létezik! " + Environment.NewLine + Fname, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Sikertelen hívás! " + Environment.NewLine + ex.Message, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
        }
        /// <summary>
        /// Checks that the file exists, then either starts an external process (AcrobatKulso == 1)
        /// or shows the built-in viewer as a modal dialog owned by the main window. The print flag
        /// is passed only to the built-in viewer and is ignored in the external case. It returns
        /// true when the viewer was opened. A missing file or an exception gives a message box and
        /// false.
        /// </summary>
        public static bool PdfView(string Fname, bool print=false)
        {
            try
            {
                if (System.IO.File.Exists(Fname))
                {
                    if (AcrobatKulso ==1)
                    {
                        System.Diagnostics.Process prc = new System.Diagnostics.Process();

                        prc.StartInfo.FileName = Fname;             
                        prc.Start();
                    }
                    else
                    {
                        tools.pdfview pv = new tools.pdfview(Fname,print);
                        pv.Owner = System.Windows.Application.Current.MainWindow;
                        pv.ShowDialog();
                    }
                    return true;
                }
                MessageBox.Show("A file nem létezik! " + Environment.NewLine + Fname, "Hiba",  MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Sikertelen Acrobat hívás! " + Environment.NewLine + ex.Message, "Hiba",  MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
        }

        /// <summary>
        /// Opens the image in the modal built-in viewer owned by the main window, so the call
        /// returns only after that window closes. A missing file or an exception shows an error box
        /// and returns false.
        /// </summary>
        public static bool ImageView(string Fname)
        {
            try
            {
                if (System.IO.File.Exists(Fname))
                {
                    tools.imageview iw = new tools.imageview(Fname);
                    iw.Owner = System.Windows.Application.Current.MainWindow;
                    iw.ShowDialog();
                    return true;
                }
                MessageBox.Show("A file nem létezik! " + Environment.NewLine + Fname, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Sikertelen Acrobat hívás! " + Environment.NewLine + ex.Message, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
        }

        /// <summary>
        /// Downloads the PDF at the URL to a temporary path ending in .pdf and shows it through the
        /// file-based PdfView, returning that call's result. A failed download is caught here,
        /// shows an error box and returns false without opening any viewer.
        /// </summary>
        public static bool PdfView(System.Uri url)
        {
            try
            { 
                // Appending ".pdf" to a fresh temporary name gives a path with a PDF extension.
                // Deleting at that path first clears anything already there, so the download
                // starts from an empty slot.
                string pdfFileName = Path.GetTempFileName()+".pdf";
                File.Delete(pdfFileName);
                WebClient client = new WebClient();
                client.DownloadFile(url, pdfFileName);
                var rt = PdfView(pdfFileName);
                // The file is removed only after PdfView returns. The built-in viewer is modal, so
                // it has already closed by this point. The external program does not block, so the
                // temporary file is kept for it.
                if (AcrobatKulso != 1 && File.Exists(pdfFileName)) File.Delete(pdfFileName);
                return rt;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Sikertelen Acrobat hívás! " + Environment.NewLine + ex.Message, "Hiba",  MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }

        }

        /// <summary>
        /// The reset clears this list in place and JogaVan reads it. Assigning a new list through
        /// the setter replaces the one both of them use.
        /// </summary>
        public static List<UserJog> Userjogok
        {
            get { return userjogok; }
            set { userjogok = value; }
        }
        /// <summary>
        /// Users in group 1 hold every right without the list being checked. For anyone else the
        /// whole list is scanned, and the result is true if any entry has the asked code and its
        /// van flag set. Duplicate entries cannot take a right away once one of them grants it. For
        /// example, entries (5, false) and (5, true) give true for code 5, while a code with no
        /// entry gives false.
        /// </summary>
        public static bool JogaVan(int jkod)
        {
            bool rt = false;
            if (Aktuseradat.krusergroupid == 1)
            {
                rt = true;
            } else
            {
                foreach (UserJog uj in Userjogok)
                {
                    if (uj.jogkod == jkod) if (uj.van) rt = true;
                }
            }
            return rt;
        }
    }

}
