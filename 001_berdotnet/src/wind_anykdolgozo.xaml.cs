/*
 * A WPF user control for one year and one form kind. It lists form records (ApehNyomt) and, for
 * the selected form, lists workers, each with a mark for whether it is assigned to that form.
 * Loading flows from LoadDataToGrid through the form view's selection into LoadDataToDolgozoGrid,
 * which uses the worker filter in m_KivalDolgSzures, m_SzuresKezd and m_SzuresVeg. Both grids
 * share their backing collections and their default views with this instance, and ApehNyomtRecord
 * holds the form the worker list was built for. Marks are changed only between ModositButton_Click
 * (BeginEdit) and either TarolButton_Click, which writes inserts and deletes and then calls
 * EndEdit, or MegsemButton_Click, which calls CancelEdit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace berdotnet
{
    public partial class wind_anykdolgozo : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Data access object used by every load, parameter download and store call; it is set once
        /// in the constructor.
        /// </summary>
        private berdataprovider dbclient = null;
        /// <summary>
        /// Year identifier passed to every query; a value of 0 skips the parameter download in both
        /// the constructor and the Ev setter.
        /// </summary>
        private short m_Ev = 0;
        private short m_Fajta = 0;
        private short m_Sorrend = 0;
        private string m_Keresett = string.Empty;
        private string m_KeresettDolgozo = string.Empty;
        private bool m_Edital = false;
        /// <summary>
        /// The backing collections are cleared and refilled in place on each load, so the default
        /// view taken from CollectionViewSource stays tied to the same instance.
        /// </summary>
        private ObservableCollection<EditableApehNyomtRecord> m_ApehNyomts;
        private ObservableCollection<MarkableDolgozoRecord> m_Dolgozos;
        private ICollectionView m_ApehNyomtsView = null;
        private ICollectionView m_DolgozosView = null;
        private EditableApehNyomtRecord m_ApehNyomtRecord = null;
        /// <summary>
        /// Static code tables shared by all instances for the combo boxes; their Kod values are
        /// what Fajta and Sorrend hold.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_NyomtatvanyFajtak = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod = 0, Nev = "NAV nyomtatványok" },
            new KodTablaClass() { Kod = 1, Nev = "NEAK nyomtatványok" }
        };

        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod = 0, Nev = "Azonosító"},
            new KodTablaClass() { Kod = 1, Nev = "Megnevezés"},
            new KodTablaClass() { Kod = 2, Nev = "ANYK azonosító"}
        };

        private DateTime m_SzuresKezd = DateTime.Today;
        private DateTime m_SzuresVeg = DateTime.Today;
        /// <summary>
        /// Worker filter code, 1 by default; code 4 restricts the worker query to the
        /// m_SzuresKezd..m_SzuresVeg interval and opens the interval popup.
        /// </summary>
        private short m_KivalDolgSzures = 1;
        private static ObservableCollection<KodTablaClass> m_DolgozoSzuresek = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod = 1, Nev = "Az aktuális évben aktív dolgozók"},
            new KodTablaClass() { Kod = 2, Nev = "Aktív dolgozók"},
            new KodTablaClass() { Kod = 3, Nev = "Összes dolgozó"},
            new KodTablaClass() { Kod = 4, Nev = "Adott időszakban aktív dolgozók"}
        };

        public event PropertyChangedEventHandler PropertyChanged;

        public wind_anykdolgozo(berdataprovider DBClient)
        {
            InitializeComponent();
            // The control is its own binding source, so the XAML binds straight to the properties
            // below.
            this.DataContext = this;

            dbclient = DBClient;
            m_Ev = prgvar.Aktidoszak_id;
            m_Fajta = 0;
            m_ApehNyomts = new ObservableCollection<EditableApehNyomtRecord>();
            m_Dolgozos = new ObservableCollection<MarkableDolgozoRecord>();

            // Collects error text from the data provider calls that take it by ref, for the
            // message boxes.
            string hibaszov = string.Empty;

            // ha demo, akkor winduplas elejen lekerem az aktualis evhez szukseges parameter sablont
            if (prgvar.IsDemo)
            {
                if (m_Ev != 0)
                {
                    string[] paramfajta = new string[0];
                    // paramfajta starts empty and is filled through ref by the template query,
                    // then passed on to AnykParamBeolvas.
                    sablon param_sablon = dbclient.GetANYKParSablon(m_Ev, ref paramfajta);
                    if (param_sablon != null)
                    {
                        IdoszakParameter idoszak = dbclient.GetFrissitDatFromIdoszak(m_Ev);
                        // The template is read in only if its version is newer than the one stored
                        // for the year and also equals prgvar.DemoParameterDatum. Example: stored
                        // 3, template 4, DemoParameterDatum 4 reads it in; with DemoParameterDatum
                        // 5 nothing is read.
                        if (idoszak.ANYKParVerzio < param_sablon.verzio)
                        {
                            if (param_sablon.verzio == prgvar.DemoParameterDatum)
                            {
                                if (!dbclient.AnykParamBeolvas(param_sablon, m_Ev, paramfajta, ref hibaszov))
                                {
                                    MessageBox.Show("Hiba történt az anyk paraméterek frissítése közben!" + Environment.NewLine + hibaszov, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Outside demo, parameters are downloaded for every nonzero year unless
                // IsMinovels. The override cursor is cleared afterwards, whatever the download
                // result was.
                if (!prgvar.IsMinovels)
                {
                    if (m_Ev != 0)
                    {
                        if (!dbclient.DownloadANYKParFromServer(m_Ev, ref hibaszov))
                        {
                            MessageBox.Show(hibaszov);
                        }
                        Mouse.OverrideCursor = null;
                    }
                }
            }

            // A null argument makes the first form in sort order current, which through the
            // selection handler loads its workers.
            LoadDataToGrid(null);
        }

        /// <summary>
        /// Besides its own name, the setter raises VanApehNyomt and ApehNyomtRecord, so bindings
        /// that depend on the new list re-read them even though neither has a setter call here.
        /// </summary>
        public ICollectionView ApehNyomtRecords
        {
            get { return m_ApehNyomtsView; }
            set
            {
                m_ApehNyomtsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ApehNyomtRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanApehNyomt"));
                    PropertyChanged(this, new PropertyChangedEventArgs("ApehNyomtRecord"));
                }
            }
        }

        public EditableApehNyomtRecord ApehNyomtRecord
        {
            get { return m_ApehNyomtRecord; }
            set
            {
                // Skipping equal values avoids raising change notifications when the same record
                // is selected again.
                if (m_ApehNyomtRecord == value) return;
                m_ApehNyomtRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ApehNyomtRecord"));
                }
            }
        }
        /// <summary>
        /// Computed from the backing collection, with no notification of its own; bindings see a
        /// new value only when ApehNyomtRecords is reassigned.
        /// </summary>
        public bool VanApehNyomt
        {
            get
            {
                if (m_ApehNyomts == null) return false;
                return (m_ApehNyomts.Count > 0);
            }
        }
        /// <summary>
        /// As with ApehNyomtRecords, the setter also raises VanDolgozo, since that value only
        /// changes after the worker list is rebuilt.
        /// </summary>
        public ICollectionView DolgozoRecords
        {
            get { return m_DolgozosView; }
            set
            {
                m_DolgozosView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgozoRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanDolgozo"));
                }
            }
        }

        public bool VanDolgozo
        {
            get
            {
                if (m_Dolgozos == null) return false;
                return (m_Dolgozos.Count > 0);
            }
        }

        public bool Edital
        {
            get { return m_Edital; }
            set
            {
                if (m_Edital == value) return;
                m_Edital = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Edital"));
                }
            }
        }


        /// <summary>
        /// Snapshots each worker with BeginEdit before the marks become editable, so
        /// MegsemButton_Click can return them to this state.
        /// </summary>
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            Edital = true;
            foreach (MarkableDolgozoRecord dolg in DolgozoRecords)
            {
                dolg.BeginEdit();
                dolg.InEditMode = true;
            }
        }

        /// <summary>
        /// Changing the year downloads parameters for it, like the non-demo branch of the
        /// constructor, but with no IsDemo branch. It does not reload the grid;
        /// comboBoxidoszak_SelectionChanged does that.
        /// </summary>
        public short Ev
        {
            get { return m_Ev; }
            set
            {
                if (m_Ev == value) return;
                m_Ev = value;
                // The override cursor is cleared after the download attempt whether or not it
                // failed.
                if (!prgvar.IsMinovels)
                {
                    if (m_Ev != 0)
                    {
                        string hibaszov = string.Empty;
                        if (!dbclient.DownloadANYKParFromServer(m_Ev, ref hibaszov))
                        {
                            MessageBox.Show(hibaszov);
                        }
                        Mouse.OverrideCursor = null;
                    }
                }
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Ev"));
                }
            }
        }

        public List<idoszakwidthparams> Idoszakok
        {
            get { return prgvar.idoszakok; }
        }

        /// <summary>
        /// There is no equality check, so every assignment notifies; the list is reloaded by
        /// fajtaCombo_SelectionChanged, not here.
        /// </summary>
        public short Fajta
        {
            get { return m_Fajta; }
            set
            {
                m_Fajta = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Fajta"));
                }
            }
        }

        public ObservableCollection<KodTablaClass> NyomtatvanyFajtak
        {
            get { return m_NyomtatvanyFajtak; }
        }

        /// <summary>
        /// KeresSzoveg is derived from m_Sorrend, so its notification goes out together with
        /// Sorrend's.
        /// </summary>
        public short Sorrend
        {
            get { return m_Sorrend; }
            set
            {
                m_Sorrend = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                }
            }
        }

        public ObservableCollection<KodTablaClass> Sorrendek
        {
            get { return m_Sorrendek; }
        }

        public string Keresett
        {
            get { return m_Keresett; }
            set
            {
                m_Keresett = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
                }
            }
        }

        public string KeresettDolgozo
        {
            get { return m_KeresettDolgozo; }
            set
            {
                m_KeresettDolgozo = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresettDolgozo"));
                }
            }
        }

        /// <summary>
        /// Maps sort codes 0, 1 and 2 to the search prompt; any other value gives an empty prompt.
        /// </summary>
        public string KeresSzoveg
        {
            get
            {
                switch (m_Sorrend)
                {
                    case 0:
                        return "Keresés az azonosítóra";
                    case 1:
                        return "Keresés a megnevezésre";
                    case 2:
                        return "Keresés az ANYK azonosítóra";
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Reads the current worker before rebuilding the list, so that worker stays selected under
        /// the new form if it appears there. Example: current DolgKod 17 is re-selected if present,
        /// otherwise the first worker becomes current.
        /// </summary>
        private void ApehNyomtDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int dolgkod = 0;
            if (VanDolgozo)
            {
                if (m_DolgozosView.CurrentItem != null)
                    dolgkod = ((MarkableDolgozoRecord)m_DolgozosView.CurrentItem).DolgKod;
            }
            if (m_ApehNyomtsView != null)
            {
                if (m_ApehNyomtsView.CurrentItem != null)
                {
                    ApehNyomtRecord = (EditableApehNyomtRecord)m_ApehNyomtsView.CurrentItem;
                    LoadDataToDolgozoGrid(ApehNyomtRecord, dolgkod);
                }
            }
        }

        /// <summary>
        /// For each worker, compares the database row with the mark: the row exists but the worker
        /// is unmarked, so operation 2 deletes it; the row is missing but the worker is marked, so
        /// operation 0 inserts it; any other case writes nothing. A failure sets hiba and the loop
        /// goes on, so one summary message follows the loop.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            Edital = false;
            string hibaszov = string.Empty;
            bool hiba = false;
            // vegignezem a dolgozo gridet, hogy ki van-e jelolve
            foreach (MarkableDolgozoRecord dolg in DolgozoRecords)
            {
                // With no KapcsAzon, the assignment row is keyed only by the form's own
                // NyomtipAzon.
                if (String.IsNullOrWhiteSpace(ApehNyomtRecord.KapcsAzon))
                {
                    ApehDolgNyomt ahdo = new ApehDolgNyomt();
                    ahdo.nyomtip_azon = ApehNyomtRecord.NyomtipAzon;
                    ahdo.dolg_kod = dolg.DolgKod;
                    ahdo.ev = ApehNyomtRecord.Ev;
                    bool letezik = dbclient.ApehDolgNyomtExists(ahdo);
                    if (letezik && !dolg.DolgozoHozzarendelt)
                    {
                        // torlom
                        if (!dbclient.ApehDolgNyomtMuv(ahdo, 2, ref hibaszov))
                        {
                            hiba = true;
                        }
                    }
                    else if (!letezik && dolg.DolgozoHozzarendelt)
                    {
                        // berakom
                        if (!dbclient.ApehDolgNyomtMuv(ahdo, 0, ref hibaszov))
                        {
                            hiba = true;
                        }
                    }
                }
                else
                {
                    // With a KapcsAzon, the main assignment row is keyed by KapcsAzon instead of
                    // NyomtipAzon.
                    ApehDolgNyomt ahdo = new ApehDolgNyomt();
                    ahdo.nyomtip_azon = ApehNyomtRecord.KapcsAzon;
                    ahdo.dolg_kod = dolg.DolgKod;
                    ahdo.ev = ApehNyomtRecord.Ev;
                    bool letezik = dbclient.ApehDolgNyomtExists(ahdo);
                    if (letezik && !dolg.DolgozoHozzarendelt)
                    {
                        // torlom
                        if (!dbclient.ApehDolgNyomtMuv(ahdo, 2, ref hibaszov))
                        {
                            hiba = true;
                        }
                    }
                    else if (!letezik && dolg.DolgozoHozzarendelt)
                    {
                        // berakom
                        if (!dbclient.ApehDolgNyomtMuv(ahdo, 0, ref hibaszov))
                        {
                            hiba = true;
                        }
                    }

                    // For DolgTipus 0, a second row keyed by NyomtipAzon follows the mark too; the
                    // two checks below cannot both match. For any other type that row is deleted
                    // if it exists, whatever the mark. Example: a marked worker with DolgTipus 1
                    // gets the KapcsAzon row inserted and the NyomtipAzon row removed.
                    if (dolg.DolgTipus == 0)
                    {
                        ApehDolgNyomt ahdomk = new ApehDolgNyomt();
                        ahdomk.nyomtip_azon = ApehNyomtRecord.NyomtipAzon;
                        ahdomk.dolg_kod = dolg.DolgKod;
                        ahdomk.ev = ApehNyomtRecord.Ev;
                        bool letezikmk = dbclient.ApehDolgNyomtExists(ahdomk);
                        if (letezikmk && !dolg.DolgozoHozzarendelt)
                        {
                            // torlom
                            if (!dbclient.ApehDolgNyomtMuv(ahdomk, 2, ref hibaszov))
                            {
                                hiba = true;
                            }
                        }
                        if (!letezikmk && dolg.DolgozoHozzarendelt)
                        {
                            // berakom
                            if (!dbclient.ApehDolgNyomtMuv(ahdomk, 0, ref hibaszov))
                            {
                                hiba = true;
                            }
                        }
                    }
                    else
                    {
                        ApehDolgNyomt ahdomk = new ApehDolgNyomt();
                        ahdomk.nyomtip_azon = ApehNyomtRecord.NyomtipAzon;
                        ahdomk.dolg_kod = dolg.DolgKod;
                        ahdomk.ev = ApehNyomtRecord.Ev;
                        bool letezikmk = dbclient.ApehDolgNyomtExists(ahdomk);
                        if (letezikmk)
                        {
                            // torlom
                            if (!dbclient.ApehDolgNyomtMuv(ahdomk, 2, ref hibaszov))
                            {
                                hiba = true;
                            }
                        }
                    }
                }

                // Each worker's edit is committed after its rows are processed, even when a
                // database call failed.
                dolg.EndEdit();
                dolg.InEditMode = false;
            }
            if (!hiba)
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                // hibaszov holds whatever text the failing calls left in it, shown under the
                // general error line.
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibaszov, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            Edital = false;
            foreach (MarkableDolgozoRecord dolg in DolgozoRecords)
            {
                // Returns each mark to the snapshot taken by BeginEdit in ModositButton_Click;
                // nothing has been written to the database, so nothing is undone there.
                dolg.CancelEdit();
                dolg.InEditMode = false;
            }
        }

        /// <summary>
        /// Rebuilds the form list from GetAllApehNyomt for the current year and kind, applies the
        /// sort, then makes the record matching aktrec current. The records are new objects, so the
        /// match is made by NyomtipAzon, not by reference.
        /// </summary>
        private void LoadDataToGrid(EditableApehNyomtRecord aktrec)
        {
            m_ApehNyomts.Clear();
            var NyomtRecs = dbclient.GetAllApehNyomt(m_Ev, m_Fajta, true);
            foreach (ApehNyomt rec in NyomtRecs)
            {
                EditableApehNyomtRecord uj_rec = new EditableApehNyomtRecord(dbclient, rec);
                m_ApehNyomts.Add(uj_rec);
            }
            // Assigning through the property raises the notifications that rebind the grid and its
            // dependent flags.
            this.ApehNyomtRecords = CollectionViewSource.GetDefaultView(m_ApehNyomts);
            SetOrder();
            this.ApehNyomtRecords.Refresh();

            if (aktrec == null) this.ApehNyomtRecords.MoveCurrentToFirst();
            else
            {
                bool megvan1 = false;
                foreach (EditableApehNyomtRecord rec in this.ApehNyomtRecords)
                {
                    if (rec.NyomtipAzon == aktrec.NyomtipAzon)
                    {
                        this.ApehNyomtRecords.MoveCurrentTo(rec);
                        megvan1 = true;
                        break;
                    }
                }
                // If the previous form is not in the new list, for example after a kind change,
                // the first form becomes current.
                if (!megvan1) this.ApehNyomtRecords.MoveCurrentToFirst();
            }
        }

        /// <summary>
        /// Rebuilds the worker list for aktrec's year, NyomtipAzon and KapcsAzon with the current
        /// filter code. The interval dates are passed for every filter code, not only code 4.
        /// </summary>
        private void LoadDataToDolgozoGrid(EditableApehNyomtRecord aktrec, int dolgkod)
        {
            m_Dolgozos.Clear();
            var DolgRecs = dbclient.GetAllDolgozoForNyomt(aktrec.Ev, 
                aktrec.NyomtipAzon, 
                aktrec.KapcsAzon, 
                m_KivalDolgSzures, 
                m_SzuresKezd, 
                m_SzuresVeg);
            foreach (DolgozoKijelolAdat rec in DolgRecs)
            {
                MarkableDolgozoRecord uj_rec = new MarkableDolgozoRecord(dbclient, rec);
                m_Dolgozos.Add(uj_rec);
            }
            this.DolgozoRecords = CollectionViewSource.GetDefaultView(m_Dolgozos);
            this.DolgozoRecords.SortDescriptions.Clear();
            // Workers are listed by name without title, in ascending order.
            this.DolgozoRecords.SortDescriptions.Add(new SortDescription("DolgozoNevTitulusNelkul", ListSortDirection.Ascending));

            this.DolgozoRecords.Refresh();
            // A dolgkod of 0 means no worker to restore, so the first one becomes current.
            if (dolgkod == 0) this.DolgozoRecords.MoveCurrentToFirst();
            else
            {
                bool megvan1 = false;
                foreach (MarkableDolgozoRecord rec in this.DolgozoRecords)
                {
                    if (rec.DolgKod == dolgkod)
                    {
                        this.DolgozoRecords.MoveCurrentTo(rec);
                        megvan1 = true;
                        break;
                    }
                }
                if (!megvan1) this.DolgozoRecords.MoveCurrentToFirst();
            }
        }

        /// <summary>
        /// Reloads the form list but keeps the current form when it still exists.
        /// </summary>
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            EditableApehNyomtRecord aktrec = null;
            if (m_ApehNyomtsView != null)
            {
                if (m_ApehNyomtsView.CurrentItem != null)
                {
                    aktrec = (EditableApehNyomtRecord)m_ApehNyomtsView.CurrentItem;
                }
            }
            LoadDataToGrid(aktrec);
        }

        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrder();
        }

        /// <summary>
        /// Selects the first record, in the view's sorted order, whose KapcsoltMegnev starts with
        /// the typed text, ignoring case. Clearing the box does nothing.
        /// </summary>
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var szoveg = (sender as TextBox).Text;
            if (szoveg != "")
            {
                foreach (EditableApehNyomtRecord rec in ApehNyomtRecords)
                {
                    // The Math.Min keeps Substring in range for short names. Example: name "A"
                    // with typed "AB" compares "A" with "AB", so it does not match.
                    if (rec.KapcsoltMegnev.Substring(0, Math.Min(szoveg.Length, rec.KapcsoltMegnev.Length)).ToUpper() == szoveg.ToUpper())
                    {
                        ApehNyomtRecords.MoveCurrentTo(rec);
                        // Scrolls to SelectedItem, which relies on the grid following the view's
                        // current item after MoveCurrentTo.
                        ApehNyomtDataGrid.ScrollIntoView(ApehNyomtDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }

        private void fajtaCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LoadDataToGrid(null);
        }

        /// <summary>
        /// Clears any earlier sort and sorts the forms ascending by KapcsoltMegnev; this is the
        /// order the prefix search walks through.
        /// </summary>
        private void SetOrder()
        {
            this.ApehNyomtRecords.SortDescriptions.Clear();
            // azonositora vagy kapcsolt megnevezesre megy
            this.ApehNyomtRecords.SortDescriptions.Add(new SortDescription("KapcsoltMegnev", ListSortDirection.Ascending));
        }

        private void comboBoxidoszak_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LoadDataToGrid(null);
        }

        /// <summary>
        /// Marks every worker in the view; like VisszaButton_Click, this only changes the in-memory
        /// marks until TarolButton_Click stores them.
        /// </summary>
        private void HozzarendelButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (MarkableDolgozoRecord rec in DolgozoRecords)
            {
                rec.DolgozoHozzarendelt = true;
            }
        }

        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (MarkableDolgozoRecord rec in DolgozoRecords)
            {
                rec.DolgozoHozzarendelt = false;
            }
        }

        public static ObservableCollection<KodTablaClass> DolgozoSzuresek
        {
            get { return m_DolgozoSzuresek; }
        }

        /// <summary>
        /// True only for filter code 4; it is notified from the KivalDolgSzures setter so the
        /// interval controls can follow it.
        /// </summary>
        public bool IntervallumraSzur
        {
            get { return m_KivalDolgSzures == 4; }
        }

        /// <summary>
        /// Code 4 opens a modal interval popup, and the worker list is reloaded in its Closed
        /// handler. Every other code reloads the workers at once, keeping the current worker when
        /// it is still listed.
        /// </summary>
        public short KivalDolgSzures
        {
            get { return m_KivalDolgSzures; }
            set
            {
                m_KivalDolgSzures = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KivalDolgSzures"));
                    PropertyChanged(this, new PropertyChangedEventArgs("IntervallumraSzur"));
                }
                // ha kivalasztottam, hogy intervallumra szurok, akkor megjelenitem a bekero ablakot
                if (m_KivalDolgSzures == 4)
                {
                    // The popup starts from the current interval, so cancelling leaves the dates
                    // as they were.
                    IntervallumBekerPopup SzuresInterVallumBekerwind = new IntervallumBekerPopup(m_SzuresKezd, m_SzuresVeg);
                    SzuresInterVallumBekerwind.Owner = Window.GetWindow(this);
                    SzuresInterVallumBekerwind.WindowTitle = "Időintervallum bekérése";
                    // The handler is attached before ShowDialog and detaches itself, so each popup
                    // instance triggers one reload.
                    SzuresInterVallumBekerwind.Closed += SzuresInterVallumBekerwind_Closed;
                    SzuresInterVallumBekerwind.ShowDialog();
                    // ha racsapom a kilepesre, akkor a visszaterteseknel tisztazom
                }
                else
                {
                    int dolgkod = 0;
                    if (VanDolgozo)
                    {
                        if (m_DolgozosView.CurrentItem != null)
                            dolgkod = ((MarkableDolgozoRecord)m_DolgozosView.CurrentItem).DolgKod;
                    }
                    if (ApehNyomtRecord != null)
                        LoadDataToDolgozoGrid(ApehNyomtRecord, dolgkod);
                }
            }
        }

        /// <summary>
        /// New dates are taken only when DialogResult is true. The reload happens either way, so
        /// after a cancel the list still reflects filter code 4 with the previous interval.
        /// </summary>
        private void SzuresInterVallumBekerwind_Closed(object sender, EventArgs e)
        {
            IntervallumBekerPopup interv = sender as IntervallumBekerPopup;
            if (interv != null)
            {
                interv.Closed -= SzuresInterVallumBekerwind_Closed;
                if (interv.DialogResult.HasValue && interv.DialogResult.Value)
                {
                    SzuresKezd = interv.SzuresKezd;
                    SzuresVeg = interv.SzuresVeg;
                }
                int dolgkod = 0;
                if (VanDolgozo)
                {
                    if (m_DolgozosView.CurrentItem != null)
                        dolgkod = ((MarkableDolgozoRecord)m_DolgozosView.CurrentItem).DolgKod;
                }
                if (ApehNyomtRecord != null)
                    LoadDataToDolgozoGrid(ApehNyomtRecord, dolgkod);
            }
        }

        /// <summary>
        /// Changes to an equal date are ignored; the date is used by the worker query only at the
        /// next reload.
        /// </summary>
        public DateTime SzuresKezd
        {
            get { return m_SzuresKezd; }
            set
            {
                if (m_SzuresKezd == value) return;
                m_SzuresKezd = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzuresKezd"));
                }
            }
        }

        public DateTime SzuresVeg
        {
            get { return m_SzuresVeg; }
            set
            {
                if (m_SzuresVeg == value) return;
                m_SzuresVeg = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzuresVeg"));
                }
            }
        }

        /// <summary>
        /// Double-clicking the filter combo reopens the interval popup, but only while filter code
        /// 4 is selected.
        /// </summary>
        private void SzuresCombo_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (m_KivalDolgSzures == 4)
            {
                IntervallumBekerPopup SzuresInterVallumBekerwind = new IntervallumBekerPopup(m_SzuresKezd, m_SzuresVeg);
                SzuresInterVallumBekerwind.Owner = Window.GetWindow(this);
                SzuresInterVallumBekerwind.WindowTitle = "Időintervallum bekérése";
                SzuresInterVallumBekerwind.Closed += SzuresInterVallumBekerwind_Closed;
                SzuresInterVallumBekerwind.ShowDialog();
            }
        }

        /// <summary>
        /// Same prefix search as KeresTextBox_TextChanged, applied to DolgozoNev in the worker
        /// view. The null check covers the case where no worker list has been built yet.
        /// </summary>
        private void DolgozoKeresesTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var szoveg = (sender as TextBox).Text;
            if (szoveg != "" && DolgozoRecords != null)
            {
                foreach (MarkableDolgozoRecord rec in DolgozoRecords)
                {
                    if (rec.DolgozoNev.Substring(0, Math.Min(szoveg.Length, rec.DolgozoNev.Length)).ToUpper() == szoveg.ToUpper())
                    {
                        DolgozoRecords.MoveCurrentTo(rec);
                        DolgozoListDataGrid.ScrollIntoView(DolgozoListDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }
    }
}
