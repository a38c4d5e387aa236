/*
 * Builds a PDF list whose rows can be restricted either to chosen employees or to chosen
 * organizational units, depending on Par.DolgozoSzures. The constructor restores saved parameters
 * for list code m_ListaKod and resets the preparation date to today. The select button opens an
 * employee popup in mode 1, whose closing rebuilds KijeloltDolgkodok, or a unit popup in mode 2
 * that works on the lazily loaded m_Szervs collection. The list button checks that the chosen mode
 * has a selection, saves the parameters and asks for a file name. PdfListaIr then queries rows
 * using both selections and writes the PDF.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace berdotnet
{
    public partial class wind_munkaidoelsz : UserControl, INotifyPropertyChanged     
    {   
        // rendszer
        private Int32 m_ErrorCount = 0;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Codes of employees marked in the employee popup; handed to that popup as its starting
        /// selection and rebuilt from scratch when it closes.
        /// </summary>
        private List<int> KijeloltDolgkodok = new List<int>();

        // nyomtatasi parameterek
        private EditableListaParameter m_Par;

        /// <summary>
        /// List code keying the saved parameters, read in the constructor and written in
        /// ListaButton_Click.
        /// </summary>
        private static Int32 m_ListaKod = 676;

        /// <summary>
        /// Units with their selection flags; null until the unit popup is first opened, then reused
        /// so marks survive later openings.
        /// </summary>
        private ObservableCollection<MarkableSzervRecord> m_Szervs = null;

        public event PropertyChangedEventHandler PropertyChanged;

        public wind_munkaidoelsz(berdataprovider DBClient)
        {
            InitializeComponent();

            dbclient = DBClient;

            ListaParameter lapID = new ListaParameter();
            Berlistapar briobj = dbclient.GetBerListaParam(m_ListaKod, null, prgvar.Aktuseradat.accnev);
            if (briobj != null)
            {
                lapID = dbclient.BerListaParamXmlbol(briobj.param);
            }
            m_Par = new EditableListaParameter(m_ListaKod, lapID);
            // Set after loading, so today's date replaces any saved preparation date each time the
            // control is created.
            m_Par.KeszitDat = DateTime.Today;

            DataContext = this;
        }

    #region UI PROP

    public EditableListaParameter Par
    {
        get
        {
            return m_Par;
        }
        set
        {
            if (m_Par == value)
            return;
            m_Par = value;
            if (PropertyChanged != null)
            PropertyChanged(this, new PropertyChangedEventArgs("Par"));
        }
    }

        public List<idoszakwidthparams> Idoszakok
        {
            get
            {
                return prgvar.idoszakok;
            }
        }

        #endregion

        #region Form kezeles

        /// <summary>
        /// Counts bound fields in error: Added increments and Removed decrements, so Tarolhat is
        /// true only at zero. Notifying Tarolhat lets bindings update.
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

    public Boolean Tarolhat
    {
        get
        {
            return (m_ErrorCount == 0);
        }
        }

        #endregion

        #region Dolgozo vagy szerv kijelölés

        private void kijelolButton_Click(object sender, RoutedEventArgs e)
        {
            // Mode 1 selects employees and mode 2 selects units; any other value opens nothing.
            switch (m_Par.DolgozoSzures)
            {
                case 2:
                    if (m_Szervs == null)
                    {
                        // Loaded only once; later clicks pass the same collection, keeping earlier
                        // marks.
                        SzervBetolt();
                    }
                    SzervKijelPopup szkpu = new SzervKijelPopup(m_Szervs);
                    szkpu.WindowTitle = "Szervezeti egységek kijelölése";
                    // No result is read back here; ListaButton_Click and PdfListaIr read
                    // SzervKijelolt straight from m_Szervs.
                    szkpu.ShowDialog();
                    break;
                case 1:
                    DolgozoKijelolPopup dkp = new DolgozoKijelolPopup(dbclient, KijeloltDolgkodok);
                    dkp.Owner = Window.GetWindow(this);
                    dkp.WindowTitle = "Dolgozók kijelölése";
                    // Subscribed before ShowDialog so the handler runs when the modal dialog
                    // closes.
                    dkp.Closed += new EventHandler(dolgkijel_Closed);
                    dkp.ShowDialog();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the selection from every record with DolgozoHozzarendelt true. It runs on any
        /// close, so the list mirrors the popup's final marks.
        /// </summary>
        private void dolgkijel_Closed(object sender, EventArgs e)
        {
            DolgozoKijelolPopup dkp = sender as DolgozoKijelolPopup;
            if (dkp != null)
            {
                KijeloltDolgkodok.Clear();
                foreach (MarkableDolgozoRecord item in dkp.DolgozoRecords)
                {
                    if (item.DolgozoHozzarendelt == true)
                        KijeloltDolgkodok.Add(item.DolgKod);
                }
            }
        }


        private void SzervBetolt()
        {
            // Every unit starts unmarked.
            m_Szervs = new ObservableCollection<MarkableSzervRecord>();

            List<Szerv> szervs = dbclient.GetAllSzerv();
            foreach (Szerv item in szervs)
            {
                m_Szervs.Add(new MarkableSzervRecord(item, false));
            }
        }
        #endregion

        #region Nyomtatas

        private void ListaButton_Click(object sender, RoutedEventArgs e)
        {
            // Listing stops with a message when the chosen mode has an empty selection. In mode 2,
            // a popup never opened leaves m_Szervs null, which counts as zero selected.
            if (Par.DolgozoSzures == 1 && KijeloltDolgkodok.Count == 0)
            {
                MessageBox.Show("Nincs egyetlen dolgozó sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            if (Par.DolgozoSzures == 2)
            {
                int kijszervsz = 0;
                if (m_Szervs != null)
                {
                    kijszervsz = m_Szervs.Where(sz => sz.SzervKijelolt == true).Count();
                }
                if (kijszervsz == 0)
                {
                    MessageBox.Show("Nincs egyetlen szervezeti egység sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }

            Berlistapar mentobj = new Berlistapar();
            mentobj.listakod = m_ListaKod;
            mentobj.listaazon = string.Empty;
            mentobj.accnev = prgvar.Aktuseradat.accnev;
            // Saved before the file dialog, so the parameters persist even if the user cancels.
            // BerListaParamMuv gets 1 when a record exists for this code, empty list id and
            // account, and 0 otherwise.
            mentobj.param = dbclient.BerListaParamXmlbe(m_Par.Record, mentobj.listakod);
            if (dbclient.BerListaParamExists(mentobj.listakod, mentobj.listaazon, mentobj.accnev))
                dbclient.BerListaParamMuv(mentobj, 1);
            else
                dbclient.BerListaParamMuv(mentobj, 0);

            // Default file name built from the company list folder, a fixed title and today's date
            // formatted as yyyyMMdd; the dialog may change it.
            String filenev = prgvar.ListaDirCeg + "Munkaidő elszámolás_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
            ListaNevBeker fnev = new ListaNevBeker(filenev);
            fnev.Owner = Window.GetWindow(this);
            fnev.WindowTitle = "Munkaidő elszámolás";
            Boolean? dialresult = fnev.ShowDialog();
            // Only an explicit true result continues; false or null ends without writing.
            if (dialresult == true)
            {
                Boolean megjelenit = fnev.Megjelenit;
                filenev = fnev.FileNev;

                PdfListaIr(filenev, megjelenit);
            }
        }

        private void PdfListaIr(String FileNev, Boolean Megjelenit)
        {
            BerPdf ber = new BerPdf(FileNev, dbclient);
            String hibaszov = String.Empty;
            Boolean result = true;

            // Unit codes stay empty unless in mode 2. In that mode m_Szervs is non-null here,
            // because ListaButton_Click already required at least one marked unit.
            List<int> kijszervk = new List<int>();
            if (m_Par.DolgozoSzures == 2)
            {
                kijszervk = m_Szervs.Where(sz => sz.SzervKijelolt == true).Select(sz => sz.SzervKod).ToList();
            }

            // KijeloltDolgkodok is passed in every mode, holding whatever selection the last
            // employee popup left.
            List<MunkaIdoElszamolasListaAdat> adatok = dbclient.GetMunkaidoElszamolasListAdat(m_Par.Record, kijszervk, KijeloltDolgkodok);

            // hibaszov receives the writer's error text, which is shown in the failure message
            // below.
            result = ber.MunkaIdoElszamolasIr(adatok, m_Par.Record, ref hibaszov);

            if (result == true)
            {
                if (Megjelenit == true)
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
                MessageBox.Show("Hiba történt lista létrehozása közben!" + Environment.NewLine + hibaszov, "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }
        #endregion

    }
}
