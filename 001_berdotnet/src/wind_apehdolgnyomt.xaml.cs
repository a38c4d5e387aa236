/*
 * A WPF user control that lists the ApehDolgNyomt records for one year (m_Ev), one Fajta and one
 * worker code. The user switches every row into edit mode, sets each row's Hozzarendelt flag, and
 * then stores or discards the changes. Before the first load, the constructor may refresh the ANYK
 * parameters: in demo mode from a local template, otherwise from the server. LoadDataToGrid
 * refills the shared m_ApehDolgNyomts list and its default view, and sorting, search, the buttons
 * and the store loop all walk that view. Storing compares each row's flag with whether a matching
 * database entry exists, and calls ApehDolgNyomtMuv with code 0 or 2 to bring the two in line.
 */
using System;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;

namespace berdotnet
{
    public partial class wind_apehdolgnyomt : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Set once in the constructor. Every read and write goes through it, and each row record
        /// is also given it.
        /// </summary>
        private berdataprovider dbclient = null;

        /// <summary>
        /// Filter values for GetAllApehDolgNyomt. m_dolgozo is read once in the constructor, and
        /// its dolg_tipus picks a branch in TarolButton_Click.
        /// </summary>
        private short m_Fajta;
        private short m_Ev;
        private int m_DolgKod;
        private Dolgozo m_dolgozo;

        /// <summary>
        /// Holds 0, 1 or 2, matching the Kod values in m_Sorrendek. It picks the sort field, the
        /// search field and the KeresSzoveg text. Any other value sorts and searches on
        /// NyomtTipAzon and gives an empty hint.
        /// </summary>
        private short m_Sorrend = 0;
        private string m_Keresett = string.Empty;

        /// <summary>
        /// LoadDataToGrid refills this one instance in place, so each reload takes the default view
        /// of the same list.
        /// </summary>
        private ObservableCollection<EditableApehDolgNyomtRecord> m_ApehDolgNyomts;

        /// <summary>
        /// Static, so every instance shares it. It is exposed through NyomtatvanyFajtak.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_NyomtatvanyFajtak = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod = 0, Nev = "NAV nyomtatványok" }, 
            new KodTablaClass() { Kod = 1, Nev = "NEAK nyomtatványok" }
        };

        /// <summary>
        /// Static choice list for Sorrend. Its Kod values 0 to 2 are the cases handled in
        /// KeresSzoveg, SetOrder and the search.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod = 0, Nev = "Azonosító" }, 
            new KodTablaClass() { Kod = 1, Nev = "Megnevezés" }, 
            new KodTablaClass() { Kod = 2, Nev = "ANYK azonosító" }
        };

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// True from ModositButton_Click until TarolButton_Click or MegsemButton_Click sets it back
        /// to false.
        /// </summary>
        private bool m_Edital = false;

        /// <summary>
        /// Null until the constructor's first LoadDataToGrid call. After that, each reload replaces
        /// it through the ApehDolgNyomtRecords setter.
        /// </summary>
        private System.ComponentModel.ICollectionView  m_ApehDolgNyomtsView = null;

        public wind_apehdolgnyomt(berdataprovider DBClient, short ev, short fajta, int Dolgkod)
        {
            InitializeComponent();

            dbclient = DBClient;           
            m_Ev = ev;
            m_Fajta = fajta;
            m_DolgKod = Dolgkod;
            // Read once here; later edits to the worker are not picked up until the control is
            // built again.
            m_dolgozo = dbclient.GetDolgozo(Dolgkod);
            
            m_ApehDolgNyomts = new ObservableCollection<EditableApehDolgNyomtRecord>();

            string mess = string.Empty;
            // Demo mode refreshes the ANYK parameters from a local template. Other modes download
            // them unless IsPelnevexas is set. Both paths are skipped when m_Ev is 0.
            if (prgvar.IsDemo)
            {
                if (m_Ev != 0)
                {
                    string[] fnevek = new string[] { };
                    // fnevek goes in empty and is passed by ref. Whatever the call leaves in it is
                    // handed on to AnykParamBeolvas.
                    sablon sb = dbclient.GetANYKParSablon(m_Ev, ref fnevek);
                    if (sb != null)
                    {
                        IdoszakParameter ipar = dbclient.GetFrissitDatFromIdoszak(m_Ev);                       

                        // The template is loaded only when it is newer than the stored
                        // ANYKParVerzio and its verzio equals prgvar.DemoParameterDatum. Any other
                        // template is ignored without a message.
                        if (ipar.ANYKParVerzio < sb.verzio)
                        {
                            if (sb.verzio == prgvar.DemoParameterDatum)
                            {
                                if (!dbclient.AnykParamBeolvas(sb, m_Ev, fnevek, ref mess))
                                {
                                    MessageBox.Show("Hiba történt az anyk paraméterek frissítése közben!" + Environment.NewLine + mess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Outside demo mode, the download is skipped when prgvar.IsPelnevexas is set. A
                // failed download only shows its message, and the grid still loads from whatever
                // is stored.
                if (!prgvar.IsPelnevexas && m_Ev!=0)
                {
                    if (!dbclient.DownloadANYKParFromServer(m_Ev, ref mess))
                    {
                        MessageBox.Show(mess);
                    }
                    // Clears any cursor override, whether or not the download succeeded.
                    Mouse.OverrideCursor = null;
                }
            }

            LoadDataToGrid(null);
            // Set last: the combos' bindings fire their SelectionChanged handlers, which read the
            // list and its view.
            this.DataContext = this;
        }
        /// <summary>
        /// Alt shortcuts for the three buttons. With Alt held, WPF reports the key in SystemKey
        /// rather than Key. Each shortcut fires only if its button is enabled, so a disabled button
        /// cannot be triggered from the keyboard.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (TarolButton.IsEnabled)
                        {
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        }
                        break;
                    case Key.S:
                        if (MegsemButton.IsEnabled)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        }
                        break;
                    case Key.M:
                        if (ModositButton.IsEnabled)
                            ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModositButton));
                        break;
                }
            }
        }

        public bool Edital
        {
            get
            {
                return (this.m_Edital);
            }

            set
            {
                // Notifies only on a real change, so bindings on Edital are not refreshed by
                // repeated assignments.
                if (m_Edital == value) return;
                m_Edital = value;
                if ((this.PropertyChanged != null))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Edital"));
                }
            }
        }
        public System.ComponentModel.ICollectionView ApehDolgNyomtRecords
        {
            get
            {
                return (this.m_ApehDolgNyomtsView);
            }
            set
            {
                // Also notifies VanApehDolgNyomt, because the view is reassigned after every
                // reload. This is when the row count changes.
                this.m_ApehDolgNyomtsView = value;
                if ((this.PropertyChanged != null))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("ApehDolgNyomtRecords"));
                    this.PropertyChanged(this, new PropertyChangedEventArgs("VanApehDolgNyomt"));
                    this.PropertyChanged(this, new PropertyChangedEventArgs("ApehDolgNyomtRecord"));                    
                }
            }
        }

        public bool VanApehDolgNyomt
        {
            get
            {
                // Counts the backing list, not the view.
                if (m_ApehDolgNyomts == null) return false;
                return m_ApehDolgNyomts.Count > 0;
            }
        }
        public short Ev
        {
            get
            {
                return (this.m_Ev);
            }

            // Does not reload. LoadDataToGrid reads m_Ev the next time it runs, for example from
            // comboBoxidoszak_SelectionChanged.
            set
            {
                m_Ev = value;
                if ((this.PropertyChanged != null))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Ev"));
                }
            }
        }
        public List<idoszakwidthparams> Idoszakok
        {
            get
            {
                // Returns the shared prgvar.idoszakok list itself, not a copy.
                return prgvar.idoszakok;
            }
        }
        public short Fajta
        {
            get
            {
                return (this.m_Fajta);
            }

            // Does not reload. fajtaCombo_SelectionChanged calls LoadDataToGrid, which reads
            // m_Fajta.
            set
            {
                m_Fajta = value;
                if ((this.PropertyChanged != null))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Fajta"));
                }
            }
        }

        public ObservableCollection<KodTablaClass> NyomtatvanyFajtak
        {
            get { return m_NyomtatvanyFajtak; }
        }

        public short Sorrend
        {
            get
            {
                return (this.m_Sorrend);
            }

            set
            {
                // Also notifies KeresSzoveg, because the hint depends on m_Sorrend. The view is
                // re-sorted by sorrendCombo_SelectionChanged, not here.
                m_Sorrend = value;
                if ((this.PropertyChanged != null))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    this.PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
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
                if ((this.PropertyChanged != null))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
                }
            }
        }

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
        /// Walks every row in the view and keeps going after a failed call. mess is passed by ref
        /// to every call, so the error box shows whatever text the calls left in it. A row with an
        /// empty KapcsAzon syncs one entry keyed by NyomtTipAzon. Otherwise the KapcsAzon entry is
        /// synced, and the NyomtTipAzon entry is handled by dolg_tipus. Example: with dolg_tipus 1,
        /// Hozzarendelt true and no entries yet, the KapcsAzon entry gets code 0. The NyomtTipAzon
        /// entry, if present, gets code 2.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string mess = string.Empty;
            bool hiba = false;

            // Cleared before the loop, so the grid leaves edit mode even when some calls fail.
            Edital = false;
            foreach (EditableApehDolgNyomtRecord record in ApehDolgNyomtRecords)
            {
                if (string.IsNullOrWhiteSpace(record.KapcsAzon))
                {
                    ApehDolgNyomt apehdolgnyomt = new ApehDolgNyomt() { nyomtip_azon = record.NyomtTipAzon, dolg_kod = record.DolgKod, ev = record.Ev };
                    bool apehdolgnyomtexists = dbclient.ApehDolgNyomtExists(apehdolgnyomt);

                    // Code 2 when an entry exists but the row is not flagged, code 0 when the row
                    // is flagged but no entry exists. When both already agree, nothing is called.
                    if (apehdolgnyomtexists && !record.Hozzarendelt)
                    {
                        if (!dbclient.ApehDolgNyomtMuv(apehdolgnyomt, 2, ref mess))
                        {
                            hiba = true;
                        }
                    }
                    else if (!apehdolgnyomtexists && record.Hozzarendelt)
                    {
                        if (!dbclient.ApehDolgNyomtMuv(apehdolgnyomt, 0, ref mess))
                        {
                            hiba = true;
                        }
                    }
                }
                else
                {
                    ApehDolgNyomt apehdolgnyomt = new ApehDolgNyomt() { nyomtip_azon = record.KapcsAzon, dolg_kod = record.DolgKod, ev = record.Ev };
                    bool apehdolgnyomtexists = dbclient.ApehDolgNyomtExists(apehdolgnyomt);

                    if (apehdolgnyomtexists && !record.Hozzarendelt)
                    {
                        if (!dbclient.ApehDolgNyomtMuv(apehdolgnyomt, 2, ref mess))
                        {
                            hiba = true;
                        }
                    }
                    else if (!apehdolgnyomtexists && record.Hozzarendelt)
                    {
                        if (!dbclient.ApehDolgNyomtMuv(apehdolgnyomt, 0, ref mess))
                        {
                            hiba = true;
                        }
                    }

                    // For dolg_tipus 0, the NyomtTipAzon entry follows the same flag as the
                    // KapcsAzon entry. The two conditions below cannot both hold, so at most one
                    // call is made.
                    if (m_dolgozo.dolg_tipus == 0)
                    {
                        ApehDolgNyomt apehdolgnyomtsec = new ApehDolgNyomt() { nyomtip_azon = record.NyomtTipAzon, dolg_kod = record.DolgKod, ev = record.Ev };
                        bool apehdolgnyomtexistssec = dbclient.ApehDolgNyomtExists(apehdolgnyomtsec);

                        if (apehdolgnyomtexistssec && !record.Hozzarendelt)
                        {
                            if (!dbclient.ApehDolgNyomtMuv(apehdolgnyomtsec, 2, ref mess))
                            {
                                hiba = true;
                            }
                        }
                        if (!apehdolgnyomtexistssec && record.Hozzarendelt)
                        {
                            if (!dbclient.ApehDolgNyomtMuv(apehdolgnyomtsec, 0, ref mess))
                            {
                                hiba = true;
                            }
                        }
                    }
                    else
                    {
                        // For any other dolg_tipus, an existing NyomtTipAzon entry gets code 2
                        // whatever the flag is.
                        ApehDolgNyomt apehdolgnyomtsec = new ApehDolgNyomt() { nyomtip_azon = record.NyomtTipAzon, dolg_kod = record.DolgKod, ev = record.Ev };
                        bool apehdolgnyomtexistssec = dbclient.ApehDolgNyomtExists(apehdolgnyomtsec);
                        if (apehdolgnyomtexistssec)
                        {
                            if(!dbclient.ApehDolgNyomtMuv(apehdolgnyomtsec, 2, ref mess))
                            {
                                hiba = true;
                            }
                        }
                    }
                }

                // Every row is ended, including rows whose call failed. The grid is not reloaded
                // here, so it shows the edited flags.
                record.InEditMode = false;
                record.EndEdit();
            }
            if (!hiba)
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + mess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Calls CancelEdit on every row, and nothing is written to the database.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            Edital = false;
            foreach (EditableApehDolgNyomtRecord record in ApehDolgNyomtRecords)
            {
                record.InEditMode = false;
                record.CancelEdit();
            }
        }

        /// <summary>
        /// Rebuilds the list from the database for the current m_Ev, m_Fajta and m_DolgKod. It then
        /// takes the default view, sorts it and restores a current row. With aktrec null, or no row
        /// with the same NyomtTipAzon, the first row in sorted order becomes current. With an empty
        /// result there is no current row.
        /// </summary>
        private void LoadDataToGrid(EditableApehDolgNyomtRecord aktrec)
        {
            m_ApehDolgNyomts.Clear();

            List<ApehDolgNyomtAdat> ApehDolgNyomtList = dbclient.GetAllApehDolgNyomt(m_Ev, m_Fajta, m_DolgKod);

            foreach (var d in ApehDolgNyomtList)
            {
                EditableApehDolgNyomtRecord rec = new EditableApehDolgNyomtRecord(dbclient, d);
                m_ApehDolgNyomts.Add(rec);
            }

            // Assigning through the property raises the change notifications, so bindings pick up
            // the refreshed view and VanApehDolgNyomt.
            ApehDolgNyomtRecords = CollectionViewSource.GetDefaultView(m_ApehDolgNyomts);
            SetOrder();
            ApehDolgNyomtRecords.Refresh();                       

            if (aktrec == null)
                ApehDolgNyomtRecords.MoveCurrentToFirst();
            else
            {
                bool bTalalt = false;
                foreach (EditableApehDolgNyomtRecord rec in ApehDolgNyomtRecords)
                {
                    // Rows are matched by NyomtTipAzon, because the reload creates new record
                    // objects.
                    if (rec.NyomtTipAzon == aktrec.NyomtTipAzon)
                    {
                        ApehDolgNyomtRecords.MoveCurrentTo(rec);
                        bTalalt = true;
                        break;
                    }
                }
                if (!bTalalt) ApehDolgNyomtRecords.MoveCurrentToFirst();
            }            
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // CurrentItem is null when the list is empty. LoadDataToGrid then treats it like a
            // fresh load and moves to the first row.
            EditableApehDolgNyomtRecord aktualisrec = (EditableApehDolgNyomtRecord)this.m_ApehDolgNyomtsView.CurrentItem;
            LoadDataToGrid(aktualisrec);
        }

        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Re-sorts the view in place without reloading from the database.
            SetOrder();
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Jumps to the first row, in sorted order, whose field picked by Sorrend starts with the
            // typed text, ignoring case. An empty box leaves the current row unchanged. Substring is
            // capped at the name length so short names do not throw. A name shorter than the text
            // cannot match, because the compared strings then differ in length.
            string s = (sender as TextBox).Text;

            if (s != "")
            {
                foreach (EditableApehDolgNyomtRecord rec in ApehDolgNyomtRecords)
                {
                    string mezo = (m_Sorrend == 1 ? rec.KapcsoltMegnev : m_Sorrend == 2 ? rec.NyomtAnykNev : rec.NyomtTipAzon) ?? "";
                    // Example: typing "ab" matches "ABC", because "AB" equals "AB". It does not
                    // match "a", because "A" is compared with "AB".
                    if (mezo.Substring(0, Math.Min(s.Length, mezo.Length)).ToUpper() == s.ToUpper())
                    {
                        ApehDolgNyomtRecords.MoveCurrentTo(rec);
                        // Scrolls to the grid's SelectedItem, which relies on the grid following
                        // the view's current item.
                        ApehDolgNyomtDataGrid.ScrollIntoView(ApehDolgNyomtDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }

        private void fajtaCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A Fajta change reloads, and the first row becomes current.
            LoadDataToGrid(null);
        }

        /// <summary>
        /// Sorts by the field that Sorrend picks: 0 the form id, 1 the linked name, 2 the ANYK id.
        /// The search above looks in the same field, so it hits the first match in this order.
        /// </summary>
        private void SetOrder()
        {
            // Cleared first so that only one sort key applies. Without this, the earlier field
            // would still sort first.
            ApehDolgNyomtRecords.SortDescriptions.Clear();
            ApehDolgNyomtRecords.SortDescriptions.Add(new SortDescription(m_Sorrend == 1 ? "KapcsoltMegnev" : m_Sorrend == 2 ? "NyomtAnykNev" : "NyomtTipAzon", ListSortDirection.Ascending));                
        }

        private void comboBoxidoszak_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A year change reloads, and the first row becomes current.
            LoadDataToGrid(null);
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {            
            // Edital goes true before the loop, and every row gets BeginEdit so that
            // MegsemButton_Click can cancel the changes.
            Edital = true;
            foreach (EditableApehDolgNyomtRecord record in ApehDolgNyomtRecords)
            {
                record.InEditMode = true;
                record.BeginEdit();
            }            
        }

        /// <summary>
        /// Sets the flag on every row in the view. Nothing is written until TarolButton_Click, and
        /// edit mode is not checked here.
        /// </summary>
        private void MindKijelolButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (EditableApehDolgNyomtRecord rec in ApehDolgNyomtRecords)
            {                
                    rec.Hozzarendelt = true;               
            }
        }

        /// <summary>
        /// Clears the flag on every row in the view. As with MindKijelolButton_Click, only
        /// TarolButton_Click stores the change.
        /// </summary>
        private void MindVisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (EditableApehDolgNyomtRecord rec in ApehDolgNyomtRecords)
            {
                    rec.Hozzarendelt = false;
            }
        }
    }
}
