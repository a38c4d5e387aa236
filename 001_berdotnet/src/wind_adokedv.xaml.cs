/*
 * Shows one employee's personal income tax allowances in a grid, and the dependants of the
 * selected allowance in a second grid. Both can be added, edited and deleted through modal popups.
 * The constructor loads the employee's relatives and, for years before 2021, the three CSK
 * amounts, then fills the allowance grid. Selecting a row loads its dependants and reruns the
 * amount check. Popups edit either a new record or the selected list instance itself, and their
 * Closed handlers append new records and rerun IgenybevehetoEllenoriz, which sets HibasAdokedv and
 * HibaSzoveg when the declared sum differs from the computed one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Markup;


namespace berdotnet
{
    /// <summary>
    /// A dolgozók személyiadó-kedvezményeit bemutató ablak
    /// </summary>
    public partial class wind_adokedv : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Default view over m_Adokedvs; the grid's current item drives AdokedvRecord, the
        /// dependant grid and the edit and delete buttons.
        /// </summary>
        private ICollectionView m_AdokedvsView = null;
        /// <summary>
        /// Default view over m_Bakhmins, re-sorted on each load of the dependant grid.
        /// </summary>
        private ICollectionView m_BakhminsView = null;
        /// <summary>
        /// Allowance rows of the employee, rebuilt from dbclient by LoadDataToGrid; new records
        /// from the popup are appended here without a reload.
        /// </summary>
        private ObservableCollection<EditableAdokedvRecord> m_Adokedvs;
        /// <summary>
        /// Dependant rows of the currently selected allowance, cleared and refilled by
        /// LoadDataToBakhminGrid.
        /// </summary>
        private ObservableCollection<EditableBakhminRecord> m_Bakhmins;
        /// <summary>
        /// Employee code given to the constructor; used for every reload and for new allowance and
        /// dependant records.
        /// </summary>
        private int m_Dolgkod = 0;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Relatives of the employee, read once in the constructor and passed to each dependant
        /// popup.
        /// </summary>
        private List<EditableHozzatartozoRecord> m_Hozzatartozok = null;
        /// <summary>
        /// Selected allowance; when the list is empty it holds an unsaved new record, so bindings
        /// always have an object.
        /// </summary>
        private EditableAdokedvRecord m_AdokedvRecord = null;

        /// <summary>
        /// Set by IgenybevehetoEllenoriz when the declared claimable amount differs from the
        /// computed one.
        /// </summary>
        private bool m_HibasAdokedv;
        /// <summary>
        /// Message with the computed amount, written only when HibasAdokedv becomes true and
        /// otherwise left unchanged.
        /// </summary>
        private string m_HibaSzoveg;
        /// <summary>
        /// Igénybevehető összeg ellenőrzése miatt szükséges a CSK értékek beolvasása
        /// </summary>
        private double csk1 = 0.0;
        /// <summary>
        /// csk1, csk2 and csk3 are the amounts for one, two, and three or more counted dependants;
        /// csk1 is also added once for each dependant counted in ehkell.
        /// </summary>
        private double csk2 = 0.0;
        private double csk3 = 0.0;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="DBClient">Az adatelérő objektum</param>
        /// <param name="Dolgkod">A dolgozó kódja</param>
        public wind_adokedv(berdataprovider DBClient, int Dolgkod)
        {
            // Binds the XAML to this control's own properties, so the notifications raised below
            // reach the view.
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_Adokedvs = new ObservableCollection<EditableAdokedvRecord>();
            m_Bakhmins = new ObservableCollection<EditableBakhminRecord>();
            m_Dolgkod = Dolgkod;
            m_Hozzatartozok = new List<EditableHozzatartozoRecord>();
            // The relatives are loaded before the grid, because popups opened later need this
            // list.
            List<Hozzat> hozztList = dbclient.GetHozzatartozoForDolg(m_Dolgkod);
            foreach (Hozzat item in hozztList)
            {
                m_Hozzatartozok.Add(new EditableHozzatartozoRecord(dbclient, item));
            }
            // A szükséges CSK értékek beolvasása
            // A 2021-es évtől dinamikus CSK értékeket kapunk
            if (prgvar.Aktidoszak_id < 2021)
            {
                // Hibás, mert pl. 2020 12 hó-ban lehet hogy más érték van érvényben, mint 2021 januárban.
                csk1 = dbclient.GetEgyebvaltErtek((int)prgvar.Aktidoszak_id, "CSK1");
                // For 2021 onward the fields stay 0 here and are filled per check from the
                // date-based lookup in IgenybevehetoEllenoriz.
                csk2 = dbclient.GetEgyebvaltErtek((int)prgvar.Aktidoszak_id, "CSK2");
                csk3 = dbclient.GetEgyebvaltErtek((int)prgvar.Aktidoszak_id, "CSK3");
            }


            // Passing null moves the grid to its first row.
            LoadDataToGrid(Dolgkod,null);
        }


        /// <summary>
        /// A kezelt ECollectionView típusú gyűjteményt elérő mező
        /// </summary>
        public ICollectionView AdokedvRecords
        {
            // Null until the first LoadDataToGrid runs at the end of the constructor.
            get { return m_AdokedvsView; }

            set
            {
                // GetDefaultView returns the same view for the same collection instance, so after
                // the first load this usually reassigns the same object. The notifications still
                // refresh the bindings.
                m_AdokedvsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("AdokedvRecords"));
                    // VanAdokedv and AdokedvRecord are derived or tied values with no notification
                    // of their own, so they are announced together with the view.
                    PropertyChanged(this, new PropertyChangedEventArgs("VanAdokedv"));
                    PropertyChanged(this, new PropertyChangedEventArgs("AdokedvRecord"));
                }
            }
        }
        /// <summary>
        /// A kezelt ECollectionView típusú gyűjteményt elérő mező
        /// </summary>
        public ICollectionView BakhminRecords
        {
            get { return m_BakhminsView; }
            set
            {
                // Raises VanBakhmin as well, since that flag is only computed from m_Bakhmins.
                m_BakhminsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BakhminRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanBakhmin"));
                }
            }
        }

        public EditableAdokedvRecord AdokedvRecord
        {
            get
            {
                return m_AdokedvRecord;
            }
            set
            {
                // Reference comparison; assigning the same instance again raises no notification.
                if (m_AdokedvRecord == value)
                    return;
                m_AdokedvRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("AdokedvRecord"));
                }
            }
        }

        /// <summary>
        /// Van-e adat
        /// </summary>
        public bool VanAdokedv
        {
            get
            {
                // Computed on each read; callers that change m_Adokedvs raise "VanAdokedv"
                // themselves so the view rereads it.
                if (m_Adokedvs == null) return false;
                return m_Adokedvs.Count > 0;
            }
        }

        /// <summary>
        /// Van-e adat
        /// </summary>
        public bool VanBakhmin
        {
            get
            {
                // Like VanAdokedv, this is refreshed only through the notifications raised by the
                // BakhminRecords setter and BakhminPopup_Closed.
                if (m_Bakhmins == null) return false;
                return m_Bakhmins.Count > 0;
            }
        }



        /// <summary>
        /// A kedvezmény hibás igénybevételére utaló tulajdonság
        /// </summary> 
        public bool HibasAdokedv
        {
            get { return m_HibasAdokedv; }
            set
            {
                // Raised on every assignment, even when the value is unchanged;
                // IgenybevehetoEllenoriz resets it to false at the start of each check.
                m_HibasAdokedv = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("HibasAdokedv"));
                }
            }
        }
        public string HibaSzoveg
        {
            get { return m_HibaSzoveg; }
            set
            {
                // Not cleared when the check passes; the view is expected to show it only while
                // HibasAdokedv is true.
                m_HibaSzoveg = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("HibaSzoveg"));
                }
            }
        }

        /// <summary>
        /// Felvitel adatrögzítő képernyő megnyitása a gombra kattintás hatására
        /// </summary>
        /// <param name="sender">Az eseményt kiváltó objektum</param>
        /// <param name="e">Az esemény paraméterei</param>
        private void UjAdokedvButton_Click(object sender, RoutedEventArgs e)
        {
            EditableAdokedvRecord ERec = new EditableAdokedvRecord(dbclient, m_Dolgkod);
            // The Closed handler uses this flag to tell whether the saved record must be appended
            // to the list.
            ERec.UjAdokedv = true;
            AdokedvPopup popup = new AdokedvPopup(dbclient, ERec);
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "Új adókedvezmény";
            // The handler is attached before ShowDialog, because the modal call returns only after
            // the window has closed.
            popup.Closed += new EventHandler(AdokedvPopup_Closed);
            popup.ShowDialog();
        }
        /// <summary>
        /// Törlődik a popup ablak kezelő memóriájából
        /// </summary>
        /// <param name="sender">Az eseményt kiváltó objektum</param>
        /// <param name="e">Az esemény paraméterei</param>
        private void AdokedvPopup_Closed(object sender, EventArgs e)
        {
            AdokedvPopup popup = sender as AdokedvPopup;
            if(popup != null)
            {
                // Only an accepted dialog (DialogResult true) changes the list; a cancelled or
                // closed popup leaves it as it was.
                if((popup.DialogResult != null)&&((bool)popup.DialogResult))
                {
                    // An edited record is the same instance already in m_Adokedvs, so only a new
                    // one is added, without reloading from dbclient.
                    if (popup.AdokedvRecord.UjAdokedv)
                    {
                        m_Adokedvs.Add(popup.AdokedvRecord);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("AdokedvRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanAdokedv"));
                        }
                    }
                    // Reruns the check for the saved record, whether it is new or edited.
                    IgenybevehetoEllenoriz(popup.AdokedvRecord);
                }
                // Reached for every close result, accepted or not.
                popup?.Dispose();
            }
        }

        /// <summary>
        /// Az aktuális adókedvezmény módosító képernyőjének megnyitása
        /// </summary>
        /// <param name="sender">Az eseményt kiváltó objektum</param>
        /// <param name="e">Az esemény paraméterei</param>
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // With no selected row the button does nothing.
            if(AdokedvRecords.CurrentItem != null)
            {
                // The popup gets the list instance itself, so its edits show directly in the grid
                // row.
                AdokedvPopup popup = new AdokedvPopup(dbclient, (EditableAdokedvRecord)AdokedvRecords.CurrentItem);
                popup.Owner = Window.GetWindow(this);
                popup.WindowTitle = "Adókedvezmény adatainak módosítása";
                // Marks the record as existing, so AdokedvPopup_Closed does not add it to the list
                // a second time.
                popup.AdokedvRecord.UjAdokedv = false;
                popup.Closed += new EventHandler(AdokedvPopup_Closed);
                popup.ShowDialog();
            }
        }
        /// <summary>
        /// Törlődik az aktuális rekord
        /// </summary>
        /// <param name="sender">Az eseményt kiváltó objektum</param>
        /// <param name="e">Az esemény paraméterei</param>
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (AdokedvRecords.CurrentItem != null)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    // Same object as AdokedvRecords, so this is the row checked above.
                    EditableAdokedvRecord erec = (EditableAdokedvRecord)m_AdokedvsView.CurrentItem;
                    string hibaszov = string.Empty;
                    // Passes 2 to AdokedvMuv; on false, hibaszov carries the message shown to the
                    // user.
                    if (!dbclient.AdokedvMuv(erec.Record, 2, ref hibaszov))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hibaszov, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        // After a successful delete the list is reread and the selection moves to
                        // the first row.
                        LoadDataToGrid(m_Dolgkod,null);
                    }
                }
            }
        }


        /// <summary>
        /// Frissiti az adatokat
        /// </summary>
        /// <param name="sender">Az eseményt kiváltó objektum</param>
        /// <param name="e">Az esemény paraméterei</param>
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // Saved before the reload, because LoadDataToGrid clears the collection and builds new
            // instances.
            EditableAdokedvRecord aktrec = (EditableAdokedvRecord)m_AdokedvsView.CurrentItem;
            LoadDataToGrid(m_Dolgkod, aktrec);
        }
        /// <summary>
        /// Az adatok betöltése a gridbe
        /// </summary>
        /// <param name="Dolgkod">Kit vizsgálunk</param>
        /// <param name="aktrec">A pozícióban maradó rekord ha null akkor az elsőre ugrik</param>
        private void LoadDataToGrid(int Dolgkod, EditableAdokedvRecord aktrec)
        {
            // Each load creates new EditableAdokedvRecord objects, so the old selection can only
            // be found again by id.
            m_Adokedvs.Clear();
            List<Adokedv> adokedvs = dbclient.GetAdokedvForDolg(Dolgkod);
            foreach (Adokedv item in adokedvs)
            {
                EditableAdokedvRecord erec = new EditableAdokedvRecord(dbclient, item);
                m_Adokedvs.Add(erec);
            }

            // Bakhmin grid and amount check are not run here but from the selection handler, once
            // the grid reports the changed row.
            AdokedvRecords = CollectionViewSource.GetDefaultView(m_Adokedvs);
            AdokedvRecords.Refresh();

            // Passing null selects the first row; otherwise the row with the same adokedv_azon is
            // sought.
            if (aktrec == null) AdokedvRecords.MoveCurrentToFirst(); else
            {
                // A visszatett értéket mutassa
                bool talaltekm = false;
                foreach (EditableAdokedvRecord item in AdokedvRecords)
                {
                    // Matching by adokedv_azon and not by reference, because aktrec is an instance
                    // from before the reload.
                    if (item.Record.adokedv_azon == aktrec.Record.adokedv_azon)
                    {
                        AdokedvRecords.MoveCurrentTo(item);
                        talaltekm = true;
                        break;
                    }
                }
                // If the record was deleted in the meantime, the first row is selected instead.
                if (!talaltekm) AdokedvRecords.MoveCurrentToFirst();
            }

            // On an empty list CurrentItem is null, and a blank new record for m_Dolgkod is used
            // so bound fields still have an object.
            if((EditableAdokedvRecord)AdokedvRecords.CurrentItem != null)
            { 
                AdokedvRecord = (EditableAdokedvRecord)AdokedvRecords.CurrentItem;
            } else
            {
                AdokedvRecord = new EditableAdokedvRecord(dbclient, m_Dolgkod); 
            }

        }

        private void AdokedvDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skipped when no row is current, for example while the list is being cleared.
            if (m_AdokedvsView.CurrentItem != null)
            {
                // Order matters: AdokedvRecord is set first, then its dependants are loaded and
                // its amount is checked against the database rows.
                AdokedvRecord = (EditableAdokedvRecord)AdokedvRecords.CurrentItem;
                LoadDataToBakhminGrid(AdokedvRecord);
                IgenybevehetoEllenoriz(AdokedvRecord);
            }
        }



        /// <summary>
        /// Az adatok betöltése a gridbe
        /// </summary>
        /// <param name="aktrec">A kedvezmény, amelyhez az eltartottakat betöltjük</param>
        private void LoadDataToBakhminGrid(EditableAdokedvRecord aktrec)
        {
            
            m_Bakhmins.Clear();
            // Each dependant record gets the allowance's date range (AdokedvTol, AdokedvIg)
            // together with the row.
            List<Bakhmin> bakhmins = dbclient.GetAllBakhminForAdokedv(aktrec.AdokedvAzon);
            foreach (Bakhmin item in bakhmins)
            {
                EditableBakhminRecord erec = new EditableBakhminRecord(dbclient, item,aktrec.AdokedvTol,aktrec.AdokedvIg);
                m_Bakhmins.Add(erec);
            }

            // Same default view on each call, since m_Bakhmins stays the same instance.
            BakhminRecords = CollectionViewSource.GetDefaultView(m_Bakhmins);
            // Cleared first because the view persists across calls and would collect one more
            // identical sort each time.
            BakhminRecords.SortDescriptions.Clear();
            // Rows are ordered by BakhminValt ascending.
            BakhminRecords.SortDescriptions.Add(new SortDescription("BakhminValt", ListSortDirection.Ascending));
            BakhminRecords.Refresh();
            BakhminRecords.MoveCurrentToFirst();
        }

        /// <summary>
        /// Van-e hozzátertozó, adott dolgozónak
        /// </summary>
        public bool VanHozzatartozo
        {
            get
            {
                // m_Hozzatartozok is filled only in the constructor and this value is never
                // announced, so the view reads it once per binding.
                return m_Hozzatartozok.Count > 0;
            }
        }
        /// <summary>
        /// Felvitel adatrögzítő képernyő megnyitása a gombra kattintás hatására
        /// </summary>
        /// <param name="sender">Az eseményt kiváltó objektum</param>
        /// <param name="e">Az esemény paraméterei</param>
        private void UjBakhminButton_Click(object sender, RoutedEventArgs e)
        {
            // A dependant needs a selected allowance; without one the click does nothing.
            if (m_AdokedvsView.CurrentItem != null)
            {
                AdokedvRecord = (EditableAdokedvRecord)AdokedvRecords.CurrentItem;
                // The new dependant is tied to the selected allowance's AdokedvAzon and takes its
                // date range.
                EditableBakhminRecord ERec = new EditableBakhminRecord(dbclient, m_Dolgkod,AdokedvRecord.AdokedvAzon,AdokedvRecord.AdokedvTol,AdokedvRecord.AdokedvIg);
                ERec.UjBakhmin = true;
                // m_Hozzatartozok is passed so the popup can offer the employee's relatives.
                BakhminModiPopup popup = new BakhminModiPopup(dbclient, ERec, m_Hozzatartozok);
                popup.Owner = Window.GetWindow(this);
                popup.WindowTitle = "Adónyilatkozaton feltüntetett eltartott adatainak rögzítése";
                popup.Closed += new EventHandler(BakhminPopup_Closed);
                popup.ShowDialog();
            }
        }
        /// <summary>
        /// Törlődik a popup ablak kezelő memóriájából
        /// </summary>
        /// <param name="sender">Az eseményt kiváltó objektum</param>
        /// <param name="e">Az esemény paraméterei</param>
        private void BakhminPopup_Closed(object sender, EventArgs e)
        {
            BakhminModiPopup popup = sender as BakhminModiPopup;
            if (popup != null)
            {
                // As with allowances, only an accepted dialog updates the list and reruns the
                // check.
                if ((popup.DialogResult != null) && ((bool)popup.DialogResult))
                {
                    if (popup.BakhminRecord.UjBakhmin)
                    {
                        // A new dependant is appended to the in-memory list; an edited one is
                        // already the instance in the list.
                        m_Bakhmins.Add(popup.BakhminRecord);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("BakhminRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanBakhmin"));
                        }
                    }
                    // The check uses the selected allowance and reads its dependants from dbclient
                    // again, not from m_Bakhmins.
                    IgenybevehetoEllenoriz(AdokedvRecord);
                }
            }
        }


        /// <summary>
        /// Az aktuális eltartott módosító képernyőjének megnyitása
        /// </summary>
        /// <param name="sender">Az eseményt kiváltó objektum</param>
        /// <param name="e">Az esemény paraméterei</param>
        private void BakhminModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_AdokedvsView.CurrentItem != null)
            {
                // AdokedvRecord is resynced with the grid before editing, so the Closed handler
                // checks the right allowance.
                AdokedvRecord = (EditableAdokedvRecord)AdokedvRecords.CurrentItem;
                EditableBakhminRecord erec = (EditableBakhminRecord)BakhminRecords.CurrentItem;
                
                // Marks the record as existing, so BakhminPopup_Closed does not append it again.
                erec.UjBakhmin = false;
                // The current list instance is edited in place, the same way as in
                // ModositButton_Click.
                BakhminModiPopup popup = new BakhminModiPopup(dbclient, erec, m_Hozzatartozok);
                popup.Owner = Window.GetWindow(this);
                popup.WindowTitle = "Adónyilatkozaton feltüntetett eltartott adatainak módosítása";
                popup.Closed += new EventHandler(BakhminPopup_Closed);
                popup.ShowDialog();
            }
        }


        /// <summary>
        /// Törlődik az aktuális rekord
        /// </summary>
        /// <param name="sender">Az eseményt kiváltó objektum</param>
        /// <param name="e">Az esemény paraméterei</param>
        private void BakhminTorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                EditableBakhminRecord erec = (EditableBakhminRecord)m_BakhminsView.CurrentItem;
                string hibaszov = string.Empty;
                // Passes 2 to BakhminMuv, as the allowance delete does with AdokedvMuv; hibaszov
                // is filled on failure.
                if (!dbclient.BakhminMuv(erec.Record, 2, ref hibaszov))
                {
                    MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hibaszov, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    // On success the row is removed from the in-memory list instead of the whole
                    // grid being reloaded.
                    m_Bakhmins.Remove(erec);
                }
            }

        }
        /// <summary>
        /// Az igénybevétel ellenörzése
        /// </summary>
        /// <param name="akedv">A tárgyalt kedvezmény</param>
        private void IgenybevehetoEllenoriz(EditableAdokedvRecord akedv)
        {

            // Reset first, so a record outside the current year or with no declared amount is
            // never shown as faulty.
            HibasAdokedv = false;
            DateTime ervenyevntol_d = new DateTime((int)prgvar.Aktidoszak_id,1,1);
            DateTime ervenyev_utolsapja_d = new DateTime((int)prgvar.Aktidoszak_id, 12, 31);
            // Allowances that end before 1 January or start after 31 December of the current year
            // are skipped; a null AdokedvIg means open-ended.
            if (akedv.AdokedvIg != null && akedv.AdokedvIg < ervenyevntol_d) return;
            if (akedv.AdokedvTol > ervenyev_utolsapja_d) return;


            // 2021-es évtől a dinamikus CSK/EHO értékek alapján kell számolni
            if (prgvar.Aktidoszak_id >= 2021)
            {
                // The CSK amounts are read for the allowance's end date if it falls before 31
                // December, else for 31 December; for example, an end of 30 June reads the values
                // valid on 30 June.
                DateTime ervenyev_r = (akedv.AdokedvIg != null && akedv.AdokedvIg < ervenyev_utolsapja_d) ? (DateTime)akedv.AdokedvIg : ervenyev_utolsapja_d;
                // These overwrite the fields, so they stay in effect until the next check.
                csk1 = dbclient.GetUjEgyebvaltErtek(ervenyev_r, "CSK1");
                csk2 = dbclient.GetUjEgyebvaltErtek(ervenyev_r, "CSK2");
                csk3 = dbclient.GetUjEgyebvaltErtek(ervenyev_r, "CSK3");
            }


            List<Bakhmin> bakhmins = dbclient.GetAllBakhminForAdokedv(akedv.AdokedvAzon);
            // Informatív változók
            int keddb = 0;
            int ehkddb = 0;
            int lastazon = 0;
            int ehkell = 0;
            bool sz1rekordvolt = false;
            bool ehmorvolt = false;
            bool ehjarvolt = false;
            double kedvert = 0;
            double kedvossz = 0;
            if (bakhmins.Count > 0)
            {
                foreach (Bakhmin item in bakhmins)
                {
                    // Ha másik hozzátartozó, akkor nullázni a hiba ellenörző változókat
                    if (lastazon != item.hozzat_azon)
                    {
                        sz1rekordvolt = false;
                        ehmorvolt = false;
                        ehjarvolt = false;
                        lastazon = item.hozzat_azon;
                    }
                    // Rows with hmin_min 0 add to no counter.
                    if (item.hmin_min != 0)
                    {
                        // Teljes kedv számolás
                        if (!sz1rekordvolt)
                        {
                            // Counted once per relative, even if that relative has several
                            // qualifying rows.
                            keddb++;
                            sz1rekordvolt = true;
                        }

                        if (((item.hmin_min == 1)||
                            (item.hmin_min == 3)||
                            (item.hmin_min == 4)||
                            (item.hmin_min == 5))&&
                            (item.hmin_jogcim != 0))
                        {
                            if (!ehmorvolt)
                            {
                                // ehkddb is the multiplier of the per-dependant amount in the sum
                                // below.
                                ehkddb++;
                                ehmorvolt = true;
                            }
                        }

                        if (((item.hmin_min == 4)||
                            (item.hmin_min == 5))&&
                            (item.hmin_jogcim != 0))
                        {
                            if (!ehjarvolt)
                            {
                                // Each relative counted here adds one extra csk1 to the sum.
                                ehkell++;
                                ehjarvolt = true;
                            }
                        }
                    }
                }
            }

            // The per-dependant amount depends on keddb: 1 gives csk1, 2 gives csk2, 3 or more
            // give csk3, and 0 leaves it 0.
            if (keddb == 1)
            {
                kedvert = csk1;
            }
            else
            {
                if (keddb == 2)
                {
                    kedvert = csk2;
                }
                else
                {
                    if (keddb >= 3)
                    {
                        kedvert = csk3;
                    }
                }
            }

            // Worked example: relative A with hmin_min 1 and relative B with hmin_min 4, both with
            // nonzero hmin_jogcim, give keddb 2, ehkddb 2, ehkell 1, so kedvossz = 2 × csk2 +
            // csk1.
            kedvossz = ehkddb * kedvert + ehkell * csk1;

            // With no declared amount (AdokedvJar null) nothing is compared and HibasAdokedv stays
            // false.
            if(akedv.AdokedvJar != null)
            {
                // The declared amount is cast to int before it is compared with the computed
                // double sum.
                if (kedvossz != (int)akedv.AdokedvJar)
                {
                    // Formats the computed sum with group separators and no decimals.
                    HibaSzoveg = "Az Ön által megadott igénybevehető összeg eltér az általunk számítottól: " + kedvossz.ToString("#,#0");
                    HibasAdokedv = true;
                }
            }

        }

        /// <summary>
        /// Az Alt billentyűvel együtt lenyomott gyorsbillentyűk kezelése.
        /// </summary>
        /// <param name="sender">Az eseményt kiváltó objektum</param>
        /// <param name="e">Az esemény paraméterei</param>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Gyorsbillentyűk kezelése...
            if (Keyboard.Modifiers == ModifierKeys.Alt)
            {
                // While Alt is held, WPF reports the letter in SystemKey rather than Key.
                switch (e.SystemKey)
                {
                    case Key.J:
                        // Checks IsEnabled first, so a shortcut cannot run a button the view has
                        // disabled; the Click is raised as if the button had been pressed.
                        if (UjAdokedvButton.IsEnabled)
                            UjAdokedvButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjAdokedvButton));
                        break;
                    case Key.M:
                        if (ModositButton.IsEnabled)
                            ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModositButton));
                        break;
                    case Key.R:
                        if (TorolButton.IsEnabled)
                            TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
                        break;
                }
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Each setter and handler in this class checks it for null before raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

    }
}
