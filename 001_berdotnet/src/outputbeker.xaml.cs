/*
 * Dialog window that asks for an output path in one of two formats: Formatum 0 means PDF and any
 * other value means XLSX. Changing Formatum rewrites the extension of the current name and
 * refreshes the label, the name and its validation. The IDataErrorInfo indexer checks the name
 * against the extension of the chosen format, and validation error events keep a count exposed as
 * Tarolhat. The store button confirms and deletes an existing file before closing with
 * DialogResult true.
 */
using System;
using Microsoft.Win32;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet
{
    public partial class OutputBeker : Window, INotifyPropertyChanged, IDataErrorInfo
    {
        public event PropertyChangedEventHandler PropertyChanged;

        string m_WindowTitle = "";
        /// <summary>
        /// Active validation errors, raised and lowered only by Validation_Error.
        /// </summary>
        private int m_ErrorCount = 0;

        public OutputBeker(short formatum, string filenev)
        {
            InitializeComponent();

            // Both fields are set directly, so the starting name keeps its extension even if it
            // does not match the format; validation then reports the mismatch.
            m_FileNev = filenev;
            m_Formatum = formatum;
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

        private short m_Formatum = 0;
        public short Formatum
        {
            get
            {
                return m_Formatum;
            }
            set
            {
                if (m_Formatum == value)
                    return;
                m_Formatum = value;
                string ext;
                // 0 selects pdf and every other value xlsx, the same split used by AllomanyLabel,
                // IsValid and the browse button.
                if (m_Formatum == 0)
                    ext = "pdf";
                else
                    ext = "xlsx";

                // ChangeExtension replaces the last extension or adds one: lista.pdf becomes
                // lista.xlsx when switching to a nonzero format, and lista becomes lista.xlsx. The
                // field is written directly, so the FileNev notification is raised below by hand.
                m_FileNev = System.IO.Path.ChangeExtension(m_FileNev, ext);

                // All three notifications are needed: Formatum and AllomanyLabel for their
                // bindings, and FileNev so the text box shows the new name and validation runs
                // again against the new extension.
                NotifyPropertyChanged("Formatum");
                NotifyPropertyChanged("AllomanyLabel");
                NotifyPropertyChanged("FileNev");
            }
        }

        public string AllomanyLabel
        {
            get
            {
                // Same split as Formatum: 0 gives the PDF caption, and anything else gives the
                // Excel one.
                if (m_Formatum == 0)
                    return "Pdf állomány neve:";
                else
                    return "Excel állomány neve:";
            }
        }

        /// <summary>
        /// Static; every read returns prgvar.Outputformatumok.
        /// </summary>
        public static ObservableCollection<KodTablaClass> OutputFormatumok
        {
            get
            {
                return prgvar.Outputformatumok;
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
            // Without an existing file the dialog closes at once; otherwise OK must be chosen and
            // the file deleted first.
            if (System.IO.File.Exists(m_FileNev))
            {
                save = MessageBox.Show("A " + m_FileNev + " már létezik. Felülírja?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK;
                if (save)
                {
                    try
                    {
                        // Deletion happens before the dialog closes. An I/O or access error shows
                        // its message and keeps the dialog open; other exception types are not
                        // caught.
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
            // Added raises the count and every other action lowers it; the Tarolhat notification
            // lets bound controls read the flag again.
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
            // True when FileNev passes the check for the current format.
            return IsValid("FileNev") == null;
        }


        private string IsValid(string propertyName)
        {
            // Return error message if there is error on else return null or String.Emtpty
            string s = null;

            switch (propertyName)
            {
                case ("FileNev"):
                    // The rule depends on the format: with 0 the name must end in .pdf, otherwise
                    // in .xlsx, both compared in upper case. For example, switching from 0 to 1
                    // with the name report.pdf makes the Formatum setter turn it into report.xlsx,
                    // which passes.
                    if (m_Formatum == 0)
                    {
                        if (string.IsNullOrWhiteSpace(this.FileNev))
                        {
                            s = "Pdf állomány nevét kötelező megadni!";
                            break;
                        }

                        if (System.IO.Path.GetExtension(this.FileNev).ToUpper() != ".PDF")
                        {
                            s = "A megadott fájl kiterjesztése nem megfelelő!";
                            break;
                        }
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(this.FileNev))
                        {
                            s = "Ay excel állomány nevét kötelező megadni!";
                            break;
                        }
                        else
                        {
                            if (System.IO.Path.GetExtension(this.FileNev).ToUpper() != ".XLSX")
                            {
                                s = "A megadott fájl kiterjesztése nem megfelelő!";
                                break;
                            }
                        }

                    }

                    break;
            }
            return s;
        }

        public string Error
        {
            get { return null; }
        }

        private void NotifyPropertyChanged(String info)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }

        private void ButtonPdfName_Click(object sender, RoutedEventArgs e)
        {
            // The save dialog's filter and default extension follow Formatum: .pdf for 0, .xlsx
            // otherwise.
            if (m_Formatum == 0)
            {
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

                dlg.Filter = "Pdf Files (*.pdf)|*.pdf;";
                dlg.DefaultExt = "pdf";
                // Starts in the current name's folder, or in the dialog's default when the name is
                // blank; there is no overwrite prompt because TarolButton_Click asks.
                dlg.InitialDirectory = string.IsNullOrWhiteSpace(m_FileNev) ? null : System.IO.Path.GetDirectoryName(m_FileNev);
                dlg.FileName = m_FileNev;
                dlg.OverwritePrompt = false;

                bool? result = dlg.ShowDialog();
                if (result == true)
                {
                    this.FileNev = dlg.FileName;
                }
            }
            else
            {
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

                dlg.Filter = "Excel Files (*.xlsx)|*.xlsx;";
                dlg.DefaultExt = "xlsx";
                dlg.InitialDirectory = string.IsNullOrWhiteSpace(m_FileNev) ? null : System.IO.Path.GetDirectoryName(m_FileNev);
                dlg.FileName = m_FileNev;
                dlg.OverwritePrompt = false;

                bool? result = dlg.ShowDialog();
                if (result == true)
                {
                    // Setting the property notifies the binding and runs validation again.
                    this.FileNev = dlg.FileName;
                }
            }
        }

    }
}
