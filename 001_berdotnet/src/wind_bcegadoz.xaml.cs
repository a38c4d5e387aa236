/*
 * Lists records from dbclient in a grid through a collection view and edits one record at a time
 * in a panel bound to this control. LoadDataToGrid rebuilds the observable list from
 * GetAllBcegAdoz, replaces the view and restores the current row. The button handlers start an
 * edit (new or existing), save through BcegAdozMuv, cancel, delete or reload, and both the save
 * and cancel handlers work on m_BcegAdozRecord. Tarolhat is derived from m_ErrorCount, which
 * Validation_Error keeps up to date.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace berdotnet
{
    public partial class wind_bcegadoz : UserControl, INotifyPropertyChanged
    {
        #region Osztályváltozók
        /// <summary>
        /// Backing list, cleared and refilled in place by LoadDataToGrid, so the constructor's
        /// instance stays in use.
        /// </summary>
        private ObservableCollection<EditableBcegAdozRecord> m_BcegAdozs;
        /// <summary>
        /// View over m_BcegAdozs; its CurrentItem is the row that the modify, delete and refresh
        /// handlers act on.
        /// </summary>
        ICollectionView m_BcegAdozsView = null;
        berdataprovider dbclient = null;
        /// <summary>
        /// Count of validation errors currently reported by bindings; saving is allowed only while
        /// it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        /// <summary>
        /// Record shown in the edit panel: either the grid's current item or a new, not yet stored
        /// record.
        /// </summary>
        private EditableBcegAdozRecord m_BcegAdozRecord = null;
        #endregion
        #region Konstruktor

        public wind_bcegadoz(berdataprovider DBClient)
        {
            InitializeComponent();
            // The control is its own DataContext, so XAML bindings read these properties and
            // listen to PropertyChanged.
            this.DataContext = this;
            dbclient = DBClient;
            
            // The list must exist before LoadDataToGrid, which starts by clearing it.
            m_BcegAdozs = new ObservableCollection<EditableBcegAdozRecord>();
            // Passing null makes the first row current.
            LoadDataToGrid(null);

        }
    #endregion
        #region Property
        public ICollectionView BcegAdozRecords
        {
            get
            {
                return m_BcegAdozsView;
            }
            set
            {
                m_BcegAdozsView = value;
                // After a reload the row count and the edited record may change too, so bindings
                // on all three properties are told to re-read.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BcegAdozRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanBcegAdoz"));
                    PropertyChanged(this, new PropertyChangedEventArgs("BcegAdozRecord"));
                }
            }
        }

        public EditableBcegAdozRecord BcegAdozRecord
        {
            get
            {
                return m_BcegAdozRecord;
            }
            set
            {
                // A value that compares equal causes no assignment and no event.
                if (m_BcegAdozRecord == value) return;
                m_BcegAdozRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BcegAdozRecord"));
                }
            }
        }
        public bool VanBcegAdoz
        {
            get
            {
                // Null only before the constructor creates the list.
                if (m_BcegAdozs == null) return false;
                return m_BcegAdozs.Count > 0;
            }
        }

        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }

        #endregion

        #region Eseménykezelők
        private void UjCegAdozButton_Click(object sender, RoutedEventArgs e)
        {
            // UjAdozmod set to true makes the save handler pass MuvType.Rogzites.
            BcegAdozRecord = new EditableBcegAdozRecord(dbclient);
            BcegAdozRecord.UjAdozmod = true;
            BcegAdozRecord.InEditMode = true;
            BcegAdozRecord.BeginEdit();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if(BcegAdozRecords.CurrentItem != null)
            {
                // The current row is edited in place; UjAdozmod set to false makes the save
                // handler pass MuvType.Modositas.
                BcegAdozRecord = (EditableBcegAdozRecord)BcegAdozRecords.CurrentItem;
                BcegAdozRecord.UjAdozmod = false;
                BcegAdozRecord.InEditMode = true;
                BcegAdozRecord.BeginEdit();
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (BcegAdozRecords.CurrentItem != null)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableBcegAdozRecord kt = (EditableBcegAdozRecord)m_BcegAdozsView.CurrentItem;
                    string hiba = string.Empty;
                    // On failure, hiba is filled through ref and appended to the error message.
                    if (!dbclient.BcegAdozMuv(kt.Record, 2, ref hiba))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK,
                            MessageBoxImage.Error);
                    }
                    else
                    {
                        // Null is passed because the deleted row no longer exists, so the first
                        // row becomes current.
                        LoadDataToGrid(null);
                    }
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // Passing the current item lets the reload select the same record again.
            EditableBcegAdozRecord kt = (EditableBcegAdozRecord)m_BcegAdozsView.CurrentItem;
            LoadDataToGrid(kt);
        }

        private void LoadDataToGrid(EditableBcegAdozRecord aktrec)
        {
            m_BcegAdozs.Clear();
            List<Bcegadoz> lt = dbclient.GetAllBcegAdoz();
            foreach (Bcegadoz t in lt)
            {
                EditableBcegAdozRecord m = new EditableBcegAdozRecord(dbclient, t);
                m_BcegAdozs.Add(m);
            }

            // The collection's default view is assigned through the property so the change
            // notifications fire.
            BcegAdozRecords = CollectionViewSource.GetDefaultView(m_BcegAdozs);
            BcegAdozRecords.Refresh();

            if (aktrec == null)
                BcegAdozRecords.MoveCurrentToFirst();
            else
            {
                bool found = false;
                // Rows are matched by adoz_azon, not by reference, because the reload wraps every
                // row in a new object. If the current row had adoz_azon 5, the new wrapper with
                // adoz_azon 5 becomes current; if it was removed, the first row is used.
                foreach (EditableBcegAdozRecord t in BcegAdozRecords)
                {
                    if (t.Record.adoz_azon == aktrec.Record.adoz_azon)
                    {
                        BcegAdozRecords.MoveCurrentTo(t);
                        found = true;
                        break;
                    }
                }
                if (!found) BcegAdozRecords.MoveCurrentToFirst();
            }
            // With an empty list CurrentItem is null, so a blank record is created to give the
            // edit panel an object to bind to.
            if(BcegAdozRecords.CurrentItem != null)
            {
                BcegAdozRecord = (EditableBcegAdozRecord)BcegAdozRecords.CurrentItem;
            }
            else
            {
                BcegAdozRecord = new EditableBcegAdozRecord(dbclient);
            }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string hiba = string.Empty;
            // UjAdozmod picks between inserting and modifying.
            if (dbclient.BcegAdozMuv(m_BcegAdozRecord.Record, m_BcegAdozRecord.UjAdozmod ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref hiba))
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.",
                    "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                m_BcegAdozRecord.InEditMode = false;
                // Editing ends only after a successful store, and the reload keeps the saved
                // record selected.
                m_BcegAdozRecord.EndEdit();
                LoadDataToGrid(m_BcegAdozRecord);
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hiba,
                    "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Leaves edit mode and hands the record's CancelEdit the job of undoing the changes.
            m_BcegAdozRecord.InEditMode = false;
            m_BcegAdozRecord.CancelEdit();
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Any action other than Added counts as a removal. Example: two errors added give 2,
            // one removed gives 1, so Tarolhat stays false.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // In WPF, keys pressed with Alt arrive as Key.System, with the real key in SystemKey.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Alt+T goes through the same click handler as the button, but only while
                        // there are no validation errors and the button is enabled (edit mode).
                        if (Tarolhat && TarolButton.IsEnabled) TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, TarolButton));
                        break;
                }
            }
        }

        private void BcegAdozDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // CurrentItem can be null when the selection is cleared; the edit panel then keeps its
            // current record.
            if (BcegAdozRecords.CurrentItem != null)
                BcegAdozRecord = (EditableBcegAdozRecord)BcegAdozRecords.CurrentItem;
        }
        #endregion

        /// <summary>
        /// Raised for the properties above so the bound controls refresh.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }


}
