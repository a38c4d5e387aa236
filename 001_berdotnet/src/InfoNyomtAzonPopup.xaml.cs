/*
 * Shows a small modal popup, bound to itself, for entering the InfNyomtAzon string. Rendben or
 * Alt+R closes it with a true result and Megsem with false. InfNyomtAzon holds whatever the
 * bindings last wrote.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for InfoNyomtAzonPopup.xaml
    /// </summary>
    public partial class InfoNyomtAzonPopup : Window, INotifyPropertyChanged
    {
        private String m_WindowTitle = "";
        private String m_InfNyomtAzon = "";

        public event PropertyChangedEventHandler PropertyChanged;

        public InfoNyomtAzonPopup()
        {
            InitializeComponent();
            DataContext = this;
        }

        public String WindowTitle
        {
            get
            {
                return m_WindowTitle;
            }
            set
            {
                m_WindowTitle = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public String InfNyomtAzon
        {
            get
            {
                return m_InfNyomtAzon;
            }
            set
            {
                // Equal values return early, so no redundant PropertyChanged is raised.
                if (m_InfNyomtAzon == value)
                    return;
                m_InfNyomtAzon = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("InfNyomtAzon"));
            }
        }

        /// <summary>
        /// Read from prgvar on each get and never announced through PropertyChanged, so bindings
        /// keep the value they first read.
        /// </summary>
        public bool Minovels
        {
            get
            {
                return prgvar.IsMinovels;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MouseLeftButtonDown += (a, b) => DragMove();
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.R: // Rendben
                        // Alt+R raises the click unconditionally, so there is no check before the
                        // true result.
                        RendbenButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, RendbenButton));
                        break;
                }
            }
        }

        private void RendbenButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window shown with ShowDialog closes it, and ShowDialog
            // returns this value.
            DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
