/*
 * Provides a control that collects parameters for the list stored under m_ListaKod and writes
 * matching records to a PDF, filtered by employees, organisational units or time codes. Three
 * selections feed the report: KijeloltDolgkodok, rebuilt whenever the employee popup closes, and
 * the m_Szervs and m_Idokods collections, loaded from the database on first use and handed to
 * their popups. Their SzervKijelolt and IdokodKijelolt flags are read back later.
 * ListaButton_Click checks that each active filter has at least one selection, saves the
 * parameters, asks for a file name and calls PdfListaIr, which turns the selections into code
 * lists for GetKiesListAdat.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace berdotnet
{
    public partial class wind_kiesoido : UserControl, INotifyPropertyChanged
    {
        private berdataprovider dbclient = null;
        private static int m_ListaKod = 666;
        private EditableListaParameter m_Par;
        private int m_ErrorCount = 0;
        private List<int> KijeloltDolgkodok = new List<int>();
        /// <summary>
        /// Null until the first organisational-unit popup opens; once loaded, it keeps each unit's
        /// mark between openings.
        /// </summary>
        private ObservableCollection<MarkableSzervRecord> m_Szervs = null;
        /// <summary>
        /// Null until kieskijelolButton_Click first loads it; afterwards the same collection and
        /// its marks are reused.
        /// </summary>
        private ObservableCollection<MarkableKiesRecord> m_Idokods = null;
        public event PropertyChangedEventHandler PropertyChanged;

        public wind_kiesoido(berdataprovider DBClient)
        {
            InitializeComponent();
            dbclient = DBClient;

            ListaParameter listaparam = new ListaParameter();
            Berlistapar berlistapar = dbclient.GetBerListaParam(m_ListaKod, null, prgvar.Aktuseradat.accnev);
            if (berlistapar != null)
            {
                listaparam = dbclient.BerListaParamXmlbol(berlistapar.param);
            }
            // The restored parameters are used as they are; no filter mode or date defaults are
            // forced here.
            m_Par = new EditableListaParameter(m_ListaKod, listaparam);
            this.DataContext = this;
        }

        #region Public properties

        public EditableListaParameter Par
        {
            get { return m_Par; }
            set
            {
                if (m_Par == value)
                    return;
                m_Par = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Par"));
            }
        }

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
        #endregion Public properties

        private void kijelolButton_Click(object sender, RoutedEventArgs e)
        {
            // Mode 1 selects employees and mode 2 organisational units; any other value ignores
            // the click.
            switch (m_Par.DolgozoSzures)
            {
                case 1: // dolgozók
                    DolgozoKijelolPopup dolg = new DolgozoKijelolPopup(dbclient, KijeloltDolgkodok);
                    dolg.Owner = Window.GetWindow(this);
                    dolg.WindowTitle = "Dolgozók kijelölése";
                    // Subscribed before the modal ShowDialog so KijeloltDolgkodok is rebuilt when
                    // the popup closes.
                    dolg.Closed += new EventHandler(dolgkijel_Closed);
                    dolg.ShowDialog();
                    break;

                case 2: //szervezetek
                    if (m_Szervs == null)
                    {
                        SzervBetolt();
                    }
                    // The popup receives the shared collection itself, so no close handler is
                    // attached; the selection is read later from the flags in m_Szervs.
                    SzervKijelPopup szerv = new SzervKijelPopup(m_Szervs);
                    szerv.WindowTitle = "Szervezeti egységek kijelölése";
                    szerv.ShowDialog();
                    break;

            }
        }

        private void dolgkijel_Closed(object sender, EventArgs e)
        {
            DolgozoKijelolPopup win = sender as DolgozoKijelolPopup;
            if (win != null)
            {
                // Cleared first so the new selection replaces the old one; only records with
                // DolgozoHozzarendelt true are kept.
                KijeloltDolgkodok.Clear();
                foreach (MarkableDolgozoRecord dolg in win.DolgozoRecords)
                {
                    if (dolg.DolgozoHozzarendelt) KijeloltDolgkodok.Add(dolg.DolgKod);
                }
            }
        }

        private void SzervBetolt()
        {
            // Every unit starts unmarked; because this runs only while m_Szervs is null, later
            // openings keep earlier marks.
            m_Szervs = new ObservableCollection<MarkableSzervRecord>();

            List<Szerv> szervs = dbclient.GetAllSzerv();
            foreach (Szerv szerv in szervs)
            {
                m_Szervs.Add(new MarkableSzervRecord(szerv, false));
            }

        }
        private void ListaButton_Click(object sender, RoutedEventArgs e)
        {
            // Checks run in the order employees, units, time codes and stop at the first empty
            // selection; a collection never loaded counts as zero marked.
            if (Par.DolgozoSzures == 1 && KijeloltDolgkodok.Count == 0)
            {
                MessageBox.Show("Nincs egyetlen dolgozó sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                if (Par.DolgozoSzures == 2)
                {
                    int count = 0;
                    if (m_Szervs != null)
                    {
                        count = m_Szervs.Where(sz => sz.SzervKijelolt).Count();
                    }
                    if (count == 0)
                    {
                        MessageBox.Show("Nincs egyetlen szervezeti egység sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                }
                if (Par.KiesSzures == 1)
                {
                    int count = 0;
                    if (m_Idokods != null)
                    {
                        count = m_Idokods.Where(sz => sz.IdokodKijelolt).Count();
                    }
                    if (count == 0)
                    {
                        MessageBox.Show("Nincs egyetlen kiesőidő kód sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                }
                Berlistapar berp = new Berlistapar();
                berp.listakod = m_ListaKod;
                berp.listaazon = string.Empty;
                berp.accnev = prgvar.Aktuseradat.accnev;
                // Saved before the file-name dialog, so the parameters persist even if it is
                // cancelled; BerListaParamMuv gets 1 when a record already exists and 0 otherwise.
                berp.param = dbclient.BerListaParamXmlbe(m_Par.Record, berp.listakod);
                if (dbclient.BerListaParamExists(berp.listakod, berp.listaazon, berp.accnev))
                    dbclient.BerListaParamMuv(berp, 1);
                else
                    dbclient.BerListaParamMuv(berp, 0);

                // Default path is the company list directory, a fixed title and today's date as
                // yyyyMMdd; the dialog may change it.
                string FileNev = prgvar.ListaDirCeg + "Kiesőidő nyilvántartás_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
                ListaNevBeker dlg = new ListaNevBeker(FileNev);
                dlg.Owner = Window.GetWindow(this);
                dlg.WindowTitle = "Kieső idő nyilvántartás";
                // ShowDialog returns bool?, so only an explicit true leads to writing the file.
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
            List<int> szervekkod = new List<int>();
            // m_Szervs is used without a null check because ListaButton_Click reaches here in mode
            // 2 only after finding a marked unit, which requires the collection to exist; in other
            // modes an empty list is sent.
            if (Par.DolgozoSzures == 2)
            {
                szervekkod = m_Szervs.Where(sz => sz.SzervKijelolt)
                              .Select(sz => sz.SzervKod).ToList();
            }
            List<string> idokodok = new List<string>();
            // Same reasoning as for units: KiesSzures 1 gets here only after at least one marked
            // code was found, so m_Idokods is loaded.
            if (Par.KiesSzures == 1)
            {
                idokodok = m_Idokods.Where(ik => ik.IdokodKijelolt)
                              .Select(ik => ik.IdoKod).ToList();
            }


            // KijeloltDolgkodok is passed in every mode, so it carries whatever the employee popup
            // last produced.
            List<KiesListaAdat> lista = dbclient.GetKiesListAdat(m_Par.Record, szervekkod, KijeloltDolgkodok,idokodok);
            // error is filled by ref when KiesListaIr fails and is appended to the message below.
            siker = pdf.KiesListaIr(lista, m_Par.Record, ref error);
            if (siker)
            {
                if (Megjelenit)
                {
                    prgvar.PdfView(FileNev,false);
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

        private void kieskijelolButton_Click(object sender, RoutedEventArgs e)
        {
            // Only KiesSzures 1 opens the popup; the codes are loaded once and the same collection
            // is passed each time.
            if (m_Par.KiesSzures == 1)
            {
                if (m_Idokods == null)
                {
                    IdokodBetolt();
                }
                IdokodKijelPopup idok = new IdokodKijelPopup(m_Idokods);
                idok.WindowTitle = "Kiesőidő kódok kijelölése";
                idok.ShowDialog();
            }

        }

        private void IdokodBetolt()
        {
            // Every code starts unmarked; this runs only while m_Idokods is null, so marks survive
            // later openings.
            m_Idokods = new ObservableCollection<MarkableKiesRecord>();

            List<Idokod> idoks = dbclient.GetAllIdokod();
            foreach (Idokod idk in idoks)
            {
                m_Idokods.Add(new MarkableKiesRecord(idk, false));
            }
        }
    }
}
