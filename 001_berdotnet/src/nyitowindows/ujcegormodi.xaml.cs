/*
 * A WPF dialog that shows and edits the database connection settings held in aktnegadat: server,
 * database, authentication mode, login and a name. On load it fills the server list from an SMO
 * network enumeration, then copies aktnegadat's values into the controls. The database list comes
 * from a plain SqlClient query that runs each time its drop-down opens, while the test button
 * connects separately through SMO. radioButton1 selects Windows authentication and radioButton2 a
 * SQL login, and radioButton1_Click keeps the login fields in step with that choice. Save closes
 * the dialog with DialogResult true, but only when the name field is not blank.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data.SqlClient;
using System.Data;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;


using mySqlConnection = System.Data.SqlClient.SqlConnection;
using mySqlDataAdapter = System.Data.SqlClient.SqlDataAdapter;
using mySqlCommand = System.Data.SqlClient.SqlCommand;
using mySqlDataReader = System.Data.SqlClient.SqlDataReader;


namespace berdotnet.nyitowindows
{
    /// <summary>
    /// Interaction logic for ujcegormodi.xaml
    /// </summary>
    public partial class ujcegormodi : Window
    {
        /// <summary>
        /// Set by the caller before the window loads; CmbServerName_Loaded copies its values into
        /// the controls.
        /// </summary>
        public cegadat aktnegadat;
        /// <summary>
        /// When true, every edit of the name box rewrites the database name through
        /// strproc.CegNevToDatabaseName.
        /// </summary>
        public bool UjCeg = false;
        public ujcegormodi()
        {
            InitializeComponent();
            // Run once so the login fields start enabled or disabled to match the radio buttons'
            // initial state.
            radioButton1_Click(radioButton1, null);
        }

        /// <summary>
        /// Fills CmbServerName from SmoApplication.EnumAvailableSqlServers(false), which searches
        /// the network rather than only the local machine. Any exception is swallowed, so the list
        /// can be empty or only partly filled.
        /// </summary>
        private void GetSqlServers()
        {
            string ThisMachinesName = System.Environment.MachineName;

            try
            {
                DataTable sqlsources = SmoApplication.EnumAvailableSqlServers(false);
                foreach (DataRow dr in sqlsources.Rows)
                {
                    // A default instance has no string in the Instance column, so only the server
                    // name is added; a named one becomes, for example, "SRV1\SQLEXPRESS".
                    if (dr["Instance"] is string)
                        CmbServerName.Items.Add(dr["Server"]?.ToString() + "\\" + dr["Instance"]?.ToString());
                    else
                        CmbServerName.Items.Add(dr["Server"]);
                }

                if (CmbServerName.Items.Count > 0)
                    CmbServerName.SelectedIndex = 0;

                CmbServerName.Focus();
            }
            catch
            {
            }
        }


        private void CmbServerName_Loaded(object sender, RoutedEventArgs e)
        {
            // Enumeration can be slow, so the wait cursor is shown until it finishes.
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                GetSqlServers();
                if (aktnegadat.Sqlserver != string.Empty) CmbServerName.Text = aktnegadat.Sqlserver;
                CmbServerName.Focus();
            }
            catch
            {
            }
            Mouse.OverrideCursor = null;

            // The values stored in aktnegadat override whatever entry the enumeration selected.
            if (aktnegadat != null)
            {
                CmbServerName.Text = aktnegadat.Sqlserver;
                CmbServerDatabases.Text = aktnegadat.Catalog;

                if (!aktnegadat.IntegratedSecurity)
                {
                    radioButton2.IsChecked = true;
                    // Setting IsChecked from code does not raise Click, so the handler is called
                    // directly to enable the login fields before they are filled.
                    radioButton1_Click(radioButton2, null);
                    textBoxnev.Text = aktnegadat.Userid;
                    textBoxpass.Password = aktnegadat.Paswword;
                }
                else
                {
                    radioButton1.IsChecked = true;
                    // Here the handler also clears the login fields.
                    radioButton1_Click(radioButton1, null);
                }
                textBoxcnev.Text = aktnegadat.Nev;

            }
            else
            {
                textBoxcnev.Focus();
            }
        }

        /// <summary>
        /// Connects without an initial catalog and lists the server's databases in name order,
        /// leaving out master, tempdb, model and msdb. Also called from
        /// CmbServerDatabases_DropDownOpened with null arguments.
        /// </summary>
        private void buttonfrissit_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                string sqlconstr = string.Empty;

                SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
                csb.DataSource = CmbServerName.Text;
                if (radioButton1.IsChecked == true)
                    csb.IntegratedSecurity = true;
                else
                {
                    csb.UserID = textBoxnev.Text;
                    csb.Password = textBoxpass.Password;
                }
                sqlconstr = csb.ConnectionString;

                mySqlConnection connection = new mySqlConnection(sqlconstr);

                connection.Open();

                mySqlCommand cmd;
                mySqlDataReader dr;

                cmd = new System.Data.SqlClient.SqlCommand();
                cmd.Connection = connection;
                cmd.CommandType = CommandType.Text;

                cmd.CommandText = @" select name from sys.databases WHERE name NOT IN ('master', 'tempdb', 'model', 'msdb') order by name";

                dr = cmd.ExecuteReader();
                // The old items are cleared only after the query has succeeded, so a failed
                // connection leaves the earlier list in place.
                CmbServerDatabases.Items.Clear();
                while (dr.Read())
                {
                    string adatbazisnev = dr.GetString(0);
                    CmbServerDatabases.Items.Add(adatbazisnev);
                }
                connection.Close();
            }
            catch (Exception ex)
            {
                // The cursor is reset before the message box so that the box does not appear under
                // a wait cursor.
                Mouse.OverrideCursor = null;
                MessageBox.Show("Sikertelen kapcsolódás az adatbázis serverhez!" + Environment.NewLine + ex.Message,
                    "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            Mouse.OverrideCursor = null;
        }

        private void radioButton1_Click(object sender, RoutedEventArgs e)
        {
            textBoxnev.IsEnabled = radioButton2.IsChecked == true;
            textBoxpass.IsEnabled = radioButton2.IsChecked == true;

            // Switching to Windows authentication clears any typed login and password.
            if (radioButton1.IsChecked == true)
            {
                textBoxnev.Text = string.Empty;
                textBoxpass.Password = string.Empty;
            }

        }

        private void buttonteszt_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                Microsoft.SqlServer.Management.Common.ServerConnection serverconn =
                new Microsoft.SqlServer.Management.Common.ServerConnection(CmbServerName.Text);
                // LoginSecure true means Windows authentication; it is turned off only for a SQL
                // login.
                serverconn.LoginSecure = true;

                if (radioButton2.IsChecked == true)
                {
                    serverconn.LoginSecure = false;
                    serverconn.Login = textBoxnev.Text;
                    serverconn.Password = textBoxpass.Password;
                }
                Server srv = new Server(serverconn);
                // Reading the server's properties is what opens the connection, so connection
                // errors reach the catch blocks below.
                MessageBox.Show("Sikeres kapcsolódás!" + Environment.NewLine + "Szerver: " + srv.Name + " Verzió: " +
                               srv.Information.VersionString, "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (SmoException exs)
            {
                Mouse.OverrideCursor = null;
                string hibastring = string.Empty;
                hibastring = hibastring + exs.Message + Environment.NewLine;
                // Appends messages from deeper in the inner-exception chain, one per line, after
                // the SMO message.
                for (Exception ie = exs.InnerException; ie != null && ie.InnerException != null; ie = ie.InnerException)
                {
                    hibastring = hibastring + ie.InnerException.Message + Environment.NewLine;
                }

                MessageBox.Show("Sikertelen kapcsolódás az adatbázis serverhez! (smo)" + Environment.NewLine + hibastring);
            }
            catch (Exception ex)
            {
                Mouse.OverrideCursor = null;
                MessageBox.Show("Sikertelen kapcsolódás az adatbázis serverhez!" + Environment.NewLine + ex.Message);
            }
            Mouse.OverrideCursor = null;

        }

        private void buttonse_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the modal dialog and hands false back to ShowDialog.
            this.DialogResult = false;
        }


        private void buttonsave_Click(object sender, RoutedEventArgs e)
        {
            // A name made only of spaces counts as empty and keeps the dialog open.
            if (textBoxcnev.Text.Trim() != string.Empty)
            {
                this.DialogResult = true;
            }
            else
            {
                MessageBox.Show("A cég nevét kötelező kitölteni!", "Hiba!");
            }
        }

        private void CmbServerDatabases_DropDownOpened(object sender, EventArgs e)
        {
            // Reloads on every opening so the list follows the current server and credentials; a
            // failure shows the error box each time.
            buttonfrissit_Click(buttonfrissit, null);
        }

        private void CmbServerKozosDatabases_DropDownOpened(object sender, EventArgs e)
        {
        }

        private void textBoxcnev_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (UjCeg)
            {
                CmbServerDatabases.Text = strproc.CegNevToDatabaseName(textBoxcnev.Text);
            }
        }
    }
}
