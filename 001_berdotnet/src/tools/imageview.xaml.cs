/*
 * Shows one image file in a dialog. The constructor only stores the file name, and the Loaded
 * handler adds an imageviewusercontrol to st and has it load that file.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet.tools
{
    /// <summary>
    /// Interaction logic for imageview.xaml
    /// </summary>
    public partial class imageview : Window
    {
        private string _filename = String.Empty;
        private imageviewusercontrol host = new imageviewusercontrol();
        public imageview(string Filename)
        {
            InitializeComponent();
            this._filename = Filename;
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.st.Children.Add(host);
            host.ImageLoad(_filename);

        }

        private void buttonClose1_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog and makes that call
            // return true.
            this.DialogResult = true;
        }
    }
}
