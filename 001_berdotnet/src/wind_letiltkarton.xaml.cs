/*
 * Shows a filter form whose list parameters are stored in the database per list code and per
 * account. It lets the user pick either individual employees or organisational units, then writes
 * the selected data to a PDF. The constructor restores the saved parameters. kijelolButton_Click
 * fills either KijeloltDolgkodok or m_Szervs, depending on DolgozoSzures. ListaButton_Click checks
 * that something is selected, saves the current parameters, asks for a file name and calls
 * PdfListaIr. PdfListaIr queries the data and writes the PDF. Validation errors reported by bound
 * controls are counted, so Tarolhat is true only while none are active.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;


namespace berdotnet
{
    public partial class wind_letiltkarton : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// The key under which this form's parameters are loaded and saved; the constructor and
        /// ListaButton_Click use the same value, so a saved setting is found again on the next
        /// open.
        /// </summary>
        private static int m_ListaKod = 678;
        private berdataprovider dbclient = null;

        /// <summary>
        /// Editable wrapper around the parameters; its Record is serialized when saving and passed
        /// to the data query in PdfListaIr.
        /// </summary>
        private EditableListaParameter m_Par;


        /// <summary>
        /// Number of validation errors currently active: raised on each Added event and lowered on
        /// each removal.
        /// </summary>
        int m_ErrorCount = 0;
        /// <summary>
        /// Employee codes chosen in the employee popup; rebuilt whenever that popup closes and
        /// passed to the data query in every mode.
        /// </summary>
        List<int> KijeloltDolgkodok = new List<int>();

        /// <summary>
        /// Null until the first organisational-unit selection; after loading, the same instance is
        /// kept, so marks survive between popup openings.
        /// </summary>
        private ObservableCollection<MarkableSzervRecord> m_Szervs = null;

        /// <summary>
        /// Starts from a default ListaParameter; it is replaced only when a saved record exists for
        /// this list code and the current account.
        /// </summary>
        public wind_letiltkarton(berdataprovider DBClient)
        {
            InitializeComponent();
            dbclient = DBClient;

            ListaParameter lf = new ListaParameter();
            Berlistapar x = dbclient.GetBerListaParam(m_ListaKod, null, prgvar.Aktuseradat.accnev);
            if (x != null)
            {
                lf = dbclient.BerListaParamXmlbol(x.param);
            }

            m_Par = new EditableListaParameter(m_ListaKod, lf);

            // Bindings to Par and Tarolhat resolve against this control itself.
            this.DataContext = this;
        }

        public EditableListaParameter Par
        {
            get { return m_Par; }
            // PropertyChanged is raised only when a different instance is assigned, so reassigning
            // the same object does not refresh the bindings.
            set
            {
                if (m_Par == value)
                    return;
                m_Par = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Par"));
            }
        }

        #region Validáció

        /// <summary>
        /// Each change raises PropertyChanged for Tarolhat so controls bound to it re-read it.
        /// Example: two errors added give 2, one removed gives 1, and Tarolhat stays false until
        /// the count is back to 0.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        #endregion Validáció



        private void kijelolButton_Click(object sender, RoutedEventArgs e)
        {
            // Only values 1 (employees) and 2 (organisational units) open a popup; any other value
            // makes the button do nothing.
            switch (m_Par.DolgozoSzures)
            {
                case 1:
                    {
                        DolgozoKijelolPopup ablak = new DolgozoKijelolPopup(dbclient, KijeloltDolgkodok);
                        ablak.Owner = Window.GetWindow(this);
                        ablak.WindowTitle = "Dolgozók kijelölése";
                        // The Closed handler is attached before the modal ShowDialog, so the
                        // selection is read back as soon as the window closes.
                        ablak.Closed += dolgkijel_Closed;
                        ablak.ShowDialog();
                        break;
                    }
                case 2:
                    {
                        if (m_Szervs == null)
                        {
                            SzervBetolt();
                        }


                        // The popup gets the same collection instance. ListaButton_Click and
                        // PdfListaIr read SzervKijelolt directly from m_Szervs, with no handler
                        // copying results back.
                        SzervKijelPopup popup = new SzervKijelPopup(m_Szervs);
                        popup.WindowTitle = "Szervezeti egységek kijelölése";
                        popup.ShowDialog();
                        break;
                    }
            }            
        }

        /// <summary>
        /// Rebuilds the code list from scratch on every close, keeping only records flagged
        /// DolgozoHozzarendelt; DialogResult is not checked.
        /// </summary>
        private void dolgkijel_Closed(object sender, EventArgs e)
        {
            DolgozoKijelolPopup dp = sender as DolgozoKijelolPopup;
            if (dp != null)
            {
                KijeloltDolgkodok.Clear();
                foreach (MarkableDolgozoRecord item in dp.DolgozoRecords)
                {
                    if (item.DolgozoHozzarendelt)
                        KijeloltDolgkodok.Add(item.DolgKod);
                }
            }
        }

        /// <summary>
        /// Wraps every unit from GetAllSzerv with its mark cleared.
        /// </summary>
        private void SzervBetolt()
        {

            m_Szervs = new ObservableCollection<MarkableSzervRecord>();
            List<Szerv> list = dbclient.GetAllSzerv();
            foreach (Szerv record in list)
            {
                m_Szervs.Add(new MarkableSzervRecord(record, false));
            }
        }



        private void ListaButton_Click(object sender, RoutedEventArgs e)
        {
            // Mode 1 with no employees shows an information message; nothing is saved and no file
            // is written.
            if (Par.DolgozoSzures == 1 && KijeloltDolgkodok.Count == 0)
            {
                MessageBox.Show("Nincs egyetlen dolgozó sem kijelölve a listázáshoz.", "Információ",
                    MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                if (Par.DolgozoSzures == 2)
                {
                    int jeloltekSzama = 0;
                    // If the unit popup was never opened, m_Szervs is null and the count stays 0,
                    // so the same information path is taken.
                    if (m_Szervs != null)
                    {
                        jeloltekSzama = m_Szervs.Where(sz => sz.SzervKijelolt).Count();
                    }

                    if (jeloltekSzama == 0)
                    {
                        MessageBox.Show("Nincs egyetlen szervezeti egység sem kijelölve a listázáshoz.", "Információ",
                            MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                }

                
                Berlistapar record = new Berlistapar();
                record.listakod = m_ListaKod;
                record.listaazon = string.Empty;
                record.accnev = prgvar.Aktuseradat.accnev;
                // The second argument to BerListaParamMuv is 1 when a record with the same list
                // code, empty identifier and account already exists, and 0 otherwise.
                record.param = dbclient.BerListaParamXmlbe(m_Par.Record, record.listakod);
                if (dbclient.BerListaParamExists(record.listakod, record.listaazon, record.accnev))
                    dbclient.BerListaParamMuv(record, 1);
                else
                    dbclient.BerListaParamMuv(record, 0);

                string fnev;
                // The suggested name is the company list directory, a fixed text, today's date as
                // yyyyMMdd and the .pdf extension; the user can change it in the dialog.
                fnev = prgvar.ListaDirCeg + "Letiltás karton_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
                ListaNevBeker ablak = new ListaNevBeker(fnev);
                ablak.Owner = Window.GetWindow(this);
                ablak.WindowTitle = "Letiltás karton";
                bool? dialogRet = ablak.ShowDialog();
                // ShowDialog returns a nullable bool; only an explicit true continues, and the
                // name entered in the dialog replaces the suggested one.
                if (dialogRet == true)
                {
                    bool megjelenit = ablak.Megjelenit;
                    fnev = ablak.FileNev;
                    PdfListaIr(fnev, megjelenit);
                }

            }
        }

        /// <summary>
        /// Collects the unit codes, queries the data, and writes the PDF only when the query
        /// returns rows; BerPdf reports failure through its return value and the hiba text.
        /// </summary>
        private void PdfListaIr(string FileNev, bool Megjelenit)
        {
            BerPdf pdf = new BerPdf(FileNev, dbclient);
            string hiba = string.Empty;
            bool ret = true;            

            List<int> szervKodok = new List<int>();
            // In mode 2, ListaButton_Click has already confirmed that m_Szervs is loaded and has
            // at least one mark; in other modes the code list stays empty.
            if (m_Par.DolgozoSzures == 2)
            {
                szervKodok = m_Szervs.Where(sz => sz.SzervKijelolt).Select(sz => sz.SzervKod).ToList();
            }

            List<LetiltasKartonAdat> adatok = dbclient.GetLetiltasKartonAdat(m_Par.Record, szervKodok, KijeloltDolgkodok);

            // An empty result shows an information message and skips LetiltasKartonIr.
            if (adatok.Count == 0)
            {
                System.Windows.MessageBox.Show("Nincs a feltételeknek megfelelő adat.", "Információ", 
                    MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                ret = pdf.LetiltasKartonIr(adatok, m_Par.Record,
                    ref hiba);
                if (ret)
                {
                    // On success the PDF is either opened in the viewer or confirmed with a
                    // message, depending on the dialog's Megjelenit choice.
                    if (Megjelenit)
                    {
                        prgvar.PdfView(FileNev, false);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("A lista létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
                else
                {
                    // The error text filled in by LetiltasKartonIr is appended on a new line of
                    // the message.
                    System.Windows.MessageBox.Show("Hiba történt lista létrehozása közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }



           
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
