/*
 * Login dialog. On load it puts the last login name from the workstation XML parameters (default
 * "Tulajdonos") in the name box and focuses the password box. Save checks the name and password
 * through the data provider and reads the user from prgvar.Aktuseradat. With a nonzero user id it
 * stores the name, rereads the parameters and sets DialogResult true. Cancel sets it false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using berdotnet.tools;

namespace berdotnet.nyitowindows
{
	/// <summary>
	/// Wind_login.xaml interakciós logikája
	/// </summary>
	public partial class wind_login : Window
	{
		public wind_login()
		{
			this.InitializeComponent();
		}


		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			//bejelentkezési név xml-ből
			xml_parameterek xpr = new xml_parameterek();
			string habejnev = xpr.Munkaallomas_Paramread("LastLoginName", "Tulajdonos");
			textBoxnev.Text = habejnev;
			this.textBoxpass.Focus();
		}

		private void buttonse_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
		}

		private void buttonsave_Click(object sender, RoutedEventArgs e)
		{
			Mouse.OverrideCursor = Cursors.Wait;

			using (berdataprovider dbc = new berdataprovider())
			{
				bool IsOk = dbc.UserAdatKiolvasUj(textBoxnev.Text, textBoxpass.Password); //globálisba veszi az aktuális user adatait

				if (IsOk)
				{
					// A successful query with kruserid 0 counts as a wrong name or password, not
					// as a connection error.
					if (prgvar.Aktuseradat.kruserid != 0)
					{
						xml_parameterek xpr = new xml_parameterek();
						xpr.Munkaallomas_ParamModi("LastLoginName", textBoxnev.Text);
						// The company's list folders are per user, so they are set again now that the user is known.
						prgvar.ParamsRead();
						this.DialogResult = true;
					}
					else
					{
						// The wait cursor is cleared before the message box so it does not stay
						// over the box.
						Mouse.OverrideCursor = null;
						MessageBox.Show(this, "Hibás felhasználó név vagy jelszó!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
						this.textBoxpass.Focus();
					}
				}
				else
				{
					Mouse.OverrideCursor = null;
					MessageBox.Show(this, "Adatbázis kapcsolódási hiba!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
				}
			}
			// Reached on every path that does not throw, including after a successful login.
			Mouse.OverrideCursor = null;
		}
	}
}
