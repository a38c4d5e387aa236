/*
 * Provides a modal WPF dialog for editing one EditableDolgLetiltRecord, its
 * EditableDolgLetiltFelbontRecord rows and the LetiltJogosultAdat beneficiaries those rows and the
 * record refer to. The window is its own DataContext, so its state reaches the bindings only
 * through PropertyChanged. The record enters edit mode on open, is committed and reopened after
 * each successful store, and is rolled back when the window closes. Rows are loaded through
 * dbclient into a view sorted by FelbontSorrend, and are created, edited, deleted and reordered
 * through child popups and dbclient calls. Two embedded search controls act as drop-downs for two
 * fields and are hidden whenever another input gains focus or the application deactivates. Dispose
 * has to be called to detach the handlers hooked in the constructor and on Loaded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for LetiltasRogzitPopup.xaml
    /// </summary>
    public partial class LetiltasRogzitPopup : Window, INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The record being edited. The constructor calls BeginEdit on it, and both ways of closing
        /// shown here end in CancelEdit, so only values committed by TarolButton_Click survive.
        /// </summary>
        EditableDolgLetiltRecord m_DolgLetiltRecord;
        private string m_WindowTitle = "";
        /// <summary>
        /// Number of validation errors that bound controls currently report. Validation_Error
        /// changes it and Tarolhat reads it, and storing is allowed only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;
        private bool m_LetiltTipusPopupVisible = false;
        private wind_letilttipus letilttiptwind = null;
        private bool m_BehajtasiJutalekKozteruletJellegPopupVisible = false;
        private wind_kozterj kozterjwind = null;
        /// <summary>
        /// The windows hosting the two search text boxes. They are captured on Loaded so that
        /// Dispose can unhook their move and resize handlers.
        /// </summary>
        private Window wlt;
        private Window wkj;
        /// <summary>
        /// Backing list of rows. LetiltFelbontRecords is the default view over it, sorted by
        /// FelbontSorrend. Rows are added and removed through this list, while navigation and
        /// ordering go through the view.
        /// </summary>
        private ObservableCollection<EditableDolgLetiltFelbontRecord> m_LetiltFelbonts;
        private System.ComponentModel.ICollectionView m_LetiltFelbontsView = null;
        /// <summary>
        /// Beneficiaries offered to the row popups and to the fee beneficiary combo. Entries count
        /// as duplicates when JogosultNev and JogosultKozlemeny are both equal.
        /// </summary>
        private ObservableCollection<LetiltJogosultAdat> m_Jogosultak = null;
        /// <summary>
        /// Becomes true after the first successful store and is never reset here. It decides the
        /// cancel button's dialog result and feeds RogzithetTetelt.
        /// </summary>
        private bool m_VoltTarolva = false;

        public LetiltasRogzitPopup(berdataprovider DBClient, EditableDolgLetiltRecord letiltrecord)
        {
            InitializeComponent();
            // The window binds to its own properties, so each setter below has to raise
            // PropertyChanged for the UI to follow.
            this.DataContext = this;
            dbclient = DBClient;

            this.m_DolgLetiltRecord = letiltrecord;
            // Opens an edit session so the changes can be rolled back. TarolButton_Click commits
            // it and opens a new one after each save.
            this.m_DolgLetiltRecord.BeginEdit();
            // Closing without a dialog result, for example from the title bar, rolls back unsaved
            // edits. MegsemButton_Click cancels before it sets DialogResult, so this handler does
            // not cancel a second time.
            this.Closing += (s, e) => { if (this.DialogResult == null) this.DolgLetiltRecord.CancelEdit(); };

            m_LetiltFelbonts = new ObservableCollection<EditableDolgLetiltFelbontRecord>();
            m_Jogosultak = new ObservableCollection<LetiltJogosultAdat>();

            // Must run after m_LetiltFelbonts is created, because it clears and refills that list.
            // Passing null makes the first row current.
            LoadDataToGrid(letiltrecord.DolgKod, letiltrecord.DLetiltAzon, null);

            //a letilt felbontásában szereplő jogosultak alapból
            m_Jogosultak.Clear();
            // A new record has no stored rows yet, so only an existing record seeds the list from
            // its rows and then from its own fee beneficiary.
            if (!letiltrecord.UjDolgLetilt)
            {
                List <LetiltJogosultAdat> j = dbclient.GetLetiltFelbontJogosulForDolgLetilt(letiltrecord.DolgKod, letiltrecord.DLetiltAzon);
                foreach(LetiltJogosultAdat jog in j)
                {
                    m_Jogosultak.Add(jog);
                }

                BehajtasiJutalekJogosultAdd();
            }

            //egyéb korábban felvitt jogosultak
            List<LetiltJogosultAdat> jj = dbclient.GetBehajtasoJutalekJogosultForDolgLetilt(letiltrecord.DolgKod);
            // Adds each other beneficiary known for this DolgKod unless one with the same name and
            // kozlemeny is already present. The Contains check also skips an entry equal to one
            // already in the list.
            foreach (LetiltJogosultAdat jog in jj)
            {
                bool l = false;
                foreach (LetiltJogosultAdat per in m_Jogosultak)
                {
                    if(jog.JogosultNev == per.JogosultNev && jog.JogosultKozlemeny == per.JogosultKozlemeny)
                    {
                        l = true;
                    }
                }
                if (!l)
                {
                    if(!m_Jogosultak.Contains(jog))
                    {
                        m_Jogosultak.Add(jog);
                    }
                    
                }
            }

            // Embeds the LetiltTipus search control in its popup panel. A double click on its grid
            // picks the current row through LetiltTipusVisszaAd.
            letilttiptwind = new wind_letilttipus(dbclient);
            stLetiltTipus.Children.Add(letilttiptwind);

            letilttiptwind.LetiltTipusListDataGrid.MouseDoubleClick += LetiltTipusListDataGrid_MouseDoubleClick;

            // Embeds the kozterj search control the same way. A double click on its grid goes
            // through KozterJellegVisszaAd.
            kozterjwind = new wind_kozterj(dbclient);
            stKozter.Children.Add(kozterjwind);

            kozterjwind.KozterjListDataGrid.MouseDoubleClick += KozterjListDataGrid_MouseDoubleClick;

            // Window lookups wait until Loaded, when the text boxes are attached to a window.
            this.Loaded += LetiltasRogzitPopup_Loaded;

            //fókuszvesztés esetén bezárja az összes popupot
            System.Windows.Application.Current.Deactivated += Current_Deactivated;
        }

        /// <summary>
        /// Hides both drop-down popups when the application loses activation, so they are not left
        /// open over other windows.
        /// </summary>
        private void Current_Deactivated(object sender, EventArgs e)
        {
            //bezárja a popupokat ha fókuszt veszt az ablak
            OsszesPopupLetilt();
        }

        private void LetiltasRogzitPopup_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes at once so the hookup runs only one time, even if Loaded fires again.
            this.Loaded -= LetiltasRogzitPopup_Loaded;

            // GetWindow returns null when the box is not in a window, and the check below
            // tolerates that case.
            wlt = Window.GetWindow(tbLetiltTipus);
            if (null != wlt)
            {
                wlt.LocationChanged += wlt_LocationChanged;
                wlt.SizeChanged += wlt_SizeChanged;
            }

            wkj = Window.GetWindow(tbBehajtasiJutalekKozteruletJelleg);
            if (null != wkj)
            {
                wkj.LocationChanged += wkj_LocationChanged;
                wkj.SizeChanged += wkj_SizeChanged;
            }


        }

        /// <summary>
        /// A WPF Popup does not follow its placement target when the host window moves or resizes.
        /// Nudging HorizontalOffset by 0.01 and restoring it makes the popup recompute its
        /// position. The three handlers below use the same technique.
        /// </summary>
        void wlt_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double offset = popupLetiltTipus.HorizontalOffset;
            popupLetiltTipus.HorizontalOffset = offset + 0.01;
            popupLetiltTipus.HorizontalOffset = offset;
        }

        void wlt_LocationChanged(object sender, EventArgs e)
        {
            double offset = popupLetiltTipus.HorizontalOffset;
            popupLetiltTipus.HorizontalOffset = offset + 0.01;
            popupLetiltTipus.HorizontalOffset = offset;
        }

        void wkj_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double offset = popupBehajtasiJutalekKozteruletJelleg.HorizontalOffset;
            popupBehajtasiJutalekKozteruletJelleg.HorizontalOffset = offset + 0.01;
            popupBehajtasiJutalekKozteruletJelleg.HorizontalOffset = offset;
        }

        void wkj_LocationChanged(object sender, EventArgs e)
        {
            double offset = popupBehajtasiJutalekKozteruletJelleg.HorizontalOffset;
            popupBehajtasiJutalekKozteruletJelleg.HorizontalOffset = offset + 0.01;
            popupBehajtasiJutalekKozteruletJelleg.HorizontalOffset = offset;
        }


        #region Publikus tulajdonságok

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (null != PropertyChanged) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        /// <summary>
        /// Also notifies RogzithetTetelt, because that getter reads m_VoltTarolva.
        /// </summary>
        public bool VoltTarolva
        {
            get { return m_VoltTarolva; }
            set
            {
                m_VoltTarolva = value;
                if (null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("VoltTarolva"));
                    PropertyChanged(this, new PropertyChangedEventArgs("RogzithetTetelt"));
                }
            }
        }

        /// <summary>
        /// True once the record exists in the database, either stored in this window or loaded as
        /// an existing record. For example, a new record before its first store gives false ||
        /// false = false.
        /// </summary>
        public bool RogzithetTetelt
        {
            get { return (m_VoltTarolva || (!m_DolgLetiltRecord.UjDolgLetilt)); }
        }

        /// <summary>
        /// False while any validation error is pending. The Alt+T shortcut checks it as well.
        /// </summary>
        public bool Tarolhat
        {
            get { return (m_ErrorCount == 0); }
        }

        public EditableDolgLetiltRecord DolgLetiltRecord
        {
            get
            {
                return m_DolgLetiltRecord;
            }
            set
            {
                this.m_DolgLetiltRecord = value;
                if (null != PropertyChanged) PropertyChanged(this, new PropertyChangedEventArgs("DolgLetiltRecord"));
            }
        }

        /// <summary>
        /// A new view also notifies VanLetiltFelbont, which depends on the row count.
        /// </summary>
        public System.ComponentModel.ICollectionView LetiltFelbontRecords
        {
            get
            {
                return m_LetiltFelbontsView;
            }
            set
            {
                m_LetiltFelbontsView = value;
                if (null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("LetiltFelbontRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanLetiltFelbont"));
                }
            }
        }

        /// <summary>
        /// Reads the backing list rather than the view, so sorting does not affect it. Returns
        /// false while the list is null.
        /// </summary>
        public bool VanLetiltFelbont
        {
            get
            {
                if (null == m_LetiltFelbonts) return false;

                return (m_LetiltFelbonts.Count > 0);
            }
        }

        public ObservableCollection<LetiltJogosultAdat> Jogosultak
        {
            get
            {
                return m_Jogosultak;
            }
        }

        #endregion

        /// <summary>
        /// Rebuilds the rows from the database and restores the selection. aktrec names the row to
        /// keep current, matched by FelbontAzon. When aktrec is null or no longer present, the
        /// first row becomes current.
        /// </summary>
        private void LoadDataToGrid(int DolgKod, int LetiltAzon, EditableDolgLetiltFelbontRecord aktrec)
        {
            m_LetiltFelbonts.Clear();

            List<DolgLetiltFelbont> vanlet = dbclient.GetLetiltFelbontForDolgLetilt(DolgKod, LetiltAzon);
            foreach (DolgLetiltFelbont el in vanlet)
            {
                // Each database row is wrapped in an editable record that keeps a reference to
                // dbclient.
                EditableDolgLetiltFelbontRecord c = new EditableDolgLetiltFelbontRecord(dbclient, el);
                m_LetiltFelbonts.Add(c);
            }

            //Ezzel tudom rendezni a DataGridet
            LetiltFelbontRecords = System.Windows.Data.CollectionViewSource.GetDefaultView(m_LetiltFelbonts);
            // Sorting by FelbontSorrend ascending gives the row order that EloreButton_Click and
            // VisszaButton_Click change by rewriting FelbontSorrend. Refresh applies the sort at
            // once.
            LetiltFelbontRecords.SortDescriptions.Clear();
            LetiltFelbontRecords.SortDescriptions.Add(new System.ComponentModel.SortDescription("FelbontSorrend", ListSortDirection.Ascending));
            LetiltFelbontRecords.Refresh();

            if (null == aktrec) LetiltFelbontRecords.MoveCurrentToFirst();
            else
            {
                //Aktuális rekord meghagyása
                bool lv = false;
                foreach (EditableDolgLetiltFelbontRecord l in LetiltFelbontRecords)
                {
                    if (l.FelbontAzon == aktrec.FelbontAzon)
                    {
                        LetiltFelbontRecords.MoveCurrentTo(l);
                        lv = true;
                        break;
                    }
                }
                if (!lv) LetiltFelbontRecords.MoveCurrentToFirst();
            }

        }


        /// <summary>
        /// Check the current errors in all controls
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each Added error raises the count and each Removed error lowers it, so the count
            // returns to zero only when every reported error has cleared.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
            else m_ErrorCount--;
            // Tarolhat depends on the count, so it is notified again after each change.
            if (null != PropertyChanged) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }


        /// <summary>
        /// Converts the fee address with CimXmlbe, then stores the record: insert with mode 0 while
        /// UjDolgLetilt is true, otherwise update with mode 1. On success a new record takes the id
        /// returned in DLetiltAzon, so later stores are updates and new rows can refer to that id.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string errMsg = String.Empty;
            int DLetiltAzon = 0;

            //Behajtási jutalék címe xml-be
            m_DolgLetiltRecord.Record.bj_cim = dbclient.CimXmlbe(m_DolgLetiltRecord.BehajtasiJutalekCim);

            //Ha új a rekord akkor berporzsolja azonosítóba a dletilt_azon-t
            if (!dbclient.DolgLetiltMuv(m_DolgLetiltRecord.Record, (m_DolgLetiltRecord.UjDolgLetilt ? ((Int16)0) : ((Int16)1)), ref DLetiltAzon, ref errMsg))
            {
                // On failure the window state does not change and the edit session stays open, so
                // the user can correct the data and retry.
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + errMsg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                if (m_DolgLetiltRecord.UjDolgLetilt)
                {
                    m_DolgLetiltRecord.Record.dletilt_azon = DLetiltAzon;
                    m_DolgLetiltRecord.UjDolgLetilt = false;
                }

                // Adds the record's fee beneficiary to Jogosultak, so row popups opened after this
                // store can offer it.
                BehajtasiJutalekJogosultAdd();

                // EndEdit commits the stored values and BeginEdit starts a new session, so a later
                // CancelEdit rolls back only changes made after this store.
                DolgLetiltRecord.EndEdit();
                DolgLetiltRecord.BeginEdit();

                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                // Also raises RogzithetTetelt through the setter.
                VoltTarolva = true;

            }

        }

        /// <summary>
        /// Asks up to four confirmations in this order: leaving without storing, leaving with no
        /// rows, a MaximumSzazalek of 0, and an AranySzazalek of 0. Each check runs only if every
        /// earlier one passed, and any Cancel keeps the window open.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            bool valoszinut = true;

            if (!m_VoltTarolva)
            {
                if (MessageBox.Show("Biztosan tárolás nélkül szeretne kilépni?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                {
                    valoszinut = false;
                }
            }

            if (valoszinut)
            {
                if (m_LetiltFelbonts.Count == 0)
                {
                    if (MessageBox.Show("A letiltáshoz nem rögzített egyetlen letiltás sort sem. Hiányoznak a letiltás számolásához szükséges adatok, így a letiltás összegének kiszámolása nem lehetséges" + Environment.NewLine + "Biztosan a tétel sorok rögzítése nélkül szeretne kilépni?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                    {
                        valoszinut = false;
                    }
                }
            }

            if (valoszinut)
            {
                if (m_DolgLetiltRecord.MaximumSzazalek == 0)
                {
                    if (MessageBox.Show("Az Ön által megadott maximálisan vonható százalék 0. Ebben az esetben a letiltás nem kerül levonásra." + Environment.NewLine + " Kérem nézze meg a végrehajtói határozatot, s az ott szererplő maximálisan vonható százalékot adja meg." + Environment.NewLine + "Kérdés esetén kérjük olvassa el a felhasználói kézikönyv vonatkozó részét illetve tekintse meg a letiltásról szóló oktató videónkat." + Environment.NewLine + " Biztosan szeretne kilépni?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                    {
                        valoszinut = false;
                    }
                }

            }

            if (valoszinut)
            {
                if (m_DolgLetiltRecord.AranySzazalek == 0)
                {
                    if (MessageBox.Show("Az Ön által megadott arányosítása mértéke 0. Ebben az esetben a letiltás nem kerül levonásra. Ha egyidejűleg csak egy letiltást szeretne levonni akkor az arányosítás mértékének 100%-ot kell megadni. Párhuzamosan vonandó letiltások mértékének összegének 100%-nak kell lenni." + Environment.NewLine + "Kérdés esetén kérjük olvassa el a felhasználói kézikönyv vonatkozó részét illetve tekintse meg a letiltásról szóló oktató videónkat." + Environment.NewLine + "Biztosan szeretne kilépni?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                    {
                        valoszinut = false;
                    }
                }

            }



            if (valoszinut)
            {
                // Rolls back changes made since the last store. DialogResult is true if anything
                // was stored while this window was open and false otherwise; setting it closes the
                // window.
                this.DolgLetiltRecord.CancelEdit();
                if (m_VoltTarolva)
                {
                    this.DialogResult = true;
                }
                else
                {
                    this.DialogResult = false;
                }
            }
        }

        /// <summary>
        /// While Alt is held, WPF reports the letter in SystemKey rather than Key. Each shortcut
        /// raises the button's Click event only when that button is enabled, except the store
        /// shortcut, which checks Tarolhat instead.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T: //Tárolás gomb Alt + T billentyűkombinációra
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    case Key.J: //Új letiltás felbontás Alt + J billentyűkombinációra
                        if (UjLetiltFelbontButton.IsEnabled) UjLetiltFelbontButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjLetiltFelbontButton));
                        break;
                    case Key.M: //Módosítás gomb Alt + M billentyűkombinációra
                        if (ModositButton.IsEnabled) ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModositButton));
                        break;
                    case Key.R: //Törlés gomb Alt + R billentyűkombinációra
                        if (TorolButton.IsEnabled) TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
                        break;
                    case Key.B: //Mégsem, kilépés gomb Alt + B billentyűkombinációra
                        if (MegsemButton.IsEnabled) MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        break;
                    default:
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Lets the window be dragged by pressing the left button on any area that does not
            // handle the event itself.
            this.MouseLeftButtonDown += (delegate { DragMove(); });
        }

        /// <summary>
        /// The equality check avoids raising PropertyChanged when the value stays the same.
        /// </summary>
        public bool LetiltTipusPopupVisible
        {
            get { return m_LetiltTipusPopupVisible; }
            set
            {
                if (m_LetiltTipusPopupVisible == value) return;
                m_LetiltTipusPopupVisible = value;
                if (null != PropertyChanged) PropertyChanged(this, new PropertyChangedEventArgs("LetiltTipusPopupVisible"));
            }
        }

        /// <summary>
        /// Copies the LetiltKod of the search grid's current row into the record and hides the
        /// popup. With no view or no current row, nothing changes and the popup stays open.
        /// </summary>
        private void LetiltTipusVisszaAd()
        {
            if (null != letilttiptwind.LetiltTipusRecords)
            {
                if (null != letilttiptwind.LetiltTipusRecords.CurrentItem)
                {
                    m_DolgLetiltRecord.LetiltTipus = ((EditableLetiltTipusRecord)letilttiptwind.LetiltTipusRecords.CurrentItem).LetiltKod;
                    LetiltTipusPopupVisible = false;
                }
            }
        }

        private void LetiltTipusListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            LetiltTipusVisszaAd();
        }

        /// <summary>
        /// Opening this popup first hides the other one. The search starts from the type name
        /// already in the record.
        /// </summary>
        private void tbLetiltTipus_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            letilttiptwind.Keresett = DolgLetiltRecord.LetiltTipusNev;
            LetiltTipusPopupVisible = true;
        }

        /// <summary>
        /// The null checks cover TextChanged firing during construction, before letilttiptwind or
        /// the record has been assigned.
        /// </summary>
        private void tbLetiltTipus_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (null != letilttiptwind && null != m_DolgLetiltRecord)
            {
                letilttiptwind.Keresett = m_DolgLetiltRecord.LetiltTipusNev;
            }
        }

        /// <summary>
        /// Enter and Tab accept the current search row only when the text is not blank. The event
        /// is not marked handled, so Tab still moves focus. Escape only hides the popup.
        /// </summary>
        private void tbLetiltTipus_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgLetiltRecord.LetiltTipusNev)) LetiltTipusVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    LetiltTipusPopupVisible = false;
                }
            }
        }

        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            LetiltTipusVisszaAd();
        }

        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            LetiltTipusPopupVisible = false;
        }

        /// <summary>
        /// Attached to the other inputs so that focusing any of them hides both drop-downs.
        /// </summary>
        private void NoPopupGotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void OsszesPopupLetilt()
        {
            LetiltTipusPopupVisible = false;
            BehajtasiJutalekKozteruletJellegPopupVisible = false;
        }

        #region IDisposable Members

        bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Detaches every handler that links this window to longer-lived objects, above all
        /// Application.Current.Deactivated, which would otherwise keep the window reachable after
        /// it closes. The disposed flag turns a second call into a no-op.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed) return;
            if (disposing)
            {
            }
            if (null != wlt)
            {
                wlt.LocationChanged -= wlt_LocationChanged;
                wlt.SizeChanged -= wlt_SizeChanged;
            }

            // Each embedded control has its grid handler detached before it is released and
            // removed from its panel.
            letilttiptwind.LetiltTipusListDataGrid.MouseDoubleClick -= LetiltTipusListDataGrid_MouseDoubleClick;
            letilttiptwind = null;
            stLetiltTipus.Children.Clear();

            if (null != wkj)
            {
                wkj.LocationChanged -= wkj_LocationChanged;
                wkj.SizeChanged -= wkj_SizeChanged;
            }
            kozterjwind.KozterjListDataGrid.MouseDoubleClick -= KozterjListDataGrid_MouseDoubleClick;
            kozterjwind = null;
            stKozter.Children.Clear();

            // Clears all subscribers, including the bindings.
            PropertyChanged = null;

            System.Windows.Application.Current.Deactivated -= Current_Deactivated;
            disposed = true;
        }

        #endregion

        public bool BehajtasiJutalekKozteruletJellegPopupVisible
        {
            get { return m_BehajtasiJutalekKozteruletJellegPopupVisible; }
            set
            {
                if (m_BehajtasiJutalekKozteruletJellegPopupVisible == value) return;
                m_BehajtasiJutalekKozteruletJellegPopupVisible = value;
                if (null != PropertyChanged) PropertyChanged(this, new PropertyChangedEventArgs("BehajtasiJutalekKozteruletJellegPopupVisible"));
            }
        }

        /// <summary>
        /// Writes the KozterMegnev text of the current row, not a code, into
        /// BehajtasiJutalekKozteruletJelleg and hides the popup. With no current row the popup
        /// stays open.
        /// </summary>
        private void KozterJellegVisszaAd()
        {
            if (null != kozterjwind.KozterjRecords)
            {
                if (null != kozterjwind.KozterjRecords.CurrentItem)
                {
                    m_DolgLetiltRecord.BehajtasiJutalekKozteruletJelleg = ((EditableKozterjRecord)kozterjwind.KozterjRecords.CurrentItem).KozterMegnev;
                    BehajtasiJutalekKozteruletJellegPopupVisible = false;
                }
            }
        }

        private void KozterjListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            KozterJellegVisszaAd();
        }

        private void btnPopupKK_Click(object sender, RoutedEventArgs e)
        {
            KozterJellegVisszaAd();
        }

        private void btnPopupKC_Click(object sender, RoutedEventArgs e)
        {
            BehajtasiJutalekKozteruletJellegPopupVisible = false;
        }


        /// <summary>
        /// Unlike the LetiltTipus box, this handler does not seed the search text. The search
        /// follows the field only through TextChanged.
        /// </summary>
        private void tbBehajtasiJutalekKozteruletJelleg_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            BehajtasiJutalekKozteruletJellegPopupVisible = true;
        }

        private void tbBehajtasiJutalekKozteruletJelleg_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (null != kozterjwind)
            {
                kozterjwind.Keresett = m_DolgLetiltRecord.BehajtasiJutalekKozteruletJelleg;
            }
        }

        /// <summary>
        /// Follows the same key rules as tbLetiltTipus_PreviewKeyDown, applied to the other popup.
        /// </summary>
        private void tbBehajtasiJutalekKozteruletJelleg_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgLetiltRecord.BehajtasiJutalekKozteruletJelleg)) KozterJellegVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    BehajtasiJutalekKozteruletJellegPopupVisible = false;
                }
            }
        }


        /// <summary>
        /// Opens the row popup for the current row and passes the shared Jogosultak list.
        /// UjDolgLetiltFelbont is set to false so DolgLetiltFelbontPopup_Closed does not add this
        /// row to the list again.
        /// </summary>
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (null != (EditableDolgLetiltFelbontRecord)LetiltFelbontRecords.CurrentItem)
            {
                DolgLetiltFelbontPopup DLetiltFelbont_Popup = new DolgLetiltFelbontPopup(dbclient, (EditableDolgLetiltFelbontRecord)LetiltFelbontRecords.CurrentItem, m_Jogosultak);
                DLetiltFelbont_Popup.LetiltFelbontRecord.UjDolgLetiltFelbont = false;
                DLetiltFelbont_Popup.Owner = this;
                DLetiltFelbont_Popup.WindowTitle = "Letiltás felbontása";

                DLetiltFelbont_Popup.Closed += DolgLetiltFelbontPopup_Closed;
                // ShowDialog blocks until the popup closes, and the Closed handler runs before it
                // returns.
                DLetiltFelbont_Popup.ShowDialog();
            }
        }

        /// <summary>
        /// A row is deleted only after three steps succeed: DolgLetiltFelbontTorolheto must allow
        /// it, the user must confirm, and DolgLetiltFelbontMuv with mode 2 must return true. Only
        /// then is the row removed from the list.
        /// </summary>
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (null != (EditableDolgLetiltFelbontRecord)LetiltFelbontRecords.CurrentItem)
            {
                EditableDolgLetiltFelbontRecord entity = (EditableDolgLetiltFelbontRecord)LetiltFelbontRecords.CurrentItem;

                if (!dbclient.DolgLetiltFelbontTorolheto(entity.FelbontAzon))
                {
                    MessageBox.Show("A letiltás sor már nem törölhető, vannak hozzá kapcsolódó adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    if (MessageBox.Show("Biztosan törölni szeretné a letiltás sort?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                    {
                        string errMsg = String.Empty;
                        if (dbclient.DolgLetiltFelbontMuv(entity.Record, 2, ref errMsg))
                        {
                            // Removing the row from the backing list updates the view too.
                            // VanLetiltFelbont is notified again because the count changed.
                            m_LetiltFelbonts.Remove(entity);
                            if (null != PropertyChanged)
                            {
                                PropertyChanged(this, new PropertyChangedEventArgs("LetiltFelbontRecords"));
                                PropertyChanged(this, new PropertyChangedEventArgs("VanLetiltFelbont"));
                            }
                        }
                        else
                        {
                            MessageBox.Show("Hiba történt a törlés közben!" + Environment.NewLine + errMsg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        }

                    }
                }
            }
        }


        private void UjLetiltFelbontButton_Click(object sender, RoutedEventArgs e)
        {
            // Builds a new row tied to the record's DolgKod and DLetiltAzon and opens it with the
            // shared Jogosultak list. Setting the owner keeps the popup over this window.
            DolgLetiltFelbontPopup DLetiltFelbont_Popup = new DolgLetiltFelbontPopup(dbclient, new EditableDolgLetiltFelbontRecord(dbclient, m_DolgLetiltRecord.DolgKod, m_DolgLetiltRecord.DLetiltAzon), m_Jogosultak);
            DLetiltFelbont_Popup.LetiltFelbontRecord.UjDolgLetiltFelbont = true;
            DLetiltFelbont_Popup.LetiltFelbontRecord.DolgLetiltAzon = m_DolgLetiltRecord.DLetiltAzon;
            DLetiltFelbont_Popup.LetiltFelbontRecord.DolgKod = m_DolgLetiltRecord.DolgKod;
            DLetiltFelbont_Popup.Owner = this;
            DLetiltFelbont_Popup.WindowTitle = "Letiltás felbontása";

            DLetiltFelbont_Popup.Closed += DolgLetiltFelbontPopup_Closed;
            DLetiltFelbont_Popup.ShowDialog();

        }

        /// <summary>
        /// Runs for both new and edited rows. A new row is added, made current and has its
        /// beneficiary added to Jogosultak only when its popup returned DialogResult true. Each
        /// popup is unsubscribed here and disposed if it implements IDisposable, whatever its
        /// result.
        /// </summary>
        private void DolgLetiltFelbontPopup_Closed(object sender, System.EventArgs e)
        {
            DolgLetiltFelbontPopup popup = sender as DolgLetiltFelbontPopup;
            if (null != popup)
            {
                popup.Closed -= DolgLetiltFelbontPopup_Closed;
                if (popup.DialogResult.HasValue && popup.DialogResult.Value)
                {
                    if (popup.LetiltFelbontRecord.UjDolgLetiltFelbont)
                    {
                        m_LetiltFelbonts.Add(popup.LetiltFelbontRecord);
                        LetiltFelbontRecords.MoveCurrentTo(popup.LetiltFelbontRecord);

                        JogosultAdd(popup.LetiltFelbontRecord);

                        if (null != PropertyChanged)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("LetiltFelbontRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanLetiltFelbont"));
                        }
                    }
                }
                if (popup is IDisposable)
                {
                    (popup as IDisposable).Dispose();
                }
            }
        }


        /// <summary>
        /// Adds the record's own fee beneficiary unless an entry with the same name and kozlemeny
        /// already exists, and does nothing when BehajtasiJutalekJogosult is null.
        /// JogosultNevKozlemeny joins name and kozlemeny with " - ", so A and B give "A - B".
        /// JogosultCombo_LostFocus matches against that text.
        /// </summary>
        private void BehajtasiJutalekJogosultAdd()
        {
            if (null != m_DolgLetiltRecord.BehajtasiJutalekJogosult)
            {
                bool voltilyen = false;
                foreach (LetiltJogosultAdat j in m_Jogosultak)
                {
                    if (j.JogosultNev == m_DolgLetiltRecord.BehajtasiJutalekJogosult && j.JogosultKozlemeny == m_DolgLetiltRecord.BehajtasiJutalekKozlemeny)
                    {
                        voltilyen = true;
                    }
                }

                if (!voltilyen)
                {
                    LetiltJogosultAdat ljtemp = new LetiltJogosultAdat()
                    {
                        JogosultNev = m_DolgLetiltRecord.BehajtasiJutalekJogosult,
                        JogosultCim = m_DolgLetiltRecord.BehajtasiJutalekCim,
                        JogosultSzamla = m_DolgLetiltRecord.BehajtasiJutalekSzamla,
                        JogosultKozlemeny = m_DolgLetiltRecord.BehajtasiJutalekKozlemeny,
                        JogosultNevKozlemeny = m_DolgLetiltRecord.BehajtasiJutalekJogosult + " - " + m_DolgLetiltRecord.BehajtasiJutalekKozlemeny
                    };
                    m_Jogosultak.Add(ljtemp);
                }
                if (null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Jogosultak"));
                }
            }
        }

        /// <summary>
        /// Applies the same rule as BehajtasiJutalekJogosultAdd, using the row's Jogosult,
        /// JogosultCim, JogosultSzamlaszama and Kozlemeny.
        /// </summary>
        private void JogosultAdd(EditableDolgLetiltFelbontRecord fbrecord)
        {
            if (null != fbrecord.Jogosult)
            {
                bool voltilyen = false;
                foreach(LetiltJogosultAdat j in m_Jogosultak)
                {
                    if(j.JogosultNev == fbrecord.Jogosult && j.JogosultKozlemeny == fbrecord.Kozlemeny)
                    {
                        voltilyen = true;
                    }
                }

                if (!voltilyen)
                {
                    LetiltJogosultAdat jrect = new LetiltJogosultAdat()
                    {
                        JogosultNev = fbrecord.Jogosult,
                        JogosultCim = fbrecord.JogosultCim,
                        JogosultSzamla = fbrecord.JogosultSzamlaszama,
                        JogosultKozlemeny = fbrecord.Kozlemeny,
                        JogosultNevKozlemeny = fbrecord.Jogosult + " - " + fbrecord.Kozlemeny
                    };
                    m_Jogosultak.Add(jrect);
                }
                if(null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Jogosultak"));
                }
            }
            
        }

        /// <summary>
        /// Makes sure a grid with rows always has a current row, so the modify, delete and reorder
        /// buttons have a target.
        /// </summary>
        private void LetiltFelbontDataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();

            if (!LetiltFelbontRecords.IsEmpty)
            {
                if (null == LetiltFelbontRecords.CurrentItem)
                {
                    LetiltFelbontRecords.MoveCurrentToFirst();
                }
            }
        }

        /// <summary>
        /// Moves the current row up one place by setting its FelbontSorrend to the midpoint of the
        /// two rows above it, using 0 when only one row is above. For example, with orders 1, 2, 3
        /// and row 3 current, the result is (2+1)/2 = 1.5; with row 2 current it is (1+0)/2 = 0.5,
        /// so that row becomes first. The first row does not move.
        /// </summary>
        private void EloreButton_Click(object sender, RoutedEventArgs e)
        {
            decimal elsosor = 0;
            decimal masodiksor = 0;

            if (m_LetiltFelbontsView.CurrentItem != null)
            {
                EditableDolgLetiltFelbontRecord alap = (EditableDolgLetiltFelbontRecord)m_LetiltFelbontsView.CurrentItem;

                if (!m_LetiltFelbontsView.IsCurrentBeforeFirst)
                {
                    m_LetiltFelbontsView.MoveCurrentToPrevious();
                    if (!m_LetiltFelbontsView.IsCurrentBeforeFirst)
                    {
                        elsosor = ((EditableDolgLetiltFelbontRecord)m_LetiltFelbontsView.CurrentItem).FelbontSorrend;
                        m_LetiltFelbontsView.MoveCurrentToPrevious();
                        if (!m_LetiltFelbontsView.IsCurrentBeforeFirst)
                        {
                            masodiksor = ((EditableDolgLetiltFelbontRecord)m_LetiltFelbontsView.CurrentItem).FelbontSorrend;
                        }
                        alap.FelbontSorrend = (elsosor + masodiksor) / 2;
                        String errMsg = String.Empty;
                        // Stores the new order through update mode 1.
                        dbclient.DolgLetiltFelbontMuv(alap.Record, 1, ref errMsg);
                    }
                }
                // Reselects the moved row, because the probing above moved the current position,
                // then re-sorts the view.
                m_LetiltFelbontsView.MoveCurrentTo(alap);
                m_LetiltFelbontsView.Refresh();
            }
        }

        /// <summary>
        /// Works like EloreButton_Click but downward, using the two rows below, with the second
        /// value set to the lower row's order plus 1 when only one row is below. For example, with
        /// orders 1, 2, 3 and row 1 current, the result is (2+3)/2 = 2.5; with row 2 current it is
        /// (3+4)/2 = 3.5. The last row does not move.
        /// </summary>
        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            decimal elsosor = 0;
            decimal masodiksor = 0;

            if (m_LetiltFelbontsView.CurrentItem != null)
            {
                EditableDolgLetiltFelbontRecord alap = (EditableDolgLetiltFelbontRecord)m_LetiltFelbontsView.CurrentItem;

                if (!m_LetiltFelbontsView.IsCurrentAfterLast)
                {
                    m_LetiltFelbontsView.MoveCurrentToNext();
                    if (!m_LetiltFelbontsView.IsCurrentAfterLast)
                    {
                        elsosor = ((EditableDolgLetiltFelbontRecord)m_LetiltFelbontsView.CurrentItem).FelbontSorrend;
                        m_LetiltFelbontsView.MoveCurrentToNext();
                        if (!m_LetiltFelbontsView.IsCurrentAfterLast)
                        {
                            masodiksor = ((EditableDolgLetiltFelbontRecord)m_LetiltFelbontsView.CurrentItem).FelbontSorrend;
                        }
                        else
                        {
                            masodiksor = elsosor + 1;
                        }
                        alap.FelbontSorrend = (elsosor + masodiksor) / 2;
                        String errMsg = String.Empty;
                        dbclient.DolgLetiltFelbontMuv(alap.Record, 1, ref errMsg);
                    }
                }
                m_LetiltFelbontsView.MoveCurrentTo(alap);
                m_LetiltFelbontsView.Refresh();
            }
        }

        /// <summary>
        /// Resolves the typed combo text to a beneficiary by a case-insensitive prefix match on
        /// JogosultNevKozlemeny, then copies that entry's name, address, account and kozlemeny into
        /// the fee fields. The loop does not stop at the first match, so the last match wins: "ab"
        /// matches "Abc - 1" and then "ABD - 2", ending on the second. Text longer than an entry
        /// never matches that entry.
        /// </summary>
        private void JogosultCombo_LostFocus(object sender, RoutedEventArgs e)
        {
            if (null != m_Jogosultak)
            {
                string tobbe = (sender as ComboBox).Text;
                if (!string.IsNullOrWhiteSpace(tobbe))
                {
                    foreach(LetiltJogosultAdat jog in m_Jogosultak)
                    {
                        if(jog.JogosultNevKozlemeny.Substring(0, Math.Min(tobbe.Length, jog.JogosultNevKozlemeny.Length)).ToUpper() == tobbe.ToUpper())
                        {
                            m_DolgLetiltRecord.BehajtasiJutalekJogosult = jog.JogosultNev;
                            m_DolgLetiltRecord.BehajtasiJutalekCim = jog.JogosultCim;
                            m_DolgLetiltRecord.BehajtasiJutalekSzamla = jog.JogosultSzamla;
                            m_DolgLetiltRecord.BehajtasiJutalekKozlemeny = jog.JogosultKozlemeny;
                        }
                    }

                    
                }
            }
        }

        /// <summary>
        /// Opens the limit popup modally for this record's DolgKod and DLetiltAzon. Nothing here
        /// reads the popup's result.
        /// </summary>
        private void KorlatButton_Click(object sender, RoutedEventArgs e)
        {
            DolgLetiltKorlatPopup DLetiltKorlat_Popup = new DolgLetiltKorlatPopup(dbclient, m_DolgLetiltRecord.DolgKod, m_DolgLetiltRecord.DLetiltAzon);
            DLetiltKorlat_Popup.Owner = this;
            DLetiltKorlat_Popup.WindowTitle = "Korlátozás nélkül végrehajtás alá vonható jövedelem figyelmen kívül hagyása";
            DLetiltKorlat_Popup.ShowDialog();
        }

    }
}
