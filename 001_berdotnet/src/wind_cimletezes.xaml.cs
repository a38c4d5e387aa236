/*
 * A WPF user control that loads the saved parameters for list code 663 for the current user, lets
 * the user choose organisation units or employees plus a set of jogcim codes, and then writes a
 * PDF list. The constructor reads the stored parameters into m_Par and builds the comma-joined
 * Jogcimek text. kijelolButton_Click and JogcimKijelolButton_Click open popups whose results are
 * kept in m_Szervs, KijeloltDolgkodok and m_Par.KivalJogcimek. ListaButton_Click checks those
 * selections, saves the parameters, asks for a file name and hands off to PdfListaIr. Binding
 * validation errors are counted so that Tarolhat can report whether the form may be saved.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media.Animation;


namespace berdotnet
{
    public partial class wind_cimletezes : UserControl, INotifyPropertyChanged
    {
        berdataprovider dbclient = null;
        /// <summary>
        /// The same list code is used both when loading and when saving, so saved parameters are
        /// read back under the same key on the next open.
        /// </summary>
        private static int m_ListaKod = 663;

        /// <summary>
        /// Goes up and down with binding validation errors, and Tarolhat is true only while it is
        /// zero.
        /// </summary>
        private int m_ErrorCount = 0;

        /// <summary>
        /// Filled only by dolgkijel_Closed and passed to GetCimletListAdat whatever the filter
        /// mode.
        /// </summary>
        List<int> KijeloltDolgkodok = new List<int>();

        /// <summary>
        /// Stays null until the first organisation selection loads it. The same collection is then
        /// reused, so marks carry over between popup openings.
        /// </summary>
        ObservableCollection<MarkableSzervRecord> m_Szervs = null;
 
        EditableListaParameter m_Par;
        string m_Jogcimek = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;

        public wind_cimletezes(berdataprovider DBClient)
        {
            InitializeComponent();

            dbclient = DBClient;

            // The default is used when no stored record exists for this list code and user.
            ListaParameter Par = new ListaParameter();
           
            Berlistapar acttartalom = dbclient.GetBerListaParam(m_ListaKod, null, prgvar.Aktuseradat.accnev);
            if (acttartalom != null)
            {
                Par = dbclient.BerListaParamXmlbol(acttartalom.param);
            }

            m_Par = new EditableListaParameter(m_ListaKod, Par);

            // Joins the codes with commas and no trailing separator: codes "10" and "20" give
            // "10,20".
            bool elso = true;
            foreach (string jogcimkod in Par.KivalJogcimek)
            {
                if (!elso)
                    m_Jogcimek += ",";
                m_Jogcimek += jogcimkod;
                elso = false;
            }
            // DataContext is assigned only on the next step, so bindings read Jogcimek at that
            // point either way.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Jogcimek"));

            this.DataContext = this;
        }

        public EditableListaParameter Par
        {
            get
            {
                return m_Par;
            }
            set
            {
                // Assigning the same instance again raises no notification.
                if (m_Par == value)
                    return;
                m_Par = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Par"));
            }
        }

        public string Jogcimek
        {
            get
            {
                return m_Jogcimek;
            }
        }


        /// <summary>
        /// An Added action increments the error count and any other action decrements it. Tarolhat
        /// is then re-announced so bound controls can re-evaluate it.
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

        private void kijelolButton_Click(object sender, RoutedEventArgs e)
        {
            switch (m_Par.DolgozoSzures)
            {
                // The popup edits the SzervKijelolt flags on m_Szervs directly, so this case needs
                // no close handler.
                case (short)DolgozoSzuresTipus.szervezet:
                    if (m_Szervs == null)
                    {
                        SzervBetolt();
                    }

                    SzervKijelPopup szkijel = new SzervKijelPopup(m_Szervs);
                    szkijel.WindowTitle = "Szervezeti egységek kijelölése";
                    szkijel.ShowDialog();

                    break;
                case (short)DolgozoSzuresTipus.dolgozo:

                    // The popup gets the current list of codes. The result is read back when it
                    // closes, in dolgkijel_Closed.
                    DolgozoKijelolPopup dolgkijel = new DolgozoKijelolPopup(dbclient, KijeloltDolgkodok);
                    dolgkijel.Owner = Window.GetWindow(this);
                    dolgkijel.WindowTitle = "Dolgozók kijelölése";
                    dolgkijel.Closed += new EventHandler(dolgkijel_Closed);
                    dolgkijel.ShowDialog();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Rebuilds KijeloltDolgkodok from every record marked DolgozoHozzarendelt whenever the
        /// popup closes. It does not look at DialogResult.
        /// </summary>
        void dolgkijel_Closed(object sender, EventArgs e)
        {
            DolgozoKijelolPopup szures = sender as DolgozoKijelolPopup;
            if (szures != null)
            {
                KijeloltDolgkodok.Clear();
                foreach (MarkableDolgozoRecord rec in szures.DolgozoRecords)
                {
                    if (rec.DolgozoHozzarendelt)
                        KijeloltDolgkodok.Add(rec.DolgKod);
                }
            }
        }

        /// <summary>
        /// Loads every unit from the provider, with each one unmarked at first.
        /// </summary>
        private void SzervBetolt()
        {
            m_Szervs = new ObservableCollection<MarkableSzervRecord>();

            List<Szerv> szervek = dbclient.GetAllSzerv();
            foreach (Szerv sz in szervek)
            {
                m_Szervs.Add(new MarkableSzervRecord(sz, false));
            }
        }

        /// <summary>
        /// The checks run in this order: employee selection, organisation selection, then jogcim
        /// selection. Any failure shows a message and returns before the parameters are saved.
        /// </summary>
        private void ListaButton_Click(object sender, RoutedEventArgs e)
        {
            if (Par.DolgozoSzures == (short)DolgozoSzuresTipus.dolgozo
                && KijeloltDolgkodok.Count == 0)
            {
                MessageBox.Show("Nincs egyetlen dolgozó sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            if (Par.DolgozoSzures == (short)DolgozoSzuresTipus.szervezet)
            {
                int Kijeloltek = 0;
                if (m_Szervs != null)
                {
                    // When m_Szervs was never loaded, Kijeloltek stays 0 and the organisation
                    // check fails.
                    Kijeloltek = (from sz in m_Szervs where sz.SzervKijelolt == true select sz.SzervKijelolt).Count();
                }
                if (Kijeloltek == 0)
                {
                    MessageBox.Show("Nincs egyetlen szervezeti egység sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
            }

            if (m_Par.KivalJogcimek.Count == 0)
            {
                MessageBox.Show("Nincs kijelölve egyetlen jogcím sem! ", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // The key is the list code, an empty identifier and the current user's account name,
            // matching what the constructor reads.
            Berlistapar alistapar = new Berlistapar();
            alistapar.listakod = m_ListaKod;
            alistapar.listaazon = string.Empty;
            alistapar.accnev = prgvar.Aktuseradat.accnev;


            alistapar.param = dbclient.BerListaParamXmlbe(m_Par.Record, alistapar.listakod);

            // Passes 1 when a record already exists for this key and 0 otherwise, so the same key
            // is either rewritten or created.
            if (dbclient.BerListaParamExists(alistapar.listakod, alistapar.listaazon, alistapar.accnev))
                dbclient.BerListaParamMuv(alistapar, 1);
            else
                dbclient.BerListaParamMuv(alistapar, 0);

            // The default name is ListaDirCeg followed by "Címletezés_" and today's date as
            // yyyyMMdd, with a .pdf extension.
            string filenev = prgvar.ListaDirCeg + "Címletezés_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";

            ListaNevBeker listaname = new ListaNevBeker(filenev);
            listaname.Owner = Window.GetWindow(this);
            listaname.WindowTitle = "Címletezés";

            // The parameters are already saved at this point, even if the user cancels this
            // dialog.
            bool? result = listaname.ShowDialog();
            if (result == true)
            {
                bool megjelenit = listaname.Megjelenit;
                filenev = listaname.FileNev;

                //Elkészítjük a listát
                PdfListaIr(filenev, megjelenit);

            }
        }

        /// <summary>
        /// Collects the selected unit codes and names, fetches the list data, and writes the PDF
        /// only when rows were returned. It then either opens the file or shows a success message,
        /// based on Megjelenit.
        /// </summary>
        private void PdfListaIr(string FileNev, bool Megjelenit)
        {
            BerPdf pdfLista = new BerPdf(FileNev, dbclient);
            string errmsg = string.Empty;
            bool lfutott = true;
            List<int> SzervKodok = new List<int>();
            List<string> SzervNevek = new List<string>();

            // In employee mode both unit lists stay empty.
            if (m_Par.DolgozoSzures == (short)DolgozoSzuresTipus.szervezet)
            {
                // m_Szervs is not null here, because ListaButton_Click only gets this far in
                // organisation mode when at least one unit is marked.
                SzervKodok = m_Szervs.Where(sz => sz.SzervKijelolt).Select(sz => sz.SzervKod).ToList();
                SzervNevek = m_Szervs.Where(sz => sz.SzervKijelolt).Select(sz => sz.SzervMegnev).ToList();
            }


            // KijeloltDolgkodok is passed in every mode, so in organisation mode it still holds
            // any codes chosen earlier in employee mode.
            List<CimletListaAdat> ListaAdat = dbclient.GetCimletListAdat(m_Par.Record,SzervKodok,KijeloltDolgkodok);
          
            if (ListaAdat.Count > 0)
            {
                // errmsg is filled by the writer through ref and shown only when it returns false.
                lfutott = pdfLista.CimletListaIr(ListaAdat, m_Par.Record,SzervNevek, ref errmsg);

                if (lfutott)
                {
                    if (Megjelenit)
                    {
                        prgvar.PdfView(FileNev, false);
                    }
                    else
                    {
                        MessageBox.Show("A lista létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                }
                else
                {
                    MessageBox.Show("Hiba történt lista létrehozása közben!" + Environment.NewLine + errmsg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            else
            {
                MessageBox.Show("Nincs a feltételeknek megfelelő listázandó adat.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Splits the jogcim codes for year m_Par.Ev into the currently chosen ones and the rest.
        /// Each is wrapped in a record that the popup moves between its two lists.
        /// </summary>
        private void JogcimKijelolButton_Click(object sender, RoutedEventArgs e)
        {
            ObservableCollection<EditableJogcimRecord> ossjogc = new ObservableCollection<EditableJogcimRecord>();
            ObservableCollection<EditableJogcimRecord> kivossjogc = new ObservableCollection<EditableJogcimRecord>();

            List<Jogcim> kivalasztottjogcims = dbclient.GetKivalJogcims(m_Par.Ev, m_Par.KivalJogcimek);
            List<Jogcim> nemkivalasztottjogc = dbclient.GetNemKivalJogcims(m_Par.Ev, m_Par.KivalJogcimek);

            foreach (Jogcim jogc in kivalasztottjogcims)
            {
                EditableJogcimRecord akt = new EditableJogcimRecord(dbclient, jogc);
                kivossjogc.Add(akt);
            }

            foreach (Jogcim jogc in nemkivalasztottjogc)
            {
                EditableJogcimRecord akt = new EditableJogcimRecord(dbclient, jogc);
                ossjogc.Add(akt);
            }

            JogcimToltPopup jogcimkijel = new JogcimToltPopup(ossjogc, kivossjogc);
            jogcimkijel.KellAlkmodHozzarendelt = false;
            jogcimkijel.WindowTitle = "Listán megjelenítendő jogcímek";
            jogcimkijel.Closed += new EventHandler(Jogcimkijel_Closed);
            jogcimkijel.ShowDialog();
        }

        /// <summary>
        /// The handler unsubscribes itself so that a closed popup keeps no reference to this
        /// handler.
        /// </summary>
        private void Jogcimkijel_Closed(object sender, EventArgs e)
        {
            JogcimToltPopup update = sender as JogcimToltPopup;
            if (update != null)
            {
                update.Closed -= new EventHandler(Jogcimkijel_Closed);

                // Only a true DialogResult applies the change. Otherwise KivalJogcimek and
                // m_Jogcimek stay as they were.
                if (update.DialogResult.HasValue && (bool)update.DialogResult)
                {
                    m_Par.KivalJogcimek.Clear();
                    m_Jogcimek = string.Empty;
                    bool elso = true;
                    // Rebuilds both KivalJogcimek and the comma-joined text in the popup's order,
                    // so the two stay consistent.
                    foreach (EditableJogcimRecord jogc in update.KivJogcimRecords)
                    {
                        m_Par.KivalJogcimek.Add(jogc.JogcimKod);
                        if (!elso)
                            m_Jogcimek += ",";
                        m_Jogcimek += jogc.JogcimKod;
                        elso = false;
                    }

                    if (PropertyChanged != null)
                        PropertyChanged(this, new PropertyChangedEventArgs("Jogcimek"));

                    
                }
            }
        }
    }
}
