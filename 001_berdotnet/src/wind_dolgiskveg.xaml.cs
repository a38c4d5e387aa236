/*
 * A WPF user control that lists, creates, edits, deletes and stores the records belonging to one
 * dolgkod value, all through the berdataprovider passed in. LoadDataToGrid rebuilds m_IskVegs from
 * the provider and wraps it in the default collection view. It also picks the current row, which
 * becomes IskVegRecord, the object the edit fields and buttons act on. Two wind_iskveg lookups,
 * one built with false and one with true, sit in popups that open when their text boxes get focus.
 * Text typed into those boxes is pushed to the lookup's Keresett, and Enter, Tab, a double-click
 * or the popup button copies the chosen IskAzon back into IskVegRecord. Validation errors are
 * counted to gate storing, and Dispose detaches the window and application handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Globalization;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_dolgiskveg.xaml
    /// </summary>
    public partial class wind_dolgiskveg : UserControl, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Raised by hand from the property setters and from Validation_Error; Dispose sets it to
        /// null.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Default view over m_IskVegs; its CurrentItem decides which record the modify, delete and
        /// refresh buttons act on.
        /// </summary>
        ICollectionView m_IskVegsView = null;
        /// <summary>
        /// Created once in the constructor and refilled in place by LoadDataToGrid, so the view
        /// stays bound to the same collection.
        /// </summary>
        ObservableCollection<EditableDolgIskvegRecord> m_IskVegs;

        int m_DolgKod = 0;
        berdataprovider dbclient = null;

        /// <summary>
        /// Hosting window, found on first Loaded and kept so Dispose can detach its LocationChanged
        /// and SizeChanged handlers.
        /// </summary>
        Window iw;

        Window iwksh;

        /// <summary>
        /// Incremented for each added validation error and decremented for each removed one;
        /// Tarolhat is true only while it is zero.
        /// </summary>
        int m_ErrorCount = 0;
        bool m_IskVegPopupVisible = false;
        wind_iskveg iskvegwind = null;
        bool m_IskVegKSHPopupVisible = false;
        wind_iskveg iskvegkshwind = null;
        EditableDolgIskvegRecord m_IskVegRecord = null;
        bool disposed = false;

        /// <summary>
        /// InitializeComponent must run first, because the panels and text boxes used below are
        /// created by it. Window lookup waits for Loaded, because Window.GetWindow returns null
        /// until the control sits inside a window.
        /// </summary>
        public wind_dolgiskveg(berdataprovider DBClient, int dolgkod)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;

            iskvegwind = new wind_iskveg(dbclient, false);
            iskvegkshwind = new wind_iskveg(dbclient, true);

            m_IskVegs = new ObservableCollection<EditableDolgIskvegRecord>();
            m_DolgKod = dolgkod;
            LoadDataToGrid(dolgkod,null);

            stIskVeg.Children.Add(iskvegwind);
            iskvegwind.IskvegListDataGrid.MouseDoubleClick += IskVegListDataGrid_MouseDoubleClick;
            this.Loaded += wind_iskveg_Loaded;

            stIskVegKSH.Children.Add(iskvegkshwind);
            iskvegkshwind.IskvegListDataGrid.MouseDoubleClick += IskVegKSHListDataGrid_MouseDoubleClick;
            this.Loaded += wind_iskvegksh_Loaded;

            // Closes both popups whenever the application loses activation, so they do not stay on
            // screen over other programs.
            Application.Current.Deactivated += Current_Deactivated;
        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void wind_iskveg_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaches itself, so the window handlers are attached once even if Loaded fires again
            // after the control is re-parented.
            this.Loaded -= wind_iskveg_Loaded;
            iw = Window.GetWindow(this.tbIskVegKod);
            if (iw != null)
            {
                iw.LocationChanged += iw_LocationChanged;
                iw.SizeChanged += iw_SizeChanged;
            }
        }

        private void wind_iskvegksh_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= wind_iskvegksh_Loaded;
            iwksh = Window.GetWindow(this.tbIskVegKSHKod);
            if (iwksh != null)
            {
                iwksh.LocationChanged += iwksh_LocationChanged;
                iwksh.SizeChanged += iwksh_SizeChanged;
            }
        }

        private void iw_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Setting the offset to a different value and then back makes the popup recompute its
            // position, so it follows the window when the window is resized or moved.
            double o = this.popupIskVeg.HorizontalOffset;
            this.popupIskVeg.HorizontalOffset = o + 0.01;
            this.popupIskVeg.HorizontalOffset = o;
        }

        private void iw_LocationChanged(object sender, EventArgs e)
        {
            double o = this.popupIskVeg.HorizontalOffset;
            this.popupIskVeg.HorizontalOffset = o + 0.01;
            this.popupIskVeg.HorizontalOffset = o;
        }

        private void iwksh_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double o = this.popupIskVegKSH.HorizontalOffset;
            this.popupIskVegKSH.HorizontalOffset = o + 0.01;
            this.popupIskVegKSH.HorizontalOffset = o;
        }

        private void iwksh_LocationChanged(object sender, EventArgs e)
        {
            double o = this.popupIskVegKSH.HorizontalOffset;
            this.popupIskVegKSH.HorizontalOffset = o + 0.01;
            this.popupIskVegKSH.HorizontalOffset = o;
        }

        /// <summary>
        /// Assigning the view also announces VanIskVeg and IskVegRecord, because bindings to both
        /// depend on the newly loaded list.
        /// </summary>
        public ICollectionView IskVegRecords
        {
            get { return m_IskVegsView; }
            set 
            { 
                m_IskVegsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IskVegRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanIskVeg"));
                    PropertyChanged(this, new PropertyChangedEventArgs("IskVegRecord"));
                }
            }
        }

        public EditableDolgIskvegRecord IskVegRecord
        {
            get { return m_IskVegRecord; }
            set 
            { 
                // Reassigning the same record raises no notification.
                if (m_IskVegRecord == value) return;
                m_IskVegRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IskVegRecord"));
                }
            }
        }

        bool m_DatumFocused;
        public bool DatumFocused
        {
            get { return m_DatumFocused; }
            // Unlike the other setters, this one raises the notification on every assignment, even
            // when the value does not change.
            set 
            {
                m_DatumFocused = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DatumFocused"));
                }
            }
        }

        /// <summary>
        /// Reads the underlying collection, not the view, and returns false once Dispose has set
        /// the collection to null.
        /// </summary>
        public bool VanIskVeg
        {
            get
            {
                if (m_IskVegs == null) return false;
                return m_IskVegs.Count > 0;
            }
        }

        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }

        /// <summary>
        /// Starts a blank record for m_DolgKod. UjIskVeg is set to true so that TarolButton_Click
        /// sends MuvType.Rogzites instead of MuvType.Modositas.
        /// </summary>
        private void UjDolgIskVegButton_Click(object sender, RoutedEventArgs e)
        {
            IskVegRecord = new EditableDolgIskvegRecord(dbclient, m_DolgKod);
            IskVegRecord.UjIskVeg = true;
            IskVegRecord.InEditMode = true;
            IskVegRecord.BeginEdit();
            IskVegRecord.IsValid();
            DatumFocused = true;
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing when the list has no current row.
            if (this.IskVegRecords.CurrentItem != null)
            {
                IskVegRecord = (EditableDolgIskvegRecord)IskVegRecords.CurrentItem;
                IskVegRecord.UjIskVeg = false;
                IskVegRecord.InEditMode = true;
                IskVegRecord.BeginEdit();
                DatumFocused = false;
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
            {
                // Deletes the view's current row by passing operation code 2. On failure the
                // provider's message text is shown and the list stays as it was.
                EditableDolgIskvegRecord d = (EditableDolgIskvegRecord)m_IskVegsView.CurrentItem;
                string Hibauzenet = string.Empty;
                if (!dbclient.DolgIskVegMuv(d.Record, 2, ref Hibauzenet))
                {
                    MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + Hibauzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);                    
                }
                else
                {
                    // Reloads with no record to keep, so the first remaining row becomes current.
                    LoadDataToGrid(m_DolgKod, null);
                    MessageBox.Show("A törlés sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);                    
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // Passing the current row makes LoadDataToGrid reselect the row with the same ErvKezd
            // after reloading.
            EditableDolgIskvegRecord ddr = (EditableDolgIskvegRecord)m_IskVegsView.CurrentItem;
            LoadDataToGrid(m_DolgKod, ddr);
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string Hibauzenet = string.Empty;
            // The operation is chosen from UjIskVeg, and the provider returns its error text
            // through Hibauzenet.
            if (dbclient.DolgIskVegMuv(m_IskVegRecord.Record, (m_IskVegRecord.UjIskVeg?(short)MuvType.Rogzites:(short)MuvType.Modositas), ref Hibauzenet))            
            {
                // Edit mode ends only on success. On failure the record stays editable, so the
                // user can correct it and store again.
                m_IskVegRecord.InEditMode = false;
                m_IskVegRecord.EndEdit();
                // Passing the stored record reselects it by its erv_kezd in the rebuilt list.
                LoadDataToGrid(m_DolgKod, m_IskVegRecord);
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + Hibauzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            m_IskVegRecord.InEditMode = false;
            m_IskVegRecord.CancelEdit();
        }

        /// <summary>
        /// The list is rebuilt from scratch, so every row is a new EditableDolgIskvegRecord. The
        /// old objects, including aktrec, are matched only by their start value and not by
        /// reference.
        /// </summary>
        private void LoadDataToGrid(int DolgKod, EditableDolgIskvegRecord aktrec)
        {
            m_IskVegs.Clear();
            List<DolgIskVeg> ddlst = dbclient.GetIkskvegForDolg(DolgKod);
            foreach (DolgIskVeg d in ddlst)
            {
                EditableDolgIskvegRecord ddr = new EditableDolgIskvegRecord(dbclient, d);
                m_IskVegs.Add(ddr);
            }
            this.IskVegRecords = CollectionViewSource.GetDefaultView(m_IskVegs);
            this.IskVegRecords.Refresh();
            if (aktrec == null) this.IskVegRecords.MoveCurrentToFirst();
            else
            {
                bool bFound = false;
                foreach (EditableDolgIskvegRecord ddr in this.IskVegRecords)
                {
                    // The first row whose ErvKezd equals aktrec's erv_kezd wins. For example, if
                    // the stored record matches the third loaded row, that row becomes current; if
                    // none match, for instance after a delete, the first row is used.
                    if (ddr.ErvKezd == aktrec.Record.erv_kezd)
                    {
                        this.IskVegRecords.MoveCurrentTo(ddr);
                        bFound = true;
                        break;
                    }
                }
                if (!bFound) this.IskVegRecords.MoveCurrentToFirst();
            }
            if ((EditableDolgIskvegRecord)IskVegRecords.CurrentItem != null)
            {
                IskVegRecord = (EditableDolgIskvegRecord)IskVegRecords.CurrentItem;
            }
            else
            {
                // An empty list leaves CurrentItem null, so a blank record for m_DolgKod is
                // supplied and the edit bindings always have a target.
                IskVegRecord = new EditableDolgIskvegRecord(dbclient, m_DolgKod);
            }
        }

        public bool IskVegPopupVisible
        {
            get { return m_IskVegPopupVisible; }
            set
            {
                if (m_IskVegPopupVisible == value) return;
                m_IskVegPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("IskVegPopupVisible"));
            }
        }

        /// <summary>
        /// Copies the lookup's current IskAzon into IskVegKod and closes the popup. When the lookup
        /// has no current row, nothing changes and the popup stays open.
        /// </summary>
        private void IskVegVisszaAd()
        {
            if (iskvegwind.IskvegRecords.CurrentItem != null)
            {
                m_IskVegRecord.IskVegKod = ((EditableIskvegRecord)iskvegwind.IskvegRecords.CurrentItem).IskAzon;
                IskVegPopupVisible = false;
            }
        }

        private void IskVegListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            IskVegVisszaAd();
        }

        private void tbIskVegKod_GotFocus(object sender, RoutedEventArgs e)
        {
            // The code box sets Sorrend to 1 and the name box sets it to 0, so the lookup is
            // configured for the field that opened it.
            iskvegwind.Sorrend = 1;
            IskVegPopupVisible = true;
        }

        private void tbIskVegKod_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The guard covers calls made before the record or the lookup exist, such as text set
            // while the constructor is still running.
            if (m_IskVegRecord != null && iskvegwind != null) iskvegwind.Keresett = m_IskVegRecord.IskVegKod.ToString();
        }

        private void tbIskVegKod_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The event is not marked handled, so after a Tab the value is taken and focus still
            // moves on.
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                IskVegVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    IskVegPopupVisible = false;
                }
            }
        }

        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            IskVegVisszaAd();
        }

        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            IskVegPopupVisible = false;
        }

        private void tbIskVegNev_GotFocus(object sender, RoutedEventArgs e)
        {
            iskvegwind.Sorrend = 0;
            IskVegPopupVisible = true;
        }

        private void tbIskVegNev_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (m_IskVegRecord != null && iskvegwind != null) iskvegwind.Keresett = m_IskVegRecord.IskVegNev;
        }

        private void tbIskVegNev_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                // Unlike the code box, the name box takes a value only when the typed name is not
                // blank.
                if (!string.IsNullOrWhiteSpace(IskVegRecord.IskVegNev)) IskVegVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    IskVegPopupVisible = false;
                }
            }
        }

        private void IskVegDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // CurrentItem can be null here, for example after the list is cleared, and the setter
            // accepts null.
            this.IskVegRecord = (EditableDolgIskvegRecord)IskVegRecords.CurrentItem;
        }

        /// <summary>
        /// Fields without a lookup close both popups when they get focus.
        /// </summary>
        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void OsszesPopupLetilt()
        {
            IskVegPopupVisible = false;
            IskVegKSHPopupVisible = false;
        }

        private void DatePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only a plain Alt counts, so Alt combined with Shift or Ctrl is ignored. While Alt is
            // held, WPF reports the pressed key in SystemKey rather than Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (TarolButton.IsEnabled)
                        {
                            // Raising Click runs the same handler as a mouse click, but only when
                            // the button is enabled, and storing also requires Tarolhat.
                            if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        }
                        break;

                    case Key.S:
                        if (MegsemButton.IsEnabled)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        }
                        break;

                    case Key.J:
                        if (UjDolgIskVegButton.IsEnabled) UjDolgIskVegButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjDolgIskVegButton));
                        break;

                    case Key.M:
                        if (ModositButton.IsEnabled) ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModositButton));
                        break;

                    case Key.R:
                        if (TorolButton.IsEnabled) TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
                        break;

                }
            }
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Every action other than Added counts as a removal. The count returns to zero only if
            // each added error is later removed.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        #region IDisposable Members
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes repeated calls do nothing. Handlers on the window and on
        /// Application.Current are removed, because those objects outlive the control and would
        /// otherwise keep it reachable.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed) return;

            if (iw != null)
            {
                iw.LocationChanged -= iw_LocationChanged;
                iw.SizeChanged -= iw_SizeChanged;
            }

            iskvegwind.IskvegListDataGrid.MouseDoubleClick -= IskVegListDataGrid_MouseDoubleClick;
            iskvegwind = null;
            // Removes the lookup from its panel after its grid handler is detached and the field
            // cleared.
            stIskVeg.Children.Clear();

            if (iwksh != null)
            {
                iwksh.LocationChanged -= iwksh_LocationChanged;
                iwksh.SizeChanged -= iwksh_SizeChanged;
            }

            iskvegkshwind.IskvegListDataGrid.MouseDoubleClick -= IskVegKSHListDataGrid_MouseDoubleClick;
            iskvegkshwind = null;
            stIskVegKSH.Children.Clear();

            this.PropertyChanged = null;

            this.PreviewKeyDown -= UserControl_PreviewKeyDown;

            // After this, VanIskVeg reports false and LoadDataToGrid can no longer be used.
            m_IskVegs.Clear();
            m_IskVegs = null;

            Application.Current.Deactivated -= Current_Deactivated;
            disposed = true;
        }
        #endregion

        /// <summary>
        /// Bound to the second popup's visibility; it is closed together with the first by
        /// OsszesPopupLetilt.
        /// </summary>
        public bool IskVegKSHPopupVisible
        {
            get { return m_IskVegKSHPopupVisible; }
            set
            {
                if (m_IskVegKSHPopupVisible == value) return;
                m_IskVegKSHPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("IskVegKSHPopupVisible"));
            }
        }

        /// <summary>
        /// Same as IskVegVisszaAd, but fills IskVegKSHKod from the lookup built with true.
        /// </summary>
        private void IskVegKSHVisszaAd()
        {
            if (iskvegkshwind.IskvegRecords.CurrentItem != null)
            {
                m_IskVegRecord.IskVegKSHKod = ((EditableIskvegRecord)iskvegkshwind.IskvegRecords.CurrentItem).IskAzon;
                IskVegKSHPopupVisible = false;
            }
        }

        private void IskVegKSHListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            IskVegKSHVisszaAd();
        }

        private void tbIskVegKSHKod_GotFocus(object sender, RoutedEventArgs e)
        {
            iskvegkshwind.Sorrend = 1;
            IskVegKSHPopupVisible = true;
        }

        private void tbIskVegKSHKod_TextChanged(object sender, TextChangedEventArgs e)
        {
            // IskVegKSHKod is nullable, and ToString on an empty value gives an empty string, so
            // the lookup search is cleared.
            if (m_IskVegRecord != null && iskvegkshwind != null) iskvegkshwind.Keresett = m_IskVegRecord.IskVegKSHKod.ToString();
        }

        private void tbIskVegKSHKod_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                // The code box takes a value only when IskVegKSHKod has one. With an empty box,
                // Enter or Tab leaves the popup as it is.
                if (IskVegRecord.IskVegKSHKod.HasValue) IskVegKSHVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    IskVegKSHPopupVisible = false;
                }
            }
        }

        private void btnPopupKSHK_Click(object sender, RoutedEventArgs e)
        {
            IskVegKSHVisszaAd();
        }

        private void btnPopupKSHC_Click(object sender, RoutedEventArgs e)
        {
            IskVegKSHPopupVisible = false;
        }

        private void tbIskVegKSHNev_GotFocus(object sender, RoutedEventArgs e)
        {
            iskvegkshwind.Sorrend = 0;
            IskVegKSHPopupVisible = true;
        }

        private void tbIskVegKSHNev_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (m_IskVegRecord != null && iskvegkshwind != null) iskvegkshwind.Keresett = m_IskVegRecord.IskVegKSHNev;
        }

        private void tbIskVegKSHNev_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                // The name box takes a value only when the typed name is not blank.
                if (!string.IsNullOrWhiteSpace(IskVegRecord.IskVegKSHNev)) IskVegKSHVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    IskVegKSHPopupVisible = false;
                }
            }
        }
    }

    /// <summary>
    /// A one-way boolean inverter shared through the static Instance. Both directions return true
    /// for anything that is not a boolean true: true gives false, while false, null or a
    /// non-boolean value give true.
    /// </summary>
    internal sealed class InverseBooleanConverterHolder : IValueConverter
    {
        public static readonly InverseBooleanConverterHolder Instance = new InverseBooleanConverterHolder();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }
    }
}
