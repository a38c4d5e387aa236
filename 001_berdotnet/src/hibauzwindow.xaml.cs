/*
 * Binds to itself: the constructor sets DataContext to this window, and Hibauzenetek and
 * WindowTitle are set through their public setters. The close button closes the window, and the
 * send button joins the messages into one clipboard text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet
{
    public partial class HibauzWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Modal-style window that lists error messages and can copy them to the clipboard. It
        /// implements INotifyPropertyChanged, so the bindings see later changes to these
        /// properties.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        string m_WindowTitle = "";

        /// <summary>
        /// Stays null until Hibauzenetek is assigned.
        /// </summary>
        List<string> m_hibauzenetek;

        public HibauzWindow()
        {
            InitializeComponent();

            this.DataContext = this;
        }

        public List<string> Hibauzenetek
        {
            get { return m_hibauzenetek; }
            set 
            { 
                // Only assigning a new list raises a notification; adding to the existing list
                // does not, because List<T> reports no changes.
                m_hibauzenetek = value;
                NotifyPropertyChanged("Hibauzenetek");
            }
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
                NotifyPropertyChanged("WindowTitle");
            }
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void NotifyPropertyChanged(String info)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Drag Window by Control Panel
            this.MouseLeftButtonDown += (a, b) => this.DragMove();

        }

        private void ButtonKuld_Click(object sender, RoutedEventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            // Hibauzenetek must be set before this runs. Each message becomes one line, ending
            // with a line break, in the text placed on the clipboard.
            foreach (string sor in m_hibauzenetek)
            {
                sb.AppendLine(sor);
            }

            Clipboard.SetText(sb.ToString());
        }

    }
}
