/*
 * Loads Kilep records from the berdataprovider into a grid sorted by KilepMegnev and lets the user
 * add, modify, delete, search and reload them. LoadDataToGrid fills the ObservableCollection
 * m_Kileps and exposes its default view as KilepRecords. The control is its own DataContext.
 * VanKilep, Torolheto and Modosithat are computed from the list and the view's current item, and
 * they are announced through PropertyChanged when the view, the grid selection or the list
 * changes. Deletion calls KilepMuv and shows the provider's error text on failure. Add and modify
 * open a modal KilepPopup whose Closed handler merges a confirmed result into the collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;


namespace berdotnet
{
    public partial class wind_kilep : UserControl, INotifyPropertyChanged
    {


        /// <summary>
        /// Wrapped records; all grid access goes through m_KilepsView, which holds the sort order
        /// and the current item.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<EditableKilepRecord> m_Kileps;
        /// <summary>
        /// Assigned by LoadDataToGrid; Torolheto and Modosithat read its CurrentItem.
        /// </summary>
        private System.ComponentModel.ICollectionView m_KilepsView = null;

        /// <summary>
        /// Provider used for loading and deleting; it is also handed to each popup and record
        /// wrapper.
        /// </summary>
        private berdataprovider dbclient=null;

        private string m_Keresett = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;

        public wind_kilep(berdataprovider DBClient)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            // The collection must exist before LoadDataToGrid runs, because that method only
            // clears and refills it.
            m_Kileps = new System.Collections.ObjectModel.ObservableCollection<EditableKilepRecord>();
            LoadDataToGrid(null);
        }


        public ICollectionView KilepRecords
        {
            get { return m_KilepsView; }
            set
            {
                m_KilepsView = value;
                // Besides the count, Torolheto depends on the view's current item, so it is
                // announced together with VanKilep.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KilepRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanKilep"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                }
            }
        }

        /// <summary>
        /// True when at least one record is loaded.
        /// </summary>
        public bool VanKilep
        {
            get
            {
                if (m_Kileps == null) return false;
                else
                    return m_Kileps.Count > 0;
            }
        }

        /// <summary>
        /// A row can be deleted only when a current item exists and its KilepHasznalt differs from
        /// dbEngedelyezett.hasznalt. An empty list or no current item gives false. Example: a
        /// current record whose KilepHasznalt equals the hasznalt value keeps this false.
        /// </summary>
        public bool Torolheto
        {
            get
            {
                if (m_Kileps == null) return false;
                else
                {
                    if (m_Kileps.Count > 0)
                    {
                        if (m_KilepsView.CurrentItem != null)
                        {
                            if (((EditableKilepRecord)m_KilepsView.CurrentItem).KilepHasznalt == (int)dbEngedelyezett.hasznalt)
                                return false;
                            else
                                return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else return false;
                }

            }
        }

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
                return "Keresés a kilépés módra";
            }
        }

        private void UjKilepButton_Click(object sender, RoutedEventArgs e)
        {
            // A fresh wrapper is passed for a new entry, and UjKilep tells KilepPopup_Closed to
            // append it rather than only refresh.
            KilepPopup newwindow = new KilepPopup(dbclient, new EditableKilepRecord(dbclient));
            newwindow.Owner = Window.GetWindow(this);
            newwindow.WindowTitle = "Új kilépés mód";
            newwindow.KilepRecord.UjKilep = true;
            newwindow.Closed += KilepPopup_Closed;
            newwindow.ShowDialog();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // The existing wrapper is passed, so on a confirmed close the view is only refreshed.
            KilepPopup newwindow = new KilepPopup(dbclient, (EditableKilepRecord)m_KilepsView.CurrentItem);
            newwindow.Owner = Window.GetWindow(this);
            newwindow.WindowTitle = "Kilépés mód módosítás";
            newwindow.KilepRecord.UjKilep = false;
            newwindow.Closed += KilepPopup_Closed;
            newwindow.ShowDialog();
        }

        void KilepPopup_Closed(object sender, EventArgs e)
        {

            // Shared by the add and modify popups. It unsubscribes first, so each popup triggers
            // this handler once.
            KilepPopup kilepPopup = sender as KilepPopup;
            if (kilepPopup != null)
            {
                kilepPopup.Closed -= KilepPopup_Closed;

                // Only an explicit true result is merged; false or no result leaves the list
                // alone.
                if ((kilepPopup.DialogResult.HasValue) && (kilepPopup.DialogResult.Value))
                {
                    if (kilepPopup.KilepRecord.UjKilep)
                    {
                        // The popup's Record is wrapped anew, appended and made current; Torolheto
                        // is announced because the current row has changed.
                        EditableKilepRecord ujrek= new EditableKilepRecord(dbclient, kilepPopup.KilepRecord.Record);

                        m_Kileps.Add(ujrek);

                        this.KilepRecords.MoveCurrentTo(ujrek);

                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("KilepRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanKilep"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                        }
                    }
                    else
                    {
                        // A modified wrapper is already in the list, so Refresh re-sorts it by a
                        // possibly changed KilepMegnev.
                        this.KilepRecords.Refresh();

                    }

                }
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
           
            if (System.Windows.MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                // The provider fills hiba with error text, which is shown under the fixed message
                // on failure; the row then stays in the grid.
                EditableKilepRecord delrec = (EditableKilepRecord)m_KilepsView.CurrentItem;
                string hiba = string.Empty;
                if (!dbclient.KilepMuv(delrec.Record, (int)dbMuveletek.torles, ref hiba))
                {
                    System.Windows.MessageBox.Show("Hiba történt törlés közben!"+ System.Environment.NewLine+hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                else
                {
                    // Only after a successful delete is the row removed from the observable
                    // collection, which also updates the view.
                    m_Kileps.Remove(delrec);
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("KilepRecords"));
                        PropertyChanged(this, new PropertyChangedEventArgs("VanKilep"));
                    }
                }
            }
        }

        /// <summary>
        /// Torolheto and Modosithat both depend on the current item, so both are announced again on
        /// every selection change.
        /// </summary>
        private void KilepListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
            PropertyChanged(this, new PropertyChangedEventArgs("Modosithat"));
        }

        /// <summary>
        /// With the IsMinovels flag set, every exit mode can be modified. Otherwise only codes of
        /// 1000 or more can, so lower codes stay read-only. With no current item this getter gives
        /// false.
        /// </summary>
        public bool Modosithat
        {
            get
            {
                if (prgvar.IsMinovels)
                    return true;
                else
                    return m_KilepsView.CurrentItem != null && ((EditableKilepRecord)m_KilepsView.CurrentItem).KilepKod >= 1000;
            }
        }

        /// <summary>
        /// Case-insensitive prefix search in sorted order; the first match becomes current and is
        /// scrolled into view. Example: for text "ab", the first two characters of each KilepMegnev
        /// are upper-cased and compared, so "ABC" and "abd" both match and the first in sort order
        /// wins. Empty text does nothing.
        /// </summary>
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string keresendo = (sender as System.Windows.Controls.TextBox).Text;
            if (keresendo == "") return;
            foreach (EditableKilepRecord rec in this.KilepRecords)
            {
                if (rec.KilepMegnev.Substring(0, Math.Min(keresendo.Length, rec.KilepMegnev.Length)).ToUpper() == keresendo.ToUpper())
                {
                    this.KilepRecords.MoveCurrentTo(rec);
                    // Scrolls to the grid's SelectedItem, which the current-item move above has
                    // just changed.
                    KilepListDataGrid.ScrollIntoView(KilepListDataGrid.SelectedItem);
                    break;
                }
            }
           
            
        }

        /// <summary>
        /// Every wrapper is rebuilt from GetAllKilep, so the previous current row is found again by
        /// kilep_kod rather than by object identity. A null aktrec or a code that has disappeared
        /// selects the first row.
        /// </summary>
        private void LoadDataToGrid(EditableKilepRecord aktrec)
        {

            m_Kileps.Clear();

            List<Kilep> kilepek = dbclient.GetAllKilep();

            foreach (Kilep kilep in kilepek)
            {
                EditableKilepRecord rekord = new EditableKilepRecord(dbclient, kilep);
                m_Kileps.Add(rekord);
            }
            // Assigning the view raises the KilepRecords, VanKilep and Torolheto notifications for
            // the reloaded list.
            this.KilepRecords = ((CollectionView)System.Windows.Data.CollectionViewSource.GetDefaultView(m_Kileps));
            // The sort is applied before a row is chosen, so MoveCurrentToFirst picks the
            // alphabetically first KilepMegnev.
            SetOrder();
            this.KilepRecords.Refresh();

            if (aktrec == null)
                this.KilepRecords.MoveCurrentToFirst();
            else
            {
                bool megvan = false;
                foreach (EditableKilepRecord tmprow in this.KilepRecords)
                {
                    if (tmprow.Record.kilep_kod == aktrec.Record.kilep_kod)
                    {
                        this.KilepRecords.MoveCurrentTo(tmprow);
                        megvan = true;
                        break;
                    }
                }
                if (!megvan)
                    this.KilepRecords.MoveCurrentToFirst();
            }

        }

        /// <summary>
        /// The list is cleared before the key is added, so repeated reloads never pile up duplicate
        /// sort keys.
        /// </summary>
        private void SetOrder()
        {
            this.KilepRecords.SortDescriptions.Clear();
            this.KilepRecords.SortDescriptions.Add(new SortDescription("KilepMegnev", ListSortDirection.Ascending));
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // Keeps the current row so that the reload can select it again by its code.
            EditableKilepRecord aktrek = (EditableKilepRecord)m_KilepsView.CurrentItem;
            LoadDataToGrid(aktrek);
        }

    }
}
