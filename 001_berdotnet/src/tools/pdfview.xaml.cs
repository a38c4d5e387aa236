/*
 * Shows a PDF file in a dialog by hosting the Windows Forms PdfUserControl inside WPF through a
 * WindowsFormsHost. When the window loads, it either only displays the file or displays and prints
 * it, depending on the constructor's print flag.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet.tools
{
    /// <summary>
    /// Interaction logic for pdfview.xaml
    /// </summary>
    public partial class pdfview : Window
    {
        private string _filename = String.Empty;
        private bool _print = false;
        private System.Windows.Forms.Integration.WindowsFormsHost host = new System.Windows.Forms.Integration.WindowsFormsHost();
        private PdfUserControl uc1 = new PdfUserControl();
        public pdfview(string Filename, bool print = false)
        {
            InitializeComponent();
            this._filename = Filename;
            this._print = print;
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            host.Child = uc1;
            this.st.Children.Add(host);
            if (!_print) uc1.LoadPdf(_filename); else uc1.LoadPdfAndPrint(_filename);

        }

        private void buttonClose1_Click(object sender, RoutedEventArgs e)
        {
            // uc1 is closed before DialogResult ends the dialog.
            uc1.Close();
            this.DialogResult = true;
        }
    }
}
