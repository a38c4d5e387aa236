/*
 * Lists the error and warning entries passed in as ListaHiba objects and can export them to an
 * Excel file. The constructor wraps each entry in an EditableListaHibaRecord, keeps the wrappers
 * in an observable collection, and exposes that collection's default view through Hibauzenetek,
 * with the window as its own DataContext. The list button asks for a file name and writes one row
 * per entry through BerCsvcreate. It then opens the saved file on success or shows the exception
 * text on failure.
 */
using Microsoft.Win32;
using System;
using alteto;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;


namespace berdotnet
{
    //*****************************************************************************
    // ListaHibaUzWind Class
    //*****************************************************************************
    public partial class ListaHibaUzWind : Window, INotifyPropertyChanged
    {

        /// <summary>
        /// The export reads this collection directly, so it writes every entry in insertion order
        /// regardless of any sorting or filtering on the view.
        /// </summary>
        private ObservableCollection<EditableListaHibaRecord> m_hibauzenetek;

        public event PropertyChangedEventHandler PropertyChanged;

        private string m_WindowTitle = "";

        ICollectionView m_HibauzsView = null;

        private bool m_KellListaNev = false;

        //*****************************************************************************
        // konstruktor
        //*****************************************************************************
        public ListaHibaUzWind(List<ListaHiba> hibauzok)
        {
            this.InitializeComponent();
            // Set before Hibauzenetek is assigned; the setter's PropertyChanged lets the bindings
            // pick up the view.
            this.DataContext = this;

            m_hibauzenetek = new ObservableCollection<EditableListaHibaRecord>();
            foreach (ListaHiba lh in hibauzok)
            {
                m_hibauzenetek.Add(new EditableListaHibaRecord(lh));
            }

            // GetDefaultView returns the shared default view of this collection, so any other
            // binding to the same collection sees the same sorting and current item.
            Hibauzenetek = CollectionViewSource.GetDefaultView(m_hibauzenetek);
        }

        /// <summary>
        /// These setters notify on every assignment, even when the value is unchanged.
        /// </summary>
        public ICollectionView Hibauzenetek
        {
            set
            {
                m_HibauzsView = value;
                if (PropertyChanged != null) PropertyChanged.Invoke(this, new PropertyChangedEventArgs("Hibauzenetek"));
            }
            get { return m_HibauzsView; }
        }

        public string WindowTitle
        {
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged.Invoke(this, new PropertyChangedEventArgs("WindowTitle"));
            }
            get { return m_WindowTitle; }
        }

        public bool KellListaNev
        {
            set
            {
                m_KellListaNev = value;
                if (PropertyChanged != null) PropertyChanged.Invoke(this, new PropertyChangedEventArgs("KellListaNev"));
            }
            get { return m_KellListaNev; }
        }

        /// <summary>
        /// Bezárás gomb
        /// </summary>
        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Pressing the left button on any part of the window that does not handle the press
            // itself starts a drag of the whole window.
            this.MouseLeftButtonDown += (o, args) => { this.DragMove(); };
        }

        private void ListaButton_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Excel Files (*.xlsx)|*.xlsx;";
            saveFileDialog.DefaultExt = "xlsx";
            saveFileDialog.FileName = "ListaParameterHibak.xlsx";
            // With the prompt off, choosing an existing file name asks for no confirmation.
            saveFileDialog.OverwritePrompt = false;

            // ShowDialog returns a nullable bool, so comparing with true treats both a cancel
            // (false) and null as no action.
            if (saveFileDialog.ShowDialog() == true)
            {

                String FileName = saveFileDialog.FileName;

                string errormess = "";

                if (!ExcelListaIr(FileName, ref errormess))
                {
                    MessageBox.Show("Hiba történt  a fájl létrehozása közben:" + Environment.NewLine + errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    // Opens the saved file with the shell's default handler for .xlsx; this is
                    // reached only when the write reported success.
                    System.Diagnostics.Process.Start(FileName);
                }

            }

        }

        /// <summary>
        /// Writes rows from 1 upward, e.g. three entries fill rows 1 to 3. Column 1 holds the
        /// warning label in black when HibaTipus is 1 and the error label in red for any other
        /// value, column 2 the name, and column 3 the description. Any exception makes it return
        /// false with the exception text in errormess.
        /// </summary>
        private bool ExcelListaIr(string FileNev, ref string errormess)
        {

            bool rt = true;

            try
            {
                // FileName is assigned separately here and must be set before SaveasXlsx is
                // called.
                BerCsvcreate bercsvc = new BerCsvcreate("", prgvar.XlsPass);
                bercsvc.FileName = FileNev;
                int i = 1;

                foreach (EditableListaHibaRecord ehrec in m_hibauzenetek)
                {
                    bercsvc.CellaIr(i, 1, ehrec.HibaTipus == 1 ? "Figyelmeztetés" : "Hiba");
                    // The colour call addresses the first column by its letter, while CellaIr uses
                    // the column number.
                    if (ehrec.HibaTipus == 1) bercsvc.CellaFontColor(null, i, "A", System.Drawing.Color.Black);
                    else bercsvc.CellaFontColor(null, i, "A", System.Drawing.Color.Red);
                    bercsvc.CellaIr(i, 2, ehrec.Megnevezes);
                    bercsvc.CellaIr(i, 3, ehrec.HibaLeiras);

                    i++;
                }

                // Columns are fitted only after all rows are written, so the widths account for
                // every value.
                bercsvc.AutoFitColum(1);
                bercsvc.AutoFitColum(2);
                bercsvc.AutoFitColum(3);
                bercsvc.SaveasXlsx();
            }
            catch (Exception exc)
            {
                // ToString includes the exception type, message and stack trace, which the caller
                // shows in the message box.
                errormess = exc.ToString();
                rt = false;
            }

            return rt;
        }

    }
}
