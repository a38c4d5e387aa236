/*
 * Backs up and restores one of two SQL Server databases through SMO, and shows their recent backup
 * and restore history. The rbCegAdat radio button picks the target: the Catalog database on
 * Sqlserver, or the KozosCatalog database on KozosSqlserver. Both come from
 * prgvar.Cegnyitasbolcegadat, and each handler builds its own ServerConnection from those
 * settings, using integrated security unless the matching flag turns it off. Picking a file in
 * buttondirr_Click verifies it and reads its header into RDatabaseName and
 * BackupSoftwareVersionMajor. buttonRestore_Click relies on those two fields, so a file must be
 * picked there before a restore can pass the name check. The third tab loads msdb history rows
 * into an observable collection, which MentesRecords exposes for binding.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Microsoft.Win32;
using Microsoft.SqlServer;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;

using berdotnet.nyitowindows;
using berdotnet.tools;
using berdotnet;

namespace berdotnet.nyitowindows
{
    /// <summary>
    /// Interaction logic for wind_backup.xaml
    /// </summary>
    public partial class wind_backup : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised only by the MentesRecords setter, so the bound grid switches to the newly
        /// assigned view.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The suggested backup file name for the Catalog database, with no folder or extension.
        /// The timestamp is taken once, when the window is constructed, so every suggestion in one
        /// window session carries the same stamp.
        /// </summary>
        private string deffile = prgvar.Cegnyitasbolcegadat.Catalog + "_" + DateTime.Now.ToString("yyyy_MM_dd_HH_ss");
        /// <summary>
        /// The same kind of suggested name for the KozosCatalog database, stamped at the same
        /// moment as deffile.
        /// </summary>
        private string defkozosfile = prgvar.Cegnyitasbolcegadat.KozosCatalog + "_" + DateTime.Now.ToString("yyyy_MM_dd_HH_ss");

        /// <summary>
        /// The database name read from the header of the last file that passed verification. It
        /// stays empty until buttondirr_Click succeeds, so before that the restore name check fails
        /// for any non-empty catalog.
        /// </summary>
        private string RDatabaseName = string.Empty;
        /// <summary>
        /// The major SQL Server version that wrote the picked backup, taken from its header. It
        /// stays 0 until a header is read, in which case any server with a positive major version
        /// counts as newer.
        /// </summary>
        private int BackupSoftwareVersionMajor = 0;

        /// <summary>
        /// Used to read the SaveDir workstation parameter. The backup handler writes that parameter
        /// through its own new xml_parameterek instance.
        /// </summary>
        private readonly xml_parameterek mp = new xml_parameterek();

        /// <summary>
        /// Holds the history rows. LoadDataToMentesekGrid clears and refills it on every load.
        /// </summary>
        private ObservableCollection<berdotnet.MentesVisszatoltes> m_Mentesek;
        /// <summary>
        /// The view over m_Mentesek that the grid binds to. It is null until the first history load
        /// assigns it through MentesRecords.
        /// </summary>
        private ICollectionView m_MentesekView = null;

        public wind_backup()
        {
            InitializeComponent();
            // Binding against the window itself is what lets the XAML reach MentesRecords.
            DataContext = this;
            // Created after InitializeComponent, so anything that runs while the XAML is loading
            // must not rely on this collection.
            m_Mentesek = new ObservableCollection<MentesVisszatoltes>();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The SaveDir parameter is joined directly to the file name with no separator added,
            // so the stored folder must already end with one for the path to be valid.
            textBoxdir.Text = mp.Munkaallomas_Paramread("SaveDir") + deffile + ".bak";
            // Decides whether the backup and restore buttons are usable for the database selected
            // at start.
            EnableMentesVisszatoltes ();
        }

        /// <summary>
        /// Builds a connection for the selected database and lists the local SQL Server instances
        /// through SmoApplication.EnumAvailableSqlServers(true). Backup and restore are enabled
        /// only when the connection's server name starts with one of the listed names. For example,
        /// a server name of PC1\SQLEXPRESS matches a listed PC1, because IndexOf returns 0. The
        /// reverse does not match: a server name of PC1 against a listed PC1\SQLEXPRESS gives
        /// IndexOf -1.
        /// </summary>
        private void EnableMentesVisszatoltes ()
        {
            ServerConnection sc;
            // IsChecked is a nullable bool, so a null state takes the else branch and selects the
            // Kozos database.
            if (rbCegAdat.IsChecked == true)
            {
                sc = new ServerConnection(prgvar.Cegnyitasbolcegadat.Sqlserver);
                sc.LoginSecure = true;
                if (!prgvar.Cegnyitasbolcegadat.IntegratedSecurity)
                {
                    sc.LoginSecure = false;
                    sc.Login = prgvar.Cegnyitasbolcegadat.Userid;
                    try
                    {
                        sc.Password = prgvar.Cegnyitasbolcegadat.Paswword;
                    }
                    catch
                    { }
                }
            }
            else 
            {
                sc = new ServerConnection(prgvar.Cegnyitasbolcegadat.KozosSqlserver);
                sc.LoginSecure = true;
                if (!prgvar.Cegnyitasbolcegadat.KozosIntegratedSecurity)
                {
                    sc.LoginSecure = false;
                    sc.Login = prgvar.Cegnyitasbolcegadat.KozosUserid;
                    try
                    {
                        sc.Password = prgvar.Cegnyitasbolcegadat.KozosPaswword;
                    }
                    catch
                    { }
                }
            }
            // Shows a wait cursor while the instance list is gathered, since enumeration can take
            // noticeable time.
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            Server srv = new Server(sc);
            bool isExists = false;
            // Retrieve the list of servers.
            DataTable dtable = SmoApplication.EnumAvailableSqlServers(
                               true);
            // Build the list of servers.
            string servers = "Server =" + srv.Name + Environment.NewLine + "Létező adatbázis serverek" + Environment.NewLine; ;
            foreach (DataRow dr in dtable.Rows)
            {
                string server = dr["Server"].ToString();
                servers = servers + server + Environment.NewLine;
                // Only a match at position 0 counts, so the listed name must be a prefix of
                // srv.Name and not just appear somewhere inside it.
                int i = srv.Name.IndexOf(server);
                isExists |= (i == 0);
            }

            // The null checks cover calls that arrive through rbCegAdat_Checked while the XAML is
            // still loading, before the buttons exist.
            if (buttonBak != null)
                buttonBak.IsEnabled = isExists;
            
            if (buttonRestore != null)
                buttonRestore.IsEnabled = isExists;

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Offers a save dialog prefilled with the suggested name for the selected database,
        /// opening in the folder of the current path. The text box changes only when the user
        /// confirms the dialog.
        /// </summary>
        private void buttondir_Click(object sender, RoutedEventArgs e)
        {
            bool? loadok = false;
       
            SaveFileDialog openfiledialog = new SaveFileDialog();
            if (rbCegAdat.IsChecked == true)
                openfiledialog.FileName = deffile;
            else
                openfiledialog.FileName = defkozosfile;

            openfiledialog.DefaultExt = ".bak";
            openfiledialog.Filter = "SQL adatbázis mentés (.bak)|*.bak";
            // If deriving the folder from the text box or showing the dialog throws (for example
            // on a malformed path), the dialog is shown again from a fixed folder under
            // LocalApplicationData.
            try
            {
                openfiledialog.InitialDirectory = Path.GetDirectoryName(textBoxdir.Text);
                loadok = openfiledialog.ShowDialog();
            } 
            catch
            {
                openfiledialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\infotekasoftware\berdotnet\mentesek\";
                loadok = openfiledialog.ShowDialog();
            }
            if (loadok == true)
            {
                textBoxdir.Text = openfiledialog.FileName;
            }
        }

        /// <summary>
        /// Runs a full backup of the selected database to the path in textBoxdir. An existing file
        /// is refused outright and the user is asked to confirm first. On success, today's date is
        /// written into the company log XML and the folder is remembered as SaveDir.
        /// </summary>
        private void buttonBak_Click(object sender, RoutedEventArgs e)
        {
            if (File.Exists(textBoxdir.Text))
            {
                MessageBox.Show(this, "A fájl létezik, nem írható felül", "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
            else 
            {
                if (MessageBox.Show(this, "Mentsem az adatbázist?", "Kérdés", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                    try
                    {
                        ServerConnection sc;
                        if (rbCegAdat.IsChecked == true)
                        {
                            sc = new ServerConnection(prgvar.Cegnyitasbolcegadat.Sqlserver);
                            sc.LoginSecure = true;
                            if (!prgvar.Cegnyitasbolcegadat.IntegratedSecurity)
                            {
                                sc.LoginSecure = false;
                                sc.Login = prgvar.Cegnyitasbolcegadat.Userid;
                                try
                                {
                                    sc.Password = prgvar.Cegnyitasbolcegadat.Paswword;
                                }
                                catch
                                { }
                            }
                        }
                        else 
                        { 
                            sc = new ServerConnection(prgvar.Cegnyitasbolcegadat.KozosSqlserver);
                            sc.LoginSecure = true;
                            if (!prgvar.Cegnyitasbolcegadat.KozosIntegratedSecurity)
                            {
                                sc.LoginSecure = false;
                                sc.Login = prgvar.Cegnyitasbolcegadat.KozosUserid;
                                try
                                {
                                    sc.Password = prgvar.Cegnyitasbolcegadat.KozosPaswword;
                                }
                                catch
                                { }
                            }
                        }
                        Server srv = new Server(sc);
                        Backup bkp = new Backup();
                        // The backup goes to a single file device at exactly the typed path.
                        bkp.Devices.AddDevice(textBoxdir.Text, DeviceType.File);
                        if (rbCegAdat.IsChecked == true)
                        {
                            bkp.Database = prgvar.Cegnyitasbolcegadat.Catalog;
                            bkp.BackupSetName = prgvar.Cegnyitasbolcegadat.Nev;
                        }
                        else 
                        {
                            bkp.Database = prgvar.Cegnyitasbolcegadat.KozosCatalog;
                            bkp.BackupSetName = prgvar.Cegnyitasbolcegadat.KozosCatalog;
                        }
                        bkp.Action = BackupActionType.Database;
                        // Initialize makes SMO write a fresh media set in the file instead of
                        // appending to one.
                        bkp.Initialize = true;
                        bkp.Incremental = false;
                        // Marks the backup set to expire 20 years from today.
                        bkp.ExpirationDate = DateTime.Today.AddYears(20);
                        bkp.BackupSetDescription = textBoxdescription.Text;
                        // Progress is reported every 10 percent to bkp_PercentComplete.
                        bkp.PercentCompleteNotification = 10;
                        bkp.LogTruncation = BackupTruncateLogType.Truncate;
                        // The subscription must be made before SqlBackup starts, or no
                        // notifications arrive.
                        bkp.PercentComplete += bkp_PercentComplete;
                        // SqlBackup runs synchronously, so the window stays unresponsive until the
                        // server finishes.
                        bkp.SqlBackup(srv);
                        string MentesScript = bkp.Script(srv);
                        XElement naplo;
                        // The log XML is loaded for both databases but changed and saved only in
                        // the company branch.
                        naplo = XElement.Load(prgvar.CegXmlPath() + prgvar.naplocegekxmlfile);
                        if (rbCegAdat.IsChecked == true)
                        {
                            // Picks every ceg element whose id attribute equals the company Id as
                            // text, so duplicate entries all get the date.
                            IEnumerable<XElement> rec =
                            from cs in naplo.Elements("ceg")
                            where cs.Attribute("id").Value == prgvar.Cegnyitasbolcegadat.Id.ToString()
                            select cs;
                            foreach (XElement itm in rec)
                            {
                                // A matching ceg element without a save child throws at this
                                // point, after the backup file already exists, and the general
                                // catch below then reports it.
                                itm.Element("save").Value = DateTime.Today.ToString("yyyy-MM-dd");
                            }
                            naplo.Save(prgvar.CegXmlPath() + prgvar.naplocegekxmlfile);
                        }
                        MessageBox.Show("A mentés sikeres!");

                        xml_parameterek mp = new xml_parameterek();
                        // Stores the backup's parent folder, passed through strproc.Teljesutvonal,
                        // as SaveDir. This line is reached only after the backup and the log
                        // update succeed. The local mp hides the field of the same name.
                        mp.Munkaallomas_ParamModi("SaveDir", strproc.Teljesutvonal(Directory.GetParent(textBoxdir.Text).FullName));
                    }
                    catch (SmoException ex)
                    {
                        Mouse.OverrideCursor = null;
                        // Builds one line per message, walking from the SmoException through every
                        // inner exception, since the outer SMO message alone rarely names the real
                        // cause.
                        string msg = string.Empty;
                        msg = msg + ex.Message.ToString() + Environment.NewLine;
                        Exception inner = ex.InnerException;
                        while (inner != null)
                        {
                            msg = msg + inner.Message.ToString() + Environment.NewLine;
                            inner = inner.InnerException;
                        }
                        MessageBox.Show("Sikertelen kapcsolódás az adatbázis serverhez! (smo)" + Environment.NewLine + msg);
                    }
                    catch (Exception ex)
                    {
                        // Any other failure, XML or file-system errors included, is shown with the
                        // same connection-failure text followed by its message.
                        Mouse.OverrideCursor = null;
                        MessageBox.Show("Sikertelen kapcsolódás az adatbázis serverhez!" + Environment.NewLine + ex.Message.ToString());
                    }
                    // Runs on every path out of the try, so the wait cursor never outlives the
                    // handler.
                    Mouse.OverrideCursor = null;
                }
            }
        }

        /// <summary>
        /// Empty. It exists only so the backup can subscribe to progress notifications.
        /// </summary>
        void bkp_PercentComplete(object sender, PercentCompleteEventArgs e)
        {
        }

        /// <summary>
        /// Lets the user pick a backup file, verifies it on the server built from the Sqlserver
        /// settings and lists its header in leiras. On success it stores the database name and SQL
        /// Server major version that buttonRestore_Click checks, and enables the restore button.
        /// </summary>
        private void buttondirr_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openfiledialog = new OpenFileDialog();
            openfiledialog.DefaultExt = ".bak";
            openfiledialog.Filter = "SQL adatbázis mentés (.bak)|*.bak";
            // Starts in the folder of the backup path in textBoxdir, not the restore path.
            openfiledialog.InitialDirectory = Path.GetDirectoryName(textBoxdir.Text);
            bool? loadok = openfiledialog.ShowDialog();
            if (loadok == true)
            {
                textBoxdirr.Text = openfiledialog.FileName;

                Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                try
                {
                    ServerConnection sc = new ServerConnection(prgvar.Cegnyitasbolcegadat.Sqlserver);
                    sc.LoginSecure = true;
                    if (!prgvar.Cegnyitasbolcegadat.IntegratedSecurity)
                    {
                        sc.LoginSecure = false;
                        sc.Login = prgvar.Cegnyitasbolcegadat.Userid;
                        try
                        {
                            sc.Password = prgvar.Cegnyitasbolcegadat.Paswword;
                        }
                        catch
                        { }
                    }
                    Server srv = new Server(sc);
                    Restore res = new Restore();
                    res.Devices.AddDevice(textBoxdirr.Text, DeviceType.File);
                    DataTable dt;
                    DataRow[] rows;

                    string msg;
                    bool verifysuccess;

                    // SqlVerify returns false and puts the server's explanation into msg when the
                    // file cannot be read as a valid backup.
                    verifysuccess = res.SqlVerify(srv, out msg); // bekérünk egy msg stringet a verify függvénytől, ami paraméterbe irányítja át azt
                    // Cleared first, so the description shows only the current file.
                    leiras.Text = string.Empty;
                    if (!verifysuccess)
                    {
                        this.leiras.Text += msg + Environment.NewLine;
                        string v = "A Visszatöltés problémába ütközött.A lehetséges okok:" + Environment.NewLine;
                        v = v + "A mentés egy magasabb verziójú SQL Server - en történt." + Environment.NewLine;
                        v = v + "A mentést tartalmazó mappához nincs megfelelő hozzáférése a programnak." + Environment.NewLine;
                        v = v + "A mentés sérült." + Environment.NewLine + Environment.NewLine;
                        v += "Az OK gombra kattintva a Visszatöltés ablak Leírás mezőjében további információt találhat ezzel kapcsolatban.";
                        MessageBox.Show(this, v, "Figyelmeztetés", MessageBoxButton.OK, MessageBoxImage.Warning);
                        // After a failed verification, RDatabaseName and
                        // BackupSoftwareVersionMajor keep any values from an earlier file, but
                        // restore stays disabled until a file verifies.
                        buttonRestore.IsEnabled = false;
                    }
                    else
                    {
                        buttonRestore.IsEnabled = true;
                        // ReadBackupHeader returns one row per backup set in the file. Each column
                        // is appended as "name = value", and when the file holds several sets, the
                        // last row's DatabaseName and SoftwareVersionMajor are the ones kept.
                        dt = res.ReadBackupHeader(srv);
                        rows = dt.Select();
                        foreach (DataRow dr in rows)
                        {
                            foreach (DataColumn dc in dt.Columns)
                            {
                                this.leiras.Text += dc.ToString() + " = " + dr[dc].ToString() + Environment.NewLine;
                                if (dc.ToString() == "DatabaseName") RDatabaseName = dr[dc].ToString();
                                if (dc.ToString() == "SoftwareVersionMajor")
                                {
                                    // The value is parsed from its text form. A non-numeric value
                                    // would throw FormatException, which lands in the general
                                    // catch.
                                    BackupSoftwareVersionMajor = Convert.ToInt32(dr[dc].ToString());
                                }
                            }
                        }
                    }
                }
                catch (SmoException ex)
                {
                    Mouse.OverrideCursor = null;
                    string msg = string.Empty;
                    msg = msg + ex.Message.ToString() + Environment.NewLine;
                    Exception inner = ex.InnerException;
                    while (inner != null && inner.InnerException != null)
                    {
                        msg = msg + inner.InnerException.Message.ToString() + Environment.NewLine;
                        inner = inner.InnerException;
                    }
                    MessageBox.Show("Sikertelen kapcsolódás az adatbázis serverhez! (smo)" + Environment.NewLine + msg);
                }
                catch (Exception ex)
                {
                    Mouse.OverrideCursor = null;
                    MessageBox.Show("Sikertelen kapcsolódás az adatbázis serverhez!" + Environment.NewLine + ex.Message.ToString());
                }
                // Resets the cursor that was set before the try, whatever the outcome.
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Restores the selected database from the picked file. The file must exist, and its header
        /// database name must equal the target catalog exactly, because the string comparison is
        /// case-sensitive ("ABC" and "abc" do not match). After confirmation, connections to the
        /// database are killed and the major versions are compared. The restore then replaces the
        /// database in place.
        /// </summary>
        private void buttonRestore_Click(object sender, RoutedEventArgs e)
        {
            if (!File.Exists(textBoxdirr.Text))
            {
                MessageBox.Show(this, "A fájl nem létezik!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
            else
            {
                if (rbCegAdat.IsChecked == true)
                {
                    if (RDatabaseName != prgvar.Cegnyitasbolcegadat.Catalog)
                    {
                        MessageBox.Show(this, "A viszatöltendő adatbázis neve: " + RDatabaseName + Environment.NewLine +
                            "Az aktuális adatbázis neve: " + prgvar.Cegnyitasbolcegadat.Catalog + Environment.NewLine +
                            "A két név nem egyezik az adatbázis nem tölthető vissza!", "Figyelmeztetés", MessageBoxButton.OK, MessageBoxImage.Warning);
                        // Returns before any connection is made, so a mismatched file never
                        // touches the server.
                        return;
                    }
                }
                else
                {
                    if (RDatabaseName != prgvar.Cegnyitasbolcegadat.KozosCatalog)
                    {
                        MessageBox.Show(this, "A viszatöltendő adatbázis neve: " + RDatabaseName + Environment.NewLine +
                            "Az aktuális adatbázis neve: " + prgvar.Cegnyitasbolcegadat.KozosCatalog + Environment.NewLine +
                            "A két név nem egyezik az adatbázis nem tölthető vissza!", "Figyelmeztetés", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                }
                if (MessageBox.Show(this, "Visszatöltsem az adatbázist?", "Kérdés", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // The wait cursor covers connecting, killing sessions, reading the file list
                    // and the restore itself.
                    Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                    try
                    {
                        ServerConnection sc;
                        Server srv;
                        Restore res = new Restore();
                        if (rbCegAdat.IsChecked == true)
                        {
                            sc = new ServerConnection(prgvar.Cegnyitasbolcegadat.Sqlserver);
                            sc.LoginSecure = true;
                            if (!prgvar.Cegnyitasbolcegadat.IntegratedSecurity)
                            {
                                sc.LoginSecure = false;
                                sc.Login = prgvar.Cegnyitasbolcegadat.Userid;
                                try
                                {
                                    sc.Password = prgvar.Cegnyitasbolcegadat.Paswword;
                                }
                                catch
                                { }
                            }
                            srv = new Server(sc);
                            // Ends every session on the target database so the replacing restore
                            // can get exclusive access. This happens before the version question,
                            // so sessions are already ended even if the user then declines or the
                            // version check refuses.
                            srv.KillAllProcesses(prgvar.Cegnyitasbolcegadat.Catalog);
                            res.Database = prgvar.Cegnyitasbolcegadat.Catalog;
                        }
                        else
                        {
                            sc = new ServerConnection(prgvar.Cegnyitasbolcegadat.KozosSqlserver);
                            sc.LoginSecure = true;
                            if (!prgvar.Cegnyitasbolcegadat.KozosIntegratedSecurity)
                            {
                                sc.LoginSecure = false;
                                sc.Login = prgvar.Cegnyitasbolcegadat.KozosUserid;
                                try
                                {
                                    sc.Password = prgvar.Cegnyitasbolcegadat.KozosPaswword;
                                }
                                catch
                                { }
                            }
                            srv = new Server(sc);
                            srv.KillAllProcesses(prgvar.Cegnyitasbolcegadat.KozosCatalog);
                            res.Database = prgvar.Cegnyitasbolcegadat.KozosCatalog;
                        }
                        bool visszatoltok = true;
                        // A server major version above the backup's asks the user. One below the
                        // backup's refuses the restore, and equal versions go ahead without
                        // asking.
                        if (srv.VersionMajor > BackupSoftwareVersionMajor)
                        {
                            visszatoltok = MessageBox.Show(this, "A kiválasztott mentés egy korábbi SQL Server verzióval készült." + Environment.NewLine +
                                "Visszatöltsem az adatbázist?", "Kérdés", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
                        }
                        else if (srv.VersionMajor < BackupSoftwareVersionMajor)
                        {
                            MessageBox.Show(this, "A kiválasztott mentés egy későbbi SQL Server verzióval készült." + Environment.NewLine +
                                "Az adatbázis nem tölthető vissza!", "Figyelmeztetés", MessageBoxButton.OK, MessageBoxImage.Warning);
                            visszatoltok = false;
                        }
                        if (visszatoltok)
                        {
                            res.Action = RestoreActionType.Database;
                            // The device is added only here, after the version decision, to the
                            // Restore created above.
                            res.Devices.AddDevice(textBoxdirr.Text, DeviceType.File);
                            res.PercentCompleteNotification = 10;
                            // ReplaceDatabase lets the restore overwrite the existing database of
                            // the same name.
                            res.ReplaceDatabase = true;
                            res.PercentComplete += res_PercentComplete;
                            // With NoRecovery false, the database is brought online and usable as
                            // soon as the restore ends.
                            res.NoRecovery = false;
                            // ReadFileList lists the logical files inside the backup. Row 0 is
                            // used as the data file and row 1 as the log; a backup with fewer than
                            // two files throws here, and files past the second are not relocated.
                            DataTable dt = res.ReadFileList(srv);
                            RelocateFile reldb = new RelocateFile();
                            reldb.LogicalFileName = dt.Rows[0][0].ToString();
                            // The physical paths come from the existing database's first data file
                            // and first log file. The restore therefore writes over the current
                            // files, which requires the database to exist on this server already.
                            reldb.PhysicalFileName = srv.Databases[res.Database].FileGroups[0].Files[0].FileName;
                            RelocateFile rellog = new RelocateFile();
                            rellog.LogicalFileName = dt.Rows[1][0].ToString();
                            rellog.PhysicalFileName = srv.Databases[res.Database].LogFiles[0].FileName;
                            res.RelocateFiles.Add(reldb);
                            res.RelocateFiles.Add(rellog);
                            // Runs synchronously and reports progress every 10 percent to
                            // res_PercentComplete.
                            res.SqlRestore(srv);
                            MessageBox.Show("A visszatöltés sikeres!");
                        }
                    }
                    catch (SmoException ex)
                    {
                        Mouse.OverrideCursor = null;
                        // Collects the SmoException message and every inner message, one per line,
                        // for the error box.
                        string msg = string.Empty; msg = msg + ex.Message.ToString() + Environment.NewLine;
                        Exception inner = ex.InnerException;
                        while (inner != null)
                        {
                            msg = msg + inner.Message.ToString() + Environment.NewLine;
                            inner = inner.InnerException;
                        }
                        MessageBox.Show("Sikertelen kapcsolódás az adatbázis serverhez! (smo)" + Environment.NewLine + msg);
                    }
                    catch (SqlServerManagementException ex)
                    {
                        MessageBox.Show("Sikertelen kapcsolódás az adatbázis serverhez! (smo)" + Environment.NewLine + ex.Message.ToString());
                    }
                    catch (Exception ex)
                    {
                        Mouse.OverrideCursor = null;
                        MessageBox.Show("Sikertelen kapcsolódás az adatbázis serverhez!" + Environment.NewLine + ex.Message.ToString());
                    }
                    // Reached after every catch as well, so the cursor is always restored.
                    Mouse.OverrideCursor = null;
                }
            }
        }

        /// <summary>
        /// Empty. It exists only so the restore can subscribe to progress notifications.
        /// </summary>
        void res_PercentComplete(object sender, PercentCompleteEventArgs e)
        {
        }

        /// <summary>
        /// Re-checks the buttons and resets the suggested backup path when the database choice
        /// changes, discarding any path the user typed. If the history tab is open, it reloads the
        /// history for the newly selected database.
        /// </summary>
        private void rbCegAdat_Checked(object sender, RoutedEventArgs e)
        {
            EnableMentesVisszatoltes();
            // This handler can run while the XAML is still loading, before textBoxdir exists, and
            // the null check skips that case.
            if (textBoxdir != null)
            {
                if (rbCegAdat.IsChecked == true)
                {
                    textBoxdir.Text = mp.Munkaallomas_Paramread("SaveDir") + deffile + ".bak";
                    // Tab index 2 is the history tab, and history is loaded only while it is
                    // visible.
                    if (tabControl1.SelectedIndex == 2)
                    {
                        LoadDataToMentesekGrid(false);
                    }
                }
                else
                {
                    textBoxdir.Text = mp.Munkaallomas_Paramread("SaveDir") + defkozosfile + ".bak";
                    if (tabControl1.SelectedIndex == 2)
                    {
                        LoadDataToMentesekGrid(true);
                    }
                }
            }
        }

        /// <summary>
        /// The view bound to the history grid. Assigning it raises PropertyChanged, so the binding
        /// picks up a new or re-fetched view.
        /// </summary>
        public ICollectionView MentesRecords
        {
            get
            {
                return this.m_MentesekView;
            }
            set
            {
                this.m_MentesekView = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("MentesRecords"));
                }
            }
        }

        /// <summary>
        /// Fills m_Mentesek with up to 10 of the latest backups, from msdb.dbo.backupset, and up to
        /// 10 of the latest restores, from msdb.dbo.restorehistory, for one database. It then
        /// exposes the collection through MentesRecords. The kozos argument picks both the
        /// connection string and the catalog name.
        /// </summary>
        private void LoadDataToMentesekGrid(bool kozos)
        {
            this.m_Mentesek.Clear();
            string sqlstr = "";

            sqlstr = "";
            sqlstr += "select * from ";
            sqlstr += " ( ";
            sqlstr += "  select * ";
            sqlstr += "  from ";
            sqlstr += "  ( ";
            sqlstr += "  SELECT top 10 ";
            sqlstr += "  'Mentés      ' as muvelet,  ";
            sqlstr += "  b.backup_finish_date as idopont, ";
            sqlstr += "  b.user_name as felhasznalo ";
            // The left outer join keeps one row with a null date when the database has no backups.
            // The outer idopont filter then removes it, so an empty history gives no rows and no
            // error.
            sqlstr += "  FROM master.sys.sysdatabases d ";
            sqlstr += "  LEFT OUTER JOIN msdb.dbo.backupset b ";
            sqlstr += "  ON b.database_name = d.name ";
            // The name is upper-cased on both sides, in SQL and in C#, so the match ignores case.
            sqlstr += "  where upper(d.name) = @adatbazis ";
            sqlstr += "  order by b.backup_finish_date desc) as ment ";

            // UNION also drops rows that are identical in operation, time and user.
            sqlstr += "  union ";
            
            sqlstr += "  select * ";
            sqlstr += "  from ";
            sqlstr += "  ( ";
            sqlstr += "  SELECT top 10 ";
            sqlstr += "  'Visszatöltés' as muvelet, ";
            sqlstr += "  r.restore_date as idopont, ";
            sqlstr += "  r.user_name as felhasznalo ";
            sqlstr += "  FROM master.sys.databases d ";
            sqlstr += "  LEFT OUTER JOIN msdb.dbo.restorehistory r ON r.destination_database_name = d.Name ";
            sqlstr += "  where upper(d.name) = @adatbazis ";
            sqlstr += "  order by r.restore_date desc) as vissza ";
            sqlstr += "  ) as tortenet ";
            sqlstr += "  where idopont is not null ";
            // Sorts by operation label first and then by time, newest first, so all backups come
            // before all restores under the usual collations.
            sqlstr += "  ORDER BY 1, 2 DESC ";
            
            if (kozos)
            {
                // The query reads master and msdb on whichever server KozosConnectionString names.
                using (SqlConnection conn = new SqlConnection(prgvar.KozosConnectionString))
                {
                    SqlCommand command = new SqlCommand(sqlstr, conn);
                    command.Parameters.Add(new SqlParameter("adatbazis", prgvar.Cegnyitasbolcegadat.KozosCatalog.ToUpper()));
                    conn.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    // With no rows, the collection stays empty, but the view below is still
                    // assigned so the grid clears.
                    if (reader.HasRows)
                    {
                        using (DataTable Tbl = new DataTable())
                        {
                            Tbl.Load(reader);

                            foreach (DataRow dr in Tbl.Rows)
                            {
                                berdotnet.MentesVisszatoltes itm = new MentesVisszatoltes
                                {
                                    Muvelet = dr["muvelet"].ToString(),
                                    Idopont = Convert.ToDateTime(dr["idopont"]),
                                    Felhasznalo = dr["felhasznalo"].ToString()
                                };
                                m_Mentesek.Add(itm);
                            }
                        }
                    }
                    conn.Close();
                }
            }
            else
            {
                // Same load through ConnectionString for the company Catalog database.
                using (SqlConnection conn = new SqlConnection(prgvar.ConnectionString))
                {
                    SqlCommand command = new SqlCommand(sqlstr, conn);
                    command.Parameters.Add(new SqlParameter("adatbazis", prgvar.Cegnyitasbolcegadat.Catalog.ToUpper()));
                    conn.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    if (reader.HasRows)
                    {
                        using (DataTable Tbl = new DataTable())
                        {
                            Tbl.Load(reader);

                            foreach (DataRow dr in Tbl.Rows)
                            {
                                berdotnet.MentesVisszatoltes itm = new MentesVisszatoltes
                                {
                                    Muvelet = dr["muvelet"].ToString(),
                                    Idopont = Convert.ToDateTime(dr["idopont"]),
                                    Felhasznalo = dr["felhasznalo"].ToString()
                                };
                                m_Mentesek.Add(itm);
                            }
                        }
                    }
                    conn.Close();
                }
            }
            // GetDefaultView returns the same view for the same collection each time. Assigning it
            // still raises PropertyChanged, and Refresh updates sorting and filtering after the
            // refill.
            this.MentesRecords = CollectionViewSource.GetDefaultView(m_Mentesek);
            this.MentesRecords.Refresh();
        }

        private void tabControl1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a bubbling routed event, so selection changes in child selectors
            // inside the tabs also reach this handler and reload the history while tab 2 is open.
            if (tabControl1.SelectedIndex == 2)
            {
                // A null radio state counts as unchecked, so the Kozos history is loaded.
                LoadDataToMentesekGrid(!(rbCegAdat.IsChecked ?? false));
            }
        }
    }
}
