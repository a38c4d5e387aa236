/*
 * Lets the user mark records of a shared EditableKATAVallRecord collection by setting VallKijelolt
 * directly on each record, with no undo. The records are shown through the collection's default
 * view from CollectionViewSource.GetDefaultView. WPF returns the same default view for a given
 * collection, so the sorting that SetOrder applies there also affects other bindings to that
 * collection. Sorrend picks the sort key (VallNev for 0, VallAdoszam for 1) and also the field
 * that the prefix search in KeresTextBox_TextChanged matches. BezarButton_Click only closes the
 * window.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Windows.Data;

namespace berdotnet
{
    public partial class KataKijelPopup : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        private ObservableCollection<EditableKATAVallRecord> m_KATAValls;
        private ICollectionView m_KATAVallsView = null;
        /// <summary>
        /// Static, so every instance binds to the same two entries, whose codes match the cases in
        /// SetOrder, KeresSzoveg and the search.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>{
                new KodTablaClass(){Kod = (short)0,Nev="Név"},
                new KodTablaClass(){Kod=(short)1,Nev="Adószám"}
            };
        public ObservableCollection<KodTablaClass> Sorrendek { get { return m_Sorrendek; } }

        private short m_Sorrend = 0;
        private string m_Keresett = string.Empty;

        public KataKijelPopup(ObservableCollection<EditableKATAVallRecord> valls)
        {
            InitializeComponent();
            DataContext = this;
            m_KATAValls = valls;
            // The view must be assigned before SetOrder, which adds sort descriptions to
            // VallKijelRecords.
            VallKijelRecords =CollectionViewSource.GetDefaultView(m_KATAValls);
            SetOrder();

        }

        public ICollectionView VallKijelRecords
        {
            get { return m_KATAVallsView; }
            set
            {
                m_KATAVallsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("VallKijelRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanVall"));
                }
            }
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        /// <summary>
        /// False for a null collection as well as an empty one.
        /// </summary>
        public bool VanVall { get { if (m_KATAValls == null) return false; else return m_KATAValls.Count > 0; } }

        /// <summary>
        /// The setter does not re-sort; sorting happens only in SetOrder, called from the
        /// constructor and from the combo's SelectionChanged.
        /// </summary>
        public short Sorrend { get { return m_Sorrend; }
            set {
                m_Sorrend = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    // KeresSzoveg depends on Sorrend, so its bindings are told to re-read the
                    // prompt here.
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                }
            }
        }
        public string Keresett
        {
            get { return m_Keresett; }
            set {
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
                    case 0:
                        return "Keresés a vállalkozás nevére";
                    case 1:
                        return "Keresés az adószámra";
                }
                // Any Sorrend other than 0 or 1 gives an empty prompt.
                return "";
            }
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            String keresett = (sender as TextBox).Text;

            // An empty search text leaves the current item unchanged.
            if (keresett != "")
                switch (m_Sorrend)
                {
                    case 0:
                        // Iterates the view, so the first match is found in the current sort
                        // order.
                        foreach (EditableKATAVallRecord r in this.VallKijelRecords)
                        {
                            // Case-insensitive prefix match: "ab" matches "Abc" because the first
                            // two characters upper-case to "AB", but it does not match "A", since
                            // the shortened name "A" is compared with "AB".
                            if (r.VallNev.Substring(0, Math.Min(keresett.Length, r.VallNev.Length)).ToUpper() == keresett.ToUpper())
                            {
                                this.VallKijelRecords.MoveCurrentTo(r);
                                // ScrollIntoView uses the grid's SelectedItem, not r, so it lands
                                // on r only when the grid's selection follows the view's current
                                // item.
                                this.VallKijelListDataGrid.ScrollIntoView(VallKijelListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 1:
                        foreach (EditableKATAVallRecord r in this.VallKijelRecords)
                        {
                            // Same prefix rule as in case 0, applied to VallAdoszam.
                            if (r.VallAdoszam.Substring(0, Math.Min(keresett.Length, r.VallAdoszam.Length)).ToUpper() == keresett.ToUpper())
                            {
                                this.VallKijelRecords.MoveCurrentTo(r);
                                this.VallKijelListDataGrid.ScrollIntoView(VallKijelListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrder();
        }

        private void SetOrder()
        {
            // Reads m_Sorrend, so the sort uses whatever value Sorrend holds when this runs; any
            // value other than 0 or 1 leaves the existing sort descriptions in place.
            switch (m_Sorrend)
            {
                case 0:
                    VallKijelRecords.SortDescriptions.Clear();
                    VallKijelRecords.SortDescriptions.Add(new SortDescription("VallNev", ListSortDirection.Ascending));
                    break;
                case 1:
                    VallKijelRecords.SortDescriptions.Clear();
                    VallKijelRecords.SortDescriptions.Add(new SortDescription("VallAdoszam", ListSortDirection.Ascending));
                    break;
            }
        }

        private void KijelolButton_Click(object sender, RoutedEventArgs e)
        {
            // This class sets no Filter on the view, so the loop reaches every record in the
            // collection.
            foreach (EditableKATAVallRecord r in this.VallKijelRecords)
            {
                r.VallKijelolt=true;
            }
        }

        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (EditableKATAVallRecord r in this.VallKijelRecords)
            {
                // Clears the flag on every record; KataListaPopup reads these same flags when it
                // checks for a selection.
                r.VallKijelolt = false;
            }
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Lets the window be dragged by any point where a left-button press is not handled by
            // a child control.
            this.MouseLeftButtonDown += (a, b) => this.DragMove();
        }
    }
}
