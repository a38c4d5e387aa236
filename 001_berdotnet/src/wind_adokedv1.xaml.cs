/*
 * Shows the records returned by berdataprovider.GetAdokedvForDolg for one Dolgkod in a grid, with
 * new, edit, delete, refresh and store actions and a popup list for picking a title.
 * LoadDataToGrid refills the shared collection, takes its default view, picks the current item and
 * sets AdokedvRecord, which is the record the edit buttons and bindings work on. Edits use
 * BeginEdit, EndEdit and CancelEdit on that record, and a store or delete reloads the grid.
 * Validation_Error keeps a count of errors, and that count decides Tarolhat and whether the Alt+T
 * shortcut may store. The host window's move and resize events nudge the popup offset, and Dispose
 * removes these handlers and the picker.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using NumericTextBox;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_adokedv1.xaml
    /// </summary>
    public partial class wind_adokedv1 : UserControl , INotifyPropertyChanged , IDisposable
    {
        /// <summary>
        /// LoadDataToGrid clears and refills this collection in place instead of replacing it, so
        /// GetDefaultView keeps returning the same view on every reload.
        /// </summary>
        ObservableCollection<EditableAdokedvRecord> m_Adokedvs;
        /// <summary>
        /// The host window is kept after Loaded so that Dispose can detach the LocationChanged and
        /// SizeChanged handlers.
        /// </summary>
        Window w;

        public event PropertyChangedEventHandler PropertyChanged;
        private ICollectionView m_AdokedvsView = null;
        private int m_Dolgkod = 0;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Net number of validation errors: each Added adds one and each Removed takes one away.
        /// </summary>
        private int m_ErrorCount = 0;
        private bool m_TitulusPopupVisible = false;
        private wind_titulus tituluswind = null; 

        public wind_adokedv1(berdataprovider DBClient,int Dolgkod)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            // A single picker is created, placed into the st panel, and used for the whole life of
            // the control. Double-clicking its grid accepts a title.
            tituluswind = new wind_titulus(dbclient);
            m_Adokedvs = new ObservableCollection<EditableAdokedvRecord>();
            m_Dolgkod = Dolgkod;
            st.Children.Add(tituluswind);
            tituluswind.TitulusListDataGrid.MouseDoubleClick += TitulusListDataGrid_MouseDoubleClick;
            // The grid is filled before Loaded fires. Passing null for aktrec makes the first
            // record current.
            LoadDataToGrid(Dolgkod,null);
            this.Loaded += Adokedv_Loaded;
        }

        private void Adokedv_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler removes itself so the window events are attached only once, even if
            // Loaded is raised again.
            this.Loaded -= Adokedv_Loaded;
            w = Window.GetWindow(tbTitulus);
            // GetWindow returns null when the control is not inside a window, and then the popup
            // is not realigned on move or resize.
            if (w != null)
            {
                w.LocationChanged += w_LocationChanged;
                w.SizeChanged += w_SizeChanged;
            }
        }

        private void w_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Changing HorizontalOffset and then setting it back makes the popup work out its
            // position again, so it follows the window instead of staying where it was.
            var temp = popupTitulus.HorizontalOffset;
            popupTitulus.HorizontalOffset = temp + 0.01;
            popupTitulus.HorizontalOffset = temp;
        }

        private void w_LocationChanged(object sender, EventArgs e)
        {
            // Same realignment as on resize, done here when the window moves.
            var temp = popupTitulus.HorizontalOffset;
            popupTitulus.HorizontalOffset = temp + 0.01;
            popupTitulus.HorizontalOffset = temp;
        }

        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void DatePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            
            OsszesPopupLetilt();
        
        }


        public bool TitulusPopupVisible
        {
            set
            {
                // Writing the same value again raises no PropertyChanged.
                if (m_TitulusPopupVisible == value) return;
                m_TitulusPopupVisible = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("TitulusPopupVisible"));
            }
            get
            {
                return m_TitulusPopupVisible;
            }
        }

        private void TitulusListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TitulusVisszaAd();
        }

        private void tbTitulus_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            TitulusPopupVisible = true;
        }

        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            TitulusVisszaAd();
           
        }

        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            TitulusPopupVisible = false;
        }

        private void tbTitulus_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (tituluswind != null)
            {
                // Copies the record's AdosTarsTitulus into the picker's Keresett property.
                tituluswind.Keresett = m_AdokedvRecord.AdosTarsTitulus;
            }
        }

        private void tbTitulus_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return or Tab accepts the picker's current title only when the typed title is not
            // blank. The key is not marked handled, so Tab still moves focus.
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(AdokedvRecord.AdosTarsTitulus))
                    TitulusVisszaAd();
                
            }
            else if (Key.Escape == e.Key)
            {
                TitulusPopupVisible = false;
            }
        }

        private void TitulusVisszaAd()
        {
            // If the picker has no current item, nothing changes and the popup stays open.
            if (tituluswind.TitulusRecords.CurrentItem != null)
            {
                m_AdokedvRecord.AdosTarsTitulus = ((EditableTitulusRecord)tituluswind.TitulusRecords.CurrentItem).TitulusNev;
                TitulusPopupVisible = false;
            }
        }

        private void OsszesPopupLetilt()
        {
            TitulusPopupVisible = false;
        }


        public ICollectionView AdokedvRecords
        {
            set
            {
                m_AdokedvsView = value;
                // Reloading also changes VanAdokedv and AdokedvRecord, so bindings to those values
                // are notified here as well.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("AdokedvRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanAdokedv"));
                    PropertyChanged(this, new PropertyChangedEventArgs("AdokedvRecord"));
                }
            }
            get
            {
                return m_AdokedvsView;
            }
        }

        EditableAdokedvRecord m_AdokedvRecord = null;
        public EditableAdokedvRecord AdokedvRecord
        {
            set
            {
                // Compares references, so assigning the same instance raises no notification.
                if (m_AdokedvRecord == value) return;
                m_AdokedvRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("AdokedvRecord"));
                }

            }
            get
            {
                return m_AdokedvRecord;
            }
        }

        /// <summary>
        /// Computed from the collection on each read. It is only announced through the
        /// AdokedvRecords setter.
        /// </summary>
        public Boolean VanAdokedv
        {
            get
            {
                if (m_Adokedvs == null) return false;
                return m_Adokedvs.Count > 0;
            }
        }

        public bool Tarolhat
        {
            get
            {
                // True only while no validation errors are outstanding.
                return (m_ErrorCount == 0);
            }
        }

        private void UjAdokedvButton_Click(object sender, RoutedEventArgs e)
        {
            // The new record is not added to the collection. It shows up in the grid only after a
            // successful store and reload.
            AdokedvRecord = new EditableAdokedvRecord(dbclient,m_Dolgkod);
            AdokedvRecord.UjAdokedv = true;
            AdokedvRecord.InEditMode = true;
            AdokedvRecord.BeginEdit();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            AdokedvRecord = (EditableAdokedvRecord)AdokedvRecords.CurrentItem;
            AdokedvRecord.UjAdokedv = false;
            AdokedvRecord.InEditMode = true;
            AdokedvRecord.BeginEdit();
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                // Deletes the view's current item, which is not necessarily AdokedvRecord. After a
                // successful delete the reload passes null, so the first record becomes current.
                EditableAdokedvRecord rec = (EditableAdokedvRecord)m_AdokedvsView.CurrentItem;
                string hibauzenet = string.Empty;
                if (!dbclient.AdokedvMuv(rec.Record, 2, ref hibauzenet))
                {
                    MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hibauzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    LoadDataToGrid(m_Dolgkod,null);
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // Reloads the grid and selects the same record again by adokedv_azon, if it still
            // exists.
            EditableAdokedvRecord rec = (EditableAdokedvRecord)m_AdokedvsView.CurrentItem;
            LoadDataToGrid(m_Dolgkod,rec);
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string hibauzenet = string.Empty;
            // The grid's current item is captured before storing so the reload can select it
            // again. For a new record this is the row that was selected before, not the new
            // record.
            EditableAdokedvRecord elozorecord = (EditableAdokedvRecord)m_AdokedvsView.CurrentItem;
            // UjAdokedv chooses between MuvType.Rogzites and MuvType.Modositas.
            if (dbclient.AdokedvMuv(m_AdokedvRecord.Record,m_AdokedvRecord.UjAdokedv ? (short) MuvType.Rogzites : (short) MuvType.Modositas,ref hibauzenet))
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                // Editing ends only after a successful store. On failure the record stays in edit
                // mode and keeps the user's values.
                m_AdokedvRecord.InEditMode = false;
                m_AdokedvRecord.EndEdit();
                LoadDataToGrid(m_Dolgkod,elozorecord);
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        void LoadDataToGrid(int Dolgkod,EditableAdokedvRecord aktrec)
        {
            m_Adokedvs.Clear();
            var adatok = dbclient.GetAdokedvForDolg(Dolgkod);
            foreach (var item in adatok)
            {
                EditableAdokedvRecord rec = new EditableAdokedvRecord(dbclient,item);
                m_Adokedvs.Add(rec);
            }
            // Because the collection instance never changes, this returns the same view each time,
            // but the setter still raises its notifications.
            AdokedvRecords = CollectionViewSource.GetDefaultView(m_Adokedvs);
            AdokedvRecords.Refresh();
            if (aktrec == null)
                AdokedvRecords.MoveCurrentToFirst();
            else
            {
                bool volt = false;
                // A reload creates new EditableAdokedvRecord objects, so matching is done by
                // adokedv_azon and not by reference. For example, if aktrec has azon 5 and 5 is
                // still returned, that row becomes current; if it is gone, the first row is used.
                foreach (EditableAdokedvRecord rec in AdokedvRecords)
				{
                    if(rec.Record.adokedv_azon == aktrec.Record.adokedv_azon)
					{
                        AdokedvRecords.MoveCurrentTo(rec);
                        volt = true;
                        break;
					}
				}
                if (!volt) AdokedvRecords.MoveCurrentToFirst();
            }
    

            // When the list is empty, CurrentItem is null and an empty record for m_Dolgkod is
            // bound, so the edit fields are never bound to null.
            if ((EditableAdokedvRecord)AdokedvRecords.CurrentItem!= null)
            {
                AdokedvRecord = (EditableAdokedvRecord)AdokedvRecords.CurrentItem;
                
            }
			else
            {
                AdokedvRecord = new EditableAdokedvRecord(dbclient,m_Dolgkod);
            }
              
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            m_AdokedvRecord.InEditMode = false;
            // CancelEdit is expected to restore the values that were saved by BeginEdit.
            m_AdokedvRecord.CancelEdit();
        }

        private void AdokedvDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reads the view's CurrentItem rather than the event arguments.
            AdokedvRecord = (EditableAdokedvRecord)AdokedvRecords.CurrentItem;
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            //control, alt, shift
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                // While Alt is held, WPF reports the letter in SystemKey, not in Key.
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;

                }
            }
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            // Tarolhat depends on the count, so it is announced after every change to the count.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool disposed = false;

        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing once disposed is set.
            if (disposed) return;

            if (disposing)
                {
                    // Free managed objects.
                }
            // w is null if Loaded never ran or no window was found.
            if (w != null)
            {
                w.LocationChanged -= w_LocationChanged;
                w.SizeChanged -= w_SizeChanged;
            }
            // The picker's handler is removed before the field is cleared, because the handler
            // refers to this control.
            tituluswind.TitulusListDataGrid.MouseDoubleClick -= TitulusListDataGrid_MouseDoubleClick;
            tituluswind = null;
            PropertyChanged = null;
            // Removes the picker from the visual tree.
            st.Children.Clear();
            this.PreviewKeyDown -=UserControl_PreviewKeyDown;
            disposed = true;

        }

        #endregion

    }

}
