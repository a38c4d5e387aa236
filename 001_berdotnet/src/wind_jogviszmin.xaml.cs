/*
 * WPF user control that lists the JogviszMin rows for one m_DolgAlkId, lets the user add, modify,
 * delete and save them through dbclient.JogviszminMuv, and offers a popup that hosts a
 * wind_bjogvisz list for picking the BjogviszKod of the record being edited. LoadDataToGrid
 * rebuilds m_JogviszMins from the database and picks the current row, and m_JogviszMinRecord is
 * the single record that the form fields, buttons and popup all work on. The button handlers put
 * that record into or out of edit mode and raise RogzitoLatszik so the editor visibility follows.
 * Alt key shortcuts and validation error counting gate the same actions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;


namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_jogviszmin.xaml
    /// </summary>
    public partial class wind_jogviszmin : UserControl, INotifyPropertyChanged
    {
        #region jogviszmin

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Backing list for the grid; it is cleared and refilled in place, so
        /// CollectionViewSource.GetDefaultView keeps returning the same view object for it.
        /// </summary>
        private ObservableCollection<EditableJogviszMinRecord> m_JogviszMins;

        private ICollectionView m_JogviszMinsView = null;

        private int m_DolgAlkId = 0;

        private berdataprovider dbclient = null;

        /// <summary>
        /// Count of binding validation errors reported through Validation_Error; Tarolhat is true
        /// only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;

        /// <summary>
        /// Entry date compared against the record's ErvKezd in JogviszMinTorolheto.
        /// </summary>
        private Nullable<DateTime> m_Belepdat;

        private bool m_BjogviszPopupVisible = false;

        private wind_bjogvisz bjogviszwind = null;

        /// <summary>
        /// Record shown in the form, either the selected grid row or a new record not yet in
        /// m_JogviszMins.
        /// </summary>
        private EditableJogviszMinRecord m_JogviszMinRecord = null;

        private Window wbj;  //Bjogvisz for window parent handling

        public wind_jogviszmin(berdataprovider DBClient, int DolgAlkId, Nullable<DateTime> belepedat)
        {
            InitializeComponent();

            DataContext = this;

            dbclient = DBClient;

            m_JogviszMins = new ObservableCollection<EditableJogviszMinRecord>();

            m_DolgAlkId = DolgAlkId;
            m_Belepdat = belepedat;

            // The picker control is created once and reused; the text box handlers below only
            // change its Sorrend and Keresett.
            bjogviszwind = new wind_bjogvisz(dbclient);

            LoadDataToGrid(DolgAlkId, null);

            stBjogvisz.Children.Add(bjogviszwind);
            bjogviszwind.BjogviszListDataGrid.MouseDoubleClick += BjogviszListDataGrid_MouseDoubleClick;

            this.Loaded += JogviszMin_Loaded;
            // Closing the popup when the application is deactivated keeps it from floating over
            // other applications' windows.
            System.Windows.Application.Current.Deactivated += Current_Deactivated;

        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void JogviszMin_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control is re-attached, so the handler removes itself
            // to hook the window events only once.
            this.Loaded -= JogviszMin_Loaded;
            // The host window is not known in the constructor; it can be found only after the
            // control is in the visual tree.
            wbj = Window.GetWindow(tbBjogviszKod);
            if (wbj != null)
            {
                wbj.LocationChanged += wbj_LocationChanged;
                wbj.SizeChanged += wbj_SizeChanged;
            }
        }

        void wbj_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A Popup does not follow its owner window on its own, so nudging HorizontalOffset by
            // 0.01 and restoring it forces WPF to recompute the popup position after a resize.
            double offset = popupBjogvisz.HorizontalOffset;
            popupBjogvisz.HorizontalOffset = offset + 0.01;
            popupBjogvisz.HorizontalOffset = offset;
        }

        void wbj_LocationChanged(object sender, EventArgs e)
        {
            // Same offset nudge as wbj_SizeChanged, so the popup moves along with the window.
            double offset = popupBjogvisz.HorizontalOffset;
            popupBjogvisz.HorizontalOffset = offset + 0.01;
            popupBjogvisz.HorizontalOffset = offset;
        }


        public ICollectionView JogviszMinRecords
        {
            get { return m_JogviszMinsView; }
            set
            {
                m_JogviszMinsView = value;
                // VanJogviszMin, JogviszMinRecord and RogzitoLatszik all depend on the reloaded
                // list, so all of them are raised along with the view itself.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("JogviszMinRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanJogviszMin"));
                    PropertyChanged(this, new PropertyChangedEventArgs("JogviszMinRecord"));
                    // RogzitoLatszik allows a null m_JogviszMinRecord, as this fires before the first
                    // load assigns a record; LoadDataToGrid assigns one right after setting this view.
                    PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
                }
            }
        }

        public bool RogzitoLatszik
        {
            get
            {
                // True when the list has rows or the form record is being edited; with an empty
                // list, clicking the new button makes it true until Megsem or a save.
                return (VanJogviszMin || (m_JogviszMinRecord != null && m_JogviszMinRecord.InEditMode));
            }
        }

        public EditableJogviszMinRecord JogviszMinRecord
        {
            get
            {
                return m_JogviszMinRecord;
            }
            set
            {
                // Assigning the same instance raises no notification.
                if (m_JogviszMinRecord != value)
                {
                    m_JogviszMinRecord = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("JogviszMinRecord"));
                    }
                }
            }
        }

        public bool VanJogviszMin
        {
            get
            {
                if (m_JogviszMins == null) return false;
                return (m_JogviszMins.Count > 0);
            }
        }

        public bool Tarolhat
        {
            get
            {
                return (m_ErrorCount == 0);
            }
        }

        public bool JogviszMinTorolheto
        {
            get
            {
                // False when there is no entry date; otherwise true unless the record starts on
                // that date.
                return m_Belepdat != null && JogviszMinRecord.ErvKezd != (DateTime)m_Belepdat;
            }
        }

        private void JogviszminDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reads the view's current item rather than the event arguments, so the form follows
            // the collection view's position.
            JogviszMinRecord = (EditableJogviszMinRecord)JogviszMinRecords.CurrentItem;
        }

        private void UjJogviszMinButton_Click(object sender, RoutedEventArgs e)
        {
            // The new record is not added to m_JogviszMins; it reaches the grid only after a
            // successful save reloads the list.
            JogviszMinRecord = new EditableJogviszMinRecord(dbclient, m_DolgAlkId);
            JogviszMinRecord.UjJogviszMin = true;
            JogviszMinRecord.InEditMode = true;
            JogviszMinRecord.BeginEdit();
            // IsValid is called right after BeginEdit, and its return value is not used here.
            JogviszMinRecord.IsValid();
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
            }
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (JogviszMinRecords.CurrentItem != null)
            {
                JogviszMinRecord = (EditableJogviszMinRecord)JogviszMinRecords.CurrentItem;
                // UjJogviszMin false makes TarolButton_Click save with MuvType.Modositas instead
                // of Rogzites.
                JogviszMinRecord.UjJogviszMin = false;
                JogviszMinRecord.InEditMode = true;
                JogviszMinRecord.BeginEdit();
                JogviszMinRecord.IsValid();
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
                }
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (JogviszMinRecords.CurrentItem != null)
            {
                JogviszMinRecord = (EditableJogviszMinRecord)JogviszMinRecords.CurrentItem;
               
                // The grid reloads only when the user confirms and the call succeeds;
                // RogzitoLatszik is raised below in every case.
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                {
                    bool hibavan = false;
                    string errmess = String.Empty;
                    // Same call that TarolButton_Click makes, here passed the literal 2 as the
                    // operation code.
                    if (!dbclient.JogviszminMuv(JogviszMinRecord.Record, 2, ref errmess))
                    {
                        hibavan = true;
                    }
                    else
                    {
                        LoadDataToGrid(m_DolgAlkId, null);
                    }
                    if (hibavan)
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + errmess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else
                    {
                        MessageBox.Show("A törlés sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                }
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // Passing the current row lets LoadDataToGrid select the row with the same erv_kezd
            // again after the reload.
            EditableJogviszMinRecord aktrec = (EditableJogviszMinRecord)m_JogviszMinsView.CurrentItem;
            LoadDataToGrid(m_DolgAlkId, aktrec);
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string errmess = string.Empty;
            // The record leaves edit mode and the list reloads only after a successful save, so
            // on failure the entered values stay in the form.
            if (dbclient.JogviszminMuv(m_JogviszMinRecord.Record, (m_JogviszMinRecord.UjJogviszMin) ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref errmess))
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + errmess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            m_JogviszMinRecord.InEditMode = false;
            m_JogviszMinRecord.EndEdit();

            // The reload builds new record objects, so the saved record is located again by its
            // erv_kezd and replaces m_JogviszMinRecord.
            LoadDataToGrid(m_DolgAlkId, m_JogviszMinRecord);
        }


        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // CancelEdit restores the values captured by BeginEdit; a new record stays in the form
            // even though it was never added to the list.
            m_JogviszMinRecord.InEditMode = false;
            m_JogviszMinRecord.CancelEdit();
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
            }
        }

        /// <summary>
        /// Rebuilds the list for DolgAlkId and selects aktrec's row by erv_kezd, or the first row
        /// when aktrec is null or no row matches. With rows starting on A and B, an aktrec starting
        /// on B makes B current, and if B was deleted the first row becomes current.
        /// </summary>
        private void LoadDataToGrid(int DolgAlkId, EditableJogviszMinRecord aktrec)
        { 
            // betöltés közben ne fusson a kijelölésváltás kezelője
            JogviszMinDataGrid.SelectionChanged -= JogviszminDataGrid_SelectionChanged;
            List<JogviszMin> lista;
            try
            {
                // Exceptions from Clear are caught and ignored, so loading goes on with whatever
                // the list holds.
                m_JogviszMins.Clear();
            }
            catch(Exception exc)
            {
                string lng = exc.Message;
            }
            
            lista = dbclient.GetAllJogviszMinForDolgalk(DolgAlkId);
            foreach (JogviszMin id in lista)
            {
                EditableJogviszMinRecord rec = new EditableJogviszMinRecord(dbclient, id) ;
                m_JogviszMins.Add(rec);
            }
            // The setter raises its notifications even though the default view object is the same
            // one each time.
            JogviszMinRecords = CollectionViewSource.GetDefaultView(m_JogviszMins);
            JogviszMinRecords.Refresh();

            if (aktrec == null) JogviszMinRecords.MoveCurrentToFirst();
            else
            {
                bool siker = false;
                foreach(EditableJogviszMinRecord cu in JogviszMinRecords)
                {
                    // Only the first row with a matching erv_kezd is selected.
                    if (cu.Record.erv_kezd == aktrec.Record.erv_kezd)
                    {
                        JogviszMinRecords.MoveCurrentTo(cu);
                        siker = true;
                        break;
                    }
                }
                if (!siker) JogviszMinRecords.MoveCurrentToFirst();
            }


            if (JogviszMinRecords.CurrentItem != null)
            {
                JogviszMinRecord = (EditableJogviszMinRecord)JogviszMinRecords.CurrentItem;
            }
            else
            {
                // An empty list leaves no current item, so a blank record is set to keep the form
                // and the popup handlers, which dereference m_JogviszMinRecord, working on an
                // object.
                JogviszMinRecord = new EditableJogviszMinRecord(dbclient, m_DolgAlkId);
            }
            // Reattached only at the end, so MoveCurrentTo calls during the reload do not reach
            // JogviszminDataGrid_SelectionChanged.
            JogviszMinDataGrid.SelectionChanged += JogviszminDataGrid_SelectionChanged;
        }

        private void UserControl_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // While Alt is held, WPF reports the letter in SystemKey rather than Key.
            if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case System.Windows.Input.Key.T:
                        if (TarolButton.IsEnabled)
                        {
                            // Saving additionally requires Tarolhat, so Alt+T does nothing while
                            // binding validation errors remain.
                            if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, TarolButton));
                        }
                        break;
                    case System.Windows.Input.Key.S:
                        if (MegsemButton.IsEnabled)
                        {
                            // Raising ClickEvent runs the same handler as a mouse click.
                            MegsemButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, MegsemButton));
                        }
                        break;
                    case System.Windows.Input.Key.J:
                        if (UjJogviszMinButton.IsEnabled) UjJogviszMinButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, UjJogviszMinButton));
                        break;
                    case System.Windows.Input.Key.M:
                        if (ModositButton.IsEnabled) ModositButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, ModositButton));
                        break;
                    case System.Windows.Input.Key.R:
                        if (TorolButton.IsEnabled) TorolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, TorolButton));
                        break;
                }
            }
        }

        private void Validation_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            // Each Added increments and each other action decrements, so Tarolhat depends on every
            // error being reported once when added and once when removed.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
            else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        #endregion jogviszmin

        #region bjogviszpopup

        public bool BjogviszPopupVisible
        {
            get
            {
                return m_BjogviszPopupVisible;
            }
            set
            {
                // Setting the current value again raises nothing.
                if (m_BjogviszPopupVisible == value) return;
                m_BjogviszPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("BjogviszPopupVisible"));
            }
        }

        /// <summary>
        /// popup-ok bezárása
        /// </summary>
        private void OsszesPopupLetilt()
        {
            BjogviszPopupVisible = false;
        }


        private void BjogviszVisszaAd()
        {
            // With no list or no selected row, nothing is copied and the popup stays open.
            if (bjogviszwind.BjogviszRecords != null)
            {
                if (bjogviszwind.BjogviszRecords.CurrentItem != null)
                {
                    // ez maga az entity, amiben dolgozunk
                    m_JogviszMinRecord.BjogviszKod = ((EditableBjogviszRecord)bjogviszwind.BjogviszRecords.CurrentItem).BjogviszKod;
                    BjogviszPopupVisible = false;
                }
            }
        }

        #region bjogvisz popup

        private void BjogviszListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            BjogviszVisszaAd();
        }


        //gotfocus bjogviszkod
        private void tbBjogviszKod_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            // Sorrend is set to 1 for the code field and Keresett is seeded with the code already
            // typed before the popup opens.
            bjogviszwind.Sorrend = 1;
            bjogviszwind.Keresett = m_JogviszMinRecord.BjogviszKod;
            BjogviszPopupVisible = true;
        }

        private void tbBjogviszKod_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (bjogviszwind != null) //betöltés közben még null lehet
            {
                bjogviszwind.Keresett = m_JogviszMinRecord.BjogviszKod;
            }

        }

        private void tbBjogviszKod_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // A blank code leaves the popup open on Return or Tab; e.Handled is not set, so Tab
            // still moves focus.
            if (System.Windows.Input.Key.Return == e.Key || System.Windows.Input.Key.Tab == e.Key)
            {
                if (!String.IsNullOrWhiteSpace(JogviszMinRecord.BjogviszKod)) BjogviszVisszaAd();
            }
            else
            {
                if (System.Windows.Input.Key.Escape == e.Key)
                {
                    BjogviszPopupVisible = false;
                }
            }
        }

        private void btnPopupBK_Click(object sender, RoutedEventArgs e)
        {
            BjogviszVisszaAd();
        }

        private void btnPopupBC_Click(object sender, RoutedEventArgs e)
        {
            BjogviszPopupVisible = false;
        }

        private void tbBjogviszNev_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            // Unlike the code field, focusing the name field sets Sorrend to 0 and does not seed
            // Keresett.
            bjogviszwind.Sorrend = 0;
            BjogviszPopupVisible = true;
        }

        private void tbBjogviszNev_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (bjogviszwind != null) //betöltés közben még null lehet
            {
                // Keresett is taken from the record's BjogviszNev, not from the text box.
                bjogviszwind.Keresett = m_JogviszMinRecord.BjogviszNev;
            }
        }

        private void tbBjogviszNev_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (System.Windows.Input.Key.Return == e.Key || System.Windows.Input.Key.Tab == e.Key)
            {
                // Mirrors the code field: a non-blank name on Return or Tab takes the selected
                // picker row, and Escape closes the popup.
                if (!String.IsNullOrWhiteSpace(JogviszMinRecord.BjogviszNev)) BjogviszVisszaAd();
            }
            else
            {
                if (System.Windows.Input.Key.Escape == e.Key)
                {
                    BjogviszPopupVisible = false;
                }
            }

        }
        #endregion bjogvisz popup

        #endregion bjogviszpopup
    }
}
