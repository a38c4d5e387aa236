/*
 * Builds and edits a yearly statement of individual wages and earnings for the current company,
 * then exports it as XML. The constructor loads company data and sets up an expression evaluator.
 * All of the evaluator's interpreters read one shared parameter object, so that object's state
 * steers every formula. BoritoTolt fills the cover page and gets the headcounts from formulas.
 * DolgozokLevalogat, run by the generate button, loads the October employment records and fills
 * each row's fields from dates, codes and parameterised formulas, moving the shared date range and
 * employee as it goes. The send button writes the cover and rows through the data provider, with
 * the writer chosen by year.
 */
using BerKifejezesKiertekelo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Collections.ObjectModel;
using KifejezesKiertekeloLib;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_egyeniberek_2019.xaml
    /// </summary>
    public partial class wind_egyeniberek_2019 : UserControl, INotifyPropertyChanged
    {

        /// <summary>
        /// Supplies company data, parameters, employee rows and the XML writers; it is assigned
        /// once, in the constructor.
        /// </summary>
        berdataprovider dbclient = null;
        private short m_Ev;
        /// <summary>
        /// The cover being edited. Each BoritoTolt call replaces it, so any site reference taken
        /// earlier belongs to the old cover.
        /// </summary>
        private EditableEgyeniBerekBoritoRecord m_Borito;
        /// <summary>
        /// The site whose data sheets the list shows. Only DolgozokLevalogat assigns it, and
        /// VanDolgozo reads it.
        /// </summary>
        private EditableEgyeniBerekTelephelyRecord m_Telephely;
        /// <summary>
        /// The shared evaluation context. The three interpreters registered in the constructor all
        /// hold this instance, so its dates, employee code and employment id decide what every
        /// later formula returns.
        /// </summary>
        private BerKifejezesKiertekelo.BerKifejezesParameter m_BerPar = null;
        private KifejezesKiertekelo m_KifKiert = null;
        private Bceg Ceg;
        private CegAltParameter cegaltpar;
        /// <summary>
        /// Set to true by the generate button after a run; BoritoTolt sets it back to false.
        /// </summary>
        private bool m_Levalogatott = false;
        private System.ComponentModel.ICollectionView m_DolgozosView = null;
        /// <summary>
        /// Static, so every instance shares it. Kod 0 and 1 are the values BoritoTolt puts into
        /// m_LevalogFajta, which DolgozokLevalogat and the 2020 writer then receive.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_LevalogFajtak = new ObservableCollection<KodTablaClass>() { new KodTablaClass() { Kod = 0, Nev = "Minden teljes és rész munkaidős dolgozó" }, new KodTablaClass() { Kod = 1, Nev = "50 fő felett figyelembe veendő dolgozók" } };
        private short m_LevalogFajta = 0;
        /// <summary>
        /// Static as well. FeladButton_Click treats 0 as the 1405 file name prefix and any other
        /// value as the 8073 prefix.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_NyomtatvanyFajtak = new ObservableCollection<KodTablaClass>() { new KodTablaClass() { Kod = 0, Nev = "1405 - Evdevioáltatás az egyéni bérekről és keresetekről" }, new KodTablaClass() { Kod = 1, Nev = "8073 - Evdevioáltatás az egyéni bérekről és keresetekről az 1-4 fős vállalkozások és a kis nonprofit szervezetek számára" } };
        private short m_NyomtatvanyFajta = 0;

        /// <summary>
        /// The order matters. Company data, the alternative parameters and the evaluator must all
        /// exist before BoritoTolt runs at the end, because it reads Ceg and evaluates headcount
        /// formulas. Setting DataContext to the control itself lets the XAML bind straight to these
        /// properties.
        /// </summary>
        public wind_egyeniberek_2019(berdataprovider DBClient)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_Ev = prgvar.Aktidoszak_id;   //alapból évet az aktuális időszak adja meg!!
            m_Borito = new EditableEgyeniBerekBoritoRecord();
            Ceg = dbclient.GetBcegAdatForList();
            cegaltpar = dbclient.CegAltParameterXmlbol(Ceg.cegaltpar);
            m_BerPar = new BerKifejezesKiertekelo.BerKifejezesParameter(dbclient);
            m_KifKiert = new KifejezesKiertekelo(true);
            // Each interpreter gets the same m_BerPar instance, which is why later changes to its
            // fields reach all of them.
            m_KifKiert.ErtelmezoRegisztralas(new BerFunkcioErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerNevErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerOtherTokenErtelmezo(m_BerPar));
            m_BerPar.KepletTipus = 1;  //csak mazsolás képletek
            m_LevalogFajta = 0;
            BoritoTolt();
        }

        public List<idoszakwidthparams> Idoszakok
        {
            get
            {
                // Builds a new list on every read from the global period list, keeping periods
                // whose identifier is 2019 or later.
                return prgvar.idoszakok.Where(f => f.idoszak_azonosito >= 2019).ToList();
            }
        }

        /// <summary>
        /// The setter also announces VanDolgozo. DolgozokLevalogat fills m_Telephely just before it
        /// assigns the view, and VanDolgozo depends on that site.
        /// </summary>
        public System.ComponentModel.ICollectionView DolgozoRecords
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
                    PropertyChanged(this, new PropertyChangedEventArgs("VanDolgozo"));
                }
            }
        }

        public ObservableCollection<KodTablaClass> LevalogFajtak
        {
            get
            {
                return m_LevalogFajtak;
            }
        }

        public ObservableCollection<KodTablaClass> NyomtatvanyFajtak
        {
            get
            {
                return m_NyomtatvanyFajtak;
            }
        }


        /// <summary>
        /// False until a generate run has set a site, and also when that site's sheet list is null
        /// or empty.
        /// </summary>
        public bool VanDolgozo
        {
            get
            {
                if (m_Telephely == null) return false;
                if (m_Telephely.Adatlapok == null) return false;
                return m_Telephely.Adatlapok.Count > 0;
            }
        }

        public bool Levalogatott
        {
            get
            {
                return m_Levalogatott;
            }
            set
            {
                // An equal assignment returns early, so bindings hear only real changes.
                // LevalogFajta and NyomtatvanyFajta work the same way.
                if (m_Levalogatott == value) return;
                m_Levalogatott = value;
                PropertyChanged(this, new PropertyChangedEventArgs("Levalogatott"));
            }
        }

        public short LevalogFajta
        {
            get
            {
                return m_LevalogFajta;
            }
            set
            {
                if (m_LevalogFajta == value) return;
                m_LevalogFajta = value;
                PropertyChanged(this, new PropertyChangedEventArgs("LevalogFajta"));
            }
        }

        public short NyomtatvanyFajta
        {
            get
            {
                return m_NyomtatvanyFajta;
            }
            set
            {
                if (m_NyomtatvanyFajta == value) return;
                m_NyomtatvanyFajta = value;
                PropertyChanged(this, new PropertyChangedEventArgs("NyomtatvanyFajta"));
            }
        }

        /// <summary>
        /// Rebuilds the cover for m_Ev from company data and recomputes the headcounts. It resets
        /// the selection mode and the generated flag. It runs from the constructor and on every
        /// change of the period combo.
        /// </summary>
        public void BoritoTolt()
        {
            Borito = new EditableEgyeniBerekBoritoRecord();
            // Assigning Borito stores the new record in m_Borito through the setter, so later
            // writes through m_Borito and through Borito reach the same record.
            Borito.Ev = m_Ev;
            // The tax number must have at least 8 characters, or Substring throws and the screen
            // cannot build its cover. A missing or short statistical code leaves the parts taken
            // from it empty.
            Borito.Szamjel = Ceg.ceg_adoszam.Substring(0, 8);
            // Szakagazat takes four characters starting at index 8, and Megye takes two starting
            // at index 15. For example, a 17-character code gives characters 9 to 12 and
            // characters 16 to 17.
            Borito.Szakagazat = (Ceg.Ceg_StatisztikaiJel != null && Ceg.Ceg_StatisztikaiJel.Length >= 12) ? Ceg.Ceg_StatisztikaiJel.Substring(8, 4) : string.Empty;
            Borito.Megye = (Ceg.Ceg_StatisztikaiJel != null && Ceg.Ceg_StatisztikaiJel.Length >= 17) ? Ceg.Ceg_StatisztikaiJel.Substring(15, 2) : string.Empty;
            Borito.CegNev = Ceg.ceg_nev;
            // The site address is parsed from the XML stored on the company. The postcode goes
            // into CegIrsz, and the rest is formatted without it.
            cimtipus thely = dbclient.CimXmlbol(Ceg.ceg_telephely);
            Borito.CegIrsz = thely.Irszam;
            Borito.CegCim = dbclient.CimtipusToStringIrszamNelkul(thely);
            // The deadline is January 30 of the following year; for 2019 that is 2020-01-30.
            Borito.BeerkezesiHatarido = new DateTime(m_Ev + 1, 1, 30);
            // The evaluator range is set to October before the headcount formulas run.
            // DolgozokLevalogat later sets it to October again.
            m_BerPar.Datumtol = new DateTime(m_Ev, 10, 1);
            m_BerPar.Datumig = new DateTime(m_Ev, 10, 31);
            // Both counts are set to zero first, so a formula that returns null or a non-numeric
            // value leaves 0 on the cover.
            m_Borito.Letszam = 0;
            m_Borito.Resz = 0;
            m_Borito.MindenMunkaVallaloEgyTelephelyen = 1;
            // Matches the settlement name case-insensitively against the KSH list and takes the
            // first match's code. If no name matches, it takes the default value of the code's
            // type.
            m_Borito.Telepules = KSH.KSHTelepules.Where(t => t.Nev.ToUpper() == thely.Telepules.ToUpper()).Select(t => t.Kod).FirstOrDefault();
            m_Borito.CegVaros = thely.Telepules;

            // Builds a letszam call on the configured employment-mode string and evaluates it over
            // the October range set above. An integer or floating result is converted to decimal;
            // any other result type is ignored.
            m_KifKiert.Kifejezes = "letszam('" + prgvar.EgyeniBerAlkmodok + "')";
            KifejezesKiertekeloLib.Ertek ert;
            ert = m_KifKiert.Kiertekeles();
            if (ert != null)
            {
                if (ert.ErtekTipus == Ertek.Tipus.EgeszErtek)
                    m_Borito.Letszam = Convert.ToDecimal(ert.EgeszErtek);
                else if (ert.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                    m_Borito.Letszam = Convert.ToDecimal(ert.LebegopontosErtek);
            }
            // The part-time count is the sum of two letszam calls on the same string, one with the
            // suffix (R) and one with (A).
            m_KifKiert.Kifejezes = "letszam('" + prgvar.EgyeniBerAlkmodok + "(R)')+letszam('" + prgvar.EgyeniBerAlkmodok + "(A)')";
            ert = m_KifKiert.Kiertekeles();
            if (ert != null)
            {
                if (ert.ErtekTipus == Ertek.Tipus.EgeszErtek)
                    m_Borito.Resz = Convert.ToDecimal(ert.EgeszErtek);
                else if (ert.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                    m_Borito.Resz = Convert.ToDecimal(ert.LebegopontosErtek);
            }
            // The selection mode follows the headcount: above 50 it switches to counting only the
            // people relevant over 50. The user can still change it in the combo box. The field is
            // set directly and the change is announced afterwards.
            if (Borito.Letszam > 50)
            {
                m_LevalogFajta = 1;
            }
            else
            {
                m_LevalogFajta = 0;
            }
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("LevalogFajta"));
            // The cover gets one site, numbered 1, which takes over the cover's Szakagazat.
            Borito.m_TelepHelyek.Add(new EditableEgyeniBerekTelephelyRecord() { Sorszam = 1, Szakagazat = Borito.Szakagazat });
            BerValtErtek valtozo = new BerValtErtek();
            // The contact person fields are read from further values stored under these fixed
            // keys.
            Borito.JHNEV = valtozo.TovabbiErtek("i_jhnev");
            Borito.JBEOSZTAS = valtozo.TovabbiErtek("i_jbeoszt");
            Borito.JTELEFON = valtozo.TovabbiErtek("i_jtelefon");
            Borito.JEMAIL = valtozo.TovabbiErtek("i_jemail");
            Borito.KNEV = valtozo.TovabbiErtek("i_knev");
            Borito.KBEOSZTAS = valtozo.TovabbiErtek("i_kbeoszt");
            Borito.KTELEFON = valtozo.TovabbiErtek("i_ktelefon");
            Borito.KEMAIL = valtozo.TovabbiErtek("i_kemail");

            // Clears the generated flag, because the cover has just been rebuilt.
            Levalogatott = false;
        }

        /// <summary>
        /// Fills the first site's data sheets from October employment records. Each row gets
        /// numbering, codes, service length, year start and end dates, formula results and a
        /// selection flag. Rows that throw are left out and reported.
        /// </summary>
        public void DolgozokLevalogat()
        {
            // Parameters are read for the year with kind 1. If they are missing, an error is shown
            // and the method returns before the cursor changes or any rows are cleared, so the
            // existing rows stay.
            EvdeVioParam aszp = dbclient.GetEvdeVioParam(m_Ev, 1);
            if (aszp == null)
            {
                MessageBox.Show("Hiányzik az egyéni bérek és keresetek paraméterezése!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            EvdeVioParameter aszpar = dbclient.EvdeVioParameterXmlbol(aszp.parameter);
            DateTime dk = new DateTime(m_Ev, 10, 1);
            DateTime vk = new DateTime(m_Ev, 10, 31);
            // This base date is DateTime.MinValue. Adding the elapsed span to it turns a number of
            // days into years and months.
            DateTime alapdatum = new DateTime(1, 1, 1);
            DateTime evelso = new DateTime(m_Ev, 1, 1);
            DateTime evutso = new DateTime(m_Ev, 12, 31);
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            // Takes the cover's first site and clears its previous rows before refilling it.
            m_Telephely = m_Borito.TelepHelyek.First();
            m_Telephely.Adatlapok.Clear();
            // Loads the records active in October for the chosen selection mode. The fourth
            // argument is true when the cover's part-time count is below 10.
            List<EditableEgyeniBerekAdatlapRecord> rekordlista = dbclient.GetAllDolgAlkForEgyeni(dk, vk, m_LevalogFajta, (m_Borito.Resz < 10),true);
            // sorsz grows only for rows that finish without an exception, so V01 stays consecutive
            // across the rows that are added.
            int sorsz = 1;
            List<string> hibauzenetek = new List<string>();
            // The first entry is a header, which is why the message window opens only when the
            // count is above 1.
            hibauzenetek.Add("A következő dolgozóknál nincs megadva a bevallás időpontjában érvényes KSH szerinti iskolai végzettség." + Environment.NewLine+
                " A KSH rendszere az iskolai végzettség kitöltése nélkül nem olvassa be a dolgozó adatait." + Environment.NewLine +
                " Mielőtt elkészítené a feladást szíveskedjék a Dolgozók menüpontban megadni azt.");
            m_BerPar.Datumtol = dk;
            m_BerPar.Datumig = vk;
            // Counts the working days of the whole of October once, while the range is October.
            // Each partial-month interval below is compared against this number.
            double maxhonaptolhi = m_BerPar.GetMunkanapokSzama_Fuggetlen();
            KifejezesKiertekeloLib.Ertek ert;
            foreach (EditableEgyeniBerekAdatlapRecord sor in rekordlista)
            {
                // An exception in a row skips that row and records its name and message, and the
                // other rows go on. Causes include a missing birth or entry date (Value on null),
                // an entry date after October 31 (a negative span goes below DateTime.MinValue)
                // and a formula failure.
                try
                {
                    // A missing education code is only reported. The row is still processed and
                    // added.
                    if (sor.IskVegKSH == null || sor.IskVegKSH == 0) //a KSH valamiért nem tud visszadobni a hiba ellenére dolgozót.
                    {//ez miatt itt kiírom a magnak a listába a nem kitöltött iskolai végzetseégű, akiket nem válogatok le
                        hibauzenetek.Add(sor.DolgNev);
                    }

                    sor.V01 = sorsz;
                    // Maps the employment form codes. 1, 3 and 5 give "1". 2, 4 and 6 give "2" at
                    // 15 or more weekly hours and "5" below that. 7 gives "3", 8 gives "4", and
                    // any other code gives an empty string. A null Hetiora fails the comparison
                    // and gives "5".
                    switch (sor.FoglForma)
                    {
                        case 1:
                        case 3:
                        case 5: sor.V02 = "1"; break;
                        case 2:
                        case 4:
                        case 6: if (sor.Hetiora >= 15) { sor.V02 = "2"; } else { sor.V02 = "5"; } break;
                        case 7: sor.V02 = "3"; break;
                        case 8: sor.V02 = "4"; break;
                        default: sor.V02 = string.Empty; break;
                    }
                    // The stored value is shifted by one, so 0 becomes "1" and 1 becomes "2".
                    sor.V03 = (sor.Neme+1).ToString();
                    sor.V04 = sor.Szuldat.Value.ToString("yyyyMM");
                    // A zero contract type becomes an empty string rather than "0".
                    sor.V05 = (sor.MSzerztip == 0? "" : sor.MSzerztip.ToString() );
                    sor.SzEv = sor.Szuldat.Value.ToString("yyyy");
                    sor.SzHonap = sor.Szuldat.Value.ToString("MM");
                    // Service length takes the days from the entry date to October 31, adds them
                    // to 0001-01-01, and reads year minus one and the month. For example, entry on
                    // 2017-03-15 with year 2019 gives 960 days, which reaches 0003-08-19: SzolgEv
                    // "02" and SzolgHonap "08". Month 12 is folded into the next year with month
                    // 0.
                    TimeSpan eltelt = vk - sor.EBeDat.Value;
                    DateTime szolgnaptol = alapdatum + eltelt;
                    int szev = szolgnaptol.Year - 1;
                    int shonap = szolgnaptol.Month;
                    if (shonap == 12)
                    {
                        shonap = 0;
                        szev++;
                    }
                    sor.SzolgEv = szev.ToString("00");
                    sor.SzolgHonap = shonap.ToString("00");
                    // Null weekly hours become 0.
                    sor.V08 = sor.Hetiora == null ? 0 : (decimal)sor.Hetiora;
                    // Comes from the company's alternative parameters, so it is the same for every
                    // row.
                    sor.V10 = cegaltpar.EtkezesiIdoMunkaido.ToString();
                    // An entry date within the year gives its own day and month. An entry after
                    // the year end leaves the fields blank. An entry before the year start gives
                    // "01" and "01".
                    if (sor.EBeDat.Value >= evelso && sor.EBeDat.Value <= evutso)
                    {
                        sor.JKezdNap = sor.EBeDat.Value.ToString("dd");
                        sor.JKezdHonap = sor.EBeDat.Value.ToString("MM");
                    }
                    else
                    {
                        if (sor.EBeDat > evutso)
                        {
                            sor.JKezdNap = "";
                            sor.JKezdHonap = "";
                        }
                        else
                        {
                            sor.JKezdNap = "01";
                            sor.JKezdHonap = "01";
                        }
                    }
                    // No exit date, or an exit after the year end, gives December 31. An exit
                    // within the year gives its own day and month. An exit before the year start
                    // clears the start fields and leaves the end fields unchanged.
                    if (sor.KilepDat == null || sor.KilepDat > evutso)
                    {
                        sor.JVegHonap = "12";
                        sor.JVegNap = "31";
                    }
                    else
                    {
                        if (sor.KilepDat.Value >= evelso && sor.KilepDat.Value <= evutso)
                        {
                            sor.JVegNap = sor.KilepDat.Value.ToString("dd");
                            sor.JVegHonap = sor.KilepDat.Value.ToString("MM");
                        }
                        else
                        {
                            if (sor.KilepDat < evelso)
                            {
                                sor.JKezdNap = "";
                                sor.JKezdHonap = "";
                            }
                        }
                    }
                    if (sor.IskVegKSH != null) { sor.V13 = sor.IskVegKSH.Value.ToString(); }
                    // Points the shared parameter at this employee and at October. The previous
                    // row left the whole-year range in place, so October must be restored before
                    // this row's formulas. DolgozokLevalogat calls DolgSzamsorListakhoz after
                    // these settings and before any formula.
                    m_BerPar.DolgKod = sor.DolgKod;
                    m_BerPar.DolgAlkId = sor.DolgAlkId;
                    m_BerPar.Datumtol = dk;
                    m_BerPar.Datumig = vk;
                    m_BerPar.DolgSzamsorListakhoz();
                    // Each formula string comes from the year's parameters. A result is stored
                    // only when it is an integer or floating value; otherwise the field keeps the
                    // value it was loaded with.
                    m_KifKiert.Kifejezes = aszpar.v09_Keplet;
                    ert = m_KifKiert.Kiertekeles();
                    if (ert != null)
                    {
                        if (ert.ErtekTipus == Ertek.Tipus.EgeszErtek)
                            sor.V09 = Convert.ToDecimal(ert.EgeszErtek);
                        else if (ert.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                            sor.V09 = Convert.ToDecimal(ert.LebegopontosErtek);
                    }
                    m_KifKiert.Kifejezes = aszpar.v11_Keplet;
                    ert = m_KifKiert.Kiertekeles();
                    if (ert != null)
                    {
                        if (ert.ErtekTipus == Ertek.Tipus.EgeszErtek)
                            sor.V11 = Convert.ToDecimal(ert.EgeszErtek);
                        else if (ert.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                            sor.V11 = Convert.ToDecimal(ert.LebegopontosErtek);
                    }
                    // Unlike the other fields, V16 and V17 use fixed expressions rather than
                    // parameterised formulas.
                    m_KifKiert.Kifejezes = "oraber";
                    ert = m_KifKiert.Kiertekeles();
                    if (ert != null)
                    {
                        if (ert.ErtekTipus == Ertek.Tipus.EgeszErtek)
                            sor.V16 = Convert.ToDecimal(ert.EgeszErtek);
                        else if (ert.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                            sor.V16 = Convert.ToDecimal(ert.LebegopontosErtek);
                    }
                    m_KifKiert.Kifejezes = "haviber";
                    ert = m_KifKiert.Kiertekeles();
                    if (ert != null)
                    {
                        if (ert.ErtekTipus == Ertek.Tipus.EgeszErtek)
                            sor.V17 = Convert.ToDecimal(ert.EgeszErtek);
                        else if (ert.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                            sor.V17 = Convert.ToDecimal(ert.LebegopontosErtek);
                    }
                    m_KifKiert.Kifejezes = aszpar.v18_Keplet;
                    ert = m_KifKiert.Kiertekeles();
                    if (ert != null)
                    {
                        if (ert.ErtekTipus == Ertek.Tipus.EgeszErtek)
                            sor.V18 = Convert.ToDecimal(ert.EgeszErtek);
                        else if (ert.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                            sor.V18 = Convert.ToDecimal(ert.LebegopontosErtek);
                    }
                    m_KifKiert.Kifejezes = aszpar.v19_Keplet;
                    ert = m_KifKiert.Kiertekeles();
                    if (ert != null)
                    {
                        if (ert.ErtekTipus == Ertek.Tipus.EgeszErtek)
                            sor.V19 = Convert.ToDecimal(ert.EgeszErtek);
                        else if (ert.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                            sor.V19 = Convert.ToDecimal(ert.LebegopontosErtek);
                    }
                    m_KifKiert.Kifejezes = aszpar.v20_Keplet;
                    ert = m_KifKiert.Kiertekeles();
                    if (ert != null)
                    {
                        if (ert.ErtekTipus == Ertek.Tipus.EgeszErtek)
                            sor.V20 = Convert.ToDecimal(ert.EgeszErtek);
                        else if (ert.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                            sor.V20 = Convert.ToDecimal(ert.LebegopontosErtek);
                    }
                    m_KifKiert.Kifejezes = aszpar.v21_Keplet;
                    ert = m_KifKiert.Kiertekeles();
                    if (ert != null)
                    {
                        if (ert.ErtekTipus == Ertek.Tipus.EgeszErtek)
                            sor.V21 = Convert.ToDecimal(ert.EgeszErtek);
                        else if (ert.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                            sor.V21 = Convert.ToDecimal(ert.LebegopontosErtek);
                    }
                    m_KifKiert.Kifejezes = aszpar.v22_Keplet;
                    ert = m_KifKiert.Kiertekeles();
                    if (ert != null)
                    {
                        if (ert.ErtekTipus == Ertek.Tipus.EgeszErtek)
                            sor.V22 = Convert.ToDecimal(ert.EgeszErtek);
                        else if (ert.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                            sor.V22 = Convert.ToDecimal(ert.LebegopontosErtek);
                    }
                    m_KifKiert.Kifejezes = aszpar.v23_Keplet;
                    ert = m_KifKiert.Kiertekeles();
                    if (ert != null)
                    {
                        if (ert.ErtekTipus == Ertek.Tipus.EgeszErtek)
                            sor.V23 = Convert.ToDecimal(ert.EgeszErtek);
                        else if (ert.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                            sor.V23 = Convert.ToDecimal(ert.LebegopontosErtek);
                    }
                    // Absence on working days plus the days counted by GetBetegSzabadsagNapok. A
                    // total above 3 unselects the row; this method only ever clears Kijelol and
                    // never sets it.
                    double nemhianyzonap = m_BerPar.GetKiesoidoNapMunkanapon()+ m_BerPar.GetBetegSzabadsagNapok();
                    if (nemhianyzonap > 3)
                    {
                        sor.Kijelol = false;
                    }
                    // For a partial month, the interval is clipped to the entry date and the exit
                    // date. The row is unselected when October's working days exceed the
                    // interval's by more than 3: for example, 23 against 13 gives 10. A null
                    // UKiDat fails the comparison, so the end stays October 31.
                    if (sor.EBeDat.Value > dk || sor.UKiDat < vk)
                    {
                        DateTime d1 = dk;
                        DateTime d2 = vk;
                        if (sor.EBeDat.Value > dk) { d1 = sor.EBeDat.Value; }
                        if (sor.UKiDat < vk) { d2 = sor.UKiDat.Value; }
                        if (maxhonaptolhi - m_BerPar.GetMunkanapokSzama_Intervall(d1, d2) > 3)
                        {
                            sor.Kijelol = false;
                        }
                    }
                    // V24 is still evaluated over October.
                    m_KifKiert.Kifejezes = aszpar.v24_Keplet;
                    ert = m_KifKiert.Kiertekeles();
                    if (ert != null)
                    {
                        if (ert.ErtekTipus == Ertek.Tipus.EgeszErtek)
                            sor.V24 = Convert.ToDecimal(ert.EgeszErtek);
                        else if (ert.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                            sor.V24 = Convert.ToDecimal(ert.LebegopontosErtek);
                    }
                    // V25 and V26 are evaluated over the whole year. The next row sets the range
                    // back to October before its own formulas.
                    m_BerPar.Datumtol = evelso;
                    m_BerPar.Datumig = evutso;
                    m_KifKiert.Kifejezes = aszpar.v25_Keplet;
                    ert = m_KifKiert.Kiertekeles();
                    if (ert != null)
                    {
                        if (ert.ErtekTipus == Ertek.Tipus.EgeszErtek)
                            sor.V25 = Convert.ToDecimal(ert.EgeszErtek);
                        else if (ert.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                            sor.V25 = Convert.ToDecimal(ert.LebegopontosErtek);
                    }
                    m_KifKiert.Kifejezes = aszpar.v26_Keplet;
                    ert = m_KifKiert.Kiertekeles();
                    if (ert != null)
                    {
                        if (ert.ErtekTipus == Ertek.Tipus.EgeszErtek)
                            sor.V26 = Convert.ToDecimal(ert.EgeszErtek);
                        else if (ert.ErtekTipus == Ertek.Tipus.LebegopontosErtek)
                            sor.V26 = Convert.ToDecimal(ert.LebegopontosErtek);
                    }
                   // A row is added only after all its fields are computed, so a row that threw
                   // never reaches the list.
                   m_Telephely.Adatlapok.Add(sor);
                    sorsz++;
                }
                catch (Exception ex)
                {
                    hibauzenetek.Add(sor.DolgNev + ":" + ex.Message);
                }
            }
            // Wraps the sheet collection in its default view, sorted ascending by name without
            // title, with the first row current. The setter announces both DolgozoRecords and
            // VanDolgozo.
            DolgozoRecords = CollectionViewSource.GetDefaultView(m_Telephely.Adatlapok);
            DolgozoRecords.SortDescriptions.Clear();
            DolgozoRecords.SortDescriptions.Add(new SortDescription("DolgNevTitulusNelkul", ListSortDirection.Ascending));
            DolgozoRecords.Refresh();
            DolgozoRecords.MoveCurrentToFirst();
            Mouse.OverrideCursor = null;
            // The message window is owned by the containing window and opens without blocking.
            if (hibauzenetek.Count > 1)
            {
                HibauzWindow hi = new HibauzWindow();
                hi.WindowTitle = "Adat hibák";
                hi.Owner = Window.GetWindow(this);
                hi.Hibauzenetek = hibauzenetek;
                hi.Show();
            }

        }

        /// <summary>
        /// Changing the year does not rebuild the cover; BoritoTolt does that when the period combo
        /// changes.
        /// </summary>
        public short Ev
        {
            get
            {
                return m_Ev;
            }
            set
            {
                if (m_Ev == value) return;
                m_Ev = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Ev"));
                    // Announced together because that text is built from m_Ev.
                    PropertyChanged(this, new PropertyChangedEventArgs("BerMegallapodasSzoveg"));
                }

            }
        }

        public string BerMegallapodasSzoveg
        {
            get
            {
                return "Rendelkezett-e a szervezet " + m_Ev.ToString() + "-ben érvényes kollektív bérmegállapodással(okkal):";
            }
        }

        public string LetszamSzoveg
        {
            get
            {
                return "Teljes és nem teljes munkaidőben és a 60 munkaóránál rövidebb munkaidőben foglalkoztatottak " + m_Ev.ToString() + ". október havi együttes átlagos állományi létszáma eléri az 50 főt?";
            }
        }

        public ObservableCollection<KodTablaClass> IgenNem
        {
            get
            {
                // Returns the program-wide yes/no list, shared with other screens.
                return prgvar.IgenNem;
            }
        }

        public EditableEgyeniBerekBoritoRecord Borito
        {
            get
            {
                return m_Borito;
            }
            set
            {
                // Unlike the other setters, this one does no equality check and always raises the
                // notification.
                m_Borito = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Borito"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;


        private void comboBoxidoszak_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Every period selection rebuilds the cover. This discards manual edits to the cover
            // and clears the generated flag.
            BoritoTolt();
        }


        /// <summary>
        /// Moves to the first row, in the view's sorted order, whose DolgNev starts with the typed
        /// text, ignoring case. For example, "KO" matches a name beginning "Ko". Empty text, or no
        /// generated view, does nothing. A name shorter than the input is compared whole against
        /// the whole input, so it never matches.
        /// </summary>
        private void DolgozoKeresesTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (m_DolgozosView != null)
            {
                string BeirtString = (sender as TextBox).Text;
                if (BeirtString != "")
                {
                    foreach (EditableEgyeniBerekAdatlapRecord item in DolgozoRecords)
                    {
                        if (item.DolgNev.Substring(0, Math.Min(BeirtString.Length, item.DolgNev.Length)).ToUpper() == BeirtString.ToUpper())
                        {
                            DolgozoRecords.MoveCurrentTo(item);
                            // Scrolls to the grid's selected item after the view's current item
                            // has moved.
                            DolgozoListDataGrid.ScrollIntoView(DolgozoListDataGrid.SelectedItem);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the current row in a modal popup, passing the record, the provider and the year.
        /// </summary>
        private void MegnezButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_DolgozosView.CurrentItem != null)
            {
                EditableEgyeniBerekAdatlapRecord rec = (EditableEgyeniBerekAdatlapRecord)m_DolgozosView.CurrentItem;
                EgyeniBerekPopup_2019 egye = new EgyeniBerekPopup_2019(dbclient, rec, m_Ev);
                egye.Owner = Window.GetWindow(this);
                egye.WindowTitle = rec.DolgNev;
                egye.ShowDialog();
            }
        }

        private void FeladButton_Click(object sender, RoutedEventArgs e)
        {
            // A blank statistical code blocks the export before any file dialog opens.
            if (string.IsNullOrWhiteSpace(Ceg.Ceg_StatisztikaiJel))
            {
                MessageBox.Show("Hiányzik az ágazati kódszám, enélkül nem lehet az xml-t beolvasni. Kérem töltse ki a cég adatainál a statisztikai jelet!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            string filename = string.Empty;
            if (m_NyomtatvanyFajta == 0)
            {
                // The file name is built from the company list directory, the form prefix, the
                // last two digits of the year (2019 gives "19") and the company name converted by
                // CegNevToXmlNev.
                filename = prgvar.ListaDirCeg + "adat_1405_" + m_Ev.ToString().Substring(2, 2) + "_ " + strproc.CegNevToXmlNev(Ceg.ceg_nev) + ".xml";
            }
            else
            {
                filename = prgvar.ListaDirCeg + "adat_8073_" + m_Ev.ToString().Substring(2, 2) + "_ " + strproc.CegNevToXmlNev(Ceg.ceg_nev) + ".xml";
            }

                Microsoft.Win32.SaveFileDialog sf = new Microsoft.Win32.SaveFileDialog();
            sf.InitialDirectory = prgvar.ListaDirCeg;
            sf.FileName = filename;
            sf.Filter = "XML Files (*.xml)|*.xml;";
            bool? dres = sf.ShowDialog();
            if (dres == true)
            {
                filename = sf.FileName;
                string hiba = string.Empty;

                // Years before 2020 use the 2019 writer, which receives neither the selection mode
                // nor the form kind. Later years pass both. Each writer returns false and fills
                // hiba when it fails.
                if (m_Ev < 2020)
                {
                    if (!dbclient.EgyeniBerekXml2019(m_Borito, filename, ref hiba))
                    {
                        MessageBox.Show("Hiba történt az xml létrehozása közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        MessageBox.Show("Az xml létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
                else
                {                 

                    if (!dbclient.EgyeniBerekXml2020(m_Borito, filename, ref hiba,m_LevalogFajta,m_NyomtatvanyFajta))
                    {
                        MessageBox.Show("Hiba történt az xml létrehozása közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        MessageBox.Show("Az xml létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            }
        }

        private void GenaralButton_Click(object sender, RoutedEventArgs e)
        {
            DolgozokLevalogat();
            // The flag is set after DolgozokLevalogat returns, including when it stopped at the
            // missing-parameter message.
            Levalogatott = true;
        }

        private void TelepulesKivalButton_Click(object sender, RoutedEventArgs e)
        {
            short kk = 0;
            string kt = string.Empty;
            // With no KSH code yet, the popup starts with kk 0 and the city name; otherwise it
            // starts with kk 1 and the current code.
            if (string.IsNullOrWhiteSpace(Borito.Telepules))
            {
                kk = 0;
                kt = Borito.CegVaros;
            }
            else
            {
                kk = 1;
                kt = Borito.Telepules;
            }
            KSHTelepulesValasztPopup valtwind = new KSHTelepulesValasztPopup(kk, kt);
            valtwind.Owner = Window.GetWindow(this);
            valtwind.WindowTitle = "Település KSH kódjának kiválasztása";
            // The handler is attached before the modal ShowDialog, so it runs when the popup
            // closes.
            valtwind.Closed += new EventHandler(valtwind_Closed);
            valtwind.ShowDialog();
        }

        private void valtwind_Closed(object sender, EventArgs e)
        {
            // The handler detaches itself and copies the chosen code only when DialogResult is
            // true. It then moves focus back to telepbox.
            KSHTelepulesValasztPopup valtwind = sender as KSHTelepulesValasztPopup;
            if (valtwind != null)
            {
                valtwind.Closed -= new EventHandler(valtwind_Closed);
                if (valtwind.DialogResult == true)
                {
                    Borito.Telepules = valtwind.Kivalstring;
                    telepbox.Focus();
                }
            }
        }
    }
}
