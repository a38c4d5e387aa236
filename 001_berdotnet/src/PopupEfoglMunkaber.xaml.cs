/*
 * Shows a modal dialog that asks for one whole number, EFOFizetes, with the window bound to itself
 * and no record or data provider involved. The caller may set WindowTitle and EFOFizetes before
 * showing it, then read DialogResult and, when it is true, EFOFizetes. Validation_Error keeps a
 * count of binding validation errors, and Tarolhat is true only when that count is zero.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using System.ComponentModel;


namespace berdotnet
{
    /// <summary>
    /// Interaction logic for PopupEfoglMunkaber.xaml
    /// </summary>
    public partial class PopupEfoglMunkaber : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        /// <summary>
        /// Starts at 0 and keeps that value unless the caller or a binding sets EFOFizetes.
        /// </summary>
        private int m_EFOFizetes = 0;
        private int m_ErrorCount = 0;

        public PopupEfoglMunkaber()
        {
            InitializeComponent();
            // With the window as its own DataContext, the XAML binds directly to EFOFizetes,
            // WindowTitle and Tarolhat.
            DataContext = this;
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

        public int EFOFizetes
        {
            get { return m_EFOFizetes; }
            set
            {
                m_EFOFizetes = value;
                // This notification lets a value set by the caller after construction show up in
                // the bound control.
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("EFOFizetes"));
            }
        }

        /// <summary>
        /// Setting DialogResult closes a dialog opened with ShowDialog, and ShowDialog returns this
        /// value.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // While Alt is held, WPF reports the letter in SystemKey, and only Alt on its own
            // triggers the shortcuts.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Alt+T follows the button's enabled state. Raising ClickEvent runs
                        // TarolButton_Click exactly as a mouse click does.
                        if (TarolButton.IsEnabled)
                        {
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        }
                        break;
                    case Key.S:
                        if (MegsemButton.IsEnabled)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        }
                        break;
                    default:
                        break;
                }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // DragMove drags the borderless area of the window while the left button stays
            // pressed.
            this.MouseLeftButtonDown += (object a, MouseButtonEventArgs b) => { this.DragMove(); };
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each Added raises the count by one and each removal lowers it. For example, text
            // that fails conversion to an int adds one error, and the count drops back to 0 once
            // the text is valid.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            // Tarolhat has no setter, so bindings learn of its new value only through this
            // notification.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
