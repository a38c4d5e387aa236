/*
 * Loads the saved parameters of one list code for the current account and binds this WPF control
 * to itself. Depending on the filter mode in those parameters, it lets the user mark DolgAlk ids,
 * Szerv records or Alkmod records in popups. It then saves the parameters back to the database and
 * writes a PDF from the fetched rows after sorting them. The marks live in fields that persist
 * between popup openings, and PdfListaIr reads them. A running count of validation errors drives
 * the Tarolhat flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Data;
using System.Linq;

namespace berdotnet
{
    public partial class wind_tavolleti : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Key for both reading the stored parameter record in the constructor and writing it back
        /// in ListaButton_Click, so the two must stay the same value.
        /// </summary>
        private static int m_ListaKod = 674;
        private EditableListaParameter m_Par;
        private berdataprovider dbclient = null;

        /// <summary>
        /// Raised for each Added validation error and lowered for each removed one, so Tarolhat is
        /// true only when every bound field is valid again.
        /// </summary>
        private int m_ErrorCount = 0;
        private ObservableCollection<MarkableSzervRecord> m_Szervs = null;
        private ObservableCollection<EditableAlkmodRecord> m_Alkmods = null;
        /// <summary>
        /// Filled when a DolgAlkKijelolPopup closes, handed to the next popup instance, and always
        /// passed to GetTavolletiListaAdat, whatever the filter mode.
        /// </summary>
        private List<int> KijeloltDolgAlkIdk = new List<int>();

        public wind_tavolleti(berdataprovider DBClient)
        {
            InitializeComponent();
            dbclient = DBClient;

            //Paraméterállomány beolvasása
            ListaParameter lpar = new ListaParameter();
            // The lookup is by list code and account name; when nothing is stored, lpar stays a
            // default-constructed ListaParameter.
            Berlistapar b = dbclient.GetBerListaParam(m_ListaKod, null, prgvar.Aktuseradat.accnev);
            if (b != null)
            {
                lpar = dbclient.BerListaParamXmlbol(b.param);
            }

            m_Par = new EditableListaParameter(m_ListaKod, lpar);

            // Lets XAML bindings resolve Par and Tarolhat directly on this control.
            DataContext = this;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public EditableListaParameter Par
        {
            get { return m_Par; }
            set
            {
                // Reference comparison, so assigning the same object raises no PropertyChanged.
                if (m_Par == value) return;
                m_Par = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Par"));
            }
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
            else m_ErrorCount--;

            // Tarolhat has no setter, so this notification is what makes bindings re-read it after
            // the count changes.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }

        private void SzervBetolt()
        {
            // Every Szerv starts unmarked; this runs only once, so later popups reuse the same
            // items and keep earlier marks.
            m_Szervs = new ObservableCollection<MarkableSzervRecord>();
            List<Szerv> szls = dbclient.GetAllSzerv();
            foreach (var szl in szls)
            {
                m_Szervs.Add(new MarkableSzervRecord(szl, false));
            }
        }

        private void kijelolButton_Click(object sender, RoutedEventArgs e)
        {
            // Only values 1, 2 and 3 open a popup; any other value makes the button do nothing.
            switch (m_Par.DolgAlkSzuresTavolletihez)
            {
                case 2: //szervezeti egység kijelölés esetén
                    if (m_Szervs == null)
                    {
                        SzervBetolt();
                    }
                    // No Closed handler is attached here: the popup edits the shared m_Szervs
                    // items in place, so its marks stay whatever the dialog result.
                    SzervKijelPopup szervkijel = new SzervKijelPopup(m_Szervs);
                    szervkijel.WindowTitle = "Szervezeti egységek kijelölése";
                    szervkijel.ShowDialog();
                    break;
                case 1://dolgozó-alkalmazásmód kijelölés esetén
                    DolgAlkKijelolPopup dolgkijel = new DolgAlkKijelolPopup(dbclient, KijeloltDolgAlkIdk);
                    dolgkijel.Owner = Window.GetWindow(this);
                    dolgkijel.WindowTitle = "Dolgozó - alkalmazás módok kijelölése";

                    // The id list is rebuilt from the popup's records when it closes.
                    dolgkijel.Closed += dolgalkkijel_Closed;

                    dolgkijel.ShowDialog();
                    break;
                case 3: //alkalmazásmód kijelölés esetén
                    // The first opening builds the records with marks taken from Alkmodok; later
                    // openings reset the existing items to Alkmodok so unconfirmed edits are
                    // dropped.
                    if (m_Alkmods == null)
                    {
                        AlkmodBetolt();
                    }
                    else
                    {
                        AlkmodKijeloltAllit();
                    }

                    AlkmodKijelolPopup akijel = new AlkmodKijelolPopup(m_Alkmods);
                    akijel.Owner = Window.GetWindow(this);

                    akijel.Closed += akijel_Closed;

                    akijel.WindowTitle = "Alkalmazás módok kijelölése szűréshez";
                    akijel.ShowDialog();
                    break;
            }
        }

        private void dolgalkkijel_Closed(object sender, System.EventArgs e)
        {
            DolgAlkKijelolPopup dolgkijel = sender as DolgAlkKijelolPopup;
            if (dolgkijel != null)
            {
                // Cleared and refilled on every close without checking DialogResult, so it always
                // mirrors the popup's final marks.
                KijeloltDolgAlkIdk.Clear();
                foreach (MarkableDolgAlkRecord d in dolgkijel.DolgAlkRecords)
                {
                    if (d.Kijelolt) KijeloltDolgAlkIdk.Add(d.DolgAlkId);
                }
            }
        }

        private void akijel_Closed(object sender, System.EventArgs e)
        {
            AlkmodKijelolPopup akijel = sender as AlkmodKijelolPopup;
            if (akijel != null)
            {
                // Detached so this instance's event no longer points at the control.
                akijel.Closed -= akijel_Closed;

                // Only a confirmed dialog changes Alkmodok, by concatenating the AlkKar of marked
                // records in collection order, e.g. marked "A" then "C" gives "AC". Otherwise the
                // shared items are remarked from Alkmodok, which undoes edits made in the popup.
                if (akijel.DialogResult.HasValue && akijel.DialogResult.Value)
                {
                    string alkmods = string.Empty;
                    foreach (EditableAlkmodRecord aa in akijel.AlkmodKijelRecords)
                    {
                        if (aa.AlkmodKijelolt) alkmods += aa.AlkKar;
                    }
                    m_Par.Alkmodok = alkmods;
                }
                else
                {
                    AlkmodKijeloltAllit();
                }
            }
        }

        private void AlkmodBetolt()
        {
            m_Alkmods = new ObservableCollection<EditableAlkmodRecord>();
            List<Alkmod> als = dbclient.GetAllErvenyesAlkmod(m_Par.Ev);
            foreach (var al in als)
            {
                // String.Contains is a substring test on the concatenated Alkmodok string built in
                // akijel_Closed.
                if (m_Par.Alkmodok.Contains(al.alk_kar))
                {
                    m_Alkmods.Add(new EditableAlkmodRecord(dbclient, al, true));
                }
                else
                {
                    m_Alkmods.Add(new EditableAlkmodRecord(dbclient, al, false));
                }
            }
        }

        /// <summary>
        /// Builds the records with one mark value for all of them, ignoring Alkmodok.
        /// </summary>
        private void AlkmodBetolt(bool kijelolt)
        {
            m_Alkmods = new ObservableCollection<EditableAlkmodRecord>();
            List<Alkmod> als = dbclient.GetAllErvenyesAlkmod(m_Par.Ev);
            foreach (var al in als)
            {
                m_Alkmods.Add(new EditableAlkmodRecord(dbclient, al, kijelolt));
            }
        }

        private void AlkmodKijeloltAllit()
        {
            // Requires m_Alkmods to be loaded; marks each record by whether its AlkKar appears in
            // Alkmodok.
            foreach (EditableAlkmodRecord aa in m_Alkmods)
            {
                if (m_Par.Alkmodok.Contains(aa.AlkKar)) aa.AlkmodKijelolt = true;
                else aa.AlkmodKijelolt = false;
            }
        }

        private void AlkmodKijeloltAllit(bool kijelolt)
        {
            foreach (EditableAlkmodRecord aa in m_Alkmods)
            {
                aa.AlkmodKijelolt = kijelolt;
            }
        }

        private void ListaButton_Click(object sender, RoutedEventArgs e)
        {
            // Each mode needs at least one mark; a collection that was never loaded counts as zero
            // marks, so the list is refused.
            if (Par.DolgAlkSzuresTavolletihez == 1 && KijeloltDolgAlkIdk.Count == 0) //csak dolgozó-alkalmazásmód kiléjölés esetén
            {
                MessageBox.Show("Nincs egyetlen dolgozó-alkalmazás mód sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }            
            else if (Par.DolgAlkSzuresTavolletihez == 2)
            {
                int db = 0;
                if (m_Szervs != null)
                {
                    db = m_Szervs.Where(sz => sz.SzervKijelolt).Count();
                }
                if (db == 0)
                {
                    MessageBox.Show("Nincs egyetlen szervezeti egység sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            else if (Par.DolgAlkSzuresTavolletihez == 3)
            {
                int db = 0;
                if (m_Alkmods != null)
                {
                    db = m_Alkmods.Where(sz => sz.AlkmodKijelolt).Count();
                }
                if (db == 0)
                {
                    MessageBox.Show("Nincs egyetlen alkalmazás mód sem kijelölve a listázáshoz.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }

            //Paraméterek mentése
            Berlistapar b = new Berlistapar();
            // The stored record is keyed by list code, an empty listaazon and the account name,
            // matching the lookup done in the constructor.
            b.listakod = m_ListaKod;
            b.listaazon = String.Empty;
            b.accnev = prgvar.Aktuseradat.accnev;
            b.param = dbclient.BerListaParamXmlbe(m_Par.Record, b.listakod);

            // Operation code 1 is used when a record already exists for this key, 0 otherwise.
            // Saving happens before the file-name dialog, so the parameters are kept even if the
            // user cancels.
            if (dbclient.BerListaParamExists(b.listakod, b.listaazon, b.accnev)) dbclient.BerListaParamMuv(b, 1);
            else dbclient.BerListaParamMuv(b, 0);

            // Default path: company list folder, fixed title, today's date as eight digits
            // yyyyMMdd, then .pdf.
            string filenev = prgvar.ListaDirCeg + "Távolléti díj ellenőrző lista_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
            ListaNevBeker szoveg = new ListaNevBeker(filenev);
            szoveg.WindowTitle = "Távolléti díj ellenőrző lista";
            szoveg.Owner = Window.GetWindow(this);
            // ShowDialog returns bool?, so both null and false skip writing.
            if (szoveg.ShowDialog() == true)
            {
                bool Megjelenit = szoveg.Megjelenit;
                filenev = szoveg.FileNev;
                PdfListaIr(filenev, Megjelenit);
            }
        }

        private void PdfListaIr(string FileNev, bool Megjelenit)
        {
            BerPdf pdflist = new BerPdf(FileNev, dbclient);
            string hiba = String.Empty;
            Boolean jo = true;
            // Left empty unless the filter mode matches, so only the active mode's Szerv codes or
            // AlkKar values reach the query.
            List<int> SzervKodok = new List<int>();
            if (Par.DolgAlkSzuresTavolletihez == 2)
            {
                SzervKodok = m_Szervs.Where(sz => sz.SzervKijelolt).Select(sz => sz.SzervKod).ToList();
            }
            List<string> Alkmodok = new List<string>();
            if (Par.DolgAlkSzuresTavolletihez == 3)
            {
                Alkmodok = m_Alkmods.Where(a => a.AlkmodKijelolt).Select(a => a.AlkKar).ToList();
            }

            // Filled by GetTavolletiListaAdat through ref and then handed on to the PDF writer
            // along with the rows.
            TavolletiHonapok TavolletiHonapsorrend = new TavolletiHonapok();
            //szervezeti egység szerinti szűrés esetén a kijelolt szervek + a hozzájuk rendelt dolgozók-alkmód adatok összegyűjtése
            List<TavolletiListaAdat> Tavolletiado = dbclient.GetTavolletiListaAdat(m_Par.Record, SzervKodok, KijeloltDolgAlkIdk, Alkmodok, ref TavolletiHonapsorrend);

            List<TavolletiListaAdat> ListaAdat = new List<TavolletiListaAdat>();
            // OrderBy/ThenBy are stable sorts; an order value outside 0–5 leaves ListaAdat empty,
            // so no rows are passed to the writer. Case 0 sorts on DolgNevTitulusNelkul, while the
            // combined orders use DolgNev as their second key.
            switch (m_Par.TavolletiListaSorrend)
            {
                case 0: //dolgozó név szerinti
                    ListaAdat = Tavolletiado.OrderBy(l => l.DolgNevTitulusNelkul).ToList();
                    break;
                case 1: //törzsszám szerinti
                    ListaAdat = Tavolletiado.OrderBy(l => l.Torzsszam).ToList();
                    break;
                case 2: //alkalmazásmód és dolgozó név szerinti
                    ListaAdat = Tavolletiado.OrderBy(l => l.AlkMegnev).ThenBy(l => l.DolgNev).ToList();
                    break;
                case 3: //alkalmazásmód és törzsszám szerinti
                    ListaAdat = Tavolletiado.OrderBy(l => l.AlkMegnev).ThenBy(l => l.Torzsszam).ToList();
                    break;
                case 4: //szervezet és dolgozó név szerinti
                    ListaAdat = Tavolletiado.OrderBy(l => l.SzervNev).ThenBy(l => l.DolgNev).ToList();
                    break;
                case 5: //szervezet és törzsszám szerinti
                    ListaAdat = Tavolletiado.OrderBy(l => l.SzervNev).ThenBy(l => l.Torzsszam).ToList();
                    break;
            }

            // On failure the writer returns false and reports its message through hiba, which is
            // shown below.
            jo = pdflist.TavolletiListaIr(ListaAdat, TavolletiHonapsorrend, m_Par.Record, ref hiba);

            if (jo)
            {
                // The flag chosen in ListaNevBeker decides between opening the file and only
                // confirming that it was created.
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
