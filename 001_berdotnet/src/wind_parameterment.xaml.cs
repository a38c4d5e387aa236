/*
 * User control that exports parameter data for the period in Ev and the version date in VerDatum
 * into a password-protected zip that the user chooses. Both buttons take the same path: they check
 * that a version date is set, have the data provider write an XML file for a fixed list of table
 * names into the template folder, then ask for a save location and pack that file into the
 * archive. The base-parameter export asks for confirmation first and uses a fixed file name. The
 * pay-parameter export derives its file name from Ev. The control is its own data context, and
 * setting Ev or VerDatum raises PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using Ionic.Zip;

namespace berdotnet
{
       /// <summary>
    /// Interaction logic for wind_parameterment.xaml
    /// </summary>
    public partial class wind_parameterment : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Data provider handed in by the host; both exports call it to write the XML file and
        /// learn whether that succeeded.
        /// </summary>
        private berdataprovider dbclient = null;

        private short m_Ev;
        public DateTime? VerDatum
        {
            get { return m_VerDatum; }
            set
            {
                // Skips the notification when the date is unchanged, including null to null; the
                // Ev setter has no such check and notifies on every set.
                if (m_VerDatum == value) return;
                m_VerDatum = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("VerDatum"));
                }
            }
        }
        public short Ev
        {
            get { return m_Ev; }
            set
            {
                m_Ev = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Ev"));
                }
            }
        }

        /// <summary>
        /// Returns the shared period list held in prgvar itself, so the form shows the same
        /// instances and no change notification is raised for it.
        /// </summary>
        public List<idoszakwidthparams> Idoszakok { get { return prgvar.idoszakok; } }

        public event PropertyChangedEventHandler PropertyChanged;

        DateTime? m_VerDatum;

        /// <summary>
        /// Makes itself the data context so bindings resolve to Ev, VerDatum and Idoszakok, then
        /// seeds the backing fields with the current period id and today's date without raising
        /// PropertyChanged.
        /// </summary>
        public wind_parameterment(berdataprovider DBClient)
        {
            InitializeComponent();
            this.DataContext = this;

            dbclient = DBClient;
            m_Ev = prgvar.Aktidoszak_id;
            m_VerDatum = DateTime.Today;
        }

       

        /// <summary>
        /// Base export: a missing version date stops it, a cancelled confirmation stops it,
        /// otherwise AlapParam2Xml writes the file and success leads on to the save dialog and the
        /// zip.
        /// </summary>
        private void AlapParButton_Click(object sender, RoutedEventArgs e)
        {
            if (!m_VerDatum.HasValue)
            {
                MessageBox.Show("A verzió dátumát kötelező megadni!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // File names are appended to this path without adding a separator, so the path is
            // expected to end with one.
            string paramPath = mproc.ParameterezoTemplatePath();

            if (MessageBox.Show("Biztosan felül szeretné írni az alapparaméter állományt?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                // Table names handed to AlapParam2Xml as the contents of the base parameter file;
                // a table enters the base export only by being listed here.
                string[] alparomisztablak = { "alapsz", "alkmin", "alkmod", "allamp", "bjogvisz", "cimlet", "feor", "feor08", "idokod", "iskveg", "iskveg_ksh",
                                                        "jogtip", "korkedv", "kozterj", "nyug", "szabtip", "szakk", "szakkj08", "szakkj25", "szerztip", "teaor08", "teaor25", "titulus", "bvalt", "bpvalt", "letilttipus", "eutorzs", "euoraber", "doktip",
                                                    "fiztavtip", "kilep", "nyelv", "munkakor", "ujevalt", "ujevalterv", "egyebvalt" };

                // The cursor override is disposed when this block exits, including on an
                // exception, and it stays in effect while the save dialog is open.
                using (new StackedCursorOverride(Cursors.Wait))
                {

                    string hibaStr = string.Empty;
                    // Failure comes back through the return value, with the error text filled into
                    // hibaStr by reference; the else branch shows that text.
                    if (dbclient.AlapParam2Xml(alparomisztablak, paramPath + prgvar.BerAlapParamNev, "Pribelio Bér.NET alapparaméterek", m_VerDatum.Value, ref hibaStr))
                    {
                        //Now add the file(s) to the zip and save it.
                        Microsoft.Win32.FileDialog fd = new Microsoft.Win32.SaveFileDialog();
                        // The suggested name carries a year-month-day-hour-minute stamp, so
                        // exports made in different minutes get different default names.
                        fd.FileName = "bernetalappar" + DateTime.Now.ToString("yyyy-MM-dd-hh-mm") + ".zip";
                        fd.DefaultExt = ".zip"; // Default file extension
                        fd.Filter = "zip fájlok (.zip)|*.zip"; // Filter files by extension
                        // For a path ending in a separator, GetDirectoryName returns that folder
                        // itself rather than its parent, so the dialog opens where the XML was
                        // written.
                        fd.InitialDirectory = System.IO.Path.GetDirectoryName(paramPath);

                        // Show save file dialog box
                        bool? result = fd.ShowDialog();

                        // ShowDialog returns false or null when the user cancels; then nothing is
                        // zipped and no message appears.
                        if (result == true)
                        {
                            using (ZipFile zip = new ZipFile())
                            {
                                // The password is set before AddFile so that the entry added next
                                // is encrypted with it.
                                zip.Password = prgvar.ZipPass;
                                ZipEntry entry = zip.AddFile(paramPath + prgvar.BerAlapParamNev, ".");
                                zip.Save(fd.FileName);
                            }
                            MessageBox.Show("Az alapparaméter létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Hiba történt az alapparaméter létrehozása közben!" + Environment.NewLine + hibaStr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Pay-parameter export for Ev: the same steps as the base export, but without the
        /// overwrite confirmation and with a file name built from Ev.
        /// </summary>
        private void BerParButton_Click(object sender, RoutedEventArgs e)
        {

            if (!m_VerDatum.HasValue)
            {
                MessageBox.Show("A verzió dátumát kötelező megadni!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            string paramPath = mproc.ParameterezoTemplatePath();
            // Every "9999" in the template name is replaced by Ev; with Ev = 5, a name containing
            // 9999 gets 5 in its place.
            string fileName = prgvar.BerEvesParamNev.Replace("9999", m_Ev.ToString());
            string targetFile = paramPath + fileName;

            using (new StackedCursorOverride(Cursors.Wait))
            {
                string hibaStr = string.Empty;
                string[] idoszakosoMisztablak = {"adotabla", "csoport", "csoportjogcim", "hozjog", "jogcim", "utalando", "letiltparam", "naptar", "parameter", "egyebvalt", "feladparamtipus", "feladparam", "evdevioparam"  };
                // Ev is passed both as text and as its short value, and hibaStr receives the error
                // text on failure.
                if (dbclient.IdoszakParam2Xml(idoszakosoMisztablak, targetFile, m_Ev.ToString(),m_Ev,m_VerDatum.Value , ref hibaStr))
                {
                    //Now add the file(s) to the zip and save it.
                    Microsoft.Win32.FileDialog fd = new Microsoft.Win32.SaveFileDialog();
                    fd.FileName = "bernetberpar" + DateTime.Now.ToString("yyyy-MM-dd-hh-mm") + ".zip";
                    fd.DefaultExt = ".zip"; // Default file extension
                    fd.Filter = "zip fájlok (.zip)|*.zip"; // Filter files by extension
                    fd.InitialDirectory = System.IO.Path.GetDirectoryName(paramPath);

                    // Show save file dialog box
                    bool? result = fd.ShowDialog();

                    if (result == true)
                    {
                        using (ZipFile zip = new ZipFile())
                        {
                            zip.Password = prgvar.ZipPass;
                            ZipEntry entry = zip.AddFile(targetFile, ".");
                            zip.Save(fd.FileName);
                        }
                        MessageBox.Show("Az bérparaméter létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
                else
                {
                    MessageBox.Show("Hiba történt a bérparaméter létrehozása közben!" + Environment.NewLine + hibaStr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
    }
}
