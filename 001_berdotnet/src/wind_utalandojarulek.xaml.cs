/*
 * Lists contribution transfers that are marked Felad and still have an amount, with a choice of
 * sort column and an incremental search on that column. The constructor filters the caller's list
 * into a new observable collection and sorts its default view according to Sorrend. The combo
 * handler re-sorts, the search box moves the view's current item to the first prefix match in
 * sorted order, and the grid's selection handler copies that item into UtalandoRecord. The control
 * is its own DataContext and raises PropertyChanged for its bindable properties.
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
    /// Interaction logic for wind_utalandojarulek.xaml
    /// </summary>
    public partial class wind_utalandojarulek : UserControl, INotifyPropertyChanged
    {
        #region Variables


        /// <summary>
        /// Sort choices shared by every instance; each Kod is a value that SetOrder and KeresSzoveg
        /// switch on.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod=0,Nev="Megnevezés" },
            new KodTablaClass() { Kod=1,Nev="Számlaszám" },
            new KodTablaClass() { Kod=2,Nev="Kedvezményezett" }
        };

        private EditableUtalandoRecord m_UtalandoRecord;
        /// <summary>
        /// Holds only the filtered records; the caller's list is not changed by this control, and
        /// later changes to that list do not reach the grid.
        /// </summary>
        private ObservableCollection<EditableUtalandoRecord> m_UtalandoJaruleks;
        private ICollectionView m_UtalandoJeruleksView = null;
        /// <summary>
        /// Chosen sort code; 0 to 2 each have a sort and search field, any other value leaves
        /// sorting and searching as they are.
        /// </summary>
        private short m_Sorrend = 0;
        private string m_Keresett = string.Empty;
        private berdataprovider dbclient = null;

        #endregion Variables

        #region Constructors

        public wind_utalandojarulek(berdataprovider DBClient, List<EditableUtalandoRecord> UtalandoJarulekok)
        {
            InitializeComponent();
            this.DataContext = this;

            dbclient = DBClient as berdataprovider;
            m_UtalandoJaruleks = new ObservableCollection<EditableUtalandoRecord>();
            foreach (EditableUtalandoRecord item in UtalandoJarulekok)
            {
                // A record is kept when Felad is true and at least one of the two amounts is
                // nonzero: Utalando 0 with EsedekesUtalando 500 stays, both 0 is dropped, and
                // Felad false drops it whatever the amounts. Kept records keep the caller's order
                // until the view sorts them.
                if ((item.Utalando != 0 || item.EsedekesUtalando != 0) && item.Felad)
                    m_UtalandoJaruleks.Add(item);
            }
            // Assigned before SetOrder, which works through this view.
            UtalandoJarulekRecords = CollectionViewSource.GetDefaultView(m_UtalandoJaruleks);
            SetOrder();
        }

        #endregion Constructors

        #region Properties


        public event PropertyChangedEventHandler PropertyChanged;

        public ICollectionView UtalandoJarulekRecords
        {
            get
            {
                return m_UtalandoJeruleksView;
            }
            set
            {
                m_UtalandoJeruleksView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("UtalandoJarulekRecords"));
                }
            }
        }

        public short Sorrend
        {
            get
            {
                return m_Sorrend;
            }
            set
            {
                // The setter also notifies KeresSzoveg, which is derived from the code; sorting
                // itself is done by the combo handler.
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
                        return "Keresés a megnevezésre";
                    case 1:
                        return "Keresés a bankszámlaszámra";
                    case 2:
                        return "Kedvezményezettre";
                }
                return "";
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Clears and then adds one ascending key, so each choice replaces the previous sort
        /// instead of adding a secondary key.
        /// </summary>
        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case 0:
                    UtalandoJarulekRecords.SortDescriptions.Clear();
                    UtalandoJarulekRecords.SortDescriptions.Add(new SortDescription("UtalandoMegnev", ListSortDirection.Ascending));
                    break;
                case 1:
                    UtalandoJarulekRecords.SortDescriptions.Clear();
                    UtalandoJarulekRecords.SortDescriptions.Add(new SortDescription("UtalandoSzamla", ListSortDirection.Ascending));
                    break;
                case 2:
                    UtalandoJarulekRecords.SortDescriptions.Clear();
                    UtalandoJarulekRecords.SortDescriptions.Add(new SortDescription("UtalandoKedvezmenyezett", ListSortDirection.Ascending));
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
                        foreach (EditableUtalandoRecord item in UtalandoJarulekRecords)
                        {
                            // Math.Min keeps Substring inside the field: with text "Nyugd" and
                            // name "Ny", "NY" is compared to "NYUGD" and fails instead of
                            // throwing. Both sides are upper-cased, so case is ignored.
                            if (item.UtalandoMegnev.Substring(0, Math.Min(keresett.Length, item.UtalandoMegnev.Length)).ToUpper() == keresett.ToUpper())
                            {
                                // The match becomes the view's current item, then the grid scrolls
                                // to its selected item.
                                UtalandoJarulekRecords.MoveCurrentTo(item);
                                UtalandoJarulekokDataGrid.ScrollIntoView(UtalandoJarulekokDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 1:
                        foreach (EditableUtalandoRecord item in UtalandoJarulekRecords)
                        {
                            if (item.UtalandoSzamla.Substring(0, Math.Min(keresett.Length, item.UtalandoSzamla.Length)).ToUpper() == keresett.ToUpper())
                            {
                                UtalandoJarulekRecords.MoveCurrentTo(item);
                                UtalandoJarulekokDataGrid.ScrollIntoView(UtalandoJarulekokDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 2:
                        foreach (EditableUtalandoRecord item in UtalandoJarulekRecords)
                        {
                            if (item.UtalandoKedvezmenyezett.Substring(0, Math.Min(keresett.Length, item.UtalandoKedvezmenyezett.Length)).ToUpper() == keresett.ToUpper())
                            {
                                UtalandoJarulekRecords.MoveCurrentTo(item);
                                UtalandoJarulekokDataGrid.ScrollIntoView(UtalandoJarulekokDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                }
            }
        }

        public EditableUtalandoRecord UtalandoRecord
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

        private void UtalandoJarulekokDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Takes the view's current item rather than the event arguments; it is null when the
            // view has no current item.
            UtalandoRecord = (EditableUtalandoRecord)UtalandoJarulekRecords.CurrentItem;
        }
        #endregion Methods
    }
}
