/*
 * A modal dialog that asks for a name. On load it focuses the name box once. OK closes the dialog
 * with a true result only when the name box holds non-whitespace text; otherwise it shows an error
 * box and puts focus back on the name box. Cancel closes it with a false result.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet.parameterek
{
    /// <summary>
    /// Interaction logic for UsergroupPopup.xaml
    /// </summary>
    public partial class UsergroupPopup : Window
    {
        UIElement uifocused;
        UIElement lastTextBox;

        private string error = string.Empty;

        public string Devnev = string.Empty;
        public string Devrovnev = string.Empty;
        public string Banknev = string.Empty;
        public int Bankid = 0;

        public UsergroupPopup()
        {
            InitializeComponent();

            // OnLoaded unsubscribes itself, so the focus setup runs only once even if Loaded fires
            // again, for example when the window is re-added to the visual tree.
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= OnLoaded;

            uifocused = tb_nev;
            tb_nev.Focus();

            lastTextBox = dp_devdat;
        }

        private void btOk_Click(object sender, RoutedEventArgs e)
        {
            var senderb = (Button)sender;

            UIElement control = null;
            var isValid = true;

            error = string.Empty;

            // Validation runs only when the sender is btOk; any other button routed to this
            // handler passes straight to a true result.
            if (senderb == btOk)
            {
                if (tb_nev.Text.Trim() == string.Empty)
                {
                    error += "A megnevezést kötelező kitölteni!" + Environment.NewLine;
                    // control keeps the first failing field so focus goes there; with a single
                    // check this is always tb_nev.
                    if (isValid)
                    {
                        control = tb_nev;
                    }
                    isValid = false;
                }

            }
            if (!isValid)
            {
                MessageBox.Show(this, error, "Adat hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                // control is never null here, because every check that clears isValid also sets
                // control.
                control.Focus();
            }
            if (isValid)
            {
                // Setting DialogResult closes a window shown with ShowDialog and becomes that
                // call's return value.
                DialogResult = true;
            }
        }

        private void btCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
