using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Ionic.Zip;
using Microsoft.Win32;

namespace berdotnet
{
    /// <summary>
    /// IdoImportSource
    /// </summary>
    public partial class IdoImportSource : Window, INotifyPropertyChanged
    {
        private string m_FileName;
        private string m_ExcelFileName;

        public event PropertyChangedEventHandler PropertyChanged;

        private string m_WindowTitle = "";
        private int m_ErrorCount = 0;
        private short m_Tipus = 0;
        private berdataprovider dbclient = null;

        private static ObservableCollection<KodTablaClass> m_Tipusok = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod = (short)0, Nev = "Excel" },
            new KodTablaClass() { Kod = (short)1, Nev = "Zip" }
        };

        public IdoImportSource(berdataprovider DBClient)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public string FileName
        {
            get { return m_FileName; }
            set
            {
                m_FileName = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("FileName"));
            }
        }

        public string ExcelFileName
        {
            get { return m_ExcelFileName; }
        }

        public short Tipus
        {
            get { return m_Tipus; }
            set
            {
                m_Tipus = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tipus"));
            }
        }

        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        public static ObservableCollection<KodTablaClass> Tipusok
        {
            get { return m_Tipusok; }
        }

        private void buttonfile_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            if (m_Tipus == 1)
            {
                dialog.DefaultExt = ".zip";
                dialog.Filter = "zip fájlok (.zip)|*.zip";
                dialog.InitialDirectory = mproc.ExePath();
            }
            else
            {
                dialog.DefaultExt = ".xlsx";
                dialog.Filter = "xlsx fájlok (.xlsx)|*.xlsx";
                dialog.InitialDirectory = mproc.ExePath();
            }
            if (dialog.ShowDialog() == true)
            {
                FileName = dialog.FileName;
            }
        }

        private static bool IsInsideDirectory(string baseDir, string entryName)
        {
            string basePath = Path.GetFullPath(baseDir);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString())) basePath += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(basePath, entryName));
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        private static bool TryPassword(ZipFile zip, string password, ref string entryName)
        {
            foreach (ZipEntry entry in zip)
            {
                if (ZipPasswordTester.CheckPassword(entry, password))
                {
                    zip.Password = password;
                    entryName = entry.FileName;
                    return true;
                }
            }
            return false;
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(m_FileName))
            {
                MessageBox.Show("Az import fájl kiválasztása kötelező!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            string extension = Path.GetExtension(m_FileName);
            if ((Tipus == 0 && extension != ".xlsx") || (Tipus == 1 && extension != ".zip"))
            {
                MessageBox.Show("Nem megfelelő az import fájl típusa!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            bool found = true;
            if (Tipus == 0)
            {
                m_ExcelFileName = m_FileName;
            }
            else
            {
                string targetDir = mproc.TemplateTmpPath() + "bertmp\\";
                using (ZipFile zip = ZipFile.Read(m_FileName))
                {
                    if (!Directory.Exists(targetDir)) Directory.CreateDirectory(targetDir);
                    string password = "";
                    string entryName = string.Empty;
                    found = false;

                    // an entry readable without a password
                    foreach (ZipEntry entry in zip)
                    {
                        if (ZipPasswordTester.CheckPassword(entry, password))
                        {
                            zip.Password = password;
                            entryName = entry.FileName;
                            found = true;
                        }
                    }

                    if (!found)
                    {
                        List<EmailCimzettek> cimzettek = dbclient.GetAllEmailCimzettek();
                        foreach (EmailCimzettek cimzett in cimzettek)
                        {
                            password = strproc.Base64Decode(cimzett.cimzett_kod);
                            if (TryPassword(zip, password, ref entryName))
                            {
                                found = true;
                            }
                        }
                    }

                    if (!found)
                    {
                        JelszoPopup jelszoPopup = new JelszoPopup();
                        jelszoPopup.Owner = Window.GetWindow(this);
                        jelszoPopup.WindowTitle = "Jelszó bekérés";
                        if (jelszoPopup.ShowDialog() == true)
                        {
                            password = jelszoPopup.Jelszo;
                            if (!string.IsNullOrWhiteSpace(password))
                            {
                                found = TryPassword(zip, password, ref entryName);
                            }
                            if (!found)
                            {
                                MessageBox.Show("Nem megfelelő jelszó", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                return;
                            }
                        }
                    }

                    if (found)
                    {
                        try
                        {
                            foreach (ZipEntry entry in zip)
                            {
                                if (!IsInsideDirectory(targetDir, entry.FileName))
                                    throw new IOException("Érvénytelen bejegyzés a zip fájlban: " + entry.FileName);
                            }
                            zip.ExtractAll(targetDir, ExtractExistingFileAction.OverwriteSilently);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Hiba történt a zip fájl megnyitása közben!" + Environment.NewLine + ex.ToString(), "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                            return;
                        }
                        m_ExcelFileName = targetDir + entryName;
                    }
                }
            }

            if (found)
            {
                DialogResult = true;
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt && e.SystemKey == Key.T)
            {
                if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, TarolButton));
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += (object s, MouseButtonEventArgs args) => DragMove();
        }
    }
}
