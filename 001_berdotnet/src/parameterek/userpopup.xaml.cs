/*
 * A dialog that edits a user account: name, login name, email, phone number, a password typed
 * twice, and a login security level. The caller sets secmax and sec before showing it. On load,
 * the combo box is filled with one option, plus a second when secmax is 1 or more and a third when
 * it is 2 or more, and entry sec is selected. OK copies the chosen index back into sec and checks
 * every rule. It then either closes with a true result or shows all messages together and focuses
 * the first failing field.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet.parameterek
{
    /// <summary>
    /// Interaction logic for UserPopup.xaml
    /// </summary>
    public partial class UserPopup : Window
    {
        UIElement uifocused;
        UIElement lastTextBox;

        private string error = string.Empty;
        public short secmax = 0;
        public short sec = 0;

        public UserPopup()
        {
            InitializeComponent();

            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= OnLoaded;

            uifocused = tb_nev;
            tb_nev.Focus();

            lastTextBox = tb_pass2;

            ComboBox cbsc = cb_secur;
            List<string> lj = new List<string>();
            lj.Add("Belépés biztonsági kód nélkül");
            // The option index is the level stored in sec: 0 means no code, 1 means an emailed
            // code, 2 means a texted code.
            if (secmax >= 1)
                lj.Add("Belépés email-ben küldött kóddal");
            if (secmax >= 2)
                lj.Add("Belépés sms-ben küldött kóddal");

            cbsc.ItemsSource = lj;
            // sec must be below the option count. With secmax 1 there are two options, so sec = 2
            // throws ArgumentOutOfRangeException.
            cbsc.SelectedItem = lj[sec];

        }

        private void btOk_Click(object sender, RoutedEventArgs e)
        {
            var senderb = (Button)sender;

            UIElement control = null;
            var isValid = true;

            error = string.Empty;
            // sec is updated before validation, so it already holds the new index even if
            // validation fails or the user then cancels.
            sec = Convert.ToInt16(cb_secur.SelectedIndex);
            if (senderb == btOk)
            {
                if (tb_nev.Text.Trim() == string.Empty)
                {
                    error += "A nevet kötelező kitölteni!" + Environment.NewLine;
                    // The first failure claims focus, in this order: name, email, phone, login
                    // name, password. With an empty name and mismatched passwords, both messages
                    // appear and focus goes to tb_nev.
                    if (isValid)
                    {
                        control = tb_nev;
                    }
                    isValid = false;
                }
                // The email address is required only when the email level (index 1) is chosen, and
                // the phone number only for index 2.
                if (cb_secur.SelectedIndex == 1 && tb_email.Text.Trim()== string.Empty)
                {
                    error += "Ha email biztonsági szintet választ, akkor az email címet ki kell töltenie!!" + Environment.NewLine;
                    if (isValid)
                    {
                        control = tb_email;
                    }
                    isValid = false;
                }
                if (cb_secur.SelectedIndex == 2 && tb_sms.Text.Trim()==string.Empty)
                {
                    error += "Ha sms biztonsági szintet választ, akkor a telefonszámot ki kell töltenie!!" + Environment.NewLine;
                    if (isValid)
                    {
                        control = tb_sms;
                    }
                    isValid = false;
                }
                if (tb_usernev.Text.Trim() == string.Empty)
                {
                    error += "A bejelentkező nevet kötelező kitölteni!" + Environment.NewLine;
                    if (isValid)
                    {
                        control = tb_usernev;
                    }
                    isValid = false;
                }
                // Both passwords are trimmed before comparing, so they may differ only in
                // surrounding spaces. Two empty boxes count as a match.
                if (tb_pass1.Password.Trim() != tb_pass2.Password.Trim())
                {
                    error += "A jelszó és a jelszó ismétlése nem egyezik!" + Environment.NewLine;
                    if (isValid)
                    {
                        control = tb_pass1;
                    }
                    isValid = false;
                }

            }
            if (!isValid)
            {
                MessageBox.Show(this, error, "Adat hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                control.Focus();
            }
            if (isValid)
            {
                DialogResult = true;
            }
        }

        private void btCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // A left mouse press that no child element handles drags the whole window.
            this.MouseLeftButtonDown += (object a, MouseButtonEventArgs b) =>
            {
                DragMove();
            };
        }
    }
}
