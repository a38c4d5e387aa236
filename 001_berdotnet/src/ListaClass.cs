/*
 * Plain data holders for the payroll program: parameter records for screen and report settings,
 * row records that carry per-employee values between queries and list output, and row records for
 * bank transfers. Almost every member is an auto-property or public field with no logic, so
 * callers fill instances and other code reads them. The computed members are the name-building
 * getters on the three transfer-row classes that have them, and the type-name lookup on
 * CsoportosLakhatasiUtalasAdat, which reads the shared prgvar.LakhatasTipusok list on every
 * access. ListaParameter and the two display classes set starting values in field initializers,
 * and ListaParameter takes its year from prgvar.Aktidoszak_id when it is constructed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace berdotnet
{
    //kexf Сj kкpernyх tulajdonsбgai
    public class KexfejParameter
    {
        //Pdf
        public short Pdf { get; set; }
        //Excel
        public short Excel { get; set; }
        //ﾖsszesitлlista
        public short Osszesit { get; set; }
        //Lista fajta (Listбk//Osztбlyok//SegExcel//SegNyomt//EgyebXmlNyomt//EgyebExcelXml)
        public short ListaFajta { get; set; }
        //Jogc╜mlista bekйrх hasznбlata
        public short JogcimBeker { get; set; }
        //Algroup paramйter
        public string AlCsoport { get; set; }
        //Szбmfejtйsi dбtum hasznбlata
        public short Szamfejtdat { get; set; }
        //Nyomtat╒ azonosнtу
        public string NyomtipAzon { get; set; }
        //Nem publikus
        public short NemPublikus { get; set; }
        //ANYK list
        public short ANYKLista { get; set; }
        //NULLA
        public string NullaMegjelFeltetelOszlop { get; set; }
        //NEM JELENIT
        public string SorMegjelFeltetelOszlop { get; set; }
        //Kapcsolt-e halandу
        public short Kapcsolva { get; set; }
        //Sablon elйrйsi эt
        public string SablonEleresiUt { get; set; }
        //Egyoldalas lista
        public short EgyoldalasLista { get; set; }
        //Negyedйves kйrdйs kell?
        public short NegyedevKerdesKell { get; set; }
        // Devizanem /IGEN=1;NEM=0
        public short Devizanem { get; set; }
    }

    //kexs Сj kкpernyх tulajdonsбgai
    public class KexsorParameter //kexs
    {
        //Ev
        public short Ev { get; set; }
        //KartonBontas
        public short KartonBontas { get; set; }
        //TablazatBontas
        public short TablazatBontas { get; set; }
        //FeltetelesenMegjelenitendo
        public bool FeltetelesenMegjelenitendo { get; set; }	//FelteteleseMegJel
        // FeltetelKeplet
        public string FeltetelKeplet { get; set; } // KEPLET
        //IgazSzoveg
        public string IgazSzoveg { get; set; }
        //HamisSzoveg
        public string HamisSzoveg { get; set; }
        //Kapcsolva
        public short Kapcsolva { get; set; }
    }

    /// <summary>
    /// Ev and Honap are int here, while the year members of the parameter classes are short, so
    /// copying a value from here into those classes needs an explicit cast.
    /// </summary>
    public class KartonAdat
    {
        public int Ev { get; set; }
        public int Honap { get; set; }
        public string AlkKar { get; set; }
        public string Jogcimkod { get; set; }
        /// <summary>
        /// Ertek is decimal, whereas most per-employee value rows further down hold their amounts
        /// as double, so mixing the two needs an explicit conversion.
        /// </summary>
        public decimal Ertek { get; set; }
    }

    /// <summary>
    /// Szervkod, FejDatum, ElszKezd and ElszVeg are nullable, so a reader has to handle null for
    /// them; the other int members fall back to 0 when unset.
    /// </summary>
    public class IsmetlendoTablazatIsmAdat
    {
        public int? Szervkod { get; set; }
        public int DolgKod { get; set; }
        public int DolgAlkId { get; set; }
        public DateTime? FejDatum { get; set; }
        public string Vezeteknev { get; set; }
        public string Utonev1 { get; set; }
        public string Utonev2 { get; set; }
        public string Szervnev { get; set; }
        public int AlkKapcs { get; set; }
        public DateTime? ElszKezd { get; set; }
        public DateTime? ElszVeg { get; set; }
    }


    // Utal_fej_paramok Сj kкpernyх tulajdonsбgai
    public class UtalasParameter
    {
        /// <summary>
        /// Every string here is null until assigned and every short is 0; the class has no
        /// validation, so an unfilled instance passes through unchanged.
        /// </summary>
        public string KezdemenyezoAzon { get; set; }                // A_KEZD_AZON
        public string KezdemenyezoBankszam { get; set; }            // Kezdemenyezo_bankszam
        public string CitiDirectBankszam { get; set; }           // CITIDIRECT_BANKSZAM
        public string KezdemenyezoCegnev { get; set; }              // A_KEZD_NEV
        public string BerUtalasTerhelesJogcim { get; set; }         // UTAL_TERHELES_JOGCIM
        public string LetiltasUtalasTerhelesJogcim { get; set; }    // UTAL_LETILTAS_TERHELESJOGCIM
        public string JarulekUtalasTerhelesJogcim { get; set; }     // UTAL_JARULEKOK_TERHELESJOGCIM
        public string BerUtalasFejKozlemeny { get; set; }           // UTALASFEJ_KOZL
        public string BerUtalasDolgozoKozlemeny { get; set; }       // UTALASDOLG_KOZL
        public string SzepkartyaUtalasDolgozoKozlemeny { get; set; }       // SZEPKARTYA_KOZL
        public string BerUtalandoJogcim { get; set; }              //U_JOGKOD_CELEV
        /// <summary>
        /// FeladasFormatum and the four short members from BerUtalas to JarulekUtalasTeljesCegre
        /// are plain numbers; this class gives no meaning to any particular value.
        /// </summary>
        public short FeladasFormatum { get; set; }                 //ELOT_FORMAT
        public string BerUtalasFajnev { get; set; }                //UTAL_ELOT_FAJNEV
        public string XmlFileNev { get; set; }                     //XMLFILENEV
        public string LetiltasUtalasFajnev { get; set; }           //UTAL_ELOT_FAJLSZ_LETILT
        public string JarulekUtalasFajnev { get; set; }            //UTAL_ELOT_FAJLSZ_CEGNEK
        public short BerUtalas { get; set; }                       //UTALASI_ELOTERJESZTES
        public short LetiltasUtalas { get; set; }                  //LETILTAS_ELOTERJESZTES
        public short JarulekUtalas { get; set; }                   //JARULEK_ELOT
        public short JarulekUtalasTeljesCegre { get; set; }        //JARUL_TELJES_CEGNEK
        public short Kieg24 { get; set; }                          //KIEG_24_NEV
    }

    //a letilt Сj kкpernyх tulajdonsбgai
    public class LetiltParameter
    {
        /// <summary>
        /// The class holds text values and the decimal MaxVonhatoSzaz; nothing here evaluates or
        /// checks the strings, so whatever is stored is passed on as written.
        /// </summary>
        public string LetiltAlapKeplet { get; set; }    //A képlet
        public string LetiltGyerektartasAlapKeplet { get; set; }    //A képlet
        /// <summary>
        /// MaxVonhatoSzaz is decimal rather than short, so a fractional value survives here; it
        /// defaults to 0 when not set.
        /// </summary>
        public decimal MaxVonhatoSzaz { get; set; }
        public string MinimumNettoKeplet { get; set; }
        public string LetiltassalCsokkentettNettoKeplet { get; set; }
        /// <summary>
        /// Korlatozas is the only short in the class and starts at 0.
        /// </summary>
        public short Korlatozas { get; set; }
        public string KorlatozasNelkuliJovedelemHatarKeplet { get; set; }
    }

    //evdevio Сj kкpernyх tulajdonsбgai
    public class EvdeVioParameter
    {
        /// <summary>
        /// Eleven string members that share the _Keplet suffix; each is stored and returned as text
        /// only, and an unset one stays null.
        /// </summary>
        public string v09_Keplet { get; set; }
        public string v11_Keplet { get; set; }
        public string v18_Keplet { get; set; }
        public string v19_Keplet { get; set; }
        public string v20_Keplet { get; set; }
        public string v21_Keplet { get; set; }
        public string v22_Keplet { get; set; }
        public string v23_Keplet { get; set; }
        public string v24_Keplet { get; set; }
        public string v25_Keplet { get; set; }
        public string v26_Keplet { get; set; }
    }

    //szepkartya Сj kкpernyх tulajdonsбgai
    public class SzepKartyaParameter
    {
        /// <summary>
        /// Three string members stored as text with no checking; an unset one is null.
        /// </summary>
        public string SzallasKeplet { get; set; }
        public string SzabadidoKeplet { get; set; }
        public string VendeglatasKeplet { get; set; }
    }

    //bertam Сj kкpernyх tulajdonsбgai
    public class BerTamogatasParameter
    {
        /// <summary>
        /// Every member is a string with the _Keplet suffix; the class stores them only, and an
        /// unset one stays null.
        /// </summary>
        public string LedolgNap_Keplet { get; set; }
        public string Brutto_Keplet { get; set; }
        public string Szocho_Keplet { get; set; }
        public string Tamogatas_Keplet { get; set; }
        public string Tamogatas50_Keplet { get; set; }
        public string Tamogatas31_Keplet { get; set; }
        public string Tamogatas84_Keplet { get; set; }
        public string Tamogatas33_Keplet { get; set; }
        public string DiakMunka_Keplet { get; set; }
        public string Tamogatas_6havi50_Keplet { get; set; }
        public string Tamogatas_Ifjusagi_Keplet { get; set; }
        public string UtAMunkaeropiacra_Keplet { get; set; }
        public string Tamogatas_Hatranyos_Keplet { get; set; }
        public string UtAMunkaeropiacra75_Keplet { get; set; }
        public string Tamogatas_Minimis6havi50_Keplet { get; set; }
        public string Tamogatas_Fix60HaviCsoportmentesseg_Keplet { get; set; }
        public string IfiPlusBertam_Keplet { get; set; }
        public string IfiPlusLakhatas_Keplet { get; set; }
        public string IfiPlusUtazas_Keplet { get; set; }
        public string IfiPlusKepzes_Keplet { get; set; }
    }

    //a letilt Сj kкpernyх tulajdonsбgai
    public class LetiltJogosultAdat
    {
        public string JogosultNev { get; set; }
        /// <summary>
        /// JogosultCim holds a cimtipus value, while CsoportosLetiltasUtalasAdat keeps its own
        /// JogosultCim as a plain string, so moving an address between the two needs a conversion.
        /// </summary>
        public cimtipus JogosultCim { get; set; }
        public string JogosultSzamla { get; set; }
        public string JogosultKozlemeny { get; set; }
        public string JogosultNevKozlemeny { get; set; }
    }

    //CsoportJogcimMegjelen
    public class CsoportJogcimMegjelen
    {
        public short Ev { get; set; }
        public string AlkKar { get; set; }
        public string CsopKod { get; set; }
        public string JogcimKod { get; set; }
        /// <summary>
        /// CskentNcs is a short like Ev; the other members are strings that default to null.
        /// </summary>
        public short CskentNcs { get; set; }
        public string CsopMegnev { get; set; }
    }


    public class JogcimLathato
    {
        /// <summary>
        /// Ev is an auto-property while the other four members are public fields; reflection
        /// through GetProperties and WPF data binding see only properties, so only Ev is visible to
        /// them.
        /// </summary>
        public short Ev { get; set; }
        public string Jogcimkod;
        public string JogcimMegnev;
        public decimal JogSorrend;
        /// <summary>
        /// Lathato is bool here, whereas SzamsorMegjelAdat keeps a member of the same name as a
        /// string.
        /// </summary>
        public bool Lathato;
    }

    //Jogcimok parameterei
    public class JogcimParameter
    {
        /// <summary>
        /// The initializer sets the value to 0, which is also the default for short, so a new
        /// instance starts at 0 either way.
        /// </summary>
        public short LehetDeviza { get; set; } = 0;
    }
    
    public class TavolletiJogcimKijel
    {
        /// <summary>
        /// Only Ev is a property; Jogcimkod, JogcimMegnev, JogSorrend, Tavolleti and Figyelem are
        /// fields, so property-based binding or reflection skips them.
        /// </summary>
        public string Jogcimkod;
        public string JogcimMegnev;
        public decimal JogSorrend;
        /// <summary>
        /// Tavolleti and Figyelem are shorts, not bools, so readers compare them with numbers.
        /// </summary>
        public short Tavolleti;
        public short Figyelem;
        public short Ev { get; set; }
    }

    //a nagyon sok párhuzamosan megjelenő list tipus azonos formajuсбganak tбrolasara
    public class megjeltipus
    {
        /// <summary>
        /// Each new instance starts with Arial at size 9, not bold and not italic; these
        /// initializers run per instance, so changing one object leaves the defaults of others
        /// untouched.
        /// </summary>
        public string FontName = "Arial";
        public float FontSize = 9;// default setting							//Font
        public bool FontBold = false;// default setting							//Font
        public bool FontItalic = false;// default setting							//Font
        /// <summary>
        /// A new SolidColorBrush is built for every instance, so changing FontColor.Color on one
        /// object does not change the colour of another.
        /// </summary>
        public System.Windows.Media.SolidColorBrush FontColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
        //Font
        public System.Windows.Media.SolidColorBrush BackColor = System.Windows.SystemColors.MenuBarBrush;
        //Brush
    }
    
    public class MyExcelCella
    {
        /// <summary>
        /// Starts at Arial size 10, unlike megjeltipus which starts at size 9, and has no colour
        /// members.
        /// </summary>
        public string FontName = "Arial";
        public float FontSize = 10;// default setting
        public bool FontBold = false;// default setting
        public bool FontItalic = false;// default setting
    }
    
    public class SzelokeszitMegjelAdat
    {
        /// <summary>
        /// The Par pairs and the Logikai members are nullable, so null stands for an unset value;
        /// ElokeszErtek is a non-nullable double and defaults to 0.
        /// </summary>
        public string Jogcimkod;
        public string JogcimMegnev;
        public decimal JogSorrend;
        public short Ev;
        public int DolgAlkId;
        public double ElokeszErtek;
        public short? ParHmin;
        public double? ParHminOsszeg;
        public short? ParHmax;
        public double? ParHmaxOsszeg;
        public int? JogtipKod;
        public short JogcimLogikai;
        public short? LogikaiIgen;
        public short? LogikaiNem;
        /// <summary>
        /// FejDatum is nullable here, while SzamsorMegjelAdat keeps FejDatum as a plain DateTime.
        /// </summary>
        public DateTime? FejDatum;
        public string DevrovNev;
        public string JogcimParam;
    }

    public class SzamsorMegjelAdat
    {
        /// <summary>
        /// Field-only row; the Int16? members are the same type as short?, so the nullable pairs
        /// here match those in SzelokeszitMegjelAdat.
        /// </summary>
        public string Jogcimkod;
        public string JogcimMegnev;
        public decimal JogSorrend;
        /// <summary>
        /// FejDatum is not nullable, so an unset value reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime FejDatum;
        public int DolgAlkId;
        public string AlkKar;
        public double Ertek;
        public Int16? ParHmin;
        public double? ParHminOsszeg;
        public Int16? ParHmax;
        public double? ParHmaxOsszeg;
        public Int16? ParEmax;
        public double? ParEmaxOsszeg;
        public int? JogtipKod;
        public double Eves;
        public double Havi;
        public short Megjegyzes;
        public string Keplet;
        public short Jogszamrog;
        public short JogOsszesitendo;
        public short Szamfejtful;
        public short JogcimBekero;
        /// <summary>
        /// Lathato is a string here, not the bool used by JogcimLathato, so its content is compared
        /// as text.
        /// </summary>
        public string Lathato;
        public short MegjelFelhaszn;
        /// <summary>
        /// FelhasznaloLetiltotta is bool, while the neighbouring switch-like members are shorts.
        /// </summary>
        public bool FelhasznaloLetiltotta;
        public int EgyediParAzon;
        public short JogcimTizedes;
        public int AlkalmazasEgyediParAzon;
        public short JogcimLogikai;
        public short? LogikaiIgen;
        public short? LogikaiNem;
        public short Nullazott;
        public string JogcimParam;
    }

    public class NemRendszeresAdat
    {
        /// <summary>
        /// NrKifJogc is a short, whereas the other row classes hold their Jogcim codes as strings.
        /// </summary>
        public DateTime NrKifdat;
        public decimal NrKifOssz;
        public short NrKifJogc;
    }

    public class JogcimOepSeged
    {
        public string Jogcimkod;
        /// <summary>
        /// Links a string Jogcimkod to a 16-bit OepKod; the class allows duplicates and adds no
        /// lookup.
        /// </summary>
        public Int16 OepKod;
    }

    public class HozottMegjelAdat
    {
        /// <summary>
        /// HozjogSorrend is decimal, while HozottErtek and TorthaviErtek are doubles; both values
        /// are stored side by side and neither is derived from the other here.
        /// </summary>
        public string HozjogKod;
        public string HozjogNev;
        public string HozjogMegj;
        public decimal HozjogSorrend;
        public int DolgAlkId;
        public double HozottErtek;
        public double TorthaviErtek;
    }

    public class ApehNyomtGyakAdat
    {
        /// <summary>
        /// NyomtipNb is a short; the string members default to null.
        /// </summary>
        public short Ev;
        public string NyomtipAzon;
        public string NyomtMegnev;
        public string NyomtAnykNev;
        public short NyomtipNb;
    }

    public class ApehDolgNyomtAdat
    {
        /// <summary>
        /// Szulo is nullable, so null stands for a missing value; Hozzarendelt is false until set.
        /// </summary>
        public short Ev;
        public string NyomtipAzon;
        public int DolgKod;
        public string NyomtMegnev;
        public string NyomtAnykNev;
        public short? Szulo;
        public string KapcsAzon;
        public bool Hozzarendelt;
    }

    
    

    public class SzamfejtSegedAdat
    {
        /// <summary>
        /// DolgNev and DolgNevTitulusNelkul are stored fields, not built from name parts as in the
        /// transfer-row classes, so whoever fills the object must set both.
        /// </summary>
        public int DolgKod;
        public int DolgAlkID;
        public int AlkKapcs;
        public string DolgNev;
        public string DolgNevTitulusNelkul;
        public string Adoszam;
        public string AlkAzon;
        public string AlkMegnev;
        public short Hetiora;
        public short Keretes;
        public int? SzervKod;
        public int? Berezkod;
        public string Feor;
        public string EgyszeruJelleg;
        /// <summary>
        /// Every date member is nullable, so a null date has to be handled by readers.
        /// </summary>
        public DateTime? BelepDat;
        public DateTime? KilepDat;
        public DateTime? Szamfejtdat;
        public DateTime? ElszKezd;
        public DateTime? ElszVeg;
    }

    public class EgyebValtAdat
    {
        /// <summary>
        /// ValtErtek is a double; ValtNev and ValtLeir are strings with no link enforced between
        /// them.
        /// </summary>
        public string ValtNev;
        public string ValtLeir;
        public double ValtErtek;
    }

    public class SzakkJogosAdat
    {
        /// <summary>
        /// Twelve separate short fields numbered 01 to 12 instead of an array, so code reaches each
        /// one by name rather than by index.
        /// </summary>
        public short Szakkj_01;
        public short Szakkj_02;
        public short Szakkj_03;
        public short Szakkj_04;
        public short Szakkj_05;
        public short Szakkj_06;
        public short Szakkj_07;
        public short Szakkj_08;
        public short Szakkj_09;
        public short Szakkj_10;
        public short Szakkj_11;
        public short Szakkj_12;
    }

    public class OsszErtek
    {
        /// <summary>
        /// Pairs a string Jogcimkod with a double Ertek; nothing prevents two entries with the same
        /// Jogcimkod.
        /// </summary>
        public string Jogcimkod;
        public double Ertek;
    }

    public class NegyedevAdat
    {
        /// <summary>
        /// The start and end are stored as separate month and day shorts with no checks, so values
        /// outside calendar ranges, or an end before the start, are kept as given.
        /// </summary>
        public short Sorszam { get; set; }
        public short TolHo { get; set; }
        public short TolNap { get; set; }
        public short IgHo { get; set; }
        public short IgNap { get; set; }
        public string Megnevezes { get; set; }
    }

    public class KiesoIdoAdat
    {
        /// <summary>
        /// KiesNap is a separate double and is not derived from KiesTol and KiesIg here, so the
        /// three can disagree if they are set independently.
        /// </summary>
        public DateTime KiesTol;
        public DateTime KiesIg;
        public double KiesNap;
        public string IdoKod;
        public string IdoMegnev;
    }

    public class TovabbiAdat
    {
        public string ValtNev;
        /// <summary>
        /// Certek, Dertek and Nertek hold text, date and number values next to ValtTipus, but the
        /// class does not tie ValtTipus to which of them is filled.
        /// </summary>
        public string Certek;
        public DateTime? Dertek;
        public double? Nertek;
        public string ValtMegnev;
        public string ValtMegjegyzes;
        public string ValtTipus;
        public int ValtHossz;
        public string ValtFormatum;
    }

    public class CsoportosUtalasAdat
    {
        /// <summary>
        /// Mixes public fields and auto-properties; the two name properties are computed on every
        /// read from the name fields.
        /// </summary>
        public int DolgKod;
        public string DTitulus;
        public string Vezeteknev;
        public string Utonev1;
        public string Utonev2;
        public string DolgCim;
        public string Adoszam;
        public DateTime? FejDatum;
        public string Jogcimkod;
        public string AlkAzon;
        /// <summary>
        /// Ertek is decimal, the type the transfer amounts use in this class.
        /// </summary>
        public decimal Ertek { get; set; }
        public string DolgBankszam { get; set; }
        public string Kedvezmenyezett { get; set; }
        public string DolgozoNev
        {
            // Builds the name from title, surname and the two given names, trimming twice; for
            // DTitulus null, Vezeteknev "X", Utonev1 "Y" and Utonev2 null, null + " " + "X" trims
            // to "X", then "X Y " trims to "X Y". An empty Utonev1 with a set Utonev2 leaves a
            // double space inside.
            get { return ((DTitulus + " " + Vezeteknev).Trim() + " " + Utonev1 + " " + Utonev2).Trim(); }
        }
        public string DolgozoNevTitulusNelkul
        {
            // Calls Vezeteknev.Trim() directly, so Vezeteknev must be non-null or this getter
            // throws NullReferenceException; DTitulus is not used here.
            get { return (Vezeteknev.Trim() + " " + Utonev1 + " " + Utonev2).Trim(); }
        }
        public string Kozlemeny { get; set; }
        public string Megjegyzes { get; set; }
        public string DolgEgyeb { get; set; }
    }

    public class CsoportosLetiltasUtalasAdat
    {
        /// <summary>
        /// Holds two payee sets, the main one and the Behajtasi one, each with its own name,
        /// account and address strings.
        /// </summary>
        public int DolgKod;
        public string DTitulus;
        public string Vezeteknev;
        public string Utonev1;
        public string Utonev2;
        public string LetiltasNev;
        public string Felbontasnev;
        public string JogosultNev; // sajat szamlara utalhat van egy ilyen mező is :)
        public string JogosultSzamla;
        public string JogosultCim;
        public decimal UtalandoOsszeg;
        public string Kozlemeny;
        public short KellbehajtasiJutalek;
        public string BehajtasiJogosultNev;
        public string BehajtasiJogosultSzamla;
        public string BehajtasiJogosultCim;
        /// <summary>
        /// UtalandoBehajtasiJutalek is stored, not computed from BehajtasiSzazalek and
        /// UtalandoOsszeg here, so the caller keeps them consistent.
        /// </summary>
        public decimal BehajtasiSzazalek;
        public decimal UtalandoBehajtasiJutalek;
        public string BehajtasiKozlemeny;
    }

    public class CsoportosSzepKartyaUtalasAdat
    {
        public int DolgKod;
        public string DTitulus;
        public string Vezeteknev;
        public string Utonev1;
        public string Utonev2;
        /// <summary>
        /// SzepkartyaTipus is a short code, and SzepKartyaTipusNev is a separately stored string,
        /// not looked up from the code.
        /// </summary>
        public short SzepkartyaTipus;
        public string SzepKartyaTipusNev { get; set; }
        public string DolgEgyeb { get; set; }
        /// <summary>
        /// Ertek is decimal? here, so null stands for a missing amount, unlike the non-nullable
        /// Ertek in CsoportosUtalasAdat.
        /// </summary>
        public decimal? Ertek { get; set; }
        public string Szamlaszam { get; set; }
        public string Kedvezmenyezett { get; set; }
        public string DolgozoNev
        {
            // Same trimming rules as DolgozoNev in CsoportosUtalasAdat: a null DTitulus or Utonev2
            // adds nothing but a space that the Trim calls remove.
            get { return ((DTitulus + " " + Vezeteknev).Trim() + " " + Utonev1 + " " + Utonev2).Trim(); }
        }
        public string DolgozoNevTitulusNelkul
        {
            // Vezeteknev must be non-null, because Trim is called on it directly.
            get { return (Vezeteknev.Trim() + " " + Utonev1 + " " + Utonev2).Trim(); }
        }
        public string Kozlemeny { get; set; }
    }
    
    public class CsoportosLakhatasiUtalasAdat
    {
        public int DolgKod;
        public string DTitulus;
        public string Vezeteknev;
        public string Utonev1;
        public string Utonev2;
        /// <summary>
        /// LakhatasTipus is the short code matched against the Kod of each entry in
        /// prgvar.LakhatasTipusok by LakhatasTipusNev.
        /// </summary>
        public short LakhatasTipus;
        public int LakhatasAzon { get; set; }
        public string LakhatasNev { get; set; }
        public decimal? Ertek { get; set; }
        public string Szamlaszam { get; set; }
        public string Kedvezmenyezett { get; set; }
        public string DolgozoNev
        {
            // Same name-building and trimming as the other transfer-row classes.
            get { return ((DTitulus + " " + Vezeteknev).Trim() + " " + Utonev1 + " " + Utonev2).Trim(); }
        }
        public string DolgozoNevTitulusNelkul
        {
            // Vezeteknev must be non-null, or the Trim call throws.
            get { return (Vezeteknev.Trim() + " " + Utonev1 + " " + Utonev2).Trim(); }
        }
        public string LakhatasTipusNev
        {
            // Scans prgvar.LakhatasTipusok on every read, picks the entries whose Kod equals
            // LakhatasTipus and returns the first Nev; with no match FirstOrDefault gives null,
            // and duplicate codes return the first entry in list order.
            get { return prgvar.LakhatasTipusok.Where(lt => lt.Kod == LakhatasTipus).Select(lt => lt.Nev).FirstOrDefault(); }
        }
    }
    
    public class LetszamDolgozo
    {
        public int DolgKod;
        public string DolgNev;
        public string Adoszam;
        /// <summary>
        /// Each instance allocates its own four 366-element arrays, enough for one slot per day of
        /// a leap year; all elements start at 0, and an index of 366 or more throws
        /// IndexOutOfRangeException.
        /// </summary>
        public Int16 [] Napok = new short[366];
        public Int16[] KiesNapok = new Int16[366];
        public Int16[] KiesElozo = new Int16[366];
        public Int16[] KiesKovetkezo = new Int16[366];
    }
    
    public class Zalkdat
    {
        /// <summary>
        /// Belep and Kilep are nullable dates; the string members default to null.
        /// </summary>
        public int DolgKod;
        public int DolgAlkId;
        public string DolgNev;
        public string Adoszam;
        public string Tajszam;
        public string EfJelleg;
        public DateTime? Belep;
        public DateTime? Kilep;
        public string Bjelleg;
    }
    
    public class DolgAlkKapcs
    {
        /// <summary>
        /// Pairs a DolgKod with a KapcsAzon; nothing here enforces uniqueness.
        /// </summary>
        public int DolgKod;
        public int KapcsAzon;
    }

    public class DolgAlkValtozasAdat
    {
        /// <summary>
        /// The Ka-prefixed members and the Uj-prefixed members come in parallel sets, and most of
        /// the dates and hours are nullable, so either side may be missing.
        /// </summary>
        public int DolgKod;
        public int KapcsAzon;
        public string AbeJelleg;
        public DateTime? ValtozasDatuma;
        public DateTime? KajKezd;
        public DateTime? KajVeg;
        public string KajViszkod;
        public string KaFeor;
        public string KaFeor93;
        public Int16? KaOra;
        public DateTime? UjKezd;
        public DateTime? UjVeg;
        public string UjViszkod;
        public string UjFeor;
        public Int16? UjOra;
        /// <summary>
        /// AbeRegi is bool and starts as false.
        /// </summary>
        public bool AbeRegi;
        public DateTime? KaBiztSzunKezd;
        public DateTime? KaBiztSzunVeg;
        public Int16? KaBiztSzunKoronas;
        public DateTime? UjBiztSzunKezd;
        public DateTime? UjBiztSzunVeg;
        public Int16? UjBiztSzunKoronas;
    }

    public class KerelemAdatok
    {
        /// <summary>
        /// SzulDatum is nullable but KedvezKezd is not, so an unset KedvezKezd reads as
        /// DateTime.MinValue.
        /// </summary>
        public int DolgKod;
        public string Adoazonosito;
        public string TAJszam;
        public string Titulus;
        public string Vezeteknev;
        public string Utonev;
        public string SzulVezeteknev;
        public string SzulUtonev;
        public string AnyjaVezeteknev;
        public string AnyjaUtonev;
        public string SzulHely;
        public DateTime? SzulDatum;
        public DateTime KedvezKezd;
        public string AlkminKod;
        /// <summary>
        /// Igazolas is a short, not a bool.
        /// </summary>
        public short Igazolas;
    }

    public class KATAAdatok
    {
        /// <summary>
        /// The address is split into separate string parts, and KATAAlap and KATAAdo are decimals
        /// that start at 0.
        /// </summary>
        public int Vallid;
        public string KATAAdosz;
        public string KATANev;
        public string KATAOrszag;
        public string KATAIrsz;
        public string KATATelep;
        public string KATAKozter;
        public string KATAJell;
        public string KATAHazsz;
        public string KATAEp;
        public string KATAEm;
        public string KATALp;
        public string KATAAjto;
        public decimal KATAAlap;
        public decimal KATAAdo;
    }

    public class CsaladikedvEltartottak
    {
        /// <summary>
        /// Most date and code members are nullable; Kedvezmenytipus is a plain Int16 and defaults
        /// to 0.
        /// </summary>
        public int HozzatAzon;
        public DateTime? HminValt;
        public DateTime? HminTudomas;
        public short? HminMin;
        public short? HminJogos;
        public string HozzatTitulus;
        public string HozzatVezeteknev;
        public string HozzatUtonev1;
        public string HozzatUtonev2;
        /// <summary>
        /// A second set of four name strings with the HozzatA prefix sits beside the HozzatTitulus
        /// set; they are separate fields with no link enforced between the two.
        /// </summary>
        public string HozzatATitulus;
        public string HozzatAVezeteknev;
        public string HozzatAUtonev1;
        public string HozzatAUtonev2;
        public string HozzatSzulhely;
        public DateTime? HozzatSzuldat;
        public string HozzatCim;
        public string HozzatAdoazon;
        public Int16? Szulo30Jogos;
        public Int16 Kedvezmenytipus;
    }

    public class DolgAlkIdoszak
    {
        /// <summary>
        /// ElszKezd and ElszVeg are non-nullable, so unset values read as DateTime.MinValue; the
        /// class does not check that the start comes before the end.
        /// </summary>
        public int DolgAlkId;
        public DateTime ElszKezd;
        public DateTime ElszVeg;
        public short ElteroIdoszak;
        public string Feor08Kod;
        /// <summary>
        /// PIdoszak is explicitly set to 0, which matches the default for short.
        /// </summary>
        public short PIdoszak = 0;
        public short? DolgAlkTR;
        public short? HetiOra;
        public int DolgKod;
        public int AlkKapcs;
        public string AlkminKod;
        public string NyugStatusz;
        public string JogviszSorsz;
    }

    public class HibasSzamfejtes
    {
        /// <summary>
        /// DolgTipus starts at 0; Szamfejtdat is nullable.
        /// </summary>
        public int DolgKod;
        public short DolgTipus = 0;
        public string DolgNev;
        public string Alkkar;
        public DateTime? Szamfejtdat;
        public int HibaKod;
    }

    public class ListaHiba
    {
        /// <summary>
        /// HibaTipus is a 16-bit number and the text members are null until set.
        /// </summary>
        public string Megnevezes;
        public Int16 HibaTipus;
        public string HibaLeiras;
    }

    public class FeladParamPlus
    {
        /// <summary>
        /// fp_kod is the member FeladParamAlk also has, so rows of the two classes can be matched
        /// on it; alkok here is a single string.
        /// </summary>
        public short ev;
        public int fpt_tip;
        public int fp_kod;
        public string fp_megnev;
        public string fp_T;
        public string fp_K;
        public string fp_keplet;
        public decimal fp_sorrend;
        public short fp_alk;
        public string alkok;
    }

    public class FeladParamAlk
    {
        /// <summary>
        /// Pairs fp_kod with one alk_kar string; several rows may share an fp_kod.
        /// </summary>
        public int fp_kod;
        public string alk_kar;
    }
    
    public class ListaParameter
    {
        /// <summary>
        /// Settings for list generation. The six dates are nullable and start as null, while the
        /// switches start at the values given in their initializers, so a freshly built instance
        /// already carries a full set of defaults.
        /// </summary>
        public DateTime? Datumtol;
        public DateTime? Datumig;
        public DateTime? FizBizDatum;
        public DateTime? KonyvelDat;
        public DateTime? KeszitDat;
        public DateTime? TavolletiDatum;
        public short IdoszakbanAktiv = 1;
        public short BerSzamfejtett = 1;
        /// <summary>
        /// Reads prgvar.Aktidoszak_id once, when the instance is constructed; changing that shared
        /// value later does not update Ev in objects that already exist.
        /// </summary>
        public short Ev = prgvar.Aktidoszak_id;
        public short Honap = 1;
        public short BevallasJellege = 0;
        public short BevallasGyakorisaga = 0;
        public short NegyedEvesBerenKivuliAtad = 0;
        public string DevrovNev = string.Empty;
        public short AlkmodSzures = 0;
        public string Alkmodok = string.Empty;
        /// <summary>
        /// The paired filter switches from Szellemi through Reszmunkaidos15alatt start at 1, while
        /// most other switches start at 0.
        /// </summary>
        public short Szellemi = 1;
        public short Fizikai = 1;
        public short Ferfi = 1;
        public short No = 1;
        public short Magyar = 1;
        public short Kulfoldi = 1;
        public short TeljesMunkaidos = 1;
        public short Reszmunkaidos = 1;
        public short Reszmunkaidos15alatt = 1;
        public short KiesoIs = 0;
        public short FizbizListaFajta = 0;
        public short FizbizJogcimFrom = 0;
        /// <summary>
        /// Nullable shorts such as DolgozoSzures and DolgAlkSzures start at 0, not null; null
        /// appears only if a caller assigns it.
        /// </summary>
        public short? DolgozoSzures = 0;
        public short OpcionalisKell = 1;
        /// <summary>
        /// FizbizSzoveg starts with a fixed Hungarian text, and the other string settings start as
        /// string.Empty, so none of them is null unless a caller assigns null.
        /// </summary>
        public string FizbizSzoveg = "A fenti összeget és elszámolást átvettem";
        public short? DolgAlkSzures = 0;
        public short Szervezetiegysegenkent = 0;
        public short CsakNullaNemKell = 0;
        public short HatterNemKell = 0;
        public short Sorszamoz = 0;
        public short FogadoProgram = 0;
        public short SzervSzures = 0;
        public short SzervezetKell = 0;
        public short MunkaszamKell = 0;
        public int FeladParamTipus = 0;
        public short NemKellMunkaszamBontas = 0;
        public short MunkaszamKoltseghelybe = 0;
        public string UjEgykeCegSorsz = string.Empty;
        public string UjEgykeNaplo = string.Empty;
        public string UjEgykeUtvonal = string.Empty;
        public short UjEgykeGyujtve = 0;
        public short? TermSzemelySzures = 0;
        /// <summary>
        /// KivalJogcimek, KivalMunkaszamok and KivalAnyk are created empty per instance, so callers
        /// can Add to them without a null check.
        /// </summary>
        public List<string> KivalJogcimek = new List<string>();
        public List<string> KivalMunkaszamok = new List<string>();
        public short MunkaszamKartonBontas = 0;
        public List<string> KivalAnyk = new List<string>();
        public short Formatum = 0;
        public short KiesSzures = 0;
        public short KedvezSzures = 0;
        public short KedvezSorrend = 0;
        public short EgyszerusitettFoglalkoztatasListaFajta = 0;
        public string KozteherJogcim = string.Empty;
        public string KifizNettoJogcim = string.Empty;
        public short EgyszerusitettNapokOsszevonva = 0;
        public short SzabadsagListaFajta = 0;
        public short SzabadsagTipusSzures = 0;
        public short SzabadsagOsszevonas = 0;
        /// <summary>
        /// OrakListan and NapokListan start at 1, unlike the other list-layout switches around
        /// them.
        /// </summary>
        public short OrakListan = 1;
        public short NapokListan = 1;
        public short Rovidit = 0;
        public short Fekvo = 0;
        public short CsakIdokeretes = 0;
        public short MunkaIdoKeretOsszesen = 0;
        public short CsakTenyAdatok = 0;
        public short CsakOsszesitve = 0;
        public short CsakElokesz = 0;
        public short NincsSzamfejtHonapban = 0;
        public short OsszesJogcim = 0;
        public short CsakAktivLetiltas = 0;
        public short ElozoOsszesitve = 0;
        public short CsakKipipaltTavolleti = 0;
        public short DolgAlkUjLap = 0;
        public short TavolletiListaSorrend = 0;
        public short? DolgAlkSzuresTavolletihez = 0;
        /// <summary>
        /// The five Utalas_ strings start empty rather than null.
        /// </summary>
        public string Utalas_Ber = string.Empty;
        public string Utalas_Letiltas = string.Empty;
        public string Utalas_Jarulek = string.Empty;
        public string Utalas_SzepKartya = string.Empty;
        public string Utalas_Lakhatasi = string.Empty;
        public short? OnkentesSzures = 0;
        public short? JarasSzures = 0;
        public short Jarasonkent = 0;
        public short MteremtTipus = 0;
        public short FigyelembevettDatum = 0;
        public short Reszletes = 0;
        public short DevizaLista = 0;
    }

    public class ListaParamTipus
    {
        /// <summary>
        /// Paramok is created empty per instance, so callers can Add to it straight away.
        /// </summary>
        public int ListaKod;
        public List<string> Paramok = new List<string>();
    }

    public class FizbizElozmeny
    {
        /// <summary>
        /// Verzio is an int and ElozmErtek a double; FizbizSor collects these in its Elozmenyek
        /// list.
        /// </summary>
        public int Verzio;
        public double ElozmErtek;
    }

    public class FizbizSor
    {
        public string JogcimKod;
        public string JogMegnev;
        public double Ertek;
        public decimal JogSorrend;
        /// <summary>
        /// Elozmenyek has no initializer, so it is null until a caller assigns a list.
        /// </summary>
        public List<FizbizElozmeny> Elozmenyek;
        public short Jogoszlop;
        public short JogcimLogikai;
        public short? LogikaiIgen;
        public short? LogikaiNem;
        public string JogcimPar;
        /// <summary>
        /// JogcimTizedes starts explicitly at 0, and the three Logikai members are nullable shorts.
        /// </summary>
        public short JogcimTizedes = 0;
    }

    public class FizbizListaAdat
    {
        public int DolgKod;
        public string DolgNev;
        public string DolgNevTitulusNelkul;
        public string DolgAdoszam;
        public string DolgCim;
        public int DolgAlkId;
        public string AlkKar;
        public DateTime? Szuldat;
        public DateTime ElszKezd;
        public DateTime ElszVeg;
        /// <summary>
        /// MagyarMinOraber is decimal, while the values in the FizbizSor rows are doubles.
        /// </summary>
        public decimal MagyarMinOraber;
        /// <summary>
        /// Oszlop1, Oszlop2 and Oszlop3 and the other lists have no initializers, so each is null
        /// until assigned, and code that adds to them has to create them first.
        /// </summary>
        public List<FizbizSor> Oszlop1;
        public List<FizbizSor> Oszlop2;
        public List<FizbizSor> Oszlop3;
        public List<KiesoIdoAdat> KiesoIdok;
        public List<SzabadsagAdat> Szabadsagok;
        public List<Efoglalk> EgyszerusitettFoglNapok;
        public List<GyedIdo> GyedMelletiMunkaVegzes;
        public List<EuoraBerAdat> EUOraberek;
    }

    public class EuoraBerAdat
    {
        /// <summary>
        /// Datum, LedolgOra and EUOraBer are nullable, but Arfolyam is a plain decimal and reads 0
        /// when unset.
        /// </summary>
        public DateTime? Datum;
        public int UjEUAzon;
        public string EUNev;
        public decimal? LedolgOra;
        public decimal? EUOraBer;
        public string DevRovnev;
        public decimal Arfolyam;
    }
}
