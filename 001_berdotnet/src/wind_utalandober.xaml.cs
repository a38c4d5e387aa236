/*
 * Lists the group-transfer salary records handed in by the caller, lets the user pick a sort
 * column and jump to a record by typing the start of that column's text. The constructor uses the
 * default view of the caller's collection, so the sort set here also applies to other bindings of
 * that same collection. The search box moves the view's current item, and the grid's selection
 * handler copies that item into UtalandoRecord. The control is its own DataContext and raises
 * PropertyChanged for its bindable properties.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Serialization;

namespace berdotnet
{
    public partial class wind_utalandober : UserControl, INotifyPropertyChanged
    {
        #region Variables
        
        /// <summary>
        /// Sort choices for the combo; static, so every instance shares one list, and each Kod is a
        /// value that SetOrder and KeresSzoveg switch on.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod=0,Nev="Dolgozó neve" },
            new KodTablaClass() { Kod=1,Nev="Bankszámlaszám" },
            new KodTablaClass() { Kod=2,Nev="Kedvezményezett" }
        };
        
        private CsoportosUtalasAdat m_UtalandoRecord;
        private ObservableCollection<CsoportosUtalasAdat> m_UtalandoBers;
        private bool m_Letiltas = false;
        private ICollectionView m_UtalandoBersView = null;
        /// <summary>
        /// Chosen sort code; 0 to 2 each have a sort and search field, and any other value leaves
        /// sorting and searching as they are.
        /// </summary>
        private short m_Sorrend = 0;
        private string m_Keresett = string.Empty;
        private berdataprovider dbclient = null;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// The caller's collection is not copied, so records added to or removed from it later show
        /// up in the grid.
        /// </summary>
        public wind_utalandober(berdataprovider DBClient, ObservableCollection<CsoportosUtalasAdat> UtalandoBerek)
        {
            InitializeComponent();
            this.DataContext = this;

            dbclient = DBClient as berdataprovider;
            m_UtalandoBers = UtalandoBerek;
            // The view has to be assigned before SetOrder runs, because SetOrder works through
            // UtalandoBerRecords.
            UtalandoBerRecords = CollectionViewSource.GetDefaultView(m_UtalandoBers);
            SetOrder();
        }

        #endregion Constructors

        #region Properties


        public event PropertyChangedEventHandler PropertyChanged;

        public ICollectionView UtalandoBerRecords
        {
            get
            {
                return m_UtalandoBersView;
            }
            set
            {
                m_UtalandoBersView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("UtalandoBerRecords"));
                }
            }
        }

        public CsoportosUtalasAdat UtalandoRecord
        {
            get
            {
                return m_UtalandoRecord;
            }
            set
            {
                // Setting the same record again raises no notification, so repeated selection
                // events do not refresh bindings.
                if (m_UtalandoRecord == value)
                    return;

                m_UtalandoRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("UtalandoRecord"));
                }
            }
        }

        public bool Letiltas
        {
            get
            {
                return m_Letiltas;
            }
            set
            {
                m_Letiltas = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Letiltas"));
                }
            }
        }

        /// <summary>
        /// Changing the choice also notifies KeresSzoveg, which is derived from it; the setter does
        /// not re-sort, which is left to the combo handler.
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

        public ObservableCollection<KodTablaClass> Sorrendek
        {
            get
            {
                return m_Sorrendek;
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

        /// <summary>
        /// Prompt text for the search box, derived from m_Sorrend; an unknown code gives an empty
        /// string.
        /// </summary>
        public string KeresSzoveg
        {
            get
            {
                switch (m_Sorrend)
                {
                    case 0:
                        return "Keresés a dolgozó nevére";
                    case 1:
                        return "Keresés a bankszámlazámra";
                    case 2:
                        return "Kedvezményezettre";
                }
                return "";
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Clearing before adding keeps a single sort key, so switching from name to account number
        /// replaces the name sort instead of adding a second key.
        /// </summary>
        private void SetOrder()
        {
           switch (m_Sorrend)
            {
                case 0:
                    UtalandoBerRecords.SortDescriptions.Clear();
                    UtalandoBerRecords.SortDescriptions.Add(new SortDescription("DolgozoNevTitulusNelkul", ListSortDirection.Ascending));
                    break;
                case 1:
                    UtalandoBerRecords.SortDescriptions.Clear();
                    UtalandoBerRecords.SortDescriptions.Add(new SortDescription("DolgBankszam", ListSortDirection.Ascending));
                    break;
                case 2:
                    UtalandoBerRecords.SortDescriptions.Clear();
                    UtalandoBerRecords.SortDescriptions.Add(new SortDescription("Kedvezmenyezett", ListSortDirection.Ascending));
                    break;
            }
        }


        /// <summary>
        /// SetOrder reads m_Sorrend, so the view is sorted by whatever Sorrend holds when this
        /// event fires.
        /// </summary>
        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrder();
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Prefix search on the field chosen by m_Sorrend, walking the view in its sorted order
            // and stopping at the first match; an empty box does nothing, so the current record
            // stays.
            string keresett = (sender as TextBox).Text;
            if (keresett != "")
            {
                switch (m_Sorrend)
                {
                    case 0:
                        foreach (CsoportosUtalasAdat item in UtalandoBerRecords)
                        {
                            // Math.Min keeps Substring inside the field: with text "kova" and name
                            // "Ko", "KO" is compared to "KOVA" and fails instead of throwing. Both
                            // sides are upper-cased, so case is ignored.
                            if (item.DolgozoNev.Substring(0, Math.Min(keresett.Length, item.DolgozoNev.Length)).ToUpper() == keresett.ToUpper())
                            {
                                // The match becomes the view's current item, then the grid scrolls
                                // to its selected item.
                                UtalandoBerRecords.MoveCurrentTo(item);
                                UtalandoBerekDataGrid.ScrollIntoView(UtalandoBerekDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 1:
                        foreach (CsoportosUtalasAdat item in UtalandoBerRecords)
                        {
                            if (item.DolgBankszam.Substring(0, Math.Min(keresett.Length, item.DolgBankszam.Length)).ToUpper() == keresett.ToUpper())
                            {
                                UtalandoBerRecords.MoveCurrentTo(item);
                                UtalandoBerekDataGrid.ScrollIntoView(UtalandoBerekDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 2:
                        foreach (CsoportosUtalasAdat item in UtalandoBerRecords)
                        {
                            if (item.Kedvezmenyezett.Substring(0, Math.Min(keresett.Length, item.Kedvezmenyezett.Length)).ToUpper() == keresett.ToUpper())
                            {
                                UtalandoBerRecords.MoveCurrentTo(item);
                                UtalandoBerekDataGrid.ScrollIntoView(UtalandoBerekDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                }
            }
        }

        private void UtalandoBerekDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Takes the view's current item rather than the event arguments; it is null when the
            // view has no current item.
            UtalandoRecord = (CsoportosUtalasAdat)UtalandoBerRecords.CurrentItem;
        }
        #endregion Methods
    }
}
