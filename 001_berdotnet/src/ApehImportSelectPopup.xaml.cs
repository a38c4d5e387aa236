/*
 * Modal WPF dialog that lists a collection of EditableApehNyomtRecord forms supplied by the
 * caller, so the user can mark which ones to import. The caller can set the title, two texts and
 * the button caption through bindable properties. The constructor wraps the collection in its
 * default view and sorts it by NyomtipAzon or NyomtMegnev according to Sorrend, and the order
 * combo re-sorts through SetOrder. Typing in the search box moves the view's current item to the
 * first form whose chosen field starts with the typed text, ignoring case. The mark buttons set
 * NyomtKijelolt on the caller's records, and Import or cancel closes the dialog with true or
 * false.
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
    public partial class ApehImportSelectPopup : Window, INotifyPropertyChanged
    {  
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The caller's collection; VanNyomt counts it and the view wraps it.
        /// </summary>
        private ObservableCollection<EditableApehNyomtRecord> m_ApehNyomts;

        private string m_WindowTitle = "";
        /// <summary>
        /// Texts and button caption set by the caller; each is announced on change so bound
        /// controls refresh.
        /// </summary>
        private string m_Szoveg1 = string.Empty;
        private string m_Szoveg2 = string.Empty;
        private string m_GombSzoveg = string.Empty;

        /// <summary>
        /// Default view of the collection; it carries the sort and the current item, and other
        /// bindings to the same collection share it.
        /// </summary>
        private ICollectionView m_ApehNyomtsView = null;
        /// <summary>
        /// 0 orders and searches by NyomtipAzon, 1 by NyomtMegnev; other values leave the sort as
        /// it is and make the search do nothing.
        /// </summary>
        private short m_Sorrend = 0;
        private String m_Keresett = String.Empty;

        /// <summary>
        /// Static table shared by all instances; its Kod values match the m_Sorrend cases.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>
        {
            new KodTablaClass() { Kod = 0, Nev = "Azonosító" },
            new KodTablaClass() { Kod = 1, Nev = "Megnevezés" },
        };

        public ApehImportSelectPopup(ObservableCollection<EditableApehNyomtRecord> Nyomtatvanyok)
        {
            InitializeComponent();
            this.DataContext = this;
            // Stored before the view is set, because the view setter announces VanNyomt, which
            // reads this field.
            m_ApehNyomts = Nyomtatvanyok;            
            ApehNyomtKijelRecords = CollectionViewSource.GetDefaultView(m_ApehNyomts);
            // Needs the view to exist; with m_Sorrend at 0 the list starts sorted by NyomtipAzon
            // ascending.
            SetOrder();
        }

        private void ImportButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes the dialog with true; the marks the user set stay on the records whichever
            // button closes it.
            DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        public ICollectionView ApehNyomtKijelRecords
        {
            get { return m_ApehNyomtsView; }
            set
            {
                m_ApehNyomtsView = value;
                if (null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ApehNyomtKijelRecords"));
                    // VanNyomt depends on the wrapped collection, so it is announced together with
                    // the view.
                    PropertyChanged(this, new PropertyChangedEventArgs("VanNyomt"));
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

        public string Szoveg1
        {
            get
            {
                return m_Szoveg1;
            }
            set
            {
                m_Szoveg1 = value;
                if (null != PropertyChanged)
                    PropertyChanged(this, new PropertyChangedEventArgs("Szoveg1"));
            }
        }

        public string Szoveg2
        {
            get
            {
                return m_Szoveg2;
            }
            set
            {
                m_Szoveg2 = value;
                if (null != PropertyChanged)
                    PropertyChanged(this, new PropertyChangedEventArgs("Szoveg2"));
            }
        }

        public string GombSzoveg
        {
            get
            {
                return m_GombSzoveg;
            }
            set
            {
                m_GombSzoveg = value;
                if (null != PropertyChanged)
                    PropertyChanged(this, new PropertyChangedEventArgs("GombSzoveg"));
            }
        }

        public bool VanNyomt
        {
            // False for a null collection and for an empty one.
            get { if (m_ApehNyomts == null) { return false; } else { return (m_ApehNyomts.Count > 0); } }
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
                    // KeresSzoveg is derived from m_Sorrend, hence the second notification;
                    // re-sorting is left to SetOrder.
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                }
            }
        }

        public ObservableCollection<KodTablaClass> Sorrendek { get { return m_Sorrendek; } }

        /// <summary>
        /// Stored and announced only; the search handler reads the TextBox text itself rather than
        /// this property.
        /// </summary>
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
                    case 0: { return "Keresés a nyomtatvány azopnosítójára"; }
                    case 1: { return "Keresés a nyomtatvány megnevezésére"; }
                    default: { return ""; }
                }
            }
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Empty text leaves the current item alone. Otherwise each form is checked in the
            // view's sorted order: the field is cut to the typed length or its own length,
            // whichever is shorter, and compared upper-cased. So "d0" matches "D01" but not "D".
            // The first match becomes current and the loop ends.
            string Kif = ((TextBox)sender).Text;
            if (Kif != "")
            {
                switch (m_Sorrend)
                {
                    case 0:
                        {
                            foreach (EditableApehNyomtRecord Nyomtatvany in ApehNyomtKijelRecords)
                            {
                                if (Nyomtatvany.NyomtipAzon.Substring(0, Math.Min(Kif.Length, Nyomtatvany.NyomtipAzon.Length)).ToUpper() == Kif.ToUpper())
                                {
                                    ApehNyomtKijelRecords.MoveCurrentTo(Nyomtatvany);
                                    // Brings the grid's selected row into view after the current
                                    // item moves.
                                    ApehNyomtKijelListDataGrid.ScrollIntoView(ApehNyomtKijelListDataGrid.SelectedItem);
                                    break;
                                }
                            }
                            break;
                        }
                    case 1:
                        {
                            foreach (EditableApehNyomtRecord Nyomtatvany in ApehNyomtKijelRecords)
                            {
                                if (Nyomtatvany.NyomtMegnev.Substring(0, Math.Min(Kif.Length, Nyomtatvany.NyomtMegnev.Length)).ToUpper() == Kif.ToUpper())
                                {
                                    ApehNyomtKijelRecords.MoveCurrentTo(Nyomtatvany);
                                    ApehNyomtKijelListDataGrid.ScrollIntoView(ApehNyomtKijelListDataGrid.SelectedItem);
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
        /// Clears the old sort first, so switching orders leaves exactly one ascending key.
        /// </summary>
        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case 0:
                    {
                        ApehNyomtKijelRecords.SortDescriptions.Clear();
                        ApehNyomtKijelRecords.SortDescriptions.Add(new System.ComponentModel.SortDescription("NyomtipAzon", System.ComponentModel.ListSortDirection.Ascending));
                        break;
                    }
                case 1:
                    {
                        ApehNyomtKijelRecords.SortDescriptions.Clear();
                        ApehNyomtKijelRecords.SortDescriptions.Add(new System.ComponentModel.SortDescription("NyomtMegnev", System.ComponentModel.ListSortDirection.Ascending));
                        break;
                    }
                default:
                    { break; }
            }
        }

        private void KijelolButton_Click(object sender, RoutedEventArgs e)
        {
            // Marks every form the view yields; the records are the caller's objects, so the
            // change is visible outside the dialog.
            foreach (EditableApehNyomtRecord Nyomtatvany in ApehNyomtKijelRecords)
            {
                Nyomtatvany.NyomtKijelolt = true;
            }
        }

        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            // Clears the mark on every form in the view.
            foreach (EditableApehNyomtRecord Nyomtatvany in ApehNyomtKijelRecords)
            {
                Nyomtatvany.NyomtKijelolt = false;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Lets the user drag the window by pressing the left mouse button anywhere on it.
            this.MouseLeftButtonDown += (a, b) => { this.DragMove(); };
        }
    }
}
