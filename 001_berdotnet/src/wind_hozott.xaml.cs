/*
 * A WPF user control for editing the hozott rows that belong to one EditableDolgAlkRecord. The
 * rows are loaded from berdataprovider for the year of the record's HozottDatum and its DolgAlkId,
 * wrapped as EditableHozottRecord, and shown through the collection's default view with a
 * selectable sort. Custom key handlers move the current row and set per-row focus flags, so typing
 * flows between the Ertek and Torthavi fields. A popup hosting wind_alkmod fills HozottAlkazon.
 * Saving writes the parent record first and then inserts, updates or deletes each row. A binding
 * validation-error count gates saving, and Dispose detaches the handlers attached in the
 * constructor and in Loaded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_hozott.xaml
    /// </summary>
    public partial class wind_hozott : System.Windows.Controls.UserControl, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Backing list of row wrappers. LoadDataToGrid refills it in place with Clear and Add, so
        /// it stays the same instance. Dispose sets it to null, after which LoadDataToGrid returns
        /// at once.
        /// </summary>
        private ObservableCollection<EditableHozottRecord> m_Hozotts;

        /// <summary>
        /// Default view over m_Hozotts. Sorting, the current row, searching and all keyboard
        /// navigation go through this view rather than through the list.
        /// </summary>
        private ICollectionView m_HozottsView = null;

        /// <summary>
        /// Copied onto each row's InEditMode when rows are loaded and when InEditMode changes. The
        /// two row key handlers ignore keys unless it is true.
        /// </summary>
        private bool m_InEditMode;

        private EditableHozottRecord m_ElozoKivalHozjog = null;

        private EditableDolgAlkRecord m_DolgAlkRecord;

        /// <summary>
        /// Page size for PageUp and PageDown, taken from the grid ScrollViewer's ViewportHeight. It
        /// stays 0 until SetSorokSzama finds a ScrollViewer, and until then those keys leave the
        /// current row where it is.
        /// </summary>
        private double m_SorokSzamaGridben = 0;

        /// <summary>
        /// True while the search box has keyboard focus. CurrentChanged and LoadDataToGrid skip
        /// setting row focus flags while it is set, so moving the current row during a search
        /// leaves the row editors alone.
        /// </summary>
        private bool m_Keres = false;

        /// <summary>
        /// True while the parent record has no HozottDatum. The first date chosen clears it and
        /// triggers the first load; later date changes do not reload.
        /// </summary>
        private bool m_HozdatUres = true;

        /// <summary>
        /// Chooses which row editor CurrentChanged focuses on the new current row: true for
        /// Torthavi, false for Ertek. The key handlers set it before they move the current row.
        /// </summary>
        private bool m_Torthavira = false;

        /// <summary>
        /// Shared by all instances. Each Kod must match a case in SetOrder: 0 sorts by
        /// HozjogSorrend and 2 by HozjogNev.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod=0, Nev="Rögzítési sorrend"},
            new KodTablaClass() { Kod=2, Nev="Megnevezés"}
        };

        private berdataprovider dbclient = null;

        /// <summary>
        /// SetOrder handles only 0 and 2. Any other value leaves the view's existing sort
        /// descriptions unchanged.
        /// </summary>
        private short m_Sorrend = 0;

        private string m_Keresett = string.Empty;

        /// <summary>
        /// Net number of validation errors reported through Validation_Error. Tarolhat is true only
        /// while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;

        private bool m_AlkmodPopupVisible = false;

        /// <summary>
        /// List control placed inside stAlkmod. The current item of its Records view supplies
        /// HozottAlkazon in AlkmodVisszaAd.
        /// </summary>
        private wind_alkmod alkmodwind = null;

        /// <summary>
        /// Host window, captured in Loaded so that its move and resize events can reposition the
        /// popup, and so that Dispose can detach them.
        /// </summary>
        private Window wa;

        #region CTor
        /// <summary>
        /// DolgAlkRecord must be set before LoadDataToGrid, because the load reads its HozottDatum
        /// and DolgAlkId. The control is also its own DataContext, so XAML bindings resolve against
        /// the properties below.
        /// </summary>
        public wind_hozott(berdataprovider DBClient, EditableDolgAlkRecord dolgalkrec, EditableHozottRecord aktrec, bool Edital, short EltettSorrend)
        {
            InitializeComponent();

            DataContext = this;
            dbclient = DBClient;

            alkmodwind = new wind_alkmod(dbclient);

            m_ElozoKivalHozjog = new EditableHozottRecord(dbclient);
            m_Hozotts = new ObservableCollection<EditableHozottRecord>();
            DolgAlkRecord = dolgalkrec;
            // When the parent record already reports InEditMode, an edit is begun on it.
            // MegsemButton_Click later calls CancelEdit on the same record.
            if (DolgAlkRecord.InEditMode)
            {
                DolgAlkRecord.BeginEdit();
            }
            // An empty date keeps the grid hidden (HozottGridIsVisible) and leaves the list empty
            // until DPHozottDatum_SelectedDateChanged sees the first date.
            m_HozdatUres = !DolgAlkRecord.HozottDatum.HasValue;
            m_InEditMode = Edital;
            LoadDataToGrid(aktrec);
            m_Sorrend = EltettSorrend;
            this.stAlkmod.Children.Add(alkmodwind);
            alkmodwind.AlkmodListDataGrid.MouseDoubleClick += AlkmodListDataGrid_MouseDoubleClick;

            Loaded += wind_hozott_Loaded;

            // Closes the popup whenever the application loses activation. This application-level
            // subscription keeps a reference to the control until Dispose removes it.
            Application.Current.Deactivated += Current_Deactivated;
        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }

        #endregion

        #region Load

        /// <summary>
        /// Runs only once, because it unsubscribes itself; being added to the visual tree again
        /// does not attach the handlers a second time. The window can only be found once the
        /// control is loaded. m_Hozotts is never replaced, so GetDefaultView returns this same view
        /// on later loads and the current-row handlers stay attached.
        /// </summary>
        private void wind_hozott_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= wind_hozott_Loaded;
            wa = Window.GetWindow(tbAlkmod);
            if (wa != null)
            {
                wa.LocationChanged += wa_LocationChanged;
                wa.SizeChanged += wa_SizeChanged;
            }

            HozottRecords.CurrentChanging += HozottRecords_CurrentChanging;
            HozottRecords.CurrentChanged += HozottRecords_CurrentChanged;
            SetSorokSzama();
        }

        /// <summary>
        /// Setting HorizontalOffset to a different value and back makes the Popup recompute its
        /// screen position. Without this, the popup would stay where it was while the window
        /// resizes.
        /// </summary>
        private void wa_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double offs = popupAlkmod.HorizontalOffset;
            popupAlkmod.HorizontalOffset = offs + 0.01;
            popupAlkmod.HorizontalOffset = offs;
        }

        /// <summary>
        /// Same offset nudge as wa_SizeChanged, so the popup follows the window when it moves.
        /// </summary>
        private void wa_LocationChanged(object sender, EventArgs e)
        {
            double offs = popupAlkmod.HorizontalOffset;
            popupAlkmod.HorizontalOffset = offs + 0.01;
            popupAlkmod.HorizontalOffset = offs;
        }

        /// <summary>
        /// In edit mode, and outside a search, the new current row gets one of its two focus flags
        /// according to m_Torthavira. Refresh then regenerates the view so that the grid's rows
        /// pick up the new flag values.
        /// </summary>
        private void HozottRecords_CurrentChanged(object sender, EventArgs e)
        {
            if (HozottRecords.CurrentItem != null)
            {
                EditableHozottRecord n = (EditableHozottRecord)HozottRecords.CurrentItem;
                if (this.m_InEditMode && !this.m_Keres)
                {
                    if (this.m_Torthavira)
                    {
                        n.ErtekIsFocused = false;
                        n.TorthaviIsFocused = true;
                    }
                    else
                    {
                        n.ErtekIsFocused = true;
                        n.TorthaviIsFocused = false;
                    }
                    HozottRecords.Refresh();
                }
            }
        }

        /// <summary>
        /// Clears both flags on the row being left before the view moves, so the previous row does
        /// not keep a focus flag next to the one CurrentChanged sets.
        /// </summary>
        private void HozottRecords_CurrentChanging(object sender, CurrentChangingEventArgs e)
        {
            if (HozottRecords.CurrentItem != null)
            {
                EditableHozottRecord n = (EditableHozottRecord)HozottRecords.CurrentItem;
                n.ErtekIsFocused = false;
                n.TorthaviIsFocused = false;
            }
        }
        #endregion

        #region Props

        /// <summary>
        /// Raises PropertyChanged so that the grid's binding picks up the view assigned by
        /// LoadDataToGrid.
        /// </summary>
        public ICollectionView HozottRecords
        {
            get
            {
                return m_HozottsView;
            }
            set
            {
                m_HozottsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("HozottRecords"));
                }
            }
        }

        public bool IsDatumFocused
        {
            get { return !this.m_DolgAlkRecord.HozottDatum.HasValue; }
        }

        public EditableDolgAlkRecord DolgAlkRecord
        {
            get
            {
                return m_DolgAlkRecord;
            }
            set
            {
                m_DolgAlkRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("DolgAlkRecord"));
            }
        }

        /// <summary>
        /// Collapsed while the parent record has no HozottDatum. DPHozottDatum_SelectedDateChanged
        /// raises the change notification after the first date is chosen.
        /// </summary>
        public Visibility HozottGridIsVisible
        {
            get
            {
                if (m_DolgAlkRecord.HozottDatum == null) return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Assigning the same value returns early with no notification. Otherwise the new value is
        /// pushed to every row currently in the view before PropertyChanged is raised.
        /// </summary>
        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            set
            {
                if (m_InEditMode == value) return;
                m_InEditMode = value;
                foreach (EditableHozottRecord hozjogrec in this.HozottRecords)
                {
                    hozjogrec.InEditMode = value;
                }
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("InEditMode"));
                }
            }
        }

        /// <summary>
        /// Checked by UserControl_PreviewKeyDown before Alt+T saves. Validation_Error raises its
        /// change notification each time the error count moves.
        /// </summary>
        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0 && m_DolgAlkRecord.InEditMode;
            }
        }

        /// <summary>
        /// Clears the list, fetches rows for the year of HozottDatum and DolgAlkId, and wraps each
        /// one with the current edit mode. It then assigns the view, applies the sort and restores
        /// the current row. Example: if aktrec has HozjogKod 5 and the reloaded rows contain code
        /// 5, that row becomes current; otherwise the first row in sort order does. With no date
        /// the list stays empty and no row is current.
        /// </summary>
        private void LoadDataToGrid(EditableHozottRecord aktrec)
        {
            if (m_Hozotts == null) return;
            m_Hozotts.Clear();
            if (m_DolgAlkRecord.HozottDatum != null)
            {
                var hozotts = dbclient.GetAllHozottMegjelAdatForDolgAlk(this.m_DolgAlkRecord.HozottDatum.Value.Year, this.m_DolgAlkRecord.DolgAlkId);
                foreach (var h in hozotts)
                {
                    EditableHozottRecord hozott = new EditableHozottRecord(dbclient, h);
                    hozott.InEditMode = m_InEditMode;
                    m_Hozotts.Add(hozott);
                }
            }
            // The same collection instance is used on every load, so this returns the same view
            // object each time.
            this.HozottRecords = CollectionViewSource.GetDefaultView(m_Hozotts);
            HozottRecords.Refresh();
            // The sort is applied before a current row is chosen, so MoveCurrentToFirst picks the
            // first row in sorted order.
            SetOrder();
            if (aktrec == null)
                this.HozottRecords.MoveCurrentToFirst();
            else
            {
                // Rows are matched by HozjogKod rather than by reference, because Clear discarded
                // the old wrapper objects.
                bool tal = false;
                foreach (EditableHozottRecord m in this.HozottRecords)
                {
                    if (m.HozjogKod == aktrec.HozjogKod)
                    {
                        this.HozottRecords.MoveCurrentTo(m);
                        tal = true;
                        break;
                    }
                }
                if (!tal)
                    this.HozottRecords.MoveCurrentToFirst();
            }
            // On load, focus goes to the Ertek field of the current row, unless the search box has
            // focus.
            if (m_InEditMode && !this.m_Keres)
            {
                if (HozottRecords.CurrentItem != null)
                {
                    ((EditableHozottRecord)HozottRecords.CurrentItem).ErtekIsFocused = true;
                    HozottRecords.Refresh();
                }
            }
            if (HozottRecords.CurrentItem != null) HozottListDataGrid.ScrollIntoView(HozottRecords.CurrentItem);
        }
        #endregion

        #region Frissit
        /// <summary>
        /// The current row is passed in so that the reload can reselect it by HozjogKod. With no
        /// current row, the reload falls back to the first row.
        /// </summary>
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            EditableHozottRecord refreshitem = (EditableHozottRecord)m_HozottsView.CurrentItem;
            LoadDataToGrid(refreshitem);
        }
        #endregion

        #region Sorrend
        /// <summary>
        /// The setter only stores the value and notifies. The new sort takes effect when
        /// sorrendCombo_SelectionChanged calls SetOrder.
        /// </summary>
        public short Sorrend
        {
            get
            {
                return m_Sorrend;
            }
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
            get
            {
                return m_Sorrendek;
            }
        }

        /// <summary>
        /// KeresTextBox_TextChanged reads the TextBox text directly and does not use this value.
        /// </summary>
        public string Keresett
        {
            get
            {
                return m_Keresett;
            }
            set
            {
                m_Keresett = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
                }
            }
        }

        public string KeresSzoveg
        {
            get
            {
                return "Keresés a megnevezésre";
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Uses the ViewportHeight of the first ScrollViewer found inside the grid. Runs after
        /// Loaded and on every grid resize; if no ScrollViewer is found, the previous value is
        /// kept.
        /// </summary>
        private void SetSorokSzama()
        {
            ScrollViewer _scrollingHost = VisualTreeHelpers.FindChild<ScrollViewer>(HozottListDataGrid);
            if (_scrollingHost != null)
            {
                m_SorokSzamaGridben = _scrollingHost.ViewportHeight;
            }
        }

        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrder();
        }

        /// <summary>
        /// Makes the first row in current sort order whose HozjogNev starts with the typed text,
        /// ignoring case, the current row. Example: for "ab", a row named "Abc" compares
        /// "Ab".ToUpper() with "AB" and matches. A row named "A" compares "A" with "AB" and does
        /// not. Empty text changes nothing. ScrollIntoView uses the grid's SelectedItem, which
        /// follows the view's current item.
        /// </summary>
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string strs = (sender as TextBox).Text;
            if (strs != string.Empty)
            {
                foreach (EditableHozottRecord n in HozottRecords)
                {
                    if (n.HozjogNev.Substring(0, Math.Min(strs.Length, n.HozjogNev.Length)).ToUpper() == strs.ToUpper())
                    {
                        HozottRecords.MoveCurrentTo(n);
                        HozottListDataGrid.ScrollIntoView(HozottListDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the sort descriptions rather than adding to them. Afterwards it scrolls to the
        /// current row, because re-sorting can move that row out of view.
        /// </summary>
        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case 0:
                    HozottRecords.SortDescriptions.Clear();
                    HozottRecords.SortDescriptions.Add(
                      new SortDescription("HozjogSorrend", ListSortDirection.Ascending));
                    break;
                case 2:
                    HozottRecords.SortDescriptions.Clear();
                    HozottRecords.SortDescriptions.Add(
                      new SortDescription("HozjogNev", ListSortDirection.Ascending));
                    break;
            }
            if (HozottRecords.CurrentItem != null) HozottListDataGrid.ScrollIntoView(HozottRecords.CurrentItem);
        }

        /// <summary>
        /// The parent record is saved first with DolgAlkMuv code 1, and rows are written only if
        /// that succeeds. For each row: if both values are 0, it is deleted with code 2 when it
        /// exists; otherwise it is updated with code 1 when it exists and inserted with code 0 when
        /// it does not. A zero row that is not stored is skipped. A failing row does not stop the
        /// loop, and all messages are shown together.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string hiba = string.Empty;
            if (dbclient.DolgAlkMuv(DolgAlkRecord.Record, 1, ref hiba))
            {
                List<string> hibak = new List<string>();
                foreach (EditableHozottRecord c in this.HozottRecords)
                {
                    // The payload is built from the underlying Record, with each value cast to
                    // decimal. The zero test below reads the wrapper's properties.
                    Hozott dec = new Hozott()
                    {
                        dolg_alk_id = c.Record.DolgAlkId,
                        hozjog_kod = c.Record.HozjogKod,
                        hozott_ertek = (decimal)c.Record.HozottErtek,
                        hozott_torthavi_ertek = (decimal)c.Record.TorthaviErtek
                    };
                    // hiba is reset for each row, so each collected message comes from that row's
                    // own call.
                    hiba = "";
                    if (c.HozottErtek == 0 && c.HozottTorthaviErtek == 0)
                    {
                        if (dbclient.HozottExists(dec))
                        {
                            if (!dbclient.HozottMuv(dec, 2, ref hiba)) // csak akkor probálja törölni ha létezik
                            {
                                hibak.Add(hiba);
                            }
                        }
                    }
                    else
                    {
                        if (dbclient.HozottExists(dec))
                        {
                            if (!dbclient.HozottMuv(dec, 1, ref hiba))
                            {
                                hibak.Add(hiba);
                            }
                        }
                        else
                        {
                            if (!dbclient.HozottMuv(dec, 0, ref hiba))
                            {
                                hibak.Add(hiba);
                            }
                        }
                    }
                }
                if (hibak.Count > 0)
                {
                    MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + string.Join(Environment.NewLine, hibak), "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                // Shown when the parent record could not be saved; no rows were written in that
                // case.
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Only the parent record's edit is cancelled. Row values edited in the grid are not
        /// reverted here.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            m_DolgAlkRecord.CancelEdit();
        }

        #endregion

        #region Keys
        /// <summary>
        /// m_Torthavira is set first, so Up, Home, End and the page keys keep focus in the Torthavi
        /// column of the row moved to. Return, Down and Tab clear it, so the next row opens in
        /// Ertek. Shift+Tab returns to Ertek on the same row. Page example: position 30 with a page
        /// of 12 moves to 18, and position 5 moves to Max(0, -7) = 0. Left and Right are left
        /// unhandled, so the caret still moves inside the field.
        /// </summary>
        private void Torthavi_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            m_Torthavira = true;
            if (m_InEditMode)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        if (!HozottRecords.IsCurrentBeforeFirst)
                        {
                            HozottRecords.MoveCurrentToPrevious();
                            if (HozottListDataGrid.SelectedItem != null) HozottListDataGrid.ScrollIntoView(HozottListDataGrid.SelectedItem);
                        }
                        e.Handled = true;
                        break;
                    case Key.Return:
                    case Key.Down:
                        if (!HozottRecords.IsCurrentAfterLast)
                        {
                            m_Torthavira = false;
                            HozottRecords.MoveCurrentToNext();
                            if (HozottListDataGrid.SelectedItem != null) HozottListDataGrid.ScrollIntoView(HozottListDataGrid.SelectedItem);
                        }
                        e.Handled = true;
                        break;
                    case Key.Home:
                        HozottRecords.MoveCurrentToFirst();
                        if (HozottListDataGrid.SelectedItem != null) HozottListDataGrid.ScrollIntoView(HozottListDataGrid.SelectedItem);
                        e.Handled = true;
                        break;
                    case Key.End:
                        HozottRecords.MoveCurrentToLast();
                        if (HozottListDataGrid.SelectedItem != null) HozottListDataGrid.ScrollIntoView(HozottListDataGrid.SelectedItem);
                        e.Handled = true;
                        break;
                    case Key.Tab:
                        m_Torthavira = false;
                        if (Keyboard.IsKeyDown(Key.LeftShift))
                        {
                            if (HozottRecords.CurrentItem != null)
                            {
                                ((EditableHozottRecord)HozottRecords.CurrentItem).TorthaviIsFocused = false;
                                ((EditableHozottRecord)HozottRecords.CurrentItem).ErtekIsFocused = true;
                            }
                        }
                        else
                        {
                            if (!HozottRecords.IsCurrentAfterLast)
                            {
                                HozottRecords.MoveCurrentToNext();
                                if (HozottListDataGrid.SelectedItem != null) HozottListDataGrid.ScrollIntoView(HozottListDataGrid.SelectedItem);
                            }
                        }
                        e.Handled = true;
                        break;
                    case Key.PageUp:
                        int newPositionUp = Math.Max(0, Convert.ToInt32(HozottRecords.CurrentPosition - m_SorokSzamaGridben));
                        HozottRecords.MoveCurrentToPosition(newPositionUp);
                        if (HozottListDataGrid.SelectedItem != null) HozottListDataGrid.ScrollIntoView(HozottListDataGrid.SelectedItem);
                        e.Handled = true;
                        break;
                    case Key.PageDown:
                        // The position is clamped to the last index. Example: with 20 rows at
                        // position 15 and a page of 12, the target 27 becomes 19.
                        int newPositionDown = Math.Min(m_Hozotts.Count() - 1, Convert.ToInt32(HozottRecords.CurrentPosition + m_SorokSzamaGridben));
                        HozottRecords.MoveCurrentToPosition(newPositionDown);
                        if (HozottListDataGrid.SelectedItem != null) HozottListDataGrid.ScrollIntoView(HozottListDataGrid.SelectedItem);
                        e.Handled = true;
                        break;
                    case Key.Left:
                        break;
                    case Key.Right:
                        break;
                }
            }
        }

        /// <summary>
        /// Mirrors Torthavi_PreviewKeyDown for the Ertek field. Up, Down, Home, End and the page
        /// keys keep focus in Ertek. Return and Tab move to Torthavi on the same row without
        /// changing rows. Shift+Tab sets m_Torthavira before moving up, so CurrentChanged focuses
        /// the previous row's Torthavi field.
        /// </summary>
        private void HozottErtek_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            m_Torthavira = false;
            if (m_InEditMode)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        if (!HozottRecords.IsCurrentBeforeFirst)
                        {
                            HozottRecords.MoveCurrentToPrevious();
                            if (HozottListDataGrid.SelectedItem != null) HozottListDataGrid.ScrollIntoView(HozottListDataGrid.SelectedItem);
                        }
                        e.Handled = true;
                        break;
                    case Key.Return:
                        m_Torthavira = true;
                        if (HozottRecords.CurrentItem != null)
                        {
                            ((EditableHozottRecord)HozottRecords.CurrentItem).TorthaviIsFocused = true;
                            ((EditableHozottRecord)HozottRecords.CurrentItem).ErtekIsFocused = false;
                        }
                        e.Handled = true;
                        break;
                    case Key.Down:
                        if (!HozottRecords.IsCurrentAfterLast)
                        {
                            HozottRecords.MoveCurrentToNext();
                            if (HozottListDataGrid.SelectedItem != null) HozottListDataGrid.ScrollIntoView(HozottListDataGrid.SelectedItem);
                        }
                        e.Handled = true;
                        break;
                    case Key.Home:
                        HozottRecords.MoveCurrentToFirst();
                        if (HozottListDataGrid.SelectedItem != null) HozottListDataGrid.ScrollIntoView(HozottListDataGrid.SelectedItem);
                        e.Handled = true;
                        break;
                    case Key.End:
                        HozottRecords.MoveCurrentToLast();
                        if (HozottListDataGrid.SelectedItem != null) HozottListDataGrid.ScrollIntoView(HozottListDataGrid.SelectedItem);
                        e.Handled = true;
                        break;
                    case Key.Tab:
                        m_Torthavira = true;
                        if (Keyboard.IsKeyDown(Key.LeftShift))
                        {
                            if (!HozottRecords.IsCurrentBeforeFirst)
                            {
                                m_Torthavira = true;
                                HozottRecords.MoveCurrentToPrevious();
                                if (HozottListDataGrid.SelectedItem != null) HozottListDataGrid.ScrollIntoView(HozottListDataGrid.SelectedItem);
                            }
                        }
                        else
                        {
                            if (HozottRecords.CurrentItem != null)
                            {
                                ((EditableHozottRecord)HozottRecords.CurrentItem).TorthaviIsFocused = true;
                                ((EditableHozottRecord)HozottRecords.CurrentItem).ErtekIsFocused = false;
                            }
                        }
                        e.Handled = true;
                        break;
                    case Key.PageUp:
                        int newPositionUp = Math.Max(0, Convert.ToInt32(HozottRecords.CurrentPosition - m_SorokSzamaGridben));
                        HozottRecords.MoveCurrentToPosition(newPositionUp);
                        if (HozottListDataGrid.SelectedItem != null) HozottListDataGrid.ScrollIntoView(HozottListDataGrid.SelectedItem);
                        e.Handled = true;
                        break;
                    case Key.PageDown:
                        int newPositionDown = Math.Min(m_Hozotts.Count() - 1, Convert.ToInt32(HozottRecords.CurrentPosition + m_SorokSzamaGridben));
                        HozottRecords.MoveCurrentToPosition(newPositionDown);
                        if (HozottListDataGrid.SelectedItem != null) HozottListDataGrid.ScrollIntoView(HozottListDataGrid.SelectedItem);
                        e.Handled = true;
                        break;
                    case Key.Left:
                        break;
                    case Key.Right:
                        break;
                }
            }
        }

        /// <summary>
        /// Closes the popup and marks search mode, so current-row changes caused by typing a search
        /// do not set focus flags.
        /// </summary>
        private void KeresTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            m_Keres = true;
        }

        private void KeresTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            m_Keres = false;
        }

        #endregion

        #region Layout

        private void HozottListDataGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            SetSorokSzama();
        }

        #endregion

        #region Alkmod
        /// <summary>
        /// Bound to the popup's visibility. Assigning the same value raises no notification.
        /// </summary>
        public bool AlkmodPopupVisible
        {
            get
            {
                return m_AlkmodPopupVisible;
            }
            set
            {
                if (m_AlkmodPopupVisible == value) return;
                m_AlkmodPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("AlkmodPopupVisible"));
            }
        }

        private void AlkmodListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            AlkmodVisszaAd();
        }

        /// <summary>
        /// Opens the list popup whenever its text box gains focus, after closing any popup that is
        /// already open.
        /// </summary>
        private void tbAlkmod_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            AlkmodPopupVisible = true;
        }

        /// <summary>
        /// Passes the parent record's HozottAlkMegnev to the list as its search text on every
        /// keystroke.
        /// </summary>
        private void tbAlkmod_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (alkmodwind != null)
            {
                alkmodwind.Keresett = m_DolgAlkRecord.HozottAlkMegnev;
            }
        }

        /// <summary>
        /// Return and Tab accept the list's current item only when the text is not blank; Escape
        /// just closes the popup. The key is not marked handled, so Tab still moves focus on.
        /// </summary>
        private void tbAlkmod_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgAlkRecord.HozottAlkMegnev)) AlkmodVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    AlkmodPopupVisible = false;
                }
            }
        }

        private void btnPopupAK_Click(object sender, RoutedEventArgs e)
        {
            AlkmodVisszaAd();
        }

        private void btnPopupAC_Click(object sender, RoutedEventArgs e)
        {
            AlkmodPopupVisible = false;
        }

        /// <summary>
        /// Copies AlkKar from the list's current item into HozottAlkazon and closes the popup. If
        /// the list has no current item, nothing is copied and the popup stays open.
        /// </summary>
        private void AlkmodVisszaAd()
        {
            if (alkmodwind.Records.CurrentItem != null)
            {
                m_DolgAlkRecord.HozottAlkazon = ((EditableAlkmodRecord)alkmodwind.Records.CurrentItem).AlkKar;
                this.AlkmodPopupVisible = false;
            }
        }

        #endregion

        #region Popups

        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void DatePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        /// <summary>
        /// Every popup-closing path calls this; at present it closes the single list popup.
        /// </summary>
        private void OsszesPopupLetilt()
        {
            AlkmodPopupVisible = false;
        }
        #endregion

        #region Gomb

        /// <summary>
        /// While Alt is held, WPF delivers the letter in SystemKey rather than Key. The check
        /// requires exactly Alt, so Ctrl+Alt combinations are ignored. Raising ClickEvent runs each
        /// button's Click handler. Alt+T is gated by Tarolhat and Alt+S by the button's IsEnabled.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        if (MegsemButton.IsEnabled)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        }
                        break;
                }
            }
        }
        #endregion

        #region Validations
        /// <summary>
        /// Counts Validation.Error events, which WPF raises for bindings that set
        /// NotifyOnValidationError. Each Added is later paired with a Removed, so the count returns
        /// to 0 once all errors clear.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                ++m_ErrorCount;
            else
                --m_ErrorCount;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }
        #endregion

        #region Utilities
        /// <summary>
        /// Acts only while the date was empty. The first non-null date loads the rows and shows the
        /// grid. If the date is cleared later, m_HozdatUres stays false, so no later selection
        /// reloads here.
        /// </summary>
        private void DPHozottDatum_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.m_HozdatUres)
            {
                if (this.DolgAlkRecord.HozottDatum != null)
                {
                    m_HozdatUres = false;
                    LoadDataToGrid(null);
                    if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("HozottGridIsVisible"));
                }
            }
        }
        #endregion

        #region Dispose

        private bool disposed = false;

        public event PropertyChangedEventHandler PropertyChanged;

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes a second call return early; without it, the second call would
        /// use alkmodwind after it was set to null. The cleanup runs whether or not disposing is
        /// true. It detaches the window, list, view, key and application handlers, clears the rows
        /// and the hosted list, and drops all PropertyChanged subscribers.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
            }

            if (wa != null)
            {
                wa.LocationChanged -= wa_LocationChanged;
                wa.SizeChanged -= wa_SizeChanged;
            }
            alkmodwind.AlkmodListDataGrid.MouseDoubleClick -= AlkmodListDataGrid_MouseDoubleClick;
            alkmodwind = null;

            HozottRecords.CurrentChanging -= HozottRecords_CurrentChanging;
            HozottRecords.CurrentChanged -= HozottRecords_CurrentChanged;

            m_Hozotts.Clear();
            m_Hozotts = null;
            PropertyChanged = null;
            this.stAlkmod.Children.Clear();

            this.PreviewKeyDown -= UserControl_PreviewKeyDown;
            Application.Current.Deactivated -= Current_Deactivated;
            disposed = true;
        }


        #endregion
    }
}
