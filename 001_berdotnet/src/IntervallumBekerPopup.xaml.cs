/*
 * Asks the user for a date range in a dialog and returns it through SzuresKezd, SzuresVeg and
 * DialogResult. The fields are validated through IDataErrorInfo: the indexer passes each property
 * name to IsValid, which reports an error when the end precedes the start. Each date setter
 * announces both properties, so both fields are checked again whenever one changes. Binding errors
 * are counted into Tarolhat, which the OK button can bind to.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace berdotnet
{
    public partial class IntervallumBekerPopup : Window, INotifyPropertyChanged, IDataErrorInfo
    {

        public event PropertyChangedEventHandler PropertyChanged;
        private string m_WindowTitle = "";
        private DateTime m_SzuresKezd;
        private DateTime m_SzuresVeg;

        /// <summary>
        /// Number of binding validation errors currently reported by Validation_Error; zero means
        /// Tarolhat is true.
        /// </summary>
        private int m_ErrorCount = 0;
        public IntervallumBekerPopup(DateTime Tol, DateTime Ig)
        {
            InitializeComponent();
            m_SzuresKezd = Tol;
            m_SzuresVeg = Ig;
            DataContext = this;
        }
        public string WindowTitle
        {
            get
            {
                return m_WindowTitle;
            }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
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
                if (m_SzuresKezd == value) return;
                m_SzuresKezd = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("SzuresKezd"));
                // The other field's error depends on this value, so it is announced too. For
                // example, with start on the 10th and end on the 5th, both fields show an error;
                // moving the start to the 3rd clears both at once.
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("SzuresVeg"));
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
                if (m_SzuresVeg == value) return;
                m_SzuresVeg = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("SzuresVeg"));
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("SzuresKezd"));
            }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog, and ShowDialog returns
            // this value.
            this.DialogResult = true;

        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MouseLeftButtonDown += (a, b) => DragMove();
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Same counting as in the supplement editor: Added increments and Removed decrements,
            // so Tarolhat is true only when the count is back to zero.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        public bool IsValid()
        {
            // Checks both fields directly, without the binding error count; equal start and end
            // dates pass.
            return String.IsNullOrEmpty(IsValid("SzuresKezd")) && String.IsNullOrEmpty(IsValid("SzuresVeg"));
        }

        private string IsValid(string propertyName)
        {
            // Null means no error for the property.
            string errorMessage = null;

            switch (propertyName)
            {
                case "SzuresKezd":
                    if (SzuresKezd == null)
                    {
                        errorMessage = "Az időintervallum kezdetét kötelező megadni!";
                        break;
                    }
                    if (SzuresVeg != null)
                    {
                        if (SzuresVeg < SzuresKezd)
                        {
                            errorMessage = "Hibás időintervallum: Az intervallum kezdete nem lehet későbbi, mint az intervallum vége!";
                        }
                    }
                    break;
                case "SzuresVeg":
                    if (SzuresVeg == null)
                    {
                        errorMessage = "Az időintervallum végét kötelező megadni!";
                        break;
                    }
                    if (SzuresKezd != null)
                    {
                        // Strict comparison, so a range of a single day is valid.
                        if (SzuresVeg < SzuresKezd)
                        {
                            errorMessage = "Hibás időintervallum: Az intervallum vége nem lehet korábbi, mint az intervallum kezdete!";
                        }
                    }
                    break;
                default:
                    // unexpected field name - no validation
                    break;
            }

            return errorMessage;
        }

        public string Error
        {
            // No object-level error is reported; all messages are per property through the
            // indexer.
            get { return null; }
        }
    }
}
