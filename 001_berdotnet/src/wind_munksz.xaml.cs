/*
 * Shows the job numbers held by dbclient in a grid and lets the user add, edit, delete, sort and
 * search them. The constructor loads every record into m_Munkszs and exposes its default
 * collection view as MunkszRecords, which the grid, the sort choice and the search all work
 * through. New and edited records go through a modal MunkszPopup, and MunkszPopup_Closed applies
 * the outcome to the list. Deletion goes to the database first and removes the row from the list
 * only if that succeeds. After each change, PropertyChanged is raised for VanMunksz and Torolheto
 * so the buttons that depend on them update.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.Windows.Data;
using System.Collections.ObjectModel;

namespace berdotnet
{
    /// <summary>
    /// Munkaszámok karbantartása
    /// </summary>
    public partial class wind_munksz : UserControl, INotifyPropertyChanged
    {
        #region Adatelemek
        /// <summary>
        /// Wrapper objects for the rows. LoadDataToGrid clears and refills this same instance, and
        /// the grid only sees it through m_MunkszsView.
        /// </summary>
        ObservableCollection<EditableMunkszRecord> m_Munkszs;
        /// <summary>
        /// Stays null until the first LoadDataToGrid call assigns it. Torolheto and the button
        /// handlers read it directly.
        /// </summary>
        ICollectionView m_MunkszsView = null;

        public event PropertyChangedEventHandler PropertyChanged;

        // Adatbázis
        berdataprovider dbclient = null;

        /// <summary>
        /// DataContext is set to the control itself so the XAML bindings resolve to the properties
        /// below. dbclient must be stored before LoadDataToGrid runs, because that method queries
        /// it.
        /// </summary>
        public wind_munksz(berdataprovider DBClient)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;

            // The collection has to exist before LoadDataToGrid, which starts by calling Clear on
            // it.
            m_Munkszs = new ObservableCollection<EditableMunkszRecord>();
            LoadDataToGrid(null);
        }

        // Munkaszámok
        public ICollectionView MunkszRecords
        {
            get
            {
                return m_MunkszsView;
            }
            // A new view can change the row count and the current item, so the two flags derived
            // from them are re-announced along with the view.
            set
            {
                m_MunkszsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("MunkszRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanMunksz"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                }
            }
        }

        // Van még munkaszám?
        public bool VanMunksz
        {
            get
            {
                if (m_Munkszs == null)
                    return false;
                return (m_Munkszs.Count > 0);
            }
        }

        // Törölhető?
        public bool Torolheto
        {
            // Delete is enabled only when there is at least one row, a current item exists and
            // that item's MunkszHasznalt is not 1. For example, MunkszHasznalt 0 gives true, while
            // 1, an empty list or no current row gives false.
            get
            {
                if (m_Munkszs == null)
                    return false;
                if (m_Munkszs.Count > 0)
                {
                    if (m_MunkszsView.CurrentItem != null)
                    {
                        if (((EditableMunkszRecord)m_MunkszsView.CurrentItem).MunkszHasznalt == 1)
                            return false;
                        else
                            return true;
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

        // Sorrend
        private short m_Sorrend = 0;
        /// <summary>
        /// Setting the sort index also re-announces KeresSzoveg, because the search hint text is
        /// chosen from m_Sorrend. The sort itself is reapplied in sorrendCombo_SelectionChanged,
        /// not here.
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

        /// <summary>
        /// Static, so every instance shares these options. Each Kod value matches a case in
        /// SetOrder, KeresSzoveg and KeresTextBox_TextChanged.
        /// </summary>
        static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>()
            {
                new KodTablaClass() { Kod=0, Nev="Munkaszám" },
                new KodTablaClass() { Kod=1, Nev="Megnevezés(magyar)" },
                new KodTablaClass() { Kod=2, Nev="Megnevezés(idegen)" }
            };
        public ObservableCollection<KodTablaClass> Sorrendek
        {
            get
            {
                return m_Sorrendek;
            }
        }

        // Keresés
        private string m_Keresett = string.Empty;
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

        /// <summary>
        /// The hint follows the active sort column, because the search matches on that same column.
        /// Any m_Sorrend outside 0 to 2 gives an empty hint.
        /// </summary>
        public string KeresSzoveg
        {
            get
            {
                switch (m_Sorrend)
                {
                    case 0:
                        return "Keresés a munkaszámra";
                    case 1:
                        return "Keresés a magyar megnevezésre";
                    case 2:
                        return "Keresés az idegen megnevezésre";
                    default:
                        return "";
                }
            }
        }
        #endregion


        //
        // Esemény kezelők
        //

        // Munkaszám listából kijelöltek módosulása
        private void MunkszListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Mivel megváltozott a kijelölés, így értesítjük a felületet
            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
        }

        // Új munkaszám
        private void UjMunkszButton_Click(object sender, RoutedEventArgs e)
        {
            // A new, empty record wrapper goes to the popup. It joins the list only if the dialog
            // is confirmed.
            MunkszPopup munksz = new MunkszPopup(dbclient, new EditableMunkszRecord(dbclient));
            munksz.Owner = Window.GetWindow(this);
            munksz.WindowTitle = "Új munkaszám";
            // MunkszPopup_Closed reads this flag later to decide between adding a row and
            // refreshing the view.
            munksz.MunkszRecord.UjMunksz = true;

            // Popup bezárásának figyelése
            munksz.Closed += MunkszPopup_Closed;

            // Popup megjelenítése
            munksz.ShowDialog();
        }

        // Módosítása
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // The current item itself is passed in, so the popup's edits land on the object the
            // grid already shows. No new row is needed afterwards, only a refresh.
            MunkszPopup munksz = new MunkszPopup(dbclient, (EditableMunkszRecord)m_MunkszsView.CurrentItem);
            munksz.Owner = Window.GetWindow(this);
            munksz.WindowTitle = "Munkaszám módosítás";
            munksz.MunkszRecord.UjMunksz = false;

            // Popup bezárásának figyelése
            munksz.Closed += MunkszPopup_Closed;

            // Popup megjelenítése
            munksz.ShowDialog();
        }

        // Mikor bezáródik a popup
        private void MunkszPopup_Closed(object sender, EventArgs e)
        {
            // Unsubscribing here keeps each popup instance from holding a reference back to this
            // control after it closes.
            MunkszPopup MunkszP = sender as MunkszPopup;
            if (MunkszP != null)
            {
                MunkszP.Closed -= MunkszPopup_Closed  ; // Bezáródás figyelésének lekapcsolása
                // DialogResult is nullable. A closed window with no result and an explicit false
                // are both treated as cancel.
                if (MunkszP.DialogResult.HasValue && MunkszP.DialogResult.Value)
                {
                    // új?
                    if (MunkszP.MunkszRecord.UjMunksz == true)
                    {
                        // The popup's record is wrapped in a fresh EditableMunkszRecord, then
                        // added and made current, so the new row is selected.
                        EditableMunkszRecord new_munkszp = new EditableMunkszRecord(dbclient, MunkszP.MunkszRecord.Record);
                        m_Munkszs.Add(new_munkszp);
                        // Aktuális pozícióba léptetés
                        MunkszRecords.MoveCurrentTo(new_munkszp);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("MunkszRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanMunksz"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                        }
                    }
                    else
                    {
                        // The edited object is already in the collection, so refreshing the view
                        // re-sorts it and redraws its changed values.
                        MunkszRecords.Refresh();
                    }
                }
            }
        }

        // Törlés
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            // Kérdezzünk rá, hogy biztosan végleg törölni akarjuk-e?
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                // Töröljük
                EditableMunkszRecord torlendo_munksz = (EditableMunkszRecord)m_MunkszsView.CurrentItem;
                string hiba = string.Empty;
                // MunkszMuv is called with 2 from this delete path. On false, hiba carries the
                // text shown to the user and the row stays in the list.
                if (!dbclient.MunkszMuv(torlendo_munksz.Record, 2, ref hiba))
                {
                    MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    m_Munkszs.Remove(torlendo_munksz);  // Törlés, ez figyelt a CollectionChanged-ra ! 
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("MunkszRecords"));
                        PropertyChanged(this, new PropertyChangedEventArgs("VanMunksz"));
                    }
                }
            }
        }

        // Keresés a listában
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // An empty box moves nothing and keeps the current row. Otherwise the view is walked
            // in its current sort order and the first prefix match becomes current.
            string keres = (sender as TextBox).Text;
            if (keres != "")
            {
                switch (m_Sorrend)
                {
                    case 0:
                        foreach (EditableMunkszRecord munksz in MunkszRecords)
                        {
                            // The comparison is a case-insensitive prefix match. For example,
                            // keres "ab" against "ABC12" compares "AB" with "AB" and matches.
                            // Against the shorter value "A", it compares "A" with "AB" and fails.
                            if (munksz.Munkaszam.Substring(0, Math.Min(keres.Length, munksz.Munkaszam.Length)).ToUpper() == keres.ToUpper())
                            {
                                MunkszRecords.MoveCurrentTo(munksz);
                                // ScrollIntoView is given the grid's SelectedItem, so the scroll
                                // follows the newly current row only when the grid's selection
                                // tracks the view's current position.
                                MunkszListDataGrid.ScrollIntoView(MunkszListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 1:
                        foreach (EditableMunkszRecord munksz in MunkszRecords)
                        {
                            if (munksz.MunkszMegnev.Substring(0, Math.Min(keres.Length, munksz.MunkszMegnev.Length)).ToUpper() == keres.ToUpper())
                            {
                                MunkszRecords.MoveCurrentTo(munksz);
                                MunkszListDataGrid.ScrollIntoView(MunkszListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 2:
                        foreach (EditableMunkszRecord munksz in MunkszRecords)
                        {
                            if (munksz.MunkszIdegen.Substring(0, Math.Min(keres.Length, munksz.MunkszIdegen.Length)).ToUpper() == keres.ToUpper())
                            {
                                MunkszRecords.MoveCurrentTo(munksz);
                                MunkszListDataGrid.ScrollIntoView(MunkszListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                }
            }
        }

        // Akt adatok betöltése és megjelenítése
        private void LoadDataToGrid(EditableMunkszRecord aktrec)
        {
            // Existing wrappers are thrown away. Any aktrec passed in is therefore an old object,
            // which is why it is matched below by value, not by reference.
            m_Munkszs.Clear();
            List<Munksz> musz = dbclient.GetAllMunksz();
            foreach (Munksz uj in musz)
            {
                EditableMunkszRecord rec = new EditableMunkszRecord(dbclient, uj);
                m_Munkszs.Add(rec);
            }

            // A munkaszámok
            MunkszRecords = CollectionViewSource.GetDefaultView(m_Munkszs);
            // Must come after the view is assigned, because SetOrder sorts through MunkszRecords.
            // Refresh then applies the sort before the current position is chosen.
            SetOrder();
            MunkszRecords.Refresh();
            // Elsőre lépünk, vagy volt kijelölve valami korábban?
            if (aktrec == null)
                MunkszRecords.MoveCurrentToFirst();
            else
            {
                // Becomes true once a row matching aktrec is found. If no row matches, for example
                // because the record was deleted elsewhere, the first row is selected instead.
                bool bNincsmeg = false;
                foreach (EditableMunkszRecord itm in MunkszRecords)
                {
                    // Rows are matched by the Munkaszam text.
                    if (itm.Munkaszam == aktrec.Munkaszam)
                    {
                        MunkszRecords.MoveCurrentTo(itm);
                        bNincsmeg = true;
                        break;
                    }
                }
                if (!bNincsmeg)
                    MunkszRecords.MoveCurrentToFirst();
            }
        }

        /// <summary>
        /// Replaces any previous sort with a single ascending sort on the column picked by
        /// m_Sorrend. Values outside 0 to 2 leave the existing sort in place.
        /// </summary>
        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case 0: // Munkaszám
                    MunkszRecords.SortDescriptions.Clear();
                    MunkszRecords.SortDescriptions.Add(new SortDescription("Munkaszam", ListSortDirection.Ascending));
                    break;
                case 1: // Megnevezés magyar
                    MunkszRecords.SortDescriptions.Clear();
                    MunkszRecords.SortDescriptions.Add(new SortDescription("MunkszMegnev", ListSortDirection.Ascending));
                    break;
                case 2: // Megnevezés idegen
                    MunkszRecords.SortDescriptions.Clear();
                    MunkszRecords.SortDescriptions.Add(new SortDescription("MunkszIdegen", ListSortDirection.Ascending));
                    break;
            }
        }

        /// <summary>
        /// Re-sorts using whatever m_Sorrend holds when the combo's selection changes.
        /// </summary>
        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrder();
        }

        // Frissítés
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // Akt index
            EditableMunkszRecord aktrec = (EditableMunkszRecord)m_MunkszsView.CurrentItem;

            // betöltés és akt índex jelölése
            LoadDataToGrid(aktrec);
        }

    }
}
