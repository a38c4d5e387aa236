/*
 * A modal picker that lists the settlements in KSH.KSHTelepules and returns the code of the one
 * the user chooses. The list is shown through the collection's default view, and SetOrder sorts
 * that view by name or by code depending on m_Sorrend. Typing in the search box moves the view's
 * current item to the first entry, in that same order, whose name or code starts with the typed
 * text. Enter, Tab, a double click and the paste button all lead to KodVisszaad, which copies the
 * current item's code into Kivalstring and closes with a true DialogResult; the close button
 * returns false.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Collections.ObjectModel;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for KSHTelepulesValasztPopup.xaml
    /// </summary>
    public partial class KSHTelepulesValasztPopup : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private ObservableCollection<KodTablaStringClass> m_Telepulesek = null;

        private string m_WindowTitle = "";

        private ICollectionView m_TelepulesekView = null;

        /// <summary>
        /// Chooses both the sort key and the searched field: 0 means name and 1 means KSH code,
        /// matching the Kod values in m_Sorrendek. Any other value leaves the existing sort
        /// unchanged and makes typing do nothing.
        /// </summary>
        private short m_Sorrend = 0;

        private string m_Keresett = string.Empty;

        private string m_Kivalstring = string.Empty;

        public KSHTelepulesValasztPopup(short sorr, string keres)
        {
            InitializeComponent();

            this.DataContext = this;

            m_Sorrend = sorr;

            m_Telepulesek = KSH.KSHTelepules;

            // GetDefaultView returns the one view shared by every binding to this same collection
            // object, so the sort descriptions set below apply to those bindings as well.
            TelepulesRecords = CollectionViewSource.GetDefaultView(m_Telepulesek);

            // This call must come after the assignment above, because SetOrder does nothing while
            // TelepulesRecords is null.
            SetOrder();

            // Keresett is assigned after SetOrder, so the view is already sorted by the time any
            // change notification for Keresett is handled.
            Keresett = keres;
        }

        public ICollectionView TelepulesRecords
        {
            get { return m_TelepulesekView; }
            set
            {
                m_TelepulesekView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("TelepulesRecords"));
                }
            }
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public string Kivalstring
        {
            get { return m_Kivalstring; }
            set
            {
                m_Kivalstring = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Kivalstring"));
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // A left-button press anywhere on the window starts a drag that moves the window.
            MouseLeftButtonDown += delegate { DragMove(); };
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
                    // KeresSzoveg is computed from m_Sorrend, so its label must be announced again
                    // whenever the order changes.
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                }
            }
        }

        /// <summary>
        /// This list is static and shared by all instances. Its Kod values 0 and 1 are the
        /// m_Sorrend cases that SetOrder, KeresSzoveg and the search handle.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>() {
            new KodTablaClass() {Kod = 0, Nev = "Város neve szerinti sorrend"},
            new KodTablaClass() {Kod = 1, Nev = "KSH kód szerinti sorrend"}};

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
                    case 0:
                        return "Keresés a város nevére";
                    case 1:
                        return "Keresés a KSH kódra";
                }

                // Reached for any m_Sorrend other than 0 or 1.
                return "";
            }
        }

        /// <summary>
        /// SetOrder reads the m_Sorrend field, which the Sorrend setter updates, and not the
        /// combo's own selection.
        /// </summary>
        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrder();
        }

        private void SetOrder()
        {
            if (TelepulesRecords != null)
            {
                switch (m_Sorrend)
                {
                    case 0:
                        // Clearing first keeps a single sort key. Adding without clearing would
                        // make the new key secondary to the old one.
                        TelepulesRecords.SortDescriptions.Clear();
                        TelepulesRecords.SortDescriptions.Add(new SortDescription("Nev", ListSortDirection.Ascending));
                        break;
                    case 1:
                        TelepulesRecords.SortDescriptions.Clear();
                        TelepulesRecords.SortDescriptions.Add(new SortDescription("Kod", ListSortDirection.Ascending));
                        break;
                }
            }
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The search uses the TextBox text directly, not the Keresett property.
            string txt = (sender as TextBox).Text;

            // An empty box leaves the current item where it is.
            if (txt != "")
            {
                switch (m_Sorrend)
                {
                    case 0:
                        // The loop walks the view in its sorted order, so the first prefix match
                        // in the displayed order wins.
                        foreach (KodTablaStringClass ct in TelepulesRecords)
                        {
                            // This is a case-insensitive prefix test: the name is cut to the typed
                            // length, or to its own length if shorter. For example, "bud" against
                            // "Budapest" compares "BUD" with "BUD" and matches, while "abc"
                            // against "Ab" compares "AB" with "ABC" and fails.
                            if (ct.Nev.Substring(0, Math.Min(txt.Length, ct.Nev.Length)).ToUpper() == txt.ToUpper())
                            {
                                TelepulesRecords.MoveCurrentTo(ct);
                                TelepulesDataGrid.ScrollIntoView(TelepulesDataGrid.SelectedItem);
                                // This break leaves only the foreach loop; the break after the
                                // loop then ends the switch.
                                break;
                            }
                        }
                        break;

                    case 1:
                        foreach (KodTablaStringClass ct in TelepulesRecords)
                        {
                            if (ct.Kod.Substring(0, Math.Min(txt.Length, ct.Kod.Length)).ToUpper() == txt.ToUpper())
                            {
                                TelepulesRecords.MoveCurrentTo(ct);
                                TelepulesDataGrid.ScrollIntoView(TelepulesDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                }
            }

        }

        private void KeresTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return and Tab both confirm the choice. The key event is not marked handled.
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                KodVisszaad();
            }
        }

        private void TelepulesDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            KodVisszaad();
        }

        private void btnPaste_Click(object sender, RoutedEventArgs e)
        {
            KodVisszaad();
        }

        private void KodVisszaad()
        {
            // With no current item nothing happens, and the window stays open.
            if (TelepulesRecords.CurrentItem != null)
            {
                Kivalstring = ((KodTablaStringClass)TelepulesRecords.CurrentItem).Kod.AllTrim();
                // Setting DialogResult closes the window and makes ShowDialog return this value.
                DialogResult = true;
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
