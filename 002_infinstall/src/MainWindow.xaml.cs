/*
 * Applies an update from a zip archive, then restarts the updated program. On window load it reads
 * the archive path and program path from the command line, with "###" standing for spaces. It
 * extracts the archive into a temporary folder, copies that folder over the program's directory,
 * empties and deletes the temporary folder, deletes the archive and starts the program. Any
 * failure is shown in a message box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.IO;
using System.Diagnostics;
using Ionic.Zip;

namespace infinstall
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            Loaded += new RoutedEventHandler(MainWindow_Loaded);
        }

        /// <summary>
        /// Appends a backslash when missing, so "C:\Temp" becomes "C:\Temp\". An empty string
        /// throws, because Substring gets a start index of -1.
        /// </summary>
        public static string Teljesutvonal(string dir){
            if(dir.Substring(dir.Length-1, 1) != @"\")
                return dir + @"\";
            else
                return dir;
        }

        /// <summary>
        /// Recursively mirrors sourceDir into targetDir. It creates missing folders and overwrites
        /// existing files, but never deletes files that exist only in the target.
        /// </summary>
        private void Copy(string sourceDir, string targetDir)
        {
            if (!Directory.Exists(targetDir)) Directory.CreateDirectory(targetDir);

            foreach (var file in Directory.GetFiles(sourceDir))
                File.Copy(file, Path.Combine(targetDir, Path.GetFileName(file)), true);

            foreach (var directory in Directory.GetDirectories(sourceDir))
                Copy(directory, Path.Combine(targetDir, Path.GetFileName(directory)));
        }

        private static bool IsInsideFolder(string baseDir, string entryName)
        {
            // The separator is appended so that a base of "C:\T" cannot match a sibling such as
            // "C:\Tx". An entry "..\x" under "C:\T\" resolves to "C:\x" and is rejected.
            string basePath = Path.GetFullPath(baseDir);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(basePath, entryName));
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Removes everything inside the folder but keeps the folder itself. Read-only flags are
        /// cleared first so Delete does not fail on such files.
        /// </summary>
        public static void ClearFolder(string FolderName)
        {
            DirectoryInfo dir = new DirectoryInfo(FolderName);

            foreach (FileInfo fi in dir.GetFiles())
            {
                fi.IsReadOnly = false;
                fi.Delete();
            }

            foreach (DirectoryInfo di in dir.GetDirectories())
            {
                ClearFolder(di.FullName);
                di.Delete();
            }

        }

        void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                string[] agruments = Environment.GetCommandLineArgs();
                // Index 0 is the executable's own path, so fewer than three elements means the
                // archive or program argument is absent.
                if (agruments.Length < 3)
                {
                    App.Current.Shutdown();
                }
                else
                {
                    string Filename = agruments[1].Replace("###", " ");
                    this.UpdateLayout();
                    Thread.Sleep(5000);
                    string TargetDir = Path.GetDirectoryName(Filename)+"\\";
                    string TempDir = Teljesutvonal(Environment.GetEnvironmentVariable("temp"))+"kdntmp\\";

                    if (!Directory.Exists(TempDir)) Directory.CreateDirectory(TempDir);

                    using (ZipFile zip1 = ZipFile.Read(Filename))
                    {
                        try
                        {
                            // Every entry is checked before anything is written, so a single
                            // escaping entry aborts the update with nothing extracted.
                            foreach (ZipEntry entry in zip1)
                            {
                                if (!IsInsideFolder(TempDir, entry.FileName))
                                    throw new InvalidDataException("Invalid entry path in archive: " + entry.FileName);
                            }
                            zip1.ExtractAll(TempDir, ExtractExistingFileAction.OverwriteSilently);
                            // The second argument is the program's path, so files land in that
                            // program's folder.
                            Copy(TempDir,Path.GetDirectoryName(agruments[2].Replace("###", " "))+"\\");
                        }
                        catch (Exception ex1)
                        {
                            MessageBox.Show(ex1.Message);
                            // The archive is kept and the program not restarted, as the update may be only half
                            // applied. The temporary folder is emptied, because the next update copies all of it.
                            if (Directory.Exists(TempDir)) ClearFolder(TempDir);
                            App.Current.Shutdown();
                            return;
                        }
                    }

                    // The archive is deleted only after extraction and copying succeeded.
                    if (Directory.Exists(TempDir)) ClearFolder(TempDir);
                    // ClearFolder leaves the folder itself in place, and Directory.Delete needs it
                    // empty.
                    DirectoryInfo dir = new DirectoryInfo(TempDir);
                    dir.Delete();
                    File.Delete(Filename);
                    App.Current.Shutdown();
                    // Shutdown does not end this handler, so the program is still started after
                    // shutdown is requested.
                    Process.Start(agruments[2].Replace("###", " "));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
