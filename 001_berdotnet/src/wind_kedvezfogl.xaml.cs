/*
 * Gathers parameters for the list keyed by m_ListaKod and writes it to a PDF through BerPdf. The
 * user can narrow the list by employee codes or Szerv records, and optionally by
 * KedvezKodTablaClass entries. The constructor restores the parameters saved for this list code
 * and the current account, then binds the control to itself for Par and Tarolhat. The selection
 * buttons fill KijeloltDolgkodok, m_Szervs and m_Kedvezs. ListaButton_Click validates that state,
 * saves the parameters and asks for a file name. PdfListaIr turns the selection into code lists,
 * queries the rows and writes them only when there are any.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.TextFormatting;
using System.ComponentModel;
using System.Data.Entity.Core.EntityClient;
using System.Windows.Documents;

namespace berdotnet  //20250401_13,5
{
    /// <summary>
    /// Interaction logic for wind_kedvezfogl.xaml
    /// </summary>
    public partial class wind_kedvezfogl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Its Record is serialized when saving and passed to each data query and to KedvezListaIr.
        /// </summary>
        private EditableListaParameter m_Par;
        private berdataprovider dbclient = null;

        /// <summary>
        /// Count of validation errors currently reported by bound controls; Tarolhat is true only
        /// at zero.
        /// </summary>
        int m_ErrorCount = 0;
        /// <summary>
        /// Replaced as a whole each time DolgozoKijelolPopup closes, and passed to
        /// GetKedvezListAdat regardless of DolgozoSzures.
        /// </summary>
        List<int> KijeloltDolgkodok = new List<int>();
        /// <summary>
        /// Null until the first case-2 selection click, and the list button treats null as nothing
        /// selected.
        /// </summary>
        private ObservableCollection<MarkableSzervRecord> m_Szervs = null;
        /// <summary>
        /// Null until kedvezkijelolButton_Click first runs with KedvezSzures 1; its Kijelolt flags
        /// drive the KedvezSzures filter.
        /// </summary>
        private ObservableCollection<KedvezKodTablaClass> m_Kedvezs = null;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Key for loading and saving this list's parameters together with the user's accnev.
        /// </summary>
        private static int m_ListaKod = 670;
        public wind_kedvezfogl(berdataprovider DBClient)
        {
            InitializeComponent();

            dbclient = DBClient;

            // Defaults to an empty ListaParameter unless a saved Berlistapar exists for this list
            // and account.
            ListaParameter lp = new ListaParameter();
            Berlistapar blp = dbclient.GetBerListaParam(m_ListaKod, null, prgvar.Aktuseradat.accnev);
            if (blp != null) { lp = dbclient.BerListaParamXmlbol(blp.param); }
            m_Par = new EditableListaParameter(m_ListaKod, lp);

            // Self-binding lets the XAML read Par and Tarolhat and receive their change
            // notifications.
            this.DataContext = this;
        }

        public EditableListaParameter Par
        {
            get { return m_Par; }
            set { if (m_Par != value) { m_Par = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Par")); } }
        }

        /// <summary>
        /// Added increments the count and removal decrements it. Two errors added and one removed
        /// leave 1, so Tarolhat stays false until the second is removed. Raising Tarolhat makes
        /// bindings on it re-read the value.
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
                    // Loaded only once. After that, the same collection instance is handed to each
                    // popup, so its SzervKijelolt flags persist between openings and are what the
                    // list code reads.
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
                    // Subscribed on each new popup; the handler rebuilds KijeloltDolgkodok when
                    // that window closes.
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
                // Clearing first means the selection is exactly the records flagged
                // DolgozoHozzarendelt at close: [5, 8] becomes [8, 12] if records 8 and 12 are
                // flagged.
                KijeloltDolgkodok.Clear();
                foreach (MarkableDolgozoRecord r in dolgkep.DolgozoRecords)
                {
                    if (r.DolgozoHozzarendelt) KijeloltDolgkodok.Add(r.DolgKod);
                }
            }
        }

        /// <summary>
        /// Every Szerv becomes an unmarked MarkableSzervRecord, so a fresh load has nothing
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
            // Only DolgozoSzures 1 and 2 require a selection; other values skip straight to the
            // KedvezSzures check.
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
                    if (m_Szervs != null) { szervcnt = m_Szervs.Where(sz => sz.SzervKijelolt).Count(); }
                    if (szervcnt == 0)
                    {
                        MessageBox.Show("Nincs egyetlen szervezeti egység sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                    break;
            }
            // This check runs independently of the DolgozoSzures check. With KedvezSzures 1, at
            // least one Kijelolt entry is required, and a null m_Kedvezs counts as none.
            if(Par.KedvezSzures == 1)
            {
                int kedveztablakcnt = 0;
                if (m_Kedvezs != null) { kedveztablakcnt = m_Kedvezs.Where(sz => sz.Kijelolt).Count(); }
                if (kedveztablakcnt == 0)
                {
                    MessageBox.Show("Nincs egyetlen kedvezmény sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }

            // Saving happens before the file name dialog, so the parameters are stored even if the
            // user then cancels.
            blp = new Berlistapar();
            blp.listakod = m_ListaKod;
            blp.listaazon = string.Empty;
            blp.accnev = prgvar.Aktuseradat.accnev;
            blp.param = dbclient.BerListaParamXmlbe(m_Par.Record, blp.listakod);
            // The existence check on list code, empty listaazon and accnev chooses the mode value
            // given to BerListaParamMuv.
            if (dbclient.BerListaParamExists(blp.listakod, blp.listaazon, blp.accnev))
                dbclient.BerListaParamMuv(blp, 1);
            else
                dbclient.BerListaParamMuv(blp, 0);

            // The default path is ListaDirCeg, a fixed prefix and today's date as yyyyMMdd;
            // ListaNevBeker may return a different FileNev.
            filenev = prgvar.ListaDirCeg + "Kedvezményes alkalmazás_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
            listanev = new ListaNevBeker(filenev);
            listanev.Owner = Window.GetWindow(this);
            listanev.WindowTitle = "Kedvezményes alkalmazás";
            var res = listanev.ShowDialog();
            // ShowDialog returns bool?, so false and null both leave without writing.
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
            // SzervekKodjai stays empty unless DolgozoSzures is 2, where the earlier check
            // guarantees m_Szervs is loaded with a marked entry.
            switch (Par.DolgozoSzures)
            {
                case 2:  // egy-egy szervezeti egység lekérése
                    SzervekKodjai = m_Szervs.Where(sz => sz.SzervKijelolt).Select(sz => sz.SzervKod).ToList();
                    break;
            }
            List<short> KedvezmenyKodjai = new List<short>();
            // Only with KedvezSzures 1 are the marked entries' Kod values collected; otherwise an
            // empty list goes to GetKedvezListAdat.
            if (Par.KedvezSzures == 1)
            {
                KedvezmenyKodjai = m_Kedvezs.Where(k => k.Kijelolt).Select(k => k.Kod.Value).ToList();
            }
            List<KedvezListaAdat> les = dbclient.GetKedvezListAdat(m_Par.Record, SzervekKodjai, KijeloltDolgkodok, KedvezmenyKodjai);
            // When no rows match, no write is attempted and the user gets an information message
            // instead.
            if (les.Count > 0)
            {
                List<AlkmodAdatForKedvezList> alkmods = new List<AlkmodAdatForKedvezList>();
                // Alkmod data is fetched only for KedvezSorrend 0, once per distinct DolgKod: rows
                // for codes 3, 3 and 7 query [3, 7]. For any other ordering, KedvezListaIr
                // receives an empty list.
                if (Par.KedvezSorrend == 0)  // egyéni kedvezények száma szerint
                {
                    List<int> DolgKodjai = les.Select(l => l.DolgKod).Distinct().ToList();
                    alkmods = dbclient.GetAlkmodForKedvezList(m_Par.Record, DolgKodjai);
                }

                // sorveghiba is filled by reference and is shown only when the writer reports
                // failure.
                siker = bp.KedvezListaIr(les, alkmods, m_Par.Record, ref sorveghiba);
                if (siker)
                {
                    // True opens the written file with PdfView; false only confirms creation.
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
            else
            {
                MessageBox.Show("Nincs a feltételeknek megfelelő listázandó adat.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        private void kedvezkijelolButton_Click(object sender, RoutedEventArgs e)
        {
            // The button does nothing unless KedvezSzures is 1.
            if (Par.KedvezSzures == 1)
            {  
                // Taken from prgvar.KedvezTipusok on first use and then reused. The popup
                // therefore always receives m_Kedvezs, the same object whose Kijelolt flags
                // ListaButton_Click and PdfListaIr read.
                if (m_Kedvezs == null)
                {
                    m_Kedvezs = prgvar.KedvezTipusok;    
                }
                KedvezKijelolPopup kedvezkep = new KedvezKijelolPopup(m_Kedvezs);
                kedvezkep.WindowTitle = "Listáztandó kedvezmények kiválasztása";
                kedvezkep.ShowDialog();
            }
        }
    }
}
