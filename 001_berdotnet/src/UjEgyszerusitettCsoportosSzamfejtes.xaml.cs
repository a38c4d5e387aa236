using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet
{
    /// Interaction logic for UjEgyszerusitettCsoportosSzamfejtes.xaml
    public partial class UjEgyszerusitettCsoportosSzamfejtes : Window, System.ComponentModel.INotifyPropertyChanged, IDataErrorInfo
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string m_WindowTitle = "";
        /// <summary>
        /// Counts the binding validation errors currently shown; Validation_Error raises and lowers
        /// it, and zero means the form may be stored.
        /// </summary>
        private int m_ErrorCount = 0;

        /// <summary>
        /// By default the payroll date and the period end are the last day of the current month and
        /// the period start is its first day. In a 30-day month that gives the 30th, the 1st and
        /// the 30th.
        /// </summary>
        private DateTime m_Szamfejtdat = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month));
        private DateTime m_ElszKezd = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        private DateTime m_ElszVeg = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month));

        private bool m_IdoszakonkentKulon = false;

        /// <summary>
        /// Empty until TarolButton_Click replaces it with the database result.
        /// </summary>
        private List<SzamfejtSegedAdat> m_feldolgozando = new List<SzamfejtSegedAdat>();

        private Int16 m_CsoportMod = 0;

        private berdataprovider dbclient = null;

        public UjEgyszerusitettCsoportosSzamfejtes(berdataprovider DBClient)
        {

            this.InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
        }
        /// <summary>
        /// The caller reads this after the dialog closes. It holds the fetched list after
        /// confirmation, or the initial empty list after a cancel.
        /// </summary>
        public List<SzamfejtSegedAdat> Feldolgozando
        {
            get { return m_feldolgozando; }
        }
        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }
        public DateTime Szamfejtdat
        {
            get { return m_Szamfejtdat; }
            set
            {
                m_Szamfejtdat = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Szamfejtdat"));
                    // ElszVeg is announced too because its validation compares it with
                    // Szamfejtdat, so its error state has to be refreshed.
                    PropertyChanged(this, new PropertyChangedEventArgs("ElszVeg"));
                }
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
                    PropertyChanged(this, new PropertyChangedEventArgs("ElszKezd"));
                    // ElszVeg shares the interval check with ElszKezd, so it is re-validated as
                    // well.
                    PropertyChanged(this, new PropertyChangedEventArgs("ElszVeg"));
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
                    // All three dates are announced because both the interval check and the
                    // payroll-date check depend on the period end.
                    PropertyChanged(this, new PropertyChangedEventArgs("ElszKezd"));
                    PropertyChanged(this, new PropertyChangedEventArgs("ElszVeg"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Szamfejtdat"));
                }
            }
        }
        public static ObservableCollection<KodTablaClass> CsoportosSzamfejtesTipusok
        {
            // Returns the shared list from prgvar. The property is static, so every instance
            // exposes the same collection.
            get { return prgvar.CsoportosSzamfejtesTipusok; }
        }
        public Int16 CsoportMod
        {
            get { return m_CsoportMod; }
            set
            {
                // The equality guard avoids raising a notification when a binding writes back the
                // same value.
                if (m_CsoportMod == value) return;
                m_CsoportMod = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("CsoportMod"));
            }
        }
        public bool IdoszakonkentKulon
        {
            get { return m_IdoszakonkentKulon; }
            set
            {
                if (m_IdoszakonkentKulon == value) return;
                m_IdoszakonkentKulon = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IdoszakonkentKulon"));
                    // Re-announcing Szamfejtdat makes its bindings read the value again and re-run
                    // its validation.
                    PropertyChanged(this, new PropertyChangedEventArgs("Szamfejtdat"));
                }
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
                        // Here the shortcut depends on the error count rather than on the button's
                        // IsEnabled.
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        if (MegsemButton.IsEnabled == true)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        }
                        break;
                }
            }
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MouseLeftButtonDown += delegate { DragMove(); };
        }
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Any action other than Added is treated as a removal. Tarolhat is then re-announced
            // so whatever binds to it is refreshed.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
            else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {           
            // In demo mode only January payroll dates are accepted, and this check runs before any
            // database call.
            if (prgvar.IsDemo)
            {
                if (m_Szamfejtdat.Month != 1)
                {
                    MessageBox.Show("Demó üzemmódban csoportos számfejtést csak január hónapra lehet készíteni!");
                    return;
                }
            }
            // Stops, keeping the dialog open, if the statutory working-time calendar for the
            // payroll year and month is missing.
            if(! dbclient.TorvenyesNaptarLetezik(m_Szamfejtdat.Year,m_Szamfejtdat.Month))
            {
                MessageBox.Show("Hibás a törvényes munkaidő naptár, kérem frissítse a bér paramétereket");
                return;
            }

            // IdoszakonkentKulon is passed through unchanged as the last argument.
            m_feldolgozando = dbclient.DolgAlkLevalogatEgyszerusitettCsoportosSzamfejteshez(m_Szamfejtdat,m_ElszKezd, m_ElszVeg,m_IdoszakonkentKulon);
            // An empty result still closes the dialog with true, after an information message, so
            // the caller has to check Feldolgozando.Count.
            if (m_feldolgozando.Count==0)
            {
                MessageBox.Show("Nincs egyetlen olyan egyszerűsített foglalkoztatás sem, amiről nem készült számfejtés","Információ",MessageBoxButton.OK, MessageBoxImage.Information);
                this.DialogResult = true;
            }
            else
                this.DialogResult = true;
        }
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        #region IDataErrorInfo Members
        public string this[string propertyName]
        {
            get { return this.IsValid(propertyName); }
        }
        /// <summary>
        /// True when none of the three date fields has an error, using the same rules as the
        /// indexer.
        /// </summary>
        public bool IsValid()
        {
            return
                string.IsNullOrEmpty(IsValid("Szamfejtdat")) &&
                string.IsNullOrEmpty(IsValid("ElszKezd")) &&
                string.IsNullOrEmpty(IsValid("ElszVeg"));
        }
        private string IsValid(string propertyName)
        {
            // Null means no error; WPF treats a null or empty string from the indexer as valid.
            string Result = null;

            switch (propertyName)
            {
                // The else belongs to the year test. The payroll date must fall in the year equal
                // to prgvar.Aktidoszak_id, and only then is it compared with the period end. For
                // example, a period ending on the 30th with a payroll date on the 28th is
                // rejected.
                case "Szamfejtdat":
                    {
                        if (Szamfejtdat != null)
							if (Szamfejtdat.Year != prgvar.Aktidoszak_id)
								Result = "Nem aktuális időszakban lévő számfejtés dátumot adott meg!";
							else
								if (Szamfejtdat < ElszVeg)
								Result = "Az elszámolási időszak végénél korábbi számfejtés dátumot nem lehet megadni!";
                    }
                    break;
                case "ElszKezd":
                // Both period fields share one check, so an error caused by either field appears
                // on both. A start after the end is reported first; otherwise the payroll date
                // must not come before the period end.
                case "ElszVeg":
                    {
                        if (ElszKezd != null || ElszVeg != null)
						{
							if (ElszKezd > ElszVeg )
								Result = "Hibás elszámolás időszak intervallum";
							else
								if (Szamfejtdat < ElszVeg)
								Result = "Az elszámolási időszak végénél korábbi számfejtés dátumot nem lehet megadni!";
						}
					}
                    break;
                default:
                    break;
            }
            return Result;
        }
        public string Error
        {
            // No object-level error is reported; every message belongs to a single property.
            get { return null; }
        }
        #endregion IDataErrorInfo Members
    }
}
