/*
 * A self-bound dialog that edits a title and a date (Verzio), validates the date through
 * IDataErrorInfo, and counts binding validation errors so that Tarolhat is true only while none
 * remain. The two buttons close the window by setting DialogResult, so it has to be shown with
 * ShowDialog. Alt+T triggers TarolButton only while Tarolhat holds.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for VerzioPopup.xaml
    /// </summary>
    public partial class VerzioPopup : Window ,INotifyPropertyChanged, IDataErrorInfo
    {
        private string m_WindowTitle = "";

        public event PropertyChangedEventHandler PropertyChanged;

        public VerzioPopup()
        {
            InitializeComponent();
            // Bindings in the XAML resolve against this window's own properties, so the change
            // notifications raised here reach them.
            this.DataContext = this;
        }

        public string WindowTitle
        {
            get
            {
                return (m_WindowTitle);
            }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        private DateTime m_Verzio = DateTime.Now;
        public DateTime Verzio
        {
            get { return(m_Verzio); }
            set
            {
                // Skipping equal values avoids needless notifications and revalidation.
                if (m_Verzio == value) return;
                m_Verzio = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Verzio"));
            }
        }

        /// <summary>
        /// Added increments the count and a removal decrements it; two failing fields give 2, so
        /// Tarolhat stays false until both clear.
        /// </summary>
        private int m_ErrorCount = 0;
        public Boolean Tarolhat
        {
            get { return (m_ErrorCount == 0); }
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            // Tarolhat is computed, so it needs an explicit notification whenever the count
            // changes.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += delegate { DragMove(); };
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With Alt held, WPF reports the letter in SystemKey rather than Key, and this branch
            // runs only when Alt is the sole modifier.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Raising ClickEvent runs the same handler as a mouse click.
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;

                }
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        /// <summary>
        /// WPF queries this per bound property, and a null or empty result means the value is
        /// valid.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return IsValid(propertyName);
            }
        }

        /// <summary>
        /// Checks only Verzio and ignores the binding error count.
        /// </summary>
        public Boolean IsValid()
        {
            return (String.IsNullOrEmpty(IsValid("Verzio")));
        }


        private string IsValid(string propertyName)
        {
            string s = null;
            switch (propertyName)
            {
                case "Verzio":
                    if (Verzio == null)
                    {
                        s = "A verzió dátum megadása kötelező!";
                        break;
                    }
                    // Only the date part is compared, so any time today passes, while tomorrow at
                    // 00:00 fails.
                    if (Verzio.Date > DateTime.Today)
                    {
                        s = "A verzió dátuma nem lehet későbbi az aktuális napi dátumnál!";
                    }
                    break;
                default:
                    break;
            }
        return s;
        }

        public string Error
        {
            get { return null; }
        }
    }
}
