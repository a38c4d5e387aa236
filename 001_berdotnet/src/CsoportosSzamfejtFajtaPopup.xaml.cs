/*
 * Modal choice dialog. Each of the two buttons sets CsoportosFajta (1 or 0) and then sets
 * DialogResult to true, which closes the window. The chosen value can be read after ShowDialog
 * returns true.
 */
using System;
using System.Windows;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for CsoportosSzamfejtFajtaPopup.xaml
    /// </summary>
    public partial class CsoportosSzamfejtFajtaPopup : Window, INotifyPropertyChanged
    {
        String m_WindowTitle = "";

        public String WindowTitle
        {
            get { return m_WindowTitle; }
            set { m_WindowTitle = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle")); }
        }

        /// <summary>
        /// Stays 0 until a button sets it, so 0 is both the default value and the value set by
        /// TobbiButton_Click.
        /// </summary>
        short m_CsoportosFajta = 0;

        public short CsoportosFajta
        {
            get { return m_CsoportosFajta; }
            set { m_CsoportosFajta = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("CsoportosFajta")); }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        public CsoportosSzamfejtFajtaPopup()
        {
            InitializeComponent();
            this.DataContext = this;
        }

        private void EgyszeruButton_Click(object sender, RoutedEventArgs e)
        {
            CsoportosFajta = 1;
            this.DialogResult = true;
        }

        private void TobbiButton_Click(object sender, RoutedEventArgs e)
        {
            CsoportosFajta = 0;
            this.DialogResult = true;
        }
    }
}
