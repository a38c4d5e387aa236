/*
 * Shows the Besznyelv records belonging to one Dolgkod in a grid and lets the user add, modify,
 * delete, refresh, store or cancel them through buttons or Alt shortcuts. Each row is an
 * EditableBesznyelvRecord built from what berdataprovider returns, and XAML binds to this
 * control's properties through DataContext = this. Storing and deleting go through
 * DolgBesznyelvkMuv and then rebuild the list with LoadDataToGrid, which tries to reselect the
 * previous row by nyelv_azon. A popup hosting a wind_nyelv list writes the picked NyelvAzon into
 * the current record. Validation errors are counted to gate storing, and Dispose unhooks window,
 * application and child events.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_besznyelv.xaml
    /// </summary>
    public partial class wind_besznyelv : UserControl, INotifyPropertyChanged, IDisposable
    {
        #region [ Privát változók... ]
        /// <summary>
        /// Backing list for the grid. LoadDataToGrid clears and refills it in place, so the same
        /// instance stays the source of the default view.
        /// </summary>
        private ObservableCollection<EditableBesznyelvRecord> m_Besznyelvs;
        /// <summary>
        /// Default view over m_Besznyelvs. Its CurrentItem decides which row the modify, delete and
        /// refresh buttons act on.
        /// </summary>
        private ICollectionView m_BesznyelvsView = null;
        /// <summary>
        /// Fixed at construction. It is the key for GetBesznyelvForDolg and for every new
        /// EditableBesznyelvRecord.
        /// </summary>
        private int m_Dolgkod = 0;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Net count of validation errors. Tarolhat is true only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private bool m_NyelvPopupVisible = false;
        /// <summary>
        /// Window hosting the control, captured on the first Loaded. If it is null, the reposition
        /// handlers are never attached.
        /// </summary>
        private Window wny;
        /// <summary>
        /// Child list shown inside the popup. Its current item supplies the value that
        /// NyelvVisszaAd copies.
        /// </summary>
        private wind_nyelv nyelvwind = null;
        /// <summary>
        /// Record shown in the edit fields. It can be a new, unsaved record that is not in
        /// m_Besznyelvs.
        /// </summary>
        private EditableBesznyelvRecord m_BesznyelvRecord = null;
        /// <summary>
        /// Makes Dispose run its body only once.
        /// </summary>
        private bool disposed = false;
        #endregion


        #region [ Event handlerek és kapcsolódó dolgok ]
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region [ Konstruktor ]
        /// <summary>
        /// The order matters: InitializeComponent must run before stBesznyelv is touched, and
        /// dbclient and m_Besznyelvs must be set before nyelvwind is created and LoadDataToGrid
        /// clears and fills the list. Data is loaded synchronously in the constructor.
        /// </summary>
        public wind_besznyelv(berdataprovider DBClient, int Dolgkod)
        {
            InitializeComponent();
            //Ez kell ahhoz, hogy a "{Binding .." utasítás elsüljön.
            this.DataContext = this;
            dbclient = DBClient;
            nyelvwind = new wind_nyelv(dbclient);
            m_Besznyelvs = new ObservableCollection<EditableBesznyelvRecord>();
            m_Dolgkod = Dolgkod;
            LoadDataToGrid(Dolgkod, null);
            stBesznyelv.Children.Add(nyelvwind);
            nyelvwind.NyelvListDataGrid.MouseDoubleClick += NyelvListDataGrid_MouseDoubleClick;
            this.Loaded += wind_besznyelv_Loaded;
            // The application-level subscription closes the popup when the app loses activation.
            // It keeps this control referenced from App until Dispose removes it.
            App.Current.Deactivated += Current_Deactivated;
        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }
        #endregion

        #region [ Eseménykezelő rutinok (+ bináris metódusok)... ]
        private void wind_besznyelv_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes the window hookup happen once, even if Loaded fires again later.
            this.Loaded -= wind_besznyelv_Loaded;
            //Az ablakból elkapjuk a LocationChanged és SizeChanged eseményt, mert a Popup nem mindig "mozog" az ablakkal...
            wny = Window.GetWindow(tbNyelv);

            // GetWindow returns null when tbNyelv is not inside a Window, so the handlers are
            // attached only when a host exists.
            if (wny != null)
            {
                wny.LocationChanged += wny_LocationChanged;
                wny.SizeChanged += wny_SizeChanged;
            }
        }

        /// <summary>
        /// Setting HorizontalOffset to a different value makes the Popup recompute its position.
        /// Restoring the old value right after leaves the net offset unchanged.
        /// </summary>
        private void wny_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double offset = popupNyelv.HorizontalOffset;
            popupNyelv.HorizontalOffset = offset + 0.01;
            popupNyelv.HorizontalOffset = offset;
        }

        /// <summary>
        /// Uses the same offset nudge as wny_SizeChanged, here triggered by the window moving.
        /// </summary>
        private void wny_LocationChanged(object sender, EventArgs e)
        {
            double offset = popupNyelv.HorizontalOffset;
            popupNyelv.HorizontalOffset = offset + 0.01;
            popupNyelv.HorizontalOffset = offset;
        }

        #endregion

        #region [ Saját, publikus property-k ]
        /// <summary>
        /// VanBesznyelv has no setter, so raising its notification here is how bindings see its new
        /// value after a reload. The notifications fire on every assignment, even when
        /// GetDefaultView hands back the same view instance.
        /// </summary>
        public ICollectionView BesznyelvRecords
        {
            get { return m_BesznyelvsView; }

            set
            {
                m_BesznyelvsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BesznyelvRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanBesznyelv"));
                    PropertyChanged(this, new PropertyChangedEventArgs("BesznyelvRecord"));
                }
            }
        }


        /// <summary>
        /// Assigning the same reference again raises no notification.
        /// </summary>
        public EditableBesznyelvRecord BesznyelvRecord
        {
            get { return m_BesznyelvRecord; }

            set
            {
                if (m_BesznyelvRecord == value) return;
                m_BesznyelvRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BesznyelvRecord"));
                }
            }
        }

        /// <summary>
        /// Derived from the list count, so it refreshes only when the BesznyelvRecords setter
        /// announces it.
        /// </summary>
        public bool VanBesznyelv
        {
            get
            {
                if (m_Besznyelvs == null) return false;
                return (m_Besznyelvs.Count > 0);
            }
        }

        /// <summary>
        /// Its change notification is raised from Validation_Error.
        /// </summary>
        public bool Tarolhat
        {
            get { return m_ErrorCount==0; }
        }
        #endregion

        #region [ DataGrid és alatta levő gombok dolgai... ]
        /// <summary>
        /// Reads the view's CurrentItem rather than the event arguments. If the view has no current
        /// item, BesznyelvRecord becomes null.
        /// </summary>
        private void BesznyelvDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BesznyelvRecord = (EditableBesznyelvRecord)BesznyelvRecords.CurrentItem;
        }

        /// <summary>
        /// The new record is not added to m_Besznyelvs and appears in the grid only after a
        /// successful store and reload. UjBesznyelv = true makes TarolButton_Click pass
        /// MuvType.Rogzites.
        /// </summary>
        private void UjBesznyelvButton_Click(object sender, RoutedEventArgs e)
        {
            BesznyelvRecord = new EditableBesznyelvRecord(dbclient, m_Dolgkod);
            BesznyelvRecord.UjBesznyelv = true;
            BesznyelvRecord.InEditMode = true;
            BesznyelvRecord.BeginEdit();
        }

        /// <summary>
        /// Edits the current row's object in place. UjBesznyelv = false selects MuvType.Modositas
        /// when storing.
        /// </summary>
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (BesznyelvRecords.CurrentItem != null)
            {
                BesznyelvRecord = (EditableBesznyelvRecord)BesznyelvRecords.CurrentItem;
                BesznyelvRecord.UjBesznyelv = false;
                BesznyelvRecord.InEditMode = true;
                BesznyelvRecord.BeginEdit();
            }
        }

        /// <summary>
        /// Passes the literal 2 as the operation code. On failure the list is left as it was and
        /// errstr is shown. On success the reload gets no record to keep, so the first row becomes
        /// current.
        /// </summary>
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (BesznyelvRecords.CurrentItem != null)
            {

                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    // m_BesznyelvsView is the same object as BesznyelvRecords.
                    EditableBesznyelvRecord toroltrec = (EditableBesznyelvRecord)m_BesznyelvsView.CurrentItem;
                    string errstr = string.Empty;
                    if (!dbclient.DolgBesznyelvkMuv(toroltrec.Record, 2, ref errstr))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + errstr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        LoadDataToGrid(m_Dolgkod, null);
                    }

                }
            }
        }

        /// <summary>
        /// Passes the current row so the reload can reselect the row with the same nyelv_azon.
        /// </summary>
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            EditableBesznyelvRecord feleslegesrec = (EditableBesznyelvRecord)m_BesznyelvsView.CurrentItem;
            LoadDataToGrid(m_Dolgkod, feleslegesrec);
        }

        /// <summary>
        /// Rebuilds every row from fresh data, so older EditableBesznyelvRecord instances are no
        /// longer in the list and matching must use nyelv_azon, not the reference. For example, if
        /// aktrec has nyelv_azon 5 and a reloaded row has 5, that row becomes current; if none
        /// does, the first row becomes current; if the list is empty, a blank record for m_Dolgkod
        /// is set.
        /// </summary>
        private void LoadDataToGrid(int Dolgkod, EditableBesznyelvRecord aktrec)
        {
            // Clearing in place keeps the instance, so GetDefaultView returns the same view every
            // time.
            m_Besznyelvs.Clear();
            List<Besznyelv> tmptolt = dbclient.GetBesznyelvForDolg(Dolgkod);
            foreach (Besznyelv rec in tmptolt)
            {
                EditableBesznyelvRecord hozzaadandorec = new EditableBesznyelvRecord(dbclient, rec);
                m_Besznyelvs.Add(hozzaadandorec);
            }
            BesznyelvRecords = CollectionViewSource.GetDefaultView(m_Besznyelvs);
            BesznyelvRecords.Refresh();

            if (aktrec == null) BesznyelvRecords.MoveCurrentToFirst();
            else
            {
                //Megpróbáljuk megtalálni...
                bool megvan = false;
                foreach (EditableBesznyelvRecord rec in BesznyelvRecords)
                {
                    if (rec.Record.nyelv_azon == aktrec.Record.nyelv_azon)
                    {
                        BesznyelvRecords.MoveCurrentTo(rec);
                        megvan = true;
                        break;
                    }
                }
                if (!megvan) BesznyelvRecords.MoveCurrentToFirst();
            }

            if ((EditableBesznyelvRecord)BesznyelvRecords.CurrentItem != null)
            {
                BesznyelvRecord = (EditableBesznyelvRecord)BesznyelvRecords.CurrentItem;
            }
            else
            {
                // Guarantees that BesznyelvRecord is non-null after every load, giving the edit
                // fields a target even when the list is empty.
                BesznyelvRecord = new EditableBesznyelvRecord(dbclient, m_Dolgkod); ;
            }
        }
        #endregion

        #region [ Tároló és megsem gomb... ]
        /// <summary>
        /// UjBesznyelv chooses between the insert and modify codes. On failure the record stays in
        /// edit mode so the user can correct it and retry. On success the edit is closed before the
        /// reload, because the reload replaces BesznyelvRecord and m_BesznyelvRecord is read as
        /// aktrec before that happens.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string errstr = string.Empty;
            if (dbclient.DolgBesznyelvkMuv(m_BesznyelvRecord.Record, m_BesznyelvRecord.UjBesznyelv ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref errstr))
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                m_BesznyelvRecord.InEditMode = false;
                m_BesznyelvRecord.EndEdit();
                LoadDataToGrid(m_Dolgkod, m_BesznyelvRecord);
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + errstr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Leaves BesznyelvRecord pointing at the same object. After cancelling a new record, it is
        /// still the unsaved one that is not in the list.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            m_BesznyelvRecord.InEditMode = false;
            m_BesznyelvRecord.CancelEdit();
        }
        #endregion

        #region [ Popup és műveletek rá... ]
        /// <summary>
        /// The change notification lets bindings open or close the popup.
        /// </summary>
        public bool NyelvPopupVisible
        {
            get { return m_NyelvPopupVisible; }
            set
            {
                if (m_NyelvPopupVisible == value) return;
                m_NyelvPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("NyelvPopupVisible"));
            }
        }

        private void NyelvListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            NyelvVisszaAd();
        }

        /// <summary>
        /// If nyelvwind has no current item, nothing is copied and the popup stays open.
        /// </summary>
        private void NyelvVisszaAd()
        {
            if (nyelvwind.NyelvRecords.CurrentItem != null)
            {
                BesznyelvRecord.NyelvAzon = ((EditableNyelvRecord)nyelvwind.NyelvRecords.CurrentItem).NyelvAzon;
                NyelvPopupVisible = false;
            }
        }

        /// <summary>
        /// Closes any open popup before opening this one.
        /// </summary>
        private void tbNyelv_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            NyelvPopupVisible = true;
        }

        /// <summary>
        /// Pushes the record's BesznyelvNev into nyelvwind.Keresett. Nothing is sent while no
        /// record is set.
        /// </summary>
        private void tbNyelv_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (BesznyelvRecord != null)
            {
                nyelvwind.Keresett = BesznyelvRecord.BesznyelvNev;
            }
        }

        /// <summary>
        /// Return and Tab accept the selection only when BesznyelvNev is not blank. e.Handled is
        /// never set, so the key still reaches the text box and Tab still moves focus.
        /// </summary>
        private void tbNyelv_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!String.IsNullOrWhiteSpace(BesznyelvRecord.BesznyelvNev)) NyelvVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key) NyelvPopupVisible = false;
            }
        }

        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            NyelvVisszaAd();
        }

        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            NyelvPopupVisible = false;
        }

        /// <summary>
        /// Focus moving to a field without a popup closes the open one.
        /// </summary>
        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void OsszesPopupLetilt()
        {
            NyelvPopupVisible = false;
        }

        /// <summary>
        /// A DatePicker taking keyboard focus closes the popup as well.
        /// </summary>
        private void DatePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        #endregion

        /// <summary>
        /// While Alt is held, WPF reports the letter in SystemKey rather than Key. Modifiers must
        /// equal Alt exactly, so Ctrl+Alt combinations do not match. Raising Click runs the same
        /// handler as a mouse click, but only when the button is enabled.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T: //Tárolás...
                        // This checks Tarolhat and the button's enabled state, so outside edit
                        // mode the store handler does not run.
                        if (Tarolhat && TarolButton.IsEnabled) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    case Key.S: //Mégsem...
                        if (MegsemButton.IsEnabled)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        }
                        break;
                    case Key.J: //Új besznyelv...
                        if (UjBesznyelvButton.IsEnabled) UjBesznyelvButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjBesznyelvButton));
                        break;
                    case Key.M: //Módosít...
                        if (ModositButton.IsEnabled) ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModositButton));
                        break;
                    case Key.R: //Töröl...
                        if (TorolButton.IsEnabled) TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
                        break;
                }
            }
        }

        /// <summary>
        /// Added increments the count and every other action decrements it. For example, two
        /// invalid fields give 2, fixing one gives 1, and Tarolhat stays false until the count
        /// reaches 0.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// Runs the cleanup once and suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// All unhooking runs regardless of the disposing argument, and disposed is set only after
        /// it finishes.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (disposed) return;

            if (disposing)
            {
            }
            // Clean up managed objects
            if (wny != null)
            {
                wny.LocationChanged -= wny_LocationChanged;
                wny.SizeChanged -= wny_SizeChanged;
            }
            // App.Current can be null during shutdown, so it is checked before unsubscribing.
            if (App.Current != null) App.Current.Deactivated -= Current_Deactivated;
            nyelvwind.NyelvListDataGrid.MouseDoubleClick -= NyelvListDataGrid_MouseDoubleClick;
            nyelvwind = null;
            // Nulling the event drops every subscriber at once, including bindings.
            PropertyChanged = null;
            // Removes nyelvwind from the panel it was added to in the constructor.
            stBesznyelv.Children.Clear();
            this.PreviewKeyDown -= UserControl_PreviewKeyDown;

            // Note that this is not thread safe.
            // Another thread could start disposing the object
            // after the managed resources are disposed,
            // but before the disposed flag is set to true.
            // If thread safety is necessary, it must be
            // implemented by the client.

            disposed = true;
        }


    }
}
