/*
 * Lets the user set the parameters of a PDF check list of employee normative data, optionally
 * restricted to hand-picked employees, and writes the list. The constructor loads the current
 * user's saved parameters into an editable wrapper that the XAML binds to through DataContext. The
 * selection popup rebuilds the shared list of employee codes when it closes. The list button
 * checks that list, saves the parameters back under the same list code and user, asks for a file
 * name, and then has the data provider and PDF writer produce the file.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Controls.Primitives;

namespace berdotnet
{
    public partial class wind_tanuloellenor : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// The same code keys both the parameter load in the constructor and the save in
        /// ListaButton_Click, so saved settings come back on the next opening.
        /// </summary>
        private static int m_ListaKod = 686;
        private EditableListaParameter m_Par;
        private berdataprovider dbclient = null;

        private int m_ErrorCount = 0;
        /// <summary>
        /// Filled only by dolgkijel_Closed and read by the list button and PdfListaIr; it starts
        /// empty, so in mode 1 the list cannot be made until the popup has been used.
        /// </summary>
        private List<int> KijeloltDolgkodok = new List<int>();

        public wind_tanuloellenor(berdataprovider DBClient)
        {
            InitializeComponent();
            dbclient = DBClient;

            //Paraméterállomány beolvasása
            ListaParameter lpar = new ListaParameter();
            // When nothing is saved for this list and user, lpar stays a fresh ListaParameter and
            // the form starts from its defaults.
            Berlistapar b = dbclient.GetBerListaParam(m_ListaKod, null, prgvar.Aktuseradat.accnev);
            if (b != null)
            {
                lpar = dbclient.BerListaParamXmlbol(b.param);
            }

            m_Par = new EditableListaParameter(m_ListaKod, lpar);
            // The creation date is reset to today on every opening, whatever date was saved.
            m_Par.KeszitDat = DateTime.Today;

            // Bindings in the XAML resolve Par, Idoszakok and Tarolhat against this control
            // itself.
            DataContext = this;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public EditableListaParameter Par
        {
            get { return m_Par; }
            set
            {
                if (m_Par == value) return;
                m_Par = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Par"));
            }
        }

        public List<idoszakwidthparams> Idoszakok
        {
            get
            {
                return prgvar.idoszakok;
            }
        }

        /// <summary>
        /// Keeps a running count of bound fields in error: two errors added and one removed leave
        /// 1, so Tarolhat stays false until the count is back to 0.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
            else m_ErrorCount--;

            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }

        private void kijelolButton_Click(object sender, RoutedEventArgs e)
        {
            // The button does nothing unless the employee filter mode is 1.
            if (m_Par.DolgozoSzures == 1) //csak dolgozó kijelölés esetén
            {
                DolgozoKijelolPopup dolgkijel = new DolgozoKijelolPopup(dbclient, KijeloltDolgkodok);
                dolgkijel.Owner = Window.GetWindow(this);
                dolgkijel.WindowTitle = "Dolgozók kijelölése";

                // A new popup is made on every click, so each handler is attached to its own
                // window only.
                dolgkijel.Closed += dolgkijel_Closed;

                dolgkijel.ShowDialog();
            }
        }

        private void dolgkijel_Closed(object sender, EventArgs e)
        {
            DolgozoKijelolPopup dolgkijel = sender as DolgozoKijelolPopup;
            if (dolgkijel != null)
            {
                // The selection is replaced, not merged, from the records marked as assigned,
                // however the popup was closed.
                KijeloltDolgkodok.Clear();
                foreach (MarkableDolgozoRecord d in dolgkijel.DolgozoRecords)
                {
                    if (d.DolgozoHozzarendelt) KijeloltDolgkodok.Add(d.DolgKod);
                }
            }
        }

        private void ListaButton_Click(object sender, RoutedEventArgs e)
        {
            // In mode 1 an empty selection would give an empty list, so the user is told and
            // nothing is saved or written.
            if (Par.DolgozoSzures == 1 && KijeloltDolgkodok.Count == 0) //csak dolgozó kijelölés esetén
            {
                MessageBox.Show("Nincs egyetlen dolgozó sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {

                //Paraméterek mentése
                Berlistapar b = new Berlistapar();
                b.listakod = m_ListaKod;
                b.listaazon = String.Empty;
                b.accnev = prgvar.Aktuseradat.accnev;
                b.param = dbclient.BerListaParamXmlbe(m_Par.Record, b.listakod);

                // Mode 1 is passed when a saved row already exists for this list, empty identifier
                // and user, mode 0 otherwise.
                if (dbclient.BerListaParamExists(b.listakod, b.listaazon, b.accnev)) dbclient.BerListaParamMuv(b, 1);
                else dbclient.BerListaParamMuv(b, 0);

                // The suggested name is the company list folder plus a fixed title and today's
                // eight-digit year-month-day stamp; the user may change it in the dialog.
                string filenev = prgvar.ListaDirCeg + "Tanulószerződéses, szakképzési munkaszerződéses normatíva ellenőrző_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
                ListaNevBeker prn = new ListaNevBeker(filenev);
                prn.Owner = Window.GetWindow(this);
                prn.WindowTitle = "Tanulószerződéses / Szakképzési munkaszerződéses normatíva ellenőrző";

                // Parameters are already saved at this point, so cancelling the name dialog keeps
                // them but writes no PDF.
                if (prn.ShowDialog() == true)
                {
                    bool Megjelenit = prn.Megjelenit;
                    filenev = prn.FileNev;
                    PdfListaIr(filenev, Megjelenit);
                }
            }
        }

        private void PdfListaIr(string FileNev, bool Megjelenit)
        {
            BerPdf pdflist = new BerPdf(FileNev, dbclient);
            string hiba = String.Empty;
            Boolean jo = true;

            // The data is filtered by the edited parameter record and the selected employee codes.
            List<NormativaListaAdat> ListaAdat = dbclient.GetNormativaListAdat(m_Par.Record, KijeloltDolgkodok);

            // On failure the writer returns false and leaves its error text in hiba, which is
            // appended to the error message below.
            jo = pdflist.NormativaListaIr(ListaAdat, m_Par.Record, ref hiba);

            if (jo)
            {
                if (Megjelenit)
                {
                    prgvar.PdfView(FileNev, false);
                }
                else
                {
                    MessageBox.Show("A lista létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            else
            {
                MessageBox.Show("Hiba történt lista létrehozása közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
