/*
 * Shows the languages held by dbclient in a grid and lets the user add, edit, delete and search
 * them. The list is always sorted by NyelvMegnev. The constructor loads every record into m_Nyelvs
 * and exposes its default collection view as NyelvRecords, which the grid and the search work
 * through. Additions and edits go through a modal NyelvPopup, and NyelvPopup_Closed applies the
 * result. Deletion goes to the database first and removes the row only if that succeeds. Torolheto
 * and Modosithat depend on the current row and are re-announced whenever the selection changes.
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
    /// Nyelvek karbantartása
    /// </summary>
    public partial class wind_nyelv : UserControl, INotifyPropertyChanged
    {
        #region Adatelemek
        /// <summary>
        /// Wrapper objects for the rows. This instance is cleared and refilled on each load, never
        /// replaced.
        /// </summary>
        ObservableCollection<EditableNyelvRecord> m_Nyelvs;
        ICollectionView m_NyelvsView = null;

        public event PropertyChangedEventHandler PropertyChanged;

        // Keresés
        private string m_Keresett = string.Empty;

        // Adatbázis
        berdataprovider dbclient = null;

        /// <summary>
        /// dbclient must be assigned before LoadDataToGrid, which reads from it. The collection is
        /// created first because that method starts by clearing it.
        /// </summary>
        public wind_nyelv(berdataprovider DBClient)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;

            m_Nyelvs = new ObservableCollection<EditableNyelvRecord>();
            LoadDataToGrid(null);
        }

        // Nyelvek
        public ICollectionView NyelvRecords
        {
            get
            {
                return m_NyelvsView;
            }
            set
            {
                // A new view can change the row count and the current item, so VanNyelv and
                // Torolheto are re-announced together with it.
                m_NyelvsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("NyelvRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanNyelv"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                }
            }
        }

        // Van még nyelv?
        public bool VanNyelv
        {
            get
            {
                if (m_Nyelvs == null)
                    return false;
                return (m_Nyelvs.Count > 0);
            }
        }

        // Törölhető?
        public bool Torolheto
        {
            // True only when rows exist, a current item exists and its NyelvHasznalt is not 1. For
            // example, 0 enables delete, while 1 or no current row disables it.
            get
            {
                if (m_Nyelvs == null)
                    return false;
                if (m_Nyelvs.Count > 0)
                {
                    if (m_NyelvsView.CurrentItem != null)
                    {
                        if (((EditableNyelvRecord)m_NyelvsView.CurrentItem).NyelvHasznalt == 1)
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

        // Keresés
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
        /// Fixed hint, since searching only matches on NyelvMegnev.
        /// </summary>
        public string KeresSzoveg
        {
            get
            {
                return "Keresés a nyelvre";
            }
        }
        #endregion


        //
        // Esemény kezelők
        //

        // Új nyelv
        private void UjNyelvButton_Click(object sender, RoutedEventArgs e)
        {
            // The new wrapper is added to the list only if the popup closes with a true
            // DialogResult.
            NyelvPopup nyelvp = new NyelvPopup(dbclient, new EditableNyelvRecord(dbclient));
            nyelvp.Owner = Window.GetWindow(this);
            nyelvp.WindowTitle = "Új nyelv";
            nyelvp.NyelvRecord.UjNyelv = true;

            // Popup bezárásának figyelése
            nyelvp.Closed += NyelvPopup_Closed;

            // Popup megjelenítése
            nyelvp.ShowDialog();
        }

        // Módosítása
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Passes the current object itself, so confirmed edits already sit in the list and
            // only a refresh is needed afterwards.
            NyelvPopup nyelvp = new NyelvPopup(dbclient, (EditableNyelvRecord)m_NyelvsView.CurrentItem);
            nyelvp.Owner = Window.GetWindow(this);
            nyelvp.WindowTitle = "Nyelv módosítás";
            nyelvp.NyelvRecord.UjNyelv = false;

            // Popup bezárásának figyelése
            nyelvp.Closed += NyelvPopup_Closed;

            // Popup megjelenítése
            nyelvp.ShowDialog();
        }

        // Mikor bezáródik a popup
        private void NyelvPopup_Closed(object sender, EventArgs e)
        {
            // Unsubscribing stops each popup from keeping this control referenced after it closes.
            NyelvPopup NyelvP = sender as NyelvPopup;
            if (NyelvP != null)
            {
                NyelvP.Closed -= NyelvPopup_Closed; // Bezáródás figyelésének lekapcsolása
                if (NyelvP.DialogResult.HasValue && NyelvP.DialogResult.Value)
                {
                    // új?
                    if (NyelvP.NyelvRecord.UjNyelv == true)
                    {
                        // The popup's record is wrapped anew, added and made current, so the new
                        // language is selected.
                        EditableNyelvRecord new_nyelvp = new EditableNyelvRecord(dbclient, NyelvP.NyelvRecord.Record);
                        m_Nyelvs.Add(new_nyelvp);
                        // Aktuális pozícióba léptetés
                        NyelvRecords.MoveCurrentTo(new_nyelvp);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("NyelvRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanNyelv"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                        }
                    }
                    else
                    {
                        // Re-sorts and redraws the edited row in place.
                        NyelvRecords.Refresh();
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
                EditableNyelvRecord torlendo_nyelv = (EditableNyelvRecord)m_NyelvsView.CurrentItem;
                string hiba = string.Empty;
                // NyelvMuv is called with 2 from this delete path. On failure, hiba holds the
                // message shown and the list is left unchanged.
                if (!dbclient.NyelvMuv(torlendo_nyelv.Record, 2, ref hiba))
                {
                    MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    m_Nyelvs.Remove(torlendo_nyelv);    // Törlés, ez figyelt a CollectionChanged-ra ! 
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("NyelvRecords"));
                        PropertyChanged(this, new PropertyChangedEventArgs("VanNyelv"));
                    }
                }
            }
        }

        // Módosítható?
        public bool Modosithat
        {
            get
            {
                // When prgvar.IsPelnevexas is set, every language is editable. Otherwise only those
                // with NyelvAzon of 1000 or more are.
                if (prgvar.IsPelnevexas)
                    return true;

                // The cutoff is on NyelvAzon, so a language with NyelvAzon 999 is not editable and
                // one with 1000 is.
                return (((EditableNyelvRecord)m_NyelvsView.CurrentItem).NyelvAzon >= 1000);
            }
        }

        // Nyelv listából kijelöltek módosulása
        private void NyelvListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Mivel megváltozott a kijelölés, így értesítjük a felületet
            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
            // Modosithat reads the current row, so it must be re-evaluated whenever the selection
            // moves.
            PropertyChanged(this, new PropertyChangedEventArgs("Modosithat"));
        }

        // Keresés a listában
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Empty text leaves the selection alone. Otherwise the first row in sort order whose
            // name starts with the text becomes current.
            string keres = (sender as TextBox).Text;
            if (keres != "")
            {
                foreach (EditableNyelvRecord nyelv in NyelvRecords)
                {
                    // A case-insensitive prefix test. For example, "ang" against "Angol" compares
                    // "ANG" with "ANG" and matches. A name shorter than the text can never match.
                    if (nyelv.NyelvMegnev.Substring(0, Math.Min(keres.Length, nyelv.NyelvMegnev.Length)).ToUpper() == keres.ToUpper())
                    {
                        NyelvRecords.MoveCurrentTo(nyelv);
                        NyelvListDataGrid.ScrollIntoView(NyelvListDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }

        // Akt adatok betöltése és megjelenítése
        private void LoadDataToGrid(EditableNyelvRecord aktrec)
        {
            // The old wrappers are discarded, so a previously selected row is found again below by
            // key, not by reference.
            m_Nyelvs.Clear();
            List<Nyelv> nyelv = dbclient.GetAllNyelv();
            foreach (Nyelv uj in nyelv)
            {
                EditableNyelvRecord rec = new EditableNyelvRecord(dbclient, uj);
                m_Nyelvs.Add(rec);
            }

            // A nyelvek
            NyelvRecords = CollectionViewSource.GetDefaultView(m_Nyelvs);
            // Sorting must follow the view assignment because SetOrder works through NyelvRecords.
            // Refresh applies it before the current row is chosen.
            SetOrder();
            NyelvRecords.Refresh();
            // Elsőre lépünk, vagy volt kijelölve valami korábban?
            if (aktrec == null)
                NyelvRecords.MoveCurrentToFirst();
            else
            {
                bool bNincsmeg = false;
                foreach (EditableNyelvRecord itm in NyelvRecords)
                {
                    // Rows are matched on Record.nyelv_azon. When no row matches, the flag stays
                    // false and the first row is selected.
                    if (itm.Record.nyelv_azon == aktrec.Record.nyelv_azon)
                    {
                        NyelvRecords.MoveCurrentTo(itm);
                        bNincsmeg = true;
                        break;
                    }
                }
                if (!bNincsmeg)
                    NyelvRecords.MoveCurrentToFirst();
            }
        }

        /// <summary>
        /// Always a single ascending sort on NyelvMegnev. Clearing first keeps repeated loads from
        /// stacking duplicate sort entries.
        /// </summary>
        private void SetOrder()
        {
            NyelvRecords.SortDescriptions.Clear();
            NyelvRecords.SortDescriptions.Add(new SortDescription("NyelvMegnev", ListSortDirection.Ascending));
        }

        // Frissítés
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // Akt index
            EditableNyelvRecord aktrec = (EditableNyelvRecord)m_NyelvsView.CurrentItem;

            // betöltés és akt índex jelölése
            LoadDataToGrid(aktrec);
        }

    }
}
