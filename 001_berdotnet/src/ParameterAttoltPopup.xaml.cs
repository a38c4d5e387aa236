using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Az alkalmazás módok közül választ egyet, amelynek paraméterezése (képlet és korlátok)
    /// átmásolható; OK után a KivAlk a választott alkalmazás mód kódja.
    /// </summary>
    public partial class ParameterAttoltPopup : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string m_WindowTitle = "";
        private List<EditableAlkmodRecord> m_Alkmodok;
        private EditableAlkmodRecord m_KivAlkmod;

        public ParameterAttoltPopup(List<EditableAlkmodRecord> alkmodok)
        {
            InitializeComponent();
            this.DataContext = this;
            m_Alkmodok = alkmodok;
            if (m_Alkmodok.Count > 0) m_KivAlkmod = m_Alkmodok[0];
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

        public List<EditableAlkmodRecord> Alkmodok
        {
            get { return m_Alkmodok; }
        }

        public EditableAlkmodRecord KivAlkmod
        {
            get { return m_KivAlkmod; }
            set
            {
                m_KivAlkmod = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KivAlkmod"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanKivalasztott"));
                }
            }
        }

        public bool VanKivalasztott
        {
            get { return m_KivAlkmod != null; }
        }

        /// <summary>A választott alkalmazás mód kódja (alk_kar).</summary>
        public string KivAlk
        {
            get { return m_KivAlkmod == null ? string.Empty : m_KivAlkmod.AlkKar; }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_KivAlkmod != null) DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void AlkmodDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (m_KivAlkmod != null) DialogResult = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += (a, b) => { DragMove(); };
        }
    }
}
