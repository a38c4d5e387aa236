/*
 * Modal WPF dialog that lets the user mark or unmark entries in a collection of
 * EditableAlkmodRecord items supplied by the caller. The constructor binds the window to itself,
 * wraps the collection in its default collection view, and sorts that view by code or by name
 * according to Sorrend. The order combo re-sorts through SetOrder. Typing in the search box moves
 * the view's current item to the first entry whose chosen field starts with the typed text,
 * ignoring case. The mark buttons set AlkmodKijelolt on the caller's own records, so the marks
 * remain even when the dialog closes with DialogResult false.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Linq;

namespace berdotnet
{
    public partial class AlkmodKijelolPopup : Window, INotifyPropertyChanged
    {  
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The caller's collection, kept as given; VanAlkmod reads its count and the view wraps it.
        /// </summary>
        private ObservableCollection<EditableAlkmodRecord> m_Alkmods;

        private string m_WindowTitle = "";
        
        /// <summary>
        /// Default view obtained from CollectionViewSource in the constructor; it holds the sort
        /// and the current position, and other bindings to the same collection share that view and
        /// its state.
        /// </summary>
        private ICollectionView m_AlkmodsView = null;
        /// <summary>
        /// 0 sorts and searches by AlkKar, 1 by AlkMegnev; any other value leaves the sort
        /// untouched and makes the search do nothing.
        /// </summary>
        private short m_Sorrend = 0;
        private String m_Keresett = String.Empty;

        /// <summary>
        /// Static list shared by every instance; its Kod values are the m_Sorrend cases handled by
        /// SetOrder, KeresSzoveg and the search handler.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>
        {
            new KodTablaClass() { Kod = 0, Nev = "Azonosító" },
            new KodTablaClass() { Kod = 1, Nev = "Megnevezés" },
        };

        public AlkmodKijelolPopup(ObservableCollection<EditableAlkmodRecord> Alkmodok)
        {
            InitializeComponent();
            this.DataContext = this;
            // The collection must be stored before the view setter runs, because that setter
            // announces VanAlkmod, which reads m_Alkmods.
            m_Alkmods = Alkmodok;            
            AlkmodKijelRecords = CollectionViewSource.GetDefaultView(m_Alkmods);
            // Runs after the view exists because SetOrder dereferences it; with the default
            // m_Sorrend of 0 the list opens sorted by AlkKar ascending.
            SetOrder();
        }

        public ICollectionView AlkmodKijelRecords
        {
            get { return m_AlkmodsView; }
            set
            {
                m_AlkmodsView = value;
                if (null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("AlkmodKijelRecords"));
                    // VanAlkmod depends on the collection behind the view, so it is announced
                    // together with the view.
                    PropertyChanged(this, new PropertyChangedEventArgs("VanAlkmod"));
                }
            }
        }

        public string WindowTitle
        {
            get
            {
                return m_WindowTitle;
            }
            set
            {
                m_WindowTitle = value;
                if (null != PropertyChanged)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool VanAlkmod
        {
            // False both for a null collection and for an empty one.
            get { if (m_Alkmods == null) { return false; } else { return (m_Alkmods.Count > 0); } }
        }
        public short Sorrend
        {
            get { return m_Sorrend; }
            set
            {
                m_Sorrend = value;
                if (null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    // KeresSzoveg is computed from m_Sorrend, so it is announced whenever the
                    // order changes; this setter does not re-sort, SetOrder does that.
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                }
            }
        }

        public ObservableCollection<KodTablaClass> Sorrendek { get { return m_Sorrendek; } }

        public String Keresett
        {
            get { return m_Keresett; }
            set
            {
                m_Keresett = value;
                if (null != PropertyChanged)
                    PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
            }
        }

        public String KeresSzoveg
        {
            get
            {
                switch (m_Sorrend)
                {
                    case 0: { return "Keresés alkalmazás mód azonosítóra"; }
                    case 1: { return "Keresés a megnevezésre"; }
                    default: { return ""; }
                }
            }
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Prefix search. An empty box leaves the current item where it is. For each entry in
            // the view's sorted order, the field is cut to at most the typed length and compared
            // upper-cased. Typing "ab" matches "ABC", whose first two characters are "AB", but a
            // one-character code "A" is cut to "A" and does not equal "AB". The first hit becomes
            // current and the loop stops.
            string Kif = ((TextBox)sender).Text;
            if (Kif != "")
            {
                switch (m_Sorrend)
                {
                    case 0:
                        {
                            foreach (EditableAlkmodRecord Alkmod in AlkmodKijelRecords)
                            {
                                if (Alkmod.AlkKar.Substring(0, Math.Min(Kif.Length, Alkmod.AlkKar.Length)).ToUpper() == Kif.ToUpper())
                                {
                                    AlkmodKijelRecords.MoveCurrentTo(Alkmod);
                                    // Scrolls the grid to its selected item after the view's
                                    // current position has moved.
                                    AlkmodKijelListDataGrid.ScrollIntoView(AlkmodKijelListDataGrid.SelectedItem);
                                    break;
                                }
                            }
                            break;
                        }
                    case 1:
                        {
                            foreach (EditableAlkmodRecord Alkmod in AlkmodKijelRecords)
                            {
                                if (Alkmod.AlkMegnev.Substring(0, Math.Min(Kif.Length, Alkmod.AlkMegnev.Length)).ToUpper() == Kif.ToUpper())
                                {
                                    AlkmodKijelRecords.MoveCurrentTo(Alkmod);
                                    AlkmodKijelListDataGrid.ScrollIntoView(AlkmodKijelListDataGrid.SelectedItem);
                                    break;
                                }
                            }
                            break;
                        }
                    default:
                        { break; }
                }
            }
        }

        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrder();
        }

        /// <summary>
        /// Replaces any previous sort with a single ascending key chosen from m_Sorrend; clearing
        /// first keeps repeated switches from stacking keys.
        /// </summary>
        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case 0:
                    {
                        AlkmodKijelRecords.SortDescriptions.Clear();
                        AlkmodKijelRecords.SortDescriptions.Add(new System.ComponentModel.SortDescription("AlkKar", System.ComponentModel.ListSortDirection.Ascending));
                        break;
                    }
                case 1:
                    {
                        AlkmodKijelRecords.SortDescriptions.Clear();
                        AlkmodKijelRecords.SortDescriptions.Add(new System.ComponentModel.SortDescription("AlkMegnev", System.ComponentModel.ListSortDirection.Ascending));
                        break;
                    }
                default:
                    { break; }
            }
        }

        private void KijelolButton_Click(object sender, RoutedEventArgs e)
        {
            // Walks the view rather than the raw collection and marks every record it yields; the
            // change lands directly on the caller's objects.
            foreach (EditableAlkmodRecord Alkmod in AlkmodKijelRecords)
            {
                Alkmod.AlkmodKijelolt = true;
            }
        }

        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (EditableAlkmodRecord Alkmod in AlkmodKijelRecords)
            {
                Alkmod.AlkmodKijelolt = false;
            }
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window shown with ShowDialog and reports false; marks
            // already set stay on the records.
            this.DialogResult = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Lets the user drag the window by pressing the left mouse button anywhere on it.
            this.MouseLeftButtonDown += (a, b) => { this.DragMove(); };
        }

        private void RendbenButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }       
    }
}
