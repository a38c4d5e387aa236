/*
 * Shows a sortable, searchable list of payment records that have a non-zero Ertek, and reports
 * which row is selected through UtalandoRecord. The constructor filters the incoming list into an
 * observable collection, wraps it in its default collection view and sorts that view by the field
 * chosen in m_Sorrend. Sorting, search and selection all share that one view. Typing in the search
 * box moves the view's current item to the first row whose chosen field starts with the typed
 * text. The grid's selection handler then copies that current item into UtalandoRecord.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Data;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_utalandolakhatasi.xaml
    /// </summary>
    public partial class wind_utalandolakhatasi : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// The row most recently taken from the view's current item by the grid's selection
        /// handler.
        /// </summary>
        private CsoportosLakhatasiUtalasAdat m_UtalandoRecord;
        private ObservableCollection<CsoportosLakhatasiUtalasAdat> m_UtalandoLakhatasi;
        private ICollectionView m_UtalandoLakhatasiView = null;
        private short m_Sorrend = 0;
        private string m_Keresett = string.Empty;
        /// <summary>
        /// Static, so every instance shares one list; its Kod values 0–2 are the numbers that
        /// SetOrder, KeresSzoveg and the search handler switch on.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod = 0, Nev = "Dolgozó neve" },
            new KodTablaClass() { Kod = 1, Nev = "Bankszámlaszám" },
            new KodTablaClass() { Kod = 2, Nev = "Kedvezményezett" }
        };

        private berdataprovider dbclient = null;

        public event PropertyChangedEventHandler PropertyChanged;

        public wind_utalandolakhatasi(berdataprovider DBClient, List<CsoportosLakhatasiUtalasAdat> utalandolakhatasi)
        {
            InitializeComponent();
            this.DataContext = this;

            dbclient = DBClient;

            // Only records with a non-zero Ertek are copied in, so a zero-valued record never
            // appears in the grid or in the search.
            m_UtalandoLakhatasi = new ObservableCollection<CsoportosLakhatasiUtalasAdat>();
            foreach (CsoportosLakhatasiUtalasAdat tetel in utalandolakhatasi)
            {
                if (tetel.Ertek != 0)
                {
                    m_UtalandoLakhatasi.Add(tetel);
                }
            }
            // The default view wraps the collection, so the sort order and the current-item
            // pointer live in the view while the collection keeps its insertion order; assigning
            // through the property also raises the change notification.
            UtalandoLakhatasiRecords = CollectionViewSource.GetDefaultView(m_UtalandoLakhatasi);
            // Applies the initial sort, which for the default m_Sorrend of 0 is by
            // DolgozoNevTitulusNelkul.
            SetOrder();
        }

        #region Injection
        public ICollectionView UtalandoLakhatasiRecords
        {
            get { return m_UtalandoLakhatasiView; }
            set
            {
                m_UtalandoLakhatasiView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("UtalandoLakhatasiRecords"));
                }
            }
        }

        public CsoportosLakhatasiUtalasAdat UtalandoRecord
        {
            get { return m_UtalandoRecord; }
            set
            {
                // Assigning the same record again raises no notification.
                if (m_UtalandoRecord == value) return;

                m_UtalandoRecord = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("UtalandoRecord"));
                }
            }
        }
        public short Sorrend
        {
            get { return m_Sorrend; }
            set
            {
                m_Sorrend = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    // KeresSzoveg has no setter and is computed from m_Sorrend, so its change is
                    // announced here as well.
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                }
            }
        }
        public ObservableCollection<KodTablaClass> Sorrendek
        {
            get { return m_Sorrendek; }
        }
        public string Keresett
        {
            get { return m_Keresett; }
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
                switch (m_Sorrend)
                {
                    case 0: return "Keresés a dolgozó nevére";
                    case 1: return "Keresés a bankszámlazámra";
                    case 2: return "Keresés kedvezményezettre";
                    default: return "";
                }
            }
        }
        #endregion

        #region Helperek
        /// <summary>
        /// Maps m_Sorrend to a property name and replaces any earlier sort with a single ascending
        /// one; an unknown value leaves rendezoMezo null and the current sort untouched.
        /// </summary>
        private void SetOrder()
        {
            string rendezoMezo = null;
            switch (m_Sorrend)
            {
                case 0: rendezoMezo = "DolgozoNevTitulusNelkul"; break;
                case 1: rendezoMezo = "Szamlaszam"; break;
                case 2: rendezoMezo = "Kedvezmenyezett"; break;
            }

            if (rendezoMezo != null)
            {
                UtalandoLakhatasiRecords.SortDescriptions.Clear();
                UtalandoLakhatasiRecords.SortDescriptions.Add(new SortDescription(rendezoMezo, ListSortDirection.Ascending));
            }
        }

        /// <summary>
        /// Case-insensitive prefix test that first cuts ertek to the length of the search text.
        /// "Kovács" with "kov" compares "KOV" to "KOV" and matches. "Ko" with "kov" compares "KO"
        /// to "KOV" and fails, so a value shorter than the search text never matches.
        /// </summary>
        private static bool KezdodikVele(string ertek, string keres)
        {
            return ertek.Substring(0, Math.Min(keres.Length, ertek.Length)).ToUpper() == keres.ToUpper();
        }
        #endregion

        #region Kezelések

        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reads m_Sorrend as it stands when this event runs.
            SetOrder();
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string keres = (sender as TextBox).Text;

            // Empty text leaves the current position unchanged; because of the range check, the
            // default branch below only ever handles 2.
            if (keres == "" || m_Sorrend < 0 || m_Sorrend > 2)
            {
                return;
            }

            // Walking the view rather than the collection visits rows in the displayed sort order,
            // so the first match is the topmost one.
            foreach (CsoportosLakhatasiUtalasAdat tetel in UtalandoLakhatasiRecords)
            {
                string ertek;
                switch (m_Sorrend)
                {
                    case 0: ertek = tetel.DolgozoNev; break;
                    case 1: ertek = tetel.Szamlaszam; break;
                    default: ertek = tetel.Kedvezmenyezett; break;
                }

                if (KezdodikVele(ertek, keres))
                {
                    UtalandoLakhatasiRecords.MoveCurrentTo(tetel);
                    // Scrolls to the grid's SelectedItem, so it reaches the match only when the
                    // grid's selection follows the view's current item.
                    UtalandoLakhatasiDataGrid.ScrollIntoView(UtalandoLakhatasiDataGrid.SelectedItem);
                    break;
                }
            }
        }

        private void UtalandoLakhatasiDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // CurrentItem is null when the view has no current position, and the cast then yields
            // null.
            UtalandoRecord = (CsoportosLakhatasiUtalasAdat)UtalandoLakhatasiRecords.CurrentItem;
        }
        #endregion
    }
}
