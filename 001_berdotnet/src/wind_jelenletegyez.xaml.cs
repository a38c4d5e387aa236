/*
 * Collects parameters for the list keyed by m_ListaKod, lets the user narrow it by employee codes
 * or by Szerv records, and writes the result to a PDF through BerPdf. The constructor restores the
 * parameters last saved for this list code and the current account, then binds the control to
 * itself so the view can read Par, Idoszakok and Tarolhat. kijelolButton_Click fills the selection
 * state in KijeloltDolgkodok or m_Szervs. ListaButton_Click checks that state, saves the
 * parameters and asks for a file name. PdfListaIr then builds the month range and passes the
 * selection to the data provider and the PDF writer.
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
    /// <summary>
    /// Interaction logic for wind_jelenletegyez.xaml
    /// </summary>
    public partial class wind_jelenletegyez : UserControl, INotifyPropertyChanged  //69,5
    {
        /// <summary>
        /// Its Record is what gets serialized when saving, and it is also what the data query and
        /// JelenletiEgyeztetoListaIr receive.
        /// </summary>
        private EditableListaParameter m_Par;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Number of validation errors currently reported by bound controls; Tarolhat is true only
        /// while it is zero.
        /// </summary>
        int m_ErrorCount = 0;
        /// <summary>
        /// Replaced as a whole each time DolgozoKijelolPopup closes, and passed to the data query
        /// whatever the DolgozoSzures value is.
        /// </summary>
        List<int> KijeloltDolgkodok = new List<int>();
        /// <summary>
        /// Stays null until the first case-2 selection click loads it, and the list button treats
        /// null the same as nothing selected.
        /// </summary>
        private ObservableCollection<MarkableSzervRecord> m_Szervs = null;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Key under which this list's parameters are loaded and saved, together with the user's
        /// accnev.
        /// </summary>
        private static int m_ListaKod = 677;
        public wind_jelenletegyez(berdataprovider DBClient)
        {
            InitializeComponent();

            dbclient = DBClient;

            // Starts from an empty ListaParameter and is replaced only when a saved Berlistapar
            // exists, so a first-time user still gets a usable parameter set.
            ListaParameter lp = new ListaParameter();
            Berlistapar blp = dbclient.GetBerListaParam(m_ListaKod, null, prgvar.Aktuseradat.accnev);
            if (blp != null) { lp = dbclient.BerListaParamXmlbol(blp.param); }
            m_Par = new EditableListaParameter(m_ListaKod, lp);
            // Set to today on every construction, overriding whatever the saved parameters held.
            m_Par.KeszitDat = DateTime.Today;

            // Binding the control to itself is what lets the XAML reach Par, Idoszakok and
            // Tarolhat and receive their change notifications.
            this.DataContext = this;
        }

        public EditableListaParameter Par
        {
            get { return m_Par; }
            set { if (m_Par != value) { m_Par = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Par")); } }
        }

        public List<idoszakwidthparams> Idoszakok  //20250403_13,5
        {
            get { return prgvar.idoszakok; }
        }

        /// <summary>
        /// Added increments the count and any other action decrements it. Three added errors
        /// followed by three removals bring the count back to 0 and Tarolhat to true. Raising
        /// Tarolhat makes bindings on it re-read the value.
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
                case 2:  // egy-egy szervezeti egység lekérése
                    // Loaded only once. Later clicks hand the same collection instance to each new
                    // popup, and ListaButton_Click and PdfListaIr read its SzervKijelolt flags.
                    if (m_Szervs == null)
                    {
                        SzervBetolt();
                    }
                    SzervKijelPopup kagylo = new SzervKijelPopup(m_Szervs);
                    kagylo.WindowTitle = "Szervezeti egységek kijelölése";
                    kagylo.ShowDialog();
                    break;

                case 1:  // nevesített dolgozókat
                    DolgozoKijelolPopup dolgkijel = new DolgozoKijelolPopup(dbclient, KijeloltDolgkodok);
                    dolgkijel.Owner = Window.GetWindow(this);
                    dolgkijel.WindowTitle = "Dolgozók kijelölése";
                    // The handler runs when this popup window closes and rebuilds
                    // KijeloltDolgkodok from its records.
                    dolgkijel.Closed += new EventHandler(dolgkijel_Closed);
                    dolgkijel.ShowDialog();
                    break;
            }
        }
        private void dolgkijel_Closed(object sender, EventArgs e)
        {
            DolgozoKijelolPopup dolgkep = sender as DolgozoKijelolPopup;
            if (dolgkep != null)
            {
                // Clearing first makes the popup's final flags the whole selection: with [5, 8]
                // before and records 8 and 12 flagged DolgozoHozzarendelt at close, the list
                // becomes [8, 12].
                KijeloltDolgkodok.Clear();
                foreach (MarkableDolgozoRecord r in dolgkep.DolgozoRecords)
                {
                    if (r.DolgozoHozzarendelt) KijeloltDolgkodok.Add(r.DolgKod);
                }
            }
        }

        /// <summary>
        /// Wraps every Szerv from the provider as unmarked, so a fresh load starts with nothing
        /// selected.
        /// </summary>
        private void SzervBetolt()
        {
            m_Szervs = new ObservableCollection<MarkableSzervRecord>();
            List<Szerv> l = dbclient.GetAllSzerv();
            foreach (Szerv r in l)
            {
                m_Szervs.Add(new MarkableSzervRecord(r, false));
            }
        }

        private void ListaButton_Click(object sender, RoutedEventArgs e) // 20231024_9
        {
            Berlistapar blp;
            string filenev;
            ListaNevBeker listanev;
            // Only DolgozoSzures 1 and 2 require a selection; any other value goes straight on to
            // saving and the file dialog.
            switch (Par.DolgozoSzures)
            {
                case 1:  // nevesített dolgozókat
                    if (KijeloltDolgkodok.Count == 0)
                    {
                        MessageBox.Show("Nincs egyetlen dolgozó sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                    break;

                case 2:  // egy-egy szervezeti egység lekérése
                    int szervcnt = 0;
                    // A null m_Szervs means the selection popup was never opened, which counts as
                    // zero selected.
                    if (m_Szervs != null) { szervcnt = m_Szervs.Where(sz => sz.SzervKijelolt).Count(); }
                    if (szervcnt == 0)
                    {
                        MessageBox.Show("Nincs egyetlen szervezeti egység sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                    break;
            }

            // Parameters are saved before the file name dialog, so they are stored even if the
            // user then cancels it.
            blp = new Berlistapar();
            blp.listakod = m_ListaKod;
            blp.listaazon = string.Empty;
            blp.accnev = prgvar.Aktuseradat.accnev;
            blp.param = dbclient.BerListaParamXmlbe(m_Par.Record, blp.listakod);
            // The existence check on list code, empty listaazon and accnev decides which mode
            // value BerListaParamMuv receives.
            if (dbclient.BerListaParamExists(blp.listakod, blp.listaazon, blp.accnev))
                dbclient.BerListaParamMuv(blp, 1);
            else
                dbclient.BerListaParamMuv(blp, 0);

            // The default name is ListaDirCeg plus a fixed prefix and today's date as yyyyMMdd
            // (year first, eight digits). The user may change it in ListaNevBeker.
            filenev = prgvar.ListaDirCeg + "Jelenléti ív egyeztető_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
            listanev = new ListaNevBeker(filenev);
            listanev.Owner = Window.GetWindow(this);
            listanev.WindowTitle = "Jelenléti ív egyeztető lista";
            var res = listanev.ShowDialog();
            // ShowDialog returns bool?, so both false and null skip writing the file.
            if (res == true)
            {
                bool megjelenit = listanev.Megjelenit;
                filenev = listanev.FileNev;
                PdfListaIr(filenev, megjelenit);
            }
        }
        private void PdfListaIr(string FileNev, bool Megjelenit)
        {
            BerPdf bp = new BerPdf(FileNev, dbclient);
            string sorveghiba = string.Empty;
            bool siker = true;

            List<int> SzervekKodjai = new List<int>();
            // SzervekKodjai stays empty unless DolgozoSzures is 2. In that case ListaButton_Click
            // has already ensured m_Szervs is loaded with at least one marked entry.
            switch (Par.DolgozoSzures)
            {
                case 2:  // egy-egy szervezeti egység lekérése
                    SzervekKodjai = m_Szervs.Where(sz => sz.SzervKijelolt).Select(sz => sz.SzervKod).ToList();
                    break;
            }
            // The period is the whole month of Ev and Honap: for Honap 2 in a leap year,
            // DaysInMonth gives 29, so Datumtol is the 1st and Datumig the 29th.
            Par.Datumtol = new DateTime((int)Par.Ev, (int)Par.Honap, 1);
            Par.Datumig = new DateTime((int)Par.Ev, (int)Par.Honap, DateTime.DaysInMonth((int)Par.Ev, (int)Par.Honap));
            
            // The calendar rows for that range are wrapped in EditableNaptarRecord because that is
            // the element type JelenletiEgyeztetoListaIr takes.
            List<Naptar> ns = dbclient.GetAllNaptar(Par.Datumtol.Value, Par.Datumig.Value);
            List<EditableNaptarRecord> EditableNaptarRecordList = new List<EditableNaptarRecord>();
            foreach (Naptar item in ns)
            {
                EditableNaptarRecordList.Add(new EditableNaptarRecord(item));
            }

            List<JelenletiEgyeztetoListaAdat> les = dbclient.GetJelenletiEgyeztetoListAdat(m_Par.Record, SzervekKodjai, KijeloltDolgkodok);
            // sorveghiba is filled by reference and is shown only when the writer reports failure.
            siker = bp.JelenletiEgyeztetoListaIr(les, EditableNaptarRecordList, m_Par.Record, ref sorveghiba);
            if (siker)
            {
                // Megjelenit comes from ListaNevBeker: true opens the written file with PdfView,
                // while false only confirms creation.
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
                MessageBox.Show("Hiba történt lista létrehozása közben!" + Environment.NewLine + sorveghiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
