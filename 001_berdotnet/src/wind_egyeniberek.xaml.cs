/*
 * Builds the data for a yearly individual-wages report in a WPF control. BoritoTolt, run at
 * construction and whenever the period combo changes, fills a new cover record with six headcounts
 * for May of the selected year and adds one site to it. DolgozokLevalogat, run by the generate
 * button, loads the employees into the first site and fills each record's V fields by evaluating
 * expressions. Both methods work through one shared parameter object whose dates and employee keys
 * are set before each evaluation. The send button writes the cover to an XML file through the data
 * provider.
 */
using BerKifejezesKiertekelo;
using KifejezesKiertekeloLib;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;

namespace berdotnet
{
    public partial class wind_egyeniberek : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Data provider that supplies company data, the yearly parameter set and the employee
        /// list, and writes the XML output.
        /// </summary>
        private berdataprovider dbclient = null;

        /// <summary>
        /// Shared with the three interpreters registered in the constructor; the dates, formula
        /// type and employee keys set here decide what every later expression reads.
        /// </summary>
        private BerKifejezesParameter m_BerPar = null;

        /// <summary>
        /// Used by setting Kifejezes and then calling Kiertekeles; a null result leaves the target
        /// field at its previous value.
        /// </summary>
        private KifejezesKiertekelo m_KifKiert = null;

        /// <summary>
        /// Year from which every date range is built, for example May 1–31 of this year and the
        /// whole previous calendar year.
        /// </summary>
        private short m_Ev;

        /// <summary>
        /// Cover record; BoritoTolt replaces it through the Borito property each time it runs.
        /// </summary>
        private EditableEgyeniBerekBoritoRecord m_Borito;

        /// <summary>
        /// Site whose Adatlapok hold the generated employee records; it stays null until the first
        /// generation, so VanDolgozo reports false until then.
        /// </summary>
        private EditableEgyeniBerekTelephelyRecord m_Telephely;

        /// <summary>
        /// Set to true after a generation and back to false when BoritoTolt rebuilds the cover.
        /// </summary>
        private bool m_Levalogatott = false;

        private Bceg Ceg;

        private CegAltParameter cegaltpar;

        /// <summary>
        /// Backing field of DolgozoRecords; it stays null until generation, and the search handler
        /// does nothing while it is null.
        /// </summary>
        private ICollectionView m_DolgozosView = null;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Order matters here: the parameter object must exist before the interpreters are built on
        /// it, and Ceg must be loaded before BoritoTolt reads its tax number and statistical code.
        /// </summary>
        public wind_egyeniberek(berdataprovider DBClient)
        {
            this.InitializeComponent();
            // The control is its own binding source, so the XAML binds directly to the properties
            // below.
            this.DataContext = this;

            dbclient = DBClient;

            m_Ev = prgvar.Aktidoszak_id;

            m_Borito = new EditableEgyeniBerekBoritoRecord();

            Ceg = dbclient.GetBcegAdatForList();
            cegaltpar = dbclient.CegAltParameterXmlbol(Ceg.cegaltpar);

            m_BerPar = new BerKifejezesParameter(dbclient);
            m_KifKiert = new KifejezesKiertekelo(true);
            m_KifKiert.ErtelmezoRegisztralas(new BerFunkcioErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerNevErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerOtherTokenErtelmezo(m_BerPar));

            // Set once here; it is already in place when BoritoTolt runs its first evaluation.
            m_BerPar.KepletTipus = 1;
            m_LevalogFajta = 0;

            BoritoTolt();
        }

        /// <summary>
        /// Only periods with an identifier below 2019 are offered, and the filtered list is rebuilt
        /// on every read.
        /// </summary>
        public List<idoszakwidthparams> Idoszakok
        {
            get { return prgvar.idoszakok.Where(f => f.idoszak_azonosito < 2019).ToList(); }
        }

        /// <summary>
        /// The setter also notifies VanDolgozo, so bound controls re-check whether employees exist
        /// each time a new view is assigned.
        /// </summary>
        public ICollectionView DolgozoRecords
        {
            get => m_DolgozosView;
            set
            {
                m_DolgozosView = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(nameof(DolgozoRecords)));
                    PropertyChanged(this, new PropertyChangedEventArgs(nameof(VanDolgozo)));
                }
            }
        }

        /// <summary>
        /// Static, so every instance shares this list; the Kod values 0 and 1 are the values that
        /// m_LevalogFajta passes to the employee query.
        /// </summary>
        private static System.Collections.ObjectModel.ObservableCollection<KodTablaClass> m_LevalogFajtak = new ObservableCollection<KodTablaClass>
        {
          new KodTablaClass{Kod=0,Nev="Minden teljes és rész munkaidős dolgozó"},
          new KodTablaClass{Kod=1,Nev="50 fő felett figyelembe veendő dolgozók"},
        };

        public ObservableCollection<KodTablaClass> LevalogFajtak
        {
            get { return m_LevalogFajtak; }
        }

        private short m_LevalogFajta = 0;

        /// <summary>
        /// True only when a site exists and holds at least one employee record.
        /// </summary>
        public bool VanDolgozo
        {
            get
            {
                if (m_Telephely == null) return false;
                else if (m_Telephely.Adatlapok == null) return false;
                else return m_Telephely.Adatlapok.Count > 0;
            }
        }

        /// <summary>
        /// The change notification is raised only when the value actually changes.
        /// </summary>
        public bool Levalogatott
        {
            get => m_Levalogatott;
            set
            {
                if (m_Levalogatott == value) return;
                m_Levalogatott = value;

                PropertyChanged(this, new PropertyChangedEventArgs(nameof(Levalogatott)));
            }
        }

        /// <summary>
        /// Filter mode that DolgozokLevalogat passes as the third argument of
        /// GetAllDolgAlkForEgyeni.
        /// </summary>
        public short LevalogFajta
        {
            get => m_LevalogFajta;
            set
            {
                if (m_LevalogFajta == value) return;
                m_LevalogFajta = value;

                PropertyChanged(this, new PropertyChangedEventArgs(nameof(LevalogFajta)));
            }
        }

        /// <summary>
        /// Builds a new cover: identifiers from the company data, six headcounts evaluated over May
        /// of m_Ev, a preselected filter mode and one site record.
        /// </summary>
        public void BoritoTolt()
        {
            Borito = new EditableEgyeniBerekBoritoRecord();
            // Szamjel is the first 8 characters of the company tax number, so the tax number must
            // have at least 8 characters.
            Borito.Szamjel = Ceg.ceg_adoszam.Substring(0, 8);
            // Reads the 4 characters after position 8. This is left empty if the statistical code
            // is shorter than 12 characters.
            Borito.Szakagazat = (Ceg.Ceg_StatisztikaiJel != null && Ceg.Ceg_StatisztikaiJel.Length >= 12) ? Ceg.Ceg_StatisztikaiJel.Substring(8, 4) : string.Empty;

            // The letszam expressions below read this range, so it must be set before the first
            // evaluation.
            m_BerPar.Datumtol = new DateTime(m_Ev, 5, 1);
            m_BerPar.Datumig = new DateTime(m_Ev, 5, 31);

            // m_Borito is the record just assigned through Borito, so these defaults ensure that a
            // null evaluation result leaves a headcount of 0.
            m_Borito.Teljes = 0;
            m_Borito.TeljesFizikai = 0;
            m_Borito.TeljesSzellemi = 0;
            m_Borito.Resz = 0;
            m_Borito.ReszFizikai = 0;
            m_Borito.ReszSzellemi = 0;
            m_Borito.Telepules = string.Empty;

            //teljes 
            m_KifKiert.Kifejezes = "letszam('" + prgvar.EgyeniBerAlkmodok + "(T)')";
            // Each of the six blocks builds the expression from prgvar.EgyeniBerAlkmodok plus a
            // category code in parentheses; if that value were X, the first would read
            // letszam('X(T)'). An integer or floating result becomes a decimal, and any other
            // result keeps the 0.
            Ertek e;
            if ((e = m_KifKiert.Kiertekeles()) != null)
            {
                if (e.ErtekTipus == Ertek.Tipus.EgeszErtek) Borito.Teljes = Convert.ToDecimal(e.EgeszErtek); else if (e.ErtekTipus == Ertek.Tipus.LebegopontosErtek) Borito.Teljes = Convert.ToDecimal(e.LebegopontosErtek);
            }
            //teljes szellemi
            m_KifKiert.Kifejezes = "letszam('" + prgvar.EgyeniBerAlkmodok + "(TS)')";
            if ((e = m_KifKiert.Kiertekeles()) != null)
            {
                if (e.ErtekTipus == Ertek.Tipus.EgeszErtek) Borito.TeljesSzellemi = Convert.ToDecimal(e.EgeszErtek); else if (e.ErtekTipus == Ertek.Tipus.LebegopontosErtek) Borito.TeljesSzellemi = Convert.ToDecimal(e.LebegopontosErtek);
            }
            //teljes fizikai
            m_KifKiert.Kifejezes = "letszam('" + prgvar.EgyeniBerAlkmodok + "(TF)')";
            if ((e = m_KifKiert.Kiertekeles()) != null)
            {
                if (e.ErtekTipus == Ertek.Tipus.EgeszErtek) Borito.TeljesFizikai = Convert.ToDecimal(e.EgeszErtek); else if (e.ErtekTipus == Ertek.Tipus.LebegopontosErtek) Borito.TeljesFizikai = Convert.ToDecimal(e.LebegopontosErtek);
            }
            //resz
            m_KifKiert.Kifejezes = "letszam('" + prgvar.EgyeniBerAlkmodok + "(R)')";
            if ((e = m_KifKiert.Kiertekeles()) != null)
            {
                if (e.ErtekTipus == Ertek.Tipus.EgeszErtek) Borito.Resz = Convert.ToDecimal(e.EgeszErtek); else if (e.ErtekTipus == Ertek.Tipus.LebegopontosErtek) Borito.Resz = Convert.ToDecimal(e.LebegopontosErtek);
            }
            //resz szellemi
            m_KifKiert.Kifejezes = "letszam('" + prgvar.EgyeniBerAlkmodok + "(RS)')";
            if ((e = m_KifKiert.Kiertekeles()) != null)
            {
                if (e.ErtekTipus == Ertek.Tipus.EgeszErtek) Borito.ReszSzellemi = Convert.ToDecimal(e.EgeszErtek); else if (e.ErtekTipus == Ertek.Tipus.LebegopontosErtek) Borito.ReszSzellemi = Convert.ToDecimal(e.LebegopontosErtek);
            }
            //resz fizikai
            m_KifKiert.Kifejezes = "letszam('" + prgvar.EgyeniBerAlkmodok + "(RF)')";
            if ((e = m_KifKiert.Kiertekeles()) != null)
            {
                if (e.ErtekTipus == Ertek.Tipus.EgeszErtek) Borito.ReszFizikai = Convert.ToDecimal(e.EgeszErtek); else if (e.ErtekTipus == Ertek.Tipus.LebegopontosErtek) Borito.ReszFizikai = Convert.ToDecimal(e.LebegopontosErtek);
            }

            // With more than 50 full-time plus part-time staff, selection mode 1 is preselected;
            // otherwise mode 0 is used. The backing field is set directly, and the change is
            // announced afterwards.
            if (Borito.Teljes + Borito.Resz > 50)
            {
                //50 fő felett figyelemvevendő
                m_LevalogFajta = 1;
            }
            else
            {
                //minden dolgozót lehoz
                m_LevalogFajta = 0;
            }
            // The mode was written to the field directly, so the bound selector is notified here;
            // for example, 40 full-time plus 12 part-time staff gives 52 > 50 and selects mode 1.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(nameof(LevalogFajta)));
            //telephely
            Borito.m_TelepHelyek.Add(new EditableEgyeniBerekTelephelyRecord { Sorszam = 1, Szakagazat = Borito.Szakagazat });

            // Marks any earlier generated list as out of date for the rebuilt cover.
            Levalogatott = false;
        }

        /// <summary>
        /// Loads the employees for May of m_Ev, computes each record's report fields, adds them to
        /// the first site and exposes them as a view sorted by name.
        /// </summary>
        public void DolgozokLevalogat()
        {
            // A missing parameter set for the year stops the method before the cursor changes or
            // the list is cleared.
            EvdeVioParam adsp = dbclient.GetEvdeVioParam(m_Ev, 1);
            if (adsp == null)
            {
                MessageBox.Show("Hiányzik az egyéni bérek és keresetek paraméterezése!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            EvdeVioParameter adszpar = dbclient.EvdeVioParameterXmlbol(adsp.parameter);

            DateTime mindatum = new DateTime(m_Ev, 5, 1);
            DateTime maxdatum = new DateTime(m_Ev, 5, 31);

            // Base date used to turn an elapsed time span into a count of years and months for
            // V06.
            DateTime basedate = new DateTime(1, 1, 1);

            // The previous calendar year is used for the V12 entry month and for the V25 and V26
            // formulas.
            DateTime min20datum = new DateTime(m_Ev - 1, 1, 1);
            DateTime max20datum = new DateTime(m_Ev - 1, 12, 31);

            // Wait cursor for the whole loop; it is reset at the end of the method.
            System.Windows.Input.Mouse.OverrideCursor = Cursors.Wait;
            m_Telephely = m_Borito.TelepHelyek.First();
            // Clears the earlier results so that running the generation again does not duplicate
            // records.
            m_Telephely.Adatlapok.Clear();

            // Passes the May range, the chosen filter mode and whether the part-time headcount on
            // the cover is below 10.
            var dolgi = dbclient.GetAllDolgAlkForEgyeni(mindatum, maxdatum, m_LevalogFajta, m_Borito.Resz < 10, false);

            int sorsz = 1;

            //Havi munkanapok
            m_BerPar.Datumtol = mindatum;
            m_BerPar.Datumig = maxdatum;
            // May's working-day count is computed once and serves as the reference for the
            // partial-month check in the loop.
            double h_munkanap = m_BerPar.GetMunkanapokSzama_Fuggetlen();

            Ertek e;
            foreach (var item in dolgi)
            {
                // Sequence number in query order; the view later sorts by name, so the displayed
                // order can differ from V01.
                item.V01 = sorsz;

                // Empty when the employment form is null or 0.
                item.V02 = (item.FoglForma == null || item.FoglForma == 0 ? string.Empty : item.FoglForma.ToString());
                // Shifts the stored value by one, for example 0 becomes "1".
                item.V03 = (item.Neme + 1).ToString();

                // Birth year and month, for example 14 March 1985 becomes "198503".
                item.V04 = item.Szuldat.Value.ToString("yyyyMM");
                item.V05 = (item.MSzerztip == 0 ? "" : item.MSzerztip.ToString());

                // Adds the span from entry to May 31 to year 1, so Year − 1 counts whole years;
                // entry on 2015‑03‑01 with year 2020 gives 1917 days, which is 0006‑04‑02 and so
                // "504". The "#" format prints nothing for 0 years.
                TimeSpan munkaviszonyBelep = maxdatum - item.EBeDat.Value;
                DateTime v06 = basedate + munkaviszonyBelep;
                item.V06 = (v06.Year - 1).ToString("#") + v06.Month.ToString("00");

                // Weekly hours, or 0 when they are not set.
                item.V08 = item.Hetiora == null ? 0 : (decimal)item.Hetiora.Value;
                item.V10 = cegaltpar.EtkezesiIdoMunkaido.ToString();

                // Entry month only for entry during the previous calendar year; entry on
                // 2019‑07‑15 with year 2020 gives "7".
                if (item.EBeDat.Value >= min20datum && item.EBeDat.Value <= max20datum)
                    item.V12 = item.EBeDat.Value.Month.ToString(); //12
                else
                    item.V12 = string.Empty;

                // Concatenates the two codes, for example 3 and 2 give "32"; the field is empty
                // when either code is missing.
                if (item.IskVeg == null || item.SzakkSzint == null)
                    item.V13 = string.Empty;
                else
                {
                    item.V13 = item.IskVeg.Value.ToString() + item.SzakkSzint.Value.ToString();
                }

                // Keys and May range are set, and DolgSzamsorListakhoz runs, before any expression
                // or day count for this employee, because those read this state.
                m_BerPar.DolgKod = item.DolgKod;
                m_BerPar.DolgAlkId = item.DolgAlkId;
                m_BerPar.Datumtol = mindatum;
                m_BerPar.Datumig = maxdatum;
                m_BerPar.DolgSzamsorListakhoz();

                //v09
                m_KifKiert.Kifejezes = adszpar.v09_Keplet;
                // V09 to V24 use formulas from the parameter set, or fixed expressions for V16 and
                // V17, all evaluated over May; a null result or an unhandled type leaves the field
                // unchanged.
                if ((e = m_KifKiert.Kiertekeles()) != null)
                {
                    if (e.ErtekTipus == Ertek.Tipus.EgeszErtek) item.V09 = Convert.ToDecimal(e.EgeszErtek); else if (e.ErtekTipus == Ertek.Tipus.LebegopontosErtek) item.V09 = Convert.ToDecimal(e.LebegopontosErtek);
                }
                //v11 éjszaki munkavégzés óráinak összesen
                m_KifKiert.Kifejezes = adszpar.v11_Keplet;
                if ((e = m_KifKiert.Kiertekeles()) != null)
                {
                    if (e.ErtekTipus == Ertek.Tipus.EgeszErtek) item.V11 = Convert.ToDecimal(e.EgeszErtek); else if (e.ErtekTipus == Ertek.Tipus.LebegopontosErtek) item.V11 = Convert.ToDecimal(e.LebegopontosErtek);
                }
                //v16 óradij
                m_KifKiert.Kifejezes = @"oraber";
                if ((e = m_KifKiert.Kiertekeles()) != null)
                {
                    if (e.ErtekTipus == Ertek.Tipus.EgeszErtek) item.V16 = Convert.ToDecimal(e.EgeszErtek); else if (e.ErtekTipus == Ertek.Tipus.LebegopontosErtek) item.V16 = Convert.ToDecimal(e.LebegopontosErtek);
                }
                //v17 havidij
                m_KifKiert.Kifejezes = @"haviber";
                if ((e = m_KifKiert.Kiertekeles()) != null)
                {
                    if (e.ErtekTipus == Ertek.Tipus.EgeszErtek) item.V17 = Convert.ToDecimal(e.EgeszErtek); else if (e.ErtekTipus == Ertek.Tipus.LebegopontosErtek) item.V17 = Convert.ToDecimal(e.LebegopontosErtek);
                }
                //v18 cafetéria   
                m_KifKiert.Kifejezes = adszpar.v18_Keplet;
                if ((e = m_KifKiert.Kiertekeles()) != null)
                {
                    if (e.ErtekTipus == Ertek.Tipus.EgeszErtek) item.V18 = Convert.ToDecimal(e.EgeszErtek); else if (e.ErtekTipus == Ertek.Tipus.LebegopontosErtek) item.V18 = Convert.ToDecimal(e.LebegopontosErtek);
                }


                //v19
                m_KifKiert.Kifejezes = adszpar.v19_Keplet;
                if ((e = m_KifKiert.Kiertekeles()) != null)
                {
                    if (e.ErtekTipus == Ertek.Tipus.EgeszErtek) item.V19 = Convert.ToDecimal(e.EgeszErtek); else if (e.ErtekTipus == Ertek.Tipus.LebegopontosErtek) item.V19 = Convert.ToDecimal(e.LebegopontosErtek);
                }

                //v20
                m_KifKiert.Kifejezes = adszpar.v20_Keplet;
                if ((e = m_KifKiert.Kiertekeles()) != null)
                {
                    if (e.ErtekTipus == Ertek.Tipus.EgeszErtek) item.V20 = Convert.ToDecimal(e.EgeszErtek); else if (e.ErtekTipus == Ertek.Tipus.LebegopontosErtek) item.V20 = Convert.ToDecimal(e.LebegopontosErtek);
                }

                //v21
                m_KifKiert.Kifejezes = adszpar.v21_Keplet;
                if ((e = m_KifKiert.Kiertekeles()) != null)
                {
                    if (e.ErtekTipus == Ertek.Tipus.EgeszErtek) item.V21 = Convert.ToDecimal(e.EgeszErtek); else if (e.ErtekTipus == Ertek.Tipus.LebegopontosErtek) item.V21 = Convert.ToDecimal(e.LebegopontosErtek);
                }

                //v22
                m_KifKiert.Kifejezes = adszpar.v22_Keplet;
                if ((e = m_KifKiert.Kiertekeles()) != null)
                {
                    if (e.ErtekTipus == Ertek.Tipus.EgeszErtek) item.V22 = Convert.ToDecimal(e.EgeszErtek); else if (e.ErtekTipus == Ertek.Tipus.LebegopontosErtek) item.V22 = Convert.ToDecimal(e.LebegopontosErtek);
                }

                //v23
                m_KifKiert.Kifejezes = adszpar.v23_Keplet;
                if ((e = m_KifKiert.Kiertekeles()) != null)
                {
                    if (e.ErtekTipus == Ertek.Tipus.EgeszErtek) item.V23 = Convert.ToDecimal(e.EgeszErtek); else if (e.ErtekTipus == Ertek.Tipus.LebegopontosErtek) item.V23 = Convert.ToDecimal(e.LebegopontosErtek);
                }

                // If absence days on working days plus sick-leave days exceed 3, the record is
                // unchecked but still listed; for example 2 + 2 = 4 unchecks it.
                double kiesmu_ahid =
                m_BerPar.GetKiesoidoNapMunkanapon() +
                m_BerPar.GetBetegSzabadsagNapok();
                if (kiesmu_ahid > 3)
                {
                    item.Kijelol = false;
                }

                // Runs only when entry is after May 1 or exit is before May 31, because a
                // comparison with a null date is false. The range is clipped to the employment,
                // and the record is unchecked when it lost more than 3 working days; for example
                // 21 − 17 = 4 unchecks it. Kijelol is never set to true here.
                if ((item.EBeDat > mindatum) || (item.UKiDat < maxdatum))
                {
                    DateTime eddig = mindatum;
                    DateTime eddigmeg = maxdatum;
                    if (item.EBeDat > mindatum) eddig = item.EBeDat.Value;
                    if (item.UKiDat < maxdatum) eddigmeg = item.UKiDat.Value;

                    if (h_munkanap - m_BerPar.GetMunkanapokSzama_Intervall(eddig, eddigmeg) > 3)
                        item.Kijelol = false; 
                }

                //v24
                m_KifKiert.Kifejezes = adszpar.v24_Keplet;
                // V24 is still evaluated over May; it must stay before the range switch below.
                if ((e = m_KifKiert.Kiertekeles()) != null)
                {
                    if (e.ErtekTipus == Ertek.Tipus.EgeszErtek) item.V24 = Convert.ToDecimal(e.EgeszErtek); else if (e.ErtekTipus == Ertek.Tipus.LebegopontosErtek) item.V24 = Convert.ToDecimal(e.LebegopontosErtek);
                }

                //v25 előző év
                m_BerPar.Datumtol = min20datum;
                m_BerPar.Datumig = max20datum;
                m_KifKiert.Kifejezes = adszpar.v25_Keplet;
                if ((e = m_KifKiert.Kiertekeles()) != null)
                {
                    if (e.ErtekTipus == Ertek.Tipus.EgeszErtek) item.V25 = Convert.ToDecimal(e.EgeszErtek); else if (e.ErtekTipus == Ertek.Tipus.LebegopontosErtek) item.V25 = Convert.ToDecimal(e.LebegopontosErtek);
                }

                //v26 előző év
                m_KifKiert.Kifejezes = adszpar.v26_Keplet;
                if ((e = m_KifKiert.Kiertekeles()) != null)
                {
                    if (e.ErtekTipus == Ertek.Tipus.EgeszErtek) item.V26 = Convert.ToDecimal(e.EgeszErtek); else if (e.ErtekTipus == Ertek.Tipus.LebegopontosErtek) item.V26 = Convert.ToDecimal(e.LebegopontosErtek);
                }

                m_Telephely.Adatlapok.Add(item);
                sorsz++;

            }

            // Assigning through the property also notifies VanDolgozo; the view is then sorted by
            // the name without its title.
            DolgozoRecords = CollectionViewSource.GetDefaultView(m_Telephely.Adatlapok);
            DolgozoRecords.SortDescriptions.Clear();
            DolgozoRecords.SortDescriptions.Add(new SortDescription(nameof(EditableEgyeniBerekAdatlapRecord.DolgNevTitulusNelkul), ListSortDirection.Ascending));

            DolgozoRecords.Refresh();
            // Selects the first employee in sorted order, so the view button has a current item.
            DolgozoRecords.MoveCurrentToFirst();
            System.Windows.Input.Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Changing the year only raises a notification; dates change only when BoritoTolt or
        /// DolgozokLevalogat next runs.
        /// </summary>
        public short Ev
        {
            get => m_Ev;
            set
            {
                if (m_Ev == value) return;
                m_Ev = value;

                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(nameof(Ev)));
            }
        }

        public EditableEgyeniBerekBoritoRecord Borito
        {
            get => m_Borito;
            set
            {
                m_Borito = value;

                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(nameof(Borito)));
            }
        }

        /// <summary>
        /// Rebuilds the cover for the new period and clears Levalogatott; the employee list is not
        /// regenerated.
        /// </summary>
        private void comboBoxidoszak_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BoritoTolt();
        }

        /// <summary>
        /// Moves to the first employee in the view's sorted order whose name starts with the typed
        /// text, ignoring case; "ko" matches "Kovács Anna". A name shorter than the text never
        /// matches, and empty text does nothing.
        /// </summary>
        private void DolgozoKeresesTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {

            if (m_DolgozosView != null)
            {
                string szov = (sender as TextBox).Text;
                if (szov != "")
                {
                    foreach (EditableEgyeniBerekAdatlapRecord dolg in DolgozoRecords)
                    {
                        if (dolg.DolgNev.Substring(0, Math.Min(szov.Length, dolg.DolgNev.Length)).ToUpper() == szov.ToUpper())
                        {
                            DolgozoRecords.MoveCurrentTo(dolg);
                            // Scrolls the grid to its selected item after the view's current item
                            // moves.
                            DolgozoListDataGrid.ScrollIntoView(DolgozoListDataGrid.SelectedItem);
                            break;
                        }
                    }
                }

            }

        }

        /// <summary>
        /// Opens a modal detail window for the current employee with the active year and the
        /// employee's name as the title.
        /// </summary>
        private void MegnezButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_DolgozosView.CurrentItem != null)
            {
                EditableEgyeniBerekAdatlapRecord item = (EditableEgyeniBerekAdatlapRecord)m_DolgozosView.CurrentItem;

                EgyeniBerekPopup childwind = new EgyeniBerekPopup(dbclient, item, m_Ev);
                childwind.Owner = Window.GetWindow(this);
                childwind.WindowTitle = item.DolgNev;

                childwind.ShowDialog();
            }
        }

        /// <summary>
        /// Requires the company statistical code, offers a file named after Szamjel in the company
        /// list folder, and writes the cover; the provider returns its error text through befHiba.
        /// </summary>
        private void FeladButton_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(Ceg.Ceg_StatisztikaiJel))
            {
                MessageBox.Show("Hiányzik az ágazati kódszám, enélkül nem lehet az xml-t beolvasni. Kérem töltse ki a cég adatainál a statisztikai jelet!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            string fileName = prgvar.ListaDirCeg + m_Borito.Szamjel + ".xml";

            Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
            sfd.InitialDirectory = prgvar.ListaDirCeg;
            sfd.FileName = fileName;
            sfd.Filter = "XML Files (*.xml)|*.xml;";
            bool? result = sfd.ShowDialog();
            if (result == true)
            {
                fileName = sfd.FileName;

                string befHiba = string.Empty;
                if (!dbclient.EgyeniBerekXml(m_Borito, fileName, ref befHiba))
                {
                    MessageBox.Show("Hiba történt az xml létrehozása közben!" + Environment.NewLine + befHiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    MessageBox.Show("Az xml létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }

            }
        }

        /// <summary>
        /// Generates the list first and only then marks it as generated.
        /// </summary>
        private void GenaralButton_Click(object sender, RoutedEventArgs e)
        {
            DolgozokLevalogat();
            Levalogatott = true;
        }
    }
}
