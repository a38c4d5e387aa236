/*
 * Provides a control that collects parameters for the list stored under m_ListaKod, lets the user
 * pick employees and writes the result to a PDF. The constructor restores the current user's saved
 * parameters and binds the view to the control itself. kijelolButton_Click fills KijeloltDolgkodok
 * through a popup. ListaButton_Click saves the current parameters, asks for a file name and hands
 * over to PdfListaIr. m_Par and KijeloltDolgkodok are the state the buttons share.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;

namespace berdotnet
{
    public partial class wind_kereset : UserControl, INotifyPropertyChanged
    {
        private berdataprovider dbclient = null;
        /// <summary>
        /// Key under which this control's parameters are loaded and saved per user, and the list
        /// code passed when serializing them.
        /// </summary>
        private static int m_ListaKod = 671;
        private EditableListaParameter m_Par;
        /// <summary>
        /// Number of validation errors currently reported by bound controls; Tarolhat is true only
        /// while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        /// <summary>
        /// Codes of the employees chosen in the popup; rebuilt on each popup close and sent to
        /// GetDolgozokForKereset.
        /// </summary>
        private List<int> KijeloltDolgkodok = new List<int>();
        public event PropertyChangedEventHandler PropertyChanged;

        public wind_kereset(berdataprovider DBClient)
        {
            InitializeComponent();
            dbclient = DBClient;

            ListaParameter listaparam = new ListaParameter();
            // Looks up saved parameters for this list and the current user's accnev; when none are
            // found, the empty ListaParameter created above is kept.
            Berlistapar berlistapar = dbclient.GetBerListaParam(m_ListaKod, null, prgvar.Aktuseradat.accnev);
            if (berlistapar != null)
            {
                listaparam = dbclient.BerListaParamXmlbol(berlistapar.param);
            }
            m_Par = new EditableListaParameter(m_ListaKod, listaparam);
            // Whatever was restored, the filter mode is forced to 1 and the range to the whole
            // year of Par.Ev, which is read from the m_Par just built, so these lines must follow
            // that assignment.
            m_Par.DolgozoSzures = 1;
            m_Par.Datumtol = new DateTime(Par.Ev, 1, 1);
            m_Par.Datumig = new DateTime(Par.Ev, 12, 31);
            // Binding to the control itself lets the XAML reach Par, Tarolhat and Idoszakok.
            this.DataContext = this;
        }


        #region Public properties

        public EditableListaParameter Par
        {
            get { return m_Par; }
            set
            {
                // Reference comparison: assigning the same instance raises no notification.
                if (m_Par == value)
                    return;
                m_Par = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Par"));
            }
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each Added event increments the count and any other action decrements it, so two
            // errors added and one removed leave 1 and Tarolhat false.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            // Tarolhat has no setter, so the change is announced here for bound controls to
            // re-read it.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        public List<idoszakwidthparams> Idoszakok
        {
            get { return prgvar.idoszakok; }
        }
        #endregion Public properties

        private void kijelolButton_Click(object sender, RoutedEventArgs e)
        {
            // Only filter mode 1 opens a popup; any other mode ignores the click.
            if (m_Par.DolgozoSzures == 1)
            {
                DolgozoKijelolPopup dolg = new DolgozoKijelolPopup(dbclient, KijeloltDolgkodok);
                dolg.Owner = Window.GetWindow(this);
                dolg.WindowTitle = "Dolgozók kijelölése";
                dolg.KellOsszesKijelol = false;
                // Subscribed before the modal ShowDialog so the handler runs when the popup
                // closes, however it is closed.
                dolg.Closed += new EventHandler(dolgkijel_Closed);
                dolg.ShowDialog();
            }
        }

        private void dolgkijel_Closed(object sender, EventArgs e)
        {
            DolgozoKijelolPopup win = sender as DolgozoKijelolPopup;
            if (win != null)
            {
                // Cleared first so the new selection replaces the old one; a record counts only
                // when DolgozoHozzarendelt is true.
                KijeloltDolgkodok.Clear();
                foreach (MarkableDolgozoRecord dolg in win.DolgozoRecords)
                {
                    if (dolg.DolgozoHozzarendelt) KijeloltDolgkodok.Add(dolg.DolgKod);
                }
            }
        }

        private void ListaButton_Click(object sender, RoutedEventArgs e)
        {
            if (Par.DolgozoSzures == 1 && KijeloltDolgkodok.Count == 0)
            {
                MessageBox.Show("Nincs egyetlen dolgozó sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                Berlistapar berp = new Berlistapar();
                berp.listakod = m_ListaKod;
                berp.listaazon = string.Empty;
                berp.accnev = prgvar.Aktuseradat.accnev;
                // Parameters are saved before the file-name dialog, so they persist even if it is
                // cancelled; BerListaParamMuv gets 1 when a record already exists for this list,
                // empty listaazon and user, and 0 otherwise.
                berp.param = dbclient.BerListaParamXmlbe(m_Par.Record, berp.listakod);
                if (dbclient.BerListaParamExists(berp.listakod, berp.listaazon, berp.accnev))
                    dbclient.BerListaParamMuv(berp, 1);
                else
                    dbclient.BerListaParamMuv(berp, 0);

                // Default path is the company list directory, a fixed title and today's date as
                // yyyyMMdd; the dialog may change it.
                string FileNev = prgvar.ListaDirCeg + "Biztosítási Idő és Kereset Igazolás_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
                ListaNevBeker dlg = new ListaNevBeker(FileNev);
                dlg.Owner = Window.GetWindow(this);
                dlg.WindowTitle = "Biztosítási Idő és Kerset/Jövedelem Igazolás";
                // ShowDialog returns bool?, so only an explicit true proceeds; false or null skips
                // writing.
                if (dlg.ShowDialog() == true)
                {
                    bool megjelenit = dlg.Megjelenit;
                    FileNev = dlg.FileNev;
                    PdfListaIr(FileNev, megjelenit);
                }
            }
        }

        private void PdfListaIr(string FileNev, bool Megjelenit)
        {
            BerPdf pdf = new BerPdf(FileNev, dbclient);
            string error = string.Empty;
            bool siker = true;
            List<Dolgozo> dolgozok = dbclient.GetDolgozokForKereset(m_Par.Record,KijeloltDolgkodok);
            // An empty employee set stops here with a message, before anything is written.
            if (dolgozok.Count == 0)
            {
                MessageBox.Show("Nincs a feltételeknek megfelelő adat.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            List<EditableDolgozoRecord> lista = new List<EditableDolgozoRecord>();

            foreach (Dolgozo dolg in dolgozok)
            {
                lista.Add(new EditableDolgozoRecord(dbclient, dolg));
            }
            // The wait cursor covers only the PDF write, which fills error by ref when it fails.
            Mouse.OverrideCursor = Cursors.Wait;
            siker = pdf.KeresetIgazolasIr(lista, m_Par.Record, ref error);
            Mouse.OverrideCursor = null;
            if (siker)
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
                MessageBox.Show("Hiba történt lista létrehozása közben!" + Environment.NewLine + error, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void comboBoxidoszak_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Resets the range to the full year of m_Par.Ev whenever the period selection changes.
            m_Par.Datumtol = new DateTime(m_Par.Ev, 1, 1);
            m_Par.Datumig = new DateTime(m_Par.Ev, 12, 31);
        }
    }
}
