/*
 * A WPF user control gathers settings for one report (list code 669), lets the user choose
 * employees or organisational units, and writes the report as a PDF or an XLSX file. The
 * constructor loads the current user's saved parameters, and XAML binds to Par and Tarolhat
 * through DataContext. The click handler opens selection popups, whose results land in
 * KijeloltDolgkodok or m_Szervs. The list handler checks that a selection exists, saves the
 * parameters, then calls PdfListaIr or ExcelListaIr. Both fetch the same rows through
 * GetEfoglalkListAdat, using the marked unit codes and employee codes.
 */
using System;
using alteto;
using System.Collections.Generic;
using Microsoft.Win32;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.ObjectModel;

namespace berdotnet
{
    public partial class wind_efoglalklista : UserControl, INotifyPropertyChanged
    {
        /// <summary>egyszerűsített foglalkoztatás lista paraméterei </summary>
        private EditableListaParameter m_Par;

        /// <summary>
        /// Set once in the constructor; used for every parameter load and save, for the unit list
        /// and for the report rows.
        /// </summary>
        private berdataprovider dbclient = null;
        /// <summary>
        /// Number of validation errors currently raised by bound controls, kept by
        /// Validation_Error; Tarolhat is true only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;

        /// <summary>egyszerűsített foglalkoztatás lista listakódja </summary>
        private static int m_ListaKod = 669;

        /// <summary>A kiválasztott dolgozók kódjai </summary>
        private List<int> KijeloltDolgkodok = new List<int>();
        /// <summary>
        /// Stays null until the unit popup is first requested, then is filled once by SzervBetolt
        /// and reused. The list checks and queries read SzervKijelolt from this collection.
        /// </summary>
        private ObservableCollection<MarkableSzervRecord> m_Szervs = null;

        /// <summary>
        /// Raised for Par and for the computed Tarolhat.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// egyszerűsített foglalkoztatás lista konstruktor
        /// </summary>
        /// <param name="DBClient">adatelérés</param>
        public wind_efoglalklista(berdataprovider DBClient)
        {
            InitializeComponent();
            dbclient = DBClient;
            ListaParameter para = new ListaParameter();
            // Looks up a stored parameter record for this list code and the current account. When
            // it returns null, the defaults of a fresh ListaParameter are kept.
            Berlistapar par = dbclient.GetBerListaParam(m_ListaKod, null, prgvar.Aktuseradat.accnev);
            if (par != null)
            {
                para = dbclient.BerListaParamXmlbol(par.param);
            }
            // Both paths end here, so m_Par is never null after construction.
            m_Par = new EditableListaParameter(m_ListaKod, para);
            // Bindings in the XAML resolve against this control's own properties.
            DataContext = this;
        }

        /// <summary>listaparaméter </summary>
        public EditableListaParameter Par
        {
            get { return m_Par; }
            set
            {
                // Reassigning the same instance raises no notification.
                if (m_Par == value) return;
                m_Par = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Par"));
            }
        }

        /// <summary>
        /// validáció vizsgálat
        /// </summary>
        private void Validation_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            // Added increments and any other action decrements. For example, two invalid fields
            // give 2; fixing one gives 1, and Tarolhat stays false.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            // Tarolhat has no setter, so its change has to be announced here whenever the count
            // moves.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// adatok tárolásának feltetele
        /// </summary>
        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        /// <summary>
        /// Kijelölés gombra kattintva, a korábban kiválasztott dolgozók törlésével új kiválasztás
        /// </summary>
        private void kijelolButton_Click(object sender, RoutedEventArgs e)
        {
            // Value 1 opens the employee picker and 2 the unit picker; any other value does
            // nothing.
            switch (Par.DolgozoSzures)
            {
                case 1:
                    {
                        // The popup receives the codes chosen so far; dolgkijel_Closed then
                        // rebuilds the list from the popup's records.
                        DolgozoKijelolPopup dolgkijel = new DolgozoKijelolPopup(dbclient, KijeloltDolgkodok);
                        dolgkijel.Owner = Window.GetWindow(this);
                        dolgkijel.WindowTitle = "Dolgozók kijelölése";
                        // Subscribed before the modal ShowDialog call, so the handler is in place
                        // when the window closes.
                        dolgkijel.Closed += dolgkijel_Closed;
                        dolgkijel.ShowDialog();
                    }
                    break;
                case 2:
                    {
                        // Loaded only on first use, so marks made in an earlier popup are still
                        // there the next time it opens.
                        if (m_Szervs == null)
                        {
                            SzervBetolt();
                        }
                        SzervKijelPopup szerv = new SzervKijelPopup(m_Szervs);
                        szerv.WindowTitle = "Szervezeti egységek kijelölése";
                        szerv.ShowDialog();
                    }
                    break;
            }
        }

        void dolgkijel_Closed(object sender, EventArgs e)
        {
            DolgozoKijelolPopup ablak = sender as DolgozoKijelolPopup;
            if (ablak != null)
            {
                // Cleared and rebuilt on every close of the popup, so the list holds exactly the
                // records marked at that moment. For example, 3 marked out of 10 gives 3 codes.
                KijeloltDolgkodok.Clear();
                foreach (MarkableDolgozoRecord dolg in ablak.DolgozoRecords)
                {
                    if (dolg.DolgozoHozzarendelt)
                        KijeloltDolgkodok.Add(dolg.DolgKod);
                }
            }
        }

        private void SzervBetolt()
        {
            m_Szervs = new ObservableCollection<MarkableSzervRecord>();
            // Every unit starts unmarked.
            List<Szerv> szervs = dbclient.GetAllSzerv();
            foreach (Szerv sz in szervs)
            {
                m_Szervs.Add(new MarkableSzervRecord(sz, false));
            }
        }

        /// <summary>
        /// lista Gombra kattintva - a megadott paraméterek listázása
        /// </summary>
        private void ListaButton_Click(object sender, RoutedEventArgs e)
        {
            // With employee filtering, an empty selection stops the run before any parameters are
            // saved.
            if (Par.DolgozoSzures == 1 && KijeloltDolgkodok.Count == 0)
            {
                MessageBox.Show("Nincs egyetlen dolgozó sem kijelölve a listázáshoz.",
                    "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            if (Par.DolgozoSzures == 2)
            {
                int kijel = 0;
                if (m_Szervs != null)
                {
                    // If the unit popup was never opened, m_Szervs is null, the count stays 0, and
                    // the run is refused below.
                    kijel = m_Szervs.Where(sz => sz.SzervKijelolt == true).Count();
                }
                if (kijel == 0)
                {
                    MessageBox.Show("Nincs egyetlen szervezeti egység sem kijelölve a listázáshoz.",
                        "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            // Parameters are saved before the output format is chosen, so they are stored even if
            // the user later cancels the file dialog. The key is list code, empty id and account
            // name.
            Berlistapar Berpar = new Berlistapar();
            Berpar.listakod = m_ListaKod;
            Berpar.listaazon = string.Empty;
            Berpar.accnev = prgvar.Aktuseradat.accnev;
            Berpar.param = dbclient.BerListaParamXmlbe(m_Par.Record, Berpar.listakod);
            // The same key decides the mode passed to BerListaParamMuv: 1 when a record already
            // exists, 0 otherwise.
            if (dbclient.BerListaParamExists(Berpar.listakod, Berpar.listaazon, Berpar.accnev))
                dbclient.BerListaParamMuv(Berpar, 1);
            else
                dbclient.BerListaParamMuv(Berpar, 0);
            // Formatum 0 produces a PDF and 1 an XLSX; other values stop after the parameters are
            // saved.
            if (Par.Formatum == 0)
            {
                // The default name is the company list directory, a fixed prefix, today's date as
                // yyyyMMdd, and the extension.
                string FileNev = prgvar.ListaDirCeg + "Egyszerűsített foglalkoztatás_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
                ListaNevBeker nevbek = new ListaNevBeker(FileNev);
                nevbek.Owner = Window.GetWindow(this);
                nevbek.WindowTitle = "Egyszerűsített foglalkoztatás";
                bool? ok = nevbek.ShowDialog();
                if (ok == true)
                {
                    // The name dialog's Megjelenit choice decides whether PdfListaIr opens the
                    // file or only reports success.
                    bool Megjelenit = nevbek.Megjelenit;
                    FileNev = nevbek.FileNev;
                    PdfListaIr(FileNev, Megjelenit);
                }
            }
            else if (Par.Formatum == 1)
            {
                string FileNev = prgvar.ListaDirCeg + "Egyszerűsített foglalkoztatás_" + DateTime.Today.ToString("yyyyMMdd") + ".xlsx";
                SaveFileDialog sfd1 = new SaveFileDialog();
                sfd1.InitialDirectory = prgvar.ListaDirCeg;
                sfd1.Title = "Adja meg a létrehozandó fájl nevét";
                sfd1.FileName = FileNev;
                // Limits the dialog to .xlsx files; the default name already carries that
                // extension.
                sfd1.Filter = "XLSX Fájlok (*.xlsx)|*.xlsx;";
                bool? ok = sfd1.ShowDialog();
                if (ok == true)
                {
                    FileNev = sfd1.FileName;
                    string errormess = string.Empty;
                    if (!ExcelListaIr(FileNev, ref errormess))
                    {
                        MessageBox.Show("Hiba történt az export fájl létrehozása közben:" + Environment.NewLine + errormess,
                            "Hiba",
                            MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        // The saved path goes to Process.Start so the application associated with
                        // .xlsx opens it.
                        System.Diagnostics.Process.Start(FileNev);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false and puts the exception text in errormess if anything throws while the rows
        /// are fetched, written or saved.
        /// </summary>
        private bool ExcelListaIr(string FileNev, ref string errormess)
        {
            bool ret = true;
            try
            {
                BerCsvcreate bercsv = new BerCsvcreate("", prgvar.XlsPass);
                bercsv.FileName = FileNev;
                // Stays empty unless unit filtering is active; it is passed together with the
                // employee codes.
                List<int> Szervk = new List<int>();
                if (m_Par.DolgozoSzures == 2)
                {
                    Szervk = m_Szervs.Where(sz => sz.SzervKijelolt == true).Select(sz => sz.SzervKod).ToList();
                }
                List<EfoglListaAdat> lista = dbclient.GetEfoglalkListAdat(m_Par.Record, Szervk, KijeloltDolgkodok);


                // Row numbers start at 1. The header is written only while exr is 1, that is
                // before the first data row; an empty result writes no header at all.
                int exr = 1;


                // A single cell style is shared by all cells; bold is switched on for the header
                // and off for the data rows.
                MyExcelCella cella = new MyExcelCella();
                foreach (EfoglListaAdat ef in lista)
                {
                    if (exr == 1)
                    {
                        cella.FontBold = true;
                        bercsv.CellaIr(exr, 1, "Dolgozó neve");
                        bercsv.CellaFont(exr, 1, cella);
                        bercsv.CellaIr(exr, 2, "Adóazonosító");
                        bercsv.CellaFont(exr, 2, cella);
                        bercsv.CellaIr(exr, 3, "Foglalkoztatás jellege");
                        bercsv.CellaFont(exr, 3, cella);
                        bercsv.CellaIr(exr, 4, "Dátumtól");
                        bercsv.CellaFont(exr, 4, cella);
                        bercsv.CellaIr(exr, 5, "Dátumig");
                        bercsv.CellaFont(exr, 5, cella);
                        bercsv.CellaIr(exr, 6, "Ledolg. óra");
                        bercsv.CellaFont(exr, 6, cella);
                        bercsv.CellaIr(exr, 7, "Kifizetett nettó munkabér");
                        bercsv.CellaFont(exr, 7, cella);
                        bercsv.CellaIr(exr, 8, "Közteher összege");
                        bercsv.CellaFont(exr, 8, cella);
                        bercsv.CellaIr(exr, 9, "Pótlékok");
                        bercsv.CellaFont(exr, 9, cella);
                        bercsv.CellaIr(exr, 10, "Külf. bér");
                        bercsv.CellaFont(exr, 10, cella);
                        bercsv.CellaIr(exr, 11, "Kf.végz");
                        bercsv.CellaFont(exr, 11, cella);
                        // After the header exr is 2, so with three records the data fill rows 2 to
                        // 4.
                        exr++;
                        cella.FontBold = false;
                    }
                    bercsv.CellaIr(exr, 1, ef.DolgNev);
                    bercsv.CellaFont(exr, 1, cella);
                    bercsv.CellaIr(exr, 2, ef.DolgAdoszam);
                    bercsv.CellaFont(exr, 2, cella);
                    // The category name comes from the code table; FirstOrDefault writes null when
                    // no code matches.
                    bercsv.CellaIr(exr, 3, prgvar.EgyszeruFoglJelleg.Cast<KodTablaStringClass>().Where(j => j.Kod == ef.EfoglJelleg).Select(j => j.Nev).FirstOrDefault());
                    bercsv.CellaFont(exr, 3, cella);
                    bercsv.CellaIr(exr, 4, ef.EfoglTol.ToString("yyyy.MM.dd"));
                    bercsv.CellaFont(exr, 4, cella);
                    // A missing end date leaves the cell empty.
                    bercsv.CellaIr(exr, 5, ef.EfoglIg == null ? String.Empty : ef.EfoglIg.ToString("yyyy.MM.dd"));
                    bercsv.CellaFont(exr, 5, cella);
                    bercsv.CellaIr(exr, 6, Math.Truncate(ef.EfoglOra) == ef.EfoglOra ? (decimal)ef.EfoglOra : (decimal)ef.EfoglOra);
                    bercsv.CellaFont(exr, 6, cella);
                    bercsv.CellaIr(exr, 7, (decimal)ef.KifizNetto);
                    bercsv.CellaFont(exr, 7, cella);
                    // Columns 7 to 10 hold amounts and get the same number format.
                    bercsv.CellaFormatum(exr, 7, "# ##0");
                    bercsv.CellaIr(exr, 8, (decimal)ef.Kozteher);
                    bercsv.CellaFont(exr, 8, cella);
                    bercsv.CellaFormatum(exr, 8, "# ##0");
                    bercsv.CellaIr(exr, 9, (decimal)ef.Potlek);
                    bercsv.CellaFont(exr, 9, cella);
                    bercsv.CellaFormatum(exr, 9, "# ##0");
                    bercsv.CellaIr(exr, 10, (decimal)ef.Nber);
                    bercsv.CellaFont(exr, 10, cella);
                    bercsv.CellaFormatum(exr, 10, "# ##0");
                    // Only KfVegz equal to 1 is written as "Igen"; every other value is written as
                    // "Nem".
                    bercsv.CellaIr(exr, 11, ef.KfVegz == 1 ? "Igen" : "Nem");
                    bercsv.CellaFont(exr, 11, cella);

                    exr++;
                }
                // Only the first five columns are auto-fitted; the amount columns keep their
                // default width.
                bercsv.AutoFitColum(1);
                bercsv.AutoFitColum(2);
                bercsv.AutoFitColum(3);
                bercsv.AutoFitColum(4);
                bercsv.AutoFitColum(5);

                // Reached only when every row was written without an exception.
                bercsv.SaveasXlsx();

            }
            catch (Exception exc)
            {
                // The whole exception text, including the stack trace, goes into the error message
                // box.
                errormess = exc.ToString();
                ret = false;
            }
            return ret;
        }

        private void PdfListaIr(string FileNev, bool Megjelenit)
        {
            // The PDF writer is created with the target path before the rows are fetched.
            BerPdf pdf = new BerPdf(FileNev, dbclient);
            string errormessage = string.Empty;
            bool ok = true;
            List<int> Szervk = new List<int>();
            if (m_Par.DolgozoSzures == 2)
            {
                Szervk = m_Szervs.Where(sz => sz.SzervKijelolt == true).Select(sz => sz.SzervKod).ToList();
            }
            // The same filters and query as the Excel export, so both formats list the same rows.
            List<EfoglListaAdat> lista = dbclient.GetEfoglalkListAdat(m_Par.Record, Szervk, KijeloltDolgkodok);

            // Types 0 and 1 produce the list layout; any other type produces the certificate
            // layout.
            if (m_Par.EgyszerusitettFoglalkoztatasListaFajta == 0 || m_Par.EgyszerusitettFoglalkoztatasListaFajta == 1)
                ok = pdf.EfoglalkListaIr(lista, m_Par.Record, ref errormessage);
            else
                ok = pdf.EfoglalkIgazolasIr(lista, m_Par.Record, ref errormessage);


            if (ok)
            {
                if (Megjelenit)
                {
                    // Opened for viewing only when the name dialog asked for it; otherwise only a
                    // success message is shown.
                    prgvar.PdfView(FileNev, false);
                }
                else
                {
                    MessageBox.Show("A lista létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            else
            {
                // The writer's error text is added under the general message.
                MessageBox.Show("Hiba történt lista létrehozása közben!" + Environment.NewLine + errormessage,
                    "Hiba",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
        }

        private void comboListaTipusSzur_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // For type 2, merged days are switched on; choosing another type leaves that setting
            // as it was.
            if (m_Par.EgyszerusitettFoglalkoztatasListaFajta == 2)
            {
                m_Par.EgyszerusitettNapokOsszevonva = true;
            }
        }
    }
}
