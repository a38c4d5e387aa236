/*
 * A WPF user control that lists one employee's Anyakedv records in a master grid and, for the
 * selected one, its AnyaGyerek rows in a detail grid. Data comes from the shared berdataprovider:
 * LoadDataToGrid rebuilds the master list and picks a current row, and LoadDataToAnyaGyerekGrid
 * then refills the detail list for that row. Both grids bind to default collection views over two
 * ObservableCollections that are cleared and refilled in place. Adding and editing go through
 * modal popups whose Closed handlers append new records. Deletes go to the database first, then
 * refresh the master list or remove the detail row locally.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Data;

namespace berdotnet
{
    public partial class wind_anyakedv : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing list for the master grid; it is created once in the constructor and only cleared
        /// and refilled afterwards, so its default view stays the same object.
        /// </summary>
        private ObservableCollection<EditableAnyakedvRecord> m_Anyakedvs = null;
        /// <summary>
        /// Backing list for the detail grid, refilled whenever the current master record changes.
        /// </summary>
        private ObservableCollection<EditableAnyaGyerekRecord> m_AnyaGyereks = null;
        private ICollectionView m_AnyakedvsView = null;
        private ICollectionView m_AnyaGyereksView = null;
        /// <summary>
        /// Employee key given to the constructor; every reload and every new master record uses it.
        /// </summary>
        private int m_Dolgkod = 0;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Built once in the constructor from the employee's Hozzat rows and handed to
        /// AnyaGyerekPopup; nothing in this control reloads it.
        /// </summary>
        private List<EditableHozzatartozoRecord> m_Hozzatartozok = null;
        private EditableAnyakedvRecord m_AnyakedvRecord = null;

        public event PropertyChangedEventHandler PropertyChanged;

        public wind_anyakedv(berdataprovider DBClient, int Dolgkod)
        {
            // DataContext is set to the control itself, so XAML bindings resolve against the
            // properties below. Both collections must exist before LoadDataToGrid runs, because it
            // clears them.
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;
            m_Anyakedvs = new ObservableCollection<EditableAnyakedvRecord>();
            m_AnyaGyereks = new ObservableCollection<EditableAnyaGyerekRecord>();
            m_Dolgkod = Dolgkod;
            m_Hozzatartozok = new List<EditableHozzatartozoRecord>();
            List<Hozzat> hozzatartozok = dbclient.GetHozzatartozoForDolg(m_Dolgkod);
            foreach(Hozzat hozz in hozzatartozok)
            {
                m_Hozzatartozok.Add(new EditableHozzatartozoRecord(dbclient, hozz));
            }

            LoadDataToGrid(Dolgkod, null);
        }

        public ICollectionView AnyakedvRecords
        {
            get
            {
                return m_AnyakedvsView;
            }
            set
            {
                // The setter also announces VanAnyakedv and AnyakedvRecord, because a new view
                // usually comes with a changed count and a new current record.
                m_AnyakedvsView = value;
                if (PropertyChanged !=null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("AnyakedvRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanAnyakedv"));
                    PropertyChanged(this, new PropertyChangedEventArgs("AnyakedvRecord"));
                }
            }
        }

        public ICollectionView AnyaGyerekRecords
        {
            get
            {
                return m_AnyaGyereksView;
            }
            set
            {
                // Raises VanAnyaGyerek together with the view so anything bound to the emptiness
                // flag updates after each reload.
                m_AnyaGyereksView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("AnyaGyerekRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanAnyaGyerek"));
                }
            }
        }

        public EditableAnyakedvRecord AnyakedvRecord
        {
            get
            {
                return m_AnyakedvRecord;
            }
            set
            {
                // Assigning the same value returns early and raises no PropertyChanged.
                if (m_AnyakedvRecord == value) return;
                m_AnyakedvRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("AnyakedvRecord"));
                }
            }
        }

        public bool VanAnyakedv
        {
            get
            {
                if (m_Anyakedvs == null) return false;
                return m_Anyakedvs.Count > 0;
            }
        }

        public bool VanAnyaGyerek
        {
            get
            {
                if (m_AnyaGyereks == null) return false;
                return m_AnyaGyereks.Count > 0;
            }
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only a pure Alt chord counts; Alt+Shift+J does not match. With Alt held, WPF reports
            // the letter in SystemKey rather than Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.J:
                        // Raising ClickEvent runs the same handler as a mouse click. The IsEnabled
                        // check keeps a disabled button's action from firing through the shortcut.
                        if (UjAnyakedvButton.IsEnabled) UjAnyakedvButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, UjAnyakedvButton));
                        break;
                    case Key.M:
                        if (ModositButton.IsEnabled) ModositButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, ModositButton));
                        break;
                    case Key.R:
                        if (TorolButton.IsEnabled) TorolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, TorolButton));
                        break;
                }
            }
        }

        private void AnyakedvDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // If the selection clears and there is no current item, the detail grid keeps its
            // previous rows.
            if (m_AnyakedvsView.CurrentItem!=null)
            {
                AnyakedvRecord = (EditableAnyakedvRecord)AnyakedvRecords.CurrentItem;
                LoadDataToAnyaGyerekGrid(AnyakedvRecord);
            }
        }

        private void LoadDataToAnyaGyerekGrid(EditableAnyakedvRecord aktrec)
        {
            // Clearing in place keeps the collection instance and its default view, so bindings to
            // AnyaGyerekRecords stay attached.
            m_AnyaGyereks.Clear();
            List<AnyaGyerek> aks = dbclient.GetAllAnyaGyerekForAnyakedv(aktrec.AnyakedvAzon);
            foreach (AnyaGyerek ak in aks)
            {
                // Each detail row gets the parent's AnyakedvTol and AnyakedvIg along with its own
                // data.
                EditableAnyaGyerekRecord newrecord = new EditableAnyaGyerekRecord(dbclient, ak, aktrec.AnyakedvTol, aktrec.AnyakedvIg);
                m_AnyaGyereks.Add(newrecord);
            }

            AnyaGyerekRecords = CollectionViewSource.GetDefaultView(m_AnyaGyereks);
            // Sort descriptions are cleared first because GetDefaultView returns the same view on
            // every call; without this each reload would add another HozzatNev sort.
            AnyaGyerekRecords.SortDescriptions.Clear();
            AnyaGyerekRecords.SortDescriptions.Add(new System.ComponentModel.SortDescription("HozzatNev", System.ComponentModel.ListSortDirection.Ascending));
            AnyaGyerekRecords.Refresh();
            AnyaGyerekRecords.MoveCurrentToFirst();
            if (AnyaGyerekDataGrid.SelectedItem != null) AnyaGyerekDataGrid.ScrollIntoView(AnyaGyerekDataGrid.SelectedItem);
        }

        private void UjAnyakedvButton_Click(object sender, RoutedEventArgs e)
        {
            // A fresh record for this employee, flagged with UjAnyakedv so the Closed handler
            // knows to append it once the dialog is confirmed.
            EditableAnyakedvRecord rec = new EditableAnyakedvRecord(dbclient, m_Dolgkod);
            rec.UjAnyakedv = true;
            AnyakedvPopup anyakedvpopup = new AnyakedvPopup(dbclient, rec);
            anyakedvpopup.Owner = Window.GetWindow(this);
            anyakedvpopup.WindowTitle = "Új Négy gyermekes anyák adómentessége";
            anyakedvpopup.Closed += new EventHandler(AnyakedvPopup_Closed);
            anyakedvpopup.ShowDialog();
        }

        private void AnyakedvPopup_Closed(object sender, EventArgs e)
        {
            AnyakedvPopup child = sender as AnyakedvPopup;
            if (child != null)
            {
                // Only a DialogResult of true counts as confirmation. Closing the window or
                // cancelling leaves the lists unchanged.
                if (child.DialogResult.HasValue && child.DialogResult.Value)
                {
                    // An edited record is the object the grid already holds, so it is not added
                    // again. Only a record flagged new is appended.
                    if (child.AnyakedvRecord.UjAnyakedv == true)
                    {
                        m_Anyakedvs.Add(child.AnyakedvRecord);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("AnyakedvRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanAnyakedv"));
                        }
                    }
                }

                // Dispose is called only when the popup type implements IDisposable; otherwise the
                // popup is just dropped.
                if (child is IDisposable)
                {
                    (child as IDisposable).Dispose();
                }
            }
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (AnyakedvRecords.CurrentItem != null)
            {
                // The popup receives the grid's own record object, not a copy made here.
                AnyakedvPopup popup = new AnyakedvPopup(dbclient, (EditableAnyakedvRecord)AnyakedvRecords.CurrentItem);
                popup.Owner = Window.GetWindow(this);
                popup.WindowTitle = "Négy gyermekes anyák adómentességének módosítása";
                // Clearing the flag makes AnyakedvPopup_Closed treat this close as an edit, so the
                // record is not appended a second time.
                popup.AnyakedvRecord.UjAnyakedv = false;
                popup.Closed += new EventHandler(AnyakedvPopup_Closed);
                popup.ShowDialog();
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (AnyakedvRecords.CurrentItem != null)
            {
                MessageBoxResult resultbuttons = MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel);
                if (resultbuttons == MessageBoxResult.OK)
                {
                    EditableAnyakedvRecord rec = (EditableAnyakedvRecord)m_AnyakedvsView.CurrentItem;
                    string sqlstr = string.Empty;
                    // The record goes to AnyakedvMuv with the value 2. On failure, the message
                    // shows whatever text the call left in sqlstr.
                    if (!dbclient.AnyakedvMuv(rec.Record, 2, ref sqlstr))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + sqlstr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        // Passing null as aktrec makes the reload select the first remaining
                        // record.
                        LoadDataToGrid(m_Dolgkod, null);
                    }
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // The current record is passed on so the reload can find the same row again by its
            // key.
            EditableAnyakedvRecord currentitem = (EditableAnyakedvRecord)m_AnyakedvsView.CurrentItem;
            LoadDataToGrid(m_Dolgkod, currentitem);
        }

        private void LoadDataToGrid(int Dolgkod, EditableAnyakedvRecord aktrec)
        {
            // The selection handler is detached while the list is cleared, refilled and
            // repositioned, so those steps do not reload the detail grid halfway through; it is
            // attached again at the end. Removing a handler that is not attached, as on the first
            // call from the constructor, does nothing.
            AnyakedvDataGrid.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(AnyakedvDataGrid_SelectionChanged);
            m_Anyakedvs.Clear();
            List<AnyaKedv> anyls = dbclient.GetAnyakedvForDolg(Dolgkod);
            foreach (AnyaKedv anykedv in anyls)
            {
                EditableAnyakedvRecord newrecord = new EditableAnyakedvRecord(dbclient, anykedv);
                m_Anyakedvs.Add(newrecord);
            }

            // Assigning the view through the property raises the notifications even though
            // GetDefaultView returns the same view as before.
            AnyakedvRecords = CollectionViewSource.GetDefaultView(m_Anyakedvs);
            AnyakedvRecords.Refresh();
            if (aktrec == null) AnyakedvRecords.MoveCurrentToFirst();
              else
            {
                bool voltrekord = false;
                foreach (EditableAnyakedvRecord wnd in AnyakedvRecords)
                {
                    // Records are matched by anyakedv_azon, because the reload built new wrapper
                    // objects and the old reference is no longer in the list. Example: if the
                    // selected row had key 5, the new row with key 5 becomes current. If no row
                    // has key 5 any more, voltrekord stays false and the first row is chosen.
                    if (wnd.Record.anyakedv_azon == aktrec.Record.anyakedv_azon)
                    {
                        AnyakedvRecords.MoveCurrentTo(wnd);
                        voltrekord = true;
                        break;
                    }
                }

                if (!voltrekord) AnyakedvRecords.MoveCurrentToFirst();
            }

            if ((EditableAnyakedvRecord)AnyakedvRecords.CurrentItem != null)
            {
                AnyakedvRecord = (EditableAnyakedvRecord)AnyakedvRecords.CurrentItem;
                LoadDataToAnyaGyerekGrid(AnyakedvRecord);
            }
            else
            {
                // With no records, AnyakedvRecord becomes an empty record for this employee
                // instead of null, and the detail list is emptied, so the detail grid does not
                // show rows from an earlier selection.
                AnyakedvRecord = new EditableAnyakedvRecord(dbclient, m_Dolgkod);
                m_AnyaGyereks.Clear();
                AnyaGyerekRecords = CollectionViewSource.GetDefaultView(m_AnyaGyereks);
            }


            if (AnyakedvDataGrid.SelectedItem != null) AnyakedvDataGrid.ScrollIntoView(AnyakedvDataGrid.SelectedItem);
            AnyakedvDataGrid.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(AnyakedvDataGrid_SelectionChanged);
        }

        public bool VanHozzatartozo
        {
            get
            {
                // Reflects only the list built in the constructor.
                return m_Hozzatartozok.Count > 0;
            }
        }

        private void UjAnyaGyerekButton_Click(object sender, RoutedEventArgs e)
        {
            // A detail row can only be added under a current master record.
            if (m_AnyakedvsView.CurrentItem!=null)
            {
                AnyakedvRecord = (EditableAnyakedvRecord)AnyakedvRecords.CurrentItem;
                // The new row is tied to the current record's AnyakedvAzon and gets its
                // AnyakedvTol–AnyakedvIg range.
                EditableAnyaGyerekRecord rec = new EditableAnyaGyerekRecord(dbclient, m_Dolgkod, AnyakedvRecord.AnyakedvAzon, AnyakedvRecord.AnyakedvTol, AnyakedvRecord.AnyakedvIg);
                rec.UjAnyaGyerek = true;
                AnyaGyerekPopup anyagyerekpopup = new AnyaGyerekPopup(dbclient, rec, m_Hozzatartozok);
                anyagyerekpopup.Owner = Window.GetWindow(this);
                anyagyerekpopup.WindowTitle = "Adónyilatkozaton feltüntetett eltartott adatainak rögzítése";
                anyagyerekpopup.Closed += new EventHandler(AnyaGyerekPopup_Closed);
                anyagyerekpopup.ShowDialog();
            }
        }

        private void AnyaGyerekPopup_Closed(object sender, EventArgs e)
        {
            AnyaGyerekPopup child = sender as AnyaGyerekPopup;
            if (child != null)
            {
                if (child.DialogResult.HasValue && child.DialogResult.Value)
                {
                    // As with master records, only a row flagged UjAnyaGyerek is appended; other
                    // confirmed closes change nothing here.
                    if (child.AnyaGyerekRecord.UjAnyaGyerek == true)
                    {
                        m_AnyaGyereks.Add(child.AnyaGyerekRecord);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("AnyaGyerekRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanAnyaGyerek"));
                        }
                    }
                }
            }
        }

        private void AnyaGyerekTorolButton_Click(object sender, RoutedEventArgs e)
        {
            // Returns before asking for confirmation if the detail view was never built or has no
            // current row.
            if (m_AnyaGyereksView == null || m_AnyaGyereksView.CurrentItem == null) return;
            MessageBoxResult resultbuttons = MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel);
            if (resultbuttons == MessageBoxResult.OK)
            {
                EditableAnyaGyerekRecord rec = (EditableAnyaGyerekRecord)m_AnyaGyereksView.CurrentItem;
                string sqlstr = string.Empty;
                // The value 2 is passed to AnyaGyerekMuv exactly as in the master delete. The row
                // stays on screen unless the call returns true.
                if (!dbclient.AnyaGyerekMuv(rec.Record, 2, ref sqlstr))
                {
                    MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + sqlstr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    // The row is removed only from the local list, with no reload, so the other
                    // rows and their order stay as they are.
                    m_AnyaGyereks.Remove(rec);
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("AnyaGyerekRecords"));
                        PropertyChanged(this, new PropertyChangedEventArgs("VanAnyaGyerek"));
                    }
                }
            }
        }
    }
}
