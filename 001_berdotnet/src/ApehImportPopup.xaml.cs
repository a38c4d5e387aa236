/*
 * A small WPF dialog that lets the user pick one of two import modes and closes with a true or
 * false dialog result. The window is its own binding source, and the Parameter and CSV properties
 * both read one Int16 field, so selecting one clears the other. Alt+R acts like clicking
 * RendbenButton.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace berdotnet
{
    public partial class ApehImportPopup : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string m_WindowTitle = "";

        /// <summary>
        /// 0 selects Parameter and 1 selects CSV; both properties read and write only this field.
        /// </summary>
        private Int16 m_ImportFajta = 0;

        public ApehImportPopup()
        {
            InitializeComponent();
            this.DataContext = this;
            // The field already holds 0, so this hits the early return and raises no event.
            Parameter = true;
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
                if (null != PropertyChanged)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public Boolean Parameter
        {
            get { return m_ImportFajta == 0; }
            set
            {
                // Assigning the current state returns early, so no redundant change events are
                // raised.
                if (value && (m_ImportFajta == 0)) return;
                if (!value && (m_ImportFajta == 1)) return;
                // Assigning false selects the other mode, so clearing Parameter turns CSV on.
                m_ImportFajta = value ? (Int16)0 : (Int16)1;
                if (null != PropertyChanged)
                {
                    // Both names are raised because one field backs both properties, keeping both
                    // bindings in step.
                    PropertyChanged(this, new PropertyChangedEventArgs("Parameter"));
                    PropertyChanged(this, new PropertyChangedEventArgs("CSV"));
                }
            }
        }

        public Boolean CSV
        {
            get { return m_ImportFajta == 1; }
            set
            {
                if (value && (m_ImportFajta == 1)) return;
                if (!value && (m_ImportFajta == 0)) return;
                m_ImportFajta = value ? (Int16)1 : (Int16)0;
                if (null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Parameter"));
                    PropertyChanged(this, new PropertyChangedEventArgs("CSV"));
                }
            }
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Alt combinations arrive in SystemKey rather than Key, and the exact match excludes
            // Ctrl+Alt.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.R:
                        // Raising Click runs RendbenButton_Click just as a mouse click would.
                        RendbenButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, RendbenButton));
                        break;
                    default:
                        break;
                }
            }           
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += (a, b) => { this.DragMove(); };
        }

        private void RendbenButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog and returns this value
            // to the caller.
            DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
