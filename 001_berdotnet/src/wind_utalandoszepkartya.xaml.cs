/*
 * Shows a sortable, searchable list of card payment records that have a non-zero Ertek, and
 * exposes the selected row as UtalandoRecord. The constructor filters the incoming list into an
 * observable collection, takes its default collection view and applies the sort chosen by
 * m_Sorrend. Four orderings are offered: name, account number, beneficiary and sub-account type.
 * The search box moves the view's current item to the first row, in sorted order, whose field for
 * the active ordering starts with the typed text, ignoring case. The grid's selection handler then
 * copies the view's current item into UtalandoRecord, so sorting, searching and selection all go
 * through that one view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_utalandoszepkartya.xaml
    /// </summary>
    public partial class wind_utalandoszepkartya : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// The row most recently copied from the view's current item when the grid's selection
        /// changes.
        /// </summary>
        private CsoportosSzepKartyaUtalasAdat m_UtalandoRecord;
        private ObservableCollection<CsoportosSzepKartyaUtalasAdat> m_UtalandoSzepKartyak;
        private ICollectionView m_UtalandoSzepKartyasView  = null;
        private short m_Sorrend = 0;
        private string m_Keresett = string.Empty;
        /// <summary>
        /// Static, so all instances share it; its Kod values 0–3 are the cases handled by SetOrder,
        /// KeresSzoveg and the search handler, and 3 selects SzepKartyaTipusNev.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod = 0, Nev = "Dolgozó neve" },
            new KodTablaClass() { Kod = 1, Nev = "Bankszámlaszám" },
            new KodTablaClass() { Kod = 2, Nev = "Kedvezményezett" },
            new KodTablaClass() { Kod = 3, Nev = "Alszámla típus" }
        };

        private berdataprovider dbclient = null;

        public event PropertyChangedEventHandler PropertyChanged;

        public wind_utalandoszepkartya(berdataprovider DBClient, List<CsoportosSzepKartyaUtalasAdat> UtalandoSzepKartyak)
        {
            InitializeComponent();
            this.DataContext = this;

            dbclient = DBClient;

            // Records whose Ertek is zero are dropped here and never reach the grid or the search.
            m_UtalandoSzepKartyak = new ObservableCollection<CsoportosSzepKartyaUtalasAdat>();
            foreach (CsoportosSzepKartyaUtalasAdat rec in UtalandoSzepKartyak)
            {
                if (rec.Ertek != 0)
                {
                    m_UtalandoSzepKartyak.Add(rec);
                }
            }
            // The default view keeps its own sort and current position on top of the collection,
            // which keeps insertion order; setting it through the property raises PropertyChanged
            // for any binding already listening.
            UtalandoSzepKartyaRecords = CollectionViewSource.GetDefaultView(m_UtalandoSzepKartyak);
            // With m_Sorrend still 0, the list starts sorted by DolgozoNevTitulusNelkul.
            SetOrder();
        }

        #region Injection
        public ICollectionView UtalandoSzepKartyaRecords
        {
            get
            {
                return m_UtalandoSzepKartyasView;
            }

            set
            {
                m_UtalandoSzepKartyasView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("UtalandoSzepKartyaRecords"));
                }
            }
        }

        public CsoportosSzepKartyaUtalasAdat UtalandoRecord
        {
            get { return m_UtalandoRecord; }
            set
            {
                // Re-assigning the same record raises no notification.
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
                    // KeresSzoveg is derived from m_Sorrend and has no setter of its own, so its
                    // change is raised together with Sorrend.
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
        /// <summary>
        /// Returns the prompt for the active ordering; a value outside 0–3 gives an empty string.
        /// </summary>
        public string KeresSzoveg
        {
            get
            {
                switch (m_Sorrend)
                {
                    case 0: return "Keresés a dolgozó nevére";
                    case 1: return "Keresés a bankszámlazámra";
                    case 2: return "Keresés kedvezményezettre";
                    case 3: return "Keresés alszámla típusra";
                    default: return "";
                }
            }
        }
        #endregion

        #region Helperek
        /// <summary>
        /// Each case clears the old sort before adding its own, so the view is always sorted by a
        /// single ascending field. A value outside 0–3 matches no case and keeps whatever sort is
        /// already in place.
        /// </summary>
        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case 0:
                    {
                        UtalandoSzepKartyaRecords.SortDescriptions.Clear();
                        UtalandoSzepKartyaRecords.SortDescriptions.Add(new SortDescription("DolgozoNevTitulusNelkul", ListSortDirection.Ascending));
                        break;
                    }
                case 1:
                    {
                        UtalandoSzepKartyaRecords.SortDescriptions.Clear();
                        UtalandoSzepKartyaRecords.SortDescriptions.Add(new SortDescription("Szamlaszam", ListSortDirection.Ascending));
                        break;
                    }
                case 2:
                    {
                        UtalandoSzepKartyaRecords.SortDescriptions.Clear();
                        UtalandoSzepKartyaRecords.SortDescriptions.Add(new SortDescription("Kedvezmenyezett", ListSortDirection.Ascending));
                        break;
                    }
                case 3:
                    {
                        UtalandoSzepKartyaRecords.SortDescriptions.Clear();
                        UtalandoSzepKartyaRecords.SortDescriptions.Add(new SortDescription("SzepKartyaTipusNev", ListSortDirection.Ascending));
                        break;
                    }
            }
        }
        #endregion

        #region Kezelések

        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SetOrder uses m_Sorrend as it is when this event fires.
            SetOrder();
        }
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string keres = (sender as TextBox).Text;

            // Empty search text does nothing, and a m_Sorrend outside 0–3 matches no case, so the
            // current row stays where it is.
            if (keres != "")
            {
                switch (m_Sorrend)
                {
                    // Each case runs the same prefix test on a different field. The field is cut
                    // to the search length and both sides are upper-cased. "Kovács" with "kov"
                    // gives "KOV" on both sides and matches; "Ko" with "kov" gives "KO" against
                    // "KOV", so a field shorter than the search text never matches.
                    case 0:
                        {
                            // Enumerating the view yields rows in the current sort order, so the
                            // first hit is the topmost visible match.
                            foreach (CsoportosSzepKartyaUtalasAdat rec in UtalandoSzepKartyaRecords)
                            {
                                if (rec.DolgozoNev.Substring(0, Math.Min(keres.Length, rec.DolgozoNev.Length)).ToUpper() == keres.ToUpper())
                                {
                                    UtalandoSzepKartyaRecords.MoveCurrentTo(rec);
                                    // Scrolls to the grid's SelectedItem, so it reaches the match
                                    // only when the grid's selection follows the view's current
                                    // item.
                                    UtalandoSzepKartyakDataGrid.ScrollIntoView(UtalandoSzepKartyakDataGrid.SelectedItem);
                                    // This break leaves only the foreach; the break after the loop
                                    // then leaves the switch.
                                    break;
                                }
                            }
                            break;
                        }
                    case 1:
                        {
                            // Account numbers are compared as text, so the search matches the
                            // typed digits and characters as a prefix.
                            foreach (CsoportosSzepKartyaUtalasAdat rec in UtalandoSzepKartyaRecords)
                            {
                                if (rec.Szamlaszam.Substring(0, Math.Min(keres.Length, rec.Szamlaszam.Length)).ToUpper() == keres.ToUpper())
                                {
                                    UtalandoSzepKartyaRecords.MoveCurrentTo(rec);
                                    UtalandoSzepKartyakDataGrid.ScrollIntoView(UtalandoSzepKartyakDataGrid.SelectedItem);
                                    break;
                                }
                            }
                            break;
                        }
                    case 2:
                        {
                            // Same first-match search, run over the beneficiary field.
                            foreach (CsoportosSzepKartyaUtalasAdat rec in UtalandoSzepKartyaRecords)
                            {
                                if (rec.Kedvezmenyezett.Substring(0, Math.Min(keres.Length, rec.Kedvezmenyezett.Length)).ToUpper() == keres.ToUpper())
                                {
                                    UtalandoSzepKartyaRecords.MoveCurrentTo(rec);
                                    UtalandoSzepKartyakDataGrid.ScrollIntoView(UtalandoSzepKartyakDataGrid.SelectedItem);
                                    break;
                                }
                            }
                            break;
                        }
                    case 3:
                        {
                            // Searches the sub-account type name, the same field that ordering 3
                            // sorts by in SetOrder.
                            foreach (CsoportosSzepKartyaUtalasAdat rec in UtalandoSzepKartyaRecords)
                            {
                                if (rec.SzepKartyaTipusNev.Substring(0, Math.Min(keres.Length, rec.SzepKartyaTipusNev.Length)).ToUpper() == keres.ToUpper())
                                {
                                    UtalandoSzepKartyaRecords.MoveCurrentTo(rec);
                                    UtalandoSzepKartyakDataGrid.ScrollIntoView(UtalandoSzepKartyakDataGrid.SelectedItem);
                                    break;
                                }
                            }
                            break;
                        }
                }
            }
        }

        private void UtalandoSzepKartyakDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // CurrentItem is null when the view has no current position; the cast then gives null
            // and UtalandoRecord is cleared.
            UtalandoRecord = (CsoportosSzepKartyaUtalasAdat)UtalandoSzepKartyaRecords.CurrentItem;
        }
        #endregion

    }
}
