/*
 * Lets the user tick or untick EditableMunkszRecord items from a caller-supplied collection,
 * sorted and searched by either Munkaszam or MunkszMegnev. The window binds to itself and exposes
 * the collection's default view, whose sort SetOrder rebuilds when Sorrend changes through the
 * combo. Typing in the search box moves the view's current item to the first record, in the
 * current sort order, whose chosen field starts with the text. The records are the caller's own
 * objects, so Kijelolt changes made here are visible to the caller after the dialog closes.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Media.Animation;
namespace berdotnet
{
    public partial class MunkaszamKijelPopup : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        private ObservableCollection<EditableMunkszRecord> m_Munkaszamok;
        /// <summary>
        /// Static pair of sort choices; each Kod matches a case of Sorrend in SetOrder, KeresSzoveg
        /// and the search handler, so a new entry needs a case in all three.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass> { new KodTablaClass { Kod = 0, Nev = "Munkaszám" }, new KodTablaClass { Kod = 1, Nev = "Munkaszám megnevezése" } };
        private ICollectionView m_MunkaszamokView = null;
        private short m_Sorrend = 0;
        private string m_Keresett = string.Empty;
        public  event PropertyChangedEventHandler PropertyChanged;
        public MunkaszamKijelPopup(ObservableCollection<EditableMunkszRecord> Munkaszamok)
        {
            InitializeComponent();
            this.DataContext = this;
            m_Munkaszamok = Munkaszamok;
            // GetDefaultView returns the view WPF shares for this collection, so the sort set here
            // also applies to other default-view bindings of the same collection.
            MunkaszamKijelRecords = CollectionViewSource.GetDefaultView(m_Munkaszamok);
            SetOrder();
        }
        public ICollectionView MunkaszamKijelRecords
        {
            get { return m_MunkaszamokView; }
            set
            {
                m_MunkaszamokView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("MunkaszamKijelRecords"));
                    // VanMunkaszam is only announced here, so it is not re-evaluated when items
                    // are later added to or removed from the collection.
                    PropertyChanged(this, new PropertyChangedEventArgs("VanMunkaszam"));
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
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
                }
            }
        }
        public bool VanMunkaszam
        {
            get
            {
                if (m_Munkaszamok == null)
                    return false;
                else
                    return m_Munkaszamok.Count > 0;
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
                    // KeresSzoveg is derived from Sorrend, so its text is refreshed with it.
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
                    case 0: return "Keresés a munkaszámra";
                    case 1: return "Keresés az munkaszám megnevezésére";
                }
                return "";
            }
        }
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string txt = (sender as TextBox).Text;
            // An empty box leaves the current item where it was.
            if (txt != "")
            {
                switch (m_Sorrend)
                {
                    case 0:
                        foreach (EditableMunkszRecord item in MunkaszamKijelRecords)
                        {
                            // Case-insensitive prefix match: the field is cut to the text's length
                            // and both sides are upper-cased, e.g. text "ab" matches "ABC12" since
                            // "AB" equals "AB", while a field shorter than the text, such as "A",
                            // does not match; the first hit in sorted order wins.
                            if (item.Munkaszam.Substring(0, Math.Min(txt.Length, item.Munkaszam.Length)).ToUpper() == txt.ToUpper())
                            {
                                MunkaszamKijelRecords.MoveCurrentTo(item);
                                // Scrolls to the grid's SelectedItem, so it relies on the grid's
                                // selection following the view's current item.
                                MunkaszamKijelListDataGrid.ScrollIntoView(MunkaszamKijelListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 1:
                        foreach (EditableMunkszRecord item in MunkaszamKijelRecords)
                        {
                            if (item.MunkszMegnev.Substring(0, Math.Min(txt.Length, item.MunkszMegnev.Length)).ToUpper() == txt.ToUpper())
                            {
                                MunkaszamKijelRecords.MoveCurrentTo(item);
                                MunkaszamKijelListDataGrid.ScrollIntoView(MunkaszamKijelListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                }
            }
        }
        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Relies on Sorrend already holding the new combo value when this fires.
            SetOrder();
        }
        private void SetOrder()
        {
            // A Sorrend outside 0 and 1 leaves the previous sort in place.
            switch (m_Sorrend)
            {
                case 0:
                    MunkaszamKijelRecords.SortDescriptions.Clear();
                    MunkaszamKijelRecords.SortDescriptions.Add(new SortDescription("Munkaszam", ListSortDirection.Ascending));
                    break;
                case 1:
                    MunkaszamKijelRecords.SortDescriptions.Clear();
                    MunkaszamKijelRecords.SortDescriptions.Add(new SortDescription("MunkszMegnev", ListSortDirection.Ascending));
                    break;
            }
        }
        private void KijelolButton_Click(object sender, RoutedEventArgs e)
        {
            // Walks the view, so every record of the collection is marked; no filter is set on the
            // view here.
            foreach (EditableMunkszRecord act in MunkaszamKijelRecords)
            {
                act.Kijelolt = true;
            }
        }
        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (EditableMunkszRecord act in MunkaszamKijelRecords)
            {
                act.Kijelolt = false;
            }
        }
        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes with true in every case; the ticks were already written to the records, so
            // there is nothing to commit.
            DialogResult = true;
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += (a, b) => { DragMove(); };
        }
    }
}
