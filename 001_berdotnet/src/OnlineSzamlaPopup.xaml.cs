/*
 * A modal dialog that collects a date range, Kezddat to Vegdat, which defaults to the whole
 * previous calendar month. It validates the range through IDataErrorInfo: the indexer passes each
 * bound property name to IsValid(string), which checks the pair of dates against each other.
 * Atalanyadozas picks the rule. When it is off, the span may be at most 32 days; when it is on,
 * both dates must be in the same year. In both cases the end may not come before the start.
 * Validation_Error keeps a count of active binding errors, Tarolhat reads it, and Rendben (or
 * Alt+R) closes the dialog with a true result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for OnlineSzamlaPopup.xaml
    /// </summary>
    public partial class OnlineSzamlaPopup : Window, INotifyPropertyChanged, IDataErrorInfo
    {
        private string m_WindowTitle = "";
        /// <summary>
        /// Number of binding validation errors now shown on the form; Tarolhat is true only while
        /// this is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private DateTime m_Kezddat;
        private DateTime m_Vegdat;
        /// <summary>
        /// Switches IsValid from the 32-day limit to the same-year rule.
        /// </summary>
        private bool m_Atalanyadozas = false;

        public event PropertyChangedEventHandler PropertyChanged;

        public OnlineSzamlaPopup()
        {
            InitializeComponent();
            // Binds the XAML to this window's own properties, so the indexer below serves as the
            // validator for the date fields.
            this.DataContext = this;

            // The first of the current month minus one day gives the last day of the previous
            // month. In January this rolls back to the last day of December of the previous year.
            this.m_Vegdat = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddDays(-1);
            // The first day of that same month, so the default range spans the whole previous
            // month.
            this.m_Kezddat = new DateTime(this.m_Vegdat.Year, this.m_Vegdat.Month, 1);
        }

        public String WindowTitle
        {
            get
            {
                return (this.m_WindowTitle);
            }
            set
            {
                this.m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool Atalanyadozas
        {
            get
            {
                return m_Atalanyadozas;
            }
            set
            {
                m_Atalanyadozas = value;

                // Changing the flag changes which rule applies, so both dates are announced to
                // make WPF query the indexer for them again.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Atalanyadozas"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Kezddat"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Vegdat"));
            }
        }

        public DateTime Kezddat
        {
            get
            {
                return m_Kezddat;
            }

            set
            {
                m_Kezddat = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Kezddat"));
                    // Each date's validity depends on the other, so both are announced. Moving the
                    // start past the end then flags the end field as well.
                    PropertyChanged(this, new PropertyChangedEventArgs("Vegdat"));
                }
            }
        }

        public DateTime Vegdat
        {
            get
            {
                return m_Vegdat;
            }

            set
            {
                m_Vegdat = value;

                if (PropertyChanged != null)
                {
                    // Same pair of notifications as the Kezddat setter, for the same reason.
                    PropertyChanged(this, new PropertyChangedEventArgs("Kezddat"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Vegdat"));
                }
            }
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With Alt held, WPF reports Key.System and puts the actual letter in SystemKey.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.R:
                        // Raising ClickEvent on the button runs RendbenButton_Click exactly as a
                        // mouse click would.
                        this.RendbenButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, this.RendbenButton));
                        break;
                    default:
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Pressing the left button anywhere on the window that is not handled by a child lets
            // the user drag the window.
            this.MouseLeftButtonDown += delegate { DragMove(); };
        }

        private void RendbenButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog, and ShowDialog returns
            // this value.
            this.DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Added raises the count; every other action (Removed) lowers it.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;

            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }

        /// <summary>
        /// WPF calls this for each bound property. A null or empty string means the value is valid.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }

        /// <summary>
        /// Checks both dates directly, without relying on the bindings having raised any errors.
        /// </summary>
        public bool IsValid()
        {
            return string.IsNullOrEmpty(this.IsValid(nameof(this.Kezddat))) &&
                   string.IsNullOrEmpty(this.IsValid(nameof(this.Vegdat)));
        }

        /// <summary>
        /// The checks run in order and a later failure overwrites result, so only the last failing
        /// message is returned. If the end is before the start without Atalanyadozas, the negative
        /// difference skips the 32-day test and the order message stays. If Atalanyadozas is set
        /// and the dates are in different years, the year message replaces it.
        /// </summary>
        private string IsValid(string propertyName)
        {
            string result = null;
            switch (propertyName)
            {
                case nameof(this.Kezddat):
                    if (this.Vegdat < this.Kezddat)
                    {
                        result = "A leválogatás vége nem lehet korábbi, mint a leválogatás kezdete!";
                    }
                    if (!this.m_Atalanyadozas)
                    {
                        // Midnight-to-midnight dates from the 1st to the 2nd of the next month in
                        // a 31-day month differ by 32 days and pass. The 3rd gives 33 days and
                        // fails.
                        if ((this.Vegdat - this.Kezddat).TotalDays > 32)
                        {
                            result = "A leválogatás intevalluma maximum 32 nap lehet!";
                        }
                    }
                    else if (!(this.Vegdat.Year == this.Kezddat.Year))
                    {
                        result = "A leválogatás kezdetének és végének egy évbe kell esnie!";
                    }
                    break;
                // These are the same checks as for Kezddat, so both fields show the same message.
                case nameof(this.Vegdat):
                    if (this.Vegdat < this.Kezddat)
                    {
                        result = "A leválogatás vége nem lehet korábbi, mint a leválogatás kezdete!";
                    }
                    if (!this.m_Atalanyadozas)
                    {
                        if ((this.Vegdat - this.Kezddat).TotalDays > 32)
                        {
                            result = "A leválogatás intevalluma maximum 32 nap lehet!";
                        }
                    }
                    else if (!(this.Vegdat.Year == this.Kezddat.Year))
                    {
                        result = "A leválogatás kezdetének és végének egy évbe kell esnie!";
                    }
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// No object-level error; all errors are reported per property.
        /// </summary>
        public string Error => null;
    }
}
