/*
 * Shows the accounting-posting records that have a nonzero Ertek, sorted by Sorrend, and shows the
 * MunkaszamosBontas breakdown of the selected record in a second view. The list button asks
 * OutputBeker for a file name, format and whether to open the result. It then writes either a PDF
 * through BerPdf or an xlsx through BerCsvcreate, and either opens the file or reports success.
 * The store and cancel buttons only set DialogResult, so the calling code acts on the outcome. The
 * window is its own DataContext, and both views are exposed as properties that raise
 * PropertyChanged so the XAML bindings follow reassignment.
 */
using alteto;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Diagnostics;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for KonyvelFeladMegnez.xaml
    /// </summary>
    public partial class KonyvelFeladMegnez : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Holds only the input records whose Ertek is nonzero; the grid view and the PDF export
        /// both read from this collection.
        /// </summary>
        private ObservableCollection<EditableFeladParamRecord> m_FeladandoRecords;
        private ICollectionView m_FeladandoRecordsView = null;
        /// <summary>
        /// Stays null until a row is selected, then is replaced on every selection change.
        /// </summary>
        private ICollectionView m_MfelbRecordsView = null;
        private berdataprovider dbclient = null;
        private ListaParameter m_Par;
        private string m_ListaFeltetelSzoveg = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;

        public KonyvelFeladMegnez(berdataprovider DBClient, List<EditableFeladParamRecord> feladandok,ListaParameter par,string ListaFeltSzoveg)
        {
            InitializeComponent();
            dbclient = DBClient;
            // Bindings resolve against this window's properties; the FeladandoRecords assignment
            // below raises PropertyChanged, so the grid picks up the view even though the context
            // was set first.
            DataContext = this;
            m_Par = par;

            m_FeladandoRecords = new ObservableCollection<EditableFeladParamRecord>();
            foreach (EditableFeladParamRecord record in feladandok)
            {
                // Zero-value records are dropped here, so an input with only zero values leaves
                // the collection empty and the list button will refuse to export.
                if(record.Ertek!=0) m_FeladandoRecords.Add(record);
            }

            m_ListaFeltetelSzoveg = ListaFeltSzoveg;
            // The default view is shared by every binding to this collection, so the sort set in
            // SetOrder also orders the grid.
            FeladandoRecords = CollectionViewSource.GetDefaultView(m_FeladandoRecords);
            SetOrder();
        }

        public ICollectionView FeladandoRecords
        {
            get
            {
                return m_FeladandoRecordsView;
            }
            set
            {
                m_FeladandoRecordsView = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("FeladandoRecords"));
            }
        }

        /// <summary>
        /// Reassigned in FeladistDataGrid_SelectionChanged; the notification makes the detail grid
        /// switch to the newly selected record's breakdown.
        /// </summary>
        public ICollectionView MfelbRecords
        {
            get
            {
                return m_MfelbRecordsView;
            }
            set
            {
                m_MfelbRecordsView = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("MfelbRecords"));
            }
        }

        private void SetOrder()
        {
            // Clearing first keeps repeated calls from stacking duplicate sort keys.
            FeladandoRecords.SortDescriptions.Clear();
            FeladandoRecords.SortDescriptions.Add(new SortDescription("Sorrend", ListSortDirection.Ascending));
        }
        private void ListaButton_Click(object sender, RoutedEventArgs e)
        {
            string filenev = string.Empty;
            bool ok = true;

            // An empty list shows a notice, and the cleared ok flag skips the output dialog.
            if (m_FeladandoRecords.Count < 1)
            {
                MessageBox.Show("Nincs megjelenítendő adat", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                ok = false;
            }

            // Default name is the company list directory plus a fixed title and today's date as
            // yyyyMMdd; the dialog may return a different name.
            filenev = prgvar.ListaDirCeg + "Feladás a könyvelés fele_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";

            if (ok )
            {
                OutputBeker inputwindow = new OutputBeker(0,filenev);
                inputwindow.WindowTitle = "Listázás";
                inputwindow.Owner = this;
                bool? dialogresult = inputwindow.ShowDialog();

                if (dialogresult == true)
                {
                    bool megjelenit = inputwindow.Megjelenit;
                    filenev = inputwindow.FileNev;
                    string errm = string.Empty;

                    // Formatum 0 selects PDF, and every other value goes to the Excel export.
                    if (inputwindow.Formatum == 0)
                    {
                        PdfListaIr(filenev, megjelenit);
                    }
                    else
                    {
                        // Excel failures are reported here, while PDF failures are reported inside
                        // PdfListaIr.
                        if (!ExcelListaIr(filenev, m_Par, m_ListaFeltetelSzoveg, ref errm))
                        {
                            MessageBox.Show("Hiba történt az export fájl létrehozása közben:"+Environment.NewLine+errm, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            if (megjelenit)
                            {
                                // Opens the saved file with the program the system associates with
                                // its type.
                                System.Diagnostics.Process.Start(filenev);
                            }
                            else
                            {
                                MessageBox.Show("A lista létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lays out title rows, an optional filter-text row, a grey header row and then one or more
        /// rows per record. Any exception is caught, its text is placed in errormess and false is
        /// returned.
        /// </summary>
        private bool ExcelListaIr(string FileNev,ListaParameter lpar, string listafeltszov, ref string errormess)
        {
            bool rval = true;

            try
            {
                MyExcelCella cellmegj = new MyExcelCella();
                BerCsvcreate csvout = new BerCsvcreate("", prgvar.XlsPass);
                csvout.FileName = FileNev;

                // Rows 1 to 3 are merged across columns A to G and carry the title, the company
                // name and the date range, all in the bold cell style.
                csvout.CellaOsszevon(1, 1, "A", "G");
                csvout.CellaIr(1, 1, "Feladás a könyvelés fele");
                csvout.CellaIgazit(1, 1, 2);
                cellmegj.FontBold = true;
                csvout.CellaFont(1, 1, cellmegj);
                csvout.CellaFont(1, 1, cellmegj);

                csvout.CellaOsszevon(2, 2, "A", "G");
                csvout.CellaIr(2, 1, prgvar.Cegnev);
                csvout.CellaIgazit(2, 1, 2);
                csvout.CellaFont(2, 1, cellmegj);

                csvout.CellaOsszevon(3, 3, "A", "G");
                // Calling Value on a null Datumtol or Datumig throws; the catch below turns that
                // into a false return.
                csvout.CellaIr(3, 1,lpar.Datumtol.Value.ToString("yyyy.MM.dd")+"-"+ lpar.Datumig.Value.ToString("yyyy.MM.dd"));
                csvout.CellaIgazit(3, 1, 2);
                csvout.CellaFont(3, 1, cellmegj);

                // The optional filter text takes row 4, and one row is always left blank, so the
                // header lands on row 6 with filter text and on row 5 without it.
                int row = 4;
                if (!string.IsNullOrWhiteSpace(listafeltszov))
                {
                    csvout.CellaOsszevon(row, row, "A", "G");
                    csvout.CellaIr(row, 1, listafeltszov);
                    csvout.CellaIgazit(row, 1, 2);
                    csvout.CellaFont(row, 1, cellmegj);
                    row++;
                }

                row++;
                csvout.CellaIr(row, 1, "Megnevezés");
                csvout.CellaIr(row, 2, "Tartozik");
                csvout.CellaIr(row, 3, "Követel");
                csvout.CellaIr(row, 4, "Érték");
                csvout.CellaIr(row, 5, "Munkaszám");
                csvout.CellaIr(row, 6, "Munkaszám megnevezése");
                csvout.CellaIr(row, 7, "Érték");
                // Columns 1 to 7 match the seven header cells written above.
                for(int j = 1; j < 8; j++)
                {
                    csvout.CellaHatter(row, j, System.Drawing.Color.LightGray);
                    csvout.CellaFont(row, j, cellmegj);
                }
                row++;

                // Iterates the sorted view, so exported rows follow the Sorrend order.
                foreach(EditableFeladParamRecord record in FeladandoRecords)
                {
                    if (record.Ertek != 0)
                    {
                        csvout.CellaIr(row, 1, record.Megnevezes);
                        csvout.CellaIr(row, 2, record.Tartozik);
                        csvout.CellaIr(row, 3, record.Kovetel);
                        csvout.CellaIr(row, 4, record.Ertek);
                        csvout.CellaIr(row, 5, "");
                        csvout.CellaIr(row, 6, "");
                        csvout.CellaIr(row, 7, "");

                        // A record without breakdown uses one row. With a breakdown, its first
                        // item shares the record's row and later items get blank columns 1 to 4;
                        // for example, three items take three rows.
                        if (record.MunkaszamosBontas.Count == 0) row++;
                        else
                        {
                            // The shared style object is not reset afterwards, so every later
                            // breakdown cell in this export also gets italic non-bold; the header
                            // cells were styled earlier with bold.
                            cellmegj.FontBold = false;
                            cellmegj.FontItalic = true;
                            bool ell = true;
                                
                            foreach(EditableMfelbRecord mfrecord in record.MunkaszamosBontas)
                            {
                                if(!ell)
                                {
                                    csvout.CellaIr(row, 1, "");
                                    csvout.CellaIr(row, 2, "");
                                    csvout.CellaIr(row, 3, "");
                                    csvout.CellaIr(row, 4, "");
                                }
                                csvout.CellaIr(row,5, mfrecord.Munkaszam);
                                csvout.CellaIr(row,6, mfrecord.MunkaszamNev);
                                csvout.CellaIr(row, 7, mfrecord.Ertek);
                                csvout.CellaFont(row, 5, cellmegj);
                                csvout.CellaFont(row, 6, cellmegj);
                                csvout.CellaFont(row, 7, cellmegj);


                                row++;
                                ell = false;
                            }
                        }
                    }
                }
                
                // Column widths are fitted only after all rows are written, so they reflect the
                // full content.
                for (int j = 1; j < 8; j++) csvout.AutoFitColum(j);
                csvout.SaveasXlsx();

            }
            catch (Exception error)
            {
                errormess = error.ToString();
                rval = false;
            }

            return rval;
        }
        private void PdfListaIr(string FileNev, bool Megjelenit)
        {
            // Passes the filtered collection itself, not the sorted view, together with the list
            // parameters and filter text; the writer reports failure through its return value and
            // errstring.
            BerPdf Pdflist = new BerPdf(FileNev,dbclient);
            string errstring = string.Empty;
            bool ok = true;

            ok = Pdflist.KonyvelesFeladasIr(m_FeladandoRecords,m_Par,m_ListaFeltetelSzoveg,ref errstring);

            if (ok)
            {
                if (Megjelenit) prgvar.PdfView(FileNev, false);
                else
                {
                    MessageBox.Show("A lista létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            else
            {
                MessageBox.Show("Hiba történt lista létrehozása közben!" + Environment.NewLine + errstring, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the modal window and makes the caller's ShowDialog
            // return true; MegsemButton_Click does the same with false.
            DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void FeladistDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (FeladandoRecords != null)
            {
                // The cast requires the view to hold EditableFeladParamRecord items, and a null
                // current item leaves the previous breakdown view in place.
                if(FeladandoRecords.CurrentItem!=null) MfelbRecords = CollectionViewSource.GetDefaultView(((EditableFeladParamRecord)FeladandoRecords.CurrentItem).MunkaszamosBontas);
            }
        }
    }
}
