/*
 * Changes the logged-in user's password. It takes the current password, a new one and its repeat,
 * checks that the new password is not blank and matches its repeat, and sends all three values'
 * relevant parts to the provider under the current user's id.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace berdotnet.parameterek
{
    public partial class jelszomodi : UserControl
    {
        private berdataprovider dbclient = null;
        public jelszomodi(berdataprovider DBClient)
        {
            InitializeComponent();
            dbclient = DBClient;
            this.Loaded += new RoutedEventHandler(jelszomodi_Loaded);
        }

        void jelszomodi_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= new RoutedEventHandler(jelszomodi_Loaded);
            tb_pass1.Focus();
        }

        private void btn_ok_Click(object sender, RoutedEventArgs e)
        {
            string p1 = tb_pass1.Password;
            string p2 = tb_pass2.Password;
            string p3 = tb_pass3.Password;
            bool ok = true;
            // The two checks run independently, so both messages can appear. A whitespace-only new
            // password counts as missing, but the untrimmed value is what gets sent.
            if (string.IsNullOrEmpty(p2.Trim()))
            {
                ok = false;
                MessageBox.Show("Nem adott meg új jelszót!");
            }
            if (p2 != p3)
            {
                ok = false;
                MessageBox.Show("Az új jelszó nem egyezik a jelszó ismétléssel!");
            }
            if (ok)
            {
                // The current password (p1) goes to the provider unchecked here. The provider's
                // boolean result decides which message is shown.
                dbclient_PasswordModiCompleted(dbclient.PasswordModi(prgvar.Aktuseradat.kruserid, p1, p2));
            }
        }

        void dbclient_PasswordModiCompleted(bool Result)
        {
            if (Result)
            {
                MessageBox.Show("Sikeres tárolás!");
            }
            else
                MessageBox.Show("Tárolási hiba!");
        }
   }
}
