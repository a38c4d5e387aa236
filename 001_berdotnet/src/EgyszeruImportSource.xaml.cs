/*
 * A WPF dialog where the user picks an import type (CSV or XLSX) and a file, and the window checks
 * both before it closes with a positive result. The window is its own DataContext, so its
 * properties feed the XAML bindings and raise PropertyChanged when set. Validation_Error counts
 * binding validation errors, and that count drives Tarolhat, which gates the Alt+T shortcut. For
 * XLSX imports, confirming also compares the file name with a prefix built from the company tax
 * number that dbclient returns.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Collections.ObjectModel;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for EgyszeruImportSource.xaml
    /// </summary>
    public partial class EgyszeruImportSource : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        private string m_FileName;
        /// <summary>
        /// Number of binding validation errors currently shown; Tarolhat is true only while this is
        /// zero.
        /// </summary>
        private int m_ErrorCount = 0;
        /// <summary>
        /// Holds one of the Kod values from m_ImportTipusok, where 2 selects XLSX handling and any
        /// other value gets the CSV file filter.
        /// </summary>
        private short m_ImportTipus = 0;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Static, so every instance of the window shares the same two import type entries, exposed
        /// through ImportTipusok for binding.
        /// </summary>
        static ObservableCollection<KodTablaClass> m_ImportTipusok = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod = 0, Nev = "EFO program által létrehozott CSV" },
            new KodTablaClass() { Kod = 2, Nev = "EBEV által létrehozott XLSX" }
        };

        public event PropertyChangedEventHandler PropertyChanged;

        public EgyszeruImportSource(berdataprovider DBClient)
        {
            InitializeComponent();
            // With the window as its own DataContext, the XAML can bind straight to WindowTitle,
            // FileName, ImportTipus and Tarolhat.
            this.DataContext = this;
            this.dbclient = DBClient;
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                // Bound controls refresh only when this event is raised, so the setters below
                // follow the same pattern.
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public string FileName
        {
            get { return m_FileName; }
            set
            {
                m_FileName = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("FileName"));
            }
        }

        public short ImportTipus
        {
            get { return m_ImportTipus; }
            set
            {
                m_ImportTipus = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("ImportTipus"));
            }
        }

        /// <summary>
        /// This is computed and has no setter, so Validation_Error raises the change notification
        /// for it.
        /// </summary>
        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        public static ObservableCollection<KodTablaClass> ImportTipusok
        {
            get { return m_ImportTipusok; }
        }

        private void buttonfile_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            string dir;
            // The dialog opens in the current file's folder if that folder still exists, otherwise
            // in prgvar.EFODir, for example when FileName points into a deleted directory.
            if (!string.IsNullOrWhiteSpace(this.FileName))
            {
                dir = System.IO.Path.GetDirectoryName(this.FileName);
                if (System.IO.Directory.Exists (dir))
                {
                    dlg.InitialDirectory = dir;
                } else
                {
                    dlg.InitialDirectory = prgvar.EFODir;
                }
            }
            else
            {
                dlg.InitialDirectory = prgvar.EFODir;
            }

            if (this.m_ImportTipus == 2)
            {
                dlg.DefaultExt = ".xlsx";
                dlg.Filter = "XLSX fájlok (.xlsx)|*.xlsx";
            }
            else
            {
                dlg.DefaultExt = ".csv";
                dlg.Filter = "CSV fájlok (.csv)|*.csv";
            }

            // ShowDialog returns false or null on cancel, in which case FileName keeps its
            // previous value.
            bool? result = dlg.ShowDialog();

            // Process open file dialog box results
            if (result == true)
            {
                // Open document
                this.FileName = dlg.FileName;
            }


        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(this.m_FileName))
            {
                MessageBox.Show("Az import fájl kiválasztása kötelező!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // GetExtension keeps the leading dot, and the != comparison below is case-sensitive,
            // so "DATA.CSV" is rejected for type 0.
            string fileext = System.IO.Path.GetExtension(this.m_FileName);


            if ((m_ImportTipus == 2 && fileext != ".xlsx") ||
                (m_ImportTipus == 0 && fileext != ".csv"))
            {
                MessageBox.Show("Nem megfelelő az import fájl típusa!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                return;

            }

            if (this.m_ImportTipus == 2)
            {
                var bcegadat = this.dbclient.GetBcegAdatForList ();
                 // This expects ceg_adoszam to have at least eight characters, for example
                 // "12345678-2-41" gives the prefix "ebiztadatfoglalkoztatonak_12345678".
                 string defaultilename = "ebiztadatfoglalkoztatonak_" + bcegadat.ceg_adoszam.Substring(0, 8);
                var filename = System.IO.Path.GetFileName(this.FileName);
                // A mismatch only warns the user; choosing OK continues to the positive result and
                // Cancel leaves the dialog open.
                if (!filename.StartsWith(defaultilename, StringComparison.Ordinal))
                {
                    if (MessageBox.Show("Az EBEV portálról letöltött fájlok neve általában " + defaultilename + " kezdődik, ami tartalmazza a foglalkoztató adószámát. Az ön által kiválasztott fájl nem felel meg ennek a kritériumnak, lehet, hogy másik céghez tartozó állományt választott ki. Biztosan szeretné betölteni?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                    {
                        return;
                    }
                    
                }
            }
            // Setting DialogResult closes the modal window and makes ShowDialog return true.
            this.DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void Validation_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            // Added increments the count and any other action decrements it, so the count follows
            // the errors that are currently shown.
            if (e.Action == System.Windows.Controls.ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With Alt held down, WPF reports the letter in SystemKey instead of Key, so Alt+T is
            // matched there, and raising Click runs the same checks as a mouse click.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (this.Tarolhat) this.TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this.TarolButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler is attached once the window has loaded, so dragging with the left button
            // anywhere on the window moves it.
            this.MouseLeftButtonDown += delegate
            {
                this.DragMove();
            } ;
        }
    }
}
