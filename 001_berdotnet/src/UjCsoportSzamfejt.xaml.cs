/*
 * A modal window that collects the settings for a group run and, on accept, fetches the list of
 * records to process. The settings are a Szamfejtdat, an ElszKezd–ElszVeg range and three flags.
 * The constructor preloads Szamfejtdat and two of the flags from the list parameter saved under
 * code 1001 for the current user's accnev. Changing Szamfejtdat recomputes the range from the date
 * and the company record. IDataErrorInfo checks the date's year and the order of the range, and
 * the binding validation errors it produces are counted into Tarolhat. TarolButton first checks
 * demo mode and the calendar, then queries the data provider into Feldolgozando. If the user
 * confirms, it writes the settings back under code 1001 and closes with DialogResult true.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.ComponentModel;

namespace berdotnet
{
    public partial class UjCsoportSzamfejt : Window, INotifyPropertyChanged, IDataErrorInfo
    {
        private string m_WindowTitle = "";

        private int m_ErrorCount = 0;

        /// <summary>
        /// Defaults to the last day of the current month; DaysInMonth gives the day, for example 29
        /// for month 2 of a leap year.
        /// </summary>
        private DateTime m_Szamfejtdat = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month)); // Dátum
        /// <summary>
        /// Defaults to day 1 of the current month.
        /// </summary>
        private DateTime m_ElszKezd = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1); // Dátum
        /// <summary>
        /// Defaults to the same last day of the month as Szamfejtdat.
        /// </summary>
        private DateTime m_ElszVeg = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month)); // Dátum
        private Boolean m_VanSzamfejtElokeszit = true;
        private Boolean m_NincsSzamfejtesHonapban = true;
        private Int16 m_CsoportMod = 0;
        private Boolean m_EgyszerusitettNelkul;

        private berdataprovider dbclient = null;
        /// <summary>
        /// Starts empty so Feldolgozando is never null, even if the window closes without a query.
        /// </summary>
        private List<SzamfejtSegedAdat> m_feldolgozando = new List<SzamfejtSegedAdat>();
        public event PropertyChangedEventHandler PropertyChanged;

        public UjCsoportSzamfejt(berdataprovider DBClient, bool egyszerusitettnelkul = false)
        {
            InitializeComponent();
            this.DataContext = this;

            // Must be set before the Szamfejtdat setter runs below, because that setter calls
            // ElszkezdBeAllit, which queries dbclient.
            dbclient = DBClient;

            ListaParameter curParam = new ListaParameter();

            // Loads the parameter row saved under list code 1001 for the current user; with no
            // row, the month-based defaults stay.
            Berlistapar par = dbclient.GetBerListaParam(1001, null, prgvar.Aktuseradat.accnev);
            if (par != null)
            {
                curParam = dbclient.BerListaParamXmlbol(par.param);
                if (curParam.FizBizDatum.HasValue)
                    Szamfejtdat = curParam.FizBizDatum.Value;
                // The stored shorts become flags: only the value 1 gives true.
                VanSzamfejtElokeszit = (curParam.CsakElokesz == 1);
                NincsSzamfejtesHonapban = (curParam.NincsSzamfejtHonapban == 1);
            }


            // Recomputed here as well, so the range also reflects the company record when no saved
            // date was loaded.
            ElszKezd = ElszkezdBeAllit();
            ElszVeg = m_Szamfejtdat;

            this.EgyszerusitettNelkul = egyszerusitettnelkul;


        }


        /// <summary>
        /// Starts from day 1 of Szamfejtdat's month and moves the start to jogutod_utodlas only
        /// when that date falls between day 1 and Szamfejtdat inclusive. For example, with
        /// Szamfejtdat on day 31 and jogutod_utodlas on day 15 of the same month, the start is day
        /// 15. If it is in an earlier month, the start stays day 1.
        /// </summary>
        public DateTime ElszkezdBeAllit()
        {
            DateTime kezd = new DateTime(m_Szamfejtdat.Year, m_Szamfejtdat.Month, 1);
            Bceg bcd = dbclient.GetBcegAdatForList();
            if (bcd.jogutod_utodlas.HasValue)
            {
                if (bcd.jogutod_utodlas >= kezd && bcd.jogutod_utodlas <= m_Szamfejtdat)
                {
                    kezd = bcd.jogutod_utodlas.Value;
                }
            }
            return kezd;
        }

        /// <summary>
        /// Holds the result of the last query made by TarolButton_Click.
        /// </summary>
        public List<SzamfejtSegedAdat> Feldolgozando { get { return m_feldolgozando; } }



        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(@"WindowTitle"));
            }
        }

        public DateTime Szamfejtdat
        {
            get { return m_Szamfejtdat; }
            set
            {
                m_Szamfejtdat = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(@"Szamfejtdat"));
                // Each assignment, even of the same date, resets ElszKezd and ElszVeg and
                // overwrites any range the user entered.
                ElszKezd = ElszkezdBeAllit();
                ElszVeg = m_Szamfejtdat;
            }
        }
        public DateTime ElszKezd
        {
            get { return m_ElszKezd; }
            set
            {
                m_ElszKezd = value;
                if (PropertyChanged != null)
                {
                    // Both names are raised because each is validated against the other, so the
                    // binding for the other field must refresh its error too.
                    PropertyChanged(this, new PropertyChangedEventArgs(@"ElszKezd"));
                    PropertyChanged(this, new PropertyChangedEventArgs(@"ElszVeg"));
                }
            }
        }
        public DateTime ElszVeg
        {
            get { return m_ElszVeg; }
            set
            {
                m_ElszVeg = value;
                if (PropertyChanged != null)
                {
                    // Raises both names for the same cross-field validation reason as ElszKezd.
                    PropertyChanged(this, new PropertyChangedEventArgs(@"ElszKezd"));
                    PropertyChanged(this, new PropertyChangedEventArgs(@"ElszVeg"));
                }
            }
        }

        /// <summary>
        /// Static pass-through to the shared collection held in prgvar.
        /// </summary>
        public static ObservableCollection<KodTablaClass> CsoportosSzamfejtesTipusok
        {
            get
            {
                return prgvar.CsoportosSzamfejtesTipusok;
            }
        }


        public Int16 CsoportMod
        {

            get { return m_CsoportMod; }
            set
            {
                if (m_CsoportMod == value ) return;
                m_CsoportMod = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(@"CsoportMod"));
            }
        }

        public Boolean EgyszerusitettNelkul
        {

            get { return m_EgyszerusitettNelkul; }
            set
            {
                if (m_EgyszerusitettNelkul == value) return;
                m_EgyszerusitettNelkul = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(@"EgyszerusitettNelkul"));
            }
        }

        public Boolean VanSzamfejtElokeszit
        {

            get { return m_VanSzamfejtElokeszit; }
            set
            {
                m_VanSzamfejtElokeszit = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(@"VanSzamfejtElokeszit"));
            }
        }

        public Boolean NincsSzamfejtesHonapban
        {

            get { return m_NincsSzamfejtesHonapban; }
            set
            {
                m_NincsSzamfejtesHonapban = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(@"NincsSzamfejtesHonapban"));
            }
        }

        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.I:
                        // explicit button click
                        if (Tarolhat)
                            this.TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this.TarolButton));
                        break;
                    case Key.S:
                        // explicit button click, but respect IsEnabled flag
                        if (this.MegsemButton.IsEnabled)
                        {
                            this.MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this.MegsemButton));
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += new MouseButtonEventHandler((a, b) => this.DragMove());
        }


        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(@"Tarolhat"));
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // In demo mode only a Szamfejtdat in month 1 is accepted; any other month shows a
            // message and leaves the window open.
            if (prgvar.IsDemo)
            {
                
                if (m_Szamfejtdat.Month != 1)
                {
                    MessageBox.Show("Demó üzemmódban csoportos számfejtést csak január hónapra lehet készíteni!");
                    return;
                }
            }

            // Stops if the provider reports no calendar for the year and month of Szamfejtdat.
            if (!dbclient.TorvenyesNaptarLetezik(m_Szamfejtdat.Year, m_Szamfejtdat.Month))
            {
                MessageBox.Show("Hibás a törvényes munkaidő naptár, kérem frissítse a bér paramétereket");
                return;
            }

            // Replaces the previous result on every click, including when the user later cancels
            // the confirmation.
            m_feldolgozando = dbclient.DolgAlkLevalogatCsoportosSzamfejteshez(m_Szamfejtdat,
                m_ElszKezd, m_ElszVeg, m_VanSzamfejtElokeszit, m_NincsSzamfejtesHonapban,m_EgyszerusitettNelkul);

            // An empty result only informs the user; the window stays open.
            if (m_feldolgozando.Count == 0)
                MessageBox.Show("Nincs egyetlen olyan aktív dolgozó sem, akinek nincs számfejtése a megadott dátumra", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
            else
                if (MessageBox.Show(m_feldolgozando.Count.ToString() + " aktív dolgozót talált a program, akinek nincs erre a dátumra számfejtése. Elkészíti a számfejtést?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {

                ListaParameter curParam = new ListaParameter();

                // The parameter row is reread here rather than reused from the constructor, so it
                // reflects the current stored state.
                Berlistapar par = dbclient.GetBerListaParam(1001, null, prgvar.Aktuseradat.accnev);
                if (par != null)
                {
                    curParam = dbclient.BerListaParamXmlbol(par.param);

                }
                else
                {
                    // With no stored row, a new one is built for code 1001 with an empty listaazon
                    // and the current user's accnev.
                    par = new Berlistapar();
                    par.listakod = 1001;
                    par.listaazon = string.Empty;
                    par.accnev = prgvar.Aktuseradat.accnev;
                    curParam = new ListaParameter();

                }

                // Only the date and the two flags are stored; EgyszerusitettNelkul and the
                // ElszKezd–ElszVeg range are not saved.
                curParam.FizBizDatum = Szamfejtdat;
                curParam.CsakElokesz = m_VanSzamfejtElokeszit ? (short)1 : (short)0;
                curParam.NincsSzamfejtHonapban = m_NincsSzamfejtesHonapban ? (short)1 : (short)0;

                par.param = dbclient.BerListaParamXmlbe(curParam, par.listakod);

                // The second argument to BerListaParamMuv is 1 when a row with the same listakod,
                // listaazon and accnev already exists, and 0 otherwise.
                if (dbclient.BerListaParamExists(par.listakod, par.listaazon, par.accnev))
                    dbclient.BerListaParamMuv(par, 1);
                else
                    dbclient.BerListaParamMuv(par, 0);

                
                // Reached only after the user confirms with OK; closing with true leaves the
                // fetched list in Feldolgozando.
                this.DialogResult = true;
            }


        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        #region IDataErrorInfo Members
        /// <summary>
        /// WPF bindings with data-error validation call this with the bound property name; null or
        /// empty means valid.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }

        /// <summary>
        /// Valid only when all three property checks return no message.
        /// </summary>
        public bool IsValid()
        {
            return (string.IsNullOrEmpty(IsValid("Szamfejtdat")) &&
                    string.IsNullOrEmpty(IsValid("ElszKezd")) &&
                    string.IsNullOrEmpty(IsValid("ElszVeg"))
                );
        }

        private string IsValid(string propertyName)
        {
            string msg = null;

            switch (propertyName)
            {

                case "Szamfejtdat":
                    // The year of Szamfejtdat is compared directly with prgvar.Aktidoszak_id, so
                    // any other year is an error.
                    if (Szamfejtdat.Year != prgvar.Aktidoszak_id)
                    {
                        msg = "Nem aktuális időszakban lévő számfejtés dátumot adott meg";
                    }
                    break;
                case "ElszKezd":
                case "ElszVeg":
                    // Equal start and end dates are allowed; only a start after the end is
                    // rejected, and the same message is reported for both properties.
                    if (ElszKezd>ElszVeg ) msg = "Hibás elszámolás időszak intervallum";
                    break;
                default:

                    break;
            }

            return msg;
        }


        #endregion

        #region IDataErrorInfo Members


        public string Error
        {
            // No object-level error is ever reported; all validation is per property.
            get { return null; }
        }

        #endregion
    }
}
