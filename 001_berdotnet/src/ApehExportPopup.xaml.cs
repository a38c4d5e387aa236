/*
 * Modal WPF dialog that asks which of two export kinds to produce, then confirms or cancels. A
 * single short field holds the choice, 0 for ANYK and 1 for ZIP, and the two Boolean properties
 * are complementary views of it, suited to a pair of bound radio buttons. The constructor makes
 * ZIP the starting choice, and Alt+R acts like pressing the confirm button.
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
    public partial class ApehExportPopup : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string m_WindowTitle = "";

        /// <summary>
        /// 0 means ANYK and 1 means ZIP; only the two property setters change it.
        /// </summary>
        private short m_ExportFajta = 0;

        public ApehExportPopup()
        {
            InitializeComponent();
            this.DataContext = this;
            ZIP = true;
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

        public Boolean ANYK
        {
            get { return m_ExportFajta == 0; }
            set
            {
                // Early returns skip the write and the notifications when the value already
                // matches. Setting false selects the other kind: ANYK = false moves the field from
                // 0 to 1, so ZIP then reads true.
                if (value && (m_ExportFajta == 0)) return;
                if (!value && (m_ExportFajta == 1)) return;
                m_ExportFajta = value ? (Int16)0 : (Int16)1;
                if (null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ANYK"));
                    // Both flags derive from one field, so both are announced on every change.
                    PropertyChanged(this, new PropertyChangedEventArgs("ZIP"));
                }
            }
        }

        public Boolean ZIP
        {
            get { return m_ExportFajta == 1; }
            set
            {
                if (value && (m_ExportFajta == 1)) return;
                if (!value && (m_ExportFajta == 0)) return;
                m_ExportFajta = value ? (Int16)1 : (Int16)0;
                if (null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ANYK"));
                    PropertyChanged(this, new PropertyChangedEventArgs("ZIP"));
                }
            }
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only an exact Alt modifier counts, so Alt+Shift+R is ignored; while Alt is held, WPF
            // reports the letter in SystemKey rather than Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.R:
                        // Raising the Click event runs RendbenButton_Click just as a real press
                        // would, closing the dialog with true.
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
            DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
