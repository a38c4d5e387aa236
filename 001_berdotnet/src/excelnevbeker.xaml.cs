/*
 * Dialog window that asks for an .xlsx output path and only lets the caller continue with a valid
 * name. The window is its own DataContext. The IDataErrorInfo indexer checks FileNev, validation
 * error events keep a running count, and Tarolhat reports whether that count is zero. The browse
 * button fills FileNev from a save dialog. The store button confirms and deletes an existing file,
 * then closes with DialogResult true; the cancel button closes with false.
 */
using System;
using Microsoft.Win32;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet
{
    public partial class ExcelNevBeker : Window, INotifyPropertyChanged, IDataErrorInfo
    {
        public event PropertyChangedEventHandler PropertyChanged;

        string m_WindowTitle = "";
        /// <summary>
        /// Number of validation errors currently active on bound controls; Validation_Error raises
        /// and lowers it, and Tarolhat reads it.
        /// </summary>
        private int m_ErrorCount = 0;

        public ExcelNevBeker(string filenev)
        {
            InitializeComponent();

            // The field is written directly, so no notification is raised; the binding reads the
            // value once DataContext is assigned on the next line.
            m_FileNev = filenev;
            this.DataContext = this;
        }

        public string WindowTitle
        {
            get
            {
                return m_WindowTitle;
            }
            set
            {
                m_WindowTitle = value;
                NotifyPropertyChanged("WindowTitle");
            }
        }

        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }

        private string m_FileNev = string.Empty;
        public string FileNev
        {
            get
            {
                return m_FileNev;
            }
            set
            {
                if (m_FileNev == value)
                    return;
                m_FileNev = value;
                NotifyPropertyChanged("FileNev");
            }
        }

        private bool m_Megjelenit = true;
        public bool Megjelenit
        {
            get
            {
                return m_Megjelenit;
            }
            set
            {
                if (m_Megjelenit == value)
                    return;
                m_Megjelenit = value;
                NotifyPropertyChanged("Megjelenit");
            }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            bool save = true;
            if (System.IO.File.Exists(m_FileNev))
            {
                // Only OK continues; Cancel leaves save false, so the dialog stays open with the
                // current name.
                save = MessageBox.Show("A " + m_FileNev + " már létezik. Felülírja?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK;
                if (save)
                {
                    try
                    {
                        // If the delete fails with an I/O or access error, the message is shown,
                        // save becomes false and the window stays open; other exception types are
                        // not caught here.
                        System.IO.File.Delete(m_FileNev);
                    }
                    catch (Exception ex) when (ex is System.IO.IOException || ex is UnauthorizedAccessException)
                    {
                        MessageBox.Show(ex.Message, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        save = false;
                    }
                }
            }

            if (save)
                DialogResult = true;

        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Drag Window by Control Panel
            this.MouseLeftButtonDown += (a, b) => this.DragMove();

        }

        private void Validation_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            // Each Added action increments the count and every other action decrements it; the
            // Tarolhat notification then makes its bindings read it again.
            if (e.Action == System.Windows.Controls.ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            NotifyPropertyChanged("Tarolhat");
        }
        public string this[string propertyName]
        {
            // This method will be called when any property is updated
            // The parameter, propertyName is the name of the property that changed.
            get
            {
                return IsValid(propertyName);
            }
        }

        public bool IsValid()
        {
            return IsValid("FileNev") == null;
        }


        private string IsValid(string propertyName)
        {
            // Return error message if there is error on else return null or String.Emtpty
            string s = null;

            switch (propertyName)
            {
                case ("FileNev"):

                    // Null, empty and blank names fail first. A name without an extension, such as
                    // report, fails the second check because GetExtension returns an empty string.
                    // Report.Xlsx passes because the comparison is done in upper case.
                    if (string.IsNullOrWhiteSpace(this.FileNev))
                    {
                        s = "Az Excel állomány nevét kötelező megadni!";
                        break;
                    }

                    if (System.IO.Path.GetExtension(this.FileNev).ToUpper() != ".XLSX")
                    {
                        s = "A megadott fájl kiterjesztése nem megfelelő!";
                        break;
                    }

                    break;
            }
            return s;
        }

        public string Error
        {
            // No object-level error is reported; every message comes per property through the
            // indexer.
            get { return null; }
        }

        private void NotifyPropertyChanged(String info)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }

        private void ButtonExcelName_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

            dlg.Filter = "Excel Files (*.xlsx)|*.xlsx;";
            dlg.DefaultExt = "xlsx";
            // Starts the dialog in the folder of the current name, or leaves the choice to the
            // dialog when the name is blank.
            dlg.InitialDirectory = string.IsNullOrWhiteSpace(m_FileNev) ? null : System.IO.Path.GetDirectoryName(m_FileNev);
            dlg.FileName = m_FileNev;
            // Overwriting is confirmed later in TarolButton_Click, so the save dialog does not
            // ask.
            dlg.OverwritePrompt = false;

            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                // Going through the property raises FileNev's notification, so the text box
                // updates and the name is validated again.
                this.FileNev = dlg.FileName;
            }

        }

    }
}
