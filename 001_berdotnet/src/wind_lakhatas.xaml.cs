/*
 * Shows an employee's housing-support records in one grid and, for the selected record, its
 * per-year breakdown rows in a second grid. Both grids bind through ICollectionView properties
 * over ObservableCollections, with this control as its own DataContext. Choosing a row in the
 * first grid sets LakhatasRecord and reloads the breakdown list for that record. New, edit and
 * delete actions go through modal popup windows or provider calls on dbclient. After each change
 * LoadDataToGrid refills the main list and picks the current row again by LakhatasAzon.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_lakhatas.xaml
    /// </summary>
    /// 
    public partial class wind_lakhatas : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing list for the main grid; it is cleared and refilled in place, so the same
        /// instance, and the same default view, stays bound.
        /// </summary>
        ObservableCollection<EditableLakhatasRecord> m_Lakhatas;
        /// <summary>
        /// Backing list for the breakdown grid, refilled whenever the selected main record changes.
        /// </summary>
        ObservableCollection<EditableLakhatasBontasRecord> m_LakhatasBontas;
        ICollectionView m_LakhatasView = null;
        ICollectionView m_LakhatasBontasView = null;
        /// <summary>
        /// Data provider used for every read, delete check and delete in this control.
        /// </summary>
        berdataprovider dbclient = null;
        bool m_InEditMode = false;
        /// <summary>
        /// Main-grid record that is currently selected, used as the parent when a new breakdown row
        /// is created.
        /// </summary>
        EditableLakhatasRecord m_LakhatasRecord = null;
        /// <summary>
        /// Employee whose DolgKod decides which housing records are loaded and which employee new
        /// records belong to.
        /// </summary>
        EditableDolgozoRecord m_DolgRecord;
        /// <summary>
        /// Initializes a new instance of the wind_lakhatas class.
        /// </summary>
        public wind_lakhatas(berdataprovider DBClient, EditableDolgozoRecord dolgrec)
        {
            // Both collections must exist before LoadDataToGrid runs, because it starts by calling
            // Clear on the main list.
            InitializeComponent();
            // Setting DataContext to the control itself lets the XAML bind straight to the
            // properties below.
            this.DataContext = this;
            dbclient = DBClient;
            m_Lakhatas = new ObservableCollection<EditableLakhatasRecord>();
            m_LakhatasBontas = new ObservableCollection<EditableLakhatasBontasRecord>();
            m_DolgRecord = dolgrec;
            // Loads with no record to keep selected, so the view moves to its first item.
            LoadDataToGrid(m_DolgRecord.DolgKod, null);
        }
        #region Facebinding fuggveny
        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                if (m_InEditMode == value) return;

                m_InEditMode = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("InEditMode"));
                }
            }
        }

        public EditableLakhatasRecord LakhatasRecord
        {
            get { return m_LakhatasRecord; }
            set
            {
                // Setting the same instance again raises no change event.
                if (m_LakhatasRecord == value) return;

                m_LakhatasRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("LakhatasRecord"));
                }
            }
        }

        public ICollectionView LakhatasRecords
        {
            get { return m_LakhatasView; }
            set
            {
                // No equality check here, so assigning the same view again still raises both
                // events; VanLakhatas is raised too, because its value depends on the list count.
                m_LakhatasView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("LakhatasRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanLakhatas"));
                }
            }
        }

        public bool VanLakhatas
        {
            get
            {
                if (m_Lakhatas == null) return false;

                // True only when at least one housing record is loaded; it reads the list, not the
                // view.
                return m_Lakhatas.Count > 0;
            }
        }

        public ICollectionView LakhatasBontasRecords
        {
            get { return m_LakhatasBontasView; }
            set
            {
                m_LakhatasBontasView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("LakhatasBontasRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanLakhatasBontas"));
                }
            }
        }

        public bool VanLakhatasBontas
        {
            get
            {
                if (m_LakhatasBontas == null) return false;

                // True only when at least one breakdown row is loaded for the selected record.
                return m_LakhatasBontas.Count > 0;
            }
        }
        #endregion

        /// <summary>
        /// Az adatbazisbol betolti az adatokat az adott dolgozokodhoz
        /// </summary>
        /// <param name="DolgKod">Dolgozo kod amihez meg kell jeleniteni az adatokat</param>
        private void LoadDataToGrid(int DolgKod, EditableLakhatasRecord aktrec)
        {
            // Rebuilds the list from the database and then restores the current row: the first
            // item when aktrec is null, otherwise the row with the same LakhatasAzon, or the first
            // row if no match is found.
            m_Lakhatas.Clear();

            // Each stored row is wrapped in an editable record that keeps a reference to the
            // provider.
            List<Lakhata> list = dbclient.GetAllLakhatasForDolg(DolgKod);

            foreach (Lakhata l in list)
            {
                EditableLakhatasRecord newrec = new EditableLakhatasRecord(dbclient, l);
                m_Lakhatas.Add(newrec);
            }
            //rendezesi szempontok
            LakhatasRecords = CollectionViewSource.GetDefaultView(m_Lakhatas);
            // Clearing the sort keeps the rows in the order the provider returned them.
            LakhatasRecords.SortDescriptions.Clear();
            LakhatasRecords.Refresh();
            if (aktrec == null)
                LakhatasRecords.MoveCurrentToFirst();
            else
            {
                bool bFound = false;
                foreach (EditableLakhatasRecord rec in LakhatasRecords)
                {
                    // Matching is by LakhatasAzon, not by reference, because the list now holds
                    // new wrapper objects.
                    if (rec.LakhatasAzon == aktrec.LakhatasAzon)
                    {
                        LakhatasRecords.MoveCurrentTo(rec);
                        bFound = true;
                        break;
                    }
                }
                if (!bFound)
                    LakhatasRecords.MoveCurrentToFirst();

                // An empty list leaves CurrentItem null; a fresh blank record for the same
                // employee then stands in, so LakhatasRecord is not null.
                if ((EditableLakhatasRecord)LakhatasRecords.CurrentItem != null)
                {
                    LakhatasRecord = (EditableLakhatasRecord)LakhatasRecords.CurrentItem;
                }
                else
                {
                    LakhatasRecord = new EditableLakhatasRecord(dbclient, m_DolgRecord.DolgKod);
                }
            }
        }

        private void UjLakhatasButton_Click(object sender, RoutedEventArgs e)
        {
            // Asks for confirmation when the employee is over 35; with no birth date on file it
            // goes on without asking.
            bool bFolytat = true;
            if (m_DolgRecord.Szuldat != null)
            {
                // Someone whose 35th birthday was yesterday gets the question; on the birthday
                // itself the sum equals today, so no question is shown.
                if (((DateTime)m_DolgRecord.Szuldat).AddYears(35) < DateTime.Today)
                {
                    bFolytat = MessageBox.Show("A dolgozó elmúlt 35 éves biztos, hogy lakhatási támogatást szeretne rögzíteni neki?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK;
                }
                
            }
            if (bFolytat)
            {
                EditableLakhatasRecord newrec = new EditableLakhatasRecord(dbclient, m_DolgRecord.DolgKod);
                // The flag tells LakhatasRogzitPopup_Closed to add the saved record to the list.
                newrec.UjLakhatas = true;
                newrec.DolgKod = m_DolgRecord.DolgKod;
                LakhatasRogzitPopup popup = new LakhatasRogzitPopup(dbclient, newrec);
                popup.Owner = Window.GetWindow(this);
                popup.WindowTitle = "Új lakhatási támogatás";
                // The handler is attached before ShowDialog, which blocks until the popup closes.
                popup.Closed += new EventHandler(LakhatasRogzitPopup_Closed);
                popup.ShowDialog();
            }
        }

        private void LakhatasRogzitPopup_Closed(object sender, EventArgs e)
        {
            LakhatasRogzitPopup popup = sender as LakhatasRogzitPopup;
            if (popup != null)
            {
                // Only a dialog closed with a true result is acted on; Cancel or closing the
                // window changes nothing here.
                if (popup.DialogResult.HasValue && popup.DialogResult.Value)
                {
                    if (popup.LakhatasRecord.UjLakhatas)
                    {
                        // The added record is dropped again when LoadDataToGrid clears and refills
                        // the list on the next step; only the reload that picks it by LakhatasAzon
                        // decides what stays on screen.
                        m_Lakhatas.Add(popup.LakhatasRecord);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("LakhatasRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanLakhatas"));
                        }
                    }
                    LoadDataToGrid(m_DolgRecord.DolgKod, popup.LakhatasRecord);

                }
                // Dispose is called only when the popup type implements IDisposable.
                if (popup is IDisposable)
                {
                    (popup as IDisposable).Dispose();
                }
            }

        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_LakhatasView.CurrentItem != null)
            {
                EditableLakhatasRecord record = (EditableLakhatasRecord)m_LakhatasView.CurrentItem;
                // The provider's check runs first, so a record with linked data is refused before
                // the user is asked to confirm.
                if (!dbclient.LakhatasTorolheto(record.LakhatasAzon))
                {
                    MessageBox.Show("A lakhatási támogatás már nem törölhető, vannak hozzá kapcsolódó adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                if (MessageBox.Show("Biztosan törölni szeretné a lakhatási támogatást?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    // LakhatasTorol fills uzenet through ref with text that is shown if the delete
                    // fails.
                    string uzenet = String.Empty;
                    if (dbclient.LakhatasTorol(record.LakhatasAzon, ref uzenet))
                    {
                        MessageBox.Show("A lakhatási támogatás törlése sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        // After a delete no row is kept, so the view goes back to its first
                        // record.
                        LoadDataToGrid(m_DolgRecord.DolgKod, null);
                    }
                    else
                    {
                        MessageBox.Show("Hiba történt a törlés közben!" + Environment.NewLine + uzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // Keeps the current row across the reload by passing it as the row to find again.
            EditableLakhatasRecord rec = (EditableLakhatasRecord)m_LakhatasView.CurrentItem;
            LoadDataToGrid(m_DolgRecord.DolgKod, rec);
        }

        private void ModosittButton_Click(object sender, RoutedEventArgs e)
        {
            if (LakhatasRecords.CurrentItem != null)
            {
                // The popup gets the grid's current record object itself rather than a newly built
                // one.
                LakhatasRogzitPopup popup = new LakhatasRogzitPopup(dbclient, (EditableLakhatasRecord)LakhatasRecords.CurrentItem);
                popup.Owner = Window.GetWindow(this);
                popup.WindowTitle = "Lakhatási támogatás adatainak módosítása";
                // The flag is cleared so the Closed handler reloads without appending a duplicate.
                popup.LakhatasRecord.UjLakhatas = false;
                popup.Closed += new EventHandler(LakhatasRogzitPopup_Closed);
                popup.ShowDialog();
            }
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Alt shortcuts work only when Alt is the only modifier held; WPF then reports the
            // letter in SystemKey, not Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.J:
                        // Checking IsEnabled first keeps a shortcut from doing anything its button
                        // would not allow.
                        if (UjLakhatasButton.IsEnabled)
                            UjLakhatasButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjLakhatasButton));
                        break;
                    case Key.M:
                        if (ModosittButton.IsEnabled)
                            ModosittButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModosittButton));
                        break;
                    case Key.R:
                        if (TorolButton.IsEnabled)
                            TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
                        break;
                    default:
                        break;
                }
            }
        }

        private void UjLakhatasBontasButton_Click(object sender, RoutedEventArgs e)
        {
            // Needs a selected main record in m_LakhatasRecord, because its DolgKod and
            // LakhatasAzon become the parent keys of the new row.
            EditableLakhatasBontasRecord newrec = new EditableLakhatasBontasRecord(dbclient, m_LakhatasRecord.DolgKod, m_LakhatasRecord.LakhatasAzon);
            newrec.UjLakhatasBontas = true;
            LakhatasBontasRogzitPopup popup = new LakhatasBontasRogzitPopup(dbclient, newrec);
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "Új lakhatási támogatás éves bontás";
            popup.Closed += new EventHandler(LakhatasBontasRogzitPopup_Closed);
            popup.ShowDialog();
        }

        private void LakhatasBontasModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (LakhatasBontasRecords.CurrentItem != null)
            {
                LakhatasBontasRogzitPopup popup = new LakhatasBontasRogzitPopup(dbclient, (EditableLakhatasBontasRecord)LakhatasBontasRecords.CurrentItem);
                popup.Owner = Window.GetWindow(this);
                popup.WindowTitle = "Lakhatási támogatás éves bontás adatainak módosítása";
                popup.LakhatasBontasRecord.UjLakhatasBontas = false;
                popup.Closed += new EventHandler(LakhatasBontasRogzitPopup_Closed);
                popup.ShowDialog();
            }
        }

        private void LakhatasBontasTorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_LakhatasBontasView.CurrentItem != null)
            {
                EditableLakhatasBontasRecord record = (EditableLakhatasBontasRecord)m_LakhatasBontasView.CurrentItem;
                // A breakdown row is identified by its parent LakhatasAzon together with its year
                // Ev.
                if (!dbclient.LakhatasBontasTorolheto(record.LakhatasAzon, record.Ev))
                {
                    MessageBox.Show("A lakhatási támogatás éves bontás már nem törölhető, vannak hozzá kapcsolódó adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                if (MessageBox.Show("Biztosan törölni szeretné a lakhatási támogatás éves bontását?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    string uzenet = String.Empty;
                    // Deletion goes through LakhatasBontasMuv with the record's Record and the
                    // code 2; uzenet carries any error text back.
                    if (dbclient.LakhatasBontasMuv(record.Record, 2, ref uzenet))
                    {
                        MessageBox.Show("A lakhatási támogatás törlése sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        // Reloads the main list with no row to keep, so the selection returns to
                        // the first housing record.
                        LoadDataToGrid(m_DolgRecord.DolgKod, null);
                    }
                    else
                    {
                        MessageBox.Show("Hiba történt a törlés közben!" + Environment.NewLine + uzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
        }

        private void LakhatasDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Runs only when the main view has a current item, so an empty grid does not reload
            // the breakdown list.
            if (m_LakhatasView.CurrentItem != null)
            {
                LakhatasRecord = (EditableLakhatasRecord)LakhatasRecords.CurrentItem;
                LoadDataToLakhatasBontasGrid(LakhatasRecord);
            }
        }

        private void LoadDataToLakhatasBontasGrid(EditableLakhatasRecord aktrec)
        {
            m_LakhatasBontas.Clear();

            // Rows are looked up by the parent's LakhatasAzon alone.
            List<LakhatasBonta> list = dbclient.GetAllLakhatasBontasForLakhatasAzon(aktrec.LakhatasAzon);

            foreach (LakhatasBonta l in list)
            {
                EditableLakhatasBontasRecord newrec = new EditableLakhatasBontasRecord(dbclient, l);
                m_LakhatasBontas.Add(newrec);
            }
            //rendezesi szempontok
            LakhatasBontasRecords = CollectionViewSource.GetDefaultView(m_LakhatasBontas);
            LakhatasBontasRecords.SortDescriptions.Clear();
            // Sorting by Ev descending puts the latest year first, and MoveCurrentToFirst then
            // selects it.
            LakhatasBontasRecords.SortDescriptions.Add(new SortDescription("Ev", ListSortDirection.Descending));
            LakhatasBontasRecords.Refresh();
            LakhatasBontasRecords.MoveCurrentToFirst();
        }

        private void LakhatasBontasRogzitPopup_Closed(object sender, EventArgs e)
        {
            LakhatasBontasRogzitPopup popup = sender as LakhatasBontasRogzitPopup;
            if (popup != null)
            {
                if (popup.DialogResult.HasValue && popup.DialogResult.Value)
                {
                    // Only a newly created row is appended; edited rows are already in the list as
                    // the same object, and no reload follows.
                    if (popup.LakhatasBontasRecord.UjLakhatasBontas)
                    {
                        m_LakhatasBontas.Add(popup.LakhatasBontasRecord);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("LakhatasBontasRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanLakhatasBontas"));
                        }
                    }
                }
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

    }
}
