/*
 * Shows a sortable list of records from dbclient.GetAllLetiltTipus as a WPF user control that is
 * its own DataContext. Each record is wrapped as an EditableLetiltTipusRecord in an observable
 * collection and shown through that collection's default view, sorted by LetiltPrior. New and
 * edited records go through a modal LetiltTipusPopup, and its Closed handler either adds the
 * returned record or refreshes the view. Deletion calls LetiltTipusMuv with 2 and removes the row.
 * The forward and back buttons reorder a row by giving it a LetiltPrior midway between two
 * neighbours and saving it with LetiltTipusMuv and 1. Typing in the search box moves the current
 * item to the first record whose LetiltNev starts with the typed text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace berdotnet
{
    public partial class wind_letilttipus : UserControl, INotifyPropertyChanged
    {
        #region private

        private ObservableCollection<EditableLetiltTipusRecord> m_LetiltTipuss;
        private ICollectionView m_LetiltTipussView = null;
        /// <summary>
        /// Read once from prgvar when the control is created and passed to every
        /// EditableLetiltTipusRecord built here, so a later change to prgvar.Aktidoszak_id does not
        /// reach an open control.
        /// </summary>
        private short m_Ev = prgvar.Aktidoszak_id;

        #endregion
        #region public

        /// <summary>
        /// LetiltTipussView
        /// </summary>
        public ICollectionView LetiltTipusRecords
        {
            // Returns null until LoadDataToGrid assigns the default view in the constructor.
            get { return m_LetiltTipussView; }
            set
            {
                // VanLetiltTipus and Torolheto are computed from the collection and this view, so
                // the setter also raises them to make bound controls read them again.
                m_LetiltTipussView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("LetiltTipusRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanLetiltTipus"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                }
            }
        }

        /// <summary>
        /// VanLetiltTipus
        /// </summary>
        public bool VanLetiltTipus
        {
            get
            {
                // Guards the time before the constructor creates the collection.
                if (m_LetiltTipuss == null) return false;
                return m_LetiltTipuss.Count > 0;
            }
        }

        public bool Torolheto
        {
            get
            {
                // True only when the list is not empty, the view has a current item, and that
                // item's LetiltHasznalt is not 1. With no current item, for example after the last
                // row is deleted, it is false.
                if (m_LetiltTipuss == null) return false;
                if (m_LetiltTipuss.Count > 0)
                {
                    if (m_LetiltTipussView.CurrentItem != null)
                    {
                        if (((EditableLetiltTipusRecord)m_LetiltTipussView.CurrentItem).LetiltHasznalt == 1) return false; else return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Minovels
        /// </summary>
        public bool Minovels
        {
            get
            {
                // Read from the global flag on every get; no change notification is raised for it.
                return prgvar.IsMinovels;
            }
        }

        public string KeresSzoveg
        {
            get
            {
                return "Keresés a letiltás típusra";
            }
        }

        private string m_Keresett = string.Empty;
        public string Keresett
        {
            get { return m_Keresett; }
            set
            {
                // Only stores the text and notifies; the lookup itself runs in
                // KeresTextBox_TextChanged, which reads the TextBox text directly.
                m_Keresett = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
                }
            }
        }

        #endregion
        #region ctor

        /// <summary>
        /// LetiltTipuss
        /// </summary>
        /// <param name="DBClient"></param>
        public wind_letilttipus(berdataprovider DBClient)
        {
            // dbclient and the collection must be set before LoadDataToGrid, because that method
            // clears the collection and queries dbclient.
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;
            m_LetiltTipuss = new ObservableCollection<EditableLetiltTipusRecord>();
            LoadDataToGrid(null);
        }
        #endregion
        #region methods

        #endregion
        #region eventhandlers

        private void LetiltTipusListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Torolheto depends on the view's current item, so every grid selection change raises
            // it again.
            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
        }
        /// <summary>
        /// UjLetiltTipusButton_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UjLetiltTipusButton_Click(object sender, RoutedEventArgs e)
        {
            // új rekord
            LetiltTipusPopup win = new LetiltTipusPopup(dbclient, new EditableLetiltTipusRecord(dbclient, m_Ev));
            // Making the hosting window the owner ties the modal popup to it; ShowDialog blocks
            // here until the popup closes.
            win.Owner = Window.GetWindow(this);
            win.WindowTitle = "Új letiltás típus";
            // Marks the record as new so LetiltTipusPopup_Closed adds a row instead of only
            // refreshing.
            win.LetiltTipusRecord.UjLetiltTipus = true;
            win.Closed += LetiltTipusPopup_Closed;
            win.ShowDialog();
        }


        /// <summary>
        /// ModositButton_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // szerkesztés
            LetiltTipusPopup win = new LetiltTipusPopup(dbclient, (EditableLetiltTipusRecord)m_LetiltTipussView.CurrentItem);
            // The current row object itself is handed to the popup; on success the Closed handler
            // only refreshes the view so the sort is applied again.
            win.Owner = Window.GetWindow(this);
            win.WindowTitle = "Letiltás típus módosítás";
            win.LetiltTipusRecord.UjLetiltTipus = false;
            win.Closed += LetiltTipusPopup_Closed;
            win.ShowDialog();
        }

        /// <summary>
        /// LetiltTipusPopup_Closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LetiltTipusPopup_Closed(object sender, EventArgs e)
        {
            // Handles closes from both the new and edit paths; the flag UjLetiltTipus set before
            // ShowDialog tells the two apart.
            LetiltTipusPopup LetiltTipus = sender as LetiltTipusPopup;

            if (LetiltTipus != null)
            {
                // Unsubscribes so the closed popup is no longer referenced through this handler.
                LetiltTipus.Closed -= LetiltTipusPopup_Closed;

                // Changes are applied only when the dialog ended with DialogResult true; a cancel
                // or a null result just disposes the popup.
                if (LetiltTipus.DialogResult.HasValue && LetiltTipus.DialogResult.Value)
                {
                    if (LetiltTipus.LetiltTipusRecord.UjLetiltTipus)
                    {
                        // Wraps the popup's saved Record in a new EditableLetiltTipusRecord with
                        // the current m_Ev, then makes it current so the grid selects the new row.
                        EditableLetiltTipusRecord LetiltTipusRecord = new EditableLetiltTipusRecord(dbclient, LetiltTipus.LetiltTipusRecord.Record, m_Ev);
                        m_LetiltTipuss.Add(LetiltTipusRecord);
                        LetiltTipusRecords.MoveCurrentTo(LetiltTipusRecord);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("LetiltTipusRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanLetiltTipus"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                        }
                    }
                    else
                    {
                        // The edited object is already in the collection, so refreshing re-sorts
                        // it by a possibly changed LetiltPrior.
                        LetiltTipusRecords.Refresh();
                    }
                }
                if (LetiltTipus != null)
                {
                    // The popup is disposed whatever the dialog result was.
                    LetiltTipus.Dispose();
                }
            }
        }
        /// <summary>
        /// TorolButton_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens unless the user confirms with OK.
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                EditableLetiltTipusRecord aktrec = (EditableLetiltTipusRecord)m_LetiltTipussView.CurrentItem;
                string errmess = string.Empty;
                // Passes 2 with the current record; on a false result errmess is shown and the row
                // stays in the list.
                if (!dbclient.LetiltTipusMuv(aktrec.Record, 2, ref errmess))
                {
                    MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine +
                          errmess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    // az adatbázis objektumot ki kell venni a gyűjteményből
                    m_LetiltTipuss.Remove(aktrec);
                    if (PropertyChanged != null)
                    {
                        // Raises the list and VanLetiltTipus so bound controls read the shrunken
                        // collection again.
                        PropertyChanged(this, new PropertyChangedEventArgs("LetiltTipusRecords"));
                        PropertyChanged(this, new PropertyChangedEventArgs("VanLetiltTipus"));
                    }
                }
            }
        }
        /// <summary>
        /// Assigned in the constructor body, which runs after this initializer.
        /// </summary>
        berdataprovider dbclient = null;

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Empty text does nothing, so clearing the box keeps the current selection.
            string Keres = (sender as TextBox).Text;
            if (Keres != "")
            {
                {
                    // Walks the view in LetiltPrior order, so the first match in display order
                    // wins.
                    foreach (EditableLetiltTipusRecord item in LetiltTipusRecords)
                    {
                        // Compares an upper-cased prefix of the name with the upper-cased text.
                        // For example "ab" against "Abc" compares "AB" with "AB" and matches;
                        // against a shorter name "A" it compares "A" with "AB" and fails.
                        if (item.LetiltNev.Substring(0, Math.Min(Keres.Length, item.LetiltNev.Length)).ToUpper() == Keres.ToUpper())
                        {
                            LetiltTipusRecords.MoveCurrentTo(item);
                            // After the view's current item moves, scrolls the grid to its
                            // SelectedItem.
                            LetiltTipusListDataGrid.ScrollIntoView(LetiltTipusListDataGrid.SelectedItem);
                            break;
                        }
                    }
                }
            }
        }

        // Declare the PropertyChanged event
        public event PropertyChangedEventHandler PropertyChanged;

        private void SetOrder()
        {
            // Clears any earlier sort first so only LetiltPrior ascending applies.
            LetiltTipusRecords.SortDescriptions.Clear();
            LetiltTipusRecords.SortDescriptions.Add(new SortDescription("LetiltPrior", ListSortDirection.Ascending));
        }

        /// <summary>
        /// Rebuilds the collection from the database, then restores the current row by LetiltKod;
        /// with a null or missing aktrec it falls back to the first row.
        /// </summary>
        private void LoadDataToGrid(EditableLetiltTipusRecord aktrec)
        {
            m_LetiltTipuss.Clear();
            List<LetiltTipus> records = dbclient.GetAllLetiltTipus();
            foreach (LetiltTipus record in records)
            {
                EditableLetiltTipusRecord editRecord = new EditableLetiltTipusRecord(dbclient, record, m_Ev);
                m_LetiltTipuss.Add(editRecord);
            }
            // Assigning through the property raises the change notifications even when the default
            // view is the same object as before.
            LetiltTipusRecords = System.Windows.Data.CollectionViewSource.GetDefaultView(m_LetiltTipuss);
            SetOrder();
            LetiltTipusRecords.Refresh();
            // On an empty result MoveCurrentToFirst leaves no current item, and Torolheto becomes
            // false.
            if (aktrec == null) LetiltTipusRecords.MoveCurrentToFirst();
            else
            {
                bool vanilyen = false;
                foreach (EditableLetiltTipusRecord item in LetiltTipusRecords)
                {
                    if (item.LetiltKod == aktrec.LetiltKod)
                    {
                        LetiltTipusRecords.MoveCurrentTo(item);
                        vanilyen = true;
                        break;
                    }
                }
                if (!vanilyen) LetiltTipusRecords.MoveCurrentToFirst();
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // Captured before the reload because LoadDataToGrid clears the collection; the row is
            // then found again by LetiltKod.
            EditableLetiltTipusRecord aktrec = (EditableLetiltTipusRecord)m_LetiltTipussView.CurrentItem;
            LoadDataToGrid(aktrec);
        }

        /// <summary>
        /// Moves the current row one place up by setting its LetiltPrior to the average of the two
        /// rows above it. For example, with 10, 20, 30 and 30 current, it becomes (20+10)/2 = 15
        /// and sorts between 10 and 20. With 20 current there is no second row above, so 0 is used
        /// and it becomes 5. The first row is left unchanged.
        /// </summary>
        private void EloreButton_Click(object sender, RoutedEventArgs e)
        {
            Decimal elozo;
            Decimal elozoelozo;
            if (m_LetiltTipussView.CurrentItem != null)
            {
                EditableLetiltTipusRecord aktrec = (EditableLetiltTipusRecord)m_LetiltTipussView.CurrentItem;

                if (!m_LetiltTipussView.IsCurrentBeforeFirst)
                {
                    m_LetiltTipussView.MoveCurrentToPrevious();
                    if (!m_LetiltTipussView.IsCurrentBeforeFirst)
                    {
                        elozo = ((EditableLetiltTipusRecord)m_LetiltTipussView.CurrentItem).LetiltPrior;
                        m_LetiltTipussView.MoveCurrentToPrevious();
                        if (!m_LetiltTipussView.IsCurrentBeforeFirst)
                        {
                            elozoelozo = ((EditableLetiltTipusRecord)m_LetiltTipussView.CurrentItem).LetiltPrior;
                        }
                        else elozoelozo = 0;
                        aktrec.LetiltPrior = (elozo + elozoelozo) / 2;
                        string errmess = "";
                        // Saves with 1; the return value and errmess are not checked.
                        dbclient.LetiltTipusMuv(aktrec.Record, 1, ref errmess);
                    }

                }
                // Stepping through the view moved the current item away, so it is put back on the
                // moved row before Refresh re-sorts.
                m_LetiltTipussView.MoveCurrentTo(aktrec);
                m_LetiltTipussView.Refresh();
            }
        }

        /// <summary>
        /// Moves the current row one place down by averaging the two rows below it. For example,
        /// with 10, 20, 30 and 10 current, it becomes (20+30)/2 = 25. With 20 current there is no
        /// second row below, so next+1 is used: (30+31)/2 = 30.5. The last row is left unchanged.
        /// </summary>
        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            Decimal kovetkezo;
            Decimal kovetkezokovetkezo;
            if (m_LetiltTipussView.CurrentItem != null)
            {
                EditableLetiltTipusRecord aktrec = (EditableLetiltTipusRecord)m_LetiltTipussView.CurrentItem;

                if (!m_LetiltTipussView.IsCurrentAfterLast)
                {
                    m_LetiltTipussView.MoveCurrentToNext();
                    if (!m_LetiltTipussView.IsCurrentAfterLast)
                    {
                        kovetkezo = ((EditableLetiltTipusRecord)m_LetiltTipussView.CurrentItem).LetiltPrior;
                        m_LetiltTipussView.MoveCurrentToNext();
                        if (!m_LetiltTipussView.IsCurrentAfterLast)
                        {
                            kovetkezokovetkezo = ((EditableLetiltTipusRecord)m_LetiltTipussView.CurrentItem).LetiltPrior;
                        }
                        else kovetkezokovetkezo = kovetkezo + 1;
                        aktrec.LetiltPrior = (kovetkezo + kovetkezokovetkezo) / 2;
                        string errmess = "";
                        // Saves with 1 and the result is ignored, as in EloreButton_Click.
                        dbclient.LetiltTipusMuv(aktrec.Record, 1, ref errmess);
                    }

                }
                // Puts the current item back on the moved row, then Refresh places it by its new
                // LetiltPrior.
                m_LetiltTipussView.MoveCurrentTo(aktrec);
                m_LetiltTipussView.Refresh();
            }
        }

        #endregion
    }
}
