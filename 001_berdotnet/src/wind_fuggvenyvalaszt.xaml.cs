/*
 * Provides a WPF picker control over a fixed catalog of formula functions, where each entry has a
 * name, a description and a usage template. The static catalog is wrapped in a collection view.
 * SetOrder sorts that view by name or by description, depending on the mode held in m_Sorrend.
 * Typing in the search box moves the view's current item to the first sorted entry whose chosen
 * column starts with the typed text, ignoring case, and scrolls the grid to it. Each grid
 * selection change raises a notification for Megjegyzes, so bound UI re-reads the usage template
 * of the current item. The constructor must create the view before SetOrder runs, because every
 * sort and search step works on that view.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_fuggvenyvalaszt.xaml
    /// </summary>
    public partial class wind_fuggvenyValaszt : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Static catalog shared by every instance of the control, holding each function's name
        /// (FuggvenyNev), description (FuggvenyLeir) and usage template (FuggvenyMegjegyzes). The
        /// order in which entries are declared here does not set the display order, because
        /// SetOrder replaces it with a sort on name or description. WPF returns the same default
        /// view for the same collection, so a sort applied by one instance of the control is seen
        /// by every other instance. New entries only need those three properties set to be
        /// sortable, searchable and shown.
        /// </summary>
        private static ObservableCollection<FuggvenyekClass> m_Fuggvenyek = new ObservableCollection<FuggvenyekClass>() {
                                                                new FuggvenyekClass()  { FuggvenyNev = "O", FuggvenyLeir = "Összesen",
                                                                FuggvenyMegjegyzes = "O([jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "OM30", FuggvenyLeir = "Összesen M30-ra utolsó hozott adat dátumától",
                                                                FuggvenyMegjegyzes = "OM30([jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "OINT", FuggvenyLeir = "Intervallum összesen ",
                                                                FuggvenyMegjegyzes = "OINT(evtol;hozol;evig;hoig;[jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "OINTK", FuggvenyLeir = "Intervallum összesen KIVA-s nem Koronaag2, ideiglenes függvény",
                                                                FuggvenyMegjegyzes = "OINTK(evtol;hozol;evig;hoig;[jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "OINTM30", FuggvenyLeir = "Intervallum összesen M30-ra utolsó hozott adat dátumától",
                                                                FuggvenyMegjegyzes = "OINTM30(evtol;hozol;evig;hoig;[jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "E", FuggvenyLeir = "Éves összesen",
                                                                FuggvenyMegjegyzes = "E([jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "HA", FuggvenyLeir = "Feltételes kifejezés",
                                                                FuggvenyMegjegyzes = "HA(feltétek;kifejezsés1;kifejezés2)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "MIN", FuggvenyLeir = "Minimum",
                                                                FuggvenyMegjegyzes = "MIN(kifejezés1;kifejezés2;kifejezés3;...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "MAX", FuggvenyLeir = "Maximum",
                                                                FuggvenyMegjegyzes = "MAX(kifejezés1;kifejezés2;kifejezés3;...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "ADO1", FuggvenyLeir = "Adó 1.adótábla alapján",
                                                                FuggvenyMegjegyzes = "ADO1(kifejezes1)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "ADO2", FuggvenyLeir = "Adó 2.adótábla alapján",
                                                                FuggvenyMegjegyzes = "ADO2(kifejezes2)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "ADO3", FuggvenyLeir = "Adó 3.adótábla alapján",
                                                                FuggvenyMegjegyzes = "ADO3(kifejezes2)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "H", FuggvenyLeir = "Hozott adat",
                                                                FuggvenyMegjegyzes = "H([Hozott jogcimkód1];[hozott jogcímkód2];;...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "TH", FuggvenyLeir = "Törthav hozott adat",
                                                                FuggvenyMegjegyzes = "TH([Hozott jogcimkód1];[hozott jogcímkód2];;...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "ABS", FuggvenyLeir = "Abszolút érték",
                                                                FuggvenyMegjegyzes = "ABS(kifejezés)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "KEREK", FuggvenyLeir = "Kerekítés (pl:ezerre kerekítés:-3, két tízedesre:2)",
                                                                FuggvenyMegjegyzes = "KEREK(kifejezés;kerekítés mértéke)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "SUM", FuggvenyLeir = "Összesítés",
                                                                FuggvenyMegjegyzes = "SUM(kifejezés1,kifejezés2...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "EHR", FuggvenyLeir = "Előző havi rendszeres",
                                                                FuggvenyMegjegyzes = "EHR([jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "OT", FuggvenyLeir = "Jogcimek, csoportok értékeinek törthavi összesítése",
                                                                FuggvenyMegjegyzes = "OT([jogc1];[jogc2];<csop1>)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "ET", FuggvenyLeir = "Jogcimek előző teljes havi értékeinek összesítése",
                                                                FuggvenyMegjegyzes = "ET([jogc1];[jogc2])" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "FELKEREK", FuggvenyLeir = "Felfele kerekítés (pl:FELKEREK(312;-3)=1000)",
                                                                FuggvenyMegjegyzes = "FELKEREK(kifejezés;kerekítés mértéke)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "ED", FuggvenyLeir = "Adott hónapban eddigi érték",
                                                                FuggvenyMegjegyzes = "ED([jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "EED", FuggvenyLeir = "Adott évben eddigi érték",
                                                                FuggvenyMegjegyzes = "EED([jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "SZAB", FuggvenyLeir = "Szabadság típus éves napjainak száma",
                                                                FuggvenyMegjegyzes = "SZAB(szabadságtípus azon)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "SZABO", FuggvenyLeir = "Szabadság típus éves óráinak száma",
                                                                FuggvenyMegjegyzes = "SZABO(szabadságtípus azon)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "LORA", FuggvenyLeir = "Ledolgozott órák száma (havibéres)",
                                                                FuggvenyMegjegyzes = "LORA(alkmod(szures);[jogc1])" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "LETSZAM", FuggvenyLeir = "Általános állományi létszám",
                                                                FuggvenyMegjegyzes = "LETSZAM(alkmod(szures))" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "LETSZAMV", FuggvenyLeir = "Általános állományi létszám év elejétől intervallum végéig",
                                                                FuggvenyMegjegyzes = "LETSZAMV(alkmod(szures))" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "LETSZAMK", FuggvenyLeir = "Általános állományi létszám év elejétől intervallum kezdetéig",
                                                                FuggvenyMegjegyzes = "LETSZAMK(alkmod(szures))" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "LETSZAMINT", FuggvenyLeir = "Általános állományi létszám adott intervallumban",
                                                                FuggvenyMegjegyzes = "LETSZAMINT(evtol;hozol;evig;hoig;alkmod(szures))" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "ADOJOVHO", FuggvenyLeir = "Adójóváírás hónapok száma",
                                                                FuggvenyMegjegyzes = "ADOJOVHO(alkmod(szures))" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "ALK", FuggvenyLeir = "Dolg.alk. mód szerepel a felsoroltak között (1,0)",
                                                                FuggvenyMegjegyzes = "ALK(alkmod)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "AM", FuggvenyLeir = "Dolg.alk. alklamzaás minsőség egyezik a megadottal (1,0)",
                                                                FuggvenyMegjegyzes = "AM(alkminkod)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "DED", FuggvenyLeir = "Adott hónapban eddigi érték dolgozóra vonatkoztatva",
                                                                FuggvenyMegjegyzes = "DED([jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "DEV", FuggvenyLeir = "Adott évben eddigi érték dolgozóra vonatkoztatva",
                                                                FuggvenyMegjegyzes = "DEV([jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "KIES", FuggvenyLeir = "Adott típusú kieső idő napjainak száma",
                                                                FuggvenyMegjegyzes = "KIES(kiesőidő azon)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "KIESN", FuggvenyLeir = "Adott típusú kieső idő napjainak számaa negyedev adott honapjában",
                                                                FuggvenyMegjegyzes = "KIESN(honap(1/2/3), kiesőidő azon)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "KIESK", FuggvenyLeir = "Adott típusú kieső idő napjainak száma vészhelyzet esetén",
                                                                FuggvenyMegjegyzes = "KIESK(kiesőidő azon)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "FIZTAV", FuggvenyLeir = "Adott típusú fizetett távollét napjainak száma",
                                                                FuggvenyMegjegyzes = "FIZTAV(fiz.táv típus azon)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "KO", FuggvenyLeir = "Jogcím érték összesítés időkereten belül, számfejtést megelőzően",
                                                                FuggvenyMegjegyzes = "KO([jogc1];[jogc2])" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "SZE", FuggvenyLeir = "Számfejtés előkészítés",
                                                                FuggvenyMegjegyzes = "SZE([jogcimkód1];[jogcímkód2];;...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "DHIDO", FuggvenyLeir = "Dolgozó hetimunkaideje",
                                                                FuggvenyMegjegyzes = "DHIDO(alkmodok)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "OV", FuggvenyLeir = "Összesen év kezdetétől intervallum végéig",
                                                                FuggvenyMegjegyzes = "OV([jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "OK", FuggvenyLeir = "Összesen év kezdetétől intervallum kezdetéig",
                                                                FuggvenyMegjegyzes = "OK([jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "OKN", FuggvenyLeir = "Összesen év kezdetétől a negyedév kezdetéig",
                                                                FuggvenyMegjegyzes = "OKN([jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "OVSZAKK", FuggvenyLeir = "Összesen év kezdetétől intervallum végéig, szakképzési számolásához, ideiglenes függvény csak 2021-re",
                                                                FuggvenyMegjegyzes = "OVSZAKK([jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "OKSZAKK", FuggvenyLeir = "Összesen év kezdetétől intervallum kezdetéig,szakképzési számolásához, ideiglenes függvény csak 2021-re",
                                                                FuggvenyMegjegyzes = "OKSZAKK([jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "OVSZAKK50", FuggvenyLeir = "Összesen július 1-től intervallum végéig, 50% szakképzési számolásához, ideiglenes függvény csak 2021-re",
                                                                FuggvenyMegjegyzes = "OVSZAKK50([jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "OKSZAKK50", FuggvenyLeir = "Összesen július 1-től intervallum kezdetéig, 50%szakképzési számolásához, ideiglenes függvény csak 2021-re",
                                                                FuggvenyMegjegyzes = "OKSZAKK50([jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "OVSZAKKH", FuggvenyLeir = "Összesen év kezdetétől intervallum végéig, szakképzési számolásához,szakkjogos havonta, ideiglenes függvény csak 2021-re",
                                                                FuggvenyMegjegyzes = "OVSZAKKH(szakkjogos;[jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "OKSZAKKH", FuggvenyLeir = "Összesen év kezdetétől intervallum kezdetéig,szakképzési számolásához,szakkjogos havonta, ideiglenes függvény csak 2021-re",
                                                                FuggvenyMegjegyzes = "OKSZAKKH(szakkjogos;[jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "OSZAKKH", FuggvenyLeir = "Összesen szakképzési számolásához,szakkjogos havonta, ideiglenes függvény csak 2021-re",
                                                                FuggvenyMegjegyzes = "OSZAKKH(szakkjogos;[jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "OH", FuggvenyLeir = "Számfejtés hónapjában teljes havi érték",
                                                                FuggvenyMegjegyzes = "OH([jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "PO", FuggvenyLeir = "Pótlék összesen távolléti díj számoláshoz",
                                                                FuggvenyMegjegyzes = "PO(hónap)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "IO", FuggvenyLeir = "Előző n hónap összesen",
                                                                FuggvenyMegjegyzes = "IO(n;[jogcimkód1];[jogcímkód2];[jogcímkód3];..)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "IOQ", FuggvenyLeir = "Órák száma távolléti díj számoláshoz Q alkalamzás mód esetén (csak 2020-ban)",
                                                                FuggvenyMegjegyzes = "IOQ(n)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "PN", FuggvenyLeir = "Pótlék napok száma előző rendszerből távolléti díj számoláshoz",
                                                                FuggvenyMegjegyzes = "PN(hónap)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "ONN", FuggvenyLeir = "Előző négy negyedév összesen",
                                                                FuggvenyMegjegyzes = "ONN([jogcimkód1];[jogcímkód2];[jogcímkód3];<csop1>..)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "EF", FuggvenyLeir = "Egyszerűsített foglalkoztatás (N-nettó,K-közteher,D-nap,H-óra)",
                                                                FuggvenyMegjegyzes = "EF('N')" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "EFB", FuggvenyLeir = "Egyszerűsített foglalkoztatás jellegre bontva (N-nettó,K-közteher,D-nap,H-óra)",
                                                                FuggvenyMegjegyzes = "EFB('07';'N')" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "NF", FuggvenyLeir = "Külföldi minimálbéres órák (O-óra,B-bér)",
                                                                FuggvenyMegjegyzes = "NF('O';'DE')" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "SZOVEG", FuggvenyLeir = "Egész szám szöveggé alakítása",
                                                                FuggvenyMegjegyzes = "SZOVEG(2016)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "ELTER", FuggvenyLeir = "Eltérés az eredeti értékhez képest",
                                                                FuggvenyMegjegyzes = "ELTER([jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "ANY", FuggvenyLeir = "ANYK nyomtatványra átadott érték",
                                                                FuggvenyMegjegyzes = "ANY(nyomtazon;nyomtkod1,nyomtkod2;...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "ANYH", FuggvenyLeir = "ANYK nyomtatványra átadott érték hasonlítása",
                                                                FuggvenyMegjegyzes = "ANYH(hasonlított érték;nyomtazon;nyomtkod)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "UGY", FuggvenyLeir = "Utalás gyakorisága",
                                                                FuggvenyMegjegyzes = "UGY(utalás sor azonosító)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "KIVAHO", FuggvenyLeir = "KIVA-s a hónap végén",
                                                                FuggvenyMegjegyzes = "KIVAHO(ev;ho)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "NO", FuggvenyLeir = "Normativa összesen 2021.01.01.-től a vizsgát megelőző hónapig",
                                                                FuggvenyMegjegyzes = "NO([jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "NKUTO", FuggvenyLeir = "Nem benzinkutas összesen",
                                                                FuggvenyMegjegyzes = "NKUTO([jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "SZOCNEMKER", FuggvenyLeir = "Nem az adott alkalmazásban kérik a szocho kedvezményt",
                                                                FuggvenyMegjegyzes = "SZOCNEMKER([jogcimkód1];[jogcímkód2];[jogcímkód3];...)" },
                                                                new FuggvenyekClass()  { FuggvenyNev = "ATFM", FuggvenyLeir = "Átalányadozó fogalkoztatás minőség egyezik a megadottal (1,0) (2358)",
                                                                FuggvenyMegjegyzes = "ATFM('26')" }
                                                                      };
        /// <summary>
        /// Sorted view over m_Fuggvenyek. It stays null until the constructor assigns it, and
        /// SetOrder, the search handler and Megjegyzes all dereference it.
        /// </summary>
        private ICollectionView m_FuggvenyekView = null;
        /// <summary>
        /// Sort and search mode: 0 works on the function name and 1 works on the description. These
        /// codes match the Kod values in m_Sorrendek and the cases in SetOrder, KeresSzoveg and
        /// KeresTextBox_TextChanged.
        /// </summary>
        private short m_Sorrend = 0;
        /// <summary>
        /// Backing field for Keresett. It starts empty rather than null.
        /// </summary>
        private string m_Keresett = string.Empty;

        /// <summary>
        /// Exposes the view to bindings. The setter raises a notification so that a grid bound to
        /// it picks up a new view when the whole view is replaced.
        /// </summary>
        public ICollectionView FuggvenyRecords
        {
            get { return m_FuggvenyekView; }
            set
            {
                // The field is stored before the event is raised, so handlers that read
                // FuggvenyRecords see the new view.
                m_FuggvenyekView = value;
                // The event is raised only when something has subscribed to PropertyChanged. The
                // same check appears in every notifying member of the control.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("FuggvenyRecords"));
                }
            }
        }

        /// <summary>
        /// Current mode code. Setting it only stores the value and notifies; it does not re-sort
        /// the view, because SetOrder runs from the combo's selection handler or the constructor.
        /// </summary>
        public short Sorrend
        {
            get
            {
                return m_Sorrend;
            }
            set
            {
                m_Sorrend = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    // KeresSzoveg has no setter and is computed from m_Sorrend. Its notification
                    // is raised here so that the search hint shown in bindings changes together
                    // with the mode.
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                }
            }
        }

        /// <summary>
        /// Static choice list for the mode selector. Kod 0 maps to sorting and searching by name,
        /// and Kod 1 maps to sorting and searching by description, matching the switch cases
        /// elsewhere in this class.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>() {
                                                                    new KodTablaClass() {Kod=0,Nev="Függvény név" },
                                                                    new KodTablaClass() {Kod=1,Nev="Függvény leírás" }
        };

        /// <summary>
        /// Read-only access to the shared mode list. It is the same instance for every control, and
        /// nothing here adds to it or removes from it.
        /// </summary>
        public ObservableCollection<KodTablaClass> Sorrendek
        {
            get
            {
                return m_Sorrendek;
            }
        }

        /// <summary>
        /// Holds search text and notifies bindings. Setting it does not start a search, because the
        /// search handler reads the text box's own Text instead.
        /// </summary>
        public string Keresett
        {
            get
            {
                return m_Keresett;
            }
            set
            {
                m_Keresett = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
                }
            }
        }

        /// <summary>
        /// Hint text derived from the current mode. A code other than 0 or 1 gives an empty string.
        /// </summary>
        public string KeresSzoveg
        {
            get
            {
                switch (m_Sorrend)
                {
                    case 0:
                        return "Keresés a függvény nevére";
                    case 1:
                        return "Keresés a függvény leírásra";
                    default:
                        return "";
                }
            }
        }
        /// <summary>
        /// Usage template of the view's current item, found by casting CurrentItem to
        /// FuggvenyekClass. It has no backing field, so bindings refresh only when
        /// FuggvenyListDataGrid_SelectionChanged raises the notification.
        /// </summary>
        public string Megjegyzes
        {
            get
            {
                return ((FuggvenyekClass)FuggvenyRecords.CurrentItem).FuggvenyMegjegyzes;
            }
        }

        /// <summary>
        /// Setup order matters here. The XAML must be loaded before DataContext is set, the view
        /// must exist before SetOrder touches its SortDescriptions, and m_Sorrend's initial value
        /// of 0 means the list first appears sorted by name.
        /// </summary>
        public wind_fuggvenyValaszt()
        {
            InitializeComponent();
            // The control is its own binding source, so the XAML can bind straight to
            // FuggvenyRecords, Sorrend, Sorrendek, KeresSzoveg and Megjegyzes.
            this.DataContext = this;
            // Takes the default view of the static collection rather than creating a separate
            // view. Sort descriptions and the current item therefore live on that shared default
            // view.
            FuggvenyRecords = CollectionViewSource.GetDefaultView(m_Fuggvenyek);
            // Applies the initial sort for m_Sorrend. This must come after FuggvenyRecords is
            // assigned, because SetOrder dereferences the view.
            SetOrder();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Re-applies sorting when the mode combo changes. SetOrder reads m_Sorrend, so the sort
        /// follows whatever value Sorrend holds when this handler runs.
        /// </summary>
        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrder();
        }

        /// <summary>
        /// Replaces the view's sort with a single ascending key chosen by m_Sorrend. Any other mode
        /// value falls through both cases and leaves the existing sort unchanged. The search
        /// handler walks the view in this sorted order, so SetOrder also decides which entry a
        /// prefix search finds first.
        /// </summary>
        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case 0: /*Név*/
                    // The existing sort keys are cleared before one is added; without this,
                    // switching modes would stack keys and the previous column would still take
                    // priority.
                    FuggvenyRecords.SortDescriptions.Clear();
                    FuggvenyRecords.SortDescriptions.Add(new SortDescription("FuggvenyNev", ListSortDirection.Ascending));
                    break;
                case 1: /*Leírás*/
                    FuggvenyRecords.SortDescriptions.Clear();
                    FuggvenyRecords.SortDescriptions.Add(new SortDescription("FuggvenyLeir", ListSortDirection.Ascending));
                    break;
            }
        }

        /// <summary>
        /// Prefix search over the view in its sorted order, using the column that m_Sorrend
        /// selects. The first match becomes the current item and the loop stops. If the text is
        /// empty or nothing matches, the current item is left where it was.
        /// </summary>
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The text comes from the sender text box itself, not from the Keresett property.
            var keresett = (sender as TextBox).Text;
            // Empty input is ignored, so clearing the box does not move the selection.
            if (keresett != "")
            {
                switch (m_Sorrend)
                {
                    case 0: /*Név*/
                        // Enumerating the view yields items in its sorted order. With the name
                        // sort, typing "oin" reaches OINT before OINTK and OINTM30, because OINT
                        // is a prefix of both and so sorts first.
                        foreach (FuggvenyekClass fuggv in FuggvenyRecords)
                        {
                            // Takes at most keresett.Length characters of the name and compares
                            // both sides upper-cased. For "oin" against "OINTK", Substring(0, 3)
                            // gives "OIN", which equals "OIN", so it matches. For "OINTX" against
                            // "OINT", the length is capped at 4, giving "OINT", which differs from
                            // "OINTX", so text longer than a name never matches that name.
                            if (fuggv.FuggvenyNev.Substring(0, Math.Min(keresett.Length, fuggv.FuggvenyNev.Length)).ToUpper() == keresett.ToUpper())
                            {
                                // Moving the view's current item is how the match is selected; the
                                // grid's selection is not set directly.
                                FuggvenyRecords.MoveCurrentTo(fuggv);
                                // Scrolls to the row the grid reports as SelectedItem after the
                                // move, not to fuggv, so the scroll targets whatever the grid
                                // selected as a result of MoveCurrentTo.
                                FuggvenyListDataGrid.ScrollIntoView(FuggvenyListDataGrid.SelectedItem);
                                // Stops at the first match, so only the earliest matching entry in
                                // sorted order is selected.
                                break;
                            }
                        }
                        break;
                    case 1: /*Leírás*/
                        // Same walk over the sorted view as the name case, but it compares
                        // descriptions. This case is reached when m_Sorrend is 1, which is also
                        // when the view is sorted by description.
                        foreach (FuggvenyekClass fuggv in FuggvenyRecords)
                        {
                            // Same capped, case-insensitive prefix test applied to FuggvenyLeir.
                            // For example, "max" matches the description "Maximum" because the
                            // first three characters, upper-cased, are "MAX".
                            if (fuggv.FuggvenyLeir.Substring(0, Math.Min(keresett.Length, fuggv.FuggvenyLeir.Length)).ToUpper() == keresett.ToUpper())
                            {
                                FuggvenyRecords.MoveCurrentTo(fuggv);
                                FuggvenyListDataGrid.ScrollIntoView(FuggvenyListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Megjegyzes is computed on every read, so this notification is what makes bound UI show
        /// the usage template of the newly current item after each selection change. That includes
        /// changes caused by the search handler's MoveCurrentTo.
        /// </summary>
        private void FuggvenyListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Megjegyzes"));
            }
        }
    }
}
